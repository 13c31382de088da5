/*
 * Runs one tax summary pass for the Fysiker view. Values in the shared form store are read into a
 * Fysiker_Indata, a Fysiker calculation fills a Fysiker_Utdata, and the results are written back
 * to the store and shown in the window's controls. Two forms are involved, created with
 * CreateForm(900, 1) and CreateForm(931, 1). Each is seeded once, on the first call that finds it
 * missing. For an aChoice other than 1, 2 or 4, the 931 values are copied into the 900 fields
 * before anything is read. After the calculation, the 900 fields are copied out to the 931 form
 * again, so the two forms make a round trip from one call to the next.
 */
namespace SkatteberakningMain
{
    /// <summary>
    /// Interaction logic for Skatteberakning.xaml
    /// </summary>
    public partial class Skatteberakning
    {

        /// <summary>
        /// Each call builds new input and output objects, so nothing computed carries over between
        /// calls except through form fields and controls. aChoice picks the route. Values 1 and 2
        /// refresh the 931 option flags from the 900 fields and skip the 931-to-900 copy. Value 4
        /// also skips that copy and runs an extra pass with income raised by 1000. Any other value,
        /// such as 0 or 3, first pulls the 931 values into the 900 fields. Only aChoice 1 passes
        /// its value to Compute; every other value ends in the parameterless Compute(). Nothing is
        /// returned: every result lands in form fields and controls.
        /// </summary>
        private void FysikerSummering(long aChoice)
        {
            // A new Fysiker_Indata supplies the defaults used when the forms are first seeded, and
            // the constant fields written on every call below. Almost all of its members are then
            // overwritten from form fields before the calculation, so only the constant fields and
            // first-time seeds depend on what its constructor sets.
            Fysiker_Indata indata = new Fysiker_Indata();
            // utdata starts empty on each call. Only preliminarSkatt may be preset from a form
            // field before Compute, and only in the DebiteringThisYear case. Every other member
            // written out after Compute holds whatever Compute put there.
            Fysiker_Utdata utdata = new Fysiker_Utdata();

            // beräkning is built here, before indata is filled. The assignments to indata further
            // down, and the ±1000 adjustment around Compute(aChoice), only affect the result if
            // Fysiker reads this same indata object when Compute runs rather than values taken at
            // construction.
            Fysiker beräkning = new Fysiker(indata, utdata);

            // Seeding runs only when instance 1 of form 900 does not exist yet, so later values in
            // these fields are not replaced by defaults on later calls. Each seed writes a value
            // from the new indata, and booleans are stored as 1 or 0. Every write in this block
            // passes the trailing 1.
            if (!WinSkattMainClass.WinSkattMain.Instance.AnyForm.FormExist(900, 1))
            {
                WinSkattMainClass.WinSkattMain.Instance.CreateForm(900, 1);

                // These seven percentage fields, 900010040 to 900010048, are seeded from indata's
                // upper-case defaults. They are read back later into separate lower-case members
                // such as sjukforsakringsProcent_NY and written back from them after Compute. From
                // the second call on they keep their own values, independent of the defaults.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010048, indata.SJUKFORSAKRINGS_PROCENT_NY, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010040, indata.ARBETSSKADE_PROCENT, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010041, indata.ARBETSMARKNADSAVGIFT_PROCENT, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010042, indata.LONEAVGIFT_PROCENT, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010044, indata.EFTERLEVANDE_PROCENT, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010045, indata.ALDER_PROCENT, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010046, indata.FORALDRAFORSAKRING_PROCENT, 1);

                // Months, karensdagar_NY and stodOmradesProcent are stored as plain numbers. The
                // form 931 seeding turns 900000049 and 900000030 into one-hot flags, so only the
                // listed values (7, 14, 30, 60, 90, -1 and 1, or 0 and 10) map onto an option
                // there.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000009, indata.manaderISverige, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000049, indata.karensdagar_NY, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000030, indata.stodOmradesProcent, 1);
                // Flags are stored as exactly 1 or 0 because the readers below test them with ==
                // 1, == 0 or != 0. A stored 2 would read back as false in indata but as set on
                // form 931.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000066, indata.ingaEgenAvgifter ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000067, indata.helAldersPension ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000068, indata.fortidsPension ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000031, indata.avliditUnderAret ? 1 : 0, 1);
                // 900000081 is kept with the opposite sense on form 931. 931025101 and 931025401
                // are set to 1 when it is 0, and the reverse copy turns a 0 there back into a 1
                // here, so the flag survives the round trip unchanged.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000081, indata.utlMetodCredit ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000133, indata.antalVardeEnheterFastighetsAvgift, 1);
                // The three sjo flags go to form 931 in different shapes. 900000115 and 900000117
                // are copied as they are. 900000116 becomes the opposite pair 931025202 and
                // 931025203, of which only 931025202 is read back.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000115, indata.sjoIsSjoinkomst ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000116, indata.sjoIsNarfart ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000117, indata.sjoIsHelaAret ? 1 : 0, 1);
                // 900000178 is written again when form 931 is created, and both seedings can run
                // in the same call. It drives the opposite pair 931005201 and 931005202, and is
                // read into raknarGenerellNedsAuto with == 1.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000178, indata.raknarGenerellNedsAuto ? 1 : 0, 1);

                // The four statlig skatt fields seeded here are recomputed from utdata after every
                // Compute, so these defaults matter only until the first run finishes. They also
                // seed 931030001 to 931030004 when form 931 is created.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000143, indata.statligSkatt20Underlag, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000144, indata.statligSkatt20Skatt, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000145, indata.statligSkatt25Underlag, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000146, indata.statligSkatt25Skatt, 1);

                // 900000099 starts at 0, so kiRantaAutoCalculate reads as false. When form 931 is
                // seeded in the same call, 931025111 becomes 1 and 931025112 becomes 0, which also
                // leaves Fysiker_Ranta enabled.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000099, 0, 1);

                // These three members are text values: they are read back later with GetXField
                // rather than GetField. 900000112 and 900000113 are copied to form 931 the same
                // way.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000112, indata.kiRantaBeslutsDatum, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000113, indata.kiRantaBetalningDatum, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000185, indata.kiRantaKomplDatum2, 1);

                // 900010111 starts at 0, which makes Fysiker_Auto the checked option when the
                // option buttons are set from this field near the end of the method.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010111, 0, 1);

                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010006, 0, 1);

                // The recommendation is stored only when the bilaga combo box already has a
                // selection, using whatever GetRecommendedFromActiveForm returns. Otherwise
                // 900010037 keeps its earlier text. If that text matches no item, the combo box
                // later falls back to its first item.
                if (FysikerChooseBilaga.SelectedItem != null)
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010037, GetRecommendedFromActiveForm(), 1);
            }

            // Unlike the seeding block, these constant fields are overwritten from the new
            // Fysiker_Indata on every call, with the two-argument SetField. They are then read
            // straight back into the same indata members further down, so the form only passes the
            // constructor's value through. The exceptions are 900010031 to 900010036 and
            // 900010095, which the 931-to-900 branch can replace in between.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010001, indata.BRYTPUNKT_TAX_AR_MINUS_4);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010002, indata.BRYTPUNKT_TAX_AR_MINUS_3);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010003, indata.BRYTPUNKT_TAX_AR_MINUS_2);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010004, indata.BRYTPUNKT_TAX_AR_MINUS_1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010005, indata.BASBELOPP);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010007, indata.BRYTPUNKT);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010008, indata.BRYTPUNKT_HIGH);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010009, indata.INKOMST_PROCENT);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010010, indata.INKOMST_PROCENT_HIGH);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010013, indata.BASBELOPP_VIKT);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010014, indata.GRUNDAVDRAG_BAS_VIKT);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010015, indata.GRUNDAVDRAG_PENSIONARS_VIKT);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010016, indata.KOD_11_13_VIKT);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010017, indata.KOD_21_23_VIKT);
            // HUNDRA_AVRUNDNING through STATSLANERANTA and the other rates below are numeric
            // fields read back with GetField. PENSIONARSAR is the one member in this run that
            // comes back through GetXField as text.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010018, indata.HUNDRA_AVRUNDNING);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010019, indata.STATSLANERANTA);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010020, indata.KAPSKATT);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010021, indata.FORMOGENHETS_PROCENT);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010022, indata.EXPANSIONSMEDEL_PROCENT);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010023, indata.PENSIONARSAR);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010024, indata.PENSIONSAVGIFT);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010025, indata.SJUK_TRE_KARENSDAGAR);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010026, indata.SJUK_TRETTIO_KARENSDAGAR);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010027, indata.LONESKATTS_PROCENT);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010028, indata.LOWER_LONESKATTS_PROCENT);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010029, indata.MAX_SJUKFORSAKRINGS_PROCENT);
            // 900010031 to 900010036 are written from the defaults here. For an aChoice other than
            // 1, 2 or 4, the copy from form 931 further down replaces them before they are read
            // into indata, so the values on form 931 win for those calls.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010031, indata.ARBETSSKADE_PROCENT);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010032, indata.LONEAVGIFT_PROCENT);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010033, indata.ARBETSMARKNADSAVGIFT_PROCENT);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010034, indata.EFTERLEVANDE_PROCENT);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010035, indata.ALDER_PROCENT);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010036, indata.FORALDRAFORSAKRING_PROCENT);

            // 900010095 follows the same rule: the default written here can be replaced from
            // 931020016 before SJUKFORSAKRINGS_PROCENT_NY is read back. The other five in this
            // group have no 931 counterpart and always carry the constructor's value.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010094, indata.MAX_SJUKFORSAKRINGS_PROCENT_NY);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010095, indata.SJUKFORSAKRINGS_PROCENT_NY);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010096, indata.SJUK_FJORTON_KARENSDAGAR);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010097, indata.SJUK_TRETTIO_KARENSDAGAR_NY);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010098, indata.SJUK_SEXTIO_KARENSDAGAR);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010099, indata.SJUK_NITTIO_KARENSDAGAR);

            // Form 931 is created and seeded only on the first call that finds it missing. Its
            // seed values come from the 900 fields just written, not from indata directly, so this
            // block must stay after the 900 seeding and the constant writes above.
            if (!WinSkattMainClass.WinSkattMain.Instance.AnyForm.FormExist(931, 1))
            {
                WinSkattMainClass.WinSkattMain.Instance.CreateForm(931, 1);

                // 900000009 becomes 12 and 900000133 becomes 1 whenever form 931 is created, even
                // if form 900 already held other values. Both use the two-argument SetField,
                // without the trailing 1 that the surrounding calls pass.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000009, 12);

                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000133, 1);

                // raknarGenerellNedsAuto from the new indata is written again. On this first
                // form-931 pass the flag restarts from the default even when form 900 existed with
                // another value.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000178, indata.raknarGenerellNedsAuto ? 1 : 0, 1);

                // From here form 931 is filled from 900 fields, so it starts as a copy of what
                // form 900 holds after the writes above. 931015038 receives the 12 just stored in
                // 900000009.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931015202, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000114, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931015038, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000009, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020003, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000133, 1), 1);
                // 931025111 and 931025112 get opposite values: 900000099 of 0 gives 1 and 0, and
                // any other value gives 0 and 1. Only 931025112 is read back, as 900000099 set to
                // 0 or 1.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025111, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000099, 1) == 0 ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025112, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000099, 1) == 0 ? 0 : 1, 1);

                // The option buttons are set here from 900000079. Near the end of the method both
                // are set again from 900010111, so what stays on screen is the later choice.
                // Between the two, indata.manuelTransfer is taken from Fysiker_Manuellt, so on
                // this first pass it follows 900000079.
                if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000079, 1) == 0)
                {
                    Fysiker_Auto.IsChecked = true;
                    Fysiker_Manuellt.IsChecked = false;
                }
                else
                {
                    Fysiker_Auto.IsChecked = false;
                    Fysiker_Manuellt.IsChecked = true;
                }

                // stodOmradesProcent becomes two flags. A value of 0 gives 931010114 = 1, a value
                // of 10 gives 931010115 = 1, and any other value, such as 5, sets neither. The
                // reverse copy writes 0 or 10 back only when a flag is set, so with neither flag
                // 900000030 keeps its value.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010114, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000030, 1) == 0 ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010115, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000030, 1) == 10 ? 1 : 0, 1);

                // These four flags are copied straight across. Each has a matching reverse copy in
                // the 931-to-900 branch, from 931010117 to 931010120 back to 900000066, 900000067,
                // 900000068 and 900000031.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010117, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000066, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010118, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000067, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010119, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000068, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010120, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000031, 1), 1);

                // 931010121 is 1 only when 900000067, 900000068 and 900000031 are all 0; for
                // example 0, 0 and 1 gives 0. It is only derived and has no reverse copy, so
                // changing it on form 931 changes no 900 field.
                if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000067, 1) == 0 &&
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000068, 1) == 0 &&
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000031, 1) == 0)
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010121, 1, 1);
                else
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010121, 0, 1);

                // karensdagar_NY is spread over seven one-hot flags, one per accepted value. A
                // value of 30 sets only 931010124, -1 sets 931010127, and a value such as 45 sets
                // none. The reverse copy tests the flags in this same order, so if several were
                // set the last one, 931010128 (value 1), would decide.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010122, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000049, 1) == 7 ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010123, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000049, 1) == 14 ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010124, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000049, 1) == 30 ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010125, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000049, 1) == 60 ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010126, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000049, 1) == 90 ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010127, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000049, 1) == -1 ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010128, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000049, 1) == 1 ? 1 : 0, 1);

                // Each of the seven percentage fields goes into two 931 fields, an even number and
                // the next odd number. They start equal but diverge later. The even ones map back
                // to 900010031 to 900010036 and 900010095. The odd ones map to 900000084 to
                // 900000091, which indata reads as its sparad… members.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020004, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010034, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020006, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010035, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020008, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010036, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020010, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010031, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020012, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010032, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020014, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010033, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020016, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010095, 1), 1);
                // The odd fields are seeded here from the same sources as the even ones. Later
                // calls fill them from 900000084 and 900000086 to 900000091 instead, so they only
                // match the even fields until those are edited.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020005, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010034, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020007, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010035, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020011, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010031, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020009, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010036, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020013, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010032, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020015, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010033, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020017, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010095, 1), 1);

                // These five fields are seeded here from percentage fields. After each Compute
                // they are refilled from the current… results stored in 900005046 and 900005048 to
                // 900005051, so the seeded values do not last past the end of this call.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931005029, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010095, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931005004, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010034, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931005010, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010031, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931005012, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010032, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931005014, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010033, 1), 1);

                // Both fields invert 900000081. Which one is read back depends on
                // typeOfdebitering: 931025401 for DebiteringThisYear and 931025101 otherwise. The
                // read-back inverts again, so 900000081 = 1 gives 0 here and returns as 1.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025101, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000081, 1) == 0 ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025401, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000081, 1) == 0 ? 1 : 0, 1);

                // 931005201 and 931005202 are an opposite pair taken from 900000178, written with
                // the two-argument SetField. The reverse copy reads only 931005201 and turns any
                // nonzero value into 1.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931005201, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000178, 1) == 0 ? 0 : 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931005202, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000178, 1) == 0 ? 1 : 0);

                // 900000116 becomes the opposite pair 931025202 and 931025203, while 900000115 and
                // 900000117 are copied unchanged. Only 931025202 is read back for 900000116.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025201, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000115, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025202, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000116, 1) == 0 ? 0 : 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025203, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000116, 1) == 0 ? 1 : 0);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025204, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000117, 1));

                // The four statlig skatt fields are copied one to one. They are copied back one to
                // one for aChoice values outside 1, 2 and 4.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931030001, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000143, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931030002, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000144, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931030003, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000145, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931030004, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000146, 1));

                // These two values are read as text with GetXField, as in the reverse copy. Only
                // the two dates are seeded here. The other date fields reach form 931 in the copy
                // at the end of the method.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025012, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(900000112, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025013, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(900000113, 1));
            }

            // For aChoice 1 and 2, the flags derived from 900000031 and 900000049 are refreshed
            // even when form 931 already exists. A change made in those 900 fields therefore shows
            // on form 931 before the calculation. The 931-to-900 copy below is skipped for these
            // values.
            if (aChoice == 2 || aChoice == 1)
            {
                // This write uses the two-argument SetField, while the same write in the seeding
                // block passes the trailing 1.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010120, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000031, 1));

                // The same rule as at seeding: 931010121 is 1 only when 900000067, 900000068 and
                // 900000031 are all 0.
                if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000067, 1) == 0 &&
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000068, 1) == 0 &&
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000031, 1) == 0)
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010121, 1, 1);
                else
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010121, 0, 1);

                // This is the same one-hot mapping as at seeding. With 900000049 = 14, only
                // 931010123 ends as 1 and the other six are set to 0, so a flag left over from an
                // earlier value is cleared.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010122, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000049, 1) == 7 ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010123, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000049, 1) == 14 ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010124, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000049, 1) == 30 ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010125, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000049, 1) == 60 ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010126, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000049, 1) == 90 ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010127, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000049, 1) == -1 ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010128, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000049, 1) == 1 ? 1 : 0, 1);
            }

            // For any aChoice other than 1, 2 or 4, values on form 931 are copied into the 900
            // fields before indata is read, so the calculation sees them. This is the reverse of
            // the 900-to-931 copy at the end of the method. Each pair of field numbers here
            // matches a pair there.
            if (aChoice != 2 && aChoice != 1 && aChoice != 4)
            {
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000017, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931015006, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000018, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931015009, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000019, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931015013, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000020, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931015014, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000022, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931015017, 1));

                // 900005003 and 900005028 are result fields that are written from utdata after
                // Compute. Copying them here only matters until that write replaces them later in
                // the same call.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005003, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931015016, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005028, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931015015, 1));

                // 900000009 is read into indata.manaderISverige below, so a change in 931015038
                // reaches the calculation. 900000010, 900000012 and 900000100 likewise feed
                // ersattningarFranFAAB, erhallenPension and privatPensionForsakring.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000009, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931015038, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000010, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931015040, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000012, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931015042, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000100, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931015045, 1));
                // These three flags come back as stored and are read with == 1 into aldersPension,
                // utlandskNyckelperson and inflyttadJanuariBeskAr.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000063, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931015201, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000114, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931015202, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000162, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931015203, 1));

                // Eight fields go from 931025301 to 931025308 into 900010101 to 900010107 and
                // 900000169. Of these, only 900000169 is read into indata below, as kod120.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010101, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025301, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000169, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025302, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010102, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025303, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010103, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025304, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010104, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025305, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010105, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025306, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010106, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025307, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010107, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025308, 1));

                // The spec… fields 900000135 to 900000139 come back here and are read into
                // indata's spec… members below. On the way out, two of them also produce derived
                // amounts on form 931.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000136, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025017, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000137, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025042, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000138, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025043, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000139, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025018, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000135, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025040, 1));

                // 900000120, 900005004, 900005072 and 900005002 are written here and again in the
                // next block, from 931020024, 931020020, 931020027 and 931020025. The later write
                // is the one that stays. 900000120 is written a third time further down, from
                // 931025002.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000120, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931015004, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005004, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931015005, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005072, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931015008, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005002, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931015010, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005009, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931015011, 1));

                // The amounts in 900000101 to 900000103 come back here and are read into
                // kommunalInkomstSkatt, kyrkoavgift and begravningsavgift. After Compute they are
                // written back from indata. 900005029 is a result field that
                // utdata.slutligKommskatt replaces.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000101, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025007, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000102, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025006, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000103, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025004, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005029, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025005, 1));
            }

            // This block has the same condition as the one before and runs right after it. For
            // these aChoice values both copies happen, and any field written in both ends with
            // this block's value.
            if (aChoice != 2 && aChoice != 1 && aChoice != 4)
            {
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000120, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931020024, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005004, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931020020, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005072, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931020027, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005002, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931020025, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005008, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931020028, 1));

                // This is the reverse of the 931030001 to 931030004 copy, and these fields feed
                // indata's statligSkatt20/25 members. After Compute, 900000143 to 900000146 are
                // rewritten from utdata and the split rule below.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000143, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931030001, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000144, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931030002, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000145, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931030003, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000146, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931030004, 1));

                // The six karensdagar amount fields come back from 931035100 to 931035105. They
                // are read into karensdagar_1 to karensdagar_90 below.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000180, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931035101, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000181, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931035102, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000182, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931035103, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000183, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931035104, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000184, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931035105, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000168, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931035100, 1));

                // These input fields map back to the members read below. For example, 931010004
                // goes to 900000024 (annatForvarvsArbete) and 931010014 to 900000053
                // (underlagForetagsStod).
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000028, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931010003, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000024, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931010004, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000025, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931010006, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000026, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931010007, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000071, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931010010, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000034, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931010011, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000076, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931010013, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000053, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931010014, 1));

                // This is the reverse of the two stodOmrade flags: each set flag writes its fixed
                // value. If both are set, 10 wins because it is written second. If neither is set,
                // 900000030 is left as it was.
                if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931010114, 1) != 0.0d)
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000030, 0);
                if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931010115, 1) != 0.0d)
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000030, 10);

                // The four option flags are copied back as stored. indata later treats only an
                // exact 1 as true, so a 2 here would become false there.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000066, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931010117, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000067, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931010118, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000068, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931010119, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000031, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931010120, 1));

                // The seven karensdagar flags are tested in this order, and each set flag
                // overwrites 900000049, so the last set flag decides. With only 931010124 set the
                // result is 30. With none set, the earlier value remains.
                if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931010122, 1) != 0.0d)
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000049, 7);
                if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931010123, 1) != 0.0d)
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000049, 14);
                if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931010124, 1) != 0.0d)
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000049, 30);
                if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931010125, 1) != 0.0d)
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000049, 60);
                if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931010126, 1) != 0.0d)
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000049, 90);
                if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931010127, 1) != 0.0d)
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000049, -1);
                if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931010128, 1) != 0.0d)
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000049, 1);

                // The even 9310200xx fields return to 900010031 to 900010036 and 900010095. This
                // replaces the defaults written earlier in this call, so the upper-case percentage
                // members take the form 931 values.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010034, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931020004, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010035, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931020006, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010036, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931020008, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010031, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931020010, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010032, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931020012, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010033, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931020014, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010095, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931020016, 1));
                // The odd 9310200xx fields return to 900000084 and 900000086 to 900000091, which
                // indata reads as its sparad… percentages. 931020013 goes to 900000091 and
                // 931020015 to 900000090, the same pairing the forward copy uses.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000086, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931020005, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000087, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931020007, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000088, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931020009, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000089, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931020011, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000091, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931020013, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000090, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931020015, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000084, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931020017, 1));

                // These fields map 931005xxx back into 900005046 and 900005048 to 900005060. All
                // of them are result fields that utdata rewrites after Compute, so the copied
                // values last only until then.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005046, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931005029, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005051, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931005004, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005052, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931005006, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005053, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931005008, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005048, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931005010, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005049, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931005012, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005050, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931005014, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005054, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931005003, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005058, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931005005, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005059, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931005007, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005060, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931005009, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005055, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931005011, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005057, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931005013, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005056, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931005015, 1));

                // 900005129 to 900005133 are rewritten from utdata after Compute. 900000176,
                // 900000177 and 900000179 are read into indata's nedsGenerell… members, so those
                // three are inputs to the calculation.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005131, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931005018, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005132, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931005022, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005133, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931005023, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000176, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931005024, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000177, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931005025, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005129, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931005026, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005130, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931005027, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000179, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931005028, 1));

                // Any nonzero 931005201 becomes 1, so 900000178 stays 0 or 1 for the == 1 test
                // that sets raknarGenerellNedsAuto.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000178, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931005201, 1) == 0 ? 0 : 1);

                // 900000108 and 900000109 are inputs, read as nedsStodomradeArbAvg and
                // nedsStodomradeEgenavg. 900005135 to 900005146 are result fields that Compute's
                // outputs replace later in this call.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000108, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931005040, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000109, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931005041, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005135, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931005042, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005136, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931005050, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005140, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931005060, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005141, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931005061, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005142, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931005062, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005143, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931005063, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005144, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931005064, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005145, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931005065, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005146, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931005066, 1));

                // The remaining input fields come back here, and each target is read into an
                // indata member below. For instance, 900000037 to 900000045 become ackInk1 to
                // ackInk9, and 900000046 to 900000048 become the fordelnings… members.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000074, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931010022, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000061, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931010023, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000075, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931015022, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000051, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931010018, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000052, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931010002, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000054, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931010030, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000055, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931010019, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000056, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931010020, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000072, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931010028, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000073, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931010029, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000082, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931010009, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000171, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931010008, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000170, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931010031, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000060, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931000025, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000095, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931000026, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000046, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931000022, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000047, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931000023, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000048, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931000024, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000037, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931000030, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000038, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931000031, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000039, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931000032, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000040, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931000036, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000041, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931000037, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000042, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931000038, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000043, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931000039, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000044, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931000040, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000045, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931000041, 1));
                // 900005117, 900005118 and 900005015 are rewritten after Compute from
                // summaTaxUnderlag, pensionsAvgiftAnstallning and pensionsAvgift. The other
                // targets here are indata inputs.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000123, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931000002, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000124, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931000003, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000125, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931000004, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005117, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931000005, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000126, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931000006, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000127, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931000007, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000128, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931000008, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005118, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931000009, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005015, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931000010, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000141, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931000011, 1));
                // 900000133 is raised from 0 to 1 first, then replaced by 931020003 when that is
                // nonzero. For example, 931020003 = 2 gives 2, and 931020003 = 0 leaves 1. The
                // count read as antalVardeEnheterFastighetsAvgift is therefore never 0 after this
                // branch.
                if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000133, 1) == 0)
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000133, 1, 1);
                // 900000121 is written here from 931020002 and again from 931025003 a little
                // further down. The second write is the one indata reads as
                // sjoSjoinkomstReduktion.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000121, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931020002, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005001, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931020022, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005065, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931020026, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005062, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931020030, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005061, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931020031, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005070, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931020034, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005068, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931020042, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005121, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931020043, 1));

                // 900010109 is read into indata.reduktionGava. 900010110 is overwritten after
                // Compute with utdata.reduktionGava, so the copy into it only lasts until then.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010109, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931020081, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010110, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931020082, 1));

                // Because a zero here is skipped, a 0 on form 931 cannot clear the count that the
                // line above kept at 1 or more.
                if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931020003, 1) != 0)
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000133, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931020003, 1));

                // 900000158 and 900000159 come back for underlagJobbSkatteavdrag and
                // prelReduktionROTRUT. 900005069 and 900005075 are results that utdata replaces
                // after Compute.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000158, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931020048, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005069, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931020049, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000159, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931020055, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005075, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931020054, 1));

                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000057, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931010026, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000058, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931010025, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000119, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931010024, 1));

                // 900000099 is set to 0 or 1 from 931025112 alone, and 931025111 is not read back.
                // kiRantaAutoCalculate then reads 900000099 with == 1.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000099, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025112, 1) == 0 ? 0 : 1);
                // The kiRanta date and rate fields are mixed. 931025010 to 931025013 are read as
                // text with GetXField, and the rates with GetField, the same way as in the forward
                // copy.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000110, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(931025010, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000096, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025015, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000111, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(931025011, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000097, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025016, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000112, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(931025012, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000113, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(931025013, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000098, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025014, 1));

                // typeOfdebitering picks which of two parallel 931 field sets feeds these fields:
                // 9310251xx and 9310302xx for DebiteringThisYear, and 9310250xx and 9310301xx
                // otherwise. The forward copy at the end uses the same split, so each set only
                // exchanges values with the same 900 fields.
                if (typeOfdebitering == DebiteringsForteckning.DebiteringThisYear)
                {
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000077, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025122, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000078, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025123, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000080, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025124, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000147, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025131, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005107, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025125, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005108, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025126, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005109, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025127, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005111, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025128, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005112, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025129, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005110, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025130, 1));
                    // The credit flag is inverted back: 931025401 of 0 gives 900000081 = 1, and
                    // any nonzero value gives 0.
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000081, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025401, 1) == 0 ? 1 : 0);
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000163, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931030201, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000164, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931030202, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000165, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931030203, 1));
                }
                else
                {
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000077, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025022, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000078, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025023, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000080, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025024, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000147, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025031, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005107, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025025, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005108, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025026, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005109, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025027, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005111, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025028, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005112, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025029, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005110, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025030, 1));
                    // This is the same inversion, using 931025101 for the other debitering type.
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000081, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025101, 1) == 0 ? 1 : 0);
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000163, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931030101, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000164, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931030102, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000165, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931030103, 1));
                }

                // Only 931025202 is used for 900000116, turned into 0 or 1. Its opposite,
                // 931025203, is not read back.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000115, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025201, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000116, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025202, 1) == 0 ? 0 : 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000117, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025204, 1));
                // 900000120 gets its third write here, from 931025002, and 900000121 its second,
                // from 931025003. These last writes are the values read into sjoSjoinkomstAvdrag
                // and sjoSjoinkomstReduktion.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000118, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025001, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000120, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025002, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000121, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025003, 1));

                // The preliminary tax fields come back from form 931 only when typeOfdebitering is
                // not DebiteringThisYear. The forward copy at the end writes them out under the
                // same condition.
                if (typeOfdebitering != DebiteringsForteckning.DebiteringThisYear)
                {
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005030, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931015027, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005031, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931015028, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000032, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931015020, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000033, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931015021, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000069, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931015024, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005032, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931015029, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005033, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931015030, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005034, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931015031, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005035, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931015032, 1));
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005047, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931015033, 1));
                    // 900005019 comes back from 931015034 here. In the DebiteringThisYear case it
                    // is instead preset into utdata below, and then rewritten from
                    // utdata.preliminarSkatt after Compute.
                    WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005019, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931015034, 1));
                }

                // 900000190 is read into indata.investerarAvdrag below, and it goes out to
                // 931030029 again at the end.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000190, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931030029, 1));
            }

            // For DebiteringThisYear, getFromPreliminar is true unless the bilaga text is exactly
            // "INK1"; a text such as "INK1-2" still gives true. The reprocessing test at the end
            // instead checks whether the part before the first '-' contains INK1.
            if (typeOfdebitering == DebiteringsForteckning.DebiteringThisYear)
            {
                indata.getFromPreliminar = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(900010037, 1) != "INK1";
                // utdata.preliminarSkatt is preset here and written back to 900005019 after
                // Compute. If Compute leaves it unchanged, the stored value passes through as it
                // was.
                utdata.preliminarSkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005019, 1);
            }

            // From here every indata member is read from the 900 fields, after the optional 931
            // copy above. For aChoice values other than 1, 2 and 4, what Compute sees includes the
            // values on form 931.
            indata.investerarAvdrag = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000190, 1);
            indata.ovrigPrelskatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005047, 1);
            indata.RUFR_KUskatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005034, 1);
            indata.Fskatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005030, 1);
            indata.SAskatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005031, 1);
            indata.KU_KLskatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005032, 1);
            indata.preliminarASkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000032, 1);
            indata.preliminarFSkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000033, 1);
            indata.preliminarKSkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000069, 1);
            // Name, personal number, address and kommun values are text read with GetXField. None
            // of them is written back by this method.
            indata.namn = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(900000001, 1);
            indata.pNr = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(900000002, 1);
            indata.streetAdress = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(900000003, 1);
            indata.postAdress = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(900000004, 1);
            indata.kommun = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(900000005, 1);
            indata.forsamling = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(900000006, 1);
            indata.lkfKod = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(900000007, 1);
            // kommunalSkatteSats, like the other sats fields and aktivNVH, is written back from
            // indata after Compute. A value the calculation sets on indata therefore ends up
            // stored.
            indata.kommunalSkatteSats = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000008, 1);
            indata.manaderISverige = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000009, 1);
            indata.ersattningarFranFAAB = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000010, 1);
            indata.erhallenPension = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000012, 1);
            // Boolean members test for exactly 1: a stored 1 gives true, while 0, 2 or 0.5 give
            // false.
            indata.singel = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000014, 1) == 1;
            indata.dodsbo = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000015, 1) == 1;
            indata.medlemISvenskaKyrkan = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000016, 1) == 1;
            indata.inkomstTjanst = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000017, 1);
            indata.aktivNVH = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000018, 1);
            indata.passivNVH = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000019, 1);
            indata.aktivNVHiHB = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000021, 1);
            indata.allmannaAvdrag = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000020, 1);
            indata.beskattningsbarInkomstKap = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000022, 1);
            indata.annatForvarvsArbete = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000024, 1);
            indata.underlagPensionsPremieSkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000025, 1);
            indata.underlagPensionskostnader = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000026, 1);
            indata.tillgodofordRedHUS = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000027, 1);
            indata.inkomstUtanSjukpenning = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000028, 1);
            // karensdagar_NY keeps the raw number from 900000049, not the one-hot flags, which
            // exist only on form 931.
            indata.karensdagar_NY = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000049, 1);
            indata.stodOmradesProcent = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000030, 1);
            indata.avliditUnderAret = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000031, 1) == 1;
            indata.sjukpenningIPassivNVH = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000034, 1);
            indata.expansionsfondSkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000075, 1);
            indata.ackInk1 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000037, 1);
            indata.ackInk2 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000038, 1);
            indata.ackInk3 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000039, 1);
            indata.ackInk4 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000040, 1);
            indata.ackInk5 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000041, 1);
            indata.ackInk6 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000042, 1);
            indata.ackInk7 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000043, 1);
            indata.ackInk8 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000044, 1);
            indata.ackInk9 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000045, 1);
            indata.fordelningsAr = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000046, 1);
            indata.framtidaFordelningsAr = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000047, 1);
            indata.inkomstAttFordela = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000048, 1);
            indata.tomtHyreshusUnderUppforande = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000051, 1);
            indata.smahusFullSkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000052, 1);
            indata.underlagForetagsStod = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000053, 1);
            indata.tomtSmahusHusUnderUppforande = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000054, 1);
            indata.hyreshusFullSkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000055, 1);
            indata.hyreshusHalvSkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000056, 1);
            indata.betaltSenastFeb10 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000057, 1);
            indata.betaltSenastMaj03 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000058, 1);
            indata.betaltSenastJun30 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000059, 1);
            indata.underlagAvkastningsSkatt_15 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000060, 1);
            indata.okningExpansionsmedel = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000061, 1);
            indata.forseningsAvgift = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000062, 1);
            indata.aldersPension = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000063, 1) == 1;
            indata.inflyttadJanuariBeskAr = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000162, 1) == 1;
            indata.MarginalskattBeraknaTjanst = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000064, 1);
            indata.useEgnaKommSkatter = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000065, 1) == 1;
            indata.ingaEgenAvgifter = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000066, 1) == 1;
            indata.helAldersPension = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000067, 1) == 1;
            indata.fortidsPension = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000068, 1) == 1;
            // The kiRanta and forseningsAvgift values read here are replaced a few lines below by
            // the parsed contents of Fysiker_Ranta and Fysiker_Forseningsavgift. The text boxes,
            // not these fields, decide what Compute sees.
            indata.kiRanta = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000070, 1);
            indata.sjukpenningIAktivNVH = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000071, 1);
            indata.industri = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000072, 1);
            indata.vattenkraft = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000171, 1);
            indata.lokaler = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000073, 1);
            indata.vindkraftverk = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000170, 1);
            indata.minskningExpansionsmedel = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000074, 1);
            indata.utlForvarsInk = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000077, 1);
            indata.utlKapitalInk = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000078, 1);
            // manuelTransfer read here from 900000079 is also replaced below, by
            // Fysiker_Manuellt.IsChecked.
            indata.manuelTransfer = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000079, 1) == 1;
            indata.utlBetKapitalSkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000080, 1);
            indata.utlBetOvrigSkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000147, 1);
            indata.utlMetodCredit = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000081, 1) == 1;
            indata.utlManBeloppOvrigSkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000163, 1);
            indata.utlManBeloppKapitalSkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000164, 1);
            indata.utlManBeloppAvkastningsSkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000165, 1);
            indata.smahusHalvSkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000082, 1);
            indata.underlagJobbSkatteavdrag = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000158, 1);
            indata.prelReduktionROTRUT = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000159, 1);
            indata.sparadSjukforsakringsProcent_NY = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000084, 1);
            indata.sparadSjukforsakringsProcent = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000085, 1);
            indata.sparadEfterlevandeProcent = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000086, 1);
            indata.sparadAldersProcent = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000087, 1);
            indata.sparadForaldraForsakringsProcent = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000088, 1);
            indata.sparadArbetsSkadeProcent = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000089, 1);
            indata.sparadArbetsmarknadsAvgiftsProcent = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000090, 1);
            indata.sparadLoneAvgiftsProcent = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000091, 1);
            // karensdagar_1 to karensdagar_90 come from 900000168 and 900000180 to 900000184, the
            // fields refreshed from 931035100 to 931035105.
            indata.karensdagar_7 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000180, 1);
            indata.karensdagar_14 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000181, 1);
            indata.karensdagar_30 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000182, 1);
            indata.karensdagar_60 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000183, 1);
            indata.karensdagar_90 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000184, 1);
            indata.karensdagar_1 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000168, 1);
            indata.dodsbo1991EllerTidigare = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000092, 1) == 1;
            indata.mainFormIsFD = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000093, 1) == 1;
            indata.under1000kr = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000094, 1);
            indata.underlagAvkastningsSkatt_27 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000095, 1);
            indata.kiRantaBasRanta = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000096, 1);
            indata.kiRantaBasRantaAndrat = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000097, 1);
            indata.kiRantaBeraknad = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000098, 1);
            // kiRantaAutoCalculate follows 900000099, which the 931-to-900 branch sets from
            // 931025112. The same 931025112 later decides whether Fysiker_Ranta is enabled.
            indata.kiRantaAutoCalculate = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000099, 1) == 1;
            indata.privatPensionForsakring = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000100, 1);
            indata.kommunalInkomstSkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000101, 1);
            indata.kyrkoavgift = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000102, 1);
            indata.begravningsavgift = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000103, 1);
            indata.begravningsSkatteSats = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000104, 1);
            indata.forsamlingsSkatteSats = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000105, 1);
            indata.uppdragsBeloppINVH = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000106, 1);
            indata.helEllerHalvFastighetSkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000107, 1);
            indata.nedsGenerellDelagare = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000176, 1);
            indata.nedsGenerellDelagareHB = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000177, 1);
            indata.nedsGenerellSjalvSumma = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000179, 1);
            indata.raknarGenerellNedsAuto = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000178, 1) == 1;
            indata.nedsStodomradeArbAvg = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000108, 1);
            indata.nedsStodomradeEgenavg = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000109, 1);
            indata.kiRantaBasRantaDatum = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(900000110, 1);
            indata.kiRantaBasRantaDatumAndrat = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(900000111, 1);
            indata.kiRantaBeslutsDatum = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(900000112, 1);
            indata.kiRantaBetalningDatum = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(900000113, 1);
            // utlandskNyckelperson needs 900000114 to be exactly 1. The copy to form 931 at the
            // end only tests it for nonzero, so a stored 2 would read false here but still make
            // 931015001 show 900000122.
            indata.utlandskNyckelperson = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000114, 1) == 1;
            indata.sjoIsSjoinkomst = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000115, 1) == 1;
            indata.sjoIsNarfart = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000116, 1) == 1;
            indata.sjoIsHelaAret = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000117, 1) == 1;
            indata.sjoAntaldagar = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000118, 1);
            indata.kiRantaKomplDatum2 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(900000185, 1);
            indata.saldoPaSkattekonto = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000119, 1);
            indata.sjoSjoinkomstAvdrag = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000120, 1);
            indata.sjoSjoinkomstReduktion = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000121, 1);
            indata.underlagNyckelPerson = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000122, 1);
            indata.inkomstAnstallning = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000123, 1);
            indata.avgarAnstallning = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000124, 1);
            indata.kod120 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000169, 1);
            indata.underlagPensionAnstallning = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000125, 1);
            indata.inkomstAnnatForvarv = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000126, 1);
            indata.avgarAnnatForvarv = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000127, 1);
            indata.underlagPensionAnnatForvarv = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000128, 1);
            indata.underlagFastighetsSkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000132, 1);
            // antalVardeEnheterFastighetsAvgift is read after the branch that keeps 900000133 from
            // being 0. The same field later multiplies takVarde in the 931035006 cap.
            indata.antalVardeEnheterFastighetsAvgift = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000133, 1);
            indata.specInkomstTjanst = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000135, 1);
            indata.specToFArbete = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000136, 1);
            indata.specTjansteresor = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000137, 1);
            indata.specTillfalligtArbete = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000138, 1);
            indata.specOvrigaUtgifter = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000139, 1);
            indata.statligSkatt20Underlag = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000143, 1);
            indata.statligSkatt20Skatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000144, 1);
            indata.statligSkatt25Underlag = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000145, 1);
            indata.statligSkatt25Skatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000146, 1);
            // The (long) casts truncate toward zero, so a stored 12345.9 reads as 12345. These
            // fields were written from the same members at the top of the method, so whole numbers
            // pass through unchanged.
            indata.BRYTPUNKT_TAX_AR_MINUS_4 = (long)WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010001, 1);
            indata.BRYTPUNKT_TAX_AR_MINUS_3 = (long)WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010002, 1);
            indata.BRYTPUNKT_TAX_AR_MINUS_2 = (long)WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010003, 1);
            indata.BRYTPUNKT_TAX_AR_MINUS_1 = (long)WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010004, 1);
            indata.BASBELOPP = (long)WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010005, 1);
            indata.BRYTPUNKT = (long)WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010007, 1);
            indata.BRYTPUNKT_HIGH = (long)WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010008, 1);
            indata.INKOMST_PROCENT = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010009, 1);
            indata.INKOMST_PROCENT_HIGH = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010010, 1);
            indata.BASBELOPP_VIKT = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010013, 1);
            indata.GRUNDAVDRAG_BAS_VIKT = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010014, 1);
            indata.GRUNDAVDRAG_PENSIONARS_VIKT = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010015, 1);
            indata.KOD_11_13_VIKT = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010016, 1);
            indata.KOD_21_23_VIKT = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010017, 1);
            indata.HUNDRA_AVRUNDNING = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010018, 1);
            indata.STATSLANERANTA = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010019, 1);
            indata.KAPSKATT = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010020, 1);
            indata.FORMOGENHETS_PROCENT = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010021, 1);
            indata.EXPANSIONSMEDEL_PROCENT = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010022, 1);
            // PENSIONARSAR is read as text with GetXField, unlike the numeric fields around it.
            indata.PENSIONARSAR = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(900010023, 1);
            indata.PENSIONSAVGIFT = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010024, 1);
            indata.SJUK_TRE_KARENSDAGAR = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010025, 1);
            indata.SJUK_TRETTIO_KARENSDAGAR = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010026, 1);
            indata.LONESKATTS_PROCENT = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010027, 1);
            indata.LOWER_LONESKATTS_PROCENT = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010028, 1);
            indata.MAX_SJUKFORSAKRINGS_PROCENT = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010029, 1);
            indata.ARBETSSKADE_PROCENT = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010031, 1);
            indata.LONEAVGIFT_PROCENT = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010032, 1);
            indata.ARBETSMARKNADSAVGIFT_PROCENT = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010033, 1);
            indata.EFTERLEVANDE_PROCENT = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010034, 1);
            indata.ALDER_PROCENT = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010035, 1);
            indata.FORALDRAFORSAKRING_PROCENT = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010036, 1);
            // The lower-case percentage members come from the fields seeded once at form creation,
            // not from the constant fields rewritten on each call. They are written back to the
            // same fields after Compute.
            indata.sjukforsakringsProcent_NY = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010048, 1);
            indata.arbetsSkadeProcent = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010040, 1);
            indata.arbetsmarknadsAvgiftsProcent = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010041, 1);
            indata.loneAvgiftsProcent = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010042, 1);
            indata.efterlevandeProcent = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010044, 1);
            indata.aldersProcent = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010045, 1);
            indata.foraldraForsakringsProcent = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010046, 1);
            indata.MAX_SJUKFORSAKRINGS_PROCENT_NY = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010094, 1);
            indata.SJUKFORSAKRINGS_PROCENT_NY = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010095, 1);
            indata.SJUK_FJORTON_KARENSDAGAR = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010096, 1);
            indata.SJUK_TRETTIO_KARENSDAGAR_NY = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010097, 1);
            indata.SJUK_SEXTIO_KARENSDAGAR = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010098, 1);
            indata.SJUK_NITTIO_KARENSDAGAR = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010099, 1);
            // The sambo… group and the groups numbered 1 to 6 are read from 900010052 to
            // 900010093. Each group of five skips one number, for example 900010053 and 900010059.
            // This method does not write these fields.
            indata.samboKommunalSkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010052, 1);
            indata.samboStatligInkomstSkatt = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010054, 1);
            indata.samboStatligSkattKap = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010055, 1);
            indata.samboSkattepliktigInkomst = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010056, 1);
            indata.samboInkomstKap = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010057, 1);
            indata.kommunalSkatt1 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010058, 1);
            indata.statligInkomstSkatt1 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010060, 1);
            indata.statligSkattKap1 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010061, 1);
            indata.skattepliktigInkomst1 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010062, 1);
            indata.inkomstKap1 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010063, 1);
            indata.kommunalSkatt2 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010064, 1);
            indata.statligInkomstSkatt2 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010066, 1);
            indata.statligSkattKap2 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010067, 1);
            indata.skattepliktigInkomst2 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010068, 1);
            indata.inkomstKap2 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010069, 1);
            indata.kommunalSkatt3 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010070, 1);
            indata.statligInkomstSkatt3 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010072, 1);
            indata.statligSkattKap3 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010073, 1);
            indata.skattepliktigInkomst3 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010074, 1);
            indata.inkomstKap3 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010075, 1);
            indata.kommunalSkatt4 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010076, 1);
            indata.statligInkomstSkatt4 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010078, 1);
            indata.statligSkattKap4 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010079, 1);
            indata.skattepliktigInkomst4 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010080, 1);
            indata.inkomstKap4 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010081, 1);
            indata.kommunalSkatt5 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010082, 1);
            indata.statligInkomstSkatt5 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010084, 1);
            indata.statligSkattKap5 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010085, 1);
            indata.skattepliktigInkomst5 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010086, 1);
            indata.inkomstKap5 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010087, 1);
            indata.kommunalSkatt6 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010088, 1);
            indata.statligInkomstSkatt6 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010090, 1);
            indata.statligSkattKap6 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010091, 1);
            indata.skattepliktigInkomst6 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010092, 1);
            indata.inkomstKap6 = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010093, 1);

            // The text boxes take priority over the fields read above. Their text is parsed with
            // StringToDouble, used by Compute, written to 900000070 and 900000062 afterwards, and
            // shown again. Fysiker_Ranta shows the absolute value, so a stored -250 is displayed
            // as 250. If that text parses back to 250, it returns as positive on the next call.
            indata.kiRanta = CoreCommonTypes.FormatString.StringToDouble(Fysiker_Ranta.Text);
            indata.forseningsAvgift = CoreCommonTypes.FormatString.StringToDouble(Fysiker_Forseningsavgift.Text);
            // IsChecked is a nullable bool, and comparing it with true makes an unset state count
            // as false.
            indata.manuelTransfer = Fysiker_Manuellt.IsChecked == true;
            // NegativRanta and PositivRanta come from 900000155 and 900000154, which are also
            // copied to 931030022 and 931030021 at the end.
            indata.NegativRanta = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000155, 1);
            indata.PositivRanta = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000154, 1);
            indata.reduktionGava = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010109, 1);

            // aChoice 4 runs an extra Compute with income raised by 1000, before the normal run.
            // If MarginalskattBeraknaTjanst is true, the raise goes to inkomstTjanst, otherwise to
            // aktivNVH; in both cases inkomstAnstallning and avgarAnstallning rise too. When the
            // chosen income is 0 or negative nothing extra runs. A true flag with inkomstTjanst at
            // 0 does not fall back to aktivNVH.
            if (aChoice == 4)
            {
                if (CoreCommonTypes.FormatString.DoubleToBool(indata.MarginalskattBeraknaTjanst))
                {
                    if (indata.inkomstTjanst > 0)
                    {
                        // Example: inkomstTjanst 300000 is 301000 during Compute(4) and 300000
                        // again afterwards. The three members are restored right after, so the
                        // plain Compute() that follows works on the original amounts.
                        indata.inkomstTjanst += 1000;
                        indata.inkomstAnstallning += 1000;
                        indata.avgarAnstallning += 1000;
                        beräkning.Compute(aChoice);
                        indata.inkomstTjanst -= 1000;
                        indata.inkomstAnstallning -= 1000;
                        indata.avgarAnstallning -= 1000;
                    }
                }
                else if (indata.aktivNVH > 0)
                {
                    // Here the raise goes to aktivNVH: 80000 becomes 81000 for Compute(4) and
                    // 80000 again afterwards. The restore also matters because indata.aktivNVH is
                    // written back to 900000018 after Compute. Without it, that field would grow
                    // by 1000 on every aChoice 4 call.
                    indata.aktivNVH += 1000;
                    indata.inkomstAnstallning += 1000;
                    indata.avgarAnstallning += 1000;
                    beräkning.Compute(aChoice);
                    indata.aktivNVH -= 1000;
                    indata.inkomstAnstallning -= 1000;
                    indata.avgarAnstallning -= 1000;
                }
            }

            // Only aChoice 1 passes its value to Compute; 2, 4 and all others use the
            // parameterless overload. For aChoice 4, this plain run comes after the raised-income
            // run above.
            if (aChoice == 1)
                beräkning.Compute(aChoice);
            else
                beräkning.Compute();

            // From here each utdata member is stored in a 900 field with the trailing 1, and
            // booleans become 1 or 0. Many of these fields were just copied from form 931, and
            // these writes replace those copies. Form 931 receives the new results only through
            // the copy further down.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010110, utdata.reduktionGava, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010108, utdata.SumKapital, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005001, utdata.InkomstKap, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005002, utdata.SkattepliktigInkomst, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005003, utdata.TaxeradInkomst, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005004, utdata.TaxeradForvarvsInkomst, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005005, utdata.UnderlagGd, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005006, utdata.GrundAvdragsTak, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005007, utdata.StatligSkattKap, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005008, utdata.statligInkomstSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005009, utdata.KommunalSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005010, utdata.FastighetsSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005011, utdata.avkastningsSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005013, utdata.expansionsmedelsSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005014, utdata.allmanSjukforsakringsavgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005015, utdata.pensionsAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005017, utdata.summaSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005018, utdata.slutligSkatt, 1);
            // 900005019 takes utdata.preliminarSkatt. That member was preset from the same field
            // only for DebiteringThisYear; otherwise it holds whatever Compute set.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005019, utdata.preliminarSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005020, utdata.overskottEllerKvarSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005021, utdata.overskottsRantaEllerKvarSkatteAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005022, utdata.attBetalaEllerAttAterfa, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005023, utdata.summaFyllnadsinbetalningar, 1);
            // The kvarSkatt and attBetala flags stored here decide the two label texts set further
            // down.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005024, utdata.kvarSkatt ? 1 : 0, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005025, utdata.kvarSkattAvgift ? 1 : 0, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005026, utdata.attBetala ? 1 : 0, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005027, utdata.sparrBelopp, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005028, utdata.avdragNyckelperson, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005029, utdata.slutligKommskatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005036, utdata.sjukforsakringsAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005037, utdata.arbetsSkadeAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005038, utdata.arbetsmarknadsAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005039, utdata.loneAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005040, utdata.egenAvgifter, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005041, utdata.loneSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005138, utdata.sarskildLoneSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005042, utdata.efterlevandeAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005043, utdata.aldersAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005044, utdata.foraldraForsakringsAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005045, utdata.egenAvgiftsProcentAndrat ? 1 : 0, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005046, utdata.currentSjukforsakringsProcent_NY, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005048, utdata.currentArbetsSkadeProcent, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005049, utdata.currentLoneAvgiftsProcent, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005050, utdata.currentArbetsmarknadsAvgiftsProcent, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005051, utdata.currentEfterlevandeAvgiftProcent, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005052, utdata.currentAldersAvgiftProcent, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005053, utdata.currentForaldraForsakringsAvgiftProcent, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005054, utdata.currentSjukforsakringsAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005055, utdata.currentArbetsSkadeAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005056, utdata.currentArbetsmarknadsAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005057, utdata.currentLoneAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005058, utdata.currentEfterlevandeAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005059, utdata.currentAldersAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005060, utdata.currentForaldraForsakringsAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005061, utdata.takReduktion, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005062, utdata.maxReduktion, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005063, utdata.skatteReduktion, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005064, utdata.kvatAttUtnytja, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005065, utdata.reduktionKapital, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005066, utdata.reduktionRiskKapital, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005068, utdata.reduktionFastighetsSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005069, utdata.reduktionJobbSkatteAvdrag, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005070, utdata.reduktionPensionsAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005072, utdata.grundAvdrag, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005073, utdata.sarskiltAvdrag, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005074, utdata.nedsattPension, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005075, utdata.reduktionROTRUT, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005076, utdata.vanligtGrundAvdragAnvands ? 1 : 0, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005077, utdata.totalInkomstAttFordela, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005078, utdata.antalFordelningsAr, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005079, utdata.viktadInkomstAttFordela, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005080, utdata.beSkattningsbarInkomstEjAttFordela, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005081, utdata.genomsnittligInkomst, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005082, utdata.skattPaInkomstUtanAckInk, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005083, utdata.skattPerArPaAckInk, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005084, utdata.skattPaAckInk, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005085, utdata.skatteMinskningMedAckInk, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005086, utdata.sSkattMedAckInk, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005087, utdata.totalStatligSkattPaInkomst, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005088, utdata.ackInkAnvands ? 1 : 0, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005090, utdata.statligSkattForeNedS, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005091, utdata.kapSkattForeNedS, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005092, utdata.summaSkattForeNedS, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005096, utdata.summaMaxNedS, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005100, utdata.summaFaktiskNedS, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005102, utdata.statligSkattEfterNedS, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005103, utdata.kapSkattEfterNedS, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005104, utdata.summaSkattEfterNedS, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005105, utdata.miskningSkattBegrRegel, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005106, utdata.begransningsRegelnAnvands ? 1 : 0, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005107, utdata.utlStFastSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005108, utdata.utlStInkSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005109, utdata.utlStKomSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005110, utdata.utlStKapSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005111, utdata.utlSparrBelopp, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005112, utdata.utlExempSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005113, utdata.utlSkattAnvands ? 1 : 0, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005114, utdata.kiRantaIsIntakt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005115, utdata.utlAvrakning, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005117, utdata.summaTaxUnderlag, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005118, utdata.pensionsAvgiftAnstallning, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005119, utdata.pensionsAvgiftAnnatForvarv, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005121, utdata.underlagFastighetReduktion, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005123, utdata.marginalSkattSlutligSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005124, utdata.marginalSkattKommunalSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005125, utdata.marginalSkattStatligSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005126, utdata.marginalSkattEgenavgLoneskatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005127, utdata.marginalSkattPensionsavgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005128, utdata.marginalSkattSkatteReduktion, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005129, utdata.nedsGenerell, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005130, utdata.nedsGenerellSumma, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005131, utdata.nedsattningStodomrade, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005132, utdata.totalEgenAvgProcent, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005133, utdata.totalEgenAvgKronor, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005135, utdata.summaStodomrade, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005136, utdata.totalNedsEgenAvg, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005140, utdata.currentSjukforsakringsAvgiftEfterNeds, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005141, utdata.currentEfterlevandeAvgiftEfterNeds, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005142, utdata.currentAldersAvgiftEfterNeds, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005143, utdata.currentForaldraForsakringsAvgiftEfterNeds, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005144, utdata.currentArbetsSkadeAvgiftEfterNeds, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005145, utdata.currentLoneAvgiftEfterNeds, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005146, utdata.currentArbetsmarknadsAvgiftEfterNeds, 1);

            // The two statlig skatt parts are split so that they add up to statligInkomstSkatt:
            // the first is capped at the total, and the second is the rest. With
            // statligSkatt20Skatt 8000 and a total of 12000, the fields become 8000 and 4000. With
            // 15000 and 12000, they become 12000 and 0.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000143, utdata.statligSkatt20Underlag, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000144, CoreCommonTypes.CTMath.MinValue(utdata.statligSkatt20Skatt, utdata.statligInkomstSkatt), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000145, utdata.statligSkatt25Underlag, 1);
            // The test reads 900000144 back and compares it exactly with the total. It holds when
            // the cap applied or the two are equal, and then the second part is set to 0 instead
            // of being subtracted.
            if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000144, 1) == utdata.statligInkomstSkatt)
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000146, 0.0d, 1);
            else
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000146, CoreCommonTypes.CTMath.PosValue(utdata.statligInkomstSkatt - utdata.statligSkatt20Skatt), 1);

            // indata members are written back to the fields they were read from, so the parsed
            // text box values and any change Compute makes to them are stored. 900000018 receives
            // aktivNVH after the aChoice 4 restore, so the raised amount is not kept.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000102, indata.kyrkoavgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000103, indata.begravningsavgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000101, indata.kommunalInkomstSkatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000018, indata.aktivNVH, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000019, indata.passivNVH, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000008, indata.kommunalSkatteSats, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000105, indata.forsamlingsSkatteSats, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000104, indata.begravningsSkatteSats, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000120, indata.sjoSjoinkomstAvdrag, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000121, indata.sjoSjoinkomstReduktion, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010048, indata.sjukforsakringsProcent_NY, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010044, indata.efterlevandeProcent, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010045, indata.aldersProcent, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010040, indata.arbetsSkadeProcent, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010046, indata.foraldraForsakringsProcent, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010042, indata.loneAvgiftsProcent, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900010041, indata.arbetsmarknadsAvgiftsProcent, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000024, indata.annatForvarvsArbete, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000071, indata.sjukpenningIAktivNVH, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000122, indata.underlagNyckelPerson, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000112, indata.kiRantaBeslutsDatum, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000113, indata.kiRantaBetalningDatum, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000110, indata.kiRantaBasRantaDatum, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000111, indata.kiRantaBasRantaDatumAndrat, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000096, indata.kiRantaBasRanta, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000097, indata.kiRantaBasRantaAndrat, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000098, indata.kiRantaBeraknad, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000070, indata.kiRanta, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000062, indata.forseningsAvgift, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000185, indata.kiRantaKomplDatum2, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000125, indata.underlagPensionAnstallning, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000128, indata.underlagPensionAnnatForvarv, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005030, indata.Fskatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005031, indata.SAskatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005032, indata.KU_KLskatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900000033, indata.preliminarFSkatt, 1);
            // Between the indata writes, 900005033 and 900005035 take the utdata sums SumNRV_KL_KU
            // and SumK10_RU_KU.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005033, utdata.SumNRV_KL_KU, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005034, indata.RUFR_KUskatt, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005035, utdata.SumK10_RU_KU, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(900005047, indata.ovrigPrelskatt, 1);

            // The text boxes read the stored fields, so they show exactly what was just written.
            // That includes indata values such as 900000062 for Fysiker_Forseningsavgift. Some
            // calls pass true as a second FormatInput argument.
            Fysiker_Kommunalskatt.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005009, 1));
            Fysiker_Statlig_skatt.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005008, 1), true);
            Fysiker_Kapital_skatt.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005007, 1));
            Fysiker_Egenavgifter.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005040, 1), true);
            Fysiker_Loneskatt.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005041, 1));
            Fysiker_Expansionsfond.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005013, 1));
            Fysiker_Fatstighetsavgift.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005010, 1));
            Fysiker_Avkastningskatt.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005011, 1));
            Fysiker_Pensionsavgift.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005015, 1));
            Fysiker_Summa_Skatter.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005017, 1), true);
            Fysiker_Skattereduktioner.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005063, 1), true);
            Fysiker_Slutlig_skatt.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005018, 1), true);
            Fysiker_Skatteavdrag.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005019, 1));
            // Fysiker_Prelskattereduktion shows 900000027, which this method reads into
            // tillgodofordRedHUS but does not write.
            Fysiker_Prelskattereduktion.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000027, 1));
            Fysiker_Kompletteringsbetalning.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005023, 1));
            Fysiker_Forseningsavgift.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000062, 1));
            Fysiker_Overskjutande_skatt.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005020, 1), true);
            Fysiker_Ranta.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(CoreCommonTypes.CTMath.AbsValue(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000070, 1)), true);
            Fysiker_ATT_aterfa_betala.Text = CommonWinSkattFunctions.WinSkattForm.FormatInput(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005022, 1), true);
            // The labels switch on the stored flags. When DoubleToBool is true for 900005024, the
            // label reads "Kvarskatt", otherwise "Överskjutande skatt". 900005026 chooses "Att
            // betala" or "Att återfå" the same way.
            Fysiker_Overskjutande_kvarstaende_skattBlock.Text = CoreCommonTypes.FormatString.DoubleToBool(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005024, 1)) ? "Kvarskatt" : "Överskjutande skatt";
            Fysiker_AttFa_AttBetalaBlock.Text = CoreCommonTypes.FormatString.DoubleToBool(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005026, 1)) ? "Att betala" : "Att återfå";

            // The comment box is cleared and refilled with one paragraph holding the text of
            // 900010112. Text typed into the box directly is replaced on each call.
            Fysiker_Kommentarer.Document.Blocks.Clear();
            Fysiker_Kommentarer.Document.Blocks.Add(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(900010112, 1))));

            // The option buttons are set again from 900010111: 1 checks Fysiker_Manuellt, 0 checks
            // Fysiker_Auto, and any other value leaves both unchecked. This replaces the choice
            // made from 900000079 when form 931 was seeded.
            Fysiker_Visa_pa_utskrift.IsChecked = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005139, 1) == 1;
            Fysiker_Manuellt.IsChecked = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010111, 1) == 1;
            Fysiker_Auto.IsChecked = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010111, 1) == 0;
            // Fysiker_Ranta can be edited only while 931025112 is not exactly 1. This is the same
            // field that sets 900000099 and kiRantaAutoCalculate, and here it is read before its
            // own rewrite further down.
            Fysiker_Ranta.IsEnabled = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931025112, 1) != 1;

            // The combo box is matched to the stored bilaga text by comparing each item's Content
            // string exactly, and the first match is selected. Every item must be a ComboBoxItem
            // with non-null Content, or the cast or ToString throws.
            string valdBilaga = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(900010037, 1);
            bool hittad = false;
            for (int i = 0; i < FysikerChooseBilaga.Items.Count; i++)
            {
                if (valdBilaga == ((System.Windows.Controls.ComboBoxItem)FysikerChooseBilaga.Items[i]).Content.ToString())
                {
                    FysikerChooseBilaga.SelectedIndex = i;
                    hittad = true;
                    break;
                }
            }
            // With no match, the first item is selected. With an empty list, SelectedIndex is left
            // as it was.
            if (!hittad && FysikerChooseBilaga.Items.Count > 0)
                FysikerChooseBilaga.SelectedIndex = 0;

            // From here form 931 is refreshed from the 900 fields on every call, so it shows the
            // latest inputs and results. This mirrors the 931-to-900 copy at the top; together
            // they let an aChoice outside 1, 2 and 4 read form 931 values back.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931015006, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000017, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931015009, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000018, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931015013, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000019, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931015014, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000020, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931015017, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000022, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931015016, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005003, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931015015, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005028, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931015038, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000009, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931015040, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000010, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931015042, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000012, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931015045, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000100, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931015201, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000063, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931015202, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000114, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931015203, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000162, 1), 1);
            // The spec… fields go out to 931025017, 931025018 and 931025040 to 931025043, with two
            // derived values placed between them.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025040, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000135, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025017, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000136, 1), 1);
            // 931025041 is 900000136 less 10000, passed through MaxValue with 0 so it does not go
            // below 0: 14000 gives 4000, and 8000 gives 0.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025041, CoreCommonTypes.CTMath.MaxValue(0, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000136, 1) - 10000), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025042, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000137, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025043, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000138, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025018, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000139, 1), 1);
            // 931025044 is 900000139 less 5000, again floored by MaxValue with 0: 7500 gives 2500,
            // and 3000 gives 0.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025044, CoreCommonTypes.CTMath.MaxValue(0, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000139, 1) - 5000), 1);
            // 931025045 repeats 900000017, the same source as 931015006 above.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025045, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000017, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025301, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010101, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025302, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000169, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025303, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010102, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025304, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010103, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025305, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010104, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025306, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010105, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025307, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010106, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025308, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010107, 1), 1);
            // These 9310300xx fields are filled from 900 fields that this method does not
            // otherwise read. Several are paired with a scaled copy of the same source in the next
            // field number.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931030028, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005151, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931030024, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000148, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931030025, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000149, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931030026, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000156, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931030027, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000172, 1), 1);
            // 931030005 is 900000172 times 22, divided by 30: 3000 gives 2200.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931030005, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000172, 1) * 22 / 30, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931030006, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000173, 1), 1);
            // 931030007 is 900000173 times 0.9: 10000 gives 9000.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931030007, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000173, 1) * 0.9, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931030008, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000150, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931030009, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000151, 1), 1);
            // 931030010 is 900000151 less 1000, floored at 0 by MaxValue: 2500 gives 1500, and 600
            // gives 0.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931030010, CoreCommonTypes.CTMath.MaxValue(0, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000151, 1) - 1000), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931030011, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000157, 1), 1);
            // 931030012, 931030014 and 931030016 are 900000157 times 0.7, 900000174 times 0.5 and
            // 900000175 times 0.63. For 10000 in each, they give 7000, 5000 and 6300.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931030012, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000157, 1) * 0.7, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931030013, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000174, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931030014, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000174, 1) * 0.5, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931030015, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000175, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931030016, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000175, 1) * 0.63, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931030017, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000152, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931030018, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000153, 1), 1);

            // differens is 900000152 minus 900000153. A positive difference is kept whole in
            // 931030020, while zero or a negative difference is scaled by 0.7. For example, 5000
            // and 8000 give -3000, then -2100; 8000 and 5000 give 3000 in both fields.
            double differens = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000152, 1) - WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000153, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931030019, differens, 1);
            if (differens > 0)
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931030020, differens, 1);
            else
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931030020, differens * 0.7, 1);

            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931030021, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000154, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931030022, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000155, 1), 1);
            // 931030023 takes 900005001, just written from utdata.InkomstKap. 931030100 takes
            // 900010108, written from utdata.SumKapital.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931030023, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005001, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931030100, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010108, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931030029, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000190, 1), 1);
            // 931035001 and 931035002 are 4 percent of 900005002 and 900005001, each passed to
            // RoundDown. The second is also passed to PosValue, so a negative amount does not
            // reduce the sum. Example: 250000 and -50000 give 10000 and 0, and 931035003 holds
            // 10000.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931035001, CoreCommonTypes.CTMath.RoundDown(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005002, 1) * 0.04), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931035002, CoreCommonTypes.CTMath.PosValue(CoreCommonTypes.CTMath.RoundDown(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005001, 1) * 0.04)), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931035003, CoreCommonTypes.CTMath.PosValue(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931035001, 1) + WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931035002, 1)), 1);

            // uppraknFaktor is the fixed factor cut to four decimals, just above 1.08, so
            // 931035004 is a fixed amount of about 3040. 931035005 takes the larger of that and
            // 931035003: 10000 stays 10000, while a sum of 1500 gives about 3040.
            double uppraknFaktor = CoreCommonTypes.CTMath.RoundDecimalsDown(4, 1.0853658536585367);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931035004, CoreCommonTypes.CTMath.RoundDown(2800 * uppraknFaktor), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931035005, CoreCommonTypes.CTMath.MaxValue(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931035003, 1), WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931035004, 1)), 1);

            // takBelopp is 6000 times the four-decimal avgiftFaktor, rounded down, roughly 7074.
            // takVarde is takBelopp divided by 0.0075 and rounded, roughly 943200. Because
            // takVarde times 0.0075 gives back about takBelopp, the cap below limits 931035007 to
            // about takBelopp per unit of 900000133 at the higher rate.
            double avgiftFaktor = CoreCommonTypes.CTMath.RoundDecimalsDown(4, 1.1791666666666667);
            double takBelopp = CoreCommonTypes.CTMath.RoundDown(avgiftFaktor * 6000);
            double takVarde = CoreCommonTypes.CTMath.Round(takBelopp / 0.0075);
            // 931035006 is the smaller of takVarde times 900000133 and 900000132, or 0 when
            // 900000132 is 0. With 900000133 = 1, a value of 500000 stays 500000, and 2000000 is
            // cut to takVarde.
            if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000132, 1) != 0)
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931035006, CoreCommonTypes.CTMath.MinValue(takVarde * WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000133, 1), WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000132, 1)), 1);
            else
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931035006, 0, 1);

            // 900000107 = 1 selects the 0.0075 rate and sets flag 931035011. Any other value
            // selects 0.00375, half of it, and sets 931035012 instead. Example: 931035006 = 500000
            // gives 3750 or 1875.
            if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000107, 1) == 1)
            {
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931035011, 1, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931035012, 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931035007, CoreCommonTypes.CTMath.RoundDown(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931035006, 1) * 0.0075), 1);
            }
            else
            {
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931035011, 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931035012, 1, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931035007, CoreCommonTypes.CTMath.RoundDown(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931035006, 1) * 0.00375), 1);
            }

            // 931035010 is 931035008 less 931035009, floored at 0 by PosValue. With 3750 and about
            // 3040 it is about 710; with 1875 it is 0.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931035008, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931035007, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931035009, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931035005, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931035010, CoreCommonTypes.CTMath.PosValue(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931035008, 1) - WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(931035009, 1)), 1);

            // When 900000114 is nonzero, 931015001 shows 900000122, the field read as
            // underlagNyckelPerson; otherwise it shows 900000017. 931020001 further down uses the
            // same choice.
            if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000114, 1) != 0)
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931015001, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000122, 1), 1);
            else
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931015001, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000017, 1), 1);
            // 931015002 and 931020018 hold the sum of 900000019 and 900000018, the passivNVH and
            // aktivNVH fields: 50000 and 80000 give 130000.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931015002, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000019, 1) + WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000018, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931015003, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000020, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931015004, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000120, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931015005, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005004, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931015008, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005072, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931015010, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005002, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931015011, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005009, 1), 1);
            // These writes fill 931025004 to 931025007, which the 931-to-900 branch reads back
            // into 900000101 to 900000103 and 900005029. This closes that round trip.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025007, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000101, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025006, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000102, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025004, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000103, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025005, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005029, 1), 1);

            if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000114, 1) != 0)
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020001, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000122, 1), 1);
            else
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020001, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000017, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020018, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000019, 1) + WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000018, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020019, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000020, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020024, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000120, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020020, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005004, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020027, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005072, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020025, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005002, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020028, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005008, 1), 1);
            // 931030001 to 931030004 take the statlig skatt split computed after Compute. The next
            // 931-to-900 copy therefore returns these split values, not the seeded ones.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931030001, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000143, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931030002, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000144, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931030003, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000145, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931030004, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000146, 1), 1);
            // The karensdagar amounts go out to 931035100 to 931035105, the same fields that are
            // read back into 900000168 and 900000180 to 900000184.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931035101, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000180, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931035102, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000181, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931035103, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000182, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931035104, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000183, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931035105, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000184, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931035100, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000168, 1), 1);
            // 931010001 and 931010005 are aktivNVH and passivNVH less 900000106
            // (uppdragsBeloppINVH), floored at 0 by PosValue. For example, 80000 less 20000 gives
            // 60000, and 10000 less 20000 gives 0.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010001, CoreCommonTypes.CTMath.PosValue(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000018, 1) - WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000106, 1)), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010003, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000028, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010004, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000024, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010005, CoreCommonTypes.CTMath.PosValue(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000019, 1) - WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000106, 1)), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010006, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000025, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010007, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000026, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010010, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000071, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010011, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000034, 1), 1);
            // 931010012 here and 931005017 further down both show 900005040, the stored
            // egenAvgifter result.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010012, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005040, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010014, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000053, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010117, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000066, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010118, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000067, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010119, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000068, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010120, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000031, 1), 1);
            // The even 9310200xx fields receive the current percentage fields, and the odd ones
            // receive the fields read as sparad… percentages. This matches the pairs read back at
            // the top.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020004, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010034, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020006, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010035, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020008, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010036, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020010, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010031, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020012, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010032, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020014, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010033, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020016, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010095, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020005, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000086, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020007, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000087, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020009, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000088, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020011, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000089, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020013, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000091, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020015, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000090, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020017, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000084, 1), 1);
            // 931005003 to 931005015 and 931005029 now take the current… result fields 900005046
            // to 900005060. This replaces the percentage values seeded when form 931 was created.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931005029, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005046, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931005004, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005051, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931005006, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005052, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931005008, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005053, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931005010, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005048, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931005012, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005049, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931005014, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005050, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931005003, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005054, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931005005, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005058, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931005007, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005059, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931005009, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005060, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931005011, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005055, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931005013, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005057, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931005015, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005056, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931005017, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005040, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931005018, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005131, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931005022, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005132, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931005023, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005133, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931005024, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000176, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931005025, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000177, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931005026, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005129, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931005027, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005130, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931005028, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000179, 1), 1);
            // The opposite pair from 900000178 is rewritten on every call, here with the trailing
            // 1, unlike the seeding writes.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931005201, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000178, 1) == 0 ? 0 : 1, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931005202, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000178, 1) == 0 ? 1 : 0, 1);
            // 900000108, 900000109 and the result fields 900005135 to 900005146 go out to
            // 931005040 to 931005066. Only the first two are read back as inputs.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931005040, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000108, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931005041, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000109, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931005042, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005135, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931005050, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005136, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931005060, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005140, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931005061, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005141, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931005062, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005142, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931005063, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005143, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931005064, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005144, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931005065, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005145, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931005066, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005146, 1), 1);
            // These input fields go out to the same 931 fields they are read from at the top, so a
            // value survives a call with aChoice outside 1, 2 and 4.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010022, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000074, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010023, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000061, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931015022, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000075, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010018, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000051, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010002, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000052, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010030, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000054, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010019, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000055, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010020, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000056, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010028, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000072, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010029, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000073, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010009, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000082, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010008, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000171, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010031, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000170, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931000025, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000060, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931000026, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000095, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931000022, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000046, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931000023, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000047, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931000024, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000048, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931000030, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000037, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931000031, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000038, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931000032, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000039, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931000036, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000040, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931000037, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000041, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931000038, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000042, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931000039, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000043, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931000040, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000044, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931000041, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000045, 1), 1);
            // 931000005, 931000009 and 931000010 show results from 900005118, 900005119 and
            // 900005015, while the neighbouring fields show inputs. 931000013 takes 900000169
            // (kod120) and has no reverse copy.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931000002, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000123, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931000003, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000124, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931000004, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000125, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931000005, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005118, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931000006, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000126, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931000007, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000127, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931000008, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000128, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931000009, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005119, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931000010, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005015, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931000011, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000141, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931000013, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000169, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020002, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000121, 1), 1);
            // 931020022 shows 900005001 passed through AbsNegValue. The reverse copy writes
            // 931020022 into 900005001, which utdata.InkomstKap then replaces after Compute.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020022, CoreCommonTypes.CTMath.AbsNegValue(WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005001, 1)), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020026, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005065, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020030, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005062, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020031, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005061, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020032, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005064, 1), 1);
            // 931020033 is the sum of the two pension underlag fields 900000125 and 900000128:
            // 20000 and 5000 give 25000.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020033, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000125, 1) + WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000128, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020034, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005070, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020042, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005068, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020043, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005121, 1), 1);
            // 931020003 shows 900000133, which is not 0 after the 931-to-900 branch. The reverse
            // copy uses it only when it is nonzero.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020003, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000133, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020048, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000158, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020049, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005069, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020055, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000159, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020054, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005075, 1), 1);
            // 931020080 also takes 900000120 but has no reverse copy, unlike 931020024 and
            // 931025002, which take the same field.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020080, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000120, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020081, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010109, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931020082, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900010110, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010026, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000057, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010025, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000058, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931010024, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000119, 1), 1);
            // Both 931025111 and 931025112 take 900000099 as stored. Fysiker_Ranta was enabled
            // above from 931025112's value before this write, so the new value shows in the text
            // box's state on the next call.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025111, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000099, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025112, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000099, 1), 1);
            // The date fields use GetXField on both ends, as in the reverse copy.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025010, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(900000110, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025015, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000096, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025011, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(900000111, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025016, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000097, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025012, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(900000112, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025013, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(900000113, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025014, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000098, 1), 1);

            // The same typeOfdebitering split as the read-back at the top chooses which 931 set
            // receives the foreign tax values. Each set is read and written only under its own
            // debitering type.
            if (typeOfdebitering == DebiteringsForteckning.DebiteringThisYear)
            {
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025122, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000077, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025123, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000078, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025124, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000080, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025131, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000147, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025125, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005107, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025126, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005108, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025127, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005109, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025128, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005111, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025129, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005112, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025130, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005110, 1), 1);
                // The credit flag is written inverted, so 900000081 = 0 gives 931025401 = 1,
                // matching the inversion on the way back.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025401, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000081, 1) == 0 ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931030201, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000163, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931030202, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000164, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931030203, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000165, 1), 1);
            }
            else
            {
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025022, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000077, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025023, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000078, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025024, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000080, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025031, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000147, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025025, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005107, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025026, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005108, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025027, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005109, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025028, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005111, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025029, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005112, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025030, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005110, 1), 1);
                // This is the same inversion, into 931025101 for the other debitering type.
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025101, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000081, 1) == 0 ? 1 : 0, 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931030101, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000163, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931030102, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000164, 1), 1);
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931030103, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000165, 1), 1);
            }

            // The sjo values go out with 900000116 split into the opposite pair 931025202 and
            // 931025203. 900000118, 900000120 and 900000121 go to 931025001 to 931025003.
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025201, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000115, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025202, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000116, 1) == 0 ? 0 : 1, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025203, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000116, 1) == 0 ? 1 : 0, 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025204, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000117, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025001, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000118, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025002, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000120, 1), 1);
            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931025003, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000121, 1), 1);

            // The preliminary tax fields are written to form 931 only outside DebiteringThisYear,
            // with the two-argument SetField. The matching read-back at the top runs under the
            // same condition.
            if (typeOfdebitering != DebiteringsForteckning.DebiteringThisYear)
            {
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931015020, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000032, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931015021, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000033, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931015024, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900000069, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931015027, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005030, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931015028, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005031, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931015029, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005032, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931015030, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005033, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931015031, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005034, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931015032, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005035, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931015033, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005047, 1));
                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField(931015034, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField(900005019, 1));
            }

            // The stored bilaga text is split on '-', and codeAndMultNo[1], when present, is parsed as
            // the instance number. For example, "X-3" gives 3 and "A-2-5" gives 2. Without any
            // '-', or when the second part is not a whole number, the number is 1.
            string[] codeAndMultNo = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField(900010037, 1).Split('-');

            long bilagaMultNo = 1;
            
            // long.TryParse sets its out value to 0 when it fails, so the default of 1 has to be
            // assigned again. For "X-abc", bilagaMultNo would otherwise stay 0.
            if (codeAndMultNo.Length > 1 && !long.TryParse(codeAndMultNo[1], out bilagaMultNo))
                bilagaMultNo = 1;

            // The active form is reprocessed only if it is form 840, its MultNo equals bilagaMultNo,
            // and the first part of the bilaga text does not contain "INK1". The null test comes
            // first, and && stops evaluation there, so FormNo and MultNo are never read on a null
            // ActiveForm.
            if (WinSkattMainClass.WinSkattMain.Instance.ActiveForm != null && WinSkattMainClass.WinSkattMain.Instance.ActiveForm.FormNo == 840
                && bilagaMultNo == WinSkattMainClass.WinSkattMain.Instance.ActiveForm.MultNo && !codeAndMultNo[0].Contains("INK1"))
            {
                // PreProcessForm is called before UpdateCtrls, so the active form's controls are
                // refreshed after it has processed the values written above.
                WinSkattMainClass.WinSkattMain.Instance.ActiveForm.PreProcessForm();
                WinSkattMainClass.WinSkattMain.Instance.ActiveForm.UpdateCtrls();
            }
            // UpdateActive4314 and UpdateActive4318 run on every call, after all fields are final
            // and whether or not the active form was reprocessed.
            UpdateActive4314();
            UpdateActive4318();
        }
    }
}
