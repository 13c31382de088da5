/*
 * Declares three pages, P_KAPVINSTFAAB_1 to P_KAPVINSTFAAB_3. Each forwards pageNo and multNo to
 * WinSkattFormWorksheet and declares no other member, so the three differ only by type.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_KAPVINSTFAAB_1 : WinSkattFormWorksheet
    {
        public P_KAPVINSTFAAB_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_KAPVINSTFAAB_2 : WinSkattFormWorksheet
    {
        public P_KAPVINSTFAAB_2(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_KAPVINSTFAAB_3 : WinSkattFormWorksheet
    {
        public P_KAPVINSTFAAB_3(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
