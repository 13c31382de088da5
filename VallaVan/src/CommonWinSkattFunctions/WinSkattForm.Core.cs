using System.Windows;
using System.Windows.Controls;
using CoreFormModel;
using CoreMainForm;

namespace CommonWinSkattFunctions
{
    public partial class WinSkattForm : MainForm
    {
        public WinSkattForm(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }

        /// <summary>
        /// Form numbers of the sub-forms that the summary return reads (FormInfo: P_4314 is 410,
        /// P_4620 is 412).
        /// </summary>
        private static class Forms
        {
            public const long skat4314 = 410;
            public const long skat4620 = 412;
        }

        /// <summary>
        /// The declaration types as AppData.TypeOfDeclaration holds them (WinSkattMain's P1 to P4).
        /// </summary>
        private enum DeclarationType
        {
            Ordinary = 1,
            AB = 2,
            Foundation = 3,
            Partnership = 4
        }

        /// <summary>
        /// Form numbers of the forms that hold the tax office's address, named after the form.
        /// </summary>
        private enum FormInfoLeaf : long
        {
            Intäkter_i_utlandet_102 = 102,
            Överskott_i_utländsk_verksamhet_135 = 135,
            Uppgifter_om_allmän_pensionsavgift_140 = 140,
            BK_Intäkter_i_utlandet_182 = 182,
            BK_Inkomst_av_utländsk_rörelse_190 = 190,
            BK_Överskott_i_utländsk_verksamhet_214 = 214,
            O7_Uppgifter_om_resejuridik_217 = 217,
            VP_Väsentliga_uppgifter_380 = 380,
            FA_Uppgifter_om_betalningar_422 = 422
        }

        /// <summary>
        /// True while the page computes without being shown (a far process): the page then shows
        /// no messages and asks nothing.
        /// </summary>
        public bool IsFarProcess { get; set; }

        public int FarProcessControl(long controlNo)
        {
            bool wasFarProcess = IsFarProcess;
            IsFarProcess = true;
            int result = ProcessControl(controlNo);
            IsFarProcess = wasFarProcess;
            return result;
        }

        public int FarPreProcessForm()
        {
            bool wasFarProcess = IsFarProcess;
            IsFarProcess = true;
            int result = PreProcessForm();
            IsFarProcess = wasFarProcess;
            return result;
        }

        public void FarSumAll()
        {
            bool wasFarProcess = IsFarProcess;
            IsFarProcess = true;
            SumAll();
            IsFarProcess = wasFarProcess;
        }

        /// <summary>
        /// A car attachment (mileage log, fuel benefit) changed its car: the tabs and the tree of
        /// attachments show the car in their names, so they are drawn again.
        /// </summary>
        public static void UpdateBilBilagor(string bil)
        {
            WinSkattMainClass.WinSkattMain.Instance.UpdateGUI();
        }

        /// <summary>
        /// Gives each listed control, and every stepSize:th control after it up to controlNoEnd, a
        /// context menu with the items, or with those the page gives for the control
        /// (ProcessDynamicContextPopUpMenuItems) when the menu opens; choosing item i calls
        /// ProcessRightMouseButtonDown with choice i.
        /// </summary>
        public void InitializePopupMenu(long[] stepSizeArray, long controlNoEnd, string[] items, params long[] controlNoList)
        {
            for (int i = 0; i < controlNoList.Length; i++)
            {
                long step = i < stepSizeArray.Length && stepSizeArray[i] > 0 ? stepSizeArray[i] : 1;
                for (long controlNo = controlNoList[i]; controlNo <= controlNoEnd; controlNo += step)
                {
                    FrameworkElement element = GetControlObject(controlNo) as FrameworkElement;
                    if (element == null)
                        continue;
                    ContextMenu menu = new ContextMenu();
                    long menuControlNo = controlNo;
                    FillPopupMenu(menu, menuControlNo, items);
                    menu.Opened += (sender, e) => FillPopupMenu(menu, menuControlNo, ProcessDynamicContextPopUpMenuItems(menuControlNo) ?? items);
                    element.ContextMenu = menu;
                }
            }
        }

        private void FillPopupMenu(ContextMenu menu, long controlNo, string[] items)
        {
            menu.Items.Clear();
            for (int choice = 0; choice < items.Length; choice++)
            {
                MenuItem item = new MenuItem();
                item.Header = items[choice];
                long itemChoice = choice;
                item.Click += (sender, e) => ProcessRightMouseButtonDown(controlNo, itemChoice);
                menu.Items.Add(item);
            }
        }

        /// <summary>
        /// The field of a control number in the given multiple (0: this page's multiple) of the
        /// model (null: the program's model), or null when the form, page or field is missing.
        /// </summary>
        private Field FindField(long controlNo, long multNo, FormModel model)
        {
            if (model == null)
                model = FormModel;
            if (model == null)
                return null;
            Form form = model.GetForm(ControlNoToFormNo(controlNo), multNo == 0 ? MultNo : multNo);
            if (form == null)
                return null;
            CoreFormModel.Page page = form.GetPage(ControlNoToPageNo(controlNo));
            return page != null ? page.FindField(ControlNoToFieldNo(controlNo)) : null;
        }

        /// <summary>
        /// True when the form, page and field of the control number exist in the model.
        /// </summary>
        public bool GetIsFieldValid(long controlNo, long multNo, FormModel model = null)
        {
            return FindField(controlNo, multNo, model) != null;
        }

        /// <summary>
        /// True for a field that holds a number: one whose value is set, or whose text is empty or
        /// reads as a number.
        /// </summary>
        public bool IsNumericFld(long controlNo, long multNo, FormModel model = null)
        {
            Field field = FindField(controlNo, multNo, model);
            if (field == null)
                return false;
            FieldObject value = field.GetCurrent();
            double number;
            return value.Value != null || value.Text.Trim().Length == 0
                || double.TryParse(value.Text.Replace(" ", ""), out number);
        }

        public bool IsShowZero(long controlNo, long multNo)
        {
            Field field = FindField(controlNo, multNo, null);
            return field != null && field.GetCurrent().ShowZero;
        }

        /// <summary>
        /// True when the field holds a non-zero number or any text.
        /// </summary>
        public bool IsAnythingInField(long controlNo, long multNo = 0)
        {
            Field field = FindField(controlNo, multNo, null);
            if (field == null)
                return false;
            FieldObject value = field.GetCurrent();
            return (value.Value != null && value.Value != 0) || value.Text.Trim().Length != 0;
        }

        public bool IsAnythingInFields(long multNo, long firstControlNo, long lastControlNo)
        {
            for (long controlNo = firstControlNo; controlNo <= lastControlNo; controlNo++)
            {
                if (IsAnythingInField(controlNo, multNo))
                    return true;
            }
            return false;
        }

        public long GetFormNo()
        {
            return FormNo;
        }

        public long GetLastMultNoInForm(long formNo)
        {
            return FormModel.GetLastMultNo(formNo);
        }

        public long NofMultiples(long formNo)
        {
            return FormModel.GetNoOfFormMults(formNo);
        }
    }
}
