/*
 * Wires one page's canvas Loaded and Unloaded events to WorksheetInit.GeneralFunctions. On load it
 * takes the worksheet number from the root tab item's name and the mult number from its Tag, looks
 * up the last focused element, and keeps whatever form the helpers return in a static field. With
 * no root tab item, nothing changes.
 */
using System.Windows;
using System.Windows.Controls;

using CoreMainForm;
using CoreTableModel;
using CoreFormModel;
using CoreEventManager;
using EventManager = CoreEventManager.EventManager;
using CoreApplicationInfo = CoreInfo.ApplicationInfo;
using WinSkattMainClass;

namespace SkatteberakningsInit
{
    partial class P_BSNYD_5_Init
    {

        public P_BSNYD_5_Init()
        {
        }

        public void CanvasLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            TabItem root = WinSkattMain.Instance.GetRootTabItem();

            if (root == null)
                return;

            long worksheetNo = CoreApplicationInfo.FormInfo.GetWorksheetNo(root.Name);
            // The form number is the worksheet number times 1000 plus a page offset of 20, so
            // worksheet 4 gives 4020.
            long formNo = (worksheetNo * 1000) + 20;     // traditionellt
            // Tag must hold a boxed long when set, because the unboxing cast throws for any other
            // type. A missing Tag means mult number 0.
            long multNo = root.Tag != null ? (long)root.Tag : 0;
            long focusedElement = EventManager.Instance.GetLastFocusedElement(worksheetNo, multNo, formNo);

            // The `as` cast turns a result of any other type into null, which skips OnLoaded
            // below. The current static form is passed in, so a form kept from an earlier load
            // reaches the helper.
            form = WorksheetInit.GeneralFunctions.OnLoadedCreateInstance(formNo, multNo, form, sender) as Forms.P_BSNYD_5;

            if (form != null)
                form = WorksheetInit.GeneralFunctions.OnLoaded(formNo, multNo, focusedElement, form, sender, e) as Forms.P_BSNYD_5;
        }

        public void CanvasUnloaded(object sender, System.Windows.RoutedEventArgs e)
        {
            form = WorksheetInit.GeneralFunctions.OnUnloaded(form) as Forms.P_BSNYD_5;
        }
        /// <summary>
        /// This field is static, so every instance shares one reference, which ActiveForm reads and
        /// replaces.
        /// </summary>
        private static Forms.P_BSNYD_5 form = null;

        public Forms.P_BSNYD_5 ActiveForm
        {
            get { return form; }
            set { form = value; }
        }

        private static FormModel model;
        public FormModel Model
        {
            get { return model; }
            set { model = value; }
        }
    }
}
