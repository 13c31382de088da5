/*
 * Supports importing data into the main window and opening, recreating and closing declaration
 * files. The import helpers copy tagged values into BasInfo, AppData and the active company list,
 * rebuild calculation-help tables from XML, and relink imported forms. SetFTGUppgifterToDataBase
 * then writes the client and application data into database rows. Opening goes through a file
 * dialog to ReCreateDocument. RecreateFilePostProcessing then turns a previous-year file into the
 * next year's file, either on the Instance models or, in silent mode, on models passed in. Quit
 * and CloseAllDialogs clean up temporary files, settings, printing and preview windows on exit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using System.IO;
using System.Windows.Input;
using Microsoft.Win32;

using CoreDataBase;

using CommonWinSkattFunctions;

using WinSkattDialogs;
using WinSkattFaab;
using WinSkattInfo;

using CoreMain;
using CoreInfo;
using CoreUtilities;
using CoreWarningManager;
using CoreCommonTypes;
using CoreMainForm;
using CoreConversionManager;
using CoreTableModel;
using CoreFormModel;

using FormInformation;

using WinSkatt;

using ActiproSoftware.Windows;
using ActiproSoftware.Windows.Controls.Ribbon;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;
using CoreFileSerializer;

namespace WinSkattMainClass {
    public partial class WinSkattMain : CoreMain.MainCore {
        #region Help Functions
        /// <summary>
        /// Returns the first fieldMapping2 entry whose key contains key as a substring and also
        /// contains '+' or '-', so plain keys are skipped. With no match the result is the default
        /// pair, with null Key and Value, and callers must check for it. Because matching is by
        /// substring, "12" also matches a combined key built on "123".
        /// </summary>
        KeyValuePair<string, string>/*tag,valueOffield*/ GetFieldNoPair(string key) {
            KeyValuePair<string, string>/*tag,valueOffield*/ keyPair = new KeyValuePair<string, string>();

            for (int i = 0; i < fieldMapping2.Count; i++)
                if (fieldMapping2[i].Key.Contains(key))
                    if (fieldMapping2[i].Key.Contains("+") || fieldMapping2[i].Key.Contains("-")) {
                        keyPair = fieldMapping2[i];
                        break;
                    }
            return keyPair;
        }


        /// <summary>
        /// Writes client details from BasInfo and application details from AppData into the
        /// database rows for BasInfo.PersonNo. It returns without writing when there is no database
        /// connection, the person number fails validation, the client is locked, or no client row
        /// is found. Many extra text and date columns are set to empty strings and status fields to
        /// "0" on every call, so values already stored in those columns are overwritten.
        /// </summary>
        private void SetFTGUppgifterToDataBase() {
            if (DataBase.GetGenericConnection(DataBase.GetDataBaseType()) == null)
                return;
            if (!Instance.AnyForm.ValidatePersonNumber(Instance.BasInfo.PersonNo))
                return;
            if (DataBase.IsClientLocked(BasInfo.PersonNo, true))
                return;

            DataRow rowBasInfo = DataBase.GetBasInfo(BasInfo.PersonNo);
            if (rowBasInfo == null || BasInfo.PersonNo == "")
                return;
            rowBasInfo["PersonalNo"] = BasInfo.PersonNo;
            rowBasInfo["Name"] = BasInfo.Name;
            rowBasInfo["ExtraText8"] = BasInfo.COadress;
            rowBasInfo["StreetAddress"] = BasInfo.StreetAdress;
            rowBasInfo["ZipCode"] = BasInfo.ZipCode;
            rowBasInfo["City"] = BasInfo.City;
            rowBasInfo["Country"] = BasInfo.Country;

            string[] phones = new string[0];
            // A combined number such as "a, b" is split only when it has exactly two parts and no
            // alternate number is set. TelephoneNo then becomes "a" and TelephoneNoArb becomes
            // "b", and BasInfo itself is changed as well as the row. Three parts, or an alternate
            // number that is already filled, keep the string as it is.
            if (BasInfo.TelephoneNo.Contains(',')) {
                if (BasInfo.TelephoneNo.Split(',').Length == 2 && BasInfo.TelephoneNoArb == "") {
                    phones = BasInfo.TelephoneNo.Split(',');
                    BasInfo.TelephoneNo = phones[0].Trim();
                    BasInfo.TelephoneNoArb = phones[1].Trim();
                }
            }
            rowBasInfo["TelephoneNo"] = BasInfo.TelephoneNo;
            rowBasInfo["TelephoneNoArb"] = BasInfo.TelephoneNoArb;
            rowBasInfo["CustomNo"] = BasInfo.CustomNo;
            rowBasInfo["Sate"] = BasInfo.Sate;
            rowBasInfo["ExtraText2"] = "";
            rowBasInfo["ExtraText6"] = "";
            rowBasInfo["ExtraText7"] = "";
            rowBasInfo["ExtraText9"] = "";
            rowBasInfo["ExtraText10"] = "";
            rowBasInfo["ExtraText11"] = "";
            rowBasInfo["ExtraText12"] = "";
            rowBasInfo["ExtraText14"] = "";
            rowBasInfo["ExtraText15"] = "";
            rowBasInfo["Comments"] = "";
            rowBasInfo["beskrivningavverksamhet"] = "";
            rowBasInfo["branch"] = "";
            rowBasInfo["speciellalagar"] = "";
            rowBasInfo["ovrigviktiginfo"] = "";
            rowBasInfo["foretagetsregdatum"] = "";
            rowBasInfo["uppdragsavtalunderskrivet"] = "";
            rowBasInfo["evreviderat"] = "";
            rowBasInfo["infoomverksamhetenkommentar"] = "";

            DataBase.SetBasInfo(rowBasInfo);

            DataRow rowApp = DataBase.GetAppData(BasInfo.PersonNo, "winskatt");

            rowApp["PersonalNo"] = BasInfo.PersonNo;
            rowApp["Rakenskapsar"] = AppData.RakenAr;
            rowApp["ProgramName"] = "winskatt";
            rowApp["Kommun"] = ((WinSkattAppData)AppData).Kommun;
            rowApp["Handlaggare"] = AppData.Handlaggare;
            // The NotWK flag is stored as the text "1" or "0".
            if (AppData.NotWK)
                rowApp["NoterasIWinKlient"] = "1";
            else
                rowApp["NoterasIWinKlient"] = "0";
            rowApp["FilNamn"] = AppData.FilNamn;
            rowApp["Anstand"] = ((WinSkattAppData)AppData).StatusAnstand;
            rowApp["AnstandsDatumEnligtPlan"] = "";
            rowApp["AnstandsDatumIndividuellt"] = "";
            rowApp["LamnasViaSRU"] = ((WinSkattAppData)AppData).LamnasViaSRU;
            rowApp["SRULamnad"] = "0";
            rowApp["Deklarationsombud"] = "0";
            rowApp["DatumSRULamnad"] = "";
            rowApp["Status"] = "0";
            // The start date is today's date in the current culture's short date format.
            rowApp["DatumPaborjad"] = DateTime.Today.Date.ToShortDateString();
            rowApp["DatumFardig"] = "";
            rowApp["DatumHosKlient"] = "";
            rowApp["DatumUnderskriven"] = "";
            rowApp["DatumLamnadTillSKM"] = "";
            rowApp["Comments"] = BasInfo.Comments;

            DataBase.SetAppData(rowApp);
        }
        
        
        /// <summary>
        /// Replaces the whole calculation-help table with tables read from XML. tableList[j+1]
        /// holds a column count and tableList[j+2] holds one child per table. Because j is passed
        /// by value, the caller's index does not move. column1 is a combined control number,
        /// column2 the heading, column19 the notes and column20 the height. The other columns
        /// alternate: odd numbers are specifications and even numbers are amounts, so column3 is a
        /// specification and column4 an amount. Any parse or index error is caught and ends the
        /// import.
        /// </summary>
        private void ImportBerakningshjalpTable(XmlNodeList tableList, int j) {
            DataTable bTable = MainCore.BerakningshjalpObject.GetDataTable();

            // Clearing comes first, so existing calculation-help entries are gone even when the
            // XML is empty or fails to parse.
            bTable.Rows.Clear();
            int cols = int.Parse(tableList[++j].InnerText);
            XmlNodeList childNodes = tableList[++j].ChildNodes;

            try {
                for (int k = 0; k < childNodes.Count; k++) {
                    XmlNodeList nodeList = childNodes[k].ChildNodes;
                    long uniqueFieldNo = 0;
                    long height = 0;
                    string anteckningar = "";
                    string rubrik = "";
                    List<string> specList = new List<string>();
                    List<string> beloppsList = new List<string>();


                    for (int l = 0; l < nodeList.Count; l++) {
                        string colVal = nodeList[l].InnerText;

                        string type = nodeList[l].LocalName;
                        switch (type) {
                            case "column1":
                                uniqueFieldNo = long.Parse(colVal);
                                break;
                            case "column2":
                                rubrik = colVal;
                                break;
                            case "column19":
                                anteckningar = colVal;
                                break;
                            case "column20":
                                height = long.Parse(colVal);
                                break;
                            default: //the specifikation/belopp columns
                                // The number after "column" is parsed here. A column name without
                                // a numeric suffix throws FormatException, which the outer catch
                                // absorbs, and the rest of the import stops.
                                long iDet = long.Parse(type.Replace("column", ""));
                                bool det = (iDet % 2) == 1;
                                if (det) {
                                    specList.Add(colVal);
                                } else {
                                    beloppsList.Add(colVal);
                                }
                                break;

                        }
                    }
                    #region adding table to new structure!
                    // The MainForm helpers split the combined control number into the form, page
                    // and field numbers that key the new object.
                    long formNo = CoreMainForm.MainForm.ControlNoToFormNo(uniqueFieldNo);
                    long pageNo = CoreMainForm.MainForm.ControlNoToPageNo(uniqueFieldNo);
                    long fieldNo = CoreMainForm.MainForm.ControlNoToFieldNo(uniqueFieldNo);

                    MainCore.BerakningshjalpObject bt = new MainCore.BerakningshjalpObject(formNo, height, pageNo, fieldNo);

                    // "0" in the source marks an empty value, so it is stored as "".
                    bt.Rubrik = rubrik == "0" ? "" : rubrik;
                    bt.Anteckningar = anteckningar == "0" ? "" : anteckningar;

                    for (int l = 0; l < specList.Count; l++) {
                        // Specifications and amounts are paired by position, so beloppsList must
                        // be at least as long as specList. A shorter list throws here and ends the
                        // import through the catch.
                        if (specList[l] == "0" && beloppsList[l] == "0") {
                            specList[l] = "";
                            beloppsList[l] = "";
                        }

                        MainCore.BerakningshjalpObject.BerakningshjalpObject_Row bt_Row = new MainCore.BerakningshjalpObject.BerakningshjalpObject_Row();
                        if (specList[l] == "0")
                            bt_Row.Specifikation = "";
                        else {
                            string tempSpec = specList[l];
                            // Newlines are removed so each specification stays on a single line.
                            if (tempSpec.Contains("\n"))
                                tempSpec = tempSpec.Replace("\n", "");
                            bt_Row.Specifikation = tempSpec;
                        }
                        bt_Row.Belopp = "";//no need to do this anymore, it's always blank
                        bt.BeloppRowList.Add(bt_Row);
                    }
                    // Each table is saved as soon as it is built, so tables read before a failing
                    // one remain saved.
                    MainCore.BerakningshjalpObject.SaveBerakningshjalp(bt, null);
                    specList.Clear();
                    beloppsList.Clear();
                    #endregion
                }
            } catch (Exception ex) {
                string message = ex.Message;
                string stackTrace = ex.StackTrace;
            }
        }
        /// <summary>
        /// Relinks imported forms. Each gen1_FormInformation entry is a '¤'-separated string: [0]
        /// form number, [1] multiple number, [2] an id for the entry, and [3] the id of the entry
        /// to link to (0 means none). An entry qualifies when it is in the FORMS series, its form
        /// exists and it has a target. The list, including the entry itself, is then scanned for an
        /// entry whose [2] equals that target and whose form exists in the FORMS series. The source
        /// form loses all its links and gets one link to that form, unless a special case below
        /// replaces or drops the target.
        /// </summary>
        private void ImportConnectForms() {
            if (gen1_FormInformation != null && gen1_FormInformation.Count > 0) {
                long ponoActiveFrom = 0;
                long activeMult = 0;
                long ponoActiveTo = 0;

                for (int i = gen1_FormInformation.Count, iF = 0; iF < i; iF++) {
                    string[] data = gen1_FormInformation[iF].Split('¤');
                    ponoActiveFrom = FormatString.StringToLong(data[0]);
                    activeMult = FormatString.StringToLong(data[1]);
                    FormatString.StringToLong(data[2]);
                    ponoActiveTo = FormatString.StringToLong(data[3]);

                    FormInformation.FormInfo.Serie forminfoSerie = (FormInformation.FormInfo.Serie) ApplicationInfo.FormInfo.GetSerie(ponoActiveFrom);
                    Form activeMultForm = Instance.FormModel.GetForm(ponoActiveFrom, activeMult);
                    if (forminfoSerie == FormInformation.FormInfo.Serie.FORMS && activeMultForm != null && ponoActiveTo != 0) {
                        bool done = false;
                        // done ends the scan only after a usable target is found. An id match
                        // whose form is missing or belongs to another series lets the scan
                        // continue.
                        for (int iF2 = 0; iF2 < i && !done; iF2++) {
                            string[] data2 = gen1_FormInformation[iF2].Split('¤');
                            if (ponoActiveTo == FormatString.StringToLong(data2[2])) {
                                FormInformation.FormInfo.Serie forminfoSerie2 = (FormInformation.FormInfo.Serie) ApplicationInfo.FormInfo.GetSerie(FormatString.StringToLong(data2[0]));
                                Form activeMultForm2 = Instance.FormModel.GetForm(FormatString.StringToLong(data2[0]), FormatString.StringToLong(data2[1]));

                                if (forminfoSerie2 == FormInformation.FormInfo.Serie.FORMS && activeMultForm2 != null) {
                                    Form formToConnect = Instance.FormModel.GetForm(ponoActiveFrom, activeMult);
                                    // Links are removed before the special cases run, so a target
                                    // set to null leaves the form with no link at all.
                                    formToConnect.RemoveAllLinks();

                                    // With main form 102, form 589 is never linked.
                                    if (Instance.AnyForm.GetMainForm() == 102 && ponoActiveFrom == 589){
                                        if (ponoActiveFrom == 589)//Fordonsreceptionsavgift
                                            activeMultForm2 = null;
                                        else
                                            activeMultForm2 = Instance.FormModel.GetForm(102, 1);
                                    } else if (Instance.AnyForm.GetMainForm() == 190 && Instance.AnyForm.FormExist(202, 0)) {
                                        // When the main form is 190 and form 202 exists, forms
                                        // 510, 515, 525 and 330 link to form 202 multiple 1
                                        // instead of their imported target. Forms 500 and 505 are
                                        // left unlinked, and all other forms keep the imported
                                        // target.
                                        if (ponoActiveFrom == 510 || ponoActiveFrom == 515 || ponoActiveFrom == 525 || ponoActiveFrom == 330 || ponoActiveFrom == 500 || ponoActiveFrom == 505) {
                                            if (ponoActiveFrom == 500 || ponoActiveFrom == 505)//Bil & Person(500 & 505)
                                                activeMultForm2 = null;
                                            else
                                                activeMultForm2 = Instance.FormModel.GetForm(202, 1);
                                        }
                                    } else if (Instance.AnyForm.GetMainForm() == 214 && Instance.AnyForm.FormExist(212, 0)) {
                                        // The same rule applies to main form 214 when form 212
                                        // exists, with 212 multiple 1 as the target.
                                        if (ponoActiveFrom == 510 || ponoActiveFrom == 515 || ponoActiveFrom == 525 || ponoActiveFrom == 330 || ponoActiveFrom == 500 || ponoActiveFrom == 505) {
                                            if (ponoActiveFrom == 500 || ponoActiveFrom == 505)//Bil & Person(500 & 505)
                                                activeMultForm2 = null;
                                            else
                                                activeMultForm2 = Instance.FormModel.GetForm(212, 1);
                                        }
                                    }

                                    if (activeMultForm2 != null)
                                        formToConnect.AddLink(activeMultForm2);
                                    done = true;
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Copies one imported tag/value pair. A value equal to its own tag means no value was
        /// supplied, and it is ignored. BasInfo tags go to BasInfo. AppData.ExternalId stores a
        /// fixed string instead of the imported value. Other AppData tags skip empty values and
        /// "-". The fiscal-year tags are moved on one year by Date.GetNextRakenAr before the value
        /// is passed to both the base setter and the WinSkatt-specific setter.
        /// </summary>
        private void SetImportedPGInfo(string tag, string value) {
            if (tag.Contains("BasInfo")) {
                if (tag != value)
                    BasInfo.SetBasInfoFromImport(tag, value);
            } else if (tag == "AppData.ExternalId") {
                if (tag != value)
                    BasInfo.SetBasInfoFromImport(tag, "2013.13.106");
            } else if (tag.Contains("AppData")) {
                if (tag != value && value.Length != 0 && value != "-") {
                    if (tag == "AppData.RakenAr" || tag == "AppData.FRakenAr")
                        value = Date.GetNextRakenAr(value);
                    AppData.SetAppDataFromImport(tag, value);
                    ((WinSkattAppData)AppData).SetWinSkattAppDataFromImport(tag, value);
                }
            }
        }
        /// <summary>
        /// Builds the company list from imported company tags. AppData.OrgNummer always starts a
        /// new company: the active one is deactivated, and a new one becomes active and is appended
        /// to ForetagListFAAB. Forms 774, 772 and 775 are created with one shared multiple number,
        /// one past the last used in form 774 (a last number of 2 gives 3). AppData.ForetagsNamn
        /// names whichever company is active, so a name must arrive after its org number. Otherwise
        /// it lands on the previous company, or is dropped when none is active.
        /// </summary>
        private void SetImportedPGInfoFromFAAB(string tag, string value) {
            if (tag == "AppData.OrgNummer" || tag == "AppData.ForetagsNamn") {
                if (tag != value) {
                    if (tag == "AppData.OrgNummer") {
                        if (Instance.ActiveForetagFAAB != null) {
                            Instance.ActiveForetagFAAB.IsActiveftg = false;
                            Instance.ActiveForetagFAAB = null;
                        }
                        ForetagFAAB tempFTG = new ForetagFAAB();
                        Instance.ActiveForetagFAAB = tempFTG;
                        Instance.ActiveForetagFAAB.IsActiveftg = true;

                        long multno = Instance.AnyForm.GetLastMultNoInForm(774) + 1;
                        CreateForm(774, multno);
                        CreateForm(772, multno);
                        CreateForm(775, multno);

                        tempFTG.MultNo = multno;
                        Instance.ForetagListFAAB.Add(tempFTG);
                        Instance.ActiveForetagFAAB.OrgNr = value;
                    }
                    if (tag == "AppData.ForetagsNamn") {
                        if (Instance.ActiveForetagFAAB != null)
                            Instance.ActiveForetagFAAB.Namn = value;
                    }
                }
            }
        }



        #endregion




        /// <summary>
        /// Send file by e-mail for customer support
        /// </summary>
        public void SendFile() {
            // Writes the current save list to a .sk3 file in the temporary directory. Its path is
            // then passed to MapiMail.Send as the only attachment, with a fixed subject and an
            // empty body.
            List<object> saveList = Instance.GetSaveList(false);

            ModifyRegistry mr = new ModifyRegistry();
            mr.BaseRegistryKey = Registry.CurrentUser;
            mr.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\mappar\\data";

            string pathToDeleteFilename = GetTemporaryFileDirectory();

            // An unsaved document gets its name from Instance.GetFileName, using the naming type
            // stored in the registry, with invalid characters replaced. When that name is empty,
            // the fixed name "Företag" is used.
            if (this.FileName.Length == 0) {
                mr.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\filNamn\\filNamnTyp";
                string newFileName = Instance.GetFileName(mr.Read("filNamnTyp"));

                if (newFileName.Length == 0) {
                    pathToDeleteFilename += @"\Företag";
                } else {
                    newFileName = ReplaceInvalidCharsFilename(newFileName);
                    pathToDeleteFilename += @"\" + newFileName;
                }
            } else {
                // For a saved document only the last path segment is kept, with ".sk3" stripped
                // before it is added again. "...\Kund.sk3" therefore becomes "Kund.sk3" in the
                // temporary directory.
                string[] newFilename = this.FileName.Split('\\');
                pathToDeleteFilename += @"\" + newFilename[(newFilename.Length - 1)].Replace(".sk3", "");
            }

            pathToDeleteFilename += ".sk3";

            FileSerializer.Serialize(pathToDeleteFilename, saveList);
            List<string> files = new List<string>();
            files.Add(pathToDeleteFilename);
            MapiMail.Send("BL Skatt 2013.13.106 Dokument", "", null, files);
        }
        /// <summary>
        /// Returns a ModifyRegistry set to the settings key under the current user. Nothing is read
        /// or written until the caller does so.
        /// </summary>
        public static ModifyRegistry GetRegistry() {
            ModifyRegistry mr = new ModifyRegistry();
            mr.BaseRegistryKey = Registry.CurrentUser;
            mr.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\installningar";
            return mr;
        }
        /// <summary>
        /// Save the ApplicationSettings to the registry
        /// </summary>
        private void SaveAppSettings() {
            // Saves the form zoom: the slider named scaleSliderForm is found in the main window by
            // name, and its value is written as text under zoomBlankett.
            ModifyRegistry mr = GetRegistry("Software\\BL\\BL Skatt\\BL Skatt besk 2013\\installningar");
            System.Windows.Controls.Slider s2 = Instance.MainWindow.FindName("scaleSliderForm") as System.Windows.Controls.Slider;
            mr.Write("zoomBlankett", s2.Value.ToString());
        }
        public void GuideInstallningar(object sender, RoutedEventArgs e) {
            // A new dialog is created on each call and kept in _wgInstallningar. It is themed
            // before ShowDialog so it opens with the current theme, and the call blocks until the
            // dialog closes.
            _wgInstallningar = new WinSkatt.Guides.VerktygInstallningar.GuideInstallningar();
            Instance.ThemeManager.SetTheme(_wgInstallningar);

            _wgInstallningar.ShowDialog();
        }
        
        /// <summary>
        /// åpna
        /// </summary>
        public bool Open(object sender, RoutedEventArgs e) {
            // Returns true only when the user picks a file and ReCreateDocument returns a nonzero
            // value; cancelling or a zero result gives false. The sender picks the mode. A ribbon
            // button with the previous-year label, or a hyperlink tagged "OpenPrev", switches to
            // the previous year's registry folder and the .dek3 filter; anything else opens .sk3
            // files. Types are compared exactly, so subclasses of these controls get the default
            // mode.
            bool result = false;
            ModifyRegistry mr = new ModifyRegistry();
            mr.BaseRegistryKey = Registry.CurrentUser;
            mr.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\mappar\\data";

            string filter = "Deklarationsfiler (*.sk3)|*.sk3|Alla filer (*.*)|*.*";
            string filterPrev = "Deklarationsfiler (*.dek3)|*.dek3|Alla filer (*.*)|*.*";


            if (sender.GetType() == typeof(ActiproSoftware.Windows.Controls.Ribbon.Controls.Button)) {
                ActiproSoftware.Windows.Controls.Ribbon.Controls.Button button1 = sender as ActiproSoftware.Windows.Controls.Ribbon.Controls.Button;
                if (button1.Label.ToString() == "Öppna från föregående år") {
                    mr.SubKey = "Software\\BL\\BL Skatt\\BL Skatt tax 2013\\mappar\\data";
                    filter = filterPrev;
                }
            }

            if (sender.GetType() == typeof(System.Windows.Documents.Hyperlink)) {
                System.Windows.Documents.Hyperlink temp = sender as System.Windows.Documents.Hyperlink;
                if (temp.Tag.ToString() == "OpenPrev") {
                    mr.SubKey = "Software\\BL\\BL Skatt\\BL Skatt tax 2013\\mappar\\data";
                    filter = filterPrev;
                }
            }

            System.Windows.Forms.OpenFileDialog file1 = new System.Windows.Forms.OpenFileDialog();
            // The stored folder is used only when it is set and still exists; otherwise the dialog
            // starts in the user's Documents folder.
            string directoryPrev = mr.Read("data");//read directory from registry. documents as standard
            string directoryDoc = Environment.GetFolderPath(Environment.SpecialFolder.Personal);//Read documents folder as default
            if (directoryPrev != null && directoryPrev.Length != 0 && Directory.Exists(directoryPrev))
                file1.InitialDirectory = directoryPrev;
            else
                file1.InitialDirectory = directoryDoc;

            file1.Filter = filter;
            // FilterIndex is 1-based, so it selects the first entry of whichever filter was
            // chosen, .sk3 or .dek3.
            file1.FilterIndex = 1;//show only winskatt files
            file1.RestoreDirectory = true;
            if (file1.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                if (ReCreateDocument(file1.FileName, true) != 0L) result = true;
                else result = false;
            }



            return result;
        }
        /// <summary>
        /// Turns a loaded file into the next year's working file. It works on the Instance models,
        /// or, when prevYearSilentFileConversion is true, on each model passed in; a null argument
        /// falls back to Instance. The year rollover runs only for .dek3 files or in silent mode.
        /// Calculation-help forms other than 900 are dropped, as is form 800, and the remaining
        /// forms are marked unfinished. Status and date fields are reset and municipal tax rates
        /// are looked up again. The period conversion at the end runs in every case.
        /// </summary>
        public void RecreateFilePostProcessing(bool prevYearSilentFileConversion = false, BasInfo basInfo = null, AppData appData = null, TableModel tablemodel = null, FormModel formModel = null) {
            // .dek3 is the extension of the previous-year filter in Open, so opening such a file
            // starts the rollover.
            bool recreated = Instance.FileName.EndsWith(".dek3");

            BasInfo internalBasInfo = Instance.BasInfo;
            if (prevYearSilentFileConversion && basInfo != null)
                internalBasInfo = basInfo;

            AppData internalAppData = Instance.AppData;
            if (prevYearSilentFileConversion && appData != null)
                internalAppData = appData;

            TableModel internalTableModel = Instance.TableModel;
            if (prevYearSilentFileConversion && tablemodel != null)
                internalTableModel = tablemodel;

            FormModel internalFormModel = Instance.FormModel;
            if (prevYearSilentFileConversion && formModel != null)
                internalFormModel = formModel;

            if (recreated || prevYearSilentFileConversion) {
                // In normal mode the file name is cleared. Silent mode leaves Instance.FileName as
                // it is.
                if (!prevYearSilentFileConversion)
                    Instance.FileName = "";
                DataTable dataTable = internalTableModel.GetTable("SruKontroll");
                dataTable.Clear();

                // The passed AppData gets the new fiscal year only in silent mode and when it is
                // non-null; otherwise Instance.AppData is advanced.
                if (prevYearSilentFileConversion && appData != null)
                    Instance.CreateNewRakenskapsar(internalAppData);
                else
                    Instance.CreateNewRakenskapsar();

                bool forskottsbetalningFound = false;
                for (int i = 0; i < internalFormModel.Formlist.Count; i++) {
                    Form activeForm = internalFormModel.Formlist[i] as Form;

                    //OBS! Bara för artonde året 2013 -> Vi förvandlar blankett 240 till en knyten blankett under H3.
                    if (activeForm.FormNo == 240 && Instance.AnyForm.GetMainForm(internalFormModel) == 102) {
                        Form ink1Form = internalFormModel.GetForm(102, 1);
                        if (!activeForm.IsLinkedTo(ink1Form))
                            activeForm.AddLink(ink1Form);
                    }
                    activeForm.Finished = false;

                    if (activeForm.FormNo == 900)
                        forskottsbetalningFound = true;
                    if ((FormInformation.FormInfo.Serie)ApplicationInfo.FormInfo.GetSerie(activeForm.FormNo) == FormInformation.FormInfo.Serie.BERAKNINGSHJALP && activeForm.FormNo != 900) { //Remove if any berakningshjälp
                        // After RemoveAt, i is stepped back so the form that moved into this index
                        // is checked too. Form 900 is kept even though it belongs to the
                        // calculation-help series.
                        internalFormModel.Formlist.RemoveAt(i);
                        i--;
                    } else if (activeForm.FormNo == 800) { //Remove if FtgBasInfo
                        internalFormModel.Formlist.RemoveAt(i);
                        i--;
                    }
                }
                // BerakningshjalpObject is pointed at the chosen table model's Berakningshjalp
                // table and reset with null afterwards. In silent mode the passed model's table is
                // therefore converted, not Instance's.
                MainCore.BerakningshjalpObject.OverrideDataTable(internalTableModel.GetTable("Berakningshjalp"));//alot faster

                YearConvertBerakningshjalp(internalFormModel);

                MainCore.BerakningshjalpObject.OverrideDataTable(null);

                if (!prevYearSilentFileConversion)
                    Instance.RecreateTabItemsToWorksheet();

                // Silent conversions get status "32" and no start date. Normal ones get status "0"
                // and today's date.
                if (prevYearSilentFileConversion) {
                    internalAppData.Status = "32";
                    ((WinSkattAppData)internalAppData).DatumPoborjad = String.Empty;
                } else {
                    internalAppData.Status = "0";
                    ((WinSkattAppData)internalAppData).DatumPoborjad = DateTime.Today.Date.ToShortDateString();
                }
                ((WinSkattAppData)internalAppData).DatumFardig = String.Empty;
                ((WinSkattAppData)internalAppData).DatumTillSKM = String.Empty;
                ((WinSkattAppData)internalAppData).DatumUnderskriven = String.Empty;
                ((WinSkattAppData)internalAppData).DatumHosKlient = String.Empty;

                //When recreating a file from P1 to P4 we want to remove the anstandsstatus if the blankett is an P1 blankett
                if (internalBasInfo.PersonNo != "" && GetTypeOfDeclaration(internalBasInfo.PersonNo) != DeclarationType.P1 || Instance.AnyForm.GetMainForm(internalFormModel) != 0 && Instance.AnyForm.GetMainForm(internalFormModel) != 102) {
                    // The condition above groups as (person number set and declaration type not
                    // P1) or (main form set and not 102), because && binds tighter than ||. Only
                    // then is an ENLIGTPLAN deferral reset to INGET.
                    if (((WinSkattAppData)internalAppData).StatusAnstand == WinSkattAppData.AnstandStatus.ENLIGTPLAN)
                        ((WinSkattAppData)internalAppData).StatusAnstand = WinSkattAppData.AnstandStatus.INGET;
                }

                ((WinSkattAppData)internalAppData).DatumAnstandEnligtPlan = String.Empty;
                ((WinSkattAppData)internalAppData).DatumAnstandIndividuellt = String.Empty;
                ((WinSkattAppData)internalAppData).DatumAnstandSokt = String.Empty;
                ((WinSkattAppData)internalAppData).SRULamnad = false;
                ((WinSkattAppData)internalAppData).Deklarationsombud = false;
                ((WinSkattAppData)internalAppData).DatumSRULamnad = String.Empty;

                if (!prevYearSilentFileConversion)
                    StatusInitialized(null,null);

                // Unless a custom municipal rate is used, the LKF code is validated and the
                // municipality is looked up. Its total rate is then split: KommunSkatt gets the
                // total minus the church and burial fees, so 32.5 − 1.0 − 0.25 = 31.25.
                if (!(internalAppData as WinSkattAppData).UseEgenKommunalSkatt) {
                    string currentKommun = (internalAppData as WinSkattAppData).Kommun;
                    (internalAppData as WinSkattAppData).LkfKod = Instance.AnyForm.CheckValidLkfKod((internalAppData as WinSkattAppData).LkfKod, true);
                    KommunSkatt.SearchDataTable(currentKommun, "", (internalAppData as WinSkattAppData).LkfKod, true, true, false, false);

                    double kommunSkatt = FormatString.StringToDouble(KommunSkatt.Skattesats);
                    double forsaSkatt = FormatString.StringToDouble(KommunSkatt.KyrkoAvgift);
                    double begravSkatt = FormatString.StringToDouble(KommunSkatt.Begravningsavgift);

                    (internalAppData as WinSkattAppData).KommunSkatt = kommunSkatt - forsaSkatt - begravSkatt;
                    (internalAppData as WinSkattAppData).ForsamlingsSkatt = forsaSkatt;
                    (internalAppData as WinSkattAppData).BegravningsSkatt = begravSkatt;
                    (internalAppData as WinSkattAppData).Forsamling = KommunSkatt.Forsamling;
                }
                // forskottsbetalningFound was set during the form loop above, before any form was
                // removed, and the field is then read from form 900 multiple 1.
                if (forskottsbetalningFound && internalBasInfo.DodsAr == 2013) {
                    Field f = internalFormModel.GetForm(900, 1).GetPage(900000).GetField(900000031);
                    f.GetCurrent().Value = 1;
                }
                ((WinSkattAppData)internalAppData).StartYearBJA = String.Empty;
                ((WinSkattAppData)internalAppData).StartYearBR = String.Empty;

                if (!prevYearSilentFileConversion)
                    Instance.IsDirty = true;
            }

            // A period of "P4" converts forms from P1 to P4; any other result converts from P4 to
            // P1. This runs even when no rollover happened. The silent overloads receive the
            // passed models so that Instance is left alone.
            string periodAppData = GetPeriod(internalAppData.RakenAr, internalBasInfo.PersonNo, true);
            if (periodAppData == "P4") {
                if (prevYearSilentFileConversion)
                    HandleConversionBetweenPeriods("P1", "P4", internalFormModel, internalTableModel);
                else
                    HandleConversionBetweenPeriods("P1", "P4");
            } else {
                if (prevYearSilentFileConversion)
                    HandleConversionBetweenPeriods("P4", "P1", internalFormModel, internalTableModel);
                else
                    HandleConversionBetweenPeriods("P4", "P1");
            }
        }
        /// <summary>
        /// Keeps only the calculation-help entries whose form and multiple number still exist in
        /// the form list. Their amounts and sum are blanked and they are saved again. It reads
        /// through BerakningshjalpObject.GetDataTable, so the caller decides which table that is by
        /// overriding it first.
        /// </summary>
        private void YearConvertBerakningshjalp(FormModel formModel = null) {
            FormModel internalFormModel = Instance.FormModel;
            if (formModel != null)
                internalFormModel = formModel;



            DataTable dataTable = MainCore.BerakningshjalpObject.GetDataTable();

            for (int i = 0; i < dataTable.Rows.Count; i++) {
                DataRow activeRow = dataTable.Rows[i];
                // Each row's columns 1 to 4 are parsed as the keys that load its object.
                MainCore.BerakningshjalpObject activeBHO = MainCore.BerakningshjalpObject.GetBerakningshjalp(long.Parse(activeRow[1].ToString()), long.Parse(activeRow[2].ToString()), long.Parse(activeRow[3].ToString()), long.Parse(activeRow[4].ToString()), null);
                bool formExist = false;
                for (int forms = 0; forms < internalFormModel.Formlist.Count; forms++) {
                    Form checkForm = internalFormModel.Formlist[forms] as Form;
                    if (checkForm.FormNo == activeBHO.FormNo && checkForm.MultNo == activeBHO.MultNo) {
                        formExist = true;
                        break;
                    }
                }
                if (!formExist) {
                    MainCore.BerakningshjalpObject.RemoveBerakningshjalp(activeBHO);
                    // Removing an entry shifts the rows, so i is set to -1 and the loop's
                    // increment restarts the scan at row 0. Rows already kept are visited and
                    // saved again.
                    i = -1;
                } else {
                    for (int ir = 0; ir < activeBHO.BeloppRowList.Count; ir++) {
                        activeBHO.BeloppRowList[ir].Belopp = "";
                    }
                    activeBHO.Summa = "";

                    MainCore.BerakningshjalpObject.SaveBerakningshjalp(activeBHO, null);
                }

            }
        }
        /// <summary>
        /// Moves the fiscal year one year on. The year is "start-end"; the new start is the day
        /// after the old end, and the new end is the old end with its leading four-digit year
        /// raised by one, so an end of 20131231 gives 20141231. A year without '-' is left as it
        /// is.
        /// </summary>
        public void CreateNewRakenskapsar(AppData appData = null) {
            string rakenAr = "";
            string current = "";
            string add = "";
            // A non-null appData with a set year is updated instead of Instance.AppData, and the
            // method returns without touching Instance.
            if (appData != null && appData.RakenAr != null && appData.RakenAr != "") {
                rakenAr = appData.RakenAr;
                // A year without '-' is left unchanged.
                if (!rakenAr.Contains("-"))
                    return;
                // Only the part after the first '-' is used, and the old start is dropped. That
                // part must begin with a four-digit year, or int.Parse or Substring throws.
                add = rakenAr.Split('-')[1];
                current = current + Date.AddXNoOfDays(add, 1) + "-";
                current = current + (int.Parse(add.Substring(0, 4)) + 1).ToString();
                current = current + add.Substring(4);
                appData.RakenAr = current;
                return;
            }
            // The same rollover is applied to Instance.AppData when no usable appData was given.
            if (Instance.AppData.RakenAr != null && Instance.AppData.RakenAr != "") {
                rakenAr = Instance.AppData.RakenAr;
                if (!rakenAr.Contains("-"))
                    return;
                add = rakenAr.Split('-')[1];
                current = current + Date.AddXNoOfDays(add, 1) + "-";
                current = current + (int.Parse(add.Substring(0, 4)) + 1).ToString();
                current = current + add.Substring(4);
                Instance.AppData.RakenAr = current;
            }
        }
        /// <summary>
        /// Quit the application
        /// </summary>
        public void Quit() {
            // Temporary files are deleted and tables trimmed before the settings are saved. The
            // print driver is disconnected only when an interface exists, and preview dialogs are
            // closed last.
            DeleteTempFolder();
            TableModel.TrimAllTables();

            SaveAppSettings();
            if (PrintHelper.PrintDriverInterface != null)
                PrintHelper.DriverDisconnect();
            CloseAllDialogs();
        }
        public void CloseAllDialogs() {
            // The i-- and i++ cancel out, so i stays at 0. Each pass removes the first dialog from
            // PreviewDlgList and closes it, until the list is empty.
            for (int i = 0; i < Instance.PreviewDlgList.Count; i--, i++) {
                PreviewDialog pre = Instance.PreviewDlgList[i];
                Instance.PreviewDlgList.RemoveAt(i);
                if (pre != null)
                    pre.Close();
            }
        }
    }
}
