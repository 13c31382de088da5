// Stand-in for the Actipro ribbon group: a row of ribbon controls with its Label shown below.
using System.Windows;
using System.Windows.Controls;

namespace ActiproSoftware.Windows.Controls.Ribbon.Controls
{
    public class Group : ItemsControl
    {
        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register(
            "Label", typeof(string), typeof(Group), new PropertyMetadata(null));

        /// <summary>
        /// Items only wrap here; an Actipro group also collapses to one button when the ribbon
        /// narrows.
        /// </summary>
        static Group()
        {
            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(WrapPanel));
            panel.SetValue(WrapPanel.OrientationProperty, Orientation.Vertical);
            ItemsPanelProperty.OverrideMetadata(typeof(Group), new FrameworkPropertyMetadata(new ItemsPanelTemplate(panel)));

            FrameworkElementFactory label = new FrameworkElementFactory(typeof(TextBlock));
            label.SetValue(DockPanel.DockProperty, Dock.Bottom);
            label.SetValue(TextBlock.HorizontalAlignmentProperty, HorizontalAlignment.Center);
            label.SetBinding(TextBlock.TextProperty, new System.Windows.Data.Binding("Label") { RelativeSource = System.Windows.Data.RelativeSource.TemplatedParent });
            FrameworkElementFactory items = new FrameworkElementFactory(typeof(ItemsPresenter));
            FrameworkElementFactory dock = new FrameworkElementFactory(typeof(DockPanel));
            dock.SetValue(FrameworkElement.MarginProperty, new Thickness(2, 0, 2, 0));
            dock.AppendChild(label);
            dock.AppendChild(items);
            TemplateProperty.OverrideMetadata(typeof(Group), new FrameworkPropertyMetadata(new ControlTemplate(typeof(Group)) { VisualTree = dock }));
        }

        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }
    }
}
