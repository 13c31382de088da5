/*
 * Page class that adds nothing to WinSkattFormWorksheet beyond its constructor.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_UTD2005_1 : WinSkattFormWorksheet
    {
        public P_UTD2005_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
