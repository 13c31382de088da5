/*
 * Declares twenty-one worksheet pages, P_LON_1 through P_LON_21, each deriving directly from
 * WinSkattFormWorksheet. None declares a field, a property or an override. Each holds only a
 * constructor that forwards pageNo and multNo unchanged to the base, so reading, showing and
 * computing fields all happen in inherited code. Page-specific behavior has to be added by
 * overriding a base method in the matching class, the way P_K4_1 overrides MakeK4FromTransactions
 * and P_FTGSBASUPPG_1 overrides PreProcessForm and PostProcessForm.
 */
using CommonWinSkattFunctions;

namespace Forms
{
    /// <summary>
    /// P_LON_1 is set apart from the other twenty pages only by its type name; its members are the
    /// same.
    /// </summary>
    public class P_LON_1 : WinSkattFormWorksheet
    {
        /// <summary>
        /// No argument is checked here. The pageNo and multNo the caller supplies reach
        /// WinSkattFormWorksheet as they are, so any rejection of a bad value can only come from
        /// the base constructor.
        /// </summary>
        public P_LON_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_LON_2 : WinSkattFormWorksheet
    {
        public P_LON_2(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_LON_3 : WinSkattFormWorksheet
    {
        public P_LON_3(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_LON_4 : WinSkattFormWorksheet
    {
        public P_LON_4(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_LON_5 : WinSkattFormWorksheet
    {
        public P_LON_5(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_LON_6 : WinSkattFormWorksheet
    {
        public P_LON_6(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_LON_7 : WinSkattFormWorksheet
    {
        public P_LON_7(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_LON_8 : WinSkattFormWorksheet
    {
        public P_LON_8(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_LON_9 : WinSkattFormWorksheet
    {
        public P_LON_9(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    /// <summary>
    /// The pattern continues unchanged from P_LON_10 on. Class names run without a gap from 1 to
    /// 21.
    /// </summary>
    public class P_LON_10 : WinSkattFormWorksheet
    {
        public P_LON_10(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_LON_11 : WinSkattFormWorksheet
    {
        public P_LON_11(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_LON_12 : WinSkattFormWorksheet
    {
        public P_LON_12(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_LON_13 : WinSkattFormWorksheet
    {
        public P_LON_13(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_LON_14 : WinSkattFormWorksheet
    {
        public P_LON_14(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_LON_15 : WinSkattFormWorksheet
    {
        public P_LON_15(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_LON_16 : WinSkattFormWorksheet
    {
        public P_LON_16(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_LON_17 : WinSkattFormWorksheet
    {
        public P_LON_17(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_LON_18 : WinSkattFormWorksheet
    {
        public P_LON_18(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_LON_19 : WinSkattFormWorksheet
    {
        public P_LON_19(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_LON_20 : WinSkattFormWorksheet
    {
        public P_LON_20(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    /// <summary>
    /// P_LON_21 is the last page here. A further page would follow the same shape: one class with a
    /// constructor that forwards both numbers.
    /// </summary>
    public class P_LON_21 : WinSkattFormWorksheet
    {
        public P_LON_21(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
