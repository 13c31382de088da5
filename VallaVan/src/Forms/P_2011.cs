/*
 * Declares four worksheet pages, suffixed 1 to 4, with no members of their own. Each constructor
 * passes pageNo and multNo straight to WinSkattFormWorksheet, which supplies everything these
 * pages do.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_2011_1 : WinSkattFormWorksheet
    {
        public P_2011_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_2011_2 : WinSkattFormWorksheet
    {
        public P_2011_2(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_2011_3 : WinSkattFormWorksheet
    {
        public P_2011_3(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_2011_4 : WinSkattFormWorksheet
    {
        public P_2011_4(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
