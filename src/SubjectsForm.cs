/*
 * Loads the subjects through DBHandler into a grid, with each subject's inspection count and share
 * over all time and since the start of the month before the working month. Edits in that grid
 * become database writes: CellBeginEdit records the old text, and CellValueChanged inserts a new
 * subject or updates an existing one, restoring the old text when the change is refused. The
 * registerChanges flag is shared by these handlers and FillGrid, so that cell writes made by the
 * code itself are not taken as user edits. Deleting with the Delete key and deleting from the
 * right-click menu both go through DeleteRow. Export writes the names to a new Excel workbook;
 * import deletes every subject and then feeds each name from a workbook back through the grid's
 * edit path.
 */
using static SIR.SIRTypes;
using System;
using System.Linq;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ExcelApp = Microsoft.Office.Interop.Excel.Application;

namespace SIR
{
    public partial class SubjectsForm : Form
    {

        #region Declarations

        /// <summary>
        /// Text of the cell when its edit began, or an empty string when the cell was null; it is
        /// written back into the cell when a change is refused or the database write fails.
        /// </summary>
        private string origCellValue = "";
        private ToolTip toolTip1 = new ToolTip();
        /// <summary>
        /// While false, CellBeginEdit and CellValueChanged do nothing. FillGrid and
        /// CellValueChanged clear it while they write cells themselves, so a restored value or a
        /// newly stored Id does not start another insert or update.
        /// </summary>
        private bool registerChanges;
        /// <summary>
        /// Month packed as year * 100 + month; FillGrid splits it back with / 100 and % 100.
        /// </summary>
        private int workingMonth;
        /// <summary>
        /// The grid's right-click menu, kept so that it is disposed when the next one is made.
        /// </summary>
        private ContextMenuStrip gridMenu;

        #endregion

        #region Initialization

        /// <summary>
        /// Only stores the month here; the grid is filled later, in the Load handler.
        /// </summary>
        public SubjectsForm(int workingM)
        {
            workingMonth = workingM;
            InitializeComponent();
        }

        /// <summary>
        /// Rebuilds columns and rows from the database on each call, so it also serves as the
        /// reload after a conflicting update or delete. Name must stay the first column:
        /// CellValueChanged tests ColumnIndex == 0 for name edits and the width settings below
        /// index columns by position.
        /// </summary>
        private void FillGrid()
        {
            SubjectsDataGrid.Rows.Clear();
            SubjectsDataGrid.Columns.Clear();
            SubjectsDataGrid.Refresh();

            SubjectsDataGrid.Columns.Add("Name", Utils.AppLabel("Subject", "208"));
            SubjectsDataGrid.Columns.Add("PercentageFromBeginning", Utils.AppLabel("% from beginning", "209"));
            SubjectsDataGrid.Columns.Add("CountFromBeginning", Utils.AppLabel("Count from beginning", "209a"));
            SubjectsDataGrid.Columns.Add("PercentageSincePreviousMonth", Utils.AppLabel("% since prev.month", "209b"));
            SubjectsDataGrid.Columns.Add("CountSincePreviousMonth", Utils.AppLabel("Count since prev.month", "209c"));
            // The hidden Id and LastModified columns carry each row's database key and its stored
            // LastModified value back into updates and deletes.
            SubjectsDataGrid.Columns.Add("Id", "Id");
            SubjectsDataGrid.Columns["Id"].Visible = false;
            SubjectsDataGrid.Columns["PercentageFromBeginning"].ReadOnly = true;
            SubjectsDataGrid.Columns["PercentageFromBeginning"].DefaultCellStyle = new DataGridViewCellStyle(SubjectsDataGrid.Columns["PercentageFromBeginning"].DefaultCellStyle);
            SubjectsDataGrid.Columns["PercentageFromBeginning"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            SubjectsDataGrid.Columns["CountFromBeginning"].ReadOnly = true;
            SubjectsDataGrid.Columns["CountFromBeginning"].DefaultCellStyle = new DataGridViewCellStyle(SubjectsDataGrid.Columns["CountFromBeginning"].DefaultCellStyle);
            SubjectsDataGrid.Columns["CountFromBeginning"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            SubjectsDataGrid.Columns["PercentageSincePreviousMonth"].ReadOnly = true;
            SubjectsDataGrid.Columns["PercentageSincePreviousMonth"].DefaultCellStyle = new DataGridViewCellStyle(SubjectsDataGrid.Columns["PercentageSincePreviousMonth"].DefaultCellStyle);
            SubjectsDataGrid.Columns["PercentageSincePreviousMonth"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            SubjectsDataGrid.Columns["CountSincePreviousMonth"].ReadOnly = true;
            SubjectsDataGrid.Columns["CountSincePreviousMonth"].DefaultCellStyle = new DataGridViewCellStyle(SubjectsDataGrid.Columns["CountSincePreviousMonth"].DefaultCellStyle);
            SubjectsDataGrid.Columns["CountSincePreviousMonth"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            // A null LastModified cell is how CellValueChanged tells a row not yet saved from one
            // already in the database.
            SubjectsDataGrid.Columns.Add("LastModified", "LastModified");
            SubjectsDataGrid.Columns["LastModified"].Visible = false;
            // Only the five visible columns get widths here; SetFont later widens any column whose
            // header text is wider than this.
            SubjectsDataGrid.Columns[0].Width = 400;
            SubjectsDataGrid.Columns[1].Width = 100;
            SubjectsDataGrid.Columns[2].Width = 100;
            SubjectsDataGrid.Columns[3].Width = 100;
            SubjectsDataGrid.Columns[4].Width = 100;

            // The form is 1100 pixels wide unless the screen is narrower than 1300. For example, a
            // 1920-pixel screen gives 1100, and a 1280-pixel screen gives 1280 - 200 = 1080.
            int desiredWidth = 1100;
            if (desiredWidth < Screen.PrimaryScreen.Bounds.Width - 200) { Width = desiredWidth; }
            else {
                Width = Screen.PrimaryScreen.Bounds.Width - 200;
            }
            // During Load, SetFont runs after this and places the buttons again; this position
            // stays only when FillGrid is called on its own as a reload.
            SubjectsCloseButton.Left = Width / 2 - 50;
            Height = 400;
            StartPosition = FormStartPosition.CenterParent;

            // Turned off so that the Rows.Add calls and cell writes below are not handled as user
            // edits.
            registerChanges = false;
            var countInsAll = DBHandler.countInspections("");
            // workingMonth must hold a month from 1 to 12, or this constructor throws.
            // AddMonths(-1) rolls back across a year boundary, and the yyyyMM text is compared
            // with InspectionMonth in the count filters.
            DateTime previousMonthStart = new DateTime(workingMonth / 100, workingMonth % 100, 1).AddMonths(-1);
            var countInsSincePrevMonth = DBHandler.countInspections("InspectionMonth >= " + previousMonthStart.ToString("yyyyMM"));
            var subjects = DBHandler.readSubjectsWithCount("");
            // n advances in step with i, so each subject fills the row just added for it.
            int n = -1;
            for (int i = 0; i < subjects.Count; i++)
            {
                n++;
                SubjectsDataGrid.Rows.Add();
                SubjectsDataGrid.Rows[n].Cells["Id"].Value = subjects[i].Id;
                SubjectsDataGrid.Rows[n].Cells["Name"].Value = subjects[i].Name;
                // Subjects with no inspections leave both cells empty instead of showing zero. For
                // example, 3 of 12 inspections gives 3 / 12 * 100 = 25, formatted as "25.00" and
                // parsed back to the decimal 25.
                if (subjects[i].InspectionsCount > 0)
                {
                    SubjectsDataGrid.Rows[n].Cells["PercentageFromBeginning"].Value = decimal.Parse((((decimal)subjects[i].InspectionsCount / countInsAll) * 100M).ToString("0.00"));
                    SubjectsDataGrid.Rows[n].Cells["CountFromBeginning"].Value = subjects[i].InspectionsCount;
                }
                // One count query per subject, filtered on both the subject's Id and the month.
                var countInsSubjSincePrevMonth = DBHandler.countInspections("SubjectId=" +subjects[i].Id.ToString() +" AND InspectionMonth >= " + previousMonthStart.ToString("yyyyMM"));
                if (countInsSubjSincePrevMonth > 0)
                {
                    SubjectsDataGrid.Rows[n].Cells["PercentageSincePreviousMonth"].Value = decimal.Parse((((decimal)countInsSubjSincePrevMonth / countInsSincePrevMonth) * 100M).ToString("0.00"));
                    SubjectsDataGrid.Rows[n].Cells["CountSincePreviousMonth"].Value = countInsSubjSincePrevMonth;
                }
                // Stored as text here; updates and deletes read it back with Convert.ToInt32.
                SubjectsDataGrid.Rows[n].Cells["LastModified"].Value = subjects[i].LastModified.ToString();
            }
            registerChanges = true;
        }

        /// <summary>
        /// Must run after FillGrid, because it measures the header texts that FillGrid set. The
        /// three buttons are then centred as one row with 6-pixel gaps. For example, with Width
        /// 1100 and three 118-pixel buttons, (1100 - 118 - 6 - 118 - 6 - 118) / 2 = 367.
        /// </summary>
        private void SetFont()
        {
            Utils.SetFont(this);
            SubjectsDataGrid.EnableHeadersVisualStyles = false;
            SubjectsDataGrid.ColumnHeadersDefaultCellStyle.ForeColor = Color.Blue;
            SubjectsDataGrid.ColumnHeadersDefaultCellStyle.Font = new Font(SubjectsDataGrid.Font, FontStyle.Bold);
            foreach (DataGridViewColumn col in SubjectsDataGrid.Columns)
            {
                // Width is measured in the bold header font set just above.
                var colW = TextRenderer.MeasureText(col.HeaderText, SubjectsDataGrid.ColumnHeadersDefaultCellStyle.Font).Width;
                if (col.Width < colW)
                {
                    // Columns are only widened, with a 10-pixel margin, and never narrowed.
                    col.Width = colW + 10;
                }
            }
            var buttonsLeft = (Width - ExportButton.Width - 6 - ImportButton.Width - 6 - SubjectsCloseButton.Width) / 2;
            // A form too narrow for the buttons puts the row 5 pixels from the left edge instead
            // of at a negative offset.
            if (buttonsLeft <= 0)
            {
                buttonsLeft = 5;
            }
            ExportButton.Left = buttonsLeft;
            Utils.PlaceRight(ImportButton, ExportButton, 6, true, false);
            Utils.PlaceRight(SubjectsCloseButton, ImportButton, 6, true, false);
        }

        /// <summary>
        /// Sets the window title, the Close caption and the tooltips of the Export and Import
        /// buttons through Utils, each looked up by its code.
        /// </summary>
        private void SetLabels()
        {
            Text = Utils.AppLabel("Subjects", "25");
            SubjectsCloseButton.Text = Utils.AppLabel("Close", "104");
            Utils.SetText(toolTip1, ExportButton, "213a", "209d");
            Utils.SetText(toolTip1, ImportButton, "213c", "209e");
        }

        #endregion

        #region Events

        /// <summary>
        /// Fills the grid, then sets the labels, then the fonts. If there is no database
        /// connection, a message is shown and the form closes without loading anything.
        /// </summary>
        private void Subjects_Load(object sender, EventArgs e)
        {
            if (DBHandler.isConnectedToDB())
            {
                FillGrid();
                SetLabels();
                SetFont();
                // Import is offered only while no inspection exists at all, because it starts by
                // deleting every subject.
                if (DBHandler.countInspections("") > 0)
                {
                    this.ImportButton.Enabled = false;
                }
            }
            else
            {
                MessageBox.Show(Utils.AppMessage("1"), SIR.Properties.Resources.ApplicationTitle);
                Close();
            }
        }

        /// <summary>
        /// Records the cell's text before the user changes it, so CellValueChanged can put it back.
        /// </summary>
        private void DataGridView_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (registerChanges)
            {
                DataGridView dg = (DataGridView)sender;
                if (dg[e.ColumnIndex, e.RowIndex].Value == null)
                {
                    origCellValue = "";
                }
                else
                {
                    origCellValue = dg[e.ColumnIndex, e.RowIndex].Value.ToString();
                }
            }
        }

        /// <summary>
        /// Chooses between three cases: a row with no LastModified value gets an insert, an
        /// existing row with a non-empty name gets an update, and an existing row with an empty
        /// name gets an error. Every exit path sets registerChanges back to true.
        /// </summary>
        private void DataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (registerChanges) {
                registerChanges = false;
                DataGridView dg = (DataGridView)sender;
                // The edited value, not Value: under Mono the row being added still reads empty
                // while the name typed into it is committed.
                string value = "";
                if (dg[e.ColumnIndex, e.RowIndex].EditedFormattedValue != null)
                {
                    value = dg[e.ColumnIndex, e.RowIndex].EditedFormattedValue.ToString();
                }
                // The duplicate test applies to Name edits only and compares exact text with every
                // other row's Name. The empty new row has a null Name and is skipped.
                if (e.ColumnIndex == 0 && !value.Equals(""))
                {
                    for (int i = 0; i < dg.RowCount; i++)
                    {
                        if (i != e.RowIndex)
                        {
                            if (dg.Rows[i].Cells["Name"].Value != null && dg.Rows[i].Cells["Name"].Value.ToString() == value)
                            {
                                MessageBox.Show(string.Format(Utils.AppMessage("28"), value), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                // This write raises CellValueChanged again, and the handler
                                // ignores it because registerChanges is still false.
                                dg[e.ColumnIndex, e.RowIndex].Value = origCellValue;
                                registerChanges = true;
                                return;
                            }
                        }
                    }
                }
                // A row that is not yet saved is inserted only through its Name cell. A change in
                // any other column of such a row is ignored.
                if (dg.Rows[e.RowIndex].Cells["LastModified"].Value == null)
                {
                    if (e.ColumnIndex == 0)
                    {
                        // A new row whose name was cleared is not inserted. Its cell keeps the
                        // empty value.
                        if (value.Equals(""))
                        {
                            MessageBox.Show(Utils.AppMessage("70"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            registerChanges = true;
                            return;
                        }
                        int newId = 0;
                        int lastMod = 0;
                        // On success the new Id and LastModified values are stored in the row, so
                        // later edits to it are updates. Results other than Successful and
                        // Unsuccessful leave the typed text in place.
                        switch (DBHandler.insertSubject(value, out newId, out lastMod))
                        {
                            case RecordUpdateStateType.Successful:
                                dg.Rows[e.RowIndex].Cells["Id"].Value = newId;
                                dg.Rows[e.RowIndex].Cells["LastModified"].Value = lastMod;
                                origCellValue = value;
                                break;
                            case RecordUpdateStateType.Unsuccessful:
                                MessageBox.Show(Utils.AppMessage("29"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                dg[e.ColumnIndex, e.RowIndex].Value = origCellValue;
                                break;
                            default:
                                break;
                        }
                    }
                }
                else if (dg.Rows[e.RowIndex].Cells["Name"].Value != null && !dg.Rows[e.RowIndex].Cells["Name"].Value.ToString().Equals(""))
                {
                    int lastMod = 0;
                    // The count argument is 0, and the LastModified value read from the row is
                    // sent with the Id and the new name.
                    switch (DBHandler.updateSubject(new SubjectType((int)dg.Rows[e.RowIndex].Cells["Id"].Value, dg.Rows[e.RowIndex].Cells["Name"].Value.ToString(),0, Convert.ToInt32(dg.Rows[e.RowIndex].Cells["LastModified"].Value)), out lastMod))
                    {
                        case RecordUpdateStateType.Successful:
                            dg.Rows[e.RowIndex].Cells["LastModified"].Value = lastMod;
                            origCellValue = value;
                            break;
                        case RecordUpdateStateType.Unsuccessful:
                            MessageBox.Show(Utils.AppMessage("29"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            dg[e.ColumnIndex, e.RowIndex].Value = origCellValue;
                            break;
                        // Reloads the whole grid, which drops the user's edit in favour of the
                        // values now in the database. FillGrid sets registerChanges back to true
                        // itself.
                        case RecordUpdateStateType.UpdatedByOtherUser:
                            MessageBox.Show(Utils.AppMessage("24"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            FillGrid();
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // An existing subject cannot be given an empty name. The old text comes back
                    // when the Name column was edited.
                    MessageBox.Show(Utils.AppMessage("70"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    if (e.ColumnIndex == 0)
                    {
                        dg[e.ColumnIndex, e.RowIndex].Value = origCellValue;
                    }
                    registerChanges = true;
                    return;
                }
                registerChanges = true;
            }
        }

        /// <summary>
        /// Moves the focus off the grid to the Close button while the form closes, so that a cell
        /// still being edited loses focus.
        /// </summary>
        private void SubjectsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            SubjectsCloseButton.Focus();
        }

        /// <summary>
        /// Returns true only when the row has an Id, the subject is not in use, the user confirms,
        /// and deleteSubject returns a result not handled below, such as Successful. Callers remove
        /// the row from the grid only on true, so a row that was never saved is never removed here.
        /// </summary>
        private bool DeleteRow(DataGridView dg, int curRow)
        {
            bool res = true;
            DataGridViewRow row = dg.Rows[curRow];
            if (row.Cells["Id"].Value != null)
            {
                int id = (int)row.Cells["Id"].Value;
                // A subject in use is refused before the confirmation question, and the message is
                // the one DBHandler reports.
                if (DBHandler.subjectIsUsed(id))
                {
                    MessageBox.Show(DBHandler.getLastErrorMessage(), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                if (MessageBox.Show(Utils.AppMessage("25"), Utils.AppMessage("SIR"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Only the Id and the stored LastModified value are filled in; the name is
                    // empty and the count is 0.
                    switch (DBHandler.deleteSubject(new SubjectType(id, "",0,Convert.ToInt32(row.Cells["LastModified"].Value))))
                    {
                        case RecordUpdateStateType.Unsuccessful:
                            MessageBox.Show(Utils.AppMessage("26"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            res = false;
                            break;
                        case RecordUpdateStateType.CannotDelete:
                            MessageBox.Show(DBHandler.getLastErrorMessage(), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            res = false;
                            break;
                        case RecordUpdateStateType.UpdatedByOtherUser:
                            MessageBox.Show(Utils.AppMessage("24"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            res = false;
                            // The grid is rebuilt from the database here, and false is still
                            // returned to the caller.
                            FillGrid();
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    res = false;
                }
            }
            else
            {
                res = false;
            }
            return res;
        }

        /// <summary>
        /// The Delete key path: cancelling the event keeps the row in the grid whenever DeleteRow
        /// refuses or fails.
        /// </summary>
        private void DataGridView_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            DataGridView dg = (DataGridView)sender;
            e.Cancel = !DeleteRow(dg, e.Row.Index);
        }

        /// <summary>
        /// The context-menu path. When no whole rows are selected, the current row is selected
        /// first, but only if it has an Id; then each selected row with an Id is passed to
        /// DeleteRow and removed from the grid once DeleteRow returns true.
        /// </summary>
        private void MenuDeleteHandler(Object sender, EventArgs e)
        {
            DataGridView dg = this.SubjectsDataGrid;
            // Under Mono a right-click on the current cell puts it in edit mode. The edit is
            // cancelled first, or removing the row would commit it as an update of the row just
            // deleted.
            dg.CancelEdit();
            if (dg.SelectedRows.Count == 0)
            {
                if (dg.CurrentRow != null && dg.CurrentRow.Cells["Id"].Value != null)
                {
                    dg.CurrentRow.Selected = true;
                }
            }
            if (dg.SelectedRows.Count > 0)
            {
                DataGridViewSelectedRowCollection rows = dg.SelectedRows;
                for (int i = 0; i < rows.Count; i++)
                {
                    // A row index of -1 is skipped.
                    if (rows[i].Index > -1)
                    {
                        if (rows[i].Cells["Id"].Value != null)
                        {
                            if (DeleteRow(dg, rows[i].Index))
                            {
                                dg.Rows.Remove(dg.Rows[rows[i].Index]);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens a one-item Delete menu at the cursor on a right-click over a data row. A click on
        /// the row header, column -1, is treated as a click on the first column.
        /// </summary>
        private void DataGridView_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridView dg = (DataGridView)sender;
            if (e.RowIndex != -1 & e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                int colIndex = e.ColumnIndex == -1 ? 0 : e.ColumnIndex;

                // The current cell is moved only when no whole rows are selected, so a selection
                // of several rows is kept for the Delete item.
                if (dg.SelectedRows.Count == 0)
                {
                    dg.CurrentCell = dg.Rows[e.RowIndex].Cells[colIndex];
                }

                // The cursor's screen position is converted to grid coordinates, which
                // ContextMenuStrip.Show expects with the grid as owner.
                Point ClickPoint = dg.PointToClient(Cursor.Position);
                if (gridMenu != null) gridMenu.Dispose();
                ContextMenuStrip cm = gridMenu = new ContextMenuStrip();

                ToolStripMenuItem menuItemDelete = new ToolStripMenuItem(Utils.AppLabel("Delete", "136"), null, new EventHandler(MenuDeleteHandler));
                cm.Items.Add(menuItemDelete);
                cm.Show(dg, ClickPoint);
            }
        }

        /// <summary>
        /// Writes a bold header in cell A1 and then each grid row's name in column A, row by row,
        /// to a new workbook saved at the chosen path. Excel is made visible on success; on failure
        /// the inner catch closes the workbook, quits Excel and shows an error, and the outer catch
        /// handles failures before the workbook exists.
        /// </summary>
        private void ExportButton_Click(object sender, EventArgs e)
        {
            var saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            // Choosing an existing file does not raise a prompt from the dialog.
            saveFileDialog1.OverwritePrompt = false;
            saveFileDialog1.Filter = Utils.AppLabel("Excel files", "209h") + "|*.xlsx;*.xls";
            saveFileDialog1.Title = Utils.AppLabel("Specify Excel file", "209f");
            if (Globals.LastExportDir != "") { saveFileDialog1.InitialDirectory = Globals.LastExportDir; }
            else { saveFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal); }
            saveFileDialog1.FileName = "Subjects" + Globals.CurrentLanguage + ".xlsx";
            saveFileDialog1.ShowDialog();
            var path = System.IO.Path.GetDirectoryName(saveFileDialog1.FileName);
            // The export runs only when the chosen FileName has a non-empty directory part that
            // exists. That directory becomes the starting folder for the next export or import.
            if (path != "" && System.IO.Directory.Exists(path))
            {
                Cursor.Current = Cursors.WaitCursor;
                Globals.LastExportDir = path;
                var fileNameWithPath = saveFileDialog1.FileName;
                try
                {
                    ExcelApp xlApp = null;
                    xlApp = new ExcelApp();
                    bool displayAlerts = xlApp.DisplayAlerts;
                    var xlWorkBook = xlApp.Workbooks.Add(Type.Missing);
                    try
                    {
                        xlApp.Workbooks[1].Sheets[1].Name = Utils.AppLabel("Subjects", "25");
                        xlApp.Workbooks[1].Sheets[1].Activate();
                        xlApp.Cells[1, 1] = Utils.AppLabel("Subjects", "209i");
                        ((Microsoft.Office.Interop.Excel.Range)xlApp.Cells[1, 1]).Font.Bold = true;
                        // Grid row r goes to sheet row r + 2; for example, grid row 0 lands in A2,
                        // under the header. A row with a null Name, such as the empty new row,
                        // leaves its cell blank.
                        for (int row = 0; row < SubjectsDataGrid.Rows.Count; row++)
                        {
                            if (SubjectsDataGrid.Rows[row].Cells["Name"].Value != null)
                            {
                                xlApp.Cells[row + 2, 1] = SubjectsDataGrid.Rows[row].Cells["Name"].Value.ToString();
                            }
                        }
                        // AutoFit covers A1 down to the row after the last one written.
                        xlApp.Range[xlApp.Cells[1, 1], xlApp.Cells[SubjectsDataGrid.Rows.Count + 2, 1]].Columns.AutoFit();
                        xlApp.Workbooks[1].SaveAs(fileNameWithPath, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                        Cursor.Current = Cursors.Default;
                        // Excel is left running and visible, with the saved workbook open.
                        xlApp.Visible = true;
                    }
                    catch
                    {
                        // The workbook is closed without saving, Excel is quit, and the COM
                        // references are released before the error is shown.
                        xlWorkBook.Close(0, Type.Missing, Type.Missing);
                        if (Marshal.IsComObject(xlWorkBook)) Marshal.ReleaseComObject(xlWorkBook);
                        xlApp.Application.Quit();
                        xlApp.Quit();
                        if (Marshal.IsComObject(xlApp)) Marshal.ReleaseComObject(xlApp);
                        Cursor.Current = Cursors.Default;
                        MessageBox.Show(Utils.AppMessage("29d"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }


                }

                catch
                {
                    Cursor.Current = Cursors.Default;
                    MessageBox.Show(Utils.AppMessage("29d"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// After the user agrees to the warning, the chosen workbook is opened, every subject is
        /// deleted, and each value in column A from row 2 down to the first empty cell is added as
        /// a new subject. For example, values in A2 to A5 and an empty A6 give four subjects.
        /// </summary>
        private void ImportButton_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(Utils.AppMessage("29a"), Utils.AppMessage("SIR"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                var openFileDialog1 = new OpenFileDialog();
                openFileDialog1.Filter = Utils.AppLabel("Excel files", "209h") + "|*.xlsx;*.xls";
                openFileDialog1.Title = Utils.AppLabel("Select Excel file", "209g");
                if (Globals.LastExportDir != "") { openFileDialog1.InitialDirectory = Globals.LastExportDir; }
                else { openFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal); }
                openFileDialog1.ShowDialog();
                var path = "";
                // A cancelled dialog leaves FileName empty, so path stays empty and nothing is
                // imported.
                if (openFileDialog1.FileName != "")
                {
                    path = System.IO.Path.GetDirectoryName(openFileDialog1.FileName);
                }
                if (path != "" && System.IO.Directory.Exists(path))
                {
                    Globals.LastExportDir = path;
                    try
                    {
                        ExcelApp xlApp = null;
                        xlApp = new ExcelApp();
                        bool displayAlerts = xlApp.DisplayAlerts;
                        Microsoft.Office.Interop.Excel.Workbook xlWorkBook = null;
                        try
                        {
                            xlWorkBook = xlApp.Workbooks.Open(openFileDialog1.FileName);
                            // All subjects are deleted only once the chosen file is open, so a
                            // cancelled dialog or an unreadable file leaves the list as it was.
                            var res = DBHandler.deleteAllSubjects();
                            // If deleting the subjects fails, a message is shown and the method
                            // returns; the finally block still closes the workbook and quits
                            // Excel.
                            if (res == RecordUpdateStateType.Successful)
                            {
                                SubjectsDataGrid.Rows.Clear();
                            }
                            else {
                                MessageBox.Show(Utils.AppMessage("29b"), Utils.AppMessage("SIR"), MessageBoxButtons.OK);
                                return;
                            }
                            // Row 1 is skipped as a header, matching the layout Export writes.
                            xlApp.Workbooks[1].Sheets[1].Activate();
                            var i = 2;
                            while ((xlApp.Cells[i, 1].Value2) != null)
                            {
                                // Each value goes into a row added to the grid and is committed. This
                                // raises CellValueChanged, so imported names get the same
                                // duplicate check and database insert as typed ones.
                                if (SubjectsDataGrid.NewRowIndex == -1)
                                {
                                    // When the grid has no new row, one blank row is added before
                                    // the row that receives the name.
                                    SubjectsDataGrid.Rows.Add();
                                }
                                // Rows.Add returns the index of the added row, and that row's Name
                                // cell becomes the current cell.
                                SubjectsDataGrid.CurrentCell = SubjectsDataGrid.Rows[SubjectsDataGrid.Rows.Add()].Cells["Name"];
                                // A name refused as a duplicate is put back to the empty cell, not
                                // to the name imported before it.
                                origCellValue = "";
                                // This write raises CellValueChanged with registerChanges set. The
                                // row has no LastModified value, so the name is inserted into the
                                // database.
                                SubjectsDataGrid.CurrentCell.Value = (xlApp.Cells[i, 1].Value2).ToString();
                                // Marking the cell dirty, ending the edit and committing it closes
                                // the current cell's edit before the next row is added.
                                SubjectsDataGrid.NotifyCurrentCellDirty(true);
                                SubjectsDataGrid.EndEdit();
                                SubjectsDataGrid.NotifyCurrentCellDirty(false);
                                SubjectsDataGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
                                i++;
                            }
                            // Reached only when the loop completes; after this the finally block
                            // closes Excel.
                            MessageBox.Show(Utils.AppMessage("29c"), Utils.AppMessage("SIR"), MessageBoxButtons.OK);
                        }
                        finally
                        {

                            // Runs after success or failure: the workbook, if it was opened, is
                            // closed without saving, Excel quits, and the COM references are
                            // released.
                            if (xlWorkBook != null)
                            {
                                xlWorkBook.Close(0, Type.Missing, Type.Missing);
                                if (Marshal.IsComObject(xlWorkBook)) Marshal.ReleaseComObject(xlWorkBook);
                            }
                            xlApp.Application.Quit();
                            xlApp.Quit();
                            if (Marshal.IsComObject(xlApp)) Marshal.ReleaseComObject(xlApp);
                        }
                    }

                    catch
                    {
                        // Catches any failure in opening the workbook, deleting the subjects or
                        // adding the names, after the finally block has run. Subjects deleted
                        // before the failure stay deleted.
                        MessageBox.Show(Utils.AppMessage("29e"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }
        #endregion
    }
}
