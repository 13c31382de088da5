/*
 * P_K4DIALOG_1 derives from P_K4DIALOG and only passes pageNo and multNo to that base.
 */
namespace Forms
{
    public class P_K4DIALOG_1 : P_K4DIALOG
    {
        public P_K4DIALOG_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
    }
}
