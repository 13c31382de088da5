/*
 * Declares one worksheet page whose constructor forwards pageNo and multNo to
 * WinSkattFormWorksheet.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_2005_1 : WinSkattFormWorksheet
    {
        public P_2005_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
