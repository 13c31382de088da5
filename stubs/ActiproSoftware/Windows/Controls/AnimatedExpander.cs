// Stand-in for the Actipro animated expander: a WPF Expander (expands without animation).
using System.Windows.Controls;

namespace ActiproSoftware.Windows.Controls
{
    public class AnimatedExpander : Expander
    {
    }
}
