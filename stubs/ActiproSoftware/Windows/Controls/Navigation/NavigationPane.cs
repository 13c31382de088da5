// Stand-in for the Actipro navigation pane: a WPF TabItem, one page of a NavigationBar.
using System.Windows.Controls;

namespace ActiproSoftware.Windows.Controls.Navigation
{
    public class NavigationPane : TabItem
    {
    }
}
