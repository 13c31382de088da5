// Stand-in for the Actipro ribbon check box: a WPF CheckBox.
namespace ActiproSoftware.Windows.Controls.Ribbon.Controls
{
    public class CheckBox : System.Windows.Controls.CheckBox
    {
    }
}
