/*
 * Page P_KORJOURNALSPECMIL_1 only passes pageNo and multNo on to WinSkattFormWorksheet.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_KORJOURNALSPECMIL_1 : WinSkattFormWorksheet
    {
        public P_KORJOURNALSPECMIL_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
