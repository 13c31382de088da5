using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CoreUtilities;
using WinSkatt.Guides;
using WinSkattMainClass;

namespace WinSkattDialogs
{
    /// <summary>
    /// Helpers shared by the dialogs: focus movement on Enter and the arrow keys, the dialog zoom
    /// and the window placement kept in the registry. The arrow-key movement and the window hooks
    /// (FocusNextCtrl_Limited, DialogInitializeManager) are the guides' own.
    /// </summary>
    public class GeneralDialogFunctions : GeneralGuideFunctions
    {
        /// <summary>
        /// The windows whose placement is kept, by their number in the settings key: the main
        /// window's place is DLG5, which the main window reads back when it starts.
        /// </summary>
        public enum Registry { MAIN_WINDOW = 5, SKATTEBERAKNING = 6 }

        /// <summary>
        /// Moves focus from the child that holds it to the next focusable, enabled and visible
        /// control among the children, wrapping at the end, and selects a text box's text.
        /// </summary>
        public static void FocusNextCtrl(UIElementCollection elements)
        {
            int current = -1;
            for (int i = 0; i < elements.Count; i++)
            {
                if (elements[i].IsKeyboardFocusWithin)
                {
                    current = i;
                    break;
                }
            }
            for (int step = 1; step <= elements.Count; step++)
            {
                Control control = elements[(current + step) % elements.Count] as Control;
                if (control != null && control.Focusable && control.IsEnabled && control.IsVisible)
                {
                    control.Focus();
                    TextBox textBox = control as TextBox;
                    if (textBox != null)
                    {
                        textBox.SelectAll();
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Stores the window's place and size, as fractions of the primary screen, and its state
        /// as "left_top_width_height_state" under DLG and the window's number; state 2 is
        /// maximized. The callers store a window once it has closed, when RestoreBounds is
        /// empty: a maximized window then keeps its place and its state.
        /// </summary>
        public static void UpdateWindowToRegistry(Registry window, Window w)
        {
            if (w == null)
            {
                return;
            }
            Rect bounds = w.WindowState == WindowState.Normal || w.RestoreBounds.IsEmpty ? new Rect(w.Left, w.Top, w.ActualWidth, w.ActualHeight) : w.RestoreBounds;
            if (bounds.IsEmpty)
            {
                return;
            }
            System.Drawing.Rectangle screen = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
            string[] values = new string[]
            {
                (bounds.Left / screen.Width).ToString(CultureInfo.InvariantCulture),
                (bounds.Top / screen.Height).ToString(CultureInfo.InvariantCulture),
                (bounds.Width / screen.Width).ToString(CultureInfo.InvariantCulture),
                (bounds.Height / screen.Height).ToString(CultureInfo.InvariantCulture),
                ((int)w.WindowState).ToString(CultureInfo.InvariantCulture)
            };
            WinSkattMain.GetRegistry().Write("DLG" + (int)window, string.Join("_", values));
        }

        /// <summary>
        /// Puts the window back where UpdateWindowToRegistry left it, the size too when setSize
        /// is set. Nothing changes while no place is stored or the place lies off every screen.
        /// </summary>
        public static void UpdateWindowFromRegistry(Registry window, Window w, bool setSize)
        {
            string stored = WinSkattMain.GetRegistry().Read("DLG" + (int)window);
            string[] values = stored == null ? new string[0] : stored.Split('_');
            if (values.Length != 5)
            {
                return;
            }
            System.Drawing.Rectangle screen = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
            double left = CoreCommonTypes.FormatString.StringToDouble(values[0]) * screen.Width;
            double top = CoreCommonTypes.FormatString.StringToDouble(values[1]) * screen.Height;
            double width = CoreCommonTypes.FormatString.StringToDouble(values[2]) * screen.Width;
            double height = CoreCommonTypes.FormatString.StringToDouble(values[3]) * screen.Height;
            if (left < SystemParameters.VirtualScreenLeft || top < SystemParameters.VirtualScreenTop
                || left >= SystemParameters.VirtualScreenLeft + SystemParameters.VirtualScreenWidth
                || top >= SystemParameters.VirtualScreenTop + SystemParameters.VirtualScreenHeight)
            {
                return;
            }
            w.WindowStartupLocation = WindowStartupLocation.Manual;
            w.Left = left;
            w.Top = top;
            if (setSize && width > 0 && height > 0)
            {
                w.Width = width;
                w.Height = height;
            }
            if (values[4] == ((int)WindowState.Maximized).ToString(CultureInfo.InvariantCulture))
            {
                w.WindowState = WindowState.Maximized;
            }
        }

        /// <summary>
        /// Scales the content of every open dialog by the dialog zoom of the main window's slider
        /// (scaleSliderGuideDialoger), or by the stored zoomDialog setting before that slider exists.
        /// </summary>
        public class DialogZoomManager
        {
            private static DialogZoomManager instance;
            private readonly List<Window> windows = new List<Window>();

            private DialogZoomManager()
            {
            }

            public static DialogZoomManager Instance
            {
                get
                {
                    if (instance == null)
                    {
                        instance = new DialogZoomManager();
                    }
                    return instance;
                }
            }

            public void Initialize(Window window)
            {
                if (!windows.Contains(window))
                {
                    windows.Add(window);
                }
                Apply(window, GetZoom());
            }

            public void Deinitialize(Window window)
            {
                windows.Remove(window);
            }

            public void UpdateZoom()
            {
                double zoom = GetZoom();
                foreach (Window window in windows)
                {
                    Apply(window, zoom);
                }
            }

            private static double GetZoom()
            {
                Window main = CoreSharedResources.ApplicationRoot.MainWindow;
                Slider slider = main != null ? main.FindName("scaleSliderGuideDialoger") as Slider : null;
                if (slider != null && slider.Value > 0)
                {
                    return slider.Value;
                }
                double zoom;
                string stored = WinSkattMain.GetRegistry().Read("zoomDialog");
                if (stored != null && double.TryParse(stored, out zoom) && zoom > 0)
                {
                    return zoom;
                }
                return 1;
            }

            private static void Apply(Window window, double zoom)
            {
                FrameworkElement content = window.Content as FrameworkElement;
                if (content != null)
                {
                    content.LayoutTransform = zoom == 1 ? Transform.Identity : new ScaleTransform(zoom, zoom);
                }
            }
        }
    }
}
