/*
 * Lays a list report out as an A4 fixed document. CreateDocument splits the UserData rows into
 * pages, starting each page with the Columns headings in bold, and AddRow places each cell as a
 * text block at its column's offset. Columns should be filled before CreateDocument is called,
 * because headings, cell widths and cell offsets are all read from it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;

namespace CorePrintEngine
{
    /// <summary>
    /// One column of a list report: its heading and its width in device-independent units.
    /// </summary>
    public class Column
    {
        public string Rubrik = "";
        public double Bredd;
    }

    /// <summary>
    /// A list report: the columns, and one row per UserData line with the cells separated by
    /// '¤'.
    /// </summary>
    public class Report
    {
        public List<Column> Columns = new List<Column>();
        public List<string> UserData = new List<string>();

        private const double Margin = 48;
        private const double RowHeight = 18;

        /// <summary>
        /// Lays the report out on A4 pages, the headings repeated at the top of every page.
        /// </summary>
        public FixedDocument CreateDocument()
        {
            double width = WPFContent.A4Width;
            double height = WPFContent.A4Height;
            FixedDocument document = new FixedDocument();
            document.DocumentPaginator.PageSize = new Size(width, height);

            // Rows that fit below the heading, never fewer than one. For A4: (1122.56 - 96) / 18 =
            // 57.03, truncated to 57, minus 2 = 55 rows per page.
            int rowsPerPage = Math.Max(1, (int)((height - 2 * Margin) / RowHeight) - 2);
            int row = 0;
            // A do-while builds at least one page, so an empty UserData still prints a page with
            // just the headings.
            do
            {
                Canvas canvas = new Canvas { Width = width, Height = height, Background = Brushes.White };
                double top = Margin;
                AddRow(canvas, top, HeadingCells(), true);
                // The heading row takes one and a half row heights, which leaves a gap before the
                // first data row.
                top += RowHeight * 1.5;
                for (int i = 0; i < rowsPerPage && row < UserData.Count; i++, row++)
                {
                    // Cells beyond the number of columns are dropped by AddRow. A row with fewer
                    // cells leaves its last columns blank.
                    AddRow(canvas, top, UserData[row].Split('¤'), false);
                    top += RowHeight;
                }

                FixedPage page = new FixedPage { Width = width, Height = height };
                page.Children.Add(canvas);
                PageContent content = new PageContent();
                ((IAddChild)content).AddChild(page);
                document.Pages.Add(content);
            }
            while (row < UserData.Count);
            return document;
        }

        private string[] HeadingCells()
        {
            string[] headings = new string[Columns.Count];
            for (int i = 0; i < Columns.Count; i++)
            {
                headings[i] = Columns[i].Rubrik;
            }
            return headings;
        }

        private void AddRow(Canvas canvas, double top, string[] cells, bool isHeading)
        {
            double left = Margin;
            // Stopping at the shorter of cells and Columns keeps Columns[i] within range.
            for (int i = 0; i < cells.Length && i < Columns.Count; i++)
            {
                TextBlock cell = new TextBlock
                {
                    Text = cells[i],
                    Width = Columns[i].Bredd,
                    FontSize = 11,
                    FontWeight = isHeading ? FontWeights.Bold : FontWeights.Normal,
                    TextTrimming = TextTrimming.CharacterEllipsis
                };
                Canvas.SetLeft(cell, left);
                Canvas.SetTop(cell, top);
                canvas.Children.Add(cell);
                // Columns sit 6 units apart; text wider than its column is cut off with an
                // ellipsis.
                left += Columns[i].Bredd + 6;
            }
        }
    }
}
