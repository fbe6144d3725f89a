/*
 * Builds and runs the references grid for each inspection row. FillReferencesGrid lays out one
 * DataGridView per inspection with a visible reference name and linked file, plus hidden Id,
 * InspectionId, ReferenceId, LastModified and RowChanged columns. It loads the stored references
 * and adds a hidden combo box and an open-file button for that row. Each grid, combo and button
 * carries its inspection row number as a string Tag, which handlers turn back into
 * currentInspectionRow. updateInspectionReference then writes a changed row to the database,
 * choosing insert, update or delete from the hidden cells and the new name.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using RichTextBoxExtended;

namespace SIR
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// index selects the grid, panel and inspection in parallel lists, but ReferenceComboBox
        /// and ReferenceLinkedFileOpenButton are appended with Add and then read at index. Both
        /// lists must therefore hold exactly index items before the call, so grids have to be
        /// filled in order 0, 1, 2 and so on. Stored references load only when inspectionId is
        /// above -1, and the query itself uses inspections[index].Id.
        /// </summary>
        private void FillReferencesGrid(int inspectionId, int index)
        {
            ReferenceDataGrid[index].ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            ReferenceDataGrid[index].AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            ReferenceDataGrid[index].Location = new System.Drawing.Point(0, 0);
            ReferenceDataGrid[index].Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            ReferenceDataGrid[index].RowHeadersWidth = 25;
            ReferenceDataGrid[index].TabIndex = 0;
            ReferenceDataGrid[index].StandardTab = false;
            ReferenceDataGrid[index].BackgroundColor = Globals.ABackColor;
            ReferenceDataGrid[index].BorderStyle = BorderStyle.None;
            // The row number is stored as text; CellClick reads it back with Convert.ToInt32 to
            // set currentInspectionRow.
            ReferenceDataGrid[index].Tag = index.ToString();

            // AllowUserToAddRows keeps a blank new row at the bottom, where a further reference
            // can be entered.
            ReferenceDataGrid[index].AllowUserToAddRows = true;
            ReferenceDataGrid[index].AllowUserToDeleteRows = true;
            ReferenceDataGrid[index].Rows.Clear();
            ReferenceDataGrid[index].Columns.Clear();
            ReferenceDataGrid[index].Refresh();
            ReferenceDataGrid[index].EnableHeadersVisualStyles = false;
            ReferenceDataGrid[index].ColumnHeadersDefaultCellStyle.ForeColor = System.Drawing.Color.Blue;
            // The header font is built in two steps: bold from the grid font, then the same family
            // and style at Globals.CurrentFontSize. The body font is then a regular copy of that
            // header font, so both share family and size.
            ReferenceDataGrid[index].ColumnHeadersDefaultCellStyle.Font = new Font(ReferenceDataGrid[index].Font, FontStyle.Bold);
            ReferenceDataGrid[index].ColumnHeadersDefaultCellStyle.Font = new Font(ReferenceDataGrid[index].ColumnHeadersDefaultCellStyle.Font.FontFamily, Globals.CurrentFontSize, ReferenceDataGrid[index].ColumnHeadersDefaultCellStyle.Font.Style);
            ReferenceDataGrid[index].Font = new Font(ReferenceDataGrid[index].ColumnHeadersDefaultCellStyle.Font, FontStyle.Regular);

            // These handlers are attached on every call for this grid.
            ReferenceDataGrid[index].CellClick += new DataGridViewCellEventHandler(ReferencesDataGrid_CellClick);
            ReferenceDataGrid[index].CellValueChanged += new DataGridViewCellEventHandler(ReferencesDataGrid_CellValueChanged);
            ReferenceDataGrid[index].CellMouseDown += new DataGridViewCellMouseEventHandler(ReferenceDataGrid_CellMouseDown);
            ReferenceDataGrid[index].RowEnter += new DataGridViewCellEventHandler(ReferenceDataGrid_RowEnter);
            ReferenceDataGrid[index].RowLeave += new DataGridViewCellEventHandler(ReferenceDataGrid_RowLeave);
            ReferenceDataGrid[index].CellMouseMove += new DataGridViewCellMouseEventHandler(ReferenceDataGrid_CellMouseMove);
            ReferenceDataGrid[index].RowsAdded += new DataGridViewRowsAddedEventHandler(DataGrid_RowsAdded);
            ReferenceDataGrid[index].RowsRemoved += new DataGridViewRowsRemovedEventHandler(DataGrid_RowsRemoved);
            ReferenceDataGrid[index].Resize += new EventHandler(ReferenceDataGrid_Resize);
            ReferenceDataGrid[index].ColumnWidthChanged += new DataGridViewColumnEventHandler(ReferenceDataGrid_ColumnWidthChanged);
            ReferenceDataGrid[index].Enter += new EventHandler(ReferenceDataGrid_Enter);

            // ReferenceName is added first, so it is column 0, the column CellClick opens the
            // combo for. Utils.AppLabel supplies the header text from a default and a key.
            ReferenceDataGrid[index].Columns.Add("ReferenceName", Utils.AppLabel("Reference", "88"));
            ReferenceDataGrid[index].Columns["ReferenceName"].ReadOnly = true;
            ReferenceDataGrid[index].Columns["ReferenceName"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            // Headers are hidden even though the visible columns are given labels.
            ReferenceDataGrid[index].ColumnHeadersVisible = false;
            ReferenceDataGrid[index].Columns.Add("AttachedFileName", Utils.AppLabel("Linked File", "94"));
            ReferenceDataGrid[index].Columns["AttachedFileName"].ReadOnly = true;
            // The hidden columns carry each row's database state: a null InspectionId marks a row
            // not stored yet, and a RowChanged text of "True" marks a row that needs writing.
            ReferenceDataGrid[index].Columns.Add("Id", "Id");
            ReferenceDataGrid[index].Columns["Id"].Visible = false;
            ReferenceDataGrid[index].Columns.Add("InspectionId", "InspectionId");
            ReferenceDataGrid[index].Columns["InspectionId"].Visible = false;
            ReferenceDataGrid[index].Columns.Add("ReferenceId", "ReferenceId");
            ReferenceDataGrid[index].Columns["ReferenceId"].Visible = false;
            ReferenceDataGrid[index].Columns.Add("LastModified", "LastModified");
            ReferenceDataGrid[index].Columns["LastModified"].Visible = false;
            ReferenceDataGrid[index].Columns.Add("RowChanged", "RowChanged");
            ReferenceDataGrid[index].Columns["RowChanged"].Visible = false;

            ReferenceComboBox.Add(new ComboBox());
            if (inspectionId > -1)
            {
                var references = DBHandler.readInspectionReferences(inspections[index].Id, "");
                ReferenceDataGrid[index].Rows.Clear();

                // i tracks the row just added. Because the grid allows adding rows, Rows.Add
                // places each new row above the blank row, so with two references rows 0 and 1 are
                // filled and the blank row sits at 2.
                int i = -1;
                foreach (var a in references)
                {
                    ReferenceDataGrid[index].Rows.Add();
                    i++;
                    ReferenceDataGrid[index].Rows[i].Cells["Id"].Value = a.Id;
                    ReferenceDataGrid[index].Rows[i].Cells["InspectionId"].Value = a.InspectionId;
                    ReferenceDataGrid[index].Rows[i].Cells["ReferenceId"].Value = a.ReferenceId;
                    ReferenceDataGrid[index].Rows[i].Cells["ReferenceName"].Value = a.ReferenceName;
                    ReferenceDataGrid[index].Rows[i].Cells["AttachedFileName"].Value = a.AttachedFileName;
                    ReferenceDataGrid[index].Rows[i].Cells["LastModified"].Value = a.LastModified;
                    // RowChanged is kept as the string "False"; updateInspectionReference compares
                    // the text with "True", so loaded rows are not written back until that text
                    // changes.
                    ReferenceDataGrid[index].Rows[i].Cells["RowChanged"].Value = "False";
                }
            }
            // Widths come from shared fields, so every inspection grid gets the same panel and
            // column widths.
            inspectionPanel[index][3].Width = referenceWidth;
            ReferenceDataGrid[index].Columns["ReferenceName"].Width = referenceNameWidth;
            ReferenceDataGrid[index].Columns["AttachedFileName"].Width = referenceFileWidth;

            // References combo box

            inspectionPanel[index][3].Controls.Add(ReferenceComboBox[index]);
            ReferenceComboBox[index].FormattingEnabled = true;
            ReferenceComboBox[index].TabIndex = 14;
            // The combo starts hidden; CellClick shows it through displayReferenceCombo and
            // updateInspectionReference hides it again.
            ReferenceComboBox[index].Visible = false;
            ReferenceComboBox[index].Tag = index.ToString();
            // Typed text is completed from the combo's own item list.
            ReferenceComboBox[index].AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            ReferenceComboBox[index].AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            // The combo's size follows Globals.CurrentFontSize, like the grid fonts.
            ReferenceComboBox[index].Font = new System.Drawing.Font("Microsoft Sans Serif", Globals.CurrentFontSize, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            ReferenceComboBox[index].SelectedIndexChanged += new System.EventHandler(ReferenceComboBox_SelectedIndexChanged);
            ReferenceComboBox[index].Leave += new System.EventHandler(aComboBox_Leave);
            ReferenceComboBox[index].DropDown += new System.EventHandler(aComboBox_DropDown);
            ReferenceComboBox[index].DropDownClosed += new System.EventHandler(ReferenceComboBox_DropDownClosed);

            // Open linked file button

            ReferenceLinkedFileOpenButton.Add(new System.Windows.Forms.Button());
            // The button is a child of the grid, not the panel, so its Location of (52, 71) is in
            // grid coordinates.
            ReferenceDataGrid[index].Controls.Add(ReferenceLinkedFileOpenButton[index]);
            ReferenceLinkedFileOpenButton[index].AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            // The button shows the first image of LinkedFileImageList, stretched over its 20 by 20
            // size.
            ReferenceLinkedFileOpenButton[index].BackgroundImage = LinkedFileImageList.Images[0];
            ReferenceLinkedFileOpenButton[index].BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            ReferenceLinkedFileOpenButton[index].FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            ReferenceLinkedFileOpenButton[index].FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            ReferenceLinkedFileOpenButton[index].Location = new System.Drawing.Point(52, 71);
            ReferenceLinkedFileOpenButton[index].Name = "ReferenceLinkedFileOpenButton";
            ReferenceLinkedFileOpenButton[index].Size = new System.Drawing.Size(20, 20);
            ReferenceLinkedFileOpenButton[index].TabIndex = 15;
            ReferenceLinkedFileOpenButton[index].UseVisualStyleBackColor = true;
            ToolTip1.SetToolTip(ReferenceLinkedFileOpenButton[index], "Open linked file...");
            ReferenceLinkedFileOpenButton[index].Tag = index.ToString();
            ReferenceLinkedFileOpenButton[index].Click += new System.EventHandler(ReferenceLinkedFileOpenButton_ButtonClick);
            // The button starts hidden like the combo.
            ReferenceLinkedFileOpenButton[index].Visible = false;
        }

        /// <summary>
        /// Opens the reference combo only after several checks pass, sending focus to whichever
        /// input is still missing.
        /// </summary>
        private void ReferencesDataGrid_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dg = (DataGridView)sender;

            // currentInspectionRow is shared state: updateInspectionReference reads this field for
            // most of its grid and combo accesses.
            currentInspectionRow = Convert.ToInt32(dg.Tag);

            // A SubjectId of -1 means no subject is set yet, so focus moves to the subject box and
            // the click does nothing else.
            if (inspections[currentInspectionRow].SubjectId == -1)
            {
                SubjectTextBox[currentInspectionRow].Focus();
                return;
            }

            // An empty finding text likewise blocks editing references and moves focus to the
            // finding box.
            if (FindingRichTextBox[currentInspectionRow].RichTextBox.Text == "")
            {
                FindingRichTextBox[currentInspectionRow].Focus();
                return;
            }

            // Only inspections with an Id of zero or more get the combo.
            if (inspections[currentInspectionRow].Id >= 0)
            {
                // RowIndex -1 is the header row; column 0 is ReferenceName.
                if (e.RowIndex >= 0)
                {
                    if (e.ColumnIndex == 0)
                    { 
                        displayReferenceCombo(dg, e.RowIndex, e.ColumnIndex);
                    }
                }
            }            
        }

        /// <summary>
        /// Several lines index by the field currentInspectionRow instead of the currInspectionRow
        /// parameter, so callers must have both naming the same inspection row. The combo's
        /// SelectedValue at call time becomes the record's ReferenceId.
        /// </summary>
        private void updateInspectionReference(int currInspectionRow, int newReferenceId, string newReferenceName, int rowIndex)
        {
            // update or insert reference
            if ((registerInspectionChanges) && (ReferenceDataGrid[currInspectionRow].Rows[rowIndex].Cells["RowChanged"].Value.ToString() == "True"))
            {
                // All work, including hiding the combo, is skipped unless
                // registerInspectionChanges is set and the row's RowChanged text is "True".
                int updRefId = -1;
                string fileName = "";
                int lastModified = 0;

                // The row's stored LastModified goes into the record for update and delete alike.
                if (ReferenceDataGrid[currInspectionRow].Rows[rowIndex].Cells["LastModified"].Value != null)
                    lastModified = Convert.ToInt32(ReferenceDataGrid[currInspectionRow].Rows[rowIndex].Cells["LastModified"].Value);

                // When newReferenceId is -1, fileName stays "" in the record that the delete path
                // uses.
                if (newReferenceId > -1)
                {
                    if (ReferenceDataGrid[currInspectionRow].Rows[rowIndex].Cells["ReferenceId"].Tag != null)
                        updRefId = Convert.ToInt32(ReferenceDataGrid[currInspectionRow].Rows[rowIndex].Cells["ReferenceId"].Tag);
                    else if (ReferenceDataGrid[currInspectionRow].Rows[rowIndex].Cells["ReferenceId"].Value != null)
                        updRefId = Convert.ToInt32(ReferenceDataGrid[currInspectionRow].Rows[rowIndex].Cells["ReferenceId"].Value);
                    else if (Convert.ToInt32(ReferenceComboBox[currInspectionRow].SelectedValue) > -1)
                        updRefId = Convert.ToInt32(ReferenceComboBox[currInspectionRow].SelectedValue);

                    // The linked file name is taken only when the cell holds a value; otherwise
                    // the record gets "".
                    if (ReferenceDataGrid[currInspectionRow].Rows[rowIndex].Cells["AttachedFileName"].Value != null)
                        fileName = ReferenceDataGrid[currInspectionRow].Rows[rowIndex].Cells["AttachedFileName"].Value.ToString();
                }

                // The record's ReferenceId comes from the combo's SelectedValue, not from the grid
                // cell; its own Id is the row's stored Id (0 on a row not stored yet).
                SIRTypes.InspectionReferenceType inspectionReference = new SIRTypes.InspectionReferenceType(Convert.ToInt32(ReferenceDataGrid[currInspectionRow].Rows[rowIndex].Cells["Id"].Value), 
                        inspections[currentInspectionRow].Id, Convert.ToInt32(ReferenceComboBox[currentInspectionRow].SelectedValue),
                        ReferenceDataGrid[currInspectionRow].Rows[rowIndex].Cells["ReferenceName"].Value.ToString(), fileName, lastModified, null);

                // A non-empty newReferenceName inserts or updates the row, while "" means delete,
                // and only for a row already stored.
                if (newReferenceName != "")
                {
                    // Loaded rows get InspectionId at fill time and inserted rows get it at 198,
                    // so a second edit of the same row takes the update path.
                    if (ReferenceDataGrid[currentInspectionRow].Rows[rowIndex].Cells["InspectionId"].Value == null) // new reference
                    {
                        // The insert sends only the inspection and reference ids. The database's
                        // new Id and LastModified come back through the out parameters,
                        // overwriting updRefId.
                        if (DBHandler.insertInspectionReference(inspectionReference.InspectionId, inspectionReference.ReferenceId, out updRefId, out lastModified) == SIRTypes.RecordUpdateStateType.Successful)
                        {
                            ReferenceDataGrid[currentInspectionRow].Rows[rowIndex].Cells["Id"].Value = updRefId;
                            // The new Id is kept in both the cell Value and its Tag.
                            ReferenceDataGrid[currentInspectionRow].Rows[rowIndex].Cells["Id"].Tag = updRefId;
                            ReferenceDataGrid[currentInspectionRow].Rows[rowIndex].Cells["ReferenceName"].Value = newReferenceName;
                            ReferenceDataGrid[currentInspectionRow].Rows[rowIndex].Cells["InspectionId"].Value = inspectionReference.InspectionId;
                            ReferenceDataGrid[currentInspectionRow].Rows[rowIndex].Cells["LastModified"].Value = lastModified;
                            ReferenceDataGrid[currentInspectionRow].Rows[rowIndex].Cells["RowChanged"].Value = "False";
                            // The same dirty-then-clean NotifyCurrentCellDirty pair follows the
                            // cell changes on both success paths.
                            ReferenceDataGrid[currentInspectionRow].NotifyCurrentCellDirty(true);
                            ReferenceDataGrid[currentInspectionRow].NotifyCurrentCellDirty(false);

                            // When the inserted row is the last one, a fresh row is inserted after
                            // it; with 3 rows and rowIndex 2, a row is inserted at index 3.
                            int rowCount = ReferenceDataGrid[currentInspectionRow].Rows.Count;
                            if (rowIndex == rowCount - 1)
                                ReferenceDataGrid[currentInspectionRow].Rows.Insert(rowCount);
                        }
                    }
                    else
                    {
                        // The update sends the whole record, including the row's old LastModified
                        // and the file name, and on success receives the new LastModified.
                        if (DBHandler.updateInspectionReference(inspectionReference, out lastModified) == SIRTypes.RecordUpdateStateType.Successful)
                        {
                            // ReferenceId is rewritten from the record, that is from the combo's
                            // SelectedValue, so the grid matches what was stored.
                            ReferenceDataGrid[currentInspectionRow].Rows[rowIndex].Cells["ReferenceId"].Value = inspectionReference.ReferenceId;
                            ReferenceDataGrid[currentInspectionRow].Rows[rowIndex].Cells["ReferenceId"].Tag = inspectionReference.ReferenceId;
                            ReferenceDataGrid[currentInspectionRow].Rows[rowIndex].Cells["ReferenceName"].Value = newReferenceName;
                            ReferenceDataGrid[currentInspectionRow].Rows[rowIndex].Cells["LastModified"].Value = lastModified;
                            ReferenceDataGrid[currentInspectionRow].Rows[rowIndex].Cells["RowChanged"].Value = "False";
                            ReferenceDataGrid[currentInspectionRow].NotifyCurrentCellDirty(true);
                            ReferenceDataGrid[currentInspectionRow].NotifyCurrentCellDirty(false);
                        }
                    }
                }
                // delete reference
                else if (ReferenceDataGrid[currentInspectionRow].Rows[rowIndex].Cells["InspectionId"].Value != null)
                {
                    // The confirmation shows the app message formatted with the reference name;
                    // answering No leaves the row and the database unchanged.
                    if (MessageBox.Show(string.Format(Utils.AppMessage("111"), ReferenceDataGrid[currentInspectionRow].Rows[rowIndex].Cells["ReferenceName"].Value.ToString()), Utils.AppMessage("SIR"),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // The row leaves the grid only when the database delete succeeded. After
                        // this, rowIndex no longer points to the deleted row.
                        if (DBHandler.deleteInspectionReference(inspectionReference) == SIRTypes.RecordUpdateStateType.Successful)
                            ReferenceDataGrid[currentInspectionRow].Rows.RemoveAt(rowIndex);
                    }
                }
                // Once the guard has passed, the combo is hidden and focus returns to the grid
                // whatever happened, including a failed database call or a No answer.
                ReferenceComboBox[currentInspectionRow].Visible = false;
                ReferenceDataGrid[currentInspectionRow].Focus();
            }
        }
    }
}
