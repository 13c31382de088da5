// Stand-in for the Actipro cancelable routed event data: a routed event whose handler may cancel
// the sender's default action.
using System.Windows;

namespace ActiproSoftware.Windows
{
    public delegate void CancelRoutedEventHandler(object sender, CancelRoutedEventArgs e);

    public class CancelRoutedEventArgs : RoutedEventArgs
    {
        public bool Cancel { get; set; }
    }
}
