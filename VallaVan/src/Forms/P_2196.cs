/*
 * Declares four worksheet pages, suffixed 1 to 4, none with fields, methods or overrides. Each
 * constructor passes pageNo and multNo unchanged to WinSkattFormWorksheet, so these pages behave
 * exactly as that base class does.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_2196_1 : WinSkattFormWorksheet
    {
        public P_2196_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_2196_2 : WinSkattFormWorksheet
    {
        public P_2196_2(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_2196_3 : WinSkattFormWorksheet
    {
        public P_2196_3(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_2196_4 : WinSkattFormWorksheet
    {
        public P_2196_4(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
