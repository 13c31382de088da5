/*
 * Page P_SHNE_1 only forwards pageNo and multNo to WinSkattFormWorksheet.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_SHNE_1 : WinSkattFormWorksheet
    {
        public P_SHNE_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
