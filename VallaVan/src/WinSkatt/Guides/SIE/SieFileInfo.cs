/*
 * Reads a SIE file as text in code page 437, splits each line into blank-separated parts while
 * keeping quoted text together, and copies the values of a few header tags into a GuideSieImport
 * row. Read scans every line instead of stopping at the first match, so when a tag repeats, the
 * last value wins. A tag the file lacks leaves its property as an empty string.
 */
using System.IO;
using System.Text;
using WinSkatt.Guides.Ny;

namespace WinSkatt.Guides.SIE
{
    /// <summary>
    /// Reads the identification lines of a SIE file (#ORGNR, #FNAMN, #GEN, #RAR 0, #SIETYP,
    /// #KPTYP) into the row the guides show and import from. SIE files are written in code page
    /// 437.
    /// </summary>
    public static class SieFileInfo
    {
        public static GuideSieImport Read(string filePath)
        {
            GuideSieImport row = new GuideSieImport();
            row.FilePath = filePath;
            row.Filnamn = Path.GetFileName(filePath);
            // Every text property starts as "", so the row never holds null for a missing tag.
            row.Orgnr = "";
            row.Namn = "";
            row.Fildatum = "";
            row.Räkenår = "";
            row.SIEnivå = "";
            row.KontoplanTyp = "";
            // On .NET Core and later, code page 437 is only available once this provider is
            // registered, so it must come before GetEncoding(437).
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            // Lines are read lazily as the loop runs. An IOException while opening or reading goes
            // to the caller, and GuideSIE.ListFiles catches it.
            foreach (string line in File.ReadLines(filePath, Encoding.GetEncoding(437)))
            {
                string[] parts = Split(line);
                // A blank line, or a tag with no value, gives fewer than two parts and is skipped.
                if (parts.Length < 2)
                {
                    continue;
                }
                // Tags are matched regardless of case. Unknown tags are ignored.
                switch (parts[0].ToUpperInvariant())
                {
                    case "#ORGNR":
                        row.Orgnr = parts[1];
                        break;
                    case "#FNAMN":
                        row.Namn = parts[1];
                        break;
                    case "#GEN":
                        row.Fildatum = parts[1];
                        break;
                    case "#SIETYP":
                        row.SIEnivå = parts[1];
                        break;
                    case "#KPTYP":
                        row.KontoplanTyp = parts[1];
                        break;
                    case "#RAR":
                        // Year 0 is the current financial year, e.g. "#RAR 0 20130101 20131231"
                        // gives "20130101-20131231".
                        if (parts[1] == "0" && parts.Length >= 4)
                        {
                            row.Räkenår = parts[2] + "-" + parts[3];
                        }
                        break;
                }
            }
            return row;
        }

        /// <summary>
        /// Splits a SIE line on blanks, keeping text within quotes as one part.
        /// </summary>
        private static string[] Split(string line)
        {
            System.Collections.Generic.List<string> parts = new System.Collections.Generic.List<string>();
            StringBuilder current = new StringBuilder();
            bool quoted = false;
            // The line is trimmed first. Example: #FNAMN "Ab Test" gives the two parts #FNAMN and
            // Ab Test, and the quote characters themselves are never kept.
            foreach (char c in line.Trim())
            {
                if (c == '"')
                {
                    // A quote that is never closed keeps the rest of the line, blanks included, in
                    // one part.
                    quoted = !quoted;
                }
                else if ((c == ' ' || c == '\t') && !quoted)
                {
                    // Runs of blanks produce no empty parts. An empty quoted value such as "" adds
                    // nothing, so a tag followed only by "" gives one part and Read skips it.
                    if (current.Length > 0)
                    {
                        parts.Add(current.ToString());
                        current.Clear();
                    }
                }
                else
                {
                    current.Append(c);
                }
            }
            if (current.Length > 0)
            {
                parts.Add(current.ToString());
            }
            return parts.ToArray();
        }
    }
}
