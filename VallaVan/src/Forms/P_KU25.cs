/*
 * Page P_KU25_1 only hands pageNo and multNo to WinSkattFormWorksheet.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_KU25_1 : WinSkattFormWorksheet
    {
        public P_KU25_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
