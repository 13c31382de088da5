using System;
using System.Text;
using System.Windows;

namespace WinSkatt
{
    /// <summary>
    /// The program's start: shows the splash screen, keeps the command line for the main window
    /// (a .sk3 file given as first argument is opened once the window has loaded) and runs the
    /// main window; its unhandled faults go to the main class's fault handler.
    /// </summary>
    public class App : Application
    {
        /// <summary>
        /// Closed by WinSkattMainWindow.WindowLoaded once the main window is up.
        /// </summary>
        public static SplashScreen splashScreen;

        public static string[] StartupArgs = new string[0];

        [STAThread]
        public static void Main(string[] args)
        {
            StartupArgs = args;
            // The export of base data and the SIE files use code pages (Windows-1252,
            // ISO-8859-15, 437) that .NET serves only through this provider.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            splashScreen = new SplashScreen("src/WinSkatt/Resources/Images/splash.png");
            splashScreen.Show(false);

            App app = new App();
            // A fault nothing else catches goes to the crash report and restart; no FTP account
            // for the report exists, so none is given.
            app.DispatcherUnhandledException += (sender, e) => WinSkattMainClass.WinSkattMain.Instance.HandleException(e, null, null, "BL Skatt", "2013.13.106");
            app.Run(new WinSkattMainWindow());
        }
    }
}
