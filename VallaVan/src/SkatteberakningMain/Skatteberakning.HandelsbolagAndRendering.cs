/*
 * Carries data between numbered form fields and the trading-partnership tax calculations, keeps
 * dependent form views in step, and runs deferred recalculation and layout work for the window.
 * HandelsbolagSummering and HandelsbolagNySummering follow the same pattern: make sure the form
 * exists, load its fields into an input and an output object, set the choice, call Compute, then
 * write every field back. Update_Rendering does work only when the flags UpdateBerakning or
 * Update_Layout are set, and clears each flag before acting on it. Kommentarer_LostFocus stores
 * the comment text in a form and field chosen by the current calculation type.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ActiproSoftware.Windows.Controls.Ribbon;
using CoreCommonTypes;
using CoreFormModel;
using CoreMainForm;
using CoreWarningManager;
using SkatteberakningAt2013;
using WinSkattMainClass;

namespace SkatteberakningMain
{
    /// <summary>
    /// Interaction logic for Skatteberakning.xaml
    /// </summary>
    public partial class Skatteberakning : Window
    {
        /// <summary>
        /// Calculate 370
        /// </summary>
        /// <param name="aChoice"></param>
        private void HandelsbolagSummering(long aChoice)
        {
            // Input
            Handelsbolag_Indata dataHB = new Handelsbolag_Indata();

            // Output
            Handelsbolag_Utdata outData = new Handelsbolag_Utdata();

            // Berakning
            Handelsbolag berakning = new Handelsbolag(dataHB, outData);

            // Instance 1 of form 370 is created if missing, so every GetField, GetXField and
            // SetField call below has a form to act on.
            if (!WinSkattMain.Instance.AnyForm.FormExist(370, 1))
                WinSkattMain.Instance.CreateForm(370, 1);

            // Normal intperiod
            dataHB.kiRantaBasRantaDatum = WinSkattMain.Instance.AnyForm.GetXField(370000150, 1);
            // Field numbers are the form number times 1,000,000 plus a field index, e.g. 370000150
            // = 370 × 1,000,000 + 150. The date-like fields go through GetXField and the numeric
            // ones through GetField.
            dataHB.kiRantaBasRantaDatumAndrat = WinSkattMain.Instance.AnyForm.GetXField(370000151, 1);
            dataHB.kiRantaBeslutsDatum = WinSkattMain.Instance.AnyForm.GetXField(370000152, 1);
            dataHB.kiRantaBetalningDatum = WinSkattMain.Instance.AnyForm.GetXField(370000153, 1);
            dataHB.kiRantaKomplDatum2 = WinSkattMain.Instance.AnyForm.GetXField(370000154, 1);
            dataHB.kiRantaBasRanta = WinSkattMain.Instance.AnyForm.GetField(370000155, 1);
            dataHB.kiRantaBasRantaAndrat = WinSkattMain.Instance.AnyForm.GetField(370000156, 1);
            dataHB.kiRantaBeraknad = WinSkattMain.Instance.AnyForm.GetField(370000157, 1);
            // The stored number counts as true only when it is exactly 1. Any other value,
            // including 0, reads as false.
            dataHB.kiRantaAutoCalculate = WinSkattMain.Instance.AnyForm.GetField(370000158, 1) == 1;
            dataHB.kiRanta = WinSkattMain.Instance.AnyForm.GetField(370000159, 1);
            // This flag is loaded into the output object rather than the input. Compute therefore
            // starts from the stored value, and the value is written back from outData at the end.
            outData.kiRantaIsIntakt = WinSkattMain.Instance.AnyForm.GetField(370000160, 1) == 1;
            dataHB.betaltSenastFeb10 = WinSkattMain.Instance.AnyForm.GetField(370000034, 1);
            dataHB.betaltSenastMaj03 = WinSkattMain.Instance.AnyForm.GetField(370000036, 1);
            dataHB.saldoPaSkattekonto = WinSkattMain.Instance.AnyForm.GetField(370000038, 1);
            // Both tax totals are preloaded into outData before Compute. If Compute leaves them
            // unchanged, the existing values are simply written back to fields 370000030 and
            // 370000032.
            outData.slutligSkatt = WinSkattMain.Instance.AnyForm.GetField(370000030, 1);
            outData.preliminarSkatt = WinSkattMain.Instance.AnyForm.GetField(370000032, 1);

            // The choice passed by the caller must be assigned before Compute, because Compute is
            // called immediately afterwards with no other way to receive it.
            berakning.choice = aChoice;

            // The write-back below reads from the same dataHB and outData objects that were handed
            // to the Handelsbolag constructor. Whatever Compute changes in them therefore reaches
            // the form.
            berakning.Compute();

            // SET DATA
            // Normal intperiod
            WinSkattMain.Instance.AnyForm.SetField(370000150, dataHB.kiRantaBasRantaDatum, 1);
            // The write-back mirrors the read list field for field, including the input fields. A
            // field added to one list must be added to the other, or its computed value is lost or
            // it is never fed in.
            WinSkattMain.Instance.AnyForm.SetField(370000151, dataHB.kiRantaBasRantaDatumAndrat, 1);
            WinSkattMain.Instance.AnyForm.SetField(370000152, dataHB.kiRantaBeslutsDatum, 1);
            WinSkattMain.Instance.AnyForm.SetField(370000153, dataHB.kiRantaBetalningDatum, 1);
            WinSkattMain.Instance.AnyForm.SetField(370000154, dataHB.kiRantaKomplDatum2, 1);
            WinSkattMain.Instance.AnyForm.SetField(370000155, dataHB.kiRantaBasRanta, 1);
            WinSkattMain.Instance.AnyForm.SetField(370000156, dataHB.kiRantaBasRantaAndrat, 1);
            WinSkattMain.Instance.AnyForm.SetField(370000157, dataHB.kiRantaBeraknad, 1);
            // The boolean is stored as 1 or 0, which matches the "== 1" test used when it is read
            // back.
            WinSkattMain.Instance.AnyForm.SetField(370000158, dataHB.kiRantaAutoCalculate ? 1 : 0, 1);
            WinSkattMain.Instance.AnyForm.SetField(370000159, dataHB.kiRanta, 1);
            WinSkattMain.Instance.AnyForm.SetField(370000160, outData.kiRantaIsIntakt ? 1 : 0, 1);
            WinSkattMain.Instance.AnyForm.SetField(370000034, dataHB.betaltSenastFeb10, 1);
            WinSkattMain.Instance.AnyForm.SetField(370000036, dataHB.betaltSenastMaj03, 1);
            WinSkattMain.Instance.AnyForm.SetField(370000038, dataHB.saldoPaSkattekonto, 1);
            WinSkattMain.Instance.AnyForm.SetField(370000030, outData.slutligSkatt, 1);
            WinSkattMain.Instance.AnyForm.SetField(370000032, outData.preliminarSkatt, 1);

        }

        /// <summary>
        /// Calculate 375
        /// </summary>
        /// <param name="aChoice"></param>
        private void HandelsbolagNySummering(long aChoice)
        {
            // Input
            Handelsbolag_Indata_New dataHB = new Handelsbolag_Indata_New();

            // Output
            Handelsbolag_Utdata_New outData = new Handelsbolag_Utdata_New();

            // Berakning
            Handelsbolag_New berakning = new Handelsbolag_New(dataHB, outData);

            // This method mirrors the form 370 path but uses form 375 and the _New input, output
            // and calculation types. Its field numbers are the same indexes under the 375 prefix,
            // e.g. 375000150.
            if (!WinSkattMain.Instance.AnyForm.FormExist(375, 1))
                WinSkattMain.Instance.CreateForm(375, 1);

            // Normal intperiod
            dataHB.kiRantaBasRantaDatum = WinSkattMain.Instance.AnyForm.GetXField(375000150, 1);
            dataHB.kiRantaBasRantaDatumAndrat = WinSkattMain.Instance.AnyForm.GetXField(375000151, 1);
            dataHB.kiRantaBeslutsDatum = WinSkattMain.Instance.AnyForm.GetXField(375000152, 1);
            dataHB.kiRantaBetalningDatum = WinSkattMain.Instance.AnyForm.GetXField(375000153, 1);
            dataHB.kiRantaKomplDatum2 = WinSkattMain.Instance.AnyForm.GetXField(375000154, 1);
            dataHB.kiRantaBasRanta = WinSkattMain.Instance.AnyForm.GetField(375000155, 1);
            dataHB.kiRantaBasRantaAndrat = WinSkattMain.Instance.AnyForm.GetField(375000156, 1);
            dataHB.kiRantaBeraknad = WinSkattMain.Instance.AnyForm.GetField(375000157, 1);
            // As with form 370, only a stored 1 makes automatic calculation true.
            dataHB.kiRantaAutoCalculate = WinSkattMain.Instance.AnyForm.GetField(375000158, 1) == 1;
            dataHB.kiRanta = WinSkattMain.Instance.AnyForm.GetField(375000159, 1);
            // The income flag again lives on the output object, so Compute sees the stored value
            // and its result goes back to field 375000160.
            outData.kiRantaIsIntakt = WinSkattMain.Instance.AnyForm.GetField(375000160, 1) == 1;
            dataHB.betaltSenastFeb10 = WinSkattMain.Instance.AnyForm.GetField(375000034, 1);
            dataHB.betaltSenastMaj03 = WinSkattMain.Instance.AnyForm.GetField(375000036, 1);
            dataHB.saldoPaSkattekonto = WinSkattMain.Instance.AnyForm.GetField(375000038, 1);
            outData.slutligSkatt = WinSkattMain.Instance.AnyForm.GetField(375000030, 1);
            outData.preliminarSkatt = WinSkattMain.Instance.AnyForm.GetField(375000032, 1);

            // The choice is set before Compute so the new calculation runs in the mode the caller
            // asked for.
            berakning.choice = aChoice;

            berakning.Compute();

            // SET DATA
            // Normal intperiod
            WinSkattMain.Instance.AnyForm.SetField(375000150, dataHB.kiRantaBasRantaDatum, 1);
            // The write order matches the read order. Keep both lists aligned when fields change.
            WinSkattMain.Instance.AnyForm.SetField(375000151, dataHB.kiRantaBasRantaDatumAndrat, 1);
            WinSkattMain.Instance.AnyForm.SetField(375000152, dataHB.kiRantaBeslutsDatum, 1);
            WinSkattMain.Instance.AnyForm.SetField(375000153, dataHB.kiRantaBetalningDatum, 1);
            WinSkattMain.Instance.AnyForm.SetField(375000154, dataHB.kiRantaKomplDatum2, 1);
            WinSkattMain.Instance.AnyForm.SetField(375000155, dataHB.kiRantaBasRanta, 1);
            WinSkattMain.Instance.AnyForm.SetField(375000156, dataHB.kiRantaBasRantaAndrat, 1);
            WinSkattMain.Instance.AnyForm.SetField(375000157, dataHB.kiRantaBeraknad, 1);
            WinSkattMain.Instance.AnyForm.SetField(375000158, dataHB.kiRantaAutoCalculate ? 1 : 0, 1);
            WinSkattMain.Instance.AnyForm.SetField(375000159, dataHB.kiRanta, 1);
            WinSkattMain.Instance.AnyForm.SetField(375000160, outData.kiRantaIsIntakt ? 1 : 0, 1);
            WinSkattMain.Instance.AnyForm.SetField(375000034, dataHB.betaltSenastFeb10, 1);
            WinSkattMain.Instance.AnyForm.SetField(375000036, dataHB.betaltSenastMaj03, 1);
            WinSkattMain.Instance.AnyForm.SetField(375000038, dataHB.saldoPaSkattekonto, 1);
            WinSkattMain.Instance.AnyForm.SetField(375000030, outData.slutligSkatt, 1);
            WinSkattMain.Instance.AnyForm.SetField(375000032, outData.preliminarSkatt, 1);
        }

        #region 4314 - 4318

        /// <summary>
        /// Update the currently active 4314
        /// </summary>
        private void UpdateActive4314()
        {
            // The method returns early unless there is an active form, that form is 410, and its
            // own instance (MultNo) exists. The null check comes first so the member accesses
            // after it never run on a null form.
            if (WinSkattMain.Instance.ActiveForm == null || WinSkattMain.Instance.ActiveForm.FormNo != 410 ||
                !WinSkattMain.Instance.ActiveForm.FormExist(410, WinSkattMain.Instance.ActiveForm.MultNo))
                return;
            
            // The income year in field 410000001 and the literal "2014" go through the same
            // StringToLong conversion, so the comparison is numeric. Year 2014 takes its value
            // from form 910, and every other year from form 900.
            if (FormatString.StringToLong(WinSkattMain.Instance.ActiveForm.GetXField(410000001)) == FormatString.StringToLong("2014"))
            {
                // Det är inkomstår 2014, Värdet ska ligga i 3.2.1a
                if (WinSkattMain.Instance.AnyForm.FormExist(910, 1))
                {
                    // Field 410000050 is locked and filled from field 005135 of form 910, so the
                    // user sees the value copied across rather than a manual entry.
                    WinSkattMain.Instance.ActiveForm.SetReadOnlyOnControls(true, true, new long[] {410000050});
                    WinSkattMain.Instance.ActiveForm.SetField(410000050, WinSkattMain.Instance.AnyForm.GetField(910005135, 1));
                }
                else
                {
                    // Without form 910 the field is unlocked and its current value is left
                    // untouched, so it can be entered by hand.
                    WinSkattMain.Instance.ActiveForm.SetReadOnlyOnControls(false, false, new long[] {410000050});      
                }
            }
            else
            {
                // Annat inkomstår, värdet ska ligga i 3.2.1a
                if (WinSkattMain.Instance.AnyForm.FormExist(900, 1))
                {
                    // For years other than 2014 the same lock-and-copy happens, with form 900 as
                    // the source.
                    WinSkattMain.Instance.ActiveForm.SetReadOnlyOnControls(true, true, new long[] { 410000050 });
                    WinSkattMain.Instance.ActiveForm.SetField(410000050, WinSkattMain.Instance.AnyForm.GetField(900005135, 1)); 
                }
                else
                {
                    // Without form 900 the field is unlocked for manual entry and keeps whatever
                    // it already holds.
                    WinSkattMain.Instance.ActiveForm.SetReadOnlyOnControls(false, false, new long[] { 410000050 });      
                }
            }

            // Controls are refreshed only when page 410000 is the one showing. On any other page
            // the new value and read-only state wait until that page is displayed.
            if (WinSkattMain.Instance.ActiveForm.PageNo == 410000)
                WinSkattMain.Instance.ActiveForm.UpdateCtrls();
        }

        /// <summary>
        /// Refreshes the active form only when it is form 335. Any other active form, or none, is
        /// left alone.
        /// </summary>
        private void UpdateActive4318()
        {
            if (WinSkattMain.Instance.ActiveForm == null || WinSkattMain.Instance.ActiveForm.FormNo != 335)
                return;

            // PreProcessForm runs before UpdateCtrls, so the controls are refreshed after
            // preprocessing rather than before it.
            WinSkattMain.Instance.ActiveForm.PreProcessForm();
            WinSkattMain.Instance.ActiveForm.UpdateCtrls();
        }

        #endregion

        /// <summary>
        /// Handles two independent requests in order: a recalculation when UpdateBerakning is set,
        /// then a layout pass when Update_Layout is set. When neither flag is set, nothing happens.
        /// </summary>
        private void Update_Rendering(object sender, EventArgs e)
        {
            if (UpdateBerakning)
            {
                // The flag is cleared before the work starts, so one request produces one run.
                // Anything that sets it again during the work schedules another run.
                UpdateBerakning = false;
                switch (typeOfBerakning)
                {
                    case TypeOfBerakning.Fysiker:
                        // IsChecked is a nullable bool, so "== true" treats an unset (null)
                        // checkbox the same as unchecked. With the box unchecked, no calculation
                        // runs even though the flag was cleared.
                        if (Fysiker_Auto.IsChecked == true)
                        {
                            // Each individual, company and foundation type first gathers values
                            // with its own code, from 1 to 6, before summing. Both partnership
                            // cases skip this step.
                            WinSkattMain.Instance.AnyForm.GetValuesFromForms(1);

                            // The first run after a dialog request uses mode 0 and clears that
                            // request, and later runs use mode 2. For example, with
                            // UpdateDialogBerakning set, Fysiker calls GetValuesFromForms(1) then
                            // Sum("SB", 0). The next time it calls Sum("SB", 2).
                            if (UpdateDialogBerakning)
                            {
                                UpdateDialogBerakning = false;
                                Sum("SB", 0);
                            }
                            else
                                Sum("SB", 2);
                        }
                        break;
                    case TypeOfBerakning.FysikerNY :
                        if (FysikerNY_Auto.IsChecked == true)
                        {
                            // The new-form individual calculation uses gather code 2 and the
                            // "SBNY" key, with the same dialog rule as above.
                            WinSkattMain.Instance.AnyForm.GetValuesFromForms(2);

                            if (UpdateDialogBerakning)
                            {
                                UpdateDialogBerakning = false;
                                Sum("SBNY", 0);
                            }
                            else
                                Sum("SBNY", 2);
                        }
                        break;
                    case TypeOfBerakning.Aktiebolag:
                        if (Aktiebolag_Auto.IsChecked == true)
                        {
                            // Company calculations use gather code 3 with "BS", and the new-form
                            // variant below uses 4 with "BSNY".
                            WinSkattMain.Instance.AnyForm.GetValuesFromForms(3);

                            if (UpdateDialogBerakning)
                            {
                                UpdateDialogBerakning = false;
                                Sum("BS", 0);
                            }
                            else
                                Sum("BS", 2);
                        }
                        break;
                    case TypeOfBerakning.AktiebolagNY :
                        if (Aktiebolag_AutoNY.IsChecked == true)
                        {
                            WinSkattMain.Instance.AnyForm.GetValuesFromForms(4);

                            if (UpdateDialogBerakning)
                            {
                                UpdateDialogBerakning = false;
                                Sum("BSNY", 0);
                            }
                            else
                                Sum("BSNY", 2);
                        }
                        break;
                    case TypeOfBerakning.Stiftelse :
                        if (Stiftelse_Auto.IsChecked == true)
                        {
                            // Foundation calculations use gather code 5 with "SS", and the
                            // new-form variant uses 6 with "SSNY".
                            WinSkattMain.Instance.AnyForm.GetValuesFromForms(5);

                            if (UpdateDialogBerakning)
                            {
                                UpdateDialogBerakning = false;
                                Sum("SS", 0);
                            }
                            else
                                Sum("SS", 2);
                        }
                        break;
                    case TypeOfBerakning.StiftelseNY:
                        if (Stiftelse_AutoNY.IsChecked == true)
                        {
                            WinSkattMain.Instance.AnyForm.GetValuesFromForms(6);

                            if (UpdateDialogBerakning)
                            {
                                UpdateDialogBerakning = false;
                                Sum("SSNY", 0);
                            }
                            else
                                Sum("SSNY", 2);
                        }
                        break;
                    case TypeOfBerakning.Handelsbolag :
                        // Partnership sums always use mode 0 and do not read or clear
                        // UpdateDialogBerakning. That flag stays as it is when a partnership type
                        // is active.
                        if (HB_Auto.IsChecked == true)
                            Sum("SH", 0);
                        break;
                    case TypeOfBerakning.HandelsbolagNY:
                        if (HB_AutoNY.IsChecked == true)
                            Sum("SHNY", 0);
                        break;
                }
            }

            if (Update_Layout)
            {
                // The layout request is cleared up front, like the calculation request above.
                Update_Layout = false;

                // Becomes true only when the checkbox for the current type is checked. It decides
                // whether a full sum runs before the visibility update.
                bool Sumera = false;

                switch (typeOfBerakning)
                {
                    case TypeOfBerakning.Fysiker :
                        if (Fysiker_Auto.IsChecked == true)
                            Sumera = true;
                        // The combo box items are rebuilt only on request, and the request is
                        // cleared first. Each old and new variant pair shares one item set, e.g.
                        // both Fysiker and FysikerNY load "Fysiker".
                        if (UpdateComboBoxItems)
                        {
                            UpdateComboBoxItems = false;
                            SetComboBoxItems("Fysiker");
                        }
                        break;
                    case TypeOfBerakning.FysikerNY :
                        if (FysikerNY_Auto.IsChecked == true)
                            Sumera = true;
                        if (UpdateComboBoxItems)
                        {
                            UpdateComboBoxItems = false;
                            SetComboBoxItems("Fysiker");
                        }
                        break;
                    case TypeOfBerakning.Aktiebolag :
                        if (Aktiebolag_Auto.IsChecked == true)
                            Sumera = true;
                        if (UpdateComboBoxItems)
                        {
                            UpdateComboBoxItems = false;
                            // Both company variants load the "AktieBolag" item set. Its casing
                            // differs from the other keys and is passed exactly as written.
                            SetComboBoxItems("AktieBolag");
                        }
                        break;
                    case TypeOfBerakning.AktiebolagNY :
                        if (Aktiebolag_AutoNY.IsChecked == true)
                            Sumera = true;
                        if (UpdateComboBoxItems)
                        {
                            UpdateComboBoxItems = false;
                            SetComboBoxItems("AktieBolag");
                        }
                        break;
                    case TypeOfBerakning.Stiftelse :
                        if (Stiftelse_Auto.IsChecked == true)
                            Sumera = true;
                        if (UpdateComboBoxItems)
                        {
                            UpdateComboBoxItems = false;
                            SetComboBoxItems("Stiftelse");
                        }
                        break;
                    case TypeOfBerakning.StiftelseNY :
                        if (Stiftelse_AutoNY.IsChecked == true)
                            Sumera = true;
                        if (UpdateComboBoxItems)
                        {
                            UpdateComboBoxItems = false;
                            SetComboBoxItems("Stiftelse");
                        }
                        break;
                    case TypeOfBerakning.Handelsbolag :
                        if (HB_Auto.IsChecked == true)
                            Sumera = true;
                        if (UpdateComboBoxItems)
                        {
                            UpdateComboBoxItems = false;
                            // Both partnership variants load the "Handelsbolag" item set.
                            SetComboBoxItems("Handelsbolag");
                        }
                        break;
                    case TypeOfBerakning.HandelsbolagNY:
                        if (HB_AutoNY.IsChecked == true)
                            Sumera = true;
                        if (UpdateComboBoxItems)
                        {
                            UpdateComboBoxItems = false;
                            SetComboBoxItems("Handelsbolag");
                        }
                        break;
                }

                // These defaults, 0, 0 and false, are passed by ref. GetPreliminarYear fills them,
                // and SetVisibleElements then uses them.
                long inkomstAr = 0;
                long preliminarAr = 0;
                bool enkeltCheck = false;

                // The sum, when enabled, runs before the year lookup. The year lookup and
                // SetVisibleElements run on every layout pass whether or not a sum ran.
                if (Sumera)
                    SumCurrentBerakning(true);

                GetPreliminarYear(ref inkomstAr, ref preliminarAr, ref enkeltCheck);

                SetVisibleElements(inkomstAr, preliminarAr, enkeltCheck, true);
            }
        }

        private void tabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, so the indexer is never reached with
            // an invalid index. CanChangefocus can also suppress the focus handling entirely.
            if (tabControl.SelectedIndex != -1 && CanChangefocus)
            {
                // The "as" cast gives null for an item that is not a TabItem, and that value is
                // passed straight on to TabItem_Focus.
                TabItem tabItem = tabControl.Items[tabControl.SelectedIndex] as TabItem;

                TabItem_Focus(tabItem, null);
            }
        }

        private void Kommentarer_LostFocus(object sender, RoutedEventArgs e)
        {
            // Only RichTextBox senders are handled. Any other sender yields null and the method
            // returns without writing anything.
            RichTextBox richTextBox = sender as RichTextBox;

            if (richTextBox == null)
                return;

            // Each calculation type stores its comment text in its own form. The company and
            // foundation forms use field 005140, the individual forms 010112, and the partnership
            // forms 000050. If the target form does not exist, the text is not stored anywhere.
            switch (typeOfBerakning)
            {
                case TypeOfBerakning.Aktiebolag :
                    // Old-form company comments go to form 905, and the new-form variant below
                    // goes to 915.
                    if (WinSkattMain.Instance.AnyForm.FormExist(905, 1))
                        WinSkattMain.Instance.AnyForm.SetField(905005140, CoreMain.MainCore.GetRichTextBoxText(richTextBox), 1);
                    break;
                case TypeOfBerakning.AktiebolagNY :
                    if (WinSkattMain.Instance.AnyForm.FormExist(915, 1))
                        WinSkattMain.Instance.AnyForm.SetField(915005140, CoreMain.MainCore.GetRichTextBoxText(richTextBox), 1);
                    break;
                case TypeOfBerakning.Stiftelse :
                    // Foundation comments go to form 920, or 925 for the new-form variant.
                    if (WinSkattMain.Instance.AnyForm.FormExist(920, 1))
                        WinSkattMain.Instance.AnyForm.SetField(920005140, CoreMain.MainCore.GetRichTextBoxText(richTextBox), 1);
                    break;
                case TypeOfBerakning.StiftelseNY :
                    if (WinSkattMain.Instance.AnyForm.FormExist(925, 1))
                        WinSkattMain.Instance.AnyForm.SetField(925005140, CoreMain.MainCore.GetRichTextBoxText(richTextBox), 1);
                    break;
                case TypeOfBerakning.Fysiker :
                    // Individual comments go to form 900, or 910 for the new-form variant. These
                    // are the same forms UpdateActive4314 reads its year-dependent value from.
                    if (WinSkattMain.Instance.AnyForm.FormExist(900, 1))
                        WinSkattMain.Instance.AnyForm.SetField(900010112, CoreMain.MainCore.GetRichTextBoxText(richTextBox), 1);
                    break;
                case TypeOfBerakning.FysikerNY :
                    if (WinSkattMain.Instance.AnyForm.FormExist(910, 1))
                        WinSkattMain.Instance.AnyForm.SetField(910010112, CoreMain.MainCore.GetRichTextBoxText(richTextBox), 1);
                    break;
                case TypeOfBerakning.Handelsbolag :
                    // Partnership comments go to form 370 or 375, the same forms that
                    // HandelsbolagSummering and HandelsbolagNySummering read and write.
                    if (WinSkattMain.Instance.AnyForm.FormExist(370, 1))
                        WinSkattMain.Instance.AnyForm.SetField(370000050, CoreMain.MainCore.GetRichTextBoxText(richTextBox), 1);
                    break;
                case TypeOfBerakning.HandelsbolagNY:
                    if (WinSkattMain.Instance.AnyForm.FormExist(375, 1))
                        WinSkattMain.Instance.AnyForm.SetField(375000050, CoreMain.MainCore.GetRichTextBoxText(richTextBox), 1);
                    break;
            }
        }
    }
}
