/*
 * Builds guide layouts in code: a two-column grid filled row by row with a label on the left and a
 * control on the right, and a page that docks a row of buttons under that grid. Form creates the
 * grid, Row and Check append rows to it in call order, and Page wraps the finished grid with the
 * buttons made by Button.
 */
using System.Windows;
using System.Windows.Controls;

namespace WinSkatt.Guides
{
    /// <summary>
    /// Builds the plain views of the guides that have no markup: labelled rows in a two-column
    /// grid and a right-aligned row of buttons.
    /// </summary>
    internal static class GuideLayout
    {
        internal static Grid Form()
        {
            Grid grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            // A ColumnDefinition with no width set takes the star width (1*), so the controls fill
            // whatever the auto-sized label column leaves.
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            return grid;
        }

        internal static T Row<T>(Grid grid, string label, T control) where T : FrameworkElement
        {
            // Read before the new row is added, so rows follow call order; for example, the third
            // call on a grid places its label and control in row 2.
            int row = grid.RowDefinitions.Count;
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // With a null label nothing goes in column 0, and the control still sits in column 1,
            // lined up with the labelled controls.
            if (label != null)
            {
                TextBlock text = new TextBlock();
                text.Text = label;
                text.Margin = new Thickness(0, 3, 8, 3);
                text.VerticalAlignment = VerticalAlignment.Center;
                Grid.SetRow(text, row);
                grid.Children.Add(text);
            }
            control.Margin = new Thickness(0, 3, 0, 3);
            Grid.SetRow(control, row);
            Grid.SetColumn(control, 1);
            grid.Children.Add(control);
            // Returns the control so a caller can add it and keep it in a field in one statement.
            return control;
        }

        internal static CheckBox Check(Grid grid, string text)
        {
            CheckBox box = new CheckBox();
            box.Content = text;
            return Row(grid, null, box);
        }

        internal static Button Button(string text, RoutedEventHandler click)
        {
            Button button = new Button();
            button.Content = text;
            button.MinWidth = 80;
            button.Margin = new Thickness(4);
            button.Click += click;
            return button;
        }

        /// <summary>
        /// Puts the content above a row of buttons, the first being the default and the last the
        /// cancel button.
        /// </summary>
        internal static FrameworkElement Page(FrameworkElement content, params Button[] buttons)
        {
            StackPanel buttonRow = new StackPanel();
            buttonRow.Orientation = Orientation.Horizontal;
            buttonRow.HorizontalAlignment = HorizontalAlignment.Right;
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].IsDefault = i == 0;
                // A single button is only the default, never the cancel button as well; with three
                // buttons, button 0 is the default, button 2 the cancel button, and button 1 is
                // neither.
                buttons[i].IsCancel = i == buttons.Length - 1 && buttons.Length > 1;
                buttonRow.Children.Add(buttons[i]);
            }
            DockPanel panel = new DockPanel();
            panel.Margin = new Thickness(10);
            DockPanel.SetDock(buttonRow, Dock.Bottom);
            // The button row is added before the content, because the DockPanel stretches its last
            // child over the remaining space.
            panel.Children.Add(buttonRow);
            panel.Children.Add(content);
            return panel;
        }
    }
}
