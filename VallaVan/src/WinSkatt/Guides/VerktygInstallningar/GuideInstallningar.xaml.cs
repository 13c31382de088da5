/*
 * Code-behind for a multi-page settings wizard that covers folders, the backup schedule, file
 * naming, printing, theme and zoom, and a set of behaviour flags. Most pages follow one pattern. A
 * Selecting handler loads values from the registry, the main window or the print settings manager
 * into the controls, and an Unselecting handler writes them back only when the user moves forward
 * with Next. One ModifyRegistry field with a changeable SubKey is shared, so each group of reads
 * or writes first points it at its key. Snapshots taken at construction let backward navigation
 * and Cancel restore earlier values, and initBackup or InitUtskrift open a single page that
 * finishes the wizard once saved.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;
using ActiproSoftware.Windows.Controls.Wizard;
using CoreMain;
using CoreMainForm;
using static CorePrintEngine.WPFContent;
using CoreSharedResources;
using CoreSharedResources.Dialogs;
using CoreUtilities;
using Microsoft.Win32;
using WinSkattInfo;
using WinSkattMainClass;
using Application = System.Windows.Application;
using Button = System.Windows.Controls.Button;
using CheckBox = System.Windows.Controls.CheckBox;
using ComboBox = System.Windows.Controls.ComboBox;
using ComboBoxItem = System.Windows.Controls.ComboBoxItem;
using TextBox = System.Windows.Controls.TextBox;

#endregion

namespace WinSkatt.Guides.VerktygInstallningar
{
    /// <summary>
    ///     Interaction logic for GuideInstallningar.xaml
    /// </summary>
    public partial class GuideInstallningar
    {
        /// <summary>
        /// Registry accessor rooted at HKEY_CURRENT_USER and shared by most methods. Its SubKey is
        /// reassigned before each group of reads or writes, so a read that does not set SubKey
        /// first acts on whatever key the previous code left behind.
        /// </summary>
        private readonly ModifyRegistry reg;

        public bool foreslaBilaga;
        public bool utskriftNollor;
        public bool skapaBalansResultatHeltal;
        public bool visaSkuldposter;
        public bool fargUtskrift;
        /// <summary>
        /// Set to true by PageFinished_Finish; nothing in this class sets it back to false.
        /// </summary>
        public bool finished;
        public bool recreateAnnualReport;

        /// <summary>
        /// Sliders found by name in the main window. Each guide slider gets one of them as
        /// DataContext, and the paired OriginalValue field keeps its value from construction so
        /// PageOvriga_Cancel can put it back.
        /// </summary>
        private Slider formSlider;
        private double formSliderOriginalValue;
        private Slider menuSlider;
        private double menuSliderOriginalValue;
        private Slider rightNavPaneSlider;
        private double rightNavPaneSliderOriginalValue;
        private Slider dialogSlider;
        private double dialogSliderOriginalValue;
        private Slider leftNavPaneSlider;
        private double leftNavPaneSliderOriginalValue;
        /// <summary>
        /// Theme index that was current when the theme list was first filled; PageOvriga_Cancel
        /// reapplies it.
        /// </summary>
        private int selectedIndexThemeOrig;
        /// <summary>
        /// States of three flag check boxes, taken in InitOvrigaInstallningar and moved forward
        /// after each save. They restore the boxes when the Övriga page is left without Next.
        /// </summary>
        private bool silentBotManagerOriginalValue;
        private bool showInternetPageOriginalValue;
        private bool checkForUpdatesOriginalValue;
        public ArrayList nyckelArrayBR;
        public ArrayList nyckelArrayRR;
        public ArrayList nyckelArrayBRLongName;
        public ArrayList nyckelArrayRRLongName;

        /// <summary>
        /// Full, unshortened folder paths. The text boxes may show a shortened form, but these
        /// fields hold what is written to the registry and what is passed to the folder browser as
        /// its start folder.
        /// </summary>
        public string pathToFiles = "";
        public string pathToTemplatesBokslut = "";
        public string pathToTemplatesAR = "";
        public string pathToSIE = "";
        public string pathToPDF = "";
        public string pathToInternFolder = "";
        public string pathToExternFolder = "";
        public string pathToExternFolderAll = "";
        public string backupExternAllOnExit = "";
        public string pathToDatabase = "";
        public string fileNameType = "";
        /// <summary>
        /// When true, the next forward save on the backup page or the print page jumps to
        /// PageFinished and finishes the wizard. Only initBackup and InitUtskrift set it.
        /// </summary>
        private bool forceClose;
        /// <summary>
        /// Guards InitializeSkrivareCombo so the printer list is enumerated and filled once per
        /// dialog, even though the print page can be selected many times.
        /// </summary>
        private bool printersAdded;

        /// <summary>
        /// Snapshot of the six declaration check boxes in the order print, save, exit, errors,
        /// warnings, tips. PageOvriga_Unselecting restores them by index, so the order of the Add
        /// calls must match in every place that fills the list.
        /// </summary>
        private List<bool?> DeklarationCheckBoxes = new List<bool?>();

        /// <summary>
        /// Snapshot of eight form-setting check boxes, indexed 0 to 7 as marked where the list is
        /// filled.
        /// </summary>
        private List<bool?> BlankettSettingsCheckBoxes = new List<bool?>();

        /// <summary>
        /// Snapshot of the four status check boxes, indexed 0 to 3.
        /// </summary>
        private List<bool?> StatusCheckBoxes = new List<bool?>();

        /// <summary>
        /// Snapshot of the SIE settings as strings, indexed 0 to 6: two flags stored as "1" or "0",
        /// two text box values and three combo box indexes.
        /// </summary>
        private List<string> SIESettings = new List<string>();

        /// <summary>
        /// Static flag that is true between WindowLoaded and WindowUnloaded, so other code can see
        /// whether the dialog is open without holding a reference to it.
        /// </summary>
        public static bool isDialogOpen;

        /// <summary>
        ///     Initializes a new instance of the <see cref="GuideInstallningar" /> class.
        /// </summary>
        public GuideInstallningar()
        {
            // InitializeComponent must run first, because every following step reads or writes
            // named controls declared in the XAML.
            InitializeComponent();
            reg = new ModifyRegistry();
            // All registry access through the field lands under HKEY_CURRENT_USER.
            reg.BaseRegistryKey = Registry.CurrentUser;
            InitDokumentInstallningar();
            // Binds the zoom sliders, loads the behaviour flags and takes the undo snapshots. This
            // runs once, while GetValuesFromRegistry below also runs again on several page
            // selections.
            InitOvrigaInstallningar();
            GetValuesFromRegistry();
            // Each of these four labels carries an (EXTENSION) placeholder, replaced with the file
            // extension .sk3. A label without the placeholder is left unchanged.
            checkBoxPersonnummer8.Content = checkBoxPersonnummer8.Content.ToString()
                .Replace("(EXTENSION)", ".sk3");
            checkBoxPersonnummer10.Content = checkBoxPersonnummer10.Content.ToString()
                .Replace("(EXTENSION)", ".sk3");
            checkBoxKundnummer.Content = checkBoxKundnummer.Content.ToString()
                .Replace("(EXTENSION)", ".sk3");
            checkBoxTaxeringsar.Content = checkBoxTaxeringsar.Content.ToString()
                .Replace("(EXTENSION)", ".sk3");
            // The wizard opens in normal multi-page mode unless initBackup or InitUtskrift is
            // called afterwards.
            forceClose = false;
        }

        /// <summary>
        ///     Jumps straight to backup during initialization.
        /// </summary>
        public void initBackup()
        {
            // Must be called after construction, when the wizard control exists. Hiding the back
            // button keeps the user on this page, and forceClose makes PageSakerhet_Unselecting
            // finish the wizard right after the backup settings are saved.
            WizardCommands.GoToPage.Execute("PageSakerhet", wizard);
            wizard.SelectedPage.BackButtonVisible = false;
            forceClose = true;
        }

        /// <summary>
        ///     Jumps straight to utskrift during initialization.
        /// </summary>
        public void InitUtskrift()
        {
            // Same single-page mode as initBackup, but for the print page;
            // PageUtskrift_Unselecting finishes the wizard after saving.
            WizardCommands.GoToPage.Execute("PageUtskrift", wizard);
            wizard.SelectedPage.BackButtonVisible = false;
            forceClose = true;
        }

        /// <summary>
        ///     Window loaded.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">RoutedEventArgs</param>
        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            // Registers the dialog with the shared initialize manager. It also hooks the two
            // numeric text boxes into the main form's text box event handling, and WindowUnloaded
            // removes those hooks again.
            GeneralGuideFunctions.DialogInitializeManager.Add(this);
            WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(tbWarnIfHigher);
            WinSkattMain.Instance.AnyForm.SetupDialogTextboxEvents(tbAvrundaSIE);
            isDialogOpen = true;
        }

        /// <summary>
        /// Event handler for when window is initalized
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WindowInitialized(object sender, EventArgs e)
        {
            // Owner must be set in this event or TextBoxes with TextAlignment=Right will not function properly if the dialog is moved
            if (((Window) WinSkattMain.Instance.MainWindow).OwnedWindows.Count == 0)
            {
                Owner = (Window) WinSkattMain.Instance.MainWindow;
            }
            else
            {
                // When the main window already owns windows, the most recent one (the last in
                // OwnedWindows) becomes this dialog's owner instead of the main window.
                Owner = ((Window) WinSkattMain.Instance.MainWindow).OwnedWindows[((Window) WinSkattMain.Instance.MainWindow).OwnedWindows.Count - 1];
            }
        }

        /// <summary>
        ///     Pages the finished_ finish.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void PageFinished_Finish(object sender, RoutedEventArgs e)
        {
            // Records that the wizard reached its finish page. Setting Handled stops the routed
            // event from travelling further up the tree.
            finished = true;
            e.Handled = true;
        }

        #region Window Events

        /// <summary>
        ///     Window unloaded.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">RoutedEventArgs</param>
        private void WindowUnloaded(object sender, RoutedEventArgs e)
        {
            // Reverses WindowLoaded: the open flag is cleared and the text box hooks are removed.
            isDialogOpen = false;
            WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(tbWarnIfHigher);
            WinSkattMain.Instance.AnyForm.ClearDialogTextboxEvents(tbAvrundaSIE);

            // If the active form's FormNo is 202, its PreProcessForm runs once more as the dialog
            // unloads.
            if (WinSkattMain.Instance.ActiveForm != null && WinSkattMain.Instance.ActiveForm.FormNo == 202)
            {
                ((FormControlEvent) WinSkattMain.Instance.ActiveForm).PreProcessForm();
            }
        }

        #endregion

        #region Mappar

        /// <summary>
        ///     Skaffa värden från registry, utom dialog under Dokument-avsnitt
        /// </summary>
        private void GetValuesFromRegistry()
        {
            // Reloads every folder, backup and file-name setting from the registry into the
            // controls. It runs from the constructor and on each selection of the folder, backup,
            // file-name and general document pages, so values chosen but not yet saved on those
            // pages are replaced by the stored ones.
            reg.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\mappar\\data";
            // A missing value becomes an empty string, so pathToFiles is never null after this
            // line. The Contains checks on the backup paths below depend on that.
            pathToFiles = reg.Read("data") != null
                ? reg.Read("data")
                : "";

            // Paths longer than 65 characters are shown through GetShortName, and the ScreenTip
            // carries the full path. An empty path leaves the text box and tooltip as they were.
            if (pathToFiles != null && pathToFiles.Length != 0)
            {
                // If path is too long truncate it
                if (pathToFiles.Length > 65)
                {
                    tBoxPathBokslutsfiler.Text = GetShortName(pathToFiles);
                }
                else
                {
                    tBoxPathBokslutsfiler.Text = pathToFiles;
                }

                // Add tooltip that shows full path.
                ScreenTip tip = new ScreenTip();
                tip.Description = pathToFiles;
                tBoxPathBokslutsfiler.ToolTip = tip;
            }

            reg.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\mappar\\sie";
            // Unlike the data path, a missing SIE value leaves pathToSIE null and the text box
            // untouched.
            pathToSIE = reg.Read("sie");
            if (pathToSIE != null && pathToSIE.Length != 0)
            {
                if (pathToSIE.Length > 65)
                {
                    tBoxPathSiefiler.Text = GetShortName(pathToSIE);
                }
                else
                {
                    tBoxPathSiefiler.Text = pathToSIE;
                }

                ScreenTip tip = new ScreenTip();
                tip.Description = pathToSIE;
                tBoxPathSiefiler.ToolTip = tip;
            }

            reg.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\mappar\\pdf";
            pathToPDF = reg.Read("pdf");
            if (pathToPDF != null && pathToPDF.Length != 0)
            {
                if (pathToPDF.Length > 65)
                {
                    tBoxPathPdffiler.Text = GetShortName(pathToPDF);
                }
                else
                {
                    tBoxPathPdffiler.Text = pathToPDF;
                }

                ScreenTip tip = new ScreenTip();
                tip.Description = pathToPDF;
                tBoxPathPdffiler.ToolTip = tip;
            }

            // Any exception in this block, such as a failing CreateDirectory, is swallowed so the
            // rest of the settings still load. The text box then keeps its earlier content.
            try
            {
                reg.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\mappar\\backupintern";
                pathToInternFolder = reg.Read("backupintern") != null
                    ? reg.Read("backupintern")
                    : "";

                // String.Contains with an empty pathToFiles is always true, so with no data folder
                // set none of this adjustment happens. Otherwise a path whose text does not
                // contain the data path gets an "Intern Säkerhetskopiering" subfolder appended,
                // unless that name already appears. Example: data C:\Data and stored D:\Backup
                // give D:\Backup\Intern Säkerhetskopiering.
                if (!pathToInternFolder.Contains(pathToFiles) && pathToInternFolder != "")
                {
                    if (!pathToInternFolder.Contains("Intern Säkerhetskopiering"))
                    {
                        pathToInternFolder += "\\" + "Intern Säkerhetskopiering";
                    }

                    // The registry is rewritten only when the folder had to be created. If it
                    // already exists, the appended path stays in the field until SetPathToRegistry
                    // option 2 saves it on Next.
                    if (!Directory.Exists(pathToInternFolder))
                    {
                        Directory.CreateDirectory(pathToInternFolder);
                        reg.Write("backupintern", pathToInternFolder);
                        QuickMessage.Show("Mappen " + pathToInternFolder + " har skapats.");
                    }
                }

                if (pathToInternFolder != null && pathToInternFolder.Length != 0)
                {
                    if (pathToInternFolder.Length > 65)
                    {
                        tBoxPathInternFolder.Text = GetShortName(pathToInternFolder);
                    }
                    else
                    {
                        tBoxPathInternFolder.Text = pathToInternFolder;
                    }

                    // Doubled backslashes are collapsed in the displayed text only; the field
                    // keeps the path as it was read.
                    tBoxPathInternFolder.Text = tBoxPathInternFolder.Text.Replace("\\\\", "\\");

                    ScreenTip tip = new ScreenTip();
                    tip.Description = pathToInternFolder;
                    tBoxPathInternFolder.ToolTip = tip;
                }
            }
            catch (Exception)
            {
            }

            try
            {
                reg.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\mappar\\backupextern";
                pathToExternFolder = reg.Read("backupextern") != null
                    ? reg.Read("backupextern")
                    : "";

                // Same subfolder rule as for the internal backup, using "Extern
                // Säkerhetskopiering".
                if (!pathToExternFolder.Contains(pathToFiles) && pathToExternFolder != "")
                {
                    if (!pathToExternFolder.Contains("Extern Säkerhetskopiering"))
                    {
                        pathToExternFolder += "\\" + "Extern Säkerhetskopiering";
                    }

                    if (!Directory.Exists(pathToExternFolder))
                    {
                        Directory.CreateDirectory(pathToExternFolder);
                        reg.Write("backupextern", pathToExternFolder);
                        QuickMessage.Show("Mappen " + pathToExternFolder + " har skapats.");
                    }
                }

                if (pathToExternFolder != null && pathToExternFolder.Length != 0)
                {
                    if (pathToExternFolder.Length > 65)
                    {
                        tBoxPathExternFolder.Text = GetShortName(pathToExternFolder);
                    }
                    else
                    {
                        tBoxPathExternFolder.Text = pathToExternFolder;
                    }

                    tBoxPathExternFolder.Text = tBoxPathExternFolder.Text.Replace("\\\\", "\\");

                    ScreenTip tip = new ScreenTip();
                    tip.Description = pathToExternFolder;
                    tBoxPathExternFolder.ToolTip = tip;
                }
            }
            catch (Exception)
            {
            }

            // No SubKey is set here, so this read uses the backupextern key left by the block
            // above. btnPathExternFolderAll_Click and SetPathToRegistry option 5 write
            // backupexternall under that same key.
            pathToExternFolderAll = reg.Read("backupexternall") != null
                ? reg.Read("backupexternall")
                : "";

            // Same subfolder rule as for the other backup paths, using "Daglig säkerhetskopiering
            // alla". Here only the folder check and creation sit inside the try.
            if (!pathToExternFolderAll.Contains(pathToFiles) && pathToExternFolderAll != "")
            {
                if (!pathToExternFolderAll.Contains("Daglig säkerhetskopiering alla"))
                {
                    pathToExternFolderAll += "\\" + "Daglig säkerhetskopiering alla";
                }

                try
                {
                    if (!Directory.Exists(pathToExternFolderAll))
                    {
                        Directory.CreateDirectory(pathToExternFolderAll);
                        reg.Write("backupexternall", pathToExternFolderAll);
                        QuickMessage.Show("Mappen " + pathToExternFolderAll + " har skapats.");
                    }
                }
                catch (Exception)
                {
                }
            }

            if (pathToExternFolderAll != null && pathToExternFolderAll.Length != 0)
            {
                // Unlike the two other backup paths, the field itself is normalised here. The
                // doubled backslashes are therefore also gone from the value later passed to
                // option 5.
                pathToExternFolderAll = pathToExternFolderAll.Replace("\\\\", "\\");
                if (pathToExternFolderAll.Length > 65)
                {
                    tBoxPathExternFolderAll.Text = GetShortName(pathToExternFolderAll);
                }
                else
                {
                    tBoxPathExternFolderAll.Text = pathToExternFolderAll;
                }

                ScreenTip tip = new ScreenTip();
                tip.Description = pathToExternFolderAll;
                tBoxPathExternFolderAll.ToolTip = tip;
            }

            // Reads the on-exit flag from the backupextern key. Further down,
            // backupAllFilesOnClose from the settings key sets the same check box again, so that
            // later read decides what it shows.
            checkBoxBackupAll.IsChecked = reg.Read("backupexternallonexit") == "1" ? true : false;
            ScreenTip tooltipBackupAll = new ScreenTip();
            tooltipBackupAll.Description = "Säkerhetskopieringen av alla filer dagligen kommer att ske när programmet avslutas.";
            checkBoxBackupAll.ToolTip = tooltipBackupAll;

            // Both interval lists are cleared and rebuilt on every call. Without this, each page
            // selection that reloads settings would append another copy of the items.
            coBoxTimeIntervalIntern.Items.Clear();
            coBoxTimeIntervalExtern.Items.Clear();

            // Item order matters: index 0 means no internal backup, and SetPathToRegistry option 9
            // sets AutoBackupEnabled from SelectedIndex != 0.
            ComboBoxItem noCopy = new ComboBoxItem();
            noCopy.Content = "Ingen kopiering";
            coBoxTimeIntervalIntern.Items.Add(noCopy);

            ComboBoxItem fiveMinutes = new ComboBoxItem();
            fiveMinutes.Content = "5 minuter";
            coBoxTimeIntervalIntern.Items.Add(fiveMinutes);

            ComboBoxItem fifteenMinutes = new ComboBoxItem();
            fifteenMinutes.Content = "15 minuter";
            coBoxTimeIntervalIntern.Items.Add(fifteenMinutes);

            ComboBoxItem thirtyMinutes = new ComboBoxItem();
            thirtyMinutes.Content = "30 minuter";
            coBoxTimeIntervalIntern.Items.Add(thirtyMinutes);

            ComboBoxItem oneHour = new ComboBoxItem();
            oneHour.Content = "1 timme";
            coBoxTimeIntervalIntern.Items.Add(oneHour);

            ComboBoxItem fourHours = new ComboBoxItem();
            fourHours.Content = "4 timmar";
            coBoxTimeIntervalIntern.Items.Add(fourHours);

            ComboBoxItem eightHours = new ComboBoxItem();
            eightHours.Content = "8 timmar";
            coBoxTimeIntervalIntern.Items.Add(eightHours);

            coBoxTimeIntervalIntern.IsEnabled = true;
            LabelInterval.IsEnabled = true;

            // External interval items. Option 9 stores SelectedIndex - 1 as the schedule, so
            // "Ingen kopiering" gives -1, "8 timmar" 0, "1 dygn" 1 and "2 dygn" 2.
            ComboBoxItem noCopyES = new ComboBoxItem();
            noCopyES.Content = "Ingen kopiering";
            coBoxTimeIntervalExtern.Items.Add(noCopyES);

            ComboBoxItem interval8Hour = new ComboBoxItem();
            interval8Hour.Content = "8 timmar";
            coBoxTimeIntervalExtern.Items.Add(interval8Hour);

            ComboBoxItem interval24Hour = new ComboBoxItem();
            interval24Hour.Content = "1 dygn";
            coBoxTimeIntervalExtern.Items.Add(interval24Hour);

            ComboBoxItem interval48Hour = new ComboBoxItem();
            interval48Hour.Content = "2 dygn";
            coBoxTimeIntervalExtern.Items.Add(interval48Hour);

            coBoxTimeIntervalExtern.IsEnabled = true;
            LabelIntervalExtern.IsEnabled = true;

            reg.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\installningar";
            // For each backup setting, a missing value is replaced by a default that is also
            // written back. After the first run, every one of these values exists in the key.
            if (reg.Read("backupFileOnClose") == null)
            {
                chBox_Copy.IsChecked = false;
                reg.Write("backupFileOnClose", "0");
            }
            else
            {
                chBox_Copy.IsChecked = reg.Read("backupFileOnClose") == "1" ? true : false;
            }

            if (reg.Read("backupAllFilesOnClose") == null)
            {
                checkBoxBackupAll.IsChecked = false;
                reg.Write("backupAllFilesOnClose", "0");
            }
            else
            {
                checkBoxBackupAll.IsChecked = reg.Read("backupAllFilesOnClose") == "1" ? true : false;
            }


            if (reg.Read("timeIntervalIntern") == null)
            {
                // Selecting index 0 first makes Text hold the first item's label, and that label
                // is what gets stored as the default: "Ingen kopiering" for the interval lists.
                coBoxTimeIntervalIntern.SelectedIndex = 0;
                reg.Write("timeIntervalIntern", coBoxTimeIntervalIntern.Text);
            }
            else
            {
                // These settings are stored and restored as label text rather than as an index.
                coBoxTimeIntervalIntern.Text = reg.Read("timeIntervalIntern");
            }

            if (reg.Read("timeIntervalExtern") == null)
            {
                coBoxTimeIntervalExtern.SelectedIndex = 0;
                reg.Write("timeIntervalExtern", coBoxTimeIntervalExtern.Text);
            }
            else
            {
                coBoxTimeIntervalExtern.Text = reg.Read("timeIntervalExtern");
            }

            if (reg.Read("noOfCopiesIntern") == null)
            {
                coBoxNoOfCopiesIntern.SelectedIndex = 0;
                reg.Write("noOfCopiesIntern", coBoxNoOfCopiesIntern.Text);
            }
            else
            {
                coBoxNoOfCopiesIntern.Text = reg.Read("noOfCopiesIntern");
            }

            if (reg.Read("noOfCopiesExtern") == null)
            {
                coBoxNoOfCopiesExtern.SelectedIndex = 0;
                reg.Write("noOfCopiesExtern", coBoxNoOfCopiesExtern.Text);
            }
            else
            {
                coBoxNoOfCopiesExtern.Text = reg.Read("noOfCopiesExtern");
            }

            // The database path lives under a different key tree. It is the key's default, unnamed
            // value, which is why it is read with an empty name.
            reg.SubKey = "Software\\BL\\BL Klient\\BL Klient Besk 2013\\mappar\\data";
            pathToDatabase = reg.Read("");
            if (pathToDatabase != null && pathToDatabase.Length != 0)
            {
                if (pathToDatabase.Length > 65)
                {
                    tBoxPathDataBase.Text = GetShortName(pathToDatabase);
                }
                else
                {
                    tBoxPathDataBase.Text = pathToDatabase;
                }

                ScreenTip tip = new ScreenTip();
                tip.Description = pathToDatabase;
                tBoxPathDataBase.ToolTip = tip;
            }

            // filnamn
            reg.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\filNamn\\filNamnTyp";
            // The stored code checks exactly one of six boxes. Empty or "0" checks
            // checkBoxPersonnummer8, "1" checkBoxPersonnummer10, "2" checkBoxTaxeringsar, "3"
            // checkBoxKundnummer and "4" checkBoxLongNameTaxYear. Any other value checks
            // checkBoxLongNameYear. PageFilnamn_Unselecting writes the same codes.
            fileNameType = reg.Read("filNamnTyp") != null
                ? reg.Read("filNamnTyp")
                : "";

            if (fileNameType.Length == 0 || fileNameType == "0")
            {
                checkBoxPersonnummer8.IsChecked = true;
                checkBoxPersonnummer10.IsChecked = false;
                checkBoxTaxeringsar.IsChecked = false;
                checkBoxKundnummer.IsChecked = false;
                checkBoxLongNameTaxYear.IsChecked = false;
                checkBoxLongNameYear.IsChecked = false;
            }
            else if (fileNameType == "1")
            {
                checkBoxPersonnummer8.IsChecked = false;
                checkBoxPersonnummer10.IsChecked = true;
                checkBoxTaxeringsar.IsChecked = false;
                checkBoxKundnummer.IsChecked = false;
                checkBoxLongNameTaxYear.IsChecked = false;
                checkBoxLongNameYear.IsChecked = false;
            }
            else if (fileNameType == "2")
            {
                checkBoxPersonnummer8.IsChecked = false;
                checkBoxPersonnummer10.IsChecked = false;
                checkBoxTaxeringsar.IsChecked = true;
                checkBoxKundnummer.IsChecked = false;
                checkBoxLongNameTaxYear.IsChecked = false;
                checkBoxLongNameYear.IsChecked = false;
            }
            else if (fileNameType == "3")
            {
                checkBoxPersonnummer8.IsChecked = false;
                checkBoxPersonnummer10.IsChecked = false;
                checkBoxTaxeringsar.IsChecked = false;
                checkBoxKundnummer.IsChecked = true;
                checkBoxLongNameTaxYear.IsChecked = false;
                checkBoxLongNameYear.IsChecked = false;
            }
            else if (fileNameType == "4")
            {
                checkBoxPersonnummer8.IsChecked = false;
                checkBoxPersonnummer10.IsChecked = false;
                checkBoxTaxeringsar.IsChecked = false;
                checkBoxKundnummer.IsChecked = false;
                checkBoxLongNameTaxYear.IsChecked = true;
                checkBoxLongNameYear.IsChecked = false;
            }
            else
            {
                checkBoxPersonnummer8.IsChecked = false;
                checkBoxPersonnummer10.IsChecked = false;
                checkBoxTaxeringsar.IsChecked = false;
                checkBoxKundnummer.IsChecked = false;
                checkBoxLongNameTaxYear.IsChecked = false;
                checkBoxLongNameYear.IsChecked = true;
            }
        }

        #region utskrift

        /// <summary>
        ///     initialize combobox skrivare
        /// </summary>
        private void InitializeSkrivareCombo()
        {
            // Runs once per dialog. printersAdded is set only at the end of a successful pass, so
            // an exception before that point lets the next selection of the page try again.
            if (!printersAdded)
            {
                try
                {
                    PrintServer localPrintServer = new PrintServer();
                    // The default printer comes from the local print server. A missing queue or
                    // name gives an empty string, which turns off both the seeding and the
                    // fallback below.
                    PrintQueue defaultPrintQueue = new LocalPrintServer().DefaultPrintQueue;
                    string defaultPrinterName = defaultPrintQueue != null && defaultPrintQueue.FullName != null ? defaultPrintQueue.FullName : "";
                    string selectedPrinter = "";

                    ModifyRegistry utsk = WinSkattMain.Instance.GetRegistry("Software\\BL\\BL Skatt\\BL Skatt besk 2013\\installningar");
                    // On first use the stored printer is seeded with the system default, so
                    // selectedPrinter stays null only when no default printer name was found.
                    if (utsk.Read("Skrivare") == null && defaultPrinterName != "")
                    {
                        utsk.Write("Skrivare", defaultPrinterName);
                    }

                    selectedPrinter = utsk.Read("Skrivare");

                    bool selectedPrinterFoundInList = false;

                    // Get all local printers and add them to the combolist
                    PrintQueueCollection collQueues = localPrintServer.GetPrintQueues(new[]
                    {
                        EnumeratedPrintQueueTypes.Local,
                        EnumeratedPrintQueueTypes.Connections
                    });

                    // Queues that are unavailable, have an unknown server or are in error are
                    // skipped, and so are names containing either of the two excluded substrings.
                    // An exception while checking one queue only skips that queue.
                    foreach (PrintQueue prn in collQueues)
                    {
                        try
                        {
                            if (prn == null || prn.IsNotAvailable || prn.IsServerUnknown || prn.IsInError)
                            {
                                continue;
                            }

                            if (!prn.FullName.ToString().Contains("dokument konverterare") && !prn.FullName.ToString().Contains("Amyuni"))
                            {
                                cbSkrivare.Items.Add(prn.FullName);

                                // Full names are compared exactly, with ordinal, case-sensitive
                                // string equality.
                                if (prn.FullName == selectedPrinter)
                                {
                                    cbSkrivare.SelectedItem = prn.FullName;
                                    selectedPrinterFoundInList = true;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }

                    // Om saved printer, ej finns med i listan, åter väljs default
                    if (!selectedPrinterFoundInList && cbSkrivare.Items.Count != 0 && defaultPrinterName != ""
                        && !defaultPrinterName.Contains("dokument konverterare") && !defaultPrinterName.Contains("Amyuni"))
                    {
                        // The system default is selected as a fallback only when the saved printer
                        // was not listed, the list is not empty, and the default passes the same
                        // name filter.
                        cbSkrivare.SelectedItem = defaultPrinterName;
                    }

                    printersAdded = true;
                }
                catch (Exception ex)
                {
                    // An enumeration failure is logged and reported, and the combo box keeps the
                    // items added before the failure.
                    WinSkattMain.LogException(ex);
                    QuickMessage.Show(
                        "Fel vid kontroll av standardskrivare för programmet, loggfil över felet har skapats. Kontakta programvaruleverantören!", "Fel",
                        QuickMessage.Type.OK, QuickMessage.Image.Critical);
                }
            }
        }

        /// <summary>
        /// When the selected printer differs from the stored one, the A4 and A3 orientation and
        /// duplex choices are kept but both tray indexes are reset to 0. The tray lists are then
        /// refilled for the new printer, and its name is stored. Choosing the same printer again
        /// changes nothing.
        /// </summary>
        private void cbSkrivare_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string skrivareReg = "";
            ModifyRegistry utsk = WinSkattMain.Instance.GetRegistry("Software\\BL\\BL Skatt\\BL Skatt besk 2013\\installningar");
            skrivareReg = utsk.Read("Skrivare");

            ComboBox cb = sender as ComboBox;
            // The items are the plain name strings added in InitializeSkrivareCombo, so ToString
            // yields the full printer name.
            if (cb.SelectedItem.ToString() != skrivareReg)
            {
                WinSkattMain.CPrintSettingsManager.PageDetailsObject vars =
                    WinSkattMain.CPrintSettingsManager.GetPageDetails();
                // The constructor arguments are A4 orientation, A4 duplex, A4 tray, A3
                // orientation, A3 duplex and A3 tray, in the same order as in
                // PageUtskrift_Unselecting.
                WinSkattMain.CPrintSettingsManager.SetPageDetails(new WinSkattMain.CPrintSettingsManager.PageDetailsObject(
                    (int) vars.A4_Orientering, (int) vars.A4_Duplex, 0, (int) vars.A3_Orientering, (int) vars.A3_Duplex, 0));
                // Passing true refills the tray lists for the newly chosen printer, and the
                // current state of the printer's-settings box still decides what is enabled.
                EnablePrintSettings(Anvand_skrivarens_installningar.IsChecked.Value, true);
                utsk.Write("Skrivare", cb.SelectedItem.ToString());
            }
        }

        /// <summary>
        ///     enable/disable combos
        /// </summary>
        /// <param name="usePrinterSettings">True or False depends on the checkbox settings</param>
        /// <param name="addItems">Whether or not the valid inputbin values should be added to the respective combobox</param>
        private void EnablePrintSettings(bool usePrinterSettings, bool addItems = true)
        {
            // Everything starts enabled. A3 is then narrowed by the printer's capabilities and by
            // the A3 option, and at the end all six controls are disabled if the printer's own
            // settings are to be used.
            A4_Duplex.IsEnabled = true;
            A4_Fack.IsEnabled = true;
            A4_Orientering.IsEnabled = true;
            A3_Duplex.IsEnabled = true;
            A3_Fack.IsEnabled = true;
            A3_Orientering.IsEnabled = true;

            // With no printer chosen, the method stops after the message and all six combo boxes
            // stay enabled.
            if (cbSkrivare.SelectedItem == null)
            {
                QuickMessage.Show("Ingen skrivare är vald");
                return;
            }

            PrintQueue selPQ = null;

            try
            {
                PrintServer localPrintServer = new PrintServer();
                PrintQueueCollection collQueues = localPrintServer.GetPrintQueues(new[]
                {
                    EnumeratedPrintQueueTypes.Local,
                    EnumeratedPrintQueueTypes.Connections
                });

                // The queue is looked up again by full name because the combo box stores only
                // names, not PrintQueue objects.
                foreach (PrintQueue prn in collQueues)
                {
                    try
                    {
                        if (prn.FullName == cbSkrivare.SelectedItem.ToString())
                        {
                            selPQ = prn;
                            break;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                WinSkattMain.LogException(ex);
                QuickMessage.Show(
                    "Fel vid kontroll av standardskrivare för programmet, loggfil över felet har skapats. Kontakta programvaruleverantören!", "Fel",
                    QuickMessage.Type.OK, QuickMessage.Image.Critical);
            }

            PrintCapabilities capabilites = null;
            try
            {
                // If no queue matched, capabilities stay null. The A3 controls then keep the
                // enabled state from the top, and the tray lists are not refilled.
                if (selPQ != null)
                {
                    capabilites = selPQ.GetPrintCapabilities();
                }
            }
            catch
            {
                // When capabilities cannot be read, the dialog switches to the printer's own
                // settings by ticking that box and setting usePrinterSettings. All six controls
                // are then disabled at the end of the method.
                QuickMessage.Show(
                    "Deklaro kan inte hämta egenskaper för den valda skrivaren, det kan bero på en felaktig skrivardrivrutin.\nDu kan ändå skriva ut från Deklaro men du kommer inte kunna sätta Duplex, A3 m.m. i Deklaro utan får använda skrivarens inställningar");
                Anvand_skrivarens_installningar.IsChecked = true;
                usePrinterSettings = true;
                capabilites = null;
            }

            if (capabilites != null)
            {
                bool canPrintOnA3 = false;
                // A3 counts as available when any supported media size is ISO A3. It is still
                // turned off when the A3 option box is unchecked.
                foreach (PageMediaSize val in capabilites.PageMediaSizeCapability)
                {
                    if (val.PageMediaSizeName != null && val.PageMediaSizeName == PageMediaSizeName.ISOA3)
                    {
                        canPrintOnA3 = true;
                        break;
                    }
                }
                if (Skriv_ut_pa_A3.IsChecked.Value == false)
                {
                    canPrintOnA3 = false;
                }

                A3_Duplex.IsEnabled = canPrintOnA3;
                A3_Fack.IsEnabled = canPrintOnA3;
                A3_Orientering.IsEnabled = canPrintOnA3;

                //add items in combo box fac 
                if (addItems == true)
                {
                    // Both tray lists are cleared first so that bins from a previously selected
                    // printer do not remain.
                    A3_Fack.Items.Clear();
                    A4_Fack.Items.Clear();
                    bool duplexFound = false;

                    // Both lists receive the keys of the input-bin dictionary in its enumeration
                    // order. The stored tray index is a position in this list.
                    Dictionary<string, string> inputBins = WinSkattMain.GetInputBins(selPQ, ref duplexFound);

                    foreach (KeyValuePair<string, string> val in inputBins)
                    {
                        A3_Fack.Items.Add(val.Key);
                        A4_Fack.Items.Add(val.Key);
                    }
                }
            }


            // Runs last, so it overrides every enabling above. While the printer's settings are in
            // use, none of the six combos can be changed.
            if (usePrinterSettings)
            {
                A3_Duplex.IsEnabled = false;
                A3_Fack.IsEnabled = false;
                A3_Orientering.IsEnabled = false;
                A4_Duplex.IsEnabled = false;
                A4_Fack.IsEnabled = false;
                A4_Orientering.IsEnabled = false;
            }
        }

        #endregion

        #region Över övrigt

        private void OppnaInternetSidanChecked(object sender, EventArgs e)
        {
        }

        private void SkickaKrashfilerChecked(object sender, EventArgs e)
        {
        }

        #endregion

        #region Dokumentinställningar

        /// <summary>
        /// Loads the automatic round-off settings from the application data. A stored index of -1
        /// leaves the current combo selection as it is.
        /// </summary>
        private void GetValuesFromAppData()
        {
            if (WinSkattMain.Instance != null)
            {
                cbAvrundaAutomatiskt.IsChecked =
                    ((WinSkattAppData) WinSkattMain.Instance.AppData).IsRoundOffWarning;
                tbAvrundaAutomatisktDiff.Text =
                    ((WinSkattAppData) WinSkattMain.Instance.AppData).RoundOffSum.ToString();

                int sel = ((WinSkattAppData) WinSkattMain.Instance.AppData).RoundOffKey1Index;
                if (sel != -1)
                {
                    comboBRubrikRR.SelectedIndex = sel;
                }

                sel = ((WinSkattAppData) WinSkattMain.Instance.AppData).RoundOffKey2Index;
                if (sel != -1)
                {
                    comboBRubrikBR.SelectedIndex = sel;
                }
            }
        }

        #endregion

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            GeneralGuideFunctions.TextBox_KeyDown(sender, e);
        }

        /// <summary>
        ///     wizard_Finish
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">RoutedEventArgs</param>
        private void wizard_Finish(object sender, RoutedEventArgs e)
        {
            // When the active form's FormNo is 142, that form is preprocessed and its controls are
            // updated once the wizard finishes.
            if (WinSkattMain.Instance.ActiveForm != null && WinSkattMain.Instance.ActiveForm.FormNo == 142)
            {
                ((FormControlEvent) WinSkattMain.Instance.ActiveForm).PreProcessForm();
                WinSkattMain.Instance.ActiveForm.UpdateCtrls();
            }
        }

        #endregion

        #region Övriga Inställningar

        /// <summary>
        ///     Initializes the övriga installningar.
        /// </summary>
        private void InitOvrigaInstallningar()
        {
            // Each main-window slider is found by name and given to the matching guide slider as
            // DataContext. Its value at construction is kept so PageOvriga_Cancel can restore it.
            formSlider = (((Window) WinSkattMain.Instance.MainWindow).FindName("scaleSliderForm") as Slider);
            scaleSliderGuideForm.DataContext = formSlider;
            formSliderOriginalValue = formSlider.Value;

            menuSlider = (((Window) WinSkattMain.Instance.MainWindow).FindName("scaleSliderMenu") as Slider);
            scaleSliderGuideMenu.DataContext = menuSlider;
            menuSliderOriginalValue = menuSlider.Value;

            rightNavPaneSlider = (((Window) WinSkattMain.Instance.MainWindow).FindName("scaleSliderRightNavPane") as Slider);
            scaleSliderGuideRightNavPane.DataContext = rightNavPaneSlider;
            rightNavPaneSliderOriginalValue = rightNavPaneSlider.Value;

            dialogSlider = (((Window) WinSkattMain.Instance.MainWindow).FindName("scaleSliderGuideDialoger") as Slider);
            scaleSliderGuideDialoger.DataContext = dialogSlider;
            dialogSliderOriginalValue = dialogSlider.Value;

            leftNavPaneSlider = (((Window) WinSkattMain.Instance.MainWindow).FindName("scaleSliderLeftNavPane") as Slider);
            scaleSliderGuideLeftNavPane.DataContext = leftNavPaneSlider;
            leftNavPaneSliderOriginalValue = leftNavPaneSlider.Value;

            // The crash file flag is read through the crash reporter's registry object, which
            // is the same settings key as the other values.
            ModifyRegistry appreg = MainCore.Instance.GetRegistryForSkickaKrashfil();
            cbSkickaKrashfiler.IsChecked = ((appreg.Read("silentbotmanager") == "1") ? true : false);

            // This local reg hides the class field and points at the settings key. A flag is true
            // only when the stored value is exactly "1", so a missing value reads as false.
            ModifyRegistry reg = WinSkattMain.Instance.GetRegistry("Software\\BL\\BL Skatt\\BL Skatt besk 2013\\installningar");
            cbOppnaInternetSidan.IsChecked =
                (reg.Read("openinternetpage") == "1" ? true : false);
            cbCheckForUpdates.IsChecked =
                (reg.Read("checkforupdates") == "1" ? true : false);
            cbUseMetadataFile.IsChecked =
                (reg.Read("usemetadatafile") == "1" ? true : false);

            // Originals for three flags, used by the reset branch of PageOvriga_Unselecting when
            // the page is left without Next.
            silentBotManagerOriginalValue = cbSkickaKrashfiler.IsChecked.Value;
            showInternetPageOriginalValue = cbOppnaInternetSidan.IsChecked.Value;
            checkForUpdatesOriginalValue = cbCheckForUpdates.IsChecked.Value;

            cbKontrollBeforePrint.IsChecked =
                (reg.Read("cbcontrolbeforeprint") == "1" ? true : false);
            cbKontrollBeforeSaving.IsChecked =
                (reg.Read("cbcontrolbeforesaveing") == "1" ? true : false);
            cbKontrollBeforeExit.IsChecked =
                (reg.Read("cbcontrolbeforeexit") == "1" ? true : false);
            cbVisaFel.IsChecked =
                (reg.Read("cbshowerrors") == "1" ? true : false);
            cbVisaVarningar.IsChecked =
                (reg.Read("cbshowwarnings") == "1" ? true : false);
            cbVisaTips.IsChecked =
                (reg.Read("cbshowtips") == "1" ? true : false);

            // The snapshot is taken after the boxes are set, and the Add order defines the indexes
            // used to restore them.
            DeklarationCheckBoxes.Add(cbKontrollBeforePrint.IsChecked);
            DeklarationCheckBoxes.Add(cbKontrollBeforeSaving.IsChecked);
            DeklarationCheckBoxes.Add(cbKontrollBeforeExit.IsChecked);
            DeklarationCheckBoxes.Add(cbVisaFel.IsChecked);
            DeklarationCheckBoxes.Add(cbVisaVarningar.IsChecked);
            DeklarationCheckBoxes.Add(cbVisaTips.IsChecked);

            cbWarnIfDiffHigher.IsChecked =
                (reg.Read("cbwarnifdiffhigher") == "1" ? true : false);
            cbAvrundaSIE.IsChecked =
                (reg.Read("cbavrundasie") == "1" ? true : false);

            // The text values are taken as stored, without validation.
            tbWarnIfHigher.Text = reg.Read("tbwarnifhigher");
            tbAvrundaSIE.Text = reg.Read("tbavrundasie");

            // PageOvriga_Unselecting stores these as "index;tag", and only the part before the
            // semicolon is parsed here. Example: "2;abc" selects index 2.
            var selectedItemInt =
                    reg.Read("cbchooser2value").Split(new char[]
                    {
                        ';'
                    });

            cbChooseR2Value.SelectedIndex = int.Parse(selectedItemInt[0]);

            selectedItemInt =
                reg.Read("cbchooser4value").Split(new char[]
                {
                    ';'
                });

            cbChooseR4Value.SelectedIndex = int.Parse(selectedItemInt[0]);

            selectedItemInt =
                reg.Read("cbchooseneneavalue").Split(new char[]
                {
                    ';'
                });

            cbChooseNENEAValue.SelectedIndex = int.Parse(selectedItemInt[0]);

            // SIE snapshot with the indexes marked. The reset branch restores it in the same
            // order, parsing the last three back to ints.
            SIESettings.Add(cbWarnIfDiffHigher.IsChecked == true ? "1" : "0"); //0
            SIESettings.Add(cbAvrundaSIE.IsChecked == true ? "1" : "0");       //1
            SIESettings.Add(tbWarnIfHigher.Text);                       //2
            SIESettings.Add(tbAvrundaSIE.Text);                         //3
            SIESettings.Add(cbChooseR2Value.SelectedIndex.ToString());  //4
            SIESettings.Add(cbChooseR4Value.SelectedIndex.ToString());  //5
            SIESettings.Add(cbChooseNENEAValue.SelectedIndex.ToString());//6

            cbAutomCalculateTax.IsChecked =
                reg.Read("cbautomcalculatetax") == "1" ? true : false;
            cbTomFormogenhet.IsChecked =
                reg.Read("cbtomformogenhet") == "1" ? true : false;
            cbUseAktielist.IsChecked =
                reg.Read("cbuseaktielist") == "1" ? true : false;
            cbGetaktieutdelning.IsChecked =
                reg.Read("cbgetaktieutdelning") == "1" ? true : false;
            cbAnnualJa.IsChecked =
                reg.Read("cbannualja") == "1" ? true : false;
            cbAnnualNej.IsChecked =
                reg.Read("cbannualnej") == "1" ? true : false;
            cbAnnual2Ja.IsChecked =
                reg.Read("cbannual2ja") == "1" ? true : false;
            cbAnnual2Nej.IsChecked =
                reg.Read("cbannual2nej") == "1" ? true : false;

            // The dividend box follows the share list box: it is enabled only when cbUseAktielist
            // is checked and is cleared when it is not, the same rule PageOvrigaCheckbox_Clicked
            // applies on clicks. Because this runs before the snapshot, the snapshot holds the
            // adjusted state.
            cbGetaktieutdelning.IsEnabled = cbUseAktielist.IsChecked.Value;
            if (!cbUseAktielist.IsChecked.Value)
            {
                cbGetaktieutdelning.IsChecked = false;
            }

            // Snapshot indexes 0 to 7 as marked; the reset branch of PageOvriga_Unselecting
            // restores the boxes by the same indexes.
            BlankettSettingsCheckBoxes.Add(cbAutomCalculateTax.IsChecked); //0
            BlankettSettingsCheckBoxes.Add(cbTomFormogenhet.IsChecked); //1
            BlankettSettingsCheckBoxes.Add(cbUseAktielist.IsChecked); //2
            BlankettSettingsCheckBoxes.Add(cbGetaktieutdelning.IsChecked); //3
            BlankettSettingsCheckBoxes.Add(cbAnnualJa.IsChecked); //4
            BlankettSettingsCheckBoxes.Add(cbAnnualNej.IsChecked); //5
            BlankettSettingsCheckBoxes.Add(cbAnnual2Ja.IsChecked); //6
            BlankettSettingsCheckBoxes.Add(cbAnnual2Nej.IsChecked); //7


            // Status flags follow the same rule: only "1" reads as checked.
            cbStatusKlar.IsChecked =
                reg.Read("statusKlar") == "1" ? true : false;
            cbStatusOppna.IsChecked =
                reg.Read("statusOppna") == "1" ? true : false;
            cbStatusSpara.IsChecked =
                reg.Read("statusSpara") == "1" ? true : false;
            cbStatusExportSRU.IsChecked =
                reg.Read("statusExportSRU") == "1" ? true : false;

            StatusCheckBoxes.Add(cbStatusKlar.IsChecked);//0
            StatusCheckBoxes.Add(cbStatusOppna.IsChecked); //1
            StatusCheckBoxes.Add(cbStatusSpara.IsChecked); //2
            StatusCheckBoxes.Add(cbStatusExportSRU.IsChecked); //3
        }


        #endregion

        #region Dokument

        /// <summary>
        /// Initializes the dokument installningar.
        /// </summary>
        private static void InitDokumentInstallningar()
        {
            //Empty settings so far
        }

        #endregion

        #region Navigering mellan steg

        /// <summary>
        /// Saves the folder page only on a forward Next. The flags are compared as their string
        /// form, so any other combination, such as moving back, discards the choices, and the next
        /// Selecting overwrites them from the registry.
        /// </summary>
        private void PageMapp_Unselecting(object sender, WizardSelectedPageChangeEventArgs e)
        {
            if (e.SelectionFlags.ToString() == "ForwardProgress, NextPageCommand")
            {
                reg.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\mappar\\data";
                // When the data folder changed and a file is open, the open file's name is moved
                // to the new folder. Example: open file C:\Old\kund.sk3 and an existing new folder
                // D:\New give oldfolder C:\Old and the name D:\New\kund.sk3. Replace changes every
                // occurrence of the old folder text in the name.
                string oldpath = reg.Read("data");

                if (oldpath != pathToFiles && WinSkattMain.Instance != null && WinSkattMain.Instance.FileName.Length != 0)
                {
                    var fileObj = WinSkattMain.Instance.FileName;
                    // Remove keeps everything before the last backslash, which is the folder part
                    // without a trailing separator.
                    var oldfolder = fileObj.Remove(fileObj.LastIndexOf('\\'));
                    // The name is rewritten only when the new folder exists on disk and differs
                    // from the file's current folder.
                    if (Directory.Exists(pathToFiles) && pathToFiles != oldfolder)
                    {
                        WinSkattMain.Instance.FileName = WinSkattMain.Instance.FileName.Replace(oldfolder, pathToFiles);
                    }
                }

                // Option codes select the target in SetPathToRegistry: 0 data folder, 3 SIE, 6
                // database, 8 PDF.
                SetPathToRegistry(pathToFiles, 0);
                SetPathToRegistry(pathToSIE, 3);
                SetPathToRegistry(pathToDatabase, 6);
                SetPathToRegistry(pathToPDF, 8);
            }
        }

        private void PageMapp_Selecting(object sender, WizardSelectedPageChangeEventArgs e)
        {
            // Reloading here replaces any unsaved choices from an earlier visit to the page with
            // the stored values.
            GetValuesFromRegistry();
        }

        private void btnPathToFiles_Click(object sender, RoutedEventArgs e)
        {
            // Each folder button first checks a permission value under the isAdmin tree. Only the
            // exact value "0" blocks the change, so a missing value allows it.
            reg.SubKey = "Software\\BL\\winsystem\\besk2013\\isAdmin\\enableDataMappWS";
            if (reg.Read("") == "0")
            {
                QuickMessage.Show("Du har inte rättigheter att genomföra denna ändring!");
                return;
            }

            // OpenFileDlg returns an empty string on cancel, so the Length check keeps the
            // previous path. The new path is held in pathToFiles and saved only when the page is
            // left with Next.
            string dir = OpenFileDlg(pathToFiles);

            if (dir.Length != 0)
            {
                pathToFiles = dir;

                // If path is too long truncate it
                if (dir.Length > 65)
                {
                    dir = GetShortName(dir);
                }

                tBoxPathBokslutsfiler.Text = dir;
            }
        }

        /// <summary>
        /// Shortens a path for display: the drive prefix, then "...", then the tail from the first
        /// backslash after one third of the length. Example: C:\Data\Kunder\Arkiv\Gamla\Filer has
        /// length 32, firstIndex is 2, and the search from position 10 finds the backslash at 14,
        /// giving C:\...\Arkiv\Gamla\Filer.
        /// </summary>
        private static string GetShortName(string path)
        {
            // Only the first three characters are searched, so a drive prefix such as C:\ is kept.
            // If there is no backslash there, firstIndex is -1 and the prefix is empty.
            int firstIndex = path.IndexOf("\\", 0, 3);
            int pos = path.IndexOf("\\", path.Length / 3);
            // With no backslash past one third, the tail starts at the last backslash.
            if (pos < 0)
            {
                // Example: with a single long last segment, the search from one third finds
                // nothing, and the tail becomes that last segment including its leading backslash.
                pos = path.LastIndexOf("\\");
            }
            return path.Substring(0, firstIndex + 1) + "..." + path.Remove(0, pos);
        }

        /// <summary>
        /// Opens a Windows Forms folder picker preset to path. It returns the chosen folder, or an
        /// empty string when the dialog is not confirmed.
        /// </summary>
        private static string OpenFileDlg(string path)
        {
            System.Windows.Forms.FolderBrowserDialog openFileDlg = new System.Windows.Forms.FolderBrowserDialog();
            openFileDlg.SelectedPath = path;

            if (openFileDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                return openFileDlg.SelectedPath;
            }

            return "";
        }

        private void btnPathToSIE_Click(object sender, RoutedEventArgs e)
        {
            // Same permission check and flow as btnPathToFiles_Click, for the SIE folder, which is
            // saved on Next as option 3.
            reg.SubKey = "Software\\BL\\winsystem\\besk2013\\isAdmin\\enableSIEMappWS";
            if (reg.Read("") == "0")
            {
                QuickMessage.Show("Du har inte rättigheter att genomföra denna ändring!");
                return;
            }
            string dir = OpenFileDlg(pathToSIE);

            if (dir.Length != 0)
            {
                pathToSIE = dir;

                // If path is too long truncate it
                if (dir.Length > 65)
                {
                    dir = GetShortName(dir);
                }

                tBoxPathSiefiler.Text = dir;
            }
        }

        private void btnPathToPDF_Click(object sender, RoutedEventArgs e)
        {
            // Same flow for the PDF folder, saved on Next as option 8.
            reg.SubKey = "Software\\BL\\winsystem\\besk2013\\isAdmin\\enablePDFPrintWS";
            if (reg.Read("") == "0")
            {
                QuickMessage.Show("Du har inte rättigheter att genomföra denna ändring!");
                return;
            }
            string dir = OpenFileDlg(pathToPDF);

            if (dir.Length != 0)
            {
                pathToPDF = dir;

                // If path is too long truncate it
                if (dir.Length > 65)
                {
                    dir = GetShortName(dir);
                }

                // Only the displayed text is normalised for doubled backslashes; pathToPDF keeps
                // the folder picker's result.
                tBoxPathPdffiler.Text = dir.Replace("\\\\", "\\");
            }
        }

        /// <summary>
        /// Unlike the data, SIE and PDF buttons, the backup folder buttons write the registry right
        /// after the choice, as well as through SetPathToRegistry on Next.
        /// </summary>
        private void btnPathInternFolder_Click(object sender, RoutedEventArgs e)
        {
            reg.SubKey = "Software\\BL\\winsystem\\besk2013\\isAdmin\\enableBackupMapparWS";
            if (reg.Read("") == "0")
            {
                QuickMessage.Show("Du har inte rättigheter att genomföra denna ändring!");
                return;
            }

            string dir = OpenFileDlg(pathToInternFolder);

            // check newadded path
            reg.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\mappar\\data";
            // The data folder is re-read from the registry, so the comparison uses the saved data
            // folder, not one chosen on the folder page but not yet saved. The pathToFiles field
            // is overwritten with it.
            pathToFiles = reg.Read("data");

            // A cancelled picker returns "", which skips this block. Otherwise a folder whose text
            // does not contain the data path gets the subfolder name appended if missing, and is
            // created and saved. Example: E:\Kopior with data C:\Data becomes E:\Kopior\Intern
            // Säkerhetskopiering.
            if (!dir.Contains(pathToFiles) && dir != "")
            {
                if (!dir.Contains("Intern Säkerhetskopiering"))
                {
                    dir += "\\" + "Intern Säkerhetskopiering";
                }
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                    QuickMessage.Show("Mappen " + dir + " har skapats.");
                }

                reg.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\mappar\\backupintern";
                reg.Write("backupintern", dir);
            }

            // A folder whose text contains the data path skips the block above unchanged and
            // unsaved. It is still kept in the field and saved by option 2 when the page is left
            // with Next.
            if (dir.Length != 0)
            {
                pathToInternFolder = dir;

                // If path is too long truncate it
                if (dir.Length > 65)
                {
                    dir = GetShortName(dir);
                }

                tBoxPathInternFolder.Text = dir.Replace("\\\\", "\\");
            }
        }

        private void btnPathExternFolder_Click(object sender, RoutedEventArgs e)
        {
            reg.SubKey = "Software\\BL\\winsystem\\besk2013\\isAdmin\\enableBackupMapparWS";
            if (reg.Read("") == "0")
            {
                QuickMessage.Show("Du har inte rättigheter att genomföra denna ändring!");
                return;
            }

            string dir = OpenFileDlg(pathToExternFolder);

            // check newadded path
            reg.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\mappar\\data";
            pathToFiles = reg.Read("data");

            // Same subfolder rule for the external backup, using "Extern Säkerhetskopiering".
            if (!dir.Contains(pathToFiles) && dir != "")
            {
                if (!dir.Contains("Extern Säkerhetskopiering"))
                {
                    dir += "\\" + "Extern Säkerhetskopiering";
                }
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                    QuickMessage.Show("Mappen " + dir + " har skapats.");
                }

                reg.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\mappar\\backupextern";
                reg.Write("backupextern", dir);
            }

            if (dir.Length != 0)
            {
                pathToExternFolder = dir;

                // If path is too long truncate it
                if (dir.Length > 65)
                {
                    dir = GetShortName(dir);
                }

                tBoxPathExternFolder.Text = dir.Replace("\\\\", "\\");
            }
        }

        private void btnPathExternFolderAll_Click(object sender, RoutedEventArgs e)
        {
            reg.SubKey = "Software\\BL\\winsystem\\besk2013\\isAdmin\\enableBackupMapparWS";
            if (reg.Read("") == "0")
            {
                QuickMessage.Show("Du har inte rättigheter att genomföra denna ändring!");
                return;
            }

            string dir = OpenFileDlg(pathToExternFolderAll);

            // check newadded path
            reg.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\mappar\\data";
            pathToFiles = reg.Read("data");

            // Same subfolder rule for the daily copy of all files, using "Daglig
            // säkerhetskopiering alla".
            if (!dir.Contains(pathToFiles) && dir != "")
            {
                if (!dir.Contains("Daglig säkerhetskopiering alla"))
                {
                    dir += "\\" + "Daglig säkerhetskopiering alla";
                }
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                    QuickMessage.Show("Mappen " + dir + " har skapats.");
                }

                reg.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\mappar\\backupextern";
                // The value is stored as backupexternall under the backupextern key, the same
                // place GetValuesFromRegistry reads it from.
                reg.Write("backupexternall", dir);
            }

            if (dir.Length != 0)
            {
                pathToExternFolderAll = dir;

                // If path is too long truncate it
                if (dir.Length > 65)
                {
                    dir = GetShortName(dir);
                }

                tBoxPathExternFolderAll.Text = dir.Replace("\\\\", "\\");
            }
        }

        private void btnPathDataBase_Click(object sender, RoutedEventArgs e)
        {
            reg.SubKey = "Software\\BL\\winsystem\\besk2013\\isAdmin\\enableDataMappWS";
            if (reg.Read("") == "0")
            {
                QuickMessage.Show("Du har inte rättigheter att genomföra denna ändring!");
                return;
            }

            // Same flow for the database folder, saved on Next as option 6 under the other key
            // tree.
            string dir = OpenFileDlg(pathToDatabase);

            if (dir.Length != 0)
            {
                pathToDatabase = dir;

                // If path is too long truncate it
                if (dir.Length > 65)
                {
                    dir = GetShortName(dir);
                }

                tBoxPathDataBase.Text = dir;
            }
        }

        private void CheckBoxBackupOnExitClicked(object sender, RoutedEventArgs e)
        {
        }

        private void NoOfCopiesChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void SetIntervalChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Spara sökväg eller säkerhetskopieringsinställningar i registry
        /// </summary>
        /// <param name="path"></param>
        /// <param name="option"></param>
        private void SetPathToRegistry(string path, int option)
        {
            // Writes one setting group chosen by option: 0 data, 2 internal backup, 3 SIE, 4
            // external backup, 5 daily backup of all files with its on-exit flag, 6 database, 8
            // PDF, 9 close flags and backup schedule. Each branch sets SubKey itself, so callers
            // need not set it.
            string tmpKey = "";

            if (option == 0)
            {
                tmpKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\mappar\\data";
                reg.SubKey = tmpKey;
                reg.Write("data", path);
            }

            if (option == 2)
            {
                tmpKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\mappar\\backupintern";
                reg.SubKey = tmpKey;
                reg.Write("backupintern", path);
                // Besides the registry, the running instance's BasInfo.BackupFolderPath is updated
                // at once.
                WinSkattMain.Instance.BasInfo.BackupFolderPath = path;
            }

            if (option == 3)
            {
                tmpKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\mappar\\sie";
                reg.SubKey = tmpKey;
                reg.Write("sie", path);
            }

            if (option == 4)
            {
                tmpKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\mappar\\backupextern";
                reg.SubKey = tmpKey;
                reg.Write("backupextern", path);
            }

            if (option == 5)
            {
                tmpKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\mappar\\backupextern";
                reg.SubKey = tmpKey;
                reg.Write("backupexternall", path);
                // checkBoxBackupAll is stored twice: here as backupexternallonexit, and in option
                // 9 as backupAllFilesOnClose under the settings key.
                if (checkBoxBackupAll.IsChecked.Value)
                {
                    reg.Write("backupexternallonexit", "1");
                }
                else
                {
                    reg.Write("backupexternallonexit", "0");
                }

            }

            if (option == 6)
            {
                tmpKey = "Software\\BL\\BL Klient\\BL Klient Besk 2013\\mappar\\data";
                reg.SubKey = tmpKey;
                // An empty value name writes the key's default value, which matches the read in
                // GetValuesFromRegistry.
                reg.Write("", path);
            }

            if (option == 8)
            {
                tmpKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\mappar\\pdf";
                reg.SubKey = tmpKey;
                reg.Write("pdf", path);
            }

            if (option == 9)
            {
                tmpKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\installningar";
                reg.SubKey = tmpKey;
                // Option 9 ignores path and reads the check boxes and combo boxes directly.
                if (chBox_Copy.IsChecked.Value)
                {
                    reg.Write("backupFileOnClose", "1");
                }
                else
                {
                    reg.Write("backupFileOnClose", "0");
                }

                if (checkBoxBackupAll.IsChecked.Value)
                {
                    reg.Write("backupAllFilesOnClose", "1");
                }
                else
                {
                    reg.Write("backupAllFilesOnClose", "0");
                }

                // The combo boxes' label texts are stored, and GetValuesFromRegistry assigns them
                // back to Text on the next load.
                reg.Write("timeIntervalIntern", coBoxTimeIntervalIntern.Text);
                reg.Write("noOfCopiesIntern", coBoxNoOfCopiesIntern.Text);
                reg.Write("timeIntervalExtern", coBoxTimeIntervalExtern.Text);
                reg.Write("noOfCopiesExtern", coBoxNoOfCopiesExtern.Text);

                // Internal backups are turned on for any interval except index 0. The external
                // schedule is the index minus one, so "1 dygn" at index 2 gives 1 and "Ingen
                // kopiering" gives -1.
                WinSkattMain.Instance.AutoBackupEnabled = coBoxTimeIntervalIntern.SelectedIndex == 0 ? false : true;
                WinSkattMain.Instance.BasInfo.ScheduledBackupIntervalExtern = coBoxTimeIntervalExtern.SelectedIndex - 1;
            }
        }

        private void PageSakerhet_Unselecting(object sender, WizardSelectedPageChangeEventArgs e)
        {
            // Saves the backup page in a fixed order on a forward Next. Options 2, 4 and 5 take
            // the fields, while option 9 reads the controls itself.
            if (e.SelectionFlags.ToString() == "ForwardProgress, NextPageCommand")
            {
                SetPathToRegistry(pathToInternFolder, 2);
                SetPathToRegistry(pathToExternFolder, 4);
                SetPathToRegistry(pathToExternFolderAll, 5);
                SetPathToRegistry("", 7);
                SetPathToRegistry("", 9);

                // In initBackup's single-page mode, saving jumps to PageFinished and finishes the
                // wizard. Clearing the flag stops a second page change from finishing again.
                if (forceClose)
                {
                    WizardCommands.GoToPage.Execute("PageFinished", this);
                    wizard.ExecuteFinish();
                    forceClose = false;
                }
            }
        }

        private void PageSakerhet_Selecting(object sender, WizardSelectedPageChangeEventArgs e)
        {
            GetValuesFromRegistry();
        }

        #endregion

        #region Filnamn

        /// <summary>
        ///     PageFilnamn_Selecting
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">WizardSelectedPageChangeEventArgs</param>
        private void PageFilnamn_Selecting(object sender, WizardSelectedPageChangeEventArgs e)
        {
            // Without permission (the exact value "0"), the six file-name boxes are disabled.
            // Nothing in this dialog enables them again, so the lock lasts as long as the dialog.
            // The stored values are then reloaded either way.
            reg.SubKey = "Software\\BL\\winsystem\\besk2013\\isAdmin\\enableChangeFilnamnAndTypWS";
            if (reg.Read("") == "0")
            {
                QuickMessage.Show("Du har inte rättigheter att ändra filnamnsinställning!");
                checkBoxPersonnummer8.IsEnabled = false;
                checkBoxPersonnummer10.IsEnabled = false;
                checkBoxTaxeringsar.IsEnabled = false;
                checkBoxKundnummer.IsEnabled = false;
                checkBoxLongNameTaxYear.IsEnabled = false;
                checkBoxLongNameYear.IsEnabled = false;
            }
            GetValuesFromRegistry();
        }

        /// <summary>
        ///     PageFilnamn_Unselecting
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">WizardSelectedPageChangeEventArgs</param>
        private void PageFilnamn_Unselecting(object sender, WizardSelectedPageChangeEventArgs e)
        {
            // The first checked box in this order decides the stored code, and with none checked
            // the code is "5". The codes must match the mapping in GetValuesFromRegistry.
            if (e.SelectionFlags.ToString() == "ForwardProgress, NextPageCommand")
            {
                reg.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\filNamn\\filNamnTyp";

                if (checkBoxPersonnummer8.IsChecked == true)
                {
                    reg.Write("filNamnTyp", "0");
                }
                else if (checkBoxPersonnummer10.IsChecked == true)
                {
                    reg.Write("filNamnTyp", "1");
                }
                else if (checkBoxTaxeringsar.IsChecked == true)
                {
                    reg.Write("filNamnTyp", "2");
                }
                else if (checkBoxKundnummer.IsChecked == true)
                {
                    reg.Write("filNamnTyp", "3");
                }
                else if (checkBoxLongNameTaxYear.IsChecked == true)
                {
                    reg.Write("filNamnTyp", "4");
                }
                else
                {
                    reg.Write("filNamnTyp", "5");
                }
            }
        }

        #endregion

        #region Utskrift

        /// <summary>
        ///     PageUtskrift_Selecting
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">WizardSelectedPageChangeEventArgs</param>
        private void PageUtskrift_Selecting(object sender, WizardSelectedPageChangeEventArgs e)
        {
            // Shows a wait cursor during the loading below, which may enumerate printers; the
            // arrow is set again at the end.
            Mouse.SetCursor(Cursors.Wait);

            // Checks the radio button for the stored colour format. Any other format value leaves
            // all three as they were.
            if (WinSkattMain.CPrintSettingsManager.GetColorFormat() == CorePrintEngine.WPFContent.ColorFormat.Grayscale)
            {
                radioButtonColorFormat_Grayscale.IsChecked = true;
            }
            else if (WinSkattMain.CPrintSettingsManager.GetColorFormat() == CorePrintEngine.WPFContent.ColorFormat.BlackOrWhite)
            {
                radioButtonColorFormat_OnlyBlackOrWhite.IsChecked = true;
            }
            else if (WinSkattMain.CPrintSettingsManager.GetColorFormat() == CorePrintEngine.WPFContent.ColorFormat.Color)
            {
                radioButtonColorFormat_Color.IsChecked = true;
            }

            WinSkattMain.CPrintSettingsManager.MarginsObject margins = WinSkattMain.CPrintSettingsManager.GetMargins();

            YMarginsPaper.Value = margins.YMarginsPaper;
            YMarginsSKV.Value = margins.YMarginsSKV;
            XMarginsPaperOdd.Value = margins.XMarginsPaperOdd;
            XMarginsPaperEven.Value = margins.XMarginsPaperEven;
            XMarginsSKVOdd.Value = margins.XMarginsSKVOdd;
            XMarginsSKVEven.Value = margins.XMarginsSKVEven;

            WinSkattMain.CPrintSettingsManager.MinorVariablesObject minorVariables =
                WinSkattMain.CPrintSettingsManager.GetMinorVariables();

            Foresla_sida_istallet_for_blankett_pa_utskriftsmenyn.IsChecked =
                minorVariables.Foresla_sida_istallet_for_blankett_pa_utskriftsmenyn;
            Skriv_ut_pa_A3.IsChecked = minorVariables.Skriv_ut_pa_A3;
            Anvand_skrivarens_installningar.IsChecked = minorVariables.Anvand_skrivarens_installningar;
            Manual_duplex.IsChecked = minorVariables.Manual_duplex;
            KombineraSetDuplex.IsChecked = minorVariables.KombineraSetDuplex;
            ForenkladUtskrift.IsChecked = minorVariables.ForenkladUtskrift;

            // Order matters. The printer list and then EnablePrintSettings, which refills the tray
            // lists, must run before the stored page details are applied, because the tray indexes
            // below are checked against the current item counts.
            InitializeSkrivareCombo();

            // With simplified printing on, the print combos are neither re-enabled nor refilled
            // here, so the tray lists keep their earlier items, or none.
            if (ForenkladUtskrift.IsChecked == false)
            {
                EnablePrintSettings(Anvand_skrivarens_installningar.IsChecked.Value);
            }

            WinSkattMain.CPrintSettingsManager.PageDetailsObject vars =
                WinSkattMain.CPrintSettingsManager.GetPageDetails();

            // Each stored index is used only if the combo has more items than that index;
            // otherwise a default applies. Example: stored A4 tray 3 and a printer with two trays
            // give Count 2 < 4, so index 0 is selected.
            A4_Orientering.SelectedIndex =
                A4_Orientering.Items.Count < (int) vars.A4_Orientering + 1
                    ? (int) WinSkattMain.CPrintSettingsManager.PageDetailsObject.Orientering.Staende
                    : (int) vars.A4_Orientering;
            A4_Duplex.SelectedIndex = A4_Duplex.Items.Count < (int) vars.A4_Duplex + 1
                ? (int) WinSkattMain.CPrintSettingsManager.PageDetailsObject.Duplex.Enkelsidig
                : (int) vars.A4_Duplex;
            // The tray index is a plain int, so the fallback is simply the first tray.
            A4_Fack.SelectedIndex = A4_Fack.Items.Count < vars.A4_Fack + 1 ? 0 : vars.A4_Fack;
            A3_Orientering.SelectedIndex =
                A3_Orientering.Items.Count < (int) vars.A3_Orientering + 1
                    ? (int) WinSkattMain.CPrintSettingsManager.PageDetailsObject.Orientering.Staende
                    : (int) vars.A3_Orientering;
            A3_Duplex.SelectedIndex = A3_Duplex.Items.Count < (int) vars.A3_Duplex + 1
                ? (int) WinSkattMain.CPrintSettingsManager.PageDetailsObject.Duplex.Enkelsidig
                : (int) vars.A3_Duplex;
            A3_Fack.SelectedIndex = A3_Fack.Items.Count < vars.A3_Fack + 1 ? 0 : vars.A3_Fack;

            WinSkattMain.CPrintSettingsManager.TeckenSnittObject teckenSnitt =
                WinSkattMain.CPrintSettingsManager.GetTeckenSnittVariables();

            FetCheckBox.IsChecked = teckenSnitt.isFetStil;
            KursivCheckBox.IsChecked = teckenSnitt.isKursiv;
            // Text size codes 0 to 3 select the 11 to 14 point buttons, and any other value falls
            // back to 11.
            switch (teckenSnitt.textSize)
            {
                case 0:
                    Size11RadionButton.IsChecked = true;
                    Size12RadionButton.IsChecked = false;
                    Size13RadionButton.IsChecked = false;
                    Size14RadionButton.IsChecked = false;
                    break;
                case 1:
                    Size11RadionButton.IsChecked = false;
                    Size12RadionButton.IsChecked = true;
                    Size13RadionButton.IsChecked = false;
                    Size14RadionButton.IsChecked = false;
                    break;
                case 2:
                    Size11RadionButton.IsChecked = false;
                    Size12RadionButton.IsChecked = false;
                    Size13RadionButton.IsChecked = true;
                    Size14RadionButton.IsChecked = false;
                    break;
                case 3:
                    Size11RadionButton.IsChecked = false;
                    Size12RadionButton.IsChecked = false;
                    Size13RadionButton.IsChecked = false;
                    Size14RadionButton.IsChecked = true;
                    break;
                default:
                    Size11RadionButton.IsChecked = true;
                    Size12RadionButton.IsChecked = false;
                    Size13RadionButton.IsChecked = false;
                    Size14RadionButton.IsChecked = false;
                    break;
            }

            WinSkattMain.CPrintSettingsManager.FootNoteVariables footNoteVariables =
                WinSkattMain.CPrintSettingsManager.GetFootNoteVariables();

            // Footnote options are copied one to one from the stored object into the controls.
            progNameCheckBox.IsChecked = footNoteVariables.showVersion;
            datumCheckBox.IsChecked = footNoteVariables.showDate;
            klockslagCheckBox.IsChecked = footNoteVariables.showClock;
            pagenrCheckBox.IsChecked = footNoteVariables.showPageNr;
            logotypCheckBox.IsChecked = footNoteVariables.showLogotyp;
            skatteberakningCheckBox.IsChecked = footNoteVariables.skatteberakning;
            foljebrevCheckBox.IsChecked = footNoteVariables.foljebrev;
            logoFilePath.Text = footNoteVariables.logoPath;
            Text1.Text = footNoteVariables.text1;
            Text2.Text = footNoteVariables.text2;
            Text3.Text = footNoteVariables.text3;

            // An alignment outside these three cases, such as Ingen, leaves the radio buttons
            // unchanged.
            switch (footNoteVariables.alignment)
            {
                case WinSkattMain.CPrintSettingsManager.FootNoteVariables.TextAlignment.CenterStall:
                    centerRadioButton.IsChecked = true;
                    leftRadioButton.IsChecked = false;
                    rightRadioButton.IsChecked = false;
                    break;
                case WinSkattMain.CPrintSettingsManager.FootNoteVariables.TextAlignment.Hogerstall:
                    centerRadioButton.IsChecked = false;
                    leftRadioButton.IsChecked = false;
                    rightRadioButton.IsChecked = true;
                    break;
                case WinSkattMain.CPrintSettingsManager.FootNoteVariables.TextAlignment.Vansterstall:
                    centerRadioButton.IsChecked = false;
                    leftRadioButton.IsChecked = true;
                    rightRadioButton.IsChecked = false;
                    break;
            }

            // With the logo option off, the path text is cleared, so an empty path is what gets
            // saved on Next.
            if (logotypCheckBox.IsChecked.Value)
            {
                chooseLogoButton.IsEnabled = true;
            }
            else
            {
                chooseLogoButton.IsEnabled = false;
                logoFilePath.Text = "";
            }

            Mouse.SetCursor(Cursors.Arrow); //restore
        }

        /// <summary>
        ///     PageUtskrift_Unselecting
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">WizardSelectedPageChangeEventArgs</param>
        private void PageUtskrift_Unselecting(object sender, WizardSelectedPageChangeEventArgs e)
        {
            // Saves the print page on a forward Next. The printer name goes to the registry, and
            // everything else goes through the print settings manager.
            if (e.SelectionFlags.ToString() == "ForwardProgress, NextPageCommand")
            {
                reg.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\installningar";
                if (cbSkrivare.SelectedItem != null)
                {
                    reg.Write("Skrivare", cbSkrivare.SelectedItem.ToString());
                }
                if (radioButtonColorFormat_Grayscale.IsChecked == true)
                {
                    WinSkattMain.CPrintSettingsManager.SetColorFormat(CorePrintEngine.WPFContent.ColorFormat.Grayscale);
                }
                else if (radioButtonColorFormat_OnlyBlackOrWhite.IsChecked == true)
                {
                    WinSkattMain.CPrintSettingsManager.SetColorFormat(CorePrintEngine.WPFContent.ColorFormat.BlackOrWhite);
                }
                else if (radioButtonColorFormat_Color.IsChecked == true)
                {
                    WinSkattMain.CPrintSettingsManager.SetColorFormat(CorePrintEngine.WPFContent.ColorFormat.Color);
                }

                // The margin controls hold nullable values, and each one is unwrapped with .Value,
                // so all six must be set.
                WinSkattMain.CPrintSettingsManager.SetMargins(
                    new WinSkattMain.CPrintSettingsManager.MarginsObject(YMarginsPaper.Value.Value,
                        YMarginsSKV.Value.Value, XMarginsPaperOdd.Value.Value,
                        XMarginsPaperEven.Value.Value, XMarginsSKVOdd.Value.Value,
                        XMarginsSKVEven.Value.Value));

                WinSkattMain.CPrintSettingsManager.SetMinorVariables(
                    new WinSkattMain.CPrintSettingsManager.MinorVariablesObject(
                        Foresla_sida_istallet_for_blankett_pa_utskriftsmenyn.IsChecked.Value,
                        Skriv_ut_pa_A3.IsChecked.Value, Anvand_skrivarens_installningar.IsChecked.Value,
                        Manual_duplex.IsChecked.Value, KombineraSetDuplex.IsChecked.Value,
                        ForenkladUtskrift.IsChecked.Value));

                WinSkattMain.CPrintSettingsManager.SetPageDetails(
                    new WinSkattMain.CPrintSettingsManager.PageDetailsObject(A4_Orientering.SelectedIndex,
                        A4_Duplex.SelectedIndex, A4_Fack.SelectedIndex, A3_Orientering.SelectedIndex,
                        A3_Duplex.SelectedIndex, A3_Fack.SelectedIndex));

                // Maps the checked size button back to codes 0 to 3, the inverse of the switch in
                // PageUtskrift_Selecting. With none of the 12 to 14 buttons checked, the code is
                // 0.
                int val = 0;
                if (Size12RadionButton.IsChecked == true)
                {
                    val = 1;
                }
                else if (Size13RadionButton.IsChecked == true)
                {
                    val = 2;
                }
                else if (Size14RadionButton.IsChecked == true)
                {
                    val = 3;
                }
                WinSkattMain.CPrintSettingsManager.SetTeckenSnittVariables(
                    new WinSkattMain.CPrintSettingsManager.TeckenSnittObject(FetCheckBox.IsChecked.Value,
                        KursivCheckBox.IsChecked.Value, val));

                // Starts as Ingen. The three checks run in order, so if several buttons were
                // checked, the last match, right-aligned, wins.
                WinSkattMain.CPrintSettingsManager.FootNoteVariables.TextAlignment footNoteAlignment =
                    WinSkattMain.CPrintSettingsManager.FootNoteVariables.TextAlignment.Ingen;

                if (centerRadioButton.IsChecked == true)
                {
                    footNoteAlignment = WinSkattMain.CPrintSettingsManager.FootNoteVariables.TextAlignment.CenterStall;
                }
                if (leftRadioButton.IsChecked == true)
                {
                    footNoteAlignment = WinSkattMain.CPrintSettingsManager.FootNoteVariables.TextAlignment.Vansterstall;
                }
                if (rightRadioButton.IsChecked == true)
                {
                    footNoteAlignment = WinSkattMain.CPrintSettingsManager.FootNoteVariables.TextAlignment.Hogerstall;
                }

                WinSkattMain.CPrintSettingsManager.SetFootNoteVariables(
                    new WinSkattMain.CPrintSettingsManager.FootNoteVariables(footNoteAlignment, progNameCheckBox.IsChecked.Value,
                        datumCheckBox.IsChecked.Value, klockslagCheckBox.IsChecked.Value,
                        pagenrCheckBox.IsChecked.Value, logotypCheckBox.IsChecked.Value,
                        skatteberakningCheckBox.IsChecked.Value, foljebrevCheckBox.IsChecked.Value, logoFilePath.Text,
                        Text1.Text.Trim(), Text2.Text.Trim(), Text3.Text.Trim()));

                // In InitUtskrift's single-page mode, the wizard is finished right after the print
                // settings are saved, and the flag is cleared.
                if (forceClose)
                {
                    WizardCommands.GoToPage.Execute("PageFinished", this);
                    wizard.ExecuteFinish();
                    forceClose = false;
                }
            }
        }

        /// <summary>
        /// Method for enable/disable print settings.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">RoutedEventArgs</param>
        private void Anvand_skrivarens_installningar_Clicked(object sender, RoutedEventArgs e)
        {
            // Passes false for addItems, so toggling the option only changes which combos are
            // enabled and keeps the current tray lists and selections.
            EnablePrintSettings((bool) Anvand_skrivarens_installningar.IsChecked, false);
        }

        /// <summary>
        /// radioButtonColorFormat_Grayscale_Checked
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">RoutedEventArgs</param>
        private void radioButtonColorFormat_Grayscale_Checked(object sender, RoutedEventArgs e)
        {
            // The three colour buttons are kept exclusive by hand: checking one unchecks the other
            // two, and unchecking does nothing.
            if (radioButtonColorFormat_Grayscale.IsChecked == true)
            {
                radioButtonColorFormat_OnlyBlackOrWhite.IsChecked = false;
                radioButtonColorFormat_Color.IsChecked = false;
            }
        }

        /// <summary>
        /// radioButtonColorFormat_OnlyBlackOrWhite_Checked
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">RoutedEventArgs</param>
        private void radioButtonColorFormat_OnlyBlackOrWhite_Checked(object sender, RoutedEventArgs e)
        {
            if (radioButtonColorFormat_OnlyBlackOrWhite.IsChecked == true)
            {
                radioButtonColorFormat_Grayscale.IsChecked = false;
                radioButtonColorFormat_Color.IsChecked = false;
            }
        }

        /// <summary>
        /// radioButtonColorFormat_Color_Checked
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">RoutedEventArgs</param>
        private void radioButtonColorFormat_Color_Checked(object sender, RoutedEventArgs e)
        {
            if (radioButtonColorFormat_Color.IsChecked == true)
            {
                radioButtonColorFormat_Grayscale.IsChecked = false;
                radioButtonColorFormat_OnlyBlackOrWhite.IsChecked = false;
            }
        }

        /// <summary>
        /// LogoChoosePath
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">RoutedEventArgs</param>
        private void LogoChoosePath(object sender, RoutedEventArgs e)
        {
            Button b = sender as Button;

            if (b == null)
            {
                return;
            }

            // The dialog opens in the user's Documents folder and restores the working directory
            // when it closes.
            string personal = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            System.Windows.Forms.OpenFileDialog fileDlg = new System.Windows.Forms.OpenFileDialog();
            fileDlg.InitialDirectory = personal;
            fileDlg.RestoreDirectory = true;

            fileDlg.Title = "Välj logotyp";
            fileDlg.Filter = "";

            // Builds the filter from the installed image encoders as label|pattern pairs. Each
            // codec name loses its first eight characters, and "Codec" becomes "Filer". Example:
            // "Built-in PNG Codec" with *.PNG gives "PNG Filer (*.PNG)|*.PNG". An All Files pair
            // is appended at the end.
            ImageCodecInfo[] ImageCodecs = ImageCodecInfo.GetImageEncoders();
            string sep = string.Empty;
            foreach (ImageCodecInfo c in ImageCodecs)
            {
                string codecName = c.CodecName.Substring(8).Replace("Codec", "Filer").Trim();
                fileDlg.Filter = String.Format("{0}{1}{2} ({3})|{3}", fileDlg.Filter, sep, codecName, c.FilenameExtension);
                // sep is empty before the first pair and "|" after it, so the filter never starts
                // with a separator.
                sep = "|";
            }

            fileDlg.Filter = String.Format("{0}{1}{2} ({3})|{3}", fileDlg.Filter, sep, "All Files", "*.*");

            fileDlg.DefaultExt = ".png";

            // Only a confirmed dialog changes the path, and the full file name is shown as chosen.
            if (fileDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                var fileName = fileDlg.FileName;
                logoFilePath.Text = fileName;
            }
        }

        /// <summary>
        /// CheckBox_Clicked
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">RoutedEventArgs</param>
        private void CheckBox_Clicked(object sender, RoutedEventArgs e)
        {
            // Enables the logo chooser only while the logo check box is ticked, and unticking it
            // also clears the chosen path.
            CheckBox cb = sender as CheckBox;
            if (cb == null)
            {
                return;
            }

            if (cb.IsChecked.Value)
            {
                chooseLogoButton.IsEnabled = true;
            }
            else
            {
                chooseLogoButton.IsEnabled = false;
                logoFilePath.Text = "";
            }
        }

        #endregion

        #region Övriga

        private void PageOvriga_Selecting(object sender, WizardSelectedPageChangeEventArgs e)
        {
            // The theme list is filled only on the first visit. Tag "skip" makes
            // PageOvrigaTema_SelectionChanged ignore changes while items are added. It is cleared
            // before the current theme is selected, so that selection is handled normally.
            if (PageOvrigaTema.Items.Count == 0)
            {
                PageOvrigaTema.Tag = "skip";
                for (int i = 0; i < WinSkattMain.Instance.ThemeManager.AvailableThemes.Count; i++)
                {
                    ComboBoxItem newItem = new ComboBoxItem();
                    newItem.Content = WinSkattMain.Instance.ThemeManager.AvailableThemes[i];
                    PageOvrigaTema.Items.Add(newItem);
                }

                PageOvrigaTema.Tag = null;
                // The theme that was current at the first visit is kept for PageOvriga_Cancel.
                selectedIndexThemeOrig = WinSkattMain.Instance.ThemeManager.CurrentTheme;
                PageOvrigaTema.SelectedIndex = WinSkattMain.Instance.ThemeManager.CurrentTheme;
            }
        }

        /// <summary>
        /// On a forward Next, saves the theme, zoom and all flags and refreshes the snapshots. Any
        /// other page change resets the check boxes and SIE fields from the snapshots, dropping
        /// edits made since. Theme and sliders are not reset in that branch; PageOvriga_Cancel
        /// restores those.
        /// </summary>
        private void PageOvriga_Unselecting(object sender, WizardSelectedPageChangeEventArgs e)
        {
            if (e.SelectionFlags.ToString() == "ForwardProgress, NextPageCommand")
            {
                // CurrentTheme must be assigned before SetTheme, which applies the current index
                // to the main window.
                WinSkattMain.Instance.ThemeManager.CurrentTheme = PageOvrigaTema.SelectedIndex;
                WinSkattMain.Instance.ThemeManager.SetTheme(WinSkattMain.Instance.MainWindow);

                // Slider values are read from the main window's own sliders, the guide sliders'
                // DataContext, and stored with ToString, so the text follows the current culture's
                // number format.
                Slider s1 = (((Window) WinSkattMain.Instance.MainWindow).FindName("scaleSliderMenu") as Slider);
                Slider s2 = (((Window) WinSkattMain.Instance.MainWindow).FindName("scaleSliderForm") as Slider);
                Slider s3 = (((Window) WinSkattMain.Instance.MainWindow).FindName("scaleSliderRightNavPane") as Slider);
                Slider s4 = (((Window) WinSkattMain.Instance.MainWindow).FindName("scaleSliderLeftNavPane") as Slider);
                Slider s5 = (((Window) WinSkattMain.Instance.MainWindow).FindName("scaleSliderGuideDialoger") as Slider);
                reg.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\installningar";
                // themeIndex stores the combo index, which equals the position in AvailableThemes
                // because the items were added in that order.
                reg.Write("themeIndex", PageOvrigaTema.SelectedIndex.ToString());
                reg.Write("zoomMeny", s1.Value.ToString());
                reg.Write("zoomBlankett", s2.Value.ToString());
                reg.Write("zoomHögerPanel", s3.Value.ToString());
                reg.Write("zoomVänsterPanel", s4.Value.ToString());
                reg.Write("zoomDialog", s5.Value.ToString());
                if (cbOppnaInternetSidan.IsChecked.Value)
                {
                    reg.Write("openinternetpage", "1");
                }
                else
                {
                    reg.Write("openinternetpage", "0");
                }

                // All flags from here on are written through the crash reporter's registry object,
                // which is the same settings key that the values above and the loading code use.
                ModifyRegistry appreg = MainCore.Instance.GetRegistryForSkickaKrashfil();
                if (cbSkickaKrashfiler.IsChecked.Value)
                {
                    appreg.Write("silentbotmanager", "1");
                }
                else
                {
                    appreg.Write("silentbotmanager", "0");
                }

                if (cbCheckForUpdates.IsChecked.Value)
                {
                    appreg.Write("checkforupdates", "1");
                }
                else
                {
                    appreg.Write("checkforupdates", "0");
                }

                if (cbUseMetadataFile.IsChecked.Value)
                {
                    appreg.Write("usemetadatafile", "1");
                }
                else
                {
                    appreg.Write("usemetadatafile", "0");
                }

                // The originals move forward to the saved values, so a later reset restores these
                // rather than the values from construction.
                silentBotManagerOriginalValue = cbSkickaKrashfiler.IsChecked.Value;
                showInternetPageOriginalValue = cbOppnaInternetSidan.IsChecked.Value;
                checkForUpdatesOriginalValue = cbCheckForUpdates.IsChecked.Value;

                if (cbKontrollBeforePrint.IsChecked.Value)
                {
                    appreg.Write("cbcontrolbeforeprint", "1");
                }
                else
                {
                    appreg.Write("cbcontrolbeforeprint", "0");
                }

                if (cbKontrollBeforeSaving.IsChecked.Value)
                {
                    appreg.Write("cbcontrolbeforesaveing", "1");
                }
                else
                {
                    appreg.Write("cbcontrolbeforesaveing", "0");
                }

                if (cbKontrollBeforeExit.IsChecked.Value)
                {
                    appreg.Write("cbcontrolbeforeexit", "1");
                }
                else
                {
                    appreg.Write("cbcontrolbeforeexit", "0");
                }

                if (cbVisaFel.IsChecked.Value)
                {
                    appreg.Write("cbshowerrors", "1");
                }
                else
                {
                    appreg.Write("cbshowerrors", "0");
                }

                if (cbVisaVarningar.IsChecked.Value)
                {
                    appreg.Write("cbshowwarnings", "1");
                }
                else
                {
                    appreg.Write("cbshowwarnings", "0");
                }

                if (cbVisaTips.IsChecked.Value)
                {
                    appreg.Write("cbshowtips", "1");
                }
                else
                {
                    appreg.Write("cbshowtips", "0");
                }

                // Each snapshot is rebuilt after its save, so the reset branch restores the last
                // saved state.
                DeklarationCheckBoxes.Clear();
                DeklarationCheckBoxes.Add(cbKontrollBeforePrint.IsChecked);
                DeklarationCheckBoxes.Add(cbKontrollBeforeSaving.IsChecked);
                DeklarationCheckBoxes.Add(cbKontrollBeforeExit.IsChecked);
                DeklarationCheckBoxes.Add(cbVisaFel.IsChecked);
                DeklarationCheckBoxes.Add(cbVisaVarningar.IsChecked);
                DeklarationCheckBoxes.Add(cbVisaTips.IsChecked);

                if (cbWarnIfDiffHigher.IsChecked.Value)
                {
                    appreg.Write("cbwarnifdiffhigher", "1");
                }
                else
                {
                    appreg.Write("cbwarnifdiffhigher", "0");
                }

                if (cbAvrundaSIE.IsChecked.Value)
                {
                    appreg.Write("cbavrundasie", "1");
                }
                else
                {
                    appreg.Write("cbavrundasie", "0");
                }

                appreg.Write("tbwarnifhigher", tbWarnIfHigher.Text);
                appreg.Write("tbavrundasie", tbAvrundaSIE.Text);

                // Each choice is stored as "index;tag" from the selected ComboBoxItem's Tag, and
                // InitOvrigaInstallningar reads back only the index. Example: index 1 with tag X
                // stores "1;X". Each selection must be a ComboBoxItem that has a Tag.
                var item = cbChooseR2Value.SelectedItem as ComboBoxItem;

                appreg.Write("cbchooser2value", cbChooseR2Value.SelectedIndex + ";"
                    + item.Tag.ToString());

                item = cbChooseR4Value.SelectedItem as ComboBoxItem;

                appreg.Write("cbchooser4value", cbChooseR4Value.SelectedIndex + ";"
                    + item.Tag.ToString());

                item = cbChooseNENEAValue.SelectedItem as ComboBoxItem;

                appreg.Write("cbchooseneneavalue", cbChooseNENEAValue.SelectedIndex + ";"
                    + item.Tag.ToString());

                // The SIE snapshot is rebuilt in the same index order used by the loading code and
                // the reset branch.
                SIESettings.Clear();
                SIESettings.Add((bool)cbWarnIfDiffHigher.IsChecked ? "1" : "0"); //0
                SIESettings.Add((bool)cbAvrundaSIE.IsChecked ? "1" : "0");       //1
                SIESettings.Add(tbWarnIfHigher.Text);                            //2
                SIESettings.Add(tbAvrundaSIE.Text);                              //3
                SIESettings.Add(cbChooseR2Value.SelectedIndex.ToString());       //4
                SIESettings.Add(cbChooseR4Value.SelectedIndex.ToString());       //5
                SIESettings.Add(cbChooseNENEAValue.SelectedIndex.ToString());    //6

                if (cbAutomCalculateTax.IsChecked.Value)
                {
                    appreg.Write("cbautomcalculatetax", "1");
                }
                else
                {
                    appreg.Write("cbautomcalculatetax", "0");
                }

                if (cbTomFormogenhet.IsChecked.Value)
                {
                    appreg.Write("cbtomformogenhet", "1");
                }
                else
                {
                    appreg.Write("cbtomformogenhet", "0");
                }

                if (cbUseAktielist.IsChecked.Value)
                {
                    appreg.Write("cbuseaktielist", "1");
                }
                else
                {
                    appreg.Write("cbuseaktielist", "0");
                }

                if (cbGetaktieutdelning.IsChecked.Value)
                {
                    appreg.Write("cbgetaktieutdelning", "1");
                }
                else
                {
                    appreg.Write("cbgetaktieutdelning", "0");
                }

                if (cbAnnualJa.IsChecked.Value)
                {
                    appreg.Write("cbannualja", "1");
                }
                else
                {
                    appreg.Write("cbannualja", "0");
                }

                if (cbAnnualNej.IsChecked.Value)
                {
                    appreg.Write("cbannualnej", "1");
                }
                else
                {
                    appreg.Write("cbannualnej", "0");
                }

                if (cbAnnual2Ja.IsChecked.Value)
                {
                    appreg.Write("cbannual2ja", "1");
                }
                else
                {
                    appreg.Write("cbannual2ja", "0");
                }

                if (cbAnnual2Nej.IsChecked.Value)
                {
                    appreg.Write("cbannual2nej", "1");
                }
                else
                {
                    appreg.Write("cbannual2nej", "0");
                }

                BlankettSettingsCheckBoxes.Clear();
                BlankettSettingsCheckBoxes.Add(cbAutomCalculateTax.IsChecked); //0
                BlankettSettingsCheckBoxes.Add(cbTomFormogenhet.IsChecked); //1
                BlankettSettingsCheckBoxes.Add(cbUseAktielist.IsChecked); //2
                BlankettSettingsCheckBoxes.Add(cbGetaktieutdelning.IsChecked); //3
                BlankettSettingsCheckBoxes.Add(cbAnnualJa.IsChecked); //4
                BlankettSettingsCheckBoxes.Add(cbAnnualNej.IsChecked); //5
                BlankettSettingsCheckBoxes.Add(cbAnnual2Ja.IsChecked); //6
                BlankettSettingsCheckBoxes.Add(cbAnnual2Nej.IsChecked); //7

                if (cbStatusKlar.IsChecked.Value)
                {
                    appreg.Write("statusKlar", "1");
                }
                else
                {
                    appreg.Write("statusKlar", "0");
                }

                if (cbStatusOppna.IsChecked.Value)
                {
                    appreg.Write("statusOppna", "1");
                }
                else
                {
                    appreg.Write("statusOppna", "0");
                }

                if (cbStatusSpara.IsChecked.Value)
                {
                    appreg.Write("statusSpara", "1");
                }
                else
                {
                    appreg.Write("statusSpara", "0");
                }

                if (cbStatusExportSRU.IsChecked.Value)
                {
                    appreg.Write("statusExportSRU", "1");
                }
                else
                {
                    appreg.Write("statusExportSRU", "0");
                }

                StatusCheckBoxes.Clear();
                StatusCheckBoxes.Add(cbStatusKlar.IsChecked); //0
                StatusCheckBoxes.Add(cbStatusOppna.IsChecked); //1
                StatusCheckBoxes.Add(cbStatusSpara.IsChecked); //2
                StatusCheckBoxes.Add(cbStatusExportSRU.IsChecked); //3
            }
            else
            {
                // The reset branch depends on the snapshot lists filled in
                // InitOvrigaInstallningar, with 6, 7, 8 and 4 entries respectively.
                cbOppnaInternetSidan.IsChecked = showInternetPageOriginalValue;
                cbSkickaKrashfiler.IsChecked = silentBotManagerOriginalValue;
                cbCheckForUpdates.IsChecked = checkForUpdatesOriginalValue;

                cbKontrollBeforePrint.IsChecked = DeklarationCheckBoxes[0];
                cbKontrollBeforeSaving.IsChecked = DeklarationCheckBoxes[1];
                cbKontrollBeforeExit.IsChecked = DeklarationCheckBoxes[2];
                cbVisaFel.IsChecked = DeklarationCheckBoxes[3];
                cbVisaVarningar.IsChecked = DeklarationCheckBoxes[4];
                cbVisaTips.IsChecked = DeklarationCheckBoxes[5];

                cbWarnIfDiffHigher.IsChecked = (SIESettings[0] == "1" ? true : false);  //0
                cbAvrundaSIE.IsChecked = (SIESettings[1] == "1" ? true : false);        //1
                tbWarnIfHigher.Text = SIESettings[2];                                   //2
                tbAvrundaSIE.Text = SIESettings[3];                                     //3
                // The SIE indexes were stored as strings, so they are parsed back to ints here.
                cbChooseR2Value.SelectedIndex = int.Parse(SIESettings[4]);              //4
                cbChooseR4Value.SelectedIndex = int.Parse(SIESettings[5]);              //5
                cbChooseNENEAValue.SelectedIndex = int.Parse(SIESettings[6]);           //6

                cbAutomCalculateTax.IsChecked = BlankettSettingsCheckBoxes[0];      //0
                cbTomFormogenhet.IsChecked = BlankettSettingsCheckBoxes[1];          //1
                cbUseAktielist.IsChecked = BlankettSettingsCheckBoxes[2];            //2
                cbGetaktieutdelning.IsChecked = BlankettSettingsCheckBoxes[3];       //3
                cbAnnualJa.IsChecked = BlankettSettingsCheckBoxes[4];                //4
                cbAnnualNej.IsChecked = BlankettSettingsCheckBoxes[5];               //5
                cbAnnual2Ja.IsChecked = BlankettSettingsCheckBoxes[6];               //6
                cbAnnual2Nej.IsChecked = BlankettSettingsCheckBoxes[7];              //7

                cbStatusKlar.IsChecked = StatusCheckBoxes[0];                       //0
                cbStatusOppna.IsChecked = StatusCheckBoxes[1];                      //1
                cbStatusSpara.IsChecked = StatusCheckBoxes[2];                      //2
                cbStatusExportSRU.IsChecked = StatusCheckBoxes[3];                  //3
            }
        }

        private void PageOvriga_Cancel(object sender, RoutedEventArgs e)
        {
            // Restores the theme and all five sliders to the values captured at construction or at
            // the first visit. The flag check boxes are not reset here.
            WinSkattMain.Instance.ThemeManager.CurrentTheme = selectedIndexThemeOrig;
            WinSkattMain.Instance.ThemeManager.SetTheme(WinSkattMain.Instance.MainWindow);
            formSlider.Value = formSliderOriginalValue;
            menuSlider.Value = menuSliderOriginalValue;
            rightNavPaneSlider.Value = rightNavPaneSliderOriginalValue;
            dialogSlider.Value = dialogSliderOriginalValue;
            leftNavPaneSlider.Value = leftNavPaneSliderOriginalValue;
        }

        private void PageOvrigaTema_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Handled stops the routed SelectionChanged from reaching parent handlers. The theme
            // is applied live only when a form is active and the list is not being filled.
            e.Handled = true;
            if (WinSkattMain.Instance.ActiveForm == null)
            {
                return;
            }
            if ((sender as ComboBox).Tag != null && (sender as ComboBox).Tag.ToString() == "skip")
            {
                return;
            }

            // The chosen theme is applied at once, and PageOvriga_Cancel or the next forward save
            // decides whether it stays.
            WinSkattMain.Instance.ThemeManager.CurrentTheme = PageOvrigaTema.SelectedIndex;

            System.Windows.Interop.WindowInteropHelper c = new System.Windows.Interop.WindowInteropHelper(this);
            int intPtr = c.Handle.ToInt32();
            if (intPtr != 0)
                WinSkattMain.Instance.ThemeManager.SetTheme(this); // Setting theme for this dialog only on HWND non zero
            WinSkattMain.Instance.ThemeManager.SetTheme(WinSkattMain.Instance.MainWindow);
        }

        private void PageOvrigaCheckbox_Clicked(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            if (cb == null)
            {
                return;
            }

            // Keeps each Ja/Nej pair exclusive: checking one clears its partner, while unchecking
            // changes nothing, so both of a pair can end up unchecked. The share list box applies
            // the same dividend rule as InitOvrigaInstallningar.
            switch (cb.Name)
            {
                case "cbAnnualJa":
                    if ((bool) cb.IsChecked)
                    {
                        cbAnnualNej.IsChecked = !cb.IsChecked;
                    }
                    else
                    {
                        return;
                    }
                    break;
                case "cbAnnualNej":
                    if ((bool) cb.IsChecked)
                    {
                        cbAnnualJa.IsChecked = !cb.IsChecked;
                    }
                    else
                    {
                        return;
                    }
                    break;
                case "cbAnnual2Ja":
                    if ((bool) cb.IsChecked)
                    {
                        cbAnnual2Nej.IsChecked = !cb.IsChecked;
                    }
                    else
                    {
                        return;
                    }
                    break;
                case "cbAnnual2Nej":
                    if ((bool) cb.IsChecked)
                    {
                        cbAnnual2Ja.IsChecked = !cb.IsChecked;
                    }
                    else
                    {
                        return;
                    }
                    break;
                case "cbUseAktielist":
                    cbGetaktieutdelning.IsEnabled = cbUseAktielist.IsChecked.Value;
                    if (!cbUseAktielist.IsChecked.Value)
                    {
                        cbGetaktieutdelning.IsChecked = false;
                    }
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region Navigation

        private void PageDokumentGenerella_Selecting(object sender, WizardSelectedPageChangeEventArgs e)
        {
            // The general document page uses the full registry reload, so folder and backup fields
            // are refreshed too.
            GetValuesFromRegistry();
        }

        private void PageDokumentGenerella_Unselecting(object sender, WizardSelectedPageChangeEventArgs e)
        {
            // Two annual-report options are saved as bool values through ModifyRegistry.Write on a
            // forward Next only.
            if (e.SelectionFlags.ToString() == "ForwardProgress, NextPageCommand")
            {
                reg.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\installningar";
                reg.Write("AnnualReportShowNameAndOrgNrOnRightSide", cbNamnOrgNoVisasAutomatiskt.IsChecked.Value);
                reg.Write("AnnualReportShortDateResultatNotes", cbEnkeltDatumformat.IsChecked.Value);
            }
        }

        private void PageDokumentDokument_Selecting(object sender, WizardSelectedPageChangeEventArgs e)
        {
            // Round-off settings are reloaded from application data on every visit.
            GetValuesFromAppData();
        }

        private void PageDokumentDokument_Unselecting(object sender, WizardSelectedPageChangeEventArgs e)
        {
            //nothing to save on this page
        }

        /// <summary>
        /// Checks the round-off difference on every text change. An empty box is accepted, and text
        /// that is not a whole number only triggers a warning while staying in the box. Example:
        /// "12" passes and "1,5" warns.
        /// </summary>
        private void TextChangedAvrundaAutomatisktDiff(object sender, TextChangedEventArgs e)
        {
            int heltal;
            if (tbAvrundaAutomatisktDiff.Text.Length != 0)
            {
                if (!int.TryParse(tbAvrundaAutomatisktDiff.Text, out heltal))
                {
                    CoreSharedResources.Dialogs.QuickMessage.Show("Du måste ange ett heltal!", "Felaktig inmatning",
                        QuickMessage.Type.OK, QuickMessage.Image.Warning);
                }
            }
        }

        #endregion
    }
}
