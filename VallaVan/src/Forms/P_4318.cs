/*
 * Declares one worksheet page whose constructor forwards pageNo and multNo to
 * WinSkattFormWorksheet.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_4318_1 : WinSkattFormWorksheet
    {
        public P_4318_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
