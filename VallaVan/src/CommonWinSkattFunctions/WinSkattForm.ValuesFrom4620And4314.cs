/*
 * Copies values from the 4620 and 4314 sub-forms into one of two target columns of the form,
 * either the SB column or column B. Each method takes a type string. Exactly "SB" selects the SB
 * fields and selector field 900010037, and any other value selects the B_ fields and selector
 * 910010037. The selector text is split on dashes, and the copy runs only when its first part
 * names the expected form number and FormExist reports that sub-form instance. The two branches of
 * each method repeat the same arithmetic, so a change to one column's rules has to be made in the
 * other as well.
 */
using System;
using System.Windows;
using CoreCommonTypes;
using CoreWarningManager;
using CoreConversionManager;
using CoreMain;
using CoreMainForm;
using CoreFormModel;
using CoreTableModel;
using CoreDataBase;
using CorePrintEngine;
using CoreFileSerializer;
using CoreImportExport;
using WinSkattMainClass;
using WinSkattConstants;

namespace CommonWinSkattFunctions
{
    public partial class WinSkattForm : MainForm
    {
        /// <summary>
        /// Fills the SB or column B targets from 4620 instance 1. When the selector does not start
        /// with 4620, or that instance is missing, nothing is written and the targets keep their
        /// previous values.
        /// </summary>
        public void GetValuesFrom4620(string type)
        {
            // Holds the legat amount between its sum and the pensioner override below.
            double AmountForPension = 0;

            // The comparison is ordinal and case-sensitive, so "sb" or a null type takes the
            // column B branch.
            if (type == "SB")
            {
                // Split returns at least one element, so index 0 exists. Text such as "4620 - 2"
                // still passes the check after Trim, but the part after the dash is not used in
                // this method.
                String[] Underformnr = this.GetXField(900010037, 1).Split('-');
                // Both conditions must hold. A selector naming another form, such as "4314-1",
                // leaves every SB field untouched even when a 4620 form exists.
                if (this.FormExist(Forms.skat4620, 1) && Underformnr[0].Trim() == "4620")
                {
                    // The first three copies read instance 1 explicitly. The later reads use the
                    // GetField overload without an instance argument.
                    this.SetField(FieldConst.SBPensionFromEmployer, this.GetField(FieldConst.S4620pensionfromemployer, 1)); //Virksomhedens pensionsordning K83
                    this.SetField(FieldConst.SB4Perform4620, this.GetField(FieldConst.S4620Perform, 1));  //Udført arbejde i udlandet for mv. K90
                    this.SetField(FieldConst.SBDKPerform4620, this.GetField(FieldConst.S4620DKPerform, 1));    //Udfort arbejde i DK K91
                    // Takes 30 percent of the work-type days and passes it through
                    // CTMath.RoundDown. For 17 days the product is 5.1 before rounding.
                    this.SetField(FieldConst.SBGrundlagtofAcc, CTMath.RoundDown(this.GetField(FieldConst.S4620WorkTypeDays) * 0.3)); //Grundlag for beregning af AM-bidrag
                    // Worked example: 100000 + 20000 + 5000 + 3000 - 8000 gives 120000. The sum is
                    // stored without any clamp, so it is negative when the subtracted field
                    // exceeds the four added ones.
                    this.SetField(FieldConst.SBAMBGrundlag, this.GetField(FieldConst.S4620AMGrund) + this.GetField(FieldConst.S4620OtherIncomeAMGrund) + this.GetField(FieldConst.S4620OverSkudd) + this.GetField(FieldConst.S4620OverSkuddA) - this.GetField(FieldConst.S4620SkattePligtigAMBidrPESU)); //Beløb pligtigt til AM-bidrag K86
                    // Uses only two of the four added terms above and no subtraction, so 100000 +
                    // 3000 gives 103000.
                    AmountForPension = this.GetField(FieldConst.S4620AMGrund) + this.GetField(FieldConst.S4620OverSkuddA);
                    // The pensioner check overrides the sum, so for a pensioner only 0 reaches
                    // CTMath.PosValue below.
                    if (IsPensionar(""))
                        AmountForPension = 0; //Hvis pensionnær skal der ikke indberettes

                    this.SetField(FieldConst.SBAMbPLigtLegatbeløb, CTMath.PosValue(AmountForPension)); //Beløb pligtigt til AM-bidrag - Legatbeløb K87
                    // Reads the same source field as the first copy, but through the overload
                    // without an instance number.
                    this.SetField(FieldConst.SB4620PersonNr, this.GetField(FieldConst.S4620pensionfromemployer));
                    this.SetField(FieldConst.SBAGeneralBeriget, this.GetField(FieldConst.S4620OvSuddNy));     //Beløb som godskrives pensionsordningen K88
                    // Adds the K days to the work-type days and subtracts the 14 percent days, so
                    // 10 + 17 - 3 gives 24. No PosValue is applied here, unlike the legat amount.
                    this.SetField(FieldConst.SBABenyded, this.GetField(FieldConst.S4620WorkTypeDaysK) + this.GetField(FieldConst.S4620WorkTypeDays) - this.GetField(FieldConst.S4620WorkTypeDays14Perc)); //Anenyttet B231 K89
                    this.SetField(FieldConst.SBRevInfoCode, this.GetField(FieldConst.S4620RevInfoCode)); //koden er revisorerklæringskoden
                }
            }
            else //Kolonne B
            { 
                // Column B mirrors the SB branch line for line, using its own selector field and
                // the B_ targets.
                String[] Underformnr = this.GetXField(910010037, 1).Split('-');
                if (this.FormExist(Forms.skat4620, 1) && Underformnr[0].Trim() == "4620")
                {
                    this.SetField(FieldConst.B_SBPensionFromEmployer, this.GetField(FieldConst.S4620pensionfromemployer, 1));
                    this.SetField(FieldConst.B_SB4Perform4620, this.GetField(FieldConst.S4620Perform, 1));
                    this.SetField(FieldConst.B_SBDKPerform4620, this.GetField(FieldConst.S4620DKPerform, 1));

                    this.SetField(FieldConst.B_SBGrundlagtofAcc, CTMath.RoundDown(this.GetField(FieldConst.S4620WorkTypeDays) * 0.3)); //Grundlag for beregning af AM-bidrag
                    this.SetField(FieldConst.B_SBAMBGrundlag, this.GetField(FieldConst.S4620AMGrund) + this.GetField(FieldConst.S4620OtherIncomeAMGrund) + this.GetField(FieldConst.S4620OverSkudd) + this.GetField(FieldConst.S4620OverSkuddA) - this.GetField(FieldConst.S4620SkattePligtigAMBidrPESU)); //Beløb pligtigt til AM-bidrag
                    AmountForPension = this.GetField(FieldConst.S4620AMGrund) + this.GetField(FieldConst.S4620OverSkuddA);
                    if (IsPensionar(""))
                        AmountForPension = 0; //Hvis pensionnær skal der ikke indberettes

                    this.SetField(FieldConst.B_SBAMbPLigtLegatbeløb, CTMath.PosValue(AmountForPension)); //Beløb pligtigt til AM-bidrag - Legatbeløb
                    this.SetField(FieldConst.B_SB4620PersonNr, this.GetField(FieldConst.S4620pensionfromemployer));
                    this.SetField(FieldConst.B_SBAGeneralBeriget, this.GetField(FieldConst.S4620OvSuddNy));     //Beløb som godskrives pensionsordningen

                    this.SetField(FieldConst.B_SBABenyded, this.GetField(FieldConst.S4620WorkTypeDaysK) + this.GetField(FieldConst.S4620WorkTypeDays) - this.GetField(FieldConst.S4620WorkTypeDays14Perc));
                    this.SetField(FieldConst.B_SBRevInfoCode, this.GetField(FieldConst.S4620RevInfoCode)); //koden er revisorerklæringskoden
                }
            }
        }

        /// <summary>
        /// Fills the SB or column B targets from a 4314 sub-form instance chosen by the selector
        /// text. Most targets are overwritten on each run, but SBAfkast and the holiday fields are
        /// written only in some cases.
        /// </summary>
        public void GetValuesFrom4314toSB(string type)
        {
            // Assigned before its first use inside the copy block. It is shared by the
            // total-income target and the sumaplma target of the same column.
            double RadgiverFakta;

            if (type == "SB")
            {
                // long.TryParse with default styles accepts spaces around the number. So "4314 -
                // 3" still reads instance 3, and the prefix passes after Trim.
                String[] Underformnr = this.GetXField(900010037, 1).Split('-');
                // Default instance. TryParse writes 0 into ID on failure, which is why the failure
                // branch below restores 1.
                long ID = 1;
                // The text after the first dash becomes the instance number, so "4314-3" reads
                // instance 3 and plain "4314" or text after the dash that is not a whole number
                // reads instance 1. Any further dash parts are ignored.
                if (Underformnr.Length > 1 && !long.TryParse(Underformnr[1], out ID))
                    ID = 1;

                // FormExist is asked for the parsed instance before the prefix is checked.
                // "4314-0" asks for instance 0, while "4314--5" splits into an empty second part
                // and falls back to instance 1.
                if (this.FormExist(Forms.skat4314, ID) && Underformnr[0].Trim() == "4314")
                {
                    // Takes 1.67 percent of the advisor field, so 50000 gives about 835. It is
                    // kept in a variable because it is added into both SBTotalIndJmTabA and
                    // SBsumaplma.
                    RadgiverFakta = (this.GetField(FieldConst.S4314IncRadgiverFakta, ID) * 1.67 / 100);

                    // Each of these three targets is the plain sum of two source fields. Several
                    // of the same sources reappear with signs inside SBAmbo further down.
                    this.SetField(FieldConst.SBotherWorkIncomeCiv, this.GetField(FieldConst.S4314OtherWorkIncomeCiv, ID) + this.GetField(FieldConst.S4314OtherWorkIncomeMil, ID)); //Andet arb. ind. civil
                    this.SetField(FieldConst.SBotherWorkIncomeM, this.GetField(FieldConst.S4314OtherWorkIncomeMObly, ID) + this.GetField(FieldConst.S4314OtherWorkIncomeMObly_s20, ID));   //Andet arb. ind. militær
                    this.SetField(FieldConst.SBotherWorkRemuSharehold, this.GetField(FieldConst.S4314OWorkRemuShareh, ID) + this.GetField(FieldConst.S4314OtherWorkRemuShareholder, ID)); //Andet arb. vederlag fsva
                    // Subtracts the Obl part from OccuIncome_McmA before CTMath.PosValue. SBAmbo
                    // later subtracts both of these fields in full.
                    this.SetField(FieldConst.SBvderlagfasn, CTMath.PosValue(this.GetField(FieldConst.S4314OccuIncome_McmA, ID) - this.GetField(FieldConst.S4314OccuIncome_McmA_Obl, ID))); //Vederlag som faste medarbejdere

                    // Adds income A1, A2, RadgiverFakta and two compensation fields, then
                    // subtracts the reduction deduction, the wage field less 1000 after PosValue,
                    // and the active-service compensation. For the wage term, 1500 passes 500 to
                    // CTMath.PosValue, while 800 passes -200.
                    this.SetField(FieldConst.SBTotalIndJmTabA, this.GetField(FieldConst.S4314TotalIncomeA1, ID) + this.GetField(FieldConst.S4314TotalIncomeA2, ID) + RadgiverFakta + this.GetField(FieldConst.S4314AndreA1Kompe, ID) + this.GetField(FieldConst.S4314CompeReducInitA1, ID) - this.GetField(FieldConst.S4314ReduceA1Fradrag, ID) - CTMath.PosValue(this.GetField(FieldConst.S4314TotalWagesdA1IA1, ID) - 1000) - this.GetField(FieldConst.S4314JulKompAActiveService, ID)); 
                   
                    this.SetField(FieldConst.SBInkomsttypeA, this.GetField(FieldConst.S4314IncomeCode, ID));    //Inkomsttype modtager/indberetter
                    this.SetField(FieldConst.SBRateAnt, this.GetField(FieldConst.S4314OccNumberAB, ID));
                    this.SetField(FieldConst.SBBdAL, this.GetField(FieldConst.S4314IncomeForBdAL, ID));
                    this.SetField(FieldConst.SBgodtg, this.GetField(FieldConst.S4314OtherWageDeduc, ID));
                    // SBAfkast is written only when the source is not empty. An empty source
                    // leaves the previous SBAfkast value in place instead of clearing it.
                    if (!this.EmptyField(FieldConst.S4314OccuIncomeMcm, ID))
                        this.SetField(FieldConst.SBAfkast, this.GetField(FieldConst.S4314OccuIncomeMcm, ID));

                    // Copies the qualifying income. The Res1 to Res9 copies that follow exist only
                    // in the SB branch; column B has no matching block.
                    this.SetField(FieldConst.SBindv, this.GetField(FieldConst.S4314QualyfyIncome, ID));

                    //Ny felter i forbindelse med osv. LR
                    this.SetField(FieldConst.SBRes1, this.GetField(FieldConst.S4314IncoRes1, ID));
                    this.SetField(FieldConst.SBRes2, this.GetField(FieldConst.S4314IncoRes2, ID));
                    this.SetField(FieldConst.SBRes3, this.GetField(FieldConst.S4314IncoRes3, ID));
                    this.SetField(FieldConst.SBRes4, this.GetField(FieldConst.S4314IncoRes4, ID));
                    this.SetField(FieldConst.SBRes5, this.GetField(FieldConst.S4314IncoRes5, ID));
                    this.SetField(FieldConst.SBRes6, this.GetField(FieldConst.S4314IncoRes6, ID));
                    this.SetField(FieldConst.SBRes7, this.GetField(FieldConst.S4314IncoRes7, ID));
                    this.SetField(FieldConst.SBRes8, this.GetField(FieldConst.S4314IncoRes8, ID));
                    this.SetField(FieldConst.SBRes9, this.GetField(FieldConst.S4314IncoRes9, ID));

                    this.SetField(FieldConst.SBMophA, this.GetField(FieldConst.S4314IndAt84Yes, ID));    //Indtægt, der efter stk. 1 eller 3, indeholdes skattefrit i indkomstgrundlaget ved 
                    this.SetField(FieldConst.SBRemoA, this.GetField(FieldConst.S4314IndAt84No, ID));    //Andre bruttovederlag
                    this.SetField(FieldConst.SBLonbiA, this.GetField(FieldConst.S4314WeThird1, ID));    //Lønmodtagerbidrag, topskat m.v.
                    this.SetField(FieldConst.SBAcbia, this.GetField(FieldConst.S4314WeThird2, ID));   //AM-bidrag
                    this.SetField(FieldConst.SBBetbiA, this.GetField(FieldConst.S4314WeThird3, ID));   //Betalingsbidrag til sygedagpenge
                    this.SetField(FieldConst.SBFradA, this.GetField(FieldConst.S4314AndreA1, ID));   //Andre fradrag

                    // Sets the holiday flags from two day counts. When both are zero, AntFerie is
                    // 0, indberet 1, samlet 0 and indberetfp 0. Otherwise the larger count
                    // decides; for example 200 and 120 give AntFerie 1, indberet 1, samlet 0 and
                    // indberetfp 200.
                    if (this.GetField(FieldConst.S4314WeekenDays, ID) != 0 || this.GetField(FieldConst.S4314WeekenDays2, ID) != 0) //Indberetning og Passiv ferie
                    {
                        // The test is strictly greater, so equal counts such as 100 and 100 take
                        // the else branch and set indberet to 0.
                        if (this.GetField(FieldConst.S4314WeekenDays, ID) > this.GetField(FieldConst.S4314WeekenDays2, ID)) 
                       {
                            this.SetField(FieldConst.SBAntFerie, 1);
                            this.SetField(FieldConst.SBindberet, 1);

                            // A count of 365 or more sets samlet to 1 and does not write
                            // SBindberetfp, so it keeps whatever value it held before.
                            if (this.GetField(FieldConst.S4314WeekenDays, ID) >= 365) 
                                this.SetField(FieldConst.SBsamlet, 1);
                            else
                            {
                                this.SetField(FieldConst.SBsamlet, 0);
                                this.SetField(FieldConst.SBindberetfp, this.GetField(FieldConst.S4314WeekenDays, ID));
                            };
                        }
                        else
                        {
                            // Here the second count decides. indberet is 0, and the same 365
                            // threshold chooses between samlet 1 and copying the second count; for
                            // example 0 and 400 give samlet 1.
                            this.SetField(FieldConst.SBAntFerie, 1);
                            this.SetField(FieldConst.SBindberet, 0);
                            if (this.GetField(FieldConst.S4314WeekenDays2, ID) >= 365) 
                                this.SetField(FieldConst.SBsamlet, 1);
                            else
                            {
                                this.SetField(FieldConst.SBsamlet, 0);
                                this.SetField(FieldConst.SBindberetfp, this.GetField(FieldConst.S4314WeekenDays2, ID));
                            }
                        }
                    }
                    else
                    {
                        // No holiday days in either count. All four targets are written on this
                        // path, with SBindberetfp set to 0.
                        this.SetField(FieldConst.SBAntFerie, 0);
                        this.SetField(FieldConst.SBindberet, 1);
                        this.SetField(FieldConst.SBsamlet, 0);
                        this.SetField(FieldConst.SBindberetfp, 0);
                    }

                    //Toi felter som skal med i felterne i besk. SKAT regner på dem
                    this.SetField(FieldConst.SBsumaplma, this.GetField(FieldConst.S4314TotalIncomeA1, ID) + this.GetField(FieldConst.S4314TotalIncomeA2, ID) + RadgiverFakta); 
                    // SBsumaplma, set just above, holds only the first three terms of
                    // SBTotalIndJmTabA, without the compensation and deduction terms. For example,
                    // A1 300000, A2 0 and RadgiverFakta 835 give 300835.
                    this.SetField(FieldConst.SBindIndbA, this.GetField(FieldConst.S4314QualyfyIncomeIndb, ID));

                    this.SetField(FieldConst.SBbetal, this.GetField(FieldConst.S4314WeThirdPaid, ID));
                    // Sum of the two A sums, stored without PosValue.
                    this.SetField(FieldConst.SBtotalaa, this.GetField(FieldConst.S4314SumA1, ID) + this.GetField(FieldConst.S4314SumA2, ID)); 
                    this.SetField(FieldConst.SBfedt, this.GetField(FieldConst.S4314TopSkat, ID));

                    // Subtracts the Igv part from the paid top tax before CTMath.PosValue.
                    // TopSkatPaid also feeds the 10000 threshold term inside SBAmbo.
                    this.SetField(FieldConst.SBigverdi, CTMath.PosValue(this.GetField(FieldConst.S4314TopSkatPaid, ID) - this.GetField(FieldConst.S4314TopSkatIgv, ID))); //Fedt Betalt Ind tilbagebet . BETALT UDEN IGB

                    this.SetField(FieldConst.SBfind, this.GetField(FieldConst.S4314FriendInd, ID));
                    this.SetField(FieldConst.SBniiipl, this.GetField(FieldConst.S4314UnsocialHour, ID));

                    //Felter 52
                    this.SetField(FieldConst.SBIndskud, this.GetField(FieldConst.S4314TotaIndskud, ID));   
                    // Contribution fields are copied one to one. S4314TotaIndskud, copied into
                    // SBIndskud just above, is also subtracted in full inside SBAmbo.
                    this.SetField(FieldConst.SBIndskudAfk, this.GetField(FieldConst.S4314TotaIndskudAfk, ID));
                    this.SetField(FieldConst.SBIndskudBetalt, this.GetField(FieldConst.S4314TotaIndskudBetalt, ID));
                    this.SetField(FieldConst.SBIndskudFor, this.GetField(FieldConst.S4314TotaIndskudFor, ID));
                    this.SetField(FieldConst.SBAnsaettelsesdage, this.GetField(FieldConst.S4314JobDays, ID));
                    this.SetField(FieldConst.SBReminIndskud, this.GetField(FieldConst.S4314RemainIndskud, ID));
                    this.SetField(FieldConst.SBIndskudSom, this.GetField(FieldConst.S4314IndskudSom, ID));
                    this.SetField(FieldConst.SBUaktinduede, this.GetField(FieldConst.S4314UInduedeInc, ID));

                    this.SetField(FieldConst.SBIncomeLR, this.GetField(FieldConst.S4314IDSIncLRB, ID));
                    this.SetField(FieldConst.SBKorrC, this.GetField(FieldConst.S4314IDSIncLRC, ID));

                    //Skal ikke fratages ind skud
                    this.SetField(FieldConst.SBAmbo, CTMath.PosValue(this.GetField(FieldConst.S4314OtherWorkIncomeCiv, ID) + this.GetField(FieldConst.S4314OtherWorkIncomeMil, ID)
                                                                - this.GetField(FieldConst.S4314OtherWorkIncomeMObly, ID) - this.GetField(FieldConst.S4314OtherWorkIncomeMilA8, ID) 
                                                                + this.GetField(FieldConst.S4314OWorkRemuShareh, ID) + this.GetField(FieldConst.S4314OtherWorkRemuShareholder, ID)
                                                                - CTMath.MaxValue(0, this.GetField(FieldConst.S4314TopSkatPaid, ID) - 10000) - this.GetField(FieldConst.S4314OccuIncome_McmA, ID) 
                                                                - this.GetField(FieldConst.S4314OccuIncome_McmA_Obl, ID) 
                                                                - CTMath.MaxValue(0, this.GetField(FieldConst.S4314OccuIncome_McmPension, ID) - 5000) - this.GetField(FieldConst.S4314TotaIndskud, ID))); //////Andet ark. vederlag

                    // SBAmbo, set just above, adds civil and military other income and both
                    // shareholder fees. It then subtracts the MObly and MilA8 fields, both McmA
                    // fields, TotaIndskud, and two MaxValue terms that compare 0 with TopSkatPaid
                    // minus 10000 and with the McmPension field minus 5000; 12000 paid compares 0
                    // with 2000. The total goes through CTMath.PosValue. SBsummneindb then adds
                    // the BdAL income and the other A1 income.
                    this.SetField(FieldConst.SBsummneindb, this.GetField(FieldConst.S4314IncomeForBdAL, ID) + this.GetField(FieldConst.S4314AndreA1AndreInd, ID));


                }

            }//SB
            else //kolonne B
            {

                // Column B has its own selector field and parses the instance number the same way.
                String[] Underformnr = this.GetXField(910010037, 1).Split('-');
                // As in the SB branch, TryParse writes 0 on failure, so the next line restores the
                // default instance.
                long ID = 1;
                if (Underformnr.Length > 1 && !long.TryParse(Underformnr[1], out ID))
                    ID = 1;

                // Column B reads the 4314 instance named by its own selector, which can differ
                // from the instance the SB selector names.
                if (this.FormExist(Forms.skat4314, ID) && Underformnr[0].Trim() == "4314")
                {
                    // Same 1.67 percent derivation as in the SB branch, reused by
                    // B_SBTotalIndJmTabA and B_SBsumaplma.
                    RadgiverFakta = (this.GetField(FieldConst.S4314IncRadgiverFakta, ID) * 1.67 / 100);

                    this.SetField(FieldConst.B_SBotherWorkIncomeCiv, this.GetField(FieldConst.S4314OtherWorkIncomeCiv, ID) + this.GetField(FieldConst.S4314OtherWorkIncomeMil, ID)); //Andet arb. ind. civil
                    this.SetField(FieldConst.B_SBotherWorkIncomeM, this.GetField(FieldConst.S4314OtherWorkIncomeMObly, ID) + this.GetField(FieldConst.S4314OtherWorkIncomeMObly_s20, ID));   //Andet arb. ind. militær
                    this.SetField(FieldConst.B_SBotherWorkRemuSharehold, this.GetField(FieldConst.S4314OWorkRemuShareh, ID) + this.GetField(FieldConst.S4314OtherWorkRemuShareholder, ID)); //Andet arb. vederlag fsva
                    this.SetField(FieldConst.B_SBvderlagfasn, CTMath.PosValue(this.GetField(FieldConst.S4314OccuIncome_McmA, ID) - this.GetField(FieldConst.S4314OccuIncome_McmA_Obl, ID))); //Vederlag som faste medarbejdere

                    // Same terms and the same 1000 offset as SBTotalIndJmTabA, so a change to
                    // either formula must be copied to the other.
                    this.SetField(FieldConst.B_SBTotalIndJmTabA, this.GetField(FieldConst.S4314TotalIncomeA1, ID) + this.GetField(FieldConst.S4314TotalIncomeA2, ID) + RadgiverFakta + this.GetField(FieldConst.S4314AndreA1Kompe, ID) + this.GetField(FieldConst.S4314CompeReducInitA1, ID) - this.GetField(FieldConst.S4314ReduceA1Fradrag, ID) - CTMath.PosValue(this.GetField(FieldConst.S4314TotalWagesdA1IA1, ID) - 1000) - this.GetField(FieldConst.S4314JulKompAActiveService, ID)); 
                   
                    this.SetField(FieldConst.B_SBInkomsttypeA, this.GetField(FieldConst.S4314IncomeCode, ID));    //Inkomsttype modtager/indberetter
                    this.SetField(FieldConst.B_SBRateAnt, this.GetField(FieldConst.S4314OccNumberAB, ID));
                    this.SetField(FieldConst.B_SBBdAL, this.GetField(FieldConst.S4314IncomeForBdAL, ID));
                    this.SetField(FieldConst.B_SBgodtg, this.GetField(FieldConst.S4314OtherWageDeduc, ID));
                    // As with SBAfkast, an empty source leaves B_SBAfkast holding its previous
                    // value.
                    if (!this.EmptyField(FieldConst.S4314OccuIncomeMcm, ID))
                        this.SetField(FieldConst.B_SBAfkast, this.GetField(FieldConst.S4314OccuIncomeMcm, ID));

                    // Column B skips the Res1 to Res9 copies and goes straight from B_SBindv to
                    // the tax-free and gross-fee fields.
                    this.SetField(FieldConst.B_SBindv, this.GetField(FieldConst.S4314QualyfyIncome, ID));
                    this.SetField(FieldConst.B_SBMophA, this.GetField(FieldConst.S4314IndAt84Yes, ID));    //Indtægt, der efter stk. 1 eller 3, indeholdes skattefrit i indkomstgrundlaget ved 
                    this.SetField(FieldConst.B_SBRemoA, this.GetField(FieldConst.S4314IndAt84No, ID));    //Andre bruttovederlag
                    this.SetField(FieldConst.B_SBLonbiA, this.GetField(FieldConst.S4314WeThird1, ID));    //Lønmodtagerbidrag, topskat m.v.
                    this.SetField(FieldConst.B_SBAcbia, this.GetField(FieldConst.S4314WeThird2, ID));   //AM-bidrag
                    this.SetField(FieldConst.B_SBBetbiA, this.GetField(FieldConst.S4314WeThird3, ID));   //Betalingsbidrag til sygedagpenge
                    this.SetField(FieldConst.B_SBFradA, this.GetField(FieldConst.S4314AndreA1, ID));   //Andre fradrag

                    // Same holiday flag logic as the SB branch, writing the B_ targets. Ties again
                    // go to the second count.
                    if (this.GetField(FieldConst.S4314WeekenDays, ID) != 0 || this.GetField(FieldConst.S4314WeekenDays2, ID) != 0) //Indberetning og Passiv ferie
                    {
                        if (this.GetField(FieldConst.S4314WeekenDays, ID) > this.GetField(FieldConst.S4314WeekenDays2, ID))
                        {
                            this.SetField(FieldConst.B_SBAntFerie, 1);
                            this.SetField(FieldConst.B_SBindberet, 1);

                            // At 365 days or more, B_SBindberetfp is not written and keeps its old
                            // value.
                            if (this.GetField(FieldConst.S4314WeekenDays, ID) >= 365)
                                this.SetField(FieldConst.B_SBsamlet, 1);
                            else
                            {
                                this.SetField(FieldConst.B_SBsamlet, 0);
                                this.SetField(FieldConst.B_SBindberetfp, this.GetField(FieldConst.S4314WeekenDays, ID));
                            }
                        }
                        else
                        {
                            this.SetField(FieldConst.B_SBAntFerie, 1);
                            this.SetField(FieldConst.B_SBindberet, 0);
                            if (this.GetField(FieldConst.S4314WeekenDays2, ID) >= 365)
                                this.SetField(FieldConst.B_SBsamlet, 1);
                            else
                            {
                                this.SetField(FieldConst.B_SBsamlet, 0);
                                this.SetField(FieldConst.B_SBindberetfp, this.GetField(FieldConst.S4314WeekenDays2, ID));
                            }
                        }
                    }
                    else
                    {
                        // With both counts at zero, all four B_ holiday targets are written, with
                        // B_SBindberetfp set to 0.
                        this.SetField(FieldConst.B_SBAntFerie, 0);
                        this.SetField(FieldConst.B_SBindberet, 1);
                        this.SetField(FieldConst.B_SBsamlet, 0);
                        this.SetField(FieldConst.B_SBindberetfp, 0);
                    }

                    //Toi felter som skal med i felterne i besk. SKAT regner på dem
                    this.SetField(FieldConst.B_SBsumaplma, this.GetField(FieldConst.S4314TotalIncomeA1, ID) + this.GetField(FieldConst.S4314TotalIncomeA2, ID) + RadgiverFakta); 
                    // B_SBsumaplma, set just above, is A1 + A2 + RadgiverFakta, as in the SB
                    // branch.
                    this.SetField(FieldConst.B_SBindIndbA, this.GetField(FieldConst.S4314QualyfyIncomeIndb, ID));

                    this.SetField(FieldConst.B_SBbetal, this.GetField(FieldConst.S4314WeThirdPaid, ID));
                    this.SetField(FieldConst.B_SBtotalaa, this.GetField(FieldConst.S4314SumA1, ID) + this.GetField(FieldConst.S4314SumA2, ID)); 
                    this.SetField(FieldConst.B_SBfedt, this.GetField(FieldConst.S4314TopSkat, ID));

                    this.SetField(FieldConst.B_SBigverdi, CTMath.PosValue(this.GetField(FieldConst.S4314TopSkatPaid, ID) - this.GetField(FieldConst.S4314TopSkatIgv, ID))); //Fedt Betalt Ind tilbagebet . BETALT UDEN IGB

                    this.SetField(FieldConst.B_SBfind, this.GetField(FieldConst.S4314FriendInd, ID));
                    this.SetField(FieldConst.B_SBniiipl, this.GetField(FieldConst.S4314UnsocialHour, ID));

                    //Felter 52
                    this.SetField(FieldConst.B_SBIndskud, this.GetField(FieldConst.S4314TotaIndskud, ID));   
                    // Contribution fields are copied one to one, matching the SB branch.
                    // B_SBIndskud's source is also subtracted inside B_SBAmbo.
                    this.SetField(FieldConst.B_SBIndskudAfk, this.GetField(FieldConst.S4314TotaIndskudAfk, ID));
                    this.SetField(FieldConst.B_SBIndskudBetalt, this.GetField(FieldConst.S4314TotaIndskudBetalt, ID));
                    this.SetField(FieldConst.B_SBIndskudFor, this.GetField(FieldConst.S4314TotaIndskudFor, ID));
                    this.SetField(FieldConst.B_SBAnsaettelsesdage, this.GetField(FieldConst.S4314JobDays, ID));
                    this.SetField(FieldConst.B_SBReminIndskud, this.GetField(FieldConst.S4314RemainIndskud, ID));
                    this.SetField(FieldConst.B_SBIndskudSom, this.GetField(FieldConst.S4314IndskudSom, ID));
                    this.SetField(FieldConst.B_SBUaktinduede, this.GetField(FieldConst.S4314UInduedeInc, ID));

                    this.SetField(FieldConst.B_SBIncomeLR, this.GetField(FieldConst.S4314IDSIncLRB, ID));
                    this.SetField(FieldConst.B_SBKorrC, this.GetField(FieldConst.S4314IDSIncLRC, ID));

                    //Skal ikke fratages ind skud
                    this.SetField(FieldConst.B_SBAmbo, CTMath.PosValue(this.GetField(FieldConst.S4314OtherWorkIncomeCiv, ID) + this.GetField(FieldConst.S4314OtherWorkIncomeMil, ID)
                                                                - this.GetField(FieldConst.S4314OtherWorkIncomeMObly, ID) - this.GetField(FieldConst.S4314OtherWorkIncomeMilA8, ID) 
                                                                + this.GetField(FieldConst.S4314OWorkRemuShareh, ID) + this.GetField(FieldConst.S4314OtherWorkRemuShareholder, ID)
                                                                - CTMath.MaxValue(0, this.GetField(FieldConst.S4314TopSkatPaid, ID) - 10000) - this.GetField(FieldConst.S4314OccuIncome_McmA, ID) 
                                                                - this.GetField(FieldConst.S4314OccuIncome_McmA_Obl, ID) 
                                                                - CTMath.MaxValue(0, this.GetField(FieldConst.S4314OccuIncome_McmPension, ID) - 5000) - this.GetField(FieldConst.S4314TotaIndskud, ID))); //////Andet ark. vederlag

                    // B_SBAmbo above uses the same terms and the same 10000 and 5000 thresholds as
                    // SBAmbo. This line then sums the BdAL income and the other A1 income for
                    // column B.
                    this.SetField(FieldConst.B_SBsummneindb, this.GetField(FieldConst.S4314IncomeForBdAL, ID) + this.GetField(FieldConst.S4314AndreA1AndreInd, ID));
                
                }
            }
        }
    }
}
