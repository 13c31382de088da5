// Stand-in for the Actipro ribbon group presenter: shows a ribbon Group outside the ribbon.
using System.Windows.Controls;

namespace ActiproSoftware.Windows.Controls.Ribbon.Controls.Primitives
{
    public class GroupPresenter : ContentControl
    {
    }
}
