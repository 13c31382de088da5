/*
 * Imports a .pg file into the forms model. It reads the file, XOR-decodes it character by
 * character with a one-character key, and parses the result as XML. The SerieList section creates
 * forms and pages and copies field values and texts to target fields found through fieldMapping2.
 * The Tables and PrivatePart/PublicPart sections load tables and application data. A post-pass
 * then adjusts, merges or removes forms, recreates form 900 from saved values, resolves municipal
 * tax rates, and drops calculation-aid rows whose form is gone. GetFieldNoNew removes each mapping
 * entry it returns, so every source key reaches its targets once per mapping load.
 * CreateFieldMappingHashTable runs before parsing and again before each form is created.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.XPath;
using System.Xml;
using System.IO;
using CoreCommonTypes;
using CoreMain;
using CoreMainForm;
using CoreInfo;
using CoreFormModel;
using CorePrintEngine;
using CoreEventManager;
using CoreWarningManager;
using CoreSharedResources;
using CoreSharedResources.Dialogs;
using CoreTableModel;
using System.Data;

namespace WinSkattMainClass
{
	public partial class WinSkattMain : MainCore
	{

		#region Private Functions (misc.)
		
		/// <summary>
		/// Returns listFlag, which depends only on the extension check. A file that is not .pg
		/// returns false with nothing imported. A .pg file returns true even when a later error is
		/// caught, logged and shown to the user. The municipality lookup and the calculation-aid
		/// cleanup after the try run in every case.
		/// </summary>
		public bool LoadImportPG(string path) {
			// Cleared per import. Each PageList adds one record of formNo, multNo, enclNoInternal
			// and linkNo joined by '¤', for example 200¤1¤3¤ when linkNo is empty.
			gen1_FormInformation = new List<string>();
			// The file is opened before the try, so an open failure throws to the caller and never
			// reaches the catch below. FileShare.ReadWrite lets other handles keep the file open
			// for reading and writing. The finally block closes the stream.
			Stream inFile = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			StringBuilder sb = new StringBuilder();
			bool listFlag = true;
			// Set when a form 900 worksheet is found in the post-pass. Its five field values are
			// kept in the doubles below because that form is removed from the form list and
			// rebuilt as multNo 1 after the post-pass.
			bool tempBool = false;
			double kPGridKommunalSkatt = 0;
			double kPGridForsamlingsSkatt = 0;
			double kPGridBegravningsavgift = 0;
			double kPGkyrklig = 0;
			double kPGbegravsum = 0;
			try {
				// The extension check ignores case, so a file ending in ".PG" is imported too.
				if (!path.EndsWith(".pg", StringComparison.OrdinalIgnoreCase)) {
					listFlag = false;
				}
				if (listFlag) {
                    // The false argument turns off byte-order-mark detection, so the text is
                    // always read as UTF-8. Closing this reader below also closes inFile. The
                    // second Close in finally then has no effect.
                    StreamReader rd = new StreamReader(inFile, Encoding.UTF8, false);
                    // The key has one character, so j is 1 and k never leaves 0. Every decoded
                    // character is XORed with the same key character.
                    String key = "k";
					int j = key.Length;
					int k = 0;
					string inS = rd.ReadToEnd();
					for (int i=0;i<inS.Length;i++) {
						char xor = (char)(inS[i] ^ key[k]);
						// A character with code 102 is copied as it is, and code 13 is dropped.
						// Only all other characters are replaced by their XOR with the key.
						if (inS[i] == (char)102) {
							sb.Append((char)inS[i]);
						}
						else if (inS[i] == (char)13) {
							
						}
						else {
							sb.Append(xor);
						}
						// Advances k cyclically through the key, wrapping to 0 at j. This also
						// happens for kept and dropped characters.
						k = (k + 1) < j ? k + 1 : 0;
					}
					rd.Close();
				}
				if (listFlag) {
					long serieNo = 0;
					long multNo = 0;
					long formNo = 0;
					long pageNo = 0;
					long fieldNo = 0;
					string type = "";
					string linkNo = "";
					string enclNoInternal = "";
					string tempstring = "";
					double value = 0;
					bool isUserChangedField = false;
					// The decoded text is parsed in full into an XmlDocument. Malformed XML
					// throws, and the outer catch then logs the error and shows the message.
					XmlReader xrd2 = XmlReader.Create(new StringReader(FormatString.SanitizeXmlString(sb.ToString())));
					XmlDocument xdoc2 = new XmlDocument();
					xdoc2.Load(xrd2);
					xrd2.Close();
					XmlElement root = xdoc2.DocumentElement;
					XmlNodeList importPGList = root.ChildNodes;
					// Loads the field mapping before any form is read. GetFieldNoNew consumes its
					// entries as fields are imported.
					CreateFieldMappingHashTable("0102.pg1");
					// The progress dialog stays open until ForceClose, which is called at the end
					// of the post-pass and in both catch blocks.
					LoadingDlg.Open(0, false, "Importerar WinSkattfil");
					LoadingDlg.SetText("Läser in konverteringsdata");
					// Root children are handled by name: SerieList holds forms and fields, Tables
					// holds tables, and PrivatePart/PublicPart hold application data.
					for (int i = 0; i < importPGList.Count; i++) {
						XmlNode xnodelistitem = importPGList[i];
						// Each anytype child must start with SerieNo. Only series 1 is imported,
						// and FormList must be the next sibling of SerieNo. A non-numeric SerieNo
						// makes long.Parse throw, which ends the whole import through the outer
						// catch.
						if (xnodelistitem.Name == "SerieList") {
							XmlNodeList seriblankettList = xnodelistitem.ChildNodes;
							for (int j = 0; j < seriblankettList.Count;j++) {
								if (seriblankettList[j].Name == "anytype") {
									// xnodelistitem is reused as a cursor that moves down the tree
									// from here on.
									xnodelistitem = seriblankettList[j].FirstChild;
									if (xnodelistitem.Name == "SerieNo") {
										serieNo = long.Parse(xnodelistitem.FirstChild.Value);
										if (serieNo == 1) {
											xnodelistitem = xnodelistitem.NextSibling;
											if (xnodelistitem.Name == "FormList") {
												XmlNodeList FormList = xnodelistitem.ChildNodes;
												for (int k = 0; k < FormList.Count;k++) {
													xnodelistitem = FormList[k];
													if (xnodelistitem.Name == "anytype") {
														bool first = true;
														XmlNodeList AnyTypeFormlist = xnodelistitem.ChildNodes;
														for(int m = 0; m < AnyTypeFormlist.Count; m++) {
															if (AnyTypeFormlist[m].Name == "FormNo") {
                                                                formNo = long.Parse(AnyTypeFormlist[m].InnerText);
																// Form 201 is imported as form 200.
																if (formNo == 201) {
																	formNo = 200;
																}
															}
															if (AnyTypeFormlist[m].Name == "MultNo") {
																multNo = long.Parse(AnyTypeFormlist[m].InnerText);
                                                                // The MultNo read from the file is replaced by the
                                                                // next free number for the form. If form 200 already
                                                                // has multNo 2, this yields 3. FormNo must come
                                                                // before MultNo in the element, because formNo is
                                                                // read from the earlier sibling.
                                                                multNo = FormModel.GetLastMultNo(formNo) + 1;
																// A form is created once per anytype element,
																// guarded by first. It is created only when it has a
																// worksheet name and is listed in
																// formsToCreateFromGen1. The mapping is reloaded
																// right before creation.
																if (first && ApplicationInfo.FormInfo.GetWorksheetName(formNo).Length != 0 && formsToCreateFromGen1.ContainsKey(formNo)) {
																	CreateFieldMappingHashTable("0102.pg1");
																	CreateForm(formNo, multNo, false);
																	first = false;
																}
															}
															// enclNoInternal, linkNo and type keep their values
															// between form elements, so a form without these
															// tags carries over the previous form's values.
															if (AnyTypeFormlist[m].Name == "EnclNoInternal") {
																enclNoInternal = AnyTypeFormlist[m].InnerText;
															}
															if (AnyTypeFormlist[m].Name == "EnclNoExternal") {
																string valueExt2 = AnyTypeFormlist[m].InnerText;
															}
															if (AnyTypeFormlist[m].Name == "LinkNo") {
																linkNo = AnyTypeFormlist[m].InnerText;
															}
															if (AnyTypeFormlist[m].Name == "SerieNo") {
																serieNo = long.Parse(AnyTypeFormlist[m].InnerText);
															}
															if (AnyTypeFormlist[m].Name == "Type") {
																type = AnyTypeFormlist[m].InnerText;
															}
															if (AnyTypeFormlist[m].Name == "NoOfPages") {
																string noOfPages = AnyTypeFormlist[m].InnerText;
															}
															if (AnyTypeFormlist[m].Name == "PageList") {
                                                                // Uses whatever formNo, multNo, enclNoInternal and
                                                                // linkNo were read before PageList. Tag order within
                                                                // the form element therefore decides the record.
                                                                gen1_FormInformation.Add(formNo + "¤" + multNo + "¤" + enclNoInternal + "¤" + linkNo);
																XmlNodeList PageList = AnyTypeFormlist[m].ChildNodes;
																for(int j22 = 0; j22 < PageList.Count; j22++) {
																	xnodelistitem = PageList[j22];
																	if (xnodelistitem.Name == "anytype") {
																		XmlNodeList AnyTypePaglist = xnodelistitem.ChildNodes;//PageNo //FieldList
																		for(int n = 0; n < AnyTypePaglist.Count; n++) {
																			if (AnyTypePaglist[n].Name == "PageNo") {
																				pageNo = long.Parse(AnyTypePaglist[n].InnerText);
																				new MainForm(pageNo, multNo);
																				// Only forms of series FORMS get a template form.
																				// Form 200 always uses page 200000, and others use
																				// pageNo. ActiveForm changes only when a form is
																				// returned, so a null result leaves the previous
																				// ActiveForm in place.
																				if ((FormInformation.FormInfo.Serie)(int)ApplicationInfo.FormInfo.GetSerie(formNo) == FormInformation.FormInfo.Serie.FORMS) {
																					CommonWinSkattFunctions.WinSkattForm frm  = null;
                                                                                    if (formNo == 200) {
                                                                                        frm = (CommonWinSkattFunctions.WinSkattForm)CreateTemplateForm(200000, multNo);
                                                                                    } else {
                                                                                        frm = (CommonWinSkattFunctions.WinSkattForm)CreateTemplateForm(pageNo, multNo);
                                                                                    }
                                                                                    if (frm != null) {
                                                                                        ActiveForm = frm;
                                                                                    }
																				}
																			}
																			if (AnyTypePaglist[n].Name == "FieldList") {
																				// A FieldList is processed only when its first child
																				// is an anytype element. The progress count is set
																				// to the number of field elements.
																				if (AnyTypePaglist[n].FirstChild != null && AnyTypePaglist[n].FirstChild.Name == "anytype") {
																					XmlNodeList AnyTypelist = AnyTypePaglist[n].ChildNodes;
																					LoadingDlg.SetText("Läser in fältdata...");
																					LoadingDlg.NumberOfElements = AnyTypelist.Count;
																					for (int fieldcount = 0; fieldcount < AnyTypelist.Count; fieldcount ++) {
                                                                                        XmlNodeList AnyFieldList = AnyTypelist[fieldcount].ChildNodes;
																						for(int anyfield = 0; anyfield < AnyFieldList.Count; anyfield++) {
																							// The try covers one child element of a field. On
																							// failure the dialog is closed, the error logged and
																							// the message shown, and the loop goes on with the
																							// next child. The message can therefore appear once
																							// per failing element.
																							try {
				                                                                                // Only tempstring and value are reset per child.
				                                                                                // type, fieldNo and isUserChangedField persist, so
				                                                                                // Type, UC and FieldNo must precede Value or Text
				                                                                                // inside a field element.
				                                                                                tempstring = "";
				                                                                                value = 0;
																								if (AnyFieldList[anyfield].Name == "Type") {
																									type = AnyFieldList[anyfield].InnerText;
																								}
																								if (AnyFieldList[anyfield].Name == "UC") {
																									isUserChangedField = bool.Parse(AnyFieldList[anyfield].InnerText)	;
																								}
																								if (AnyFieldList[anyfield].Name == "FieldNo") {
																									fieldNo = long.Parse(AnyFieldList[anyfield].InnerText);
																								}
																								if (AnyFieldList[anyfield].Name == "Value") {
																									// Types D and F parse as double, and L parses as
																									// long. Any other type leaves value at 0, so nothing
																									// is written.
																									if (type == "D" || type == "F") {
																										if (AnyFieldList[anyfield].InnerText.Contains(".")) {
																											// Dots are replaced with the current culture's
																											// decimal separator before double.Parse, so "12.5"
																											// is read as 12.5.
																											string valstring = (AnyFieldList[anyfield].InnerText).Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
																											// With a comma culture, "12.5" becomes "12,5" and
																											// parses to 12.5. Text without a dot goes straight
																											// to double.Parse under the current culture.
																											value = double.Parse(valstring);
																										}
																										else {
																											value = double.Parse(AnyFieldList[anyfield].InnerText);
																										}
																									}
																									if (type == "L") {
																										value = long.Parse(AnyFieldList[anyfield].InnerText);
																									}
																									// Zero values are skipped, so the target fields keep
																									// what they held before.
																									if (value != 0) {
																										string Key = "";
	                                                                                                    string KeyDelad = "";

																										// The source key is pageNo * 1000 + fieldNo, so page
																										// 830000 field 47 gives 830000047. Both branches
																										// compute it the same way.
																										if (pageNo == 0) {
                                                                                                            Key = (pageNo * 1000 + fieldNo).ToString();
																									    }
            																							else {
                                                                                                            Key = (pageNo * 1000 + fieldNo).ToString();
                                                                                                        }

	                                                                                                    long valueFieldNo = 0;

																										// Each call returns and removes one mapping target
																										// for Key, so the loop writes every mapped target
																										// once and stops at "". Targets are still consumed
																										// when ActiveForm is null.
																										KeyDelad = GetFieldNoNew(Key);
																										while(KeyDelad != "") {
																											if (ActiveForm != null) {
																												ActiveForm.SetField(FormatString.StringToLong(KeyDelad), (object)value, multNo);
																												ActiveForm.SetUserChangedField(FormatString.StringToLong(KeyDelad), multNo, isUserChangedField);
																												ActiveForm.FarProcessControl(FormatString.StringToLong(KeyDelad));
                                                                                                                // The value for source key 830000047 is also written
                                                                                                                // to field 830000008.
                                                                                                                if (FormatString.StringToLong(Key) == 830000047)
                                                                                                                {
                                                                                                                    ActiveForm.SetField(830000008, (object)value, multNo);
                                                                                                                    ActiveForm.SetUserChangedField(830000008, multNo, isUserChangedField);
                                                                                                                }
																											}
																											KeyDelad = GetFieldNoNew(Key);
																										}

																										bool fiftyProcent = true;
																										// The pair combines source keys into one target,
																										// valueFieldNo. If Key starts pair.Key, the target
																										// is first overwritten with the value. Otherwise the
																										// sign character just before Key decides whether
																										// value is added or subtracted.
																										KeyValuePair<string, string> pair = GetFieldNoPair(Key);
																										if ((pair.Key != null) && pair.Key.Contains(Key))
																										{
																											int keypos = pair.Key.ToString().IndexOf(Key);
																											if (keypos != 0) {
																												fiftyProcent = false;
																											}

																											valueFieldNo = FormatString.StringToLong(pair.Value.ToString());
                                                                                                           
																											if (ActiveForm != null && ActiveForm.FormExist(formNo, multNo)) {
																												if(fiftyProcent)
																												{
																													ActiveForm.SetField(valueFieldNo, (object)value, multNo);
																													ActiveForm.SetUserChangedField(FormatString.StringToLong(Key), multNo, isUserChangedField);
																												}
																												// Trace with pair.Key "830000010+830000011", Key
																												// "830000011", value 50 and a stored 100. The sign
																												// is '+', so the field becomes 150. When Key is at
																												// index 0, numplusmin is 0 and the value written
																												// above stays.
																												double valueoldfield = ActiveForm.GetField(valueFieldNo, multNo);
                                                                                                               
																												string keyTemp = pair.Key.ToString();
																												int numplusmin = keyTemp.IndexOf(Key);
																												if (numplusmin > 0) {
																													numplusmin -= 1;
																													string temp = keyTemp.Substring(numplusmin,1);
																													if (temp == "-") {
																														valueoldfield = valueoldfield - value;
																													}
																													else if (temp == "+") {
																														valueoldfield = valueoldfield + value;
																													}
																												}
																												ActiveForm.SetField(valueFieldNo, (object)valueoldfield, multNo);
																												ActiveForm.SetUserChangedField(FormatString.StringToLong(Key), multNo, isUserChangedField);
																												ActiveForm.FarProcessControl(valueFieldNo);
																												fiftyProcent = false;
                                                                                                               
																											}
																										}
																										// value is reset so the next child of this field
																										// starts from 0.
																										value = 0;
																									}
																								}
																								// Text is used only for non-numeric types. For D, L
																								// and F, tempstring stays empty and nothing is
																								// written.
																								if (AnyFieldList[anyfield].Name == "Text") {
                                                                                                    if (type != "D" && type != "L" && type != "F") {
                                                                                                        string xstr = AnyFieldList[anyfield].InnerText;
																										if (xstr.Contains(".bmp")) {
                                                                                                            tempstring = "";// ta bort *.bmp "bockarna"
																										}
																										else {
                                                                                                            tempstring = xstr;
																										}
																									}
																									string Key = "";
	                                                                                                string KeyDelad = "";
																									long valueFieldNo = 0;

																									// Empty text and "0" are skipped, unlike the value
																									// path. Writes here also require the form to exist
																									// in the model.
																									if (tempstring.Length != 0 && tempstring != "0") {
																										if (pageNo == 0) {
                                                                                                            Key = (pageNo * 1000 + fieldNo).ToString();
																									    }
            																							else {
                                                                                                            Key = (pageNo * 1000 + fieldNo).ToString();
                                                                                                        }


																										KeyDelad = GetFieldNoNew(Key);
																										while(KeyDelad != "") {
																											if (ActiveForm != null && ActiveForm.FormExist(formNo, multNo)) {
																												CoreFormModel.Form form = FormModel.GetForm(formNo, multNo);
																												Page page = null;
																												Field field = null;
																												if (form != null) {
																													page = form.GetPage(MainForm.ControlNoToPageNo(long.Parse(KeyDelad)));
																													if (page != null) {
																														field = page.GetField(long.Parse(KeyDelad));
																														if (field != null) {
																															// Checkbox-like field types (C, CS, CN) store "1"
																															// for "X" and "0" for any other text.
																															if (field.Type == "C" || field.Type == "CS" || field.Type == "CN") {
																																if (tempstring == "X") {
																																	tempstring = "1";
																																}
																																else {
																																	tempstring = "0";
																																}
																															}
																															// For A/AF fields fed by source type X, the text
																															// must still parse as an int once dashes are
																															// removed. Four-character text gets "-01-01"
																															// appended. Longer numeric text passes unchanged,
																															// and anything else, including values beyond int
																															// range, is cleared.
																															if (field.Type == "A" || field.Type == "AF") {
																																if (type == "X") {
																																	if (tempstring.Length != 0) {
	    																																string tempStructDate = tempstring.Replace("-", "");
	    																																if (int.TryParse(tempStructDate, out int tempIntDate)) {
																																			if (tempstring.Length == 4) {
																																				tempstring = tempstring + "-01-01";
																																			}
	    																																}
																																		else {
																																			tempstring = "";
																																		}
																																	}
																																}
																															}
																															// X fields holding both '¤' and '##' keep only the
																															// part after the last '#'. For example, "a¤b##c"
																															// becomes "c".
																															if (field.Type == "X" && tempstring.Length != 0) {
																																if (tempstring.Contains("¤")) {
																																	if (tempstring.Contains("##")) {
																																		tempstring = tempstring.Substring(tempstring.LastIndexOf('#')+1);
																																	}
																																}
																															}
																														}
																													}
																												}

																												ActiveForm.SetField(FormatString.StringToLong(KeyDelad), (object)tempstring, multNo);
																												ActiveForm.SetUserChangedField(FormatString.StringToLong(KeyDelad), multNo, isUserChangedField);
																												ActiveForm.FarProcessControl(FormatString.StringToLong(KeyDelad));
																											}
																											tempstring = "";
																											KeyDelad = GetFieldNoNew(Key);
																										}

																										// Text pairs are joined rather than summed. If Key
																										// starts pair.Key, the target is cleared first. The
																										// text is then appended, separated by a space from
																										// any existing text, so "abc" plus "def" gives "abc
																										// def".
																										bool fiftyProcentText = true;
																										KeyValuePair<string, string> pair = GetFieldNoPair(Key);
																										if ((pair.Key != null) && pair.Key.Contains(Key))
																										{
																											int keypos = pair.Key.ToString().IndexOf(Key);
																											if (keypos != 0) {
																												fiftyProcentText = false;
																											}

																											valueFieldNo = FormatString.StringToLong(pair.Value.ToString());
                                                                                                           
																											if (ActiveForm != null && ActiveForm.FormExist(formNo, multNo)) {
																												if(fiftyProcentText)
																												{
																													ActiveForm.SetField(valueFieldNo, (object)"", multNo);
																													ActiveForm.SetUserChangedField(FormatString.StringToLong(Key), multNo, isUserChangedField);
																												}
																												string valueoldfield = ActiveForm.GetXField(valueFieldNo, multNo);
																												if (valueoldfield.Length == 0) {
																													valueoldfield = tempstring;
																												}
																												else {
                                                                                                                    valueoldfield = valueoldfield.Insert(valueoldfield.Length, " " + tempstring);
																												}
																												ActiveForm.SetField(valueFieldNo, (object)valueoldfield, multNo);
																												ActiveForm.SetUserChangedField(FormatString.StringToLong(Key), multNo, isUserChangedField);
																												ActiveForm.FarProcessControl(valueFieldNo);
																												fiftyProcentText = false;

																											}
																										}
																									}

																								}
                                                                                            } catch (Exception ex) {
                                                                                                // Clearing these values here keeps a failed
                                                                                                // element's data out of the following elements of
                                                                                                // the same field.
                                                                                                tempstring = "";
                                                                                                value = 0;
                                                                                                LoadingDlg.ForceClose();
                                                                                                LogException(ex);
                                                                                                QuickMessage.Show("Fel vid import av WinSkattfil, loggfil över felet har skapats. Kontakta programvaruleverantören!", "Fel", QuickMessage.Image.Error);
                                                                                            }
																							// Progress moves by field element, not by child
																							// element.
																							LoadingDlg.SetCurrentElement(fieldcount);
                                                                                        }
																						LoadingDlg.SetCurrentElement(0);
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
							// Runs once per SerieList, after all of its forms and fields are
							// loaded.
							ImportConnectForms();
						}
						// Clears the current forms after each root child, so the Tables and part
						// sections do not write into the last imported form.
						ActiveForm = null;
						AnyForm = null;
						// Each ControlNo child starts a table. Only 948000001 is handled, and it
						// receives the list and index so it can read the siblings that follow.
						if (xnodelistitem.Name == "Tables") {
							LoadingDlg.SetText("Läser in tabelldata...");
							XmlNodeList TableList = xnodelistitem.ChildNodes;
							for(int j = 0; j < TableList.Count; j++) {
								if (TableList[j].Name == "ControlNo") {
									long ControlNo = long.Parse(TableList[j].InnerText);
									switch (ControlNo) {
										case 948000001:
											ImportBerakningshjalpTable(TableList, j);
											break;
									}
								}
							}
						}
						// For PrivatePart, the two flags are reset before its entries apply, so
						// they stay false unless an entry sets them. Every child goes to
						// SetImportedPGInfo as its tag name and inner text. AppData and BasInfo
						// are then published and Period is recomputed.
						if (xnodelistitem.Name == "PrivatePart" || xnodelistitem.Name == "PublicPart") {
							if (xnodelistitem.Name == "PrivatePart") {
								((WinSkattInfo.WinSkattAppData)Instance.AppData).MedlemISvenskaKyrkan = false;
								((WinSkattInfo.WinSkattAppData)Instance.AppData).NotWK = false;
							}
							XmlNodeList partEntries = xnodelistitem.ChildNodes;
							for(int j = 0; j < partEntries.Count; j++) {
								string tagName = partEntries[j].Name;
								string tagValue = partEntries[j].InnerText;
                                SetImportedPGInfo (tagName, tagValue);
							}
							ApplicationRoot.AppData = Instance.AppData;
							ApplicationRoot.BasInfo = Instance.BasInfo;
							Period = GetPeriod("", "", false);
						}
					}
			        // Post-pass over the imported form list. Each RemoveAt is followed by i-- so
			        // the element that shifts into slot i is not skipped.
			        LoadingDlg.SetText("Uppdaterar bilagor...");
			        LoadingDlg.SetNumberOfElements(Instance.FormModel.Formlist.Count);
			        int noTypFormMainForms = 0;
			        for (int i = 0; i < Instance.FormModel.Formlist.Count; i++) {
			            CoreFormModel.Form iForm = Instance.FormModel.Formlist[i] as CoreFormModel.Form;
			            // Series 3: a form 900 worksheet has five fields saved and the form
			            // removed. With several such forms, the last one's values win when form
			            // 900 is rebuilt below.
			            if ((int)iForm.SerieNo == 3) {
			                CommonWinSkattFunctions.WinSkattFormWorksheet worksheet = (CommonWinSkattFunctions.WinSkattFormWorksheet)Instance.CreateTemplateForm(iForm.GetFirstPageNo(), iForm.MultNo);
			                ActiveForm = worksheet;
			                if (worksheet.FormNo == 900) {
			                    tempBool = true;
			                    if (worksheet.GetField(900000031, iForm.MultNo) == 1) {
			                        Instance.BasInfo.DodsAr = 2011;
			                    }
			                    kPGridKommunalSkatt = worksheet.GetField(900000049, iForm.MultNo);
			                    kPGridForsamlingsSkatt = worksheet.GetField(900000067, iForm.MultNo);
			                    kPGridBegravningsavgift = worksheet.GetField(900000068, iForm.MultNo);
			                    kPGkyrklig = worksheet.GetField(900000030, iForm.MultNo);
			                    kPGbegravsum = worksheet.GetField(900000114, iForm.MultNo);
			                    Instance.FormModel.Formlist.RemoveAt(i);
			                    i--;
			                }
			            }
			            // Series 1: main forms are counted. Form 205 has 205000010 zeroed when
			            // 205000011 is 0. Forms 180 and 195 are removed after a form 240 is
			            // created from them when their marker is "X". Form 185 is only
			            // pre-processed. All others are pre-processed and summed.
			            if ((int)iForm.SerieNo == 1) {
			                CommonWinSkattFunctions.WinSkattFormWorksheet worksheet = (CommonWinSkattFunctions.WinSkattFormWorksheet)Instance.CreateTemplateForm(iForm.GetFirstPageNo(), iForm.MultNo);
			                ActiveForm = worksheet;
			                bool shouldCalcAgain = true;
			                if (ApplicationInfo.FormInfo.IsMainForm(worksheet.FormNo)) {
			                    noTypFormMainForms++;
			                }
			                if (worksheet.FormNo == 205 && worksheet.GetField(205000011, iForm.MultNo) == 0) {
			                    worksheet.SetField(205000010, (object)0, iForm.MultNo);
			                }
			                if (worksheet.FormNo == 180) {
			                    if (worksheet.GetXField(180005015, iForm.MultNo) == "X") {
			                        // Uses the first free multNo of form 240, so each marked 180
			                        // or 195 form adds its own 240 form carrying its text field in
			                        // 240000034.
			                        long free240 = Instance.AnyForm.GetFirstFreeMultNoInForm(240);
			                        Instance.CreateForm(240, free240);
			                        Instance.AnyForm.SetField(240000034, (object)worksheet.GetXField(180000003, iForm.MultNo), free240);
			                    }
			                    Instance.FormModel.Formlist.RemoveAt(i);
			                    i--;
			                    shouldCalcAgain = false;
			                }
			                if (worksheet.FormNo == 195) {
			                    if (worksheet.GetXField(195005010, iForm.MultNo) == "X") {
			                        long free240 = Instance.AnyForm.GetFirstFreeMultNoInForm(240);
			                        Instance.CreateForm(240, free240);
			                        Instance.AnyForm.SetField(240000034, (object)worksheet.GetXField(195000006, iForm.MultNo), free240);
			                    }
			                    Instance.FormModel.Formlist.RemoveAt(i);
			                    i--;
			                    shouldCalcAgain = false;
			                }
			                if (worksheet.FormNo == 185) {
			                    worksheet.FarPreProcessForm();
			                    shouldCalcAgain = false;
			                }
			                if (shouldCalcAgain) {
			                    worksheet.FarPreProcessForm();
			                    worksheet.FarSumAll();
			                }
			            }
			        }
			        // With more than one main form, forms 102, 135, 190 and 140 are kept only if
			        // the declaration type for PersonNo is P1, P2, P3 or P4 respectively. An empty
			        // PersonNo keeps them all.
			        if (noTypFormMainForms > 1) {
			            for (int i = 0; i < Instance.FormModel.Formlist.Count; i++) {
			                CoreFormModel.Form iForm = Instance.FormModel.Formlist[i] as CoreFormModel.Form;
			                if ((int)iForm.SerieNo == 1) {
			                    if (iForm.FormNo == 102) {
			                        if (Instance.BasInfo.PersonNo != "") {
			                            if (GetTypeOfDeclaration(Instance.BasInfo.PersonNo) != WinSkattMain.DeclarationType.P1) {
			                                Instance.FormModel.Formlist.RemoveAt(i);
			                                i--;
			                            }
			                        }
			                    }
			                    if (iForm.FormNo == 135) {
			                        if (Instance.BasInfo.PersonNo != "") {
			                            if (GetTypeOfDeclaration(Instance.BasInfo.PersonNo) != WinSkattMain.DeclarationType.P2) {
			                                Instance.FormModel.Formlist.RemoveAt(i);
			                                i--;
			                            }
			                        }
			                    }
			                    if (iForm.FormNo == 190) {
			                        if (Instance.BasInfo.PersonNo != "") {
			                            if (GetTypeOfDeclaration(Instance.BasInfo.PersonNo) != WinSkattMain.DeclarationType.P3) {
			                                Instance.FormModel.Formlist.RemoveAt(i);
			                                i--;
			                            }
			                        }
			                    }
			                    if (iForm.FormNo == 140) {
			                        if (Instance.BasInfo.PersonNo != "") {
			                            if (GetTypeOfDeclaration(Instance.BasInfo.PersonNo) != WinSkattMain.DeclarationType.P4) {
			                                Instance.FormModel.Formlist.RemoveAt(i);
			                                i--;
			                            }
			                        }
			                    }
			                }
			            }
			        }
			        LoadingDlg.ForceClose();
				}
				// Rebuilds form 900 as multNo 1 with the values saved from the removed worksheet.
				if (tempBool) {
					Instance.CreateForm(900, 1);
					Instance.AnyForm.SetField(900000049, (object)kPGridKommunalSkatt, 1);
					Instance.AnyForm.SetField(900000067, (object)kPGridForsamlingsSkatt, 1);
					Instance.AnyForm.SetField(900000068, (object)kPGridBegravningsavgift, 1);
					Instance.AnyForm.SetField(900000030, (object)kPGkyrklig, 1);
					Instance.AnyForm.SetField(900000114, (object)kPGbegravsum, 1);
				}
				// Status and start date are set only when the import got this far without an
				// exception. The date uses the current culture's short format.
				Instance.AppData.Status = "0";
				Instance.AppData.DatumPoborjad = DateTime.Today.Date.ToShortDateString();
			}
			catch (Exception ex) {
                LogException(ex);
                LoadingDlg.ForceClose();
                QuickMessage.Show("Fel vid import av WinSkattfil, loggfil över felet har skapats. Kontakta programvaruleverantören!", "Fel", QuickMessage.Image.Error);
			}
			finally {
				inFile.Close();
			}
			// Unless the user's own municipal tax is used, the municipality is looked up first by
			// LkfKod and then by Kommun and Forsamling. A hit copies the six values from the
			// lookup. A miss clears all of them except Kommun.
			if (!((WinSkattInfo.WinSkattAppData)Instance.AppData).UseEgenKommunalSkatt) {
				bool kommunFound = true;
				if (WinSkattDialogs.KommunSkatt.SearchDataTable("","",((WinSkattInfo.WinSkattAppData)Instance.AppData).LkfKod, true, false, false, false)) {
					((WinSkattInfo.WinSkattAppData)Instance.AppData).Kommun = WinSkattDialogs.KommunSkatt.Kommun;
					((WinSkattInfo.WinSkattAppData)Instance.AppData).Forsamling = WinSkattDialogs.KommunSkatt.Forsamling;
					((WinSkattInfo.WinSkattAppData)Instance.AppData).LkfKod = WinSkattDialogs.KommunSkatt.LKFkod;
					((WinSkattInfo.WinSkattAppData)Instance.AppData).KommunSkatt = FormatString.StringToDouble(WinSkattDialogs.KommunSkatt.Skattesats);
					((WinSkattInfo.WinSkattAppData)Instance.AppData).ForsamlingsSkatt = FormatString.StringToDouble(WinSkattDialogs.KommunSkatt.KyrkoAvgift);
					((WinSkattInfo.WinSkattAppData)Instance.AppData).BegravningsSkatt = FormatString.StringToDouble(WinSkattDialogs.KommunSkatt.Begravningsavgift);
				}
				else if (WinSkattDialogs.KommunSkatt.SearchDataTable(((WinSkattInfo.WinSkattAppData)Instance.AppData).Kommun,((WinSkattInfo.WinSkattAppData)Instance.AppData).Forsamling,"",false, false, false, false)) {
					((WinSkattInfo.WinSkattAppData)Instance.AppData).Kommun = WinSkattDialogs.KommunSkatt.Kommun;
					((WinSkattInfo.WinSkattAppData)Instance.AppData).Forsamling = WinSkattDialogs.KommunSkatt.Forsamling;
					((WinSkattInfo.WinSkattAppData)Instance.AppData).LkfKod = WinSkattDialogs.KommunSkatt.LKFkod;
					((WinSkattInfo.WinSkattAppData)Instance.AppData).KommunSkatt = FormatString.StringToDouble(WinSkattDialogs.KommunSkatt.Skattesats);
					((WinSkattInfo.WinSkattAppData)Instance.AppData).ForsamlingsSkatt = FormatString.StringToDouble(WinSkattDialogs.KommunSkatt.KyrkoAvgift);
					((WinSkattInfo.WinSkattAppData)Instance.AppData).BegravningsSkatt = FormatString.StringToDouble(WinSkattDialogs.KommunSkatt.Begravningsavgift);
				}
				else {
					kommunFound = false;
				}

				if (kommunFound) {
					// A civil status containing "Dödsbo" zeroes both church and burial fees.
					// Otherwise only non-members lose the church fee, and members keep both.
					string civilStand = Instance.GetCivilStand(true);
					if (((WinSkattInfo.WinSkattAppData)Instance.AppData).MedlemISvenskaKyrkan) {
						if (civilStand.Contains("Dödsbo")) {
							((WinSkattInfo.WinSkattAppData)Instance.AppData).ForsamlingsSkatt = 0;
							((WinSkattInfo.WinSkattAppData)Instance.AppData).BegravningsSkatt = 0;
						}
					}
					else if (civilStand.Contains("Dödsbo")) {
						((WinSkattInfo.WinSkattAppData)Instance.AppData).ForsamlingsSkatt = 0;
						((WinSkattInfo.WinSkattAppData)Instance.AppData).BegravningsSkatt = 0;
					}
					else {
						((WinSkattInfo.WinSkattAppData)Instance.AppData).ForsamlingsSkatt = 0;
					}
				}
				else {
					((WinSkattInfo.WinSkattAppData)Instance.AppData).Forsamling = "";
					((WinSkattInfo.WinSkattAppData)Instance.AppData).LkfKod = "";
					((WinSkattInfo.WinSkattAppData)Instance.AppData).KommunSkatt = 0;
					((WinSkattInfo.WinSkattAppData)Instance.AppData).ForsamlingsSkatt = 0;
					((WinSkattInfo.WinSkattAppData)Instance.AppData).BegravningsSkatt = 0;
				}
				// Published only on this branch. With UseEgenKommunalSkatt set, AppData is left
				// unchanged here.
				ApplicationRoot.AppData = Instance.AppData;
			}
			
			// Drops calculation-aid entries whose form and multNo are no longer in the form list.
			// Columns 1 to 4 of each row rebuild the object, and a non-numeric cell throws here,
			// outside any catch.
			DataTable berakningshjalpObjectDataTable = BerakningshjalpObject.GetDataTable();
			for (int rowIndex = 0; rowIndex < berakningshjalpObjectDataTable.Rows.Count; rowIndex++) {
				DataRow iRow = berakningshjalpObjectDataTable.Rows[rowIndex];
				BerakningshjalpObject iBerakningshjalpObject = BerakningshjalpObject.GetBerakningshjalp(
					long.Parse(iRow[1].ToString()),long.Parse(iRow[2].ToString()),long.Parse(iRow[3].ToString()),long.Parse(iRow[4].ToString()));
				bool isOnList = false;
				for (int j = 0; j < Instance.FormModel.Formlist.Count; j++) {
					CoreFormModel.Form iForm = Instance.FormModel.Formlist[j] as CoreFormModel.Form;
					if (iForm.FormNo == iBerakningshjalpObject.FormNo && iForm.MultNo == iBerakningshjalpObject.MultNo) {
						isOnList = true;
						break;
					}
				}
				if (!isOnList) {
					BerakningshjalpObject.RemoveBerakningshjalp(iBerakningshjalpObject);
					// Setting -1 makes the loop restart at row 0 after a removal, so the table is
					// rescanned from the top.
					rowIndex = -1;
				}
			}
			return listFlag;
		}
		/// <summary>
		/// Linear search of fieldMapping2 for the first entry whose key equals key. That entry's
		/// value is returned and the entry removed, and "" is returned when none is found. With
		/// entries (A,x) and (A,y), successive calls for A return x, y, then "".
		/// </summary>
		private string GetFieldNoNew(string key) {
			string fieldpairstring = "";
			for (int i = 0; i < fieldMapping2.Count; i++) {
				KeyValuePair <string, string> kvp = fieldMapping2[i];
				if (kvp.Key == key) {
					fieldpairstring = fieldMapping2[i].Value;
					fieldMapping2.RemoveAt(i);
					break;
				}
			}
			return fieldpairstring;
		}		
		#endregion

	}
}
