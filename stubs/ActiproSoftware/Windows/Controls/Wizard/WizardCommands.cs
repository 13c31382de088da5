// Stand-in for the Actipro wizard commands: GoToPage, whose parameter names the page that the
// wizard should show.
using System.Windows.Input;

namespace ActiproSoftware.Windows.Controls.Wizard
{
    public static class WizardCommands
    {
        public static RoutedUICommand GoToPage { get; } = new RoutedUICommand("Go to page", "GoToPage", typeof(WizardCommands));
    }
}
