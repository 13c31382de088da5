/*
 * Declares eighteen page classes, suffixed 1 to 18, that derive from P_BJA rather than directly
 * from WinSkattFormWorksheet, so whatever P_BJA defines is shared by all of them. None of them
 * adds fields, methods or overrides. Each constructor only forwards pageNo and multNo unchanged to
 * the P_BJA constructor. No using directive is needed here, because no type outside the Forms
 * namespace is named directly.
 */
namespace Forms
{
    /// <summary>
    /// Behaviour for this page comes wholly from P_BJA; a change made there reaches all eighteen
    /// pages at once.
    /// </summary>
    public class P_BJA_1 : P_BJA
    {
        /// <summary>
        /// The empty body means the object is fully set up once the P_BJA constructor returns with
        /// the same pageNo and multNo.
        /// </summary>
        public P_BJA_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BJA_2 : P_BJA
    {
        public P_BJA_2(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BJA_3 : P_BJA
    {
        public P_BJA_3(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BJA_4 : P_BJA
    {
        public P_BJA_4(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BJA_5 : P_BJA
    {
        public P_BJA_5(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BJA_6 : P_BJA
    {
        public P_BJA_6(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BJA_7 : P_BJA
    {
        public P_BJA_7(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BJA_8 : P_BJA
    {
        public P_BJA_8(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BJA_9 : P_BJA
    {
        public P_BJA_9(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    /// <summary>
    /// From page 10 on the pattern is unchanged: a page that needs behaviour of its own has to add
    /// an override in its class, as none of these do.
    /// </summary>
    public class P_BJA_10 : P_BJA
    {
        public P_BJA_10(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BJA_11 : P_BJA
    {
        public P_BJA_11(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BJA_12 : P_BJA
    {
        public P_BJA_12(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BJA_13 : P_BJA
    {
        public P_BJA_13(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BJA_14 : P_BJA
    {
        public P_BJA_14(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BJA_15 : P_BJA
    {
        public P_BJA_15(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BJA_16 : P_BJA
    {
        public P_BJA_16(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BJA_17 : P_BJA
    {
        public P_BJA_17(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    /// <summary>
    /// The last page, suffixed 18, is still only a forwarding constructor over P_BJA.
    /// </summary>
    public class P_BJA_18 : P_BJA
    {
        public P_BJA_18(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
