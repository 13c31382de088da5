// Stand-in for the Actipro navigation bar: a WPF TabControl of NavigationPanes with their buttons
// at the bottom. Minimized, it shrinks to a narrow strip whose tool tip names its Title; the width
// it had is restored when it is expanded again.
using System.Windows;
using System.Windows.Controls;
using ActiproSoftware.Products.Navigation;
using ActiproSoftware.Windows.Controls.Navigation.Themes;

namespace ActiproSoftware.Windows.Controls.Navigation
{
    public class NavigationBar : TabControl
    {
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            "Title", typeof(string), typeof(NavigationBar), new PropertyMetadata(null));

        public static readonly DependencyProperty IsMinimizedProperty = DependencyProperty.Register(
            "IsMinimized", typeof(bool), typeof(NavigationBar), new PropertyMetadata(false, OnIsMinimizedChanged));

        public static readonly DependencyProperty IsPopupEnabledProperty = DependencyProperty.Register(
            "IsPopupEnabled", typeof(bool), typeof(NavigationBar), new PropertyMetadata(true));

        private const double MinimizedWidth = 32;

        private double expandedWidth = double.NaN;

        public NavigationBar()
        {
            TabStripPlacement = Dock.Bottom;
            SetResourceReference(BackgroundProperty, NavigationBarCommonDictionary.BackgroundBrushKey);
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public bool IsMinimized
        {
            get { return (bool)GetValue(IsMinimizedProperty); }
            set { SetValue(IsMinimizedProperty, value); }
        }

        /// <summary>
        /// Whether the minimized bar may show the selected pane in a popup.
        /// </summary>
        public bool IsPopupEnabled
        {
            get { return (bool)GetValue(IsPopupEnabledProperty); }
            set { SetValue(IsPopupEnabledProperty, value); }
        }

        private static void OnIsMinimizedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            NavigationBar bar = (NavigationBar)d;
            if ((bool)e.NewValue)
            {
                bar.expandedWidth = bar.Width;
                bar.Width = MinimizedWidth;
                bar.ToolTip = string.Format(SR.GetString(SRName.MinimizedStripButtonToolTip.ToString()), bar.Title);
            }
            else
            {
                bar.Width = bar.expandedWidth;
                bar.ClearValue(ToolTipProperty);
            }
        }
    }
}
