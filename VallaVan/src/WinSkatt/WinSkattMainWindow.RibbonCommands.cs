/*
 * Handles the main window's ribbon, window and slider events, forwarding almost all the work to
 * the shared WinSkattMain.Instance singleton, which holds the open forms, the dirty flag and the
 * import, export, save and print logic. The SRU import and the ImportPG-based import first close
 * the current file and, on success, rebuild the GUI in a fixed order: event manager, warning
 * manager, GUI, application menu, then form 1, multiple 1. Closing the window can be cancelled by
 * checks, may offer a backup of all data files, then calls Quit; WindowClosed stores the window
 * placement and ends the process. Zoom sliders act only once MainWindowLoaded is set.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

using WinSkattMainClass;
using ActiproSoftware.Windows.Controls.Ribbon;
using Microsoft.Win32;
using CoreUtilities;
using System.Diagnostics;
using System.IO;
using CoreFormModel;
using CoreMainForm;
using System.Windows.Input;
using SkatteberakningMain;
using CoreSharedResources.Dialogs;
using WinSkattEventManager;
using CoreMain;
using WinSkattWarningManager;
using WinSkattDialogs;
using CoreBotManager;

namespace WinSkatt
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class WinSkattMainWindow : RibbonWindow
    {
        private void SchemalagdBackup(object sender, RoutedEventArgs e)
        {
            // Unsaved changes are saved before the scheduled backup runs, so the backup works from
            // the current state instead of the last saved file.
            if (WinSkattMain.Instance.IsDirty)
            {
                WinSkattMain.Instance.Save(1, null, false);
            }
            WinSkattMain.Instance.SchemalagdBackup(sender, e);
        }

        private void ImportSRU(object sender, RoutedEventArgs e)
        {
            // A backup is written only when forms are loaded, since an empty model has nothing to
            // back up.
            if (WinSkattMain.Instance.FormModel.Formlist.Count > 0)
            {
                WinSkattMain.Instance.SaveBackupOnExit();
            }
            // If Close reports false, the event is marked handled and the import is abandoned, so
            // the current file stays open.
            if (!WinSkattMain.Instance.Close())
            {
                if (e != null)
                {
                    e.Handled = true;
                }
                return;
            }

            // On a successful import the start panels are hidden, the right bar is shown
            // minimized, and the managers, GUI and menus are rebuilt in the same order as in
            // ImportWSGen1Click before form 1, multiple 1 is shown.
            if (WinSkattMain.Instance.ImportSRU(e))
            {
                nnpArbetsgang.Visibility = Visibility.Hidden;
                nnpShortCut.Visibility = Visibility.Hidden;
                nnbRight.Visibility = Visibility.Visible;
                nnbRight.IsMinimized = true;

                ModifyRegistry nfRegistry = WinSkattMain.Instance.GetRegistry("Software\\BL\\BL Skatt\\BL Skatt besk 2013\\installningar");
                // The left bar starts minimized only when snabbStartExpanded reads exactly "0";
                // null or any other value leaves it expanded.
                nnbLeft.IsMinimized = (nfRegistry.Read("snabbStartExpanded") == "0");
                WinSkattEventManager.WinSkattEventManager.Instance.Initialize();
                WinSkattWarningManager.WinSkattWarningManager.Instance.ReInitialize();
                WinSkattMain.Instance.UpdateGUI();
                WinSkattMain.Instance.InitApplicationGUI();
                WinSkattMain.Instance.InitApplicationMenu();
                WinSkattMain.Instance.SetApplicationMenu();
                WinSkattMain.Instance.ShowForm(1,1);

                // The crash-report bot is set up silently, using a setting read through MainCore.
                CoreBotManager.CoreBotManager.SilentInstance.SetupSilent(CoreMain.MainCore.Instance.GetRegistryForSkickaKrashfil());

                // The imported content is flagged dirty, so it counts as unsaved from this point
                // on.
                WinSkattMain.Instance.IsDirty = true;
                WinSkattMain.Instance.updateExpander = true;
            }
        }

        private void ImportFAAB(object sender, RoutedEventArgs e)
        {
            WinSkattMain.Instance.ImportFAAB();
        }

        private void ImportFranAnnanDeklaration(object sender, RoutedEventArgs e)
        {
            WinSkattMain.Instance.ImportFranAnnanDeklaration(e);
        }

        private void ExportSRU(object sender, RoutedEventArgs e)
        {
            // Export is refused while any form that OkToExportViaSRUELDA accepts has control 950
            // valid and equal to 1; the warning text treats that state as an open declaration
            // file.
            bool OneDeklarationOpen = false;
            bool Export = true;
            for (int i = 0; i < WinSkattMain.Instance.FormModel.Formlist.Count; i++)
            {
                Form CheckForm = WinSkattMain.Instance.FormModel.Formlist[i] as Form;
                if (WinSkattMain.Instance.OkToExportViaSRUELDA(CheckForm.FormNo))
                {
                    // Validity is checked before the value, so an unset field never counts as 1;
                    // for form 102 the control number is built from 102000 and 950, at that form's
                    // multiple.
                    if (WinSkattMain.Instance.AnyForm.GetIsFieldValid(MainForm.MakeControlNo(CheckForm.FormNo * 1000L, 950L), CheckForm.MultNo) && WinSkattMain.Instance.AnyForm.GetField(MainForm.MakeControlNo(CheckForm.FormNo * 1000L, 950L), CheckForm.MultNo) == 1d)
                    {
                        OneDeklarationOpen = true;
                        // The first matching form is enough to block the export, so the loop stops
                        // there.
                        break;
                    }
                }
            }

            if (OneDeklarationOpen)
            {
                Export = false;
                QuickMessage.Show("Du har en deklarationsfil öppen. Du måste stänga den innan du kan göra en SRU-export.", "", QuickMessage.Type.Ok, QuickMessage.Image.Warning, false, "");
            }

            if (Export)
            {
                ModifyRegistry regs = new ModifyRegistry();
                regs.BaseRegistryKey = Registry.CurrentUser;
                regs.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\basuppgifterSRU\\forstaSRUELDAversionen";
                string regForstaElda = regs.Read("forstaSRUELDAversionen");
                String defaultAdress = null;
                // First-time setup runs when the flag is missing or "0": it stores the e-service
                // folder, writes a default address only if none is stored, scans the files with
                // CheckExportSruElda(true), and finally sets the flag to "1" so later exports skip
                // this block.
                if (regForstaElda == null || (regForstaElda != null && regForstaElda == "0"))
                {
                    QuickMessage.Show("Första gången du går in i filöverföringsdialogen måste BL Skatt kontrollera deklarationsfilerna " +
                        "för att se vilka som går att exportera via filöverföring.\n" +
                        "Detta kan ta lite tid om du har många filer i din deklarationsmapp.", "");

                    // Normal mapp
                    regs.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\mappar\\data";
                    String datamapp = regs.Read("data");
                    regs.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\basuppgifterSRU\\bibliotekEtjanst";
                    // With a data folder of C:\Data the stored path is C:\Data\etjänst; a null
                    // folder concatenates as an empty string, giving just \etjänst.
                    regs.Write("bibliotekEtjanst", datamapp + "\\etjänst");

                    //Default adress
                    regs.SubKey = "Software\\BL\\winsystem\\internet\\skatteverketAdress";
                    // The empty value name is used for both reading and writing on this key.
                    defaultAdress = regs.Read(String.Empty);
                    if (defaultAdress == null)
                    {
                        regs.Write(String.Empty, "http://www.skatteverket.se/filoverforing");
                    }

                    WinSkattMain.Instance.CheckExportSruElda(true);
                    // SubKey must be set again because the same ModifyRegistry object was moved to
                    // other keys in the steps above.
                    regs.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\basuppgifterSRU\\forstaSRUELDAversionen";
                    regs.Write("forstaSRUELDAversionen", "1");
                }

                // After the first-time block, the address value is written again on every export,
                // whatever was read above.
                regs.SubKey = "Software\\BL\\winsystem\\internet\\skatteverketAdress";
                regs.Write(String.Empty, "http://www.skatteverket.se/filoverforing");

                WinSkattMain.Instance.ExportSRU();
            }
        }

        private void ExportAllBasuppgifter(object sender, RoutedEventArgs e)
        {
            WinSkattMain.Instance.ExportAllBasuppgifter();
        }

        private void ImportWSGen1Click(object sender, RoutedEventArgs e)
        {
            if (WinSkattMain.Instance.ActiveForm != null)
            {
                long FormNo = WinSkattMain.Instance.ActiveForm.FormNo;
            }
            // CanQuit must allow the current file to be given up before anything is imported;
            // otherwise the handler returns without marking the event handled.
            if (!WinSkattMain.Instance.CanQuit())
            {
                return;
            }
            // On success, fresh internal and external timers are created and MainCore.IsInFile is
            // set before the managers, GUI and menus are rebuilt, ending with StatusInitialized
            // and form 1, multiple 1.
            if (WinSkattMain.Instance.ImportPG())
            {
                WinSkattMain.Instance.NewInternTimer();
                WinSkattMain.Instance.NewExternTimer();
                MainCore.IsInFile = true;
                WinSkattEventManager.WinSkattEventManager.Instance.Initialize();
                WinSkattWarningManager.WinSkattWarningManager.Instance.ReInitialize();
                WinSkattMain.Instance.UpdateGUI();
                WinSkattMain.Instance.InitApplicationGUI();
                WinSkattMain.Instance.InitApplicationMenu();
                WinSkattMain.Instance.SetApplicationMenu();
                WinSkattMain.Instance.StatusInitialized(null, null);
                WinSkattMain.Instance.ShowForm(1,1);
            }
            // The event is marked handled whether or not the import succeeded.
            if (e != null)
            {
                e.Handled = true;
            }
        }

        private void PreviewMouseLeftButtonDownTreeViewPrint(object sender, MouseButtonEventArgs e)
        {
            // A left mouse press on the print tree item prints directly, as the Print command
            // does.
            WinSkattMain.Print();
        }

        private void Print(object sender, RoutedEventArgs e)
        {
            WinSkattMain.Print();
        }

        private void PrintVardepapper(object sender, RoutedEventArgs e)
        {
            WinSkattMain.PrintVardepapper(sender, e);
        }

        private void Help(object sender, RoutedEventArgs e)
        {
        }

        private void About(object sender, RoutedEventArgs e)
        {
            WinSkattDialogs.About.Open();
        }

        private void Guides(object sender, RoutedEventArgs e)
        {
            // Only a ribbon Button sender opens the guide page; the address is handed to the
            // shell, so the default browser opens it.
            ActiproSoftware.Windows.Controls.Ribbon.Controls.Button b = sender as ActiproSoftware.Windows.Controls.Ribbon.Controls.Button;
            if (b == null)
            {
                return;
            }
            Process.Start(new ProcessStartInfo(@"http://guides.vendor.example/3.guide") { UseShellExecute = true });
        }

        private void Online(object sender, RoutedEventArgs e)
        {
            ActiproSoftware.Windows.Controls.Ribbon.Controls.Button b = sender as ActiproSoftware.Windows.Controls.Ribbon.Controls.Button;
            // The button's Tag picks the action: most tags open a web page or download through the
            // shell, Mail starts a message to support, HamtaNyVersion runs the version check, and
            // Manual and Versionsnytt open bundled PDFs. A tag matching none of these does
            // nothing.
            if (b.Tag.ToString() == "BLOnline")
            {
                Process.Start(new ProcessStartInfo(@"http://online.vendor.example/besk2013") { UseShellExecute = true });
            }
            else if (b.Tag.ToString() == "BLMinaSidor")
            {
                Process.Start(new ProcessStartInfo(@"www.vendor.example/Go.do?path=/mypages") { UseShellExecute = true });
            }
            else if (b.Tag.ToString() == "TeamViewer")
            {
                Process.Start(new ProcessStartInfo(@"https://download.vendor.example/v2/public/fjarrsupport.exe") { UseShellExecute = true });
            }
            else if (b.Tag.ToString() == "NTR")
            {
                Process.Start(new ProcessStartInfo(@"http://eu.ntrsupport.com/web/sassig.asp?redir=0") { UseShellExecute = true });
            }
            else if (b.Tag.ToString() == "Mail")
            {
                List<string> recSupport = new List<string>();
                recSupport.Add("support@vendor.example");
                // The message gets a fixed subject, an empty body and the single support
                // recipient.
                MapiMail.Send("Supportfråga på BL Skatt 2013.13.106", "", recSupport);
            }
            else if (b.Tag.ToString() == "Faktabanken")
            {
                Process.Start(new ProcessStartInfo(@"http://online.vendor.example/Go.do?path=/factspublic") { UseShellExecute = true });
            }
            else if (b.Tag.ToString() == "HamtaNyVersion")
            {
                // The current version string, the address of a version file and the address of a
                // page are passed along with true.
                WinSkattMain.Instance.CheckNewVersion("2013.13.106", "http://www.vendor.example/skarp/FenraRexBeskVersion2013.txt", "http://www.vendor.example/Go.do?path=/mypages", true);
            }
            else if (b.Tag.ToString() == "Manual")
            {
                // The PDF is opened only if it exists under Resources\pdf in ApplicationPath; a
                // missing file is silently skipped.
                if (File.Exists(WinSkattMain.Instance.ApplicationPath + @"\Resources\pdf\manual.pdf"))
                {
                    Process.Start(new ProcessStartInfo(WinSkattMain.Instance.ApplicationPath + @"\Resources\pdf\manual.pdf") { UseShellExecute = true });
                }
            }
            else if (b.Tag.ToString() == "Versionsnytt")
            {
                if (File.Exists(WinSkattMain.Instance.ApplicationPath + @"\Resources\pdf\versionsnytt.pdf"))
                {
                    Process.Start(new ProcessStartInfo(WinSkattMain.Instance.ApplicationPath + @"\Resources\pdf\versionsnytt.pdf") { UseShellExecute = true });
                }
            }
        }

        private void Skatteberakning_Click(object sender, RoutedEventArgs e)
        {
            // SkatteberakningDialogOpen keeps a second tax calculation dialog from opening while
            // one is already open.
            if (WinSkattMain.Instance.SkatteberakningDialogOpen == false)
            {

                long formno = WinSkattMain.Instance.AnyForm.GetMainForm();
                // Form 410 is checked at its first multiple, while 411 and 415 are checked at
                // multiple 1 only.
                bool naringsverksamhetExists = WinSkattMain.Instance.AnyForm.FormExist(410,WinSkattMain.Instance.AnyForm.GetFirstMultNoInForm(410));
                bool jordbrukExists = WinSkattMain.Instance.AnyForm.FormExist(411, 1);
                bool fasExists = WinSkattMain.Instance.AnyForm.FormExist(415, 1);
                // With no main form (0), the presence of form 410, 411 or 415 makes the dialog
                // start on 102.
                if (naringsverksamhetExists || jordbrukExists || fasExists)
                {
                    if (formno == 0)
                        formno = 102;
                }

                bool kretsExist = WinSkattMain.Instance.AnyForm.FormExist(409, WinSkattMain.Instance.AnyForm.GetFirstMultNoInForm(409));
                // Form 409 is used only if formno is still 0. Example: no main form, 409 present
                // and no 410, 411 or 415 gives 409; if 411 also exists, formno is already 102 and
                // 409 is skipped.
                if (kretsExist && formno == 0)
                {
                    formno = 409;
                }
                
                // A new Skatteberakning is created on every open and initialized with the chosen
                // form number before Show; the document is then flagged dirty, another window is
                // marked open, and timers are started.
                WinSkattMain.Instance.SkatteBerakning = new Skatteberakning();
                WinSkattMain.Instance.SkatteBerakning.Initialize(formno);
                WinSkattMain.Instance.SkatteBerakning.Show();
                WinSkattMain.Instance.IsDirty = true;
                WinSkattMain.Instance.SetAppButtonControls(true);
                WinSkattMain.Instance.IsOtherWindowOpen = true;
                WinSkattMain.Instance.SetInitialTimersIfDirty();
            }
        }

        private void Bil_Click(object sender, ActiproSoftware.Windows.Controls.Ribbon.Controls.ExecuteRoutedEventArgs e)
        {
            // With no active form both numbers are 0, so the comparison below always leads to
            // ShowForm.
            long FormNo = WinSkattMain.Instance.ActiveForm != null ? WinSkattMain.Instance.ActiveForm.FormNo : 0;
            long MultNo = WinSkattMain.Instance.ActiveForm != null ? WinSkattMain.Instance.ActiveForm.MultNo : 0;
            
            long NewMultNo = 1;
            long NewFormNo = 700;
            // Form 700 is shown at its first existing multiple, or at multiple 1 when none exists.
            long FirstMult = WinSkattMain.Instance.AnyForm.GetFirstMultNoInForm(NewFormNo);
            if (WinSkattMain.Instance.AnyForm.FormExist(NewFormNo, FirstMult))
            {
                NewMultNo = FirstMult;
            }
            // ShowForm is skipped when that form and multiple are already active.
            if (NewFormNo != FormNo || NewMultNo != MultNo)
            {
                WinSkattMain.Instance.ShowForm(NewFormNo, NewMultNo);
            }
        }

        private void Quit(object sender, RoutedEventArgs e)
        {
            // updateExpander is cleared before the main window is closed.
            WinSkattMain.Instance.updateExpander = false;
            WinSkattMain.Instance.MainWindow.Close();
        }

        private void SaveAs(object sender, RoutedEventArgs e)
        {
            WinSkattMain.Instance.Save(sender, e, true);
        }

        private void SendFile(object sender, RoutedEventArgs e)
        {
            WinSkattMain.Instance.SendFile();
        }

        private void ShowLicense(object sender, RoutedEventArgs e)
        {
            WinSkattMain.Instance.ShowLicense(sender, e);
        }

        private void WindowClosing(object sender, CancelEventArgs e)
        {
            // The close is cancelled when ShowDeklarationControl returns true for the active form.
            if (WinSkattMain.Instance.ActiveForm != null)
            {
                if (WinSkattMain.Instance.ShowDeklarationControl(false, false, true))
                {
                    e.Cancel = true;
                    return;
                }
            }

            // The status is set to Klar before the quit checks, even if the close is cancelled
            // later.
            WinSkattMain.Instance.ShowStatusDialog(StatusChangeDialog.TypeOfStatus.Klar);

            WinSkattMain.Instance.updateExpander = false;

            // Move focus
            if (Keyboard.FocusedElement != null)
            {
                if (Keyboard.FocusedElement is UIElement)
                {
                    (Keyboard.FocusedElement as UIElement).MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                }
            }

            // A refusal from CanQuit cancels the close; only after both checks pass is the backup
            // offered and Quit called.
            if (!WinSkattMain.Instance.CanQuit())
            {
                e.Cancel = true;
                return;
            }
            ModifyRegistry nfRegistry = new ModifyRegistry();
            nfRegistry.BaseRegistryKey = Registry.CurrentUser;
            nfRegistry.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\installningar";
            // The backup of all files is offered only when backupAllFilesOnClose is "1"; the
            // prompt names the data folder and the external backup folder, and answering No goes
            // straight to Quit.
            if (nfRegistry.Read("backupAllFilesOnClose") != null && nfRegistry.Read("backupAllFilesOnClose") == "1")
            {
                nfRegistry.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\mappar\\data";
                string Datamapp = nfRegistry.Read("data");
                nfRegistry.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\mappar\\backupextern";
                string Backupmapp = nfRegistry.Read("backupexternall");
                QuickMessage.ReturnValue result = QuickMessage.Show("\nVill du säkerhetskopiera alla filer i mappen: " + Datamapp + "\n\nTill mappen: " +
                    Backupmapp + "\n\nKlicka \"Ja\" för säkerhetskopiera alla, \"Nej\" för att avsluta utan att säkerhetskopiera.",
                    "Säkerhetskopiera alla", QuickMessage.Type.YesNo, QuickMessage.Image.Question, false, "");
                if (result == QuickMessage.ReturnValue.Yes)
                {
                    WinSkattMain.BackupAllFiles();
                }
            }
            WinSkattMain.Instance.Quit();
        }

        private void ApplicationButtonMouseDoubleClick(object sender, ActiproSoftware.Windows.CancelRoutedEventArgs e)
        {
            // Cancelling and handling the double-click on the application button suppresses the
            // ribbon's default handling of it.
            e.Cancel = true;
            e.Handled = true;
        }

        private void WindowClosed(object sender, EventArgs e)
        {
            // The main window's placement is saved before the process exits with code 0;
            // Environment.Exit also ends any remaining windows and threads.
            WinSkattDialogs.GeneralDialogFunctions.UpdateWindowToRegistry(WinSkattDialogs.GeneralDialogFunctions.Registry.MAIN_WINDOW, this);
            System.Environment.Exit(0);
        }

        /// <summary>
        /// This method is called whenever the tab selection is changed in the navigation ribbon.
        /// It changes which view is displayed in the main window.
        /// </summary>
        /// <param name="sender">The tab selection</param>
        /// <param name="e">the event</param>
        public void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            System.Windows.Controls.TabControl tab = sender as System.Windows.Controls.TabControl;
            TabItem selectedTabItem = tab.SelectedItem as TabItem;

            bool tabIsForms = false;
            // SelectionChanged bubbles up from nested selectors such as lists, so only a change
            // whose first added item is a TabItem whose name matches FORM, ignoring case, goes on.
            if (e.AddedItems.Count > 0)
            {
                if (e.AddedItems[0].GetType() == typeof(System.Windows.Controls.TabItem))
                {
                    TabItem addedTabItem = e.AddedItems[0] as TabItem;
                    if (addedTabItem.Name.ToUpper() == FORM.Name.ToUpper())
                    {
                        tabIsForms = true;
                    }
                }
            }
            if (!tabIsForms)
            {
                return;
            }

            // The change is forwarded to WinSkattMain only when the TabControl has a selected
            // TabItem.
            if (selectedTabItem != null)
            {
                WinSkattMain.Instance.OnSelectionChanged(tab, e);
            }
            // Handled is set for every forms-tab change, including one with no selected item, so
            // outer handlers do not process it again.
            e.Handled = true;
        }

        private void scaleSliderFormValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Changes before MainWindowLoaded are ignored, such as the ValueChanged raised while
            // the initial slider value is applied.
            if (MainWindowLoaded)
            {
                WinSkattMain.Instance.ScaleSliderFormValueChanged(sender, e);
            }
        }

        private void scaleSliderMenuValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (MainWindowLoaded)
            {
                WinSkattMain.Instance.ScaleSliderValueChanged(sender, e);
            }
            // Handled is set even before load, so the change does not bubble to outer handlers.
            if (e != null)
            {
                e.Handled = true;
            }
        }

        private void scaleSliderNavPaneValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (MainWindowLoaded)
            {
                WinSkattMain.Instance.ScaleSliderNavPaneValueChanged(sender, e);
            }
            // As with the menu slider, the event is marked handled whether or not the window has
            // loaded.
            if (e != null)
            {
                e.Handled = true;
            }
        }

        private void scaleSliderDialogValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (MainWindowLoaded)
            {
                // No slider value is passed on; UpdateZoom is called without arguments once the
                // window has loaded.
                WinSkattDialogs.GeneralDialogFunctions.DialogZoomManager.Instance.UpdateZoom();
            }
            if (e != null)
            {
                e.Handled = true;
            }
        }

    }
}
