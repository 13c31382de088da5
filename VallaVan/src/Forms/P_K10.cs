/*
 * Declares four pages, P_K10_1 to P_K10_4, on WinSkattFormWorksheet. None adds a field or an
 * override. Each constructor forwards pageNo and multNo as given, so the base class decides
 * everything the page does.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_K10_1 : WinSkattFormWorksheet
    {
        public P_K10_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_K10_2 : WinSkattFormWorksheet
    {
        public P_K10_2(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_K10_3 : WinSkattFormWorksheet
    {
        public P_K10_3(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_K10_4 : WinSkattFormWorksheet
    {
        public P_K10_4(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
