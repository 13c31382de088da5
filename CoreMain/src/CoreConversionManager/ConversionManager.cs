using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using CoreFormModel;
using CoreSharedResources;
using CoreUtilities;

namespace CoreConversionManager
{
    /// <summary>
    /// The conversion that runs at the moment: its name, its lines and the form model it works
    /// on.
    /// </summary>
    public class Conversion
    {
        public string name = "";
        public List<string> lines = new List<string>();
        public FormModel formModel;
    }

    /// <summary>
    /// The base of an application's conversion manager: it builds the save list of a return and
    /// turns a loaded one back into objects (both left to the application), and it moves the
    /// fields of a return saved by an older version to where the current version keeps them.
    ///
    /// A conversion is a list of lines, read from Resources\Textfiles\Conversions\&lt;name&gt;.pg1:
    /// "from -&gt; to" moves a field, where a field is written P_&lt;form&gt;_&lt;page&gt;_&lt;field&gt; (page
    /// counted from 1; P_N3B_2_7 is field 7 on the second page of N3B); "a + b - c -&gt; to" puts
    /// the sum of several fields into one; "P_&lt;form&gt; -&gt; P_&lt;form&gt;" moves every field of one
    /// form to the same places on another. Lines starting with "//" and blank lines are skipped.
    /// Each copy of a form is converted into the same copy of the target form.
    /// </summary>
    public abstract class ConversionManager
    {
        protected static ConversionManager instance;

        /// <summary>
        /// Whether the conversion works on the return open in the application (true) or on a
        /// form model of its own (false), such as a file that is imported.
        /// </summary>
        protected bool openToApplication = true;

        public Conversion conversion;

        public static ConversionManager Instance
        {
            get { return instance; }
        }

        public abstract void InitializeNewlyCreatedForm(long formNo, long multNo, bool createParents, FormModel tmpModel);
        public abstract void SumWorksheetByName(string worksheetName, FormModel formModel, bool openToApplication = true);
        public abstract List<long> GetSumOrder();
        public abstract bool CanRemoveForm(long formNo);
        public abstract FormModel GetFormModel();
        public abstract void SetFormModel(FormModel formModel);

        /// <summary>
        /// The window that owns what the conversion shows.
        /// </summary>
        public virtual Window GetMainWindow()
        {
            return ApplicationRoot.MainWindow;
        }

        public abstract void RecreateTabItemsToWorksheet();
        public abstract long GetFormNo(string form);
        public abstract List<object> GetSaveList(bool showLoadingDialog = false);
        public abstract List<object> GetLoadList(List<object> values, bool openToApplication = true);

        /// <summary>
        /// Moves what belongs to a field besides its value, such as calculation notes, from one
        /// field to the other.
        /// </summary>
        public abstract void HandleMoveInto(long multNo, string controlNoFrom, string controlNoTo);

        /// <summary>
        /// Runs the named conversion on the form model. worksheetName, when given, is the only
        /// worksheet summed afterwards; otherwise each form the conversion wrote into is summed.
        /// </summary>
        public void HandleConversion(string conversionName, bool openToApplication, ref FormModel formModel, string worksheetName = "")
        {
            ApplyConversion(conversionName, ReadConversionFile(conversionName), openToApplication, ref formModel, worksheetName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<string> ReadConversionFile(string conversionName)
        {
            List<string> lines = new List<string>();
            string path = ApplicationRoot.ApplicationPath + "\\Resources\\Textfiles\\Conversions\\" + conversionName + ".pg1";
            if (!File.Exists(path))
            {
                return lines;
            }
            using (StreamReader reader = new StreamReader(FileUtilities.DecryptFile(path)))
            {
                string line = reader.ReadLine();
                while (line != null)
                {
                    lines.Add(line);
                    line = reader.ReadLine();
                }
            }
            return lines;
        }

        /// <summary>
        /// A field named in a conversion line.
        /// </summary>
        protected class FieldRef
        {
            public string Text;
            public long FormNo;
            public long PageNo;
            public long ControlNo;
            public string FormName;
        }

        private class Term
        {
            public FieldRef Field;
            public double Sign;
        }

        private class Pending
        {
            public long FormNo;
            public long MultNo;
            public long ControlNo;
            public List<FieldObject> Source;
            public string Type;
            public double? Sum;
            public Form Template;
        }

        /// <summary>
        /// Reads P_&lt;form&gt;_&lt;page&gt;_&lt;field&gt;, or P_&lt;form&gt; alone for a whole form.
        /// </summary>
        protected FieldRef ParseRef(string text)
        {
            text = text.Trim();
            string[] parts = text.Split('_');
            if (parts.Length < 2)
            {
                throw new FormatException("Fältet " + text + " saknar blankett.");
            }
            FieldRef fieldRef = new FieldRef();
            fieldRef.Text = text;
            fieldRef.FormName = parts[0] + "_" + parts[1];
            fieldRef.FormNo = GetFormNo(fieldRef.FormName);
            if (parts.Length >= 4)
            {
                fieldRef.PageNo = fieldRef.FormNo * 1000 + (long.Parse(parts[2]) - 1) * 5;
                fieldRef.ControlNo = fieldRef.PageNo * 1000 + long.Parse(parts[3]);
            }
            return fieldRef;
        }

        private List<Term> ParseTerms(string text)
        {
            List<Term> terms = new List<Term>();
            double sign = 1;
            int start = 0;
            for (int i = 0; i <= text.Length; i++)
            {
                if (i == text.Length || text[i] == '+' || text[i] == '-')
                {
                    string part = text.Substring(start, i - start).Trim();
                    if (part.Length != 0)
                    {
                        Term term = new Term();
                        term.Field = ParseRef(part);
                        term.Sign = sign;
                        terms.Add(term);
                    }
                    if (i < text.Length)
                    {
                        sign = text[i] == '-' ? -1 : 1;
                    }
                    start = i + 1;
                }
            }
            return terms;
        }

        /// <summary>
        /// The field of the control number on the page; pages hold their fields under the full
        /// control number or under the field part alone.
        /// </summary>
        protected static Field FindField(Page page, long controlNo)
        {
            if (page == null)
            {
                return null;
            }
            return page.GetField(controlNo) ?? page.GetField(controlNo % 1000);
        }

        private static Page FindPage(Form form, long pageNo)
        {
            return form == null ? null : form.GetPage(pageNo);
        }

        private List<long> GetMultNos(FormModel formModel, long formNo)
        {
            List<long> multNos = new List<long>();
            for (long multNo = formModel.GetFirstMultNo(formNo); multNo != 0; multNo = formModel.GetNextMultNo(formNo, multNo))
            {
                multNos.Add(multNo);
            }
            return multNos;
        }

        /// <summary>
        /// The copy of the form, created (with the series and type of the template form) when
        /// it is missing.
        /// </summary>
        private Form GetOrCreateForm(FormModel formModel, long formNo, long multNo, Form template, ref bool formsChanged)
        {
            Form form = formModel.GetForm(formNo, multNo);
            if (form == null)
            {
                form = formModel.CreateForm(formNo, multNo, 0, 0, "", template.SerieNo, template.Type);
                InitializeNewlyCreatedForm(formNo, multNo, true, formModel);
                formsChanged = true;
            }
            return form;
        }

        /// <summary>
        /// The number a new field of the control number gets on the page, in the page's own
        /// way of numbering its fields.
        /// </summary>
        private static long NewFieldNo(Page page, long controlNo)
        {
            for (int i = 0; i < page.FieldList.Count; i++)
            {
                if (((Field)page.FieldList[i]).FieldNo < 1000)
                {
                    return controlNo % 1000;
                }
            }
            return controlNo;
        }

        private static List<FieldObject> CopyValues(List<FieldObject> values)
        {
            List<FieldObject> copy = new List<FieldObject>();
            for (int i = 0; i < values.Count; i++)
            {
                copy.Add(new FieldObject(values[i]));
            }
            return copy;
        }

        /// <summary>
        /// Gives the field of the control number on the page the values, adding the field when
        /// the page lacks it.
        /// </summary>
        private static void CopyField(List<FieldObject> values, string type, Page page, long controlNo)
        {
            Field target = FindField(page, controlNo);
            if (target == null)
            {
                target = new Field(NewFieldNo(page, controlNo), type);
                page.FieldList.Add(target);
            }
            target.FieldObjects.Clear();
            target.FieldObjects.AddRange(CopyValues(values));
        }

        /// <summary>
        /// Runs the conversion lines on the form model: every value is read first, then the
        /// fields read are cleared, and then the values are written, so a line may fill a field
        /// that another line empties. After the moves the forms written into are summed, and the
        /// application is handed the model.
        /// </summary>
        public void ApplyConversion(string conversionName, IList<string> lines, bool openToApplication, ref FormModel formModel, string worksheetName = "")
        {
            this.openToApplication = openToApplication;
            conversion = new Conversion();
            conversion.name = conversionName;
            conversion.lines = new List<string>(lines);
            conversion.formModel = formModel;

            List<Pending> writes = new List<Pending>();
            List<Field> cleared = new List<Field>();
            List<string[]> movesInto = new List<string[]>();
            List<long> movesIntoMultNo = new List<long>();
            List<string> summed = new List<string>();
            List<long[]> formMoves = new List<long[]>();
            bool formsChanged = false;

            for (int n = 0; n < lines.Count; n++)
            {
                string line = lines[n].Trim();
                if (line.Length == 0 || line.StartsWith("//"))
                {
                    continue;
                }
                string[] sides = line.Split(new string[] { "->" }, StringSplitOptions.None);
                if (sides.Length != 2 || sides[0].Trim().Length == 0 || sides[1].Trim().Length == 0)
                {
                    throw new FormatException("Rad " + (n + 1) + " i konverteringen " + conversionName + " är felaktig: " + line);
                }
                FieldRef to = ParseRef(sides[1]);
                List<Term> terms = ParseTerms(sides[0]);
                if (!summed.Contains(to.FormName))
                {
                    summed.Add(to.FormName);
                }
                if (to.ControlNo == 0)
                {
                    formMoves.Add(new long[] { terms[0].Field.FormNo, to.FormNo });
                    continue;
                }
                long fromFormNo = terms[0].Field.FormNo;
                List<long> multNos = GetMultNos(formModel, fromFormNo);
                for (int m = 0; m < multNos.Count; m++)
                {
                    long multNo = multNos[m];
                    Form fromForm = formModel.GetForm(fromFormNo, multNo);
                    Pending pending = new Pending();
                    pending.FormNo = to.FormNo;
                    pending.MultNo = multNo;
                    pending.ControlNo = to.ControlNo;
                    pending.Template = fromForm;
                    if (terms.Count == 1 && terms[0].Sign > 0)
                    {
                        Field source = FindField(FindPage(fromForm, terms[0].Field.PageNo), terms[0].Field.ControlNo);
                        if (source == null)
                        {
                            continue;
                        }
                        pending.Source = CopyValues(source.FieldObjects);
                        pending.Type = source.Type;
                        cleared.Add(source);
                        movesInto.Add(new string[] { terms[0].Field.Text, to.Text });
                        movesIntoMultNo.Add(multNo);
                    }
                    else
                    {
                        double sum = 0;
                        bool any = false;
                        for (int t = 0; t < terms.Count; t++)
                        {
                            Form termForm = formModel.GetForm(terms[t].Field.FormNo, multNo);
                            Field source = FindField(FindPage(termForm, terms[t].Field.PageNo), terms[t].Field.ControlNo);
                            if (source == null)
                            {
                                continue;
                            }
                            cleared.Add(source);
                            double? value = source.GetCurrent().Value;
                            if (value != null)
                            {
                                sum += terms[t].Sign * value.Value;
                                any = true;
                            }
                        }
                        if (!any)
                        {
                            continue;
                        }
                        pending.Sum = sum;
                    }
                    writes.Add(pending);
                }
            }

            for (int i = 0; i < cleared.Count; i++)
            {
                cleared[i].Clear();
            }

            for (int i = 0; i < writes.Count; i++)
            {
                Pending pending = writes[i];
                Form form = GetOrCreateForm(formModel, pending.FormNo, pending.MultNo, pending.Template, ref formsChanged);
                Page page = FindPage(form, pending.ControlNo / 1000);
                if (page == null)
                {
                    continue;
                }
                if (pending.Source != null)
                {
                    CopyField(pending.Source, pending.Type, page, pending.ControlNo);
                }
                else
                {
                    Field target = FindField(page, pending.ControlNo);
                    if (target == null)
                    {
                        target = new Field(NewFieldNo(page, pending.ControlNo), "");
                        page.FieldList.Add(target);
                    }
                    target.GetCurrent().Value = pending.Sum;
                    target.GetCurrent().Text = "";
                }
            }

            for (int i = 0; i < movesInto.Count; i++)
            {
                HandleMoveInto(movesIntoMultNo[i], movesInto[i][0], movesInto[i][1]);
            }

            for (int i = 0; i < formMoves.Count; i++)
            {
                MoveForm(formModel, formMoves[i][0], formMoves[i][1], ref formsChanged);
            }

            SumConverted(formModel, worksheetName.Length != 0 ? new List<string> { worksheetName } : summed, openToApplication);

            if (openToApplication)
            {
                SetFormModel(formModel);
                if (formsChanged)
                {
                    RecreateTabItemsToWorksheet();
                }
            }
            conversion.formModel = null;
        }

        /// <summary>
        /// Moves every field of each copy of one form to the same page and field of the same copy
        /// of another, and removes the old form where the application allows it.
        /// </summary>
        private void MoveForm(FormModel formModel, long fromFormNo, long toFormNo, ref bool formsChanged)
        {
            List<long> multNos = GetMultNos(formModel, fromFormNo);
            for (int m = 0; m < multNos.Count; m++)
            {
                Form fromForm = formModel.GetForm(fromFormNo, multNos[m]);
                Form toForm = GetOrCreateForm(formModel, toFormNo, multNos[m], fromForm, ref formsChanged);
                for (int p = 0; p < fromForm.PageList.Count && p < toForm.PageList.Count; p++)
                {
                    Page fromPage = (Page)fromForm.PageList[p];
                    Page toPage = (Page)toForm.PageList[p];
                    for (int f = 0; f < fromPage.FieldList.Count; f++)
                    {
                        Field source = (Field)fromPage.FieldList[f];
                        long fieldPart = source.FieldNo % 1000;
                        CopyField(source.FieldObjects, source.Type, toPage, toPage.PageNo * 1000 + fieldPart);
                    }
                }
                if (CanRemoveForm(fromFormNo))
                {
                    formModel.DeleteForm(fromFormNo, multNos[m]);
                    formsChanged = true;
                }
            }
        }

        /// <summary>
        /// Sums the worksheets, in the application's summing order where it has one.
        /// </summary>
        private void SumConverted(FormModel formModel, List<string> worksheetNames, bool openToApplication)
        {
            List<string> ordered = new List<string>();
            List<long> order = GetSumOrder();
            for (int i = 0; order != null && i < order.Count; i++)
            {
                for (int k = 0; k < worksheetNames.Count; k++)
                {
                    if (GetFormNo(worksheetNames[k]) == order[i] && !ordered.Contains(worksheetNames[k]))
                    {
                        ordered.Add(worksheetNames[k]);
                    }
                }
            }
            for (int k = 0; k < worksheetNames.Count; k++)
            {
                if (!ordered.Contains(worksheetNames[k]) && worksheetNames[k].Length != 0)
                {
                    ordered.Add(worksheetNames[k]);
                }
            }
            for (int i = 0; i < ordered.Count; i++)
            {
                SumWorksheetByName(ordered[i], formModel, openToApplication);
            }
        }
    }
}
