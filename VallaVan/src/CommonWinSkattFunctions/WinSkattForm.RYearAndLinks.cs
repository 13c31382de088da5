/*
 * Copies values from source forms 412 and 409 into target forms, and holds helpers for
 * organisation-number checks, negative-field checks, links between form rows and fiscal-year
 * fields. A type string picks the target. "BSNY" writes 915 controls and anything else writes 905.
 * For the SS methods, "SSNY" writes 925 and anything else writes 920. A selector field in the
 * target holds text such as "4313-2": the part before the dash picks the source form and the part
 * after it picks the row. All methods read and write the shared form model through
 * GetField/SetField/GetXField, and the year helpers also read
 * WinSkattMain.Instance.AppData.RakenAr. The year helpers use a 17-character "yyyymmdd-yyyymmdd"
 * span. They treat the control two below each date control as a marker that gets "X" or null.
 */
using System;
using System.Linq;
using CoreMainForm;
using CoreFileSerializer;
using System.Windows.Forms;
using CoreUtilities;
using CoreSharedResources;
using CoreSharedResources.Dialogs;
using CorePrintEngine;
using CoreMain;
using ActiproSoftware.Windows.Controls.Ribbon;
using CoreWarningManager;
using ActiproSoftware.Windows.Controls.Navigation;
using System.Windows.Controls;
using System.Windows.Threading;
using CoreCommonTypes;
using CoreEventManager;


namespace CommonWinSkattFunctions
{    
    public partial class WinSkattForm : MainForm
    {

        /// <summary>
        /// Fills the BS target from form 412 when the selector code is "4620", or from one row of
        /// form 409 when it is "4313". Any other code writes nothing except, on BSNY, the name and
        /// person number.
        /// </summary>
        public void GetBSValuesFromForms(string type)
        {
            if (type == "BSNY")
            {
                // Only the BSNY branch copies name and person number from BasInfo. The else branch
                // leaves its fields untouched.
                SetField(915000013, WinSkattMainClass.WinSkattMain.Instance.BasInfo.Name);
                SetField(915000014, WinSkattMainClass.WinSkattMain.Instance.BasInfo.PersonNo);

                // ------------ 4620
                string[] codeAndMultNo = GetXField(915010003, 1).Split('-');
                // The default of 1 covers selector text with no dash. long.TryParse sets its out
                // value to 0 on failure, so the reset below is needed to keep row 1 when the row
                // part is not a number.
                long coreTableRowNo = 1;
                // Example: "4313-2" splits to ["4313", "2"], so row 2 is used. "4620" splits to
                // ["4620"], so the parse is skipped and the row stays 1.
                if (codeAndMultNo.Length > 1 && !long.TryParse(codeAndMultNo[1], out coreTableRowNo))
                {
                    // Text after "-" that is not a number gives row 1.
                    coreTableRowNo = 1;
                }

                // The 4620 block ignores coreTableRowNo and always reads row 1 of form 412. The
                // code part is trimmed, so " 4620 " also matches.
                if (FormExist(412) && codeAndMultNo[0].Trim() == "4620")
                {
                    SetField(915000001, GetField(412005036, 1)); // avskrivning
                    // The zero written to 915000020 here is replaced at the end of this block by
                    // 412005039. 915000012 keeps the zero.
                    SetField(915000020, 0);
                    SetField(915000012, 0);
                    // Dashes are removed from the text before StringToDouble, so a value such as
                    // "1-234" is passed on as "1234".
                    SetField(915000021, GetXField(412000016, 1).Replace("-", "").StringToDouble()); // K07, ränteinkomst
                    SetField(915000020, GetField(412005039, 1)); // K10, ränteinkomst
                }

                // fix for multiple 
                if (FormExist(409, coreTableRowNo) && codeAndMultNo[0].Trim() == "4313")
                {
                    // This block runs only when the code part is "4313" and form 409 has the
                    // parsed row, and every value comes from that row. The code part can equal
                    // only one of "4620" and "4313", so at most one of the two blocks writes.
                    SetField(915000021, GetXField(409000022, coreTableRowNo).Replace("-", "").StringToDouble()); // K07, ränteinkomst
                    SetField(915000001, GetField(409000030, coreTableRowNo)); // lön och pension
                    SetField(915000002, GetField(409000034, coreTableRowNo)); // andel i handelsbolag
                    SetField(915000003, GetField(409000033, coreTableRowNo)); // fastighet
                    SetField(915000020, GetField(409000032, coreTableRowNo)); // externa räntor
                    SetField(915000040, GetField(409000057, coreTableRowNo)); // förvaltningskostnader och andra avdrag
                    SetField(915000041, GetField(409000058, coreTableRowNo)); // förvaltningskostnader och andra avdrag
                    SetField(915000042, GetField(409000059, coreTableRowNo)); // förvaltningskostnader och andra avdrag
                    SetField(915000049, GetField(409000052, coreTableRowNo)); // förvaltningskostnader och andra avdrag
                    SetField(915000043, GetField(409000050, coreTableRowNo)); // förvaltningskostnader och andra avdrag
                    SetField(915000044, GetField(409000051, coreTableRowNo)); // förvaltningskostnader och andra avdrag
                    SetField(915000047, GetField(409000055, coreTableRowNo)); // förvaltningskostnader och andra avdrag
                    SetField(915000045, GetField(409000053, coreTableRowNo)); // förvaltningskostnader och andra avdrag
                    SetField(915000046, GetField(409000054, coreTableRowNo)); // förvaltningskostnader och andra avdrag
                    SetField(915000048, GetField(409000056, coreTableRowNo)); // förvaltningskostnader och andra avdrag
                    // This is the last write, so 915000015 ends up holding 409000035 from the
                    // chosen row.
                    SetField(915000015, GetField(409000035, coreTableRowNo)); // beskattning i utlandet , Visa inte i 4313 längre
                }

            }
            else
            {
                // ------------ 4620
                string[] codeAndMultNo = GetXField(905010003, 1).Split('-');
                // Every type other than "BSNY", null included, arrives here. The logic is the same
                // with selector 905010003 and 905 targets.
                long coreTableRowNo = 1;
                if (codeAndMultNo.Length > 1 && !long.TryParse(codeAndMultNo[1], out coreTableRowNo))
                {
                    coreTableRowNo = 1;
                }

                // As in the BSNY branch, only row 1 of form 412 is read.
                if (FormExist(412) && codeAndMultNo[0].Trim() == "4620")
                {
                    SetField(905000001, GetField(412005036, 1)); // avskrivning
                    SetField(905000020, 0);
                    SetField(905000012, 0);
                    // As in the BSNY branch, dashes are stripped before conversion.
                    SetField(905000021, GetXField(412000016, 1).Replace("-", "").StringToDouble()); // K07, ränteinkomst
                    SetField(905000020, GetField(412005039, 1)); // K10, ränteinkomst
                }

                // fix for multiple 
                if (FormExist(409, coreTableRowNo) && codeAndMultNo[0].Trim() == "4313")
                {
                    // The 409-to-905 mapping matches the 409-to-915 mapping above, control for
                    // control, so a change to one mapping needs the same change in the other.
                    SetField(905000021, GetXField(409000022, coreTableRowNo).Replace("-", "").StringToDouble()); // K07, ränteinkomst
                    SetField(905000001, GetField(409000030, coreTableRowNo)); // lön och pension
                    SetField(905000002, GetField(409000034, coreTableRowNo)); // andel i handelsbolag
                    SetField(905000003, GetField(409000033, coreTableRowNo)); // fastighet
                    SetField(905000020, GetField(409000032, coreTableRowNo)); // externa räntor
                    SetField(905000040, GetField(409000057, coreTableRowNo)); // förvaltningskostnader och andra avdrag
                    SetField(905000041, GetField(409000058, coreTableRowNo)); // förvaltningskostnader och andra avdrag
                    SetField(905000042, GetField(409000059, coreTableRowNo)); // förvaltningskostnader och andra avdrag
                    SetField(905000049, GetField(409000052, coreTableRowNo)); // förvaltningskostnader och andra avdrag
                    SetField(905000043, GetField(409000050, coreTableRowNo)); // förvaltningskostnader och andra avdrag
                    SetField(905000044, GetField(409000051, coreTableRowNo)); // förvaltningskostnader och andra avdrag
                    SetField(905000047, GetField(409000055, coreTableRowNo)); // förvaltningskostnader och andra avdrag
                    SetField(905000045, GetField(409000053, coreTableRowNo)); // förvaltningskostnader och andra avdrag
                    SetField(905000046, GetField(409000054, coreTableRowNo)); // förvaltningskostnader och andra avdrag
                    SetField(905000048, GetField(409000056, coreTableRowNo)); // förvaltningskostnader och andra avdrag
                    SetField(905000015, GetField(409000035, coreTableRowNo)); // beskattning i utlandet 
                }
            }
        }

        /// <summary>
        /// Copies depreciation and interest from row 1 of form 412 into the SS target when its
        /// selector code is "4620". Other codes leave the target unchanged.
        /// </summary>
        public void GetValuesFrom4620toSS(string type)
        {
            if (type == "SSNY")
            {

                // Only the code part of the selector is used and no row number is parsed. Text
                // without a dash is taken whole as the code.
                string[] codeAndMultNo4620 = GetXField(925010003, 1).Split('-');
                if (FormExist(412) && codeAndMultNo4620[0].Trim() == "4620")
                {
                    // Eight target fields are zeroed first. 001 and 020 are then overwritten from
                    // form 412, and the other six stay at zero.
                    SetField(925000001, 0);
                    SetField(925000020, 0);
                    SetField(925000006, 0);
                    SetField(925000005, 0);
                    SetField(925000007, 0);
                    SetField(925000004, 0);
                    SetField(925000002, 0);
                    SetField(925000003, 0);

                    SetField(925000001, GetField(412005036, 1)); // avskrivning
                    SetField(925000020, GetField(412005039, 1)); // K10, ränteinkomst
                    // 925000015 is set to zero only in the 4620 case.
                    SetField(925000015, 0); // Sakraknad tidsfaktor
                }
            }
            else
            {
                // Any type other than "SSNY" uses selector 920010003 and writes the 920 controls
                // with the same steps.
                string[] codeAndMultNo4620 = GetXField(920010003, 1).Split('-');
                if (FormExist(412) && codeAndMultNo4620[0].Trim() == "4620")
                {
                    SetField(920000001, 0);
                    SetField(920000020, 0);
                    SetField(920000006, 0);
                    SetField(920000005, 0);
                    SetField(920000007, 0);
                    SetField(920000004, 0);
                    SetField(920000002, 0);
                    SetField(920000003, 0);

                    SetField(920000001, GetField(412005036, 1)); // avskrivning
                    SetField(920000020, GetField(412005039, 1)); // K10, ränteinkomst
                    SetField(920000015, 0); // Sakraknad tidsfaktor
                }
            }
        }

        /// <summary>
        /// Copies one row of form 409 into the SS target when the selector code is "4313". The row
        /// number comes from the selector as in GetBSValuesFromForms.
        /// </summary>
        public void GetValuesFrom4313toSS(string type)
        {

            if (type == "SSNY")
            {
                string[] codeAndMultNo = GetXField(925010003, 1).Split('-');
                long coreTableRowNo = 1;
                // A non-numeric row part leaves TryParse's out value at 0, so it is put back to 1.
                // A selector with no dash also gives row 1.
                if (codeAndMultNo.Length > 1 && !long.TryParse(codeAndMultNo[1], out coreTableRowNo))
                {
                    coreTableRowNo = 1;
                }

                if (FormExist(409, coreTableRowNo) && codeAndMultNo[0].Trim() == "4313")
                {
                    // Source controls and their target suffixes are the same as in the 4313 block
                    // of GetBSValuesFromForms, with only the prefix changed to 925.
                    SetField(925000021, GetXField(409000022, coreTableRowNo).Replace("-", "").StringToDouble()); // K07, ränteinkomst
                    SetField(925000001, GetField(409000030, coreTableRowNo)); // lön och pension
                    SetField(925000002, GetField(409000034, coreTableRowNo)); // andel i handelsbolag
                    SetField(925000003, GetField(409000033, coreTableRowNo)); // fastighet
                    SetField(925000020, GetField(409000032, coreTableRowNo)); // externa räntor
                    SetField(925000040, GetField(409000057, coreTableRowNo)); // förvaltningskostnader och andra avdrag
                    SetField(925000041, GetField(409000058, coreTableRowNo)); // förvaltningskostnader och andra avdrag
                    SetField(925000042, GetField(409000059, coreTableRowNo)); // förvaltningskostnader och andra avdrag
                    SetField(925000049, GetField(409000052, coreTableRowNo)); // förvaltningskostnader och andra avdrag
                    SetField(925000043, GetField(409000050, coreTableRowNo)); // förvaltningskostnader och andra avdrag
                    SetField(925000044, GetField(409000051, coreTableRowNo)); // förvaltningskostnader och andra avdrag
                    SetField(925000047, GetField(409000055, coreTableRowNo)); // förvaltningskostnader och andra avdrag
                    SetField(925000045, GetField(409000053, coreTableRowNo)); // förvaltningskostnader och andra avdrag
                    SetField(925000046, GetField(409000054, coreTableRowNo)); // förvaltningskostnader och andra avdrag
                    SetField(925000048, GetField(409000056, coreTableRowNo)); // förvaltningskostnader och andra avdrag
                    SetField(925000015, GetField(409000035, coreTableRowNo)); // beskattning i utlandet , Visa inte i 4313 längre
                }
            }
            else
            {
                // The non-SSNY branch repeats the same parsing and mapping with selector 920010003
                // and 920 targets.
                string[] codeAndMultNo = GetXField(920010003, 1).Split('-');
                long coreTableRowNo = 1;
                if (codeAndMultNo.Length > 1 && !long.TryParse(codeAndMultNo[1], out coreTableRowNo))
                {
                    coreTableRowNo = 1;
                }

                if (FormExist(409, coreTableRowNo) && codeAndMultNo[0].Trim() == "4313")
                {
                    SetField(920000021, GetXField(409000022, coreTableRowNo).Replace("-", "").StringToDouble()); // K07, ränteinkomst
                    SetField(920000001, GetField(409000030, coreTableRowNo)); // lön och pension
                    SetField(920000002, GetField(409000034, coreTableRowNo)); // andel i handelsbolag
                    SetField(920000003, GetField(409000033, coreTableRowNo)); // fastighet
                    SetField(920000020, GetField(409000032, coreTableRowNo)); // externa räntor
                    SetField(920000040, GetField(409000057, coreTableRowNo)); // förvaltningskostnader och andra avdrag
                    SetField(920000041, GetField(409000058, coreTableRowNo)); // förvaltningskostnader och andra avdrag
                    SetField(920000042, GetField(409000059, coreTableRowNo)); // förvaltningskostnader och andra avdrag
                    SetField(920000049, GetField(409000052, coreTableRowNo)); // förvaltningskostnader och andra avdrag
                    SetField(920000043, GetField(409000050, coreTableRowNo)); // förvaltningskostnader och andra avdrag
                    SetField(920000044, GetField(409000051, coreTableRowNo)); // förvaltningskostnader och andra avdrag
                    SetField(920000047, GetField(409000055, coreTableRowNo)); // förvaltningskostnader och andra avdrag
                    SetField(920000045, GetField(409000053, coreTableRowNo)); // förvaltningskostnader och andra avdrag
                    SetField(920000046, GetField(409000054, coreTableRowNo)); // förvaltningskostnader och andra avdrag
                    SetField(920000048, GetField(409000056, coreTableRowNo)); // förvaltningskostnader och andra avdrag
                    SetField(920000015, GetField(409000035, coreTableRowNo)); // beskattning i utlandet 
                }
            }
        }

        /// <summary>
        /// Returns true when pnr is longer than three characters, its first character is "5" and
        /// its third character is neither "0" nor "1". A null pnr throws on pnr.Length.
        /// </summary>
        public static bool IsBolag(string pnr)
        {
            // Example: "5561234567" has first "5" and third "6", so it returns true. "5501234567"
            // has third "0", so it returns false. "556" is too short and returns false.
            if (pnr.Length > 3 && pnr.Substring(0, 1) == "5" && pnr.Substring(2, 1) != "0" && pnr.Substring(2, 1) != "1")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Is current fld < 0?
        /// </summary>
        public bool NegativeField(long ControlNo, long multNo = 0)
        {
            // A multNo of 0 stands for the current row as returned by GetMultNo.
            if (multNo == 0) multNo = GetMultNo();

            if (IsNumericFld(ControlNo, multNo))
            {
                if (GetField(ControlNo, multNo) < 0)
                {
                    return true;
                }
            }
            else
            {
                // A non-numeric control shows an error message and returns false. Callers
                // therefore get the same result as for a non-negative value.
                QuickMessage.Show("NegativeField anropas med icke numerisk värde.", QuickMessage.Image.Error);
                return false;
            }
            return false;

        }

        /// <summary>
        /// Returns # of links between two forms.
        /// </summary>
        public long NofLinkes(long FatherFormNo, long ChildFormNo)
        {

            // Counts every (father row, child row) pair for which FormModel.IsLinkedTo is true,
            // walking rows with GetFirstMultNoInForm/GetNextMultNoInForm until 0 is returned.
            long ChilMultNoCur = GetFirstMultNoInForm(ChildFormNo);
            long FatherMultNoCur = GetFirstMultNoInForm(FatherFormNo);
            long Size = 0;
            // If either form has no rows, the loops find no pair and the count is 0.
            while (FatherMultNoCur != 0)
            {
                while (ChilMultNoCur != 0)
                {
                    if (FormModel.IsLinkedTo(ChildFormNo, ChilMultNoCur, FatherFormNo, FatherMultNoCur))
                    {
                        Size += 1;
                    }
                    ChilMultNoCur = GetNextMultNoInForm(ChildFormNo, ChilMultNoCur);
                }
                FatherMultNoCur = GetNextMultNoInForm(FatherFormNo, FatherMultNoCur);
                // The child cursor is reset after each father row so that every child row is
                // tested against the next father row.
                ChilMultNoCur = GetFirstMultNoInForm(ChildFormNo);
            }

            // Example: the father has 2 rows and the child has 3 rows, all linked to the first
            // father row. That gives 3 + 0 = 3.
            return Size;
        }

        /// <summary>
        /// Return true/false is children is linked to father
        /// </summary>
        public bool IsLinked(long FatherFormNo, long ChildFormNo)
        {
            // Uses the same row walk as NofLinkes but stops at the first linked pair.
            long ChilMultNoCur = GetFirstMultNoInForm(ChildFormNo);
            long FatherMultNoCur = GetFirstMultNoInForm(FatherFormNo);
            // When either form has no rows, the method returns false without calling IsLinkedTo.
            if (ChilMultNoCur == 0 || FatherMultNoCur == 0)
            {
                return false;
            }

            while (FatherMultNoCur != 0)
            {
                while (ChilMultNoCur != 0)
                {
                    if (FormModel.IsLinkedTo(ChildFormNo, ChilMultNoCur, FatherFormNo, FatherMultNoCur))
                    {
                        return true;
                    }
                    ChilMultNoCur = GetNextMultNoInForm(ChildFormNo, ChilMultNoCur);
                }
                FatherMultNoCur = GetNextMultNoInForm(FatherFormNo, FatherMultNoCur);
                ChilMultNoCur = GetFirstMultNoInForm(ChildFormNo);
            }

            return false;
        }

        /// <summary>
        /// Check if expression that return true if closed year, i.e, fiscal your doesn't match the calendar year.
        /// </summary>
        public bool IsBrokenRYearOnBls()
        {
            bool returnValue = false;
            string rYear = "";
            string kalenderAr = "2013";
            long curBolagMultNo;
            string yearCurBolag;
            // The main form number picks which control holds the year span. For any other main
            // form, rYear stays "" and only form 595 is checked.
            switch (GetMainForm())
            {
                case 135:
                    rYear = GetXField(135000007); // 002RYear
                    break;
                case 182:
                    rYear = GetXField(182000007); // 002RYear
                    break;
                case 190:
                    rYear = GetXField(190000010); // 002RYear
                    break;
                case 214:
                    rYear = GetXField(214000010); // 002RYear
                    break;
            }

            // The fourth character of an 8-character value is compared with the fourth character
            // of "2013", which is 3. Example: "20120701" gives 2 < 3, so the result is true.
            // "20130101" gives 3 < 3, so it is false.
            if (rYear.Length == 8 && rYear.Substring(3, 1).StringToDouble() < kalenderAr.Substring(3, 1).StringToDouble())
            {
                returnValue = true;
            }
            else
            {
                // What's in BLS bolag?
                curBolagMultNo = GetFirstMultNoInForm(595);
                // Form 595 is consulted only when the main form's own year did not already give
                // true, and only if its first row exists.
                if (FormExist(595, curBolagMultNo))
                {
                    // The same 8-character test is applied to 595000007.
                    yearCurBolag = GetXField(595000007);
                    if (yearCurBolag.Length == 8 && yearCurBolag.Substring(3, 1).StringToDouble() < kalenderAr.Substring(3, 1).StringToDouble())
                    {
                        returnValue = true;
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// When any field from firstControlNo to lastControlNo has content, the two dates are
        /// joined as "from-to" and handed to Date.GetAccountYearLength. Otherwise the result is 1.
        /// </summary>
        public double RYearLengthExact(long firstControlNo, long lastControlNo, long multNo = 0)
        {
            if (multNo == 0) multNo = GetMultNo();
            string fromDate;
            string toDate;
            if (IsAnythingInFields(multNo, firstControlNo, lastControlNo))
            {
                fromDate = GetXField(firstControlNo, multNo);
                toDate = GetXField(lastControlNo, multNo);
                // Example: "20130101" and "20131231" are passed as "20130101-20131231".
                return Date.GetAccountYearLength(fromDate + "-" + toDate);
            }
            else
            {
                // With every field empty, 1 is returned without any date being read.
                return 1;
            }
        }

        /// <summary>
        /// Writes underlag × percent / 100 into resultControlNo unless the user has changed that
        /// field.
        /// </summary>
        public void SetAndel(long resultControlNo, long underlagControlNo, long percentControlNo, long multNo)
        {
            // If the field was set earlier, we don't overwrite it in order to keep the sticky-memo
            if (!IsUserChangedField(resultControlNo, multNo))
            {
                // Example: underlag 200000 and percent 25 give 200000 * 25 / 100 = 50000.
                SetField(resultControlNo, GetField(underlagControlNo, multNo) * GetField(percentControlNo, multNo) / 100, multNo);
                // The flag is cleared after the write, so later calls keep recomputing the result
                // until the user edits it.
                SetUserChangedField(resultControlNo, multNo, false);
            }

        }

        /// <summary>
        /// Sets controlno1 and controlno2 to the start and end of the raken år and marks whether it is a kalender år.
        /// </summary>
        public void SetRYearFromBasUppg(long controlNo1, long controlNo2, long multNo)
        {
            long curFormNo = ControlNoToFormNo(controlNo1);
            string rakenAr = WinSkattMainClass.WinSkattMain.Instance.AppData.RakenAr;
            // RakenAr must be exactly 17 characters: dates at positions 0–7 and 9–16 with one
            // separator between them. Any other length, or an invalid date, writes nothing.
            if (rakenAr.Length == 17)
            {
                string from = "";
                string to = "";
                from = rakenAr.Substring(0, 8);
                to = rakenAr.Substring(9, 8);
                if (Date.ValidateDate(from) && Date.ValidateDate(to))
                {
                    SetField(controlNo1, from, multNo);
                    SetField(controlNo2, to, multNo);
                    // Only 0101–1231 with "2013" in both dates counts as a calendar year. Example:
                    // "20130101-20131231" puts "X" on controlNo1 - 2. "20120701-20130630" puts "X"
                    // on controlNo2 - 2.
                    if (from.Substring(4, 4) == "0101" && to.Substring(4, 4) == "1231" && from.Contains("2013") && to.Contains("2013"))
                    {
                        // Each marker is written only if GetIsFieldValid accepts the control two
                        // below the date field. A form without these markers still gets its dates.
                        if (GetIsFieldValid(controlNo1 - 2, multNo))
                        {
                            SetField(controlNo1 - 2, "X", multNo);
                        }
                        if (GetIsFieldValid(controlNo2 - 2, multNo))
                        {
                            SetField(controlNo2 - 2, null, multNo);
                        }
                    }
                    else
                    {
                        // For a non-calendar year the markers are swapped: the first is cleared
                        // and the second is set to "X".
                        if (GetIsFieldValid(controlNo1 - 2, multNo))
                        {
                            SetField(controlNo1 - 2, null, multNo);
                        }
                        if (GetIsFieldValid(controlNo2 - 2, multNo))
                        {
                            SetField(controlNo2 - 2, "X", multNo);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// A non-empty RakenAr is delegated to SetRYearFromBasUppg, which may still write nothing
        /// if the span is not 17 characters or not valid.
        /// </summary>
        public void SetRYearFromBasUppgOrFullYear(long controlNo1, long controlNo2, long multNo)
        {
            if (WinSkattMainClass.WinSkattMain.Instance.AppData.RakenAr.Length > 0)
            {
                SetRYearFromBasUppg(controlNo1, controlNo2, multNo);
            }
            else
            {
                // With no RakenAr, the full 2013 year is written to the two date fields and no
                // marker is set.
                string returnValue = "20130101-20131231";
                SetField(controlNo1, returnValue.Substring(0, 8), multNo);
                SetField(controlNo2, returnValue.Substring(9, 8), multNo);
            }
        }

        /// <summary>
        /// Creates a bool if (checks) the raken year is a kalender year
        /// </summary>
        /// <param name="rakenYear">The raken year the check should be done on. Not requierd it will read BasUppgifters else</param>
        public bool IsKalendarYear(string rakenYear = "")
        {
            // A non-empty rakenYear argument replaces AppData.RakenAr. An empty or omitted
            // argument checks the stored span.
            string rakenAr = WinSkattMainClass.WinSkattMain.Instance.AppData.RakenAr;
            if (rakenYear.Length != 0)
            {
                rakenAr = rakenYear;
            }
            if (rakenAr.Length == 17)
            {
                string from = "";
                string to = "";
                from = rakenAr.Substring(0, 8);
                to = rakenAr.Substring(9, 8);
                if (Date.ValidateDate(from) && Date.ValidateDate(to))
                {
                    // Example: "20130101-20131231" is true. "20140101-20141231" is false because
                    // neither date contains "2013". A span that is not 17 characters, or has an
                    // invalid date, is false.
                    if (from.Substring(4, 4) == "0101" && to.Substring(4, 4) == "1231" && from.Contains("2013") && to.Contains("2013"))
                    {
                        return true;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Sets the two markers from the dates already in controlNo1 and controlNo2 rather than
        /// from AppData.
        /// </summary>
        public void SetIfKalenderAr(long controlNo1, long controlNo2, long multNo)
        {
            long curFormNo = ControlNoToFormNo(controlNo1);
            // Dashes are removed from each date before joining. Example: "2013-01-01" and
            // "2013-12-31" become "20130101-20131231", 17 characters.
            string rakenAr = GetXField(controlNo1, multNo).Replace("-", "") + "-" + GetXField(controlNo2, multNo).Replace("-", "");
            if (rakenAr.Length == 17)
            {
                // rakenAr is never empty here, so IsKalendarYear tests it and not AppData.RakenAr.
                if (IsKalendarYear(rakenAr))
                {
                    SetField(controlNo1 - 2, "X", multNo);
                    SetField(controlNo2 - 2, null, multNo);
                }
                else
                {
                    SetField(controlNo1 - 2, null, multNo);
                    SetField(controlNo2 - 2, "X", multNo);
                }

            }
            else
            {
                // Any span that is not 17 characters, such as two empty fields giving "-", falls
                // back to the calendar-year markers.
                SetField(controlNo1 - 2, "X", multNo);
                SetField(controlNo2 - 2, null, multNo);
            }
        }
    }
}
