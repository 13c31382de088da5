using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using ActiproSoftware.Windows.Controls.Navigation.Themes;
using ActiproSoftware.Windows.Controls.Ribbon.Themes;
using ActiproSoftware.Windows.Controls.Wizard.Themes;

namespace WinSkattMainClass
{
    public partial class WinSkattMain : CoreMain.MainCore
    {
        public partial class CThemeManager
        {
            /// <summary>
            /// Prepares the custom theme: its four dictionaries in the order the theme file
            /// numbers them (0 Ribbon, 1 Wizard, 2 ExplorerBar, 3 NavigationBar), and for each
            /// group the resource keys it can hold, their names and an empty value slot per key.
            /// </summary>
            private void SetupCustomDictionaryInformation()
            {
                CustomResourceDictionaryList.Clear();
                CustomResourceDictionaryList.Add(ActiproSoftware.Windows.Themes.ThemeManager.GetResourceDictionary(CustomDictionaryName, "Ribbon"));
                CustomResourceDictionaryList.Add(ActiproSoftware.Windows.Themes.ThemeManager.GetResourceDictionary(CustomDictionaryName, "Wizard"));
                CustomResourceDictionaryList.Add(ActiproSoftware.Windows.Themes.ThemeManager.GetResourceDictionary(CustomDictionaryName, "ExplorerBar"));
                CustomResourceDictionaryList.Add(ActiproSoftware.Windows.Themes.ThemeManager.GetResourceDictionary(CustomDictionaryName, "NavigationBar"));

                AddResourceKeys(typeof(RibbonCommonDictionary), ResourceKeysRibbon, ResourceKeyRibbonNames, ResourceKeyRibbonValues);
                AddResourceKeys(typeof(WizardCommonDictionary), ResourceKeysWizard, ResourceKeyWizardNames, ResourceKeyWizardValues);
                AddResourceKeys(typeof(ExplorerBarCommonDictionary), ResourceKeysExplorerBar, ResourceKeyExplorerBarNames, ResourceKeyExplorerBarValues);
                AddResourceKeys(typeof(NavigationBarCommonDictionary), ResourceKeysNavigationBar, ResourceKeyNavigationBarNames, ResourceKeyNavigationBarValues);
            }

            /// <summary>
            /// Adds the resource keys a key class publishes, with the ResourceId of each as its
            /// name and no value yet.
            /// </summary>
            private static void AddResourceKeys(Type keyClass, List<ResourceKey> keys, List<string> names, List<object> values)
            {
                keys.Clear();
                names.Clear();
                values.Clear();
                foreach (PropertyInfo property in keyClass.GetProperties(BindingFlags.Public | BindingFlags.Static))
                {
                    ComponentResourceKey key = property.GetValue(null) as ComponentResourceKey;
                    if (key != null)
                    {
                        keys.Add(key);
                        names.Add(key.ResourceId.ToString());
                        values.Add(null);
                    }
                }
            }
        }
    }
}
