using System;
using System.Windows;
using System.Windows.Controls;
using static CoreInfo.ApplicationInfo;
using CoreEventManager;
using EventManager = CoreEventManager.EventManager;
using WorksheetInit;
using Forms;
using WinSkatt.Guides.VerktygInstallningar;
using CoreFormModel;
using WinSkattMainClass;

namespace FormsInit
{
    public partial class P_N3A_1_Init
    {
        /// <summary>
        /// Static, so every instance of this class shares the same model and form, and a new
        /// template instance finds the form left by the previous one.
        /// </summary>
        static FormModel model = null;

        public void CanvasLoaded(Object sender, RoutedEventArgs e)
        {
            TabItem rootTabItem = WinSkattMain.Instance.GetRootTabItem();
            TabItem subTabItem = WinSkattMain.Instance.GetSubTabItem();

            // Handlers run only when the sub tab's Tag parses to 196000. The Tag must be non-null
            // and its text must be a whole number, or ToString or long.Parse throws.
            if ((rootTabItem != null)
                && (long.Parse(subTabItem.Tag.ToString()) == 196000))
            {
                long worksheetNo = FormInfo.GetWorksheetNo(rootTabItem.Name);
                // For example, worksheetNo 196 gives formNo 196000.
                long formNo = worksheetNo * 1000;
                // A non-null Tag must be a boxed long, or the cast throws. A null Tag gives mult
                // number 0.
                long multNo = rootTabItem.Tag != null ? (long)rootTabItem.Tag : 0;

                // Returnera det älement som har focus i arket formNo
                long focusId = EventManager.Instance.GetLastFocusedElement(worksheetNo, multNo, formNo);

                // The current form is passed in so an existing instance can be reused for this
                // canvas.
                form = GeneralFunctions.OnLoadedCreateInstance(formNo, multNo, form, sender) as P_N3A_1;

                // Focus is restored only if an instance of this form type was obtained.
                if (form != null)
                    form = GeneralFunctions.OnLoaded(formNo, multNo, focusId, form, sender, e) as P_N3A_1;
            }
        }

        public void CanvasUnloaded(Object sender, RoutedEventArgs e)
        {
            // While the settings dialog is open, the form stays attached and is not released.
            if (GuideInstallningar.isDialogOpen)
                return;

            form = GeneralFunctions.OnUnloaded(form) as P_N3A_1;
        }

        // Property som håller reda på instansen av vilket blankettark som visas
        static P_N3A_1 form = null;
        public P_N3A_1 ActiveForm
        {
            set { form = value; }
            get { return form; }
        }

        // Property för modellen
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
