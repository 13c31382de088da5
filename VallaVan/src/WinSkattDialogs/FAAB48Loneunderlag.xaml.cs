/*
 * A modal WPF dialog that shows numbered stored fields for a chosen calendar year, computes
 * derived amounts from them, and writes the user's edits back to the store. Open sets the static
 * KalenderAr and Mult, builds the window, wires the text boxes and fills every control through
 * PreProcessDialog before ShowDialog blocks. Each edit or checkbox click runs one cycle:
 * PostProcessDialog writes the controls to the store, WinSkattFaab.Sum recalculates, and
 * PreProcessDialog reloads and recomputes the display. Field loading and computation happen for
 * one hard-coded year only; for any other year only the title and headings are filled. The static
 * Cancel flag tells the caller how the dialog was closed.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CoreCommonTypes;

namespace WinSkattDialogs
{
    public partial class FAAB48Loneunderlag : Window
    {
        /// <summary>
        /// Static, so the caller can read it after Open returns. Ok sets it to false and Avbryt
        /// sets it to true. Closing the window any other way leaves the value from the previous
        /// use.
        /// </summary>
        public static Boolean Cancel = false;

        /// <summary>
        /// Static state that Open sets before Initialize runs, so it must be in place before any
        /// field access. KalenderAr chooses which year's fields are processed, and Mult is passed
        /// as the second argument to every GetField, SetField, GetXField and IsXSet call.
        /// </summary>
        public static Int32 KalenderAr;
        public static Int64 Mult;

        public FAAB48Loneunderlag()
        {
            InitializeComponent();
            // Paired with the Deinitialize call in WindowClosed.
            GeneralDialogFunctions.DialogZoomManager.Instance.Initialize(this);
        }

        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            // Utför eftersläpande uppgifter i GUI-tråden.
            GeneralDialogFunctions.DialogInitializeManager.Add(this);
        }

        /// <summary>
        /// If the main window owns no windows, it becomes the owner. Otherwise the dialog is owned
        /// by the last window in its OwnedWindows collection, so it sits on top of the most
        /// recently opened owned window.
        /// </summary>
        private void WindowInitialized(object sender, EventArgs e)
        {
            if (((System.Windows.Window)WinSkattMainClass.WinSkattMain.Instance.MainWindow).OwnedWindows.Count == 0)
                this.Owner = (System.Windows.Window)WinSkattMainClass.WinSkattMain.Instance.MainWindow;
            else
                this.Owner = ((System.Windows.Window)WinSkattMainClass.WinSkattMain.Instance.MainWindow).OwnedWindows[((System.Windows.Window)WinSkattMainClass.WinSkattMain.Instance.MainWindow).OwnedWindows.Count - 1];
        }

        private void WindowClosed(object sender, EventArgs e)
        {
            // Reverses SetupEvents for the same twenty boxes. When a box is added to or removed
            // from one list, the other list must change too.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Text7);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Text1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Text12);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Text13);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Text11);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Text9);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Text8);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Text14);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Text2);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Text15);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Text16);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Text17);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Text18);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Text20);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Text21);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Text22);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Text23);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Text25);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Text39);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Text70);
            GeneralDialogFunctions.DialogZoomManager.Instance.Deinitialize(this);
        }

        /// <summary>
        /// The order matters: construct first, then set the statics, then call Initialize, which
        /// reads both statics. If neither GuideFaab nor ActiveForetagFAAB is set, Mult keeps its
        /// value from the previous Open, or 0 on first use.
        /// </summary>
        public static void Open(Int32 kalenderAr)
        {
            FAAB48Loneunderlag d = new FAAB48Loneunderlag();
            KalenderAr = kalenderAr;
            
            if (WinSkattMainClass.WinSkattMain.Instance.GuideFaab != null)
                Mult = WinSkattMainClass.WinSkattMain.Instance.GuideFaab.ftgMultNo;
            else if (WinSkattMainClass.WinSkattMain.Instance.ActiveForetagFAAB != null)
                Mult = WinSkattMainClass.WinSkattMain.Instance.ActiveForetagFAAB.MultNo;
            
            d.Initialize();
            d.ShowDialog();
            d = null;
        }

        private void Initialize()
        {
            this.SetupEvents();
            this.PreProcessDialog();
        }

        private void SetupEvents()
        {
            // Registers the shared handlers on twenty boxes. Text40, Text71 and Value_2 are filled
            // only by code and are not registered.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Text7);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Text1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Text12);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Text13);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Text11);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Text9);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Text8);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Text14);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Text2);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Text15);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Text16);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Text17);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Text18);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Text20);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Text21);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Text22);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Text23);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Text25);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Text39);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Text70);
        }

        /// <summary>
        /// The overloads pick their direction from argument order: a control followed by a field
        /// number loads a stored value for display. A stored 0 shows as empty, and any other value
        /// gets thousand separators; the store is read twice.
        /// </summary>
        private void setField(TextBlock tb, Int64 field)
        {
            tb.Text = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(field, Mult).ToString() == "0" ? "" : FormatString.ThousandSeparator(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(field, Mult).ToString());
        }

        private void setField(TextBox tb, Int64 field)
        {
            tb.Text = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(field, Mult).ToString() == "0" ? "" : FormatString.ThousandSeparator(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(field, Mult).ToString());
        }

        private void setXField(TextBox tb, Int64 field)
        {
            // X fields hold text. A stored "0" shows as empty, and any other text is shown
            // unchanged.
            tb.Text = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(field, Mult) == "0" ? "" : WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(field, Mult);
        }

        private void setField(TextBox tb, TextBox tb2)
        {
            // Copies one box's text into another without touching the store.
            tb.Text = tb2.Text;
        }

        private void setField(Int64 field, TextBox tb)
        {
            // The write direction. An empty box is stored as "0"; otherwise the box's text is
            // passed as it stands.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(field, tb.Text == "" ? "0" : tb.Text, Mult);
        }

        /// <summary>
        /// Parses a box's text as a Double. An empty or unparsable text gives 0, because TryParse
        /// sets the out value to 0 on failure. For example, "" gives 0 and "abc" gives 0.
        /// </summary>
        private Double getField(TextBox tb)
        {
            Double d = 0;
            Double.TryParse(tb.Text, out d);
            return tb.Text == "" ? 0 : d;
        }

        private Double getField(TextBlock tb)
        {
            Double d = 0;
            Double.TryParse(tb.Text, out d);
            return tb.Text == "" ? 0 : d;
        }

        /// <summary>
        /// Reads the stored value directly, with no control involved. It is used for fields that
        /// have no box in this dialog.
        /// </summary>
        private Double getField(Int64 field)
        {
            return WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(field, Mult);
        }

        /// <summary>
        /// Rebuilds the whole display from the store. It runs at open and after every edit cycle,
        /// so any text not yet written by PostProcessDialog is overwritten.
        /// </summary>
        private void PreProcessDialog()
        {
            this.Title = "Löneunderlagsregel, löner under kalenderåret " + KalenderAr.ToString();
            this.tbRub1.Text = "För andelar ägda under hela "+KalenderAr.ToString();
            this.tbRub2.Text = "Kontant ersättning till samtliga anställda i företaget under " + KalenderAr.ToString();
            this.tbRub3.Text = "Ägda andelar under hela " + KalenderAr.ToString();
            this.tbRub4.Text = "Aktieägarens lönebaserade utrymme för andelar ägda under hela " + KalenderAr.ToString() + ":";
            this.tbRub5.Text = "Din eller närståendes kontanta ersättning från företaget och dessa dotterbolag " + KalenderAr.ToString();
            this.btnRub1.Content = "Aktieägarens lönebaserade utrymme för andelar förvärvade under " + KalenderAr.ToString();
   
            // The simulation button stays visible only for the one year the code handles.
            if (KalenderAr != 2013)
                this.btnSimulering.Visibility = Visibility.Collapsed;

            // Beräkning för inkomstår 2013
            if (KalenderAr == 2013)
            {
                // Cb1 and Cb2 are checked when their numeric fields equal 1. Cb3 and Cb4 follow X
                // flags.
                Cb1.IsChecked = getField(774100150) == 1; //Ägande hela perioden
                Cb2.IsChecked = getField(774100151) == 1; 
                Cb3.IsChecked = WinSkattMainClass.WinSkattMain.Instance.AnyForm.IsXSet(774100003, Mult);
                Cb4.IsChecked = WinSkattMainClass.WinSkattMain.Instance.AnyForm.IsXSet(774100004, Mult);
                this.setXField(Text7, 774100152); // Ägande under året
                this.setField(Text15, 774100053);    // Ersättning till anställda och styrelse
                this.setField(Text16, 774100009);    // Bruttolöner och styrelsearvoden
                this.setField(Text17, 774100010);    // Kostnadsersättningar
                this.setField(Text8, 774100039);     // Din och närståendes ateständes lönebaserade utrymme
                this.setField(Text1, 774100001);     // Arbetsvederlag ersättning - avsnitt 4A.1.1
                this.setField(Text12, 774100007);    // Andel löner
                // Text13 is the sum of Text1 and Text12, computed here and not stored by
                // PostProcessDialog. For example, 200000 + 50000 gives 250000, shown with
                // separators; a zero sum shows as empty.
                Double x = getField(Text1) + getField(Text12);
                this.Text13.Text = (x == 0) ? "" : FormatString.ThousandSeparator(x.ToString());
                Double lonebaseratUtrymmeVinst = getField(Text13);
                // Value_1 shows a fixed constant that nothing else in this class reads.
                this.Value_1.Text = (339600L).ToString();
                this.Value_5.Text = Text13.Text;
                this.setField(Text9, 774100040);     // Aktiekapital
                this.setField(Text11, 774100041);     // Overkursfond
                // Text8's border changes only while Text13 is positive. It turns orange red when
                // Text8 is below the smaller of Text9 and Text11, and light green otherwise. When
                // Text13 is not positive, the border keeps its previous colour.
                if (lonebaseratUtrymmeVinst > 0)
                {
                    if (getField(Text8) < CTMath.MinValue(getField(Text9), getField(Text11)))
                        Text8.BorderBrush = Brushes.OrangeRed;
                    else
                        Text8.BorderBrush = Brushes.LightGreen;
                }
                this.setField(Text14, Text1); // Kontant ersättning till dig eller närstående
                this.setField(Text16, 774100009);    // Lönesumma
                this.setField(Text17, 774100010);    // Kostnadsersättningar
                this.setField(Text18, 774100011);    // Avdrag beskatt. förmån
                this.setField(Text2, 774100002);     // Vederlag ersättning - avsnitt 4A.1.2
                Double ersPercent = 50;
                this.setField(Value_2, 774100054);   // Löner från företag
                // Text25 is ersPercent of the value loaded into Value_2, rounded to whole units.
                // For example, 300000 × 0.5 gives 150000. Text20 then mirrors Text25.
                x = CTMath.RoundDecimals(0, getField(Value_2) * (ersPercent / 100));
                this.Text25.Text = (x == 0) ? "" : FormatString.ThousandSeparator(x.ToString());
                this.setField(Text20, Text25); //Textbox för textdialog
                this.setField(Text21, 774100015);    // Tid
                this.setField(Text22, 774100016);    // Antal aktier hela året
                this.setField(Text23, 774100017);    // Löne´baserat utrymme

                // Text23 is recomputed only when Cb3 is checked and Text22 is nonzero, which
                // guards the division. It also needs either Text8 at or above min(Text9, Text11)
                // or Cb1 checked. For example, 100000 × (6 / 12) gives 50000. Otherwise Text23
                // keeps the value loaded from its field.
                if (Cb3.IsChecked == true && getField(Text22) != 0)
                {
                    if (getField(Text8) >= CTMath.MinValue(getField(Text9), getField(Text11)) || Cb1.IsChecked == true)
                    {
                        x = CTMath.RoundDecimals(0, getField(Text20) * (getField(Text21) / getField(Text22)));
                        this.Text23.Text = (x == 0) ? "" : FormatString.ThousandSeparator(x.ToString());
                    }
                }

                //----------- Start kolumn 3 ----------
                Text40.Text = "";
                // Uses the same conditions as Text23, but the three inputs are stored fields with
                // no boxes, and the divisor is guarded. Text40 is cleared first, so it becomes
                // empty when the conditions fail.
                if (Cb3.IsChecked == true && getField(774100137) != 0)
                {
                    if (getField(Text8) >= CTMath.MinValue(getField(Text9), getField(Text11)) || Cb1.IsChecked == true)
                    {
                        x = CTMath.RoundDecimals(0, getField(774100135) * (getField(774100136) / getField(774100137)));
                        this.Text40.Text = (x == 0) ? "" : FormatString.ThousandSeparator(x.ToString());
                    }
                }
                // The result is stored at once, during display, not only on Ok.
                setField(774100138, Text40);

                // --- 4A.1.5 ---
                setField(Text70, 774100070);
                // Cb4 controls whether Text70 can be edited. When Cb4 is unchecked, Text70 is
                // disabled and overwritten with field 774100039, the same value Text8 shows,
                // replacing what was just loaded from 774100070.
                if (Cb4.IsChecked == true) 
                {
                    Text70.IsEnabled = true;
                } else {
                    Text70.IsEnabled = false;
                    setField(Text70, 774100039);
                }
                // Text71 is Text70 times 50, rounded to whole units. For example, 2000 gives
                // 100000.
                x = CTMath.RoundDecimals(0, getField(Text70) * 50);
                this.Text71.Text = (x == 0) ? "" : FormatString.ThousandSeparator(x.ToString());

                //Loeneunderlagsregeln - sista delen Sammanstaellning
                Double loeneunderlagSa = CTMath.MinValue(getField(774100019) + getField(Text40), getField(Text71));
                // Text39 takes the smaller of (field 774100019 + Text40) and Text71. For example,
                // 80000 + 20000 = 100000 against 90000 gives 90000. With Cb3 unchecked it shows a
                // literal "0", which is not blanked the way other zeros are.
                if (Cb3.IsChecked == true)
                {
                    this.Text39.Text = (loeneunderlagSa == 0) ? "" : FormatString.ThousandSeparator(loeneunderlagSa.ToString());
                } else {
                    this.Text39.Text = "0";
                }
            }
        }

        /// <summary>
        /// Writes the editable controls and checkbox states back to the store, for the handled year
        /// only. Text13, Text20, Text39 and Text71 are display-only and are not written. Text40 is
        /// stored by PreProcessDialog.
        /// </summary>
        private void PostProcessDialog()
        {
            if (KalenderAr == 2013)
            {
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(774100150, Cb1.IsChecked.Value ? 1 : 0, Mult);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(774100151, Cb2.IsChecked.Value ? 1 : 0, Mult);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(774100003, Cb3.IsChecked.Value ? "X" : "", Mult);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(774100004, Cb4.IsChecked.Value ? "X" : "", Mult);
                this.setField(774100152, Text7); // Ägande under året
                this.setField(774100001, Text1);     // Arbetsvederlag ersättning - avsnitt 4A.1.1
                this.setField(774100002, Text2);     // Vederlag ersättning - avsnitt 4A.1.2
                this.setField(774100039, Text8);     // Din och närståendes ateständes lönebaserade utrymme
                this.setField(774100040, Text9);     // Aktiekapital
                this.setField(774100041, Text11);     // Overkursfond
                this.setField(774100007, Text12);    // Andel löner
                this.setField(774100009, Text16);    // Bruttolöner och styrelsearvoden
                this.setField(774100010, Text17);    // Kostnadsersättningar
                this.setField(774100011, Text18);    // Avdrag beskatt. förmån
                this.setField(774100014, Text25);   // Löner från företag
                this.setField(774100015, Text21);    // Tid
                this.setField(774100016, Text22);    // Antal aktier hela året
                this.setField(774100017, Text23);    // Löne´baserat utrymme
                this.setField(774100053, Text15);    // Ersättning till anställda och styrelse
                this.setField(774100070, Text70);    // 4A.1.5
            }
        }


        /// <summary>
        /// Writing, then summing, then reloading must stay in this order: Sum needs the new values
        /// in the store, and the reload shows Sum's results. The tb argument is not used.
        /// </summary>
        private void ProcessField(TextBox tb)
        {
            this.PostProcessDialog();
            WinSkattFaab.WinSkattFaab.Sum();
            this.PreProcessDialog();
        }

        /// <summary>
        /// Ignores senders that are not text boxes. After the refresh, a non-empty box gets its
        /// caret at the start with nothing selected. A NullReferenceException from that step marks
        /// the event as handled.
        /// </summary>
        private void ProcessDialog(object sender, RoutedEventArgs e)
        {
            TextBox tb = sender as TextBox;

            if (tb == null)
                return;

            ProcessField(tb);

            if (tb.Text != "")
            {
                try
                {
                    tb.Select(0, 0);
                }
                catch (NullReferenceException)
                {
                    e.Handled = true;
                }
            }
        }

        private void TextBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            TextBox tb = sender as TextBox;

            if (tb == null)
                return;

            // Return moves to the next control, and Up and Down move within LayoutRoot's children.
            // Marking these keys handled stops the box from processing them too. All other keys
            // pass through.
            switch (e.Key)
            {
                case System.Windows.Input.Key.Return:
                    GeneralDialogFunctions.FocusNextCtrl(this.LayoutRoot.Children);
                    e.Handled = true;
                    break;
                case System.Windows.Input.Key.Up:
                    GeneralDialogFunctions.FocusNextCtrl_Limited(this.LayoutRoot.Children, System.Windows.Input.FocusNavigationDirection.Previous);
                    e.Handled = true;
                    break;
                case System.Windows.Input.Key.Down:
                    GeneralDialogFunctions.FocusNextCtrl_Limited(this.LayoutRoot.Children);
                    e.Handled = true;
                    break;
            }
        }

        private void Ok(object sender, RoutedEventArgs e)
        {
            // Stores the controls before closing. Sum is not called here.
            this.PostProcessDialog();
 			Cancel = false;
            this.Close();
        }

        private void Avbryt(object sender, RoutedEventArgs e)
        {
			// Closes without writing. Values already pushed by an edit cycle or a checkbox click
			// stay in the store.
			Cancel = true;
            this.Close();
        }

        private void ShowSimulering(object sender, RoutedEventArgs e)
        {
            // After the simulation dialog closes, the display is reloaded only if that dialog
            // reports that simulated values were used.
            FAAB48Simulering.Open(KalenderAr);
            if (FAAB48Simulering.UseSimulated)
                PreProcessDialog();
        }

        private void ShowAktieLone(object sender, RoutedEventArgs e)
        {
            // Unless the other dialog was cancelled, only the Text40, Text70, Text71 and Text39
            // steps of PreProcessDialog are repeated, not a full reload. Changes to those steps
            // must be made in both places.
            FAAB48ALoneunderlag.Open(KalenderAr);
            if (!FAAB48ALoneunderlag.Cancel)
            {
                if (KalenderAr == 2013)
                {
                    Double x = 0;
                    Text40.Text = "";
                    if (Cb3.IsChecked == true && getField(774100137) != 0)
                    {
                        if (getField(Text8) >= CTMath.MinValue(getField(Text9), getField(Text11)) || Cb1.IsChecked == true)
                        {
                            x = CTMath.RoundDecimals(0, getField(774100135) * (getField(774100136) / getField(774100137)));
                            this.Text40.Text = (x == 0) ? "" : FormatString.ThousandSeparator(x.ToString());
                        }
                    }
                    setField(774100138, Text40);

                    // --- 4A.1.5 ---
                    setField(Text70, 774100070);
                    if (Cb4.IsChecked == true)
                    {
                        Text70.IsEnabled = true;
                    }
                    else
                    {
                        Text70.IsEnabled = false;
                        setField(Text70, 774100039);
                    }
                    x = CTMath.RoundDecimals(0, getField(Text70) * 50);
                    this.Text71.Text = (x == 0) ? "" : FormatString.ThousandSeparator(x.ToString());

                    //Loeneunderlagsregeln - sista delen Sammanstaellning
                    Double loeneunderlagSa = CTMath.MinValue(getField(774100019) + getField(Text40), getField(Text71));
                    if (Cb3.IsChecked == true)
                    {
                        this.Text39.Text = (loeneunderlagSa == 0) ? "" : FormatString.ThousandSeparator(loeneunderlagSa.ToString());
                    }
                    else
                    {
                        this.Text39.Text = "0";
                    } 
                }
            }
        }

        private void Cb_Click(object sender, RoutedEventArgs e)
        {

            CheckBox cb = sender as CheckBox;
            // Cb1 and Cb2 exclude each other: checking one unchecks the other, though both can end
            // up unchecked. The same write, Sum and reload cycle as ProcessField then follows.
            if (cb.Name == "Cb1")
            {
                if (Cb1.IsChecked == true) Cb2.IsChecked = false;
            }
            else if (cb.Name == "Cb2")
            {
                if (Cb2.IsChecked == true) Cb1.IsChecked = false;
            }
            PostProcessDialog();
            WinSkattFaab.WinSkattFaab.Sum();
            PreProcessDialog();
        }
       
    }
}
