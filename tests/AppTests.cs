using System.Collections.Generic;
using System.IO;
using CoreFileSerializer;
using CoreFormModel;
using CoreInfo;
using CoreTableModel;
using DocumentSettings;
using WinSkatt.Guides.Ny;
using WinSkatt.Guides.SIE;
using WinSkattFaab;
using WinSkattInfo;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The parts of the save, open and SIE import jobs that load no WPF type. WinSkattMain itself
    /// cannot be loaded without WPF (it overrides members that name WPF types), so the save list
    /// is built and read here in the order WinSkattMain.SaveObjectsToFile writes it and
    /// GetObjectsFromFile reads it back, from the parts' own GetAsSaveList and FromSaveList.
    /// </summary>
    public class AppTests
    {
        private class Return
        {
            public BasInfo BasInfo = new BasInfo();
            public FormModel FormModel = new FormModel();
            public WinSkattAppData AppData = new WinSkattAppData();
            public WinSkattDocSettings DocSettings = new WinSkattDocSettings();
            public TableModel TableModel = new TableModel();
            public List<ForetagFAAB> Companies = new List<ForetagFAAB>();
            public int DeclarationObjects;
        }

        /// <summary>
        /// Writes the return as SaveObjectsToFile does (no declaration objects) and returns the
        /// file's top-level entries.
        /// </summary>
        private static List<object> SaveAndLoad(Return saved)
        {
            List<object> saveList = new List<object>();
            saveList.Add(saved.BasInfo.GetAsSaveList());
            saveList.Add(saved.FormModel.GetAsSaveList());
            saveList.Add(saved.AppData.GetAsSaveList());
            saveList.Add(saved.DocSettings.GetAsSaveList());
            saveList.Add(saved.TableModel.GetAsSaveList());
            List<object> faabList = new List<object>();
            if (saved.Companies.Count == 0)
            {
                saveList.Add("~<~");
                saveList.Add(faabList);
                saveList.Add("~>~");
            }
            else
            {
                faabList.Add("~<~");
                foreach (ForetagFAAB company in saved.Companies)
                {
                    faabList.Add(company.GetAsSaveList());
                }
                faabList.Add("~>~");
                saveList.Add(faabList);
            }
            saveList.Add(new List<object> { "~<~", "~>~" });

            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".sk3");
            try
            {
                FileSerializer.Serialize(file, saveList);
                return FileSerializer.Deserialize(file, true, false);
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Reads the entries into a return as GetObjectsFromFile does without conversion.
        /// </summary>
        private static Return Open(List<object> list)
        {
            Return opened = new Return();
            opened.BasInfo.FromSaveList(list[0] as List<object>);
            opened.FormModel.FromSaveList(list[1] as List<object>);
            opened.AppData.FromSaveList(list[2] as List<object>);
            opened.DocSettings.FromSaveList(list[3] as List<object>);
            opened.TableModel.FromSaveList(list[4] as List<object>);
            foreach (object company in (List<object>)list[5])
            {
                ForetagFAAB ft = new ForetagFAAB();
                ft.FromSaveList(company as List<object>);
                opened.Companies.Add(ft);
            }
            opened.DeclarationObjects = ((List<object>)list[6]).Count;
            return opened;
        }

        /// <summary>
        /// A whole return (basic data, forms, the return's data, document settings, tables,
        /// closely held companies and declaration objects) is saved and opened again.
        /// </summary>
        [Fact]
        public void ReturnSurvivesSaveAndOpen()
        {
            Return saved = new Return();
            saved.BasInfo.PersonNo = "556123-4567";
            saved.BasInfo.Name = "Exempel AB";
            Form form = new Form();
            form.FormNo = 135;
            form.MultNo = 1;
            form.CreateStaticPage(135000, 1);
            saved.FormModel.Formlist.Add(form);
            saved.AppData.RakenAr = "20130101-20131231";
            saved.AppData.TypeOfDeclaration = 2;
            saved.AppData.Forsamling = "Sankt Olof\nSundsvall";
            saved.AppData.KommunSkatt = 22.84;
            saved.AppData.StatusAnstand = WinSkattAppData.AnstandStatus.ENLIGTPLAN;
            saved.AppData.ShowVardepapper = false;
            saved.AppData.FormsInitialized.Add("12-3");
            saved.DocSettings.FromSaveList(new List<object> { "~<~", "Utskrift=2", "~>~" });
            saved.TableModel.CreateTable("Aktier", new[] { "Namn" }, new object[] { typeof(string) }).Rows.Add("Bolaget AB");
            ForetagFAAB company = new ForetagFAAB();
            company.Namn = "Fåmans AB";
            company.MultNo = 3;
            company.ManuellIngang = true;
            company.TableModel.GetTable("FaabUttagenUtdelning").Rows.Add(1, "2012", "", 1500.5, 1);
            saved.Companies.Add(company);

            List<object> list = SaveAndLoad(saved);
            Assert.Equal(7, list.Count);
            Return opened = Open(list);

            Assert.Equal("556123-4567", opened.BasInfo.PersonNo);
            Assert.Equal("Exempel AB", opened.BasInfo.Name);
            Assert.NotNull(opened.FormModel.GetForm(135, 1));
            Assert.Equal("20130101-20131231", opened.AppData.RakenAr);
            Assert.Equal(2, opened.AppData.TypeOfDeclaration);
            Assert.Equal("Sankt Olof\nSundsvall", opened.AppData.Forsamling);
            Assert.Equal(22.84, opened.AppData.KommunSkatt);
            Assert.Equal(WinSkattAppData.AnstandStatus.ENLIGTPLAN, opened.AppData.StatusAnstand);
            // A file may not pass the securities licence dialog.
            Assert.True(opened.AppData.ShowVardepapper);
            Assert.Equal(new List<string> { "12-3" }, opened.AppData.FormsInitialized);
            Assert.Contains("Utskrift=2", opened.DocSettings.GetAsSaveList());
            Assert.Equal("Bolaget AB", opened.TableModel.GetTable("Aktier").Rows[0][0]);
            ForetagFAAB openedCompany = Assert.Single(opened.Companies);
            Assert.Equal("Fåmans AB", openedCompany.Namn);
            Assert.Equal(3, openedCompany.MultNo);
            Assert.True(openedCompany.ManuellIngang);
            Assert.Equal(1500.5, openedCompany.TableModel.GetTable("FaabUttagenUtdelning").Rows[0][3]);
            Assert.Equal(0, opened.DeclarationObjects);
        }

        /// <summary>
        /// Opening checks the file's version on the first line of its basic data and the
        /// conversion reads the client's number from the second; the open guides list the
        /// client from lines 1 to 3.
        /// </summary>
        [Fact]
        public void ReturnFileStartsWithVersionAndClient()
        {
            Return saved = new Return();
            saved.BasInfo.ProgramVersion = "2013.13.106";
            saved.BasInfo.PersonNo = "556123-4567";
            saved.BasInfo.Name = "Exempel AB";
            saved.BasInfo.CustomNo = "17";
            List<object> basInfo = (List<object>)SaveAndLoad(saved)[0];
            Assert.Equal(new object[] { "_programVersion=2013.13.106", "_personNo=556123-4567", "_name=Exempel AB", "_customNo=17" }, basInfo.GetRange(0, 4));
        }

        /// <summary>
        /// Closing a return empties it before a new one is started or another is opened: no
        /// client data and no table rows carry over, while the tables keep their columns.
        /// </summary>
        [Fact]
        public void ClosedReturnLeavesNothingBehind()
        {
            CoreMain.MainCore main = new CoreMain.MainCore();
            main.BasInfo.PersonNo = "556123-4567";
            main.BasInfo.StreetAdress = "Storgatan 1";
            main.BasInfo.ProgramVersion = "2013.13.106";
            main.TableModel.CreateTable("Vardepapper", new[] { "Namn" }, new object[] { typeof(string) }).Rows.Add("Bolaget AB");

            main.ResetModel();

            Assert.Equal("", main.BasInfo.PersonNo);
            Assert.Equal("", main.BasInfo.StreetAdress);
            Assert.Equal("2013.13.106", main.BasInfo.ProgramVersion);
            Assert.Empty(main.TableModel.GetTable("Vardepapper").Rows);
            Assert.Single(main.TableModel.GetTable("Vardepapper").Columns);
        }

        /// <summary>
        /// A return without companies writes its company markers as separate entries; they still
        /// load as one empty list, so the declaration objects stay at their place.
        /// </summary>
        [Fact]
        public void ReturnWithoutCompaniesKeepsItsEntriesInPlace()
        {
            List<object> list = SaveAndLoad(new Return());
            Assert.Equal(7, list.Count);
            Assert.Empty(Assert.IsType<List<object>>(list[5]));
            Assert.Empty(Assert.IsType<List<object>>(list[6]));
            Assert.Empty(Open(list).Companies);
        }

        /// <summary>
        /// A file from before a value existed opens with that value's default.
        /// </summary>
        [Fact]
        public void OlderReturnKeepsDefaultsForValuesItLacks()
        {
            WinSkattAppData appData = new WinSkattAppData();
            appData.ShowVardepapper = false;
            appData.Kommun = "Sundsvall";
            List<object> older = appData.GetAsSaveList();
            older.RemoveAll(line => ((string)line).StartsWith("_ShowVardepapper="));

            WinSkattAppData opened = new WinSkattAppData();
            opened.FromSaveList(older);
            Assert.True(opened.ShowVardepapper);
            Assert.Equal("Sundsvall", opened.Kommun);

            ForetagFAAB company = new ForetagFAAB();
            company.FromSaveList(new List<object> { "~<~", "Namn=Fåmans AB", "~>~" });
            Assert.Equal("Fåmans AB", company.Namn);
            Assert.Equal(0, company.MultNo);
            Assert.NotNull(company.TableModel.GetTable("FaabUtdelningsBerakning"));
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
