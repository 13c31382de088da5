// Stand-in for the Actipro string resource tables of the ribbon and navigation products: each
// keeps the strings the program replaces with SetCustomString, over the built-in defaults.
using System.Collections.Generic;

namespace ActiproSoftware.Products
{
    internal sealed class StringTable
    {
        private readonly Dictionary<string, string> defaults;
        private readonly Dictionary<string, string> custom = new Dictionary<string, string>();

        internal StringTable(Dictionary<string, string> defaults)
        {
            this.defaults = defaults;
        }

        internal void SetCustomString(string name, string value)
        {
            if (value == null)
            {
                custom.Remove(name);
            }
            else
            {
                custom[name] = value;
            }
        }

        internal string GetString(string name)
        {
            string value;
            if (custom.TryGetValue(name, out value) || defaults.TryGetValue(name, out value))
            {
                return value;
            }
            return name;
        }
    }
}

namespace ActiproSoftware.Products.Ribbon
{
    public enum SRName
    {
        /// <summary>
        /// This stub lists only these ribbon names, fewer than the Actipro Ribbon string table; a
        /// name missing from both tables comes back from GetString unchanged.
        /// </summary>
        CollapseRibbon,
        CustomizeQATMenuItem,
        QATAboveRibbonMenuItem,
        QATBelowRibbonMenuItem,
        RibbonAboveQatMenuItem,
        RibbonBelowQatMenuItem,
        ShowInQuickAccessToolBar,
        RemoveFromQuickAccessToolBar
    }

    public static class SR
    {
        private static readonly StringTable table = new StringTable(new Dictionary<string, string>
        {
            { "CollapseRibbon", "Minimize the Ribbon" },
            { "CustomizeQATMenuItem", "Customize Quick Access Toolbar..." },
            { "QATAboveRibbonMenuItem", "Show Quick Access Toolbar Above the Ribbon" },
            { "QATBelowRibbonMenuItem", "Show Quick Access Toolbar Below the Ribbon" },
            { "RibbonAboveQatMenuItem", "Show Above the Ribbon" },
            { "RibbonBelowQatMenuItem", "Show Below the Ribbon" },
            { "ShowInQuickAccessToolBar", "Add to Quick Access Toolbar" },
            { "RemoveFromQuickAccessToolBar", "Remove from Quick Access Toolbar" }
        });

        public static void SetCustomString(string name, string value)
        {
            table.SetCustomString(name, value);
        }

        internal static string GetString(string name)
        {
            return table.GetString(name);
        }
    }
}

namespace ActiproSoftware.Products.Navigation
{
    /// <summary>
    /// This stub lists only three navigation names, fewer than the Actipro Navigation string table.
    /// </summary>
    public enum SRName
    {
        ExpandButtonContent,
        CollapseButtonContent,
        MinimizedStripButtonToolTip
    }

    public static class SR
    {
        private static readonly StringTable table = new StringTable(new Dictionary<string, string>
        {
            { "ExpandButtonContent", "Expand {0}" },
            { "CollapseButtonContent", "Minimize {0}" },
            { "MinimizedStripButtonToolTip", "Click to expand {0}" }
        });

        public static void SetCustomString(string name, string value)
        {
            table.SetCustomString(name, value);
        }

        internal static string GetString(string name)
        {
            return table.GetString(name);
        }
    }
}
