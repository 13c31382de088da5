/*
 * Declares one worksheet page whose constructor hands pageNo and multNo to WinSkattFormWorksheet.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_BSA_1 : WinSkattFormWorksheet
    {
        public P_BSA_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
