/*
 * A modal dialog for typing or browsing to a folder path, stored in one per-user registry value.
 * Open builds the window, Initialize attaches textbox events, fills the textbox from the registry
 * and sets Cancel, and ShowDialog then blocks until Ok or Avbryt closes the window. Only Ok writes
 * the textbox back to the registry and clears Cancel, so a caller reads Cancel after Open returns
 * to learn the outcome. Closing detaches the textbox events and the zoom handling that were set up
 * when the window was created.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using static WinSkattDialogs.GeneralDialogFunctions;
using static WinSkatt.Guides.GeneralGuideFunctions;

namespace WinSkattDialogs
{
    public partial class ExportSRUAnnanEnhet : Window
    {
        /// <summary>
        /// Static; set to true on each opening, so it is false only after OK.
        /// </summary>
        public static bool Cancel;
        /// <summary>
        /// Zoom handling registered here is released again in WindowClosed.
        /// </summary>
        public ExportSRUAnnanEnhet() : base()
        {
            InitializeComponent();
            DialogZoomManager.Instance.Initialize(this);
        }
        #region Form events.

        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            DialogInitializeManager.Add(this);
        }

		/// <summary>
		/// The owner is the last entry in the main window's OwnedWindows when it has any, so this
		/// dialog is placed above a dialog that is already open rather than directly above the main
		/// window.
		/// </summary>
		private void WindowInitialized(object sender, EventArgs e)
		{
			// Set the window owner to the owner(=main) window
			Window owner = (Window)WinSkattMainClass.WinSkattMain.Instance.MainWindow;
            if (owner.OwnedWindows.Count > 0)
                this.Owner = owner.OwnedWindows[owner.OwnedWindows.Count - 1];
            else
                this.Owner = owner;
		}

        private void WindowClosed(object sender, EventArgs e)
        {
            // Removes the handlers that SetupEvents attached to Text1.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Text1);
            DialogZoomManager.Instance.Deinitialize(this);
        }
        public static void Open()
        {
            ExportSRUAnnanEnhet win = new ExportSRUAnnanEnhet();
            win.Initialize();
            // ShowDialog blocks until Ok, Avbryt or the close box ends the dialog; Cancel already
            // holds the result by then.
            win.ShowDialog();
            win = null;
        }

        #endregion

        private void Initialize()
        {
            SetupEvents();
            PreProcessDialog();
            // Set after PreProcessDialog on every opening, so a true left over from an earlier OK
            // never carries into a new dialog.
            Cancel = true;
        }
        private void SetupEvents()
        {
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Text1);
        }

        /// <summary>
        /// Points the shared registry helper at the subkey, then reads it; a missing value gives an
        /// empty string, so Text1 never receives null.
        /// </summary>
        private string GetRegValue(CoreUtilities.ModifyRegistry reg, string subkey, string key)
        {
            reg.SubKey = subkey;
            if (reg.Read(key) == null)
                return "";
            else
                return reg.Read(key);
        }
        /// <summary>
        /// Changes the SubKey of the helper that was passed in before writing, so any later read
        /// through the same helper uses this subkey.
        /// </summary>
        private void SetRegValue(CoreUtilities.ModifyRegistry reg, string subkey, string key, string value)
        {
            reg.SubKey = subkey;
            reg.Write(key, value);
        }
        // Sets the control values to the global variables
        private void PreProcessDialog()
        {
            CoreUtilities.ModifyRegistry reg = new CoreUtilities.ModifyRegistry();
            reg.BaseRegistryKey = Microsoft.Win32.Registry.CurrentUser;
            // Reads the value named "enhet" under a fixed subkey of HKEY_CURRENT_USER;
            // PostProcessDialog writes the same subkey and name.
            Text1.Text = this.GetRegValue(reg, "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\basuppgifterSRU\\enhet", "enhet");
        }

        // Sets the global variables according to the control values
        private void PostProcessDialog()
        {
            CoreUtilities.ModifyRegistry reg = new CoreUtilities.ModifyRegistry();
            reg.BaseRegistryKey = Microsoft.Win32.Registry.CurrentUser;
            SetRegValue(reg, "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\basuppgifterSRU\\enhet", "enhet", Text1.Text);
        }

        #region Subwindow content events.

        // Moves focus when the RETURN, UP or DOWN key is pressed. Applies to textboxes.
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // A sender that is not a TextBox is ignored and the key keeps its default handling.
            TextBox tb = sender as TextBox;
            if (tb == null)
                return;

            // Return moves to the next control among LayoutRoot's children, while Up and Down use
            // the limited variant in the previous and next direction; setting Handled stops the
            // textbox from also processing the key.
            if (e.Key == Key.Return)
            {
                GeneralDialogFunctions.FocusNextCtrl(this.LayoutRoot.Children);
                e.Handled = true;
            }
            else if (e.Key == Key.Up)
            {
                GeneralDialogFunctions.FocusNextCtrl_Limited(this.LayoutRoot.Children, FocusNavigationDirection.Previous);
                e.Handled = true;
            }
            else if (e.Key == Key.Down)
            {
                GeneralDialogFunctions.FocusNextCtrl_Limited(this.LayoutRoot.Children);
                e.Handled = true;
            }
        }

        #endregion
 
        #region Button events.

        private void btn_mapp_etjanst_Click(object sender, RoutedEventArgs e)
        {
            // A Windows Forms folder picker that starts at the current text; the textbox changes
            // only when the user confirms with OK.
            System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog();
            dlg.SelectedPath = Text1.Text;
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Text1.Text = dlg.SelectedPath;
            }
        }

        // Ok button
        private void Ok(object sender, RoutedEventArgs e)
        {
            // The registry is written before Close, so the value is saved by the time Open
            // returns; Avbryt and the close box save nothing.
            PostProcessDialog();
            ExportSRUAnnanEnhet.Cancel = false;
            Close();
        }

        // Cancel button
        private void Avbryt(object sender, RoutedEventArgs e)
        {
            ExportSRUAnnanEnhet.Cancel = true;
            Close();
        }

        #endregion
    }
}
