/*
 * Produces the text of an SRU submission. CreateInfoSru writes the info block with the file
 * description and sender details. DoExport writes one #BLANKETT to #BLANKETTSLUT block for each
 * form instance that has something to report, and picks the set of forms from the main form that
 * GetMainForm found. For most form types, CheckExportForm first loads the layout file, builds a
 * data list of SRU numbers with the current field values, and runs them through ExceptionHandler
 * to clear the shared flag noSRUValues; ExportForm then rebuilds the list and writes each passing
 * row as an #UPPGIFT line through the Format overloads, while the delagare forms take a separate
 * path through ExportDelagare. The fields sieImport, formNoSru, multNo and round carry state
 * between these calls, so SetMultNo and the assignment of formNoSru must come before a data list
 * is built, and most field-reading helpers show a message and give 0 or "" when a form, page or
 * field is missing.
 */
using System;
using System.Linq;
using System.Windows;

using System.IO;
using System.Collections;

using WinSkattMainClass;
using CommonWinSkattFunctions;

using CoreMain;
using CoreFormModel;
using CoreTableModel;
using CoreMainForm;
using CoreCommonTypes;
using CoreInfo;

using CoreWarningManager;

using CoreBotManager;
using CoreConversionManager;

using CoreSharedResources;
using CoreSharedResources.Dialogs;

using CoreImportExport.SIE;

namespace WinSkattExportSRU
{
    /// <summary>
    /// One instance is meant for one export run. The flags isFormHeaderExported and sucess are
    /// changed during DoExport and nothing in the class resets them, so a second DoExport on the
    /// same instance starts from the values the first one left. The shared fields sieImport,
    /// formNoSru and multNo are overwritten for each form instance in turn, so the methods that use
    /// them must not be interleaved across instances.
    /// </summary>
    public class WinSkattExportSRU
    {
        /// <summary>
        /// These keys start the lines of the output. The WriteStr overloads put a single space
        /// between a key and its value, so the constants carry no trailing space. Several lines
        /// below write the same keys inside string literals instead, for example "#BLANKETT ",
        /// "#IDENTITET ", "#ORGNR " and "#POSTNR ". Changing one of these constants therefore does
        /// not change those lines, and a change of key has to be made in both places.
        /// </summary>
        public const String blankettStr = "#BLANKETT";
        public const String identitetStr = "#IDENTITET";
        public const String upgStr = "#UPPGIFT";
        public const String blankettSlutStr = "#BLANKETTSLUT";
        public const String filSlutStr = "#FIL_SLUT";

        /// <summary>
        /// These are the keys of the description block that ExportInfoHeader opens and
        /// ExportInfoEnd closes. The product, creation time, program and file name lines are
        /// written as literals, not built from produktStr, skapadStr, programStr or filNStr.
        /// </summary>
        public const String databesk_StartStr = "#DATABESKRIVNING_START";
        public const String produktStr = "#PRODUKT";
        public const String skapadStr = "#SKAPAD";
        public const String programStr = "#PROGRAM";
        public const String filNStr = "#FILNAMN";
        public const String databesk_SlutStr = "#DATABESKRIVNING_SLUT";

        public const String kommentarStr = "#SYSTEMINFO";

        /// <summary>
        /// These are the keys of the sender block. ExportInfoEnd writes them between
        /// medieL_StartStr and medieL_SlutStr in the same order in which the constants are listed
        /// here, from the organisation number down to the fax number.
        /// </summary>
        public const String medieL_StartStr = "#MEDIELEV_START";
        public const String orgNrStr = "#ORGNR";
        public const String namnStr = "#NAMN";
        public const String adressStr = "#ADRESS";
        public const String pNrStr = "#POSTNR";
        public const String pOrtStr = "#POSTORT";
        public const String avdelningStr = "#AVDELNING";
        public const String kontaktStr = "#KONTAKT";
        public const String eMailStr = "#EMAIL";
        public const String telefonStr = "#TELEFON";
        public const String faxStr = "#FAX";
        public const String medieL_SlutStr = "#MEDIELEV_SLUT";

        /// <summary>
        /// Every output line goes to this writer through WriteStr(String). The caller passes it in,
        /// and nothing in this class flushes or closes it, so the caller owns its lifetime and must
        /// flush it after the export. When it is null, every write is skipped without an error.
        /// </summary>
        StreamWriter fileStream;
        /// <summary>
        /// CreateExportArray replaces this object for each form instance, once in CheckExportForm
        /// and again in ExportForm. Its sruArray holds the lines of the layout file. Its dataList
        /// holds the rows that CreateDataList builds, and CheckExportFormX and ExportFormX walk
        /// those rows.
        /// </summary>
        SieImport sieImport;
        /// <summary>
        /// ExceptionHandler and the Format overloads receive this form number while rows are
        /// checked or written. The row methods are given only an SRU number, so this field is their
        /// only link to the form. ExportForm sets it, and CheckExportForm sets it for every form
        /// that is not a 4DU form.
        /// </summary>
        long formNoSru;

        /// <summary>
        /// This is the shared result of the check for the current form instance, where true means
        /// there is nothing to export. It starts as true. CheckExportForm and CheckExportFormX may
        /// set it to false, and DoExport sets it back to true after each instance.
        /// </summary>
        bool noSRUValues = true;
        /// <summary>
        /// DoExport returns this value. It starts as true and is set to false when DoExport
        /// finishes without having written any form header.
        /// </summary>
        bool sucess = true;

        bool RSchema;
        bool BasUppgifter;
        /// <summary>
        /// ExportFormHeader sets this flag, and only the constructor clears it. DoExport reads it
        /// to decide its result. ExportFileEnd reads it to decide whether to close the file with
        /// #FIL_SLUT.
        /// </summary>
        bool isFormHeaderExported;

        /// <summary>
        /// The export constructor stores these values. ExportForm and CheckExportForm each declare
        /// a local named fileName for the layout file, so they neither read nor change this field.
        /// </summary>
        string path;
        string fileName;
        bool isEtjanst;
        /// <summary>
        /// This text is appended directly after the form name on every #BLANKETT line, with no
        /// space between them. ExportDelagare also compares it with "P4" to choose which form the
        /// delagare rows are read from.
        /// </summary>
        String beskPeriod;

        /// <summary>
        /// Both stay null after the import constructor. formModel is the source of every field read
        /// and of the form instances that DoExport walks. basInfo supplies the person number and
        /// name written in every form header.
        /// </summary>
        FormModel formModel;
        BasInfo basInfo;

        /// <summary>
        /// This holds the first main form that GetMainForm found, or 0 if there is none. DoExport
        /// switches on it to choose which forms are exported and in what order.
        /// </summary>
        long mainForm;

        /// <summary>
        /// SetInfo1 and SetInfo2 store these sender details, and only ExportInfoEnd reads them.
        /// They are kept exactly as given. ExportInfoEnd trims the postal code and cuts the other
        /// values to fixed lengths when it writes them.
        /// </summary>
        string organisationsnummer, foretag, gatuadress, postnummer, postort;
        string avdelning, namn, email, telefon, fax;

        /// <summary>
        /// Only SetDoRound changes this flag. When it is true, CheckExportFormX and ExportFormX
        /// pass each row's value through CTMath.Round before the check and before the formatting.
        /// </summary>
        bool round;

        /// <summary>
        /// This is the default form instance for field reads. GetValue, GetValueX, GetString,
        /// GetXValue, FieldExists and IsShowZero use it whenever they are given 0. Several methods,
        /// including DoExport, ExportForm, ExportFormX and ExportDelagare, have a parameter or
        /// local with the same name, and that hides this field inside them. Only SetMultNo changes
        /// it.
        /// </summary>
        long multNo;
        
        /// <summary>
        /// This constructor only sets the stream. It is used when importing an SRU file, and the
        /// methods that read formModel or basInfo cannot be used after it.
        /// </summary>
        public WinSkattExportSRU(StreamWriter afileStream)
        {
            //Används av import av SRU-filen
            fileStream = afileStream;
        }

        /// <summary>
        /// This constructor is used for export. The form model must already be filled, because
        /// GetMainForm reads it here.
        /// </summary>
        public WinSkattExportSRU(StreamWriter afileStream, string aPath, string aFileName, bool aIsEtjanst, FormModel aFormModel, BasInfo aBasInfo, string aBeskPeriod)
        {
            //Används av export av SRU-filen
            path = aPath;
            fileName = aFileName;
            isEtjanst = aIsEtjanst;

            formModel = aFormModel;
            basInfo = aBasInfo;

            // GetMainForm reads formModel, so this call has to stay after the assignment above.
            // With a null form model it throws here, before the stream has been stored.
            mainForm = GetMainForm();

            // The flag starts as false so that DoExport can tell whether this export wrote any
            // #BLANKETT block.
            isFormHeaderExported = false;

            // This replaces the file name that was passed in, so aFileName is never kept. Output
            // still goes to the stream that was passed in.
            fileName = aPath + "\\BLANKETTER.SRU";

            fileStream = afileStream;

            // The period text is used as it was passed in. It is neither checked nor trimmed
            // before it goes into the #BLANKETT lines and the "P4" comparison in ExportDelagare.
            beskPeriod = aBeskPeriod;
        }

        /// <summary>
        /// Stores the first half of the sender details. In ExportInfoEnd only the street is
        /// optional. The organisation number, company name, postal code and town lines are written
        /// even when the value is empty. Each of them then ends in a bare space after the key; an
        /// empty town, for example, gives the key "#POSTORT" followed by one space.
        /// </summary>
        public void SetInfo1(string aOrganisationsnummer, string aForetag, string aGatuadress, string aPostnummer, string aPostort)
        {
            organisationsnummer = aOrganisationsnummer;
            foretag = aForetag;
            gatuadress = aGatuadress;
            postnummer = aPostnummer;
            postort = aPostort;
        }
        /// <summary>
        /// Stores the second half of the sender details. ExportInfoEnd writes each of these five
        /// lines only when its value is not empty, so passing "" leaves that line out of the file.
        /// </summary>
        public void SetInfo2(string aAvdelning, string aNamn, string aEmail, string aTel, string aFax)
        {
            avdelning = aAvdelning;
            namn = aNamn;
            email = aEmail;
            telefon = aTel;
            fax = aFax;
        }
        /// <summary>
        /// Writes the info block: the file description, the #FILNAMN line, and then the sender
        /// details. SetInfo1 and SetInfo2 must be called first, because every sender string is used
        /// and a null one throws.
        /// </summary>
        public void CreateInfoSru()
        {
            ExportInfoHeader();
            // This line comes between ExportInfoHeader and ExportInfoEnd, and ExportInfoEnd begins
            // by closing the description block, so the file name ends up inside that block. It
            // writes the bare name as a literal. The fileName field, which also holds the path, is
            // not used here.
            WriteStr("#FILNAMN BLANKETTER.SRU");
            ExportInfoEnd();
        }
        /// <summary>
        /// Returns the number of the first form in the list that counts as a main form, or 0 if
        /// there is none. DoExport picks the set of forms from this number.
        /// </summary>
        public long GetMainForm()
        {
            Form form;

            // The list is walked in its stored order, so when several main forms are present the
            // earliest one decides. Each element must be a Form: the as-cast gives null for
            // anything else, and reading FormNo on null throws.
            for (int i = 0; i < formModel.Formlist.Count; i++)
            {
                form = formModel.Formlist[i] as Form;

                if (ApplicationInfo.FormInfo.IsMainForm(form.FormNo))
                {
                    return form.FormNo;
                }
            }

            return 0;
        }
        /// <summary>
        /// Maps a form number to the form name written after #BLANKETT. Several forms share a name,
        /// for example 137 and 216. An unknown number gives "", which leaves only the period in the
        /// header.
        /// </summary>
        public String GetFormName(Int64 formNo)
        {
            long formno = formNo;

            // Two form numbers that share a name are written under the same form name. For
            // example, 242 and 250 map to one name. DoExport exports 242 under main forms 102, 182
            // and 214, and exports 250 under 135 and 190.
            switch (formno)
            {
                case 126: return "BAS 2013";

                case 137:
                case 216: return "INK2S-2013";
                case 136:
                case 183: return "INK2R-2013";

                case 141:
                case 219: return "INK4R-2013";

                case 145:
                case 221: return "INK4DU-2013";

                case 196: return "N3A-2013";
                case 197:
                case 241: return "N3B-2013";
                case 242:
                case 250: return "N4-2013";
                case 187: return "NE-2013";
                case 188: return "NEA-2013";
                case 186:
                case 222: return "N7-2013";
                case 189:
                case 223: return "N8-2013";
                case 191:
                case 194: return "INK3R-2013";
                case 204:
                case 215: return "INK3SU-2013";
                case 203:
                case 213: return "INK3K-2013";
                case 202:
                case 212: return "INK3S-2013";
                case 209:
                case 218: return "INK4S-2013";

                case 115: return "K7-2013";
                case 120: return "K15A-2013";
                case 210: return "K15B-2013";

                case 240: return "K2-2013";
                case 225: return "K4-2013";
                case 180: return "K5-2013";
                case 195: return "K6-2013";
                case 245: return "K8-2013";
                case 205: return "K10-2013";
                case 207: return "K10A-2013";
                case 206: return "K12-2013";
                case 227: return "K13-2013";

                case 235: return "T1-2013";
                case 220: return "T2-2013";

            }
            return "";
        }
        /// <summary>
        /// The worksheet name with its first two characters removed is used as the name of the
        /// layout file.
        /// </summary>
        private string GetSruFileName(Int64 formNo)
        {
            // Substring(2) needs at least two characters. A worksheet name of exactly two
            // characters gives "", and a shorter or null name throws. CreateExportArray looks up
            // the name returned here, except where ExportForm replaces it for form 205.
            return ApplicationInfo.FormInfo.GetWorksheetName(formNo).Substring(2);
        }
        /// <summary>
        /// Prefixes the raw personal number with its century, or with "16" when it is neither a
        /// natural person's number nor a coordination number. The result is 12 digits for persons
        /// and 12 for organisation numbers. An empty input gives "".
        /// </summary>
        private string FormatPnr(String s)
        {
            // s must not be null, because Length is read on it first. The person test comes before
            // the coordination number test, so a number that GetIsFysiker accepts never reaches
            // IsSamordningsNr, even if that method would also accept it.
            if (s.Length > 0)
            {
                // For persons, people over a hundred get "19" and people born from 2000 get "20".
                // Everyone else also gets "19".
                if (WinSkattMainClass.WinSkattMain.Instance.GetIsFysiker(s))
                {
                    if (CommonWinSkattFunctions.WinSkattForm.OverHundredYearsOld(s))
                    {
                        // Each branch joins a two-digit prefix to the result of
                        // GetPersonNumberRawData. The prefix is the only thing that differs
                        // between the branches.
                        return "19" + FormatString.GetPersonNumberRawData(s);
                    }
                    else if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.BornAfter2000(s))
                    {
                        return "20" + FormatString.GetPersonNumberRawData(s);
                    }
                    else
                    {
                        return "19" + FormatString.GetPersonNumberRawData(s);
                    }
                }
                else if (WinSkattMainClass.WinSkattMain.Instance.IsSamordningsNr(s))
                {
                    // For coordination numbers, the over-a-hundred case gets "18" instead of the
                    // "19" that persons get. The born-from-2000 case and the remaining case give
                    // "20" and "19", the same as for persons. The over-a-hundred test runs first
                    // in both groups, so it wins whenever both tests would hold.
                    if (CommonWinSkattFunctions.WinSkattForm.OverHundredYearsOld(s))
                    {
                        return "18" + FormatString.GetPersonNumberRawData(s);
                    }
                    else if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.BornAfter2000(s))
                    {
                        return "20" + FormatString.GetPersonNumberRawData(s);
                    }
                    else
                    {
                        return "19" + FormatString.GetPersonNumberRawData(s);
                    }
                }
                else
                {
                    // Numbers that are neither kind, that is organisation numbers, get the prefix
                    // "16".
                    return "16" + FormatString.GetPersonNumberRawData(s);
                }                
            }

            return "";
        }
        /// <summary>
        /// Writes a key, a space and the value cut to maxLength characters. For example, a
        /// 40-character name with maxLength 30 keeps its first 30 characters.
        /// </summary>
        void WriteStr(string string1, string string2, int maxLength)
        {
            // The value is cut but neither padded nor trimmed. Leading spaces count toward
            // maxLength, a short value is written as it is, and string2 must not be null. For
            // example, a town of 10 characters with maxLength 15 is written whole, and an empty
            // company name gives "#NAMN" followed by a single space.
            WriteStr(string1 + " " + string2.Substring(0, (int)CTMath.MinValue((double)maxLength, (double)string2.Length)));
        }
        /// <summary>
        /// ExportDelagarePart uses this overload for numbers. The value goes straight to
        /// DoubleToString, so unlike the default path of Format(double) it is not first passed
        /// through CTMath.Round. The SRU number goes through LongToString here, but through
        /// DoubleToString in the overload below.
        /// </summary>
        void WriteStr(string aString, long value1, double value2)
        {
            WriteStr(aString + " " + FormatString.LongToString(value1) + " " + FormatString.DoubleToString(value2));
        }
        /// <summary>
        /// The long is written through DoubleToString and the text follows unchanged.
        /// </summary>
        void WriteStr(string string1, long value, string string2)
        {
            // Every #UPPGIFT line from ExportFormX comes through here, and so does every text line
            // from ExportDelagarePart. Each line is the key, the SRU number and the already
            // formatted text, separated by single spaces.
            WriteStr(string1 + " " + FormatString.DoubleToString((double)value) + " " + string2);
        }
        /// <summary>
        /// With no stream nothing is written, and no error is raised.
        /// </summary>
        public void WriteStr(String text)
        {
            // The import constructor may be given a null writer. In that case every call returns
            // without output, and that includes the blocks written by DoExport.
            if (fileStream != null)
            {
                fileStream.WriteLine(text);
            }   
        }
        /// <summary>
        /// #FIL_SLUT is written only if at least one form header was written.
        /// </summary>
        int ExportFileEnd()
        {
            // Nothing in the class resets isFormHeaderExported, so once any header has been
            // written this method always writes the end line. This method and the other Export
            // methods always return 1, and DoExport ignores their results.
            if (isFormHeaderExported)
            {
                WriteStr(filSlutStr);
            }

            return 1;
        }
        /// <summary>
        /// The creation time uses the local culture's format with ":" and "-" taken out. The exact
        /// text therefore depends on the machine's regional settings.
        /// </summary>
        int ExportInfoHeader()
        {
            WriteStr(databesk_StartStr);
            WriteStr("#PRODUKT SRU");
            string now = DateTime.Now.ToString();
            // Only ":" and "-" are removed. Any space, "/" or "." in the culture's date and time
            // format stays in the #SKAPAD line.
            now = now.Replace(":", "");
            now = now.Replace("-", "");
            WriteStr("#SKAPAD " + now);
            // The program line is a fixed literal and is not built from programStr.
            WriteStr("#PROGRAM FenraRex 2013.13.106 RalneRel Information AB");

            return 1;
        }
        int ExportInfoEnd()
        {
            // The description block is closed before the sender block starts, so the two blocks
            // never overlap in the file.
            WriteStr(databesk_SlutStr);

            WriteStr(medieL_StartStr);
            // The organisation number goes through FormatPnr, so an organisation number gets the
            // "16" prefix.
            WriteStr("#ORGNR " + FormatPnr(organisationsnummer));
            // The company name is cut to its first 30 characters, so a 35-character name loses its
            // last 5. The name comes from SetInfo1 and not from basInfo, which supplies the name
            // in the form headers.
            WriteStr(namnStr, foretag, 30);
            // avdelningStr is a non-empty constant, so each of these conditions really depends
            // only on whether the second field is empty.
            if (avdelningStr.Length > 0 && gatuadress.Length > 0)
            {
                WriteStr(adressStr, gatuadress, 30);
            }
            // The postal code is trimmed because WriteStr adds its own space after the key.
            WriteStr("#POSTNR " + postnummer.Trim());//Else a new blank would be added
            WriteStr(pOrtStr, postort, 15);

            // The contact lines follow in a fixed order, each with its own limit: department and
            // contact name 30 characters, email 50, and telephone and fax 15. Each line is skipped
            // when its value is empty, so any of them can be left out independently of the others.
            if (avdelningStr.Length > 0 && avdelning.Length > 0)
            {
                WriteStr(avdelningStr, avdelning, 30);
            }
            if (avdelningStr.Length > 0 && namn.Length > 0)
            {
                WriteStr(kontaktStr, namn, 30);
            }
            if (avdelningStr.Length > 0 && email.Length > 0)
            {
                WriteStr(eMailStr, email, 50);
            }
            if (avdelningStr.Length > 0 && telefon.Length > 0)
            {
                WriteStr(telefonStr, telefon, 15);
            }
            if (avdelningStr.Length > 0 && fax.Length > 0)
            {
                WriteStr(faxStr, fax, 15);
            }

            // This closes the sender block. The method writes nothing about forms; the #BLANKETT
            // blocks come later from DoExport.
            WriteStr(medieL_SlutStr);

            return 1;
        }
        /// <summary>
        /// Opens a form block. The header uses the person number and name from basInfo, not from
        /// the form itself. It also marks that the file needs #FIL_SLUT. multNo is not used.
        /// </summary>
        int ExportFormHeader(Int64 formNo, Int64 multNo)
        {
            // The period follows the form name with no separator. For form 216 with the period
            // "P4", the line is the key, one space, the name that 216 shares with 137, and then
            // "P4" directly after that name.
            WriteStr("#BLANKETT " + GetFormName(formNo) + beskPeriod);
            string now = DateTime.Now.ToString();
            now = now.Replace(":", "");
            now = now.Replace("-", "");
            // The time stamp is built the same way as in the info header.
            WriteStr("#IDENTITET " + FormatPnr(basInfo.PersonNo) + " " + now);
            // basInfo must be set, so this method fails on an instance built with the import
            // constructor. The name is cut to 30 characters, the same as the company name in the
            // sender block.
            WriteStr(namnStr, basInfo.Name, 30);
            // The flag is set after the lines are written, and it is set for every header. That
            // includes a header whose block later gets no #UPPGIFT line, so a file that holds only
            // such blocks still counts as a success in DoExport.
            isFormHeaderExported = true;
            return 1;
        }
        /// <summary>
        /// Writes the #UPPGIFT lines of one form instance. This must come after ExportFormHeader
        /// and before ExportFormEnd.
        /// </summary>
        int ExportForm(Int64 formNo, Int64 multNo)
        {
            // ExportFormX and Format read formNoSru, so it has to be set before any field is
            // written.
            formNoSru = formNo;
           
            // This local hides the fileName field. It holds the layout file name for this form
            // only.
            string fileName = GetSruFileName(formNo);
            // Form 205 takes its layout file from whichever of the two choice fields holds "X".
            // The first field wins if both are marked. If neither is marked, the name from the
            // worksheet is kept.
            if (formNo == 205)
            {
                // GetXValue receives the multNo parameter here, not the field, because the
                // parameter hides the field. If field 205000007 is missing or is numeric,
                // GetXValue shows a message and returns "", and the second choice field is then
                // tried.
                if (GetXValue(205000007, multNo) == "X")
                {
                    fileName = "K10_1";
                }
                else if (GetXValue(205000008, multNo) == "X")
                {
                    fileName = "K10_2";
                }
            }

            // If the layout cannot be loaded, or no layout line maps to a field, nothing is
            // written here. DoExport has still written the header and will still write the end, so
            // the block then has no #UPPGIFT lines. CheckExportForm makes its decision from the
            // worksheet's layout and never from K10_1 or K10_2, so for form 205 the decision and
            // the output can rest on different layout files.
            if (CreateExportArray(fileName))
            {
                // Rounding is turned off, so values are passed on exactly as stored. Format then
                // rounds or formats each value per field.
                SetMultNo(multNo);
                SetDoRound(false);
                // CreateDataList reads each field with the multNo that SetMultNo stored above. If
                // no layout line maps to a field, it returns false and no row is written.
                if (CreateDataList())
                {
                    ExportFormX();
                }
            }

            return 1;
        }
        /// <summary>
        /// Writes one field as an #UPPGIFT line, unless ExceptionHandler filters it out. A
        /// non-empty text is formatted as text; otherwise the number is formatted.
        /// </summary>
        int ExportFormX(Int64 sruNo, Int64 multNo, double value, string text)
        {

            // The row's own multNo is passed on. Where it is 0, the lookups of paired fields in
            // ExceptionHandler fall back to the multNo that SetMultNo stored.
            if (ExceptionHandler(formNoSru, multNo, sruNo, value, text))
            {
                // A row with text goes out as text even when it also has a non-zero value, and the
                // value is then ignored.
                if (text.Length > 0)
                {
                    WriteStr(upgStr, sruNo, Format(formNoSru, sruNo, text));
                }
                else
                {
                    // The result of this call is thrown away. Only the call on the next line
                    // produces output.
                    Format(formNoSru, sruNo, value);
                    // For example, SRU 7650 with the value 1234.56, on a form that has no Format
                    // rule for it, becomes the key, "7650" and the value rounded to a whole
                    // number, separated by spaces.
                    WriteStr(upgStr, sruNo, Format(formNoSru, sruNo, value));
                }
            }

            return 1;
        }
        int ExportFormEnd()
        {
            // This closes a block that ExportFormHeader opened. DoExport and ExportDelagare always
            // write it right after the rows of the same instance, so blocks never nest.
            WriteStr(blankettSlutStr);
            return 1;
        }
        /// <summary>
        /// Decides, without writing anything, whether this instance of a form should be exported.
        /// The result is left in noSRUValues, where false means export. The caller must reset
        /// noSRUValues to true after each instance.
        /// </summary>
        void CheckExportForm(Int64 aFormNo, Int64 aMultNo, bool is4DU = false)
        {
            // The field number 950 on page 0 of the form acts as the control field for whether the
            // form is sent. For example, form 205 gives 205 * 1000 * 1000 + 950 = 205000950.
            long sendControlNo = aFormNo * 1000 * 1000 + 950;

            // If the control field is missing or equals 1, the form is exported whenever any field
            // has a value. If it equals 0, the form is never exported. Any other value leaves
            // noSRUValues unchanged from what the caller set.
            if (!FieldExists(sendControlNo, aMultNo) || 
                 FieldExists(sendControlNo, aMultNo) && GetValue(sendControlNo, aMultNo) == 1)//Blankett skall skickas med
            {
                // For the 4DU delagare forms, the presence of a form is enough to mark it for
                // export. ExportDelagare then skips the rows that have no personal number.
                if (is4DU) //Om inga 4.1- - 4.13a värden finns i 4DU skall den inte skickas med
                {
                    // No layout file is loaded in this branch, so formNoSru and sieImport keep the
                    // values they had from the previous form.
                    noSRUValues = false;
                }
                else
                {
                    // This must be set before the rows are checked, because CheckExportFormX
                    // passes formNoSru to ExceptionHandler.
                    formNoSru = aFormNo;
                    string fileName = GetSruFileName(aFormNo);

                    if (CreateExportArray(fileName))
                    {
                        SetMultNo(aMultNo);
                        // With rounding turned off, a value such as 0.3 still counts as filled,
                        // because CheckExportFormX compares the raw value with 0.
                        SetDoRound(false);
                        if (CreateDataList())
                        {
                            CheckExportFormX();
                        }
                    }
                }
            }
            else if (FieldExists(sendControlNo, aMultNo) && GetValue(sendControlNo, aMultNo) == 0) //Skickas bara med om ett värde blir ifyllt
            {
                // For example, a control value of 2 reaches neither branch, so noSRUValues keeps
                // the true that DoExport set and the instance is skipped. If the control field is
                // a text field, GetValue shows a message and gives 0 each time it is read. The
                // instance then takes this branch and is skipped as well.
                noSRUValues = true;
            }
        }
        /// <summary>
        /// Clears noSRUValues as soon as one field that passes ExceptionHandler has text or a
        /// non-zero value. Zero numbers and empty texts never make a form count as filled.
        /// </summary>
        int CheckExportFormX(Int64 sruNo, Int64 multNo, double value, string text)
        {
            // Rows are checked with the same ExceptionHandler that ExportFormX uses. A field that
            // would be left out of the output therefore does not make the form count as filled
            // either.
            if (ExceptionHandler(formNoSru, multNo, sruNo, value, text))
            {
                if (text.Length > 0)
                {
                    // Once the flag is false, nothing in the loop sets it back, so one filled row
                    // is enough. The remaining rows are still checked, and each of them may call
                    // GetValue or GetValueX inside ExceptionHandler.
                    noSRUValues = false;
                }
                else if (value != 0)
                {
                    noSRUValues = false;
                }
            }

            return 1;
        }
        String MoreInfo(long formNo, long pageNo, long fieldNo, long multNo)
        {
            string wsName = ApplicationInfo.FormInfo.GetWorksheetName(formNo);
            // Only the messages for a missing field add this text; the messages for a missing page
            // or a missing form do not. The text starts with two line breaks, so the location
            // appears below the message.
            return "\n\nBlankett: " + wsName + ", Sida: " + pageNo.ToString() + ", Fält: " + fieldNo.ToString() + ", Mult: " + multNo.ToString();
        }
        string Truncate(string text, int length)
        {
            // This is the same cut as in the three-argument WriteStr: it keeps at most length
            // characters from the start and never pads. text must not be null.
            return text.Substring(0, (int)CTMath.MinValue((double)length, (double)text.Length));
        }
        /// <summary>
        /// Formats a text field for one SRU number. Dates become long dates, personal numbers get
        /// their century prefix through FormatPnr, and free texts are cut to 36 or 80 characters.
        /// Any other text is returned unchanged.
        /// </summary>
        string Format(long formNo, long sruNo, string s)//For numeric information which is not numeric but integers
        {
            #region -separeras
            // These SRU numbers are formatted the same way on every form, before the rules for
            // each form are checked.
            switch (sruNo)
            {
                // These rules come first and return at once, so they apply on every form. A form
                // case below cannot change how these five SRU numbers are formatted.
                case 7011:
                case 7012:
                    return CoreCommonTypes.Date.FormatedDateToLongDate(s);
                case 7030:
                case 7040:
                case 7025:
                    return FormatPnr(s);
            }
            #endregion -separeras
            #region -visa
            // Within each form, an SRU number that is not listed drops out of the inner switch to
            // its break. It then reaches the final return and comes back unchanged.
            switch (formNo)
            {
                case 204:
                    switch (sruNo)
                    {
                        case 8620:
                            // SRU 8620 and 8840 are not taken from their own field. They are built
                            // from five text fields on page 0 or 5 of multiple 1, joined by single
                            // spaces and cut to 36 characters. Empty fields still add their space.
                            return Truncate(GetString(204005050, 1) + " " + GetString(204005051, 1) + " " + GetString(204005052, 1) + " " + GetString(204005053, 1) + " " + GetString(204005054, 1), 36);
                        // For example, fields holding "A" and "B" followed by three empty ones
                        // give "A B" followed by three spaces. That is well under 36 characters,
                        // so it is written in full, trailing spaces included.
                        case 8840:
                            return Truncate(GetString(204000040, 1) + " " + GetString(204000041, 1) + " " + GetString(204000042, 1) + " " + GetString(204000043, 1) + " " + GetString(204000044, 1), 36);
                    }
                    break;
                case 215:
                    switch (sruNo)
                    {
                        // Form 215 builds the same two SRU numbers in the same way, reading its
                        // own fields. For these two numbers the value passed in as s is not used.
                        case 8620:
                            return Truncate(GetString(215005050, 1) + " " + GetString(215005051, 1) + " " + GetString(215005052, 1) + " " + GetString(215005053, 1) + " " + GetString(215005054, 1), 36);
                        case 8840:
                            return Truncate(GetString(215000040, 1) + " " + GetString(215000041, 1) + " " + GetString(215000042, 1) + " " + GetString(215000043, 1) + " " + GetString(215000044, 1), 36);
                    }
                    break;
                // Form 240 has three groups of text rules: free texts cut to 80 characters,
                // personal numbers passed through FormatPnr, and dates turned into long dates.
                // Forms 180, 195, 115, 245, 120 and 210 use some of the same three rules with
                // their own SRU numbers.
                case 240:
                    switch (sruNo)
                    {
                        case 3800:
                        case 3840:
                        case 3850:
                        case 3852:
                        case 3862:
                        case 3864:
                        case 3915:
                        case 3930:
                            return Truncate(s, 80);
                        case 3851:
                        case 3932:
                        case 3935:
                        case 3938:
                        case 3941:
                            return FormatPnr(s);
                        case 3841:
                        case 3842:
                        case 3853:
                        case 3854:
                        case 3867:
                        case 3868:
                            return CoreCommonTypes.Date.FormatedDateToLongDate(s);
                    }
                    break;
                case 180:
                    switch (sruNo)
                    {
                        case 3600:
                        case 3640:
                        case 3650:
                        case 3652:
                        case 3662:
                        case 3664:
                        case 3665:
                        case 3666:
                            return Truncate(s, 80);
                        case 3651:
                            return FormatPnr(s);
                        case 3601:
                        case 3602:
                        case 3603:
                        case 3604:
                        case 3609:
                        case 3610:
                        case 3641:
                        case 3642:
                        case 3653:
                        case 3654:
                        case 3667:
                        case 3668:
                            return CoreCommonTypes.Date.FormatedDateToLongDate(s);
                    }
                    break;
                case 195:
                    switch (sruNo)
                    {
                        case 3640:
                        case 3650:
                        case 3652:
                        case 3662:
                        case 3664:
                        case 3700:
                        case 3713:
                            return Truncate(s, 80);
                        case 3651:
                            return FormatPnr(s);
                        case 3641:
                        case 3642:
                        case 3653:
                        case 3654:
                        case 3667:
                        case 3668:
                        case 3701:
                        case 3702:
                        case 3703:
                        case 3704:
                        case 3709:
                        case 3710:
                            return CoreCommonTypes.Date.FormatedDateToLongDate(s);
                    }
                    break;
                case 115:
                    switch (sruNo)
                    {
                        case 4100:
                            return Truncate(s, 80);
                        case 4101:
                        case 4104:
                            return CoreCommonTypes.Date.FormatedDateToLongDate(s);
                    }
                    break;
                case 245:
                    switch (sruNo)
                    {
                        case 4000:
                        case 4001:
                            return Truncate(s, 80);
                        case 4002:
                        case 4005:
                            return CoreCommonTypes.Date.FormatedDateToLongDate(s);
                    }
                    break;
                case 205:
                    switch (sruNo)
                    {
                        case 4530:
                        case 4560:
                        case 4564:
                        case 4565:
                        case 4566:
                            return FormatPnr(s);
                        case 4544:
                            return CoreCommonTypes.Date.FormatedDateToLongDate(s);
                    }
                    break;
                case 207:
                    switch (sruNo)
                    {
                        case 4530:
                            return FormatPnr(s);
                        case 4837:
                            return CoreCommonTypes.Date.FormatedDateToLongDate(s);
                    }
                    break;
                case 206:
                    switch (sruNo)
                    {
                        case 5030:
                        case 5031:
                            return FormatPnr(s);
                        case 5111:
                            return CoreCommonTypes.Date.FormatedDateToLongDate(s);
                    }
                    break;
                // Form 227 cuts its free texts to 36 characters instead of 80, the same as the 242
                // and 250 group below.
                case 227:
                    switch (sruNo)
                    {
                        case 5401:
                        case 5411:
                        case 5421:
                        case 5430:
                        case 5441:
                        case 5501:
                        case 5601:
                            return Truncate(s, 36);
                        case 5412:
                        case 5431:
                        case 5442:
                            return FormatPnr(s);
                    }
                    break;
                case 120:
                    switch (sruNo)
                    {
                        case 5702:
                        case 5712:
                        case 5722:
                        case 5732:
                        case 5742:
                        case 5752:
                            return FormatPnr(s);
                        case 5703:
                        case 5713:
                        case 5723:
                        case 5733:
                        case 5743:
                        case 5753:
                            return CoreCommonTypes.Date.FormatedDateToLongDate(s);
                    }
                    break;
                case 210:
                    switch (sruNo)
                    {
                        case 5801:
                        case 5851:
                            return FormatPnr(s);
                        case 5802:
                        case 5852:
                            return CoreCommonTypes.Date.FormatedDateToLongDate(s);
                    }
                    break;
                case 242:
                case 250:
                    // Forms 242 and 250 share one rule set here, just as they share one form name
                    // in GetFormName. Other pairs, such as 137 and 216, have no text rules here.
                    // Their texts are written unchanged unless one of the five rules at the top
                    // applies.
                    switch (sruNo)
                    {
                        case 8501:
                        case 8505:
                        case 8509:
                        case 8513:
                        case 8519:
                        case 8525:
                        case 8533:
                        case 8539:
                        case 8545:
                        case 8549:
                        case 8553:
                        case 8558:
                        case 8562:
                        case 8566:
                        case 8570:
                        case 8573:
                        case 8576:
                            return Truncate(s, 36);
                        case 8514:
                        case 8520:
                        case 8526:
                        case 8534:
                        case 8540:
                            return FormatPnr(s);
                    }
                    break;
                // Forms 186 and 222 share a single rule: SRU 8580 is a personal number.
                case 186:
                case 222:
                    switch (sruNo)
                    {
                        case 8580:
                            return FormatPnr(s);
                    }
                    break;
                case 187:
                case 188:
                case 220:
                    switch (sruNo)
                    {
                        // Forms 187, 188 and 220 have different names but share this rule: each of
                        // them cuts SRU 7020 to 80 characters.
                        case 7020:
                            return Truncate(s, 80);
                    }
                    break;
                case 126:
                    switch (sruNo)
                    {
                        // The SRU numbers step by three. Personal numbers run from 1127 to 1157,
                        // and dates run from 1129 to 1159, with 1112 as one more date. The numbers
                        // in between, for example 1128, have no rule and are returned unchanged.
                        case 1127:
                        case 1130:
                        case 1133:
                        case 1136:
                        case 1139:
                        case 1142:
                        case 1145:
                        case 1148:
                        case 1151:
                        case 1154:
                        case 1157:
                            return FormatPnr(s);
                        case 1112:
                        case 1129:
                        case 1132:
                        case 1135:
                        case 1138:
                        case 1141:
                        case 1144:
                        case 1147:
                        case 1150:
                        case 1153:
                        case 1156:
                        case 1159:
                            return CoreCommonTypes.Date.FormatedDateToLongDate(s);
                    }
                    break;
            }
            #endregion -visa
            
            // Any text without a rule is written exactly as stored and has no length limit.
            // WriteStr adds only the key, the SRU number and the spaces.
            return s;
        }
        /// <summary>
        /// Formats a numeric field for one SRU number. Shares get 4 decimals, some amounts get 2,
        /// and some are rounded up when small. Every other value is rounded to a whole number.
        /// </summary>
        string Format(long formNo, long sruNo, double v)//For numeric information which is not numeric but integers
        {
            #region -Heltal
            // Only a few combinations of form and SRU number get their own rule. Every other
            // value, on any form, takes the rounded whole-number path at the end.
            switch (formNo)
            {
                case 115:
                    switch (sruNo)
                    {
                        case 4118:
                            return Andel_4(v);
                    }
                    break;
                case 180:
                    switch (sruNo)
                    {
                        case 3618:
                        case 3626:
                        case 3646:
                        case 3656:
                            return Andel_4(v);
                    }
                    break;
                case 195:
                    switch (sruNo)
                    {
                        case 3646:
                        case 3656:
                        case 3718:
                        case 3729:
                            return Andel_4(v);
                    }
                    break;
                case 245:
                    switch (sruNo)
                    {
                        case 4019:
                            return Andel_4(v);
                    }
                    break;
                case 240:
                    switch (sruNo)
                    {
                        case 3846:
                        case 3856:
                        case 3934:
                        case 3937:
                        case 3940:
                        case 3943:
                            return Andel_4(v);
                    }
                    break;
                case 225:
                    switch (sruNo)
                    {
                        case 3150:
                        case 3130:
                        case 3120:
                        case 3110:
                        case 3100:
                        case 3140:
                        case 3190:
                        case 3200:
                        case 3210:
                        case 3180:
                        case 3160:
                        case 3170:
                            // For these fields a value from 0 up to, but not including, 0.5 is
                            // written as "1" instead of "0". Negative values and values of 0.5 or
                            // more are rounded normally.
                            return RoundUpSmall(v);
                    }
                    break;
                // Forms 206 and 227, and the pair 242 and 250, write some amounts with two
                // decimals through DecimalStr instead of rounding them. For example, 1234.5 keeps
                // its decimals there, where the default path would make it a whole number.
                case 206:
                    switch (sruNo)
                    {
                        case 5303:
                        case 5110:
                            return DecimalStr(v);
                    }
                    break;
                case 227:
                    switch (sruNo)
                    {
                        case 5440:
                        case 5410:
                        case 5420:
                        case 5400:
                        case 5500:
                        case 5602:
                        case 5600:
                        case 5603:
                            return DecimalStr(v);
                    }
                    break;
                case 242:
                case 250:
                    switch (sruNo)
                    {
                        case 8517:
                        case 8523:
                        case 8529:
                            return DecimalStr(v);
                    }
                    break;
                // Forms 189 and 223 share their share fields here, as they share a name. Forms 186
                // and 222 have no numeric rule, so their values always take the default path.
                case 189:
                case 223:
                    switch (sruNo)
                    {
                        case 8401:
                        case 8406:
                        case 8411:
                        case 8451:
                        case 8454:
                        case 8461:
                        case 8466:
                        case 8481:
                            return Andel_4(v);
                    }
                    break;
            }
            
            // The default case rounds with CTMath.Round. With that, 1234.56 is written as a whole
            // number, 1235 under ordinary rounding.
            return CoreCommonTypes.FormatString.DoubleToString(CoreCommonTypes.CTMath.Round(v));
            #endregion -Heltal
        }
        /// <summary>
        /// Returns "0" for zero and otherwise the whole-number rounded value.
        /// </summary>
        string FormatZeroField(double v)
        {
            #region -noll
            // Zero gives the literal "0" without calling DoubleToString. Every other value takes
            // the same path as the default case of Format(double).
            if (v == 0)
            {
                return "0";
            }
            else
            {
                return CoreCommonTypes.FormatString.DoubleToString(CoreCommonTypes.CTMath.Round(v));
            }
            #endregion -noll
        }
        /// <summary>
        /// Writes an amount with two decimals, using a decimal point. For example, 12.345 becomes
        /// "12.35" if CTMath rounds half up, and zero becomes "0.00".
        /// </summary>
        string DecimalStr(double d)
        {
            #region -Two
            // Rounding happens before the zero test. A value such as 0.004 therefore rounds to 0
            // and is written as "0.00" through the else branch.
            d = CTMath.RoundDecimals(2, d);

            if (d != 0)
            {
                // ComToDec turns the decimal comma from Double2String into the point used in the
                // file.
                return FormatString.ComToDec(FormatString.Double2String(d, 2));
            }
            else
            {
                return "0.00";
            }           
            #endregion -Two
        }
        /// <summary>
        /// A value from 0 up to, but not including, 0.5 gives "1", so that small positive amounts
        /// are not reported as zero. Note that an exact 0 also gives "1".
        /// </summary>
        string RoundUpSmall(double d)
        {
            #region -roundUpSmall
            if (d >= 0 && d < 0.5)
            {
                return "1";
            }
            else
            {
                // From 0.5 upward, and for every negative value, this is the same expression as
                // the default path of Format(double); only the range below 0.5 is treated
                // differently. For example, 0.2 gives "1", while 0.7 goes through CTMath.Round.
                return CoreCommonTypes.FormatString.DoubleToString(CoreCommonTypes.CTMath.Round(d));
            }
            #endregion -roundUpSmall
        }
        /// <summary>
        /// Writes a share with four decimals, taking the value through PosValue first. For example,
        /// 0.33333 becomes "0.3333", and zero becomes "0.0000".
        /// </summary>
        string Andel_4(double d)
        {
            #region -procent
            // As in DecimalStr, the zero test comes after the rounding. A share of 0.00004
            // therefore rounds to 0 and gives "0.0000". PosValue is applied before the rounding,
            // not after it.
            d = CTMath.RoundDecimals(4, CTMath.PosValue(d));

            if (d != 0)
            {
                return FormatString.ComToDec(FormatString.Double2String(d, 4));
            }
            else
            {
                return "0.0000";
            }
            #endregion -procent
        }
        /// <summary>
        /// Reads a field by its control number. For numeric fields it returns the value and sets
        /// text to "". For text fields it returns 0 and sets text. A multNo of 0 means the
        /// instance's current multNo. A missing form, page or field shows a message and returns 0.
        /// </summary>
        public double GetValueX(long controlNo, long aMultNo, ref String text)
        {
            // The three helpers split controlNo into its form, page and field parts. The form part
            // is then looked up with multNum as the instance.
            long formNo = CoreCommonTypes.CTMath.ControlNoToFormNo(controlNo);
            long pageNo = CoreCommonTypes.CTMath.ControlNoToPageNo(controlNo);
            long fieldNo = CoreCommonTypes.CTMath.ControlNoToFieldNo(controlNo);

            Int64 multNum = aMultNo;
            // A caller that passes 0 gets the instance that SetMultNo stored. Because of this,
            // these helpers cannot be asked for an instance numbered 0.
            if (multNum == 0)
            {
                multNum = multNo;
            }

            Form form = formModel.GetForm(formNo, multNum);

            if (form != null)
            {
                Page page = form.GetPage(pageNo);
                if (page != null)
                {
                    Field field = page.GetField(fieldNo);
                    if (field != null)
                    {
                        // IsNumericFld decides the branch, not what the field actually holds. A
                        // numeric field whose Value is null comes back as 0, with text set to "".
                        if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.IsNumericFld(controlNo, multNum, formModel))
                        {
                            // The text is cleared only when the field is numeric. A text field
                            // whose Value is null also comes back as 0.
                            text = "";
                            if (field.GetCurrent().Value != null)
                            {
                                return (double)field.GetCurrent().Value;
                            }
                        }
                        else
                        {
                            // A text field always returns 0 from here, whatever its Value holds.
                            if (field.GetCurrent().Text != null)
                            {
                                text = field.GetCurrent().Text;
                            }
                            else
                            {
                                text = "";
                            }
                        }
                    }
                    else
                    {
                        // In each of the three missing cases, text is left as the caller passed
                        // it, because it is assigned only when the field exists. ExceptionHandler
                        // passes variables that start as "", so there a missing field reads as
                        // empty.
                        QuickMessage.Show("GetField anropas med icke existerande fältnummer!" + MoreInfo(formNo, pageNo, fieldNo, multNum));
                    }
                }
                else
                {
                    QuickMessage.Show("GetField anropas med icke existerande sidanummer!");
                }
            }
            else
            {
                QuickMessage.Show("GetField anropas med icke existerande blankett!");
            }
            return 0;
        }

        /// <summary>
        /// Reads a text field and returns "" when it is missing, empty or numeric. In the missing
        /// and numeric cases a message is shown as well.
        /// </summary>
        string GetXValue(long controlNo, long aMultNo)
        {
            long formNo = CoreCommonTypes.CTMath.ControlNoToFormNo(controlNo);
            long pageNo = CoreCommonTypes.CTMath.ControlNoToPageNo(controlNo);
            long fieldNo = CoreCommonTypes.CTMath.ControlNoToFieldNo(controlNo);

            Int64 multNum = aMultNo;
            if (multNum == 0)
            {
                multNum = multNo;
            }

            Form form = formModel.GetForm(formNo, multNum);

            if (form != null)
            {
                Page page = form.GetPage(pageNo);
                if (page != null)
                {
                    Field field = page.GetField(fieldNo);
                    if (field != null)
                    {
                        // Only text fields are accepted. A text field whose Text is null falls
                        // through to the final return of "" without a message, the same result as
                        // a field that holds "".
                        if (!WinSkattMainClass.WinSkattMain.Instance.AnyForm.IsNumericFld(controlNo, multNum, formModel))
                        {
                            if (field.GetCurrent().Text != null)
                            {
                                return (string)field.GetCurrent().Text;
                            }
                        }
                        else
                        {
                            // This message and the three below are the only signs of a failed
                            // read. In each case the caller gets "", which it cannot tell apart
                            // from an empty field.
                            QuickMessage.Show("GetField anropas med numeriskt fältattribut!");
                        }
                    }
                    else
                    {
                        QuickMessage.Show("GetField anropas med icke existerande fältnummer!" + MoreInfo(formNo, pageNo, fieldNo, multNum));
                    }
                }
                else
                {
                    QuickMessage.Show("GetField anropas med icke existerande sidanummer!");
                }
            }
            else
            {
                QuickMessage.Show("GetField anropas med icke existerande blankett!");
            }
            return "";
        }

        /// <summary>
        /// Reads a numeric field. A missing or non-numeric field shows a message and returns 0, so
        /// a caller cannot tell it apart from a stored zero.
        /// </summary>
        double GetValue(long controlNo, long aMultNo)
        {
            long formNo = CoreCommonTypes.CTMath.ControlNoToFormNo(controlNo);
            long pageNo = CoreCommonTypes.CTMath.ControlNoToPageNo(controlNo);
            long fieldNo = CoreCommonTypes.CTMath.ControlNoToFieldNo(controlNo);

            Int64 multNum = aMultNo;
            if (multNum == 0)
            {
                multNum = multNo;
            }

            Form form = formModel.GetForm(formNo, multNum);

            if (form != null)
            {
                Page page = form.GetPage(pageNo);
                if (page != null)
                {
                    Field field = page.GetField(fieldNo);
                    if (field != null)
                    {
                        // This method is used for numbers only: CheckExportForm's control field,
                        // the numeric lookups of paired fields in ExceptionHandler, and the
                        // delagare amounts. A numeric field whose Value is null returns 0 without
                        // a message.
                        if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.IsNumericFld(controlNo, multNum, formModel))
                        {
                            if (field.GetCurrent().Value != null)
                            {
                                return (double)field.GetCurrent().Value;
                            }
                        }
                        else
                        {
                            // A text field gives this message and 0. A rule in ExceptionHandler
                            // that points GetValue at a text field therefore never suppresses
                            // anything.
                            QuickMessage.Show("GetField anropas med icke numeriskt fältattribut!");
                        }
                    }
                    else
                    {
                        QuickMessage.Show("GetField anropas med icke existerande fältnummer!" + MoreInfo(formNo, pageNo, fieldNo, multNum));
                    }
                }
                else
                {
                    QuickMessage.Show("GetField anropas med icke existerande sidanummer!");
                }
            }
            else
            {
                QuickMessage.Show("GetField anropas med icke existerande blankett!");
            }
            return 0;
        }
        /// <summary>
        /// Reads a field as text. Numbers are turned into text using the current culture, so
        /// decimals may use a comma.
        /// </summary>
        string GetString(long controlNo, long aMultNo)
        {
            long formNo = CoreCommonTypes.CTMath.ControlNoToFormNo(controlNo);
            long pageNo = CoreCommonTypes.CTMath.ControlNoToPageNo(controlNo);
            long fieldNo = CoreCommonTypes.CTMath.ControlNoToFieldNo(controlNo);

            Int64 multNum = aMultNo;
            if (multNum == 0)
            {
                multNum = multNo;
            }

            Form form = formModel.GetForm(formNo, multNum);

            if (form != null)
            {
                Page page = form.GetPage(pageNo);
                if (page != null)
                {
                    Field field = page.GetField(fieldNo);
                    if (field != null)
                    {
                        // Unlike GetXValue and GetValue, a type mismatch never raises a message
                        // here. Numeric fields are turned into text, and text fields are returned
                        // as they are.
                        if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.IsNumericFld(controlNo, multNum, formModel))
                        {
                            if (field.GetCurrent().Value != null)
                            {
                                // ExportDelagare compares this result with "". A numeric personal
                                // number field that has a stored Value therefore counts as filled
                                // even when that value is 0, because it comes back as "0".
                                return ((double)field.GetCurrent().Value).ToString();
                            }
                        }
                        else
                        {
                            if (field.GetCurrent().Text != null)
                            {
                                return field.GetCurrent().Text;
                            }
                        }         
                    }
                    else
                    {
                        QuickMessage.Show("GetField anropas med icke existerande fältnummer!" + MoreInfo(formNo, pageNo, fieldNo, multNum));
                    }
                }
                else
                {
                    QuickMessage.Show("GetField anropas med icke existerande sidanummer!");
                }
            }
            else
            {
                QuickMessage.Show("GetField anropas med icke existerande blankett!");
            }

            // A missing form, page or field comes back as "", and so does a field whose Value or
            // Text is null.
            return "";
        }
        /// <summary>
        /// Checks whether the field exists, without showing any message. CheckExportForm uses it
        /// before GetValue, to avoid the message for forms that have no control field.
        /// </summary>
        bool FieldExists(long controlNo, long aMultNo)
        {
            // This is the same lookup as in the reading helpers, including the rule that 0 means
            // the stored multNo. It only reports whether the field exists and never shows a
            // message.
            long formNo = CoreCommonTypes.CTMath.ControlNoToFormNo(controlNo);
            long pageNo = CoreCommonTypes.CTMath.ControlNoToPageNo(controlNo);
            long fieldNo = CoreCommonTypes.CTMath.ControlNoToFieldNo(controlNo);

            Int64 multNum = aMultNo;
            if (multNum == 0)
            {
                multNum = multNo;
            }

            Form form = formModel.GetForm(formNo, multNum);

            if (form != null)
            {
                Page page = form.GetPage(pageNo);
                if (page != null)
                {
                    Field field = page.GetField(fieldNo);
                    if (field != null)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        /// <summary>
        /// Returns true only when the field exists and its current state has ShowZero set.
        /// </summary>
        bool IsShowZero(long controlNo, long aMultNo)
        {
            long formNo = CoreCommonTypes.CTMath.ControlNoToFormNo(controlNo);
            long pageNo = CoreCommonTypes.CTMath.ControlNoToPageNo(controlNo);
            long fieldNo = CoreCommonTypes.CTMath.ControlNoToFieldNo(controlNo);

            Int64 multNum = aMultNo;
            if (multNum == 0)
            {
                multNum = multNo;
            }

            Form form = formModel.GetForm(formNo, multNum);

            if (form != null)
            {
                Page page = form.GetPage(pageNo);
                if (page != null)
                {
                    Field field = page.GetField(fieldNo);
                    if (field != null)
                    {
                        if (field.GetCurrent().ShowZero)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }
        /// <summary>
        /// Returns false for every input, so no field is filtered out by form and SRU number.
        /// </summary>
        bool FilterOut(Int64 formNo, Int64 sruNo)
        {
            return false;
        }
        /// <summary>
        /// A field counts as empty only when both the text is "" and the value is exactly 0. A text
        /// of only spaces still counts as filled.
        /// </summary>
        bool FilterOut(Double value, String text)
        {
            // Both conditions must hold. A value of 0.0001 with empty text is kept, and so is the
            // text "0" with the value 0.
            if (text == "" && value == 0)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Returns false for a field that must not be written. That covers SRU number 999, zero
        /// values with no text, and fields whose paired opposite field on the form is already
        /// filled in.
        /// </summary>
        bool ExceptionHandler(Int64 formNo, Int64 multNo, Int64 sruNo, double value, String text)
        {
            // These are created fresh on each call, so text read for one row never carries over
            // into the next. Each case reads at most one of them.
            String txt = "";
            String txt1 = "";

            // This check runs before the SRU 999 test and before every form rule. Anything it
            // returned true for would be dropped, whatever the rules below say.
            if (FilterOut(formNo, sruNo))
            {
                return false;
            }
            // SRU number 999 is never exported, whatever its value.
            if (sruNo != 999)
            {
                switch (formNo)
                {
                    // A rule for paired fields drops this field even when its own value is filled.
                    // For example, SRU 8686 holding 500 is not written when field 202000021 holds
                    // 300. In every case, the control numbers start with the form number of the
                    // enclosing case, so each lookup stays on the same form.
                    case 202:
                        switch (sruNo)
                        {
                            // In each pair, a field is left out when its opposite field has a
                            // non-zero value, so that only one of the two is reported. For
                            // example, 8686 is dropped when field 202000021 holds any value other
                            // than 0.
                            case 8686: if (GetValue(202000021, multNo) != 0) return false; break;
                            case 8786: if (GetValue(202000020, multNo) != 0) return false; break;
                            case 8695: if (GetValue(202000041, multNo) != 0) return false; break;
                            case 8795: if (GetValue(202000040, multNo) != 0) return false; break;
                            // For text fields the same rule applies, using the opposite text
                            // instead. A non-empty text there suppresses this field.
                            case 8040:
                                GetValueX(202000071, multNo, ref txt1);
                                if (txt1 != "") return false;
                                break;
                            case 8041: 
                                GetValueX(202000070, multNo, ref txt);
                                if (txt != "") return false;
                                break;
                            case 8044: 
                                GetValueX(202000081, multNo, ref txt1);
                                if (txt1 != "") return false;
                                break;
                            case 8045: 
                                GetValueX(202000080, multNo, ref txt);
                                if (txt != "") return false;
                                break;
                        }
                        break;
                    // Form 212 repeats the eight rules of form 202. It uses the same SRU numbers
                    // and the same field parts of the control numbers, but reads them from form
                    // 212.
                    case 212:
                        switch (sruNo)
                        {
                            case 8686: if (GetValue(212000021, multNo) != 0) return false; break;
                            case 8786: if (GetValue(212000020, multNo) != 0) return false; break;
                            case 8695: if (GetValue(212000041, multNo) != 0) return false; break;
                            case 8795: if (GetValue(212000040, multNo) != 0) return false; break;
                            case 8040: GetValueX(212000071, multNo, ref txt1); if (txt1 != "") return false; break;
                            case 8041: GetValueX(212000070, multNo, ref txt); if (txt != "") return false; break;
                            case 8044: GetValueX(212000081, multNo, ref txt1); if (txt1 != "") return false; break;
                            case 8045: GetValueX(212000080, multNo, ref txt); if (txt != "") return false; break;
                        }
                        break;
                    // Forms 137 and 216 share one set of rules, each reading its own fields, just
                    // as they share one form name. The text rules here use txt1 for all four SRU
                    // numbers, and each call starts it as "".
                    case 137:
                        switch (sruNo)
                        {
                            case 7650: if (GetValue(137000011, multNo) != 0) return false; break;
                            case 7750: if (GetValue(137000010, multNo) != 0) return false; break;
                            case 7670: if (GetValue(137000067, multNo) != 0) return false; break;
                            case 7770: if (GetValue(137000066, multNo) != 0) return false; break;
                            case 8040:
                                GetValueX(137000131, multNo, ref txt1);
                                if (txt1 != "") return false;
                                break;
                            case 8041:
                                GetValueX(137000130, multNo, ref txt1);
                                if (txt1 != "") return false;
                                break;
                            case 8044:
                                GetValueX(137000133, multNo, ref txt1);
                                if (txt1 != "") return false;
                                break;
                            case 8045:
                                GetValueX(137000132, multNo, ref txt1);
                                if (txt1 != "") return false;
                                break;
                        }
                        break;
                    case 216:
                        switch (sruNo)
                        {
                            case 7650: if (GetValue(216000011, multNo) != 0) return false; break;
                            case 7750: if (GetValue(216000010, multNo) != 0) return false; break;
                            case 7670: if (GetValue(216000067, multNo) != 0) return false; break;
                            case 7770: if (GetValue(216000066, multNo) != 0) return false; break;
                            case 8040:
                                GetValueX(216000131, multNo, ref txt1);
                                if (txt1 != "") return false;
                                break;
                            case 8041: GetValueX(216000130, multNo, ref txt1); 
                                if (txt1 != "") return false;
                                break;
                            case 8044: GetValueX(216000133, multNo, ref txt1); 
                                if (txt1 != "") return false;
                                break;
                            case 8045: 
                                GetValueX(216000132, multNo, ref txt1); 
                                if (txt1 != "") return false;
                                break;
                        }
                        break;
                    // Forms 136 and 183 have one numeric pair each and follow the same pattern,
                    // and forms 209 and 218 below do the same.
                    case 136:
                        switch (sruNo)
                        {
                            case 7450: if (GetValue(136005056, multNo) != 0) return false; break;
                            case 7550: if (GetValue(136005055, multNo) != 0) return false; break;
                        }
                        break;
                    case 183:
                        switch (sruNo)
                        {
                            case 7450: if (GetValue(183005056, multNo) != 0) return false; break;
                            case 7550: if (GetValue(183005055, multNo) != 0) return false; break;
                        }
                        break;
                    case 209:
                        switch (sruNo)
                        {
                            case 7650: if (GetValue(209000031, multNo) != 0) return false; break;
                            case 7750: if (GetValue(209000030, multNo) != 0) return false; break;
                        }
                        break;
                    case 218:
                        switch (sruNo)
                        {
                            case 7650: if (GetValue(218000031, multNo) != 0) return false; break;
                            case 7750: if (GetValue(218000030, multNo) != 0) return false; break;
                        }
                        break;
                    // Form 240 checks text fields, not numbers. SRU 3860 is dropped when text
                    // field 240000054 holds any text at all, even a single space.
                    case 240:
                        switch (sruNo)
                        {
                            case 3860: 
                                GetValueX(240000054, multNo, ref txt1);
                                if (txt1 != "")
                                {
                                    return false;
                                }
                                break;
                            case 3861: 
                                GetValueX(240000053, multNo, ref txt);
                                if (txt != "")
                                {
                                    return false;
                                }
                                break;
                        }
                        break;
                    case 180:
                        switch (sruNo)
                        {
                            case 3611: 
                                GetValueX(180000027, multNo, ref txt1);
                                if (txt1 != "") return false;
                                break;
                            case 3612: 
                                GetValueX(180000028, multNo, ref txt); 
                                if (txt != "") return false;
                                break;
                        }
                        break;
                    // Form 195 mixes both kinds: two pairs are checked as text through GetValueX,
                    // and two as numbers through GetValue. Forms 115 and 245 below have the same
                    // mix.
                    case 195:
                        switch (sruNo)
                        {
                            case 3711:
                                GetValueX(195000053, multNo, ref txt1);
                                if (txt1 != "") return false;
                                break;
                            case 3712: 
                                GetValueX(195000052, multNo, ref txt);
                                if (txt != "") return false;
                                break;
                            case 3732:
                                if (GetValue(195000068, multNo) != 0) return false;
                                break;
                            case 3733: 
                                if (GetValue(195000067, multNo) != 0) return false;
                                break;
                        }
                        break;
                    case 115:
                        switch (sruNo)
                        {
                            case 4102:
                                GetValueX(115000056, multNo, ref txt1);
                                if (txt1 != "")
                                {
                                    return false;
                                }
                                break;
                            case 4103: 
                                GetValueX(115000055, multNo, ref txt);
                                if (txt != "")
                                {
                                    return false;
                                }
                                break;
                            // The paired fields need not be neighbours. SRU 4123 checks field
                            // 115000063, while SRU 4124 checks field 115000022.
                            case 4123:
                                if (GetValue(115000063, multNo) != 0) return false;
                                break;
                            case 4124: 
                                if (GetValue(115000022, multNo) != 0) return false;
                                break;
                        }
                        break;
                    case 245:
                        switch (sruNo)
                        {
                            case 4003:
                                GetValueX(245000023, multNo, ref txt1);
                                if (txt1 != "")
                                {
                                    return false;
                                }
                                break;
                            case 4004: 
                                GetValueX(245000022, multNo, ref txt);
                                if (txt != "")
                                {
                                    return false;
                                }
                                break;
                            case 4024:
                                if (GetValue(245000048, multNo) != 0) return false;
                                break;
                            case 4025: 
                                if (GetValue(245000045, multNo) != 0) return false;
                                break;
                        }
                        break;
                    // Form 206 has two numeric pairs, and forms 196, 197 and 241 below follow the
                    // same numeric pattern. Forms 197 and 241 share all four rules, as they share
                    // a name.
                    case 206:
                        switch (sruNo)
                        {
                            case 5114:
                                if (GetValue(206000029, multNo) != 0) return false;
                                break;
                            case 5115: 
                                if (GetValue(206000028, multNo) != 0) return false;
                                break;
                            case 5208:
                                if (GetValue(206005024, multNo) != 0) return false;
                                break;
                            case 5209: 
                                if (GetValue(206005023, multNo) != 0) return false;
                                break;
                        }
                        break;
                    case 196:
                        switch (sruNo)
                        {
                            case 6534: if (GetValue(196005030, multNo) != 0) return false; break;
                            case 6633: if (GetValue(196005028, multNo) != 0) return false; break;
                        }
                        break;
                    case 197:
                        switch (sruNo)
                        {
                            case 7830:
                                if (GetValue(197000025, multNo) != 0) return false;
                                break;
                            case 7930:
                                if (GetValue(197000024, multNo) != 0) return false;
                                break;
                            case 7809:
                                if (GetValue(197000039, multNo) != 0) return false;
                                break;
                            case 7909: 
                                if (GetValue(197000038, multNo) != 0) return false;
                                break;
                        }
                        break;
                    case 241:
                        switch (sruNo)
                        {
                            case 7830:
                                if (GetValue(241000025, multNo) != 0) return false;
                                break;
                            case 7930:
                                if (GetValue(241000024, multNo) != 0) return false;
                                break;
                            case 7809:
                                if (GetValue(241000039, multNo) != 0) return false;
                                break;
                            case 7909:
                                if (GetValue(241000038, multNo) != 0) return false;
                                break;
                        }
                        break;
                    // Form 187 has one numeric pair and one text pair. Form 188 below has a single
                    // numeric pair.
                    case 187:
                        switch (sruNo)
                        {
                            case 7630: if (GetValue(187005076, multNo) != 0) return false; break;
                            case 7730: if (GetValue(187005075, multNo) != 0) return false; break;
                            case 8046: 
                                GetValueX(187000131, multNo, ref txt1);
                                if (txt1 != "")
                                {
                                    return false;
                                }
                                break;
                            case 8047: 
                                GetValueX(187000130, multNo, ref txt);
                                if (txt != "")
                                {
                                    return false;
                                }
                                break;
                        }
                        break;
                    case 188:
                        switch (sruNo)
                        {
                            case 7680: if (GetValue(188005031, multNo) != 0) return false; break;
                            case 7780: if (GetValue(188005030, multNo) != 0) return false; break;
                        }
                        break;
                    // Forms 220 and 235 each have two numeric pairs. On form 220, SRU 2236 checks
                    // field 220000028, which is not a neighbour of field 220000035, the field that
                    // SRU 2235 checks.
                    case 220:
                        switch (sruNo)
                        {
                            case 2204: if (GetValue(220000021, multNo) != 0) return false; break;
                            case 2205: if (GetValue(220000020, multNo) != 0) return false; break;
                            case 2235: if (GetValue(220000035, multNo) != 0) return false; break;
                            case 2236: if (GetValue(220000028, multNo) != 0) return false; break;
                        }
                        break;
                    case 235:
                        switch (sruNo)
                        {
                            case 2103:
                                if (GetValue(235000023, multNo) != 0) return false;
                                break;
                            case 2104: 
                                if (GetValue(235000015, multNo) != 0) return false;
                                break;
                            case 2118:
                                if (GetValue(235000033, multNo) != 0) return false;
                                break;
                            case 2119: 
                                if (GetValue(235000022, multNo) != 0) return false;
                                break;
                        }
                        break;
                }
            }
            else
            {
                // This point is reached only for SRU 999, which returns before FilterOut(value,
                // text) runs.
                return false;
            }

            // This filter runs after the pair rules, so a zero value with empty text is never
            // written even when its pair is empty.
            if (FilterOut(value, text))
            {
                return false;
            }
            else return true;
        }
        /// <summary>
        /// Writes every form that belongs to the main form, in a fixed order per main form. Each
        /// form type is walked through all its instances via GetFirstMultNo and GetNextMultNo,
        /// until multNo reaches 0. It returns false if no form header was written at all.
        /// </summary>
        public bool DoExport(bool isETjanst)
        {
            // The local multNo hides the field of the same name. Walking the instances here
            // therefore does not change the stored instance; only SetMultNo does that, inside
            // CheckExportForm and ExportForm.
            Int64 formNo;
            long multNo;

            // The main form number picks the set of attachments. A main form of 0, meaning no main
            // form was found, exports only the 205 and 207 forms. Any unknown number writes
            // nothing.
            switch ((int)mainForm)
            {
                case 102:

                    #region -INK2R
                    formNo = 205;
                    // The loop body runs only while multNo is not 0, so a form type whose first
                    // instance number is 0 is skipped. GetNextMultNo must return 0 after the last
                    // instance, or the loop does not end.
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        // A form instance is written only when CheckExportForm cleared
                        // noSRUValues.
                        if (!noSRUValues)
                        {
                            // These three calls always run together and in this order, so every
                            // block written here is opened and closed around the rows of one
                            // instance.
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        // The flag must go back to true after every instance. Otherwise one filled
                        // form would make every later, empty form get exported too.
                        noSRUValues = true;                        

                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 207;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;
                        
                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 187;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;
                        
                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 188;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;
                        
                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 242;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;
                        
                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 223;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;
                        
                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 235;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;
                        
                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 220;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;
                        
                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 240;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;
                        
                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 225;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;
                        
                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 180;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);                            
                            ExportFormEnd();
                        }
                        noSRUValues = true;
                        
                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 195;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;
                        
                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 115;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;
                        
                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 245;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;
                        
                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 206;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;
                        
                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 227;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;
                        
                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 120;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;
                        
                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 210;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;
                        
                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    // RSchema is cleared partway through this list, between form 210 and form 196.
                    RSchema = false;
                    formNo = 196;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;
                        
                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 222;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;
                        
                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    break;

                    #endregion -INK2R

                // Main form 135 exports forms 137, 136, 126, 197, 250, 186 and 189, in that order.
                case 135:

                    #region -INK2S
                    formNo = 137;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;
                        
                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    // BasUppgifter is cleared between the first and the second form of this list.
                    BasUppgifter = false;
                    formNo = 136;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;
                        
                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 126;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;
                        
                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 197;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;
                        
                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 250;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;
                        
                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 186;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;
                        
                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 189;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;
                        
                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    break;
                    #endregion -INK2S

                // This list is the main form 135 list with each form swapped for the other number
                // of its name pair in GetFormName: 216 for 137, 183 for 136, 241 for 197, 242 for
                // 250, 222 for 186 and 223 for 189. Form 126 appears in both lists.
                case 182:

                    #region -INK2
                    formNo = 216;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;
                        
                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    BasUppgifter = false;
                    formNo = 183;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;
                        
                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 126;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;
                        
                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 241;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;
                        
                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 242;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;
                        
                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 222;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;
                        
                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 223;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;
                        
                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    break;
                    #endregion -INK2

                // Main form 190 exports forms 203, 204, 202, 191, 197, 250, 186 and 189, in that
                // order.
                case 190:

                    #region -INK2FU filer
                    formNo = 203;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;
                        
                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 204;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;
                        
                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 202;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;
                        
                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 191;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;
                        
                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    RSchema = false;
                    formNo = 197;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;
                        
                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 250;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;                        

                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 186;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;                        

                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 189;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;                        

                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    break;

                    #endregion -INK2FU filer

                // This list is the main form 190 list with each form swapped for its name pair:
                // 213 for 203, 215 for 204, 212 for 202, 194 for 191, 241 for 197, 242 for 250,
                // 222 for 186 and 223 for 189.
                case 214:

                    #region INK3SU
                    formNo = 213;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;                        

                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 215;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;                        

                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 212;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;                        

                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 194;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;                        

                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    RSchema = false;
                    formNo = 241;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;                        

                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 242;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;                        

                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 222;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;                        

                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 223;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;                        

                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    break;

                    #endregion

                // Main form 140 exports forms 209, 141, 197 and 186 through layout files, and then
                // the 145 delagare forms through ExportDelagare.
                case 140:

                    #region INK3R (ny)
                    formNo = 209;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;                        
                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 141;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;                        
                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 197;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;                        
                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 186;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;                        
                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 145;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        // The 4DU forms are not written through the layout file. ExportDelagare
                        // writes one #BLANKETT block per filled delagare row.
                        CheckExportForm(formNo, multNo, true);
                        if (!noSRUValues)
                        {
                            // DoExport does not call ExportFormHeader or ExportFormEnd here,
                            // because ExportDelagare writes both for each row. If no row has a
                            // personal number, nothing is written for this instance, even though
                            // noSRUValues was cleared.
                            ExportDelagare(multNo);
                        }
                        noSRUValues = true;                        
                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    break;

                    #endregion -INK3R (ny)

                // Main form 217 follows the main form 140 list with each form swapped for its name
                // pair: 218 for 209, 219 for 141, 241 for 197, 222 for 186 and 221 for 145.
                case 217:
                    #region -INK4S
                    formNo = 218;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;                        

                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 219;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;                        

                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 241;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;                        

                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 222;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;                        

                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 221;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo, true);
                        if (!noSRUValues)
                        {
                            // ExportDelagare chooses form 145 or form 221 by beskPeriod alone, not
                            // by the form this loop walks. Here the instance numbers come from
                            // form 221, while the rows are read from form 145 unless the period is
                            // "P4".
                            ExportDelagare(multNo);
                        }
                        noSRUValues = true;                        

                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    break;

                    #endregion -INK4S

                // When no main form was found, only these two forms are walked. This list matches
                // the first two loops of main form 102.
                case 0:

                    #region NE,module

                    formNo = 205;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;                        

                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
                    formNo = 207;
                    multNo = formModel.GetFirstMultNo(formNo);
                    while (multNo != 0)
                    {
                        CheckExportForm(formNo, multNo);
                        if (!noSRUValues)
                        {
                            ExportFormHeader(formNo, multNo);
                            ExportForm(formNo, multNo);
                            ExportFormEnd();
                        }
                        noSRUValues = true;                        

                        multNo = formModel.GetNextMultNo(formNo, multNo);
                    }
    
                    break;

                    #endregion -NE,module

                // Any other main form writes nothing, so isFormHeaderExported stays false and the
                // result is false, unless an earlier call on this instance already wrote a header.
                default:
                    break;
            }

            // No #BLANKETT was written, so the file would hold no forms. ExportFileEnd also leaves
            // out #FIL_SLUT in that case.
            if (!isFormHeaderExported)
            {
                sucess = false;
            }
            
            // The result says only whether any block was written. A failed layout load, or a form
            // that was skipped, does not make it false.
            return sucess;
        }

        /// <summary>
        /// Builds a fresh SieImport for each form, so no sruArray or dataList from a previous form
        /// is carried over. The return value is whatever CreateImportArray reports for the named
        /// layout file under the application path.
        /// </summary>
        public bool CreateExportArray(string fileName)
        {
            sieImport = new SieImport();
            // The result comes straight from CreateImportArray. When it is false, ExportForm and
            // CheckExportForm skip building the data list.
            return WinSkattMainClass.WinSkattMain.Instance.CreateImportArray(sieImport, fileName, ApplicationRoot.ApplicationPath);
        }
        /// <summary>
        /// Runs the check for each row built by CreateDataList. This only changes noSRUValues and
        /// writes nothing.
        /// </summary>
        public void CheckExportFormX()
        {
            // A null dataList leaves noSRUValues untouched, so the instance keeps the true that
            // DoExport set and is not exported.
            if (sieImport.dataList != null)
            {
                for (int i = 0; i < sieImport.dataList.Count; i++)
                {
                    // Each element is expected to be a DataSRU. The as-cast gives null for
                    // anything else, and reading its fields then throws.
                    DataSRU data = sieImport.dataList[i] as DataSRU;

                    double value;
                    // The round flag is set to false before every call in the shown code, so the
                    // raw value is used.
                    if (round)
                    {
                        value = CTMath.Round(data.value);
                    }
                    else
                    {
                        value = data.value;
                    }

                    // ControlNoToSruNo maps the stored control number back to the SRU number that
                    // ExceptionHandler and Format switch on.
                    CheckExportFormX(sieImport.ControlNoToSruNo(data.controlNo), data.multNo, value, data.text);
                }
            }
        }

        /// <summary>
        /// Writes each row built by CreateDataList, in the order of the layout file.
        /// </summary>
        public void ExportFormX()
        {
            // This walks the list the same way as CheckExportFormX, with the same rounding choice
            // and the same ExceptionHandler test, but writes each passing row instead of only
            // marking the form as filled.
            if (sieImport.dataList != null)
            {
                for (int i = 0; i < sieImport.dataList.Count; i++)
                {
                    DataSRU data = sieImport.dataList[i] as DataSRU;

                    double value;
                    if (round)
                    {
                        value = CTMath.Round(data.value);
                    }
                    else
                    {
                        value = data.value;
                    }

                    ExportFormX(sieImport.ControlNoToSruNo(data.controlNo), data.multNo, value, data.text);
                }
            }
        }
        /// <summary>
        /// Turns each "SRUKOD" line of the layout into a control number plus the current field
        /// value, and collects them in a new dataList. Lines marked "SIEONLY" and lines without "="
        /// are skipped. It returns true only if at least one line mapped to a non-zero control
        /// number.
        /// </summary>
        public bool CreateDataList()
        {
            bool created = false;

            // When no layout lines are loaded, the result is false and no new dataList is created.
            if (sieImport.sruArray != null)
            {
                // A new list is made on each call, so rows from an earlier call on the same
                // SieImport are dropped.
                sieImport.dataList = new ArrayList();

                if (sieImport.dataList != null)
                {
                    double value;
                    string text = "";
                    long l;

                    long sruFldCnt = sieImport.sruArray.Count;
                    for (l = 0; l < sruFldCnt; l++)
                    {
                        string tempSru = sieImport.sruArray[(int)l].ToString();

                        // A line must contain both "=" and "SRUKOD". A line that also contains
                        // "SIEONLY" anywhere is skipped.
                        if (tempSru.Contains("=") && tempSru.Contains("SRUKOD") && !tempSru.Contains("SIEONLY"))
                        {
                            // The SRU number is read from the text between the first "D" and the
                            // first "=". This assumes that the first "D" in the line is the last
                            // letter of "SRUKOD". If an earlier "D" appears in the line,
                            // long.Parse gets the wrong text and throws.
                            tempSru = tempSru.Substring(tempSru.IndexOf("D") + 1, tempSru.IndexOf("=") - (tempSru.IndexOf("D") + 1));
                            // For example, a line whose text between the D of SRUKOD and the first
                            // "=" is " 7650 " gives "7650" after Trim, and long.Parse turns that
                            // into 7650 for the lookup below.
                            tempSru = tempSru.Trim();
                            // A zero control number means the SRU code has no field in the model,
                            // so the line is dropped. A negative control number is read through
                            // its absolute value and then stored as positive, so the sign only
                            // matters at lookup time.
                            long controlNo = sieImport.SruNoToConrolNo(long.Parse(tempSru));
                            if (controlNo != 0)
                            {                                
                                // The field is read with the multNo set by SetMultNo. That means
                                // SetMultNo must run before CreateDataList, as ExportForm and
                                // CheckExportForm both do.
                                value = GetValue(CTMath.AbsValue(controlNo), ref text);
                                if (controlNo < 0)
                                {
                                    controlNo *= -1;
                                }
                                // Rows are stored through CreateControlNoSRU with the control
                                // number as text. The row methods later turn it back into an SRU
                                // number with ControlNoToSruNo.
                                sieImport.CreateControlNoSRU(controlNo.ToString(), value, text);
                                // This is set for every mapped line, even one whose value is 0 and
                                // whose text is empty. A layout that maps any field therefore
                                // gives true, whatever the fields hold.
                                created = true;
                            }
                        }
                    }
                }
            }
            return created;
        }
        /// <summary>
        /// Reads a field through GetValueX using the multNo stored on the instance, not one passed
        /// by the caller.
        /// </summary>
        private double GetValue(long controlNo, ref string text)
        {
            return GetValueX(controlNo, multNo, ref text);
        }

        private void ExportDelagarePart(long sruNo, string s)
        {
            // Empty text is not written. The text goes out without any Format rule, so the caller
            // has to format it first, as ExportDelagare does for the dates and the personal
            // number.
            if (s.Length > 0)
            {
                WriteStr(upgStr, sruNo, s);
            }
        }

        /// <summary>
        /// A value of exactly 0 is not written. A non-zero value goes out through the long/double
        /// WriteStr overload, which formats it without the per-field Format rules.
        /// </summary>
        private void ExportDelagarePart(long sruNo, double d)
        {
            if (d != 0)
            {
                WriteStr(upgStr, sruNo, d);
            }
        }

        /// <summary>
        /// Writes one form block for each delagare row that has a personal number. Rows are 10
        /// control numbers apart, starting at field 40 on page 0. The loop covers 23 rows (i runs
        /// from 1 to 23), and the last row starts at 40 + 22 * 10 = 260.
        /// </summary>
        private void ExportDelagare(long multNo)
        {
            // This counts the rows: i starts at 1, and the loop stops when it reaches 24.
            int i = 1;
            // This is the first field of the first row on form 145. Each row moves it on by 10.
            long controlNo = 145000040;

            // For period "P4" the rows and dates are read from form 221 instead of form 145. The
            // header is still written with form number 145, so both come out under the same form
            // name.
            if (beskPeriod == "P4")
            {
                controlNo = 221000040;
            }

            while (i < 24)
            {                
                // A row is written only when its first field reads as non-empty. The other six
                // fields of an empty row are never read.
                if (GetString(controlNo, multNo) != "")
                {
                    ExportFormHeader(145, multNo);
                    
                    if (beskPeriod == "P4")
                    {
                        // The two dates come from fields 6 and 7 of the same form and instance as
                        // the rows. They are repeated in every row's block.
                        ExportDelagarePart(7011, CoreCommonTypes.Date.FormatedDateToLongDate(GetString(221000006, multNo)));
                        ExportDelagarePart(7012, CoreCommonTypes.Date.FormatedDateToLongDate(GetString(221000007, multNo)));
                    }
                    else
                    {
                        ExportDelagarePart(7011, CoreCommonTypes.Date.FormatedDateToLongDate(GetString(145000006, multNo)));
                        ExportDelagarePart(7012, CoreCommonTypes.Date.FormatedDateToLongDate(GetString(145000007, multNo)));
                    }
                    
                    // The six fields after the personal number in each row map to SRU 8101 to 8105
                    // and 7050. Numbers that are zero and texts that are empty are left out.
                    ExportDelagarePart(8100, FormatPnr(GetString(controlNo, multNo)));
                    // For example, for i = 3 the row starts at 145000060. The five amounts then
                    // come from 145000061 to 145000065, and the text from 145000066.
                    ExportDelagarePart(8101, GetValue(controlNo + 1, multNo));
                    ExportDelagarePart(8102, GetValue(controlNo + 2, multNo));
                    ExportDelagarePart(8103, GetValue(controlNo + 3, multNo));
                    ExportDelagarePart(8104, GetValue(controlNo + 4, multNo));
                    ExportDelagarePart(8105, GetValue(controlNo + 5, multNo));
                    ExportDelagarePart(7050, GetString(controlNo + 6, multNo));
                    // Each filled row gets its own header and end. An instance with three filled
                    // rows therefore produces three blocks, all under form 145's name and with the
                    // same identity from basInfo.
                    ExportFormEnd();                        
                }
                // The loop moves on to the next row whatever the current row held, so empty rows
                // in the middle do not stop it.
                controlNo += 10;
                i++;
            }
        }

        /// <summary>
        /// Sets the default instance that field reads use when they are given a multNo of 0.
        /// </summary>
        void SetMultNo(long aMultNo)
        {
            // ExportForm and CheckExportForm call this; DoExport does not. After an instance is
            // done, the stored value stays that instance's number until the next call.
            multNo = aMultNo;
        }

        void SetDoRound(bool aRound)
        {
            // The flag keeps this value until the next call, and both row loops read it,
            // CheckExportFormX as well as ExportFormX.
            round = aRound;
        }
    }
}
