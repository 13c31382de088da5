/*
 * Builds and loads a form when its canvas loads, but only while the main window's sub tab is
 * tagged 225000. It releases the form on unload unless GuideInstallningar.isDialogOpen is set. The
 * worksheet number comes from the root tab's name and the multiple number from the root tab's Tag.
 * OnLoadedCreateInstance first yields the form, and OnLoaded runs on it only if one came back. The
 * form lives in a static field, so all instances of this dictionary share it.
 */
using System.Windows;
using System.Windows.Controls;
using WorksheetInit;

namespace FormsInit
{
    public partial class P_K4_1_Init : ResourceDictionary
    {
        private static CoreFormModel.FormModel model;
        private static Forms.P_K4_1 form = null;

        public P_K4_1_Init()
        {
        }

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            TabItem tRoot = WinSkattMainClass.WinSkattMain.Instance.GetRootTabItem();
            TabItem tSub = WinSkattMainClass.WinSkattMain.Instance.GetSubTabItem();

            // The sub tab and its Tag must be non-null and hold numeric text, or long.Parse
            // throws; any other tag value leaves the stored form untouched.
            if (tRoot == null || long.Parse(tSub.Tag.ToString()) != 225000) return;

            long worksheetNo = CoreInfo.ApplicationInfo.FormInfo.GetWorksheetNo(tRoot.Name);
            // Worksheet 225 gives form number 225000.
            long formNo = worksheetNo * 1000;

            // The cast unboxes, so a non-null Tag must hold a boxed long, or it throws; no Tag
            // means 0.
            long multNo = tRoot.Tag != null ? (long)tRoot.Tag : 0;
            long lastFocusedElement = CoreEventManager.EventManager.Instance.GetLastFocusedElement(worksheetNo, multNo, formNo);

            form = GeneralFunctions.OnLoadedCreateInstance(formNo, multNo, form, sender) as Forms.P_K4_1;
            // OnLoaded is skipped when no form instance came back, and the null result is stored.
            if (form != null) form = GeneralFunctions.OnLoaded(formNo, multNo, lastFocusedElement, form, sender, e) as Forms.P_K4_1;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            // While this flag is true, the unload is ignored and the static form reference stays
            // as it was.
            if (WinSkatt.Guides.VerktygInstallningar.GuideInstallningar.isDialogOpen) return;

            form = GeneralFunctions.OnUnloaded(form) as Forms.P_K4_1;
        }

        public Forms.P_K4_1 ActiveForm
        {
            get { return form; }
            set { form = value; }
        }

        public CoreFormModel.FormModel Model
        {
            get
            {
                return model;
            }
            set
            {
                model = value;
            }
        }
    } 
}
