/*
 * Binds one worksheet form to the tab system. On canvas load it checks that the selected sub tab's
 * Tag reads 782070 and derives the form id and multiple number from the selected root tab. It then
 * has GeneralFunctions create or reuse the form and load it with the last focused element. One
 * static field holds the form for every instance of this dictionary, and unloading returns it
 * through GeneralFunctions.
 */
using System.Windows;
using System.Windows.Controls;
using CoreEventManager;
using EventManager = CoreEventManager.EventManager;
using CoreInfo;
using WorksheetInit;
using Forms;
using CoreConversionManager;
using WinSkattMainClass;
using WinSkatt.Guides.VerktygInstallningar;

namespace FormsInit
{
    /// <summary>
    /// Interaction logic for p_lonfaab_15.xaml
    /// </summary>
    public partial class P_LONFAAB_15_Init : ResourceDictionary
    {
        static P_LONFAAB_15 form = null;
        static CoreFormModel.FormModel model;

        public P_LONFAAB_15_Init()
        {
            InitializeComponent();
        }

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            TabItem rootTabItem = WinSkattMain.Instance.GetRootTabItem();
            TabItem subTabItem = WinSkattMain.Instance.GetSubTabItem();

            // long.Parse throws unless the sub tab's Tag prints as a whole number; a null root tab
            // fails the is test and skips all work.
            if (rootTabItem is TabItem && long.Parse(subTabItem.Tag.ToString()) == 782070)
            {
                long worksheetNo = ApplicationInfo.FormInfo.GetWorksheetNo(rootTabItem.Name);
                // Worksheet 782 gives 782 * 1000 + 70 = 782070.
                long formId = worksheetNo * 1000 + 70;
                long multNo = rootTabItem.Tag != null ? (long)rootTabItem.Tag : 0;
                var senasteFokusElement = EventManager.Instance.GetLastFocusedElement(worksheetNo, multNo, formId);

                form = GeneralFunctions.OnLoadedCreateInstance(formId, multNo, form, sender) as P_LONFAAB_15;

                if (form is P_LONFAAB_15)
                {
                    form = GeneralFunctions.OnLoaded(formId, multNo, senasteFokusElement, form, sender, e) as P_LONFAAB_15;
                }
            }
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            if (GuideInstallningar.isDialogOpen)
            {
                return;
            }
            form = GeneralFunctions.OnUnloaded(form) as P_LONFAAB_15;
        }

        public P_LONFAAB_15 ActiveForm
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
