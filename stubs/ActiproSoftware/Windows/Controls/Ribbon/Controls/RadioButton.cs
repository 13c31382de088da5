// Stand-in for the Actipro ribbon radio button: a WPF RadioButton.
namespace ActiproSoftware.Windows.Controls.Ribbon.Controls
{
    public class RadioButton : System.Windows.Controls.RadioButton
    {
    }
}
