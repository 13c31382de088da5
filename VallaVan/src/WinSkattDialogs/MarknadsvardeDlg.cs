/*
 * Lets the user enter today's price for each security and shows the market value of the depot
 * named by Depa. The grid is bound straight to the model's Vardepapper table, so every edit
 * changes the return itself and marks it dirty. Each edit also stamps its row with today's date
 * and recomputes the total once the new value is in the row. Depa and Procent are statics read by
 * the constructor and by ShowTotal, so they must be set before Open is called.
 */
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
    /// The market value of the holdings (the Vardepapper table): today's price of each security
    /// is entered, and the value of the depot Depa is the sum of its holding (GetNoOfShares, from
    /// the transactions) times today's price, times its share Procent (1 for the whole). The
    /// prices are dated today when entered.
    /// </summary>
    public class MarknadsvardeDlg : Window
    {
        /// <summary>
        /// Multiplies the summed value, so 0.5 halves it; being static, it keeps its value from one
        /// opening to the next.
        /// </summary>
        public static double Procent = 1;
        public static string Depa = "";

        private readonly DataTable table;
        private readonly TextBlock total = new TextBlock { Margin = new Thickness(0, 6, 0, 0) };

        private MarknadsvardeDlg()
        {
            DialogLayout.Setup(this, "Marknadsvärde - " + Depa);
            table = WinSkattMain.Instance.TableModel.GetTable("Vardepapper");
            DataGrid grid = new DataGrid { AutoGenerateColumns = false, CanUserAddRows = false, CanUserDeleteRows = false, Height = 260, MinWidth = 420 };
            grid.Columns.Add(new DataGridTextColumn { Header = "Namn", Binding = new Binding("[Namn]"), IsReadOnly = true });
            grid.Columns.Add(new DataGridTextColumn { Header = "Dagens kurs", Binding = new Binding("[Dagenskurs]") });
            grid.Columns.Add(new DataGridTextColumn { Header = "Datum", Binding = new Binding("[Dagenskursdatum]"), IsReadOnly = true });
            grid.ItemsSource = table.DefaultView;
            // CellEditEnding fires before the new value reaches the row, so the total is
            // recomputed later through the dispatcher, after the edit has been committed.
            grid.CellEditEnding += delegate (object sender, DataGridCellEditEndingEventArgs e)
            {
                DataRowView row = e.Row.Item as DataRowView;
                if (row != null)
                {
                    row["Dagenskursdatum"] = DateTime.Today.ToShortDateString();
                    WinSkattMain.Instance.IsDirty = true;
                }
                Dispatcher.BeginInvoke(new Action(ShowTotal));
            };
            // Commits an edit still open when the window closes, so a price typed into a cell that
            // was never left is kept.
            Closing += delegate { grid.CommitEdit(DataGridEditingUnit.Row, true); };
            Grid form = DialogLayout.Form();
            DialogLayout.Row(form, null, grid);
            DialogLayout.Row(form, null, total);
            Content = DialogLayout.Page(form, DialogLayout.Button("Stäng", delegate { Close(); }, true, true));
            ShowTotal();
        }

        public static void Open()
        {
            new MarknadsvardeDlg().ShowDialog();
        }

        private void ShowTotal()
        {
            double sum = 0;
            foreach (DataRow row in table.Rows)
            {
                // Example: 100 shares at a price of 12.5 add 1250 to the sum, and Procent 0.5 then
                // shows 625.
                sum += WinSkattMain.Instance.GetNoOfShares(row["Namn"].ToString(), Depa) * FormatString.StringToDouble(row["Dagenskurs"].ToString());
            }
            total.Text = "Marknadsvärde: " + FormatString.ThousandSeparator(Math.Round(sum * Procent).ToString());
        }
    }
}
