/*
 * Extends the common application data with the return's own settings and moves them in and out of
 * the save list, a reset and an import. GetValues is the one list of own names with their current
 * values as invariant text; GetAsSaveList writes it with a leading "_" before the block end,
 * FromSaveList looks each name up again, and ResetAppData copies the values of a fresh instance.
 * SetValue is the single place where text becomes a field, so every path shares its parsing. The
 * import method maps a small set of external tags onto SetValue after normalising their text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using CoreInfo;

namespace WinSkattInfo
{
    /// <summary>
    /// The return's own data beside the common AppData: declaration type, municipality and tax
    /// rates, respite and SRU status, rounding settings and the flags of the licence dialogs. It
    /// is saved as element 2 of the save list, as "_name=value" lines beside the common ones, so a
    /// file that lacks a value keeps the default.
    /// </summary>
    [Serializable]
    public class WinSkattAppData : AppData
    {
        /// <summary>
        /// Saved by its int value, so reordering the members would change what already saved files
        /// mean.
        /// </summary>
        public enum AnstandStatus { INGET, ENLIGTPLAN, INDIVIDUELLT }

        public int TypeOfDeclaration = 0;
        public bool MedlemISvenskaKyrkan = false;
        public bool UseEgenKommunalSkatt = false;
        public string LkfKod = "";
        public string Kommun = "";
        public string Forsamling = "";
        /// <summary>
        /// The tax rates are written with the round-trip format "R" in the invariant culture, so a
        /// rate such as 32.41 reads back as the same double whatever the user's decimal separator.
        /// </summary>
        public double KommunSkatt = 0;
        public double ForsamlingsSkatt = 0;
        public double BegravningsSkatt = 0;
        public AnstandStatus StatusAnstand = AnstandStatus.INGET;
        public string DatumAnstandEnligtPlan = "";
        public string DatumAnstandIndividuellt = "";
        public string DatumAnstandSokt = "";
        public string DatumHosKlient = "";
        public string DatumUnderskriven = "";
        public string DatumSRULamnad = "";
        public bool LamnasViaSRU = false;
        public bool SRULamnad = false;
        public bool Deklarationsombud = false;
        public bool ContainsFormForExportSRU = false;
        public bool IsForenklatArsbokslut = false;
        public bool IsRoundOffWarning = false;
        public double RoundOffSum = 0;
        public int RoundOffKey1Index = 0;
        public int RoundOffKey2Index = 0;
        public bool ShowBorsDlg = true;
        public bool ShowVardepapper = true;
        public bool SieImported = false;
        public string SruIndelningMall = "";
        public string StartYearBJA = "";
        public string StartYearBR = "";
        /// <summary>
        /// Stored as one ';'-joined line; on read empty entries are dropped, so an empty list
        /// writes an empty value and reads back empty, and a name holding ';' would come back split
        /// in two.
        /// </summary>
        public List<string> FormsInitialized = new List<string>();

        /// <summary>
        /// The common save list with the return's own values added before its end sign, each as
        /// a "_name=value" line like the common ones.
        /// </summary>
        public override List<object> GetAsSaveList()
        {
            List<object> saveList = base.GetAsSaveList();
            // The last end sign is taken so the own lines land inside the outermost block written
            // by the base; with no end sign they are appended at the end.
            int end = saveList.LastIndexOf(CoreFileSerializer.FileSerializer.Constants.SIGN_END_BLOCK);
            if (end < 0)
            {
                end = saveList.Count;
            }
            List<object> own = new List<object>();
            foreach (KeyValuePair<string, string> value in GetValues())
            {
                // The "_" prefix keeps these names apart from the common ones and is the same name
                // FromSaveList asks for.
                own.Add("_" + value.Key + "=" + value.Value);
            }
            saveList.InsertRange(end, own);
            return saveList;
        }

        /// <summary>
        /// Takes the common values, then the return's own; a value the list lacks keeps its
        /// default, so files from before a value existed still load.
        /// </summary>
        public override void FromSaveList(List<object> saveList)
        {
            // The base runs first, so the common values are in place before the own ones are set.
            base.FromSaveList(saveList);
            // GetValues is used here only for its names; the values it carries are the current
            // ones and are not used.
            foreach (KeyValuePair<string, string> value in GetValues())
            {
                // A null answer means the file has no such line, and the field keeps its present
                // value.
                string saved = BasInfo.GetValueByName("_" + value.Key, saveList);
                if (saved != null)
                {
                    SetValue(value.Key, saved.Replace(CoreFileSerializer.FileSerializer.Constants.SIGN_NEWLINE, "\n"));
                }
            }
        }

        public override void ResetAppData()
        {
            // Resets the common part first, then the own fields below.
            base.ResetAppData();
            // A fresh instance supplies the declared defaults, which go through SetValue like
            // loaded values; FormsInitialized comes back empty because its empty text yields no
            // entries. Since SetValue ORs ShowVardepapper, a reset never turns it from true to
            // false.
            WinSkattAppData empty = new WinSkattAppData();
            foreach (KeyValuePair<string, string> value in empty.GetValues())
            {
                SetValue(value.Key, value.Value);
            }
        }

        private List<KeyValuePair<string, string>> GetValues()
        {
            CultureInfo ic = CultureInfo.InvariantCulture;
            return new List<KeyValuePair<string, string>>
            {
                Pair("TypeOfDeclaration", TypeOfDeclaration.ToString(ic)),
                Pair("MedlemISvenskaKyrkan", Bool(MedlemISvenskaKyrkan)),
                Pair("UseEgenKommunalSkatt", Bool(UseEgenKommunalSkatt)),
                Pair("LkfKod", LkfKod),
                Pair("Kommun", Kommun),
                Pair("Forsamling", Forsamling),
                Pair("KommunSkatt", KommunSkatt.ToString("R", ic)),
                Pair("ForsamlingsSkatt", ForsamlingsSkatt.ToString("R", ic)),
                Pair("BegravningsSkatt", BegravningsSkatt.ToString("R", ic)),
                Pair("StatusAnstand", ((int)StatusAnstand).ToString(ic)),
                Pair("DatumAnstandEnligtPlan", DatumAnstandEnligtPlan),
                Pair("DatumAnstandIndividuellt", DatumAnstandIndividuellt),
                Pair("DatumAnstandSokt", DatumAnstandSokt),
                Pair("DatumHosKlient", DatumHosKlient),
                Pair("DatumUnderskriven", DatumUnderskriven),
                Pair("DatumSRULamnad", DatumSRULamnad),
                Pair("LamnasViaSRU", Bool(LamnasViaSRU)),
                Pair("SRULamnad", Bool(SRULamnad)),
                Pair("Deklarationsombud", Bool(Deklarationsombud)),
                Pair("ContainsFormForExportSRU", Bool(ContainsFormForExportSRU)),
                Pair("IsForenklatArsbokslut", Bool(IsForenklatArsbokslut)),
                Pair("IsRoundOffWarning", Bool(IsRoundOffWarning)),
                Pair("RoundOffSum", RoundOffSum.ToString("R", ic)),
                Pair("RoundOffKey1Index", RoundOffKey1Index.ToString(ic)),
                Pair("RoundOffKey2Index", RoundOffKey2Index.ToString(ic)),
                Pair("ShowBorsDlg", Bool(ShowBorsDlg)),
                Pair("ShowVardepapper", Bool(ShowVardepapper)),
                Pair("SieImported", Bool(SieImported)),
                Pair("SruIndelningMall", SruIndelningMall),
                Pair("StartYearBJA", StartYearBJA),
                Pair("StartYearBR", StartYearBR),
                Pair("FormsInitialized", string.Join(";", FormsInitialized))
            };
        }

        /// <summary>
        /// Null becomes empty text and "\n" becomes the newline sign, so each value stays on one
        /// save line; FromSaveList undoes it.
        /// </summary>
        private static KeyValuePair<string, string> Pair(string name, string value)
        {
            return new KeyValuePair<string, string>(name, (value ?? "").Replace("\n", CoreFileSerializer.FileSerializer.Constants.SIGN_NEWLINE));
        }

        private static string Bool(bool value)
        {
            // The text for flags comes from the file serializer, while SetValue counts a flag as
            // set only when its text is exactly "1".
            return CoreFileSerializer.FileSerializer.Constants.BoolToString(value);
        }

        private void SetValue(string name, string value)
        {
            CultureInfo ic = CultureInfo.InvariantCulture;
            // Computed for every name but used only by the flag cases; any text other than "1"
            // reads as false.
            bool flag = value == "1";
            // Unknown names fall through and are ignored; a number that int.Parse or double.Parse
            // cannot read with the invariant culture throws out of the load, reset or import that
            // called it.
            switch (name)
            {
                case "TypeOfDeclaration": TypeOfDeclaration = int.Parse(value, ic); break;
                case "MedlemISvenskaKyrkan": MedlemISvenskaKyrkan = flag; break;
                case "UseEgenKommunalSkatt": UseEgenKommunalSkatt = flag; break;
                case "LkfKod": LkfKod = value; break;
                case "Kommun": Kommun = value; break;
                case "Forsamling": Forsamling = value; break;
                case "KommunSkatt": KommunSkatt = double.Parse(value, ic); break;
                case "ForsamlingsSkatt": ForsamlingsSkatt = double.Parse(value, ic); break;
                case "BegravningsSkatt": BegravningsSkatt = double.Parse(value, ic); break;
                // The int goes straight into the enum; a number outside its three members is kept
                // as it is.
                case "StatusAnstand": StatusAnstand = (AnstandStatus)int.Parse(value, ic); break;
                case "DatumAnstandEnligtPlan": DatumAnstandEnligtPlan = value; break;
                case "DatumAnstandIndividuellt": DatumAnstandIndividuellt = value; break;
                case "DatumAnstandSokt": DatumAnstandSokt = value; break;
                case "DatumHosKlient": DatumHosKlient = value; break;
                case "DatumUnderskriven": DatumUnderskriven = value; break;
                case "DatumSRULamnad": DatumSRULamnad = value; break;
                case "LamnasViaSRU": LamnasViaSRU = flag; break;
                case "SRULamnad": SRULamnad = flag; break;
                case "Deklarationsombud": Deklarationsombud = flag; break;
                case "ContainsFormForExportSRU": ContainsFormForExportSRU = flag; break;
                case "IsForenklatArsbokslut": IsForenklatArsbokslut = flag; break;
                case "IsRoundOffWarning": IsRoundOffWarning = flag; break;
                case "RoundOffSum": RoundOffSum = double.Parse(value, ic); break;
                case "RoundOffKey1Index": RoundOffKey1Index = int.Parse(value, ic); break;
                case "RoundOffKey2Index": RoundOffKey2Index = int.Parse(value, ic); break;
                case "ShowBorsDlg": ShowBorsDlg = flag; break;
                // A file may ask for the licence dialog, never pass it.
                case "ShowVardepapper": ShowVardepapper |= flag; break;
                case "SieImported": SieImported = flag; break;
                case "SruIndelningMall": SruIndelningMall = value; break;
                case "StartYearBJA": StartYearBJA = value; break;
                case "StartYearBR": StartYearBR = value; break;
                case "FormsInitialized":
                    FormsInitialized = new List<string>(value.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
                    break;
            }
        }

        /// <summary>
        /// Takes one "AppData.Name" value from an imported return. Only the return's own values
        /// are taken here; the common ones go through AppData.SetAppDataFromImport.
        /// </summary>
        public void SetWinSkattAppDataFromImport(string tag, string value)
        {
            // The "AppData." prefix is optional; a tag without it is used whole as the name.
            string name = tag.StartsWith("AppData.") ? tag.Substring("AppData.".Length) : tag;
            // Only these ten names are taken; any other tag is ignored here.
            switch (name)
            {
                case "MedlemISvenskaKyrkan":
                case "UseEgenKommunalSkatt":
                case "LamnasViaSRU":
                case "Deklarationsombud":
                    // A flag is set by "1" or by "true" in any case, for example "True" gives "1";
                    // any other text gives "0".
                    SetValue(name, value == "1" || value.ToLower() == "true" ? "1" : "0");
                    break;
                case "KommunSkatt":
                case "ForsamlingsSkatt":
                case "BegravningsSkatt":
                    // The text is read by the program's own number parser and rewritten as
                    // invariant round-trip text, because SetValue parses it with the invariant
                    // culture.
                    SetValue(name, CoreCommonTypes.FormatString.StringToDouble(value).ToString("R", CultureInfo.InvariantCulture));
                    break;
                case "LkfKod":
                case "Kommun":
                case "Forsamling":
                    // These texts are stored exactly as given.
                    SetValue(name, value);
                    break;
            }
        }
    }
}
