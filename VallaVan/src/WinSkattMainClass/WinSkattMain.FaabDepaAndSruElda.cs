/*
 * Creates or edits FAAB company records through a modal guide and answers share-holding and
 * purchase-value queries against the document's Depa and Transaktioner tables. It also builds a K4
 * sales table and reads, rewrites and classifies declaration files. For a new company, three forms
 * sharing one MultNo are created before the guide runs and are removed again if the guide is not
 * finished. GetFprisForShare takes depot percentages from GetProcFordelning, and MakeK4Table calls
 * GetFprisForShare for each sale row. CheckExportSruElda loads each .sk3 file through
 * GetObjectsFromFile, recomputes its export flag with OkToExportViaSRUELDA and writes it back
 * through SaveObjectsToFile, which keeps the positional layout GetObjectsFromFile reads.
 */
using System;
using System.Collections.Generic;
using CoreMain;
using System.IO;
using System.Data;
using CoreTableModel;
using CoreFormModel;
using CoreMainForm;
using CoreInfo;
using Microsoft.Win32;
using CoreUtilities;
using System.Reflection;
using System.Windows;
using WinSkatt;
using CommonWinSkattFunctions;
using WorksheetInit;
using System.Windows.Threading;
using System.Xml.Serialization;
using System.Xml.XPath;
using DocumentSettings;
using CoreDataBase;
using CoreFileSerializer;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using CoreEventManager;
using WinSkattFaab;
using WinSkatt.Guides.NyFåab;
using static Forms.P_BILAGEHANTERARE;
using CoreWarningManager;
using CorePrintEngine;
using CoreSharedResources.Dialogs;
using WinSkattInfo;
using CoreFormMode;
using WinSkattDialogs;

namespace WinSkattMainClass
{
    public partial class WinSkattMain : MainCore
    {
        #region Skapa/redigera företag
        /// <summary>
        /// Skapar ett nytt eller redigerar ett befintligt fåmansföretag
        /// </summary>
        public void NewRedigeraForetagFAAB(ForetagFAAB ftg)
        {
            // dMultNoIn stays 0 when an existing company is passed in; it is only set for a new
            // company, and the cancel branch below deletes forms with this number.
            long dMultNoIn = 0;
            if (ftg == null)
            {
                // For a new company the licence dialog appears while ShowFaab is set; accepting
                // clears the flag so later calls skip it, and declining returns before any form is
                // created.
                if (Instance.AppData.ShowFaab)
                {
                    FaabLicens l = new FaabLicens();
                    l.ShowDialog();
                    if (l.OK)
                    {
                        Instance.AppData.ShowFaab = false;
                    }
                    else
                    {
                        return;
                    }
                }
                // The new company takes the next MultNo after the highest one used by form 774,
                // and all three forms below share it; e.g. a highest existing MultNo of 2 gives 3.
                dMultNoIn = Instance.AnyForm.GetLastMultNoInForm(774) + 1;

                //Skapa blanketterna med lämpligt nummer på multno
                CreateForm(774, dMultNoIn);
                CreateForm(772, dMultNoIn);
                CreateForm(775, dMultNoIn);
            }
            // The guide is published on Instance while the dialog runs; it is set back to null
            // after both a finished and a cancelled guide, but the import-last-year return below
            // skips that.
            GuideFaab = new GuideNyFåab(Instance.MainWindow);
            Instance.GuideFaab = GuideFaab;
            Instance.ThemeManager.SetTheme(_wgFaab);
            // initGuide receives null when a new company is being created.
            _wgFaab.initGuide(ftg);
            _wgFaab.ShowDialog();
            if (_wgFaab.finished == true)
            {
                Instance.IsDirty = true;
                // When the guide imported last year's data the method returns here, so none of the
                // text fields below are copied and ShowForm is not called.
                if (_wgFaab.isImportLastYear) return;

                // Placeholder texts left in empty boxes are turned back into empty strings so they
                // are not stored as real values.
                if (_wgFaab.tb_Org.Text == "XXXXXX-XXXX") _wgFaab.tb_Org.Text = "";

                TextBox tbDateAktieForvarv = _wgFaab.tb_DateForvarvForsta;
                if (tbDateAktieForvarv.Text == "ÅÅÅÅ-MM-DD") tbDateAktieForvarv.Text = "";

                // Every company in the list is deactivated first, so that only the company handled
                // below ends up flagged active.
                for (int i = 0; i < Instance.ForetagListFAAB.Count; i++)
                {
                    ForetagFAAB tmpFtg = Instance.ForetagListFAAB[i];
                    tmpFtg.IsActiveftg = false;
                }
                if (ftg == null)
                {
                    // For a new company the guide's own ftg object is filled from the controls,
                    // given the MultNo reserved above, appended to the company list and made the
                    // active company.
                    _wgFaab.ftg.Namn = _wgFaab.tb_Name.Text;
                    _wgFaab.ftg.OrgNr = _wgFaab.tb_Org.Text;
                    _wgFaab.ftg.KopDatumAktier = _wgFaab.tb_DateForvarvForsta.Text;
                    _wgFaab.ftg.KopArAntalAktier = _wgFaab.tb_AntalForvarv.Text;
                    _wgFaab.ftg.KopArAntalAktierTotalt = _wgFaab.tb_AntalTotaltVidForvarv.Text;
                    _wgFaab.ftg.Anskaffningskostnad = _wgFaab.tb_Anskaffningskostnad.Text;
                    // IsChecked is a nullable bool, and comparing it to true already excludes
                    // null. When simplified entry is ticked the manual starting values are copied;
                    // otherwise only the flag is cleared and any earlier manual values stay on the
                    // object.
                    if (_wgFaab.cb_Forenklad.IsChecked == true && _wgFaab.cb_Forenklad.IsChecked != null)
                    {
                        _wgFaab.ftg.ManuellIngang = true;
                        _wgFaab.ftg.ManuellIngangInkomstAr = _wgFaab.manuellIngangInkomstAr;
                        _wgFaab.ftg.ManuellIngangDittAntalAktier = _wgFaab.manuellIngangDittAntalaktier;
                        _wgFaab.ftg.ManuellIngangTotaltAntalAktier = _wgFaab.manuellIngangTotaltAntalaktier;
                        _wgFaab.ftg.ManuellIngangOmkostnadsbelopp = _wgFaab.manuellIngangOmkostnadsbelopp;
                        _wgFaab.ftg.ManuellIngangUtdelningsutrymme = _wgFaab.manuellIngangUtdelningsutrymme;
                        _wgFaab.ftg.ManuellIngangSkillnadsbelopp = _wgFaab.manuellIngangSkillnadsbelopp;
                    }
                    else
                    {
                        _wgFaab.ftg.ManuellIngang = false;
                    }
                    _wgFaab.ftg.Substansunderlag = _wgFaab.tbSubstansunderlag.Text;
                    _wgFaab.ftg.AlternativtFVarde = _wgFaab.tbSubstansAlternativtFVarde.Text;
                    _wgFaab.ftg.KapUnderlagForeKorr = _wgFaab.tBoxEKUnderlag.Text;
                    _wgFaab.ftg.IsActiveftg = true;
                    _wgFaab.ftg.MultNo = dMultNoIn;
                    Instance.ForetagListFAAB.Add(_wgFaab.ftg);
                    Instance.ActiveForetagFAAB = _wgFaab.ftg;
                }
                else
                {
                    // Editing updates the passed company in place; ActiveForetagFAAB is not
                    // reassigned in this branch, so ShowForm below uses whichever company is
                    // already active.
                    ftg.Namn = _wgFaab.tb_Name.Text;
                    ftg.OrgNr = _wgFaab.tb_Org.Text;
                    ftg.KopDatumAktier = _wgFaab.tb_DateForvarvForsta.Text;
                    ftg.KopArAntalAktier = _wgFaab.tb_AntalForvarv.Text;
                    ftg.KopArAntalAktierTotalt = _wgFaab.tb_AntalTotaltVidForvarv.Text;
                    ftg.Anskaffningskostnad = _wgFaab.tb_Anskaffningskostnad.Text;
                    if (_wgFaab.cb_Forenklad.IsChecked == true && _wgFaab.cb_Forenklad.IsChecked != null)
                    {
                        ftg.ManuellIngang = true;
                        ftg.ManuellIngangInkomstAr = _wgFaab.manuellIngangInkomstAr;
                        ftg.ManuellIngangDittAntalAktier = _wgFaab.manuellIngangDittAntalaktier;
                        ftg.ManuellIngangTotaltAntalAktier = _wgFaab.manuellIngangTotaltAntalaktier;
                        ftg.ManuellIngangOmkostnadsbelopp = _wgFaab.manuellIngangOmkostnadsbelopp;
                        ftg.ManuellIngangUtdelningsutrymme = _wgFaab.manuellIngangUtdelningsutrymme;
                        ftg.ManuellIngangSkillnadsbelopp = _wgFaab.manuellIngangSkillnadsbelopp;
                    }
                    else
                    {
                        ftg.ManuellIngang = false;
                    }                    
                    ftg.Substansunderlag = _wgFaab.tbSubstansunderlag.Text;
                    ftg.AlternativtFVarde = _wgFaab.tbSubstansAlternativtFVarde.Text;
                    ftg.KapUnderlagForeKorr = _wgFaab.tBoxEKUnderlag.Text;
                    ftg.IsActiveftg = true;

                    // After an edit, each FaabForandring row is compared by column 2 (a date-like
                    // key) and column 5 (a cost), and matching rows get their share count in
                    // column 3 replaced by the edited number.
                    DataTable faabForandring = ftg.TableModel.GetTable("FaabForandring");
                    for (int i = 0; i < faabForandring.Rows.Count; i++)
                    {
                        DataRow ft = faabForandring.Rows[i];

                        if (ftg.ManuellIngang)
                        {
                            // With manual entry the key is the income year followed by "0101" and
                            // the cost is ManuellIngangOmkostnadsbelopp without spaces; e.g. a
                            // cost typed as "12 500" matches a column 5 value of "12500".
                            if (ft[2] != null && ft[2].ToString() == ftg.ManuellIngangInkomstAr + "0101" && ft[5] != null && ft[5].ToString() == ftg.ManuellIngangOmkostnadsbelopp.Replace(" ", ""))
                            {
                                ft[3] = ftg.ManuellIngangDittAntalAktier;
                            }
                        }
                        else
                        {
                            // Otherwise the key is the acquisition date with dashes removed and
                            // the cost is Anskaffningskostnad without spaces; if the date or cost
                            // itself was changed in the guide, no row matches and none is updated.
                            if (ft[2] != null && ft[2].ToString() == ftg.KopDatumAktier.Replace("-", "") && ft[5] != null && ft[5].ToString() == ftg.Anskaffningskostnad.Replace(" ", ""))
                            {
                                ft[3] = ftg.KopArAntalAktier;
                            }
                        }
                    }
                }
                // Shows form 772 for the active company and rebuilds the FAAB menu choices from
                // it.
                Instance.ShowForm(772, Instance.ActiveForetagFAAB.MultNo);
                WinSkattMainWindow.InitFaabMenuChoices(Instance.ActiveForetagFAAB);
                Instance.GuideFaab = null;
            }
            else
            {
                // Guide not finished: the three forms and worksheet tabs created for a new company
                // are removed again; when editing, dMultNoIn is still 0, so these calls target
                // MultNo 0.
                Instance.GuideFaab = null;
                DeleteFormFAAB(774, dMultNoIn);
                DeleteTabItemToWorksheet(774, dMultNoIn);

                DeleteFormFAAB(772, dMultNoIn);
                DeleteTabItemToWorksheet(772, dMultNoIn);

                DeleteFormFAAB(775, dMultNoIn);
                DeleteTabItemToWorksheet(775, dMultNoIn);
            }

        }
        #endregion Skapa/redigera företag

        #region Depåer, aktier, prisändringar

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted DataTable.Select literal;
        /// e.g. O'Brien becomes O''Brien, and null is passed through unchanged.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns one entry per Depa row in table order, built as column 0 and column 1 joined by
        /// an underscore; an empty table gives an empty list.
        /// </summary>
        public List<string> GetDepaer()
        {
            DataTable dtDepaTable = Instance.TableModel.GetTable("Depa");

            List<string> listDepaer = new List<string>();
            listDepaer.Clear();

            for (int index = 0; index < dtDepaTable.Rows.Count; index++)
            {
                listDepaer.Add(dtDepaTable.Rows[index][0].ToString() + "_" + dtDepaTable.Rows[index][1].ToString());
            }
            return listDepaer;
        }
        /// <summary>
        /// Selects the Depa rows whose Depa column matches the name and returns column 0 of the
        /// first match as text, or "" when nothing matches; GetFprisForShare parses this value as a
        /// percentage.
        /// </summary>
        public string GetProcFordelning(string name)
        {
            string filteringString = "Depa LIKE '" + EscapeFilterValue(name) + "'";

            DataTable dtDepaerTable = Instance.TableModel.GetTable("Depa");
            DataRow[] dtRows = dtDepaerTable.Select(filteringString);
            foreach (DataRow dtRow in dtRows)
            {
                string val = dtRow[0].ToString();

                return val;
            }
            return "";

        }
        /// <summary>
        /// Hämtar antal aktier vid ett visst datum och för en viss depå
        /// </summary>
        /// <param name="Namn">Aktiens namn</param>
        /// <param name="Depa">Depån som aktierna finns i</param>
        /// <param name="DateTime">Tidpunkten fram till vilken aktierna ska hämtas</param>
        /// <returns>Returnerar antal aktier</returns>
        public double GetNoOfShares(string Namn, string Depa, string GUID = "", string DateTime = "")
        {
            // Both the share name and the depot must match; a depot string containing "Visa alla
            // depåer" drops the depot condition so every depot counts.
            string filteringString = "Namn LIKE '" + EscapeFilterValue(Namn) + "' AND Depa LIKE '" + EscapeFilterValue(Depa) + "'";
            if (Depa.Contains("Visa alla depåer")) filteringString = "Namn LIKE '" + EscapeFilterValue(Namn) + "'";
            // Rows are walked in date then time order, so the running total at any row is the
            // holding just before that row.
            string sortingString = "Datum ASC, Tid ASC";

            DataTable dtTransaktionerTable = Instance.TableModel.GetTable("Transaktioner");
            DataRow[] dtRows = dtTransaktionerTable.Select(filteringString, sortingString);

            // Rows whose type in column 4 contains "Köp" or "Split" add their quantity from column
            // 6, and every other type subtracts it; e.g. Köp 100, Split 100, Sälj 50 gives 150.
            double share = 0.0;
            foreach (DataRow dtRow in dtRows)
            {
                // Without DateTime, reaching the transaction whose GUID (column 0) equals the
                // argument ends the walk and returns the holding before it.
                if (dtRow[0].ToString() == GUID && DateTime == "") return share;
                if (DateTime != "")
                {
                    // The row's date (column 3) and time (column 10) are joined after dropping
                    // dashes and colons, and DateTime is reduced the same way; the first row at or
                    // after that moment stops the walk. Text that leaves non-digits makes
                    // long.Parse throw.
                    long lDate = long.Parse(dtRow[3].ToString().Replace("-", "") + dtRow[10].ToString().Replace(":", ""));
                    long lDateTime = long.Parse(DateTime.Replace("-", "").Replace(":", ""));

                    if (lDate >= lDateTime) return share;

                    // In the dated case the row with the given GUID is skipped instead of ending
                    // the walk, so that transaction is left out of its own count.
                    if (dtRow[0].ToString() != GUID)
                    {
                        if (dtRow[4].ToString().Contains("Köp") || dtRow[4].ToString().Contains("Split"))
                        {
                            share += double.Parse(dtRow[6].ToString());
                        }
                        else
                        {
                            share -= double.Parse(dtRow[6].ToString());
                        }
                    }
                }
                else
                {
                    if (dtRow[4].ToString().Contains("Köp") || dtRow[4].ToString().Contains("Split"))
                    {
                        share += double.Parse(dtRow[6].ToString());
                    }
                    else
                    {
                        share -= double.Parse(dtRow[6].ToString());
                    }   
                }
            }
            return share;
        }

        /// <summary>
        /// Hämtar inköpsvärdet per aktie i en viss transaktion
        /// </summary>
        /// <param name="GUID">Aktiens unika ID</param>
        /// <param name="useFordelning">Ska inköpsvärdet justeras med procentsatsen från depåfördelningen</param>
        /// <returns>Returnerar inköpsvärdet per aktie</returns>
        public double GetFprisForShare(string GUID, bool useFordelning = false)
        {
            // Only the first transaction with this GUID is used; when none exists the method
            // returns 0.0.
            string filteringString = "GUID LIKE '" + EscapeFilterValue(GUID) + "'";

            DataTable dtTransaktionerTable = Instance.TableModel.GetTable("Transaktioner");
            DataRow[] dtRows = dtTransaktionerTable.Select(filteringString);

            foreach (DataRow dtRow in dtRows)
            {
                // div stays 1 unless useFordelning is set; then the percentage of the
                // transaction's depot (column 9) is divided by 100, and a missing, unparsable,
                // zero or negative percentage falls back to 1; e.g. "50" gives 0.5.
                double div = 1;
                if (useFordelning)
                {
                    double.TryParse(Instance.GetProcFordelning(dtRow[9].ToString()), out div);
                    div = (div / 100) > 0 ? (div / 100) : 1;

                    // When form 750 with MultNo 1 exists and its field 750000003 holds "Visa alla
                    // depåer", the depot scaling is dropped again.
                    if (Instance.AnyForm.FormExist(750, 1))
                    {
                        if (Instance.AnyForm.GetXField(750000003, 1) == "Visa alla depåer") div = 1;
                    }
                }

                double pris = 0.0;
                double andel = 0.0;
                double omk = 0.0;
                double.TryParse(dtRow[5].ToString(), out pris);
                double.TryParse(dtRow[6].ToString(), out andel);
                double.TryParse(dtRow[7].ToString(), out omk);

                // Price (column 5) times quantity (column 6) minus cost (column 7), then scaled;
                // e.g. 50 × 100 − 20 = 4980, or 2490 at 50 %. Fields that fail to parse count as
                // 0.
                return (pris * andel - omk) * div;
            }

            return 0.0;
        }
        /// <summary>
        /// Builds a K4 table with one row per "Sälj" transaction from the sorted transaction list;
        /// every column is typed string, so numeric values assigned below are stored as text.
        /// </summary>
        public static DataTable MakeK4Table()
        {
            DataTable dTable = WinSkattDialogs.Specifikation.GetAllSortedTransactions("");

            DataTable dtTable = new DataTable("K4");
            string[] colNames = new string[] { "Datum", "Antal", "Beteckning", "Fpris", "Omkbelopp", "Vinst", "Forlust", "Typ"};
            object[] colTypes = new object[] { typeof(string), typeof(string), typeof(string), typeof(string), typeof(string) , typeof(string), typeof(string), typeof(string)};
            for (int i = 0; i < colTypes.Length; i++) dtTable.Columns.Add(colNames[i], (Type)colTypes[i]);
            dtTable.AcceptChanges();

            for (int i = 0; i < dTable.Rows.Count; i++)
            {
                DataRow dtRow = dTable.Rows[i];
                if (dtRow[1].ToString() == "Sälj")
                {
                    DataRow row = dtTable.NewRow();

                    // fPris is the depot-scaled value from GetFprisForShare for the sale's GUID in
                    // column 8, and the absolute value of column 5 is subtracted, so that amount's
                    // sign does not matter; e.g. 4980 and −3000 give 1980.
                    double fPris = Instance.GetFprisForShare(dtRow[8].ToString(), true);
                    double vinst = fPris - Math.Abs(CoreCommonTypes.FormatString.StringToDouble(dtRow[5].ToString()));

                    row[0] = dtRow[0].ToString();
                    row[1] = dtRow[2].ToString().Replace("-", "");
                    row[2] = dtRow[9].ToString();
                    row[3] = fPris;
                    row[4] = (dtRow[5].ToString());
                    // A positive result goes to Vinst with Forlust 0, a negative one goes to
                    // Forlust with its minus sign kept, and zero puts 0 in both.
                    if (vinst > 0)
                    {
                        row[5] = vinst;
                        row[6] = 0;
                    }
                    if(vinst < 0)
                    {
                        row[5] = 0;
                        row[6] = vinst;
                    }
                    if(vinst == 0)
                    {
                        row[5] = 0;
                        row[6] = 0;
                    }
                    // The section comes from column 10: C when IsToSetOnK4PartC accepts it,
                    // otherwise D when IsToSetOnK4PartD does, otherwise A; C is checked first.
                    if (WinSkattForm.IsToSetOnK4PartC(dtRow[10].ToString()))
                    {
                        row[7] = "C";
                    }
                    else if (WinSkattForm.IsToSetOnK4PartD(dtRow[10].ToString()))
                    {
                        row[7] = "D";
                    }
                    else
                    {
                        row[7] = "A";
                    }

                    dtTable.Rows.Add(row);
                }
                // AcceptChanges runs after every source row, including rows that are not sales.
                dtTable.AcceptChanges();
            }
            return dtTable;
        }
        /// <summary>
        /// Removes a trailing percentage word: a depot name with more than one space-separated word
        /// that contains "%" loses its last word and is trimmed; e.g. "Depå 1 50%" becomes "Depå
        /// 1". Single words and "Visa alla depåer" come back unchanged.
        /// </summary>
        public static string GetDepaWithOutProcentSign(string depa)
        {
            string[] depaCheck = depa.Split(' ');
            if (depaCheck.Length > 1 && depa.Contains("%") && depa != "Visa alla depåer")
            {
                depa = depa.Replace(depaCheck[depaCheck.Length - 1].ToString(), "").Trim();
            }
            return depa;
        }

        #endregion Depåer, aktier, prisändringar

        #region *** Fildialog - öppna fil

        /// <summary>
        /// Hämta lista med objekt från fil
        /// </summary>
        /// <param name="fileName">filnamn</param>
        /// <returns>True om filen kunde importeras</returns>
        public bool ImportFile(string fileName, ref List<object> list)
        {
            // Only names ending in .sk3 or .dek3 are read; any other name gets the message and
            // false, and list is left untouched.
            if (!fileName.EndsWith(".sk3") && !fileName.EndsWith(".dek3"))
            {
                QuickMessage.Show("Deklarationsfilen verkar vara sparad i en nyare version av programmet. Den går inte att öppna i detta program.",
                    "Fel vid öppnande av fil",
                    QuickMessage.Type.Message,
                    QuickMessage.Image.Exclamation);
                return false;
            }

            // A null result from Deserialize leads to the second message and false, with list
            // already overwritten by null.
            list = (List<object>)FileSerializer.Deserialize(fileName, true, false);

            bool ExceptionHandled = true;
            if (ExceptionHandled == true)
            {
                ExceptionHandled = !(list == null);
            }
            if (ExceptionHandled == false)
            {
                QuickMessage.Show("Filen verkar inte vara en deklarationsfil eller så har något gått fel när filen har sparats.",
                "Fel vid öppnande av fil",
                QuickMessage.Type.Message,
                QuickMessage.Image.Exclamation);
                return false;
            }

            // GetLoadList turns the raw loaded list into the list handed back through the ref
            // parameter; a null result gives false without any message.
            list = (List<object>)GetLoadList(list, false);
            
            if (list == null) return false;

            return true;
        }
        #endregion

        #region Skriv ut
        /// <summary>
        /// Clears GeneralFunctions.LastFormOnLoaded, leaving no form recorded as last loaded.
        /// </summary>
        public override void ResetLastFormLoaded()
        {
            GeneralFunctions.LastFormOnLoaded = null;
        }
        #endregion

        /// <summary>
        /// Recomputes ContainsFormForExportSRU for every .sk3 file in the data folder and writes
        /// each file back; the progress dialog, when shown, advances one step per file, including
        /// files that are skipped.
        /// </summary>
        public void CheckExportSruElda(bool showLoadDlg)
        {
            // The folder path is the "data" value under a fixed key in HKEY_CURRENT_USER, and
            // Directory.GetFiles lists only the top level of that folder.
            ModifyRegistry reg = new ModifyRegistry();
            reg.BaseRegistryKey = Registry.CurrentUser;
            reg.SubKey = @"Software\BL\BL Skatt\BL Skatt besk 2013\mappar\data";
            string value = reg.Read("data");
            string[] files = Directory.GetFiles(value);

            if (showLoadDlg)
            {
                LoadingDlg.Open(files.Length, false, "Kontrollerar filer");
            }

            int current = 1;

            foreach (string file in files)
            {
                if (showLoadDlg) LoadingDlg.SetCurrentElement(current);
                current++;
                if (file.EndsWith(".sk3"))
                {
                    // Any exception for one file is swallowed, so that file stays as it was and
                    // the scan moves on to the next.
                    try
                    {
                        FileInfo fileInfo = new FileInfo(file);
                        // The last write time is taken before the rewrite and restored afterwards,
                        // so this check does not change the file's modified time.
                        DateTime saveDateTime = fileInfo.LastWriteTime;

                        // Empty objects are passed in because GetObjectsFromFile, without
                        // doConversion, fills existing instances through FromSaveList and appends
                        // to the two lists instead of creating them.
                        BasInfo loadBasInfo = new BasInfo();
                        FormModel loadFormModel = new FormModel();
                        WinSkattAppData loadAppData = new WinSkattAppData();
                        WinSkattDocSettings loadDocSetting = new WinSkattDocSettings();
                        TableModel loadTableModel = new TableModel();
                        List<ForetagFAAB> loadFaabList = new List<ForetagFAAB>();
                        List<DeklarationObjects> loadDekObjects = new List<DeklarationObjects>();

                        if (GetObjectsFromFile(file, ref loadBasInfo, ref loadFormModel, ref loadAppData, ref loadDocSetting, ref loadTableModel, ref loadFaabList, ref loadDekObjects))
                        {
                            // The flag starts false and becomes true only when a form is on the
                            // SRU export list and its control built from FormNo * 1000 and 950 is
                            // valid and equals 1; the first such form ends the search.
                            if (loadFormModel.Formlist.Count == 0)
                            {
                                loadAppData.ContainsFormForExportSRU = false;
                            }
                            else
                            {
                                loadAppData.ContainsFormForExportSRU = false;
                                for (int i = 0; i < loadFormModel.Formlist.Count; i++)
                                {
                                    Form f = loadFormModel.Formlist[i] as Form;

                                    if (OkToExportViaSRUELDA(f.FormNo))
                                    {
                                        if (Instance.AnyForm.GetIsFieldValid(MainForm.MakeControlNo(f.FormNo * 1000, 950), f.MultNo, loadFormModel))
                                        {
                                            if (Instance.AnyForm.GetField(MainForm.MakeControlNo(f.FormNo * 1000, 950), f.MultNo, loadFormModel) == 1)
                                            {
                                                loadAppData.ContainsFormForExportSRU = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }

                            // The whole file is written back even when the flag did not change.
                            SaveObjectsToFile(file, loadBasInfo, loadFormModel, loadAppData, loadDocSetting, loadTableModel, loadFaabList, loadDekObjects);
                            fileInfo.LastWriteTime = saveDateTime;
                        }
                    }
                    catch { }
                }
            }

            // Closes the progress dialog opened above once every file has been handled.
            if (showLoadDlg) LoadingDlg.ForceClose();
        }

        /// <summary>
        /// Hämtar objekten från angiven fil.
        /// </summary>
        public bool GetObjectsFromFile(string fileName, ref BasInfo tmpBasInfo, ref FormModel tmpFormModel, ref WinSkattAppData tmpAppData,
            ref WinSkattDocSettings tmpDocSettings, ref TableModel tmpTableModel, ref List<ForetagFAAB> tmpForetagFaabList, 
            ref List<DeklarationObjects> tmpDekObjects, bool doConversion = false)
        {
            // With doConversion, GetLoadList converts the list and its entries are used as typed
            // objects; without it, each entry is a nested save list. A null list returns false.
            List<object> list = FileSerializer.Deserialize(fileName, true, false);

            if (list != null)
            {
                if (doConversion) list = (List<object>)GetLoadList(list, false);
            }
            if (list == null) return false;

            if (doConversion)
            {
                // The layout is positional: 0 BasInfo, 1 FormModel, 2 app data, 3 document
                // settings, 4 table model, 5 optional company list, 6 optional declaration
                // objects; an entry of another type becomes null through as.
                tmpBasInfo = list[0] as BasInfo;
                tmpFormModel = list[1] as FormModel;
                tmpAppData = list[2] as WinSkattAppData;
                tmpDocSettings = list[3] as WinSkattDocSettings;
                tmpTableModel = list[4] as TableModel;
                if (list.Count > 5)
                {
                    tmpForetagFaabList = list[5] as List<ForetagFAAB>;
                }
                if (list.Count == 7)
                {
                    tmpDekObjects = list[6] as List<DeklarationObjects>;
                }
            }
            else
            {
                // These calls load into the caller's objects, which must be non-null; companies
                // and declaration objects are rebuilt one by one and appended to the caller's
                // lists, so anything already in them stays.
                tmpBasInfo.FromSaveList(list[0] as List<object>);
                tmpFormModel.FromSaveList(list[1] as List<object>);
                tmpAppData.FromSaveList(list[2] as List<object>);
                tmpDocSettings.FromSaveList(list[3] as List<object>);
                tmpTableModel.FromSaveList(list[4] as List<object>);

                if (list.Count > 5)
                {
                    List<object> faabList = list[5] as List<object>;
                    for (int i = 0; i < faabList.Count; i++)
                    {
                        ForetagFAAB ft = new ForetagFAAB();
                        ft.FromSaveList(faabList[i] as List<object>);
                        tmpForetagFaabList.Add(ft);
                    }
                }

                if (list.Count > 6)
                {
                    List<object> dekObjects = list[6] as List<object>;
                    for (int i = 0; i < dekObjects.Count; i++)
                    {
                        DeklarationObjects dk = new DeklarationObjects();
                        dk.FromSaveList(dekObjects[i] as List<object>);
                        tmpDekObjects.Add(dk);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Lagrar objekten i angiven fil.
        /// </summary>
        public void SaveObjectsToFile(string fileName, BasInfo tmpBasInfo, FormModel tmpFormModel, WinSkattAppData tmpAppData,
            WinSkattDocSettings tmpDocSettings, TableModel tmpTableModel, List<ForetagFAAB> tmpForetagFaabList, List<DeklarationObjects> tmpDekObjects)
        {
            // Writes the same positional order that GetObjectsFromFile reads, each object
            // converted through its GetAsSaveList.
            List<object> saveList = new List<object>();
            saveList.Add(tmpBasInfo.GetAsSaveList());
            saveList.Add(tmpFormModel.GetAsSaveList());
            saveList.Add(tmpAppData.GetAsSaveList());
            saveList.Add(tmpDocSettings.GetAsSaveList());
            saveList.Add(tmpTableModel.GetAsSaveList());

            List<object> faabList = new List<object>();
            // With no companies, the "~<~" and "~>~" markers go straight into the top-level list
            // around an empty list, giving nine top-level entries; with companies, the markers are
            // the first and last items of the nested list, giving seven.
            if (tmpForetagFaabList.Count == 0)
            {
                saveList.Add("~<~");
                saveList.Add(faabList);
                saveList.Add("~>~");
            }
            else
            {
                faabList.Add("~<~");
                for (int i = 0; i < tmpForetagFaabList.Count; i++)
                {
                    faabList.Add(tmpForetagFaabList[i].GetAsSaveList());
                }
                faabList.Add("~>~");
                saveList.Add(faabList);
            }

            // Declaration objects are always wrapped by the markers inside their own list, even
            // when there are none.
            List<object> dekObjects = new List<object>();
            dekObjects.Add("~<~");
            for (int i = 0; i < tmpDekObjects.Count; i++)
            {
                dekObjects.Add(tmpDekObjects[i].GetAsSaveList());
            }
            dekObjects.Add("~>~");
            saveList.Add(dekObjects);

            FileSerializer.Serialize(fileName, saveList);
        }
		
		/// <summary>
		/// True only for the fixed set of form numbers listed, and false for any other;
		/// CheckExportSruElda uses it, and it is the first check in
		/// OkCombinationToExportViaSRUELDA.
		/// </summary>
		public bool OkToExportViaSRUELDA(long formNo)
        {
            bool ok = false;
            if (formNo == 137 || formNo == 136 || formNo == 203 || formNo == 202 || formNo == 204 ||
                formNo == 191 || formNo == 141 || formNo == 209 || formNo == 196 || formNo == 197 ||
                formNo == 250 || formNo == 186 || formNo == 189 || formNo == 205 || formNo == 207 ||
                formNo == 145 || formNo == 187 || formNo == 188 || formNo == 235 || formNo == 220 ||
                formNo == 240 || formNo == 221 || formNo == 225 || formNo == 180 || formNo == 195 ||
                formNo == 115 || formNo == 120 || formNo == 210 || formNo == 126 || formNo == 213 ||
                formNo == 212 || formNo == 215 || formNo == 194 || formNo == 241 || formNo == 242 ||
                formNo == 222 || formNo == 245 || formNo == 206 || formNo == 227 || formNo == 216 ||
                formNo == 183 || formNo == 219 || formNo == 218 || formNo == 223)
            {
                ok = true;
            }
            return ok;
        }
        /// <summary>
        /// A form must pass OkToExportViaSRUELDA and also appear in the set for the document's main
        /// form from GetMainForm; e.g. 205 passes with main form 0 or 102 but not with 135, and an
        /// unlisted main form always gives false.
        /// </summary>
        public bool OkCombinationToExportViaSRUELDA(long formNo)
        {
            if (Instance.OkToExportViaSRUELDA(formNo))
            {
                long mainform = Instance.AnyForm.GetMainForm();
                switch (mainform)
                {
                    case 0:
                        // K1
                        if (formNo == 205 || formNo == 207)
                        {
                            return true;
                        }
                        break;
                    case 102:
                        // K2
                        switch (formNo)
                        {
                            case 115:
                            case 120:
                            case 180:
                            case 187:
                            case 188:
                            case 195:
                            case 196:
                            case 205:
                            case 206:
                            case 207:
                            case 210:
                            case 220:
                            case 222:
                            case 223:
                            case 225:
                            case 227:
                            case 235:
                            case 240:
                            case 242:
                            case 245:
                                return true;
                        }
                        break;
                    case 135:
                        // K10
                        switch (formNo)
                        {
                            case 136:
                            case 137:
                            case 186:
                            case 189:
                            case 197:
                            case 250:
                            case 126:
                                return true;
                        }
                        break;
                    case 140:
                        // K3
                        switch (formNo)
                        {
                            case 141:
                            case 145:
                            case 186:
                            case 197:
                            case 209:
                                return true;
                        }
                        break;
                    case 182:
                        // K4
                        switch (formNo)
                        {
                            case 126:
                            case 183:
                            case 216:
                            case 222:
                            case 223:
                            case 241:
                            case 242:
                                return true;
                        }
                        break;
                    case 190:
                        // K12
                        switch (formNo)
                        {
                            case 186:
                            case 191:
                            case 189:
                            case 197:
                            case 202:
                            case 203:
                            case 204:
                            case 250:
                                return true;
                        }
                        break;
                    case 214:
                        // K5
                        switch (formNo)
                        {
                            case 194:
                            case 212:
                            case 213:
                            case 215:
                            case 222:
                            case 223:
                            case 241:
                            case 242:
                                return true;
                        }
                        break;
                    case 217:
                        // K11
                        switch (formNo)
                        {
                            case 218:
                            case 219:
                            case 221:
                            case 241:
                            case 222:
                                return true;
                        }
                        break;
                }
            }
            return false;
        }
    }
}
