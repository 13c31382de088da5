/*
 * Declares three worksheet pages, suffixed 1 to 3, with no members of their own. Each constructor
 * hands pageNo and multNo unchanged to WinSkattFormWorksheet.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_BSNE_1 : WinSkattFormWorksheet
    {
        public P_BSNE_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BSNE_2 : WinSkattFormWorksheet
    {
        public P_BSNE_2(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BSNE_3 : WinSkattFormWorksheet
    {
        public P_BSNE_3(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
