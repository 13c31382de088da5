using System;
using System.IO;
using System.Reflection;
using System.Windows;

namespace CoreSharedResources
{
    /// <summary>
    /// Shared state of the running program that the core parts reach without a reference to the
    /// application: the main window, the open document's data and the program folder.
    /// </summary>
    public static class ApplicationRoot
    {
        private static string applicationPath;

        /// <summary>
        /// The program's main window; set by the application when the window is created.
        /// </summary>
        public static Window MainWindow { get; set; }

        /// <summary>
        /// The application data of the open document.
        /// </summary>
        public static CoreInfo.AppData AppData { get; set; }

        /// <summary>
        /// The basic information of the open document.
        /// </summary>
        public static CoreInfo.BasInfo BasInfo { get; set; }

        /// <summary>
        /// Path of the open document, empty while none is saved.
        /// </summary>
        public static string FileName { get; set; } = "";

        /// <summary>
        /// Name of the current form, empty while none is set.
        /// </summary>
        public static string FormName { get; set; } = "";

        /// <summary>
        /// The folder the program runs from, unless set otherwise.
        /// </summary>
        public static string ApplicationPath
        {
            get
            {
                if (applicationPath == null)
                {
                    Assembly entry = Assembly.GetEntryAssembly();
                    applicationPath = entry != null ? Path.GetDirectoryName(entry.Location) : AppContext.BaseDirectory;
                }
                return applicationPath;
            }
            set
            {
                applicationPath = value;
            }
        }
    }
}
