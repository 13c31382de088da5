/*
 * Links a canvas in the p_bja_16 XAML resource dictionary to a Forms.P_BJA_16 instance. The Loaded
 * handler acts only when the sub-tab Tag parses to 630075. It derives worksheet, form and mult
 * numbers from the root tab and passes them, with the last focused element, to
 * WorksheetInit.GeneralFunctions, which returns the form. That form lives in a static field shared
 * across instances, and the Unloaded handler passes it to OnUnloaded.
 */
#pragma warning disable 1591

namespace FormsInit {
    
    
    /// <summary>
    /// P_BJA_16_Init
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class P_BJA_16_Init : System.Windows.ResourceDictionary, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {

        /// <summary>
        /// Static, so the same model is seen by all instances, and it is accessed only via the
        /// Model property.
        /// </summary>
        private static CoreFormModel.FormModel model;
        
        private bool _contentLoaded;
        
        /// <summary>
        /// P_BJA_16_Init Constructor
        /// </summary>
        public P_BJA_16_Init() {
        }

        public void CanvasLoaded(object sender, System.Windows.RoutedEventArgs e) {
            System.Windows.Controls.TabItem root = WinSkattMainClass.WinSkattMain.Instance.GetRootTabItem();
            System.Windows.Controls.TabItem subTab = WinSkattMainClass.WinSkattMain.Instance.GetSubTabItem();

            // If the root tab is null the && ends the test before the sub-tab is read. If not, the
            // sub-tab and its Tag must be non-null text that parses as a long, or this throws.
            // Other numbers skip the load.
            if (root != null && long.Parse(subTab.Tag.ToString()) == 630075) {

                long worksheetNo = CoreInfo.ApplicationInfo.FormInfo.GetWorksheetNo(root.Name);
                // A worksheet number of 630 yields 630 * 1000 + 75 = 630075, the number the Tag is
                // checked for.
                long formNo = worksheetNo * 1000L + 75;
                // With no root Tag the mult number is 0. Any Tag that is present must be a boxed
                // long, or the cast throws.
                long multNo = root.Tag == null ? 0 : (long)root.Tag;
                long lastFocusedElement = CoreEventManager.EventManager.Instance.GetLastFocusedElement(worksheetNo, multNo, formNo);

                // Since the cast uses as, a result that is not a P_BJA_16 stores null and OnLoaded
                // is not called.
                form = WorksheetInit.GeneralFunctions.OnLoadedCreateInstance(formNo, multNo, form, sender) as Forms.P_BJA_16;

                if (form != null) {
                    form = WorksheetInit.GeneralFunctions.OnLoaded(formNo, multNo, lastFocusedElement, form, sender, e) as Forms.P_BJA_16;
                }
            }
        }

        public void CanvasUnloaded(object sender, System.Windows.RoutedEventArgs e) {
            // When this static flag is true, unloading does nothing and the form reference stays.
            if (WinSkatt.Guides.VerktygInstallningar.GuideInstallningar.isDialogOpen == true) {
                return;
            }

            form = WorksheetInit.GeneralFunctions.OnUnloaded(form) as Forms.P_BJA_16;
        }

        /// <summary>
        /// Static field: every instance's ActiveForm reads and sets this single reference.
        /// </summary>
        static private Forms.P_BJA_16 form = null;
        public Forms.P_BJA_16 ActiveForm { get { return form; } set { form = value; } }
        public CoreFormModel.FormModel Model { get { return model; } set { model = value; } }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/VallaVan;component/1.%20forms%20xaml/ber%c3%a4kningsbilagor/p_bja_16.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\1. forms xaml\beräkningsbilagor\p_bja_16.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            this._contentLoaded = true;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            // Handlers are wired only for connection id 1, and the target has to be a Canvas or
            // the cast throws.
            case 1:
            
            #line 9 "..\..\..\1. forms xaml\beräkningsbilagor\p_bja_16.xaml"
            ((System.Windows.Controls.Canvas)(target)).Loaded += new System.Windows.RoutedEventHandler(this.CanvasLoaded);
            
            #line default
            #line hidden
            
            #line 16 "..\..\..\1. forms xaml\beräkningsbilagor\p_bja_16.xaml"
            ((System.Windows.Controls.Canvas)(target)).Unloaded += new System.Windows.RoutedEventHandler(this.CanvasUnloaded);
            
            #line default
            #line hidden
            break;
            }
        }
    }
}

#pragma warning restore 1591
