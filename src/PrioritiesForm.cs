/*
 * Shows the priority records from the database in an editable grid and saves each cell edit back
 * at once. FillGrid builds the columns and loads the rows, and Load then applies labels and fonts.
 * CellBeginEdit remembers a cell's text, CellValueChanged inserts a row once its name is entered,
 * updates stored rows and restores the remembered text when a change is refused. Deletion runs
 * through DeleteRow, from the Delete key or from the right-click menu. Colour picks are saved by
 * writing a blank into the colour cell, which sends them through the same update path.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SIR
{
    /// <summary>
    /// A priority editor; every save, insert and delete goes through DBHandler as soon as the user
    /// acts, and no batch is kept.
    /// </summary>
    public class PrioritiesForm : Form
    {
        /// <summary>
        /// Gate for CellValueChanged and CellBeginEdit: false while FillGrid loads rows and while
        /// CellValueChanged runs, so values the code writes into cells are not saved as user edits.
        /// Each exit of CellValueChanged sets it back to true.
        /// </summary>
        private bool registerChanges;
        private IContainer components;
        private DataGridView PrioritiesDataGrid;
        private Button PrioritiesCloseButton;

        /// <summary>
        /// Text the edited cell held when editing began, empty for a null cell; written back into
        /// the cell when an edit is refused.
        /// </summary>
        string origCellValue = "";

        /// <summary>
        /// The grid's right-click menu, kept so that it is disposed when the next one is made.
        /// </summary>
        private ContextMenuStrip gridMenu;

        public PrioritiesForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Rebuilds columns and rows from the database and drops any unsaved grid contents; also
        /// used to reload after a conflict with another user.
        /// </summary>
        private void FillGrid()
        {
            PrioritiesDataGrid.Rows.Clear();
            PrioritiesDataGrid.Columns.Clear();
            PrioritiesDataGrid.Refresh();

            // Column positions matter: CellValueChanged treats index 0 as the name column and
            // CellClick treats index 2 as the colour column.
            PrioritiesDataGrid.Columns.Add("PriorityCode", Utils.AppLabel("Priority","214"));
            PrioritiesDataGrid.Columns.Add("DisplayOrder", Utils.AppLabel("Order", "215"));
            PrioritiesDataGrid.Columns.Add("BackColor", Utils.AppLabel("Back Color", "216"));
            PrioritiesDataGrid.Columns["BackColor"].ReadOnly = true;
            PrioritiesDataGrid.Columns.Add("Id", "Id");
            PrioritiesDataGrid.Columns["Id"].Visible = false;
            PrioritiesDataGrid.Columns.Add("LastModified", "LastModified");
            PrioritiesDataGrid.Columns["LastModified"].Visible = false;
            DataGridViewCheckBoxColumn chk = new DataGridViewCheckBoxColumn();
            chk.Name = "PriorityCritical";
            chk.HeaderText = Utils.AppLabel("Critical","216b");
            // The cells hold bools, the only values Mono draws as ticked or not, and
            // Convert.ToBoolean reads them back when saving.
            chk.FalseValue = false;
            chk.TrueValue = true;
            // A cell with no value is drawn ticked, while CellValueChanged stores a null value as
            // false before saving.
            chk.CellTemplate.Value = true;
            chk.CellTemplate.Style.NullValue = true;
            chk.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            // Inserted at index 4, so the final order is name, order, colour, Id, critical,
            // LastModified, and the width at index 3 applies to the hidden Id column.
            PrioritiesDataGrid.Columns.Insert(4,chk);

            PrioritiesDataGrid.Columns[0].Width = 200;
            PrioritiesDataGrid.Columns[1].Width = 100;
            PrioritiesDataGrid.Columns[2].Width = 120;
            PrioritiesDataGrid.Columns[3].Width = 70;
            int desiredWidth = 590;
            // The form is 590 wide unless the screen is narrow; with a 700-pixel working area, 590
            // is not below 500, so the width becomes 500.
            if (desiredWidth < Screen.PrimaryScreen.WorkingArea.Width - 200)
            {
                Width = desiredWidth;
            }
            else
            {
                Width = Screen.PrimaryScreen.WorkingArea.Width - 200;
            }
            // Centres the close button by form width; at width 590 its left edge is 245.
            PrioritiesCloseButton.Left = (Width/2)-50;
            Height = 400;

            StartPosition = FormStartPosition.CenterParent;

            // Off while loading so the cell writes below are not sent back to the database.
            registerChanges = false;

            Collection<SIRTypes.PriorityType> priorities = DBHandler.readPriorities("");
            // i follows the index of the row just added; the grid's new-row line stays last, so
            // the i-th added row sits at index i.
            int i = -1;
            foreach (SIRTypes.PriorityType pr in priorities)
            {
                i++;
                PrioritiesDataGrid.Rows.Add();
                PrioritiesDataGrid.Rows[i].Cells["Id"].Value = pr.Id;
                PrioritiesDataGrid.Rows[i].Cells["PriorityCode"].Value = pr.PriorityCode;
                // -99 means no display order and leaves the cell empty; the update path sends -99
                // again for an empty cell.
                if (pr.DisplayOrder != -99)
                {
                    PrioritiesDataGrid.Rows[i].Cells["DisplayOrder"].Value = pr.DisplayOrder;
                }

                // Back and fore colours match, so the colour shows as a block and any text in the
                // cell is hidden.
                PrioritiesDataGrid.Rows[i].Cells["BackColor"].Style.BackColor = pr.BackColor;
                PrioritiesDataGrid.Rows[i].Cells["BackColor"].Style.ForeColor = pr.BackColor;

                PrioritiesDataGrid.Rows[i].Cells["PriorityCritical"].Value = pr.PriorityCritical;

                // Stored as text and read back with Convert.ToInt32 on update and delete; a
                // non-null value also marks the row as already in the database.
                PrioritiesDataGrid.Rows[i].Cells["LastModified"].Value = pr.LastModified.ToString();
            }
            registerChanges = true;
        }

        /// <summary>
        /// Must run after FillGrid, since FillGrid recreates the columns and their fixed widths.
        /// </summary>
        private void SetFont()
        {
            Utils.SetFont(this);

            PrioritiesDataGrid.EnableHeadersVisualStyles = false;

            PrioritiesDataGrid.ColumnHeadersDefaultCellStyle.ForeColor = Color.Blue;
            PrioritiesDataGrid.ColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font(PrioritiesDataGrid.Font, FontStyle.Bold);

            foreach (DataGridViewColumn col in PrioritiesDataGrid.Columns)
            {
                // A column narrower than its bold header grows to the header width plus 10; a
                // header measuring 85 in a 70-wide column gives 95.
                int minWidth = TextRenderer.MeasureText(col.HeaderText, PrioritiesDataGrid.ColumnHeadersDefaultCellStyle.Font).Width;
                if (col.Width < minWidth)
                {
                    col.Width = minWidth + 10;
                }
            }
        }

        private void SetLabels()
        {
            Text = Utils.AppLabel("Priorities", "19");
            PrioritiesCloseButton.Text = Utils.AppLabel("Close", "104");
        }

        private void PrioritiesForm_Load(object sender, System.EventArgs e)
        {
            // Without a connection the form shows a message and closes without loading anything.
            if (DBHandler.isConnectedToDB())
            {
                FillGrid();
                SetLabels();
                SetFont();
            }
            else
            {
                MessageBox.Show(Utils.AppMessage("1"), Properties.Resources.ApplicationTitle);
                Close();
            }
        }

        /// <summary>
        /// Only records the starting text; the comparison and saving happen in CellValueChanged.
        /// </summary>
        private void DataGridView_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (registerChanges)
            {
                DataGridView dg = ((DataGridView)sender);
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

        private void DataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (registerChanges)
            {
                // Cleared first because restoring a cell or storing new Id and LastModified values
                // raises this event again.
                registerChanges = false;

                DataGridView dg = ((DataGridView)sender);

                // The edited value, not Value: under Mono the row being added still reads empty
                // while the name typed into it is committed.
                string priorityName = "";
                if (dg[e.ColumnIndex, e.RowIndex].EditedFormattedValue != null)
                {
                    priorityName = dg[e.ColumnIndex, e.RowIndex].EditedFormattedValue.ToString();
                }

                // Only a non-empty name is checked against the others. The test is an exact,
                // case-sensitive match: with "High" in row 0, typing "High" in row 2 is refused
                // and the old text put back, but "high" passes.
                if ((e.ColumnIndex == 0) && (!priorityName.Equals("")))
                {
                    for (int i = 0; i < (dg.RowCount); i++)
                    {
                     
                        if ((i != e.RowIndex)  && (dg.Rows[i].Cells["PriorityCode"].Value != null) && (dg.Rows[i].Cells["PriorityCode"].Value.ToString() == priorityName))
                        {
                            MessageBox.Show(string.Format(Utils.AppMessage("43"), priorityName), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            dg[e.ColumnIndex, e.RowIndex].Value = origCellValue;
                            registerChanges = true;
                            return;
                        }
                    }
                }

                // Takes the critical cell of the current cell's row and stores false in it when
                // null, so Convert.ToBoolean gets a value below.
                DataGridViewCheckBoxCell criticalCell = dg.Rows[dg.CurrentCell.RowIndex].Cells["PriorityCritical"] as DataGridViewCheckBoxCell;
                if (criticalCell.Value == null)
                {
                    criticalCell.Value = false;
                }

                // No LastModified means the row has not been inserted yet.
                if (dg.Rows[e.RowIndex].Cells["LastModified"].Value == null)
                {
                    // Only an edit of the name column inserts; order or critical values typed
                    // first stay in the row and are sent along once the name is entered.
                    if (e.ColumnIndex == 0)
                    {
                        if (priorityName.Equals(""))
                        {
                            MessageBox.Show(Utils.AppMessage("72b"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            registerChanges = true;
                            return;
                        }
                        int recordId = 0;
                        int lastModified = 0;

                        // The order is passed as text: "null" when empty, otherwise the typed text
                        // after checking it parses as an integer, so "5" is sent and "5a" stops
                        // the insert with a message.
                        string displayOrder = "null";
                        if ((dg.Rows[e.RowIndex].Cells["DisplayOrder"].Value != null) && (!dg.Rows[e.RowIndex].Cells["DisplayOrder"].Value.ToString().Equals("")))
                        {
                            Int32 dOrder = 0;
                            displayOrder = dg.Rows[e.RowIndex].Cells["DisplayOrder"].Value.ToString();
                            if (!Int32.TryParse(displayOrder, out dOrder))
                            {
                                MessageBox.Show(Utils.AppMessage("73"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                registerChanges = true;
                                return;
                            }
                        }

                        //insert
                        Color backColor_ = Color.White;
                        bool priorityCritical = Convert.ToBoolean(criticalCell.Value);
                        
                        // On success the new record's Id and LastModified come back through the
                        // out parameters and are written into the hidden cells, which switches the
                        // row to the update path.
                        SIRTypes.RecordUpdateStateType result = DBHandler.insertPriority(priorityName, displayOrder, backColor_,priorityCritical,out recordId,out lastModified);
                        switch (result)
                        {
                            case SIRTypes.RecordUpdateStateType.Successful:
                                dg.Rows[e.RowIndex].Cells["Id"].Value = recordId;
                                dg.Rows[e.RowIndex].Cells["LastModified"].Value = lastModified;
                                // The colour stored goes into the cell's style, which the update
                                // path sends back.
                                dg.Rows[e.RowIndex].Cells["BackColor"].Style.BackColor = backColor_;
                                dg.Rows[e.RowIndex].Cells["BackColor"].Style.ForeColor = backColor_;
                                origCellValue = priorityName;
                                break;
                            case SIRTypes.RecordUpdateStateType.Unsuccessful:
                                MessageBox.Show(Utils.AppMessage("44"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                dg[e.ColumnIndex, e.RowIndex].Value = origCellValue;
                                break;
                            default:
                                break;
                        }

                    }
                }
                else
                {
                    // A stored row is updated only while its name cell holds text; this reads
                    // Value, not the edited value used above.
                    if ((dg.Rows[e.RowIndex].Cells["PriorityCode"].Value != null) && (!dg.Rows[e.RowIndex].Cells["PriorityCode"].Value.ToString().Equals("")))
                    {
                        int lastModified = 0;
                        // -99 stands for an empty order, the same marker FillGrid leaves empty.
                        int displayOrder_ = -99;
                        if ((dg.Rows[e.RowIndex].Cells["DisplayOrder"].Value != null) && (!dg.Rows[e.RowIndex].Cells["DisplayOrder"].Value.ToString().Equals("")))
                        {
                            if (!Int32.TryParse(dg.Rows[e.RowIndex].Cells["DisplayOrder"].Value.ToString(),out displayOrder_))
                            {
                                MessageBox.Show(Utils.AppMessage("73"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                registerChanges = true;
                                return;
                            }
                        }
                        Color origBackColor = Color.White;
                        Color originalColor = dg.Rows[e.RowIndex].Cells["BackColor"].Style.BackColor;
                        origBackColor = dg.Rows[e.RowIndex].Cells["BackColor"].Style.BackColor;
                        // A black colour cell is sent as white.
                        if (origBackColor == Color.Black)
                        {
                            origBackColor = Color.White;
                        }
                        // The row's LastModified goes with the update, and the reply may be
                        // UpdatedByOtherUser instead of success.
                        SIRTypes.RecordUpdateStateType result = DBHandler.updatePriority(new SIRTypes.PriorityType((int)dg.Rows[e.RowIndex].Cells["Id"].Value, dg.Rows[e.RowIndex].Cells["PriorityCode"].Value.ToString(),displayOrder_, origBackColor, Convert.ToBoolean(criticalCell.Value), Convert.ToInt32(dg.Rows[e.RowIndex].Cells["LastModified"].Value)), out lastModified);
                        switch(result)
                        {
                            case SIRTypes.RecordUpdateStateType.Successful:
                                // Keeps the new LastModified so the next save of this row sends
                                // the current one.
                                dg.Rows[e.RowIndex].Cells["LastModified"].Value = lastModified;
                                origCellValue = priorityName;
                                break;
                            case SIRTypes.RecordUpdateStateType.Unsuccessful:
                                MessageBox.Show(Utils.AppMessage("44"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                dg[e.ColumnIndex, e.RowIndex].Value = origCellValue;
                                break;
                            case SIRTypes.RecordUpdateStateType.UpdatedByOtherUser:
                                MessageBox.Show(Utils.AppMessage("24"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                // Reloads from the database, dropping the user's change and
                                // showing the other user's values.
                                FillGrid();
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        MessageBox.Show(Utils.AppMessage("72b"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // Only a name edit is put back; a change to another column of a row with
                        // no name stays in the cell unsaved.
                        if (e.ColumnIndex == 0)
                        {
                            dg[e.ColumnIndex, e.RowIndex].Value = origCellValue;
                        }
                        registerChanges = true;
                        return;
                    }
                }

                registerChanges = true;
            }
        }

        private void PrioritiesForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Moving focus off the grid before closing lets the grid end an edit in progress, so a
            // pending change can reach CellValueChanged.
            PrioritiesCloseButton.Focus();
        }

        /// <summary>
        /// Deletes one stored row in the database and returns whether the grid row may go. Rows
        /// without an Id, rows still in use, a No answer and refused deletes return false;
        /// Successful and any other result return true.
        /// </summary>
        private bool DeleteRow(DataGridView dg, int curRow)
        {
            bool retVal = true;

            DataGridViewRow dr = dg.Rows[curRow];
            if (dr.Cells["Id"].Value != null)
            {
                int id = (int)dr.Cells["Id"].Value;
                if (DBHandler.priorityIsUsed(id))
                {
                    // The reason comes from DBHandler's last error message, set by the usage
                    // check.
                    MessageBox.Show(DBHandler.getLastErrorMessage(), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return (false);
                }

                if (MessageBox.Show(Utils.AppMessage("40"), Utils.AppMessage("SIR"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Only the Id and LastModified matter here; the other values are placeholders.
                    SIRTypes.RecordUpdateStateType result = DBHandler.deletePriority(new SIRTypes.PriorityType(id,"",0,Color.White,false,Convert.ToInt32(dr.Cells["LastModified"].Value)));
                    switch (result)
                    {
                        case SIRTypes.RecordUpdateStateType.Unsuccessful:
                            MessageBox.Show(Utils.AppMessage("41"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            retVal = false;
                            break;
                        case SIRTypes.RecordUpdateStateType.CannotDelete:
                            MessageBox.Show(DBHandler.getLastErrorMessage(), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            retVal = false;
                            break;
                        case SIRTypes.RecordUpdateStateType.UpdatedByOtherUser:
                            MessageBox.Show(Utils.AppMessage("24"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            retVal = false;
                            // Reloads the grid after a conflict, so the row shows again as stored.
                            FillGrid();
                            break;
                        case SIRTypes.RecordUpdateStateType.Successful:
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    retVal = false;
                }

            }
            else
            {
                retVal = false;
            }

            return (retVal);
        }

        private void DataGridView_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            DataGridView dg = ((DataGridView)sender);
            // Cancels the grid's own removal unless the database delete went through, so the row
            // stays visible when it was not deleted.
            e.Cancel = !DeleteRow(dg, e.Row.Index);
        }

        /// <summary>
        /// Handler of the right-click Delete item; works on the selected rows, or on the current
        /// stored row when none is selected.
        /// </summary>
        private void MenuDeleteHandler(object sender, EventArgs e)
        {
            DataGridView dg = PrioritiesDataGrid;
            // Under Mono a right-click on the current cell puts it in edit mode. The edit is
            // cancelled first, or removing the row would commit it as an update of the row just
            // deleted.
            dg.CancelEdit();
            // After a right-click with no selection the clicked cell is current, so its row is
            // selected here; a row without an Id is left out.
            if (dg.SelectedRows.Count == 0 && dg.CurrentRow != null && dg.CurrentRow.Cells["Id"].Value != null)
            {
                dg.CurrentRow.Selected = true;
            }
            if (dg.SelectedRows.Count > 0)
            {
                DataGridViewSelectedRowCollection coll = dg.SelectedRows;
                for (int i = 0; i < coll.Count; i++)
                {
                    // Skips rows with index -1 and rows not yet stored.
                    if ((coll[i].Index > -1) && (coll[i].Cells["Id"].Value != null))
                    {
                        if (DeleteRow(dg, coll[i].Index))
                        {
                            // Rows.Remove is a removal by code, so UserDeletingRow is not raised
                            // and DeleteRow does not run a second time.
                            dg.Rows.Remove(dg.Rows[coll[i].Index]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Right-click on a data row opens a one-item menu at the cursor; header-row clicks (row
        /// -1) are ignored.
        /// </summary>
        private void DataGridView_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridView dg = ((DataGridView)sender);
            if (e.RowIndex != -1 && e.Button == MouseButtons.Right)
            {
                // A click on the row header reports column -1, which is mapped to the name column.
                int colIndex = (e.ColumnIndex == -1 ? 0 : e.ColumnIndex);
                // Only moves the current cell when nothing is selected, so an existing multi-row
                // selection survives for the menu.
                if (dg.SelectedRows.Count == 0)
                {
                    dg.CurrentCell = dg.Rows[e.RowIndex].Cells[colIndex];
                }
                // The cursor's screen position is turned into grid coordinates because Show places
                // the menu relative to the grid.
                Point p = dg.PointToClient(Cursor.Position);

                if (gridMenu != null) gridMenu.Dispose();
                ContextMenuStrip cm = gridMenu = new ContextMenuStrip();
                cm.Items.Add(new ToolStripMenuItem(Utils.AppLabel("Delete","136"), null, MenuDeleteHandler));
                cm.Show(dg, p);
            }
        }

        /// <summary>
        /// Click on the colour cell of a stored or unsaved row (not the new-row line) opens a
        /// colour dialog started at the cell's current colour.
        /// </summary>
        private void DataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dg = ((DataGridView)sender);
            if (e.RowIndex >= 0)
            {
                if (e.ColumnIndex == 2 && dg.Rows[e.RowIndex].IsNewRow == false)
                {
                    ColorDialog clrDlg = new ColorDialog();
                    clrDlg.AllowFullOpen = true;
                    clrDlg.Color = dg.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor;

                    clrDlg.ShowDialog();

                    Color selectedColor = clrDlg.Color;

                    // The chosen colour is kept in the cell style, where the update path reads it,
                    // not in the cell value.
                    dg.Rows[e.RowIndex].Cells["BackColor"].Style.BackColor = clrDlg.Color;

                    dg.Rows[e.RowIndex].Cells["BackColor"].Style.ForeColor = clrDlg.Color;

                    string colorStr = clrDlg.Color.ToArgb().ToString("X").Substring(2).PadLeft(6, '0');

                    // Writing the cell value raises CellValueChanged, which saves the new colour
                    // through the update path. The value alternates between two blanks, so each
                    // pick changes it and the cell shows no text. For a row not yet inserted,
                    // nothing is saved.
                    dg.Rows[e.RowIndex].Cells["BackColor"].Value = Equals(dg.Rows[e.RowIndex].Cells["BackColor"].Value, " ") ? "" : " ";
                    // Moves the current cell back to the name column of the same row.
                    dg.CurrentCell = dg.Rows[e.RowIndex].Cells["PriorityCode"];

                }
            }

        }

        /// <summary>
        /// Frees the designer container when disposing, then the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the grid and close button and wires the five grid handlers plus Load and
        /// FormClosing. The close button carries DialogResult.Cancel, so clicking it closes the
        /// form when shown as a dialog.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrioritiesForm));
            this.PrioritiesDataGrid = new System.Windows.Forms.DataGridView();
            this.PrioritiesCloseButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.PrioritiesDataGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // PrioritiesDataGrid
            // 
            this.PrioritiesDataGrid.AllowUserToOrderColumns = true;
            this.PrioritiesDataGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PrioritiesDataGrid.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.PrioritiesDataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.PrioritiesDataGrid.Location = new System.Drawing.Point(3, 2);
            this.PrioritiesDataGrid.Name = "PrioritiesDataGrid";
            this.PrioritiesDataGrid.Size = new System.Drawing.Size(638, 210);
            this.PrioritiesDataGrid.TabIndex = 0;
            this.PrioritiesDataGrid.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.DataGridView_CellBeginEdit);
            this.PrioritiesDataGrid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridView_CellClick);
            this.PrioritiesDataGrid.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.DataGridView_CellMouseDown);
            this.PrioritiesDataGrid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridView_CellValueChanged);
            this.PrioritiesDataGrid.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.DataGridView_UserDeletingRow);
            // 
            // PrioritiesCloseButton
            // 
            this.PrioritiesCloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PrioritiesCloseButton.AutoSize = true;
            this.PrioritiesCloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.PrioritiesCloseButton.Location = new System.Drawing.Point(247, 220);
            this.PrioritiesCloseButton.Name = "PrioritiesCloseButton";
            this.PrioritiesCloseButton.Size = new System.Drawing.Size(118, 29);
            this.PrioritiesCloseButton.TabIndex = 5;
            this.PrioritiesCloseButton.Text = "Close";
            this.PrioritiesCloseButton.UseVisualStyleBackColor = true;
            // 
            // PrioritiesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(644, 261);
            this.Controls.Add(this.PrioritiesCloseButton);
            this.Controls.Add(this.PrioritiesDataGrid);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PrioritiesForm";
            this.Text = "Priorities";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PrioritiesForm_FormClosing);
            this.Load += new System.EventHandler(this.PrioritiesForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.PrioritiesDataGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
