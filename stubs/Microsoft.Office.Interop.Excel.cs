// Stands in for the Excel object model (Microsoft.Office.Interop.Excel, Excel driven through COM):
// the members ReferencesForm and SubjectsForm call. Excel cannot run here, so each workbook's cells
// are kept in a ClosedXML workbook, which reads and writes the .xlsx files; the report's PDF is
// drawn from the same cells and pictures with PdfSharpCore.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using ClosedXML.Excel.Drawings;
using Microsoft.Office.Core;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlSaveAsAccessMode
    {
        xlNoChange = 1,
    }

    public enum XlBordersIndex
    {
        xlEdgeLeft = 7,
        xlEdgeTop = 8,
        xlEdgeBottom = 9,
        xlEdgeRight = 10,
        xlInsideVertical = 11,
        xlInsideHorizontal = 12,
    }

    public enum XlFixedFormatType
    {
        xlTypePDF = 0,
    }

    /// <summary>
    /// Excel's _Application declares the Application property, which a class named Application
    /// cannot declare itself.
    /// </summary>
    public abstract class _Application
    {
        public Application Application
        {
            get { return (Application)this; }
        }
    }

    public class Application : _Application
    {
        internal Worksheet ActiveSheet;

        public Application()
        {
            Workbooks = new Workbooks(this);
            DisplayAlerts = true;
        }

        public bool DisplayAlerts { get; set; }

        public bool Visible { get; set; }

        public Workbooks Workbooks { get; private set; }

        /// <summary>
        /// The active sheet's cells, indexed [row, column] from 1.
        /// </summary>
        public Range Cells
        {
            get { return new Range(ActiveSheet.Sheet, 1, 1, XLHelper.MaxRowNumber, XLHelper.MaxColumnNumber); }
        }

        /// <summary>
        /// Range[cell1, cell2] gives the block of the active sheet between two cells.
        /// </summary>
        public Range Range
        {
            get { return Cells; }
        }

        /// <summary>
        /// Closes every workbook without saving.
        /// </summary>
        public void Quit()
        {
            foreach (Workbook book in Workbooks.Books.ToArray())
            {
                book.Close(0, Type.Missing, Type.Missing);
            }
        }
    }

    public class Workbooks
    {
        private readonly Application application;
        internal readonly List<Workbook> Books = new List<Workbook>();

        internal Workbooks(Application application)
        {
            this.application = application;
        }

        /// <summary>
        /// A new workbook with one empty sheet. Template is always missing at the call sites.
        /// </summary>
        public Workbook Add(object Template)
        {
            XLWorkbook book = new XLWorkbook();
            book.AddWorksheet("Sheet1");
            return Opened(book);
        }

        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null,
            object Password = null, object WriteResPassword = null, object IgnoreReadOnlyRecommended = null,
            object Origin = null, object Delimiter = null, object Editable = null, object Notify = null,
            object Converter = null, object AddToMru = null, object Local = null, object CorruptLoad = null)
        {
            return Opened(new XLWorkbook(Filename));
        }

        public Workbook this[object Index]
        {
            get { return Books[Convert.ToInt32(Index) - 1]; }
        }

        /// <summary>
        /// As in Excel, the workbook just added or opened has its first sheet active.
        /// </summary>
        private Workbook Opened(XLWorkbook book)
        {
            Workbook workbook = new Workbook(application, book);
            Books.Add(workbook);
            application.ActiveSheet = new Worksheet(application, book.Worksheet(1));
            return workbook;
        }
    }

    public class Workbook
    {
        private readonly Application application;
        private readonly XLWorkbook book;

        internal Workbook(Application application, XLWorkbook book)
        {
            this.application = application;
            this.book = book;
        }

        public Sheets Sheets
        {
            get { return new Sheets(application, book); }
        }

        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword,
            object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution,
            object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
        {
            book.SaveAs((string)Filename);
        }

        /// <summary>
        /// Draws each sheet's used cells (text, bold, borders) and pictures on A4 landscape pages,
        /// scaled down to the page width when wider.
        /// </summary>
        public void ExportAsFixedFormat(XlFixedFormatType Type, object Filename)
        {
            const double margin = 30;
            PdfDocument document = new PdfDocument();
            document.Options.CompressContentStreams = false;
            XPdfFontOptions options = new XPdfFontOptions(PdfFontEncoding.WinAnsi);
            foreach (IXLWorksheet sheet in book.Worksheets)
            {
                IXLRange used = sheet.RangeUsed();
                if (used == null) continue;
                int lastRow = used.LastRow().RowNumber(), lastCol = used.LastColumn().ColumnNumber();
                foreach (IXLPicture picture in sheet.Pictures)
                {
                    lastRow = Math.Max(lastRow, picture.TopLeftCell.Address.RowNumber);
                    lastCol = Math.Max(lastCol, picture.TopLeftCell.Address.ColumnNumber);
                }
                double[] left = new double[lastCol + 2];
                for (int c = 1; c <= lastCol + 1; c++)
                    left[c] = c == 1 ? 0 : left[c - 1] + Range.ColumnPoints(sheet, c - 1);
                // A4 landscape is 842 points wide.
                double scale = Math.Min(1, (842 - 2 * margin) / left[lastCol + 1]);
                XFont regular = new XFont("DejaVu Sans", 8 * scale, XFontStyle.Regular, options);
                XFont bold = new XFont("DejaVu Sans", 8 * scale, XFontStyle.Bold, options);
                XGraphics graphics = null;
                double y = 0;
                for (int r = 1; r <= lastRow; r++)
                {
                    double height = sheet.Row(r).Height * scale;
                    if (graphics == null || y + height > graphics.PageSize.Height - margin)
                    {
                        PdfPage page = document.AddPage();
                        page.Size = PdfSharpCore.PageSize.A4;
                        page.Orientation = PdfSharpCore.PageOrientation.Landscape;
                        graphics = XGraphics.FromPdfPage(page);
                        y = margin;
                    }
                    for (int c = 1; c <= lastCol; c++)
                    {
                        IXLCell cell = sheet.Cell(r, c);
                        XRect box = new XRect(margin + left[c] * scale, y, (left[c + 1] - left[c]) * scale, height);
                        string text = cell.GetFormattedString();
                        if (text != "")
                            graphics.DrawString(text, cell.Style.Font.Bold ? bold : regular, XBrushes.Black, new XRect(box.X + 2, box.Y, box.Width - 4, box.Height), XStringFormats.CenterLeft);
                        if (cell.Style.Border.TopBorder != XLBorderStyleValues.None) graphics.DrawLine(XPens.Black, box.TopLeft, box.TopRight);
                        if (cell.Style.Border.BottomBorder != XLBorderStyleValues.None) graphics.DrawLine(XPens.Black, box.BottomLeft, box.BottomRight);
                        if (cell.Style.Border.LeftBorder != XLBorderStyleValues.None) graphics.DrawLine(XPens.Black, box.TopLeft, box.BottomLeft);
                        if (cell.Style.Border.RightBorder != XLBorderStyleValues.None) graphics.DrawLine(XPens.Black, box.TopRight, box.BottomRight);
                    }
                    foreach (IXLPicture picture in sheet.Pictures.Where(n => n.TopLeftCell.Address.RowNumber == r))
                    {
                        XImage image = XImage.FromStream(() => new MemoryStream(((MemoryStream)picture.ImageStream).ToArray()));
                        graphics.DrawImage(image, margin + left[picture.TopLeftCell.Address.ColumnNumber] * scale, y,
                                           picture.Width * 0.75 * scale, picture.Height * 0.75 * scale);
                    }
                    y += height;
                }
            }
            document.Save((string)Filename);
        }

        /// <summary>
        /// Closes the workbook. The callers pass SaveChanges 0, so nothing is saved.
        /// </summary>
        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            application.Workbooks.Books.Remove(this);
            book.Dispose();
        }
    }

    public class Sheets
    {
        private readonly Application application;
        private readonly XLWorkbook book;

        internal Sheets(Application application, XLWorkbook book)
        {
            this.application = application;
            this.book = book;
        }

        /// <summary>
        /// The sheet at Index, from 1.
        /// </summary>
        public dynamic this[object Index]
        {
            get { return new Worksheet(application, book.Worksheet(Convert.ToInt32(Index))); }
        }
    }

    public class Worksheet
    {
        private readonly Application application;
        internal readonly IXLWorksheet Sheet;

        internal Worksheet(Application application, IXLWorksheet sheet)
        {
            this.application = application;
            Sheet = sheet;
        }

        public string Name
        {
            get { return Sheet.Name; }
            set { Sheet.Name = value; }
        }

        public void Activate()
        {
            application.ActiveSheet = this;
        }

        public Shapes Shapes
        {
            get { return new Shapes(Sheet); }
        }
    }

    public class Shapes
    {
        private readonly IXLWorksheet sheet;

        internal Shapes(IXLWorksheet sheet)
        {
            this.sheet = sheet;
        }

        /// <summary>
        /// Puts the picture of a file at Left/Top (points from the sheet's corner), Width x Height
        /// points; it is kept in the workbook.
        /// </summary>
        public void AddPicture(string Filename, MsoTriState LinkToFile, MsoTriState SaveWithDocument, double Left, double Top, double Width, double Height)
        {
            int row = 1, col = 1;
            double top = 0, left = 0;
            while (top + sheet.Row(row).Height <= Top) top += sheet.Row(row++).Height;
            while (left + Range.ColumnPoints(sheet, col) <= Left) left += Range.ColumnPoints(sheet, col++);
            using (MemoryStream image = new MemoryStream(File.ReadAllBytes(Filename)))
            {
                sheet.AddPicture(image).MoveTo(sheet.Cell(row, col), (int)((Left - left) * 4 / 3), (int)((Top - top) * 4 / 3))
                     .WithSize((int)(Width * 4 / 3), (int)(Height * 4 / 3));
            }
        }
    }

    /// <summary>
    /// A block of cells of one sheet, from (row1, col1) to (row2, col2).
    /// </summary>
    public class Range
    {
        private readonly IXLWorksheet sheet;
        private readonly int row1, col1, row2, col2;

        internal Range(IXLWorksheet sheet, int row1, int col1, int row2, int col2)
        {
            this.sheet = sheet;
            this.row1 = row1;
            this.col1 = col1;
            this.row2 = row2;
            this.col2 = col2;
        }

        /// <summary>
        /// [row, column], from 1 at this block's first cell: that cell, or its value when set. Given
        /// two cells instead, the block from the first to the second.
        /// </summary>
        public dynamic this[object RowIndex, object ColumnIndex]
        {
            get
            {
                Range first = RowIndex as Range;
                if (first != null)
                {
                    Range last = (Range)ColumnIndex;
                    return new Range(sheet, first.row1, first.col1, last.row2, last.col2);
                }
                int row = row1 - 1 + Convert.ToInt32(RowIndex);
                int col = col1 - 1 + Convert.ToInt32(ColumnIndex);
                return new Range(sheet, row, col, row, col);
            }
            set
            {
                sheet.Cell(row1 - 1 + Convert.ToInt32(RowIndex), col1 - 1 + Convert.ToInt32(ColumnIndex)).Value =
                    XLCellValue.FromObject((object)value, null);
            }
        }

        /// <summary>
        /// The first cell's value as Excel gives it: null when empty, a double for numbers, dates
        /// and times, a bool, or else the text.
        /// </summary>
        public object Value2
        {
            get
            {
                XLCellValue value = sheet.Cell(row1, col1).Value;
                if (value.IsBlank) return null;
                if (value.IsUnifiedNumber) return value.GetUnifiedNumber();
                if (value.IsBoolean) return value.GetBoolean();
                return value.ToString();
            }
        }

        public Font Font
        {
            get { return new Font(sheet.Range(row1, col1, row2, col2).Style.Font); }
        }

        public Range Columns
        {
            get { return this; }
        }

        public Borders Borders
        {
            get { return new RangeBorders(sheet.Range(row1, col1, row2, col2)); }
        }

        public double RowHeight
        {
            get { return sheet.Row(row1).Height; }
            set { sheet.Rows(row1, row2).Height = value; }
        }

        /// <summary>
        /// Points from the sheet's left edge to this block's first column.
        /// </summary>
        public double Left
        {
            get { return Enumerable.Range(1, col1 - 1).Sum(c => ColumnPoints(sheet, c)); }
        }

        /// <summary>
        /// Points from the sheet's top edge to this block's first row.
        /// </summary>
        public double Top
        {
            get { return Enumerable.Range(1, row1 - 1).Sum(r => sheet.Row(r).Height); }
        }

        /// <summary>
        /// A column's width in points: its width in characters, at 7 pixels (5.25 points) each
        /// plus 5 pixels of padding.
        /// </summary>
        internal static double ColumnPoints(IXLWorksheet sheet, int column)
        {
            return (sheet.Column(column).Width * 7 + 5) * 0.75;
        }

        /// <summary>
        /// Fits the widths of this block's columns to the contents of its cells.
        /// </summary>
        public void AutoFit()
        {
            sheet.Columns(col1, col2).AdjustToContents(row1, row2);
        }
    }

    public class Font
    {
        private readonly IXLFont font;

        internal Font(IXLFont font)
        {
            this.font = font;
        }

        public bool Bold
        {
            get { return font.Bold; }
            set { font.Bold = value; }
        }
    }

    /// <summary>
    /// The borders of a block of cells, by edge; setting a LineStyle draws a thin line there.
    /// </summary>
    internal class RangeBorders : Borders, Border
    {
        private readonly IXLRange range;
        private XlBordersIndex index;

        internal RangeBorders(IXLRange range)
        {
            this.range = range;
        }

        public Border this[XlBordersIndex Index]
        {
            get { index = Index; return this; }
        }

        public object LineStyle
        {
            get { return null; }
            set
            {
                IXLBorder border = range.Style.Border;
                switch (index)
                {
                case XlBordersIndex.xlEdgeLeft: border.LeftBorder = XLBorderStyleValues.Thin; break;
                case XlBordersIndex.xlEdgeTop: border.TopBorder = XLBorderStyleValues.Thin; break;
                case XlBordersIndex.xlEdgeBottom: border.BottomBorder = XLBorderStyleValues.Thin; break;
                case XlBordersIndex.xlEdgeRight: border.RightBorder = XLBorderStyleValues.Thin; break;
                case XlBordersIndex.xlInsideVertical: foreach (IXLRangeColumn c in range.Columns().Take(range.ColumnCount() - 1)) c.Style.Border.RightBorder = XLBorderStyleValues.Thin; break;
                case XlBordersIndex.xlInsideHorizontal: foreach (IXLRangeRow r in range.Rows().Take(range.RowCount() - 1)) r.Style.Border.BottomBorder = XLBorderStyleValues.Thin; break;
                }
            }
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            yield return this;
        }
    }
}
