/*
 * Drives one form through canvas load and unload, keeping it in a static field shared by every
 * instance of this dictionary, as is the model. Loading runs only for a matching sub tab: it
 * derives numbers from the tabs, then creates and loads the form through GeneralFunctions, while
 * unloading hands the form back for teardown.
 */
using System.Windows;
using System.Windows.Controls;


namespace FormsInit {
    public partial class P_K13_2_Init : ResourceDictionary {

        #region GLOBALS

        public Forms.P_K13_2 ActiveForm {
            get { return P_K13_2_Init.form; }
            set { P_K13_2_Init.form = value; }
        }

        private static CoreFormModel.FormModel model;
        public CoreFormModel.FormModel Model {
            get { return P_K13_2_Init.model; }
            set { P_K13_2_Init.model = value; }
        }

        private static Forms.P_K13_2 form = null;

        #endregion

        public P_K13_2_Init()
        { 
        }

        //när canvas är inladdat
        public void CanvasLoaded(object sender, RoutedEventArgs e) {
            TabItem rootTab = WinSkattMainClass.WinSkattMain.Instance.GetRootTabItem();
            TabItem subTab = WinSkattMainClass.WinSkattMain.Instance.GetSubTabItem();
            // Nothing happens unless the root tab exists and the text of the sub tab's Tag parses
            // to this number; text that long.Parse rejects throws instead.
            if (rootTab != null && long.Parse(subTab.Tag.ToString()) == 227005) {
                long worksheetNo = CoreInfo.ApplicationInfo.FormInfo.GetWorksheetNo(rootTab.Name);
                // Example: worksheet number 12 gives 12 * 1000 + 5 = 12005 as the form number.
                long formNo = worksheetNo * 1000 + 5;
                // A set root tab Tag must box a long to unbox here; an unset Tag gives multiple
                // number 0.
                long multNo = rootTab.Tag != null ? (long)rootTab.Tag : 0;
                long lastFocusedElement = CoreEventManager.EventManager.Instance.GetLastFocusedElement(worksheetNo, multNo, formNo);
                P_K13_2_Init.form = (WorksheetInit.GeneralFunctions.OnLoadedCreateInstance(formNo, multNo, P_K13_2_Init.form, sender)) as Forms.P_K13_2;
                // The as-cast turns a null or differently typed result into null, which skips
                // OnLoaded.
                if (P_K13_2_Init.form != null) {//kolla för inläsning
                    P_K13_2_Init.form = (WorksheetInit.GeneralFunctions.OnLoaded(formNo, multNo, lastFocusedElement, P_K13_2_Init.form, sender, e)) as Forms.P_K13_2;
                }
            }
            
        }//CanvasLoaded()

        /// <summary>
        /// Stängs formuläret kommer formuläret att Remove:as från minnet och alla knappar kommer dessudan att Unloadas.
        /// </summary>
        public void CanvasUnloaded(object sender, RoutedEventArgs e) {
            // While the guide dialog flag is set, the stored form is kept; otherwise the field
            // takes whatever OnUnloaded returns.
            if (!WinSkatt.Guides.VerktygInstallningar.GuideInstallningar.isDialogOpen) {
                P_K13_2_Init.form = (WorksheetInit.GeneralFunctions.OnUnloaded(P_K13_2_Init.form)) as Forms.P_K13_2;
            }
        }//CanvasUnloaded()
    }//P_K13_2_Init
}
