using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using CommonWinSkattFunctions;
using WinSkattMainClass;
using SkatteberakningMain;
using CoreCommonTypes;

namespace SkatteberakningDialogs
{
    /// <summary>
    /// Handles the Expansionsfond skatteberäkning
    /// </summary>
    public partial class Expansionsfond : Window
    {
        /// <summary>
        /// If the dialog was cancelled
        /// </summary>
        public static Boolean Cancel = false;
        /// <summary>
        /// Parsed value of the textbox when it got focus. TextBox_LostFocus compares against it to
        /// skip recalculating when nothing changed.
        /// </summary>
        private Double oldValue = 0;

        //Ändring beskkommun
        private Boolean enableControls = false;

        /// <summary>
        /// Holds the default starting values for the textboxes, used when cancelling the dialog
        /// </summary>
        private List<string> added = new List<string>();

        /// <summary>
        /// Whether the default starting values are to be stored on the next initialization
        /// </summary>
        private bool AddDefaultValues = true;

        /// <summary>
        /// Constructor, positions the dialog box
        /// </summary>
        /// <param name="tmpWindow">The parent window of the dialog box</param>
        public Expansionsfond(Window tmpWindow)
        {
            InitializeComponent();
            // Centres the dialog on its parent: 67.5 and 165.5 are half the 135 × 331 window size,
            // so a parent at Top 100 with height 600 gives Top 100 + 300 − 67.5 = 332.5.
            Top = tmpWindow.Top + (tmpWindow.ActualHeight / 2) - 67.5;
            Left = tmpWindow.Left + (tmpWindow.ActualWidth / 2) - 165.5;

            //Add the form (window) for the zoom feature.
            WinSkattDialogs.GeneralDialogFunctions.DialogZoomManager.Instance.Initialize(this);
        }

        /// <summary>
        /// Initializes the dialog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            WinSkattDialogs.GeneralDialogFunctions.DialogInitializeManager.Add(this);
        }

        /// <summary>
        /// Sets up the window owner
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WindowInitialized(object sender, EventArgs e)
        {
            // Owns the dialog by the most recently opened window of the calculation, so it stacks
            // above any dialog already open there. Falls back to the calculation window itself
            // when none is open.
            if (WinSkattMain.Instance.SkatteBerakning.OwnedWindows.Count == 0)
                Owner = WinSkattMain.Instance.SkatteBerakning;
            else
                Owner = WinSkattMain.Instance.SkatteBerakning.OwnedWindows[WinSkattMain.Instance.SkatteBerakning.OwnedWindows.Count - 1];
        }

        /// <summary>
        /// Handles the closing of the window, Sets up all events
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WindowClosed(object sender, EventArgs e)
        {
            //Clear form events
            WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Text1);
            // Cancel is read after the events are cleared. Restoring needs two snapshot entries in
            // added, which Initialize stores on its first call since the last close.
            WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Text2);

            //Restore dialog start values if cancelled
            if (Cancel)
            {
                //Restore values
                Text1.Text = added[0];
                Text2.Text = added[1];
                // The restored values are written back into the form and the calculation is summed
                // again, undoing edits already pushed on LostFocus.
                ProcessDialog((Int32)Skatteberakning.Instance.typeOfBerakning);
                //Sum
                Skatteberakning.Instance.SumCurrentBerakning(false);
            }
            // Resetting the flag makes the next Initialize take a fresh snapshot and attach the
            // textbox events again.
            added.Clear();
            AddDefaultValues = true;
            WinSkattDialogs.GeneralDialogFunctions.DialogZoomManager.Instance.Deinitialize(this);
        }

        /// <summary>
        /// Initializes the active skatteberäkning
        /// </summary>
        /// <param name="typeOfBerakning">Sets the active skatteberäkning</param>
        public void Initialize(Int32 typeOfBerakning, bool setupControls)
        {
            // Events are attached only on the first Initialize after a close, so repeated
            // Initialize calls do not attach them twice.
            if (AddDefaultValues)
            {
                SetupEvents();
            }
            enableControls = setupControls;
            
            // Only types 1 and 2 load data. For any other type the textboxes keep their current
            // text, and that text is still snapshotted.
            switch (typeOfBerakning)
            {
                //Öppna Expansionsfond 2010
                case 1:
                    //Set data
                    //931010024 - [MKoder],[TaxValueTextBox2]
                    if (WinSkattMain.Instance.AnyForm.FormExist(931, 1))
                    {                
                        // Field ...023 maps to Text1 and ...022 to Text2. ProcessDialog must use
                        // the same mapping or values end up swapped.
                        Text1.Text = WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(931010023, 1));                        
                        Text2.Text = WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(931010022, 1));
                    }
                    break;
                //Öppna Expansionsfond 2011
                case 2:
                    //Set data
                    //933010024 - [MKoder],[TaxValueTextBox2]
                    if (WinSkattMain.Instance.AnyForm.FormExist(933, 1))
                    {
                        Text1.Text = WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(933010023, 1));
                        Text2.Text = WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(933010022, 1));
                    }
                    break;
                default:
                    break;
            }
            // The snapshot is taken after loading, so Cancel restores the values the dialog opened
            // with.
            if (AddDefaultValues)
            {
                //Set default values
                added.Add(Text1.Text);
                added.Add(Text2.Text);
                AddDefaultValues = false;
            }
            //Setup canvas
            SetupControls();
        }

        /// <summary>
        /// Processes the dialog that was opened
        /// </summary>
        /// <param name="typeOfBerakning">decides which dialog was opened</param>
        public void ProcessDialog(Int32 typeOfBerakning)
        {
            // Nothing is written if the form for the chosen year does not exist.
            switch (typeOfBerakning)
            {
                //Open Expansionsfond 2010
                case 1:
                    //Set data
                    //931010024 - [MKoder],[TaxValueTextBox2]
                    if (WinSkattMain.Instance.AnyForm.FormExist(931, 1))
                    {
                        WinSkattMain.Instance.AnyForm.SetField(931010023, FormatString.StringToDouble(Text1.Text));
                        WinSkattMain.Instance.AnyForm.SetField(931010022, FormatString.StringToDouble(Text2.Text));
                        break;
                    }
                    break;
                //Open Expansionsfond 2011
                case 2:
                    //Set data
                    //933010024 - [MKoder],[TaxValueTextBox2]
                    if (WinSkattMain.Instance.AnyForm.FormExist(933, 1))
                    {
                        WinSkattMain.Instance.AnyForm.SetField(933010023, FormatString.StringToDouble(Text1.Text));
                        WinSkattMain.Instance.AnyForm.SetField(933010022, FormatString.StringToDouble(Text2.Text));
                        break;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Setups the events
        /// </summary>
        private void SetupEvents()
        {
            WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Text1);
            WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Text2);
        }

        /// <summary>
        /// Setup controls
        /// </summary>
        private void SetupControls()
        {
            //Ändring beskkommun
            Text1.IsEnabled = enableControls;
            Text2.IsEnabled = enableControls;
            
            //Standardkommun
            if (enableControls)
                Text1.Focus();
            else
                Ok_Button.Focus();
        }

        /// <summary>
        /// Checks for key presses in the dialog, for focus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Return moves to the next control, and Up/Down use limited navigation. Handled stops
            // the textbox's own handling of these keys.
            TextBox focusedTextBox = sender as TextBox;
            if (focusedTextBox == null)
                return;
            switch (e.Key)
            {
                case Key.Return:
                    WinSkattDialogs.GeneralDialogFunctions.FocusNextCtrl(LayoutRoot.Children);
                    e.Handled = true;
                    break;
                case Key.Up:
                    WinSkattDialogs.GeneralDialogFunctions.FocusNextCtrl_Limited(LayoutRoot.Children, FocusNavigationDirection.Previous);
                    e.Handled = true;
                    break;
                case Key.Down:
                    WinSkattDialogs.GeneralDialogFunctions.FocusNextCtrl_Limited(LayoutRoot.Children);
                    e.Handled = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Runs the dialog processing when values are different
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox tmpBox = sender as TextBox;
            if (tmpBox == null)
                return;
            // Skips the write and re-sum when the parsed value equals the one captured on focus.
            if (oldValue == FormatString.StringToDouble(tmpBox.Text))
                return;
            ProcessDialog((Int32)Skatteberakning.Instance.typeOfBerakning);
            Skatteberakning.Instance.SumCurrentBerakning(false);
        }

        /// <summary>
        /// Gets the current textbox value
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            TextBox tmpBox = sender as TextBox;
            if (tmpBox == null)
                return;
            oldValue = FormatString.StringToDouble(tmpBox.Text);
        }

        /// <summary>
        /// Exits the dialog without updating data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Avbryt(object sender, RoutedEventArgs e)
        {
            // Cancel is static, so it is shared by all instances. It is set before Close so
            // WindowClosed can read it.
            Cancel = true;
            Close();
        }

        /// <summary>
        /// Exits the dialog and updates data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Ok(object sender, RoutedEventArgs e)
        {
            // Must be reset, because a static true left over from an earlier cancel would
            // otherwise trigger a restore.
            Cancel = false;
            Close();
        }
    }
}
