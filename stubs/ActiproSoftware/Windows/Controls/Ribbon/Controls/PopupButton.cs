// Stand-in for the Actipro ribbon popup button: a ribbon Button that raises Click and then opens
// its PopupContent (usually a Menu) below itself. The content stays a logical child of the
// button, so a menu's Parent is the popup button.
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ActiproSoftware.Windows.Controls.Ribbon.Controls
{
    [System.Windows.Markup.ContentProperty("PopupContent")]
    public class PopupButton : Button
    {
        public static readonly DependencyProperty PopupContentProperty = DependencyProperty.Register(
            "PopupContent", typeof(object), typeof(PopupButton), new PropertyMetadata(null, OnPopupContentChanged));

        public static readonly DependencyProperty IsPopupOpenProperty = DependencyProperty.Register(
            "IsPopupOpen", typeof(bool), typeof(PopupButton), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        private readonly Popup popup = new Popup();
        private readonly VisualHost host = new VisualHost();

        public PopupButton()
        {
            Border border = new Border();
            border.Background = SystemColors.MenuBrush;
            border.BorderBrush = SystemColors.ActiveBorderBrush;
            border.BorderThickness = new Thickness(1);
            border.Child = host;
            popup.Child = border;
            popup.PlacementTarget = this;
            popup.Placement = PlacementMode.Bottom;
            popup.StaysOpen = false;
            popup.SetBinding(Popup.IsOpenProperty, new System.Windows.Data.Binding("IsPopupOpen") { Source = this, Mode = System.Windows.Data.BindingMode.TwoWay });
        }

        public object PopupContent
        {
            get { return GetValue(PopupContentProperty); }
            set { SetValue(PopupContentProperty, value); }
        }

        public bool IsPopupOpen
        {
            get { return (bool)GetValue(IsPopupOpenProperty); }
            set { SetValue(IsPopupOpenProperty, value); }
        }

        protected override IEnumerator LogicalChildren
        {
            get
            {
                List<object> children = new List<object>();
                IEnumerator baseChildren = base.LogicalChildren;
                while (baseChildren != null && baseChildren.MoveNext())
                {
                    children.Add(baseChildren.Current);
                }
                if (PopupContent != null)
                {
                    children.Add(PopupContent);
                }
                return children.GetEnumerator();
            }
        }

        protected override void OnClick()
        {
            base.OnClick();
            if (PopupContent != null)
            {
                IsPopupOpen = !IsPopupOpen;
            }
        }

        private static void OnPopupContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PopupButton button = (PopupButton)d;
            if (e.OldValue != null)
            {
                button.RemoveLogicalChild(e.OldValue);
            }
            if (e.NewValue != null)
            {
                button.AddLogicalChild(e.NewValue);
            }
            button.host.Child = e.NewValue as UIElement;
        }
    }
}
