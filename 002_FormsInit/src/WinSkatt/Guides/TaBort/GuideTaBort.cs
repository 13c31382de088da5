using System.IO;
using System.Windows;
using System.Windows.Controls;
using CoreSharedResources.Dialogs;
using WinSkattMainClass;

namespace WinSkatt.Guides.TaBort
{
    /// <summary>
    /// Guide for deleting returns: lists the return files (.sk3) of the data folder, or of a
    /// folder the user browses to, and deletes the chosen one after confirmation. The return that
    /// is open cannot be deleted.
    /// </summary>
    public class GuideTaBort : Window
    {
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
            content.Children.Add(fileList);
            Content = GuideLayout.Page(content,
                GuideLayout.Button("Ta bort", Remove),
                GuideLayout.Button("Stäng", delegate { Close(); }));

            ListFiles(WinSkattMain.Instance.GetRegistry(DataFolderKey).Read("data"));
        }

        private void ListFiles(string path)
        {
            folder = path ?? "";
            fileList.Items.Clear();
            if (folder.Length == 0 || !Directory.Exists(folder))
            {
                return;
            }
            foreach (string file in Directory.GetFiles(folder, "*.sk3"))
            {
                fileList.Items.Add(Path.GetFileName(file));
            }
        }

        private void Browse(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
            dialog.Filter = "Deklarationsfiler (*.sk3)|*.sk3";
            if (folder.Length != 0 && Directory.Exists(folder))
            {
                dialog.InitialDirectory = folder;
            }
            if (dialog.ShowDialog(this) == true)
            {
                ListFiles(Path.GetDirectoryName(dialog.FileName));
                fileList.SelectedItem = Path.GetFileName(dialog.FileName);
            }
        }

        private void Remove(object sender, RoutedEventArgs e)
        {
            string name = fileList.SelectedItem as string;
            if (name == null)
            {
                return;
            }
            string path = Path.Combine(folder, name);
            if (string.Equals(Path.GetFullPath(path), WinSkattMain.Instance.FileName.Length == 0 ? "" : Path.GetFullPath(WinSkattMain.Instance.FileName), System.StringComparison.OrdinalIgnoreCase))
            {
                QuickMessage.Show("Filen är öppen och kan inte tas bort. Stäng den först.", Title, QuickMessage.Type.OK, QuickMessage.Image.Warning, false);
                return;
            }
            if (QuickMessage.Show("Vill du ta bort " + name + "?", Title, QuickMessage.Type.YESNO, QuickMessage.Image.QUESTION, false) != QuickMessage.ReturnValue.Yes)
            {
                return;
            }
            File.Delete(path);
            fileList.Items.Remove(name);
        }
    }
}
