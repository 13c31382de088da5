/*
 * Checks SIE import, SRU import and the SRU code lookup used on export, each test writing its own
 * input files. SieParser and SieKontoParser read a SIE file into SieImport or SieKontoImport.
 * CreateDataList then turns account balances into Data entries through the sruArray rules. Each
 * rule has the form SRUKODcode=control, with an optional minus sign and a :SIEONLY or :X suffix.
 * SruParser reads one client's blanks from an SRU file straight into DataSRU entries, and
 * ControlNoToSruNo maps a control back to its code.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using CoreImportExport.SIE;
using CoreImportExport.SRU;
using Xunit;

namespace Tests
{
    /// <summary>
    /// SIE import (SieParser, SieKontoParser, CreateDataList) and SRU import and export
    /// (SruParser, the layout lookups) as the import jobs and the SRU export use them.
    /// </summary>
    public class ImportExportTests : IDisposable
    {
        /// <summary>
        /// Each test gets a fresh folder under the temp path. xUnit builds a new instance of the
        /// class for every test and calls Dispose after it, and Dispose deletes the folder along
        /// with its files.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "sietest_" + Guid.NewGuid().ToString("N"));

        public ImportExportTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }

        private string WriteSie(params string[] lines)
        {
            string path = Path.Combine(dir, "bokslut.se");
            // The file is written in the encoding the parser reports, so å, ä and ö in names read
            // back as written.
            File.WriteAllLines(path, lines, SieParser.GetSieEncoding());
            return path;
        }

        private string WriteSru(params string[] lines)
        {
            string path = Path.Combine(dir, "BLANKETTER.SRU");
            // SRU files are written as Latin-1, which holds the Swedish letters in the test data.
            File.WriteAllLines(path, lines, Encoding.Latin1);
            return path;
        }

        /// <summary>
        /// Two tests share this SIE file. It lists account 3010 before 1910 and 1930, has a company
        /// name with escaped quotes, and has an address whose postal line holds both the zip code
        /// and the city. It also has balances for this year (0) and last year (−1), and one
        /// voucher.
        /// </summary>
        private static readonly string[] sieFile = new string[]
        {
            "#FLAGGA 0",
            "#PROGRAM \"Bokföring\" 1.0",
            "#FORMAT PC8",
            "#SIETYP 4",
            "#ORGNR 556677-8899",
            "#FNAMN \"Åkeri \\\"Norr\\\" AB\"",
            "#ADRESS \"Eva Ek\" \"Storgatan 1\" \"123 45 Umeå\" \"090-12345\"",
            "#RAR 0 20130101 20131231",
            "#RAR -1 20120101 20121231",
            "#KPTYP EUBAS97",
            "#KONTO 3010 \"Försäljning tjänster\"",
            "#KONTO 1910 \"Kassa\"",
            "#KONTO 1930 \"Bank\"",
            "#SRU 1910 7281",
            "#SRU 1930 7281",
            "#SRU 3010 7410",
            "#IB 0 1910 100.00",
            "#UB 0 1910 250.50",
            "#UB -1 1910 100.00",
            "#UB 0 1930 1000",
            "#RES 0 3010 -5000.25",
            "#RES -1 3010 -4000",
            "#VER A 1 20130105 \"Kontant försäljning\"",
            "{",
            "   #TRANS 1910 {} 150.50",
            "   #TRANS 3010 {1 \"100\"} -150.50",
            "}"
        };

        [Fact]
        public void SieImportBindsAccountBalancesToFields()
        {
            SieImport sieImport = new SieImport();
            SieParser parser = new SieParser(sieImport, WriteSie(sieFile), true);
            Assert.True(parser.Compile(false));
            Assert.False(parser.CancelImport);
            Assert.Equal("556677-8899", sieImport.personNo);
            Assert.Equal("Åkeri \"Norr\" AB", sieImport.name);
            Assert.Equal("20130101-20131231", sieImport.year);
            Assert.Equal("20120101-20121231", sieImport.lastYear);
            Assert.Equal("Storgatan 1", sieImport.street);
            Assert.Equal("12345", sieImport.zipCode);
            Assert.Equal("Umeå", sieImport.city);
            Assert.Equal("090-12345", sieImport.telephoneNo);

            // Code 7281 maps to control 136000012. Code 7410 maps to 136000048 with a minus sign
            // and SIEONLY. Code 7999 has no account in the file.
            sieImport.sruArray = new ArrayList
            {
                "SRUKOD7281=136000012;",
                "SRUKOD7410=-136000048:SIEONLY;",
                "SRUKOD7999=136000099;"
            };
            // Worked: 7281 sums the UB of 1910 and 1930, 250.50 + 1 000 = 1 250.50, stored as 1
            // 251. 7410 takes the RES of 3010, −5 000.25, which the minus rule turns into 5 000,
            // with the control kept unsigned. 7999 finds no balance, so there are two entries.
            Assert.True(sieImport.CreateDataList());
            Assert.Equal(2, sieImport.dataList.Count);
            Data assets = (Data)sieImport.dataList[0];
            Assert.Equal(136000012, assets.controlNo);
            Assert.Equal(1251, assets.value);
            Data income = (Data)sieImport.dataList[1];
            Assert.Equal(136000048, income.controlNo);
            Assert.Equal(5000, income.value);

            // The rule lookup returns the control with its sign, and 0 for a code that no rule
            // names.
            Assert.Equal(-136000048, sieImport.SruNoToConrolNo(7410));
            Assert.Equal(0, sieImport.SruNoToConrolNo(7282));
        }

        [Fact]
        public void SieKontoImportListsAccountsInOrder()
        {
            SieKontoImport sieImport = new SieKontoImport();
            Assert.True(new SieKontoParser(sieImport, WriteSie(sieFile), true).Compile(false));
            // Accounts come back sorted by number, 1910, 1930, 3010, though the file lists 3010
            // first. For result account 3010 the RES value fills UB, and its single #SRU line
            // fills sruNo1 only.
            Assert.Equal(3, sieImport.kontoList.Count);
            Konto first = (Konto)sieImport.kontoList[0];
            Assert.Equal(1910, first.kontoNo);
            Assert.Equal("Kassa", first.kontoName);
            Assert.Equal(100, first.IB);
            Assert.Equal(250.5, first.UB);
            Assert.Equal(7281, first.sruNo1);
            Konto sales = (Konto)sieImport.kontoList[2];
            Assert.Equal("Försäljning tjänster", sales.kontoName);
            Assert.Equal(-5000.25, sales.UB);
            Assert.Equal(7410, sales.sruNo1);
            Assert.Equal(0, sales.sruNo2);
        }

        [Fact]
        public void SieFileWithoutBalancesOrNotSieIsRefused()
        {
            // A file with accounts but no balance lines still parses, yet it sets CancelImport. A
            // text without SIE lines and a missing file both make Compile return false.
            SieParser noBalances = new SieParser(new SieImport(), WriteSie("#FLAGGA 0", "#ORGNR 556677-8899", "#KONTO 1910 Kassa"), false);
            Assert.True(noBalances.Compile(false));
            Assert.True(noBalances.CancelImport);

            string text = Path.Combine(dir, "annat.txt");
            File.WriteAllText(text, "Inte en SIE-fil\r\n");
            Assert.False(new SieParser(new SieImport(), text, false).Compile(false));
            Assert.False(new SieParser(new SieImport(), Path.Combine(dir, "saknas.se"), false).Compile(false));
        }

        /// <summary>
        /// There are four blanks. The first belongs to another identity. The second and third carry
        /// the client's digits and become copies 1 and 2. The fourth follows #FIL_SLUT.
        /// </summary>
        private static readonly string[] sruFile = new string[]
        {
            "#BLANKETT N3A-2013P4",
            "#IDENTITET 193001011234 20140301 101010",
            "#NAMN Annan Person",
            "#UPPGIFT 7011 20130101",
            "#UPPGIFT 4100 999",
            "#BLANKETTSLUT",
            "#BLANKETT N3A-2013P4",
            "#IDENTITET 165566778899 20140301 101010",
            "#NAMN Handelsbolaget Öst",
            "#UPPGIFT 7011 20130101",
            "#UPPGIFT 7012 20131231",
            "#UPPGIFT 4100 12000",
            "#UPPGIFT 4101 -300",
            "#UPPGIFT 4102 Göteborg",
            "#UPPGIFT 4999 1",
            "#BLANKETTSLUT",
            "#BLANKETT N3A-2013P4",
            "#IDENTITET 165566778899 20140301 101010",
            "#NAMN Handelsbolaget Öst",
            "#UPPGIFT 4100 500",
            "#BLANKETTSLUT",
            "#FIL_SLUT",
            "#BLANKETT N3A-2013P4",
            "#IDENTITET 165566778899 20140301 101010",
            "#UPPGIFT 4100 1",
            "#BLANKETTSLUT"
        };

        [Fact]
        public void SruImportReadsTheClientsFormsIntoFieldAddresses()
        {
            SieImport sieImport = new SieImport();
            sieImport.sruArray = new ArrayList
            {
                "SRUKOD4100=P_N3A_1_10;",
                "SRUKOD4101=-P_N3A_1_11;",
                "SRUKOD4102=P_N3A_1_12:X;",
                "SRUKOD4999=P_N3A_1_99:SIEONLY;"
            };
            // The parser takes blanks whose identity holds the digits of 556677-8899. From the
            // second blank, 7011 and 7012 give the year, 4100, 4101 and 4102 give entries, and
            // 4999 is left out as SIEONLY. The third blank adds 4100 as copy 2, and nothing after
            // #FIL_SLUT is read, so there are four entries.
            SruParser parser = new SruParser(sieImport, WriteSru(sruFile), "556677-8899", "Från guiden", true);
            Assert.True(parser.Compile(false));
            Assert.True(sieImport.doRound);
            Assert.Equal("556677-8899", sieImport.personNo);
            Assert.Equal("Handelsbolaget Öst", sieImport.name);
            Assert.Equal("20130101-20131231", sieImport.year);

            Assert.Equal(4, sieImport.dataList.Count);
            DataSRU income = (DataSRU)sieImport.dataList[0];
            Assert.Equal("P_N3A_1_10", income.controlNo);
            Assert.Equal(1, income.multNo);
            Assert.Equal(12000, income.value);
            // Each entry keeps the raw text as well as the value, so a number reads both as 12000
            // and as the text 12000.
            Assert.Equal("12000", income.text);
            DataSRU negative = (DataSRU)sieImport.dataList[1];
            // Unlike on the SIE path, the minus sign stays on the control name, and the file's
            // −300 is kept as it is.
            Assert.Equal("-P_N3A_1_11", negative.controlNo);
            Assert.Equal(-300, negative.value);
            DataSRU city = (DataSRU)sieImport.dataList[2];
            // The :X suffix marks a text field: the text is kept and the value is 0.
            Assert.Equal("P_N3A_1_12", city.controlNo);
            Assert.Equal(0, city.value);
            Assert.Equal("Göteborg", city.text);
            DataSRU secondCopy = (DataSRU)sieImport.dataList[3];
            Assert.Equal(2, secondCopy.multNo);
            Assert.Equal(500, secondCopy.value);
        }

        [Fact]
        public void SruImportOfAnUnknownClientFails()
        {
            SieImport sieImport = new SieImport();
            sieImport.sruArray = new ArrayList { "SRUKOD4100=P_N3A_1_10;" };
            // No blank carries the identity 112233-4455, so Compile fails and dataList is never
            // created. A missing file fails too.
            SruParser parser = new SruParser(sieImport, WriteSru(sruFile), "112233-4455", "", true);
            Assert.False(parser.Compile(false));
            Assert.Null(sieImport.dataList);
            Assert.False(new SruParser(new SieImport(), Path.Combine(dir, "saknas.sru"), "", "", true).Compile(false));
        }

        [Fact]
        public void SruExportFindsTheCodeOfEachField()
        {
            SieImport sieImport = new SieImport();
            sieImport.sruArray = new ArrayList
            {
                "SRUKOD7410=-136000048:SIEONLY;",
                "SRUKOD7411=-136000048;",
                "SRUKOD7281=136000012;"
            };
            sieImport.multNo = 2;
            // The entry takes multNo 2 from the SieImport value set just before.
            sieImport.CreateControlNoSRU("136000048", 5000, "");
            DataSRU data = (DataSRU)sieImport.dataList[0];
            Assert.Equal(2, data.multNo);
            // Both 7410 and 7411 map to −136000048, and the lookup passes over the SIEONLY rule to
            // give 7411. A control that no rule names gives 0.
            Assert.Equal(7411, sieImport.ControlNoToSruNo(data.controlNo));
            Assert.Equal(7281, sieImport.ControlNoToSruNo("136000012"));
            Assert.Equal(0, sieImport.ControlNoToSruNo("136000013"));
        }
    }
}
