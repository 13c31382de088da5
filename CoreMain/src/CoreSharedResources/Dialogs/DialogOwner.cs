using System;
using System.Windows;

namespace CoreSharedResources.Dialogs
{
    /// <summary>
    /// Places the shared dialogs: on the UI thread, above the most recently opened window of the
    /// main window.
    /// </summary>
    internal static class DialogOwner
    {
        /// <summary>
        /// Runs the function on the UI thread, waiting for its result.
        /// </summary>
        public static T OnUiThread<T>(Func<T> function)
        {
            Application application = Application.Current;
            if (application != null && !application.Dispatcher.CheckAccess())
            {
                return application.Dispatcher.Invoke(function);
            }
            return function();
        }

        /// <summary>
        /// Gives the window an owner when the main window is shown: its newest owned window that
        /// is visible, else the main window itself.
        /// </summary>
        public static void SetOwner(Window window)
        {
            Window main = ApplicationRoot.MainWindow;
            if (main == null || !main.IsLoaded || !main.IsVisible)
            {
                window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                return;
            }
            Window owner = main;
            for (int i = main.OwnedWindows.Count - 1; i >= 0; i--)
            {
                Window owned = main.OwnedWindows[i];
                if (owned != window && owned.IsVisible)
                {
                    owner = owned;
                    break;
                }
            }
            window.Owner = owner;
            window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }
    }
}
