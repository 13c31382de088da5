using System;
using System.Globalization;
using System.Text;

namespace CoreCommonTypes
{
    /// <summary>
    /// Conversions between the texts of the form fields and numbers. Amounts are shown with a
    /// space between each group of three digits ("1 234 567") and read back with or without those
    /// spaces. Empty or unreadable text counts as 0.
    /// </summary>
    public static class FormatString
    {
        /// <summary>
        /// Reads an amount. Spaces (also non-breaking ones) are ignored, a comma or a point is the
        /// decimal sign, and "−" counts as a minus: "1 234,5" gives 1234.5. Empty or unreadable
        /// text gives 0.
        /// </summary>
        public static double StringToDouble(this string text)
        {
            double value;
            if (TryParse(text, out value))
            {
                return value;
            }
            return 0;
        }

        /// <summary>
        /// Reads a whole number by the same rules as StringToDouble; decimals are cut off, so
        /// "12,7" gives 12. Empty or unreadable text gives 0.
        /// </summary>
        public static long StringToLong(string text)
        {
            string normalized = Normalize(text);
            long value;
            if (long.TryParse(normalized, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }
            double d;
            if (TryParse(text, out d) && d > long.MinValue && d < long.MaxValue)
            {
                return (long)Math.Truncate(d);
            }
            return 0;
        }

        /// <summary>
        /// The number as plain digits with no group spaces, as the current culture writes it but
        /// always with "-" as the minus sign: 20140101 gives "20140101".
        /// </summary>
        public static string DoubleToString(double value)
        {
            return value.ToString(NumberFormat());
        }

        public static string LongToString(long value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A stored flag: any value other than 0 is true.
        /// </summary>
        public static bool DoubleToBool(this double value)
        {
            return value != 0;
        }

        /// <summary>
        /// Puts a space between each group of three digits of the whole part, keeping the sign and
        /// the decimals as they are: "-1234567,5" gives "-1 234 567,5". Spaces already in the
        /// text are dropped first, and an empty text stays empty.
        /// </summary>
        public static string ThousandSeparator(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return "";
            }
            string s = RemoveSpaces(text);
            int start = 0;
            while (start < s.Length && !char.IsDigit(s[start]))
            {
                start++;
            }
            int end = start;
            while (end < s.Length && char.IsDigit(s[end]))
            {
                end++;
            }
            string digits = s.Substring(start, end - start);
            StringBuilder grouped = new StringBuilder();
            for (int i = 0; i < digits.Length; i++)
            {
                if (i > 0 && (digits.Length - i) % 3 == 0)
                {
                    grouped.Append(' ');
                }
                grouped.Append(digits[i]);
            }
            return s.Substring(0, start) + grouped.ToString() + s.Substring(end);
        }

        /// <summary>
        /// Gives the number text exactly the given count of decimals: extra decimals are cut off
        /// (not rounded) and missing ones are filled with zeros. "1 234,567" with 2 gives
        /// "1 234,56", with 0 gives "1 234", and "10" with 2 gives "10,00" under a culture that
        /// writes a decimal comma. An empty text stays empty.
        /// </summary>
        public static string SetNoOfDecimals(string text, int decimals)
        {
            if (string.IsNullOrEmpty(text))
            {
                return "";
            }
            int sep = text.LastIndexOfAny(new char[] { ',', '.' });
            string whole = sep < 0 ? text : text.Substring(0, sep);
            string fraction = sep < 0 ? "" : text.Substring(sep + 1);
            if (decimals <= 0)
            {
                return whole;
            }
            string separator = sep < 0 ? NumberFormat().NumberDecimalSeparator : text.Substring(sep, 1);
            if (fraction.Length > decimals)
            {
                fraction = fraction.Substring(0, decimals);
            }
            return whole + separator + fraction.PadRight(decimals, '0');
        }

        /// <summary>
        /// The number with a fixed count of decimals and a decimal comma, no group spaces:
        /// 1234.5 with 2 gives "1234,50".
        /// </summary>
        public static string Double2String(double value, int decimals)
        {
            return value.ToString("F" + decimals, CultureInfo.InvariantCulture).Replace('.', ',');
        }

        /// <summary>
        /// Turns a decimal comma into a decimal point: "1234,50" gives "1234.50".
        /// </summary>
        public static string ComToDec(string text)
        {
            return text == null ? null : text.Replace(',', '.');
        }

        /// <summary>
        /// The digits of a personal or organisation number without its dash or spaces, the way an
        /// SRU file writes it after the century: "560101-1234" gives "5601011234".
        /// </summary>
        public static string GetPersonNumberRawData(string text)
        {
            if (text == null)
            {
                return "";
            }
            return RemoveSpaces(text).Replace("-", "").Replace("+", "");
        }

        /// <summary>
        /// Writes ten digits as a personal number, YYMMDD-NNNN: "5601011234" gives
        /// "560101-1234". Any other text is returned as it is.
        /// </summary>
        public static string FormatPersonNumber(string text)
        {
            if (text == null)
            {
                return "";
            }
            string raw = RemoveSpaces(text);
            if (raw.Length == 10 && IsDigits(raw))
            {
                return raw.Substring(0, 6) + "-" + raw.Substring(6);
            }
            return text;
        }

        /// <summary>
        /// Drops the characters that XML 1.0 does not allow in a document, such as control
        /// characters other than tab, line feed and carriage return.
        /// </summary>
        public static string SanitizeXmlString(string xml)
        {
            if (xml == null)
            {
                return null;
            }
            StringBuilder buffer = new StringBuilder(xml.Length);
            for (int i = 0; i < xml.Length; i++)
            {
                char c = xml[i];
                if (char.IsHighSurrogate(c) && i + 1 < xml.Length && char.IsLowSurrogate(xml[i + 1]))
                {
                    buffer.Append(c);
                    buffer.Append(xml[i + 1]);
                    i++;
                }
                else if (c == 0x9 || c == 0xA || c == 0xD || (c >= 0x20 && c <= 0xD7FF) || (c >= 0xE000 && c <= 0xFFFD))
                {
                    buffer.Append(c);
                }
            }
            return buffer.ToString();
        }

        private static bool TryParse(string text, out double value)
        {
            string normalized = Normalize(text);
            value = 0;
            if (normalized.Length == 0)
            {
                return false;
            }
            return double.TryParse(normalized, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent,
                CultureInfo.InvariantCulture, out value);
        }

        private static string Normalize(string text)
        {
            if (text == null)
            {
                return "";
            }
            return RemoveSpaces(text).Replace('\u2212', '-').Replace(',', '.');
        }

        private static string RemoveSpaces(string text)
        {
            StringBuilder buffer = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                if (!char.IsWhiteSpace(c))
                {
                    buffer.Append(c);
                }
            }
            return buffer.ToString();
        }

        private static bool IsDigits(string text)
        {
            foreach (char c in text)
            {
                if (!char.IsDigit(c))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The current culture's number format with "-" as the minus sign, so that negative
        /// amounts read back and compare the same under every culture.
        /// </summary>
        private static NumberFormatInfo NumberFormat()
        {
            NumberFormatInfo format = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
            format.NegativeSign = "-";
            return format;
        }
    }
}
