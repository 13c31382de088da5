/*
 * Declares one worksheet page that forwards pageNo and multNo to WinSkattFormWorksheet.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_3SP4_1 : WinSkattFormWorksheet
    {
        public P_3SP4_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
