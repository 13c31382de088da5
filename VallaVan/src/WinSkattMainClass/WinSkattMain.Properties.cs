/*
 * Holds part of the main application object. It imports one ForetagFAAB company's data into the
 * K10 form (form 205), checks for declaration-control messages before a save, print or exit, and
 * converts stored ".dek3" files from one registry-configured folder into ".sk3" files in another.
 * It also exposes many properties over backing fields declared elsewhere in the partial class. The
 * import reads two tables from the company's TableModel and asks the user before anything changes.
 * It then saves a few K10 fields, clears form pages for the active form's multNo, writes the saved
 * and imported values, and finally runs the form's preprocessing and control refresh. Instance
 * lazily creates the single WinSkattMain and also stores it as MainCore.Instance. AnyForm lazily
 * creates a worksheet that the import uses to read and write fields by number. Several backing
 * fields are static, so their values are shared across every instance.
 */
namespace WinSkattMainClass
{
    using CommonWinSkattFunctions;
    using CoreCommonTypes;
    using CoreFileSerializer;
    using CoreFormModel;
    using CoreImportExport.SIE;
    using CoreInfo;
    using CoreMain;
    using CoreMainForm;
    using CoreSharedResources;
    using CoreSharedResources.Dialogs;
    using CoreTableModel;
    using CoreUtilities;
    using DocumentSettings;
    using static Forms.P_BILAGEHANTERARE;
    using Microsoft.Win32;
    using SkatteberakningMain;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Windows;
    using System.Windows.Documents;
    using WinSkattDialogs;
    using WinSkattFaab;
    using WinSkattInfo;
    using WinSkatt.Guides.NyFåab;

    public partial class WinSkattMain : MainCore
    {
        /// <summary>
        /// Static, so the flag exposed through ClientLockedExternally is shared by every
        /// WinSkattMain object rather than held per instance.
        /// </summary>
        private static bool clientLockedExternally = false;
        /// <summary>
        /// Backing field for Instance; it stays null until the first read of Instance creates the
        /// object.
        /// </summary>
        private static WinSkattMain instance = null;
        /// <summary>
        /// Static backing field for AnyForm; the getter fills it with a new
        /// WinSkattFormWorksheet(0, 0) on first read.
        /// </summary>
        private static WinSkattFormWorksheet anyForm = null;
        public static int exceptionLevel = 0;
        /// <summary>
        /// Starts as an empty list, so PreviewDlgList is not null until a caller assigns another
        /// value through its setter.
        /// </summary>
        private static List<PreviewDialog> previewDlgList = new List<PreviewDialog>();

        /// <summary>
        /// Static and initialised to an empty string, so FocusField reads "" until something sets
        /// it.
        /// </summary>
        private static string focusField = "";
        private static bool _updateActiveForm = false;

        /// <summary>
        /// Copies one ForetagFAAB's values into the active form's K10 instance. If there is no
        /// active form, or the user answers No to the first question, nothing is changed. Otherwise
        /// the method saves a few existing K10 values, clears four pages, restores the saved
        /// values, writes name and organisation number, and writes year-specific values only when
        /// both year rows exist. It ends by rerunning the form's processing.
        /// </summary>
        public void ImportToK10FromFAAB(ForetagFAAB foretagFAAB)
        {
            // Guard: with no active form, no table is read and no question is asked.
            if (WinSkattMain.Instance.ActiveForm != null)
            {
                // The utdelning table is only searched later, by the year in column 1. The
                // förändring table is scanned right away so that the warning flags are known
                // before any prompt.
                DataTable uTable = foretagFAAB.TableModel.GetTable("FaabUtdelningsBerakning");
                bool hasContributions = false;
                bool hasTransfer = false;
                DataTable sTable = foretagFAAB.TableModel.GetTable("FaabForandring");
                // Column 1 holds the event text and column 2 a date string. The text is
                // lowercased, so "Förs" and "förs" match alike, but the date's first four
                // characters must equal the year literal exactly.
                for (int i = 0; i < sTable.Rows.Count; i++)
                {
                    DataRow row = sTable.Rows[i];
                    string saldo = row[1].ToString().ToLower();
                    string datum = row[2].ToString();

                    // A date string of four or fewer characters skips the row, so a value that
                    // holds only a year never sets either flag.
                    if (datum.Length > 4)
                    {
                        datum = datum.Substring(0, 4);
                        if (saldo == "förs" && datum == "2013")
                        {
                            hasTransfer = true;
                        }
                        else if (saldo == "fondemission" || saldo == "nyemission" ||
                            saldo.Contains("gåva/arv") || saldo == "ovillk.aktieägartillskott")
                        {
                            // Three event names must match exactly, but "gåva/arv" is tested with
                            // Contains, so a longer text that includes it also counts. Each still
                            // needs the year match here.
                            if (datum == "2013")
                            {
                                hasContributions = true;
                            }
                        }
                    }
                }

                // The explicit cast throws InvalidCastException if the active form does not
                // implement FormControlEvent. The multNo selects which K10 instance is read,
                // cleared and written.
                long multNo = ((FormControlEvent)WinSkattMain.Instance.ActiveForm).MultNo;
                // These locals hold values read before the pages are cleared, so they can be
                // written back afterwards.
                String OrgNr = "";
                String corr1 = "";
                String corr2 = "";
                String corr3 = "";
                Double ovrigt = 0.0;
                Boolean bUpdateOrgNr = false;

                // Every later step depends on this answer. On No, the flags computed above are
                // discarded and the form stays untouched.
                QuickMessage.ReturnValue answer = QuickMessage.Show("Vill du skriva över befintliga K10? Annars avbryts importen.", "Import från Fåab", QuickMessage.Type.YesNo, QuickMessage.Image.Question, false, "");
                if (QuickMessage.ReturnValue.Yes == answer)
                {
                    // Organisationsnummer
                    String foretag = foretagFAAB.OrgNr;
                    // The current organisation number is read before clearing. It is written back
                    // at the end unless the user chooses the FAAB value.
                    OrgNr = WinSkattMain.Instance.ActiveForm.GetXField(205000006L, multNo);
                    // Equal values cause no prompt. If the FAAB value is empty, the existing
                    // number is kept with a notice. Otherwise the user decides whether to take the
                    // FAAB value.
                    if (OrgNr != foretag)
                    {
                        if (foretag == "")
                        {
                            QuickMessage.Show("Organisationsnummer saknas i Fåab, organisationsnummer lämnas kvar på K10");
                        }
                        else
                        {
                            answer = QuickMessage.Show("Organisationsnummer skiljer mellan K10 och Fåab? Vill du läsa in organistionsnummer från Fåab?", "Import från Fåab", QuickMessage.Type.YesNo, QuickMessage.Image.Question, false, "");
                            if (QuickMessage.ReturnValue.Yes == answer)
                            {
                                bUpdateOrgNr = true;
                            }
                        }
                    }

                    // If any of the three fields has text, the user may keep them. Only a Yes
                    // copies them into corr1 to corr3; on No they are lost when page 205015 is
                    // cleared.
                    if (WinSkattMain.Instance.ActiveForm.GetXField(205015020L, multNo) != "" ||
                        WinSkattMain.Instance.ActiveForm.GetXField(205015021L, multNo) != "" ||
                        WinSkattMain.Instance.ActiveForm.GetXField(205015022L, multNo) != "")
                    {
                        answer = QuickMessage.Show("Vill du behålla organisationsnumren på sidan 4 då löneuttag gjorts i dotterföretag?", "Import från Fåab", QuickMessage.Type.YesNo, QuickMessage.Image.Question, false, "");
                        if (QuickMessage.ReturnValue.Yes == answer)
                        {
                            corr1 = WinSkattMain.Instance.ActiveForm.GetXField(205015020L, multNo);
                            corr2 = WinSkattMain.Instance.ActiveForm.GetXField(205015021L, multNo);
                            corr3 = WinSkattMain.Instance.ActiveForm.GetXField(205015022L, multNo);
                        }
                    }

                    // A non-empty field triggers a reminder and its numeric value is saved.
                    // Otherwise ovrigt stays 0.0.
                    if (WinSkattMain.Instance.ActiveForm.GetXField(205000090L, multNo) != "")
                    {
                        QuickMessage.Show("Du har angett under Grunddata att det finns utdelning som tjänstebeskattats hos närstående. Kontrollera att beloppet stämmer.");
                        ovrigt = WinSkattMain.Instance.ActiveForm.GetField(205000090L, multNo);
                    }

                    // Read through AnyForm before page 205000 is cleared, then written back right
                    // after that clear, so this value survives the reset.
                    double utdelning = WinSkattMain.Instance.AnyForm.GetField(205000950L, multNo);

                    // Rensa K10 - behåll vissa data.
                    FormModel.GetForm(205L, multNo).GetPage(205000L).ClearFields();

                    // Restored between the first clear and the remaining clears, so it lands on
                    // the already cleared page and is not touched by the later ones.
                    WinSkattMain.Instance.AnyForm.SetField(205000950L, utdelning, multNo);

                    FormModel.GetForm(205L, multNo).GetPage(205005L).ClearFields();
                    FormModel.GetForm(205L, multNo).GetPage(205010L).ClearFields();
                    FormModel.GetForm(205L, multNo).GetPage(205015L).ClearFields();

                    // Written even when nothing was saved, in which case the value stored is 0.0.
                    WinSkattMain.Instance.ActiveForm.SetField(205000090L, ovrigt, multNo);
                    // Restored only when at least one saved text is non-empty, which happens only
                    // if the user chose to keep them above.
                    if (corr1 != "" || corr2 != "" || corr3 != "")
                    {
                        WinSkattMain.Instance.ActiveForm.SetField(205015020L, corr1, multNo);
                        WinSkattMain.Instance.ActiveForm.SetField(205015021L, corr2, multNo);
                        WinSkattMain.Instance.ActiveForm.SetField(205015022L, corr3, multNo);
                    }

                    // Regel "F" ticks 205000920 and 205000007 and unticks 205000008. "H" ticks
                    // 205000920, 205000921 and 205000008 and unticks 205000007. Any other value,
                    // including empty, leaves these boxes as they are.
                    if (foretagFAAB.Regel == "F")
                    {
                        WinSkattMain.Instance.ActiveForm.SetCheckBoxStatus(205000920L, true);
                        WinSkattMain.Instance.ActiveForm.SetCheckBoxStatus(205000007L, true);
                        WinSkattMain.Instance.ActiveForm.SetCheckBoxStatus(205000008L, false);
                    }
                    else if (foretagFAAB.Regel == "H")
                    {
                        WinSkattMain.Instance.ActiveForm.SetCheckBoxStatus(205000920L, true);
                        WinSkattMain.Instance.ActiveForm.SetCheckBoxStatus(205000921L, true);
                        WinSkattMain.Instance.ActiveForm.SetCheckBoxStatus(205000007L, false);
                        WinSkattMain.Instance.ActiveForm.SetCheckBoxStatus(205000008L, true);
                    }

                    // The name is always replaced from the FAAB data. The organisation number is
                    // either the FAAB value or the one read before clearing.
                    WinSkattMain.Instance.ActiveForm.SetField(205000005L, foretagFAAB.Namn, multNo);
                    if (bUpdateOrgNr)
                    {
                        WinSkattMain.Instance.ActiveForm.SetField(205000006L, foretagFAAB.OrgNr, multNo);
                    }
                    else
                    {
                        WinSkattMain.Instance.ActiveForm.SetField(205000006L, OrgNr, multNo);
                    }

                    DataRow row2013 = null;
                    DataRow row2014 = null;
                    bool has2014Row = false;
                    for (int i = 0; i < uTable.Rows.Count; i++)
                    {
                        DataRow row = uTable.Rows[i];
                        int aar = 0;
                        // Only rows whose second column parses as an integer year are considered.
                        // If several rows carry the same year, the last one wins, because each
                        // match overwrites row2013 or row2014.
                        if (row[1] != null && Int32.TryParse(row[1].ToString(), out aar))
                        {
                            if (aar == 2013)
                            {
                                row2013 = row;
                            }

                            if (aar == 2014)
                            {
                                row2014 = row;
                                has2014Row = true;
                            }
                        }
                    }

                    // The year-specific fields are filled only when both a 2014 row and a 2013 row
                    // exist. Without them, K10 keeps only the name, organisation number and the
                    // preserved fields.
                    if (has2014Row && row2013 != null)
                    {
                        // Values are taken by column index from the two year rows. Column 15 of
                        // the earlier row goes to both 205000907 and 205000010, and column 15 of
                        // the later row goes to 205000905.
                        WinSkattMain.Instance.ActiveForm.SetCheckBoxStatus(205000917L, true);
                        WinSkattMain.Instance.ActiveForm.SetCheckBoxStatus(205005918L, true);
                        // row2013 and row2014 are both non-null here, as the condition above requires.
                        WinSkattMain.Instance.ActiveForm.SetField(205000907L, row2013[15], multNo);

                        WinSkattMain.Instance.ActiveForm.SetField(205000905L, row2014[15], multNo);
                        WinSkattMain.Instance.ActiveForm.SetField(205000010L, row2013[15], multNo);
                        WinSkattMain.Instance.ActiveForm.SetField(205000011L, row2013[16], multNo);
                        WinSkattMain.Instance.ActiveForm.SetField(205000306L, row2013[3], multNo);
                        WinSkattMain.Instance.ActiveForm.SetField(205000015L, row2013[2], multNo);
                        WinSkattMain.Instance.ActiveForm.SetField(205000020L, row2013[8], multNo);

                        // The field is copied only when its text is neither empty nor "0". Reads
                        // use foretagFAAB.MultNo while writes use the active form's multNo, so
                        // source and target instances can differ.
                        if (WinSkattMain.Instance.AnyForm.GetXField(774095152L, foretagFAAB.MultNo) != "" && WinSkattMain.Instance.AnyForm.GetXField(774095152L, foretagFAAB.MultNo) != "0")
                            WinSkattMain.Instance.ActiveForm.SetField(205015002L, WinSkattMain.Instance.AnyForm.GetXField(774095152L, foretagFAAB.MultNo), multNo);

                        WinSkattMain.Instance.ActiveForm.SetField(205015010L, WinSkattMain.Instance.AnyForm.GetField(774095039L, foretagFAAB.MultNo), multNo);
                        WinSkattMain.Instance.ActiveForm.SetField(205015011L, WinSkattMain.Instance.AnyForm.GetField(774095050L, foretagFAAB.MultNo), multNo);
                        // The difference of two AnyForm fields is passed through CTMath.PosValue,
                        // and that result is what gets stored.
                        WinSkattMain.Instance.ActiveForm.SetField(205015120L, CTMath.PosValue((WinSkattMain.Instance.AnyForm.GetField(774095052L, foretagFAAB.MultNo) - WinSkattMain.Instance.AnyForm.GetField(774095002L, foretagFAAB.MultNo))), multNo);

                        // These lines copy numeric fields one to one from the FAAB instance to
                        // K10.
                        WinSkattMain.Instance.ActiveForm.SetField(205015124L, WinSkattMain.Instance.AnyForm.GetField(774095011L, foretagFAAB.MultNo), multNo);
                        WinSkattMain.Instance.ActiveForm.SetField(205015141L, WinSkattMain.Instance.AnyForm.GetField(774095015L, foretagFAAB.MultNo), multNo);
                        WinSkattMain.Instance.ActiveForm.SetField(205015142L, WinSkattMain.Instance.AnyForm.GetField(774095016L, foretagFAAB.MultNo), multNo);
                        WinSkattMain.Instance.ActiveForm.SetField(205015150L, WinSkattMain.Instance.AnyForm.GetField(774095131L, foretagFAAB.MultNo), multNo);
                        WinSkattMain.Instance.ActiveForm.SetField(205015151L, WinSkattMain.Instance.AnyForm.GetField(774095132L, foretagFAAB.MultNo), multNo);
                        WinSkattMain.Instance.ActiveForm.SetField(205015157L, WinSkattMain.Instance.AnyForm.GetField(774095136L, foretagFAAB.MultNo), multNo);
                        WinSkattMain.Instance.ActiveForm.SetField(205015158L, WinSkattMain.Instance.AnyForm.GetField(774095137L, foretagFAAB.MultNo), multNo);


                        // hasTransfer is reported only inside this block. Without both year rows,
                        // no transfer message appears even when a matching event was found.
                        if (hasTransfer)
                        {
                            QuickMessage.Show("Kapitalvinstberäkningen på sidan 3 måste fyllas i manuellt.");
                        }
                    }

                    // Unlike the transfer message, this one depends only on the event scan, not on
                    // the year rows being present.
                    if (hasContributions)
                    {
                        QuickMessage.Show("Du har i Fåab använt dig av någon av händelserna för fondemission,\nnyemission, gåva/arv, ovillk.aktieägartillskott. Importen har ännu inte anpassats för dessa händelser.\nVar vänlig kontrollera dina värden på blankett K10 och under knappen\nGrunddata ovanför blanketten.");
                    }
                    // Called after every field is written, so these steps work on the imported
                    // values. UpdateCtrls comes last and refreshes the controls.
                    WinSkattMain.Instance.ActiveForm.GrunddataK10();
                    ((FormControlEvent)WinSkattMain.Instance.ActiveForm).PreProcessForm();
                    WinSkattMain.Instance.ActiveForm.UpdateCtrls();
                }
            }
        }

        public void ShowLicense(object sender, RoutedEventArgs e)
        {
            
        }

        /// <summary>
        /// Returns true only when the user agreed and form 1 was shown. It returns false when there
        /// is no active form, when form 1 is already active, when no enabled message exists, or
        /// when the user declines. The caller cannot tell these false cases apart.
        /// </summary>
        public bool ShowDeklarationControl(bool isSaving, bool isPrint = false, bool isExit = false)
        {
            if (ActiveForm != null && ActiveForm.FormNo != 1L)
            {
               
                ModifyRegistry registry = GetRegistry();
                // Only the exact string "1" turns a category on; a missing or different registry
                // value counts as off.
                bool showErrors = registry.Read("cbshowerrors") == "1";
                bool showWarnings = registry.Read("cbshowwarnings") == "1";
                bool showTips = registry.Read("cbshowtips") == "1";
                bool bMessages = false;

                List<WinSkattWarningManager.WinSkattWarningManager.FormMessage> messageList = new List<WinSkattWarningManager.WinSkattWarningManager.FormMessage>();

                // The message list comes from the WinSkattWarningManager singleton, so it reflects
                // that manager's current state.
                messageList = WinSkattWarningManager.WinSkattWarningManager.Instance.GetFormMessageList;

                // && binds tighter than ||, so each operation is paired with its own registry
                // flag. For example, isSaving with "cbcontrolbeforesaveing" = "1" passes even when
                // the print and exit flags are off.
                if (isSaving && registry.Read("cbcontrolbeforesaveing") == "1" ||
                    isPrint && registry.Read("cbcontrolbeforeprint") == "1" ||
                    isExit && registry.Read("cbcontrolbeforeexit") == "1" )
                {
                    // The loop stops at the first message whose type is exactly "Fel", "Tips" or
                    // "Varning" and whose category is enabled. Other type strings are ignored.
                    for (int i = 0; i < messageList.Count; i++)
                    {
                        if (messageList[i].type == "Fel" && showErrors != false ||
                            messageList[i].type == "Tips" && showTips != false ||
                            messageList[i].type == "Varning" && showWarnings != false)
                        {
                            bMessages = true;
                        }

                        if (bMessages)
                        {
                            break;
                        }
                    }
                }
                if (bMessages)
                {
                    QuickMessage.ReturnValue answer = QuickMessage.Show("Det finns anmärkningar i Deklarationskontrollen, vill du se dem nu?", "", QuickMessage.Type.YesNo, QuickMessage.Image.Question, false, "");
                    if (QuickMessage.ReturnValue.Yes == answer)
                    {
                        // Opens form 1 with instance 1, and the method returns true right after.
                        ShowForm(1L, 1L);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Converts each ".dek3" file in the source folder into a ".sk3" file in the target folder;
        /// both folders are read from the registry. Returns false at once if either path is empty,
        /// null or does not exist. Otherwise it returns true if at least one file was written.
        /// </summary>
        public bool ConvertAll()
        {
            bool BConvertAll = false;
            ModifyRegistry mr = new ModifyRegistry();
            mr.BaseRegistryKey = Registry.CurrentUser;
            mr.SubKey = "Software\\BL\\BL Skatt\\BL Skatt tax 2013\\mappar\\data";
            // The same ModifyRegistry object is reused for several reads by changing SubKey before
            // each one.
            String tax_path = Convert.ToString(mr.Read("data"));

            if (tax_path == "" || tax_path == null || !System.IO.Directory.Exists(tax_path))
            {
                return false;
            }
            
            mr.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\mappar\\data";
            String besk_path = Convert.ToString(mr.Read("data"));

            if (besk_path == "" || besk_path == null ||!System.IO.Directory.Exists(besk_path))
            {
                return false;
            }

            FileMetadataStore fileMD = null;

            ModifyRegistry rm = MainCore.Instance.GetRegistry("Software\\BL\\BL Skatt\\BL Skatt besk 2013\\installningar");
            // Only "1" enables the metadata index. In that case file details come from
            // FileMetadataStore instead of deserializing each file. The extension is passed
            // without its dot, because ".dek3".Replace(".", "") gives "dek3".
            Boolean fileIndexer = rm.Read("usemetadatafile") == "1";
            deklarationFileMetaDataReader deklarationReader;
            if (fileIndexer)
            {
                deklarationReader = new deklarationFileMetaDataReader();
                fileMD = new FileMetadataStore(tax_path, ".dek3".Replace(".", ""), deklarationReader, false);
            }
            DirectoryInfo dir = new DirectoryInfo(tax_path);
            // GetFiles lists every file, not only ".dek3" ones, so the progress maximum counts all
            // files in the folder.
            FileInfo[] filer = dir.GetFiles();

            List<Object> objectList = null;
            mr.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\filNamn\\filNamnTyp";
            String filnamntyp = mr.Read("filNamnTyp");
            LoadingDlg.Open(filer.Length, false, "Konverterar filer. Var god vänta.");
            int nr = 0;
            foreach (FileInfo fileInfo in filer)
            {
                // The full path is built with a backslash separator from the file's directory and
                // name.
                string filePath = fileInfo.DirectoryName + "\\" + fileInfo.Name;
                nr++;
                if (fileInfo.Name.EndsWith(".dek3"))
                {
                    List<Object> fileInfoDek = new List<Object>();

                    String dek_Pnr = "";
                    String dek_Namn = "";
                    String dek_CustomNo = "";

                    if (fileIndexer)
                    {
                        // Entries 1, 2 and 3 of the metadata list are taken as person number, name
                        // and customer number. The cast throws if GetFileInfo returns another
                        // type.
                        fileInfoDek = ((WinSkattMain.deklarationFileMetadata)fileMD.GetFileInfo(filePath, true)).GetInfo();

                        dek_Pnr = fileInfoDek[1].ToString();
                        dek_Namn = fileInfoDek[2].ToString();
                        dek_CustomNo = fileInfoDek[3].ToString();
                    }
                    else
                    {
                        // Without the index, the whole file is deserialized, and the three values
                        // are looked up by name in its first object.
                        objectList = FileSerializer.Deserialize(filePath, false, true);

                        fileInfoDek = objectList[0] as List<Object>;
                        dek_Pnr = BasInfo.GetValueByName("_personNo", fileInfoDek);
                        dek_Namn = BasInfo.GetValueByName("_name", fileInfoDek);
                        dek_CustomNo = BasInfo.GetValueByName("_customNo", fileInfoDek);
                    }

                    // The target name comes from the registry name pattern, after
                    // ReplaceInvalidCharsFilename, together with customer number, name and person
                    // number.
                    var myNewFileName = GetFileName(ReplaceInvalidCharsFilename(filnamntyp), dek_CustomNo, dek_Namn, dek_Pnr);


                    // An existing target is left alone. Rerunning the conversion therefore skips
                    // files already converted, and those skips do not make the method return true.
                    if (File.Exists(besk_path + "\\" + myNewFileName + ".sk3"))
                    {
                        continue;
                    }

                    // Fresh objects are made for every file, so no data carries over from one
                    // conversion to the next.
                    BasInfo basInfo = new BasInfo();
                    FormModel formModel = new FormModel();
                    WinSkattAppData appData = new WinSkattAppData();
                    DocumentSettings.WinSkattDocSettings docSettings = new WinSkattDocSettings();
                    TableModel tableModel = new TableModel();
                    List<ForetagFAAB> foretagListFAAB = new List<ForetagFAAB>();
                    List<DeklarationObjects> _bilageHListe = new List<DeklarationObjects>();

                    // A load that returns false, or any exception while loading, skips the file
                    // silently and moves on.
                    try
                    {
                        if (Instance.GetObjectsFromFile(filePath, ref basInfo, ref formModel, ref appData,
                            ref docSettings, ref tableModel, ref foretagListFAAB, ref _bilageHListe, true) == false)
                        {
                            continue;
                        }
                    }
                    catch (Exception)
                    {
                        continue;
                    }

                    // The loaded objects are post-processed before they are written to the target
                    // file.
                    RecreateFilePostProcessing(true, basInfo, appData, tableModel, formModel);

                    WinSkattMain.Instance.SaveObjectsToFile(besk_path + "\\" + myNewFileName + ".sk3", basInfo, formModel, appData, docSettings, tableModel, foretagListFAAB, _bilageHListe);

                    // When the index is in use, a store for the target folder is opened and the
                    // new file's metadata is added or updated there.
                    if (fileIndexer)
                    {
                        FileInfo saveFileInfo = new FileInfo(besk_path + "\\" + myNewFileName + ".sk3");
                        deklarationFileMetaDataReader deklarationReader2 = new deklarationFileMetaDataReader();

                        FileMetadataStore fileMD2;
                        fileMD2 = new FileMetadataStore(besk_path, ".sk3".Replace(".", ""), deklarationReader2, true);

                        fileMD2.AddUpdateFileInfo(deklarationReader2.CreateMetadataFromFile(saveFileInfo.FullName), true);
                    }

                    // Set only after a successful save. The progress text shows the name of the
                    // last converted file.
                    BConvertAll = true;
                    LoadingDlg.SetText(fileInfo.Name);
                    
                }
                // Files skipped by continue never reach this update, but nr was already
                // incremented. The next update therefore jumps to the right position.
                if (LoadingDlg.IsOpen())
                {
                    LoadingDlg.SetCurrentElement(nr);
                }
            }
            LoadingDlg.ForceClose();

            return BConvertAll;
        }

#region Regionprop
        /// <summary>
        /// Created on first access and also assigned to MainCore.Instance, so base-class code and
        /// this class refer to the same object.
        /// </summary>
        public static WinSkattMain Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new WinSkattMain();
                    MainCore.Instance = instance;
                }
                return instance;
            }
        }

        /// <summary>
        /// Lazily creates a WinSkattFormWorksheet(0, 0). Setting this to null makes the next read
        /// create a new one.
        /// </summary>
        public WinSkattFormWorksheet AnyForm
        {
            get
            {
                if (anyForm == null)
                    anyForm = new WinSkattFormWorksheet(0, 0);
                return anyForm;
            }
            set
            {
                anyForm = value;
            }
        }
        /// <summary>
        /// May be null. ImportToK10FromFAAB and ShowDeklarationControl both check for that before
        /// using it.
        /// </summary>
        public WinSkattForm ActiveForm
        {
            get
            {
                return activeForm;
            }
            set
            {
                this.activeForm = value;
            }
        }
        public WinSkattForm ActiveFormDialog
        {
            get
            {
                return activeFormDialog;
            }
            set
            {
                this.activeFormDialog = value;
            }
        }

        public List<Object> SaveList
        {
            get
            {
                return saveList;
            }
            set
            {
                saveList = value;
            }
        }

        /// <summary>
        /// The new keyword hides the base property but only forwards to it, so reads through either
        /// type reach the same table model.
        /// </summary>
        public new TableModel TableModel
        {
            get
            {
                return base.TableModel;
            }
            set
            {
                base.TableModel = value;
            }
        }

        /// <summary>
        /// Forwards to the static MainCore.IsDirty, so the dirty flag is shared rather than kept
        /// per instance.
        /// </summary>
        public new Boolean IsDirty
        {
            get
            {
                return MainCore.IsDirty;
            }
            set
            {
                MainCore.IsDirty = value;
            }
        }

        public Boolean DifferenceBasuppgifter
        {
            get
            {
                return differenceBasuppgifter;
            }
            set
            {
                differenceBasuppgifter = value;
            }
        }

        /// <summary>
        /// Read-only and static; this file never assigns sieImport.
        /// </summary>
        public static SieKontoImport SieImport
        {
            get { return sieImport; }
        }

        public DataTable SruIndelning
        {
            get { return _sruIndelning; }
            set { _sruIndelning = value; }
        }

        public DataTable SruKontroll
        {
            get { return _sruKontroll; }
            set { _sruKontroll = value; }
        }

        public DataTable Vardepapper
        {
            get { return _vardepapper; }
            set { _vardepapper = value; }
        }


        public DataTable Transaktioner
        {
            get { return _transaktioner; }
            set { _transaktioner = value; }
        }

        public DataTable TransaktionerHistorik
        {
            get { return _transaktionerHistorik; }
            set { _transaktionerHistorik = value; }
        }

        public DataTable Depa
        {
            get { return _depa; }
            set { _depa = value; }
        }

        /// <summary>
        /// Variabel är satt om ett förhandsgranskningsfönster är öppet, innebär bl.a. att Actipro inte kan ändra storlek på och ikonifiera rapporterna.
        /// </summary>
        public Boolean PreviewDLGisOpen
        {
            get
            {
                return previewDLGisOpen;
            }
            set
            {
                previewDLGisOpen = value;
            }
        }

        public Boolean AutoBackupEnabled
        {
            get
            {
                return autoBackupEnabled;
            }
            set
            {
                autoBackupEnabled = value;
            }
        }

        /// <summary>
        /// Wraps the static previewDlgList, so every instance sees and replaces the same list.
        /// </summary>
        public List<PreviewDialog> PreviewDlgList
        {
            get { return previewDlgList; }
            set { previewDlgList = value; }
        }
        #endregion

        public MainCore.WorksheetAppearanceEnum SavedWorksheetAppearance
        {
            get { return savedWorksheetAppearance; }
            set { savedWorksheetAppearance = value; }
        }

        public int RenderingTier
        {
            get { return renderingTier; }
            set { renderingTier = value; }
        }

        /// <summary>
        /// Wraps a static field, so setting it on one instance changes it for all.
        /// </summary>
        public Boolean ClientLockedExternally
        {
            get { return clientLockedExternally; }
            set { clientLockedExternally = value; }
        }

        public List<ForetagFAAB> ForetagListFAAB
        {
            get { return foretagListFAAB; }
            set { foretagListFAAB = value; }
        }

        public ForetagFAAB ActiveForetagFAAB
        {
            get { return activeForetagFAAB; }
            set { activeForetagFAAB = value; }
        }

        public GuideNyFåab GuideFaab
        {
            get
            {
                return _wgFaab;
            }
            set
            {
                _wgFaab = value;
            }
        }


        /// <summary>
        /// Backed by the static focusField, which starts as an empty string.
        /// </summary>
        public string FocusField
        {
            get { return focusField; }
            set { focusField = value; }
        }

        /// <summary>
        /// Backed by the static _updateActiveForm, which starts as false.
        /// </summary>
        public Boolean UpdateActiveForm
        {
            get { return _updateActiveForm; }
            set { _updateActiveForm = value; }
        }

        public K4_DLG ActiveK4Dialog
        {
            get { return _activeK4Dialog; }
            set { _activeK4Dialog = value; }
        }

        public bool IsK4DialogOpen
        {
            get { return isK4DialogOpen; }
            set { isK4DialogOpen = value; }
        }

        public bool ShowDeleteWarningK4
        {
            get { return showDeleteWarningK4; }
            set { showDeleteWarningK4 = value; }
        }

        /// <summary>
        /// Wraps IsSkatteberakningDialogOpen directly, so both names read and write the same state.
        /// </summary>
        public bool SkatteberakningDialogOpen
        {
            get { return IsSkatteberakningDialogOpen; }
            set { IsSkatteberakningDialogOpen = value; }
        }

        public Skatteberakning SkatteBerakning
        {
            get { return _skatteBerakning; }
            set { _skatteBerakning = value; }
        }

        public List<string> ListBilagorInMenues
        {
            get { return _listBilagorInMenues; }
            set { _listBilagorInMenues = value; }
        }

        public string Period
        {
            get { return _period; }
            set { _period = value; }
        }

        /// <summary>
        /// These auto-properties stay null until something assigns a list.
        /// </summary>
        public ArrayList _arrayAvskrivningsbilagor { get; set; }
        public ArrayList _arrayAvskrivningsbilagor1 { get; set; }
        public ArrayList _arrayBerakningsbilagor { get; set; }
        public ArrayList _arrayBerakningsbilagor1 { get; set; }
        public ArrayList _arrayBerakningsbilagor2 { get; set; }
        public ArrayList _arrayBerakningsbilagor3 { get; set; }
        public ArrayList _arrayBerakningsbilagor4 { get; set; }
        public ArrayList _arrayBerakningsbilagor5 { get; set; }
        public ArrayList _arrayBerakningsbilagor6 { get; set; }
        public ArrayList _arrayBerakningsbilagor7 { get; set; }
        public ArrayList _arrayBerakningsbilagor8 { get; set; }
        public ArrayList _arrayBerakningsbilagor9 { get; set; }
        public ArrayList _arrayForberedandeDeklaration { get; set; }
        public ArrayList _arrayForberedandeDeklaration1 { get; set; }
        public ArrayList _arrayHuvudblanketter { get; set; }
        public ArrayList _arrayHuvudblanketter1 { get; set; }
        public ArrayList _arrayHuvudblanketter2 { get; set; }
        public ArrayList _arrayHuvudblanketter3 { get; set; }
        public ArrayList _arrayHuvudblanketter4 { get; set; }
        public ArrayList _arrayKapital { get; set; }
        public ArrayList _arrayKapital1 { get; set; }
        public ArrayList _arrayKapital2 { get; set; }
        public ArrayList _arrayKapital3 { get; set; }
        public ArrayList _arrayKapital4 { get; set; }
        public ArrayList _arrayKapital5 { get; set; }
        public ArrayList _arrayKapital6 { get; set; }
        public ArrayList _arrayKapital7 { get; set; }
        public ArrayList _arrayNaringsverksamhet { get; set; }
        public ArrayList _arrayNaringsverksamhet1 { get; set; }
        public ArrayList _arrayNaringsverksamhet2 { get; set; }
        public ArrayList _arrayNaringsverksamhet3 { get; set; }
        public ArrayList _arrayNaringsverksamhet4 { get; set; }
        public ArrayList _arrayNaringsverksamhet5 { get; set; }
        public ArrayList _arrayNaringsverksamhet6 { get; set; }
        public ArrayList _arrayTjanst { get; set; }
        public ArrayList _arrayTjanst1 { get; set; }
        public ArrayList _arrayOvriga { get; set; }
        public ArrayList _arrayOvriga1 { get; set; }
        public ArrayList _arrayOvriga2 { get; set; }
        public ArrayList _arrayOvriga3 { get; set; }
        public ArrayList _arrayOvriga4 { get; set; }
        public ArrayList _arrayOvriga5 { get; set; }
        public ArrayList _arrayOvriga6 { get; set; }
        public ArrayList _arrayOvriga7 { get; set; }
        public ArrayList _arrayPreliminar { get; set; }
        public ArrayList _arrayPreliminar1 { get; set; }
        public ArrayList _arrayPreliminar2 { get; set; }
        public ArrayList _arrayPreliminar3 { get; set; }
        public ArrayList _arrayPreliminar4 { get; set; }
        public ArrayList _arrayFaabSimulering { get; set; }
        public ArrayList _arrayFaabSimulering1 { get; set; }
        public ArrayList _faultyAccountSize { get; set; }
        public string _faultyAccountSizeString { get; set; }
        public ArrayList _checkSRU { get; set; }
        public ArrayList _checkSIE { get; set; }
        public ArrayList _checkFAAB { get; set; }

        /// <summary>
        /// The license properties store whatever they are given; this file does no range or
        /// consistency checks.
        /// </summary>
        public int LicenseUID
        {
            get { return licenseUID; }
            set { licenseUID = value; }
        }

        public int LicenseLimit
        {
            get { return licenseLimit; }
            set { licenseLimit = value; }
        }

        public bool LicenseFaab
        {
            get { return licenseFaab; }
            set { licenseFaab = value; }
        }

        public bool LicenseVardepapper
        {
            get { return licenseVardepapper; }
            set { licenseVardepapper = value; }
        }

        public bool LicenseDemo
        {
            get { return licenseDemo; }
            set { licenseDemo = value; }
        }

        public int LicenseDemoDagar
        {
            get { return licenseDemoDagar; }
            set { licenseDemoDagar = value; }
        }

        public int LicenseGTD
        {
            get { return licenseGTD; }
            set { licenseGTD = value; }
        }

        public int LicenseUsers
        {
            get { return licenseUsers; }
            set { licenseUsers = value; }
        }

        public partial class CPrintSettingsManager
        {
            #region GetRegistry
            /// <summary>
            /// Returns a new ModifyRegistry on each call, set to HKEY_CURRENT_USER and a fixed
            /// settings subkey. Callers share no registry object.
            /// </summary>
            public static ModifyRegistry GetRegistry()
            {
                return new ModifyRegistry()
                {
                    BaseRegistryKey = Registry.CurrentUser,
                    SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\installningar",
                };
            }
            #endregion

            /// <summary>
            /// For a full print, minor variables are applied first and then margins. A simplified
            /// print gets only the margins. Callers must use the returned document, because each
            /// step may return a different instance.
            /// </summary>
            public static FixedDocument ApplySettings(FixedDocument fixedDocument, string type, bool forenkladUtskrift = false)
            {
                if (forenkladUtskrift == false)
                {
                    fixedDocument = ApplySettings_MinorVariables(fixedDocument, type);
                }

                fixedDocument = ApplySettings_Margins(fixedDocument, type);
                
                return fixedDocument;
            }
        }
    }
}
