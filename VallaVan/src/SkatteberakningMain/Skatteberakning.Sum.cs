/*
 * Copies print-visibility checkboxes and a non-profit flag into form fields, and recomputes a tax
 * summary shown in a shared output text block. CheckBox_Click maps each checkbox name to a form
 * number and a field id, and writes 1 or 0 only when that form exists. IdeelForening writes the
 * flag to a form chosen by the current calculation type, then calls Sum with the matching key. Sum
 * runs the summary routine for a short key, then builds the output line from the label and amount
 * blocks that routine fills.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using WinSkattMainClass;

namespace SkatteberakningMain
{
    public partial class Skatteberakning
    {
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            CheckBox obj = sender as CheckBox;
            if (obj == null) return;
            // Each field id is the form number followed by a six-digit field number, so form 900
            // with field 005139 gives 900005139. A checkbox name not listed here changes nothing.
            switch (obj.Name)
            {
                case "Fysiker_Visa_pa_utskrift":
                    // IsChecked is nullable, and GetValueOrDefault turns an unset state into
                    // false, which stores 0. The FormExist check keeps the write away from a form
                    // that is not present.
                    if (WinSkattMain.Instance.AnyForm.FormExist(900, 1))
                        WinSkattMain.Instance.AnyForm.SetField(900005139L, (object) (Fysiker_Visa_pa_utskrift.IsChecked.GetValueOrDefault() ? 1 : 0), 1L);
                    break;
                case "FysikerNY_Visa_pa_utskrift":
                    if (WinSkattMain.Instance.AnyForm.FormExist(910, 1))
                        WinSkattMain.Instance.AnyForm.SetField(910005139L, (object) (FysikerNY_Visa_pa_utskrift.IsChecked.GetValueOrDefault() ? 1 : 0), 1L);
                    break;
                case "Aktiebolag_Visa_pa_utskrift":
                    if (WinSkattMain.Instance.AnyForm.FormExist(905, 1))
                        WinSkattMain.Instance.AnyForm.SetField(905005139L, (object) (Aktiebolag_Visa_pa_utskrift.IsChecked.GetValueOrDefault() ? 1 : 0), 1L);
                    break;
                case "AktiebolagNY_Visa_pa_utskrift":
                    if (WinSkattMain.Instance.AnyForm.FormExist(915, 1))
                        WinSkattMain.Instance.AnyForm.SetField(915005139L, (object) (AktiebolagNY_Visa_pa_utskrift.IsChecked.GetValueOrDefault() ? 1 : 0), 1L);
                    break;
                case "Stiftelse_Visa_pa_utskrift":
                    if (WinSkattMain.Instance.AnyForm.FormExist(920, 1))
                        WinSkattMain.Instance.AnyForm.SetField(920005139L, (object) (Stiftelse_Visa_pa_utskrift.IsChecked.GetValueOrDefault() ? 1 : 0), 1L);
                    break;
                case "StiftelseNY_Visa_pa_utskrift":
                    if (WinSkattMain.Instance.AnyForm.FormExist(925, 1))
                        WinSkattMain.Instance.AnyForm.SetField(925005139L, (object) (StiftelseNY_Visa_pa_utskrift.IsChecked.GetValueOrDefault() ? 1 : 0), 1L);
                    break;
                // Both HB forms use field 000051 rather than 005139, so their ids come out as
                // 370000051 and 375000051.
                case "HB_Visa_pa_utskrift":
                    if (WinSkattMain.Instance.AnyForm.FormExist(370, 1))
                        WinSkattMain.Instance.AnyForm.SetField(370000051L, (object) (HB_Visa_pa_utskrift.IsChecked.GetValueOrDefault() ? 1 : 0), 1L);
                    break;
                case "HB_Visa_pa_utskriftNY":
                    if (WinSkattMain.Instance.AnyForm.FormExist(375, 1))
                        WinSkattMain.Instance.AnyForm.SetField(375000051L, (object) (HB_Visa_pa_utskriftNY.IsChecked.GetValueOrDefault() ? 1 : 0), 1L);
                    break;
            }
        }

        /// <summary>
        /// Reads the named Stiftelse checkboxes rather than the sender, which is only checked for
        /// null.
        /// </summary>
        private void IdeelForening(object sender, RoutedEventArgs e)
        {
            CheckBox obj = sender as CheckBox;
            if (obj == null) return;
            // Every type other than Stiftelse takes the else branch, which writes form 925 and
            // sums with "SSNY". Either branch sums after writing, so the summary sees the new
            // flag.
            if (typeOfBerakning == Skatteberakning.TypeOfBerakning.Stiftelse)
            {
                WinSkattMain.Instance.AnyForm.SetField(920000033L, (object) (Stiftelse_IdeelForening.IsChecked.GetValueOrDefault() ? 1 : 0), 1L);
                Sum("SS");
            }
            else
            {
                WinSkattMain.Instance.AnyForm.SetField(925000033L, (object) (Stiftelse_IdeelForeningNY.IsChecked.GetValueOrDefault() ? 1 : 0), 1L);
                Sum("SSNY");
            }
        }

        /// <summary>
        /// The output block is looked up by name on the main window each call. aChoice reaches the
        /// six summary routines other than the two HB ones, which take no argument.
        /// </summary>
        public void Sum(string name, long aChoice = 0)
        {
            TextBlock TextBlock_Output = WinSkattMain.Instance.MainWindow.FindName("SB_Output") as TextBlock;
            // An unknown key runs no routine and leaves the output text as it was.
            switch (name)
            {
                case "SB":
                    FysikerSummering(aChoice);
                    // The summary routine must run first so the label and amount blocks hold fresh
                    // values; a label "Att betala" and amount "1 200" give "Skatt att betala: 1
                    // 200".
                    TextBlock_Output.Text = "Skatt " + Fysiker_AttFa_AttBetalaBlock.Text.ToLower() + ": " + Fysiker_ATT_aterfa_betala.Text;
                    break;
                case "SBNY":
                    FysikerNYSummering(aChoice);
                    TextBlock_Output.Text = "Skatt " + FysikerNY_AttFa_AttBetalaBlock.Text.ToLower() + ": " + FysikerNY_ATT_aterfa_betala.Text;
                    break;
                case "BS":
                    AktiebolagSummering(aChoice);
                    TextBlock_Output.Text = "Skatt " + AttFa_AttBetalaBlock.Text.ToLower() + ": " + Aktiebolag_ATT_fa_betala.Text;
                    break;
                case "BSNY":
                    AktiebolagNYSummering(aChoice);
                    TextBlock_Output.Text = "Skatt " + AttFa_AttBetalaBlockNY.Text.ToLower() + ": " + Aktiebolag_ATT_aterfa_betalaNY.Text;
                    break;
                case "SS":
                    StiftelseSummering(aChoice);
                    TextBlock_Output.Text = "Skatt " + AttFa_AttBetalaBlockSS.Text.ToLower() + ": " + Stiftelse_ATT_fa_betala.Text;
                    break;
                case "SSNY":
                    StiftelseNYSummering(aChoice);
                    TextBlock_Output.Text = "Skatt " + AttFa_AttBetalaBlockNYSS.Text.ToLower() + ": " + Stiftelse_ATT_aterfa_betalaNY.Text;
                    break;
                case "SH":
                    HandeslbolagSummering();
                    TextBlock_Output.Text = "Skatt " + HB_AttFa_AttBetalaBlock.Text.ToLower() + ": " + HB_ATT_fa_betala.Text;
                    break;
                case "SHNY":
                    HandeslbolagNYSummering();
                    TextBlock_Output.Text = "Skatt " + HB_AttFa_AttBetalaBlockNY.Text.ToLower() + ": " + HB_ATT_fa_betalaNY.Text;
                    break;
            }
        }
    }
}
