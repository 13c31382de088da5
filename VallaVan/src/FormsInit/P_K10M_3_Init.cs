/*
 * Binds a canvas's Loaded and Unloaded events, which IStyleConnector.Connect attaches, to one
 * Forms.P_K10M_3 instance held in a static field that every instance of this class shares.
 * CanvasLoaded acts only when the sub tab's tag is 211010. It then derives the page, mult and
 * focus numbers and has WorksheetInit.GeneralFunctions create and then load the form.
 * CanvasUnloaded hands that same instance to OnUnloaded and keeps whatever comes back.
 */
#pragma warning disable 1591

namespace FormsInit {
    using CoreFormModel;
    using CoreMainForm;
    using CoreUtilities;
    using CoreWarningManager;
    using System;
    using System.Windows;
    using WinSkattMainClass;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class P_K10M_3_Init : ResourceDictionary, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
        /// <summary>
        /// Static like form, so one model is shared by every instance of this class and is reached
        /// only through Model.
        /// </summary>
        private static FormModel model;

        private static Forms.P_K10M_3 form = null;

        /// <summary>
        /// Per-instance flag: once it is set, InitializeComponent returns without loading the
        /// markup again.
        /// </summary>
        private bool _contentLoaded;

        public P_K10M_3_Init() {
        }

        public void CanvasLoaded(object sender, RoutedEventArgs e) {
            var rootTabItem = WinSkattMain.Instance.GetRootTabItem();
            var subTabItem = (WinSkattMain.Instance.GetSubTabItem());
            // The root tab is tested first, so a null root tab skips the parse. Otherwise the sub
            // tab and its Tag must be non-null and the Tag's text must be a valid long, or this
            // throws. A tag of 211010, boxed or as text, passes; 211015 does not.
            if (rootTabItem != null && long.Parse(subTabItem.Tag.ToString()) == 211010) {
                long worksheetNo = CoreInfo.ApplicationInfo.FormInfo.GetWorksheetNo(rootTabItem.Name);
                // The page number is the worksheet number times 1000 plus this page's offset, 10
                // here. For example, worksheet 12 gives 12010.
                long formNo = worksheetNo * 1000 + 10;
                // An untagged root tab counts as mult number 0. The cast throws if the tag holds
                // anything other than a boxed long.
                long multNo = rootTabItem.Tag != null ? (long)rootTabItem.Tag : 0;
                long elementNo = CoreEventManager.EventManager.Instance.GetLastFocusedElement(worksheetNo, multNo, formNo);

                // The result replaces the static form. If it is not a Forms.P_K10M_3, the as cast
                // stores null and the load call below is skipped.
                form = WorksheetInit.GeneralFunctions.OnLoadedCreateInstance(formNo, multNo, form, sender) as Forms.P_K10M_3;
                if (form != null)
                    form = WorksheetInit.GeneralFunctions.OnLoaded(formNo, multNo, elementNo, form, sender, e) as Forms.P_K10M_3;
            }
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e) {
            // While GuideInstallningar.isDialogOpen is true, the form is neither unloaded nor
            // replaced.
            if (WinSkatt.Guides.VerktygInstallningar.GuideInstallningar.isDialogOpen) { return; }
            form = WorksheetInit.GeneralFunctions.OnUnloaded(form) as Forms.P_K10M_3;
        }

        public Forms.P_K10M_3 ActiveForm {
            get { return form; }
            set { form = value; }
        }

        public FormModel Model {
            get { return model; }
            set { model = value; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/VallaVan;component/1.%20forms%20xaml/kapital/p_k10m_3.xaml", System.UriKind.Relative);
            Application.LoadComponent(this, resourceLocater);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            this._contentLoaded = true;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target) {
            // Only id 1 is handled. The target is cast to Canvas, which throws for any other type,
            // and both handlers are attached; other ids do nothing.
            switch (connectionId)
                {
                case 1:
                    ((System.Windows.Controls.Canvas)(target)).Loaded += new System.Windows.RoutedEventHandler(this.CanvasLoaded);
                    ((System.Windows.Controls.Canvas)(target)).Unloaded += new System.Windows.RoutedEventHandler(this.CanvasUnloaded);
                    break;
                }
        }
    }
}

#pragma warning restore 1591
