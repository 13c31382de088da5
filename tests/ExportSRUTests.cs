using System.IO;
using System.Text;
using CoreFormModel;
using CoreInfo;
using FormInformation;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The SRU export of a return as the export dialog runs it. Every field read and the sender's
    /// number go through WinSkattMain.Instance, which cannot load without WPF, so only the parts
    /// before the first field is read are reached here.
    /// </summary>
    public class ExportSRUTests
    {
        public ExportSRUTests()
        {
            ApplicationInfo.FormInfo = new FormInfo();
        }

        private static Form MakeForm(long formNo)
        {
            Form form = new Form();
            form.FormNo = formNo;
            form.MultNo = 1;
            form.CreateStaticPage(formNo * 1000, 1);
            return form;
        }

        /// <summary>
        /// The forms sent are those of the return's main form (INK2 here, whatever comes before
        /// it in the list); a return with none of them is refused and BLANKETTER.SRU gets no
        /// lines.
        /// </summary>
        [Fact]
        public void ReturnWithoutFormsOfItsMainFormIsRefused()
        {
            FormModel model = new FormModel();
            model.Formlist.Add(MakeForm(205));
            model.Formlist.Add(MakeForm(135));
            BasInfo basInfo = new BasInfo();
            basInfo.PersonNo = "556123-4567";
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                string file = Path.Combine(dir, "BLANKETTER.SRU");
                StreamWriter writer = new StreamWriter(file, false, Encoding.GetEncoding("ISO-8859-1"));
                WinSkattExportSRU.WinSkattExportSRU export = new WinSkattExportSRU.WinSkattExportSRU(writer, dir, Path.Combine(dir, "deklaration.sk3"), false, model, basInfo, "P1");
                Assert.Equal(135, export.GetMainForm());
                Assert.False(export.DoExport(false));
                writer.Close();
                Assert.Empty(File.ReadAllLines(file));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// A period 4 form is sent under the SRU form name of its ordinary form; a form that is
        /// never sent has no name.
        /// </summary>
        [Theory]
        [InlineData(136, "INK2R-2013")]
        [InlineData(135, "")]
        public void PeriodFourFormsAreSentUnderTheirOrdinaryName(long formNo, string sruName)
        {
            WinSkattExportSRU.WinSkattExportSRU export = new WinSkattExportSRU.WinSkattExportSRU(null);
            long periodFour = ApplicationInfo.FormInfo.GetPeriodFormNo(formNo, "P4");
            Assert.Equal(sruName, export.GetFormName(formNo));
            Assert.Equal(sruName, export.GetFormName(periodFour));
        }
    }
}
