/*
 * Page P_K8_1 has just a constructor forwarding pageNo and multNo to WinSkattFormWorksheet.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_K8_1 : WinSkattFormWorksheet
    {
        public P_K8_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
