using System.Windows;
using System.Windows.Controls;
using WinSkatt.Guides.SIE;
using WinSkattMainClass;

namespace WinSkatt.Guides.Ny
{
    /// <summary>
    /// Guide for a new return: the taxpayer's identity and financial year, which optional forms to
    /// add, and optionally a SIE file to start from. After ShowDialog the main window reads the
    /// choices and creates the forms (OnGuideNyClick); SetFTGInfo writes the identity into the
    /// return. Opening last year's return instead ends the guide with isOpenedLastYear set.
    /// </summary>
    public class GuideNy : Window
    {
        public bool finished = false;
        public bool isOpenedLastYear = false;
        public bool OkToLoadPageImportSie = true;

        public bool isFysiker
        {
            get { return cB_Fysiker.IsChecked == true || WinSkattMain.Instance.GetIsFysiker(tBoxOrgnr.Text); }
        }

        public bool isDelagareEnskild
        {
            get { return cB_DelagareEnskild.IsChecked == true; }
        }

        public bool isBPBF
        {
            get { return cB_BPBF.IsChecked == true; }
        }

        public GuideSieImport GuideSieImportSelectedRow = null;

        /// <summary>
        /// The SIE file whose account balances are imported, or null when none are.
        /// </summary>
        public GuideSieImport sieKontoImport = null;

        public TextBox tBoxOrgnr = new TextBox();
        public TextBox tBoxNamn = new TextBox();
        public TextBox tBoxInnevarandeRakenAr = new TextBox();
        public CheckBox cB_Fysiker;
        public CheckBox cB_DelagareEnskild;
        public CheckBox cB_BPBF;
        public CheckBox cB_K7;
        public CheckBox cB_K8;
        public CheckBox cB_BAA;
        public CheckBox cB_N3B;
        public CheckBox cB_N4;
        public CheckBox cB_N7;
        public CheckBox cB_Arsbokslut;
        public CheckBox cB_BN6;
        public CheckBox cB_KontoImport;

        private readonly ComboBox cbNeForm = new ComboBox();
        private readonly TextBlock tbSieFile = new TextBlock();
        private Button sieButton;

        public GuideNy(Window owner)
        {
            Owner = owner;
            Title = "Ny deklaration";
            Width = 560;
            SizeToContent = SizeToContent.Height;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            Grid grid = GuideLayout.Form();
            GuideLayout.Row(grid, "Person-/organisationsnummer", tBoxOrgnr);
            GuideLayout.Row(grid, "Namn", tBoxNamn);
            GuideLayout.Row(grid, "Räkenskapsår (ÅÅÅÅMMDD-ÅÅÅÅMMDD)", tBoxInnevarandeRakenAr);
            cB_Fysiker = GuideLayout.Check(grid, "Fysisk person");
            cB_DelagareEnskild = GuideLayout.Check(grid, "Delägare i enskild näringsverksamhet");
            cB_BPBF = GuideLayout.Check(grid, "Privatbostadsföretag (BPBF)");
            cB_K7 = GuideLayout.Check(grid, "K7 Fåmansföretag, delägare i handelsbolag");
            cB_K8 = GuideLayout.Check(grid, "K8 Fåmansföretag, andelar");
            cB_BAA = GuideLayout.Check(grid, "BAA Avyttring av kapitalplaceringar");
            cB_N3B = GuideLayout.Check(grid, "N3B Andel i handelsbolag");
            cB_N4 = GuideLayout.Check(grid, "N4 Avyttring av näringsfastighet");
            cB_N7 = GuideLayout.Check(grid, "N7 Avyttring av andelar i handelsbolag");
            sieButton = GuideLayout.Row(grid, "SIE-fil", GuideLayout.Button("Välj SIE-fil...", ChooseSieFile));
            GuideLayout.Row(grid, null, tbSieFile);
            cB_KontoImport = GuideLayout.Check(grid, "Importera kontosaldon från SIE-filen");
            cB_Arsbokslut = GuideLayout.Check(grid, "Årsbokslut (ej förenklat årsbokslut)");
            cB_Arsbokslut.IsChecked = true;
            cB_BN6 = GuideLayout.Check(grid, "Fyll i BN6 Räntefördelning och expansionsfond");
            cbNeForm.Items.Add("NE");
            cbNeForm.Items.Add("NEA");
            cbNeForm.SelectedIndex = 0;
            GuideLayout.Row(grid, "Blankett för näringsverksamhet", cbNeForm);

            Content = GuideLayout.Page(grid,
                GuideLayout.Button("Skapa", Finish),
                GuideLayout.Button("Öppna föregående års deklaration...", OpenLastYear),
                GuideLayout.Button("Avbryt", delegate { Close(); }));
        }

        /// <summary>
        /// The form a physical person's SIE accounts go to: 187 (NE) or 188 (NEA).
        /// </summary>
        public long GetFormNo
        {
            get { return cbNeForm.SelectedIndex == 1 ? 188 : 187; }
        }

        /// <summary>
        /// Starts the guide empty, proposing the calendar year of the income year.
        /// </summary>
        public void initGuide()
        {
            finished = false;
            isOpenedLastYear = false;
            GuideSieImportSelectedRow = null;
            sieKontoImport = null;
            tBoxInnevarandeRakenAr.Text = "20130101-20131231";
            EnableSieChoices();
            Loaded += delegate
            {
                EnableSieChoices();
                tBoxOrgnr.Focus();
            };
        }

        /// <summary>
        /// The SIE file and the choices that only its import reads are open only while the caller
        /// allows the SIE import.
        /// </summary>
        private void EnableSieChoices()
        {
            foreach (Control control in new Control[] { sieButton, cB_KontoImport, cB_Arsbokslut, cB_BN6, cbNeForm, cB_DelagareEnskild })
            {
                control.IsEnabled = OkToLoadPageImportSie;
            }
        }

        /// <summary>
        /// Writes the identity and financial year from the guide into the open return.
        /// </summary>
        public void SetFTGInfo()
        {
            WinSkattMain.Instance.BasInfo.PersonNo = tBoxOrgnr.Text.Trim();
            WinSkattMain.Instance.BasInfo.Name = tBoxNamn.Text.Trim();
            WinSkattMain.Instance.AppData.RakenAr = tBoxInnevarandeRakenAr.Text.Trim();
        }

        private void ChooseSieFile(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
            dialog.Filter = "SIE-filer (*.se;*.si;*.sie)|*.se;*.si;*.sie|Alla filer (*.*)|*.*";
            if (dialog.ShowDialog(this) != true)
            {
                return;
            }
            GuideSieImportSelectedRow = SieFileInfo.Read(dialog.FileName);
            tbSieFile.Text = GuideSieImportSelectedRow.Filnamn + " " + GuideSieImportSelectedRow.Namn;
            // The file names the company, so its number, name and year fill in empty fields.
            if (tBoxOrgnr.Text.Trim().Length == 0)
            {
                tBoxOrgnr.Text = GuideSieImportSelectedRow.Orgnr;
            }
            if (tBoxNamn.Text.Trim().Length == 0)
            {
                tBoxNamn.Text = GuideSieImportSelectedRow.Namn;
            }
            if (GuideSieImportSelectedRow.Räkenår.Length != 0)
            {
                tBoxInnevarandeRakenAr.Text = GuideSieImportSelectedRow.Räkenår;
            }
            cB_KontoImport.IsChecked = true;
        }

        private void Finish(object sender, RoutedEventArgs e)
        {
            string rakenAr = tBoxInnevarandeRakenAr.Text.Trim();
            string[] dates = rakenAr.Split('-');
            int start;
            int end;
            if (tBoxOrgnr.Text.Trim().Length == 0 || dates.Length != 2 || dates[0].Length != 8 || dates[1].Length != 8
                || !int.TryParse(dates[0], out start) || !int.TryParse(dates[1], out end) || end < start)
            {
                MessageBox.Show(this, "Ange person- eller organisationsnummer och räkenskapsår som ÅÅÅÅMMDD-ÅÅÅÅMMDD.", Title);
                return;
            }
            sieKontoImport = cB_KontoImport.IsChecked == true ? GuideSieImportSelectedRow : null;
            finished = true;
            Close();
        }

        /// <summary>
        /// Opens last year's return in place of a new one, as a file named at start is opened: a
        /// .dek3 file becomes a new, unnamed return for this year (RecreateFilePostProcessing).
        /// </summary>
        private void OpenLastYear(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
            dialog.Filter = "Deklarationsfiler (*.dek3;*.sk3)|*.dek3;*.sk3|Alla filer (*.*)|*.*";
            string folder = WinSkattMain.Instance.GetRegistry(@"Software\BL\BL Skatt\BL Skatt tax 2013\mappar\data").Read("data");
            if (!string.IsNullOrEmpty(folder) && System.IO.Directory.Exists(folder))
            {
                dialog.InitialDirectory = folder;
            }
            if (dialog.ShowDialog(this) != true)
            {
                return;
            }
            WinSkattMain.Instance.Open(dialog.FileName);
            isOpenedLastYear = true;
            finished = true;
            Close();
        }
    }
}
