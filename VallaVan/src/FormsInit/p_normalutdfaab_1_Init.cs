namespace FormsInit
{
    //Start of class
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class P_NORMALUTDFAAB_1_Init : System.Windows.ResourceDictionary, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {
        
        /// Fields
        //***********
        private static Forms.P_NORMALUTDFAAB_1 form = null;
        private static CoreFormModel.FormModel model; 
        private bool _contentLoaded;
        
        /// Constructor
        //************
        public P_NORMALUTDFAAB_1_Init()
        {
        }

        /// Event Handler
        //**************
        public void CanvasLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Windows.Controls.TabItem root = WinSkattMainClass.WinSkattMain.Instance.GetRootTabItem();
            System.Windows.Controls.TabItem tab = WinSkattMainClass.WinSkattMain.Instance.GetSubTabItem();
            
            if (root != null && long.Parse(tab.Tag.ToString()) == 783000) 
            {
                long wsID = CoreInfo.ApplicationInfo.FormInfo.GetWorksheetNo(root.Name);
                long formID = wsID * 1000 + 0;

                //Global FormTag: SKV or ID in Baslage
                long multNo = (root.Tag != null) ? (long)root.Tag : 0; 

                //Determine the Focus of the Form
                long elementID = CoreEventManager.EventManager.Instance.GetLastFocusedElement(wsID, multNo, formID);
    
                form = WorksheetInit.GeneralFunctions.OnLoadedCreateInstance(formID, multNo, form, sender) as Forms.P_NORMALUTDFAAB_1;

                if(form != null)
                    form = WorksheetInit.GeneralFunctions.OnLoaded(formID, multNo, elementID, form, sender, e) as Forms.P_NORMALUTDFAAB_1;
            }       
        }

        public void CanvasUnloaded(object sender, System.Windows.RoutedEventArgs e)
        {       
            if (WinSkatt.Guides.VerktygInstallningar.GuideInstallningar.isDialogOpen) return;

            form = WorksheetInit.GeneralFunctions.OnUnloaded(form) as Forms.P_NORMALUTDFAAB_1;
        }
   
        /// Properties
        //***********
        public Forms.P_NORMALUTDFAAB_1 ActiveForm
        {
            get { return form;  }
            set { form = value; }
        }

        public CoreFormModel.FormModel Model
        {
            get { return model; }
            set { model = value; }
        }
 
        /// Methods
        //***********
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/VallaVan;component/1.%20forms%20xaml/f%c3%a5ab/p_normalutdfaab_1.xaml", System.UriKind.Relative); 
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            _contentLoaded = true;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
            case 1:
                ((System.Windows.Controls.Canvas)(target)).Loaded += new System.Windows.RoutedEventHandler(CanvasLoaded);
                ((System.Windows.Controls.Canvas)(target)).Unloaded += new System.Windows.RoutedEventHandler(CanvasUnloaded);
                break;
            }
        }
    }//End of class
}
