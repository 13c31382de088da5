/*
 * Lists the declaration files in a folder for the current year or the previous year in a wizard
 * window, and hands back the path of the file the user picks in openPath. InitGuide sets the year
 * mode and shows the window modally. When the window loads, OppnaFile fills that year's
 * collection, either from a metadata store or by deserializing each file, and binds it to that
 * year's list view. isThisYear chooses which of two parallel sets of collections, list views, text
 * blocks, cache counters and registry subkeys is used; switching tabs flips it and reloads. The
 * sort chosen in Sort is saved in the registry and reapplied after each load, and the search boxes
 * filter the bound view through AllFilter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Drawing.Printing;
using System.IO;
using System.ComponentModel;
using System.Collections.ObjectModel;
using CoreEventManager ;
using CoreInfo;
using ActiproSoftware.Windows;
using ActiproSoftware.Windows.Controls.Ribbon;
using ActiproSoftware.Windows.Controls.Wizard;
using CoreUtilities;
using Microsoft.Win32 ;
using CoreSharedResources.Dialogs;
using CoreConversionManager;
using CorePrintEngine;
using WinSkattMainClass;
using WinSkatt.Guides.ImportFranFil;
using CoreSharedResources;
using CoreFileSerializer;

namespace WinSkatt.Guides.Oppna
{
/// <summary>
/// Interaction logic for GuideOppna.xaml
/// </summary>
public partial class GuideOppna : RibbonWindow
  {
    /// <summary>
    /// Chooses the active half of every paired member (Innevarande or Foregaende); OppnaFile, Sort
    /// and SkrivUt all branch on it.
    /// </summary>
    public bool isThisYear { get; set; }
    /// <summary>
    /// Set to true by every OppnaFile call and to false by File_Cancel.
    /// </summary>
    public bool oppna { get; set; }
    public bool oppnaEgen { get; set; }
    public bool oppnaAvancerat { get; set; }
    public bool oppnaEgenOK { get; set; }
    /// <summary>
    /// Current-year rows; bound to FileListViewInnevarande once a load finds at least one file. It
    /// is cleared and refilled in place, so the bound view sees the changes.
    /// </summary>
    private ObservableCollection<FileList> FileCollection = new ObservableCollection<FileList>() ;
    private ObservableCollection<FileList> FileCollectionForegaende = new ObservableCollection<FileList>();

    /// <summary>
    /// Last selected row; File_Finish does nothing while this is null.
    /// </summary>
    private FileList FileListSelectedRow;
    private ListSortDirection lastDirection;
    /// <summary>
    /// headerClicked is the column currently sorted and lastHeaderClicked the one before, so the
    /// arrow template can be moved between them and a repeated click can toggle direction.
    /// </summary>
    private GridViewColumn headerClicked, lastHeaderClicked;
    /// <summary>
    /// Only headers in this list react to clicks. Sort uses the header text as the sort property
    /// name, so each entry must also be a FileList property.
    /// </summary>
    ArrayList headerArray = new ArrayList(new[] { "Företag", "Filnamn", "Orgnr", "Kundnr", "Fildatum" });

    /// <summary>
    /// Default view of the bound current-year collection, used for filtering; it stays null until a
    /// load finds at least one file.
    /// </summary>
    public ICollectionView _fileListViewCollection;
    public ICollectionView _fileListViewCollectionForegaende;

    /// <summary>
    /// These four counters, together with the two folder fields below, are the cache that OppnaFile
    /// checks to skip rescanning a folder that has not changed.
    /// </summary>
    private int fileCountFolderInnevarande = 0;
    private int fileCountBokslutsFilerInnevarande = 0;
    private int fileCountFolderForegaende = 0;
    private int fileCountBokslutsFilerForegaende = 0;
    private string folderInnevarande = "";
    private string folderForegaende = "";
    /// <summary>
    /// Registry subkeys under HKEY_CURRENT_USER for each year's data folder and for the saved sort;
    /// like the extensions below, they start empty and are read on every load.
    /// </summary>
    public string regKeyInne = "";
    public string regKeyFore = "";
    public string regKeySettings = "";
    public string extensionInne = "";
    public string extensionFore = "";

    /// <summary>
    /// Result of the guide: the FilePath of the chosen row, set only when the finish button text
    /// contains "Öppna".
    /// </summary>
    public string openPath = "";
    /// <summary>
    /// When non-empty, only files whose personal or organisation number equals this value are
    /// listed.
    /// </summary>
    public string importedPnoBLA = "";
    /// <summary>
    /// Folder resolved by the last OppnaFile call; OppnaAnnan declares a local variable with the
    /// same name, which does not touch this field.
    /// </summary>
    private string dataFolder = "";

    public GuideOppna()
    {
      InitializeComponent();
    }

    public void InitGuide(bool thisYear, RoutedEventArgs e)
    {
      // Must be set before ShowDialog, because WindowLoaded runs inside it and loads the list for
      // this mode.
      isThisYear = thisYear;
      if (!isThisYear)
      {
        // Appended on each call, so calling InitGuide twice in previous-year mode on one instance
        // adds the suffix twice.
        OpenFile.Caption += " föregående år";
      }
      tBoxSok.Focus();

      // Blocks until the window closes; afterwards the caller can read openPath and oppna.
      this.ShowDialog();
    }

    public void ShowPrevious(bool show = true)
    {
      // Hidden keeps the tab's layout space, unlike Collapsed.
      if (show)
        tabItemForegaende.Visibility = Visibility.Visible;
      else
        tabItemForegaende.Visibility = Visibility.Hidden;
    }

    private void WindowLoaded(object sender, RoutedEventArgs e)
    {
      GeneralGuideFunctions.DialogInitializeManager.Add(this);

      // An empty path means there is no override, so the folder comes from the registry or falls
      // back to Documents.
      OppnaFile(""); //Visa standard-data-folder

    }

    /// <summary>
    /// Builds a six-column report of the active list and opens it in the preview dialog. Each row
    /// is a single string whose fields are separated by "¤" in the same order as the columns.
    /// </summary>
    private void SkrivUt(object sender, RoutedEventArgs e)
    {
      Report rapport = new Report();
      rapport.UserData = new List<string>();
      rapport.Columns = new List<Column>();

      // Skapa rapportens kolumner.
      Column column = new Column();
      column.Bredd = 30;
      column.Rubrik = "Rad";
      rapport.Columns.Add(column);

      column = new Column();
      column.Bredd = 190;
      column.Rubrik = "Namn";
      rapport.Columns.Add(column);

      column = new Column();
      column.Bredd = 190;
      column.Rubrik = "Filnamn";
      rapport.Columns.Add(column);

      column = new Column();
      column.Bredd = 85;
      column.Rubrik = "Orgnr";
      rapport.Columns.Add(column);

      column = new Column();
      column.Bredd = 65;
      column.Rubrik = "Kundnr";
      rapport.Columns.Add(column);

      column = new Column();
      column.Bredd = 75;
      column.Rubrik = "Fildatum";
      rapport.Columns.Add(column);

      ListView listview = null ;
      if (isThisYear)
      {
        listview = FileListViewInnevarande ;
      }
      else
      {
        listview = FileListViewForegaende;
      }

      // Nothing has been bound yet for this year, so there is nothing to print.
      if (listview.ItemsSource == null)
      {
        return;
      }
      ICollectionView dataView = CollectionViewSource.GetDefaultView(listview.ItemsSource);
      if (dataView == null)
      {
        return;
      }

      int rad = 0;
      // Enumerating the view instead of the collection prints the rows in their current sorted and
      // filtered order.
      foreach (FileList item in dataView)
      {
        string line = "";
        // The row number is 1-based: the first row starts with "1¤" followed by company, file
        // name, number, customer number and date.
        line = (rad + 1).ToString() + "¤" + item.Företag + "¤" + item.Filnamn + "¤" + item.Orgnr + "¤" + item.Kundnr + "¤" + item.Fildatum;
        rapport.UserData.Add(line);
        rad++;
      }

      WinSkattDialogs.PreviewDialog.printDialogUserData = rapport;
      WinSkattDialogs.PreviewDialog.Show("LISTA");

    }

    /// <summary>
    /// Lets the user load a different folder once. The picker opens at the year's saved folder, or
    /// at Documents if none is saved, and the choice is not written back to the registry.
    /// </summary>
    private void OppnaAnnan(object sender, RoutedEventArgs e)
    {
      //Browse folder to open files from
      System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
      ModifyRegistry reg = new ModifyRegistry();
      reg.BaseRegistryKey = Registry.CurrentUser;
      reg.SubKey = regKeyInne;
      string dataFolder = reg.Read("data");
      if (!isThisYear)
      {
        reg.SubKey = regKeyFore;
        dataFolder = reg.Read("data");
      }
      if (dataFolder != null && dataFolder.Length > 0)
      {
        dialog.SelectedPath = dataFolder;
      }
      else
      {
        dialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
      }

      if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
      {
        dataFolder = dialog.SelectedPath;
        OppnaFile(dataFolder);
        // Marked handled only when a folder was chosen.
        e.Handled = true;
      }
    }

    /// <summary>
    /// Lets the user pick a new default folder, saves it and loads it. Unlike OppnaAnnan, it always
    /// reads and writes the regKeyInne subkey, whatever isThisYear is.
    /// </summary>
    private void AndraStandardPlats(object sender, RoutedEventArgs e)
    {
      System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
      dialog.Description = "Markera den mapp du vill öppna filer från";
      ModifyRegistry reg = new ModifyRegistry();
      reg.BaseRegistryKey = Registry.CurrentUser;
      reg.SubKey = regKeyInne;
      string standardPath = reg.Read("data");
      if (standardPath != null && standardPath.Length > 0)
      {
        dialog.SelectedPath = standardPath;
      }
      else
      {
        dialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
      }

      if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
      {
        standardPath = dialog.SelectedPath;
        reg.SubKey = regKeyInne;
        // OppnaFile reads this value on later loads of the current year, so the choice persists
        // across sessions.
        reg.Write("data", standardPath);
        OppnaFile(standardPath);
      }
      e.Handled = true;
    }

    private void ConvertAll(object sender, RoutedEventArgs e)
    {
      QuickMessage.ReturnValue value = QuickMessage.Show("Denna konvertering kan ta väldigt lång tid om du har många deklarationer, vill du fortsätta?", "", QuickMessage.Type.YN);
      if (value == CoreSharedResources.Dialogs.QuickMessage.ReturnValue.Yes)
      {
        // On success, selecting the first tab raises TabControl_SelectionChanged, which reloads if
        // the year mode changes.
        if (WinSkattMainClass.WinSkattMain.Instance.ConvertAll()) //Konverterar alla i mappen
        {
          tabCtrl.SelectedIndex = 0; //Gå tillbaka till visa innevarande år
        }
      }
    }

    /// <summary>
    /// Resolves the folder in three steps: the year's registry value; Documents if that value is
    /// empty or the folder does not exist; and finally pathTofiles if it is non-empty. For example,
    /// an empty registry value with pathTofiles "" gives Documents. If the folder and counts match
    /// the cache, it only toggles the visible labels and returns. Otherwise it rebuilds the year's
    /// collection from every file whose name ends with the year's extension, updates the path and
    /// count labels, and rebinds and re-sorts the list, or, when no file was listed, goes back to
    /// Page1 and disables Finish.
    /// </summary>
    public void OppnaFile(string pathTofiles = "")
    {
      Mouse.SetCursor(Cursors.Wait);

      oppna = true;
      oppnaEgen = false;

      ModifyRegistry reg = new ModifyRegistry();
      reg.BaseRegistryKey = Registry.CurrentUser;
      reg.SubKey = regKeyInne;
      dataFolder = reg.Read("data");
      string bokslutsPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal); 
      string deklExtension = extensionInne; //standard för innevarande
      if (!isThisYear)
      {// Föregående år
        reg.SubKey = regKeyFore;
        dataFolder = reg.Read("data");
        deklExtension = extensionFore;
      }

      if (dataFolder == "" || dataFolder == null || !Directory.Exists(dataFolder))
      {
        dataFolder = bokslutsPath;
      }
      if(pathTofiles.Length > 0)
      {
        dataFolder = pathTofiles;
      }

      DirectoryInfo dirToSend = new DirectoryInfo(dataFolder);
      // Non-recursive. Files.Length counts every file in the folder, not only declarations, and
      // serves both as the progress total and as a cache key.
      FileInfo[] Files = dirToSend.GetFiles(); 

      List<object> theFile = null;
      if (isThisYear)
      {
        // Skips rebuilding only when the folder, its total file count and the listed count match
        // the last successful load. A file that changed in place without changing either count is
        // not picked up until the counts differ.
        if (dataFolder == folderInnevarande && Files.Length == fileCountFolderInnevarande && fileCountBokslutsFilerInnevarande == FileCollection.Count) //Nollställ inte, ingenting har hänt i bokslutsfilerna
        {
          tBlockSokvag.Visibility = Visibility.Visible;
          tBlockSokvagForegaende.Visibility = Visibility.Hidden;
          tBlockAntal.Visibility = Visibility.Visible;
          tBlockAntalForegaende.Visibility = Visibility.Hidden;
          Mouse.SetCursor(Cursors.Arrow);
          return;
        }
      }
      else
      {
        // Same cache check for the previous-year set.
        if (dataFolder == folderForegaende && Files.Length == fileCountFolderForegaende && fileCountBokslutsFilerForegaende == FileCollectionForegaende.Count) //Nollställ inte, ingenting har hänt i bokslutsfilerna
        {
          tBlockSokvagForegaende.Visibility = Visibility.Visible;
          tBlockSokvag.Visibility = Visibility.Hidden;
          tBlockAntalForegaende.Visibility = Visibility.Visible;
          tBlockAntal.Visibility = Visibility.Hidden;
          Mouse.SetCursor(Cursors.Arrow);
          return;
        }
      }
      //nollställ och lagra ny lista
      if (isThisYear)
      {
        FileCollection.Clear();
      }
      else
      {
        FileCollectionForegaende.Clear();
      }

      int fileNo = 0;

      FileMetadataStore metadataStore = null;
      List<string> metadataToClean = new List<string>();
      // This settings key is read for both years; quick reading is on only when the value is
      // exactly "1".
      CoreUtilities.ModifyRegistry regInstallningar = CoreMain.MainCore.Instance.GetRegistry("Software\\BL\\BL Skatt\\BL Skatt besk 2013\\installningar") ;
      bool useMetaData = regInstallningar.Read("usemetadatafile") == "1" ;
      if (useMetaData)
      {
        WinSkattMain.deklarationFileMetaDataReader deklarationFileMetaDataReader = new WinSkattMain.deklarationFileMetaDataReader();
        // The store is given the extension with its dots removed.
        metadataStore = new FileMetadataStore(dataFolder, deklExtension.Replace(".", ""), deklarationFileMetaDataReader, false);
      }

      string tmpFilename;
      List<object> fileInfo;
      // The progress dialog is only shown for folders with at least five files.
      if (Files.Length >= 5)
      {
        CoreSharedResources.Dialogs.LoadingDlg.Open(Files.Length, false, "Läser in lista. Var god vänta.");
      }
      DateTime nowdate = DateTime.Now;
      foreach (FileInfo file in Files)
      {
        // Counts every file, including skipped ones, so the progress bar reaches Files.Length.
        fileNo ++ ;
        tmpFilename = file.DirectoryName + "\\" + file.Name;
        // EndsWith here is case-sensitive, so a name that differs only in case from the extension
        // is skipped.
        if (file.Name.EndsWith(deklExtension))
        {
          // Recorded before the read is attempted, so a file whose read fails is still passed to
          // CleanupList.
          metadataToClean.Add(file.FullName) ;
          // Any exception for one file is swallowed by the empty catch below. That file is left
          // out of the list and the loop continues.
          try
          {
            fileInfo = new List<object>();
            string personNo = "";
            string name = "";
            string customNo = "";
            if (useMetaData)
            {
              // The metadata path returns a list of values by position: index 1 is the number, 2
              // the name, 3 the customer number and 5 the saved date.
              fileInfo = ((WinSkattMain.deklarationFileMetadata)metadataStore.GetFileInfo(tmpFilename, true)).GetInfo() ; 
				      if (!isThisYear)
              {
                // Previous year only. The saved date in the metadata is compared with the file's
                // last-write date as short date strings. Because only the date part is compared,
                // an edit made on the same day as the recorded save does not trigger an update.
                string tmpstring = fileInfo[5].ToString();
                DateTime readfiledate = file.LastWriteTime;
                string intFileDate = readfiledate.ToShortDateString();
                if (tmpstring != intFileDate)   // om senast sparad (metadata) <> senast sparad (faktisk fil) - uppdatera metadata via deklarationMetaDataReader
                {
                  WinSkattMain.deklarationFileMetaDataReader deklarationFileMetaDataReader = new WinSkattMain.deklarationFileMetaDataReader();
                  string newDeclarationFileName = file.Directory + "\\" + deklarationFileMetaDataReader.MetadataFileName();
                  if (System.IO.File.Exists(newDeclarationFileName))  //om redan konverterad inkludera, annars ta på nästa omgång
                  {
                    metadataStore.AddUpdateFileInfo(deklarationFileMetaDataReader.CreateMetadataFromFile(file.FullName), true);
                    fileInfo = ((WinSkattMain.deklarationFileMetadata)metadataStore.GetFileInfo(tmpFilename, true)).GetInfo();
                  }
                }
              }
              personNo = fileInfo[1].ToString(); //persnr_orgnr
              name = fileInfo[2].ToString(); //name
              customNo = fileInfo[3].ToString(); //knr
            }
            else
            {
              // Without metadata the whole file is deserialized. Its first element is a name/value
              // list, and the three fields are read from it by name.
              theFile = CoreFileSerializer.FileSerializer.Deserialize(tmpFilename, false, true);
              fileInfo = theFile[0] as List<object>;
              personNo = CoreInfo.BasInfo.GetValueByName("_personNo", fileInfo);
              name = CoreInfo.BasInfo.GetValueByName("_name", fileInfo);
              customNo = CoreInfo.BasInfo.GetValueByName("_customNo", fileInfo);
            }
            // Whether a _programVersion value is found decides between the form-based branch,
            // which uses the fields read above, and the classic branch, which reads positions 1 to
            // 3 of fileInfo directly.
            if (CoreInfo.BasInfo.GetValueByName("_programVersion", fileInfo) != null) //Skatteverkets blanketter
            {
              // With a filter number set, a matching file goes to the collection of the active
              // year; other files are dropped.
              if (importedPnoBLA != "") //Ta bara med fil från importerad pnr/orgnr
              {
                if (importedPnoBLA == personNo && isThisYear)
                {
                  FileCollection.Add(new FileList(){ Företag = name, Filnamn = file.Name, Orgnr = personNo, Kundnr = customNo, Fildatum = file.LastWriteTime.Date.ToShortDateString(), FilePath = tmpFilename });
                }
                else if (importedPnoBLA == personNo)
                {
                  FileCollectionForegaende.Add(new FileList(){ Företag = name, Filnamn = file.Name, Orgnr = personNo, Kundnr = customNo, Fildatum = file.LastWriteTime.Date.ToShortDateString(), FilePath = tmpFilename });
                }
              }
              else
              {
                if (isThisYear)
                {
                  FileCollection.Add(new FileList(){ Företag = name, Filnamn = file.Name, Orgnr = personNo, Kundnr = customNo, Fildatum = file.LastWriteTime.Date.ToShortDateString(), FilePath = tmpFilename });
                }
                else
                {
                  FileCollectionForegaende.Add(new FileList(){ Företag = name, Filnamn = file.Name, Orgnr = personNo, Kundnr = customNo, Fildatum = file.LastWriteTime.Date.ToShortDateString(), FilePath = tmpFilename });
                }
              }
            }
            else //klassiska deklarationer
            {
              // Same filter, but the number is compared against position 1 of fileInfo.
              if (importedPnoBLA != "") //Ta bara med fil från importerad pnr/orgnr
              {
                if (importedPnoBLA == fileInfo[1].ToString() && isThisYear)
                {
                  FileCollection.Add(new FileList(){ Företag = fileInfo[2].ToString(), Filnamn = file.Name, Orgnr = fileInfo[1].ToString(), Kundnr = fileInfo[3].ToString(), Fildatum = file.LastWriteTime.Date.ToShortDateString(), FilePath = tmpFilename });
                }
                else if (importedPnoBLA == fileInfo[1].ToString())
                {
                  FileCollectionForegaende.Add(new FileList(){ Företag = fileInfo[2].ToString(), Filnamn = file.Name, Orgnr = fileInfo[1].ToString(), Kundnr = fileInfo[3].ToString(), Fildatum = file.LastWriteTime.Date.ToShortDateString(), FilePath = tmpFilename });
                }
              }
              else
              {
                if (isThisYear)
                {
                  FileCollection.Add(new FileList(){ Företag = fileInfo[2].ToString(), Filnamn = file.Name, Orgnr = fileInfo[1].ToString(), Kundnr = fileInfo[3].ToString(), Fildatum = file.LastWriteTime.Date.ToShortDateString(), FilePath = tmpFilename });
                }
                else
                {
                  FileCollectionForegaende.Add(new FileList(){ Företag = fileInfo[2].ToString(), Filnamn = file.Name, Orgnr = fileInfo[1].ToString(), Kundnr = fileInfo[3].ToString(), Fildatum = file.LastWriteTime.Date.ToShortDateString(), FilePath = tmpFilename });
                }
              }
            }
          }
          catch
          {
          }
          if(CoreSharedResources.Dialogs.LoadingDlg.IsOpen())
          {
            if (!useMetaData)
            {
              // Shows at most the last 50 characters of the name; a 60-character name shows "..."
              // plus characters 10 to 59.
              CoreSharedResources.Dialogs.LoadingDlg.SetText("..." + file.Name.Substring(Math.Max(0, file.Name.Length - 50)) + "\n\nUnder inställningar kan du välja snabbinläsning av filer.");
            }
            else
            {
              CoreSharedResources.Dialogs.LoadingDlg.SetText("Läser in lista");
            }
          }
        }
        //Öka laddningsfönstret med 1
        if (CoreSharedResources.Dialogs.LoadingDlg.IsOpen())
        {
          // Advanced once for every file in the folder, whether or not it matched the extension.
          CoreSharedResources.Dialogs.LoadingDlg.SetCurrentElement(fileNo);
        }
      }
      //if more than 10 sekunder-visa meddelande
      TimeSpan diff = DateTime.Now - nowdate;
      // Measured from before the loop. The hint is shown only when quick reading was off and the
      // scan took longer than 10 seconds.
      if (diff.TotalSeconds > 10 && !useMetaData)
      {
        QuickMessage.Show("Du kan snabba upp inläsningen genom att bocka för \n \"Använd snabbinläsning vid listning av dokument\" \n under Inställningar -> Övriga inställningar. ");
      }

      // Runs only when quick reading was on and at least one file with the extension was seen; the
      // store is then saved.
      if (metadataStore != null && metadataToClean.Count() > 0)
      {
        metadataStore.CleanupList(metadataToClean);
        metadataStore.Save();
      }

      if (isThisYear)
      {
        // Long paths keep their last 55 characters behind "..."; a 70-character path shows "..."
        // plus characters 15 to 69, with the full path in the tooltip.
        if (dataFolder.Length > 55)
        {
          tBlockSokvag.Text = "..." + dataFolder.Substring(dataFolder.Length - 55);
          tBlockSokvag.ToolTip = dataFolder;
        }
        else
        {
          tBlockSokvag.Text = (dataFolder);
          tBlockSokvag.ToolTip = dataFolder;
        }
        tBlockSokvag.Visibility = Visibility.Visible;
        tBlockSokvagForegaende.Visibility = Visibility.Hidden;

        tBlockAntal.Text = FileCollection.Count.ToString();
        tBlockAntal.Visibility = Visibility.Visible;
        tBlockAntalForegaende.Visibility = Visibility.Hidden;
      }
      else
      {
        if (dataFolder.Length > 55)
        {
          tBlockSokvagForegaende.Text = "..." + dataFolder.Substring(dataFolder.Length - 55);
          tBlockSokvagForegaende.ToolTip = dataFolder;
        }
        else
        {
          tBlockSokvagForegaende.Text = (dataFolder);
          tBlockSokvagForegaende.ToolTip = dataFolder;
        }
        tBlockSokvagForegaende.Visibility = Visibility.Visible;
        tBlockSokvag.Visibility = Visibility.Hidden;

        tBlockAntalForegaende.Text = FileCollectionForegaende.Count.ToString();
        tBlockAntalForegaende.Visibility = Visibility.Visible;
        tBlockAntal.Visibility = Visibility.Hidden;
      }

      //Läs in på nytt
      if ((isThisYear && FileCollection.Count > 0) || (!isThisYear && FileCollectionForegaende.Count > 0))
      {
        if (isThisYear)
        {
          // Clearing ItemsSource first makes the reassignment take effect even though the same
          // collection instance is assigned again.
          FileListViewInnevarande.ItemsSource = null;
          FileListViewInnevarande.ItemsSource = FileCollection;
          // Captured for tBoxSokChanged; it stays null until this branch has run once.
          _fileListViewCollection = CollectionViewSource.GetDefaultView(FileListViewInnevarande.ItemsSource);
          FileListViewInnevarande.SelectedIndex = 0;

          // The cache for the next call is written only here, after a successful non-empty load.
          fileCountFolderInnevarande = Files.Length;
          fileCountBokslutsFilerInnevarande = FileCollection.Count;
          folderInnevarande = dataFolder;
        }
        else
        {
          FileListViewForegaende.ItemsSource = null;
          FileListViewForegaende.ItemsSource = FileCollectionForegaende;
          _fileListViewCollectionForegaende = CollectionViewSource.GetDefaultView(FileListViewForegaende.ItemsSource);
          FileListViewForegaende.SelectedIndex = 0;

          fileCountFolderForegaende = Files.Length;
          fileCountBokslutsFilerForegaende = FileCollectionForegaende.Count;
          folderForegaende = dataFolder;
        }

        // Both company column headers get the up arrow; Sort below then removes Företag's arrow if
        // another column is sorted.
        Företag.HeaderTemplate = this.Resources["HeaderTemplateArrowUp"] as DataTemplate;
        Företag1.HeaderTemplate = this.Resources["HeaderTemplateArrowUp"] as DataTemplate;
        if (lastHeaderClicked != null)
        {
          if (lastHeaderClicked.Header.ToString() != "Företag")
          {
            lastHeaderClicked.HeaderTemplate = null;
          }
					lastHeaderClicked = headerClicked;
        }

        //Sortera enligt senast valt i inställningar
        reg.SubKey = regKeySettings;
        // Stored as "Column-Direction", for example "Filnamn-Descending". A missing value, or one
        // without "-", falls back to company ascending, and any direction text other than
        // "Descending" means ascending.
        string savedColumn = reg.Read("OpenFileSavedColumn");
        if (savedColumn == null || !savedColumn.Contains("-"))
        {
          savedColumn = "Företag-Ascending";
        }
        string savedColumnName = savedColumn.Split('-')[0];
        ListSortDirection direction = ListSortDirection.Ascending;
        if (savedColumn.Split('-')[1] == "Descending")
        {
          direction = ListSortDirection.Descending;
        }
        lastDirection = direction;
        Sort(savedColumnName, direction);

        // Finish is enabled only when at least one file is listed.
        wizard.ButtonContainer.FinishButton.IsEnabled = true;
      }
      else
      {
        QuickMessage.Show("Vald mapp innehåller inga filer. Välj en annan mapp!", "Filer saknas i mappen!");
        WizardCommands.GoToPage.Execute("Page1", this.wizard);
        wizard.ButtonContainer.FinishButton.IsEnabled = false;
      }
      // Closes the progress dialog in both branches, whether or not it was opened.
      CoreSharedResources.Dialogs.LoadingDlg.ForceClose();
      Mouse.SetCursor(Cursors.Arrow);
    }

    /// <summary>
    /// Shared by both search boxes; the box's name selects the current-year or previous-year view.
    /// An empty text removes the filter altogether.
    /// </summary>
    public void tBoxSokChanged(object sender, TextChangedEventArgs e)
    {
      TextBox filterBox = sender as TextBox;

      if (filterBox == null)
      {
        return ;
      }
      FilterString = filterBox.Text;
      // Text typed before any list has been bound is stored in FilterString but not applied.
      if ((filterBox.Name == "tBoxSok" ? _fileListViewCollection : _fileListViewCollectionForegaende) == null)
      {
        return ;
      }
      if (filterBox.Name == "tBoxSok")
      {
        if (FilterString.Length > 0)
        {
          // _fileListViewCollection is null until a non-empty list has been loaded, so typing
          // before that returns above.
          _fileListViewCollection.Filter = AllFilter;
          _fileListViewCollection.Refresh();
        }
        else
        {
          _fileListViewCollection.Filter = null;
        }
      }
      else
      {
        if (FilterString.Length > 0)
        {
          _fileListViewCollectionForegaende.Filter = AllFilter;
          _fileListViewCollectionForegaende.Refresh();
        }
        else
        {
          _fileListViewCollectionForegaende.Filter = null;
        }
      }
    }

    private string _filterString = "";
    /// <summary>
    /// One filter string is shared by both years, so the value set last applies to whichever view
    /// is refreshed next.
    /// </summary>
    public string FilterString
    {
      get
      {
        return _filterString;
      }
      set
      {
        _filterString = value;
      }
    }

    /// <summary>
    /// Case-insensitive substring match across the five displayed fields; for example "ab" matches
    /// a company named "AB Test" or a file named "lab.xyz".
    /// </summary>
    private bool AllFilter(object item)
    {
      FileList file = item as FileList;
      return file.Företag.ToLower().Contains(FilterString.ToLower())
            || file.Filnamn.ToLower().Contains(FilterString.ToLower())
            || file.Orgnr.ToLower().Contains(FilterString.ToLower())
            || file.Kundnr.ToLower().Contains(FilterString.ToLower())
            || file.Fildatum.ToLower().Contains(FilterString.ToLower())
      ;
    }

		private void FileListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      ListView listView = sender as ListView;
      if (listView != null)
      {
        // Becomes null when the selection is cleared, which makes File_Finish do nothing.
        FileListSelectedRow = (FileList)listView.SelectedItem;
      }
    }

    private void FileListView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
      ListView listView = sender as ListView;
      if (listView.SelectedItem == null)
        return;

      // Double-clicks whose direct target is a column header are ignored here, so they go to
      // sorting instead of opening a file.
      Type clickType = e.MouseDevice.DirectlyOver.GetType();
      if (clickType != typeof(System.Windows.Controls.GridViewColumnHeader))//Inte ett headerklick? ,,,så dubbelklick på listobjekt
      {
        FileListSelectedRow = (FileList)listView.SelectedItem;

        // openPath is set only for the open action, and the row is then cleared.
        if (wizard.FinishButtonText.Contains("Öppna"))
        {
          openPath = FileListSelectedRow.FilePath;

          FileListSelectedRow = null;
        }
        // Moves to the final page before finishing.
        WizardCommands.GoToPage.Execute("finishPage2", this.wizard);
        wizard.ExecuteFinish();
      }

    }

		private void File_Cancel(object sender, RoutedEventArgs e)
    {
			// Tells the caller that nothing should be opened.
			oppna = false;
    }

		private void File_Finish(object sender, RoutedEventArgs e)
    {
      //Kolla atr nått är valt, annars bara avbryt
      if (FileListSelectedRow != null)
      {
        // Takes the selection again from the active year's list, because FileListSelectedRow may
        // have been set from the other list.
        if (isThisYear)
        {
          FileListSelectedRow = (FileList)FileListViewInnevarande.SelectedItem;
        }
        else
        {
          FileListSelectedRow = (FileList)FileListViewForegaende.SelectedItem;
        }
        if (wizard.FinishButtonText.Contains("Öppna"))
        {
          openPath = FileListSelectedRow.FilePath;
        }
        WizardCommands.GoToPage.Execute("finishPage2", this.wizard);
        wizard.ExecuteFinish();
      }
    }

    /// <summary>
    /// A click on a new column sorts it descending first; clicking the same column again toggles,
    /// for example Descending, then Ascending, then Descending.
    /// </summary>
    private void GridViewColumnHeaderClicked(object sender, RoutedEventArgs e)
    {
      GridViewColumnHeader columnHeader = e.OriginalSource as GridViewColumnHeader;
      if (columnHeader != null)
      {
        headerClicked = columnHeader.Column;
        string header = headerClicked != null ? headerClicked.Header.ToString() : "";
        
        if (headerClicked != null && headerArray.IndexOf(header, 0) > -1) //Sortera inte om kolumnen ej är i headerarrayen
        {
          ListSortDirection direction;
          if (headerClicked != lastHeaderClicked)
          {
            direction = ListSortDirection.Descending;
          }
          else
          {
            if (lastDirection == ListSortDirection.Ascending)
            {
              direction = ListSortDirection.Descending;
            }
            else
            {
              direction = ListSortDirection.Ascending;
            }
          }
          Sort(header, direction);
          lastHeaderClicked = headerClicked;
          lastDirection = direction;
        }
      }
    }

    /// <summary>
    /// Locates the column in FileGridView whose header matches, moves the arrow template to it,
    /// saves the choice in the registry, and replaces the view's sorting with a single key on the
    /// property of that name. It then selects the first row.
    /// </summary>
    private void Sort(string columnToSort, ListSortDirection direction)
    {
      ListView myListView = null;
      if (isThisYear)
      {
        myListView = FileListViewInnevarande;
      }
      else
      {
        myListView = FileListViewForegaende;
      }
      if (myListView.ItemsSource == null)
      {
        return;
      }
      ICollectionView dataView = CollectionViewSource.GetDefaultView(myListView.ItemsSource);
      if (dataView == null)
      {
        return;
      }

      GridView gridView=this.FindName("FileGridView") as GridView;
      //Hitta aktuell kolumn i gridView för "Columns"
      for (int i = 0; i < gridView.Columns.Count; i++)
      {
        GridViewColumn column = gridView.Columns[i] as GridViewColumn;
        if (column.Header.ToString() == columnToSort)
        {
          // On the first sort, headerClicked is null, so the previous column is set to the same
          // column and its arrow is not cleared below.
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
      // Företag keeps the arrow that OppnaFile put on it unless another column is being sorted.
      if (Företag.HeaderTemplate != null && headerClicked.Header.ToString() != "Företag")
      {
        Företag.HeaderTemplate = null;
      }

      //Save current Sort to Registry
      string ascOrDesc="";
      if (direction == ListSortDirection.Ascending)
      {
        ascOrDesc = "Ascending";
      }
      else
      {
        ascOrDesc = "Descending";
      }
      ModifyRegistry reg = new ModifyRegistry();
      reg.BaseRegistryKey = Registry.CurrentUser;
      reg.SubKey = regKeySettings;
      // Written on every sort, including the one OppnaFile reapplies, so the last order survives
      // to the next session.
      reg.Write("OpenFileSavedColumn", columnToSort + "-" + ascOrDesc);

      // Cleared first so that only one sort key is ever active.
      dataView.SortDescriptions.Clear();
      SortDescription sd = new SortDescription(columnToSort, direction);
      dataView.SortDescriptions.Add(sd);
      dataView.Refresh();
      myListView.SelectedIndex = 0;
    }

		public void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      TabControl tabControl = sender as TabControl;
      // The tab header text decides the mode: "Innevarande år" means current year, any other
      // header means previous year. A reload runs only when the mode actually changes, and the
      // cache in OppnaFile makes the return to an unchanged folder quick.
      if (tabControl.SelectedItem != null && (tabControl.SelectedItem as TabItem).Header.ToString() == "Innevarande år" && !isThisYear)
      {
        isThisYear = true;
        OppnaFile("");
      }
      else if (tabControl.SelectedItem != null && (tabControl.SelectedItem as TabItem).Header.ToString() != "Innevarande år" && isThisYear)
      {
        isThisYear = false;
        OppnaFile("");
      }

      e.Handled = true; //Så vi inte kommer till finish/cancel rutinerna
    }
	}
}
