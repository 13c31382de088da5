/*
 * Declares five pages, P_SSD_1 to P_SSD_5, all on WinSkattFormWorksheet. Each has an empty
 * constructor forwarding pageNo and multNo, and no page overrides a base method, so they differ
 * only by type name.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    public class P_SSD_1 : WinSkattFormWorksheet
    {
        public P_SSD_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_SSD_2 : WinSkattFormWorksheet
    {
        public P_SSD_2(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_SSD_3 : WinSkattFormWorksheet
    {
        public P_SSD_3(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_SSD_4 : WinSkattFormWorksheet
    {
        public P_SSD_4(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_SSD_5 : WinSkattFormWorksheet
    {
        public P_SSD_5(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
