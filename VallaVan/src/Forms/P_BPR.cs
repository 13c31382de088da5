/*
 * Declares one worksheet page whose constructor forwards pageNo and multNo to
 * WinSkattFormWorksheet.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_BPR_1 : WinSkattFormWorksheet
    {
        public P_BPR_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
