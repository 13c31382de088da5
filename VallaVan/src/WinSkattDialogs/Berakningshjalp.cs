/*
 * Edits a field's calculation note in a modal window. Open takes the field number from the text
 * after the last underscore in the control's name, then loads the stored note for the active
 * form's form, multiple and page, or creates a new note if none is stored. The constructor copies
 * the note's heading into a text box and its rows into a list bound to a two-column grid. On OK,
 * Save writes the list back into the note, totals the amounts, stores the note, puts the total in
 * the target field and marks the return as changed. Avbryt only closes the window.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using CoreMain;
using WinSkattMainClass;

namespace WinSkattDialogs
{
    /// <summary>
    /// The calculation note of a field: rows of specification and amount whose sum goes into the
    /// field. The note is kept in the return's Berakningshjalp table, under the active form and
    /// the field number that ends the field control's name.
    /// </summary>
    public class Berakningshjalp : Window
    {
        private readonly TextBox target;
        private readonly MainCore.BerakningshjalpObject note;
        private readonly DataGrid rows = new DataGrid();
        private readonly TextBox tbRubrik = new TextBox();
        /// <summary>
        /// The grid edits this list rather than note.BeloppRowList, so rows added or removed in the
        /// grid reach the note only when Save rebuilds it.
        /// </summary>
        private readonly System.Collections.ObjectModel.ObservableCollection<MainCore.BerakningshjalpObject.BerakningshjalpObject_Row> rowList =
            new System.Collections.ObjectModel.ObservableCollection<MainCore.BerakningshjalpObject.BerakningshjalpObject_Row>();

        private Berakningshjalp(TextBox target, MainCore.BerakningshjalpObject note)
        {
            this.target = target;
            this.note = note;
            Title = "Beräkningshjälp";
            Width = 420;
            Height = 360;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            tbRubrik.Text = note.Rubrik;
            foreach (MainCore.BerakningshjalpObject.BerakningshjalpObject_Row row in note.BeloppRowList)
            {
                rowList.Add(row);
            }
            rows.AutoGenerateColumns = false;
            // Rows the user adds through the grid's blank last line go into rowList.
            rows.CanUserAddRows = true;
            rows.Columns.Add(new DataGridTextColumn { Header = "Specifikation", Binding = new System.Windows.Data.Binding("Specifikation"), Width = new DataGridLength(1, DataGridLengthUnitType.Star) });
            rows.Columns.Add(new DataGridTextColumn { Header = "Belopp", Binding = new System.Windows.Data.Binding("Belopp"), Width = 100 });
            rows.ItemsSource = rowList;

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
            DockPanel panel = new DockPanel();
            panel.Margin = new Thickness(8);
            DockPanel.SetDock(tbRubrik, Dock.Top);
            DockPanel.SetDock(buttons, Dock.Bottom);
            panel.Children.Add(tbRubrik);
            panel.Children.Add(buttons);
            panel.Children.Add(rows);
            Content = panel;
        }

        /// <summary>
        /// Opens the note of the field that target shows; nothing happens when no form is active
        /// or the control's name ends in no field number.
        /// </summary>
        public static void Open(TextBox target)
        {
            CommonWinSkattFunctions.WinSkattForm form = WinSkattMain.Instance.ActiveForm;
            long fieldNo;
            // A name such as "tb_1234" yields "1234" and field 1234. A name with no underscore
            // gives LastIndexOf -1, so the whole name is parsed and usually fails.
            if (form == null || target == null || !long.TryParse(target.Name.Substring(target.Name.LastIndexOf('_') + 1), out fieldNo))
            {
                return;
            }
            // A newly created note is stored only if the user presses OK.
            MainCore.BerakningshjalpObject note = MainCore.BerakningshjalpObject.GetBerakningshjalp(form.FormNo, form.MultNo, form.PageNo, fieldNo)
                ?? new MainCore.BerakningshjalpObject(form.FormNo, form.MultNo, form.PageNo, fieldNo);
            Berakningshjalp dialog = new Berakningshjalp(target, note);
            dialog.Owner = Application.Current != null ? Application.Current.MainWindow : null;
            dialog.ShowDialog();
        }

        /// <summary>
        /// Keeps the rows, sums their amounts into the note and the field, and closes.
        /// </summary>
        private void Save()
        {
            // Commits the row still being edited so its values are in rowList before they are
            // totalled; without this, the last typed cell could be left out.
            rows.CommitEdit(DataGridEditingUnit.Row, true);
            double sum = 0;
            // Clearing before re-adding makes the note hold exactly the grid's rows, in grid
            // order, including added ones and dropping deleted ones.
            note.BeloppRowList.Clear();
            foreach (MainCore.BerakningshjalpObject.BerakningshjalpObject_Row row in rowList)
            {
                note.BeloppRowList.Add(row);
                // For example, rows with amounts "100" and "250" give a total of 350, stored as
                // "350".
                sum += CoreCommonTypes.FormatString.StringToDouble(row.Belopp);
            }
            note.Rubrik = tbRubrik.Text;
            note.Summa = sum.ToString(CultureInfo.CurrentCulture);
            MainCore.BerakningshjalpObject.SaveBerakningshjalp(note, null);
            // The field gets the same string as note.Summa, so the field and the note agree.
            target.Text = note.Summa;
            WinSkattMain.Instance.IsDirty = true;
            Close();
        }
    }
}
