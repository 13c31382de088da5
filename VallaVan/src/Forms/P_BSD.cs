/*
 * Declares five worksheet pages, suffixed 1 to 5, all derived directly from WinSkattFormWorksheet.
 * None of them has fields, methods or overrides. Each constructor passes pageNo and multNo
 * unchanged to the base constructor, so all five behave exactly as that base class does.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_BSD_1 : WinSkattFormWorksheet
    {
        public P_BSD_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BSD_2 : WinSkattFormWorksheet
    {
        public P_BSD_2(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BSD_3 : WinSkattFormWorksheet
    {
        public P_BSD_3(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BSD_4 : WinSkattFormWorksheet
    {
        public P_BSD_4(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BSD_5 : WinSkattFormWorksheet
    {
        public P_BSD_5(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
