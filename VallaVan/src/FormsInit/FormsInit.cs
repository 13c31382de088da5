/*
 * Wires the loaded and unloaded events of each form's canvas to the shared lifecycle helpers in
 * WorksheetInit.GeneralFunctions, one partial ResourceDictionary class per form type. On load, a
 * class acts only when a root tab is selected and the selected sub tab's Tag equals that class's
 * own number. It then works out the worksheet, form and mult numbers and passes them to
 * OnLoadedCreateInstance and then OnLoaded. On unload, it hands the form to OnUnloaded unless
 * GuideInstallningar.isDialogOpen is true. The form and the model are static fields, so every
 * instance of one class shares them, and the ActiveForm and Model properties read and write those
 * fields.
 */
using System.Windows;
using System.Windows.Controls;
using CoreMain;
using CoreInfo;
using WinSkattMainClass;
using WinSkatt.Guides.VerktygInstallningar;

namespace FormsInit
{
	public partial class P_R4P4_1_Init : ResourceDictionary
	{
		/// <summary>
		/// The form is static, so all P_R4P4_1_Init objects share one instance. It is null until
		/// CanvasLoaded gets back a P_R4P4_1, and after that it holds whatever OnUnloaded last
		/// returned.
		/// </summary>
		static Forms.P_R4P4_1 form = null;
		
		
		/// <summary>
		/// The constructor sets nothing, so creating another dictionary of this type does not reset
		/// the shared static form or model.
		/// </summary>
		public P_R4P4_1_Init()
		{
		}
		
		public void CanvasLoaded(object sender, RoutedEventArgs e)
		{
			TabItem selectedRootTabItem = WinSkattMain.Instance.GetRootTabItem();
			TabItem selectedSubTabItem = WinSkattMain.Instance.GetSubTabItem();
			// The sub tab Tag is turned into text and parsed, so it must be integer text or a
			// boxed long, or long.Parse throws. Only the root tab is checked for null. Any other
			// number leaves form untouched.
			if ((selectedRootTabItem != null) && (long.Parse(selectedSubTabItem.Tag.ToString()) == 219000))
			{
				long worksheetNumber = CoreInfo.ApplicationInfo.FormInfo.GetWorksheetNo(selectedRootTabItem.Name);
				// The form number is the worksheet number times 1000 plus this form's offset 0. If
				// GetWorksheetNo returned 219, formNumber would be 219000, the same value as the
				// Tag tested above.
				long formNumber = worksheetNumber * 1000 + 0;
				// A set root tab Tag must be a boxed long, since unboxing any other type throws. A
				// missing Tag gives mult number 0.
				long multNo = selectedRootTabItem.Tag != null ? (long)selectedRootTabItem.Tag : 0;
				// This is looked up by worksheet, mult and form number before the instance is
				// created, and is then handed to OnLoaded.
				long lastFocusedElement = CoreEventManager.EventManager.Instance.GetLastFocusedElement(worksheetNumber, multNo, formNumber);

				// The current form, possibly null, is passed in and replaced by the result. The as
				// cast turns a result of any other type into null.
				form = WorksheetInit.GeneralFunctions.OnLoadedCreateInstance(formNumber, multNo, form, sender) as Forms.P_R4P4_1;				
				// OnLoaded runs only when creation returned a P_R4P4_1. A null or mismatched
				// result skips it and leaves form null.
				if (form != null)
				{
					form = WorksheetInit.GeneralFunctions.OnLoaded(formNumber, multNo, lastFocusedElement, form, sender, e) as Forms.P_R4P4_1;
				}
			}
		}
		public void CanvasUnloaded(object sender, RoutedEventArgs e)
		{
			// While this flag is true, the unload is ignored and form keeps its instance, so the
			// next load passes that same object back to OnLoadedCreateInstance.
			if (GuideInstallningar.isDialogOpen == true)
			{
				return;
			}															
			// The form is replaced by OnUnloaded's result, and the as cast clears it when that
			// result is null or of another type.
			form = WorksheetInit.GeneralFunctions.OnUnloaded(form) as Forms.P_R4P4_1;
		}
		/// <summary>
		/// Both accessors go straight to the static field, so a value set through any instance is
		/// what every other instance sees and what the next CanvasLoaded passes in.
		/// </summary>
		public Forms.P_R4P4_1 ActiveForm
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

	   /// <summary>
	   /// Like form, this is static, so all instances of this class share one model through the
	   /// Model property.
	   /// </summary>
	   static CoreFormModel.FormModel model;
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
    }
}

namespace FormsInit
{
	public partial class P_R4P4_2_Init : ResourceDictionary
	{
		/// <summary>
		/// This static belongs to P_R4P4_2_Init alone, separate from the P_R4P4_1_Init field, so
		/// each Init class tracks only its own form type.
		/// </summary>
		static Forms.P_R4P4_2 form = null;
		
		
		public P_R4P4_2_Init()
		{
		}
		
		public void CanvasLoaded(object sender, RoutedEventArgs e)
		{
			TabItem selectedRootTabItem = WinSkattMain.Instance.GetRootTabItem();
			TabItem selectedSubTabItem = WinSkattMain.Instance.GetSubTabItem();
			// The tested number 219005 differs from P_R4P4_1's 219000 by the offset 5 added to the
			// form number below.
			if ((selectedRootTabItem != null) && (long.Parse(selectedSubTabItem.Tag.ToString()) == 219005))
			{
				long worksheetNumber = CoreInfo.ApplicationInfo.FormInfo.GetWorksheetNo(selectedRootTabItem.Name);
				// With offset 5, a worksheet number of 219 gives 219 * 1000 + 5 = 219005.
				long formNumber = worksheetNumber * 1000 + 5;
				long multNo = selectedRootTabItem.Tag != null ? (long)selectedRootTabItem.Tag : 0;
				long lastFocusedElement = CoreEventManager.EventManager.Instance.GetLastFocusedElement(worksheetNumber, multNo, formNumber);

				form = WorksheetInit.GeneralFunctions.OnLoadedCreateInstance(formNumber, multNo, form, sender) as Forms.P_R4P4_2;				
				if (form != null)
				{
					// OnLoaded gets the same form and mult numbers as creation, together with the
					// focus value fetched above.
					form = WorksheetInit.GeneralFunctions.OnLoaded(formNumber, multNo, lastFocusedElement, form, sender, e) as Forms.P_R4P4_2;
				}
			}
		}
		public void CanvasUnloaded(object sender, RoutedEventArgs e)
		{
			// The same dialog guard as the other classes keeps the form alive while that dialog is
			// open.
			if (GuideInstallningar.isDialogOpen == true)
			{
				return;
			}															
			form = WorksheetInit.GeneralFunctions.OnUnloaded(form) as Forms.P_R4P4_2;
		}
		public Forms.P_R4P4_2 ActiveForm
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

	   static CoreFormModel.FormModel model;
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
    }
}

namespace FormsInit
{
	public partial class P_2110B_1_Init : ResourceDictionary
	{
		/// <summary>
		/// This is shared by all P_2110B_1_Init objects and set only by the load, unload and
		/// ActiveForm paths shown.
		/// </summary>
		static Forms.P_2110B_1 form = null;
		
		
		public P_2110B_1_Init()
		{
		}
		
		public void CanvasLoaded(object sender, RoutedEventArgs e)
		{
			TabItem selectedRootTabItem = WinSkattMain.Instance.GetRootTabItem();
			TabItem selectedSubTabItem = WinSkattMain.Instance.GetSubTabItem();
			// Only the sub tab tagged 208000 triggers this form. Other tags fall through without
			// creating or loading anything.
			if ((selectedRootTabItem != null) && (long.Parse(selectedSubTabItem.Tag.ToString()) == 208000))
			{
				long worksheetNumber = CoreInfo.ApplicationInfo.FormInfo.GetWorksheetNo(selectedRootTabItem.Name);
				// If GetWorksheetNo returned 208, offset 0 would give 208000, matching the tested
				// Tag.
				long formNumber = worksheetNumber * 1000 + 0;
				long multNo = selectedRootTabItem.Tag != null ? (long)selectedRootTabItem.Tag : 0;
				long lastFocusedElement = CoreEventManager.EventManager.Instance.GetLastFocusedElement(worksheetNumber, multNo, formNumber);

				// The as cast means only a P_2110B_1 survives, and any other result leaves form
				// null.
				form = WorksheetInit.GeneralFunctions.OnLoadedCreateInstance(formNumber, multNo, form, sender) as Forms.P_2110B_1;				
				if (form != null)
				{
					form = WorksheetInit.GeneralFunctions.OnLoaded(formNumber, multNo, lastFocusedElement, form, sender, e) as Forms.P_2110B_1;
				}
			}
		}
		public void CanvasUnloaded(object sender, RoutedEventArgs e)
		{
			if (GuideInstallningar.isDialogOpen == true)
			{
				return;
			}															
			// A null or foreign-typed result from OnUnloaded clears the shared field.
			form = WorksheetInit.GeneralFunctions.OnUnloaded(form) as Forms.P_2110B_1;
		}
		public Forms.P_2110B_1 ActiveForm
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

	   static CoreFormModel.FormModel model;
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
    }
}

namespace FormsInit
{
	public partial class P_2110B_2_Init : ResourceDictionary
	{
		/// <summary>
		/// This is the static instance for P_2110B_2, independent of the P_2110B_1 field.
		/// </summary>
		static Forms.P_2110B_2 form = null;
		
		
		public P_2110B_2_Init()
		{
		}
		
		public void CanvasLoaded(object sender, RoutedEventArgs e)
		{
			TabItem selectedRootTabItem = WinSkattMain.Instance.GetRootTabItem();
			TabItem selectedSubTabItem = WinSkattMain.Instance.GetSubTabItem();
			// The tag 208005 pairs with the offset 5 below. Worksheet 208 would give 208 * 1000 +
			// 5 = 208005.
			if ((selectedRootTabItem != null) && (long.Parse(selectedSubTabItem.Tag.ToString()) == 208005))
			{
				long worksheetNumber = CoreInfo.ApplicationInfo.FormInfo.GetWorksheetNo(selectedRootTabItem.Name);
				long formNumber = worksheetNumber * 1000 + 5;
				long multNo = selectedRootTabItem.Tag != null ? (long)selectedRootTabItem.Tag : 0;
				long lastFocusedElement = CoreEventManager.EventManager.Instance.GetLastFocusedElement(worksheetNumber, multNo, formNumber);

				form = WorksheetInit.GeneralFunctions.OnLoadedCreateInstance(formNumber, multNo, form, sender) as Forms.P_2110B_2;				
				if (form != null)
				{
					// This call is reached only when the instance step produced a P_2110B_2.
					form = WorksheetInit.GeneralFunctions.OnLoaded(formNumber, multNo, lastFocusedElement, form, sender, e) as Forms.P_2110B_2;
				}
			}
		}
		public void CanvasUnloaded(object sender, RoutedEventArgs e)
		{
			if (GuideInstallningar.isDialogOpen == true)
			{
				return;
			}															
			// This is skipped while the dialog flag is set, as in the other classes.
			form = WorksheetInit.GeneralFunctions.OnUnloaded(form) as Forms.P_2110B_2;
		}
		public Forms.P_2110B_2 ActiveForm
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

	   static CoreFormModel.FormModel model;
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
    }
}

namespace FormsInit
{
	public partial class P_2197_1_Init : ResourceDictionary
	{
		/// <summary>
		/// This is shared by all P_2197_1_Init objects. It is null before the first successful
		/// load.
		/// </summary>
		static Forms.P_2197_1 form = null;
		
		
		public P_2197_1_Init()
		{
		}
		
		public void CanvasLoaded(object sender, RoutedEventArgs e)
		{
			TabItem selectedRootTabItem = WinSkattMain.Instance.GetRootTabItem();
			TabItem selectedSubTabItem = WinSkattMain.Instance.GetSubTabItem();
			// This form answers only to the sub tab tagged 181000.
			if ((selectedRootTabItem != null) && (long.Parse(selectedSubTabItem.Tag.ToString()) == 181000))
			{
				long worksheetNumber = CoreInfo.ApplicationInfo.FormInfo.GetWorksheetNo(selectedRootTabItem.Name);
				// If GetWorksheetNo returned 181, offset 0 would give 181000.
				long formNumber = worksheetNumber * 1000 + 0;
				long multNo = selectedRootTabItem.Tag != null ? (long)selectedRootTabItem.Tag : 0;
				long lastFocusedElement = CoreEventManager.EventManager.Instance.GetLastFocusedElement(worksheetNumber, multNo, formNumber);

				// Passing the existing form lets OnLoadedCreateInstance work with the previous
				// instance, whose result replaces it here.
				form = WorksheetInit.GeneralFunctions.OnLoadedCreateInstance(formNumber, multNo, form, sender) as Forms.P_2197_1;				
				if (form != null)
				{
					form = WorksheetInit.GeneralFunctions.OnLoaded(formNumber, multNo, lastFocusedElement, form, sender, e) as Forms.P_2197_1;
				}
			}
		}
		public void CanvasUnloaded(object sender, RoutedEventArgs e)
		{
			if (GuideInstallningar.isDialogOpen == true)
			{
				return;
			}															
			// The unload result replaces the shared form, so a null return clears it for the next
			// load.
			form = WorksheetInit.GeneralFunctions.OnUnloaded(form) as Forms.P_2197_1;
		}
		public Forms.P_2197_1 ActiveForm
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

	   static CoreFormModel.FormModel model;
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
    }
}

namespace FormsInit
{
	public partial class P_2197_2_Init : ResourceDictionary
	{
		/// <summary>
		/// This is the static instance for P_2197_2 only.
		/// </summary>
		static Forms.P_2197_2 form = null;
		
		
		public P_2197_2_Init()
		{
		}
		
		public void CanvasLoaded(object sender, RoutedEventArgs e)
		{
			TabItem selectedRootTabItem = WinSkattMain.Instance.GetRootTabItem();
			TabItem selectedSubTabItem = WinSkattMain.Instance.GetSubTabItem();
			// This form answers only to the sub tab tagged 181005, the offset-5 partner of 181000.
			if ((selectedRootTabItem != null) && (long.Parse(selectedSubTabItem.Tag.ToString()) == 181005))
			{
				long worksheetNumber = CoreInfo.ApplicationInfo.FormInfo.GetWorksheetNo(selectedRootTabItem.Name);
				// Worksheet 181 would give 181 * 1000 + 5 = 181005.
				long formNumber = worksheetNumber * 1000 + 5;
				long multNo = selectedRootTabItem.Tag != null ? (long)selectedRootTabItem.Tag : 0;
				long lastFocusedElement = CoreEventManager.EventManager.Instance.GetLastFocusedElement(worksheetNumber, multNo, formNumber);

				form = WorksheetInit.GeneralFunctions.OnLoadedCreateInstance(formNumber, multNo, form, sender) as Forms.P_2197_2;				
				if (form != null)
				{
					// OnLoaded runs only after a P_2197_2 was obtained.
					form = WorksheetInit.GeneralFunctions.OnLoaded(formNumber, multNo, lastFocusedElement, form, sender, e) as Forms.P_2197_2;
				}
			}
		}
		public void CanvasUnloaded(object sender, RoutedEventArgs e)
		{
			if (GuideInstallningar.isDialogOpen == true)
			{
				return;
			}															
			form = WorksheetInit.GeneralFunctions.OnUnloaded(form) as Forms.P_2197_2;
		}
		public Forms.P_2197_2 ActiveForm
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

	   static CoreFormModel.FormModel model;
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
    }
}

namespace FormsInit
{
	public partial class P_2198_1_Init : ResourceDictionary
	{
		/// <summary>
		/// This is shared by all P_2198_1_Init objects.
		/// </summary>
		static Forms.P_2198_1 form = null;
		
		
		public P_2198_1_Init()
		{
		}
		
		public void CanvasLoaded(object sender, RoutedEventArgs e)
		{
			TabItem selectedRootTabItem = WinSkattMain.Instance.GetRootTabItem();
			TabItem selectedSubTabItem = WinSkattMain.Instance.GetSubTabItem();
			// This form answers only to the sub tab tagged 228000.
			if ((selectedRootTabItem != null) && (long.Parse(selectedSubTabItem.Tag.ToString()) == 228000))
			{
				long worksheetNumber = CoreInfo.ApplicationInfo.FormInfo.GetWorksheetNo(selectedRootTabItem.Name);
				// If GetWorksheetNo returned 228, offset 0 would give 228000.
				long formNumber = worksheetNumber * 1000 + 0;
				long multNo = selectedRootTabItem.Tag != null ? (long)selectedRootTabItem.Tag : 0;
				long lastFocusedElement = CoreEventManager.EventManager.Instance.GetLastFocusedElement(worksheetNumber, multNo, formNumber);

				form = WorksheetInit.GeneralFunctions.OnLoadedCreateInstance(formNumber, multNo, form, sender) as Forms.P_2198_1;				
				if (form != null)
				{
					// The result goes through the as cast again, so OnLoaded returning another
					// type clears form.
					form = WorksheetInit.GeneralFunctions.OnLoaded(formNumber, multNo, lastFocusedElement, form, sender, e) as Forms.P_2198_1;
				}
			}
		}
		public void CanvasUnloaded(object sender, RoutedEventArgs e)
		{
			if (GuideInstallningar.isDialogOpen == true)
			{
				return;
			}															
			form = WorksheetInit.GeneralFunctions.OnUnloaded(form) as Forms.P_2198_1;
		}
		public Forms.P_2198_1 ActiveForm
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

	   static CoreFormModel.FormModel model;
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
    }
}

namespace FormsInit
{
	public partial class P_2198_2_Init : ResourceDictionary
	{
		/// <summary>
		/// This is the static instance for P_2198_2 only.
		/// </summary>
		static Forms.P_2198_2 form = null;
		
		
		public P_2198_2_Init()
		{
		}
		
		public void CanvasLoaded(object sender, RoutedEventArgs e)
		{
			TabItem selectedRootTabItem = WinSkattMain.Instance.GetRootTabItem();
			TabItem selectedSubTabItem = WinSkattMain.Instance.GetSubTabItem();
			// This form answers only to the sub tab tagged 228005, the offset-5 partner of 228000.
			if ((selectedRootTabItem != null) && (long.Parse(selectedSubTabItem.Tag.ToString()) == 228005))
			{
				long worksheetNumber = CoreInfo.ApplicationInfo.FormInfo.GetWorksheetNo(selectedRootTabItem.Name);
				// Worksheet 228 would give 228 * 1000 + 5 = 228005.
				long formNumber = worksheetNumber * 1000 + 5;
				long multNo = selectedRootTabItem.Tag != null ? (long)selectedRootTabItem.Tag : 0;
				long lastFocusedElement = CoreEventManager.EventManager.Instance.GetLastFocusedElement(worksheetNumber, multNo, formNumber);

				form = WorksheetInit.GeneralFunctions.OnLoadedCreateInstance(formNumber, multNo, form, sender) as Forms.P_2198_2;				
				if (form != null)
				{
					form = WorksheetInit.GeneralFunctions.OnLoaded(formNumber, multNo, lastFocusedElement, form, sender, e) as Forms.P_2198_2;
				}
			}
		}
		public void CanvasUnloaded(object sender, RoutedEventArgs e)
		{
			if (GuideInstallningar.isDialogOpen == true)
			{
				return;
			}															
			// The dialog guard above keeps this call from running while
			// GuideInstallningar.isDialogOpen is true.
			form = WorksheetInit.GeneralFunctions.OnUnloaded(form) as Forms.P_2198_2;
		}
		public Forms.P_2198_2 ActiveForm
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

	   static CoreFormModel.FormModel model;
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
    }
}

namespace FormsInit
{
	public partial class P_2199_1_Init : ResourceDictionary
	{
		/// <summary>
		/// This is shared by all P_2199_1_Init objects.
		/// </summary>
		static Forms.P_2199_1 form = null;
		
		
		public P_2199_1_Init()
		{
		}
		
		public void CanvasLoaded(object sender, RoutedEventArgs e)
		{
			TabItem selectedRootTabItem = WinSkattMain.Instance.GetRootTabItem();
			TabItem selectedSubTabItem = WinSkattMain.Instance.GetSubTabItem();
			// This form answers only to the sub tab tagged 110000.
			if ((selectedRootTabItem != null) && (long.Parse(selectedSubTabItem.Tag.ToString()) == 110000))
			{
				long worksheetNumber = CoreInfo.ApplicationInfo.FormInfo.GetWorksheetNo(selectedRootTabItem.Name);
				// If GetWorksheetNo returned 110, offset 0 would give 110000, matching the tested
				// Tag.
				long formNumber = worksheetNumber * 1000 + 0;
				long multNo = selectedRootTabItem.Tag != null ? (long)selectedRootTabItem.Tag : 0;
				long lastFocusedElement = CoreEventManager.EventManager.Instance.GetLastFocusedElement(worksheetNumber, multNo, formNumber);

				// The form is null on the first load, and afterwards it is the instance kept from
				// earlier loads and unloads.
				form = WorksheetInit.GeneralFunctions.OnLoadedCreateInstance(formNumber, multNo, form, sender) as Forms.P_2199_1;				
				if (form != null)
				{
					form = WorksheetInit.GeneralFunctions.OnLoaded(formNumber, multNo, lastFocusedElement, form, sender, e) as Forms.P_2199_1;
				}
			}
		}
		public void CanvasUnloaded(object sender, RoutedEventArgs e)
		{
			if (GuideInstallningar.isDialogOpen == true)
			{
				return;
			}															
			// As in the other classes, OnUnloaded's result is stored only if it is a P_2199_1, and
			// otherwise form is cleared.
			form = WorksheetInit.GeneralFunctions.OnUnloaded(form) as Forms.P_2199_1;
		}
		/// <summary>
		/// This property reads and writes the static field, so any instance sees the same form.
		/// </summary>
		public Forms.P_2199_1 ActiveForm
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

	   /// <summary>
	   /// This static model is shared by every P_2199_1_Init instance through the Model property.
	   /// </summary>
	   static CoreFormModel.FormModel model;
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
    }
}
