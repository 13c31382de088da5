/*
 * Shows a modal wizard that lists the files with a given extension in a folder, lets the user
 * search and sort that list, and imports the chosen file to show its forms. The folder comes from
 * an argument, from the "data" value under regKeyInne in the current user's registry, or from the
 * Documents folder. Each file's company, number and customer number are read from a metadata store
 * or by deserializing the file. Selecting a row imports that file and lists its forms, and Finish
 * copies the row's path to openPath. regKeyInne, regKeySettings and extensionInne must be set
 * before the window loads, because WindowLoaded lists the folder at once and the sort state is
 * read from and saved to regKeySettings.
 */
using CoreSharedResources;
using CoreSharedResources.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using ActiproSoftware.Windows.Controls.Wizard;
using WinSkattMainClass;
using CoreUtilities;
using CoreMain;
using System.IO;
using CorePrintEngine;
using Microsoft.Win32;
using CoreEventManager;
using CoreFileSerializer;
using CoreInfo;
using CoreFormModel;
using FormInformation;

namespace WinSkatt.Guides.ImportFranFil
{
    /// <summary>
    /// Interaction logic for GuideImportFranFil.xaml
    /// </summary>
    public partial class GuideImportFranFil : ActiproSoftware.Windows.Controls.Ribbon.RibbonWindow
    {
        /// <summary>
        /// Row last picked in the file list; set by the selection handler and required to be
        /// non-null before File_Finish does anything.
        /// </summary>
        private FileList FileListSelectedRow;
        /// <summary>
        /// Backing list for the file view; OppnaFile clears and refills it, and its count is part
        /// of the check that skips a reload.
        /// </summary>
        private ObservableCollection<FileList> FileCollection = new ObservableCollection<FileList>();
        /// <summary>
        /// Forms of the imported file, shown in the second list; it is a plain List, so the view is
        /// rebound by hand after each refill.
        /// </summary>
        private List<Blankett> BlankettCollection = new List<Blankett>();
        /// <summary>
        /// Direction of the current sort, toggled when the same header is clicked again.
        /// </summary>
        private ListSortDirection lastDirection;
        /// <summary>
        /// Column being sorted now; Sort and the header click handler both set it.
        /// </summary>
        private GridViewColumn headerClicked;
        /// <summary>
        /// Column sorted before, whose arrow template is cleared when another column takes over.
        /// </summary>
        private GridViewColumn lastHeaderClicked;
        /// <summary>
        /// Only headers in this list react to clicks, and each must equal a FileList property name,
        /// because Sort uses the header text as the sort property.
        /// </summary>
        private System.Collections.ArrayList headerArray = new System.Collections.ArrayList(new string[] { "Företag", "Filnamn", "Orgnr", "Kundnr", "Fildatum" });
        /// <summary>
        /// Path of the chosen file, set on Finish only when the finish button text contains
        /// "Importera"; stays "" after Cancel.
        /// </summary>
        public string openPath = "";
        /// <summary>
        /// When not empty, only files whose number equals this value are listed.
        /// </summary>
        public string importedPnoBLA = "";
        /// <summary>
        /// Default view of the file list, holding the search filter; null until the first listing
        /// that finds files, so typing before that filters nothing.
        /// </summary>
        public ICollectionView _fileListViewCollection;
        /// <summary>
        /// Folder, entry count and row count of the last listing that found files; OppnaFile skips
        /// the reload when all three still match.
        /// </summary>
        private int fileCountFolderInnevarande = 0;
        private int fileCountBokslutsFilerInnevarande = 0;
        private string listedFolderInnevarande = "";
        private string _filterString = "";
        /// <summary>
        /// Registry subkey under the current user whose "data" value is the default folder.
        /// </summary>
        public string regKeyInne;
        /// <summary>
        /// Registry subkey holding the saved sort column, "OpenFileSavedColumn".
        /// </summary>
        public string regKeySettings;
        /// <summary>
        /// File ending matched against each file name with a case-sensitive EndsWith.
        /// </summary>
        public string extensionInne;
        /// <summary>
        /// Folder used by the latest OppnaFile call.
        /// </summary>
        private string dataFolder = "";

        public GuideImportFranFil()
            : base()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Gives the search box focus, then shows the window modally; WindowLoaded runs while the
        /// window opens, so the list is filled before the user sees it.
        /// </summary>
        public void InitGuide(RoutedEventArgs e)
        {
            tBoxSok.Focus();
            base.ShowDialog();
        }


        /// <summary>
        /// Registers the window with the shared dialog manager and lists the default folder.
        /// </summary>
        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            GeneralGuideFunctions.DialogInitializeManager.Add(this);
            OppnaFile();
        }


        /// <summary>
        /// Builds a six-column report of the list as it is shown and opens it in the preview
        /// dialog. Rows are taken from the default view, so they keep the current sort and search
        /// filter. Each row is one string with fields joined by "¤" and a number starting at 1; the
        /// third row gives "3¤company¤file¤number¤customer¤date".
        /// </summary>
        private void SkrivUt(object sender, RoutedEventArgs e)
        {
            Report report = new Report();
            report.UserData = new List<string>();

            report.Columns = new List<Column>();
            Column temp = new Column();
            // Bredd is the width of a column, so the six columns take 30, 190, 190, 85, 65 and 75.
            temp.Bredd = 30;
            temp.Rubrik = "Rad";
            report.Columns.Add(temp);

            temp = new Column();
            temp.Bredd = 190;
            temp.Rubrik = "Namn";
            report.Columns.Add(temp);
            
            temp = new Column();
            temp.Bredd = 190;
            temp.Rubrik = "Filnamn";
            report.Columns.Add(temp);

            temp = new Column();
            temp.Bredd = 85;
            temp.Rubrik = "Orgnr";
            report.Columns.Add(temp);

            temp = new Column();
            temp.Bredd = 65;
            temp.Rubrik = "Kundnr";
            report.Columns.Add(temp);

            temp = new Column();
            temp.Bredd = 75;
            temp.Rubrik = "Fildatum";
            report.Columns.Add(temp);



            ListView lw = null;
            lw = FileListViewInnevarande;

            // Nothing has been listed yet, so no report is built.
            if (lw.ItemsSource == null)
            {
                return;
            }
            ICollectionView dataView = CollectionViewSource.GetDefaultView(lw.ItemsSource);
            if (dataView == null)
            {
                return;
            }
            int lopnr = 0;
            // The loop variable has the same name as the field, but it is a new local; the field
            // keeps the row the user selected.
            foreach (FileList FileListSelectedRow in dataView)
            {
                string userdata = "";
                userdata = (lopnr + 1).ToString() + "¤" +
                    FileListSelectedRow.Företag + "¤" +
                    FileListSelectedRow.Filnamn + "¤" +
                    FileListSelectedRow.Orgnr + "¤" +
                    FileListSelectedRow.Kundnr + "¤" +
                    FileListSelectedRow.Fildatum;
                report.UserData.Add(userdata);
                lopnr++;
            }
            WinSkattDialogs.PreviewDialog.printDialogUserData = report;
            WinSkattDialogs.PreviewDialog.Show("LISTA");
        }


        /// <summary>
        /// Lets the user browse to another folder, starting at the stored default or Documents, and
        /// lists it without saving it as the default; e.Handled is set only when the user confirms.
        /// </summary>
        private void OppnaAnnan(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog FolderDialog = new System.Windows.Forms.FolderBrowserDialog();
            ModifyRegistry Reg = new ModifyRegistry();
            Reg.BaseRegistryKey = Microsoft.Win32.Registry.CurrentUser;
            Reg.SubKey = regKeyInne;

            string FilePath = Reg.Read("data");
            if (FilePath != null && FilePath.Length != 0)
            {
                FolderDialog.SelectedPath = FilePath;
            }
            else
            {
                FolderDialog.SelectedPath = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            }

            if (FolderDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                FilePath = FolderDialog.SelectedPath;
                OppnaFile(FilePath);
                e.Handled = true;
            }
        }


        /// <summary>
        /// Like OppnaAnnan, but the chosen folder is written to the "data" registry value, so later
        /// calls to OppnaFile without an argument open it too.
        /// </summary>
        private void AndraStandardPlats(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog FolderDialog = new System.Windows.Forms.FolderBrowserDialog();
            FolderDialog.Description = "Markera den mapp du vill öppna filer från";
            ModifyRegistry Reg = new ModifyRegistry();
            Reg.BaseRegistryKey = Microsoft.Win32.Registry.CurrentUser;
            Reg.SubKey = regKeyInne;
            string FilePath = Reg.Read("data");
            if (FilePath != null && FilePath.Length != 0)
            {
                FolderDialog.SelectedPath = FilePath;
            }
            else
            {
                FolderDialog.SelectedPath = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            }

            if (FolderDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                FilePath = FolderDialog.SelectedPath;
                Reg.SubKey = regKeyInne;
                Reg.Write("data", FilePath);
                OppnaFile(FilePath);
            }
            e.Handled = true;
        }

        /// <summary>
        /// Fills the file list. The folder is the argument if not empty, else the registry value,
        /// else Documents, and any of these that does not exist falls back to Documents. Each
        /// matching file gives one row unless importedPnoBLA excludes it. After a listing that
        /// finds files, the view is rebound, the first row selected and the saved sort applied; an
        /// empty result sends the wizard back to Page1 with Finish disabled.
        /// </summary>
        public void OppnaFile(string pathTofiles = "")
        {
            Mouse.SetCursor(Cursors.Wait);
            oppna = true;
            oppnaEgen = false;

            ModifyRegistry Reg = new ModifyRegistry();
            Reg.BaseRegistryKey = Microsoft.Win32.Registry.CurrentUser;
            Reg.SubKey = regKeyInne;
            dataFolder = Reg.Read("data");
            string mydocuments = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            string extension = extensionInne;
            // An empty or missing registry value means Documents.
            if ((dataFolder == "") || (dataFolder == null))
            {
                dataFolder = mydocuments;
            }
            // A non-empty argument replaces the registry folder.
            if (pathTofiles.Length != 0)
            {
                dataFolder = pathTofiles;
            }
            if (!Directory.Exists(dataFolder))
            {
                dataFolder = mydocuments;
            }
            DirectoryInfo tempDir = new DirectoryInfo(dataFolder);

            // Counts every entry, not only matching files, so adding any file to the folder forces
            // a reload.
            FileInfo[] files = tempDir.GetFiles();
            List<object> FileListMain = null;
            // The reload is skipped when the same folder as at the last listing holds as many
            // entries as then and the collection still holds the number then listed. The folder
            // and both counts are stored only after a non-empty listing.
            if (dataFolder == listedFolderInnevarande && files.Length == fileCountFolderInnevarande && fileCountBokslutsFilerInnevarande == FileCollection.Count)
            {
                tBlockSokvag.Visibility = Visibility.Visible;
                tBlockAntal.Visibility = Visibility.Visible;
                Mouse.SetCursor(Cursors.Arrow);
                return;
            }
            else
            {
                FileCollection.Clear();
                int count = 0;
                FileMetadataStore filemetaStore = null;

                List<string> fileNames = new List<string>();

                // Fast reading is on only when this fixed-path setting reads exactly "1".
                ModifyRegistry regOption = MainCore.Instance.GetRegistry("Software\\BL\\BL Skatt\\BL Skatt besk 2013\\installningar");
                bool useMetadata = regOption.Read("usemetadatafile") == "1";

                WinSkattMain.deklarationFileMetaDataReader deklarationfilemetareader;
                if (useMetadata)
                {
                    deklarationfilemetareader = new WinSkattMain.deklarationFileMetaDataReader();
                    // Every dot is removed from the extension before it is passed on, so ".xyz"
                    // becomes "xyz".
                    filemetaStore = new FileMetadataStore(dataFolder, extension.Replace(".", ""), deklarationfilemetareader, false);
                }

                // The progress dialog opens only for five or more entries, and its total is the
                // full entry count.
                if (files.Length >= 5)
                {
                    LoadingDlg.Open(files.Length);
                }
                DateTime timeStart = DateTime.Now;

                foreach (FileInfo file in files)
                {
                    count++;

                    string thefile = file.DirectoryName + "\\" + file.Name;
                    if (file.Name.EndsWith(extension))
                    {
                        fileNames.Add(file.FullName);

                        // An exception while reading or using a file's data drops only that file
                        // from the list, with no message; progress still moves on.
                        try
                        {
                            List<object> FileListData = new List<object>();
                             string pno = "";
                             string name = "";
                             string customNo = "";
                            if (useMetadata)
                            {
                                // Metadata values are positional: index 1 is the number, 2 the
                                // name, 3 the customer number.
                                FileListData = ((WinSkattMain.deklarationFileMetadata)filemetaStore.GetFileInfo(thefile, true)).GetInfo();
                                pno = FileListData[1].ToString();
                                name = FileListData[2].ToString();
                                customNo = FileListData[3].ToString();
                            }
                            else
                            {
                                // Full deserialization; the first element is the list of named
                                // values read by GetValueByName.
                                FileListMain = FileSerializer.Deserialize(thefile, false, true);
                                FileListData = FileListMain[0] as List<object>;
                                pno = BasInfo.GetValueByName("_personNo", FileListData);
                                name = BasInfo.GetValueByName("_name", FileListData);
                                customNo = BasInfo.GetValueByName("_customNo", FileListData);
                            }

                            // When "_programVersion" is found, the named values read above are
                            // used; otherwise indexes 1 to 3 of the same list are read as
                            // positional values.
                            if (BasInfo.GetValueByName("_programVersion", FileListData) != null)
                            {
                                // A set importedPnoBLA keeps only files whose number matches it
                                // exactly.
                                if (importedPnoBLA != "")
                                {
                                    if (importedPnoBLA == pno)
                                    {
                                        FileCollection.Add(new FileList
                                        {
                                            Företag = name,
                                            Filnamn = file.Name,
                                            Orgnr = pno,
                                            Kundnr = customNo,
                                            Fildatum = file.LastWriteTime.Date.ToShortDateString(),
                                            FilePath = thefile
                                        });
                                    }
                                }
                                else
                                {
                                    FileCollection.Add(new FileList
                                    {
                                        Företag = name,
                                        Filnamn = file.Name,
                                        Orgnr = pno,
                                        Kundnr = customNo,
                                        Fildatum = file.LastWriteTime.Date.ToShortDateString(),
                                        FilePath = thefile
                                    });
                                }
                            }
                            else
                            {
                                if (importedPnoBLA != "")
                                {
                                    if (importedPnoBLA == FileListData[1].ToString())
                                    {
                                        FileCollection.Add(new FileList
                                        {
                                            Företag = FileListData[2].ToString(),
                                            Filnamn = file.Name,
                                            Orgnr = FileListData[1].ToString(),
                                            Kundnr = FileListData[3].ToString(),
                                            Fildatum = file.LastWriteTime.Date.ToShortDateString(),
                                            FilePath = thefile
                                        });
                                    }
                                }
                                else
                                {
                                    FileCollection.Add(new FileList
                                    {
                                        Företag = FileListData[2].ToString(),
                                        Filnamn = file.Name,
                                        Orgnr = FileListData[1].ToString(),
                                        Kundnr = FileListData[3].ToString(),
                                        Fildatum = file.LastWriteTime.Date.ToShortDateString(),
                                        FilePath = thefile
                                    });
                                }
                            }
                        }
                        catch { }

                        if (LoadingDlg.IsOpen())
                        {
                            if(!useMetadata)
                            { 
                                // Shows at most the last 50 characters of the name, always after
                                // "..."; Math.Max keeps the start at 0 for shorter names, so a
                                // 70-character name shows characters 20 to 69.
                                LoadingDlg.SetText("..." + file.Name.Substring(Math.Max(0, file.Name.Length - 50)) +
                                "\n\nUnder inställningar kan du välja snabbinläsning av filer." );
                            }
                            else
                            {
                                LoadingDlg.SetText("Läser in lista");
                            }
                        }
                    }
                    // Progress moves for every entry, matching or not, so it ends at the full
                    // entry count.
                    if (LoadingDlg.IsOpen())
                    {
                        LoadingDlg.SetCurrentElement(count);
                    }
                }
                TimeSpan timeTaken = DateTime.Now - timeStart;
                // Seconds is the seconds part of the span (0–59), not the total: a 75-second load
                // gives 15 and shows the hint, a 65-second load gives 5 and does not.
                if (timeTaken.Seconds > 10 && !useMetadata)
                {
                    CoreSharedResources.Dialogs.QuickMessage.Show("Du kan snabba upp inläsningen genom att bocka för \n \"Använd snabbinläsning vid listning av dokument\" \n under Inställningar -> Övriga inställningar. ");
                }

                // Passes the list of matching file paths to CleanupList and then saves the store,
                // only when metadata is used and at least one file matched.
                if(filemetaStore != null && fileNames.Count() > 0)
                {
                    filemetaStore.CleanupList(fileNames);
                    filemetaStore.Save();
                }

                // A path over 55 characters is shown as "..." plus its last 55 characters; the
                // tooltip always holds the full path.
                if (dataFolder.Length > 55)
                {
                    tBlockSokvag.Text = "..." + dataFolder.Substring(dataFolder.Length - 55);
                    tBlockSokvag.ToolTip = dataFolder;
                }
                else
                {
                    tBlockSokvag.Text = dataFolder;
                    tBlockSokvag.ToolTip = dataFolder;
                }
                tBlockSokvag.Visibility = Visibility.Visible;
                tBlockAntal.Text = FileCollection.Count.ToString();
                tBlockAntal.Visibility = Visibility.Visible;

                if (FileCollection.Count > 0)
                {
                    // Setting ItemsSource to null first makes the list bind to the refilled
                    // collection again.
                    FileListViewInnevarande.ItemsSource = null;
                    FileListViewInnevarande.ItemsSource = FileCollection;
                    _fileListViewCollection = CollectionViewSource.GetDefaultView(FileListViewInnevarande.ItemsSource);

                    FileListViewInnevarande.SelectedIndex = 0;
                    // The skip check stores its values only here, so an empty folder is always
                    // read again next time.
                    fileCountFolderInnevarande = files.Length;
                    fileCountBokslutsFilerInnevarande = FileCollection.Count;
                    listedFolderInnevarande = dataFolder;

                    // Shows the ascending arrow on Företag first; Sort below replaces it when the
                    // saved column is another one.
                    Företag.HeaderTemplate = this.Resources["HeaderTemplateArrowUp"] as DataTemplate;

                    // Removes the arrow from the previously sorted column unless it is Företag.
                    if (lastHeaderClicked != null)
                    {
                        if (lastHeaderClicked.Header.ToString() != "Företag")
                        {
                            lastHeaderClicked.HeaderTemplate = null;
                        }
                        lastHeaderClicked = headerClicked;
                    }

                    Reg.SubKey = regKeySettings;
                    string sortColumn = Reg.Read("OpenFileSavedColumn");
                    // The saved value has the form "Header-Direction", for example
                    // "Orgnr-Descending"; a missing value or one without a "-" falls back to
                    // "Företag-Ascending".
                    if (sortColumn == null || sortColumn.Split('-').Length < 2)
                    {
                        sortColumn = "Företag-Ascending";
                    }
                    string headerString = sortColumn.Split('-')[0];
                    ListSortDirection lsdirection = ListSortDirection.Ascending;
                    // Any direction text other than "Descending" gives an ascending sort.
                    if (sortColumn.Split('-')[1] == "Descending")
                        lsdirection = ListSortDirection.Descending;

                    lastDirection = lsdirection;
                    Sort(headerString, lsdirection);

                    wizard.ButtonContainer.FinishButton.IsEnabled = true;
                }
                else
                {
                    CoreSharedResources.Dialogs.QuickMessage.Show("Vald mapp innehåller inga filer. Välj en annan mapp!", "Filer saknas i mappen!");
                    WizardCommands.GoToPage.Execute("Page1", wizard);
                    wizard.ButtonContainer.FinishButton.IsEnabled = false;

                }

                // Closes the progress dialog in both branches; the early return above never opened
                // it.
                if (LoadingDlg.IsOpen())
                {
                    LoadingDlg.ForceClose();
                }
                Mouse.SetCursor(Cursors.Arrow);
            }
        }

        /// <summary>
        /// Set to true by every listing and to false by Cancel.
        /// </summary>
        public bool oppna
        {
            get;
            set;
        }

        /// <summary>
        /// Reset to false at the start of every listing.
        /// </summary>
        public bool oppnaEgen
        {
            get;
            set;
        }

        public bool oppnaAvancerat
        {
            get;
            set;
        }

        public bool oppnaEgenOK
        {
            get;
            set;
        }

        /// <summary>
        /// Current search text, read by AllFilter for each row.
        /// </summary>
        public string FilterString
        {
            get { return _filterString; }
            set
            {
                _filterString = value;
            }
        }


        /// <summary>
        /// Applies the search box text to the file view: any text attaches AllFilter and refreshes,
        /// and empty text removes the filter so every row shows again.
        /// </summary>
        public void tBoxSokChanged(object sender, TextChangedEventArgs e)
        {
            TextBox txtBox = sender as TextBox;
            if (txtBox == null)
            {
                return;
            }

            FilterString = txtBox.Text;
            // Before the first listing that finds files there is no view, so the text is only
            // stored.
            if (_fileListViewCollection == null)
            {
                return;
            }

            if (FilterString.Length != 0)
            {
                _fileListViewCollection.Filter = AllFilter;
                _fileListViewCollection.Refresh();
                return;
            }

            _fileListViewCollection.Filter = null;
        }


        /// <summary>
        /// Keeps a row when the search text appears, ignoring case, in any of the five shown
        /// columns; "ab" matches a file named "Abc.xyz" and a company containing "AB".
        /// </summary>
        private bool AllFilter(object item)
        {
            FileList filelist = item as FileList;
            return filelist.Företag.ToLower().Contains(FilterString.ToLower()) ||
            filelist.Filnamn.ToLower().Contains(FilterString.ToLower()) ||
            filelist.Orgnr.ToLower().Contains(FilterString.ToLower()) ||
            filelist.Kundnr.ToLower().Contains(FilterString.ToLower()) ||
            filelist.Fildatum.ToLower().Contains(FilterString.ToLower());
        }



        /// <summary>
        /// Imports the selected file through WinSkattMain.ImportFile and lists its forms of series
        /// FORMS in the second list. The imported data's element at index 1 is read as a FormModel.
        /// If the import returns false, the second list keeps its earlier contents.
        /// </summary>
        private void FileListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListView filelist = sender as ListView;
            if (filelist != null)
            {
                FileListSelectedRow = (FileList)filelist.SelectedItem;
                if (FileListSelectedRow != null)
                {
                    // Börjar importera
                    Mouse.SetCursor(Cursors.Wait);
                    List<object> FileList = new List<object>();

                    if (WinSkattMainClass.WinSkattMain.Instance.ImportFile(FileListSelectedRow.FilePath, ref FileList))
                    {
                        // ItemsSource is set to null before the collection is refilled, because
                        // the plain List raises no change events.
                        FileListViewBlanketter.ItemsSource = null;
                        BlankettCollection.Clear();
                        FormModel dokument = FileList[1] as FormModel;
                        for (int i = 0; i < dokument.Formlist.Count; i++)
                        {
                            Form myform = dokument.Formlist[i] as Form;
                            var inf = CoreInfo.ApplicationInfo.FormInfo;

                            FormInformation.FormInfo.Serie serie = (FormInformation.FormInfo.Serie)inf.GetSerie(myform.FormNo);
                            // Only forms of series FORMS are listed.
                            if (serie == FormInformation.FormInfo.Serie.FORMS)
                            {
                                string FormIdentifierString = Forms.P_BILAGEHANTERARE.GetNameFromForm(myform.FormNo, myform.MultNo, dokument);


                                Blankett tempblankett = new Blankett();
                                tempblankett.BlankettNamn = inf.GetVisualFormName(inf.GetWorksheetName(myform.FormNo));

                                // Multiple forms get the multiple number and identifier added, so
                                // multiple 2 shows as "name multipel 2" followed by the
                                // identifier.
                                if (inf.IsMultiple(myform.FormNo))
                                {
                                    tempblankett.BlankettNamn = inf.GetVisualFormName(inf.GetWorksheetName(myform.FormNo)) +
                                        " multipel " + myform.MultNo + FormIdentifierString;
                                }

                                tempblankett.formNo = myform.FormNo;
                                tempblankett.multNo = myform.MultNo;

                                BlankettCollection.Add(tempblankett);
                            }
                        }
                        // With no forms the list stays unbound and shows nothing.
                        if (BlankettCollection.Count > 0)
                        {
                            FileListViewBlanketter.ItemsSource = BlankettCollection;
                        }
                        FileListViewBlanketter.SelectedItems.Clear();
                    }
                    Mouse.SetCursor(Cursors.Arrow);
                }

            }

        }

        /// <summary>
        /// Clears oppna so the caller sees that no file was chosen.
        /// </summary>
        private void File_Cancel(object sender, RoutedEventArgs e)
        {
            oppna = false;
        }

        /// <summary>
        /// Runs only after a row has been selected. It reads the current selection again, copies
        /// its path to openPath when the finish text contains "Importera", then moves to
        /// finishPage2 and finishes the wizard.
        /// </summary>
        private void File_Finish(object sender, RoutedEventArgs e)
        {
            if (FileListSelectedRow != null)
            {
                FileListSelectedRow = (FileList)FileListViewInnevarande.SelectedItem;
                if (wizard.FinishButtonText.Contains("Importera"))
                {
                    openPath = FileListSelectedRow.FilePath;
                }
                WizardCommands.GoToPage.Execute("finishPage2", wizard);
                wizard.ExecuteFinish();
            }
        }



        /// <summary>
        /// Sorts by a clicked header that is listed in headerArray. A newly clicked column starts
        /// Descending and each repeat click toggles it: clicking Orgnr gives descending, clicking
        /// it again gives ascending.
        /// </summary>
        private void GridViewColumnHeaderClicked(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader GVCH = e.OriginalSource as GridViewColumnHeader;
            if (GVCH != null)
            {
                headerClicked = GVCH.Column;
                string header = headerClicked != null ? headerClicked.Header.ToString() : "";

                if (headerClicked != null && headerArray.IndexOf(header, 0) > -1)
                {
                    ListSortDirection direction;
                    if (headerClicked != lastHeaderClicked)
                    {
                        direction = ListSortDirection.Descending;
                    }
                    else
                    {
                        if (lastDirection == ListSortDirection.Ascending)
                            direction = ListSortDirection.Descending;
                        else
                            direction = ListSortDirection.Ascending;
                    }

                    Sort(header, direction);
                    lastHeaderClicked = headerClicked;
                    lastDirection = direction;
                }
            }
        }

        /// <summary>
        /// Finds the column whose header equals columnToSort, shows the right arrow on it and
        /// clears the arrows of the former column and of Företag. It saves the column and direction
        /// to the registry, then replaces the view's sort with one on the property named like the
        /// header and selects the first row.
        /// </summary>
        private void Sort(string columnToSort, ListSortDirection direction)
        {

            ListView lw = null;
            lw = FileListViewInnevarande;

            if (lw.ItemsSource == null)
            {
                return;
            }
            ICollectionView dataView = CollectionViewSource.GetDefaultView(lw.ItemsSource);
            if (dataView == null)
            {
                return;
            }

            GridView gridView = FindName("FileGridView") as GridView;

            for (int i = 0; i < gridView.Columns.Count; i++)
            {
                GridViewColumn column = gridView.Columns[i];
                if (column.Header.ToString() == columnToSort)
                {
                    // When no column was sorted before, the found column also becomes
                    // lastHeaderClicked, so the clearing step below does not remove its new arrow.
                    if (headerClicked == null)
                    {
                        lastHeaderClicked = column;
                    }
                    headerClicked = column;
                    break;
                }
            }

            if (direction == ListSortDirection.Ascending)
            {
                headerClicked.HeaderTemplate = this.Resources["HeaderTemplateArrowUp"] as DataTemplate;
            }
            else
            {
                headerClicked.HeaderTemplate = this.Resources["HeaderTemplateArrowDown"] as DataTemplate;
            }

            if (lastHeaderClicked != null && lastHeaderClicked != headerClicked)
            {
                lastHeaderClicked.HeaderTemplate = null;
            }

            // Företag carries an arrow from OppnaFile, so it is cleared whenever another column is
            // sorted.
            if (Företag.HeaderTemplate != null && headerClicked.Header.ToString() != "Företag")
            {
                Företag.HeaderTemplate = null;
            }

            string directionInName = "";
            if (direction == ListSortDirection.Ascending)
            { directionInName = "Ascending"; }
            else
            { directionInName = "Descending"; }


            ModifyRegistry Reg = new ModifyRegistry();
            Reg.BaseRegistryKey = Microsoft.Win32.Registry.CurrentUser;
            Reg.SubKey = regKeySettings;

            // Saved on every sort, so the next listing starts with the same sort.
            Reg.Write("OpenFileSavedColumn", columnToSort + "-" + directionInName);

            // Clearing first keeps a single sort key; without it, each click would add a secondary
            // sort.
            dataView.SortDescriptions.Clear();
            SortDescription sd = new SortDescription(columnToSort, direction);
            dataView.SortDescriptions.Add(sd);
            dataView.Refresh();
            // Selection goes back to the first row in the new order.
            lw.SelectedIndex = 0;
        }
    }


    /// <summary>
    /// One form of the imported file: its display name, bound through BlankettNamn, and the form
    /// and multiple numbers read back from the form model.
    /// </summary>
    public class Blankett
    {
        public string blankettNamn;
        public long formNo;
        public long multNo;

        public string BlankettNamn
        {
            get { return blankettNamn; }
            set { blankettNamn = value; }
        }

    }


    /// <summary>
    /// One file row; the property names are the sort keys and the fields AllFilter and the report
    /// read, so they must match the header names in headerArray.
    /// </summary>
    public class FileList
    {
        public string foretag;
        public string filnamn;
        public string orgnr;
        public string kundnr;
        public string fildatum;
        public string filepath;
        public string namn;

        public string Företag
        {
            get { return foretag; }
            set { foretag = value; }
        }

        public string Filnamn
        {
            get { return filnamn; }
            set { filnamn = value;}
        }

        public string Orgnr
        {
            get { return orgnr; }
            set { orgnr = value; }
        }

        public string Kundnr
        {
            get { return kundnr; }
            set { kundnr = value; }
        }
        public string Fildatum
        {
            get { return fildatum; }
            set { fildatum = value; }
        }

        public string FilePath
        {
            get { return filepath; }
            set { filepath = value; }
        }
        public string Namn
        {
            get { return namn; }
            set { namn = value; }
        }
    }
}
