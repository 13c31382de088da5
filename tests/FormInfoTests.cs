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
        /// A page's worksheet name gives its form, and the form gives back the name, the tab
        /// caption, the page captions, its tab and whether it may be added more than once.
        /// </summary>
        [Fact]
        public void WorksheetNameLeadsToTheFormAndItsTab()
        {
            long formNo = info.GetWorksheetNo("P_N3A");
            Assert.Equal(196, formNo);
            Assert.Equal("P_N3A", info.GetWorksheetName(formNo));
            Assert.Equal("N3A", info.GetVisualFormName(info.GetWorksheetName(formNo)));
            Assert.Equal("Sida 1", info.GetPageName(formNo, 1));
            Assert.Equal("2", info.GetPageName(formNo, 2));
            Assert.Equal("FORM", info.GetMainTabCtrl_ID(formNo));
            Assert.Equal("form_tab", info.GetTabCtrl_ID(formNo));
            Assert.False(info.IsTabHidden(formNo));
            Assert.True(info.IsMultiple(formNo));
            Assert.True(info.MultOK(formNo));

            Assert.Equal(0, info.GetWorksheetNo("P_SAKNAS"));
            Assert.Equal("", info.GetWorksheetName(1234));
            Assert.Equal(-1, info.GetWorksheetIndex(1234));
        }

        /// <summary>
        /// A period 4 form and its ordinary form map onto each other, and both show the same
        /// caption and multiplicity.
        /// </summary>
        [Theory]
        [InlineData(135, 182)]
        [InlineData(136, 183)]
        [InlineData(137, 216)]
        [InlineData(190, 214)]
        [InlineData(191, 194)]
        [InlineData(202, 212)]
        [InlineData(203, 213)]
        [InlineData(204, 215)]
        [InlineData(140, 217)]
        [InlineData(141, 219)]
        [InlineData(209, 218)]
        [InlineData(145, 221)]
        [InlineData(197, 241)]
        [InlineData(250, 242)]
        [InlineData(186, 222)]
        [InlineData(189, 223)]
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
        [InlineData(125, FormInfo.Serie.GENERALFORMS, "FORM", "form_tab", true, false, FormInfo.SubSerie.SERIE_1)]
        [InlineData(786, FormInfo.Serie.GENERALFORMS, "FORM", "form_tab", true, false, FormInfo.SubSerie.SERIE_5)]
        [InlineData(800, FormInfo.Serie.GENERALFORMS, "GENERAL", "general_tab", true, false, FormInfo.SubSerie.SERIE_1)]
        [InlineData(900, FormInfo.Serie.SPECIALFORMS, "FORM", "form_tab", true, true, FormInfo.SubSerie.SERIE_2)]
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
        /// An attachment hangs under the form its main form's rules give, in the numbers of the
        /// main form's period; a form with no rule gets none.
        /// </summary>
        [Theory]
        [InlineData(102, 185, 187, true)]
        [InlineData(102, 620, 205, true)]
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

        /// <summary>
        /// Page captions: the overview's pages, yearly pages and plain pages.
        /// </summary>
        [Theory]
        [InlineData(1, 1, "Deklarationsblanketter")]
        [InlineData(1, 3, "")]
        [InlineData(774, 20, "2013")]
        [InlineData(630, 1, "Tax. 1995")]
        [InlineData(586, 20, "")]
        [InlineData(225, 3, "3")]
        public void PageCaptions(long formNo, int page, string caption)
        {
            Assert.Equal(caption, info.GetPageName(formNo, page));
        }

        /// <summary>
        /// Forms with their own caption (period 4 forms show their ordinary form's) and the rest
        /// without their "P_".
        /// </summary>
        [Theory]
        [InlineData("P_2P4", "2")]
        [InlineData("P_BAAB", "BAAb")]
        [InlineData("P_LONEKRAV", "Lönekrav")]
        [InlineData("P_CHECKLISTAINK3", "Checklista")]
        [InlineData("P_K10", "K10")]
        [InlineData("P_SAKNAS", "SAKNAS")]
        public void FormCaptions(string worksheetName, string caption)
        {
            Assert.Equal(caption, info.GetVisualFormName(worksheetName));
        }
    }
}
