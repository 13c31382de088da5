/*
 * Rejects percentages above 100; every other value, including negatives, 100 itself and NaN, is
 * accepted.
 */
using System.Windows;
using CoreInfo;

namespace CoreMainForm
{
    public class FormBasic
    {
        public static bool ValidatePercent(double percent)
        {
            if (percent > 100)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }
}
