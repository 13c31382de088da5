// Stand-in for the Actipro explorer bar resource keys: the keys the program restyles, each a
// ComponentResourceKey named after itself, for code, {x:Static} and {DynamicResource}.
using System.Windows;

namespace ActiproSoftware.Windows.Controls.Navigation.Themes
{
    /// <summary>
    /// This stub declares only the eight keys below, fewer than the Actipro class, so the
    /// reflection in AddResourceKeys finds just these eight.
    /// </summary>
    public static class ExplorerBarCommonDictionary
    {
        public static ComponentResourceKey ExpanderBackgroundNormalAlternateBrushKey { get; } = new ComponentResourceKey(typeof(ExplorerBarCommonDictionary), "ExpanderBackgroundNormalAlternateBrushKey");

        public static ComponentResourceKey ExpanderBorderNormalAlternateBrushKey { get; } = new ComponentResourceKey(typeof(ExplorerBarCommonDictionary), "ExpanderBorderNormalAlternateBrushKey");

        public static ComponentResourceKey ExpanderHeaderBackgroundHoverAlternateBrushKey { get; } = new ComponentResourceKey(typeof(ExplorerBarCommonDictionary), "ExpanderHeaderBackgroundHoverAlternateBrushKey");

        public static ComponentResourceKey ExpanderHeaderBackgroundNormalAlternateBrushKey { get; } = new ComponentResourceKey(typeof(ExplorerBarCommonDictionary), "ExpanderHeaderBackgroundNormalAlternateBrushKey");

        public static ComponentResourceKey ExpanderHeaderButtonBackgroundNormalAlternateBrushKey { get; } = new ComponentResourceKey(typeof(ExplorerBarCommonDictionary), "ExpanderHeaderButtonBackgroundNormalAlternateBrushKey");

        public static ComponentResourceKey ExpanderHeaderButtonBackgroundNormalBrushKey { get; } = new ComponentResourceKey(typeof(ExplorerBarCommonDictionary), "ExpanderHeaderButtonBackgroundNormalBrushKey");

        public static ComponentResourceKey ExpanderHeaderButtonBorderNormalAlternateBrushKey { get; } = new ComponentResourceKey(typeof(ExplorerBarCommonDictionary), "ExpanderHeaderButtonBorderNormalAlternateBrushKey");

        public static ComponentResourceKey ExpanderHeaderButtonBorderNormalBrushKey { get; } = new ComponentResourceKey(typeof(ExplorerBarCommonDictionary), "ExpanderHeaderButtonBorderNormalBrushKey");
    }
}
