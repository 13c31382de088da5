/*
 * Round-trips forms, fields, links and tables through save lists and the file serializer. A save
 * list is nested lists of strings: models produce one with GetAsSaveList and rebuild from one with
 * FromSaveList, while FileSerializer writes such a list to a file and reads it back. SaveAndLoad
 * goes through a real file in a per-instance temporary folder that Dispose removes. Other tests
 * cover a block left open at end of file, damaged and absent files, link bookkeeping on one form
 * and the multiple and attachment number lookups of FormModel.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading.Tasks;
using CoreFileSerializer;
using CoreFormModel;
using CoreTableModel;
using Xunit;

namespace Tests
{
    public class FileSerializerTests : IDisposable
    {
        /// <summary>
        /// Not created here: SaveAndLoad asserts the file exists after Serialize, so Serialize
        /// creates the folder, while the damaged-file test creates it itself.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "sertest_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // The check is needed because a test may end without the folder ever being created.
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }

        /// <summary>
        /// Each form gets two static pages, formNo*1000 and formNo*1000+5, e.g. 190000 and 190005
        /// for form 190; the field numbers below are built on these.
        /// </summary>
        private static Form MakeForm(long formNo, long multNo, long enclNo)
        {
            Form form = new Form();
            form.FormNo = formNo;
            form.MultNo = multNo;
            form.EnclNoInternal = enclNo;
            form.EnclNoExternal = enclNo;
            form.SerieNo = 1;
            form.Type = 2;
            form.CreateStaticPage(formNo * 1000, 1);
            form.CreateStaticPage(formNo * 1000 + 5, 1);
            return form;
        }

        private static Field AddField(Form form, long pageNo, long fieldNo, string type, string text, double? value)
        {
            // The text, numeric value and flags go into the field's current value object; the
            // field is then added to the page looked up by number.
            Field field = new Field(fieldNo, type);
            FieldObject fo = field.GetCurrent();
            fo.Text = text;
            fo.Value = value;
            form.GetPage(pageNo).FieldList.Add(field);
            return field;
        }

        /// <summary>
        /// Goes through a real file, so the file format is tested and not only the in-memory lists.
        /// </summary>
        private List<object> SaveAndLoad(List<object> saveList)
        {
            string file = Path.Combine(dir, "deklaration.sk3");
            FileSerializer.Serialize(file, saveList);
            Assert.True(File.Exists(file));
            return FileSerializer.Deserialize(file, false);
        }

        [Fact]
        public void SavedDeclarationComesBackEqual()
        {
            FormModel model = new FormModel();
            // The fields mix a number marked as changed by the user, a zero meant to be shown, a
            // multi-line disabled read-only text with a default, and an empty field of type X, so
            // each flag and both null and non-null values go through the round trip.
            model.Type = 3;
            Form main = MakeForm(190, 1, 1);
            model.Formlist.Add(main);
            Field number = AddField(main, 190000, 190000010, "C", "1234", 1234.5);
            number.GetCurrent().IsUserChangedField = true;
            Field zero = AddField(main, 190000, 190000011, "C", "0", 0);
            zero.GetCurrent().ShowZero = true;
            Field text = AddField(main, 190005, 190005001, "A", "rad ett\nrad två", null);
            text.GetCurrent().IsEnabled = false;
            text.GetCurrent().IsReadOnly = true;
            text.GetCurrent().DefaultText = "standard";
            AddField(main, 190005, 190005002, "X", "", null);
            // Multiple 2 is added before multiple 1 and only it links to the main form; the link
            // checks after loading tell the two apart.
            Form copy2 = MakeForm(604, 2, 2);
            copy2.AddLink(main);
            model.Formlist.Add(copy2);
            model.Formlist.Add(MakeForm(604, 1, 3));

            TableModel tables = new TableModel();
            DataTable table = tables.CreateTable("Aktier", new[] { "Namn", "Antal" }, new object[] { typeof(string), typeof(double) });
            DataRow row = table.NewRow();
            row[0] = "Bolaget AB";
            row[1] = 100.0;
            table.Rows.Add(row);

            // Both models go into one file as separate top-level blocks and come back at the same
            // indexes.
            List<object> loaded = SaveAndLoad(new List<object> { model.GetAsSaveList(), tables.GetAsSaveList() });

            FormModel back = new FormModel();
            back.FromSaveList(loaded[0] as List<object>);
            Assert.Equal(3, back.Type);
            Assert.Equal(3, back.Formlist.Count);
            Form f = back.GetForm(190, 1);
            Assert.Equal(2, f.PageList.Count);
            Assert.Equal(190005, f.GetNextPageNo(190000));
            // Comparable flattens each form's own save list, so any field or flag lost on the way
            // changes the joined text; the asserts after it check a few values by name too.
            Assert.Equal(Comparable(main), Comparable(f));
            Assert.Equal(1234.5, f.GetPage(190000).GetField(190000010).GetCurrent().Value);
            Assert.True(f.GetPage(190000).GetField(190000011).GetCurrent().ShowZero);
            FieldObject t = f.GetPage(190005).GetField(190005001).GetCurrent();
            Assert.Equal("rad ett\nrad två", t.Text);
            Assert.Null(t.Value);
            Assert.False(t.IsEnabled);
            Assert.True(back.IsLinkedTo(604, 2, 190, 1));
            Assert.False(back.IsLinkedTo(604, 1, 190, 1));

            TableModel tablesBack = new TableModel();
            tablesBack.FromSaveList(loaded[1] as List<object>);
            DataTable t2 = tablesBack.GetTable("Aktier");
            Assert.Equal("Bolaget AB", t2.Rows[0][0]);
            Assert.Equal(100.0, t2.Rows[0][1]);
        }

        /// <summary>
        /// Joining with "|" turns a difference between two forms into one readable string in the
        /// assertion message.
        /// </summary>
        private static string Comparable(Form form)
        {
            List<string> lines = new List<string>();
            Flatten(form.GetAsSaveList(), lines);
            return string.Join("|", lines);
        }

        private static void Flatten(object o, List<string> lines)
        {
            // Walks nested lists depth-first in order and casts each leaf to string, so a save
            // list holding anything else throws here.
            if (o is List<object> list) foreach (object x in list) Flatten(x, lines);
            else lines.Add((string)o);
        }

        [Fact]
        public void FileEndingInsideABlockLoadsWhatItHas()
        {
            // A start-of-block mark with no end. The ten-second wait makes a reader that never
            // returns fail the test instead of hanging it; "a" stays at top level and the open
            // block comes back as a list holding "b".
            Task<List<object>> load = Task.Run(() => SaveAndLoad(new List<object> { "a", FileSerializer.Constants.SIGN_START_BLOCK, "b" }));

            Assert.True(load.Wait(TimeSpan.FromSeconds(10)));
            Assert.Equal("a", load.Result[0]);
            Assert.Equal(new List<object> { "b" }, load.Result[1]);
        }

        [Fact]
        public void MissingOrDamagedFileLoadsAsNothing()
        {
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "trasig.sk3");
            // Contents not in the saved format, and a path with no file, both load as null instead
            // of throwing.
            File.WriteAllText(file, "inte en zip");
            Assert.Null(FileSerializer.Deserialize(file, false));
            Assert.Null(FileSerializer.Deserialize(Path.Combine(dir, "saknas.sk3"), false));
        }

        [Fact]
        public void LinksBetweenForms()
        {
            // After a is unlinked, only c's link is left and reads "216-2", its form number and
            // attachment number; IsLinkedTo accepts either a form or a bare form number.
            Form a = MakeForm(604, 1, 7);
            Form b = MakeForm(182, 1, 1);
            Form c = MakeForm(216, 1, 2);
            b.AddLink(a);
            b.AddLink(c);
            Assert.True(b.IsLinkedTo(a));
            Assert.True(b.IsLinkedTo(216));
            Assert.False(b.IsLinkedTo(999));
            b.RemoveLink(a);
            Assert.Equal("216-2", b.Link);
            b.RemoveLink(c);
            Assert.False(b.HasLink());
        }

        [Fact]
        public void MultiplesAndAttachmentNumbers()
        {
            // Multiples are added as 3, 1, 2 with attachment numbers 13, 11, 12, so the lookups go
            // by multiple number, not list position; GetNextMultNo gives 0 after the last one, as
            // GetFirstMultNo does for an absent form.
            FormModel model = new FormModel();
            Form main = MakeForm(182, 1, 1);
            model.Formlist.Add(main);
            foreach (long m in new long[] { 3, 1, 2 })
            {
                Form f = MakeForm(604, m, 10 + m);
                if (m == 2) f.AddLink(main);
                model.Formlist.Add(f);
            }
            Assert.Equal(1, model.GetFirstMultNo(604));
            Assert.Equal(3, model.GetNextMultNo(604, 2));
            Assert.Equal(0, model.GetNextMultNo(604, 3));
            Assert.Equal(3, model.GetLastMultNo(604));
            Assert.Equal(0, model.GetFirstMultNo(605));
            Assert.Equal(3, model.GetNoOfFormMults(604));
            // 13 is the highest internal attachment number, held by multiple 3.
            Assert.Equal(13, model.GetLastEnclNoInternal(1));
            Assert.Equal(2, model.GetFormEnclNoInternal(12, 1, 604).MultNo);
            Assert.Equal(2, model.GetFirstFormLinkedToForm(604, main).MultNo);
            // Deleting multiple 2 also removes the only link to the main form; deleting by form
            // number alone then removes the remaining multiples, leaving only the main form.
            model.DeleteForm(604, 2);
            Assert.Null(model.GetFirstFormLinkedToForm(604, main));
            model.DeleteForm(604);
            Assert.Equal(0, model.GetNoOfFormMults(604));
            Assert.Single(model.Formlist);
        }
    }
}
