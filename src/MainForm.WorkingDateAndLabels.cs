/*
 * Turns a working-date string into the form's date state according to the open file's periodicity,
 * creates a new inspection file from a bundled template, and applies localized captions to the
 * form. SetWorkingDate sets inspectionWorkingDate, both date pickers and the section C date range.
 * NewFileButton_Click calls it with today's date once the new database is set up. ChangeLanguage
 * loads labels from the database when connected, or from a language file otherwise, and then calls
 * SetLabels, which re-captions controls and refills the filter lists. File creation runs in a
 * collective transaction that is committed only when CreateDB and InsertSubjects both succeed and
 * nothing throws.
 */
using System;
using System.IO;
using System.Windows.Forms;
using static SIR.SIRTypes;

namespace SIR {
    /// <summary>
    /// Main GUI
    /// </summary>
    public partial class MainForm : Form {

        /// <summary>
        /// Parses workingDateStr by the periodicity in Globals.Settings and derives the From/To
        /// range from it. Daily and the default case take a date. Weekly and Monthly strip dashes
        /// and parse the rest as an int, so "2024-05" becomes 202405. When setText is false,
        /// WorkingDateText keeps whatever it already holds.
        /// </summary>
        private void SetWorkingDate(string workingDateStr, bool setText) {
            // The Monthly branch never reassigns pdate, so it stays DateTime.Now there. It is only
            // read again by the Weekly-only period text below.
            DateTime pdate = DateTime.Now;
            string workingDateFormattedStr = "";

            switch (Globals.Settings.Periodicity) {
                case PeriodicityType.Daily:
                    // Culture parsing is tried first. If it fails, the string must be exactly
                    // yyyyMMdd, or ParseExact throws. Either way the stored int is yyyyMMdd, e.g.
                    // 15 May 2024 gives 20240515.
                    if (DateTime.TryParse(workingDateStr, out pdate)) {
                        inspectionWorkingDate = int.Parse(pdate.ToString("yyyyMMdd"));
                    } else {
                        pdate = DateTime.ParseExact(workingDateStr, "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
                        inspectionWorkingDate = int.Parse(workingDateStr);
                    }
                    Utils.SetText(WorkingDateLabel, "15");
                    // To is the day before the working date. From is the day after the last date
                    // of the week that holds the date eight days earlier, e.g. working date 15 May
                    // gives To 14 May, with From based on the week of 7 May.
                    DateToDateTimePicker.Value = pdate.AddDays(-1d);
                    DateFromDateTimePicker.Value = Utils.GetLastDateOfWeekNumber(Utils.GetWeekNumber(pdate.AddDays(-8d), null)).AddDays(1d);
                    // The section C range copies the pickers, so it must be set after both picker
                    // values are assigned.
                    sectionCFromDate = DateFromDateTimePicker.Value;
                    sectionCToDate = DateToDateTimePicker.Value;
                    if (setText) {
                        WorkingDateText.Text = pdate.ToShortDateString();
                    }
                    break;
                case PeriodicityType.Weekly:
                    Utils.SetText(WorkingDateLabel, "16");
                    // The dash-free string is parsed twice: once into inspectionWorkingDate and
                    // once as the argument to GetLastDateOfWeekNumber.
                    workingDateFormattedStr = workingDateStr.Replace("-", "");
                    inspectionWorkingDate = int.Parse(workingDateFormattedStr);
                    // pdate is seven days before the last date of the given week number. The
                    // period text below therefore covers pdate+1 to pdate+7, the seven days ending
                    // on that last date.
                    pdate = Utils.GetLastDateOfWeekNumber(int.Parse(workingDateFormattedStr)).AddDays(-7d);
                    DateToDateTimePicker.Value = Utils.GetLastDateOfWeekNumber(Utils.GetWeekNumber(pdate, null));
                    // From is the first day of pdate's month, built from its yyyyMM plus "01",
                    // e.g. a pdate of 12 May 2024 gives 1 May 2024.
                    DateFromDateTimePicker.Value = DateTime.ParseExact(pdate.ToString("yyyyMM") + "01", "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
                    sectionCFromDate = DateFromDateTimePicker.Value;
                    sectionCToDate = DateToDateTimePicker.Value;
                    if (setText) {
                        // Needs at least six characters, or Substring throws. "202405" is shown as
                        // "2024-05".
                        WorkingDateText.Text = workingDateFormattedStr.Substring(0, 4) + "-" + workingDateFormattedStr.Substring(4, 2);
                    }
                    break;
                case PeriodicityType.Monthly:
                    Utils.SetText(WorkingDateLabel, "17");
                    workingDateFormattedStr = workingDateStr.Replace("-", "");
                    inspectionWorkingDate = int.Parse(workingDateFormattedStr);
                    // To is the last day of the month before the working month, e.g. "202405"
                    // becomes 1 May 2024 and then 30 April 2024. From is 1 January of the working
                    // year. For "202401" this makes From 1 Jan 2024 and To 31 Dec 2023.
                    DateToDateTimePicker.Value = DateTime.ParseExact(workingDateFormattedStr + "01", "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture).AddDays(-1d);
                    DateFromDateTimePicker.Value = DateTime.ParseExact(workingDateFormattedStr.Substring(0, 4) + "0101", "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
                    sectionCFromDate = DateFromDateTimePicker.Value;
                    sectionCToDate = DateToDateTimePicker.Value;
                    if (setText) {
                        WorkingDateText.Text = workingDateFormattedStr.Substring(0, 4) + "-" + workingDateFormattedStr.Substring(4, 2);
                    }
                    break;
                // Parses like Daily. From here is the last date of the week that holds the day
                // before the working date, with no extra day added, unlike the Daily case.
                default: // use daily
                    if (DateTime.TryParse(workingDateStr, out pdate)) {
                        inspectionWorkingDate = int.Parse(pdate.ToString("yyyyMMdd"));
                    } else {
                        pdate = DateTime.ParseExact(workingDateStr, "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
                        inspectionWorkingDate = int.Parse(workingDateStr);
                    }
                    Utils.SetText(WorkingDateLabel, "15");
                    DateToDateTimePicker.Value = pdate.AddDays(-1d);
                    DateFromDateTimePicker.Value = Utils.GetLastDateOfWeekNumber(Utils.GetWeekNumber(pdate.AddDays(-1d), null));
                    sectionCFromDate = DateFromDateTimePicker.Value;
                    sectionCToDate = DateToDateTimePicker.Value;
                    if (setText) {
                        WorkingDateText.Text = pdate.ToShortDateString();
                    }
                    break;
            }

            // the working period is shown only for weekly periodicity
            if (Globals.Settings.Periodicity == PeriodicityType.Weekly) {
                // Relies on pdate from the Weekly branch: the day after it through seven days
                // after it.
                string periodicityStartStr = pdate.AddDays(1d).ToShortDateString();
                string periodicityEndStr = pdate.AddDays(7d).ToShortDateString();
                WorkingPeriodText.Text = "(" + periodicityStartStr + " - " + periodicityEndStr + ")";
                WorkingPeriodText.Visible = true;
            } else {
                WorkingPeriodText.Text = "";
                WorkingPeriodText.Visible = false;
            }
        }

        /// <summary>
        /// Does nothing until applicationActivated is set. Otherwise it asks for a file path and a
        /// password, copies the template there and initializes the new database.
        /// </summary>
        private void NewFileButton_Click(object sender, EventArgs e) {
            if (!applicationActivated) {
                return;
            }

            // CheckStoreInspection runs only when connected with unsaved changes. Its false result
            // aborts the whole new-file flow.
            if (DBHandler.isConnectedToDB() && inspectionChangesExist && !CheckStoreInspection(currentInspectionRow)) {
                // user chose to cancel
            } else {
                SaveFileDialog MyFile = new SaveFileDialog
                {
                    Filter = Utils.AppLabel("Management Force SI Files", "196") + "|*.mfsi",
                    Title = Utils.AppLabel("New File (Management Force SI)", "198"),
                    InitialDirectory = Path.GetDirectoryName(Application.ExecutablePath)
                };
                // The dialog result is not checked. Only an empty FileName stops the flow.
                MyFile.ShowDialog();
                if (MyFile.FileName != "") {
                    // The password entered here is passed to CreateDB as the new password, next to
                    // the encoded default admin password.
                    PasswordForm passwordForm = new PasswordForm(false, false);
                    if (passwordForm.ShowDialog() == DialogResult.OK) {
                        string userNewPassword = passwordForm.getPassword();
                        // The tab control and stat fields are hidden during creation. The tab
                        // control is shown again only on success.
                        InspectionTabControl.Visible = false;
                        SetStatFieldsVisible(false);
                        bool fileCreated = false;
                        try {
                            Cursor.Current = Cursors.WaitCursor;
                            // instead of creating a new one, just copy a blank SIR template
                            string copyFrom = Path.Combine(Application.StartupPath, "Resources\\SIRTemplateDB.mfsi");
                            // If the template is missing, fileCreated stays false, and the flow
                            // ends in rollback and the error message.
                            if (File.Exists(copyFrom))
                            {
                                try
                                {
                                    // Overwrites any existing file at the chosen path. A failure
                                    // in the copy or in CreateDB is reduced to fileCreated =
                                    // false.
                                    File.Copy(copyFrom, MyFile.FileName, true);
                                    fileCreated = DBHandler.CreateDB(MyFile.FileName, Globals.CurrentLanguage, Utils.Enc(Properties.Resources.DefaultAdminPassword), userNewPassword);
                                } catch (Exception)
                                {
                                    fileCreated = false;
                                }
                            }
                            // The transaction starts after CreateDB, so it spans InsertSubjects
                            // and the setup reads that follow.
                            DBHandler.beginCollectiveTransaction();
                            if (fileCreated) {
                                // Set before InsertSubjects runs and left set even if later steps
                                // fail.
                                Globals.IsSpecialUser = true;
                                fileCreated = InsertSubjects();
                                if (fileCreated) {
                                    Globals.AllFileLangs = Globals.AllLangs; // defaults to all supported languages
                                    DBHandler.clearAuditTrail(false);
                                    Text = applicationTitle + " (" + MyFile.FileName + ")";
                                    // Settings are reloaded from the new file before
                                    // SetWorkingDate, which picks its branch from
                                    // Globals.Settings.Periodicity.
                                    Globals.Settings = DBHandler.getSettings();
                                    priorities = DBHandler.readPriorities("");
                                    WorkingDateLabel.Visible = true;
                                    WorkingDateText.Visible = true;
                                    UpButton.Visible = true;
                                    DownButton.Visible = true;
                                    InspectionTabControl.Visible = true;
                                    RefreshButton.Visible = true;
                                    InspectionTabControl.SelectedTab = InspectionTabControl.TabPages[0];
                                    // Today's date is passed as invariant yyyyMMdd, the compact
                                    // form the Daily branch accepts through ParseExact.
                                    SetWorkingDate(DateTime.Now.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture), true);
                                    FillInspectionData();
                                }
                            }
                            // Runs whether or not creation succeeded, so captions are refreshed in
                            // both cases.
                            ChangeLanguage();

                            // The cursor is reset before the message box, so the box does not
                            // appear under the wait cursor.
                            if (!fileCreated) {
                                DBHandler.rollbackCollectiveTransaction();
                                Cursor.Current = Cursors.Default;
                                MessageBox.Show(Utils.AppMessage("89"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            } else {
                                DBHandler.commitCollectiveTransaction();
                            }
                        } catch (Exception) {
                            DBHandler.rollbackCollectiveTransaction();
                            Cursor.Current = Cursors.Default;
                            MessageBox.Show(Utils.AppMessage("89"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                    }
                    // Disposed whether or not the password dialog returned OK.
                    passwordForm.Dispose();
                }
                MyFile.Dispose();
            }
        }

        private void ExitButton_Click(object sender, EventArgs e) {
            Close();
        }

        /// <summary>
        /// set labels is completely generic
        /// </summary>
        private void SetLabels() {
            //set texts of all panel labels
            Utils.SetText(OpenFileButton, "1", "2");
            Utils.SetText(CloseFileButton, "3", "4");
            Utils.SetText(NewFileButton, "5", "6");
            Utils.SetText(SettingsButton, "7", "8");
            Utils.SetText(ReportButton, "9", "14");
            Utils.SetText(PrioritiesButton, "19", "20");
            Utils.SetText(ReferencesButton, "21", "22");
            Utils.SetText(ActionByButton, "23", "24");
            Utils.SetText(SubjectsButton, "25", "26");
            Utils.SetText(SelectLanguageButton, "27", "28");
            Utils.SetText(FontSizeButton, "29", "30");
            Utils.SetText(ApplicationLabelsButton, "33", "34");
            Utils.SetText(AuditTrailButton, "35", "36");
            Utils.SetText(HelpButton, "37", "38");
            Utils.SetText(AboutButton, "39", "40");
            Utils.SetText(ExitButton, "41", "42");

            // Tab pages are addressed by index, so this assumes at least two pages exist.
            Utils.SetText(InspectionTabControl.TabPages[0], "45");
            Utils.SetText(InspectionTabControl.TabPages[1], "46");

            // Captioned for the open file's periodicity, as SetWorkingDate does.
            Utils.SetText(WorkingDateLabel, Globals.Settings == null ? "15" : Globals.Settings.Periodicity == PeriodicityType.Weekly ? "16" :
                Globals.Settings.Periodicity == PeriodicityType.Monthly ? "17" : "15");
            Utils.SetText(RefNoLabel, "85");
            Utils.SetText(SubjectLabel, "86");
            Utils.SetText(FindingLabel, "87");
            Utils.SetText(ReferenceLabel, "88");
            Utils.SetText(ToolTip1, AddRecordButton, "89", "89");
            Utils.SetText(ToolTip1, DeleteRecordButton, "89a", "89a");
            Utils.SetText(ToolTip1, RefreshButton, "89b", "89b");
            Utils.SetText(ActionByLabel, "90");
            Utils.SetText(PriorityLabel, "91");
            Utils.SetText(StatusLabel, "92");
            Utils.SetText(PhotoLabel, "93");

            // Each tooltip is taken from Utils.AppLabel with a default text and a key. Keys such
            // as 109a and 109d are reused, so the matching A, B and C boxes share one caption.
            ToolTip1.SetToolTip(StatBCountRaisedTextBox, Utils.AppLabel("Issues raised", "109a"));
            ToolTip1.SetToolTip(StatBCountClosedTextBox, Utils.AppLabel("Issues closed", "109b"));
            ToolTip1.SetToolTip(StatBCountPendingTextBox, Utils.AppLabel("Issues pending", "109x"));
            ToolTip1.SetToolTip(StatBCountCriticalTextBox, Utils.AppLabel("Issues critical", "109y"));
            ToolTip1.SetToolTip(StatB1TextBox, Utils.AppLabel("SPI B1 (measures the percentage critical)", "109c"));
            ToolTip1.SetToolTip(StatB1PctTodayTextBox, Utils.AppLabel("Today", "109d"));
            ToolTip1.SetToolTip(StatB1PctPrevMonthTextBox, Utils.AppLabel("Previous month average", "109e"));
            ToolTip1.SetToolTip(StatB1Pct3MonthTextBox, Utils.AppLabel("3-month average", "109f"));
            ToolTip1.SetToolTip(StatB2TextBox, Utils.AppLabel("SPI B2 (measures the percentage closed)", "109z"));
            ToolTip1.SetToolTip(StatB2PctTodayTextBox, Utils.AppLabel("Today", "109d"));
            ToolTip1.SetToolTip(StatB2PctPrevMonthTextBox, Utils.AppLabel("Previous month average", "109e"));
            ToolTip1.SetToolTip(StatB2Pct3MonthTextBox, Utils.AppLabel("3-month average", "109f"));
            ToolTip1.SetToolTip(StatCCountRaisedTextBox, Utils.AppLabel("Issues raised", "109a"));
            ToolTip1.SetToolTip(StatCCountClosedTextBox, Utils.AppLabel("Issues closed", "109b"));
            ToolTip1.SetToolTip(StatCCountPendingTextBox, Utils.AppLabel("Issues pending", "109x"));
            ToolTip1.SetToolTip(StatCCountObsoleteTextBox, Utils.AppLabel("Issues obsolete", "109j"));
            ToolTip1.SetToolTip(StatCCountCriticalTextBox, Utils.AppLabel("Issues critical", "109y"));
            ToolTip1.SetToolTip(StatC1TextBox, Utils.AppLabel("Measures the percentage critical", "109c"));
            ToolTip1.SetToolTip(StatC2TextBox, Utils.AppLabel("Measures the percentage closed", "109z"));
            ToolTip1.SetToolTip(StatC3TextBox, Utils.AppLabel("Measures the percentage pending", "109k"));
            ToolTip1.SetToolTip(StatC4TextBox, Utils.AppLabel("Measures the percentage obsolete", "109l"));
            ToolTip1.SetToolTip(StatACountRaisedTextBox, Utils.AppLabel("Issues raised", "109a"));
            ToolTip1.SetToolTip(StatACountClosedTextBox, Utils.AppLabel("Issues closed", "109b"));
            ToolTip1.SetToolTip(StatACountPendingTextBox, Utils.AppLabel("Issues pending", "109x"));
            ToolTip1.SetToolTip(StatACountObsoleteTextBox, Utils.AppLabel("Issues obsolete", "109j"));
            ToolTip1.SetToolTip(StatACountCriticalTextBox, Utils.AppLabel("Issues critical", "109y"));
            ToolTip1.SetToolTip(StatA1TextBox, Utils.AppLabel("Measures the percentage critical", "109c"));
            ToolTip1.SetToolTip(StatA2TextBox, Utils.AppLabel("Measures the percentage closed", "109z"));
            ToolTip1.SetToolTip(StatA3TextBox, Utils.AppLabel("Measures the percentage pending", "109k"));
            ToolTip1.SetToolTip(StatA4TextBox, Utils.AppLabel("Measures the percentage obsolete", "109l"));
            Utils.SetText(ToolTip1, AttachedFileAttachButton, "201", "201");
            Utils.SetText(ToolTip1, AttachedFileRemoveButton, "202a", "202a");

            Utils.SetText(DateFromLabel, "97");
            Utils.SetText(DateToLabel, "98");
            Utils.SetText(StatusFilterLabel, "99");
            Utils.SetText(ActionByFilterLabel, "100");
            Utils.SetText(PriorityFilterLabel, "101");

            Utils.SetText(StatCNosOfItemsTextBox, "109h");
            Utils.SetText(StatANosOfItemsTextBox, "109i");

            Utils.SetText(StatCThisMonthTextBox, "108i");
            Utils.SetText(StatCPrevMonthTextBox, "108j");
            Utils.SetText(StatC3MonthTextBox, "108k");
            Utils.SetText(StatAThisMonthTextBox, "108i");
            Utils.SetText(StatAPrevMonthTextBox, "108j");
            Utils.SetText(StatA3MonthTextBox, "108k");


            // Columns are looked up by name. The name indexer returns null for a missing column,
            // so a renamed column makes HeaderText throw.
            PreviousInspectionsDataGrid.Columns["ReferenceNumber"].HeaderText = Utils.AppLabel("Ref No", "85");
            PreviousInspectionsDataGrid.Columns["Subject"].HeaderText = Utils.AppLabel("Subject", "86");
            PreviousInspectionsDataGrid.Columns["Finding"].HeaderText = Utils.AppLabel("Finding", "87");
            PreviousInspectionsDataGrid.Columns["References"].HeaderText = Utils.AppLabel("Reference", "88");
            PreviousInspectionsDataGrid.Columns["ActionBy"].HeaderText = Utils.AppLabel("Action By", "90");
            PreviousInspectionsDataGrid.Columns["Priority"].HeaderText = Utils.AppLabel("Priority", "91");
            PreviousInspectionsDataGrid.Columns["Status"].HeaderText = Utils.AppLabel("Status", "92");
            PreviousInspectionsDataGrid.Columns["Photo"].HeaderText = Utils.AppLabel("Photo", "93");

            FillPrevStatusComboBox();

            // filterAct is cleared while the filter lists are refilled and set back to true
            // afterward, so any code that checks it sees the refill as inactive. The action-by and
            // priority lists need a database connection. The status list is always filled.
            filterAct = false;
            if (DBHandler.isConnectedToDB()) {
                FillActionByFilterListBox();
                FillPriorityFilterListBox();
            }
            FillStatusFilterListBox();
            filterAct = true;
        }

        /// <summary>
        /// Loads the label set first, from the database when connected and from the language file
        /// otherwise. It then rebuilds the language button and all captions.
        /// </summary>
        private void ChangeLanguage() {
            // get all labels in current language
            if (DBHandler.isConnectedToDB()) {
                ReadLangLabels(Globals.CurrentLanguage, true);
            } else {
                ReadLangFile();
            }

            FillLanguageButton();
            SetLabels();
        }
    }
}
