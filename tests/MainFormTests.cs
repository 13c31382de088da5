/*
 * Checks how a page built on MainForm stores and reads field values in a form model that the test
 * builds. AddForm adds a form copy with its pages to the model, and TestPage points the page at
 * that model. Each test writes with SetField, reads with GetField, GetXField and IsXSet, and
 * sometimes inspects the model's Page and Field objects directly. A control number is the page
 * number × 1000 plus the field number. A page reaches its form copy through the multiple number it
 * was built with.
 */
using CoreFormModel;
using CoreMainForm;
using Xunit;

namespace Tests
{
    /// <summary>
    /// A form page's values in the form model, as the page classes read and write them by
    /// control number while no control is shown.
    /// </summary>
    public class MainFormTests
    {
        /// <summary>
        /// A page of the program, working on its own model as WinSkattForm works on the
        /// program's.
        /// </summary>
        private class TestPage : MainForm
        {
            private readonly FormModel model;

            public TestPage(FormModel model, long pageNo, long multNo) : base(pageNo, multNo)
            {
                this.model = model;
            }

            public override FormModel FormModel
            {
                get { return model; }
            }
        }

        /// <summary>
        /// Pages are numbered formNo × 1000, then + 5, + 10 and so on, so AddForm(model, 102, 1, 2)
        /// gives pages 102000 and 102005 in PageList order.
        /// </summary>
        private static Form AddForm(FormModel model, long formNo, long multNo, int pages)
        {
            Form form = new Form();
            form.FormNo = formNo;
            form.MultNo = multNo;
            for (int i = 0; i < pages; i++)
            {
                form.CreateStaticPage(formNo * 1000 + i * 5, 1);
            }
            model.Formlist.Add(form);
            return form;
        }

        [Fact]
        public void ControlNameGivesItsFieldNumber()
        {
            // A numeric control name gives its last three digits. A named control gives its final
            // number, 19 in P_N3A_2_19, and an added _PERIOD does not change that.
            Assert.Equal(42, MainForm.ControlNoToFieldNo("102005042"));
            Assert.Equal(19, MainForm.ControlNoToFieldNo("P_N3A_2_19"));
            Assert.Equal(19, MainForm.ControlNoToFieldNo("P_N3A_2_19_PERIOD"));
        }

        [Fact]
        public void FieldValuesGoToTheModelAndBack()
        {
            FormModel model = new FormModel();
            Form form = AddForm(model, 102, 1, 2);
            TestPage page = new TestPage(model, 102000, 1);

            // 102005042 lands on the second page, 102005, as field 42, which the check on
            // PageList[1] confirms.
            page.SetField(102005042, 1500.0);
            page.SetField(102000010, "Anna Andersson");
            // X reads back as 1 and the text 1 234 as 1234, while a name reads as 0, so GetField
            // turns text into a number where it can.
            page.SetField(102000011, "X");
            page.SetField(102000012, "1 234");

            Assert.Equal(1500, page.GetField(102005042));
            Assert.Equal(1500, ((CoreFormModel.Page)form.PageList[1]).GetField(42).GetCurrent().Value);
            Assert.Equal("Anna Andersson", page.GetXField(102000010));
            Assert.Equal(0, page.GetField(102000010));
            Assert.True(page.IsXSet(102000011));
            Assert.Equal(1, page.GetField(102000011));
            Assert.Equal(1234, page.GetField(102000012));

            // Writing null clears both the value and the text.
            page.SetField(102005042, null);
            Assert.Equal(0, page.GetField(102005042));
            Assert.Equal("", page.GetXField(102005042));
        }

        /// <summary>
        /// A check box's field (type C) takes back its tick from the values that StoreCtrlData
        /// logs for undo and redo (an int, the old double, null).
        /// </summary>
        [Fact]
        public void CheckBoxFieldTakesBackItsTickOnUndoAndRedo()
        {
            FormModel model = new FormModel();
            Form form = AddForm(model, 102, 1, 1);
            TestPage page = new TestPage(model, 102000, 1);
            ((CoreFormModel.Page)form.PageList[0]).FieldList.Add(new Field(11, "C"));

            page.SetField(102000011, 1);
            Assert.True(page.IsXSet(102000011));
            page.SetField(102000011, null);
            Assert.False(page.IsXSet(102000011));
            page.SetField(102000011, (double?)1);
            Assert.True(page.IsXSet(102000011));
            page.SetField(102000011, 0);
            Assert.False(page.IsXSet(102000011));
            Assert.Equal(0, page.GetField(102000011));

            // Field 12 has no type C, so the int 1 is kept as the text 1.
            page.SetField(102000012, 1);
            Assert.Equal("1", page.GetXField(102000012));
        }

        [Fact]
        public void FieldsAreKeptInFieldNumberOrder()
        {
            FormModel model = new FormModel();
            Form form = AddForm(model, 102, 1, 1);
            TestPage page = new TestPage(model, 102000, 1);

            // Fields are written as 30, 10, 20 and then 10 again. The list keeps one field per
            // number in sorted order, and the second write to 10 replaces 1 with 4.
            page.SetField(102000030, 3.0);
            page.SetField(102000010, 1.0);
            page.SetField(102000020, 2.0);
            page.SetField(102000010, 4.0);

            CoreFormModel.Page modelPage = (CoreFormModel.Page)form.PageList[0];
            Assert.Equal(3, modelPage.FieldList.Count);
            Assert.Equal(new long[] { 10, 20, 30 }, new[] { ((Field)modelPage.FieldList[0]).FieldNo, ((Field)modelPage.FieldList[1]).FieldNo, ((Field)modelPage.FieldList[2]).FieldNo });
            Assert.Equal(4, page.GetField(102000010));
        }

        [Fact]
        public void MultiplesKeepTheirOwnValues()
        {
            FormModel model = new FormModel();
            AddForm(model, 187, 1, 1);
            AddForm(model, 187, 3, 1);
            TestPage first = new TestPage(model, 187000, 1);
            TestPage third = new TestPage(model, 187000, 3);

            first.SetField(187000950, 1.0);
            // A multiple argument of 0 writes to the page's own copy, here 3. A non-zero argument
            // writes to that copy, so first puts 5 into copy 3.
            third.SetField(187000950, 2.0, 0);
            first.SetField(187000951, 5.0, 3);

            Assert.Equal(1, first.GetField(187000950));
            Assert.Equal(2, first.GetField(187000950, 3));
            Assert.Equal(2, third.GetField(187000950));
            Assert.Equal(5, third.GetField(187000951));
            Assert.Equal(0, first.GetField(187000951));

            // Copies 1 and 3 exist, so the lowest free number is 2.
            Assert.Equal(2, first.GetFirstFreeMultNoInForm(187));
            Assert.True(first.FormExist(187));
            Assert.False(first.FormExist(187, 2));
            Assert.False(first.FormExist(188));
        }

        [Fact]
        public void MissingFormPageOrFieldGivesEmptyValuesAndTakesNone()
        {
            FormModel model = new FormModel();
            AddForm(model, 102, 1, 1);
            TestPage page = new TestPage(model, 102000, 1);

            // Form 110 is not in the model and page 102010 was never created, so both writes are
            // dropped and later reads give 0 or an empty text.
            page.SetField(110000026, 7.0);
            page.SetField(102010005, 7.0);

            Assert.Equal(0, page.GetField(110000026));
            Assert.Equal("", page.GetXField(110000026));
            Assert.Equal(0, page.GetField(102010005));
            Assert.Equal(0, page.GetField(102000099));
            Assert.False(page.IsUserChangedField(102000099));
        }

        [Fact]
        public void APageGivesItsFieldsByEitherNumberAndEmptyWhenNeverWritten()
        {
            FormModel model = new FormModel();
            Form form = AddForm(model, 585, 1, 1);
            TestPage page = new TestPage(model, 585000, 1);
            page.SetField(585000002, "Hyreshuset");

            // Page.GetField accepts either the field number or the full control number and returns
            // the same object. A field never written still comes back as an object, with empty
            // text and no value.
            Page first = form.GetPage(form.GetFirstPageNo());
            Assert.Equal("Hyreshuset", first.GetField(2).GetCurrent().Text);
            Assert.Same(first.GetField(2), first.GetField(585000002));
            Assert.Equal("", first.GetField(3).GetCurrent().Text);
            Assert.Null(first.GetField(585000055).GetCurrent().Value);
        }
    }
}
