/*
 * Holds the two pages P_K10A_1 and P_K10A_2, whose constructors pass pageNo and multNo straight to
 * WinSkattFormWorksheet.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_K10A_1 : WinSkattFormWorksheet
    {
        public P_K10A_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_K10A_2 : WinSkattFormWorksheet
    {
        public P_K10A_2(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
