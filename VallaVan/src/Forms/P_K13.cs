/*
 * Declares P_K13_1 and P_K13_2. Each constructor passes pageNo and multNo unchanged to
 * WinSkattFormWorksheet.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_K13_1 : WinSkattFormWorksheet
    {
        public P_K13_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_K13_2 : WinSkattFormWorksheet
    {
        public P_K13_2(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
