/*
 * A modal dialog for editing a set of sender contact details and a folder path, stored as per-user
 * registry values. Open builds the window, attaches the shared textbox handlers through AnyForm,
 * fills every field from the registry and then blocks in ShowDialog. Only Ok writes the fields
 * back; WindowClosed detaches the same handlers and undoes the zoom registration. Callers learn
 * how the dialog ended from the static Cancel flag after Open returns. A postal-code lookup fills
 * the town field, and a button copies general user details from a separate registry key.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using WinSkattMainClass;
using CoreMain;
using CoreUtilities;
using CoreCommonTypes;

namespace WinSkattDialogs
{
    public partial class MedieLevSRU : Window
    {
        /// <summary>
        /// Static, so the value outlives the dialog and is shared by every instance. Ok sets it
        /// false and Avbryt sets it true, but closing through the window frame leaves whatever
        /// value it already had.
        /// </summary>
        public static bool Cancel;

        public MedieLevSRU()
        {
            InitializeComponent();
            // Paired with the Deinitialize call in WindowClosed, so each opened dialog is
            // registered exactly once and then released.
            GeneralDialogFunctions.DialogZoomManager.Instance.Initialize(this);
        }

        #region Window_events

        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            GeneralDialogFunctions.DialogInitializeManager.Add(this);
        }

        private void WindowInitialized(object sender, EventArgs e)
        {
            // With no window owned yet, the main window becomes the owner. Otherwise the last
            // entry in OwnedWindows becomes the owner, so the dialog is parented to a dialog that
            // is already open.
            if (WinSkattMain.Instance.MainWindow.OwnedWindows.Count == 0)
            {
                this.Owner = WinSkattMain.Instance.MainWindow;
            }
            else
            {
                this.Owner = WinSkattMain.Instance.MainWindow.OwnedWindows[WinSkattMain.Instance.MainWindow.OwnedWindows.Count - 1];
            }
        }

        private void WindowClosed(object sender, EventArgs e)
        {

            // These are the same twelve boxes, in the same order, that SetupEvents wired, so every
            // attached handler is removed when the window closes.
            WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Text1);
            WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Text2);
            WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Text3);
            WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Text4);
            WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Text5);
            WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Text6);
            WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Text7);
            WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Text8);
            WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Text9);
            WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Text10);
            WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Text12);
            WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Text13);


            GeneralDialogFunctions.DialogZoomManager.Instance.Deinitialize(this);
        }

        #endregion

        #region Open
        public static void Open()
        {
            MedieLevSRU dialog = new MedieLevSRU();
            // Setup has to happen here because ShowDialog does not return until the window has
            // closed.
            dialog.Initialize();

            dialog.ShowDialog(); //visa dialogrutan

            dialog = null;
        }
        #endregion

        #region Initielize
        private void Initialize()
        {
            // Events are attached before PreProcessDialog assigns the stored values to the boxes.
            SetupEvents();

            PreProcessDialog();
        }

        private void SetupEvents()
        {
            WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Text1);
            WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Text2);
            WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Text3);
            WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Text4);
            WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Text5);
            WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Text6);
            WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Text7);
            WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Text8);
            WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Text9);
            WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Text10);
            WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Text12);
            WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Text13);

        }
        #endregion

        #region GetSetRegValues
        /// <summary>
        /// Repoints the shared reg object at subkey on every call, then reads the value a second
        /// time if it exists. A missing value becomes "", so no textbox is ever given null.
        /// </summary>
        private string GetRegValue(ModifyRegistry reg, string subkey, string key)
        {
            reg.SubKey = subkey;
            if (reg.Read(key) == null)
                return "";
            return reg.Read(key);
        }
        /// <summary>
        /// Like GetRegValue, this changes reg.SubKey as a side effect, so the caller must not rely
        /// on its earlier value.
        /// </summary>
        private void SetRegValue(ModifyRegistry reg, string subkey, string key, string value)
        {
            reg.SubKey = subkey;
            reg.Write(key, value);
        }
        #endregion

        #region Dialog events
        private void PreProcessDialog()
        {
            ModifyRegistry reg = new ModifyRegistry();
            reg.BaseRegistryKey = Microsoft.Win32.Registry.CurrentUser;

            // Each field has its own subkey, and the value name is read from inside that subkey.
            this.Text1.Text = GetRegValue(reg, @"Software\BL\BL Skatt\BL Skatt besk 2013\basuppgifterSRU\organisationsnummer", "organisationsnummer");
            this.Text2.Text = GetRegValue(reg, @"Software\BL\BL Skatt\BL Skatt besk 2013\basuppgifterSRU\foretag", "foretag");
            this.Text3.Text = GetRegValue(reg, @"Software\BL\BL Skatt\BL Skatt besk 2013\basuppgifterSRU\gatuadress", "gata");
            this.Text4.Text = GetRegValue(reg, @"Software\BL\BL Skatt\BL Skatt besk 2013\basuppgifterSRU\postnummer", "postnr");
            this.Text5.Text = GetRegValue(reg, @"Software\BL\BL Skatt\BL Skatt besk 2013\basuppgifterSRU\postort", "ort");
            this.Text6.Text = GetRegValue(reg, @"Software\BL\BL Skatt\BL Skatt besk 2013\basuppgifterSRU\avdelning", "avdelning");
            this.Text7.Text = GetRegValue(reg, @"Software\BL\BL Skatt\BL Skatt besk 2013\basuppgifterSRU\namn", "namn");
            this.Text8.Text = GetRegValue(reg, @"Software\BL\BL Skatt\BL Skatt besk 2013\basuppgifterSRU\email", "epost");
            this.Text9.Text = GetRegValue(reg, @"Software\BL\BL Skatt\BL Skatt besk 2013\basuppgifterSRU\telefon", "telefon");
            this.Text10.Text = GetRegValue(reg, @"Software\BL\BL Skatt\BL Skatt besk 2013\basuppgifterSRU\fax", "fax");
            this.Text12.Text = GetRegValue(reg, @"Software\BL\BL Skatt\BL Skatt besk 2013\basuppgifterSRU\bibliotekEtjanst", "bibliotekEtjanst");
            // The empty name reads the default, unnamed value of that key, and PostProcessDialog
            // writes it back the same way.
            this.Text13.Text = GetRegValue(reg, @"Software\BL\winsystem\internet\skatteverketAdress", "");
        }
        /// <summary>
        /// Called only from Ok, so cancelling or closing the window through its frame discards
        /// every edit.
        /// </summary>
        private void PostProcessDialog()
        {
            ModifyRegistry reg = new ModifyRegistry();
            reg.BaseRegistryKey = Microsoft.Win32.Registry.CurrentUser;

            SetRegValue(reg, @"Software\BL\BL Skatt\BL Skatt besk 2013\basuppgifterSRU\organisationsnummer", "organisationsnummer", this.Text1.Text);
            SetRegValue(reg, @"Software\BL\BL Skatt\BL Skatt besk 2013\basuppgifterSRU\foretag", "foretag", this.Text2.Text);
            SetRegValue(reg, @"Software\BL\BL Skatt\BL Skatt besk 2013\basuppgifterSRU\gatuadress", "gata", this.Text3.Text);
            SetRegValue(reg, @"Software\BL\BL Skatt\BL Skatt besk 2013\basuppgifterSRU\postnummer", "postnr", this.Text4.Text);
            SetRegValue(reg, @"Software\BL\BL Skatt\BL Skatt besk 2013\basuppgifterSRU\postort", "ort", this.Text5.Text);
            SetRegValue(reg, @"Software\BL\BL Skatt\BL Skatt besk 2013\basuppgifterSRU\avdelning", "avdelning", this.Text6.Text);
            SetRegValue(reg, @"Software\BL\BL Skatt\BL Skatt besk 2013\basuppgifterSRU\namn", "namn", this.Text7.Text);
            SetRegValue(reg, @"Software\BL\BL Skatt\BL Skatt besk 2013\basuppgifterSRU\email", "epost", this.Text8.Text);
            SetRegValue(reg, @"Software\BL\BL Skatt\BL Skatt besk 2013\basuppgifterSRU\telefon", "telefon", this.Text9.Text);
            SetRegValue(reg, @"Software\BL\BL Skatt\BL Skatt besk 2013\basuppgifterSRU\fax", "fax", this.Text10.Text);
            SetRegValue(reg, @"Software\BL\BL Skatt\BL Skatt besk 2013\basuppgifterSRU\bibliotekEtjanst", "bibliotekEtjanst", this.Text12.Text);
            SetRegValue(reg, @"Software\BL\winsystem\internet\skatteverketAdress", "", this.Text13.Text);
        }
        /// <summary>
        /// Return moves focus to the next control, and Up and Down move backward and forward
        /// through LayoutRoot's children. Setting Handled keeps the box from also acting on the
        /// key, while all other keys pass through unchanged.
        /// </summary>
        private void TextBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            TextBox box = sender as TextBox;

            if (box == null)
                return;

            switch (e.Key)
            {
                case System.Windows.Input.Key.Return:
                    GeneralDialogFunctions.FocusNextCtrl(LayoutRoot.Children);
                    e.Handled = true;
                    break;
                case System.Windows.Input.Key.Up:
                    GeneralDialogFunctions.FocusNextCtrl_Limited(LayoutRoot.Children, System.Windows.Input.FocusNavigationDirection.Previous);
                    e.Handled = true;
                    break;
                case System.Windows.Input.Key.Down:
                    GeneralDialogFunctions.FocusNextCtrl_Limited(LayoutRoot.Children);
                    e.Handled = true;
                    break;
            }
        }
        /// <summary>
        /// The lookup runs before reformatting and uses the code with its spaces removed. For
        /// example, "12345" is looked up as "12345" and then shown as "123 45". Entering "123 45"
        /// is looked up as "12345" but is left alone, because its length is 6. An empty box leaves
        /// Text5 unchanged.
        /// </summary>
        private void Text4_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox textbox = sender as TextBox;
            string foldername = WinSkattMain.Instance.ApplicationPath;
            // The lookup table is expected in the Resources\Other folder under the application
            // path.
            foldername += @"\Resources\Other\postnr.xls";
            if (textbox.Text.Length != 0)
                Text5.Text = Date.GetPostAdress(textbox.Text.Replace(" ", ""), foldername);

            // Only an unspaced five-character code gets a space inserted after its third
            // character, so running this again does not add a second space.
            if (textbox.Text.Length == 5 && textbox.Text.IndexOf(' ') < 0)
                textbox.Text = textbox.Text.Insert(3, " ");
        }
        #endregion

        #region Click_events

        private void btn_mapp_etjanst_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog fbd = new System.Windows.Forms.FolderBrowserDialog();
            // The browser starts at the current path, and cancelling leaves Text12 as it was.
            fbd.SelectedPath = Text12.Text;

            if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Text12.Text = fbd.SelectedPath;
            }
        }

        /// <summary>
        /// Overwrites the address and contact fields from one shared general-info key, using a
        /// different value name for each field. Text1, Text6, Text12 and Text13 are kept. Assigning
        /// Text4 here does not trigger Text4_LostFocus, so Text5 keeps the stored town rather than
        /// a looked-up one.
        /// </summary>
        private void btn_anvinfo_Click(object sender, RoutedEventArgs e)
        {
            ModifyRegistry reg = new ModifyRegistry();
            reg.BaseRegistryKey = Microsoft.Win32.Registry.CurrentUser;
            this.Text2.Text = GetRegValue(reg, @"Software\BL\BL Skatt\BL Skatt besk 2013\anvandarinfogenerell", "foretagsnamn");
            this.Text3.Text = GetRegValue(reg, @"Software\BL\BL Skatt\BL Skatt besk 2013\anvandarinfogenerell", "adress");
            this.Text4.Text = GetRegValue(reg, @"Software\BL\BL Skatt\BL Skatt besk 2013\anvandarinfogenerell", "postnr");
            this.Text5.Text = GetRegValue(reg, @"Software\BL\BL Skatt\BL Skatt besk 2013\anvandarinfogenerell", "ort");
            this.Text7.Text = GetRegValue(reg, @"Software\BL\BL Skatt\BL Skatt besk 2013\anvandarinfogenerell","namn");
            this.Text8.Text = GetRegValue(reg, @"Software\BL\BL Skatt\BL Skatt besk 2013\anvandarinfogenerell","epost");
            this.Text9.Text = GetRegValue(reg, @"Software\BL\BL Skatt\BL Skatt besk 2013\anvandarinfogenerell", "telefon");
            this.Text10.Text = GetRegValue(reg, @"Software\BL\BL Skatt\BL Skatt besk 2013\anvandarinfogenerell", "fax");
        }
        /// <summary>
        /// The fields are written before Close, while the textboxes still hold the user's edits.
        /// </summary>
        private void Ok(object sender, RoutedEventArgs e)
        {
            PostProcessDialog();
            Cancel = false;
            Close();
        }
        private void Avbryt(object sender, RoutedEventArgs e)
        {
            // Nothing is written, so the registry keeps the values that PreProcessDialog loaded.
            Cancel = true;
            Close();
        }
        #endregion
    }
}
