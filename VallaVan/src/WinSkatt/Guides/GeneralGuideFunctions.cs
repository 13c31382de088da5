/*
 * Helpers for keyboard focus movement and window-event forwarding. TextBox_KeyDown maps Up and
 * Down to moving focus among the TextBoxes that share the pressed box's Grid or Canvas parent, and
 * FocusNextCtrl_Limited does the circular search. DialogInitializeManager ties a window to both
 * CoreBotManager instances. Add forwards the window at once and hooks its input, move, size, state
 * and close events. Each handler passes the event to SilentInstance and then to Instance, and
 * Closed removes every hook again.
 */
using System;
using System.Linq;
using System.Printing;
using System.Windows.Controls;
using CoreBotManager;
using CoreTableModel;
using CoreFormModel;
using CommonWinSkattFunctions;

namespace WinSkatt.Guides
{
    public class GeneralGuideFunctions
    {
        /// <summary>
        /// Acts only on TextBoxes whose parent is exactly a Grid or Canvas. Up moves focus back and
        /// Down moves it forward, and both mark the key handled; Right and every other key pass
        /// through untouched.
        /// </summary>
        public static void TextBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            System.Windows.Controls.UIElementCollection siblings = null;

            // Exact type comparison: a subclass of Grid or Canvas does not match and leaves siblings
            // null.
            if (textBox.Parent.GetType() == typeof(System.Windows.Controls.Grid))
                siblings = (textBox.Parent as System.Windows.Controls.Grid).Children;
            else if (textBox.Parent.GetType() == typeof(System.Windows.Controls.Canvas))
                siblings = (textBox.Parent as System.Windows.Controls.Canvas).Children;

            if (siblings == null) return;

            switch (e.Key)
	        {
        		 case System.Windows.Input.Key.Up:
                    FocusNextCtrl_Limited(siblings, System.Windows.Input.FocusNavigationDirection.Previous);
                    e.Handled = true;
                     break;
                case System.Windows.Input.Key.Right:
                    break;
                case System.Windows.Input.Key.Down:
                    FocusNextCtrl_Limited(siblings);
                    e.Handled = true;
                    break;
                default:
                    break;
	        }
        }
        /// <summary>
        /// Moves forward by default.
        /// </summary>
        public static void FocusNextCtrl_Limited(System.Windows.Controls.UIElementCollection elements)
        {
            FocusNextCtrl_Limited(elements, System.Windows.Input.FocusNavigationDirection.Next);
        }

        /// <summary>
        /// Considers only focusable elements whose type is exactly TextBox. If the focused element
        /// is not in the collection, the first such box gets focus. Otherwise the search steps away
        /// from the focused position and wraps around at both ends. Example: five elements with
        /// TextBoxes at 1 and 3 and focus on 3; moving next checks 4, wraps to 0, then lands on 1.
        /// The chosen box has all its text selected. Directions other than Next and Previous change
        /// nothing.
        /// </summary>
        public static void FocusNextCtrl_Limited(System.Windows.Controls.UIElementCollection elements, System.Windows.Input.FocusNavigationDirection direction)
        {
            bool textBoxPresent = false;
            for (int pos = 0; pos < elements.Count; pos++)
            {
                if (elements[pos].GetType() == typeof(System.Windows.Controls.TextBox))
                {
                    textBoxPresent = true;
                    break;
                }
            }
            // Without any TextBox among the elements, focus is left where it is.
            if (!(textBoxPresent)) return;
            int focusPos = -1;
            for (int pos = 0; pos < elements.Count; pos++)
            {
                if (System.Windows.Input.Keyboard.FocusedElement == elements[pos])
                {
                    focusPos = pos;
                    break;
                }
            }
            if (focusPos == -1)
            {
                for (int pos = 0; pos < elements.Count; pos++)
                {
                    if (elements[pos].GetType() == typeof(System.Windows.Controls.TextBox))
                    {
                        System.Windows.Controls.TextBox temp = elements[pos] as System.Windows.Controls.TextBox;
                        if (temp.Focusable == true)
                        {
                            temp.Focus();
                            temp.SelectAll();
                            return;
                        }
                    }
                }
                return;
            }
            if (direction == System.Windows.Input.FocusNavigationDirection.Next)
            {
                // When the focused box is the only focusable one, the wrap brings the search back
                // to it.
                for (int pos = focusPos + 1; ; pos++)
                {
                    if (pos >= elements.Count) pos = 0;
                    if (elements[pos].GetType() == typeof(System.Windows.Controls.TextBox))
                    {
                        System.Windows.Controls.TextBox temp = elements[pos] as System.Windows.Controls.TextBox;
                        if (temp.Focusable == true)
                        {
                            temp.Focus();
                            temp.SelectAll();
                            break;
                        }
                    }
                }
            }

            if (direction == System.Windows.Input.FocusNavigationDirection.Previous)
            {
                for (int pos = focusPos - 1; ; pos--)
                {
                    if (pos < 0) pos = elements.Count - 1;
                    if (elements[pos].GetType() == typeof(System.Windows.Controls.TextBox))
                    {
                        System.Windows.Controls.TextBox temp = elements[pos] as System.Windows.Controls.TextBox;
                        if (temp.Focusable == true)
                        {
                            temp.Focus();
                            temp.SelectAll();
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Has only static members; the private constructor keeps instances from being created.
        /// </summary>
        public class DialogInitializeManager
        {
            private DialogInitializeManager()
            {

            }
            /// <summary>
            /// The window is forwarded to both managers once right away, before any of its events
            /// fire, and then every hook is added.
            /// </summary>
            public static void Add(System.Windows.Window window)
            {
                CoreBotManager.CoreBotManager.SilentInstance.HandleWindowEvent(window);
                CoreBotManager.CoreBotManager.Instance.HandleWindowEvent(window);
                window.PreviewMouseWheel += new System.Windows.Input.MouseWheelEventHandler(PreviewMouseScroll);
                window.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(PreviewMouseDown);
                window.PreviewMouseUp += new System.Windows.Input.MouseButtonEventHandler(PreviewMouseUp);
                window.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(PreviewKeyDown);
                window.PreviewKeyUp += new System.Windows.Input.KeyEventHandler(PreviewKeyUp);
                window.LocationChanged += new EventHandler(WindowPositionChanged);
                window.SizeChanged += new System.Windows.SizeChangedEventHandler(WindowSizeChanged);
                window.StateChanged += new EventHandler(WindowStateChanged);
                window.Closing += new System.ComponentModel.CancelEventHandler(WindowClosing);
                window.Closed += new EventHandler(Closed);
            }
            /// <summary>
            /// Removing with a new delegate works because delegates to the same static method
            /// compare equal. The handler also unhooks itself, so a window added once keeps no
            /// handler after closing.
            /// </summary>
            public static void Closed(Object sender, EventArgs e)
            {
                System.Windows.Window window = sender as System.Windows.Window;

                window.PreviewMouseWheel -= PreviewMouseScroll;
                window.PreviewMouseDown -= new System.Windows.Input.MouseButtonEventHandler(PreviewMouseDown);
                window.PreviewMouseUp -= new System.Windows.Input.MouseButtonEventHandler(PreviewMouseUp);
                window.PreviewKeyDown -= new System.Windows.Input.KeyEventHandler(PreviewKeyDown);
                window.PreviewKeyUp -= new System.Windows.Input.KeyEventHandler(PreviewKeyUp);
                window.LocationChanged -= new EventHandler(WindowPositionChanged);
                window.SizeChanged -= new System.Windows.SizeChangedEventHandler(WindowSizeChanged);
                window.StateChanged -= new EventHandler(WindowStateChanged);
                window.Closing -= new System.ComponentModel.CancelEventHandler(WindowClosing);
                window.Closed -= new EventHandler(Closed);
            }
            /// <summary>
            /// Unlike the other handlers, this one passes true as a second argument to both
            /// managers.
            /// </summary>
            public static void WindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
            {
                System.Windows.Window window = sender as System.Windows.Window;
                CoreBotManager.CoreBotManager.SilentInstance.HandleWindowEvent(window, true);
                CoreBotManager.CoreBotManager.Instance.HandleWindowEvent(window, true);
            }
            public static void WindowSizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
            {
                System.Windows.Window window = sender as System.Windows.Window;
                CoreBotManager.CoreBotManager.SilentInstance.HandleWindowEvent(window);
                CoreBotManager.CoreBotManager.Instance.HandleWindowEvent(window);
            }
            public static void WindowStateChanged(object sender, EventArgs e)
            {
                System.Windows.Window window = sender as System.Windows.Window;
                CoreBotManager.CoreBotManager.SilentInstance.HandleWindowEvent(window);
                CoreBotManager.CoreBotManager.Instance.HandleWindowEvent(window);
            }
            public static void WindowPositionChanged(object sender, EventArgs e)
            {
                System.Windows.Window window = sender as System.Windows.Window;
                CoreBotManager.CoreBotManager.SilentInstance.HandleWindowEvent(window);
                CoreBotManager.CoreBotManager.Instance.HandleWindowEvent(window);
            }
            /// <summary>
            /// Each input handler forwards to SilentInstance first and then to Instance, and never
            /// marks the event handled.
            /// </summary>
            public static void PreviewMouseScroll(object sender, System.Windows.Input.MouseWheelEventArgs e)
            {
                CoreBotManager.CoreBotManager.SilentInstance.HandleMouseScrollEvent(e);
                CoreBotManager.CoreBotManager.Instance.HandleMouseScrollEvent(e);
            }
            public static void PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
            {
                CoreBotManager.CoreBotManager.SilentInstance.HandleKeyboardEvent(e);
                CoreBotManager.CoreBotManager.Instance.HandleKeyboardEvent(e);
            }
            public static void PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
            {
                CoreBotManager.CoreBotManager.SilentInstance.HandleKeyboardEvent(e);
                CoreBotManager.CoreBotManager.Instance.HandleKeyboardEvent(e);
            }
            public static void PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
            {
                CoreBotManager.CoreBotManager.SilentInstance.HandleMouseEvent(e);
                CoreBotManager.CoreBotManager.Instance.HandleMouseEvent(e);
            }
            public static void PreviewMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
            {
                CoreBotManager.CoreBotManager.SilentInstance.HandleMouseEvent(e);
                CoreBotManager.CoreBotManager.Instance.HandleMouseEvent(e);
            }


        }
    }
}
