using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CoreSharedResources.Dialogs;
using CoreUtilities;
using WinSkattMainClass;

namespace WinSkattDialogs
{
    /// <summary>
    /// The backup copies of the open return in the backup folder (the internal backup folder of
    /// the folder settings unless BackupFolder is set): a new copy of the saved file, or the
    /// choice of a copy to restore, which is left in recoverFileName ("" when none was chosen).
    /// A copy is named after the return with the time it was made, so the newest sorts last.
    /// </summary>
    public class InternExternBackupDlg : Window
    {
        public bool Cancel = false;
        public string recoverFileName = "";
        public bool unitIsAvaliable = false;

        private readonly bool isIntern = true;
        private readonly bool valtInterKopiering = true;
        private string backupFolder = "";
        private readonly ListBox list = new ListBox();

        public InternExternBackupDlg()
        {
            BeginInit();
            ModifyRegistry reg = new ModifyRegistry();
            reg.BaseRegistryKey = Microsoft.Win32.Registry.CurrentUser;
            reg.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\mappar\\backupintern";
            BackupFolder = reg.Read("backupintern") ?? "";
            DialogLayout.Setup(this, "Säkerhetskopior");
            list.Height = 200;
            list.MinWidth = 380;
            list.MouseDoubleClick += delegate { Recover(null, null); };
            Grid grid = DialogLayout.Form();
            DialogLayout.Row(grid, null, list);
            Content = DialogLayout.Page(grid, DialogLayout.Button("Ny kopia", NewCopyClicked), DialogLayout.Button("Återställ", Recover, true),
                DialogLayout.Button("Avbryt", delegate { Cancel = true; Close(); }, false, true));
            EndInit();
        }

        /// <summary>
        /// isIntern picks the internal backup folder; valtInterKopiering tells that the copies are
        /// shown for the user to choose among. With no return open the dialog is cancelled.
        /// </summary>
        public InternExternBackupDlg(bool isIntern, bool valtInterKopiering) : this()
        {
            this.isIntern = isIntern;
            this.valtInterKopiering = valtInterKopiering;
            string fileName = WinSkattMain.Instance.FileName;
            if (valtInterKopiering && (fileName == null || fileName.Length == 0))
            {
                QuickMessage.Show("Det finns ingen sparad deklaration att visa säkerhetskopior för.", "Säkerhetskopiering");
                Cancel = true;
            }
            FillList();
        }

        public string BackupFolder
        {
            get { return backupFolder; }
            set
            {
                backupFolder = value ?? "";
                unitIsAvaliable = backupFolder.Length != 0 && Directory.Exists(backupFolder);
            }
        }

        /// <summary>
        /// The copies of the open return in the backup folder, oldest first by the time in their
        /// names (File.Copy keeps the saved file's write time).
        /// </summary>
        private List<string> GetBackupFiles()
        {
            string fileName = WinSkattMain.Instance.FileName;
            if (!unitIsAvaliable || fileName == null || fileName.Length == 0)
            {
                return new List<string>();
            }
            string prefix = Path.GetFileNameWithoutExtension(fileName) + " ";
            return Directory.GetFiles(backupFolder, "*.sk3")
                .Where(f => Path.GetFileName(f).StartsWith(prefix, StringComparison.CurrentCultureIgnoreCase)
                    && Path.GetFileNameWithoutExtension(f).Length == prefix.Length + "yyyy-MM-dd HHmmss".Length)
                .OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal).ToList();
        }

        /// <summary>
        /// The newest copy of the open return, or "" when there is none.
        /// </summary>
        public string GetLatestBackupFileName()
        {
            List<string> files = GetBackupFiles();
            return files.Count == 0 ? "" : files[files.Count - 1];
        }

        private void FillList()
        {
            list.Items.Clear();
            foreach (string file in GetBackupFiles())
            {
                list.Items.Add(new ListBoxItem { Content = Path.GetFileName(file) + "   " + File.GetLastWriteTime(file), Tag = file });
            }
        }

        /// <summary>
        /// Copies the open return, as it stands now (SaveTempFile), to the backup folder under
        /// its file's name and the present time. Of the return's copies, only as many as the setting
        /// noOfCopiesIntern names are kept, the newest; without a number all are kept.
        /// </summary>
        public void NewCopyClicked(object sender, RoutedEventArgs e)
        {
            string fileName = WinSkattMain.Instance.FileName;
            if (!unitIsAvaliable || fileName == null || !File.Exists(fileName))
            {
                return;
            }
            string copy = Path.Combine(backupFolder, Path.GetFileNameWithoutExtension(fileName) + " " + DateTime.Now.ToString("yyyy-MM-dd HHmmss") + Path.GetExtension(fileName));
            File.Copy(WinSkattMain.Instance.SaveTempFile(false), copy, true);
            int noOfCopies;
            if (int.TryParse(WinSkattMain.GetRegistry().Read("noOfCopiesIntern"), out noOfCopies) && noOfCopies > 0)
            {
                List<string> files = GetBackupFiles();
                for (int i = 0; i < files.Count - noOfCopies; i++)
                {
                    File.Delete(files[i]);
                }
            }
            FillList();
        }

        private void Recover(object sender, RoutedEventArgs e)
        {
            ListBoxItem item = list.SelectedItem as ListBoxItem;
            if (item == null)
            {
                return;
            }
            recoverFileName = (string)item.Tag;
            Close();
        }
    }
}
