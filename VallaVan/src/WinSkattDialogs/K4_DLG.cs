using System.Windows;

namespace WinSkattDialogs
{
    /// <summary>
    /// The open K4 dialog window, kept in WinSkattMain.ActiveK4Dialog while it is shown.
    /// </summary>
    public class K4_DLG : Window
    {
    }
}
