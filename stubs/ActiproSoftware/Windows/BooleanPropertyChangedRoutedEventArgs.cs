// Stand-in for the Actipro routed event data raised when a bool property changes.
using System.Windows;

namespace ActiproSoftware.Windows
{
    public delegate void BooleanPropertyChangedRoutedEventHandler(object sender, BooleanPropertyChangedRoutedEventArgs e);

    public class BooleanPropertyChangedRoutedEventArgs : RoutedEventArgs
    {
        internal BooleanPropertyChangedRoutedEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
        }
    }
}
