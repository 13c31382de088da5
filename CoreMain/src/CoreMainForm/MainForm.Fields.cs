using System.Collections.Generic;
using System.Globalization;
using CoreFormModel;

namespace CoreMainForm
{
    /// <summary>
    /// A form page and its fields in the form model. A control number joins form, page and
    /// field: the page number is formNo * 1000 + (page - 1) * 5 and the control number is
    /// pageNo * 1000 + fieldNo, so control 102005042 is field 42 on page 2 (102005) of form 102.
    /// Values are read and written in the form model, in the multiple given (0: this page's
    /// multiple) and the current form mode; the page's controls follow when it is shown.
    /// </summary>
    public partial class MainForm : FormControlEvent
    {
        private long formNo;
        private string controlNo = "";
        private int fieldType;
        private readonly Dictionary<long, string> hyperlinkTexts = new Dictionary<long, string>();

        public MainForm()
        {
        }

        public MainForm(long pageNo, long multNo) : base(pageNo, multNo)
        {
            formNo = PageNoToFormNo(pageNo);
        }

        /// <summary>
        /// The form model the page works on: the program's.
        /// </summary>
        public virtual FormModel FormModel
        {
            get { return CoreMain.MainCore.Instance != null ? CoreMain.MainCore.Instance.FormModel : null; }
        }

        /// <summary>
        /// The form of the page; unless set, that of PageNo.
        /// </summary>
        protected FormModel m_FormModel
        {
            get { return FormModel; }
        }

        public long FormNo
        {
            get { return formNo != 0 ? formNo : PageNoToFormNo(PageNo); }
            set { formNo = value; }
        }

        /// <summary>
        /// The control number (as text) and the edit type (BL_EditType) of the control that
        /// ExtractCtrlData read last; "" when that control has no field.
        /// </summary>
        public string ControlNo
        {
            get { return controlNo; }
        }

        public int FieldType
        {
            get { return fieldType; }
        }

        #region Control numbers
        public static long MakeControlNo(long pageNo, long fieldNo)
        {
            return pageNo * 1000 + fieldNo;
        }

        /// <summary>
        /// The control number of a field on a page of a form, the first page being 1.
        /// </summary>
        public static long FormNoToControlNo(long formNo, long page, long fieldNo)
        {
            return MakeControlNo(formNo * 1000 + (page - 1) * 5, fieldNo);
        }

        public static long ControlNoToFieldNo(long controlNo)
        {
            return controlNo % 1000;
        }

        /// <summary>
        /// The field number of a control number given as text, or of a control name such as
        /// "P_1_1_42" (with or without the form mode after it); 0 when there is none.
        /// </summary>
        public static long ControlNoToFieldNo(string controlNo)
        {
            long number;
            if (long.TryParse(controlNo, out number))
            {
                return ControlNoToFieldNo(number);
            }
            string[] parts = TrimMode((controlNo ?? "").Split('_'));
            if (parts.Length > 0 && long.TryParse(parts[parts.Length - 1], out number))
            {
                return number;
            }
            return 0;
        }

        public static long ControlNoToPageNo(long controlNo)
        {
            return controlNo / 1000;
        }

        public static long ControlNoToFormNo(long controlNo)
        {
            return controlNo / 1000000;
        }

        public static long PageNoToFormNo(long pageNo)
        {
            return pageNo / 1000;
        }

        /// <summary>
        /// The parts of a control name without the form mode that may follow the field number.
        /// </summary>
        private static string[] TrimMode(string[] parts)
        {
            long number;
            int count = parts.Length;
            while (count > 0 && !long.TryParse(parts[count - 1], out number))
            {
                count--;
            }
            if (count == parts.Length)
            {
                return parts;
            }
            string[] trimmed = new string[count];
            System.Array.Copy(parts, trimmed, count);
            return trimmed;
        }

        /// <summary>
        /// The control number of a control name split at '_', worksheet name, page and field:
        /// {"P", "N3A", "2", "19"} is field 19 on page 2 of worksheet P_N3A. 0 when the name
        /// is no control name.
        /// </summary>
        public long GetControlNo(string[] split)
        {
            string[] parts = TrimMode(split ?? new string[0]);
            long page;
            long fieldNo;
            if (parts.Length < 3 || !long.TryParse(parts[parts.Length - 2], out page) || !long.TryParse(parts[parts.Length - 1], out fieldNo))
            {
                return 0;
            }
            long formNo = CoreInfo.ApplicationInfo.FormInfo.GetWorksheetNo(string.Join("_", parts, 0, parts.Length - 2));
            if (formNo == 0)
            {
                return 0;
            }
            return FormNoToControlNo(formNo, page, fieldNo);
        }

        /// <summary>
        /// The control name of a control number, worksheet name, page and field:
        /// 196005019 is "P_N3A_2_19" when form 196 is worksheet P_N3A.
        /// </summary>
        public string GetControlNo(long controlNo)
        {
            long formNo = ControlNoToFormNo(controlNo);
            long page = (ControlNoToPageNo(controlNo) - formNo * 1000) / 5 + 1;
            return CoreInfo.ApplicationInfo.FormInfo.GetWorksheetName(formNo) + "_" + page + "_" + ControlNoToFieldNo(controlNo);
        }

        /// <summary>
        /// The control number of a control number given as text or of a control name.
        /// </summary>
        public long GetControlNo(string controlNo)
        {
            long number;
            if (long.TryParse(controlNo, out number))
            {
                return number;
            }
            return GetControlNo((controlNo ?? "").Split('_'));
        }
        #endregion

        #region Fields in the form model
        /// <summary>
        /// The field of the control number in the multiple (0: this page's) of the model (null:
        /// this page's model); null when the form, page or field is missing.
        /// </summary>
        private Field FindModelField(long controlNo, long multNo, FormModel model, bool create)
        {
            if (model == null)
            {
                model = FormModel;
            }
            if (model == null)
            {
                return null;
            }
            Form form = model.GetForm(ControlNoToFormNo(controlNo), multNo == 0 ? MultNo : multNo);
            if (form == null)
            {
                return null;
            }
            Page page = form.GetPage(ControlNoToPageNo(controlNo));
            if (page == null)
            {
                return null;
            }
            return create ? page.GetField(controlNo) : page.FindField(controlNo);
        }

        private FieldObject FindValue(long controlNo, long multNo, FormModel model = null)
        {
            Field field = FindModelField(controlNo, multNo, model, false);
            return field != null ? field.GetCurrent() : null;
        }

        /// <summary>
        /// The number in the field of this page's multiple; 0 for an empty or missing field.
        /// </summary>
        public double GetField(long controlNo)
        {
            return GetField(controlNo, 0, null);
        }

        public double GetField(long controlNo, FormModel model)
        {
            return GetField(controlNo, 0, model);
        }

        /// <summary>
        /// The number in the field of the multiple (0: this page's) of the model (null: this
        /// page's); 0 for an empty or missing field.
        /// </summary>
        public double GetField(long controlNo, long multNo, FormModel model = null)
        {
            FieldObject value = FindValue(controlNo, multNo, model);
            return value != null && value.Value != null ? value.Value.Value : 0;
        }

        /// <summary>
        /// The text in the field; "" for a missing field.
        /// </summary>
        public string GetXField(long controlNo)
        {
            return GetXField(controlNo, 0, null);
        }

        public string GetXField(long controlNo, FormModel model)
        {
            return GetXField(controlNo, 0, model);
        }

        public string GetXField(long controlNo, long multNo, FormModel model = null)
        {
            FieldObject value = FindValue(controlNo, multNo, model);
            return value != null ? value.Text : "";
        }

        /// <summary>
        /// True when the field (a check box) holds its "X".
        /// </summary>
        public bool IsXSet(long controlNo, long multNo = 0)
        {
            return GetXField(controlNo, multNo).Trim().ToUpper() == "X";
        }

        public void SetField(long controlNo, object value)
        {
            SetField(controlNo, value, 0, null);
        }

        /// <summary>
        /// Writes a value to the field of the multiple (0: this page's) of the model (null: this
        /// page's); the field is added to its page when missing. A number is kept as number and
        /// text, "X" (a checked box) as 1 and "X", other text as text and, when it reads as a
        /// number, also as number; null or "" empties the field. A check box's field (type C, CS
        /// or CN) is ticked by 1 or "X" and unticked by anything else. A field on this page also
        /// shows the value in its control.
        /// </summary>
        public void SetField(long controlNo, object value, long multNo, FormModel model = null)
        {
            Field field = FindModelField(controlNo, multNo, model, true);
            if (field == null)
            {
                return;
            }
            FieldObject current = field.GetCurrent();
            double? number = null;
            string text = "";
            if (value is bool)
            {
                number = (bool)value ? 1 : 0;
                text = (bool)value ? "X" : "";
            }
            else if (value is double || value is float || value is int || value is long || value is decimal || value is short)
            {
                number = System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
                text = number.Value.ToString(CultureInfo.CurrentCulture);
            }
            else if (value != null)
            {
                text = value.ToString();
                double parsed;
                if (text.Trim().ToUpper() == "X")
                {
                    number = 1;
                }
                else if (text.Length > 0 && double.TryParse(text.Replace(" ", ""), NumberStyles.Any, CultureInfo.CurrentCulture, out parsed))
                {
                    number = parsed;
                }
            }
            if (field.Type == "C" || field.Type == "CS" || field.Type == "CN")
            {
                // A check box's field holds 1 and "X" when ticked, 0 and "" when not, as
                // StoreCtrlData stores it; undo and redo hand back its number.
                number = number == 1 ? 1 : 0;
                text = number == 1 ? "X" : "";
            }
            current.Value = number;
            current.Text = text;
            if (IsShownHere(controlNo, multNo, model))
            {
                UpdateCtrl(controlNo);
            }
        }

        /// <summary>
        /// Adds the field of a control of this page to the model when it has none, so that
        /// StoreCtrlData finds it; the field of a check box (or radio button) gets the check-box
        /// type "C" when it has no type yet.
        /// </summary>
        public void CreateCtrlField(long fieldNo, bool checkBox)
        {
            Field field = FindModelField(MakeControlNo(PageNo, fieldNo), 0, null, true);
            if (field != null && checkBox && field.Type == "")
            {
                field.Type = "C";
            }
        }

        /// <summary>
        /// True when the control number is on this page, in its multiple and model, and the page
        /// is shown.
        /// </summary>
        private bool IsShownHere(long controlNo, long multNo, FormModel model)
        {
            return canvas != null && ControlNoToPageNo(controlNo) == PageNo && (multNo == 0 || multNo == MultNo) && (model == null || model == FormModel);
        }

        /// <summary>
        /// True when the form has an instance in the model; with a multiple number other than 0,
        /// that instance.
        /// </summary>
        public bool FormExist(long formNo, long multNo = 0)
        {
            FormModel model = FormModel;
            if (model == null)
            {
                return false;
            }
            if (multNo == 0)
            {
                return model.GetFirstMultNo(formNo) != 0 || model.GetForm(formNo, 0) != null;
            }
            return model.GetForm(formNo, multNo) != null;
        }

        /// <summary>
        /// Makes the fields show a zero value as 0 rather than as empty.
        /// </summary>
        public void SetZeroField(params long[] controlNos)
        {
            SetShowZero(true, controlNos);
        }

        public void SetShowZero(bool showZero, params long[] controlNos)
        {
            foreach (long no in controlNos)
            {
                Field field = FindModelField(no, 0, null, true);
                if (field != null)
                {
                    field.GetCurrent().ShowZero = showZero;
                    if (IsShownHere(no, 0, null))
                    {
                        UpdateCtrl(no);
                    }
                }
            }
        }

        public void SetUserChangedField(long controlNo, bool userChanged = true)
        {
            SetUserChangedField(controlNo, 0, userChanged);
        }

        public void SetUserChangedField(long controlNo, long multNo, bool userChanged)
        {
            Field field = FindModelField(controlNo, multNo, null, true);
            if (field != null)
            {
                field.GetCurrent().IsUserChangedField = userChanged;
            }
        }

        /// <summary>
        /// True when the user has typed the field's value rather than the program computing it.
        /// </summary>
        public bool IsUserChangedField(long controlNo, long multNo = 0)
        {
            FieldObject value = FindValue(controlNo, multNo);
            return value != null && value.IsUserChangedField;
        }

        /// <summary>
        /// Makes the fields read only, or editable again; with skipOnTab a read-only control is
        /// also passed over by the tab key.
        /// </summary>
        public void SetReadOnlyOnControl(long controlNo, bool readOnly = true, bool skipOnTab = false)
        {
            Field field = FindModelField(controlNo, 0, null, true);
            if (field != null)
            {
                field.GetCurrent().IsReadOnly = readOnly;
            }
            if (IsShownHere(controlNo, 0, null))
            {
                SetReadOnlyOnCtrl(controlNo, readOnly, skipOnTab);
            }
        }

        public void SetReadOnlyOnControls(bool readOnly, bool skipOnTab, params long[] controlNos)
        {
            foreach (long no in controlNos)
            {
                SetReadOnlyOnControl(no, readOnly, skipOnTab);
            }
        }

        public void EnableControls(bool enable, params long[] controlNos)
        {
            foreach (long no in controlNos)
            {
                Field field = FindModelField(no, 0, null, true);
                if (field != null)
                {
                    field.GetCurrent().IsEnabled = enable;
                }
                if (IsShownHere(no, 0, null))
                {
                    EnableCtrl(no, enable);
                }
            }
        }
        #endregion

        #region Multiples
        public long GetMultNo()
        {
            return MultNo;
        }

        /// <summary>
        /// The lowest multiple number of the form in the model, 0 when it has none.
        /// </summary>
        public long GetFirstMultNoInForm(long formNo)
        {
            return FormModel != null ? FormModel.GetFirstMultNo(formNo) : 0;
        }

        /// <summary>
        /// The multiple number that follows multNo, 0 after the last.
        /// </summary>
        public long GetNextMultNoInForm(long formNo, long multNo)
        {
            return FormModel != null ? FormModel.GetNextMultNo(formNo, multNo) : 0;
        }

        /// <summary>
        /// The lowest multiple number from 1 up that the form does not use.
        /// </summary>
        public long GetFirstFreeMultNoInForm(long formNo)
        {
            long multNo = 1;
            while (FormModel != null && FormModel.GetForm(formNo, multNo) != null)
            {
                multNo++;
            }
            return multNo;
        }
        #endregion

        #region Hyperlinks
        /// <summary>
        /// Gives a hyperlink control its text: the name of the form it leads to, or the section
        /// of the instructions.
        /// </summary>
        public void SetHyperlinkText(long controlNo, string text)
        {
            hyperlinkTexts[controlNo] = text ?? "";
            if (IsShownHere(controlNo, 0, null))
            {
                ShowHyperlinkText(controlNo, text ?? "");
            }
        }

        public string GetHyperlinkText(long controlNo)
        {
            string text;
            return hyperlinkTexts.TryGetValue(controlNo, out text) ? text : "";
        }

        /// <summary>
        /// The form number of the form that a hyperlink text names ("BUFS" for worksheet P_BUFS),
        /// 0 when it names none.
        /// </summary>
        public long GetFormNoFromHyperlinkText(string text)
        {
            if (string.IsNullOrEmpty(text) || CoreInfo.ApplicationInfo.FormInfo == null)
            {
                return 0;
            }
            return CoreInfo.ApplicationInfo.FormInfo.GetWorksheetNo("P_" + text.Trim().ToUpper());
        }
        #endregion

        /// <summary>
        /// Checks a personal or organisation number, YYMMDD-NNNN or ten digits (twelve with the
        /// century), by its check digit: the last digit makes the digit sum of the others, every
        /// other one doubled from the first, a multiple of 10.
        /// </summary>
        public bool ValidatePersonNumber(string number)
        {
            string digits = (number ?? "").Replace("-", "").Replace("+", "").Trim();
            if (digits.Length == 12)
            {
                digits = digits.Substring(2);
            }
            if (digits.Length != 10)
            {
                return false;
            }
            int sum = 0;
            for (int i = 0; i < digits.Length; i++)
            {
                if (!char.IsDigit(digits[i]))
                {
                    return false;
                }
                int digit = (digits[i] - '0') * (i % 2 == 0 ? 2 : 1);
                sum += digit > 9 ? digit - 9 : digit;
            }
            return sum % 10 == 0;
        }

        /// <summary>
        /// The form numbers whose tabs are not saved with the return; the program names them.
        /// </summary>
        public virtual List<long> SaveTabItem_GetFormNosToIgnore()
        {
            return new List<long>();
        }
    }
}
