/*
 * Declares nineteen worksheet pages, P_LONFAAB_1 to P_LONFAAB_19, all deriving from
 * WinSkattFormWorksheet. None adds a field or overrides a base method. Each consists only of a
 * constructor that passes pageNo and multNo straight to the base, so all of their behavior is
 * inherited and the pages differ only by type name. Any rule that must hold on one page alone
 * needs an override in that class, as P_K4_1 does with MakeK4FromTransactions.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    /// <summary>
    /// P_LONFAAB_1 opens the numbered run. The numbers after the underscore go from 1 to 19 with no
    /// gap.
    /// </summary>
    public class P_LONFAAB_1 : WinSkattFormWorksheet
    {
        /// <summary>
        /// The constructor body is empty, so both numbers reach WinSkattFormWorksheet without a
        /// check or change. The same holds for every constructor in this file.
        /// </summary>
        public P_LONFAAB_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_LONFAAB_2 : WinSkattFormWorksheet
    {
        public P_LONFAAB_2(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_LONFAAB_3 : WinSkattFormWorksheet
    {
        public P_LONFAAB_3(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_LONFAAB_4 : WinSkattFormWorksheet
    {
        public P_LONFAAB_4(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_LONFAAB_5 : WinSkattFormWorksheet
    {
        public P_LONFAAB_5(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_LONFAAB_6 : WinSkattFormWorksheet
    {
        public P_LONFAAB_6(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_LONFAAB_7 : WinSkattFormWorksheet
    {
        public P_LONFAAB_7(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_LONFAAB_8 : WinSkattFormWorksheet
    {
        public P_LONFAAB_8(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_LONFAAB_9 : WinSkattFormWorksheet
    {
        public P_LONFAAB_9(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    /// <summary>
    /// P_LONFAAB_10 and the pages after it keep the same shape as the first nine.
    /// </summary>
    public class P_LONFAAB_10 : WinSkattFormWorksheet
    {
        public P_LONFAAB_10(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_LONFAAB_11 : WinSkattFormWorksheet
    {
        public P_LONFAAB_11(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_LONFAAB_12 : WinSkattFormWorksheet
    {
        public P_LONFAAB_12(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_LONFAAB_13 : WinSkattFormWorksheet
    {
        public P_LONFAAB_13(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_LONFAAB_14 : WinSkattFormWorksheet
    {
        public P_LONFAAB_14(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_LONFAAB_15 : WinSkattFormWorksheet
    {
        public P_LONFAAB_15(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_LONFAAB_16 : WinSkattFormWorksheet
    {
        public P_LONFAAB_16(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_LONFAAB_17 : WinSkattFormWorksheet
    {
        public P_LONFAAB_17(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_LONFAAB_18 : WinSkattFormWorksheet
    {
        public P_LONFAAB_18(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    /// <summary>
    /// P_LONFAAB_19 closes the run. A page added after it would repeat this one-constructor
    /// pattern.
    /// </summary>
    public class P_LONFAAB_19 : WinSkattFormWorksheet
    {
        public P_LONFAAB_19(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
