/*
 * Handles the auto/manual radio buttons, the tax transfer dialogs, the appendix-form button and
 * printing for a window that shows one of eight calculation kinds, chosen by typeOfBerakning. Each
 * handler branches on typeOfBerakning or on the button name and maps it to fixed constants: a form
 * number, a field id, a GetValuesFromForms index and a Sum code string. The eight branches
 * therefore differ only in those constants. The radio buttons store the manual flag through
 * WinSkattMain.Instance.AnyForm, and the transfer dialogs end in SumCurrentBerakning when not
 * cancelled. A registry value is written by Forhandsgranska_Click and read by Print_Clicked to
 * choose between preview and direct print.
 */
using System.Windows;
using System.Windows.Controls;
using System;
using System.Collections.Generic;
using System.Printing;
using CoreConversionManager;
using CoreFileSerializer;
using CorePrintEngine;
using CoreUtilities;
using SkatteberakningDialogs;
using WinSkattDialogs;
using CoreCommonTypes;
using WinSkattMainClass;

namespace SkatteberakningMain
{
    /// <summary>
    /// Interaction logic for Skatteberakning.xaml
    /// </summary>


    public partial class Skatteberakning : Window
    {

        #region Forms


        /// <summary>
        /// Works only when the sender is a RadioButton; any other sender returns at once and leaves
        /// e unhandled. Within the current kind, the sender's Name is compared with that kind's
        /// Auto and Manuellt buttons. A radio button that matches neither does nothing except mark
        /// the event handled. Only a button that is now checked acts, so an unchecked sender
        /// changes nothing.
        /// </summary>
        private void RadionButton_Clicked(object sender, RoutedEventArgs e)
        {
            RadioButton _radioButton = sender as RadioButton;
            if (_radioButton == null)
            {
                return;
            }
            switch (typeOfBerakning)
            {
                case TypeOfBerakning.Aktiebolag:
                    {
                        // Auto path, in order: hide the transfer control, re-read the form values
                        // with index 3, store the flag, then recalculate with Sum("BS", 2). The
                        // stored flag comes from the manual button's current IsChecked, not from
                        // the auto button. It is 1 only while Aktiebolag_Manuellt is still checked
                        // and 0 otherwise, including when IsChecked is null.
                        if (_radioButton.Name == Aktiebolag_Auto.Name)
                        {
                            if (_radioButton.IsChecked == true)
                            {
                                Aktiebolag_Transfer.Visibility = Visibility.Hidden;

                                WinSkattMain.Instance.AnyForm.GetValuesFromForms(3);

                                // SetField runs only when FormExist(905, 1) is true. When the form
                                // is missing, the flag is not stored, but Sum still runs.
                                if (WinSkattMain.Instance.AnyForm.FormExist(905, 1))
                                {
                                    WinSkattMain.Instance.AnyForm.SetField(905000026, Aktiebolag_Manuellt.IsChecked == true ? 1 : 0,1);
                                }

                                Sum("BS",2);

                            }

                        }
                        // The manual path only shows the transfer control and stores the flag. It
                        // does not re-read forms or call Sum, so totals stay as they were until
                        // another action recalculates.
                        if (_radioButton.Name == Aktiebolag_Manuellt.Name)
                        {
                            if (_radioButton.IsChecked == true)
                            {
                                Aktiebolag_Transfer.Visibility = Visibility.Visible;
                                if (WinSkattMain.Instance.AnyForm.FormExist(905, 1))
                                {
                                    WinSkattMain.Instance.AnyForm.SetField(905000026, Aktiebolag_Manuellt.IsChecked == true ? 1 : 0,1);
                                }
                            }
                        }
                    }

                    break;
                // Same pattern as Aktiebolag, with form 915, field 915000026, read index 4 and Sum
                // code "BSNY".
                case TypeOfBerakning.AktiebolagNY:
                    {
                        if (_radioButton.Name == Aktiebolag_AutoNY.Name)
                        {
                            if (_radioButton.IsChecked == true)
                            {
                                Aktiebolag_TransferNY.Visibility = Visibility.Hidden;

                                WinSkattMain.Instance.AnyForm.GetValuesFromForms(4);

                                if (WinSkattMain.Instance.AnyForm.FormExist(915, 1))
                                {
                                    WinSkattMain.Instance.AnyForm.SetField(915000026, Aktiebolag_ManuelltNY.IsChecked == true ? 1 : 0,1);
                                }

                                Sum("BSNY",2);
                            }

                        }
                        if (_radioButton.Name == Aktiebolag_ManuelltNY.Name)
                        {
                            if (_radioButton.IsChecked == true)
                            {
                                Aktiebolag_TransferNY.Visibility = Visibility.Visible;
                                if (WinSkattMain.Instance.AnyForm.FormExist(915, 1))
                                {
                                    WinSkattMain.Instance.AnyForm.SetField(915000026, Aktiebolag_ManuelltNY.IsChecked == true ? 1 : 0,1);
                                }
                            }
                        }
                    }
                    break;
                // Same pattern, with form 920, field 920000026, read index 5 and Sum code "SS".
                case TypeOfBerakning.Stiftelse:
                    {

                        if (_radioButton.Name == Stiftelse_Auto.Name)
                        {
                            if (_radioButton.IsChecked == true)
                            {

                                Stiftelse_Transfer.Visibility = Visibility.Hidden;

                                WinSkattMain.Instance.AnyForm.GetValuesFromForms(5);

                                if (WinSkattMain.Instance.AnyForm.FormExist(920, 1))
                                {
                                    WinSkattMain.Instance.AnyForm.SetField(920000026, Stiftelse_Manuellt.IsChecked == true ? 1 : 0,1);
                                }

                                Sum("SS",2);
                            }

                        }
                        if (_radioButton.Name == Stiftelse_Manuellt.Name)
                        {
                            if (_radioButton.IsChecked == true)
                            {
                                Stiftelse_Transfer.Visibility = Visibility.Visible;
                                if (WinSkattMain.Instance.AnyForm.FormExist(920, 1))
                                {
                                    WinSkattMain.Instance.AnyForm.SetField(920000026, Stiftelse_Manuellt.IsChecked == true ? 1 : 0,1);
                                }
                            }
                        }
                    }
                    break;
                // Same pattern, with form 925, field 925000026, read index 6 and Sum code "SSNY".
                case TypeOfBerakning.StiftelseNY:
                    {

                        if (_radioButton.Name == Stiftelse_AutoNY.Name)
                        {
                            if (_radioButton.IsChecked == true)
                            {

                                Stiftelse_TransferNY.Visibility = Visibility.Hidden;

                                WinSkattMain.Instance.AnyForm.GetValuesFromForms(6);

                                if (WinSkattMain.Instance.AnyForm.FormExist(925, 1))
                                {
                                    WinSkattMain.Instance.AnyForm.SetField(925000026, Stiftelse_ManuelltNY.IsChecked == true ? 1 : 0,1);
                                }

                                Sum("SSNY",2);
                            }

                        }
                        if (_radioButton.Name == Stiftelse_ManuelltNY.Name)
                        {
                            if (_radioButton.IsChecked == true)
                            {
                                Stiftelse_TransferNY.Visibility = Visibility.Visible;
                                if (WinSkattMain.Instance.AnyForm.FormExist(925, 1))
                                {
                                    WinSkattMain.Instance.AnyForm.SetField(925000026, Stiftelse_ManuelltNY.IsChecked == true ? 1 : 0,1);
                                }
                            }
                        }
                    }
                    break;
                // Same pattern, with form 900 and read index 1. The flag field here is 900010111,
                // not the ...000026 layout used by the company kinds. Sum code is "SB".
                case TypeOfBerakning.Fysiker:
                    {
                        if (_radioButton.Name == Fysiker_Auto.Name)
                        {
                            if (_radioButton.IsChecked == true)
                            {
                                Fysiker_Transfer.Visibility = Visibility.Hidden;

                                WinSkattMain.Instance.AnyForm.GetValuesFromForms(1);

                                if (WinSkattMain.Instance.AnyForm.FormExist(900, 1))
                                {
                                    WinSkattMain.Instance.AnyForm.SetField(900010111, Fysiker_Manuellt.IsChecked == true ? 1 : 0,1);
                                }

                                Sum("SB",2);
                            }

                        }
                        if (_radioButton.Name == Fysiker_Manuellt.Name)
                        {
                            if (_radioButton.IsChecked == true)
                            {
                                Fysiker_Transfer.Visibility = Visibility.Visible;
                                if (WinSkattMain.Instance.AnyForm.FormExist(900, 1))
                                {
                                    WinSkattMain.Instance.AnyForm.SetField(900010111, Fysiker_Manuellt.IsChecked == true ? 1 : 0, 1);
                                }
                            }
                        }
                    }
                    break;
                // Same pattern as Fysiker, with form 910, field 910010111, read index 2 and Sum
                // code "SBNY".
                case TypeOfBerakning.FysikerNY:
                    {
                        if (_radioButton.Name == FysikerNY_Auto.Name)
                        {
                            if (_radioButton.IsChecked == true)
                            {
                                FysikerNY_Transfer.Visibility = Visibility.Hidden;

                                WinSkattMain.Instance.AnyForm.GetValuesFromForms(2);

                                if (WinSkattMain.Instance.AnyForm.FormExist(910, 1))
                                {
                                    WinSkattMain.Instance.AnyForm.SetField(910010111, FysikerNY_Manuellt.IsChecked == true ? 1 : 0, 1);
                                }

                                Sum("SBNY",2);
                            }

                        }
                        if (_radioButton.Name == FysikerNY_Manuellt.Name)
                        {
                            if (_radioButton.IsChecked == true)
                            {
                                FysikerNY_Transfer.Visibility = Visibility.Visible;
                                if (WinSkattMain.Instance.AnyForm.FormExist(910, 1))
                                {
                                    WinSkattMain.Instance.AnyForm.SetField(910010111, FysikerNY_Manuellt.IsChecked == true ? 1 : 0, 1);
                                }
                            }
                        }
                    }
                break;
                // Handelsbolag differs from the kinds above in two ways. The auto path writes
                // field 370000005 and calls Sum("SH", 0) without a GetValuesFromForms call first.
                // It also passes mode 0 to Sum instead of 2.
                case TypeOfBerakning.Handelsbolag:

                    {
                        if (_radioButton.Name == HB_Auto.Name)
                        {
                            if (_radioButton.IsChecked == true)
                            {
                                HB_Transfer.Visibility = Visibility.Hidden;
                                if (WinSkattMain.Instance.AnyForm.FormExist(370, 1))
                                {
                                    WinSkattMain.Instance.AnyForm.SetField(370000005, HB_Manuellt.IsChecked == true ? 1 : 0, 1);
                                }

                                Sum("SH",0);

                            }

                        }
                        if (_radioButton.Name == HB_Manuellt.Name)
                        {
                            if (_radioButton.IsChecked == true)
                            {
                                HB_Transfer.Visibility = Visibility.Visible;
                                if (WinSkattMain.Instance.AnyForm.FormExist(370, 1))
                                {
                                    WinSkattMain.Instance.AnyForm.SetField(370000005, HB_Manuellt.IsChecked == true ? 1 : 0, 1);
                                }
                            }
                        }
                    }
                    break;
                // Same as Handelsbolag, with form 375, field 375000005 and Sum code "SHNY", again
                // without a form read and with Sum mode 0.
                case TypeOfBerakning.HandelsbolagNY:
                    {
                        if (_radioButton.Name == HB_AutoNY.Name)
                        {
                            if (_radioButton.IsChecked == true)
                            {
                                HB_TransferNY.Visibility = Visibility.Hidden;
                                if (WinSkattMain.Instance.AnyForm.FormExist(375, 1))
                                {
                                    WinSkattMain.Instance.AnyForm.SetField(375000005, HB_ManuelltNY.IsChecked == true ? 1 : 0, 1);
                                }

                                Sum("SHNY",0);

                            }

                        }
                        if (_radioButton.Name == HB_ManuelltNY.Name)
                        {
                            if (_radioButton.IsChecked == true)
                            {
                                HB_TransferNY.Visibility = Visibility.Visible;
                                if (WinSkattMain.Instance.AnyForm.FormExist(375, 1))
                                {
                                    WinSkattMain.Instance.AnyForm.SetField(375000005, HB_ManuelltNY.IsChecked == true ? 1 : 0, 1);
                                }
                            }
                        }
                    }

                    break;

            }


            // The null check lets the method be invoked with a null e without throwing. The event
            // is marked handled only when there is one.
            if (e != null)
            {
                e.Handled = true;
            }
        }


        /// <summary>
        /// Recalculates the current kind with Sum, using the same code strings as the radio
        /// handler. With skipDialogs false, it calls Sum(code, 0). With true, it first calls
        /// GetValuesFromForms with the kind's index, then Sum(code, 2), matching the auto radio
        /// path. Example: Stiftelse with skipDialogs true runs GetValuesFromForms(5) and then
        /// Sum("SS", 2). Both Handelsbolag kinds ignore skipDialogs and always use mode 0. A kind
        /// with no case does nothing.
        /// </summary>
        public void SumCurrentBerakning(bool skipDialogs = false)
        {
            switch (typeOfBerakning)
            {
                case TypeOfBerakning.Aktiebolag:
                    if (!skipDialogs)
                    {
                        Sum("BS", 0);
                    }
                    else
                    {
                        WinSkattMain.Instance.AnyForm.GetValuesFromForms(3);
                        Sum("BS", 2);
                    }
                    break;
                case TypeOfBerakning.AktiebolagNY:
                    if (!skipDialogs)
                    {
                        Sum("BSNY", 0);
                    }
                    else
                    {
                        WinSkattMain.Instance.AnyForm.GetValuesFromForms(4);
                        Sum("BSNY", 2);
                    }
                    break;
                case TypeOfBerakning.Stiftelse:
                    if (!skipDialogs)
                    {
                        Sum("SS", 0);
                    }
                    else
                    {
                        WinSkattMain.Instance.AnyForm.GetValuesFromForms(5);
                        Sum("SS", 2);
                    }
                    break;
                case TypeOfBerakning.StiftelseNY:
                    if (!skipDialogs)
                    {
                        Sum("SSNY", 0);
                    }
                    else
                    {
                        WinSkattMain.Instance.AnyForm.GetValuesFromForms(6);
                        Sum("SSNY", 2);
                    }
                    break;
                case TypeOfBerakning.Fysiker:
                    if (!skipDialogs)
                    {
                        Sum("SB", 0);
                    }
                    else
                    {
                        WinSkattMain.Instance.AnyForm.GetValuesFromForms(1);
                        Sum("SB", 2);
                    }
                    break;
                case TypeOfBerakning.FysikerNY:
                    if (!skipDialogs)
                    {
                        Sum("SBNY", 0);
                    }
                    else
                    {
                        WinSkattMain.Instance.AnyForm.GetValuesFromForms(2);
                        Sum("SBNY", 2);
                    }
                    break;
                case TypeOfBerakning.Handelsbolag:
                    Sum("SH", 0);
                    break;
                case TypeOfBerakning.HandelsbolagNY:
                    Sum("SHNY", 0);
                    break;
            }
        }

        /// <summary>
        /// Returns true when the current kind's auto radio button is unchecked. It is computed as
        /// IsChecked == false, so a null IsChecked yields false, the same as a checked box. Any
        /// kind without a case also returns false. Three transfer dialogs receive this value as
        /// their first Initialize argument.
        /// </summary>
        public bool GetIfEnableControls()
        {
            switch (typeOfBerakning)
            {

                    case TypeOfBerakning.Aktiebolag:
                        return Aktiebolag_Auto.IsChecked == false;
                    case TypeOfBerakning.AktiebolagNY:
                        return Aktiebolag_AutoNY.IsChecked == false;
                    case TypeOfBerakning.Stiftelse:
                        return Stiftelse_Auto.IsChecked == false;
                    case TypeOfBerakning.StiftelseNY:
                        return Stiftelse_AutoNY.IsChecked == false;
                    case TypeOfBerakning.Fysiker:
                        return Fysiker_Auto.IsChecked == false;
                    case TypeOfBerakning.FysikerNY:
                        return FysikerNY_Auto.IsChecked == false;
                    case TypeOfBerakning.Handelsbolag:
                        return HB_Auto.IsChecked == false;
                    case TypeOfBerakning.HandelsbolagNY:
                        return HB_AutoNY.IsChecked == false;

                default:
                    return false;
            }
         }
        #endregion
        #region Transfer

        /// <summary>
        /// Opens the dialog modally with this window passed to its constructor, and initializes it
        /// with the enable flag and the kind as an int. After ShowDialog returns, it reads Cancel
        /// on the Avkastningsskatt class itself, not on the instance. Only when Cancel is false
        /// does it run ProcessDialog and then SumCurrentBerakning() with its default false, which
        /// is Sum mode 0.
        /// </summary>
        private void Avkastningsskatt_Click(object sender, RoutedEventArgs e)
        {
            Avkastningsskatt avkastningsskatt = new Avkastningsskatt(this);
            avkastningsskatt.Initialize(GetIfEnableControls(), (int)typeOfBerakning);
            avkastningsskatt.ShowDialog();
            if (Avkastningsskatt.Cancel==false)
            {
                avkastningsskatt.ProcessDialog((int)typeOfBerakning);

                SumCurrentBerakning();

            }
            avkastningsskatt = null;
            e.Handled = true;

        }
        /// <summary>
        /// Same flow as Avkastningsskatt_Click. The explicit false passed to SumCurrentBerakning
        /// equals its default, so the recalculation is the same mode 0 Sum.
        /// </summary>
        private void Inkmstskatt_Click(object sender, RoutedEventArgs e)
        {
            Inkomstskatt inkomstskatt = new Inkomstskatt(this);
            inkomstskatt.Initialize(GetIfEnableControls(), (int)typeOfBerakning);
            inkomstskatt.ShowDialog();
            if (Inkomstskatt.Cancel == false)
            {
                inkomstskatt.ProcessDialog((int)typeOfBerakning);

                SumCurrentBerakning(false);

            }
            e.Handled = true;
        }

        /// <summary>
        /// Same flow, using the static Loneskatt.Cancel to decide whether ProcessDialog and the
        /// recalculation run.
        /// </summary>
        private void Loneskatt_Click(object sender, RoutedEventArgs e)
        {
            Loneskatt loneskatt = new Loneskatt(this);
            loneskatt.Initialize(GetIfEnableControls(), (int)typeOfBerakning);
            loneskatt.ShowDialog();
            if (Loneskatt.Cancel == false)
            {
                loneskatt.ProcessDialog((int)typeOfBerakning);

                SumCurrentBerakning();

            }
            e.Handled = true;
        }
        /// <summary>
        /// Unlike the three dialogs above, PreliminarSkatt is initialized with the kind only and
        /// gets no enable flag. The rest of the flow is the same.
        /// </summary>
        private void PreliminarSkatt_Click(object sender, RoutedEventArgs e)
        {
            PreliminarSkatt preliminarSkatt = new PreliminarSkatt(this);
            preliminarSkatt.Initialize((int)typeOfBerakning);
            preliminarSkatt.ShowDialog();
            if (PreliminarSkatt.Cancel == false)
            {
                preliminarSkatt.ProcessDialog((int)typeOfBerakning);

                SumCurrentBerakning();

            }
            preliminarSkatt = null;
            e.Handled = true;
        }
        /// <summary>
        /// Passes typeOfdebitering as a second int to both Initialize and ProcessDialog, in the
        /// same order, so the dialog sees the same pair when it opens and when it is processed.
        /// </summary>
        private void Utlandsk_skatt_Click(object sender, RoutedEventArgs e)
        {
            UtlandskSkatt utlandskSkatt = new UtlandskSkatt(this);
            utlandskSkatt.Initialize((int)typeOfBerakning, (int)typeOfdebitering);

            utlandskSkatt.ShowDialog();
            if (UtlandskSkatt.Cancel == false)
            {
                utlandskSkatt.ProcessDialog((int)typeOfBerakning, (int)typeOfdebitering);
                SumCurrentBerakning();
            }
            utlandskSkatt = null;
            e.Handled = true;
        }
        #endregion

        /// <summary>
        /// Opens the appendix form for the current kind, choosing its multiple number from a text
        /// field. The sender must be a Button, or the method returns without showing anything. Each
        /// kind reads its own field, splits it on '-', and takes the second part as the multiple
        /// number. Example: Aktiebolag with field 905010003 holding "A-3" gives bilagaMultNo 3 and
        /// ShowForm(846, 3).
        /// </summary>
        private void Debiteringsforteckning_Click(object sender, RoutedEventArgs e)
        {
            Button _button = sender as Button;
            if (_button == null)
            {
                return;
            }

            // bilagaMultNo stays 1 when the type matches no case or the field has no '-'. With "x-12-y"
            // only "12" is used.
            long bilagaMultNo = 1;
            // Set true only for the two Fysiker kinds. This flag alone decides between form 840
            // and form 846 below.
            bool fysiker = false;
            string[] codeAndMultNo = null;

            switch (typeOfBerakning)
            {
                case TypeOfBerakning.Aktiebolag:
                    codeAndMultNo = WinSkattMain.Instance.AnyForm.GetXField(905010003,1).Split('-');
                    fysiker = false;
                    break;

                case TypeOfBerakning.AktiebolagNY:
                    codeAndMultNo = WinSkattMain.Instance.AnyForm.GetXField(915010003,1).Split('-');
                    fysiker = false;
                    break;
                case TypeOfBerakning.Stiftelse:
                    codeAndMultNo = WinSkattMain.Instance.AnyForm.GetXField(920010003,1).Split('-');
                    fysiker = false;
                    break;
                case TypeOfBerakning.StiftelseNY:
                    codeAndMultNo = WinSkattMain.Instance.AnyForm.GetXField(925010003,1).Split('-');
                    fysiker = false;
                    break;
                case TypeOfBerakning.Handelsbolag:
                    codeAndMultNo = WinSkattMain.Instance.AnyForm.GetXField(370000003,1).Split('-');
                    fysiker = false;
                    break;
                case TypeOfBerakning.HandelsbolagNY:
                    codeAndMultNo = WinSkattMain.Instance.AnyForm.GetXField(375000003,1).Split('-');
                    fysiker = false;
                    break;
                case TypeOfBerakning.Fysiker:
                    codeAndMultNo = WinSkattMain.Instance.AnyForm.GetXField(900010037,1).Split('-');
                    fysiker = true;

                    break;
                case TypeOfBerakning.FysikerNY:
                    codeAndMultNo = WinSkattMain.Instance.AnyForm.GetXField(910010037,1).Split('-');
                    fysiker = true;

                    break;
            }
            // Split never returns null; codeAndMultNo is null only when no case matched.
            if (codeAndMultNo != null)
                if (codeAndMultNo.Length > 1)
                {
                    long parsed;
                    // TryParse leaves bilagaMultNo at 1 when the second part is not a number.
                    // Example: "A--5" splits into "A", "" and "5"; the empty second part fails to
                    // parse, so form number 1 is used.
                    if (long.TryParse(codeAndMultNo[1], out parsed))
                        bilagaMultNo = parsed;
                }

            // Fysiker kinds open form 840 and return early. Every other case, including a kind
            // with no match, falls through to form 846.
            if (fysiker)
            {
                WinSkattMain.Instance.ShowForm(840, bilagaMultNo);
                return;
            }
            WinSkattMain.Instance.ShowForm(846,bilagaMultNo);
        }

        /// <summary>
        /// Stores the clicked check box's state in the registry as "1" or "0". It then reads the
        /// value back and applies it to all eight preview check boxes, one per calculation kind, so
        /// they stay in step. Any read value other than "0", null included, checks them all. The
        /// value written here is the one Print_Clicked reads to choose preview or direct print.
        /// </summary>
        private void Forhandsgranska_Click(object sender, RoutedEventArgs e)
        {
            ModifyRegistry myReg = WinSkattMain.Instance.GetRegistry(@"Software\BL\FenraRex\FenraRex besk 2013\installningar");

            CheckBox s = sender as CheckBox;
            if (s.IsChecked == true)
            {
                myReg.Write("ForhandsgranskaUtskriftSB", "1");
            }
            else
            {
                myReg.Write("ForhandsgranskaUtskriftSB", "0");
            }

            string test = myReg.Read("ForhandsgranskaUtskriftSB");

            Fysiker_forhandsgranska.IsChecked = ((test == "0") ? false : true);
            FysikerNY_forhandsgranska.IsChecked = ((test == "0") ? false : true);

            AB_forhandsgranska.IsChecked = ((test == "0") ? false : true);
            AktiebolagNY_forhandsgranska.IsChecked = ((test == "0") ? false : true);

            HB_forhandsgranska.IsChecked = ((test == "0") ? false : true);
            HBNY_forhandsgranska.IsChecked = ((test == "0") ? false : true);

            Stiftelse_forhandsgranska.IsChecked = ((test == "0") ? false : true);
            StiftelseNY_forhandsgranska.IsChecked = ((test == "0") ? false : true);
        }

        /// <summary>
        /// Recalculates the kind that matches the printing button's Name with Sum mode 0; the two
        /// Fysiker buttons share "SB" and the two FysikerNY buttons share "SBNY". A name with no
        /// case skips the recalculation but still goes on to the print step. The document is then
        /// built by PreviewDialog.GetFixedDocument from the same button name.
        /// </summary>
        public void Print_Clicked(object sender, RoutedEventArgs e)
        {
            Button _button = sender as Button;
            if (_button == null)
            {
                return;
            }
            switch (_button.Name)
            {
                case "Aktiebolag_skriv_ut":
                    Sum("BS", 0);
                    break;
                case "Aktiebolag_skriv_utNY":
                    Sum("BSNY", 0);
                    break;
                case "Fysiker_Utskrift_kund":
                case "Fysiker_Utskrift_Komplett":
                    Sum("SB", 0);
                    break;
                case "Stiftelse_skriv_ut":
                    Sum("SS", 0);
                    break;
                case "Stiftelse_skriv_utNY":
                    Sum("SSNY", 0);
                    break;
                case "FysikerNY_Utskrift_kund":
                case "FysikerNY_Utskrift_Komplett":
                    Sum("SBNY", 0);
                    break;
                case "HB_skriv_ut":
                    Sum("SH", 0);
                    break;
                case "HB_skriv_utNY":
                    Sum("SHNY", 0);
                    break;
            }

            ModifyRegistry myReg = WinSkattMain.Instance.GetRegistry(@"Software\BL\FenraRex\FenraRex besk 2013\installningar");

            // Writes "0" when the value has never been stored, so the read below finds a value and
            // the default is direct printing.
            if (myReg.Read("ForhandsgranskaUtskriftSB") == null)
            {
                myReg.Write("ForhandsgranskaUtskriftSB", "0");
            }

            string _previewall = myReg.Read("ForhandsgranskaUtskriftSB");

            List<System.Windows.Documents.FixedDocument> fixedDocument = new List<System.Windows.Documents.FixedDocument>();
            // A null document is not added, so the list passed on may be empty. Preview or
            // printing is still called with that empty list.
            System.Windows.Documents.FixedDocument _document = PreviewDialog.GetFixedDocument(_button.Name);
            if (_document != null)
            {
                fixedDocument.Add(_document);
            }

            // Preview happens only when the value is exactly "1". Every other value prints
            // directly, even though Forhandsgranska_Click treats any value other than "0" as
            // checked.
            if (_previewall == "1")
            {
                PreviewDialog.Show(fixedDocument);
            }
            else
            {
                // printChoice is a static field, so the value 3 assigned before Print stays set
                // after this call as well.
                CorePrintEngine.XpsPrintHelper.printChoice = 3;
                WinSkattMain.Instance.Print(fixedDocument,true);
            }

        }
    }
}
