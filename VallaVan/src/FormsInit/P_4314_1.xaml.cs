namespace FormsInit
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;

    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    public class P_4314_1_Init : ResourceDictionary, IComponentConnector, IStyleConnector
    {
        private static Forms.P_4314_1 form = null;
        private static CoreFormModel.FormModel model;
        private bool _contentLoaded;

        public P_4314_1_Init()
        {
        }

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            var selectedTabItem = WinSkattMainClass.WinSkattMain.Instance.GetRootTabItem();
            var selectedSubTabItem = WinSkattMainClass.WinSkattMain.Instance.GetSubTabItem();
            if (selectedTabItem != null && Int64.Parse(selectedSubTabItem.Tag.ToString()) == 410000)
            {
                long worksheetNo = CoreInfo.ApplicationInfo.FormInfo.GetWorksheetNo(selectedTabItem.Name);
                long formNo = worksheetNo * 1000;
                long multNo = (selectedTabItem.Tag != null) ? (long)selectedTabItem.Tag : 0;
                long lastFocusedElement = CoreEventManager.EventManager.Instance.GetLastFocusedElement(worksheetNo, multNo, formNo);

                form = WorksheetInit.GeneralFunctions.OnLoadedCreateInstance(formNo, multNo, form, sender) as Forms.P_4314_1;
                if (form != null)
                    form = WorksheetInit.GeneralFunctions.OnLoaded(formNo, multNo, lastFocusedElement, form, sender, e) as Forms.P_4314_1;
            }
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            if (WinSkatt.Guides.VerktygInstallningar.GuideInstallningar.isDialogOpen == true)
                return;

            form = WorksheetInit.GeneralFunctions.OnUnloaded(form) as Forms.P_4314_1;
        }

        public Forms.P_4314_1 ActiveForm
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

        public CoreFormModel.FormModel Model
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

        [DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocator = new System.Uri("/VallaVan;component/1.%20forms%20xaml/preliminarblanketter/p_4314_1.xaml", System.UriKind.Relative);
            Application.LoadComponent(this, resourceLocator);
        }

        [DebuggerNonUserCode, EditorBrowsable(EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            _contentLoaded = true;
        }
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerNonUserCode]
        void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    ((Canvas)(target)).Loaded += new RoutedEventHandler(this.CanvasLoaded);
                    ((Canvas)(target)).Unloaded += new RoutedEventHandler(this.CanvasUnloaded);
                    break;
            }
        }
    }
}
