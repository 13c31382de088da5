using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Resources;

namespace FormsInit {
	#region Designer generated code
	/// <summary>
	/// This class represents the root resource dictionary that is responsible for initializing the form instance and control events
	/// </summary>
	[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
	public class P_R2P4_1_Init : ResourceDictionary, IComponentConnector, IStyleConnector {
		private static CoreFormModel.FormModel model;
        private bool _contentLoaded;

		/// <summary>
		/// InitializeComponent
		/// </summary>
		[DebuggerNonUserCode()]
		public void InitializeComponent() {
			if (_contentLoaded) {
				return;
			}
			_contentLoaded = true;
			System.Uri resourceLocater = new System.Uri("/VallaVan;component/1.%20forms%20xaml/huvudblanketter/p_r2p4_1.xaml", System.UriKind.Relative);
			System.Windows.Application.LoadComponent(this, resourceLocater);
		}

        private static Forms.P_R2P4_1 form = null;

        #region -- Init event section --

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            TabItem rootItem = WinSkattMainClass.WinSkattMain.Instance.GetRootTabItem();
            TabItem subTabItem = WinSkattMainClass.WinSkattMain.Instance.GetSubTabItem();
            if (rootItem != null && long.Parse(subTabItem.Tag.ToString()) == 183000)
            {
                long wsNo = CoreInfo.ApplicationInfo.FormInfo.GetWorksheetNo(rootItem.Name);
                long formNo = (wsNo * 1000);
                long multNo = (rootItem.Tag != null) ? (long)rootItem.Tag : 0;
                long lastFocusedControlNo = CoreEventManager.EventManager.Instance.GetLastFocusedElement(wsNo, multNo, formNo);

                form = WorksheetInit.GeneralFunctions.OnLoadedCreateInstance(formNo, multNo, form, sender) as Forms.P_R2P4_1;
                if (form != null)
                {
                    form = WorksheetInit.GeneralFunctions.OnLoaded(formNo, multNo, lastFocusedControlNo, form, sender, e) as Forms.P_R2P4_1;
			    }
            }
        }

		public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            // Spara inte värden i formen om Guidefönstret trycks upp
            if (WinSkatt.Guides.VerktygInstallningar.GuideInstallningar.isDialogOpen) return;

            form = WorksheetInit.GeneralFunctions.OnUnloaded(form) as Forms.P_R2P4_1;
        }
        #endregion -- Init event section --

        #region -- Properties section --

        public Forms.P_R2P4_1 ActiveForm
        {
            get { return form; }
            set { form = value; }
        }

        public CoreFormModel.FormModel Model
        {
            get { return model; }
            set { model = value; }
        }

        #endregion -- Properties section --

        #region -- Component Connectors --

        [DebuggerNonUserCode()]
        [EditorBrowsable(EditorBrowsableState.Never)]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            _contentLoaded = true;
        }

        [DebuggerNonUserCode()]
        [EditorBrowsable(EditorBrowsableState.Never)]
        void IStyleConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    ((Canvas) target).Loaded += new RoutedEventHandler(this.CanvasLoaded);
                    ((Canvas) target).Unloaded += new RoutedEventHandler(this.CanvasUnloaded);
                    break;
            }
        }

        #endregion -- Component Connectors --
	}
	#endregion
}
