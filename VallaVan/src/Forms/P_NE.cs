/*
 * Declares pages P_NE_1 and P_NE_2, each with a constructor that forwards pageNo and multNo.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_NE_1 : WinSkattFormWorksheet
    {
        public P_NE_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_NE_2 : WinSkattFormWorksheet
    {
        public P_NE_2(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
