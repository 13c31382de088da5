using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using CoreCommonTypes;
using WinSkattMainClass;

namespace WinSkattDialogs
{
    /// <summary>
    /// The transactions of one security (Beteckning) in one depot (Depa; "All", "" or
    /// Depa.VISAALLADEPAER mean every depot), in date order. The statics are set by the caller
    /// before Open and before the reports read the transactions.
    /// </summary>
    public class Specifikation : Window
    {
        public static string Depa = "";
        public static string Beteckning = "";

        /// <summary>
        /// The columns of the sorted list, in the order the K4 list reads them by index.
        /// </summary>
        private static readonly string[] columns = { "Datum", "Händelse", "Antal", "Pris/Styck", "Courtage", "Belopp", "Depa", "Kommentar", "GUID", "Namn", "Värdetyp" };

        private Specifikation()
        {
            Title = "Specifikation - " + Beteckning;
            Width = 700;
            Height = 400;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            Window main = WinSkattMain.Instance.MainWindow;
            if (main != null && main.IsVisible)
            {
                Owner = main;
            }
            GridView view = new GridView();
            foreach (string column in new string[] { "Datum", "Händelse", "Antal", "Pris/Styck", "Courtage", "Belopp", "Depa" })
            {
                view.Columns.Add(new GridViewColumn { Header = column, DisplayMemberBinding = new Binding("[" + column + "]") });
            }
            ListView list = new ListView();
            list.View = view;
            list.ItemsSource = GetAllSortedTransactions(Beteckning).DefaultView;
            Button close = new Button { Content = "Stäng", IsCancel = true, IsDefault = true, Width = 80, Margin = new Thickness(8), HorizontalAlignment = HorizontalAlignment.Right };
            close.Click += delegate { Close(); };
            DockPanel panel = new DockPanel();
            DockPanel.SetDock(close, Dock.Bottom);
            panel.Children.Add(close);
            panel.Children.Add(list);
            Content = panel;
        }

        /// <summary>
        /// Shows the transactions of Beteckning in Depa and returns when the window is closed.
        /// </summary>
        public static void Open()
        {
            Specifikation dialog = new Specifikation();
            dialog.ShowDialog();
        }

        /// <summary>
        /// The transactions of the return's Transaktioner table for the security named (every
        /// security when the name is empty) in the depot of Depa, sorted by date and time. Belopp
        /// is the price times the quantity plus the courtage; for a sale it is the cost of the
        /// shares sold (omkostnadsbelopp) by the average method, which MakeK4Table reads.
        /// </summary>
        public static DataTable GetAllSortedTransactions(string beteckning)
        {
            DataTable result = new DataTable("Specifikation");
            foreach (string column in columns)
            {
                result.Columns.Add(column, typeof(string));
            }
            DataTable transactions = WinSkattMain.Instance.TableModel.GetTable("Transaktioner");
            if (transactions == null)
            {
                return result;
            }
            bool allDepots = Depa == null || Depa.Length == 0 || Depa == "All" || Depa == WinSkattDialogs.Depa.VISAALLADEPAER;
            DataView sorted = new DataView(transactions);
            sorted.Sort = "Datum ASC, Tid ASC";
            foreach (DataRowView row in sorted)
            {
                string namn = row["Namn"].ToString();
                if ((beteckning != null && beteckning.Length != 0 && namn != beteckning)
                    || (!allDepots && row["Depa"].ToString() != Depa))
                {
                    continue;
                }
                double pris = FormatString.StringToDouble(row["Pris/Styck"].ToString());
                double antal = FormatString.StringToDouble(row["Antal"].ToString());
                double courtage = FormatString.StringToDouble(row["Courtage"].ToString());
                double belopp = pris * Math.Abs(antal) + courtage;
                double average;
                if (row["Händelse"].ToString() == TransaktionsTyp.SALJ)
                {
                    P_K4DIALOG.GetAverageCost(transactions, namn.Trim(), row["Datum"].ToString(), out average);
                    belopp = average * Math.Abs(antal);
                }
                result.Rows.Add(row["Datum"].ToString(), row["Händelse"].ToString(), row["Antal"].ToString(), row["Pris/Styck"].ToString(),
                    row["Courtage"].ToString(), belopp.ToString(), row["Depa"].ToString(), row["Kommentar"].ToString(), row["GUID"].ToString(),
                    namn, row["Värdetyp"].ToString());
            }
            return result;
        }
    }
}
