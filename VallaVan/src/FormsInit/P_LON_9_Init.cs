/*
 * Connects the P_LON_9 form page to the shared worksheet load and unload code. When the canvas
 * loads and the sub-tab Tag parses to 774040, it builds the form number from the worksheet number
 * plus 40. It reads the mult number and last focused element, then calls GeneralFunctions to
 * create and load the form. Unloading is skipped while the guide settings dialog is open.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Forms;

namespace FormsInit
{
    public partial class P_LON_9_Init : ResourceDictionary
    {
        /// <summary>
        /// Static and shared by all instances, and replaced on each load and unload.
        /// </summary>
        private static Forms.P_LON_9 form = null;

        #region Properties

        public Forms.P_LON_9 ActiveForm
        {
            get { return P_LON_9_Init.form; }
            set { P_LON_9_Init.form = value; }
        }

        static CoreFormModel.FormModel model;

        public CoreFormModel.FormModel Model
        {
            get { return P_LON_9_Init.model; }
            set { P_LON_9_Init.model = value; }
        }

        #endregion Properties

        public P_LON_9_Init() { }

        #region Win/WPF-Events

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            TabItem rootTab = WinSkattMainClass.WinSkattMain.Instance.GetRootTabItem();
            TabItem tabControlSubItem = WinSkattMainClass.WinSkattMain.Instance.GetSubTabItem();

            // Kolla om detta blankett-fönstret som laddas är rätt.

            if (rootTab != null && (Int64.Parse(tabControlSubItem.Tag.ToString()) == 774040L))
            {
                long blankettNummer = CoreInfo.ApplicationInfo.FormInfo.GetWorksheetNo(rootTab.Name);
                // Worksheet 2 gives 2 * 1000 + 40 = 2040.
                long formNo = (Int64)blankettNummer * 1000 + 40;

                // A null Tag means 0, and otherwise the Tag must hold a boxed long.
                long multNo = rootTab.Tag != null ? (Int64)rootTab.Tag : 0;
                long elementNo =
                    CoreEventManager.EventManager.Instance.GetLastFocusedElement(blankettNummer, multNo, formNo);

                // The instance is created first, and OnLoaded runs only if this yields a P_LON_9.
                form = WorksheetInit.GeneralFunctions.OnLoadedCreateInstance
                    (formNo, multNo, form, sender) as Forms.P_LON_9;

                if (form != null)
                {
                    form = WorksheetInit.GeneralFunctions.OnLoaded(formNo, multNo, elementNo, form,
                        sender, e) as Forms.P_LON_9;
                }
            }
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            // While the dialog is open the stored form is left as it is.
            if (WinSkatt.Guides.VerktygInstallningar.GuideInstallningar.isDialogOpen)
            {
                return;
            }

            form = WorksheetInit.GeneralFunctions.OnUnloaded(form) as Forms.P_LON_9;
        }

        #endregion Win/WPF-Events
    }
}
