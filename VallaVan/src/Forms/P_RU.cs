/*
 * Declares P_RU_1 and P_RU_2, two pages that only forward pageNo and multNo to the base.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_RU_1 : WinSkattFormWorksheet
    {
        public P_RU_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_RU_2 : WinSkattFormWorksheet
    {
        public P_RU_2(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
