/*
 * Declares pages P_SBCU_1 to P_SBCU_3. Each passes pageNo and multNo unchanged to
 * WinSkattFormWorksheet and adds no member of its own.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_SBCU_1 : WinSkattFormWorksheet
    {
        public P_SBCU_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_SBCU_2 : WinSkattFormWorksheet
    {
        public P_SBCU_2(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_SBCU_3 : WinSkattFormWorksheet
    {
        public P_SBCU_3(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
