using System.Windows;
using System.Windows.Controls;
using WinSkattFaab;
using WinSkattMainClass;

namespace WinSkattDialogs
{
    /// <summary>
    /// The acquisition of the active closely held company's shares: date of the first purchase,
    /// number of shares bought, the company's total at that time and the acquisition cost, which
    /// may be entered index-adjusted. OK stores them on the company; the return is then changed.
    /// </summary>
    public class FAABIndexUppraknat : Window
    {
        public static bool Cancel = true;

        private readonly ForetagFAAB ftg;
        private readonly TextBox tbDatum = new TextBox();
        private readonly TextBox tbAntal = new TextBox();
        private readonly TextBox tbAntalTotalt = new TextBox();
        private readonly TextBox tbAnskaffningskostnad = new TextBox();

        private FAABIndexUppraknat(ForetagFAAB ftg, bool readOnly)
        {
            this.ftg = ftg;
            DialogLayout.Setup(this, "Anskaffningsvärde, indexuppräknat - " + ftg.Namn);
            Grid grid = DialogLayout.Form();
            DialogLayout.Row(grid, "Datum för första förvärv", tbDatum).Text = ftg.KopDatumAktier;
            DialogLayout.Row(grid, "Antal aktier vid förvärvet", tbAntal).Text = ftg.KopArAntalAktier;
            DialogLayout.Row(grid, "Totalt antal aktier i bolaget", tbAntalTotalt).Text = ftg.KopArAntalAktierTotalt;
            DialogLayout.Row(grid, "Anskaffningskostnad", tbAnskaffningskostnad).Text = ftg.Anskaffningskostnad;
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
            new FAABIndexUppraknat(ftg, readOnly).ShowDialog();
        }

        private void Ok(object sender, RoutedEventArgs e)
        {
            if (!tbDatum.IsReadOnly)
            {
                ftg.KopDatumAktier = tbDatum.Text.Trim();
                ftg.KopArAntalAktier = tbAntal.Text.Trim();
                ftg.KopArAntalAktierTotalt = tbAntalTotalt.Text.Trim();
                ftg.Anskaffningskostnad = tbAnskaffningskostnad.Text.Trim();
                WinSkattMain.Instance.IsDirty = true;
            }
            Cancel = false;
            Close();
        }
    }
}
