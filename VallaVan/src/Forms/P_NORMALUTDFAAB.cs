/*
 * Declares ten worksheet pages, P_NORMALUTDFAAB_1 to P_NORMALUTDFAAB_10, all on
 * WinSkattFormWorksheet. None declares a field or an override. Each constructor hands pageNo and
 * multNo to the base unchanged, so the base class does all the work.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    /// <summary>
    /// P_NORMALUTDFAAB_1 has the same members as the other nine pages. Only its type name tells it
    /// apart.
    /// </summary>
    public class P_NORMALUTDFAAB_1 : WinSkattFormWorksheet
    {
        /// <summary>
        /// The empty body means no check runs here. Whatever pageNo and multNo arrive are passed to
        /// WinSkattFormWorksheet as they are.
        /// </summary>
        public P_NORMALUTDFAAB_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_NORMALUTDFAAB_2 : WinSkattFormWorksheet
    {
        public P_NORMALUTDFAAB_2(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_NORMALUTDFAAB_3 : WinSkattFormWorksheet
    {
        public P_NORMALUTDFAAB_3(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_NORMALUTDFAAB_4 : WinSkattFormWorksheet
    {
        public P_NORMALUTDFAAB_4(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_NORMALUTDFAAB_5 : WinSkattFormWorksheet
    {
        public P_NORMALUTDFAAB_5(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_NORMALUTDFAAB_6 : WinSkattFormWorksheet
    {
        public P_NORMALUTDFAAB_6(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_NORMALUTDFAAB_7 : WinSkattFormWorksheet
    {
        public P_NORMALUTDFAAB_7(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_NORMALUTDFAAB_8 : WinSkattFormWorksheet
    {
        public P_NORMALUTDFAAB_8(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_NORMALUTDFAAB_9 : WinSkattFormWorksheet
    {
        public P_NORMALUTDFAAB_9(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    /// <summary>
    /// P_NORMALUTDFAAB_10 is the last page of this run and keeps the same forwarding-only shape.
    /// </summary>
    public class P_NORMALUTDFAAB_10 : WinSkattFormWorksheet
    {
        public P_NORMALUTDFAAB_10(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
