/*
 * Declares two pages over P_BK10. The second page recomputes itself through UpdatePage2, both when
 * the form is prepared and on a sum-all.
 */
namespace Forms
{
    public class P_BK10_1 : P_BK10
    {
        public P_BK10_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }

    public class P_BK10_2 : P_BK10
    {
        public P_BK10_2(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }

        public override int PreProcessForm()
        {
            base.PreProcessForm();
            UpdatePage2();
            // Returns 0 whatever base.PreProcessForm returned.
            return 0;
        }

        public override void SumAll()
        {
            // Replaces the inherited sum, since base.SumAll is not called.
            UpdatePage2();
        }
    }
}
