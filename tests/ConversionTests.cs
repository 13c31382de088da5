using System;
using System.Collections.Generic;
using CoreConversionManager;
using CoreFormModel;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The field moves of the conversion base, as an application's conversion manager runs them
    /// while a return of an older version is loaded.
    /// </summary>
    public class ConversionTests
    {
        /// <summary>
        /// An application's conversion manager, as the conversion base sees it: form names to
        /// numbers, and a record of the calls the base makes back.
        /// </summary>
        private class RecordingManager : ConversionManager
        {
            public readonly List<string> Calls = new List<string>();
            public FormModel Model;
            public bool AllowRemove = true;

            public override long GetFormNo(string form)
            {
                switch (form)
                {
                    case "P_N3B": return 197;
                    case "P_K4": return 225;
                    case "P_K4NY": return 226;
                    case "P_R2": return 136;
                    default: return 0;
                }
            }

            public override void HandleMoveInto(long multNo, string controlNoFrom, string controlNoTo)
            {
                Calls.Add("move " + multNo + " " + controlNoFrom + " " + controlNoTo + (openToApplication ? "" : " " + conversion.formModel.Formlist.Count));
            }

            public override void SumWorksheetByName(string worksheetName, FormModel formModel, bool openToApplication = true)
            {
                Calls.Add("sum " + worksheetName);
            }

            public override List<long> GetSumOrder()
            {
                return new List<long> { 136, 197 };
            }

            public override bool CanRemoveForm(long formNo)
            {
                return AllowRemove;
            }

            public override void SetFormModel(FormModel formModel)
            {
                Model = formModel;
            }

            public override void RecreateTabItemsToWorksheet()
            {
                Calls.Add("tabs");
            }

            public override void InitializeNewlyCreatedForm(long formNo, long multNo, bool createParents, FormModel tmpModel)
            {
                Calls.Add("init " + formNo);
            }

            public override FormModel GetFormModel() { return Model; }
            public override List<object> GetSaveList(bool showLoadingDialog = false) { return new List<object>(); }
            public override List<object> GetLoadList(List<object> values, bool openToApplication = true) { return values; }
        }

        private static Form AddForm(FormModel model, long formNo, long multNo, int pages)
        {
            Form form = new Form();
            form.FormNo = formNo;
            form.MultNo = multNo;
            form.SerieNo = 1;
            form.Type = 1;
            for (int i = 0; i < pages; i++)
            {
                form.CreateStaticPage(formNo * 1000 + i * 5, 1);
            }
            model.Formlist.Add(form);
            return form;
        }

        private static Field SetValue(Form form, long controlNo, double? value, string text = "")
        {
            Page page = form.GetPage(controlNo / 1000);
            Field field = page.GetField(controlNo);
            if (field == null)
            {
                field = new Field(controlNo, "N");
                page.FieldList.Add(field);
            }
            field.GetCurrent().Value = value;
            field.GetCurrent().Text = text;
            return field;
        }

        private static FieldObject Get(FormModel model, long formNo, long multNo, long controlNo)
        {
            Field field = model.GetForm(formNo, multNo).GetPage(controlNo / 1000).GetField(controlNo);
            return field == null ? null : field.GetCurrent();
        }

        [Fact]
        public void FieldsMoveInEveryCopyAndNotesFollow()
        {
            FormModel model = new FormModel();
            Form first = AddForm(model, 197, 1, 2);
            Form second = AddForm(model, 197, 2, 2);
            SetValue(first, 197000012, 1500, "1500");
            SetValue(second, 197000012, 7, "7");
            SetValue(first, 197005007, null);
            RecordingManager manager = new RecordingManager();

            manager.ApplyConversion("2013.3.104 - 2013.4.101", new[] { "// flyttade fält", "", "P_N3B_1_12 -> P_N3B_2_7" }, true, ref model);

            Assert.Equal(1500, Get(model, 197, 1, 197005007).Value);
            Assert.Equal("1500", Get(model, 197, 1, 197005007).Text);
            Assert.Null(Get(model, 197, 1, 197000012).Value);
            Assert.Equal("", Get(model, 197, 1, 197000012).Text);
            Assert.Equal(7, Get(model, 197, 2, 197005007).Value);
            Assert.Equal(new[] { "move 1 P_N3B_1_12 P_N3B_2_7", "move 2 P_N3B_1_12 P_N3B_2_7", "sum P_N3B" }, manager.Calls.ToArray());
            Assert.Same(model, manager.Model);
        }

        [Fact]
        public void SumLinesAndSwapsReadBeforeTheyWrite()
        {
            FormModel model = new FormModel();
            Form n3b = AddForm(model, 197, 1, 1);
            Form r2 = AddForm(model, 136, 1, 1);
            SetValue(n3b, 197000001, 100);
            SetValue(n3b, 197000002, 50);
            SetValue(n3b, 197000003, 30);
            SetValue(n3b, 197000004, 4);
            SetValue(n3b, 197000005, 5);
            RecordingManager manager = new RecordingManager();

            manager.ApplyConversion("test", new[]
            {
                "P_N3B_1_1 + P_N3B_1_2 - P_N3B_1_3 -> P_R2_1_90",
                "P_N3B_1_4 -> P_N3B_1_5",
                "P_N3B_1_5 -> P_N3B_1_4"
            }, false, ref model);

            Assert.Equal(120, Get(model, 136, 1, 136000090).Value);
            Assert.Null(Get(model, 197, 1, 197000001).Value);
            Assert.Null(Get(model, 197, 1, 197000003).Value);
            Assert.Equal(5, Get(model, 197, 1, 197000004).Value);
            Assert.Equal(4, Get(model, 197, 1, 197000005).Value);
            Assert.Equal(new[] { "move 1 P_N3B_1_4 P_N3B_1_5 2", "move 1 P_N3B_1_5 P_N3B_1_4 2", "sum P_R2", "sum P_N3B" }, manager.Calls.ToArray());
            Assert.Null(manager.Model);
        }

        [Fact]
        public void WholeFormMovesToItsNewNumber()
        {
            FormModel model = new FormModel();
            Form old = AddForm(model, 225, 3, 2);
            AddForm(model, 226, 3, 2);
            SetValue(old, 225005011, 42, "42");
            RecordingManager manager = new RecordingManager();

            manager.ApplyConversion("NR BILAGOR", new[] { "P_K4 -> P_K4NY" }, true, ref model);

            Assert.Null(model.GetForm(225, 3));
            Assert.Equal(42, Get(model, 226, 3, 226005011).Value);
            Assert.Equal(new[] { "sum P_K4NY", "tabs" }, manager.Calls.ToArray());

            FormModel kept = new FormModel();
            SetValue(AddForm(kept, 225, 1, 1), 225000001, 1);
            AddForm(kept, 226, 1, 1);
            RecordingManager keeping = new RecordingManager();
            keeping.AllowRemove = false;
            keeping.ApplyConversion("NR BILAGOR", new[] { "P_K4 -> P_K4NY" }, true, ref kept);
            Assert.NotNull(kept.GetForm(225, 1));
            Assert.Equal(1, Get(kept, 226, 1, 226000001).Value);
        }

        [Fact]
        public void MalformedLineStopsTheConversion()
        {
            FormModel model = new FormModel();
            RecordingManager manager = new RecordingManager();
            Assert.Throws<FormatException>(() => manager.ApplyConversion("test", new[] { "P_N3B_1_1 -> " }, false, ref model));
            Assert.Throws<FormatException>(() => manager.ApplyConversion("test", new[] { "P_N3B_1_1 P_N3B_1_2" }, false, ref model));
        }
    }
}
