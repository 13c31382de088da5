/*
 * Declares P_K12_1 and P_K12_2, two pages that only forward pageNo and multNo to
 * WinSkattFormWorksheet.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_K12_1 : WinSkattFormWorksheet
    {
        public P_K12_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_K12_2 : WinSkattFormWorksheet
    {
        public P_K12_2(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
