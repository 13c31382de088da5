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
	public class P_BAA_2_Init : ResourceDictionary, IComponentConnector, IStyleConnector
	{
		private bool _contentLoaded;

		public Forms.P_BAA_2 ActiveForm
		{
			get
			{
				return P_BAA_2_Init.form;
			}
			set
			{
				P_BAA_2_Init.form = value;
			}
		}

		public CoreFormModel.FormModel Model
		{
			get
			{
				return P_BAA_2_Init.model;
			}
			set
			{
				P_BAA_2_Init.model = value;
			}
		}

		public P_BAA_2_Init()
		{
		}

		public void CanvasLoaded(object sender, RoutedEventArgs e)
		{
			TabItem rootTabItem = WinSkattMain.Instance.GetRootTabItem();
			TabItem subTabItem = WinSkattMain.Instance.GetSubTabItem();
			if (rootTabItem != null && long.Parse(subTabItem.Tag.ToString()) == 545005)
			{
				long worksheetNo = ApplicationInfo.FormInfo.GetWorksheetNo(rootTabItem.Name);
				long formNo = worksheetNo * 1000 + 5;
				long multNo = rootTabItem.Tag != null ? (long)rootTabItem.Tag : 0;
				long lastFocusedElement = EventManager.Instance.GetLastFocusedElement(worksheetNo, multNo, formNo);
				P_BAA_2_Init.form = (GeneralFunctions.OnLoadedCreateInstance(formNo, multNo, P_BAA_2_Init.form, sender) as Forms.P_BAA_2);
				if (P_BAA_2_Init.form != null)
				{
					P_BAA_2_Init.form = (GeneralFunctions.OnLoaded(formNo, multNo, lastFocusedElement, P_BAA_2_Init.form, sender, e) as Forms.P_BAA_2);
				}
			}
		}

		public void CanvasUnloaded(object sender, RoutedEventArgs e)
		{
			if (GuideInstallningar.isDialogOpen)
			{
				return;
			}
			P_BAA_2_Init.form = (GeneralFunctions.OnUnloaded(P_BAA_2_Init.form) as Forms.P_BAA_2);
		}

		[DebuggerNonUserCode]
		public void InitializeComponent()
		{
			if (this._contentLoaded)
			{
				return;
			}
			this._contentLoaded = true;
			Application.LoadComponent(this, new Uri("/VallaVan;component/1.%20forms%20xaml/ber%c3%a4kningsbilagor/p_baa_2.xaml", UriKind.Relative));
		}

		[DebuggerNonUserCode]
		[EditorBrowsable(EditorBrowsableState.Never)]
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

		private static Forms.P_BAA_2 form;

		private static CoreFormModel.FormModel model;
	}
}
