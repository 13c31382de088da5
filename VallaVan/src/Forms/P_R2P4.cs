/*
 * Declares P_R2P4_1 and P_R2P4_2, two pages that only forward pageNo and multNo to the base.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_R2P4_1 : WinSkattFormWorksheet
    {
        public P_R2P4_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_R2P4_2 : WinSkattFormWorksheet
    {
        public P_R2P4_2(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
