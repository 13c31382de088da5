using System;

namespace SkatteberakningMain
{
    /// <summary>
    /// Tax calculation for a natural person, income year 2013 (the year Fysiker_Indata holds).
    /// Compute runs the steps in order; each step reads the input and the results of the steps
    /// before it and writes its own results to the output. Year versions (Fysiker_New) derive from
    /// this class, change the order in Compute and replace the rules that changed.
    /// </summary>
    public class Fysiker
    {
        protected Fysiker_Indata indata;
        protected Fysiker_Utdata utdata;
        public long choice;
        public bool nextYear;

        // Set by a run with choice 4 (income raised by 1000 kr); the next plain run turns them into
        // marginal tax rates.
        private bool marginalHojdKord;

        public Fysiker(Fysiker_Indata aIndata, Fysiker_Utdata aUtdata)
        {
            indata = aIndata;
            utdata = aUtdata;
            nextYear = false;
        }

        public virtual void Compute()
        {
            Compute(0);
        }

        public virtual void Compute(long aChoice = 0)
        {
            choice = aChoice;

            Gd();
            SjoInkomst();
            AvdragNyckelperson();
            TaxeradInkomst();
            InkomstKap();
            PensionsAvgift();
            GrundAvdrag();
            SkattepliktigInkomst();
            KommunalSkatt();
            StatligSkatt(utdata.SkattepliktigInkomst, ref utdata.statligInkomstSkatt);
            StatligSkattKap();
            AckInk();
            ExpansionsmedelsSkatt();
            BastaRegel();
            FastighetsSkatt();
            EgenAvgifter();
            Skattereduktion();
            AvkastningsSkatt();
            UtlSkatt();
            Skatter();
            PreliminarSkatt();
            KIRanta();
            OverskottsRantaEllerKvarSkatteAvgift();
            StatligSkattSpec();
        }

        #region Age

        /// <summary>
        /// Birth year from the personal number: YYYYMMDD… gives the year as written, YYMMDD… the
        /// century that makes the person at most 100 in the income year ('+' marks 100 or older).
        /// 0 when the number holds no year.
        /// </summary>
        protected double FodelseAr()
        {
            string nr = indata.pNr == null ? "" : indata.pNr.Trim();
            string siffror = "";
            foreach (char c in nr)
            {
                if (char.IsDigit(c))
                {
                    siffror += c;
                }
            }
            if (siffror.Length >= 12)
            {
                return double.Parse(siffror.Substring(0, 4));
            }
            if (siffror.Length < 2)
            {
                return 0;
            }
            double inkomstAr = Ar(indata.BESKATTNINGSAR);
            double yy = double.Parse(siffror.Substring(0, 2));
            double ar = Kr(inkomstAr / 100) * 100 + yy;
            if (ar > inkomstAr)
            {
                ar -= 100;
            }
            if (nr.Contains("+"))
            {
                ar -= 100;
            }
            return ar;
        }

        /// <summary>
        /// 65 or older at the start of the income year (born before PENSIONARSAR).
        /// </summary>
        public bool IsPensionar()
        {
            double ar = FodelseAr();
            return ar > 0 && ar < Ar(indata.PENSIONARSAR);
        }

        /// <summary>
        /// Turns 65 during the income year.
        /// </summary>
        public bool Is65UnderAret()
        {
            return FodelseAr() == Ar(indata.PENSIONARSAR);
        }

        /// <summary>
        /// Under 26 at the start of the income year: the reduced egenavgifter apply.
        /// </summary>
        public bool IsUngdom()
        {
            double ar = FodelseAr();
            return ar > 0 && ar >= Ar(indata.BESKATTNINGSAR) - 25;
        }

        public bool IsBorn1938OrLater()
        {
            return FodelseAr() > Ar(indata.PENSIONARSAR_GAMLA_SYSTEMET);
        }

        #endregion

        #region Steps

        /// <summary>
        /// Underlag för grundavdrag: the fastställd förvärvsinkomst (service income plus active and
        /// passive business income, before general deductions).
        /// </summary>
        public virtual void Gd()
        {
            utdata.UnderlagGd = Pos(indata.inkomstTjanst + indata.aktivNVH + indata.passivNVH);
        }

        /// <summary>
        /// Sjöinkomst: the deduction (35 000 kr near-trade, 36 000 kr other trade) and the tax
        /// reduction (9 000 kr near-trade, 14 000 kr other) for a whole year at sea; for fewer days
        /// both are taken per day of the 365.
        /// </summary>
        public virtual void SjoInkomst()
        {
            if (!indata.sjoIsSjoinkomst)
            {
                return;
            }
            double andel = indata.sjoIsHelaAret ? 1.0 : Math.Min(1.0, Pos(indata.sjoAntaldagar) / 365.0);
            double avdrag = indata.sjoIsNarfart ? 35000 : 36000;
            double reduktion = indata.sjoIsNarfart ? 9000 : 14000;
            indata.sjoSjoinkomstAvdrag = Math.Min(Kr(avdrag * andel), utdata.UnderlagGd);
            indata.sjoSjoinkomstReduktion = Kr(reduktion * andel);
        }

        /// <summary>
        /// Foreign key person (expertskatt): 25 % of the pay for the work is tax free.
        /// </summary>
        public virtual void AvdragNyckelperson()
        {
            utdata.avdragNyckelperson = 0;
            if (!indata.utlandskNyckelperson)
            {
                return;
            }
            if (indata.underlagNyckelPerson == 0)
            {
                indata.underlagNyckelPerson = Pos(indata.inkomstTjanst);
            }
            utdata.avdragNyckelperson = Kr(0.25 * Pos(indata.underlagNyckelPerson));
            utdata.UnderlagGd = Pos(utdata.UnderlagGd - utdata.avdragNyckelperson);
        }

        /// <summary>
        /// Taxerad förvärvsinkomst: fastställd förvärvsinkomst less general deductions (own
        /// pension insurance up to 12 000 kr, the seaman's deduction), rounded down to 100 kr.
        /// The basic deduction may not exceed it (GrundAvdragsTak).
        /// </summary>
        public virtual void TaxeradInkomst()
        {
            double avdrag = Pos(indata.allmannaAvdrag) + Math.Min(Pos(indata.privatPensionForsakring), 12000) + Pos(indata.sjoSjoinkomstAvdrag);
            utdata.TaxeradForvarvsInkomst = Pos(utdata.UnderlagGd - avdrag);
            utdata.TaxeradInkomst = Floor100(utdata.TaxeradForvarvsInkomst);
            utdata.GrundAvdragsTak = utdata.TaxeradInkomst;
        }

        /// <summary>
        /// Income of capital after the investor deduction; a surplus is rounded down to 100 kr, a
        /// deficit stays negative for the tax reduction.
        /// </summary>
        public virtual void InkomstKap()
        {
            utdata.SumKapital = indata.beskattningsbarInkomstKap - Pos(indata.investerarAvdrag);
            utdata.InkomstKap = utdata.SumKapital > 0 ? Floor100(utdata.SumKapital) : Math.Ceiling(utdata.SumKapital);
            utdata.reduktionRiskKapital = Kr(indata.KAPSKATT * Math.Min(Pos(indata.investerarAvdrag), Pos(indata.beskattningsbarInkomstKap)));
        }

        /// <summary>
        /// Allmän pensionsavgift: 7 % of the pension-qualifying income (pay less deductible costs,
        /// other earned income and active business income), on at most 8,07 inkomstbasbelopp,
        /// nothing below 42,3 % of the prisbasbelopp, each part rounded to the nearest 100 kr.
        /// Nothing for those born before 1938 nor for estates.
        /// </summary>
        public virtual void PensionsAvgift()
        {
            indata.underlagPensionAnstallning = Pos(indata.inkomstAnstallning - indata.avgarAnstallning);
            indata.underlagPensionAnnatForvarv = Pos(indata.inkomstAnnatForvarv - indata.avgarAnnatForvarv) + Pos(indata.aktivNVH);

            utdata.pensionsAvgiftAnstallning = 0;
            utdata.pensionsAvgiftAnnatForvarv = 0;
            bool fodd = FodelseAr() == 0 || IsBorn1938OrLater();
            double totalt = indata.underlagPensionAnstallning + indata.underlagPensionAnnatForvarv;
            if (fodd && !indata.dodsbo && !indata.dodsbo1991EllerTidigare && totalt >= 0.423 * indata.BASBELOPP)
            {
                double tak = 8.07 * indata.INKOMSTBASBELOPP;
                double anstallning = Math.Min(indata.underlagPensionAnstallning, tak);
                double annat = Math.Min(indata.underlagPensionAnnatForvarv, Pos(tak - anstallning));
                utdata.pensionsAvgiftAnstallning = Round100(anstallning * indata.PENSIONSAVGIFT);
                utdata.pensionsAvgiftAnnatForvarv = Round100(annat * indata.PENSIONSAVGIFT);
            }
            utdata.pensionsAvgift = utdata.pensionsAvgiftAnstallning + utdata.pensionsAvgiftAnnatForvarv;
            utdata.pensionsAvgift75Procent = Kr(0.75 * utdata.pensionsAvgift);
        }

        public virtual void GrundAvdrag()
        {
            utdata.grundAvdrag = 0;
            utdata.sarskiltAvdrag = 0;
            utdata.totaltSarskiltAvdrag = 0;
            utdata.vanligtGrundAvdragAnvands = !IsPensionar();
            utdata.nedsattPension = indata.fortidsPension ? Pos(indata.erhallenPension) : 0;
            if (indata.dodsbo || indata.dodsbo1991EllerTidigare)
            {
                return;
            }
            utdata.grundAvdrag = GrundAvdragLontagare(utdata.UnderlagGd, utdata.GrundAvdragsTak, (long)indata.manaderISverige);
            if (IsPensionar())
            {
                // The part above the ordinary basic deduction is the pensioner's raised deduction.
                double vanligt = GrundAvdragSkala(utdata.UnderlagGd, false, utdata.GrundAvdragsTak, (long)indata.manaderISverige);
                utdata.sarskiltAvdrag = Pos(utdata.grundAvdrag - vanligt);
                utdata.totaltSarskiltAvdrag = utdata.sarskiltAvdrag;
            }
        }

        /// <summary>
        /// Grundavdrag in multiples of the prisbasbelopp: 0,423 up to 0,99; 0,225 + 20 % up to
        /// 2,72; 0,77 up to 3,11; 1,081 − 10 % up to 7,88; then 0,293. Those 65 or older add the
        /// raised deduction. Rounded up to 100 kr, at most the taxed income; for part of the year in
        /// Sweden 0,293 prisbasbelopp per twelfth.
        /// </summary>
        public virtual double GrundAvdragLontagare(double totalInkomst, double grundAvdragsTak, long manaderISverige)
        {
            return GrundAvdragSkala(totalInkomst, IsPensionar(), grundAvdragsTak, manaderISverige);
        }

        protected double GrundAvdragSkala(double inkomst, bool pensionar, double tak, long manader)
        {
            double pbb = indata.BASBELOPP;
            double ga = 0;
            double tillagg = 0;
            if (inkomst > 0 && inkomst <= 0.99 * pbb) { ga = 0.423 * pbb; }
            else if (inkomst > 0.99 * pbb && inkomst <= 2.72 * pbb) { ga = 0.225 * pbb + 0.2 * inkomst; }
            else if (inkomst > 2.72 * pbb && inkomst <= 3.11 * pbb) { ga = 0.77 * pbb; }
            else if (inkomst > 3.11 * pbb && inkomst <= 7.88 * pbb) { ga = 1.081 * pbb - 0.1 * inkomst; }
            else if (inkomst > 7.88 * pbb) { ga = 0.293 * pbb; }
            if (pensionar)
            {
                if (inkomst > 0 && inkomst <= 0.99 * pbb) { tillagg = 0.682 * pbb; }
                else if (inkomst > 0.99 * pbb && inkomst <= 1.105 * pbb) { tillagg = 0.88 * pbb - 0.2 * inkomst; }
                else if (inkomst > 1.105 * pbb && inkomst <= 2.72 * pbb) { tillagg = 0.753 * pbb - 0.085 * inkomst; }
                else if (inkomst > 2.72 * pbb && inkomst <= 3.11 * pbb) { tillagg = 0.208 * pbb + 0.115 * inkomst; }
                else if (inkomst > 3.11 * pbb && inkomst <= 3.69 * pbb) { tillagg = 0.215 * inkomst - 0.103 * pbb; }
                else if (inkomst > 3.69 * pbb && inkomst <= 4.785 * pbb) { tillagg = 0.322 * pbb + 0.1 * inkomst; }
                else if (inkomst > 4.785 * pbb && inkomst <= 7.88 * pbb) { tillagg = 0.753 * pbb + 0.01 * inkomst; }
                else if (inkomst > 7.88 * pbb && inkomst <= 12.43 * pbb) { tillagg = 1.541 * pbb - 0.09 * inkomst; }
                else if (inkomst > 12.43 * pbb) { tillagg = 0.422 * pbb; }
            }
            double summa;
            if (manader != 12)
            {
                summa = RoundUp100(0.293 * pbb * manader / 12);
            }
            else
            {
                summa = RoundUp100(Pos(ga) + Pos(tillagg));
            }
            return Pos(Math.Min(tak, summa));
        }

        /// <summary>
        /// Beskattningsbar förvärvsinkomst: taxed income less the basic deduction, in whole 100 kr.
        /// </summary>
        public virtual void SkattepliktigInkomst()
        {
            utdata.SkattepliktigInkomst = Floor100(Pos(utdata.TaxeradInkomst - utdata.grundAvdrag));
        }

        /// <summary>
        /// Statlig inkomstskatt: INKOMST_PROCENT of the taxable income above BRYTPUNKT and a further
        /// (INKOMST_PROCENT_HIGH − INKOMST_PROCENT) above BRYTPUNKT_HIGH, in whole kronor.
        /// </summary>
        public virtual void StatligSkatt(double underlag, ref double skatt)
        {
            double nedre = Pos(underlag - indata.BRYTPUNKT);
            double ovre = Pos(underlag - indata.BRYTPUNKT_HIGH);
            skatt = Kr(nedre * indata.INKOMST_PROCENT + ovre * (indata.INKOMST_PROCENT_HIGH - indata.INKOMST_PROCENT));
        }

        /// <summary>
        /// Kommunal inkomstskatt, kyrkoavgift (members of the Church of Sweden) and begravningsavgift
        /// on the taxable income at the rates of the municipality, unless own amounts are entered.
        /// </summary>
        public virtual void KommunalSkatt()
        {
            if (!indata.useEgnaKommSkatter)
            {
                double underlag = utdata.SkattepliktigInkomst;
                indata.kommunalInkomstSkatt = Kr(underlag * indata.kommunalSkatteSats / 100.0);
                indata.kyrkoavgift = indata.medlemISvenskaKyrkan ? Kr(underlag * indata.forsamlingsSkatteSats / 100.0) : 0;
                indata.begravningsavgift = Kr(underlag * indata.begravningsSkatteSats / 100.0);
            }
            utdata.KommunalSkatt = indata.kommunalInkomstSkatt + indata.kyrkoavgift + indata.begravningsavgift;
            utdata.slutligKommskatt = utdata.KommunalSkatt;
        }

        /// <summary>
        /// Statlig skatt på kapitalinkomst: KAPSKATT (30 %) of a capital surplus.
        /// </summary>
        public virtual void StatligSkattKap()
        {
            utdata.StatligSkattKap = Kr(Pos(utdata.InkomstKap) * indata.KAPSKATT);
        }

        /// <summary>
        /// Ackumulerad inkomst: income earned over several years (at least 50 000 kr and at least
        /// two years, at most ten) is taxed to the state as if spread evenly over them: the state
        /// tax on one share on top of the rest of the income, times the number of years. Used when
        /// it lowers the state tax.
        /// </summary>
        public virtual void AckInk()
        {
            double ar = Math.Min(10, Pos(indata.fordelningsAr) + Pos(indata.framtidaFordelningsAr));
            double belopp = Pos(Math.Min(indata.inkomstAttFordela, utdata.SkattepliktigInkomst));
            utdata.ackInkAnvands = false;
            utdata.antalFordelningsAr = ar;
            utdata.totalInkomstAttFordela = belopp;
            utdata.skattPaInkomstUtanAckInk = 0;
            utdata.skattPerArPaAckInk = 0;
            utdata.skattPaAckInk = 0;
            utdata.skatteMinskningMedAckInk = 0;
            utdata.sSkattMedAckInk = utdata.statligInkomstSkatt;
            utdata.totalStatligSkattPaInkomst = utdata.statligInkomstSkatt;
            if (belopp < 50000 || ar < 2)
            {
                utdata.viktadInkomstAttFordela = 0;
                utdata.beSkattningsbarInkomstEjAttFordela = utdata.SkattepliktigInkomst;
                utdata.genomsnittligInkomst = 0;
                return;
            }

            double[] tidigare = { indata.ackInk1, indata.ackInk2, indata.ackInk3, indata.ackInk4, indata.ackInk5, indata.ackInk6, indata.ackInk7, indata.ackInk8, indata.ackInk9 };
            double summa = 0;
            int antal = 0;
            for (int i = 0; i < tidigare.Length && i < indata.fordelningsAr; i++)
            {
                summa += tidigare[i];
                antal++;
            }
            utdata.viktadInkomstAttFordela = Kr(belopp / ar);
            utdata.beSkattningsbarInkomstEjAttFordela = Pos(utdata.SkattepliktigInkomst - belopp);
            utdata.genomsnittligInkomst = antal > 0 ? Kr(summa / antal) : utdata.beSkattningsbarInkomstEjAttFordela;

            double utan = 0;
            double med = 0;
            StatligSkatt(utdata.beSkattningsbarInkomstEjAttFordela, ref utan);
            StatligSkatt(utdata.beSkattningsbarInkomstEjAttFordela + utdata.viktadInkomstAttFordela, ref med);
            utdata.skattPaInkomstUtanAckInk = utan;
            utdata.skattPerArPaAckInk = Pos(med - utan);
            utdata.skattPaAckInk = Kr(utdata.skattPerArPaAckInk * ar);
            utdata.totalStatligSkattPaInkomst = utdata.skattPaInkomstUtanAckInk + utdata.skattPaAckInk;
            if (utdata.totalStatligSkattPaInkomst < utdata.statligInkomstSkatt)
            {
                utdata.ackInkAnvands = true;
                utdata.skatteMinskningMedAckInk = utdata.statligInkomstSkatt - utdata.totalStatligSkattPaInkomst;
                utdata.statligInkomstSkatt = utdata.totalStatligSkattPaInkomst;
            }
            utdata.sSkattMedAckInk = utdata.statligInkomstSkatt;
        }

        /// <summary>
        /// Expansionsfondsskatt: EXPANSIONSMEDEL_PROCENT of the year's allocation; a withdrawal
        /// gives back the same rate (a negative tax).
        /// </summary>
        public virtual void ExpansionsmedelsSkatt()
        {
            utdata.expansionsmedelsSkatt = Kr(indata.EXPANSIONSMEDEL_PROCENT * Pos(indata.okningExpansionsmedel))
                                         - Kr(indata.EXPANSIONSMEDEL_PROCENT * Pos(indata.minskningExpansionsmedel));
        }

        /// <summary>
        /// Begränsningsregeln: state income tax, capital tax and wealth tax together may not exceed
        /// 60 % of the taxable earned and capital income; the excess, at most the wealth tax, is
        /// taken off (first the wealth tax part on state tax, then on capital tax).
        /// </summary>
        public virtual void BastaRegel()
        {
            double formogenhetsSkatt = Kr(indata.FORMOGENHETS_PROCENT * Pos(indata.underlagFastighetsSkatt));
            utdata.statligSkattForeNedS = utdata.statligInkomstSkatt;
            utdata.kapSkattForeNedS = utdata.StatligSkattKap;
            utdata.summaSkattForeNedS = utdata.statligSkattForeNedS + utdata.kapSkattForeNedS + formogenhetsSkatt;
            double grans = 0.6 * (utdata.SkattepliktigInkomst + Pos(utdata.InkomstKap));
            utdata.summaMaxNedS = Math.Min(formogenhetsSkatt, Pos(utdata.summaSkattForeNedS - grans));
            utdata.maxStatligNedS = Math.Min(utdata.summaMaxNedS, utdata.statligSkattForeNedS);
            utdata.maxKapitalNedS = Math.Min(Pos(utdata.summaMaxNedS - utdata.maxStatligNedS), utdata.kapSkattForeNedS);
            utdata.faktiskStatligNedS = utdata.maxStatligNedS;
            utdata.faktiskKapNedS = utdata.maxKapitalNedS;
            utdata.summaFaktiskNedS = utdata.faktiskStatligNedS + utdata.faktiskKapNedS;
            utdata.begransningsRegelnAnvands = utdata.summaFaktiskNedS > 0;
            utdata.statligSkattEfterNedS = utdata.statligSkattForeNedS - utdata.faktiskStatligNedS;
            utdata.kapSkattEfterNedS = utdata.kapSkattForeNedS - utdata.faktiskKapNedS;
            utdata.summaSkattEfterNedS = utdata.summaSkattForeNedS - utdata.summaFaktiskNedS;
            utdata.miskningSkattBegrRegel = utdata.summaFaktiskNedS;
            utdata.statligInkomstSkatt = utdata.statligSkattEfterNedS;
            utdata.StatligSkattKap = utdata.kapSkattEfterNedS;
        }

        /// <summary>
        /// Kommunal fastighetsavgift and statlig fastighetsskatt. Small houses pay 0,75 % of the
        /// assessed value, at most the ceiling per value unit (6 000 kr indexed by the
        /// inkomstbasbelopp since 2008), half of both for half-fee houses; rental houses 0,3 %
        /// (half 0,15 %), sites of houses under construction 1 % (small houses) and 0,4 % (rental),
        /// premises 1 %, industry 0,5 %, hydro power 2,8 %, wind power 0,2 %. Those 65 or older
        /// and those with sickness compensation pay at most 4 % of their income on the small house.
        /// </summary>
        public virtual void FastighetsSkatt()
        {
            double tak = Kr(WinSkattConstants.Constants.GRUNDFASTIGHETSAVGIFT * indata.INKOMSTBASBELOPP / (double)WinSkattConstants.Constants.GRUND_IBB_2008) * Math.Max(1, indata.antalVardeEnheterFastighetsAvgift);
            double smahus = 0;
            if (indata.underlagFastighetsSkatt != 0)
            {
                bool hel = indata.helEllerHalvFastighetSkatt == 1;
                smahus = Math.Min(Kr((hel ? WinSkattConstants.Constants.HEL_SMAHUS_FASTIGHETSAVGIFT_PROCENT : WinSkattConstants.Constants.HALV_SMAHUS_FASTIGHETSAVGIFT_PROCENT) * indata.underlagFastighetsSkatt), hel ? tak : Kr(tak / 2));
            }
            smahus += Math.Min(Kr(WinSkattConstants.Constants.HEL_SMAHUS_FASTIGHETSAVGIFT_PROCENT * indata.smahusFullSkatt), tak) + Math.Min(Kr(WinSkattConstants.Constants.HALV_SMAHUS_FASTIGHETSAVGIFT_PROCENT * indata.smahusHalvSkatt), Kr(tak / 2));
            double ovrigt = Kr(WinSkattConstants.Constants.HEL_HYRES_FASTIGHETSAVGIFT_PROCENT * indata.hyreshusFullSkatt) + Kr(WinSkattConstants.Constants.HALV_HYRES_FASTIGHETSAVGIFT_PROCENT * indata.hyreshusHalvSkatt)
                          + Kr(WinSkattConstants.Constants.HEL_SMAHUS_FASTIGHETSAVGIFT_PROCENT * indata.smahusFullAvgift) + Kr(WinSkattConstants.Constants.HALV_SMAHUS_FASTIGHETSAVGIFT_PROCENT * indata.smahusHalvAvgift)
                          + Kr(WinSkattConstants.Constants.HEL_HYRES_FASTIGHETSAVGIFT_PROCENT * indata.hyreshusFullAvgift) + Kr(WinSkattConstants.Constants.HALV_HYRES_FASTIGHETSAVGIFT_PROCENT * indata.hyreshusHalvAvgift)
                          + Kr(WinSkattConstants.Constants.TOMTSMAHUS * indata.tomtSmahusHusUnderUppforande) + Kr(WinSkattConstants.Constants.TOMTHYRESHUSUNDERUPPFORANDE * indata.tomtHyreshusUnderUppforande)
                          + Kr(WinSkattConstants.Constants.FASTIGHETSSKATT_LOKALER_PROCENT * (indata.lokaler + indata.lokalerNy)) + Kr(WinSkattConstants.Constants.FASTIGHETSSKATT_INDUSTRI_PROCENT * (indata.industri + indata.industriNy))
                          + Kr(WinSkattConstants.Constants.FASTIGHETSSKATT_VATTENKRAFT_PROCENT * (indata.vattenkraft + indata.vattenkraftNy)) + Kr(WinSkattConstants.Constants.FASTIGHETSSKATT_VINDKRAFTVERK_PROCENT * (indata.vindkraftverk + indata.vindkraftverkNy));
            utdata.FastighetsSkatt = smahus + ovrigt;

            utdata.underlagFastighetReduktion = 0;
            utdata.reduktionFastighetsSkatt = 0;
            if ((IsPensionar() || indata.fortidsPension) && smahus > 0)
            {
                double golv = Kr(WinSkattConstants.Constants.GRUNDSPARRBELOPPFASTIGHETSAVGIFT * indata.BASBELOPP / (double)WinSkattConstants.Constants.GRUND_PBB_2008);
                utdata.underlagFastighetReduktion = Math.Max(Kr(0.04 * utdata.SkattepliktigInkomst) + Pos(Kr(0.04 * utdata.InkomstKap)), golv);
                utdata.reduktionFastighetsSkatt = Pos(smahus - utdata.underlagFastighetReduktion);
            }
        }

        /// <summary>
        /// Egenavgifter on active business income: each fee is its percent of the base (the income
        /// less sickness benefit; the old-age pension fee on the whole income). The sickness fee
        /// follows the chosen waiting days. Under 26: the reduced rates; 65 or older and born
        /// 1938 or later: only the old-age pension fee; born earlier: none. Nothing under 1 000 kr.
        /// </summary>
        public virtual void EgenAvgifter()
        {
            double underlag = Pos(indata.aktivNVH - indata.sjukpenningIAktivNVH);
            double alderUnderlag = Pos(indata.aktivNVH);
            bool ung = IsUngdom();

            double sjuk = indata.sjukforsakringsProcent_NY;
            if (indata.karensdagar_NY == 1) { sjuk = ung ? indata.SJUK_EN_KARENSDAG_UNG_NY : indata.SJUK_EN_KARENSDAG; }
            else if (indata.karensdagar_NY == 7) { sjuk = ung ? indata.SJUKFORSAKRINGS_PROCENT_UNG_NY : indata.SJUKFORSAKRINGS_PROCENT_NY; }
            else if (indata.karensdagar_NY == 14) { sjuk = ung ? indata.SJUK_FJORTON_KARENSDAGAR_UNG_NY : indata.SJUK_FJORTON_KARENSDAGAR; }
            else if (indata.karensdagar_NY == 30) { sjuk = ung ? indata.SJUK_TRETTIO_KARENSDAGAR_UNG_NY : indata.SJUK_TRETTIO_KARENSDAGAR_NY; }
            else if (indata.karensdagar_NY == 60) { sjuk = ung ? indata.SJUK_SEXTIO_KARENSDAGAR_UNG_NY : indata.SJUK_SEXTIO_KARENSDAGAR; }
            else if (indata.karensdagar_NY == 90) { sjuk = ung ? indata.SJUK_NITTIO_KARENSDAGAR_UNG_NY : indata.SJUK_NITTIO_KARENSDAGAR; }
            indata.sjukforsakringsProcent_NY = ung ? indata.sjukforsakringsProcent_NY : sjuk;
            if (ung)
            {
                indata.sjukforsakringsProcent_Ung = sjuk;
            }

            utdata.currentSjukforsakringsProcent_NY = sjuk;
            utdata.currentSjukforsakringsProcent = sjuk;
            utdata.currentArbetsSkadeProcent = ung ? indata.arbetsSkadeProcent_Ung : indata.arbetsSkadeProcent;
            utdata.currentArbetsmarknadsAvgiftsProcent = ung ? indata.arbetsmarknadsAvgiftsProcent_Ung : indata.arbetsmarknadsAvgiftsProcent;
            utdata.currentLoneAvgiftsProcent = ung ? indata.loneAvgiftsProcent_Ung : indata.loneAvgiftsProcent;
            utdata.currentEfterlevandeAvgiftProcent = ung ? indata.efterlevandeProcent_Ung : indata.efterlevandeProcent;
            utdata.currentAldersAvgiftProcent = ung ? indata.aldersProcent_Ung : indata.aldersProcent;
            utdata.currentForaldraForsakringsAvgiftProcent = ung ? indata.foraldraForsakringsProcent_Ung : indata.foraldraForsakringsProcent;

            utdata.egenAvgiftsProcentAndrat = indata.sjukforsakringsProcent_NY != indata.sparadSjukforsakringsProcent_NY
                                            || indata.arbetsSkadeProcent != indata.sparadArbetsSkadeProcent
                                            || indata.arbetsmarknadsAvgiftsProcent != indata.sparadArbetsmarknadsAvgiftsProcent
                                            || indata.loneAvgiftsProcent != indata.sparadLoneAvgiftsProcent
                                            || indata.efterlevandeProcent != indata.sparadEfterlevandeProcent
                                            || indata.aldersProcent != indata.sparadAldersProcent
                                            || indata.foraldraForsakringsProcent != indata.sparadForaldraForsakringsProcent;

            bool pensionar = IsPensionar() || indata.helAldersPension;
            bool ingaAvgifter = indata.ingaEgenAvgifter || indata.avliditUnderAret || indata.dodsbo || indata.dodsbo1991EllerTidigare
                                || alderUnderlag < 1000 || (IsPensionar() && !IsBorn1938OrLater());
            bool baraAlder = !ingaAvgifter && pensionar;

            utdata.currentSjukforsakringsAvgift = Kr(underlag * utdata.currentSjukforsakringsProcent_NY / 100.0);
            utdata.currentArbetsSkadeAvgift = Kr(underlag * utdata.currentArbetsSkadeProcent / 100.0);
            utdata.currentArbetsmarknadsAvgift = Kr(underlag * utdata.currentArbetsmarknadsAvgiftsProcent / 100.0);
            utdata.currentLoneAvgift = Kr(underlag * utdata.currentLoneAvgiftsProcent / 100.0);
            utdata.currentEfterlevandeAvgift = Kr(underlag * utdata.currentEfterlevandeAvgiftProcent / 100.0);
            utdata.currentAldersAvgift = Kr(alderUnderlag * utdata.currentAldersAvgiftProcent / 100.0);
            utdata.currentForaldraForsakringsAvgift = Kr(underlag * utdata.currentForaldraForsakringsAvgiftProcent / 100.0);

            bool alla = !ingaAvgifter && !baraAlder;
            utdata.sjukforsakringsAvgift = alla ? utdata.currentSjukforsakringsAvgift : 0;
            utdata.arbetsSkadeAvgift = alla ? utdata.currentArbetsSkadeAvgift : 0;
            utdata.arbetsmarknadsAvgift = alla ? utdata.currentArbetsmarknadsAvgift : 0;
            utdata.loneAvgift = alla ? utdata.currentLoneAvgift : 0;
            utdata.efterlevandeAvgift = alla ? utdata.currentEfterlevandeAvgift : 0;
            utdata.foraldraForsakringsAvgift = alla ? utdata.currentForaldraForsakringsAvgift : 0;
            utdata.aldersAvgift = ingaAvgifter ? 0 : utdata.currentAldersAvgift;
            utdata.allmanSjukforsakringsavgift = utdata.sjukforsakringsAvgift;

            utdata.currentSjukforsakringsAvgiftEfterNeds = utdata.sjukforsakringsAvgift;
            utdata.currentArbetsSkadeAvgiftEfterNeds = utdata.arbetsSkadeAvgift;
            utdata.currentArbetsmarknadsAvgiftEfterNeds = utdata.arbetsmarknadsAvgift;
            utdata.currentLoneAvgiftEfterNeds = utdata.loneAvgift;
            utdata.currentEfterlevandeAvgiftEfterNeds = utdata.efterlevandeAvgift;
            utdata.currentAldersAvgiftEfterNeds = utdata.aldersAvgift;
            utdata.currentForaldraForsakringsAvgiftEfterNeds = utdata.foraldraForsakringsAvgift;

            utdata.nedsGenerell = 0;
            utdata.nedsGenerellSumma = 0;
            utdata.nedsattningStodomrade = 0;
            utdata.summaStodomrade = 0;
            utdata.totalNedsEgenAvg = 0;
            utdata.totalEgenAvgProcent = 0;
            utdata.totalEgenAvgKronor = 0;
            utdata.egenAvgifter = 0;
            if (!ingaAvgifter)
            {
                EgenAvgifterNedSattning(underlag);
            }

            // Särskild löneskatt: on pension costs and passive business income 24,26 %; for those
            // 65 or older at the start of the year 6,15 % on their active and passive income.
            utdata.loneSkatt = Kr((Pos(indata.underlagPensionskostnader) + Pos(indata.underlagPensionsPremieSkatt)) * indata.LONESKATTS_PROCENT / 100.0);
            if (IsPensionar())
            {
                utdata.sarskildLoneSkatt = Kr((Pos(indata.aktivNVH) + Pos(indata.passivNVH)) * indata.LOWER_LONESKATTS_PROCENT / 100.0);
            }
            else
            {
                utdata.sarskildLoneSkatt = Kr(Pos(indata.passivNVH - indata.sjukpenningIPassivNVH) * indata.LONESKATTS_PROCENT / 100.0);
            }
        }

        /// <summary>
        /// Reductions of the egenavgifter: in a support area (stodOmradesProcent 10) 10 % of the
        /// base, at most 18 000 kr, within what remains of the 85 200 kr allowed for employer and
        /// own fees together; the general reduction 7,5 % of a base above 40 000 kr, at most
        /// 15 000 kr (not for pensioners, the young, estates). The reductions are taken from the
        /// fees in order, never from the old-age pension fee.
        /// </summary>
        public virtual void EgenAvgifterNedSattning(double underlag)
        {
            bool ung = IsUngdom();
            bool baraAlder = IsPensionar() || indata.helAldersPension;
            if (baraAlder)
            {
                utdata.totalEgenAvgProcent = utdata.currentAldersAvgiftProcent;
                utdata.totalEgenAvgKronor = utdata.aldersAvgift;
                utdata.egenAvgifter = utdata.aldersAvgift;
                return;
            }
            utdata.totalEgenAvgProcent = utdata.currentSjukforsakringsProcent_NY + utdata.currentArbetsSkadeProcent + utdata.currentArbetsmarknadsAvgiftsProcent
                                       + utdata.currentLoneAvgiftsProcent + utdata.currentEfterlevandeAvgiftProcent + utdata.currentAldersAvgiftProcent
                                       + utdata.currentForaldraForsakringsAvgiftProcent;
            utdata.totalEgenAvgKronor = utdata.sjukforsakringsAvgift + utdata.arbetsSkadeAvgift + utdata.arbetsmarknadsAvgift + utdata.loneAvgift
                                      + utdata.efterlevandeAvgift + utdata.aldersAvgift + utdata.foraldraForsakringsAvgift;

            if (indata.stodOmradesProcent == 10)
            {
                double stodUnderlag = indata.underlagForetagsStod > 0 ? indata.underlagForetagsStod : underlag;
                utdata.nedsattningStodomrade = Math.Min(0.10 * stodUnderlag, 18000);
            }
            utdata.summaStodomrade = Pos(Math.Min(85200 - (indata.nedsStodomradeArbAvg + indata.nedsStodomradeEgenavg), utdata.nedsattningStodomrade));

            double generell = 0;
            if (!ung && !indata.dodsbo && !indata.dodsbo1991EllerTidigare)
            {
                if (indata.raknarGenerellNedsAuto)
                {
                    utdata.nedsGenerell = underlag > 40000 ? Math.Min(Kr(underlag * 0.075), 15000) : 0;
                    // A partner's reduction already used in a partnership or company counts against
                    // the same 15 000 kr.
                    utdata.nedsGenerellSumma = Pos(Math.Min(utdata.nedsGenerell, 15000 - indata.nedsGenerellDelagare - indata.nedsGenerellDelagareHB));
                    generell = utdata.nedsGenerellSumma;
                }
                else
                {
                    indata.nedsGenerellSjalvSumma = Math.Min(Pos(indata.nedsGenerellSjalvSumma), 15000);
                    generell = indata.nedsGenerellSjalvSumma;
                }
            }

            double pool = utdata.summaStodomrade + generell;
            double totalUtanAlder = utdata.totalEgenAvgKronor - utdata.aldersAvgift;
            utdata.totalNedsEgenAvg = Math.Min(pool, totalUtanAlder);
            utdata.egenAvgifter = Pos(utdata.totalEgenAvgKronor - utdata.totalNedsEgenAvg);

            pool = utdata.totalNedsEgenAvg;
            utdata.currentLoneAvgiftEfterNeds = TaAv(utdata.loneAvgift, ref pool);
            utdata.currentSjukforsakringsAvgiftEfterNeds = TaAv(utdata.sjukforsakringsAvgift, ref pool);
            utdata.currentForaldraForsakringsAvgiftEfterNeds = TaAv(utdata.foraldraForsakringsAvgift, ref pool);
            utdata.currentArbetsSkadeAvgiftEfterNeds = TaAv(utdata.arbetsSkadeAvgift, ref pool);
            utdata.currentEfterlevandeAvgiftEfterNeds = TaAv(utdata.efterlevandeAvgift, ref pool);
            utdata.currentArbetsmarknadsAvgiftEfterNeds = TaAv(utdata.arbetsmarknadsAvgift, ref pool);
            utdata.currentAldersAvgiftEfterNeds = utdata.aldersAvgift;
        }

        /// <summary>
        /// Tax reductions in their legal order, each at most what is left of the taxes it may
        /// reduce (municipal and state income tax, capital tax, property tax): allmän
        /// pensionsavgift (in full), property fee limitation, deficit of capital (30 % of up to
        /// 100 000 kr, 21 % above), job tax credit, seaman's reduction, home services (ROT/RUT, at
        /// most 50 000 kr) and gifts (25 % of at least 2 000 kr, at most 1 500 kr).
        /// </summary>
        public virtual void Skattereduktion()
        {
            double tak = utdata.KommunalSkatt + utdata.statligInkomstSkatt + utdata.StatligSkattKap + utdata.FastighetsSkatt;
            utdata.takReduktion = tak;
            double kvar = tak;

            utdata.reduktionPensionsAvgift = Ta(utdata.pensionsAvgift, ref kvar);
            utdata.reduktionFastighetsSkatt = Ta(utdata.reduktionFastighetsSkatt, ref kvar);

            double underskott = Pos(-utdata.InkomstKap);
            double kapital = Kr(0.30 * Math.Min(underskott, 100000) + 0.21 * Pos(underskott - 100000));
            utdata.reduktionKapital = Ta(kapital, ref kvar);

            double jobb = CalcJobbSkattReduction();
            utdata.reduktionJobbSkatteAvdrag = Ta(jobb, ref kvar);
            utdata.reduktionForvarvsInkomst = utdata.reduktionJobbSkatteAvdrag;

            double sjo = Ta(Pos(indata.sjoSjoinkomstReduktion), ref kvar);
            utdata.reduktionROTRUT = Ta(Math.Min(Pos(indata.prelReduktionROTRUT) + Pos(indata.tillgodofordRedHUS), 50000), ref kvar);
            double gava = Pos(indata.reduktionGava) >= 2000 ? Math.Min(Kr(0.25 * indata.reduktionGava), 1500) : 0;
            utdata.reduktionGava = Ta(gava, ref kvar);
            utdata.reduktionByggnadsArbeten = 0;

            utdata.maxReduktion = utdata.pensionsAvgift + utdata.reduktionFastighetsSkatt + kapital + jobb + Pos(indata.sjoSjoinkomstReduktion)
                                + Math.Min(Pos(indata.prelReduktionROTRUT) + Pos(indata.tillgodofordRedHUS), 50000) + gava;
            utdata.skatteReduktion = tak - kvar;
            utdata.kvatAttUtnytja = kvar;
        }

        /// <summary>
        /// Jobbskatteavdrag 2013. Under 65: the earned income above the basic deduction in steps of
        /// the prisbasbelopp (up to 0,91; 0,91 + 33,2 % up to 2,72; 1,511 + 11,1 % up to 7,0; 1,986
        /// above) times the municipal rate. 65 or older: 20 % of income up to 100 000 kr, 15 000 +
        /// 5 % up to 300 000 kr, 30 000 kr above. By the months in Sweden, at most the municipal tax
        /// left after the pension fee reduction.
        /// </summary>
        public virtual double CalcJobbSkattReduction()
        {
            double ai = Floor100(Pos(indata.underlagJobbSkatteavdrag));
            if (ai == 0 || indata.manaderISverige == 0 || indata.dodsbo || indata.dodsbo1991EllerTidigare)
            {
                return 0;
            }
            double pbb = indata.BASBELOPP;
            double manader = indata.manaderISverige / 12.0;
            double ki = indata.kommunalSkatteSats / 100.0;
            double avdrag;
            if (IsPensionar())
            {
                if (ai <= 100000) { avdrag = 0.2 * ai; }
                else if (ai <= 300000) { avdrag = 15000 + 0.05 * ai; }
                else { avdrag = 30000; }
                avdrag *= manader;
            }
            else
            {
                double grund;
                if (ai <= 0.91 * pbb) { grund = ai; }
                else if (ai <= 2.72 * pbb) { grund = 0.91 * pbb + 0.332 * (ai - 0.91 * pbb); }
                else if (ai <= 7.0 * pbb) { grund = 1.511 * pbb + 0.111 * (ai - 2.72 * pbb); }
                else { grund = 1.986 * pbb; }
                avdrag = Pos(grund - utdata.grundAvdrag) * ki * manader;
            }
            double pensionsReduktion = Floor100(Pos(utdata.pensionsAvgift));
            avdrag = Math.Min(avdrag, Pos(indata.kommunalInkomstSkatt - Pos(pensionsReduktion - utdata.statligInkomstSkatt - utdata.StatligSkattKap - utdata.FastighetsSkatt)));
            return Kr(Pos(avdrag));
        }

        /// <summary>
        /// Avkastningsskatt: 15 % and 27 % of the two yield bases.
        /// </summary>
        public virtual void AvkastningsSkatt()
        {
            utdata.avkastningsSkatt = Kr(WinSkattConstants.Constants.AVKASTNINGS_PROCENT_150 * Pos(indata.underlagAvkastningsSkatt_15)) + Kr(WinSkattConstants.Constants.AVKASTNINGS_PROCENT_270 * Pos(indata.underlagAvkastningsSkatt_27));
        }

        /// <summary>
        /// Foreign tax. Credit method: the foreign tax paid is credited up to the spärrbelopp, the
        /// Swedish tax that falls on the foreign income in proportion to the whole income. Exempt
        /// method: the Swedish tax on the foreign income is taken off. Amounts entered by hand take
        /// precedence.
        /// </summary>
        public virtual void UtlSkatt()
        {
            double forvarv = utdata.TaxeradForvarvsInkomst;
            double andelForvarv = forvarv > 0 ? Math.Min(1.0, Pos(indata.utlForvarsInk) / forvarv) : 0;
            double andelKapital = utdata.InkomstKap > 0 ? Math.Min(1.0, Pos(indata.utlKapitalInk) / utdata.InkomstKap) : 0;

            utdata.utlStKomSkatt = Kr(utdata.KommunalSkatt * andelForvarv);
            utdata.utlStInkSkatt = Kr(utdata.statligInkomstSkatt * andelForvarv);
            utdata.utlStFastSkatt = Kr(utdata.FastighetsSkatt * andelForvarv);
            utdata.utlStKapSkatt = Kr(utdata.StatligSkattKap * andelKapital);
            utdata.utlSparrBelopp = utdata.utlStKomSkatt + utdata.utlStInkSkatt + utdata.utlStKapSkatt;

            double betaldOvrig = indata.utlManBeloppOvrigSkatt != 0 ? indata.utlManBeloppOvrigSkatt : indata.utlBetOvrigSkatt;
            double betaldKapital = indata.utlManBeloppKapitalSkatt != 0 ? indata.utlManBeloppKapitalSkatt : indata.utlBetKapitalSkatt;
            double betaldAvkastning = Pos(indata.utlManBeloppAvkastningsSkatt);

            utdata.utlAvrakning = 0;
            utdata.utlExempSkatt = 0;
            if (indata.utlMetodCredit)
            {
                utdata.utlAvrakning = Math.Min(Pos(betaldOvrig) + Pos(betaldKapital), utdata.utlSparrBelopp) + Math.Min(betaldAvkastning, utdata.avkastningsSkatt);
            }
            else
            {
                utdata.utlExempSkatt = utdata.utlStKomSkatt + utdata.utlStInkSkatt;
            }
            utdata.utlSkattAnvands = utdata.utlAvrakning > 0 || utdata.utlExempSkatt > 0;
        }

        /// <summary>
        /// Total taxes and the final tax (slutlig skatt) after the reductions and foreign tax; with
        /// choice 4 (income raised by 1 000 kr) the totals are kept, and the next plain run turns
        /// them into marginal tax in percent.
        /// </summary>
        public virtual void Skatter()
        {
            utdata.summaSkatt = utdata.KommunalSkatt + utdata.statligInkomstSkatt + utdata.StatligSkattKap + utdata.FastighetsSkatt
                              + utdata.avkastningsSkatt + utdata.expansionsmedelsSkatt + utdata.egenAvgifter + utdata.loneSkatt
                              + utdata.sarskildLoneSkatt + utdata.pensionsAvgift;
            utdata.slutligSkatt = utdata.summaSkatt - utdata.skatteReduktion - utdata.utlAvrakning - utdata.utlExempSkatt;
            utdata.summaTaxUnderlag = utdata.SkattepliktigInkomst + Pos(utdata.InkomstKap);

            double[] varden = { utdata.slutligSkatt, utdata.KommunalSkatt, utdata.statligInkomstSkatt, utdata.egenAvgifter + utdata.loneSkatt + utdata.sarskildLoneSkatt, utdata.pensionsAvgift, utdata.skatteReduktion };
            if (choice == 4)
            {
                utdata.marginalSkattSlutligSkatt = varden[0];
                utdata.marginalSkattKommunalSkatt = varden[1];
                utdata.marginalSkattStatligSkatt = varden[2];
                utdata.marginalSkattEgenavgLoneskatt = varden[3];
                utdata.marginalSkattPensionsavgift = varden[4];
                utdata.marginalSkattSkatteReduktion = varden[5];
                marginalHojdKord = true;
            }
            else if (marginalHojdKord)
            {
                // Tax on the extra 1 000 kr, as percent.
                utdata.marginalSkattSlutligSkatt = (utdata.marginalSkattSlutligSkatt - varden[0]) / 10.0;
                utdata.marginalSkattKommunalSkatt = (utdata.marginalSkattKommunalSkatt - varden[1]) / 10.0;
                utdata.marginalSkattStatligSkatt = (utdata.marginalSkattStatligSkatt - varden[2]) / 10.0;
                utdata.marginalSkattEgenavgLoneskatt = (utdata.marginalSkattEgenavgLoneskatt - varden[3]) / 10.0;
                utdata.marginalSkattPensionsavgift = (utdata.marginalSkattPensionsavgift - varden[4]) / 10.0;
                utdata.marginalSkattSkatteReduktion = (utdata.marginalSkattSkatteReduktion - varden[5]) / 10.0;
                marginalHojdKord = false;
            }
        }

        /// <summary>
        /// Preliminary tax paid: A-tax withheld, F- and special A-tax, tax on control statements and
        /// other preliminary tax. When the amount comes from the preliminary return
        /// (getFromPreliminar) the amount already in the output is kept.
        /// </summary>
        public virtual void PreliminarSkatt()
        {
            utdata.SumNRV_KL_KU = indata.Fskatt + indata.SAskatt + indata.KU_KLskatt;
            utdata.SumK10_RU_KU = indata.RUFR_KUskatt;
            if (!indata.getFromPreliminar)
            {
                utdata.preliminarSkatt = indata.preliminarASkatt + indata.preliminarFSkatt + indata.preliminarKSkatt
                                       + utdata.SumNRV_KL_KU + utdata.SumK10_RU_KU + indata.ovrigPrelskatt;
            }
            utdata.summaFyllnadsinbetalningar = indata.betaltSenastFeb10 + indata.betaltSenastMaj03 + indata.betaltSenastJun30;
        }

        /// <summary>
        /// Interest on the tax account (kostnadsränta/intäktsränta) for the difference between the
        /// final tax and what was paid, from the day after the base-rate date to the payment (or
        /// decision) date: the cost rate is the base rate, at least 1,25 %, the income rate 45 % of
        /// the base rate. Payments made by 12 February and the balance on the tax account carry no interest. kiRanta is
        /// positive for income interest. Without automatic calculation the entered interest stays.
        /// </summary>
        public virtual void KIRanta()
        {
            double basRanta = indata.kiRantaBasRantaAndrat != 0 ? indata.kiRantaBasRantaAndrat : indata.kiRantaBasRanta;
            string franDatum = string.IsNullOrEmpty(indata.kiRantaBasRantaDatumAndrat) ? indata.kiRantaBasRantaDatum : indata.kiRantaBasRantaDatumAndrat;
            string tillDatum = !string.IsNullOrEmpty(indata.kiRantaBetalningDatum) ? indata.kiRantaBetalningDatum
                             : (!string.IsNullOrEmpty(indata.kiRantaKomplDatum2) ? indata.kiRantaKomplDatum2 : indata.kiRantaBeslutsDatum);

            double diff = utdata.slutligSkatt - utdata.preliminarSkatt - Pos(indata.betaltSenastFeb10) - Pos(indata.saldoPaSkattekonto);
            double dagar = Dagar(franDatum, tillDatum);
            double ranta;
            if (diff > 0)
            {
                // Kvarskatt up to 30 000 kr paid by 3 May carries no interest.
                double rantebar = Pos(diff - Math.Min(30000, Pos(indata.betaltSenastMaj03)));
                ranta = 0 - Kr(rantebar * Math.Max(basRanta, 0.0125) * dagar / 365.0);
            }
            else
            {
                ranta = Kr(-diff * Pos(0.45 * basRanta) * dagar / 365.0);
            }
            indata.kiRantaBeraknad = ranta;
            if (indata.kiRantaAutoCalculate)
            {
                indata.kiRanta = ranta;
            }
            utdata.kiRantaIsIntakt = indata.kiRanta > 0;
        }

        /// <summary>
        /// Kvarskatt or överskjutande skatt: final tax less preliminary tax and additional
        /// payments, plus the late-filing fee; then the amount to pay or get back after interest.
        /// </summary>
        public virtual void OverskottsRantaEllerKvarSkatteAvgift()
        {
            double diff = utdata.slutligSkatt - utdata.preliminarSkatt - utdata.summaFyllnadsinbetalningar + indata.forseningsAvgift;
            utdata.kvarSkatt = diff >= 0;
            utdata.overskottEllerKvarSkatt = Math.Abs(diff);
            utdata.overskottsRantaEllerKvarSkatteAvgift = Math.Abs(indata.kiRanta);
            double summa = diff - indata.kiRanta;
            utdata.attBetala = summa >= 0;
            utdata.attBetalaEllerAttAterfa = Math.Abs(summa);
            utdata.kvarSkattAvgift = utdata.kvarSkatt && indata.kiRanta < 0;
        }

        /// <summary>
        /// The two layers of the state income tax for the specification.
        /// </summary>
        public virtual void StatligSkattSpec()
        {
            utdata.statligSkatt20Underlag = Pos(utdata.SkattepliktigInkomst - indata.BRYTPUNKT);
            utdata.statligSkatt20Skatt = Kr(utdata.statligSkatt20Underlag * indata.INKOMST_PROCENT);
            utdata.statligSkatt25Underlag = Pos(utdata.SkattepliktigInkomst - indata.BRYTPUNKT_HIGH);
            utdata.statligSkatt25Skatt = Kr(utdata.statligSkatt25Underlag * (indata.INKOMST_PROCENT_HIGH - indata.INKOMST_PROCENT));
        }

        #endregion

        #region Helpers

        protected static double Pos(double value)
        {
            return value > 0 ? value : 0;
        }

        protected static double Floor100(double value)
        {
            return Kr(value / 100.0) * 100.0;
        }

        /// <summary>
        /// Rounds down to whole kronor; a product such as 108 400 × 5 % that the binary fraction
        /// leaves a hair under 5 420 still counts as 5 420.
        /// </summary>
        protected static double Kr(double value)
        {
            return Math.Floor(Math.Round(value, 6));
        }

        protected static double RoundUp100(double value)
        {
            return Math.Ceiling(Math.Round(value, 6) / 100.0) * 100.0;
        }

        protected static double Round100(double value)
        {
            return Math.Round(value / 100.0, MidpointRounding.AwayFromZero) * 100.0;
        }

        /// <summary>
        /// Takes at most what is left from the pool and returns what was taken.
        /// </summary>
        protected static double Ta(double belopp, ref double kvar)
        {
            double tagen = Math.Min(Pos(belopp), Pos(kvar));
            kvar -= tagen;
            return tagen;
        }

        /// <summary>
        /// Lowers a fee by what is left of the reduction pool and returns the fee after it.
        /// </summary>
        protected static double TaAv(double avgift, ref double pool)
        {
            double tagen = Math.Min(Pos(avgift), Pos(pool));
            pool -= tagen;
            return avgift - tagen;
        }

        protected static double Ar(string ar)
        {
            double varde;
            return double.TryParse(ar, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out varde) ? varde : 0;
        }

        /// <summary>
        /// Days between two yyyyMMdd dates, 0 when either is missing or the second is earlier.
        /// </summary>
        protected static double Dagar(string fran, string till)
        {
            DateTime f;
            DateTime t;
            string[] format = { "yyyyMMdd", "yyyy-MM-dd" };
            if (!DateTime.TryParseExact((fran ?? "").Trim(), format, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out f)
                || !DateTime.TryParseExact((till ?? "").Trim(), format, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out t))
            {
                return 0;
            }
            return Pos((t - f).TotalDays);
        }

        #endregion
    }
}
