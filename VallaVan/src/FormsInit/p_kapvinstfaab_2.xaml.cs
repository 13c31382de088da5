/*
 * Links one worksheet form to the tab system. Its canvas load handler runs only when the selected
 * sub tab's Tag reads 781005. It derives the worksheet number and multiple number from the
 * selected root tab and passes them, with the last focused element, to GeneralFunctions to create
 * or reuse the form and then load it. The form is held in a static field shared by all instances
 * of this dictionary, and unloading sends it back through GeneralFunctions.
 */
using System.Windows;
using System.Windows.Controls;
using CoreEventManager;
using EventManager = CoreEventManager.EventManager;
using Forms;
using CoreInfo;
using CoreConversionManager;
using WorksheetInit;
using WinSkattMainClass;
using WinSkatt.Guides.VerktygInstallningar;

namespace FormsInit
{
    /// <summary>
    /// Interaction logic for p_kapvinstfaab_2.xaml
    /// </summary>
    public partial class P_KAPVINSTFAAB_2_Init : ResourceDictionary
    {
        static P_KAPVINSTFAAB_2 form = null;
        static CoreFormModel.FormModel model;

        public P_KAPVINSTFAAB_2_Init()
        {
            InitializeComponent();
        }

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            TabItem rootTabItem = WinSkattMain.Instance.GetRootTabItem();
            TabItem subTabItem = WinSkattMain.Instance.GetSubTabItem();

            if (rootTabItem is TabItem && long.Parse(subTabItem.Tag.ToString()) == 781005)
            {
                long worksheetNo = ApplicationInfo.FormInfo.GetWorksheetNo(rootTabItem.Name);
                // Worksheet 781 gives 781 * 1000 + 5 = 781005, the same value the sub tab check
                // above compares against.
                long formId = worksheetNo * 1000 + 5;
                long multNo = rootTabItem.Tag != null ? (long)rootTabItem.Tag : 0;
                var senasteFokusElement = EventManager.Instance.GetLastFocusedElement(worksheetNo, multNo, formId);

                form = GeneralFunctions.OnLoadedCreateInstance(formId, multNo, form, sender) as P_KAPVINSTFAAB_2;

                if (form is P_KAPVINSTFAAB_2)
                {
                    form = GeneralFunctions.OnLoaded(formId, multNo, senasteFokusElement, form, sender, e) as P_KAPVINSTFAAB_2;
                }
            }
        }
        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            if (GuideInstallningar.isDialogOpen)
            {
                return;
            }
            // When no guide settings dialog is open, the form goes back through GeneralFunctions
            // and the returned value, which may be null after the as cast, replaces it.
            form = GeneralFunctions.OnUnloaded(form) as P_KAPVINSTFAAB_2;
        }

        public P_KAPVINSTFAAB_2 ActiveForm
        {
            get { return form; }
            set { form = value; }
        }

        public CoreFormModel.FormModel Model
        {
            get { return model; }
            set { model = value; }
        }

    }

}
