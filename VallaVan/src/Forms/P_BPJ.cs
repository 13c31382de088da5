/*
 * Declares two worksheet pages, suffixed 1 and 2, that add nothing and forward pageNo and multNo
 * to WinSkattFormWorksheet.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_BPJ_1 : WinSkattFormWorksheet
    {
        public P_BPJ_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BPJ_2 : WinSkattFormWorksheet
    {
        public P_BPJ_2(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
