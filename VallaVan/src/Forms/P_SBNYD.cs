/*
 * Declares eight worksheet pages, P_SBNYD_1 to P_SBNYD_8, each deriving from
 * WinSkattFormWorksheet. None has a field or an override. Each constructor passes pageNo and
 * multNo unchanged, so all of a page's behavior is inherited.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    /// <summary>
    /// Like the seven pages after it, P_SBNYD_1 does no checking of its own. Both numbers reach the
    /// base as given.
    /// </summary>
    public class P_SBNYD_1 : WinSkattFormWorksheet
    {
        public P_SBNYD_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_SBNYD_2 : WinSkattFormWorksheet
    {
        public P_SBNYD_2(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_SBNYD_3 : WinSkattFormWorksheet
    {
        public P_SBNYD_3(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_SBNYD_4 : WinSkattFormWorksheet
    {
        public P_SBNYD_4(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_SBNYD_5 : WinSkattFormWorksheet
    {
        public P_SBNYD_5(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_SBNYD_6 : WinSkattFormWorksheet
    {
        public P_SBNYD_6(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_SBNYD_7 : WinSkattFormWorksheet
    {
        public P_SBNYD_7(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_SBNYD_8 : WinSkattFormWorksheet
    {
        public P_SBNYD_8(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
