// Stand-in for the Actipro ribbon stack panel: a WPF StackPanel.
namespace ActiproSoftware.Windows.Controls.Ribbon.Controls
{
    public class StackPanel : System.Windows.Controls.StackPanel
    {
    }
}
