/*
 * Three shared label strings; because they are const, callers embed their values at compile time,
 * so editing one needs recompiling every caller.
 */
using CoreCommonTypes;
using System.Windows.Controls;

namespace WinSkattDialogs
{
    public class TransaktionsTyp
    {
        public const string KOP = "Köp";
        public const string SALJ = "Sälj";
        public const string SPLIT = "Split";
    }
}
