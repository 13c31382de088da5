// Stand-in for the Actipro wizard resource keys: the keys the program restyles, each a
// ComponentResourceKey named after itself, for code, {x:Static} and {DynamicResource}.
using System.Windows;

namespace ActiproSoftware.Windows.Controls.Wizard.Themes
{
    public static class WizardCommonDictionary
    {
        public static ComponentResourceKey PageExteriorHeaderBackgroundBrushKey { get; } = new ComponentResourceKey(typeof(WizardCommonDictionary), "PageExteriorHeaderBackgroundBrushKey");
    }
}
