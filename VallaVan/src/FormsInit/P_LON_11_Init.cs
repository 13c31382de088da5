/*
 * Connects the P_LON_11 form page to the shared worksheet load and unload handling. CanvasLoaded
 * acts only when a root tab exists and the selected sub-tab's Tag parses to 774050. It then
 * derives the form, mult and last-focused element numbers and passes them to
 * WorksheetInit.GeneralFunctions, first to create the form and then to load it. CanvasUnloaded
 * hands the form to OnUnloaded unless the guide settings dialog is open.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Resources;
using System.Windows.Controls.Primitives;
using CoreCommonTypes;
using CoreMain;
using CoreMainForm;
using CoreFormModel;
using CoreFormMode;
using CoreConversionManager;
using CoreDataBase;
using CoreEventManager;
using Forms;
using CoreInfo;
using CoreTableModel;
using CoreWarningManager;
using CorePrintEngine;
using WorksheetInit;

namespace FormsInit
{
    public partial class P_LON_11_Init : ResourceDictionary
    {
        /// <summary>
        /// Static, so all instances of this class share one form, and each load and unload replaces
        /// it with the object GeneralFunctions returns.
        /// </summary>
        private static Forms.P_LON_11 form = null;

        #region Properties

        public Forms.P_LON_11 ActiveForm
        {
            get { return P_LON_11_Init.form; }
            set { P_LON_11_Init.form = value; }
        }

        static CoreFormModel.FormModel model;

        public CoreFormModel.FormModel Model
        {
            get { return P_LON_11_Init.model; }
            set { P_LON_11_Init.model = value; }
        }

        #endregion Properties

        public P_LON_11_Init() { }

        #region Win/WPF-Events

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            TabItem rootTab = WinSkattMainClass.WinSkattMain.Instance.GetRootTabItem();
            // Its Tag must hold non-null text of a whole number, because the check below parses it
            // with Int64.Parse.
            TabItem tabControlSubItem = WinSkattMainClass.WinSkattMain.Instance.GetSubTabItem();

            // Kolla om detta blankett-fönstret som laddas är rätt.

            if (rootTab != null && (Int64.Parse(tabControlSubItem.Tag.ToString()) == 774050L))
            {
                long blankettNummer = CoreInfo.ApplicationInfo.FormInfo.GetWorksheetNo(rootTab.Name);


                // Worksheet number times 1000 plus 50, so worksheet 12 gives 12050.
                long formNo = (Int64)blankettNummer * 1000 + 50;

                // A null Tag gives 0, and any other Tag must hold a boxed long for this unboxing
                // cast.
                long multNo = rootTab.Tag != null ? (Int64)rootTab.Tag : 0;

                long elementNo =
                    CoreEventManager.EventManager.Instance.GetLastFocusedElement(blankettNummer, multNo, formNo);


                // Nedan skapas en instans av formuläret, ska göras innan man kan använda formulärets metoder och properties
                form = WorksheetInit.GeneralFunctions.OnLoadedCreateInstance
                    (formNo, multNo, form, sender) as Forms.P_LON_11;

                // The as cast leaves null when the created object is not a P_LON_11, and OnLoaded
                // is then skipped.
                if (form != null)
                {
                    form = WorksheetInit.GeneralFunctions.OnLoaded(formNo, multNo, elementNo, form,
                        sender, e) as Forms.P_LON_11;
                }


            }
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            if (WinSkatt.Guides.VerktygInstallningar.GuideInstallningar.isDialogOpen)
            {
                return;
            }

            form = WorksheetInit.GeneralFunctions.OnUnloaded(form) as Forms.P_LON_11;
        }

      

        #endregion Win/WPF-Events
    }
}
