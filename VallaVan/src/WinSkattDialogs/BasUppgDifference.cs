/*
 * Finds where the return's basic data and fiscal year differ from the client database's rows and,
 * depending on the flags, asks whether to overwrite the return's values with the database's. Open
 * collects each difference as a label, the return's value and the database's value through
 * Compare. It then lets onlyCheck and takeFromDataBase decide whether a dialog is shown. Values
 * are read and copied through Value, which turns a missing column or DBNull into an empty string.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using CoreInfo;
using WinSkattMainClass;

namespace WinSkattDialogs
{
    /// <summary>
    /// Compares the return's basic data with the client database's and, where they differ, lets
    /// the user take the database's values. Open returns true while the two still differ.
    /// </summary>
    public class BasUppgDifference : Window
    {
        /// <summary>
        /// Only the take button sets this to true; Behåll or closing the window leaves it false, so
        /// the return keeps its values.
        /// </summary>
        private bool take;

        private BasUppgDifference(List<string[]> differences)
        {
            DialogLayout.Setup(this, "Skillnad i basuppgifter");
            Grid grid = DialogLayout.Form();
            DialogLayout.Row(grid, null, new TextBlock { Text = "Basuppgifterna i deklarationen skiljer sig från klientregistrets:" });
            foreach (string[] difference in differences)
            {
                // Each entry is label, own value and database value; {"Postort", "Lund", "Malmö"}
                // shows as "Lund" in the return and "Malmö" in the database.
                DialogLayout.Row(grid, difference[0], new TextBlock { Text = "\"" + difference[1] + "\" i deklarationen, \"" + difference[2] + "\" i klientregistret", TextWrapping = TextWrapping.Wrap });
            }
            Content = DialogLayout.Page(grid,
                DialogLayout.Button("Hämta från klientregistret", delegate { take = true; Close(); }, true),
                DialogLayout.Button("Behåll", delegate { Close(); }, false, true));
        }

        /// <summary>
        /// onlyCheck compares without asking; takeFromDataBase takes the database's values
        /// without asking. A missing row counts as no difference, as does the new, unsaved
        /// application row that the database hands out for a client without one.
        /// </summary>
        public static bool Open(DataRow basInfo, DataRow appData, bool onlyCheck, bool takeFromDataBase)
        {
            BasInfo own = WinSkattMain.Instance.BasInfo;
            List<string[]> differences = new List<string[]>();
            if (basInfo != null)
            {
                Compare(differences, "Namn", own.Name, basInfo, "Name");
                Compare(differences, "Gatuadress", own.StreetAdress, basInfo, "StreetAddress");
                Compare(differences, "Postnummer", own.ZipCode, basInfo, "ZipCode");
                Compare(differences, "Postort", own.City, basInfo, "City");
                Compare(differences, "Telefon", own.TelephoneNo, basInfo, "TelephoneNo");
                Compare(differences, "Kundnummer", own.CustomNo, basInfo, "CustomNo");
            }
            if (appData != null && appData.RowState != DataRowState.Added)
            {
                Compare(differences, "Räkenskapsår", WinSkattMain.Instance.AppData.RakenAr, appData, "Rakenskapsar");
            }
            // With no differences this returns false without a dialog. With onlyCheck it only
            // reports whether any difference exists.
            if (differences.Count == 0 || onlyCheck)
            {
                return differences.Count != 0;
            }
            bool take = takeFromDataBase;
            if (!take)
            {
                BasUppgDifference dialog = new BasUppgDifference(differences);
                dialog.ShowDialog();
                take = dialog.take;
            }
            if (!take)
            {
                // The user kept the return's values, so the two still differ.
                return true;
            }
            // All six fields are copied, not only those that differed; equal fields simply get the
            // same value again.
            if (basInfo != null)
            {
                own.Name = Value(basInfo, "Name");
                own.StreetAdress = Value(basInfo, "StreetAddress");
                own.ZipCode = Value(basInfo, "ZipCode");
                own.City = Value(basInfo, "City");
                own.TelephoneNo = Value(basInfo, "TelephoneNo");
                own.CustomNo = Value(basInfo, "CustomNo");
            }
            if (appData != null && appData.RowState != DataRowState.Added)
            {
                WinSkattMain.Instance.AppData.RakenAr = Value(appData, "Rakenskapsar");
            }
            WinSkattMain.Instance.IsDirty = true;
            // After copying, the return matches the database, so there is no difference left to
            // report.
            return false;
        }

        private static void Compare(List<string[]> differences, string label, string own, DataRow row, string column)
        {
            string other = Value(row, column);
            // A null own value counts as empty, so null against DBNull or a missing column is not
            // a difference.
            if ((own ?? "") != other)
            {
                differences.Add(new string[] { label, own ?? "", other });
            }
        }

        private static string Value(DataRow row, string column)
        {
            // A missing column and DBNull both read as an empty string, so this never returns
            // null.
            if (!row.Table.Columns.Contains(column) || row[column] == System.DBNull.Value)
            {
                return "";
            }
            return row[column].ToString();
        }
    }
}
