using CommonWinSkattFunctions;

namespace Forms
{
    /// <summary>
    /// Base information of the company, shown as a dialog. Cancel stays true from the moment
    /// the page is shown until its values are kept (PostProcessForm), so a caller that opened
    /// the dialog can tell whether to take the values over.
    /// </summary>
    public class P_FTGSBASUPPG_1 : WinSkattGeneralFormWorksheet
    {
        public static bool Cancel = true;

        public P_FTGSBASUPPG_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }

        public override int PreProcessForm()
        {
            Cancel = true;
            return base.PreProcessForm();
        }

        public override int PostProcessForm()
        {
            Cancel = false;
            return base.PostProcessForm();
        }
    }
}
