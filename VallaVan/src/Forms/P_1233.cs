/*
 * Declares one worksheet page that passes pageNo and multNo unchanged to WinSkattFormWorksheet.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_1233_1 : WinSkattFormWorksheet
    {
        public P_1233_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
