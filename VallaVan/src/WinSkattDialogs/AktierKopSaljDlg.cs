/*
 * Collects one purchase or sale in a labelled form, writes it as a new row of the Transaktioner
 * table, and then registers the security through WinSkattMain.AddToVardepapper. The constructor
 * reads the static fields to prefill the controls, and Save overwrites them, so callers set the
 * statics before Open and read them afterwards; Open resets only Cancel. Save refuses the entry
 * while the name is blank or the quantity is not a positive number, and the window stays open so
 * the user can correct it.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using WinSkattMainClass;

namespace WinSkattDialogs
{
    /// <summary>
    /// Registers a purchase or sale of a security as a row of the Transaktioner table, and the
    /// security in the Vardepapper table that the portfolio (form 750) lists. The statics
    /// carry the choices in and the result out: TransaktionsTyp ("Köp" or "Sälj"), Depa, Namn, Typ
    /// and Isin are shown when the dialog opens, and hold what was saved when Cancel is false.
    /// DisableButtons locks the choice of transaction type and depot.
    /// </summary>
    public class AktierKopSaljDlg : Window
    {
        /// <summary>
        /// Stays true unless Save gets through its check and adds the row; Avbryt, Escape or
        /// closing the window leaves it true.
        /// </summary>
        public static bool Cancel = true;
        public static bool DisableButtons = false;
        public static string TransaktionsTyp = "Köp";
        public static string Depa = "Värdepappersdepå";
        public static string Namn = "";
        public static string Typ = "";
        public static string Isin = "";

        private readonly ComboBox cbTyp = new ComboBox();
        private readonly ComboBox cbDepa = new ComboBox();
        private readonly TextBox tbNamn = new TextBox();
        private readonly TextBox tbVardetyp = new TextBox();
        private readonly TextBox tbIsin = new TextBox();
        private readonly TextBox tbDatum = new TextBox();
        private readonly TextBox tbTid = new TextBox();
        private readonly TextBox tbAntal = new TextBox();
        private readonly TextBox tbPris = new TextBox();
        private readonly TextBox tbCourtage = new TextBox();
        private readonly TextBox tbKommentar = new TextBox();

        private AktierKopSaljDlg()
        {
            Title = "Köp och försäljning";
            Width = 400;
            SizeToContent = SizeToContent.Height;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            cbTyp.Items.Add("Köp");
            cbTyp.Items.Add("Sälj");
            // If TransaktionsTyp matches neither item, nothing is selected, and Save then falls
            // back to "Köp".
            cbTyp.SelectedItem = TransaktionsTyp;
            foreach (string depa in WinSkattMain.Instance.GetDepaer())
            {
                // GetDepaer joins the Procent and Depa columns with "_".
                cbDepa.Items.Add(depa.Substring(depa.IndexOf('_') + 1));
            }
            // If Depa is not among the listed depots, no depot is selected, and Save keeps the
            // previous Depa value.
            cbDepa.SelectedItem = Depa;
            cbTyp.IsEnabled = !DisableButtons;
            cbDepa.IsEnabled = !DisableButtons;
            tbNamn.Text = Namn;
            tbVardetyp.Text = Typ;
            tbIsin.Text = Isin;
            // Date and time default to the current moment, and Save stores whatever text the
            // fields hold at that point.
            tbDatum.Text = DateTime.Now.ToString("yyyy-MM-dd");
            tbTid.Text = DateTime.Now.ToString("HH:mm");

            Grid grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            AddRow(grid, "Händelse", cbTyp);
            AddRow(grid, "Depå", cbDepa);
            AddRow(grid, "Namn", tbNamn);
            AddRow(grid, "Värdetyp", tbVardetyp);
            AddRow(grid, "ISIN-kod", tbIsin);
            AddRow(grid, "Datum", tbDatum);
            AddRow(grid, "Tid", tbTid);
            AddRow(grid, "Antal", tbAntal);
            AddRow(grid, "Pris/styck", tbPris);
            AddRow(grid, "Courtage", tbCourtage);
            AddRow(grid, "Kommentar", tbKommentar);

            Button ok = new Button();
            ok.Content = "OK";
            ok.IsDefault = true;
            ok.Click += delegate { Save(); };
            Button cancel = new Button();
            cancel.Content = "Avbryt";
            cancel.IsCancel = true;
            StackPanel buttons = new StackPanel();
            buttons.Orientation = Orientation.Horizontal;
            buttons.HorizontalAlignment = HorizontalAlignment.Right;
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            StackPanel panel = new StackPanel();
            panel.Margin = new Thickness(8);
            panel.Children.Add(grid);
            panel.Children.Add(buttons);
            Content = panel;
        }

        /// <summary>
        /// Appends a grid row with the label in column 0 and the control in column 1. The row index
        /// is the row count before the add, so rows appear in call order; for example, the fourth
        /// call puts Värdetyp in row 3.
        /// </summary>
        private static void AddRow(Grid grid, string label, Control control)
        {
            int row = grid.RowDefinitions.Count;
            grid.RowDefinitions.Add(new RowDefinition());
            TextBlock text = new TextBlock();
            text.Text = label;
            text.Margin = new Thickness(0, 2, 8, 2);
            Grid.SetRow(text, row);
            Grid.SetRow(control, row);
            Grid.SetColumn(control, 1);
            control.Margin = new Thickness(0, 2, 0, 2);
            grid.Children.Add(text);
            grid.Children.Add(control);
        }

        private void Save()
        {
            double antal;
            // TryParse uses the current culture. For example, "10" passes, while "0", "-2" or an
            // empty field fail. Pris and Courtage are not checked here.
            if (tbNamn.Text.Trim().Length == 0 || !double.TryParse(tbAntal.Text, out antal) || antal <= 0)
            {
                MessageBox.Show(this, "Ange namn och ett antal större än noll.", Title);
                return;
            }
            TransaktionsTyp = cbTyp.SelectedItem as string ?? "Köp";
            Depa = cbDepa.SelectedItem as string ?? Depa;
            Namn = tbNamn.Text.Trim();
            Typ = tbVardetyp.Text.Trim();
            Isin = tbIsin.Text.Trim();

            // GetTable must return the Transaktioner table with every column set below, or the row
            // indexers throw. Pris, Antal and Courtage are stored as the entered text, while antal
            // serves only the check and the cost.
            DataTable table = WinSkattMain.Instance.TableModel.GetTable("Transaktioner");
            DataRow row = table.NewRow();
            row["GUID"] = Guid.NewGuid().ToString();
            row["IsInkod"] = Isin;
            row["Namn"] = Namn;
            row["Datum"] = tbDatum.Text.Trim();
            row["Händelse"] = TransaktionsTyp;
            row["Pris/Styck"] = tbPris.Text.Trim();
            row["Antal"] = tbAntal.Text.Trim();
            row["Courtage"] = tbCourtage.Text.Trim();
            row["Värdetyp"] = Typ;
            row["Depa"] = Depa;
            row["Tid"] = tbTid.Text.Trim();
            row["Kommentar"] = tbKommentar.Text;
            // For a purchase, the cost is price times quantity plus courtage: Pris 25, Antal 100
            // and Courtage 39 give 2539. A sale leaves Anskaffningspris unset.
            if (TransaktionsTyp == "Köp")
            {
                // The portfolio takes a purchase's cost from Anskaffningspris.
                row["Anskaffningspris"] = (CoreCommonTypes.FormatString.StringToDouble(tbPris.Text) * antal + CoreCommonTypes.FormatString.StringToDouble(tbCourtage.Text)).ToString();
            }
            table.Rows.Add(row);
            // AcceptChanges marks the new row Unchanged right away, so the table's change tracking
            // does not show it as Added. IsDirty below is what marks the return as changed.
            table.AcceptChanges();
            WinSkattMain.AddToVardepapper(Namn, Typ, Isin);
            WinSkattMain.Instance.IsDirty = true;
            // Cancel turns false only after the row is added, so a false value means the statics
            // hold what was saved.
            Cancel = false;
            Close();
        }

        /// <summary>
        /// Only Cancel is reset here. The other statics keep what the caller or the last Save left
        /// in them, and the next dialog shows those values.
        /// </summary>
        public static void Open()
        {
            Cancel = true;
            AktierKopSaljDlg dialog = new AktierKopSaljDlg();
            dialog.Owner = Application.Current != null ? Application.Current.MainWindow : null;
            dialog.ShowDialog();
        }
    }
}
