/*
 * Fills in and shows the summary kept in form 370, instance 1, through the shared
 * WinSkattMain.Instance.AnyForm, where every value is read and written by field number and form
 * instance. When field 370000005 is 0 (the value that checks HB_Auto), amounts are first copied
 * from form 140 or 217, or from form 412 or 409 chosen by the code in text field 370000003. Fixed
 * rates then turn those amounts into three tax totals, which are netted against deductions,
 * supplementary payments, interest and a fee. The results are stored as magnitudes with sign
 * labels, copied into the window's controls, and an open form 846 with the matching instance
 * number is refreshed last.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using WinSkattMainClass;
using CoreMainForm;
using CoreFormModel;
using CoreCommonTypes;
using CommonWinSkattFunctions;

namespace SkatteberakningMain
{
    public partial class Skatteberakning : Window
    {
        /// <summary>
        /// Everything below reads form 370, so instance 1 must exist before any field access.
        /// </summary>
        private void HandeslbolagSummering()
        {
            // A newly created form gets 370000005 set to 0, so the automatic copying branches
            // below run on this first call. Field 370000003 is seeded from
            // GetRecommendedFromActiveForm only when the combo box already has a selection.
            if (!WinSkattMain.Instance.AnyForm.FormExist(370, 1))
            {
                WinSkattMain.Instance.CreateForm(370, 1);
                WinSkattMain.Instance.AnyForm.SetField(370000005, 0, 1);
                if (HBChooseBilaga.SelectedItem != null)
                    WinSkattMain.Instance.AnyForm.SetField(370000003, GetRecommendedFromActiveForm(), 1);
            }
            // Form 140 takes precedence: form 217 is used only when 140 is absent. Both branches
            // need automatic mode and a code in 370000003 containing "INK4".
            if ((WinSkattMain.Instance.AnyForm.GetField(370000005, 1, null) == 0) && (WinSkattMain.Instance.AnyForm.FormExist(140, 1)) && (WinSkattMain.Instance.AnyForm.GetXField(370000003, 1, null).Contains("INK4")))
            {
                // Each 370 field takes the 140 field with a fixed matching suffix. Field 370000015
                // instead gets the difference of 140000110 and 140000113, passed through
                // CTMath.PosValue.
                WinSkattMain.Instance.AnyForm.SetField(370000010, WinSkattMain.Instance.AnyForm.GetField(140000112, 1, null), 1);
                WinSkattMain.Instance.AnyForm.SetField(370000011, WinSkattMain.Instance.AnyForm.GetField(140000111, 1, null), 1);
                WinSkattMain.Instance.AnyForm.SetField(370000015, 0, 1);
                WinSkattMain.Instance.AnyForm.SetField(370000015, CTMath.PosValue(WinSkattMain.Instance.AnyForm.GetField(140000110, 1, null) - WinSkattMain.Instance.AnyForm.GetField(140000113, 1, null)), 1);
                WinSkattMain.Instance.AnyForm.SetField(370000170, WinSkattMain.Instance.AnyForm.GetField(140000076, 1, null), 1);
                WinSkattMain.Instance.AnyForm.SetField(370000060, WinSkattMain.Instance.AnyForm.GetField(140000130, 1, null), 1);
                WinSkattMain.Instance.AnyForm.SetField(370000061, WinSkattMain.Instance.AnyForm.GetField(140000132, 1, null), 1);
                WinSkattMain.Instance.AnyForm.SetField(370000062, WinSkattMain.Instance.AnyForm.GetField(140000075, 1, null), 1);
                WinSkattMain.Instance.AnyForm.SetField(370000063, WinSkattMain.Instance.AnyForm.GetField(140000073, 1, null), 1);
                WinSkattMain.Instance.AnyForm.SetField(370000064, WinSkattMain.Instance.AnyForm.GetField(140000074, 1, null), 1);
                WinSkattMain.Instance.AnyForm.SetField(370000065, WinSkattMain.Instance.AnyForm.GetField(140000081, 1, null), 1);
                WinSkattMain.Instance.AnyForm.SetField(370000066, WinSkattMain.Instance.AnyForm.GetField(140000086, 1, null), 1);
                WinSkattMain.Instance.AnyForm.SetField(370000067, WinSkattMain.Instance.AnyForm.GetField(140000090, 1, null), 1);
                WinSkattMain.Instance.AnyForm.SetField(370000068, WinSkattMain.Instance.AnyForm.GetField(140000134, 1, null), 1);
            }
            else if ((WinSkattMain.Instance.AnyForm.GetField(370000005, 1, null) == 0) && (WinSkattMain.Instance.AnyForm.FormExist(217, 1)) && (WinSkattMain.Instance.AnyForm.GetXField(370000003, 1, null).Contains("INK4")))
            {
                // Same suffix mapping as the form 140 branch, read from form 217 instead.
                WinSkattMain.Instance.AnyForm.SetField(370000010, WinSkattMain.Instance.AnyForm.GetField(217000112, 1, null), 1);
                WinSkattMain.Instance.AnyForm.SetField(370000011, WinSkattMain.Instance.AnyForm.GetField(217000111, 1, null), 1);
                WinSkattMain.Instance.AnyForm.SetField(370000015, 0, 1);
                WinSkattMain.Instance.AnyForm.SetField(370000015, CTMath.PosValue(WinSkattMain.Instance.AnyForm.GetField(217000110, 1, null) - WinSkattMain.Instance.AnyForm.GetField(217000113, 1, null)), 1);
                WinSkattMain.Instance.AnyForm.SetField(370000170, WinSkattMain.Instance.AnyForm.GetField(217000076, 1, null), 1);
                WinSkattMain.Instance.AnyForm.SetField(370000060, WinSkattMain.Instance.AnyForm.GetField(217000130, 1, null), 1);
                WinSkattMain.Instance.AnyForm.SetField(370000061, WinSkattMain.Instance.AnyForm.GetField(217000132, 1, null), 1);
                WinSkattMain.Instance.AnyForm.SetField(370000062, WinSkattMain.Instance.AnyForm.GetField(217000075, 1, null), 1);
                WinSkattMain.Instance.AnyForm.SetField(370000063, WinSkattMain.Instance.AnyForm.GetField(217000073, 1, null), 1);
                WinSkattMain.Instance.AnyForm.SetField(370000064, WinSkattMain.Instance.AnyForm.GetField(217000074, 1, null), 1);
                WinSkattMain.Instance.AnyForm.SetField(370000065, WinSkattMain.Instance.AnyForm.GetField(217000081, 1, null), 1);
                WinSkattMain.Instance.AnyForm.SetField(370000066, WinSkattMain.Instance.AnyForm.GetField(217000086, 1, null), 1);
                WinSkattMain.Instance.AnyForm.SetField(370000067, WinSkattMain.Instance.AnyForm.GetField(217000090, 1, null), 1);
                WinSkattMain.Instance.AnyForm.SetField(370000068, WinSkattMain.Instance.AnyForm.GetField(217000134, 1, null), 1);
            }
            else if ((WinSkattMain.Instance.AnyForm.GetField(370000005, 1, null) == 0) && (WinSkattMain.Instance.AnyForm.GetXField(370000003, 1, null) != "INK4"))
            {
                // A value such as "4313-2" gives codeAndMultNo[0] "4313" and bilagaMultNo 2. Without a dash, or
                // when the part after the first dash is not a whole number, bilagaMultNo is 1.
                string[] codeAndMultNo = WinSkattMain.Instance.AnyForm.GetXField(370000003, 1, null).Split('-');
                long bilagaMultNo = 1;
                if (codeAndMultNo.Length > 1 && !long.TryParse(codeAndMultNo[1], out bilagaMultNo))
                    bilagaMultNo = 1;

                // Form 412 is always read at instance 1, whatever bilagaMultNo is.
                if (((WinSkattMain.Instance.AnyForm.FormExist(412, 1))) && (codeAndMultNo[0].Trim() == "4620"))
                {
                    // Only field 370000015 is taken from form 412; the other inputs keep their
                    // stored values.
                    WinSkattMain.Instance.AnyForm.SetField(370000015, WinSkattMain.Instance.AnyForm.GetField(412005039, 1, null), 1);
                }
                // Form 409 is read at the instance parsed from the code's suffix, while the target
                // stays form 370 instance 1.
                if (((WinSkattMain.Instance.AnyForm.FormExist(409, bilagaMultNo))) && (codeAndMultNo[0].Trim() == "4313"))
                {
                    WinSkattMain.Instance.AnyForm.SetField(370000170, WinSkattMain.Instance.AnyForm.GetField(409000052, bilagaMultNo, null), 1);
                    WinSkattMain.Instance.AnyForm.SetField(370000060, WinSkattMain.Instance.AnyForm.GetField(409000057, bilagaMultNo, null), 1);
                    WinSkattMain.Instance.AnyForm.SetField(370000061, WinSkattMain.Instance.AnyForm.GetField(409000058, bilagaMultNo, null), 1);
                    WinSkattMain.Instance.AnyForm.SetField(370000062, WinSkattMain.Instance.AnyForm.GetField(409000059, bilagaMultNo, null), 1);
                    WinSkattMain.Instance.AnyForm.SetField(370000063, WinSkattMain.Instance.AnyForm.GetField(409000050, bilagaMultNo, null), 1);
                    WinSkattMain.Instance.AnyForm.SetField(370000064, WinSkattMain.Instance.AnyForm.GetField(409000051, bilagaMultNo, null), 1);
                    WinSkattMain.Instance.AnyForm.SetField(370000067, WinSkattMain.Instance.AnyForm.GetField(409000055, bilagaMultNo, null), 1);
                    WinSkattMain.Instance.AnyForm.SetField(370000065, WinSkattMain.Instance.AnyForm.GetField(409000053, bilagaMultNo, null), 1);
                    WinSkattMain.Instance.AnyForm.SetField(370000066, WinSkattMain.Instance.AnyForm.GetField(409000054, bilagaMultNo, null), 1);
                    WinSkattMain.Instance.AnyForm.SetField(370000068, WinSkattMain.Instance.AnyForm.GetField(409000056, bilagaMultNo, null), 1);
                    WinSkattMain.Instance.AnyForm.SetField(370000010, WinSkattMain.Instance.AnyForm.GetField(409000034, bilagaMultNo, null), 1);
                    WinSkattMain.Instance.AnyForm.SetField(370000011, WinSkattMain.Instance.AnyForm.GetField(409000033, bilagaMultNo, null), 1);
                    WinSkattMain.Instance.AnyForm.SetField(370000015, WinSkattMain.Instance.AnyForm.GetField(409000032, bilagaMultNo, null), 1);
                    // Only this branch writes the deduction 370000032, which the INK4 branches
                    // leave unchanged.
                    WinSkattMain.Instance.AnyForm.SetField(370000032, WinSkattMain.Instance.AnyForm.GetField(409000035, bilagaMultNo, null), 1);
                }
            }

            // Runs after the copying above and before the totals below, which read the 370 fields
            // it may change.
            HandelsbolagSummering(0);

            // Each base is passed through CTMath.RoundDown with 100 before its rate is applied,
            // whereas the next two totals round each product with 1.
            WinSkattMain.Instance.AnyForm.SetField(370000012, .15 * CTMath.RoundDown(100, WinSkattMain.Instance.AnyForm.GetField(370000011, 1, null)) + .3 * CTMath.RoundDown(100, WinSkattMain.Instance.AnyForm.GetField(370000010, 1, null)), 1);
            // Field 370000015, filled above or entered by hand, is the only input to this amount.
            WinSkattMain.Instance.AnyForm.SetField(370000016, CTMath.RoundDown(1, .2426 * WinSkattMain.Instance.AnyForm.GetField(370000015, 1, null)), 1);
            // Each of the ten fields gets its own rate and is rounded on its own before the sum,
            // so rounding happens per term, not on the total.
            WinSkattMain.Instance.AnyForm.SetField(370000026, CTMath.RoundDown(1, .004 * WinSkattMain.Instance.AnyForm.GetField(370000170, 1, null))
                                                           + CTMath.RoundDown(1, .0075 * WinSkattMain.Instance.AnyForm.GetField(370000060, 1, null))
                                                           + CTMath.RoundDown(1, .00375 * WinSkattMain.Instance.AnyForm.GetField(370000061, 1, null))
                                                           + CTMath.RoundDown(1, .01 * WinSkattMain.Instance.AnyForm.GetField(370000062, 1, null))
                                                           + CTMath.RoundDown(1, .003 * WinSkattMain.Instance.AnyForm.GetField(370000063, 1, null))
                                                           + CTMath.RoundDown(1, .0015 * WinSkattMain.Instance.AnyForm.GetField(370000064, 1, null))
                                                           + CTMath.RoundDown(1, .01 * WinSkattMain.Instance.AnyForm.GetField(370000065, 1, null))
                                                           + CTMath.RoundDown(1, .005 * WinSkattMain.Instance.AnyForm.GetField(370000066, 1, null))
                                                           + CTMath.RoundDown(1, .028 * WinSkattMain.Instance.AnyForm.GetField(370000067, 1, null))
                                                           + CTMath.RoundDown(1, .002 * WinSkattMain.Instance.AnyForm.GetField(370000068, 1, null))                                                                                                                                        
                                                            , 1);
            // Field 370000030 holds the combined total of the three amounts just stored and is the
            // starting point of the balance below.
            WinSkattMain.Instance.AnyForm.SetField(370000030, WinSkattMain.Instance.AnyForm.SumFields("1", 370000012, 370000016, 370000026), 1);
             

            double Diff, Int, Summa;

            // Kept only in a local: it enters Diff and the HB_Kompletteringsbetalning text but is
            // never written to a field.
            double TotKompletering = WinSkattMain.Instance.AnyForm.GetField(370000034, 1, null) +
                                     WinSkattMain.Instance.AnyForm.GetField(370000036, 1, null) +
                                     WinSkattMain.Instance.AnyForm.GetField(370000038, 1, null);

            // When 370000158 is 1, interest 370000159 is rebuilt from 370000157, kept positive if
            // 370000160 is 1 and negated otherwise. When 158 is 0 and 160 is 1, the stored 159 is
            // made non-negative. In any other case 159 keeps whatever was entered.
            if (WinSkattMain.Instance.AnyForm.GetField(370000158, 1, null) == 1)
            {
                if (WinSkattMain.Instance.AnyForm.GetField(370000160, 1, null) == 1)
                {
                    WinSkattMain.Instance.AnyForm.SetField(370000159, WinSkattMain.Instance.AnyForm.GetField(370000157, 1, null), 1);
                }
                else
                {
                    WinSkattMain.Instance.AnyForm.SetField(370000159, -WinSkattMain.Instance.AnyForm.GetField(370000157, 1, null), 1);
                }

            }
            else if ((WinSkattMain.Instance.AnyForm.GetField(370000158, 1, null) == 0) && (WinSkattMain.Instance.AnyForm.GetField(370000160, 1, null) == 1))
            {
                WinSkattMain.Instance.AnyForm.SetField(370000159, CTMath.AbsValue(WinSkattMain.Instance.AnyForm.GetField(370000159, 1, null)), 1);
            }

            Int = WinSkattMain.Instance.AnyForm.GetField(370000159, 1, null);

            // Worked example: 370000030 = 10000, 370000032 = 12000, TotKompletering = 0, 370000069
            // = 0 gives Diff = -2000. With an interest of 50, Summa = -2050.
            Diff = WinSkattMain.Instance.AnyForm.GetField(370000030, 1, null)
                         - WinSkattMain.Instance.AnyForm.GetField(370000032, 1, null)
                         - TotKompletering
                         + WinSkattMain.Instance.AnyForm.GetField(370000069, 1, null);

            Summa = Diff - Int;

            // The signs are taken before the absolute values below, because they alone choose the
            // labels at the end. In the example both are false.
            bool B_Diff = Diff >= 0;
            bool B_Summa = Summa >= 0;

            // Fields 370000040, 042 and 044 hold magnitudes only; in the example they become 2000,
            // 50 and 2050.
            Diff = CTMath.AbsValue(Diff);
            Int = CTMath.AbsValue(Int);
            Summa = CTMath.AbsValue(Summa);

            WinSkattMain.Instance.AnyForm.SetField(370000040, Diff, 1);
            WinSkattMain.Instance.AnyForm.SetField(370000042, Int, 1);
            WinSkattMain.Instance.AnyForm.SetField(370000044, Summa, 1);

            // The text boxes are filled from the stored fields after the writes above, so they
            // show the rounded and absolute values.
            HB_Loneskatt.Text = WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(370000016, 1, null));
            HB_Avkastningsskatt.Text = WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(370000012, 1, null));
            HB_Fastighetsskatt.Text = WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(370000026, 1, null));
            HB_Summa_skatter.Text = WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(370000030, 1, null));
            HB_Skatteavdrag.Text = WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(370000032, 1, null));
            HB_Kompletteringsbetalning.Text = WinSkattForm.FormatInput(TotKompletering);
            HB_overskjutandeskatt.Text = WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(370000040, 1, null));
            HB_Ranta.Text = WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(370000042, 1, null), true);
            HB_ATT_fa_betala.Text = WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(370000044, 1, null), true);
            HB_Forseningsavgift.Text = WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(370000069, 1, null));

            // The rich text box is cleared and refilled with a single paragraph holding the whole
            // comment text.
            HB_Kommentarer.Document.Blocks.Clear();
            HB_Kommentarer.Document.Blocks.Add(new Paragraph(new Run(WinSkattMain.Instance.AnyForm.GetXField(370000050, 1, null))));
            HB_Visa_pa_utskrift.IsChecked = FormatString.DoubleToBool(WinSkattMain.Instance.AnyForm.GetField(370000051, 1, null));

            // If 370000005 is neither 0 nor 1, both HB_Manuellt and HB_Auto end up unchecked.
            if (WinSkattMain.Instance.AnyForm.GetField(370000005, 1, null) == 1)
                HB_Manuellt.IsChecked = true;
            else
                HB_Manuellt.IsChecked = false;

            if (WinSkattMain.Instance.AnyForm.GetField(370000005, 1, null) == 0)
                HB_Auto.IsChecked = true;
            else
                HB_Auto.IsChecked = false;

            // Interest can be edited only when it is not derived from 370000157.
            HB_Ranta.IsEnabled = (WinSkattMain.Instance.AnyForm.GetField(370000158, 1, null) == 1 ? false : true);
            string XField = WinSkattMain.Instance.AnyForm.GetXField(370000003, 1, null);
            bool Found = false;
            // The item whose Content string equals the stored code exactly is selected. If none
            // matches, the first item is selected, and with an empty list nothing changes.
            for (int i = 0; i < HBChooseBilaga.Items.Count; i++)
            {
                if (XField == ((ComboBoxItem)HBChooseBilaga.Items[i]).Content.ToString())
                {
                    HBChooseBilaga.SelectedIndex = i;
                    Found = true;
                    break;
                }
            }
            if (!Found && HBChooseBilaga.Items.Count > 0)
            {
                HBChooseBilaga.SelectedIndex = 0;
            }

            // In the example Diff was negative, so the label stored in 370000053 is "Överskjutande
            // skatt".
            if (B_Diff)
            {
                HB_Overskjutande_KvarSkatt.Text = "Kvarskatt";
                WinSkattMain.Instance.AnyForm.SetField(370000053, "Kvarskatt", 1);
            }
            else
            {
                HB_Overskjutande_KvarSkatt.Text = "Överskjutande skatt";
                WinSkattMain.Instance.AnyForm.SetField(370000053, "Överskjutande skatt", 1);
            }

            // In the example Summa was negative, giving "Att återfå" in 370000052.
            if (B_Summa)
            {
                HB_AttFa_AttBetalaBlock.Text = "Att betala";
                WinSkattMain.Instance.AnyForm.SetField(370000052, "Att betala", 1);
            }
            else
            {
                HB_AttFa_AttBetalaBlock.Text = "Att återfå";
                WinSkattMain.Instance.AnyForm.SetField(370000052, "Att återfå", 1);
            }

            // Parsed as in the copying branch: the suffix after the first dash, or 1 when it is
            // absent or not a number.
            string[] CurrentRecommended = WinSkattMain.Instance.AnyForm.GetXField(370000003, 1, null).Split('-');
            long MultiplicationNumber = 1;
            if (CurrentRecommended.Length > 1 && !long.TryParse(CurrentRecommended[1], out MultiplicationNumber))
                MultiplicationNumber = 1;
            // Form 846 is refreshed only if it is the active form, has the same instance number as
            // the code's suffix and the code is not an INK4 code. This runs last, so it sees every
            // field written above.
            if ((WinSkattMain.Instance.ActiveForm != null)
            && (WinSkattMain.Instance.ActiveForm.FormNo == 846)
            && (MultiplicationNumber == ((FormControlEvent)WinSkattMain.Instance.ActiveForm).MultNo)
            && (!CurrentRecommended[0].Contains("INK4")))
            {
                ((FormControlEvent)WinSkattMain.Instance.ActiveForm).PreProcessForm();
                // Controls are redrawn after PreProcessForm so they show the values it produced.
                WinSkattMain.Instance.ActiveForm.UpdateCtrls();
            }
        }
    }
}
