/*
 * Page P_SBKAPITAL_1 only forwards pageNo and multNo to WinSkattFormWorksheet.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_SBKAPITAL_1 : WinSkattFormWorksheet
    {
        public P_SBKAPITAL_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
