// Stand-in for the Actipro navigation bar resource keys: the keys the program restyles, each a
// ComponentResourceKey named after itself, for code, {x:Static} and {DynamicResource}.
using System.Windows;

namespace ActiproSoftware.Windows.Controls.Navigation.Themes
{
    /// <summary>
    /// This stub declares only the eleven keys below, fewer than the Actipro class, so the
    /// reflection in AddResourceKeys finds just these eleven.
    /// </summary>
    public static class NavigationBarCommonDictionary
    {
        public static ComponentResourceKey BackgroundBrushKey { get; } = new ComponentResourceKey(typeof(NavigationBarCommonDictionary), "BackgroundBrushKey");

        public static ComponentResourceKey BorderBrushKey { get; } = new ComponentResourceKey(typeof(NavigationBarCommonDictionary), "BorderBrushKey");

        public static ComponentResourceKey HeaderBackgroundNormalBrushKey { get; } = new ComponentResourceKey(typeof(NavigationBarCommonDictionary), "HeaderBackgroundNormalBrushKey");

        public static ComponentResourceKey HeaderForegroundNormalBrushKey { get; } = new ComponentResourceKey(typeof(NavigationBarCommonDictionary), "HeaderForegroundNormalBrushKey");

        public static ComponentResourceKey MinimizedPopupToggleButtonBackgroundNormalBrushKey { get; } = new ComponentResourceKey(typeof(NavigationBarCommonDictionary), "MinimizedPopupToggleButtonBackgroundNormalBrushKey");

        public static ComponentResourceKey MinimizedPopupToggleButtonForegroundNormalBrushKey { get; } = new ComponentResourceKey(typeof(NavigationBarCommonDictionary), "MinimizedPopupToggleButtonForegroundNormalBrushKey");

        public static ComponentResourceKey PaneHeaderBackgroundNormalBrushKey { get; } = new ComponentResourceKey(typeof(NavigationBarCommonDictionary), "PaneHeaderBackgroundNormalBrushKey");

        public static ComponentResourceKey PaneHeaderBackgroundSelectedBrushKey { get; } = new ComponentResourceKey(typeof(NavigationBarCommonDictionary), "PaneHeaderBackgroundSelectedBrushKey");

        public static ComponentResourceKey PaneHeaderForegroundNormalBrushKey { get; } = new ComponentResourceKey(typeof(NavigationBarCommonDictionary), "PaneHeaderForegroundNormalBrushKey");

        public static ComponentResourceKey SplitterBackgroundBrushKey { get; } = new ComponentResourceKey(typeof(NavigationBarCommonDictionary), "SplitterBackgroundBrushKey");

        public static ComponentResourceKey WindowBackgroundBrushKey { get; } = new ComponentResourceKey(typeof(NavigationBarCommonDictionary), "WindowBackgroundBrushKey");
    }
}
