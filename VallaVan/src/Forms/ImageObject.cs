using System;
using System.IO;
using System.Windows.Media.Imaging;

namespace Forms
{
    /// <summary>
    /// An image file shown on a page, such as the logo of the covering letter: ValidateImage
    /// reads its size and scales it down to MaxSizeY (and MaxSizeX), keeping its proportions.
    /// </summary>
    public class ImageObject
    {
        private bool valid;

        public string FileName = "";
        public double MaxSizeX;
        public double MaxSizeY;
        public double Width;
        public double Height;

        public void ValidateImage()
        {
            valid = false;
            if (string.IsNullOrEmpty(FileName) || !File.Exists(FileName))
                return;
            try
            {
                BitmapFrame frame = BitmapFrame.Create(new Uri(Path.GetFullPath(FileName)), BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                Width = frame.PixelWidth;
                Height = frame.PixelHeight;
            }
            catch (NotSupportedException)
            {
                return;
            }
            if (MaxSizeY > 0 && Height > MaxSizeY)
            {
                Width = Width * MaxSizeY / Height;
                Height = MaxSizeY;
            }
            if (MaxSizeX > 0 && Width > MaxSizeX)
            {
                Height = Height * MaxSizeX / Width;
                Width = MaxSizeX;
            }
            valid = Width > 0 && Height > 0;
        }

        public bool IsValid()
        {
            return valid;
        }
    }
}
