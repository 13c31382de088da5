using System.Windows;
using System.Windows.Controls;
using CommonWinSkattFunctions;
using WinSkatt.Guides.VerktygInstallningar;
using WinSkattMainClass;

namespace WorksheetInit
{
    /// <summary>
    /// The canvas handlers that the Init classes of the pages write out one by one: a page loaded
    /// on its own sub tab creates (or reuses) its page class, and an unloaded page lets it go.
    /// </summary>
    public static class PageTemplateInit
    {
        public static WinSkattForm Loaded(long pageNo, WinSkattForm form, object sender, RoutedEventArgs e)
        {
            TabItem rootTab = WinSkattMain.Instance.GetRootTabItem();
            TabItem subTab = WinSkattMain.Instance.GetSubTabItem();
            if (rootTab == null || long.Parse(subTab.Tag.ToString()) != pageNo)
                return form;
            long multNo = rootTab.Tag != null ? (long)rootTab.Tag : 0;
            long lastElementId = CoreEventManager.EventManager.Instance.GetLastFocusedElement(pageNo / 1000, multNo, pageNo);
            form = GeneralFunctions.OnLoadedCreateInstance(pageNo, multNo, form, sender);
            if (form != null)
                form = GeneralFunctions.OnLoaded(pageNo, multNo, lastElementId, form, sender, e);
            return form;
        }

        public static WinSkattForm Unloaded(WinSkattForm form)
        {
            // While the settings dialog is open the page keeps its form.
            if (GuideInstallningar.isDialogOpen)
                return form;
            return GeneralFunctions.OnUnloaded(form);
        }
    }
}
