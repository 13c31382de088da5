/*
 * Code-behind for the ribbon main window. Static helpers probe the Windows registry for a
 * registered COM server and for the .NET 4 Full setup key, and run regsvr32 silently on a DLL.
 * Instance methods restore the window's saved placement, ribbon texts, slider zooms and theme from
 * the application's registry settings. WindowInitialized overrides default fonts. WindowLoaded
 * finishes startup once the window exists: it re-runs the slider handlers, then either loads a
 * browser page and checks the folders, or opens an .sk3 file passed on the command line.
 * HandleLicenseGUI enables ribbon parts from license flags on the shared WinSkattMain instance.
 */
namespace WinSkatt {
    
    
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class WinSkattMainWindow : ActiproSoftware.Windows.Controls.Ribbon.RibbonWindow {
        
        #region Fields
        /// <summary>
        /// Scans the subkeys of HKEY_CLASSES_ROOT\CLSID whose names contain a brace. Returns true
        /// as soon as the default value of a subkey's InprocServer32 key contains name as a
        /// substring, so a bare DLL file name matches any full path that includes it. Entries
        /// without InprocServer32 are skipped. An exception while reading any one entry ends the
        /// whole search with false instead of moving on to the next key.
        /// </summary>
        public static bool IsAmyuniRegistered(string name)
        {
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("CLSID");
            string[] s = key.GetSubKeyNames();
            string param = "";
            for (int i = 0; i < s.Length; i++)
            {
                param = s[i];
                if (param.Contains("{"))
                {
                    try
                    {
                        Microsoft.Win32.RegistryKey key2 = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("CLSID\\" + param + "\\InprocServer32");
                        if (key2 == null)
                            continue;
                        // GetValue with an empty name reads the key's default value; the ""
                        // fallback keeps ToString from being called on null when no default value
                        // is set.
                        string val = key2.GetValue("", "").ToString();
                        if (val.Contains(name))
                            return true;
                    }
                    catch
                    {
                        return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true when the v4\Full setup key holds a value named Release, which installers of
        /// .NET Framework 4.5 and later write and a plain 4.0 install does not.
        /// </summary>
        public bool IsFrameWork45()
        {
            Microsoft.Win32.RegistryKey key;
            key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full");
            string[] subkey = key.GetValueNames();
            for (int f = 0; f < subkey.Length; f++)
            {
                if (subkey[f] == "Release")
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Registers a COM DLL by running regsvr32 with /s, which suppresses its message boxes,
        /// hidden and without the shell, and blocks until the process exits. The exit code is not
        /// read, and any exception from starting the process is swallowed, so the method returns
        /// the same way whether registration worked or not.
        /// </summary>
        public static void RegisterDLL(string filePath)
        {
            try
            {
                System.Diagnostics.Process proc = new System.Diagnostics.Process();

                // Quotes the path so a folder name containing spaces reaches regsvr32 as a single
                // argument.
                string cmd = "/s \"" + filePath + "\"";
                proc.StartInfo.FileName = "regsvr32.exe";
                proc.StartInfo.Arguments = cmd;
                proc.StartInfo.UseShellExecute = false;
                proc.StartInfo.CreateNoWindow = true;
                proc.StartInfo.RedirectStandardOutput = true;
                proc.Start();
                proc.WaitForExit();
                proc.Close();
            }
            catch
            {
            }
            return;
        }



        /// <summary>
        /// Runs after the window has loaded. It sets the barcode component's license first, which
        /// that component requires before use. It then stores the quick-access Save button on
        /// CoreMain.MainCore, closes the splash screen and sets MainWindowLoaded before the slider
        /// handlers are invoked.
        /// </summary>
        private void WindowLoaded(object sender, System.Windows.RoutedEventArgs e) {
            // Barcode LicenseOwner and LicenseKey properties must be set before using the component
            Neodynamic.WPF.BarcodeProfessional.LicenseOwner = "<BARCODE_LICENSE_OWNER>";
            Neodynamic.WPF.BarcodeProfessional.LicenseKey = "<BARCODE_LICENSE_KEY>";

            CoreMain.MainCore.ButtonSaveQAT = this.qatBtnSave;
            // Close the splash screen immediately
            App.splashScreen.Close(new System.TimeSpan(0));
            MainWindowLoaded = true;
            // InitGUI set the saved zooms of the menu and the side panes before the window had
            // loaded, when the slider handlers ignore them: they are applied now.
            scaleSliderMenuValueChanged(scaleSliderMenu, null);
            scaleSliderNavPaneValueChanged(scaleSliderRightNavPane, null);
            scaleSliderNavPaneValueChanged(scaleSliderLeftNavPane, null);

            // With no command-line arguments, the start page is loaded into the web browser and
            // the data and SIE folders are checked. If the first argument contains .sk3 anywhere
            // in it, not only as its extension, that file is opened instead. Any other argument
            // leads to neither.
            if(App.StartupArgs.Length == 0)
            {
                WinSkattMainClass.WinSkattMain.Instance.InitWebBrowser("http://online.taxdesk.example/besk2013");
                InitPaths();
            }
            else if(App.StartupArgs[0].Contains(".sk3"))
            {
                WinSkattMainClass.WinSkattMain.Instance.Open(App.StartupArgs[0]);
            }
        }

        /// <summary>
        /// Makes Arial the default font for TextElement, TextBlock and ComboBox by overriding
        /// dependency property metadata. OverrideMetadata throws if the same type is overridden
        /// twice, so this may run only once per process.
        /// </summary>
        void WindowInitialized(object sender, System.EventArgs e)
        {
            System.Windows.Media.FontFamily ff = new System.Windows.Media.FontFamily("Arial");
            System.Windows.Documents.TextElement.FontFamilyProperty.OverrideMetadata(typeof(System.Windows.Documents.TextElement), new System.Windows.FrameworkPropertyMetadata(ff));
            System.Windows.Controls.TextBlock.FontFamilyProperty.OverrideMetadata(typeof(System.Windows.Controls.TextBlock), new System.Windows.FrameworkPropertyMetadata(ff));
            System.Windows.Controls.Control.FontFamilyProperty.OverrideMetadata(typeof(System.Windows.Controls.ComboBox), new System.Windows.FrameworkPropertyMetadata(ff));
        }


        public void CheckIsDemoExpired()
        {
        }
        /// <summary>
        /// Reads the stored expiry text from the settings key, passes it through SimpleDecrypt and
        /// splits it on '-' into year, month and day. timeLeft is expiry minus now, and the result
        /// is true once that is negative. The expiry is midnight at the start of its day, so a
        /// check at noon on the following day gives about -1.5 days and true.
        /// </summary>
        public bool GetIsDemoExpired(out System.TimeSpan timeLeft)
        {

            CoreUtilities.ModifyRegistry reg = WinSkattMainClass.WinSkattMain.Instance.GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar");

            string expireDateHash = reg.Read("BilagorZoom2");
            string expireDate = WinSkattMainClass.WinSkattMain.SimpleDecrypt(expireDateHash);

            string[] splitted = expireDate.Split('-');
            // int.Parse and the DateTime constructor throw if the text does not split into three
            // numbers forming a valid date.
            System.DateTime expDate = new System.DateTime(int.Parse(splitted[0]), int.Parse(splitted[1]), int.Parse(splitted[2]));
            
            System.DateTime currentDate = System.DateTime.Now;
            timeLeft = expDate.Subtract(currentDate);
            bool returnValue = false;
            if (timeLeft.TotalDays < 0)
                returnValue = true;

            return returnValue;
        }
        /// <summary>
        /// Restores window placement from the DLG5 setting, five '_'-separated numbers: left, top,
        /// width and height as fractions of the primary screen's pixel size, then a state where 2
        /// means maximized. For example, 0.1_0.05_0.8_0.9_1 on a 1920x1080 screen gives Left 192,
        /// Top 54, Width 1536, Height 972 and the normal state. Without the setting the window
        /// opens centered and maximized.
        /// </summary>
        private void InitApplicationScreen()
        {
            WinSkattMainClass.WinSkattMain.Instance.UpdateApplicationTitle("");
            this.WindowStyle = System.Windows.WindowStyle.SingleBorderWindow;
            CoreUtilities.ModifyRegistry reg = WinSkattMainClass.WinSkattMain.Instance.GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar");
            if (reg.Read("DLG" + 5) != null)
            {
                this.WindowStartupLocation = System.Windows.WindowStartupLocation.Manual;
                string[] values = reg.Read("DLG" + 5).Split('_');

                System.Drawing.Rectangle resolution = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
                double width = resolution.Width;
                double height = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;

                this.Left = CoreCommonTypes.FormatString.StringToDouble(values[0]) * width;
                this.Top = CoreCommonTypes.FormatString.StringToDouble(values[1]) * height;
                this.Width = CoreCommonTypes.FormatString.StringToDouble(values[2]) * width;
                this.Height = CoreCommonTypes.FormatString.StringToDouble(values[3]) * height;
                if (CoreCommonTypes.FormatString.StringToDouble(values[4]) == 2)
                    this.WindowState = System.Windows.WindowState.Maximized;
                else
                    this.WindowState = System.Windows.WindowState.Normal;
                return;
            }
            this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            this.WindowState = System.Windows.WindowState.Maximized;
            
        }

        /// <summary>
        /// Replaces the ribbon's and navigation panes' built-in texts with Swedish ones, then
        /// restyles the themes. It then restores the zoom sliders and theme from the settings key.
        /// Because the window may not be loaded yet, the slider values set here take effect only
        /// when WindowLoaded re-runs their handlers.
        /// </summary>
        private void InitGUI()
        {
            this.ribbonPanel.IsMinimized = false;

            ActiproSoftware.Products.Ribbon.SR.SetCustomString(ActiproSoftware.Products.Ribbon.SRName.CollapseRibbon.ToString(), "Minimera menyflikarna");
            ActiproSoftware.Products.Ribbon.SR.SetCustomString(ActiproSoftware.Products.Ribbon.SRName.CustomizeQATMenuItem.ToString(), "Inställningar för genvägar och menyflikar");
            ActiproSoftware.Products.Ribbon.SR.SetCustomString(ActiproSoftware.Products.Ribbon.SRName.QATAboveRibbonMenuItem.ToString(), "Visa ovanför menyflikarna");
            ActiproSoftware.Products.Ribbon.SR.SetCustomString(ActiproSoftware.Products.Ribbon.SRName.QATBelowRibbonMenuItem.ToString(), "Visa nedanför menyflikarna");
            ActiproSoftware.Products.Ribbon.SR.SetCustomString(ActiproSoftware.Products.Ribbon.SRName.RibbonAboveQatMenuItem.ToString(), "Visa genvägar ovanför menyflikarna");
            ActiproSoftware.Products.Ribbon.SR.SetCustomString(ActiproSoftware.Products.Ribbon.SRName.RibbonBelowQatMenuItem.ToString(), "Visa genvägar nedanför menyflikarna");
            ActiproSoftware.Products.Ribbon.SR.SetCustomString(ActiproSoftware.Products.Ribbon.SRName.ShowInQuickAccessToolBar.ToString(), "Lägg till genväg i Quick Access Toolbar");
            ActiproSoftware.Products.Ribbon.SR.SetCustomString(ActiproSoftware.Products.Ribbon.SRName.RemoveFromQuickAccessToolBar.ToString(), "Ta bort genväg från Quick Access Toolbar");

            // The {0} placeholder is kept because the navigation library formats these strings
            // with its own argument.
            ActiproSoftware.Products.Navigation.SR.SetCustomString(ActiproSoftware.Products.Navigation.SRName.ExpandButtonContent.ToString(), "Expandera {0}");
            ActiproSoftware.Products.Navigation.SR.SetCustomString(ActiproSoftware.Products.Navigation.SRName.CollapseButtonContent.ToString(), "Minimera {0}");
            ActiproSoftware.Products.Navigation.SR.SetCustomString(ActiproSoftware.Products.Navigation.SRName.MinimizedStripButtonToolTip.ToString(), "Klicka för att expandera {0}");          

            RestyleThemes();
            
            CoreUtilities.ModifyRegistry reg = WinSkattMainClass.WinSkattMain.GetRegistry();

            string zoomMenu = reg.Read("zoomMeny");
            string zoomForm = reg.Read("zoomBlankett");
            string zoomRightPane = reg.Read("zoomHögerPanel");
            string zoomLeftPane = reg.Read("zoomVänsterPanel");
            string zoomDialog = reg.Read("zoomDialog");

            // Each zoom is applied only when its stored text is non-empty. double.Parse uses the
            // current culture, so a value saved under a different decimal separator throws.
            if (zoomMenu != null && zoomMenu.Length != 0)
                scaleSliderMenu.Value = double.Parse(zoomMenu);

            if (zoomForm != null && zoomForm.Length != 0)
                scaleSliderForm.Value = double.Parse(zoomForm);

            if (zoomRightPane != null && zoomRightPane.Length != 0)
                scaleSliderRightNavPane.Value = double.Parse(zoomRightPane);

            if (zoomLeftPane != null && zoomLeftPane.Length != 0)
                scaleSliderLeftNavPane.Value = double.Parse(zoomLeftPane);

            if (zoomDialog != null && zoomDialog.Length != 0)
                scaleSliderGuideDialoger.Value = double.Parse(zoomDialog);


            string themeIndex = reg.Read("themeIndex");
            // The theme defaults to index 0 and is replaced only by a non-empty stored themeIndex.
            // SetTheme then applies it to this window.
            WinSkattMainClass.WinSkattMain.Instance.ThemeManager.CurrentTheme = 0;
            if (themeIndex != null && themeIndex != "")
                WinSkattMainClass.WinSkattMain.Instance.ThemeManager.CurrentTheme = (int)int.Parse(themeIndex);
            WinSkattMainClass.WinSkattMain.Instance.ThemeManager.SetTheme(this);
            // The ribbon's theme list (filled from AvailableThemes) shows the same theme, which
            // _selectedTheme hands to the guides.
            themeComboBox.SelectedIndex = WinSkattMainClass.WinSkattMain.Instance.ThemeManager.CurrentTheme;

            // When no generic database connection is available, the rbExportBasuppgifter button,
            // looked up by name on the main window, is disabled.
            if (CoreDataBase.DataBase.GetGenericConnection(CoreDataBase.DataBase.GetDataBaseType()) == null)
            {
                ActiproSoftware.Windows.Controls.Ribbon.Controls.Button rbExport = WinSkattMainClass.WinSkattMain.Instance.MainWindow.FindName("rbExportBasuppgifter") as ActiproSoftware.Windows.Controls.Ribbon.Controls.Button;
                rbExport.IsEnabled = false;

            }
        }
		/// <summary>
		/// Enables the rtVärdepapper tab from LicenseVardepapper, and the rgFoab and
		/// rgFaabBerakningar groups from LicenseFaab. The elements are found by name on the main
		/// window, so this must run after that window's content exists.
		/// </summary>
		public static void HandleLicenseGUI()
        {
            ActiproSoftware.Windows.Controls.Ribbon.Controls.Tab rtVardepapper = WinSkattMainClass.WinSkattMain.Instance.MainWindow.FindName("rtVärdepapper") as ActiproSoftware.Windows.Controls.Ribbon.Controls.Tab;
            rtVardepapper.IsEnabled = WinSkattMainClass.WinSkattMain.Instance.LicenseVardepapper;

            ActiproSoftware.Windows.Controls.Ribbon.Controls.Group rgFoab = WinSkattMainClass.WinSkattMain.Instance.MainWindow.FindName("rgFoab") as ActiproSoftware.Windows.Controls.Ribbon.Controls.Group;
            rgFoab.IsEnabled = WinSkattMainClass.WinSkattMain.Instance.LicenseFaab;

            rgFoab = WinSkattMainClass.WinSkattMain.Instance.MainWindow.FindName("rgFaabBerakningar") as ActiproSoftware.Windows.Controls.Ribbon.Controls.Group;
            rgFoab.IsEnabled = WinSkattMainClass.WinSkattMain.Instance.LicenseFaab;
        }
        /// <summary>
        /// Reads the data and SIE folder paths from two separate registry keys. If either is
        /// missing or empty, the user is asked whether to open the folder settings guide, which is
        /// shown when the answer is Yes.
        /// </summary>
        private static void InitPaths()
        {
            CoreUtilities.ModifyRegistry reg = WinSkattMainClass.WinSkattMain.Instance.GetRegistry(@"SOFTWARE\BL\BL Skatt\BL Skatt besk 2013\mappar\data");
            string dataPath = reg.Read("data");

            reg = WinSkattMainClass.WinSkattMain.Instance.GetRegistry(@"SOFTWARE\BL\BL Skatt\BL Skatt besk 2013\mappar\sie");
            string sieDirectory = reg.Read("sie");

            if (dataPath == null || sieDirectory == null || dataPath.Length == 0 || sieDirectory.Length == 0)
            {
                CoreSharedResources.Dialogs.QuickMessage.ReturnValue ret = CoreSharedResources.Dialogs.QuickMessage.Show("Du har inte angett någon mapp för dina dokument, SIE eller Säkerhetskopiering. Om du vill ange, klicka på Verktygsikonen, välj Mappinställningar. Vill du göra det nu?", "Ange mappar", CoreSharedResources.Dialogs.QuickMessage.Type.YesNo, CoreSharedResources.Dialogs.QuickMessage.Image.QUESTION, false,"");
                if (ret == CoreSharedResources.Dialogs.QuickMessage.ReturnValue.Yes)
                {
                   
                    WinSkatt.Guides.VerktygInstallningar.GuideInstallningar g = new WinSkatt.Guides.VerktygInstallningar.GuideInstallningar();
                    g.Show();
                }
            }
            // Each folder is created only if it does not already exist. Exceptions are swallowed,
            // including the one a null or empty path causes. A failure on the data folder also
            // skips the SIE folder.
            try
            {
                if (!System.IO.Directory.Exists(dataPath))
                    System.IO.Directory.CreateDirectory(dataPath);
                if (!System.IO.Directory.Exists(sieDirectory))
                    System.IO.Directory.CreateDirectory(sieDirectory);
            }
            catch
            {

            }
        }
        #endregion
    }
}
