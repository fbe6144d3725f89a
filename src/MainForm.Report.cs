/*
 * Builds the inspection report through Excel automation and saves it as a workbook or a PDF.
 * produceReport asks for the options, stores them in the form's report fields and calls
 * WriteReport, which opens one Excel instance and moves a single row counter down the first sheet.
 * Each helper writes its block at the row passed by reference and leaves the counter past what it
 * wrote, with tables also leaving a blank row, so the blocks stack in call order: title, sections
 * A, B and C, then the two top-subject tables. The helpers read the report fields and the main
 * window's labels and statistics boxes as they stand at the time of the call.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using static SIR.SIRTypes;

namespace SIR
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Asks the report options and writes the report of the open file.
        /// </summary>
        private void produceReport()
        {
            // Nothing is asked or written without an open connection, since every section reads
            // inspections, subjects and photos through DBHandler.
            if (!DBHandler.isConnectedToDB())
            {
                MessageBox.Show(Utils.AppMessage("1"), SIR.Properties.Resources.ApplicationTitle);
                return;
            }
            // The dialog opens with the choices of the last report, so repeated reports keep the
            // same options unless the user changes them.
            ReportOptionsForm rof = new ReportOptionsForm(reportIncludeSectionA, reportIncludeSectionB, reportIncludeSectionC,
                                                          reportIncludePhotosA, reportIncludePhotosB, reportIncludePhotosC,
                                                          reportExcel, reportTopSubjectsFromBeginning, reportTopSubjectsCurrent, reportIncludeColumns);
            if (rof.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            // The choices are kept for the next report and saved with the other settings on exit.
            reportIncludeSectionA = rof.SectionA;
            reportIncludeSectionB = rof.SectionB;
            reportIncludeSectionC = rof.SectionC;
            reportIncludePhotosA = rof.PhotosA;
            reportIncludePhotosB = rof.PhotosB;
            reportIncludePhotosC = rof.PhotosC;
            reportExcel = rof.OutputExcel;
            reportTopSubjectsFromBeginning = rof.TopSubjectsFromBeginning;
            reportTopSubjectsCurrent = rof.TopSubjectsCurrent;
            reportIncludeColumns = rof.ColumnsFilterOptions;
            Globals.LastReportDir = rof.ReportFolder;

            string reportFile = Path.Combine(rof.ReportFolder, rof.ReportFileName);
            // The wait cursor covers the whole Excel run; WriteReport catches failures in its body
            // and returns false instead, so the default cursor is put back on both outcomes.
            Cursor.Current = Cursors.WaitCursor;
            bool written = WriteReport(reportFile);
            Cursor.Current = Cursors.Default;
            if (written)
            {
                // Both messages take the full path as their format argument, so the user sees
                // where the file went or which file failed.
                MessageBox.Show(string.Format(Utils.AppMessage("144"), reportFile), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(string.Format(Utils.AppMessage("145"), reportFile), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Writes the report with the current report choices: .xlsx when reportExcel, else .pdf.
        /// Section A lists the inspections of the working month under the month-end figures,
        /// section B those of the working date, section C those of the Previous Inspections range.
        /// </summary>
        private bool WriteReport(string reportFile)
        {
            // A new Excel instance and an empty workbook are made for each report; the finally
            // block closes and releases both whatever happens in between.
            Microsoft.Office.Interop.Excel.Application excelApp = new Microsoft.Office.Interop.Excel.Application();
            Workbook excelWorkBook = excelApp.Workbooks.Add(System.Reflection.Missing.Value);
            try
            {
                // The sheet is handled as dynamic so Name, Activate and Shapes are resolved at run
                // time; it is passed on to WriteReportInspections for placing photos.
                dynamic worksheet1 = excelApp.Workbooks[(object)1].Sheets[(object)1];
                worksheet1.Name = Utils.AppLabel("Report", "9");
                worksheet1.Activate();

                // Title block
                int row = 1;
                // The title block fills rows 1 to 4 of column 1, with only the project title in
                // bold; row then moves on by two, leaving row 5 blank and starting the first block
                // at row 6.
                excelApp.Cells[row, 1] = Globals.Settings.ProjectTitle;
                excelApp.Range[excelApp.Cells[row, 1], excelApp.Cells[row, 1]].Font.Bold = true;
                excelApp.Cells[++row, 1] = Globals.Settings.OwnerTitle;
                excelApp.Cells[++row, 1] = Globals.Settings.SiteTitle;
                excelApp.Cells[++row, 1] = WorkingDateLabel.Text + " " + WorkingDateText.Text + " " + WorkingPeriodText.Text;
                row += 2;

                // workingMonth is a month value of the form year times 100 plus month, as the
                // DateTime built from it below shows; with Monthly periodicity the working date
                // value is used directly, otherwise the month is derived from the upper end of the
                // working period.
                int workingMonth = Globals.Settings.Periodicity == PeriodicityType.Monthly ? inspectionWorkingDate : Utils.InspectionMonth(workingDateUpper);
                // All inspections are read once here and shared by section A's month filter and
                // the since-previous-month subject counts.
                Collection<InspectionType> allInspections = DBHandler.readInspections(false);

                if (reportIncludeSectionA)
                {
                    WriteReportTitle(excelApp, ref row, Utils.AppLabel("Section A", "Rep8"));
                    WriteReportStatistics(excelApp, ref row, new TextBox[][] {
                        new TextBox[] { StatANosOfItemsTextBox, StatACountRaisedTextBox, StatACountCriticalTextBox, StatACountClosedTextBox, StatACountPendingTextBox, StatACountObsoleteTextBox },
                        new TextBox[] { null, StatAThisMonthTextBox, StatAPrevMonthTextBox, StatA3MonthTextBox },
                        new TextBox[] { StatA1TextBox, StatA1ThisMonthTextBox, StatA1PrevMonthTextBox, StatA13MonthTextBox },
                        new TextBox[] { StatA2TextBox, StatA2ThisMonthTextBox, StatA2PrevMonthTextBox, StatA23MonthTextBox },
                        new TextBox[] { StatA3TextBox, StatA3ThisMonthTextBox, StatA3PrevMonthTextBox, StatA33MonthTextBox },
                        new TextBox[] { StatA4TextBox, StatA4ThisMonthTextBox, StatA4PrevMonthTextBox, StatA43MonthTextBox } });
                    // Section A keeps only inspections whose month equals workingMonth; each
                    // section passes its own photos flag.
                    WriteReportInspections(excelApp, worksheet1, ref row, allInspections.Where(n => n.InspectionMonth == workingMonth), reportIncludePhotosA);
                }
                if (reportIncludeSectionB)
                {
                    WriteReportTitle(excelApp, ref row, Utils.AppLabel("Section B", "Rep9"));
                    WriteReportStatistics(excelApp, ref row, new TextBox[][] {
                        new TextBox[] { StatBCountRaisedTextBox, StatBCountCriticalTextBox, StatBCountClosedTextBox, StatBCountPendingTextBox },
                        new TextBox[] { StatB1TextBox, StatB1PctTodayTextBox, StatB1PctPrevMonthTextBox, StatB1Pct3MonthTextBox },
                        new TextBox[] { StatB2TextBox, StatB2PctTodayTextBox, StatB2PctPrevMonthTextBox, StatB2Pct3MonthTextBox } });
                    // Section B uses the form's inspections list as it stands rather than a new
                    // query, so it matches what the form last loaded.
                    WriteReportInspections(excelApp, worksheet1, ref row, inspections, reportIncludePhotosB);
                }
                if (reportIncludeSectionC)
                {
                    WriteReportTitle(excelApp, ref row, Utils.AppLabel("Section C", "Rep10") + ": " + sectionCFromDate.ToShortDateString() + " - " + sectionCToDate.ToShortDateString());
                    WriteReportStatistics(excelApp, ref row, new TextBox[][] {
                        new TextBox[] { StatCNosOfItemsTextBox, StatCCountRaisedTextBox, StatCCountCriticalTextBox, StatCCountClosedTextBox, StatCCountPendingTextBox, StatCCountObsoleteTextBox },
                        new TextBox[] { null, StatCThisMonthTextBox, StatCPrevMonthTextBox, StatC3MonthTextBox },
                        new TextBox[] { StatC1TextBox, StatC1ThisMonthTextBox, StatC1PrevMonthTextBox, StatC13MonthTextBox },
                        new TextBox[] { StatC2TextBox, StatC2ThisMonthTextBox, StatC2PrevMonthTextBox, StatC23MonthTextBox },
                        new TextBox[] { StatC3TextBox, StatC3ThisMonthTextBox, StatC3PrevMonthTextBox, StatC33MonthTextBox },
                        new TextBox[] { StatC4TextBox, StatC4ThisMonthTextBox, StatC4PrevMonthTextBox, StatC43MonthTextBox } });
                    // Section C likewise uses the form's prevInspections list, under a title that
                    // shows the sectionCFromDate to sectionCToDate range in the current culture's
                    // short date format.
                    WriteReportInspections(excelApp, worksheet1, ref row, prevInspections, reportIncludePhotosC);
                }

                // Top subjects: counted from the beginning, and since the previous month as the
                // Subjects dialog counts them.
                int prevMonth = int.Parse(new DateTime(workingMonth / 100, workingMonth % 100, 1).AddMonths(-1).ToString("yyyyMM"));
                // prevMonth steps back one calendar month through DateTime, so month 1 becomes
                // month 12 of the year before rather than month 0; the second table counts
                // inspections in that month or later.
                Collection<SubjectType> subjects = DBHandler.readSubjectsWithCount("");
                // The from-beginning table uses the InspectionsCount that readSubjectsWithCount
                // returns for each subject.
                WriteReportTopSubjects(excelApp, ref row, Utils.AppLabel("Top Subjects From Beginning", "225a"), reportTopSubjectsFromBeginning,
                                       Utils.AppLabel("Count from beginning", "209a"), Utils.AppLabel("% from beginning", "209"),
                                       subjects.Select(s => new KeyValuePair<string, int>(s.Name, s.InspectionsCount)));
                // This table counts, per subject, the inspections in allInspections with
                // InspectionMonth at or after prevMonth; the query is lazy, so it runs once when
                // WriteReportTopSubjects sums the counts and again when it ranks them, and not at
                // all when reportTopSubjectsCurrent is 0 or less.
                WriteReportTopSubjects(excelApp, ref row, Utils.AppLabel("Top Subjects From Previous Month", "225b"), reportTopSubjectsCurrent,
                                       Utils.AppLabel("Count since prev.month", "209c"), Utils.AppLabel("% since prev.month", "209b"),
                                       subjects.Select(s => new KeyValuePair<string, int>(s.Name, allInspections.Count(n => n.SubjectId == s.Id && n.InspectionMonth >= prevMonth))));

                // AutoFit runs once at the end, over columns 1 to 8 from the top to the last row
                // used, so the widths suit every block; eight columns cover the widest inspection
                // table: three fixed, two optional, priority, status and photo.
                excelApp.Range[excelApp.Cells[1, 1], excelApp.Cells[row, 8]].Columns.AutoFit();
                if (reportExcel)
                {
                    excelWorkBook.SaveAs(reportFile, System.Reflection.Missing.Value,
                                         System.Reflection.Missing.Value, System.Reflection.Missing.Value,
                                         System.Reflection.Missing.Value, System.Reflection.Missing.Value,
                                         XlSaveAsAccessMode.xlNoChange, System.Reflection.Missing.Value,
                                         System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value,
                                         System.Reflection.Missing.Value);
                }
                else
                {
                    // The PDF is exported from the filled workbook, which the finally block then
                    // closes without saving.
                    excelWorkBook.ExportAsFixedFormat(XlFixedFormatType.xlTypePDF, reportFile);
                }
                return true;
            }
            catch
            {
                // Any exception from Excel, the database or the temp photo files ends the report
                // and yields false; the finally block still runs before the return.
                return false;
            }
            finally
            {
                // Closing with 0 discards changes so Excel does not prompt; the workbook is
                // released before Quit and the application after it, so this code holds no
                // reference to either.
                excelWorkBook.Close(0, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                if (System.Runtime.InteropServices.Marshal.IsComObject(excelWorkBook))
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(excelWorkBook);
                excelApp.Quit();
                if (System.Runtime.InteropServices.Marshal.IsComObject(excelApp))
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(excelApp);
            }
        }

        /// <summary>
        /// Writes one bold line in column 1 and moves row to the next line, without a blank line
        /// after it.
        /// </summary>
        private void WriteReportTitle(Microsoft.Office.Interop.Excel.Application excelApp, ref int row, string title)
        {
            excelApp.Cells[row, 1] = title;
            excelApp.Range[excelApp.Cells[row, 1], excelApp.Cells[row, 1]].Font.Bold = true;
            row++;
        }

        /// <summary>
        /// Writes the statistics boxes of a section as the main window shows them, one line of
        /// boxes a row, inside borders.
        /// </summary>
        private void WriteReportStatistics(Microsoft.Office.Interop.Excel.Application excelApp, ref int row, TextBox[][] lines)
        {
            // Each inner array becomes one row with its boxes from column 1 onward; a null entry
            // leaves its cell blank, which keeps the later boxes aligned under the columns of the
            // other rows.
            int firstRow = row;
            foreach (TextBox[] line in lines)
            {
                for (int c = 0; c < line.Length; c++)
                {
                    if (line[c] != null)
                        excelApp.Cells[row, c + 1] = line[c].Text;
                }
                row++;
            }
            // The border box spans firstRow to the last row written and as many columns as the
            // longest line: 6 rows by 6 columns for section A, 3 rows by 4 columns for section B;
            // row++ then leaves one blank row.
            SetReportBorders(excelApp.Range[excelApp.Cells[firstRow, 1], excelApp.Cells[row - 1, lines.Max(l => l.Length)]]);
            row++;
        }

        /// <summary>
        /// Lists inspections: reference number, subject, finding as plain text, the chosen columns
        /// (REFERENCE, ACTION BY), priority, status and, when asked, the photo.
        /// </summary>
        private void WriteReportInspections(Microsoft.Office.Interop.Excel.Application excelApp, dynamic worksheet, ref int row, IEnumerable<InspectionType> list, bool photos)
        {
            // reportIncludeColumns is a comma-separated list of codes: "0" adds the REFERENCE
            // column and "1" the ACTION BY column; null or "" gives neither.
            string[] columns = (reportIncludeColumns ?? "").Split(',');
            bool withReferences = columns.Contains("0"), withActionBy = columns.Contains("1");
            // Status names are indexed by the numeric InspectionStatus, with index 0 blank; a
            // value of 7 or more prints an empty cell.
            string[] statusNames = { "", Utils.AppLabel("Completed", "ST1"), Utils.AppLabel("Late Complete", "ST2"), Utils.AppLabel("In Progress", "ST3"),
                                     Utils.AppLabel("No Action", "ST4"), Utils.AppLabel("Obsolete", "ST5"), Utils.AppLabel("Future", "ST6") };

            // The header order fixes the column of every value below, so values must be added in
            // the same order and under the same conditions; when photos are asked for, the photo
            // is always the last column.
            List<string> header = new List<string> { RefNoLabel.Text, SubjectLabel.Text, FindingLabel.Text };
            if (withReferences) header.Add(ReferenceLabel.Text);
            if (withActionBy) header.Add(ActionByLabel.Text);
            header.AddRange(new string[] { PriorityLabel.Text, StatusLabel.Text });
            if (photos) header.Add(PhotoLabel.Text);
            int firstRow = row;
            for (int c = 0; c < header.Count; c++)
                excelApp.Cells[row, c + 1] = header[c];
            // Only the header row is bold; firstRow marks it so the borders include it.
            excelApp.Range[excelApp.Cells[row, 1], excelApp.Cells[row, header.Count]].Font.Bold = true;

            foreach (InspectionType record in list)
            {
                row++;
                // A lookup that returns null for the subject, action by or priority prints an
                // empty cell instead of failing.
                SubjectType subject = DBHandler.getSubject(record.SubjectId, "");
                string finding = "";
                try
                {
                    // The stored finding is RTF; its header is rewritten to an rtf1 header with
                    // code page 1252, loaded into the dummyRtb box and read back as plain text
                    // with trailing whitespace trimmed; if the RTF cannot be loaded, the stored
                    // text is written as is.
                    dummyRtb.RichTextBox.Rtf = record.Finding.Replace(@"\urtf1\ansi\ansicpg65001", "\\rtf1\\ansi\\ansicpg1252");
                    finding = dummyRtb.RichTextBox.Text.TrimEnd();
                }
                catch
                {
                    finding = record.Finding;
                }
                List<string> values = new List<string> { record.ReferenceNumber, subject != null ? subject.Name : "", finding };
                if (withReferences)
                    values.Add(string.Join(" - ", DBHandler.readInspectionReferences(record.Id, "").Select(r => r.ReferenceName)));
                if (withActionBy)
                {
                    ActionByType actionBy = DBHandler.getActionBy(record.ActionById, "");
                    values.Add(actionBy != null ? actionBy.Name : "");
                }
                PriorityType priority = DBHandler.getPriority(record.PriorityId, "");
                values.Add(priority != null ? priority.PriorityCode : "");
                values.Add((int)record.InspectionStatus < statusNames.Length ? statusNames[(int)record.InspectionStatus] : "");
                for (int c = 0; c < values.Count; c++)
                    excelApp.Cells[row, c + 1] = values[c] ?? "";

                // The photo is read from the database only when this section asks for photos; an
                // inspection without one keeps the default row height.
                MemoryStream photo = photos ? DBHandler.getInspectionPhoto(record.Id) : null;
                if (photo != null)
                {
                    // The photo goes through a temp file named by the record id, since AddPicture
                    // takes a file path; a repeated id overwrites the same file.
                    string photoFile = Utils.TempFileName("ReportPhoto" + record.Id.ToString() + ".jpg");
                    File.WriteAllBytes(photoFile, photo.ToArray());
                    dynamic cell = excelApp.Cells[row, header.Count];
                    cell.RowHeight = 60;
                    // The picture is embedded rather than linked, and placed at the top left of
                    // the last cell, 75 by 56 points, inside a row made 60 points high.
                    worksheet.Shapes.AddPicture(photoFile, MsoTriState.msoFalse, MsoTriState.msoCTrue, cell.Left, cell.Top, 75, 56);
                }
            }
            // Borders run from the header to the last record, so with no records only the header
            // row is boxed; row still points at the last written row, so adding 2 leaves one blank
            // row.
            SetReportBorders(excelApp.Range[excelApp.Cells[firstRow, 1], excelApp.Cells[row, header.Count]]);
            row += 2;
        }

        /// <summary>
        /// The N subjects with the most inspections; N = 0 leaves the table out.
        /// </summary>
        private void WriteReportTopSubjects(Microsoft.Office.Interop.Excel.Application excelApp, ref int row, string title, int topCount,
                                            string countTitle, string percentTitle, IEnumerable<KeyValuePair<string, int>> counts)
        {
            // A count of 0 or less writes nothing, not even the title, and leaves row unchanged.
            if (topCount <= 0)
                return;
            WriteReportTitle(excelApp, ref row, title);
            // The total covers all subjects, not just the listed ones, so the percentages of the
            // listed rows can add up to less than 100.
            int total = counts.Sum(n => n.Value);
            int firstRow = row;
            excelApp.Cells[row, 1] = Utils.AppLabel("Subject", "208");
            excelApp.Cells[row, 2] = countTitle;
            excelApp.Cells[row, 3] = percentTitle;
            excelApp.Range[excelApp.Cells[row, 1], excelApp.Cells[row, 3]].Font.Bold = true;
            // Subjects with no inspections are dropped, and the rest are ranked by count and cut
            // to topCount; OrderByDescending is stable, so ties keep the order the subjects came
            // in. When total is 0, no row passes the filter, so the division below never sees
            // zero.
            foreach (var subject in counts.Where(n => n.Value > 0).OrderByDescending(n => n.Value).Take(topCount))
            {
                row++;
                excelApp.Cells[row, 1] = subject.Key;
                excelApp.Cells[row, 2] = subject.Value;
                // Example: 3 inspections out of a total of 40 gives 3 / 40 * 100 = 7.50%, computed
                // in decimal and written as text.
                excelApp.Cells[row, 3] = (((decimal)subject.Value / total) * 100M).ToString("0.00") + "%";
            }
            SetReportBorders(excelApp.Range[excelApp.Cells[firstRow, 1], excelApp.Cells[row, 3]]);
            row += 2;
        }

        private void SetReportBorders(Range range)
        {
            // 1 = xlContinuous
            foreach (XlBordersIndex index in new XlBordersIndex[] { XlBordersIndex.xlEdgeLeft, XlBordersIndex.xlEdgeTop, XlBordersIndex.xlEdgeBottom,
                                                                    XlBordersIndex.xlEdgeRight, XlBordersIndex.xlInsideVertical, XlBordersIndex.xlInsideHorizontal })
            {
                // Setting all six border indexes draws the outer box and every inner line, so each
                // cell is outlined.
                range.Borders[index].LineStyle = 1;
            }
        }
    }
}
