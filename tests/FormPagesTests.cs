/*
 * Runs page calculations of several form pages against a form model that the test builds, with no
 * control shown. ModelWith gives a model holding one copy of a form with its pages. Each nested
 * page class passes its page number to its base and overrides FormModel, so the page reads and
 * writes that model. A test writes fields by control number, calls ProcessControl for the field it
 * leaves or SumAll for the page, then reads the derived fields back.
 */
using CoreFormModel;
using Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Page calculations as the form pages run them when the user leaves a field
    /// (ProcessControl) or the page is summed (SumAll), on values in a form model. Each page
    /// works on the test's model, as a page of the program works on the program's.
    /// </summary>
    public class FormPagesTests
    {
        /// <summary>
        /// Page numbers are formNo × 1000 plus 5 per page, so ModelWith(620, 2) gives pages 620000
        /// and 620005. A control number is the page number × 1000 plus the field number, so
        /// 620005012 is field 12 on page 620005.
        /// </summary>
        private static FormModel ModelWith(long formNo, int pages)
        {
            FormModel model = new FormModel();
            Form form = new Form();
            form.FormNo = formNo;
            form.MultNo = 1;
            for (int i = 0; i < pages; i++)
            {
                form.CreateStaticPage(formNo * 1000 + i * 5, 1);
            }
            model.Formlist.Add(form);
            return model;
        }

        private class MileageLog : P_KORJOURNALSPEC_1
        {
            private readonly FormModel model;

            public MileageLog(FormModel model) : base(850000, 1)
            {
                this.model = model;
            }

            /// <summary>
            /// Overriding FormModel is what points the inherited field reads and writes at the
            /// model the test filled.
            /// </summary>
            public override FormModel FormModel
            {
                get { return model; }
            }
        }

        private class K4Dialog : P_K4DIALOG_2
        {
            private readonly FormModel model;

            public K4Dialog(FormModel model) : base(226005, 1)
            {
                this.model = model;
            }

            public override FormModel FormModel
            {
                get { return model; }
            }
        }

        private class Bk10Page2 : P_BK10_2
        {
            private readonly FormModel model;

            public Bk10Page2(FormModel model) : base(620005, 1)
            {
                this.model = model;
            }

            public override FormModel FormModel
            {
                get { return model; }
            }
        }

        private class Return2 : P_2_1
        {
            private readonly FormModel model;

            public Return2(FormModel model) : base(135000, 1)
            {
                this.model = model;
            }

            public override FormModel FormModel
            {
                get { return model; }
            }
        }

        [Fact]
        public void MileageLogRowsGiveTheirDistanceAndTheTotal()
        {
            MileageLog page = new MileageLog(ModelWith(850, 1));
            page.SetField(850000014, 12000.0);
            page.SetField(850000015, 12350.0);
            page.ProcessControl(850000015);
            page.SetField(850000024, 12350.0);
            page.SetField(850000025, 12400.0);
            page.ProcessControl(850000024);

            // Each row's distance is end minus start: 12 350 − 12 000 = 350 goes into field 16,
            // and 12 400 − 12 350 = 50 into field 26. Total field 236 holds 350 + 50 = 400, so
            // ProcessControl refreshes the total as well as the row.
            Assert.Equal(350, page.GetField(850000016));
            Assert.Equal(50, page.GetField(850000026));
            Assert.Equal(400, page.GetField(850000236));
        }

        [Fact]
        public void K4RowSplitsTheResultIntoGainOrLoss()
        {
            K4Dialog page = new K4Dialog(ModelWith(226, 2));
            page.SetField(226005172, 10000.0);
            page.SetField(226005173, 12500.0);
            page.ProcessControl(226005172);

            // The difference 12 500 − 10 000 = 2 500 goes to field 175 while field 174 stays 0, so
            // only one of the two columns gets the amount.
            Assert.Equal(0, page.GetField(226005174));
            Assert.Equal(2500, page.GetField(226005175));
        }

        [Fact]
        public void K4DittoMarkCopiesTheRowAbove()
        {
            K4Dialog page = new K4Dialog(ModelWith(226, 2));
            page.SetField(226005170, "Aktie AB");
            // A lone double quote in field 177 is replaced, on ProcessControl, by the text of
            // field 170 on the row above.
            page.SetField(226005177, "\"");
            page.ProcessControl(226005177);

            Assert.Equal("Aktie AB", page.GetXField(226005177));
        }

        [Fact]
        public void K4DateColumnIsWrittenOutOrCleared()
        {
            K4Dialog page = new K4Dialog(ModelWith(226, 2));
            page.SetField(226005171, "130215");
            page.ProcessControl(226005171);
            page.SetField(226005178, "20131345");
            page.ProcessControl(226005178);

            // The six digits 130215 are written out as 2013-02-15. The eight digits 20131345 have
            // month 13, so that field is cleared to an empty text.
            Assert.Equal("2013-02-15", page.GetXField(226005171));
            Assert.Equal("", page.GetXField(226005178));
        }

        [Fact]
        public void Return2KeepsTypedAdjustmentsWithoutLinkedBpbf()
        {
            Return2 page = new Return2(ModelWith(135, 1));
            page.SetField(135000012, 5000.0);
            page.SetField(135000013, 3000.0);
            // With no linked form in the model, the typed 5 000 and 3 000 are expected to stay as
            // they are.
            page.GetValuesFromBPBF();

            Assert.Equal(5000, page.GetField(135000012));
            Assert.Equal(3000, page.GetField(135000013));
        }

        [Fact]
        public void Bk10PageTwoTakesTheShareOfTheRemainder()
        {
            FormModel model = ModelWith(620, 2);
            Bk10Page2 page = new Bk10Page2(model);
            page.SetField(620005001, 100000.0);
            page.SetField(620005002, 20000.0);
            page.SetField(620005003, 10000.0);
            page.SetField(620005012, 1.0);
            page.SetField(620005013, 4.0);
            // Field 208 lives on page 620000, the form's first page, so SumAll reads across the
            // pages of the same form copy.
            page.SetField(620000208, 5000.0);
            // Traced: 100 000 − 20 000 − 10 000 = 70 000 goes into field 10. Fields 12 and 13 give
            // the share 1/4, so 70 000 × 1/4 = 17 500 goes into fields 14 and 51. Field 53 gets 22
            // 500, which is 17 500 plus the 5 000 of field 208.
            page.SumAll();

            Assert.Equal(70000, page.GetField(620005010));
            Assert.Equal(17500, page.GetField(620005014));
            Assert.Equal(17500, page.GetField(620005051));
            Assert.Equal(22500, page.GetField(620005053));
        }
    }
}
