/*
 * Holds one closely held company's entered values and its own table model, and turns them into the
 * program's save list and back. The constructor builds the four empty tables the company works
 * with. GetAsSaveList writes each value as a name=value line through GetValues and Pair, then the
 * whole table model as one nested list, all between block signs. FromSaveList reads such a list
 * back, matching values by name and replacing the table model when it meets the nested list.
 * GetValues is the single list of saved names, so a new field must be added there and in
 * FromSaveList to survive a save and load.
 */
using System;
using System.Collections.Generic;
using CoreTableModel;

namespace WinSkattFaab
{
    /// <summary>
    /// One closely held company (FÅAB) of the return: the owner's share purchase, the manual start
    /// values, the bases for the dividend calculation and the company's own tables. The forms of
    /// the company (772, 774, 775 ...) share its MultNo.
    /// </summary>
    [Serializable]
    public class ForetagFAAB
    {
        public string Namn = "";
        public string OrgNr = "";
        public string KopDatumAktier = "";
        public string KopArAntalAktier = "";
        public string KopArAntalAktierTotalt = "";
        public string Anskaffningskostnad = "";
        /// <summary>
        /// Saved as "1" or "0"; on load only exactly "1" gives true, and any other text gives
        /// false.
        /// </summary>
        public bool ManuellIngang = false;
        public string ManuellIngangInkomstAr = "";
        public string ManuellIngangDittAntalAktier = "";
        public string ManuellIngangTotaltAntalAktier = "";
        public string ManuellIngangOmkostnadsbelopp = "";
        public string ManuellIngangUtdelningsutrymme = "";
        public string ManuellIngangSkillnadsbelopp = "";
        public string Substansunderlag = "";
        public string AlternativtFVarde = "";
        public string KapUnderlagForeKorr = "";
        public bool IsActiveftg = false;
        /// <summary>
        /// Written with the invariant culture by GetValues and read back with long.TryParse.
        /// </summary>
        public long MultNo = 0;
        /// <summary>
        /// The rule the dividend allowance is computed by: "F" (simplification rule) or "H" (main
        /// rule).
        /// </summary>
        public string Regel = "";

        /// <summary>
        /// FromSaveList replaces this model as a whole when the loaded list holds a nested table
        /// list, so a reference taken before a load still points to the discarded model.
        /// </summary>
        public TableModel TableModel = new TableModel();

        public ForetagFAAB()
        {
            // The tables exist from construction, so a new company has them, empty, before
            // anything is loaded.
            CreateTables(TableModel);
        }

        private static void CreateTables(TableModel tableModel)
        {
            // Each table's column names and types are given in matching order, one type per name.
            tableModel.CreateTable("FaabForandring",
                new string[] { "Rad", "Handelse", "Datum", "Antal", "Kommentar", "Belopp", "Utdelning", "Ordning", "AntalIBolaget", "SparUtd" },
                new object[] { typeof(Int32), typeof(String), typeof(String), typeof(Int32), typeof(String), typeof(Double), typeof(Double), typeof(Int32), typeof(Double), typeof(Double) });
            tableModel.CreateTable("FaabUttagenUtdelning",
                new string[] { "Rad", "Inkomstar", "Datum", "Belopp", "Ordning" },
                new object[] { typeof(Int32), typeof(String), typeof(String), typeof(Double), typeof(Int32) });
            tableModel.CreateTable("FaabBesk93",
                new string[] { "Rad", "Inkomstar", "Underlag", "Korrigering", "Varde1", "Varde2", "Varde3" },
                new object[] { typeof(Int32), typeof(String), typeof(Double), typeof(Double), typeof(Double), typeof(Double), typeof(Double) });
            // The dividend calculation table has 28 columns, named Kolumn0 to Kolumn27 and typed
            // Double by default; the lines below rename and retype a few by index, so inserting a
            // column would shift which column each index hits.
            string[] names = new string[28];
            object[] types = new object[28];
            for (int i = 0; i < names.Length; i++)
            {
                names[i] = "Kolumn" + i;
                types[i] = typeof(Double);
            }
            // Column 0 becomes Rad and column 1 Inkomstar; Inkomstar, AnvandEjSchablon (14) and
            // Kolumn25 are strings, and every other column, Rad included, stays Double.
            names[0] = "Rad";
            names[1] = "Inkomstar";
            types[1] = typeof(String);
            names[14] = "AnvandEjSchablon";
            types[14] = typeof(String);
            types[25] = typeof(String);
            tableModel.CreateTable("FaabUtdelningsBerakning", names, types);
        }

        /// <summary>
        /// The company between block signs: its values as "name=value" lines, then its tables
        /// as the table model writes them.
        /// </summary>
        public List<object> GetAsSaveList()
        {
            List<object> saveList = new List<object>();
            // The block signs mark where this company starts and ends among the other items of the
            // save list.
            saveList.Add(CoreFileSerializer.FileSerializer.Constants.SIGN_START_BLOCK);
            foreach (KeyValuePair<string, string> value in GetValues())
            {
                saveList.Add(value.Key + "=" + value.Value);
            }
            // The table model goes in as one element holding its own list, which is how
            // FromSaveList tells it apart from the value lines.
            saveList.Add(TableModel.GetAsSaveList());
            saveList.Add(CoreFileSerializer.FileSerializer.Constants.SIGN_END_BLOCK);
            return saveList;
        }

        /// <summary>
        /// Reads a loaded company: the values by name, and the tables from the one nested list.
        /// A value the list lacks keeps its default.
        /// </summary>
        public void FromSaveList(List<object> saveList)
        {
            Dictionary<string, string> saved = new Dictionary<string, string>();
            foreach (object item in saveList)
            {
                string line = item as string;
                // Splits at the first '=' so a value may itself contain '='; a non-string item, a
                // line with no '=' or one starting with '=' has split <= 0 and is not a value.
                // Example: "OrgNr=55=1" gives key OrgNr and value "55=1".
                int split = line == null ? -1 : line.IndexOf('=');
                if (split > 0)
                {
                    // A later duplicate name overwrites an earlier one; the newline sign written
                    // by Pair is turned back into "\n".
                    saved[line.Substring(0, split)] = line.Substring(split + 1).Replace(CoreFileSerializer.FileSerializer.Constants.SIGN_NEWLINE, "\n");
                }
                else if (item is List<object>)
                {
                    // A fresh model replaces the one from the constructor before reading; if
                    // several nested lists appear, the last one wins, and with none the
                    // constructor's empty tables stay.
                    TableModel = new TableModel();
                    TableModel.FromSaveList((List<object>)item);
                }
            }
            // Each field falls back to its current value when its name is missing, which on a new
            // object is the field's default.
            string text;
            Namn = saved.TryGetValue("Namn", out text) ? text : Namn;
            OrgNr = saved.TryGetValue("OrgNr", out text) ? text : OrgNr;
            KopDatumAktier = saved.TryGetValue("KopDatumAktier", out text) ? text : KopDatumAktier;
            KopArAntalAktier = saved.TryGetValue("KopArAntalAktier", out text) ? text : KopArAntalAktier;
            KopArAntalAktierTotalt = saved.TryGetValue("KopArAntalAktierTotalt", out text) ? text : KopArAntalAktierTotalt;
            Anskaffningskostnad = saved.TryGetValue("Anskaffningskostnad", out text) ? text : Anskaffningskostnad;
            ManuellIngang = saved.TryGetValue("ManuellIngang", out text) ? text == "1" : ManuellIngang;
            ManuellIngangInkomstAr = saved.TryGetValue("ManuellIngangInkomstAr", out text) ? text : ManuellIngangInkomstAr;
            ManuellIngangDittAntalAktier = saved.TryGetValue("ManuellIngangDittAntalAktier", out text) ? text : ManuellIngangDittAntalAktier;
            ManuellIngangTotaltAntalAktier = saved.TryGetValue("ManuellIngangTotaltAntalAktier", out text) ? text : ManuellIngangTotaltAntalAktier;
            ManuellIngangOmkostnadsbelopp = saved.TryGetValue("ManuellIngangOmkostnadsbelopp", out text) ? text : ManuellIngangOmkostnadsbelopp;
            ManuellIngangUtdelningsutrymme = saved.TryGetValue("ManuellIngangUtdelningsutrymme", out text) ? text : ManuellIngangUtdelningsutrymme;
            ManuellIngangSkillnadsbelopp = saved.TryGetValue("ManuellIngangSkillnadsbelopp", out text) ? text : ManuellIngangSkillnadsbelopp;
            Substansunderlag = saved.TryGetValue("Substansunderlag", out text) ? text : Substansunderlag;
            AlternativtFVarde = saved.TryGetValue("AlternativtFVarde", out text) ? text : AlternativtFVarde;
            KapUnderlagForeKorr = saved.TryGetValue("KapUnderlagForeKorr", out text) ? text : KapUnderlagForeKorr;
            IsActiveftg = saved.TryGetValue("IsActiveftg", out text) ? text == "1" : IsActiveftg;
            long multNo;
            // Parsed with the current culture's integer rules; a missing or unparsable text keeps
            // the current MultNo instead of throwing.
            MultNo = saved.TryGetValue("MultNo", out text) && long.TryParse(text, out multNo) ? multNo : MultNo;
            Regel = saved.TryGetValue("Regel", out text) ? text : Regel;
        }

        private List<KeyValuePair<string, string>> GetValues()
        {
            // The order of these pairs is the order of the value lines in the save list; bools
            // become "1" or "0".
            return new List<KeyValuePair<string, string>>
            {
                Pair("Namn", Namn), Pair("OrgNr", OrgNr), Pair("KopDatumAktier", KopDatumAktier),
                Pair("KopArAntalAktier", KopArAntalAktier), Pair("KopArAntalAktierTotalt", KopArAntalAktierTotalt),
                Pair("Anskaffningskostnad", Anskaffningskostnad), Pair("ManuellIngang", ManuellIngang ? "1" : "0"),
                Pair("ManuellIngangInkomstAr", ManuellIngangInkomstAr), Pair("ManuellIngangDittAntalAktier", ManuellIngangDittAntalAktier),
                Pair("ManuellIngangTotaltAntalAktier", ManuellIngangTotaltAntalAktier), Pair("ManuellIngangOmkostnadsbelopp", ManuellIngangOmkostnadsbelopp),
                Pair("ManuellIngangUtdelningsutrymme", ManuellIngangUtdelningsutrymme), Pair("ManuellIngangSkillnadsbelopp", ManuellIngangSkillnadsbelopp),
                Pair("Substansunderlag", Substansunderlag), Pair("AlternativtFVarde", AlternativtFVarde),
                Pair("KapUnderlagForeKorr", KapUnderlagForeKorr), Pair("IsActiveftg", IsActiveftg ? "1" : "0"),
                Pair("MultNo", MultNo.ToString(System.Globalization.CultureInfo.InvariantCulture)), Pair("Regel", Regel)
            };
        }

        private static KeyValuePair<string, string> Pair(string name, string value)
        {
            // Null is written as empty text, and each "\n" becomes the newline sign so a
            // multi-line value stays on one save line; FromSaveList reverses it.
            return new KeyValuePair<string, string>(name, (value ?? "").Replace("\n", CoreFileSerializer.FileSerializer.Constants.SIGN_NEWLINE));
        }
    }
}
