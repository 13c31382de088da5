// Stand-in for the Actipro wizard's page change event data: which page is left and which is
// entered, how (SelectionFlags), and whether a handler cancels the change.
using System;
using System.Windows;

namespace ActiproSoftware.Windows.Controls.Wizard
{
    [Flags]
    public enum WizardPageSelectionFlags
    {
        None = 0,
        ForwardProgress = 1,
        BackwardProgress = 2,
        NextPageCommand = 4,
        PreviousPageCommand = 8,
        GoToPageCommand = 16
    }

    public delegate void WizardSelectedPageChangeEventHandler(object sender, WizardSelectedPageChangeEventArgs e);

    public class WizardSelectedPageChangeEventArgs : RoutedEventArgs
    {
        public WizardSelectedPageChangeEventArgs(RoutedEvent routedEvent, object source, WizardPage oldSelectedPage, WizardPage newSelectedPage, WizardPageSelectionFlags selectionFlags)
            : base(routedEvent, source)
        {
            OldSelectedPage = oldSelectedPage;
            NewSelectedPage = newSelectedPage;
            SelectionFlags = selectionFlags;
        }

        public WizardPage OldSelectedPage { get; private set; }

        public WizardPage NewSelectedPage { get; private set; }

        public WizardPageSelectionFlags SelectionFlags { get; private set; }

        public bool Cancel { get; set; }
    }
}
