/*
 * Gives named numeric addresses to the fields that the summary return reads from its sub-forms, as
 * compile-time long constants grouped by form. Each value follows the form * 1000000 + page * 1000
 * + field layout, so 900010200 is 900 * 1000000 + 10 * 1000 + 200. The column B group is not
 * numbered by hand: each B_ value is its main-column twin plus 10000000, which raises the form
 * part by exactly ten. Values within one form must stay distinct, because two names with one value
 * would address the same field. The class holds no state and needs no order of calls.
 */
namespace CoreConversionManager
{
    /// <summary>
    /// Control numbers (form * 1000000 + page * 1000 + field) of the fields that the summary
    /// return reads from its sub-forms: SB* on the main column (form 900), B_SB* on column B
    /// (form 910, the same field of the form ten numbers up, as the program reads 900010037 and
    /// 910010037 alike), S4314* on the 4314 (form 410) and S4620* on the 4620 (form 412). Fields
    /// whose place the program names elsewhere keep that place; the others are assigned, in the
    /// order the summary reads them, on a page that the program reads on that form.
    /// </summary>
    public static class FieldConst
    {
        // Assigned, not known, except the four SB fields on pages 1 and 2: the program reads
        // fields 1 to 112 of this third page of form 900, and these follow them.
        public const long SBPensionFromEmployer = 900010200;
        /// <summary>
        /// From SBPensionFromEmployer on, the assigned values go up by one in declaration order,
        /// 900010200 to 900010255, with no number skipped.
        /// </summary>
        public const long SB4Perform4620 = 900010201;
        public const long SBDKPerform4620 = 900010202;
        /// <summary>
        /// This and the next two keep places named elsewhere, far below the assigned block; they
        /// take no number from the run, so SB4620PersonNr goes on at 203 straight after
        /// SBDKPerform4620 at 202.
        /// </summary>
        public const long SBGrundlagtofAcc = 900005019;
        public const long SBAMBGrundlag = 900000135;
        public const long SBAMbPLigtLegatbeløb = 900000123;
        public const long SB4620PersonNr = 900010203;
        public const long SBAGeneralBeriget = 900010204;
        public const long SBABenyded = 900010205;
        public const long SBRevInfoCode = 900010206;
        public const long SBotherWorkIncomeCiv = 900010207;
        public const long SBotherWorkIncomeM = 900010208;
        public const long SBotherWorkRemuSharehold = 900010209;
        public const long SBvderlagfasn = 900010210;
        public const long SBTotalIndJmTabA = 900010211;
        public const long SBInkomsttypeA = 900010212;
        public const long SBRateAnt = 900010213;
        public const long SBBdAL = 900010214;
        public const long SBgodtg = 900010215;
        public const long SBAfkast = 900010216;
        public const long SBindv = 900010217;
        /// <summary>
        /// SBRes1 to SBRes9 take nine consecutive numbers, 900010218 to 900010226, in the same run
        /// as the fields around them.
        /// </summary>
        public const long SBRes1 = 900010218;
        public const long SBRes2 = 900010219;
        public const long SBRes3 = 900010220;
        public const long SBRes4 = 900010221;
        public const long SBRes5 = 900010222;
        public const long SBRes6 = 900010223;
        public const long SBRes7 = 900010224;
        public const long SBRes8 = 900010225;
        public const long SBRes9 = 900010226;
        public const long SBMophA = 900010227;
        public const long SBRemoA = 900010228;
        public const long SBLonbiA = 900010229;
        public const long SBAcbia = 900010230;
        public const long SBBetbiA = 900010231;
        public const long SBFradA = 900010232;
        public const long SBAntFerie = 900010233;
        public const long SBindberet = 900010234;
        public const long SBsamlet = 900010235;
        public const long SBindberetfp = 900010236;
        public const long SBsumaplma = 900010237;
        public const long SBindIndbA = 900010238;
        public const long SBbetal = 900010239;
        public const long SBtotalaa = 900010240;
        public const long SBfedt = 900010241;
        public const long SBigverdi = 900010242;
        public const long SBfind = 900010243;
        public const long SBniiipl = 900010244;
        public const long SBIndskud = 900010245;
        public const long SBIndskudAfk = 900010246;
        public const long SBIndskudBetalt = 900010247;
        public const long SBIndskudFor = 900010248;
        public const long SBAnsaettelsesdage = 900010249;
        public const long SBReminIndskud = 900010250;
        public const long SBIndskudSom = 900010251;
        public const long SBUaktinduede = 900010252;
        public const long SBIncomeLR = 900010253;
        public const long SBKorrC = 900010254;
        /// <summary>
        /// SBAmbo keeps its known place 900000017 and, like the other three fixed fields, takes no
        /// number from the run; SBsummneindb after it still follows SBKorrC at 255.
        /// </summary>
        public const long SBAmbo = 900000017;
        /// <summary>
        /// The highest assigned number on form 900 is 255, so a new assigned field here would take
        /// 900010256; reusing one of 200 to 255 would make two names address one field. Being
        /// const, these values are compiled into the code that uses them, so a changed number only
        /// takes effect there once that code is rebuilt.
        /// </summary>
        public const long SBsummneindb = 900010255;

        /// <summary>
        /// Worked example: 900010200 + 10000000 = 910010200, the same page and field with the form
        /// raised from 900 to 910. Because each B_ value is computed from its SB twin, moving an SB
        /// number moves the B_ value with it, and a new SB field gets a column B name only when a
        /// matching B_ line is added here.
        /// </summary>
        public const long B_SBPensionFromEmployer = SBPensionFromEmployer + 10000000;
        public const long B_SB4Perform4620 = SB4Perform4620 + 10000000;
        public const long B_SBDKPerform4620 = SBDKPerform4620 + 10000000;
        public const long B_SBGrundlagtofAcc = SBGrundlagtofAcc + 10000000;
        public const long B_SBAMBGrundlag = SBAMBGrundlag + 10000000;
        public const long B_SBAMbPLigtLegatbeløb = SBAMbPLigtLegatbeløb + 10000000;
        public const long B_SB4620PersonNr = SB4620PersonNr + 10000000;
        public const long B_SBAGeneralBeriget = SBAGeneralBeriget + 10000000;
        public const long B_SBABenyded = SBABenyded + 10000000;
        public const long B_SBRevInfoCode = SBRevInfoCode + 10000000;
        public const long B_SBotherWorkIncomeCiv = SBotherWorkIncomeCiv + 10000000;
        public const long B_SBotherWorkIncomeM = SBotherWorkIncomeM + 10000000;
        public const long B_SBotherWorkRemuSharehold = SBotherWorkRemuSharehold + 10000000;
        public const long B_SBvderlagfasn = SBvderlagfasn + 10000000;
        public const long B_SBTotalIndJmTabA = SBTotalIndJmTabA + 10000000;
        public const long B_SBInkomsttypeA = SBInkomsttypeA + 10000000;
        public const long B_SBRateAnt = SBRateAnt + 10000000;
        public const long B_SBBdAL = SBBdAL + 10000000;
        public const long B_SBgodtg = SBgodtg + 10000000;
        public const long B_SBAfkast = SBAfkast + 10000000;
        public const long B_SBindv = SBindv + 10000000;
        /// <summary>
        /// The column B list goes from B_SBindv straight to B_SBMophA, passing over the nine SBRes
        /// fields.
        /// </summary>
        public const long B_SBMophA = SBMophA + 10000000;
        public const long B_SBRemoA = SBRemoA + 10000000;
        public const long B_SBLonbiA = SBLonbiA + 10000000;
        public const long B_SBAcbia = SBAcbia + 10000000;
        public const long B_SBBetbiA = SBBetbiA + 10000000;
        public const long B_SBFradA = SBFradA + 10000000;
        public const long B_SBAntFerie = SBAntFerie + 10000000;
        public const long B_SBindberet = SBindberet + 10000000;
        public const long B_SBsamlet = SBsamlet + 10000000;
        public const long B_SBindberetfp = SBindberetfp + 10000000;
        public const long B_SBsumaplma = SBsumaplma + 10000000;
        public const long B_SBindIndbA = SBindIndbA + 10000000;
        public const long B_SBbetal = SBbetal + 10000000;
        public const long B_SBtotalaa = SBtotalaa + 10000000;
        public const long B_SBfedt = SBfedt + 10000000;
        public const long B_SBigverdi = SBigverdi + 10000000;
        public const long B_SBfind = SBfind + 10000000;
        public const long B_SBniiipl = SBniiipl + 10000000;
        public const long B_SBIndskud = SBIndskud + 10000000;
        public const long B_SBIndskudAfk = SBIndskudAfk + 10000000;
        public const long B_SBIndskudBetalt = SBIndskudBetalt + 10000000;
        public const long B_SBIndskudFor = SBIndskudFor + 10000000;
        public const long B_SBAnsaettelsesdage = SBAnsaettelsesdage + 10000000;
        public const long B_SBReminIndskud = SBReminIndskud + 10000000;
        public const long B_SBIndskudSom = SBIndskudSom + 10000000;
        public const long B_SBUaktinduede = SBUaktinduede + 10000000;
        public const long B_SBIncomeLR = SBIncomeLR + 10000000;
        public const long B_SBKorrC = SBKorrC + 10000000;
        public const long B_SBAmbo = SBAmbo + 10000000;
        /// <summary>
        /// B_SBsummneindb resolves to 910010255, the highest column B value; B_SBAmbo just above
        /// resolves to 910000017, so the fixed places move by the same ten forms as the assigned
        /// ones.
        /// </summary>
        public const long B_SBsummneindb = SBsummneindb + 10000000;

        // The fields on page 1 (101 to 104) and 410005050 to 410005060 are the program's; the
        // others are assigned, not known: form 410 has two pages, and they take page 2 from
        // field 80, where the program names no field.
        public const long S4314IncRadgiverFakta = 410005080;
        /// <summary>
        /// These four fill 410000101 to 410000104 in order, yet sit among assigned fields because
        /// the list follows the order in which the summary reads them, not the numbers.
        /// </summary>
        public const long S4314OtherWorkIncomeCiv = 410000101;
        public const long S4314OtherWorkIncomeMil = 410000102;
        public const long S4314OtherWorkIncomeMObly = 410005081;
        public const long S4314OtherWorkIncomeMObly_s20 = 410005082;
        public const long S4314OWorkRemuShareh = 410000103;
        public const long S4314OtherWorkRemuShareholder = 410000104;
        /// <summary>
        /// The fixed places 410005050 to 410005053 and 410005060 lie below the assigned block,
        /// which starts at 410005080, so the two sets cannot collide.
        /// </summary>
        public const long S4314OccuIncome_McmA = 410005051;
        public const long S4314OccuIncome_McmA_Obl = 410005052;
        public const long S4314TotalIncomeA1 = 410005083;
        public const long S4314TotalIncomeA2 = 410005084;
        public const long S4314AndreA1Kompe = 410005085;
        public const long S4314CompeReducInitA1 = 410005086;
        public const long S4314ReduceA1Fradrag = 410005087;
        public const long S4314TotalWagesdA1IA1 = 410005088;
        public const long S4314JulKompAActiveService = 410005089;
        public const long S4314IncomeCode = 410005090;
        public const long S4314OccNumberAB = 410005091;
        public const long S4314IncomeForBdAL = 410005092;
        public const long S4314OtherWageDeduc = 410005093;
        public const long S4314OccuIncomeMcm = 410005094;
        public const long S4314QualyfyIncome = 410005095;
        public const long S4314IncoRes1 = 410005096;
        public const long S4314IncoRes2 = 410005097;
        public const long S4314IncoRes3 = 410005098;
        public const long S4314IncoRes4 = 410005099;
        public const long S4314IncoRes5 = 410005100;
        public const long S4314IncoRes6 = 410005101;
        public const long S4314IncoRes7 = 410005102;
        public const long S4314IncoRes8 = 410005103;
        public const long S4314IncoRes9 = 410005104;
        public const long S4314IndAt84Yes = 410005105;
        public const long S4314IndAt84No = 410005106;
        public const long S4314WeThird1 = 410005107;
        public const long S4314WeThird2 = 410005108;
        public const long S4314WeThird3 = 410005109;
        public const long S4314AndreA1 = 410005110;
        public const long S4314WeekenDays = 410005111;
        public const long S4314WeekenDays2 = 410005112;
        public const long S4314QualyfyIncomeIndb = 410005113;
        public const long S4314WeThirdPaid = 410005114;
        public const long S4314SumA1 = 410005115;
        public const long S4314SumA2 = 410005116;
        public const long S4314TopSkat = 410005117;
        /// <summary>
        /// TopSkatPaid keeps 410005050 and takes nothing from the run; TopSkatIgv after it
        /// continues at 118, right after TopSkat at 117.
        /// </summary>
        public const long S4314TopSkatPaid = 410005050;
        public const long S4314TopSkatIgv = 410005118;
        public const long S4314FriendInd = 410005119;
        public const long S4314UnsocialHour = 410005120;
        public const long S4314TotaIndskud = 410005060;
        public const long S4314TotaIndskudAfk = 410005121;
        public const long S4314TotaIndskudBetalt = 410005122;
        public const long S4314TotaIndskudFor = 410005123;
        public const long S4314JobDays = 410005124;
        public const long S4314RemainIndskud = 410005125;
        public const long S4314IndskudSom = 410005126;
        public const long S4314UInduedeInc = 410005127;
        public const long S4314IDSIncLRB = 410005128;
        public const long S4314IDSIncLRC = 410005129;
        public const long S4314OtherWorkIncomeMilA8 = 410005130;
        /// <summary>
        /// McmPension takes the known 410005053, beside the other 41000505x places, although it is
        /// declared near the end.
        /// </summary>
        public const long S4314OccuIncome_McmPension = 410005053;
        /// <summary>
        /// The assigned numbers on form 410 run from 80 to 131 with none skipped, so the next free
        /// one is 410005132; 410005054 to 410005059 and 410005061 to 410005079 carry no name in
        /// this class.
        /// </summary>
        public const long S4314AndreA1AndreInd = 410005131;

        // Assigned, not known: the program reads fields 36, 39 and 40 of page 2 of form 412 (and
        // 16 of page 1); these follow them on page 2.
        public const long S4620pensionfromemployer = 412005041;
        /// <summary>
        /// All thirteen constants on form 412 are assigned, one after another in declaration order,
        /// from 412005041 to 412005053; none keeps a known place.
        /// </summary>
        public const long S4620Perform = 412005042;
        public const long S4620DKPerform = 412005043;
        public const long S4620WorkTypeDays = 412005044;
        public const long S4620AMGrund = 412005045;
        public const long S4620OtherIncomeAMGrund = 412005046;
        public const long S4620OverSkudd = 412005047;
        public const long S4620OverSkuddA = 412005048;
        public const long S4620SkattePligtigAMBidrPESU = 412005049;
        public const long S4620OvSuddNy = 412005050;
        public const long S4620WorkTypeDaysK = 412005051;
        public const long S4620WorkTypeDays14Perc = 412005052;
        /// <summary>
        /// S4620RevInfoCode closes the run at 53, so a new field on form 412 would take 412005054.
        /// </summary>
        public const long S4620RevInfoCode = 412005053;
    }
}
