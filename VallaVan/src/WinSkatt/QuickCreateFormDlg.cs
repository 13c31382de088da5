/*
 * Builds a small dialog in code with a text box and OK and Cancel buttons, and turns the typed
 * code into a form number through the application's form information.
 */
using System.Windows;
using System.Windows.Controls;

namespace WinSkatt
{
    /// <summary>
    /// Asks for a form code such as "K4" and gives its form number in formNo, or 0 when the code
    /// is unknown or the user cancels.
    /// </summary>
    public class QuickCreateFormDlg : Window
    {
        public long formNo = 0;

        private readonly TextBox tbForm = new TextBox();

        public QuickCreateFormDlg()
        {
            Title = "Skapa blankett";
            Width = 300;
            SizeToContent = SizeToContent.Height;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            Owner = Application.Current != null ? Application.Current.MainWindow : null;
            TextBlock text = new TextBlock();
            text.Text = "Ange blankettens beteckning, t.ex. K4:";
            Button ok = new Button();
            ok.Content = "OK";
            // IsDefault lets Enter press OK. Cancel's IsCancel lets Escape close the dialog, which
            // leaves formNo at 0, as closing the window does.
            ok.IsDefault = true;
            ok.Click += delegate
            {
                // The text is trimmed, upper-cased and prefixed with "P_", so " k4" looks up
                // "P_K4".
                formNo = CoreInfo.ApplicationInfo.FormInfo.GetWorksheetNo("P_" + tbForm.Text.Trim().ToUpper());
                Close();
            };
            Button cancel = new Button();
            cancel.Content = "Avbryt";
            cancel.IsCancel = true;
            StackPanel buttons = new StackPanel();
            buttons.Orientation = Orientation.Horizontal;
            buttons.HorizontalAlignment = HorizontalAlignment.Right;
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            StackPanel panel = new StackPanel();
            panel.Margin = new Thickness(8);
            panel.Children.Add(text);
            panel.Children.Add(tbForm);
            panel.Children.Add(buttons);
            Content = panel;
            // Once the window is loaded, focus goes to the text box so typing can start at once.
            Loaded += delegate { tbForm.Focus(); };
        }
    }
}
