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
            appData.AddContextPopupButtonStatus = new object[] { 187L, 1L, "rbHamtaVardenFranBilaga", 3L, true };

            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".sk3");
            List<object> first;
            List<object> all;
            try
            {
                FileSerializer.Serialize(file, new List<object> { basInfo.GetAsSaveList(), new List<object> { "~<~", "~>~" }, appData.GetAsSaveList() });
                first = FileSerializer.Deserialize(file, false, true);
                all = FileSerializer.Deserialize(file, false);
            }
            finally
            {
                File.Delete(file);
            }

            // Opening a file lists its client from the first block alone, by name.
            Assert.Equal("560101-1234", BasInfo.GetValueByName("_personNo", first[0] as List<object>));
            Assert.Equal("2013.13.106", BasInfo.GetValueByName("_programVersion", first[0] as List<object>));
            Assert.Null(BasInfo.GetValueByName("_saknas", first[0] as List<object>));

            // The conversion (GetLoadList) reads the first two lines by index.
            Assert.Equal(new object[] { "_programVersion=2013.13.106", "_personNo=560101-1234" }, (all[0] as List<object>).GetRange(0, 2));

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
