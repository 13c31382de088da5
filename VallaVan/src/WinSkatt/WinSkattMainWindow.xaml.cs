using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using ActiproSoftware.Windows.Controls.Ribbon;
using ActiproSoftware.Windows.Themes;
using ActiproSoftware.Windows.Controls.Ribbon.Themes;
using ActiproSoftware.Windows.Controls.Wizard.Themes;
using ActiproSoftware.Windows.Controls.Navigation.Themes;
using System.Windows.Threading;
using System.Windows.Controls;
using ActiproSoftware.Windows.Controls;
using ActiproSoftware.Windows.Controls.Wizard;
using ActiproSoftware.Windows.Controls.Navigation;
using WinSkattMainClass;
using System.Collections.Generic;
using System.Windows.Controls.Primitives;
using CoreSharedResources;
using CoreCommonTypes;
using CoreDataBase;

namespace WinSkatt
{
	/// <summary>
	/// Interaction logic for WinSkattMainWindow.xaml
	/// </summary>
	public partial class WinSkattMainWindow
	{

		#region Restyle themes

		/// <summary>
		/// Restyles all skinnable themes.
		/// </summary>
		public static void RestyleThemes()
		{
			// Get the alternate dictionary for Ribbon.
			ResourceDictionary rd = ThemeManager.GetResourceDictionary("LunaHomestead", "Ribbon");

			// ResourceDictionary.Add throws ArgumentException when the key already exists, so
			// every override in this method removes the key first. Remove on an absent key does
			// nothing, which also lets this method run a second time without failing.
			rd.Remove(RibbonCommonDictionary.WindowBackgroundBrushKey);
			// An object initializer on Color starts from the all-zero struct, so A has to be set
			// explicitly. Without it A stays 0 and the colour is fully transparent.
			Color color = new Color() { R = 156, G = 166, B = 95, A = 255 };
			Brush brush = new SolidColorBrush(color);
			rd.Add(RibbonCommonDictionary.WindowBackgroundBrushKey, brush);

			rd.Remove(WizardCommonDictionary.PageExteriorHeaderBackgroundBrushKey);
			// The 90-degree angle makes the gradient vertical, with Olive at the top fading to
			// White at the bottom.
			brush = new LinearGradientBrush(Colors.Olive, Colors.White, 90);
			rd.Add(WizardCommonDictionary.PageExteriorHeaderBackgroundBrushKey, brush);

			// Restyle
			rd.Remove(NavigationBarCommonDictionary.PaneHeaderBackgroundSelectedBrushKey);
			brush = new LinearGradientBrush(Colors.Olive, Colors.White, 90);
			rd.Add(NavigationBarCommonDictionary.PaneHeaderBackgroundSelectedBrushKey, brush);

			// Registering under the same theme and name used for the lookup puts the edited
			// dictionary back for that theme.
			ThemeManager.Register("LunaHomestead", "Ribbon", rd);



			// Get the alternate silver dictionary for NavigationBar.
			rd = ThemeManager.GetResourceDictionary("Office2007Silver", "NavigationBar");
			// Restyle
			rd.Remove(NavigationBarCommonDictionary.PaneHeaderBackgroundSelectedBrushKey);
			brush = new LinearGradientBrush(Colors.Silver, Colors.White, 90);
			rd.Add(NavigationBarCommonDictionary.PaneHeaderBackgroundSelectedBrushKey, brush);



			// Register
			// Update the silver theme
			ThemeManager.Register("Office2007Silver", "NavigationBar", rd);



			// Define colors
			Color northernBlueColor = new Color() { A = 240, R = 62, G = 68, B = 67 };
			Color darkOrange = new Color() { A = 255, R = 96, G = 29, B = 3 };
			Color darkPurple = new Color() { A = 255, R = 31, G = 32, B = 36 };
			Color darkestPurple = new Color() { A = 255, R = 28, G = 29, B = 33 };
			Color lightPurple = new Color() { A = 255, R = 162, G = 160, B = 165 };
			Color lighterPurple = new Color() { A = 255, R = 173, G = 168, B = 172 };
			Color lightestPurple = new Color() { A = 255, R = 204, G = 208, B = 208 };

			LinearGradientBrush gradientBrush = new LinearGradientBrush();
			// StartPoint and EndPoint share X = 0.5, so the gradient runs straight down, the same
			// direction as the 90-degree angle used elsewhere.
			gradientBrush.StartPoint = new System.Windows.Point(0.5, 0);
			gradientBrush.EndPoint = new System.Windows.Point(0.5, 1);
			// The stops sit at offsets 0.9 and 1, so the top 90% of the area is solid darkPurple
			// and only the bottom 10% blends to lightPurple. Offsets are relative to the bounding
			// box: a 200 px tall bar stays solid for 180 px and fades over the last 20 px.
			gradientBrush.GradientStops.Add(new GradientStop(darkPurple, 0.9));
			gradientBrush.GradientStops.Add(new GradientStop(lightPurple, 1));

			// Get the black dictionary for NavigationBar.
			rd = ThemeManager.GetResourceDictionary("Office2007Black", "NavigationBar");
			// In tier 0 the block below fetches this theme's NavigationBar dictionary again and
			// writes solid black under BackgroundBrushKey, so this white-to-black gradient is
			// replaced there.
			LinearGradientBrush lgb = new LinearGradientBrush(Colors.White, Colors.Black, 90);

			rd.Remove(NavigationBarCommonDictionary.BackgroundBrushKey);
			rd.Add(NavigationBarCommonDictionary.BackgroundBrushKey, lgb);

			ThemeManager.Register("Office2007Black", "NavigationBar", rd);





			//Restyle
			rd = ThemeManager.GetResourceDictionary("Office2007Blue", "NavigationBar");
			rd.Remove(NavigationBarCommonDictionary.BackgroundBrushKey);
			rd.Add(NavigationBarCommonDictionary.BackgroundBrushKey, gradientBrush);

			rd.Remove(NavigationBarCommonDictionary.WindowBackgroundBrushKey);
			// northernBlueColor has A = 240, so this fill is about 94% opaque (240 / 255 ≈ 0.94)
			// and lets a little of what lies behind show through.
			brush = new SolidColorBrush(northernBlueColor);
			rd.Add(NavigationBarCommonDictionary.WindowBackgroundBrushKey, brush);

			rd.Remove(NavigationBarCommonDictionary.MinimizedPopupToggleButtonBackgroundNormalBrushKey);
			// The same partial alpha carries into the top of this gradient, which blends to white
			// at the bottom.
			brush = new LinearGradientBrush(northernBlueColor, Colors.White, 90);
			rd.Add(NavigationBarCommonDictionary.MinimizedPopupToggleButtonBackgroundNormalBrushKey, brush);

			rd.Remove(NavigationBarCommonDictionary.HeaderBackgroundNormalBrushKey);
			// Header text on this darkOrange background is set to white a few lines below.
			brush = new SolidColorBrush(darkOrange);
			rd.Add(NavigationBarCommonDictionary.HeaderBackgroundNormalBrushKey, brush);

			// Hack
			rd.Remove(NavigationBarCommonDictionary.SplitterBackgroundBrushKey);
			brush = new SolidColorBrush(darkPurple);
			rd.Add(NavigationBarCommonDictionary.SplitterBackgroundBrushKey, brush);

			rd.Remove(NavigationBarCommonDictionary.HeaderForegroundNormalBrushKey);
			brush = new SolidColorBrush(Colors.White);
			rd.Add(NavigationBarCommonDictionary.HeaderForegroundNormalBrushKey, brush);

			rd.Remove(NavigationBarCommonDictionary.MinimizedPopupToggleButtonForegroundNormalBrushKey);
			brush = new SolidColorBrush(Colors.White);
			rd.Add(NavigationBarCommonDictionary.MinimizedPopupToggleButtonForegroundNormalBrushKey, brush);

			rd.Remove(NavigationBarCommonDictionary.PaneHeaderBackgroundNormalBrushKey);
			// With a transparent brush, the pane header has no fill of its own. Its text is set to
			// white just below.
			brush = new SolidColorBrush(Colors.Transparent);
			rd.Add(NavigationBarCommonDictionary.PaneHeaderBackgroundNormalBrushKey, brush);

			rd.Remove(NavigationBarCommonDictionary.PaneHeaderForegroundNormalBrushKey);
			brush = new SolidColorBrush(Colors.White);
			rd.Add(NavigationBarCommonDictionary.PaneHeaderForegroundNormalBrushKey, brush);

			rd.Remove(NavigationBarCommonDictionary.BorderBrushKey);
			brush = new SolidColorBrush(northernBlueColor);
			rd.Add(NavigationBarCommonDictionary.BorderBrushKey, brush);

			ThemeManager.Register("Office2007Blue", "NavigationBar", rd);



			// Get the blue dictionary for ExplorerBar.
			rd = ThemeManager.GetResourceDictionary("Office2007Blue", "ExplorerBar");

			// Restyle
			rd.Remove(ExplorerBarCommonDictionary.ExpanderHeaderBackgroundNormalAlternateBrushKey);
			// The normal and hover alternate header backgrounds both use darkOrange, so hovering
			// does not change the header colour.
			brush = new SolidColorBrush(darkOrange);
			rd.Add(ExplorerBarCommonDictionary.ExpanderHeaderBackgroundNormalAlternateBrushKey, brush);

			rd.Remove(ExplorerBarCommonDictionary.ExpanderHeaderBackgroundHoverAlternateBrushKey);
			brush = new SolidColorBrush(darkOrange);
			rd.Add(ExplorerBarCommonDictionary.ExpanderHeaderBackgroundHoverAlternateBrushKey, brush);

			rd.Remove(ExplorerBarCommonDictionary.ExpanderHeaderButtonBackgroundNormalBrushKey);
			// This one transparent brush is reused for the alternate button background and both
			// button border keys below. As a result, the expander header buttons draw no fill or
			// border of their own.
			brush = new SolidColorBrush(Colors.Transparent);
			rd.Add(ExplorerBarCommonDictionary.ExpanderHeaderButtonBackgroundNormalBrushKey, brush);

			rd.Remove(ExplorerBarCommonDictionary.ExpanderHeaderButtonBackgroundNormalAlternateBrushKey);
			rd.Add(ExplorerBarCommonDictionary.ExpanderHeaderButtonBackgroundNormalAlternateBrushKey, brush);

			rd.Remove(ExplorerBarCommonDictionary.ExpanderHeaderButtonBorderNormalBrushKey);
			rd.Add(ExplorerBarCommonDictionary.ExpanderHeaderButtonBorderNormalBrushKey, brush);

			rd.Remove(ExplorerBarCommonDictionary.ExpanderHeaderButtonBorderNormalAlternateBrushKey);
			rd.Add(ExplorerBarCommonDictionary.ExpanderHeaderButtonBorderNormalAlternateBrushKey, brush);

			// Restyle
			rd.Remove(ExplorerBarCommonDictionary.ExpanderBackgroundNormalAlternateBrushKey);
			// The same gradient instance is also used for the expander border just below, so the
			// border matches the fill instead of standing out.
			brush = new LinearGradientBrush(lighterPurple, lightestPurple, 90);
			rd.Add(ExplorerBarCommonDictionary.ExpanderBackgroundNormalAlternateBrushKey, brush);

			rd.Remove(ExplorerBarCommonDictionary.ExpanderBorderNormalAlternateBrushKey);
			rd.Add(ExplorerBarCommonDictionary.ExpanderBorderNormalAlternateBrushKey, brush);

			ThemeManager.Register("Office2007Blue", "ExplorerBar", rd);



			// Restyle
			rd = ThemeManager.GetResourceDictionary("Office2007Blue", "Ribbon");

			rd.Remove(RibbonCommonDictionary.StatusBarItemBackgroundBrushKey);
			// The same darkOrange instance also goes under the alternate status bar item key, so
			// both item styles look alike.
			brush = new SolidColorBrush(darkOrange);
			rd.Add(RibbonCommonDictionary.StatusBarItemBackgroundBrushKey, brush);

			rd.Remove(RibbonCommonDictionary.StatusBarItemBackgroundAlternateBrushKey);
			rd.Add(RibbonCommonDictionary.StatusBarItemBackgroundAlternateBrushKey, brush);

			// Restyle
			rd.Remove(RibbonCommonDictionary.GroupLabelForegroundBrushKey);
			brush = new SolidColorBrush(Colors.White);
			rd.Add(RibbonCommonDictionary.GroupLabelForegroundBrushKey, brush);

			rd.Remove(RibbonCommonDictionary.GroupLabelBackgroundNormalBrushKey);
			brush = new SolidColorBrush(darkestPurple);
			rd.Add(RibbonCommonDictionary.GroupLabelBackgroundNormalBrushKey, brush);

			// Hover uses the same darkestPurple as the normal state, so group labels do not change
			// when the pointer is over them.
			rd.Remove(RibbonCommonDictionary.GroupLabelBackgroundHoverBrushKey);
			brush = new SolidColorBrush(darkestPurple);
			rd.Add(RibbonCommonDictionary.GroupLabelBackgroundHoverBrushKey, brush);

			rd.Remove(RibbonCommonDictionary.RibbonBackgroundBrushKey);
			brush = new SolidColorBrush(darkestPurple);
			rd.Add(RibbonCommonDictionary.RibbonBackgroundBrushKey, brush);

			// brush still holds the darkestPurple instance from the ribbon background, so selected
			// tab text is darkestPurple. The selected tab background set further down is the
			// lighter gradient.
			rd.Remove(RibbonCommonDictionary.TabForegroundSelectedBrushKey);
			rd.Add(RibbonCommonDictionary.TabForegroundSelectedBrushKey, brush);

			rd.Remove(RibbonCommonDictionary.TabForegroundHoverBrushKey);
			brush = new SolidColorBrush(Colors.White);
			rd.Add(RibbonCommonDictionary.TabForegroundHoverBrushKey, brush);

			rd.Remove(RibbonCommonDictionary.TabContentBackgroundBrushKey);
			// This lighter-to-lightest gradient instance is shared by the tab content fill, its
			// inner and outer borders, the separator and the selected tab. Together they render as
			// one continuous surface.
			brush = new LinearGradientBrush(lighterPurple, lightestPurple, 90);
			rd.Add(RibbonCommonDictionary.TabContentBackgroundBrushKey, brush);

			rd.Remove(RibbonCommonDictionary.TabContentOuterBorderBrushKey);
			rd.Add(RibbonCommonDictionary.TabContentOuterBorderBrushKey, brush);

			rd.Remove(RibbonCommonDictionary.TabContentInnerBorderBrushKey);
			rd.Add(RibbonCommonDictionary.TabContentInnerBorderBrushKey, brush);

			rd.Remove(RibbonCommonDictionary.TabSeparatorBrushKey);
			rd.Add(RibbonCommonDictionary.TabSeparatorBrushKey, brush);

			rd.Remove(RibbonCommonDictionary.TabBackgroundSelectedBrushKey);
			rd.Add(RibbonCommonDictionary.TabBackgroundSelectedBrushKey, brush);

			rd.Remove(RibbonCommonDictionary.TabOuterBorderSelectedBrushKey);
			rd.Add(RibbonCommonDictionary.TabOuterBorderSelectedBrushKey, brush);

			rd.Remove(RibbonCommonDictionary.TabBackgroundSelectedBottomBrushKey);
			rd.Add(RibbonCommonDictionary.TabBackgroundSelectedBottomBrushKey, brush);

			rd.Remove(RibbonCommonDictionary.TabInnerBorderSelectedBrushKey);
			rd.Add(RibbonCommonDictionary.TabInnerBorderSelectedBrushKey, brush);

			// Update the blue theme
			ThemeManager.Register("Office2007Blue", "Ribbon", rd);

			// WinSkattMain.Instance must already be set when this static method runs, or this line
			// throws NullReferenceException. Every brush this tier-0 block installs is a plain
			// SolidColorBrush, with no gradients.
			if (WinSkattMainClass.WinSkattMain.Instance.RenderingTier == 0)
			{
				// Get the black dictionary for NavigationBar.
				rd = ThemeManager.GetResourceDictionary("Office2007Black", "NavigationBar");
				// Each of these three brushes is shared across several keys in the tier-0
				// navigation bar, explorer bar and ribbon. Changing one instance changes every
				// place it is used.
				Brush backgroundBrush = new SolidColorBrush(Colors.LightGray);
				Brush groupLabelBackgroundBrush = new SolidColorBrush(Colors.DarkGray);
				Brush winBackBrush = new SolidColorBrush(Colors.Black);

				rd.Remove(NavigationBarCommonDictionary.BackgroundBrushKey);
				rd.Add(NavigationBarCommonDictionary.BackgroundBrushKey, winBackBrush);
				rd.Remove(NavigationBarCommonDictionary.WindowBackgroundBrushKey);
				rd.Add(NavigationBarCommonDictionary.WindowBackgroundBrushKey, backgroundBrush);

				// Restyle
				rd.Remove(NavigationBarCommonDictionary.MinimizedPopupToggleButtonBackgroundNormalBrushKey);
				rd.Add(NavigationBarCommonDictionary.MinimizedPopupToggleButtonBackgroundNormalBrushKey, backgroundBrush);

				rd.Remove(NavigationBarCommonDictionary.HeaderBackgroundNormalBrushKey);
				rd.Add(NavigationBarCommonDictionary.HeaderBackgroundNormalBrushKey, winBackBrush);

				// Hack
				rd.Remove(NavigationBarCommonDictionary.SplitterBackgroundBrushKey);
				rd.Add(NavigationBarCommonDictionary.SplitterBackgroundBrushKey, winBackBrush);
				rd.Remove(NavigationBarCommonDictionary.HeaderForegroundNormalBrushKey);
				brush = new SolidColorBrush(Colors.White);
				rd.Add(NavigationBarCommonDictionary.HeaderForegroundNormalBrushKey, brush);

				rd.Remove(NavigationBarCommonDictionary.MinimizedPopupToggleButtonForegroundNormalBrushKey);
				brush = new SolidColorBrush(Colors.DarkGray);
				rd.Add(NavigationBarCommonDictionary.MinimizedPopupToggleButtonForegroundNormalBrushKey, brush);

				rd.Remove(NavigationBarCommonDictionary.PaneHeaderBackgroundNormalBrushKey);
				brush = new SolidColorBrush(Colors.Transparent);
				rd.Add(NavigationBarCommonDictionary.PaneHeaderBackgroundNormalBrushKey, brush);

				rd.Remove(NavigationBarCommonDictionary.PaneHeaderForegroundNormalBrushKey);
				brush = new SolidColorBrush(Colors.White);
				rd.Add(NavigationBarCommonDictionary.PaneHeaderForegroundNormalBrushKey, brush);

				ThemeManager.Register("Office2007Black", "NavigationBar", rd);




				// Restyle
				rd = ThemeManager.GetResourceDictionary("Office2007Black", "ExplorerBar");

				// Both alternate expander header states use the black window brush, so hovering
				// does not change the header colour.
				rd.Remove(ExplorerBarCommonDictionary.ExpanderHeaderBackgroundNormalAlternateBrushKey);
				rd.Add(ExplorerBarCommonDictionary.ExpanderHeaderBackgroundNormalAlternateBrushKey, winBackBrush);

				rd.Remove(ExplorerBarCommonDictionary.ExpanderHeaderBackgroundHoverAlternateBrushKey);
				rd.Add(ExplorerBarCommonDictionary.ExpanderHeaderBackgroundHoverAlternateBrushKey, winBackBrush);

				rd.Remove(ExplorerBarCommonDictionary.ExpanderHeaderButtonBackgroundNormalBrushKey);
				// As in the blue explorer bar, one transparent brush covers the button background
				// and borders, so the header buttons draw no chrome of their own.
				brush = new SolidColorBrush(Colors.Transparent);
				rd.Add(ExplorerBarCommonDictionary.ExpanderHeaderButtonBackgroundNormalBrushKey, brush);

				rd.Remove(ExplorerBarCommonDictionary.ExpanderHeaderButtonBackgroundNormalAlternateBrushKey);
				rd.Add(ExplorerBarCommonDictionary.ExpanderHeaderButtonBackgroundNormalAlternateBrushKey, brush);

				rd.Remove(ExplorerBarCommonDictionary.ExpanderHeaderButtonBorderNormalBrushKey);
				rd.Add(ExplorerBarCommonDictionary.ExpanderHeaderButtonBorderNormalBrushKey, brush);

				rd.Remove(ExplorerBarCommonDictionary.ExpanderHeaderButtonBorderNormalAlternateBrushKey);
				rd.Add(ExplorerBarCommonDictionary.ExpanderHeaderButtonBorderNormalAlternateBrushKey, brush);

				ThemeManager.Register("Office2007Black", "ExplorerBar", rd);




				// Restyle
				rd = ThemeManager.GetResourceDictionary("Office2007Black", "Ribbon");
				rd.Remove(RibbonCommonDictionary.WindowWorkspaceBackgroundBrushKey);

				color = new Color() { A = 255, R = 201, G = 111, B = 00 };
				brush = new SolidColorBrush(Colors.DarkRed);
				rd.Add(RibbonCommonDictionary.WindowWorkspaceBackgroundBrushKey, brush);



				// An opaque dark grey (55, 55, 55) shared by the normal and alternate status bar
				// item backgrounds.
				color = new Color() { R = 55, G = 55, B = 55, A = 255 };
				rd.Remove(RibbonCommonDictionary.StatusBarItemBackgroundBrushKey);
				brush = new SolidColorBrush(color);
				rd.Add(RibbonCommonDictionary.StatusBarItemBackgroundBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.StatusBarItemBackgroundAlternateBrushKey);
				rd.Add(RibbonCommonDictionary.StatusBarItemBackgroundAlternateBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.GroupLabelForegroundBrushKey);
				brush = new SolidColorBrush(Colors.White);
				rd.Add(RibbonCommonDictionary.GroupLabelForegroundBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.GroupLabelBackgroundNormalBrushKey);
				// Group label background gets the DarkGray brush for both normal and hover, with
				// white label text set just above.
				rd.Add(RibbonCommonDictionary.GroupLabelBackgroundNormalBrushKey, groupLabelBackgroundBrush);

				rd.Remove(RibbonCommonDictionary.GroupLabelBackgroundHoverBrushKey);
				rd.Add(RibbonCommonDictionary.GroupLabelBackgroundHoverBrushKey, groupLabelBackgroundBrush);

				rd.Remove(RibbonCommonDictionary.RibbonBackgroundBrushKey);
				brush = new SolidColorBrush(Colors.Black);
				rd.Add(RibbonCommonDictionary.RibbonBackgroundBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.TabForegroundSelectedBrushKey);
				// Selected tab text uses the black brush and sits on the near-white selected-tab
				// background set further down.
				rd.Add(RibbonCommonDictionary.TabForegroundSelectedBrushKey, winBackBrush);

				rd.Remove(RibbonCommonDictionary.TabForegroundHoverBrushKey);
				brush = new SolidColorBrush(Colors.White);
				rd.Add(RibbonCommonDictionary.TabForegroundHoverBrushKey, brush);

				// One near-white brush instance goes under every remaining key up to the Register
				// call. That covers the hover, pressed, selected, disabled, border, title bar and
				// screen tip states. Because the instance is shared, changing its Color after this
				// point would change all of them at once.
				brush = new SolidColorBrush(new Color() { A = 255, R = 228, G = 233, B = 241 });

				rd.Remove(RibbonCommonDictionary.RibbonControlLargeBackgroundHoverBrushKey);
				rd.Add(RibbonCommonDictionary.RibbonControlLargeBackgroundHoverBrushKey, brush);


				rd.Remove(RibbonCommonDictionary.ButtonGroupBackgroundBrushKey);
				rd.Add(RibbonCommonDictionary.ButtonGroupBackgroundBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.ButtonGroupBorderBrushKey);
				rd.Add(RibbonCommonDictionary.ButtonGroupBorderBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.RibbonControlInnerBorderHoverBrushKey);
				rd.Add(RibbonCommonDictionary.RibbonControlInnerBorderHoverBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.RibbonControlInnerBorderHoverSelectedBrushKey);
				rd.Add(RibbonCommonDictionary.RibbonControlInnerBorderHoverSelectedBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.RibbonControlInnerBorderPopupOpenBrushKey);
				rd.Add(RibbonCommonDictionary.RibbonControlInnerBorderPopupOpenBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.RibbonControlInnerBorderPressedBrushKey);
				rd.Add(RibbonCommonDictionary.RibbonControlInnerBorderPressedBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.RibbonControlInnerBorderSelectedBrushKey);
				rd.Add(RibbonCommonDictionary.RibbonControlInnerBorderSelectedBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.RibbonControlLargeBackgroundDisabledBrushKey);
				rd.Add(RibbonCommonDictionary.RibbonControlLargeBackgroundDisabledBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.RibbonControlLargeBackgroundHoverSelectedBrushKey);
				rd.Add(RibbonCommonDictionary.RibbonControlLargeBackgroundHoverSelectedBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.RibbonControlLargeBackgroundPopupOpenBrushKey);
				rd.Add(RibbonCommonDictionary.RibbonControlLargeBackgroundPopupOpenBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.RibbonControlLargeBackgroundSelectedBrushKey);
				rd.Add(RibbonCommonDictionary.RibbonControlLargeBackgroundSelectedBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.RibbonControlLargeBackgroundSemiHoverBrushKey);
				rd.Add(RibbonCommonDictionary.RibbonControlLargeBackgroundSemiHoverBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.RibbonControlLargeRadialBackgroundPopupOpenBrushKey);
				rd.Add(RibbonCommonDictionary.RibbonControlLargeRadialBackgroundPopupOpenBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.RibbonControlLargeRadialBackgroundPressedBrushKey);
				rd.Add(RibbonCommonDictionary.RibbonControlLargeRadialBackgroundPressedBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.RibbonControlOuterBorderDisabledBrushKey);
				rd.Add(RibbonCommonDictionary.RibbonControlOuterBorderDisabledBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.RibbonControlOuterBorderHoverBrushKey);
				rd.Add(RibbonCommonDictionary.RibbonControlOuterBorderHoverBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.RibbonControlOuterBorderHoverSelectedBrushKey);
				rd.Add(RibbonCommonDictionary.RibbonControlOuterBorderHoverSelectedBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.RibbonControlOuterBorderPopupOpenBrushKey);
				rd.Add(RibbonCommonDictionary.RibbonControlOuterBorderPopupOpenBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.RibbonControlOuterBorderPressedBrushKey);
				rd.Add(RibbonCommonDictionary.RibbonControlOuterBorderPressedBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.RibbonControlOuterBorderSelectedBrushKey);
				rd.Add(RibbonCommonDictionary.RibbonControlOuterBorderSelectedBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.RibbonControlRightArrowBrushKey);
				rd.Add(RibbonCommonDictionary.RibbonControlRightArrowBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.ScreenTipBackgroundBrushKey);
				rd.Add(RibbonCommonDictionary.ScreenTipBackgroundBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.TabBackgroundFocusedBrushKey);
				rd.Add(RibbonCommonDictionary.TabBackgroundFocusedBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.TabBackgroundHighlightAlternateHoverBrushKey);
				rd.Add(RibbonCommonDictionary.TabBackgroundHighlightAlternateHoverBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.TabBackgroundHighlightHoverBrushKey);
				rd.Add(RibbonCommonDictionary.TabBackgroundHighlightHoverBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.TabBackgroundHoverBrushKey);
				rd.Add(RibbonCommonDictionary.TabBackgroundHoverBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.TabBackgroundSelectedBrushKey);
				rd.Add(RibbonCommonDictionary.TabBackgroundSelectedBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.TabContentBackgroundBrushKey);
				rd.Add(RibbonCommonDictionary.TabContentBackgroundBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.TabContentInnerBorderBrushKey);
				rd.Add(RibbonCommonDictionary.TabContentInnerBorderBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.TabContentOuterBorderBrushKey);
				rd.Add(RibbonCommonDictionary.TabContentOuterBorderBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.TabSeparatorBrushKey);
				rd.Add(RibbonCommonDictionary.TabSeparatorBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.WindowInnerLeftBorderActiveBrushKey);
				rd.Add(RibbonCommonDictionary.WindowInnerLeftBorderActiveBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.WindowInnerLeftBorderInactiveBrushKey);
				rd.Add(RibbonCommonDictionary.WindowInnerLeftBorderInactiveBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.WindowInnerRightBorderActiveBrushKey);
				rd.Add(RibbonCommonDictionary.WindowInnerRightBorderActiveBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.WindowInnerRightBorderInactiveBrushKey);
				rd.Add(RibbonCommonDictionary.WindowInnerRightBorderInactiveBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.WindowInnerTopBorderActiveBrushKey);
				rd.Add(RibbonCommonDictionary.WindowInnerTopBorderActiveBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.WindowInnerTopBorderInactiveBrushKey);
				rd.Add(RibbonCommonDictionary.WindowInnerTopBorderInactiveBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.WindowTitleBarBackgroundActiveBrushKey);
				rd.Add(RibbonCommonDictionary.WindowTitleBarBackgroundActiveBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.WindowTitleBarBackgroundInactiveBrushKey);
				rd.Add(RibbonCommonDictionary.WindowTitleBarBackgroundInactiveBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.WindowTitleBarButtonBackgroundActiveHoverBrushKey);
				rd.Add(RibbonCommonDictionary.WindowTitleBarButtonBackgroundActiveHoverBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.WindowTitleBarButtonBackgroundActiveHoverHighlightBrushKey);
				rd.Add(RibbonCommonDictionary.WindowTitleBarButtonBackgroundActiveHoverHighlightBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.WindowTitleBarButtonBackgroundActivePressedBrushKey);
				rd.Add(RibbonCommonDictionary.WindowTitleBarButtonBackgroundActivePressedBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.WindowTitleBarButtonBackgroundActivePressedHighlightBrushKey);
				rd.Add(RibbonCommonDictionary.WindowTitleBarButtonBackgroundActivePressedHighlightBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.WindowTitleBarInnerBorderActiveBrushKey);
				rd.Add(RibbonCommonDictionary.WindowTitleBarInnerBorderActiveBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.RibbonControlSmallBackgroundDisabledBrushKey);
				rd.Add(RibbonCommonDictionary.RibbonControlSmallBackgroundDisabledBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.RibbonControlSmallBackgroundHoverBrushKey);
				rd.Add(RibbonCommonDictionary.RibbonControlSmallBackgroundHoverBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.RibbonControlSmallBackgroundHoverSelectedBrushKey);
				rd.Add(RibbonCommonDictionary.RibbonControlSmallBackgroundHoverSelectedBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.RibbonControlSmallBackgroundPopupOpenBrushKey);
				rd.Add(RibbonCommonDictionary.RibbonControlSmallBackgroundPopupOpenBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.RibbonControlSmallBackgroundPressedBrushKey);
				rd.Add(RibbonCommonDictionary.RibbonControlSmallBackgroundPressedBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.RibbonControlSmallBackgroundSelectedBrushKey);
				rd.Add(RibbonCommonDictionary.RibbonControlSmallBackgroundSelectedBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.RibbonControlSmallBackgroundSemiHoverBrushKey);
				rd.Add(RibbonCommonDictionary.RibbonControlSmallBackgroundSemiHoverBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.RibbonControlSmallRadialBackgroundPopupOpenBrushKey);
				rd.Add(RibbonCommonDictionary.RibbonControlSmallRadialBackgroundPopupOpenBrushKey, brush);

				rd.Remove(RibbonCommonDictionary.RibbonControlSmallRadialBackgroundPressedBrushKey);
				rd.Add(RibbonCommonDictionary.RibbonControlSmallRadialBackgroundPressedBrushKey, brush);






				// Create a black theme
				ThemeManager.Register("Office2007Black", "Ribbon", rd);
			}
		}

		#endregion

	}
}
