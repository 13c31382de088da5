using System.Data;
using CommonWinSkattFunctions;
using WinSkattMainClass;

namespace Forms
{
    /// <summary>
    /// The SRU check (form 800): the SruKontroll table lists the accounts with their SRU codes.
    /// The context panel chooses which rows the report uses.
    /// </summary>
    public class P_SRUKONTROLL_1 : WinSkattGeneralFormWorksheet
    {
        /// <summary>
        /// True when the report takes only the rows shown for the current form, false when it
        /// takes all rows.
        /// </summary>
        public bool UseCurrentRows;

        public P_SRUKONTROLL_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }

        public void UseCurrentRowsSRURapport()
        {
            UseCurrentRows = true;
            SruKontrollUpdateForm();
        }

        public void UseAllSRURapports()
        {
            UseCurrentRows = false;
            SruKontrollUpdateForm();
        }

        /// <summary>
        /// Reads the table again and shows it on the page.
        /// </summary>
        public void SruKontrollUpdateForm()
        {
            DataTable table = WinSkattMain.Instance.TableModel.GetTable("SruKontroll");
            if (table != null)
                table.AcceptChanges();
            UpdateCtrls();
        }
    }
}
