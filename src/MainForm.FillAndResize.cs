/*
 * Reloads both inspection tabs from the database and keeps the record controls built at run time
 * aligned with one another. FillInspectionData rebuilds the current period's records into
 * InspectionsBackPanel, one row of panels per record, and keeps registerInspectionChanges off
 * while it fills them. Afterwards the field handlers here set inspectionChangesExist, and
 * MainForm_FormClosing reads it to decide whether to offer a save. FillPreviousInspectionsData
 * turns the date pickers and three filter lists into one query and fills a read-only grid from it.
 * The resize handlers treat inspectionPanel as a [record][column] table: each column shares one
 * width, and the panels of one record share one height. The flags panelResizeAct and
 * gridWidthChangeAct are switched off while a handler changes sizes itself, so that those changes
 * do not run the handler again.
 */
using System;
using System.Configuration;
using System.Windows.Forms;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Management;
using System.Timers;
using WindowsInput;

using static SIR.SIRTypes;
using System.Security.Cryptography;

namespace SIR {
    public partial class MainForm : Form {
        /// <summary>
        /// Rebuilds the Current Inspections tab for the working period. It reads the period's
        /// records, recomputes statistics, discards the old record controls and calls
        /// CreateInspectionRecord once per record, numbering the records from 0 in query order.
        /// </summary>
        private void FillInspectionData()
        {          
            // Stays false until the last line. RAFieldTextChanged, RAFieldValueChanged,
            // ReferencesDataGrid_CellValueChanged and DataGrid_RowsAddedOrRemoved all test this
            // flag, so values written while the controls are built neither mark changes nor resize
            // panels record by record.
            registerInspectionChanges = false;

            string whereClause = "";

            // Only weekly periodicity with a FirstFullWeek start converts the working date: the
            // last date of its week is renumbered under the Jan1 scheme, which is the form weekly
            // records are stored in. Every other setting matches on the working date's own string
            // form.
            if (Globals.Settings.Periodicity == PeriodicityType.Weekly && Globals.Settings.FirstWeekStart == FirstWeekStartType.FirstFullWeek)  
            {
                whereClause = Utils.GetWeekNumber(Utils.GetLastDateOfWeekNumber(inspectionWorkingDate, null), FirstWeekStartType.Jan1).ToString();
            }
            else
            {
                whereClause = inspectionWorkingDate.ToString();
            }
            // Rows come back ordered by date and then by inspection number, and that order fixes
            // each record's index in the collections below.
            inspections = DBHandler.readInspections(true, "InspectionDate=" + whereClause, "InspectionDate, InspectionNumber");

            ComputeStatistics();

            // remove all dynamically created controls            
            int k = 0;
            // The index only advances when a control is kept, because RemoveAt shifts the later
            // controls down. Labels and Buttons stay; every other control is removed and disposed
            // with its children, once the message being handled is done: a click into one of them
            // may be what brought this rebuild (through the working date's Validating).
            while (k < this.InspectionsBackPanel.Controls.Count) {
                if (!(this.InspectionsBackPanel.Controls[k] is Label) && !(this.InspectionsBackPanel.Controls[k] is Button)) {
                    Control removed = this.InspectionsBackPanel.Controls[k];
                    this.InspectionsBackPanel.Controls.RemoveAt(k);
                    if (IsHandleCreated) BeginInvoke(new Action(removed.Dispose)); else removed.Dispose();
                }
                else
                    k++;
            }
                        
            inspectionPanel = null;
            rcPanel = null;
            RefNoTextBox = null;
            SubjectComboBox = null;
            SubjectTextBox = null;
            FindingPanel = null;
            FindingRichTextBox = null;
            ActionByComboBox = null;
            ActionByTextBox = null;
            PriorityComboBox = null;
            PriorityTextBox = null;
            StatusComboBox = null;
            StatusTextBox = null;
            PhotoImage = null;
            ReferenceDataGrid = null;
            ReferenceComboBox = null;
            ReferenceLinkedFileOpenButton = null;

            // The collections are replaced rather than cleared. Every index into them, meaning the
            // record number given to CreateInspectionRecord and the Tag of panels and grids,
            // therefore starts again at 0 for the new record set.
            inspectionPanel = new Collection<Collection<Panel>>();
            rcPanel = new Collection<Collection<ResizeableControl>>();
            RefNoTextBox = new Collection<TextBox>();
            SubjectComboBox = new Collection<ComboBox>();
            SubjectTextBox = new Collection<TextBox>();
            FindingPanel = new Collection<Panel>();
            FindingRichTextBox = new Collection<RichTextBoxExtended.RichTextBoxExtended>();
            ActionByComboBox = new Collection<ComboBox>();
            ActionByTextBox = new Collection<TextBox>();
            PriorityComboBox = new Collection<ComboBox>();
            PriorityTextBox = new Collection<TextBox>();
            StatusComboBox = new Collection<ComboBox>();
            StatusTextBox = new Collection<TextBox>();
            PhotoImage = new Collection<PictureBox>();
            ReferenceDataGrid = new Collection<DataGridView>();
            ReferenceComboBox = new Collection<ComboBox>();
            ReferenceLinkedFileOpenButton = new Collection<Button>();
            currentReferenceRow = new Collection<int>();

            // The panel is scrolled back to the top before new children are placed, so their
            // positions count from the top of the content and not from a scrolled view.
            InspectionsBackPanel.AutoScrollPosition = new Point(0, 0);

            // With no records, a blank record 0 built from null data is offered for entry. In
            // update-only mode the tab is left empty instead.
            if (inspections.Count == 0)
            {
                if (!inspectionsUpdateOnly)
                    CreateInspectionRecord(0, null);
            }
            else
            {
                int recordNumber = 0;
                foreach (InspectionType record in inspections)
                {
                    CreateInspectionRecord(recordNumber, record);
                    recordNumber++;
                }
            }

            CurrentInspectionTabPage.ResumeLayout(false);

            if (!inspectionsUpdateOnly)
                this.RepositionRiskAssessmentTitles();

            // In update-only mode the column header boxes are hidden, adding and deleting are
            // disabled and Paste is hidden, so the tab only displays records.
            this.RefNoLabel.Visible = !inspectionsUpdateOnly;
            this.SubjectLabel.Visible = !inspectionsUpdateOnly;
            this.FindingLabel.Visible = !inspectionsUpdateOnly;
            this.ReferenceLabel.Visible = !inspectionsUpdateOnly;
            this.ActionByLabel.Visible = !inspectionsUpdateOnly;
            this.PriorityLabel.Visible = !inspectionsUpdateOnly;
            this.StatusLabel.Visible = !inspectionsUpdateOnly;
            this.PhotoLabel.Visible = !inspectionsUpdateOnly;

            this.AddRecordButton.Enabled = !inspectionsUpdateOnly;
            this.DeleteRecordButton.Enabled = !inspectionsUpdateOnly;

            if (inspectionsUpdateOnly)
                PasteButton.Visible = false;
            else
            {
                // Paste is offered only when the clipboard holds text that starts with "Inspection
                // Records". InspectionTabControl_Selecting repeats the same test whenever this tab
                // is chosen.
                if (Clipboard.ContainsText())
                {
                    if (Clipboard.GetText().StartsWith("Inspection Records"))
                        PasteButton.Visible = true;
                    else
                        PasteButton.Visible = false;
                }
                else
                    PasteButton.Visible = false;
            }
            
            registerInspectionChanges = true;

        }

        /// <summary>
        /// Fills the read-only Previous Inspections grid with records of every periodicity whose
        /// date lies between the two pickers and that pass the Action By, Priority and Status
        /// filters. It then reloads the priority and per-month status lists.
        /// </summary>
        private void FillPreviousInspectionsData()
        {
            // store filter values
            string prevFromDate = "";
            string prevToDate = "";

            this.PreviousInspectionsDataGrid.Rows.Clear();
            // These widths come from fields that inspectionPanel_Resize updates, so the grid's
            // columns match the panel widths on the Current Inspections tab.
            this.PreviousInspectionsDataGrid.Columns["ReferenceNumber"].Width = this.refNoWidth;
            this.PreviousInspectionsDataGrid.Columns["Subject"].Width = this.subjectWidth;
            this.PreviousInspectionsDataGrid.Columns["Finding"].Width = this.findingWidth;
            this.PreviousInspectionsDataGrid.Columns["References"].Width = this.referenceWidth;
            this.PreviousInspectionsDataGrid.Columns["ActionBy"].Width = this.actionByWidth;
            this.PreviousInspectionsDataGrid.Columns["Priority"].Width = this.priorityWidth;
            this.PreviousInspectionsDataGrid.Columns["Status"].Width = this.statusWidth;
            this.PreviousInspectionsDataGrid.Columns["Photo"].Width = this.photoWidth;
            this.PreviousInspectionsDataGrid.EnableHeadersVisualStyles = false;
            this.PreviousInspectionsDataGrid.ColumnHeadersDefaultCellStyle.ForeColor = Color.Navy;
            // The header font is first made bold from the grid font, then rebuilt at
            // Globals.CurrentFontSize with that bold style kept. The row font is derived the same
            // way but stays regular, and the Photo button column is given the same row font
            // explicitly.
            this.PreviousInspectionsDataGrid.ColumnHeadersDefaultCellStyle.Font = new Font(this.PreviousInspectionsDataGrid.Font, FontStyle.Bold);
            this.PreviousInspectionsDataGrid.ColumnHeadersDefaultCellStyle.Font = new Font(this.PreviousInspectionsDataGrid.ColumnHeadersDefaultCellStyle.Font.FontFamily, Globals.CurrentFontSize, this.PreviousInspectionsDataGrid.ColumnHeadersDefaultCellStyle.Font.Style);
            this.PreviousInspectionsDataGrid.RowsDefaultCellStyle.Font = new Font(this.PreviousInspectionsDataGrid.ColumnHeadersDefaultCellStyle.Font, FontStyle.Regular);
            this.PreviousInspectionsDataGrid.RowsDefaultCellStyle.Font = new Font(this.PreviousInspectionsDataGrid.DefaultCellStyle.Font.FontFamily, Globals.CurrentFontSize, this.PreviousInspectionsDataGrid.RowsDefaultCellStyle.Font.Style);
            (this.PreviousInspectionsDataGrid.Columns["Photo"] as DataGridViewButtonColumn).DefaultCellStyle.Font = this.PreviousInspectionsDataGrid.RowsDefaultCellStyle.Font;

            // Weekly records are stored under Jan1 week numbers, so the range is turned into those
            // whatever the periodicity in force.
            if (Globals.Settings.FirstWeekStart == FirstWeekStartType.FirstFullWeek)
            {
                prevFromDate = Utils.GetWeekNumber(this.DateFromDateTimePicker.Value, FirstWeekStartType.Jan1).ToString();
                prevToDate = Utils.GetWeekNumber(this.DateToDateTimePicker.Value, FirstWeekStartType.Jan1).ToString();
            }
            else
            {
                prevFromDate = Utils.GetWeekNumber(this.DateFromDateTimePicker.Value, null).ToString();
                prevToDate = Utils.GetWeekNumber(this.DateToDateTimePicker.Value, null).ToString();
            }

            // Each periodicity stores InspectionDate in its own form, so the same two picker
            // values are compared three ways: yyyyMMdd digits for daily records, week numbers for
            // weekly ones and yyyyMM for monthly ones. The three alternatives are ORed inside one
            // pair of brackets, so the filter conditions appended next apply to all of them.
            this.prevInspectionsWhereClause = String.Format("((Periodicity={0} AND InspectionDate >= {1} AND InspectionDate <= {2} ) OR " +
                " (Periodicity={3} AND InspectionDate >= {4} AND InspectionDate <= {5}) OR " +
                " (Periodicity={6} AND InspectionDate >= {7} AND InspectionDate <= {8}))",
                  (int)PeriodicityType.Daily, DateFromDateTimePicker.Value.ToString("yyyyMMdd"), DateToDateTimePicker.Value.ToString("yyyyMMdd"),
                  (int) PeriodicityType.Weekly, prevFromDate, prevToDate,
                  (int) PeriodicityType.Monthly, DateFromDateTimePicker.Value.ToString("yyyyMM"), DateToDateTimePicker.Value.ToString("yyyyMM"));

            string tmpFilterOptions = "";

            // An empty option list does not drop the condition. It adds an equality test on -1, or
            // -99 for status, so clearing a list narrows the result to rows holding that value
            // instead of showing every row.
            if (this.ActionByFilterOptions.Length > 0)
                tmpFilterOptions += " AND ActionById IN (" + this.ActionByFilterOptions + ")";
            else
                tmpFilterOptions += " AND ActionById = -1";

            if (this.PriorityFilterOptions.Length > 0)
                tmpFilterOptions += " AND PriorityId IN (" + this.PriorityFilterOptions + ")";
            else
                tmpFilterOptions += " AND PriorityId = -1";

            if (this.StatusFilterOptions.Length > 0)
                tmpFilterOptions += " AND InspectionStatus IN (" + this.StatusFilterOptions + ")";
            else
                tmpFilterOptions += " AND InspectionStatus = -99 ";

            this.prevInspectionsWhereClause += tmpFilterOptions;

            this.prevInspections.Clear();
            this.prevInspections = DBHandler.readInspections(false, this.prevInspectionsWhereClause, "InspectionDate, InspectionNumber");

            int i = 0;
            // The grid was cleared above and rows are added one at a time, so i always equals the
            // index of the row just added.
            foreach (InspectionType record in this.prevInspections) {
                this.PreviousInspectionsDataGrid.Rows.Add();
                this.PreviousInspectionsDataGrid.Rows[i].Cells["Id"].Value = record.Id;
                this.PreviousInspectionsDataGrid.Rows[i].Cells["InspectionMonth"].Value = record.InspectionMonth;
                this.PreviousInspectionsDataGrid.Rows[i].Cells["ReferenceNumber"].Value = record.ReferenceNumber;
                this.PreviousInspectionsDataGrid.Rows[i].Cells["Subject"].Value = DBHandler.getSubject(record.SubjectId, "").Name;
                // FindingRtf keeps the stored RTF untouched, while the visible Finding column gets
                // plain text extracted through the hidden dummyRtb control.
                this.PreviousInspectionsDataGrid.Rows[i].Cells["FindingRtf"].Value = record.Finding;
                this.PreviousInspectionsDataGrid.Rows[i].Cells["Finding"].Value = this.dummyRtb.RichTextBox.Text;

                try
                {
                    this.dummyRtb.RichTextBox.Rtf = record.Finding.Replace(@"\urtf1\ansi\ansicpg65001", "\\rtf1\\ansi\\ansicpg1252");
                    this.PreviousInspectionsDataGrid.Rows[i].Cells["Finding"].Value = this.dummyRtb.RichTextBox.Text;
                }
                catch
                {
                    this.PreviousInspectionsDataGrid.Rows[i].Cells["FindingRtf"].Value = "";
                    this.PreviousInspectionsDataGrid.Rows[i].Cells["Finding"].Value = "";
                }
                
                this.PreviousInspectionsDataGrid.Rows[i].Cells["Finding"].Style.Font = this.PreviousInspectionsDataGrid.RowsDefaultCellStyle.Font;

                Collection<InspectionReferenceType> references = DBHandler.readInspectionReferences(record.Id, "");
                string refs = "";
                // References are joined in the order read, for example three named R1, R2 and R3
                // become "R1 - R2 - R3". A record with no references gets an empty string.
                for (int j = 0; j < references.Count; j++)
                {
                    refs = refs + (j > 0 ? " - " : "") + references[j].ReferenceName;
                }
                this.PreviousInspectionsDataGrid.Rows[i].Cells["References"].Value = refs;
                this.PreviousInspectionsDataGrid.Rows[i].Cells["References"].Style.Font = this.PreviousInspectionsDataGrid.RowsDefaultCellStyle.Font;

                ActionByType actionBy = DBHandler.getActionBy(record.ActionById, "");

                // When no Action By entry matches the id, the cell is left empty.
                if (actionBy != null)
                    this.PreviousInspectionsDataGrid.Rows[i].Cells["ActionBy"].Value = actionBy.Name;
                
                this.PreviousInspectionsDataGrid.Rows[i].Cells["ReferenceNumber"].Style.Font = this.PreviousInspectionsDataGrid.RowsDefaultCellStyle.Font;
                this.PreviousInspectionsDataGrid.Rows[i].Cells["Subject"].Style.Font = this.PreviousInspectionsDataGrid.RowsDefaultCellStyle.Font;                
                this.PreviousInspectionsDataGrid.Rows[i].Cells["ActionBy"].Style.Font = this.PreviousInspectionsDataGrid.RowsDefaultCellStyle.Font;
                
                string priorityCode = "";
                Color priorityBackColor = Color.White;
                PriorityType priority = DBHandler.getPriority(record.PriorityId, "");

                // When no priority matches, the cell shows an empty code on white. Otherwise it
                // uses the priority's own code and back color, in bold and centred.
                if (priority != null)
                {
                    priorityCode = priority.PriorityCode;
                    priorityBackColor = priority.BackColor;
                }
                
                this.PreviousInspectionsDataGrid.Rows[i].Cells["Priority"].Value = priorityCode;
                this.PreviousInspectionsDataGrid.Rows[i].Cells["Priority"].Style.BackColor = priorityBackColor;
                this.PreviousInspectionsDataGrid.Rows[i].Cells["Priority"].Style.Font = new Font(this.PreviousInspectionsDataGrid.RowsDefaultCellStyle.Font, FontStyle.Bold);
                this.PreviousInspectionsDataGrid.Rows[i].Cells["Priority"].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

                // These defaults, the No Action label on white, stand in case the record is null.
                StatusType status = StatusType.NoAction;
                string statusDesc = Utils.AppLabel("No Action", "ST4");
                Color statusBackColor = Color.White;

                if (record != null)
                {
                    status = record.InspectionStatus;

                    // Each known status maps to a label through AppLabel(default text, key). A
                    // status outside these cases keeps the No Action label, while StatusId below
                    // still receives the record's own status value.
                    switch (record.InspectionStatus)
                    {
                        case StatusType.Completed:
                            statusDesc = Utils.AppLabel("Completed", "ST1");
                            break;
                        case StatusType.LateComplete:
                            statusDesc = Utils.AppLabel("Late Complete", "ST2");
                            break;
                        case StatusType.InProgress:
                            statusDesc = Utils.AppLabel("In Progress", "ST3");
                            break;
                        case StatusType.NoAction:
                            statusDesc = Utils.AppLabel("No Action", "ST4");
                            break;
                        case StatusType.Obsolete:
                            statusDesc = Utils.AppLabel("Obsolete", "ST5");
                            break;
                        case StatusType.Future:
                            statusDesc = Utils.AppLabel("Future", "ST6");
                            break;
                    }

                    statusBackColor = getStatusColor(record.InspectionStatus);
                }

                this.PreviousInspectionsDataGrid.Rows[i].Cells["Status"].Value = statusDesc;
                this.PreviousInspectionsDataGrid.Rows[i].Cells["Status"].Style.BackColor = statusBackColor;
                this.PreviousInspectionsDataGrid.Rows[i].Cells["Status"].Style.Font = this.PreviousInspectionsDataGrid.RowsDefaultCellStyle.Font;
                this.PreviousInspectionsDataGrid.Rows[i].Cells["Status"].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                // The hidden StatusId column holds the status as an int next to the translated
                // label shown in the Status column.
                this.PreviousInspectionsDataGrid.Rows[i].Cells["StatusId"].Value = (int)status;
                this.PreviousInspectionsDataGrid.Rows[i].Cells["PhotoFileName"].Value = record.PhotoFileName;

                // The Photo button cell shows the View label only when a photo file name is
                // stored. Otherwise it is blank, and the hidden PhotoFileName column keeps the
                // name itself.
                if (record.PhotoFileName != null && record.PhotoFileName != "")
                    this.PreviousInspectionsDataGrid.Rows[i].Cells["Photo"].Value = Utils.AppLabel("View", "219");
                else
                    this.PreviousInspectionsDataGrid.Rows[i].Cells["Photo"].Value = "";

                this.PreviousInspectionsDataGrid.Rows[i].Cells["LastModified"].Value = record.LastModified;

                i++;
            }

            // Both lists are reread on every grid fill. Priorities are read for all records except
            // those with Future status, and status per month is read with an empty condition.
            this.allInspectionPriorities.Clear();
            this.allInspectionPriorities = DBHandler.readInspectionPriorities("InspectionStatus <> " + ((int)StatusType.Future).ToString());

            this.allInspectionStatusPerMonth.Clear();
            this.allInspectionStatusPerMonth = DBHandler.readInspectionStatusPerMonth("");
        }

        private void fillFilterListsAndData()
        {
            // filterAct stays false while the three filter lists are refilled and the grid loads,
            // and it is set back to true afterwards. The grid is loaded last because its query
            // reads ActionByFilterOptions, PriorityFilterOptions and StatusFilterOptions.
            this.filterAct = false;
            this.FillActionByFilterListBox();
            this.FillPriorityFilterListBox();
            this.FillStatusFilterListBox();
            this.FillPreviousInspectionsData();
            this.filterAct = true;
        }
 
        /// <summary>
        /// Runs before the chosen tab is shown. Tab 0 only rechecks the clipboard for the Paste
        /// button, while tab 1 refills its filters and grid each time it is selected.
        /// </summary>
        private void InspectionTabControl_Selecting(object sender, TabControlCancelEventArgs e) {
            if (e.TabPageIndex == 0)
            {
                if (Clipboard.ContainsText())
                {
                    if (Clipboard.GetText().StartsWith("Inspection Records"))
                        PasteButton.Visible = true;
                    else
                        PasteButton.Visible = false;
                }
                else
                    PasteButton.Visible = false;                    
            }
            else if (e.TabPageIndex == 1) {
                fillFilterListsAndData();
            }
        }
        
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e) {
            // While the enlarged photo is open, a close request only hides the photo and cancels
            // the close. A second request then reaches the confirmation prompt.
            if (LargePhotoPanel.Visible) {
                LargePhotoPanel.Visible = false;
                e.Cancel = true;
            }
            else if (MessageBox.Show(Utils.AppMessage("901"), Utils.AppMessage("SIR"), MessageBoxButtons.YesNo) == DialogResult.Yes) {
                
                // A save is attempted only when a database is connected and unsaved edits exist.
                // previousInspectionRow is set to the current row before the required-field check
                // and the store.
                if (DBHandler.isConnectedToDB() && inspectionChangesExist) {
                    previousInspectionRow = currentInspectionRow;
                    // If required items are missing, the close is cancelled so the user can
                    // complete the record. Answering No at the prompt also cancels.
                    if (CheckAllRequiredItemsFilled()) {
                        CheckStoreInspection(currentInspectionRow);
                        e.Cancel = false;
                    }
                    else
                        e.Cancel = true;
                }
                else
                    e.Cancel = false;
            }
            else
                e.Cancel = true;
        }
        
        /// <summary>
        /// Shared change handler for record fields. It marks unsaved changes only after
        /// FillInspectionData has finished populating.
        /// </summary>
        public void RAFieldTextChanged(object sender, EventArgs e)
        {
            if (registerInspectionChanges) 
                inspectionChangesExist = true;            
        }

        public void RAFieldValueChanged(object sender, EventArgs e)
        {
            if (registerInspectionChanges)
                inspectionChangesExist = true;
        }

        private void dataGridView2_CellContentClick(object sender, DataGridViewCellEventArgs e) {          
        }
        
        private void tableLayoutPanel1_Paint(object sender, PaintEventArgs e) {          
        }

        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e) {

        }
        
        /// <summary>
        /// Keeps the [record][column] panel table aligned after a user resizes one panel. The Tag
        /// "i,j" gives its record and column, for example "2,1" is the second column of record 2.
        /// </summary>
        private void inspectionPanel_Resize(object sender, EventArgs e) {
            if (this.panelResizeAct) {
                Panel panel = ((Panel)sender);
                if (panel.Tag != null) {
                    string[] panelCoord = panel.Tag.ToString().Split(new char[] { ',' });
                    int i = Convert.ToInt32(panelCoord[0]);
                    int j = Convert.ToInt32(panelCoord[1]);

                    // Every record's panel in column j takes the resized width, and the later
                    // columns in each record are shifted right with a 2-pixel gap. For example, if
                    // column j sits at Left 105 with Width 200, column j+1 moves to Left 307.
                    for (int k = 0; k < inspectionPanel.Count(); k++) {
                        if (k != i)
                            inspectionPanel[k][j].Width = inspectionPanel[i][j].Width;
                        for (int l = j + 1; l < inspectionPanel[i].Count(); l++)
                            inspectionPanel[k][l].Left = inspectionPanel[k][l - 1].Left + inspectionPanel[k][l - 1].Width + 2;
                    }

                    this.RepositionRiskAssessmentTitles();

                    // Record 0's widths for the eight columns are copied into the width fields and
                    // into configManager under the RefNoWidth to PhotoWidth keys.
                    // FillPreviousInspectionsData reads those fields back for its grid.
                    this.refNoWidth = inspectionPanel[0][0].Width;
                    configManager.AppSettings.Settings["RefNoWidth"].Value = refNoWidth.ToString();
                    this.subjectWidth = inspectionPanel[0][1].Width;
                    configManager.AppSettings.Settings["SubjectWidth"].Value = subjectWidth.ToString();
                    this.findingWidth = inspectionPanel[0][2].Width;
                    configManager.AppSettings.Settings["FindingWidth"].Value = findingWidth.ToString();
                    this.referenceWidth = inspectionPanel[0][3].Width;
                    configManager.AppSettings.Settings["ReferenceWidth"].Value = referenceWidth.ToString();
                    this.actionByWidth = inspectionPanel[0][4].Width;
                    configManager.AppSettings.Settings["ActionByWidth"].Value = actionByWidth.ToString();
                    this.priorityWidth = inspectionPanel[0][5].Width;
                    configManager.AppSettings.Settings["PriorityWidth"].Value = priorityWidth.ToString();
                    this.statusWidth = inspectionPanel[0][6].Width;
                    configManager.AppSettings.Settings["StatusWidth"].Value = statusWidth.ToString();
                    this.photoWidth = inspectionPanel[0][7].Width;
                    configManager.AppSettings.Settings["PhotoWidth"].Value = photoWidth.ToString();

                    // The other panels of record i take column j's height, and the records below
                    // are restacked with a 2-pixel gap.
                    for (int k = 0; k < inspectionPanel[i].Count(); k++) {
                        if (k != j) {
                            inspectionPanel[i][k].Height = inspectionPanel[i][j].Height;
                            for (int l = i + 1; l < inspectionPanel.Count(); l++)
                                inspectionPanel[l][k].Top = inspectionPanel[l - 1][k].Top + inspectionPanel[l - 1][k].Height + 2;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sizes record index to fit its content, which is the bottom of the subject text box or
        /// the height of the reference grid, whichever is larger. For example, a subject box at Top
        /// 30 with Height 60 gives 90, but a 120-pixel reference grid wins, so the minimum height
        /// becomes 125.
        /// </summary>
        private void ResizePanels(int index, bool changeThePanelsSize = true) {
            int desiredHeight = SubjectTextBox[index].Top + SubjectTextBox[index].Height;
            if (ReferenceDataGrid[index].Height > desiredHeight)
                desiredHeight = ReferenceDataGrid[index].Height;

            // panelResizeAct is off while sizes are set here, so inspectionPanel_Resize does not
            // react to these changes.
            this.panelResizeAct = false;
            for (int i = 0; i < this.numOfVisiblePanels; i++)
                inspectionPanel[index][i].MinimumSize = new Size(3, desiredHeight + 5);


            // When resizing is requested, the record's visible panels drop to the minimum height
            // and every later record is moved to sit 2 pixels below the one before it.
            if (changeThePanelsSize) {
                for (int i = 0; i < this.numOfVisiblePanels; i++)
                    inspectionPanel[index][i].Height = inspectionPanel[index][i].MinimumSize.Height;
                for (int i = index + 1; i < inspectionPanel.Count; i++) {
                    int iTop = inspectionPanel[i - 1][0].Top + inspectionPanel[i - 1][0].Height + 2;
                    for (int j = 0; j < this.numOfVisiblePanels; j++)
                        inspectionPanel[i][j].Top = iTop;
                }
            }
            else if (inspectionPanel[index][0].Height < desiredHeight + 5) {
                for (int j = 0; j < this.numOfVisiblePanels; j++)
                    inspectionPanel[index][j].Height = desiredHeight + 5;
            }
            

            this.panelResizeAct = true;

            return;
        }

        /// <summary>
        /// Keeps the visible reference combo box of this grid's record, given by the grid's Tag, as
        /// wide as the ReferenceName column.
        /// </summary>
        private void ReferenceDataGrid_Resize(object sender, EventArgs e) {
            if (referenceComboAct) {
                DataGridView dg = (DataGridView)sender;
                if ((ReferenceComboBox.Count > Convert.ToInt32(dg.Tag)) && ReferenceComboBox[Convert.ToInt32(dg.Tag)].Visible && referenceComboAct)
                    ReferenceComboBox[Convert.ToInt32(dg.Tag)].Width = dg.Columns["ReferenceName"].Width;
            }
        }

        /// <summary>
        /// Stores the new width of the ReferenceName or AttachedFileName column and copies it to
        /// the same column in every record's reference grid. gridWidthChangeAct is off during the
        /// copy so the copies do not run this handler again.
        /// </summary>
        private void ReferenceDataGrid_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e) {
            if (gridWidthChangeAct) {
                DataGridView currentDataGridView = (DataGridView)sender;
                int index = Convert.ToInt32(currentDataGridView.Tag);
                if (e.Column.Name == "ReferenceName")
                    this.referenceNameWidth = ReferenceDataGrid[index].Columns[e.Column.Name].Width;
                else if (e.Column.Name == "AttachedFileName")
                    this.referenceFileWidth = ReferenceDataGrid[index].Columns[e.Column.Name].Width;
                gridWidthChangeAct = false;
                for (int i = 0; i < ReferenceDataGrid.Count; i++)
                    ReferenceDataGrid[i].Columns[e.Column.Name].Width = e.Column.Width;
                gridWidthChangeAct = true;

            }
        }

        private void ReferencesDataGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
            if (registerInspectionChanges) {
                DataGridView currentDataGridView = (DataGridView)sender;
                // Edits to any column except RowChanged itself mark the row through its RowChanged
                // cell. This happens only after population has finished.
                if (e.ColumnIndex != currentDataGridView.Columns["RowChanged"].Index)
                    currentDataGridView.Rows[e.RowIndex].Cells["RowChanged"].Value = "True";
            }
        }

        /// <summary>
        /// Fits a grid's height to its rows, for example 3 rows of 22 pixels give 86. With no rows
        /// the height is left unchanged. The record's panels are resized only once populating has
        /// finished.
        /// </summary>
        private void DataGrid_RowsAddedOrRemoved(DataGridView dg) {
            if (dg.Rows.Count > 0)
                dg.Height = (dg.Rows[0].Height) * dg.Rows.Count + 20;

            if (registerInspectionChanges)
                ResizePanels(Convert.ToInt32(dg.Tag));
        }

        private void DataGrid_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e) {
            DataGrid_RowsAddedOrRemoved((DataGridView)sender);
        }

        private void DataGrid_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e) {
            DataGrid_RowsAddedOrRemoved((DataGridView)sender);
        }

        /// <summary>
        /// Presses the key without releasing it. Masking with Keys.KeyCode drops the Shift, Control
        /// and Alt bits, so only the key itself is sent.
        /// </summary>
        private void SendKeyDown(Keys keyCode) {
            // A Keys key code is the Windows virtual-key code itself (KeyInterop, which maps a WPF
            // Key to it, is not implemented under Mono).
            var vk = (VirtualKeyCode)(keyCode & Keys.KeyCode);
            InputSimulator.SimulateKeyDown(vk);
        }
    }
}
