/*
 * Holds optional display settings for a form element and uses sentinel values to mean "not set":
 * -1 for sizes and weight, the empty string for colours and font name, null for decoration and
 * position, and zero for enums and padding. addProperties copies only the set values of another
 * instance onto this one. GetAsSaveList turns the settings into a list of strings between "~<~"
 * and "~>~" markers, and FromSaveList reads them back by position in the same order. Clone passes
 * the values through both methods to build a new instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoreSharedConstants;
using System.Windows;

namespace CoreFormModel
{
    [Serializable]
    public class ElementProperties
    {
        /// <summary>
        /// -1 marks an unset size, which addProperties skips. GetAsSaveList writes an unset Width
        /// or Height as the null marker, but writes FontSize as its number.
        /// </summary>
        public double FontSize = -1, Width = -1, Height = -1;
        public BL_TextAlignment TextAlignment;
        public BL_VerticalAlignment VerticalContentAlignment;
        public string ForegroundColor = "", FontName = "";
        public BL_FontStyle FontStyle;
        /// <summary>
        /// -1 marks an unset weight, which addProperties does not copy over.
        /// </summary>
        public int FontWeight = -1;
        /// <summary>
        /// Saving keeps only null versus non-null: any non-null collection is written as
        /// "Underline" and read back as TextDecorations.Underline.
        /// </summary>
        public System.Windows.TextDecorationCollection TextDecoration;
        public BL_TextWrapping TextWrapping;
        public string BackgroundColor = "";
        /// <summary>
        /// addProperties treats zero padding on all sides as unset. Padding is a field, so
        /// FromSaveList can assign its sides in place.
        /// </summary>
        public Thickness Padding = new Thickness(0);
        /// <summary>
        /// Null means no explicit position. These are saved through an int cast, so any fractional
        /// part is dropped.
        /// </summary>
        public double? Top = null, Left = null;

        /// <summary>
        /// Every field keeps its unset sentinel; Clone creates its copy with this constructor and
        /// then fills it through FromSaveList.
        /// </summary>
        public ElementProperties() { }

        public ElementProperties(string fontName, double fontSize)
        {
            FontName = fontName;
            FontSize = fontSize;
        }

        public ElementProperties(BL_FontStyle fontStyle, int fontWeight)
        {
            FontStyle = fontStyle;
            FontWeight = fontWeight;
        }

        public ElementProperties(BL_FontStyle fontStyle, int fontWeight, string backgroundColor) :
            this(fontStyle, fontWeight)
        {
            BackgroundColor = backgroundColor;
        }

        public ElementProperties(string fontName, BL_FontStyle fontStyle, 
            int fontWeight, string backgroundColor) : this(fontStyle, fontWeight)
        {
            FontName = fontName;
            BackgroundColor = backgroundColor;
        }

        public ElementProperties(BL_FontStyle fontStyle, int fontWeight, string backgroundColor, 
            double height) : this(fontStyle, fontWeight, backgroundColor)
        {
            Height = height;
        }

        public ElementProperties(BL_FontStyle fontStyle, int fontWeight, string backgroundColor,
            double height, double width) : this(fontStyle, fontWeight, backgroundColor, height)
        {
            Width = width;
        }

        /// <summary>
        /// Leaves Top, Left, ForegroundColor, TextDecoration, TextWrapping and
        /// VerticalContentAlignment at their unset defaults.
        /// </summary>
        public ElementProperties(string fontName, double fontSize, BL_FontStyle fontStyle, int fontWeight, BL_TextAlignment textalignment, string backgroundColor, double height, double width, Thickness padding)
        {
            FontName = fontName;
            FontSize = fontSize;
            FontStyle = fontStyle;
            FontWeight = fontWeight;
            TextAlignment = textalignment;
            BackgroundColor = backgroundColor;
            Height = height;
            Width = width;
            Padding = padding;
        }

        /// <summary>
        /// Sets every field except Top, which stays null.
        /// </summary>
        public ElementProperties(string fontName, double fontSize, BL_FontStyle fontStyle, int fontWeight, BL_TextAlignment textAlignment, BL_TextWrapping textWrapping, BL_VerticalAlignment verticalContentAlignment, System.Windows.TextDecorationCollection textDecoration, string backgroundColor, string foregroundColor, double? left, double height, double width, Thickness padding)
        {
            FontName = fontName;
            FontSize = fontSize;
            FontStyle = fontStyle;
            FontWeight = fontWeight;
            TextAlignment = textAlignment;
            TextWrapping = textWrapping;
            VerticalContentAlignment = verticalContentAlignment;
            TextDecoration = textDecoration;
            BackgroundColor = backgroundColor;
            ForegroundColor = foregroundColor;
            Left = left;
            Height = height;
            Width = width;
            Padding = padding;
        }

        public ElementProperties(BL_FontStyle fontStyle, int fontWeight, 
            string backgroundColor, double height, double width, Thickness padding) 
            : this(fontStyle, fontWeight, backgroundColor, height, width)
        {
            Padding = padding;
        }

        /// <summary>
        /// Overwrites a field only when propertiesToAdd holds a non-sentinel value, so unset values
        /// never erase existing ones. Enum zero and all-zero padding count as unset, so this method
        /// cannot set those fields to zero. Example: merging Width 120 with FontSize -1 changes
        /// Width to 120 and keeps the current FontSize.
        /// </summary>
        public void addProperties(ElementProperties propertiesToAdd)
        {
            if (propertiesToAdd.FontSize != -1)
            { FontSize = propertiesToAdd.FontSize; }
            if (propertiesToAdd.Top != null)
            { Top = propertiesToAdd.Top; }
            if (propertiesToAdd.Left != null)
            { Left = propertiesToAdd.Left; }
            if (propertiesToAdd.Width != -1)
            { Width = propertiesToAdd.Width; }
            if (propertiesToAdd.Height != -1)
            { Height = propertiesToAdd.Height; }
            if (propertiesToAdd.TextAlignment != 0)
            { TextAlignment = propertiesToAdd.TextAlignment; }
            if (propertiesToAdd.VerticalContentAlignment != 0)
            { VerticalContentAlignment = propertiesToAdd.VerticalContentAlignment; }
            if (propertiesToAdd.ForegroundColor != "")
            { ForegroundColor = propertiesToAdd.ForegroundColor; }
            if (propertiesToAdd.FontName != "")
            { FontName = propertiesToAdd.FontName; }
            if (propertiesToAdd.FontStyle != 0)
            { FontStyle = propertiesToAdd.FontStyle; }
            if (propertiesToAdd.FontWeight != -1)
            { FontWeight = propertiesToAdd.FontWeight; }
            if (propertiesToAdd.TextDecoration != null)
            { TextDecoration = propertiesToAdd.TextDecoration; }
            if (propertiesToAdd.TextWrapping != 0)
            { TextWrapping = propertiesToAdd.TextWrapping; }
            if (propertiesToAdd.BackgroundColor != "")
            { BackgroundColor = propertiesToAdd.BackgroundColor; }
            if (!propertiesToAdd.Padding.Equals(new System.Windows.Thickness(0)))
            { Padding = propertiesToAdd.Padding; }
        }

        /// <summary>
        /// GetAsSaveList always starts with "~&lt;~", and FromSaveList expects FontSize at index 0,
        /// so the marker is removed first. In the copy, Left, Top and the padding sides lose any
        /// fractional part, and TextDecoration becomes either Underline or null.
        /// </summary>
        public ElementProperties Clone()
        {
            ElementProperties newObj = new ElementProperties();
            List<object> saveList = GetAsSaveList();
            if ((string)saveList[0] == "~<~")
            {
                saveList.RemoveAt(0);
            }
            newObj.FromSaveList(saveList);
            return newObj;
        }

        /// <summary>
        /// Order: the opening marker, FontSize, Width, Height, TextAlignment,
        /// VerticalContentAlignment, ForegroundColor, FontName, FontStyle, FontWeight, decoration,
        /// TextWrapping, BackgroundColor, the four padding sides truncated to int, Left, Top, and
        /// the closing marker. FromSaveList reads these by position, so the two methods must change
        /// together.
        /// </summary>
        public List<object> GetAsSaveList()
        {
            List<object> prop = new List<object>();
            prop.Add("~<~");
            prop.Add(FontSize.ToString());
            prop.Add(Width == -1 ? "<!^^null^^!>" : Width.ToString());
            prop.Add(Height == -1 ? "<!^^null^^!>" : Height.ToString());
            prop.Add(((int)TextAlignment).ToString());
            prop.Add(((int)VerticalContentAlignment).ToString());
            prop.Add(ForegroundColor);
            prop.Add(FontName);
            prop.Add(((int)FontStyle).ToString());
            prop.Add(FontWeight.ToString());
            prop.Add(TextDecoration == null ? "<!^^null^^!>" : "Underline");
            prop.Add(((int)TextWrapping).ToString());
            prop.Add(BackgroundColor);
            prop.Add(((int)Padding.Left).ToString());
            prop.Add(((int)Padding.Top).ToString());
            prop.Add(((int)Padding.Right).ToString());
            prop.Add(((int)Padding.Bottom).ToString());
            // A null Left or Top becomes a null int?, which prints as an empty string;
            // FromSaveList treats an empty entry as absent.
            prop.Add(((int?)Left).ToString());
            prop.Add(((int?)Top).ToString());
            prop.Add("~>~");
            return prop;
        }

        /// <summary>
        /// Reads by position from index 0, so the opening marker must already be removed; a
        /// trailing closing marker is never read. The padding, Left and Top entries are read only
        /// while entries remain, so a list with nothing after BackgroundColor still loads and keeps
        /// the current values of those fields.
        /// </summary>
        public void FromSaveList(List<object> saveList)
        {
            int idx = 0;
            FontSize = double.Parse((string)saveList[idx++]);
            // The null marker restores the -1 sentinel.
            if ((string)saveList[idx] == "<!^^null^^!>")
            {
                Width = -1;
            }
            else
            {
                Width = double.Parse((string)saveList[idx]);
            }
            idx++;
            if ((string)saveList[idx] == "<!^^null^^!>")
            {
                Height = -1;
            }
            else
            {
                Height = double.Parse((string)saveList[idx]);
            }
            idx++;
            TextAlignment = (BL_TextAlignment)(Int32.Parse((string)saveList[idx++]));
            VerticalContentAlignment = (BL_VerticalAlignment)(Int32.Parse((string)saveList[idx++]));
            ForegroundColor = (string)saveList[idx++];
            FontName = (string)saveList[idx++];
            FontStyle = (BL_FontStyle)(Int32.Parse((string)saveList[idx++]));
            FontWeight = Int32.Parse((string)saveList[idx++]);
            string tmp = (string)saveList[idx++];
            if (tmp == "<!^^null^^!>")
            {
                TextDecoration = null;
            }
            else
            {
                // Any non-null saved value becomes the shared TextDecorations.Underline
                // collection.
                TextDecoration = TextDecorations.Underline;
            }
            TextWrapping = (BL_TextWrapping)(Int32.Parse((string)saveList[idx++]));
            BackgroundColor = (string)saveList[idx++];
            // Padding is read as a group of four entries, so a list that ends partway through the
            // group throws on the missing index.
            if (idx < saveList.Count)
            {
                Padding.Left = Double.Parse((string)saveList[idx++]);
                Padding.Top = Double.Parse((string)saveList[idx++]);
                Padding.Right = Double.Parse((string)saveList[idx++]);
                Padding.Bottom = Double.Parse((string)saveList[idx++]);
            }

            if (idx < saveList.Count)
            {
                object leftObj = saveList[idx++];
                // An empty entry leaves Left at its current value instead of setting it to null.
                if (leftObj != null && leftObj.ToString() != "")
                {
                    Left = Int32.Parse((string)leftObj);
                }
            }

            if (idx < saveList.Count)
            {
                object topObj = saveList[idx++];
                if (topObj != null && topObj.ToString() != "")
                {
                    // The value is parsed as an integer, which matches how GetAsSaveList writes
                    // it.
                    Top = Int32.Parse((string)topObj);
                }
            }
        }
    }
}
