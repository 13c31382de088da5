// Stand-in for the Actipro ribbon resource keys: the keys the program restyles, each a
// ComponentResourceKey named after itself, for code, {x:Static} and {DynamicResource}.
using System.Windows;

namespace ActiproSoftware.Windows.Controls.Ribbon.Themes
{
    public static class RibbonCommonDictionary
    {
        public static ComponentResourceKey ButtonGroupBackgroundBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "ButtonGroupBackgroundBrushKey");

        public static ComponentResourceKey ButtonGroupBorderBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "ButtonGroupBorderBrushKey");

        public static ComponentResourceKey GroupLabelBackgroundHoverBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "GroupLabelBackgroundHoverBrushKey");

        public static ComponentResourceKey GroupLabelBackgroundNormalBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "GroupLabelBackgroundNormalBrushKey");

        public static ComponentResourceKey GroupLabelForegroundBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "GroupLabelForegroundBrushKey");

        public static ComponentResourceKey RibbonBackgroundBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "RibbonBackgroundBrushKey");

        public static ComponentResourceKey RibbonControlInnerBorderHoverBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "RibbonControlInnerBorderHoverBrushKey");

        public static ComponentResourceKey RibbonControlInnerBorderHoverSelectedBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "RibbonControlInnerBorderHoverSelectedBrushKey");

        public static ComponentResourceKey RibbonControlInnerBorderPopupOpenBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "RibbonControlInnerBorderPopupOpenBrushKey");

        public static ComponentResourceKey RibbonControlInnerBorderPressedBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "RibbonControlInnerBorderPressedBrushKey");

        public static ComponentResourceKey RibbonControlInnerBorderSelectedBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "RibbonControlInnerBorderSelectedBrushKey");

        public static ComponentResourceKey RibbonControlLargeBackgroundDisabledBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "RibbonControlLargeBackgroundDisabledBrushKey");

        public static ComponentResourceKey RibbonControlLargeBackgroundHoverBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "RibbonControlLargeBackgroundHoverBrushKey");

        public static ComponentResourceKey RibbonControlLargeBackgroundHoverSelectedBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "RibbonControlLargeBackgroundHoverSelectedBrushKey");

        public static ComponentResourceKey RibbonControlLargeBackgroundPopupOpenBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "RibbonControlLargeBackgroundPopupOpenBrushKey");

        public static ComponentResourceKey RibbonControlLargeBackgroundSelectedBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "RibbonControlLargeBackgroundSelectedBrushKey");

        public static ComponentResourceKey RibbonControlLargeBackgroundSemiHoverBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "RibbonControlLargeBackgroundSemiHoverBrushKey");

        public static ComponentResourceKey RibbonControlLargeRadialBackgroundPopupOpenBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "RibbonControlLargeRadialBackgroundPopupOpenBrushKey");

        public static ComponentResourceKey RibbonControlLargeRadialBackgroundPressedBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "RibbonControlLargeRadialBackgroundPressedBrushKey");

        public static ComponentResourceKey RibbonControlOuterBorderDisabledBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "RibbonControlOuterBorderDisabledBrushKey");

        public static ComponentResourceKey RibbonControlOuterBorderHoverBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "RibbonControlOuterBorderHoverBrushKey");

        public static ComponentResourceKey RibbonControlOuterBorderHoverSelectedBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "RibbonControlOuterBorderHoverSelectedBrushKey");

        public static ComponentResourceKey RibbonControlOuterBorderPopupOpenBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "RibbonControlOuterBorderPopupOpenBrushKey");

        public static ComponentResourceKey RibbonControlOuterBorderPressedBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "RibbonControlOuterBorderPressedBrushKey");

        public static ComponentResourceKey RibbonControlOuterBorderSelectedBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "RibbonControlOuterBorderSelectedBrushKey");

        public static ComponentResourceKey RibbonControlRightArrowBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "RibbonControlRightArrowBrushKey");

        public static ComponentResourceKey RibbonControlSmallBackgroundDisabledBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "RibbonControlSmallBackgroundDisabledBrushKey");

        public static ComponentResourceKey RibbonControlSmallBackgroundHoverBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "RibbonControlSmallBackgroundHoverBrushKey");

        public static ComponentResourceKey RibbonControlSmallBackgroundHoverSelectedBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "RibbonControlSmallBackgroundHoverSelectedBrushKey");

        public static ComponentResourceKey RibbonControlSmallBackgroundPopupOpenBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "RibbonControlSmallBackgroundPopupOpenBrushKey");

        public static ComponentResourceKey RibbonControlSmallBackgroundPressedBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "RibbonControlSmallBackgroundPressedBrushKey");

        public static ComponentResourceKey RibbonControlSmallBackgroundSelectedBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "RibbonControlSmallBackgroundSelectedBrushKey");

        public static ComponentResourceKey RibbonControlSmallBackgroundSemiHoverBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "RibbonControlSmallBackgroundSemiHoverBrushKey");

        public static ComponentResourceKey RibbonControlSmallRadialBackgroundPopupOpenBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "RibbonControlSmallRadialBackgroundPopupOpenBrushKey");

        public static ComponentResourceKey RibbonControlSmallRadialBackgroundPressedBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "RibbonControlSmallRadialBackgroundPressedBrushKey");

        public static ComponentResourceKey ScreenTipBackgroundBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "ScreenTipBackgroundBrushKey");

        public static ComponentResourceKey StatusBarItemBackgroundAlternateBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "StatusBarItemBackgroundAlternateBrushKey");

        public static ComponentResourceKey StatusBarItemBackgroundBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "StatusBarItemBackgroundBrushKey");

        public static ComponentResourceKey TabBackgroundFocusedBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "TabBackgroundFocusedBrushKey");

        public static ComponentResourceKey TabBackgroundHighlightAlternateHoverBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "TabBackgroundHighlightAlternateHoverBrushKey");

        public static ComponentResourceKey TabBackgroundHighlightHoverBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "TabBackgroundHighlightHoverBrushKey");

        public static ComponentResourceKey TabBackgroundHoverBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "TabBackgroundHoverBrushKey");

        public static ComponentResourceKey TabBackgroundSelectedBottomBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "TabBackgroundSelectedBottomBrushKey");

        public static ComponentResourceKey TabBackgroundSelectedBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "TabBackgroundSelectedBrushKey");

        public static ComponentResourceKey TabContentBackgroundBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "TabContentBackgroundBrushKey");

        public static ComponentResourceKey TabContentInnerBorderBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "TabContentInnerBorderBrushKey");

        public static ComponentResourceKey TabContentOuterBorderBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "TabContentOuterBorderBrushKey");

        public static ComponentResourceKey TabForegroundHoverBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "TabForegroundHoverBrushKey");

        public static ComponentResourceKey TabForegroundSelectedBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "TabForegroundSelectedBrushKey");

        public static ComponentResourceKey TabInnerBorderSelectedBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "TabInnerBorderSelectedBrushKey");

        public static ComponentResourceKey TabOuterBorderSelectedBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "TabOuterBorderSelectedBrushKey");

        public static ComponentResourceKey TabSeparatorBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "TabSeparatorBrushKey");

        public static ComponentResourceKey WindowBackgroundBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "WindowBackgroundBrushKey");

        public static ComponentResourceKey WindowInnerLeftBorderActiveBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "WindowInnerLeftBorderActiveBrushKey");

        public static ComponentResourceKey WindowInnerLeftBorderInactiveBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "WindowInnerLeftBorderInactiveBrushKey");

        public static ComponentResourceKey WindowInnerRightBorderActiveBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "WindowInnerRightBorderActiveBrushKey");

        public static ComponentResourceKey WindowInnerRightBorderInactiveBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "WindowInnerRightBorderInactiveBrushKey");

        public static ComponentResourceKey WindowInnerTopBorderActiveBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "WindowInnerTopBorderActiveBrushKey");

        public static ComponentResourceKey WindowInnerTopBorderInactiveBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "WindowInnerTopBorderInactiveBrushKey");

        public static ComponentResourceKey WindowTitleBarBackgroundActiveBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "WindowTitleBarBackgroundActiveBrushKey");

        public static ComponentResourceKey WindowTitleBarBackgroundInactiveBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "WindowTitleBarBackgroundInactiveBrushKey");

        public static ComponentResourceKey WindowTitleBarButtonBackgroundActiveHoverBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "WindowTitleBarButtonBackgroundActiveHoverBrushKey");

        public static ComponentResourceKey WindowTitleBarButtonBackgroundActiveHoverHighlightBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "WindowTitleBarButtonBackgroundActiveHoverHighlightBrushKey");

        public static ComponentResourceKey WindowTitleBarButtonBackgroundActivePressedBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "WindowTitleBarButtonBackgroundActivePressedBrushKey");

        public static ComponentResourceKey WindowTitleBarButtonBackgroundActivePressedHighlightBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "WindowTitleBarButtonBackgroundActivePressedHighlightBrushKey");

        public static ComponentResourceKey WindowTitleBarInnerBorderActiveBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "WindowTitleBarInnerBorderActiveBrushKey");

        public static ComponentResourceKey WindowWorkspaceBackgroundBrushKey { get; } = new ComponentResourceKey(typeof(RibbonCommonDictionary), "WindowWorkspaceBackgroundBrushKey");
    }
}
