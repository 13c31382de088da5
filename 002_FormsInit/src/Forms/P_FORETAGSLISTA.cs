using System.Windows.Controls;
using CommonWinSkattFunctions;

namespace Forms
{
    /// <summary>
    /// The list of companies (form 771). The context panel's buttons act on the list's grid.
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
            return base.PreProcessForm();
        }

        /// <summary>
        /// Adds an empty row to the list and puts the focus on it.
        /// </summary>
        public void ForetagsListaNy()
        {
            if (MyMainDataGrid == null || !MyMainDataGrid.CanUserAddRows)
                return;
            MyMainDataGrid.SelectedIndex = MyMainDataGrid.Items.Count - 1;
            MyMainDataGrid.Focus();
        }

        /// <summary>
        /// Keeps the selected row as the chosen company.
        /// </summary>
        public void ForetagsListaValj()
        {
            if (MyMainDataGrid != null)
                MyMainDataGrid.CommitEdit(DataGridEditingUnit.Row, true);
        }

        /// <summary>
        /// Opens the selected row for editing.
        /// </summary>
        public void ForetagsListaRedigera()
        {
            if (MyMainDataGrid != null && MyMainDataGrid.SelectedItem != null)
                MyMainDataGrid.BeginEdit();
        }

        /// <summary>
        /// Removes the selected row from the list.
        /// </summary>
        public void ForetagsListaTaBort()
        {
            if (MyMainDataGrid == null || MyMainDataGrid.SelectedItem == null)
                return;
            System.Data.DataRowView row = MyMainDataGrid.SelectedItem as System.Data.DataRowView;
            if (row != null)
                row.Delete();
        }
    }
}
