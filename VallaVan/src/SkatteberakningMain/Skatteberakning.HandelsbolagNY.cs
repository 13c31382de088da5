/*
 * Builds the tax summary kept in form 375, copy 1, and shows it in this window. Every value lives
 * in the shared WinSkattMain.Instance.AnyForm field store. When the summary is in automatic mode,
 * source amounts are first copied in from one other form, chosen by the attachment text stored in
 * field 375000003: form 140 or 217 for INK4 choices, form 412 or 409 for coded choices. The method
 * then derives the tax amounts and the final balance, writes them back, and updates the controls.
 * Last, it refreshes the active form 846 when it matches the chosen attachment.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using WinSkattMainClass;
using CoreMainForm;

namespace SkatteberakningMain
{
	/// <summary>
	/// Interaction logic for Skatteberakning.xaml
	/// </summary>
	public partial class Skatteberakning : Window
	{
        /// <summary>
        /// Copying comes first, the tax amounts next, then the balance, then the controls, because
        /// each step reads fields the one before it wrote.
        /// </summary>
        void HandeslbolagNYSummering()
        {
            // On first use, form 375 is created with field 375000005 set to 1. Field 375000003 is
            // filled from GetRecommendedFromActiveForm only when the combo box has a selection;
            // otherwise it keeps whatever it already holds.
            if (!WinSkattMain.Instance.AnyForm.FormExist(375, 1))
            {
                WinSkattMain.Instance.CreateForm(375, 1);
                WinSkattMain.Instance.AnyForm.SetField(375000005, 1);
                if (HBNYChooseBilaga.SelectedItem != null)
                {
                    WinSkattMain.Instance.AnyForm.SetField(375000003, GetRecommendedFromActiveForm());
                }
            }
            // Copying happens only when 375000005 is 0, which the radio buttons below show as
            // automatic. Form 140 is tested first, so when both 140 and 217 exist only 140 is
            // read. "INK4" is matched as a substring.
            if (WinSkattMain.Instance.AnyForm.GetField(375000005, 1) == 0 && WinSkattMain.Instance.AnyForm.FormExist(140, 1) && WinSkattMain.Instance.AnyForm.GetXField(375000003, 1).Contains("INK4"))
            {
                WinSkattMain.Instance.AnyForm.SetField(375000010, WinSkattMain.Instance.AnyForm.GetField(140000112, 1));
                WinSkattMain.Instance.AnyForm.SetField(375000011, WinSkattMain.Instance.AnyForm.GetField(140000111, 1));
                // The stored value is the difference passed through PosValue, e.g. 80000 − 20000 =
                // 60000.
                WinSkattMain.Instance.AnyForm.SetField(375000015, CoreCommonTypes.CTMath.PosValue(WinSkattMain.Instance.AnyForm.GetField(140000110, 1) - WinSkattMain.Instance.AnyForm.GetField(140000113, 1)));
                WinSkattMain.Instance.AnyForm.SetField(375000170, WinSkattMain.Instance.AnyForm.GetField(140000076, 1));
                WinSkattMain.Instance.AnyForm.SetField(375000060, WinSkattMain.Instance.AnyForm.GetField(140000130, 1));
                WinSkattMain.Instance.AnyForm.SetField(375000061, WinSkattMain.Instance.AnyForm.GetField(140000132, 1));
                WinSkattMain.Instance.AnyForm.SetField(375000062, WinSkattMain.Instance.AnyForm.GetField(140000075, 1));
                WinSkattMain.Instance.AnyForm.SetField(375000063, WinSkattMain.Instance.AnyForm.GetField(140000073, 1));
                WinSkattMain.Instance.AnyForm.SetField(375000064, WinSkattMain.Instance.AnyForm.GetField(140000074, 1));
                WinSkattMain.Instance.AnyForm.SetField(375000065, WinSkattMain.Instance.AnyForm.GetField(140000081, 1));
                WinSkattMain.Instance.AnyForm.SetField(375000066, WinSkattMain.Instance.AnyForm.GetField(140000086, 1));
                WinSkattMain.Instance.AnyForm.SetField(375000067, WinSkattMain.Instance.AnyForm.GetField(140000090, 1));
                WinSkattMain.Instance.AnyForm.SetField(375000068, WinSkattMain.Instance.AnyForm.GetField(140000134, 1));
            }
            else if (WinSkattMain.Instance.AnyForm.GetField(375000005, 1) == 0 && WinSkattMain.Instance.AnyForm.FormExist(217, 1) && WinSkattMain.Instance.AnyForm.GetXField(375000003, 1).Contains("INK4"))
            {
                // Same field mapping as the form 140 branch, using form 217's field IDs.
                WinSkattMain.Instance.AnyForm.SetField(375000010, WinSkattMain.Instance.AnyForm.GetField(217000112, 1));
                WinSkattMain.Instance.AnyForm.SetField(375000011, WinSkattMain.Instance.AnyForm.GetField(217000111, 1));
                WinSkattMain.Instance.AnyForm.SetField(375000015, CoreCommonTypes.CTMath.PosValue(WinSkattMain.Instance.AnyForm.GetField(217000110, 1) - WinSkattMain.Instance.AnyForm.GetField(217000113, 1)));
                WinSkattMain.Instance.AnyForm.SetField(375000170, WinSkattMain.Instance.AnyForm.GetField(217000076, 1));
                WinSkattMain.Instance.AnyForm.SetField(375000060, WinSkattMain.Instance.AnyForm.GetField(217000130, 1));
                WinSkattMain.Instance.AnyForm.SetField(375000061, WinSkattMain.Instance.AnyForm.GetField(217000132, 1));
                WinSkattMain.Instance.AnyForm.SetField(375000062, WinSkattMain.Instance.AnyForm.GetField(217000075, 1));
                WinSkattMain.Instance.AnyForm.SetField(375000063, WinSkattMain.Instance.AnyForm.GetField(217000073, 1));
                WinSkattMain.Instance.AnyForm.SetField(375000064, WinSkattMain.Instance.AnyForm.GetField(217000074, 1));
                WinSkattMain.Instance.AnyForm.SetField(375000065, WinSkattMain.Instance.AnyForm.GetField(217000081, 1));
                WinSkattMain.Instance.AnyForm.SetField(375000066, WinSkattMain.Instance.AnyForm.GetField(217000086, 1));
                WinSkattMain.Instance.AnyForm.SetField(375000067, WinSkattMain.Instance.AnyForm.GetField(217000090, 1));
                WinSkattMain.Instance.AnyForm.SetField(375000068, WinSkattMain.Instance.AnyForm.GetField(217000134, 1));
            }
            else if (WinSkattMain.Instance.AnyForm.GetField(375000005, 1) == 0 && !WinSkattMain.Instance.AnyForm.GetXField(375000003, 1).Contains("INK4"))
            {
                // Non-INK4 choices read "number-copy"; with no dash, or a non-numeric part after
                // the dash, the copy number defaults to 1.
                string[] sChoose = WinSkattMain.Instance.AnyForm.GetXField(375000003, 1).Split('-');
                long kvnummer = 1;
                if (sChoose.Length > 1 && !long.TryParse(sChoose[1], out kvnummer))
                {
                    // long.TryParse writes 0 to its out argument when it fails, so 1 has to be
                    // restored here; "4313-x" therefore reads copy 1, while "4313-2" reads copy 2.
                    kvnummer = 1;
                }
                // Form 412 is always read from copy 1, whatever copy number was parsed, and only
                // field 375000015 is updated.
                if (WinSkattMain.Instance.AnyForm.FormExist(412, 1) && sChoose[0].Trim() == "4620")
                {
                    WinSkattMain.Instance.AnyForm.SetField(375000015, WinSkattMain.Instance.AnyForm.GetField(412005039, 1));
                }
                // Only this branch writes 375000032. For every other choice, that field keeps the
                // value it already had.
                if (WinSkattMain.Instance.AnyForm.FormExist(409, kvnummer) && sChoose[0].Trim() == "4313")
                {
                    WinSkattMain.Instance.AnyForm.SetField(375000170, WinSkattMain.Instance.AnyForm.GetField(409000052, kvnummer));
                    WinSkattMain.Instance.AnyForm.SetField(375000060, WinSkattMain.Instance.AnyForm.GetField(409000057, kvnummer));
                    WinSkattMain.Instance.AnyForm.SetField(375000061, WinSkattMain.Instance.AnyForm.GetField(409000058, kvnummer));
                    WinSkattMain.Instance.AnyForm.SetField(375000062, WinSkattMain.Instance.AnyForm.GetField(409000059, kvnummer));
                    WinSkattMain.Instance.AnyForm.SetField(375000063, WinSkattMain.Instance.AnyForm.GetField(409000050, kvnummer));
                    WinSkattMain.Instance.AnyForm.SetField(375000064, WinSkattMain.Instance.AnyForm.GetField(409000051, kvnummer));
                    WinSkattMain.Instance.AnyForm.SetField(375000067, WinSkattMain.Instance.AnyForm.GetField(409000055, kvnummer));
                    WinSkattMain.Instance.AnyForm.SetField(375000065, WinSkattMain.Instance.AnyForm.GetField(409000053, kvnummer));
                    WinSkattMain.Instance.AnyForm.SetField(375000066, WinSkattMain.Instance.AnyForm.GetField(409000054, kvnummer));
                    WinSkattMain.Instance.AnyForm.SetField(375000068, WinSkattMain.Instance.AnyForm.GetField(409000056, kvnummer));
                    WinSkattMain.Instance.AnyForm.SetField(375000010, WinSkattMain.Instance.AnyForm.GetField(409000034, kvnummer));
                    WinSkattMain.Instance.AnyForm.SetField(375000011, WinSkattMain.Instance.AnyForm.GetField(409000033, kvnummer));
                    WinSkattMain.Instance.AnyForm.SetField(375000015, WinSkattMain.Instance.AnyForm.GetField(409000032, kvnummer));
                    WinSkattMain.Instance.AnyForm.SetField(375000032, WinSkattMain.Instance.AnyForm.GetField(409000035, kvnummer));
                }
            }
            // Runs before the tax amounts below are read from the 375 fields.
            HandelsbolagNySummering(0);
            // 15% of field 011 plus 30% of field 010, each passed through RoundDown with 100 as
            // its first argument before it is weighted.
            WinSkattMain.Instance.AnyForm.SetField(375000012, 0.15 * CoreCommonTypes.CTMath.RoundDown(100, WinSkattMain.Instance.AnyForm.GetField(375000011, 1)) + 0.3 * CoreCommonTypes.CTMath.RoundDown(100, WinSkattMain.Instance.AnyForm.GetField(375000010, 1)));
            // Example: 0.2426 × 100000 = 24260 before RoundDown(1, …).
            WinSkattMain.Instance.AnyForm.SetField(375000016, CoreCommonTypes.CTMath.RoundDown(1, 0.2426 * WinSkattMain.Instance.AnyForm.GetField(375000015, 1)));
            // Ten amounts, each with its own rate, are rounded one term at a time and then added.
            // The result can therefore differ from rounding the weighted total once.
            WinSkattMain.Instance.AnyForm.SetField(375000026, CoreCommonTypes.CTMath.RoundDown(1, 0.004 * WinSkattMain.Instance.AnyForm.GetField(375000170, 1)) + CoreCommonTypes.CTMath.RoundDown(1, 0.0075 * WinSkattMain.Instance.AnyForm.GetField(375000060, 1)) + CoreCommonTypes.CTMath.RoundDown(1, 0.00375 * WinSkattMain.Instance.AnyForm.GetField(375000061, 1)) + CoreCommonTypes.CTMath.RoundDown(1, 0.01 * WinSkattMain.Instance.AnyForm.GetField(375000062, 1)) + CoreCommonTypes.CTMath.RoundDown(1, 0.003 * WinSkattMain.Instance.AnyForm.GetField(375000063, 1)) + CoreCommonTypes.CTMath.RoundDown(1, 0.0015 * WinSkattMain.Instance.AnyForm.GetField(375000064, 1)) + CoreCommonTypes.CTMath.RoundDown(1, 0.01 * WinSkattMain.Instance.AnyForm.GetField(375000065, 1)) + CoreCommonTypes.CTMath.RoundDown(1, 0.005 * WinSkattMain.Instance.AnyForm.GetField(375000066, 1)) + CoreCommonTypes.CTMath.RoundDown(1, 0.028 * WinSkattMain.Instance.AnyForm.GetField(375000067, 1)) + CoreCommonTypes.CTMath.RoundDown(1, 0.002 * WinSkattMain.Instance.AnyForm.GetField(375000068, 1)));
            // Must follow the three SetField calls above, since it combines the fields they just
            // wrote.
            WinSkattMain.Instance.AnyForm.SetField(375000030, WinSkattMain.Instance.AnyForm.SumFields("1", 375000012, 375000016, 375000026));

            // This sum is not stored in a field; it is used in the balance and shown in the
            // supplementary-payment box.
            var SkatteavdragKomplBet = WinSkattMain.Instance.AnyForm.GetField(375000034, 1) + WinSkattMain.Instance.AnyForm.GetField(375000036, 1) + WinSkattMain.Instance.AnyForm.GetField(375000038, 1);

            // When 375000158 is 1, field 159 is rebuilt from 157, kept positive when 160 is 1 and
            // negated otherwise. When 158 is 0 and 160 is 1, the value already in 159 is made
            // positive. In every other case, 159 is left as it is.
            if (WinSkattMain.Instance.AnyForm.GetField(375000158, 1) == 1)
            {
                if (WinSkattMain.Instance.AnyForm.GetField(375000160, 1) == 1)
                {
                    WinSkattMain.Instance.AnyForm.SetField(375000159, WinSkattMain.Instance.AnyForm.GetField(375000157, 1));
                }
                else
                {
                    WinSkattMain.Instance.AnyForm.SetField(375000159, -(WinSkattMain.Instance.AnyForm.GetField(375000157, 1)));
                }
            }
            else if (WinSkattMain.Instance.AnyForm.GetField(375000158, 1) == 0 && WinSkattMain.Instance.AnyForm.GetField(375000160, 1) == 1)
            {
                WinSkattMain.Instance.AnyForm.SetField(375000159, CoreCommonTypes.CTMath.AbsValue(WinSkattMain.Instance.AnyForm.GetField(375000159, 1)));
            }
            // This signed value is subtracted in the balance, so a negative 159 increases the
            // amount owed.
            double Overskjutande = WinSkattMain.Instance.AnyForm.GetField(375000159, 1);

            // Example: 030 = 50000, 032 = 30000, supplementary payments = 5000 and 069 = 0 give
            // 15000. With 159 = 2000, the next line gives 13000; with 159 = −2000, it gives 17000.
            double tmpSummaSkatter = WinSkattMain.Instance.AnyForm.GetField(375000030, 1) - WinSkattMain.Instance.AnyForm.GetField(375000032, 1) - SkatteavdragKomplBet + WinSkattMain.Instance.AnyForm.GetField(375000069, 1);
            double AttFaAttbetala = tmpSummaSkatter - Overskjutande;

            // The signs are captured before the absolute values are taken. A zero result counts as
            // the owing side. After this point, only the label fields 375000053 and 375000052
            // record the direction.
            bool Kvarskatt = tmpSummaSkatter >= 0;
            bool Attbetala = AttFaAttbetala >= 0;
            tmpSummaSkatter = CoreCommonTypes.CTMath.AbsValue(tmpSummaSkatter);
            Overskjutande = CoreCommonTypes.CTMath.AbsValue(Overskjutande);
            AttFaAttbetala = CoreCommonTypes.CTMath.AbsValue(AttFaAttbetala);

            // Fields 040, 042 and 044 hold magnitudes only. For example, a balance of −4000 is
            // stored as 4000 with the label "Överskjutande skatt".
            WinSkattMain.Instance.AnyForm.SetField(375000040, tmpSummaSkatter);
            WinSkattMain.Instance.AnyForm.SetField(375000042, Overskjutande);
            WinSkattMain.Instance.AnyForm.SetField(375000044, AttFaAttbetala);

            // Each box shows the field it is given here. HB_overskjutandeskattNY shows 040 and
            // HB_RantaNY shows 042, and only those last two calls pass true to FormatInput.
            HB_LoneskattNY.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(375000016, 1));
            HB_AvkastningsskattNY.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(375000012, 1));
            HB_FastighetsskattNY.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(375000026, 1));
            HB_Summa_skatterNY.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(375000030, 1));
            HB_SkatteavdragNY.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(375000032, 1));
            HB_KompletteringsbetalningNY.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(SkatteavdragKomplBet);
            HB_overskjutandeskattNY.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(375000040, 1));
            HB_RantaNY.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(375000042, 1), true);
            HB_ATT_fa_betalaNY.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(375000044, 1), true);
            HB_ForseningsavgiftNY.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(375000069, 1));
            // The comment box is replaced with a single paragraph holding the text of field
            // 375000050.
            HB_KommentarerNY.Document.Blocks.Clear();
            HB_KommentarerNY.Document.Blocks.Add(new Paragraph(new Run(WinSkattMain.Instance.AnyForm.GetXField(375000050, 1))));
            HB_Visa_pa_utskriftNY.IsChecked = CoreCommonTypes.FormatString.DoubleToBool(WinSkattMain.Instance.AnyForm.GetField(375000051, 1));
            // Only the values 1 and 0 check a radio button; any other value in 375000005 leaves
            // both unchecked.
            HB_ManuelltNY.IsChecked = WinSkattMain.Instance.AnyForm.GetField(375000005, 1) == 1;
            HB_AutoNY.IsChecked = WinSkattMain.Instance.AnyForm.GetField(375000005, 1) == 0;
            // The control is disabled while 158 is 1, because 159 is then rebuilt from 157 on
            // every run.
            HB_Ranta.IsEnabled = WinSkattMain.Instance.AnyForm.GetField(375000158, 1) == 1 ? false : true;
            string valdBilaga = WinSkattMain.Instance.AnyForm.GetXField(375000003, 1);
            bool Found = false;
            // The stored choice is matched against each item's content text. The first exact match
            // is selected.
            for (int i = 0; i < HBNYChooseBilaga.Items.Count; i++)
            {
                if (valdBilaga == (HBNYChooseBilaga.Items[i] as ComboBoxItem).Content.ToString())
                {
                    HBNYChooseBilaga.SelectedIndex = i;
                    Found = true;
                    break;
                }
            }
            // With no match, the first item is shown, although field 375000003 itself is not
            // changed here.
            if (!Found && HBNYChooseBilaga.Items.Count > 0)
            {
                HBNYChooseBilaga.SelectedIndex = 0;
            }

            // Each label is written both to the window and to its field, so the stored form
            // carries the same wording that is displayed.
            if (Kvarskatt)
            {
                HB_Overskjutande_KvarSkattNY.Text = "Kvarskatt";
                WinSkattMain.Instance.AnyForm.SetField(375000053, "Kvarskatt");
            }
            else
            {
                HB_Overskjutande_KvarSkattNY.Text = "Överskjutande skatt";
                WinSkattMain.Instance.AnyForm.SetField(375000053, "Överskjutande skatt");
            }
            if (Attbetala)
            {
                HB_AttFa_AttBetalaBlockNY.Text = "Att betala";
                WinSkattMain.Instance.AnyForm.SetField(375000052, "Att betala");
            }
            else
            {
                HB_AttFa_AttBetalaBlockNY.Text = "Att återfå";
                WinSkattMain.Instance.AnyForm.SetField(375000052, "Att återfå");
            }
            // The choice is parsed the same way as in the copying step, so a missing or
            // non-numeric copy part again gives 1.
            string[] codeAndMultNo = WinSkattMain.Instance.AnyForm.GetXField(375000003, 1).Split('-');
            long bilagaMultNo = 1;
            if (codeAndMultNo.Length > 1 && !long.TryParse(codeAndMultNo[1], out bilagaMultNo))
            {
                bilagaMultNo = 1;
            }
            // The active form is refreshed only when it is form 846, its MultNo equals the parsed
            // copy number, and the choice is not an INK4 one. For example, "4313-2" refreshes an
            // active 846 form whose MultNo is 2.
            if (WinSkattMain.Instance.ActiveForm != null && WinSkattMain.Instance.ActiveForm.FormNo == 846 && bilagaMultNo == ((FormControlEvent)WinSkattMain.Instance.ActiveForm).MultNo && !codeAndMultNo[0].Contains("INK4"))
            {
                ((FormControlEvent)WinSkattMain.Instance.ActiveForm).PreProcessForm();
                // Called after PreProcessForm, so the controls show whatever that call changed.
                WinSkattMain.Instance.ActiveForm.UpdateCtrls();
            }
        }
	}
}
