/*
 * Builds in code a dialog that lists the .sk3 files of one folder by file name and deletes the
 * ones selected. The constructor lists the data folder read from the settings. Browse lets
 * WinSkattMain.Instance.Delete pick files and then lists their folder with those files selected.
 * ListFiles stores the listed folder in the folder field, and Remove joins that folder with each
 * selected name, so the names shown and the folder must always belong together.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using CoreSharedResources.Dialogs;
using WinSkattMainClass;

namespace WinSkatt.Guides.TaBort
{
    /// <summary>
    /// Guide for deleting returns: lists the return files (.sk3) of the data folder, or the ones
    /// the user picks through the program's own choice (WinSkattMain.Delete), and deletes the
    /// chosen ones after confirmation. The return that is open cannot be deleted.
    /// </summary>
    public class GuideTaBort : Window
    {
        /// <summary>
        /// Its "data" value is the folder listed when the dialog opens.
        /// </summary>
        private const string DataFolderKey = @"Software\BL\BL Skatt\BL Skatt besk 2013\mappar\data";

        private readonly ListBox fileList = new ListBox();
        private string folder = "";

        public GuideTaBort()
        {
            Title = "Ta bort deklaration";
            Width = 520;
            Height = 420;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            Owner = Application.Current != null ? Application.Current.MainWindow : null;

            DockPanel content = new DockPanel();
            Button browse = GuideLayout.Button("Bläddra...", Browse);
            browse.HorizontalAlignment = HorizontalAlignment.Left;
            DockPanel.SetDock(browse, Dock.Top);
            content.Children.Add(browse);
            // Extended selection allows several files to be chosen with Shift and Ctrl, and lets
            // Browse select more than one.
            fileList.SelectionMode = SelectionMode.Extended;
            content.Children.Add(fileList);
            Content = GuideLayout.Page(content,
                GuideLayout.Button("Ta bort", Remove),
                GuideLayout.Button("Stäng", delegate { Close(); }));

            ListFiles(WinSkattMain.Instance.GetRegistry(DataFolderKey).Read("data"));
        }

        private void ListFiles(string path)
        {
            // A null path is stored as "", which the check below treats as no folder. The list is
            // emptied in every case.
            folder = path ?? "";
            fileList.Items.Clear();
            if (folder.Length == 0 || !Directory.Exists(folder))
            {
                return;
            }
            // Only file names are listed. The folder field supplies the rest of the path when
            // Remove deletes them.
            foreach (string file in Directory.GetFiles(folder, "*.sk3"))
            {
                fileList.Items.Add(Path.GetFileName(file));
            }
        }

        private void Browse(object sender, RoutedEventArgs e)
        {
            bool succeeded = false;
            // Delete sets succeeded. Nothing changes unless it reports success with at least one
            // file.
            string[] files = WinSkattMain.Instance.Delete(ref succeeded);
            if (!succeeded || files.Length == 0)
            {
                return;
            }
            // Only the first file's folder is listed. A chosen file in another folder, or one not
            // ending in .sk3, finds no entry and stays unselected.
            ListFiles(Path.GetDirectoryName(files[0]));
            foreach (string file in files)
            {
                if (fileList.Items.Contains(Path.GetFileName(file)))
                {
                    fileList.SelectedItems.Add(Path.GetFileName(file));
                }
            }
        }

        private void Remove(object sender, RoutedEventArgs e)
        {
            // The names are copied first because removing items from the list below changes
            // SelectedItems.
            List<string> names = new List<string>();
            foreach (string name in fileList.SelectedItems)
            {
                names.Add(name);
            }
            if (names.Count == 0)
            {
                return;
            }
            foreach (string name in names)
            {
                // Paths are compared in full form, ignoring case. With no open file the comparison
                // is against "", which never matches. A single match stops the whole removal
                // before anything is deleted.
                if (string.Equals(Path.GetFullPath(Path.Combine(folder, name)), WinSkattMain.Instance.FileName.Length == 0 ? "" : Path.GetFullPath(WinSkattMain.Instance.FileName), System.StringComparison.OrdinalIgnoreCase))
                {
                    QuickMessage.Show("Filen är öppen och kan inte tas bort. Stäng den först.", Title, QuickMessage.Type.OK, QuickMessage.Image.Warning, false);
                    return;
                }
            }
            // Only an explicit Yes goes on to delete.
            if (QuickMessage.Show("Vill du ta bort " + string.Join(", ", names) + "?", Title, QuickMessage.Type.YESNO, QuickMessage.Image.QUESTION, false) != QuickMessage.ReturnValue.Yes)
            {
                return;
            }
            foreach (string name in names)
            {
                // If File.Delete throws, the loop stops. Files handled before it are deleted and
                // gone from the list, while the failing file and the ones after it remain.
                File.Delete(Path.Combine(folder, name));
                fileList.Items.Remove(name);
            }
        }
    }
}
