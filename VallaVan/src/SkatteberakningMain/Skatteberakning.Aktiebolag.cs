/*
 * Runs the Aktiebolag tax summary for the Skatteberakning window, with form 905 and form 935 both
 * held in WinSkattMain.Instance.AnyForm. AktiebolagSummering first makes sure both forms exist.
 * Unless aChoice is 2, it copies values from form 935 into form 905. It then loads form 905's
 * fields into an Aktiebolag_Indata, runs Aktiebolag.Compute and stores the input and the
 * Aktiebolag_Utdata results back into form 905. Next it fills the window's text boxes, labels,
 * check boxes and the ABChooseBilaga list from the stored fields and copies form 905's values back
 * to form 935. Last, it refreshes the active form 846 when it matches the chosen attachment.
 * typeOfdebitering picks which block of form 935 fields pairs with 905000114 to 905000131, in both
 * copy directions.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Data;

using CoreEventManager;
using CoreMainForm;

using System.Windows.Documents.Serialization;
using System.Windows.Xps;
using System.Windows.Xps.Serialization;
using System.Windows.Xps.Packaging;
using System.Printing;
using CoreCommonTypes;
using CoreConversionManager;
using CoreMain;
using SkatteberakningMain;

namespace SkatteberakningMain
{
    /// <summary>
    /// Interaction logic for Skatteberakning.xaml
    /// </summary>
    public partial class Skatteberakning : Window
    {
        /// <summary>
        /// aChoice is handed to the calculation as its choice. When it equals 2, the method also
        /// skips the copy from form 935 into form 905, so that run works on form 905's current
        /// values. Every read and write goes through WinSkattMain.Instance.AnyForm with 1 passed as
        /// the form instance argument. The method returns nothing: results are left in the two
        /// forms and in the window's controls.
        /// </summary>
        private void AktiebolagSummering(Int64 aChoice)
        {
            // Variabler för beräkningen för Aktiebolag
            Aktiebolag_Indata aktiebolagIn = new Aktiebolag_Indata();
            // aktiebolagUt is read only after Compute, field by field, into the 905005xxx fields
            // further down.
            Aktiebolag_Utdata aktiebolagUt = new Aktiebolag_Utdata();
            // The calculation is built on the same input and output instances this method fills
            // and reads. Values set on aktiebolagIn below are what Compute sees, and aktiebolagUt
            // is where its results are taken from.
            Aktiebolag aktiebolagBerakning = new Aktiebolag(aktiebolagIn, aktiebolagUt);

            // Nollställ
            if (!WinSkattMainClass.WinSkattMain.Instance.AnyForm.FormExist(905, 1))
            {
                // Runs only when form 905 instance 1 is absent. The form is created and the fields
                // below are seeded. On later calls the form is present, so this block is skipped
                // and the stored values are kept rather than reseeded.
                WinSkattMainClass.WinSkattMain.Instance.CreateForm(905, 1);

                // Field 905010002 starts at 0 on a new form 905. The test below treats 0 as a
                // reason to create form 935 and then sets it to 1, so a new form 905 always leads
                // to form 935 being created in the same call.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905010002, 0, 1);
                // The other seeded inputs, among them 905000001 to 905000003, 905000012, 905000015
                // and 905000020, start at 0. A new form 905 therefore has a value in each of them
                // even when aChoice is 2 and nothing is copied from form 935.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000002, 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000003, 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000012, 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000020, 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000001, 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000015, 0, 1);
                // 905005118 is where bolagsSkatt is stored. It is seeded here and overwritten
                // after every Compute.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005118, 0, 1);
                // 905000099 starts at 0. The form 935 block below turns that into 935005111 = 1
                // and 935005112 = 0. When aChoice is not 2, the copy back then turns it into
                // 905000099 = 0 again.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000099, 0, 1);

                // The value written here comes from a fresh Aktiebolag_Indata. 905010052 is
                // overwritten by the first-four-characters check further down, on every path,
                // before it is read back into BOLAGSSKATT_PROCENT.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905010052, aktiebolagIn.BOLAGSSKATT_PROCENT, 1);

                // A 0 in 905000026 makes manuelTransfer false. Further down, it makes
                // Aktiebolag_Auto checked and Aktiebolag_Manuellt unchecked.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000026, 0, 1);

                // The attachment name is stored only if ABChooseBilaga has a selection when form
                // 905 is created; otherwise 905010003 is not written here. The lookup further down
                // selects the first list item when the stored text matches no item.
                if (ABChooseBilaga.SelectedItem != null)
                {
                    // The value from GetRecommendedFromActiveForm is what the attachment lookup
                    // and the '-' split further down read back with GetXField.
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905010003, GetRecommendedFromActiveForm(), 1);
                }
            }

            // Form 935 is created when it is absent or when 905010002 is still 0, and after a
            // fresh form 905 the flag is always 0. CreateForm is therefore also reached when form
            // 935 exists but the flag is 0.
            if (!WinSkattMainClass.WinSkattMain.Instance.AnyForm.FormExist(935, 1) || WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905010002, 1, null) == 0)
            {
                WinSkattMainClass.WinSkattMain.Instance.CreateForm(935, 1);
                // Setting the flag to 1 keeps later calls out of this block for as long as form
                // 935 exists.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905010002, 1, 1);
                // 935005111 and 935005112 are set as an opposite pair from 905000099. A 0 gives 1
                // and 0; any other value gives 0 and 1.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935005111, (WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000099, 1, null) == 0) ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935005112, (WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000099, 1, null) == 0) ? 0 : 1, 1);
            }

            // Unless aChoice is 2, form 935's values overwrite the paired form 905 fields before
            // they are read into the input. With aChoice 2, form 905's current values are used as
            // they stand, and the write-back later copies them into form 935.
            if (aChoice != 2)
            {
                // The pairs are not in numeric order: for example, 905000049 takes 935000014 and
                // 905000043 takes 935000004. The write-back after the calculation uses the same
                // pairs in reverse, so a change on one side must be matched on the other.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000001, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935000007, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000002, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935000015, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000003, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935000017, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000020, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935000034, 1, null), 1);
                // 905000040 to 905000049 feed the smahus, tomt, hyreshus, lokaler, industri,
                // vattenkraft and vindkraftverk inputs read below.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000040, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935000002, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000041, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935000009, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000042, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935000003, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000049, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935000014, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000043, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935000004, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000044, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935000005, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000045, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935000016, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000046, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935000006, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000047, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935000008, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000048, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935000012, 1, null), 1);

                // The kiRanta number fields take 935005002, 935005004 and 935005007. The
                // write-back sends 905000096, 905000097 and 905000098 to those same three fields.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000096, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935005002, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000097, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935005004, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000098, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935005007, 1, null), 1);
                // This value is normalised to 1 or 0. Only a stored 1 in 935005112 gives 1, so any
                // other number yields 0 and makes kiRantaAutoCalculate false.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000099, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935005112, 1, null) == 1 ? 1 : 0, 1);
                // These four fields are read with GetXField. The same holds for their counterparts
                // in the input step (kiRantaBasRantaDatum and the three after it) and in the
                // write-back.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000110, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(935005001, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000111, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(935005003, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000112, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(935005005, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000113, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(935005006, 1, null), 1);

                // typeOfdebitering picks the block of form 935 fields that feeds 905000114 to
                // 905000131. DebiteringThisYear reads 935010020 to 935010037, and any other value
                // reads 935010001 to 935010018. The write-back tests typeOfdebitering again and
                // writes to the same block.
                if (typeOfdebitering == DebiteringsForteckning.DebiteringThisYear)
                {
                    // In this block 905000131 takes 935010021, out of step with the rest:
                    // 905000114 takes 935010020 and 905000115 takes 935010022. The write-back uses
                    // the same pairing.
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000114, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935010020, 1, null), 1);
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000115, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935010022, 1, null), 1);
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000116, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935010023, 1, null), 1);
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000117, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935010024, 1, null), 1);
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000118, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935010025, 1, null), 1);
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000119, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935010026, 1, null), 1);
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000120, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935010027, 1, null), 1);
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000121, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935010028, 1, null), 1);
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000122, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935010029, 1, null), 1);
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000123, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935010030, 1, null), 1);
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000124, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935010031, 1, null), 1);
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000125, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935010032, 1, null), 1);
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000126, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935010033, 1, null), 1);
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000127, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935010034, 1, null), 1);
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000128, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935010035, 1, null), 1);
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000129, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935010036, 1, null), 1);
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000130, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935010037, 1, null), 1);
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000131, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935010021, 1, null), 1);
                }
                else
                {
                    // Here the mapping runs in step: 905000114 + n takes 935010001 + n. For n =
                    // 17, 905000131 takes 935010018.
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000114, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935010001, 1, null), 1);
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000115, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935010002, 1, null), 1);
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000116, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935010003, 1, null), 1);
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000117, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935010004, 1, null), 1);
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000118, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935010005, 1, null), 1);
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000119, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935010006, 1, null), 1);
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000120, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935010007, 1, null), 1);
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000121, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935010008, 1, null), 1);
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000122, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935010009, 1, null), 1);
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000123, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935010010, 1, null), 1);
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000124, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935010011, 1, null), 1);
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000125, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935010012, 1, null), 1);
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000126, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935010013, 1, null), 1);
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000127, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935010014, 1, null), 1);
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000128, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935010015, 1, null), 1);
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000129, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935010016, 1, null), 1);
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000130, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935010017, 1, null), 1);
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000131, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935010018, 1, null), 1);
                }

                // These three are copied whatever typeOfdebitering is. They feed
                // betaltSenastFeb10, betaltSenastMaj03 and saldoPaSkattekonto.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000016, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935015022, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000017, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935015023, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905010050, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935015028, 1, null), 1);

                // 905000015 is read into preliminarSkatt and shown in Aktiebolag_Skatteavdrag. It
                // is taken from 935020014 only when typeOfdebitering is not DebiteringThisYear.
                // Otherwise it keeps its stored value, which is 0 on a new form 905.
                if (typeOfdebitering != DebiteringsForteckning.DebiteringThisYear)
                {
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000015, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935020014, 1, null), 1);
                }
            }

            // From here on every input comes from form 905, so it reflects the copy above when
            // aChoice is not 2. Fields such as 905000018, 905000019, 905000021 and 905000102 are
            // not part of that copy and keep whatever form 905 already holds.
            aktiebolagIn.underlagBolagsSkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000001, 1, null);
            aktiebolagIn.underlagAvkastningsSkatt270 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000002, 1, null);
            aktiebolagIn.underlagAvkastningsSkatt150 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000003, 1, null);
            aktiebolagIn.underlagPensionskostnader1789 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000012, 1, null);

            // The name and pNr are read as text with GetXField rather than as numbers.
            aktiebolagIn.namn = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(905000013, 1, null);
            aktiebolagIn.pNr = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(905000014, 1, null);
            // preliminarSkatt and the three betaltSenast inputs come from 905000015 to 905000018.
            // Of these, only 905000018 is never copied from form 935 in this method.
            aktiebolagIn.preliminarSkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000015, 1, null);
            aktiebolagIn.betaltSenastFeb10 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000016, 1, null);
            aktiebolagIn.betaltSenastMaj03 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000017, 1, null);
            aktiebolagIn.betaltSenastJun30 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000018, 1, null);
            // kiRanta is read here and written back to 905000019 after Compute. Aktiebolag_Ranta
            // therefore shows its value as it stands after the calculation.
            aktiebolagIn.kiRanta = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000019, 1, null);

            aktiebolagIn.underlagPensionskostnader2426 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000020, 1, null);

            aktiebolagIn.smahusFullAvgift = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000040, 1, null);
            aktiebolagIn.smahusHalvAvgift = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000041, 1, null);
            aktiebolagIn.tomtSmahusHusUnderUppforande = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000042, 1, null);

            aktiebolagIn.tomtHyreshusUnderUppforande = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000049, 1, null);
            aktiebolagIn.hyreshusFullAvgift = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000043, 1, null);
            aktiebolagIn.hyreshusHalvAvgift = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000044, 1, null);
            aktiebolagIn.lokalerNy = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000045, 1, null);
            aktiebolagIn.industriNy = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000046, 1, null);
            aktiebolagIn.vattenkraftNy = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000047, 1, null);
            aktiebolagIn.vindkraftverkNy = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000048, 1, null);
            // manuelTransfer is true only for a stored 1. The Manuellt and Auto check boxes
            // further down read the same field.
            aktiebolagIn.manuelTransfer = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000026, 1, null) == 1;
            aktiebolagIn.forseningsAvgift = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000102, 1, null);
            // 905000021 is formatted as text, and its first four characters decide the value
            // written to 905010052, which becomes BOLAGSSKATT_PROCENT.
            string input = CoreCommonTypes.FormatString.DoubleToString(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000021, 1, null));
            // Text of at most four characters goes to the outer else branch and gives 0.22.
            if (input.Length > 4)
            {
                input = input.Substring(0, 4);
                int convVal;
                // Worked cases: text beginning '2014' parses to 2014, which is at least 2013, so
                // it gives 0.22. Text beginning '2012' gives 0.263. A prefix that is not a whole
                // number, such as '123.' from '123.45', fails TryParse and also gives 0.263.
                if (int.TryParse(input, out convVal) && convVal >= 2013)
                {
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905010052, 0.22, 1);
                }
                else
                {
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905010052, 0.263, 1);
                }
            }
            else
            {
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905010052, 0.22, 1);
            }
            // The value is read back from the field just written, so the input carries one of the
            // constants 0.22 or 0.263.
            aktiebolagIn.BOLAGSSKATT_PROCENT = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905010052, 1, null);
            // The kiRanta number and text inputs from kiRantaBasRanta to kiRantaBetalningDatum are
            // the fields copied from form 935 above and written back after Compute.
            aktiebolagIn.kiRantaBasRanta = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000096, 1, null);
            aktiebolagIn.kiRantaBasRantaAndrat = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000097, 1, null);
            aktiebolagIn.kiRantaBeraknad = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000098, 1, null);
            // Only a stored 1 makes kiRantaAutoCalculate true. After Compute it is written back as
            // 1 or 0.
            aktiebolagIn.kiRantaAutoCalculate = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000099, 1, null) == 1 ;
            aktiebolagIn.kiRantaBasRantaDatum = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(905000110, 1, null);
            aktiebolagIn.kiRantaBasRantaDatumAndrat = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(905000111, 1, null);
            aktiebolagIn.kiRantaBeslutsDatum = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(905000112, 1, null);
            aktiebolagIn.kiRantaBetalningDatum = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(905000113, 1, null);
            // 905000185 is not part of the form 935 copy. It travels only between form 905 and the
            // input, and is written back after Compute.
            aktiebolagIn.kiRantaKomplDatum2 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(905000185, 1, null);
            // The utl inputs come from 905000114 to 905000131, the fields filled from the block of
            // form 935 chosen by typeOfdebitering.
            aktiebolagIn.utlSummaSkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000114, 1, null);
            aktiebolagIn.utlStInkSkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000115, 1, null);
            aktiebolagIn.utlAvkastskatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000116, 1, null);
            aktiebolagIn.utlSummaStInkSkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000117, 1, null);
            aktiebolagIn.utlInkomst = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000118, 1, null);
            aktiebolagIn.utlTotInkomstForeAvdrag = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000119, 1, null);
            aktiebolagIn.utlSummaSparrbelopp = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000120, 1, null);
            aktiebolagIn.utlSkattAltSparrBelopp = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000121, 1, null);
            aktiebolagIn.utlSvenskSkattForeAvdrag = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000122, 1, null);
            aktiebolagIn.utlSvenskSkattEfterAvdrag = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000123, 1, null);
            aktiebolagIn.utlAvgarSkatteminskning = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000124, 1, null);
            aktiebolagIn.utlAterstar = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000125, 1, null);
            aktiebolagIn.utlSkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000126, 1, null);
            aktiebolagIn.utlSkattCarryForward = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000127, 1, null);
            aktiebolagIn.utlSkattInkomstAr = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000128, 1, null);
            aktiebolagIn.utlSkatteMinskningCarryForward = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000129, 1, null);
            aktiebolagIn.utlSvenskSkattEfterAvrakning = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000130, 1, null);
            aktiebolagIn.utlManuellInmatning = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000131, 1, null);
            // saldoPaSkattekonto comes from 905010050, which the copy above takes from 935015028.
            aktiebolagIn.saldoPaSkattekonto = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905010050, 1, null);

            // choice is set before Compute so that the run sees aChoice.
            aktiebolagBerakning.choice = aChoice;
            // Compute runs after every input is set. An input read moved below this call would be
            // left out of this run's calculation.
            aktiebolagBerakning.Compute();
            // The input object's fields are written back after Compute, so any change Compute
            // makes on them is stored in form 905 and then copied on to form 935.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000019, aktiebolagIn.kiRanta, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000096, aktiebolagIn.kiRantaBasRanta, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000097, aktiebolagIn.kiRantaBasRantaAndrat, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000098, aktiebolagIn.kiRantaBeraknad, 1);
            // Stored as 1 or 0, matching the == 1 test used when the field is read.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000099, (aktiebolagIn.kiRantaAutoCalculate) ? 1 : 0, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000110, aktiebolagIn.kiRantaBasRantaDatum, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000111, aktiebolagIn.kiRantaBasRantaDatumAndrat, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000112, aktiebolagIn.kiRantaBeslutsDatum, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000113, aktiebolagIn.kiRantaBetalningDatum, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000185, aktiebolagIn.kiRantaKomplDatum2, 1);
            // 905000114 to 905000131 are written from the input object here, then copied into form
            // 935 in the write-back below.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000114, aktiebolagIn.utlSummaSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000115, aktiebolagIn.utlStInkSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000116, aktiebolagIn.utlAvkastskatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000117, aktiebolagIn.utlSummaStInkSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000118, aktiebolagIn.utlInkomst, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000119, aktiebolagIn.utlTotInkomstForeAvdrag, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000120, aktiebolagIn.utlSummaSparrbelopp, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000121, aktiebolagIn.utlSkattAltSparrBelopp, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000122, aktiebolagIn.utlSvenskSkattForeAvdrag, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000123, aktiebolagIn.utlSvenskSkattEfterAvdrag, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000124, aktiebolagIn.utlAvgarSkatteminskning, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000125, aktiebolagIn.utlAterstar, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000126, aktiebolagIn.utlSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000127, aktiebolagIn.utlSkattCarryForward, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000128, aktiebolagIn.utlSkattInkomstAr, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000129, aktiebolagIn.utlSkatteMinskningCarryForward, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000130, aktiebolagIn.utlSvenskSkattEfterAvrakning, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905000131, aktiebolagIn.utlManuellInmatning, 1);

            // From here on, aktiebolagUt's results go to the 905005xxx fields. Boolean results
            // such as kvarSkatt and attBetala are stored as 1 or 0.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005001, aktiebolagUt.InkomstKap, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005002, aktiebolagUt.SkattepliktigInkomst, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005003, aktiebolagUt.TaxeradInkomst, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005004, aktiebolagUt.TaxeradForvarvsInkomst, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005005, aktiebolagUt.UnderlagGd, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005006, aktiebolagUt.GrundAvdragsTak, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005007, aktiebolagUt.StatligSkattKap, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005008, aktiebolagUt.statligInkomstSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005009, aktiebolagUt.KommunalSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005010, aktiebolagUt.FastighetsSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005011, aktiebolagUt.avkastningsSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005013, aktiebolagUt.expansionsmedelsSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005014, aktiebolagUt.allmanSjukforsakringsavgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005015, aktiebolagUt.pensionsAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005016, aktiebolagUt.pensionsAvgift75Procent, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005017, aktiebolagUt.summaSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005018, aktiebolagUt.slutligSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005019, aktiebolagUt.preliminarSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005020, aktiebolagUt.overskottEllerKvarSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005021, aktiebolagUt.overskottsRantaEllerKvarSkatteAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005022, aktiebolagUt.attBetalaEllerAttAterfa, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005023, aktiebolagUt.summaFyllnadsinbetalningar, 1);
            // The 1 or 0 in 905005024 chooses the Overskjutande_KvarSkatt label text further down,
            // and 905005026 chooses the AttFa_AttBetalaBlock text.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005024, (aktiebolagUt.kvarSkatt ? 1 : 0), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005025, (aktiebolagUt.kvarSkattAvgift ? 1 : 0), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005026, (aktiebolagUt.attBetala ? 1 : 0), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005027, aktiebolagUt.sparrBelopp, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005028, aktiebolagUt.avdragNyckelperson, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005029, aktiebolagUt.slutligKommskatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005036, aktiebolagUt.sjukforsakringsAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005037, aktiebolagUt.arbetsSkadeAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005038, aktiebolagUt.arbetsmarknadsAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005039, aktiebolagUt.loneAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005040, aktiebolagUt.egenAvgifter, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005041, aktiebolagUt.loneSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005042, aktiebolagUt.efterlevandeAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005043, aktiebolagUt.aldersAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005044, aktiebolagUt.foraldraForsakringsAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005045, (aktiebolagUt.egenAvgiftsProcentAndrat ? 1 : 0), 1);
            // 905005046 is set to 0 on every run instead of taking a calculated value.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005046, 0, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005047, aktiebolagUt.currentSjukforsakringsProcent, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005048, aktiebolagUt.currentArbetsSkadeProcent, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005049, aktiebolagUt.currentLoneAvgiftsProcent, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005050, aktiebolagUt.currentArbetsmarknadsAvgiftsProcent, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005051, aktiebolagUt.currentEfterlevandeAvgiftProcent, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005052, aktiebolagUt.currentAldersAvgiftProcent, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005053, aktiebolagUt.currentForaldraForsakringsAvgiftProcent, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005054, aktiebolagUt.currentSjukforsakringsAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005055, aktiebolagUt.currentArbetsSkadeAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005056, aktiebolagUt.currentArbetsmarknadsAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005057, aktiebolagUt.currentLoneAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005058, aktiebolagUt.currentEfterlevandeAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005059, aktiebolagUt.currentAldersAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005060, aktiebolagUt.currentForaldraForsakringsAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005061, aktiebolagUt.takReduktion, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005062, aktiebolagUt.maxReduktion, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005063, aktiebolagUt.skatteReduktion, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005064, aktiebolagUt.kvatAttUtnytja, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005065, aktiebolagUt.reduktionKapital, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005066, aktiebolagUt.reduktionRiskKapital, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005068, aktiebolagUt.reduktionFastighetsSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005069, aktiebolagUt.reduktionForvarvsInkomst, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005070, aktiebolagUt.reduktionPensionsAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005072, aktiebolagUt.grundAvdrag, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005073, aktiebolagUt.sarskiltAvdrag, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005074, aktiebolagUt.nedsattPension, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005075, aktiebolagUt.totaltSarskiltAvdrag, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005076, (aktiebolagUt.vanligtGrundAvdragAnvands ? 1 : 0), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005077, aktiebolagUt.totalInkomstAttFordela, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005078, aktiebolagUt.antalFordelningsAr, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005079, aktiebolagUt.viktadInkomstAttFordela, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005080, aktiebolagUt.beSkattningsbarInkomstEjAttFordela, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005081, aktiebolagUt.genomsnittligInkomst, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005082, aktiebolagUt.skattPaInkomstUtanAckInk, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005083, aktiebolagUt.skattPerArPaAckInk, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005084, aktiebolagUt.skattPaAckInk, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005085, aktiebolagUt.skatteMinskningMedAckInk, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005086, aktiebolagUt.sSkattMedAckInk, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005087, aktiebolagUt.totalStatligSkattPaInkomst, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005088, (aktiebolagUt.ackInkAnvands ? 1 : 0), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005090, aktiebolagUt.statligSkattForeNedS, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005091, aktiebolagUt.kapSkattForeNedS, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005092, aktiebolagUt.summaSkattForeNedS, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005094, aktiebolagUt.maxStatligNedS, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005095, aktiebolagUt.maxKapitalNedS, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005096, aktiebolagUt.summaMaxNedS, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005098, aktiebolagUt.faktiskStatligNedS, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005099, aktiebolagUt.faktiskKapNedS, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005100, aktiebolagUt.summaFaktiskNedS, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005102, aktiebolagUt.statligSkattEfterNedS, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005103, aktiebolagUt.kapSkattEfterNedS, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005104, aktiebolagUt.summaSkattEfterNedS, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005105, aktiebolagUt.miskningSkattBegrRegel, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005106, (aktiebolagUt.begransningsRegelnAnvands ? 1 : 0), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005107, aktiebolagUt.utlStFastSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005108, aktiebolagUt.utlStInkSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005109, aktiebolagUt.utlStKomSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005110, aktiebolagUt.utlStKapSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005111, aktiebolagUt.utlSparrBelopp, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005112, aktiebolagUt.utlExempSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005113, (aktiebolagUt.utlSkattAnvands ? 1 : 0), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005114, (aktiebolagUt.kiRantaIsIntakt ? 1 : 0), 1);
            // summaTaxUnderlag goes to 905005117 and bolagsSkatt to 905005118;
            // Aktiebolag_Bolagsskatt displays the latter.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005117, aktiebolagUt.summaTaxUnderlag, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005118, aktiebolagUt.bolagsSkatt, 1);
            // 905005119 to 905005131 are set to 0 on every run, so no value from an earlier run
            // stays in them.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005119, 0, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005120, 0, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005121, 0, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005122, 0, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005123, 0, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005124, 0, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005125, 0, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005126, 0, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005127, 0, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005128, 0, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005129, 0, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005130, 0, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905005131, 0, 1);
            // The same sum stored in 905005023 also goes to 905010051, the field
            // Aktiebolag_Kompletteringsbetalning shows.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(905010051, aktiebolagUt.summaFyllnadsinbetalningar, 1);

            // The text boxes are filled from the form fields just written, not from aktiebolagUt.
            // They therefore show what form 905 now holds, formatted by FormatInput.
            Aktiebolag_Bolagsskatt.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905005118, 1, null));
            // Each text box pairs with one field. For example, Aktiebolag_Summa_skatter shows
            // 905005018 (slutligSkatt) and Aktiebolag_Loneskatt shows 905005041 (loneSkatt).
            Aktiebolag_Avkastningsskatt.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905005011, 1, null));
            Aktiebolag_Loneskatt.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905005041, 1, null));
            Aktiebolag_Fastighetsskatt.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905005010, 1, null));
            Aktiebolag_Summa_skatter.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905005018, 1, null));
            // Aktiebolag_Skatteavdrag shows the input field 905000015 and
            // Aktiebolag_Forseningsavgift shows the input field 905000102, not calculated values.
            Aktiebolag_Skatteavdrag.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000015, 1, null));
            // 905010051 holds the same value as 905005023 (summaFyllnadsinbetalningar), written
            // just above.
            Aktiebolag_Kompletteringsbetalning.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905010051, 1, null));
            Aktiebolag_Forseningsavgift.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000102, 1, null));
            Aktiebolag_overskjutandeskatt.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905005020, 1, null));
            // Aktiebolag_Ranta shows the absolute value of 905000019, so -350 and 350 both show as
            // 350. FormatInput gets true here and for the amount due, unlike the other fields.
            Aktiebolag_Ranta.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(CoreCommonTypes.CTMath.AbsValue(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000019, 1, null)), true);
            Aktiebolag_ATT_fa_betala.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905005022, 1, null), true);
            // A true 905005024 gives the label 'Kvarskatt', otherwise 'Överskjutande skatt'. The
            // amount itself is 905005020.
            Overskjutande_KvarSkatt.Text = CoreCommonTypes.FormatString.DoubleToBool(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905005024, 1, null)) ? "Kvarskatt" : "Överskjutande skatt";
            // In the same way, 905005026 picks 'Att betala' or 'Att återfå' for the label beside
            // the amount in 905005022.
            AttFa_AttBetalaBlock.Text = CoreCommonTypes.FormatString.DoubleToBool(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905005026, 1, null)) ? "Att betala" : "Att återfå";
            // The existing blocks are cleared first so that repeated runs do not stack paragraphs.
            // The stored text then becomes a single paragraph.
            Aktiebolag_Kommentarer.Document.Blocks.Clear();
            // This method only displays 905005140 and never writes it. The text from GetXField
            // becomes the paragraph's one Run.
            Aktiebolag_Kommentarer.Document.Blocks.Add(new Paragraph(new Run(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(905005140, 1, null))));
            // 905005139 is likewise only read here: the check box reflects whatever form 905
            // stores.
            Aktiebolag_Visa_pa_utskrift.IsChecked = CoreCommonTypes.FormatString.DoubleToBool(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905005139, 1, null));
            // Manuellt is checked for 1 and Auto for 0. Any other stored value leaves both
            // unchecked.
            Aktiebolag_Manuellt.IsChecked = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000026, 1, null) == 1;
            Aktiebolag_Auto.IsChecked = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000026, 1, null) == 0;
            // Aktiebolag_Ranta can be edited unless 935005112 is 1. This reads form 935 before the
            // write-back below copies 905000099 into 935005112, so it reflects the value form 935
            // held before this run's results.
            Aktiebolag_Ranta.IsEnabled = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(935005112, 1, null) != 1;

            // The stored attachment name is compared with each item's Content text by exact,
            // case-sensitive string equality.
            string valdBilaga = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(905010003, 1, null);
            bool bilagaHittad = false;
            for (int i = 0; i < ABChooseBilaga.Items.Count; i++)
            {
                if (valdBilaga == ((ComboBoxItem)ABChooseBilaga.Items[i]).Content.ToString())
                {
                    // The loop stops at the first match, so when two items share a text the
                    // earlier one is selected.
                    ABChooseBilaga.SelectedIndex = i;
                    bilagaHittad = true;
                    break;
                }
            }
            // With no match the first item is selected. An empty list leaves the selection as it
            // is.
            if (!bilagaHittad && ABChooseBilaga.Items.Count > 0)
            {
                ABChooseBilaga.SelectedIndex = 0;
            }

            // Write-back: form 905's values go to form 935 using the same field pairs as the copy
            // above. This runs for every aChoice, so with aChoice 2 form 935 takes on form 905's
            // values.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935000007, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000001, 1, null), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935000015, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000002, 1, null), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935000017, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000003, 1, null), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935000034, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000020, 1, null), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935000002, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000040, 1, null), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935000009, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000041, 1, null), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935000003, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000042, 1, null), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935000014, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000049, 1, null), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935000004, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000043, 1, null), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935000005, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000044, 1, null), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935000016, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000045, 1, null), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935000006, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000046, 1, null), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935000008, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000047, 1, null), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935000012, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000048, 1, null), 1);
            // 905000099 was written as 1 or 0 after Compute, so 935005112 receives 1 or 0 here.
            // 935005111 is written only when form 935 is created and is not touched here.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935005112, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000099, 1, null), 1);
            // These text fields are read from form 905 with GetXField, mirroring the GetXField
            // reads from form 935 in the copy above.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935005001, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(905000110, 1, null), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935005002, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000096, 1, null), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935005003, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(905000111, 1, null), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935005004, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000097, 1, null), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935005005, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(905000112, 1, null), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935005006, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(905000113, 1, null), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935005007, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000098, 1, null), 1);

            // The same typeOfdebitering test as above sends 905000114 to 905000131 back to the
            // block they came from. In this branch 905000131 goes to 935010021.
            if (typeOfdebitering == DebiteringsForteckning.DebiteringThisYear)
            {
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935010020, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000114, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935010022, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000115, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935010023, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000116, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935010024, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000117, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935010025, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000118, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935010026, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000119, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935010027, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000120, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935010028, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000121, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935010029, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000122, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935010030, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000123, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935010031, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000124, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935010032, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000125, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935010033, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000126, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935010034, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000127, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935010035, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000128, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935010036, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000129, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935010037, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000130, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935010021, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000131, 1, null), 1);
            }
            else
            {
                // In this branch 905000114 + n goes to 935010001 + n.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935010001, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000114, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935010002, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000115, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935010003, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000116, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935010004, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000117, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935010005, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000118, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935010006, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000119, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935010007, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000120, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935010008, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000121, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935010009, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000122, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935010010, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000123, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935010011, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000124, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935010012, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000125, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935010013, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000126, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935010014, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000127, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935010015, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000128, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935010016, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000129, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935010017, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000130, 1, null), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935010018, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000131, 1, null), 1);
            }

            // These three mirror the unconditional copy into form 905 above.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935015022, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000016, 1, null), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935015023, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000017, 1, null), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935015028, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905010050, 1, null), 1);

            // 905000015 goes back to 935020014 only when typeOfdebitering is not
            // DebiteringThisYear, matching the conditional copy into form 905.
            if (typeOfdebitering != DebiteringsForteckning.DebiteringThisYear)
            {
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(935020014, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(905000015, 1, null), 1);
            }

            aktiebolagBerakning = null;
            aktiebolagUt = null;
            aktiebolagIn = null;

            // The attachment name is split on '-'. The second part, when present, is parsed as the
            // number compared with the open form's MultNo; otherwise the number is 1. For example,
            // "X-2" gives 2 and "X" gives 1; parts after the second are ignored. A second part
            // that is not a whole number also gives 1.
            string[] bilagaDelar = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(905010003, 1, null).Split(new char[] { '-' });
            Int64 bilagaMultNo = 1;
            // With a single part, the && stops before TryParse, so bilagaMultNo keeps its 1.
            if (bilagaDelar.Length > 1 && !Int64.TryParse(bilagaDelar[1], out bilagaMultNo))
            {
                // A failed parse leaves 0 in bilagaMultNo, because TryParse sets its out value to
                // 0 on failure, so the default of 1 is restored here.
                bilagaMultNo = 1;
            }
            // The null test comes first, so the FormNo and MultNo checks never run without an
            // active form. Example: 'X-2' refreshes a form 846 whose MultNo is 2, while 'INK2-2'
            // never does, because its first part contains 'INK2'.
            if (WinSkattMainClass.WinSkattMain.Instance.ActiveForm != null && WinSkattMainClass.WinSkattMain.Instance.ActiveForm.FormNo == 846 && bilagaMultNo == ((CoreMainForm.FormControlEvent)WinSkattMainClass.WinSkattMain.Instance.ActiveForm).MultNo && !bilagaDelar[0].Contains("INK2"))
            {
                ((CoreMainForm.FormControlEvent)WinSkattMainClass.WinSkattMain.Instance.ActiveForm).PreProcessForm();
                // The controls are updated after PreProcessForm has run on the form.
                WinSkattMainClass.WinSkattMain.Instance.ActiveForm.UpdateCtrls();
            }

            // UpdateActive4318 is called on every run, whether or not the active form was
            // refreshed above.
            UpdateActive4318();
        }
    }
}
