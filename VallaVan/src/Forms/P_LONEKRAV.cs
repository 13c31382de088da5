/*
 * Page P_LONEKRAV_1 only passes pageNo and multNo to WinSkattFormWorksheet.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_LONEKRAV_1 : WinSkattFormWorksheet
    {
        public P_LONEKRAV_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
