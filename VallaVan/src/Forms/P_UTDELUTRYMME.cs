/*
 * Two worksheet page classes that add nothing to WinSkattFormWorksheet; each constructor passes
 * pageNo and multNo unchanged to the base.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_UTDELUTRYMME_1 : WinSkattFormWorksheet
    {
        public P_UTDELUTRYMME_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_UTDELUTRYMME_2 : WinSkattFormWorksheet
    {
        public P_UTDELUTRYMME_2(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
