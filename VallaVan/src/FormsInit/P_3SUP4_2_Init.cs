namespace FormsInit
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;
    using CoreFormModel;
    using CoreInfo;
    using Forms;
    using WinSkatt.Guides.VerktygInstallningar;
    using WinSkattMainClass;
    using WorksheetInit;

    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    public class P_3SUP4_2_Init : ResourceDictionary, IComponentConnector, IStyleConnector
    {
        private static FormModel model;
        private static P_3SUP4_2 form = null;
        private bool _contentLoaded;

        public P_3SUP4_2_Init()
        {
        }

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            TabItem rootTabItem = WinSkattMain.Instance.GetRootTabItem();
            TabItem subTabItem = WinSkattMain.Instance.GetSubTabItem();
            if ((rootTabItem != null) && (long.Parse(subTabItem.Tag.ToString()) == 0x347ddL))
            {
                long worksheetNo = ApplicationInfo.FormInfo.GetWorksheetNo(rootTabItem.Name);
                long formNo = (worksheetNo * 0x3e8L) + 5L;
                long instanceNo = (rootTabItem.Tag != null) ? ((long) rootTabItem.Tag) : 0L;
                long lastFocusedElement = CoreEventManager.EventManager.Instance.GetLastFocusedElement(worksheetNo, instanceNo, formNo);
                this.ActiveForm = GeneralFunctions.OnLoadedCreateInstance(formNo, instanceNo, this.ActiveForm, sender) as P_3SUP4_2;
                if (this.ActiveForm != null)
                {
                    this.ActiveForm = GeneralFunctions.OnLoaded(formNo, instanceNo, lastFocusedElement, this.ActiveForm, sender, e) as P_3SUP4_2;
                }
            }
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            if (GuideInstallningar.isDialogOpen)
            {
                return;
            }
            this.ActiveForm = GeneralFunctions.OnUnloaded(this.ActiveForm) as P_3SUP4_2;
        }

        [GeneratedCode("PresentationBuildTasks", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Never), DebuggerNonUserCode, CompilerGenerated]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            this._contentLoaded = true;
        }

        [EditorBrowsable(EditorBrowsableState.Never), CompilerGenerated, DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        void IStyleConnector.Connect(int connectionId, object target)
        {
            if (connectionId == 1)
            {
                ((Canvas) target).Loaded += new RoutedEventHandler(this.CanvasLoaded);
                ((Canvas) target).Unloaded += new RoutedEventHandler(this.CanvasUnloaded);
            }
        }

        public P_3SUP4_2 ActiveForm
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

        public FormModel Model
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

        [GeneratedCode("PresentationBuildTasks", "4.0.0.0"), DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (!this._contentLoaded)
            {
                this._contentLoaded = true;
                Uri resourceLocator = new Uri("/VallaVan;component/1.%20forms%20xaml/huvudblanketter/p_3sup4_2.xaml", UriKind.Relative);
                Application.LoadComponent(this, resourceLocator);
            }
        }
    }
}
