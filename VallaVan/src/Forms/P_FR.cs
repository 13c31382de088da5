/*
 * Declares four worksheet pages, P_FR_1 to P_FR_4. Each has only a constructor that hands pageNo
 * and multNo unchanged to WinSkattFormWorksheet, so all of its behavior is inherited.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_FR_1 : WinSkattFormWorksheet
    {
        public P_FR_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_FR_2 : WinSkattFormWorksheet
    {
        public P_FR_2(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_FR_3 : WinSkattFormWorksheet
    {
        public P_FR_3(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_FR_4 : WinSkattFormWorksheet
    {
        public P_FR_4(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
