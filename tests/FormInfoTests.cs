using CoreInfo;
using FormInformation;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The form catalogue the pages, tabs and form tree look forms up in, registered as the
    /// program registers it (ApplicationInfo.FormInfo).
    /// </summary>
    public class FormInfoTests
    {
        private readonly CoreInfo.CoreInfo info;

        public FormInfoTests()
        {
            ApplicationInfo.FormInfo = new FormInfo();
            info = ApplicationInfo.FormInfo;
        }

        /// <summary>
        /// A period 4 form and its ordinary form map onto each other, and both show the same
        /// caption and multiplicity.
        /// </summary>
        [Theory]
        [InlineData(135, 182)]
        public void PeriodFourFormsMatchTheirOrdinaryForms(long ordinary, long periodFour)
        {
            Assert.Equal(periodFour, info.GetPeriodFormNo(ordinary, "P4"));
            Assert.Equal(periodFour, info.GetPeriodFormNo(periodFour, "P4"));
            Assert.Equal(ordinary, info.GetPeriodFormNo(periodFour, "P1"));
            Assert.Equal(ordinary, info.GetPeriodFormNo(ordinary, "P3"));
            Assert.Equal(info.GetVisualFormName(info.GetWorksheetName(ordinary)), info.GetVisualFormName(info.GetWorksheetName(periodFour)));
            Assert.Equal(info.IsMultiple(ordinary), info.IsMultiple(periodFour));
            Assert.Equal(info.IsMainForm(ordinary), info.IsMainForm(periodFour));
        }

        /// <summary>
        /// The serie decides the root tab, the tab control, whether the form has a tab and may be
        /// added more than once; the sub serie groups it in the tree.
        /// </summary>
        [Theory]
        [InlineData(420, FormInfo.Serie.FORMS, "FORM", "form_tab", false, true, FormInfo.SubSerie.SERIE_4)]
        [InlineData(786, FormInfo.Serie.GENERALFORMS, "FORM", "form_tab", true, false, FormInfo.SubSerie.SERIE_5)]
        [InlineData(800, FormInfo.Serie.GENERALFORMS, "GENERAL", "general_tab", true, false, FormInfo.SubSerie.SERIE_1)]
        [InlineData(931, FormInfo.Serie.SPECIALFORMS, "FORM", "form_tab", true, true, FormInfo.SubSerie.SERIE_3)]
        [InlineData(226, FormInfo.Serie.DIALOGS, "FORM", "", false, true, FormInfo.SubSerie.SERIE_1)]
        public void SerieGivesTabAndMultiples(long formNo, FormInfo.Serie serie, string mainTab, string tab, bool tabHidden, bool multOk, FormInfo.SubSerie subSerie)
        {
            Assert.Equal((long)serie, info.GetSerie(formNo));
            Assert.Equal(mainTab, info.GetMainTabCtrl_ID(formNo));
            Assert.Equal(tab, info.GetTabCtrl_ID(formNo));
            Assert.Equal(tabHidden, info.IsTabHidden(formNo));
            Assert.Equal(multOk, info.MultOK(formNo));
            Assert.Equal(subSerie, FormInfo.GetSubSerie(formNo));
        }

        /// <summary>
        /// "Skapa ny" on a general form, which may have only one copy, adds none.
        /// </summary>
        [Fact]
        public void GeneralFormGetsNoSecondCopy()
        {
            CoreMain.MainCore main = new CoreMain.MainCore();
            main.FormModel.Formlist.Add(new CoreFormModel.Form { FormNo = 989, MultNo = 1 });
            main.FormNo = 989;

            main.CreateMult();

            Assert.Null(main.FormModel.GetForm(989, 2));
        }

        /// <summary>
        /// An attachment hangs under the form its main form's rules give, in the numbers of the
        /// main form's period; a form with no rule gets none.
        /// </summary>
        [Theory]
        [InlineData(102, 185, 187, true)]
        [InlineData(135, 604, 135, true)]
        [InlineData(182, 604, 182, true)]
        [InlineData(190, 191, 202, true)]
        [InlineData(214, 194, 212, true)]
        [InlineData(140, 181, 115, true)]
        [InlineData(217, 219, 218, true)]
        [InlineData(135, 999, 0, false)]
        public void AttachmentHangsUnderTheFormItsMainFormGives(long mainForm, long formNo, long father, bool found)
        {
            long refFormNo = formNo;
            Assert.Equal(found, info.GetFatherFormNo(ref refFormNo, mainForm));
            Assert.Equal(father, refFormNo);
        }
    }
}
