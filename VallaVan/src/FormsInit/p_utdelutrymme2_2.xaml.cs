/*
 * Each class binds the Loaded and Unloaded events of one form's canvas to shared helpers in
 * GeneralFunctions. The classes differ only in the form type, the sub tab number they react to and
 * the offset added to the form number. On load, the handler reads the root and sub tab items and
 * derives worksheet, form and mult numbers from them. It then looks up the last focused element
 * and passes the stored form through OnLoadedCreateInstance and, if one results, OnLoaded. On
 * unload, the stored form goes through OnUnloaded unless GuideInstallningar.isDialogOpen is set.
 * The form and a FormModel sit in static fields that every instance of a class shares.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using CoreMainForm;
using CoreInfo;
using CoreMain;
using Forms;
using CoreEventManager;
using WorksheetInit;
using WinSkatt.Guides.VerktygInstallningar;
using EventManager = CoreEventManager.EventManager;


namespace FormsInit
{
	public partial class P_UTDELUTRYMME2_2_Init : ResourceDictionary, IComponentConnector, IStyleConnector
	{
        /// <summary>
        /// Handles the canvas Loaded event and leaves the stored form in the static field, so
        /// CanvasUnloaded and ActiveForm see the same object afterwards.
        /// </summary>
        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            TabItem main = WinSkattMainClass.WinSkattMain.Instance.GetRootTabItem();
            TabItem sub = WinSkattMainClass.WinSkattMain.Instance.GetSubTabItem();
            // Only the root tab is checked for null. Whenever it exists, the sub tab's Tag is
            // turned to text and parsed, so the sub tab and its Tag must be present and hold a
            // whole number or the handler throws. Any value other than 784005 leaves the stored
            // form untouched.
            if (main != null && long.Parse(sub.Tag.ToString()) == 784005)
            {
                // The worksheet number comes from the root tab's Name, not from its Tag.
                long wsNo = ApplicationInfo.FormInfo.GetWorksheetNo(main.Name);
                // The form number is the worksheet number times 1000 plus this form's offset of 5;
                // a worksheet number of 784 gives 784005, the value the sub tab Tag is compared
                // with.
                long frmNo = (wsNo * 1000) + 5;
                // The root tab's Tag holds the mult number when one is set. A missing Tag falls
                // back to 0, so the focus lookup and the created form both use mult number 0.
                long multNo = main.Tag != null ? (long)main.Tag : 0;
                // The focus lookup uses the same three numbers as the form, so it matches the form
                // being loaded; the result is handed to OnLoaded.
                long lastFocusedElement = EventManager.Instance.GetLastFocusedElement(wsNo, multNo, frmNo);
                // The current static form is passed in and replaced by the result. The as cast
                // yields null when the returned object is not a P_UTDELUTRYMME2_2, and that null
                // skips OnLoaded.
                form = GeneralFunctions.OnLoadedCreateInstance(frmNo, multNo, form, sender) as P_UTDELUTRYMME2_2;
                if (form != null)
                {
                    
                    // OnLoaded's result overwrites the stored form again; a null or mistyped
                    // return leaves the field null.
                    form = GeneralFunctions.OnLoaded(frmNo, multNo, lastFocusedElement, form, sender, e) as P_UTDELUTRYMME2_2;
                    
                }
                
                
            }
        }
        /// <summary>
        /// Handles the canvas Unloaded event for the same form type.
        /// </summary>
        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            // While the flag is true, the handler returns at once and the stored form stays in
            // place, so the next load passes that same object back to OnLoadedCreateInstance.
            if (GuideInstallningar.isDialogOpen)
                return;

            // Whatever OnUnloaded returns becomes the stored form, or null if it is not a
            // P_UTDELUTRYMME2_2.
            form = GeneralFunctions.OnUnloaded(form) as P_UTDELUTRYMME2_2;
        }
        /// <summary>
        /// Static, so one form object is shared by every instance of this class, not one per
        /// resource dictionary.
        /// </summary>
        private static P_UTDELUTRYMME2_2 form = null;
        /// <summary>
        /// Setting this from any instance changes the form that both handlers pass to the helpers
        /// next.
        /// </summary>
        public P_UTDELUTRYMME2_2 ActiveForm 
        { 
            get { return form; } 
            set { form = value; } 
        }
        /// <summary>
        /// Static and not touched by either handler; it changes only through Model.
        /// </summary>
        private static CoreFormModel.FormModel model;
        public CoreFormModel.FormModel Model
        {
            get { return model; }
            set { model = value; }
        }
    }

	public partial class P_LON_1_Init : ResourceDictionary, IComponentConnector, IStyleConnector
	{
        /// <summary>
        /// Same flow as the previous class, keyed to sub tab number 774000 and the P_LON_1 form
        /// type.
        /// </summary>
        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            TabItem main = WinSkattMainClass.WinSkattMain.Instance.GetRootTabItem();
            TabItem sub = WinSkattMainClass.WinSkattMain.Instance.GetSubTabItem();
            if (main != null && long.Parse(sub.Tag.ToString()) == 774000)
            {
                long wsNo = ApplicationInfo.FormInfo.GetWorksheetNo(main.Name);
                // Offset 0 makes the form number exactly the worksheet number times 1000, so
                // worksheet 774 gives 774000.
                long frmNo = (wsNo * 1000) + 0;
                // The unboxing cast needs the Tag to hold a boxed long; a Tag holding an int or a
                // string throws InvalidCastException instead of falling back to 0.
                long multNo = main.Tag != null ? (long)main.Tag : 0;
                long lastFocusedElement = EventManager.Instance.GetLastFocusedElement(wsNo, multNo, frmNo);
                // A returned object that is not a P_LON_1 becomes null here, which skips OnLoaded.
                form = GeneralFunctions.OnLoadedCreateInstance(frmNo, multNo, form, sender) as P_LON_1;
                if (form != null)
                {
                    
                    form = GeneralFunctions.OnLoaded(frmNo, multNo, lastFocusedElement, form, sender, e) as P_LON_1;
                    
                }
                
                
            }
        }
        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            // An open dialog keeps the stored P_LON_1 for the next load instead of running
            // OnUnloaded.
            if (GuideInstallningar.isDialogOpen)
                return;

            form = GeneralFunctions.OnUnloaded(form) as P_LON_1;
        }
        /// <summary>
        /// Shared by every instance of this class, and separate from the fields of the other
        /// classes.
        /// </summary>
        private static P_LON_1 form = null;
        public P_LON_1 ActiveForm 
        { 
            get { return form; } 
            set { form = value; } 
        }
        private static CoreFormModel.FormModel model;
        public CoreFormModel.FormModel Model
        {
            get { return model; }
            set { model = value; }
        }
    }

	public partial class P_LON_2_Init : ResourceDictionary, IComponentConnector, IStyleConnector
	{
        /// <summary>
        /// Reacts only when the sub tab Tag parses to 774005.
        /// </summary>
        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            TabItem main = WinSkattMainClass.WinSkattMain.Instance.GetRootTabItem();
            TabItem sub = WinSkattMainClass.WinSkattMain.Instance.GetSubTabItem();
            if (main != null && long.Parse(sub.Tag.ToString()) == 774005)
            {
                long wsNo = ApplicationInfo.FormInfo.GetWorksheetNo(main.Name);
                // Offset 5, so worksheet 774 gives form number 774005.
                long frmNo = (wsNo * 1000) + 5;
                long multNo = main.Tag != null ? (long)main.Tag : 0;
                long lastFocusedElement = EventManager.Instance.GetLastFocusedElement(wsNo, multNo, frmNo);
                // The stored P_LON_2 goes in, and a non-P_LON_2 result becomes null and skips
                // OnLoaded.
                form = GeneralFunctions.OnLoadedCreateInstance(frmNo, multNo, form, sender) as P_LON_2;
                if (form != null)
                {
                    
                    form = GeneralFunctions.OnLoaded(frmNo, multNo, lastFocusedElement, form, sender, e) as P_LON_2;
                    
                }
                
                
            }
        }
        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            // The flag check returns before OnUnloaded, keeping the stored form.
            if (GuideInstallningar.isDialogOpen)
                return;

            form = GeneralFunctions.OnUnloaded(form) as P_LON_2;
        }
        private static P_LON_2 form = null;
        public P_LON_2 ActiveForm 
        { 
            get { return form; } 
            set { form = value; } 
        }
        private static CoreFormModel.FormModel model;
        public CoreFormModel.FormModel Model
        {
            get { return model; }
            set { model = value; }
        }
    }

	public partial class P_LON_3_Init : ResourceDictionary, IComponentConnector, IStyleConnector
	{
        /// <summary>
        /// Reacts only when the sub tab Tag parses to 774010.
        /// </summary>
        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            TabItem main = WinSkattMainClass.WinSkattMain.Instance.GetRootTabItem();
            TabItem sub = WinSkattMainClass.WinSkattMain.Instance.GetSubTabItem();
            if (main != null && long.Parse(sub.Tag.ToString()) == 774010)
            {
                long wsNo = ApplicationInfo.FormInfo.GetWorksheetNo(main.Name);
                // Offset 10, so worksheet 774 gives form number 774010.
                long frmNo = (wsNo * 1000) + 10;
                long multNo = main.Tag != null ? (long)main.Tag : 0;
                long lastFocusedElement = EventManager.Instance.GetLastFocusedElement(wsNo, multNo, frmNo);
                // The result is kept only if it is a P_LON_3; otherwise the field becomes null and
                // OnLoaded is skipped.
                form = GeneralFunctions.OnLoadedCreateInstance(frmNo, multNo, form, sender) as P_LON_3;
                if (form != null)
                {
                    
                    form = GeneralFunctions.OnLoaded(frmNo, multNo, lastFocusedElement, form, sender, e) as P_LON_3;
                    
                }
                
                
            }
        }
        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            if (GuideInstallningar.isDialogOpen)
                return;

            form = GeneralFunctions.OnUnloaded(form) as P_LON_3;
        }
        private static P_LON_3 form = null;
        public P_LON_3 ActiveForm 
        { 
            get { return form; } 
            set { form = value; } 
        }
        private static CoreFormModel.FormModel model;
        public CoreFormModel.FormModel Model
        {
            get { return model; }
            set { model = value; }
        }
    }

	public partial class P_LON_4_Init : ResourceDictionary, IComponentConnector, IStyleConnector
	{
        /// <summary>
        /// Reacts only when the sub tab Tag parses to 774015.
        /// </summary>
        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            TabItem main = WinSkattMainClass.WinSkattMain.Instance.GetRootTabItem();
            TabItem sub = WinSkattMainClass.WinSkattMain.Instance.GetSubTabItem();
            if (main != null && long.Parse(sub.Tag.ToString()) == 774015)
            {
                long wsNo = ApplicationInfo.FormInfo.GetWorksheetNo(main.Name);
                // Offset 15, so worksheet 774 gives form number 774015.
                long frmNo = (wsNo * 1000) + 15;
                long multNo = main.Tag != null ? (long)main.Tag : 0;
                long lastFocusedElement = EventManager.Instance.GetLastFocusedElement(wsNo, multNo, frmNo);
                // The stored P_LON_4 is passed in and replaced by the helper's result.
                form = GeneralFunctions.OnLoadedCreateInstance(frmNo, multNo, form, sender) as P_LON_4;
                if (form != null)
                {
                    
                    form = GeneralFunctions.OnLoaded(frmNo, multNo, lastFocusedElement, form, sender, e) as P_LON_4;
                    
                }
                
                
            }
        }
        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            if (GuideInstallningar.isDialogOpen)
                return;

            form = GeneralFunctions.OnUnloaded(form) as P_LON_4;
        }
        private static P_LON_4 form = null;
        public P_LON_4 ActiveForm 
        { 
            get { return form; } 
            set { form = value; } 
        }
        private static CoreFormModel.FormModel model;
        public CoreFormModel.FormModel Model
        {
            get { return model; }
            set { model = value; }
        }
    }

	public partial class P_LON_5_Init : ResourceDictionary, IComponentConnector, IStyleConnector
	{
        /// <summary>
        /// Reacts only when the sub tab Tag parses to 774020.
        /// </summary>
        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            TabItem main = WinSkattMainClass.WinSkattMain.Instance.GetRootTabItem();
            TabItem sub = WinSkattMainClass.WinSkattMain.Instance.GetSubTabItem();
            if (main != null && long.Parse(sub.Tag.ToString()) == 774020)
            {
                long wsNo = ApplicationInfo.FormInfo.GetWorksheetNo(main.Name);
                // Offset 20, so worksheet 774 gives form number 774020.
                long frmNo = (wsNo * 1000) + 20;
                long multNo = main.Tag != null ? (long)main.Tag : 0;
                long lastFocusedElement = EventManager.Instance.GetLastFocusedElement(wsNo, multNo, frmNo);
                // A result that is not a P_LON_5 becomes null and skips OnLoaded.
                form = GeneralFunctions.OnLoadedCreateInstance(frmNo, multNo, form, sender) as P_LON_5;
                if (form != null)
                {
                    
                    form = GeneralFunctions.OnLoaded(frmNo, multNo, lastFocusedElement, form, sender, e) as P_LON_5;
                    
                }
                
                
            }
        }
        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            if (GuideInstallningar.isDialogOpen)
                return;

            form = GeneralFunctions.OnUnloaded(form) as P_LON_5;
        }
        private static P_LON_5 form = null;
        public P_LON_5 ActiveForm 
        { 
            get { return form; } 
            set { form = value; } 
        }
        private static CoreFormModel.FormModel model;
        public CoreFormModel.FormModel Model
        {
            get { return model; }
            set { model = value; }
        }
    }

	public partial class P_LON_6_Init : ResourceDictionary, IComponentConnector, IStyleConnector
	{
        /// <summary>
        /// Reacts only when the sub tab Tag parses to 774025.
        /// </summary>
        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            TabItem main = WinSkattMainClass.WinSkattMain.Instance.GetRootTabItem();
            TabItem sub = WinSkattMainClass.WinSkattMain.Instance.GetSubTabItem();
            if (main != null && long.Parse(sub.Tag.ToString()) == 774025)
            {
                long wsNo = ApplicationInfo.FormInfo.GetWorksheetNo(main.Name);
                // Offset 25, so worksheet 774 gives form number 774025.
                long frmNo = (wsNo * 1000) + 25;
                long multNo = main.Tag != null ? (long)main.Tag : 0;
                long lastFocusedElement = EventManager.Instance.GetLastFocusedElement(wsNo, multNo, frmNo);
                // The stored P_LON_6 is passed in and replaced by the helper's result.
                form = GeneralFunctions.OnLoadedCreateInstance(frmNo, multNo, form, sender) as P_LON_6;
                if (form != null)
                {
                    
                    form = GeneralFunctions.OnLoaded(frmNo, multNo, lastFocusedElement, form, sender, e) as P_LON_6;
                    
                }
                
                
            }
        }
        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            if (GuideInstallningar.isDialogOpen)
                return;

            form = GeneralFunctions.OnUnloaded(form) as P_LON_6;
        }
        private static P_LON_6 form = null;
        public P_LON_6 ActiveForm 
        { 
            get { return form; } 
            set { form = value; } 
        }
        private static CoreFormModel.FormModel model;
        public CoreFormModel.FormModel Model
        {
            get { return model; }
            set { model = value; }
        }
    }

	public partial class P_LON_7_Init : ResourceDictionary, IComponentConnector, IStyleConnector
	{
        /// <summary>
        /// Reacts only when the sub tab Tag parses to 774030.
        /// </summary>
        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            TabItem main = WinSkattMainClass.WinSkattMain.Instance.GetRootTabItem();
            TabItem sub = WinSkattMainClass.WinSkattMain.Instance.GetSubTabItem();
            if (main != null && long.Parse(sub.Tag.ToString()) == 774030)
            {
                long wsNo = ApplicationInfo.FormInfo.GetWorksheetNo(main.Name);
                // Offset 30, so worksheet 774 gives form number 774030.
                long frmNo = (wsNo * 1000) + 30;
                long multNo = main.Tag != null ? (long)main.Tag : 0;
                long lastFocusedElement = EventManager.Instance.GetLastFocusedElement(wsNo, multNo, frmNo);
                // A result that is not a P_LON_7 becomes null and skips OnLoaded.
                form = GeneralFunctions.OnLoadedCreateInstance(frmNo, multNo, form, sender) as P_LON_7;
                if (form != null)
                {
                    
                    form = GeneralFunctions.OnLoaded(frmNo, multNo, lastFocusedElement, form, sender, e) as P_LON_7;
                    
                }
                
                
            }
        }
        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            if (GuideInstallningar.isDialogOpen)
                return;

            form = GeneralFunctions.OnUnloaded(form) as P_LON_7;
        }
        private static P_LON_7 form = null;
        public P_LON_7 ActiveForm 
        { 
            get { return form; } 
            set { form = value; } 
        }
        private static CoreFormModel.FormModel model;
        public CoreFormModel.FormModel Model
        {
            get { return model; }
            set { model = value; }
        }
    }

	public partial class P_LON_8_Init : ResourceDictionary, IComponentConnector, IStyleConnector
	{
        /// <summary>
        /// Reacts only when the sub tab Tag parses to 774035, the highest sub tab number among
        /// these classes.
        /// </summary>
        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            TabItem main = WinSkattMainClass.WinSkattMain.Instance.GetRootTabItem();
            TabItem sub = WinSkattMainClass.WinSkattMain.Instance.GetSubTabItem();
            if (main != null && long.Parse(sub.Tag.ToString()) == 774035)
            {
                long wsNo = ApplicationInfo.FormInfo.GetWorksheetNo(main.Name);
                // Offset 35, so worksheet 774 gives form number 774035.
                long frmNo = (wsNo * 1000) + 35;
                long multNo = main.Tag != null ? (long)main.Tag : 0;
                long lastFocusedElement = EventManager.Instance.GetLastFocusedElement(wsNo, multNo, frmNo);
                // The stored P_LON_8 is passed in and replaced by the helper's result.
                form = GeneralFunctions.OnLoadedCreateInstance(frmNo, multNo, form, sender) as P_LON_8;
                if (form != null)
                {
                    
                    form = GeneralFunctions.OnLoaded(frmNo, multNo, lastFocusedElement, form, sender, e) as P_LON_8;
                    
                }
                
                
            }
        }
        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            // While the dialog flag is set, unloading leaves the stored P_LON_8 in place.
            if (GuideInstallningar.isDialogOpen)
                return;

            form = GeneralFunctions.OnUnloaded(form) as P_LON_8;
        }
        private static P_LON_8 form = null;
        public P_LON_8 ActiveForm 
        { 
            get { return form; } 
            set { form = value; } 
        }
        /// <summary>
        /// Static and not read or written by either handler; only the Model property reaches it.
        /// </summary>
        private static CoreFormModel.FormModel model;
        public CoreFormModel.FormModel Model
        {
            get { return model; }
            set { model = value; }
        }
    }
}
