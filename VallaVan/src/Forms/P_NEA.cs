/*
 * Declares pages P_NEA_1 and P_NEA_2, each with a constructor that forwards pageNo and multNo.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_NEA_1 : WinSkattFormWorksheet
    {
        public P_NEA_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_NEA_2 : WinSkattFormWorksheet
    {
        public P_NEA_2(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
