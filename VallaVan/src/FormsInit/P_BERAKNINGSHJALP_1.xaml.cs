using System;
using System.Windows;
using System.Windows.Controls;

using CoreFormMode;

using CoreEventManager;
using static CoreInfo.ApplicationInfo;

using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Markup;

using WinSkattMainClass;

using CoreFormModel;
using WinSkatt.Guides.VerktygInstallningar;
using WorksheetInit;

namespace FormsInit
{
    #region Presentation Data
    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    public class P_BERAKNINGSHJALP_1_Init : System.Windows.ResourceDictionary, IComponentConnector, IStyleConnector
    {

    #region Methods & static objects

        private static Forms.P_BERAKNINGSHJALP_1 form = null;

        private static CoreFormModel.FormModel model;

        private bool _contentLoaded;

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            TabItem rootItem = WinSkattMain.Instance.GetRootTabItem();
            TabItem subItem = WinSkattMain.Instance.GetSubTabItem();

            if (rootItem != null && (long.Parse(subItem.Tag.ToString()) == 193000))
            {
                long worksheetNo = FormInfo.GetWorksheetNo(rootItem.Name);
                long formNo = worksheetNo * 1000;
                long multNo = (rootItem.Tag == null) ? 0 : (long)rootItem.Tag;
                long lastFocusedElement = CoreEventManager.EventManager.Instance.GetLastFocusedElement(worksheetNo, multNo, formNo);

                form = GeneralFunctions.OnLoadedCreateInstance(formNo, multNo, form, sender) as Forms.P_BERAKNINGSHJALP_1;

                if (form!=null)
                    form = GeneralFunctions.OnLoaded(formNo, multNo, lastFocusedElement, form, sender, e) as Forms.P_BERAKNINGSHJALP_1;

            }

        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {

            if (GuideInstallningar.isDialogOpen)
                return;

            form = GeneralFunctions.OnUnloaded(form) as Forms.P_BERAKNINGSHJALP_1;
        }

        public Forms.P_BERAKNINGSHJALP_1 ActiveForm
        {
            get { return form; }
            set { form = value; }
        }

        public CoreFormModel.FormModel Model
        {
            get{ return model;}
            set {model=value;}
        }

        [DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (!_contentLoaded)
            {
                _contentLoaded = true;
                Uri resourceLocator = new Uri("/VallaVan;component/1.%20forms%20xaml/utskrift/p_berakningshjalp_1.xaml", UriKind.Relative);
                Application.LoadComponent(this, resourceLocator);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never), DebuggerNonUserCode]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            _contentLoaded = true;
        }

        [EditorBrowsable(EditorBrowsableState.Never), DebuggerNonUserCode]
        void IStyleConnector.Connect(int connectionId, object target)
        {
            if (connectionId == 1)
            {
                ((Canvas)target).Loaded += CanvasLoaded;
                ((Canvas)target).Unloaded += CanvasUnloaded;
            }
        }

    #endregion
    }
    #endregion
}
