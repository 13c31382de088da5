/*
 * Declares one worksheet page that hands pageNo and multNo to WinSkattFormWorksheet.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_2150_1 : WinSkattFormWorksheet
    {
        public P_2150_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
