/*
 * Declares eight worksheet pages, P_SBD_1 to P_SBD_8, each on WinSkattFormWorksheet. None holds a
 * field or an override. Each constructor forwards pageNo and multNo, so every page behaves as the
 * base does.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    /// <summary>
    /// P_SBD_1 differs from P_SBD_2 to P_SBD_8 only in name. Page-specific logic would need an
    /// override here.
    /// </summary>
    public class P_SBD_1 : WinSkattFormWorksheet
    {
        public P_SBD_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_SBD_2 : WinSkattFormWorksheet
    {
        public P_SBD_2(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_SBD_3 : WinSkattFormWorksheet
    {
        public P_SBD_3(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_SBD_4 : WinSkattFormWorksheet
    {
        public P_SBD_4(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_SBD_5 : WinSkattFormWorksheet
    {
        public P_SBD_5(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_SBD_6 : WinSkattFormWorksheet
    {
        public P_SBD_6(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_SBD_7 : WinSkattFormWorksheet
    {
        public P_SBD_7(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_SBD_8 : WinSkattFormWorksheet
    {
        public P_SBD_8(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
