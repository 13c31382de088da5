using System;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using System.Windows.Markup;

using CoreInfo;
using CoreEventManager;
using EventManager = CoreEventManager.EventManager;
using CoreWarningManager;
using CoreCommonTypes;
using CoreFormModel;
using CoreDataBase;
using CoreBotManager;
using CoreFormMode;
using Forms;
using WorksheetInit;
using CoreTableModel;
using CoreUtilities;
using WinSkattMainClass;
using WinSkatt.Guides.VerktygInstallningar;

namespace FormsInit
{
    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    public partial class P_3S_1_Init : ResourceDictionary
    {
        public P_3S_1_Init()
        {
        }

        private static Forms.P_3S_1 form = null;

        /// <summary>
        /// Function is triggered when the user enters page P_3S_1
        /// Delegate defined in file P_3S_1.xaml
        /// </summary>
        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            TabItem rootTabItem = WinSkattMain.Instance.GetRootTabItem();
            TabItem subTabItem = WinSkattMain.Instance.GetSubTabItem();

            if (rootTabItem != null && long.Parse(subTabItem.Tag.ToString()) == 202000)
            {
                long worksheetNo = ApplicationInfo.FormInfo.GetWorksheetNo(rootTabItem.Name);
                long formNo = worksheetNo * 1000;
                long multNo = rootTabItem.Tag != null ? (long)rootTabItem.Tag : 0;
                long lastFocusedElement = EventManager.Instance.GetLastFocusedElement(worksheetNo, multNo, formNo);

                // Creates a new instance if needed. (needed if form is not loaded)
                form = WorksheetInit.GeneralFunctions.OnLoadedCreateInstance(formNo, multNo, form, sender) as Forms.P_3S_1;

                // Trigger loaded stuff.
                if (form != null) 
                    form = WorksheetInit.GeneralFunctions.OnLoaded(formNo, multNo, lastFocusedElement, form, sender, e) as Forms.P_3S_1;
            }
        }

        /// <summary>
        /// Function is triggered when the user unloads page P_3S_1 (or app exits)
        /// Delegate defined in file P_3S_1.xaml
        /// </summary>
        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        { 
            if (GuideInstallningar.isDialogOpen) return;

            // Trigger on unloaded stuff.
            form = WorksheetInit.GeneralFunctions.OnUnloaded(form) as Forms.P_3S_1;
        }

        /// <summary>
        /// Function returns a reference to the active form.
        /// No need to edit it.
        /// </summary>
        public Forms.P_3S_1 ActiveForm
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
