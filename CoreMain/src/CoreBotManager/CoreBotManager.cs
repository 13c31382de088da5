using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using CoreUtilities;

namespace CoreBotManager
{
    /// <summary>
    /// Records what the user does (keys, mouse buttons and wheel, window moves and closes) so that
    /// a crash report can tell how the program got where it failed: SilentInstance appends a line
    /// per event to BotFile.bot in the program's temporary folder, which the crash report
    /// attaches, while the user lets the program send crash reports. Instance records nothing.
    /// </summary>
    public class CoreBotManager
    {
        private static CoreBotManager instance;
        private static CoreBotManager silentInstance;
        private static ModifyRegistry registry;

        private readonly bool silent;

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
            if (!silent || IsSilentBotDisabled())
            {
                return;
            }
            // A line that cannot be written is left out, so that recording never stops the program.
            try
            {
                File.AppendAllText(Path.Combine(CoreMain.MainCore.Instance.GetTemporaryFileDirectory(), "BotFile.bot"),
                    DateTime.Now.ToString("HH:mm:ss.fff") + " " + text + Environment.NewLine);
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
