using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using CoreEventManager;
using EventManager = CoreEventManager.EventManager;
using CoreInfo;
using WorksheetInit;
using WinSkatt.Guides.VerktygInstallningar;
using WinSkattMainClass;

namespace FormsInit
{
	[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
	public class P_BAAB_1_Init : ResourceDictionary, IComponentConnector, IStyleConnector
	{
		private bool _contentLoaded;

		public Forms.P_BAAB_1 ActiveForm
		{
			get
			{
				return P_BAAB_1_Init.form;
			}
			set
			{
				P_BAAB_1_Init.form = value;
			}
		}

		public CoreFormModel.FormModel Model
		{
			get
			{
				return P_BAAB_1_Init.model;
			}
			set
			{
				P_BAAB_1_Init.model = value;
			}
		}

		public P_BAAB_1_Init()
		{
		}

		public void CanvasLoaded(object sender, RoutedEventArgs e)
		{
			TabItem rootTabItem = WinSkattMain.Instance.GetRootTabItem();
			TabItem subTabItem = WinSkattMain.Instance.GetSubTabItem();
			if (rootTabItem != null && long.Parse(subTabItem.Tag.ToString()) == 547000)
			{
				long worksheetNo = ApplicationInfo.FormInfo.GetWorksheetNo(rootTabItem.Name);
				long formNo = worksheetNo * 1000;
				long multNo = rootTabItem.Tag != null ? (long)rootTabItem.Tag : 0;
				long lastFocusedElement = EventManager.Instance.GetLastFocusedElement(worksheetNo, multNo, formNo);
				P_BAAB_1_Init.form = (GeneralFunctions.OnLoadedCreateInstance(formNo, multNo, P_BAAB_1_Init.form, sender) as Forms.P_BAAB_1);
				if (P_BAAB_1_Init.form != null)
				{
					P_BAAB_1_Init.form = (GeneralFunctions.OnLoaded(formNo, multNo, lastFocusedElement, P_BAAB_1_Init.form, sender, e) as Forms.P_BAAB_1);
				}
			}
		}

		public void CanvasUnloaded(object sender, RoutedEventArgs e)
		{
			if (GuideInstallningar.isDialogOpen)
			{
				return;
			}
			P_BAAB_1_Init.form = (GeneralFunctions.OnUnloaded(P_BAAB_1_Init.form) as Forms.P_BAAB_1);
		}

		[DebuggerNonUserCode]
		public void InitializeComponent()
		{
			if (this._contentLoaded)
			{
				return;
			}
			this._contentLoaded = true;
			Application.LoadComponent(this, new Uri("/VallaVan;component/1.%20forms%20xaml/ber%c3%a4kningsbilagor/p_baab_1.xaml", UriKind.Relative));
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerNonUserCode]
		void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
		{
			this._contentLoaded = true;
		}

		[DebuggerNonUserCode]
		[EditorBrowsable(EditorBrowsableState.Never)]
		void IStyleConnector.Connect(int connectionId, object target)
		{
			int num = connectionId;
			if (num != 1)
			{
				return;
			}
			((Canvas)target).Loaded += new RoutedEventHandler(this.CanvasLoaded);
			((Canvas)target).Unloaded += new RoutedEventHandler(this.CanvasUnloaded);
		}

		private static Forms.P_BAAB_1 form;

		private static CoreFormModel.FormModel model;
	}
}
