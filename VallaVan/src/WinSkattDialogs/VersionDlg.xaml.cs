/*
 * Shows a modal prompt with Ja and Nej buttons and reports the choice through a static field. Show
 * resets Return to NeverShown, builds the window, loads the check-for-updates setting from the
 * registry into the checkbox, blocks in ShowDialog, and then reads Return as set by the close or
 * button handlers. On first initialization the window attaches to the main window or to its most
 * recently owned window. The static HasBeenInitialized flag skips this step until the window
 * closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CoreInfo;
using CoreUtilities;
using WinSkattMainClass;
using static WinSkattDialogs.GeneralDialogFunctions;
using static WinSkatt.Guides.GeneralGuideFunctions;

namespace WinSkattDialogs
{                     
    /// <summary>
    /// Interaction logic for VersionDlg.xaml
    /// </summary>
    public partial class VersionDlg : Window
    {
        public enum ReturnValue { Hamta, No, Cancel, NeverShown };

        /// <summary>
        /// When true, WindowLoaded skips registering with DialogInitializeManager; Show leaves it
        /// false.
        /// </summary>
        public bool ignoreBotManager;

        /// <summary>
        /// Static, so shared by every instance; WindowClosed resets it to false so the next window
        /// picks its owner again.
        /// </summary>
        private static Boolean HasBeenInitialized = false;
        /// <summary>
        /// Read by Show after ShowDialog returns, and written by WindowClosed and the button
        /// handlers.
        /// </summary>
        private static ReturnValue Return = ReturnValue.NeverShown;

        public VersionDlg()
        {
            this.InitializeComponent();
            DialogZoomManager.Instance.Initialize(this);

        }

        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            if (this.ignoreBotManager)
            {
                return;
            }
            DialogInitializeManager.Add(this);
           

        }

        private void WindowInitialized(object sender, EventArgs e)
        {
            if(HasBeenInitialized)
            {
                return;
            }
            try
            {

                if (CoreSharedResources.ApplicationRoot.MainWindow != null)
                {
                    // If the main window owns nothing, or its last owned window is not loaded, the
                    // main window becomes the owner only while it is active. Otherwise the last
                    // owned window becomes the owner, so the dialog stacks above it.
                    if (CoreSharedResources.ApplicationRoot.MainWindow.OwnedWindows.Count == 0 ||
                        (CoreSharedResources.ApplicationRoot.MainWindow.OwnedWindows.Count > 0 &&
                        !CoreSharedResources.ApplicationRoot.MainWindow.OwnedWindows[CoreSharedResources.ApplicationRoot.MainWindow.OwnedWindows.Count - 1].IsLoaded))
                    {
                        if (CoreSharedResources.ApplicationRoot.MainWindow.IsActive)
                        {
                            this.Owner = CoreSharedResources.ApplicationRoot.MainWindow;
                        }
                    }
                    else
                    {
                        this.Owner = CoreSharedResources.ApplicationRoot.MainWindow.OwnedWindows[CoreSharedResources.ApplicationRoot.MainWindow.OwnedWindows.Count - 1];
                    }
                }
            }
            catch{}
            // Set even when an exception was swallowed above, so ownership is attempted once per
            // showing.
            HasBeenInitialized = true;
        }

        private void WindowClosed(object sender, EventArgs e)
        {
            // Closing through the window frame leaves Cancel. The buttons close first and then
            // overwrite this with Hamta or No.
            Return = ReturnValue.Cancel;
            HasBeenInitialized = false;
            DialogZoomManager.Instance.Deinitialize(this);
        }

        

        private void Initialize()
        {
            this.Topmost = true;
            ModifyRegistry rk = new ModifyRegistry();
            rk = WinSkattMain.Instance.GetRegistry("Software\\BL\\BL Skatt\\BL Skatt besk 2013\\installningar");

           //Kolla om inställningarna vill att användaren ska frågas om att kolla uppdateringar
          string checkForUpdatesAlt = rk.Read("checkforupdates");
          if (checkForUpdatesAlt != null)
          {

            // A stored 0 checks the box and any other value unchecks it; a missing value leaves
            // the checkbox as declared.
            CheckForUpdates_CheckBox.IsChecked =  checkForUpdatesAlt == "0";

          }



            
        }

        public static ReturnValue Show()
        {
            Return = ReturnValue.NeverShown;
            VersionDlg vd = new VersionDlg();
            vd.Initialize();
            vd.ShowDialog();
            return Return;
        }

        /// <summary>
        /// Pilknapparna ska inte hanteras av dialogen
        /// </summary>
        private void ArrowKeyDown(object sender, KeyEventArgs e)
        {
            // Left and Right are always marked handled, so they only swap focus between the two
            // buttons and never move it elsewhere.
            if (e.Key == Key.Right || e.Key == Key.Left)
            {
                if (e.Key == Key.Right && this.Button_Set3_Ja.IsFocused)
                {
                    this.Button_Set3_Nej.Focus();
                }
                if (e.Key == Key.Left && this.Button_Set3_Nej.IsFocused)
                {
                    this.Button_Set3_Ja.Focus();
                }
                e.Handled = true;
            }
        }

        private void ButtonJa(object sender, RoutedEventArgs e)
        {
            this.Close();
            // Swapping these two lines would leave Cancel as the result.
            Return = ReturnValue.Hamta;
        }

        private void ButtonNej(object sender, RoutedEventArgs e)
        {
            this.Close();
            Return = ReturnValue.No;
        }

        private void CheckForUpdates_CheckBox_Click(object sender, RoutedEventArgs e)
        {
            ModifyRegistry rk = new ModifyRegistry();
            rk = WinSkattMain.Instance.GetRegistry("Software\\BL\\BL Skatt\\BL Skatt besk 2013\\installningar");
            // Writes 0 when checked and 1 otherwise, matching how Initialize reads the value.
            rk.Write("checkforupdates", this.CheckForUpdates_CheckBox.IsChecked.Value ? "0" : "1");
        }


    }
}
