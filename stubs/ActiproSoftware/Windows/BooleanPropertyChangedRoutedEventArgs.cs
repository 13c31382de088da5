// Stand-in for the Actipro routed event data that reports a changed bool property.
using System.Windows;

namespace ActiproSoftware.Windows
{
    public delegate void BooleanPropertyChangedRoutedEventHandler(object sender, BooleanPropertyChangedRoutedEventArgs e);

    public class BooleanPropertyChangedRoutedEventArgs : RoutedEventArgs
    {
        public BooleanPropertyChangedRoutedEventArgs(RoutedEvent routedEvent, object source, bool oldValue, bool newValue)
            : base(routedEvent, source)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public bool OldValue { get; private set; }

        public bool NewValue { get; private set; }
    }
}
