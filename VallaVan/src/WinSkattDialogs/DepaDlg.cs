using System.Data;
using System.Windows;
using System.Windows.Controls;
using CoreCommonTypes;
using WinSkattMainClass;

namespace WinSkattDialogs
{
    /// <summary>
    /// The securities accounts of the return (the Depa table: Depa, Procent): add one with its
    /// share in percent, or remove the one selected. The default account Depa.VARDEPAPPERSDEPA
    /// always stays.
    /// </summary>
    public class DepaDlg : Window
    {
        private readonly ListView list = new ListView();
        private readonly TextBox tbDepa = new TextBox();
        private readonly TextBox tbProcent = new TextBox();
        private readonly DataTable table;

        private DepaDlg()
        {
            DialogLayout.Setup(this, "Depåer");
            table = WinSkattMain.Instance.TableModel.GetTable("Depa");
            GridView view = new GridView();
            view.Columns.Add(new GridViewColumn { Header = "Depå", Width = 200, DisplayMemberBinding = new System.Windows.Data.Binding("[Depa]") });
            view.Columns.Add(new GridViewColumn { Header = "Procent", Width = 70, DisplayMemberBinding = new System.Windows.Data.Binding("[Procent]") });
            list.View = view;
            list.Height = 180;
            list.ItemsSource = table.DefaultView;
            Grid grid = DialogLayout.Form();
            DialogLayout.Row(grid, null, list);
            DialogLayout.Row(grid, "Ny depå", tbDepa);
            DialogLayout.Row(grid, "Procent", tbProcent);
            Content = DialogLayout.Page(grid, DialogLayout.Button("Lägg till", Add), DialogLayout.Button("Ta bort", Remove),
                DialogLayout.Button("Stäng", delegate { Close(); }, false, true));
        }

        public static void Open()
        {
            new DepaDlg().ShowDialog();
        }

        private void Add(object sender, RoutedEventArgs e)
        {
            string depa = tbDepa.Text.Trim();
            if (depa.Length == 0 || table.Select("Depa = '" + depa.Replace("'", "''") + "'").Length != 0)
            {
                return;
            }
            // An empty share stays empty: the whole holding, shown without a per cent.
            table.Rows.Add(tbProcent.Text.Trim().Length == 0 ? "" : FormatString.StringToDouble(tbProcent.Text).ToString(), depa);
            tbDepa.Text = "";
            tbProcent.Text = "";
            WinSkattMain.Instance.IsDirty = true;
        }

        private void Remove(object sender, RoutedEventArgs e)
        {
            DataRowView row = list.SelectedItem as DataRowView;
            if (row == null || row["Depa"].ToString() == Depa.VARDEPAPPERSDEPA)
            {
                return;
            }
            row.Row.Delete();
            table.AcceptChanges();
            WinSkattMain.Instance.IsDirty = true;
        }
    }
}
