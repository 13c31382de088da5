using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using CoreFormModel;
using CoreInfo;
using CoreTableModel;
using CoreUtilities;

namespace CoreMain
{
    /// <summary>
    /// The kinds of business appendix (näringsbilaga) a return is made for.
    /// </summary>
    public enum TypeOfDeclaration
    {
        Naringsbilaga_1 = 1,
        Naringsbilaga_2,
        Naringsbilaga_3,
        Naringsbilaga_4
    }

    /// <summary>
    /// The program's shared state and the parts of the main window that every tax program has:
    /// the return being worked on (form model, tables, basic and application data, file name),
    /// the form, page, multiple and field in view, and the tabs that show the forms. A program
    /// derives from it (WinSkattMain) and fills in the virtual members.
    /// </summary>
    public partial class MainCore
    {
        /// <summary>
        /// How the worksheet is placed in the window. A window that takes over the view (the tax
        /// calculation) turns Appearance1, the full width, into Appearance2, centred, while it is
        /// open, and puts back what it found; Appearance3 is nothing to put back.
        /// </summary>
        public enum WorksheetAppearanceEnum
        {
            Width = 0,
            Default = 1,
            Left = 2,
            Right = 3,
            None = 4,
            NormalLine = 5,
            Definitive = 6,
            Antipated = 7,
            Appearance1 = Width,
            Appearance2 = Default,
            Appearance3 = None
        }

        /// <summary>
        /// Which of the main window's tabs are shown: only the start tab, or all of them while a
        /// return is open.
        /// </summary>
        public enum TabItemsSetup
        {
            NoTabVisible = 0,
            FileIsOpen = 1
        }

        /// <summary>
        /// How a dialog form is shown and printed.
        /// </summary>
        [Flags]
        public enum DialogProperties
        {
            Normal = 0,
            MsExcel = 1,
            FixedPaper = 2,
            VariablePaper = 4,
            PrintConfirm = 8,
            PrintDirect = 16
        }

        private static MainCore instance;

        private static bool isDirty = false;

        /// <summary>
        /// True while the return has changes that are not saved; the quick-access Save button
        /// follows it.
        /// </summary>
        public static bool IsDirty
        {
            get { return isDirty; }
            set
            {
                isDirty = value;
                if (ButtonSaveQAT != null)
                {
                    EnableButtonSaveQAT(value);
                }
            }
        }

        private static void EnableButtonSaveQAT(bool enable)
        {
            ((UIElement)ButtonSaveQAT).IsEnabled = enable;
        }

        /// <summary>
        /// True while a return is open in the program.
        /// </summary>
        public static bool IsInFile = false;

        /// <summary>
        /// True while the form pages show the names and numbers of their controls.
        /// </summary>
        public static bool showDebugInfo = false;

        /// <summary>
        /// True while the tabs are being refocused by the program; a control that loses the focus
        /// then is not stored as a user edit.
        /// </summary>
        public static bool Internal_FixingTabItemFocusBugs = false;

        /// <summary>
        /// The save button of the quick access toolbar.
        /// </summary>
        public static object ButtonSaveQAT;

        private FormModel formModel = new FormModel();
        private TableModel tableModel = new TableModel();
        private AppData appData = new AppData();
        private BasInfo basInfo = new BasInfo();
        private object mainWindow;
        private string fileName = "";
        private string applicationPath = "";
        private object docSettings;
        private object printHelper;
        private readonly Dictionary<string, bool> printForms = new Dictionary<string, bool>();

        public MainCore()
        {
        }

        /// <summary>
        /// The program's main object. The program sets it when it creates its own.
        /// </summary>
        public static MainCore Instance
        {
            get { return instance; }
            set { instance = value; }
        }

        /// <summary>
        /// The same object as Instance.
        /// </summary>
        public static MainCore MainInstance
        {
            get { return instance; }
        }

        public FormModel FormModel
        {
            get { return formModel; }
            set { formModel = value; }
        }

        public TableModel TableModel
        {
            get { return tableModel; }
            set { tableModel = value; }
        }

        public AppData AppData
        {
            get { return appData; }
            set
            {
                appData = value;
                SetRootAppData(value);
            }
        }

        public BasInfo BasInfo
        {
            get { return basInfo; }
            set
            {
                basInfo = value;
                SetRootBasInfo(value);
            }
        }

        /// <summary>
        /// The program's document settings (print and layout choices of the return).
        /// </summary>
        public object DocSettings
        {
            get { return docSettings; }
            set { docSettings = value; }
        }

        /// <summary>
        /// The file the return is saved in; "" for a return not yet saved.
        /// </summary>
        public string FileName
        {
            get { return fileName; }
            set
            {
                fileName = value ?? "";
                SetRootFileName(fileName);
            }
        }

        /// <summary>
        /// The folder the program runs from.
        /// </summary>
        public string ApplicationPath
        {
            get
            {
                if (string.IsNullOrEmpty(applicationPath))
                {
                    applicationPath = AppDomain.CurrentDomain.BaseDirectory;
                }
                return applicationPath;
            }
            set { applicationPath = value; }
        }

        public WorksheetAppearanceEnum WorksheetAppearance { get; set; } = WorksheetAppearanceEnum.Default;

        /// <summary>
        /// The form, page, multiple and field in view. A FieldNo set before a page loads is the
        /// control that gets the focus when it has loaded.
        /// </summary>
        public long FormNo { get; set; }
        public long PageNo { get; set; }
        public long MultNo { get; set; }
        public long FieldNo { get; set; }

        /// <summary>
        /// True while a window of its own (a guide or dialog) is open over the main window.
        /// </summary>
        public bool IsOtherWindowOpen { get; set; }

        public bool IsDotNetFrameWork45 { get; set; }

        /// <summary>
        /// Called by FileSerializer (by reflection) while a file is saved or loaded; progress
        /// goes from 0 to 1 and type tells "Save" or "Load". The program shows it in its loading
        /// dialog when one is open.
        /// </summary>
        public static string Reflection_FileSerializerProgressChanged(double progress, string type)
        {
            if (instance != null)
            {
                instance.FileSerializerProgressChanged(progress, type);
            }
            return "";
        }

        /// <summary>
        /// Shows the progress of a save or load in the loading dialog, when one is open. No
        /// dialog can be open while the window framework is not loaded.
        /// </summary>
        public virtual void FileSerializerProgressChanged(double progress, string type)
        {
            if (!IsWindowFrameworkLoaded())
            {
                return;
            }
            ShowProgressInLoadingDlg(progress);
        }

        private static bool IsWindowFrameworkLoaded()
        {
            foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.GetName().Name == "PresentationFramework")
                {
                    return true;
                }
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ShowProgressInLoadingDlg(double progress)
        {
            if (CoreSharedResources.Dialogs.LoadingDlg.IsOpen())
            {
                CoreSharedResources.Dialogs.LoadingDlg.SetCurrentElement((int)(progress * CoreSharedResources.Dialogs.LoadingDlg.NumberOfElements));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetRootAppData(AppData value)
        {
            CoreSharedResources.ApplicationRoot.AppData = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetRootBasInfo(BasInfo value)
        {
            CoreSharedResources.ApplicationRoot.BasInfo = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetRootFileName(string value)
        {
            CoreSharedResources.ApplicationRoot.FileName = value;
        }

        /// <summary>
        /// The settings stored under the given key of the current user's registry.
        /// </summary>
        public ModifyRegistry GetRegistry(string subKey)
        {
            ModifyRegistry registry = new ModifyRegistry();
            registry.BaseRegistryKey = Microsoft.Win32.Registry.CurrentUser;
            registry.SubKey = subKey;
            return registry;
        }

        /// <summary>
        /// The registry of the crash reporter; the program names its own key.
        /// </summary>
        public virtual ModifyRegistry GetRegistryForSkickaKrashfil()
        {
            return GetRegistry(@"Software\" + CoreInfo.ApplicationInfo.PROGRAM_NAME);
        }

        /// <summary>
        /// A folder of the program's own under the user's temporary folder; it is created when
        /// missing.
        /// </summary>
        public string GetTemporaryFileDirectory()
        {
            string path = Path.Combine(Path.GetTempPath(), "WinSkatt");
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            return path;
        }

        /// <summary>
        /// Whether the form instance (form number and internal enclosure number) is printed with
        /// the return; a form that has not been chosen away is printed.
        /// </summary>
        public bool GetPrintForm(long formNo, long enclNoInternal)
        {
            bool print;
            if (printForms.TryGetValue(formNo + "-" + enclNoInternal, out print))
            {
                return print;
            }
            return true;
        }

        public void SetPrintForm(long formNo, long enclNoInternal, bool print)
        {
            printForms[formNo + "-" + enclNoInternal] = print;
        }

        /// <summary>
        /// The print marks by "formNo-enclNoInternal"; the program keeps them with the return in
        /// its document settings.
        /// </summary>
        public Dictionary<string, bool> PrintMarks
        {
            get { return printForms; }
        }

        /// <summary>
        /// Empties the return: the forms and their print choices, the rows of the tables (their
        /// columns stay), the client's basic data, the view and the undo history.
        /// </summary>
        public void ResetModel()
        {
            if (formModel != null)
            {
                formModel.ResetModel();
            }
            tableModel.ResetTables(new System.Collections.ArrayList());
            basInfo.ResetBasInfo();
            printForms.Clear();
            FormNo = 0;
            PageNo = 0;
            MultNo = 0;
            FieldNo = 0;
        }

        /// <summary>
        /// Creates a form instance in the model with its pages. Returns the form that already
        /// exists under the form and multiple number, if any.
        /// </summary>
        public Form CreateForm(long formNo, long multNo, long enclNoInternal, long enclNoExternal, string link, long serieNo, long type)
        {
            Form form = formModel.GetForm(formNo, multNo);
            if (form != null)
            {
                return form;
            }
            form = formModel.CreateForm(formNo, multNo, enclNoInternal, enclNoExternal, link, serieNo, type);
            IsDirty = true;
            return form;
        }

        /// <summary>
        /// Creates a form instance with the next free enclosure numbers of its serie. The program
        /// adds the forms that it belongs to.
        /// </summary>
        public virtual Form CreateForm(long formNo, long multNo, bool createParents)
        {
            Form form = formModel.GetForm(formNo, multNo);
            if (form != null)
            {
                return form;
            }
            long serieNo = 1;
            return CreateForm(formNo, multNo, formModel.GetLastEnclNoInternal(serieNo) + 1, formModel.GetLastEnclNoExternal(serieNo) + 1, "", serieNo, formModel.Type);
        }

        /// <summary>
        /// Removes a form instance from the model.
        /// </summary>
        public virtual void DeleteForm(long formNo, long multNo, bool silent = false)
        {
            formModel.DeleteForm(formNo, multNo);
            IsDirty = true;
        }

        /// <summary>
        /// The number of pages of the form: that of an instance in the model, else the number of
        /// page templates the main window holds for it.
        /// </summary>
        public long GetFormNoOfPages(long formNo)
        {
            long multNo = formModel.GetFirstMultNo(formNo);
            Form form = formModel.GetForm(formNo, multNo);
            if (form != null && form.NoOfPages > 0)
            {
                return form.NoOfPages;
            }
            return CountPageTemplates(formNo);
        }

        /// <summary>
        /// The save list of the whole return; the program builds it.
        /// </summary>
        public virtual List<object> GetSaveList(bool showLoadingDialog = false)
        {
            return new List<object>();
        }

        /// <summary>
        /// Reads a loaded save list into the program and returns it as read, or null when it
        /// cannot be read; the program does the reading.
        /// </summary>
        public virtual List<object> GetLoadList(List<object> values, bool openToApplication = true)
        {
            return values;
        }

        /// <summary>
        /// Whether a loaded file can be opened by this version of the program.
        /// </summary>
        public virtual bool CanBeOpened(List<object> openList)
        {
            return openList != null;
        }

        /// <summary>
        /// The file name for a file of the given type (extension) made from the return.
        /// </summary>
        public virtual string GetFileName(string fileType, string aCustomNo = null, string aName = null, string aPersonNo = null, string aRakenAr = null)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return "";
            }
            return Path.ChangeExtension(fileName, fileType);
        }

        /// <summary>
        /// The text of an imported SRU value as the form shows it; the program formats its own
        /// fields.
        /// </summary>
        public virtual string HandleFormatImportSRU(string aFormName, long aSruNo, string aText)
        {
            return aText;
        }

        /// <summary>
        /// Values shown with the debug information; the program adds its active page.
        /// </summary>
        public virtual List<object> GetDebugInfoVariables()
        {
            return new List<object>();
        }

        /// <summary>
        /// Forgets the last loaded page so that the next load of it is handled in full.
        /// </summary>
        public virtual void ResetLastFormLoaded()
        {
        }

        /// <summary>
        /// Whether the start page shows the online page.
        /// </summary>
        public virtual bool ShowInternetPage()
        {
            return true;
        }

        /// <summary>
        /// Whether the page of the form draws the lines of its paper form.
        /// </summary>
        public virtual bool CanvasContainPathParam(long formNo)
        {
            return false;
        }

        public virtual void ProcessCreateFormControl(long pageNo, long fieldNo, long multNo)
        {
        }

        /// <summary>
        /// Creates the form instance of a dialog page; false when the page is no dialog.
        /// </summary>
        public virtual bool CreateDialogCtrl(long pageNo, long fieldNo, long multNo)
        {
            return false;
        }

        /// <summary>
        /// The text of the whole exception and its inner exceptions, numbered from count + 1,
        /// after a header that names the program and its version.
        /// </summary>
        public void GetFullExceptionText(Exception e, ref string exceptionText, ref int count, string applicationName, string programVersion)
        {
            if (count == 0)
            {
                exceptionText += DateTime.Now.ToString() + Environment.NewLine;
                exceptionText += "Program: " + applicationName + " " + programVersion + Environment.NewLine;
            }
            for (Exception current = e; current != null; current = current.InnerException)
            {
                count++;
                string tabs = new string('\t', count - 1);
                exceptionText += tabs + "*** Exception Level " + count + " ***" + Environment.NewLine;
                exceptionText += tabs + "ExceptionType: " + current.GetType().Name + Environment.NewLine;
                exceptionText += tabs + "Message: " + current.Message + Environment.NewLine;
                exceptionText += tabs + "Source: " + current.Source + Environment.NewLine;
                exceptionText += tabs + "StackTrace: " + current.StackTrace + Environment.NewLine;
                exceptionText += tabs + "TargetSite: " + current.TargetSite + Environment.NewLine;
            }
        }

        /// <summary>
        /// Writes the exception and its inner exceptions to ErrorLog.txt in the program's
        /// temporary folder.
        /// </summary>
        public void LogException(Exception e)
        {
            try
            {
                string text = "";
                int count = 0;
                GetFullExceptionText(e, ref text, ref count, CoreInfo.ApplicationInfo.PROGRAM_NAME, "");
                File.AppendAllText(Path.Combine(GetTemporaryFileDirectory(), "ErrorLog.txt"), Environment.NewLine + text);
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
