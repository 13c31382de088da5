using System.Windows;
using System.Windows.Controls;
using CoreCommonTypes;
using WinSkattMainClass;

namespace WinSkattDialogs
{
    /// <summary>
    /// Tries another salary to the holder or a related person (field 774100001 of the company in
    /// FAAB48Loneunderlag.Mult): "Använd" stores the simulated salary, sums the company again and
    /// sets UseSimulated, so the salary-basis dialog shows the outcome; closing otherwise leaves
    /// the form unchanged and UseSimulated false.
    /// </summary>
    public class FAAB48Simulering : Window
    {
        public static bool UseSimulated = false;

        private const long Lon = 774100001;

        private readonly TextBox tbLon = new TextBox();

        private FAAB48Simulering(int kalenderAr)
        {
            DialogLayout.Setup(this, "Simulering av löneuttag " + kalenderAr);
            Grid grid = DialogLayout.Form();
            double lon = WinSkattMain.Instance.AnyForm.GetField(Lon, FAAB48Loneunderlag.Mult);
            DialogLayout.Row(grid, "Nuvarande kontant ersättning", new TextBlock { Text = FormatString.ThousandSeparator(lon.ToString()) });
            DialogLayout.Row(grid, "Simulerad kontant ersättning", tbLon).Text = lon == 0 ? "" : lon.ToString();
            Content = DialogLayout.Page(grid, DialogLayout.Button("Använd", Use, true), DialogLayout.Button("Stäng", null, false, true));
        }

        public static void Open(int kalenderAr)
        {
            UseSimulated = false;
            new FAAB48Simulering(kalenderAr).ShowDialog();
        }

        private void Use(object sender, RoutedEventArgs e)
        {
            WinSkattMain.Instance.AnyForm.SetField(Lon, FormatString.StringToDouble(tbLon.Text), FAAB48Loneunderlag.Mult);
            WinSkattFaab.WinSkattFaab.Sum();
            UseSimulated = true;
            Close();
        }
    }
}
