/*
 * Page P_K15B_1 only forwards pageNo and multNo to its base.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_K15B_1 : WinSkattFormWorksheet
    {
        public P_K15B_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
