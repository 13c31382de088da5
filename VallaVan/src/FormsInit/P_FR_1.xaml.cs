/*
 * Binds a Forms.P_FR_1 page to the shared routines in WorksheetInit.GeneralFunctions. Loading goes
 * on only when the root tab exists and the sub tab's Tag reads 265000. It then derives the
 * worksheet, page and mult numbers, looks up the last focused control, and creates or reuses the
 * page before passing it to OnLoaded. Unloading hands the page to OnUnloaded unless the guide
 * dialog is open.
 */
using System.Windows;
using VerktygInstallningar = WinSkatt.Guides.VerktygInstallningar;
using System.Windows.Controls;
using System.Timers;

using CoreConversionManager;
using CoreEventManager;
using EventManager = CoreEventManager.EventManager;
using CoreFormModel;
using CoreInfo;
using CoreMain;
using CoreMainForm;
using CoreTableModel;
using CoreUtilities;
using CoreWarningManager;

using WinSkattMainClass;
using WinSkatt.Guides;

namespace FormsInit
{
    public partial class P_FR_1_Init : ResourceDictionary
    {
        private static FormModel model = null;
        /// <summary>
        /// Static, so every instance's ActiveForm shares this one page reference, which is kept
        /// from load until the next unload.
        /// </summary>
        private static Forms.P_FR_1 form = null;

        public P_FR_1_Init()
        {
		}

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            TabItem tabItemRoot = WinSkattMain.Instance.GetRootTabItem();
            TabItem tabItemChild = WinSkattMain.Instance.GetSubTabItem();

            // If the sub tab's Tag text is not an integer, long.Parse throws. Any other number
            // skips the block and leaves ActiveForm unchanged.
            if (tabItemRoot != null && long.Parse(tabItemChild.Tag.ToString()) == 265000)
            {
                long worksheetNo = ApplicationInfo.FormInfo.GetWorksheetNo(tabItemRoot.Name);
                // The page number of the worksheet's first page. For example, worksheet 12 gives
                // 12000, and page two uses 12005.
                long formNo = worksheetNo * 1000;
                // The root tab's Tag is unboxed as long. With no Tag the mult number is 0.
                long multNo = (tabItemRoot.Tag != null) ? (long)tabItemRoot.Tag : 0;
                long controlId = EventManager.Instance.GetLastFocusedElement(worksheetNo, multNo, formNo);
                // The as cast gives null for a null result or a page of another type, and that
                // skips OnLoaded.
                ActiveForm = WorksheetInit.GeneralFunctions.OnLoadedCreateInstance(formNo, multNo, ActiveForm, sender) as Forms.P_FR_1;
                if (ActiveForm != null)
                {
                    ActiveForm = WorksheetInit.GeneralFunctions.OnLoaded(formNo, multNo, controlId, ActiveForm, sender, e) as Forms.P_FR_1;
                }
            }
        }
        
        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            if(VerktygInstallningar.GuideInstallningar.isDialogOpen)
            {
                return;
            }
            // Through the as cast, a null or differently typed result clears ActiveForm.
            ActiveForm = WorksheetInit.GeneralFunctions.OnUnloaded(ActiveForm) as Forms.P_FR_1;
        }

        public Forms.P_FR_1 ActiveForm
        {
            get { return form; }
            set { form = value; }
        }

        public FormModel Model
        {
            get { return model; }
            set { model = value; }
        }
    }
}
