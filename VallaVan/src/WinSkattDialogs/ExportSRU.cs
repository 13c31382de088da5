/*
 * Lists the .sk3 declaration files in the configured data folder in a modal WPF dialog, lets the
 * user filter and mark them, and writes the marked ones into the BLANKETTER.SRU and INFO.SRU
 * export files. SRULista scans the folder once into fullDataTable, either from the metadata store
 * or by opening each file. SorteraUt then copies the rows that pass the current filters into
 * currentTable, which is what the list shows. Every mark toggle writes column 5 in both tables,
 * finding the full-table copy by its file-name primary key, so marks survive re-filtering.
 * DoExportSRU walks the marked rows of currentTable, exports each file, stamps the source file
 * through SetStatusAndDateExported and mirrors the new status and date into fullDataTable. Callers
 * go through Open so that Initialize runs before the window is shown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Microsoft.Win32;
using CoreFormModel;
using WinSkattExportSRU;
using DocumentSettings;
using static Forms.P_BILAGEHANTERARE;
using static WinSkattDialogs.GeneralDialogFunctions;
using static WinSkatt.Guides.GeneralGuideFunctions;
using CoreTableModel;
using WinSkattInfo;
using CoreInfo;
using WinSkattMainClass;
using WinSkattFaab;
using CoreSharedResources;
using CoreSharedResources.Dialogs;
using CoreUtilities;
using CoreConversionManager;
using CoreDataBase;
using CoreCommonTypes;
using CorePrintEngine;

namespace WinSkattDialogs
{
    /// <summary>
    /// Interaction logic for ExportSRU.xaml
    /// </summary>
    public partial class ExportSRU : Window
    {
        /// <summary>
        /// Holds every listed file, one row each, keyed on the file name in column 8. SRULista
        /// builds it; SorteraUt only filters it and never rebuilds it, so marks and exported dates
        /// written here persist while the filters change.
        /// </summary>
        DataTable fullDataTable;
        /// <summary>
        /// Filtered clone of fullDataTable that the list is bound to. Counting, MarkAll and
        /// DoExportSRU all iterate this table, so a row that the current filter hides is neither
        /// counted nor exported, even if its full-table copy is still marked.
        /// </summary>
        DataTable currentTable;
        /// <summary>
        /// Static, so code can read it after the dialog has closed. It starts true, only Ok sets it
        /// to false, and nothing in this class sets it back to true.
        /// </summary>
        public static Boolean Cancel = true;
        /// <summary>
        /// True when a generic database connection could be obtained. It gates the status prompts
        /// in SRULista and the app-data update in SetStatusAndDateExported.
        /// </summary>
        Boolean dbConnected;

        /// <summary>
        /// OnStartUp
        /// </summary>
        public ExportSRU()
        {

            InitializeComponent();

            /* Manage zoom */
            DialogZoomManager.Instance.Initialize(this);    
        }

        /// <summary>
        /// WindowLoaded
        /// </summary>
        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            DialogInitializeManager.Add(this);
        }

        /// <summary>
        /// WindowInitialized
        /// </summary>
        private void WindowInitialized(System.Object sender, EventArgs e)
        {
            /* Set the owner of the window */
            if (WinSkattMain.Instance.MainWindow.OwnedWindows.Count == 0) this.Owner = WinSkattMain.Instance.MainWindow;
            else this.Owner = WinSkattMain.Instance.MainWindow.OwnedWindows[WinSkattMain.Instance.MainWindow.OwnedWindows.Count - 1];
        }

        /// <summary>
        /// WindowClosed
        /// </summary>
        //
        // Called after this window has been closed
        //
        void WindowClosed(object sender, EventArgs e)
        {
            /* Remove zoom handler */      
            DialogZoomManager.Instance.Deinitialize(this);
        }

        /// <summary>
        /// Open
        /// </summary>
        public static void Open()
        {
            var dlg = new ExportSRU();
            // Initialize must run before ShowDialog, because ShowDialog blocks until the window
            // closes; without it the list, the path box and the filters would stay empty.
            dlg.Initialize();
            // ShowDialog returns only after the window has closed, so code that runs after Open
            // sees the final value of Cancel.
            dlg.ShowDialog();
            dlg = null;
        }

        /// <summary>
        /// Initialize
        /// </summary>
        private void Initialize()
        {
                                    
            /* Set db connected variable */
            this.dbConnected = false;
            // dbConnected is set before SRULista runs, because SRULista drops its status-refresh
            // prompt when there is no connection.
            if (DataBase.GetGenericConnection(DataBase.GetDataBaseType()) != null) this.dbConnected = true;

            // Passing true lets SRULista offer, once per opening, to refresh statuses from the
            // database. Later rescans from the folder picker pass nothing, so they skip that
            // prompt.
            SRULista(true);  
            SetSokvag();
            // The default range runs from one year back to today. SorteraUt compares it with each
            // file's changed date, or with its exported date in the "Exporterade" view.
            DatumFran.Text = DateTime.Now.AddYears(-1).ToShortDateString();
            DatumTill.Text = System.DateTime.Now.ToShortDateString();
            // Both combo selections are set before SorteraUt runs, because SorteraUt reads both
            // selected items and casts the SorteraUt item to ComboBoxItem without a null check.
            ComboBox_Urval.SelectedIndex = 0;
            ComboBox_SorteraUt.SelectedIndex = 0;
            // The explicit call fills currentTable and binds the list even when setting the
            // indexes above raised no change event.
            SorteraUt(DatumFran.Text, DatumTill.Text);
        }


        /// <summary>
        /// GetRegValue
        /// </summary>
        private string GetRegValue(string subKey, string key)
        {
            // Reads from the current user's hive only; SetRegValue writes to the same hive.
            ModifyRegistry objRegistry = new CoreUtilities.ModifyRegistry();
            objRegistry.BaseRegistryKey = Microsoft.Win32.Registry.CurrentUser;
            objRegistry.SubKey = subKey;
            // A missing value comes back as an empty string instead of null, so callers can
            // compare with "" and call string methods on the result directly. The value is read
            // once for this test and once more for the return.
            if (objRegistry.Read(key) == null) return "";

            return objRegistry.Read(key);
        }

        /// <summary>
        /// SetRegValue
        /// </summary>
        private void SetRegValue(string subKey,string key, string value)
        {
            ModifyRegistry objRegistry = new CoreUtilities.ModifyRegistry();
            objRegistry.BaseRegistryKey = Microsoft.Win32.Registry.CurrentUser;
            objRegistry.SubKey = subKey ;
            // The value is written at once. Btn_bladdra relies on this, because SetSokvag and
            // SRULista read the folder back from the registry right after.
            objRegistry.Write(key, value);
        }

        /// <summary>
        /// SetSokvag
        /// </summary>
        private void SetSokvag()
        {
            /* Läs i var blanketterna och infoblanketterna finns lagrade */
            string ssKalla = GetRegValue("Software\\BL\\BL Skatt\\BL Skatt besk 2013\\mappar\\data", "data");
                    
            /* Shorten if too long */
            if (ssKalla.Length > 55)
            {
                // Paths longer than 55 characters keep only their last 55, behind "...", so the
                // end of the path stays visible. A 70-character path loses its first 15
                // characters. The tooltip always carries the full path.
                tb_sokvag.Text = "..." + ssKalla.Substring(ssKalla.Length - 55); 
                tb_sokvag.ToolTip = ssKalla;
            }
            else
            {
                tb_sokvag.Text = ssKalla;
                tb_sokvag.ToolTip = ssKalla;
                
            }
        }

        /// <summary>
        /// SetStatusAndDateExported
        /// </summary>
        /// <returns></returns>
        private void SetStatusAndDateExported(string fileName, Boolean setTillSKM)
        {
            // Every exception in this method is caught and ends the update without a message.
            // DoExportSRU still updates its list row afterwards, because it does not learn whether
            // this method succeeded.
            try
            {
                // These empty containers are passed by reference for GetObjectsFromFile to fill.
                // The last argument is false here, as in SRULista's scan, while DoExportSRU passes
                // true.
                BasInfo objBasInfo = new BasInfo();
                FormModel objFormModel = new FormModel();
                WinSkattAppData objWinSkattAppData = new WinSkattAppData();
                WinSkattDocSettings objWinSkattDocSettings = new WinSkattDocSettings();
                TableModel objTableModel = new TableModel();
                List<ForetagFAAB> objListFetagFAAB = new List<ForetagFAAB>();
                List<DeklarationObjects> objDeklarationObjectsList = new List<DeklarationObjects>();

                /* Get obj from file */
                if (WinSkattMain.Instance.GetObjectsFromFile(
                  fileName,
                  ref objBasInfo,
                  ref objFormModel,
                  ref objWinSkattAppData,
                  ref objWinSkattDocSettings,
                  ref objTableModel,
                  ref objListFetagFAAB,
                  ref objDeklarationObjectsList,
                  false))
                {
                    /* Save existing file, with changed status or date */
                    /* Spara latest file date */
                    FileInfo info = new FileInfo(fileName);
                    // The last-write time is captured before the save so it can be put back. When
                    // files are opened directly, the list's changed column comes from this time,
                    // so restoring it keeps an export from showing up as an edit.
                    DateTime exFileTime = info.LastWriteTime;

                    /* Ändra status om vi har valt göra så */
                    if (setTillSKM == true)
                    {
                        // "8" is the code that GetStatus turns into "Lämnad till SKV". The date
                        // handed in is today's date in the short date format.
                        objWinSkattAppData.Status = "8";
                        objWinSkattAppData.DatumTillSKM = DateTime.Today.Date.ToShortDateString();
                    }

                    /* Ändra datum */
                    objWinSkattAppData.SRULamnad = true;
                    // The SRU flag and its date are set on every call, whether or not the status
                    // was changed.
                    objWinSkattAppData.DatumSRULamnad = DateTime.Today.Date.ToShortDateString();

                    /* Save */
                    WinSkattMain.Instance.SaveObjectsToFile(
                        fileName,
                        objBasInfo,
                        objFormModel,
                        objWinSkattAppData,
                        objWinSkattDocSettings,
                        objTableModel,
                        objListFetagFAAB,
                        objDeklarationObjectsList);

                    /* Restore file date */
                    info.LastWriteTime = exFileTime;

                    /* Also update in Meta-file, since the fileobjects doesn't this text */
                    WinSkattMain.deklarationFileMetaDataReader mdReader = new WinSkattMain.deklarationFileMetaDataReader();
                    // The metadata store is refreshed only when its file already exists in the
                    // document's folder. This lets the fast listing in SRULista show the new
                    // status and date without opening the document.
                    if (File.Exists(info.Directory + "\\" + mdReader.MetadataFileName()))
                    {
                        FileMetadataStore fileMetadata = null;
                        fileMetadata = new FileMetadataStore(info.Directory.ToString(),
                            ".sk3".Replace(".", ""), mdReader, false);
                        // The entry is created from the file after it was saved and after its
                        // write time was restored, so the stored values match what a full read
                        // would give.
                        fileMetadata.AddUpdateFileInfo(mdReader.CreateMetadataFromFile(info.FullName), true);
                        fileMetadata = null;
                    }

                    /* If database is connected, save appdata too */
                    if (dbConnected == false) return;

                    // Reached only with a database connection; without one, only the file and its
                    // metadata entry have been updated.
                    DataRow objDataRow;

                    /* Add user data to appdata table? Only for NotWK */
                    if (objWinSkattAppData.NotWK == true)
                    {
                        objDataRow = null;
                        // Only documents flagged NotWK have their database row updated. The row is
                        // looked up by person number under the "winskatt" key, and a missing row
                        // is skipped without a message.
                        objDataRow = DataBase.GetAppData(objBasInfo.PersonNo, "winskatt");
                        if (objDataRow != null)
                        {
                            /* Ändra status om vi har valt göra så */
                            if (setTillSKM == true)
                            {
                                // Mirrors the file changes. The database column for the date
                                // handed in is named DatumLamnadTillSKM, while the file property
                                // is DatumTillSKM.
                                objDataRow["Status"] = "8";
                                objDataRow["DatumLamnadTillSKM"] = DateTime.Today.Date.ToShortDateString();
                            }
                            objDataRow["SRULamnad"] = true;
                            objDataRow["DatumSRULamnad"] = DateTime.Today.Date.ToShortDateString();
                            // Writes the changed row back. It runs only for rows that were found,
                            // so no new row is ever created here.
                            DataBase.SetAppData(objDataRow);
                        }
                    }
                    objBasInfo = null;
                    objFormModel = null;
                    objWinSkattAppData = null;
                    objWinSkattDocSettings = null;
                    objTableModel = null;
                    objListFetagFAAB = null;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// SRULista
        /// </summary>
        private void SRULista(bool askStatus = false)
        {
            // In spite of its name, true means the user asked to overwrite the file statuses with
            // those from the database. It turns off the metadata shortcut, so each file is opened,
            // and each matching file is saved with the database values.
            var skipFetchingAppData = false;
            /* If no db login, no point in displaying these dialogs (if it is set in the settings) */
            if (askStatus == true && this.dbConnected == false) askStatus = false;
            
            CoreUtilities.ModifyRegistry objRegistry = null;
            
            if (askStatus == true)
            {
                objRegistry = WinSkattMainClass.WinSkattMain.Instance.GetRegistry("Software\\BL\\BL Skatt\\BL Skatt besk 2013\\installningar");
                
                // The prompt appears only when the setting "statusExportSRU" reads "1" and a
                // database connection exists. Both questions must be answered OK before
                // skipFetchingAppData becomes true; any other answer keeps the normal listing.
                bool statusExportSRU = objRegistry.Read("statusExportSRU") == "1";
                if (statusExportSRU)
                {
                    var response = QuickMessage.Show(
                        "Vill du uppdatera filerna med status från BL Klient, detta alternativ kan ta tid om du har många klienter?",
                        "BL Skatt 2013.13.106",
                        QuickMessage.Type.OkCancel, QuickMessage.Image.Question, false, "NEJ");
                    if (response == QuickMessage.ReturnValue.OK)
                    {
                        // The second question warns that the database statuses will replace those
                        // stored in the files, because the refresh below saves them into each
                        // file.
                        response = QuickMessage.Show(
                            "Är du säker? De status som finns i BL Klient på respektive kund kommer då att ersätta de statusfält som har satts i BL Skatt.",
                            "BL Skatt 2013.13.106",
                            QuickMessage.Type.OkCancel, QuickMessage.Image.Question, false, "NEJ");
                        if (response == QuickMessage.ReturnValue.OK)
                        {
                            skipFetchingAppData = true;
                        }
                    }
                }
            }
            
            // A new table is built on every call, so marks and exported dates shown before a
            // rescan are replaced by what the files or the metadata hold.
            fullDataTable = new DataTable("SRU");

            // Column order is relied on by index throughout: 0 org number, 1 name, 2 status text,
            // 3 changed date, 4 exported date, 5 marked for export, 6 submitted via SRU, 7
            // contains exportable forms, 8 file name, 9 row number, 10 period.
            string[] colNames = { "Orgnr", "Namn", "Status", "Ändrad", "Exporterad", "Exporteras", "LamnasViaSRU", "ContainsExportForms", "FilNamn", "Rad", "Period" };
            Object[] colTypes = { typeof(System.String), typeof(System.String), typeof(System.String), typeof(System.String), typeof(System.String), typeof(System.Boolean), typeof(System.Boolean), typeof(System.Boolean), typeof(System.String), typeof(System.Int32), typeof(System.String) };

            // colNames and colTypes are paired by position, so both arrays must keep the same
            // length and order.
            for (int i = 0; i < colTypes.Length; i++) fullDataTable.Columns.Add(colNames[i], (Type)colTypes[i]);

            DataColumn[] columns = new DataColumn[1];
            // The file name is the primary key, which Rows.Find uses everywhere to reach the
            // full-table copy of a shown row. The names are unique because all of them come from a
            // single folder.
            columns[0] = fullDataTable.Columns[8];
            fullDataTable.PrimaryKey = columns;

            fullDataTable.AcceptChanges();

            // These are parallel lists with one entry per readable .sk3 file at the same index.
            // Table rows are built from them only after the progress dialog has closed.
            List<String> OrgNrList = new List<String>();
            List<String> NamnList = new List<String>();
            List<String> StatusList = new List<String>();
            List<String> DatumList = new List<String>();
            List<String> DatumExpList = new List<String>();
            List<Boolean> ExporteraList = new List<Boolean>();
            List<Boolean> LamnasViaSRUList = new List<Boolean>();
            List<Boolean> ContainsExportFormsList = new List<Boolean>();
            List<String> FilnamnList = new List<String>();
            List<String> PeriodList = new List<String>();

            /* Load metadatafile if file exist that is current version and that the user have activated this function in preferences */
            FileMetadataStore fileMetadata = null;

            List<String> metadataList = new List<String>();
            
            objRegistry = CoreMain.MainCore.Instance.GetRegistry("Software\\BL\\BL Skatt\\BL Skatt besk 2013\\installningar");
            // The fast listing from the metadata store is used only when the setting
            // "usemetadatafile" reads "1" and no status refresh was requested. The refresh needs
            // the objects loaded from each file, which the metadata path does not provide.
            bool useMetadataFile = (objRegistry.Read("usemetadatafile") == "1") && !skipFetchingAppData;

            try
            {
                // The data folder is read from the registry on each call, so a folder just chosen
                // in Btn_bladdra is picked up.
                string defaultDir = GetRegValue("Software\\BL\\BL Skatt\\BL Skatt besk 2013\\mappar\\data", "data");

                if (useMetadataFile)
                {
                    WinSkattMain.deklarationFileMetaDataReader mdReader = new WinSkattMain.deklarationFileMetaDataReader();
                    // The store is opened on the data folder for the "sk3" extension; the leading
                    // dot is stripped from ".sk3" first.
                    fileMetadata = new FileMetadataStore(defaultDir,
                        ".sk3".Replace(".", ""), mdReader, false);
                }

                DateTime start = DateTime.Now;

                // Only the top level of the folder is scanned. The check below keeps names that
                // end in ".sk3" with exactly that case.
                string[] files = Directory.GetFiles(defaultDir);

                int i2 = 0;

                //Visa progressbar
                if (skipFetchingAppData == true)
                {
                    // The progress maximum is the count of every file in the folder, while the
                    // counter advances only for .sk3 files.
                    LoadingDlg.Open(files.Length , false, "Uppdaterar filer med status...");
                }
                else
                {
                    LoadingDlg.Open(files.Length, false, "Skapar lista med filer...");
                }

                foreach (string file in files)
                {
                    if (file.EndsWith(".sk3"))
                    {
                        FileInfo fi = new FileInfo(file);
                        // The full path is built from the folder and the file name, and the
                        // metadata store is queried with it.
                        string filename = fi.DirectoryName + "\\" + fi.Name;

                        // Every .sk3 path seen is collected, so after the scan the store can be
                        // given the exact set of files that exist now.
                        metadataList.Add(fi.FullName);

                        /* Läs från fil */
                        BasInfo objBasInfo = new BasInfo();
                        FormModel objFormModel = new FormModel();
                        WinSkattAppData objWinSkattAppData = new WinSkattAppData();
                        WinSkattDocSettings objWinSkattDocSettings = new WinSkattDocSettings();
                        TableModel objTableModel = new TableModel();
                        List<ForetagFAAB> objListFetagFAAB = new List<ForetagFAAB>();

                        List<DeklarationObjects> objDeklarationObjectsList = new List<DeklarationObjects>();

                        String orgNr = "";
                        String nameComp = "";
                        String statusFile = "";
                        String dateFile = "";
                        String dateExp = "";
                        Boolean lamnasViaSRU = false;
                        Boolean containsExportForms = false;
                        String period = "";

                        /* If we use metadatafile (and not appdata), we don't need to open the document and get its info in a costly manner */
                        if (useMetadataFile)
                        {
                            List<Object> objList = new List<object>();
                                /* Get obj from file */
                                objList = ((WinSkattMain.deklarationFileMetadata)fileMetadata.GetFileInfo(filename, true)).GetInfo();
                                orgNr = objList[1].ToString();
                                nameComp = objList[2].ToString();
                                statusFile = (objList[4].ToString() == "" ? "Ej Påbörjad" : GetStatus(objList[4].ToString()));
                                dateFile = objList[5].ToString();
                                lamnasViaSRU = objList[6].ToString() == "1" ? true : false;
                                dateExp = objList[7].ToString();
                                containsExportForms = (objList[8].ToString() == "1" ? true : false);
                                period = objList[9].ToString();
                              
                        }
                        else
                        {
                            try
                            {
                                // A file that cannot be read, whether the call returns false or
                                // throws, is skipped: it gets no row and no progress step.
                                if (WinSkattMain.Instance.GetObjectsFromFile(
                                    file,
                                    ref objBasInfo,
                                    ref objFormModel,
                                    ref objWinSkattAppData,
                                    ref objWinSkattDocSettings,
                                    ref objTableModel,
                                    ref objListFetagFAAB,
                                    ref objDeklarationObjectsList,
                                    false) == false) continue;
                            }
                            catch
                            {
                                continue;
                            }
                           
                            orgNr = objBasInfo.PersonNo;
                            nameComp = objBasInfo.Name;
                            statusFile = (objWinSkattAppData.Status == "" ? "Ej Påbörjad" : GetStatus(objWinSkattAppData.Status));
                            // The changed date is the file's last-write time. This is why every
                            // save in this class restores that time afterwards.
                            dateFile = System.IO.File.GetLastWriteTime(file).ToShortDateString();
                            // The exported date is shown with hyphens, the form that SorteraUt
                            // strips before comparing dates as numbers.
                            dateExp = CoreCommonTypes.Date.DateWithHyphen(objWinSkattAppData.DatumSRULamnad);
                            lamnasViaSRU = objWinSkattAppData.LamnasViaSRU;
                            containsExportForms = objWinSkattAppData.ContainsFormForExportSRU;
                            // The period comes from the accounting year and the person number. A
                            // trailing " INK1" is removed when the row is stored.
                            period = WinSkattMain.GetPeriod(objWinSkattAppData.RakenAr, objBasInfo.PersonNo, true);
                            
                        }
                        
                        DataRow objDataRow = null;
                        // Get status from BL Klient.
                        if (skipFetchingAppData && objWinSkattAppData.NotWK)
                        {
                            // Runs only during a status refresh and only for NotWK documents with
                            // an existing database row. objBasInfo is filled at this point,
                            // because a refresh never takes the metadata path.
                            if (DataBase.AppDataExist(objBasInfo.PersonNo, "winskatt"))
                            {
                                objDataRow = DataBase.GetAppData(objBasInfo.PersonNo, "winskatt");
                                if (objDataRow != null)
                                {
                                    // The shown status follows the database code, and the same
                                    // code is also written into the file's app data.
                                    statusFile = GetStatus(objDataRow["Status"].ToString());
                                    objWinSkattAppData.Status = objDataRow["Status"].ToString();
                                    dateExp = objDataRow["DatumSRULamnad"].ToString();
                                    objWinSkattAppData.DatumSRULamnad = dateExp;
                                    objWinSkattAppData.DatumPoborjad = objDataRow["DatumPaborjad"].ToString();
                                    objWinSkattAppData.DatumFardig = objDataRow["DatumFardig"].ToString();
                                    objWinSkattAppData.DatumHosKlient = objDataRow["DatumHosKlient"].ToString();
                                    objWinSkattAppData.DatumUnderskriven = objDataRow["DatumUnderskriven"].ToString();
                                    objWinSkattAppData.DatumTillSKM = objDataRow["DatumLamnadTillSKM"].ToString();
                                    objWinSkattAppData.DatumAnstandEnligtPlan = objDataRow["AnstandsDatumEnligtPlan"].ToString();
                                    objWinSkattAppData.DatumAnstandIndividuellt = objDataRow["AnstandsDatumIndividuellt"].ToString();

                                    /* Spara latest file date */
                                    DateTime exFileTime = fi.LastWriteTime;
                                    
                                    // Saves the document with the database values. The captured
                                    // write time is restored right after, so the changed column
                                    // and the date filter are not moved to today.
                                    WinSkattMain.Instance.SaveObjectsToFile(
                                        file,
                                        objBasInfo,
                                        objFormModel,
                                        objWinSkattAppData,
                                        objWinSkattDocSettings,
                                        objTableModel,
                                        objListFetagFAAB,
                                        objDeklarationObjectsList);

                                    /* Restore file date */
                                    fi.LastWriteTime = exFileTime;

                                    /* Also update in Meta-file, since the fileobjects doesn't this text */
                                    WinSkattMain.deklarationFileMetaDataReader mdReader = new WinSkattMain.deklarationFileMetaDataReader();
                                    // The same metadata refresh as in SetStatusAndDateExported,
                                    // done only when the store file exists in this folder.
                                    if (File.Exists(fi.Directory + "\\" + mdReader.MetadataFileName()))
                                    {
                                        FileMetadataStore fileMetadataa = null;
                                        fileMetadataa = new FileMetadataStore(fi.Directory.ToString(),
                                            ".sk3".Replace(".", ""), mdReader, false);
                                        fileMetadataa.AddUpdateFileInfo(mdReader.CreateMetadataFromFile(fi.FullName), true);
                                        fileMetadataa = null;
                                    }
                                }
                            }
                        }

                        // Update LoadingDlg so we can display progress.
                        LoadingDlg.SetCurrentElement(i2++);
                        
                        OrgNrList.Add(orgNr);
                        NamnList.Add(nameComp);
                        StatusList.Add(statusFile);
                        DatumList.Add(dateFile);
                        DatumExpList.Add(dateExp);
                        ExporteraList.Add(false);
                        LamnasViaSRUList.Add(lamnasViaSRU);
                        ContainsExportFormsList.Add(containsExportForms);
                        FilnamnList.Add(fi.Name);
                        // Strips the " INK1" suffix, so the period filters in SorteraUt and
                        // MarkAll compare plain values such as "P1".
                        PeriodList.Add(period.Replace(" INK1",""));
                    }
                }

                // Close LoadingDlg.
                LoadingDlg.ForceClose();

                // If the proces took to long time, make a suggestion that the user can use quick load instead. (Only when quick load is not activated.)
                TimeSpan laps = DateTime.Now - start;
                // The hint appears only when the scan took more than 10 seconds, files were opened
                // directly and no status refresh was requested, since the refresh cannot use the
                // fast listing.
                if (laps.TotalSeconds > 10 && useMetadataFile == false && skipFetchingAppData == false)
                {
                    QuickMessage.Show("Du kan snabba upp inläsningen genom att bocka för \n \"Använd snabbinläsning vid listning av dokument\" \n under Inställningar -> Övriga inställningar. ");
                }

                // The store is pruned and saved only when it was opened and at least one .sk3 file
                // was found.
                if (fileMetadata != null && (metadataList.Count() > 0))
                {
                    fileMetadata.CleanupList(metadataList);
                    fileMetadata.Save();
                }
            }
            catch (IOException e)
            {
                // Only IO failures are caught, for example a data folder that does not exist; the
                // exception text is shown. The rows gathered before the failure are still added
                // below.
                QuickMessage.Show(e.ToString());
            }

            for (int i = 0; i < DatumList.Count; i++)
            {
                // A file whose org number is an empty string gets no row. Its scan index is still
                // used up, so the row numbers in column 9 can have gaps until SorteraUt renumbers
                // them.
                if ((OrgNrList[i] == null) || OrgNrList[i] != "")
                {
                    DataRow row = fullDataTable.NewRow();

                    row[0] = OrgNrList[i];
                    row[1] = NamnList[i];
                    row[2] = StatusList[i];
                    row[3] = DatumList[i];
                    row[4] = DatumExpList[i];
                    // Every row starts unmarked after a scan.
                    row[5] = ExporteraList[i];
                    row[6] = LamnasViaSRUList[i];
                    row[7] = ContainsExportFormsList[i];
                    row[8] = FilnamnList[i];
                    // The row number counts from 1 in scan order; Sort and SorteraUt rewrite it
                    // later.
                    row[9] = i + 1;
                    row[10] = PeriodList[i];

                    fullDataTable.Rows.Add(row);
                }

            }
            OrgNrList.Clear();
            NamnList.Clear();
            StatusList.Clear();
            DatumList.Clear();
            DatumExpList.Clear();
            ExporteraList.Clear();
            LamnasViaSRUList.Clear();
            ContainsExportFormsList.Clear();
            FilnamnList.Clear();
            PeriodList.Clear();
            
            // Set datacontext for listview
            SRUList.DataContext = fullDataTable;
            // The full table is bound here until SorteraUt replaces the context with currentTable.
            SRUList.UpdateLayout();
        }

        /// <summary>
        /// GetStatus
        /// </summary>
        private string GetStatus(string status)
        {
            // Translates in both directions: a status code becomes its label and a label becomes
            // its code. For example, "8" gives "Lämnad till SKV" and "Klar" gives "1". Codes are
            // checked first, so a code is never returned for a code input.
            if (status == "32")
            {
                return "Ej påbörjad";
            }
            else if (status == "0")
            {
                return "Påbörjad";
            }
            else if (status == "1")
            {
                return "Klar";
            }
            else if (status == "8")
            {
                return "Lämnad till SKV";
            }
            else if (status == "4")
            {
                return "Underskriven";
            }
            else if (status == "2")
            {
                return "Hos klient";
            }

            if (status == "Ej påbörjad")
            {
                return "32";
            }
            else if (status == "Påbörjad")
            {
                return "0";
            }
            else if (status == "Klar")
            {
                return "1";
            }
            else if (status == "Lämnad till SKV")
            {
                return "8";
            }
            else if (status == "Underskriven")
            {
                return "4";
            }
            else if (status == "Hos klient")
            {
                return "2";
            }

            // Any other input, including an empty string, falls back to the label for not started.
            return "Ej påbörjad";
        }

        /// <summary>
        /// SRUListView_SelectionChanged
        /// </summary>
        private void SRUListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Each selection rebuilds the menu that ContextMenu_Closed throws away, and each call
            // adds another Closed handler.
            if (SRUCanvas.ContextMenu == null)  SRUCanvas.ContextMenu = new ActiproSoftware.Windows.Controls.Ribbon.Controls.ContextMenu();
            // The items are cleared so that the four entries are not added a second time when the
            // menu still exists from an earlier selection.
            SRUCanvas.ContextMenu.Items.Clear();
            SRUCanvas.ContextMenu.Closed += new RoutedEventHandler(ContextMenu_Closed);

            // All four items share the Mark handler, which tells them apart only by their header
            // text, so these headers and the strings in Mark must match exactly.
            MenuItem item = new MenuItem();
            item.Header = "Markera";
            item.Click += new RoutedEventHandler(Mark);
            SRUCanvas.ContextMenu.Items.Add(item);

            item = new MenuItem();
            item.Header = "Markera alla";
            item.Click += new RoutedEventHandler(Mark);
            SRUCanvas.ContextMenu.Items.Add(item);

            item = new MenuItem();
            item.Header = "Avmarkera";
            item.Click += new RoutedEventHandler(Mark);
            SRUCanvas.ContextMenu.Items.Add(item);

            item = new MenuItem();
            item.Header = "Avmarkera alla";
            item.Click += new RoutedEventHandler(Mark);
            SRUCanvas.ContextMenu.Items.Add(item);
        }

        /// <summary>
        /// ContextMenu_Closed
        /// </summary>
        private void ContextMenu_Closed(object sender, RoutedEventArgs e)
        {
            // Dropping the menu makes the next selection build a fresh one.
            SRUCanvas.ContextMenu = null;
        }

        /// <summary>
        /// UpdateSelectedCount
        /// </summary>
        private void UpdateSelectedCount()
        {
            int count = 0;

            // Counts only the marked rows of currentTable; marks on hidden rows in fullDataTable
            // are not included.
            for (int i = 0; i < currentTable.Rows.Count; i++)
            {
                DataRow row = currentTable.Rows[i];

                if ((bool)row[5]) count += 1;
            }

            // DoExportSRU later parses this text as the number of rows to export, so it must hold
            // a plain integer.
            tb_antal_mark.Text = count.ToString();

            if (count == 0)
            {
                // With nothing marked, both export buttons are disabled.
                Button_ViaFiloverforing.IsEnabled = false;
                Button_MobiltMedia.IsEnabled = false;
            }
            else
            {
                Button_ViaFiloverforing.IsEnabled = true;
                Button_MobiltMedia.IsEnabled = true;
            }
        }

        /// <summary>
        /// Mark
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Mark(object sender, RoutedEventArgs e)
        {
            MenuItem mi = (MenuItem)sender;

            // Acts on the row that is selected in the list.
            DataRowView rowView = (DataRowView)SRUList.SelectedItem;

            //leta i fulldatatabel med filename och markera där.
            DataRow findRow = fullDataTable.Rows.Find(rowView[8]);

            // The header text chosen in the context menu selects one of four actions.
            if (mi.Header.ToString() == "Markera")
            {
                // Both the shown row and its full-table copy are written. A later re-filter
                // imports from fullDataTable, so writing only the shown row would lose the mark.
                rowView[5] = true;
                findRow[5] = true;               
            }
            if (mi.Header.ToString() == "Markera alla")
            {
                // MarkAll applies its period rule, so "Markera alla" marks only the rows of period
                // P1 to P4.
                MarkAll(true);
            }
            if (mi.Header.ToString() == "Avmarkera")
            {
                rowView[5] = false;
                findRow[5] = false;
            }
            if (mi.Header.ToString() == "Avmarkera alla")
            {
                MarkAll(false);
            }
            

            UpdateSelectedCount();

            // Clears the menu right away, so a new one is built on the next selection.
            SRUCanvas.ContextMenu = null;
        }

        /// <summary>
        /// MarkAll
        /// </summary>
        /// <param name="mark"></param>
        private void MarkAll(bool mark)
        {
            int count = 0;
            // Walks the shown rows only and mirrors each change into the full-table copy found by
            // file name.
            for (int i = 0; i < currentTable.Rows.Count; i++)
            {
                DataRow row = currentTable.Rows[i];
                DataRow findRow = fullDataTable.Rows.Find(row[8]);
                string period = row[10] as string;
                if (mark)
                {
                    // Marking selects only rows with period P1, P2, P3 or P4. Any other row, for
                    // example one with an empty period, is unmarked even when marking all.
                    if (period == "P1" ||
                        period == "P2" ||
                        period == "P3" || 
                        period == "P4")
                    {
                        row[5] = true;
                        findRow[5] = true;
                        count++;
                    }
                    else
                    {
                        row[5] = false;
                        findRow[5] = false;
                    }
                }
                else
                {
                    //Markera inga
                    row[5] = false;
                    // Clearing unmarks every shown row, whatever its period.
                    findRow[5] = false;
                }
            }            

            //Updatera ruta
            tb_antal_mark.Text = count.ToString();
            // The count comes from the rows this method marked, which matches what
            // UpdateSelectedCount would count for the same table.
            if (count == 0)
            {
                Button_ViaFiloverforing.IsEnabled = false;
                Button_MobiltMedia.IsEnabled = false;
            }
            else
            {
                Button_ViaFiloverforing.IsEnabled = true;
                Button_MobiltMedia.IsEnabled = true;
            }

            // Rebinding the same table makes the list show the new checkbox values.
            SRUList.DataContext = currentTable;
            SRUList.UpdateLayout();

        }

        /// <summary>
        /// SortByColumn
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SortByColumn(object sender, RoutedEventArgs e)
        {
            // make sure we got a column header
            if (e.OriginalSource is GridViewColumnHeader == false) return;

            // extract column that was clicked
            GridViewColumn columnToSort = (e.OriginalSource as GridViewColumnHeader).Column;

            // make sure this column is not the column with the checkboxes so we dont sort on those, at this point it should not be but
            // we check it anyway
            if (columnToSort.Header.GetType() != typeof(CheckBox))
            {
                // reset look of last column that was sorted
                if (WinSkattMain.Instance.column_LastClicked != null)
                {
                    // Clears the header template of the previously sorted column. The last column
                    // and direction live on the shared main instance, so they persist from one
                    // dialog to the next.
                    WinSkattMain.Instance.column_LastClicked.HeaderTemplate = null;
                }

                // change sort direction if clicking on last column that was sorted.
                if (columnToSort != WinSkattMain.Instance.column_LastClicked)
                {
                    // A newly clicked column starts descending; clicking the same column again
                    // alternates the direction.
                    WinSkattMain.Instance.column_LastSortDirection = System.ComponentModel.ListSortDirection.Descending;
                }
                else if (WinSkattMain.Instance.column_LastSortDirection == System.ComponentModel.ListSortDirection.Ascending)
                {
                    WinSkattMain.Instance.column_LastSortDirection = System.ComponentModel.ListSortDirection.Descending;
                }
                else
                {
                    WinSkattMain.Instance.column_LastSortDirection = System.ComponentModel.ListSortDirection.Ascending;
                }

                /* Do the actual sorting */
                Sort(columnToSort, WinSkattMain.Instance.column_LastSortDirection);

                // Remembered so the next click can tell a repeat click from a new column.
                WinSkattMain.Instance.column_LastClicked = columnToSort;

            }
        }

        /// <summary>
        /// Sort
        /// </summary>
        /// http://stackoverflow.com/questions/362362/grid-view-listview-column-sort-indicator
        public void Sort(GridViewColumn columnToSort, System.ComponentModel.ListSortDirection direction)
        {
            // 
            // get grid view column sorting for given column name/header. 
            //
            System.ComponentModel.ICollectionView gridViewSort = System.Windows.Data.CollectionViewSource.GetDefaultView(SRUList.ItemsSource);

            // clear column sortings currently in view
            gridViewSort.SortDescriptions.Clear();

            // define sorting for our column
            System.ComponentModel.SortDescription columnSort = new System.ComponentModel.SortDescription(columnToSort.Header.ToString(), direction);
            
            // apply new sorting for our column
            gridViewSort.SortDescriptions.Add(columnSort);

            /* Refresh grid view */
            gridViewSort.Refresh();

            // first select the first row so that we only mark ochhh select one checkbox, then change the row numbers depending on the new sort order
            SRUList.SelectedIndex = 0;
            // The sort description names the column by its header text, so a sortable header must
            // equal a column name in the table. Afterwards each row of currentTable is given a
            // number counting from 1, matched by file name, as the loop walks the view's
            // SourceCollection.
            int newIndex = 1;
            foreach (object o in gridViewSort.SourceCollection)
            {
                DataRowView rowView = o as DataRowView;
                DataRow rw = rowView.Row;
                //loop i vilken som mar
                for (int i = 0; i < currentTable.Rows.Count; i++)
                {
                    DataRow rw_sorted = currentTable.Rows[i];
                    if (rw_sorted[8] == rw[8])
                    {
                        // Only column 9 of currentTable is rewritten; the row numbers in
                        // fullDataTable keep their scan values.
                        rw_sorted[9] = newIndex;
                    }
                }
                newIndex++;
            }
            SRUList.UpdateLayout();

        }
                        
        /// <summary>
        /// Btn_skrivut_Clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_skrivut_Clicked(object sender, RoutedEventArgs e)
        {
            // The printed list has six fixed columns with set widths: row, org number, name,
            // status, exported date and period.
            Report rep = new Report();
            rep.UserData = new List<string>();
            rep.Columns = new List<Column>();

            Column column = new Column();
            column.Bredd = 30;
            column.Rubrik = "Rad";
            rep.Columns.Add(column);

            column = new Column();
            column.Bredd = 90;
            column.Rubrik = "Orgnr";
            rep.Columns.Add(column);

            column = new Column();
            column.Bredd = 230;
            column.Rubrik = "Namn";
            rep.Columns.Add(column);

            column = new Column();
            column.Bredd = 110;
            column.Rubrik = "Status";
            rep.Columns.Add(column);

            column = new Column();
            column.Bredd = 90;
            column.Rubrik = "Exporterad";
            rep.Columns.Add(column);

            //Lägg till "Period" på utskriven lista
            column = new Column();
            column.Bredd = 90;
            column.Rubrik = "Period";
            rep.Columns.Add(column);

            // Nothing is printed when the list has no items source.
            if (SRUList.ItemsSource == null)//Ingen lista att skriva ut
                return;
            System.ComponentModel.ICollectionView gridViewSort = System.Windows.Data.CollectionViewSource.GetDefaultView(SRUList.ItemsSource);

            if (gridViewSort == null)
                return;

            // Printed rows are numbered from 1 in the order the view enumerates them, not from
            // column 9.
            int newIndex = 0;
            foreach (DataRowView rowView in gridViewSort)
            {
                String utData = "";
                // Each row becomes one string, with its fields joined by "¤" in the same order as
                // the report columns above.
                utData = "" + (newIndex + 1) + "¤" + rowView[0].ToString() + "¤" + rowView[1].ToString() + "¤" + rowView[2].ToString() + "¤" + rowView[4].ToString() +"¤" + rowView[10].ToString();
                
                rep.UserData.Add(utData);
                newIndex++;
            }
            // The report is handed over through a static field, which must be set before Show is
            // called.
            PreviewDialog.printDialogUserData = rep;
            PreviewDialog.Show("LISTA");

        }

        /// <summary>
        /// btnGuide_Clicked
        /// </summary>
        private void btnGuide_Clicked(object sender, RoutedEventArgs e)
        {
            // Opens the help guide in the default browser through the shell.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("http://guide.example/126.guide") { UseShellExecute = true });
        }
        
        /// <summary>
        /// Button_MedieLev_Clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_MedieLev_Clicked(object sender, RoutedEventArgs e)
        {
            /* Store variable */
            Boolean storeIsDirty = WinSkattMainClass.WinSkattMain.Instance.IsDirty;
            
            // IsDirty is saved before the other dialog opens and restored after it closes, so the
            // main document's unsaved-changes flag is left as it was.
            MedieLevSRU.Open();

            WinSkattMainClass.WinSkattMain.Instance.IsDirty = storeIsDirty;
        }

        /// <summary>
        /// Button_ViaFiloverforing_Clicked
        /// </summary>
        private void Button_ViaFiloverforing_Clicked(object sender, RoutedEventArgs e)
        {
            // true selects the e-service route, which writes into a new timestamped folder under
            // the configured e-service folder.
            DoExportSRU(true);
        }

        /// <summary>
        /// Button_MobiltMedia_Clicked
        /// </summary>
        private void Button_MobiltMedia_Clicked(object sender, RoutedEventArgs e)
        {
            // Warns that the tax agency no longer accepts removable media. Only OK continues, and
            // the files are then written to a drive of the user's choosing.
            var response = QuickMessage.Show("Skatteverket tar inte längre emot SRU-filer på Mobilt media. Du kan dock välja denna funktion för att lagra dina SRU-filer på annan enhet än förvald mapp för filöverföring. Vill du gå vidare?", "",
                QuickMessage.Type.OkCancel, QuickMessage.Image.Question, false, "");
            if (response != QuickMessage.ReturnValue.OK) return;

            /* Store variable */
            
            Boolean storeIsDirty = WinSkattMainClass.WinSkattMain.Instance.IsDirty;
            
            ExportSRUAnnanEnhet.Open();

            // Exports only when the device dialog was not cancelled; false selects the device
            // route.
            if (ExportSRUAnnanEnhet.Cancel == false) DoExportSRU(false);

            WinSkattMainClass.WinSkattMain.Instance.IsDirty = storeIsDirty;
        }

        /// <summary>
        /// DoExportSRU
        /// </summary>
        private void DoExportSRU(Boolean isEtjanst)
        {
            // The export runs only when the count text shows at least one marked row.
            if (tb_antal_mark.Text != "" && int.Parse(tb_antal_mark.Text) > 0)
            {
                /* regvärden tas med till exportsru */
                string orgNr = GetRegValue("Software\\BL\\BL Skatt\\BL Skatt besk 2013\\basuppgifterSRU\\organisationsnummer", "organisationsnummer");
                // The sender details come from the registry. Spaces are removed from the postcode,
                // so a postcode typed with a space is written without it.
                string foretag = GetRegValue("Software\\BL\\BL Skatt\\BL Skatt besk 2013\\basuppgifterSRU\\foretag", "foretag");
                string postnr = GetRegValue("Software\\BL\\BL Skatt\\BL Skatt besk 2013\\basuppgifterSRU\\postnummer", "postnr").Replace(" ", "");
                string postort = GetRegValue("Software\\BL\\BL Skatt\\BL Skatt besk 2013\\basuppgifterSRU\\postort", "ort");
                string gatuadress = GetRegValue("Software\\BL\\BL Skatt\\BL Skatt besk 2013\\basuppgifterSRU\\gatuadress", "gata");
                string avdelning = GetRegValue("Software\\BL\\BL Skatt\\BL Skatt besk 2013\\basuppgifterSRU\\avdelning", "avdelning");
                string namn = GetRegValue("Software\\BL\\BL Skatt\\BL Skatt besk 2013\\basuppgifterSRU\\namn", "namn");
                string email = GetRegValue("Software\\BL\\BL Skatt\\BL Skatt besk 2013\\basuppgifterSRU\\email", "epost");
                string telefon = GetRegValue("Software\\BL\\BL Skatt\\BL Skatt besk 2013\\basuppgifterSRU\\telefon", "telefon");
                string fax = GetRegValue("Software\\BL\\BL Skatt\\BL Skatt besk 2013\\basuppgifterSRU\\fax", "fax");
                StreamWriter objStreamWriter = null;
                string destination = "";
                // exportIt goes false when the forms file cannot be opened, which skips the export
                // loop.
                Boolean exportIt = true;

                /* Mappen där deklarationerna finns */
                string fileOutputPath = GetRegValue("Software\\BL\\BL Skatt\\BL Skatt besk 2013\\mappar\\data", "data");

                /* Only add the base path, in extra dialog you need to add one directory manually */
                if (orgNr != "" && foretag != "" && postnr != "" && postort != "")
                {

                    // Only the org number, company, postcode and town are required; the other
                    // sender fields may be empty.
                    if (isEtjanst) 
                    {
                        // Each run gets a new subfolder named after the current time, with colons
                        // removed and the whole path lowercased, so runs do not overwrite each
                        // other.
                        destination = GetRegValue("Software\\BL\\BL Skatt\\BL Skatt besk 2013\\basuppgifterSRU\\bibliotekEtjanst", "bibliotekEtjanst");
                        string TimeAt = DateTime.Now.ToString();
                        TimeAt = TimeAt.Replace(":", "");
                        destination = destination + "\\Filöverföring " + TimeAt;
                        destination = destination.ToLower();
                        // The folder is created when it is missing and checked again. If it still
                        // does not exist, the method stops before any file is written.
                        if (!Directory.Exists(destination))
                        {
                            Directory.CreateDirectory(destination);

                            if (!Directory.Exists(destination))
                            {
                                QuickMessage.Show("Biblioteket " + destination + " existerar inte");
                                return;
                            }
                        }

                        try
                        {
                            // The forms file is created fresh, not appended to, using ISO-8859-1
                            // encoding.
                            objStreamWriter = new StreamWriter(destination + "\\BLANKETTER.SRU", false,
                           Encoding.GetEncoding("ISO-8859-1"));
                        }
                        catch (Exception error)
                        {
                            // A failure is logged and reported, and the export loop is skipped.
                            // The INFO.SRU step further down still runs.
                            WinSkattMain.LogException(error);
                            QuickMessage.Show("BL Skatt misslyckades att skriva till exportfilen, loggfil över felet har skapats. Kontakta programvaruleverantören");
                            exportIt = false;
                        }
                        
                    }
                    else
                    {
                        // The device path read from the registry must start with the root name of
                        // a drive on this machine, such as "E:\", to be accepted.
                        destination = GetRegValue("Software\\BL\\BL Skatt\\BL Skatt besk 2013\\basuppgifterSRU\\enhet", "enhet");
                        //Ta reda på vilka enheter som finns på datorn
                        DriveInfo[] deviceList = DriveInfo.GetDrives();
                        Boolean existDevice = false;
                        foreach (DriveInfo device in deviceList)
                        {
                            if (destination.StartsWith(device.Name))
                            {
                                existDevice = true;
                                break;
                            }
                        }

                        if (!existDevice)
                        {
                            QuickMessage.Show("Enheten " + destination + " existerar inte");
                            return;
                        }

                        // An existing forms file on the device is deleted only after the user
                        // confirms; any other answer ends the export.
                        if (System.IO.File.Exists(destination + "\\BLANKETTER.SRU"))
                        {
                            QuickMessage.ReturnValue result = QuickMessage.Show("Enheten innehåller redan exportfilerna blanketter.sru och info.sru. Dessa kommer raderas och ersättas med nya. Vill du fortsätta?", "", QuickMessage.Type.OkCancel);
                            if (result == QuickMessage.ReturnValue.OK) System.IO.File.Delete(destination + "\\BLANKETTER.SRU");
                            else return;
                        }

                        try
                        {
                            objStreamWriter = new StreamWriter(destination + "\\BLANKETTER.SRU", false,
                           Encoding.GetEncoding("ISO-8859-1"));
                        }
                        catch (Exception error)
                        {
                            WinSkattMain.LogException(error);
                            QuickMessage.Show("BL Skatt misslyckades att skriva till exportfilen, loggfil över felet har skapats. Kontakta programvaruleverantören");
                            exportIt = false;
                        }
                        
                    }
                    

                    if (exportIt)
                    {
                        // The progress maximum is the number of marked rows.
                        LoadingDlg.Open(int.Parse(tb_antal_mark.Text), false, "Skapar exportfiler...");

                        /* Första exporterbara blankettens rubrik är rad i listan som ska tas med */
                        int rad = 1;
                        
                        // The loop ends at the end of the table or after rad passes the marked
                        // count. rad counts the marked rows that were handled.
                        for (int k = 0; k < currentTable.Rows.Count && rad <= int.Parse(tb_antal_mark.Text); k++)
                        {
                            DataRow row = currentTable.Rows[k];


                            if ((bool)row[5] == true)
                            {
                                LoadingDlg.SetCurrentElement(k);
                                LoadingDlg.SetText("Behandlar fil " + rad.ToString() + " av " + tb_antal_mark.Text);

                                /* Get path to current document */
                                string filePath1 = WinSkattMain.Instance.FileName;
                                // The source path is the data folder joined with the file name
                                // from column 8.
                                string ssFilePath2 = fileOutputPath + "\\" + row[8].ToString();

                                /* Fil-export kommer att misslyckas om om vi har aktuell deklaration öppen */
                                if (filePath1 == ssFilePath2)
                                {
                                    // The document that is open in the main window is skipped with
                                    // a message, and the other marked files go on.
                                    QuickMessage.Show("Du har deklarationen " + row[8].ToString() + " som är markerad för export öppen i BL Skatt, vänligen stäng den öppna filen innan du ska exportera den via SRU.\nDenna fil kommer ej att exporteras, övriga markerade för export kommer dock att exporteras korrekt.", QuickMessage.Image.Error);
                                }
                                else
                                {
                                    /* Öppna fil och stoppa i values */
                                    BasInfo objBasInfo = new BasInfo();
                                    FormModel objFormModel = new FormModel();
                                    WinSkattAppData objWinSkattAppData = new WinSkattAppData();
                                    WinSkattDocSettings objWinSkattDocSettings = new WinSkattDocSettings();
                                    TableModel objTableModel = new TableModel();
                                    List<ForetagFAAB> objListFetagFAAB = new List<ForetagFAAB>();
                                    List<DeklarationObjects> objDeklarationObjectsList = new List<DeklarationObjects>();

                                    // The document is loaded only when the forms writer exists;
                                    // the last argument is true here, unlike in the listing scan.
                                    if (objStreamWriter != null && WinSkattMain.Instance.GetObjectsFromFile(
                                        ssFilePath2,
                                        ref objBasInfo,
                                        ref objFormModel,
                                        ref objWinSkattAppData,
                                        ref objWinSkattDocSettings,
                                        ref objTableModel,
                                        ref objListFetagFAAB,
                                        ref objDeklarationObjectsList,
                                        true))
                                    {
                                        /* Om blanketterna är P4, konvertera först till P1 */
                                        var period = WinSkattMain.GetPeriod(objWinSkattAppData.RakenAr, objBasInfo.PersonNo, true);
                                        // P4 documents are converted between periods on the
                                        // objects loaded from the file. This method does not save
                                        // them back to the file.
                                        if (period == "P4") WinSkattMain.HandleConversionBetweenPeriods("P1", "P4", objFormModel, objTableModel);

                                        // Every exporter gets the same writer, so the forms of all
                                        // files are added to the one BLANKETTER.SRU.
                                        WinSkattExportSRU.WinSkattExportSRU objExportSRU = new WinSkattExportSRU.WinSkattExportSRU(objStreamWriter, destination, ssFilePath2, isEtjanst, objFormModel, objBasInfo, period);
                                        objExportSRU.SetInfo1(orgNr, foretag, gatuadress, postnr, postort);
                                        objExportSRU.SetInfo2(avdelning, namn, email, telefon, fax);

                                        //Exportera blanketterna om det finns sru-bladet på underliggande period
                                        if (objExportSRU.DoExport(isEtjanst))
                                        {
                                            // Only when DoExport returns true is the row given
                                            // today's exported date and the source file stamped.
                                            row[4] = DateTime.Today.Date.ToShortDateString();

                                            // The status checkbox decides whether the file and the
                                            // row are also set to "Lämnad till SKV".
                                            if ((bool)cb_satt_status.IsChecked)
                                            {
                                                SetStatusAndDateExported(ssFilePath2, true);
                                                row[2] = "Lämnad till SKV";
                                            }
                                            else
                                            {
                                                SetStatusAndDateExported(ssFilePath2, false);
                                            }

                                            /* Update full table */
                                            for (int j = 0; j < fullDataTable.Rows.Count; j++)
                                            {
                                                // The full-table copy is found by org number, name
                                                // and file name, and receives the same exported date
                                                // and status.
                                                DataRow fullTableRow = fullDataTable.Rows[j];
                                                if (fullTableRow[0].ToString() == row[0].ToString() &&
                                                    fullTableRow[1].ToString() == row[1].ToString() &&
                                                    fullTableRow[8].ToString() == row[8].ToString())
                                                {
                                                    fullTableRow[4] = row[4].ToString();
                                                    fullTableRow[2] = row[2].ToString();
                                                }
                                            }
                                        }
                                    }
                                    // rad advances for every marked row that was loaded, whether
                                    // or not its export succeeded.
                                    rad++;
                                }
                            }
                        }

                        // The progress dialog closes before MarkAll clears all marks on the shown
                        // rows.
                        LoadingDlg.ForceClose();

                        // Unselect all rows
                        MarkAll(false);
                    }

                    // The closing #FIL_SLUT line is written only when the forms file exists, using
                    // the writer that is still open.
                    if (File.Exists(destination + "\\BLANKETTER.SRU"))
                    {
                        WinSkattExportSRU.WinSkattExportSRU objExportSRU = new WinSkattExportSRU.WinSkattExportSRU(objStreamWriter);
                        objExportSRU.WriteStr("#FIL_SLUT");

                    }
                    // The forms writer is closed only after the closing line has been written.
                    if (objStreamWriter != null) objStreamWriter.Close();
                    //Skapa InfoSRUfilen    
                    try
                    {
                        // INFO.SRU is created in the same destination, replacing any earlier copy.
                        objStreamWriter = new StreamWriter(destination + "\\INFO.SRU", false,
                                   Encoding.GetEncoding("ISO-8859-1"));
                    }
                    catch (Exception error)
                    {
                        WinSkattMain.LogException(error);
                        QuickMessage.Show("BL Skatt misslyckades att skriva till exportfilen, loggfil över felet har skapats. Kontakta programvaruleverantören");
                        exportIt = false;
                    }
                    
                    if (exportIt)
                    {
                        WinSkattExportSRU.WinSkattExportSRU objExportSRU = new WinSkattExportSRU.WinSkattExportSRU(objStreamWriter);
                        objExportSRU.SetInfo1(orgNr, foretag, gatuadress, postnr, postort);
                        objExportSRU.SetInfo2(avdelning, namn, email, telefon, fax);
                        // The info file holds only the sender details set just above.
                        objExportSRU.CreateInfoSru();

                        if (objStreamWriter != null) objStreamWriter.Close();

                        //InfoRuta till etjänst med knapp till sin sida
                        if (isEtjanst)
                        {
                            var response = QuickMessage.Show("Exportfilerna BLANKETTER.SRU och INFO.SRU är nu skapade.\nUnder din deklarationsmapp finns en mapp etjänst, under denna ligger mappar för filöverföring där filerna är sparade.\nVill du gå till Skatteverkets E-tjänstsida nu?",
                                "Exportfiler skapade", QuickMessage.Type.OkCancel);
                            // Calls the tax agency button handler directly; it reads neither
                            // argument, so null is accepted.
                            if (response == QuickMessage.ReturnValue.OK) Button_OverforSKV_Clicked(null, null);
                        }
                        else
                        {
                            //Info på att allt har gått bra.
                            QuickMessage.Show("Exportfilerna BLANKETTER.SRU och INFO.SRU är nu skapade till annan enhet: " + destination,  
                                "Exportfiler skapade");
                        }
            
                    }
                }
                else
                {
                    QuickMessage.Show("Alla obligatoriska uppgifter är inte ifyllda. Fyll i uppgifter för medieleverantör.", QuickMessage.Image.Warning);
                }
            }
            else
            {
                QuickMessage.Show("Du har inga filer markerade för export", QuickMessage.Image.Warning);
            }

        }

        /// <summary>
        /// Button_OverforSKV_Clicked
        /// </summary>
        private void Button_OverforSKV_Clicked(object sender, RoutedEventArgs e)
        {
            
            // The address is the default value of that registry key, read with an empty name. A
            // missing value comes back as an empty string.
            string sokvag = GetRegValue("Software\\BL\\winsystem\\internet\\skatteverketAdress", "");

            if (sokvag != null) System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(sokvag) { UseShellExecute = true });
        }

        /// <summary>
        /// Btn_bladdra_Clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_bladdra_Clicked(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog();

            /* Start in current selected directory */
            string startupDir = GetRegValue("Software\\BL\\BL Skatt\\BL Skatt besk 2013\\mappar\\data", "data");
            // The picker starts in the data folder that is currently set.
            if (startupDir != null) dlg.SelectedPath = startupDir;

            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                SetRegValue("Software\\BL\\BL Skatt\\BL Skatt besk 2013\\mappar\\data", "data", dlg.SelectedPath); //Spara vald sökväg direkt så att den syns i dialogen
                SetSokvag();
                // Rescans the new folder without the status prompt. The table is rebuilt, so
                // earlier marks are dropped.
                SRULista();
            }
        }

        /// <summary>
        /// MouseLeftButtonDown_DoubleClicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MouseLeftButtonDown_DoubleClicked(object sender, MouseButtonEventArgs e)
        {
            // A double click toggles the mark of the selected row in both tables and then updates
            // the count.
            if (e.ClickCount == 2)
            {
                DataRowView rowView = (DataRowView)SRUList.SelectedItem;

                //leta i fulldatatabel med filename och markera där.
                DataRow findRow = fullDataTable.Rows.Find(rowView[8]);
                if ((bool)rowView[5] == true)
                {
                    rowView[5] = false;
                    findRow[5] = false;
                }
                else
                {
                    rowView[5] = true;
                    findRow[5] = true;
                }

                UpdateSelectedCount();
            }
        }

        /// <summary>
        /// Cb_Clicked
        /// </summary>
        private void Cb_Clicked(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            ComboBoxItem item = ComboBox_SorteraUt.SelectedItem as ComboBoxItem;

            // In the view for files without export forms nothing can be marked: all shown rows are
            // cleared, the header box is unchecked and a message is shown.
            String selectedItem = item.Content.ToString();
            if (selectedItem == "Inga blanketter för export")
            {
                MarkAll(false);

                //Sätt kryssruta till omarkerad
                cb_header.IsChecked = false;

                QuickMessage.Show("Filen/filerna innehåller inga exporterbara blanketter");

                return;
            }

            // The header checkbox marks or clears all shown rows through MarkAll, which keeps its
            // P1 to P4 rule.
            if (checkBox.Name != null && checkBox.Name == "cb_header")
            {
                MarkAll((bool)checkBox.IsChecked);
                return;
            }

            // For a row checkbox the binding has already changed rowView[5], so only the
            // full-table copy is brought into line.
            DataRowView rowView = checkBox.DataContext as DataRowView;

            DataRow findRow = fullDataTable.Rows.Find(rowView[8]);
            if ((bool)rowView[5] == true)
            {                
                findRow[5] = true;
            }
            else
            {                
                findRow[5] = false;
            }
            UpdateSelectedCount();
        }

        /// <summary>
        /// Urval_cb_clicked
        /// </summary>
        private void Urval_cb_clicked(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            // The two status checkboxes exclude each other: checking one clears the other, and the
            // filter then runs again.
            if (checkBox.Name == "cb_klara")
            {
                if (checkBox.IsChecked == true)
                {
                    if (cb_underskrivna.IsChecked == true) cb_underskrivna.IsChecked = false;
                }
            }
            else
            {
                if (checkBox.IsChecked == true)
                {
                    if (cb_klara.IsChecked == true) cb_klara.IsChecked = false;
                }
            }

            SorteraUt(DatumFran.Text, DatumTill.Text);
        }

        /// <summary>
        /// SorteraUt_Changed
        /// </summary>
        private void SorteraUt_Changed(object sender, SelectionChangedEventArgs e)
        {
            // Skips events raised before SRULista has built the table.
            if (fullDataTable == null) return;
            SorteraUt(DatumFran.Text, DatumTill.Text);
        }

        /// <summary>
        /// Datum_Changed
        /// </summary>
        private void Datum_Changed(object sender, SelectionChangedEventArgs e)
        {
            // The combos have their first selection from the XAML before Initialize sets the
            // picker texts, which raises this.
            if (fullDataTable == null) return;

            SorteraUt(DatumFran.Text, DatumTill.Text);
        }

        /// <summary>
        /// SorteraUt
        /// </summary>
        /// <param name="datumFran"></param>
        /// <param name="datumTill"></param>
        private void SorteraUt(string datumFran, string datumTill)
        {
            if (fullDataTable == null) return;
            // Clone copies the columns and the primary key without any rows; the matching rows are
            // imported below.
            currentTable = fullDataTable.Clone();
            // The header box starts checked and is cleared as soon as an unmarked row is imported.
            cb_header.IsChecked = true;

            ComboBoxItem item = ComboBox_Urval.SelectedItem as ComboBoxItem;
            int selectedIndex = ComboBox_Urval.SelectedIndex;
            Boolean klara = (bool)cb_klara.IsChecked;
            Boolean underskrivna = (bool)cb_underskrivna.IsChecked;

            item = ComboBox_SorteraUt.SelectedItem as ComboBoxItem;
            String selectedItem = item.Content.ToString();

            // Both buttons are enabled first. The no-forms view disables them, and
            // UpdateSelectedCount sets them again at the end from the marked count.
            Button_ViaFiloverforing.IsEnabled = true;
            Button_MobiltMedia.IsEnabled = true;

            for (int i = 0; i < fullDataTable.Rows.Count; i++)//Från Fulldatatable
            {
                Boolean statusOk = false;
                Boolean kriterie = true;
                DataRow row = fullDataTable.Rows[i];
                // kriterie is the status filter. With no status box checked, every status passes.
                if (klara)//Ska exporetara är markerad
                {
                    kriterie = false;
                    // With cb_klara checked, the statuses Klar, Underskriven, Lämnad till SKV and
                    // Hos klient pass.
                    if (row[2].ToString() == "Klar" || row[2].ToString() == "Underskriven" || row[2].ToString() == "Lämnad till SKV" || row[2].ToString() == "Hos klient") kriterie = true;
                }
                else
                {//Ska exporetara och underskrivna är markerad
                    if (underskrivna == true)
                    {
                        // With only cb_underskrivna checked, only Underskriven passes.
                        if (row[2].ToString() != "Underskriven") kriterie = false;
                    }
                }

                // Är vi filtrerande direkt på blanketter som kan exporteras
                if (selectedIndex == 1)
                {
                    // Selection index 1 keeps only rows flagged as submitted via SRU.
                    if (!(bool)row[6]) kriterie = false;
                }

                // statusOk is the view filter chosen in ComboBox_SorteraUt. An item text not
                // handled here leaves every row out.
                if (selectedItem == "Alla exporterbara")
                {
                    if ((bool)row[7]) statusOk = true;
                }
                else if (selectedItem == "Alla exporterbara (P1-P3)")
                {
                    if ((bool)row[7])
                    {
                        // Exportable rows with period P1, P2 or P3 pass.
                        if (row[10].ToString() == "P1" || row[10].ToString() == "P2" || row[10].ToString() == "P3")
                        {
                            statusOk = true;
                        }
                    }
                }
                else if (selectedItem == "Alla exporterbara (P4)")
                {
                    if ((bool)row[7])
                    {
                        if (row[10].ToString() == "P4")
                        {
                            statusOk = true;
                        }
                    }
                }
                else if (selectedItem == "Exporterade")
                {
                    // "Exporterade" keeps rows that have any exported date.
                    if (row[4].ToString() != "") statusOk = true;
                }
                else if (selectedItem == "Ej exporterade")
                {
                    // "Ej exporterade" keeps exportable rows without an exported date.
                    if (row[4].ToString() == "" && (bool)row[7]) statusOk = true;
                }
                else if (selectedItem == "Inga blanketter för export")
                {
                    // This view keeps the rows without exportable forms and disables the export
                    // buttons.
                    if (!(bool)row[7]) statusOk = true;

                    Button_ViaFiloverforing.IsEnabled = false;
                    Button_MobiltMedia.IsEnabled = false;
                }

                /* Kolla om giltigt datum, används av både senast exporterad och senast ändrad */
                long valenDatumFran = 0, valenDatumTill = 0;
                // Hyphens are stripped and the text is parsed as a number; text that does not
                // parse leaves 0. A date written year first becomes an eight-digit number, so
                // numeric order matches date order.
                long.TryParse(datumFran.Replace("-", ""), out valenDatumFran);
                long.TryParse(datumTill.Replace("-", ""), out valenDatumTill);
                string datumAnvandning = row[3].ToString().Replace("-", "");

                // The "Exporterade" view filters on the exported date, and every other view
                // filters on the changed date.
                if (selectedItem == "Exporterade") datumAnvandning = row[4].ToString().Replace("-", "");

                if (kriterie)
                {
                    if (statusOk)
                    {
                        // Both ends of the range are inclusive.
                        if (valenDatumFran <= int.Parse(datumAnvandning) && valenDatumTill >= int.Parse(datumAnvandning))
                        {
                            if (!((bool)row[5])) cb_header.IsChecked = false;
                            
                            // ImportRow copies every value, including the mark in column 5.
                            currentTable.ImportRow(row);
                        }

                    }
                }

            }

            /* Change rownr */
            for (int i = 0; i < currentTable.Rows.Count; i++)
            {
                DataRow row = currentTable.Rows[i];
                // The shown rows are renumbered from 1 in table order.
                row[9] = i + 1;
            }           

            // The count and the export buttons are taken from the new table.
            UpdateSelectedCount();

            /* Set datacontext for listview */
            SRUList.DataContext = currentTable;
            SRUList.UpdateLayout();
        }

        private void Ok(object sender, RoutedEventArgs e)
        {
            DataRowView rowView = (DataRowView)SRUList.SelectedItem;

            // When any shown row is marked, the user is asked before leaving. Cancel keeps the
            // dialog open, and any other answer closes it.
            for (int i = 0; i < currentTable.Rows.Count; i++)
            {
                DataRow row = currentTable.Rows[i];

                if ((bool)row[5])
                {
                    QuickMessage.ReturnValue answer = QuickMessage.Show("Vill du verkligen lämna dialogen utan att göra exporten?", "", QuickMessage.Type.OkCancel, QuickMessage.Image.Question, false, "NEJ");
                    if (answer != QuickMessage.ReturnValue.Cancel)
                        break;
                    else
                        return;
                }
            }

            // Cancel is set to false before the window closes.
            Cancel = false;
            this.Close();
        }
    }

}
