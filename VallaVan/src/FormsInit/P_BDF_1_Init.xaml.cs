/*
 * Connects a canvas's load and unload events to the P_BDF_1 form, acting only when the selected
 * sub tab's tag is 710000. On load it derives the page and mult numbers from the root tab and the
 * last focused element, then lets GeneralFunctions create and load the form. On unload it hands
 * the form back to GeneralFunctions.
 */
using System.Windows;
using System.Windows.Controls;


///<summary>
///Klassen innehåller aktuell blankett som klassen <see cref="Forms.P_BDF_1"/> där inmatningssfälten finns.
///</summary>

namespace FormsInit {
    public partial class P_BDF_1_Init : ResourceDictionary {
        private static CoreFormModel.FormModel model;
        /// <summary>
        /// Static, so every instance shares it, and it is passed back to OnLoadedCreateInstance on
        /// each load.
        /// </summary>
        private static Forms.P_BDF_1 form = null;

        public P_BDF_1_Init() {
        }

        public void CanvasLoaded(object sender, RoutedEventArgs e) {
            TabItem rootTabItem = WinSkattMainClass.WinSkattMain.Instance.GetRootTabItem();
            TabItem subTabItem = WinSkattMainClass.WinSkattMain.Instance.GetSubTabItem();

            if (rootTabItem != null && long.Parse(subTabItem.Tag.ToString()) == 710000) {
                long worksheetNo = CoreInfo.ApplicationInfo.FormInfo.GetWorksheetNo(rootTabItem.Name);
                // Page number of this page. For example, worksheetNo 4 gives 4000.
                long formNo = worksheetNo * 1000;
                // A root tab without a tag maps to mult number 0.
                long multNo = rootTabItem.Tag == null ? 0 : (long)rootTabItem.Tag;

                // Read before the form is created, for the page given by worksheetNo, multNo and
                // formNo.
                long lastFocused = CoreEventManager.EventManager.Instance.GetLastFocusedElement(worksheetNo, multNo, formNo);

                form = WorksheetInit.GeneralFunctions.OnLoadedCreateInstance(formNo, multNo, form, sender) as Forms.P_BDF_1;
                
                // OnLoaded runs only when the result is a P_BDF_1; otherwise form stays null.
                if (form != null) {
                    form = WorksheetInit.GeneralFunctions.OnLoaded(formNo, multNo, lastFocused, form, sender, e) as Forms.P_BDF_1;
                }
            }
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e) {
            // While the guide settings dialog is open, the form is left as it is.
            if (WinSkatt.Guides.VerktygInstallningar.GuideInstallningar.isDialogOpen == true) {
                return;
            }
            form = WorksheetInit.GeneralFunctions.OnUnloaded(form) as Forms.P_BDF_1;
        }

        #region Properties Get and Set
        public Forms.P_BDF_1 ActiveForm {
            get { return form; }
            set { form = value; }
        }

        public CoreFormModel.FormModel Model {
            get { return model; }
            set { model = value; }
        }
        #endregion
    }
}
