/*
 * Tears down the Skatteberakning window when it closes. First it resets the static Instance and
 * the shared WinSkattMain singleton's flag and reference. It then reads the main form code once
 * from AnyForm.GetMainForm and uses it to choose which groups of result boxes to pass to AnyForm's
 * clearing helpers. Each family (Fysiker, Aktiebolag, Stiftelse, HB) has a regular set and an NY
 * set of boxes, and its branch passes both. A code that none of the tests match falls through to a
 * branch that passes every group. Last, the window's Update_Rendering handler is removed from the
 * per-frame CompositionTarget.Rendering event, whichever branch ran.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Neodynamic.WPF;
using System.Printing;
using System.ComponentModel.Design.Serialization;

namespace SkatteberakningMain {
    /// <summary>
    /// Interaction logic for Skatteberakning.xaml
    /// </summary>
    public partial class Skatteberakning : Window
    {
        /// <summary>
        /// Its (object, EventArgs) signature matches Window.Closed. It reads neither sender nor e,
        /// only shared state and named controls, so it behaves the same whatever raises it. The
        /// steps run in a fixed order: reset the references, pick a branch from the form code, pass
        /// that branch's boxes to AnyForm, then unsubscribe from rendering.
        /// </summary>
        private void WindowClosed(object sender, EventArgs e)
        {

            // Clears the static Instance field so code that reads it no longer reaches this closed
            // window. This and the two singleton updates below run before any AnyForm call, so
            // they are already done even if a later call throws. The unsubscription at the end, by
            // contrast, is reached only if every call in the chosen branch returns.
            Instance = null;
            // Sets SkatteberakningDialogOpen on the shared WinSkattMain singleton to false, so
            // anyone reading the flag afterwards sees the dialog as no longer open.
            WinSkattMainClass.WinSkattMain.Instance.SkatteberakningDialogOpen = false;
            // Drops the singleton's reference to this window as well. While any of these
            // references stayed set, the closed window and all its controls would stay reachable
            // and could not be collected.
            WinSkattMainClass.WinSkattMain.Instance.SkatteBerakning = null;

            // Holds the main form code as a long, the type GetMainForm returns here and the type
            // every Global_MainForms member is cast to in the tests below.
            long _Global_MainForm;

            // Reads the code once and reuses it for every comparison, so the whole chain tests one
            // consistent value. The argument passed is null.
            _Global_MainForm = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetMainForm(null);

            // The tests run top to bottom and the first match wins, so exactly one branch runs per
            // close. Example: a code equal to
            // (long)Global_MainForms.SKATT_2013_01_INKOMSTDEKLARATION_AKTIEBOLAG_N3A fails this
            // test and matches the second. Only the Aktiebolag boxes are passed, then control
            // jumps to the unsubscription. Fysiker is the only family tested against a single
            // member; the other three each accept a base member and its _N3A member.
            if (_Global_MainForm == (long)Skatteberakning.Global_MainForms.SKATT_2013_01_INKOMSTDEKLARATION_FYSIKER
            )
            {
                // The Fysiker branch passes the regular Fysiker_ boxes first. Each TextBox goes
                // through ClearDialogTextboxEvents in its own call, with no loop or collection, so
                // a box added to the dialog needs a line here and another in the catch-all branch
                // at the end.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Fysiker_Kommunalskatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Fysiker_Statlig_skatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Fysiker_Kapital_skatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Fysiker_Egenavgifter);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Fysiker_Loneskatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Fysiker_Expansionsfond);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Fysiker_Fatstighetsavgift);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Fysiker_Avkastningskatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Fysiker_Pensionsavgift);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Fysiker_Summa_Skatter);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Fysiker_Skattereduktioner);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Fysiker_Slutlig_skatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Fysiker_Skatteavdrag);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Fysiker_Kompletteringsbetalning);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Fysiker_Forseningsavgift);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Fysiker_Overskjutande_skatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Fysiker_Ranta);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Fysiker_ATT_aterfa_betala);
                // The comments box goes through the separate ClearDialogRichTextBoxEvents helper
                // rather than the TextBox one. Each family's comment fields keep this split
                // throughout the method.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogRichTextBoxEvents(Fysiker_Kommentarer);

                // The FysikerNY_ set mirrors the regular set name for name. Both sets are passed
                // on every Fysiker close, with no check of which one holds data.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(FysikerNY_Kommunalskatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(FysikerNY_Statlig_skatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(FysikerNY_Kapital_skatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(FysikerNY_Egenavgifter);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(FysikerNY_Loneskatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(FysikerNY_Expansionsfond);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(FysikerNY_Fatstighetsavgift);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(FysikerNY_Avkastningskatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(FysikerNY_Pensionsavgift);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(FysikerNY_Summa_Skatter);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(FysikerNY_Skattereduktioner);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(FysikerNY_Slutlig_skatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(FysikerNY_Skatteavdrag);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(FysikerNY_Kompletteringsbetalning);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(FysikerNY_Forseningsavgift);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(FysikerNY_Overskjutande_skatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(FysikerNY_Ranta);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(FysikerNY_ATT_aterfa_betala);
                // The NY comments box ends the Fysiker branch. The Aktiebolag, Stiftelse and HB
                // tests are skipped, so none of their controls are passed on a Fysiker close.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogRichTextBoxEvents(FysikerNY_Kommentarer);
            }
            else if (_Global_MainForm == (long)Skatteberakning.Global_MainForms.SKATT_2013_01_INKOMSTDEKLARATION_AKTIEBOLAG ||
                     _Global_MainForm == (long)Skatteberakning.Global_MainForms.SKATT_2013_01_INKOMSTDEKLARATION_AKTIEBOLAG_N3A
            )
            {
                // The Aktiebolag branch serves both the base and the _N3A codes with one list, so
                // the two codes are handled identically from here on. The regular set spells its
                // names as prefix plus field, such as Aktiebolag_ATT_fa_betala.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Aktiebolag_ATT_fa_betala);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Aktiebolag_Avkastningsskatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Aktiebolag_Bolagsskatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Aktiebolag_Fastighetsskatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Aktiebolag_Forseningsavgift);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Aktiebolag_Kompletteringsbetalning);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Aktiebolag_Loneskatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Aktiebolag_overskjutandeskatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Aktiebolag_Ranta);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Aktiebolag_Skatteavdrag);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Aktiebolag_Summa_skatter);
                // The regular set's comments box closes this group, through the RichTextBox
                // helper.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogRichTextBoxEvents(Aktiebolag_Kommentarer);

                // The NY set starts with its comments box, AktiebolagNY_Kommentarer, where NY
                // follows the prefix. The NY TextBoxes below carry NY as a suffix instead
                // (Aktiebolag_BolagsskattNY), so a search for one spelling will not find the
                // other. Aktiebolag_KompletteringbetalningNY is also spelled differently from the
                // regular Aktiebolag_Kompletteringsbetalning.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogRichTextBoxEvents(AktiebolagNY_Kommentarer);
                // The NY total box is Aktiebolag_ATT_aterfa_betalaNY, not an NY copy of
                // Aktiebolag_ATT_fa_betala, so the regular and NY sets do not pair up name for
                // name on this field.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Aktiebolag_ATT_aterfa_betalaNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Aktiebolag_AvkastningsskattNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Aktiebolag_BolagsskattNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Aktiebolag_FastighetsskattNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Aktiebolag_ForseningsavgiftNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Aktiebolag_KompletteringbetalningNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Aktiebolag_LoneskattNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Aktiebolag_OverskjutandeskattNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Aktiebolag_RantaNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Aktiebolag_SkatteavdragNY);
                // Last NY Aktiebolag box. No Stiftelse, HB or Fysiker control is passed in this
                // branch.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Aktiebolag_Summa_skatterNY);
            }
            else if (_Global_MainForm == (long)Skatteberakning.Global_MainForms.SKATT_2013_01_INKOMSTDEKLARATION_STIFTELSE ||
                     _Global_MainForm == (long)Skatteberakning.Global_MainForms.SKATT_2013_01_INKOMSTDEKLARATION_STIFTELSE_N3A
            )
            {
                // The Stiftelse branch repeats the Aktiebolag layout control for control, with the
                // Stiftelse prefix. It likewise serves both its base code and its _N3A code.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Stiftelse_ATT_fa_betala);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Stiftelse_Avkastningsskatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Stiftelse_Bolagsskatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Stiftelse_Fastighetsskatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Stiftelse_Forseningsavgift);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Stiftelse_Kompletteringsbetalning);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Stiftelse_Loneskatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Stiftelse_overskjutandeskatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Stiftelse_Ranta);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Stiftelse_Skatteavdrag);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Stiftelse_Summa_skatter);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogRichTextBoxEvents(Stiftelse_Kommentarer);

                // As with Aktiebolag, StiftelseNY_Kommentarer carries NY after the prefix, while
                // the NY TextBoxes that follow carry it as a suffix. The NY set again uses the
                // shorter spelling Kompletteringbetalning.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogRichTextBoxEvents(StiftelseNY_Kommentarer);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Stiftelse_ATT_aterfa_betalaNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Stiftelse_AvkastningsskattNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Stiftelse_BolagsskattNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Stiftelse_FastighetsskattNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Stiftelse_ForseningsavgiftNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Stiftelse_KompletteringbetalningNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Stiftelse_LoneskattNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Stiftelse_OverskjutandeskattNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Stiftelse_RantaNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Stiftelse_SkatteavdragNY);
                // Last NY Stiftelse box. Control then leaves the chain for the unsubscription.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Stiftelse_Summa_skatterNY);
            }
            else if (_Global_MainForm == (long)Skatteberakning.Global_MainForms.SKATT_2013_05_INKOMSTDEKLARATION_HANDELSABOLAG ||
                     _Global_MainForm == (long)Skatteberakning.Global_MainForms.SKATT_2013_05_INKOMSTDEKLARATION_HANDELSABOLAG_N3A
            )
            {
                // The HB branch covers the base and _N3A Handelsabolag codes, which are the only
                // members tested here from SKATT_2013_05. All other tests use SKATT_2013_01
                // members. HB has no Bolagsskatt box, so each of its sets is one TextBox shorter
                // than the Aktiebolag and Stiftelse sets.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(HB_ATT_fa_betala);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(HB_Avkastningsskatt);
                // Unlike the other families, the HB comments box is passed in the middle of its
                // group. No call here uses the result of an earlier one, so its position does not
                // change what is passed.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogRichTextBoxEvents(HB_Kommentarer);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(HB_Fastighetsskatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(HB_Forseningsavgift);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(HB_Kompletteringsbetalning);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(HB_Loneskatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(HB_overskjutandeskatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(HB_Ranta);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(HB_Skatteavdrag);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(HB_Summa_skatter);
                // The HB NY set is named by suffix throughout, including HB_KommentarerNY. It
                // keeps the regular spelling Kompletteringsbetalning, unlike the Aktiebolag and
                // Stiftelse NY sets.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(HB_ATT_fa_betalaNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(HB_AvkastningsskattNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogRichTextBoxEvents(HB_KommentarerNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(HB_FastighetsskattNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(HB_ForseningsavgiftNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(HB_KompletteringsbetalningNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(HB_LoneskattNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(HB_overskjutandeskattNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(HB_RantaNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(HB_SkatteavdragNY);
                // Last NY HB box. Control then leaves the chain for the unsubscription below.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(HB_Summa_skatterNY);
            }
            else
            {
                // A code that matches none of the tests above, including any value outside the
                // listed members, reaches this catch-all. It passes every control named in the
                // four branches above, so no group is left out. Example: a code for a form this
                // chain does not test runs all four groups in turn, Aktiebolag, Stiftelse,
                // Fysiker, then HB.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Aktiebolag_ATT_fa_betala);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Aktiebolag_Avkastningsskatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Aktiebolag_Bolagsskatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Aktiebolag_Fastighetsskatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Aktiebolag_Forseningsavgift);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Aktiebolag_Kompletteringsbetalning);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Aktiebolag_Loneskatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Aktiebolag_overskjutandeskatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Aktiebolag_Ranta);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Aktiebolag_Skatteavdrag);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Aktiebolag_Summa_skatter);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Aktiebolag_ATT_aterfa_betalaNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Aktiebolag_AvkastningsskattNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Aktiebolag_BolagsskattNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Aktiebolag_FastighetsskattNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Aktiebolag_ForseningsavgiftNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Aktiebolag_KompletteringbetalningNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Aktiebolag_LoneskattNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Aktiebolag_OverskjutandeskattNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Aktiebolag_RantaNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Aktiebolag_SkatteavdragNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Aktiebolag_Summa_skatterNY);
                // The regular Aktiebolag comments box comes only after all 22 Aktiebolag TextBoxes
                // here, a different order from the Aktiebolag branch. The set of controls passed
                // is the same.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogRichTextBoxEvents(Aktiebolag_Kommentarer);

                // The NY Aktiebolag comments box follows straight after the regular one, rather
                // than ahead of the NY TextBoxes as in the Aktiebolag branch.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogRichTextBoxEvents(AktiebolagNY_Kommentarer);

                // The Stiftelse controls follow in the same order as the Aktiebolag controls just
                // above: all regular and NY TextBoxes, then the two comments boxes.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Stiftelse_ATT_fa_betala);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Stiftelse_Avkastningsskatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Stiftelse_Bolagsskatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Stiftelse_Fastighetsskatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Stiftelse_Forseningsavgift);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Stiftelse_Kompletteringsbetalning);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Stiftelse_Loneskatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Stiftelse_overskjutandeskatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Stiftelse_Ranta);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Stiftelse_Skatteavdrag);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Stiftelse_Summa_skatter);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Stiftelse_ATT_aterfa_betalaNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Stiftelse_AvkastningsskattNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Stiftelse_BolagsskattNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Stiftelse_FastighetsskattNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Stiftelse_ForseningsavgiftNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Stiftelse_KompletteringbetalningNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Stiftelse_LoneskattNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Stiftelse_OverskjutandeskattNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Stiftelse_RantaNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Stiftelse_SkatteavdragNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Stiftelse_Summa_skatterNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogRichTextBoxEvents(Stiftelse_Kommentarer);

                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogRichTextBoxEvents(StiftelseNY_Kommentarer);

                // The Fysiker controls repeat the Fysiker branch exactly, the regular set and then
                // the NY set, each ending with its comments box.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Fysiker_Kommunalskatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Fysiker_Statlig_skatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Fysiker_Kapital_skatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Fysiker_Egenavgifter);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Fysiker_Loneskatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Fysiker_Expansionsfond);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Fysiker_Fatstighetsavgift);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Fysiker_Avkastningskatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Fysiker_Pensionsavgift);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Fysiker_Summa_Skatter);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Fysiker_Skattereduktioner);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Fysiker_Slutlig_skatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Fysiker_Skatteavdrag);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Fysiker_Kompletteringsbetalning);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Fysiker_Forseningsavgift);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Fysiker_Overskjutande_skatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Fysiker_Ranta);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(Fysiker_ATT_aterfa_betala);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogRichTextBoxEvents(Fysiker_Kommentarer);

                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(FysikerNY_Kommunalskatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(FysikerNY_Statlig_skatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(FysikerNY_Kapital_skatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(FysikerNY_Egenavgifter);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(FysikerNY_Loneskatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(FysikerNY_Expansionsfond);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(FysikerNY_Fatstighetsavgift);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(FysikerNY_Avkastningskatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(FysikerNY_Pensionsavgift);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(FysikerNY_Summa_Skatter);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(FysikerNY_Skattereduktioner);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(FysikerNY_Slutlig_skatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(FysikerNY_Skatteavdrag);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(FysikerNY_Kompletteringsbetalning);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(FysikerNY_Forseningsavgift);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(FysikerNY_Overskjutande_skatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(FysikerNY_Ranta);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(FysikerNY_ATT_aterfa_betala);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogRichTextBoxEvents(FysikerNY_Kommentarer);

                // The HB regular set, with the same calls as the HB branch, its comments box again
                // in the middle.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(HB_ATT_fa_betala);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(HB_Avkastningsskatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogRichTextBoxEvents(HB_Kommentarer);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(HB_Fastighetsskatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(HB_Forseningsavgift);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(HB_Kompletteringsbetalning);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(HB_Loneskatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(HB_overskjutandeskatt);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(HB_Ranta);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(HB_Skatteavdrag);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(HB_Summa_skatter);

                // The HB NY set ends the catch-all. With it, every control of all four families
                // has been passed, and control leaves the if chain.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(HB_ATT_fa_betalaNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(HB_AvkastningsskattNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogRichTextBoxEvents(HB_KommentarerNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(HB_FastighetsskattNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(HB_ForseningsavgiftNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(HB_KompletteringsbetalningNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(HB_LoneskattNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(HB_overskjutandeskattNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(HB_RantaNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(HB_SkatteavdragNY);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(HB_Summa_skatterNY);
            }
            // Removes Update_Rendering from CompositionTarget.Rendering, which WPF raises once per
            // rendered frame. C# delegates compare by target and method, so this new EventHandler
            // removes the matching subscription, and does nothing if there is none. Rendering is a
            // static event, so a leftover subscription would keep this closed window reachable and
            // Update_Rendering running every frame. It runs whichever branch was taken.
            CompositionTarget.Rendering -= new EventHandler(Update_Rendering);
        }
    }
}
