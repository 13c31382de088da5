/*
 * Runs when the P_KL_1 canvas loads or unloads, and keeps the one P_KL_1 form in a static field
 * that every instance of this dictionary shares. On load it checks the current sub tab, then works
 * out worksheet, form and instance numbers from the root tab. It hands the stored form to
 * WorksheetInit.GeneralFunctions and keeps whatever that helper returns. On unload it passes the
 * form to the unload helper, unless a guide dialog is open.
 */
using System.Windows;
using Forms;

namespace FormsInit
{
    /// <summary>
    /// Interaction logic for P_KL_1.xaml
    /// </summary>
    public partial class P_KL_1_Init : System.Windows.ResourceDictionary
    {
        /// <summary>
        /// Static, so every instance of this dictionary shares one model; in this class it is read
        /// and written only through Model.
        /// </summary>
        private static CoreFormModel.FormModel model;

        public P_KL_1_Init()
        {
        }

        /// <summary>
        /// Shared form slot: the load and unload handlers replace it with each helper's result, and
        /// ActiveForm exposes it.
        /// </summary>
        private static Forms.P_KL_1 form = null;

        #region Events handling
        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.TabItem rootTab = WinSkattMainClass.WinSkattMain.Instance.GetRootTabItem();
            System.Windows.Controls.TabItem subTab = WinSkattMainClass.WinSkattMain.Instance.GetSubTabItem();
            // Work runs only when a root tab exists and the sub tab Tag text parses as a long
            // equal to this value; the sub tab and its Tag must be non-null to be parsed.
            if (rootTab != null && long.Parse(subTab.Tag.ToString()) == 535000)
            {
                long worksheetNo = CoreInfo.ApplicationInfo.FormInfo.GetWorksheetNo(rootTab.Name);
                // Example: worksheet number 7 gives form number 7 * 1000 = 7000, which is used for
                // the focus lookup and both helper calls.
                long formNo = worksheetNo * 1000;
                // A non-null root tab Tag must hold a boxed long, because the cast unboxes it.
                long instanceNo = rootTab.Tag != null ? (long)rootTab.Tag : 0; //0=DefaultInstance
                long lastElementId = CoreEventManager.EventManager.Instance.GetLastFocusedElement(worksheetNo, instanceNo, formNo);

                form = WorksheetInit.GeneralFunctions.OnLoadedCreateInstance(formNo, instanceNo, form, sender) as Forms.P_KL_1;

                // OnLoaded runs only if the create step, after the cast to P_KL_1, left a form;
                // otherwise form stays null.
                if (form != null)
                    form = WorksheetInit.GeneralFunctions.OnLoaded(formNo, instanceNo, lastElementId, form, sender, e) as Forms.P_KL_1;
            }

        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            // While this flag is set the unload is skipped, so form keeps the form it held.
            if (WinSkatt.Guides.VerktygInstallningar.GuideInstallningar.isDialogOpen) { return; }
            form = WorksheetInit.GeneralFunctions.OnUnloaded(form) as Forms.P_KL_1;
        }
        #endregion //Events handling

        #region HelpFunctions
        #endregion HelpFunctions

        #region PropGetters
        public Forms.P_KL_1 ActiveForm
        {
            get { return form; }
            set { form = value; }
        }
        public CoreFormModel.FormModel Model
        {
            get { return model; }
            set { model = value; }
        }

        #endregion //PropGetters
    }
}
