/*
 * Lists the multiple numbers of a form in a modal window and hands the chosen one back through
 * static state. The constructor walks the form's multiples, starting with GetFirstMultNoInForm and
 * continuing with GetNextMultNoInForm. Open resets the result before showing the window, and
 * GetMultNo reads it after Open returns.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using WinSkattMainClass;

namespace WinSkattDialogs
{
    /// <summary>
    /// Lets the user pick one of the existing multiples of a form, for example which NEA an
    /// import goes to. The result stays in the statics after Open returns: Cancel is true when
    /// the user cancelled, and GetMultNo gives the chosen multiple number.
    /// </summary>
    public class AskForMultiple : Window
    {
        public static bool Cancel = true;
        /// <summary>
        /// Zero means nothing was picked; every Open resets it.
        /// </summary>
        private static long multNo = 0;

        private readonly ListBox list = new ListBox();

        private AskForMultiple(long formNo, string title)
        {
            Title = title;
            Width = 300;
            Height = 300;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            long mult = WinSkattMain.Instance.AnyForm.GetFirstMultNoInForm(formNo);
            List<long> seen = new List<long>();
            // The walk stops at the first number that is not positive or is already listed, so a
            // chain that returns to an earlier multiple cannot loop forever. For example, the
            // sequence 1, 2, 3, 0 lists three entries.
            while (mult > 0 && !seen.Contains(mult))
            {
                seen.Add(mult);
                list.Items.Add(mult);
                mult = WinSkattMain.Instance.AnyForm.GetNextMultNoInForm(formNo, mult);
            }
            if (list.Items.Count > 0)
            {
                // The first multiple is preselected, so pressing OK at once picks it.
                list.SelectedIndex = 0;
            }
            Button ok = new Button();
            ok.Content = "OK";
            ok.IsDefault = true;
            ok.Click += delegate
            {
                // When the list is empty, OK just closes the window, leaving Cancel true and the
                // multiple number 0.
                if (list.SelectedItem != null)
                {
                    multNo = (long)list.SelectedItem;
                    Cancel = false;
                }
                Close();
            };
            Button cancel = new Button();
            cancel.Content = "Avbryt";
            cancel.IsCancel = true;
            DockPanel panel = new DockPanel();
            StackPanel buttons = new StackPanel();
            buttons.Orientation = Orientation.Horizontal;
            buttons.HorizontalAlignment = HorizontalAlignment.Right;
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            DockPanel.SetDock(buttons, Dock.Bottom);
            panel.Children.Add(buttons);
            panel.Children.Add(list);
            Content = panel;
        }

        public static void Open(long formNo, string title)
        {
            Cancel = true;
            multNo = 0;
            AskForMultiple dialog = new AskForMultiple(formNo, title);
            dialog.Owner = Application.Current != null ? Application.Current.MainWindow : null;
            dialog.ShowDialog();
        }

        public static long GetMultNo()
        {
            return multNo;
        }
    }
}
