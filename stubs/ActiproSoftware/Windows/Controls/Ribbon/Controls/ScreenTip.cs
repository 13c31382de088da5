// Stand-in for the Actipro screen tip: a WPF ToolTip that stacks a bold Header, a Description and
// a Footer.
using System.Windows;
using System.Windows.Controls;

namespace ActiproSoftware.Windows.Controls.Ribbon.Controls
{
    public class ScreenTip : ToolTip
    {
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
            "Header", typeof(object), typeof(ScreenTip), new PropertyMetadata(null, OnPartChanged));

        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register(
            "Description", typeof(object), typeof(ScreenTip), new PropertyMetadata(null, OnPartChanged));

        public static readonly DependencyProperty FooterProperty = DependencyProperty.Register(
            "Footer", typeof(object), typeof(ScreenTip), new PropertyMetadata(null, OnPartChanged));

        private readonly ContentPresenter header = new ContentPresenter();
        private readonly ContentPresenter description = new ContentPresenter();
        private readonly ContentPresenter footer = new ContentPresenter();

        public ScreenTip()
        {
            TextBlock.SetFontWeight(header, FontWeights.Bold);
            description.Margin = new Thickness(0, 4, 0, 0);
            footer.Margin = new Thickness(0, 4, 0, 0);
            StackPanel panel = new StackPanel();
            panel.Children.Add(header);
            panel.Children.Add(description);
            panel.Children.Add(footer);
            Content = panel;
            Update();
        }

        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public object Description
        {
            get { return GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }

        public object Footer
        {
            get { return GetValue(FooterProperty); }
            set { SetValue(FooterProperty, value); }
        }

        private static void OnPartChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ScreenTip)d).Update();
        }

        private void Update()
        {
            Show(header, Header);
            Show(description, Description);
            Show(footer, Footer);
        }

        private static void Show(ContentPresenter presenter, object content)
        {
            presenter.Content = content;
            presenter.Visibility = content == null ? Visibility.Collapsed : Visibility.Visible;
        }
    }
}
