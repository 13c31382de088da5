/*
 * Runs one pass of the foundation tax computation for the Skatteberakning window by moving values
 * between two numbered forms reached through WinSkattMain.Instance.AnyForm. Form 925 is the
 * working record: it is seeded on first use and, unless aChoice is 2, refreshed from form 941. Its
 * fields are then read into an input object that a Stiftelse_New calculator shares with an output
 * object. After Compute, the adjusted inputs and the results are stored on 925, the window's boxes
 * and options are refreshed from 925, and the inputs are copied back to 941. Each stage reads what
 * the stage before it stored, so the order of the blocks matters. Last, the open form is refreshed
 * when it is form 846 and matches the attachment key stored on 925.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using CoreCommonTypes;
using CommonWinSkattFunctions;
using WinSkattMainClass;

namespace SkatteberakningMain
{
    using System.CodeDom.Compiler;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;

    public partial class Skatteberakning : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        /// <summary>
        /// Runs the tax computation for foundations and non-profit associations. Unless aChoice is
        /// 2, it pulls the bases from form 941 into form 925. It then computes, stores the results
        /// on 925, refreshes this window, copies the values back to 941, and refreshes an open form
        /// 846 tied to the chosen attachment.
        /// </summary>
        private void StiftelseNYSummering(long aChoice) {

            // d carries the inputs and e the outputs. Both are handed to j, so the objects read
            // after Compute must be these same instances.
            Stiftelse_Indata_New d = new Stiftelse_Indata_New();
            // e is a new, empty output object on every call. Each e field copied to form 925
            // further down holds whatever Compute leaves in it. A field that Compute does not set
            // is stored with the value a newly constructed Stiftelse_Utdata_New carries.
            Stiftelse_Utdata_New e = new Stiftelse_Utdata_New();

            // j, d and e are locals of this call. What this method keeps for its next run is what
            // it writes to forms 925 and 941, which is why every input is read from a form and
            // every result is written to one.
            Stiftelse_New j = new Stiftelse_New(d, e);

            // chooseBilaga receives the attachment key stored in 925010003. It is compared with
            // the combo box item texts to restore the selection near the end.
            string chooseBilaga;


            // hittat records whether that key matched an item, i is the index of the matching
            // loop, and codeAndMultNo holds the key split at each '-'.
            bool hittat; int i; string[] codeAndMultNo;
            // bilagaMultNo is the number taken from the key's second part, and the final check
            // compares it with the open form's MultNo.
            long bilagaMultNo;

            // Form 925 is set up only on its first use. The listed fields start at 0, the
            // manual-transfer flag 925000026 starts at 1, and the foundation flag takes the
            // checkbox state.
            if (!WinSkattMain.Instance.AnyForm.FormExist(925, 1))
            {
                // Creation and seeding happen only in this branch, so they run once per form 925.
                // A later run that finds the form keeps every value the user or an earlier run
                // stored there.
                WinSkattMain.Instance.CreateForm(925, 1);

                // Zeroing the bases matters mainly for aChoice 2. That path never fills 925000001,
                // 925000002, 925000003 or 925000020 from 941, so a first run with aChoice 2
                // computes from these zeros.
                WinSkattMain.Instance.AnyForm.SetField(925010002, 0);
                WinSkattMain.Instance.AnyForm.SetField(925000002, 0);
                WinSkattMain.Instance.AnyForm.SetField(925000003, 0);
                WinSkattMain.Instance.AnyForm.SetField(925000012, 0);
                WinSkattMain.Instance.AnyForm.SetField(925000020, 0);
                WinSkattMain.Instance.AnyForm.SetField(925000001, 0);
                // 925000099 starts at 0, so on the first run the 941 block below writes 1 to
                // 941005111 and 0 to 941005112.
                WinSkattMain.Instance.AnyForm.SetField(925000099, 0);
                // The preliminary tax starts at 0 and, unless aChoice is 2, is overwritten from
                // 941020014 further down.
                WinSkattMain.Instance.AnyForm.SetField(925000015, 0);

                // IsChecked is a nullable bool, so comparing it with true stores 0 for both the
                // unchecked and the indeterminate state.
                WinSkattMain.Instance.AnyForm.SetField(925000033, Stiftelse_IdeelForeningNY.IsChecked == true ? 1 : 0);
                // With 925000026 at 1, d.manuelTransfer reads true. The refresh further down then
                // checks the manual option and clears the automatic one, since this method writes
                // 925000026 nowhere else.
                WinSkattMain.Instance.AnyForm.SetField(925000026, 1);

                // The attachment key is written only when an item is selected.
                if (StiftelseNYChooseBilaga.SelectedItem != null)
                { WinSkattMain.Instance.AnyForm.SetField(925010003, GetRecommendedFromActiveForm()); }
            }


            // A fresh d is written here on every call, and these four fields are read straight
            // back into d further down. So form 925 always holds what a newly constructed
            // Stiftelse_Indata_New carries for the rates and limits, and a value typed into these
            // fields never reaches Compute.
            WinSkattMain.Instance.AnyForm.SetField(925010052, d.BOLAGSSKATT_PROCENT);
            WinSkattMain.Instance.AnyForm.SetField(925010053, d.FORMOGENHETS_PROCENT_STIFTELSE);
            WinSkattMain.Instance.AnyForm.SetField(925010054, d.BRYTPUNKT_FORMOGENHET_STIFTELSE);
            WinSkattMain.Instance.AnyForm.SetField(925010055, d.GRUNDAVDRAG_ALLMANNYTTIG_STIFTELSE);


            // Runs when form 941 is missing or when flag 925010002 is still 0. A newly created
            // form 925 has that flag at 0, so its first run always comes through here. Setting the
            // flag to 1 stops later runs from repeating this while 941 exists.
            if (!WinSkattMain.Instance.AnyForm.FormExist(941, 1) || WinSkattMain.Instance.AnyForm.GetField(925010002, 1) == 0)
            {
                WinSkattMain.Instance.CreateForm(941, 1);

                WinSkattMain.Instance.AnyForm.SetField(925010002, 1);
                // 941005111 and 941005112 are set as a complementary pair from the auto-interest
                // flag 925000099. Flag 0 gives 1 and 0; any other value gives 0 and 1.
                WinSkattMain.Instance.AnyForm.SetField(941005111, WinSkattMain.Instance.AnyForm.GetField(925000099, 1) == 0 ? 1 : 0);
                // Both writes read 925000099 before the pull below can overwrite it. On a run that
                // enters this block and then pulls, 925000099 comes back from 941005112. A stored
                // 0 stays 0, and 1 or any other value, say 2, becomes 1.
                WinSkattMain.Instance.AnyForm.SetField(941005112, WinSkattMain.Instance.AnyForm.GetField(925000099, 1) == 0 ? 0 : 1);
            }

            // With aChoice 2 nothing is pulled from form 941, and d is built from whatever form
            // 925 already holds.
            if (aChoice != 2)// if not computed from Kalkylform
            {
                // Each base is copied from its 941 field without a check. On every run with
                // aChoice other than 2, the value on 941 therefore replaces what form 925 held.
                WinSkattMain.Instance.AnyForm.SetField(925000001, WinSkattMain.Instance.AnyForm.GetField(941000007, 1));

                // 925000005, 925000006 and 925000007 are cleared on these runs, and so are
                // 925000008 and 925000004 below. None of them is read into d in this method.
                WinSkattMain.Instance.AnyForm.SetField(925000005, 0);
                WinSkattMain.Instance.AnyForm.SetField(925000006, 0);
                WinSkattMain.Instance.AnyForm.SetField(925000007, 0);
                //IncomeTax

                WinSkattMain.Instance.AnyForm.SetField(925000002, WinSkattMain.Instance.AnyForm.GetField(941000015, 1));
                //Res prop tax

                WinSkattMain.Instance.AnyForm.SetField(925000003, WinSkattMain.Instance.AnyForm.GetField(941000017, 1));
                WinSkattMain.Instance.AnyForm.SetField(925000008, 0);
                //Production Tax Wind/Hydro

                WinSkattMain.Instance.AnyForm.SetField(925000020, WinSkattMain.Instance.AnyForm.GetField(941000034, 1));
                WinSkattMain.Instance.AnyForm.SetField(925000004, 0);
                //StatePayrollTax

                WinSkattMain.Instance.AnyForm.SetField(925000040, WinSkattMain.Instance.AnyForm.GetField(941000002, 1));
                //RealPropHighDwellUnderCons

                WinSkattMain.Instance.AnyForm.SetField(925000041, WinSkattMain.Instance.AnyForm.GetField(941000009, 1));
                //RealPropLowDwellUnderCons

                WinSkattMain.Instance.AnyForm.SetField(925000042, WinSkattMain.Instance.AnyForm.GetField(941000003, 1));
                //RealPropNoDwellUnderCons

                WinSkattMain.Instance.AnyForm.SetField(925000049, WinSkattMain.Instance.AnyForm.GetField(941000014, 1));
                //PremisesAboveGC

                WinSkattMain.Instance.AnyForm.SetField(925000043, WinSkattMain.Instance.AnyForm.GetField(941000004, 1));
                //RealPropHighDwellAboveGC

                WinSkattMain.Instance.AnyForm.SetField(925000044, WinSkattMain.Instance.AnyForm.GetField(941000005, 1));
                //RealPropLowDwellAboveGC

                WinSkattMain.Instance.AnyForm.SetField(925000045, WinSkattMain.Instance.AnyForm.GetField(941000016, 1));
                //PremisesAboveGCNew

                WinSkattMain.Instance.AnyForm.SetField(925000046, WinSkattMain.Instance.AnyForm.GetField(941000006, 1));
                //RealPropNoDwellAboveGC

                WinSkattMain.Instance.AnyForm.SetField(925000047, WinSkattMain.Instance.AnyForm.GetField(941000001, 1));
                //WindGeneratorAboveGC

                WinSkattMain.Instance.AnyForm.SetField(925000048, WinSkattMain.Instance.AnyForm.GetField(941000012, 1));
                //ProductionHydroAboveGC

                WinSkattMain.Instance.AnyForm.SetField(925000096, WinSkattMain.Instance.AnyForm.GetField(941005002, 1));
                //KiRantaBasRanta

                WinSkattMain.Instance.AnyForm.SetField(925000097, WinSkattMain.Instance.AnyForm.GetField(941005004, 1));
                //KiRantaBasRantaAndrat

                WinSkattMain.Instance.AnyForm.SetField(925000099, WinSkattMain.Instance.AnyForm.GetField(941005112, 1) == 1 ? 1 : 0);
                //KiRanta Auto-

                WinSkattMain.Instance.AnyForm.SetField(925000098, WinSkattMain.Instance.AnyForm.GetField(941005007, 1));
                //KiRantaBeraknad
                WinSkattMain.Instance.AnyForm.SetField(925000110, WinSkattMain.Instance.AnyForm.GetXField(941005001, 1));
                //DateKiRantaBasRanta

                WinSkattMain.Instance.AnyForm.SetField(925000111, WinSkattMain.Instance.AnyForm.GetXField(941005003, 1));
                //DateKiRantaBasRantaAndrat

                WinSkattMain.Instance.AnyForm.SetField(925000112, WinSkattMain.Instance.AnyForm.GetXField(941005005, 1));
                //DateKiRantaBeslutsDatum

                WinSkattMain.Instance.AnyForm.SetField(925000113, WinSkattMain.Instance.AnyForm.GetXField(941005006, 1));
                //DateKiRantaBetalningDatum


                if (typeOfdebitering == DebiteringsForteckning.DebiteringNextYear)
                {
                    // The next-year variant reads 941010020 to 941010037, but 941010021 goes to
                    // the last target, 925000131, rather than in sequence. The write-back under
                    // the same condition near the end mirrors this mapping, so the two blocks must
                    // change together.
                    WinSkattMain.Instance.AnyForm.SetField(925000114, WinSkattMain.Instance.AnyForm.GetField(941010020, 1));
                    WinSkattMain.Instance.AnyForm.SetField(925000115, WinSkattMain.Instance.AnyForm.GetField(941010022, 1));
                    WinSkattMain.Instance.AnyForm.SetField(925000116, WinSkattMain.Instance.AnyForm.GetField(941010023, 1));
                    WinSkattMain.Instance.AnyForm.SetField(925000117, WinSkattMain.Instance.AnyForm.GetField(941010024, 1));
                    WinSkattMain.Instance.AnyForm.SetField(925000118, WinSkattMain.Instance.AnyForm.GetField(941010025, 1));
                    WinSkattMain.Instance.AnyForm.SetField(925000119, WinSkattMain.Instance.AnyForm.GetField(941010026, 1));
                    WinSkattMain.Instance.AnyForm.SetField(925000120, WinSkattMain.Instance.AnyForm.GetField(941010027, 1));
                    WinSkattMain.Instance.AnyForm.SetField(925000121, WinSkattMain.Instance.AnyForm.GetField(941010028, 1));
                    WinSkattMain.Instance.AnyForm.SetField(925000122, WinSkattMain.Instance.AnyForm.GetField(941010029, 1));
                    WinSkattMain.Instance.AnyForm.SetField(925000123, WinSkattMain.Instance.AnyForm.GetField(941010030, 1));
                    WinSkattMain.Instance.AnyForm.SetField(925000124, WinSkattMain.Instance.AnyForm.GetField(941010031, 1));
                    WinSkattMain.Instance.AnyForm.SetField(925000125, WinSkattMain.Instance.AnyForm.GetField(941010032, 1));
                    WinSkattMain.Instance.AnyForm.SetField(925000126, WinSkattMain.Instance.AnyForm.GetField(941010033, 1));
                    WinSkattMain.Instance.AnyForm.SetField(925000127, WinSkattMain.Instance.AnyForm.GetField(941010034, 1));
                    WinSkattMain.Instance.AnyForm.SetField(925000128, WinSkattMain.Instance.AnyForm.GetField(941010035, 1));
                    WinSkattMain.Instance.AnyForm.SetField(925000129, WinSkattMain.Instance.AnyForm.GetField(941010036, 1));
                    WinSkattMain.Instance.AnyForm.SetField(925000130, WinSkattMain.Instance.AnyForm.GetField(941010037, 1));
                    WinSkattMain.Instance.AnyForm.SetField(925000131, WinSkattMain.Instance.AnyForm.GetField(941010021, 1));
                }
                else
                {
                    // Otherwise 941010001 to 941010018 map one to one onto 925000114 to 925000131.
                    WinSkattMain.Instance.AnyForm.SetField(925000114, WinSkattMain.Instance.AnyForm.GetField(941010001, 1));
                    // Every typeOfdebitering other than DebiteringNextYear takes this branch.
                    WinSkattMain.Instance.AnyForm.SetField(925000115, WinSkattMain.Instance.AnyForm.GetField(941010002, 1));
                    WinSkattMain.Instance.AnyForm.SetField(925000116, WinSkattMain.Instance.AnyForm.GetField(941010003, 1));
                    WinSkattMain.Instance.AnyForm.SetField(925000117, WinSkattMain.Instance.AnyForm.GetField(941010004, 1));
                    WinSkattMain.Instance.AnyForm.SetField(925000118, WinSkattMain.Instance.AnyForm.GetField(941010005, 1));
                    WinSkattMain.Instance.AnyForm.SetField(925000119, WinSkattMain.Instance.AnyForm.GetField(941010006, 1));
                    WinSkattMain.Instance.AnyForm.SetField(925000120, WinSkattMain.Instance.AnyForm.GetField(941010007, 1));
                    WinSkattMain.Instance.AnyForm.SetField(925000121, WinSkattMain.Instance.AnyForm.GetField(941010008, 1));
                    WinSkattMain.Instance.AnyForm.SetField(925000122, WinSkattMain.Instance.AnyForm.GetField(941010009, 1));
                    WinSkattMain.Instance.AnyForm.SetField(925000123, WinSkattMain.Instance.AnyForm.GetField(941010010, 1));
                    WinSkattMain.Instance.AnyForm.SetField(925000124, WinSkattMain.Instance.AnyForm.GetField(941010011, 1));
                    WinSkattMain.Instance.AnyForm.SetField(925000125, WinSkattMain.Instance.AnyForm.GetField(941010012, 1));
                    WinSkattMain.Instance.AnyForm.SetField(925000126, WinSkattMain.Instance.AnyForm.GetField(941010013, 1));
                    WinSkattMain.Instance.AnyForm.SetField(925000127, WinSkattMain.Instance.AnyForm.GetField(941010014, 1));
                    WinSkattMain.Instance.AnyForm.SetField(925000128, WinSkattMain.Instance.AnyForm.GetField(941010015, 1));
                    WinSkattMain.Instance.AnyForm.SetField(925000129, WinSkattMain.Instance.AnyForm.GetField(941010016, 1));
                    WinSkattMain.Instance.AnyForm.SetField(925000130, WinSkattMain.Instance.AnyForm.GetField(941010017, 1));
                    WinSkattMain.Instance.AnyForm.SetField(925000131, WinSkattMain.Instance.AnyForm.GetField(941010018, 1));
                }
                // Payments and the tax-account balance come from the 941015 fields; the same three
                // fields are copied back near the end.
                WinSkattMain.Instance.AnyForm.SetField(925000016, WinSkattMain.Instance.AnyForm.GetField(941015022, 1));//NewSoonActInt1 TAX PAID

                // 925000017 becomes d.betaltSenastMaj03 further down, just as 925000016 above
                // becomes d.betaltSenastFeb10.
                WinSkattMain.Instance.AnyForm.SetField(925000017, WinSkattMain.Instance.AnyForm.GetField(941015023, 1));

                // 925010050 becomes d.saldoPaSkattekonto. Unlike the other inputs, it sits in the
                // 925010 range.
                WinSkattMain.Instance.AnyForm.SetField(925010050, WinSkattMain.Instance.AnyForm.GetField(941015028, 1));

                // After any run with aChoice other than 2, 925000015 equals 941020014. That is the
                // number Stiftelse_SkatteavdragNY shows further down.
                WinSkattMain.Instance.AnyForm.SetField(925000015, WinSkattMain.Instance.AnyForm.GetField(941020014, 1));
                //Preliminarskatt
            }

            // From here on d is filled only from form 925, on both paths.
            d.UnderlagBolagsSkatt = WinSkattMain.Instance.AnyForm.GetField(925000001, 1);
            // On the pulling path these two bases come from 941000015 and 941000017. With aChoice
            // 2 they are whatever form 925 held, starting from the seeded 0.
            d.UnderlagAvkastningsSkatt270 = WinSkattMain.Instance.AnyForm.GetField(925000002, 1);
            d.UnderlagAvkastningsSkatt150 = WinSkattMain.Instance.AnyForm.GetField(925000003, 1);
            // These four, and the four further down, always go into Compute as 0 and are never
            // taken from a form.
            d.smahusHalvSkatt = 0;
            d.hyreshusHalvSkatt = 0;
            d.hyreshusFullSkatt = 0;
            d.smahusFullSkatt = 0;
            // 925000012 is seeded to 0 on first use and is never pulled from 941 or written back
            // to it. d.UnderlagPensionskostnader1789 therefore depends on form 925 alone.
            d.UnderlagPensionskostnader1789 = WinSkattMain.Instance.AnyForm.GetField(925000012, 1);
            // d.namn and d.pNr are read as text with GetXField, as are the interest dates further
            // down, while the numeric inputs use GetField.
            d.namn = WinSkattMain.Instance.AnyForm.GetXField(925000013, 1);
            d.pNr = WinSkattMain.Instance.AnyForm.GetXField(925000014, 1);
            d.PreliminarSkatt = WinSkattMain.Instance.AnyForm.GetField(925000015, 1);
            d.betaltSenastFeb10 = WinSkattMain.Instance.AnyForm.GetField(925000016, 1);
            d.betaltSenastMaj03 = WinSkattMain.Instance.AnyForm.GetField(925000017, 1);
            // 925000018 is neither seeded, pulled from 941 nor written back, so
            // d.betaltSenastJun30 carries whatever form 925 already holds.
            d.betaltSenastJun30 = WinSkattMain.Instance.AnyForm.GetField(925000018, 1);
            d.kiRanta = WinSkattMain.Instance.AnyForm.GetField(925000019, 1);
            d.UnderlagPensionskostnader2426 = WinSkattMain.Instance.AnyForm.GetField(925000020, 1);
            d.industri = 0;
            d.vindkraftverk = 0;
            d.vattenkraft = 0;
            d.lokaler = 0;
            // These ten fields are read in a different order from the pull above. For example,
            // 941000014 reaches d.tomtHyreshusUnderUppforande through 925000049, which is read
            // here between 925000042 and 925000043.
            d.smahusFullAvgift = WinSkattMain.Instance.AnyForm.GetField(925000040, 1);
            d.smahusHalvAvgift = WinSkattMain.Instance.AnyForm.GetField(925000041, 1);
            d.tomtSmahusHusUnderUppforande = WinSkattMain.Instance.AnyForm.GetField(925000042, 1);
            d.tomtHyreshusUnderUppforande = WinSkattMain.Instance.AnyForm.GetField(925000049, 1);
            d.hyreshusFullAvgift = WinSkattMain.Instance.AnyForm.GetField(925000043, 1);
            d.hyreshusHalvAvgift = WinSkattMain.Instance.AnyForm.GetField(925000044, 1);
            d.lokalerNy = WinSkattMain.Instance.AnyForm.GetField(925000045, 1);
            d.industriNy = WinSkattMain.Instance.AnyForm.GetField(925000046, 1);
            d.vattenkraftNy = WinSkattMain.Instance.AnyForm.GetField(925000047, 1);
            d.vindkraftverkNy = WinSkattMain.Instance.AnyForm.GetField(925000048, 1);
            // Only the exact value 1 counts as true for these flag fields; any other stored number
            // reads as false.
            d.manuelTransfer = WinSkattMain.Instance.AnyForm.GetField(925000026, 1) == 1 ? true : false;
            // 925000031 is never written in this method, so d.forseningsAvgift comes from what is
            // already stored. The same field fills Stiftelse_ForseningsavgiftNY below.
            d.forseningsAvgift = WinSkattMain.Instance.AnyForm.GetField(925000031, 1);
            // After first use, this method never copies the checkbox into 925000033. The field
            // drives d.StiftelseAllman and then sets the checkbox further down.
            d.StiftelseAllman = WinSkattMain.Instance.AnyForm.GetField(925000033, 1) == 1 ? true : false;

            // On the pulling path these three come from 941005002, 941005004 and 941005007.
            d.kiRantaBasRanta = WinSkattMain.Instance.AnyForm.GetField(925000096, 1);
            d.kiRantaBasRantaAndrat = WinSkattMain.Instance.AnyForm.GetField(925000097, 1);
            d.kiRantaBeraknad = WinSkattMain.Instance.AnyForm.GetField(925000098, 1);
            // The write-back after Compute stores this flag as 1 or 0. A stored 2 therefore reads
            // as false here and comes back as 0, unless Compute sets the flag.
            d.kiRantaAutoCalculate = WinSkattMain.Instance.AnyForm.GetField(925000099, 1) == 1 ? true : false;

            d.kiRantaBasRantaDatum = WinSkattMain.Instance.AnyForm.GetXField(925000110, 1);
            d.kiRantaBasRantaDatumAndrat = WinSkattMain.Instance.AnyForm.GetXField(925000111, 1);
            d.kiRantaBeslutsDatum = WinSkattMain.Instance.AnyForm.GetXField(925000112, 1);
            d.kiRantaBetalningDatum = WinSkattMain.Instance.AnyForm.GetXField(925000113, 1);

            // 925000185 has no 941 counterpart in either direction, so d.kiRantaKomplDatum2 lives
            // only on form 925 between runs.
            d.kiRantaKomplDatum2 = WinSkattMain.Instance.AnyForm.GetXField(925000185, 1);
            // These eighteen fields, 925000114 to 925000131, are the block pulled from one of the
            // two 941 ranges above, chosen by typeOfdebitering.
            d.UtlSummaSkatt = WinSkattMain.Instance.AnyForm.GetField(925000114, 1);
            d.UtlStInkSkatt = WinSkattMain.Instance.AnyForm.GetField(925000115, 1);
            d.UtlAvkastskatt = WinSkattMain.Instance.AnyForm.GetField(925000116, 1);
            d.UtlSummaStInkSkatt = WinSkattMain.Instance.AnyForm.GetField(925000117, 1);
            d.UtlInkomst = WinSkattMain.Instance.AnyForm.GetField(925000118, 1);
            d.UtlTotInkomstForeAvdrag = WinSkattMain.Instance.AnyForm.GetField(925000119, 1);
            d.UtlSummaSparrbelopp = WinSkattMain.Instance.AnyForm.GetField(925000120, 1);
            d.UtlSkattAltSparrBelopp = WinSkattMain.Instance.AnyForm.GetField(925000121, 1);
            d.UtlSvenskSkattForeAvdrag = WinSkattMain.Instance.AnyForm.GetField(925000122, 1);
            d.UtlSvenskSkattEfterAvdrag = WinSkattMain.Instance.AnyForm.GetField(925000123, 1);
            d.UtlAvgarSkatteminskning = WinSkattMain.Instance.AnyForm.GetField(925000124, 1);
            d.UtlAterstar = WinSkattMain.Instance.AnyForm.GetField(925000125, 1);
            d.UtlSkatt = WinSkattMain.Instance.AnyForm.GetField(925000126, 1);
            d.UtlSkattCarryForward = WinSkattMain.Instance.AnyForm.GetField(925000127, 1);
            d.UtlSkattInkomstAr = WinSkattMain.Instance.AnyForm.GetField(925000128, 1);
            d.UtlSkatteMinskningCarryForward = WinSkattMain.Instance.AnyForm.GetField(925000129, 1);
            d.UtlSvenskSkattEfterAvrakning = WinSkattMain.Instance.AnyForm.GetField(925000130, 1);
            d.UtlManuellInmatning = WinSkattMain.Instance.AnyForm.GetField(925000131, 1);
            d.BOLAGSSKATT_PROCENT = WinSkattMain.Instance.AnyForm.GetField(925010052, 1);
            d.FORMOGENHETS_PROCENT_STIFTELSE = WinSkattMain.Instance.AnyForm.GetField(925010053, 1);
            d.BRYTPUNKT_FORMOGENHET_STIFTELSE = WinSkattMain.Instance.AnyForm.GetField(925010054, 1);
            d.GRUNDAVDRAG_ALLMANNYTTIG_STIFTELSE = WinSkattMain.Instance.AnyForm.GetField(925010055, 1);
            d.saldoPaSkattekonto = WinSkattMain.Instance.AnyForm.GetField(925010050, 1);



            // choice must be set before Compute runs; aChoice is passed through unchanged.
            j.choice = aChoice;
            // Every read of d and e below comes after this call. Moving any of those reads above
            // it would store the values from before the computation.
            j.Compute();

            // Besides e, these fields of d are read back after Compute and stored on form 925. The
            // interest, its dates and the foreign-tax values therefore go back to the form in
            // whatever state d holds after Compute.
            WinSkattMain.Instance.AnyForm.SetField(925000019, d.kiRanta);
            // 925000019 is both the d.kiRanta input read above and an output here. Each run
            // therefore starts from the interest the previous run stored.
            WinSkattMain.Instance.AnyForm.SetField(925000096, d.kiRantaBasRanta);
            WinSkattMain.Instance.AnyForm.SetField(925000097, d.kiRantaBasRantaAndrat);
            WinSkattMain.Instance.AnyForm.SetField(925000098, d.kiRantaBeraknad);
            // This flag is copied to 941005112 near the end, so it feeds the enabled-state check
            // on Stiftelse_RantaNY in a later run.
            WinSkattMain.Instance.AnyForm.SetField(925000099, d.kiRantaAutoCalculate ? 1 : 0);

            WinSkattMain.Instance.AnyForm.SetField(925000110, d.kiRantaBasRantaDatum);
            WinSkattMain.Instance.AnyForm.SetField(925000111, d.kiRantaBasRantaDatumAndrat);
            WinSkattMain.Instance.AnyForm.SetField(925000112, d.kiRantaBeslutsDatum);
            WinSkattMain.Instance.AnyForm.SetField(925000113, d.kiRantaBetalningDatum);
            WinSkattMain.Instance.AnyForm.SetField(925000185, d.kiRantaKomplDatum2);

            // The 941 write-back below reads 925, not d. Storing this block here is what carries
            // Compute's changes to these values over to form 941.
            WinSkattMain.Instance.AnyForm.SetField(925000114, d.UtlSummaSkatt);
            WinSkattMain.Instance.AnyForm.SetField(925000115, d.UtlStInkSkatt);
            WinSkattMain.Instance.AnyForm.SetField(925000116, d.UtlAvkastskatt);
            WinSkattMain.Instance.AnyForm.SetField(925000117, d.UtlSummaStInkSkatt);
            WinSkattMain.Instance.AnyForm.SetField(925000118, d.UtlInkomst);
            WinSkattMain.Instance.AnyForm.SetField(925000119, d.UtlTotInkomstForeAvdrag);
            WinSkattMain.Instance.AnyForm.SetField(925000120, d.UtlSummaSparrbelopp);
            WinSkattMain.Instance.AnyForm.SetField(925000121, d.UtlSkattAltSparrBelopp);
            WinSkattMain.Instance.AnyForm.SetField(925000122, d.UtlSvenskSkattForeAvdrag);
            WinSkattMain.Instance.AnyForm.SetField(925000123, d.UtlSvenskSkattEfterAvdrag);
            WinSkattMain.Instance.AnyForm.SetField(925000124, d.UtlAvgarSkatteminskning);
            WinSkattMain.Instance.AnyForm.SetField(925000125, d.UtlAterstar);
            WinSkattMain.Instance.AnyForm.SetField(925000126, d.UtlSkatt);
            WinSkattMain.Instance.AnyForm.SetField(925000127, d.UtlSkattCarryForward);
            WinSkattMain.Instance.AnyForm.SetField(925000128, d.UtlSkattInkomstAr);
            WinSkattMain.Instance.AnyForm.SetField(925000129, d.UtlSkatteMinskningCarryForward);
            WinSkattMain.Instance.AnyForm.SetField(925000130, d.UtlSvenskSkattEfterAvrakning);
            // 925000131 keeps its value across runs only if Compute leaves d.UtlManuellInmatning
            // as it was read.
            WinSkattMain.Instance.AnyForm.SetField(925000131, d.UtlManuellInmatning);


            // Several fields in the 925005 range are skipped below: 925005012, 925005030 to
            // 925005035, 925005067, 925005071, 925005089, and 925005115 to 925005116. This method
            // does not write them, so they keep their stored values.
            WinSkattMain.Instance.AnyForm.SetField(925005001, e.InkomstKap);
            WinSkattMain.Instance.AnyForm.SetField(925005002, e.SkattepliktigInkomst);
            WinSkattMain.Instance.AnyForm.SetField(925005003, e.TaxeradInkomst);
            WinSkattMain.Instance.AnyForm.SetField(925005004, e.TaxeradForvarvsInkomst);
            WinSkattMain.Instance.AnyForm.SetField(925005005, e.UnderlagGd);
            WinSkattMain.Instance.AnyForm.SetField(925005006, e.GrundAvdragsTak);
            WinSkattMain.Instance.AnyForm.SetField(925005007, e.StatligSkattKap);
            WinSkattMain.Instance.AnyForm.SetField(925005008, e.statligInkomstSkatt);
            WinSkattMain.Instance.AnyForm.SetField(925005009, e.KommunalSkatt);
            // 925005010 and 925005011 fill Stiftelse_FastighetsskattNY and
            // Stiftelse_AvkastningsskattNY below.
            WinSkattMain.Instance.AnyForm.SetField(925005010, e.FastighetsSkatt);
            WinSkattMain.Instance.AnyForm.SetField(925005011, e.avkastningsSkatt);
            WinSkattMain.Instance.AnyForm.SetField(925005013, e.expansionsmedelsSkatt);
            WinSkattMain.Instance.AnyForm.SetField(925005014, e.allmanSjukforsakringsavgift);
            WinSkattMain.Instance.AnyForm.SetField(925005015, e.pensionsAvgift);
            WinSkattMain.Instance.AnyForm.SetField(925005016, e.pensionsAvgift75Procent);
            WinSkattMain.Instance.AnyForm.SetField(925005017, e.summaSkatt);
            // Stiftelse_Summa_skatterNY shows 925005018, which holds this e.slutligSkatt, not
            // e.summaSkatt in 925005017.
            WinSkattMain.Instance.AnyForm.SetField(925005018, e.slutligSkatt);
            WinSkattMain.Instance.AnyForm.SetField(925005019, e.preliminarSkatt);
            WinSkattMain.Instance.AnyForm.SetField(925005020, e.overskottEllerKvarSkatt);
            WinSkattMain.Instance.AnyForm.SetField(925005021, e.overskottsRantaEllerKvarSkatteAvgift);
            WinSkattMain.Instance.AnyForm.SetField(925005022, e.attBetalaEllerAttAterfa);
            WinSkattMain.Instance.AnyForm.SetField(925005023, e.summaFyllnadsinbetalningar);
            // Booleans from e are stored as 1 for true and 0 for false, so anything reading these
            // fields gets a number.
            WinSkattMain.Instance.AnyForm.SetField(925005024, e.kvarSkatt ? 1 : 0);
            WinSkattMain.Instance.AnyForm.SetField(925005025, e.kvarSkattAvgift ? 1 : 0);
            WinSkattMain.Instance.AnyForm.SetField(925005026, e.attBetala ? 1 : 0);
            WinSkattMain.Instance.AnyForm.SetField(925005027, e.sparrBelopp);
            WinSkattMain.Instance.AnyForm.SetField(925005028, e.avdragNyckelperson);
            WinSkattMain.Instance.AnyForm.SetField(925005029, e.slutligKommskatt);
            WinSkattMain.Instance.AnyForm.SetField(925005036, e.sjukforsakringsAvgift);
            WinSkattMain.Instance.AnyForm.SetField(925005037, e.arbetsSkadeAvgift);
            WinSkattMain.Instance.AnyForm.SetField(925005038, e.arbetsmarknadsAvgift);
            WinSkattMain.Instance.AnyForm.SetField(925005039, e.loneAvgift);
            WinSkattMain.Instance.AnyForm.SetField(925005040, e.egenAvgifter);
            // 925005041, which holds e.loneSkatt, fills Stiftelse_LoneskattNY below.
            WinSkattMain.Instance.AnyForm.SetField(925005041, e.loneSkatt);
            WinSkattMain.Instance.AnyForm.SetField(925005042, e.efterlevandeAvgift);
            WinSkattMain.Instance.AnyForm.SetField(925005043, e.aldersAvgift);
            WinSkattMain.Instance.AnyForm.SetField(925005044, e.foraldraForsakringsAvgift);
            WinSkattMain.Instance.AnyForm.SetField(925005045, e.egenAvgiftsProcentAndrat ? 1 : 0);
            // 925005046 is written as 0 on every run, whatever the computed result.
            WinSkattMain.Instance.AnyForm.SetField(925005046, 0);
            WinSkattMain.Instance.AnyForm.SetField(925005047, e.currentSjukforsakringsProcent);
            WinSkattMain.Instance.AnyForm.SetField(925005048, e.currentArbetsSkadeProcent);
            WinSkattMain.Instance.AnyForm.SetField(925005049, e.currentLoneAvgiftsProcent);
            WinSkattMain.Instance.AnyForm.SetField(925005050, e.currentArbetsmarknadsAvgiftsProcent);
            WinSkattMain.Instance.AnyForm.SetField(925005051, e.currentEfterlevandeAvgiftProcent);
            WinSkattMain.Instance.AnyForm.SetField(925005052, e.currentAldersAvgiftProcent);
            WinSkattMain.Instance.AnyForm.SetField(925005053, e.currentForaldraForsakringsAvgiftProcent);
            WinSkattMain.Instance.AnyForm.SetField(925005054, e.currentSjukforsakringsAvgift);
            WinSkattMain.Instance.AnyForm.SetField(925005055, e.currentArbetsSkadeAvgift);
            WinSkattMain.Instance.AnyForm.SetField(925005056, e.currentArbetsmarknadsAvgift);
            WinSkattMain.Instance.AnyForm.SetField(925005057, e.currentLoneAvgift);
            WinSkattMain.Instance.AnyForm.SetField(925005058, e.currentEfterlevandeAvgift);
            WinSkattMain.Instance.AnyForm.SetField(925005059, e.currentAldersAvgift);
            WinSkattMain.Instance.AnyForm.SetField(925005060, e.currentForaldraForsakringsAvgift);
            WinSkattMain.Instance.AnyForm.SetField(925005061, e.takReduktion);
            WinSkattMain.Instance.AnyForm.SetField(925005062, e.maxReduktion);
            WinSkattMain.Instance.AnyForm.SetField(925005063, e.skatteReduktion);
            WinSkattMain.Instance.AnyForm.SetField(925005064, e.kvatAttUtnytja);
            WinSkattMain.Instance.AnyForm.SetField(925005065, e.reduktionKapital);
            WinSkattMain.Instance.AnyForm.SetField(925005066, e.reduktionRiskKapital);
            WinSkattMain.Instance.AnyForm.SetField(925005068, e.reduktionFastighetsSkatt);
            WinSkattMain.Instance.AnyForm.SetField(925005069, e.reduktionForvarvsInkomst);
            WinSkattMain.Instance.AnyForm.SetField(925005070, e.reduktionPensionsAvgift);
            WinSkattMain.Instance.AnyForm.SetField(925005072, e.grundAvdrag);
            WinSkattMain.Instance.AnyForm.SetField(925005073, e.sarskiltAvdrag);
            WinSkattMain.Instance.AnyForm.SetField(925005074, e.nedsattPension);
            WinSkattMain.Instance.AnyForm.SetField(925005075, e.totaltSarskiltAvdrag);
            WinSkattMain.Instance.AnyForm.SetField(925005076, e.vanligtGrundAvdragAnvands ? 1 : 0);
            WinSkattMain.Instance.AnyForm.SetField(925005077, e.totalInkomstAttFordela);
            WinSkattMain.Instance.AnyForm.SetField(925005078, e.antalFordelningsAr);
            WinSkattMain.Instance.AnyForm.SetField(925005079, e.viktadInkomstAttFordela);
            WinSkattMain.Instance.AnyForm.SetField(925005080, e.beSkattningsbarInkomstEjAttFordela);
            WinSkattMain.Instance.AnyForm.SetField(925005081, e.genomsnittligInkomst);
            WinSkattMain.Instance.AnyForm.SetField(925005082, e.skattPaInkomstUtanAckInk);
            WinSkattMain.Instance.AnyForm.SetField(925005083, e.skattPerArPaAckInk);
            WinSkattMain.Instance.AnyForm.SetField(925005084, e.skattPaAckInk);
            WinSkattMain.Instance.AnyForm.SetField(925005085, e.skatteMinskningMedAckInk);
            WinSkattMain.Instance.AnyForm.SetField(925005086, e.sSkattMedAckInk);
            WinSkattMain.Instance.AnyForm.SetField(925005087, e.totalStatligSkattPaInkomst);
            WinSkattMain.Instance.AnyForm.SetField(925005088, e.ackInkAnvands ? 1 : 0);
            WinSkattMain.Instance.AnyForm.SetField(925005090, e.statligSkattForeNedS);
            WinSkattMain.Instance.AnyForm.SetField(925005091, e.kapSkattForeNedS);
            WinSkattMain.Instance.AnyForm.SetField(925005092, e.summaSkattForeNedS);
            WinSkattMain.Instance.AnyForm.SetField(925005094, e.maxStatligNedS);
            WinSkattMain.Instance.AnyForm.SetField(925005095, e.maxKapitalNedS);
            WinSkattMain.Instance.AnyForm.SetField(925005096, e.summaMaxNedS);
            WinSkattMain.Instance.AnyForm.SetField(925005098, e.faktiskStatligNedS);
            WinSkattMain.Instance.AnyForm.SetField(925005099, e.faktiskKapNedS);
            WinSkattMain.Instance.AnyForm.SetField(925005100, e.summaFaktiskNedS);
            WinSkattMain.Instance.AnyForm.SetField(925005102, e.statligSkattEfterNedS);
            WinSkattMain.Instance.AnyForm.SetField(925005103, e.kapSkattEfterNedS);
            WinSkattMain.Instance.AnyForm.SetField(925005104, e.summaSkattEfterNedS);
            WinSkattMain.Instance.AnyForm.SetField(925005105, e.miskningSkattBegrRegel);
            WinSkattMain.Instance.AnyForm.SetField(925005106, e.begransningsRegelnAnvands ? 1 : 0);
            WinSkattMain.Instance.AnyForm.SetField(925005107, e.utlStFastSkatt);
            WinSkattMain.Instance.AnyForm.SetField(925005108, e.utlStInkSkatt);
            WinSkattMain.Instance.AnyForm.SetField(925005109, e.utlStKomSkatt);
            WinSkattMain.Instance.AnyForm.SetField(925005110, e.utlStKapSkatt);
            WinSkattMain.Instance.AnyForm.SetField(925005111, e.utlSparrBelopp);
            WinSkattMain.Instance.AnyForm.SetField(925005112, e.utlExempSkatt);
            WinSkattMain.Instance.AnyForm.SetField(925005113, e.utlSkattAnvands ? 1 : 0);
            WinSkattMain.Instance.AnyForm.SetField(925005114, e.kiRantaIsIntakt ? 1 : 0);
            //0:=skatteKredit)

            WinSkattMain.Instance.AnyForm.SetField(925005117, e.summaTaxUnderlag);
            // 925005118, which holds e.BolagsSkatt, is the first value shown in the boxes below.
            WinSkattMain.Instance.AnyForm.SetField(925005118, e.BolagsSkatt);
            // 925005119 to 925005131 are always written as 0, whatever Compute produced.
            WinSkattMain.Instance.AnyForm.SetField(925005119, 0);
            WinSkattMain.Instance.AnyForm.SetField(925005120, 0);
            WinSkattMain.Instance.AnyForm.SetField(925005121, 0);
            WinSkattMain.Instance.AnyForm.SetField(925005122, 0);
            WinSkattMain.Instance.AnyForm.SetField(925005123, 0);
            WinSkattMain.Instance.AnyForm.SetField(925005124, 0);
            WinSkattMain.Instance.AnyForm.SetField(925005125, 0);
            WinSkattMain.Instance.AnyForm.SetField(925005126, 0);
            WinSkattMain.Instance.AnyForm.SetField(925005127, 0);
            WinSkattMain.Instance.AnyForm.SetField(925005128, 0);
            WinSkattMain.Instance.AnyForm.SetField(925005129, 0);
            WinSkattMain.Instance.AnyForm.SetField(925005130, 0);
            WinSkattMain.Instance.AnyForm.SetField(925005131, 0);
            //Update
            WinSkattMain.Instance.AnyForm.SetField(925000112, d.kiRantaBeslutsDatum);
            // d is not changed between the writes after Compute and these, so these store the same
            // values again and the fields end as they were.
            WinSkattMain.Instance.AnyForm.SetField(925000113, d.kiRantaBetalningDatum);
            WinSkattMain.Instance.AnyForm.SetField(925000110, d.kiRantaBasRantaDatum);
            WinSkattMain.Instance.AnyForm.SetField(925000096, d.kiRantaBasRanta);
            WinSkattMain.Instance.AnyForm.SetField(925000097, d.kiRantaBasRantaAndrat);
            WinSkattMain.Instance.AnyForm.SetField(925000098, d.kiRantaBeraknad);
            WinSkattMain.Instance.AnyForm.SetField(925000019, d.kiRanta);

            // 925010051 carries the total of supplementary payments, and the payment box below is
            // filled from this field.
            WinSkattMain.Instance.AnyForm.SetField(925010051, e.summaFyllnadsinbetalningar);
            // 925000185 is written a second time with the same d.kiRantaKomplDatum2.
            WinSkattMain.Instance.AnyForm.SetField(925000185, d.kiRantaKomplDatum2);

            // The boxes read the fields just written rather than e, so what is shown is exactly
            // what is stored on form 925.
            Stiftelse_BolagsskattNY.Text = WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(925005118, 1));

            Stiftelse_FastighetsskattNY.Text = WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(925005010, 1));
            Stiftelse_AvkastningsskattNY.Text = WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(925005011, 1));
            Stiftelse_LoneskattNY.Text = WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(925005041, 1));
            Stiftelse_Summa_skatterNY.Text = WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(925005018, 1));
            // This box shows the input 925000015, not Compute's e.preliminarSkatt, which is stored
            // in 925005019.
            Stiftelse_SkatteavdragNY.Text = WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(925000015, 1));
            // 925010051 was written from e.summaFyllnadsinbetalningar, so this box matches
            // 925005023.
            Stiftelse_KompletteringbetalningNY.Text = WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(925010051, 1));
            Stiftelse_ForseningsavgiftNY.Text = WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(925000031, 1));
            // 925005020 holds e.overskottEllerKvarSkatt, and its label is chosen from 925005024
            // just below.
            Stiftelse_OverskjutandeskattNY.Text = WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(925005020, 1));

            // Only the magnitude of the interest is shown; its sign is dropped in this box.
            Stiftelse_RantaNY.Text = WinSkattForm.FormatInput(CTMath.AbsValue(WinSkattMain.Instance.AnyForm.GetField(925000019,1)),true);
            
            // Like the interest box, this passes true as the second argument of FormatInput, while
            // the other boxes use the one-argument call.
            Stiftelse_ATT_aterfa_betalaNY.Text = WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(925005022, 1), true);
            // 925005024 picks the label for the remaining or surplus tax, and 925005026 below
            // picks the pay or refund label.
            Overskjutande_KvarSkattSS.Text = FormatString.DoubleToBool(WinSkattMain.Instance.AnyForm.GetField(925005024, 1)) ? "Kvarskatt" : "Överskjutande skatt";
            // A 1 in 925005026 shows "Att betala" and a 0 shows "Att återfå". How other values
            // read depends on DoubleToBool.
            AttFa_AttBetalaBlockSS.Text = FormatString.DoubleToBool(WinSkattMain.Instance.AnyForm.GetField(925005026, 1)) ? "Att betala" : "Att återfå";
            // The comment box is replaced, not appended to: it always ends up holding one
            // paragraph with the stored text.
            StiftelseNY_Kommentarer.Document.Blocks.Clear();
            // 925005140 is not written in this method, so the box shows the text stored earlier.
            // Edits made in the box are not saved here.
            StiftelseNY_Kommentarer.Document.Blocks.Add(new Paragraph(new Run(WinSkattMain.Instance.AnyForm.GetXField(925005140, 1))));


            // 925005139 is only read here. This method does not store the checkbox state back.
            StiftelseNY_Visa_pa_utskrift.IsChecked = FormatString.DoubleToBool(WinSkattMain.Instance.AnyForm.GetField(925005139, 1));
            // 1 checks the manual option and 0 the automatic one; any other value in 925000026
            // leaves both unchecked.
            Stiftelse_ManuelltNY.IsChecked = WinSkattMain.Instance.AnyForm.GetField(925000026, 1) == 1 ? true : false;
            Stiftelse_AutoNY.IsChecked = WinSkattMain.Instance.AnyForm.GetField(925000026, 1) == 0 ? true : false;
            // This reads 941005112 before the auto flag is copied back into it further down. So
            // the box's enabled state follows the flag as it stood on form 941 before this run's
            // Compute.
            Stiftelse_RantaNY.IsEnabled = WinSkattMain.Instance.AnyForm.GetField(941005112, 1) == 1 ? false : true;

            // The checkbox is set from the same 925000033 that d.StiftelseAllman used, so it shows
            // the value Compute ran with.
            Stiftelse_IdeelForeningNY.IsChecked = (WinSkattMain.Instance.AnyForm.GetField(925000033, 1) == 1 ? true : false);

            // The stored attachment key is matched against the item texts exactly, case included.
            // With no match the first item is selected, and with an empty list the selection is
            // left as it was.
            chooseBilaga = WinSkattMain.Instance.AnyForm.GetXField(925010003, 1); hittat = false;

            // Every item must be a ComboBoxItem with non-null Content, because the loop casts each
            // one and calls ToString on its Content.
            for (i = 0; i < StiftelseNYChooseBilaga.Items.Count; i++)
            {
                if (chooseBilaga == ((ComboBoxItem)StiftelseNYChooseBilaga.Items[i]).Content.ToString())
                {
                    // Setting SelectedIndex raises SelectionChanged when the index changes. Any
                    // handler attached to the combo box therefore runs here, before the 941
                    // write-back.
                    StiftelseNYChooseBilaga.SelectedIndex = i;

                    hittat = true;
                    // break keeps the first match when two items have the same text.
                    break;
                }
            }
            // A key that matches no item selects index 0. 925010003 is not rewritten, so the
            // stored key and the shown item can differ.
            if (!hittat && StiftelseNYChooseBilaga.Items.Count > 0)
            {
                StiftelseNYChooseBilaga.SelectedIndex = 0;
            }

            // Copies the values back to form 941 as the mirror of the reads at the top. Each pair
            // here must match its counterpart there, or a value will drift between the two forms
            // across runs. This also runs when aChoice is 2, so 941 takes on whatever form 925
            // held for the computation.
            WinSkattMain.Instance.AnyForm.SetField(941000007, WinSkattMain.Instance.AnyForm.GetField(925000001, 1));
            // Compute's results do not reach these four bases, because the bases in d are never
            // written back to 925. On the pulling path, 941 gets back the same numbers it
            // supplied.
            WinSkattMain.Instance.AnyForm.SetField(941000015, WinSkattMain.Instance.AnyForm.GetField(925000002, 1));
            WinSkattMain.Instance.AnyForm.SetField(941000017, WinSkattMain.Instance.AnyForm.GetField(925000003, 1));
            WinSkattMain.Instance.AnyForm.SetField(941000034, WinSkattMain.Instance.AnyForm.GetField(925000020, 1));

            // The ten fields go back in the same pairs as the pull; for example, 925000049 goes to
            // 941000014.
            WinSkattMain.Instance.AnyForm.SetField(941000002, WinSkattMain.Instance.AnyForm.GetField(925000040, 1));
            WinSkattMain.Instance.AnyForm.SetField(941000009, WinSkattMain.Instance.AnyForm.GetField(925000041, 1));
            WinSkattMain.Instance.AnyForm.SetField(941000003, WinSkattMain.Instance.AnyForm.GetField(925000042, 1));
            WinSkattMain.Instance.AnyForm.SetField(941000014, WinSkattMain.Instance.AnyForm.GetField(925000049, 1));
            WinSkattMain.Instance.AnyForm.SetField(941000004, WinSkattMain.Instance.AnyForm.GetField(925000043, 1));
            WinSkattMain.Instance.AnyForm.SetField(941000005, WinSkattMain.Instance.AnyForm.GetField(925000044, 1));
            WinSkattMain.Instance.AnyForm.SetField(941000016, WinSkattMain.Instance.AnyForm.GetField(925000045, 1));
            WinSkattMain.Instance.AnyForm.SetField(941000006, WinSkattMain.Instance.AnyForm.GetField(925000046, 1));
            WinSkattMain.Instance.AnyForm.SetField(941000001, WinSkattMain.Instance.AnyForm.GetField(925000047, 1));
            WinSkattMain.Instance.AnyForm.SetField(941000012, WinSkattMain.Instance.AnyForm.GetField(925000048, 1));
            // 941005111 is set only in the block near the top that writes both fields, so this
            // write changes 941005112 alone.
            WinSkattMain.Instance.AnyForm.SetField(941005112, WinSkattMain.Instance.AnyForm.GetField(925000099, 1));
            // Date fields cross with GetXField and numbers with GetField, matching how they were
            // pulled.
            WinSkattMain.Instance.AnyForm.SetField(941005001, WinSkattMain.Instance.AnyForm.GetXField(925000110, 1));
            WinSkattMain.Instance.AnyForm.SetField(941005002, WinSkattMain.Instance.AnyForm.GetField(925000096, 1));
            WinSkattMain.Instance.AnyForm.SetField(941005003, WinSkattMain.Instance.AnyForm.GetXField(925000111, 1));
            WinSkattMain.Instance.AnyForm.SetField(941005004, WinSkattMain.Instance.AnyForm.GetField(925000097, 1));
            WinSkattMain.Instance.AnyForm.SetField(941005005, WinSkattMain.Instance.AnyForm.GetXField(925000112, 1));
            WinSkattMain.Instance.AnyForm.SetField(941005006, WinSkattMain.Instance.AnyForm.GetXField(925000113, 1));
            // 925000098 goes back to 941005007, the last of the interest fields pulled at the top.
            WinSkattMain.Instance.AnyForm.SetField(941005007, WinSkattMain.Instance.AnyForm.GetField(925000098, 1));

            // Same split as the reads above: the target block depends on typeOfdebitering, so only
            // one of the two 941 ranges is updated per run.
            if (typeOfdebitering == DebiteringsForteckning.DebiteringNextYear)
            {
                WinSkattMain.Instance.AnyForm.SetField(941010020, WinSkattMain.Instance.AnyForm.GetField(925000114, 1));
                WinSkattMain.Instance.AnyForm.SetField(941010022, WinSkattMain.Instance.AnyForm.GetField(925000115, 1));
                WinSkattMain.Instance.AnyForm.SetField(941010023, WinSkattMain.Instance.AnyForm.GetField(925000116, 1));
                WinSkattMain.Instance.AnyForm.SetField(941010024, WinSkattMain.Instance.AnyForm.GetField(925000117, 1));
                WinSkattMain.Instance.AnyForm.SetField(941010025, WinSkattMain.Instance.AnyForm.GetField(925000118, 1));
                WinSkattMain.Instance.AnyForm.SetField(941010026, WinSkattMain.Instance.AnyForm.GetField(925000119, 1));
                WinSkattMain.Instance.AnyForm.SetField(941010027, WinSkattMain.Instance.AnyForm.GetField(925000120, 1));
                WinSkattMain.Instance.AnyForm.SetField(941010028, WinSkattMain.Instance.AnyForm.GetField(925000121, 1));
                WinSkattMain.Instance.AnyForm.SetField(941010029, WinSkattMain.Instance.AnyForm.GetField(925000122, 1));
                WinSkattMain.Instance.AnyForm.SetField(941010030, WinSkattMain.Instance.AnyForm.GetField(925000123, 1));
                WinSkattMain.Instance.AnyForm.SetField(941010031, WinSkattMain.Instance.AnyForm.GetField(925000124, 1));
                WinSkattMain.Instance.AnyForm.SetField(941010032, WinSkattMain.Instance.AnyForm.GetField(925000125, 1));
                WinSkattMain.Instance.AnyForm.SetField(941010033, WinSkattMain.Instance.AnyForm.GetField(925000126, 1));
                WinSkattMain.Instance.AnyForm.SetField(941010034, WinSkattMain.Instance.AnyForm.GetField(925000127, 1));
                WinSkattMain.Instance.AnyForm.SetField(941010035, WinSkattMain.Instance.AnyForm.GetField(925000128, 1));
                WinSkattMain.Instance.AnyForm.SetField(941010036, WinSkattMain.Instance.AnyForm.GetField(925000129, 1));
                WinSkattMain.Instance.AnyForm.SetField(941010037, WinSkattMain.Instance.AnyForm.GetField(925000130, 1));
                WinSkattMain.Instance.AnyForm.SetField(941010021, WinSkattMain.Instance.AnyForm.GetField(925000131, 1));
            }
            else
            {
                // Only the range for the current typeOfdebitering is written, so the other range
                // on 941 keeps what earlier runs stored there.
                WinSkattMain.Instance.AnyForm.SetField(941010001, WinSkattMain.Instance.AnyForm.GetField(925000114, 1));
                WinSkattMain.Instance.AnyForm.SetField(941010002, WinSkattMain.Instance.AnyForm.GetField(925000115, 1));
                WinSkattMain.Instance.AnyForm.SetField(941010003, WinSkattMain.Instance.AnyForm.GetField(925000116, 1));
                WinSkattMain.Instance.AnyForm.SetField(941010004, WinSkattMain.Instance.AnyForm.GetField(925000117, 1));
                WinSkattMain.Instance.AnyForm.SetField(941010005, WinSkattMain.Instance.AnyForm.GetField(925000118, 1));
                WinSkattMain.Instance.AnyForm.SetField(941010006, WinSkattMain.Instance.AnyForm.GetField(925000119, 1));
                WinSkattMain.Instance.AnyForm.SetField(941010007, WinSkattMain.Instance.AnyForm.GetField(925000120, 1));
                WinSkattMain.Instance.AnyForm.SetField(941010008, WinSkattMain.Instance.AnyForm.GetField(925000121, 1));
                WinSkattMain.Instance.AnyForm.SetField(941010009, WinSkattMain.Instance.AnyForm.GetField(925000122, 1));
                WinSkattMain.Instance.AnyForm.SetField(941010010, WinSkattMain.Instance.AnyForm.GetField(925000123, 1));
                WinSkattMain.Instance.AnyForm.SetField(941010011, WinSkattMain.Instance.AnyForm.GetField(925000124, 1));
                WinSkattMain.Instance.AnyForm.SetField(941010012, WinSkattMain.Instance.AnyForm.GetField(925000125, 1));
                WinSkattMain.Instance.AnyForm.SetField(941010013, WinSkattMain.Instance.AnyForm.GetField(925000126, 1));
                WinSkattMain.Instance.AnyForm.SetField(941010014, WinSkattMain.Instance.AnyForm.GetField(925000127, 1));
                WinSkattMain.Instance.AnyForm.SetField(941010015, WinSkattMain.Instance.AnyForm.GetField(925000128, 1));
                WinSkattMain.Instance.AnyForm.SetField(941010016, WinSkattMain.Instance.AnyForm.GetField(925000129, 1));
                WinSkattMain.Instance.AnyForm.SetField(941010017, WinSkattMain.Instance.AnyForm.GetField(925000130, 1));
                WinSkattMain.Instance.AnyForm.SetField(941010018, WinSkattMain.Instance.AnyForm.GetField(925000131, 1));
            }

            // These mirror the three payment and balance pulls. 925000018 has no 941 counterpart
            // in either direction.
            WinSkattMain.Instance.AnyForm.SetField(941015022, WinSkattMain.Instance.AnyForm.GetField(925000016, 1));//NewSoonActInt1
            WinSkattMain.Instance.AnyForm.SetField(941015023, WinSkattMain.Instance.AnyForm.GetField(925000017, 1));
            WinSkattMain.Instance.AnyForm.SetField(941015028, WinSkattMain.Instance.AnyForm.GetField(925010050, 1));

            // On the aChoice 2 path this puts the 925 value on 941020014, so a later run with
            // another choice pulls the same value back.
            WinSkattMain.Instance.AnyForm.SetField(941020014, WinSkattMain.Instance.AnyForm.GetField(925000015, 1));
            //Preliminarskatt


            codeAndMultNo = WinSkattMain.Instance.AnyForm.GetXField(925010003, 1).Split(new char[] { '-' });
            // Split returns at least one element for a non-null key, so codeAndMultNo[0] in the
            // final check always exists.
            bilagaMultNo = 1;
            // The part after the first '-' is the multiplier. For example, a key "X-2" gives 2,
            // and a key with no '-' or with a part that isn't a whole number keeps 1. Anything
            // after a second '-' is ignored.
            if (codeAndMultNo.Length > 1 && !long.TryParse(codeAndMultNo[1], out bilagaMultNo))
            {
                // TryParse leaves 0 in its out argument on failure. Without this reset, a second
                // part that isn't a whole number would give 0 instead of 1.
                bilagaMultNo = 1;
            }

            // The open form is refreshed only when it is form 846 with the same multiplier as the
            // chosen key, and the key's first part doesn't contain "INK3". The null check must
            // come before FormNo is read.
            if (WinSkattMain.Instance.ActiveForm != null && WinSkattMain.Instance.ActiveForm.FormNo == 846 && bilagaMultNo == WinSkattMain.Instance.ActiveForm.MultNo && !(codeAndMultNo[0].Contains("INK3")))
            {
                // Both calls run after every 941 write above, so form 846 works from the values
                // this run stored. PreProcessForm is called before UpdateCtrls.
                WinSkattMain.Instance.ActiveForm.PreProcessForm();
                WinSkattMain.Instance.ActiveForm.UpdateCtrls();
            }

        }

    }


}
