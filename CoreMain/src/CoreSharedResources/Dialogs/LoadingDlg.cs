using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace CoreSharedResources.Dialogs
{
    /// <summary>
    /// The progress window shown during long work. The work runs on the UI thread, so each
    /// update lets the window repaint before the work goes on. One window at a time.
    /// </summary>
    public class LoadingDlg : Window
    {
        private static LoadingDlg current;
        private static int numberOfElements;

        private readonly TextBlock text;
        private readonly ProgressBar progress;

        private LoadingDlg(string title, bool topMost)
        {
            Title = title;
            Width = 380;
            SizeToContent = SizeToContent.Height;
            ResizeMode = ResizeMode.NoResize;
            WindowStyle = WindowStyle.ToolWindow;
            ShowInTaskbar = false;
            Topmost = topMost;

            StackPanel root = new StackPanel { Margin = new Thickness(16) };
            text = new TextBlock { Text = title, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 0, 0, 8) };
            progress = new ProgressBar { Height = 18, Minimum = 0 };
            root.Children.Add(text);
            root.Children.Add(progress);
            Content = root;
            // Closed by the user, the window is no longer the open one.
            Closed += delegate
            {
                if (current == this)
                {
                    current = null;
                }
            };
        }

        /// <summary>
        /// Number of steps the bar counts to; 0 shows a running bar without steps.
        /// </summary>
        public static int NumberOfElements
        {
            get
            {
                return numberOfElements;
            }
            set
            {
                SetNumberOfElements(value);
            }
        }

        /// <summary>
        /// Opens the window with the given number of steps and text, replacing one already open.
        /// </summary>
        public static void Open(int numberOfElements, bool topMost = false, string text = "")
        {
            Run(() =>
            {
                if (current != null)
                {
                    current.Close();
                }
                current = new LoadingDlg(text, topMost);
                DialogOwner.SetOwner(current);
                current.Show();
                SetNumberOfElements(numberOfElements);
            });
        }

        public static bool IsOpen()
        {
            return current != null;
        }

        public static void SetText(string text)
        {
            Run(() =>
            {
                if (current != null)
                {
                    current.text.Text = text;
                }
            });
        }

        public static void SetTitle(string title)
        {
            Run(() =>
            {
                if (current != null)
                {
                    current.Title = title;
                }
            });
        }

        public static void SetNumberOfElements(int count)
        {
            Run(() =>
            {
                numberOfElements = count;
                if (current != null)
                {
                    current.progress.IsIndeterminate = count <= 0;
                    current.progress.Maximum = Math.Max(count, 1);
                    current.progress.Value = 0;
                }
            });
        }

        /// <summary>
        /// Shows the step reached; values beyond the last step show a full bar.
        /// </summary>
        public static void SetCurrentElement(int element)
        {
            Run(() =>
            {
                if (current != null && numberOfElements > 0)
                {
                    current.progress.Value = Math.Max(0, Math.Min(element, numberOfElements));
                }
            });
        }

        /// <summary>
        /// Closes the window if it is open.
        /// </summary>
        public static void ForceClose()
        {
            Run(() =>
            {
                if (current != null)
                {
                    LoadingDlg closing = current;
                    current = null;
                    closing.Close();
                }
            });
        }

        private static void Run(Action action)
        {
            DialogOwner.OnUiThread(() =>
            {
                action();
                if (current != null)
                {
                    // Lets the pending layout and rendering run while the caller keeps the
                    // thread busy.
                    current.Dispatcher.Invoke(DispatcherPriority.Render, new Action(delegate { }));
                }
                return true;
            });
        }
    }
}
