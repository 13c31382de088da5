/*
 * Computes a foundation's tax through a fixed sequence of steps that read one shared input object
 * and fill one shared output object; steps that are not overridden here come from the Fysiker
 * base. Later steps read earlier results: the foreign-tax credit reads the income tax and
 * avkastningsskatt, and the totals read the credit. The _New classes set the following year's
 * constants on the input and set nextYear on the calculation.
 */
using System;

namespace SkatteberakningMain
{
    /// <summary>
    /// Tax of a foundation (INK3): income tax at BOLAGSSKATT_PROCENT on the taxable income less,
    /// for a public-benefit foundation, the basic deduction GRUNDAVDRAG_ALLMANNYTTIG_STIFTELSE, in
    /// whole 100 kr; avkastningsskatt, särskild löneskatt on pension costs, property tax, credit
    /// for foreign tax, then the balance against the preliminary tax and the interest on it.
    /// </summary>
    public class Stiftelse : Fysiker
    {
        /// <summary>
        /// Typed references to the same objects handed to the base constructor, so the steps can
        /// read and write the foundation-specific fields.
        /// </summary>
        private Stiftelse_Indata sIndata;
        private Stiftelse_Utdata sUtdata;

        public Stiftelse(Stiftelse_Indata aIndata, Stiftelse_Utdata aUtdata)
            : base(aIndata, aUtdata)
        {
            sIndata = aIndata;
            sUtdata = aUtdata;
        }

        public override void Compute()
        {
            // Runs the full calculation again with the choice already stored.
            Compute(choice);
        }

        public override void Compute(long aChoice = 0)
        {
            // Stored in the inherited field before any step runs.
            choice = aChoice;

            // Keep this order: UtlSkatt needs BolagsSkatt and avkastningsSkatt, and Skatter needs
            // utlAvrakning and FastighetsSkatt.
            BolagsSkatt();
            AvkastningsSkatt();
            LoneSkatt();
            FastighetsSkatt();
            UtlSkatt();
            Skatter();
            PreliminarSkatt();
            KIRanta();
            OverskottsRantaEllerKvarSkatteAvgift();
        }

        public virtual void BolagsSkatt()
        {
            // Example: with a basis of 30 250 and a deduction of 25 000, the taxable income is the
            // whole hundreds of 5 250, so 5 200. With a basis of 10 000, the taxable income is 0
            // and grundAvdrag is 10 000, because the recorded deduction is capped at the positive
            // basis.
            double avdrag = sIndata.StiftelseAllman ? sIndata.GRUNDAVDRAG_ALLMANNYTTIG_STIFTELSE : 0;
            sUtdata.SkattepliktigInkomst = Floor100(Pos(sIndata.UnderlagBolagsSkatt - avdrag));
            sUtdata.grundAvdrag = Math.Min(avdrag, Pos(sIndata.UnderlagBolagsSkatt));
            sUtdata.BolagsSkatt = Kr(sIndata.BOLAGSSKATT_PROCENT * sUtdata.SkattepliktigInkomst);
        }

        public override void AvkastningsSkatt()
        {
            // Each base is clamped at zero, taxed at its own rate and rounded on its own before
            // the two parts are added.
            sUtdata.avkastningsSkatt = Kr(WinSkattConstants.Constants.AVKASTNINGS_PROCENT_150 * Pos(sIndata.UnderlagAvkastningsSkatt150)) + Kr(WinSkattConstants.Constants.AVKASTNINGS_PROCENT_270 * Pos(sIndata.UnderlagAvkastningsSkatt270));
        }

        /// <summary>
        /// Särskild löneskatt on pension costs at the rates the bases carry.
        /// </summary>
        public virtual void LoneSkatt()
        {
            // Each rate's product is rounded separately, then the four parts are summed.
            sUtdata.loneSkatt = Kr(WinSkattConstants.Constants.LONESKATT_PROCENT_2426 * sIndata.UnderlagPensionskostnader2426) + Kr(WinSkattConstants.Constants.LONESKATT_PROCENT_2242 * sIndata.UnderlagPensionskostnader2242)
                              + Kr(WinSkattConstants.Constants.LONESKATT_PROCENT_2139 * sIndata.UnderlagPensionskostnader2139) + Kr(WinSkattConstants.Constants.LONESKATT_PROCENT_1789 * sIndata.UnderlagPensionskostnader1789);
        }

        public override void FastighetsSkatt()
        {
            // The base computes the tax. The reduction basis and reduction are then reset to 0, so
            // a foundation's result never carries a reduction.
            base.FastighetsSkatt();
            sUtdata.underlagFastighetReduktion = 0;
            sUtdata.reduktionFastighetsSkatt = 0;
        }

        /// <summary>
        /// Credit for foreign tax, as for companies.
        /// </summary>
        public override void UtlSkatt()
        {
            // Intermediate and carry-forward amounts are written back into the input object.
            Stiftelse_Indata i = sIndata;
            i.UtlTotInkomstForeAvdrag = Pos(i.UnderlagBolagsSkatt);
            i.UtlSvenskSkattForeAvdrag = sUtdata.BolagsSkatt + sUtdata.avkastningsSkatt;
            i.UtlSummaStInkSkatt = Pos(i.UtlStInkSkatt);
            i.UtlSummaSkatt = i.UtlSummaStInkSkatt + Pos(i.UtlAvkastskatt);
            i.UtlSkattInkomstAr = i.UtlSummaSkatt;
            // The foreign share of income is capped at 1, and is 0 when the total is not positive,
            // which avoids dividing by zero. Example: 40 000 of 100 000 gives 0.4, so a
            // BolagsSkatt of 20 600 yields a limit part of 8 240.
            double andel = i.UtlTotInkomstForeAvdrag > 0 ? Math.Min(1.0, Pos(i.UtlInkomst) / i.UtlTotInkomstForeAvdrag) : 0;
            i.UtlSummaSparrbelopp = Kr(sUtdata.BolagsSkatt * andel) + Math.Min(Pos(i.UtlAvkastskatt), sUtdata.avkastningsSkatt);
            i.UtlSkatt = i.UtlSummaSkatt + Pos(i.UtlSkattCarryForward);
            i.UtlSkattAltSparrBelopp = Math.Min(i.UtlSkatt, i.UtlSummaSparrbelopp);
            // A nonzero manual entry overrides the computed credit but may not exceed the Swedish
            // tax before the credit.
            double avrakning = i.UtlManuellInmatning != 0 ? Math.Min(Pos(i.UtlManuellInmatning), i.UtlSvenskSkattForeAvdrag) : i.UtlSkattAltSparrBelopp;
            i.UtlAvgarSkatteminskning = avrakning;
            i.UtlSvenskSkattEfterAvdrag = i.UtlSvenskSkattForeAvdrag - avrakning;
            i.UtlSvenskSkattEfterAvrakning = i.UtlSvenskSkattEfterAvdrag;
            // Foreign tax left after the credit is carried forward and is never negative.
            i.UtlAterstar = Pos(i.UtlSkatt - avrakning);
            i.UtlSkatteMinskningCarryForward = i.UtlAterstar;
            sUtdata.utlSparrBelopp = i.UtlSummaSparrbelopp;
            sUtdata.utlAvrakning = avrakning;
            sUtdata.utlExempSkatt = 0;
            sUtdata.utlSkattAnvands = avrakning > 0;
        }

        public override void Skatter()
        {
            sUtdata.summaSkatt = sUtdata.BolagsSkatt + sUtdata.avkastningsSkatt + sUtdata.loneSkatt + sUtdata.FastighetsSkatt;
            // The final tax is the total less the foreign-tax credit.
            sUtdata.slutligSkatt = sUtdata.summaSkatt - sUtdata.utlAvrakning;
            sUtdata.summaTaxUnderlag = sUtdata.SkattepliktigInkomst;
        }

        public override void PreliminarSkatt()
        {
            sUtdata.preliminarSkatt = sIndata.PreliminarSkatt;
            // The three supplementary payments made by their due dates.
            sUtdata.summaFyllnadsinbetalningar = sIndata.betaltSenastFeb10 + sIndata.betaltSenastMaj03 + sIndata.betaltSenastJun30;
        }
    }

    /// <summary>
    /// Amounts of income year 2014 for the foundation calculation.
    /// </summary>
    public class Stiftelse_Indata_New : Stiftelse_Indata
    {
        public Stiftelse_Indata_New()
        {
            // The following year's constants replace the ones set by the base constructor.
            BESKATTNINGSAR = WinSkattConstants.Constants.NEXT_BESKATTNINGS_AR_STR;
            BASBELOPP = WinSkattConstants.Constants.BASBELOPP_NEXT_YEAR;
            INKOMSTBASBELOPP = WinSkattConstants.Constants.INKOMSTBASBELOPP_NEXT_YEAR;
            kiRantaBasRantaDatum = "20150212";
        }
    }

    public class Stiftelse_Utdata_New : Stiftelse_Utdata
    {
    }

    /// <summary>
    /// The foundation calculation for the next year, on the _New input and output.
    /// </summary>
    public class Stiftelse_New : Stiftelse
    {
        public Stiftelse_New(Stiftelse_Indata_New aIndata, Stiftelse_Utdata_New aUtdata)
            : base(aIndata, aUtdata)
        {
            // Set after the base constructor has run.
            nextYear = true;
        }
    }
}
