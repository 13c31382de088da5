/*
 * Two helpers nested in WinSkattMain live here: a theme manager and a manager for thin crossing
 * lines drawn over form controls. CThemeManager gets the theme names from the Actipro ThemeManager
 * and moves the entry matching its custom dictionary name to the front of the list. It then runs
 * three dictionary setup steps in a fixed order and keeps parallel key, value and name lists for
 * the ribbon, explorer bar, navigation bar and wizard. CCrossOverLineUIElementManager adds black
 * Path lines tagged "TemporaryLine" to a canvas root, and Clear later finds and removes lines by
 * that tag.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
namespace WinSkattMainClass
{
	public partial class WinSkattMain : CoreMain.MainCore
	{
		#region Classes
		#region CThemeManager
		public partial class CThemeManager
		{
			public int CurrentTheme = 0;
			public System.Collections.Generic.List<System.Object> ResourceKeyRibbonValues = new System.Collections.Generic.List<Object>();
			public System.Collections.Generic.List<System.Object> ResourceKeyExplorerBarValues = new System.Collections.Generic.List<Object>();
			public System.Collections.Generic.List<System.Object> ResourceKeyNavigationBarValues = new System.Collections.Generic.List<Object>();
			public System.Collections.Generic.List<System.Object> ResourceKeyWizardValues = new System.Collections.Generic.List<Object>();
			public System.Collections.Generic.List<ResourceKey> ResourceKeysRibbon = new System.Collections.Generic.List<ResourceKey>();
			public System.Collections.Generic.List<ResourceKey> ResourceKeysExplorerBar = new System.Collections.Generic.List<ResourceKey>();
			public System.Collections.Generic.List<ResourceKey> ResourceKeysNavigationBar = new System.Collections.Generic.List<ResourceKey>();
			public System.Collections.Generic.List<ResourceKey> ResourceKeysWizard = new System.Collections.Generic.List<ResourceKey>();

			public System.Collections.Generic.List<string> ResourceKeyRibbonNames = new System.Collections.Generic.List<string>();
			public System.Collections.Generic.List<string> ResourceKeyExplorerBarNames = new System.Collections.Generic.List<string>();
			public System.Collections.Generic.List<string> ResourceKeyNavigationBarNames = new System.Collections.Generic.List<string>();
			public System.Collections.Generic.List<string> ResourceKeyWizardNames = new System.Collections.Generic.List<string>();
			
			public System.Collections.Generic.List<ResourceDictionary> CustomResourceDictionaryList = new System.Collections.Generic.List<ResourceDictionary>();
			private string CustomDictionaryName = "Office2007Black";
            public System.Collections.Generic.List<string> AvailableThemes = new System.Collections.Generic.List<string>();
			public CThemeManager()
			{
				string[] themes = ActiproSoftware.Windows.Themes.ThemeManager.GetThemes();
				foreach(string t in themes)
				{
                    AvailableThemes.Add(t);
				}
                for (int t = 0; t < AvailableThemes.Count; t++)
				{
                    // Contains matches on a substring, and the bare custom name is what gets
                    // inserted at index 0. For example, ["A", "Office2007Black"] becomes
                    // ["Office2007Black", "A"]. The loop stops at the first match, so at most one
                    // entry moves.
                    if (AvailableThemes[t].Contains(CustomDictionaryName) == true)
					{
                        AvailableThemes.RemoveAt(t);
                        AvailableThemes.Insert(0, CustomDictionaryName);
						break;
					}
				}
				// These three calls run in this order once the theme list is built.
				SetupCustomDictionaryInformation();
				GetValuesFromCustomDictionary();
				SetupCustomDictionaryFromTextFile();
			}
			/// <summary>
			/// Find the ResourceKey in the list of ResourceKeys by searching for the ResourceId in ComponentResourceKey
			/// </summary>
			ResourceKey GetResourceKey(string name, System.Collections.Generic.List<ResourceKey> resourceKeyList)
			{
				// This is a linear search that returns the first key whose ResourceId text equals
				// name, or null if none does.
				for (int rkc = 0; rkc < resourceKeyList.Count; rkc++)
				{
					ComponentResourceKey tRk = (resourceKeyList[rkc] as ComponentResourceKey);
					if (tRk.ResourceId.ToString() == name)
					{
						return resourceKeyList[rkc];
					}
				}
				return null;
			}
			/// <summary>
			/// Get a complete list of resource dictionaries from the resource dictionary. This method is recursive
			/// </summary>
			void GetAllResourceDictionaries(ResourceDictionary resourceDictionary, System.Collections.Generic.List<ResourceDictionary> resourceDictionaryList)
			{
				// The parent is added before its merged dictionaries, so the list comes out in
				// pre-order, depth first.
				resourceDictionaryList.Add(resourceDictionary);
				for (int rd = 0; rd < resourceDictionary.MergedDictionaries.Count; rd++)
				{
					GetAllResourceDictionaries(resourceDictionary.MergedDictionaries[rd], resourceDictionaryList);
				}
			}
		}
		#endregion
		#region CCrossOverLineUIElementManager
		public partial class CCrossOverLineUIElementManager
		{
			public static void Setup(CoreMainForm.MainForm formToSetup, Object root, CoreFormModel.Page page, bool print = false)
			{
				// Lines from any earlier Setup are removed first, so repeated calls do not stack
				// lines.
				Clear(root);
				// The form, root and page are remembered only when the form being set up is the
				// active form.
				if (formToSetup != null && formToSetup == WinSkattMain.Instance.ActiveForm)
				{
					lastFormUsed = formToSetup;
					lastRootUsed = root;
					lastpageUsed = page;
				}
				System.Collections.Generic.List<System.Object> controls = new System.Collections.Generic.List<object>();
				CoreMain.MainCore.GetAllControls(root, ref controls);
				for (int c = 0; c < controls.Count; c++)
				{
					if (AddLineElement(controls[c], page))
					{
						FrameworkElement f = controls[c] as FrameworkElement;
						if (f != null)
						{
							// Removing each handler before adding it keeps exactly one
							// subscription per element across repeated Setup calls.
							f.GotFocus -= Element_GotFocus;
							f.GotFocus += Element_GotFocus;

							f.LostFocus -= Element_LostFocus;
							f.LostFocus += Element_LostFocus;
						}
						System.Windows.Shapes.Path p = new System.Windows.Shapes.Path();
						p.Data = Geometry.Parse("M118.33333,81.333333 L193.00298,81.333333");
						// With Stretch.Fill the geometry is scaled to Width by Height. Setting the
						// height to the stroke thickness makes the path a flat 0.5-thick
						// horizontal line.
						p.Stretch = Stretch.Fill;
						p.Stroke = new SolidColorBrush(Colors.Black);
						p.StrokeThickness = 0.5;
						p.Height = p.StrokeThickness;

						p.IsHitTestVisible = false;
						p.Focusable = false;
						// Clear finds lines to remove by this tag, and Clear with thisNameOnly
						// finds a single line by this name.
						p.Tag = "TemporaryLine";
						p.Name = f.Name + "_TemporaryLine";
						f.UpdateLayout();
						// Measuring with infinite space gives the element's natural size, not a
						// size limited by its layout slot.
						f.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
						Size fSize = f.DesiredSize;
						double x = 0;
						double y = 0;
						// For print, the line spans the control less 3 on each side and sits at
						// half its height. With left 10, width 100 and height 20, this gives x=13,
						// y=20 and a width of 94.
						if (print == true)
						{
							x = Canvas.GetLeft(f) + 3;
							y = Canvas.GetTop(f) + fSize.Height * 0.5;
							p.Width = fSize.Width - 6;
						}
						else
						{
							// A throwaway canvas hosts the temporary text element just long enough
							// to measure its natural width, and then it is emptied.
							Canvas c2 = new Canvas();
							TextBlock tempTxt = GetTemporaryElement(f, page) as TextBlock;
							c2.Children.Add(tempTxt);
							tempTxt.UpdateLayout();
							tempTxt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
							Size tempTxtSize = tempTxt.DesiredSize;
							c2.Children.Clear();

							// This branch right-aligns the line over the text width. With left 10,
							// width 100 and text width 40, x = 110 - 4.5 - 40 - 1.5 = 64 and the
							// width is 43, so the line ends at 107.
							x = Canvas.GetLeft(f) + fSize.Width;
							x -= 4.5;
							x -= tempTxtSize.Width;
							x -= 1.5;
							y = Canvas.GetTop(f) + fSize.Height * 0.5;
							p.Width = tempTxtSize.Width + 3;
						}
						Canvas.SetLeft(p, x);
						Canvas.SetTop(p, y);
						// The maximum z-index draws the line above the control it crosses.
						Panel.SetZIndex(p, int.MaxValue);
						// Only a Canvas root receives the line; for any other root the path is
						// built and then dropped.
						if (root is Canvas)
						{
							(root as Canvas).Children.Add(p);
						}
					}
				}
				controls.Clear();
			}
			public static void Clear(Object root, string thisNameOnly = null)
			{
				System.Collections.Generic.List<System.Object> controls = new System.Collections.Generic.List<object>();
				CoreMain.MainCore.GetAllControls(root, ref controls);
				for (int c = 0; c < controls.Count; c++)
				{
					// The exact type test means subclasses of Path are not removed even if they
					// carry the tag.
					if (controls[c] != null && controls[c].GetType() == typeof(System.Windows.Shapes.Path) && (controls[c] as System.Windows.Shapes.Path).Tag != null && (controls[c] as System.Windows.Shapes.Path).Tag.ToString() == "TemporaryLine")
					{
						// A null thisNameOnly removes every tagged line. Otherwise only the line
						// with that name is removed, which in the form control name plus
						// "_TemporaryLine".
						if (thisNameOnly == null || (controls[c] as System.Windows.Shapes.Path).Name == thisNameOnly)
						{
							if (root is Canvas)
							{
								(root as Canvas).Children.Remove(controls[c] as FrameworkElement);
							}
						}
					}
				}
				controls.Clear();
			}
		}
		#endregion
		#endregion
	}
}
