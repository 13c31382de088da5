using CommonWinSkattFunctions;
using WinSkattMainClass;

namespace WinSkattDialogs
{
    /// <summary>
    /// The specification of the preliminary income return (form 410): after values are fetched
    /// into a multiple, PreProcessDialog takes that multiple and PostProcessDialog sums its first
    /// page again, so the derived fields show the fetched values.
    /// </summary>
    public class Spec
    {
        private const long FormNo = 410;
        private long multNo;

        public void PreProcessDialog(long multNo)
        {
            this.multNo = multNo;
        }

        public void PostProcessDialog()
        {
            if (!WinSkattMain.Instance.AnyForm.FormExist(FormNo, multNo))
            {
                return;
            }
            WinSkattFormWorksheet worksheet = WinSkattMain.Instance.CreateTemplateForm(FormNo * 1000, multNo) as WinSkattFormWorksheet;
            if (worksheet != null)
            {
                worksheet.SumAll();
            }
        }
    }
}
