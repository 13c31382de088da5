using System;
using System.IO;
using WinSkattMainClass;

namespace WinSkattDialogs
{
    /// <summary>
    /// Looks up municipality, parish and the tax rates of the income year in the rate table
    /// Resources\Textfiles\Kommunskatt.txt under the program folder: one row per parish, fields
    /// separated by ';' in the order LKF code, municipality, parish, municipal tax rate, church
    /// fee, burial fee; the first row names the columns. A found row is left in the statics.
    /// </summary>
    public static class KommunSkatt
    {
        public static string LKFkod = "";
        public static string Kommun = "";
        public static string Forsamling = "";
        public static string Skattesats = "";
        public static string KyrkoAvgift = "";
        public static string Begravningsavgift = "";

        public static string TablePath
        {
            get { return Path.Combine(WinSkattMain.Instance.ApplicationPath ?? "", "Resources", "Textfiles", "Kommunskatt.txt"); }
        }

        /// <summary>
        /// With byLkfKod the row is found by its LKF code, and with matchKommun a given
        /// municipality must match as well; otherwise by municipality and, when given, parish.
        /// Names compare without regard to case. fromImport and fromForm tell where the call
        /// comes from and do not change the search. Returns false, leaving the statics as they
        /// were, when no row matches or the table is missing.
        /// </summary>
        public static bool SearchDataTable(string kommun, string forsamling, string lkfKod, bool byLkfKod, bool matchKommun, bool fromImport, bool fromForm)
        {
            string path = TablePath;
            if (!File.Exists(path))
            {
                return false;
            }
            string[] lines = File.ReadAllLines(path, System.Text.Encoding.UTF8);
            for (int i = 1; i < lines.Length; i++)
            {
                string[] fields = lines[i].Split(';');
                if (fields.Length < 6)
                {
                    continue;
                }
                bool match;
                if (byLkfKod)
                {
                    match = lkfKod != null && lkfKod.Length != 0 && fields[0].Trim() == lkfKod.Trim();
                    if (match && matchKommun && kommun != null && kommun.Length != 0)
                    {
                        match = SameName(fields[1], kommun);
                    }
                }
                else
                {
                    match = kommun != null && kommun.Length != 0 && SameName(fields[1], kommun)
                        && (forsamling == null || forsamling.Length == 0 || SameName(fields[2], forsamling));
                }
                if (match)
                {
                    LKFkod = fields[0].Trim();
                    Kommun = fields[1].Trim();
                    Forsamling = fields[2].Trim();
                    Skattesats = fields[3].Trim();
                    KyrkoAvgift = fields[4].Trim();
                    Begravningsavgift = fields[5].Trim();
                    return true;
                }
            }
            return false;
        }

        private static bool SameName(string a, string b)
        {
            return string.Equals(a.Trim(), b.Trim(), StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
