using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using ActiproSoftware.Windows.Controls.Calendar;
using CoreMainForm;
using Neodynamic.WPF;

namespace CommonWinSkattFunctions
{
    /// <summary>
    /// The page's controls: a page's template puts its controls on a Canvas, each named after the
    /// canvas and its field number ("P_1_1_11"), with the form mode added for a field that differs
    /// between modes. InitControls joins the controls to the form model, RemoveCtrlEvents parts
    /// them again.
    /// </summary>
    public partial class WinSkattForm : MainForm
    {
        /// <summary>
        /// The controls whose events InitControls joined; made on first use, so that a page that
        /// only computes loads no WPF type.
        /// </summary>
        private List<object> hookedControls;

        /// <summary>
        /// The control of a control number on the page's canvas (or the given root), or null.
        /// </summary>
        public object GetControlObject(long controlNo, object root = null)
        {
            FrameworkElement canvas = (root as FrameworkElement) ?? Canvas;
            if (canvas == null)
                return null;
            string name = canvas.Name + "_" + ControlNoToFieldNo(controlNo);
            string mode = CoreFormMode.FormMode.StaticInstance.CurrentFormMode;
            object control = null;
            if (!string.IsNullOrEmpty(mode))
                control = canvas.FindName(name + "_" + mode);
            return control ?? canvas.FindName(name);
        }

        /// <summary>
        /// Sets an X check box: the field holds "X" when checked and nothing when not.
        /// </summary>
        public void SetCheckBoxStatus(long controlNo, bool status)
        {
            SetField(controlNo, status ? "X" : "");
            CheckBox checkBox = GetControlObject(controlNo) as CheckBox;
            if (checkBox != null)
                checkBox.IsChecked = status;
        }

        public CheckBox GetCheckBox(long controlNo)
        {
            return GetControlObject(controlNo) as CheckBox;
        }

        /// <summary>
        /// A brush written in XAML, for example
        /// "&lt;LinearGradientBrush EndPoint=\"0.5,1\" StartPoint=\"0.5,0\"&gt;...".
        /// </summary>
        public static LinearGradientBrush GetLinearGradientBrushFromString(string xaml)
        {
            int end = xaml.IndexOf("LinearGradientBrush") + "LinearGradientBrush".Length;
            string withNamespace = xaml.Substring(0, end) + " xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\"" + xaml.Substring(end);
            return (LinearGradientBrush)XamlReader.Parse(withNamespace);
        }

        public void EnableControl(long controlNo, bool enable = true)
        {
            UIElement control = GetControlObject(controlNo) as UIElement;
            if (control != null)
                control.IsEnabled = enable;
        }

        public void SetFocusOnField(long controlNo)
        {
            UIElement control = GetControlObject(controlNo) as UIElement;
            if (control != null)
                control.Focus();
        }

        /// <summary>
        /// Joins the loaded page (sender, the template's canvas) to this form: the controls show
        /// the model's values, a control that loses the focus stores its value and runs the
        /// page's ProcessControl and SumAll, and the page is preprocessed. fieldNo, when set, is
        /// the control that gets the focus.
        /// </summary>
        public void InitControls(object sender, RoutedEventArgs e, long fieldNo)
        {
            Canvas canvas = sender as Canvas;
            if (canvas != null)
                Canvas = canvas;
            RemoveCtrlEvents();
            if (hookedControls == null)
                hookedControls = new List<object>();
            List<object> controls = new List<object>();
            if (Canvas != null)
                CoreMain.MainCore.GetAllControls(Canvas, ref controls);
            // Only the page's field controls, named after the canvas and their field number, of
            // the kinds StoreCtrlData stores; a date picker's own text box is not one of them.
            foreach (object control in controls)
            {
                FrameworkElement element = control as FrameworkElement;
                if (element == null || !element.Name.StartsWith(Canvas.Name + "_"))
                    continue;
                long controlFieldNo = ControlNoToFieldNo(element.Name.Substring(Canvas.Name.Length + 1));
                if (controlFieldNo != 0 && (element is TextBox || element is RichTextBox || element is CheckBox || element is RadioButton || element is ComboBox
                    || element is DateTimePicker || element is Expander || element is BarcodeProfessional))
                {
                    CreateCtrlField(controlFieldNo, element is CheckBox || element is RadioButton);
                    element.LostFocus += Control_LostFocus;
                    hookedControls.Add(element);
                }
            }
            PreProcessForm();
            UpdateCtrls();
            WinSkattFormWorksheet worksheet = this as WinSkattFormWorksheet;
            if (worksheet != null)
                worksheet.Initialized = true;
            if (fieldNo != 0)
                SetFocusOnField(fieldNo);
        }

        public void RemoveCtrlEvents()
        {
            if (hookedControls == null)
                return;
            foreach (object control in hookedControls)
                ((FrameworkElement)control).LostFocus -= Control_LostFocus;
            hookedControls.Clear();
        }

        private void Control_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!StoreCtrlData(sender))
                return;
            ProcessControl(MakeControlNo(PageNo, ControlNoToFieldNo(ControlNo)));
            SumAll();
            UpdateCtrls();
        }
    }
}
