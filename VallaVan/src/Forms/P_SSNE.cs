/*
 * Declares pages P_SSNE_1 to P_SSNE_3. Each only forwards pageNo and multNo to
 * WinSkattFormWorksheet, leaving all behavior to the base.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_SSNE_1 : WinSkattFormWorksheet
    {
        public P_SSNE_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_SSNE_2 : WinSkattFormWorksheet
    {
        public P_SSNE_2(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_SSNE_3 : WinSkattFormWorksheet
    {
        public P_SSNE_3(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
