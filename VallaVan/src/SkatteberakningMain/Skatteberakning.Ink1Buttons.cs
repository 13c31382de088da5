/*
 * Handles the click events of the tax calculation window, plus two helpers: one resets the current
 * tab and one picks a recommended appendix label. Each click handler follows the same order of
 * steps: create a dialog, initialize it with the current calculation kind (typeOfBerakning cast to
 * int), show it modally, then read that dialog class's static Cancel flag. If the flag is false,
 * the handler calls ProcessDialog to write the results back and then SumCurrentBerakning to
 * recompute the totals. The handlers share the typeOfBerakning and typeOfdebitering fields and the
 * WinSkattMain.Instance singleton, whose ActiveForm decides several branches.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WinSkattMainClass;
using SkatteberakningDialogs;
using CoreMainForm;

namespace SkatteberakningMain
{
    /// <summary>
    /// Interaction logic for skatteberakning.xaml
    /// </summary>
    public partial class Skatteberakning : Window
    {
        #region Methods

        /// <summary>
        /// Puts the tab for the current calculation kind back in its start state. It hides that
        /// tab's debitering list, restores the header text for the kind and its year, and sets
        /// typeOfdebitering back to None. The Skatteavdrag and preliminary-tax controls are set per
        /// kind and differ between kinds: the old Aktiebolag and Stiftelse tabs disable
        /// Skatteavdrag, while their NY tabs and both Handelsbolag tabs enable it.
        /// </summary>
        private void ResetCurrentTab()
        {
            // A kind with no case here changes nothing on the tab except the layout pass at the
            // end.
            switch (typeOfBerakning)
            {
                case TypeOfBerakning.AktiebolagNY:
                    Aktiebolag_SkatteavdragNY.IsEnabled = true;
                    Aktiebolag_DebiteringsforteckningNY.Visibility = Visibility.Collapsed;
                    AktiebolagNY_Header.Text = "Skatteberäkning INK2 besk.år 2014";
                    typeOfdebitering = DebiteringsForteckning.None;

                    break;
                case TypeOfBerakning.Aktiebolag:
                    Aktiebolag_Debiteringsforteckning.Visibility = Visibility.Collapsed;
                    Aktiebloag_Header.Text = "Skatteberäkning INK2 besk.år 2013";
                    Aktiebolag_Skatteavdrag.IsEnabled = false;
                    PRELIMINARSKATT_HYPERLINK.IsEnabled = true;
                typeOfdebitering =  DebiteringsForteckning.None;
                      
                    break;
                case TypeOfBerakning.StiftelseNY:
                    Stiftelse_SkatteavdragNY.IsEnabled = true;
                    Stiftelse_DebiteringsforteckningNY.Visibility = Visibility.Collapsed;
                    StiftelseNY_Header.Text = "Skatteberäkning INK3 besk.år 2014";
                    typeOfdebitering = DebiteringsForteckning.None;

                    break;
                case TypeOfBerakning.Stiftelse:
                    Stiftelse_Debiteringsforteckning.Visibility = Visibility.Collapsed;
                    Stiftelse_Header.Text = "Skatteberäkning INK3 besk.år 2013";
                    Stiftelse_Skatteavdrag.IsEnabled = false;
                    PRELIMINARSKATT_HYPERLINK_SS.IsEnabled = true;
                    typeOfdebitering = DebiteringsForteckning.None;

                    break;
                case TypeOfBerakning.FysikerNY:
                    FysikerNY_Debiteringsforteckning.Visibility = Visibility.Collapsed;
                    FysikerNY_Header.Text = "Skatteberäkning INK1 ink.år 2014";
                    FYSIKERNY_PRELIMINAR_HL.IsEnabled = true;
                    typeOfdebitering = DebiteringsForteckning.None;

                    break;
                case TypeOfBerakning.Fysiker:

                    Fysiker_Debiteringsforteckning.Visibility = Visibility.Collapsed;
                    Fysiker_Header.Text = "Skatteberäkning INK1 ink.år 2013";
                    typeOfdebitering = DebiteringsForteckning.None;
                    FYSIKER_PRELIMINAR_HL.IsEnabled = true;
                    break;
                case TypeOfBerakning.HandelsbolagNY:

                    HB_DebiteringsforteckningNY.Visibility = Visibility.Collapsed;
                    HB_HeaderNY.Text = "Skatteberäkning INK4 besk.år 2014";
                    HBPRELIMINAR_HLNY.IsEnabled = true;
                    HB_SkatteavdragNY.IsEnabled = true;
                    typeOfdebitering = DebiteringsForteckning.None;

                    break;
                case TypeOfBerakning.Handelsbolag:

                    HB_Debiteringsforteckning.Visibility = Visibility.Collapsed;
                    HB_Header.Text = "Skatteberäkning INK4 besk.år 2013";
                    typeOfdebitering = DebiteringsForteckning.None;
                    HBPRELIMINAR_HL.IsEnabled = true;
                    HB_Skatteavdrag.IsEnabled = true;
                    break;

            }

            // Forces a layout pass at once, so the collapsed lists and new header texts are
            // measured before anything else reads their sizes.
            this.UpdateLayout();
        }

        /// <summary>
        /// Returns the appendix label to recommend for the current calculation kind. A form number
        /// on the active WinSkattMain form can choose a fixed label; otherwise the label is the
        /// content of the ComboBoxItem selected in the current tab's chooser. For example, when the
        /// active form has FormNo 409 and MultNo 2, the result is "4313 - 2". When the branches
        /// below return nothing, the result is the empty string.
        /// </summary>
        private string GetRecommendedFromActiveForm()
        {
            switch (typeOfBerakning)
            {
                case TypeOfBerakning.Aktiebolag:
                case TypeOfBerakning.Stiftelse:
                case TypeOfBerakning.Handelsbolag:
                    // When no form is active, the case breaks and the method falls through to
                    // return an empty string; the combo box is not read.
                    if (WinSkattMainClass.WinSkattMain.Instance.ActiveForm != null)
                    {
                        if (WinSkattMainClass.WinSkattMain.Instance.ActiveForm.FormNo == 409)
                        {
                            return "4313 - " + ((FormControlEvent)WinSkattMainClass.WinSkattMain.Instance.ActiveForm).MultNo;
                        }
                        else
                        {
                            // Chooses the combo box for the current kind. The cast requires the
                            // chooser to have a selected item, because Content is read from it
                            // directly.
                            switch (typeOfBerakning)
                            {
                                case TypeOfBerakning.Aktiebolag:
                                    return ((ComboBoxItem)ABChooseBilaga.SelectedItem).Content.ToString();
                                case TypeOfBerakning.AktiebolagNY:
                                    return ((ComboBoxItem)ABNYChooseBilaga.SelectedItem).Content.ToString();
                                case TypeOfBerakning.Handelsbolag:
                                    return ((ComboBoxItem)HBChooseBilaga.SelectedItem).Content.ToString();
                                case TypeOfBerakning.HandelsbolagNY:
                                    return ((ComboBoxItem)HBNYChooseBilaga.SelectedItem).Content.ToString();
                                case TypeOfBerakning.Stiftelse:
                                    return ((ComboBoxItem)StiftelseChooseBilaga.SelectedItem).Content.ToString();
                                case TypeOfBerakning.StiftelseNY:
                                    return ((ComboBoxItem)StiftelseNYChooseBilaga.SelectedItem).Content.ToString();
                            }
                        }
                    }
                    break;
                case TypeOfBerakning.AktiebolagNY:
                case TypeOfBerakning.StiftelseNY:
                case TypeOfBerakning.HandelsbolagNY:
                    // Follows the same rules as the non-NY group above: form 409 gives "4313 - "
                    // plus its MultNo, and any other form gives the tab's chooser selection.
                    if (WinSkattMainClass.WinSkattMain.Instance.ActiveForm != null)
                    {
                        if (WinSkattMainClass.WinSkattMain.Instance.ActiveForm.FormNo == 409)
                        {
                            return "4313 - " + ((FormControlEvent)WinSkattMainClass.WinSkattMain.Instance.ActiveForm).MultNo;
                        }
                        else
                        {
                            switch (typeOfBerakning)
                            {
                                case TypeOfBerakning.Aktiebolag:
                                    return ((ComboBoxItem)ABChooseBilaga.SelectedItem).Content.ToString();
                                case TypeOfBerakning.AktiebolagNY:
                                    return ((ComboBoxItem)ABNYChooseBilaga.SelectedItem).Content.ToString();
                                case TypeOfBerakning.Handelsbolag:
                                    return ((ComboBoxItem)HBChooseBilaga.SelectedItem).Content.ToString();
                                case TypeOfBerakning.HandelsbolagNY:
                                    return ((ComboBoxItem)HBNYChooseBilaga.SelectedItem).Content.ToString();
                                case TypeOfBerakning.Stiftelse:
                                    return ((ComboBoxItem)StiftelseChooseBilaga.SelectedItem).Content.ToString();
                                case TypeOfBerakning.StiftelseNY:
                                    return ((ComboBoxItem)StiftelseNYChooseBilaga.SelectedItem).Content.ToString();
                            }
                        }
                    }
                    break;
                case TypeOfBerakning.Fysiker:

                    // The && stops GetYearFromActivePrelForm from being called when no form is
                    // active. The form number can only set the label when the active form's year
                    // is 2013; otherwise the label comes from the Fysiker chooser.
                    if (WinSkattMainClass.WinSkattMain.Instance.ActiveForm != null &&
                        GetYearFromActivePrelForm() == 2013)
                    {
                        // Form 410 yields "4314 - " plus its MultNo, form 415 yields "4301", and
                        // form 411 yields "4302". Any other form number falls back to the chooser
                        // selection.
                        switch (WinSkattMainClass.WinSkattMain.Instance.ActiveForm.FormNo)
                        {
                            case 410:
                                return "4314 - " + ((FormControlEvent)WinSkattMainClass.WinSkattMain.Instance.ActiveForm).MultNo;
                            case 415:
                                return "4301";
                            case 411:
                                return "4302";
                            default:
                                return ((ComboBoxItem)FysikerChooseBilaga.SelectedItem).Content.ToString();
                        }
   
                    }
                    else
                        return ((ComboBoxItem)FysikerChooseBilaga.SelectedItem).Content.ToString();

                case TypeOfBerakning.FysikerNY:
                    // This is the NY variant of the Fysiker branch and follows the same mapping.
                    // The active form's year must be 2014, and the fallback reads
                    // FysikerNYChooseBilaga.
                    if (WinSkattMainClass.WinSkattMain.Instance.ActiveForm != null &&
                        GetYearFromActivePrelForm() == 2014)
                    {
                        switch (WinSkattMainClass.WinSkattMain.Instance.ActiveForm.FormNo)
                        {
                            case 410:
                                return "4314 - " + ((FormControlEvent)WinSkattMainClass.WinSkattMain.Instance.ActiveForm).MultNo;
                            case 415:
                                return "4301";
                            case 411:
                                return "4302";
                            default:
                                return ((ComboBoxItem)FysikerNYChooseBilaga.SelectedItem).Content.ToString();
                        }
                    }
                    else
                        return ((ComboBoxItem)FysikerNYChooseBilaga.SelectedItem).Content.ToString();
            }
            return "";
        }

        /// <summary>
        /// Checks whether either Ctrl key is currently held down when a key is pressed. If so, the
        /// event is forwarded to the main program's ChangeFlik and marked handled, so the focused
        /// control never receives the key.
        /// </summary>
        private void AppKeyDown(object sender, KeyEventArgs e)
        {
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                WinSkattMain.Instance.ChangeFlik(sender, e);
                e.Handled = true;
            }

        }
        #endregion

        #region håller Kommunalinkomstskatt
        /// <summary>
        /// Opens the municipal income tax dialog for the current kind. The totals are recomputed
        /// only when the dialog was not cancelled.
        /// </summary>
        private void KommunalskattINK1_Click(object sender, RoutedEventArgs e)
        {
            KommunalInkomstskatt dlg = new KommunalInkomstskatt(this);
            dlg.Initialize((int)typeOfBerakning);
            dlg.ShowDialog();
            if (!KommunalInkomstskatt.Cancel)
            {
                dlg.ProcessDialog((int)typeOfBerakning);
                SumCurrentBerakning();
            }
            dlg = null;
            // Marking the routed event handled stops it from bubbling further up the element tree.
            e.Handled = true;

        }
        #endregion

        #region håller Statliginkomstskatt
        private void StatligSkattINK1_Click(object sender, RoutedEventArgs e)
        {
            StatligInkomstskatt dlg = new StatligInkomstskatt(this);
            dlg.Initialize((int)typeOfBerakning);
            dlg.ShowDialog();
            if (!StatligInkomstskatt.Cancel)
            {
                dlg.ProcessDialog((int)typeOfBerakning);
                SumCurrentBerakning();
            }
            dlg = null;
            e.Handled = true;
        }
        #endregion

        #region håller Specifikation av kapitalinkomst
        /// <summary>
        /// Unlike most handlers here, this one creates the dialog without an owner window. Its
        /// Initialize takes the enable flag from GetIfEnableControls first and the calculation kind
        /// second, so the two arguments must not be swapped.
        /// </summary>
        private void KapitalSkattINK1_Click(object sender, RoutedEventArgs e)
        {
            SpecfranINK1Kapital dlg = new SpecfranINK1Kapital();
            dlg.Initialize(GetIfEnableControls(), (int)typeOfBerakning);
            dlg.ShowDialog();
            if (!SpecfranINK1Kapital.Cancel)
            {
                dlg.ProcessDialog((int)typeOfBerakning);
                SumCurrentBerakning();
            }
            dlg = null;
        }
        #endregion
        #region håller Egenavgifter
        /// <summary>
        /// Initialize takes the kind first and then the enable flag, which is the reverse of the
        /// order used by the capital dialog above.
        /// </summary>
        private void EgenavgifterINK1_Click(object sender, RoutedEventArgs e)
        {
            Egenavgifter dlg = new Egenavgifter(this);
            dlg.Initialize((int)typeOfBerakning, GetIfEnableControls());
            dlg.ShowDialog();
            if (!Egenavgifter.Cancel)
            {
                dlg.ProcessDialog((int)typeOfBerakning);
                SumCurrentBerakning();
            }
            dlg = null;
        }
        #endregion
        #region håller Löneskatt
        private void LoneskattINK1_Click(object sender, RoutedEventArgs e)
        {
            LoneskattINK1 dlg = new LoneskattINK1(this);
            dlg.Initialize((int)typeOfBerakning, GetIfEnableControls());
            dlg.ShowDialog();
            if (!LoneskattINK1.Cancel)
            {
                dlg.ProcessDialog((int)typeOfBerakning);
                SumCurrentBerakning();
            }
            dlg = null;
        }
        #endregion
        #region håller Expansionsfond
        /// <summary>
        /// Shows the expansion fund dialog and passes it both the kind and whether its controls may
        /// be edited.
        /// </summary>
        private void ExpansionsfondINK1_Click(object sender, RoutedEventArgs e)
        {
            Expansionsfond dlg = new Expansionsfond(this);
            dlg.Initialize((int)typeOfBerakning, GetIfEnableControls());
            dlg.ShowDialog();
            if (!Expansionsfond.Cancel)
            {
                dlg.ProcessDialog((int)typeOfBerakning);
                SumCurrentBerakning();
            }
            dlg = null;
            e.Handled = true;
        }
        #endregion

        #region håller ExpansionsfondNew
        /// <summary>
        /// Uses the same flow as the Expansionsfond handler but opens the ExpansionsfondNew dialog.
        /// </summary>
        private void ExpansionsfondNewINK1_Click(object sender, RoutedEventArgs e)
        {
            ExpansionsfondNew dlg = new ExpansionsfondNew(this);
            dlg.Initialize((int)typeOfBerakning, GetIfEnableControls());
            dlg.ShowDialog();
            if (!Expansionsfond.Cancel)
            {
                dlg.ProcessDialog((int)typeOfBerakning);
                SumCurrentBerakning();
            }
            dlg = null;
            e.Handled = true;
        }
        #endregion

        #region håller Pensionsavgift

        /// <summary>
        /// Initialize receives the enable flag before the kind, and ProcessDialog is called without
        /// the kind.
        /// </summary>
        private void PensionsavgiftINK1_Click(object sender, RoutedEventArgs e)
        {
            Pensionsavgift dlg = new Pensionsavgift(this);
            dlg.Initialize(GetIfEnableControls(), (int)typeOfBerakning);


            dlg.ShowDialog();
            if (!Pensionsavgift.Cancel)
            {
                dlg.ProcessDialog();
                SumCurrentBerakning();
            }
            dlg = null;
        }
        #endregion

        #region Skattereduktioner

        /// <summary>
        /// Follows the same argument pattern as the pension fee handler: the enable flag comes
        /// first, and ProcessDialog takes no kind.
        /// </summary>
        private void SkattereduktionerINK1_Click(object sender, RoutedEventArgs e)
        {
            Skattereduktion dlg = new Skattereduktion(this);
            dlg.Initialize(GetIfEnableControls(), (int)typeOfBerakning);
            dlg.ShowDialog();
            if (!Skattereduktion.Cancel)
            {
                dlg.ProcessDialog();
                SumCurrentBerakning();
            }
            dlg = null;
            e.Handled = true;   
        }

        #endregion

        #region Skatteavdrag

        /// <summary>
        /// Opens the preliminary tax dialog. This is the dialog behind the Skatteavdrag controls
        /// that ResetCurrentTab enables or disables per kind.
        /// </summary>
        private void SkatteavdragINK1_Click(object sender, RoutedEventArgs e)
        {
            PreliminarskattINK1 dlg = new PreliminarskattINK1(this);
            dlg.Initialize((int)typeOfBerakning);
            dlg.ShowDialog();
            if (!PreliminarskattINK1.Cancel)
            {
                dlg.ProcessDialog((int)typeOfBerakning);
                SumCurrentBerakning();
            }
            dlg = null;
        }
        #endregion

        #region Inkomster alla inkomster inkl från konkurrerande fysikerform
        /// <summary>
        /// Opens the income dialog with the kind and the enable flag, then recomputes the totals
        /// when it is not cancelled.
        /// </summary>
        private void InkomsterINK1_Click(object sender, RoutedEventArgs e)
        {
            Inkomstuppgifter dlg = new Inkomstuppgifter(this);
            dlg.Initialize((int)typeOfBerakning, GetIfEnableControls());
            dlg.ShowDialog();
            if (!Inkomstuppgifter.Cancel)
            {
                dlg.ProcessDialog((int)typeOfBerakning);
                SumCurrentBerakning();
            }
            dlg = null;

        }
        #endregion

        #region Grundavdrag hämtar grundavdrag utifrån belopp satta i winskatts dialog upphämtas från basinformationsformoch implementeras i skatteberäkning

        /// <summary>
        /// Opens the basic-deduction dialog for the current kind. After it is processed and the
        /// totals are recomputed, the active form may also need refreshing.
        /// </summary>
        private void GrundavdragINK1_Click(object sender, RoutedEventArgs e)
        {
            Grunddata dlg = new Grunddata(this);
            dlg.Initialize((int)typeOfBerakning);
            dlg.ShowDialog();

            if (!Grunddata.Cancel)
            {
                dlg.ProcessDialog();
                SumCurrentBerakning();
                if (WinSkattMainClass.WinSkattMain.Instance.ActiveForm != null)
                {
                    // Only when the active form's number is one of 187, 196, 235 or 220 is that
                    // form refreshed. PreProcessForm runs before UpdateCtrls, so the controls
                    // display the values it has just prepared.
                    if (WinSkattMainClass.WinSkattMain.Instance.ActiveForm.FormNo == 187 ||
                        WinSkattMainClass.WinSkattMain.Instance.ActiveForm.FormNo == 196 ||
                        WinSkattMainClass.WinSkattMain.Instance.ActiveForm.FormNo == 235 ||
                        WinSkattMainClass.WinSkattMain.Instance.ActiveForm.FormNo == 220
                        )
                    {
                        ((FormControlEvent)WinSkattMainClass.WinSkattMain.Instance.ActiveForm).PreProcessForm();
                        WinSkattMainClass.WinSkattMain.Instance.ActiveForm.UpdateCtrls();
                    }
                }
            }

            dlg = null;
        }
          #endregion

        #region Grundavdrag hämtar grundavdrag utifrån väljbara inom dialogen
        /// <summary>
        /// Uses the same flow as GrundavdragINK1_Click but with the next-year dialog. No active
        /// form is refreshed afterwards.
        /// </summary>
        private void GrundavdragNYINK1_Click(object sender, RoutedEventArgs e)
        {
            GrunddataNextYear dlg = new GrunddataNextYear(this);
            dlg.Initialize((int)typeOfBerakning);
            dlg.ShowDialog();

            if (!GrunddataNextYear.Cancel)
            {
                dlg.ProcessDialog();
                SumCurrentBerakning();
            }

            dlg = null;
        }
        #endregion

        #region Basuppgifter måste delas upp när vi arbetar utifrån ett fysiker-formulär eller ett aktiebolag-formulär
        //vi måste dela Basuppgifter utifrån vilken typ av form vi arbetar visår eller nästa år.
        private void BasuppgifterINK1_Click(object sender, RoutedEventArgs e)
        {
            // Opens the basic-information dialog through the main program. Whether to apply its
            // values depends on the Cancel flag of the P_FTGSBASUPPG_1 form.
            WinSkattMain.Instance.ShowDialog(3, 1);
            if (Forms.P_FTGSBASUPPG_1.Cancel == false)
            {
                // Passes 1 to SetValuesToSB only for the old Fysiker kind. Every other kind,
                // including FysikerNY, passes 2.
                if (typeOfBerakning == TypeOfBerakning.Fysiker)
                {

                    WinSkattMain.Instance.AnyForm.SetValuesToSB(1);
                }
                else
                {

                    WinSkattMain.Instance.AnyForm.SetValuesToSB(2);
                }
                // Runs both SumCurrentBerakning overloads, first without an argument and then with
                // true.
                SumCurrentBerakning();
                SumCurrentBerakning(true);
            }
        }
            #endregion

        #region Utländsk skatt

        private void UtlandskSkattINK1_Click(object sender, RoutedEventArgs e)
        { 
            UtlandskSkattINK1 dlg = new UtlandskSkattINK1(this);
            // This dialog also receives typeOfdebitering, so its content depends on whether a
            // debitering has been chosen since ResetCurrentTab last set the field to None.
            dlg.Initialize((int)typeOfBerakning, (int)typeOfdebitering, true);
            dlg.ShowDialog();
            if (!UtlandskSkattINK1.Cancel)
            {
                // The same kind and debitering values are passed to ProcessDialog, so the results
                // are written back for the state the dialog was opened with.
                dlg.ProcessDialog((int)typeOfBerakning, (int)typeOfdebitering);
                SumCurrentBerakning();
            }
            dlg = null;
        }
        #endregion

        #region AckumuleradInkomst
        /// <summary>
        /// Opens the accumulated income dialog for the current kind and recomputes the totals when
        /// it is not cancelled.
        /// </summary>
        private void AckumuleradInkomst_Click(object sender, RoutedEventArgs e)
        {
            // Like most dialogs here, it gets this window as its owner.
            AckumuleradInkomst dlg = new AckumuleradInkomst(this);
            dlg.Initialize((int)typeOfBerakning);
            dlg.ShowDialog();
            if (!AckumuleradInkomst.Cancel)
            {
                dlg.ProcessDialog((int)typeOfBerakning);
                SumCurrentBerakning();
            }
            dlg = null;
        }
        #endregion
    }
}
