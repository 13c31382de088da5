/*
 * Computes one tax case by running a fixed sequence of steps in which each step reads fields of
 * the shared output object filled by earlier steps. The same input and output objects are handed
 * to the base constructor and are also kept here under their derived types. The class overrides
 * four calculations. EgenAvgifterNedSattning adds up fee amounts and reduces them in two passes
 * over a shared reduction pool. ExpansionsmedelsSkatt applies a rate to a net change.
 * GrundAvdragLontagare and CalcJobbSkattReduction are piecewise functions of income measured in
 * multiples of BASBELOPP.
 */
namespace SkatteberakningMain
{
    public class Fysiker_New : Fysiker //Nya Fysiker pga bytt korningsordning med nya skatteberakningen
    {
        //Denna planeras att t.ex anvandas Nya (IXTEREN 2008 os 2009) och framtida arsversioner bas- och halvbasversioner
        //alltsa IXTEREN2008, IXTEREN2009, IXTEREN2010 etc.
        private Fysiker_Indata_New indataNew;
        /// <summary>
        /// Output object that every override writes into; Compute also passes its
        /// statligInkomstSkatt field to StatligSkatt by ref.
        /// </summary>
        private Fysiker_Utdata_New utdataNew;

        /// <summary>
        /// Passes the same objects to the base constructor and keeps typed references to them;
        /// nextYear is a base field that is set to true for every instance of this class.
        /// </summary>
        public Fysiker_New(Fysiker_Indata_New indata, Fysiker_Utdata_New utdata)
            : base(indata, utdata)
        {
            this.indataNew = indata;
            this.utdataNew = utdata;
            this.nextYear = true;
        }


        /// <summary>
        /// The parameterless call runs the full sequence with choice 0.
        /// </summary>
        public override void Compute() { Compute(0); }
        /// <summary>
        /// Steps run strictly in this order because later ones read output fields written by
        /// earlier ones. StatligSkatt, for example, is given SkattepliktigInkomst right after
        /// SkattepliktigInkomst() has run. It writes statligInkomstSkatt by ref, and
        /// CalcJobbSkattReduction also reads that field in its caps.
        /// </summary>
        public override void Compute(long aChoice = 0)
        {
            // Stored in a base field before any step runs.
            choice = aChoice;

            Gd();
            SjoInkomst();

            AvdragNyckelperson();

            TaxeradInkomst();
            InkomstKap();

            PensionsAvgift();
            GrundAvdrag();
            SkattepliktigInkomst();
            StatligSkatt(utdataNew.SkattepliktigInkomst, ref utdataNew.statligInkomstSkatt);
            KommunalSkatt();

            StatligSkattKap();

            AckInk();
            ExpansionsmedelsSkatt();
            BastaRegel();
            FastighetsSkatt();
            Skattereduktion();
            EgenAvgifter();

            AvkastningsSkatt();

            UtlSkatt();

            Skatter();

            PreliminarSkatt();
            KIRanta();
            OverskottsRantaEllerKvarSkatteAvgift();
            StatligSkattSpec();
        }

        /// <summary>
        /// Builds the total fee percentage and the total fee amount, subtracts an area reduction
        /// and a general reduction to get egenAvgifter, and then spends the combined reduction pool
        /// on the individual fees in a fixed order. The result is written to the current…EfterNeds
        /// output fields.
        /// </summary>
        public override void EgenAvgifterNedSattning(double underlag)
        {
            //------------------ Sarskild loneskatt ovriga forslag//------------------ Nedsattning av nytt slag B A S
            string pNrAr = "";
            // The year is "19" followed by the first two characters of pNr, so a pNr starting with
            // "34" gives 1934.
            if (indataNew.pNr.Length > 2) { pNrAr = "19" + indataNew.pNr.Substring(0, 2); }
            double ar = CoreCommonTypes.FormatString.StringToDouble(pNrAr);
            double pensionarsAr = CoreCommonTypes.FormatString.StringToDouble(indataNew.PENSIONARSAR);
            // True only when that year lies strictly between PENSIONARSAR_GAMLA_SYSTEMET and
            // PENSIONARSAR; both bounds are excluded.
            bool bornBefore35 = ar <	 pensionarsAr && ar > CoreCommonTypes.FormatString.StringToDouble(indataNew.PENSIONARSAR_GAMLA_SYSTEMET);


            double generellNedssattning = 0;

            // Stays true unless the eligibility test further down fails. When the automatic mode
            // is on and underlag is 40000 or less, it stays true while the reduction itself
            // remains 0.
            bool raknarGenerellNeds = true;



            // Full fee set; skipped for fortidsPension or avliditUnderAret, which leaves the total
            // fields as the base left them unless the block below sets them.
            if (!indataNew.fortidsPension && !indataNew.avliditUnderAret)
            {
                utdataNew.totalEgenAvgProcent = indataNew.efterlevandeProcent + indataNew.foraldraForsakringsProcent + indataNew.aldersProcent + indataNew.arbetsSkadeProcent + indataNew.arbetsmarknadsAvgiftsProcent + indataNew.loneAvgiftsProcent + indataNew.sjukforsakringsProcent_NY;
                // For IsUngdom the whole sum is replaced by the _Ung rates, not added to.
                if (IsUngdom()) { utdataNew.totalEgenAvgProcent = indataNew.efterlevandeProcent_Ung + indataNew.foraldraForsakringsProcent_Ung + indataNew.aldersProcent_Ung + indataNew.arbetsSkadeProcent_Ung + indataNew.arbetsmarknadsAvgiftsProcent_Ung + indataNew.loneAvgiftsProcent_Ung + indataNew.sjukforsakringsProcent_Ung; }


                utdataNew.totalEgenAvgKronor = utdataNew.sjukforsakringsAvgift + utdataNew.efterlevandeAvgift + utdataNew.aldersAvgift + utdataNew.foraldraForsakringsAvgift + utdataNew.arbetsSkadeAvgift + utdataNew.arbetsmarknadsAvgift + utdataNew.loneAvgift;
                utdataNew.nedsattningStodomrade = 0;
                // Only an exact value of 10 gives an area reduction; any other value leaves
                // nedsattningStodomrade at 0.
                if (indataNew.stodOmradesProcent == 10)
                {
                    double stodUnderlag = 0;
                    // A positive underlagForetagsStod takes precedence over the underlag passed
                    // in.
                    if (indataNew.underlagForetagsStod > 0)
                    {
                        stodUnderlag = indataNew.underlagForetagsStod;
                    }
                    else
                    {
                        stodUnderlag = underlag;
                    }


                    if (IsUngdom())//B A S
                    {
                        // With stodUnderlag 300000 this is min(0.10 × 300000, 18000) = 18000; with
                        // 120000 it is 12000.
                        utdataNew.nedsattningStodomrade = CoreCommonTypes.CTMath.MinValue((indataNew.stodOmradesProcent / 100) * stodUnderlag, 18000);
                        // Also kept no larger than the total fee amount minus the alders fee, so
                        // for this case the reduction only reaches the other fees.
                        utdataNew.nedsattningStodomrade = CoreCommonTypes.CTMath.MinValue(utdataNew.totalEgenAvgKronor - utdataNew.aldersAvgift, utdataNew.nedsattningStodomrade); //MAXimera till totalbelopp exkl
                    }
                    else
                    {
                        utdataNew.nedsattningStodomrade = CoreCommonTypes.CTMath.MinValue((indataNew.stodOmradesProcent / 100) * stodUnderlag, 18000);
                    }
                }
                // Limits the reduction to the room left under 85200 after nedsStodomradeArbAvg and
                // nedsStodomradeEgenavg. With 80000 already used, the room is 5200 and an 18000
                // reduction becomes 5200.
                utdataNew.summaStodomrade = CoreCommonTypes.CTMath.PosValue(CoreCommonTypes.CTMath.MinValue(85200 - (indataNew.nedsStodomradeArbAvg + indataNew.nedsStodomradeEgenavg), utdataNew.nedsattningStodomrade));
                utdataNew.totalNedsEgenAvg = utdataNew.summaStodomrade;
                if (utdataNew.totalNedsEgenAvg < 0)
                {
                    utdataNew.totalNedsEgenAvg = 0;
                }

                // Provisional; it is recomputed further down once the general reduction has been
                // added to totalNedsEgenAvg.
                utdataNew.egenAvgifter = CoreCommonTypes.CTMath.PosValue(utdataNew.totalEgenAvgKronor - utdataNew.totalNedsEgenAvg);
            }

            // Runs after the block above and replaces its totals with the alders fee alone, with
            // no area reduction. This applies for bornBefore35, or for a pensioner still earning
            // who passes IsBorn1938OrLater.
            if (bornBefore35 || ((indataNew.helAldersPension || indataNew.fortidsPension) && ((indataNew.aktivNVH > 0 || indataNew.annatForvarvsArbete > 0) && IsBorn1938OrLater()) ) )
            {
                utdataNew.totalEgenAvgProcent = indataNew.aldersProcent;
                utdataNew.totalEgenAvgKronor = utdataNew.aldersAvgift;
                utdataNew.nedsattningStodomrade = 0;
                // nedsattningStodomrade was just set to 0, so this takes the smaller of that zero
                // and the remaining room before PosValue.
                utdataNew.summaStodomrade = CoreCommonTypes.CTMath.PosValue(CoreCommonTypes.CTMath.MinValue(85200 - (indataNew.nedsStodomradeArbAvg + indataNew.nedsStodomradeEgenavg), utdataNew.nedsattningStodomrade));
                utdataNew.totalNedsEgenAvg = utdataNew.summaStodomrade;

                utdataNew.egenAvgifter = CoreCommonTypes.CTMath.PosValue(utdataNew.totalEgenAvgKronor - utdataNew.totalNedsEgenAvg);
            }


            // Pool shared by both passes. It is still zero in this first pass, so each
            // current…EfterNeds field receives its fee unchanged and the pool stays zero.
            double huvUnderlagEgenAvgNedsattning = 0;



            if (indataNew.arbetsmarknadsAvgiftsProcent > 0 && !indataNew.fortidsPension && !bornBefore35 && !indataNew.helAldersPension && !indataNew.avliditUnderAret)
            {
                utdataNew.currentArbetsmarknadsAvgiftEfterNeds = CoreCommonTypes.CTMath.PosValue(utdataNew.arbetsmarknadsAvgift - huvUnderlagEgenAvgNedsattning);
                huvUnderlagEgenAvgNedsattning = CoreCommonTypes.CTMath.PosValue(huvUnderlagEgenAvgNedsattning - utdataNew.arbetsmarknadsAvgift);
            }

            if (indataNew.sjukforsakringsProcent_NY > 0 && !indataNew.fortidsPension && !bornBefore35 && !indataNew.helAldersPension && !indataNew.avliditUnderAret)
            {
                utdataNew.currentSjukforsakringsAvgiftEfterNeds = CoreCommonTypes.CTMath.PosValue(utdataNew.sjukforsakringsAvgift - huvUnderlagEgenAvgNedsattning);
                huvUnderlagEgenAvgNedsattning = CoreCommonTypes.CTMath.PosValue(huvUnderlagEgenAvgNedsattning - utdataNew.sjukforsakringsAvgift);
            }

            if (indataNew.arbetsSkadeProcent > 0 && !indataNew.fortidsPension && !bornBefore35 && !indataNew.helAldersPension && !indataNew.avliditUnderAret)
            {
                utdataNew.currentArbetsSkadeAvgiftEfterNeds = CoreCommonTypes.CTMath.PosValue(utdataNew.arbetsSkadeAvgift - huvUnderlagEgenAvgNedsattning);
                huvUnderlagEgenAvgNedsattning = CoreCommonTypes.CTMath.PosValue(huvUnderlagEgenAvgNedsattning - utdataNew.arbetsSkadeAvgift);
            }

            if (indataNew.efterlevandeProcent > 0 && !indataNew.fortidsPension && !bornBefore35 && !indataNew.helAldersPension && !indataNew.avliditUnderAret)
            {
                utdataNew.currentEfterlevandeAvgiftEfterNeds = CoreCommonTypes.CTMath.PosValue(utdataNew.efterlevandeAvgift - huvUnderlagEgenAvgNedsattning);
                huvUnderlagEgenAvgNedsattning = CoreCommonTypes.CTMath.PosValue(huvUnderlagEgenAvgNedsattning - utdataNew.efterlevandeAvgift);
            }

            if (indataNew.foraldraForsakringsProcent > 0 && !indataNew.fortidsPension && !bornBefore35 && !indataNew.helAldersPension && !indataNew.avliditUnderAret)
            {
                utdataNew.currentForaldraForsakringsAvgiftEfterNeds = CoreCommonTypes.CTMath.PosValue(utdataNew.foraldraForsakringsAvgift - huvUnderlagEgenAvgNedsattning);
                huvUnderlagEgenAvgNedsattning = CoreCommonTypes.CTMath.PosValue(huvUnderlagEgenAvgNedsattning - utdataNew.foraldraForsakringsAvgift);
            }

            // The alders fee is copied for anyone who is not avliditUnderAret, whatever their
            // pension status, and neither pass reduces it.
            if (indataNew.aldersProcent > 0 && !indataNew.avliditUnderAret)
            {
                utdataNew.currentAldersAvgiftEfterNeds = utdataNew.aldersAvgift;
            }

            // The lone fee is only copied here; the second pass reduces it, and only when no
            // general reduction is counted.
            if (indataNew.loneAvgiftsProcent > 0 && !indataNew.fortidsPension && !bornBefore35 && !indataNew.helAldersPension && !indataNew.avliditUnderAret)
            {
                utdataNew.currentLoneAvgiftEfterNeds = utdataNew.loneAvgift;
            }

            // The general reduction is only open to cases that are not a pension case, not
            // IsUngdom and not either kind of dodsbo. All other cases clear raknarGenerellNeds.
            if (!indataNew.helAldersPension && !indataNew.fortidsPension && !indataNew.avliditUnderAret && !IsPensionar() && !IsUngdom() && !indataNew.dodsbo && !indataNew.dodsbo1991EllerTidigare)
            {
                if (indataNew.raknarGenerellNedsAuto && underlag > 40000)
                {
                    // Automatic mode: 7.5 % of underlag capped at 15000, so 100000 gives 7500 and
                    // 300000 gives 15000. The manual amount in the input is then cleared.
                    utdataNew.nedsGenerell = CoreCommonTypes.CTMath.MinValue(underlag * 0.075, 15000);
                    utdataNew.nedsGenerellSumma = utdataNew.nedsGenerell;
                    generellNedssattning = utdataNew.nedsGenerellSumma;
                    indataNew.nedsGenerellSjalvSumma = 0;
                }
                else if (!indataNew.raknarGenerellNedsAuto)
                {
                    utdataNew.nedsGenerellSumma = 0;
                    // Manual mode: the entered amount is capped at 15000 and written back into the
                    // input object, so the input holds the capped value afterwards.
                    indataNew.nedsGenerellSjalvSumma = CoreCommonTypes.CTMath.MinValue(indataNew.nedsGenerellSjalvSumma, 15000);
                    generellNedssattning = indataNew.nedsGenerellSjalvSumma;
                }
            }
            else
            {
                raknarGenerellNeds = false;
            }
            // A negative manual amount counts as no reduction.
            if (generellNedssattning < 0)
            {
                generellNedssattning = 0;
            }
            utdataNew.totalNedsEgenAvg = utdataNew.totalNedsEgenAvg + generellNedssattning;
            // Final fee amount after both reductions, kept non-negative by PosValue.
            utdataNew.egenAvgifter = CoreCommonTypes.CTMath.PosValue(utdataNew.totalEgenAvgKronor - utdataNew.totalNedsEgenAvg);

            // Second pass. Runs when there is an area reduction or a general reduction is counted,
            // and spends the pool on the fees in the order lone, sjuk, foralder, arbetsskada,
            // efterlevande.
            if (indataNew.stodOmradesProcent == 10 || raknarGenerellNeds)
            {
                if (raknarGenerellNeds)
                {
                    huvUnderlagEgenAvgNedsattning = huvUnderlagEgenAvgNedsattning + generellNedssattning;
                }
                huvUnderlagEgenAvgNedsattning = huvUnderlagEgenAvgNedsattning + utdataNew.summaStodomrade;
                // An active pensioner with aktivNVH, or bornBefore35, gets no part of the pool
                // spread over the fees.
                if ((indataNew.aktivNVH > 0 && indataNew.helAldersPension) || bornBefore35)
                {
                    huvUnderlagEgenAvgNedsattning = 0;
                }

                double tempUnderlag = 0;
                // The lone fee is only reduced when no general reduction is counted; otherwise the
                // pool goes straight to sjuk.
                if (!raknarGenerellNeds && indataNew.loneAvgiftsProcent > 0 && !indataNew.fortidsPension && !bornBefore35 && !indataNew.helAldersPension && !indataNew.avliditUnderAret)
                {
                    // Each step keeps the pool left after the fee and the fee left after the pool.
                    // With pool 10000 and fee 6000, the fee becomes 0 and the pool 4000; a next
                    // fee of 5000 then becomes 1000 and the pool 0.
                    tempUnderlag = CoreCommonTypes.CTMath.PosValue(huvUnderlagEgenAvgNedsattning - utdataNew.currentLoneAvgiftEfterNeds);
                    utdataNew.currentLoneAvgiftEfterNeds = CoreCommonTypes.CTMath.PosValue(utdataNew.currentLoneAvgiftEfterNeds - huvUnderlagEgenAvgNedsattning);
                    huvUnderlagEgenAvgNedsattning = tempUnderlag;
                }

                if (indataNew.sjukforsakringsProcent_NY > 0 && !indataNew.fortidsPension && !bornBefore35 && !indataNew.helAldersPension && !indataNew.avliditUnderAret)
                {
                    tempUnderlag = CoreCommonTypes.CTMath.PosValue(huvUnderlagEgenAvgNedsattning - utdataNew.currentSjukforsakringsAvgiftEfterNeds);
                    utdataNew.currentSjukforsakringsAvgiftEfterNeds = CoreCommonTypes.CTMath.PosValue(utdataNew.currentSjukforsakringsAvgiftEfterNeds - huvUnderlagEgenAvgNedsattning);
                    huvUnderlagEgenAvgNedsattning = tempUnderlag;
                }

                if (indataNew.foraldraForsakringsProcent > 0 && !indataNew.fortidsPension && !bornBefore35 && !indataNew.helAldersPension && !indataNew.avliditUnderAret)
                {
                    tempUnderlag = CoreCommonTypes.CTMath.PosValue(huvUnderlagEgenAvgNedsattning - utdataNew.currentForaldraForsakringsAvgiftEfterNeds);
                    utdataNew.currentForaldraForsakringsAvgiftEfterNeds = CoreCommonTypes.CTMath.PosValue(utdataNew.currentForaldraForsakringsAvgiftEfterNeds - huvUnderlagEgenAvgNedsattning);
                    huvUnderlagEgenAvgNedsattning = tempUnderlag;
                }

                if (indataNew.arbetsSkadeProcent > 0 && !indataNew.fortidsPension && !bornBefore35 && !indataNew.helAldersPension && !indataNew.avliditUnderAret)
                {
                    tempUnderlag = CoreCommonTypes.CTMath.PosValue(huvUnderlagEgenAvgNedsattning - utdataNew.currentArbetsSkadeAvgiftEfterNeds);
                    utdataNew.currentArbetsSkadeAvgiftEfterNeds = CoreCommonTypes.CTMath.PosValue(utdataNew.currentArbetsSkadeAvgiftEfterNeds - huvUnderlagEgenAvgNedsattning);
                    huvUnderlagEgenAvgNedsattning = tempUnderlag;
                }

                if (indataNew.efterlevandeProcent > 0 && !indataNew.fortidsPension && !bornBefore35 && !indataNew.helAldersPension && !indataNew.avliditUnderAret)
                {
                    tempUnderlag = CoreCommonTypes.CTMath.PosValue(huvUnderlagEgenAvgNedsattning - utdataNew.currentEfterlevandeAvgiftEfterNeds);
                    utdataNew.currentEfterlevandeAvgiftEfterNeds = CoreCommonTypes.CTMath.PosValue(utdataNew.currentEfterlevandeAvgiftEfterNeds - huvUnderlagEgenAvgNedsattning);
                    huvUnderlagEgenAvgNedsattning = tempUnderlag;
                }
            }
        }





        public override void ExpansionsmedelsSkatt()
        {
            // Applies EXPANSIONSMEDEL_PROCENT to the increase minus the decrease and passes the
            // product to RoundDown.
            utdataNew.expansionsmedelsSkatt = CoreCommonTypes.CTMath.RoundDown(indataNew.EXPANSIONSMEDEL_PROCENT * (indataNew.okningExpansionsmedel - indataNew.minskningExpansionsmedel));
        }




        /// <summary>
        /// Piecewise deduction in multiples of BASBELOPP, plus a second table for IsPensionar. With
        /// BASBELOPP 40000 and income 100000, income lies between 39600 and 108800, so tmp = 0.225
        /// × 40000 + 0.2 × 100000 = 29000.
        /// </summary>
        public override double GrundAvdragLontagare(double totalInkomst, double grundAvdragsTak, long manaderISverige)
        {
            double tmp = 0;
            double tmp_2 = 0;
            // Zero or negative income matches no tier, so tmp stays 0.
            if (totalInkomst > 0 && totalInkomst <= 0.99 * indataNew.BASBELOPP) { tmp = 0.423 * indataNew.BASBELOPP; }
            else if (totalInkomst > 0.99 * indataNew.BASBELOPP && totalInkomst <= 2.72 * indataNew.BASBELOPP) { tmp = 0.225 * indataNew.BASBELOPP + totalInkomst * 0.2; }
            else if (totalInkomst > 2.72 * indataNew.BASBELOPP && totalInkomst <= 3.11 * indataNew.BASBELOPP) { tmp = 0.77 * indataNew.BASBELOPP; }
            else if (totalInkomst > 3.11 * indataNew.BASBELOPP && totalInkomst <= 7.88 * indataNew.BASBELOPP) { tmp = 1.081 * indataNew.BASBELOPP - totalInkomst * 0.1; }
            else if (totalInkomst > 7.88 * indataNew.BASBELOPP) { tmp = 0.293 * indataNew.BASBELOPP; }
            ////----- TILLAGG for pensionarer
            if (IsPensionar())
            {
                // Pensioner supplement kept in tmp_2; for income up to 0.99 × BASBELOPP it is
                // flat, and it is only added when all 12 months are in Sweden.
                if (totalInkomst > 0 && totalInkomst <= 0.99 * indataNew.BASBELOPP) { tmp_2 = 0.682 * indataNew.BASBELOPP; }
                else if (totalInkomst > 0.99 * indataNew.BASBELOPP && totalInkomst <= 1.105 * indataNew.BASBELOPP) { tmp_2 = 0.88 * indataNew.BASBELOPP - totalInkomst * 0.2; }
                else if (totalInkomst > 1.105 * indataNew.BASBELOPP && totalInkomst <= 2.72 * indataNew.BASBELOPP) { tmp_2 = 0.753 * indataNew.BASBELOPP - totalInkomst * 0.085; }
                else if (totalInkomst > 2.72 * indataNew.BASBELOPP && totalInkomst <= 3.11 * indataNew.BASBELOPP) { tmp_2 = 0.208 * indataNew.BASBELOPP + totalInkomst * 0.115; }
                else if (totalInkomst > 3.11 * indataNew.BASBELOPP && totalInkomst <= 3.69 * indataNew.BASBELOPP) { tmp_2 = totalInkomst * 0.215 - 0.103 * indataNew.BASBELOPP; }
                else if (totalInkomst > 3.69 * indataNew.BASBELOPP && totalInkomst <= 4.785 * indataNew.BASBELOPP) { tmp_2 = 0.322 * indataNew.BASBELOPP + totalInkomst * 0.1; }
                else if (totalInkomst > 4.785 * indataNew.BASBELOPP && totalInkomst <= 7.88 * indataNew.BASBELOPP) { tmp_2 = 0.753 * indataNew.BASBELOPP + totalInkomst * 0.01; }
                else if (totalInkomst > 7.88 * indataNew.BASBELOPP && totalInkomst <= 12.43 * indataNew.BASBELOPP) { tmp_2 = 1.541 * indataNew.BASBELOPP - totalInkomst * 0.09; }
                else if (totalInkomst > 12.43 * indataNew.BASBELOPP) { tmp_2 = 0.422 * indataNew.BASBELOPP; }
            }
            // For a part year, the income tiers and the pensioner supplement are dropped. The flat
            // 0.293 × BASBELOPP is prorated instead, so 6 months at 40000 gives 5860 before
            // RoundUp and the cap.
            if (manaderISverige != 12)
            {
                tmp = 0.293 * indataNew.BASBELOPP * manaderISverige / 12;
                tmp = CoreCommonTypes.CTMath.MinValue(grundAvdragsTak, CoreCommonTypes.CTMath.RoundUp(100, tmp));
            }
            else
            {
                tmp = CoreCommonTypes.CTMath.PosValue(tmp);
                tmp_2 = CoreCommonTypes.CTMath.PosValue(tmp_2);
                // Both parts are clamped with PosValue, then summed, passed to RoundUp with 100,
                // and capped at grundAvdragsTak.
                tmp = CoreCommonTypes.CTMath.MinValue(grundAvdragsTak, CoreCommonTypes.CTMath.RoundUp(100, tmp + tmp_2));
            }


            return CoreCommonTypes.CTMath.PosValue(tmp);
        }


        /// <summary>
        /// Reduction from underlagJobbSkatteavdrag, prorated by manaderISverige / 12 and passed to
        /// RoundDown at the end. Non-pensioners get a BASBELOPP-tiered amount times the kommunal
        /// rate; pensioners get a fixed-krona schedule capped by the taxes payable.
        /// </summary>
        public override double CalcJobbSkattReduction()
        {
            double jobbSkattReduktion = 0;
            double tempUnderlag = CoreCommonTypes.CTMath.RoundDown(100, indataNew.underlagJobbSkatteavdrag);
            double tempUnderlagDelTotal = 0;
            double tempMellan = 0;

            // A zero base, zero months in Sweden or either kind of dodsbo returns 0.
            if (tempUnderlag != 0 && indataNew.manaderISverige != 0 && !indataNew.dodsbo && !indataNew.dodsbo1991EllerTidigare)
            {
                // When IsPensionar and Is65UnderAret both hold, this block runs and then the
                // pensioner block below overwrites its result.
                if (!IsPensionar() || Is65UnderAret())
                {
                    if (tempUnderlag <= 0.91 * indataNew.BASBELOPP)
                    {
                        tempUnderlagDelTotal = CoreCommonTypes.CTMath.PosValue(tempUnderlag - utdataNew.grundAvdrag);
                        // Base above grundAvdrag times the kommunal rate and the share of the year
                        // in Sweden.
                        jobbSkattReduktion = tempUnderlagDelTotal * ((indataNew.kommunalSkatteSats / 100.0) * (indataNew.manaderISverige / 12.0));

                        // The combined state, kommunal, property and capital tax, less
                        // pensionsAvgift passed to RoundDown with 100, caps this lowest tier.
                        double pensionsgrundande = CoreCommonTypes.CTMath.PosValue(CoreCommonTypes.CTMath.RoundDown(100, utdataNew.pensionsAvgift));
                        tempMellan = utdataNew.statligInkomstSkatt + indataNew.kommunalInkomstSkatt + utdataNew.FastighetsSkatt + utdataNew.StatligSkattKap;
                        //Jobbskatteavdraget får högst uppgå till summan av
                        //a) det kommunala inkomstskatteuttag som ska betalas och
                        //b) fastighetsskatt, statlig inkomstskatt och statlig inkomstskatt på inkomst av kapital som ska betalas.
                        //        Jobbskatteavdraget får inte göras med högre belopp än summan av det kommunala inkomstskatteuttag som ska betalas 
                        //och fastighetsskatt, statlig inkomstskatt och statlig inkomstskatt på inkomst av kapital som ska betalas.
                        jobbSkattReduktion = CoreCommonTypes.CTMath.MinValue(jobbSkattReduktion, CoreCommonTypes.CTMath.PosValue(tempMellan - pensionsgrundande));
                    }
                    else if (tempUnderlag > 0.91 * indataNew.BASBELOPP && tempUnderlag <= 2.94 * indataNew.BASBELOPP)
                    {
                        // With BASBELOPP 40000 and base 80000: 36400 + 0.332 × 43600 = 50875.2,
                        // minus grundAvdrag, then times the kommunal rate.
                        tempUnderlagDelTotal = CoreCommonTypes.CTMath.PosValue((0.91 * indataNew.BASBELOPP) + (0.332 * CoreCommonTypes.CTMath.PosValue(tempUnderlag - (0.91 * indataNew.BASBELOPP))) - utdataNew.grundAvdrag);
                        jobbSkattReduktion = tempUnderlagDelTotal * ((indataNew.kommunalSkatteSats / 100.0) * (indataNew.manaderISverige / 12.0));
                    }
                    else if (tempUnderlag > 2.94 * indataNew.BASBELOPP && tempUnderlag <= 8.08 * indataNew.BASBELOPP)
                    {
                        tempUnderlagDelTotal = CoreCommonTypes.CTMath.PosValue((1.584 * indataNew.BASBELOPP) + (0.111 * CoreCommonTypes.CTMath.PosValue(tempUnderlag - (2.94 * indataNew.BASBELOPP))) - utdataNew.grundAvdrag);
                        jobbSkattReduktion = tempUnderlagDelTotal * ((indataNew.kommunalSkatteSats / 100.0) * (indataNew.manaderISverige / 12.0));
                    }
                    else if (tempUnderlag > 8.08 * indataNew.BASBELOPP)
                    {
                        // Above 8.08 × BASBELOPP the base is flat at 2.155 × BASBELOPP, so further
                        // income does not raise the reduction.
                        tempUnderlagDelTotal = CoreCommonTypes.CTMath.PosValue((2.155 * indataNew.BASBELOPP) - utdataNew.grundAvdrag);
                        jobbSkattReduktion = tempUnderlagDelTotal * ((indataNew.kommunalSkatteSats / 100.0) * (indataNew.manaderISverige / 12.0));
                    }
                }
                if (IsPensionar())
                {
                    double pensionsgrundande;
                    if (tempUnderlag <= 100000)
                    {
                        tempUnderlagDelTotal = tempUnderlag;
                        // Pensioner schedule: 20 % up to 100000, then 5 % plus 15000 up to 300000,
                        // then 30000. It meets 20000 at 100000 and 30000 at 300000, and each tier
                        // is prorated by months in Sweden.
                        jobbSkattReduktion = tempUnderlagDelTotal * 0.2 * (indataNew.manaderISverige / 12.0);

                        pensionsgrundande = CoreCommonTypes.CTMath.PosValue(CoreCommonTypes.CTMath.RoundDown(100, utdataNew.pensionsAvgift));
                        tempMellan = utdataNew.statligInkomstSkatt + indataNew.kommunalInkomstSkatt + utdataNew.FastighetsSkatt + utdataNew.StatligSkattKap;
                        tempMellan = CoreCommonTypes.CTMath.PosValue(tempMellan - pensionsgrundande);
                        // Also capped by the kommunal tax alone, so it can never exceed
                        // kommunalInkomstSkatt.
                        tempMellan = CoreCommonTypes.CTMath.MinValue(tempMellan, indataNew.kommunalInkomstSkatt);
                        jobbSkattReduktion = CoreCommonTypes.CTMath.MinValue(jobbSkattReduktion, tempMellan);
                    }
                    else if (tempUnderlag > 100000 && tempUnderlag <= 300000)
                    {
                        tempUnderlagDelTotal = tempUnderlag;
                        jobbSkattReduktion = ((tempUnderlagDelTotal * 0.05) + 15000) * (indataNew.manaderISverige / 12.0);

                        pensionsgrundande = CoreCommonTypes.CTMath.PosValue(CoreCommonTypes.CTMath.RoundDown(100, utdataNew.pensionsAvgift));
                        tempMellan = utdataNew.statligInkomstSkatt + indataNew.kommunalInkomstSkatt + utdataNew.FastighetsSkatt + utdataNew.StatligSkattKap;
                        tempMellan = CoreCommonTypes.CTMath.PosValue(tempMellan - pensionsgrundande);
                        tempMellan = CoreCommonTypes.CTMath.MinValue(tempMellan, indataNew.kommunalInkomstSkatt);
                        jobbSkattReduktion = CoreCommonTypes.CTMath.MinValue(jobbSkattReduktion, tempMellan);
                    }
                    else if (tempUnderlag > 300000)
                    {
                        jobbSkattReduktion = 30000 * (indataNew.manaderISverige / 12.0);

                        pensionsgrundande = CoreCommonTypes.CTMath.PosValue(CoreCommonTypes.CTMath.RoundDown(100, utdataNew.pensionsAvgift));
                        tempMellan = utdataNew.statligInkomstSkatt + indataNew.kommunalInkomstSkatt + utdataNew.FastighetsSkatt + utdataNew.StatligSkattKap;
                        tempMellan = CoreCommonTypes.CTMath.PosValue(tempMellan - pensionsgrundande);
                        tempMellan = CoreCommonTypes.CTMath.MinValue(tempMellan, indataNew.kommunalInkomstSkatt);
                        jobbSkattReduktion = CoreCommonTypes.CTMath.MinValue(jobbSkattReduktion, tempMellan);
                    }
                }
            }

            // The final rounding is applied whichever branch produced the value, including 0.
            return CoreCommonTypes.CTMath.RoundDown(jobbSkattReduktion);
        }
    }
}
