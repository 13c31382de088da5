namespace CoreInfo
{
    /// <summary>
    /// Control numbers of the form fields that the page classes name. A control number is the
    /// page number times 1000 plus the field number, and the page number is the form number times
    /// 1000 plus 5 for each page after the first: 221000040 is field 40 on the first page of form
    /// 221.
    /// </summary>
    public static class CtrlNo
    {
        /// <summary>
        /// Form 221, the partners' sheet of period 4, laid out as form 145 (P_4DU_1), the same
        /// sheet of the other periods. The SRU export and the interest and dividend sums read 23
        /// rows, 221000040 to 221000260 in steps of 10: the personal number, then five amounts
        /// (+1 to +5) and a text (+6); the export also reads the accounting year (6 and 7). The
        /// bar code, the personal number, the date, the liquid assets, the payments and the
        /// column sums sit where form 145 has them: 799, 2, 3, 21, 31 and 363 to 365.
        /// </summary>
        public static class P_4DUP4_1
        {
            // Assigned, not known: no code names these places on form 221; they are form 145's.
            public const long BAR_CODE_ZONE = 221000799;
            public const long PERSNR = 221000002;
            public const long DATUM = 221000003;
            // The SRU export reads the accounting year here.
            public const long RAK_AR_FR_OCH_MED = 221000006;
            public const long RAK_AR_T_OCH_MED = 221000007;
            // Assigned, not known: form 145's places, as above.
            public const long AKTIV_LIKVIDPOSTER = 221000021;
            public const long INBETALNINGAR = 221000031;
            // Assigned, not known: form 145 sums its columns 3 to 5 into 363 to 365; the sums of
            // columns 1 and 2 are put before them.
            public const long SUMMA_BELOPP0 = 221000361;
            public const long SUMMA_BELOPP1 = 221000362;
            public const long SUMMA_BELOPP2 = 221000363;
            public const long SUMMA_BELOPP3 = 221000364;
            public const long SUMMA_BELOPP4 = 221000365;
            // Assigned, not known: the page names 23 personal numbers (F, M, 4 to 11, 13, 15 to
            // 26); they are taken in that order as the 23 rows.
            public const long PERSNRF = 221000040;
            public const long PERSNRM = 221000050;
            public const long PERSNR4 = 221000060;
            public const long PERSNR5 = 221000070;
            public const long PERSNR6 = 221000080;
            public const long PERSNR7 = 221000090;
            public const long PERSNR8 = 221000100;
            public const long PERSNR9 = 221000110;
            public const long PERSNR10 = 221000120;
            public const long PERSNR11 = 221000130;
            public const long PERSNR13 = 221000140;
            public const long PERSNR15 = 221000150;
            public const long PERSNR16 = 221000160;
            public const long PERSNR17 = 221000170;
            public const long PERSNR18 = 221000180;
            public const long PERSNR19 = 221000190;
            public const long PERSNR20 = 221000200;
            public const long PERSNR21 = 221000210;
            public const long PERSNR22 = 221000220;
            public const long PERSNR23 = 221000230;
            public const long PERSNR24 = 221000240;
            public const long PERSNR25 = 221000250;
            public const long PERSNR26 = 221000260;
            // Assigned, not known: the amounts BELOPP g1 to g5 are those of the row of personal
            // number g, groups 0 and 1 those of the rows F and M. The page names two groups (2
            // and 3) more than there are rows; they are kept after the last row, so the export
            // sends none of them.
            public const long BELOPP01 = 221000041;
            public const long BELOPP02 = 221000042;
            public const long BELOPP03 = 221000043;
            public const long BELOPP04 = 221000044;
            public const long BELOPP05 = 221000045;
            public const long BELOPP11 = 221000051;
            public const long BELOPP12 = 221000052;
            public const long BELOPP13 = 221000053;
            public const long BELOPP14 = 221000054;
            public const long BELOPP15 = 221000055;
            public const long BELOPP21 = 221000271;
            public const long BELOPP22 = 221000272;
            public const long BELOPP23 = 221000273;
            public const long BELOPP24 = 221000274;
            public const long BELOPP25 = 221000275;
            public const long BELOPP31 = 221000281;
            public const long BELOPP32 = 221000282;
            public const long BELOPP33 = 221000283;
            public const long BELOPP34 = 221000284;
            public const long BELOPP35 = 221000285;
            public const long BELOPP41 = 221000061;
            public const long BELOPP42 = 221000062;
            public const long BELOPP43 = 221000063;
            public const long BELOPP44 = 221000064;
            public const long BELOPP45 = 221000065;
            public const long BELOPP51 = 221000071;
            public const long BELOPP52 = 221000072;
            public const long BELOPP53 = 221000073;
            public const long BELOPP54 = 221000074;
            public const long BELOPP55 = 221000075;
            public const long BELOPP61 = 221000081;
            public const long BELOPP62 = 221000082;
            public const long BELOPP63 = 221000083;
            public const long BELOPP64 = 221000084;
            public const long BELOPP65 = 221000085;
            public const long BELOPP71 = 221000091;
            public const long BELOPP72 = 221000092;
            public const long BELOPP73 = 221000093;
            public const long BELOPP74 = 221000094;
            public const long BELOPP75 = 221000095;
            public const long BELOPP81 = 221000101;
            public const long BELOPP82 = 221000102;
            public const long BELOPP83 = 221000103;
            public const long BELOPP84 = 221000104;
            public const long BELOPP85 = 221000105;
            public const long BELOPP91 = 221000111;
            public const long BELOPP92 = 221000112;
            public const long BELOPP93 = 221000113;
            public const long BELOPP94 = 221000114;
            public const long BELOPP95 = 221000115;
            public const long BELOPP101 = 221000121;
            public const long BELOPP102 = 221000122;
            public const long BELOPP103 = 221000123;
            public const long BELOPP104 = 221000124;
            public const long BELOPP105 = 221000125;
            public const long BELOPP111 = 221000131;
            public const long BELOPP112 = 221000132;
            public const long BELOPP113 = 221000133;
            public const long BELOPP114 = 221000134;
            public const long BELOPP115 = 221000135;
            public const long BELOPP131 = 221000141;
            public const long BELOPP132 = 221000142;
            public const long BELOPP133 = 221000143;
            public const long BELOPP134 = 221000144;
            public const long BELOPP135 = 221000145;
            public const long BELOPP151 = 221000151;
            public const long BELOPP152 = 221000152;
            public const long BELOPP153 = 221000153;
            public const long BELOPP154 = 221000154;
            public const long BELOPP155 = 221000155;
            public const long BELOPP161 = 221000161;
            public const long BELOPP162 = 221000162;
            public const long BELOPP163 = 221000163;
            public const long BELOPP164 = 221000164;
            public const long BELOPP165 = 221000165;
            public const long BELOPP171 = 221000171;
            public const long BELOPP172 = 221000172;
            public const long BELOPP173 = 221000173;
            public const long BELOPP174 = 221000174;
            public const long BELOPP175 = 221000175;
            public const long BELOPP181 = 221000181;
            public const long BELOPP182 = 221000182;
            public const long BELOPP183 = 221000183;
            public const long BELOPP184 = 221000184;
            public const long BELOPP185 = 221000185;
            public const long BELOPP191 = 221000191;
            public const long BELOPP192 = 221000192;
            public const long BELOPP193 = 221000193;
            public const long BELOPP194 = 221000194;
            public const long BELOPP195 = 221000195;
            public const long BELOPP201 = 221000201;
            public const long BELOPP202 = 221000202;
            public const long BELOPP203 = 221000203;
            public const long BELOPP204 = 221000204;
            public const long BELOPP205 = 221000205;
            public const long BELOPP211 = 221000211;
            public const long BELOPP212 = 221000212;
            public const long BELOPP213 = 221000213;
            public const long BELOPP214 = 221000214;
            public const long BELOPP215 = 221000215;
            public const long BELOPP221 = 221000221;
            public const long BELOPP222 = 221000222;
            public const long BELOPP223 = 221000223;
            public const long BELOPP224 = 221000224;
            public const long BELOPP225 = 221000225;
            public const long BELOPP231 = 221000231;
            public const long BELOPP232 = 221000232;
            public const long BELOPP233 = 221000233;
            public const long BELOPP234 = 221000234;
            public const long BELOPP235 = 221000235;
            public const long BELOPP241 = 221000241;
            public const long BELOPP242 = 221000242;
            public const long BELOPP243 = 221000243;
            public const long BELOPP244 = 221000244;
            public const long BELOPP245 = 221000245;
            public const long BELOPP251 = 221000251;
            public const long BELOPP252 = 221000252;
            public const long BELOPP253 = 221000253;
            public const long BELOPP254 = 221000254;
            public const long BELOPP255 = 221000255;
            public const long BELOPP261 = 221000261;
            public const long BELOPP262 = 221000262;
            public const long BELOPP263 = 221000263;
            public const long BELOPP264 = 221000264;
            public const long BELOPP265 = 221000265;
            // Assigned, not known: the payments BELOPP n (the page also counts BELOPP11, 13, 15
            // and 21 to 25 among them) sit in the seventh place of group n's row, which nothing
            // else reads.
            public const long BELOPP1 = 221000057;
            public const long BELOPP2 = 221000277;
            public const long BELOPP3 = 221000287;
            public const long BELOPP4 = 221000067;
            public const long BELOPP5 = 221000077;
            public const long BELOPP6 = 221000087;
            public const long BELOPP7 = 221000097;
            public const long BELOPP8 = 221000107;
            public const long BELOPP9 = 221000117;
            public const long BELOPP10 = 221000127;
            public const long BELOPP16 = 221000167;
            public const long BELOPP17 = 221000177;
            public const long BELOPP18 = 221000187;
            public const long BELOPP19 = 221000197;
            public const long BELOPP20 = 221000207;
            public const long BELOPP26 = 221000267;
        }

        /// <summary>
        /// Form 216: the debit and credit totals.
        /// </summary>
        public static class P_216_1
        {
            // Assigned, not known: no code gives the numbers of these two fields.
            public const long SUMMA_DEB = 216000098;
            public const long SUMMA_KRE = 216000099;
        }

        /// <summary>
        /// Form 700, car benefit. The first car's fields are 700000001 to 700000042; each field of
        /// the second car lies 42 after the same field of the first car.
        /// </summary>
        public static class P_BBF_1
        {
            // The mileage log reads the model of the first car at 700000002 and of the second at
            // 700000044, which gives the offset; the other fields are assigned, not known.
            public const long SECOND_CAR_OFFSET = 42;
            public const long GET_BILISTA = 700000001;
            public const long MODELLAR = 700000002;
            public const long BENSIN = 700000003;
            public const long DIESEL = 700000004;
            public const long ETANOL = 700000005;
            public const long PELLETS = 700000006;
            public const long BENSIN_DIESEL_FLER = 700000007;
            public const long BILKORSEL_INTE_FORETAGET = 700000008;
            public const long BILKORSEL_1_1_2014 = 700000009;
            public const long BASBELOPP = 700000010;
            public const long ANTAL_MANADER = 700000011;
            public const long GODTGORELSE = 700000012;
            public const long ANSKAFF_OMBYGGN = 700000013;
            public const long BETALDA_LEASINGAVG = 700000014;
            public const long KOSTNADSTAAK = 700000015;
            public const long RANTESATS = 700000016;
            public const long RANTEFORMAN_PROC = 700000017;
            public const long GRUNDAV_2013 = 700000018;
            public const long GRUNDAV_TABELL = 700000019;
            public const long MEGAVAV = 700000020;
            public const long RANTEFORMANS_KOVD = 700000021;
            public const long VASTA_AVST_ANTAGET = 700000022;
            public const long MINSKNING_ANDEL_PRIV_NYTTJANDE = 700000023;
            public const long MINSKNING_MINDRE_AN_12 = 700000024;
            public const long KORTA_RESOR_PEND_AVST_1_6 = 700000025;
            public const long MINSKNING_KORT_PEND_AV = 700000026;
            public const long LANGA_RESOR_PEND_AVST_2 = 700000027;
            public const long TILLAGG_LANGA_RESOR_PEND_AV = 700000028;
            public const long OVRIGA_KORSTR_AVST = 700000029;
            public const long Ovrig_kostersattn_bil = 700000030;
            public const long UTOKAD_SKATTEPLIKTIG_ERSTTNG = 700000031;
            public const long KORSATT_UPPLYSNINGSSKYLDIG = 700000032;
            public const long SLUTLIG_FORMAN = 700000033;
            public const long ANTAL_MANADER2 = ANTAL_MANADER + SECOND_CAR_OFFSET;
            public const long BASBELOPP2 = BASBELOPP + SECOND_CAR_OFFSET;
            public const long BENSIN2 = BENSIN + SECOND_CAR_OFFSET;
            public const long BENSIN_DIESEL_FLER2 = BENSIN_DIESEL_FLER + SECOND_CAR_OFFSET;
            public const long BILKORSEL_1_1_20142 = BILKORSEL_1_1_2014 + SECOND_CAR_OFFSET;
            public const long BILKORSEL_INTE_FORETAGET2 = BILKORSEL_INTE_FORETAGET + SECOND_CAR_OFFSET;
            public const long DIESEL2 = DIESEL + SECOND_CAR_OFFSET;
            public const long ETANOL2 = ETANOL + SECOND_CAR_OFFSET;
            public const long GET_BILISTA2 = GET_BILISTA + SECOND_CAR_OFFSET;
            public const long KORSATT_UPPLYSNINGSSKYLDIG2 = KORSATT_UPPLYSNINGSSKYLDIG + SECOND_CAR_OFFSET;
            public const long KORTA_RESOR_PEND_AVST_1_62 = KORTA_RESOR_PEND_AVST_1_6 + SECOND_CAR_OFFSET;
            public const long LANGA_RESOR_PEND_AVST_22 = LANGA_RESOR_PEND_AVST_2 + SECOND_CAR_OFFSET;
            public const long MODELL2 = MODELLAR + SECOND_CAR_OFFSET;
            public const long OVRIGA_KORSTR_AVST2 = OVRIGA_KORSTR_AVST + SECOND_CAR_OFFSET;
            public const long PELLETS2 = PELLETS + SECOND_CAR_OFFSET;
            public const long VASTA_AVST_ANTAGET2 = VASTA_AVST_ANTAGET + SECOND_CAR_OFFSET;
        }

        /// <summary>
        /// Form 170, the yearly VAT return.
        /// </summary>
        public static class P_ARSMOMS_1
        {
            // Assigned, not known: no code gives the numbers of these fields.
            public const long MOMSPLIKTIG_FORS_25 = 170000001;
            public const long MOMSPLIKTIG_FORS_12 = 170000002;
            public const long MOMSPLIKTIG_FORS_6 = 170000003;
            public const long UTG_MOMS_25 = 170000004;
            public const long UTG_MOMS_12 = 170000005;
            public const long UTG_MOMS_6 = 170000006;
            public const long IM_UTG_MOMS = 170000007;
            public const long KLART_ATT_MOMSA = 170000008;
        }

        /// <summary>
        /// Form 125, the user's details; the cover letter paragraphs are 125000040 to 125000080.
        /// </summary>
        public static class P_ANVANDARINFO_1
        {
            // The context panel reads the cover letter paragraphs FOLJE1 to FOLJE4 at 125000040
            // to 125000070; the other fields are assigned, not known.
            public const long KUNDNR = 125000001;
            public const long FORETAG = 125000002;
            public const long KONTAKTPERS = 125000003;
            public const long ADRESS = 125000004;
            public const long POSTNR = 125000005;
            public const long ORT = 125000006;
            public const long EMAIL = 125000007;
            public const long TELEFON = 125000008;
            public const long MOBILTEL = 125000009;
            public const long FAX = 125000010;
            public const long FOLJE1 = 125000040;
            public const long FOLJE2 = 125000050;
            public const long FOLJE3 = 125000060;
            public const long FOLJE4 = 125000070;
            public const long FOLJE5 = 125000080;
            public const long ANTECKNING = 125000090;
            public const long TOOLBAR = 125000100;
        }

        /// <summary>
        /// Form 147, the checklist; each question is a yes box and a no box side by side.
        /// </summary>
        public static class P_CHECKLISTAINK4_1
        {
            // Assigned, not known: no code gives the numbers of these fields.
            public const long DATUM = 147000001;
            public const long UPPRATTAD_AV = 147000002;
            public const long MOTJLISTA = 147000010;
            public const long JOBB_I_ANNAT_LAND = 147000011;
            public const long TILLGODO_UTGIFTER = 147000020;
            public const long DUBBEL_BOSTADSKOSTNAD = 147000021;
            public const long SKOGSAVDRAG = 147000030;
            public const long FORLUSTMELODI = 147000031;
            public const long KAPITALVARDEPAPPER1 = 147000040;
            public const long KAPITALVARDEPAPPER2 = 147000041;
            public const long PENSIONERAD_PREMIE = 147000050;
            public const long ARBGIV_PENSION = 147000051;
            public const long PENSION = 147000060;
            public const long PENSION_ENSAM = 147000061;
            public const long PERMITTERING = 147000070;
            public const long SJUK_LEK_SOC = 147000071;
            public const long VIKARIE = 147000080;
            public const long ARBGIV_MER_LAN = 147000081;
            public const long STUDIESTODSYSTEM = 147000090;
            public const long ATAG_FOR_ANDRAD_ARBPLATS = 147000091;
            public const long ALDERSFORMAN_DAGMANS = 147000100;
            public const long KALLUTREDSVANDRING = 147000101;
            public const long ALDERSPENSION = 147000110;
            public const long ALDERSFORMAN_BTP = 147000111;
            public const long ALDERSFORMAN_BTPB = 147000120;
            public const long ALDERSFORMAN_BTPB2 = 147000121;
        }
    }
}
