using CoreFormModel;
using CommonWinSkattFunctions;

/// <summary>
/// Base of the nineteen year pages of form 630 (P_BJA_1 to P_BJA_19), one page a year.
/// </summary>
public class P_BJA : WinSkattFormWorksheet
{
    public P_BJA(long pageNo, long multNo) : base(pageNo, multNo)
    {
    }

    /// <summary>
    /// The first year is the form's first page.
    /// </summary>
    public void SetStartYear(ref long startYear)
    {
        Form form = FormModel.GetForm(FormNo, MultNo);
        startYear = form != null ? form.GetFirstPageNo() : PageNo;
    }

    /// <summary>
    /// Recomputes the sums of the year page.
    /// </summary>
    public void UpdatePage19()
    {
        SumAll();
    }

    /// <summary>
    /// The business (verksamhet) is the same every year: its text is copied to the same field
    /// on each of the form's pages.
    /// </summary>
    public void UpdateVerksamhet(long controlNo)
    {
        Form form = FormModel.GetForm(FormNo, MultNo);
        if (form == null)
            return;
        string text = GetXField(controlNo);
        long fieldNo = controlNo - PageNo * 1000;
        for (long pageNo = form.GetFirstPageNo(); pageNo != 0 && pageNo <= form.GetLastPageNo(); pageNo += 5)
        {
            if (pageNo != PageNo)
                SetField(pageNo * 1000 + fieldNo, text);
        }
    }
}
