using System.Windows;
using WinSkattMainClass;
using WorksheetInit;

namespace DLG_Init
{
    /// <summary>
    /// Glue of the pages that are shown in a dialog: CreateDialogCtrl sets the page, field and
    /// multiple, and the dialog's canvas creates the page class through OnLoadedDialog. The two
    /// ACK dialogs (forms 956 and 957) have their templates in the .xaml beside this file;
    /// the K4 pages, which are shown on their tab, have theirs in FormsInit.
    /// </summary>
    public partial class P_ACK_1_Init : ResourceDictionary
    {
        private static Forms.P_ACK_1 form = null;
        private static long pageNo = 956000;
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

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            form = GeneralFunctions.OnLoadedDialog(WinSkattMain.Instance.FormModel, PageNo, MultNo, FieldNo, form, sender, e) as Forms.P_ACK_1;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            if (form != null)
                form = GeneralFunctions.OnUnloadedDialog(form) as Forms.P_ACK_1;
        }

        public Forms.P_ACK_1 ActiveForm
        {
            get { return form; }
            set { form = value; }
        }
    }

    public partial class P_ACKNY_1_Init : ResourceDictionary
    {
        private static Forms.P_ACKNY_1 form = null;
        private static long pageNo = 957000;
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

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            form = GeneralFunctions.OnLoadedDialog(WinSkattMain.Instance.FormModel, PageNo, MultNo, FieldNo, form, sender, e) as Forms.P_ACKNY_1;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            if (form != null)
                form = GeneralFunctions.OnUnloadedDialog(form) as Forms.P_ACKNY_1;
        }

        public Forms.P_ACKNY_1 ActiveForm
        {
            get { return form; }
            set { form = value; }
        }
    }

    public class P_K4_1_Init
    {
        private static Forms.P_K4_1 form = null;

        public long PageNo { get; set; }
        public long FieldNo { get; set; }
        public long MultNo { get; set; }

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            form = GeneralFunctions.OnLoadedDialog(WinSkattMain.Instance.FormModel, PageNo, MultNo, FieldNo, form, sender, e) as Forms.P_K4_1;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            if (form != null)
                form = GeneralFunctions.OnUnloadedDialog(form) as Forms.P_K4_1;
        }

        public Forms.P_K4_1 ActiveForm
        {
            get { return form; }
            set { form = value; }
        }
    }

    public class P_K4_2_Init
    {
        private static Forms.P_K4_2 form = null;

        public long PageNo { get; set; }
        public long FieldNo { get; set; }
        public long MultNo { get; set; }

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            form = GeneralFunctions.OnLoadedDialog(WinSkattMain.Instance.FormModel, PageNo, MultNo, FieldNo, form, sender, e) as Forms.P_K4_2;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            if (form != null)
                form = GeneralFunctions.OnUnloadedDialog(form) as Forms.P_K4_2;
        }

        public Forms.P_K4_2 ActiveForm
        {
            get { return form; }
            set { form = value; }
        }
    }
}
