/*
 * Declares one worksheet page passing pageNo and multNo unchanged to WinSkattFormWorksheet.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_BRN_1 : WinSkattFormWorksheet
    {
        public P_BRN_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
