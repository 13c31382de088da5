/*
 * Builds in code a dialog that lists SIE files with their company details and lets the user pick
 * one to import and the form its accounts go to. Rows come from the folder read from the settings
 * (SieImportStandard) or from the folder of a file picked in the open dialog (Browse), and both go
 * through ListFiles, which reads each file's header lines with SieFileInfo.Read. Each selection
 * change, made by hand or by Browse, runs SelectRow through the list's SelectionChanged event.
 * SelectRow stores the row, sets the BAS 96 box from the file's chart type and proposes a form.
 * Finish will not close the dialog until a row is chosen.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using WinSkatt.Guides.Ny;
using WinSkattMainClass;

namespace WinSkatt.Guides.SIE
{
    /// <summary>
    /// Guide for importing a SIE file into the open return: the user picks a file from the SIE
    /// folder (or browses for one), the form the accounts go to and what else to import. After
    /// ShowDialog, finished and filNamn tell whether and what to import; GetFormNo is the chosen
    /// form, or 0 when only BN6 or BNE is to be filled.
    /// </summary>
    public class GuideSIE : Window
    {
        /// <summary>
        /// Settings key whose "sie" value SieImportStandard reads as the folder to list.
        /// </summary>
        private const string SieFolderKey = @"SOFTWARE\BL\BL Skatt\BL Skatt besk 2013\mappar\sie";

        /// <summary>
        /// Set to true only by Finish, and cleared again by initGuide.
        /// </summary>
        public bool finished = false;
        /// <summary>
        /// Full path of the chosen file, copied by Finish from the selected row's FilePath.
        /// </summary>
        public string filNamn = "";
        /// <summary>
        /// True when the selected file's #KPTYP value is exactly "BAS96". When the selection is
        /// cleared it keeps its last value.
        /// </summary>
        public bool selectedFileIsBas96 = false;
        /// <summary>
        /// The row behind the list's selection, or null. Finish refuses to close while it is null.
        /// </summary>
        public GuideSieImport GuideSieImportSelectedRow = null;

        /// <summary>
        /// Created and placed in the constructor by GuideLayout.Check. SelectRow ticks or clears
        /// the BAS 96 box, and the user can change any box afterwards.
        /// </summary>
        public CheckBox cB_Arsbokslut;
        public CheckBox cB_Bas96;
        public CheckBox cB_BN6;
        public CheckBox cB_BNE;

        private readonly ListView fileList = new ListView();
        private readonly ComboBox cbForm = new ComboBox();
        private string mode = "";

        /// <summary>
        /// The forms accounts can be imported to, as (text, form number).
        /// </summary>
        private static readonly KeyValuePair<string, long>[] TargetForms =
        {
            new KeyValuePair<string, long>("R2 Räkenskapsschema aktiebolag", 136),
            new KeyValuePair<string, long>("R3 Räkenskapsschema ideella föreningar m.fl.", 191),
            new KeyValuePair<string, long>("R4 Räkenskapsschema handelsbolag", 141),
            new KeyValuePair<string, long>("NE Näringsverksamhet", 187),
            new KeyValuePair<string, long>("NEA Näringsverksamhet, aktiv", 188),
            new KeyValuePair<string, long>("Ingen blankett (endast BN6/BNE)", 0)
        };

        public GuideSIE(Window owner)
        {
            Owner = owner;
            Title = "Importera SIE";
            Width = 640;
            Height = 520;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            GridView view = new GridView();
            // Each column binds to a property of GuideSieImport by its name, so these binding
            // paths must match the properties SieFileInfo.Read fills.
            view.Columns.Add(new GridViewColumn { Header = "Företag", DisplayMemberBinding = new System.Windows.Data.Binding("Namn") });
            view.Columns.Add(new GridViewColumn { Header = "Orgnr", DisplayMemberBinding = new System.Windows.Data.Binding("Orgnr") });
            view.Columns.Add(new GridViewColumn { Header = "Räkenskapsår", DisplayMemberBinding = new System.Windows.Data.Binding("Räkenår") });
            view.Columns.Add(new GridViewColumn { Header = "Filnamn", DisplayMemberBinding = new System.Windows.Data.Binding("Filnamn") });
            view.Columns.Add(new GridViewColumn { Header = "Fildatum", DisplayMemberBinding = new System.Windows.Data.Binding("Fildatum") });
            fileList.View = view;
            fileList.Height = 220;
            // Every selection change goes through SelectRow, including the one Browse makes in
            // code and the loss of selection when ListFiles clears the list. In those cases the
            // item is null when nothing is selected.
            fileList.SelectionChanged += delegate { SelectRow(fileList.SelectedItem as GuideSieImport); };

            foreach (KeyValuePair<string, long> form in TargetForms)
            {
                cbForm.Items.Add(form.Key);
            }
            // The combo box holds only the texts, in TargetForms order, so GetFormNo can use its
            // index to find the form number. Index 0 proposes R2 until a selected row says
            // otherwise.
            cbForm.SelectedIndex = 0;

            Grid grid = GuideLayout.Form();
            GuideLayout.Row(grid, "SIE-filer", fileList);
            GuideLayout.Row(grid, null, GuideLayout.Button("Bläddra...", Browse));
            GuideLayout.Row(grid, "Importera till", cbForm);
            cB_Arsbokslut = GuideLayout.Check(grid, "Årsbokslut (ej förenklat årsbokslut)");
            // Årsbokslut starts ticked. The other three boxes start clear.
            cB_Arsbokslut.IsChecked = true;
            cB_Bas96 = GuideLayout.Check(grid, "Kontoplan enligt BAS 96");
            cB_BN6 = GuideLayout.Check(grid, "Fyll i BN6 Räntefördelning och expansionsfond");
            cB_BNE = GuideLayout.Check(grid, "Fyll i BNE Beräkningsbilaga till NE/NEA");

            // Importera runs Finish. Avbryt closes the dialog with finished still false.
            Content = GuideLayout.Page(grid,
                GuideLayout.Button("Importera", Finish),
                GuideLayout.Button("Avbryt", delegate { Close(); }));
        }

        public long GetFormNo
        {
            // SelectedIndex is -1 when nothing is selected, and that gives 0, the same number as
            // the no-form entry. Example: index 3 gives 187, the NE form.
            get { return cbForm.SelectedIndex < 0 ? 0 : TargetForms[cbForm.SelectedIndex].Value; }
        }

        /// <summary>
        /// Sets the guide's purpose, shown in its title (for example "ImportSIE").
        /// </summary>
        public void initGuide(string guideMode)
        {
            // Clears the outcome before the dialog is shown. The listed files and the selected row
            // are left as they are.
            mode = guideMode;
            finished = false;
            filNamn = "";
            if (mode == "ImportSIE")
            {
                Title = "Importera SIE";
            }
        }

        /// <summary>
        /// The standard import: lists the SIE files of the SIE folder the settings name.
        /// </summary>
        public void SieImportStandard(object sender, RoutedEventArgs e)
        {
            // If the value read is null, empty or not an existing folder, ListFiles leaves the
            // list empty.
            string folder = WinSkattMain.Instance.GetRegistry(SieFolderKey).Read("sie");
            ListFiles(folder);
        }

        private void ListFiles(string folder)
        {
            // Cleared first, so a second call replaces the rows instead of adding to them.
            // Clearing also drops any selection, which resets the selected row through SelectRow.
            fileList.Items.Clear();
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
            {
                return;
            }
            foreach (string file in Directory.GetFiles(folder))
            {
                // The extension is compared in lower case, so ".SIE" and ".Se" files are listed
                // too. All other files in the folder are ignored.
                string extension = Path.GetExtension(file).ToLowerInvariant();
                if (extension == ".se" || extension == ".si" || extension == ".sie")
                {
                    try
                    {
                        // A file whose reading throws an IOException is left out and the listing
                        // goes on. Other exceptions from Read are not caught here.
                        fileList.Items.Add(SieFileInfo.Read(file));
                    }
                    catch (IOException)
                    {
                    }
                }
            }
        }

        private void Browse(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
            // The second filter lets any file be chosen, but ListFiles lists only .se, .si and
            // .sie files, so any other file gets no row and no selection.
            dialog.Filter = "SIE-filer (*.se;*.si;*.sie)|*.se;*.si;*.sie|Alla filer (*.*)|*.*";
            if (dialog.ShowDialog(this) == true)
            {
                // Lists the whole folder of the chosen file and then looks for its row. The match
                // is an exact, case-sensitive string comparison against the path
                // Directory.GetFiles gave to Read.
                ListFiles(Path.GetDirectoryName(dialog.FileName));
                foreach (GuideSieImport row in fileList.Items)
                {
                    if (row.FilePath == dialog.FileName)
                    {
                        // Setting SelectedItem raises SelectionChanged, which runs SelectRow for
                        // this row.
                        fileList.SelectedItem = row;
                    }
                }
            }
        }

        /// <summary>
        /// Takes a file's details and proposes the form that fits the declaration type of its
        /// organisation number.
        /// </summary>
        private void SelectRow(GuideSieImport row)
        {
            // Stored even when null, so clearing the selection makes Finish ask for a file again.
            GuideSieImportSelectedRow = row;
            if (row == null)
            {
                return;
            }
            // The match is exact and case-sensitive. A file without #KPTYP has "" here and counts
            // as not BAS 96.
            selectedFileIsBas96 = row.KontoplanTyp == "BAS96";
            cB_Bas96.IsChecked = selectedFileIsBas96;
            // Only three declaration types change the proposal; for any other, the form chosen
            // before stays. The indexes follow TargetForms (3 is NE, 0 is R2, 2 is R4), so
            // reordering that array means changing these too.
            switch (WinSkattMain.GetTypeOfDeclaration(row.Orgnr))
            {
                case WinSkattMain.DeclarationType.P1:
                    cbForm.SelectedIndex = 3;
                    break;
                case WinSkattMain.DeclarationType.P2:
                    cbForm.SelectedIndex = 0;
                    break;
                case WinSkattMain.DeclarationType.P4:
                    cbForm.SelectedIndex = 2;
                    break;
            }
        }

        private void Finish(object sender, RoutedEventArgs e)
        {
            // Without a row, the dialog stays open with a message and finished stays false.
            if (GuideSieImportSelectedRow == null)
            {
                MessageBox.Show(this, "Välj en SIE-fil.", Title);
                return;
            }
            // The outcome is set before Close, so it is in place when ShowDialog returns to the
            // caller.
            filNamn = GuideSieImportSelectedRow.FilePath;
            finished = true;
            Close();
        }
    }
}
