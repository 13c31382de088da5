/*
 * Runs one full pass of the foundation tax calculation for the window by moving values between two
 * numbered forms, a calculator and the screen controls. Form 920 gets starting values the first
 * time it is created and form 939 is created when needed. Unless aChoice is 2, the 939 values are
 * then copied into 920. Calculator inputs are read from 920 or fixed at 0 into a Stiftelse_Indata,
 * Stiftelse.Compute fills a Stiftelse_Utdata, and both are written back to 920 fields. The screen
 * is filled from the stored fields, the 920 values are pushed back to 939, and a matching open
 * form 846 is refreshed last, with the window's typeOfdebitering value choosing the same 939 block
 * in both directions.
 */
namespace SkatteberakningMain {
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using ActiproSoftware.Windows;
    using ActiproSoftware.Windows.Controls;
    using ActiproSoftware.Windows.Controls.Ribbon;
    using System.Windows.Markup;
    using System.Security.Policy;
    using System.Windows.Ink;
    using System.Windows.Input.StylusPlugIns;
    using System.Windows.Documents;
    using System.Windows.Shell;
    using System.Windows.Interop;
    using CoreMainForm;
    using CoreWarningManager;	
    using WinSkattMainClass;

    public partial class Skatteberakning : System.Windows.Window
    {
        /// <summary>
        /// Runs the foundation tax calculation. The 920 form is the working copy and 939 is the
        /// return attachment. aChoice 2 skips the import from 939 and uses the values already on
        /// 920, and aChoice is also passed to the calculator. Whatever the choice, the 920 values
        /// are copied back to 939 at the end.
        /// </summary>
        private void StiftelseSummering(long aChoice)
        {
            // The calculator gets these two objects at construction. Inputs are filled in on
            // Stiftelse_Indata afterwards and results are read from Stiftelse_Utdata, so both must
            // stay the same instances passed here.
            Stiftelse_Indata Stiftelse_Indata = new Stiftelse_Indata();
            // Stiftelse_Utdata is only read in this method, never assigned, so every result taken
            // from it after Compute is whatever the calculator left there.
            Stiftelse_Utdata Stiftelse_Utdata = new Stiftelse_Utdata();
            Stiftelse calc = new Stiftelse(Stiftelse_Indata, Stiftelse_Utdata);
            // s holds the 920000021 value formatted as text and is then cut to its first four
            // characters for the year test further down.
            string s;
            // taxYear is assigned only by int.TryParse and read only in the same condition, so
            // when the parse fails the && stops before the comparison runs.
            int taxYear;
            // valdBilaga carries the stored attachment text into the combo box search, and found
            // records whether any item matched it.
            string valdBilaga;
            bool found;
            int i;
            // codeAndMultNo holds 920010003 split at every dash. Split always returns at least one
            // element, so element 0 exists even for text without a dash and is the part tested for
            // INK3 at the end.
            string[] codeAndMultNo;
            // bilagaMultNo is compared with the MultNo of the open form 846 in the final refresh
            // test, so it must hold the parsed attachment number or the fallback 1.
            long bilagaMultNo;

            // Runs only the first time 920 is created. These starting values are never reapplied,
            // so later calls keep what is already stored.
            if (!WinSkattMain.Instance.AnyForm.FormExist(920, 1))
            {
                // The trailing 1 here matches the last argument of every FormExist, CreateForm,
                // GetField and SetField call in this method, so all reads and writes go through
                // that same value. FormExist is tested first, so this block and its starting
                // values run only while 920 does not yet exist.
                WinSkattMain.Instance.CreateForm(920, 1);
                // 920010002 starts at 0, so the check below always creates 939 right after 920 is
                // first created.
                WinSkattMain.Instance.AnyForm.SetField(920010002, 0, 1);
                // 920000001, 920000002, 920000003 and 920000020 are overwritten from 939 in the
                // import block whenever aChoice is not 2, so these zeros last past this call only
                // with aChoice 2. 920000012 has no 939 source in this method, so its zero is what
                // reaches UnderlagPensionskostnader1789 on that first run.
                WinSkattMain.Instance.AnyForm.SetField(920000002, 0, 1);
                WinSkattMain.Instance.AnyForm.SetField(920000003, 0, 1);
                WinSkattMain.Instance.AnyForm.SetField(920000012, 0, 1);
                WinSkattMain.Instance.AnyForm.SetField(920000020, 0, 1);
                WinSkattMain.Instance.AnyForm.SetField(920000001, 0, 1);

                // Preliminary tax starts at 0. For the current-year charge it is not imported, so
                // on the first run both the calculator's PreliminarSkatt and the
                // Stiftelse_Skatteavdrag box get this 0.
                WinSkattMain.Instance.AnyForm.SetField(920000015, 0, 1);
                // 920000099 starts at 0, so on that first run 939005111 becomes 1 and 939005112
                // becomes 0.
                WinSkattMain.Instance.AnyForm.SetField(920000099, 0, 1);
                // The checkbox is copied into the form only here. After creation the checkbox just
                // reflects 920000033 again near the end.
                WinSkattMain.Instance.AnyForm.SetField(920000033, Stiftelse_IdeelForening.IsChecked == true ? 1 : 0, 1);
                // 0 makes manuelTransfer false before Compute, and when the screen is filled it
                // checks Stiftelse_Auto and unchecks Stiftelse_Manuellt.
                WinSkattMain.Instance.AnyForm.SetField(920000026, 0, 1);
                // With nothing selected, 920010003 is not set here, and its text is later split to
                // find the attachment number.
                if (StiftelseChooseBilaga.SelectedItem != null)
                {
                    // The returned text becomes the stored attachment code. It is matched against
                    // the combo box items when the screen is filled and split at its dashes for
                    // the attachment number used in the final refresh test.
                    WinSkattMain.Instance.AnyForm.SetField(920010003, GetRecommendedFromActiveForm(), 1);
                }
            }

            // These four fields are rewritten on every call with the values Stiftelse_Indata holds
            // before any form data is loaded. Edits made to them in between do not survive a run.
            WinSkattMain.Instance.AnyForm.SetField(920010052, Stiftelse_Indata.BOLAGSSKATT_PROCENT, 1);
            // Between this write and the read-back just before Compute, only 920010052 can be
            // rewritten, by the year check on 920000021. 920010053 to 920010055 therefore return
            // to the same Stiftelse_Indata members with the values written here.
            WinSkattMain.Instance.AnyForm.SetField(920010053, Stiftelse_Indata.FORMOGENHETS_PROCENT_STIFTELSE, 1);
            WinSkattMain.Instance.AnyForm.SetField(920010054, Stiftelse_Indata.BRYTPUNKT_FORMOGENHET_STIFTELSE, 1);
            WinSkattMain.Instance.AnyForm.SetField(920010055, Stiftelse_Indata.GRUNDAVDRAG_ALLMANNYTTIG_STIFTELSE, 1);

            // Creates 939 when it is missing or when 920010002 is still 0, then sets the flag so
            // later calls skip this while 939 exists.
            if (!WinSkattMain.Instance.AnyForm.FormExist(939, 1) || WinSkattMain.Instance.AnyForm.GetField(920010002, 1) == 0)
            {
                WinSkattMain.Instance.CreateForm(939, 1);
                // Only this line and the first-creation block write 920010002 in this method, 1
                // here and 0 there.
                WinSkattMain.Instance.AnyForm.SetField(920010002, 1, 1);
                // 939005111 and 939005112 are always opposite flags taken from 920000099. For
                // example, 0 gives 1 and 0, and any nonzero value gives 0 and 1.
                WinSkattMain.Instance.AnyForm.SetField(939005111,
                    WinSkattMain.Instance.AnyForm.GetField(920000099, 1) == 0 ? 1 : 0, 1);
                WinSkattMain.Instance.AnyForm.SetField(939005112,
                    WinSkattMain.Instance.AnyForm.GetField(920000099, 1) == 0 ? 0 : 1, 1);
            }

            // Pulls the attachment values into 920. With aChoice 2 this block is skipped, so the
            // 920 values win and are written over 939 further down.
            if (aChoice != 2)
            {
                // UnderlagBolagsSkatt is read from 920000001, so this copy of 939000007 is the
                // corporate tax base the calculator uses. The write-back near the end returns
                // 920000001 to 939000007, the same pair in the other direction.
                WinSkattMain.Instance.AnyForm.SetField(920000001, WinSkattMain.Instance.AnyForm.GetField(939000007, 1), 1);
                // 920000004 through 920000008 are cleared on every import, and none of them is
                // read again in this method.
                WinSkattMain.Instance.AnyForm.SetField(920000005, 0, 1);
                WinSkattMain.Instance.AnyForm.SetField(920000006, 0, 1);
                WinSkattMain.Instance.AnyForm.SetField(920000007, 0, 1);
                // These two bases become UnderlagAvkastningsSkatt270 and
                // UnderlagAvkastningsSkatt150 before Compute, and they go back to 939000015 and
                // 939000017 at the end.
                WinSkattMain.Instance.AnyForm.SetField(920000002, WinSkattMain.Instance.AnyForm.GetField(939000015, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(920000003, WinSkattMain.Instance.AnyForm.GetField(939000017, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(920000008, 0, 1);
                // These property values feed Stiftelse_Indata below. The same pairs are copied
                // back at the end, so any change to one direction must be mirrored in the other.
                WinSkattMain.Instance.AnyForm.SetField(920000040, WinSkattMain.Instance.AnyForm.GetField(939000002, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(920000041, WinSkattMain.Instance.AnyForm.GetField(939000009, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(920000042, WinSkattMain.Instance.AnyForm.GetField(939000003, 1), 1);
                // 920000049 is copied between 920000042 and 920000043. Each line is an independent
                // copy between distinct fields, so the order of these lines has no effect on the
                // result.
                WinSkattMain.Instance.AnyForm.SetField(920000049, WinSkattMain.Instance.AnyForm.GetField(939000014, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(920000043, WinSkattMain.Instance.AnyForm.GetField(939000004, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(920000044, WinSkattMain.Instance.AnyForm.GetField(939000005, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(920000045, WinSkattMain.Instance.AnyForm.GetField(939000016, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(920000046, WinSkattMain.Instance.AnyForm.GetField(939000006, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(920000047, WinSkattMain.Instance.AnyForm.GetField(939000001, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(920000048, WinSkattMain.Instance.AnyForm.GetField(939000012, 1), 1);
                // 920000020 feeds UnderlagPensionskostnader2426 and returns to 939000034 at the
                // end, unlike 920000012, which has no 939 source or target in this method.
                WinSkattMain.Instance.AnyForm.SetField(920000020, WinSkattMain.Instance.AnyForm.GetField(939000034, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(920000004, 0, 1);
                // The base rate and the changed base rate arrive here as numbers, while their
                // dates arrive as text a few lines below. The write-back keeps the same split,
                // with GetField for the numbers and GetXField for the dates.
                WinSkattMain.Instance.AnyForm.SetField(920000096, WinSkattMain.Instance.AnyForm.GetField(939005002, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(920000097, WinSkattMain.Instance.AnyForm.GetField(939005004, 1), 1);
                // Becomes 1 only when 939005112 is exactly 1.0. Any other value, including 2,
                // gives 0.
                WinSkattMain.Instance.AnyForm.SetField(920000099,
                    WinSkattMain.Instance.AnyForm.GetField(939005112, 1) == 1.0 ? 1 : 0, 1);
                // 920000098 becomes kiRantaBeraknad. After Compute it is rewritten from
                // Stiftelse_Indata and then copied back to 939005007, so any change Compute makes
                // to that member reaches 939.
                WinSkattMain.Instance.AnyForm.SetField(920000098, WinSkattMain.Instance.AnyForm.GetField(939005007, 1), 1);
                // GetXField reads the text value, which keeps these date fields as text rather
                // than numbers.
                WinSkattMain.Instance.AnyForm.SetField(920000110, WinSkattMain.Instance.AnyForm.GetXField(939005001, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(920000111, WinSkattMain.Instance.AnyForm.GetXField(939005003, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(920000112, WinSkattMain.Instance.AnyForm.GetXField(939005005, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(920000113, WinSkattMain.Instance.AnyForm.GetXField(939005006, 1), 1);

                // typeOfdebitering picks which block of 939 fields feeds 920000114 to 920000131.
                // The write-back uses the same test and the same pairs, so both blocks must stay
                // in step.
                if (typeOfdebitering == DebiteringsForteckning.DebiteringThisYear)
                {
                    // The current-year block reads 939010020 and then 939010022 to 939010037 for
                    // the first seventeen members, one field each. For example 939010025 feeds
                    // 920000118, and 939010037 feeds 920000130.
                    WinSkattMain.Instance.AnyForm.SetField(920000114, WinSkattMain.Instance.AnyForm.GetField(939010020, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(920000115, WinSkattMain.Instance.AnyForm.GetField(939010022, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(920000116, WinSkattMain.Instance.AnyForm.GetField(939010023, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(920000117, WinSkattMain.Instance.AnyForm.GetField(939010024, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(920000118, WinSkattMain.Instance.AnyForm.GetField(939010025, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(920000119, WinSkattMain.Instance.AnyForm.GetField(939010026, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(920000120, WinSkattMain.Instance.AnyForm.GetField(939010027, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(920000121, WinSkattMain.Instance.AnyForm.GetField(939010028, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(920000122, WinSkattMain.Instance.AnyForm.GetField(939010029, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(920000123, WinSkattMain.Instance.AnyForm.GetField(939010030, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(920000124, WinSkattMain.Instance.AnyForm.GetField(939010031, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(920000125, WinSkattMain.Instance.AnyForm.GetField(939010032, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(920000126, WinSkattMain.Instance.AnyForm.GetField(939010033, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(920000127, WinSkattMain.Instance.AnyForm.GetField(939010034, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(920000128, WinSkattMain.Instance.AnyForm.GetField(939010035, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(920000129, WinSkattMain.Instance.AnyForm.GetField(939010036, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(920000130, WinSkattMain.Instance.AnyForm.GetField(939010037, 1), 1);
                    // In this block 920000131 pairs with 939010021 and not with the next number
                    // after 939010037. The write-back uses the same pair.
                    WinSkattMain.Instance.AnyForm.SetField(920000131, WinSkattMain.Instance.AnyForm.GetField(939010021, 1), 1);
                }
                else
                {
                    // Here the pairs run in step: 939010001 to 939010018 map in order onto
                    // 920000114 to 920000131. For example 939010005 feeds 920000118 and 939010018
                    // feeds 920000131.
                    WinSkattMain.Instance.AnyForm.SetField(920000114, WinSkattMain.Instance.AnyForm.GetField(939010001, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(920000115, WinSkattMain.Instance.AnyForm.GetField(939010002, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(920000116, WinSkattMain.Instance.AnyForm.GetField(939010003, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(920000117, WinSkattMain.Instance.AnyForm.GetField(939010004, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(920000118, WinSkattMain.Instance.AnyForm.GetField(939010005, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(920000119, WinSkattMain.Instance.AnyForm.GetField(939010006, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(920000120, WinSkattMain.Instance.AnyForm.GetField(939010007, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(920000121, WinSkattMain.Instance.AnyForm.GetField(939010008, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(920000122, WinSkattMain.Instance.AnyForm.GetField(939010009, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(920000123, WinSkattMain.Instance.AnyForm.GetField(939010010, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(920000124, WinSkattMain.Instance.AnyForm.GetField(939010011, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(920000125, WinSkattMain.Instance.AnyForm.GetField(939010012, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(920000126, WinSkattMain.Instance.AnyForm.GetField(939010013, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(920000127, WinSkattMain.Instance.AnyForm.GetField(939010014, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(920000128, WinSkattMain.Instance.AnyForm.GetField(939010015, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(920000129, WinSkattMain.Instance.AnyForm.GetField(939010016, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(920000130, WinSkattMain.Instance.AnyForm.GetField(939010017, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(920000131, WinSkattMain.Instance.AnyForm.GetField(939010018, 1), 1);
                }

                // These two fields become betaltSenastFeb10 and betaltSenastMaj03 for the
                // calculator, and they are copied back to 939015022 and 939015023 at the end.
                WinSkattMain.Instance.AnyForm.SetField(920000016, WinSkattMain.Instance.AnyForm.GetField(939015022, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(920000017, WinSkattMain.Instance.AnyForm.GetField(939015023, 1), 1);
                // This value reaches the calculator through 920010050 as saldoPaSkattekonto.
                WinSkattMain.Instance.AnyForm.SetField(920010050, WinSkattMain.Instance.AnyForm.GetField(939015028, 1), 1);

                // For the current year's charge, 920000015 is not imported and keeps its 920
                // value. The write-back skips 939020014 under the same condition.
                if (typeOfdebitering != DebiteringsForteckning.DebiteringThisYear)
                {
                    WinSkattMain.Instance.AnyForm.SetField(920000015, WinSkattMain.Instance.AnyForm.GetField(939020014, 1), 1);
                }
            }

            // From here on the calculator reads only 920, so values imported above and values kept
            // under aChoice 2 are treated alike.
            Stiftelse_Indata.UnderlagBolagsSkatt = WinSkattMain.Instance.AnyForm.GetField(920000001, 1);
            Stiftelse_Indata.UnderlagAvkastningsSkatt270 = WinSkattMain.Instance.AnyForm.GetField(920000002, 1);
            Stiftelse_Indata.UnderlagAvkastningsSkatt150 = WinSkattMain.Instance.AnyForm.GetField(920000003, 1);
            // These inputs are always zero here. Only the Avgift and Ny property values come from
            // the form.
            Stiftelse_Indata.smahusHalvSkatt = 0;
            Stiftelse_Indata.hyreshusHalvSkatt = 0;
            Stiftelse_Indata.hyreshusFullSkatt = 0;
            Stiftelse_Indata.smahusFullSkatt = 0;
            // 920000012 is neither imported from 939 nor written back to it, so this pension base
            // exists only on 920 and keeps whatever 920 holds between calls.
            Stiftelse_Indata.UnderlagPensionskostnader1789 = WinSkattMain.Instance.AnyForm.GetField(920000012, 1);
            // The name and pNr are read as text with GetXField and go only to the calculator. This
            // method writes neither field back, to 920 or to 939.
            Stiftelse_Indata.namn = WinSkattMain.Instance.AnyForm.GetXField(920000013, 1);
            Stiftelse_Indata.pNr = WinSkattMain.Instance.AnyForm.GetXField(920000014, 1);
            Stiftelse_Indata.PreliminarSkatt = WinSkattMain.Instance.AnyForm.GetField(920000015, 1);
            Stiftelse_Indata.betaltSenastFeb10 = WinSkattMain.Instance.AnyForm.GetField(920000016, 1);
            Stiftelse_Indata.betaltSenastMaj03 = WinSkattMain.Instance.AnyForm.GetField(920000017, 1);
            // 920000018 and 920000019 are never imported from 939, so they always come from what
            // 920 already holds.
            Stiftelse_Indata.betaltSenastJun30 = WinSkattMain.Instance.AnyForm.GetField(920000018, 1);
            // kiRanta goes in from 920000019 and comes back into the same field after Compute. The
            // interest box then shows that stored value without its sign, and 920000019 is not
            // sent to 939.
            Stiftelse_Indata.kiRanta = WinSkattMain.Instance.AnyForm.GetField(920000019, 1);
            Stiftelse_Indata.UnderlagPensionskostnader2426 = WinSkattMain.Instance.AnyForm.GetField(920000020, 1);
            // The four plain property members are fixed at 0, like the halv and full tax members
            // above. Their Ny counterparts are read from 920000045 to 920000048 below.
            Stiftelse_Indata.industri = 0;
            Stiftelse_Indata.vindkraftverk = 0;
            Stiftelse_Indata.vattenkraft = 0;
            Stiftelse_Indata.lokaler = 0;
            // 920000040 to 920000049 hold the property values imported above. For example
            // 939000002 reaches smahusFullAvgift through 920000040, and 939000014 reaches
            // tomtHyreshusUnderUppforande through 920000049.
            Stiftelse_Indata.smahusFullAvgift = WinSkattMain.Instance.AnyForm.GetField(920000040, 1);
            Stiftelse_Indata.smahusHalvAvgift = WinSkattMain.Instance.AnyForm.GetField(920000041, 1);
            Stiftelse_Indata.tomtSmahusHusUnderUppforande = WinSkattMain.Instance.AnyForm.GetField(920000042, 1);
            Stiftelse_Indata.tomtHyreshusUnderUppforande = WinSkattMain.Instance.AnyForm.GetField(920000049, 1);
            Stiftelse_Indata.hyreshusFullAvgift = WinSkattMain.Instance.AnyForm.GetField(920000043, 1);
            Stiftelse_Indata.hyreshusHalvAvgift = WinSkattMain.Instance.AnyForm.GetField(920000044, 1);
            Stiftelse_Indata.lokalerNy = WinSkattMain.Instance.AnyForm.GetField(920000045, 1);
            Stiftelse_Indata.industriNy = WinSkattMain.Instance.AnyForm.GetField(920000046, 1);
            Stiftelse_Indata.vattenkraftNy = WinSkattMain.Instance.AnyForm.GetField(920000047, 1);
            Stiftelse_Indata.vindkraftverkNy = WinSkattMain.Instance.AnyForm.GetField(920000048, 1);
            // These flags are true only when the field is exactly 1. Any other stored value reads
            // as false.
            Stiftelse_Indata.manuelTransfer = WinSkattMain.Instance.AnyForm.GetField(920000026, 1) == 1;
            // 920000031 is neither imported nor written in this method, so the late fee given to
            // the calculator is the same value shown in Stiftelse_Forseningsavgift.
            Stiftelse_Indata.forseningsAvgift = WinSkattMain.Instance.AnyForm.GetField(920000031, 1);
            Stiftelse_Indata.StiftelseAllman = WinSkattMain.Instance.AnyForm.GetField(920000033, 1) == 1;
            Stiftelse_Indata.kiRantaBasRanta = WinSkattMain.Instance.AnyForm.GetField(920000096, 1);
            Stiftelse_Indata.kiRantaBasRantaAndrat = WinSkattMain.Instance.AnyForm.GetField(920000097, 1);
            Stiftelse_Indata.kiRantaBeraknad = WinSkattMain.Instance.AnyForm.GetField(920000098, 1);
            // After an import, 920000099 is 1 exactly when 939005112 was 1.0, so this flag follows
            // 939005112. With aChoice 2 it follows what 920 held before the call.
            Stiftelse_Indata.kiRantaAutoCalculate = WinSkattMain.Instance.AnyForm.GetField(920000099, 1) == 1;
            // The interest dates go in as text read with GetXField and are written back from the
            // same members after Compute, so any change Compute makes to them is stored.
            Stiftelse_Indata.kiRantaBasRantaDatum = WinSkattMain.Instance.AnyForm.GetXField(920000110, 1);
            Stiftelse_Indata.kiRantaBasRantaDatumAndrat = WinSkattMain.Instance.AnyForm.GetXField(920000111, 1);
            Stiftelse_Indata.kiRantaBeslutsDatum = WinSkattMain.Instance.AnyForm.GetXField(920000112, 1);
            Stiftelse_Indata.kiRantaBetalningDatum = WinSkattMain.Instance.AnyForm.GetXField(920000113, 1);
            // 920000185 has no 939 counterpart in this method. It is read into kiRantaKomplDatum2
            // here and written back from that member after Compute.
            Stiftelse_Indata.kiRantaKomplDatum2 = WinSkattMain.Instance.AnyForm.GetXField(920000185, 1);
            // These eighteen members come from the 939 block that typeOfdebitering picked or, with
            // aChoice 2, from what 920 already held. The same members are written back to
            // 920000114 to 920000131 after Compute.
            Stiftelse_Indata.UtlSummaSkatt = WinSkattMain.Instance.AnyForm.GetField(920000114, 1);
            Stiftelse_Indata.UtlStInkSkatt = WinSkattMain.Instance.AnyForm.GetField(920000115, 1);
            Stiftelse_Indata.UtlAvkastskatt = WinSkattMain.Instance.AnyForm.GetField(920000116, 1);
            Stiftelse_Indata.UtlSummaStInkSkatt = WinSkattMain.Instance.AnyForm.GetField(920000117, 1);
            Stiftelse_Indata.UtlInkomst = WinSkattMain.Instance.AnyForm.GetField(920000118, 1);
            Stiftelse_Indata.UtlTotInkomstForeAvdrag = WinSkattMain.Instance.AnyForm.GetField(920000119, 1);
            Stiftelse_Indata.UtlSummaSparrbelopp = WinSkattMain.Instance.AnyForm.GetField(920000120, 1);
            Stiftelse_Indata.UtlSkattAltSparrBelopp = WinSkattMain.Instance.AnyForm.GetField(920000121, 1);
            Stiftelse_Indata.UtlSvenskSkattForeAvdrag = WinSkattMain.Instance.AnyForm.GetField(920000122, 1);
            Stiftelse_Indata.UtlSvenskSkattEfterAvdrag = WinSkattMain.Instance.AnyForm.GetField(920000123, 1);
            Stiftelse_Indata.UtlAvgarSkatteminskning = WinSkattMain.Instance.AnyForm.GetField(920000124, 1);
            Stiftelse_Indata.UtlAterstar = WinSkattMain.Instance.AnyForm.GetField(920000125, 1);
            Stiftelse_Indata.UtlSkatt = WinSkattMain.Instance.AnyForm.GetField(920000126, 1);
            Stiftelse_Indata.UtlSkattCarryForward = WinSkattMain.Instance.AnyForm.GetField(920000127, 1);
            Stiftelse_Indata.UtlSkattInkomstAr = WinSkattMain.Instance.AnyForm.GetField(920000128, 1);
            Stiftelse_Indata.UtlSkatteMinskningCarryForward = WinSkattMain.Instance.AnyForm.GetField(920000129, 1);
            Stiftelse_Indata.UtlSvenskSkattEfterAvrakning = WinSkattMain.Instance.AnyForm.GetField(920000130, 1);
            Stiftelse_Indata.UtlManuellInmatning = WinSkattMain.Instance.AnyForm.GetField(920000131, 1);

            // The first four characters of 920000021, once formatted, are taken as the year. For
            // example, a value formatting as 20140101 gives 2014, and 0.22 is written.
            s = CoreCommonTypes.FormatString.DoubleToString(WinSkattMain.Instance.AnyForm.GetField(920000021, 1));
            // With four characters or fewer, 920010052 keeps the value written near the top of the
            // method.
            if (s.Length > 4)
            {
                // The length test above means s has at least five characters here, so Substring(0,
                // 4) always finds the four it takes.
                s = s.Substring(0, 4);
                // If the four characters do not parse, the else branch writes 0.263, the same as
                // for a year before 2013.
                if (int.TryParse(s, out taxYear) && taxYear >= 2013)
                {
                    // For example a year of 2013 or later gives 0.22, while 2012 gives 0.263. The
                    // rate is then read into BOLAGSSKATT_PROCENT a few lines below.
                    WinSkattMain.Instance.AnyForm.SetField(920010052, 0.22, 1);
                }
                else
                {
                    WinSkattMain.Instance.AnyForm.SetField(920010052, 0.263, 1);
                }
            }

            // Read only after the year check, so the rate it may have written is the one the
            // calculator gets.
            Stiftelse_Indata.BOLAGSSKATT_PROCENT = WinSkattMain.Instance.AnyForm.GetField(920010052, 1);
            Stiftelse_Indata.FORMOGENHETS_PROCENT_STIFTELSE = WinSkattMain.Instance.AnyForm.GetField(920010053, 1);
            Stiftelse_Indata.BRYTPUNKT_FORMOGENHET_STIFTELSE = WinSkattMain.Instance.AnyForm.GetField(920010054, 1);
            Stiftelse_Indata.GRUNDAVDRAG_ALLMANNYTTIG_STIFTELSE = WinSkattMain.Instance.AnyForm.GetField(920010055, 1);
            Stiftelse_Indata.saldoPaSkattekonto = WinSkattMain.Instance.AnyForm.GetField(920010050, 1);

            // Every input must be on Stiftelse_Indata before Compute runs, because the fields are
            // not read again afterwards.
            calc.choice = aChoice;
            calc.Compute();

            // The interest and foreign-tax members of Stiftelse_Indata are written back after
            // Compute, so whatever Compute leaves in them reaches the form.
            WinSkattMain.Instance.AnyForm.SetField(920000019, Stiftelse_Indata.kiRanta, 1);
            WinSkattMain.Instance.AnyForm.SetField(920000096, Stiftelse_Indata.kiRantaBasRanta, 1);
            WinSkattMain.Instance.AnyForm.SetField(920000097, Stiftelse_Indata.kiRantaBasRantaAndrat, 1);
            WinSkattMain.Instance.AnyForm.SetField(920000098, Stiftelse_Indata.kiRantaBeraknad, 1);
            // Stored as 1 or 0, which matches the exact-1 test used when the value is read.
            WinSkattMain.Instance.AnyForm.SetField(920000099, Stiftelse_Indata.kiRantaAutoCalculate == false ? 0 : 1, 1);
            WinSkattMain.Instance.AnyForm.SetField(920000110, Stiftelse_Indata.kiRantaBasRantaDatum, 1);
            WinSkattMain.Instance.AnyForm.SetField(920000111, Stiftelse_Indata.kiRantaBasRantaDatumAndrat, 1);
            WinSkattMain.Instance.AnyForm.SetField(920000112, Stiftelse_Indata.kiRantaBeslutsDatum, 1);
            WinSkattMain.Instance.AnyForm.SetField(920000113, Stiftelse_Indata.kiRantaBetalningDatum, 1);
            WinSkattMain.Instance.AnyForm.SetField(920000185, Stiftelse_Indata.kiRantaKomplDatum2, 1);
            // The eighteen foreign-tax members return to 920000114 to 920000131 here. From there
            // the write-back at the end sends them to the 939 block chosen by typeOfdebitering.
            WinSkattMain.Instance.AnyForm.SetField(920000114, Stiftelse_Indata.UtlSummaSkatt, 1);
            WinSkattMain.Instance.AnyForm.SetField(920000115, Stiftelse_Indata.UtlStInkSkatt, 1);
            WinSkattMain.Instance.AnyForm.SetField(920000116, Stiftelse_Indata.UtlAvkastskatt, 1);
            WinSkattMain.Instance.AnyForm.SetField(920000117, Stiftelse_Indata.UtlSummaStInkSkatt, 1);
            WinSkattMain.Instance.AnyForm.SetField(920000118, Stiftelse_Indata.UtlInkomst, 1);
            WinSkattMain.Instance.AnyForm.SetField(920000119, Stiftelse_Indata.UtlTotInkomstForeAvdrag, 1);
            WinSkattMain.Instance.AnyForm.SetField(920000120, Stiftelse_Indata.UtlSummaSparrbelopp, 1);
            WinSkattMain.Instance.AnyForm.SetField(920000121, Stiftelse_Indata.UtlSkattAltSparrBelopp, 1);
            WinSkattMain.Instance.AnyForm.SetField(920000122, Stiftelse_Indata.UtlSvenskSkattForeAvdrag, 1);
            WinSkattMain.Instance.AnyForm.SetField(920000123, Stiftelse_Indata.UtlSvenskSkattEfterAvdrag, 1);
            WinSkattMain.Instance.AnyForm.SetField(920000124, Stiftelse_Indata.UtlAvgarSkatteminskning, 1);
            WinSkattMain.Instance.AnyForm.SetField(920000125, Stiftelse_Indata.UtlAterstar, 1);
            WinSkattMain.Instance.AnyForm.SetField(920000126, Stiftelse_Indata.UtlSkatt, 1);
            WinSkattMain.Instance.AnyForm.SetField(920000127, Stiftelse_Indata.UtlSkattCarryForward, 1);
            WinSkattMain.Instance.AnyForm.SetField(920000128, Stiftelse_Indata.UtlSkattInkomstAr, 1);
            WinSkattMain.Instance.AnyForm.SetField(920000129, Stiftelse_Indata.UtlSkatteMinskningCarryForward, 1);
            WinSkattMain.Instance.AnyForm.SetField(920000130, Stiftelse_Indata.UtlSvenskSkattEfterAvrakning, 1);
            WinSkattMain.Instance.AnyForm.SetField(920000131, Stiftelse_Indata.UtlManuellInmatning, 1);

            // Results go to the 9200050xx fields. Boolean results are stored as 1 or 0 so the
            // screen below can test them.
            WinSkattMain.Instance.AnyForm.SetField(920005001, Stiftelse_Utdata.InkomstKap, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005002, Stiftelse_Utdata.SkattepliktigInkomst, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005003, Stiftelse_Utdata.TaxeradInkomst, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005004, Stiftelse_Utdata.TaxeradForvarvsInkomst, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005005, Stiftelse_Utdata.UnderlagGd, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005006, Stiftelse_Utdata.GrundAvdragsTak, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005007, Stiftelse_Utdata.StatligSkattKap, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005008, Stiftelse_Utdata.statligInkomstSkatt, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005009, Stiftelse_Utdata.KommunalSkatt, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005010, Stiftelse_Utdata.FastighetsSkatt, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005011, Stiftelse_Utdata.avkastningsSkatt, 1);
            // 920005012 is not written in this sequence, so it keeps whatever value it held before
            // the call.
            WinSkattMain.Instance.AnyForm.SetField(920005013, Stiftelse_Utdata.expansionsmedelsSkatt, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005014, Stiftelse_Utdata.allmanSjukforsakringsavgift, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005015, Stiftelse_Utdata.pensionsAvgift, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005016, Stiftelse_Utdata.pensionsAvgift75Procent, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005017, Stiftelse_Utdata.summaSkatt, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005018, Stiftelse_Utdata.slutligSkatt, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005019, Stiftelse_Utdata.preliminarSkatt, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005020, Stiftelse_Utdata.overskottEllerKvarSkatt, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005021, Stiftelse_Utdata.overskottsRantaEllerKvarSkatteAvgift, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005022, Stiftelse_Utdata.attBetalaEllerAttAterfa, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005023, Stiftelse_Utdata.summaFyllnadsinbetalningar, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005024, Stiftelse_Utdata.kvarSkatt ? 1 : 0, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005025, Stiftelse_Utdata.kvarSkattAvgift ? 1 : 0, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005026, Stiftelse_Utdata.attBetala ? 1 : 0, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005027, Stiftelse_Utdata.sparrBelopp, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005028, Stiftelse_Utdata.avdragNyckelperson, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005029, Stiftelse_Utdata.slutligKommskatt, 1);
            // 920005030 to 920005035 are skipped between slutligKommskatt and
            // sjukforsakringsAvgift, and this method does not write them.
            WinSkattMain.Instance.AnyForm.SetField(920005036, Stiftelse_Utdata.sjukforsakringsAvgift, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005037, Stiftelse_Utdata.arbetsSkadeAvgift, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005038, Stiftelse_Utdata.arbetsmarknadsAvgift, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005039, Stiftelse_Utdata.loneAvgift, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005040, Stiftelse_Utdata.egenAvgifter, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005041, Stiftelse_Utdata.loneSkatt, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005042, Stiftelse_Utdata.efterlevandeAvgift, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005043, Stiftelse_Utdata.aldersAvgift, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005044, Stiftelse_Utdata.foraldraForsakringsAvgift, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005045, Stiftelse_Utdata.egenAvgiftsProcentAndrat ? 1 : 0, 1);
            // 920005046 and 920005119 through 920005131 are always cleared by this method,
            // whatever Compute produced.
            WinSkattMain.Instance.AnyForm.SetField(920005046, 0, 1);
            // The current percentages and amounts in 920005047 to 920005060 are stored as Compute
            // left them. None of them is shown on this screen.
            WinSkattMain.Instance.AnyForm.SetField(920005047, Stiftelse_Utdata.currentSjukforsakringsProcent, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005048, Stiftelse_Utdata.currentArbetsSkadeProcent, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005049, Stiftelse_Utdata.currentLoneAvgiftsProcent, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005050, Stiftelse_Utdata.currentArbetsmarknadsAvgiftsProcent, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005051, Stiftelse_Utdata.currentEfterlevandeAvgiftProcent, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005052, Stiftelse_Utdata.currentAldersAvgiftProcent, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005053, Stiftelse_Utdata.currentForaldraForsakringsAvgiftProcent, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005054, Stiftelse_Utdata.currentSjukforsakringsAvgift, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005055, Stiftelse_Utdata.currentArbetsSkadeAvgift, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005056, Stiftelse_Utdata.currentArbetsmarknadsAvgift, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005057, Stiftelse_Utdata.currentLoneAvgift, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005058, Stiftelse_Utdata.currentEfterlevandeAvgift, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005059, Stiftelse_Utdata.currentAldersAvgift, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005060, Stiftelse_Utdata.currentForaldraForsakringsAvgift, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005061, Stiftelse_Utdata.takReduktion, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005062, Stiftelse_Utdata.maxReduktion, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005063, Stiftelse_Utdata.skatteReduktion, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005064, Stiftelse_Utdata.kvatAttUtnytja, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005065, Stiftelse_Utdata.reduktionKapital, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005066, Stiftelse_Utdata.reduktionRiskKapital, 1);
            // 920005067 is skipped between reduktionRiskKapital and reduktionFastighetsSkatt, and
            // 920005071 between reduktionPensionsAvgift and grundAvdrag. This method writes
            // neither of them.
            WinSkattMain.Instance.AnyForm.SetField(920005068, Stiftelse_Utdata.reduktionFastighetsSkatt, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005069, Stiftelse_Utdata.reduktionForvarvsInkomst, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005070, Stiftelse_Utdata.reduktionPensionsAvgift, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005072, Stiftelse_Utdata.grundAvdrag, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005073, Stiftelse_Utdata.sarskiltAvdrag, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005074, Stiftelse_Utdata.nedsattPension, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005075, Stiftelse_Utdata.totaltSarskiltAvdrag, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005076, Stiftelse_Utdata.vanligtGrundAvdragAnvands ? 1 : 0, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005077, Stiftelse_Utdata.totalInkomstAttFordela, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005078, Stiftelse_Utdata.antalFordelningsAr, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005079, Stiftelse_Utdata.viktadInkomstAttFordela, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005080, Stiftelse_Utdata.beSkattningsbarInkomstEjAttFordela, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005081, Stiftelse_Utdata.genomsnittligInkomst, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005082, Stiftelse_Utdata.skattPaInkomstUtanAckInk, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005083, Stiftelse_Utdata.skattPerArPaAckInk, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005084, Stiftelse_Utdata.skattPaAckInk, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005085, Stiftelse_Utdata.skatteMinskningMedAckInk, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005086, Stiftelse_Utdata.sSkattMedAckInk, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005087, Stiftelse_Utdata.totalStatligSkattPaInkomst, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005088, Stiftelse_Utdata.ackInkAnvands ? 1 : 0, 1);
            // 920005089, 920005093, 920005097 and 920005101 fall between the stored results in
            // this part of the sequence. None of them is written, so they keep their earlier
            // values.
            WinSkattMain.Instance.AnyForm.SetField(920005090, Stiftelse_Utdata.statligSkattForeNedS, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005091, Stiftelse_Utdata.kapSkattForeNedS, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005092, Stiftelse_Utdata.summaSkattForeNedS, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005094, Stiftelse_Utdata.maxStatligNedS, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005095, Stiftelse_Utdata.maxKapitalNedS, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005096, Stiftelse_Utdata.summaMaxNedS, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005098, Stiftelse_Utdata.faktiskStatligNedS, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005099, Stiftelse_Utdata.faktiskKapNedS, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005100, Stiftelse_Utdata.summaFaktiskNedS, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005102, Stiftelse_Utdata.statligSkattEfterNedS, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005103, Stiftelse_Utdata.kapSkattEfterNedS, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005104, Stiftelse_Utdata.summaSkattEfterNedS, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005105, Stiftelse_Utdata.miskningSkattBegrRegel, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005106, Stiftelse_Utdata.begransningsRegelnAnvands ? 1 : 0, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005107, Stiftelse_Utdata.utlStFastSkatt, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005108, Stiftelse_Utdata.utlStInkSkatt, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005109, Stiftelse_Utdata.utlStKomSkatt, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005110, Stiftelse_Utdata.utlStKapSkatt, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005111, Stiftelse_Utdata.utlSparrBelopp, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005112, Stiftelse_Utdata.utlExempSkatt, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005113, Stiftelse_Utdata.utlSkattAnvands ? 1 : 0, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005114, Stiftelse_Utdata.kiRantaIsIntakt ? 1 : 0, 1);
            // 920005115 and 920005116 are not written, so after kiRantaIsIntakt the results resume
            // at 920005117 with summaTaxUnderlag.
            WinSkattMain.Instance.AnyForm.SetField(920005117, Stiftelse_Utdata.summaTaxUnderlag, 1);
            // BolagsSkatt is stored at 920005118, the field the Stiftelse_Bolagsskatt box reads
            // further down.
            WinSkattMain.Instance.AnyForm.SetField(920005118, Stiftelse_Utdata.BolagsSkatt, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005119, 0, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005120, 0, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005121, 0, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005122, 0, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005123, 0, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005124, 0, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005125, 0, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005126, 0, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005127, 0, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005128, 0, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005129, 0, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005130, 0, 1);
            WinSkattMain.Instance.AnyForm.SetField(920005131, 0, 1);

            WinSkattMain.Instance.AnyForm.SetField(920000112, Stiftelse_Indata.kiRantaBeslutsDatum, 1);
            WinSkattMain.Instance.AnyForm.SetField(920000113, Stiftelse_Indata.kiRantaBetalningDatum, 1);
            WinSkattMain.Instance.AnyForm.SetField(920000110, Stiftelse_Indata.kiRantaBasRantaDatum, 1);
            WinSkattMain.Instance.AnyForm.SetField(920000096, Stiftelse_Indata.kiRantaBasRanta, 1);
            WinSkattMain.Instance.AnyForm.SetField(920000097, Stiftelse_Indata.kiRantaBasRantaAndrat, 1);
            WinSkattMain.Instance.AnyForm.SetField(920000098, Stiftelse_Indata.kiRantaBeraknad, 1);
            WinSkattMain.Instance.AnyForm.SetField(920000019, Stiftelse_Indata.kiRanta, 1);
            // 920010051 holds summaFyllnadsinbetalningar, which is what
            // Stiftelse_Kompletteringsbetalning shows.
            WinSkattMain.Instance.AnyForm.SetField(920010051, Stiftelse_Utdata.summaFyllnadsinbetalningar, 1);
            WinSkattMain.Instance.AnyForm.SetField(920000185, Stiftelse_Indata.kiRantaKomplDatum2, 1);

            // The summary is filled from the stored fields rather than from Stiftelse_Utdata, so
            // it shows exactly what was saved.
            Stiftelse_Bolagsskatt.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(920005118, 1));
            Stiftelse_Fastighetsskatt.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(920005010, 1));
            Stiftelse_Avkastningsskatt.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(920005011, 1));
            Stiftelse_Loneskatt.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(920005041, 1));
            // The total tax box shows slutligSkatt from 920005018, not summaSkatt from 920005017.
            Stiftelse_Summa_skatter.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(920005018, 1));
            // 920000015 is the preliminary tax as it stands on 920, whether it was imported or
            // kept.
            Stiftelse_Skatteavdrag.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(920000015, 1));
            Stiftelse_Kompletteringsbetalning.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(920010051, 1));
            Stiftelse_Forseningsavgift.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(920000031, 1));
            // overskottEllerKvarSkatt from 920005020 is shown as stored. The label for this amount
            // is chosen further down from 920005024.
            Stiftelse_overskjutandeskatt.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(920005020, 1));
            // The sign is dropped for display, so -350 and 350 both show as 350.
            Stiftelse_Ranta.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(CoreCommonTypes.CTMath.AbsValue(WinSkattMain.Instance.AnyForm.GetField(920000019, 1)), true);
            // Only this box and the interest box pass true as the second FormatInput argument. The
            // amount is attBetalaEllerAttAterfa from 920005022, and its label is chosen from
            // 920005026 below.
            Stiftelse_ATT_fa_betala.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(920005022, 1), true);
            // The labels follow the stored flags 920005024 and 920005026, which hold kvarSkatt and
            // attBetala as 1 or 0.
            Overskjutande_KvarSkattSS.Text = CoreCommonTypes.FormatString.DoubleToBool(WinSkattMain.Instance.AnyForm.GetField(920005024, 1)) ? "Kvarskatt" : "Överskjutande skatt";
            AttFa_AttBetalaBlockSS.Text = CoreCommonTypes.FormatString.DoubleToBool(WinSkattMain.Instance.AnyForm.GetField(920005026, 1)) ? "Att betala" : "Att återfå";

            // The comment box is replaced rather than appended to, and it always ends up holding
            // one paragraph.
            Stiftelse_Kommentarer.Document.Blocks.Clear();
            // This method writes neither 920005140 nor 920005139, so the comment text and the
            // print checkbox show what was stored before the call.
            Stiftelse_Kommentarer.Document.Blocks.Add(new Paragraph(new Run(WinSkattMain.Instance.AnyForm.GetXField(920005140, 1))));
            Stiftelse_Visa_pa_utskrift.IsChecked = CoreCommonTypes.FormatString.DoubleToBool(WinSkattMain.Instance.AnyForm.GetField(920005139, 1));
            // If 920000026 holds anything other than 0 or 1, both radio buttons end up unchecked.
            Stiftelse_Manuellt.IsChecked = WinSkattMain.Instance.AnyForm.GetField(920000026, 1) == 1 ? true : false;
            Stiftelse_Auto.IsChecked = WinSkattMain.Instance.AnyForm.GetField(920000026, 1) == 0 ? true : false;
            // 939005112 receives 920000099 further down, so the interest box is locked while
            // kiRantaAutoCalculate is set. Here it still shows the value from before this run's
            // write-back.
            Stiftelse_Ranta.IsEnabled = WinSkattMain.Instance.AnyForm.GetField(939005112, 1) == 1.0 ? false : true;
            // StiftelseAllman was read from this same field before Compute, so the checkbox and
            // the calculator agree on it.
            Stiftelse_IdeelForening.IsChecked = WinSkattMain.Instance.AnyForm.GetField(920000033, 1) == 1 ? true : false;

            // Finds the item whose content text equals 920010003 exactly, case included. Every
            // item must be a ComboBoxItem with non-null Content, or the cast or ToString throws.
            valdBilaga = WinSkattMain.Instance.AnyForm.GetXField(920010003, 1);
            found = false;
            // The search stops at the first matching item, so when two items have the same text,
            // the lower index is selected.
            for (i = 0; i < StiftelseChooseBilaga.Items.Count; i++)
            {
                if (valdBilaga == ((ComboBoxItem)StiftelseChooseBilaga.Items[i]).Content.ToString())
                {
                    // Setting SelectedIndex to a new value raises the combo box's SelectionChanged
                    // event while this method is still running.
                    StiftelseChooseBilaga.SelectedIndex = i;
                    found = true;
                    break;
                }
            }

            // With no match the first item is shown, but 920010003 keeps its text, so the
            // attachment number further down is still parsed from the stored text and not from the
            // shown item. With an empty combo box the selection is left as it is.
            if (found == false && StiftelseChooseBilaga.Items.Count > 0)
            {
                StiftelseChooseBilaga.SelectedIndex = 0;
            }

            // Pushes the 920 values back to the attachment. The trailing comments name the source
            // field of each line.
            WinSkattMain.Instance.AnyForm.SetField(939000001, WinSkattMain.Instance.AnyForm.GetField(920000047, 1), 1); /*920000047*/
            WinSkattMain.Instance.AnyForm.SetField(939000007, WinSkattMain.Instance.AnyForm.GetField(920000001, 1), 1); /*920000001*/
            WinSkattMain.Instance.AnyForm.SetField(939000015, WinSkattMain.Instance.AnyForm.GetField(920000002, 1), 1); /*920000002*/
            WinSkattMain.Instance.AnyForm.SetField(939000017, WinSkattMain.Instance.AnyForm.GetField(920000003, 1), 1); /*920000003*/
            WinSkattMain.Instance.AnyForm.SetField(939000034, WinSkattMain.Instance.AnyForm.GetField(920000020, 1), 1); /*920000020*/
            WinSkattMain.Instance.AnyForm.SetField(939000002, WinSkattMain.Instance.AnyForm.GetField(920000040, 1), 1); /* 920000040 */
            WinSkattMain.Instance.AnyForm.SetField(939000009, WinSkattMain.Instance.AnyForm.GetField(920000041, 1), 1);/* 920000041 */
            WinSkattMain.Instance.AnyForm.SetField(939000003, WinSkattMain.Instance.AnyForm.GetField(920000042, 1), 1);/* 920000042 */
            WinSkattMain.Instance.AnyForm.SetField(939000014, WinSkattMain.Instance.AnyForm.GetField(920000049, 1), 1);/* 920000049 */
            WinSkattMain.Instance.AnyForm.SetField(939000004, WinSkattMain.Instance.AnyForm.GetField(920000043, 1), 1);/* 920000043 */
            WinSkattMain.Instance.AnyForm.SetField(939000005, WinSkattMain.Instance.AnyForm.GetField(920000044, 1), 1);/* 920000044 */
            WinSkattMain.Instance.AnyForm.SetField(939000016, WinSkattMain.Instance.AnyForm.GetField(920000045, 1), 1); /*920000045*/
            WinSkattMain.Instance.AnyForm.SetField(939000006, WinSkattMain.Instance.AnyForm.GetField(920000046, 1), 1); /* 920000046 */
            WinSkattMain.Instance.AnyForm.SetField(939000001, WinSkattMain.Instance.AnyForm.GetField(920000047, 1), 1);/* 920000047 */
            WinSkattMain.Instance.AnyForm.SetField(939000012, WinSkattMain.Instance.AnyForm.GetField(920000048, 1), 1);/* 920000048 */
            // The flag is copied as is, so a 1 on 920000099 becomes 1 on 939005112, and the next
            // import turns that back into 1 on 920000099.
            WinSkattMain.Instance.AnyForm.SetField(939005112, WinSkattMain.Instance.AnyForm.GetField(920000099, 1), 1);/* 920000099 */
            // Date fields are carried as text, the same as on import.
            WinSkattMain.Instance.AnyForm.SetField(939005001, WinSkattMain.Instance.AnyForm.GetXField(920000110, 1), 1);/* 920000110 */
            WinSkattMain.Instance.AnyForm.SetField(939005002, WinSkattMain.Instance.AnyForm.GetField(920000096, 1), 1);/* 920000096 */
            WinSkattMain.Instance.AnyForm.SetField(939005003, WinSkattMain.Instance.AnyForm.GetXField(920000111, 1), 1);/* 920000111 */
            WinSkattMain.Instance.AnyForm.SetField(939005004, WinSkattMain.Instance.AnyForm.GetField(920000097, 1), 1);/* 920000097 */
            WinSkattMain.Instance.AnyForm.SetField(939005005, WinSkattMain.Instance.AnyForm.GetXField(920000112, 1), 1);/* 920000112 */
            WinSkattMain.Instance.AnyForm.SetField(939005006, WinSkattMain.Instance.AnyForm.GetXField(920000113, 1), 1);/* 920000113 */
            WinSkattMain.Instance.AnyForm.SetField(939005007, WinSkattMain.Instance.AnyForm.GetField(920000098, 1), 1);/* 920000098 */

            // Same typeOfdebitering test and pairs as on import, so a value goes back to the field
            // it came from.
            if (typeOfdebitering == DebiteringsForteckning.DebiteringThisYear)
            {
                WinSkattMain.Instance.AnyForm.SetField(939010020, WinSkattMain.Instance.AnyForm.GetField(920000114, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(939010022, WinSkattMain.Instance.AnyForm.GetField(920000115, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(939010023, WinSkattMain.Instance.AnyForm.GetField(920000116, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(939010024, WinSkattMain.Instance.AnyForm.GetField(920000117, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(939010025, WinSkattMain.Instance.AnyForm.GetField(920000118, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(939010026, WinSkattMain.Instance.AnyForm.GetField(920000119, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(939010027, WinSkattMain.Instance.AnyForm.GetField(920000120, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(939010028, WinSkattMain.Instance.AnyForm.GetField(920000121, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(939010029, WinSkattMain.Instance.AnyForm.GetField(920000122, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(939010030, WinSkattMain.Instance.AnyForm.GetField(920000123, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(939010031, WinSkattMain.Instance.AnyForm.GetField(920000124, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(939010032, WinSkattMain.Instance.AnyForm.GetField(920000125, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(939010033, WinSkattMain.Instance.AnyForm.GetField(920000126, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(939010034, WinSkattMain.Instance.AnyForm.GetField(920000127, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(939010035, WinSkattMain.Instance.AnyForm.GetField(920000128, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(939010036, WinSkattMain.Instance.AnyForm.GetField(920000129, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(939010037, WinSkattMain.Instance.AnyForm.GetField(920000130, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(939010021, WinSkattMain.Instance.AnyForm.GetField(920000131, 1), 1);
            }
            else
            {
                WinSkattMain.Instance.AnyForm.SetField(939010001, WinSkattMain.Instance.AnyForm.GetField(920000114, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(939010002, WinSkattMain.Instance.AnyForm.GetField(920000115, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(939010003, WinSkattMain.Instance.AnyForm.GetField(920000116, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(939010004, WinSkattMain.Instance.AnyForm.GetField(920000117, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(939010005, WinSkattMain.Instance.AnyForm.GetField(920000118, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(939010006, WinSkattMain.Instance.AnyForm.GetField(920000119, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(939010007, WinSkattMain.Instance.AnyForm.GetField(920000120, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(939010008, WinSkattMain.Instance.AnyForm.GetField(920000121, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(939010009, WinSkattMain.Instance.AnyForm.GetField(920000122, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(939010010, WinSkattMain.Instance.AnyForm.GetField(920000123, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(939010011, WinSkattMain.Instance.AnyForm.GetField(920000124, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(939010012, WinSkattMain.Instance.AnyForm.GetField(920000125, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(939010013, WinSkattMain.Instance.AnyForm.GetField(920000126, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(939010014, WinSkattMain.Instance.AnyForm.GetField(920000127, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(939010015, WinSkattMain.Instance.AnyForm.GetField(920000128, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(939010016, WinSkattMain.Instance.AnyForm.GetField(920000129, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(939010017, WinSkattMain.Instance.AnyForm.GetField(920000130, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(939010018, WinSkattMain.Instance.AnyForm.GetField(920000131, 1), 1);

            }

            // The two payments return to the fields they were imported from. This method sends
            // 920000018 and 920000019 to no 939 field.
            WinSkattMain.Instance.AnyForm.SetField(939015022, WinSkattMain.Instance.AnyForm.GetField(920000016, 1), 1);
            WinSkattMain.Instance.AnyForm.SetField(939015023, WinSkattMain.Instance.AnyForm.GetField(920000017, 1), 1);

            // 920010050 returns to 939015028, the field it was imported from, whatever aChoice
            // was.
            WinSkattMain.Instance.AnyForm.SetField(939015028, WinSkattMain.Instance.AnyForm.GetField(920010050, 1), 1);

            // 939020014 receives the preliminary tax only when it was also the import source.
            if (typeOfdebitering != DebiteringsForteckning.DebiteringThisYear)
            {
                WinSkattMain.Instance.AnyForm.SetField(939020014, WinSkattMain.Instance.AnyForm.GetField(920000015, 1), 1);
            }

            // The text after the first dash is taken as the attachment number, and 1 is used when
            // there is no dash or that part is empty or not a number, as with "AB-". For example,
            // "AB-3" gives 3 and "AB-2-5" gives 2.
            codeAndMultNo = WinSkattMain.Instance.AnyForm.GetXField(920010003, 1).Split('-');
            bilagaMultNo = 1;
            // Int64.TryParse sets bilagaMultNo to 0 when parsing fails, which is why 1 is assigned
            // again inside this branch. With no dash the Length test fails and the 1 set above
            // stays.
            if (codeAndMultNo.Length > 1 && !Int64.TryParse(codeAndMultNo[1], out bilagaMultNo))
            {
                bilagaMultNo = 1;
            }

            // Refreshes the open attachment only when it is form 846, its MultNo equals the number
            // above, and the first part of the text does not contain "INK3". The null check comes
            // first so the cast is never attempted on a null form.
            if (WinSkattMain.Instance.ActiveForm != null && WinSkattMain.Instance.ActiveForm.FormNo == 846 && bilagaMultNo == ((FormControlEvent)WinSkattMain.Instance.ActiveForm).MultNo && !codeAndMultNo[0].Contains("INK3"))
            {
                ((FormControlEvent)WinSkattMain.Instance.ActiveForm).PreProcessForm();
                ((FormControlEvent)WinSkattMain.Instance.ActiveForm).UpdateCtrls();
            }
        }
    }
}
