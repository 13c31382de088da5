using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using CoreImportExport.SIE;
using CoreSharedResources;
using CoreSharedResources.Dialogs;
using CoreUtilities;

namespace CoreImportExport.SRU
{
    /// <summary>
    /// Reads the forms of one client from an SRU file (BLANKETTER.SRU): each block from #BLANKETT
    /// to #BLANKETTSLUT whose #IDENTITET is the client's, with its #NAMN and its #UPPGIFT code
    /// value lines. Each value goes through the form's layout (SRUKOD lines, see SieImport) to
    /// the address of its field, and lands in the SieImport's dataList as a DataSRU; the n:th
    /// block of one form becomes copy n. The codes 7011 and 7012 give the accounting year.
    /// </summary>
    public class SruParser
    {
        private SieImport sieImport;
        private string filePath;
        private string orgNo;
        private string name;

        /// <summary>
        /// Why the last Compile failed, or "".
        /// </summary>
        public string ErrorText = "";

        public SruParser(SieImport aSieImport, string aFilePath, string aOrgNo, string aName, bool doRound)
        {
            sieImport = aSieImport;
            filePath = aFilePath;
            orgNo = aOrgNo ?? "";
            name = aName ?? "";
            sieImport.doRound = doRound;
        }

        /// <summary>
        /// The digits of an identity without the century (or the "16" of an organisation), so
        /// "165566778899", "556677-8899" and "5566778899" all give "5566778899".
        /// </summary>
        public static string IdentityDigits(string identity)
        {
            StringBuilder digits = new StringBuilder();
            foreach (char c in identity ?? "")
            {
                if (char.IsDigit(c))
                {
                    digits.Append(c);
                }
            }
            string text = digits.ToString();
            return text.Length > 10 ? text.Substring(text.Length - 10) : text;
        }

        /// <summary>
        /// The form name of a #BLANKETT line without year and period: "INK2R-2013P4" gives
        /// "INK2R".
        /// </summary>
        public static string FormName(string blankett)
        {
            int dash = blankett.LastIndexOf('-');
            return dash > 0 ? blankett.Substring(0, dash) : blankett;
        }

        /// <summary>
        /// Reads the client's forms into the SieImport. False when the file cannot be read or
        /// holds no form of the client; with showErrors the user is told why.
        /// </summary>
        public bool Compile(bool showErrors)
        {
            ErrorText = "";
            string[] lines;
            try
            {
                lines = File.ReadAllLines(filePath, Encoding.Latin1);
            }
            catch (Exception e)
            {
                return Fail("SRU-filen kunde inte läsas: " + e.Message, showErrors);
            }

            string wanted = IdentityDigits(orgNo);
            Dictionary<string, long> copies = new Dictionary<string, long>();
            Dictionary<string, ArrayList> layouts = new Dictionary<string, ArrayList>();
            string blankett = null;
            string identity = "";
            string blankettName = "";
            List<string[]> values = new List<string[]>();
            bool found = false;
            string yearStart = "";
            string yearEnd = "";

            for (int n = 0; n < lines.Length; n++)
            {
                string line = lines[n].Trim();
                string label = line.Split(' ')[0].ToUpperInvariant();
                string rest = line.Length > label.Length ? line.Substring(label.Length).Trim() : "";
                if (label == "#FIL_SLUT")
                {
                    break;
                }
                switch (label)
                {
                    case "#BLANKETT":
                        blankett = rest;
                        identity = "";
                        blankettName = "";
                        values.Clear();
                        break;
                    case "#IDENTITET":
                        identity = rest.Split(' ')[0];
                        break;
                    case "#NAMN":
                        blankettName = rest;
                        break;
                    case "#UPPGIFT":
                        if (blankett != null)
                        {
                            int space = rest.IndexOf(' ');
                            if (space > 0)
                            {
                                values.Add(new string[] { rest.Substring(0, space), rest.Substring(space + 1).Trim() });
                            }
                        }
                        break;
                    case "#BLANKETTSLUT":
                        if (blankett != null && (wanted.Length == 0 || IdentityDigits(identity) == wanted))
                        {
                            if (wanted.Length == 0)
                            {
                                wanted = IdentityDigits(identity);
                            }
                            found = true;
                            if (blankettName.Length != 0)
                            {
                                sieImport.name = blankettName;
                            }
                            string formName = FormName(blankett);
                            long copy;
                            copies.TryGetValue(formName, out copy);
                            copy++;
                            copies[formName] = copy;
                            ArrayList layout;
                            if (!layouts.TryGetValue(formName, out layout))
                            {
                                layout = GetLayout(formName);
                                layouts[formName] = layout;
                            }
                            for (int i = 0; i < values.Count; i++)
                            {
                                if (values[i][0] == "7011")
                                {
                                    yearStart = values[i][1];
                                }
                                else if (values[i][0] == "7012")
                                {
                                    yearEnd = values[i][1];
                                }
                                AddValue(layout, formName, values[i][0], values[i][1], copy);
                            }
                        }
                        blankett = null;
                        break;
                }
            }

            if (!found)
            {
                return Fail("SRU-filen innehåller ingen blankett för " + (orgNo.Length != 0 ? orgNo : "någon uppgiftslämnare") + ".", showErrors);
            }
            if (sieImport.name.Length == 0)
            {
                sieImport.name = name;
            }
            sieImport.personNo = wanted.Length == 10 ? wanted.Substring(0, 6) + "-" + wanted.Substring(6) : wanted;
            if (yearStart.Length != 0 && yearEnd.Length != 0)
            {
                sieImport.year = yearStart + "-" + yearEnd;
            }
            return true;
        }

        /// <summary>
        /// Adds the value of one code, bound through the layout, with its text as the program
        /// formats it for the form; codes the layout does not bind are left out.
        /// </summary>
        private void AddValue(ArrayList layout, string formName, string code, string text, long copy)
        {
            long sruNo;
            if (layout == null || !long.TryParse(code, out sruNo))
            {
                return;
            }
            for (int i = 0; i < layout.Count; i++)
            {
                string line = layout[i].ToString();
                long lineSruNo;
                string field;
                if (!line.Contains("SIEONLY") && SieImport.ParseLayoutLine(line, out lineSruNo, out field) && lineSruNo == sruNo && field.Length != 0)
                {
                    double value;
                    if (!double.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out value))
                    {
                        value = 0;
                    }
                    if (sieImport.dataList == null)
                    {
                        sieImport.dataList = new ArrayList();
                    }
                    sieImport.dataList.Add(new DataSRU(field, copy, value, CoreMain.MainCore.Instance != null ? CoreMain.MainCore.Instance.HandleFormatImportSRU(formName, sruNo, text) : text));
                    return;
                }
            }
        }

        /// <summary>
        /// The layout of a form: the one the caller put in the SieImport, or else the program's
        /// layout file of the form, Resources\SRU\_&lt;form&gt;.pg1.
        /// </summary>
        private ArrayList GetLayout(string formName)
        {
            if (sieImport.sruArray != null)
            {
                return sieImport.sruArray;
            }
            return ReadLayoutFile(formName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ArrayList ReadLayoutFile(string formName)
        {
            string path = ApplicationRoot.ApplicationPath + "\\Resources\\SRU\\_" + formName + ".pg1";
            if (!File.Exists(path))
            {
                return null;
            }
            ArrayList layout = new ArrayList();
            using (StreamReader reader = new StreamReader(FileUtilities.DecryptFile(path)))
            {
                string line = reader.ReadLine();
                while (line != null)
                {
                    if (line.Contains("="))
                    {
                        layout.Add(line);
                    }
                    line = reader.ReadLine();
                }
            }
            return layout;
        }

        private bool Fail(string text, bool showErrors)
        {
            ErrorText = text;
            if (showErrors)
            {
                ShowError(text);
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ShowError(string text)
        {
            QuickMessage.Show(text);
        }
    }
}
