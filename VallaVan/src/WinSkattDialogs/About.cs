/*
 * Builds a small fixed-size modal window in code that shows the program name and a version line,
 * with one button that closes it. Open creates a new instance on each call, parents it to the
 * application's main window when one exists, and blocks until the window closes.
 */
using System.Windows;
using System.Windows.Controls;

namespace WinSkattDialogs
{
    /// <summary>
    /// Shows the program's name and version.
    /// </summary>
    public class About : Window
    {
        public About()
        {
            Title = "Om " + CoreInfo.ApplicationInfo.PROGRAM_NAME;
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            ResizeMode = ResizeMode.NoResize;
            TextBlock text = new TextBlock();
            text.Text = CoreInfo.ApplicationInfo.PROGRAM_NAME + "\nVersion 2013.13.106";
            text.Margin = new Thickness(12);
            Button close = new Button();
            close.Content = "Stäng";
            close.IsCancel = true;
            // The one button is both cancel and default, so Escape and Enter close the window as
            // well as a click does.
            close.IsDefault = true;
            close.Margin = new Thickness(12);
            close.Click += delegate { Close(); };
            StackPanel panel = new StackPanel();
            panel.Children.Add(text);
            panel.Children.Add(close);
            Content = panel;
        }

        public static void Open()
        {
            About dialog = new About();
            dialog.Owner = Application.Current != null ? Application.Current.MainWindow : null;
            dialog.ShowDialog();
        }
    }
}
