/*
 * Opens modeless print previews and builds the fixed documents of reports asked for by name. A
 * name is tried in a set order: the list report, then the securities reports, then an element name
 * in an open window, which is printed as a picture, and last the form names of the return. Every
 * document built here, other than the list report, gets the demo mark when the program runs as a
 * demo. Each preview adds itself to WinSkattMain's list when opened and removes itself on closing,
 * which keeps PreviewDLGisOpen in step with that list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CoreFormModel;
using CorePrintEngine;
using CoreSharedResources.Dialogs;
using WinSkattMainClass;

namespace WinSkattDialogs
{
    /// <summary>
    /// The print preview: shows fixed documents, and builds the documents of the reports asked
    /// for by name. Every open preview is kept in WinSkattMain.PreviewDlgList until it closes;
    /// PreviewDLGisOpen is set while any is open.
    /// </summary>
    public class PreviewDialog : Window
    {
        /// <summary>
        /// Data for the next named report; for "LISTA" a Report.
        /// </summary>
        public static object printDialogUserData;

        /// <summary>
        /// Page sizes in device-independent units.
        /// </summary>
        public static class DataInformation
        {
            /// <summary>
            /// A4 and A3 sizes are taken from WPFContent, so previews share its page sizes.
            /// </summary>
            public const double PageSizeX = WPFContent.A4Width;
            public const double PageSizeY = WPFContent.A4Height;
            public const double A3PageSizeX = WPFContent.A3Width;
            public const double A3PageSizeY = WPFContent.A3Height;
        }

        /// <summary>
        /// Hands on only the pages of a page range (numbered from 1) of another paginator.
        /// </summary>
        public class UserDocumentPaginator : DocumentPaginator
        {
            private readonly DocumentPaginator paginator;
            private readonly int first;
            private readonly int last;

            /// <summary>
            /// Clamps the range so that first is at least 1 and last is never before first; a range
            /// of 0 to 0 becomes page 1 only.
            /// </summary>
            public UserDocumentPaginator(DocumentPaginator paginator, PageRange pageRange)
            {
                this.paginator = paginator;
                first = Math.Max(1, pageRange.PageFrom);
                last = Math.Max(first, pageRange.PageTo);
            }

            public override DocumentPage GetPage(int pageNumber)
            {
                // GetPage is zero-based while the range counts from 1, so for the range 3 to 5
                // page 0 here is page index 2, the third page, of the inner paginator.
                return paginator.GetPage(pageNumber + first - 1);
            }

            public override bool IsPageCountValid
            {
                get { return paginator.IsPageCountValid; }
            }

            public override int PageCount
            {
                // Cuts the range at the inner page count: range 3 to 5 of a four-page document
                // gives 2 pages, and range 6 to 8 gives 0 rather than -1.
                get { return Math.Max(0, Math.Min(last, paginator.PageCount) - first + 1); }
            }

            public override Size PageSize
            {
                get { return paginator.PageSize; }
                set { paginator.PageSize = value; }
            }

            public override IDocumentPaginatorSource Source
            {
                get { return paginator.Source; }
            }
        }

        /// <summary>
        /// Only Open creates a preview, so every preview is registered in PreviewDlgList.
        /// </summary>
        private PreviewDialog(IDocumentPaginatorSource document, string title)
        {
            Title = string.IsNullOrEmpty(title) ? "Förhandsgranska" : "Förhandsgranska - " + title;
            Width = 900;
            Height = 1000;
            Content = new DocumentViewer { Document = document };
            // The flag is recomputed from the list rather than cleared, so it stays set while
            // other previews remain open.
            Closed += delegate
            {
                WinSkattMain.Instance.PreviewDlgList.Remove(this);
                WinSkattMain.Instance.PreviewDLGisOpen = WinSkattMain.Instance.PreviewDlgList.Count > 0;
            };
        }

        /// <summary>
        /// Shows the report of that name, or tells the user that there is nothing to show.
        /// </summary>
        public static void Show(string name)
        {
            FixedDocument document = GetFixedDocument(name);
            if (document == null)
            {
                QuickMessage.Show("Det finns ingen utskrift \"" + name + "\" att visa.", "Förhandsgranska", QuickMessage.Type.OK, QuickMessage.Image.Information);
                return;
            }
            Open(document, name);
        }

        public static void Show(FixedDocument document)
        {
            Open(document, "");
        }

        /// <summary>
        /// Shows the documents one after the other in one preview.
        /// </summary>
        public static void Show(List<FixedDocument> documents)
        {
            // Each document goes into the sequence through its own DocumentReference, in list
            // order.
            FixedDocumentSequence sequence = new FixedDocumentSequence();
            foreach (FixedDocument document in documents)
            {
                DocumentReference reference = new DocumentReference();
                reference.SetDocument(document);
                sequence.References.Add(reference);
            }
            Open(sequence, "");
        }

        /// <summary>
        /// Prints the report of that name on paper.
        /// </summary>
        public static void Print(string name)
        {
            FixedDocument document = GetFixedDocument(name);
            if (document == null)
            {
                QuickMessage.Show("Det finns ingen utskrift \"" + name + "\" att skriva ut.", "Skriv ut", QuickMessage.Type.OK, QuickMessage.Image.Information);
                return;
            }
            // The choice is set before WinSkattMain.Print is called so that it applies to this
            // print.
            XpsPrintHelper.printChoice = 3;
            WinSkattMain.Instance.Print(new List<FixedDocument> { document }, true);
        }

        /// <summary>
        /// Show is modeless, so this returns at once and several previews can be open side by side.
        /// </summary>
        private static void Open(IDocumentPaginatorSource document, string title)
        {
            PreviewDialog dialog = new PreviewDialog(document, title);
            Window main = CoreSharedResources.ApplicationRoot.MainWindow;
            // WPF refuses an Owner that has never been shown, so the main window becomes the owner
            // only while it is visible.
            if (main != null && main.IsVisible)
            {
                dialog.Owner = main;
            }
            WinSkattMain.Instance.PreviewDlgList.Add(dialog);
            WinSkattMain.Instance.PreviewDLGisOpen = true;
            dialog.Show();
        }

        /// <summary>
        /// Builds the document of a report: "LISTA" is the list report in printDialogUserData; a
        /// name of an element in an open window prints that window as shown; any other name
        /// prints the forms of the document with that form name. Null when none of these fits.
        /// </summary>
        public static FixedDocument GetFixedDocument(string name)
        {
            // The order of the checks decides which report wins: a securities report name is taken
            // before an element or form of the same name.
            if (name == "LISTA")
            {
                Report report = printDialogUserData as Report;
                return report != null ? report.CreateDocument() : null;
            }

            FixedDocument securities = GetSecuritiesDocument(name);
            if (securities != null)
            {
                InitializeDemoText(securities);
                return securities;
            }

            // Previews are skipped so that a preview is never pictured itself; the first other
            // window holding an element of that name is used, and the whole content of that window
            // is printed, not only the element.
            foreach (Window window in Application.Current.Windows)
            {
                if (!(window is PreviewDialog) && LogicalTreeHelper.FindLogicalNode(window, name) != null && window.Content is FrameworkElement)
                {
                    return CreateWindowDocument((FrameworkElement)window.Content);
                }
            }

            List<Form> forms = new List<Form>();
            if (WinSkattMain.Instance.FormModel != null)
            {
                foreach (Form form in WinSkattMain.Instance.FormModel.Formlist)
                {
                    string formName = CoreInfo.ApplicationInfo.FormInfo.GetVisualFormName(CoreInfo.ApplicationInfo.FormInfo.GetWorksheetName(form.FormNo));
                    // Spaces are removed from the form's visible name before the exact comparison,
                    // so a form shown as "Ab Cd" is asked for as "AbCd".
                    if (formName != null && formName.Replace(" ", "") == name)
                    {
                        forms.Add(form);
                    }
                }
            }
            if (forms.Count == 0)
            {
                return null;
            }
            // Bold, italic and text size come from the print settings and apply to every page of
            // the forms.
            WinSkattMain.CPrintSettingsManager.TeckenSnittObject font = WinSkattMain.CPrintSettingsManager.GetTeckenSnittVariables();
            FixedDocument document = WPFContent.CreateDocumentWithPages(WinSkattMain.Instance.FormModel, WinSkattMain.Instance.MainWindow, forms,
                WinSkattMain.CPrintSettingsManager.GetColorFormat(), false, false, false, font.isFetStil, font.isKursiv, font.textSize, "", null);
            InitializeDemoText(document);
            return document;
        }

        /// <summary>
        /// The reports of the securities module: "Specifikation" the transactions of the security
        /// named first in printDialogUserData ("SpecifikationLiggande" of every security, "All"),
        /// both in the depot of Specifikation.Depa; "K4" and "K4Total" the sales for K4, the
        /// latter with a total row; "Innehav" the holdings as the securities page (750) in view
        /// lists them; "Aktielista" the securities. Null for other names.
        /// </summary>
        private static FixedDocument GetSecuritiesDocument(string name)
        {
            DataTable table;
            string[] columns;
            switch (name)
            {
                case "Specifikation":
                case "SpecifikationLiggande":
                    // Both names take this same path: the empty designation is passed when
                    // printDialogUserData is not a list, is empty, or starts with "All".
                    List<string> names = printDialogUserData as List<string>;
                    string beteckning = names != null && names.Count > 0 && names[0] != "All" ? names[0] : "";
                    table = Specifikation.GetAllSortedTransactions(beteckning);
                    columns = new string[] { "Datum", "Namn", "Händelse", "Antal", "Pris/Styck", "Courtage", "Belopp", "Depa" };
                    break;
                case "K4":
                case "K4Total":
                    table = WinSkattMain.MakeK4Table();
                    columns = new string[] { "Datum", "Antal", "Beteckning", "Fpris", "Omkbelopp", "Vinst", "Forlust", "Typ" };
                    // Vinst and Forlust are summed over every row, and the sums are appended as a
                    // row labelled Summa in the Beteckning column.
                    if (name == "K4Total")
                    {
                        double vinst = 0, forlust = 0;
                        foreach (DataRow row in table.Rows)
                        {
                            vinst += CoreCommonTypes.FormatString.StringToDouble(row["Vinst"].ToString());
                            forlust += CoreCommonTypes.FormatString.StringToDouble(row["Forlust"].ToString());
                        }
                        DataRow total = table.NewRow();
                        total["Beteckning"] = "Summa";
                        total["Vinst"] = vinst.ToString();
                        total["Forlust"] = forlust.ToString();
                        table.Rows.Add(total);
                    }
                    break;
                case "Innehav":
                    columns = new string[] { "Beteckning", "Aktuellt antal", "Anskaffningspris", "Marknadsvärde", "Datum för senaste kurs", "Förändring (kr)", "Förändring (%)" };
                    table = new DataTable();
                    foreach (string column in columns)
                    {
                        table.Columns.Add(column);
                    }
                    // The holdings come from the active form only when it is a worksheet;
                    // otherwise the report has its headings and no rows.
                    CommonWinSkattFunctions.WinSkattFormWorksheet page = WinSkattMain.Instance.ActiveForm as CommonWinSkattFunctions.WinSkattFormWorksheet;
                    if (page != null && page.GetVardepapperCollection() != null)
                    {
                        foreach (Forms.VardepapperCollectionObject holding in page.GetVardepapperCollection())
                        {
                            table.Rows.Add(holding.Namn, holding.Aktuelltantal, holding.Anskaffningspris, holding.Marknadsvarde, holding.Datumforsenastekurs, holding.Forandringkr, holding.Forandringprocent);
                        }
                    }
                    break;
                case "Aktielista":
                    table = WinSkattMain.Instance.TableModel.GetTable("Vardepapper");
                    columns = new string[] { "Namn", "Typ" };
                    break;
                default:
                    return null;
            }
            Report report = new Report();
            // An inch of the page width (96 units) is set aside, and the rest is shared evenly, so
            // eight columns get an eighth each.
            double width = (DataInformation.PageSizeX - 96) / columns.Length;
            foreach (string column in columns)
            {
                report.Columns.Add(new Column { Rubrik = column, Bredd = width });
            }
            foreach (DataRow row in table.Rows)
            {
                List<string> cells = new List<string>();
                foreach (string column in columns)
                {
                    // Every column named above must exist in the table, since the DataRow indexer
                    // throws ArgumentException for a missing one.
                    cells.Add(row[column].ToString());
                }
                // Report takes each row as one string with its cells joined by "¤", in the order
                // of its columns.
                report.UserData.Add(string.Join("¤", cells));
            }
            return report.CreateDocument();
        }

        /// <summary>
        /// A picture of the element as it is shown, fitted to the width of an A4 page.
        /// </summary>
        private static FixedDocument CreateWindowDocument(FrameworkElement element)
        {
            const double margin = 40;
            // An element that has not been laid out reports size 0, and RenderTargetBitmap needs a
            // positive size, so each side is at least 1.
            double width = Math.Max(1, element.ActualWidth);
            double height = Math.Max(1, element.ActualHeight);
            // At 96 dpi one pixel equals one device-independent unit, so the bitmap has the
            // element's size on screen.
            RenderTargetBitmap bitmap = new RenderTargetBitmap((int)Math.Ceiling(width), (int)Math.Ceiling(height), 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(element);

            // The scale only shrinks, never enlarges: an element twice as wide as the space inside
            // the 40-unit margins is drawn at 0.5, height included.
            double scale = Math.Min(1, Math.Min((DataInformation.PageSizeX - 2 * margin) / width, (DataInformation.PageSizeY - 2 * margin) / height));
            Canvas canvas = new Canvas { Width = DataInformation.PageSizeX, Height = DataInformation.PageSizeY, Background = Brushes.White };
            Image image = new Image { Source = bitmap, Width = width * scale, Height = height * scale };
            Canvas.SetLeft(image, margin);
            Canvas.SetTop(image, margin);
            canvas.Children.Add(image);

            FixedPage page = new FixedPage { Width = DataInformation.PageSizeX, Height = DataInformation.PageSizeY };
            page.Children.Add(canvas);
            PageContent content = new PageContent();
            ((System.Windows.Markup.IAddChild)content).AddChild(page);
            FixedDocument document = new FixedDocument();
            // Without this the paginator would not report the A4 size of the page.
            document.DocumentPaginator.PageSize = new Size(DataInformation.PageSizeX, DataInformation.PageSizeY);
            document.Pages.Add(content);
            InitializeDemoText(document);
            return document;
        }

        /// <summary>
        /// Marks every page "DEMO" while the program runs without a licence.
        /// </summary>
        public static void InitializeDemoText(FixedDocument document)
        {
            if (document == null || !WinSkattMain.Instance.LicenseDemo)
            {
                return;
            }
            foreach (PageContent content in document.Pages)
            {
                FixedPage page = content.Child;
                // The mark goes into a Canvas that is the page's first child, as
                // CreateWindowDocument builds it, and otherwise straight onto the page.
                UIElementCollection target = page.Children.Count > 0 && page.Children[0] is Canvas ? ((Canvas)page.Children[0]).Children : page.Children;
                TextBlock demo = new TextBlock
                {
                    Text = "DEMO",
                    FontSize = 160,
                    FontWeight = FontWeights.Bold,
                    Foreground = new SolidColorBrush(Color.FromArgb(60, 128, 128, 128)),
                    RenderTransform = new RotateTransform(-45)
                };
                // Both Canvas and FixedPage positions are set, so the mark is placed whichever of
                // the two panels holds it.
                Canvas.SetLeft(demo, page.Width * 0.15);
                Canvas.SetTop(demo, page.Height * 0.6);
                FixedPage.SetLeft(demo, page.Width * 0.15);
                FixedPage.SetTop(demo, page.Height * 0.6);
                // With -45 degrees about its top-left corner, starting at 15% across and 60% down,
                // the faint grey word runs up to the right across the page.
                target.Add(demo);
            }
        }
    }
}
