// Stand-in for the Actipro ribbon separator: a WPF Separator.
namespace ActiproSoftware.Windows.Controls.Ribbon.Controls
{
    public class Separator : System.Windows.Controls.Separator
    {
    }
}
