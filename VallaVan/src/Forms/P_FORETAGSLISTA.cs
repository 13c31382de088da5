using System.Data;
using System.Windows.Controls;
using CommonWinSkattFunctions;
using CoreSharedResources.Dialogs;
using WinSkattFaab;
using WinSkattMainClass;

namespace Forms
{
    /// <summary>
    /// The list of the return's FÅAB companies (form 771), one row a company of ForetagListFAAB in
    /// its order. The context panel's buttons act on the company chosen in the list's grid.
    /// </summary>
    public class P_FORETAGSLISTA_1 : WinSkattGeneralFormWorksheet
    {
        public DataGrid MyMainDataGrid;

        public P_FORETAGSLISTA_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }

        public override int PreProcessForm()
        {
            MyMainDataGrid = null;
            if (Canvas != null)
            {
                foreach (object child in Canvas.Children)
                {
                    if (child is DataGrid)
                    {
                        MyMainDataGrid = (DataGrid)child;
                        break;
                    }
                }
            }
            DataTable foretag = new DataTable();
            foretag.Columns.Add("Namn");
            foretag.Columns.Add("Organisationsnummer");
            foreach (ForetagFAAB ftg in WinSkattMain.Instance.ForetagListFAAB)
                foretag.Rows.Add(ftg.Namn, ftg.OrgNr);
            MyMainDataGrid.ItemsSource = foretag.DefaultView;
            return base.PreProcessForm();
        }

        /// <summary>
        /// A new company, through the licence check as the ribbon's Nytt företag.
        /// </summary>
        public void ForetagsListaNy()
        {
            WinSkattMain.Instance.NewRedigeraForetagFAAB(null);
        }

        /// <summary>
        /// Makes the chosen company the active one and shows its dividend calculation.
        /// </summary>
        public void ForetagsListaValj()
        {
            ForetagFAAB ftg = Aktivera();
            if (ftg != null)
                WinSkattMain.Instance.ShowForm(772, ftg.MultNo);
        }

        /// <summary>
        /// Edits the chosen company in the company guide.
        /// </summary>
        public void ForetagsListaRedigera()
        {
            ForetagFAAB ftg = Aktivera();
            if (ftg != null)
                WinSkattMain.Instance.NewRedigeraForetagFAAB(ftg);
        }

        /// <summary>
        /// Removes the chosen company and the forms that carry its number, once the user confirms,
        /// as the overview asks before it removes a form.
        /// </summary>
        public void ForetagsListaTaBort()
        {
            if (MyMainDataGrid.SelectedIndex < 0)
                return;
            string message = "Är du säker på att du vill ta bort företaget och dess blanketter?";
            if (QuickMessage.Show(message, message, QuickMessage.Type.CONFIRMATION, QuickMessage.Image.WARNING) != QuickMessage.ReturnValue.Yes)
                return;
            WinSkattMain main = WinSkattMain.Instance;
            ForetagFAAB ftg = main.ForetagListFAAB[MyMainDataGrid.SelectedIndex];
            foreach (long formNo in new long[] { 772, 774, 775, 778, 779, 781, 782, 783, 785, 786, 787 })
            {
                main.DeleteFormFAAB(formNo, ftg.MultNo);
                main.DeleteTabItemToWorksheet(formNo, ftg.MultNo, "form_tab");
            }
            main.ForetagListFAAB.Remove(ftg);
            if (main.ActiveForetagFAAB == ftg)
                main.ActiveForetagFAAB = null;
            WinSkatt.WinSkattMainWindow.InitFaabMenuChoices(main.ActiveForetagFAAB);
            PreProcessForm();
        }

        /// <summary>
        /// The chosen company becomes the active one, the others inactive, as GotoUTD does.
        /// </summary>
        private ForetagFAAB Aktivera()
        {
            if (MyMainDataGrid.SelectedIndex < 0)
                return null;
            WinSkattMain main = WinSkattMain.Instance;
            ForetagFAAB valt = main.ForetagListFAAB[MyMainDataGrid.SelectedIndex];
            foreach (ForetagFAAB ftg in main.ForetagListFAAB)
                ftg.IsActiveftg = ftg == valt;
            main.ActiveForetagFAAB = valt;
            WinSkatt.WinSkattMainWindow.InitFaabMenuChoices(valt);
            return valt;
        }
    }
}
