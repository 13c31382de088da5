/*
 * Wires input events on the tax calculation window's text and rich text boxes, shows or collapses
 * transfer controls based on an Auto radio button, and opens modal dialogs for Fastighetsskatt,
 * Ranta and Komplpetteringsbetalning. SetupEvents passes each box of one entity layout, chosen by
 * an exact string, to the shared AnyForm helper on the WinSkattMain singleton. The three click
 * handlers follow one sequence: build the dialog with this window, initialise it with the current
 * calculation type as an integer, show it modally, and, only when that dialog type's static Cancel
 * is false, let the dialog process its result and then re-sum the current calculation.
 * CheckRadionButtonStatus and the dialogs both read the same typeOfBerakning field.
 */
using System.Windows;
using System.Windows.Controls;
using WinSkattMainClass;

namespace SkatteberakningMain
{
    public partial class Skatteberakning : System.Windows.Window
    {
        /// <summary>
        /// Registers events on the entry boxes of one entity layout, picked by x. Each test is an
        /// ordinal, case-sensitive string comparison in its own if, so at most one branch can
        /// match. A value that matches none, including null, leaves every box untouched. Because
        /// the match is case-sensitive, callers must pass "AktieBolag" with a capital B;
        /// "Aktiebolag" selects nothing.
        /// </summary>
        private void SetupEvents(string x)
        {
            if (x == "AktieBolag")
            {
                // Both the plain boxes and their NY counterparts are registered. The two comment
                // fields go through the rich-text variant of the helper, not the plain text-box
                // one.
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Aktiebolag_ATT_fa_betala);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Aktiebolag_Avkastningsskatt);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Aktiebolag_Bolagsskatt);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Aktiebolag_Fastighetsskatt);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Aktiebolag_Forseningsavgift);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Aktiebolag_Kompletteringsbetalning);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Aktiebolag_Loneskatt);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Aktiebolag_overskjutandeskatt);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Aktiebolag_Ranta);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Aktiebolag_Skatteavdrag);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Aktiebolag_Summa_skatter);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Aktiebolag_ATT_aterfa_betalaNY);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Aktiebolag_AvkastningsskattNY);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Aktiebolag_BolagsskattNY);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Aktiebolag_FastighetsskattNY);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Aktiebolag_ForseningsavgiftNY);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Aktiebolag_KompletteringbetalningNY);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Aktiebolag_LoneskattNY);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Aktiebolag_OverskjutandeskattNY);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Aktiebolag_RantaNY);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Aktiebolag_SkatteavdragNY);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Aktiebolag_Summa_skatterNY);
                WinSkattMain.Instance.AnyForm.SetupDialogRichTextBoxEvents(Aktiebolag_Kommentarer);
                WinSkattMain.Instance.AnyForm.SetupDialogRichTextBoxEvents(AktiebolagNY_Kommentarer);
                                
                // A new TextBlock is built on each call and assigned as the tooltip, replacing any
                // tooltip the NY Skatteavdrag box already had. The embedded newlines turn the
                // string into a multi-line table, and left alignment keeps each line flush with
                // the left edge.
                TextBlock ttext = new TextBlock();
                ttext.Text = "Information:\nRäkenskapsår som avslutas  har   Betalningsperioden\n20140101-20140430                     Jun 2013-Maj 2014\n20140501-20140630                     Aug 2013-Jul 2014\n20140701-20140831                     Okt 2013-Sep2014\n20140901-20141231                     Feb 2014-Jan 2015";
                ttext.TextAlignment = TextAlignment.Left;
                Aktiebolag_SkatteavdragNY.ToolTip = ttext; 
            }

            // Same wiring for the Stiftelse layout, box for box parallel to the Aktiebolag branch,
            // including the identical tooltip on its NY Skatteavdrag box.
            if (x == "Stiftelse")
            {
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Stiftelse_ATT_fa_betala);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Stiftelse_Avkastningsskatt);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Stiftelse_Bolagsskatt);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Stiftelse_Fastighetsskatt);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Stiftelse_Forseningsavgift);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Stiftelse_Kompletteringsbetalning);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Stiftelse_Loneskatt);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Stiftelse_overskjutandeskatt);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Stiftelse_Ranta);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Stiftelse_Skatteavdrag);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Stiftelse_Summa_skatter);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Stiftelse_ATT_aterfa_betalaNY);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Stiftelse_AvkastningsskattNY);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Stiftelse_BolagsskattNY);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Stiftelse_FastighetsskattNY);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Stiftelse_ForseningsavgiftNY);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Stiftelse_KompletteringbetalningNY);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Stiftelse_LoneskattNY);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Stiftelse_OverskjutandeskattNY);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Stiftelse_RantaNY);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Stiftelse_SkatteavdragNY);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Stiftelse_Summa_skatterNY);
                WinSkattMain.Instance.AnyForm.SetupDialogRichTextBoxEvents(Stiftelse_Kommentarer);
                WinSkattMain.Instance.AnyForm.SetupDialogRichTextBoxEvents(StiftelseNY_Kommentarer);

                TextBlock ttext = new TextBlock();
                ttext.Text = "Information:\nRäkenskapsår som avslutas  har   Betalningsperioden\n20140101-20140430                     Jun 2013-Maj 2014\n20140501-20140630                     Aug 2013-Jul 2014\n20140701-20140831                     Okt 2013-Sep2014\n20140901-20141231                     Feb 2014-Jan 2015";
                ttext.TextAlignment = TextAlignment.Left;
                Stiftelse_SkatteavdragNY.ToolTip = ttext; 
                
            }

            // The Fysiker layout has its own field set with no NY-suffixed partners in this
            // method, plus a single comment box handled by the rich-text variant.
            if (x == "Fysiker")
            {
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Fysiker_Kommunalskatt);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Fysiker_Statlig_skatt);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Fysiker_Kapital_skatt);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Fysiker_Egenavgifter);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Fysiker_Loneskatt);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Fysiker_Expansionsfond);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Fysiker_Fatstighetsavgift);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Fysiker_Avkastningskatt);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Fysiker_Pensionsavgift);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Fysiker_Summa_Skatter);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Fysiker_Skattereduktioner);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Fysiker_Slutlig_skatt);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Fysiker_Skatteavdrag);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Fysiker_Kompletteringsbetalning);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Fysiker_Forseningsavgift);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Fysiker_Overskjutande_skatt);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Fysiker_Ranta);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(Fysiker_ATT_aterfa_betala);
                WinSkattMain.Instance.AnyForm.SetupDialogRichTextBoxEvents(Fysiker_Kommentarer);
                
            }

            // The HB branch registers its comment rich text boxes in the middle of the list rather
            // than at the end. Unlike the Aktiebolag and Stiftelse branches, it sets no tooltip.
            if (x == "HB")
            {
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(HB_ATT_fa_betala);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(HB_Avkastningsskatt);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(HB_Fastighetsskatt);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(HB_Forseningsavgift);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(HB_Kompletteringsbetalning);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(HB_Loneskatt);
                WinSkattMain.Instance.AnyForm.SetupDialogRichTextBoxEvents(HB_Kommentarer);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(HB_overskjutandeskatt);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(HB_Ranta);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(HB_Skatteavdrag);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(HB_Summa_skatter);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(HB_ATT_fa_betalaNY);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(HB_AvkastningsskattNY);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(HB_FastighetsskattNY);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(HB_ForseningsavgiftNY);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(HB_KompletteringsbetalningNY);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(HB_LoneskattNY);
                WinSkattMain.Instance.AnyForm.SetupDialogRichTextBoxEvents(HB_KommentarerNY);                
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(HB_overskjutandeskattNY);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(HB_RantaNY);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(HB_SkatteavdragNY);
                WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(HB_Summa_skatterNY);
                
            }

        }

        /// <summary>
        /// Makes a Transfer control visible only while the matching Auto radio button is not
        /// checked. This covers whichever of the eight listed calculation types typeOfBerakning
        /// holds; any other value leaves every control as it is. The method only reads the radio
        /// state, so it has to be called again whenever a radio button or the calculation type
        /// changes.
        /// </summary>
        private void CheckRadionButtonStatus()
        {
            switch (typeOfBerakning)
            {
                case TypeOfBerakning.Fysiker:
                    // IsChecked is a nullable bool, so comparing it with true treats both false
                    // and null (indeterminate) as unchecked. In either of those cases the Transfer
                    // control becomes visible.
                    if (Fysiker_Auto.IsChecked == true)
                    {
                        // Collapsed, rather than Hidden, removes the control from layout, so
                        // neighbouring elements close up the space it took.
                        Fysiker_Transfer.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        Fysiker_Transfer.Visibility = Visibility.Visible; 
                    }
                    break;
                // Each NY case reads its own NY radio button and toggles its own NY Transfer
                // control, independently of the non-NY pair.
                case TypeOfBerakning.FysikerNY:
                    if (FysikerNY_Auto.IsChecked == true)
                    {
                        FysikerNY_Transfer.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        FysikerNY_Transfer.Visibility = Visibility.Visible; 
                    }
                    break;
                case TypeOfBerakning.Aktiebolag:
                    if (Aktiebolag_Auto.IsChecked == true)
                    {
                        Aktiebolag_Transfer.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        Aktiebolag_Transfer.Visibility = Visibility.Visible;
                    }
                    break;
                case TypeOfBerakning.AktiebolagNY:
                    if (Aktiebolag_AutoNY.IsChecked == true)
                    {
                        Aktiebolag_TransferNY.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        Aktiebolag_TransferNY.Visibility = Visibility.Visible;
                    }
                    break;
                case TypeOfBerakning.Stiftelse:
                    if (Stiftelse_Auto.IsChecked == true)
                    {
                        Stiftelse_Transfer.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        Stiftelse_Transfer.Visibility = Visibility.Visible;
                    }
                    break;
                case TypeOfBerakning.StiftelseNY:
                    if (Stiftelse_AutoNY.IsChecked == true)
                    {
                        Stiftelse_TransferNY.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        Stiftelse_TransferNY.Visibility = Visibility.Visible;
                    }
                    break;
                case TypeOfBerakning.Handelsbolag:
                    if (HB_Auto.IsChecked == true)
                    {
                        HB_Transfer.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        HB_Transfer.Visibility = Visibility.Visible;
                    }
                    break;
                case TypeOfBerakning.HandelsbolagNY:
                    if (HB_AutoNY.IsChecked == true)
                    {
                        HB_TransferNY.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        HB_TransferNY.Visibility = Visibility.Visible;
                    }
                    break;
            }
        }

       
        /// <summary>
        /// Opens the Fastighetsskatt dialog modally. Of the three dialogs, only this one's
        /// Initialize also receives GetIfEnableControls(); the calculation type is passed as its
        /// enum's underlying integer.
        /// </summary>
        private void Fastighetsskatt_Click(object sender, RoutedEventArgs e)
        {
            SkatteberakningDialogs.Fastighetsskatt fastighetsskatt = new SkatteberakningDialogs.Fastighetsskatt(this);
            fastighetsskatt.Initialize(GetIfEnableControls(), (int)typeOfBerakning);
            // ShowDialog blocks until the dialog closes, so the Cancel check below sees the state
            // the dialog left behind.
            fastighetsskatt.ShowDialog();
            // Cancel is read from the dialog type, not from the instance, so it is a static value
            // shared by every Fastighetsskatt dialog. The result is processed only when it is
            // false.
            if (!SkatteberakningDialogs.Fastighetsskatt.Cancel)
            {
                // ProcessDialog runs before SumCurrentBerakning so the re-sum sees whatever the
                // dialog applies. A cancelled dialog skips both steps, leaving totals unchanged.
                fastighetsskatt.ProcessDialog((int)typeOfBerakning);
                SumCurrentBerakning(false);
            }
            fastighetsskatt = null; 
            // Marking the routed event handled stops it from bubbling to handlers for the same
            // event on parent elements.
            e.Handled = true; 
        }

        /// <summary>
        /// Same modal sequence for the Ranta dialog, whose Initialize takes only the calculation
        /// type.
        /// </summary>
        private void Ranta_Click(object sender, RoutedEventArgs e)
        {
            SkatteberakningDialogs.Ranta ranta = new SkatteberakningDialogs.Ranta(this);
            ranta.Initialize((int)typeOfBerakning);
            ranta.ShowDialog();
            // The static Ranta.Cancel decides whether the dialog's values are processed and the
            // calculation re-summed.
            if (!SkatteberakningDialogs.Ranta.Cancel)
            {
                ranta.ProcessDialog((int)typeOfBerakning);
                SumCurrentBerakning(false);
            }
            ranta = null; 
            e.Handled = true; 
        }

        /// <summary>
        /// Same sequence for the Komplpetteringsbetalning dialog: construct it with this window,
        /// initialise it with the calculation type, show it modally, and process it and re-sum only
        /// when its static Cancel is false.
        /// </summary>
        private void Komp_Clicked(object sender, RoutedEventArgs e)
        {
            SkatteberakningDialogs.Komplpetteringsbetalning komp = new SkatteberakningDialogs.Komplpetteringsbetalning(this);
            komp.Initialize((int)typeOfBerakning);
            komp.ShowDialog();
            if (!SkatteberakningDialogs.Komplpetteringsbetalning.Cancel)
            {
                komp.ProcessDialog((int)typeOfBerakning);
                // Re-summing after each accepted dialog keeps the calculation's totals in step
                // with the values the dialog just processed.
                SumCurrentBerakning(false);
            }
            komp = null; 
            e.Handled = true;
        }
    }
}
