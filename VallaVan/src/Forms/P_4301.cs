/*
 * Declares one worksheet page forwarding pageNo and multNo to WinSkattFormWorksheet.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_4301_1 : WinSkattFormWorksheet
    {
        public P_4301_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
