using System.Windows;
using System.Windows.Controls;

namespace WinSkattDialogs
{
    /// <summary>
    /// Asks for the tax office's address: name, street or box and postal address. After Open
    /// returns, Cancel tells whether OK was pressed; the statics keep the address, which is shown
    /// again the next time.
    /// </summary>
    public class Skattekontor : Window
    {
        public static bool Cancel = true;
        public static string Namn = "";
        public static string GataBox = "";
        public static string Postadress = "";

        private readonly TextBox tbNamn = new TextBox();
        private readonly TextBox tbGataBox = new TextBox();
        private readonly TextBox tbPostadress = new TextBox();

        private Skattekontor()
        {
            DialogLayout.Setup(this, "Skattekontor");
            Grid grid = DialogLayout.Form();
            DialogLayout.Row(grid, "Skattekontor", tbNamn).Text = Namn;
            DialogLayout.Row(grid, "Gata/Box", tbGataBox).Text = GataBox;
            DialogLayout.Row(grid, "Postadress", tbPostadress).Text = Postadress;
            Content = DialogLayout.Page(grid, DialogLayout.Button("OK", Ok, true), DialogLayout.Button("Avbryt", null, false, true));
            Loaded += delegate { tbNamn.Focus(); };
        }

        public static void Open()
        {
            Cancel = true;
            new Skattekontor().ShowDialog();
        }

        private void Ok(object sender, RoutedEventArgs e)
        {
            Namn = tbNamn.Text.Trim();
            GataBox = tbGataBox.Text.Trim();
            Postadress = tbPostadress.Text.Trim();
            Cancel = false;
            Close();
        }
    }
}
