using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using CoreUtilities;

namespace WinSkattDialogs
{
    /// <summary>
    /// The SRU import guide: a folder holding BLANKETTER.SRU, and the return in it to import
    /// (the organisation or personal number of its #IDENTITET lines and the name of its #NAMN
    /// lines). After InitGuide returns, openPath is the folder ("" when cancelled), oppna is set
    /// when the user chose to open, and orgNoToOpen and nameToOpen name the return. The chosen
    /// folder is remembered under regKeyInne.
    /// </summary>
    public class ImportSRU : Window
    {
        public string regKeyInne = "";
        public string regKeySettings = "";
        public string openPath = "";
        public bool oppna = false;
        public string orgNoToOpen = "";
        public string nameToOpen = "";

        private readonly TextBox tbPath = new TextBox();
        private readonly ListBox list = new ListBox();

        public ImportSRU()
        {
            DialogLayout.Setup(this, "Importera SRU-fil");
            list.Height = 200;
            list.MouseDoubleClick += delegate { Open(null, null); };
            tbPath.IsReadOnly = true;
            Grid grid = DialogLayout.Form();
            DialogLayout.Row(grid, "Mapp", tbPath);
            DialogLayout.Row(grid, null, list);
            Content = DialogLayout.Page(grid, DialogLayout.Button("Bläddra...", Browse), DialogLayout.Button("Öppna", Open, true),
                DialogLayout.Button("Avbryt", null, false, true));
        }

        /// <summary>
        /// Shows the returns of the folder and waits until the user opens one or cancels.
        /// </summary>
        public void InitGuide(string path, RoutedEventArgs e)
        {
            openPath = "";
            oppna = false;
            ShowFolder(path);
            ShowDialog();
        }

        private void ShowFolder(string path)
        {
            tbPath.Text = path ?? "";
            list.Items.Clear();
            string file = FindBlanketter(tbPath.Text);
            if (file == null)
            {
                return;
            }
            List<string> seen = new List<string>();
            string identity = null;
            foreach (string line in File.ReadAllLines(file, Encoding.GetEncoding("ISO-8859-1")))
            {
                string text = line.Trim();
                if (text.StartsWith("#IDENTITET "))
                {
                    string[] parts = text.Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
                    identity = parts.Length > 1 ? parts[1] : "";
                }
                else if (text.StartsWith("#NAMN ") && identity != null)
                {
                    string name = text.Substring(6).Trim();
                    if (!seen.Contains(identity + " " + name))
                    {
                        seen.Add(identity + " " + name);
                        list.Items.Add(new ListBoxItem { Content = identity + "  " + name, Tag = new string[] { identity, name } });
                    }
                    identity = null;
                }
            }
            if (list.Items.Count > 0)
            {
                list.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The BLANKETTER.SRU of the folder in any casing, or null.
        /// </summary>
        private static string FindBlanketter(string folder)
        {
            if (folder.Length == 0 || !Directory.Exists(folder))
            {
                return null;
            }
            foreach (string file in Directory.GetFiles(folder))
            {
                if (string.Equals(Path.GetFileName(file), "BLANKETTER.SRU", System.StringComparison.OrdinalIgnoreCase))
                {
                    return file;
                }
            }
            return null;
        }

        private void Browse(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog();
            dlg.SelectedPath = tbPath.Text;
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                ShowFolder(dlg.SelectedPath);
            }
        }

        private void Open(object sender, RoutedEventArgs e)
        {
            ListBoxItem item = list.SelectedItem as ListBoxItem;
            if (item == null)
            {
                return;
            }
            string[] identity = (string[])item.Tag;
            orgNoToOpen = identity[0];
            nameToOpen = identity[1];
            openPath = tbPath.Text;
            oppna = true;
            if (regKeyInne.Length != 0)
            {
                ModifyRegistry reg = new ModifyRegistry();
                reg.BaseRegistryKey = Microsoft.Win32.Registry.CurrentUser;
                reg.SubKey = regKeyInne;
                reg.Write("importsrupath", openPath);
            }
            Close();
        }
    }
}
