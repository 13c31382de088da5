/*
 * Declares one worksheet page passing pageNo and multNo straight to WinSkattFormWorksheet.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_BPFAB_1 : WinSkattFormWorksheet
    {
        public P_BPFAB_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
