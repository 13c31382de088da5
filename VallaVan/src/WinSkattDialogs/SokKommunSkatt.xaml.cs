/*
 * Modal dialog that collects three search texts (Kommun, Forsamling, LKFkod) and hands them back
 * through static fields. Open builds the window, Initialize fills the boxes from the values left
 * by the previous opening and presets the result to cancelled, and ShowDialog blocks until Ok or
 * Avbryt writes the outcome and closes. After Open returns, the caller reads Cancel, the three
 * strings and x.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using WinSkattMainClass;

namespace WinSkattDialogs
{

    public partial class SokKommunSkatt : Window
    {
        /// <summary>
        /// Static fields carry the dialog's result after Open returns and keep the last entered
        /// values between openings. Cancel is false only after OK.
        /// </summary>
        public static bool Cancel = false;
        public static String Kommun = "";
        public static String Forsamling = "";
        public static String LKFkod = "";
        /// <summary>
        /// After OK, x holds how many of the three fields were non-empty (0 to 3). It is 0 after
        /// Avbryt.
        /// </summary>
        public static int x = 0;

        #region Initialization and closing events

        public SokKommunSkatt()
        {
            InitializeComponent();

            // This registration is paired with Deinitialize in WindowClosed, so every opened
            // instance is released from the zoom manager when it closes.
            GeneralDialogFunctions.DialogZoomManager.Instance.Initialize(this);
        }

        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            GeneralDialogFunctions.DialogInitializeManager.Add(this);
        }

        private void WindowInitialized(object sender, EventArgs e)
        {
            // The owner is the main window when it owns no windows, otherwise its most recently
            // owned window, so the dialog stacks above any dialog already open.
            if (((Window)WinSkattMain.Instance.MainWindow).OwnedWindows.Count == 0)
                Owner = (Window)WinSkattMain.Instance.MainWindow;
            else
                Owner = ((Window)WinSkattMain.Instance.MainWindow).OwnedWindows[((Window)WinSkattMain.Instance.MainWindow).OwnedWindows.Count - 1];

        }

        private void WindowClosed(object sender, EventArgs e)
        {
            GeneralDialogFunctions.DialogZoomManager.Instance.Deinitialize(this);
        }
        #endregion

        #region GUI controls

        //----------------------------------------------------------------------------
        // OpenDialog
        //----------------------------------------------------------------------------
        public static void Open()
        {

            SokKommunSkatt dialog = new SokKommunSkatt();
            // Initialize must run before ShowDialog, because ShowDialog blocks until the window
            // closes and the static results are final once it returns.
            dialog.Initialize();
            dialog.ShowDialog();
            dialog = null;
        }


        //----------------------------------------------------------------------------
        // Initialize
        //----------------------------------------------------------------------------
        private void Initialize()
        {
            SokKommun.Focus();
            SokKommun.Text = Kommun;
            SokForsamling.Text = Forsamling;
            SokLKFkod.Text = LKFkod;

                     
            // Resetting x means Ok counts from zero on each opening. Presetting Cancel to true
            // makes a close through the title bar report as cancelled while leaving the remembered
            // strings untouched.
            x = 0;
            Cancel = true;
        }

        //----------------------------------------------------------------------------
        // TextBox_KeyDown
        //----------------------------------------------------------------------------
        private void TextBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox == null)
                return;

            switch (e.Key)
            {
                case Key.Enter:
                    {
                        //focus next control
                        GeneralDialogFunctions.FocusNextCtrl(LayoutRoot.Children);
                        // Marking the key handled stops the Enter press from being routed further
                        // once focus has moved.
                        e.Handled = true;
                    }
                    break;

                case Key.Up:
                    {
                        //focus previous control in same group
                        GeneralDialogFunctions.FocusNextCtrl_Limited(LayoutRoot.Children, FocusNavigationDirection.Previous);
                        e.Handled = true;
                    }
                    break;

                case Key.Down:
                    {
                        //focus next control in same group
                        GeneralDialogFunctions.FocusNextCtrl_Limited(LayoutRoot.Children);
                        e.Handled = true;
                    }
                    break;

                // Right is not marked handled, so the TextBox keeps its normal caret movement.
                case Key.Right:
                    {
                    }
                    break;

            }
        }
        #endregion

        #region User interaction events

        //----------------------------------------------------------------------------
        // User clicked Ok button.
        //----------------------------------------------------------------------------
        private void Ok(object sender, RoutedEventArgs e)
        {

            Kommun = SokKommun.Text;
            Forsamling = SokForsamling.Text;
            LKFkod = SokLKFkod.Text;
            // For example, Kommun "Lund" with the other two boxes empty gives x = 1.
            if(Kommun.Length != 0)
            x++;

            if(Forsamling.Length != 0)
            x++;

            if(LKFkod.Length != 0)
            x++;

            // This is the only place Cancel becomes false, and it is set before Close so the
            // caller of Open sees it.
            Cancel = false;

            Close();
        }

        //----------------------------------------------------------------------------
        // User clicked Cancel button.
        //----------------------------------------------------------------------------
        private void Avbryt(object sender, RoutedEventArgs e)
        {
            // Unlike a title-bar close, Avbryt also clears the remembered strings, so the next
            // Open starts with empty boxes.
            x = 0;
            Kommun = "";
            Forsamling = "";
            LKFkod = "";
            Cancel = true;
            Close();
        }

        #endregion
    }
}
