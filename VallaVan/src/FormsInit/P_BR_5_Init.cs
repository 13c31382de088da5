namespace FormsInit
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Windows;
	using System.Windows.Ink;
	using System.Windows.Controls;
	using System.CodeDom.Compiler;
	using Forms;
	using WorksheetInit;
	using CoreEventManager;
	using EventManager = CoreEventManager.EventManager;
	using CoreInfo;
	using WinSkattMainClass;
	
	[GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
	public class P_BR_5_Init : System.Windows.ResourceDictionary, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
	{
		
		private static Forms.P_BR_5 form = null;
		
		private static CoreFormModel.FormModel model;

		private bool _contentLoaded;
		
		public P_BR_5_Init()
		{
		}
		
		public void CanvasLoaded(object sender, System.Windows.RoutedEventArgs e)
		{
			System.Windows.Controls.TabItem subTabItem = null;
			System.Windows.Controls.TabItem mainTabItem = null;
			
			mainTabItem = WinSkattMain.Instance.GetRootTabItem();
			subTabItem = WinSkattMain.Instance.GetSubTabItem();
			
			if (mainTabItem != null && Int64.Parse(subTabItem.Tag.ToString()) == 586020)
			{
                long worksheetNo = ApplicationInfo.FormInfo.GetWorksheetNo(mainTabItem.Name);
                long formNo = worksheetNo * 1000 + 20;
                long multNo = mainTabItem.Tag != null ? (long)mainTabItem.Tag : 0;
                long lastFocusedElement = EventManager.Instance.GetLastFocusedElement(worksheetNo, multNo, formNo);

				form = GeneralFunctions.OnLoadedCreateInstance(formNo, multNo, form, sender) as Forms.P_BR_5;
				
				if(form != null)
				{
					form = GeneralFunctions.OnLoaded(formNo, multNo, lastFocusedElement, form, sender, e) as Forms.P_BR_5;
				}
			}
		}
		
		public void CanvasUnloaded(object sender, System.Windows.RoutedEventArgs e)
		{
			if(WinSkatt.Guides.VerktygInstallningar.GuideInstallningar.isDialogOpen)
				return;
		
			form = GeneralFunctions.OnUnloaded(form) as Forms.P_BR_5;
		}
		
		public Forms.P_BR_5 ActiveForm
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
				return model;
			}

			set
			{
				model = value;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
		public void InitializeComponent()
		{
			if (_contentLoaded)
			{
				return;
			}
			_contentLoaded = true;
			System.Uri resourceLocater = new System.Uri("/VallaVan;component/1.%20forms%20xaml/ber%c3%a4kningsbilagor/p_br_5.xaml", System.UriKind.Relative);
			System.Windows.Application.LoadComponent(this, resourceLocater);
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
		void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
		{
			this._contentLoaded = true;
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
		void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target)
		{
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
