namespace SkatteberakningMain
{
    /// <summary>
    /// Sets the fixed amounts and rates for the year in BESKATTNINGSAR on top of the base
    /// Fysiker_Indata.
    /// </summary>
    public class Fysiker_Indata_New : Fysiker_Indata
    {

        public Fysiker_Indata_New()
        {
            BRYTPUNKT_TAX_AR_MINUS_4 = 372100;
            BRYTPUNKT_TAX_AR_MINUS_3 = 383000;
            BRYTPUNKT_TAX_AR_MINUS_2 = 414000;
            BRYTPUNKT_TAX_AR_MINUS_1 = 413200;
            BASBELOPP = 44400;
            INKOMSTBASBELOPP = 56900;
            BRYTPUNKT = 420800;
            BRYTPUNKT_HIGH = 602600;
            INKOMST_PROCENT = 20.0 / 100.0;
            INKOMST_PROCENT_HIGH = 25.0 / 100.0;
            BRYTPUNKT_INKL_GRUNDAVDRAG = 433800;
            BRYTPUNKT_HIGH_INKL_GRUNDAVDRAG = 615600;

  // Brytpunkt för skatt/Totalskatt -> ny struktur från 2013
            PENSIONARSAR = "1949";
            // The year is kept as a string, not a number.
            BESKATTNINGSAR = "2014";
            // Stored as a fraction (0.0209 is 2.09 %). The fee rates below are stored as percent
            // figures (4.44 means 4.44 %).
            STATSLANERANTA = 0.0209;         // Räntan för statslån under september
            MAX_SJUKFORSAKRINGS_PROCENT_NY = 4.44; // Högsta avgift
            SJUKFORSAKRINGS_PROCENT_NY = 4.44;     // Normal avgift
            SJUKFORSAKRINGS_PROCENT_UNG_NY = 1.11; // Sänkt avgift

  // Diverse för sjukavgift med karensavdrag
            SJUK_EN_KARENSDAG = 4.61;        // fr.o.m December 2003 (Karens med avdrag en dag, d.v.s. dagens sjukavgift)
            SJUK_FJORTON_KARENSDAGAR = 4.35; // fr.o.m Jan 2010  (Karens med avdrag fjorton dagar, dagens sjukavgift) 
            SJUK_TRETTIO_KARENSDAGAR_NY = 4.18;  // fr.o.m Januari 2013: Karens med avdrag trettio dagar, dagens sjukavgift för avgift 4,44% -> (kr. 4.18) 
            SJUK_SEXTIO_KARENSDAGAR = 3.96;  // fr.o.m December 2003 (Karens med avdrag sextio dagar, dagens sjukavgift)
            SJUK_NITTIO_KARENSDAGAR = 3.81;  // fr.o.m Jan 2010  (Karens med avdrag nittio dagar) 

  // Diverse för sänkt avgift
            sjukforsakringsProcent_NY = SJUKFORSAKRINGS_PROCENT_NY;
            arbetsSkadeProcent = ARBETSSKADE_PROCENT;
            arbetsmarknadsAvgiftsProcent = ARBETSMARKNADSAVGIFT_PROCENT;
            SJUK_SJU_KARENSDAGAR_UNG_NY = MAX_SJUKFORSAKRINGS_PROCENT_NY;    // fr.o.m Januari 2013:  normal avgift för sjukpenning UTAN karens för 25 år och yngre
            SJUK_NITTIO_KARENSDAGAR_UNG_NY = 0.95;   // fr.o.m Jan 2010:  normal avgift for sjukpenning och högsta avgift för karens 90 för 25 år och yngre
            // The young-person rate is a quarter of the normal rate, rounded down to two decimals:
            // 4.61 * 0.25 = 1.1525, which gives 1.15. Likewise 4.35 gives 1.08, 4.18 gives 1.04
            // and 3.96 gives 0.99.
            SJUK_EN_KARENSDAG_UNG_NY = CoreCommonTypes.CTMath.RoundDecimalsDown(2, (SJUK_EN_KARENSDAG * 0.25));
            SJUK_FJORTON_KARENSDAGAR_UNG_NY = CoreCommonTypes.CTMath.RoundDecimalsDown(2, (SJUK_FJORTON_KARENSDAGAR * 0.25));
            SJUK_TRETTIO_KARENSDAGAR_UNG_NY = CoreCommonTypes.CTMath.RoundDecimalsDown(2, (SJUK_TRETTIO_KARENSDAGAR_NY * 0.25));
            SJUK_SEXTIO_KARENSDAGAR_UNG_NY = CoreCommonTypes.CTMath.RoundDecimalsDown(2, (SJUK_SEXTIO_KARENSDAGAR * 0.25));

  // Diverse lönebaserade avgifter med ev. 25% sänkning
            LONEAVGIFT_PROCENT = 9.88;
            loneAvgiftsProcent = LONEAVGIFT_PROCENT;
            efterlevandeProcent = EFTERLEVANDE_PROCENT;
            aldersProcent = ALDER_PROCENT;
            foraldraForsakringsProcent = FORALDRAFORSAKRING_PROCENT;
            // 9.88 * 0.25 = 2.47.
            LONEAVGIFT_PROCENT_UNG = CoreCommonTypes.CTMath.RoundDecimalsDown(2, (LONEAVGIFT_PROCENT * 0.25));
            sparadEfterlevandeProcent = EFTERLEVANDE_PROCENT;
            sparadAldersProcent = ALDER_PROCENT;
            sparadForaldraForsakringsProcent = FORALDRAFORSAKRING_PROCENT;
            // This saves SJUKFORSAKRINGS_PROCENT, which is inherited and not set here. It is
            // separate from SJUKFORSAKRINGS_PROCENT_NY.
            sparadSjukforsakringsProcent = SJUKFORSAKRINGS_PROCENT;
            sparadArbetsSkadeProcent = ARBETSSKADE_PROCENT;
            sparadArbetsmarknadsAvgiftsProcent = ARBETSMARKNADSAVGIFT_PROCENT;
            sparadLoneAvgiftsProcent = LONEAVGIFT_PROCENT;
            sjukforsakringsProcent_Ung_NY = SJUKFORSAKRINGS_PROCENT_UNG_NY;
            sjukforsakringsProcent_Ung = SJUKFORSAKRINGS_PROCENT_UNG_NY;
            arbetsSkadeProcent_Ung = ARBETSSKADE_PROCENT_UNG;
            arbetsmarknadsAvgiftsProcent_Ung = ARBETSMARKNADSAVGIFT_PROCENT_UNG;
            loneAvgiftsProcent_Ung = LONEAVGIFT_PROCENT_UNG;
            efterlevandeProcent_Ung = EFTERLEVANDE_PROCENT_UNG;
            aldersProcent_Ung = ALDER_PROCENT_UNG;
            foraldraForsakringsProcent_Ung = FORALDRAFORSAKRING_PROCENT_UNG;
            sparadSjukforsakringsProcent_Ung_NY = SJUKFORSAKRINGS_PROCENT_UNG_NY;
            sparadEfterlevandeProcent_Ung = EFTERLEVANDE_PROCENT_UNG;
            sparadAldersProcent_Ung = ALDER_PROCENT_UNG;
            sparadForaldraForsakringsProcent_Ung = FORALDRAFORSAKRING_PROCENT_UNG;
            sparadSjukforsakringsProcent_Ung = SJUKFORSAKRINGS_PROCENT_UNG;
            sparadArbetsSkadeProcent_Ung = ARBETSSKADE_PROCENT_UNG;
            sparadArbetsmarknadsAvgiftsProcent_Ung = ARBETSMARKNADSAVGIFT_PROCENT_UNG;
            sparadLoneAvgiftsProcent_Ung = LONEAVGIFT_PROCENT_UNG;

            // Räntesats 
            kiRantaBasRantaDatum = "20140212";      
        }

    }
}
