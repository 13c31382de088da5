// Stand-in for the Actipro wizard: shows one of its WizardPages at a time under the page's Caption
// and Description, with Back, Next, Finish and Cancel below. Changing page raises Unselecting on
// the page left and Selecting on the page entered (either may cancel). Finish and Cancel are
// raised on the shown page, bubble to the wizard, and then close the window that holds it. Finish
// is enabled on the last page only, unless a guide has set the Finish button itself.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ActiproSoftware.Windows.Controls.Wizard.Themes;

namespace ActiproSoftware.Windows.Controls.Wizard
{
    [System.Windows.Markup.ContentProperty("Items")]
    public class Wizard : ContentControl
    {
        public static readonly RoutedEvent FinishEvent = EventManager.RegisterRoutedEvent(
            "Finish", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Wizard));

        internal static readonly RoutedEvent CancelEvent = EventManager.RegisterRoutedEvent(
            "Cancel", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Wizard));

        public static readonly DependencyProperty SelectedPageProperty = DependencyProperty.Register(
            "SelectedPage", typeof(WizardPage), typeof(Wizard), new PropertyMetadata(null));

        public static readonly DependencyProperty FinishButtonTextProperty = DependencyProperty.Register(
            "FinishButtonText", typeof(string), typeof(Wizard), new PropertyMetadata("Slutför", OnButtonTextChanged));

        private readonly ObservableCollection<WizardPage> items = new ObservableCollection<WizardPage>();
        private readonly Stack<WizardPage> history = new Stack<WizardPage>();
        private readonly VisualHost pageHost = new VisualHost();
        private readonly TextBlock captionText = new TextBlock();
        private readonly TextBlock descriptionText = new TextBlock();
        private bool closed;
        private object finishEnabled = DependencyProperty.UnsetValue;

        public Wizard()
        {
            ButtonContainer = new WizardButtonContainer();
            ButtonContainer.BackButton.Content = "< Tillbaka";
            ButtonContainer.NextButton.Content = "Nästa >";
            ButtonContainer.CancelButton.Content = "Avbryt";
            ButtonContainer.BackButton.Click += delegate { GoBack(); };
            ButtonContainer.NextButton.Click += delegate { GoNext(); };
            ButtonContainer.FinishButton.Click += delegate { ExecuteFinish(); };
            ButtonContainer.CancelButton.Click += delegate { ExecuteCancel(); };
            DockPanel.SetDock(ButtonContainer, Dock.Bottom);

            captionText.FontWeight = FontWeights.Bold;
            descriptionText.TextWrapping = TextWrapping.Wrap;
            descriptionText.Margin = new Thickness(8, 2, 0, 0);
            StackPanel headerPanel = new StackPanel();
            headerPanel.Children.Add(captionText);
            headerPanel.Children.Add(descriptionText);
            Border header = new Border();
            header.Padding = new Thickness(8);
            header.SetResourceReference(Border.BackgroundProperty, WizardCommonDictionary.PageExteriorHeaderBackgroundBrushKey);
            header.Child = headerPanel;
            DockPanel.SetDock(header, Dock.Top);

            DockPanel root = new DockPanel();
            root.Children.Add(header);
            root.Children.Add(ButtonContainer);
            root.Children.Add(pageHost);
            Content = root;

            items.CollectionChanged += OnItemsChanged;
            CommandBindings.Add(new CommandBinding(WizardCommands.GoToPage, OnGoToPage, OnCanGoToPage));
            Loaded += OnLoaded;
            UpdateFinishButtonText();
        }

        public event RoutedEventHandler Finish
        {
            add { AddHandler(FinishEvent, value); }
            remove { RemoveHandler(FinishEvent, value); }
        }

        public Collection<WizardPage> Items
        {
            get { return items; }
        }

        public WizardButtonContainer ButtonContainer { get; private set; }

        public WizardPage SelectedPage
        {
            get { return (WizardPage)GetValue(SelectedPageProperty); }
        }

        public string FinishButtonText
        {
            get { return (string)GetValue(FinishButtonTextProperty); }
            set { SetValue(FinishButtonTextProperty, value); }
        }

        protected override IEnumerator LogicalChildren
        {
            get
            {
                List<object> children = new List<object>();
                if (Content != null)
                {
                    children.Add(Content);
                }
                foreach (WizardPage page in items)
                {
                    children.Add(page);
                }
                return children.GetEnumerator();
            }
        }

        /// <summary>
        /// Raises Finish on the shown page and closes the window that holds the wizard.
        /// </summary>
        public void ExecuteFinish()
        {
            if (closed)
            {
                return;
            }
            RaiseOnSelectedPage(FinishEvent);
            CloseWindow();
        }

        /// <summary>
        /// Raises Cancel on the shown page and closes the window that holds the wizard.
        /// </summary>
        private void ExecuteCancel()
        {
            if (closed)
            {
                return;
            }
            RaiseOnSelectedPage(CancelEvent);
            CloseWindow();
        }

        /// <summary>
        /// Shows the page of that name if it is one of the wizard's pages.
        /// </summary>
        private void GoToPage(object target)
        {
            WizardPage page = FindPage(target);
            if (page == null || page == SelectedPage)
            {
                return;
            }
            WizardPageSelectionFlags direction = items.IndexOf(page) > items.IndexOf(SelectedPage)
                ? WizardPageSelectionFlags.ForwardProgress
                : WizardPageSelectionFlags.None;
            SelectPage(page, direction, true);
        }

        internal void UpdateButtons()
        {
            WizardPage page = SelectedPage;
            int index = items.IndexOf(page);
            ButtonContainer.BackButton.Visibility = page == null || page.BackButtonVisible ? Visibility.Visible : Visibility.Collapsed;
            ButtonContainer.BackButton.IsEnabled = history.Count > 0;
            ButtonContainer.NextButton.IsEnabled = index >= 0 && index < items.Count - 1;
            // A value on the Finish button other than the one last set here is a guide's own.
            Button finish = ButtonContainer.FinishButton;
            if (Equals(finish.ReadLocalValue(IsEnabledProperty), finishEnabled))
            {
                finishEnabled = index >= 0 && index == items.Count - 1;
                finish.IsEnabled = (bool)finishEnabled;
            }
        }

        private void GoNext()
        {
            int index = items.IndexOf(SelectedPage);
            if (index >= 0 && index < items.Count - 1)
            {
                SelectPage(items[index + 1], WizardPageSelectionFlags.ForwardProgress | WizardPageSelectionFlags.NextPageCommand, true);
            }
        }

        private void GoBack()
        {
            if (history.Count > 0)
            {
                SelectPage(history.Peek(), WizardPageSelectionFlags.None, false);
            }
        }

        private bool SelectPage(WizardPage page, WizardPageSelectionFlags flags, bool remember)
        {
            WizardPage oldPage = SelectedPage;
            if (page == oldPage || closed)
            {
                return false;
            }
            if (oldPage != null)
            {
                WizardSelectedPageChangeEventArgs leaving = new WizardSelectedPageChangeEventArgs(WizardPage.UnselectingEvent, oldPage, flags);
                oldPage.RaiseEvent(leaving);
                // A handler may have cancelled, moved to another page itself, or finished.
                if (leaving.Cancel || SelectedPage != oldPage || closed)
                {
                    return false;
                }
            }
            if (page != null)
            {
                WizardSelectedPageChangeEventArgs entering = new WizardSelectedPageChangeEventArgs(WizardPage.SelectingEvent, page, flags);
                page.RaiseEvent(entering);
                if (entering.Cancel || SelectedPage != oldPage || closed)
                {
                    return false;
                }
            }
            if (remember && oldPage != null)
            {
                history.Push(oldPage);
            }
            else if (!remember && history.Count > 0 && history.Peek() == page)
            {
                history.Pop();
            }
            ShowPage(page);
            return true;
        }

        private void ShowPage(WizardPage page)
        {
            SetValue(SelectedPageProperty, page);
            pageHost.Child = page;
            UpdateHeader();
            UpdateButtons();
        }

        internal void UpdateHeader()
        {
            WizardPage page = SelectedPage;
            captionText.Text = page != null ? page.Caption : null;
            descriptionText.Text = page != null ? page.Description : null;
            descriptionText.Visibility = string.IsNullOrEmpty(descriptionText.Text) ? Visibility.Collapsed : Visibility.Visible;
        }

        private WizardPage FindPage(object target)
        {
            string name = target as string;
            if (name == null)
            {
                return null;
            }
            foreach (WizardPage candidate in items)
            {
                if (candidate.Name == name)
                {
                    return candidate;
                }
            }
            return null;
        }

        private void RaiseOnSelectedPage(RoutedEvent routedEvent)
        {
            UIElement source = SelectedPage != null ? (UIElement)SelectedPage : this;
            source.RaiseEvent(new RoutedEventArgs(routedEvent, source));
        }

        private void CloseWindow()
        {
            if (closed)
            {
                return;
            }
            closed = true;
            Window window = Window.GetWindow(this);
            if (window != null)
            {
                window.Close();
            }
        }

        // The first page is shown without page change events, as the wizard is being built.
        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (WizardPage page in e.OldItems)
                {
                    page.Owner = null;
                    RemoveLogicalChild(page);
                }
            }
            if (e.NewItems != null)
            {
                foreach (WizardPage page in e.NewItems)
                {
                    page.Owner = this;
                    AddLogicalChild(page);
                }
            }
            if (SelectedPage == null && items.Count > 0)
            {
                ShowPage(items[0]);
            }
            UpdateButtons();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (SelectedPage == null && items.Count > 0)
            {
                ShowPage(items[0]);
            }
        }

        private void UpdateFinishButtonText()
        {
            ButtonContainer.FinishButton.Content = FinishButtonText;
        }

        private static void OnButtonTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Wizard wizard = (Wizard)d;
            if (wizard.ButtonContainer != null)
            {
                wizard.UpdateFinishButtonText();
            }
        }

        private void OnGoToPage(object sender, ExecutedRoutedEventArgs e)
        {
            GoToPage(e.Parameter);
            e.Handled = true;
        }

        private void OnCanGoToPage(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = FindPage(e.Parameter) != null;
            e.Handled = true;
        }
    }
}
