/*
 * Handles keyboard, mouse and focus events for the per-inspection rows of the main form, plus a
 * few toolbar actions. Each row's controls live in parallel lists indexed by row number, and each
 * control carries that number in its Tag (menu items carry it in Name), which handlers copy into
 * currentInspectionRow. Subject, action-by, priority, status and reference values are edited
 * through drop-down combos that are shown over read-only text boxes and hidden again by
 * aComboBox_Leave. A row must have a subject and then a finding before its other fields can be
 * edited, and handlers move focus back to the first missing one. While a combo is filled and
 * preselected, its matching *ComboAct flag is false, and the flag is set to true again afterwards.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using Microsoft.Win32;
using RichTextBoxExtended;
using static SIR.SIRTypes;

namespace SIR
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Escape closes the photo preview and the calendar. Return in the working date box acts as
        /// Tab. For row text boxes, the loops find the focused box, and each loop returns once it
        /// finds it, so at most one row branch runs per key. Tab, arrows and Shift pass through so
        /// the user can move around. Any other key is swallowed and opens that row's combo.
        /// </summary>
        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                if (LargePhotoPanel.Visible == true) LargePhotoPanel.Visible = false;
                if (WorkingDateCalendar.Visible == true) WorkingDateCalendar.Visible = false;
            }

            // Suppressing the key press keeps Return out of the text box, and SendKeys queues a
            // Tab so that focus moves to the next control.
            if (WorkingDateText.Focused && e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                SendKeys.Send("{TAB}");
                return;
            }

            //Subject Subs
            if (SubjectTextBox != null)
            {
                for (var i = 0; i < SubjectTextBox.Count; i++)
                {
                    if (SubjectTextBox[i].Focused)
                    {
                        // Navigation keys are left unhandled so the normal focus movement still
                        // works. Every other key is taken as a wish to choose a subject.
                        if (e.KeyCode != Keys.Tab && e.KeyCode != Keys.Up && e.KeyCode != Keys.Down && e.KeyCode != Keys.Left && e.KeyCode != Keys.Right && e.KeyCode != Keys.ShiftKey)
                        {
                            e.Handled = true;

                            // The subject combo opens only when DefaultItemValues returns true.
                            // Otherwise the key is still swallowed and nothing opens.
                            if (DefaultItemValues())
                            {
                                // -1 is kept when the row has no record in inspections, for
                                // example a row index equal to or past inspections.Count.
                                int subjectId = -1;
                                if (inspections != null && inspections.Count > i)
                                    subjectId = inspections[i].SubjectId; ;

                                // The flag stays false while the list is refilled and the stored
                                // subject is selected, so anything that reads it sees these
                                // programmatic changes with the flag off. It is set back to true
                                // only after the key has been forwarded.
                                subjectsComboAct = false;
                                FillSubjectsComboBox(i);
                                SubjectComboBox[i].SelectedValue = subjectId;

                                SubjectComboBox[i].Visible = true;
                                SubjectComboBox[i].Focus();
                                // The original key is replayed into the combo, so the first
                                // character typed into the text box is not lost.
                                SendKeyDown(e.KeyCode);

                                subjectsComboAct = true;
                            }
                        }

                        return;
                    }
                }
            }

            //ActionBy Subs
            if (ActionByTextBox != null)
            {
                for (var i = 0; i < ActionByTextBox.Count; i++)
                {
                    if (ActionByTextBox[i].Focused)
                    {
                        if (e.KeyCode != Keys.Tab && e.KeyCode != Keys.Up && e.KeyCode != Keys.Down && e.KeyCode != Keys.Left && e.KeyCode != Keys.Right && e.KeyCode != Keys.ShiftKey)
                        {
                            e.Handled = true;

                            // Action-by can only be chosen once the row has a subject and then a
                            // finding. Focus goes to the first one that is missing, and the key is
                            // dropped.
                            if (inspections[i].SubjectId == -1)
                                SubjectTextBox[i].Focus();
                            else
                            {
                                if (inspections[i].Finding == "")
                                    FindingRichTextBox[i].Focus();
                                else
                                {
                                    int actionById = -1;
                                    if (inspections != null && inspections.Count > i)
                                        actionById =  inspections[i].ActionById;

                                    actionByComboAct = false;
                                    FillActionByComboBox(i);
                                    ActionByComboBox[i].SelectedValue = actionById;

                                    ActionByComboBox[i].Visible = true;
                                    ActionByComboBox[i].Focus();
                                    SendKeyDown(e.KeyCode);

                                    actionByComboAct = true;
                                }
                            }
                        }

                        return;
                    }
                }
            }

            // Reference grids follow the same subject-then-finding rule. A valid key opens the
            // reference combo over the grid's current cell.
            if (ReferenceDataGrid != null)
            {
                for (int i = 0; i < ReferenceDataGrid.Count; i++)
                {
                    if (ReferenceDataGrid[i].Focused)
                    {
                        if (e.KeyCode != Keys.Tab && e.KeyCode != Keys.Up && e.KeyCode != Keys.Down && e.KeyCode != Keys.Left && e.KeyCode != Keys.Right && e.KeyCode != Keys.ShiftKey)
                        {
                            e.Handled = true;
                            if (inspections[i].SubjectId == -1)
                                SubjectTextBox[i].Focus();
                            else if (inspections[i].Finding == "")
                                FindingRichTextBox[i].Focus();
                            else
                            {
                                // The combo is placed by the current cell's row and column, so it
                                // edits the cell that has keyboard focus.
                                displayReferenceCombo(ReferenceDataGrid[i], ReferenceDataGrid[i].CurrentCell.RowIndex, ReferenceDataGrid[i].CurrentCell.ColumnIndex);
                                SendKeyDown(e.KeyCode);
                            }
                        }
                        return;
                    }
                }
            }

            //Priority Subs
            if (PriorityTextBox != null)
            {
                for (var i = 0; i < PriorityTextBox.Count; i++)
                {
                    if (PriorityTextBox[i].Focused)
                    {
                        if (e.KeyCode != Keys.Tab && e.KeyCode != Keys.Up && e.KeyCode != Keys.Down && e.KeyCode != Keys.Left && e.KeyCode != Keys.Right && e.KeyCode != Keys.ShiftKey)
                        {
                            e.Handled = true;

                            if (inspections[i].SubjectId == -1)
                                SubjectTextBox[i].Focus();
                            else 
                            {
                                if(inspections[i].Finding == "")
                                    FindingRichTextBox[i].Focus();
                                else
                                {
                                    int priorityId = -1;
                                    if (inspections != null && inspections.Count > i)
                                        priorityId = inspections[i].PriorityId;

                                    priorityComboAct = false;
                                    FillPriorityComboBox(i);
                                    PriorityComboBox[i].SelectedValue = priorityId;

                                    PriorityComboBox[i].Visible = true;
                                    PriorityComboBox[i].Focus();
                                    SendKeyDown(e.KeyCode);

                                    priorityComboAct = true;
                                }
                            }
                        }

                        return;
                    }
                }
            }

            //Status Subs
            if (StatusTextBox != null)
            {
                for (var i = 0; i < StatusTextBox.Count; i++)
                {
                    if (StatusTextBox[i].Focused)
                    {
                        if (e.KeyCode != Keys.Tab && e.KeyCode != Keys.Up && e.KeyCode != Keys.Down && e.KeyCode != Keys.Left && e.KeyCode != Keys.Right && e.KeyCode != Keys.ShiftKey)
                        {
                            e.Handled = true;

                            if (inspections[i].SubjectId == -1)
                                SubjectTextBox[i].Focus();
                            else 
                            {
                                if(inspections[i].Finding == "")
                                    FindingRichTextBox[i].Focus();
                                else
                                { 
                                    // Status defaults to NoAction when the row has no record.
                                    // Unlike the other combos, the status list is not refilled
                                    // here, only preselected.
                                    StatusType status = StatusType.NoAction;
                                    if (inspections != null && inspections.Count > i)
                                        status =  inspections[i].InspectionStatus;

                                    statusComboAct = false;
                                    StatusComboBox[i].SelectedValue = status;

                                    StatusComboBox[i].Visible = true;
                                    StatusComboBox[i].Focus();
                                    SendKeyDown(e.KeyCode);

                                    statusComboAct = true;
                                }
                            }
                        }

                        return;
                    }
                }
            }
        }

        /// <summary>
        /// The menu item's Name holds the inspection row index, set from the grid's Tag in
        /// ReferenceDataGrid_CellMouseDown. A confirmation showing the reference name is asked only
        /// when the grid has a current row with a non-null Id.
        /// </summary>
        private void MenuDeleteReferenceHandler(object sender, EventArgs e)
        {
            currentInspectionRow = Convert.ToInt32((sender as ToolStripMenuItem).Name);
            // The && chain short-circuits. With no current row, or a row without an Id, no
            // question is shown and nothing is deleted.
            if (ReferenceDataGrid[currentInspectionRow].CurrentRow != null && ReferenceDataGrid[currentInspectionRow].CurrentRow.Cells["Id"].Value != null &&
                MessageBox.Show(string.Format(Utils.AppMessage("114"), ReferenceDataGrid[currentInspectionRow].CurrentRow.Cells["ReferenceName"].Value.ToString()), Utils.AppMessage("SIR"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The database row is deleted before the grid row is removed. If this call fails,
                // the grid still shows the reference.
                if (DBHandler.deleteInspectionReference(new InspectionReferenceType(Convert.ToInt32(ReferenceDataGrid[currentInspectionRow].CurrentRow.Cells["Id"].Value), 
                    Convert.ToInt32(ReferenceDataGrid[currentInspectionRow].CurrentRow.Cells["InspectionId"].Value), 
                    Convert.ToInt32(ReferenceDataGrid[currentInspectionRow].CurrentRow.Cells["ReferenceId"].Value), "", "", 
                    Convert.ToInt32(ReferenceDataGrid[currentInspectionRow].CurrentRow.Cells["LastModified"].Value), null)) == RecordUpdateStateType.Successful)
                {
                    ReferenceDataGrid[currentInspectionRow].Rows.RemoveAt(ReferenceDataGrid[currentInspectionRow].CurrentRow.Index);
                }
                // The reference combo is hidden whether or not the delete succeeded.
                ReferenceComboBox[currentInspectionRow].Visible = false;
            }

        }

        /// <summary>
        /// A right-click on a data row (header row -1 is ignored) opens a one-item Delete menu. A
        /// click on the row header (column -1) is mapped to column 0. The current cell moves to the
        /// clicked row only when no rows are selected, so an existing selection keeps deciding
        /// which row Delete acts on. A new menu is built on every click.
        /// </summary>
        private void ReferenceDataGrid_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridView referenceGrid = (DataGridView)sender;
            if (e.RowIndex != -1 && e.Button == MouseButtons.Right)
            {
                int selectedColumn = (e.ColumnIndex == -1 ? 0 : e.ColumnIndex);
                if (referenceGrid.SelectedRows.Count==0)
                    referenceGrid.CurrentCell = referenceGrid.Rows[e.RowIndex].Cells[selectedColumn];

                // Cursor.Position is in screen coordinates. Show(control, point) expects a point
                // relative to the grid, so it is converted first.
                Point location = referenceGrid.PointToClient(Cursor.Position);

                ContextMenuStrip cm = new ContextMenuStrip
                {
                    Items = 
                    {
                        new ToolStripMenuItem(Utils.AppLabel("Delete", "136"), null, MenuDeleteReferenceHandler, referenceGrid.Tag.ToString()),
                    }
                };
                // The menu item is named with the grid's Tag, which MenuDeleteReferenceHandler
                // reads back as the row index.
                cm.Show(referenceGrid, location);
            }
        }

        /// <summary>
        /// When a reference row is entered from a different inspection row,
        /// CheckAllRequiredItemsFilled must pass. If it fails, the method returns before
        /// currentInspectionRow and currentReferenceRow are updated.
        /// </summary>
        private void ReferenceDataGrid_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView referenceGrid = (DataGridView)sender;

            if (currentInspectionRow != Convert.ToInt32(referenceGrid.Tag))
            {
                if (!CheckAllRequiredItemsFilled())
                    return;
            }

            currentInspectionRow = Convert.ToInt32(referenceGrid.Tag);
            // currentReferenceRow is indexed by inspection row and stores the last grid row
            // entered in that inspection's reference grid.
            currentReferenceRow[currentInspectionRow] = e.RowIndex;
        }

        private void ReferenceDataGrid_RowLeave(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView referenceGrid = (DataGridView)sender;
            currentInspectionRow = Convert.ToInt32(referenceGrid.Tag);
            // Commits any pending cell edit before the row is left, so the edited value is in the
            // grid before another row becomes current.
            referenceGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        /// <summary>
        /// Adds an empty inspection row at the end and opens its subject combo. Nothing happens if
        /// panels and records are out of step, or if the last record's Id is still -1 or lower. So
        /// a new row can only be added after the previous last row has an Id above -1.
        /// </summary>
        private void AddInspectionButton_Click(object sender, EventArgs e)
        {
            if (inspectionPanel.Count != inspections.Count) return;
            if (inspections[inspections.Count - 1].Id <= -1) return;

            // Change tracking is switched off while the new row's controls are built and focused,
            // and switched back on at the end.
            registerInspectionChanges = false;

            // The index passed equals the current count, so the record is appended. The lines
            // below take inspectionPanel.Count - 1 as the index of the row just created.
            CreateInspectionRecord(inspections.Count, null);

            // Resumes layout on the tab page without forcing an immediate layout pass.
            CurrentInspectionTabPage.ResumeLayout(false);

            // The text box is focused before the combo, so SubjectTextBox_Enter runs for the new
            // row and currentInspectionRow points at it.
            SubjectTextBox[inspectionPanel.Count - 1].Focus();

            SubjectComboBox[inspectionPanel.Count - 1].Visible = true;
            SubjectComboBox[inspectionPanel.Count - 1].Focus();

            registerInspectionChanges = true;
        }

        /// <summary>
        /// Shows one open-file button per grid, found by the grid's Tag, over column 1 of a row
        /// that has a ReferenceId and a non-empty AttachedFileName. Anywhere else, the button is
        /// hidden. The button is square, as tall as the cell, and sits 3 pixels in from the cell's
        /// right edge. For example, a cell at X=100 that is 200 wide and 20 high puts a 20x20
        /// button at X=277.
        /// </summary>
        private void ReferenceDataGrid_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridView referenceGrid = (DataGridView)sender;
            int dataGridId = Convert.ToInt32(referenceGrid.Tag);

            if (e.RowIndex > -1 && e.ColumnIndex > -1 && e.ColumnIndex == 1 && referenceGrid.Rows[e.RowIndex].Cells["ReferenceId"].Value != null)
            {
                Rectangle myRectangle = referenceGrid.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, true);
                int iconSize = myRectangle.Height;

                if (referenceGrid.Rows[e.RowIndex].Cells["AttachedFileName"].Value != null && referenceGrid.Rows[e.RowIndex].Cells["AttachedFileName"].Value.ToString() != "")
                {
                    ReferenceLinkedFileOpenButton[dataGridId].Location = new Point(myRectangle.X + myRectangle.Width - iconSize - 3, myRectangle.Y);
                    ReferenceLinkedFileOpenButton[dataGridId].Size = new Size(iconSize, iconSize);
                    // The Tag takes the form "gridIndex_rowIndex", for example "2_5".
                    // ReferenceLinkedFileOpenButton_ButtonClick splits it on the underscore.
                    ReferenceLinkedFileOpenButton[dataGridId].Tag = dataGridId.ToString() + "_" + e.RowIndex.ToString();
                    ReferenceLinkedFileOpenButton[dataGridId].Visible = true;
                }
                else
                    ReferenceLinkedFileOpenButton[dataGridId].Visible = false;
            }
            else
                ReferenceLinkedFileOpenButton[dataGridId].Visible = false;
        }

        /// <summary>
        /// Reads back the grid and row from the button's Tag and loads that reference's attached
        /// file from the database. It writes the file's bytes to a temporary path and opens it with
        /// Process.Start. A null file, an empty temporary name or missing bytes end the method
        /// without any message.
        /// </summary>
        private void ReferenceLinkedFileOpenButton_ButtonClick(object sender, EventArgs e)
        {
            Button button = (Button)sender;

            string[] tag = button.Tag.ToString().Split('_');
            currentInspectionRow = Convert.ToInt32(tag[0]);
            int rowId = Convert.ToInt32(tag[1]);

            AttachedFileType attachedFile = DBHandler.getReferenceAttachedFile((int)ReferenceDataGrid[currentInspectionRow].Rows[rowId].Cells["ReferenceId"].Value);
            if (attachedFile == null) return;

            string attachedFileTemp = Utils.TempFileName(attachedFile.FileName);
            if (attachedFileTemp != "" && attachedFile.FileObject != null)
            {
                FileStream fileStream = new FileStream(attachedFileTemp, FileMode.Create);
                fileStream.Write(attachedFile.FileObject, 0, attachedFile.FileObject.Length);
                fileStream.Close();

                try
                {
                    // Starting a process on a file path opens the file with the application
                    // associated with its extension. If that fails, message 122 is shown instead.
                    Process.Start(attachedFileTemp);
                }
                catch (Exception)
                {
                    MessageBox.Show(Utils.AppMessage("122"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }

        }

        /// <summary>
        /// Shows the row's photo in LargePhotoPanel. An image that fits the client area keeps its
        /// own size. A larger image is scaled to fill the client height or width while keeping its
        /// aspect ratio.
        /// </summary>
        private void photoImage_Click(object sender, EventArgs e)
        {
            PictureBox photoImage = (PictureBox)sender;

            currentInspectionRow = Convert.ToInt32(photoImage.Tag);
            if (PhotoImage[currentInspectionRow].Image != null)
            {
                LargePhotoImage.Image = PhotoImage[currentInspectionRow].Image;

                if (LargePhotoImage.Image.Width <= ClientSize.Width && LargePhotoImage.Image.Height <= ClientSize.Height)
                {
                    LargePhotoPanel.Width = LargePhotoImage.Image.Width;
                    LargePhotoPanel.Height = LargePhotoImage.Image.Height;
                }
                else
                {
                    double imageRatio = (double)LargePhotoImage.Image.Width / (double)LargePhotoImage.Image.Height;
                    double screenRatio = (double)ClientSize.Width / (double)ClientSize.Height;

                    // Worked example with a 1000x800 client (ratio 1.25). A 2000x1000 image (ratio
                    // 2.0) is wider than the client and its ratio is larger, so it takes the else
                    // branch and becomes 1000x500. A 1200x1200 image (ratio 1.0) takes this branch
                    // and becomes 800x800.
                    if (LargePhotoImage.Image.Width <= ClientSize.Width || imageRatio <= screenRatio)
                    {
                        LargePhotoPanel.Height = ClientSize.Height;
                        LargePhotoPanel.Width = (int)(LargePhotoPanel.Height * imageRatio);
                    }
                    else if (LargePhotoImage.Image.Height <= ClientSize.Height || imageRatio > screenRatio)
                    {
                        LargePhotoPanel.Width = ClientSize.Width;
                        LargePhotoPanel.Height = (int)(LargePhotoPanel.Width / imageRatio);
                    }
                }

                // Centres the panel. A dimension that is at least as large as the client's is
                // placed at 1 instead. For example, an 800-wide panel in a 1000-wide client gets
                // Left = 100.
                LargePhotoPanel.Left = (ClientSize.Width <= LargePhotoPanel.Width) ? 1 : (ClientSize.Width - LargePhotoPanel.Width) / 2;
                LargePhotoPanel.Top = (ClientSize.Height <= LargePhotoPanel.Height) ? 1 : (ClientSize.Height - LargePhotoPanel.Height) / 2;

                LargePhotoPanel.Visible = true;
                LargePhotoPanel.BringToFront();
            }
        }

        /// <summary>
        /// Shows the remove and attach buttons over the row's photo control,
        /// inspectionPanel[row][7], at 50 and 25 pixels in from its right edge. Both buttons are
        /// tagged "Photo_row". Remove appears only when an image exists, and the attach tooltip
        /// then reads "Replace linked file...". Attach appears only for a row with an Id and a
        /// subject above -1 and a non-empty finding. Otherwise its visibility is left as it was.
        /// </summary>
        private void photoImage_MouseEnter(object sender, EventArgs e)
        {
            PictureBox photoImage = (PictureBox)sender;
            int inspectionRow = Convert.ToInt32(photoImage.Tag);

            //Attached file exists
            if (PhotoImage[inspectionRow].Image != null)
            {
                AttachedFileRemoveButton.Location = new Point(inspectionPanel[inspectionRow][7].Left + inspectionPanel[inspectionRow][7].Width - 50, inspectionPanel[inspectionRow][7].Top + 2);
                AttachedFileRemoveButton.Tag = "Photo_" + inspectionRow.ToString();
                AttachedFileRemoveButton.Visible = true;

                ToolTip1.SetToolTip(AttachedFileAttachButton, Utils.AppLabel("Replace linked file...", "202"));
            }
            else
            {
                AttachedFileRemoveButton.Visible = false;
                ToolTip1.SetToolTip(AttachedFileAttachButton, Utils.AppLabel("Attach photo...", "201"));
            }

            //Attach option
            if (inspections[inspectionRow].Id > -1 && inspections[inspectionRow].SubjectId > -1 && !(inspections[inspectionRow].Finding.Length < 1))
            {
                AttachedFileAttachButton.Location = new Point(inspectionPanel[inspectionRow][7].Left + inspectionPanel[inspectionRow][7].Width - 25, inspectionPanel[inspectionRow][7].Top + 2);
                AttachedFileAttachButton.Tag = "Photo_" + inspectionRow.ToString();
                AttachedFileAttachButton.Visible = true;
            }
        }

        /// <summary>
        /// Leave is also raised when the pointer moves onto another control that covers the
        /// picture. The buttons are hidden only when the cursor is really outside the picture box's
        /// client rectangle.
        /// </summary>
        private void photoImage_MouseLeave(object sender, EventArgs e)
        {
            PictureBox photoImage = (PictureBox)sender;
            var pos = photoImage.PointToClient(Cursor.Position);
            if (!photoImage.ClientRectangle.Contains(pos))
            {
                AttachedFileAttachButton.Visible = false;
                AttachedFileRemoveButton.Visible = false;
            }
        }

        /// <summary>
        /// The row index is not reassigned here. The combo used is the one at currentInspectionRow,
        /// which SubjectTextBox_Enter sets when the box gains focus.
        /// </summary>
        private void SubjectTextBox_Click(object sender, EventArgs e)
        {
            TextBox subjectTextbox = (TextBox)sender;

            if (currentInspectionRow != Convert.ToInt32(subjectTextbox.Tag))
            {
                if (!CheckAllRequiredItemsFilled())
                    return;
            }

            // A click while the combo is open closes it, so repeated clicks toggle the list.
            if (SubjectComboBox[currentInspectionRow].Visible)
            { 
                SubjectComboBox[currentInspectionRow].Visible = false;
                return;
            }

            if (DefaultItemValues())
            {

                subjectsComboAct = false;
                FillSubjectsComboBox(currentInspectionRow);

                int subjectId = -1;
                if (inspections != null && inspections.Count > currentInspectionRow)
                    subjectId = inspections[currentInspectionRow].SubjectId;
                SubjectComboBox[currentInspectionRow].SelectedValue = subjectId;

                SubjectComboBox[currentInspectionRow].Visible = true;
                SubjectComboBox[currentInspectionRow].Focus();

                subjectsComboAct = true;
            }

        }

        /// <summary>
        /// previousInspectionRow keeps the row being left, and currentInspectionRow is switched to
        /// this box's row before CheckAllRequiredItemsFilled runs. That check runs only when the
        /// row actually changes.
        /// </summary>
        private void SubjectTextBox_Enter(object sender, EventArgs e)
        {
            TextBox subjectTextbox = (TextBox)sender;

            previousInspectionRow = currentInspectionRow;
            currentInspectionRow = Convert.ToInt32(subjectTextbox.Tag);
            if (currentInspectionRow != previousInspectionRow)
            {
                if (!CheckAllRequiredItemsFilled())
                    return;
            }

            currentInspectionRow = Convert.ToInt32(subjectTextbox.Tag);
        }

        /// <summary>
        /// Click first applies the row-change check, then the subject-then-finding rule. The
        /// finding is tested through the rich text box's text rather than the record. After that, a
        /// click toggles the action-by combo, which is refilled and preselected each time it opens.
        /// </summary>
        private void actionByTextBox_Click(object sender, EventArgs e)
        {
            TextBox actionByTextBox = (TextBox)sender;

            previousInspectionRow = currentInspectionRow;
            currentInspectionRow = Convert.ToInt32(actionByTextBox.Tag);
            if (currentInspectionRow != previousInspectionRow)
            {
                if (!CheckAllRequiredItemsFilled())
                    return;
            }

            if (inspections[currentInspectionRow].SubjectId == -1)
            { 
                SubjectTextBox[currentInspectionRow].Focus();
                return;
            }

            if (FindingRichTextBox[currentInspectionRow].RichTextBox.Text == "")
            {
                FindingRichTextBox[currentInspectionRow].Focus();
                return;
            }

            if (ActionByComboBox[currentInspectionRow].Visible)
            {
                ActionByComboBox[currentInspectionRow].Visible = false;
                return;
            }

            int actionById = -1;
            if (inspections != null && inspections.Count > currentInspectionRow)
                actionById = inspections[currentInspectionRow].ActionById;

            actionByComboAct = false;
            FillActionByComboBox(currentInspectionRow);
            ActionByComboBox[currentInspectionRow].SelectedValue = actionById;

            ActionByComboBox[currentInspectionRow].Visible = true;
            ActionByComboBox[currentInspectionRow].Focus();

            actionByComboAct = true;
        }

        /// <summary>
        /// On focus, the row-change check runs, and focus is sent to the subject or the finding
        /// while either is missing. This stops the user tabbing into action-by too early.
        /// </summary>
        private void actionByTextBox_Enter(object sender, EventArgs e)
        {
            TextBox actionByTextBox = (TextBox)sender;

            previousInspectionRow = currentInspectionRow;
            currentInspectionRow = Convert.ToInt32(actionByTextBox.Tag);
            if (currentInspectionRow != previousInspectionRow)
            {
                if (!CheckAllRequiredItemsFilled())
                    return;
            }

            if (inspections[currentInspectionRow].SubjectId == -1)
            {
                SubjectTextBox[currentInspectionRow].Focus();
                return;
            }

            if (FindingRichTextBox[currentInspectionRow].RichTextBox.Text == "")
            {
                FindingRichTextBox[currentInspectionRow].RichTextBox.Focus();
                return;
            }
        }

        /// <summary>
        /// Follows the same pattern as actionByTextBox_Click for the priority combo: row check,
        /// subject and finding rule, toggle, then refill and preselect the stored PriorityId, with
        /// -1 when there is no record.
        /// </summary>
        private void priorityTextBox_Click(object sender, EventArgs e)
        {
            TextBox priorityTextBox = (TextBox)sender;

            previousInspectionRow = currentInspectionRow;
            currentInspectionRow = Convert.ToInt32(priorityTextBox.Tag);
            if (currentInspectionRow != previousInspectionRow)
            {
                if (!CheckAllRequiredItemsFilled())
                    return;
            }

            if (inspections[currentInspectionRow].SubjectId == -1)
            {
                SubjectTextBox[currentInspectionRow].Focus();
                return;
            }

            if (FindingRichTextBox[currentInspectionRow].RichTextBox.Text == "")
            {
                FindingRichTextBox[currentInspectionRow].RichTextBox.Focus();
                return;
            }

            if (PriorityComboBox[currentInspectionRow].Visible)
            {
                PriorityComboBox[currentInspectionRow].Visible = false;
                return;
            }

            int priorityId = -1;
            if (inspections != null && inspections.Count > currentInspectionRow)
                priorityId = inspections[currentInspectionRow].PriorityId;

            priorityComboAct = false;
            FillPriorityComboBox(currentInspectionRow);
            PriorityComboBox[currentInspectionRow].SelectedValue = priorityId;

            PriorityComboBox[currentInspectionRow].Visible = true;
            PriorityComboBox[currentInspectionRow].Focus();

            priorityComboAct = true;
        }

        /// <summary>
        /// Applies the same focus guard as actionByTextBox_Enter, so priority cannot be reached
        /// before a subject and a finding exist.
        /// </summary>
        private void priorityTextBox_Enter(object sender, EventArgs e)
        {
            TextBox priorityTextBox = (TextBox)sender;


            previousInspectionRow = currentInspectionRow;
            currentInspectionRow = Convert.ToInt32(priorityTextBox.Tag);
            if (currentInspectionRow != previousInspectionRow)
            {
                if (!CheckAllRequiredItemsFilled())
                    return;
            }

            if (inspections[currentInspectionRow].SubjectId == -1)
            {
                SubjectTextBox[currentInspectionRow].Focus();
                return;
            }

            if (FindingRichTextBox[currentInspectionRow].RichTextBox.Text == "")
            {
                FindingRichTextBox[currentInspectionRow].Focus();
                return;
            }
        }

        /// <summary>
        /// Uses the same toggle pattern for the status combo. The list is not refilled, and
        /// NoAction is preselected when the row has no record.
        /// </summary>
        private void statusTextBox_Click(object sender, EventArgs e)
        {
            TextBox statusTextBox = (TextBox)sender;

            previousInspectionRow = currentInspectionRow;
            currentInspectionRow = Convert.ToInt32(statusTextBox.Tag);
            if (currentInspectionRow != previousInspectionRow)
            {
                if (!CheckAllRequiredItemsFilled())
                    return;
            }

            if (inspections[currentInspectionRow].SubjectId == -1)
            {
                SubjectTextBox[currentInspectionRow].Focus();
                return;
            }

            if (FindingRichTextBox[currentInspectionRow].RichTextBox.Text == "")
            {
                FindingRichTextBox[currentInspectionRow].Focus();
                return;
            }

            if (StatusComboBox[currentInspectionRow].Visible)
            {
                StatusComboBox[currentInspectionRow].Visible = false;
                return;
            }

            StatusType status = StatusType.NoAction;
            if (inspections != null && inspections.Count > currentInspectionRow)
                status = inspections[currentInspectionRow].InspectionStatus;

            statusComboAct = false;
            StatusComboBox[currentInspectionRow].SelectedValue = status;

            StatusComboBox[currentInspectionRow].Visible = true;
            StatusComboBox[currentInspectionRow].Focus();

            statusComboAct = true;
        }

        /// <summary>
        /// Applies the same focus guard as the other Enter handlers, so status cannot be reached
        /// before a subject and a finding exist.
        /// </summary>
        private void statusTextBox_Enter(object sender, EventArgs e)
        {
            TextBox statusTextBox = (TextBox)sender;

            previousInspectionRow = currentInspectionRow;
            currentInspectionRow = Convert.ToInt32(statusTextBox.Tag);
            if (currentInspectionRow != previousInspectionRow)
            {
                if (!CheckAllRequiredItemsFilled())
                    return;
            }

            if (inspections[currentInspectionRow].SubjectId == -1)
            {
                SubjectTextBox[currentInspectionRow].Focus();
                return;
            }

            if (FindingRichTextBox[currentInspectionRow].RichTextBox.Text == "")
            {
                FindingRichTextBox[currentInspectionRow].Focus();
                return;
            }
        }

        /// <summary>
        /// The menu item's Name holds the inspection row index to delete.
        /// </summary>
        private void MenuDeleteInspectionHandler(object sender, EventArgs e)
        {
            currentInspectionRow = Convert.ToInt32((sender as ToolStripMenuItem).Name);
            deleteInspection(currentInspectionRow);
        }

        /// <summary>
        /// This shared Leave handler hides whichever editing combo loses focus. It is what closes
        /// the drop-downs that the handlers above open.
        /// </summary>
        private void aComboBox_Leave(object sender, EventArgs e)
        {
            ComboBox aComboBox = (ComboBox)sender;
            aComboBox.Visible = false;
        }

        /// <summary>
        /// The clicked item's text is parsed as a whole number, so a non-numeric item text would
        /// throw. Size 8 is stored as 8.25, the usual Windows Forms default size. Previous
        /// inspections are reloaded only when a database connection exists, so their display picks
        /// up the new font.
        /// </summary>
        private void FontSizeButton_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            Globals.CurrentFontSize = Convert.ToInt32(e.ClickedItem.Text);
            if (Globals.CurrentFontSize == 8.0)
                Globals.CurrentFontSize = 8.25f;

            SetFont();
            if (DBHandler.isConnectedToDB())
                FillPreviousInspectionsData();
        }

        private void ReportButton_Click(object sender, EventArgs e)
        {
            // The calendar flag is cleared before the report is produced.
            showCalendar = false;
            produceReport();
        }

        private void AuditTrailButton_Click(object sender, EventArgs e)
        {
            showCalendar = false;
            // The audit trail opens as a modal dialog, so the main form waits until it closes.
            AuditTrailForm auditTrailForm = new AuditTrailForm();
            auditTrailForm.ShowDialog();
        }

        /// <summary>
        /// For data rows in columns 2 and 3, only the cell content is painted (no background or
        /// border). Image 0 or 1 from PDFFileImageList is then drawn at the cell's top-left corner.
        /// Handled stops the default painting for those cells.
        /// </summary>
        private void HistoryDataGrid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex == 2 && e.RowIndex > -1)
            {
                e.PaintContent(e.CellBounds);
                e.Graphics.DrawImage(PDFFileImageList.Images[0], e.CellBounds.Location);
                e.Handled = true;
            }
            else if (e.ColumnIndex == 3 && e.RowIndex > -1)
            {
                e.PaintContent(e.CellBounds);
                e.Graphics.DrawImage(PDFFileImageList.Images[1], e.CellBounds.Location);
                e.Handled = true;
            }
        }
    }
}
