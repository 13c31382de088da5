using System;
using System.Collections;
using System.Collections.Generic;
using CoreFileSerializer;

namespace CoreFormModel
{
    /// <summary>
    /// One page of a form and its fields, kept in FieldList in field-number order.
    /// </summary>
    [Serializable]
    public class Page
    {
        private long formNo;
        private long pageNo;
        private long type;
        private ArrayList fieldList = new ArrayList();

        public Page() { }

        public Page(long aPageNo, long aType)
        {
            pageNo = aPageNo;
            type = aType;
            formNo = aPageNo / 1000;
        }

        public Page(long aFormNo, long aPageNo, long aType)
        {
            formNo = aFormNo;
            pageNo = aPageNo;
            type = aType;
        }

        public long FormNo
        {
            get { return formNo; }
            set { formNo = value; }
        }

        public long PageNo
        {
            get { return pageNo; }
            set { pageNo = value; }
        }

        public long Type
        {
            get { return type; }
            set { type = value; }
        }

        public ArrayList FieldList
        {
            get { return fieldList; }
            set { fieldList = value; }
        }

        /// <summary>
        /// The field with the given number, its number on the page or a whole control number
        /// (2 or 585000002). The program reads a page as holding every field of its template, so
        /// a field that was never written is added empty.
        /// </summary>
        public Field GetField(long fieldNo)
        {
            Field field = FindField(fieldNo);
            if (field == null)
            {
                field = new Field(fieldNo % 1000, "");
                int index = 0;
                while (index < fieldList.Count && ((Field)fieldList[index]).FieldNo % 1000 < fieldNo % 1000)
                {
                    index++;
                }
                fieldList.Insert(index, field);
            }
            return field;
        }

        /// <summary>
        /// The field with the given number (on the page, or a whole control number), or null when
        /// it has not been written.
        /// </summary>
        public Field FindField(long fieldNo)
        {
            for (int i = 0; fieldList != null && i < fieldList.Count; i++)
            {
                Field field = fieldList[i] as Field;
                if (field != null && field.FieldNo % 1000 == fieldNo % 1000)
                {
                    return field;
                }
            }
            return null;
        }

        /// <summary>
        /// Empties the values of every field; the fields themselves stay.
        /// </summary>
        public void ClearFields()
        {
            for (int i = 0; fieldList != null && i < fieldList.Count; i++)
            {
                Field field = fieldList[i] as Field;
                if (field != null)
                {
                    field.Clear();
                }
            }
        }

        /// <summary>
        /// Form number, page number and type, then the fields in a block of their own, framed by
        /// the block signs, as Form.GetAsSaveList nests its pages.
        /// </summary>
        public List<object> GetAsSaveList()
        {
            List<object> list = new List<object>();
            list.Add(FileSerializer.Constants.SIGN_START_BLOCK);
            list.Add(formNo.ToString());
            list.Add(pageNo.ToString());
            list.Add(type.ToString());
            list.Add(FileSerializer.Constants.SIGN_START_BLOCK);
            for (int i = 0; i < fieldList.Count; i++)
            {
                list.Add(((Field)fieldList[i]).GetAsSaveList());
            }
            list.Add(FileSerializer.Constants.SIGN_END_BLOCK);
            list.Add(FileSerializer.Constants.SIGN_END_BLOCK);
            return list;
        }

        /// <summary>
        /// Reads the list as the serializer loads it: without the block signs, the fields as a
        /// nested list of lists. The fields are added to those already on the page.
        /// </summary>
        public void FromSaveList(List<object> saveList)
        {
            int idx = 0;
            formNo = Int64.Parse((string)saveList[idx++]);
            pageNo = Int64.Parse((string)saveList[idx++]);
            type = Int64.Parse((string)saveList[idx++]);
            List<object> fields = (List<object>)saveList[idx++];
            for (int i = 0; i < fields.Count; i++)
            {
                Field field = new Field();
                field.FromSaveList((List<object>)fields[i]);
                fieldList.Add(field);
            }
        }

        /// <summary>
        /// The value a form control holds: a check box or radio button gives 1 or 0, a text box,
        /// combo box or date picker its text, and any other object null.
        /// </summary>
        public static object GetValue(object ctrl)
        {
            System.Windows.Controls.Primitives.ToggleButton toggle = ctrl as System.Windows.Controls.Primitives.ToggleButton;
            if (toggle != null)
            {
                return toggle.IsChecked == true ? 1.0 : 0.0;
            }
            System.Windows.Controls.TextBox textBox = ctrl as System.Windows.Controls.TextBox;
            if (textBox != null)
            {
                return textBox.Text;
            }
            System.Windows.Controls.ComboBox comboBox = ctrl as System.Windows.Controls.ComboBox;
            if (comboBox != null)
            {
                return comboBox.Text;
            }
            System.Windows.Controls.DatePicker datePicker = ctrl as System.Windows.Controls.DatePicker;
            if (datePicker != null)
            {
                return datePicker.Text;
            }
            return null;
        }
    }
}
