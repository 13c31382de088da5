// Stand-in for the Actipro ribbon's execute event data: the data of a ribbon control's Click.
using System.Windows;

namespace ActiproSoftware.Windows.Controls.Ribbon.Controls
{
    public enum ExecuteReason
    {
        Click
    }

    public delegate void ExecuteRoutedEventHandler(object sender, ExecuteRoutedEventArgs e);

    public class ExecuteRoutedEventArgs : RoutedEventArgs
    {
        public ExecuteRoutedEventArgs(ExecuteReason reason)
        {
        }
    }
}
