/*
 * Defines pages P_K10M_1 to P_K10M_4 on WinSkattFormWorksheet. Each has an empty constructor that
 * forwards pageNo and multNo, and no page overrides a base method, so all four behave alike apart
 * from their type.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_K10M_1 : WinSkattFormWorksheet
    {
        public P_K10M_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_K10M_2 : WinSkattFormWorksheet
    {
        public P_K10M_2(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_K10M_3 : WinSkattFormWorksheet
    {
        public P_K10M_3(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_K10M_4 : WinSkattFormWorksheet
    {
        public P_K10M_4(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
