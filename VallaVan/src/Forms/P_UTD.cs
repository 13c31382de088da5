/*
 * Empty worksheet page class forwarding pageNo and multNo to its base.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_UTD_1 : WinSkattFormWorksheet
    {
        public P_UTD_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
