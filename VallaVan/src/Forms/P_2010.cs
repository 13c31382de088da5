/*
 * Declares four worksheet pages, suffixed 1 to 4. None of them has fields, methods or overrides.
 * Each constructor only hands pageNo and multNo unchanged to WinSkattFormWorksheet, so all
 * behaviour comes from that base class.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_2010_1 : WinSkattFormWorksheet
    {
        public P_2010_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_2010_2 : WinSkattFormWorksheet
    {
        public P_2010_2(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_2010_3 : WinSkattFormWorksheet
    {
        public P_2010_3(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_2010_4 : WinSkattFormWorksheet
    {
        public P_2010_4(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
