/*
 * Declares one worksheet page that forwards pageNo and multNo to WinSkattFormWorksheet.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_BPF_1 : WinSkattFormWorksheet
    {
        public P_BPF_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
