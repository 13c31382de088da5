/*
 * Declares three worksheet pages, suffixed 1 to 3. None has members of its own, and each
 * constructor passes pageNo and multNo unchanged to WinSkattFormWorksheet.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_BLS_1 : WinSkattFormWorksheet
    {
        public P_BLS_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BLS_2 : WinSkattFormWorksheet
    {
        public P_BLS_2(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BLS_3 : WinSkattFormWorksheet
    {
        public P_BLS_3(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
