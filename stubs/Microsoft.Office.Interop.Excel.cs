// Stands in for the Excel object model (Microsoft.Office.Interop.Excel, Excel driven through COM):
// the members ReferencesForm and SubjectsForm call. Excel cannot run here, so each workbook's cells
// are kept in a ClosedXML workbook, which reads and writes the .xlsx files.
using System;
using System.Collections.Generic;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlSaveAsAccessMode
    {
        xlNoChange = 1,
    }

    /// <summary>
    /// Only the type is named, by Borders.cs in src.
    /// </summary>
    public enum XlBordersIndex
    {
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
}
