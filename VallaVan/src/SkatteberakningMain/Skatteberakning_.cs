/*
 * Handlers for one partial window class whose active calculation type, held in typeOfBerakning,
 * picks which of eight panels and which field numbers apply. The key handler moves focus within
 * the active panel. The lost-focus handler parses a named text box, writes the number into the
 * shared AnyForm under a computed field id and then runs SumCurrentBerakning. TransferValues
 * fetches values for the active type before calling Sum with a type-specific key. Ok sets Cancel
 * to false and closes the window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CoreMainForm;
using CoreCommonTypes;
using CoreFormMode;

namespace SkatteberakningMain
{
    /// <summary>
    /// Interaction logic for Skatteberakning.xaml
    /// </summary>
    public partial class Skatteberakning : Window
    {
        /// <summary>
        /// Keyboard navigation for text boxes inside the panel that belongs to the current
        /// calculation type. Return, Up and Down are consumed and turned into focus moves within
        /// that panel's children. Every other key, Right included, is left unhandled, so the text
        /// box still processes it normally.
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Only text boxes take part; a key event from any other kind of sender falls through
            // untouched.
            TextBox tbox = sender as TextBox;
            if (tbox != null)
            {
                // Each case names a different container: AktieBolag, AktieBolagNY, Stiftelse,
                // StiftelseNY, Fysiker_Canvas, FysikerNY_Canvas, HB_Canvas and HB_CanvasNY. A type
                // value outside these eight cases does nothing. Focus movement never leaves the
                // panel for the active type.
                switch (typeOfBerakning)
                {
                    case TypeOfBerakning.Aktiebolag:
                        switch (e.Key) 
                        {
                            // Right is listed only to break out explicitly. e.Handled stays false,
                            // so the caret still moves inside the text box as usual.
                            case System.Windows.Input.Key.Right:
                                break;
                            // Return uses the unlimited FocusNextCtrl. Setting Handled stops the
                            // key from reaching the text box, so no newline or default action
                            // happens after focus has moved.
                            case System.Windows.Input.Key.Return:
                                WinSkattDialogs.GeneralDialogFunctions.FocusNextCtrl(AktieBolag.Children);
                                e.Handled = true;
                                break;
                            // Up uses the limited variant with FocusNavigationDirection.Previous,
                            // so focus steps backwards through the panel's children.
                            case System.Windows.Input.Key.Up:
                                WinSkattDialogs.GeneralDialogFunctions.FocusNextCtrl_Limited(AktieBolag.Children, FocusNavigationDirection.Previous);
                                e.Handled = true;
                                break;
                            // Down calls the limited variant without a direction argument. Its
                            // direction therefore comes from the helper's own default.
                            case System.Windows.Input.Key.Down:
                                WinSkattDialogs.GeneralDialogFunctions.FocusNextCtrl_Limited(AktieBolag.Children);
                                e.Handled = true;
                                break;
                        }
                        break;

                    // Same key mapping as above, applied to the AktieBolagNY container.
                    case TypeOfBerakning.AktiebolagNY:
                        switch (e.Key)
                        {
                            case System.Windows.Input.Key.Right:
                                break;
                            case System.Windows.Input.Key.Return:
                                WinSkattDialogs.GeneralDialogFunctions.FocusNextCtrl(AktieBolagNY.Children);
                                e.Handled = true;
                                break;
                            case System.Windows.Input.Key.Up:
                                WinSkattDialogs.GeneralDialogFunctions.FocusNextCtrl_Limited(AktieBolagNY.Children, FocusNavigationDirection.Previous);
                                e.Handled = true;
                                break;
                            case System.Windows.Input.Key.Down:
                                WinSkattDialogs.GeneralDialogFunctions.FocusNextCtrl_Limited(AktieBolagNY.Children);
                                e.Handled = true;
                                break;
                        }
                        break;

                    // Same mapping for the Stiftelse container.
                    case TypeOfBerakning.Stiftelse:
                        switch (e.Key)
                        {
                            case System.Windows.Input.Key.Right:
                                break;
                            case System.Windows.Input.Key.Return:
                                WinSkattDialogs.GeneralDialogFunctions.FocusNextCtrl(Stiftelse.Children);
                                e.Handled = true;
                                break;
                            case System.Windows.Input.Key.Up:
                                WinSkattDialogs.GeneralDialogFunctions.FocusNextCtrl_Limited(Stiftelse.Children, FocusNavigationDirection.Previous);
                                e.Handled = true;
                                break;
                            case System.Windows.Input.Key.Down:
                                WinSkattDialogs.GeneralDialogFunctions.FocusNextCtrl_Limited(Stiftelse.Children);
                                e.Handled = true;
                                break;
                        }
                        break;

                    // Same mapping for the StiftelseNY container.
                    case TypeOfBerakning.StiftelseNY:
                        switch (e.Key)
                        {
                            case System.Windows.Input.Key.Right:
                                break;
                            case System.Windows.Input.Key.Return:
                                WinSkattDialogs.GeneralDialogFunctions.FocusNextCtrl(StiftelseNY.Children);
                                e.Handled = true;
                                break;
                            case System.Windows.Input.Key.Up:
                                WinSkattDialogs.GeneralDialogFunctions.FocusNextCtrl_Limited(StiftelseNY.Children, FocusNavigationDirection.Previous);
                                e.Handled = true;
                                break;
                            case System.Windows.Input.Key.Down:
                                WinSkattDialogs.GeneralDialogFunctions.FocusNextCtrl_Limited(StiftelseNY.Children);
                                e.Handled = true;
                                break;
                        }
                        break;

                    // Same mapping for Fysiker_Canvas.
                    case TypeOfBerakning.Fysiker:
                        switch (e.Key)
                        {
                            case System.Windows.Input.Key.Right:
                                break;
                            case System.Windows.Input.Key.Return:
                                WinSkattDialogs.GeneralDialogFunctions.FocusNextCtrl(Fysiker_Canvas.Children);
                                e.Handled = true;
                                break;
                            case System.Windows.Input.Key.Up:
                                WinSkattDialogs.GeneralDialogFunctions.FocusNextCtrl_Limited(Fysiker_Canvas.Children, FocusNavigationDirection.Previous);
                                e.Handled = true;
                                break;
                            case System.Windows.Input.Key.Down:
                                WinSkattDialogs.GeneralDialogFunctions.FocusNextCtrl_Limited(Fysiker_Canvas.Children);
                                e.Handled = true;
                                break;
                        }
                        break;

                    // Same mapping for FysikerNY_Canvas.
                    case TypeOfBerakning.FysikerNY:
                        switch (e.Key)
                        {
                            case System.Windows.Input.Key.Right:
                                break;
                            case System.Windows.Input.Key.Return:
                                WinSkattDialogs.GeneralDialogFunctions.FocusNextCtrl(FysikerNY_Canvas.Children);
                                e.Handled = true;
                                break;
                            case System.Windows.Input.Key.Up:
                                WinSkattDialogs.GeneralDialogFunctions.FocusNextCtrl_Limited(FysikerNY_Canvas.Children, FocusNavigationDirection.Previous);
                                e.Handled = true;
                                break;
                            case System.Windows.Input.Key.Down:
                                WinSkattDialogs.GeneralDialogFunctions.FocusNextCtrl_Limited(FysikerNY_Canvas.Children);
                                e.Handled = true;
                                break;
                        }
                        break;
                    // Same mapping for HB_Canvas.
                    case TypeOfBerakning.Handelsbolag:
                        switch (e.Key)
                            {
                            case System.Windows.Input.Key.Right:
                                    break;
                                case System.Windows.Input.Key.Return:
                                    WinSkattDialogs.GeneralDialogFunctions.FocusNextCtrl(HB_Canvas.Children);
                                    e.Handled = true;
                                    break;
                                case System.Windows.Input.Key.Up:
                                    WinSkattDialogs.GeneralDialogFunctions.FocusNextCtrl_Limited(HB_Canvas.Children, FocusNavigationDirection.Previous);
                                    e.Handled = true;
                                    break;
                                case System.Windows.Input.Key.Down:
                                    WinSkattDialogs.GeneralDialogFunctions.FocusNextCtrl_Limited(HB_Canvas.Children);
                                    e.Handled = true;
                                    break;
                            }
                        break;
                        // Same mapping for HB_CanvasNY.
                        case TypeOfBerakning.HandelsbolagNY:
                            switch (e.Key)
                            {
                                case System.Windows.Input.Key.Right:
                                    break;
                                case System.Windows.Input.Key.Return:
                                    WinSkattDialogs.GeneralDialogFunctions.FocusNextCtrl(HB_CanvasNY.Children);
                                    e.Handled = true;
                                    break;
                                case System.Windows.Input.Key.Up:
                                    WinSkattDialogs.GeneralDialogFunctions.FocusNextCtrl_Limited(HB_CanvasNY.Children, FocusNavigationDirection.Previous);
                                    e.Handled = true;
                                    break;
                                case System.Windows.Input.Key.Down:
                                    WinSkattDialogs.GeneralDialogFunctions.FocusNextCtrl_Limited(HB_CanvasNY.Children);
                                    e.Handled = true;
                                    break;
                            }
                            break;
                        
                }


            }
        }

        /// <summary>
        /// Confirms the dialog. Cancel is assigned before Close, so it already holds false once the
        /// window has closed.
        /// </summary>
        private void Ok(object sender, RoutedEventArgs e)
        {
            Cancel = false;
            e.Handled = true;
            this.Close();
        }

        /// <summary>
        /// When an input box loses focus, its text is stored as a number in AnyForm, and the totals
        /// for the active type are then recalculated. The box is chosen by its Name string, so
        /// renaming a control in the XAML silently disconnects it from this mapping. Each field id
        /// is a base number plus an offset. The old and NY variants of a kind share the same offset
        /// but use different bases.
        /// </summary>
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox box = sender as TextBox;
            if (box != null)
            {
                // The flag keeps unmatched box names from triggering a recalculation, while every
                // matched name triggers exactly one, after its value has been stored.
                bool berakna = false;
                // Only the listed names are handled. A text box with any other name loses focus
                // without any side effect.
                switch (box.Name)
                {
                    // Aktiebolag nya
                    case "Aktiebolag_SkatteavdragNY":
                        // Worked id: 915000000 + 15 = 915000015. The Aktiebolag_Skatteavdrag box
                        // below uses the same offset 15 on base 905000000, giving 905000015. The
                        // parsed text is passed with a third argument of 1, as in every case here.
                        WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField((915000000 + 15), CoreCommonTypes.FormatString.StringToDouble(Aktiebolag_SkatteavdragNY.Text), 1);
                        berakna = true;
                        break;
                    case "Aktiebolag_Skatteavdrag":
                        WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField((905000000 + 15), CoreCommonTypes.FormatString.StringToDouble(Aktiebolag_Skatteavdrag.Text), 1);
                        berakna = true;
                        break;

                        // Aktiebolag gamla
                    case "Aktiebolag_Forseningsavgift":
                        // The Aktiebolag entries use offset 102 for Forseningsavgift and 19 for
                        // Ranta, on base 905000000 or 915000000.
                        WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField((905000000 + 102), CoreCommonTypes.FormatString.StringToDouble(Aktiebolag_Forseningsavgift.Text), 1);
                        berakna = true;
                        break;
                    case "Aktiebolag_Ranta":
                        WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField((905000000 + 19), CoreCommonTypes.FormatString.StringToDouble(Aktiebolag_Ranta.Text), 1);
                        berakna = true;
                        break;
                    case "Aktiebolag_ForseningsavgiftNY":
                        WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField((915000000 + 102), CoreCommonTypes.FormatString.StringToDouble(Aktiebolag_ForseningsavgiftNY.Text), 1);
                        berakna = true;
                        break;
                    case "Aktiebolag_RantaNY":
                        WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField((915000000 + 19), CoreCommonTypes.FormatString.StringToDouble(Aktiebolag_RantaNY.Text), 1);
                        berakna = true;
                        break;

                        // Stiftelse gamla
                        case "Stiftelse_Forseningsavgift":
                        // The Stiftelse kinds use a different offset for Forseningsavgift (31)
                        // than Aktiebolag does (102). Their bases are 920000000 and 925000000,
                        // which are 5000000 apart rather than 10000000.
                        WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField((920000000 + 31), CoreCommonTypes.FormatString.StringToDouble(Stiftelse_Forseningsavgift.Text), 1);
                        berakna = true;
                        break;
                    case "Stiftelse_Ranta":
                        WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField((920000000 + 19), CoreCommonTypes.FormatString.StringToDouble(Stiftelse_Ranta.Text), 1);
                        berakna = true;
                        break;

                        // Stiftelse nya
                        case "Stiftelse_SkatteavdragNY":
                        WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField((925000000 + 15), CoreCommonTypes.FormatString.StringToDouble(Stiftelse_SkatteavdragNY.Text), 1);
                        berakna = true;
                        break;

                        // Stiftelse gamla
                    case "Stiftelse_Skatteavdrag":
                        WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField((920000000 + 15), CoreCommonTypes.FormatString.StringToDouble(Stiftelse_Skatteavdrag.Text), 1);
                        berakna = true;
                        break;

                        // Stiftelse nya
                        case "Stiftelse_ForseningsavgiftNY":
                        WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField((925000000 + 31), CoreCommonTypes.FormatString.StringToDouble(Stiftelse_ForseningsavgiftNY.Text), 1);
                        berakna = true;
                        break;

                        // Fysiker gamla
                    case "Fysiker_Forseningsavgift":
                        // The Fysiker entries use offsets 62 and 70 on base 900000000, and the
                        // same offsets on 910000000 for the NY boxes.
                        WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField((900000000 + 62), CoreCommonTypes.FormatString.StringToDouble(Fysiker_Forseningsavgift.Text), 1);
                        berakna = true;
                        break;
                    case "Fysiker_Ranta":
                        WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField((900000000 + 70), CoreCommonTypes.FormatString.StringToDouble(Fysiker_Ranta.Text), 1);
                        berakna = true;
                        break;

                        // Fysiker nya
                    case "FysikerNY_Forseningsavgift":
                        WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField((910000000 + 62), CoreCommonTypes.FormatString.StringToDouble(FysikerNY_Forseningsavgift.Text), 1);
                        berakna = true;
                        break;
                    case "FysikerNY_Ranta":
                        WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField((910000000 + 70), CoreCommonTypes.FormatString.StringToDouble(FysikerNY_Ranta.Text), 1);
                        berakna = true;
                        break;

                    // Handelsbolag nya
                    case "HB_SkatteavdragNY":
                        // Handelsbolag bases are 370000000 and 375000000. Skatteavdrag uses offset
                        // 32 in both, so the NY box writes 375000032.
                        WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField((375000000 + 32), CoreCommonTypes.FormatString.StringToDouble(HB_SkatteavdragNY.Text), 1);
                        berakna = true;
                        break;

                    // Handelsbolag gamla
                    case "HB_Skatteavdrag":
                        WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField((370000000 + 32), CoreCommonTypes.FormatString.StringToDouble(HB_Skatteavdrag.Text), 1);
                        berakna = true;
                        break;
                    case "HB_Ranta":
                        // Worked id: 370000000 + 159 = 370000159. Forseningsavgift uses offset 69
                        // on either Handelsbolag base.
                        WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField((370000000 + 159), CoreCommonTypes.FormatString.StringToDouble(HB_Ranta.Text), 1);
                        berakna = true;
                        break;
                    case "HB_Forseningsavgift":
                        WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField((370000000 + 69), CoreCommonTypes.FormatString.StringToDouble(HB_Forseningsavgift.Text), 1);
                        berakna = true;
                        break;
                    case "HB_ForseningsavgiftNY":
                        WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField((375000000 + 69), CoreCommonTypes.FormatString.StringToDouble(HB_ForseningsavgiftNY.Text), 1);
                        berakna = true;
                        break;
                }
                // Recalculation runs only after SetField has stored the new value, so the sum is
                // computed with the edited number.
                if (berakna)
                {
                    SumCurrentBerakning(true);
                }
            }
        }

        /// <summary>
        /// Button handler that pulls values in for the active calculation type and then sums them.
        /// The fetch always comes before Sum in each case. Events from senders that are not buttons
        /// are ignored and left unhandled.
        /// </summary>
        private void TransferValues(object sender, RoutedEventArgs e)
        {
            Button b = sender as Button;
            if (b != null)
            {
                // The six Fysiker, Aktiebolag and Stiftelse variants go through
                // AnyForm.GetValuesFromForms with codes 1 to 6 in that order, then call Sum with a
                // key string and 2. Both Handelsbolag variants take a separate path and call Sum
                // with 0.
                switch (typeOfBerakning)
                {
                    case TypeOfBerakning.Fysiker:
                        // Example trace: for FysikerNY, code 2 is fetched and then Sum("SBNY", 2)
                        // runs. Each NY key is its old key with "NY" appended.
                        WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetValuesFromForms(1);
                        Sum("SB", 2);
                        break;
                    case TypeOfBerakning.FysikerNY:
                        WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetValuesFromForms(2);
                        Sum("SBNY", 2);
                        break;
                    case TypeOfBerakning.Aktiebolag:
                        WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetValuesFromForms(3);
                        Sum("BS", 2);
                        break;
                    case TypeOfBerakning.AktiebolagNY:
                        WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetValuesFromForms(4);
                        Sum("BSNY", 2);
                        break;
                    case TypeOfBerakning.Stiftelse:
                        WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetValuesFromForms(5);
                        Sum("SS", 2);
                        break;
                    case TypeOfBerakning.StiftelseNY:
                        WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetValuesFromForms(6);
                        Sum("SSNY", 2);
                        break;
                    case TypeOfBerakning.Handelsbolag:
                        // Handelsbolag values come from this class's own GetValuesFromHB, which
                        // receives the current type so one call covers both the old and NY
                        // variant. Only the Sum key differs: "SH" or "SHNY".
                        this.GetValuesFromHB(this.typeOfBerakning);
                        Sum("SH", 0);
                        break;
                    case TypeOfBerakning.HandelsbolagNY:
                        this.GetValuesFromHB(this.typeOfBerakning);
                        Sum("SHNY", 0);
                        break;
                }
                // Handled is set for any button click, even when typeOfBerakning matched none of
                // the cases.
                e.Handled = true;
            }
        }
    }
}
