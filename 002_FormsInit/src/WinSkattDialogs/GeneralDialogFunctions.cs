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
        /// The windows whose placement is kept; the name prefixes its values in the settings key.
        /// </summary>
        public enum Registry { MAIN_WINDOW, SKATTEBERAKNING }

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
        /// Stores the window's place, size and state under the settings key.
        /// </summary>
        public static void UpdateWindowToRegistry(Registry window, Window w)
        {
            if (w == null)
            {
                return;
            }
            ModifyRegistry reg = WinSkattMain.GetRegistry();
            string prefix = window.ToString();
            Rect bounds = w.WindowState == WindowState.Normal ? new Rect(w.Left, w.Top, w.ActualWidth, w.ActualHeight) : w.RestoreBounds;
            if (bounds.IsEmpty)
            {
                return;
            }
            reg.Write(prefix + "_Left", bounds.Left.ToString(CultureInfo.InvariantCulture));
            reg.Write(prefix + "_Top", bounds.Top.ToString(CultureInfo.InvariantCulture));
            reg.Write(prefix + "_Width", bounds.Width.ToString(CultureInfo.InvariantCulture));
            reg.Write(prefix + "_Height", bounds.Height.ToString(CultureInfo.InvariantCulture));
            reg.Write(prefix + "_Maximized", w.WindowState == WindowState.Maximized ? "1" : "0");
        }

        /// <summary>
        /// Puts the window back where UpdateWindowToRegistry left it, the size too when setSize
        /// is set. Nothing changes while no place is stored or the place lies off every screen.
        /// </summary>
        public static void UpdateWindowFromRegistry(Registry window, Window w, bool setSize)
        {
            ModifyRegistry reg = WinSkattMain.GetRegistry();
            string prefix = window.ToString();
            double left, top, width, height;
            if (!ReadDouble(reg, prefix + "_Left", out left) || !ReadDouble(reg, prefix + "_Top", out top))
            {
                return;
            }
            if (left < SystemParameters.VirtualScreenLeft || top < SystemParameters.VirtualScreenTop
                || left >= SystemParameters.VirtualScreenLeft + SystemParameters.VirtualScreenWidth
                || top >= SystemParameters.VirtualScreenTop + SystemParameters.VirtualScreenHeight)
            {
                return;
            }
            w.WindowStartupLocation = WindowStartupLocation.Manual;
            w.Left = left;
            w.Top = top;
            if (setSize && ReadDouble(reg, prefix + "_Width", out width) && ReadDouble(reg, prefix + "_Height", out height) && width > 0 && height > 0)
            {
                w.Width = width;
                w.Height = height;
            }
            if (reg.Read(prefix + "_Maximized") == "1")
            {
                w.WindowState = WindowState.Maximized;
            }
        }

        private static bool ReadDouble(ModifyRegistry reg, string name, out double value)
        {
            value = 0;
            string text = reg.Read(name);
            return text != null && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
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
