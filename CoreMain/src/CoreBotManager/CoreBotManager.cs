using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using CoreUtilities;

namespace CoreBotManager
{
    /// <summary>
    /// Records what the user does (keys, mouse buttons and wheel, window moves and closes) so that
    /// a crash report can tell how the program got where it failed. Instance records all the
    /// time; SilentInstance records only while the user lets the program send crash reports.
    /// </summary>
    public class CoreBotManager
    {
        /// <summary>
        /// The number of events kept; older ones are dropped first.
        /// </summary>
        private const int MaxEvents = 500;

        private static CoreBotManager instance;
        private static CoreBotManager silentInstance;
        private static ModifyRegistry registry;

        private readonly bool silent;
        private readonly LinkedList<string> events = new LinkedList<string>();

        private CoreBotManager(bool silent)
        {
            this.silent = silent;
        }

        public static CoreBotManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new CoreBotManager(false);
                }
                return instance;
            }
        }

        public static CoreBotManager SilentInstance
        {
            get
            {
                if (silentInstance == null)
                {
                    silentInstance = new CoreBotManager(true);
                }
                return silentInstance;
            }
        }

        /// <summary>
        /// The crash reporter's registry; null until SetupSilent has run.
        /// </summary>
        public static ModifyRegistry Registry
        {
            get { return registry; }
        }

        /// <summary>
        /// The program's main window, named in the reports.
        /// </summary>
        public static Window MainWindow { get; set; }

        /// <summary>
        /// True unless the user has let the program send crash reports (the setting
        /// "silentbotmanager" is "1" in the crash reporter's registry).
        /// </summary>
        public static bool IsSilentBotDisabled()
        {
            return registry == null || registry.Read("silentbotmanager") != "1";
        }

        /// <summary>
        /// The recorded events, oldest first.
        /// </summary>
        public List<string> Events
        {
            get { return new List<string>(events); }
        }

        public void SetupSilent(ModifyRegistry crashRegistry)
        {
            registry = crashRegistry;
        }

        public void HandleWindowEvent(Window window, bool closing = false)
        {
            if (window == null)
            {
                return;
            }
            Record((closing ? "WindowClosing " : "Window ") + window.GetType().Name + " " + window.Title + " "
                + window.Left + "," + window.Top + " " + window.ActualWidth + "x" + window.ActualHeight + " " + window.WindowState);
        }

        public void HandleMouseEvent(MouseButtonEventArgs e)
        {
            FrameworkElement source = e.OriginalSource as FrameworkElement;
            Record("Mouse " + e.ChangedButton + " " + e.ButtonState + " " + (source != null ? source.Name : ""));
        }

        public void HandleMouseScrollEvent(MouseWheelEventArgs e)
        {
            Record("MouseWheel " + e.Delta);
        }

        public void HandleKeyboardEvent(KeyEventArgs e)
        {
            Record("Key " + e.Key + (e.IsDown ? " down" : " up"));
        }

        private void Record(string text)
        {
            if (silent && IsSilentBotDisabled())
            {
                return;
            }
            events.AddLast(DateTime.Now.ToString("HH:mm:ss.fff") + " " + text);
            while (events.Count > MaxEvents)
            {
                events.RemoveFirst();
            }
        }
    }
}
