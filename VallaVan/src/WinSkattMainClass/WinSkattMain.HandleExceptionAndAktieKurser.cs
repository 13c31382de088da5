/*
 * Gathers application-level helpers of the main tax program class: building file-name descriptions
 * from the loaded person, setting tab and worksheet backgrounds, recording popup-menu setups on
 * the active form, and checking identity and organisation numbers. Its largest path handles an
 * unhandled UI exception: it closes open dialogs, may zip and upload an error report, offers a
 * restart with or without the latest internal backup, and then ends the process. A second path
 * downloads two stock-market snapshot files into a temporary folder, joins their rows by
 * instrument identity, copies prices into the "Vardepapper" table and removes the files again.
 * Most members read or write the shared Instance, BasInfo, AppData, FormModel and TableModel
 * state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using ActiproSoftware.Windows.Controls.Ribbon;
using ActiproSoftware.Windows.Controls.Ribbon.Themes;
using CommonWinSkattFunctions;
using CoreBotManager;
using CoreDataBase;
using CoreFileSerializer;
using CoreFormModel;
using CoreInfo;
using CoreMain;
using CoreSharedConstants;
using CoreSharedResources;
using CoreSharedResources.Dialogs;
using CoreTableModel;
using CoreUtilities;
using FTPLib;
using WinSkatt;
using WinSkattDialogs;
using WinSkattInfo;

namespace WinSkattMainClass
{
    public partial class WinSkattMain : MainCore
    {
        /// <summary>
        /// Builds a name fragment from the customer number, name and personal number, taking each
        /// from BasInfo when its argument is null and from the argument otherwise. Each non-empty
        /// part gets a leading space, and fileType picks the combination. Example with personal
        /// number "12345678-9012": the digits are "123456789012", so type "0" gives "12345678",
        /// type "1" gives "123456789012", and type "2" gives the fixed year followed by "
        /// 123456789012", because the leading space survives the dash removal. Unknown types return
        /// "".
        /// </summary>
        public override string GetFileName(string fileType, string aCustomNo = null, string aName = null, string aPersonNo = null, string aRakenAr = null)
        {
            var custNo = "";
            var name = "";
            var description = "";
            var personNo = "";
            var concatNo = "";

            if (aCustomNo == null)
            {
                if (BasInfo.CustomNo.Length != 0)
                    custNo = " " + BasInfo.CustomNo;
                else
                {
                    // Type "3" returns custNo directly, so an empty customer number becomes the
                    // placeholder word "Kundnummer" instead of blank.
                    if (fileType != "3")
                    {
                        if (BasInfo.Name.Length == 0 && BasInfo.PersonNo.Length == 0)
                            custNo = "";
                        else
                            custNo = " ";
                    }
                    else
                        custNo = "Kundnummer";
                }
            }
            else
            {
                if (aCustomNo.Length != 0)
                    custNo = " " + aCustomNo;
                else
                {
                    if (fileType != "3")
                    {
                        // Both the name and the personal number must be given and empty for custNo
                        // to be empty; if either is null, a single space is used.
                        if (aName != null && aName.Length == 0 && aPersonNo != null && aPersonNo.Length == 0)
                            custNo = "";
                        else
                            custNo = " ";
                    }
                    else
                        custNo = "Kundnummer";
                }
            }

            if (aName == null)
            {
                if (BasInfo.Name.Length != 0)
                    name = " " + BasInfo.Name;
            }
            else
            {
                if (aName.Length != 0)
                    name = " " + aName;
            }

            if (aPersonNo == null)
            {
                if (BasInfo.PersonNo.Length != 0)
                {
                    personNo = BasInfo.PersonNo.Replace("-", "");
                    // Keeps at most the first 8 digits: a 12-digit number is cut to 8, while a
                    // 6-digit one is kept whole.
                    if (personNo.Length > 7)
                        concatNo = personNo.Substring(0, 8);
                    else
                        concatNo = personNo;
                    // From here personNo holds the original text with dashes and a leading space;
                    // only concatNo holds the stripped digits.
                    personNo = " " + BasInfo.PersonNo;
                }
            }
            else
            {
                if (aPersonNo.Length != 0)
                {
                    personNo = aPersonNo.Replace("-", "");
                    if (personNo.Length > 7)
                        concatNo = personNo.Substring(0, 8);
                    else
                        concatNo = personNo;
                    personNo = " " + aPersonNo;
                }
            }

            switch (fileType)
            {
                case "0":
                    description = concatNo;
                    break;
                case "1":
                    description = personNo.Trim().Replace("-", "");
                    break;
                case "2":
                    description = ("2013" + personNo.Replace("-", ""));
                    break;
                case "3":
                    description = custNo;
                    break;
                case "4":
                    // Type "4" puts the personal number first, then name and customer number, each
                    // with its own leading space, and ends with the fixed suffix. Type "5" puts
                    // the name first.
                    description = (personNo.Trim() + name + custNo + " besk 2013");
                    break;
                case "5":
                    description = name.Trim() + personNo + custNo + " besk 2013";
                    break;
            }

            return description;
        }

        public override void SetupWebBrowserBackgroundBrush(TabControl tabControl)
        {
            // An opaque mid grey (126,126,126).
            tabControl.Background = new SolidColorBrush(Color.FromArgb(255, 126, 126, 126));
        }

        public override void SetupWorksheetBackgroundBrush(ScrollViewer scrollViewer)
        {
            // Uses a dynamic resource reference, so the brush follows the ribbon theme's window
            // background when that resource changes.
            scrollViewer.SetResourceReference(Control.BackgroundProperty, RibbonCommonDictionary.WindowBackgroundBrushKey);
        }

        public override void SetupWorksheetBorderBrush(TabControl tabControl)
        {
            tabControl.SetResourceReference(Control.BackgroundProperty, RibbonCommonDictionary.WindowBackgroundBrushKey);
        }

        public override void SetupMainTabCtrlBrush(TabControl tabControl)
        {
            tabControl.Background = new SolidColorBrush(Color.FromArgb(255, 126, 126, 126));
            // The brush is also kept in Tag.
            tabControl.Tag = tabControl.Background;
        }

        /// <summary>
        /// Gives every control number in controlNoList the same step size and forwards to the array
        /// overload. Example: stepsize 10 with three control numbers becomes {10,10,10}.
        /// </summary>
        public void InitializePopupMenu(int stepsize, long controlNoEnd, string[] items, params long[] controlNoList)
        {
            long[] stepsizeArray = new long[controlNoList.Length];

            for (int i = 0; i < stepsizeArray.Length; i++)
            {
                stepsizeArray[i] = stepsize;
            }

            InitializePopupMenu(stepsizeArray, controlNoEnd, items, controlNoList);
        }

        /// <summary>
        /// For forms whose series number is 1, stores the setup in the first of three popup-menu
        /// slots on the active worksheet that is still unused. When all three are taken, nothing is
        /// stored. The call is forwarded to the active form in every case.
        /// </summary>
        public void InitializePopupMenu(long[] stepSizeArray, long controlNoEnd, string[] items, params long[] controlNoList)
        {
            var form = FormModel.GetForm(ActiveForm.FormNo, ActiveForm.MultNo);

            if (form.SerieNo == 1)
            {
                var af = (ActiveForm as WinSkattFormWorksheet);

                if (af.PopupMenu1Used == false)
                {
                    af.PopupMenu1Elements = controlNoList;
                    af.PopupMenu1StepSize = stepSizeArray;
                    af.PopupMenu1EndElement = controlNoEnd;
                    af.PopupMenu1Used = true;
                }
                else if (af.PopupMenu2Used == false)
                {
                    af.PopupMenu2Elements = controlNoList;
                    af.PopupMenu2StepSize = stepSizeArray;
                    af.PopupMenu2EndElement = controlNoEnd;
                    af.PopupMenu2Used = true;
                }
                else if (af.PopupMenu3Used == false)
                {
                    af.PopupMenu3Elements = controlNoList;
                    af.PopupMenu3StepSize = stepSizeArray;
                    af.PopupMenu3EndElement = controlNoEnd;
                    af.PopupMenu3Used = true;
                }
            }

            ActiveForm.InitializePopupMenu(stepSizeArray, controlNoEnd, items, controlNoList);
        }

        /// <summary>
        /// Stores the appearance first, so UpdateZoom and the window refresh both read the new
        /// value.
        /// </summary>
        public override void SetWorksheetAppearanceStatus(WorksheetAppearanceEnum appearance)
        {
            WorksheetAppearance = appearance;
            UpdateZoom();
            WinSkattMainWindow.WorksheetAppearance_UpdateFromCurrentStatus();
        }

        /// <summary>
        /// Inserts a line break whenever a line reaches maxCountLine characters. An existing '\n'
        /// resets the count. text.Length is read again on each pass, so inserted breaks are walked
        /// over. Example: "abcdef" with 3 becomes "abc\ndef": at i=3 the counter reaches 3, a break
        /// is inserted before 'd', and counting restarts.
        /// </summary>
        public string GetFormattedComment(string text, int maxCountLine)
        {
            int counter = -1;
            for (int i = 0; i < text.Length; i++)
            {
                counter += 1;
                if (text[i] == '\n')
                    counter = -1;
                else if (counter == maxCountLine)
                {
                    text = text.Insert(i, "\n");
                    counter = -1;
                }
            }
            return text;
        }

        public bool HasForm(long formNo)
        {
            // A first multiple number of 0 is taken to mean the form is not present.
            var mult = FormModel.GetFirstMultNo(formNo);
            return (mult != 0);
        }

        public override void OpenBerakningshjalp(TextBox target)
        {
            Berakningshjalp.Open(target);
        }

        /// <summary>
        /// Publishes the ribbon window to the bot manager and the application root before
        /// SetMainWindow and the table setup run. The content folder is read last.
        /// </summary>
        public void SetRibbonWindow(RibbonWindow aMainWindow)
        {

            CoreBotManager.CoreBotManager.MainWindow = aMainWindow;
            ApplicationRoot.MainWindow = aMainWindow;
            SetMainWindow(aMainWindow);
            InitApplicationTables();
            _contentDir = GetContentFolder;
        }

        /// <summary>
        /// Returns true while the backup file is younger than one backup interval, and false once
        /// the interval has passed. The registry value is turned into milliseconds by
        /// GetInternInterval and divided by 60000 to get minutes. Example: a 30-minute interval and
        /// a file created 10 minutes ago give true. HandleException shows its extra warning only
        /// when this returns false.
        /// </summary>
        private bool GetIfFileCreationDateOlderThanInterval(string tmpLatestBackupFileName)
        {
            //Hämta backup intervallet som angavs vid Registrera för att ev visa rätt nedräkning

            ModifyRegistry reg = GetRegistry();
            reg.SubKey = @"Software\BL\BL Skatt\BL Skatt besk 2013\installningar";
            double timeInterval = Constants.GetInternInterval(reg.Read("timeIntervalIntern")) / 60000;

            //Hämta filskapandedatum
            FileInfo fileTime = new FileInfo(tmpLatestBackupFileName);

            if (fileTime.CreationTime.AddMinutes(timeInterval) >= DateTime.Now)
            {
                return true;
            }

            //returnera sant eller falskt beroende på datum på backupen jmf med backup intervall
            return false;
        }

        #region Handle silent bot

        /// <summary>
        /// Last-chance handler for dispatcher exceptions. It never returns normally: after the
        /// optional report and restart prompts it deletes the temp folder, marks the exception
        /// handled and exits with code 0. The report and restart steps are independent, so a failed
        /// upload still leads to the restart question. userName and password are used only for the
        /// report upload.
        /// </summary>
        public void HandleException(DispatcherUnhandledExceptionEventArgs e, string userName, string password, string applicationName, string programVersion)
        {
            //Ignore "try-catch-exceptions"
            if (e.Exception.TargetSite.Name.Contains("TryCatch"))
                return;

            // The exception log, zip file and any bot file are all placed in this folder, which
            // DeleteTempFolder removes at the end.
            string tempFolder = GetTemporaryFileDirectory();

            QuickMessage.ReturnValue btn = QuickMessage.ReturnValue.Cancel;
            string msgBoxText = "";
            // Starts as true and is cleared whenever the report is declined, fails or is skipped,
            // so only a finished upload adds "Felrapport skickad" to the next message.
            bool isMailSent = true;

            if (CoreBotManager.CoreBotManager.IsSilentBotDisabled() == false)
            {
                try
                {
                    // Closes all the windows.
                    var quitWindowsArray = new List<Window>();
                    // Collects windows first and closes them afterwards, because closing a window
                    // while looping over OwnedWindows would change the collection being indexed.
                    // Only QuickMessage windows owned by the main window are taken, plus plain
                    // Window instances owned by its last owned window.
                    for (int i = 0; (i < MainWindow.OwnedWindows.Count); i++)
                    {
                        if (MainWindow.OwnedWindows[i].GetType() == typeof(QuickMessage))
                        {
                            quitWindowsArray.Add(MainWindow.OwnedWindows[i]);
                        }
                    }

                    if (MainWindow.OwnedWindows.Count > 0)
                    {
                        for (int i = 0; i < MainWindow.OwnedWindows[MainWindow.OwnedWindows.Count - 1].OwnedWindows.Count; i++)
                        {
                            if (MainWindow.OwnedWindows[MainWindow.OwnedWindows.Count - 1].OwnedWindows[i].GetType() == typeof(Window))
                            {
                                quitWindowsArray.Add(MainWindow.OwnedWindows[MainWindow.OwnedWindows.Count - 1].OwnedWindows[i]);
                            }
                        }
                    }

                    for (int i = 0; i < quitWindowsArray.Count; i++)
                    {
                        quitWindowsArray[i].Close();
                    }
                    quitWindowsArray.Clear();


                    btn = QuickMessage.Show("Programmet har stött på ett problem och måste avslutas.\nVill du skicka en felrapport så att problemet kan lösas?", "", QuickMessage.Type.YesNo, QuickMessage.Image.Error, true);
                    if (btn == QuickMessage.ReturnValue.Yes)
                    {
                        LoadingDlg.Open(100, false);
                        LoadingDlg.SetText("Ansluter till servern...");

                        // --- Send FTP ---
                        var sAddress = "ftp.sollebex.example";
                        var sUserName = userName;
                        var sPassWd = password;

                        FTP ftp = new FTP();
                        ftp.Connect(sAddress, sUserName, sPassWd);

                        // The progress bar goes to 20 after connecting, 40 after zipping, and is
                        // then filled from 40 to 100 by the upload loop.
                        int progress = 20;
                        LoadingDlg.SetCurrentElement(progress);
                        LoadingDlg.SetText("Skapar filer att skicka...");

                        // Add Exception log as file and zip these files


                        StreamWriter sw = new StreamWriter(tempFolder + @"\Exception Log.txt");

                        string exceptionText = "";
                        int count = 0;

                        try
                        {
                            // Formatting the exception text is allowed to fail; the log is then
                            // written with whatever text was built.
                            GetFullExceptionText(e.Exception, ref exceptionText, ref count, applicationName, programVersion);
                        }
                        catch { }

                        sw.Write(exceptionText);
                        sw.Close();


                        List<string> RelatedFilesList = new List<string>();

                        // Reading FileName is guarded, so a failure there still lets the log and
                        // bot file be sent.
                        try
                        {
                            //Should cover cases when no company is loaded
                            if (FileName != "")
                            {
                                RelatedFilesList.Add(FileName);
                            }
                        }
                        catch
                        {
                        }

                        RelatedFilesList.Add(tempFolder + @"\Exception Log.txt");

                        if (System.IO.File.Exists(tempFolder + @"\BotFile.bot"))
                            RelatedFilesList.Add(tempFolder + @"\BotFile.bot");

                        // Colons and dashes in the time and date are replaced by spaces, since ':'
                        // cannot appear in a Windows file name.
                        string zipFile = tempFolder + @"\" + programVersion + "  " + DateTime.Now.ToShortDateString().Replace("-", " ") + " " + DateTime.Now.ToLongTimeString().Replace(":", " ") + @".zip";

                        FileSerializer.CompressFiles(zipFile, RelatedFilesList, "");
                        RelatedFilesList.Clear();

                        progress = 40;
                        LoadingDlg.SetCurrentElement(progress);
                        LoadingDlg.SetText("Skickar filen...");

                        var tmpFilename = Path.GetFileName(zipFile);

                        ftp.OpenUpload(zipFile, tmpFilename);

                        // Each DoUpload call sends a chunk and returns a positive value while data
                        // remains. Progress maps the sent fraction onto the remaining 60 points.
                        // Example: 500 of 1000 bytes gives p = 0.5, and 0.5 * 60 + 40 = 70.
                        while (ftp.DoUpload() > 0)
                        {
                            double p = ((double)ftp.BytesTotal / (double)ftp.FileSize);
                            int ii = ((int)(p * (100 - progress))) + progress;
                            LoadingDlg.SetCurrentElement(ii);
                        }

                        LoadingDlg.SetText("Avslutar...");
                        ftp.Disconnect();

                        LoadingDlg.ForceClose();
                    }
                    else
                        isMailSent = false;
                }
                catch
                {
                    // Any failure from connecting to uploading ends up here: the loading dialog is
                    // closed and the report counts as not sent.
                    QuickMessage.Show("Misslyckades med att skicka felrapporten.", "", QuickMessage.Type.OkOnly, QuickMessage.Image.Warning, true);
                    LoadingDlg.ForceClose();

                    isMailSent = false;
                }
            }
            else
            {
                isMailSent = false;
            }

            msgBoxText = "Programmet kommer nu att avslutas, vill du att programmet skall startas om?";

            // When the silent bot is disabled, no report prompt was shown, so this message must
            // itself say that the program has a problem.
            if (CoreBotManager.CoreBotManager.IsSilentBotDisabled())
            {
                msgBoxText = "Programmet har stött på ett problem och måste avslutas.\n" +
                         "Vill du att programmet skall startas om?";
            }

            if (isMailSent == true)
            {
                msgBoxText = msgBoxText.Insert(0, "Felrapport skickad.\n");
            }

            btn = QuickMessage.Show(msgBoxText, "", QuickMessage.Type.YesNo, QuickMessage.Image.Question, true);

            if (btn == QuickMessage.ReturnValue.Yes)
            {
                // True means restart plainly. It turns false only if the user agrees to open the
                // latest backup.
                var isStartUpDlgSelected = true;

                var backup = new InternExternBackupDlg();
                backup.BackupFolder = Instance.BasInfo.BackupFolderPath;
                string tmpLatestBackupFileName = backup.GetLatestBackupFileName();
                backup.Close();

                // GetLatestBackupFileName returns "" when there is no backup, and then the backup
                // question is skipped.
                if (tmpLatestBackupFileName != "")
                {
                    DateTime backupDate = File.GetLastWriteTime(tmpLatestBackupFileName);
                    // A backup older than one interval gets a warning prepended, asking the user
                    // to check that it is the right company before opening it.
                    if (GetIfFileCreationDateOlderThanInterval(tmpLatestBackupFileName) == false)
                    {
                        msgBoxText = "Obs! Det finns en intern säkerhetskopia sparad med samma organisationsnummer som det företag du arbetat med, läs texten nedan noggrant för att avgöra om du verkligen vill läsa in kopian eller hellre vill börja om på nytt.\n\n";
                    }

                    msgBoxText += "En säkerhetskopia med namnet \"" + System.IO.Path.GetFileName(tmpLatestBackupFileName) + "\" sparades " + backupDate.ToShortDateString() + " " + backupDate.ToLongTimeString() + ".\nVill du öppna säkerhetskopian?";

                    btn = QuickMessage.Show(msgBoxText, "", QuickMessage.Type.YesNo, QuickMessage.Image.Question, true);

                    if (btn == QuickMessage.ReturnValue.Yes)
                    {
                        isStartUpDlgSelected = false;
                    }
                }

                // The backup path is passed as a quoted command-line argument so that spaces in it
                // survive. Without the argument, the new instance starts as usual.
                if (btn != QuickMessage.ReturnValue.Cancel)
                {
                    if (isStartUpDlgSelected)
                    {
                        //Restart this application and ignore backup
                        Process.Start(System.Windows.Forms.Application.ExecutablePath);
                    }
                    else
                    {
                        //Restart this application and open backup-file
                        Process.Start(System.Windows.Forms.Application.ExecutablePath, "\"" + tmpLatestBackupFileName + "\"");
                    }
                }
            }

            DeleteTempFolder();
            e.Handled = true;
            System.Environment.Exit(0);
        }

        #endregion Handle silent bot

        #region AktieKurser

        /// <summary>
        /// Downloads the instrument list and the quotes snapshot, replaces each name in files with
        /// the local path, then merges prices into the securities table. The quotes file name is
        /// built from the last weekday before today. An empty path from DownloadAktieKursFile means
        /// it already showed the error and closed the loading dialog, so this method just returns.
        /// </summary>
        public void GetAktieKurser()
        {
            List<string> files = new List<string>();

            files.Add("sse_info_snap.latest");
            files.Add("sse_quotes_snap." + GetQuotesFileName() + ".1730");

            LoadingDlg.Open(100, false, "Hämtar aktiekurser...");

            try
            {
                for (int i = 0; i < 2; i++)
                {
                    LoadingDlg.SetCurrentElement(50);

                    string name = DownloadAktieKursFile(files[i]);

                    if (name == "")
                        return;

                    files[i] = name;
                }

                LoadingDlg.SetCurrentElement(75);

                UpdateAktuelltInnehav(files);


                if (((WinSkattAppData)Instance.AppData).ShowBorsDlg)
                {
                    // The extra key lets the user turn this notice off. A No result stores that
                    // choice in ShowBorsDlg so the notice is skipped next time.
                    var r = QuickMessage.Show("Obs! Det totala anskaffningsvärdet innehåller alla värdepapper där du angett ett anskaffningspris då du registrerade köpet. Det totala marknadsvärdet innehåller enbart de marknadsvärden som antingen hämtats eller angetts manuellt (knappen Ange marknadsvärde).", "Börskurser", QuickMessage.Type.OkOnly, QuickMessage.Image.Information, true, "DontShowSIXDlg");

                    if (r == QuickMessage.ReturnValue.No)
                    {
                        ((WinSkattAppData)Instance.AppData).ShowBorsDlg = false;
                    }
                    else
                    {
                        ((WinSkattAppData)Instance.AppData).ShowBorsDlg = true;
                    }
                }


                LoadingDlg.SetText("Avslutar...");
                LoadingDlg.ForceClose();
            }
            catch
            {
                QuickMessage.Show("Misslyckades med att hämta aktiekurser.", "", QuickMessage.Type.OkOnly, QuickMessage.Image.Warning, true);
                LoadingDlg.ForceClose();
            }
        }

        public string GetTemporarySIXDirectory()
        {
            // The Create option makes the Documents folder exist. The SIX subfolder itself is
            // created by DownloadAktieKursFile.
            var temporaryFileDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments, Environment.SpecialFolderOption.Create) + @"\Sollebex\Temp\SIX";
            return temporaryFileDirectory;
        }

        /// <summary>
        /// Fetches one file over FTP and copies the response stream in 2048-byte chunks into the
        /// temp folder, overwriting any earlier copy. It returns the full local path. On any
        /// exception it shows a warning, closes the loading dialog and returns "", which callers
        /// treat as failure.
        /// </summary>
        public string DownloadAktieKursFile(string file)
        {
            try
            {
                System.Net.FtpWebRequest request = (System.Net.FtpWebRequest)System.Net.WebRequest.Create(new Uri("ftp://ftp.six.se/" + file));
                request.Credentials = new System.Net.NetworkCredential("<FTP_USER>", "<FTP_PASSWORD>");
                request.KeepAlive = false;

                System.Net.FtpWebResponse response = (System.Net.FtpWebResponse)request.GetResponse();
                Stream str = response.GetResponseStream();

                var tmpDir = GetTemporarySIXDirectory();
                System.IO.Directory.CreateDirectory(tmpDir);

                string strDestination = tmpDir + @"\" + file;

                FileStream writeStream = new FileStream(strDestination, FileMode.Create);

                int bufferSize = 2048;
                byte[] btBuffer = new byte[bufferSize];

                int iReadCount = str.Read(btBuffer, 0, bufferSize);

                while (iReadCount > 0)
                {
                    writeStream.Write(btBuffer, 0, iReadCount);
                    iReadCount = str.Read(btBuffer, 0, bufferSize); ;
                }

                writeStream.Close();
                response.Close();

                return strDestination;
            }
            catch
            {
                QuickMessage.Show("Misslyckades med att hämta aktiekurser.", "", QuickMessage.Type.OkOnly, QuickMessage.Image.Warning, true);
                LoadingDlg.ForceClose();
                return "";
            }
        }

        /// <summary>
        /// Picks the last weekday before today: Sunday goes back 2 days and Monday 3, so both land
        /// on Friday. Every other day, Saturday included, goes back 1. The result uses a two-digit
        /// year, then month, then day.
        /// </summary>
        private string GetQuotesFileName()
        {
            var day = DateTime.Now.DayOfWeek;
            var date = DateTime.Now;

            if (day.ToString() == "Sunday")
            {
                date = date.AddDays(-2);
            }
            else if (day.ToString() == "Monday")
            {
                date = date.AddDays(-3);
            }
            else
            {
                date = date.AddDays(-1);
            }

            return date.ToString("yyMMdd");
        }

        /// <summary>
        /// Joins the two files into the "Vardepapper" table. files[0] is the instrument list and
        /// files[1] the daily quotes, both ';'-separated text in ISO-8859-1. listaSTO is keyed on
        /// its IsInkod column, and priser on the instrument identity.
        /// </summary>
        private void UpdateAktuelltInnehav(List<string> files)
        {
            DataTable listaSTO = new DataTable();
            listaSTO.Columns.Add("Identitet", typeof(System.String));
            listaSTO.Columns.Add("Instrument", typeof(System.String));
            listaSTO.Columns.Add("Listinformation", typeof(System.String));
            listaSTO.Columns.Add("Namn", typeof(System.String));
            listaSTO.Columns.Add("IsInkod", typeof(System.String));
            listaSTO.Columns.Add("Pris", typeof(System.String));
            listaSTO.Columns.Add("PrisHistoric", typeof(System.String));

            DataColumn[] keysSTO = new DataColumn[1];
            // Column 4 is IsInkod, filled from field 21 of the list file. Later lookups by
            // Vardepapper column 2 go through this key.
            keysSTO[0] = listaSTO.Columns[4];
            listaSTO.PrimaryKey = keysSTO;
            listaSTO.AcceptChanges();

            DataTable priser = new DataTable();
            priser.Columns.Add("Identitet", typeof(System.String));
            priser.Columns.Add("Tidsstämpel", typeof(System.String));
            priser.Columns.Add("Pris", typeof(System.String));


            DataColumn[] keysPris = new DataColumn[1];
            keysPris[0] = priser.Columns[0];
            priser.PrimaryKey = keysPris;
            priser.AcceptChanges();




            // Börslistan hämtas från denna fil
            string sseAktier = files[0],
                   sseAktiekurser = files[1];

            if (System.IO.File.Exists(sseAktier))
            {
                var stream1 = new StreamReader(sseAktier, System.Text.Encoding.GetEncoding("ISO-8859-1"));
                while (!stream1.EndOfStream)
                {
                    var line = stream1.ReadLine();
                    var splitt = line.Split(';');


                    // Fields 1, 5, 8, 20 and 21 fill the row, but only rows whose instrument field
                    // equals "STO" are added.
                    System.Data.DataRow dr = listaSTO.NewRow();
                    dr[0] = splitt[1];
                    dr[1] = splitt[5];
                    dr[2] = splitt[8];
                    dr[3] = splitt[20];
                    dr[4] = splitt[21];
                    dr[5] = "";
                    dr[6] = "";

                    if (splitt[5] == "STO")
                    {
                        listaSTO.Rows.Add(dr);
                    }
                }
                stream1.Close();

            }

            // Här hämtas priset som senaste dagsnotering.
            if (System.IO.File.Exists(sseAktiekurser))
            {
                var stream2 = new StreamReader(sseAktiekurser, System.Text.Encoding.GetEncoding("ISO-8859-1"));
                while (!stream2.EndOfStream)
                {
                    var line = stream2.ReadLine();
                    var splitt = line.Split(';');

                    // Only the first quote line per identity is kept; later lines for the same
                    // identity are ignored.
                    DataRow tmpRow = priser.Rows.Find(splitt[0]);//Kollar om vi redan har värdet ifrån tidigare filer

                    if (tmpRow == null)
                    {

                        DataRow dr = priser.NewRow();
                        dr[0] = splitt[0]; //ISIN
                        // Takes the first 10 characters of the timestamp and drops the dashes, so
                        // "yyyy-MM-dd..." becomes an 8-digit string.
                        dr[1] = splitt[1].Substring(0, 10).Replace("-", ""); //Datum
                        dr[2] = splitt[16]; //Pris

                        priser.Rows.Add(dr);
                    }

                }

                stream2.Close();

                // Copies price and date onto each listed instrument by matching its identity
                // (column 0) against the quotes key. Instruments without a quote keep "".
                for (int x = 0; x < listaSTO.Rows.Count; x++)
                {
                    DataRow tmpRow = priser.Rows.Find(listaSTO.Rows[x][0]);

                    if (tmpRow != null)
                    {
                        listaSTO.Rows[x][5] = tmpRow[2]; //Pris
                        listaSTO.Rows[x][6] = tmpRow[1]; //Datum
                    }
                }

                Vardepapper = TableModel.GetTable("Vardepapper");

                for (int i = 0; i < Vardepapper.Rows.Count; i++)
                {
                    DataRow tmpRow = listaSTO.Rows.Find(Vardepapper.Rows[i][2]);

                    if (tmpRow != null)
                    {
                        double tmpRes = 0;

                        // The '.' is turned into ',' before parsing with the current culture. A
                        // failed parse leaves 0, and only prices above 0 are written, so existing
                        // market values are not overwritten by empty or zero quotes.
                        double.TryParse(tmpRow[5].ToString().Replace(".", ","), out tmpRes);

                        if (tmpRow != null && tmpRes > 0)
                        {
                            // Columns 9 and 10 of "Vardepapper" receive the price and the quote
                            // date.
                            Vardepapper.Rows[i][9] = tmpRow[5];
                            Vardepapper.Rows[i][10] = tmpRow[6];
                        }
                    }
                }
            }

            // Ta bort tillfälliga filer
            if (System.IO.File.Exists(sseAktier))
            {
                // Cleanup runs only when the list file exists. It then deletes both files and
                // removes their folder recursively.
                System.IO.File.Delete(sseAktier);
                System.IO.File.Delete(sseAktiekurser);
                System.IO.Directory.Delete(Path.GetDirectoryName(sseAktier), true);
            }

            // The update date is written to the active form whether or not any price was found.
            Instance.ActiveForm.SetField(750000611, DateTime.Now.ToShortDateString()); // den kan man stoppa in när det utförs.

        }

        #endregion AktieKurser

        /// <summary>
        /// Refills the combo box with a blank first item followed by each name from the database,
        /// and selects the entry equal to add. Without a database connection it returns at once and
        /// leaves the box and the default untouched. defaultHandlaggare is reset and read from the
        /// registry key's default value, and is passed back only through the ref parameter.
        /// </summary>
        public void SetHandlaggare(ref ComboBox cBoxHandlaggare, ref string defaultHandlaggare, string add = "")
        {
            if (DataBase.GetGenericConnection(DataBase.GetDataBaseType()) == null)
                return;

            var dt = DataBase.GetHandlaggareList();
            ModifyRegistry regDefault = Instance.GetRegistry(@"Software\BL\BL Klient\BL Klient Besk 2013\basuppgifter\defaulthandlaggare");
            defaultHandlaggare = "";
            defaultHandlaggare = regDefault.Read("");

            int selectedIndex = 0;

            cBoxHandlaggare.Items.Clear();

            ComboBoxItem cbi = new ComboBoxItem();
            cbi.Content = "";
            cBoxHandlaggare.Items.Add(cbi);

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];

                cbi = new ComboBoxItem();
                cbi.Content = dr.ItemArray[0];
                cBoxHandlaggare.Items.Add(cbi);

                if (add == cbi.Content.ToString())
                {
                    // i + 1 skips the leading blank item, so the first database row is at index 1.
                    selectedIndex = i + 1;
                }
            }

            // When add is given but not among the database names, it is appended, the view is
            // sorted by Content, and the selection is taken from its sorted position.
            if (add != "" && selectedIndex == 0)
            {
                cbi = new ComboBoxItem();
                cbi.Content = add;
                cBoxHandlaggare.Items.Add(cbi);
                cBoxHandlaggare.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription("Content", System.ComponentModel.ListSortDirection.Ascending));
                selectedIndex = cBoxHandlaggare.Items.IndexOf(cbi);
            }

            cBoxHandlaggare.SelectedIndex = selectedIndex;
        }

        #region Communication Klient

        /// <summary>
        /// Loads the app-data row for the organisation number and the "winskatt" key, writes value
        /// into NoterasIWinKlient and saves the row.
        /// </summary>
        public void SetCommunicationWithKlient(string orgNo, string value)
        {
            DataRow dr = DataBase.GetAppData(orgNo, "winskatt");

            if (dr["NoterasIWinKlient"].ToString() != null)
            {
                dr["NoterasIWinKlient"] = value;
                DataBase.SetAppData(dr);
            }
        }

        public void SetNoCommunicationWithKlient(string orgNo)
        {
            DataRow dr = DataBase.GetAppData(orgNo, "winskatt");

            if (dr["NoterasIWinKlient"].ToString() != null)
            {
                // Same as SetCommunicationWithKlient, but always writes "0".
                dr["NoterasIWinKlient"] = "0";
                DataBase.SetAppData(dr);
            }
        }

        #endregion Communication Klient

        /// <summary>
        /// Civilstand i 0, AvliditUnderÅret, Dödsbo, DödsboTidigare
        /// </summary>
        /// <returns>Returnerar civilstand som sträng</returns>
        public string GetCivilStand(bool isThisYear = true)
        {
            // Compares the death year with this fixed year. A death year equal to it gives
            // "AvliditUnderÅret", one to three years earlier gives "Dödsbo", and four or more
            // years earlier gives "DödsboTidigare". A death year of 0 or one after the fixed year
            // gives "0". Example: four years earlier is not greater than year - 4, so it falls to
            // "DödsboTidigare".
            var year = 2013;

            if (Instance.BasInfo.DodsAr != 0)
            {
                if (Instance.BasInfo.DodsAr == year)
                    return "AvliditUnderÅret";
                else if (Instance.BasInfo.DodsAr > year - 4 && Instance.BasInfo.DodsAr < year)
                    return "Dödsbo";
                else if (Instance.BasInfo.DodsAr <= year - 4 && Instance.BasInfo.DodsAr < year)
                    return "DödsboTidigare";
            }

            return "0";
        }

        /// <summary>
        /// Reads the string as starting with YYMMDD: index 2 is the month's tens digit and index 4
        /// the day's tens digit. A coordination number adds 60 to the day, so a month digit of at
        /// most 1 together with a day digit of 6 or more gives true. Example: "800165..." gives
        /// true. Strings of 5 or fewer characters give false.
        /// </summary>
        public bool IsSamordningsNr(string pnr)
        {
            if (pnr.Length > 5)
            {
                if (pnr[2] <= '1')
                    if (pnr[4] >= '6')
                        return true;
            }

            return false;
        }

        /// <summary>
        /// After removing '-' and '+', only 10-digit values are checked. True is returned when the
        /// third digit is 0 or 1, which is where a personal number has its month. Example:
        /// "8001011234" gives true and "5560001234" gives false. A non-digit third character makes
        /// Int32.Parse throw.
        /// </summary>
        public bool GetIsFysiker(string orgNo)
        {
            orgNo = orgNo.Replace("-", "");
            orgNo = orgNo.Replace("+", "");

            if (orgNo != null && orgNo.Length == 10)
                if (Int32.Parse(orgNo[2].ToString()) <= 1)
                    if (orgNo[2] == '0' || orgNo[2] == '1' || orgNo.StartsWith("10"))
                        return true;

            return false;
        }

        /// <summary>
        /// Adds a securities row only when no row already matches all of name, type and ISIN. The
        /// new row's remaining text columns are empty, and column 9 (the market price) starts at
        /// "0". AcceptChanges then marks the table unchanged. Any exception from the filter or the
        /// insert is swallowed, so callers get no signal.
        /// </summary>
        public static void AddToVardepapper(string Name, string Typ, string ISIN)
        {
            DataTable TVardepapper = Instance.TableModel.GetTable("Vardepapper");

            string tmp = "Namn LIKE '" + EscapeFilterValue(Name) + "' AND Typ LIKE '" + EscapeFilterValue(Typ) + "' AND IsInkod LIKE '" + EscapeFilterValue(ISIN) + "'";

            try
            {
                DataRow[] rows = TVardepapper.Select(tmp, "");
                if (rows.Length == 0)
                {
                    DataRow dr = TVardepapper.NewRow();
                    dr[0] = Name;
                    dr[1] = Typ;
                    dr[2] = ISIN;
                    dr[3] = "";
                    dr[4] = "";
                    dr[5] = "";
                    dr[6] = "";
                    dr[7] = "";
                    dr[8] = "";
                    dr[9] = "0";
                    dr[10] = "";
                    TVardepapper.Rows.Add(dr);
                    TVardepapper.AcceptChanges();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Turns a dashed date into a number and checks it against the two numbers in
        /// AppData.RakenAr, bounds included. Example: RakenAr "100-200" and date "1-50" give 150,
        /// which is within. If RakenAr is empty or its start does not parse as a positive number,
        /// the date is accepted when it contains the fixed year text. An empty date is always
        /// false, and a date that is not numeric after dash removal makes int.Parse throw.
        /// </summary>
        public static bool IsWitinRakenYear(string date)
        {
            if (date == "")
                return false;

            int dateTime = int.Parse(date.Replace("-", ""));
            int StartYear = 0;
            int EndYear = 0;

            if (Instance.AppData.RakenAr != "")
            {
                int.TryParse(Instance.AppData.RakenAr.Split('-')[0], out StartYear);
                int.TryParse(Instance.AppData.RakenAr.Split('-')[1], out EndYear);
            }

            if (StartYear != 0)
            {
                if (dateTime >= StartYear && dateTime <= EndYear)
                    return true;
            }
            else if (date.Contains("2013"))
                return true;

            return false;
        }

        /// <summary>
        /// Uses the given model, or the instance model when none is given. GetFatherFormNo replaces
        /// formFromNo with the parent form number relative to the main form. When a different
        /// parent form exists, the form's Link is set to "parentFormNo-enclNoInternal". Otherwise
        /// Link is left as it was.
        /// </summary>
        private void ConnectForm(long aFormNo, long aMultNo, FormModel model = null)
        {
            FormModel m = Instance.FormModel;
            if (model != null)
                m = model;
            Form f = m.GetForm(aFormNo, aMultNo);
            long mf = Instance.AnyForm.GetMainForm(m);
            long formFromNo = aFormNo;
            ApplicationInfo.FormInfo.GetFatherFormNo(ref formFromNo, mf);
            long mult = m.GetFirstMultNo(formFromNo);
            Form ff = m.GetForm(formFromNo, mult);
            if (ff != null && formFromNo != aFormNo)
                f.Link = ff.FormNo.ToString() + "-" + ff.EnclNoInternal.ToString();
        }

        /// <summary>
        /// For each field object in the source, finds the target object with the same Mode and
        /// copies its text, value, state flags and default text onto it. Source modes that the
        /// target lacks are skipped, and target objects with no source counterpart stay unchanged.
        /// </summary>
        private void CopyFieldProperties(Field fromField, Field ToField)
        {
            for (int i = 0; i < fromField.FieldObjects.Count; i++)
            {
                var fo = fromField.FieldObjects[i];
                var fo2 = ToField.Get(fo.Mode);
                if (fo2 != null)
                {
                    fo2.Mode = fo.Mode;
                    fo2.ShowZero = fo.ShowZero;
                    fo2.Text = fo.Text;
                    fo2.Value = fo.Value;
                    fo2.IsEnabled = fo.IsEnabled;
                    fo2.IsReadOnly = fo.IsReadOnly;
                    fo2.IsUserChangedField = fo.IsUserChangedField;
                    fo2.DefaultText = fo.DefaultText;
                }
            }
        }
    }
}
