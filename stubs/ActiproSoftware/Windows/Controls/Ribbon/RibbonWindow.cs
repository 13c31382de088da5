// Stand-in for the Actipro ribbon window: a plain WPF Window.
using System.Windows;

namespace ActiproSoftware.Windows.Controls.Ribbon
{
    public class RibbonWindow : Window
    {
    }
}
