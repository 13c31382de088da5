/*
 * Declares pages P_N3A_1 to P_N3A_4. Each has only an empty constructor forwarding pageNo and
 * multNo to WinSkattFormWorksheet, so none changes inherited behavior.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_N3A_1 : WinSkattFormWorksheet
    {
        public P_N3A_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_N3A_2 : WinSkattFormWorksheet
    {
        public P_N3A_2(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_N3A_3 : WinSkattFormWorksheet
    {
        public P_N3A_3(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_N3A_4 : WinSkattFormWorksheet
    {
        public P_N3A_4(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
