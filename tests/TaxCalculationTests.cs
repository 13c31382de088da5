/*
 * Checks the tax calculators by filling their input objects, running Compute and comparing the
 * output fields with hand-worked amounts. Person, Lontagare and Run build and run a Fysiker
 * calculation at a 32 % municipal rate. The Aktiebolag, Stiftelse, Handelsbolag and Fysiker_New
 * tests build their own input and output pairs. Results are read from the output object passed to
 * the constructor. Handelsbolag also reads tax fields set on its output object and writes its
 * interest back into the input.
 */
using SkatteberakningAt2013;
using SkatteberakningMain;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The tax calculators run headless, as the debit list page runs Fysiker_New: input objects
    /// filled by the test, the real Compute, the taxes the 2013 (and for Fysiker_New 2014) rules
    /// give. Municipal rate 32 % throughout.
    /// </summary>
    public class TaxCalculationTests
    {
        /// <summary>
        /// The personal number begins with the birth year that the age-dependent tests vary: 1970
        /// for working age, 1940 for the pensioner and 1990 for the young sole trader.
        /// </summary>
        private static Fysiker_Indata Person(string pNr)
        {
            Fysiker_Indata indata = new Fysiker_Indata();
            indata.pNr = pNr;
            indata.kommunalSkatteSats = 32.0;
            return indata;
        }

        private static Fysiker_Utdata Run(Fysiker_Indata indata)
        {
            Fysiker_Utdata utdata = new Fysiker_Utdata();
            new Fysiker(indata, utdata).Compute();
            return utdata;
        }

        /// <summary>
        /// The same wage goes into earned income, employment income and the job-tax-credit base, so
        /// one wage passes through each of those rules.
        /// </summary>
        private static Fysiker_Indata Lontagare(double lon)
        {
            Fysiker_Indata indata = Person("19700101-1234");
            indata.inkomstTjanst = lon;
            indata.inkomstAnstallning = lon;
            indata.underlagJobbSkatteavdrag = lon;
            return indata;
        }

        [Fact]
        public void WageEarnerPaysMunicipalTaxLessJobTaxCredit()
        {
            Fysiker_Indata indata = Lontagare(400000);
            indata.preliminarASkatt = 100000;

            Fysiker_Utdata utdata = Run(indata);

            // 0,293 × 44 500 rounded up to 100; 386 900 × 32 %; 7 % pension fee, credited in full;
            // job tax credit (1,986 × 44 500 − 13 100) × 32 %.
            Assert.Equal(13100, utdata.grundAvdrag);
            Assert.Equal(386900, utdata.SkattepliktigInkomst);
            Assert.Equal(123808, utdata.KommunalSkatt);
            Assert.Equal(0, utdata.statligInkomstSkatt);
            Assert.Equal(28000, utdata.pensionsAvgift);
            Assert.Equal(24088, utdata.reduktionJobbSkatteAvdrag);
            // Traced: 123 808 + 28 000 pension fee − 28 000 credit − 24 088 = 99 720. The
            // preliminary 100 000 exceeds that by 280, so no tax remains to pay.
            Assert.Equal(99720, utdata.slutligSkatt);
            Assert.False(utdata.kvarSkatt);
            Assert.Equal(280, utdata.overskottEllerKvarSkatt);
        }

        [Fact]
        public void PensionerGetsTheRaisedBasicDeduction()
        {
            Fysiker_Indata indata = Person("19400101-1234");
            indata.inkomstTjanst = 200000;
            indata.erhallenPension = 200000;

            Fysiker_Utdata utdata = Run(indata);

            // 62 500 is the raised basic deduction, and 44 000 equals (200 000 − 62 500) × 32 %.
            // With no employment income the pension fee is 0.
            Assert.Equal(62500, utdata.grundAvdrag);
            Assert.Equal(34300, utdata.sarskiltAvdrag);
            Assert.Equal(0, utdata.pensionsAvgift);
            Assert.Equal(44000, utdata.slutligSkatt);
        }

        [Fact]
        public void SoleTraderPaysOwnContributionsAfterTheGeneralReduction()
        {
            Fysiker_Indata indata = Person("19700101-1234");
            indata.aktivNVH = 300000;
            indata.underlagJobbSkatteavdrag = 300000;

            Fysiker_Utdata utdata = Run(indata);

            // 28,97 % fee by fee is 86 910; 7,5 % of 300 000 is capped at 15 000.
            Assert.Equal(86910, utdata.totalEgenAvgKronor);
            Assert.Equal(15000, utdata.totalNedsEgenAvg);
            // Own contributions are the fee total less the reduction: 86 910 − 15 000 = 71 910.
            // The pension fee is 7 % of 300 000, which is 21 000.
            Assert.Equal(71910, utdata.egenAvgifter);
            Assert.Equal(21000, utdata.pensionsAvgift);
            Assert.Equal(22049, utdata.reduktionJobbSkatteAvdrag);
            Assert.Equal(140037, utdata.slutligSkatt);
        }

        [Fact]
        public void CapitalSurplusIsTaxedAndDeficitReducesTheTax()
        {
            Fysiker_Indata indata = Lontagare(400000);
            indata.beskattningsbarInkomstKap = 50050;
            Fysiker_Utdata overskott = Run(indata);
            // The capital income of 50 050 is cut to the whole hundred, 50 000, and 30 % of that
            // gives 15 000, which adds to the wage case's 99 720.
            Assert.Equal(50000, overskott.InkomstKap);
            Assert.Equal(15000, overskott.StatligSkattKap);
            Assert.Equal(99720 + 15000, overskott.slutligSkatt);

            // The same input object is rerun with a deficit, so only the capital part differs from
            // the first run.
            indata.beskattningsbarInkomstKap = -150000;
            Fysiker_Utdata underskott = Run(indata);
            // 30 % of 100 000 and 21 % of the 50 000 above.
            Assert.Equal(40500, underskott.reduktionKapital);
            Assert.Equal(99720 - 40500, underskott.slutligSkatt);
        }

        [Fact]
        public void CompanyPaysTwentyTwoPercentInWholeHundreds()
        {
            Aktiebolag_Indata indata = new Aktiebolag_Indata();
            Aktiebolag_Utdata utdata = new Aktiebolag_Utdata();
            indata.underlagBolagsSkatt = 1000050;
            indata.underlagPensionskostnader2426 = 100000;
            indata.preliminarSkatt = 200000;

            new Aktiebolag(indata, utdata).Compute();

            // 1 000 050 is cut to 1 000 000, and 22 % of that gives 220 000. 24,26 % of the 100
            // 000 pension costs is 24 260. With 200 000 paid, 44 260 remains, so kvarSkatt is
            // true.
            Assert.Equal(220000, utdata.bolagsSkatt);
            Assert.Equal(24260, utdata.loneSkatt);
            Assert.Equal(244260, utdata.slutligSkatt);
            Assert.True(utdata.kvarSkatt);
            Assert.Equal(44260, utdata.overskottEllerKvarSkatt);
        }

        [Fact]
        public void PublicBenefitFoundationGetsItsBasicDeduction()
        {
            Stiftelse_Indata indata = new Stiftelse_Indata();
            Stiftelse_Utdata utdata = new Stiftelse_Utdata();
            indata.UnderlagBolagsSkatt = 115000;
            indata.StiftelseAllman = true;
            indata.PreliminarSkatt = 30000;

            new Stiftelse(indata, utdata).Compute();

            // 22 000 is 22 % of 100 000, so 15 000 of the 115 000 base stays untaxed. 30 000 paid
            // less 22 000 leaves 8 000 to get back.
            Assert.Equal(22000, utdata.BolagsSkatt);
            Assert.False(utdata.kvarSkatt);
            Assert.Equal(8000, utdata.overskottEllerKvarSkatt);
        }

        [Fact]
        public void PartnershipPaysCostInterestOnTheRemainingTax()
        {
            Handelsbolag_Indata indata = new Handelsbolag_Indata();
            Handelsbolag_Utdata utdata = new Handelsbolag_Utdata();
            // The remaining tax comes from the output fields set before Compute: 30 000 − 10 000 =
            // 20 000.
            utdata.slutligSkatt = 30000;
            utdata.preliminarSkatt = 10000;
            indata.kiRantaBeslutsDatum = "20140503";

            new Handelsbolag(indata, utdata).Compute();

            // 20 000 × 1,25 % for the 80 days from 12 February.
            Assert.Equal(-54, indata.kiRanta);
            // The interest works out to about 54.79 and is expected as −54, with the decimals
            // dropped. The negative sign and kiRantaIsIntakt false mark it as a cost.
            Assert.False(utdata.kiRantaIsIntakt);
        }

        [Fact]
        public void NextYearCalculationUsesTheNewJobTaxCreditSteps()
        {
            Fysiker_Indata_New indata = new Fysiker_Indata_New();
            Fysiker_Utdata_New utdata = new Fysiker_Utdata_New();
            indata.pNr = "19700101-1234";
            indata.kommunalSkatteSats = 32.0;
            indata.inkomstTjanst = 400000;
            indata.inkomstAnstallning = 400000;
            indata.underlagJobbSkatteavdrag = 400000;

            new Fysiker_New(indata, utdata).Compute();

            // (2,155 × 44 400 − 13 100) × 32 %.
            Assert.Equal(26426, utdata.reduktionJobbSkatteAvdrag);
            // Municipal tax is 123 808 as in 2013, and the pension fee and its credit cancel,
            // leaving 123 808 − 26 426.
            Assert.Equal(123808 + 28000 - 28000 - 26426, utdata.slutligSkatt);
        }

        [Fact]
        public void StateTaxTakesTwentyAndTwentyFivePercentAboveTheBreakpoints()
        {
            Fysiker_Utdata utdata = Run(Lontagare(713100));

            // 713 100 less the 13 100 basic deduction gives 700 000. 20 % of 286 800 is 57 360 and
            // 25 % of 21 680 is 5 420, which sum to 62 780.
            Assert.Equal(700000, utdata.SkattepliktigInkomst);
            Assert.Equal(57360, utdata.statligSkatt20Skatt);
            Assert.Equal(5420, utdata.statligSkatt25Skatt);
            Assert.Equal(62780, utdata.statligInkomstSkatt);
        }

        [Fact]
        public void PensionFeeHasAFloorAndACeiling()
        {
            // A wage of 18 000 falls under the floor and pays no fee. For 600 000 the fee stops at
            // 32 000 instead of the 42 000 that 7 % would give.
            Assert.Equal(0, Run(Lontagare(18000)).pensionsAvgift);
            // 7 % of 8,07 inkomstbasbelopp, to the nearest 100.
            Assert.Equal(32000, Run(Lontagare(600000)).pensionsAvgift);
        }

        [Fact]
        public void YoungSoleTraderPaysReducedFeesWithoutGeneralReduction()
        {
            Fysiker_Indata indata = Person("19900101-1234");
            indata.aktivNVH = 100000;

            Fysiker_Utdata utdata = Run(indata);

            // 14,89 %: full old-age pension fee, the rest reduced.
            Assert.Equal(14890, utdata.totalEgenAvgKronor);
            // There is no general reduction at this age, so the fee total passes unchanged into
            // egenAvgifter.
            Assert.Equal(0, utdata.totalNedsEgenAvg);
            Assert.Equal(14890, utdata.egenAvgifter);
        }

        [Fact]
        public void PartYearInSwedenProratesTheBasicDeduction()
        {
            Fysiker_Indata indata = Lontagare(400000);
            indata.manaderISverige = 6;

            // Half of 13 100 is 6 550, which is rounded up to the hundred as 6 600.
            Assert.Equal(6600, Run(indata).grundAvdrag);
        }

        [Fact]
        public void AccumulatedIncomeIsTaxedAsIfSpreadOverTheYears()
        {
            Fysiker_Indata indata = Lontagare(713100);
            indata.inkomstAttFordela = 300000;
            indata.fordelningsAr = 5;

            Fysiker_Utdata utdata = Run(indata);

            // 400 000 without it pays no state tax; 60 000 a year on top gives 9 360 a year.
            Assert.True(utdata.ackInkAnvands);
            // Five years of 9 360 give 46 800, which replaces the 62 780 the wage alone pays, a
            // saving of 15 980.
            Assert.Equal(46800, utdata.statligInkomstSkatt);
            Assert.Equal(62780 - 46800, utdata.skatteMinskningMedAckInk);
        }

        [Fact]
        public void MarginalRunTurnsTheRaisedTotalsIntoPercent()
        {
            Fysiker_Indata indata = Lontagare(400000);
            Fysiker_Utdata utdata = new Fysiker_Utdata();
            Fysiker berakning = new Fysiker(indata, utdata);

            indata.inkomstTjanst += 1000;
            indata.inkomstAnstallning += 1000;
            // The raised input runs first with argument 4, then the input is restored and the
            // plain Compute runs. The marginal fields are read after that second run.
            berakning.Compute(4);
            indata.inkomstTjanst -= 1000;
            indata.inkomstAnstallning -= 1000;
            berakning.Compute();

            // 1 000 kr more: 32 % municipal tax; the pension fee is credited in full.
            Assert.Equal(32.0, utdata.marginalSkattKommunalSkatt);
            Assert.Equal(32.0, utdata.marginalSkattSlutligSkatt);
        }

        [Fact]
        public void ExpansionFundAllocationIsTaxed()
        {
            Fysiker_Indata indata = Person("19700101-1234");
            indata.okningExpansionsmedel = 100000;
            // 22 % of the 100 000 allocation gives 22 000.
            Assert.Equal(22000, Run(indata).expansionsmedelsSkatt);
        }
    }
}
