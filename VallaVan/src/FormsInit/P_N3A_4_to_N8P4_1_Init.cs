/*
 * Nine near-identical partial classes tie a form canvas's Loaded and Unloaded events to one
 * shared, per-class form instance. On load, a handler reads the current root and sub tabs. It only
 * proceeds when the sub tab's numeric tag equals that class's own constant. It then derives the
 * worksheet, form and mult numbers, looks up the last focused element, and hands all of them to
 * GeneralFunctions to create or reuse the form. On unload, the stored form is passed to
 * GeneralFunctions.OnUnloaded and replaced with its result, unless the settings guide dialog is
 * open.
 */
namespace FormsInit
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using Forms;
	using CoreInfo;
	using CoreFormModel;
	using EventManager = CoreEventManager.EventManager;
	using WinSkattMainClass;
	using WorksheetInit;

	#region Formulärmodell C
	public partial class P_N3A_4_Init : ResourceDictionary
	{
		#region Init

		/// <summary>
		/// Static, so every P_N3A_4_Init instance shares one form; it persists between loads and is
		/// fed back into the create call so an existing instance can be reused.
		/// </summary>
		static P_N3A_4 form = null;
		/// <summary>
		/// Static like form; nothing here assigns it except the Model setter.
		/// </summary>
		static FormModel model;

		public P_N3A_4_Init()
		{
		}

		// när formuläret visas
		public void CanvasLoaded(object sender, RoutedEventArgs e)
		{
			TabItem tabItemRoot = WinSkattMain.Instance.GetRootTabItem();
			TabItem tabItemSub = WinSkattMain.Instance.GetSubTabItem();

			// The && short-circuits, so a null root tab skips reading the sub tab. With a root tab
			// present, a null sub tab or tag throws, and Int64.Parse throws if the tag text is not
			// an integer.
			if (tabItemRoot != null && Int64.Parse(tabItemSub.Tag.ToString()) == 196015)
			{
				long worksheetNo = ApplicationInfo.FormInfo.GetWorksheetNo(tabItemRoot.Name);
				// The +15 offset is unique to this class. If GetWorksheetNo returns 196, formNo is
				// 196 * 1000 + 15 = 196015, the same value the sub-tab tag was compared against.
				long formNo = worksheetNo * 1000 + 15;
				// A root tab with no tag counts as mult number 0. A non-null tag must be a boxed
				// long, because unboxing an int or a string this way throws.
				long multNo = tabItemRoot.Tag == null ? 0 : (long) tabItemRoot.Tag;

				// The last focused element is looked up with the same worksheet, mult and form
				// numbers used below.
				long lastFocusedElement = EventManager.Instance.GetLastFocusedElement(worksheetNo, multNo, formNo);

				// The `as` cast yields null if the returned object is not a P_N3A_4, and that null
				// is stored in the shared field.
				form = (GeneralFunctions.OnLoadedCreateInstance(formNo, multNo, form, sender) as P_N3A_4);
				// Runs only when a form exists, passing the same numbers plus the event args; its
				// result replaces the stored form again.
				if (form != null) form = (GeneralFunctions.OnLoaded(formNo, multNo, lastFocusedElement, form, sender, e) as P_N3A_4);
			}
		}

		// när formuläret stängs ner
		public void CanvasUnloaded(object sender, RoutedEventArgs e)
		{
			// While the guide dialog is open the handler exits early, so the stored form is kept
			// rather than passed to OnUnloaded.
			if (WinSkatt.Guides.VerktygInstallningar.GuideInstallningar.isDialogOpen == true) return;

			// Whatever OnUnloaded returns becomes the new shared form, so a null result clears it
			// for the next load.
			form = (GeneralFunctions.OnUnloaded(form) as P_N3A_4);
		}

		/// <summary>
		/// Reads and writes the static field, so setting it on one instance changes the form seen
		/// by every instance and by the next CanvasLoaded.
		/// </summary>
		public P_N3A_4 ActiveForm
		{
			set { form = value; }
			get { return form; }
		}

		/// <summary>
		/// Also backed by a static field, so a model set through any instance is shared by all of
		/// them.
		/// </summary>
		public FormModel Model
		{
			set { model = value; }
			get { return model; }
		}

		#endregion
	}

	public partial class P_N3B_1_Init : ResourceDictionary
	{
		#region Init

		/// <summary>
		/// Static field shared by all P_N3B_1_Init instances and carried across loads.
		/// </summary>
		static P_N3B_1 form = null;
		static FormModel model;

		public P_N3B_1_Init()
		{
		}

		// när formuläret visas
		public void CanvasLoaded(object sender, RoutedEventArgs e)
		{
			TabItem tabItemRoot = WinSkattMain.Instance.GetRootTabItem();
			TabItem tabItemSub = WinSkattMain.Instance.GetSubTabItem();

			// Same gate as the other classes, keyed on 197000. A different sub tab makes the
			// handler do nothing.
			if (tabItemRoot != null && Int64.Parse(tabItemSub.Tag.ToString()) == 197000)
			{
				long worksheetNo = ApplicationInfo.FormInfo.GetWorksheetNo(tabItemRoot.Name);
				// No offset here. If GetWorksheetNo returns 197, formNo is 197000.
				long formNo = worksheetNo * 1000;
				// The direct unboxing requires a long-typed Tag, the same as in the first class.
				long multNo = tabItemRoot.Tag == null ? 0 : (long) tabItemRoot.Tag;

				long lastFocusedElement = EventManager.Instance.GetLastFocusedElement(worksheetNo, multNo, formNo);

				// A null from the cast skips the OnLoaded step on the next line.
				form = (GeneralFunctions.OnLoadedCreateInstance(formNo, multNo, form, sender) as P_N3B_1);
				if (form != null) form = (GeneralFunctions.OnLoaded(formNo, multNo, lastFocusedElement, form, sender, e) as P_N3B_1);
			}
		}

		// när formuläret stängs ner
		public void CanvasUnloaded(object sender, RoutedEventArgs e)
		{
			// The early return keeps the current form while the settings dialog is shown.
			if (WinSkatt.Guides.VerktygInstallningar.GuideInstallningar.isDialogOpen == true) return;

			form = (GeneralFunctions.OnUnloaded(form) as P_N3B_1);
		}

		/// <summary>
		/// Setter writes the shared static field.
		/// </summary>
		public P_N3B_1 ActiveForm
		{
			set { form = value; }
			get { return form; }
		}

		public FormModel Model
		{
			set { model = value; }
			get { return model; }
		}
		#endregion
	}

	public partial class P_N3BP4_1_Init : ResourceDictionary
	{
		#region Init

		/// <summary>
		/// One P_N3BP4_1 instance held statically for this class.
		/// </summary>
		static P_N3BP4_1 form = null;
		static FormModel model;

		public P_N3BP4_1_Init()
		{
		}

		// när formuläret visas
		public void CanvasLoaded(object sender, RoutedEventArgs e)
		{
			TabItem tabItemRoot = WinSkattMain.Instance.GetRootTabItem();
			TabItem tabItemSub = WinSkattMain.Instance.GetSubTabItem();

			// Proceeds only when the sub-tab tag parses to 241000.
			if (tabItemRoot != null && Int64.Parse(tabItemSub.Tag.ToString()) == 241000)
			{
				long worksheetNo = ApplicationInfo.FormInfo.GetWorksheetNo(tabItemRoot.Name);
				// formNo is the worksheet number times 1000, with no added offset.
				long formNo = worksheetNo * 1000;
				long multNo = tabItemRoot.Tag == null ? 0 : (long) tabItemRoot.Tag;

				long lastFocusedElement = EventManager.Instance.GetLastFocusedElement(worksheetNo, multNo, formNo);

				form = (GeneralFunctions.OnLoadedCreateInstance(formNo, multNo, form, sender) as P_N3BP4_1);
				if (form != null) form = (GeneralFunctions.OnLoaded(formNo, multNo, lastFocusedElement, form, sender, e) as P_N3BP4_1);
			}
		}

		// när formuläret stängs ner
		public void CanvasUnloaded(object sender, RoutedEventArgs e)
		{
			if (WinSkatt.Guides.VerktygInstallningar.GuideInstallningar.isDialogOpen == true) return;

			form = (GeneralFunctions.OnUnloaded(form) as P_N3BP4_1);
		}

		public P_N3BP4_1 ActiveForm
		{
			set { form = value; }
			get { return form; }
		}

		public FormModel Model
		{
			set { model = value; }
			get { return model; }
		}

		#endregion
	}

	public partial class P_N4_1_Init : ResourceDictionary
	{
		#region Init

		/// <summary>
		/// Shared static form for P_N4_1_Init, reused by each load.
		/// </summary>
		static P_N4_1 form = null;
		static FormModel model;

		public P_N4_1_Init()
		{
		}

		// när formuläret visas
		public void CanvasLoaded(object sender, RoutedEventArgs e)
		{
			TabItem tabItemRoot = WinSkattMain.Instance.GetRootTabItem();
			TabItem tabItemSub = WinSkattMain.Instance.GetSubTabItem();

			// Guard value for this class is 250000.
			if (tabItemRoot != null && Int64.Parse(tabItemSub.Tag.ToString()) == 250000)
			{
				long worksheetNo = ApplicationInfo.FormInfo.GetWorksheetNo(tabItemRoot.Name);
				long formNo = worksheetNo * 1000;
				long multNo = tabItemRoot.Tag == null ? 0 : (long) tabItemRoot.Tag;

				long lastFocusedElement = EventManager.Instance.GetLastFocusedElement(worksheetNo, multNo, formNo);

				// The stored form is passed in and the result replaces it, so creation and reuse
				// both go through this one call.
				form = (GeneralFunctions.OnLoadedCreateInstance(formNo, multNo, form, sender) as P_N4_1);
				if (form != null) form = (GeneralFunctions.OnLoaded(formNo, multNo, lastFocusedElement, form, sender, e) as P_N4_1);
			}
		}

		// när formuläret stängs ner
		public void CanvasUnloaded(object sender, RoutedEventArgs e)
		{
			// Unloading is skipped entirely while the guide dialog is open.
			if (WinSkatt.Guides.VerktygInstallningar.GuideInstallningar.isDialogOpen == true) return;

			form = (GeneralFunctions.OnUnloaded(form) as P_N4_1);
		}

		public P_N4_1 ActiveForm
		{
			set { form = value; }
			get { return form; }
		}

		public FormModel Model
		{
			set { model = value; }
			get { return model; }
		}

		#endregion
	}

	public partial class P_N4P4_1_Init : ResourceDictionary
	{
		#region Init

		/// <summary>
		/// Static P_N4P4_1 instance shared across instances of this initializer.
		/// </summary>
		static P_N4P4_1 form = null;
		static FormModel model;

		public P_N4P4_1_Init()
		{
		}

		// när formuläret visas
		public void CanvasLoaded(object sender, RoutedEventArgs e)
		{
			TabItem tabItemRoot = WinSkattMain.Instance.GetRootTabItem();
			TabItem tabItemSub = WinSkattMain.Instance.GetSubTabItem();

			// Guard value 242000. Parsing still happens first, so a non-numeric tag throws before
			// the comparison.
			if (tabItemRoot != null && Int64.Parse(tabItemSub.Tag.ToString()) == 242000)
			{
				long worksheetNo = ApplicationInfo.FormInfo.GetWorksheetNo(tabItemRoot.Name);
				long formNo = worksheetNo * 1000;
				long multNo = tabItemRoot.Tag == null ? 0 : (long) tabItemRoot.Tag;

				long lastFocusedElement = EventManager.Instance.GetLastFocusedElement(worksheetNo, multNo, formNo);

				// Reuse-or-create call for this form type, with the cast filtering out other types
				// as null.
				form = (GeneralFunctions.OnLoadedCreateInstance(formNo, multNo, form, sender) as P_N4P4_1);
				if (form != null) form = (GeneralFunctions.OnLoaded(formNo, multNo, lastFocusedElement, form, sender, e) as P_N4P4_1);
			}
		}

		// när formuläret stängs ner
		public void CanvasUnloaded(object sender, RoutedEventArgs e)
		{
			if (WinSkatt.Guides.VerktygInstallningar.GuideInstallningar.isDialogOpen == true) return;

			form = (GeneralFunctions.OnUnloaded(form) as P_N4P4_1);
		}

		public P_N4P4_1 ActiveForm
		{
			set { form = value; }
			get { return form; }
		}

		public FormModel Model
		{
			set { model = value; }
			get { return model; }
		}

		#endregion
	}

	public partial class P_N7_1_Init : ResourceDictionary
	{
		#region Init

		/// <summary>
		/// Static P_N7_1 instance kept between loads.
		/// </summary>
		static P_N7_1 form = null;
		static FormModel model;

		public P_N7_1_Init()
		{
		}

		// när formuläret visas
		public void CanvasLoaded(object sender, RoutedEventArgs e)
		{
			TabItem tabItemRoot = WinSkattMain.Instance.GetRootTabItem();
			TabItem tabItemSub = WinSkattMain.Instance.GetSubTabItem();

			// Only the sub tab tagged 186000 triggers loading here.
			if (tabItemRoot != null && Int64.Parse(tabItemSub.Tag.ToString()) == 186000)
			{
				long worksheetNo = ApplicationInfo.FormInfo.GetWorksheetNo(tabItemRoot.Name);
				long formNo = worksheetNo * 1000;
				long multNo = tabItemRoot.Tag == null ? 0 : (long) tabItemRoot.Tag;

				long lastFocusedElement = EventManager.Instance.GetLastFocusedElement(worksheetNo, multNo, formNo);

				form = (GeneralFunctions.OnLoadedCreateInstance(formNo, multNo, form, sender) as P_N7_1);
				if (form != null) form = (GeneralFunctions.OnLoaded(formNo, multNo, lastFocusedElement, form, sender, e) as P_N7_1);
			}
		}

		// när formuläret stängs ner
		public void CanvasUnloaded(object sender, RoutedEventArgs e)
		{
			if (WinSkatt.Guides.VerktygInstallningar.GuideInstallningar.isDialogOpen == true) return;

			// The shared field takes OnUnloaded's result, possibly null.
			form = (GeneralFunctions.OnUnloaded(form) as P_N7_1);
		}

		public P_N7_1 ActiveForm
		{
			set { form = value; }
			get { return form; }
		}

		public FormModel Model
		{
			set { model = value; }
			get { return model; }
		}

		#endregion
	}

	public partial class P_N7P4_1_Init : ResourceDictionary
	{
		#region Init

		/// <summary>
		/// Static P_N7P4_1 instance for this initializer.
		/// </summary>
		static P_N7P4_1 form = null;
		static FormModel model;

		public P_N7P4_1_Init()
		{
		}

		// när formuläret visas
		public void CanvasLoaded(object sender, RoutedEventArgs e)
		{
			TabItem tabItemRoot = WinSkattMain.Instance.GetRootTabItem();
			TabItem tabItemSub = WinSkattMain.Instance.GetSubTabItem();

			// Guard value 222000.
			if (tabItemRoot != null && Int64.Parse(tabItemSub.Tag.ToString()) == 222000)
			{
				long worksheetNo = ApplicationInfo.FormInfo.GetWorksheetNo(tabItemRoot.Name);
				long formNo = worksheetNo * 1000;
				long multNo = tabItemRoot.Tag == null ? 0 : (long) tabItemRoot.Tag;

				long lastFocusedElement = EventManager.Instance.GetLastFocusedElement(worksheetNo, multNo, formNo);

				form = (GeneralFunctions.OnLoadedCreateInstance(formNo, multNo, form, sender) as P_N7P4_1);
				if (form != null) form = (GeneralFunctions.OnLoaded(formNo, multNo, lastFocusedElement, form, sender, e) as P_N7P4_1);
			}
		}

		// när formuläret stängs ner
		public void CanvasUnloaded(object sender, RoutedEventArgs e)
		{
			// The same dialog check as elsewhere, which prevents unloading the form while the
			// settings guide is open.
			if (WinSkatt.Guides.VerktygInstallningar.GuideInstallningar.isDialogOpen == true) return;

			form = (GeneralFunctions.OnUnloaded(form) as P_N7P4_1);
		}

		public P_N7P4_1 ActiveForm
		{
			set { form = value; }
			get { return form; }
		}

		public FormModel Model
		{
			set { model = value; }
			get { return model; }
		}

		#endregion
	}

	public partial class P_N8_1_Init : ResourceDictionary
	{
		#region Init

		/// <summary>
		/// Static P_N8_1 instance reused across loads.
		/// </summary>
		static P_N8_1 form = null;
		static FormModel model;

		public P_N8_1_Init()
		{
		}

		// när formuläret visas
		public void CanvasLoaded(object sender, RoutedEventArgs e)
		{
			TabItem tabItemRoot = WinSkattMain.Instance.GetRootTabItem();
			TabItem tabItemSub = WinSkattMain.Instance.GetSubTabItem();

			// Guard value 189000.
			if (tabItemRoot != null && Int64.Parse(tabItemSub.Tag.ToString()) == 189000)
			{
				long worksheetNo = ApplicationInfo.FormInfo.GetWorksheetNo(tabItemRoot.Name);
				long formNo = worksheetNo * 1000;
				long multNo = tabItemRoot.Tag == null ? 0 : (long) tabItemRoot.Tag;

				long lastFocusedElement = EventManager.Instance.GetLastFocusedElement(worksheetNo, multNo, formNo);

				// Create or reuse, then cast to P_N8_1. A mismatch stores null and skips OnLoaded.
				form = (GeneralFunctions.OnLoadedCreateInstance(formNo, multNo, form, sender) as P_N8_1);
				if (form != null) form = (GeneralFunctions.OnLoaded(formNo, multNo, lastFocusedElement, form, sender, e) as P_N8_1);
			}
		}

		// när formuläret stängs ner
		public void CanvasUnloaded(object sender, RoutedEventArgs e)
		{
			if (WinSkatt.Guides.VerktygInstallningar.GuideInstallningar.isDialogOpen == true) return;

			form = (GeneralFunctions.OnUnloaded(form) as P_N8_1);
		}

		public P_N8_1 ActiveForm
		{
			set { form = value; }
			get { return form; }
		}

		public FormModel Model
		{
			set { model = value; }
			get { return model; }
		}

		#endregion
	}

	public partial class P_N8P4_1_Init : ResourceDictionary
	{
		#region Init

		/// <summary>
		/// Static P_N8P4_1 instance for the last initializer.
		/// </summary>
		static P_N8P4_1 form = null;
		static FormModel model;

		public P_N8P4_1_Init()
		{
		}

		// när formuläret visas
		public void CanvasLoaded(object sender, RoutedEventArgs e)
		{
			TabItem tabItemRoot = WinSkattMain.Instance.GetRootTabItem();
			TabItem tabItemSub = WinSkattMain.Instance.GetSubTabItem();

			// Guard value 223000.
			if (tabItemRoot != null && Int64.Parse(tabItemSub.Tag.ToString()) == 223000)
			{
				long worksheetNo = ApplicationInfo.FormInfo.GetWorksheetNo(tabItemRoot.Name);
				long formNo = worksheetNo * 1000;
				long multNo = tabItemRoot.Tag == null ? 0 : (long) tabItemRoot.Tag;

				long lastFocusedElement = EventManager.Instance.GetLastFocusedElement(worksheetNo, multNo, formNo);

				form = (GeneralFunctions.OnLoadedCreateInstance(formNo, multNo, form, sender) as P_N8P4_1);
				// OnLoaded receives the last focused element from the lookup above and returns the
				// form to keep.
				if (form != null) form = (GeneralFunctions.OnLoaded(formNo, multNo, lastFocusedElement, form, sender, e) as P_N8P4_1);
			}
		}

		// när formuläret stängs ner
		public void CanvasUnloaded(object sender, RoutedEventArgs e)
		{
			if (WinSkatt.Guides.VerktygInstallningar.GuideInstallningar.isDialogOpen == true) return;

			// The unload result replaces the shared form.
			form = (GeneralFunctions.OnUnloaded(form) as P_N8P4_1);
		}

		public P_N8P4_1 ActiveForm
		{
			set { form = value; }
			get { return form; }
		}

		/// <summary>
		/// Static-backed model shared by every P_N8P4_1_Init instance.
		/// </summary>
		public FormModel Model
		{
			set { model = value; }
			get { return model; }
		}

		#endregion
	}
	#endregion
}
