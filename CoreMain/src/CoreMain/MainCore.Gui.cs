using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using ActiproSoftware.Windows.Controls.Ribbon;
using CoreFormModel;

namespace CoreMain
{
    /// <summary>
    /// The main window's tabs: mainTabCtrl holds one tab a part of the program (START, GENERAL,
    /// FORM, OVRIGA) whose content is a tab control (start_tab, general_tab, form_tab ...).
    /// Those hold one root tab a form instance, named after the form's worksheet and tagged with
    /// its multiple number, whose content is a tab control with one sub tab a page, tagged with
    /// the page number and showing the page's template ("worksheet_1", "worksheet_2" ...).
    /// </summary>
    public partial class MainCore
    {
        private const string MainTabCtrlName = "mainTabCtrl";

        public RibbonWindow MainWindow
        {
            get { return mainWindow as RibbonWindow; }
            set { mainWindow = value; }
        }

        public SplashScreen SplashScreen { get; set; }

        /// <summary>
        /// Prints the forms and writes them to files.
        /// </summary>
        public CorePrintEngine.XpsPrintHelper PrintHelper
        {
            get
            {
                if (printHelper == null)
                {
                    printHelper = new CorePrintEngine.XpsPrintHelper();
                }
                return (CorePrintEngine.XpsPrintHelper)printHelper;
            }
            set { printHelper = value; }
        }

        public void SetMainWindow(RibbonWindow aMainWindow)
        {
            mainWindow = aMainWindow;
            CoreSharedResources.ApplicationRoot.MainWindow = aMainWindow;
        }

        private object FindInMainWindow(string name)
        {
            Window window = MainWindow;
            return window != null ? window.FindName(name) : null;
        }

        /// <summary>
        /// The tab control of the selected part of the main window, for example form_tab.
        /// </summary>
        public TabControl GetActiveTabCtrl()
        {
            TabControl mainTabCtrl = FindInMainWindow(MainTabCtrlName) as TabControl;
            if (mainTabCtrl == null)
            {
                return null;
            }
            TabItem selected = mainTabCtrl.SelectedItem as TabItem;
            return selected != null ? selected.Content as TabControl : null;
        }

        /// <summary>
        /// The selected form instance's tab.
        /// </summary>
        public TabItem GetRootTabItem()
        {
            TabControl tabCtrl = GetActiveTabCtrl();
            return tabCtrl != null ? tabCtrl.SelectedItem as TabItem : null;
        }

        /// <summary>
        /// The selected page's tab of the selected form instance.
        /// </summary>
        public TabItem GetSubTabItem()
        {
            TabItem root = GetRootTabItem();
            TabControl pages = root != null ? root.Content as TabControl : null;
            return pages != null ? pages.SelectedItem as TabItem : null;
        }

        private static long TagToLong(object tag)
        {
            long value;
            if (tag != null && long.TryParse(tag.ToString(), out value))
            {
                return value;
            }
            return 0;
        }

        /// <summary>
        /// The form instance's tab in the named tab control, or null.
        /// </summary>
        public TabItem FindTabItemToWorksheet(long formNo, long multNo, string tabCtrlName)
        {
            TabControl tabCtrl = FindInMainWindow(tabCtrlName) as TabControl;
            if (tabCtrl == null)
            {
                return null;
            }
            string wsName = CoreInfo.ApplicationInfo.FormInfo.GetWorksheetName(formNo);
            foreach (object item in tabCtrl.Items)
            {
                TabItem tabItem = item as TabItem;
                if (tabItem != null && tabItem.Name == wsName && TagToLong(tabItem.Tag) == multNo)
                {
                    return tabItem;
                }
            }
            return null;
        }

        private TabItem FindTabItemToWorksheet(long formNo, long multNo)
        {
            foreach (string name in new string[] { "form_tab", "general_tab", "ovriga_tab", "start_tab" })
            {
                TabItem tabItem = FindTabItemToWorksheet(formNo, multNo, name);
                if (tabItem != null)
                {
                    return tabItem;
                }
            }
            return null;
        }

        /// <summary>
        /// The number of templates "worksheet_1", "worksheet_2" ... the main window holds for
        /// the form, as Form.CreatePages counts them.
        /// </summary>
        private long CountPageTemplates(long formNo)
        {
            Window window = MainWindow;
            if (window == null || CoreInfo.ApplicationInfo.FormInfo == null)
            {
                return 0;
            }
            string wsName = CoreInfo.ApplicationInfo.FormInfo.GetWorksheetName(formNo);
            long count = 0;
            while (window.TryFindResource(wsName + "_" + (count + 1)) != null)
            {
                count++;
            }
            return count;
        }

        /// <summary>
        /// Creates the form instance's tab in its tab control: the program tells which control.
        /// </summary>
        public virtual void CreateTabItemToWorksheet(long formNo, long multNo)
        {
            CreateTabItemToWorksheet(formNo, multNo, "form_tab");
        }

        /// <summary>
        /// Creates the form instance's tab in the named tab control, with one sub tab a page,
        /// unless it is there already. The tab of a form that the program keeps without a tab of
        /// its own is hidden; the form is still shown when its tab is selected.
        /// </summary>
        public void CreateTabItemToWorksheet(long formNo, long multNo, string tabCtrlName)
        {
            TabControl tabCtrl = FindInMainWindow(tabCtrlName) as TabControl;
            if (tabCtrl == null || FindTabItemToWorksheet(formNo, multNo, tabCtrlName) != null)
            {
                return;
            }
            string wsName = CoreInfo.ApplicationInfo.FormInfo.GetWorksheetName(formNo);
            TabItem root = new TabItem();
            root.Name = wsName;
            root.Tag = multNo;
            root.Header = CreateTabItemToWorksheetHeader(formNo, multNo);
            if (CoreInfo.ApplicationInfo.FormInfo.IsTabHidden(formNo))
            {
                root.Visibility = Visibility.Collapsed;
            }

            TabControl pages = new TabControl();
            pages.TabStripPlacement = Dock.Bottom;
            SetupWorksheetBorderBrush(pages);
            long noOfPages = CountPageTemplates(formNo);
            for (int i = 0; i < noOfPages; i++)
            {
                long pageNo = formNo * 1000 + i * 5;
                TabItem sub = new TabItem();
                sub.Tag = pageNo;
                sub.Header = CoreInfo.ApplicationInfo.FormInfo.GetPageName(formNo, i + 1);
                ScrollViewer scrollViewer = new ScrollViewer();
                scrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
                scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                SetupWorksheetBackgroundBrush(scrollViewer);
                scrollViewer.Content = CreatePageContent(wsName + "_" + (i + 1));
                sub.Content = scrollViewer;
                pages.Items.Add(sub);
            }
            root.Content = pages;

            int index = GetTabItemIndexPos(formNo, multNo, wsName, tabCtrl);
            if (index < 0 || index > tabCtrl.Items.Count)
            {
                index = tabCtrl.Items.Count;
            }
            tabCtrl.Items.Insert(index, root);
            UpdateZoom();
        }

        /// <summary>
        /// The host of a page's template, as the pages walk it up from their root canvas: a
        /// Viewbox holding a Canvas that holds a ContentControl showing the template, a
        /// ControlTemplate as its template (the page's canvas is then its templated child) or a
        /// DataTemplate as its content template. The Canvas takes the page's size unless the page
        /// sets its own; the zoom scales the Viewbox. Null when the window has no such template.
        /// </summary>
        private FrameworkElement CreatePageContent(string templateName)
        {
            object template = MainWindow.TryFindResource(templateName);
            ContentControl page = new ContentControl();
            if (template is ControlTemplate)
            {
                page.Template = (ControlTemplate)template;
            }
            else if (template is DataTemplate)
            {
                page.ContentTemplate = (DataTemplate)template;
                page.Content = templateName;
            }
            else
            {
                return null;
            }
            Canvas canvas = new Canvas();
            canvas.SetBinding(FrameworkElement.WidthProperty, new Binding("ActualWidth") { Source = page });
            canvas.SetBinding(FrameworkElement.HeightProperty, new Binding("ActualHeight") { Source = page });
            canvas.Children.Add(page);
            Viewbox viewbox = new Viewbox();
            viewbox.Stretch = Stretch.None;
            viewbox.Child = canvas;
            return viewbox;
        }

        /// <summary>
        /// The position of a new tab in the tab control; the program sorts its forms.
        /// </summary>
        public virtual int GetTabItemIndexPos(long formNo, long multNo, string tabItemName_1, TabControl tmpTabCtrl)
        {
            return tmpTabCtrl.Items.Count;
        }

        /// <summary>
        /// The header of the form instance's tab; the program names its forms.
        /// </summary>
        public virtual string GetTabItemToWorksheetText(long formNo, long multNo)
        {
            return CoreInfo.ApplicationInfo.FormInfo.GetVisualFormName(CoreInfo.ApplicationInfo.FormInfo.GetWorksheetName(formNo));
        }

        public virtual void DeleteTabItemToWorksheet(long formNo, long multNo)
        {
            DeleteTabItemToWorksheet(formNo, multNo, "form_tab");
        }

        public void DeleteTabItemToWorksheet(long formNo, long multNo, string tabCtrlName)
        {
            TabControl tabCtrl = FindInMainWindow(tabCtrlName) as TabControl;
            TabItem tabItem = FindTabItemToWorksheet(formNo, multNo, tabCtrlName);
            if (tabCtrl != null && tabItem != null)
            {
                tabCtrl.Items.Remove(tabItem);
            }
        }

        /// <summary>
        /// Removes the tabs of every form instance.
        /// </summary>
        public void DeleteTabItemsToWorksheet()
        {
            foreach (string name in new string[] { "form_tab", "general_tab" })
            {
                TabControl tabCtrl = FindInMainWindow(name) as TabControl;
                if (tabCtrl != null)
                {
                    tabCtrl.Items.Clear();
                }
            }
        }

        /// <summary>
        /// Builds the tabs again from the forms of the model.
        /// </summary>
        public virtual void RecreateTabItemsToWorksheet()
        {
            DeleteTabItemsToWorksheet();
            foreach (object item in FormModel.Formlist)
            {
                Form form = item as Form;
                if (form != null)
                {
                    CreateTabItemToWorksheet(form.FormNo, form.MultNo);
                }
            }
        }

        public void UpdateTabItemToWorksheetText(long formNo, long multNo, string tabCtrlName)
        {
            TabItem tabItem = FindTabItemToWorksheet(formNo, multNo, tabCtrlName);
            if (tabItem != null)
            {
                tabItem.Header = CreateTabItemToWorksheetHeader(formNo, multNo);
            }
        }

        /// <summary>
        /// A form tab's header: a Grid holding the tab's text, whose tooltip the program sets
        /// when the mouse enters it.
        /// </summary>
        private Grid CreateTabItemToWorksheetHeader(long formNo, long multNo)
        {
            Grid header = new Grid();
            TextBlock text = new TextBlock();
            text.Text = GetTabItemToWorksheetText(formNo, multNo);
            header.Children.Add(text);
            header.MouseEnter += TabItemToFormMouseEnter;
            return header;
        }

        public virtual void UpdateTabItemToWorksheetStatus(long formNo, long multNo)
        {
            UpdateTabItemToWorksheetStatus(formNo, multNo, "form_tab");
        }

        /// <summary>
        /// Shows the form instance's state on its tab: a finished form in grey, a form with an
        /// error in red, and the remarks as tooltip.
        /// </summary>
        public void UpdateTabItemToWorksheetStatus(long formNo, long multNo, string tabCtrlName)
        {
            TabItem tabItem = FindTabItemToWorksheet(formNo, multNo, tabCtrlName);
            if (tabItem == null)
            {
                return;
            }
            Form form = FormModel.GetForm(formNo, multNo);
            CoreWarningManager.WarningManager.FormWarningType type = CoreWarningManager.WarningManager.Instance.GetWarningType(formNo, multNo);
            string tooltip = CoreWarningManager.WarningManager.Instance.GetWarningTooltip(formNo, multNo);
            tabItem.ToolTip = tooltip.Length > 0 ? tooltip : null;
            if (type == CoreWarningManager.WarningManager.FormWarningType.Error)
            {
                tabItem.Foreground = Brushes.Red;
            }
            else if (form != null && form.Finished)
            {
                tabItem.Foreground = Brushes.Gray;
            }
            else
            {
                tabItem.ClearValue(Control.ForegroundProperty);
            }
        }

        /// <summary>
        /// Shows a message in the part's tab while its tab control holds no form.
        /// </summary>
        public void UpdateNothingAddedMessageOnTab(TabItem tabItem)
        {
            TabControl tabCtrl = tabItem.Content as TabControl;
            if (tabCtrl == null)
            {
                return;
            }
            if (tabCtrl.Items.Count == 0)
            {
                tabItem.ToolTip = "Inga blanketter har lagts till.";
            }
            else
            {
                tabItem.ToolTip = null;
            }
        }

        public virtual void TabItemToFormMouseEnter(object sender, MouseEventArgs e)
        {
        }

        public void SetupTabItemVisibility(string tabItemName, Visibility visibility)
        {
            UIElement element = FindInMainWindow(tabItemName) as UIElement;
            if (element != null)
            {
                element.Visibility = visibility;
            }
        }

        public void SetupTabItemsVisibility(TabItemsSetup setup)
        {
            foreach (string name in new string[] { "GENERAL", "FORM", "OVRIGA" })
            {
                bool shown = setup == TabItemsSetup.FileIsOpen && !CoreInfo.ApplicationInfo.FormInfo.IsRootTabHidden(name);
                SetupTabItemVisibility(name, shown ? Visibility.Visible : Visibility.Collapsed);
            }
            if (setup == TabItemsSetup.NoTabVisible)
            {
                TabItem start = FindInMainWindow("START") as TabItem;
                if (start != null)
                {
                    start.IsSelected = true;
                }
            }
        }

        /// <summary>
        /// Makes sure the form instance has its tab; the position argument is not used, the
        /// program's order places the tab. The program then adds what it makes with a form (its
        /// declaration type, from the return's main form).
        /// </summary>
        public void CreateGUIForm(long formNo, long pageNo, long fieldNo, long multNo, long position = -1)
        {
            if (FindTabItemToWorksheet(formNo, multNo) == null)
            {
                CreateTabItemToWorksheet(formNo, multNo);
            }
            ProcessCreateFormControl(pageNo, fieldNo, multNo);
        }

        /// <summary>
        /// Shows the form instance; the program chooses how each kind of form is shown.
        /// </summary>
        public virtual bool ShowForm(long formNo, long multNo)
        {
            return ShowForm(formNo, 0, 0, multNo) != 0;
        }

        /// <summary>
        /// Shows a page of a form instance, creating the form when the model lacks it: its tab is
        /// selected and the page's sub tab (the first page for page number 0). fieldNo, when set,
        /// is the control that gets the focus. Returns 1 when shown, 0 when the form has no tab.
        /// </summary>
        public int ShowForm(long formNo, long pageNo, long fieldNo, long multNo)
        {
            if (FormModel.GetForm(formNo, multNo) == null)
            {
                CreateForm(formNo, multNo, true);
            }
            CreateGUIForm(formNo, pageNo, fieldNo, multNo, -1);
            TabItem root = FindTabItemToWorksheet(formNo, multNo);
            if (root == null)
            {
                return 0;
            }
            FieldNo = fieldNo;
            SetupTabItemsVisibility(TabItemsSetup.FileIsOpen);
            TabControl tabCtrl = root.Parent as TabControl;
            TabItem part = tabCtrl != null ? tabCtrl.Parent as TabItem : null;
            if (part != null)
            {
                part.IsSelected = true;
            }
            root.IsSelected = true;
            TabControl pages = root.Content as TabControl;
            if (pages != null)
            {
                foreach (object item in pages.Items)
                {
                    TabItem sub = item as TabItem;
                    if (sub != null && (pageNo == 0 || TagToLong(sub.Tag) == pageNo))
                    {
                        sub.IsSelected = true;
                        break;
                    }
                }
            }
            UpdateGUI(formNo, multNo);
            return 1;
        }

        /// <summary>
        /// Shows a dialog form in a window of its own, size 0 x 0 meaning the size of its page.
        /// </summary>
        public void ShowDialog(long formNo, long multNo, double width, double height, DialogProperties content, DialogProperties paper, DialogProperties print)
        {
            if (FormModel.GetForm(formNo, multNo) == null)
            {
                CreateForm(formNo, multNo, true);
            }
            // The program's own dialog pages learn their page and copy before they are built. Each
            // page is a sub tab, as on a form's tab in the main window.
            CoreFormModel.Form form = FormModel.GetForm(formNo, multNo);
            string wsName = CoreInfo.ApplicationInfo.FormInfo.GetWorksheetName(formNo);
            TabControl pages = new TabControl();
            pages.TabStripPlacement = Dock.Bottom;
            for (long pageNo = form == null ? 0 : form.GetFirstPageNo(); pageNo != 0; pageNo = form.GetNextPageNo(pageNo))
            {
                CreateDialogCtrl(pageNo, 0, multNo);
                int page = (int)(pageNo - formNo * 1000) / 5 + 1;
                TabItem sub = new TabItem();
                sub.Tag = pageNo;
                sub.Header = CoreInfo.ApplicationInfo.FormInfo.GetPageName(formNo, page);
                ScrollViewer scrollViewer = new ScrollViewer();
                scrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
                scrollViewer.Content = CreatePageContent(wsName + "_" + page);
                sub.Content = scrollViewer;
                pages.Items.Add(sub);
            }
            Window dialog = new Window();
            dialog.Owner = MainWindow;
            dialog.Title = CoreInfo.ApplicationInfo.FormInfo.GetVisualFormName(wsName);
            dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            if (width > 0 && height > 0)
            {
                dialog.Width = width;
                dialog.Height = height;
            }
            else
            {
                dialog.SizeToContent = SizeToContent.WidthAndHeight;
            }
            dialog.Content = pages;
            // The dialog's form is the current one while it is open; the form in view is again
            // when it closes.
            long formNoBefore = FormNo;
            long multNoBefore = MultNo;
            long pageNoBefore = PageNo;
            FormNo = formNo;
            MultNo = multNo;
            PageNo = formNo * 1000;
            IsOtherWindowOpen = true;
            try
            {
                dialog.ShowDialog();
            }
            finally
            {
                IsOtherWindowOpen = false;
                FormNo = formNoBefore;
                MultNo = multNoBefore;
                PageNo = pageNoBefore;
            }
        }

        /// <summary>
        /// The form number of the worksheet that the sender (a control, a page or a tab) is
        /// part of, found from the names (or a Tag that names the worksheet, as the context panel's
        /// buttons carry) up its tree; 0 when none is known.
        /// </summary>
        public long ExtractFormNoFromSender(object sender)
        {
            DependencyObject element = sender as DependencyObject;
            while (element != null)
            {
                FrameworkElement frameworkElement = element as FrameworkElement;
                string tag = frameworkElement != null ? frameworkElement.Tag as string : null;
                if (!string.IsNullOrEmpty(tag) && CoreInfo.ApplicationInfo.FormInfo.GetWorksheetNo(tag) != 0)
                {
                    return CoreInfo.ApplicationInfo.FormInfo.GetWorksheetNo(tag);
                }
                if (frameworkElement != null && !string.IsNullOrEmpty(frameworkElement.Name))
                {
                    string[] parts = frameworkElement.Name.Split('_');
                    for (int count = parts.Length; count > 0; count--)
                    {
                        long formNo = CoreInfo.ApplicationInfo.FormInfo.GetWorksheetNo(string.Join("_", parts, 0, count));
                        if (formNo != 0)
                        {
                            return formNo;
                        }
                    }
                }
                DependencyObject parent = element is Visual ? VisualTreeHelper.GetParent(element) : null;
                element = parent ?? LogicalTreeHelper.GetParent(element);
            }
            return 0;
        }

        /// <summary>
        /// Whether a page that has loaded is to be joined to its form: only a page on a tab that
        /// is selected is, as a page of an unselected tab loads only while the tabs are rebuilt.
        /// </summary>
        public bool ProcessLoaded(object sender)
        {
            DependencyObject element = sender as DependencyObject;
            if (element == null)
            {
                return false;
            }
            while (element != null)
            {
                TabItem tabItem = element as TabItem;
                if (tabItem != null && !tabItem.IsSelected)
                {
                    return false;
                }
                DependencyObject parent = element is Visual ? VisualTreeHelper.GetParent(element) : null;
                element = parent ?? LogicalTreeHelper.GetParent(element);
            }
            return true;
        }

        /// <summary>
        /// A page of the form instance has loaded: it becomes the current form of the undo and
        /// navigation history and of the warnings.
        /// </summary>
        public void OnFormLoaded(long formNo, long multNo)
        {
            Form form = FormModel.GetForm(formNo, multNo);
            if (form != null && CoreEventManager.EventManager.Instance != null)
            {
                CoreEventManager.EventManager.Instance.SetCurrentForm(form);
            }
            CoreWarningManager.WarningManager.Instance.UpdateCurrentForm(formNo, multNo, PageNo);
            UpdateContextPanelLabel(formNo, multNo);
        }

        /// <summary>
        /// A page of the form instance is unloading: the control that has the focus on it is
        /// kept as the page's last focused field. When it is the page loaded last (the current
        /// form's canvas, swapped in by the program while the page unloads), that page is
        /// forgotten, so it is set up again when it is shown again; a page that has loaded in its
        /// place before this one unloads has another canvas and stays.
        /// </summary>
        public void OnFormUnloaded(long formNo, long multNo, Canvas canvas)
        {
            if (canvas == GetCurrentCanvas())
            {
                ResetLastFormLoaded();
            }
            FrameworkElement focused = Keyboard.FocusedElement as FrameworkElement;
            if (canvas == null || focused == null || CoreEventManager.EventManager.Instance == null || !canvas.IsAncestorOf(focused))
            {
                return;
            }
            string prefix = canvas.Name + "_";
            if (!focused.Name.StartsWith(prefix))
            {
                return;
            }
            long fieldNo = CoreMainForm.MainForm.ControlNoToFieldNo(focused.Name);
            long pageNo = PageNo != 0 && PageNo / 1000 == formNo ? PageNo : formNo * 1000;
            CoreEventManager.EventManager.Instance.SetLastFocusedElement(formNo, multNo, pageNo, CoreMainForm.MainForm.MakeControlNo(pageNo, fieldNo));
        }

        /// <summary>
        /// Lets the window show the form instance in view; the program updates its menus and
        /// panels.
        /// </summary>
        public virtual void UpdateGUI(long formNo, long multNo)
        {
        }

        /// <summary>
        /// Lets the page in view show the values of the form model again.
        /// </summary>
        public void UpdateCtrls()
        {
            if (CoreMainForm.MainForm.ShownForm != null)
            {
                CoreMainForm.MainForm.ShownForm.UpdateCtrls();
            }
        }

        /// <summary>
        /// Adds a new multiple of the form in view, with the first free multiple number, and
        /// shows it; none for a form that may have only one.
        /// </summary>
        public void CreateMult()
        {
            if (FormNo == 0 || !CoreInfo.ApplicationInfo.FormInfo.MultOK(FormNo))
            {
                return;
            }
            long multNo = 1;
            while (FormModel.GetForm(FormNo, multNo) != null)
            {
                multNo++;
            }
            if (CreateForm(FormNo, multNo, false) != null)
            {
                CreateGUIForm(FormNo, 0, 0, multNo);
                ShowForm(FormNo, multNo);
            }
        }

        /// <summary>
        /// Removes the multiple of the form in view and its tab, and shows the form's first
        /// multiple that is left; with none left, the program's worksheet handler shows what
        /// comes instead.
        /// </summary>
        public void DeleteMult()
        {
            long formNo = FormNo;
            long multNo = MultNo;
            if (formNo == 0 || FormModel.GetForm(formNo, multNo) == null)
            {
                return;
            }
            DeleteTabItemToWorksheet(formNo, multNo);
            DeleteForm(formNo, multNo, true);
            long firstMultNo = FormModel.GetFirstMultNo(formNo);
            if (firstMultNo != 0)
            {
                ShowForm(formNo, firstMultNo);
            }
            else
            {
                ShowWorksheetHandler(formNo);
            }
        }

        public void UpdateGUI()
        {
            UpdateGUI(FormNo, MultNo);
        }

        public virtual void UpdateContextPanelLabel(long formNo, long multNo)
        {
        }

        public virtual void ShowWorksheetHandler(long formNo)
        {
        }

        public virtual Canvas GetCurrentCanvas()
        {
            return null;
        }

        public virtual void ShowScaleSlider(bool show)
        {
        }

        public virtual void SetupWebBrowserBackgroundBrush(TabControl tabControl)
        {
        }

        public virtual void SetupWorksheetBackgroundBrush(ScrollViewer scrollViewer)
        {
        }

        public virtual void SetupWorksheetBorderBrush(TabControl tabControl)
        {
        }

        public virtual void SetupMainTabCtrlBrush(TabControl tabControl)
        {
        }

        public virtual void SetWorksheetAppearanceStatus(WorksheetAppearanceEnum appearance)
        {
            WorksheetAppearance = appearance;
        }

        public virtual void OpenBerakningshjalp(TextBox target)
        {
        }

        /// <summary>
        /// Shows the start page's online page, selecting the start tab (after a return is closed
        /// the forms' tab is still selected); the address's host is the one the setting
        /// "startpageserver" names, this machine when unset.
        /// </summary>
        public void InitWebBrowser(string url)
        {
            TabControl startTab = FindInMainWindow("start_tab") as TabControl;
            if (startTab == null || startTab.Items.Count == 0 || !ShowInternetPage())
            {
                return;
            }
            TabItem start = startTab.Items[0] as TabItem;
            if (start == null)
            {
                return;
            }
            WebBrowser browser = new WebBrowser();
            try
            {
                browser.Navigate(new Uri(PointAtServer(url, "startpageserver")));
            }
            catch (Exception ex) when (ex is UriFormatException || ex is InvalidOperationException || ex is System.Runtime.InteropServices.COMException)
            {
            }
            start.Content = browser;
            start.IsSelected = true;
            TabItem startRoot = FindInMainWindow("START") as TabItem;
            if (startRoot != null)
            {
                startRoot.IsSelected = true;
            }
            SetupWebBrowserBackgroundBrush(startTab);
        }

        /// <summary>
        /// The zoom of the forms follows the form slider, a factor (1 is 100 %), and the pages
        /// are placed as the worksheet appearance says: Width fits each page to the width of its
        /// tab, Left and Right put it at that side, any other appearance centres it.
        /// </summary>
        public void UpdateZoom()
        {
            RangeBase slider = FindInMainWindow("scaleSliderForm") as RangeBase;
            double scale = slider != null && slider.Value > 0 ? slider.Value : 1.0;
            foreach (string name in new string[] { "form_tab", "general_tab" })
            {
                TabControl tabCtrl = FindInMainWindow(name) as TabControl;
                if (tabCtrl == null)
                {
                    continue;
                }
                foreach (object rootItem in tabCtrl.Items)
                {
                    TabItem root = rootItem as TabItem;
                    TabControl pages = root != null ? root.Content as TabControl : null;
                    if (pages == null)
                    {
                        continue;
                    }
                    foreach (object subItem in pages.Items)
                    {
                        TabItem sub = subItem as TabItem;
                        ScrollViewer scrollViewer = sub != null ? sub.Content as ScrollViewer : null;
                        FrameworkElement page = scrollViewer != null ? scrollViewer.Content as FrameworkElement : null;
                        if (page != null)
                        {
                            double pageScale = scale;
                            double pageWidth = double.IsNaN(page.Width) ? page.ActualWidth : page.Width;
                            if (WorksheetAppearance == WorksheetAppearanceEnum.Width && pageWidth > 0 && scrollViewer.ViewportWidth > 0)
                            {
                                pageScale = scrollViewer.ViewportWidth / pageWidth;
                            }
                            page.HorizontalAlignment = WorksheetAppearance == WorksheetAppearanceEnum.Left ? HorizontalAlignment.Left
                                : WorksheetAppearance == WorksheetAppearanceEnum.Right ? HorizontalAlignment.Right : HorizontalAlignment.Center;
                            page.LayoutTransform = new ScaleTransform(pageScale, pageScale);
                        }
                    }
                }
            }
            TextBlock percent = FindInMainWindow("tbScaleSliderPercentText") as TextBlock;
            if (percent != null)
            {
                percent.Text = Math.Round(scale * 100) + " %";
            }
        }

        public void ScaleSliderFormValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            UpdateZoom();
        }

        /// <summary>
        /// The menu slider (the sender; the window also calls this without event arguments to
        /// apply the saved zoom) scales the ribbon.
        /// </summary>
        public void ScaleSliderValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            ScaleElement("ribbonPanel", ((RangeBase)sender).Value);
        }

        /// <summary>
        /// The two navigation pane sliders share this handler: the right one scales the right
        /// navigation bar, the left one the left.
        /// </summary>
        public void ScaleSliderNavPaneValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            RangeBase slider = (RangeBase)sender;
            ScaleElement(slider.Name == "scaleSliderRightNavPane" ? "nnbRight" : "nnbLeft", slider.Value);
        }

        private void ScaleElement(string name, double zoom)
        {
            FrameworkElement element = FindInMainWindow(name) as FrameworkElement;
            if (element != null && zoom > 0)
            {
                element.LayoutTransform = new ScaleTransform(zoom, zoom);
            }
        }

        /// <summary>
        /// Turns the debug information on or off; with update the pages in variables (or the
        /// program's active page) show each control's name as its tooltip.
        /// </summary>
        public void SetShowDebugInfo(bool show, bool update, List<object> variables)
        {
            showDebugInfo = show;
            if (!update)
            {
                return;
            }
            foreach (object variable in variables ?? GetDebugInfoVariables())
            {
                List<object> controls = new List<object>();
                GetAllControls(variable, ref controls);
                foreach (object control in controls)
                {
                    FrameworkElement element = control as FrameworkElement;
                    if (element != null && element.Name.Length > 0)
                    {
                        element.ToolTip = show ? element.Name : null;
                    }
                }
            }
        }

        /// <summary>
        /// Closes the program's main window.
        /// </summary>
        public void Close()
        {
            Window window = MainWindow;
            if (window != null)
            {
                window.Close();
            }
        }

        /// <summary>
        /// Opens a return from its save list: the model is emptied, the program reads the list
        /// and the tabs are built for its forms. changeFileName sets the file name to fileName and
        /// the title; without it (a backup restored into the open return) the title is left as it
        /// was.
        /// Returns false when the list cannot be read.
        /// </summary>
        public bool RecreateDocument(string fileName, List<object> list, string applicationName, bool changeFileName)
        {
            if (list == null)
            {
                return false;
            }
            DeleteTabItemsToWorksheet();
            ResetModel();
            // The program turns the file's parts into its objects (converting an older file) in
            // place, 0 basic data, 1 forms, 2 return data, 3 document settings, 4 tables; whether
            // the file may be opened is judged on these objects, and they become the return.
            if (GetLoadList(list, true) == null || !CanBeOpened(list))
            {
                return false;
            }
            BasInfo = list[0] as CoreInfo.BasInfo ?? BasInfo;
            FormModel = list[1] as FormModel ?? FormModel;
            AppData = list[2] as CoreInfo.AppData ?? AppData;
            DocSettings = list[3] ?? DocSettings;
            TableModel = list[4] as CoreTableModel.TableModel ?? TableModel;
            if (changeFileName)
            {
                FileName = fileName;
                if (MainWindow != null)
                {
                    MainWindow.Title = applicationName + " - " + System.IO.Path.GetFileNameWithoutExtension(FileName);
                }
            }
            IsInFile = true;
            IsDirty = false;
            RecreateTabItemsToWorksheet();
            return true;
        }

        /// <summary>
        /// The plain text of a text that a rich text box saved as RTF, for the client register;
        /// other text is returned as it is.
        /// </summary>
        public string FormatRichTextBoxForKlient(string text)
        {
            if (string.IsNullOrEmpty(text) || !text.StartsWith(@"{\rtf"))
            {
                return text ?? "";
            }
            System.Windows.Documents.FlowDocument document = new System.Windows.Documents.FlowDocument();
            System.Windows.Documents.TextRange range = new System.Windows.Documents.TextRange(document.ContentStart, document.ContentEnd);
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(text)))
            {
                range.Load(stream, DataFormats.Rtf);
            }
            return range.Text.TrimEnd('\r', '\n');
        }

        /// <summary>
        /// Adds every element below root (root included) to controls, through the logical tree
        /// and, for elements that are shown, the visual tree; each element once.
        /// </summary>
        public static void GetAllControls(object root, ref List<object> controls)
        {
            DependencyObject element = root as DependencyObject;
            if (element == null || controls.Contains(element))
            {
                return;
            }
            controls.Add(element);
            foreach (object child in LogicalTreeHelper.GetChildren(element))
            {
                GetAllControls(child, ref controls);
            }
            if (element is Visual)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
                {
                    GetAllControls(VisualTreeHelper.GetChild(element, i), ref controls);
                }
            }
        }

        /// <summary>
        /// The text box inside a date picker, where the date is typed.
        /// </summary>
        public static TextBox DateTimePicker_GetTextBox(object dateTimePicker)
        {
            if (dateTimePicker == null)
            {
                return null;
            }
            FrameworkElement element = dateTimePicker as FrameworkElement;
            if (element != null)
            {
                element.ApplyTemplate();
            }
            List<object> controls = new List<object>();
            GetAllControls(dateTimePicker, ref controls);
            foreach (object control in controls)
            {
                TextBox textBox = control as TextBox;
                if (textBox != null)
                {
                    return textBox;
                }
            }
            return null;
        }

        /// <summary>
        /// The plain text of a rich text box, without the paragraph end that it always holds.
        /// </summary>
        public static string GetRichTextBoxText(RichTextBox richTextBox)
        {
            if (richTextBox == null)
            {
                return "";
            }
            System.Windows.Documents.TextRange range = new System.Windows.Documents.TextRange(richTextBox.Document.ContentStart, richTextBox.Document.ContentEnd);
            string text = range.Text;
            if (text.EndsWith("\r\n"))
            {
                text = text.Substring(0, text.Length - 2);
            }
            return text;
        }
    }
}
