// Stand-in for the print renderer. The real engine draws each form page as the printed form;
// this one lays out, page by page, the form's name and the values of the page's fields as text,
// so that printing, preview and export get real pages with the document's data.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CoreFormModel;

namespace CorePrintEngine
{
    /// <summary>
    /// Builds printable documents from forms. The application may register a subclass as the
    /// shared instance, which then adds its own elements to every printed page.
    /// </summary>
    public class WPFContent
    {
        /// <summary>
        /// How colours are printed.
        /// </summary>
        public enum ColorFormat
        {
            Grayscale,
            BlackOrWhite,
            Color
        }

        /// <summary>
        /// What a printed page is: carried in the Tag of each FixedPage.
        /// </summary>
        public class PrintPageInfo
        {
            public long FormNo;
            public long PageNo;
            public bool IsA3;
            public bool IsFortryckt;
        }

        public const double A4Width = 793.76;
        public const double A4Height = 1122.56;
        public const double A3Width = 1122.56;
        public const double A3Height = 1587.52;

        private const double Margin = 56;

        protected static WPFContent instance = new WPFContent();

        /// <summary>
        /// Called for every page canvas before it is added to the document.
        /// </summary>
        public virtual void SetupForPrint(Canvas canvas, CoreFormModel.Page page)
        {
        }

        /// <summary>
        /// Builds one document holding every page of the forms, in order. isDebugInfoRequired
        /// prints each value's field number; isFortryckt and isA3 mark the pages as pre-printed
        /// forms and as A3 sheets. textSize 0 to 3 gives 11 to 14 point text. The logo, when the
        /// file exists, is printed at the foot of each page.
        /// </summary>
        public static FixedDocument CreateDocumentWithPages(FormModel formModel, Window mainWindow, List<Form> forms, ColorFormat colorFormat,
            bool isDebugInfoRequired, bool isFortryckt, bool isA3, bool isFetStil, bool isKursiv, int textSize, string footLogoPath,
            List<string> protocolList)
        {
            double width = isA3 ? A3Width : A4Width;
            double height = isA3 ? A3Height : A4Height;
            FixedDocument document = new FixedDocument();
            document.DocumentPaginator.PageSize = new Size(width, height);

            FontFamily fontFamily = mainWindow != null ? mainWindow.FontFamily : new FontFamily("Segoe UI");
            double fontSize = (11 + Math.Max(0, Math.Min(textSize, 3))) * 96.0 / 72.0;
            Brush accent = colorFormat == ColorFormat.Color ? Brushes.DarkBlue
                : colorFormat == ColorFormat.Grayscale ? Brushes.DimGray : Brushes.Black;
            string mode = CoreFormMode.FormMode.StaticInstance.CurrentFormMode ?? "";

            foreach (Form form in forms)
            {
                string formName = CoreInfo.ApplicationInfo.FormInfo.GetVisualFormName(CoreInfo.ApplicationInfo.FormInfo.GetWorksheetName(form.FormNo));
                for (int p = 0; p < form.PageList.Count; p++)
                {
                    CoreFormModel.Page page = (CoreFormModel.Page)form.PageList[p];
                    Canvas canvas = new Canvas { Width = width, Height = height, Background = Brushes.White };
                    StackPanel body = new StackPanel { Width = width - 2 * Margin };
                    body.Children.Add(new TextBlock
                    {
                        Text = formName + (form.MultNo > 1 ? " (" + form.MultNo + ")" : "") + "  sida " + (p + 1) + " av " + form.PageList.Count,
                        FontFamily = fontFamily,
                        FontSize = fontSize * 1.4,
                        FontWeight = FontWeights.Bold,
                        Foreground = accent,
                        Margin = new Thickness(0, 0, 0, 12)
                    });

                    for (int f = 0; page.FieldList != null && f < page.FieldList.Count; f++)
                    {
                        Field field = page.FieldList[f] as Field;
                        string value = field != null ? ValueText(field.Get(mode)) : "";
                        if (value.Length == 0)
                        {
                            continue;
                        }
                        TextBlock line = new TextBlock
                        {
                            Text = isDebugInfoRequired ? field.FieldNo + ": " + value : value,
                            FontFamily = fontFamily,
                            FontSize = fontSize,
                            FontWeight = isFetStil ? FontWeights.Bold : FontWeights.Normal,
                            FontStyle = isKursiv ? FontStyles.Italic : FontStyles.Normal,
                            Foreground = Brushes.Black,
                            TextWrapping = TextWrapping.Wrap
                        };
                        body.Children.Add(line);
                    }
                    Canvas.SetLeft(body, Margin);
                    Canvas.SetTop(body, Margin);
                    canvas.Children.Add(body);

                    if (!string.IsNullOrEmpty(footLogoPath) && File.Exists(footLogoPath))
                    {
                        System.Windows.Controls.Image logo = new System.Windows.Controls.Image { Source = new BitmapImage(new Uri(Path.GetFullPath(footLogoPath))), Height = 40 };
                        Canvas.SetLeft(logo, Margin);
                        Canvas.SetTop(logo, height - Margin - 40);
                        canvas.Children.Add(logo);
                    }

                    instance.SetupForPrint(canvas, page);

                    FixedPage fixedPage = new FixedPage { Width = width, Height = height };
                    fixedPage.Tag = new PrintPageInfo { FormNo = form.FormNo, PageNo = p + 1, IsA3 = isA3, IsFortryckt = isFortryckt };
                    FixedPage.SetLeft(canvas, 0);
                    FixedPage.SetTop(canvas, 0);
                    fixedPage.Children.Add(canvas);
                    fixedPage.Measure(new Size(width, height));
                    fixedPage.Arrange(new Rect(0, 0, width, height));

                    PageContent content = new PageContent();
                    ((IAddChild)content).AddChild(fixedPage);
                    document.Pages.Add(content);
                }
            }
            return document;
        }

        private static string ValueText(FieldObject value)
        {
            if (value == null)
            {
                return "";
            }
            if (!string.IsNullOrEmpty(value.Text))
            {
                return value.Text;
            }
            if (value.Value.HasValue && (value.Value.Value != 0 || value.ShowZero))
            {
                return value.Value.Value.ToString("N0", CultureInfo.CurrentCulture);
            }
            return "";
        }
    }
}
