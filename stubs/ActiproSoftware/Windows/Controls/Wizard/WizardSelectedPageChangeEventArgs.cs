// Stand-in for the Actipro wizard's page change event data: how the page changes (SelectionFlags)
// and whether a handler cancels the change.
using System;
using System.Windows;

namespace ActiproSoftware.Windows.Controls.Wizard
{
    [Flags]
    public enum WizardPageSelectionFlags
    {
        None = 0,
        ForwardProgress = 1,
        NextPageCommand = 4
    }

    public delegate void WizardSelectedPageChangeEventHandler(object sender, WizardSelectedPageChangeEventArgs e);

    public class WizardSelectedPageChangeEventArgs : RoutedEventArgs
    {
        internal WizardSelectedPageChangeEventArgs(RoutedEvent routedEvent, object source, WizardPageSelectionFlags selectionFlags)
            : base(routedEvent, source)
        {
            SelectionFlags = selectionFlags;
        }

        public WizardPageSelectionFlags SelectionFlags { get; private set; }

        public bool Cancel { get; set; }
    }
}
