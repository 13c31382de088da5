using System.Windows;
using System.Windows.Controls;

namespace WinSkattDialogs
{
    /// <summary>
    /// Licence dialog for the FÅAB module (closely held companies). The licence stays in force:
    /// this build holds no licence key and accepts none, so OK is never set and the module stays
    /// closed.
    /// </summary>
    public class FaabLicens : Window
    {
        public FaabLicens()
        {
            Title = "Licens Fåab";
            Content = LicensView.Create(this, "Fåab-modulen kräver en licens. Licensen kunde inte bekräftas.");
        }

        public bool OK { get; private set; }
    }

    /// <summary>
    /// Licence dialog for the securities module. Like FaabLicens it accepts no key: OK stays
    /// false, so the securities tab is not opened.
    /// </summary>
    public class VardepapperLicens : Window
    {
        public VardepapperLicens()
        {
            Title = "Licens Värdepapper";
            Content = LicensView.Create(this, "Värdepappersmodulen kräver en licens. Licensen kunde inte bekräftas.");
        }

        public bool OK { get; private set; }
    }

    internal static class LicensView
    {
        internal static FrameworkElement Create(Window window, string message)
        {
            window.SizeToContent = SizeToContent.WidthAndHeight;
            window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            window.ResizeMode = ResizeMode.NoResize;
            TextBlock text = new TextBlock();
            text.Text = message;
            text.Margin = new Thickness(12);
            Button close = new Button();
            close.Content = "Stäng";
            close.IsCancel = true;
            close.IsDefault = true;
            close.Margin = new Thickness(12);
            close.HorizontalAlignment = HorizontalAlignment.Right;
            close.Click += delegate { window.Close(); };
            StackPanel panel = new StackPanel();
            panel.Children.Add(text);
            panel.Children.Add(close);
            return panel;
        }
    }
}
