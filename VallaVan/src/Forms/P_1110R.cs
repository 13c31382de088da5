/*
 * A page class that keeps every worksheet base helper unchanged.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_1110R_1 : WinSkattFormWorksheet
    {
        public P_1110R_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
