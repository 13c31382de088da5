using System.Windows.Controls;

namespace WinSkatt
{
    /// <summary>
    /// A header line of a navigation pane: a small image followed by its text.
    /// </summary>
    public class ImageTextInfo : StackPanel
    {
        private readonly Image image = new Image();
        private readonly TextBlock text = new TextBlock();

        public ImageTextInfo()
        {
            Orientation = Orientation.Horizontal;
            image.Width = 16;
            image.Height = 16;
            text.Margin = new System.Windows.Thickness(4, 0, 0, 0);
            Children.Add(image);
            Children.Add(text);
        }

        public string Text
        {
            get { return text.Text; }
            set { text.Text = value; }
        }
    }
}
