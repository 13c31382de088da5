using System;

namespace CoreCommonTypes
{
    /// <summary>
    /// The arithmetic rules of the tax forms: floors and caps, and the rounding of amounts.
    /// Amounts are rounded through decimal, so a product such as 0.2426 × 100 000 that a double
    /// holds as 24 259.999... still counts as 24 260. NaN, infinities and values beyond the range
    /// of decimal are returned unrounded.
    /// </summary>
    public static class CTMath
    {
        /// <summary>
        /// The value, or 0 when it is negative: 30 − 50 gives 0.
        /// </summary>
        public static double PosValue(this double value)
        {
            return value < 0 ? 0 : value;
        }

        public static double MinValue(double value1, double value2)
        {
            return value1 < value2 ? value1 : value2;
        }

        public static double MaxValue(double value1, double value2)
        {
            return value1 > value2 ? value1 : value2;
        }

        public static double AbsValue(this double value)
        {
            return Math.Abs(value);
        }

        public static long AbsValue(long value)
        {
            return Math.Abs(value);
        }

        /// <summary>
        /// The size of a negative value, or 0 for a value that is not negative: −3000 gives 3000,
        /// 3000 gives 0.
        /// </summary>
        public static double AbsNegValue(this double value)
        {
            return value < 0 ? -value : 0;
        }

        /// <summary>
        /// Rounds to whole units, halves away from zero: 2.5 gives 3, −6000.5 gives −6001.
        /// </summary>
        public static double Round(double value)
        {
            return RoundDecimals(0, value);
        }

        /// <summary>
        /// Rounds down to whole units: 370.2 gives 370.
        /// </summary>
        public static double RoundDown(double value)
        {
            return RoundDown(1, value);
        }

        /// <summary>
        /// Rounds down to a multiple of step: with step 100, 40 123 gives 40 100. Down means toward
        /// minus infinity, so with step 10, 57 gives 50 and −57 gives −60.
        /// </summary>
        public static double RoundDown(long step, double value)
        {
            decimal d;
            if (!TryDecimal(value, out d))
            {
                return value;
            }
            return (double)(Math.Floor(d / step) * step);
        }

        /// <summary>
        /// Rounds up to a multiple of step: with step 100, 5 860 gives 5 900. Up means toward plus
        /// infinity, so with step 10, −57 gives −50.
        /// </summary>
        public static double RoundUp(long step, double value)
        {
            decimal d;
            if (!TryDecimal(value, out d))
            {
                return value;
            }
            return (double)(Math.Ceiling(d / step) * step);
        }

        /// <summary>
        /// Rounds to the given number of decimals, halves away from zero: 12.345 with 2 gives 12.35.
        /// </summary>
        public static double RoundDecimals(int decimals, double value)
        {
            decimal d;
            if (!TryDecimal(value, out d))
            {
                return value;
            }
            return (double)Math.Round(d, decimals, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Cuts to the given number of decimals, toward minus infinity: 1.1525 with 2 gives 1.15,
        /// 1.0875 gives 1.08.
        /// </summary>
        public static double RoundDecimalsDown(int decimals, double value)
        {
            decimal d;
            if (!TryDecimal(value, out d))
            {
                return value;
            }
            decimal factor = 1;
            for (int i = 0; i < decimals; i++)
            {
                factor *= 10;
            }
            return (double)(Math.Floor(d * factor) / factor);
        }

        /// <summary>
        /// A depreciation amount is taken in whole units, rounded like any other amount.
        /// </summary>
        public static double RoundAvskr(double value)
        {
            return Round(value);
        }

        public static long ControlNoToFormNo(long controlNo)
        {
            return CoreMainForm.MainForm.ControlNoToFormNo(controlNo);
        }

        public static long ControlNoToPageNo(long controlNo)
        {
            return CoreMainForm.MainForm.ControlNoToPageNo(controlNo);
        }

        public static long ControlNoToFieldNo(long controlNo)
        {
            return CoreMainForm.MainForm.ControlNoToFieldNo(controlNo);
        }

        private static bool TryDecimal(double value, out decimal d)
        {
            d = 0;
            if (double.IsNaN(value) || double.IsInfinity(value) || Math.Abs(value) >= 1e20)
            {
                return false;
            }
            // The conversion keeps 15 significant digits, which drops the binary noise of a
            // product like 0.2426 * 100000.
            d = (decimal)value;
            return true;
        }
    }
}
