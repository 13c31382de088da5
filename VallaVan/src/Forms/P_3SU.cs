/*
 * Declares two worksheet pages, suffixed 1 and 2, adding no members and handing pageNo and multNo
 * to WinSkattFormWorksheet.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_3SU_1 : WinSkattFormWorksheet
    {
        public P_3SU_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_3SU_2 : WinSkattFormWorksheet
    {
        public P_3SU_2(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
