/*
 * Page P_KUSAM_1 only hands pageNo and multNo to WinSkattFormWorksheet.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_KUSAM_1 : WinSkattFormWorksheet
    {
        public P_KUSAM_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
