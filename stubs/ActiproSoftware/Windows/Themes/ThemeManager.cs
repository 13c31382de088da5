// Stand-in for the Actipro theme manager: keeps one resource dictionary per theme and control
// category, and applies a theme to an element by merging that theme's dictionaries into the
// element's resources.
using System;
using System.Collections.Generic;
using System.Windows;

namespace ActiproSoftware.Windows.Themes
{
    public static class ThemeManager
    {
        // The themes the program names; more are added by Register.
        private static readonly List<string> themes = new List<string> { "Office2007Blue", "Office2007Black", "Office2007Silver", "LunaHomestead" };

        private static readonly Dictionary<string, Dictionary<string, ResourceDictionary>> dictionaries = new Dictionary<string, Dictionary<string, ResourceDictionary>>(StringComparer.Ordinal);

        private static readonly DependencyProperty ThemeProperty = DependencyProperty.RegisterAttached(
            "Theme", typeof(string), typeof(ThemeManager), new PropertyMetadata(null, OnThemeChanged));

        // The dictionaries last merged into an element, so a later theme replaces them.
        private static readonly DependencyProperty AppliedDictionariesProperty = DependencyProperty.RegisterAttached(
            "AppliedDictionaries", typeof(List<ResourceDictionary>), typeof(ThemeManager), new PropertyMetadata(null));

        public static string[] GetThemes()
        {
            return themes.ToArray();
        }

        /// <summary>
        /// Returns the dictionary registered for the theme and category; an unknown pair gets a new,
        /// empty dictionary that is kept for it.
        /// </summary>
        public static ResourceDictionary GetResourceDictionary(string themeName, string category)
        {
            Dictionary<string, ResourceDictionary> byCategory = GetCategories(themeName);
            ResourceDictionary rd;
            if (!byCategory.TryGetValue(category, out rd))
            {
                rd = new ResourceDictionary();
                byCategory[category] = rd;
            }
            return rd;
        }

        public static void Register(string themeName, string category, ResourceDictionary resourceDictionary)
        {
            if (resourceDictionary == null)
            {
                throw new ArgumentNullException("resourceDictionary");
            }
            GetCategories(themeName)[category] = resourceDictionary;
        }

        public static void SetTheme(DependencyObject obj, string themeName)
        {
            obj.SetValue(ThemeProperty, themeName);
            // Setting the same name again re-applies it, so dictionaries registered since are used.
            Apply(obj, themeName);
        }

        private static Dictionary<string, ResourceDictionary> GetCategories(string themeName)
        {
            if (themeName == null)
            {
                throw new ArgumentNullException("themeName");
            }
            Dictionary<string, ResourceDictionary> byCategory;
            if (!dictionaries.TryGetValue(themeName, out byCategory))
            {
                byCategory = new Dictionary<string, ResourceDictionary>(StringComparer.Ordinal);
                dictionaries[themeName] = byCategory;
                if (!themes.Contains(themeName))
                {
                    themes.Add(themeName);
                }
            }
            return byCategory;
        }

        private static void OnThemeChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            Apply(obj, (string)e.NewValue);
        }

        private static void Apply(DependencyObject obj, string themeName)
        {
            ResourceDictionary resources = null;
            FrameworkElement fe = obj as FrameworkElement;
            if (fe != null)
            {
                resources = fe.Resources;
            }
            else
            {
                FrameworkContentElement fce = obj as FrameworkContentElement;
                if (fce != null)
                {
                    resources = fce.Resources;
                }
            }
            if (resources == null)
            {
                return;
            }

            List<ResourceDictionary> applied = (List<ResourceDictionary>)obj.GetValue(AppliedDictionariesProperty);
            if (applied != null)
            {
                foreach (ResourceDictionary rd in applied)
                {
                    resources.MergedDictionaries.Remove(rd);
                }
            }
            applied = new List<ResourceDictionary>();
            Dictionary<string, ResourceDictionary> byCategory;
            if (themeName != null && dictionaries.TryGetValue(themeName, out byCategory))
            {
                foreach (ResourceDictionary rd in byCategory.Values)
                {
                    resources.MergedDictionaries.Add(rd);
                    applied.Add(rd);
                }
            }
            obj.SetValue(AppliedDictionariesProperty, applied);
        }
    }
}
