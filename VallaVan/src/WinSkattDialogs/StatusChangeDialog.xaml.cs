/*
 * A modal prompt asking whether to change the declaration's status and set today's date, in three
 * variants chosen by TypeOfStatus. Open creates the window and PreProcessDialog picks the title
 * and text lines from the variant and the static IsExit flag. Ok sets status "1" with a finish
 * date for Klar, or status "0" with a start date for the other two variants, in AppData and in the
 * database when a connection exists. It then reports the new status and marks the document as
 * changed. Both buttons save the "do not show again" checkbox as a "0" in a registry value chosen
 * per variant.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using static WinSkattDialogs.GeneralDialogFunctions;
using static WinSkatt.Guides.GeneralGuideFunctions;
using CoreUtilities;
using WinSkattInfo;
using WinSkattMainClass;
using CoreDataBase;

namespace WinSkattDialogs
{
    public partial class StatusChangeDialog : Window
    {
        /// <summary>
        /// Static result read by callers after Open; the constructor resets it to true and only Ok
        /// sets it to false.
        /// </summary>
        public static bool Cancel = true;
        /// <summary>
        /// Klar leads to status "1" and the statusKlar registry value; Oppna and Spara both lead to
        /// status "0" and differ only in prompt text and registry value name.
        /// </summary>
        public enum TypeOfStatus { Oppna, Klar, Spara };
        /// <summary>
        /// Static and not reset by this class; it changes the title and which registry value
        /// SetIfNotShowAgain writes for the Spara variant.
        /// </summary>
        public static bool IsExit = false;

        /// <summary>
        /// Set by PreProcessDialog and read by both PostProcessDialog and SetIfNotShowAgain.
        /// </summary>
        public StatusChangeDialog.TypeOfStatus status;
        public StatusChangeDialog() : base()
        {
            InitializeComponent();
            DialogZoomManager.Instance.Initialize(this);
            Cancel = true;
        }
        #region Form events.

        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
             DialogInitializeManager.Add(this);
        }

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
            DialogZoomManager.Instance.Deinitialize(this);
        }
        public static void Open(StatusChangeDialog.TypeOfStatus typeStatus)
        {
            StatusChangeDialog win = new StatusChangeDialog();
            win.Initialize(typeStatus);
            win.ShowDialog();
            win = null;
        }

        #endregion

        private void Initialize(StatusChangeDialog.TypeOfStatus typeStatus)
        {
            PreProcessDialog(typeStatus);
        }

        // Sets the control values to the global variables
        private void PreProcessDialog(StatusChangeDialog.TypeOfStatus typeStatus)
        {
            // The closing title is used when IsExit is set or the variant is Klar.
            this.Title = "Ändra status";
            if (IsExit || typeStatus == StatusChangeDialog.TypeOfStatus.Klar)
                this.Title = "Ändra status vid stängning";

            status = typeStatus;
            // These defaults serve Oppna and Spara, whose TextLine2 continues into TextLine3; Klar
            // replaces all three lines and clears TextLine3.
            TextLine1.Text = "Deklarationen är markerad med status 'Ej påbörjad' i basuppgifter.";
            TextLine3.Text = "dagens datum?";
            if (status == StatusChangeDialog.TypeOfStatus.Klar)
            {
                TextLine1.Text = "Deklarationen är markerad med status ’Påbörjad’ i basuppgifter.";
                TextLine2.Text = "Vill du ändra detta till ’Klar’ samt sätta dagens datum?";
                TextLine3.Text = "";
            }
            else if (status == StatusChangeDialog.TypeOfStatus.Oppna)
                TextLine2.Text = "Vill du ändra detta till ’Påbörjad’ när filen öppnas, samt sätta";
            else if (status == StatusChangeDialog.TypeOfStatus.Spara)
                TextLine2.Text = "Vill du ändra detta till 'Påbörjad' när filen sparas, samt sätta";

        }

        // Sets the global variables according to the control values
        private void PostProcessDialog()
        {
            // A non-null generic connection for the current database type is taken to mean the
            // database can be updated.
            bool dbOpen = false;
            if (DataBase.GetGenericConnection(DataBase.GetDataBaseType()) != null)
                dbOpen = true;
            // Registry stuff is written directly to registry here. NOTE! Must be done.
            ModifyRegistry reg = null;
            // The registry helper is fetched only when the checkbox is ticked; a null helper makes
            // every registry write below be skipped.
            if (doNotShowAgainCheckBox.IsChecked.Value)
            {
                reg = WinSkattMainClass.WinSkattMain.GetRegistry();
            }
            if (status == StatusChangeDialog.TypeOfStatus.Klar)
            {
                // Dates are today's date formatted with ToShortDateString, so the text follows the
                // current culture's short date pattern.
                WinSkattMainClass.WinSkattMain.Instance.AppData.Status = "1";
                ((WinSkattAppData)WinSkattMainClass.WinSkattMain.Instance.AppData).DatumFardig = System.DateTime.Today.Date.ToShortDateString();
                if (dbOpen)
                    WinSkattMainClass.WinSkattMain.Instance.UpdateDBStatus("1", System.DateTime.Today.Date.ToShortDateString());
                if (reg != null)
                    reg.Write("statusKlar", "0");
            }
            else if (status == StatusChangeDialog.TypeOfStatus.Oppna)
            {
                WinSkattMainClass.WinSkattMain.Instance.AppData.Status = "0";
                ((WinSkattAppData)WinSkattMainClass.WinSkattMain.Instance.AppData).DatumPoborjad = System.DateTime.Today.Date.ToShortDateString();
                if (dbOpen)
                    WinSkattMainClass.WinSkattMain.Instance.UpdateDBStatus("0", System.DateTime.Today.Date.ToShortDateString());
                if (reg != null)
                    reg.Write("statusOppna", "0");
            }
            else
            {
                WinSkattMainClass.WinSkattMain.Instance.AppData.Status = "0";
                ((WinSkattAppData)WinSkattMainClass.WinSkattMain.Instance.AppData).DatumPoborjad = System.DateTime.Today.Date.ToShortDateString();
                if (dbOpen)
                    WinSkattMainClass.WinSkattMain.Instance.UpdateDBStatus("0", System.DateTime.Today.Date.ToShortDateString());
                if (reg != null)
                    reg.Write("statusSpara", "0");
            }

            // Runs after any of the three branches so the rest of the application picks up the new
            // status.
            WinSkattMainClass.WinSkattMain.Instance.StatusInitialized(null, null);

            // Flags the document as changed so the new status and date are part of the next save.
            WinSkattMainClass.WinSkattMain.Instance.IsDirty = true;
        }

        /// <summary>
        /// Writes "0" to the value for the current variant when the checkbox is ticked; Spara while
        /// IsExit is set writes statusKlar instead of statusSpara. After Ok this repeats the write
        /// PostProcessDialog already made for Klar and Oppna.
        /// </summary>
        private void SetIfNotShowAgain()
        {
            ModifyRegistry reg = null;
            if (doNotShowAgainCheckBox.IsChecked.Value)
            {
                reg = WinSkattMainClass.WinSkattMain.GetRegistry();
            }

            if (reg == null)
                return;

            if (status == StatusChangeDialog.TypeOfStatus.Klar)
                reg.Write("statusKlar", "0");
            else if (status == StatusChangeDialog.TypeOfStatus.Oppna)
                reg.Write("statusOppna", "0");
            else if (IsExit)
                reg.Write("statusKlar", "0");
            else
                reg.Write("statusSpara", "0");
        }

        private void Ok(object sender, RoutedEventArgs e)
        {
            // Status is applied first, then the checkbox is stored, then Cancel is cleared before
            // closing.
            PostProcessDialog();
            SetIfNotShowAgain();
            StatusChangeDialog.Cancel = false;
            Close();
        }

        private void Avbryt(object sender, RoutedEventArgs e)
        {
            // Declining also stores a ticked checkbox, so the prompt is suppressed whichever
            // button closes it.
            SetIfNotShowAgain();
            StatusChangeDialog.Cancel = true;
            Close();
            
        }
    }

}
