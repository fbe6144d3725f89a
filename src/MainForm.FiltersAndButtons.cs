/*
 * Event handlers and helpers for the inspection form's filters, working-date stepping, record copy
 * and paste, required-field checks and deactivation. The status, action-by and priority list boxes
 * are filled from fixed statuses or from DBHandler reads. Each restores its saved selection from a
 * comma-separated option string, and its change handler rewrites that string and reloads the
 * previous-inspections grid. The grid's Copy menu puts a header line and record Ids on the
 * clipboard, and the Paste button reads them back to clone records. The Up and Down buttons move
 * inspectionWorkingDate by one day, week or month and then run ValidateWorkingDateText.
 */
using RichTextBoxExtended;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Windows.Forms;

namespace SIR
{
    public partial class MainForm : Form
    {

        /// <summary>
        /// Changing the end date of the range reloads the previous-inspections grid straight away;
        /// no apply step is needed.
        /// </summary>
        private void DateToDateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            FillPreviousInspectionsData();
        }

        /// <summary>
        /// Keeps the status filter combo box as wide as the grid's Status column, but only while
        /// the combo box is shown.
        /// </summary>
        private void PreviousInspectionsDataGrid_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (e.Column.Name == "Status" && StatusPrevComboBox.Visible)
            {
                StatusPrevComboBox.Width = e.Column.Width;
            }
        }

        private void PhotoImage_Paint(object sender, PaintEventArgs e)
        {
            // The Tag holds the row index into inspectionPanel, so the box can find the height of
            // its row's layout cell.
            PictureBox gPbx = (PictureBox)sender;
            int gI = Convert.ToInt32(gPbx.Tag);

            // A box of a page that FillInspectionData has since rebuilt may still be painted; its
            // row is no longer in inspectionPanel.
            if (!PhotoImage.Contains(gPbx))
                return;

            if (gPbx.Image != null)
            {

                // Scales the box height to the image's aspect ratio at the box's current width,
                // capped at the row's cell height less 4 pixels. Multiplying before dividing keeps
                // precision in integer math. For an 800x600 image in a 200-wide box the height is
                // 600*200/800 = 150; if the cell is only 120 high, the box gets 116.
                if (gPbx.Image.Height * gPbx.Width / gPbx.Image.Width <= inspectionPanel[gI][7].Height - 4)
                {
                    gPbx.Height = gPbx.Image.Height * gPbx.Width / gPbx.Image.Width;
                }
                else
                {
                    gPbx.Height = inspectionPanel[gI][7].Height - 4;
                }
            }
        }

        private void LargePhotoCloseButton_Click(object sender, EventArgs e)
        {
            LargePhotoPanel.Visible = false;
        }

        /// <summary>
        /// Runs only while filterAct is set, so selections made while the list is being filled do
        /// not trigger a reload.
        /// </summary>
        private void StatusFilterListBox_SelectedValueChanged(object sender, EventArgs e)
        {
            if (filterAct)
            {
                // Rebuilds the option string from scratch as the selected Values joined by commas.
                // Selecting items with values 1 and 3 gives "1,3", and selecting nothing leaves it
                // empty.
                StatusFilterOptions = "";
                if (StatusFilterListBox.SelectedItems.Count > 0)
                {
                    // Each item is a KeyValuePair because the list is bound through a
                    // BindingSource over a Dictionary. Key is the label shown and Value is the
                    // status number.
                    KeyValuePair<string, int> gKVP = new KeyValuePair<string, int>("", -1);

                    for (int gIdx = 0; gIdx < StatusFilterListBox.SelectedItems.Count; gIdx++)
                    {
                        gKVP = (KeyValuePair<string, int>)StatusFilterListBox.SelectedItems[gIdx];
                        StatusFilterOptions += (StatusFilterOptions.Length > 0 ? "," : "") + gKVP.Value.ToString();
                    }
                }

                FillPreviousInspectionsData();
            }
        }

        /// <summary>
        /// Binds the six fixed statuses, with their labels from Utils.AppLabel, to the status
        /// filter. It then restores the selection that StatusFilterOptions describes.
        /// </summary>
        private void FillStatusFilterListBox()
        {
            Dictionary<string, int> gDictionary = new Dictionary<string, int>();
            KeyValuePair<string, int> gKVP = new KeyValuePair<string, int>("", -1);
            gDictionary.Add(Utils.AppLabel("Completed","ST1"), (int)SIRTypes.StatusType.Completed);
            gDictionary.Add(Utils.AppLabel("Late Complete", "ST2"), (int)SIRTypes.StatusType.LateComplete);
            gDictionary.Add(Utils.AppLabel("In Progress", "ST3"), (int)SIRTypes.StatusType.InProgress);
            gDictionary.Add(Utils.AppLabel("No Action", "ST4"), (int)SIRTypes.StatusType.NoAction);
            gDictionary.Add(Utils.AppLabel("Obsolete", "ST5"), (int)SIRTypes.StatusType.Obsolete);
            gDictionary.Add(Utils.AppLabel("Future", "ST6"), (int)SIRTypes.StatusType.Future);
            // Display and value members name the KeyValuePair properties Key and Value, which the
            // handlers and the restore loops below cast back to.
            StatusFilterListBox.DataBindings.Clear();
            StatusFilterListBox.DisplayMember = "Key";
            StatusFilterListBox.ValueMember = "Value";
            StatusFilterListBox.DataSource = new BindingSource(gDictionary, null);
            StatusFilterListBox.SelectedItems.Clear();
            // For each saved value, any item whose Value prints the same is selected. Saved values
            // that match no item are ignored.
            if (StatusFilterOptions.Length > 0 && StatusFilterOptions != "-99")
            {
                string[] gValues = StatusFilterOptions.Split(',');
                for (int gF = 0; gF < gValues.Length; gF++)
                {
                    for (int gi = 0; gi < StatusFilterListBox.Items.Count; gi++)
                    {
                        gKVP = (KeyValuePair<string, int>)StatusFilterListBox.Items[gi];
                        if (gKVP.Value.ToString() == gValues[gF])
                        {
                            StatusFilterListBox.SetSelected(gi, true);
                        }
                    }
                }
            }
            else if (StatusFilterOptions == "-99")
            {
                for (int gIdx = 0; gIdx < StatusFilterListBox.Items.Count; gIdx++)
                {
                    StatusFilterListBox.SetSelected(gIdx, true);
                    // SelectedItems follows list order here, so index gIdx matches the item just
                    // selected once all earlier items are also selected.
                    gKVP = (KeyValuePair<string, int>)StatusFilterListBox.SelectedItems[gIdx];
                    StatusFilterOptions += (StatusFilterOptions.Length > 0 ? "," : "") + gKVP.Value.ToString();
                }
            }
        }

        /// <summary>
        /// Same pattern as the status handler: rewrites ActionByFilterOptions from the selected
        /// Values and reloads the grid, only while filterAct is set.
        /// </summary>
        private void ActionByFilterListBox_SelectedValueChanged(object sender, EventArgs e)
        {
            if (filterAct)
            {
                ActionByFilterOptions = "";
                if (ActionByFilterListBox.SelectedItems.Count > 0)
                {
                    KeyValuePair<string, int> gKVP = new KeyValuePair<string, int>("", -1);

                    for (int gIdx = 0; gIdx < ActionByFilterListBox.SelectedItems.Count; gIdx++)
                    {
                        gKVP = (KeyValuePair<string, int>)ActionByFilterListBox.SelectedItems[gIdx];
                        ActionByFilterOptions += (ActionByFilterOptions.Length > 0 ? "," : "") + gKVP.Value.ToString();
                    }
                }

                FillPreviousInspectionsData();
            }
        }

        /// <summary>
        /// Loads the action-by entries from the database and binds name to Id, then restores the
        /// saved ActionByFilterOptions selection the same way the status filter does.
        /// </summary>
        private void FillActionByFilterListBox()
        {
            Dictionary<string, int> gDictionary = new Dictionary<string, int>();
            KeyValuePair<string, int> gKVP = new KeyValuePair<string, int>("", -1);
            Collection<SIRTypes.ActionByType> gActionBys = DBHandler.readActionBy("", "");

            ActionByFilterListBox.DataBindings.Clear();
            // DataSource is cleared first because Items.Clear throws while a list box is
            // data-bound.
            ActionByFilterListBox.DataSource = null;
            ActionByFilterListBox.Items.Clear();
            if (gActionBys.Count > 0)
            {
                foreach (SIRTypes.ActionByType gActionBy in gActionBys)
                {
                    // Dictionary.Add throws on a repeated key, so two entries with the same name
                    // stop the fill here.
                    gDictionary.Add(gActionBy.Name, gActionBy.Id);
                }
                ActionByFilterListBox.DisplayMember = "Key";
                ActionByFilterListBox.ValueMember = "Value";
                ActionByFilterListBox.DataSource = new BindingSource(gDictionary, null);
            }
            // When the database returns no rows, the list stays empty and the restore loops below
            // find nothing to select.
            ActionByFilterListBox.SelectedItems.Clear();
            if (ActionByFilterOptions.Length > 0 && ActionByFilterOptions != "-99")
            {
                string[] gValues = ActionByFilterOptions.Split(',');
                for (int gF = 0; gF < gValues.Length; gF++)
                {
                    for (int gi = 0; gi < ActionByFilterListBox.Items.Count; gi++)
                    {
                        gKVP = (KeyValuePair<string, int>)ActionByFilterListBox.Items[gi];
                        if (gKVP.Value.ToString() == gValues[gF])
                        {
                            ActionByFilterListBox.SetSelected(gi, true);
                        }
                    }
                }
            }
            else if (ActionByFilterOptions == "-99")
            {
                for (int gIdx = 0; gIdx < ActionByFilterListBox.Items.Count; gIdx++)
                {
                    ActionByFilterListBox.SetSelected(gIdx, true);
                    gKVP = (KeyValuePair<string, int>)ActionByFilterListBox.SelectedItems[gIdx];
                    ActionByFilterOptions += (ActionByFilterOptions.Length > 0 ? "," : "") + gKVP.Value.ToString();
                }
            }
        }

        /// <summary>
        /// Same pattern as the other filter handlers, for PriorityFilterOptions.
        /// </summary>
        private void PriorityFilterListBox_SelectedValueChanged(object sender, EventArgs e)
        {
            if (filterAct)
            {
                PriorityFilterOptions = "";
                if (PriorityFilterListBox.SelectedItems.Count > 0)
                {
                    KeyValuePair<string, int> gKVP = new KeyValuePair<string, int>("", -1);

                    for (int gIdx = 0; gIdx < PriorityFilterListBox.SelectedItems.Count; gIdx++)
                    {
                        gKVP = (KeyValuePair<string, int>)PriorityFilterListBox.SelectedItems[gIdx];
                        PriorityFilterOptions += (PriorityFilterOptions.Length > 0 ? "," : "") + gKVP.Value.ToString();
                    }
                }

                FillPreviousInspectionsData();
            }
        }

        /// <summary>
        /// Binds priority codes to their Ids. The saved PriorityFilterOptions selection is restored
        /// only when at least one priority was read.
        /// </summary>
        private void FillPriorityFilterListBox()
        {
            Dictionary<string, int> gDictionary = new Dictionary<string, int>();
            KeyValuePair<string, int> gKVP = new KeyValuePair<string, int>("", -1);
            Collection<SIRTypes.PriorityType> gPriorities = DBHandler.readPriorities("");

            PriorityFilterListBox.DataBindings.Clear();
            PriorityFilterListBox.DataSource = null;
            PriorityFilterListBox.Items.Clear();

            if (gPriorities.Count > 0)
            {
                foreach (SIRTypes.PriorityType gPriority in gPriorities)
                {
                    gDictionary.Add(gPriority.PriorityCode, gPriority.Id);
                }
                // Here DataSource is set before DisplayMember and ValueMember, the reverse of the
                // other two fill methods.
                PriorityFilterListBox.DataSource = new BindingSource(gDictionary, null);
                PriorityFilterListBox.DisplayMember = "Key";
                PriorityFilterListBox.ValueMember = "Value";
            }
            if (gDictionary.Count > 0)
            {
                PriorityFilterListBox.SelectedItems.Clear();
                if (PriorityFilterOptions.Length > 0 && PriorityFilterOptions != "-99")
                {
                    string[] gValues = PriorityFilterOptions.Split(',');

                    for (int gF = 0; gF < gValues.Length; gF++)
                    {
                        for (int gi = 0; gi < PriorityFilterListBox.Items.Count; gi++)
                        {
                            gKVP = (KeyValuePair<string, int>)PriorityFilterListBox.Items[gi];
                            if (gKVP.Value.ToString() == gValues[gF])
                            {
                                PriorityFilterListBox.SetSelected(gi, true);
                            }
                        }
                    }
                }
                else if (PriorityFilterOptions == "-99")
                {
                    for (int gIdx = 0; gIdx < PriorityFilterListBox.Items.Count; gIdx++)
                    {
                        PriorityFilterListBox.SetSelected(gIdx, true);
                        gKVP = (KeyValuePair<string, int>)PriorityFilterListBox.SelectedItems[gIdx];
                        PriorityFilterOptions += (PriorityFilterOptions.Length > 0 ? "," : "") + gKVP.Value.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Deletes only when a row is current and its record has been stored, that is, when its Id
        /// is not -1.
        /// </summary>
        private void DeleteRecordButton_Click(object sender, EventArgs e)
        {
            if (currentInspectionRow >= 0 && inspections[currentInspectionRow].Id > -1)
            {
                deleteInspection(currentInspectionRow);
            }
        }

        /// <summary>
        /// Shows or hides every statistics text box. Whichever way visibility goes, it also resets
        /// the counts to 0 and the percentage fields to -1.
        /// </summary>
        private void SetStatFieldsVisible(bool visible)
        {
            StatBCountRaisedTextBox.Visible = visible;
            StatBCountClosedTextBox.Visible = visible;
            StatBCountPendingTextBox.Visible = visible;
            StatBCountCriticalTextBox.Visible = visible;
            StatB1TextBox.Visible = visible;
            StatB1PctTodayTextBox.Visible = visible;
            StatB1PctPrevMonthTextBox.Visible = visible;
            StatB1Pct3MonthTextBox.Visible = visible;
            StatB2TextBox.Visible = visible;
            StatB2PctTodayTextBox.Visible = visible;
            StatB2PctPrevMonthTextBox.Visible = visible;
            StatB2Pct3MonthTextBox.Visible = visible;
            StatCNosOfItemsTextBox.Visible = visible;
            StatCThisMonthTextBox.Visible = visible;
            StatCPrevMonthTextBox.Visible = visible;
            StatC3MonthTextBox.Visible = visible;
            StatANosOfItemsTextBox.Visible = visible;
            StatAThisMonthTextBox.Visible = visible;
            StatAPrevMonthTextBox.Visible = visible;
            StatA3MonthTextBox.Visible = visible;
            StatCCountRaisedTextBox.Visible = visible;
            StatCCountClosedTextBox.Visible = visible;
            StatCCountPendingTextBox.Visible = visible;
            StatCCountObsoleteTextBox.Visible = visible;
            StatCCountCriticalTextBox.Visible = visible;
            StatC1TextBox.Visible = visible;
            StatC2TextBox.Visible = visible;
            StatC3TextBox.Visible = visible;
            StatC4TextBox.Visible = visible;
            StatC1ThisMonthTextBox.Visible = visible;
            StatC2ThisMonthTextBox.Visible = visible;
            StatC3ThisMonthTextBox.Visible = visible;
            StatC4ThisMonthTextBox.Visible = visible;
            StatC1PrevMonthTextBox.Visible = visible;
            StatC2PrevMonthTextBox.Visible = visible;
            StatC3PrevMonthTextBox.Visible = visible;
            StatC4PrevMonthTextBox.Visible = visible;
            StatC13MonthTextBox.Visible = visible;
            StatC23MonthTextBox.Visible = visible;
            StatC33MonthTextBox.Visible = visible;
            StatC43MonthTextBox.Visible = visible;
            StatACountRaisedTextBox.Visible = visible;
            StatACountClosedTextBox.Visible = visible;
            StatACountPendingTextBox.Visible = visible;
            StatACountObsoleteTextBox.Visible = visible;
            StatACountCriticalTextBox.Visible = visible;
            StatA1TextBox.Visible = visible;
            StatA2TextBox.Visible = visible;
            StatA3TextBox.Visible = visible;
            StatA4TextBox.Visible = visible;
            StatA1ThisMonthTextBox.Visible = visible;
            StatA2ThisMonthTextBox.Visible = visible;
            StatA3ThisMonthTextBox.Visible = visible;
            StatA4ThisMonthTextBox.Visible = visible;
            StatA1PrevMonthTextBox.Visible = visible;
            StatA2PrevMonthTextBox.Visible = visible;
            StatA3PrevMonthTextBox.Visible = visible;
            StatA4PrevMonthTextBox.Visible = visible;
            StatA13MonthTextBox.Visible = visible;
            StatA23MonthTextBox.Visible = visible;
            StatA33MonthTextBox.Visible = visible;
            StatA43MonthTextBox.Visible = visible;
            statBCountRaised = 0;
            statBCountClosed = 0;
            statBCountPending = 0;
            statBCountObsolete = 0;
            statBCountCritical = 0;
            statB1PctCriticalToday = -1;
            statB1PctCriticalPrevMonth = -1;
            statB1PctCritical3Month = -1;
            statB2PctClosedToday = -1;
            statB2PctClosedPrevMonth = -1;
            statB2PctClosed3Month = -1;
            statACountRaised = 0;
            statACountClosed = 0;
            statACountPending = 0;
            statACountObsolete = 0;
            statACountCritical = 0;
            statA1PctCriticalThisMonth = -1;
            statA1PctCriticalPrevMonth = -1;
            statA1PctCritical3Month = -1;
            statA2PctClosedThisMonth = -1;
            statA2PctClosedPrevMonth = -1;
            statA2PctClosed3Month = -1;
            statA3PctPendingThisMonth = -1;
            statA3PctPendingPrevMonth = -1;
            statA3PctPending3Month = -1;
            statA4PctObsoleteThisMonth = -1;
            statA4PctObsoletePrevMonth = -1;
            statA4PctObsolete3Month = -1;
            statCCountRaised = 0;
            statCCountClosed = 0;
            statCCountPending = 0;
            statCCountObsolete = 0;
            statCCountCritical = 0;
            statC1PctCriticalThisMonth = -1;
            statC1PctCriticalPrevMonth = -1;
            statC1PctCritical3Month = -1;
            statC2PctClosedThisMonth = -1;
            statC2PctClosedPrevMonth = -1;
            statC2PctClosed3Month = -1;
            statC3PctPendingThisMonth = -1;
            statC3PctPendingPrevMonth = -1;
            statC3PctPending3Month = -1;
            statC4PctObsoleteThisMonth = -1;
            statC4PctObsoletePrevMonth = -1;
            statC4PctObsolete3Month = -1;
        }

        /// <summary>
        /// Clears showCalendar before opening the About dialog modally.
        /// </summary>
        private void AboutButton_Click(object sender, EventArgs e)
        {
            showCalendar = false;
            AboutForm aboutForm = new AboutForm();
            aboutForm.ShowDialog();
        }

        /// <summary>
        /// Steps the working period forward by one unit of the configured periodicity. It never
        /// moves past the current day, week or month.
        /// </summary>
        private void UpButton_Click(object sender, EventArgs e)
        {
            if (WorkingDateTextIsValid(WorkingDateText.Text))
            {
                string gPrevWorkingDate = WorkingDateText.Text;
                bool gIsOldWorkingDate = true;
                showCalendar = false;
                // The text box is focused before its text is changed, and again at the end, so the
                // working date box keeps focus through the step.
                WorkingDateText.Focus();
                switch (Globals.Settings.Periodicity)
                {
                    case SIRTypes.PeriodicityType.Daily:
                        // In Daily mode inspectionWorkingDate is an int in yyyyMMdd form. It
                        // advances one day only while it is before today's date.
                        var gWorkingDate = DateTime.ParseExact(inspectionWorkingDate.ToString(), "yyyyMMdd", CultureInfo.InvariantCulture);
                        if (gWorkingDate < DateTime.Now.Date)
                        {
                            WorkingDateText.Text = gWorkingDate.AddDays(1).ToShortDateString();
                            gIsOldWorkingDate = ValidateWorkingDateText();
                        }
                        break;
                    case SIRTypes.PeriodicityType.Weekly:
                        // In Weekly mode the value is compared with Utils.GetWeekNumber of today.
                        // The next week is found by taking the last date of the current week
                        // number, adding 7 days and converting back.
                        var gNumWeek = Utils.GetWeekNumber(DateTime.Now);
                        if (inspectionWorkingDate < gNumWeek)
                        {
                            var gWeekNumber = Utils.GetWeekNumber(Utils.GetLastDateOfWeekNumber(inspectionWorkingDate).AddDays(7)).ToString();
                            // The week number's first four characters and the rest are joined with
                            // a hyphen to form the text the box expects.
                            WorkingDateText.Text = gWeekNumber.Substring(0, 4) + "-" + gWeekNumber.Substring(4);
                            gIsOldWorkingDate = ValidateWorkingDateText();
                        }
                        break;
                    case SIRTypes.PeriodicityType.Monthly:
                        var gDt = DateTime.Now;
                        // In Monthly mode the value is an int in yyyyMM form, compared with the
                        // current month as yyyyMM. AddMonths rolls month 12 over to month 01 of
                        // the next year.
                        var gMonthNumber = int.Parse(gDt.ToString("yyyyMM"));
                        if (inspectionWorkingDate < gMonthNumber)
                        {
                            var gFinalDt = DateTime.ParseExact(inspectionWorkingDate.ToString(), "yyyyMM", CultureInfo.InvariantCulture);
                            gFinalDt = gFinalDt.AddMonths(1);
                            var gMonthYear = gFinalDt.ToString("yyyyMM");
                            WorkingDateText.Text = gMonthYear.Substring(0, 4) + "-" + gMonthYear.Substring(4);
                            gIsOldWorkingDate = ValidateWorkingDateText();
                        }
                        break;
                }
                // When validation of the stepped value returns false, that value is kept in
                // origWorkingDate with workingDateChangeAct set. The box then shows the previous
                // text again and is revalidated.
                if (!gIsOldWorkingDate)
                {
                    origWorkingDate = WorkingDateText.Text;
                    workingDateChangeAct = true;
                    WorkingDateText.Text = gPrevWorkingDate;
                    gIsOldWorkingDate = ValidateWorkingDateText();
                }
                showCalendar = false;
                WorkingDateText.Focus();
            }
        }

        /// <summary>
        /// Steps the working period back by one day, week or month. Unlike UpButton_Click, it has
        /// no lower bound check.
        /// </summary>
        private void DownButton_Click(object sender, EventArgs e)
        {
            if (WorkingDateTextIsValid(WorkingDateText.Text))
            {
                string gPrevWorkingDate = WorkingDateText.Text;
                bool gIsOldWorkingDate = true;
                showCalendar = false;
                WorkingDateText.Focus();
                switch (Globals.Settings.Periodicity)
                {
                    case SIRTypes.PeriodicityType.Daily:
                        WorkingDateText.Text = DateTime.ParseExact(inspectionWorkingDate.ToString(), "yyyyMMdd", CultureInfo.InvariantCulture).AddDays(-1).ToShortDateString();
                        gIsOldWorkingDate = ValidateWorkingDateText();
                        break;
                    case SIRTypes.PeriodicityType.Weekly:
                        // The previous week is the week number of the date 7 days before the last
                        // date of the current week.
                        var gDt = Utils.GetLastDateOfWeekNumber(inspectionWorkingDate);
                        var gNumWeek = Utils.GetWeekNumber(gDt.AddDays(-7));
                        var gWeekNumber = gNumWeek.ToString();
                        WorkingDateText.Text = gWeekNumber.Substring(0, 4) + "-" + gWeekNumber.Substring(4);
                        gIsOldWorkingDate = ValidateWorkingDateText();
                        break;
                    case SIRTypes.PeriodicityType.Monthly:
                        var gFinalDt = DateTime.ParseExact(inspectionWorkingDate.ToString(), "yyyyMM", CultureInfo.InvariantCulture);
                        gFinalDt = gFinalDt.AddMonths(-1);
                        var gMonthYear = gFinalDt.ToString("yyyyMM");
                        WorkingDateText.Text = gMonthYear.Substring(0, 4) + "-" + gMonthYear.Substring(4);
                        gIsOldWorkingDate = ValidateWorkingDateText();
                        break;
                }
                // Same handling as in UpButton_Click when validation of the new value returns
                // false.
                if(!gIsOldWorkingDate)
                {
                    origWorkingDate = WorkingDateText.Text;
                    workingDateChangeAct = true;
                    WorkingDateText.Text = gPrevWorkingDate;
                    gIsOldWorkingDate = ValidateWorkingDateText();
                }
                showCalendar = false;
                WorkingDateText.Focus();
            }
        }

        /// <summary>
        /// Hides the calendar as soon as it loses focus.
        /// </summary>
        private void WorkingDateCalendar_Leave(object sender, EventArgs e)
        {
            ((MonthCalendar)sender).Visible = false;
        }

        /// <summary>
        /// Records the working date text on entry, so later validation has the value the user
        /// started from.
        /// </summary>
        private void WorkingDateText_Enter(object sender, EventArgs e)
        {
            origWorkingDate = WorkingDateText.Text;
        }

        /// <summary>
        /// Points previousInspectionRow at the current row so CheckAllRequiredItemsFilled checks
        /// the record being edited. Nothing is stored or reloaded if a required field is empty.
        /// </summary>
        private void RefreshButton_Click(object sender, EventArgs e)
        {
            previousInspectionRow = currentInspectionRow;
            if (CheckAllRequiredItemsFilled())
            {
                CheckStoreInspection(currentInspectionRow);
                InspectionTabControl.SelectedTab = InspectionTabControl.TabPages[0];
                // origWorkingDate is cleared before revalidation, as PasteButton_Click also does
                // after pasting.
                origWorkingDate = "";
                ValidateWorkingDateText();
            }
        }

        /// <summary>
        /// On a right-click over a data row, opens a one-item Copy menu at the cursor. Header rows
        /// have RowIndex -1 and are ignored.
        /// </summary>
        private void PreviousInspectionsDataGrid_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridView gDgv = (DataGridView)sender;
            if (e.RowIndex != -1 && e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                // A click on the row header gives ColumnIndex -1, which is not a valid cell.
                // Column 1 is used instead so CurrentCell can be set.
                int gI = (e.ColumnIndex == -1 ? 1 : e.ColumnIndex);
                // The current cell moves only when nothing is selected, so an existing multi-row
                // selection survives the right-click.
                if (gDgv.SelectedRows.Count == 0)
                {
                    gDgv.CurrentCell = gDgv.Rows[e.RowIndex].Cells[gI];
                }
                Point gPoint = gDgv.PointToClient(Cursor.Position);
                ContextMenuStrip gMnuStripOpenFill = new ContextMenuStrip();
                ToolStripMenuItem gMnuCopy = new ToolStripMenuItem(Utils.AppLabel("Copy", "102"), null, new EventHandler(MenuCopyInspectionsHandler));
                gMnuStripOpenFill.Items.AddRange(new ToolStripItem[] { gMnuCopy });
                gMnuStripOpenFill.Show(gDgv, gPoint);
            }
        }

        /// <summary>
        /// Copies the selected rows' Ids as a header line "Inspection Records" followed by one Id
        /// per line, each ending in a tab. PasteButton_Click accepts only text starting with that
        /// header.
        /// </summary>
        private void MenuCopyInspectionsHandler(object sender, EventArgs e)
        {
            string gCopyString = "Inspection Records";
            // With no selection, the current row is selected if it holds an Id, so the copy still
            // takes the row that was right-clicked.
            if (PreviousInspectionsDataGrid.SelectedRows.Count == 0 &&
                PreviousInspectionsDataGrid.CurrentRow != null &&
                PreviousInspectionsDataGrid.CurrentRow.Cells["Id"].Value != null)
            {
                PreviousInspectionsDataGrid.CurrentRow.Selected = true;
            }
            // Nothing is written to the clipboard when no row ends up selected.
            if (PreviousInspectionsDataGrid.SelectedRows.Count > 0)
            {
                DataGridViewSelectedRowCollection gRows = PreviousInspectionsDataGrid.SelectedRows;
                for (int gI = 0; gI < gRows.Count; gI++)
                {
                    gCopyString += "\n" + (gRows[gI].Cells["Id"].Value == null ? "" : gRows[gI].Cells["Id"].Value.ToString()) + "\t";
                }
                Clipboard.SetText(gCopyString);
            }
        }

        /// <summary>
        /// Clones each record whose Id is listed on the clipboard into the current inspection list,
        /// with its references and photo.
        /// </summary>
        private void PasteButton_Click(object sender, EventArgs e)
        {
            string gClipboardContent = "";
            if (Clipboard.ContainsText())
            {
                gClipboardContent = Clipboard.GetText();
                // Text not starting with the copy header is ignored, so other clipboard content
                // never reaches int.Parse.
                if (!gClipboardContent.StartsWith("Inspection Records")) return;
            }
            else
            {
                return;
            }
            string[] gInspectionRecords = gClipboardContent.Split('\n');
            for (int gIl = 1; gIl < gInspectionRecords.Length; gIl++)
            {
                int gRecId = int.Parse(gInspectionRecords[gIl]);
                // Source records are looked up in prevInspections, so only Ids loaded in the
                // previous-inspections list are cloned; other Ids copy nothing.
                foreach (SIRTypes.InspectionType gPrevInspection in prevInspections.Where(el => el.Id == gRecId))
                {
                    // AddRecord appends a new row, which is then overwritten at the last index.
                    AddRecord();
                    int gIdx = inspections.Count - 1;
                    // Id -1 marks a record as not yet stored; the rest of this form tests for Id >
                    // -1. The copy is a new record, and the source one keeps its own Id.
                    inspections[gIdx] = new SIRTypes.InspectionType(-1, gPrevInspection.InspectionDate, gPrevInspection.InspectionNumber, gPrevInspection.InspectionMonth,
                        gPrevInspection.ReferenceNumber, gPrevInspection.Periodicity, gPrevInspection.SubjectId, gPrevInspection.Finding, gPrevInspection.ActionById,
                        gPrevInspection.PriorityId, gPrevInspection.PriorityCritical, gPrevInspection.InspectionStatus, gPrevInspection.PhotoFileName,
                        gPrevInspection.LastModified, gPrevInspection.Photo, gPrevInspection.PhotoStream);
                    // References are inserted under inspections[gIdx].Id as it stands after
                    // CheckStoreInspection.
                    CheckStoreInspection(gIdx);
                    foreach (SIRTypes.InspectionReferenceType gInspectionReference in DBHandler.readInspectionReferences(gRecId, ""))
                    {
                        int gInspRefId = 0;
                        int gInspRefDtlId = 0;
                        DBHandler.insertInspectionReference(inspections[gIdx].Id, gInspectionReference.ReferenceId, out gInspRefId, out gInspRefDtlId);
                    }
                    // The photo is read again from the database by the source Id and saved onto
                    // the new record with updateInspection. A record with no stored photo gets
                    // none.
                    MemoryStream gImageStream = DBHandler.getInspectionPhoto(gRecId);
                    if (gImageStream != null)
                    {
                        SIRTypes.InspectionType gPrevInspectionLoad = inspections[gIdx];
                        gPrevInspectionLoad.Photo = Image.FromStream(gImageStream);
                        DBHandler.updateInspection(ref gPrevInspectionLoad, true);
                    }
                }
            }
            // Revalidating the working date refreshes the view, and the panel then scrolls to the
            // bottom, where the pasted rows were added.
            origWorkingDate = "";
            ValidateWorkingDateText();
            InspectionsBackPanel.AutoScrollPosition = new Point(0, InspectionsBackPanel.Height);
        }

        /// <summary>
        /// Sets the default action-by to the first entry by ID, and the default priority to the
        /// middle entry of the priority list. Returns false after a message when either table is
        /// empty.
        /// </summary>
        private bool DefaultItemValues()
        {
            Collection<SIRTypes.ActionByType> gActionBys = DBHandler.readActionBy("", "ORDER BY ID");
            if (gActionBys.Count == 0)
            {
                MessageBox.Show(Utils.AppMessage("34a"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            defaultActioneeId = gActionBys[0].Id;
            defaultActioneeName = gActionBys[0].Name;
            Collection<SIRTypes.PriorityType> gPriorities = DBHandler.readPriorities("");
            if (gPriorities.Count == 0)
            {
                MessageBox.Show(Utils.AppMessage("45"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            // Index is ceil(count / 2) - 1, the middle entry or the lower of the two middle ones.
            // With 5 priorities it is 2, with 4 it is 1, and with 1 it is 0.
            var gIdx = (int)Math.Ceiling((decimal)gPriorities.Count / 2) - 1;
            defaultPriorityId = gPriorities[gIdx].Id;
            defaultPriorityName = gPriorities[gIdx].PriorityCode;
            return true;
        }

        /// <summary>
        /// Validates the record at previousInspectionRow before leaving it. It applies only while
        /// registerInspectionChanges is set and the row is in range and already stored.
        /// </summary>
        private bool CheckAllRequiredItemsFilled()
        {
            if (registerInspectionChanges && inspections != null && previousInspectionRow > -1 && previousInspectionRow < inspections.Count && inspections[previousInspectionRow].Id > -1)
            {
                // Checks run in order: finding text, action-by, priority. The first empty field
                // gets focus and the same message, and the method returns false.
                if (FindingRichTextBox[previousInspectionRow].RichTextBox.Text == "")
                {
                    FindingRichTextBox[previousInspectionRow].RichTextBox.Focus();
                    MessageBox.Show(Utils.AppMessage("146"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
                if (inspections[previousInspectionRow].ActionById == -1)
                {
                    ActionByTextBox[previousInspectionRow].Focus();
                    MessageBox.Show(Utils.AppMessage("146"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
                if (inspections[previousInspectionRow].PriorityId == -1)
                {
                    PriorityTextBox[previousInspectionRow].Focus();
                    MessageBox.Show(Utils.AppMessage("146"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds a deactivation code from the activation file and offers it to the user. On
        /// confirmation it writes the deactivation file and opens a mail message with the codes.
        /// </summary>
        private void ApplicationDeactivationLabel_Click(object sender, EventArgs e)
        {
            if (File.Exists(Globals.ActivationFile))
            {
                string gUsageCode = "";
                string gDeactivationCode = "";
                string gComplementaryCode = "";
                List<string> gDeactLines = new List<string>();
                // If a deactivation file exists, its first line is the complementary code and
                // every later line is kept to be written back. Without the file, the complementary
                // code stays empty.
                if (File.Exists(Globals.DeactivationFile))
                {
                    var gDeactivationFile = new StreamReader(Globals.DeactivationFile);
                    // An empty placeholder always sits at index 0, and it is later replaced with
                    // the new deactivation code.
                    gDeactLines.Add(gComplementaryCode);
                    gComplementaryCode = gDeactivationFile.ReadLine();
                    if (gComplementaryCode != null)
                    {
                        string gLine = "";
                        while ((gLine = gDeactivationFile.ReadLine()) != null)
                        {
                            gDeactLines.Add(gLine);
                        }
                    }
                    gDeactivationFile.Close();
                }
                else
                {
                    gDeactLines.Add("");
                }

                var gFileRecord = new StreamReader(Globals.ActivationFile);
                string gUserName = "";
                string gActCode = "";
                string gSerialNumber = "";
                string gMsg = "";
                // The activation file is read as three lines: code, serial number, user name. Each
                // line is read only if the one before was present and non-empty.
                string gRecord = gFileRecord.ReadLine();
                gMsg = gRecord;
                if (gRecord != null && gMsg.Length > 0)
                {
                    gActCode = gMsg;
                    gRecord = gFileRecord.ReadLine();
                    gMsg = gRecord;
                    if (gRecord != null && gMsg.Length > 0)
                    {
                        gSerialNumber = gMsg;
                        gRecord = gFileRecord.ReadLine();
                        gMsg = gRecord;
                        if (gRecord != null && gMsg.Length > 0)
                        {
                            gUserName = gMsg;
                            // The deactivation code is produced only when all three lines were
                            // read.
                            gDeactivationCode = Utils.ProduceDeactivationCode(gMsg, gActCode, gComplementaryCode);
                        }
                    }
                }
                gFileRecord.Close();


                // With no user name the method does nothing more, so a short or empty activation
                // file never shows the dialog.
                if (gUserName != "")
                {
                    DeactivationForm gDeactivationDlg = new DeactivationForm(gUserName, gDeactivationCode);
                    // The activation file is checked again after the dialog closes, because the
                    // dialog is modal and time passes while it is open.
                    if (gDeactivationDlg.ShowDialog() == DialogResult.OK && File.Exists(Globals.ActivationFile))
                    {
                        // The written file holds the new deactivation code first, then the earlier
                        // lines from index 1, then the serial number.
                        gDeactLines[0] = gDeactivationCode;
                        gDeactLines.Add(gSerialNumber);
                        Utils.WriteDeactivationFile(Globals.DeactivationFile, gDeactLines.ToArray());
                        var gDeactivationEmail = "mailto:{0}?subject={1}&body={2}";
                        var gMailTo = Utils.AppLabel("support@vendor.example", "205");
                        var gSubject = Utils.AppLabel("Application Deactivation", "206a");
                        var gMailBody = Utils.AppLabel("Name: <parameter>, Usage Code: <parameter>, Complementary Code: <parameter>, Deactivation Code: <parameter>", "191e");
                        // Process.Start on a mailto string opens the default mail handler. The
                        // body label is formatted with the user name, activation code,
                        // complementary code and deactivation code in that order.
                        Process.Start(string.Format(gDeactivationEmail, gMailTo, gSubject, string.Format(gMailBody, gUserName, gActCode, gComplementaryCode, gDeactivationCode)));
                        MessageBox.Show(Utils.AppMessage("23a"), Properties.Resources.ApplicationTitle + " v" + Properties.Resources.ApplicationVersion, MessageBoxButtons.OK);
                        // HandleActivationStatus is called after writing, so the form reflects the
                        // new file state.
                        HandleActivationStatus();
                    }
                }
            }
        }

        private void ApplicationDeactivationLabel_MouseHover(object sender, EventArgs e)
        {
            // The tooltip is placed at the label's right edge, 10 pixels above its top, with the
            // point converted from statusStrip coordinates.
            ToolTip1.Show(Utils.AppLabel("Click to deactivate the application", "204b"), this, statusStrip.PointToScreen(new Point(ApplicationDeactivationLabel.Bounds.Right, ApplicationDeactivationLabel.Bounds.Top - 10)));
        }

        private void ApplicationDeactivationLabel_MouseLeave(object sender, EventArgs e)
        {
            ToolTip1.Hide(this);
        }

        /// <summary>
        /// Disposes the designer-created components only on an explicit Dispose, not from the
        /// finalizer, before the base Form disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
