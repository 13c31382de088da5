// Stand-in for the Actipro wizard page: one page of a Wizard, with the Caption and Description
// the wizard shows above it, and the events the wizard raises on it.
using System.Windows;
using System.Windows.Controls;

namespace ActiproSoftware.Windows.Controls.Wizard
{
    public class WizardPage : ContentControl
    {
        public static readonly RoutedEvent SelectingEvent = EventManager.RegisterRoutedEvent(
            "Selecting", RoutingStrategy.Bubble, typeof(WizardSelectedPageChangeEventHandler), typeof(WizardPage));

        public static readonly RoutedEvent UnselectingEvent = EventManager.RegisterRoutedEvent(
            "Unselecting", RoutingStrategy.Bubble, typeof(WizardSelectedPageChangeEventHandler), typeof(WizardPage));

        public static readonly RoutedEvent FinishEvent = Wizard.FinishEvent.AddOwner(typeof(WizardPage));

        public static readonly RoutedEvent CancelEvent = Wizard.CancelEvent.AddOwner(typeof(WizardPage));

        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register(
            "Caption", typeof(string), typeof(WizardPage), new PropertyMetadata(null, OnHeaderChanged));

        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register(
            "Description", typeof(string), typeof(WizardPage), new PropertyMetadata(null, OnHeaderChanged));

        public static readonly DependencyProperty BackButtonVisibleProperty = DependencyProperty.Register(
            "BackButtonVisible", typeof(bool), typeof(WizardPage), new PropertyMetadata(true, OnButtonStateChanged));

        public event WizardSelectedPageChangeEventHandler Selecting
        {
            add { AddHandler(SelectingEvent, value); }
            remove { RemoveHandler(SelectingEvent, value); }
        }

        public event WizardSelectedPageChangeEventHandler Unselecting
        {
            add { AddHandler(UnselectingEvent, value); }
            remove { RemoveHandler(UnselectingEvent, value); }
        }

        public event RoutedEventHandler Finish
        {
            add { AddHandler(FinishEvent, value); }
            remove { RemoveHandler(FinishEvent, value); }
        }

        public event RoutedEventHandler Cancel
        {
            add { AddHandler(CancelEvent, value); }
            remove { RemoveHandler(CancelEvent, value); }
        }

        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }

        public bool BackButtonVisible
        {
            get { return (bool)GetValue(BackButtonVisibleProperty); }
            set { SetValue(BackButtonVisibleProperty, value); }
        }

        internal Wizard Owner { get; set; }

        private static void OnButtonStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            WizardPage page = (WizardPage)d;
            if (page.Owner != null)
            {
                page.Owner.UpdateButtons();
            }
        }

        // XAML adds a page to its wizard before it sets the page's Caption and Description.
        private static void OnHeaderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            WizardPage page = (WizardPage)d;
            if (page.Owner != null && page.Owner.SelectedPage == page)
            {
                page.Owner.UpdateHeader();
            }
        }
    }
}
