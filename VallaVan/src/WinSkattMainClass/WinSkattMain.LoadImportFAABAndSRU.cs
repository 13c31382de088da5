/*
 * Imports data into the shared form model from two sources and opens related forms and dialogs
 * from the ribbon. A ".pg" file is decoded character by character into XML. The XML is walked to
 * map four source form numbers onto local forms and to write each field's number or text, and
 * every series-1 form is then recomputed. An SRU import takes a folder chosen in a wizard and
 * parses its form file into a SieImport. Each entry is then routed by form number to a generic
 * writer or to the row-filling handlers for forms 145, 221 and 196. ShowFormFaab maps ribbon
 * button names to forms, dialogs or guide pages and refreshes the active form afterwards.
 */
namespace WinSkattMainClass {
  public partial class WinSkattMain : CoreMain.MainCore {
    /// <summary>
    /// Returns true only when the path ends in ".pg" and an organisation-number entry was found in
    /// the PrivatePart element. That result does not depend on whether the field import itself
    /// succeeded, because errors are caught, logged and shown to the user instead of being thrown.
    /// </summary>
    public bool LoadImportFAAB(string path) {

      // Resets the shared gen1_FormInformation list at the start of every import call.
      gen1_FormInformation = new System.Collections.Generic.List<string>();
      // The file is opened before the try block, and the finally block closes it whatever path the
      // method takes. FileShare.ReadWrite lets the file be read while another process still has it
      // open for writing.
      System.IO.Stream sr = System.IO.File.Open(path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
      System.Text.StringBuilder sb = new System.Text.StringBuilder();
      bool go = true;
      bool firstTimeSkatte = false;
      try {
        // Only a ".pg" suffix, in any case, is accepted; any other makes the method return false
        // without reading anything.
        if(!path.EndsWith(".pg", System.StringComparison.OrdinalIgnoreCase)) {
          // Clearing go skips both the decoding and the XML stages, and the method then returns
          // false.
          go = false;
        }
        if(go) {
          // Reads the whole file as UTF-8 into one string and passes
          // detectEncodingFromByteOrderMarks as false, so a byte order mark does not switch the
          // encoding.
          System.IO.StreamReader sReader = new System.IO.StreamReader(sr, System.Text.Encoding.UTF8, false);
          string passwd = "k";
          int passwdLength = passwd.Length;
          int curChar = 0;
          string line = sReader.ReadToEnd();
          // Each character is XORed with the key character at curChar, which cycles through the
          // key by index modulo the key length. A raw 'f' is copied unchanged and a raw carriage
          // return (13) is dropped. curChar still advances for both, so the key position stays
          // tied to the source index.
          for(int i = 0; i < line.Length; ++i) {
            char plainChar = line[i];
            char decodedChar = (char)(line[i] ^ passwd[curChar]);
            if(line[i] == 'f') {
              sb.Append(plainChar);
            } else if(line[i] != (char)13) {
              sb.Append(decodedChar);
            }
            ++curChar;
            curChar %= passwdLength;
          }
          sReader.Close();
        }

        if(go) {
          // These values are declared once for the whole walk, so type, uc, fieldNo, pageno and
          // multNo carry over from earlier elements into later ones until they are overwritten.
          long SerieNo = 0, formNo = 0, fieldNo = 0, multNo = 0, pageno = 0, linkPageNo = 0;
          string type = "";
          string text = "";
          double value = 0;
          bool uc = false;
          // The decoded text is passed through SanitizeXmlString before parsing. A load failure
          // throws into the outer catch, which logs the error and shows the error message.
          System.Xml.XmlReader xReader = System.Xml.XmlReader.Create(new System.IO.StringReader(CoreCommonTypes.FormatString.SanitizeXmlString(sb.ToString())));
          System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
          doc.Load(xReader);
          xReader.Close();
          System.Xml.XmlElement xRoot = doc.DocumentElement;
          System.Xml.XmlNodeList nodeList = xRoot.ChildNodes;
          // The loading dialog is opened here and closed again on normal completion, in both catch
          // blocks and in the finally block when it is still open.
          CoreSharedResources.Dialogs.LoadingDlg.Open(0, false, "Importerar WinFåabfil");
          CoreSharedResources.Dialogs.LoadingDlg.SetText("Läser in konverteringsdata");

          for(int i = 0; i < nodeList.Count; ++i) {
            System.Xml.XmlNode node = nodeList[i];
            // SerieList is only processed when firstTimeSkatte is already true, and that flag is
            // set only while handling PrivatePart. A PrivatePart element must therefore come
            // before SerieList in the root's children, or no field data is imported.
            if(node.Name == "SerieList") {
              if(firstTimeSkatte) {
                System.Xml.XmlNodeList sProperties = node.ChildNodes;
                for(int s = 0; s < sProperties.Count; ++s) {
                  if(sProperties[s].Name == "anytype") {
                    node = sProperties[s].FirstChild;
                    if(node.Name == "SerieNo") {
                      SerieNo = long.Parse(node.FirstChild.Value);
                      // Only series number 1 is imported, and its FormList is expected to be the
                      // next sibling of the SerieNo element.
                      if(SerieNo == 1) {
                        node = node.NextSibling;
                        if(node.Name == "FormList") {
                          System.Xml.XmlNodeList fProperties = node.ChildNodes;
                          for(int f = 0; f < fProperties.Count; ++f) {
                            node = fProperties[f];
                            if(node.Name == "anytype") {
                              bool createForm = true;
                              System.Xml.XmlNodeList formProperties = node.ChildNodes;
                              for(int j = 0; j < formProperties.Count; ++j) {
                                if(formProperties[j].Name == "FormNo") {
                                  // Four source form numbers are renumbered to local ones: 920 to
                                  // 782, 905 to 781, 915 to 783 and 400 to 779. Any other number
                                  // becomes 0, and the MultNo and PageList branches below then
                                  // skip that form.
                                  formNo = long.Parse(formProperties[j].InnerText);
                                  if(formNo == 920)
                                    formNo = 782;
                                  else if(formNo == 905)
                                    formNo = 781;
                                  else if(formNo == 915)
                                    formNo = 783;
                                  else if(formNo == 400)
                                    formNo = 779;
                                  else
                                    formNo = 0;
                                } else if(formProperties[j].Name == "MultNo" && formNo != 0) {
                                  multNo = long.Parse(formProperties[j].InnerText);
                                  multNo = Instance.ActiveForetagFAAB.MultNo;
                                  // A form that is not multiple always uses instance 1, whatever
                                  // the active company's MultNo is.
                                  if(!CoreInfo.ApplicationInfo.FormInfo.IsMultiple(formNo)) {
                                    multNo = 1;
                                  }

                                  // An existing instance of the form is deleted before it is
                                  // recreated, so an import replaces the previous contents rather
                                  // than merging with them.
                                  if(AnyForm.FormExist(formNo, multNo)) {
                                    this.DeleteForm(formNo, multNo, false);
                                  }

                                  // createForm limits creation to once per form element, and only
                                  // forms with a worksheet name are created.
                                  if(createForm && CoreInfo.ApplicationInfo.FormInfo.GetWorksheetName(formNo).Length != 0) {
                                    this.CreateForm(formNo, multNo, false);
                                    createForm = false;
                                  }
                                } else if(formProperties[j].Name == "EnclNoInternal") {
                                  string nameinternal = formProperties[j].InnerText;
                                } else if(formProperties[j].Name == "EnclNoExternal") {
                                  string nameexternal = formProperties[j].InnerText;
                                } else if(formProperties[j].Name == "LinkNo") {
                                  string name = formProperties[j].InnerText;
                                } else if(formProperties[j].Name == "SerieNo") {
                                  SerieNo = long.Parse(formProperties[j].InnerText);
                                } else if(formProperties[j].Name == "Type") {
                                  type = formProperties[j].InnerText;
                                } else if(formProperties[j].Name == "NoOfPages") {
                                  string nameofpages = formProperties[j].InnerText;
                                } else if(formProperties[j].Name == "PageList" && formNo != 0) {
                                  // Each "anytype" child of PageList is one page, and each page's
                                  // children are PageNo and FieldList.
                                  System.Xml.XmlNodeList fieldProperties = formProperties[j].ChildNodes;
                                  for(int field = 0; field < fieldProperties.Count; ++field) {
                                    node = fieldProperties[field];
                                    if(node.Name == "anytype") {
                                      System.Xml.XmlNodeList pageProperties = fieldProperties[field].ChildNodes;

                                      for(int page = 0; page < pageProperties.Count; ++page) {
                                        if(pageProperties[page].Name == "PageNo") {
                                          // Page numbers get the same renumbering as form numbers,
                                          // applied as a text prefix replacement. For example,
                                          // "920001" becomes "782001" before it is parsed.
                                          string pageStr = pageProperties[page].InnerText;
                                          if(pageStr.StartsWith("920"))
                                            pageStr = pageStr.Replace("920", "782");
                                          if(pageStr.StartsWith("905"))
                                            pageStr = pageStr.Replace("905", "781");
                                          if(pageStr.StartsWith("915"))
                                            pageStr = pageStr.Replace("915", "783");
                                          if(pageStr.StartsWith("400"))
                                            pageStr = pageStr.Replace("400", "779");
                                          pageno = long.Parse(pageStr);

                                          linkPageNo = 0;
                                          CoreMainForm.MainForm mf = new CoreMainForm.MainForm(pageno, multNo);
                                          var formSerieType = (FormInformation.FormInfo.Serie)CoreInfo.ApplicationInfo.FormInfo.GetSerie(formNo);
                                          // A template form window is created per page only when
                                          // the form's series is FORMS.
                                          if(formSerieType == FormInformation.FormInfo.Serie.FORMS) {
                                            CreateTemplateForm(pageno, multNo);
                                          }

                                        }

                                        if(pageProperties[page].Name == "FieldList") {//processing fieldList
                                          if(pageProperties[page].FirstChild != null && pageProperties[page].FirstChild.Name == "anytype") {
                                            System.Xml.XmlNodeList fields = pageProperties[page].ChildNodes;
                                            CoreSharedResources.Dialogs.LoadingDlg.SetText("Läser in fältdata...");
                                            CoreSharedResources.Dialogs.LoadingDlg.NumberOfElements = fields.Count;
                                            // The loading dialog's progress counts field elements,
                                            // and its position is reset to 0 after each field's
                                            // values are processed.
                                            for(int k = 0; k < fields.Count; ++k) {
                                              System.Xml.XmlNodeList fieldValues = fields[k].ChildNodes;
                                              for(int fvi = 0; fvi < fieldValues.Count; ++fvi) {
                                                try {
                                                  // text and value are cleared before every child
                                                  // element, so a Value or Text element only writes
                                                  // what it parsed itself. Type, UC and FieldNo
                                                  // persist because they are outside this reset.
                                                  text = "";
                                                  value = 0;
                                                  if(fieldValues[fvi].Name == "Type") {
                                                    type = fieldValues[fvi].InnerText;
                                                  }
                                                  if(fieldValues[fvi].Name == "UC") {
                                                    uc = bool.Parse(fieldValues[fvi].InnerText);
                                                  }
                                                  if(fieldValues[fvi].Name == "FieldNo") {
                                                    fieldNo = long.Parse(fieldValues[fvi].InnerText);
                                                  }
                                                  // A Value element is parsed as a double for types D
                                                  // and F and as a long for type L. Other types leave
                                                  // value at 0, so nothing is written for them.
                                                  if(fieldValues[fvi].Name == "Value") {
                                                    // For D and F types, a dot decimal separator is
                                                    // rewritten to the current culture's decimal
                                                    // separator before parsing with the current
                                                    // culture, so "12.5" is read as 12.5.
                                                    if(type == "D" || type == "F") {
                                                      if(fieldValues[fvi].InnerText.Contains(".")) {
                                                        string val = fieldValues[fvi].InnerText.Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);

                                                        value = double.Parse(val);
                                                      } else {
                                                        value = double.Parse(fieldValues[fvi].InnerText);
                                                      }
                                                    }
                                                    if(type == "L") {
                                                      value = long.Parse(fieldValues[fvi].InnerText);
                                                    }
                                                    // Zero values are never written, so a field that
                                                    // holds 0 in the source keeps whatever value the
                                                    // newly created form starts with.
                                                    if(value != 0) {
                                                      string gotoControlNoStr = "";

                                                      // The control number is page number times 1000 plus
                                                      // field number. For example, page 782001 and field
                                                      // 40 give 782001040. linkPageNo is reset to 0 for
                                                      // each page, so the page number is the one used.
                                                      if(linkPageNo == 0) {
                                                        gotoControlNoStr = (pageno*1000 + fieldNo).ToString();
                                                      } else {
                                                        gotoControlNoStr = (linkPageNo*1000 + fieldNo).ToString();
                                                      }
                                                      // Each write is followed by recording the source's
                                                      // user-changed flag and processing the control, in
                                                      // that order.
                                                      AnyForm.SetField(CoreCommonTypes.FormatString.StringToLong(gotoControlNoStr), value, multNo);
                                                      AnyForm.SetUserChangedField(CoreCommonTypes.FormatString.StringToLong(gotoControlNoStr), multNo, uc);
                                                      AnyForm.FarProcessControl(CoreCommonTypes.FormatString.StringToLong(gotoControlNoStr));
                                                      value = 0;
                                                    }
                                                  }
                                                  // Text is taken only for types other than D, L and
                                                  // F, and any text containing ".bmp" is replaced with
                                                  // an empty string.
                                                  if(fieldValues[fvi].Name == "Text") {

                                                    if(type != "D" && type != "L" && type != "F") {
                                                      string tmpText = fieldValues[fvi].InnerText;
                                                      if(!tmpText.Contains(".bmp")) {
                                                        text = tmpText;
                                                      } else {
                                                        text = "";
                                                      }
                                                    }
                                                    string gotoControlNoStr = "";

                                                    // Empty text and the text "0" are not written.
                                                    if(text.Length != 0 && text != "0") {
                                                      if(linkPageNo == 0) {
                                                        gotoControlNoStr = (pageno*1000 + fieldNo).ToString();
                                                      } else {
                                                        gotoControlNoStr = (linkPageNo*1000 + fieldNo).ToString();
                                                      }
                                                      // The target field's own type decides how the text
                                                      // is converted, so the form must exist and the page
                                                      // and field must be found. Otherwise the text is
                                                      // written unchanged.
                                                      if(AnyForm.FormExist(formNo, multNo)) {
                                                        CoreFormModel.Form form = base.FormModel.GetForm(formNo, multNo);
                                                        if(form != null) {
                                                          CoreFormModel.Page formPage = form.GetPage(CoreMainForm.MainForm.ControlNoToPageNo(long.Parse(gotoControlNoStr)));
                                                          if(formPage != null) {
                                                            CoreFormModel.Field formField = formPage.GetField(long.Parse(gotoControlNoStr));
                                                            if(formField != null) {
                                                              // Check-box fields (C, CS, CN) get "1" when the
                                                              // source text is "X" and "0" for anything else.
                                                              if(formField.Type == "C" || formField.Type == "CS" || formField.Type == "CN") {
                                                                if(text == "X") {
                                                                  text = "1";
                                                                } else {
                                                                  text = "0";
                                                                }
                                                              }
                                                              // For date fields (A, AF) with source type X, text
                                                              // that is numeric once its dashes are removed is
                                                              // kept, and a four-character year such as "2012"
                                                              // becomes "2012-01-01". Non-numeric text is emptied
                                                              // and then still written.
                                                              if(formField.Type == "A" || formField.Type == "AF") {
                                                                if(type == "X" && text.Length != 0) {
                                                                  int dateNumber;
                                                                  if(int.TryParse(text.Replace("-", ""), out dateNumber)) {
                                                                    if(text.Length == 4) {
                                                                      text += "-01-01";
                                                                    }
                                                                  } else {
                                                                    text = "";
                                                                  }
                                                                }
                                                              }
                                                              // Text holding both "¤" and "##" is cut to what
                                                              // follows its last '#'. For example, "a¤b##c"
                                                              // becomes "c".
                                                              if(formField.Type == "X" && text.Length != 0 && text.Contains("¤") && text.Contains("##")) {
                                                                text = text.Substring(text.LastIndexOf('#') + 1);
                                                              }
                                                            }
                                                          }
                                                        }
                                                        AnyForm.SetField(CoreCommonTypes.FormatString.StringToLong(gotoControlNoStr), text, multNo);
                                                        AnyForm.SetUserChangedField(CoreCommonTypes.FormatString.StringToLong(gotoControlNoStr), multNo, uc);
                                                        AnyForm.FarProcessControl(CoreCommonTypes.FormatString.StringToLong(gotoControlNoStr));
                                                      }
                                                      text = "";
                                                    }
                                                  }
                                                }
                                                catch(System.Exception ex) {
                                                  //logg
                                                  text = "";
                                                  // A failure in one field value closes the loading
                                                  // dialog, logs the exception and shows an error. The
                                                  // loops then continue with the next value.
                                                  value = 0;
                                                  CoreSharedResources.Dialogs.LoadingDlg.ForceClose();
                                                  LogException(ex);
                                                  CoreSharedResources.Dialogs.QuickMessage.Show("Fel vid import av WinFåabfil, loggfil över felet har skapats. Kontakta programvaruleverantören!", 
                                                    "Fel", CoreSharedResources.Dialogs.QuickMessage.Type.OK, 
                                                    CoreSharedResources.Dialogs.QuickMessage.Image.Error, false, ""
                                                    );
                                                }

                                                // The progress position is set to the index of the
                                                // current field element.
                                                CoreSharedResources.Dialogs.LoadingDlg.SetCurrentElement(k);
                                              }
                                              CoreSharedResources.Dialogs.LoadingDlg.SetCurrentElement(0);
                                            }
                                          }

                                        }
                                      }
                                    }
                                  }
                                }
                              }
                            }
                          }
                        }
                      }
                    }
                  }
                }
              }
            }
            // Each PrivatePart child is passed as a name and text pair to
            // SetImportedPGInfoFromFAAB before the organisation-number check.
            if(node.Name == "PrivatePart") {
              System.Xml.XmlNodeList comNodes = node.ChildNodes;
              for(int k = 0; k < comNodes.Count; ++k) {
                string name = comNodes[k].Name;
                string innerText = comNodes[k].InnerText;

                this.SetImportedPGInfoFromFAAB(name, innerText);

                // The flag is set when an element named AppData.OrgNummer has text different from
                // its own name.
                if(name == "AppData.OrgNummer" && name != innerText) {
                  firstTimeSkatte = true;
                }
              }
              // Without that flag, the user is told the organisation number is missing. Any later
              // SerieList is skipped, and the method returns false.
              if(!firstTimeSkatte) {
                CoreSharedResources.Dialogs.QuickMessage.Show("Organisationsnummer för företaget saknas, importen avbryts. Du måste ange ett organisationsnummer för företaget i WinFåab", 
                  "Fel", CoreSharedResources.Dialogs.QuickMessage.Type.OK, 
                  CoreSharedResources.Dialogs.QuickMessage.Image.Error, false, "");
              }
            }
            // This recompute block sits inside the loop over root children, so it runs once after
            // each top-level element is handled.
            CoreSharedResources.Dialogs.LoadingDlg.SetText("Uppdaterar bilagor...");
            CoreSharedResources.Dialogs.LoadingDlg.SetNumberOfElements(Instance.FormModel.Formlist.Count);
            for(int fi = 0; fi < Instance.FormModel.Formlist.Count; ++fi) {
              var f = (CoreFormModel.Form)Instance.FormModel.Formlist[fi];
              // For every series-1 form in the model, a template window is created from its first
              // page and multiple number, then preprocessed and summed.
              if(f.SerieNo == 1) {
                var fWindow = (CommonWinSkattFunctions.WinSkattFormWorksheet)Instance.CreateTemplateForm(f.GetFirstPageNo(), f.MultNo);
                bool process = true;
                if(process) {
                  fWindow.FarPreProcessForm();
                  fWindow.FarSumAll();
                }
              }
              CoreSharedResources.Dialogs.LoadingDlg.SetCurrentElement(fi);
            }
          }


          // Closes the loading dialog after a normal run.
          CoreSharedResources.Dialogs.LoadingDlg.ForceClose();
        }
      }
      catch(System.Exception ex) { 
        // Logs the error, closes the dialog, then shows the message, so the message is not shown
        // under an open loading dialog.
        LogException(ex);
        CoreSharedResources.Dialogs.LoadingDlg.ForceClose();
        CoreSharedResources.Dialogs.QuickMessage.Show("Fel vid import av WinFåabfil, loggfil över felet har skapats. Kontakta programvaruleverantören!", "Fel",
          CoreSharedResources.Dialogs.QuickMessage.Type.OK, CoreSharedResources.Dialogs.QuickMessage.Image.Error, false, "");
      }
      finally {
        // Runs on every path, including the early return from a wrong suffix, so the stream opened
        // before the try is always closed.
        if(sr != null) {
          sr.Close();
        }
        if(CoreSharedResources.Dialogs.LoadingDlg.IsOpen())
          CoreSharedResources.Dialogs.LoadingDlg.ForceClose();
      }

      // A missing organisation-number entry turns the result to false even when the suffix check
      // passed.
      if(!firstTimeSkatte) {
        go = false;
      }
      return go;
    }

    #region ImportSRU
    /// <summary>
    /// Returns true only when the wizard returns a non-empty path with its open flag set. The file
    /// import is then run, but its own result is not passed back.
    /// </summary>
    public bool ImportSRU(System.Windows.RoutedEventArgs e) {
      // The starting folder is read from a stored import path in the registry.
      CoreUtilities.ModifyRegistry mr = base.GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\basuppgifterSRU\bibliotekSRUImport");
      string selectedPath = mr.Read("importsrupath");
      mr = base.GetRegistry(@"Software\Sollebex\winskatt2012\basuppgifterSRU\bibliotekEtjanst");
      string etjPath = mr.Read("");
      // A stored import path equal to the e-service folder is discarded, and the fallback value
      // from a second registry key is used instead.
      if(selectedPath != null && etjPath != null && selectedPath == etjPath) {
        selectedPath = "";
      }
      if(selectedPath == null || selectedPath.Length == 0) {
        mr = base.GetRegistry(@"Software\BL\BL Skatt\BL Skatt tax 2013\basuppgifterSRU\bibliotekEtjanst");
        selectedPath = mr.Read("bibliotekEtjanst");
      }
      // A folder that does not exist falls back to the user's Documents folder. A null path skips
      // that step, and Directory.Exists then returns false for it, so it ends as "C:\\".
      if(selectedPath != null)
        if(!System.IO.Directory.Exists(selectedPath))
          selectedPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
      if(!System.IO.Directory.Exists(selectedPath))
        selectedPath = "C:\\";

      // The wizard gets the main window's theme and the registry keys where it stores its folder
      // and settings.
      var wizard = new WinSkattDialogs.ImportSRU();
      ActiproSoftware.Windows.Themes.ThemeManager.SetTheme(wizard, (Instance.MainWindow as WinSkatt.WinSkattMainWindow)._selectedTheme);
      wizard.regKeyInne = @"Software\BL\BL Skatt\BL Skatt besk 2013\basuppgifterSRU\bibliotekSRUImport";
      wizard.regKeySettings = @"Software\BL\BL Skatt\BL Skatt besk 2013\installningar";

      // InitGuide is given the resolved folder and the event arguments, and the wizard's openPath,
      // oppna, orgNoToOpen and nameToOpen are read after it returns.
      wizard.InitGuide(selectedPath, e);
      if(wizard.openPath != "") {
        if(wizard.oppna) {
          ImportSRU(wizard.openPath, wizard.orgNoToOpen, wizard.nameToOpen);
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Returns true only when the parser compiles the file, in which case the parsed entries are
    /// written to the forms.
    /// </summary>
    public bool ImportSRU(string filePath, string orgNo, string name) {
      // Six spellings of blanketter.sru are tried in turn. If none exists, the last candidate is
      // passed to the parser anyway.
      string text = filePath + @"\blanketter.sru";
      if(!System.IO.File.Exists(text))
        text = filePath + @"\blanketter.SRU";
      if(!System.IO.File.Exists(text))
        text = filePath + @"\BLANKETTER.SRU";
      if(!System.IO.File.Exists(text))
        text = filePath + @"\BLANKETTER.sru";
      if(!System.IO.File.Exists(text))
        text = filePath + @"\Blanketter.sru";
      if(!System.IO.File.Exists(text))
        text = filePath + @"\Blanketter.SRU";

      CoreImportExport.SIE.SieImport sieImport;
      CoreImportExport.SRU.SruParser sruHandler;

      bool success = false;

      sieImport = new CoreImportExport.SIE.SieImport();
      // The parser fills the sieImport object passed to it, and that object is read below once
      // Compile succeeds.
      sruHandler = new CoreImportExport.SRU.SruParser(sieImport, text, orgNo, name, true);
      // Name and person number from the file overwrite the basic information only when they are
      // non-empty.
      if(sruHandler.Compile(true)) {
        if(sieImport.name.Length != 0)
          Instance.BasInfo.Name = sieImport.name;
        if(sieImport.personNo.Length != 0)
          Instance.BasInfo.PersonNo = sieImport.personNo;

        // Writes the parsed entries to the forms.
        StartSRUImport(sieImport);
        success = true;
      }
      sruHandler = null;
      sieImport = null;

      return success;
    }


    /// <summary>
    /// Writes every parsed entry to the forms, then checks the period and updates all forms once at
    /// the end.
    /// </summary>
    public void StartSRUImport(CoreImportExport.SIE.SieImport sieImport) {
      int i = 0;
      for(i = 0; sieImport.dataList != null && i < sieImport.dataList.Count; ++i) {
        var data = (CoreImportExport.SIE.DataSRU)sieImport.dataList[i];
        double d = 0;
        // Values are rounded only when the import asks for it.
        if(sieImport.doRound)
          d = CoreCommonTypes.CTMath.Round(data.value);
        else
          d = data.value;

        // A leading "-" on a control number marks a negative entry. The value is negated, "-" is
        // put before the text, and every dash is removed from the control number. For example,
        // "-P_X_1" with value 100 and text "100" becomes "P_X_1", -100 and "-100".
        if(data.controlNo.StartsWith("-")) {
          d = -d;
          data.text = "-" + data.text;
          data.controlNo = data.controlNo.Replace("-", "");
        }
        // The value and the text are both passed, but the writers below store the text in the
        // field.
        FullImport(data.controlNo, data.multNo, d, data.text);
      }
      // When the period for the year and person number is P4, HandleConversionBetweenPeriods is
      // called with "P1" and "P4".
      string period = GetPeriod(sieImport.year, sieImport.personNo, true);
      if(period == "P4") {
        HandleConversionBetweenPeriods("P1", "P4", null, null);
      }
      UpdateAllForms();
    }

    /// <summary>
    /// Returns 1 on every path, including when controlNo is "0" and nothing is written.
    /// </summary>
    public int FullImport(string controlNo, long multNo, double value, string text) {
      if(controlNo != "0") {
        string[] controlNoSplit = null;
        // The underscore-separated parts of the control number are turned into a numeric control
        // number, and its form number selects the handler.
        controlNoSplit = controlNo.Split(new char[] { '_' });
        long cN = Instance.AnyForm.GetControlNo(controlNoSplit);

        long pageNo = CoreMainForm.MainForm.ControlNoToFormNo(cN);
        // Forms 145 and 221 are filled row by row and form 196 has extra mirrored fields. Every
        // other form takes the text directly.
        if(pageNo == 145 || pageNo == 221)
          SRUImport4DU(controlNo, multNo, value, text);
        else if(pageNo == 196)
          SRUImportN3A(controlNo, multNo, value, text);
        else {
          // A missing instance is created in both the model and the GUI before the field is
          // written.
          if(!AnyForm.FormExist(pageNo, multNo)) {
            Instance.CreateForm(pageNo, multNo); 
            Instance.CreateGUIForm(pageNo, 0, 0, multNo, -1);
          }
          // The control number is recomputed from the same parts, and the text is written only if
          // the form now exists.
          if(controlNo != "0" && AnyForm.FormExist(pageNo, multNo)) {
            controlNoSplit = controlNo.Split(new char[] { '_' });
            cN = Instance.AnyForm.GetControlNo(controlNoSplit);
            anyForm.SetField(cN, text, multNo);
          }
        }
      }
      return 1;
    }

    /// <summary>
    /// The multNo argument is not used. The target instance is chosen from the instances of form
    /// 145 or 221 that already exist.
    /// </summary>
    private void SRUImport4DU(string controlNo, long multNo, double value, string text) {
      string[] controlNoSplit = null;
      controlNoSplit = controlNo.Split(new char[] { '_' });
      long cN = Instance.AnyForm.GetControlNo(controlNoSplit);

      long pageNo = CoreMainForm.MainForm.ControlNoToFormNo(cN);

      // A multiple number of 0 means no instance exists, so instance 1 is created.
      multNo = Instance.AnyForm.GetFirstMultNoInForm(pageNo);
      if(multNo == 0) {
        Instance.CreateForm(pageNo, 1); 
        Instance.CreateGUIForm(pageNo, 0, 0, 1, -1);
        multNo = 1;
      } else {
        // The last instance is reused unless its last row (control 190) is already filled. In that
        // case a new instance is created at the first free multiple number.
        if(pageNo == 145) {
          multNo = Instance.AnyForm.GetLastMultNoInForm(pageNo);
          if(anyForm.GetXField(145000190, multNo) != "") {
            multNo = Instance.AnyForm.GetFirstFreeMultNoInForm(pageNo);
            Instance.CreateForm(pageNo, multNo); 
            Instance.CreateGUIForm(pageNo, 0, 0, multNo, -1);
          }
        } else if(pageNo == 221) {
          multNo = Instance.AnyForm.GetLastMultNoInForm(pageNo);
          if(anyForm.GetXField(221000190, multNo) != "") {
            multNo = Instance.AnyForm.GetFirstFreeMultNoInForm(pageNo);
            Instance.CreateForm(pageNo, multNo); 
            Instance.CreateGUIForm(pageNo, 0, 0, multNo, -1);
          }
        }
      }
      // The text goes into the first empty row among controls 040 to 190 in steps of 10, which is
      // 16 rows, and the method returns after one write. If every row is filled, nothing is
      // written.
      if(pageNo == 221) {
        if(AnyForm.FormExist(pageNo, multNo)) {
          for(long i = 221000040; i < 221000200; i += 10) {
            if(Instance.AnyForm.GetXField(i, multNo) == "") {
              // A 12-character text loses its first two characters and is then formatted as a
              // person number.
              if(text.Length == 12) {
                text = CoreCommonTypes.FormatString.FormatPersonNumber(text.Substring(2));
              }
              anyForm.SetField(i, text, multNo);
              return;
            }
          }
        }
      } else {
        if(AnyForm.FormExist(pageNo, multNo)) {
          for(long i = 145000040; i < 145000200; i += 10) {
            if(Instance.AnyForm.GetXField(i, multNo) == "") {
              if(text.Length == 12) {
                text = CoreCommonTypes.FormatString.FormatPersonNumber(text.Substring(2));
              }
              anyForm.SetField(i, text, multNo);
              return;
            }
          }
        }
      }
      return;
    }

    /// <summary>
    /// The multNo argument is used as given, and the instance is created in the model and the GUI
    /// when it is missing.
    /// </summary>
    private void SRUImportN3A(string controlNo, long multNo, double value, string text) {
      string[] controlNoSplit = null;
      controlNoSplit = controlNo.Split(new char[] { '_' });
      long cN = Instance.AnyForm.GetControlNo(controlNoSplit);

      long pageNo = CoreMainForm.MainForm.ControlNoToFormNo(cN);

      if(!AnyForm.FormExist(pageNo, multNo)) {
        Instance.CreateForm(pageNo, multNo);
        Instance.CreateGUIForm(pageNo, 0, 0, multNo, -1);
      }
      if(AnyForm.FormExist(pageNo, multNo)) {
        controlNoSplit = controlNo.Split(new char[] { '_' });
        cN = Instance.AnyForm.GetControlNo(controlNoSplit);
        anyForm.SetField(cN, text, multNo);
        // Three specific controls are also copied to a second field on the same form instance.
        if(controlNo == "P_N3A_2_19") {
          anyForm.SetField(196010020, text, multNo);
        }
        if(controlNo == "P_N3A_2_20") {
          anyForm.SetField(196010021, text, multNo);
        }
        if(controlNo == "P_N3A_2_25") {
          anyForm.SetField(196005040, text, multNo);
        }
      }
    }

    /// <summary>
    /// Opens the SRU export dialog.
    /// </summary>
    public void ExportSRU() {
      WinSkattDialogs.ExportSRU.Open();
    }
    #endregion

    /// <summary>
    /// The sender is treated as a ribbon button, and its Name selects the action. Every path first
    /// sums through WinSkattFaab.Sum, and the event is marked handled at the end.
    /// </summary>
    internal void ShowFormFaab(object sender, System.Windows.RoutedEventArgs e) {
      WinSkattFaab.WinSkattFaab.Sum();

      var ribbonButton = sender as ActiproSoftware.Windows.Controls.Ribbon.Controls.Button;
      // These button names show form 772, 775 or 786 for the active company's multiple number.
      // These three checks are separate ifs, and the chain of else-ifs starts at the check for
      // 787.
      if(ribbonButton.Name == "rbUtdelningFAAB") {
        this.ShowForm(772, Instance.ActiveForetagFAAB.MultNo);
      }
      if(ribbonButton.Name == "rbUtdelningFramtidaFAAB") {
        this.ShowForm(775, Instance.ActiveForetagFAAB.MultNo);
      }
      if(ribbonButton.Name == "rbKapitalFAAB") {
        this.ShowForm(786, Instance.ActiveForetagFAAB.MultNo);
      }
      if(ribbonButton.Name == "rbKapitalvinstFramtidaFAAB") {
        this.ShowForm(787, Instance.ActiveForetagFAAB.MultNo);
      }else
      if(ribbonButton.Name == "rbAnskaffningFAAB") {
        this.ShowDialog(773, 1);
        if(this.ActiveForm != null) {
          if(ActiveForm.FormNo != 1) {
            ActiveForm.PreProcessForm();
            ActiveForm.UpdateCtrls();
          }
        }
      } else if(ribbonButton.Name == "rbAnskaffningIndexFAAB") {
        WinSkattDialogs.FAABIndexUppraknat.Open(false);
        if(this.ActiveForm != null) {
          if(ActiveForm.FormNo != 1) {
            ActiveForm.PreProcessForm();
            ActiveForm.UpdateCtrls();
          }
        }
      } else if(ribbonButton.Name == "rbIngaendeVardenFAAB") {
        WinSkattDialogs.FAABManuellRegistrering.Open(false);
        if(this.ActiveForm != null) {
          if(ActiveForm.FormNo != 1) {
            ActiveForm.PreProcessForm();
            ActiveForm.UpdateCtrls();
          }
        }
      } else if(ribbonButton.Name == "rbUttagnaUtdFAAB" ||
        ribbonButton.Name == "rbLoneunderlagFAAB" ||
        ribbonButton.Name == "rbBeskEgetKapFAAB" ||
        ribbonButton.Name == "rbSubstansFAAB"||
        ribbonButton.Name == "rbUTDUttagenUtdelning") {
        // A new guide is created for each of these buttons and stored on Instance. It is then
        // themed, started at the page that matches the button, and shown modally.
        GuideFaab = new WinSkatt.Guides.NyFåab.GuideNyFåab(Instance.MainWindow);
        Instance.GuideFaab = GuideFaab;
        Instance.ThemeManager.SetTheme(_wgFaab);

        if(ribbonButton.Name == "rbUttagnaUtdFAAB" ||
          ribbonButton.Name == "rbUTDUttagenUtdelning") {
          _wgFaab.initGuide(Instance.ActiveForetagFAAB, "PageUttagenUtdelning");
        } else if(ribbonButton.Name == "rbLoneunderlagFAAB") {
          _wgFaab.initGuide(Instance.ActiveForetagFAAB, "PageLöneunderlag");
        } else if(ribbonButton.Name == "rbBeskEgetKapFAAB") {
          _wgFaab.initGuide(Instance.ActiveForetagFAAB, "PageEK");
        } else if(ribbonButton.Name == "rbSubstansFAAB") {
          _wgFaab.initGuide(Instance.ActiveForetagFAAB, "PageSubstans");
        }
        _wgFaab.ShowDialog();
        // Only a finished guide copies its entries back to the company object. Cancelling leaves
        // the company unchanged and skips the second Sum.
        if(_wgFaab.finished) {

          _wgFaab.ftg.Namn = _wgFaab.tb_Name.Text;
          _wgFaab.ftg.OrgNr = _wgFaab.tb_Org.Text;
          _wgFaab.ftg.KopDatumAktier = _wgFaab.tb_DateForvarvForsta.Text;
          _wgFaab.ftg.KopArAntalAktier = _wgFaab.tb_AntalForvarv.Text;
          _wgFaab.ftg.KopArAntalAktierTotalt = _wgFaab.tb_AntalTotaltVidForvarv.Text;
          _wgFaab.ftg.Anskaffningskostnad = _wgFaab.tb_Anskaffningskostnad.Text;

          // The manual opening values are copied only when the simplified check box is checked.
          // Otherwise ManuellIngang is set to false and the stored manual values are left as they
          // are.
          bool? tmpBool = _wgFaab.cb_Forenklad.IsChecked;
          if(tmpBool.GetValueOrDefault() == true && tmpBool != null) {
            _wgFaab.ftg.ManuellIngang = true;
            _wgFaab.ftg.ManuellIngangInkomstAr = _wgFaab.manuellIngangInkomstAr;
            _wgFaab.ftg.ManuellIngangDittAntalAktier = _wgFaab.manuellIngangDittAntalaktier;
            _wgFaab.ftg.ManuellIngangTotaltAntalAktier = _wgFaab.manuellIngangTotaltAntalaktier;
            _wgFaab.ftg.ManuellIngangOmkostnadsbelopp = _wgFaab.manuellIngangOmkostnadsbelopp;
            _wgFaab.ftg.ManuellIngangUtdelningsutrymme = _wgFaab.manuellIngangUtdelningsutrymme;
            _wgFaab.ftg.ManuellIngangSkillnadsbelopp = _wgFaab.manuellIngangSkillnadsbelopp;
          } else {
            _wgFaab.ftg.ManuellIngang = false;
          }
          _wgFaab.ftg.Substansunderlag = _wgFaab.tbSubstansunderlag.Text;
          _wgFaab.ftg.AlternativtFVarde = _wgFaab.tbSubstansAlternativtFVarde.Text;
          _wgFaab.ftg.KapUnderlagForeKorr = _wgFaab.tBoxEKUnderlag.Text;

          // Sums again with the updated company data, then refreshes the active form unless it is
          // form 1.
          WinSkattFaab.WinSkattFaab.Sum();
          if(this.ActiveForm != null) {
            if(ActiveForm.FormNo != 1) {
              ActiveForm.PreProcessForm();
              ActiveForm.UpdateCtrls();
            }
          }
        }
      }
      // Marks the routed event as handled so it is not routed further.
      e.Handled = true;
    }
  }
}
