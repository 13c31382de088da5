// Stand-in for the Actipro ribbon button: a WPF Button that shows its Label, raises an execute
// Click and builds its screen tip from the ScreenTip properties.
using System.Windows;

namespace ActiproSoftware.Windows.Controls.Ribbon.Controls
{
    public class Button : System.Windows.Controls.Button
    {
        public static new readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent(
            "Click", RoutingStrategy.Bubble, typeof(ExecuteRoutedEventHandler), typeof(Button));

        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register(
            "Label", typeof(string), typeof(Button), new PropertyMetadata(null, OnLabelChanged));

        public static readonly DependencyProperty ScreenTipHeaderProperty = DependencyProperty.Register(
            "ScreenTipHeader", typeof(object), typeof(Button), new PropertyMetadata(null, OnScreenTipChanged));

        public static readonly DependencyProperty ScreenTipDescriptionProperty = DependencyProperty.Register(
            "ScreenTipDescription", typeof(object), typeof(Button), new PropertyMetadata(null, OnScreenTipChanged));

        public static readonly DependencyProperty ScreenTipFooterProperty = DependencyProperty.Register(
            "ScreenTipFooter", typeof(object), typeof(Button), new PropertyMetadata(null, OnScreenTipChanged));

        public new event ExecuteRoutedEventHandler Click
        {
            add { AddHandler(ClickEvent, value); }
            remove { RemoveHandler(ClickEvent, value); }
        }

        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        public object ScreenTipHeader
        {
            get { return GetValue(ScreenTipHeaderProperty); }
            set { SetValue(ScreenTipHeaderProperty, value); }
        }

        public object ScreenTipDescription
        {
            get { return GetValue(ScreenTipDescriptionProperty); }
            set { SetValue(ScreenTipDescriptionProperty, value); }
        }

        public object ScreenTipFooter
        {
            get { return GetValue(ScreenTipFooterProperty); }
            set { SetValue(ScreenTipFooterProperty, value); }
        }

        /// <summary>
        /// Raises Click as if the user had clicked the button.
        /// </summary>
        public void RaiseClickEvent(ExecuteRoutedEventArgs e)
        {
            e.RoutedEvent = ClickEvent;
            e.Source = this;
            RaiseEvent(e);
        }

        protected override void OnClick()
        {
            RaiseClickEvent(new ExecuteRoutedEventArgs(ExecuteReason.Click));
            // The WPF click follows, which also runs the button's Command.
            base.OnClick();
        }

        /// <summary>
        /// The Actipro button draws Label in its own template; this stub copies Label into Content
        /// instead, and only while Content is null or text, so a button given other content never
        /// shows its Label.
        /// </summary>
        private static void OnLabelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Button button = (Button)d;
            if (button.Content == null || button.Content is string)
            {
                button.Content = e.NewValue;
            }
        }

        private static void OnScreenTipChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Button button = (Button)d;
            ScreenTip tip = button.ToolTip as ScreenTip;
            if (button.ScreenTipHeader == null && button.ScreenTipDescription == null && button.ScreenTipFooter == null)
            {
                if (tip != null)
                {
                    button.ToolTip = null;
                }
                return;
            }
            if (tip == null)
            {
                tip = new ScreenTip();
                button.ToolTip = tip;
            }
            tip.Header = button.ScreenTipHeader;
            tip.Description = button.ScreenTipDescription;
            tip.Footer = button.ScreenTipFooter;
        }
    }
}
