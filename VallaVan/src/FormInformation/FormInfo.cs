/*
 * Maps form numbers to worksheet names, display labels, barcodes, tab placement, series and page
 * titles, and decides which existing form a newly created child form is attached to. One list of
 * name/number string pairs backs every lookup by name or number; InitializeWorksheetList fills it
 * from the constructor. The other queries are fixed switch tables keyed on the form number.
 * GetFatherFormNo picks a helper table by the main form. Those helpers read the live form model
 * through WinSkattMainClass.WinSkattMain.Instance and may show yes/no or information dialogs
 * through QuickMessage before choosing a father. Period "P4" selects a parallel set of form
 * numbers, and GetPeriodFormNo converts between the two sets.
 */
using System;
using System.Collections.Generic;

using CoreMainForm;
using QuickMessage = CoreSharedResources.Dialogs.QuickMessage;

namespace FormInformation
{
    public class FormInfo : CoreInfo.CoreInfo
    {
        /// <summary>
        /// Caption for the information and yes/no dialogs raised while choosing a father form;
        /// ChooseBarFather passes an empty caption instead.
        /// </summary>
        private const string MessageCaption = "BL Skatt 2013.13.106";

        /// <summary>
        /// Each entry is {worksheet name, form number as text}. Index 1 must parse as a long,
        /// because GetWorksheetNo, GetWorksheetName and GetWorksheetIndex call long.Parse on it and
        /// throw FormatException at the first unparsable entry they reach. The constructor's call
        /// to InitializeWorksheetList replaces the empty list set by this initializer.
        /// </summary>
        private List<string[]> worksheetList = new List<string[]>();

        /// <summary>
        /// The implicit values are DIALOGS 0, FORMS 1, GENERALFORMS 2, SPECIALFORMS 3 and
        /// DIALOGFORM 4. BERAKNINGSHJALP shares 3 with SPECIALFORMS and Deklaration shares 1 with
        /// FORMS, so a value cast back from GetSerie cannot tell an alias from its original, and a
        /// switch can list only one name of each pair.
        /// </summary>
        public enum Serie { DIALOGS, FORMS, GENERALFORMS, SPECIALFORMS, DIALOGFORM, BERAKNINGSHJALP = SPECIALFORMS, Deklaration = FORMS }
        /// <summary>
        /// Subgroups returned by GetSubSerie; SERIE_1 is the result for any number not listed
        /// there.
        /// </summary>
        public enum SubSerie { SERIE_1, SERIE_2, SERIE_3, SERIE_4, SERIE_5 }
        public enum Period { P1, P2, P3, P4 }

        /// <summary>
        /// Fills the lookup list at construction, so name and number queries work as soon as the
        /// object exists.
        /// </summary>
        public FormInfo()
        {
            InitializeWorksheetList();
        }

        /// <summary>
        /// No form number is reported as XBRL; formNo is not examined.
        /// </summary>
        public override bool IsXBRL(long formNo)
        {
            return false;
        }

        /// <summary>
        /// Resolves the name to its form number first, so the label depends on the number, not the
        /// spelling. P4 variants and a few other forms get fixed labels, e.g. "P_2P4" → 182 → "2".
        /// Every other name, including one not in the list (number 0), goes to the default branch.
        /// name must not be null, because that branch reads name.Length.
        /// </summary>
        public override string GetVisualFormName(string name)
        {
            switch (GetWorksheetNo(name))
            {
                case 182: return "2";
                case 183: return "R2";
                case 216: return "2S";
                case 214: return "3";
                case 212: return "3S";
                case 194: return "R3";
                case 213: return "3K";
                case 215: return "3SU";
                case 217: return "4";
                case 218: return "4S";
                case 219: return "R4";
                case 221: return "4DU";
                case 241: return "N3B";
                case 242: return "N4";
                case 222: return "N7";
                case 223: return "N8";
                case 547: return "BAAb";
                case 846: return "DEB.F";
                case 770: return "Lönekrav";
                case 780: return "Utdelningsutrymme besk.år 2013";
                case 784: return "Utdelningsutrymme besk.år 2014";
                case 750: return "Aktuell portfölj";
                case 125: return "Användarinfo";
                case 142: return "Följebrev";
                // The four checklist forms, 143, 144, 146 and 147, share one label.
                case 143:
                case 144:
                case 146:
                case 147: return "Checklista";
                case 170: return "MOMSD";
                // Cuts the first two characters, matching the "P_" prefix every list entry
                // carries. "P_K10" gives "K10", and "P_2" (135) gives "2", the same label its P4
                // counterpart 182 gets explicitly. A name of two characters or fewer gives "".
                default: return name.Length > 2 ? name.Substring(2) : "";
            }
        }

        /// <summary>
        /// Returns names in the order InitializeWorksheetList adds them. A new list is built on
        /// each call, so adding to or removing from the result does not alter worksheetList.
        /// </summary>
        public override List<string> GetWorksheetNameList()
        {
            List<string> result = new List<string>();
            for (int i = 0; i < worksheetList.Count; i++)
            {
                result.Add(worksheetList[i][0]);
            }
            return result;
        }

        /// <summary>
        /// Rebuilds the table from scratch, so a second call discards earlier contents instead of
        /// appending duplicates. Entry order matters: GetWorksheetNameList returns this order,
        /// GetWorksheetIndex reports positions in it, and each lookup stops at the first match.
        /// </summary>
        public override void InitializeWorksheetList()
        {
            worksheetList = new List<string[]>();
            worksheetList.Add(new string[] { "P_FR", "265" });
            worksheetList.Add(new string[] { "P_KL", "535" });
            worksheetList.Add(new string[] { "P_RU", "266" });
            worksheetList.Add(new string[] { "P_1", "102" });
            worksheetList.Add(new string[] { "P_1M", "103" });
            worksheetList.Add(new string[] { "P_2", "135" });
            worksheetList.Add(new string[] { "P_R2", "136" });
            worksheetList.Add(new string[] { "P_2S", "137" });
            worksheetList.Add(new string[] { "P_2005", "126" });
            worksheetList.Add(new string[] { "P_3", "190" });
            worksheetList.Add(new string[] { "P_R3", "191" });
            worksheetList.Add(new string[] { "P_3S", "202" });
            worksheetList.Add(new string[] { "P_3K", "203" });
            worksheetList.Add(new string[] { "P_3SU", "204" });
            worksheetList.Add(new string[] { "P_4", "140" });
            worksheetList.Add(new string[] { "P_R4", "141" });
            worksheetList.Add(new string[] { "P_4S", "209" });
            worksheetList.Add(new string[] { "P_4DU", "145" });
            // Entries ending in P4 are period-P4 counterparts of the plain forms above.
            // GetPeriodFormNo converts between the paired numbers, e.g. P_2 is 135 and P_2P4 is
            // 182.
            worksheetList.Add(new string[] { "P_2P4", "182" });
            worksheetList.Add(new string[] { "P_R2P4", "183" });
            worksheetList.Add(new string[] { "P_2SP4", "216" });
            worksheetList.Add(new string[] { "P_4P4", "217" });
            worksheetList.Add(new string[] { "P_R4P4", "219" });
            worksheetList.Add(new string[] { "P_4SP4", "218" });
            worksheetList.Add(new string[] { "P_4DUP4", "221" });
            worksheetList.Add(new string[] { "P_3P4", "214" });
            worksheetList.Add(new string[] { "P_R3P4", "194" });
            worksheetList.Add(new string[] { "P_3SP4", "212" });
            worksheetList.Add(new string[] { "P_3KP4", "213" });
            worksheetList.Add(new string[] { "P_3SUP4", "215" });
            worksheetList.Add(new string[] { "P_K2", "240" });
            worksheetList.Add(new string[] { "P_K4", "225" });
            worksheetList.Add(new string[] { "P_K4DIALOG", "226" });
            worksheetList.Add(new string[] { "P_K5", "180" });
            worksheetList.Add(new string[] { "P_K6", "195" });
            worksheetList.Add(new string[] { "P_K7", "115" });
            worksheetList.Add(new string[] { "P_K8", "245" });
            worksheetList.Add(new string[] { "P_K10", "205" });
            worksheetList.Add(new string[] { "P_K10M", "211" });
            worksheetList.Add(new string[] { "P_K10A", "207" });
            worksheetList.Add(new string[] { "P_K12", "206" });
            worksheetList.Add(new string[] { "P_K13", "227" });
            worksheetList.Add(new string[] { "P_K15A", "120" });
            worksheetList.Add(new string[] { "P_K15B", "210" });
            worksheetList.Add(new string[] { "P_2110B", "208" });
            worksheetList.Add(new string[] { "P_2191", "198" });
            worksheetList.Add(new string[] { "P_2192", "199" });
            worksheetList.Add(new string[] { "P_2197", "181" });
            worksheetList.Add(new string[] { "P_2198", "228" });
            worksheetList.Add(new string[] { "P_2199", "110" });
            worksheetList.Add(new string[] { "P_NE", "187" });
            worksheetList.Add(new string[] { "P_NEA", "188" });
            worksheetList.Add(new string[] { "P_2150", "354" });
            worksheetList.Add(new string[] { "P_N3A", "196" });
            worksheetList.Add(new string[] { "P_N3B", "197" });
            worksheetList.Add(new string[] { "P_N4", "250" });
            worksheetList.Add(new string[] { "P_N7", "186" });
            worksheetList.Add(new string[] { "P_N8", "189" });
            worksheetList.Add(new string[] { "P_N3BP4", "241" });
            worksheetList.Add(new string[] { "P_N4P4", "242" });
            worksheetList.Add(new string[] { "P_N7P4", "222" });
            worksheetList.Add(new string[] { "P_N8P4", "223" });
            worksheetList.Add(new string[] { "P_2196", "184" });
            worksheetList.Add(new string[] { "P_T1", "235" });
            worksheetList.Add(new string[] { "P_T2", "220" });
            worksheetList.Add(new string[] { "P_1110J", "510" });
            worksheetList.Add(new string[] { "P_1110R", "515" });
            worksheetList.Add(new string[] { "P_1150", "525" });
            worksheetList.Add(new string[] { "P_1200", "500" });
            worksheetList.Add(new string[] { "P_1200F", "526" });
            worksheetList.Add(new string[] { "P_1200IF", "527" });
            worksheetList.Add(new string[] { "P_1212", "505" });
            worksheetList.Add(new string[] { "P_1233", "330" });
            worksheetList.Add(new string[] { "P_BAA", "545" });
            worksheetList.Add(new string[] { "P_BAAB", "547" });
            worksheetList.Add(new string[] { "P_BAAHB", "548" });
            worksheetList.Add(new string[] { "P_BAT", "272" });
            worksheetList.Add(new string[] { "P_BSA", "270" });
            worksheetList.Add(new string[] { "P_BAR", "546" });
            worksheetList.Add(new string[] { "P_BSU", "820" });
            worksheetList.Add(new string[] { "P_BK10", "620" });
            worksheetList.Add(new string[] { "P_BFU", "613" });
            worksheetList.Add(new string[] { "P_BNE", "647" });
            worksheetList.Add(new string[] { "P_BRE", "185" });
            worksheetList.Add(new string[] { "P_FN6", "590" });
            worksheetList.Add(new string[] { "P_BN6", "585" });
            worksheetList.Add(new string[] { "P_BR", "586" });
            worksheetList.Add(new string[] { "P_BJA", "630" });
            worksheetList.Add(new string[] { "P_BRN", "589" });
            worksheetList.Add(new string[] { "P_BPF", "730" });
            worksheetList.Add(new string[] { "P_BPFAB", "830" });
            worksheetList.Add(new string[] { "P_BPBF", "604" });
            worksheetList.Add(new string[] { "P_BLS", "595" });
            worksheetList.Add(new string[] { "P_BPN", "650" });
            worksheetList.Add(new string[] { "P_BBLS", "660" });
            worksheetList.Add(new string[] { "P_BPR", "618" });
            worksheetList.Add(new string[] { "P_BJB", "530" });
            worksheetList.Add(new string[] { "P_BPJ", "616" });
            worksheetList.Add(new string[] { "P_BSK", "555" });
            worksheetList.Add(new string[] { "P_BSKA", "970" });
            worksheetList.Add(new string[] { "P_BBF", "700" });
            worksheetList.Add(new string[] { "P_BDF", "710" });
            worksheetList.Add(new string[] { "P_ARSMOMS", "170" });
            worksheetList.Add(new string[] { "P_BUFH", "565" });
            worksheetList.Add(new string[] { "P_BUFI", "575" });
            worksheetList.Add(new string[] { "P_BUFL", "570" });
            worksheetList.Add(new string[] { "P_BUFS", "560" });
            worksheetList.Add(new string[] { "P_SB1", "540" });
            worksheetList.Add(new string[] { "P_SB2", "542" });
            worksheetList.Add(new string[] { "P_4305", "400" });
            worksheetList.Add(new string[] { "P_4318", "335" });
            worksheetList.Add(new string[] { "P_4350", "337" });
            worksheetList.Add(new string[] { "P_2010", "350" });
            worksheetList.Add(new string[] { "P_2011", "360" });
            worksheetList.Add(new string[] { "P_4805", "430" });
            worksheetList.Add(new string[] { "P_4805NY", "440" });
            worksheetList.Add(new string[] { "P_KOMP", "292" });
            worksheetList.Add(new string[] { "P_4813", "380" });
            worksheetList.Add(new string[] { "P_4311", "338" });
            worksheetList.Add(new string[] { "P_6891", "339" });
            worksheetList.Add(new string[] { "P_KUSAM", "422" });
            worksheetList.Add(new string[] { "P_KU10", "424" });
            worksheetList.Add(new string[] { "P_KU20", "420" });
            worksheetList.Add(new string[] { "P_KU25", "426" });
            worksheetList.Add(new string[] { "P_KU31", "423" });
            worksheetList.Add(new string[] { "P_2320", "421" });
            worksheetList.Add(new string[] { "P_EGEN", "200" });
            worksheetList.Add(new string[] { "P_EGEN2", "201" });
            worksheetList.Add(new string[] { "P_R22", "192" });
            worksheetList.Add(new string[] { "P_BERAKNINGSHJALP", "193" });
            worksheetList.Add(new string[] { "P_DEBABHB", "846" });
            worksheetList.Add(new string[] { "P_DEBFYS", "840" });
            worksheetList.Add(new string[] { "P_4301", "415" });
            worksheetList.Add(new string[] { "P_4302", "411" });
            worksheetList.Add(new string[] { "P_4303", "417" });
            worksheetList.Add(new string[] { "P_4893", "416" });
            worksheetList.Add(new string[] { "P_4313", "409" });
            worksheetList.Add(new string[] { "P_4314", "410" });
            worksheetList.Add(new string[] { "P_4315", "414" });
            worksheetList.Add(new string[] { "P_BN", "661" });
            worksheetList.Add(new string[] { "P_4620", "412" });
            worksheetList.Add(new string[] { "P_FOLJEBREVREKO", "142" });
            worksheetList.Add(new string[] { "P_CHECKLISTAINK1", "143" });
            worksheetList.Add(new string[] { "P_CHECKLISTAINK2", "144" });
            worksheetList.Add(new string[] { "P_CHECKLISTAINK3", "146" });
            worksheetList.Add(new string[] { "P_CHECKLISTAINK4", "147" });
            // These numbers also feed GetSerie, IsMultiple, GetTabCtrl_ID and the other switches.
            // A form added to this list falls to their defaults, FORMS series and IsMultiple true,
            // unless matching cases are added there.
            worksheetList.Add(new string[] { "P_BILAGEHANTERARE", "1" });
            worksheetList.Add(new string[] { "P_FTGSBASUPPG", "3" });
            worksheetList.Add(new string[] { "P_SRUKONTROLL", "800" });
            worksheetList.Add(new string[] { "P_ANTECKNINGAR", "801" });
            worksheetList.Add(new string[] { "P_BAKGRUND", "999" });
            worksheetList.Add(new string[] { "P_FAABFORANDRING", "773" });
            worksheetList.Add(new string[] { "P_ANVANDARINFO", "125" });
            worksheetList.Add(new string[] { "P_BSCU", "905" });
            worksheetList.Add(new string[] { "P_BSD", "935" });
            worksheetList.Add(new string[] { "P_BSNE", "915" });
            worksheetList.Add(new string[] { "P_BSNYD", "937" });
            worksheetList.Add(new string[] { "P_SSCU", "920" });
            worksheetList.Add(new string[] { "P_SSD", "939" });
            worksheetList.Add(new string[] { "P_SSNE", "925" });
            worksheetList.Add(new string[] { "P_SSNYD", "941" });
            worksheetList.Add(new string[] { "P_SBCU", "900" });
            worksheetList.Add(new string[] { "P_SBNE", "910" });
            worksheetList.Add(new string[] { "P_SBD", "931" });
            worksheetList.Add(new string[] { "P_SBNYD", "933" });
            worksheetList.Add(new string[] { "P_ACK", "956" });
            worksheetList.Add(new string[] { "P_ACKNY", "957" });
            worksheetList.Add(new string[] { "P_SBKAPITAL", "987" });
            worksheetList.Add(new string[] { "P_BRFAVG", "988" });
            worksheetList.Add(new string[] { "P_SLUTLIGSKATT", "989" });
            worksheetList.Add(new string[] { "P_SHCU", "370" });
            worksheetList.Add(new string[] { "P_SHNE", "375" });
            worksheetList.Add(new string[] { "P_AKTUELLPORTFOLJ", "750" });
            worksheetList.Add(new string[] { "P_LONEKRAV", "770" });
            worksheetList.Add(new string[] { "P_FORETAGSLISTA", "771" });
            worksheetList.Add(new string[] { "P_UTD", "772" });
            worksheetList.Add(new string[] { "P_UTD2", "775" });
            worksheetList.Add(new string[] { "P_LON", "774" });
            worksheetList.Add(new string[] { "P_UTDELUTRYMME", "780" });
            worksheetList.Add(new string[] { "P_UTDELUTRYMME2", "784" });
            worksheetList.Add(new string[] { "P_UTD2005", "785" });
            worksheetList.Add(new string[] { "P_KAPITALVINSTFAAB", "786" });
            worksheetList.Add(new string[] { "P_KAPITALVINSTFAABNY", "787" });
            worksheetList.Add(new string[] { "P_CHKWINFAAB", "778" });
            worksheetList.Add(new string[] { "P_INGAENDEVARDENFAAB", "779" });
            worksheetList.Add(new string[] { "P_KAPVINSTFAAB", "781" });
            worksheetList.Add(new string[] { "P_LONFAAB", "782" });
            worksheetList.Add(new string[] { "P_NORMALUTDFAAB", "783" });
            worksheetList.Add(new string[] { "P_KORJOURNALSPEC", "850" });
            worksheetList.Add(new string[] { "P_DRIVMEDELSFORMAN", "855" });
            worksheetList.Add(new string[] { "P_KORJOURNALSAM", "860" });
            worksheetList.Add(new string[] { "P_KORJOURNALSPECMIL", "865" });
            worksheetList.Add(new string[] { "P_CHKSIE", "802" });
        }

        /// <summary>
        /// Linear search by exact, case-sensitive name; the first matching entry wins. An unknown
        /// name gives 0, which no entry uses.
        /// </summary>
        public override long GetWorksheetNo(string name)
        {
            for (int i = 0; i < worksheetList.Count; i++)
            {
                if (worksheetList[i][0] == name)
                {
                    // Only the matching entry's number is parsed here, so a malformed number
                    // elsewhere in the list does not affect this lookup.
                    return long.Parse(worksheetList[i][1]);
                }
            }
            return 0;
        }

        /// <summary>
        /// Reverse of GetWorksheetNo: returns the name of the first entry whose number equals
        /// formNo, or "" when none does. For example, 205 gives "P_K10".
        /// </summary>
        public override string GetWorksheetName(long formNo)
        {
            for (int i = 0; i < worksheetList.Count; i++)
            {
                // Every entry up to the match is parsed on each call, so a malformed number before
                // the match throws.
                if (long.Parse(worksheetList[i][1]) == formNo)
                {
                    return worksheetList[i][0];
                }
            }
            return "";
        }

        /// <summary>
        /// Builds "code-page-pageper-2013" followed by the period text from WinSkattMain.GetPeriod.
        /// code starts empty and pageper starts at "23"; each case overrides one or both. Example:
        /// formNo 222 with page "2" gives "N7M-2-09-2013" plus the period text. A form number with
        /// no case still yields a string, "-1-23-2013…" for page "1", rather than an empty result.
        /// </summary>
        public override string GetWorkSheetBarCode(long formNo, string page = "1")
        {
            string code = "";
            // pageper is kept as text so leading zeros survive, as in "09" and "07". A P4 variant
            // reuses the plain form's code with a different pageper: 135 and 182 both give INK2M,
            // with 23 and 24.
            string pageper = "23";
            switch (formNo)
            {
                case 135: code = "INK2M"; break;
                case 182: code = "INK2M"; pageper = "24"; break;
                case 136: code = "INK2RM"; break;
                case 183: code = "INK2RM"; pageper = "24"; break;
                case 137: code = "INK2SM"; break;
                case 216: code = "INK2SM"; pageper = "24"; break;
                case 190: code = "INK3M"; break;
                case 203: code = "INK3KM"; break;
                case 191: code = "INK3RM"; break;
                case 202: code = "INK3SM"; break;
                case 204: code = "INK3SUM"; break;
                case 194: code = "INK3RM"; pageper = "24"; break;
                case 214: code = "INK3M"; pageper = "24"; break;
                case 213: code = "INK3KM"; pageper = "24"; break;
                case 212: code = "INK3SM"; pageper = "24"; break;
                case 215: code = "INK3SUM"; pageper = "24"; break;
                case 140: code = "INK4M"; break;
                case 217: code = "INK4M"; pageper = "24"; break;
                case 141: code = "INK4RM"; break;
                case 219: code = "INK4RM"; pageper = "24"; break;
                case 209: code = "INK4SM"; break;
                case 218: code = "INK4SM"; pageper = "24"; break;
                case 145: code = "INK4DUM"; break;
                case 221: code = "INK4DUM"; pageper = "24"; break;
                case 250: code = "N4M"; pageper = "15"; break;
                case 242: code = "N4M"; pageper = "16"; break;
                case 186: code = "N7M"; pageper = "8"; break;
                case 222: code = "N7M"; pageper = "09"; break;
                case 189: code = "N8M"; pageper = "7"; break;
                case 223: code = "N8M"; pageper = "08"; break;
                case 196: code = "N3AM"; break;
                case 197: code = "N3BM"; pageper = "20"; break;
                case 187: code = "NEM"; pageper = "07"; break;
                case 241: code = "N3BM"; pageper = "21"; break;
                case 205: code = "K10M"; pageper = "25"; break;
                default: break;
            }
            return code + "-" + page + "-" + pageper + "-2013" + WinSkattMainClass.WinSkattMain.GetPeriod("", "", false);
        }

        /// <summary>
        /// Translates a form number between its plain and P4 variants. The two switches are exact
        /// inverses over the same sixteen pairs, so converting to P4 and back returns the starting
        /// number. Any number outside those pairs is returned as given.
        /// </summary>
        public override long GetPeriodFormNo(long formNo, string period)
        {
            // Only the exact string "P4" selects the P4 mapping. Every other value, including null
            // or "P1", maps P4 numbers back to plain ones, so 182 with "P1" returns 135.
            if (period == "P4")
            {
                switch (formNo)
                {
                    case 135: return 182;
                    case 136: return 183;
                    case 137: return 216;
                    case 190: return 214;
                    case 202: return 212;
                    case 191: return 194;
                    case 203: return 213;
                    case 204: return 215;
                    case 140: return 217;
                    case 209: return 218;
                    case 141: return 219;
                    case 145: return 221;
                    case 197: return 241;
                    case 250: return 242;
                    case 186: return 222;
                    case 189: return 223;
                    default: return formNo;
                }
            }
            else
            {
                switch (formNo)
                {
                    case 182: return 135;
                    case 183: return 136;
                    case 216: return 137;
                    case 214: return 190;
                    case 212: return 202;
                    case 194: return 191;
                    case 213: return 203;
                    case 215: return 204;
                    case 217: return 140;
                    case 218: return 209;
                    case 219: return 141;
                    case 221: return 145;
                    case 241: return 197;
                    case 242: return 250;
                    case 222: return 186;
                    case 223: return 189;
                    default: return formNo;
                }
            }
        }

        /// <summary>
        /// Returns the position of the first entry whose number equals formNo, or -1 when none
        /// matches. Positions follow the list order set by InitializeWorksheetList.
        /// </summary>
        public override int GetWorksheetIndex(long formNo)
        {
            for (int i = 0; i < worksheetList.Count; i++)
            {
                if (long.Parse(worksheetList[i][1]) == formNo)
                {
                    return i;
                }
            }
            return -1;
        }

        public override bool LandscapeOrientation(long formNo)
        {
            switch (formNo)
            {
                default: return false;
            }
        }

        /// <summary>
        /// refFormNo carries the child's number in and the chosen father's number out. mainForm
        /// selects the helper; the seven numbers IsMainForm accepts have their own tables, and
        /// anything else, including the default 0, goes to GetFatherFormNoDefault. A true result
        /// means refFormNo holds a father. On false, most paths set refFormNo to 0 but some leave
        /// the child's own number, so the return value, not refFormNo, tells whether a father was
        /// found. Several paths read the form model and can show modal dialogs.
        /// </summary>
        public override bool GetFatherFormNo(ref long refFormNo, long mainForm = 0)
        {
            switch (mainForm)
            {
                case 102://1
                    return GetFatherFormNoInk1(ref refFormNo);
                case 135://2
                    return GetFatherFormNoInk2(ref refFormNo);
                case 182://2P4
                    return GetFatherFormNoInk2P4(ref refFormNo);
                case 190://3
                    return GetFatherFormNoInk3(ref refFormNo);
                case 214://3P4
                    return GetFatherFormNoInk3P4(ref refFormNo);
                case 140://4
                    return GetFatherFormNoInk4(ref refFormNo);
                case 217://4P4
                    return GetFatherFormNoInk4P4(ref refFormNo);
                default:
                    return GetFatherFormNoDefault(ref refFormNo);
            }
        }

        /// <summary>
        /// Father table for main form 102. Most listed children attach straight to 102. The rest go
        /// to a fixed intermediate form or are decided by a helper that checks which forms exist.
        /// </summary>
        private bool GetFatherFormNoInk1(ref long refFormNo)
        {
            switch (refFormNo)
            {
                case 110://2199
                case 115://K7
                case 120://K15A
                case 180://K5
                case 187://NE
                case 195://K6
                case 196://N3A
                case 198://2191
                case 199://2192
                case 205://K10
                case 206://K12
                case 207://K10A
                case 210://K15B
                case 220://T2
                case 222://N7P4
                case 225://K4
                case 227://K13
                case 235://T1
                case 240://K2
                case 245://K8
                case 265://FR
                case 266://RU
                case 354://2150
                case 535://KL
                case 560://BUFS
                case 565://BUFH
                case 570://BUFL
                case 575://BUFI
                case 595://BLS
                    refFormNo = 102;
                    return true;
                case 185://BRE
                case 188://NEA
                case 223://N8P4
                    // BRE, NEA and N8P4 hang under NE (187) rather than under the main form.
                    refFormNo = 187;
                    return true;
                case 330://1233
                case 505://1212
                case 510://1110J
                case 515://1110R
                case 525://1150
                case 526://1200F
                case 647://BNE
                    // ChooseNeOrNea returns NEA (188) when only NEA exists or the user picks it,
                    // otherwise NE (187).
                    refFormNo = ChooseNeOrNea(refFormNo);
                    return true;
                case 181://2197
                    {
                        // 2197 attaches to the one form among K5, K6, K7 and K8 that exists. With
                        // none, or with several (after a notice), GetSingleCreatedForm gives 0 and
                        // this case returns false.
                        long single = GetSingleCreatedForm(new long[] { 180, 195, 115, 245 }, "Du har skapat upp en eller flera av blanketterna K5, K6, K7 och K8. Du får koppla blankett 2197 manuellt.");
                        if (single != 0)
                        {
                            refFormNo = single;
                            return true;
                        }
                        return false;
                    }
                case 228://2198
                    // 2198 goes to K4 only when exactly one K4 exists; AttachToK4 handles none or
                    // several.
                    return AttachToK4(ref refFormNo);
                case 585://BN6
                    refFormNo = 185;
                    return true;
                case 590://FN6
                    // FN6 prefers BN6 (585) when one exists and falls back to BRE (185).
                    refFormNo = FormCreated(585) ? 585 : 185;
                    return true;
                case 613://BFU
                    // BFU goes to whichever of FR (265) and RU (266) exists. With both, the user
                    // chooses. With neither, it goes to FR, because no second question is passed.
                    refFormNo = ChooseFatherForm(265, 266, "Du har skapat både FR och RU. BFU kan kopplas till båda. Vill du koppla BFU till FR? (i annat fall kopplas BFU till RU) ", null);
                    return true;
                case 620://BK10
                    refFormNo = 205;
                    return true;
                case 414://4315
                    // 4315 goes to 4314 (410) or 4620 (412) as Choose4315Father decides.
                    refFormNo = Choose4315Father();
                    return true;
                case 661://BN
                    refFormNo = 410;
                    return true;
                case 650://BPN
                case 730://BPF
                    // BPN and BPF go to NE (187) or N3A (196) by which exist; with neither, they
                    // go to NE.
                    refFormNo = ChooseNeOrN3a(refFormNo);
                    return true;
                case 546://BAR
                    refFormNo = 225;
                    return true;
                // Unknown children get 0 and false, meaning no father.
                default:
                    refFormNo = 0;
                    return false;
            }
        }

        /// <summary>
        /// Father table for main form 135 outside period P4. GetFatherFormNoInk2P4 mirrors it with
        /// the P4 numbers (137→216, 197→241, 136→183), so a change here usually needs the same
        /// change there.
        /// </summary>
        private bool GetFatherFormNoInk2(ref long refFormNo)
        {
            switch (refFormNo)
            {
                case 115://K7
                case 136://R2
                case 189://N8
                case 197://N3B
                case 245://K8
                case 545://BAA
                    // These attach to 2S (137) unless a BPBF form exists. In that case false is
                    // returned and refFormNo keeps the child's own number.
                    return AttachWithoutBpbf(ref refFormNo, 137);
                case 137://2S
                case 186://N7
                case 195://K6
                case 560://BUFS
                case 565://BUFH
                case 570://BUFL
                case 575://BUFI
                case 595://BLS
                case 604://BPBF
                    refFormNo = 135;
                    return true;
                case 181://2197
                    {
                        long single = GetSingleCreatedForm(new long[] { 195, 115, 245 }, "Du har skapat upp en eller flera av blanketterna K6, K7 och K8. Du får koppla blankett 2197 manuellt.");
                        if (single != 0)
                        {
                            refFormNo = single;
                        }
                        return false;
                    }
                // N4 goes to N3B when a BPBF exists, to 2S when no N3B exists, and otherwise the
                // user is asked.
                case 250://N4
                    refFormNo = ChooseN4Father(197, 137);
                    return true;
                // BAR asks whether to use BAA. Yes creates BAA if needed and attaches to it; No
                // attaches to 2S (137).
                case 546://BAR
                    refFormNo = ChooseBarFather(137);
                    return true;
                // BAAB sits under BAA (545), a number used in both periods.
                case 547://BAAB
                    refFormNo = 545;
                    return true;
                case 548://BAAHB
                    refFormNo = 197;
                    return true;
                default:
                    refFormNo = 0;
                    return false;
            }
        }

        /// <summary>
        /// Period-P4 copy of the form 135 table. 2S becomes 216, N3B 241, R2 183, N8 223 and the
        /// main form 182. K6, K7, K8, BAA and the BUF forms keep their numbers.
        /// </summary>
        private bool GetFatherFormNoInk2P4(ref long refFormNo)
        {
            switch (refFormNo)
            {
                case 115://K7
                case 183://R2P4
                case 223://N8P4
                case 241://N3BP4
                case 245://K8
                case 545://BAA
                    // Same BPBF rule as the plain table, with 2SP4 (216) as the target.
                    return AttachWithoutBpbf(ref refFormNo, 216);
                case 195://K6
                case 216://2SP4
                case 222://N7P4
                case 560://BUFS
                case 565://BUFH
                case 570://BUFL
                case 575://BUFI
                case 595://BLS
                case 604://BPBF
                    refFormNo = 182;
                    return true;
                case 181://2197
                    {
                        long single = GetSingleCreatedForm(new long[] { 195, 115, 245 }, "Du har skapat upp en eller flera av blanketterna K6, K7 och K8. Du får koppla blankett 2197 manuellt.");
                        if (single != 0)
                        {
                            refFormNo = single;
                        }
                        return false;
                    }
                case 242://N4P4
                    // N3BP4 (241) and 2SP4 (216) are the two candidates for N4P4.
                    refFormNo = ChooseN4Father(241, 216);
                    return true;
                case 546://BAR
                    refFormNo = ChooseBarFather(216);
                    return true;
                case 547://BAAB
                    refFormNo = 545;
                    return true;
                case 548://BAAHB
                    refFormNo = 241;
                    return true;
                default:
                    refFormNo = 0;
                    return false;
            }
        }

        /// <summary>
        /// Father table for main form 190. Children go to the main form, its 3S (202) or 3K (203)
        /// subform, K4 or BAA. Three helpers choose between 3S and 3K by which of them exists.
        /// </summary>
        private bool GetFatherFormNoInk3(ref long refFormNo)
        {
            switch (refFormNo)
            {
                case 120://K15A
                case 180://K5
                case 186://N7
                case 195://K6
                case 196://N3A
                case 202://3S
                case 203://3K
                case 204://3SU
                case 210://K15B
                case 225://K4
                case 560://BUFS
                case 565://BUFH
                case 570://BUFL
                case 575://BUFI
                case 595://BLS
                case 730://BPF
                case 970://BSKA
                    refFormNo = 190;
                    return true;
                case 115://K7
                case 245://K8
                    // K7 and K8 go to 3S unless only 3K exists; when both exist they still go to
                    // 3S.
                    return AttachToThreeSOrK(ref refFormNo, 202, 203);
                case 189://N8
                case 191://R3
                    // R3 and N8 always attach to 3S; no existence check is made.
                    refFormNo = 202;
                    return true;
                case 197://N3B
                case 198://2191
                case 250://N4
                case 265://FR
                case 545://BAA
                case 546://BAR
                    // These go to 3K only while no 3S exists. If 3S exists, the method returns
                    // false and refFormNo keeps the child's number.
                    return AttachToThreeK(ref refFormNo, 202, 203);
                case 228://2198
                    return AttachToK4(ref refFormNo);
                case 330://1233
                case 510://1110J
                case 515://1110R
                case 525://1150
                    // The mirror case: these go to 3S only while no 3K exists, otherwise false.
                    return AttachToThreeS(ref refFormNo, 202, 203);
                case 547://BAAB
                    refFormNo = 545;
                    return true;
                default:
                    refFormNo = 0;
                    return false;
            }
        }

        /// <summary>
        /// Period-P4 copy of the form 190 table, with 214, 212 and 213 in place of 190, 202 and
        /// 203. N7, N8, R3, N3B and N4 are replaced by their P4 numbers 222, 223, 194, 241 and 242.
        /// </summary>
        private bool GetFatherFormNoInk3P4(ref long refFormNo)
        {
            switch (refFormNo)
            {
                case 120://K15A
                case 180://K5
                case 195://K6
                case 196://N3A
                case 210://K15B
                case 212://3SP4
                case 213://3KP4
                case 215://3SUP4
                case 222://N7P4
                case 225://K4
                case 560://BUFS
                case 565://BUFH
                case 570://BUFL
                case 575://BUFI
                case 595://BLS
                case 730://BPF
                case 970://BSKA
                    refFormNo = 214;
                    return true;
                case 115://K7
                case 245://K8
                    // Same 3S-or-3K choice as the plain table, using 3SP4 (212) and 3KP4 (213).
                    return AttachToThreeSOrK(ref refFormNo, 212, 213);
                case 194://R3P4
                case 223://N8P4
                    refFormNo = 212;
                    return true;
                case 198://2191
                case 241://N3BP4
                case 242://N4P4
                case 265://FR
                case 545://BAA
                case 546://BAR
                    // Same rule as AttachToThreeK in the plain table: 3KP4 only while no 3SP4
                    // exists.
                    return AttachToThreeK(ref refFormNo, 212, 213);
                case 228://2198
                    return AttachToK4(ref refFormNo);
                case 330://1233
                case 510://1110J
                case 515://1110R
                case 525://1150
                    return AttachToThreeS(ref refFormNo, 212, 213);
                case 547://BAAB
                    refFormNo = 545;
                    return true;
                default:
                    refFormNo = 0;
                    return false;
            }
        }

        /// <summary>
        /// Father table for main form 140. Children go either to the main form or to 4S (209). 2197
        /// goes to K7 (115) with no check that K7 exists.
        /// </summary>
        private bool GetFatherFormNoInk4(ref long refFormNo)
        {
            switch (refFormNo)
            {
                case 115://K7
                case 145://4DU
                case 186://N7
                case 209://4S
                case 560://BUFS
                case 565://BUFH
                case 570://BUFL
                case 575://BUFI
                case 595://BLS
                    refFormNo = 140;
                    return true;
                case 141://R4
                case 189://N8
                case 197://N3B
                case 510://1110J
                case 515://1110R
                case 525://1150
                    refFormNo = 209;
                    return true;
                case 181://2197
                    refFormNo = 115;
                    return true;
                default:
                    refFormNo = 0;
                    return false;
            }
        }

        /// <summary>
        /// Period-P4 copy of the form 140 table, with 217 and 218 in place of 140 and 209, and P4
        /// numbers for R4, N7, N8 and N3B.
        /// </summary>
        private bool GetFatherFormNoInk4P4(ref long refFormNo)
        {
            switch (refFormNo)
            {
                case 115://K7
                case 218://4SP4
                case 221://4DUP4
                case 222://N7P4
                case 560://BUFS
                case 565://BUFH
                case 570://BUFL
                case 575://BUFI
                case 595://BLS
                    refFormNo = 217;
                    return true;
                case 219://R4P4
                case 223://N8P4
                case 241://N3BP4
                case 510://1110J
                case 515://1110R
                case 525://1150
                    refFormNo = 218;
                    return true;
                case 181://2197
                    refFormNo = 115;
                    return true;
                default:
                    refFormNo = 0;
                    return false;
            }
        }

        /// <summary>
        /// Fallback father table for any other mainForm. It resolves many children the way the
        /// per-form tables do. For 2S and the form 135 main form, it picks the number by the
        /// application's current period.
        /// </summary>
        private bool GetFatherFormNoDefault(ref long refFormNo)
        {
            switch (refFormNo)
            {
                case 110://2199
                case 115://K7
                case 120://K15A
                case 180://K5
                case 187://NE
                case 195://K6
                case 196://N3A
                case 199://2192
                case 205://K10
                case 206://K12
                case 207://K10A
                case 210://K15B
                case 220://T2
                case 225://K4
                case 227://K13
                case 235://T1
                case 240://K2
                case 245://K8
                    refFormNo = 102;
                    return true;
                case 136://R2
                case 183://R2P4
                case 330://1233
                case 510://1110J
                case 515://1110R
                case 525://1150
                    // Reads the live period. With "P4", R2, R2P4, 1233, 1110J, 1110R and 1150 go
                    // to 2SP4 (216); with any other period they go to 2S (137).
                    refFormNo = WinSkattMainClass.WinSkattMain.Instance.Period == "P4" ? 216 : 137;
                    return true;
                case 137://2S
                case 216://2SP4
                case 604://BPBF
                    // Likewise, 2S, 2SP4 and BPBF go to 182 when the period is "P4" and to 135
                    // otherwise.
                    refFormNo = WinSkattMainClass.WinSkattMain.Instance.Period == "P4" ? 182 : 135;
                    return true;
                case 141://R4
                    refFormNo = 209;
                    return true;
                case 181://2197
                    {
                        long single = GetSingleCreatedForm(new long[] { 180, 195, 115, 245 }, "Du har skapat upp en eller flera av blanketterna K5, K6, K7 och K8. Du får koppla blankett 2197 manuellt.");
                        if (single != 0)
                        {
                            refFormNo = single;
                        }
                        return false;
                    }
                case 185://BRE
                case 188://NEA
                case 189://N8
                case 223://N8P4
                    refFormNo = 187;
                    return true;
                case 191://R3
                    refFormNo = 202;
                    return true;
                case 194://R3P4
                    refFormNo = 212;
                    return true;
                case 202://3S
                case 203://3K
                case 204://3SU
                    refFormNo = 190;
                    return true;
                case 209://4S
                    refFormNo = 140;
                    return true;
                case 212://3SP4
                case 213://3KP4
                case 215://3SUP4
                    refFormNo = 214;
                    return true;
                case 218://4SP4
                    refFormNo = 217;
                    return true;
                case 219://R4P4
                    refFormNo = 218;
                    return true;
                case 228://2198
                    return AttachToK4(ref refFormNo);
                case 414://4315
                    refFormNo = Choose4315Father();
                    return true;
                case 526://1200F
                case 647://BNE
                    refFormNo = ChooseNeOrNea(refFormNo);
                    return true;
                case 547://BAAB
                    refFormNo = 545;
                    return true;
                case 548://BAAHB
                    refFormNo = 197;
                    return true;
                // Both BN6 and FN6 go to BRE (185) here; unlike the form 102 table, FN6 does not
                // look for an existing BN6.
                case 585://BN6
                case 590://FN6
                    refFormNo = 185;
                    return true;
                case 620://BK10
                    refFormNo = 205;
                    return true;
                case 650://BPN
                case 730://BPF
                    refFormNo = ChooseNeOrN3a(refFormNo);
                    return true;
                case 661://BN
                    refFormNo = 410;
                    return true;
                default:
                    refFormNo = 0;
                    return false;
            }
        }

        /// <summary>
        /// A form counts as created when the form model returns an instance at its first multiple
        /// number. One instance is enough; a form with several instances is also reported as
        /// created.
        /// </summary>
        private static bool FormCreated(long formNo)
        {
            return WinSkattMainClass.WinSkattMain.Instance.FormModel.GetForm(formNo, WinSkattMainClass.WinSkattMain.Instance.FormModel.GetFirstMultNo(formNo)) != null;
        }

        /// <summary>
        /// Asks for the multiple number that follows the first one and treats a nonzero answer as a
        /// second instance. The NEA and K4 choices use this to warn that only one instance can be
        /// picked automatically.
        /// </summary>
        private static bool HasSeveralForms(long formNo)
        {
            long multNo = WinSkattMainClass.WinSkattMain.Instance.FormModel.GetFirstMultNo(formNo);
            return WinSkattMainClass.WinSkattMain.Instance.FormModel.GetNextMultNo(formNo, multNo) != 0;
        }

        /// <summary>
        /// BPBF (604) counts as existing when its first multiple number is nonzero. This test
        /// steers N4 and several form 135 children away from 2S.
        /// </summary>
        private static bool BpbfCreated()
        {
            return WinSkattMainClass.WinSkattMain.Instance.FormModel.GetFirstMultNo(604) != 0;
        }

        /// <summary>
        /// Shows a modal yes/no question and returns true only for Yes; any other return value
        /// counts as No.
        /// </summary>
        private static bool AskYesNo(string text, string caption)
        {
            return QuickMessage.Show(text, caption, QuickMessage.Type.YesNo, QuickMessage.Image.Question, false, "") == QuickMessage.ReturnValue.Yes;
        }

        /// <summary>
        /// Modal OK notice with the shared caption, shown when the attachment must be fixed by
        /// hand.
        /// </summary>
        private static void ShowInformation(string text)
        {
            QuickMessage.Show(text, MessageCaption, QuickMessage.Type.OK, QuickMessage.Image.Information, false, "");
        }

        /// <summary>
        /// Chooses between two candidate fathers by which exist. If only one exists, it is returned
        /// with no question. If both exist, questionIfBoth is asked: Yes gives firstForm, No gives
        /// secondForm. If neither exists, questionIfNone decides the same way when given, otherwise
        /// firstForm is returned. Example: for BFU with no FR and one RU, 266 is returned and no
        /// dialog opens.
        /// </summary>
        private static long ChooseFatherForm(long firstForm, long secondForm, string questionIfBoth, string questionIfNone)
        {
            bool firstCreated = FormCreated(firstForm);
            bool secondCreated = FormCreated(secondForm);
            if (firstCreated && !secondCreated)
            {
                return firstForm;
            }
            if (secondCreated && !firstCreated)
            {
                return secondForm;
            }
            if (firstCreated && secondCreated)
            {
                return AskYesNo(questionIfBoth, MessageCaption) ? firstForm : secondForm;
            }
            if (questionIfNone != null)
            {
                return AskYesNo(questionIfNone, MessageCaption) ? firstForm : secondForm;
            }
            return firstForm;
        }

        /// <summary>
        /// Picks NE (187) or NEA (188) for a child. Only NEA existing gives 188. Both existing asks
        /// the user: Yes gives 188, No gives 187. Only NE, or neither, gives 187 with no question.
        /// </summary>
        private long ChooseNeOrNea(long formNo)
        {
            // Display name for the messages: the worksheet name with "P_" removed, so 647 gives
            // "BNE". An unknown number gives an empty name.
            string name = GetWorksheetName(formNo).Replace("P_", "");
            bool neCreated = FormCreated(187);
            bool neaCreated = FormCreated(188);
            if (neaCreated && !neCreated)
            {
                return 188;
            }
            if (neCreated && neaCreated)
            {
                if (AskYesNo("Du har skapat både en NE och en eller flera NEA. " + name + " kan kopplas till båda. Vill du koppla " + name + " till NEA ? (i annat fall kopplas " + name + " till NE) ", MessageCaption))
                {
                    // The child is linked to the first NEA, so with two or more NEA forms the user
                    // is told to relink it by hand.
                    if (HasSeveralForms(188))
                    {
                        ShowInformation("Du har flera NEA blanketter, " + name + " kommer kopplas till den första. Du får manuellt koppla om " + name + " i deklarationsöversikten om du vill koppla den till en annan NEA.");
                    }
                    return 188;
                }
            }
            return 187;
        }

        /// <summary>
        /// NE (187) is firstForm. NE wins when both exist and the user answers Yes, and also when
        /// neither exists.
        /// </summary>
        private long ChooseNeOrN3a(long formNo)
        {
            string name = GetWorksheetName(formNo).Replace("P_", "");
            return ChooseFatherForm(187, 196, "Du har skapat både NE och N3A. " + name + " kan kopplas till båda. Vill du koppla " + name + " till NE? (i annat fall kopplas " + name + " till N3A) ", null);
        }

        /// <summary>
        /// Unlike the other choices, this one passes a question for the case where neither 4314 nor
        /// 4620 exists, so the user decides then too. Only one existing skips the dialog.
        /// </summary>
        private static long Choose4315Father()
        {
            return ChooseFatherForm(410, 412, "Du har skapat både 4314 och 4620. 4315 kan kopplas till båda. Vill du koppla 4315 till 4314 ? (i annat fall kopplas 4315 till 4620) ", "Vill du koppla 4315 till 4314? I annat fall kopplas den till 4620.");
        }

        /// <summary>
        /// Counts which of formNos exist and returns a form only when exactly one does. Example:
        /// only K6 (195) created gives 195. K6 and K8 created gives a count of 2, shows
        /// severalMessage and returns 0. None created returns 0 without a message.
        /// </summary>
        private static long GetSingleCreatedForm(long[] formNos, string severalMessage)
        {
            long single = 0;
            int count = 0;
            foreach (long formNo in formNos)
            {
                if (FormCreated(formNo))
                {
                    single = formNo;
                    count++;
                }
            }
            if (count == 1)
            {
                return single;
            }
            if (count > 1)
            {
                ShowInformation(severalMessage);
            }
            return 0;
        }

        /// <summary>
        /// Links a child to K4 (225) only when exactly one K4 exists. With none, or with several
        /// (after a notice), refFormNo is set to 0 and false is returned, so the child stays
        /// unattached.
        /// </summary>
        private static bool AttachToK4(ref long refFormNo)
        {
            if (!FormCreated(225))
            {
                refFormNo = 0;
                return false;
            }
            if (HasSeveralForms(225))
            {
                ShowInformation("Du har flera K4 blanketter, 2198 kommer hamna fristående. Du får manuellt koppla den till rätt K4 blankett.");
                refFormNo = 0;
                return false;
            }
            refFormNo = 225;
            return true;
        }

        /// <summary>
        /// The order of tests gives BPBF precedence: if BPBF exists, N4 goes to the N3B number even
        /// when no N3B was created. Otherwise, with no N3B the 2S number is returned. With an N3B,
        /// the user chooses, and Yes means 2S.
        /// </summary>
        private static long ChooseN4Father(long n3bForm, long twoSForm)
        {
            bool n3bCreated = FormCreated(n3bForm);
            bool bpbfCreated = BpbfCreated();
            if (bpbfCreated)
            {
                return n3bForm;
            }
            if (!n3bCreated)
            {
                return twoSForm;
            }
            return AskYesNo("Vill du koppla N4 till 2S? I annat fall kopplas den till N3B.", MessageCaption) ? twoSForm : n3bForm;
        }

        /// <summary>
        /// Asks, with an empty caption, whether BAR should go to BAA. On Yes, BAA (545) is created
        /// through CreateForm with 1 when FormExist reports none, and 545 is returned. On No, the
        /// given 2S number is returned.
        /// </summary>
        private static long ChooseBarFather(long twoSForm)
        {
            if (AskYesNo("Vill du koppla BAR till beräkningsbilaga BAA för tillämpning av fållan?\n(i annat fall kopplas BAR till 2S)", ""))
            {
                if (!WinSkattMainClass.WinSkattMain.Instance.AnyForm.FormExist(545, 0))
                {
                    WinSkattMainClass.WinSkattMain.Instance.CreateForm(545, 1);
                }
                return 545;
            }
            return twoSForm;
        }

        /// <summary>
        /// Attaches to the given 2S number only when no BPBF exists. Otherwise it returns false and
        /// refFormNo keeps the child's own number.
        /// </summary>
        private static bool AttachWithoutBpbf(ref long refFormNo, long twoSForm)
        {
            if (!BpbfCreated())
            {
                refFormNo = twoSForm;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Chooses 3K only while FormExist with 1 reports no 3S. If that 3S exists, it returns
        /// false and refFormNo keeps the child's number.
        /// </summary>
        private static bool AttachToThreeK(ref long refFormNo, long threeSForm, long threeKForm)
        {
            if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.FormExist(threeSForm, 1))
            {
                return false;
            }
            refFormNo = threeKForm;
            return true;
        }

        /// <summary>
        /// Mirror of AttachToThreeK: chooses 3S only while no 3K exists, otherwise returns false
        /// with refFormNo as given.
        /// </summary>
        private static bool AttachToThreeS(ref long refFormNo, long threeSForm, long threeKForm)
        {
            if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.FormExist(threeKForm, 1))
            {
                return false;
            }
            refFormNo = threeSForm;
            return true;
        }

        /// <summary>
        /// Always returns true. 3K is chosen only when 3K exists and 3S does not; with both or
        /// neither present, 3S wins.
        /// </summary>
        private static bool AttachToThreeSOrK(ref long refFormNo, long threeSForm, long threeKForm)
        {
            if (!WinSkattMainClass.WinSkattMain.Instance.AnyForm.FormExist(threeKForm, 1))
            {
                refFormNo = threeSForm;
            }
            else if (!WinSkattMainClass.WinSkattMain.Instance.AnyForm.FormExist(threeSForm, 1))
            {
                refFormNo = threeKForm;
            }
            else
            {
                refFormNo = threeSForm;
            }
            return true;
        }

        /// <summary>
        /// Method for calling the correct worksheet tab name based on the primary key; form number.
        /// </summary>
        public override string GetGeneralFormContextPanelName(long formNo)
        {
            switch (formNo)
            {
                case 1: return "Deklarationsöversikt";
                case 800: return "SRU kontroll";
                case 999: return "Bakgrund";
                case 801: return "Anteckningar";
                case 750: return "Aktuell portfölj";
                case 771: return "Företagslista";
                case 125: return "Användarinfo";
                case 142: return "Följebrev";
                case 772: return "Utdelningsberäkning 2013";
                case 775: return "Utdelningsberäkning 2014";
                case 785: return "Utdelningsberäkning före 2005";
                case 846: return "DEB.F";
                case 840: return "DEBFYS";
                case 786: return "Kapitalvinstberäkning 2013";
                case 787: return "Kapitalvinstberäkning 2014";
                default: return "GetGeneralFormContextPanelName returned \"\"";
            }
        }

        /// <summary>
        /// Returns false only for forms whose series, as CoreInfo.ApplicationInfo.FormInfo reports
        /// it, is GENERALFORMS. Every other series gives true.
        /// </summary>
        public override bool MultOK(long formNo)
        {
            switch ((Serie)CoreInfo.ApplicationInfo.FormInfo.GetSerie(formNo))
            {
                case Serie.GENERALFORMS: return false;
                default: return true;
            }
        }

        /// <summary>
        /// Listed numbers return false. Every other number, including one not in the worksheet
        /// list, returns true. The list includes all seven main forms that IsMainForm accepts,
        /// together with their R, S, K and SU subforms.
        /// </summary>
        public override bool IsMultiple(long formNo)
        {
            switch (formNo)
            {
                case 102://1
                case 103://1M
                case 125://Anv
                case 135://2
                case 136://R2
                case 137://2S
                case 140://4
                case 141://R4
                case 143://CHECKLISTAINK1
                case 144://CHECKLISTAINK2
                case 146://CHECKLISTAINK3
                case 147://CHECKLISTAINK4
                case 182://2P4
                case 183://R2P4
                case 185://BRE
                case 187://NE
                case 190://3
                case 191://R3
                case 192://R22
                case 193://BERAKNINGSHJALP
                case 194://R3P4
                case 202://3S
                case 203://3K
                case 204://3SU
                case 209://4S
                case 212://3SP4
                case 213://3KP4
                case 214://3P4
                case 215://3SUP4
                case 216://2SP4
                case 217://4P4
                case 218://4SP4
                case 219://R4P4
                case 337://4350
                case 370://SHCU
                case 375://SHNE
                case 411://4302
                case 412://4620
                case 415://4301
                case 530://BJB
                case 545://BAA
                case 548://BAAHB
                case 604://BPBF
                case 650://BPN
                case 660://BBLS
                case 661://BN
                case 771://Företagslista
                case 800://SRU
                case 830://BPFAB
                case 900://SBCU
                case 905://BSCU
                case 910://SBNE
                case 915://BSNE
                case 920://SSCU
                case 925://SSNE
                case 931://SBD
                case 933://SBNYD
                case 935://BSD
                case 937://BSNYD
                case 939://SSD
                case 941://SSNYD
                    {
                        return false;
                    }
                default:
                    {
                        return true;
                    }
            }
        }

        /// <summary>
        /// Assigns a series from fixed lists of general forms, special forms and dialogs. Every
        /// other number, known or not, is FORMS. GetMainTabCtrl_ID, GetTabCtrl_ID and IsTabHidden
        /// all branch on this value, so moving a number between lists changes its tab and
        /// visibility.
        /// </summary>
        public override long GetSerie(long formNo)
        {
            switch (formNo)
            {
                case 1:
                case 103:
                case 125:
                case 211:
                case 750:
                case 771:
                case 772:
                case 774:
                case 775:
                case 779:
                case 781:
                case 782:
                case 783:
                case 785:
                case 786:
                case 787:
                case 800:
                case 801:
                case 840:
                case 846:
                case 989:
                    {
                        return (long)Serie.GENERALFORMS;
                    }
                case 370:
                case 375:
                case 900:
                case 905:
                case 910:
                case 915:
                case 920:
                case 925:
                case 931:
                case 933:
                case 935:
                case 937:
                case 939:
                case 941:
                case 987:
                case 988:
                    {
                        return (long)Serie.SPECIALFORMS;
                    }
                case 3:
                case 226:
                case 773:
                case 956:
                case 957:
                    {
                        return (long)Serie.DIALOGS;
                    }
                default:
                    {
                        return (long)Serie.FORMS;
                    }
            }
        }

        /// <summary>
        /// Static, unlike the other lookups, so it needs no instance. Numbers in none of the four
        /// lists, including unknown ones, get SERIE_1, which is also the starting value.
        /// </summary>
        public static SubSerie GetSubSerie(long formNo)
        {
            SubSerie subSerie = SubSerie.SERIE_1;
            switch (formNo)
            {
                case 200://EGEN
                case 201://EGEN2
                case 292://KOMP
                case 335://4318
                case 337://4350
                case 350://2010
                case 360://2011
                case 380://4813
                case 400://4305
                case 409://4313
                case 410://4314
                case 411://4302
                case 412://4620
                case 414://4315
                case 415://4301
                case 416://4893
                case 417://4303
                case 420://KU20
                case 421://2320
                case 422://KUSAM
                case 423://KU31
                case 424://KU10
                case 426://KU25
                case 430://4805
                case 440://4805NY
                case 661://BN
                    {
                        subSerie = SubSerie.SERIE_4;
                        break;
                    }
                case 370://SHCU
                case 375://SHNE
                case 900://SBCU
                case 905://BSCU
                case 910://SBNE
                case 915://BSNE
                case 920://SSCU
                case 925://SSNE
                    {
                        subSerie = SubSerie.SERIE_2;
                        break;
                    }
                case 771:
                case 772:
                case 774:
                case 775:
                case 779:
                case 781:
                case 782:
                case 783:
                case 785:
                case 786:
                case 787:
                    {
                        subSerie = SubSerie.SERIE_5;
                        break;
                    }
                case 840://DEBFYS
                case 846://DEBABHB
                case 931://SBD
                case 933://SBNYD
                case 935://BSD
                case 937://BSNYD
                case 939://SSD
                case 941://SSNYD
                case 956://ACK
                case 957://ACKNY
                case 987://SBKAPITAL
                case 989://SLUTLIGSKATT
                    {
                        subSerie = SubSerie.SERIE_3;
                        break;
                    }
                default:
                    {
                        subSerie = SubSerie.SERIE_1;
                        break;
                    }
            }
            return subSerie;
        }

        /// <summary>
        /// Builds page titles. Form 1 has two named pages. Form 774 numbers its pages by year.
        /// Forms 586 and 630 have nineteen fixed titles and return "" for any other page. All
        /// remaining forms fall through to the generic rule at the end.
        /// </summary>
        public override string GetPageName(long formNo, int page)
        {
            if (formNo == 1)
            {
                switch (page)
                {
                    case 1: return "Deklarationsblanketter";
                    case 2: return "Övriga";
                    default: return "";
                }
            }
            else if (formNo == 774)
            {
                // No range check: page 1 gives "1994", page 20 gives "2013", and page 0 gives
                // "1993".
                return (1993 + page).ToString();
            }
            else if (formNo == 586 || formNo == 630)
            {
                switch (page)
                {
                    case 1: return "Tax. 1995";
                    case 2: return "1996";
                    case 3: return "1997";
                    case 4: return "1998";
                    case 5: return "1999";
                    case 6: return "2000";
                    case 7: return "2001";
                    case 8: return "2002";
                    case 9: return "2003";
                    case 10: return "2004";
                    case 11: return "2005";
                    case 12: return "2006";
                    case 13: return "2007";
                    case 14: return "2008";
                    case 15: return "2009";
                    case 16: return "2010";
                    case 17: return "2011";
                    case 18: return "2012";
                    case 19: return "2013";
                    default: return "";
                }
            }
            // Page 1 gives "Sida 1"; any other page, including 0 or a negative one, is returned as
            // its number text, e.g. 3 gives "3".
            return page == 1 ? "Sida 1" : page.ToString();
        }

        /// <summary>
        /// These seven are the numbers GetFatherFormNo sends to a dedicated father table: 102, 135,
        /// 140 and 190, plus the P4 variants 182, 214 and 217.
        /// </summary>
        public override bool IsMainForm(long formNo)
        {
            switch (formNo)
            {
                case 102:
                case 135:
                case 140:
                case 182:
                case 190:
                case 214:
                case 217:
                    return true;
                default: return false;
            }
        }

        /// <summary>
        /// General and special forms have no visible tab; ordinary forms and dialogs do.
        /// </summary>
        public override bool IsTabHidden(long formNo)
        {
            switch ((Serie)GetSerie(formNo))
            {
                case Serie.GENERALFORMS:
                case Serie.SPECIALFORMS:
                    {
                        return true;
                    }
                default:
                    {
                        return false;
                    }
            }
        }

        /// <summary>
        /// Exact, case-sensitive match: "FORM" and "OVRIGA" are hidden, and every other tab name is
        /// shown.
        /// </summary>
        public override bool IsRootTabHidden(string tabName)
        {
            switch (tabName)
            {
                case "FORM":
                case "OVRIGA":
                    {
                        return true;
                    }
                default:
                    {
                        break;
                    }
            }
            return false;
        }

        /// <summary>
        /// Only the GENERALFORMS series can yield "GENERAL". Checked against GetSerie, its numbers
        /// 103, 211 and 800 fall to that default, while the listed ones get "FORM". Every other
        /// series returns "FORM".
        /// </summary>
        public override string GetMainTabCtrl_ID(long formNo)
        {
            switch ((Serie)GetSerie(formNo))
            {
                case Serie.GENERALFORMS:
                    switch (formNo)
                    {
                        case 1://Desktop
                        case 125://Anvandarinfo
                        case 142://Foljebrev
                        case 750://Aktuell portfölj
                        case 771://Företagslista
                        case 772://Utdelningsberäkning
                        case 774:
                        case 775:
                        case 779:
                        case 781:
                        case 782:
                        case 783:
                        case 785:
                        case 786://Kapitalvinstberäkning
                        case 787:
                        case 801://Anteckningar
                        case 840://DEBFYS
                        case 846://DEB.F
                        case 989:
                            return "FORM";
                        default:
                            return "GENERAL";
                    }
                case Serie.FORMS:
                    return "FORM";
                default:
                    return "FORM";
            }
        }

        /// <summary>
        /// Parallels GetMainTabCtrl_ID. General forms 103, 211 and 800 get "general_tab"; the other
        /// general forms, ordinary forms and special forms get "form_tab". The DIALOGS series, such
        /// as 226, falls through to "".
        /// </summary>
        public override string GetTabCtrl_ID(long formNo)
        {
            switch ((Serie)GetSerie(formNo))
            {
                case Serie.FORMS:
                    return "form_tab";
                case Serie.GENERALFORMS:
                    switch (formNo)
                    {
                        case 1://Desktop
                        case 125://Anvandarinfo
                        case 142://Följebrev
                        case 750://Aktuell portfölj
                        case 771://Företagslista
                        case 772://Utdelningsberäkning
                        case 774:
                        case 775:
                        case 779:
                        case 781:
                        case 782:
                        case 783:
                        case 785:
                        case 786://Kapitalvinstberäkning
                        case 787:
                        case 801://Anteckningar
                        case 840://DEBFYS
                        case 846://DEB.F
                        case 989:
                            return "form_tab";
                        default:
                            return "general_tab";
                    }
                case Serie.SPECIALFORMS:
                    return "form_tab";
            }
            return "";
        }

        /// <summary>
        /// Every form number is accepted.
        /// </summary>
        public override bool IsFormValid(long formNo)
        {
            return true;
        }

        public override void CreateCalculatedMacros()
        {
        }

        public override List<string> GetMacroList()
        {
            return null;
        }

        public override string GetMacroText(string macro)
        {
            return "";
        }
    }
}
