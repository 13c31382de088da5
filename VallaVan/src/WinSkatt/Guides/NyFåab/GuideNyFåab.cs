using System.Windows;
using System.Windows.Controls;
using WinSkattFaab;
using WinSkattMainClass;

namespace WinSkatt.Guides.NyFåab
{
    /// <summary>
    /// Guide for a new or edited closely held company (FÅAB): name and number, the first purchase
    /// of shares, or start values entered by hand under the simplification rule, and the bases
    /// for substance value and taxed equity. The caller copies the fields into ftg when finished
    /// is set; an import from last year's file ends the guide with isImportLastYear set instead.
    /// </summary>
    public class GuideNyFåab : Window
    {
        public bool finished = false;
        public bool isImportLastYear = false;
        public ForetagFAAB ftg = null;

        public TextBox tb_Name = new TextBox();
        public TextBox tb_Org = new TextBox();
        public TextBox tb_DateForvarvForsta = new TextBox();
        public TextBox tb_AntalForvarv = new TextBox();
        public TextBox tb_AntalTotaltVidForvarv = new TextBox();
        public TextBox tb_Anskaffningskostnad = new TextBox();
        public CheckBox cb_Forenklad;
        public TextBox tbSubstansunderlag = new TextBox();
        public TextBox tbSubstansAlternativtFVarde = new TextBox();
        public TextBox tBoxEKUnderlag = new TextBox();

        public string manuellIngangInkomstAr = "";
        public string manuellIngangDittAntalaktier = "";
        public string manuellIngangTotaltAntalaktier = "";
        public string manuellIngangOmkostnadsbelopp = "";
        public string manuellIngangUtdelningsutrymme = "";
        public string manuellIngangSkillnadsbelopp = "";

        private readonly TextBox tbManuellInkomstAr = new TextBox();
        private readonly TextBox tbManuellDittAntal = new TextBox();
        private readonly TextBox tbManuellTotaltAntal = new TextBox();
        private readonly TextBox tbManuellOmkostnadsbelopp = new TextBox();
        private readonly TextBox tbManuellUtdelningsutrymme = new TextBox();
        private readonly TextBox tbManuellSkillnadsbelopp = new TextBox();
        private readonly GroupBox gbManuell = new GroupBox();

        public GuideNyFåab(Window owner)
        {
            Owner = owner;
            Title = "Fåmansföretag";
            Width = 520;
            SizeToContent = SizeToContent.Height;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            Grid grid = GuideLayout.Form();
            GuideLayout.Row(grid, "Företagets namn", tb_Name);
            GuideLayout.Row(grid, "Organisationsnummer", tb_Org);
            GuideLayout.Row(grid, "Datum för första förvärv", tb_DateForvarvForsta);
            GuideLayout.Row(grid, "Antal aktier vid förvärvet", tb_AntalForvarv);
            GuideLayout.Row(grid, "Totalt antal aktier i bolaget", tb_AntalTotaltVidForvarv);
            GuideLayout.Row(grid, "Anskaffningskostnad", tb_Anskaffningskostnad);
            cb_Forenklad = GuideLayout.Check(grid, "Ange ingående värden manuellt");
            cb_Forenklad.Checked += delegate { gbManuell.Visibility = Visibility.Visible; };
            cb_Forenklad.Unchecked += delegate { gbManuell.Visibility = Visibility.Collapsed; };

            Grid manuell = GuideLayout.Form();
            GuideLayout.Row(manuell, "Inkomstår", tbManuellInkomstAr);
            GuideLayout.Row(manuell, "Ditt antal aktier", tbManuellDittAntal);
            GuideLayout.Row(manuell, "Totalt antal aktier", tbManuellTotaltAntal);
            GuideLayout.Row(manuell, "Omkostnadsbelopp", tbManuellOmkostnadsbelopp);
            GuideLayout.Row(manuell, "Sparat utdelningsutrymme", tbManuellUtdelningsutrymme);
            GuideLayout.Row(manuell, "Skillnadsbelopp", tbManuellSkillnadsbelopp);
            gbManuell.Header = "Ingående värden";
            gbManuell.Content = manuell;
            gbManuell.Visibility = Visibility.Collapsed;
            GuideLayout.Row(grid, null, gbManuell);

            GuideLayout.Row(grid, "Substansunderlag", tbSubstansunderlag);
            GuideLayout.Row(grid, "Alternativt förmögenhetsvärde", tbSubstansAlternativtFVarde);
            GuideLayout.Row(grid, "Underlag beskattat eget kapital", tBoxEKUnderlag);
            // The salary basis is kept on the company's form and entered in its own dialog, which
            // reckons it for the salaries of 2013 only.
            GuideLayout.Row(grid, null, GuideLayout.Button("Löneunderlag...", delegate { WinSkattDialogs.FAAB48Loneunderlag.Open(2013); }));

            Content = GuideLayout.Page(grid,
                GuideLayout.Button("OK", Finish),
                GuideLayout.Button("Importera från föregående år...", ImportLastYear),
                GuideLayout.Button("Avbryt", delegate { Close(); }));
        }

        /// <summary>
        /// The multiple number of the company's forms: the company's own, or for a new company the
        /// one its forms were just created with (the highest of form 774).
        /// </summary>
        public long ftgMultNo
        {
            get { return ftg != null && ftg.MultNo != 0 ? ftg.MultNo : WinSkattMain.Instance.AnyForm.GetLastMultNoInForm(774); }
        }

        /// <summary>
        /// A new company (ftg null) starts with empty fields and placeholder texts; an existing
        /// one shows its values.
        /// </summary>
        public void initGuide(ForetagFAAB foretag)
        {
            finished = false;
            isImportLastYear = false;
            ftg = foretag ?? new ForetagFAAB();
            if (foretag == null)
            {
                tb_Org.Text = "XXXXXX-XXXX";
                tb_DateForvarvForsta.Text = "ÅÅÅÅ-MM-DD";
                return;
            }
            tb_Name.Text = ftg.Namn;
            tb_Org.Text = ftg.OrgNr;
            tb_DateForvarvForsta.Text = ftg.KopDatumAktier;
            tb_AntalForvarv.Text = ftg.KopArAntalAktier;
            tb_AntalTotaltVidForvarv.Text = ftg.KopArAntalAktierTotalt;
            tb_Anskaffningskostnad.Text = ftg.Anskaffningskostnad;
            cb_Forenklad.IsChecked = ftg.ManuellIngang;
            tbManuellInkomstAr.Text = ftg.ManuellIngangInkomstAr;
            tbManuellDittAntal.Text = ftg.ManuellIngangDittAntalAktier;
            tbManuellTotaltAntal.Text = ftg.ManuellIngangTotaltAntalAktier;
            tbManuellOmkostnadsbelopp.Text = ftg.ManuellIngangOmkostnadsbelopp;
            tbManuellUtdelningsutrymme.Text = ftg.ManuellIngangUtdelningsutrymme;
            tbManuellSkillnadsbelopp.Text = ftg.ManuellIngangSkillnadsbelopp;
            tbSubstansunderlag.Text = ftg.Substansunderlag;
            tbSubstansAlternativtFVarde.Text = ftg.AlternativtFVarde;
            tBoxEKUnderlag.Text = ftg.KapUnderlagForeKorr;
        }

        /// <summary>
        /// Opens the guide for a company at one of its parts ("PageUttagenUtdelning",
        /// "PageLöneunderlag", "PageEK", "PageSubstans"): the field of that part gets the focus.
        /// </summary>
        public void initGuide(ForetagFAAB foretag, string page)
        {
            initGuide(foretag);
            TextBox first = tb_Name;
            switch (page)
            {
                case "PageEK":
                    first = tBoxEKUnderlag;
                    break;
                case "PageSubstans":
                    first = tbSubstansunderlag;
                    break;
                case "PageUttagenUtdelning":
                case "PageLöneunderlag":
                    first = tb_Anskaffningskostnad;
                    break;
            }
            Loaded += delegate { first.Focus(); };
        }

        private void Finish(object sender, RoutedEventArgs e)
        {
            if (tb_Name.Text.Trim().Length == 0)
            {
                MessageBox.Show(this, "Ange företagets namn.", Title);
                return;
            }
            manuellIngangInkomstAr = tbManuellInkomstAr.Text.Trim();
            manuellIngangDittAntalaktier = tbManuellDittAntal.Text.Trim();
            manuellIngangTotaltAntalaktier = tbManuellTotaltAntal.Text.Trim();
            manuellIngangOmkostnadsbelopp = tbManuellOmkostnadsbelopp.Text.Trim();
            manuellIngangUtdelningsutrymme = tbManuellUtdelningsutrymme.Text.Trim();
            manuellIngangSkillnadsbelopp = tbManuellSkillnadsbelopp.Text.Trim();
            finished = true;
            Close();
        }

        private void ImportLastYear(object sender, RoutedEventArgs e)
        {
            if (WinSkattMain.Instance.ImportFAAB())
            {
                isImportLastYear = true;
                finished = true;
                Close();
            }
        }
    }
}
