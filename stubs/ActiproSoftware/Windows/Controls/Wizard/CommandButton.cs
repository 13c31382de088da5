// Stand-in for the Actipro wizard command button: a WPF Button meant to run a wizard command
// from inside a page.
namespace ActiproSoftware.Windows.Controls.Wizard
{
    public class CommandButton : System.Windows.Controls.Button
    {
    }
}
