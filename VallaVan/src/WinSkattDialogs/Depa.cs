/*
 * Two shared label strings, kept together so that text matched against them stays identical.
 */
using CoreCommonTypes;
using System.Windows.Controls;

namespace WinSkattDialogs
{
    public class Depa
    {
        public const string VISAALLADEPAER        = "Visa alla depåer";
        public const string VARDEPAPPERSDEPA      = "Värdepappersdepå";
    }
}
