/*
 * Handles saving the open declaration and the chores around it: keyboard tab switching, status
 * prompts, copying client data to the database, error logging, progress reporting and loading the
 * SRU account mapping table. Save is the main path. It picks or reuses a file name, sets the
 * export flag and gathers the save list from the conversion manager. It then serializes the list,
 * records the file in the registry file list, may push client data to the database through
 * SetFTGInfoToDataBase, and refreshes the folder's metadata store. The loading dialog Save opens
 * is sized in elements that the overridden FileSerializerProgressChanged moves through, while
 * GetPathToMall feeds LoadSruIndelning, whose table GetKontoSru1 searches. Error logging, text
 * logging and the save dialog all use the data folder read from the same registry value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Printing;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Windows.Xps.Packaging;
using CommonWinSkattFunctions;
using CoreConversionManager;
using CoreDataBase;
using CoreEventManager;
using CoreFileSerializer;
using CoreFormModel;
using CoreImportExport;
using CoreInfo;
using CoreMain;
using CoreMainForm;
using CorePrintEngine;
using CoreSharedResources.Dialogs;
using CoreTableModel;
using CoreUtilities;
using WinSkattConversionManager;
using WinSkattDialogs;
using WinSkattInfo;
using Microsoft.Win32;
using Control = System.Windows.Controls.Control;

namespace WinSkattMainClass
{
    public partial class WinSkattMain : MainCore
    {
        #region public 

        /// <summary>
        /// Keyboard handler that acts only while a Ctrl key is held: Left and Right cycle the main
        /// form tabs, and Up and Down cycle the tabs inside the current form page. Any other key
        /// leaves e.Handled untouched, so the event keeps routing.
        /// </summary>
        public void ChangeFlik(object sender, KeyEventArgs e)
        {
            // Om Ctrl + är nedtryckt och pil uppåt/nedåt
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                switch (e.Key)
                {
                    // Only an active tab control named "form_tab" is cycled; any other active tab
                    // control is ignored, but the key is still marked handled below.
                    case Key.Right:
                        {
                            //Ändra flik åt höger
                            var LI = Instance.GetActiveTabCtrl();
                            if (LI != null)
                            {
                                if (LI.Name == "form_tab")
                                {
                                    int FI = LI.SelectedIndex;
                                    int i = LI.Items.Count;
                                    // Wrap-around: with 5 tabs and index 4 selected, the index
                                    // becomes 0; otherwise it moves one step right.
                                    if (FI < i - 1)
                                    {
                                        FI++;
                                    }
                                    else
                                    {
                                        FI = 0;
                                    }
                                    var T = (LI.Items[FI] as TabItem);

                                    // Skippa dolda Tab-items
                                    if (T.Visibility == Visibility.Collapsed)
                                    {
                                        // Keeps stepping right, wrapping at the end, until a tab
                                        // that is not Collapsed is found. Only Collapsed tabs are
                                        // skipped; a Hidden tab can still be chosen.
                                        while (T.Visibility == Visibility.Collapsed)
                                        {
                                            if (FI < i - 1)
                                                FI++;
                                            else
                                                FI = 0;

                                            T = (LI.Items[FI] as TabItem);
                                        }
                                    }

                                    // A form page may hold its own TabControl of sub pages, and
                                    // the number of its selected sub page is passed on to
                                    // ShowForm.
                                    var subTab = T.Content as TabControl;
                                    long subNo = 0L;
                                    if (subTab != null)
                                    {
                                        // The first sub page's Tag is the default and must hold a
                                        // boxed long, or the cast throws. With more than one sub
                                        // page, the selected sub page's Tag replaces it.
                                        subNo = (long)((TabItem)subTab.Items[0]).Tag;
                                        if (subTab.Items.Count > 1)
                                        {
                                            foreach (TabItem subItem in subTab.Items)
                                            {
                                                if (subItem.IsSelected)
                                                {
                                                    subNo = (long)subItem.Tag;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    // The selection is not changed here directly. ShowForm
                                    // receives the worksheet number looked up from the tab's Name,
                                    // the sub page number, zero, and the tab's own Tag, which must
                                    // also be a boxed long.
                                    Instance.ShowForm(CoreInfo.ApplicationInfo.FormInfo.GetWorksheetNo(T.Name), subNo, 0L, (long)T.Tag);
                                }
                            }
                        }
                        e.Handled = true;
                        break;

                    // Mirror of the Right case: it moves one step left and wraps from index 0 to
                    // the last tab, so with 5 tabs index 0 becomes 4. Collapsed tabs are skipped
                    // the same way.
                    case Key.Left:
                        {
                            //Ändra flik åt vänster
                            var LI = Instance.GetActiveTabCtrl();
                            if (LI != null)
                            {
                                if (LI.Name == "form_tab")
                                {
                                    int FI = LI.SelectedIndex;
                                    if (FI > 0)
                                    {
                                        FI--;
                                    }
                                    else
                                    {
                                        FI = LI.Items.Count - 1;
                                    }
                                    var T = (LI.Items[FI] as TabItem);

                                    // Skippa dolda Tab-items
                                    if (T.Visibility == Visibility.Collapsed)
                                    {
                                        while (T.Visibility == Visibility.Collapsed)
                                        {
                                            if (FI > 0)
                                                FI--;
                                            else
                                                FI = LI.Items.Count - 1;

                                            T = (LI.Items[FI] as TabItem);
                                        }
                                    }

                                    var subTab = T.Content as TabControl;
                                    long subNo = 0L;
                                    if (subTab != null)
                                    {
                                        subNo = (long)((TabItem)subTab.Items[0]).Tag;
                                        if (subTab.Items.Count > 1)
                                        {
                                            foreach (TabItem subItem in subTab.Items)
                                            {
                                                if (subItem.IsSelected)
                                                {
                                                    subNo = (long)subItem.Tag;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    Instance.ShowForm(CoreInfo.ApplicationInfo.FormInfo.GetWorksheetNo(T.Name), subNo, 0L, (long)T.Tag);
                                }
                            }
                        }
                        e.Handled = true;
                        break;

                    // Up selects the next higher sub page index inside the current form page,
                    // found through the parent of GetSubTabItem's item. It wraps from the last
                    // index back to 0, and Collapsed sub pages are not skipped in this direction.
                    case Key.Up:
                        {
                            //Ändra sidflik uppåt när man använder som scrollveel
                            TabItem T = Instance.GetSubTabItem();
                            if (T != null)
                            {
                                var LI = T.Parent as TabControl;
                                if (LI != null)
                                {
                                    int FI = LI.SelectedIndex;
                                    int i = LI.Items.Count;
                                    if (FI < i - 1)
                                    {
                                        FI++;
                                    }
                                    else
                                    {
                                        FI = 0;
                                    }
                                    LI.SelectedIndex = FI;
                                    // UpdateLayout forces an immediate layout pass for the new
                                    // selection before the handler returns.
                                    LI.UpdateLayout();
                                }
                            }
                        }
                        e.Handled = true;
                        break;

                    // Down selects the previous sub page index and wraps from 0 to the last, so
                    // with 3 sub pages index 0 becomes 2.
                    case Key.Down:
                        {
                            //Ändra sidfliknedåt när man använder som scrollveel
                            TabItem T = Instance.GetSubTabItem();
                            if (T != null)
                            {
                                var LI = T.Parent as TabControl;
                                if (LI != null)
                                {
                                    int FI = LI.SelectedIndex;
                                    if (FI > 0)
                                    {
                                        FI--;
                                    }
                                    else
                                    {
                                        FI = LI.Items.Count - 1;
                                    }
                                    var ti = (LI.Items[FI] as TabItem);

                                    // Skippa dolda Tab-items
                                    if (ti.Visibility == Visibility.Collapsed)
                                    {
                                        // When the chosen sub page is Collapsed, the selection
                                        // jumps to the last index instead of searching further;
                                        // that last item is not checked itself.
                                        FI = LI.Items.Count - 1;
                                    }
                                    LI.SelectedIndex = FI;
                                    LI.UpdateLayout();
                                }
                            }
                        }
                        e.Handled = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Spara fil
        /// </summary>
        public void Save(object sender, RoutedEventArgs e, bool saveAs)
        {
            // When ShowDeklarationControl(true) returns true and the call came from a UI event (e
            // not null), saving stops here. Calls that pass a null e continue regardless.
            if (ShowDeklarationControl(true) && e != null)
                return;
            // The saving status prompt comes first, before any folder or file name check; whether
            // it shows depends on the registry settings read in ShowStatusDialog.
            ShowStatusDialog(StatusChangeDialog.TypeOfStatus.Spara);
            string saveDirectory = "";
            // For a document that already has a file name, its folder is checked first. If the
            // folder is unreachable, a plain Save stops after the message, while Save As goes on
            // so the user can pick another folder. saveDirectory is also reused by the folder
            // message in the catch block and stays empty for an unnamed document.
            if (FileName != "")
            {
                saveDirectory = Path.GetDirectoryName(FileName);
                if (!pathExists(saveDirectory))
                {
                    QuickMessage.Show(
                        "Lagringen misslyckades. Mappen/enheten " + saveDirectory +
                        " är ej tillgänglig eller full.", "Fel!", QuickMessage.Type.OK,
                        QuickMessage.Image.Error);
                    if (!saveAs)
                    {
                        return;
                    }
                }
            }
            try
            {
                // The dialog branch is taken for an unnamed document or for Save As; the else
                // branch rewrites the existing file in place.
                if (FileName.Length == 0 || saveAs)
                {
                    var saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                    var modifyRegistry = new ModifyRegistry();
                    modifyRegistry.BaseRegistryKey = Registry.CurrentUser;

                    // The dialog's starting folder is the data-folder value under the current
                    // user's registry key. If that folder is missing, the user is told and the
                    // Personal (My Documents) folder is used instead.
                    modifyRegistry.SubKey = @"Software\BL\BL Skatt\BL Skatt besk 2013\mappar\data";
                    String SubKey = modifyRegistry.Read("data");

                    if (!pathExists(SubKey))
                    {
                        QuickMessage.Show(
                            "Lagringen misslyckades. Mappen/enheten " + SubKey +
                            " är ej tillgänglig eller full.", "Fel!", QuickMessage.Type.OK,
                            QuickMessage.Image.Error);
                        SubKey = null;
                    }

                    string mydocPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    saveFileDialog.RestoreDirectory = true;
                    if ((SubKey != null) && (SubKey != "") && (Directory.Exists(SubKey)))
                    {
                        saveFileDialog.InitialDirectory = SubKey;
                    }
                    else
                    {
                        saveFileDialog.InitialDirectory = mydocPath;
                    }
                    saveFileDialog.Filter = @"Deklarationsfiler (*.sk3)|*.sk3|Alla filer (*.*)|*.*";
                    saveFileDialog.DefaultExt = ".sk3";
                    saveFileDialog.FilterIndex = 1;
                    // For a new document, GetFileName builds the suggested name from the naming
                    // type stored in the registry, with invalid filename characters replaced; an
                    // empty result falls back to "Företag". An existing document suggests its
                    // current file name.
                    if (FileName.Length == 0)
                    {
                        modifyRegistry.SubKey = @"Software\BL\BL Skatt\BL Skatt besk 2013\filNamn\filNamnTyp";
                        string fileType = Instance.GetFileName(modifyRegistry.Read("filNamnTyp"), null, null, null, null);
                        if (fileType.Length == 0)
                        {
                            saveFileDialog.FileName = "Företag";
                        }
                        else
                        {
                            fileType = ReplaceInvalidCharsFilename(fileType);
                            saveFileDialog.FileName = fileType;
                        }
                    }
                    else
                    {
                        saveFileDialog.FileName = System.IO.Path.GetFileName(Instance.FileName);
                    }
                    // Everything below runs only when the user confirms the dialog; Cancel leaves
                    // FileName and IsDirty unchanged.
                    if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // Lägg till registreringsinformation för begränsad version, returnerar false om registreringsinformation är fel.
                        if (!TryAddLimitedVersion())
                            return;

                        // A failed TryAddLimitedVersion returns before this point, so that exit
                        // never leaves the loading dialog open. The version string is set on
                        // BasInfo before the save list is built.
                        BasInfo.ProgramVersion = "2013.13.106";

                        // The dialog gets twice (4 + number of tables) elements, so 6 tables give
                        // 20. FileSerializerProgressChanged moves within the upper half, from
                        // element 10 to 20, as serialization reports progress.
                        LoadingDlg.Open((4 + Instance.TableModel.TableList.Count) * 2, false, "Sparar...");

                        ((WinSkattAppData)AppData).ContainsFormForExportSRU = false;
                        // The export flag was just reset. It becomes true as soon as one form
                        // allowed by OkToExportViaSRUELDA has a valid field 950 whose value is 1,
                        // and the scan stops at that first match. The control number is built from
                        // FormNo × 1000, for example 102000 for form 102.
                        if (Instance.FormModel.Formlist.Count > 0)
                        {
                            for (int i = 0; i < Instance.FormModel.Formlist.Count; i++)
                            {
                                var f = (Form)Instance.FormModel.Formlist[i];
                                if (OkToExportViaSRUELDA(f.FormNo))
                                {
                                    if (Instance.AnyForm.GetIsFieldValid(MainForm.MakeControlNo(f.FormNo*1000L, 950), f.MultNo, null))
                                    {
                                        if (Instance.AnyForm.GetField(MainForm.MakeControlNo(f.FormNo * 1000L, 950), f.MultNo, null) == 1)
                                        {
                                            ((WinSkattAppData)AppData).ContainsFormForExportSRU = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        // GetSaveList(true) hands the work to the conversion manager with its
                        // loading-dialog option switched on.
                        SaveList = GetSaveList(true);

                        FileName = saveFileDialog.FileName;
                        // The extension test is case-sensitive, so "Bolag.SK3" becomes
                        // "Bolag.SK3.sk3"; a name with no extension simply gets ".sk3" added.
                        if (!FileName.EndsWith(".sk3")) FileName += ".sk3";
                        FileSerializer.Serialize(FileName, SaveList);

                        // ForceClose follows serialization directly; if Serialize throws, the
                        // catch block closes the dialog instead.
                        LoadingDlg.ForceClose();

                        // Records the saved file in the registry file list, then refreshes the
                        // list through SetFileList.
                        ModifyRegistry modify = new ModifyRegistry();
                        modify.SubKey = @"Software\BL\BL Skatt\BL Skatt besk 2013\filLista";
                        modify.SetFileName(FileName);
                        SetFileList();

                        IsDirty = false;
                        // The title shows only the part after the last backslash, so
                        // "C:\Data\Bolag.sk3" gives "Bolag.sk3". This runs only in the dialog
                        // branch, where the name can change.
                        string[] fileNameSplit = FileName.Split('\\');
                        string fileNameTemp = fileNameSplit[fileNameSplit.Length - 1];
                        UpdateApplicationTitle(fileNameTemp);
                        //Föreskriven/profil test
                        if (Instance.AnyForm.ValidatePersonNumber(Instance.BasInfo.PersonNo))
                        {
                            // Client data is copied to the database only for a valid person number
                            // and only when NotWK is set; SetFTGInfoToDataBase checks the person
                            // number again itself.
                            if (Instance.AppData.NotWK)
                            {
                                SetFTGInfoToDataBase();
                            }
                        }
                    }
                }
                else
                {
                    // Lägg till registreringsinformation för begränsad version, returnerar false om registreringsinformation är fel.
                    if (!TryAddLimitedVersion())
                        return;

                    // Same steps as the dialog branch, but it writes to the current FileName and
                    // leaves the title alone.
                    BasInfo.ProgramVersion = "2013.13.106";

                    LoadingDlg.Open((4 + Instance.TableModel.TableList.Count) * 2, false, "Sparar...");

                    ((WinSkattAppData)AppData).ContainsFormForExportSRU = false;
                    if (Instance.FormModel.Formlist.Count > 0)
                    {
                        for (int i = 0; i < Instance.FormModel.Formlist.Count; i++)
                        {
                            var f = (Form)Instance.FormModel.Formlist[i];
                            if (OkToExportViaSRUELDA(f.FormNo))
                            {
                                if (Instance.AnyForm.GetIsFieldValid(MainForm.MakeControlNo(f.FormNo*1000L, 950), f.MultNo, null))
                                {
                                    if (Instance.AnyForm.GetField(MainForm.MakeControlNo(f.FormNo * 1000L, 950), f.MultNo, null) == 1)
                                    {
                                        ((WinSkattAppData)AppData).ContainsFormForExportSRU = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    SaveList = GetSaveList(true);
                    FileSerializer.Serialize(FileName, SaveList);
                    LoadingDlg.ForceClose();


                    ModifyRegistry modify = new ModifyRegistry();
                    modify.SubKey = @"Software\BL\BL Skatt\BL Skatt besk 2013\filLista";
                    modify.SetFileName(FileName);
                    SetFileList();

                    IsDirty = false;
                    //Föreskriven/profil test
                    if (Instance.AnyForm.ValidatePersonNumber(Instance.BasInfo.PersonNo))
                    {
                        if (Instance.AppData.NotWK)
                        {
                            SetFTGInfoToDataBase();
                        }
                    }
                }
                // When the document is clean at this point and has an .sk3 extension, its entry in
                // the folder's metadata store is refreshed. This happens only when that folder
                // already holds the metadata file named by the reader; a missing metadata file is
                // not created here. The extension comparison is case-sensitive.
                if (IsDirty == false)
                {
                    FileInfo fi = new FileInfo(FileName);
                    if (fi.Extension.ToString() == ".sk3")
                    {
                        deklarationFileMetaDataReader dfr = new deklarationFileMetaDataReader();
                        if (File.Exists(fi.Directory + @"\" + dfr.MetadataFileName()))
                        {
                            CoreSharedResources.FileMetadataStore fms = new CoreSharedResources.FileMetadataStore(
                                fi.Directory.ToString(),
                                ".sk3".Replace(".", ""), dfr, false);
                            fms.AddUpdateFileInfo(dfr.CreateMetadataFromFile(fi.FullName), true);
                        }
                    }
                }
                // e.Handled is set only when the try block completes; programmatic calls pass a
                // null e.
                if (e != null)
                {
                    e.Handled = true;
                }
            }
            catch (Exception exx)
            {
                // Exceptions are sorted by exact runtime type. UnauthorizedAccessException gets
                // the write-permission message. IOException or DirectoryNotFoundException exactly,
                // but not other IOException subtypes, get the folder-unavailable message, as does
                // any type whose full name contains "Ping". Everything else is written to the
                // error log first.
                string exceptionLevelOne = exx.GetType().ToString();
                if (exceptionLevelOne == new UnauthorizedAccessException().GetType().ToString())
                {
                    QuickMessage.Show(
                        "Du saknar antingen skrivrättigheter till din dokumentmapp eller så är den skrivskyddad. Filen kan inte sparas.",
                        "Fel!", QuickMessage.Type.OK,
                        QuickMessage.Image.Error);
                }
                else if (exx.GetType() == typeof (IOException) || exx.GetType() == typeof (DirectoryNotFoundException) || exceptionLevelOne.Contains("Ping"))
                {
                    QuickMessage.Show(
                        "Lagringen misslyckades. Mappen/enheten " + saveDirectory + " är ej tillgänglig eller full.",
                        "Fel!", QuickMessage.Type.OK,
                        QuickMessage.Image.Error);
                }
                else
                {
                    LogException(exx);
                    QuickMessage.Show(
                       "Något gick fel vid sparning av filen, loggfil över felet har skapats. Kontakta programvaruleverantören!", "Fel!", QuickMessage.Type.OK, QuickMessage.Image.Error);
                }
                // The loading dialog is closed after any caught failure, whether or not
                // serialization had started.
                LoadingDlg.ForceClose();
            }

        }

        /// <summary>
        /// Status dialogruta, PersonalComputing
        /// </summary>
        public void ShowStatusDialog(StatusChangeDialog.TypeOfStatus typeOfStatus)
        {
            // Prompt settings are read through GetRegistry, and each prompt is switched on only by
            // the stored value "1".
            var md = GetRegistry();
            var show = false;
            // The first branch covers opening with status "32", and saving with status "32" while
            // IsExit is not set. Each uses its own setting, statusOppna or statusSpara.
            if (((typeOfStatus == StatusChangeDialog.TypeOfStatus.Oppna) && (Instance.AppData.Status == "32")) || ((typeOfStatus == StatusChangeDialog.TypeOfStatus.Spara) && !StatusChangeDialog.IsExit && (Instance.AppData.Status == "32")))
            {
                string propName = "statusOppna";
                if (typeOfStatus == StatusChangeDialog.TypeOfStatus.Spara)
                    propName = "statusSpara";
                if (md.Read(propName) == "1")
                {
                    show = true;
                }
            }
            else if (((typeOfStatus == StatusChangeDialog.TypeOfStatus.Klar) && (Instance.AppData.Status == "0")) || ((typeOfStatus == StatusChangeDialog.TypeOfStatus.Spara) && StatusChangeDialog.IsExit && (Instance.AppData.Status == "32")))
            {
                // Fel om deklarationens status är "ej påbörjad" och man gjorde "spara & klar"
                if (md.Read("statusKlar") == "1")
                {
                    // The second branch covers Klar with status "0", and saving with status "32"
                    // while IsExit is set; both use the single statusKlar setting.
                    show = true;
                }
            }
            // For any other combination of type and status, or when the matching setting is not
            // "1", show stays false and no dialog opens.
            if (show)
            {
                WinSkattDialogs.StatusChangeDialog.Open(typeOfStatus);
            }
            // IsExit is cleared on every call, so a flag set before one save affects only that
            // call.
            WinSkattDialogs.StatusChangeDialog.IsExit = false;
        }

        /// <summary>
        /// Sparar förvalda uppgifter till Clientdatabasen.
        /// </summary>
        public void SetFTGInfoToDataBase()
        {
            // Nothing is written unless the person number validates and a generic connection can
            // be obtained for the configured database type.
            if (Instance.AnyForm.ValidatePersonNumber(Instance.BasInfo.PersonNo))
            {
                if (DataBase.GetGenericConnection(DataBase.GetDataBaseType()) != null)
                {
                    // ClientLockedExternally is reset as soon as a connection exists, even when
                    // the writes below stop early.
                    Instance.ClientLockedExternally = false;

                    // The client's base row must already exist. A null row, or SetBasInfo
                    // returning false, ends the method before any application data is written.
                    DataRow drBasInfo = DataBase.GetBasInfo(Instance.BasInfo.PersonNo);

                    if (drBasInfo != null)
                    {
                        drBasInfo["PersonalNo"] = Instance.BasInfo.PersonNo;
                        drBasInfo["Name"] = Instance.BasInfo.Name;
                        drBasInfo["ExtraText8"] = Instance.BasInfo.COadress; //Careof/Coadress
                        drBasInfo["StreetAddress"] = Instance.BasInfo.StreetAdress;
                        drBasInfo["ZipCode"] = Instance.BasInfo.ZipCode;
                        drBasInfo["City"] = Instance.BasInfo.City;
                        drBasInfo["Country"] = Instance.BasInfo.Country;
                        drBasInfo["TelephoneNo"] = Instance.BasInfo.TelephoneNo;
                        drBasInfo["TelephoneNoArb"] = Instance.BasInfo.TelephoneNoArb;
                        drBasInfo["CustomNo"] = Instance.BasInfo.CustomNo;
                        // Civilstand is written back unchanged. The ExtraText, Comments and
                        // profile columns below are written back through ToString, which turns a
                        // DBNull into an empty string, so empty cells become "" in the row.
                        drBasInfo["Civilstand"] = drBasInfo["Civilstand"]; //Obs! Osynlig för användaren.
                        drBasInfo["Sate"] = Instance.BasInfo.Sate;
                        drBasInfo["ExtraText2"] = Instance.BasInfo.Signatory;
                        // Extra uppgifter till föreskriven/profil
                        drBasInfo["ExtraText1"] = drBasInfo["ExtraText1"].ToString();  //Aktiv/vilande 0/1...
                        drBasInfo["ExtraText6"] = drBasInfo["ExtraText6"].ToString();  //Årsredovisning: Ja/nej
                        drBasInfo["ExtraText7"] = drBasInfo["ExtraText7"].ToString();  // Revisorsyttrande: Ja/nej
                        drBasInfo["ExtraText9"] = drBasInfo["ExtraText9"].ToString();
                        drBasInfo["ExtraText10"] = drBasInfo["ExtraText10"].ToString();
                        drBasInfo["ExtraText11"] = drBasInfo["ExtraText11"].ToString();
                        drBasInfo["ExtraText12"] = drBasInfo["ExtraText12"].ToString();
                        drBasInfo["ExtraText14"] = drBasInfo["ExtraText14"].ToString();
                        drBasInfo["ExtraText15"] = drBasInfo["ExtraText15"].ToString();
                        drBasInfo["Comments"] = drBasInfo["Comments"].ToString(); // Kommentar

                        drBasInfo["beskrivningavverksamhet"] = drBasInfo["beskrivningavverksamhet"].ToString();
                        drBasInfo["branch"] = drBasInfo["branch"].ToString();
                        drBasInfo["speciellalagar"] = drBasInfo["speciellalagar"].ToString();
                        drBasInfo["ovrigviktiginfo"] = drBasInfo["ovrigviktiginfo"].ToString();
                        drBasInfo["foretagetsregdatum"] = drBasInfo["foretagetsregdatum"].ToString();
                        drBasInfo["uppdragsavtalunderskrivet"] = drBasInfo["uppdragsavtalunderskrivet"].ToString();
                        drBasInfo["evreviderat"] = drBasInfo["evreviderat"].ToString();
                        drBasInfo["infoomverksamhetenkommentar"] = drBasInfo["infoomverksamhetenkommentar"].ToString();

                        bool basinfoSet = DataBase.SetBasInfo(drBasInfo);

                        if (!basinfoSet)
                        {
                            return;
                        }
                    }
                    else
                    {
                        return;
                    }

                    // Allmän data
                    DataRow drAppData = DataBase.GetAppData(Instance.BasInfo.PersonNo, "winskatt");
                    // The application row is fetched for this person and the program name
                    // "winskatt", filled from AppData and saved with SetAppData at the end.
                    drAppData["PersonalNo"] = Instance.BasInfo.PersonNo;
                    drAppData["Rakenskapsar"] = Instance.AppData.RakenAr;
                    drAppData["ProgramName"] = "winskatt";
                    drAppData["Handlaggare"] = Instance.AppData.Handlaggare;

                    // Whether the handler row already exists is decided from its first column
                    // before that column is overwritten: a non-empty id means update, an empty one
                    // means add. Telephone and mail are cleared each time, and the row is saved
                    // only when AppData has a non-empty handler id.
                    DataRow drHandlaggare = DataBase.GetHandlaggare(Instance.AppData.Handlaggare);
                    bool hanExist = false;
                    if (drHandlaggare.ItemArray[0].ToString() != "")
                    {
                        hanExist = true;
                    }
                    drHandlaggare[0] = Instance.AppData.Handlaggare; //id
                    drHandlaggare[1] = Instance.AppData.HandlaggareNamn; //Namn
                    drHandlaggare[2] = ""; // Telefon
                    drHandlaggare[3] = ""; // Mail
                    if (drHandlaggare[0].ToString() != "")
                    {
                        DataBase.AddOrUpdateHandlaggare(drHandlaggare, hanExist);
                    }
                    // Save calls this method only when NotWK is true, so a call from Save always
                    // writes "1" here.
                    if (Instance.AppData.NotWK)
                    {
                        drAppData["NoterasIWinKlient"] = "1";
                    }
                    else
                    {
                        drAppData["NoterasIWinKlient"] = "0";
                    }
                    drAppData["FilNamn"] = Instance.FileName;
                    drAppData["MedlemISvenskaKyrkan"] = ((WinSkattAppData)Instance.AppData).MedlemISvenskaKyrkan;
                    drAppData["EgenKommunalSkatt"] = ((WinSkattAppData)Instance.AppData).UseEgenKommunalSkatt;
                    drAppData["LfkKod"] = ((WinSkattAppData)Instance.AppData).LkfKod;
                    drAppData["Forsamling"] = ((WinSkattAppData)Instance.AppData).Forsamling;
                    drAppData["Kommun"] = ((WinSkattAppData)Instance.AppData).Kommun;
                    drAppData["KommunSkatt"] = ((WinSkattAppData)Instance.AppData).KommunSkatt;
                    drAppData["BegravSkatt"] = ((WinSkattAppData)Instance.AppData).BegravningsSkatt;
                    drAppData["ForsamlSkatt"] = ((WinSkattAppData)Instance.AppData).ForsamlingsSkatt;
                    drAppData["Anstand"] = ((WinSkattAppData)Instance.AppData).StatusAnstand;
                    drAppData["AnstandsDatumEnligtPlan"] = ((WinSkattAppData)Instance.AppData).DatumAnstandEnligtPlan;
                    drAppData["AnstandsDatumIndividuellt"] = ((WinSkattAppData)Instance.AppData).DatumAnstandIndividuellt;
                    drAppData["LamnasViaSRU"] = ((WinSkattAppData)Instance.AppData).LamnasViaSRU;
                    drAppData["SRULamnad"] = ((WinSkattAppData)Instance.AppData).SRULamnad;
                    drAppData["Deklarationsombud"] = ((WinSkattAppData)Instance.AppData).Deklarationsombud;
                    drAppData["DatumSRULamnad"] = ((WinSkattAppData)Instance.AppData).DatumSRULamnad;
                    drAppData["Status"] = ((WinSkattAppData)Instance.AppData).Status;
                    drAppData["DatumPaborjad"] = ((WinSkattAppData)Instance.AppData).DatumPoborjad;
                    drAppData["DatumFardig"] = ((WinSkattAppData)Instance.AppData).DatumFardig;
                    drAppData["DatumHosKlient"] = ((WinSkattAppData)Instance.AppData).DatumHosKlient;
                    drAppData["DatumUnderskriven"] = ((WinSkattAppData)Instance.AppData).DatumUnderskriven;
                    drAppData["DatumLamnadTillSKM"] = ((WinSkattAppData)Instance.AppData).DatumTillSKM;
                    // MainForm stores the active form's main form string, and Comments stores the
                    // BasInfo comments after FormatRichTextBoxForKlient has converted them.
                    drAppData["MainForm"] = Instance.ActiveForm.GetMainFormString();
                    drAppData["Comments"] = FormatRichTextBoxForKlient(BasInfo.Comments);

                    DataBase.SetAppData(drAppData);
                }
            }
        }

        /// <summary>
        /// When GetInternBackupPath returns true, the internal backup dialog is built and its
        /// recoverFileName is returned. Otherwise no dialog is created and "" is returned.
        /// </summary>
        public string InternExternBackup()
        {
            // Internkopiering
            bool isIntern;
            bool valtInterKopiering = true;
            if (Instance.GetInternBackupPath())
            {
                isIntern = true;
                WinSkattDialogs.InternExternBackupDlg backDlg = new WinSkattDialogs.InternExternBackupDlg(isIntern,valtInterKopiering);
                // The dialog is shown only if it initialized and was not cancelled while being
                // built; recoverFileName is returned in either case.
                if (backDlg.IsInitialized && !backDlg.Cancel)
                {
                    backDlg.ShowDialog();
                }
                return backDlg.recoverFileName;
            }
            return "";
        }

        /// <summary>
        /// Appends one line to Log.txt in the data folder read from the registry. The writer opens
        /// in append mode, so the file is created on first use and never truncated.
        /// </summary>
        public static void LogText(string text)
        {
            // Bestämma rätt mapp
            ModifyRegistry modifyRegistry = new ModifyRegistry();
            modifyRegistry.BaseRegistryKey = Registry.CurrentUser;

            modifyRegistry.SubKey = @"Software\BL\BL Skatt\BL Skatt besk 2013\mappar\data";
            String SubKey = modifyRegistry.Read("data");

            // Skriva till loggen
            StreamWriter sw = new StreamWriter(SubKey + @"\Log.txt", true);
            sw.WriteLine(text);
            sw.Close();
        }

        /// <summary>
        /// Appends an exception report to ErrorLog.txt in the same data folder. exceptionLevel
        /// counts nesting depth, and the header (blank line, timestamp, program version) is written
        /// only when it is 0 on entry, which is the outermost call.
        /// </summary>
        public static void LogException(Exception e)
        {
            // Bestämma rätt mapp
            ModifyRegistry modifyRegistry = new ModifyRegistry();
            modifyRegistry.BaseRegistryKey = Registry.CurrentUser;

            modifyRegistry.SubKey = @"Software\BL\BL Skatt\BL Skatt besk 2013\mappar\data";
            String SubKey = modifyRegistry.Read("data");

            // Skriva till loggen
            StreamWriter sw = new StreamWriter(SubKey + @"\ErrorLog.txt", true);
            if (exceptionLevel == 0)
            {
                sw.WriteLine("");
                sw.WriteLine(DateTime.Now.ToString());
                sw.WriteLine("Programversion: FenraRex 2013.13.106");
            }
            exceptionLevel++;

            // Each nested level is indented one more tab: level 1 has none and level 2 has one.
            string tabs = new string('\t', exceptionLevel - 1);

            sw.WriteLine(tabs + "*** Exception Level {0} ***************************************", exceptionLevel);
            sw.WriteLine(tabs + "ExceptionType: " + e.GetType().Name.ToString());
            sw.WriteLine(tabs + "HelpLine: " + e.HelpLink);
            sw.WriteLine(tabs + "Message: " + e.Message);
            sw.WriteLine(tabs + "Source: " + e.Source);
            sw.WriteLine(tabs + "StackTrace: " + e.StackTrace);
            sw.WriteLine(tabs + "TargetSite: " + e.TargetSite);
            sw.WriteLine(tabs + "Data:");
            // The entries of the exception's Data dictionary follow, one indented line each.
            foreach (DictionaryEntry de in e.Data)
            {
                sw.WriteLine(tabs + "\t{0} : {1}", de.Key, de.Value);
            }
            // The file is closed before recursing so that the nested call can open it again for
            // appending.
            sw.Close();

            // Logga InnerException (recursivt)
            Exception formerException = e.InnerException;
            // Inner exceptions are logged by recursive calls, each of which handles its own inner
            // chain. In the outermost call (exceptionLevel 1) the loop ends after the first
            // recursive call; in deeper calls it also moves on to the next InnerException.
            while (formerException != null)
            {
                LogException(formerException);
                if (exceptionLevel > 1)
                {
                    formerException = formerException.InnerException;
                }
                else
                {
                    formerException = null;
                }
            }
            // Restores the depth on the way out, so after the outermost call it is back to 0 and
            // the next report starts with a fresh header.
            exceptionLevel--;
        }

        /// <summary>
        /// Maps the serializer's progress fraction onto the loading dialog, but only while the
        /// dialog is open. The type text must contain "Save" or "Load"; any other text is ignored.
        /// </summary>
        public override void FileSerializerProgressChanged(double progress, string type)
        {
            if (LoadingDlg.IsOpen())
            {
                if (type.Contains("Save"))
                {
                    // For saving, the element count starts at 4 + table count and grows by
                    // progress × that same amount, which matches the (4 + tables) × 2 size Save
                    // opens. With 6 tables, progress 0.5 gives 10 + 5 = 15 of 20, and the cast
                    // truncates.
                    int lastElement = 4 + Instance.TableModel.TableList.Count;
                    double toProcess = 4 + Instance.TableModel.TableList.Count;
                    double executed = progress*toProcess;
                    LoadingDlg.SetCurrentElement(lastElement + (int) executed);
                }
                else if (type.Contains("Load"))
                {
                    // For loading, the fraction is scaled to 0–100 and truncated, so 0.375 gives
                    // 37.
                    double toProcess = 100.0;
                    double executed = progress * toProcess;
                    LoadingDlg.SetCurrentElement((int)executed);
                }
            }
        }

        /// <summary>
        /// Returns the registry accessor for the settings subkey under the program's key.
        /// </summary>
        public override ModifyRegistry GetRegistryForSkickaKrashfil()
        {
            return Instance.GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar");
        }

        /// <summary>
        /// Both list methods hand the work to the conversion manager singleton, cast with as to the
        /// WinSkattConversionManager type. showLoadingDialog and openToApplication are passed
        /// through unchanged.
        /// </summary>
        public override System.Collections.Generic.List<Object> GetSaveList(bool showLoadingDialog = false)
        {
            return (WinSkattConversionManager.WinSkattConversionManager.Instance as WinSkattConversionManager.WinSkattConversionManager).GetSaveList(showLoadingDialog);
        }

        public override System.Collections.Generic.List<Object> GetLoadList(System.Collections.Generic.List<Object> values, bool openToApplication = true)
        {
            return (WinSkattConversionManager.WinSkattConversionManager.Instance as WinSkattConversionManager.WinSkattConversionManager).GetLoadList(values, openToApplication);
        }

        /// <summary>
        /// Deletes the temporary file directory and everything in it. Any exception, such as one
        /// for a file still in use, is swallowed, so the method never fails but may leave the
        /// folder behind.
        /// </summary>
        public void DeleteTempFolder()
        {
            try
            {
                string pathTemp = GetTemporaryFileDirectory();
                if (Directory.Exists(pathTemp))
                {
                    Directory.Delete(pathTemp, true);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Builds the full path of a template file under ApplicationPath. Only malltyp "SRU" is
        /// handled; any other value returns ApplicationPath unchanged.
        /// </summary>
        public string GetPathToMall(string malltyp)
        {
            string path = ApplicationPath;
            string type = "";
            if (malltyp == "SRU")
            {
                path += @"\Resources\XML\Konto SRU\";
                // The file name is chosen from the main form number. 102 picks one of two NE files
                // depending on IsForenklatArsbokslut, 135 or 182 picks the INK2 file, 190 or 214
                // the INK3 file, and 140 or 217 the INK4 file. GetMainForm is called again for
                // each test.
                if (Instance.AnyForm.GetMainForm(null) == 102)
                {
                    if (((WinSkattAppData)AppData).IsForenklatArsbokslut)
                    {
                        type = "SRU Förenklad K1 NE.pg1";
                    }
                    else
                    {
                        type = "SRU Enskild firma NE.pg1";
                    }
                    path += type;
                }
                else if (Instance.AnyForm.GetMainForm(null) == 135 || Instance.AnyForm.GetMainForm(null) == 182)
                {
                    type = "SRU Aktiebolag mfl INK2.pg1";
                    path += type;
                }
                else if (Instance.AnyForm.GetMainForm(null) == 190 || Instance.AnyForm.GetMainForm(null) == 214)
                {
                    type = "SRU Stiftelser Ideell förening mfl INK3.pg1";
                    path += type;
                }
                else if (Instance.AnyForm.GetMainForm(null) == 140 || Instance.AnyForm.GetMainForm(null) == 217)
                {
                    type = "SRU Handelsbolag INK4.pg1";
                    path += type;
                }
            }
            // For any other main form number the result is the folder path ending in a backslash,
            // which File.Exists rejects in LoadSruIndelning, so no table is loaded.
            return path;
        }

        /// <summary>
        /// Fills the SruIndelning table from an encrypted XML template; an empty path means the
        /// default template from GetPathToMall. A null or nonexistent path leaves the table and the
        /// recorded template name untouched.
        /// </summary>
        public void LoadSruIndelning(string path)
        {
            if (path == "")
                path = GetPathToMall("SRU");
            if (path != null && System.IO.File.Exists(path))
            {
                SruIndelning = TableModel.GetTable("SruIndelning");
                // Existing rows are cleared first, so a reload replaces the table's contents
                // instead of appending to them.
                SruIndelning.Rows.Clear();
                DataRow row = null;
                int newColumns = 0;

                // The file goes through DecryptFile before parsing. XmlResolver is set to null so
                // the reader resolves no external entities or DTDs.
                System.Xml.XmlTextReader tr = new System.Xml.XmlTextReader(FileUtilities.DecryptFile(path));
                tr.XmlResolver = null;
                System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                xmlDoc.Load(tr);
                tr.Close();
                System.Xml.XmlElement xmlElem = xmlDoc.DocumentElement;
                int i = 1;
                System.Xml.XmlNodeList nl;
                // Counts consecutive ColumnN element names starting at Column1, anywhere in the
                // document. If Column1 to Column3 exist but Column4 does not, newColumns is 3, and
                // any gap stops the count.
                do
                {
                    nl = xmlElem.GetElementsByTagName("Column" + i.ToString());
                    if (nl.Count == 0)
                    {
                        break;
                    }
                    i++;
                    newColumns++;
                } while (nl.Count > 0);
                int CO = SruIndelning.Columns.Count;
                System.Xml.XmlNodeList rn = xmlElem.GetElementsByTagName("Row");
                int RN = rn.Count;
                // p counts the Row elements, while nodePlace is the actual read position. Row
                // elements without children are skipped by advancing nodePlace, so each pass turns
                // the next non-empty Row into one table row.
                int nodePlace = 0;
                int CN = 0;
                int rowNo = 1;
                for (int p = 0; p < RN; p++)
                {
                    System.Xml.XmlNode node = rn.Item(nodePlace);
                    if (node != null)
                    {
                        node.CreateNavigator();
                        System.Xml.XmlNodeList cn = node.ChildNodes;
                        while (true)
                        {
                            node = rn.Item(nodePlace);
                            cn = node.ChildNodes;
                            if (cn.Count > 0)
                            {
                                int CC = cn.Count;
                                row = SruIndelning.NewRow();
                                // Column 0 gets a running row number starting at 1. Each later
                                // cell goes to the column whose index is the child's element name
                                // with its first six characters removed, so "Column2" goes to
                                // column 2. At most newColumns children are read, and no more than
                                // the row's own child count.
                                for (int o = 0; o <= newColumns && o <= cn.Count; o++)
                                {
                                    if (o == 0)
                                    {
                                        row[0] = rowNo.ToString();
                                        continue;
                                    }
                                    CN = Int32.Parse(node.ChildNodes.Item(o - 1).Name.Remove(0, 6));
                                    row[CN] = cn.Item(o - 1).InnerXml.Trim();
                                }
                                SruIndelning.Rows.Add(row);
                                rowNo++;
                                break;
                            }
                            else
                            {
                                nodePlace++;
                            }
                        }
                        nodePlace++;
                    }
                }
                // The filled table is stored back in the table model, and the template's file name
                // without extension is recorded in SruIndelningMall.
                TableModel.SetTable("SruIndelning", SruIndelning);
                ((WinSkattAppData)AppData).SruIndelningMall = System.IO.Path.GetFileNameWithoutExtension(path);
            }
        }

        /// <summary>
        /// Looks up the SRU value in column 2 for an account in the SruIndelning table. It returns
        /// "" when the account is empty, when tableName is anything other than "SruIndelning", or
        /// when no row matches. Rows are scanned in order and the first match wins.
        /// </summary>
        public string GetKontoSru1(string konto, string tableName)
        {
            string sruname = "";
            if (konto == "")
                return sruname;
            switch (tableName)
            {
                case "SruIndelning":
                    DataTable dt = TableModel.GetTable("SruIndelning");
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        DataRow dr = (DataRow)dt.Rows[i];

                        string drkont = dr[1].ToString();
                        // Column 1 holds either a single account or a range written with "-".
                        if (drkont.Contains("-"))
                        {
                            string[] tmpKonto = drkont.Split('-');
                            // Both halves are parsed as integers where possible; text that does
                            // not parse leaves zero. The match itself is decided by AccountTester
                            // using the whole range text.
                            Int32.TryParse(tmpKonto[0], out int fromKontot);
                            Int32.TryParse(tmpKonto[1], out int toKontot);

                            if (AccountTester.IsAccountInAccounts(konto, dr[1].ToString()))
                            {
                                sruname = dr[2].ToString();
                                return sruname;
                            }
                        }
                        else
                        {
                            // A single account needs an exact ordinal string match, so "1930"
                            // matches "1930" but not "01930" or "1930 ".
                            if (drkont == konto.ToString())
                            {
                                sruname = dr[2].ToString();
                                return sruname;
                            }
                        }
                    }
                    break;
            }
            return sruname;
        }

        #endregion
    }
}
