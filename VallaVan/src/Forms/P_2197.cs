/*
 * Declares two worksheet pages, suffixed 1 and 2, with no members of their own, forwarding pageNo
 * and multNo to WinSkattFormWorksheet.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_2197_1 : WinSkattFormWorksheet
    {
        public P_2197_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_2197_2 : WinSkattFormWorksheet
    {
        public P_2197_2(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
