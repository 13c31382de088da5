/*
 * A page class whose behaviour comes from the worksheet base.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_1200_1 : WinSkattFormWorksheet
    {
        public P_1200_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
