using System.Collections.Generic;
using System.IO;
using CoreFileSerializer;
using CoreInfo;
using DocumentSettings;
using WinSkattFaab;
using WinSkattInfo;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The parts of the save, open and close jobs that load no WPF type. WinSkattMain and
    /// WinSkattConversionManager cannot be loaded without WPF (they override members that name
    /// WPF types), so the program's save list (GetSaveList, SaveObjectsToFile) and its reading
    /// (GetLoadList, GetObjectsFromFile) do not run here.
    /// </summary>
    public class AppTests
    {
        /// <summary>
        /// Opening checks the file's version on the first line of its basic data and the
        /// conversion reads the client's number from the second; the open guides list the
        /// client from lines 1 to 3.
        /// </summary>
        [Fact]
        public void ReturnFileStartsWithVersionAndClient()
        {
            BasInfo saved = new BasInfo();
            saved.ProgramVersion = "2013.13.106";
            saved.PersonNo = "556123-4567";
            saved.Name = "Exempel AB";
            saved.CustomNo = "17";
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".sk3");
            try
            {
                // The program's save list starts with the basic data (GetSaveList).
                FileSerializer.Serialize(file, new List<object> { saved.GetAsSaveList() });
                List<object> basInfo = (List<object>)FileSerializer.Deserialize(file, true, false)[0];
                Assert.Equal(new object[] { "_programVersion=2013.13.106", "_personNo=556123-4567", "_name=Exempel AB", "_customNo=17" }, basInfo.GetRange(0, 4));
            }
            finally
            {
                File.Delete(file);
            }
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
        /// The print marks go with the return in its document settings (element 3 of the save
        /// list): opened again after the model was emptied, a form chosen away stays so.
        /// </summary>
        [Fact]
        public void PrintMarksComeBackWithTheReturn()
        {
            CoreMain.MainCore main = new CoreMain.MainCore();
            main.SetPrintForm(102, 1, false);
            main.SetPrintForm(205, 2, true);
            WinSkattDocSettings saved = new WinSkattDocSettings();
            saved.SetPrintForms(main.PrintMarks);
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".sk3");
            try
            {
                FileSerializer.Serialize(file, new List<object> { saved.GetAsSaveList() });
                WinSkattDocSettings opened = new WinSkattDocSettings();
                opened.FromSaveList((List<object>)FileSerializer.Deserialize(file, true, false)[0]);
                main.ResetModel();
                opened.GetPrintForms(main.PrintMarks);
                Assert.False(main.GetPrintForm(102, 1));
                Assert.True(main.GetPrintForm(205, 2));
                Assert.True(main.GetPrintForm(205, 1));
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// A file from before a value existed opens with that value's default.
        /// </summary>
        [Fact]
        public void OlderReturnKeepsDefaultsForValuesItLacks()
        {
            WinSkattAppData appData = new WinSkattAppData();
            appData.ShowBorsDlg = false;
            appData.Kommun = "Sundsvall";
            List<object> older = appData.GetAsSaveList();
            older.RemoveAll(line => ((string)line).StartsWith("_ShowBorsDlg="));

            WinSkattAppData opened = new WinSkattAppData();
            opened.FromSaveList(older);
            Assert.True(opened.ShowBorsDlg);
            Assert.Equal("Sundsvall", opened.Kommun);

            ForetagFAAB company = new ForetagFAAB();
            company.FromSaveList(new List<object> { "~<~", "Namn=Fåmans AB", "~>~" });
            Assert.Equal("Fåmans AB", company.Namn);
            Assert.Equal(0, company.MultNo);
            Assert.NotNull(company.TableModel.GetTable("FaabUtdelningsBerakning"));
        }
    }
}
