using CoreCommonTypes;
using CommonWinSkattFunctions;

/// <summary>
/// Base of the two K4 dialog pages (form 226). Page 2 holds two blocks of rows, seven fields a
/// row: the sale price in the row's fourth field and the cost in its fifth give the gain in the
/// sixth and the loss in the seventh.
/// </summary>
public class P_K4DIALOG : WinSkattFormWorksheet
{
    private static readonly long[] page2RowStarts = { 226005169, 226005278 };
    private const int page2RowsPerBlock = 8;

    public P_K4DIALOG(long pageNo, long multNo) : base(pageNo, multNo)
    {
    }

    /// <summary>
    /// The average of the numeric values in the four fields of a row's first columns.
    /// </summary>
    public double GetAverageValue(long controlNo1, long controlNo2, long controlNo3, long controlNo4, int mode)
    {
        return (GetField(controlNo1) + GetField(controlNo2) + GetField(controlNo3) + GetField(controlNo4)) / 4;
    }

    public void GetValuesFromBARtoPage2()
    {
    }

    /// <summary>
    /// Recomputes the gain and loss of every row on page 2.
    /// </summary>
    public void UpdatePage2()
    {
        foreach (long rowStart in page2RowStarts)
        {
            for (int row = 0; row < page2RowsPerBlock; row++)
            {
                long r = rowStart + row * 7;
                double value = GetField(r + 3) - GetField(r + 4);
                SetField(r + 5, CTMath.RoundDown(CTMath.PosValue(value)));
                SetField(r + 6, CTMath.RoundDown(CTMath.AbsNegValue(value)));
            }
        }
    }

    /// <summary>
    /// Recomputes the sums of page 1.
    /// </summary>
    public void UpdatePage1()
    {
        SumAll();
    }
}
