/*
 * Wires the load and unload events of the page-1 canvas to the shared form lifecycle helpers and
 * keeps the P_BSCU_1 worksheet object they return. On load, it works out the worksheet, page and
 * mult numbers from the root tab and asks the event manager for the last focused element.
 * GeneralFunctions then creates or reuses the form and sets it up. On unload, GeneralFunctions
 * takes the form back.
 */
namespace SkatteberakningsInit
{
    using System.Windows;
    using System.Windows.Controls;
    using CoreInfo;
    using CoreEventManager;
    using EventManager = CoreEventManager.EventManager;
    using CoreWarningManager;
    using WorksheetInit;
    using WinSkattMainClass;
    using CoreFormModel;
    using System.Windows.Ink;
    using Microsoft.Windows;

    public partial class P_BSCU_1_Init : ResourceDictionary
    {
        /// <summary>
        /// Static, so every instance of this class shares one current form; load replaces it and
        /// unload overwrites it with whatever OnUnloaded returns.
        /// </summary>
        private static Forms.P_BSCU_1 form = null;
        private static FormModel model;

        public P_BSCU_1_Init()
        {
        }


        public void CanvasLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            TabItem rootTabItem = WinSkattMain.Instance.GetRootTabItem();
            if (rootTabItem == null)
                return;

            long worksheetNo = ApplicationInfo.FormInfo.GetWorksheetNo(rootTabItem.Name);
            // The page number is the worksheet number times 1000 with offset 0 for this page;
            // worksheet 7 gives 7000.
            long formNo = worksheetNo * 1000;
            // The root tab's Tag holds the mult number and must be a boxed long, or the cast
            // throws; a missing Tag means mult number 0.
            long multNo = rootTabItem.Tag != null ? (long)rootTabItem.Tag : 0;
            long lastFocusedElement = EventManager.Instance.GetLastFocusedElement(worksheetNo, multNo, formNo);

            // The current form, possibly null, is passed in so the helper can reuse it; the as
            // cast turns a result of another type into null, which skips OnLoaded.
            form = GeneralFunctions.OnLoadedCreateInstance(formNo, multNo, form, sender) as Forms.P_BSCU_1;
            if (form != null)
            {
                form = GeneralFunctions.OnLoaded(formNo, multNo, lastFocusedElement, form, sender, e) as Forms.P_BSCU_1;
            }

        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = GeneralFunctions.OnUnloaded(form) as Forms.P_BSCU_1;
        }


        #region Properties

        public Forms.P_BSCU_1 ActiveForm
        {
            get { return form; }
            set { form = value; }
        }

        public FormModel Model
        {
            get { return model; }
            set { model = value; }
        }



        #endregion
    }
}
