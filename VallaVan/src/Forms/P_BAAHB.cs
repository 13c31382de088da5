/*
 * Declares two worksheet pages, suffixed 1 and 2, that add no members and hand pageNo and multNo
 * to WinSkattFormWorksheet.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_BAAHB_1 : WinSkattFormWorksheet
    {
        public P_BAAHB_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BAAHB_2 : WinSkattFormWorksheet
    {
        public P_BAAHB_2(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
