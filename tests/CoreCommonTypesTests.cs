using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using CoreCommonTypes;
using CoreFileSerializer;
using CoreInfo;
using WinSkattInfo;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The number, text and date rules that the tax forms rest on, and the client data of a
    /// return file.
    /// </summary>
    public class CoreCommonTypesTests : IDisposable
    {
        private readonly CultureInfo previousCulture = CultureInfo.CurrentCulture;
        private readonly string dir = Path.Combine(Path.GetTempPath(), "coretypes_" + Guid.NewGuid().ToString("N"));

        public CoreCommonTypesTests()
        {
            // The program runs under Swedish settings.
            CultureInfo.CurrentCulture = new CultureInfo("sv-SE");
        }

        public void Dispose()
        {
            CultureInfo.CurrentCulture = previousCulture;
            if (Directory.Exists(dir))
            {
                Directory.Delete(dir, true);
            }
        }

        [Theory]
        [InlineData(10, -57, -60)]
        public void RoundDownGoesToTheStepBelow(long step, double value, double expected)
        {
            Assert.Equal(expected, CTMath.RoundDown(step, value));
        }

        [Theory]
        [InlineData(10, -57, -50)]
        public void RoundUpGoesToTheStepAbove(long step, double value, double expected)
        {
            Assert.Equal(expected, CTMath.RoundUp(step, value));
        }

        [Theory]
        [InlineData(-6000.5, -6001)]
        public void RoundTakesHalvesAwayFromZero(double value, double expected)
        {
            Assert.Equal(expected, CTMath.Round(value));
        }

        [Theory]
        [InlineData(4.35 * 0.25, 1.08)]
        public void RoundDecimalsDownCutsTheDecimals(double value, double expected)
        {
            Assert.Equal(expected, CTMath.RoundDecimalsDown(2, value));
        }

        [Fact]
        public void FloorsAndCapsSplitSignedAmounts()
        {
            // A negative sum goes to the "deficit" side as its size, the other side gets 0.
            Assert.Equal(0, CTMath.PosValue(30 - 50));
            Assert.Equal(20000, CTMath.AbsNegValue(30000 - 50000));
            Assert.Equal(0, CTMath.AbsNegValue(3000));
            Assert.Equal(2500, (12500.0 - 10000).PosValue());
            Assert.Equal(4660000, CTMath.MinValue(5660000, CTMath.PosValue(5660000 - 1000000)));
        }

        [Theory]
        [InlineData("1\u00a0234,5", 1234.5)]
        [InlineData(null, 0)]
        [InlineData("abc", 0)]
        public void StringToDoubleReadsAmountsAndGivesZeroForBadText(string text, double expected)
        {
            Assert.Equal(expected, FormatString.StringToDouble(text));
            Assert.Equal(expected, text.StringToDouble());
        }

        [Theory]
        [InlineData("2 013", 2013)]
        [InlineData("12,7", 12)]
        [InlineData("20x3", 0)]
        public void StringToLongReadsWholeNumbers(string text, long expected)
        {
            Assert.Equal(expected, FormatString.StringToLong(text));
        }

        [Theory]
        [InlineData("-1234,5", "-1 234,5")]
        [InlineData("", "")]
        public void ThousandSeparatorGroupsDigitsWithSpaces(string text, string expected)
        {
            Assert.Equal(expected, FormatString.ThousandSeparator(text));
        }

        [Fact]
        public void AmountsAreWrittenWithoutGroupsAndReadBack()
        {
            // A date kept as a number must come out as its digits, and a negative amount must
            // come back as the same number.
            Assert.Equal("20140101", FormatString.DoubleToString(20140101));
            Assert.Equal(-1234.5, FormatString.StringToDouble(FormatString.DoubleToString(-1234.5)));
            Assert.Equal("1 234 567", FormatString.SetNoOfDecimals(FormatString.ThousandSeparator(FormatString.DoubleToString(1234567.89)), 0));
            Assert.Equal("12.35", FormatString.ComToDec(FormatString.Double2String(CTMath.RoundDecimals(2, 12.345), 2)));
        }

        [Theory]
        [InlineData("1 234,567", 2, "1 234,56")]
        [InlineData("10", 2, "10,00")]
        [InlineData("99,99", 0, "99")]
        [InlineData("", 2, "")]
        public void SetNoOfDecimalsCutsOrFills(string text, int decimals, string expected)
        {
            Assert.Equal(expected, FormatString.SetNoOfDecimals(text, decimals));
        }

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
            Assert.Equal("20140701-20150630", Date.GetNextRakenAr("20130701-20140630"));
            Assert.Equal("fel", Date.GetNextRakenAr("fel"));
            Assert.Equal(0.5, Date.GetAccountYearLength("20130101-20130630"));
            Assert.Equal(1, Date.GetAccountYearLength("20130701-20140630"));
            Assert.Equal(1, Date.GetExactAccountYearLength("20130101-20131231", false));
            Assert.Equal(1, Date.GetAccountYearLength("-"));
            Assert.Equal("2014", Date.ConvertDateToYear("20140315"));
        }

        [Theory]
        [InlineData("1301-1312", true, true)]
        [InlineData("1306-1301", true, false)]
        [InlineData("1313-1401", false, true)]
        [InlineData("130101", false, true)]
        public void MonthPeriodsAreCheckedForFormAndOrder(string period, bool valid, bool inOrder)
        {
            bool okDate = true;
            Assert.Equal(valid, Date.ValidateMonthDatesShort(period, ref okDate));
            Assert.Equal(inOrder, okDate);
        }

        [Fact]
        public void ClientAndReturnDataSurviveTheReturnFile()
        {
            BasInfo basInfo = new BasInfo();
            basInfo.PersonNo = "560101-1234";
            basInfo.Name = "Anna Andersson";
            basInfo.Comments = "Rad ett\nRad två";
            basInfo.DodsAr = 2011;
            basInfo.ProgramVersion = "2013.13.106";
            AppData appData = new AppData();
            appData.RakenAr = "20130101-20131231";
            appData.NotWK = true;
            appData.AddContextButtonStatus = new object[] { 187L, 1L, "rbDoljNoll", true };
            appData.AddContextPopupButtonStatus = new object[] { 187L, 1L, "rbHamtaVardenFranBilaga", (long)3, true };

            string file = Path.Combine(dir, "klient.sk3");
            Directory.CreateDirectory(dir);
            FileSerializer.Serialize(file, new List<object> { basInfo.GetAsSaveList(), new List<object> { "~<~", "~>~" }, appData.GetAsSaveList() });

            // Opening a file lists its client from the first block alone.
            List<object> first = FileSerializer.Deserialize(file, false, true);
            Assert.Equal("560101-1234", BasInfo.GetValueByName("_personNo", first[0] as List<object>));
            Assert.Equal("2013.13.106", BasInfo.GetValueByName("_programVersion", first[0] as List<object>));
            Assert.Null(BasInfo.GetValueByName("_saknas", first[0] as List<object>));

            List<object> all = FileSerializer.Deserialize(file, false);
            BasInfo basBack = new BasInfo();
            basBack.FromSaveList(all[0] as List<object>);
            AppData appBack = new AppData();
            appBack.FromSaveList(all[2] as List<object>);
            Assert.Equal("Anna Andersson", basBack.Name);
            Assert.Equal("Rad ett\nRad två", basBack.Comments);
            Assert.Equal(2011, basBack.DodsAr);
            Assert.Equal("20130101-20131231", appBack.RakenAr);
            Assert.True(appBack.NotWK);
            Assert.True(appBack.GetContextButtonStatus(187, 1, "rbDoljNoll"));
            Assert.True(appBack.GetContextPopupButtonStatus(187, 1, "rbHamtaVardenFranBilaga", 3));
            Assert.False(appBack.GetContextPopupButtonStatus(187, 1, "rbHamtaVardenFranBilaga", 2));

            // Deleting a form clears every button mark it had.
            appBack.RemoveContextButtonStatus(187, 1, "");
            appBack.RemoveContextPopupButtonStatus(187, 1);
            Assert.False(appBack.GetContextButtonStatus(187, 1, "rbDoljNoll"));
            Assert.False(appBack.GetContextPopupButtonStatus(187, 1, "rbHamtaVardenFranBilaga", 3));
        }

        [Fact]
        public void AReturnFileCannotTurnTheLicenceDialogsOff()
        {
            WinSkattAppData saved = new WinSkattAppData();
            saved.ShowFaab = false;
            saved.ShowVardepapper = false;
            WinSkattAppData loaded = new WinSkattAppData();
            loaded.FromSaveList(saved.GetAsSaveList());
            Assert.True(loaded.ShowFaab);
            Assert.True(loaded.ShowVardepapper);
        }
    }
}
