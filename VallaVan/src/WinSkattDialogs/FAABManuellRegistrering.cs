using System.Windows;
using System.Windows.Controls;
using WinSkattFaab;
using WinSkattMainClass;

namespace WinSkattDialogs
{
    /// <summary>
    /// The opening values of the active closely held company entered by hand (the manual entry
    /// of ForetagFAAB): income year, the holder's and the company's number of shares, cost base,
    /// saved dividend allowance and difference amount. OK stores them and marks the company as
    /// entered by hand; the return is then changed.
    /// </summary>
    public class FAABManuellRegistrering : Window
    {
        public static bool Cancel = true;

        private readonly ForetagFAAB ftg;
        private readonly TextBox tbInkomstAr = new TextBox();
        private readonly TextBox tbDittAntal = new TextBox();
        private readonly TextBox tbTotaltAntal = new TextBox();
        private readonly TextBox tbOmkostnadsbelopp = new TextBox();
        private readonly TextBox tbUtdelningsutrymme = new TextBox();
        private readonly TextBox tbSkillnadsbelopp = new TextBox();

        private FAABManuellRegistrering(ForetagFAAB ftg, bool readOnly)
        {
            this.ftg = ftg;
            DialogLayout.Setup(this, "Ingående värden - " + ftg.Namn);
            Grid grid = DialogLayout.Form();
            DialogLayout.Row(grid, "Inkomstår", tbInkomstAr).Text = ftg.ManuellIngangInkomstAr;
            DialogLayout.Row(grid, "Ditt antal aktier", tbDittAntal).Text = ftg.ManuellIngangDittAntalAktier;
            DialogLayout.Row(grid, "Totalt antal aktier", tbTotaltAntal).Text = ftg.ManuellIngangTotaltAntalAktier;
            DialogLayout.Row(grid, "Omkostnadsbelopp", tbOmkostnadsbelopp).Text = ftg.ManuellIngangOmkostnadsbelopp;
            DialogLayout.Row(grid, "Sparat utdelningsutrymme", tbUtdelningsutrymme).Text = ftg.ManuellIngangUtdelningsutrymme;
            DialogLayout.Row(grid, "Skillnadsbelopp", tbSkillnadsbelopp).Text = ftg.ManuellIngangSkillnadsbelopp;
            foreach (UIElement child in grid.Children)
            {
                if (child is TextBox)
                {
                    ((TextBox)child).IsReadOnly = readOnly;
                }
            }
            Content = DialogLayout.Page(grid, DialogLayout.Button("OK", Ok, true), DialogLayout.Button("Avbryt", null, false, true));
        }

        /// <summary>
        /// Shows the values of the active company, only to be read when readOnly is set. Nothing
        /// opens while no company is active.
        /// </summary>
        public static void Open(bool readOnly)
        {
            Cancel = true;
            ForetagFAAB ftg = WinSkattMain.Instance.ActiveForetagFAAB;
            if (ftg == null)
            {
                return;
            }
            new FAABManuellRegistrering(ftg, readOnly).ShowDialog();
        }

        private void Ok(object sender, RoutedEventArgs e)
        {
            if (!tbInkomstAr.IsReadOnly)
            {
                ftg.ManuellIngang = true;
                ftg.ManuellIngangInkomstAr = tbInkomstAr.Text.Trim();
                ftg.ManuellIngangDittAntalAktier = tbDittAntal.Text.Trim();
                ftg.ManuellIngangTotaltAntalAktier = tbTotaltAntal.Text.Trim();
                ftg.ManuellIngangOmkostnadsbelopp = tbOmkostnadsbelopp.Text.Trim();
                ftg.ManuellIngangUtdelningsutrymme = tbUtdelningsutrymme.Text.Trim();
                ftg.ManuellIngangSkillnadsbelopp = tbSkillnadsbelopp.Text.Trim();
                WinSkattMain.Instance.IsDirty = true;
            }
            Cancel = false;
            Close();
        }
    }
}
