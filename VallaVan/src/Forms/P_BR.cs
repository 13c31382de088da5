/*
 * Declares nineteen worksheet pages, suffixed 1 to 19, all derived directly from
 * WinSkattFormWorksheet. None of them has fields, methods or overrides. Each constructor only
 * passes pageNo and multNo unchanged to the base constructor, so the pages differ only in their
 * type, and everything they do comes from WinSkattFormWorksheet. Giving one page behaviour of its
 * own means adding an override to that page's class alone, without touching the others.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    /// <summary>
    /// The first page follows the same pattern as the other eighteen: a forwarding constructor with
    /// an empty body.
    /// </summary>
    public class P_BR_1 : WinSkattFormWorksheet
    {
        public P_BR_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BR_2 : WinSkattFormWorksheet
    {
        public P_BR_2(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BR_3 : WinSkattFormWorksheet
    {
        public P_BR_3(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BR_4 : WinSkattFormWorksheet
    {
        public P_BR_4(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BR_5 : WinSkattFormWorksheet
    {
        public P_BR_5(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BR_6 : WinSkattFormWorksheet
    {
        public P_BR_6(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BR_7 : WinSkattFormWorksheet
    {
        public P_BR_7(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BR_8 : WinSkattFormWorksheet
    {
        public P_BR_8(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BR_9 : WinSkattFormWorksheet
    {
        public P_BR_9(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    /// <summary>
    /// Pages from 10 upward are built the same way and add nothing further.
    /// </summary>
    public class P_BR_10 : WinSkattFormWorksheet
    {
        public P_BR_10(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BR_11 : WinSkattFormWorksheet
    {
        public P_BR_11(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BR_12 : WinSkattFormWorksheet
    {
        public P_BR_12(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BR_13 : WinSkattFormWorksheet
    {
        public P_BR_13(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BR_14 : WinSkattFormWorksheet
    {
        public P_BR_14(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BR_15 : WinSkattFormWorksheet
    {
        public P_BR_15(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BR_16 : WinSkattFormWorksheet
    {
        public P_BR_16(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BR_17 : WinSkattFormWorksheet
    {
        public P_BR_17(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BR_18 : WinSkattFormWorksheet
    {
        public P_BR_18(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    /// <summary>
    /// The last page, suffixed 19, is likewise only a constructor over WinSkattFormWorksheet.
    /// </summary>
    public class P_BR_19 : WinSkattFormWorksheet
    {
        public P_BR_19(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
