using System.Windows;
using System.Windows.Controls;
using WinSkattFaab;
using WinSkattMainClass;

namespace WinSkattDialogs
{
    /// <summary>
    /// Lets the user pick one of the return's closely held companies. After Open returns, Cancel
    /// tells whether a company was picked and ftg holds it.
    /// </summary>
    public class FAABForetagsLista : Window
    {
        public static bool Cancel = true;
        public static ForetagFAAB ftg = null;

        private readonly ListBox list = new ListBox();

        private FAABForetagsLista()
        {
            DialogLayout.Setup(this, "Välj företag");
            list.Height = 200;
            list.MinWidth = 320;
            foreach (ForetagFAAB foretag in WinSkattMain.Instance.ForetagListFAAB)
            {
                list.Items.Add(new ListBoxItem { Content = foretag.Namn + "  " + foretag.OrgNr, Tag = foretag });
            }
            if (list.Items.Count > 0)
            {
                list.SelectedIndex = 0;
            }
            list.MouseDoubleClick += delegate { Ok(null, null); };
            Grid grid = DialogLayout.Form();
            DialogLayout.Row(grid, null, list);
            Content = DialogLayout.Page(grid, DialogLayout.Button("OK", Ok, true), DialogLayout.Button("Avbryt", null, false, true));
        }

        public static void Open()
        {
            Cancel = true;
            ftg = null;
            new FAABForetagsLista().ShowDialog();
        }

        private void Ok(object sender, RoutedEventArgs e)
        {
            ListBoxItem item = list.SelectedItem as ListBoxItem;
            if (item == null)
            {
                return;
            }
            ftg = (ForetagFAAB)item.Tag;
            Cancel = false;
            Close();
        }
    }
}
