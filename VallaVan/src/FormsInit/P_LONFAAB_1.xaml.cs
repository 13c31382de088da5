/*
 * Connects a canvas to the P_LONFAAB_1 form. On Loaded it goes on only when the selected sub tab's
 * Tag is 782000, builds the form ids from the root tab, and hands creation and loading to
 * GeneralFunctions. On Unloaded it hands the form to GeneralFunctions.OnUnloaded unless
 * GuideInstallningar.isDialogOpen is set. The form and the model sit in static fields, so every
 * instance reads and replaces the same pair.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Xml.Serialization;



using WorksheetInit;
using Forms;

using CoreInfo;
using CoreCommonTypes;
using CoreFormMode;
using CoreFormModel;
using CoreFileSerializer;
using CorePrintEngine;
using CoreTableModel;
using System.Printing;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using CoreSharedResources;
using ActiproSoftware.Windows.Controls.Wizard;

using CoreEventManager;



namespace FormsInit
{
    /// <summary>
    /// Interaction logic for P_LONFAAB_1.xaml
    /// </summary>
    public partial class P_LONFAAB_1_Init : ResourceDictionary
    {
        /// <summary>
        /// Static, so all instances share this one reference; each load and unload passes it to
        /// GeneralFunctions and stores whatever comes back.
        /// </summary>
        static private Forms.P_LONFAAB_1 form = null;

        private static FormModel model = null;
        // Handles intialization of form.
        public void CanvasLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            TabItem tabItemParent = WinSkattMainClass.WinSkattMain.Instance.GetRootTabItem();
            TabItem tabItemChild = WinSkattMainClass.WinSkattMain.Instance.GetSubTabItem();

            // The child Tag must print as a whole number, because long.Parse throws on anything
            // else; any other number skips loading.
            if (tabItemParent != null && long.Parse(tabItemChild.Tag.ToString()) == (782000))
            {

                long worksheetNo = ApplicationInfo.FormInfo.GetWorksheetNo(tabItemParent.Name);
                // For example, worksheet 782 gives 782 * 1000 = 782000.
                long formId = (worksheetNo * 1000);
                long multipleFormId = 0;
                if (tabItemParent.Tag != null)
                {
                    // This unboxing cast needs a boxed long in the Tag; with no Tag the id stays
                    // 0.
                    multipleFormId = (long)tabItemParent.Tag;
                }
                long lastFocusedElement = CoreEventManager.EventManager.Instance.GetLastFocusedElement(worksheetNo, multipleFormId, formId);
                // If the result is not a P_LONFAAB_1, the as cast gives null, so OnLoaded is
                // skipped.
                form = GeneralFunctions.OnLoadedCreateInstance(formId, multipleFormId, form, sender) as Forms.P_LONFAAB_1;
                if (form != null)
                {
                    form = GeneralFunctions.OnLoaded(formId, multipleFormId, lastFocusedElement, form, sender, e) as Forms.P_LONFAAB_1;
                }

            }

        }
        // Handles unload of form.
        public void CanvasUnloaded(object sender, System.Windows.RoutedEventArgs e)
        {


            // While this flag is set, the unload is ignored and the form reference is kept.
            if (WinSkatt.Guides.VerktygInstallningar.GuideInstallningar.isDialogOpen) { return; }

            form = GeneralFunctions.OnUnloaded(form) as Forms.P_LONFAAB_1;

        }
        public Forms.P_LONFAAB_1 ActiveForm
        {
            get
            {
                return form;
            }
            set
            {
                form = value;
            }
        }
        public FormModel Model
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
