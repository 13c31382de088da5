// Stand-in for the Actipro ribbon: an application button beside a WPF TabControl of ribbon Tabs.
// While minimized the tabs show only their headers; a double click on a tab header, or the tab
// strip's context menu, toggles that.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ActiproSoftware.Products.Ribbon;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;
using ActiproSoftware.Windows.Controls.Ribbon.Themes;

namespace ActiproSoftware.Windows.Controls.Ribbon
{
    [System.Windows.Markup.ContentProperty("Tabs")]
    public class Ribbon : ContentControl
    {
        public static readonly RoutedEvent IsMinimizedChangedEvent = EventManager.RegisterRoutedEvent(
            "IsMinimizedChanged", RoutingStrategy.Bubble, typeof(BooleanPropertyChangedRoutedEventHandler), typeof(Ribbon));

        public static readonly RoutedEvent ApplicationButtonMouseDoubleClickEvent = EventManager.RegisterRoutedEvent(
            "ApplicationButtonMouseDoubleClick", RoutingStrategy.Bubble, typeof(CancelRoutedEventHandler), typeof(Ribbon));

        public static readonly DependencyProperty IsMinimizedProperty = DependencyProperty.Register(
            "IsMinimized", typeof(bool), typeof(Ribbon), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsMinimizedChanged));

        private readonly ObservableCollection<Tab> tabs = new ObservableCollection<Tab>();
        private readonly TabControl tabControl = new TabControl();
        private readonly System.Windows.Controls.Button applicationButton = new System.Windows.Controls.Button();

        public Ribbon()
        {
            applicationButton.Content = "Arkiv";
            applicationButton.Margin = new Thickness(2);
            applicationButton.VerticalAlignment = VerticalAlignment.Top;
            applicationButton.MouseDoubleClick += OnApplicationButtonMouseDoubleClick;
            DockPanel.SetDock(applicationButton, Dock.Left);

            tabControl.ItemsSource = tabs;
            tabs.CollectionChanged += delegate { ApplyMinimized(); };
            tabControl.MouseDoubleClick += OnTabControlMouseDoubleClick;
            MenuItem collapseItem = new MenuItem();
            collapseItem.Click += delegate { IsMinimized = !IsMinimized; };
            tabControl.ContextMenu = new System.Windows.Controls.ContextMenu();
            tabControl.ContextMenu.Items.Add(collapseItem);
            tabControl.ContextMenuOpening += delegate
            {
                collapseItem.Header = SR.GetString(SRName.CollapseRibbon.ToString());
                collapseItem.IsChecked = IsMinimized;
            };

            DockPanel root = new DockPanel();
            root.SetResourceReference(Panel.BackgroundProperty, RibbonCommonDictionary.RibbonBackgroundBrushKey);
            root.Children.Add(applicationButton);
            root.Children.Add(tabControl);
            Content = root;
        }

        public event BooleanPropertyChangedRoutedEventHandler IsMinimizedChanged
        {
            add { AddHandler(IsMinimizedChangedEvent, value); }
            remove { RemoveHandler(IsMinimizedChangedEvent, value); }
        }

        public event CancelRoutedEventHandler ApplicationButtonMouseDoubleClick
        {
            add { AddHandler(ApplicationButtonMouseDoubleClickEvent, value); }
            remove { RemoveHandler(ApplicationButtonMouseDoubleClickEvent, value); }
        }

        public Collection<Tab> Tabs
        {
            get { return tabs; }
        }

        public Tab SelectedTab
        {
            get { return tabControl.SelectedItem as Tab; }
            set { tabControl.SelectedItem = value; }
        }

        public bool IsMinimized
        {
            get { return (bool)GetValue(IsMinimizedProperty); }
            set { SetValue(IsMinimizedProperty, value); }
        }

        private static void OnIsMinimizedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Ribbon ribbon = (Ribbon)d;
            ribbon.ApplyMinimized();
            ribbon.RaiseEvent(new BooleanPropertyChangedRoutedEventArgs(IsMinimizedChangedEvent, ribbon));
        }

        // While minimized the tabs' groups are hidden and only the headers stay.
        private void ApplyMinimized()
        {
            foreach (Tab tab in tabs)
            {
                UIElement groups = tab.Content as UIElement;
                if (groups != null)
                {
                    groups.Visibility = IsMinimized ? Visibility.Collapsed : Visibility.Visible;
                }
            }
        }

        private void OnTabControlMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            DependencyObject source = e.OriginalSource as DependencyObject;
            while (source != null && source != tabControl)
            {
                if (source is Tab)
                {
                    IsMinimized = !IsMinimized;
                    e.Handled = true;
                    return;
                }
                source = source is System.Windows.Media.Visual
                    ? System.Windows.Media.VisualTreeHelper.GetParent(source)
                    : LogicalTreeHelper.GetParent(source);
            }
        }

        private void OnApplicationButtonMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            CancelRoutedEventArgs args = new CancelRoutedEventArgs();
            args.RoutedEvent = ApplicationButtonMouseDoubleClickEvent;
            RaiseEvent(args);
            e.Handled = true;
            // Unless a handler cancels it, a double click on the application button closes the
            // window, as in other ribbon programs.
            if (!args.Cancel)
            {
                Window window = Window.GetWindow(this);
                if (window != null)
                {
                    window.Close();
                }
            }
        }
    }
}
