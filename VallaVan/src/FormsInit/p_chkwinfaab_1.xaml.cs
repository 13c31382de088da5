/*
 * Connects one worksheet form to the tab system. When its canvas loads and the selected sub tab's
 * Tag reads 778000, it derives the worksheet number, form id and multiple number from the selected
 * root tab. It fetches the last focused element for them and asks GeneralFunctions first to create
 * or reuse the form and then to load it. The result lives in a static field, so all instances of
 * this dictionary share one form. Unloading passes that form back through GeneralFunctions unless
 * the guide settings dialog is open.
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

namespace FormsInit
{
    /// <summary>
    /// Interaction logic for p_chkwinfaab_1.xaml
    /// </summary>
    public partial class P_CHKWINFAAB_1_Init : ResourceDictionary
    {
        static P_CHKWINFAAB_1 form = null;
        static CoreFormModel.FormModel model;

        public P_CHKWINFAAB_1_Init()
        {
            InitializeComponent();
        }

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            TabItem rootTabItem = WinSkattMain.Instance.GetRootTabItem();
            TabItem subTabItem = WinSkattMain.Instance.GetSubTabItem();

            if (rootTabItem is TabItem && long.Parse(subTabItem.Tag.ToString()) == 778000)
            {
                long worksheetNo = ApplicationInfo.FormInfo.GetWorksheetNo(rootTabItem.Name);
                long formId = worksheetNo * 1000;
                // The cast unboxes, so a non-null root Tag must hold a long; a missing Tag gives
                // multiple number 0.
                long multNo = rootTabItem.Tag != null ? (long)rootTabItem.Tag : 0;
                var senasteFokusElement = EventManager.Instance.GetLastFocusedElement(worksheetNo, multNo, formId);

                form = GeneralFunctions.OnLoadedCreateInstance(formId, multNo, form, sender) as P_CHKWINFAAB_1;

                if (form is P_CHKWINFAAB_1)
                {
                    form = GeneralFunctions.OnLoaded(formId, multNo, senasteFokusElement, form, sender, e) as P_CHKWINFAAB_1;
                }
            }
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            if (WinSkatt.Guides.VerktygInstallningar.GuideInstallningar.isDialogOpen) { return; }
            form = GeneralFunctions.OnUnloaded(form) as P_CHKWINFAAB_1;
        }

        public P_CHKWINFAAB_1 ActiveForm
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
