using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using ActiproSoftware.Windows.Controls.Calendar;
using CoreFormModel;
using CoreSharedConstants;
using Neodynamic.WPF;

namespace CoreMainForm
{
    /// <summary>
    /// The page's controls. A page's template puts them on a Canvas, each named after the canvas
    /// and its field number ("P_1_1_42"), with "_" and the form mode after it for a control that
    /// differs between modes.
    /// </summary>
    public partial class MainForm : FormControlEvent
    {
        /// <summary>
        /// One field control of the page: name is its name after the canvas name and "_" (the
        /// field number, and the form mode when it has one).
        /// </summary>
        public class CtrlListItem
        {
            public string name;
            public long fieldNo;

            public CtrlListItem(string name, long fieldNo)
            {
                this.name = name;
                this.fieldNo = fieldNo;
            }
        }

        private object canvas;

        /// <summary>
        /// The page whose canvas was set last: the page in view.
        /// </summary>
        internal static MainForm ShownForm;
        private readonly List<CtrlListItem> ctrlList = new List<CtrlListItem>();

        /// <summary>
        /// The canvas of the page in view; setting it lists the page's field controls.
        /// </summary>
        public Canvas Canvas
        {
            get { return canvas as Canvas; }
            set
            {
                canvas = value;
                ctrlList.Clear();
                if (value != null)
                {
                    ShownForm = this;
                }
                if (value == null || string.IsNullOrEmpty(value.Name))
                {
                    return;
                }
                string prefix = value.Name + "_";
                List<object> controls = new List<object>();
                CoreMain.MainCore.GetAllControls(value, ref controls);
                foreach (object control in controls)
                {
                    FrameworkElement element = control as FrameworkElement;
                    if (element == null || element == value || !element.Name.StartsWith(prefix))
                    {
                        continue;
                    }
                    string name = element.Name.Substring(prefix.Length);
                    long fieldNo = ControlNoToFieldNo(name);
                    if (fieldNo != 0)
                    {
                        ctrlList.Add(new CtrlListItem(name, fieldNo));
                    }
                }
            }
        }

        public List<CtrlListItem> CtrlList
        {
            get { return ctrlList; }
        }

        /// <summary>
        /// The control of a field of this page, the form mode's own control first.
        /// </summary>
        private FrameworkElement FindCtrl(long controlNo)
        {
            Canvas page = Canvas;
            if (page == null)
            {
                return null;
            }
            string name = page.Name + "_" + ControlNoToFieldNo(controlNo);
            string mode = CoreFormMode.FormMode.StaticInstance.CurrentFormMode;
            object control = null;
            if (!string.IsNullOrEmpty(mode))
            {
                control = page.FindName(name + "_" + mode);
            }
            return (control ?? page.FindName(name)) as FrameworkElement;
        }

        /// <summary>
        /// Reads which field a control shows: ControlNo becomes its control number on this page
        /// ("" for a control without a field name) and FieldType its edit type, taken from the
        /// control's Tag when that names one (for example "Personnr") and else from its kind; a
        /// text box holding text that is no number is a text field.
        /// </summary>
        public void ExtractCtrlData(object obj)
        {
            controlNo = "";
            fieldType = (int)BL_EditType.EditType_NotSpecified;
            FrameworkElement element = obj as FrameworkElement;
            if (element == null || string.IsNullOrEmpty(element.Name))
            {
                return;
            }
            long fieldNo = ControlNoToFieldNo(element.Name);
            if (fieldNo == 0)
            {
                return;
            }
            controlNo = MakeControlNo(PageNo, fieldNo).ToString();
            fieldType = (int)GetEditType(element);
        }

        private static BL_EditType GetEditType(FrameworkElement element)
        {
            if (element.Tag != null)
            {
                foreach (string part in element.Tag.ToString().Split('_', ',', ';', ' '))
                {
                    BL_EditType tagged;
                    if (part.Length > 1 && System.Enum.TryParse(part, true, out tagged) && System.Enum.IsDefined(typeof(BL_EditType), tagged) && tagged != BL_EditType.EditType_NotSpecified)
                    {
                        return tagged;
                    }
                }
            }
            if (element is CheckBox)
            {
                return BL_EditType.CheckBox;
            }
            if (element is RadioButton)
            {
                return BL_EditType.RadioButton;
            }
            if (element is RichTextBox)
            {
                return BL_EditType.RichTextBox;
            }
            if (element is Expander)
            {
                return BL_EditType.Image;
            }
            if (element is ComboBox)
            {
                return BL_EditType.ComboBox;
            }
            if (element is DateTimePicker)
            {
                return BL_EditType.Date;
            }
            if (element is BarcodeProfessional)
            {
                return BL_EditType.Barcode;
            }
            TextBox textBox = element as TextBox;
            if (textBox != null)
            {
                double number;
                string text = textBox.Text.Replace(" ", "");
                return text.Length == 0 || double.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out number) ? BL_EditType.Numeric : BL_EditType.Textbox;
            }
            return BL_EditType.EditType_NotSpecified;
        }

        /// <summary>
        /// Lets every field control of the page show its value from the form model.
        /// </summary>
        public override void UpdateCtrls()
        {
            if (Canvas == null)
            {
                return;
            }
            foreach (CtrlListItem item in ctrlList)
            {
                UpdateCtrl(MakeControlNo(PageNo, item.fieldNo));
            }
        }

        /// <summary>
        /// Lets the field's control show the value, and the read-only and enabled state, that the
        /// model holds. A number shows without decimals in groups of three, a zero only when the
        /// field shows zero.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateCtrl(long controlNo)
        {
            FrameworkElement element = FindCtrl(controlNo);
            Field field = FindModelField(controlNo, 0, null, false);
            if (element == null || field == null)
            {
                return;
            }
            FieldObject value = field.GetCurrent();
            TextBox textBox = element as TextBox;
            CheckBox checkBox = element as CheckBox;
            RadioButton radioButton = element as RadioButton;
            ComboBox comboBox = element as ComboBox;
            RichTextBox richTextBox = element as RichTextBox;
            Expander expander = element as Expander;
            DatePicker datePicker = element as DatePicker;
            BarcodeProfessional barcode = element as BarcodeProfessional;
            if (textBox != null)
            {
                if (value.Value != null && GetEditType(textBox) != BL_EditType.Textbox)
                {
                    textBox.Text = value.Value.Value == 0 && !value.ShowZero ? "" : value.Value.Value.ToString("### ### ### ##0", CultureInfo.CurrentCulture).Trim();
                }
                else
                {
                    textBox.Text = value.Text;
                }
                if (value.IsReadOnly != null)
                {
                    textBox.IsReadOnly = value.IsReadOnly.Value;
                }
            }
            else if (checkBox != null)
            {
                checkBox.IsChecked = value.Value == 1 || value.Text == "X";
            }
            else if (radioButton != null)
            {
                radioButton.IsChecked = value.Value == 1 || value.Text == "X";
            }
            else if (comboBox != null)
            {
                comboBox.Text = value.Text;
            }
            else if (richTextBox != null)
            {
                richTextBox.Document.Blocks.Clear();
                richTextBox.Document.Blocks.Add(new Paragraph(new Run(value.Text)));
                if (value.IsReadOnly != null)
                {
                    richTextBox.IsReadOnly = value.IsReadOnly.Value;
                }
            }
            else if (expander != null)
            {
                expander.IsExpanded = value.Value == 1;
            }
            else if (datePicker != null)
            {
                // StoreCtrlData keeps a date without its dashes; the picker reads it with them.
                long digits;
                datePicker.Text = value.Text.Length == 8 && long.TryParse(value.Text, out digits) ? value.Text.Insert(6, "-").Insert(4, "-") : value.Text;
            }
            else if (barcode != null)
            {
                barcode.Code = value.Text;
            }
            if (value.IsEnabled != null)
            {
                element.IsEnabled = value.IsEnabled.Value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetReadOnlyOnCtrl(long controlNo, bool readOnly, bool skipOnTab)
        {
            FrameworkElement element = FindCtrl(controlNo);
            System.Windows.Controls.Primitives.TextBoxBase textBox = element as System.Windows.Controls.Primitives.TextBoxBase;
            if (textBox != null)
            {
                textBox.IsReadOnly = readOnly;
            }
            else if (element != null)
            {
                element.IsEnabled = !readOnly;
            }
            Control control = element as Control;
            if (control != null && skipOnTab)
            {
                control.IsTabStop = !readOnly;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EnableCtrl(long controlNo, bool enable)
        {
            FrameworkElement element = FindCtrl(controlNo);
            if (element != null)
            {
                element.IsEnabled = enable;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowHyperlinkText(long controlNo, string text)
        {
            FrameworkElement element = FindCtrl(controlNo);
            TextBlock textBlock = element as TextBlock;
            ContentControl contentControl = element as ContentControl;
            if (textBlock != null)
            {
                textBlock.Text = text;
            }
            else if (contentControl != null)
            {
                contentControl.Content = text;
            }
        }
    }
}
