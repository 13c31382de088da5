/*
 * A page class overriding none of the worksheet base's members.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_1110J_1 : WinSkattFormWorksheet
    {
        public P_1110J_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
