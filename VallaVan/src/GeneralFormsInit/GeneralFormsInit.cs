using System.Windows;
using System.Windows.Input;
using WinSkattMainClass;
using WorksheetInit;

namespace GeneralFormsInit
{
    /// <summary>
    /// Page glue of the general forms: their templates' canvases create the page class on load
    /// and release it on unload, and GetActiveForm gives the page that is shown.
    /// </summary>
    public partial class P_BILAGEHANTERARE_1_Init : ResourceDictionary
    {
        private static Forms.P_BILAGEHANTERARE_1 form = null;

        public long PageNo { get; set; }
        public long FieldNo { get; set; }
        public long MultNo { get; set; }

        public static Forms.P_BILAGEHANTERARE_1 GetActiveForm()
        {
            return form;
        }

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Loaded(1000, form, sender, e) as Forms.P_BILAGEHANTERARE_1;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Unloaded(form) as Forms.P_BILAGEHANTERARE_1;
        }

        /// <summary>
        /// The page's canvas hands its mouse to the page: a move drags the forms being dragged, a
        /// press outside the form trees clears their selection.
        /// </summary>
        public void CanvasMouseMove(object sender, MouseEventArgs e)
        {
            form.UpdateDrag(sender, e);
        }

        public void CanvasMouseDown(object sender, MouseButtonEventArgs e)
        {
            form.MouseDown(sender, e);
        }

        /// <summary>
        /// A form in the trees was opened or closed: the page draws the trees' lines again at
        /// their next layout. The template's own open roots raise this while it is built, before
        /// the page has loaded.
        /// </summary>
        public void TreeViewItemExpandedCollapsed(object sender, RoutedEventArgs e)
        {
            if (form != null)
                form.NeedLineUpdate = true;
        }

        /// <summary>
        /// The notes button shows the form its Tag names through the main window's ShowForm, as
        /// the ribbon's notes button does.
        /// </summary>
        public void ShowForm(object sender, RoutedEventArgs e)
        {
            (WinSkattMain.Instance.MainWindow as WinSkatt.WinSkattMainWindow).ShowForm(sender, e);
        }

        public Forms.P_BILAGEHANTERARE_1 ActiveForm
        {
            get { return form; }
            set { form = value; }
        }
    }

    public partial class P_BILAGEHANTERARE_2_Init : ResourceDictionary
    {
        private static Forms.P_BILAGEHANTERARE_2 form = null;

        public long PageNo { get; set; }
        public long FieldNo { get; set; }
        public long MultNo { get; set; }

        public static Forms.P_BILAGEHANTERARE_2 GetActiveForm()
        {
            return form;
        }

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Loaded(1005, form, sender, e) as Forms.P_BILAGEHANTERARE_2;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Unloaded(form) as Forms.P_BILAGEHANTERARE_2;
        }

        /// <summary>
        /// The page's canvas hands its mouse to the page: a move drags the forms being dragged, a
        /// press outside the form trees clears their selection.
        /// </summary>
        public void CanvasMouseMove(object sender, MouseEventArgs e)
        {
            form.UpdateDrag(sender, e);
        }

        public void CanvasMouseDown(object sender, MouseButtonEventArgs e)
        {
            form.MouseDown(sender, e);
        }

        /// <summary>
        /// A form in the trees was opened or closed: the page draws the trees' lines again at
        /// their next layout. The template's own open roots raise this while it is built, before
        /// the page has loaded.
        /// </summary>
        public void TreeViewItemExpandedCollapsed(object sender, RoutedEventArgs e)
        {
            if (form != null)
                form.NeedLineUpdate = true;
        }

        public Forms.P_BILAGEHANTERARE_2 ActiveForm
        {
            get { return form; }
            set { form = value; }
        }
    }

    public partial class P_FTGSBASUPPG_1_Init : ResourceDictionary
    {
        private static Forms.P_FTGSBASUPPG_1 form = null;
        private static long pageNo = 3000;
        private static long fieldNo;
        private static long multNo = 1;

        /// <summary>
        /// Set by CreateDialogCtrl before the dialog shows the page; static, as the dialog's
        /// template belongs to the instance of this dictionary that the window merged.
        /// </summary>
        public long PageNo
        {
            get { return pageNo; }
            set { pageNo = value; }
        }

        public long FieldNo
        {
            get { return fieldNo; }
            set { fieldNo = value; }
        }

        public long MultNo
        {
            get { return multNo; }
            set { multNo = value; }
        }

        public static Forms.P_FTGSBASUPPG_1 GetActiveForm()
        {
            return form;
        }

        /// <summary>
        /// The page is shown in a dialog (ShowDialog), never on a tab of the main window.
        /// </summary>
        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            form = GeneralFunctions.OnLoadedDialog(WinSkattMain.Instance.FormModel, PageNo, MultNo, FieldNo, form, sender, e) as Forms.P_FTGSBASUPPG_1;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            if (form != null)
                form = GeneralFunctions.OnUnloadedDialog(form) as Forms.P_FTGSBASUPPG_1;
        }

        public Forms.P_FTGSBASUPPG_1 ActiveForm
        {
            get { return form; }
            set { form = value; }
        }
    }

    public partial class P_FORETAGSLISTA_1_Init : ResourceDictionary
    {
        private static Forms.P_FORETAGSLISTA_1 form = null;

        public long PageNo { get; set; }
        public long FieldNo { get; set; }
        public long MultNo { get; set; }

        public static Forms.P_FORETAGSLISTA_1 GetActiveForm()
        {
            return form;
        }

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Loaded(771000, form, sender, e) as Forms.P_FORETAGSLISTA_1;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Unloaded(form) as Forms.P_FORETAGSLISTA_1;
        }

        public Forms.P_FORETAGSLISTA_1 ActiveForm
        {
            get { return form; }
            set { form = value; }
        }

        /// <summary>
        /// Set by the list's grid when it moves the focus itself, so that the next focus change
        /// in the grid is not taken as the user's.
        /// </summary>
        public static bool skipNextFocusInGridChangedEvent;
    }

    public partial class P_FAABFORANDRING_1_Init : ResourceDictionary
    {
        private static Forms.P_FAABFORANDRING_1 form = null;
        private static long pageNo = 773000;
        private static long fieldNo;
        private static long multNo = 1;

        /// <summary>
        /// Set by CreateDialogCtrl before the dialog shows the page; static, as the dialog's
        /// template belongs to the instance of this dictionary that the window merged.
        /// </summary>
        public long PageNo
        {
            get { return pageNo; }
            set { pageNo = value; }
        }

        public long FieldNo
        {
            get { return fieldNo; }
            set { fieldNo = value; }
        }

        public long MultNo
        {
            get { return multNo; }
            set { multNo = value; }
        }

        public static Forms.P_FAABFORANDRING_1 GetActiveForm()
        {
            return form;
        }

        /// <summary>
        /// The page is shown in a dialog (ShowDialog), never on a tab of the main window.
        /// </summary>
        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            form = GeneralFunctions.OnLoadedDialog(WinSkattMain.Instance.FormModel, PageNo, MultNo, FieldNo, form, sender, e) as Forms.P_FAABFORANDRING_1;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            if (form != null)
                form = GeneralFunctions.OnUnloadedDialog(form) as Forms.P_FAABFORANDRING_1;
        }

        public Forms.P_FAABFORANDRING_1 ActiveForm
        {
            get { return form; }
            set { form = value; }
        }
    }

    public partial class P_SRUKONTROLL_1_Init : ResourceDictionary
    {
        private static Forms.P_SRUKONTROLL_1 form = null;

        public long PageNo { get; set; }
        public long FieldNo { get; set; }
        public long MultNo { get; set; }

        public static Forms.P_SRUKONTROLL_1 GetActiveForm()
        {
            return form;
        }

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Loaded(800000, form, sender, e) as Forms.P_SRUKONTROLL_1;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Unloaded(form) as Forms.P_SRUKONTROLL_1;
        }

        public Forms.P_SRUKONTROLL_1 ActiveForm
        {
            get { return form; }
            set { form = value; }
        }
    }
}
