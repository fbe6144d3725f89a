/*
 * Backs the per-row inspection editors of the main form. Each inspection row owns one control in
 * each of many parallel lists (RefNoTextBox, SubjectComboBox, FindingRichTextBox,
 * ReferenceDataGrid, PriorityComboBox and others), and every control's Tag holds that row's index.
 * The event handlers read the Tag into currentInspectionRow, copy the chosen value into
 * inspections[row] and call CheckStoreInspection. CheckStoreInspection inserts a row that has no
 * Id yet as soon as it has a subject, and otherwise updates the existing record through DBHandler.
 * Combo boxes are bound to a Dictionary wrapped in a BindingSource, and the referenceComboAct,
 * subjectsComboAct, actionByComboAct, priorityComboAct, statusComboAct and statusPrevComboAct
 * flags decide whether a selection change writes any data. Previous inspections share one
 * StatusPrevComboBox over PreviousInspectionsDataGrid, which also keeps
 * allInspectionStatusPerMonth in step.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Linq;
using System.Management;
using System.Windows.Forms;
using static SIR.SIRTypes;

namespace SIR
{
    public partial class MainForm : Form
    {
        #region FindingRichTextBox events
        /// <summary>
        /// Runs when a finding box gets focus. It reads the row index from the box's Tag, checks
        /// the row the user is leaving, and takes an RTF snapshot that the Leave and TextChanged
        /// handlers compare against.
        /// </summary>
        private void FindingRichTextBox_Enter(object sender, EventArgs e)
        {
            RichTextBoxExtended.RichTextBoxExtended rtb = (RichTextBoxExtended.RichTextBoxExtended)sender;
            // The row that was current before this box got focus is kept, so the required-items
            // check below runs only when the user really moves to another row.
            previousInspectionRow = currentInspectionRow;
            currentInspectionRow = System.Int32.Parse(rtb.Tag.ToString());
            // When moving to another row while required items are still missing, it returns before
            // taking the snapshot.
            if (currentInspectionRow != previousInspectionRow && CheckAllRequiredItemsFilled() == false)
            {
                return;
            }
            // A row without a chosen subject (SubjectId -1) cannot be stored, so focus moves to
            // its subject box instead of letting a finding be typed first.
            if (inspections[currentInspectionRow].SubjectId == -1)
            {
                SubjectTextBox[currentInspectionRow].Focus();
                return;
            }
            // The snapshot is the RTF markup rather than the plain text, so a change of formatting
            // alone also counts as a change.
            origFindingText = rtb.RichTextBox.Rtf;
        }

        /// <summary>
        /// When the box loses focus, the finding is stored only if change tracking is on and the
        /// RTF differs from the snapshot taken on Enter. CheckStoreInspection then inserts or
        /// updates the row, or does nothing while the row still has no subject.
        /// </summary>
        private void FindingRichTextBox_Leave(object sender, EventArgs e)
        {
            RichTextBoxExtended.RichTextBoxExtended richtb = (RichTextBoxExtended.RichTextBoxExtended)sender;
            int rowNum;

            rowNum = int.Parse(richtb.Tag.ToString());
            if (registerInspectionChanges)
            {
                if (richtb.RichTextBox.Rtf != origFindingText)
                {
                    inspections[rowNum].Finding = richtb.RichTextBox.Rtf;
                    CheckStoreInspection(rowNum);
                }
            }
        }

        /// <summary>
        /// Toggles the formatting toolbar of a row's finding box. Panel index 2 of the row's
        /// inspection panel holds the finding box.
        /// </summary>
        private void FindingRichTextBox_DoubleClick(object sender, EventArgs e)
        {
            // The sender is the inner RichTextBox of the row's finding box.
            RichTextBoxExtended.RichTextBoxExtended richtb = FindingRichTextBox.First(f => f.RichTextBox == sender);
            currentInspectionRow = System.Int32.Parse(richtb.Tag.ToString());

            if (richtb.Toolbar.Visible == true)
            {
                richtb.Toolbar.Visible = false;
                // Hiding the toolbar shrinks the panel back to its minimum height.
                inspectionPanel[currentInspectionRow][2].Height = inspectionPanel[currentInspectionRow][2].MinimumSize.Height;
            }
            else
            {
                richtb.Toolbar.Visible = true;
                // Showing the toolbar grows the panel to at least 400 pixels, so a height of 250
                // becomes 400 and a height of 500 is left as it is.
                if (inspectionPanel[currentInspectionRow][2].Height < 400) { inspectionPanel[currentInspectionRow][2].Height = 400; }
            }
        }

        /// <summary>
        /// Only raises inspectionChangesExist and stores nothing. CheckStoreInspection clears the
        /// flag again after a successful insert or update.
        /// </summary>
        private void FindingRichTextBox_RichTextBox_TextChanged(object sender, EventArgs e)
        {
            RichTextBox rtb = (RichTextBox)sender;
            if (registerInspectionChanges == true && rtb.Rtf != origFindingText)
            {
                inspectionChangesExist = true;
            }
        }

        #endregion

        private void RACancelButton_Click(object sender, EventArgs e)
        {
            InspectionTabControl.Visible = false;
        }

        #region Reference Documents
        /// <summary>
        /// Places the row's reference combo exactly over the clicked cell of the reference grid and
        /// fills it with the references the user may choose. Only column 0 of a data row reacts;
        /// header clicks (rowIndex -1) and other columns are ignored.
        /// </summary>
        private void displayReferenceCombo(DataGridView dg, int rowIndex, int columnIndex)
        {
            System.Drawing.Rectangle r;
            currentInspectionRow = Convert.ToInt32(dg.Tag);
            if (rowIndex >= 0 && columnIndex == 0)
            {
                // Remembers which grid row is being edited, so that UpdateInspReference writes the
                // chosen reference into that same row.
                currentReferenceRow[currentInspectionRow] = rowIndex;
                Dictionary<string, int> sourceName = new Dictionary<string, int>();

                // Cleared while the combo is moved and rebound, so the SelectedIndexChanged events
                // raised by setting DataSource do not store anything; it is set back to true once
                // the combo is shown.
                referenceComboAct = false;
                // GetCellDisplayRectangle is relative to the grid, so the grid's Left and Top are
                // added to turn it into the coordinates of the grid's container.
                r = dg.GetCellDisplayRectangle(columnIndex, rowIndex, true);
                ReferenceComboBox[currentInspectionRow].Left = dg.Left + r.Left;
                ReferenceComboBox[currentInspectionRow].Top = dg.Top + r.Top;
                ReferenceComboBox[currentInspectionRow].Width = r.Width;
                ReferenceComboBox[currentInspectionRow].Height = r.Height;

                // For a row already linked to a reference, that reference is left out of the
                // exclusion list so it stays selectable. Example: inspection 12 links references 3
                // and 5 and the row holding 5 is clicked; the subquery then yields only 3, so the
                // list shows 5 together with every reference not yet linked.
                string condition = "";
                if (dg.Rows[rowIndex].Cells["Id"].Value != null)
                {
                    int selectedRefId = Convert.ToInt32(dg.Rows[rowIndex].Cells["ReferenceId"].Value);
                    if (selectedRefId != -1)
                        condition = " AND ReferenceId <> " + selectedRefId;
                }
                // The filter is assembled from integer Ids only, and the subquery returns the
                // references already attached to this inspection.
                Collection<ReferenceType> references = DBHandler.readReferences(" Id NOT IN " +
                    "   (SELECT ReferenceId " +
                      "      FROM InspectionReferences " +
                     "     WHERE InspectionId=" + inspections[currentInspectionRow].Id + condition + ")");

                // Reference codes become dictionary keys, so two references with the same code
                // would make Add throw.
                for (int i = 0; i < references.Count; i++)
                {
                    sourceName.Add(references[i].ReferenceCode, references[i].Id);
                }

                // With no references left, the combo is emptied (a BindingSource over an empty
                // dictionary throws under Mono).
                if (references.Count > 0)
                {
                    // The combo displays the code (Key) and its SelectedItem carries the reference
                    // Id (Value).
                    ReferenceComboBox[currentInspectionRow].DisplayMember = "Key";
                    ReferenceComboBox[currentInspectionRow].ValueMember = "Value";
                    ReferenceComboBox[currentInspectionRow].DataSource = new BindingSource(sourceName, null);
                }
                else
                    ReferenceComboBox[currentInspectionRow].DataSource = null;

                // It is made visible, brought to the front and focused before the flag is set
                // again, so only selections the user makes from now on update the grid.
                ReferenceComboBox[currentInspectionRow].Visible = true;
                ReferenceComboBox[currentInspectionRow].BringToFront();
                ReferenceComboBox[currentInspectionRow].Focus();
                referenceComboAct = true;
            }
        }

        /// <summary>
        /// Writes the chosen reference into grid row currentReferenceRow[currentInspectionRow]. An
        /// empty InspectionId cell marks a row that is not in the database yet, so a new
        /// inspection-reference link is inserted. Otherwise the existing link is updated to point
        /// at the new reference.
        /// </summary>
        private void UpdateInspReference(int referenceId, string referenceName)
        {
            int newId = 0, lastModified = 0;
            // We find out if any other physical file is attached to the selected reference. 
            // If yes, use its file name in the grid.
            ReferenceType reference = DBHandler.getReference(referenceId, "");
            // When the chosen reference already has an attached file, its file name is shown in
            // the row. A null or empty result leaves the cell as it was.
            if (reference != null && reference.AttachedFileName != "")
            {
                ReferenceDataGrid[currentInspectionRow].Rows[currentReferenceRow[currentInspectionRow]].Cells["AttachedFileName"].Value
                 = reference.AttachedFileName;
            }
            if (ReferenceDataGrid[currentInspectionRow].Rows[currentReferenceRow[currentInspectionRow]].Cells["InspectionId"].Value == null)
            {
                // The insert returns the new link's Id and its LastModified value, which are kept
                // in hidden cells for later updates.
                DBHandler.insertInspectionReference(inspections[currentInspectionRow].Id, referenceId, out newId, out lastModified);
                ReferenceDataGrid[currentInspectionRow].Rows[currentReferenceRow[currentInspectionRow]].Cells["ReferenceId"].Value = referenceId;
                ReferenceDataGrid[currentInspectionRow].Rows[currentReferenceRow[currentInspectionRow]].Cells["ReferenceName"].Value = referenceName;
                ReferenceDataGrid[currentInspectionRow].Rows[currentReferenceRow[currentInspectionRow]].Cells["InspectionId"].Value = inspections[currentInspectionRow].Id;
                ReferenceDataGrid[currentInspectionRow].Rows[currentReferenceRow[currentInspectionRow]].Cells["Id"].Value = newId;
                ReferenceDataGrid[currentInspectionRow].Rows[currentReferenceRow[currentInspectionRow]].Cells["LastModified"].Value = lastModified;
                // RowChanged "False" marks the row as matching the database.
                ReferenceDataGrid[currentInspectionRow].Rows[currentReferenceRow[currentInspectionRow]].Cells["RowChanged"].Value = "False";
                // Making ReferenceName the current cell and then signalling dirty followed by
                // clean makes the grid take up the values written in code.
                ReferenceDataGrid[currentInspectionRow].CurrentCell = ReferenceDataGrid[currentInspectionRow].Rows[currentReferenceRow[currentInspectionRow]].Cells["ReferenceName"];
                ReferenceDataGrid[currentInspectionRow].NotifyCurrentCellDirty(true);
                ReferenceDataGrid[currentInspectionRow].NotifyCurrentCellDirty(false);

                // When the edited row was the last one, an empty row is appended so another
                // reference can be added. For example, with 3 rows and row 2 edited, a row is
                // inserted at index 3.
                int rowsN = ReferenceDataGrid[currentInspectionRow].Rows.Count;
                if (currentReferenceRow[currentInspectionRow] == rowsN - 1)
                { //Add a new row at the bottom of the grid
                    ReferenceDataGrid[currentInspectionRow].Rows.Insert(rowsN);
                }
            }
            else
            {
                if (ReferenceDataGrid[currentInspectionRow].Rows[currentReferenceRow[currentInspectionRow]].Cells["InspectionId"].Value != null)
                {
                    InspectionReferenceType insRefToUpdate;
                    // The update record is built from the row's own Id, InspectionId and
                    // LastModified cells together with the newly chosen reference Id and name.
                    insRefToUpdate = new InspectionReferenceType(
                                    Convert.ToInt32(ReferenceDataGrid[currentInspectionRow].Rows[currentReferenceRow[currentInspectionRow]].Cells["Id"].Value),
                                    Convert.ToInt32(ReferenceDataGrid[currentInspectionRow].Rows[currentReferenceRow[currentInspectionRow]].Cells["InspectionId"].Value),
                                    referenceId,
                                    referenceName,
                                    "",
                                    Convert.ToInt32(ReferenceDataGrid[currentInspectionRow].Rows[currentReferenceRow[currentInspectionRow]].Cells["LastModified"].Value),
                                    null);
                    DBHandler.updateInspectionReference(insRefToUpdate, out newId);
                    ReferenceDataGrid[currentInspectionRow].Rows[currentReferenceRow[currentInspectionRow]].Cells["ReferenceId"].Value = referenceId;
                    ReferenceDataGrid[currentInspectionRow].Rows[currentReferenceRow[currentInspectionRow]].Cells["ReferenceName"].Value = referenceName;
                    // The value returned through newId is stored as the row's LastModified, so the
                    // next update of this row sends it back.
                    ReferenceDataGrid[currentInspectionRow].Rows[currentReferenceRow[currentInspectionRow]].Cells["LastModified"].Value = newId;
                    ReferenceDataGrid[currentInspectionRow].Rows[currentReferenceRow[currentInspectionRow]].Cells["RowChanged"].Value = "False";
                    ReferenceDataGrid[currentInspectionRow].NotifyCurrentCellDirty(true);
                    ReferenceDataGrid[currentInspectionRow].NotifyCurrentCellDirty(false);
                }
            }
        }

        /// <summary>
        /// Applies the reference picked in a row's reference combo and then hides the combo. The
        /// Tag gives the inspection row, and the grid row comes from currentReferenceRow set in
        /// displayReferenceCombo.
        /// </summary>
        private void ReferenceComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            currentInspectionRow = Convert.ToInt32(cb.Tag);
            // Ignores selections raised while displayReferenceCombo rebinds the combo, and those of
            // a combo already left (hidden), which Mono raises when it puts the shown text back on
            // losing focus.
            if (referenceComboAct == true && cb.Visible)
            {
                KeyValuePair<string, int> newSelectedValue = new KeyValuePair<string, int>("", -1);
                newSelectedValue = (KeyValuePair<string, int>)cb.SelectedItem;
                // The chosen code is kept as the reference name before the grid is updated.
                referenceNameTextOrig = newSelectedValue.Key;
                UpdateInspReference(newSelectedValue.Value, newSelectedValue.Key);
                ReferenceComboBox[currentInspectionRow].Visible = false;
            }
        }
        #endregion

        #region Inspection functions

        /// <summary>
        /// Deletes the inspection at the given row after the user confirms, and returns true only
        /// when the row was removed. In update-only mode it shows message 79 and returns false
        /// without asking.
        /// </summary>
        private bool deleteInspection(int currInspectionRow)
        {
            if (inspectionsUpdateOnly == true)
            {
                MessageBox.Show(
                  Utils.AppMessage("79"),
                  Utils.AppMessage("SIR"),
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Information);
                return false;
            }

            if (
                  (MessageBox.Show(
                    string.Format(Utils.AppMessage("78"), RefNoTextBox[currInspectionRow].Text),
                    Utils.AppMessage("SIR"),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question))
                == DialogResult.Yes)
            {
                // Only an inspection that has a database Id is deleted from the database; a new
                // row (Id -1) leaves the list all the same.
                if (inspections[currInspectionRow].Id > -1)
                {
                    DBHandler.deleteInspection(inspections[currInspectionRow]);
                }
                inspections.RemoveAt(currInspectionRow);
                // Statistics are recomputed right after the list shrinks, before the controls are
                // removed.
                ComputeStatistics();

                // Every per-row control list must lose the same index, so that index i in each
                // list still belongs to inspections[i].
                RefNoTextBox.RemoveAt(currInspectionRow);
                SubjectComboBox.RemoveAt(currInspectionRow);
                SubjectTextBox.RemoveAt(currInspectionRow);
                FindingPanel.RemoveAt(currInspectionRow);
                FindingRichTextBox.RemoveAt(currInspectionRow);
                ReferenceDataGrid.RemoveAt(currInspectionRow);
                ReferenceComboBox.RemoveAt(currInspectionRow);
                ActionByComboBox.RemoveAt(currInspectionRow);
                ActionByTextBox.RemoveAt(currInspectionRow);
                PriorityComboBox.RemoveAt(currInspectionRow);
                PriorityTextBox.RemoveAt(currInspectionRow);
                StatusComboBox.RemoveAt(currInspectionRow);
                StatusTextBox.RemoveAt(currInspectionRow);
                PhotoImage.RemoveAt(currInspectionRow);

                inspectionPanel.RemoveAt(currInspectionRow);

                // With no rows left there is no current row (-1). When the last row was deleted,
                // the current row moves to the new last row; for example, with 3 rows and index 2
                // deleted, the count becomes 2 and the current row becomes 1. In other cases
                // currentInspectionRow is left unchanged.
                if (inspections.Count == 0)
                {
                    currentInspectionRow = -1;
                }
                else
                {
                    if (currInspectionRow >= inspections.Count)
                    { currentInspectionRow = inspections.Count - 1; }
                }

                // The remaining inspections are renumbered 1 to n in list order, and their
                // reference numbers are rebuilt and stored. For example, after the second of four
                // is deleted, the old numbers 1, 3 and 4 become 1, 2 and 3.
                for (int i = 0; i < inspections.Count; i++)
                {
                    inspections[i].InspectionNumber = i + 1;
                    inspections[i].ReferenceNumber =
                       Utils.FormatReferenceNumber(Globals.Settings.Periodicity, Globals.Settings.RefNoFormat, inspectionWorkingDate, inspections[i].InspectionNumber);
                    RefNoTextBox[i].Text = inspections[i].ReferenceNumber;
                    CheckStoreInspection(i);
                }
                // The inspection display is refilled after renumbering.
                FillInspectionData();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Stores the inspection at rowNum and returns whether the store succeeded. A rowNum of -1
        /// means no row and returns true. A row without a subject (SubjectId -1) is not stored and
        /// returns false. A row with Id -1 is inserted with its date, number, month, reference
        /// number, periodicity and default status filled in; any other row is updated.
        /// </summary>
        private bool CheckStoreInspection(int rowNum)
        {
            bool returnValue = false;
            if (rowNum > -1)
            {
                InspectionType insp = inspections[rowNum];
                if (inspections[rowNum].SubjectId > -1)
                {
                    if (inspections[rowNum].Id == -1)
                    {
                        // With weekly periodicity and weeks counted from the first full week, the
                        // stored date is recomputed from the last date of the working week through
                        // GetWeekNumber with Jan1 counting.
                        if (Globals.Settings.Periodicity == PeriodicityType.Weekly && Globals.Settings.FirstWeekStart == FirstWeekStartType.FirstFullWeek)
                        {
                            DateTime dt = Utils.GetLastDateOfWeekNumber(inspectionWorkingDate);
                            insp.InspectionDate = Utils.GetWeekNumber(dt, FirstWeekStartType.Jan1);
                        }
                        else insp.InspectionDate = inspectionWorkingDate;
                        // A new inspection takes the next free number for its date; if the highest
                        // stored number is 7, it becomes 8.
                        insp.InspectionNumber = DBHandler.getMaxInspectionNumber(insp.InspectionDate) + 1;
                        // For monthly periodicity the inspection month equals the inspection date.
                        // Otherwise it is derived from workingDateUpper.
                        if (Globals.Settings.Periodicity == PeriodicityType.Monthly)
                        {
                            insp.InspectionMonth = insp.InspectionDate;
                        }
                        else
                        {
                            insp.InspectionMonth = Utils.InspectionMonth(workingDateUpper);
                        }
                        insp.ReferenceNumber =
                          Utils.FormatReferenceNumber(Globals.Settings.Periodicity, Globals.Settings.RefNoFormat, inspectionWorkingDate, insp.InspectionNumber);
                        insp.Periodicity = Globals.Settings.Periodicity;
                        // A new inspection starts with the default status, and its status box
                        // shows the default status name once the insert succeeds.
                        insp.InspectionStatus = defaultStatusId;
                        if (DBHandler.insertInspection(ref insp) == RecordUpdateStateType.Successful)
                        {
                            inspectionChangesExist = false;
                            RefNoTextBox[rowNum].Text = insp.ReferenceNumber;
                            StatusTextBox[rowNum].Text = defaultStatusName;
                            ComputeStatistics();
                            returnValue = true;
                        }
                    }
                    else
                    {
                        if (DBHandler.updateInspection(ref insp, false) == RecordUpdateStateType.Successful)
                        {
                            inspectionChangesExist = false;
                            // Statistics are recomputed after an update only when a priority or
                            // status handler has marked a change. The flags are reset only after a
                            // successful update.
                            if (priorityChanged == true || statusChanged == true)
                            {
                                ComputeStatistics();
                                priorityChanged = false;
                                statusChanged = false;
                            }
                            returnValue = true;
                        }
                    }
                }
                // The value DBHandler may have replaced through ref is written back into the list,
                // so inspections[rowNum] holds the stored Id and numbers.
                inspections[rowNum] = insp;
            }
            else
            { returnValue = true; }

            return returnValue;
        }
        #endregion

        #region SubjectsComboBox handlers

        /// <summary>
        /// Applies a chosen subject to the row. Setting SubjectId is what lets CheckStoreInspection
        /// insert a new row (Id -1) for the first time. The combo is hidden whether or not anything
        /// was stored.
        /// </summary>
        private void SubjectComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            currentInspectionRow = Convert.ToInt32(cb.Tag);
            KeyValuePair<string, int> newSelectedValue = new KeyValuePair<string, int>("", -1);
            if (subjectsComboAct == true && cb.SelectedIndex > -1)
            {
                newSelectedValue = (KeyValuePair<string, int>)cb.SelectedItem;
                SubjectTextBox[currentInspectionRow].Text = newSelectedValue.Key;
                inspections[currentInspectionRow].SubjectId = newSelectedValue.Value;
                CheckStoreInspection(currentInspectionRow);
            }
            cb.Visible = false;
        }

        #region Subjects comboBox functions
        /// <summary>
        /// Binds the row's subject combo to all subjects, shown by name and carrying the subject
        /// Id. Subject names are keys, so a duplicate name would make Add throw.
        /// </summary>
        private void FillSubjectsComboBox(int index)
        {
            Collection<SubjectType> subjects;
            Dictionary<string, int> sourceName = new Dictionary<string, int>();

            subjects = DBHandler.readSubjects("");
            
            foreach (SubjectType so in subjects)
            {
                sourceName.Add(so.Name, so.Id);
            }

            SubjectComboBox[index].DataSource = new BindingSource(sourceName, null);
            SubjectComboBox[index].DisplayMember = "Key";
            SubjectComboBox[index].ValueMember = "Value";
        }
        #endregion
        #endregion

        #region ActionByComboBox handlers
        /// <summary>
        /// Applies the chosen responsible party to the row's ActionById, shows its name and stores
        /// the row. It does this only while actionByComboAct is set and an item is selected; the
        /// combo is hidden in every case.
        /// </summary>
        private void ActionByComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            currentInspectionRow = Convert.ToInt32(cb.Tag);
            KeyValuePair<string, int> newSelectedValue = new KeyValuePair<string, int>("", -1);
            if (actionByComboAct == true && cb.SelectedIndex > -1)
            {
                newSelectedValue = (KeyValuePair<string, int>)cb.SelectedItem;
                ActionByTextBox[currentInspectionRow].Text = newSelectedValue.Key;
                inspections[currentInspectionRow].ActionById = newSelectedValue.Value;
                CheckStoreInspection(currentInspectionRow);
            }
            cb.Visible = false;
        }

        #region ActionBy comboBox functions
        /// <summary>
        /// Binds the row's action-by combo to the entries read from DBHandler, keyed by name. When
        /// there are no entries, the combo is left unbound.
        /// </summary>
        private void FillActionByComboBox(int index)
        {
            Dictionary<string, int> sourceName = new Dictionary<string, int>();
            Collection<ActionByType> at;

            at = DBHandler.readActionBy("", "");
            if (at.Count > 0)
            {
                foreach (ActionByType a in at)
                {
                    sourceName.Add(a.Name, a.Id);
                }
                ActionByComboBox[index].DisplayMember = "Key";
                ActionByComboBox[index].ValueMember = "Value";
                ActionByComboBox[index].DataSource = new BindingSource(sourceName, null);
            }
        }
        #endregion
        #endregion

        #region PriorityComboBox handlers
        /// <summary>
        /// Colours the row's priority box with the chosen priority's BackColor, and updates the
        /// inspection only while priorityComboAct is set. The colour lookup by SelectedIndex relies
        /// on the combo listing priorities in the order FillPriorityComboBox added them; with no
        /// selection the box becomes white.
        /// </summary>
        private void PriorityComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            currentInspectionRow = Convert.ToInt32(cb.Tag);
            KeyValuePair<string, int> newSelectedValue = new KeyValuePair<string, int>("", -1);
            System.Drawing.Color myColor = Color.White;
            if (cb.SelectedIndex > -1)
            {
                newSelectedValue = (KeyValuePair<string, int>)cb.SelectedItem;
                myColor = priorities[cb.SelectedIndex].BackColor;
                if (priorityComboAct == true)
                {
                    PriorityTextBox[currentInspectionRow].Text = newSelectedValue.Key;
                    inspections[currentInspectionRow].PriorityId = newSelectedValue.Value;
                    // The critical mark is copied from the stored priority record. When no record
                    // is found, the inspection keeps its earlier PriorityCritical value.
                    PriorityType priorityType = DBHandler.getPriority(newSelectedValue.Value, "");
                    if (priorityType != null) { inspections[currentInspectionRow].PriorityCritical = priorityType.PriorityCritical; }
                    // The flag makes CheckStoreInspection recompute statistics after the update.
                    priorityChanged = true;
                    CheckStoreInspection(currentInspectionRow);
                }
            }
            PriorityTextBox[currentInspectionRow].BackColor = myColor;
            cb.Visible = false;
        }

        #region Priority comboBox functions
        /// <summary>
        /// Binds the row's priority combo to the cached priorities list, keyed by PriorityCode. An
        /// empty list leaves the combo unbound.
        /// </summary>
        private void FillPriorityComboBox(int index)
        {
            Dictionary<string, int> sourceName = new Dictionary<string, int>();
            if (priorities.Count > 0)
            {
                foreach (PriorityType p in priorities)
                {
                    sourceName.Add(p.PriorityCode, p.Id);
                }
            }
            if (sourceName.Count > 0)
            {
                PriorityComboBox[index].DataSource = new BindingSource(sourceName, null);
                PriorityComboBox[index].DisplayMember = "Key";
                PriorityComboBox[index].ValueMember = "Value";
            }
        }
        #endregion
        #endregion

        #region StatusComboBox functions

        /// <summary>
        /// Maps a status to the colour used for status cells and boxes. Obsolete and any status not
        /// listed give white.
        /// </summary>
        private System.Drawing.Color getStatusColor(StatusType status)
        {
            System.Drawing.Color returnColor = Color.White;
            switch (status)
            {
                case StatusType.Completed:
                    returnColor = Color.LightGreen;
                    break;
                case StatusType.LateComplete:
                    returnColor = Color.Orange;
                    break;
                case StatusType.InProgress:
                    returnColor = Color.Yellow;
                    break;
                case StatusType.NoAction:
                    returnColor = Color.Red;
                    break;
                case StatusType.Obsolete:
                    returnColor = Color.White;
                    break;
                case StatusType.Future:
                    returnColor = Color.LightBlue;
                    break;
                default:
                    break;
            }
            return returnColor;
        }

        /// <summary>
        /// Colours the row's status box and, while statusComboAct is set, writes the chosen status
        /// to the inspection and stores it. The starting pair is NoAction, so with no selection the
        /// box turns red.
        /// </summary>
        private void StatusComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            currentInspectionRow = Convert.ToInt32(cb.Tag);
            KeyValuePair<string, StatusType> newSelectedValue = new KeyValuePair<string, StatusType>(StatusType.NoAction.ToString(), StatusType.NoAction);
            if (cb.SelectedIndex > -1)
            {
                newSelectedValue = (KeyValuePair<string, StatusType>)cb.SelectedItem;
                if (statusComboAct == true)
                {
                    StatusTextBox[currentInspectionRow].Text = newSelectedValue.Key;
                    inspections[currentInspectionRow].InspectionStatus = newSelectedValue.Value;
                    // The flag makes CheckStoreInspection recompute statistics after the update.
                    statusChanged = true;
                    CheckStoreInspection(currentInspectionRow);
                }
            }
            StatusTextBox[currentInspectionRow].BackColor = getStatusColor(newSelectedValue.Value);
            cb.Visible = false;
        }

        #region Status comboBox functions
        /// <summary>
        /// Binds the row's status combo to the six fixed statuses. Each label comes from
        /// Utils.AppLabel with a default text and a key, and the labels must be distinct because
        /// they are dictionary keys.
        /// </summary>
        private void FillStatusComboBox(int index)
        {
            Dictionary<string, StatusType> sourceName = new Dictionary<string, StatusType>();
            sourceName.Add(Utils.AppLabel("Completed", "ST1"), StatusType.Completed);
            sourceName.Add(Utils.AppLabel("Late Complete", "ST2"), StatusType.LateComplete);
            sourceName.Add(Utils.AppLabel("In Progress", "ST3"), StatusType.InProgress);
            sourceName.Add(Utils.AppLabel("No Action", "ST4"), StatusType.NoAction);
            sourceName.Add(Utils.AppLabel("Obsolete", "ST5"), StatusType.Obsolete);
            sourceName.Add(Utils.AppLabel("Future", "ST6"), StatusType.Future);

            StatusComboBox[index].DataSource = new BindingSource(sourceName, null);
            StatusComboBox[index].DisplayMember = "Key";
            StatusComboBox[index].ValueMember = "Value";
        }
        #endregion
        #endregion

        #region StatusPrevComboBox functions

        /// <summary>
        /// Handles the one status combo shared by the previous-inspections grid; its Tag holds the
        /// grid row, which is also the index into prevInspections. It acts only while the combo is
        /// visible, the flag is set, an item is selected and the chosen status differs from the
        /// row's StatusId.
        /// </summary>
        private void StatusPrevComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            int currInspectionRow = System.Convert.ToInt32(cb.Tag);

            if (statusPrevComboAct == true && cb.Visible == true && cb.SelectedIndex > -1)
            {
                KeyValuePair<string, StatusType> newSelectedValue = (KeyValuePair<string, StatusType>)cb.SelectedItem;
                if (newSelectedValue.Value != (StatusType)PreviousInspectionsDataGrid.Rows[currInspectionRow].Cells["StatusId"].Value)
                {
                    // Cleared while the row is updated and set again at the end, so
                    // SelectedIndexChanged events raised in between change nothing.
                    statusPrevComboAct = false;
                    PreviousInspectionsDataGrid.Rows[currInspectionRow].Cells["Status"].Value = newSelectedValue.Key;
                    PreviousInspectionsDataGrid.Rows[currInspectionRow].Cells["Status"].Style.BackColor = getStatusColor(newSelectedValue.Value);
                    // StatusId is stored as an int and read back by casting to StatusType.
                    PreviousInspectionsDataGrid.Rows[currInspectionRow].Cells["StatusId"].Value = (int)newSelectedValue.Value;
                    int lastModified = (int)PreviousInspectionsDataGrid.Rows[currInspectionRow].Cells["LastModified"].Value;
                    // lastModified is passed by ref. On success it holds the new value, which is
                    // copied to the grid cell and to prevInspections.
                    if (DBHandler.updateInspectionStatus((int)PreviousInspectionsDataGrid.Rows[currInspectionRow].Cells["Id"].Value,
                                                       (StatusType)PreviousInspectionsDataGrid.Rows[currInspectionRow].Cells["StatusId"].Value,
                                                       Utils.InspectionMonth(workingDateUpper),
                                                       ref lastModified) == RecordUpdateStateType.Successful)
                    {
                        PreviousInspectionsDataGrid.Rows[currInspectionRow].Cells["LastModified"].Value = lastModified;
                        prevInspections[currInspectionRow].InspectionStatus = (StatusType)PreviousInspectionsDataGrid.Rows[currInspectionRow].Cells["StatusId"].Value;
                        prevInspections[currInspectionRow].LastModified = lastModified;
                        bool entryFound = false;
                        // An existing entry for this inspection and month is overwritten; if there
                        // is none, a new one is added. entryFound is true when a match was found.
                        foreach(InspectionStatusPerMonthType ism in allInspectionStatusPerMonth.Where(w => w.InspectionId == prevInspections[currInspectionRow].Id && w.UpdateMonth == Utils.InspectionMonth(workingDateUpper)))
                        {
                            ism.InspectionStatus = prevInspections[currInspectionRow].InspectionStatus;
                            entryFound = true;
                        }
                        if(entryFound==false)
                            allInspectionStatusPerMonth.Add(new InspectionStatusPerMonthType(prevInspections[currInspectionRow].Id, 
                                                                                             prevInspections[currInspectionRow].InspectionMonth, 
                                                                                             Utils.InspectionMonth(workingDateUpper), 
                                                                                             prevInspections[currInspectionRow].InspectionStatus));
                    }
                    // Statistics are recomputed whether the database update succeeded or not.
                    ComputeStatistics();
                    statusPrevComboAct = true;
                }
            }
            // Only a visible combo is hidden and focus handed back to the grid, so a call for a
            // combo that is already hidden does neither.
            if (cb.Visible == true)
            {
                cb.Visible = false;
                PreviousInspectionsDataGrid.Focus();
            }
        }

        #region StatusPrev comboBox functions
        /// <summary>
        /// Binds the shared previous-inspection status combo to the same six fixed statuses as
        /// FillStatusComboBox, with the labels as keys and StatusType values.
        /// </summary>
        private void FillPrevStatusComboBox()
        {
            Dictionary<string, StatusType> sourceName = new Dictionary<string, StatusType>();
            sourceName.Add(Utils.AppLabel("Completed", "ST1"), StatusType.Completed);
            sourceName.Add(Utils.AppLabel("Late Complete", "ST2"), StatusType.LateComplete);
            sourceName.Add(Utils.AppLabel("In Progress", "ST3"), StatusType.InProgress);
            sourceName.Add(Utils.AppLabel("No Action", "ST4"), StatusType.NoAction);
            sourceName.Add(Utils.AppLabel("Obsolete", "ST5"), StatusType.Obsolete);
            sourceName.Add(Utils.AppLabel("Future", "ST6"), StatusType.Future);

            StatusPrevComboBox.DataSource = new BindingSource(sourceName, null);
            StatusPrevComboBox.DisplayMember = "Key";
            StatusPrevComboBox.ValueMember = "Value";
        }
        #endregion
        #endregion
  
    }
}
