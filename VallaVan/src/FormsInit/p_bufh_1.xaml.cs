/*
 * Stores one P_BUFH_1 form statically and passes it through GeneralFunctions as its canvas loads
 * and unloads. A load is handled only when a root tab exists and the sub tab tag equals 565000.
 * The worksheet number comes from the root tab's name and the mult number from its Tag. The last
 * focused element is read, then the form is created or restored and loaded.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using CoreFormModel;
using CoreInfo;
using CoreEventManager;
using EventManager = CoreEventManager.EventManager;
using CoreUtilities;
using WorksheetInit;
using WinSkattMainClass;
using CoreSharedResources;
using CoreTableModel;
using Forms;
using CoreMain;
using CoreConversionManager;
using Forms;

namespace FormsInit
{
	/// <summary>
	/// Interaction logic for P_BUFH_1.xaml
	/// </summary>
    public partial class P_BUFH_1_Init : ResourceDictionary
	{
        /// <summary>
        /// Shared by all instances of this class; each handler writes its result back into it.
        /// </summary>
        static P_BUFH_1 form = null;
        public P_BUFH_1_Init()
        {
        }

        /// <summary>
        /// Used only through Model; neither canvas handler touches it.
        /// </summary>
        private static FormModel model;

        // ************************************************************************************************
        public P_BUFH_1 ActiveForm
        {
            get { return form; }
            set { form = (P_BUFH_1)value; }
        }

        // ************************************************************************************************
        public FormModel Model { get { return model; } set { model = value; } }

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {

            TabItem rootTab = WinSkattMain.Instance.GetRootTabItem();
            TabItem subTab = WinSkattMain.Instance.GetSubTabItem();

            // subTab has no null test, so it and its Tag must be set whenever rootTab is, and the
            // tag text must parse as a long.
            if (rootTab != null && long.Parse(subTab.Tag.ToString()) == 565000)
            {
                long worksheetNo = ApplicationInfo.FormInfo.GetWorksheetNo(rootTab.Name);
                // Worksheet number scaled by 1000; worksheet 7 gives page number 7000.
                long formNo = worksheetNo * 1000;
                // A root tab with no tag maps to mult number 0.
                long multNo = rootTab.Tag != null ? (long) rootTab.Tag : 0;

                // Keyed by the same worksheet, mult and form numbers that the creation call
                // receives.
                long lastFocusedElement = EventManager.Instance.GetLastFocusedElement(worksheetNo, multNo, formNo);

                // The last focused element is read before the instance is created or restored.
                // OnLoaded runs only when a form exists.
                form = GeneralFunctions.OnLoadedCreateInstance(formNo, multNo, form, sender) as P_BUFH_1;
                // The as cast makes any non-P_BUFH_1 result null, so OnLoaded runs only on a real
                // form.
                if (form != null)
                {
                    form = GeneralFunctions.OnLoaded(formNo, multNo, lastFocusedElement, form, sender, e) as P_BUFH_1;
                }
            }
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            // The form is left as is while this flag is set.
            if (WinSkatt.Guides.VerktygInstallningar.GuideInstallningar.isDialogOpen)
                return;

            // OnUnloaded's result replaces the form; null empties it.
            form = GeneralFunctions.OnUnloaded(form) as P_BUFH_1;
        }
	}
}
