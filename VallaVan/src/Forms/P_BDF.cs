/*
 * Declares one worksheet page that forwards pageNo and multNo to WinSkattFormWorksheet.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_BDF_1 : WinSkattFormWorksheet
    {
        public P_BDF_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
