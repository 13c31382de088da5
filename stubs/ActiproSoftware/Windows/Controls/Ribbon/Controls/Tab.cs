// Stand-in for the Actipro ribbon tab: a WPF TabItem whose content is its Items, the groups,
// laid out side by side. As on the Actipro ribbon, keys do not move between tabs: a tab takes no
// keyboard focus and is selected by a click on its header or from code.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace ActiproSoftware.Windows.Controls.Ribbon.Controls
{
    [System.Windows.Markup.ContentProperty("Items")]
    public class Tab : TabItem
    {
        private readonly ObservableCollection<Group> items = new ObservableCollection<Group>();

        public Tab()
        {
            ItemsControl groups = new ItemsControl();
            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(System.Windows.Controls.StackPanel));
            panel.SetValue(System.Windows.Controls.StackPanel.OrientationProperty, Orientation.Horizontal);
            groups.ItemsPanel = new ItemsPanelTemplate(panel);
            groups.ItemsSource = items;
            Content = groups;
            Focusable = false;
        }

        public Collection<Group> Items
        {
            get { return items; }
        }

        /// <summary>
        /// Selects the tab, as a click on its header does.
        /// </summary>
        public void RaiseClickEvent(ExecuteRoutedEventArgs e)
        {
            IsSelected = true;
        }

        protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            IsSelected = true;
        }
    }
}
