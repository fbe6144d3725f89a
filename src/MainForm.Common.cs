/*
 * Handles many of the main form's user actions for the inspection screen. These include opening
 * help, closing the database, switching the interface language, moving between the per-row editors
 * with Tab, checking and applying the working date, adding records, attaching or removing photos,
 * and showing details from the previous-inspections grid. Per-row controls live in parallel lists
 * indexed by the same row number, which is the number kept in currentInspectionRow. Before an
 * action that reloads or clears the view, pending edits flagged by inspectionChangesExist go
 * through CheckStoreInspection, and a refusal there aborts the action. The flags
 * registerInspectionChanges, workingDateChangeAct and statusPrevComboAct are turned off around
 * code-driven updates and turned back on afterwards.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Windows.Forms;
using SIR.Properties;
using static SIR.SIRTypes;
using WindowsInput;
using System.Security.Principal;


namespace SIR
{
    public partial class MainForm : Form
    {


        private void printAllRAsInThisFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Without an open database only the "not connected" message is shown; with one, this
            // handler does nothing.
            if (!DBHandler.isConnectedToDB())
            {
                MessageBox.Show(Utils.AppMessage("1"), Resources.ApplicationTitle);
            }
        }

        private void NextRevisionDateDateTimePicker_Enter(object sender, EventArgs e)
        {
            // Just entering the picker marks the inspection as changed, but only while change
            // tracking is on.
            if (registerInspectionChanges)
            {
                inspectionChangesExist = true;
            }
        }

        private void HelpButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The help PDF is expected next to the executable and opened through the shell;
                // any failure, such as a missing file or no associated viewer, ends in the message
                // below.
                Process.Start(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "SIRhelp.pdf"));
            }
            catch (Exception)
            {
                MessageBox.Show(string.Format(Utils.AppMessage("141"), "SIRhelp.pdf"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void CloseFileButton_Click(object sender, EventArgs e)
        {
            if (DBHandler.isConnectedToDB())
            {
                if (inspectionChangesExist)
                {
                    // Unsaved changes must be stored or resolved first; if CheckStoreInspection
                    // returns false the database stays open and nothing changes.
                    if (!CheckStoreInspection(currentInspectionRow))
                    {
                        return;
                    }
                }

                // The view is reset only if the disconnect reports success; otherwise the form
                // keeps showing the open file.
                if (DBHandler.disconnectFromDB())
                {
                    this.Text = applicationTitle;
                    InspectionTabControl.Visible = false;
                    UserNameLabel.Text = "";
                    WorkingDateLabel.Visible = false;
                    // The flag is off while the working date box is hidden, so a Validating event
                    // raised as focus moves away returns early in ValidateWorkingDateText instead
                    // of checking the date.
                    workingDateChangeAct = false;
                    WorkingDateText.Visible = false;
                    workingDateChangeAct = true;
                    UpButton.Visible = false;
                    DownButton.Visible = false;
                    WorkingPeriodText.Visible = false;
                    RefreshButton.Visible = false;
                    SetStatFieldsVisible(visible: false);
                    // Reapplying the language refreshes the form's texts for the no-file state.
                    ChangeLanguage();
                }
            }
            else
            {
                MessageBox.Show(Utils.AppMessage("1"), Resources.ApplicationTitle);
            }
        }

        private void ApplicationLabelsButton_Click(object sender, EventArgs e)
        {
            // Pending changes are stored before the dialog, because a confirmed language change
            // below reloads the inspection data and would otherwise drop them.
            if (DBHandler.isConnectedToDB() && inspectionChangesExist)
            {
                if (!CheckStoreInspection(currentInspectionRow))
                {
                    return;
                }           
            }

            // The working date calendar flag is cleared before the modal dialog opens.
            showCalendar = false;
            LanguagesForm form = new LanguagesForm();
            if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Only on OK are labels, font and, with an open database, both data views rebuilt
                // so every text uses the new language.
                ChangeLanguage();
                SetFont();
                if (DBHandler.isConnectedToDB())
                {
                    FillInspectionData();
                    FillPreviousInspectionsData();

                }
            }
        }

        private void aComboBox_DropDown(object sender, EventArgs e)
        {
            // Widens a combo box before its list opens so that the longest item fits.
            ComboBox comboBox = (ComboBox)sender;
            int width = comboBox.Width;
            int newWidth = 0;
            for (int counter = 0; counter < comboBox.Items.Count; counter++)
            {
                // Each item's width is its rendered text width plus room for a vertical scrollbar.
                // For example, a 100-pixel box with an item measuring 130 pixels and a 17-pixel
                // scrollbar grows to 147; the box never shrinks below its current width.
                newWidth = TextRenderer.MeasureText(comboBox.Items[counter].ToString(), comboBox.Font).Width + SystemInformation.VerticalScrollBarWidth;
                if (newWidth > width)
                {
                    width = newWidth;
                }
            }
            // The height is set to 80 along with the width.
            comboBox.Size = new System.Drawing.Size(width, 80);
        }
        private void SubjectComboBox_DropDownClosed(object sender, EventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;
            // After the list closes, the box is narrowed back to the text box of the same row,
            // found through the row index kept in Tag.
            comboBox.Width = SubjectTextBox[(int)comboBox.Tag].Width;
        }
        private void ActionByComboBox_DropDownClosed(object sender, EventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;
            comboBox.Width = ActionByTextBox[(int)comboBox.Tag].Width;
        }
        private void PriorityComboBox_DropDownClosed(object sender, EventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;
            comboBox.Width = PriorityTextBox[(int)comboBox.Tag].Width;
        }
        private void StatusComboBox_DropDownClosed(object sender, EventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;
            comboBox.Width = StatusTextBox[(int)comboBox.Tag].Width;
        }
        private void StatusPrevComboBox_DropDownClosed(object sender, EventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;
            // The previous-inspections status box has a single instance, so it takes its width
            // from the grid's Status column and needs no row index.
            comboBox.Width = PreviousInspectionsDataGrid.Columns["Status"].Width;
        }
        private void ReferenceComboBox_DropDownClosed(object sender, EventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;
            // Tag is read through ToString and parsed, so it works whether the row index was
            // stored as a number or as text.
            comboBox.Width = ReferenceDataGrid[int.Parse(comboBox.Tag.ToString())].Columns["ReferenceName"].Width;
        }
        private void PreviousInspectionsDataGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView vDataGrid = (DataGridView)sender;
            // A double-click on the column header (row -1) shows nothing.
            if (e.RowIndex > -1 && vDataGrid.Columns[e.ColumnIndex].Name == "Finding")
            {
                string text = "";
                // The finding text comes from prevInspections at the grid's row index, not from
                // the cell, so grid rows must stay in the same order as that list.
                if (vDataGrid.CurrentCell.Value != null)
                    text = prevInspections[e.RowIndex].Finding;
                string referenceNo = "";
                if (vDataGrid.Rows[e.RowIndex].Cells["ReferenceNumber"].Value != null)
                {
                    referenceNo = vDataGrid.Rows[e.RowIndex].Cells["ReferenceNumber"].Value.ToString();
                }
                // The read-only dialog opens 50 pixels right of and 10 pixels below the grid's
                // top-left corner on screen.
                System.Drawing.Point pt = PreviousInspectionsDataGrid.PointToScreen(System.Drawing.Point.Empty);
                UserInputForm userInputForm = new UserInputForm(text, referenceNo, pt.X + 50, pt.Y + 10, true);
                userInputForm.ShowDialog();
            }
        }

        /// <summary>
        /// Lines up each column title with the matching control in the first record row, so at
        /// least one row must exist in inspectionPanel. Columns 0 to 7 are reference number,
        /// subject, finding, reference, action by, priority, status and photo.
        /// </summary>
        private void RepositionRiskAssessmentTitles()
        {
            RefNoLabel.Left = inspectionPanel[0][0].Left;
            RefNoLabel.Width = inspectionPanel[0][0].Width;

            SubjectLabel.Left = inspectionPanel[0][1].Left;
            SubjectLabel.Width = inspectionPanel[0][1].Width;

            FindingLabel.Left = inspectionPanel[0][2].Left;
            FindingLabel.Width = inspectionPanel[0][2].Width;

            ReferenceLabel.Left = inspectionPanel[0][3].Left;
            ReferenceLabel.Width = inspectionPanel[0][3].Width;

            ActionByLabel.Left = inspectionPanel[0][4].Left;
            ActionByLabel.Width = inspectionPanel[0][4].Width;

            PriorityLabel.Left = inspectionPanel[0][5].Left;
            PriorityLabel.Width = inspectionPanel[0][5].Width;

            StatusLabel.Left = inspectionPanel[0][6].Left;
            StatusLabel.Width = inspectionPanel[0][6].Width;

            PhotoLabel.Left = inspectionPanel[0][7].Left;
            PhotoLabel.Width = inspectionPanel[0][7].Width;
        }
        private void InspectionsBackPanel_Scroll(object sender, ScrollEventArgs e)
        {

            // Scrolling moves the record controls, so the titles are realigned after each scroll
            // to stay above their columns.
            RepositionRiskAssessmentTitles();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The method handles only Tab and Shift+Tab.
            if ((keyData == Keys.Tab || keyData == (Keys.Tab | Keys.Shift)))
            {
                // Each block checks one column's list for the focused control. Lists can be null
                // before any records are created, and all lists are indexed by the same row
                // number.
                if (SubjectTextBox != null)
                {
                    for (int i = 0; i < SubjectTextBox.Count; i++)
                    {
                        if (SubjectTextBox[i].Focused)
                        {
                            if (keyData == (Keys.Tab | Keys.Shift))
                            {
                                // Shift+Tab from the first row's subject is swallowed, so focus
                                // does not leave the record area.
                                if (i > 0)
                                {
                                    StatusTextBox[i - 1].Focus();
                                }
                                return true;
                            }
                            else
                            {
                                if (keyData == Keys.Tab)
                                {
                                    // Within a row, Tab moves from subject to finding, then to the
                                    // reference grid, action by, priority and status.
                                    FindingRichTextBox[i].Focus();
                                    return true;
                                }
                            }
                            break;
                        }
                    }
                }
                if (FindingRichTextBox != null)
                {
                    for (int i = 0; i < FindingRichTextBox.Count; i++)
                    {
                        if (FindingRichTextBox[i].Focused)
                        {
                            if (keyData == (Keys.Tab | Keys.Shift))
                            {

                                SubjectTextBox[i].Focus();
                                return true;
                            }
                            else
                            {
                                if (keyData == Keys.Tab)
                                {
                                    ReferenceDataGrid[i].Focus();
                                    // The reference grid is entered on its first row's
                                    // ReferenceName cell, so the row must have at least one grid
                                    // row.
                                    ReferenceDataGrid[i].CurrentCell = ReferenceDataGrid[i].Rows[0].Cells["ReferenceName"];
                                    return true;
                                }
                            }
                            break;
                        }
                    }
                }
                if (ActionByTextBox != null)
                {
                    for (int i = 0; i < ActionByTextBox.Count; i++)
                    {
                        if (ActionByTextBox[i].Focused)
                        {
                            if (keyData == (Keys.Tab | Keys.Shift))
                            {
                                ReferenceDataGrid[i].Focus();
                                return true;
                            }
                            else
                            {
                                if (keyData == Keys.Tab)
                                {
                                    PriorityTextBox[i].Focus();
                                    return true;
                                }
                            }
                            break;
                        }
                    }
                }
                if (PriorityTextBox != null)
                {
                    for (int i = 0; i < PriorityTextBox.Count; i++)
                    {
                        if (PriorityTextBox[i].Focused)
                        {
                            if (keyData == (Keys.Tab | Keys.Shift))
                            {
                                ActionByTextBox[i].Focus();
                                return true;
                            }
                            else
                            {
                                if (keyData == Keys.Tab)
                                {
                                    StatusTextBox[i].Focus();
                                    return true;
                                }
                            }
                            break;
                        }
                    }
                }
                if (StatusTextBox != null)
                {
                    for (int i = 0; i < StatusTextBox.Count; i++)
                    {
                        if (StatusTextBox[i].Focused)
                        {
                            if (keyData == (Keys.Tab | Keys.Shift))
                            {
                                PriorityTextBox[i].Focus();
                                return true;
                            }
                            else
                            {
                                if (keyData == Keys.Tab)
                                {
                                    // Tab from the last row's status is swallowed; from any other
                                    // row it moves to the next row's subject. For example, with 3
                                    // rows, Tab from status 1 goes to subject 2 and Tab from
                                    // status 2 stays put.
                                    if (i < SubjectTextBox.Count - 1)
                                    {
                                        SubjectTextBox[i + 1].Focus();
                                    }
                                    return true;
                                }
                            }
                            break;
                        }
                    }
                }
            }
            // Other keys, and Tab when no tracked control has focus, get the normal handling.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void ReferenceDataGrid_Enter(object sender, EventArgs e)
        {
            DataGridView vGrid = (DataGridView)sender;
            // Entering a row's reference grid makes that row current, taken from the row index
            // kept in the grid's Tag.
            currentInspectionRow = Convert.ToInt32(vGrid.Tag);
        }
        private void WorkingDateCalendar_DateSelected(object sender, DateRangeEventArgs e)
        {
            MonthCalendar vCalendar = (MonthCalendar)sender;

            WorkingDateText.Focus();
            // The picked day is written as a short date in the current culture, the form
            // WorkingDateTextIsValid parses first.
            WorkingDateText.Text = e.Start.ToShortDateString();

            // Moving focus away and back raises the text box's Validating event, which runs
            // ValidateWorkingDateText on the newly picked date right away.
            WorkingPeriodText.Focus();
            WorkingDateText.Focus();

            vCalendar.Visible = false;
        }

        private void ActivationStatusLabel_Click(object sender, EventArgs e)
        {
            if (ActivationStatusLabel.IsLink == true)
            {
                // The form opens in trial mode only when neither the current nor the old
                // activation file exists.
                bool isTrialVersion = !File.Exists(Globals.ActivationFile) && !File.Exists(Globals.OldActivationFile);
                ActivationForm activationForm = new ActivationForm(appDeactivationCode, isTrialVersion);
                if (activationForm.ShowDialog() == DialogResult.OK)
                {
                    // The status is re-read after the dialog, and the message is chosen by the
                    // mode the form reports: 23b for trial, 23 otherwise.
                    HandleActivationStatus();
                    if (applicationActivated)
                    {
                        MessageBox.Show(Utils.AppMessage(activationForm.isTrialStatus ? "23b" : "23"), Resources.ApplicationTitle + " v" + Resources.ApplicationVersion, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
        }
        /// <summary>
        /// Returns true if the working date is empty or acceptable for the current periodicity. It
        /// sets workingDateUpper to the last day an accepted entry covers, and it may set
        /// inspectionsUpdateOnly. An entry is refused if any stored inspection of any periodicity
        /// lies after it.
        /// </summary>
        private bool WorkingDateTextIsValid(string workingDate)
        {
            Collection<InspectionType> vInspections = null;
            string workingDateUpperText = "";
            string workingWeekUpper = "";
            string workingMonthUpper = "";
            int workingWeekNo = 0;
            // The current upper bound is kept so it can be put back when the entry is refused
            // after the bound was already changed.
            DateTime previousWorkingDateUpper = workingDateUpper;

            // An empty entry is accepted without any checks or changes.
            if (workingDate == "")
            {
                return true;
            }

            DateTime workingDateTime;
            if (Globals.Settings.Periodicity == PeriodicityType.Daily)
            {
                //Valid date format MM/dd/yyyy or yyyymmdd    
                if (!DateTime.TryParse(workingDate, CultureInfo.CurrentCulture, DateTimeStyles.None, out workingDateTime) &&
                    !DateTime.TryParseExact(workingDate, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out workingDateTime))
                {
                    MessageBox.Show(Utils.AppMessage("55"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return false;
                }

                //Valid date should not be greater than the current date.
                DateTime tmpDateTime = workingDateTime.Date;
                // Only the date part is compared, so today is allowed at any time of day.
                if (tmpDateTime > DateTime.Now.Date)
                {
                    MessageBox.Show(Utils.AppMessage("61"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return false;
                }

                // Three keys are made for the query below, one per stored periodicity: the day as
                // yyyyMMdd, the Jan1-based week number, and the month as yyyyMM.
                workingDateUpper = workingDateTime;
                workingDateUpperText = workingDateUpper.ToString("yyyyMMdd");
                workingWeekUpper = Utils.GetWeekNumber(workingDateTime, FirstWeekStartType.Jan1).ToString();
                workingMonthUpper = workingDateTime.ToString("yyyyMM");
            }
            else if (Globals.Settings.Periodicity == PeriodicityType.Weekly)
            {
                //Valid date format YYYY-WW      
                int vYear;
                // The entry must be a four-digit year, a dash, then a number; a string shorter
                // than five characters is refused before Substring could throw.
                if (workingDate.Length < 5 ||
                    (!DateTime.TryParseExact(workingDate.Substring(0, 4), "yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out workingDateTime)) ||
                     workingDate.Substring(4, 1) != "-" ||
                    (!Int32.TryParse(workingDate.Substring(5), out workingWeekNo)))
                {
                    MessageBox.Show(Utils.AppMessage("57"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return false;
                }
                if (workingWeekNo < 1)
                {
                    MessageBox.Show(Utils.AppMessage("57"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return false;
                }
                vYear = workingDateTime.Year;
                int vWeekNo = workingWeekNo;
                // The week count of the year comes from the week number of 31 December.
                // GetWeekNumber's result is taken modulo 100, so it holds the year times 100 plus
                // the week.
                DateTime vDateTime = workingDateTime.AddYears(1);
                vDateTime = new DateTime(vDateTime.Year, 1, 1);
                if (vWeekNo > Utils.GetWeekNumber(vDateTime.AddDays(-1)) % 100)
                {
                    MessageBox.Show(Utils.AppMessage("57"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return false;
                }
                // For example, year 2021 and week 7 give 202107.
                workingWeekNo = vYear * 100 + vWeekNo;

                //Valid date should not be greater than the current date.
                DateTime tmpDateTime = DateTime.Now;
                string tmp = Utils.GetWeekNumber(tmpDateTime).ToString();
                // Both values are six digits, so comparing them as strings gives the same order as
                // comparing them as numbers.
                if (String.Compare(workingWeekNo.ToString(), tmp) > 0)
                {
                    MessageBox.Show(Utils.AppMessage("62"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return false;
                }

                // The bound becomes the last day of the chosen week, and the month key is taken
                // from that day.
                workingDateUpper = Utils.GetLastDateOfWeekNumber(workingWeekNo);
                workingDateUpperText = workingDateUpper.ToString("yyyyMMdd");
                if (Globals.Settings.FirstWeekStart == FirstWeekStartType.FirstFullWeek)
                {
                    // When weeks start at the first full week, the week key is recomputed from
                    // that last day with Jan1 numbering, so the query uses the same week numbering
                    // as the daily and monthly branches.
                    workingWeekUpper = Utils.GetWeekNumber(Utils.GetLastDateOfWeekNumber(workingWeekNo), FirstWeekStartType.Jan1).ToString();
                }
                else
                {
                    workingWeekUpper = workingWeekNo.ToString();
                }
                workingMonthUpper = workingDateUpperText.Substring(0, 6);
            }
            else if (Globals.Settings.Periodicity == PeriodicityType.Monthly)
            {
                //Valid date format YYYY-M
                if (!DateTime.TryParseExact(workingDate, "yyyy-M", CultureInfo.InvariantCulture, DateTimeStyles.None, out workingDateTime))
                {
                    MessageBox.Show(Utils.AppMessage("59"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return false;
                }
                string convertedworking = workingDateTime.ToString("yyyyMM");
                
                //Valid date should not be greater than the current date.              
                string tmp = DateTime.Now.ToString("yyyyMM");
                if (String.Compare(convertedworking, tmp) > 0)
                {
                    MessageBox.Show(Utils.AppMessage("63"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return false;
                }

                // The bound is the month's last day; DaysInMonth handles leap years, so February
                // gives 28 or 29.
                DateTime vDateTime = new DateTime(workingDateTime.Year, workingDateTime.Month, DateTime.DaysInMonth(workingDateTime.Year, workingDateTime.Month));
                workingDateUpperText = vDateTime.ToString("yyyyMMdd");
                workingDateUpper = vDateTime;

                workingWeekUpper = Utils.GetWeekNumber(vDateTime, FirstWeekStartType.Jan1).ToString();
                workingMonthUpper = workingDateTime.ToString("yyyyMM");
            }

            // Any stored record whose key is later than the bound for its own periodicity is
            // selected: days compared as yyyyMMdd, weeks as yyyyww and months as yyyyMM. The
            // results are ordered by date and number.
            vInspections = DBHandler.readInspections(false,
                String.Format("((Periodicity={0} AND InspectionDate > {1}) OR" +
                              "  (Periodicity={2} AND InspectionDate > {3}) OR" +
                              "  (Periodicity={4} AND InspectionDate > {5}))", (int)PeriodicityType.Daily, workingDateUpperText, (int)PeriodicityType.Weekly, workingWeekUpper, (int)PeriodicityType.Monthly, workingMonthUpper),
                "InspectionDate, InspectionNumber");

            if (vInspections.Count() > 0)
            {
                bool isValid = false;
                switch (Globals.Settings.Periodicity)
                {
                    case PeriodicityType.Daily:
                        // A later record normally blocks the date. A special user may still pick a
                        // daily date up to 7 days before the latest later daily inspection, and
                        // then only updates are allowed; later weekly or monthly records alone
                        // (six-digit keys) block it.
                        InspectionType latestDay = vInspections.Where(x => x.Periodicity == PeriodicityType.Daily).OrderByDescending(x => x.InspectionDate).FirstOrDefault();
                        if (Globals.IsSpecialUser && latestDay != null)
                        {
                            // SPECIAL USER
                            DateTime upperdate = DateTime.ParseExact(latestDay.InspectionDate.ToString(), "yyyyMMdd", CultureInfo.InvariantCulture);
                            // For example, if the latest later daily inspection is on day D, an
                            // entry of D-7 is accepted in update-only mode and D-8 is refused.
                            if (workingDateUpper >= upperdate.AddDays(-7))
                            {
                                inspectionsUpdateOnly = true;
                                isValid = true;
                            }
                        }

                        if (!isValid)
                        { 
                            MessageBox.Show(string.Format(Utils.AppMessage("56"), workingDate), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        }
                        break;

                    case PeriodicityType.Weekly:
                        MessageBox.Show(string.Format(Utils.AppMessage("58"), workingDate), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        break;

                    case PeriodicityType.Monthly:
                        MessageBox.Show(string.Format(Utils.AppMessage("60"), workingDate), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        break;
                }
                if (!isValid)
                {
                    // A refused entry leaves workingDateUpper as it was before the call.
                    workingDateUpper = previousWorkingDateUpper;
                }
                return isValid;
            }
            else
            {
                // A valid weekly entry is rewritten with a two-digit week, so 2021-7 becomes
                // 2021-07. Daily and monthly text is left as typed.
                if (Globals.Settings.Periodicity == PeriodicityType.Weekly)
                {
                    WorkingDateText.Text = (
                    workingWeekNo.ToString().Substring(0, 4) + "-" +
                    workingWeekNo.ToString().Substring(4).PadLeft(2, '0')
                    );

                }
                return true;
            }

        }

        /// <summary>
        /// Returns false only when a changed date fails validation. In that case the edit is
        /// reverted and the previous mode kept. workingDateChangeAct is cleared while validating,
        /// so a Validating event raised by the message boxes or by focus changes returns early
        /// instead of validating again.
        /// </summary>
        private bool ValidateWorkingDateText()
        {
            // An unchanged date is accepted without revalidating or reloading.
            if (origWorkingDate == WorkingDateText.Text)
            {
                return true;
            }
            else
            {
                if (workingDateChangeAct)
                {
                    workingDateChangeAct = false;
                    // The update-only mode is cleared before validation, since only a special-user
                    // daily date sets it again. It is restored if the new date is refused.
                    bool updateOnly = inspectionsUpdateOnly;
                    inspectionsUpdateOnly = false;
                    if (!WorkingDateTextIsValid(WorkingDateText.Text))
                    {
                        inspectionsUpdateOnly = updateOnly;
                        // Undo reverts the last edit, and the text is then rebuilt from
                        // inspectionWorkingDate, so the box always ends up showing the last
                        // accepted date.
                        WorkingDateText.Undo();
                        string tmp;
                        if (Globals.Settings.Periodicity == PeriodicityType.Daily)
                        {
                            // inspectionWorkingDate holds a yyyyMMdd value. It is turned back into
                            // the short date shown in the box.
                            tmp = DateTime.ParseExact(inspectionWorkingDate.ToString(), "yyyyMMdd", CultureInfo.InvariantCulture).ToShortDateString();
                        }
                        else
                        {
                            // A week or month is held as yyyynn and shown as "yyyy-nn".
                            tmp = inspectionWorkingDate.ToString().Insert(4, "-");
                        }
                        // Text is assigned only if it differs, to avoid another TextChanged.
                        if (WorkingDateText.Text != tmp) { WorkingDateText.Text = tmp; }
                        workingDateChangeAct = true;
                        return false;
                    }

                    // The accepted text is applied first, then the inspection data is reloaded for
                    // it.
                    SetWorkingDate(WorkingDateText.Text, false);
                    FillInspectionData();
                    workingDateChangeAct = true;
                }
            }
            return true;
        }
        private void WorkingDateText_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The result is not used to cancel the event, so focus still moves on after a refused
            // date, with the box already reverted.
            ValidateWorkingDateText();
        }
        private void AddRecord()
        {

            // A new row is added only when every panel has a record and the last record has been
            // saved (its Id is not -1), so at most one unsaved new row exists.
            if ((inspectionPanel.Count == inspections.Count) && (inspections[inspections.Count - 1].Id > -1))//all inspection records have been saved       
            {
                // The row that was current is remembered before the required-field check and
                // before the new row becomes current.
                previousInspectionRow = currentInspectionRow;

                if (!CheckAllRequiredItemsFilled())
                {
                    return;
                }
                // Change tracking is off while the new row's controls are built, so their setup is
                // not counted as a user edit.
                registerInspectionChanges = false;

                CreateInspectionRecord(inspections.Count, null);
                // Layout resumes without forcing an immediate layout pass.
                CurrentInspectionTabPage.ResumeLayout(false);
                SubjectTextBox[(inspectionPanel.Count - 1)].Focus();
                SubjectTextBox[(inspectionPanel.Count - 1)].Visible = true;
                // Focus is requested again after the box is made visible, because Focus has no
                // effect on a hidden control.
                SubjectTextBox[(inspectionPanel.Count - 1)].Focus();

                registerInspectionChanges = true;
            }
        }


        private void AddRecordButton_Click(object sender, EventArgs e)
        {
            AddRecord();
        }
        private void AttachedFileAttachButton_Click(object sender, EventArgs e)
        {
            Button button = (Button)sender;
            // The button's Tag holds a kind and a row index joined by '_', for example Photo_3 for
            // row 3.
            string[] vNames = button.Tag.ToString().Split('_');
            string vButtonName = vNames[0];
            currentInspectionRow = Convert.ToInt32(vNames[1]);
            OpenFileDialog vSelectFile = new OpenFileDialog();
            if (vButtonName == "Photo")//it's an image
            {
                ImageCodecInfo[] codecs = ImageCodecInfo.GetImageEncoders();
                // The filter is one entry whose pattern joins the extension lists of all installed
                // image encoders with ';'.
                string extensions = Utils.AppLabel("Image Files", "202b") + "|";
                foreach (var item in codecs)
                {
                    extensions += item.FilenameExtension + ";";
                }
                vSelectFile.Filter = extensions;
                vSelectFile.Title = string.Format(Utils.AppMessage("117"), inspections[currentInspectionRow].ReferenceNumber);
            }
            else
            {
                vSelectFile.Title = string.Format(Utils.AppMessage("120a"), inspections[currentInspectionRow].ReferenceNumber);
            }
            // The dialog starts in the last folder a file was picked from, or in the executable's
            // folder if none has been used yet.
            if (Globals.LastLinkFileDir != "")
            {
                vSelectFile.InitialDirectory = Globals.LastLinkFileDir;
            }
            else
            {
                vSelectFile.InitialDirectory = Path.GetDirectoryName(Application.ExecutablePath);
            }

            button.Visible = false;
            vSelectFile.ShowDialog();
            // A cancelled dialog returns an empty file name and nothing further happens.
            string vFileName = vSelectFile.FileName;

            if (vFileName != "")
            {
                if (File.Exists(vFileName))
                {
                    Globals.LastLinkFileDir = Path.GetDirectoryName(vFileName);
                    try
                    {
                        // Image.FromFile keeps the file open for as long as the image lives, so
                        // the photo it replaces is disposed.
                        Image previous = PhotoImage[currentInspectionRow].Image;
                        PhotoImage[currentInspectionRow].Image = Image.FromFile(vFileName);
                        if (previous != null) previous.Dispose();
                        inspections[currentInspectionRow].PhotoFileName = Path.GetFileName(vFileName);
                        inspections[currentInspectionRow].Photo = PhotoImage[currentInspectionRow].Image;
                        InspectionType inspection = inspections[currentInspectionRow];
                        // The record is saved right away with the new photo and file name.
                        DBHandler.updateInspection(ref inspection, true);
                    }
                    // A file that is no image GDI+ can read throws OutOfMemoryException.
                    catch (Exception err) when (err is IOException || err is OutOfMemoryException)
                    {
                        MessageBox.Show(string.Format(Utils.AppMessage("118"), vFileName) + "\r\n(" + err.Message + ")", Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                }
                else
                {
                    MessageBox.Show(string.Format(Utils.AppMessage("91"), vFileName), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
        }
        private void AttachedFileRemoveButton_Click(object sender, EventArgs e)
        {
            Button button = (Button)sender;
            // The Tag is read the same way as in the attach handler: a kind and a row index split
            // on '_'.
            string[] vNames = button.Tag.ToString().Split('_');
            string vButtonName = vNames[0];
            currentInspectionRow = Convert.ToInt32(vNames[1]);
            OpenFileDialog vSelectFile = new OpenFileDialog();
            if (vButtonName == "Photo") //it's and image
            {
                // Removal needs a Yes answer; the photo and its file name are then cleared on
                // screen and in the record, and the record is saved.
                bool vRemove = MessageBox.Show(string.Format(Utils.AppMessage("119"), inspections[currentInspectionRow].ReferenceNumber), Utils.AppMessage("SIR"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
                if (vRemove)
                {
                    try
                    {
                        InspectionType inspection = inspections[currentInspectionRow];
                        inspection.Photo = null;
                        inspection.PhotoFileName = "";
                        PhotoImage[currentInspectionRow].Image = null;
                        DBHandler.updateInspection(ref inspection, true);
                    }
                    catch (IOException err)
                    {
                        MessageBox.Show(string.Format(Utils.AppMessage("119"), inspections[currentInspectionRow].ReferenceNumber) + "\r\n(" + err.Message + ")", Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                }
            }
        }
        private void LargePhotoImage_Click(object sender, EventArgs e)
        {
            // Clicking the enlarged photo closes it.
            LargePhotoPanel.Visible = false;
        }
        private void WorkingDateText_Leave(object sender, EventArgs e)
        {
            // The calendar stays open when focus has moved into it, as happens while a day is
            // being picked with the mouse.
            if (!WorkingDateCalendar.Focused)
            {
                WorkingDateCalendar.Visible = false;
            }
        }
        private void WorkingDateText_MouseClick(object sender, MouseEventArgs e)
        {

        }
        private void WorkingDateText_Click(object sender, EventArgs e)
        {
            // The calendar is offered only for daily periodicity; a click toggles it.
            if (Globals.Settings.Periodicity == PeriodicityType.Daily)
            {
                if (WorkingDateCalendar.Visible)
                {
                    WorkingDateCalendar.Visible = false;
                }
                else
                {
                    DateTime selectedInspectionDate = DateTime.Now;
                    // The box's date is preselected only if it parses and lies within the
                    // calendar's range; otherwise the calendar keeps its current date.
                    if (WorkingDateText.Text != "" && DateTime.TryParse(WorkingDateText.Text, out selectedInspectionDate) && selectedInspectionDate >= WorkingDateCalendar.MinDate && selectedInspectionDate <= WorkingDateCalendar.MaxDate)
                    {
                        WorkingDateCalendar.SetDate(selectedInspectionDate);
                    }
                    // The maximum is the last second of today, so today can be picked and later
                    // days cannot.
                    WorkingDateCalendar.MaxDate = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
                    WorkingDateCalendar.Left = WorkingDateText.Left;
                    WorkingDateCalendar.Visible = true;
                    WorkingDateCalendar.BringToFront();
                }
            }
        }
        private void PreviousInspectionsDataGrid_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Column 7 holds the status. A click there lays the shared status combo box over the
            // cell, and a click on any other cell hides it.
            if (e.ColumnIndex == 7 && e.RowIndex > -1)//Status
            {
                System.Drawing.Rectangle rect = PreviousInspectionsDataGrid.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, cutOverflow: true);
                StatusPrevComboBox.Left = PreviousInspectionsDataGrid.Left + rect.Left;
                StatusPrevComboBox.Top = PreviousInspectionsDataGrid.Top + rect.Top;
                StatusPrevComboBox.Width = rect.Width;
                StatusPrevComboBox.Height = rect.Height;
                StatusPrevComboBox.TabIndex = 0;
                StatusPrevComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", Globals.CurrentFontSize, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
                // The flag is off while the row's status is loaded into the box and turned back on
                // once the box has focus, so this load is not handled as a user choice.
                statusPrevComboAct = false;
                // The grid row index is kept in Tag for later use.
                StatusPrevComboBox.Tag = e.RowIndex;
                StatusPrevComboBox.SelectedValue = (StatusType)PreviousInspectionsDataGrid.Rows[e.RowIndex].Cells["StatusId"].Value;
                StatusPrevComboBox.Visible = true;
                StatusPrevComboBox.BringToFront();
                StatusPrevComboBox.Focus();
                statusPrevComboAct = true;
            }
            else
            {
                StatusPrevComboBox.Visible = false;
            }
            // Column 8 holds the photo. A photo is loaded from the database by the row's Id only
            // when the row has a photo file name.
            if (e.ColumnIndex == 8 && e.RowIndex > -1)//Photo
            {
                object o = PreviousInspectionsDataGrid.Rows[e.RowIndex].Cells["PhotoFileName"].Value;
                if (o != null && o.ToString() != "")
                {
                    int inspecId = (int)PreviousInspectionsDataGrid.Rows[e.RowIndex].Cells["Id"].Value;
                    MemoryStream vStream = DBHandler.getInspectionPhoto(inspecId);
                    if (vStream != null)
                    {
                        LargePhotoImage.Image = Image.FromStream(vStream);
                        // A photo that fits inside the client area is shown at its own size.
                        if ((LargePhotoImage.Image.Width <= ClientSize.Width) &&
                            (LargePhotoImage.Image.Height <= ClientSize.Height))
                        {
                            LargePhotoPanel.Width = LargePhotoImage.Image.Width;
                            LargePhotoPanel.Height = LargePhotoImage.Image.Height;
                        }
                        else
                        {
                            // Otherwise the photo is scaled to fill the height when it is
                            // relatively taller than the window, and to fill the width when it is
                            // relatively wider. For example, in a 1000x800 area a 2000x1000 photo
                            // (ratio 2 > 1.25) becomes 1000x500, and a 900x1200 photo becomes
                            // 600x800.
                            double imageRatio = (double)LargePhotoImage.Image.Width / (double)LargePhotoImage.Image.Height;
                            double screenRatio = (double)ClientSize.Width / (double)ClientSize.Height;

                            if ((LargePhotoImage.Image.Width <= ClientSize.Width) || (imageRatio <= screenRatio))
                            {
                                LargePhotoPanel.Height = ClientSize.Height;
                                LargePhotoPanel.Width = (int)(LargePhotoPanel.Height * imageRatio);
                            }
                            else if ((LargePhotoImage.Image.Height <= ClientSize.Height) || (imageRatio > screenRatio))
                            {
                                LargePhotoPanel.Width = ClientSize.Width;
                                LargePhotoPanel.Height = (int)(LargePhotoPanel.Width / imageRatio);
                            }
                        }
                        // The panel is centred, or set 1 pixel from the edge when it fills that
                        // dimension. For example, a 1000x500 panel in a 1000x800 area gets left 1
                        // and top 150.
                        LargePhotoPanel.Left = (ClientSize.Width <= LargePhotoPanel.Width) ? 1 : ((ClientSize.Width - LargePhotoPanel.Width) / 2);
                        LargePhotoPanel.Top = (ClientSize.Height <= LargePhotoPanel.Height) ? 1 : ((ClientSize.Height - LargePhotoPanel.Height) / 2);
                        LargePhotoPanel.Visible = true;
                        LargePhotoPanel.BringToFront();
                    }
                }
            }
            else
            {
                LargePhotoPanel.Visible = false;
            }
        }
        private void DateFromDateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            // The previous-inspections list is reloaded each time the start date changes.
            FillPreviousInspectionsData();
        }
    }
}
