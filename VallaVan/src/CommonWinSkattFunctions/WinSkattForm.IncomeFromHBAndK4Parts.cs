/*
 * Imports interest, dividend and capital-gain figures from another declaration file into this form
 * and adds helpers for the K4 form parts and shared models. GetIncomeFromHB imports the file named
 * in one field and reads rows of form 145 or 221 whose year matches the current tax year. It
 * writes the summed figures into fields of form 196 and sets their read-only state. Other members
 * check which K4 part a security type belongs to, look for such types in the "Transaktioner"
 * table, and read the person number from a saved declaration file.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.IO;
using System.Windows;
using System.Windows.Controls;


using CoreMainForm;
using CoreSharedResources.Dialogs;
using CoreFileSerializer;
using CoreCommonTypes;
using WinSkattMainClass;
using CoreTableModel;
using CoreFormModel;

namespace CommonWinSkattFunctions
{
    public partial class WinSkattForm : MainForm
    {
        /// <summary>
        /// Any failure, whether the file is missing or the import fails, clears fields 196000940
        /// and 196000942 and leaves fields 196000013 and 196000014 with both read-only flags false.
        /// The name is copied only when the field is empty, but the person number is always
        /// overwritten.
        /// </summary>
        public void GetIncomeFromHB()
        {
            string fileName = GetXField(196000942, null);
            string taxYear = GetXField(196000002, null);

            List<object> list = new List<object>();
            if (File.Exists(fileName) && WinSkattMain.Instance.ImportFile(fileName, ref list))
            {
                var info = list[0] as CoreInfo.BasInfo;
                var fm = list[1] as FormModel;

                if (EmptyField(196000003, 0))
                    SetField(196000003, info.Name);
                SetField(196000004, info.PersonNo);

                // Check if form 145 exists
                long multNo145 = fm.GetFirstMultNo(145);
                long multNo221 = fm.GetFirstMultNo(221);

                // Form 221 takes priority: if any instance of it exists, it replaces the form 145
                // instance. A null result from both means neither form is present.
                var formSkattedag = fm.GetForm(145, multNo145);
                if (multNo221 != 0)
                {
                    formSkattedag = fm.GetForm(221, multNo221);
                }

                if (formSkattedag == null)
                {
                    SetField(196000940, "");
                    SetReadOnlyOnControls(false, false, new long[] { 196000013, 196000014 });
                    return;
                }

                var worksheet = WinSkattMain.Instance.CreateTemplateForm(formSkattedag.GetFirstPageNo(), formSkattedag.MultNo) as WinSkattFormWorksheet;

                // 196000902 controls interest and dividend, and 196000903 controls share and fund
                // gains. The sums are built once for both.
                if (IsXSet(196000902)|| IsXSet(196000903))
                {
                    double Ranta = 0;
                    double Utdelning = 0;
                    double KursvinstAktier = 0;
                    double KurvinstAndelar = 0;
                    bool found = false;

                    // Utdelning + Ränta blankett 145
                    while (multNo145 != 0 && !found)
                    {
                        // Each row is 10 fields wide, giving 23 rows from 040 to 260. For k =
                        // 145000040 the year is read from k, and interest, dividend, share gain
                        // and fund gain come from 145000041 to 145000044. Every matching row in
                        // the instance is added, and found only stops the search of further
                        // instances.
                        for (long k = 145000040; k <= 145000260; k += 10)
                        {
                            if (worksheet.GetXField(k, multNo145, fm) == taxYear)
                            {
                                Ranta += GetField(k + 1, multNo145, fm);
                                Utdelning += GetField(k + 2, multNo145, fm);
                                KursvinstAktier += GetField(k + 3, multNo145, fm);
                                KurvinstAndelar += GetField(k + 4, multNo145, fm);
                                found = true;
                            }
                        }
                        multNo145 = fm.GetNextMultNo(145, multNo145);
                    }

                    // Ränta och utdelning blankett 221
                    while (multNo221 != 0 && !found)
                    {
                        for (long k = 221000040; k <= 221000260; k += 10)
                        {
                            if (worksheet.GetXField(k, multNo221, fm) == taxYear)
                            {
                                Ranta += GetField(k + 1, multNo221, fm);
                                Utdelning += GetField(k + 2, multNo221, fm);
                                KursvinstAktier += GetField(k + 3, multNo221, fm);
                                KurvinstAndelar += GetField(k + 4, multNo221, fm);
                                found = true;
                            }
                        }
                        multNo221 = fm.GetNextMultNo(221, multNo221);
                    }

                    // When 196000902 is set, the imported interest and dividend are written and
                    // fields 13 and 14 get both read-only flags true. If nothing matched, zeros
                    // are written. ProcessControl runs on 196000013 after the values are set.
                    if (IsXSet(196000902))
                    {
                        SetField(196000013, Ranta);
                        SetField(196000014, Utdelning);
                        SetReadOnlyOnControls(true, true, new long[] { 196000013, 196000014 });
                        ProcessControl(196000013);

                    }
                    else
                    {
                        SetReadOnlyOnControls(false, false, new long[] { 196000013, 196000014 });

                    }
                    if (IsXSet(196000903))
                    {
                        // The previous values of fields 196000059 and 196000058 are added to the
                        // imported gains before the totals are written to 196010023 and 196010025.
                        KursvinstAktier += GetField(196000059, null); // Ta med max futurum gammalt värde
                        KurvinstAndelar += GetField(196000058, null); // Ta med Utfall kapitalkonto
                        SetField(196010023, KursvinstAktier);
                        SetField(196010025, KurvinstAndelar);
                        ProcessControl(196010023);
                    }
                }
                else
                {
                    SetReadOnlyOnControls(false, false, new long[] { 196000013, 196000014 });
                }
            }
            else
            {
                SetField(196000940, "");
                SetField(196000942, "");
                SetReadOnlyOnControls(false, false, new long[] { 196000013, 196000014 });
            }
        }

        /// <summary>
        /// These fields are static, so the last clicked column and its sort direction are shared by
        /// every WinSkattForm instance.
        /// </summary>
        static public ListSortDirection column_LastSortDirection = ListSortDirection.Descending;
        static public GridViewColumn column_LastClicked = null;
        // Return personnr if it matches with DeclarationType type in the given file
        // else return "" for no match or other problem.
        public string GetPNoFromFile(string fileName, WinSkattMain.DeclarationType type)
        {
            List<object> list = new List<object>();
            if (File.Exists(fileName))
            {
                // The extension test is case-sensitive, so a name ending in ".SK3" is rejected
                // with this message.
                if (!(fileName.EndsWith(".sk3") || fileName.EndsWith(".dek3")))
                {
                    QuickMessage.Show("Deklarationsfilen verkar vara sparad i en nyare version av programmet. Den går inte att öppna i detta program.", "Fel vid öppnande av fil");
                    return "";
                }
                list = FileSerializer.Deserialize(fileName, true, false);
                if (!(list != null))
                {
                    QuickMessage.Show("Filen verkar inte vara en deklarationsfil eller så har något gått fel när filen har sparats.", "Fel vid öppnande av fil");
                    return "";
                }
                CoreInfo.BasInfo bInfo = new CoreInfo.BasInfo();
                // The first entry of the deserialized list is expected to be the saved list for
                // BasInfo. The person number is returned only when WinSkattMain classifies it as
                // the requested declaration type.
                bInfo.FromSaveList(list[0] as List<object>);
                string pNo = bInfo.PersonNo;
                if (WinSkattMain.GetTypeOfDeclaration(pNo) == type)
                    return pNo;
                return "";
            }
            return "";
        }

        /// <summary>
        /// A new empty list is returned on each call, so no form numbers are excluded when saving.
        /// </summary>
        public override List<long> SaveTabItem_GetFormNosToIgnore()
        {
            var res = new List<long>();

            return res;
        }


        // Check if Work item should go on page K4 or K4B
        public static bool IsToSetOnK4PartC(string aType)
        {
            // Matching is exact and case-sensitive. Any other text, including null, gives false.
            if (aType == "Räntefonder" ||
                aType == "Marknadsnot. obl. m.m")
                return true;
            return false;
        }

        // Check if Work item should go on page K4 or K4B
        public static bool IsToSetOnK4PartD(string aType)
        {
            // These four types match the patterns searched in TransK4PartDExist.
            if (aType == "Konvertibelt skuldebrev (ej mark.not)" ||
                aType == "Aktieindexobl.(ej mark.not)" ||
                aType == "Premieobligationer" ||
                aType == "Övriga värdepapper")
                return true;
            return false;
        }

        public bool TransK4PartCExist()
        {
            // LIKE without wildcards acts as an equality test here, and the patterns match the
            // types in IsToSetOnK4PartC.
            string searchExpression = "Värdetyp LIKE 'Räntefonder' OR Värdetyp LIKE 'Marknadsnot. obl. m.m'";
            // If the table is null or the Värdetyp column is missing, the exception from Select is
            // caught and the method reports no rows.
            DataTable t = WinSkattMain.Instance.TableModel.GetTable("Transaktioner");

            try
            {
                // Use the Select method to find all rows matching the filter.
                DataRow[] rows = t.Select(searchExpression, "");
                if (rows.Length > 0)
                    return true;
                else return false;
            }
            catch (Exception)
            {
                // Return false if exception thrown
                return false;
            }

        }

        public bool TransK4PartDExist()
        {
            // LIKE without wildcards again acts as an equality test, covering the same four types
            // as IsToSetOnK4PartD.
            string searchExpression = "Värdetyp LIKE 'Konvertibelt skuldebrev (ej mark.not)' OR Värdetyp LIKE 'Premieobligationer' OR Värdetyp LIKE 'Aktieindexobl.(ej mark.not)' OR Värdetyp LIKE 'Övriga värdepapper'";
            DataTable t = WinSkattMain.Instance.TableModel.GetTable("Transaktioner");

            try
            {
                // Use the Select method to find all rows matching the filter.
                DataRow[] rows = t.Select(searchExpression, "");
                if (rows.Length > 0)
                    return true;
                else return false;
            }
            catch (Exception)
            {
                // Return false if exception thrown
                return false;
            }

        }


        public static string GetTwoDigitYearString
        {
            get
            {
                string fullYear = "";
                string twoDigitYear = "";

                // For 2024 the result is "24". If the formatted year is not exactly four
                // characters long, an empty string is returned.
                fullYear = FormatString.LongToString(DateTime.Today.Year);
                if (fullYear.Length == 4)
                {
                    // Since only two digit year is allowed, 2999 will change to 99
                    twoDigitYear = fullYear.Substring(2, 2);
                }
                return twoDigitYear;
            }
        }

        /// <summary>
        /// Both model properties delegate to the WinSkattMain singleton, so all forms read and
        /// write the same table and form models.
        /// </summary>
        public TableModel TableModel
        {
            get { return WinSkattMain.Instance.TableModel; }
        }

        public override FormModel FormModel
        {
            get
            {
                return WinSkattMain.Instance.FormModel;
            }

        }
    }
}
