/*
 * Declares pages P_SSCU_1 to P_SSCU_3. Each passes pageNo and multNo straight to
 * WinSkattFormWorksheet and declares nothing else.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_SSCU_1 : WinSkattFormWorksheet
    {
        public P_SSCU_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_SSCU_2 : WinSkattFormWorksheet
    {
        public P_SSCU_2(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_SSCU_3 : WinSkattFormWorksheet
    {
        public P_SSCU_3(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
