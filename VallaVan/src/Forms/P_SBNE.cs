/*
 * Declares P_SBNE_1 and P_SBNE_2, whose constructors only forward pageNo and multNo.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_SBNE_1 : WinSkattFormWorksheet
    {
        public P_SBNE_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_SBNE_2 : WinSkattFormWorksheet
    {
        public P_SBNE_2(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
