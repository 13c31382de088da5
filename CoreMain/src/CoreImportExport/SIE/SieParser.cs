/*
 * Reads a SIE file, decoded as code page 437, into the SieImport given to the constructor. Compile
 * splits each "#" line with SplitLine and writes fields by label; lines inside brace blocks are
 * skipped. Accounts are fetched or created through GetKonto, and IB, UB and RES amounts go through
 * ParseAmount. An unreadable or non-SIE file makes Compile return false through Fail, while a file
 * with no current-year balance returns true with CancelImport set. SieKontoParser runs the same
 * pass and then sorts the accounts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using CoreSharedResources.Dialogs;

namespace CoreImportExport.SIE
{
    /// <summary>
    /// Reads a SIE file (types 1 to 4, code page 437 as "#FORMAT PC8" prescribes) into a
    /// SieImport: the organisation number (#ORGNR), the name (#FNAMN), the current accounting
    /// year (#RAR 0), and every account with its name (#KONTO), SRU codes (#SRU) and the
    /// balances of the current year (#IB 0, #UB 0, #RES 0). Vouchers (#VER with their #TRANS
    /// lines in braces) are read past; the balances already sum them.
    /// </summary>
    public class SieParser
    {
        /// <summary>
        /// Compile writes every value it reads into this object, so the caller reads the results
        /// from the instance it passed in.
        /// </summary>
        protected SieImport sieImport;
        protected string filePath;

        /// <summary>
        /// Set when the file holds no balance of the current year, so there is nothing to import.
        /// </summary>
        public bool CancelImport;

        /// <summary>
        /// Why the last Compile failed, or "".
        /// </summary>
        public string ErrorText = "";

        public SieParser(SieImport aSieImport, string aFilePath, bool doRound)
        {
            sieImport = aSieImport;
            filePath = aFilePath;
            sieImport.doRound = doRound;
        }

        /// <summary>
        /// The encoding of SIE files, code page 437.
        /// </summary>
        public static Encoding GetSieEncoding()
        {
            // Code page 437 is not built into .NET Core, so without this registration
            // GetEncoding(437) throws.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            return Encoding.GetEncoding(437);
        }

        /// <summary>
        /// Splits a SIE line into its fields: separated by blanks, a quoted field may hold blanks
        /// and \" for a quote, and an object list in braces is one field, braces included.
        /// </summary>
        public static List<string> SplitLine(string line)
        {
            List<string> fields = new List<string>();
            int i = 0;
            while (i < line.Length)
            {
                char c = line[i];
                if (c == ' ' || c == '\t')
                {
                    i++;
                    continue;
                }
                // One field per pass: the first character chooses quoted, braced or plain reading,
                // and i is left just past the field.
                StringBuilder field = new StringBuilder();
                if (c == '"')
                {
                    i++;
                    while (i < line.Length && line[i] != '"')
                    {
                        // A backslash before a quote is dropped so the quote is kept and does not
                        // end the field; "Bo \"AB\"" gives Bo "AB".
                        if (line[i] == '\\' && i + 1 < line.Length && line[i + 1] == '"')
                        {
                            i++;
                        }
                        field.Append(line[i]);
                        i++;
                    }
                    // Steps past the closing quote; when the line ends without one, i passes
                    // Length and the outer loop stops.
                    i++;
                }
                else if (c == '{')
                {
                    while (i < line.Length && line[i] != '}')
                    {
                        field.Append(line[i]);
                        i++;
                    }
                    // An unclosed brace gives a field without the closing '}' that closed lists
                    // carry.
                    if (i < line.Length)
                    {
                        field.Append('}');
                        i++;
                    }
                }
                else
                {
                    // A plain field runs to the next blank, so a quote inside it is kept
                    // literally.
                    while (i < line.Length && line[i] != ' ' && line[i] != '\t')
                    {
                        field.Append(line[i]);
                        i++;
                    }
                }
                fields.Add(field.ToString());
            }
            return fields;
        }

        /// <summary>
        /// SIE amounts use a point for decimals.
        /// </summary>
        public static double ParseAmount(string text)
        {
            double amount;
            // Only a leading sign and a decimal point are accepted: "-1234.50" gives -1234.5,
            // while "1,5" or "1e3" fail and count as 0.
            if (double.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out amount))
            {
                return amount;
            }
            return 0;
        }

        /// <summary>
        /// Reads the file into the SieImport. False when the file cannot be read or is no SIE
        /// file; with showErrors the user is told why.
        /// </summary>
        public virtual bool Compile(bool showErrors)
        {
            // Reset on each call so a reused parser does not keep the outcome of an earlier file.
            ErrorText = "";
            CancelImport = false;
            string[] lines;
            try
            {
                lines = File.ReadAllLines(filePath, GetSieEncoding());
            }
            catch (Exception e)
            {
                return Fail("SIE-filen kunde inte läsas: " + e.Message, showErrors);
            }

            bool isSie = false;
            bool hasBalance = false;
            int blockDepth = 0;
            for (int n = 0; n < lines.Length; n++)
            {
                string line = lines[n].Trim();
                // A line starting with "{" opens a block and one with "}" closes it; depth is
                // counted so nested blocks work, and it is clamped at 0 so a stray "}" cannot go
                // negative.
                if (line.StartsWith("{"))
                {
                    blockDepth++;
                    continue;
                }
                if (line.StartsWith("}"))
                {
                    blockDepth = Math.Max(0, blockDepth - 1);
                    continue;
                }
                // Skips blank lines as well, so each line that reaches SplitLine starts with "#"
                // and yields at least fields[0].
                if (blockDepth > 0 || !line.StartsWith("#"))
                {
                    continue;
                }
                List<string> fields = SplitLine(line);
                string label = fields[0].ToUpperInvariant();
                switch (label)
                {
                    case "#FLAGGA":
                    case "#SIETYP":
                        // Either label alone is enough to accept the file as SIE.
                        isSie = true;
                        break;
                    case "#ORGNR":
                        if (fields.Count > 1)
                        {
                            sieImport.personNo = fields[1];
                        }
                        break;
                    case "#FNAMN":
                        if (fields.Count > 1)
                        {
                            sieImport.name = fields[1];
                        }
                        break;
                    case "#RAR":
                        // Year 0 is the current year and -1 the previous one; "#RAR 0 20230101
                        // 20231231" gives "20230101-20231231".
                        if (fields.Count > 3 && fields[1] == "0")
                        {
                            sieImport.year = fields[2] + "-" + fields[3];
                        }
                        else if (fields.Count > 3 && fields[1] == "-1")
                        {
                            sieImport.lastYear = fields[2] + "-" + fields[3];
                        }
                        break;
                    case "#ADRESS":
                        // #ADRESS contact street "postal code and town" telephone
                        if (fields.Count > 2)
                        {
                            // fields[1], the contact, is not stored.
                            sieImport.street = fields[2];
                        }
                        if (fields.Count > 3)
                        {
                            string postAddress = fields[3].Trim();
                            // The postal code runs up to the last digit: "123 45 Stockholm" gives
                            // zip "12345" and city "Stockholm"; with no digit the zip is "" and
                            // the whole text is the city.
                            int split = postAddress.LastIndexOfAny("0123456789".ToCharArray());
                            sieImport.zipCode = split < 0 ? "" : postAddress.Substring(0, split + 1).Replace(" ", "");
                            sieImport.city = postAddress.Substring(split + 1).Trim();
                        }
                        if (fields.Count > 4)
                        {
                            sieImport.telephoneNo = fields[4];
                        }
                        break;
                    case "#KONTO":
                        // IsAccount lets through only numbers that parse as long, so the
                        // long.Parse after it does not throw.
                        if (fields.Count > 2 && IsAccount(fields[1]))
                        {
                            sieImport.GetKonto(long.Parse(fields[1])).kontoName = fields[2];
                        }
                        break;
                    case "#SRU":
                        if (fields.Count > 2 && IsAccount(fields[1]))
                        {
                            long sruNo;
                            if (long.TryParse(fields[2], out sruNo))
                            {
                                Konto konto = sieImport.GetKonto(long.Parse(fields[1]));
                                // sruNo1 equal to 0 counts as unset; the first code fills it, and
                                // each later code overwrites sruNo2.
                                if (konto.sruNo1 == 0)
                                {
                                    konto.sruNo1 = sruNo;
                                }
                                else
                                {
                                    konto.sruNo2 = sruNo;
                                }
                            }
                        }
                        break;
                    case "#IB":
                        // Only year 0 is read, so balances of earlier years in the file are
                        // ignored.
                        if (fields.Count > 3 && fields[1] == "0" && IsAccount(fields[2]))
                        {
                            sieImport.GetKonto(long.Parse(fields[2])).IB = ParseAmount(fields[3]);
                            hasBalance = true;
                        }
                        break;
                    case "#UB":
                    // Both labels write UB, so when an account has both, the line read last wins.
                    case "#RES":
                        if (fields.Count > 3 && fields[1] == "0" && IsAccount(fields[2]))
                        {
                            sieImport.GetKonto(long.Parse(fields[2])).UB = ParseAmount(fields[3]);
                            hasBalance = true;
                        }
                        break;
                }
            }

            // Checked first, so a file without #FLAGGA or #SIETYP fails even when it holds
            // balances.
            if (!isSie)
            {
                return Fail("Filen " + filePath + " är ingen SIE-fil.", showErrors);
            }
            // Returning true here lets callers tell "nothing to import" apart from a failure; they
            // must check CancelImport themselves.
            if (!hasBalance)
            {
                CancelImport = true;
                ErrorText = "SIE-filen saknar saldon för innevarande år.";
                if (showErrors)
                {
                    ShowError(ErrorText);
                }
            }
            return true;
        }

        private static bool IsAccount(string text)
        {
            long kontoNo;
            return long.TryParse(text, out kontoNo);
        }

        /// <summary>
        /// Always returns false, so Compile can return its result directly.
        /// </summary>
        protected bool Fail(string text, bool showErrors)
        {
            ErrorText = text;
            if (showErrors)
            {
                ShowError(text);
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected static void ShowError(string text)
        {
            QuickMessage.Show(text);
        }
    }

    /// <summary>
    /// Reads a SIE file account by account, in account order.
    /// </summary>
    public class SieKontoParser : SieParser
    {
        public SieKontoParser(SieKontoImport aSieImport, string aFilePath, bool doRound)
            : base(aSieImport, aFilePath, doRound)
        {
        }

        public override bool Compile(bool showErrors)
        {
            if (!base.Compile(showErrors))
            {
                return false;
            }
            ((SieKontoImport)sieImport).SortKontoList();
            return true;
        }
    }
}
