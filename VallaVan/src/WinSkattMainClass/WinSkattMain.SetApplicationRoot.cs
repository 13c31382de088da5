namespace WinSkattMainClass
{
    using ActiproSoftware.Windows.Controls.Ribbon;
    using CoreSharedResources;

    /// <summary>
    /// Main Class for WinSkatt; Derived from CoreMain class
    /// </summary>
    public partial class WinSkattMain : global::CoreMain.MainCore
    {
        /// <summary>
        /// Sätter RibbonWindow, skapar applicationTables
        /// och sätter contentdir;
        /// </summary>
        /// <param name="aMainWindow">Huvudfönstret</param>
        public void SetApplicationRoot(RibbonWindow aMainWindow)
        {
            // The window is stored both on ApplicationRoot and on this instance, so shared state
            // and this controller refer to the same main window.
            ApplicationRoot.MainWindow = aMainWindow;
            MainWindow = aMainWindow;
            // Tables are prepared before the content folder is recorded.
            InitApplicationTables();
            _contentDir = GetContentFolder;
        }
    }
}
