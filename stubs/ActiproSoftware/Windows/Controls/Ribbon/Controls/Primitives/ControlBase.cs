// Stand-in for the Actipro ribbon control base: a WPF Control.
using System.Windows.Controls;

namespace ActiproSoftware.Windows.Controls.Ribbon.Controls.Primitives
{
    public class ControlBase : Control
    {
    }
}
