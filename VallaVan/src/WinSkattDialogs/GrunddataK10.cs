using System.Windows;
using System.Windows.Controls;
using CoreMainForm;
using WinSkattMainClass;

namespace WinSkattDialogs
{
    /// <summary>
    /// The basic data of the K10 shown: whether the dividend allowance follows the
    /// simplification rule (field 205000007) or the main rule (field 205000008). OK marks the
    /// chosen rule on the active K10 and clears the other; Cancel stays true otherwise.
    /// </summary>
    public class GrunddataK10 : Window
    {
        public static bool Cancel = true;

        private const long ForenklingsRegel = 205000007;
        private const long HuvudRegel = 205000008;

        private readonly RadioButton rbForenkling = new RadioButton { Content = "Förenklingsregeln" };
        private readonly RadioButton rbHuvud = new RadioButton { Content = "Huvudregeln" };

        private GrunddataK10()
        {
            DialogLayout.Setup(this, "Grunddata K10");
            long multNo = ((FormControlEvent)WinSkattMain.Instance.ActiveForm).MultNo;
            rbForenkling.IsChecked = WinSkattMain.Instance.AnyForm.IsXSet(ForenklingsRegel, multNo);
            rbHuvud.IsChecked = WinSkattMain.Instance.AnyForm.IsXSet(HuvudRegel, multNo);
            Grid grid = DialogLayout.Form();
            DialogLayout.Row(grid, "Gränsbelopp enligt", rbForenkling);
            DialogLayout.Row(grid, "", rbHuvud);
            Content = DialogLayout.Page(grid, DialogLayout.Button("OK", Ok, true), DialogLayout.Button("Avbryt", null, false, true));
        }

        public static void Open()
        {
            Cancel = true;
            new GrunddataK10().ShowDialog();
        }

        private void Ok(object sender, RoutedEventArgs e)
        {
            WinSkattMain.Instance.ActiveForm.SetCheckBoxStatus(ForenklingsRegel, rbForenkling.IsChecked == true);
            WinSkattMain.Instance.ActiveForm.SetCheckBoxStatus(HuvudRegel, rbHuvud.IsChecked == true);
            Cancel = false;
            Close();
        }
    }
}
