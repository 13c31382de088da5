/*
 * Runs the next-year tax calculation by moving values between form 910 and the specification form
 * 933 in the AnyForm field store, computing with Fysiker_New and filling the next-year tab. Either
 * form is seeded when it is missing, and indata's table constants go to 910 on every call. aChoice
 * then decides what happens to 933: choices 1 and 2 refresh its flags, choice 4 pulls nothing, and
 * any other value copies 933's entries into 910. indata is then read from 910 and the window,
 * Compute runs, and the results go back to 910, to the controls and on to 933. The class field
 * typeOfdebitering selects which of two parallel 933 field sets is read and written.
 */
namespace SkatteberakningMain
{
    /// <summary>
    /// The next-year calculation for a natural person: forms 910 and 933 with Fysiker_New, the
    /// same steps as FysikerSummering does for forms 900 and 931.
    /// </summary>
    public partial class Skatteberakning
    {
        /// <summary>
        /// Synchronises the summary form 910 with the specification form 933, runs Fysiker_New and
        /// shows the result on the next-year tab; aChoice steers the copying as in FysikerSummering.
        /// </summary>
        private void FysikerNYSummering(long aChoice)
        {
            // indata starts out holding whatever its constructor sets, table constants included.
            // The seeding block and the unconditional table writes below put those constructor
            // values on 910. Only after that does the long read further down refill indata's
            // members from 910, so the order of these three stages matters.
            Fysiker_Indata_New indata = new Fysiker_Indata_New();
            // This method writes to utdata in only one place before Compute. After the last
            // Compute, its members are copied into the 910005xxx range, 910010108, 910010110 and
            // 910000143–910000146, and everything the window and form 933 show is read from those
            // 910 fields rather than from utdata itself.
            Fysiker_Utdata_New utdata = new Fysiker_Utdata_New();

            // beräkning is given indata and utdata while both are still unfilled. From here on,
            // the method works through these same two local variables: it fills indata from 910
            // and the window, calls Compute on beräkning, and then copies the results out of
            // utdata into 910.
            Fysiker_New beräkning = new Fysiker_New(indata, utdata);

            // Seeding happens only when form 910 is first created. At this point nothing has been
            // read from the forms, so every value written here is what the Fysiker_Indata_New and
            // Fysiker constructors left in indata. An existing 910 keeps its own values for all of
            // these fields.
            if (!WinSkattMainClass.WinSkattMain.Instance.AnyForm.FormExist(910, 1))
            {
                // Form 910 is created before any of its fields are set, so the seeding writes
                // below go to the form just made. An existing 910 skips the whole block and keeps
                // every value it already holds, including any percent or flag the user changed
                // there.
                WinSkattMainClass.WinSkattMain.Instance.CreateForm(910, 1);

                // 910010048 gets the same constant that 910010095 receives on every call, but only
                // here, once. Later runs read 910010048 into sjukforsakringsProcent_NY and write
                // that member back after Compute. The seeded percent therefore lives on by itself
                // and is never refreshed from the table again.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010048, indata.SJUKFORSAKRINGS_PROCENT_NY, 1);
                // The lower-case percents in 910010040–910010046 are seeded once from the table
                // constants. They live beside the upper-case copies in 910010031–910010036, which
                // are rewritten on every call. The reads further down load each pair into
                // different indata members, and only the lower-case set is written back after
                // Compute.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010040, indata.ARBETSSKADE_PROCENT, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010041, indata.ARBETSMARKNADSAVGIFT_PROCENT, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010042, indata.LONEAVGIFT_PROCENT, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010044, indata.EFTERLEVANDE_PROCENT, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010045, indata.ALDER_PROCENT, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010046, indata.FORALDRAFORSAKRING_PROCENT, 1);

                // Months in Sweden is seeded from indata's constructor value. If form 933 is also
                // missing in this same call, 910000009 is set to 12 right afterwards, before
                // 933015038 is seeded from it, so a brand-new pair of forms starts at 12.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000009, indata.manaderISverige, 1);
                // karensdagar_NY goes to 910000049. That single field is what both the 933 flag
                // seeding and the choice 1 and 2 refresh read, and what the pull rebuilds from
                // those flags. It reaches indata again as karensdagar_NY.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000049, indata.karensdagar_NY, 1);
                // stodOmradesProcent seeds 910000030. That is the percent from which 933010114 and
                // 933010115 are derived when 933 is created, and which the pull rebuilds from
                // those two flags.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000030, indata.stodOmradesProcent, 1);
                // Each boolean is stored as 1 or 0. The reads further down compare these fields
                // with == 1, so the value written here round-trips. A value such as 2 typed on the
                // form later would read as false.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000066, indata.ingaEgenAvgifter ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000067, indata.helAldersPension ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000068, indata.fortidsPension ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000031, indata.avliditUnderAret ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000081, indata.utlMetodCredit ? 1 : 0, 1);
                // antalVardeEnheterFastighetsAvgift ends up in 910000133. The push near the end
                // multiplies that count into the property fee cap in 933035006 and also copies it
                // to 933020003, from which the next pull restores it.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000133, indata.antalVardeEnheterFastighetsAvgift, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000115, indata.sjoIsSjoinkomst ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000116, indata.sjoIsNarfart ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000117, indata.sjoIsHelaAret ? 1 : 0, 1);
                // raknarGenerellNedsAuto is written here and again when form 933 is first created,
                // both times from indata's constructor value. When 910 already exists but 933 does
                // not, the flag stored on 910 is therefore replaced at that moment, and the pair
                // 933005201 and 933005202 is derived from the replacement.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000178, indata.raknarGenerellNedsAuto ? 1 : 0, 1);

                // The four state tax fields are seeded from indata. On the pull path they are then
                // refilled from 933030001–933030004 and read into indata. After Compute all four
                // are replaced by values derived from utdata.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000143, indata.statligSkatt20Underlag, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000144, indata.statligSkatt20Skatt, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000145, indata.statligSkatt25Underlag, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000146, indata.statligSkatt25Skatt, 1);

                // New forms start with 910000099 at 0. The reads treat only 1 as
                // kiRantaAutoCalculate.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000099, 0, 1);

                // The interest dates are stored as text. The reads further down use GetXField for
                // 910000112, 910000113 and 910000185, so these fields carry strings rather than
                // numbers, and the push copies them to 933 as strings too.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000112, indata.kiRantaBeslutsDatum, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000113, indata.kiRantaBetalningDatum, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000185, indata.kiRantaKomplDatum2, 1);

                // A new form starts with 910000099 at 0. Near the end of this method that value
                // leaves FysikerNY_Auto checked and FysikerNY_Manuellt unchecked.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010111, 0, 1);

                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010006, 0, 1);

                // The recommended bilaga is stored only if the combo box already has a selection
                // when the form is created. Otherwise 910010037 keeps what CreateForm gave it, and
                // the reselection near the end falls back to the first item if no item text
                // matches.
                if (FysikerNYChooseBilaga.SelectedItem != null)
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010037, GetRecommendedFromActiveForm(), 1);
            }

            // Unlike the seeding block, these writes run on every call and before the reads of the
            // same field numbers further down. For choices 1, 2 and 4, the computation therefore
            // uses indata's constructor constants. On the pull path, 910010031–910010036 and
            // 910010095 are overwritten from 933 in between.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010001, indata.BRYTPUNKT_TAX_AR_MINUS_4);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010002, indata.BRYTPUNKT_TAX_AR_MINUS_3);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010003, indata.BRYTPUNKT_TAX_AR_MINUS_2);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010004, indata.BRYTPUNKT_TAX_AR_MINUS_1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010005, indata.BASBELOPP);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010007, indata.BRYTPUNKT);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010008, indata.BRYTPUNKT_HIGH);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010009, indata.INKOMST_PROCENT);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010010, indata.INKOMST_PROCENT_HIGH);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010013, indata.BASBELOPP_VIKT);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010014, indata.GRUNDAVDRAG_BAS_VIKT);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010015, indata.GRUNDAVDRAG_PENSIONARS_VIKT);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010016, indata.KOD_11_13_VIKT);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010017, indata.KOD_21_23_VIKT);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010018, indata.HUNDRA_AVRUNDNING);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010019, indata.STATSLANERANTA);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010020, indata.KAPSKATT);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010021, indata.FORMOGENHETS_PROCENT);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010022, indata.EXPANSIONSMEDEL_PROCENT);
            // PENSIONARSAR is written as it stands but read back further down with GetXField, as
            // text. That sets it apart from the numeric constants around it, which are read with
            // GetField.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010023, indata.PENSIONARSAR);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010024, indata.PENSIONSAVGIFT);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010025, indata.SJUK_TRE_KARENSDAGAR);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010026, indata.SJUK_TRETTIO_KARENSDAGAR);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010027, indata.LONESKATTS_PROCENT);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010028, indata.LOWER_LONESKATTS_PROCENT);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010029, indata.MAX_SJUKFORSAKRINGS_PROCENT);
            // These upper-case percents are the same table values that seeded 910010040–910010046,
            // but they go to a separate range rewritten on every call. When 933 is first created,
            // 933020004–933020017 and 933005004–933005029 are seeded from this range, and the pull
            // returns the even 933020xxx fields here.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010031, indata.ARBETSSKADE_PROCENT);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010032, indata.LONEAVGIFT_PROCENT);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010033, indata.ARBETSMARKNADSAVGIFT_PROCENT);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010034, indata.EFTERLEVANDE_PROCENT);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010035, indata.ALDER_PROCENT);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010036, indata.FORALDRAFORSAKRING_PROCENT);

            // The _NY sick-insurance table values go to 910010094–910010099 on every call. Of
            // these, only 910010095 is seeded into 933 and pulled back from it, so the other five
            // always reach indata exactly as the constructor set them.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010094, indata.MAX_SJUKFORSAKRINGS_PROCENT_NY);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010095, indata.SJUKFORSAKRINGS_PROCENT_NY);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010096, indata.SJUK_FJORTON_KARENSDAGAR);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010097, indata.SJUK_TRETTIO_KARENSDAGAR_NY);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010098, indata.SJUK_SEXTIO_KARENSDAGAR);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010099, indata.SJUK_NITTIO_KARENSDAGAR);

            // Form 933 is seeded from 910 only when it is first created. Later calls keep 933's
            // own values, except for the flag refresh for choices 1 and 2 and the full push from
            // 910 at the end of the method.
            if (!WinSkattMainClass.WinSkattMain.Instance.AnyForm.FormExist(933, 1))
            {
                // 933 is created only if absent. The seeding below copies from 910 as it stands at
                // this point, after the table writes above. The seeded values are what the pull
                // reads when it runs later in this same call, and the push at the end then
                // rewrites many of them.
                WinSkattMainClass.WinSkattMain.Instance.CreateForm(933, 1);

                // Defaults of 12 months and one value unit are set before 933 is seeded from
                // 910000009 and 910000133 a few lines down.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000009, 12);

                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000133, 1);

                // This overwrites 910000178 with indata's constructor value, not with anything
                // stored on 910. The pair 933005201 and 933005202 is derived from this value a few
                // lines down, as 1 and 0 when it is set and as 0 and 1 otherwise.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000178, indata.raknarGenerellNedsAuto ? 1 : 0, 1);

                // The key-person flag 910000114 goes to 933015202 as it is. The pull copies it
                // back unchanged, and the push tests it to decide whether 933015001 and 933020001
                // show the key-person base 910000122 or service income 910000017.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933015202, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000114, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933015038, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000009, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020003, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000133, 1), 1);
                // 933025111 and 933025112 are seeded as a complementary pair from 910000099: 0
                // gives 1 and 0, any other value gives 0 and 1.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025111, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000099, 1) == 0 ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025112, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000099, 1) == 0 ? 0 : 1, 1);

                // The radio buttons are set from 910000079 only when form 933 has just been
                // created. manuelTransfer is read from FysikerNY_Manuellt later in this method,
                // before both buttons are reset from 910010111 near the end.
                if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000079, 1) == 0)
                {
                    FysikerNY_Auto.IsChecked = true;
                    FysikerNY_Manuellt.IsChecked = false;
                }
                else
                {
                    FysikerNY_Auto.IsChecked = false;
                    FysikerNY_Manuellt.IsChecked = true;
                }

                // Only the percents 0 and 10 in 910000030 map to a flag. Any other value leaves
                // both flags 0, and the reverse mapping in the pull block then leaves 910000030
                // unchanged.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010114, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000030, 1) == 0 ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010115, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000030, 1) == 10 ? 1 : 0, 1);

                // These four flags are copied unchanged, so whatever number 910 holds appears on
                // 933, not only 0 or 1. The 933010121 flag computed next is derived from the last
                // three of them: helAldersPension, fortidsPension and avliditUnderAret.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010117, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000066, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010118, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000067, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010119, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000068, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010120, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000031, 1), 1);

                // 933010121 is 1 only when none of helAldersPension, fortidsPension and
                // avliditUnderAret is set. It is computed again for choices 1 and 2.
                if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000067, 1) == 0 &&
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000068, 1) == 0 &&
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000031, 1) == 0)
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010121, 1, 1);
                else
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010121, 0, 1);

                // The karensdagar value in 910000049 is spread over seven flags, one per accepted
                // value: 7, 14, 30, 60, 90, −1 and 1. At most one flag is 1. Any other value, such
                // as 0 or 3, leaves all seven at 0, and the pull block then keeps 910000049 as it
                // was.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010122, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000049, 1) == 7 ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010123, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000049, 1) == 14 ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010124, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000049, 1) == 30 ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010125, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000049, 1) == 60 ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010126, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000049, 1) == 90 ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010127, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000049, 1) == -1 ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010128, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000049, 1) == 1 ? 1 : 0, 1);

                // Each table percent goes to two adjacent 931020xxx fields. The pull block maps
                // the even field back to the table percent and the odd field to the matching
                // sparad… percent, so after edits on 933 the two can hold different values.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020004, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010034, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020006, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010035, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020008, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010036, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020010, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010031, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020012, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010032, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020014, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010033, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020016, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010095, 1), 1);
                // The odd fields get the same table percents as the even ones, but the pull sends
                // them to the sparad… fields 910000084–910000091 instead. 933020013 takes the
                // loneavgift percent and 933020015 the arbetsmarknad percent. The pull stores
                // these in 910000091 and 910000090, which indata reads as sparadLoneAvgiftsProcent
                // and sparadArbetsmarknadsAvgiftsProcent.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020005, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010034, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020007, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010035, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020011, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010031, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020009, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010036, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020013, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010032, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020015, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010033, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020017, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010095, 1), 1);

                // These 933005xxx fields start as table percents. The push near the end of this
                // same call overwrites each of them with this run's computed percent from
                // 910005046 or 910005048–910005051, so the seeded value survives only until that
                // push.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933005029, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010095, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933005004, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010034, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933005010, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010031, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933005012, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010032, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933005014, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010033, 1), 1);

                // Both debiting sets get the inverted foreign-method flag here. A 910000081 of 0
                // gives 1 in 933025101 and 933025401, and any other value gives 0. Later pushes
                // refresh only the set that matches the current typeOfdebitering.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025101, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000081, 1) == 0 ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025401, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000081, 1) == 0 ? 1 : 0, 1);

                // 933005201 and 933005202 form a complementary pair from raknarGenerellNedsAuto.
                // The pull reads only 933005201 back.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933005201, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000178, 1) == 0 ? 0 : 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933005202, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000178, 1) == 0 ? 1 : 0);

                // 933025201 and 933025204 take the sea-income and whole-year flags as they are.
                // 933025202 and 933025203 are normalised to 0 and 1 from the sjoIsNarfart field,
                // so any nonzero value there counts as set.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025201, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000115, 1));
                // 933025202 and 933025203 are complementary, taken from the sjoIsNarfart field.
                // The pull reads only 933025202 back.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025202, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000116, 1) == 0 ? 0 : 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025203, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000116, 1) == 0 ? 1 : 0);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025204, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000117, 1));

                // The state tax split is seeded as stored on 910 at this point. After the first
                // run, the push replaces it with the split derived from utdata.statligInkomstSkatt
                // and utdata.statligSkatt20Skatt.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933030001, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000143, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933030002, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000144, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933030003, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000145, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933030004, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000146, 1));

                // The interest decision and payment dates travel as text via GetXField, so
                // 933025012 and 933025013 hold the same strings as 910000112 and 910000113. The
                // pull and the push copy them the same way.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025012, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(910000112, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025013, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(910000113, 1));
            }

            // Choices 1 and 2 only refresh the derived flags on 933 from 910: avliditUnderAret,
            // the combined pension flag and the karensdagar flags. Nothing is pulled back from 933
            // on these choices.
            if (aChoice == 2 || aChoice == 1)
            {
                // Of the four flags copied at seeding, only 933010120 is refreshed here.
                // 933010117–933010119 keep their previous values until the push at the end of this
                // method, which writes all four from 910 again.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010120, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000031, 1));

                if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000067, 1) == 0 &&
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000068, 1) == 0 &&
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000031, 1) == 0)
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010121, 1, 1);
                else
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010121, 0, 1);

                // These are the same seven comparisons as at seeding, so after this block exactly
                // one flag is 1 when 910000049 holds an accepted value, and none otherwise. On
                // choices 1 and 2, 910 is the source, and the flags on 933 are not read back in
                // this call.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010122, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000049, 1) == 7 ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010123, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000049, 1) == 14 ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010124, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000049, 1) == 30 ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010125, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000049, 1) == 60 ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010126, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000049, 1) == 90 ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010127, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000049, 1) == -1 ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010128, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000049, 1) == 1 ? 1 : 0, 1);
            }

            // For every choice other than 1, 2 and 4, form 933 is the source and its entries are
            // copied into form 910 before indata reads them. That way, edits made on 933 reach the
            // computation. Most lines here have a mirror line in the push from 910 to 933 at the
            // end of the method. A field added on only one side is either not picked up by the
            // calculation or not refreshed on 933 after a run.
            if (aChoice != 2 && aChoice != 1 && aChoice != 4)
            {
                // The pull starts with the income lines. 933015006 becomes inkomstTjanst,
                // 933015009 aktivNVH, 933015013 passivNVH, 933015014 allmannaAvdrag and 933015017
                // beskattningsbarInkomstKap, the names under which indata reads these 910 fields
                // further down.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000017, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933015006, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000018, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933015009, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000019, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933015013, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000020, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933015014, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000022, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933015017, 1));

                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005003, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933015016, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005028, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933015015, 1));

                // Months in Sweden, the two pension amounts and the private pension insurance are
                // taken from 933. The push at the end writes 910000009, 910000010, 910000012 and
                // 910000100 back to the same 933 fields, so an edit on either side survives a pull
                // run.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000009, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933015038, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000010, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933015040, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000012, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933015042, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000100, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933015045, 1));
                // The old-age pension, key-person and January move-in flags are copied as they
                // are. indata reads 910000063 and 910000162 as true only when they hold exactly 1.
                // 910000114 also steers the push's choice of base for 933015001 and 933020001.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000063, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933015201, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000114, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933015202, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000162, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933015203, 1));

                // 910010101–910010107 and 910000169 round-trip with 933025301–933025308 in the
                // same order. Of these, indata reads only 910000169, as kod120. The push also
                // copies 910000169 to 933000013.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010101, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025301, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000169, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025302, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010102, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025303, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010103, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025304, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010104, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025305, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010105, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025306, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010106, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025307, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010107, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025308, 1));

                // The specification amounts for service income come from 933 and go back at the
                // end. There the push also writes two derived amounts: 910000136 less 10000 into
                // 933025041, and 910000139 less 5000 into 933025044, each floored at 0.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000136, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025017, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000137, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025042, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000138, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025043, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000139, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025018, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000135, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025040, 1));

                // 933015004–933015011 are the fields the push fills from 910000120, 910005004,
                // 910005072, 910005002 and 910005009. On a repeated run they therefore hold the
                // values the previous run stored on 910.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000120, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933015004, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005004, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933015005, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005072, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933015008, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005002, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933015010, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005009, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933015011, 1));

                // 910000101–910000103 are read into indata as kommunalInkomstSkatt, kyrkoavgift
                // and begravningsavgift, and written back from those members after Compute. The
                // push then returns to 933025007, 933025006 and 933025004 whatever indata holds
                // after the run.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000101, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025007, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000102, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025006, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000103, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025004, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005029, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025005, 1));
            }

            // A second block with the same condition follows straight after the first. For any
            // choice other than 1, 2 and 4, both blocks run in order and together form one pull
            // from 933 into 910.
            if (aChoice != 2 && aChoice != 1 && aChoice != 4)
            {
                // These writes come after the ones fed from 933015004–933015010 in the block
                // above. For 910000120, 910005004, 910005072 and 910005002, the 931020xxx values
                // are therefore the ones left in place. 910000120 is written once more further
                // down from 933025002.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000120, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933020024, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005004, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933020020, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005072, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933020027, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005002, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933020025, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005008, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933020028, 1));

                // On the pull path the state tax split comes from 933030001–933030004. It reaches
                // indata as statligSkatt20Underlag, statligSkatt20Skatt, statligSkatt25Underlag
                // and statligSkatt25Skatt. After Compute, all four fields on 910 are replaced from
                // utdata.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000143, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933030001, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000144, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933030002, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000145, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933030003, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000146, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933030004, 1));

                // The six karensdagar amounts map one to one between 933035100–933035105 and
                // 910000168/910000180–910000184.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000180, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933035101, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000181, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933035102, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000182, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933035103, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000183, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933035104, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000184, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933035105, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000168, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933035100, 1));

                // Income and pension bases from the 933010xxx range feed indata members such as
                // inkomstUtanSjukpenning (910000028), annatForvarvsArbete (910000024),
                // underlagPensionsPremieSkatt (910000025) and sjukpenningIAktivNVH (910000071).
                // The push writes these 910 fields back to the same 933 numbers.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000028, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933010003, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000024, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933010004, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000025, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933010006, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000026, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933010007, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000071, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933010010, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000034, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933010011, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000076, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933010013, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000053, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933010014, 1));

                // Maps the two support-area flags back to a percent. 933010115 is tested second,
                // so if both flags are set the result is 10. If neither is set, 910000030 keeps
                // its previous value, which also covers percents other than 0 and 10.
                if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933010114, 1) != 0.0d)
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000030, 0);
                if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933010115, 1) != 0.0d)
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000030, 10);

                // The four flags come back unchanged. indata later tests 910000066, 910000067,
                // 910000068 and 910000031 with == 1, so any other number entered on 933 is still
                // stored but counts as false in the computation.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000066, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933010117, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000067, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933010118, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000068, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933010119, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000031, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933010120, 1));

                // Each set flag overwrites 910000049, so if 933 holds more than one flag, the last
                // one tested wins. The test order is 7, 14, 30, 60, 90, −1, 1. If no flag is set,
                // 910000049 keeps the value it had before this block. The seeding and refresh code
                // writes at most one flag, but a user editing 933 directly can set several.
                if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933010122, 1) != 0.0d)
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000049, 7);
                if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933010123, 1) != 0.0d)
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000049, 14);
                if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933010124, 1) != 0.0d)
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000049, 30);
                if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933010125, 1) != 0.0d)
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000049, 60);
                if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933010126, 1) != 0.0d)
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000049, 90);
                if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933010127, 1) != 0.0d)
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000049, -1);
                if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933010128, 1) != 0.0d)
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000049, 1);

                // The even fields overwrite the table percents written at the top of this call. On
                // the pull path, an edit on 933020004–933020016 therefore replaces the constant
                // that EFTERLEVANDE_PROCENT and the other upper-case members would otherwise get.
                // For choices 1, 2 and 4, the constants stand.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010034, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933020004, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010035, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933020006, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010036, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933020008, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010031, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933020010, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010032, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933020012, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010033, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933020014, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010095, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933020016, 1));
                // The odd fields land in the sparad… percents 910000084–910000091. indata reads
                // these as sparadEfterlevandeProcent, sparadAldersProcent,
                // sparadForaldraForsakringsProcent and the other sparad… members, keeping them
                // apart from both the table constants and the lower-case percents.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000086, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933020005, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000087, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933020007, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000088, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933020009, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000089, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933020011, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000091, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933020013, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000090, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933020015, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000084, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933020017, 1));

                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005046, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933005029, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005051, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933005004, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005052, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933005006, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005053, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933005008, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005048, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933005010, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005049, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933005012, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005050, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933005014, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005054, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933005003, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005058, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933005005, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005059, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933005007, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005060, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933005009, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005055, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933005011, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005057, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933005013, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005056, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933005015, 1));

                // These are stödområde and generell nedsättning fields. 910000176, 910000177 and
                // 910000179 are inputs that indata reads as nedsGenerellDelagare,
                // nedsGenerellDelagareHB and nedsGenerellSjalvSumma. The 910005129–910005133
                // targets are written from utdata again after Compute.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005131, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933005018, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005132, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933005022, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005133, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933005023, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000176, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933005024, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000177, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933005025, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005129, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933005026, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005130, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933005027, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000179, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933005028, 1));

                // Only 933005201 is read back, and any nonzero value becomes 1. Its complement
                // 933005202 is rewritten at the end from the resulting 910000178.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000178, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933005201, 1) == 0 ? 0 : 1);

                // 910000108 and 910000109 are the inputs indata reads as nedsStodomradeArbAvg and
                // nedsStodomradeEgenavg. The 910005135–910005146 targets are rewritten after
                // Compute from the matching utdata members.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000108, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933005040, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000109, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933005041, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005135, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933005042, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005136, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933005050, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005140, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933005060, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005141, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933005061, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005142, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933005062, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005143, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933005063, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005144, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933005064, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005145, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933005065, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005146, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933005066, 1));

                // These are expansion fund and property inputs. indata reads 910000074 as
                // minskningExpansionsmedel, 910000061 as okningExpansionsmedel and 910000075 as
                // expansionsfondSkatt. The property bases 910000051–910000056, 910000072,
                // 910000073, 910000082, 910000170 and 910000171 are read under names such as
                // industri, lokaler, vattenkraft and vindkraftverk.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000074, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933010022, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000061, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933010023, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000075, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933015022, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000051, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933010018, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000052, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933010002, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000054, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933010030, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000055, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933010019, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000056, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933010020, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000072, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933010028, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000073, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933010029, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000082, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933010009, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000171, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933010008, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000170, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933010031, 1));
                // These are the yield-tax bases and the income-spreading inputs. 910000060 and
                // 910000095 become underlagAvkastningsSkatt_15 and underlagAvkastningsSkatt_27,
                // and 910000046–910000048 become fordelningsAr, framtidaFordelningsAr and
                // inkomstAttFordela.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000060, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933000025, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000095, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933000026, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000046, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933000022, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000047, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933000023, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000048, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933000024, 1));
                // The nine ackInk values come from two runs of 933 field numbers,
                // 933000030–933000032 and 933000036–933000041. They map in order through
                // 910000037–910000045 to ackInk1–ackInk9, and the push writes them back along the
                // same pairs.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000037, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933000030, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000038, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933000031, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000039, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933000032, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000040, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933000036, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000041, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933000037, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000042, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933000038, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000043, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933000039, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000044, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933000040, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000045, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933000041, 1));
                // These are employment and other-work amounts. 910000123 and 910000124 are the
                // inkomstAnstallning and avgarAnstallning that choice 4 raises by 1000 for its
                // extra Compute and then lowers again.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000123, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933000002, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000124, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933000003, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000125, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933000004, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005117, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933000005, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000126, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933000006, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000127, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933000007, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000128, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933000008, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005118, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933000009, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005015, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933000010, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000141, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933000011, 1));
                // A zero value-unit count is lifted to 1. A nonzero 933020003 then replaces
                // whatever is there. On this path 910000133 therefore never ends at 0: it ends
                // either as the nonzero 933020003 or as its earlier nonzero value, or 1.
                if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000133, 1) == 0)
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000133, 1, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000121, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933020002, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005001, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933020022, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005065, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933020026, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005062, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933020030, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005061, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933020031, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005070, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933020034, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005068, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933020042, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005121, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933020043, 1));

                // 910010109 is the input that indata.reduktionGava reads. 910010110 is where
                // utdata.reduktionGava is written after Compute. The push sends them back to
                // 933020081 and 933020082 respectively.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010109, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933020081, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010110, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933020082, 1));

                if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933020003, 1) != 0)
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000133, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933020003, 1));

                // 910000158 and 910000159 are inputs that indata reads as underlagJobbSkatteavdrag
                // and prelReduktionROTRUT. 910005069 and 910005075 are rewritten after Compute
                // from reduktionJobbSkatteAvdrag and reduktionROTRUT.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000158, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933020048, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005069, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933020049, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000159, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933020055, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005075, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933020054, 1));

                // These payments and the tax account balance round-trip with 933010024–933010026
                // in the push.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000057, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933010026, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000058, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933010025, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000119, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933010024, 1));

                // The interest auto flag comes from 933025112 only: any nonzero value stores 1,
                // which indata then reads as kiRantaAutoCalculate.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000099, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025112, 1) == 0 ? 0 : 1);
                // Dates are read with GetXField and copied as text, and amounts with GetField.
                // 910000110 and 910000111 are the base-rate dates, 910000096 and 910000097 the
                // rates, and 910000098 the computed interest that indata reads as kiRantaBeraknad.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000110, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(933025010, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000096, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025015, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000111, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(933025011, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000097, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025016, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000112, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(933025012, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000113, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(933025013, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000098, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025014, 1));

                // typeOfdebitering selects one of two parallel field sets on 933.
                // DebiteringThisYear uses 933025122–933025131 and 933030201–203; any other value
                // uses 933025022–933025031 and 933030101–103. The push at the end writes to the
                // set for the current typeOfdebitering only. If typeOfdebitering changes between
                // runs, the pull reads a set the previous run did not refresh.
                if (typeOfdebitering == DebiteringsForteckning.DebiteringNextYear)
                {
                    // For DebiteringNextYear the foreign income and foreign tax inputs come from
                    // 933025122–933025131. 910000077, 910000078, 910000080 and 910000147 feed
                    // utlForvarsInk, utlKapitalInk, utlBetKapitalSkatt and utlBetOvrigSkatt.
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000077, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025122, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000078, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025123, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000080, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025124, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000147, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025131, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005107, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025125, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005108, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025126, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005109, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025127, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005111, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025128, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005112, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025129, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005110, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025130, 1));
                    // 933025401 stores the inverse of 910000081, as written by the push at the end
                    // of the method. It is inverted again on the way back, so 0 on 933 means
                    // 910000081 = 1. The else branch treats 933025101 the same way.
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000081, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025401, 1) == 0 ? 1 : 0);
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000163, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933030201, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000164, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933030202, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000165, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933030203, 1));
                }
                else
                {
                    // This branch fills the same ten targets as the other one, read from
                    // 933025022–933025031 in the same order. Field 933025031 goes to 910000147,
                    // just as 933025131 does in the other branch.
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000077, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025022, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000078, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025023, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000080, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025024, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000147, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025031, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005107, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025025, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005108, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025026, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005109, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025027, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005111, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025028, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005112, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025029, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005110, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025030, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000081, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025101, 1) == 0 ? 1 : 0);
                    // 910000163–910000165 are the manual foreign amounts that indata reads as
                    // utlManBeloppOvrigSkatt, utlManBeloppKapitalSkatt and
                    // utlManBeloppAvkastningsSkatt. In this branch they come from
                    // 933030101–933030103.
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000163, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933030101, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000164, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933030102, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000165, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933030103, 1));
                }

                // Sea income fields: 933025202 is read back as 1 for any nonzero value, while its
                // complement 933025203 is not read here.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000115, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025201, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000116, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025202, 1) == 0 ? 0 : 1);
                // 910000117 becomes sjoIsHelaAret, which is true only at exactly 1, and 910000118
                // becomes the day count sjoAntaldagar. Both are copied without change in either
                // direction.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000117, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025204, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000118, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025001, 1));
                // This is the last write to 910000120 and 910000121 before indata reads them. So
                // 933025002 and 933025003 decide sjoSjoinkomstAvdrag and sjoSjoinkomstReduktion
                // for this run, whatever the earlier writes in this block put there.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000120, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025002, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000121, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025003, 1));

                // Preliminary tax fields are pulled from 933 only for debiting types other than
                // DebiteringThisYear. For DebiteringThisYear they stay as stored on 910. The push
                // at the end follows the same rule.
                if (typeOfdebitering != DebiteringsForteckning.DebiteringNextYear)
                {
                    // 933015027 and 933015028 become Fskatt and SAskatt, and 933015020, 933015021
                    // and 933015024 become the preliminary A, F and K taxes. 933015029–933015034
                    // fill the remaining preliminary amounts, ending with 910005019, which is
                    // later overwritten by utdata.preliminarSkatt.
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005030, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933015027, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005031, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933015028, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000032, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933015020, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000033, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933015021, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000069, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933015024, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005032, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933015029, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005033, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933015030, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005034, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933015031, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005035, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933015032, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005047, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933015033, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005019, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933015034, 1));
                }

                // The investor deduction round-trips between 933030029 and 910000190. It is pulled
                // here and pushed back at the end.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000190, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933030029, 1));
            }

            // Only for DebiteringThisYear. getFromPreliminar is false only when the stored bilaga
            // text is exactly "INK1". "ink1" or "INK1-1" give true, because the comparison is
            // exact. utdata.preliminarSkatt is preset from 910005019, so the stored amount stays
            // unless Compute replaces it before it is written back. For other debiting types, both
            // keep whatever their constructors set.
            if (typeOfdebitering == DebiteringsForteckning.DebiteringNextYear)
            {
                indata.getFromPreliminar = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(910010037, 1) != "INK1";
                utdata.preliminarSkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005019, 1);
            }

            // From here on, indata is read only from form 910. These reads must stay after the
            // pull blocks, or the computation would not see the entries just copied in from 933.
            indata.investerarAvdrag = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000190, 1);
            // The preliminary tax inputs read here are the ones the pull just refreshed for
            // non-DebiteringNextYear types, and the stored 910 values otherwise. Fskatt, SAskatt,
            // KU_KLskatt, RUFR_KUskatt, ovrigPrelskatt and preliminarFSkatt are written back from
            // indata after Compute.
            indata.ovrigPrelskatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005047, 1);
            indata.RUFR_KUskatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005034, 1);
            indata.Fskatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005030, 1);
            indata.SAskatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005031, 1);
            indata.KU_KLskatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005032, 1);
            indata.preliminarASkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000032, 1);
            indata.preliminarFSkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000033, 1);
            indata.preliminarKSkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000069, 1);
            // The name, identity and address fields are read as text and never written by this
            // method. They reach indata exactly as 910 holds them.
            indata.namn = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(910000001, 1);
            indata.pNr = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(910000002, 1);
            indata.streetAdress = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(910000003, 1);
            indata.postAdress = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(910000004, 1);
            indata.kommun = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(910000005, 1);
            indata.forsamling = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(910000006, 1);
            indata.lkfKod = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(910000007, 1);
            // kommunalSkatteSats is written back from indata after Compute, together with the
            // burial and parish rates read further down from 910000104 and 910000105.
            indata.kommunalSkatteSats = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000008, 1);
            indata.manaderISverige = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000009, 1);
            indata.ersattningarFranFAAB = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000010, 1);
            indata.erhallenPension = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000012, 1);
            // Flags are read with == 1, so a stored 0, 2 or any other number gives false. The same
            // rule applies to every boolean member filled in this list.
            indata.singel = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000014, 1) == 1;
            indata.dodsbo = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000015, 1) == 1;
            indata.medlemISvenskaKyrkan = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000016, 1) == 1;
            // inkomstTjanst is the service income that choice 4 may raise by 1000 for its extra
            // Compute. aktivNVH, read just below it, is the income it raises instead when
            // MarginalskattBeraknaTjanst reads as false.
            indata.inkomstTjanst = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000017, 1);
            indata.aktivNVH = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000018, 1);
            indata.passivNVH = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000019, 1);
            // aktivNVHiHB comes from 910000021, a field no pull block writes, so it always reaches
            // indata as stored on 910.
            indata.aktivNVHiHB = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000021, 1);
            indata.allmannaAvdrag = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000020, 1);
            indata.beskattningsbarInkomstKap = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000022, 1);
            indata.annatForvarvsArbete = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000024, 1);
            indata.underlagPensionsPremieSkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000025, 1);
            indata.underlagPensionskostnader = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000026, 1);
            indata.tillgodofordRedHUS = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000027, 1);
            indata.inkomstUtanSjukpenning = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000028, 1);
            // This is the karensdagar value the flags on 933 were mapped into.
            indata.karensdagar_NY = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000049, 1);
            // stodOmradesProcent is the percent rebuilt from the two support-area flags on the
            // pull path. On other paths it is whatever 910000030 held.
            indata.stodOmradesProcent = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000030, 1);
            indata.avliditUnderAret = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000031, 1) == 1;
            indata.sjukpenningIPassivNVH = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000034, 1);
            indata.expansionsfondSkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000075, 1);
            indata.ackInk1 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000037, 1);
            indata.ackInk2 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000038, 1);
            indata.ackInk3 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000039, 1);
            indata.ackInk4 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000040, 1);
            indata.ackInk5 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000041, 1);
            indata.ackInk6 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000042, 1);
            indata.ackInk7 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000043, 1);
            indata.ackInk8 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000044, 1);
            indata.ackInk9 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000045, 1);
            indata.fordelningsAr = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000046, 1);
            indata.framtidaFordelningsAr = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000047, 1);
            indata.inkomstAttFordela = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000048, 1);
            indata.tomtHyreshusUnderUppforande = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000051, 1);
            indata.smahusFullSkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000052, 1);
            indata.underlagForetagsStod = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000053, 1);
            indata.tomtSmahusHusUnderUppforande = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000054, 1);
            indata.hyreshusFullSkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000055, 1);
            indata.hyreshusHalvSkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000056, 1);
            // The three payment amounts come from 910000057–910000059. Only the first two, along
            // with the tax account balance, are pulled from 933 and pushed back; 910000059 is read
            // as stored.
            indata.betaltSenastFeb10 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000057, 1);
            indata.betaltSenastMaj03 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000058, 1);
            indata.betaltSenastJun30 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000059, 1);
            indata.underlagAvkastningsSkatt_15 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000060, 1);
            indata.okningExpansionsmedel = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000061, 1);
            indata.forseningsAvgift = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000062, 1);
            indata.aldersPension = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000063, 1) == 1;
            indata.inflyttadJanuariBeskAr = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000162, 1) == 1;
            // MarginalskattBeraknaTjanst is kept as a number. Choice 4 turns it into a boolean
            // with DoubleToBool to decide which income line gets the extra 1000.
            indata.MarginalskattBeraknaTjanst = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000064, 1);
            indata.useEgnaKommSkatter = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000065, 1) == 1;
            indata.ingaEgenAvgifter = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000066, 1) == 1;
            indata.helAldersPension = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000067, 1) == 1;
            indata.fortidsPension = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000068, 1) == 1;
            // The kiRanta read here does not last. A few lines down it is replaced by the number
            // parsed from FysikerNY_Ranta, just as forseningsAvgift and manuelTransfer are
            // replaced from FysikerNY_Forseningsavgift and FysikerNY_Manuellt.
            indata.kiRanta = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000070, 1);
            indata.sjukpenningIAktivNVH = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000071, 1);
            indata.industri = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000072, 1);
            indata.vattenkraft = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000171, 1);
            indata.lokaler = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000073, 1);
            indata.vindkraftverk = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000170, 1);
            indata.minskningExpansionsmedel = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000074, 1);
            indata.utlForvarsInk = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000077, 1);
            indata.utlKapitalInk = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000078, 1);
            indata.manuelTransfer = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000079, 1) == 1;
            indata.utlBetKapitalSkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000080, 1);
            indata.utlBetOvrigSkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000147, 1);
            // utlMetodCredit is true only when 910000081 holds 1. That is the field the pull
            // rebuilds by inverting 933025101 or 933025401, depending on typeOfdebitering.
            indata.utlMetodCredit = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000081, 1) == 1;
            indata.utlManBeloppOvrigSkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000163, 1);
            indata.utlManBeloppKapitalSkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000164, 1);
            indata.utlManBeloppAvkastningsSkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000165, 1);
            indata.smahusHalvSkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000082, 1);
            indata.underlagJobbSkatteavdrag = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000158, 1);
            indata.prelReduktionROTRUT = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000159, 1);
            // The sparad… percents are stored personal rates. They are kept apart from both the
            // table constants and the lower-case percents read near the end of this list.
            indata.sparadSjukforsakringsProcent_NY = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000084, 1);
            indata.sparadSjukforsakringsProcent = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000085, 1);
            indata.sparadEfterlevandeProcent = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000086, 1);
            indata.sparadAldersProcent = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000087, 1);
            indata.sparadForaldraForsakringsProcent = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000088, 1);
            indata.sparadArbetsSkadeProcent = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000089, 1);
            indata.sparadArbetsmarknadsAvgiftsProcent = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000090, 1);
            indata.sparadLoneAvgiftsProcent = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000091, 1);
            // The six karensdagar amounts come from the fields the pull filled from
            // 933035100–933035105. karensdagar_1 comes from 910000168, out of sequence with the
            // other five.
            indata.karensdagar_7 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000180, 1);
            indata.karensdagar_14 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000181, 1);
            indata.karensdagar_30 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000182, 1);
            indata.karensdagar_60 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000183, 1);
            indata.karensdagar_90 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000184, 1);
            indata.karensdagar_1 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000168, 1);
            indata.dodsbo1991EllerTidigare = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000092, 1) == 1;
            indata.mainFormIsFD = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000093, 1) == 1;
            indata.under1000kr = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000094, 1);
            indata.underlagAvkastningsSkatt_27 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000095, 1);
            indata.kiRantaBasRanta = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000096, 1);
            indata.kiRantaBasRantaAndrat = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000097, 1);
            indata.kiRantaBeraknad = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000098, 1);
            indata.kiRantaAutoCalculate = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000099, 1) == 1;
            indata.privatPensionForsakring = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000100, 1);
            indata.kommunalInkomstSkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000101, 1);
            indata.kyrkoavgift = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000102, 1);
            indata.begravningsavgift = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000103, 1);
            indata.begravningsSkatteSats = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000104, 1);
            indata.forsamlingsSkatteSats = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000105, 1);
            // uppdragsBeloppINVH is also used by the push, which subtracts it from active and
            // passive business income to fill 933010001 and 933010005.
            indata.uppdragsBeloppINVH = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000106, 1);
            indata.helEllerHalvFastighetSkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000107, 1);
            indata.nedsGenerellDelagare = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000176, 1);
            indata.nedsGenerellDelagareHB = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000177, 1);
            indata.nedsGenerellSjalvSumma = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000179, 1);
            indata.raknarGenerellNedsAuto = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000178, 1) == 1;
            indata.nedsStodomradeArbAvg = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000108, 1);
            indata.nedsStodomradeEgenavg = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000109, 1);
            // The interest dates are read as text and written back from these members after
            // Compute, so 910 keeps whatever strings indata holds after the run.
            indata.kiRantaBasRantaDatum = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(910000110, 1);
            indata.kiRantaBasRantaDatumAndrat = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(910000111, 1);
            indata.kiRantaBeslutsDatum = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(910000112, 1);
            indata.kiRantaBetalningDatum = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(910000113, 1);
            indata.utlandskNyckelperson = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000114, 1) == 1;
            indata.sjoIsSjoinkomst = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000115, 1) == 1;
            indata.sjoIsNarfart = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000116, 1) == 1;
            indata.sjoIsHelaAret = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000117, 1) == 1;
            indata.sjoAntaldagar = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000118, 1);
            indata.kiRantaKomplDatum2 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(910000185, 1);
            indata.saldoPaSkattekonto = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000119, 1);
            // After Compute both values are written back from indata. The push then copies
            // 910000120 to four 933 fields (933015004, 933020024, 933020080 and 933025002) and
            // 910000121 to two (933020002 and 933025003).
            indata.sjoSjoinkomstAvdrag = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000120, 1);
            indata.sjoSjoinkomstReduktion = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000121, 1);
            indata.underlagNyckelPerson = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000122, 1);
            indata.inkomstAnstallning = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000123, 1);
            indata.avgarAnstallning = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000124, 1);
            indata.kod120 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000169, 1);
            indata.underlagPensionAnstallning = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000125, 1);
            indata.inkomstAnnatForvarv = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000126, 1);
            indata.avgarAnnatForvarv = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000127, 1);
            indata.underlagPensionAnnatForvarv = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000128, 1);
            indata.underlagFastighetsSkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000132, 1);
            indata.antalVardeEnheterFastighetsAvgift = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000133, 1);
            indata.specInkomstTjanst = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000135, 1);
            indata.specToFArbete = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000136, 1);
            indata.specTjansteresor = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000137, 1);
            indata.specTillfalligtArbete = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000138, 1);
            indata.specOvrigaUtgifter = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000139, 1);
            indata.statligSkatt20Underlag = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000143, 1);
            indata.statligSkatt20Skatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000144, 1);
            indata.statligSkatt25Underlag = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000145, 1);
            indata.statligSkatt25Skatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000146, 1);
            // The (long) cast truncates toward zero, so a stored 52500.9 becomes 52500 and −10.7
            // becomes −10. Only the break points and BASBELOPP are cast; the percents and weights
            // below stay double.
            indata.BRYTPUNKT_TAX_AR_MINUS_4 = (long)WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010001, 1);
            indata.BRYTPUNKT_TAX_AR_MINUS_3 = (long)WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010002, 1);
            indata.BRYTPUNKT_TAX_AR_MINUS_2 = (long)WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010003, 1);
            indata.BRYTPUNKT_TAX_AR_MINUS_1 = (long)WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010004, 1);
            indata.BASBELOPP = (long)WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010005, 1);
            indata.BRYTPUNKT = (long)WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010007, 1);
            indata.BRYTPUNKT_HIGH = (long)WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010008, 1);
            indata.INKOMST_PROCENT = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010009, 1);
            indata.INKOMST_PROCENT_HIGH = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010010, 1);
            indata.BASBELOPP_VIKT = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010013, 1);
            indata.GRUNDAVDRAG_BAS_VIKT = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010014, 1);
            indata.GRUNDAVDRAG_PENSIONARS_VIKT = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010015, 1);
            indata.KOD_11_13_VIKT = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010016, 1);
            indata.KOD_21_23_VIKT = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010017, 1);
            indata.HUNDRA_AVRUNDNING = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010018, 1);
            indata.STATSLANERANTA = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010019, 1);
            indata.KAPSKATT = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010020, 1);
            indata.FORMOGENHETS_PROCENT = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010021, 1);
            indata.EXPANSIONSMEDEL_PROCENT = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010022, 1);
            indata.PENSIONARSAR = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(910010023, 1);
            indata.PENSIONSAVGIFT = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010024, 1);
            indata.SJUK_TRE_KARENSDAGAR = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010025, 1);
            indata.SJUK_TRETTIO_KARENSDAGAR = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010026, 1);
            indata.LONESKATTS_PROCENT = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010027, 1);
            indata.LOWER_LONESKATTS_PROCENT = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010028, 1);
            indata.MAX_SJUKFORSAKRINGS_PROCENT = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010029, 1);
            // On the pull path these upper-case percents hold the values pulled from the even
            // 933020xxx fields, not the constants written at the top of this call.
            indata.ARBETSSKADE_PROCENT = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010031, 1);
            indata.LONEAVGIFT_PROCENT = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010032, 1);
            indata.ARBETSMARKNADSAVGIFT_PROCENT = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010033, 1);
            indata.EFTERLEVANDE_PROCENT = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010034, 1);
            indata.ALDER_PROCENT = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010035, 1);
            indata.FORALDRAFORSAKRING_PROCENT = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010036, 1);
            // Because these lower-case percents are written back from the same members after
            // Compute, an edit to one of them on 910 stays in effect across runs instead of being
            // reset from the table.
            indata.sjukforsakringsProcent_NY = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010048, 1);
            indata.arbetsSkadeProcent = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010040, 1);
            indata.arbetsmarknadsAvgiftsProcent = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010041, 1);
            indata.loneAvgiftsProcent = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010042, 1);
            indata.efterlevandeProcent = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010044, 1);
            indata.aldersProcent = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010045, 1);
            indata.foraldraForsakringsProcent = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010046, 1);
            indata.MAX_SJUKFORSAKRINGS_PROCENT_NY = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010094, 1);
            indata.SJUKFORSAKRINGS_PROCENT_NY = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010095, 1);
            indata.SJUK_FJORTON_KARENSDAGAR = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010096, 1);
            indata.SJUK_TRETTIO_KARENSDAGAR_NY = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010097, 1);
            indata.SJUK_SEXTIO_KARENSDAGAR = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010098, 1);
            indata.SJUK_NITTIO_KARENSDAGAR = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010099, 1);
            // Each group uses six consecutive field numbers and reads five of them, skipping the
            // second. The sambo group uses 910010052–910010057, group 1 uses 910010058–910010063,
            // and so on up to group 6 at 910010088–910010093. This method writes none of these
            // fields.
            indata.samboKommunalSkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010052, 1);
            indata.samboStatligInkomstSkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010054, 1);
            indata.samboStatligSkattKap = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010055, 1);
            indata.samboSkattepliktigInkomst = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010056, 1);
            indata.samboInkomstKap = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010057, 1);
            indata.kommunalSkatt1 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010058, 1);
            indata.statligInkomstSkatt1 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010060, 1);
            indata.statligSkattKap1 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010061, 1);
            indata.skattepliktigInkomst1 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010062, 1);
            indata.inkomstKap1 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010063, 1);
            indata.kommunalSkatt2 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010064, 1);
            indata.statligInkomstSkatt2 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010066, 1);
            indata.statligSkattKap2 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010067, 1);
            indata.skattepliktigInkomst2 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010068, 1);
            indata.inkomstKap2 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010069, 1);
            indata.kommunalSkatt3 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010070, 1);
            indata.statligInkomstSkatt3 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010072, 1);
            indata.statligSkattKap3 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010073, 1);
            indata.skattepliktigInkomst3 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010074, 1);
            indata.inkomstKap3 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010075, 1);
            indata.kommunalSkatt4 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010076, 1);
            indata.statligInkomstSkatt4 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010078, 1);
            indata.statligSkattKap4 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010079, 1);
            indata.skattepliktigInkomst4 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010080, 1);
            indata.inkomstKap4 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010081, 1);
            indata.kommunalSkatt5 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010082, 1);
            indata.statligInkomstSkatt5 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010084, 1);
            indata.statligSkattKap5 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010085, 1);
            indata.skattepliktigInkomst5 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010086, 1);
            indata.inkomstKap5 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010087, 1);
            indata.kommunalSkatt6 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010088, 1);
            indata.statligInkomstSkatt6 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010090, 1);
            indata.statligSkattKap6 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010091, 1);
            indata.skattepliktigInkomst6 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010092, 1);
            indata.inkomstKap6 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010093, 1);

            // The interest and late-fee amounts are parsed from the text boxes, replacing the 910
            // values read above. The boxes were last filled from 910000070 and 910000062, and
            // those fields are written back from these members after Compute, so the numbers
            // round-trip through the window.
            indata.kiRanta = CoreCommonTypes.FormatString.StringToDouble(FysikerNY_Ranta.Text);
            indata.forseningsAvgift = CoreCommonTypes.FormatString.StringToDouble(FysikerNY_Forseningsavgift.Text);
            // IsChecked is a nullable bool, and comparing it with true makes an indeterminate
            // state count as false. The radio buttons were set from 910000079 only if 933 was
            // created in this call; otherwise they show what the previous run left.
            indata.manuelTransfer = FysikerNY_Manuellt.IsChecked == true;
            // PositivRanta and NegativRanta come from 910000154 and 910000155, fields no pull
            // block writes. The push copies the same two fields to 933030021 and 933030022.
            indata.NegativRanta = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000155, 1);
            indata.PositivRanta = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000154, 1);
            // reduktionGava is the input from 910010109. The computed value goes to 910010110
            // after Compute, and the push sends both to 933.
            indata.reduktionGava = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010109, 1);

            // Choice 4 first runs Compute with the income raised by 1000, then runs the normal
            // Compute below. When MarginalskattBeraknaTjanst reads as true, the 1000 goes to
            // service income (inkomstTjanst); otherwise it goes to active business income
            // (aktivNVH). In both cases the same 1000 is also added to inkomstAnstallning and
            // avgarAnstallning. Afterwards all three fields are lowered by the same amount, so
            // indata is back to its read values for the second Compute. The write-back to form 910
            // reads utdata only after that second, plain Compute. So output from the raised run
            // survives only where the plain Compute leaves utdata as it was.
            if (aChoice == 4)
            {
                if (CoreCommonTypes.FormatString.DoubleToBool(indata.MarginalskattBeraknaTjanst))
                {
                    // When inkomstTjanst is 0 or below, no raised run happens, and choice 4 ends
                    // up with just the plain Compute. For example, 250000 is lifted to 251000 for
                    // the first Compute and set back to 250000 straight after.
                    if (indata.inkomstTjanst > 0)
                    {
                        indata.inkomstTjanst += 1000;
                        indata.inkomstAnstallning += 1000;
                        indata.avgarAnstallning += 1000;
                        // This Compute receives 4 and writes into the same utdata that the plain
                        // run below fills again.
                        beräkning.Compute(aChoice);
                        indata.inkomstTjanst -= 1000;
                        indata.inkomstAnstallning -= 1000;
                        indata.avgarAnstallning -= 1000;
                    }
                }
                else if (indata.aktivNVH > 0)
                {
                    // This branch mirrors the one above. It runs when MarginalskattBeraknaTjanst
                    // reads as false and aktivNVH is positive, and does nothing for 0 or a loss.
                    indata.aktivNVH += 1000;
                    indata.inkomstAnstallning += 1000;
                    indata.avgarAnstallning += 1000;
                    beräkning.Compute(aChoice);
                    indata.aktivNVH -= 1000;
                    indata.inkomstAnstallning -= 1000;
                    indata.avgarAnstallning -= 1000;
                }
            }

            // Only choice 1 passes its value on. Choices 2 and 4, and every other value, call the
            // parameterless Compute.
            if (aChoice == 1)
                beräkning.Compute(aChoice);
            else
                beräkning.Compute();

            // Results are stored on form 910 before the display and the push to 933, because both
            // read them back from 910 rather than from utdata.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010110, utdata.reduktionGava, 1);
            // SumKapital goes to 910010108, and the push copies it on to 933030100.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010108, utdata.SumKapital, 1);
            // InkomstKap in 910005001 feeds three 933 fields in the push: 933030023 as is,
            // 933020022 through AbsNegValue, and the 4 % amount in 933035002.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005001, utdata.InkomstKap, 1);
            // SkattepliktigInkomst in 910005002 supplies the other 4 % amount, 933035001. For
            // example, 400000 gives 16000 before rounding.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005002, utdata.SkattepliktigInkomst, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005003, utdata.TaxeradInkomst, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005004, utdata.TaxeradForvarvsInkomst, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005005, utdata.UnderlagGd, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005006, utdata.GrundAvdragsTak, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005007, utdata.StatligSkattKap, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005008, utdata.statligInkomstSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005009, utdata.KommunalSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005010, utdata.FastighetsSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005011, utdata.avkastningsSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005013, utdata.expansionsmedelsSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005014, utdata.allmanSjukforsakringsavgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005015, utdata.pensionsAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005017, utdata.summaSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005018, utdata.slutligSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005019, utdata.preliminarSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005020, utdata.overskottEllerKvarSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005021, utdata.overskottsRantaEllerKvarSkatteAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005022, utdata.attBetalaEllerAttAterfa, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005023, utdata.summaFyllnadsinbetalningar, 1);
            // Booleans from utdata are stored as 1 or 0. The labels further down read 910005024
            // and 910005026 back through DoubleToBool to choose their text.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005024, utdata.kvarSkatt ? 1 : 0, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005025, utdata.kvarSkattAvgift ? 1 : 0, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005026, utdata.attBetala ? 1 : 0, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005027, utdata.sparrBelopp, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005028, utdata.avdragNyckelperson, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005029, utdata.slutligKommskatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005036, utdata.sjukforsakringsAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005037, utdata.arbetsSkadeAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005038, utdata.arbetsmarknadsAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005039, utdata.loneAvgift, 1);
            // egenAvgifter in 910005040 is pushed to two 933 fields, 933010012 and 933005017.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005040, utdata.egenAvgifter, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005041, utdata.loneSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005138, utdata.sarskildLoneSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005042, utdata.efterlevandeAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005043, utdata.aldersAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005044, utdata.foraldraForsakringsAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005045, utdata.egenAvgiftsProcentAndrat ? 1 : 0, 1);
            // The current percents 910005046 and 910005048–910005053, and the amounts
            // 910005054–910005060, are what the push sends to the 933005003–933005029 range,
            // replacing that range's seeded table percents.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005046, utdata.currentSjukforsakringsProcent_NY, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005048, utdata.currentArbetsSkadeProcent, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005049, utdata.currentLoneAvgiftsProcent, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005050, utdata.currentArbetsmarknadsAvgiftsProcent, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005051, utdata.currentEfterlevandeAvgiftProcent, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005052, utdata.currentAldersAvgiftProcent, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005053, utdata.currentForaldraForsakringsAvgiftProcent, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005054, utdata.currentSjukforsakringsAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005055, utdata.currentArbetsSkadeAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005056, utdata.currentArbetsmarknadsAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005057, utdata.currentLoneAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005058, utdata.currentEfterlevandeAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005059, utdata.currentAldersAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005060, utdata.currentForaldraForsakringsAvgift, 1);
            // The reduction amounts go to the 933020022–933020043 range in the push. For example,
            // takReduktion goes to 933020031 and maxReduktion to 933020030.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005061, utdata.takReduktion, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005062, utdata.maxReduktion, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005063, utdata.skatteReduktion, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005064, utdata.kvatAttUtnytja, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005065, utdata.reduktionKapital, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005066, utdata.reduktionRiskKapital, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005068, utdata.reduktionFastighetsSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005069, utdata.reduktionJobbSkatteAvdrag, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005070, utdata.reduktionPensionsAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005072, utdata.grundAvdrag, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005073, utdata.sarskiltAvdrag, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005074, utdata.nedsattPension, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005075, utdata.reduktionROTRUT, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005076, utdata.vanligtGrundAvdragAnvands ? 1 : 0, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005077, utdata.totalInkomstAttFordela, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005078, utdata.antalFordelningsAr, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005079, utdata.viktadInkomstAttFordela, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005080, utdata.beSkattningsbarInkomstEjAttFordela, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005081, utdata.genomsnittligInkomst, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005082, utdata.skattPaInkomstUtanAckInk, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005083, utdata.skattPerArPaAckInk, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005084, utdata.skattPaAckInk, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005085, utdata.skatteMinskningMedAckInk, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005086, utdata.sSkattMedAckInk, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005087, utdata.totalStatligSkattPaInkomst, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005088, utdata.ackInkAnvands ? 1 : 0, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005090, utdata.statligSkattForeNedS, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005091, utdata.kapSkattForeNedS, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005092, utdata.summaSkattForeNedS, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005096, utdata.summaMaxNedS, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005100, utdata.summaFaktiskNedS, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005102, utdata.statligSkattEfterNedS, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005103, utdata.kapSkattEfterNedS, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005104, utdata.summaSkattEfterNedS, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005105, utdata.miskningSkattBegrRegel, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005106, utdata.begransningsRegelnAnvands ? 1 : 0, 1);
            // The foreign tax results 910005107–910005112 are pushed to whichever 933025xxx set
            // typeOfdebitering selects.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005107, utdata.utlStFastSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005108, utdata.utlStInkSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005109, utdata.utlStKomSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005110, utdata.utlStKapSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005111, utdata.utlSparrBelopp, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005112, utdata.utlExempSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005113, utdata.utlSkattAnvands ? 1 : 0, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005114, utdata.kiRantaIsIntakt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005115, utdata.utlAvrakning, 1);
            // summaTaxUnderlag goes to 910005117. pensionsAvgiftAnstallning and
            // pensionsAvgiftAnnatForvarv go to 910005118 and 910005119, which the push copies to
            // 933000005 and 933000009.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005117, utdata.summaTaxUnderlag, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005118, utdata.pensionsAvgiftAnstallning, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005119, utdata.pensionsAvgiftAnnatForvarv, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005121, utdata.underlagFastighetReduktion, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005123, utdata.marginalSkattSlutligSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005124, utdata.marginalSkattKommunalSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005125, utdata.marginalSkattStatligSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005126, utdata.marginalSkattEgenavgLoneskatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005127, utdata.marginalSkattPensionsavgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005128, utdata.marginalSkattSkatteReduktion, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005129, utdata.nedsGenerell, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005130, utdata.nedsGenerellSumma, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005131, utdata.nedsattningStodomrade, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005132, utdata.totalEgenAvgProcent, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005133, utdata.totalEgenAvgKronor, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005135, utdata.summaStodomrade, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005136, utdata.totalNedsEgenAvg, 1);
            // The fee amounts after nedsättning go to 910005140–910005146 and from there to
            // 933005060–933005066.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005140, utdata.currentSjukforsakringsAvgiftEfterNeds, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005141, utdata.currentEfterlevandeAvgiftEfterNeds, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005142, utdata.currentAldersAvgiftEfterNeds, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005143, utdata.currentForaldraForsakringsAvgiftEfterNeds, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005144, utdata.currentArbetsSkadeAvgiftEfterNeds, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005145, utdata.currentLoneAvgiftEfterNeds, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005146, utdata.currentArbetsmarknadsAvgiftEfterNeds, 1);

            // The state tax is split into a 20 part and a remainder. 910000144 stores the smaller
            // of statligSkatt20Skatt and statligInkomstSkatt. When that stored value equals the
            // total, the remainder in 910000146 is 0; otherwise it is the total less the 20 part.
            // Example: a total of 30000 with an 18000 part gives 18000 and 12000, while a total of
            // 10000 with 18000 gives 10000 and 0.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000143, utdata.statligSkatt20Underlag, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000144, CoreCommonTypes.CTMath.MinValue(utdata.statligSkatt20Skatt, utdata.statligInkomstSkatt), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000145, utdata.statligSkatt25Underlag, 1);
            if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000144, 1) == utdata.statligInkomstSkatt)
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000146, 0.0d, 1);
            else
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000146, CoreCommonTypes.CTMath.PosValue(utdata.statligInkomstSkatt - utdata.statligSkatt20Skatt), 1);

            // These members are written back from indata after Compute, so 910, and then 933, hold
            // them as indata has them after the run. For choice 4 this means after the 1000 has
            // been taken off again.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000102, indata.kyrkoavgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000103, indata.begravningsavgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000101, indata.kommunalInkomstSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000018, indata.aktivNVH, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000019, indata.passivNVH, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000008, indata.kommunalSkatteSats, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000105, indata.forsamlingsSkatteSats, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000104, indata.begravningsSkatteSats, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000120, indata.sjoSjoinkomstAvdrag, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000121, indata.sjoSjoinkomstReduktion, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010048, indata.sjukforsakringsProcent_NY, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010044, indata.efterlevandeProcent, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010045, indata.aldersProcent, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010040, indata.arbetsSkadeProcent, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010046, indata.foraldraForsakringsProcent, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010042, indata.loneAvgiftsProcent, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910010041, indata.arbetsmarknadsAvgiftsProcent, 1);
            // annatForvarvsArbete, sjukpenningIAktivNVH and underlagNyckelPerson go back from
            // indata. underlagNyckelPerson in 910000122 is the base the push shows in 933015001
            // and 933020001 when 910000114 is nonzero.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000024, indata.annatForvarvsArbete, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000071, indata.sjukpenningIAktivNVH, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000122, indata.underlagNyckelPerson, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000112, indata.kiRantaBeslutsDatum, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000113, indata.kiRantaBetalningDatum, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000110, indata.kiRantaBasRantaDatum, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000111, indata.kiRantaBasRantaDatumAndrat, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000096, indata.kiRantaBasRanta, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000097, indata.kiRantaBasRantaAndrat, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000098, indata.kiRantaBeraknad, 1);
            // kiRanta and forseningsAvgift hold the numbers parsed from the text boxes, so this is
            // how a value typed in the window gets stored on 910.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000070, indata.kiRanta, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000062, indata.forseningsAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000185, indata.kiRantaKomplDatum2, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000125, indata.underlagPensionAnstallning, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000128, indata.underlagPensionAnnatForvarv, 1);
            // The preliminary tax inputs go back from indata. 910005033 and 910005035 are filled
            // from the utdata sums SumNRV_KL_KU and SumK10_RU_KU, so those two fields hold
            // computed totals after every run.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005030, indata.Fskatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005031, indata.SAskatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005032, indata.KU_KLskatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910000033, indata.preliminarFSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005033, utdata.SumNRV_KL_KU, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005034, indata.RUFR_KUskatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005035, utdata.SumK10_RU_KU, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(910005047, indata.ovrigPrelskatt, 1);

            // The window shows values read back from form 910, not straight from utdata, so the
            // text matches what is stored.
            FysikerNY_Kommunalskatt.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005009, 1));
            FysikerNY_Statlig_skatt.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005008, 1), true);
            FysikerNY_Kapital_skatt.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005007, 1));
            FysikerNY_Egenavgifter.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005040, 1), true);
            FysikerNY_Loneskatt.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005041, 1));
            FysikerNY_Expansionsfond.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005013, 1));
            FysikerNY_Fatstighetsavgift.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005010, 1));
            FysikerNY_Avkastningskatt.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005011, 1));
            FysikerNY_Pensionsavgift.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005015, 1));
            // Summed and final tax come from 910005017 and 910005018, and the reductions from
            // 910005063, all written from utdata above.
            FysikerNY_Summa_Skatter.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005017, 1), true);
            FysikerNY_Skattereduktioner.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005063, 1), true);
            FysikerNY_Slutlig_skatt.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005018, 1), true);
            // The preliminary tax shown is 910005019, written from utdata.preliminarSkatt above.
            FysikerNY_Skatteavdrag.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005019, 1));
            // 910000027 is read into tillgodofordRedHUS and not written by this method, so this
            // box shows the value as stored on 910.
            FysikerNY_Prelskattereduktion.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000027, 1));
            // Kompletteringsbetalning shows summaFyllnadsinbetalningar. The box below it shows the
            // late fee after that fee was written back from the value parsed out of the same box.
            FysikerNY_Kompletteringsbetalning.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005023, 1));
            FysikerNY_Forseningsavgift.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000062, 1));
            FysikerNY_Overskjutande_skatt.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005020, 1), true);
            // The interest box is filled with the absolute value of 910000070. On the next run, a
            // value parsed back from this box into kiRanta is therefore non-negative unless the
            // user types a sign.
            FysikerNY_Ranta.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(CoreCommonTypes.CTMath.AbsValue(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000070, 1)), true);
            FysikerNY_ATT_aterfa_betala.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005022, 1), true);
            // The label follows the kvarSkatt flag stored as 1 or 0. The next label follows
            // attBetala in the same way.
            FysikerNY_Overskjutande_kvarstaende_skattBlock.Text = CoreCommonTypes.FormatString.DoubleToBool(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005024, 1)) ? "Kvarskatt" : "Överskjutande skatt";
            FysikerNY_AttFa_AttBetalaBlock.Text = CoreCommonTypes.FormatString.DoubleToBool(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005026, 1)) ? "Att betala" : "Att återfå";

            // The comment box is cleared and refilled with a single paragraph holding the whole
            // text of 910010112.
            FysikerNY_Kommentarer.Document.Blocks.Clear();
            FysikerNY_Kommentarer.Document.Blocks.Add(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(910010112, 1))));

            // Checked only when 910005139 is exactly 1.
            FysikerNY_Visa_pa_utskrift.IsChecked = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005139, 1) == 1;
            // Both radio buttons are set from 910010111 on every run. A value other than 0 or 1
            // leaves both unchecked. This happens after manuelTransfer was taken from
            // FysikerNY_Manuellt, so a change made here only affects the next run.
            FysikerNY_Manuellt.IsChecked = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010111, 1) == 1;
            FysikerNY_Auto.IsChecked = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010111, 1) == 0;
            // The interest box is disabled when 933025112 is exactly 1. It is read before the push
            // at the end rewrites 933025112 from 910000099. With choices 1, 2 and 4 it can
            // therefore still hold the previous run's value.
            FysikerNY_Ranta.IsEnabled = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933025112, 1) != 1;

            // The stored bilaga text is compared with each item's content exactly, including case,
            // and the first match becomes the selection.
            string valdBilaga = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(910010037, 1);
            bool hittad = false;
            // Each item is cast to ComboBoxItem, so the combo box must hold only ComboBoxItem
            // objects. Any other item type makes the cast throw.
            for (int i = 0; i < FysikerNYChooseBilaga.Items.Count; i++)
            {
                if (valdBilaga == ((System.Windows.Controls.ComboBoxItem)FysikerNYChooseBilaga.Items[i]).Content.ToString())
                {
                    FysikerNYChooseBilaga.SelectedIndex = i;
                    hittad = true;
                    break;
                }
            }
            // When nothing matches, the first item is selected. With no items at all, the
            // selection is left as it is.
            if (!hittad && FysikerNYChooseBilaga.Items.Count > 0)
                FysikerNYChooseBilaga.SelectedIndex = 0;

            // From here, every run pushes 910 into 933, whatever aChoice was. 933 therefore ends
            // each call with the values this run stored or computed.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933015006, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000017, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933015009, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000018, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933015013, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000019, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933015014, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000020, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933015017, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000022, 1), 1);
            // 910005003 and 910005028 were written from TaxeradInkomst and avdragNyckelperson
            // after Compute, so 933015016 and 933015015 show this run's results.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933015016, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005003, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933015015, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005028, 1), 1);
            // 933015038 gets the months value, closing the loop with the pull that reads it back
            // into 910000009.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933015038, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000009, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933015040, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000010, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933015042, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000012, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933015045, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000100, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933015201, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000063, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933015202, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000114, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933015203, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000162, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025040, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000135, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025017, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000136, 1), 1);
            // 933025041 is the amount above 10000. For example, 14000 gives 4000, and 8000 gives 0
            // because of the floor.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025041, CoreCommonTypes.CTMath.MaxValue(0, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000136, 1) - 10000), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025042, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000137, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025043, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000138, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025018, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000139, 1), 1);
            // 933025044 is the amount above 5000. For example, 7500 gives 2500, and 3000 gives 0.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025044, CoreCommonTypes.CTMath.MaxValue(0, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000139, 1) - 5000), 1);
            // 933025045 repeats service income, the same value written to 933015006.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025045, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000017, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025301, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010101, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025302, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000169, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025303, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010102, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025304, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010103, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025305, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010104, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025306, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010105, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025307, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010106, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025308, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010107, 1), 1);
            // 933030024–933030028 copy inputs that no pull block writes, so these 933 fields
            // always show the values stored on 910.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933030028, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005151, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933030024, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000148, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933030025, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000149, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933030026, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000156, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933030027, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000172, 1), 1);
            // 933030005 scales 910000172 by 22/30. The multiplication comes first, so 3000 gives
            // 66000 / 30 = 2200.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933030005, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000172, 1) * 22 / 30, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933030006, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000173, 1), 1);
            // Each amount from 910000173–910000175 and 910000157 is entered once as is and once
            // scaled, by 0.9, 0.7, 0.5 or 0.63. For example, 1000 gives 910, 700, 500 or 630.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933030007, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000173, 1) * 0.9, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933030008, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000150, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933030009, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000151, 1), 1);
            // 933030010 is 910000151 less 1000, floored at 0. For example, 2500 gives 1500, and
            // 800 gives 0.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933030010, CoreCommonTypes.CTMath.MaxValue(0, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000151, 1) - 1000), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933030011, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000157, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933030012, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000157, 1) * 0.7, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933030013, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000174, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933030014, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000174, 1) * 0.5, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933030015, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000175, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933030016, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000175, 1) * 0.63, 1);
            // 910000152 and 910000153 are copied here, and their difference then drives 933030019
            // and 933030020 below.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933030017, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000152, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933030018, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000153, 1), 1);

            // A positive difference is entered as is. Zero or a negative difference is scaled by
            // 0.7. Example: 1000 gives 1000, −1000 gives −700, and 0 stays 0. 933030019 always
            // holds the unscaled difference.
            double differens = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000152, 1) - WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000153, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933030019, differens, 1);
            if (differens > 0)
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933030020, differens, 1);
            else
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933030020, differens * 0.7, 1);

            // PositivRanta and NegativRanta go to 933 from the same fields indata read them from.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933030021, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000154, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933030022, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000155, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933030023, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005001, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933030100, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010108, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933030029, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000190, 1), 1);
            // 933035001 and 933035002 are 4 % of taxable income and of capital income, each passed
            // through RoundDown. 933035003 adds the two stored results. Example: 400000 and 50000
            // give 16000 and 2000, which sum to 18000.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933035001, CoreCommonTypes.CTMath.RoundDown(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005002, 1) * 0.04), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933035002, CoreCommonTypes.CTMath.PosValue(CoreCommonTypes.CTMath.RoundDown(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005001, 1) * 0.04)), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933035003, CoreCommonTypes.CTMath.PosValue(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933035001, 1) + WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933035002, 1)), 1);

            // The factor is cut by RoundDecimalsDown before it multiplies 2800, so the floor
            // amount in 933035004 depends on the decimal count passed here. 933035005 takes the
            // larger of the 4 % sum and this floor.
            double uppraknFaktor = CoreCommonTypes.CTMath.RoundDecimalsDown(4, (double)WinSkattConstants.Constants.BASBELOPP_THIS_YEAR / WinSkattConstants.Constants.GRUND_PBB_2008);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933035004, CoreCommonTypes.CTMath.RoundDown(WinSkattConstants.Constants.GRUNDSPARRBELOPPFASTIGHETSAVGIFT * uppraknFaktor), 1);
            // 933035005 takes the larger of the 4 % sum and the floor amount, so a small income
            // still gets at least the floor.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933035005, CoreCommonTypes.CTMath.MaxValue(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933035003, 1), WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933035004, 1)), 1);

            // Caps the fee base. takBelopp is divided by 0.0075 and rounded, then multiplied by
            // the value-unit count in 910000133, and the smaller of that and
            // underlagFastighetsSkatt is stored. Example: a takBelopp of 6000 gives 800000, so two
            // units give a cap of 1600000, and an underlag of 1200000 is kept as 1200000. When the
            // underlag in 910000132 is 0, 0 is stored without using the cap.
            double avgiftFaktor = CoreCommonTypes.CTMath.RoundDecimalsDown(4, (double)WinSkattConstants.Constants.INKOMSTBASBELOPP_THIS_YEAR / WinSkattConstants.Constants.GRUND_IBB_2008);
            // takBelopp is the base fee scaled by the income base-amount factor and rounded down.
            double takBelopp = CoreCommonTypes.CTMath.RoundDown(avgiftFaktor * WinSkattConstants.Constants.GRUNDFASTIGHETSAVGIFT);
            // Dividing by the full-rate percent turns the fee into the property value that
            // produces it. Multiplied by the value-unit count, that value caps the base.
            double takVarde = CoreCommonTypes.CTMath.Round(takBelopp / WinSkattConstants.Constants.HEL_SMAHUS_FASTIGHETSAVGIFT_PROCENT);
            if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000132, 1) != 0)
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933035006, CoreCommonTypes.CTMath.MinValue(takVarde * WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000133, 1), WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000132, 1)), 1);
            else
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933035006, 0, 1);

            // Only exactly 1 in 910000107 takes the 0.0075 rate. Every other value, including 0
            // and 2, takes half of it, 0.00375. Example: a base of 1200000 gives 9000 or 4500.
            // 933035011 and 933035012 are written as a complementary pair, so exactly one of them
            // is 1.
            if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000107, 1) == 1)
            {
                // At full rate, flag 933035011 is set and the fee is
                // HEL_SMAHUS_FASTIGHETSAVGIFT_PROCENT of the capped base.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933035011, 1, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933035012, 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933035007, CoreCommonTypes.CTMath.RoundDown(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933035006, 1) * WinSkattConstants.Constants.HEL_SMAHUS_FASTIGHETSAVGIFT_PROCENT), 1);
            }
            else
            {
                // The half rate is used for every value of 910000107 other than 1.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933035011, 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933035012, 1, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933035007, CoreCommonTypes.CTMath.RoundDown(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933035006, 1) * WinSkattConstants.Constants.HALV_SMAHUS_FASTIGHETSAVGIFT_PROCENT), 1);
            }

            // 933035010 is the fee minus the 933035005 amount, floored at 0. For example, 9000 −
            // 3500 = 5500, while 3000 − 3500 gives 0.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933035008, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933035007, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933035009, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933035005, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933035010, CoreCommonTypes.CTMath.PosValue(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933035008, 1) - WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(933035009, 1)), 1);

            // When 910000114 is nonzero, the key-person base 910000122 is used instead of service
            // income 910000017. The same choice is made again for 933020001 further down.
            if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000114, 1) != 0)
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933015001, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000122, 1), 1);
            else
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933015001, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000017, 1), 1);
            // Passive plus active business income in one field. The same sum is written to
            // 933020018 further down.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933015002, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000019, 1) + WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000018, 1), 1);
            // The push now fills the 933015001–933015011 summary from 910, including the computed
            // values 910005004, 910005072, 910005002 and 910005009 written from utdata above.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933015003, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000020, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933015004, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000120, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933015005, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005004, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933015008, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005072, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933015010, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005002, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933015011, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005009, 1), 1);
            // The municipal, church and burial taxes come back to the fields they were pulled
            // from. 933025005 gets slutligKommskatt from 910005029.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025007, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000101, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025006, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000102, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025004, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000103, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025005, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005029, 1), 1);

            // This is the same test as for 933015001, repeated because 933020001 is a second copy
            // of the same base.
            if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000114, 1) != 0)
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020001, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000122, 1), 1);
            else
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020001, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000017, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020018, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000019, 1) + WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000018, 1), 1);
            // 933020019 repeats allmannaAvdrag. 933020020–933020027 repeat the sources of
            // 933015004–933015010, and 933020028 adds the state income tax from 910005008.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020019, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000020, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020024, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000120, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020020, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005004, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020027, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005072, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020025, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005002, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020028, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005008, 1), 1);
            // The state tax split written after Compute goes back to 933030001–933030004, where
            // the next pull reads it.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933030001, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000143, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933030002, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000144, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933030003, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000145, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933030004, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000146, 1), 1);
            // The karensdagar amounts are pushed back to the same 933 fields they are pulled from.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933035101, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000180, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933035102, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000181, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933035103, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000182, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933035104, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000183, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933035105, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000184, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933035100, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000168, 1), 1);
            // This is active business income less uppdragsBeloppINVH, passed through PosValue. For
            // example, 300000 − 50000 gives 250000.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010001, CoreCommonTypes.CTMath.PosValue(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000018, 1) - WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000106, 1)), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010003, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000028, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010004, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000024, 1), 1);
            // This is the same subtraction for passive business income, written to 933010005.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010005, CoreCommonTypes.CTMath.PosValue(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000019, 1) - WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000106, 1)), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010006, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000025, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010007, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000026, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010010, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000071, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010011, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000034, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010012, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005040, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010014, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000053, 1), 1);
            // The four flags go back unchanged, so after any run they equal 910000066, 910000067,
            // 910000068 and 910000031.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010117, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000066, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010118, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000067, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010119, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000068, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010120, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000031, 1), 1);
            // The even percent fields get the upper-case table percents as they stand on 910. On
            // the next pull they return to 910010031–910010036 and 910010095.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020004, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010034, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020006, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010035, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020008, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010036, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020010, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010031, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020012, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010032, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020014, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010033, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020016, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010095, 1), 1);
            // The odd fields get the sparad… percents back from 910000084–910000091, keeping the
            // same pairing the pull uses.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020005, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000086, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020007, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000087, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020009, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000088, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020011, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000089, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020013, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000091, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020015, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000090, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020017, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000084, 1), 1);
            // Each value here was written from utdata just above, so 933 shows this run's computed
            // fee percents and amounts.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933005029, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005046, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933005004, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005051, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933005006, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005052, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933005008, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005053, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933005010, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005048, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933005012, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005049, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933005014, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005050, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933005003, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005054, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933005005, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005058, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933005007, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005059, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933005009, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005060, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933005011, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005055, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933005013, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005057, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933005015, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005056, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933005017, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005040, 1), 1);
            // A mix of computed values (910005129–910005133) and reduction inputs stored on 910.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933005018, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005131, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933005022, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005132, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933005023, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005133, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933005024, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000176, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933005025, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000177, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933005026, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005129, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933005027, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005130, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933005028, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000179, 1), 1);
            // Written as a complementary pair from 910000178: 0 gives 0 and 1, and any other value
            // gives 1 and 0.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933005201, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000178, 1) == 0 ? 0 : 1, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933005202, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000178, 1) == 0 ? 1 : 0, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933005040, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000108, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933005041, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000109, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933005042, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005135, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933005050, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005136, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933005060, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005140, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933005061, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005141, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933005062, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005142, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933005063, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005143, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933005064, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005144, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933005065, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005145, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933005066, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005146, 1), 1);
            // The expansion fund and property inputs are pushed back to exactly the 933 fields the
            // pull reads them from.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010022, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000074, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010023, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000061, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933015022, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000075, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010018, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000051, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010002, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000052, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010030, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000054, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010019, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000055, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010020, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000056, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010028, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000072, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010029, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000073, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010009, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000082, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010008, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000171, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010031, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000170, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933000025, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000060, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933000026, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000095, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933000022, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000046, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933000023, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000047, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933000024, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000048, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933000030, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000037, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933000031, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000038, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933000032, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000039, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933000036, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000040, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933000037, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000041, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933000038, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000042, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933000039, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000043, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933000040, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000044, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933000041, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000045, 1), 1);
            // The employment amounts round-trip with 933000002–933000004 and 933000006–933000008.
            // 933000005 and 933000009 receive computed pension fees from 910005118 and 910005119.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933000002, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000123, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933000003, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000124, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933000004, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000125, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933000005, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005118, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933000006, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000126, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933000007, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000127, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933000008, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000128, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933000009, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005119, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933000010, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005015, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933000011, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000141, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933000013, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000169, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020002, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000121, 1), 1);
            // 933020022 shows InkomstKap through AbsNegValue, unlike 933030023, which shows it
            // unchanged.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020022, CoreCommonTypes.CTMath.AbsNegValue(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005001, 1)), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020026, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005065, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020030, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005062, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020031, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005061, 1), 1);
            // 933020032 shows kvatAttUtnytja from 910005064, a value written from utdata above.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020032, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005064, 1), 1);
            // 933020033 adds the two pension bases. For example, 20000 and 5000 give 25000.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020033, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000125, 1) + WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000128, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020034, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005070, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020042, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005068, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020043, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005121, 1), 1);
            // The value-unit count goes to 933020003. The next pull finds it nonzero and restores
            // it to 910000133, unless the user cleared it on 933.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020003, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000133, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020048, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000158, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020049, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005069, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020055, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000159, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020054, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005075, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020080, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000120, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020081, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010109, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933020082, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910010110, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010026, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000057, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010025, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000058, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933010024, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000119, 1), 1);
            // Both interest flags receive the same 910000099 value here. The pull reads back only
            // 933025112.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025111, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000099, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025112, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000099, 1), 1);
            // Interest dates are copied as text and rates as numbers. This is the mirror of the
            // pull of 910000096–910000113.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025010, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(910000110, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025015, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000096, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025011, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(910000111, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025016, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000097, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025012, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(910000112, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025013, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(910000113, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025014, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000098, 1), 1);

            if (typeOfdebitering == DebiteringsForteckning.DebiteringNextYear)
            {
                // For DebiteringNextYear, the foreign income inputs go back to the set they were
                // pulled from, and the computed foreign taxes fill 933025125–933025130.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025122, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000077, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025123, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000078, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025124, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000080, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025131, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000147, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025125, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005107, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025126, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005108, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025127, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005109, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025128, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005111, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025129, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005112, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025130, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005110, 1), 1);
                // Stores the inverse of 910000081: a stored 0 becomes 1 here. The pull block
                // inverts it back, so the pair round-trips. 933025101 in the other branch follows
                // the same rule.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025401, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000081, 1) == 0 ? 1 : 0, 1);
                // The manual foreign amounts return to 933030201–933030203 for this debiting type.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933030201, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000163, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933030202, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000164, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933030203, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000165, 1), 1);
            }
            else
            {
                // The other debiting types get the same mapping on 933025022–933025031 and
                // 933030101–933030103.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025022, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000077, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025023, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000078, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025024, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000080, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025031, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000147, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025025, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005107, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025026, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005108, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025027, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005109, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025028, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005111, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025029, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005112, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025030, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005110, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025101, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000081, 1) == 0 ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933030101, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000163, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933030102, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000164, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933030103, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000165, 1), 1);
            }

            // 933025202 and 933025203 are written as a complementary pair from the sjoIsNarfart
            // field. The pull reads back only 933025202.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025201, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000115, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025202, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000116, 1) == 0 ? 0 : 1, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025203, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000116, 1) == 0 ? 1 : 0, 1);
            // 933025204 and 933025001 take the whole-year flag and the day count as they are, and
            // the pull reads both back unchanged.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025204, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000117, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025001, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000118, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025002, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000120, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933025003, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000121, 1), 1);

            // Preliminary tax amounts go to 933 only when typeOfdebitering is not
            // DebiteringThisYear, matching the condition in the pull block so the two sides stay
            // paired.
            if (typeOfdebitering != DebiteringsForteckning.DebiteringNextYear)
            {
                // 933015020–933015034 get the preliminary taxes. 933015030 and 933015032 take the
                // computed sums, and 933015034 takes utdata.preliminarSkatt as stored above.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933015020, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000032, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933015021, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000033, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933015024, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910000069, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933015027, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005030, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933015028, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005031, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933015029, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005032, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933015030, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005033, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933015031, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005034, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933015032, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005035, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933015033, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005047, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(933015034, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(910005019, 1));
            }

            // The stored bilaga text is split on '-', and codeAndMultNo[1], when present, is parsed as
            // the instance number. For example, "X-3" gives 3 and "A-2-5" gives 2. Without any
            // '-', or when the second part is not a whole number, the number is 1.
            string[] codeAndMultNo = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(910010037, 1).Split('-');

            long bilagaMultNo = 1;
            
            // long.TryParse writes 0 into bilagaMultNo when it fails, which is why 1 is assigned
            // again. It accepts surrounding spaces and a sign, so "X- 3" gives 3, while "X--3"
            // splits into an empty second part and gives 1.
            if (codeAndMultNo.Length > 1 && !long.TryParse(codeAndMultNo[1], out bilagaMultNo))
                bilagaMultNo = 1;

            // The active form is reprocessed only if it is form 840, its MultNo equals bilagaMultNo,
            // and the first part of the bilaga text does not contain "INK1". The null test comes
            // first, and && stops evaluation there, so FormNo and MultNo are never read on a null
            // ActiveForm.
            if (WinSkattMainClass.WinSkattMain.Instance.ActiveForm != null && WinSkattMainClass.WinSkattMain.Instance.ActiveForm.FormNo == 840
                && bilagaMultNo == WinSkattMainClass.WinSkattMain.Instance.ActiveForm.MultNo && !codeAndMultNo[0].Contains("INK1"))
            {
                // PreProcessForm runs before UpdateCtrls, so the controls are refreshed from the
                // state the preprocessing leaves.
                WinSkattMainClass.WinSkattMain.Instance.ActiveForm.PreProcessForm();
                WinSkattMainClass.WinSkattMain.Instance.ActiveForm.UpdateCtrls();
            }
            // These two run on every call, whether or not form 840 was reprocessed, after all
            // writes to 910 and 933 are done.
            UpdateActive4314();
            UpdateActive4318();
        }
    }
}
