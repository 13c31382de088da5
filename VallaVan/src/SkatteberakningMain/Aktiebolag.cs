using System;

namespace SkatteberakningMain
{
    /// <summary>
    /// Input of the tax calculation for a limited company (INK2), income year 2013.
    /// </summary>
    public class Aktiebolag_Indata : Fysiker_Indata
    {
        public double BOLAGSSKATT_PROCENT = 0.22;

        public double underlagBolagsSkatt;
        public double underlagAvkastningsSkatt150;
        public double underlagAvkastningsSkatt270;
        public double underlagPensionskostnader2426;
        public double underlagPensionskostnader1789;
        public double preliminarSkatt;

        public double utlSummaSkatt;
        public double utlStInkSkatt;
        public double utlAvkastskatt;
        public double utlSummaStInkSkatt;
        public double utlInkomst;
        public double utlTotInkomstForeAvdrag;
        public double utlSummaSparrbelopp;
        public double utlSkattAltSparrBelopp;
        public double utlSvenskSkattForeAvdrag;
        public double utlSvenskSkattEfterAvdrag;
        public double utlAvgarSkatteminskning;
        public double utlAterstar;
        public double utlSkatt;
        public double utlSkattCarryForward;
        public double utlSkattInkomstAr;
        public double utlSkatteMinskningCarryForward;
        public double utlSvenskSkattEfterAvrakning;
        public double utlManuellInmatning;
    }

    public class Aktiebolag_Utdata : Fysiker_Utdata
    {
        public double bolagsSkatt;
    }

    /// <summary>
    /// Tax of a limited company: bolagsskatt (22 % from 2013) on the taxable income in whole 100
    /// kr, avkastningsskatt, särskild löneskatt on pension costs, property tax, credit for foreign
    /// tax, then the balance against the preliminary tax and the interest on it.
    /// </summary>
    public class Aktiebolag : Fysiker
    {
        private Aktiebolag_Indata abIndata;
        private Aktiebolag_Utdata abUtdata;

        public Aktiebolag(Aktiebolag_Indata aIndata, Aktiebolag_Utdata aUtdata)
            : base(aIndata, aUtdata)
        {
            abIndata = aIndata;
            abUtdata = aUtdata;
        }

        public override void Compute()
        {
            Compute(choice);
        }

        public override void Compute(long aChoice = 0)
        {
            choice = aChoice;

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
            abUtdata.bolagsSkatt = Kr(abIndata.BOLAGSSKATT_PROCENT * Floor100(Pos(abIndata.underlagBolagsSkatt)));
        }

        public override void AvkastningsSkatt()
        {
            abUtdata.avkastningsSkatt = Kr(WinSkattConstants.Constants.AVKASTNINGS_PROCENT_150 * Pos(abIndata.underlagAvkastningsSkatt150)) + Kr(WinSkattConstants.Constants.AVKASTNINGS_PROCENT_270 * Pos(abIndata.underlagAvkastningsSkatt270));
        }

        /// <summary>
        /// Särskild löneskatt on pension costs at the rates the two bases carry (24,26 % and
        /// 17,89 %).
        /// </summary>
        public virtual void LoneSkatt()
        {
            abUtdata.loneSkatt = Kr(WinSkattConstants.Constants.LONESKATT_PROCENT_2426 * abIndata.underlagPensionskostnader2426) + Kr(WinSkattConstants.Constants.LONESKATT_PROCENT_1789 * abIndata.underlagPensionskostnader1789);
        }

        public override void FastighetsSkatt()
        {
            base.FastighetsSkatt();
            abUtdata.underlagFastighetReduktion = 0;
            abUtdata.reduktionFastighetsSkatt = 0;
        }

        /// <summary>
        /// Credit for foreign tax: this year's foreign tax plus what was carried forward, at most
        /// the Swedish tax on the foreign income (spärrbelopp); a figure entered by hand takes
        /// precedence. What cannot be credited is carried forward.
        /// </summary>
        public override void UtlSkatt()
        {
            Aktiebolag_Indata i = abIndata;
            i.utlTotInkomstForeAvdrag = Pos(i.underlagBolagsSkatt);
            i.utlSvenskSkattForeAvdrag = abUtdata.bolagsSkatt + abUtdata.avkastningsSkatt;
            i.utlSummaStInkSkatt = Pos(i.utlStInkSkatt);
            i.utlSummaSkatt = i.utlSummaStInkSkatt + Pos(i.utlAvkastskatt);
            i.utlSkattInkomstAr = i.utlSummaSkatt;
            double andel = i.utlTotInkomstForeAvdrag > 0 ? Math.Min(1.0, Pos(i.utlInkomst) / i.utlTotInkomstForeAvdrag) : 0;
            i.utlSummaSparrbelopp = Kr(abUtdata.bolagsSkatt * andel) + Math.Min(Pos(i.utlAvkastskatt), abUtdata.avkastningsSkatt);
            i.utlSkatt = i.utlSummaSkatt + Pos(i.utlSkattCarryForward);
            i.utlSkattAltSparrBelopp = Math.Min(i.utlSkatt, i.utlSummaSparrbelopp);
            double avrakning = i.utlManuellInmatning != 0 ? Math.Min(Pos(i.utlManuellInmatning), i.utlSvenskSkattForeAvdrag) : i.utlSkattAltSparrBelopp;
            i.utlAvgarSkatteminskning = avrakning;
            i.utlSvenskSkattEfterAvdrag = i.utlSvenskSkattForeAvdrag - avrakning;
            i.utlSvenskSkattEfterAvrakning = i.utlSvenskSkattEfterAvdrag;
            i.utlAterstar = Pos(i.utlSkatt - avrakning);
            i.utlSkatteMinskningCarryForward = i.utlAterstar;
            abUtdata.utlSparrBelopp = i.utlSummaSparrbelopp;
            abUtdata.utlAvrakning = avrakning;
            abUtdata.utlExempSkatt = 0;
            abUtdata.utlSkattAnvands = avrakning > 0;
        }

        public override void Skatter()
        {
            abUtdata.summaSkatt = abUtdata.bolagsSkatt + abUtdata.avkastningsSkatt + abUtdata.loneSkatt + abUtdata.FastighetsSkatt;
            abUtdata.slutligSkatt = abUtdata.summaSkatt - abUtdata.utlAvrakning;
            abUtdata.summaTaxUnderlag = Floor100(Pos(abIndata.underlagBolagsSkatt));
        }

        public override void PreliminarSkatt()
        {
            abUtdata.preliminarSkatt = abIndata.preliminarSkatt;
            abUtdata.summaFyllnadsinbetalningar = abIndata.betaltSenastFeb10 + abIndata.betaltSenastMaj03 + abIndata.betaltSenastJun30;
        }
    }

    /// <summary>
    /// Amounts of income year 2014 for the company calculation.
    /// </summary>
    public class Aktiebolag_Indata_New : Aktiebolag_Indata
    {
        public Aktiebolag_Indata_New()
        {
            BESKATTNINGSAR = WinSkattConstants.Constants.NEXT_BESKATTNINGS_AR_STR;
            BASBELOPP = WinSkattConstants.Constants.BASBELOPP_NEXT_YEAR;
            INKOMSTBASBELOPP = WinSkattConstants.Constants.INKOMSTBASBELOPP_NEXT_YEAR;
            kiRantaBasRantaDatum = "20150212";
        }
    }

    public class Aktiebolag_Utdata_New : Aktiebolag_Utdata
    {
    }

    /// <summary>
    /// The company calculation for the next year, on the _New input and output.
    /// </summary>
    public class Aktiebolag_New : Aktiebolag
    {
        public Aktiebolag_New(Aktiebolag_Indata_New aIndata, Aktiebolag_Utdata_New aUtdata)
            : base(aIndata, aUtdata)
        {
            nextYear = true;
        }
    }
}
