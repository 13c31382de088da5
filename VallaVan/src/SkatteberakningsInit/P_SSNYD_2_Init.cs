namespace SkatteberakningsInit
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.ComponentModel;
    using System.CodeDom.Compiler;
    using System.Windows.Markup;
    using System.Diagnostics;
    using CoreFormModel;

    /// <summary>
    /// Interaction logic for P_SSNYD_2.xaml
    /// </summary>
    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    public class P_SSNYD_2_Init : ResourceDictionary, IComponentConnector, IStyleConnector
    {
        static Forms.P_SSNYD_2 form = null;
        bool _contentLoaded;

        /// <summary>CanvasLoaded</summary>
        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            TabItem item = WinSkattMainClass.WinSkattMain.Instance.GetRootTabItem();
            if (item != null)
            {
                long wsNo = CoreInfo.ApplicationInfo.FormInfo.GetWorksheetNo(item.Name);
                long formID = wsNo * 1000 + 5;
                long instanceID = item.Tag != null ? (long)item.Tag : 0;
                long focusID = CoreEventManager.EventManager.Instance.GetLastFocusedElement(wsNo, instanceID, formID);
                form = WorksheetInit.GeneralFunctions.OnLoadedCreateInstance(formID, instanceID, form, sender) as Forms.P_SSNYD_2;
                if (form != null)
                    form = WorksheetInit.GeneralFunctions.OnLoaded(formID, instanceID, focusID, form, sender, e) as Forms.P_SSNYD_2;
            }
        }
        /// <summary>CanvasUnloaded</summary>
        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = WorksheetInit.GeneralFunctions.OnUnloaded(form) as Forms.P_SSNYD_2;
        }
        /// <summary>Property ActiveForm</summary>
        public Forms.P_SSNYD_2 ActiveForm
        {
            get { return form; }
            set { form = value; }
        }
        static CoreFormModel.FormModel model;
        /// <summary>Property Model</summary>
        public CoreFormModel.FormModel Model
        {
            get { return model; }
            set { model = value; }
        }
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [DebuggerNonUserCode()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/VallaVan;component/3.%20skatteber%c3%a4kning%20xaml/stiftelseny/p_ssnyd_2.xaml", System.UriKind.Relative);

            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            _contentLoaded = true;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    ((System.Windows.Controls.Canvas)(target)).Loaded += new RoutedEventHandler(CanvasLoaded);
                    ((System.Windows.Controls.Canvas)(target)).Unloaded += new System.Windows.RoutedEventHandler(CanvasUnloaded);
                    break;
            }
        }
    }
}
