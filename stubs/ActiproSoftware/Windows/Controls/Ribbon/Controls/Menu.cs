// Stand-in for the Actipro ribbon menu: a vertical list of ribbon controls (buttons, separators,
// check and radio buttons) that closes the popup it is shown in when one of its buttons is clicked.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ActiproSoftware.Windows.Controls.Ribbon.Controls
{
    public class Menu : ItemsControl
    {
        public Menu()
        {
            AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnItemClick), true);
        }

        private void OnItemClick(object sender, RoutedEventArgs e)
        {
            // A nested popup button keeps the menu open while it opens its own popup.
            if (e.OriginalSource is PopupButton || e.OriginalSource is ToggleButton)
            {
                return;
            }
            // The menu may sit in a panel with other menus inside the popup button's content.
            DependencyObject parent = Parent;
            while (parent != null && !(parent is PopupButton))
            {
                parent = LogicalTreeHelper.GetParent(parent);
            }
            PopupButton owner = parent as PopupButton;
            if (owner != null)
            {
                owner.IsPopupOpen = false;
            }
        }
    }
}
