namespace SkatteberakningsInit {
    using System;
    using CoreEventManager;
    using EventManager = CoreEventManager.EventManager;
    using System.Windows.Controls;
    using System.Windows;
    using CoreInfo;
    
    
    /// <summary>
    /// P_SSNYD_3_Init
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class P_SSNYD_3_Init : System.Windows.ResourceDictionary, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
        
        private static Forms.P_SSNYD_3 form = null;
        
        private static CoreFormModel.FormModel model;
        
        private bool _contentLoaded;
        
        public P_SSNYD_3_Init() {
            
        
        }


        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            TabItem activeTabItem = WinSkattMainClass.WinSkattMain.Instance.GetRootTabItem();
            if (activeTabItem != null)
            {
                long worksheetNo = ApplicationInfo.FormInfo.GetWorksheetNo(activeTabItem.Name);
                long formID = (worksheetNo * 1000) + 10;
                long instanceID = (long)(activeTabItem.Tag != null ? (long)activeTabItem.Tag : 0);
                long lastFocusedID = EventManager.Instance.GetLastFocusedElement(worksheetNo, instanceID, formID);

                form = WorksheetInit.GeneralFunctions.OnLoadedCreateInstance(formID, instanceID, form, sender) as Forms.P_SSNYD_3;
                if (form != null)
                {
                    form = WorksheetInit.GeneralFunctions.OnLoaded(formID, instanceID, lastFocusedID, form, sender, e) as Forms.P_SSNYD_3;
                    
                }
            }
            
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            
            form = WorksheetInit.GeneralFunctions.OnUnloaded(form) as Forms.P_SSNYD_3; 
        }

        /// <summary>
        /// Active form for the form class this code belongs to.
        /// </summary>
        public Forms.P_SSNYD_3 ActiveForm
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
                return SkatteberakningsInit.P_SSNYD_3_Init.model;
            }
            set
            {
                SkatteberakningsInit.P_SSNYD_3_Init.model = value;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/VallaVan;component/3.%20skatteber%c3%a4kning%20xaml/stiftelseny/p_ssnyd_3.x" +
                    "aml", System.UriKind.Relative);
            
            #line 1 ".\..\3. skatteberäkning xaml\stiftelseny\p_ssnyd_3.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            this._contentLoaded = true;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
                ((System.Windows.Controls.Canvas)(target)).Loaded += new System.Windows.RoutedEventHandler(this.CanvasLoaded);
                
                #line 14 ".\..\3. skatteberäkning xaml\stiftelseny\p_ssnyd_3.xaml"
                ((System.Windows.Controls.Canvas)(target)).Unloaded += new System.Windows.RoutedEventHandler(this.CanvasUnloaded);
                
                #line default
                #line hidden
                break;

            }
        }
    }
}

namespace SkatteberakningsInit {
    using System;
    using CoreEventManager;
    using EventManager = CoreEventManager.EventManager;
    using System.Windows.Controls;
    using System.Windows;
    using CoreInfo;
    
    
    /// <summary>
    /// P_SSNYD_4_Init
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class P_SSNYD_4_Init : System.Windows.ResourceDictionary, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
        
        private static Forms.P_SSNYD_4 form = null;
        
        private static CoreFormModel.FormModel model;
        
        private bool _contentLoaded;
        
        public P_SSNYD_4_Init() {
            
        
        }


        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            TabItem activeTabItem = WinSkattMainClass.WinSkattMain.Instance.GetRootTabItem();
            if (activeTabItem != null)
            {
                long worksheetNo = ApplicationInfo.FormInfo.GetWorksheetNo(activeTabItem.Name);
                long formID = (worksheetNo * 1000) + 15;
                long instanceID = (long)(activeTabItem.Tag != null ? (long)activeTabItem.Tag : 0);
                long lastFocusedID = EventManager.Instance.GetLastFocusedElement(worksheetNo, instanceID, formID);

                form = WorksheetInit.GeneralFunctions.OnLoadedCreateInstance(formID, instanceID, form, sender) as Forms.P_SSNYD_4;
                if (form != null)
                {
                    form = WorksheetInit.GeneralFunctions.OnLoaded(formID, instanceID, lastFocusedID, form, sender, e) as Forms.P_SSNYD_4;
                    
                }
            }
            
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            
            form = WorksheetInit.GeneralFunctions.OnUnloaded(form) as Forms.P_SSNYD_4; 
        }

        /// <summary>
        /// Active form for the form class this code belongs to.
        /// </summary>
        public Forms.P_SSNYD_4 ActiveForm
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
                return SkatteberakningsInit.P_SSNYD_4_Init.model;
            }
            set
            {
                SkatteberakningsInit.P_SSNYD_4_Init.model = value;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/VallaVan;component/3.%20skatteber%c3%a4kning%20xaml/stiftelseny/p_ssnyd_4.x" +
                    "aml", System.UriKind.Relative);
            
            #line 1 ".\..\3. skatteberäkning xaml\stiftelseny\p_ssnyd_4.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            this._contentLoaded = true;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
                ((System.Windows.Controls.Canvas)(target)).Loaded += new System.Windows.RoutedEventHandler(this.CanvasLoaded);
                
                #line 14 ".\..\3. skatteberäkning xaml\stiftelseny\p_ssnyd_4.xaml"
                ((System.Windows.Controls.Canvas)(target)).Unloaded += new System.Windows.RoutedEventHandler(this.CanvasUnloaded);
                
                #line default
                #line hidden
                break;

            }
        }
    }
}

namespace SkatteberakningsInit {
    using System;
    using CoreEventManager;
    using EventManager = CoreEventManager.EventManager;
    using System.Windows.Controls;
    using System.Windows;
    using CoreInfo;
    
    
    /// <summary>
    /// P_SSNYD_5_Init
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class P_SSNYD_5_Init : System.Windows.ResourceDictionary, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
        
        private static Forms.P_SSNYD_5 form = null;
        
        private static CoreFormModel.FormModel model;
        
        private bool _contentLoaded;
        
        public P_SSNYD_5_Init() {
            
        
        }


        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            TabItem activeTabItem = WinSkattMainClass.WinSkattMain.Instance.GetRootTabItem();
            if (activeTabItem != null)
            {
                long worksheetNo = ApplicationInfo.FormInfo.GetWorksheetNo(activeTabItem.Name);
                long formID = (worksheetNo * 1000) + 20;
                long instanceID = (long)(activeTabItem.Tag != null ? (long)activeTabItem.Tag : 0);
                long lastFocusedID = EventManager.Instance.GetLastFocusedElement(worksheetNo, instanceID, formID);

                form = WorksheetInit.GeneralFunctions.OnLoadedCreateInstance(formID, instanceID, form, sender) as Forms.P_SSNYD_5;
                if (form != null)
                {
                    form = WorksheetInit.GeneralFunctions.OnLoaded(formID, instanceID, lastFocusedID, form, sender, e) as Forms.P_SSNYD_5;
                    
                }
            }
            
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            
            form = WorksheetInit.GeneralFunctions.OnUnloaded(form) as Forms.P_SSNYD_5; 
        }

        /// <summary>
        /// Active form for the form class this code belongs to.
        /// </summary>
        public Forms.P_SSNYD_5 ActiveForm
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
                return SkatteberakningsInit.P_SSNYD_5_Init.model;
            }
            set
            {
                SkatteberakningsInit.P_SSNYD_5_Init.model = value;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/VallaVan;component/3.%20skatteber%c3%a4kning%20xaml/stiftelseny/p_ssnyd_5.x" +
                    "aml", System.UriKind.Relative);
            
            #line 1 ".\..\3. skatteberäkning xaml\stiftelseny\p_ssnyd_5.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            this._contentLoaded = true;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
                ((System.Windows.Controls.Canvas)(target)).Loaded += new System.Windows.RoutedEventHandler(this.CanvasLoaded);
                
                #line 14 ".\..\3. skatteberäkning xaml\stiftelseny\p_ssnyd_5.xaml"
                ((System.Windows.Controls.Canvas)(target)).Unloaded += new System.Windows.RoutedEventHandler(this.CanvasUnloaded);
                
                #line default
                #line hidden
                break;

            }
        }
    }
}

namespace SkatteberakningsInit {
    using System;
    using CoreEventManager;
    using EventManager = CoreEventManager.EventManager;
    using System.Windows.Controls;
    using System.Windows;
    using CoreInfo;
    
    
    /// <summary>
    /// P_SBCU_1_Init
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class P_SBCU_1_Init : System.Windows.ResourceDictionary, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
        
        private static Forms.P_SBCU_1 form = null;
        
        private static CoreFormModel.FormModel model;
        
        private bool _contentLoaded;
        
        public P_SBCU_1_Init() {
            
        
        }


        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            TabItem activeTabItem = WinSkattMainClass.WinSkattMain.Instance.GetRootTabItem();
            if (activeTabItem != null)
            {
                long worksheetNo = ApplicationInfo.FormInfo.GetWorksheetNo(activeTabItem.Name);
                long formID = (worksheetNo * 1000);
                long instanceID = (long)(activeTabItem.Tag != null ? (long)activeTabItem.Tag : 0);
                long lastFocusedID = EventManager.Instance.GetLastFocusedElement(worksheetNo, instanceID, formID);

                form = WorksheetInit.GeneralFunctions.OnLoadedCreateInstance(formID, instanceID, form, sender) as Forms.P_SBCU_1;
                if (form != null)
                {
                    form = WorksheetInit.GeneralFunctions.OnLoaded(formID, instanceID, lastFocusedID, form, sender, e) as Forms.P_SBCU_1;
                    
                }
            }
            
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            
            form = WorksheetInit.GeneralFunctions.OnUnloaded(form) as Forms.P_SBCU_1; 
        }

        /// <summary>
        /// Active form for the form class this code belongs to.
        /// </summary>
        public Forms.P_SBCU_1 ActiveForm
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
                return SkatteberakningsInit.P_SBCU_1_Init.model;
            }
            set
            {
                SkatteberakningsInit.P_SBCU_1_Init.model = value;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/VallaVan;component/3.%20skatteber%c3%a4kning%20xaml/fysiker/p_sbcu_1.xaml", System.UriKind.Relative);
            
            #line 1 ".\..\3. skatteberäkning xaml\fysiker\p_sbcu_1.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            this._contentLoaded = true;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
                ((System.Windows.Controls.Canvas)(target)).Loaded += new System.Windows.RoutedEventHandler(this.CanvasLoaded);
                
                #line 14 ".\..\3. skatteberäkning xaml\fysiker\p_sbcu_1.xaml"
                ((System.Windows.Controls.Canvas)(target)).Unloaded += new System.Windows.RoutedEventHandler(this.CanvasUnloaded);
                
                #line default
                #line hidden
                break;

            }
        }
    }
}

namespace SkatteberakningsInit {
    using System;
    using CoreEventManager;
    using EventManager = CoreEventManager.EventManager;
    using System.Windows.Controls;
    using System.Windows;
    using CoreInfo;
    
    
    /// <summary>
    /// P_SBCU_2_Init
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class P_SBCU_2_Init : System.Windows.ResourceDictionary, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
        
        private static Forms.P_SBCU_2 form = null;
        
        private static CoreFormModel.FormModel model;
        
        private bool _contentLoaded;
        
        public P_SBCU_2_Init() {
            
        
        }


        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            TabItem activeTabItem = WinSkattMainClass.WinSkattMain.Instance.GetRootTabItem();
            if (activeTabItem != null)
            {
                long worksheetNo = ApplicationInfo.FormInfo.GetWorksheetNo(activeTabItem.Name);
                long formID = (worksheetNo * 1000) + 5;
                long instanceID = (long)(activeTabItem.Tag != null ? (long)activeTabItem.Tag : 0);
                long lastFocusedID = EventManager.Instance.GetLastFocusedElement(worksheetNo, instanceID, formID);

                form = WorksheetInit.GeneralFunctions.OnLoadedCreateInstance(formID, instanceID, form, sender) as Forms.P_SBCU_2;
                if (form != null)
                {
                    form = WorksheetInit.GeneralFunctions.OnLoaded(formID, instanceID, lastFocusedID, form, sender, e) as Forms.P_SBCU_2;
                    
                }
            }
            
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            
            form = WorksheetInit.GeneralFunctions.OnUnloaded(form) as Forms.P_SBCU_2; 
        }

        /// <summary>
        /// Active form for the form class this code belongs to.
        /// </summary>
        public Forms.P_SBCU_2 ActiveForm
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
                return SkatteberakningsInit.P_SBCU_2_Init.model;
            }
            set
            {
                SkatteberakningsInit.P_SBCU_2_Init.model = value;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/VallaVan;component/3.%20skatteber%c3%a4kning%20xaml/fysiker/p_sbcu_2.xaml", System.UriKind.Relative);
            
            #line 1 ".\..\3. skatteberäkning xaml\fysiker\p_sbcu_2.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            this._contentLoaded = true;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
                ((System.Windows.Controls.Canvas)(target)).Loaded += new System.Windows.RoutedEventHandler(this.CanvasLoaded);
                
                #line 14 ".\..\3. skatteberäkning xaml\fysiker\p_sbcu_2.xaml"
                ((System.Windows.Controls.Canvas)(target)).Unloaded += new System.Windows.RoutedEventHandler(this.CanvasUnloaded);
                
                #line default
                #line hidden
                break;

            }
        }
    }
}

namespace SkatteberakningsInit {
    using System;
    using CoreEventManager;
    using EventManager = CoreEventManager.EventManager;
    using System.Windows.Controls;
    using System.Windows;
    using CoreInfo;
    
    
    /// <summary>
    /// P_SBCU_3_Init
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class P_SBCU_3_Init : System.Windows.ResourceDictionary, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
        
        private static Forms.P_SBCU_3 form = null;
        
        private static CoreFormModel.FormModel model;
        
        private bool _contentLoaded;
        
        public P_SBCU_3_Init() {
            
        
        }


        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            TabItem activeTabItem = WinSkattMainClass.WinSkattMain.Instance.GetRootTabItem();
            if (activeTabItem != null)
            {
                long worksheetNo = ApplicationInfo.FormInfo.GetWorksheetNo(activeTabItem.Name);
                long formID = (worksheetNo * 1000) + 10;
                long instanceID = (long)(activeTabItem.Tag != null ? (long)activeTabItem.Tag : 0);
                long lastFocusedID = EventManager.Instance.GetLastFocusedElement(worksheetNo, instanceID, formID);

                form = WorksheetInit.GeneralFunctions.OnLoadedCreateInstance(formID, instanceID, form, sender) as Forms.P_SBCU_3;
                if (form != null)
                {
                    form = WorksheetInit.GeneralFunctions.OnLoaded(formID, instanceID, lastFocusedID, form, sender, e) as Forms.P_SBCU_3;
                    
                }
            }
            
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            
            form = WorksheetInit.GeneralFunctions.OnUnloaded(form) as Forms.P_SBCU_3; 
        }

        /// <summary>
        /// Active form for the form class this code belongs to.
        /// </summary>
        public Forms.P_SBCU_3 ActiveForm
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
                return SkatteberakningsInit.P_SBCU_3_Init.model;
            }
            set
            {
                SkatteberakningsInit.P_SBCU_3_Init.model = value;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/VallaVan;component/3.%20skatteber%c3%a4kning%20xaml/fysiker/p_sbcu_3.xaml", System.UriKind.Relative);
            
            #line 1 ".\..\3. skatteberäkning xaml\fysiker\p_sbcu_3.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            this._contentLoaded = true;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
                ((System.Windows.Controls.Canvas)(target)).Loaded += new System.Windows.RoutedEventHandler(this.CanvasLoaded);
                
                #line 14 ".\..\3. skatteberäkning xaml\fysiker\p_sbcu_3.xaml"
                ((System.Windows.Controls.Canvas)(target)).Unloaded += new System.Windows.RoutedEventHandler(this.CanvasUnloaded);
                
                #line default
                #line hidden
                break;

            }
        }
    }
}

namespace SkatteberakningsInit {
    using System;
    using CoreEventManager;
    using EventManager = CoreEventManager.EventManager;
    using System.Windows.Controls;
    using System.Windows;
    using CoreInfo;
    
    
    /// <summary>
    /// P_SBD_1_Init
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class P_SBD_1_Init : System.Windows.ResourceDictionary, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
        
        private static Forms.P_SBD_1 form = null;
        
        private static CoreFormModel.FormModel model;
        
        private bool _contentLoaded;
        
        public P_SBD_1_Init() {
            
        
        }


        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            TabItem activeTabItem = WinSkattMainClass.WinSkattMain.Instance.GetRootTabItem();
            if (activeTabItem != null)
            {
                long worksheetNo = ApplicationInfo.FormInfo.GetWorksheetNo(activeTabItem.Name);
                long formID = (worksheetNo * 1000);
                long instanceID = (long)(activeTabItem.Tag != null ? (long)activeTabItem.Tag : 0);
                long lastFocusedID = EventManager.Instance.GetLastFocusedElement(worksheetNo, instanceID, formID);

                form = WorksheetInit.GeneralFunctions.OnLoadedCreateInstance(formID, instanceID, form, sender) as Forms.P_SBD_1;
                if (form != null)
                {
                    form = WorksheetInit.GeneralFunctions.OnLoaded(formID, instanceID, lastFocusedID, form, sender, e) as Forms.P_SBD_1;
                    
                }
            }
            
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            
            form = WorksheetInit.GeneralFunctions.OnUnloaded(form) as Forms.P_SBD_1; 
        }

        /// <summary>
        /// Active form for the form class this code belongs to.
        /// </summary>
        public Forms.P_SBD_1 ActiveForm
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
                return SkatteberakningsInit.P_SBD_1_Init.model;
            }
            set
            {
                SkatteberakningsInit.P_SBD_1_Init.model = value;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/VallaVan;component/3.%20skatteber%c3%a4kning%20xaml/fysiker/p_sbd_1.xaml", System.UriKind.Relative);
            
            #line 1 ".\..\3. skatteberäkning xaml\fysiker\p_sbd_1.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            this._contentLoaded = true;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
                ((System.Windows.Controls.Canvas)(target)).Loaded += new System.Windows.RoutedEventHandler(this.CanvasLoaded);
                
                #line 14 ".\..\3. skatteberäkning xaml\fysiker\p_sbd_1.xaml"
                ((System.Windows.Controls.Canvas)(target)).Unloaded += new System.Windows.RoutedEventHandler(this.CanvasUnloaded);
                
                #line default
                #line hidden
                break;

            }
        }
    }
}

namespace SkatteberakningsInit {
    using System;
    using CoreEventManager;
    using EventManager = CoreEventManager.EventManager;
    using System.Windows.Controls;
    using System.Windows;
    using CoreInfo;
    
    
    /// <summary>
    /// P_SBD_2_Init
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class P_SBD_2_Init : System.Windows.ResourceDictionary, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
        
        private static Forms.P_SBD_2 form = null;
        
        private static CoreFormModel.FormModel model;
        
        private bool _contentLoaded;
        
        public P_SBD_2_Init() {
            
        
        }


        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            TabItem activeTabItem = WinSkattMainClass.WinSkattMain.Instance.GetRootTabItem();
            if (activeTabItem != null)
            {
                long worksheetNo = ApplicationInfo.FormInfo.GetWorksheetNo(activeTabItem.Name);
                long formID = (worksheetNo * 1000) + 5;
                long instanceID = (long)(activeTabItem.Tag != null ? (long)activeTabItem.Tag : 0);
                long lastFocusedID = EventManager.Instance.GetLastFocusedElement(worksheetNo, instanceID, formID);

                form = WorksheetInit.GeneralFunctions.OnLoadedCreateInstance(formID, instanceID, form, sender) as Forms.P_SBD_2;
                if (form != null)
                {
                    form = WorksheetInit.GeneralFunctions.OnLoaded(formID, instanceID, lastFocusedID, form, sender, e) as Forms.P_SBD_2;
                    
                }
            }
            
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            
            form = WorksheetInit.GeneralFunctions.OnUnloaded(form) as Forms.P_SBD_2; 
        }

        /// <summary>
        /// Active form for the form class this code belongs to.
        /// </summary>
        public Forms.P_SBD_2 ActiveForm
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
                return SkatteberakningsInit.P_SBD_2_Init.model;
            }
            set
            {
                SkatteberakningsInit.P_SBD_2_Init.model = value;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/VallaVan;component/3.%20skatteber%c3%a4kning%20xaml/fysiker/p_sbd_2.xaml", System.UriKind.Relative);
            
            #line 1 ".\..\3. skatteberäkning xaml\fysiker\p_sbd_2.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            this._contentLoaded = true;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
                ((System.Windows.Controls.Canvas)(target)).Loaded += new System.Windows.RoutedEventHandler(this.CanvasLoaded);
                
                #line 14 ".\..\3. skatteberäkning xaml\fysiker\p_sbd_2.xaml"
                ((System.Windows.Controls.Canvas)(target)).Unloaded += new System.Windows.RoutedEventHandler(this.CanvasUnloaded);
                
                #line default
                #line hidden
                break;

            }
        }
    }
}

namespace SkatteberakningsInit {
    using System;
    using CoreEventManager;
    using EventManager = CoreEventManager.EventManager;
    using System.Windows.Controls;
    using System.Windows;
    using CoreInfo;
    
    
    /// <summary>
    /// P_SBD_3_Init
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class P_SBD_3_Init : System.Windows.ResourceDictionary, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
        
        private static Forms.P_SBD_3 form = null;
        
        private static CoreFormModel.FormModel model;
        
        private bool _contentLoaded;
        
        public P_SBD_3_Init() {
            
        
        }


        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            TabItem activeTabItem = WinSkattMainClass.WinSkattMain.Instance.GetRootTabItem();
            if (activeTabItem != null)
            {
                long worksheetNo = ApplicationInfo.FormInfo.GetWorksheetNo(activeTabItem.Name);
                long formID = (worksheetNo * 1000) + 10;
                long instanceID = (long)(activeTabItem.Tag != null ? (long)activeTabItem.Tag : 0);
                long lastFocusedID = EventManager.Instance.GetLastFocusedElement(worksheetNo, instanceID, formID);

                form = WorksheetInit.GeneralFunctions.OnLoadedCreateInstance(formID, instanceID, form, sender) as Forms.P_SBD_3;
                if (form != null)
                {
                    form = WorksheetInit.GeneralFunctions.OnLoaded(formID, instanceID, lastFocusedID, form, sender, e) as Forms.P_SBD_3;
                    
                }
            }
            
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            
            form = WorksheetInit.GeneralFunctions.OnUnloaded(form) as Forms.P_SBD_3; 
        }

        /// <summary>
        /// Active form for the form class this code belongs to.
        /// </summary>
        public Forms.P_SBD_3 ActiveForm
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
                return SkatteberakningsInit.P_SBD_3_Init.model;
            }
            set
            {
                SkatteberakningsInit.P_SBD_3_Init.model = value;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/VallaVan;component/3.%20skatteber%c3%a4kning%20xaml/fysiker/p_sbd_3.xaml", System.UriKind.Relative);
            
            #line 1 ".\..\3. skatteberäkning xaml\fysiker\p_sbd_3.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            this._contentLoaded = true;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
                ((System.Windows.Controls.Canvas)(target)).Loaded += new System.Windows.RoutedEventHandler(this.CanvasLoaded);
                
                #line 14 ".\..\3. skatteberäkning xaml\fysiker\p_sbd_3.xaml"
                ((System.Windows.Controls.Canvas)(target)).Unloaded += new System.Windows.RoutedEventHandler(this.CanvasUnloaded);
                
                #line default
                #line hidden
                break;

            }
        }
    }
}

namespace SkatteberakningsInit {
    using System;
    using CoreEventManager;
    using EventManager = CoreEventManager.EventManager;
    using System.Windows.Controls;
    using System.Windows;
    using CoreInfo;
    
    
    /// <summary>
    /// P_SBD_4_Init
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class P_SBD_4_Init : System.Windows.ResourceDictionary, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
        
        private static Forms.P_SBD_4 form = null;
        
        private static CoreFormModel.FormModel model;
        
        private bool _contentLoaded;
        
        public P_SBD_4_Init() {
            
        
        }


        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            TabItem activeTabItem = WinSkattMainClass.WinSkattMain.Instance.GetRootTabItem();
            if (activeTabItem != null)
            {
                long worksheetNo = ApplicationInfo.FormInfo.GetWorksheetNo(activeTabItem.Name);
                long formID = (worksheetNo * 1000) + 15;
                long instanceID = (long)(activeTabItem.Tag != null ? (long)activeTabItem.Tag : 0);
                long lastFocusedID = EventManager.Instance.GetLastFocusedElement(worksheetNo, instanceID, formID);

                form = WorksheetInit.GeneralFunctions.OnLoadedCreateInstance(formID, instanceID, form, sender) as Forms.P_SBD_4;
                if (form != null)
                {
                    form = WorksheetInit.GeneralFunctions.OnLoaded(formID, instanceID, lastFocusedID, form, sender, e) as Forms.P_SBD_4;
                    
                }
            }
            
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            
            form = WorksheetInit.GeneralFunctions.OnUnloaded(form) as Forms.P_SBD_4; 
        }

        /// <summary>
        /// Active form for the form class this code belongs to.
        /// </summary>
        public Forms.P_SBD_4 ActiveForm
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
                return SkatteberakningsInit.P_SBD_4_Init.model;
            }
            set
            {
                SkatteberakningsInit.P_SBD_4_Init.model = value;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/VallaVan;component/3.%20skatteber%c3%a4kning%20xaml/fysiker/p_sbd_4.xaml", System.UriKind.Relative);
            
            #line 1 ".\..\3. skatteberäkning xaml\fysiker\p_sbd_4.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            this._contentLoaded = true;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
                ((System.Windows.Controls.Canvas)(target)).Loaded += new System.Windows.RoutedEventHandler(this.CanvasLoaded);
                
                #line 14 ".\..\3. skatteberäkning xaml\fysiker\p_sbd_4.xaml"
                ((System.Windows.Controls.Canvas)(target)).Unloaded += new System.Windows.RoutedEventHandler(this.CanvasUnloaded);
                
                #line default
                #line hidden
                break;

            }
        }
    }
}
