using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Threading;
using System.IO;


using CoreCommonTypes;
using CoreEventManager;
using CoreInfo;
using CoreMain;
using CoreSharedResources;
using CoreSharedResources.Dialogs;
using CoreUtilities;


using WinSkattMainClass;
using WinSkattDialogs;
using WinSkattWarningManager;
using WinSkattEventManager;

using ActiproSoftware.Windows.Controls.Ribbon;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;
using ActiproSoftware.Windows.Themes;


namespace WinSkatt
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class WinSkattMainWindow : RibbonWindow
    {
        #region Event Handlers

        /// <summary>
        /// Sets up the main tab control brush.
        /// </summary>
        /// <param name="sender">Sender (must be a <see cref="TabControl"/>).</param>
        /// <param name="e">Event arguments (unused).</param>

        public void SetupMainTabCtrlBrush(object sender, EventArgs e)
        {
            // If sender is not a TabControl, null is passed on.
            TabControl mainTabCtl = sender as TabControl;

            WinSkattMain.Instance.SetupMainTabCtrlBrush(mainTabCtl);
        }

        #endregion

        #region Member Variables

        private static bool WorksheetAppearanceInitializing = false;
        private WinSkatt.Guides.Oppna.GuideOppna wgOppna = null;
        private WinSkatt.Guides.Ny.GuideNy _wgNy = null;

        private bool mainWindowLoaded = false;
        bool mouseMove = false;
        double mousePosY = 0, mousePosX = 0;

        #endregion

        #region Construction & Destruction
        private DateTime LastInvoked = DateTime.MinValue;

        /// <summary>
        /// Constructor
        /// </summary>
        public WinSkattMainWindow()
        {
            CorePrintEngine.WinSkattWpfContent.Setup();

            // The culture is built with user overrides on, so the user's own regional settings are
            // read first. It is assigned to the thread before its separators are changed; since it
            // is the same object, the changes still take effect. If both separators already match,
            // the thread culture is never replaced.
            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("sv-se", true);
            if (ci.NumberFormat.NumberDecimalSeparator != ",")
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = ci;
                ci.NumberFormat.NumberDecimalSeparator = ",";
            }
            if (ci.NumberFormat.NumberGroupSeparator != " ")
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = ci;
                ci.NumberFormat.NumberGroupSeparator = " ";
            }
            
            if (!MainWindowLoaded)
            {
                VersionControlRegistry();

                // The rendering tier sits in the high word of RenderCapability.Tier, so the shift
                // yields 0, 1 or 2.
                WinSkattMain.Instance.RenderingTier = (RenderCapability.Tier >> 16);
                // Tier 2 keeps 60, tier 1 gets 30 and tier 0 gets 15 frames per second for every
                // animation that does not set its own rate.
                int timelineFrameRate = 60; // ~60 frames per second

                // Clamp frame rate by tiers
                if (WinSkattMain.Instance.RenderingTier == 1)
                {
                    timelineFrameRate = 30;
                }
                else if (WinSkattMain.Instance.RenderingTier == 0)
                {
                    timelineFrameRate = 15;
                }

                // OverrideMetadata may be called only once per type in a process; a second call
                // throws, so this must stay inside the one-time block.
                Timeline.DesiredFrameRateProperty.OverrideMetadata(typeof(Timeline), new FrameworkPropertyMetadata { DefaultValue = timelineFrameRate });

                WinSkattMain.Instance.ThemeManager = new WinSkattMain.CThemeManager();

                MainWindowLoaded = false;
                
                //Check if .net framework 4.5 is install
                WinSkattMain.Instance.IsDotNetFrameWork45 = IsFrameWork45();

                //Delete temp folder
                WinSkattMain.Instance.DeleteTempFolder();

                //Check create temp folder with read and write accecss
                string strTempFileDirectory = WinSkattMain.Instance.GetTemporaryFileDirectory();
                try
                {
                    // Creating a directory that already exists does not fail, so this only probes
                    // that the temp folder can be written.
                    DirectoryInfo di = Directory.CreateDirectory(strTempFileDirectory);
                }
                catch (Exception ex)
                {
                    string strTempUpdateDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal,
                            Environment.SpecialFolderOption.Create) + @"\ExampleVendor";
                    // Only a permission failure names the folder; any other failure gets a generic
                    // message. In both cases the window is then closed.
                    if (ex.GetType() == typeof(UnauthorizedAccessException))
                        QuickMessage.Show(@"Kontrollera att du har skrivrättigheter för mappen:" + "\n\n" + strTempUpdateDirectory + "\n\nProgrammet kommer att avslutas.", "Fel rättigheter", 
                            QuickMessage.Type.SmallOk, QuickMessage.Image.Error, false);
                    else
                        QuickMessage.Show("Fel vid start av program. Kontakta programsupporten.", "Fel", 
                            QuickMessage.Type.SmallOk, QuickMessage.Image.Error, false);
                    Close();
                }

                WinSkattMain.Instance.SetApplicationRoot(this);
                WinSkattMain.Instance.SetRibbonWindow(this);

                InitializeComponent();
                InitApplicationScreen();

                InitGUI();
                WinSkattMain.Instance.SetFileList();

                ApplicationRoot.AppData = WinSkattMain.Instance.AppData;
                ApplicationRoot.BasInfo = WinSkattMain.Instance.BasInfo;

                WinSkattMain.Instance.InitApplicationMenu();
                WinSkattMain.Instance.SetApplicationMenu();
                WinSkattMain.Instance.ShowScaleSlider(false);
                WinSkattMain.Instance.SplashScreen = App.splashScreen;

                ModifyRegistry regCh = WinSkattMain.GetRegistry();
                // A missing value is written as "1", so update checks are on by default.
                if (regCh.Read("checkforupdates") == null)
                {
                    regCh.Write("checkforupdates", "1");
                }
                if (regCh.Read("checkforupdates") == "1")
                {
                    Version webVersion = WinSkattMain.Instance.GetWebVersion(@"http://www.vendor.example/skarp/BeskVersion2013.txt");
                    // "2013.13.106" is compared part by part against the version read from the web.
                    if (WinSkattMain.Instance.CheckIfNewVersionExist(new Version("2013.13.106"), webVersion))
                    {
                        VersionDlg.ReturnValue versionRetVal = VersionDlg.Show();
                        // The new version is fetched only when the user picks Hamta in the dialog.
                        if (versionRetVal == VersionDlg.ReturnValue.Hamta)
                            WinSkattMain.Instance.GetNewVersion(@"http://www.vendor.example/Go.do?path=/mypages");
                    }
                }
                WinSkattMain.Instance.UpdateLimitedVersionUI();
                CheckIsDemoExpired();
                WinSkattMain.Instance.InitPrinterDriver();
                WinSkattEventManager.WinSkattEventManager.Instance.Initialize();
                WinSkattWarningManager.WinSkattWarningManager.Instance.ReInitialize();
            }

            // This runs on every construction, outside the one-time block.
            GUIInitializer.Instance.Initialize(ribbonPanel);
        }
        /// <summary>
        /// This runs only when the programversion value is missing. It then swaps "1" and "0" for
        /// checkforupdates and openinternetpage. A value that is missing or holds anything else is
        /// left unchanged.
        /// </summary>
        void VersionControlRegistry()
        {
            ModifyRegistry mrVersionCheck = new ModifyRegistry();
            mrVersionCheck.BaseRegistryKey = Microsoft.Win32.Registry.CurrentUser;
            mrVersionCheck.SubKey = @"Software\BL\BL Skatt\BL Skatt besk 2013\programversion";
            if (mrVersionCheck.Read("programversion") == null)
            {
                ModifyRegistry reg = WinSkattMain.GetRegistry();
                if (reg.Read("checkforupdates") != null && reg.Read("checkforupdates") == "1")
                    reg.Write("checkforupdates", "0");
                else if (reg.Read("checkforupdates") != null && reg.Read("checkforupdates") == "0")
                    reg.Write("checkforupdates", "1");

                if (reg.Read("openinternetpage") != null && reg.Read("openinternetpage") == "0")
                    reg.Write("openinternetpage", "1");
                else if (reg.Read("openinternetpage") != null && reg.Read("openinternetpage") == "1")
                    reg.Write("openinternetpage", "0");
            }
    
        }

        #endregion        

    }
}
