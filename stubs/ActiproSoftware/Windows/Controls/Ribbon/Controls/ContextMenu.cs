// Stand-in for the Actipro ribbon context menu: a WPF ContextMenu.
namespace ActiproSoftware.Windows.Controls.Ribbon.Controls
{
    public class ContextMenu : System.Windows.Controls.ContextMenu
    {
    }
}
