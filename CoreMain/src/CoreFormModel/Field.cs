using System;
using System.Collections.Generic;
using CoreFileSerializer;

namespace CoreFormModel
{
    /// <summary>
    /// The value of a field in one form mode. The default mode is the empty string.
    /// </summary>
    [Serializable]
    public class FieldObject
    {
        public string Mode = "";
        public string Text = "";
        public double? Value = null;
        public bool ShowZero = false;
        public bool IsUserChangedField = false;
        public string DefaultText = "";
        public bool? IsEnabled = null;
        public bool? IsReadOnly = null;

        public FieldObject() { }

        public FieldObject(string mode)
        {
            Mode = mode;
        }

        public FieldObject(FieldObject other)
        {
            Mode = other.Mode;
            Text = other.Text;
            Value = other.Value;
            ShowZero = other.ShowZero;
            IsUserChangedField = other.IsUserChangedField;
            DefaultText = other.DefaultText;
            IsEnabled = other.IsEnabled;
            IsReadOnly = other.IsReadOnly;
        }

        public void Clear()
        {
            Text = "";
            Value = null;
            ShowZero = false;
            IsUserChangedField = false;
        }

        /// <summary>
        /// Mode, text (newlines as signs), value (null sign when empty, else round-trip text),
        /// show zero, user changed, default text, enabled and read only (nullable bools), framed
        /// by the block signs.
        /// </summary>
        public List<object> GetAsSaveList()
        {
            List<object> list = new List<object>();
            list.Add(FileSerializer.Constants.SIGN_START_BLOCK);
            list.Add(Mode);
            list.Add(FileSerializer.Constants.FixNewlineSigns(Text ?? ""));
            list.Add(Value == null ? FileSerializer.Constants.SIGN_NULL : Value.Value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
            list.Add(FileSerializer.Constants.BoolToString(ShowZero));
            list.Add(FileSerializer.Constants.BoolToString(IsUserChangedField));
            list.Add(FileSerializer.Constants.FixNewlineSigns(DefaultText ?? ""));
            list.Add(FileSerializer.Constants.NullableBoolToString(IsEnabled));
            list.Add(FileSerializer.Constants.NullableBoolToString(IsReadOnly));
            list.Add(FileSerializer.Constants.SIGN_END_BLOCK);
            return list;
        }

        /// <summary>
        /// Reads the list as the serializer loads it: without the block signs.
        /// </summary>
        public void FromSaveList(List<object> saveList)
        {
            int idx = 0;
            Mode = (string)saveList[idx++];
            Text = FileSerializer.Constants.FixNewlineSigns((string)saveList[idx++]);
            string value = (string)saveList[idx++];
            Value = value == FileSerializer.Constants.SIGN_NULL ? (double?)null : double.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
            ShowZero = FileSerializer.Constants.StringToBool((string)saveList[idx++]);
            IsUserChangedField = FileSerializer.Constants.StringToBool((string)saveList[idx++]);
            DefaultText = FileSerializer.Constants.FixNewlineSigns((string)saveList[idx++]);
            IsEnabled = FileSerializer.Constants.StringToNullableBool((string)saveList[idx++]);
            IsReadOnly = FileSerializer.Constants.StringToNullableBool((string)saveList[idx++]);
        }
    }

    /// <summary>
    /// One field of a page: its number, its type letter code (for example "C", "A" or "X") and
    /// one value object per form mode.
    /// </summary>
    [Serializable]
    public class Field
    {
        private long fieldNo;
        private string type = "";
        private List<FieldObject> fieldObjects = new List<FieldObject>();

        // Held as object so that fields without styling are copied, saved and loaded without
        // loading ElementProperties' window types.
        private object elementInfo;

        public Field() { }

        public Field(long aFieldNo, string aType)
        {
            fieldNo = aFieldNo;
            type = aType ?? "";
        }

        /// <summary>
        /// A deep copy: the value objects are copied, so a change to the copy leaves the source
        /// as it was.
        /// </summary>
        public Field(Field aField)
        {
            fieldNo = aField.FieldNo;
            type = aField.Type;
            elementInfo = aField.elementInfo;
            for (int i = 0; i < aField.FieldObjects.Count; i++)
            {
                fieldObjects.Add(new FieldObject(aField.FieldObjects[i]));
            }
        }

        public long FieldNo
        {
            get { return fieldNo; }
            set { fieldNo = value; }
        }

        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Styling that overrides the template's for this field, or null.
        /// </summary>
        public ElementProperties ElementInfo
        {
            get { return (ElementProperties)elementInfo; }
            set { elementInfo = value; }
        }

        public List<FieldObject> FieldObjects
        {
            get { return fieldObjects; }
        }

        /// <summary>
        /// The value object of the given mode, or null when the field has none for it.
        /// </summary>
        public FieldObject Get(string mode)
        {
            for (int i = 0; i < fieldObjects.Count; i++)
            {
                if (fieldObjects[i].Mode == mode)
                {
                    return fieldObjects[i];
                }
            }
            return null;
        }

        /// <summary>
        /// The value object of the current form mode; one is added when the field has none yet.
        /// </summary>
        public FieldObject GetCurrent()
        {
            string mode = CoreFormMode.FormMode.StaticInstance.CurrentFormMode ?? "";
            FieldObject fo = Get(mode);
            if (fo == null)
            {
                fo = new FieldObject(mode);
                fieldObjects.Add(fo);
            }
            return fo;
        }

        public void Clear()
        {
            for (int i = 0; i < fieldObjects.Count; i++)
            {
                fieldObjects[i].Clear();
            }
        }

        /// <summary>
        /// Field number, type, the value objects in a block of their own, then the element
        /// styling or the null sign, framed by the block signs.
        /// </summary>
        public List<object> GetAsSaveList()
        {
            List<object> list = new List<object>();
            list.Add(FileSerializer.Constants.SIGN_START_BLOCK);
            list.Add(fieldNo.ToString());
            list.Add(type);
            list.Add(FileSerializer.Constants.SIGN_START_BLOCK);
            for (int i = 0; i < fieldObjects.Count; i++)
            {
                list.Add(fieldObjects[i].GetAsSaveList());
            }
            list.Add(FileSerializer.Constants.SIGN_END_BLOCK);
            if (elementInfo == null)
            {
                list.Add(FileSerializer.Constants.SIGN_NULL);
            }
            else
            {
                list.Add(GetElementInfoSaveList());
            }
            list.Add(FileSerializer.Constants.SIGN_END_BLOCK);
            return list;
        }

        /// <summary>
        /// Reads the list as the serializer loads it: without the block signs, the value objects
        /// as a nested list of lists.
        /// </summary>
        public void FromSaveList(List<object> saveList)
        {
            int idx = 0;
            fieldNo = Int64.Parse((string)saveList[idx++]);
            type = (string)saveList[idx++];
            fieldObjects.Clear();
            List<object> objects = (List<object>)saveList[idx++];
            for (int i = 0; i < objects.Count; i++)
            {
                FieldObject fo = new FieldObject();
                fo.FromSaveList((List<object>)objects[i]);
                fieldObjects.Add(fo);
            }
            if (idx < saveList.Count && saveList[idx] is List<object>)
            {
                SetElementInfoFromSaveList((List<object>)saveList[idx]);
            }
            else
            {
                elementInfo = null;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private List<object> GetElementInfoSaveList()
        {
            return ElementInfo.GetAsSaveList();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetElementInfoFromSaveList(List<object> saveList)
        {
            ElementInfo = new ElementProperties();
            ElementInfo.FromSaveList(saveList);
        }
    }
}
