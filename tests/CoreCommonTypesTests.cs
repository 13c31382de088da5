/*
 * Checks the shared rounding, number-parsing, number-formatting and date helpers under a Swedish
 * culture. The constructor switches the current culture to sv-SE and Dispose puts the saved
 * culture back. Each test therefore sees comma decimals and space grouping on any machine, and
 * later tests are not left with the changed culture. Each theory row feeds one input through one
 * helper and compares the result with the expected number or text.
 */
using System;
using System.Globalization;
using CoreCommonTypes;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The number, text and date rules that the tax forms rest on.
    /// </summary>
    public class CoreCommonTypesTests : IDisposable
    {
        /// <summary>
        /// Captured as the instance is built, before the constructor body runs, so it holds the
        /// culture in force before sv-SE is set.
        /// </summary>
        private readonly CultureInfo previousCulture = CultureInfo.CurrentCulture;

        public CoreCommonTypesTests()
        {
            // The program runs under Swedish settings.
            CultureInfo.CurrentCulture = new CultureInfo("sv-SE");
        }

        public void Dispose()
        {
            // xUnit creates and disposes a fresh instance for each test, so this undoes the
            // constructor's change after every test.
            CultureInfo.CurrentCulture = previousCulture;
        }

        /// <summary>
        /// A step of 10 takes -57 to -60, not -50: the result is the multiple of the step at or
        /// below the value, toward negative infinity rather than toward zero.
        /// </summary>
        [Theory]
        [InlineData(10, -57, -60)]
        public void RoundDownGoesToTheStepBelow(long step, double value, double expected)
        {
            Assert.Equal(expected, CTMath.RoundDown(step, value));
        }

        /// <summary>
        /// The mirror case: -57 goes to -50, the next multiple of 10 above the value.
        /// </summary>
        [Theory]
        [InlineData(10, -57, -50)]
        public void RoundUpGoesToTheStepAbove(long step, double value, double expected)
        {
            Assert.Equal(expected, CTMath.RoundUp(step, value));
        }

        /// <summary>
        /// -6000.5 becomes -6001, so a half is pushed away from zero on the negative side too;
        /// banker's rounding would give -6000.
        /// </summary>
        [Theory]
        [InlineData(-6000.5, -6001)]
        public void RoundTakesHalvesAwayFromZero(double value, double expected)
        {
            Assert.Equal(expected, CTMath.Round(value));
        }

        /// <summary>
        /// 4.35 * 0.25 is about 1.0875; cutting at two decimals drops the trailing 75 instead of
        /// rounding, giving 1.08 rather than 1.09.
        /// </summary>
        [Theory]
        [InlineData(4.35 * 0.25, 1.08)]
        public void RoundDecimalsDownCutsTheDecimals(double value, double expected)
        {
            Assert.Equal(expected, CTMath.RoundDecimalsDown(2, value));
        }

        /// <summary>
        /// The first row uses a no-break space as thousand separator and a comma as decimal mark,
        /// as sv-SE prints them; null and non-numeric text give 0 instead of an exception.
        /// </summary>
        [Theory]
        [InlineData("1\u00a0234,5", 1234.5)]
        [InlineData(null, 0)]
        [InlineData("abc", 0)]
        public void StringToDoubleReadsAmountsAndGivesZeroForBadText(string text, double expected)
        {
            Assert.Equal(expected, FormatString.StringToDouble(text));
        }

        /// <summary>
        /// The space in "2 013" is ignored, "12,7" gives 12 by dropping the fraction, and a letter
        /// inside the digits gives 0.
        /// </summary>
        [Theory]
        [InlineData("2 013", 2013)]
        [InlineData("12,7", 12)]
        [InlineData("20x3", 0)]
        public void StringToLongReadsWholeNumbers(string text, long expected)
        {
            Assert.Equal(expected, FormatString.StringToLong(text));
        }

        /// <summary>
        /// The minus sign stays in front of the grouped digits, the decimals are kept as they are,
        /// and empty input stays empty.
        /// </summary>
        [Theory]
        [InlineData("-1234,5", "-1 234,5")]
        [InlineData("", "")]
        public void ThousandSeparatorGroupsDigitsWithSpaces(string text, string expected)
        {
            Assert.Equal(expected, FormatString.ThousandSeparator(text));
        }

        /// <summary>
        /// Surplus decimals are cut, not rounded ("99,99" with 0 gives "99"), too few are padded
        /// with zeros, and grouping already in the input survives.
        /// </summary>
        [Theory]
        [InlineData("1 234,567", 2, "1 234,56")]
        [InlineData("10", 2, "10,00")]
        [InlineData("99,99", 0, "99")]
        [InlineData("", 2, "")]
        public void SetNoOfDecimalsCutsOrFills(string text, int decimals, string expected)
        {
            Assert.Equal(expected, FormatString.SetNoOfDecimals(text, decimals));
        }

        /// <summary>
        /// Both the compact and the hyphenated form convert each way; 20130230 is reformatted
        /// although no 30 February exists, and only IsValidDate reports it.
        /// </summary>
        [Theory]
        [InlineData("20130315", "2013-03-15", "20130315", true)]
        [InlineData("2013-03-15", "2013-03-15", "20130315", true)]
        [InlineData("20130230", "2013-02-30", "20130230", false)]
        public void DatesWithAndWithoutHyphens(string date, string withHyphen, string longDate, bool valid)
        {
            Assert.Equal(withHyphen, Date.DateWithHyphen(date));
            Assert.Equal(longDate, Date.FormatedDateToLongDate(date));
            Assert.Equal(valid, Date.IsValidDate(date));
        }

        [Fact]
        public void AccountingYearsMoveAndMeasure()
        {
            Assert.Equal("20140101", Date.AddXNoOfDays("20131231", 1));
            // The next accounting year starts the day after the given one ends and has the same
            // length; text that is not a period comes back unchanged.
            Assert.Equal("20140701-20150630", Date.GetNextRakenAr("20130701-20140630"));
            Assert.Equal("fel", Date.GetNextRakenAr("fel"));
            // Six months measure as 0.5 years, twelve months across two calendar years as 1, and a
            // period with no dates falls back to 1.
            Assert.Equal(0.5, Date.GetAccountYearLength("20130101-20130630"));
            Assert.Equal(1, Date.GetAccountYearLength("20130701-20140630"));
            Assert.Equal(1, Date.GetExactAccountYearLength("20130101-20131231", false));
            Assert.Equal(1, Date.GetAccountYearLength("-"));
            Assert.Equal("2014", Date.ConvertDateToYear("20140315"));
        }

        /// <summary>
        /// Periods are yymm-yymm. 1306-1301 has valid months but ends before it starts, so the
        /// result is true and okDate is cleared; month 13 and a six-digit text fail the form check.
        /// </summary>
        [Theory]
        [InlineData("1301-1312", true, true)]
        [InlineData("1306-1301", true, false)]
        [InlineData("1313-1401", false, true)]
        [InlineData("130101", false, true)]
        public void MonthPeriodsAreCheckedForFormAndOrder(string period, bool valid, bool inOrder)
        {
            // Starts true; the last two rows show it is still true after the form check fails, so
            // only the order check clears it.
            bool okDate = true;
            Assert.Equal(valid, Date.ValidateMonthDatesShort(period, ref okDate));
            Assert.Equal(inOrder, okDate);
        }
    }
}
