using System.Windows;
using System.Windows.Controls;
using CoreInfo;
using WinSkattMainClass;

namespace WinSkattDialogs
{
    /// <summary>
    /// The car of the car benefit (form 700): model and model year, written to the car's model
    /// field as "model year", where the benefit calculation reads the year from the last four
    /// characters. controlNo is the list button of the first or the second car of the form shown.
    /// </summary>
    public class Billista : Window
    {
        public static bool Cancel = true;

        private readonly long modelField;
        private readonly long multNo = WinSkattMain.Instance.ActiveForm.MultNo;
        private readonly TextBox tbModell = new TextBox();
        private readonly TextBox tbAr = new TextBox();

        private Billista(long controlNo)
        {
            modelField = CtrlNo.P_BBF_1.MODELLAR + (controlNo - CtrlNo.P_BBF_1.GET_BILISTA);
            DialogLayout.Setup(this, "Bil");
            string current = WinSkattMain.Instance.AnyForm.GetXField(modelField, multNo) ?? "";
            string year = "";
            if (current.Length >= 4 && int.TryParse(current.Substring(current.Length - 4), out int parsed))
            {
                year = parsed.ToString();
                current = current.Substring(0, current.Length - 4).Trim();
            }
            Grid grid = DialogLayout.Form();
            DialogLayout.Row(grid, "Bilmodell", tbModell).Text = current;
            DialogLayout.Row(grid, "Årsmodell (ÅÅÅÅ)", tbAr).Text = year;
            Content = DialogLayout.Page(grid, DialogLayout.Button("OK", Ok, true), DialogLayout.Button("Avbryt", null, false, true));
        }

        public static void Open(long controlNo)
        {
            Cancel = true;
            new Billista(controlNo).ShowDialog();
        }

        private void Ok(object sender, RoutedEventArgs e)
        {
            string year = tbAr.Text.Trim();
            if (year.Length != 4 || !int.TryParse(year, out _))
            {
                CoreSharedResources.Dialogs.QuickMessage.Show("Ange årsmodellen med fyra siffror.", Title);
                return;
            }
            WinSkattMain.Instance.AnyForm.SetField(modelField, (tbModell.Text.Trim() + " " + year).Trim(), multNo);
            Cancel = false;
            Close();
        }
    }
}
