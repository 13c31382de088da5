using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using CoreCommonTypes;
using CoreMainForm;
using WinSkattMainClass;

namespace CommonWinSkattFunctions
{
    /// <summary>
    /// Base of the form pages that are shown on a worksheet tab. It adds the helpers that the
    /// pages share: sums over runs of fields, date, year and percent checks, X check boxes that
    /// exclude each other, the three popup menu slots, and the temporary worksheets that compute
    /// a form without showing it.
    /// </summary>
    public class WinSkattFormWorksheet : WinSkattForm
    {
        /// <summary>
        /// Form number of the main return of a person (INK1, P_1).
        /// </summary>
        public const long IC_BL = 102;

        public WinSkattFormWorksheet(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }

        /// <summary>
        /// True once InitControls has run for this page.
        /// </summary>
        public bool Initialized { get; set; }

        #region Popup menus
        public bool PopupMenu1Used;
        public long[] PopupMenu1Elements;
        public long[] PopupMenu1StepSize;
        public long PopupMenu1EndElement;
        public bool PopupMenu2Used;
        public long[] PopupMenu2Elements;
        public long[] PopupMenu2StepSize;
        public long PopupMenu2EndElement;
        public bool PopupMenu3Used;
        public long[] PopupMenu3Elements;
        public long[] PopupMenu3StepSize;
        public long PopupMenu3EndElement;

        private readonly System.Collections.Generic.List<long> popupMenuStringElements = new System.Collections.Generic.List<long>();
        private readonly System.Collections.Generic.List<long> popupMenuStringSteps = new System.Collections.Generic.List<long>();
        private long popupMenuStringEnd;

        /// <summary>
        /// Notes the control that has the focus for a popup menu being put together by hand (F2:
        /// a first element, F3: the element one step on, which gives the step of the element
        /// before it, F4: the last element).
        /// </summary>
        public void AddElementToPopupMenuString(bool isEndElement, bool isStepElement)
        {
            long controlNo = FocusedControlNo();
            if (controlNo == 0)
                return;
            if (isEndElement)
                popupMenuStringEnd = controlNo;
            else if (isStepElement && popupMenuStringElements.Count > 0)
                popupMenuStringSteps[popupMenuStringSteps.Count - 1] = controlNo - popupMenuStringElements[popupMenuStringElements.Count - 1];
            else
            {
                popupMenuStringElements.Add(controlNo);
                popupMenuStringSteps.Add(1);
            }
        }

        /// <summary>
        /// Puts the InitializePopupMenu call for the noted elements on the clipboard (F5) and
        /// starts over.
        /// </summary>
        public void CreatePopupMenuString()
        {
            string text = "InitializePopupMenu(new long[] { " + string.Join(", ", popupMenuStringSteps) + " }, " + popupMenuStringEnd
                + ", items, " + string.Join(", ", popupMenuStringElements) + ");";
            System.Windows.Clipboard.SetText(text);
            popupMenuStringElements.Clear();
            popupMenuStringSteps.Clear();
            popupMenuStringEnd = 0;
        }

        private long FocusedControlNo()
        {
            System.Windows.FrameworkElement focused = System.Windows.Input.Keyboard.FocusedElement as System.Windows.FrameworkElement;
            if (focused == null || string.IsNullOrEmpty(focused.Name))
                return 0;
            long fieldNo = ControlNoToFieldNo(focused.Name);
            return fieldNo != 0 ? MakeControlNo(PageNo, fieldNo) : 0;
        }
        #endregion

        #region Imports
        /// <summary>
        /// Recomputes the preliminary tax of the page after an import.
        /// </summary>
        public virtual void SetPrelSkatt()
        {
            SumAll();
        }

        /// <summary>
        /// Fills the K4 rows from the securities transactions; a K4 page overrides this.
        /// </summary>
        public virtual void MakeK4FromTransactions()
        {
        }

        /// <summary>
        /// Fills the K4 rows from the BAT form; the BAT page overrides this.
        /// </summary>
        public virtual void MakeK4FromBAT()
        {
        }
        #endregion

        #region Temporary worksheets
        /// <summary>
        /// Prepares a worksheet that computes a form without showing it. The worksheet given names
        /// the page and copy; what is prepared is that page's own class (CreateTemplateForm), or
        /// the worksheet given where the page has no class. The form number follows the page
        /// number, and the page runs as a far process, so it shows no messages.
        /// </summary>
        public static WinSkattFormWorksheet SetupTemporary(WinSkattFormWorksheet worksheet)
        {
            WinSkattFormWorksheet pageClass = WinSkattMain.Instance.CreateTemplateForm(worksheet.PageNo, worksheet.MultNo) as WinSkattFormWorksheet;
            if (pageClass != null)
                worksheet = pageClass;
            worksheet.FormNo = MainForm.PageNoToFormNo(worksheet.PageNo);
            worksheet.IsFarProcess = true;
            return worksheet;
        }

        /// <summary>
        /// Creates the page class of the given page through CreateTemplateForm and prepares it as
        /// a temporary worksheet.
        /// </summary>
        public static WinSkattFormWorksheet SetupTemporary(long pageNo, long multNo)
        {
            return SetupTemporary(new WinSkattFormWorksheet(pageNo, multNo));
        }

        public static void CleanTemporary(WinSkattFormWorksheet worksheet)
        {
            if (worksheet == null)
                return;
            worksheet.IsFarProcess = false;
            worksheet.Canvas = null;
        }
        #endregion

        #region Dialog text boxes
        /// <summary>
        /// The text boxes of the program's dialogs behave like those of the pages: entering one
        /// selects its text, and Enter moves on to the next box.
        /// </summary>
        public void SetupDialogTextboxEvents(TextBox textBox)
        {
            ClearDialogTextboxEvents(textBox);
            textBox.GotKeyboardFocus += DialogControl_GotKeyboardFocus;
            textBox.PreviewKeyDown += DialogTextBox_PreviewKeyDown;
        }

        public void ClearDialogTextboxEvents(TextBox textBox)
        {
            textBox.GotKeyboardFocus -= DialogControl_GotKeyboardFocus;
            textBox.PreviewKeyDown -= DialogTextBox_PreviewKeyDown;
        }

        /// <summary>
        /// A rich text box (a comment) selects its text when entered; Enter stays a new line.
        /// </summary>
        public void SetupDialogRichTextBoxEvents(RichTextBox richTextBox)
        {
            ClearDialogRichTextBoxEvents(richTextBox);
            richTextBox.GotKeyboardFocus += DialogControl_GotKeyboardFocus;
        }

        public void ClearDialogRichTextBoxEvents(RichTextBox richTextBox)
        {
            richTextBox.GotKeyboardFocus -= DialogControl_GotKeyboardFocus;
        }

        private static void DialogControl_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            TextBoxBase textBox = sender as TextBoxBase;
            if (textBox != null)
                textBox.SelectAll();
        }

        private static void DialogTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Enter)
                return;
            ((UIElement)sender).MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            e.Handled = true;
        }
        #endregion

        #region Sums
        /// <summary>
        /// Sums the numeric fields from firstControlNo to lastControlNo, both included, taking
        /// every step:th field, for example every seventh field down a table column.
        /// </summary>
        public double GetLoopValues(long firstControlNo, long lastControlNo, long step = 1, long multNo = 0)
        {
            if (multNo == 0)
                multNo = MultNo;
            if (step < 1)
                step = 1;
            double sum = 0;
            for (long controlNo = firstControlNo; controlNo <= lastControlNo; controlNo += step)
                sum += GetField(controlNo, multNo, null);
            return sum;
        }

        public double SumFields(params long[] controlNos)
        {
            return SumFieldsMultNo(MultNo, controlNos);
        }

        /// <summary>
        /// Sums the fields in the multiple given as text, for example "1".
        /// </summary>
        public double SumFields(string multNo, params long[] controlNos)
        {
            return SumFieldsMultNo(FormatString.StringToLong(multNo), controlNos);
        }

        public void ConstMultiply(long targetControlNo, long sourceControlNo, double factor)
        {
            SetField(targetControlNo, GetField(sourceControlNo) * factor);
        }
        #endregion

        #region Checks
        /// <summary>
        /// A date field takes YYMMDD, YYYYMMDD or YYYY-MM-DD and is stored as YYYY-MM-DD. Any
        /// other text is cleared.
        /// </summary>
        public bool CheckDate(long controlNo, int mode = 0)
        {
            string text = GetXField(controlNo).Trim().Replace("-", "");
            if (text.Length == 0)
                return true;
            if (text.Length == 6)
                text = "20" + text;
            System.DateTime date;
            if (text.Length == 8 && System.DateTime.TryParseExact(text, "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out date))
            {
                SetField(controlNo, date.ToString("yyyy-MM-dd"));
                return true;
            }
            SetField(controlNo, "");
            return false;
        }

        /// <summary>
        /// A year field takes a four digit year, or two digits read as 20YY. Any other text is
        /// cleared.
        /// </summary>
        public bool CheckYear(long controlNo, int mode = 0)
        {
            string text = GetXField(controlNo).Trim();
            if (text.Length == 0)
                return true;
            if (text.Length == 2)
                text = "20" + text;
            int year;
            if (text.Length == 4 && int.TryParse(text, out year))
            {
                SetField(controlNo, text);
                return true;
            }
            SetField(controlNo, "");
            return false;
        }

        /// <summary>
        /// Checks a date of the fiscal year. With an end field, a start date that lies after the
        /// end date is cleared.
        /// </summary>
        public bool CheckRYear(long controlNo, long endControlNo = 0)
        {
            if (!CheckDate(controlNo))
                return false;
            if (endControlNo != 0 && endControlNo != controlNo)
            {
                string start = GetXField(controlNo).Replace("-", "");
                string end = GetXField(endControlNo).Replace("-", "");
                if (start.Length == 8 && end.Length == 8 && string.CompareOrdinal(start, end) > 0)
                {
                    SetField(controlNo, "");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A percent over 100 is cleared.
        /// </summary>
        public bool CheckPercent(long controlNo, int mode = 0)
        {
            if (FormBasic.ValidatePercent(GetField(controlNo)))
                return true;
            SetField(controlNo, "");
            return false;
        }

        /// <summary>
        /// Writes the taxation year, the end year of the fiscal year in the application data,
        /// into the field. With overwrite false a year already there is kept.
        /// </summary>
        public void SetBeskattningsAr(long controlNo, bool overwrite = true)
        {
            if (!overwrite && GetXField(controlNo).Length != 0)
                return;
            string rakenAr = WinSkattMain.Instance.AppData.RakenAr;
            if (rakenAr != null && rakenAr.Length > 16)
                SetField(controlNo, rakenAr.Substring(9, 4));
        }
        #endregion

        #region Check boxes and colours
        /// <summary>
        /// The X fields of a group exclude each other: when controlNo is set, the others are
        /// cleared.
        /// </summary>
        public void ToggleCheckBoxStatusX(long controlNo, params long[] group)
        {
            if (!IsXSet(controlNo))
                return;
            foreach (long other in group)
            {
                if (other != controlNo)
                    SetField(other, "");
            }
        }

        /// <summary>
        /// The check boxes of a group exclude each other: when controlNo is checked, the others
        /// are unchecked.
        /// </summary>
        public void ToggleCheckBoxStatus(long controlNo, long[] group)
        {
            if (!IsXSet(controlNo))
                return;
            foreach (long other in group)
            {
                if (other != controlNo)
                    SetCheckBoxStatus(other, false);
            }
        }

        public void SetControlForegroundBrush(long controlNo, Brush brush)
        {
            Control control = GetControlObject(controlNo) as Control;
            if (control != null && brush != null)
                control.Foreground = brush;
        }
        #endregion

        #region Context panel
        /// <summary>
        /// The choices of the context panel's "get value from form" button; a page that offers
        /// them overrides this.
        /// </summary>
        public virtual string[] GetContextButtonPopupItems()
        {
            return new string[0];
        }

        /// <summary>
        /// Fetches the value of the index:th choice of GetContextButtonPopupItems (0: none).
        /// </summary>
        public virtual void GetValueFromForm(long index)
        {
        }

        /// <summary>
        /// The securities list of a page that shows one, else null.
        /// </summary>
        public virtual ObservableCollection<Forms.VardepapperCollectionObject> GetVardepapperCollection()
        {
            return null;
        }
        #endregion

        /// <summary>
        /// The right click choices that the pages share: a field that the user changed by hand
        /// goes back to its computed value.
        /// </summary>
        public static void ProcessRightMouseButtonDown_External(long controlNo, long choice, WinSkattFormWorksheet form)
        {
            form.SetUserChangedField(controlNo, false);
            form.ProcessControl(controlNo);
            form.SumAll();
        }

        /// <summary>
        /// Sets the popup menu that lets the user return one computed field to its computed value.
        /// </summary>
        public void InitializePopupMenu(long controlNo)
        {
            WinSkattMain.Instance.InitializePopupMenu(1, controlNo, new string[] { "Återställ beräknat värde" }, controlNo);
        }
    }
}
