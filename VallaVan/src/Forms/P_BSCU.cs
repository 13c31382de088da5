/*
 * Declares three worksheet pages, suffixed 1 to 3. None adds fields, methods or overrides, and
 * each constructor forwards pageNo and multNo unchanged to WinSkattFormWorksheet.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_BSCU_1 : WinSkattFormWorksheet
    {
        public P_BSCU_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BSCU_2 : WinSkattFormWorksheet
    {
        public P_BSCU_2(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BSCU_3 : WinSkattFormWorksheet
    {
        public P_BSCU_3(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
