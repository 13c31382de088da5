using System;
using System.Collections;
using System.Collections.Generic;
using CoreFileSerializer;

namespace CoreFormModel
{
    /// <summary>
    /// All forms of one return. A form is known by its form number and its copy (mult) number;
    /// links between forms are kept on the forms as "formNo-enclNoInternal".
    /// </summary>
    [Serializable]
    public class FormModel
    {
        private ArrayList formlist = new ArrayList();
        private long type;

        public ArrayList Formlist
        {
            get { return formlist; }
            set { formlist = value; }
        }

        /// <summary>
        /// The kind of return the model holds; new forms take it over.
        /// </summary>
        public long Type
        {
            get { return type; }
            set { type = value; }
        }

        public Form GetForm(long formNo, long multNo)
        {
            for (int i = 0; i < formlist.Count; i++)
            {
                Form form = formlist[i] as Form;
                if (form != null && form.FormNo == formNo && form.MultNo == multNo)
                {
                    return form;
                }
            }
            return null;
        }

        /// <summary>
        /// The lowest copy number of the form, or 0 when the model has no such form.
        /// </summary>
        public long GetFirstMultNo(long formNo)
        {
            long first = 0;
            for (int i = 0; i < formlist.Count; i++)
            {
                Form form = formlist[i] as Form;
                if (form != null && form.FormNo == formNo && (first == 0 || form.MultNo < first))
                {
                    first = form.MultNo;
                }
            }
            return first;
        }

        /// <summary>
        /// The lowest copy number above multNo, or 0 when there is none.
        /// </summary>
        public long GetNextMultNo(long formNo, long multNo)
        {
            long next = 0;
            for (int i = 0; i < formlist.Count; i++)
            {
                Form form = formlist[i] as Form;
                if (form != null && form.FormNo == formNo && form.MultNo > multNo && (next == 0 || form.MultNo < next))
                {
                    next = form.MultNo;
                }
            }
            return next;
        }

        /// <summary>
        /// The highest copy number of the form, or 0 when the model has no such form.
        /// </summary>
        public long GetLastMultNo(long formNo)
        {
            long last = 0;
            for (int i = 0; i < formlist.Count; i++)
            {
                Form form = formlist[i] as Form;
                if (form != null && form.FormNo == formNo && form.MultNo > last)
                {
                    last = form.MultNo;
                }
            }
            return last;
        }

        public long GetNoOfFormMults(long formNo)
        {
            long count = 0;
            for (int i = 0; i < formlist.Count; i++)
            {
                Form form = formlist[i] as Form;
                if (form != null && form.FormNo == formNo)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// The highest internal attachment number in the series, 0 when the series is empty.
        /// </summary>
        public long GetLastEnclNoInternal(long serieNo)
        {
            long last = 0;
            for (int i = 0; i < formlist.Count; i++)
            {
                Form form = formlist[i] as Form;
                if (form != null && form.SerieNo == serieNo && form.EnclNoInternal > last)
                {
                    last = form.EnclNoInternal;
                }
            }
            return last;
        }

        public long GetLastEnclNoExternal(long serieNo)
        {
            long last = 0;
            for (int i = 0; i < formlist.Count; i++)
            {
                Form form = formlist[i] as Form;
                if (form != null && form.SerieNo == serieNo && form.EnclNoExternal > last)
                {
                    last = form.EnclNoExternal;
                }
            }
            return last;
        }

        /// <summary>
        /// The form of the given number whose internal attachment number in the series is
        /// enclNoInternal, or null.
        /// </summary>
        public Form GetFormEnclNoInternal(long enclNoInternal, long serieNo, long formNo)
        {
            for (int i = 0; i < formlist.Count; i++)
            {
                Form form = formlist[i] as Form;
                if (form != null && form.FormNo == formNo && form.SerieNo == serieNo && form.EnclNoInternal == enclNoInternal)
                {
                    return form;
                }
            }
            return null;
        }

        /// <summary>
        /// True when some copy of formNo is linked to some copy of toFormNo.
        /// </summary>
        public bool IsLinkedTo(long formNo, long toFormNo)
        {
            for (int i = 0; i < formlist.Count; i++)
            {
                Form form = formlist[i] as Form;
                if (form != null && form.FormNo == formNo && form.HasLink())
                {
                    for (int j = 0; j < formlist.Count; j++)
                    {
                        Form to = formlist[j] as Form;
                        if (to != null && to.FormNo == toFormNo && form.IsLinkedTo(to))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// True when the copy multNo of formNo is linked to the copy toMultNo of toFormNo.
        /// </summary>
        public bool IsLinkedTo(long formNo, long multNo, long toFormNo, long toMultNo)
        {
            Form form = GetForm(formNo, multNo);
            Form to = GetForm(toFormNo, toMultNo);
            if (form == null || to == null)
            {
                return false;
            }
            return form.IsLinkedTo(to);
        }

        /// <summary>
        /// The copy of formNo with the lowest copy number that is linked to linkedTo, or null.
        /// </summary>
        public Form GetFirstFormLinkedToForm(long formNo, Form linkedTo)
        {
            if (linkedTo == null)
            {
                return null;
            }
            long multNo = GetFirstMultNo(formNo);
            while (multNo != 0)
            {
                Form form = GetForm(formNo, multNo);
                if (form != null && form.IsLinkedTo(linkedTo))
                {
                    return form;
                }
                multNo = GetNextMultNo(formNo, multNo);
            }
            return null;
        }

        /// <summary>
        /// Adds a form with its pages, or returns the existing one of that number and copy.
        /// </summary>
        public Form CreateForm(long formNo, long multNo, long enclNoInternal, long enclNoExternal, string link, long serieNo, long aType)
        {
            Form form = GetForm(formNo, multNo);
            if (form == null)
            {
                form = new Form(formNo, multNo, enclNoInternal, enclNoExternal, link, serieNo, aType);
                formlist.Add(form);
            }
            return form;
        }

        /// <summary>
        /// Removes every copy of the form.
        /// </summary>
        public void DeleteForm(long formNo)
        {
            for (int i = formlist.Count - 1; i >= 0; i--)
            {
                Form form = formlist[i] as Form;
                if (form != null && form.FormNo == formNo)
                {
                    formlist.RemoveAt(i);
                }
            }
        }

        public void DeleteForm(long formNo, long multNo)
        {
            for (int i = formlist.Count - 1; i >= 0; i--)
            {
                Form form = formlist[i] as Form;
                if (form != null && form.FormNo == formNo && form.MultNo == multNo)
                {
                    formlist.RemoveAt(i);
                }
            }
        }

        public void DeleteForms()
        {
            formlist.Clear();
        }

        public void ResetModel()
        {
            formlist.Clear();
            type = 0;
        }

        /// <summary>
        /// The type, then every form's save list in a block of their own, framed by the block
        /// signs.
        /// </summary>
        public List<object> GetAsSaveList()
        {
            List<object> list = new List<object>();
            list.Add(FileSerializer.Constants.SIGN_START_BLOCK);
            list.Add(type.ToString());
            list.Add(FileSerializer.Constants.SIGN_START_BLOCK);
            for (int i = 0; i < formlist.Count; i++)
            {
                list.Add(((Form)formlist[i]).GetAsSaveList());
            }
            list.Add(FileSerializer.Constants.SIGN_END_BLOCK);
            list.Add(FileSerializer.Constants.SIGN_END_BLOCK);
            return list;
        }

        /// <summary>
        /// Reads the list as the serializer loads it: without the block signs, the forms as a
        /// nested list of lists. The forms read replace those the model held.
        /// </summary>
        public void FromSaveList(List<object> saveList)
        {
            int idx = 0;
            formlist.Clear();
            type = Int64.Parse((string)saveList[idx++]);
            List<object> forms = (List<object>)saveList[idx++];
            for (int i = 0; i < forms.Count; i++)
            {
                Form form = new Form();
                form.FromSaveList((List<object>)forms[i]);
                formlist.Add(form);
            }
        }
    }
}
