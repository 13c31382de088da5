/*
 * Shows the rows of the Vardepapper table in a three-column list and hands the chosen row back
 * through static fields. Open resets Cancel and shows the window modally. Choose copies the
 * selected row's Namn, Typ and IsInkod into the statics before closing. Because the results are
 * static, callers read them after Open returns, and Beteckning, Typ and ISIN keep the last
 * successful pick until a new one is made.
 */
using System.Data;
using System.Windows;
using System.Windows.Controls;
using WinSkattMainClass;

namespace WinSkattDialogs
{
    /// <summary>
    /// Lists the securities of the return's Vardepapper table and lets the user pick one. After
    /// Open returns, Cancel tells whether a pick was made and Beteckning, Typ and ISIN hold it.
    /// </summary>
    public class Aktielista : Window
    {
        /// <summary>
        /// Every Open sets this to true, and only Choose sets it to false, so closing by Avbryt,
        /// Escape or the title bar leaves it true.
        /// </summary>
        public static bool Cancel = true;
        public static string Beteckning = "";
        public static string Typ = "";
        public static string ISIN = "";

        private readonly ListView list = new ListView();

        private Aktielista()
        {
            Title = "Aktielista";
            Width = 450;
            Height = 400;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            DataTable table = WinSkattMain.Instance.TableModel.GetTable("Vardepapper");
            GridView view = new GridView();
            // Each item is a DataRowView from the table's default view, so the bindings index it
            // by column name, for example "[Namn]".
            view.Columns.Add(new GridViewColumn { Header = "Namn", DisplayMemberBinding = new System.Windows.Data.Binding("[Namn]") });
            view.Columns.Add(new GridViewColumn { Header = "Typ", DisplayMemberBinding = new System.Windows.Data.Binding("[Typ]") });
            view.Columns.Add(new GridViewColumn { Header = "ISIN", DisplayMemberBinding = new System.Windows.Data.Binding("[IsInkod]") });
            list.View = view;
            // When there is no table the list stays empty, and OK then does nothing because
            // nothing can be selected.
            if (table != null)
            {
                list.ItemsSource = table.DefaultView;
            }
            list.MouseDoubleClick += delegate { Choose(); };
            Button ok = new Button();
            ok.Content = "OK";
            ok.IsDefault = true;
            ok.Click += delegate { Choose(); };
            Button cancel = new Button();
            cancel.Content = "Avbryt";
            cancel.IsCancel = true;
            StackPanel buttons = new StackPanel();
            buttons.Orientation = Orientation.Horizontal;
            buttons.HorizontalAlignment = HorizontalAlignment.Right;
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            DockPanel panel = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Bottom);
            panel.Children.Add(buttons);
            panel.Children.Add(list);
            Content = panel;
        }

        private void Choose()
        {
            // Double-click and OK both land here. With no selection the window stays open and the
            // statics keep their earlier values.
            DataRowView row = list.SelectedItem as DataRowView;
            if (row == null)
            {
                return;
            }
            Beteckning = row["Namn"].ToString();
            Typ = row["Typ"].ToString();
            ISIN = row["IsInkod"].ToString();
            Cancel = false;
            Close();
        }

        public static void Open()
        {
            Cancel = true;
            Aktielista dialog = new Aktielista();
            dialog.Owner = Application.Current != null ? Application.Current.MainWindow : null;
            dialog.ShowDialog();
        }
    }
}
