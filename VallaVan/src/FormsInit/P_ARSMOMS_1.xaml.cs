using System;
using System.Windows;
using System.Windows.Controls;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Markup;
using CoreEventManager;
using CoreFormModel;
using CoreFormMode;
using static CoreInfo.ApplicationInfo;
using WinSkatt.Guides.VerktygInstallningar;
using WinSkattMainClass;
using WorksheetInit;

namespace FormsInit
{
    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    public class P_ARSMOMS_1_Init : ResourceDictionary, IComponentConnector, IStyleConnector
    {
        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            TabItem rootTabItem = WinSkattMain.Instance.GetRootTabItem();
            TabItem subTabItem = WinSkattMain.Instance.GetSubTabItem();
            if (rootTabItem == null || long.Parse(subTabItem.Tag.ToString()) != 170000)
            {
                return;
            }

            long worksheetNo = FormInfo.GetWorksheetNo(rootTabItem.Name);
            long formNo = worksheetNo * 1000L;
            long multNo = (rootTabItem.Tag == null) ? 0L : ((long) rootTabItem.Tag);
            long lastFocusedElement = CoreEventManager.EventManager.Instance.GetLastFocusedElement(worksheetNo, multNo, formNo);
            form = GeneralFunctions.OnLoadedCreateInstance(formNo, multNo, form, sender) as Forms.P_ARSMOMS_1;
            if (form != null)
            {
                form = GeneralFunctions.OnLoaded(formNo, multNo, lastFocusedElement, form, sender, e) as Forms.P_ARSMOMS_1;
            }
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            if (GuideInstallningar.isDialogOpen)
            {
                return;
            }
            form = GeneralFunctions.OnUnloaded(form) as Forms.P_ARSMOMS_1;
        }

        [DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (!_contentLoaded)
            {
                _contentLoaded = true;
                Uri resourceLocator = new Uri("/VallaVan;component/1.%20forms%20xaml/ber%c3%a4kningsbilagor/p_arsmoms_1.xaml", UriKind.Relative);
                Application.LoadComponent(this, resourceLocator);
            }
        }
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerNonUserCode]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            this._contentLoaded = true;
        }
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerNonUserCode]
        void IStyleConnector.Connect(int connectionId, object target)
        {
            if (connectionId == 1)
            {
                ((Canvas) target).Loaded += CanvasLoaded;
                ((Canvas) target).Unloaded += CanvasUnloaded;
            }
        }

        public Forms.P_ARSMOMS_1 ActiveForm
        {
            get { return form; }
            set { form = value; }
        }

        public FormModel Model
        {
            get { return model; }
            set { model = value; }
        }

        private static Forms.P_ARSMOMS_1 form = null;
        private static FormModel model;
        private bool _contentLoaded;
    }
}
