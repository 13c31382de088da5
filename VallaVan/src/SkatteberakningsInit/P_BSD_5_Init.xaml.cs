/*
 * Connects page 5 of this worksheet, numbered with offset 20, to the shared form lifecycle. On
 * load it derives the worksheet and mult numbers from the root tab and fetches the last focused
 * element. It then lets GeneralFunctions create or reuse a P_BSD_5 and set it up. On unload the
 * result of OnUnloaded becomes the stored form.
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

    public partial class P_BSD_5_Init : ResourceDictionary
    {
        /// <summary>
        /// One form for the whole class, because the field is static; any instance's load or unload
        /// changes it.
        /// </summary>
        private static Forms.P_BSD_5 form = null;
        private static FormModel model;

        public P_BSD_5_Init()
        {
        }


        public void CanvasLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            TabItem rootTabItem = WinSkattMain.Instance.GetRootTabItem();
            if (rootTabItem == null)
                return;

            long worksheetNo = ApplicationInfo.FormInfo.GetWorksheetNo(rootTabItem.Name);
            // Offset 20 keeps this page's number apart from its siblings; worksheet 7 gives 7020.
            long formNo = worksheetNo * 1000 + 20;
            // Tag must be a boxed long or the cast throws; a missing Tag means mult number 0.
            long multNo = rootTabItem.Tag != null ? (long)rootTabItem.Tag : 0;
            long lastFocusedElement = EventManager.Instance.GetLastFocusedElement(worksheetNo, multNo, formNo);

            // Creation comes first; if it yields null or another type, OnLoaded is not called and
            // the field stays null.
            form = GeneralFunctions.OnLoadedCreateInstance(formNo, multNo, form, sender) as Forms.P_BSD_5;
            if (form != null)
            {
                form = GeneralFunctions.OnLoaded(formNo, multNo, lastFocusedElement, form, sender, e) as Forms.P_BSD_5;
            }

        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = GeneralFunctions.OnUnloaded(form) as Forms.P_BSD_5;
        }


        #region Properties

        public Forms.P_BSD_5 ActiveForm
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
