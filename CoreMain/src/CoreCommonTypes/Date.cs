using System;
using System.Globalization;

namespace CoreCommonTypes
{
    /// <summary>
    /// Date texts of the forms. A date is written either as eight digits, "20130101", or with
    /// hyphens, "2013-01-01"; an accounting year is two dates joined by a hyphen,
    /// "20130101-20131231".
    /// </summary>
    public static partial class Date
    {
        private const string DigitsFormat = "yyyyMMdd";

        /// <summary>
        /// Eight digits become "yyyy-MM-dd": "20130315" gives "2013-03-15". Any other text, such as
        /// a date that already has its hyphens or an empty text, is returned as it is.
        /// </summary>
        public static string DateWithHyphen(string date)
        {
            if (date == null)
            {
                return "";
            }
            string s = date.Trim();
            if (s.Length == 8 && IsDigits(s))
            {
                return s.Substring(0, 4) + "-" + s.Substring(4, 2) + "-" + s.Substring(6, 2);
            }
            return date;
        }

        /// <summary>
        /// The SRU form of a date, eight digits: "2013-03-15" gives "20130315" and "130315" gives
        /// "20130315". Any other text is returned with its hyphens and spaces removed.
        /// </summary>
        public static string FormatedDateToLongDate(string date)
        {
            if (date == null)
            {
                return "";
            }
            string s = date.Replace("-", "").Replace(" ", "");
            if (s.Length == 6 && IsDigits(s))
            {
                return "20" + s;
            }
            return s;
        }

        /// <summary>
        /// True for a real calendar date written as "yyyyMMdd" or "yyyy-MM-dd"; "20130230", an
        /// empty text and any other form give false.
        /// </summary>
        public static bool IsValidDate(string date)
        {
            if (date == null)
            {
                return false;
            }
            string s = date.Trim();
            if (s.Length == 10 && s[4] == '-' && s[7] == '-')
            {
                s = s.Remove(7, 1).Remove(4, 1);
            }
            return ValidateDate(s);
        }

        /// <summary>
        /// True for a real calendar date written as exactly eight digits, "yyyyMMdd".
        /// </summary>
        public static bool ValidateDate(string date)
        {
            DateTime parsed;
            return TryParseDigits(date, out parsed);
        }

        /// <summary>
        /// The year of a date as four characters: "20140315" gives "2014". A text shorter than four
        /// characters gives "".
        /// </summary>
        public static string ConvertDateToYear(string date)
        {
            if (date == null || date.Trim().Length < 4)
            {
                return "";
            }
            return date.Trim().Substring(0, 4);
        }

        /// <summary>
        /// The date "yyyyMMdd" moved the given number of days, in the same form: "20131231" plus 1
        /// gives "20140101". A text that is not such a date is returned as it is.
        /// </summary>
        public static string AddXNoOfDays(string date, int days)
        {
            DateTime parsed;
            if (!TryParseDigits(date, out parsed))
            {
                return date;
            }
            return parsed.AddDays(days).ToString(DigitsFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The accounting year after the given one: it starts the day after the old end and ends
        /// one year after the old end. "20130701-20140630" gives "20140701-20150630". A text that
        /// is not two dates joined by a hyphen is returned as it is.
        /// </summary>
        public static string GetNextRakenAr(string rakenAr)
        {
            DateTime from;
            DateTime to;
            if (!TryParseRange(rakenAr, out from, out to))
            {
                return rakenAr;
            }
            return to.AddDays(1).ToString(DigitsFormat, CultureInfo.InvariantCulture) + "-" +
                to.AddYears(1).ToString(DigitsFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The length of an accounting year "yyyyMMdd-yyyyMMdd" in years, counted in whole
        /// calendar months: "20130101-20130630" gives 0.5 and "20130701-20140630" gives 1. A text
        /// that is not such a range gives 1, so amounts multiplied by it stay as they are.
        /// </summary>
        public static double GetAccountYearLength(string rakenAr)
        {
            DateTime from;
            DateTime to;
            if (!TryParseRange(rakenAr, out from, out to))
            {
                return 1;
            }
            return MonthCount(from, to) / 12.0;
        }

        /// <summary>
        /// The length of an accounting year "yyyyMMdd-yyyyMMdd" counted in days, as a share of a
        /// year of 365 days (inMonths false) or in months of a twelfth of that year (inMonths
        /// true): "20130101-20131231" gives 1, or 12 in months; "20130101-20130701" gives 0.5.
        /// A text that is not such a range gives 1.
        /// </summary>
        public static double GetExactAccountYearLength(string rakenAr, bool inMonths)
        {
            DateTime from;
            DateTime to;
            if (!TryParseRange(rakenAr, out from, out to))
            {
                return 1;
            }
            double years = ((to - from).Days + 1) / 365.0;
            return inMonths ? years * 12 : years;
        }

        /// <summary>
        /// Checks a period of months written "YYMM-YYMM". Returns false when the text is not of
        /// that form or a month is not 01 to 12; okDate is then left as it is. For a readable
        /// period, okDate tells whether the end month is not before the start month.
        /// </summary>
        public static bool ValidateMonthDatesShort(string period, ref bool okDate)
        {
            if (period == null)
            {
                return false;
            }
            string s = period.Trim();
            if (s.Length != 9 || s[4] != '-')
            {
                return false;
            }
            string start = s.Substring(0, 4);
            string end = s.Substring(5, 4);
            if (!IsDigits(start) || !IsDigits(end) || !IsMonth(start.Substring(2)) || !IsMonth(end.Substring(2)))
            {
                return false;
            }
            okDate = string.CompareOrdinal(end, start) >= 0;
            return true;
        }

        private static bool IsMonth(string month)
        {
            int m = int.Parse(month, CultureInfo.InvariantCulture);
            return m >= 1 && m <= 12;
        }

        private static int MonthCount(DateTime from, DateTime to)
        {
            return (to.Year - from.Year) * 12 + to.Month - from.Month + 1;
        }

        private static bool TryParseRange(string rakenAr, out DateTime from, out DateTime to)
        {
            from = DateTime.MinValue;
            to = DateTime.MinValue;
            if (rakenAr == null)
            {
                return false;
            }
            string[] parts = rakenAr.Trim().Split('-');
            return parts.Length == 2 && TryParseDigits(parts[0], out from) && TryParseDigits(parts[1], out to) && to >= from;
        }

        private static bool TryParseDigits(string date, out DateTime parsed)
        {
            parsed = DateTime.MinValue;
            if (date == null)
            {
                return false;
            }
            string s = date.Trim();
            return s.Length == 8 && IsDigits(s) &&
                DateTime.TryParseExact(s, DigitsFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out parsed);
        }

        private static bool IsDigits(string text)
        {
            foreach (char c in text)
            {
                if (c < '0' || c > '9')
                {
                    return false;
                }
            }
            return true;
        }
    }
}
