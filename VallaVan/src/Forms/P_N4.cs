/*
 * Page P_N4_1 only forwards pageNo and multNo to WinSkattFormWorksheet.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_N4_1 : WinSkattFormWorksheet
    {
        public P_N4_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
