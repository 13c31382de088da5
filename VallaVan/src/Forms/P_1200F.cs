/*
 * A page class passing its page and multiple numbers on.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_1200F_1 : WinSkattFormWorksheet
    {
        public P_1200F_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
