using System.Windows;
using System.Windows.Controls;
using CoreCommonTypes;
using WinSkattMainClass;

namespace WinSkattDialogs
{
    /// <summary>
    /// The salary-based allowance for shares acquired during the calendar year, on the salary
    /// form (774) of the company in FAAB48Loneunderlag.Mult: the allowance of the shares
    /// (774100135), the shares acquired during the year (774100136) and all the holder's shares
    /// (774100137); the salary-basis dialog prorates the first by the other two. OK stores them.
    /// </summary>
    public class FAAB48ALoneunderlag : Window
    {
        public static bool Cancel = true;

        private const long Utrymme = 774100135;
        private const long AntalForvarvade = 774100136;
        private const long AntalTotalt = 774100137;

        private readonly TextBox tbUtrymme = new TextBox();
        private readonly TextBox tbAntalForvarvade = new TextBox();
        private readonly TextBox tbAntalTotalt = new TextBox();

        private FAAB48ALoneunderlag(int kalenderAr)
        {
            DialogLayout.Setup(this, "Andelar förvärvade under " + kalenderAr);
            Grid grid = DialogLayout.Form();
            DialogLayout.Row(grid, "Lönebaserat utrymme för andelarna", tbUtrymme).Text = Show(Utrymme);
            DialogLayout.Row(grid, "Antal andelar förvärvade under " + kalenderAr, tbAntalForvarvade).Text = Show(AntalForvarvade);
            DialogLayout.Row(grid, "Totalt antal andelar", tbAntalTotalt).Text = Show(AntalTotalt);
            Content = DialogLayout.Page(grid, DialogLayout.Button("OK", Ok, true), DialogLayout.Button("Avbryt", null, false, true));
        }

        public static void Open(int kalenderAr)
        {
            Cancel = true;
            new FAAB48ALoneunderlag(kalenderAr).ShowDialog();
        }

        private static string Show(long field)
        {
            double value = WinSkattMain.Instance.AnyForm.GetField(field, FAAB48Loneunderlag.Mult);
            return value == 0 ? "" : FormatString.ThousandSeparator(value.ToString());
        }

        private void Ok(object sender, RoutedEventArgs e)
        {
            WinSkattMain.Instance.AnyForm.SetField(Utrymme, FormatString.StringToDouble(tbUtrymme.Text), FAAB48Loneunderlag.Mult);
            WinSkattMain.Instance.AnyForm.SetField(AntalForvarvade, FormatString.StringToDouble(tbAntalForvarvade.Text), FAAB48Loneunderlag.Mult);
            WinSkattMain.Instance.AnyForm.SetField(AntalTotalt, FormatString.StringToDouble(tbAntalTotalt.Text), FAAB48Loneunderlag.Mult);
            Cancel = false;
            Close();
        }
    }
}
