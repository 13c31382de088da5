/*
 * Declares two worksheet pages, suffixed 1 and 2, each only passing pageNo and multNo on to
 * WinSkattFormWorksheet.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_BSKA_1 : WinSkattFormWorksheet
    {
        public P_BSKA_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BSKA_2 : WinSkattFormWorksheet
    {
        public P_BSKA_2(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
