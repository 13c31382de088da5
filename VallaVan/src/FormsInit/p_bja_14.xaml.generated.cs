/*
 * Connects a canvas in the p_bja_14 XAML resource dictionary to a Forms.P_BJA_14 instance. On
 * Loaded, the handler runs only if the sub-tab Tag parses to 630065. It then builds worksheet,
 * form and mult numbers from the root tab and passes them, with the last focused element, to
 * WorksheetInit.GeneralFunctions to get and set up the form. The form sits in a static field
 * shared by all instances, and Unloaded hands it to OnUnloaded.
 */
#pragma warning disable 1591

namespace FormsInit {
    
    
    /// <summary>
    /// P_BJA_14_Init
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class P_BJA_14_Init : System.Windows.ResourceDictionary, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {

        /// <summary>
        /// Static, so one model is shared by every instance, and it is reached only through the
        /// Model property.
        /// </summary>
        private static CoreFormModel.FormModel model;
        
        private bool _contentLoaded;
        
        /// <summary>
        /// P_BJA_14_Init Constructor
        /// </summary>
        public P_BJA_14_Init() {
        }

        public void CanvasLoaded(object sender, System.Windows.RoutedEventArgs e) {
            System.Windows.Controls.TabItem root = WinSkattMainClass.WinSkattMain.Instance.GetRootTabItem();
            System.Windows.Controls.TabItem subTab = WinSkattMainClass.WinSkattMain.Instance.GetSubTabItem();

            // The && stops at a null root tab before the sub-tab is read. Past that point, the
            // sub-tab and its Tag must be non-null and parse as a long, or this line throws. Any
            // other number skips the load.
            if (root != null && long.Parse(subTab.Tag.ToString()) == 630065) {

                long worksheetNo = CoreInfo.ApplicationInfo.FormInfo.GetWorksheetNo(root.Name);
                // For worksheet number 630 this gives 630 * 1000 + 65 = 630065, the same value as
                // the Tag test above.
                long formNo = worksheetNo * 1000L + 65;
                // A missing root Tag means mult number 0. Any other Tag must be a boxed long, or
                // the unboxing cast throws.
                long multNo = root.Tag == null ? 0 : (long)root.Tag;
                long lastFocusedElement = CoreEventManager.EventManager.Instance.GetLastFocusedElement(worksheetNo, multNo, formNo);

                // The result is cast with as, so anything that is not a P_BJA_14 leaves null in
                // the static field and OnLoaded is skipped.
                form = WorksheetInit.GeneralFunctions.OnLoadedCreateInstance(formNo, multNo, form, sender) as Forms.P_BJA_14;

                if (form != null) {
                    form = WorksheetInit.GeneralFunctions.OnLoaded(formNo, multNo, lastFocusedElement, form, sender, e) as Forms.P_BJA_14;
                }
            }
        }

        public void CanvasUnloaded(object sender, System.Windows.RoutedEventArgs e) {
            // While this static flag is true, the unload is ignored and the form reference is kept
            // as it is.
            if (WinSkatt.Guides.VerktygInstallningar.GuideInstallningar.isDialogOpen == true) {
                return;
            }

            form = WorksheetInit.GeneralFunctions.OnUnloaded(form) as Forms.P_BJA_14;
        }

        /// <summary>
        /// Static, so ActiveForm on every instance reads and replaces this one reference.
        /// </summary>
        static private Forms.P_BJA_14 form = null;
        public Forms.P_BJA_14 ActiveForm { get { return form; } set { form = value; } }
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
            System.Uri resourceLocater = new System.Uri("/VallaVan;component/1.%20forms%20xaml/ber%c3%a4kningsbilagor/p_bja_14.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\1. forms xaml\beräkningsbilagor\p_bja_14.xaml"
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
            // Only connection id 1 wires handlers, and its target must be a Canvas or the cast
            // throws.
            case 1:
            
            #line 9 "..\..\..\1. forms xaml\beräkningsbilagor\p_bja_14.xaml"
            ((System.Windows.Controls.Canvas)(target)).Loaded += new System.Windows.RoutedEventHandler(this.CanvasLoaded);
            
            #line default
            #line hidden
            
            #line 16 "..\..\..\1. forms xaml\beräkningsbilagor\p_bja_14.xaml"
            ((System.Windows.Controls.Canvas)(target)).Unloaded += new System.Windows.RoutedEventHandler(this.CanvasUnloaded);
            
            #line default
            #line hidden
            break;
            }
        }
    }
}

#pragma warning restore 1591
