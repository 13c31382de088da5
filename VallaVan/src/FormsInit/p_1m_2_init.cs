using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Media.TextFormatting;
using CoreEventManager;
using EventManager = CoreEventManager.EventManager;
using CoreInfo;
using CoreFormModel;
using CoreTableModel;
using CorePrintEngine;
using CoreWarningManager;
using CoreSharedResources;
using CoreConversionManager;
using CoreBotManager;
using Forms;
using WorksheetInit;
using WinSkattMainClass;


namespace FormsInit
{
    /// <summary>
    /// Interaction logic for p_1m_2.xaml
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class P_1M_2_Init : System.Windows.ResourceDictionary, 
        System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {
        #region Static Variables
        static Forms.P_1M_2 form = null;
        static CoreFormModel.FormModel model;
        #endregion

        private bool _contentLoaded;

        #region Public Methods

        public P_1M_2_Init()
        {
        }

        /// <summary>
        /// Gets called when the main canvas is loaded, creates the form instance 
        /// and loads it.
        /// </summary>
        /// <param name="sender">The object originated the event.</param>
        /// <param name="e">Details for the event.</param>
        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.TabItem root = WinSkattMain.Instance.GetRootTabItem();
            System.Windows.Controls.TabItem subTabItem = WinSkattMain.Instance.GetSubTabItem();
            if (root != null && long.Parse(subTabItem.Tag.ToString()) == 103005L)
            {
                long worksheetNo = ApplicationInfo.FormInfo.GetWorksheetNo(root.Name);
                long formNo = ((long)worksheetNo) * 1000 + 5;
                long multNo = root.Tag != null ? (long)root.Tag : 0;
                long lastFocusedElement = EventManager.Instance.GetLastFocusedElement(worksheetNo, multNo, formNo);

                form = GeneralFunctions.OnLoadedCreateInstance(formNo, multNo, form, sender) as Forms.P_1M_2;
                if (form != null)
                    form = GeneralFunctions.OnLoaded(formNo, multNo, lastFocusedElement, form, sender, e) as Forms.P_1M_2;
            }
        }

        /// <summary>
        /// Gets called when the main canvas is unloaded, unloads the form.
        /// </summary>
        /// <param name="sender">The object originated the event.</param>
        /// <param name="e">Details for the event.</param>
        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            // While the settings dialog is open, the form is kept rather than released, so it is
            // still there when the dialog closes.
            if (WinSkatt.Guides.VerktygInstallningar.GuideInstallningar.isDialogOpen) { return; }
            form = GeneralFunctions.OnUnloaded(form) as Forms.P_1M_2;            
        }

        /// <summary>
        /// Gets the current instance of the form.
        /// </summary>
        public Forms.P_1M_2 ActiveForm
        {
            get { return form; }
            set { P_1M_2_Init.form = value; }
        }

        /// <summary>
        /// Gets the current instance of the model, and sets a new instance.
        /// </summary>
        public CoreFormModel.FormModel Model
        {
            get { return model; }
            set { P_1M_2_Init.model = value; }
        }
        #endregion

        #region IComponentConnector-solution
        [System.Diagnostics.DebuggerNonUserCode()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/VallaVan;component/1.%20forms%20xaml/huvudblanketter/p_1m_2.xaml",
                System.UriKind.Relative);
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
                    ((System.Windows.Controls.Canvas)(target)).Loaded += new System.Windows.RoutedEventHandler
                        (this.CanvasLoaded);
                    ((System.Windows.Controls.Canvas)(target)).Unloaded += new System.Windows.RoutedEventHandler
                        (this.CanvasUnloaded);
                    return;
            }
        }
        #endregion
    }
}
