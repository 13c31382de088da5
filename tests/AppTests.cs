using System.Collections.Generic;
using System.IO;
using CoreFileSerializer;
using DocumentSettings;
using WinSkatt.Guides.Ny;
using WinSkatt.Guides.SIE;
using WinSkattFaab;
using WinSkattInfo;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The parts of the save, open and SIE import jobs that load no WPF type: the return's own
    /// data, its document settings and its closely held companies through the save file, and the
    /// details a SIE file is imported by. (WinSkattMain itself cannot be loaded without WPF, as
    /// it overrides members that name WPF types, so its own rules are not reachable here.)
    /// </summary>
    public class AppTests
    {
        /// <summary>
        /// The return's data, settings and companies are written to a save file and read back
        /// as the program saves and opens a return; a value the file lacks keeps its default.
        /// </summary>
        [Fact]
        public void ReturnSurvivesSaveAndOpen()
        {
            WinSkattAppData appData = new WinSkattAppData();
            appData.RakenAr = "20130101-20131231";
            appData.TypeOfDeclaration = 2;
            appData.Kommun = "Sundsvall";
            appData.Forsamling = "Sankt Olof\nSundsvall";
            appData.KommunSkatt = 22.84;
            appData.StatusAnstand = WinSkattAppData.AnstandStatus.ENLIGTPLAN;
            appData.ShowVardepapper = false;
            appData.FormsInitialized.Add("12-3");

            ForetagFAAB company = new ForetagFAAB();
            company.Namn = "Exempel AB";
            company.MultNo = 3;
            company.ManuellIngang = true;
            company.TableModel.GetTable("FaabUttagenUtdelning").Rows.Add(1, "2012", "", 1500.5, 1);

            List<object> companies = new List<object> { "~<~", company.GetAsSaveList(), "~>~" };
            List<object> saveList = new List<object> { appData.GetAsSaveList(), new WinSkattDocSettings().GetAsSaveList(), companies };

            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".sk3");
            List<object> values;
            try
            {
                FileSerializer.Serialize(file, saveList);
                values = FileSerializer.Deserialize(file, false);
            }
            finally
            {
                File.Delete(file);
            }
            Assert.Equal(3, values.Count);

            WinSkattAppData opened = new WinSkattAppData();
            opened.FromSaveList((List<object>)values[0]);
            Assert.Equal("20130101-20131231", opened.RakenAr);
            Assert.Equal(2, opened.TypeOfDeclaration);
            Assert.Equal("Sundsvall", opened.Kommun);
            Assert.Equal("Sankt Olof\nSundsvall", opened.Forsamling);
            Assert.Equal(22.84, opened.KommunSkatt);
            Assert.Equal(WinSkattAppData.AnstandStatus.ENLIGTPLAN, opened.StatusAnstand);
            Assert.False(opened.ShowVardepapper);
            Assert.Equal(new List<string> { "12-3" }, opened.FormsInitialized);

            new WinSkattDocSettings().FromSaveList((List<object>)values[1]);

            List<object> openedCompanies = (List<object>)values[2];
            Assert.Single(openedCompanies);
            ForetagFAAB openedCompany = new ForetagFAAB();
            openedCompany.FromSaveList((List<object>)openedCompanies[0]);
            Assert.Equal("Exempel AB", openedCompany.Namn);
            Assert.Equal(3, openedCompany.MultNo);
            Assert.True(openedCompany.ManuellIngang);
            Assert.Equal("1500.5", openedCompany.TableModel.GetTable("FaabUttagenUtdelning").Rows[0][3].ToString().Replace(",", "."));

            List<object> older = new List<object>((List<object>)values[0]);
            older.RemoveAll(line => line is string && ((string)line).StartsWith("_ShowVardepapper="));
            WinSkattAppData olderData = new WinSkattAppData();
            olderData.FromSaveList(older);
            Assert.True(olderData.ShowVardepapper);
        }

        /// <summary>
        /// A SIE file is imported by the details of its header: organisation number, name, the
        /// current financial year as start-end (not the previous one), and its chart of accounts,
        /// which marks BAS 96 files.
        /// </summary>
        [Fact]
        public void SieFileHeaderGivesTheImportDetails()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".se");
            File.WriteAllLines(path, new[]
            {
                "#FLAGGA 0",
                "#SIETYP 4",
                "#GEN 20140115",
                "#FNAMN \"Exempel AB\"",
                "#ORGNR 556123-4567",
                "#RAR -1 20120101 20121231",
                "#RAR 0 20130101 20131231",
                "#KPTYP BAS96",
                "#KONTO 1910 \"Kassa\""
            });
            try
            {
                GuideSieImport row = SieFileInfo.Read(path);
                Assert.Equal("556123-4567", row.Orgnr);
                Assert.Equal("Exempel AB", row.Namn);
                Assert.Equal("20130101-20131231", row.Räkenår);
                Assert.Equal("20140115", row.Fildatum);
                Assert.Equal("4", row.SIEnivå);
                Assert.Equal("BAS96", row.KontoplanTyp);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
