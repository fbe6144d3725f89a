/*
 * Handles the main window's toolbar commands and rebuilds its layout after a font or language
 * change. SetFont measures label text in the current fonts and sizes the toolbar items, tab
 * headers, statistic boxes and filter lists. It then chains the controls into rows and columns
 * with Utils.PlaceRight and Utils.PlaceUnder, so every width has to be set before any control is
 * positioned from it. OpenFile connects to a data file, asks for a login, loads languages,
 * settings and priorities, and derives the working date from the periodicity before filling the
 * inspection tab. Before switching file or language, the handlers offer to store unsaved
 * inspection changes, and closing the form writes the user's preferences back to the application
 * config.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SIR
{
    public partial class MainForm: Form
    {
        /// <summary>
        /// Resizes and repositions the main window's controls so that the texts of the current
        /// language fit in the current fonts. LanguageButton_DropDownItemClicked calls it after
        /// ChangeLanguage, because every width here comes from measuring control texts and
        /// localized labels.
        /// </summary>
        private void SetFont()                                    
        {
            // Ticks the font-size menu item whose text equals the integer value of the current
            // size and unticks all the others, so at most one item shows as checked.
            foreach(ToolStripMenuItem item in FontSizeButton.DropDownItems)
            {
                string s = item.Text;
                if (s == ((int)Globals.CurrentFontSize).ToString())
                    item.Checked = true;
                else
                    item.Checked = false;
            }

            // Called before any measuring, so each MeasureText below works from whatever fonts
            // this call leaves on the controls.
            Utils.SetFont(this);
            Single w = 0;                                        
            // Each toolbar item gets its text width plus 10 pixels of padding, with a minimum per
            // kind: for example, a text that measures 40 gives 50, which a ToolStripButton raises
            // to 64 and a ToolStripSplitButton to 74. Other item kinds keep the measured value
            // even when it is small.
            for(int i = 0; i < menuToolStrip.Items.Count; i++)
            {
                w = TextRenderer.MeasureText(menuToolStrip.Items[i].Text, menuToolStrip.Items[i].Font).Width + 10;
                if (menuToolStrip.Items[i] is ToolStripButton && w < 64)
                    w = 64;
                else if(menuToolStrip.Items[i] is ToolStripSplitButton && w < 74)
                    w = 74;
                menuToolStrip.Items[i].Width = (int)w;
            }

            Single wm = 0;
            // Every tab header gets the same width: the longest tab text plus 50. If the longest
            // text measures 80, ItemSize becomes 130 wide and keeps its current height.
            foreach(TabPage tp in InspectionTabControl.TabPages)
            {
                w = TextRenderer.MeasureText(tp.Text, InspectionTabControl.Font).Width;
                if (w > wm)
                    wm = w;
            }

            InspectionTabControl.ItemSize = new Size((int)wm + 50, InspectionTabControl.ItemSize.Height);

            // The "000" and "000.00%" suffixes reserve room for a three-digit count or a
            // percentage next to each localized label. Raised and Pending are stacked in one
            // column by the PlaceUnder calls further down, so both take the larger of their two
            // widths.
            StatBCountRaisedTextBox.Width = TextRenderer.MeasureText(Utils.AppLabel("Raised", "106") + ": 000", StatBCountRaisedTextBox.Font).Width + 10;
            StatBCountPendingTextBox.Width = TextRenderer.MeasureText(Utils.AppLabel("Pending", "108d") + ": 000", StatBCountPendingTextBox.Font).Width + 10;
            if(StatBCountRaisedTextBox.Width > StatBCountPendingTextBox.Width)
                StatBCountPendingTextBox.Width = StatBCountRaisedTextBox.Width;
            else
                StatBCountRaisedTextBox.Width = StatBCountPendingTextBox.Width;
            // Critical and Closed form the second stacked column of section B, so they are
            // equalized the same way.
            StatBCountCriticalTextBox.Width = TextRenderer.MeasureText(Utils.AppLabel("Critical", "105") + ": 000", StatBCountCriticalTextBox.Font).Width + 10;
            StatBCountClosedTextBox.Width = TextRenderer.MeasureText(Utils.AppLabel("Closed", "108l") + ": 000", StatBCountClosedTextBox.Font).Width + 10;
            if (StatBCountCriticalTextBox.Width > StatBCountClosedTextBox.Width)
                StatBCountClosedTextBox.Width = StatBCountCriticalTextBox.Width;
            else
                StatBCountCriticalTextBox.Width = StatBCountClosedTextBox.Width;
            StatB1PctTodayTextBox.Width = TextRenderer.MeasureText(Utils.AppLabel("Today", "107") + ": 000.00%", StatB2PctTodayTextBox.Font).Width + 10;
            StatB1PctPrevMonthTextBox.Width = TextRenderer.MeasureText(Utils.AppLabel("Prev.Month", "108") + ": 000.00%", StatB1PctPrevMonthTextBox.Font).Width + 10;
            StatB1Pct3MonthTextBox.Width = TextRenderer.MeasureText(Utils.AppLabel("3-Months", "108a") + ": 000.00%", StatB1Pct3MonthTextBox.Font).Width + 10;
            StatB2PctTodayTextBox.Width = TextRenderer.MeasureText(Utils.AppLabel("Today", "107") + ": 000.00%", StatB1PctTodayTextBox.Font).Width + 10;
            StatB2PctPrevMonthTextBox.Width = TextRenderer.MeasureText(Utils.AppLabel("Prev.Month", "108") + ": 000.00%", StatB2PctPrevMonthTextBox.Font).Width + 10;
            StatB2Pct3MonthTextBox.Width = TextRenderer.MeasureText(Utils.AppLabel("3-Months", "108a") + ": 000.00%", StatB2Pct3MonthTextBox.Font).Width + 10;

            // The Raised box in section C only grows, never shrinks, so a width already set in the
            // designer that is larger is kept.
            w = TextRenderer.MeasureText(Utils.AppLabel("Raised", "106") + ": 000", StatCCountRaisedTextBox.Font).Width + 10;
            if (w > StatCCountRaisedTextBox.Width)
                StatCCountRaisedTextBox.Width = (int)w;
            // Critical, Closed, Pending and Obsolete are stacked in one column, so all four take
            // the widest of their four measured labels.
            wm = TextRenderer.MeasureText(Utils.AppLabel("Critical", "105") + ": 000", StatCCountCriticalTextBox.Font).Width + 10;
            w = TextRenderer.MeasureText(Utils.AppLabel("Closed", "108l") + ": 000", StatCCountClosedTextBox.Font).Width + 10;
            if (w > wm)
                wm = w;
            w = TextRenderer.MeasureText(Utils.AppLabel("Pending", "108d") + ": 000", StatCCountPendingTextBox.Font).Width + 10;
            if (w > wm)
                wm = w;
            w = TextRenderer.MeasureText(Utils.AppLabel("Obsolete", "108e") + ": 000", StatCCountObsoleteTextBox.Font).Width + 10;
            if (w > wm)
                wm = w;
            StatCCountCriticalTextBox.Width = (int)wm;
            StatCCountClosedTextBox.Width = (int)wm;
            StatCCountPendingTextBox.Width = (int)wm;
            StatCCountObsoleteTextBox.Width = (int)wm;

            // The "This Month" header and its four value boxes share one width: the larger of the
            // header text and " 000".
            wm = TextRenderer.MeasureText(Utils.AppLabel("This Month", "108i"), StatCThisMonthTextBox.Font).Width + 10;
            w = TextRenderer.MeasureText(" 000", StatC1ThisMonthTextBox.Font).Width + 10;
            if (w > wm)
                wm = w;
            StatCThisMonthTextBox.Width = (int)wm;
            StatC1ThisMonthTextBox.Width = (int)wm;
            StatC2ThisMonthTextBox.Width = (int)wm;
            StatC3ThisMonthTextBox.Width = (int)wm;
            StatC4ThisMonthTextBox.Width = (int)wm;

            // The header row spans the Raised, Critical and C1 columns plus two 2-pixel gaps.
            // StatC1TextBox keeps its existing width because this method never changes it.
            StatCNosOfItemsTextBox.Width = StatCCountRaisedTextBox.Width + StatCCountCriticalTextBox.Width + StatC1TextBox.Width + 2 + 2;

            // The previous-month and three-month columns are sized with the same header-versus-"
            // 000" rule as the this-month column.
            wm = TextRenderer.MeasureText(Utils.AppLabel("Prev.Month", "108g"), StatCPrevMonthTextBox.Font).Width + 10;
            w = TextRenderer.MeasureText(" 000", StatC1PrevMonthTextBox.Font).Width + 10;
            if (w > wm)
                wm = w;
            StatCPrevMonthTextBox.Width = (int)wm;
            StatC1PrevMonthTextBox.Width = (int)wm;
            StatC2PrevMonthTextBox.Width = (int)wm;
            StatC3PrevMonthTextBox.Width = (int)wm;
            StatC4PrevMonthTextBox.Width = (int)wm;

            wm = TextRenderer.MeasureText(Utils.AppLabel("3-Month", "108k"), StatC3MonthTextBox.Font).Width + 10;
            w = TextRenderer.MeasureText(" 000", StatC13MonthTextBox.Font).Width + 10;
            if (w > wm)
                wm = w;
            StatC3MonthTextBox.Width = (int)wm;
            StatC13MonthTextBox.Width = (int)wm;
            StatC23MonthTextBox.Width = (int)wm;
            StatC33MonthTextBox.Width = (int)wm;
            StatC43MonthTextBox.Width = (int)wm;

            // Section A is sized by exactly the same rules as section C, box for box.
            w = TextRenderer.MeasureText(Utils.AppLabel("Raised", "106") + ": 000", StatACountRaisedTextBox.Font).Width + 10;
            if (w > StatACountRaisedTextBox.Width)
                StatACountRaisedTextBox.Width = (int)w;
            wm = TextRenderer.MeasureText(Utils.AppLabel("Critical", "105") + ": 000", StatACountCriticalTextBox.Font).Width + 10;
            w = TextRenderer.MeasureText(Utils.AppLabel("Closed", "108l") + ": 000", StatACountClosedTextBox.Font).Width + 10;
            if (w > wm)
                wm = w;
            w = TextRenderer.MeasureText(Utils.AppLabel("Pending", "108d") + ": 000", StatACountPendingTextBox.Font).Width + 10;
            if (w > wm)
                wm = w;
            w = TextRenderer.MeasureText(Utils.AppLabel("Obsolete", "108e") + ": 000", StatACountObsoleteTextBox.Font).Width + 10;
            if (w > wm)
                wm = w;
            StatACountCriticalTextBox.Width = (int)wm;
            StatACountClosedTextBox.Width = (int)wm;
            StatACountPendingTextBox.Width = (int)wm;
            StatACountObsoleteTextBox.Width = (int)wm;

            wm = TextRenderer.MeasureText(Utils.AppLabel("This Month", "108i"), StatAThisMonthTextBox.Font).Width + 10;
            w = TextRenderer.MeasureText(" 000", StatA1ThisMonthTextBox.Font).Width + 10;
            if (w > wm)
                wm = w;
            StatAThisMonthTextBox.Width = (int)wm;
            StatA1ThisMonthTextBox.Width = (int)wm;
            StatA2ThisMonthTextBox.Width = (int)wm;
            StatA3ThisMonthTextBox.Width = (int)wm;
            StatA4ThisMonthTextBox.Width = (int)wm;

            StatANosOfItemsTextBox.Width = StatACountRaisedTextBox.Width + StatACountCriticalTextBox.Width + StatA1TextBox.Width + 2 + 2;

            wm = TextRenderer.MeasureText(Utils.AppLabel("Prev.Month", "108g"), StatAPrevMonthTextBox.Font).Width + 10;
            w = TextRenderer.MeasureText(" 000", StatA1PrevMonthTextBox.Font).Width + 10;
            if (w > wm)
                wm = w;
            StatAPrevMonthTextBox.Width = (int)wm;
            StatA1PrevMonthTextBox.Width = (int)wm;
            StatA2PrevMonthTextBox.Width = (int)wm;
            StatA3PrevMonthTextBox.Width = (int)wm;
            StatA4PrevMonthTextBox.Width = (int)wm;

            wm = TextRenderer.MeasureText(Utils.AppLabel("3-Month", "108k"), StatA3MonthTextBox.Font).Width + 10;
            w = TextRenderer.MeasureText(" 000", StatA13MonthTextBox.Font).Width + 10;
            if (w > wm)
                wm = w;
            StatA3MonthTextBox.Width = (int)wm;
            StatA13MonthTextBox.Width = (int)wm;
            StatA23MonthTextBox.Width = (int)wm;
            StatA33MonthTextBox.Width = (int)wm;
            StatA43MonthTextBox.Width = (int)wm;

            // Placement starts here and runs only after all the widths above are set, because each
            // placed control's position depends on the size of the control it follows.
            Utils.PlaceRight(WorkingDateText, WorkingDateLabel, 15);
            Utils.PlaceUnder(WorkingDateCalendar, WorkingDateText, 3);
            Utils.PlaceRight(UpButton, WorkingDateText, 0, true);
            // The up and down buttons each take half the height of the date text box, so together
            // they stack beside it.
            UpButton.Height = WorkingDateText.Height / 2;
            Utils.PlaceUnder(DownButton, UpButton, 0);
            DownButton.Height = UpButton.Height;

            Utils.PlaceRight(WorkingPeriodText, UpButton, 10);
            Utils.PlaceRight(DeleteRecordButton, AddRecordButton, 10);
            PasteButton.Left = DeleteRecordButton.Left;

            // The first section B box starts at the tab page width minus the total width of one
            // row (six boxes plus their gaps), so the row ends at the page's right edge. The gaps
            // added up here must match the spacing that the PlaceRight calls below leave, or the
            // row will not line up with that edge.
            StatBCountRaisedTextBox.Left = CurrentInspectionTabPage.Width - (StatBCountRaisedTextBox.Width + 2 + StatBCountCriticalTextBox.Width + 2 + StatB1TextBox.Width + 5 + StatB1PctTodayTextBox.Width + 2 + 
                StatB1PctPrevMonthTextBox.Width + 2 + StatB1Pct3MonthTextBox.Width + 2);
            Utils.PlaceRight(StatBCountCriticalTextBox, StatBCountRaisedTextBox);
            Utils.PlaceRight(StatB1TextBox, StatBCountCriticalTextBox, 5);
            Utils.PlaceRight(StatB1PctTodayTextBox, StatB1TextBox);
            Utils.PlaceRight(StatB1PctPrevMonthTextBox, StatB1PctTodayTextBox);
            Utils.PlaceRight(StatB1Pct3MonthTextBox, StatB1PctPrevMonthTextBox);
            // The second row of section B hangs under the first row, box by box, so each box under
            // another lines up with the one above it.
            Utils.PlaceUnder(StatBCountPendingTextBox, StatBCountRaisedTextBox, 2, true, true);
            Utils.PlaceUnder(StatBCountClosedTextBox, StatBCountCriticalTextBox, 2, true, true);
            Utils.PlaceUnder(StatB2TextBox, StatB1TextBox, 2, true, true);
            Utils.PlaceUnder(StatB2PctTodayTextBox, StatB1PctTodayTextBox, 2, true, true);
            Utils.PlaceUnder(StatB2PctPrevMonthTextBox, StatB1PctPrevMonthTextBox, 2, true, true);
            Utils.PlaceUnder(StatB2Pct3MonthTextBox, StatB1Pct3MonthTextBox, 2, true, true);

            // Both date pickers start 25 pixels past the wider of the two date labels;
            // DateToDateTimePicker is later placed under this picker and so shares its Left.
            int dateFromLabelWidth = TextRenderer.MeasureText(DateFromLabel.Text, DateFromLabel.Font).Width;
            int dateToLabelWidth = TextRenderer.MeasureText(DateToLabel.Text, DateToLabel.Font).Width;
            if(dateFromLabelWidth >= dateToLabelWidth)
                DateFromDateTimePicker.Left = dateFromLabelWidth + 25;
            else
                DateFromDateTimePicker.Left = dateToLabelWidth + 25;

            // Each filter list box is as wide as its longest entry key plus 15. The items are
            // expected to be KeyValuePair<string, int> and any other item type throws at the cast.
            // With no items, the width assignment inside the loop never runs, so the box keeps its
            // current width.
            wm = 0;
            KeyValuePair<string, int> kvp = new KeyValuePair<string, int>("",-1);
            for(int i = 0; i < ActionByFilterListBox.Items.Count; i++)
            {
                kvp = (KeyValuePair<string, int>)ActionByFilterListBox.Items[i];
                w = TextRenderer.MeasureText(kvp.Key, ActionByFilterListBox.Font).Width + 15;
                if(w > wm)
                    wm = w;
                ActionByFilterListBox.Width = (int)wm;
            }
            wm = 0;
            for (int i = 0; i < PriorityFilterListBox.Items.Count; i++)
            {
                kvp = (KeyValuePair<string, int>)PriorityFilterListBox.Items[i];
                w = TextRenderer.MeasureText(kvp.Key, PriorityFilterListBox.Font).Width + 15;
                if (w > wm)
                    wm = w;
                PriorityFilterListBox.Width = (int)wm;
            }
            wm = 0;
            for (int i = 0; i < StatusFilterListBox.Items.Count; i++)
            {
                kvp = (KeyValuePair<string, int>)StatusFilterListBox.Items[i];
                w = TextRenderer.MeasureText(kvp.Key, StatusFilterListBox.Font).Width + 15;
                if (w > wm)
                    wm = w;
                StatusFilterListBox.Width = (int)wm;
            }

            // The filter labels and lists form one row to the right of the date pickers, with 30
            // pixels between groups and 5 between each label and its list.
            Utils.PlaceUnder(DateToLabel, DateFromLabel, 15);
            Utils.PlaceUnder(DateToDateTimePicker, DateFromDateTimePicker, 15);
            Utils.PlaceRight(ActionByFilterLabel, DateFromDateTimePicker, 30);
            Utils.PlaceRight(ActionByFilterListBox, ActionByFilterLabel, 5);
            Utils.PlaceRight(PriorityFilterLabel, ActionByFilterListBox, 30);
            Utils.PlaceRight(PriorityFilterListBox, PriorityFilterLabel, 5);
            Utils.PlaceRight(StatusFilterLabel, PriorityFilterListBox, 30);
            Utils.PlaceRight(StatusFilterListBox, StatusFilterLabel, 5);

            // Section C is a grid: Critical sits right of Raised, and the Closed, Pending and
            // Obsolete boxes stack under it; each further column (C1–C4, then this month, previous
            // month, three months) starts right of the previous column's top box and stacks its
            // rows beneath it.
            Utils.PlaceRight(StatCCountCriticalTextBox, StatCCountRaisedTextBox);
            Utils.PlaceUnder(StatCCountClosedTextBox, StatCCountCriticalTextBox);
            Utils.PlaceUnder(StatCCountPendingTextBox, StatCCountClosedTextBox);
            Utils.PlaceUnder(StatCCountObsoleteTextBox, StatCCountPendingTextBox);
            Utils.PlaceRight(StatC1TextBox, StatCCountCriticalTextBox);
            Utils.PlaceUnder(StatC2TextBox, StatC1TextBox);
            Utils.PlaceUnder(StatC3TextBox, StatC2TextBox);
            Utils.PlaceUnder(StatC4TextBox, StatC3TextBox);
            Utils.PlaceRight(StatC1ThisMonthTextBox, StatC1TextBox);
            Utils.PlaceUnder(StatC2ThisMonthTextBox, StatC1ThisMonthTextBox);
            Utils.PlaceUnder(StatC3ThisMonthTextBox, StatC2ThisMonthTextBox);
            Utils.PlaceUnder(StatC4ThisMonthTextBox, StatC3ThisMonthTextBox);
            Utils.PlaceRight(StatC1PrevMonthTextBox, StatC1ThisMonthTextBox);
            Utils.PlaceUnder(StatC2PrevMonthTextBox, StatC1PrevMonthTextBox);
            Utils.PlaceUnder(StatC3PrevMonthTextBox, StatC2PrevMonthTextBox);
            Utils.PlaceUnder(StatC4PrevMonthTextBox, StatC3PrevMonthTextBox);
            Utils.PlaceRight(StatC13MonthTextBox, StatC1PrevMonthTextBox);
            Utils.PlaceUnder(StatC23MonthTextBox, StatC13MonthTextBox);
            Utils.PlaceUnder(StatC33MonthTextBox, StatC23MonthTextBox);
            Utils.PlaceUnder(StatC43MonthTextBox, StatC33MonthTextBox);

            // The header boxes are aligned to the columns only after the grid has been placed,
            // because their Left values are copied from the placed column boxes.
            StatCNosOfItemsTextBox.Left = StatCCountRaisedTextBox.Left;
            StatCThisMonthTextBox.Left = StatC1ThisMonthTextBox.Left;
            StatCPrevMonthTextBox.Left = StatC1PrevMonthTextBox.Left;
            StatC3MonthTextBox.Left = StatC13MonthTextBox.Left;

            // Section A starts 10 pixels right of the last column of section C, so section C has
            // to be laid out first.
            Utils.PlaceRight(StatACountRaisedTextBox, StatC13MonthTextBox, 10);
            Utils.PlaceRight(StatACountCriticalTextBox, StatACountRaisedTextBox);
            Utils.PlaceUnder(StatACountClosedTextBox, StatACountCriticalTextBox);
            Utils.PlaceUnder(StatACountPendingTextBox, StatACountClosedTextBox);
            Utils.PlaceUnder(StatACountObsoleteTextBox, StatACountPendingTextBox);
            Utils.PlaceRight(StatA1TextBox, StatACountCriticalTextBox);
            Utils.PlaceUnder(StatA2TextBox, StatA1TextBox);
            Utils.PlaceUnder(StatA3TextBox, StatA2TextBox);
            Utils.PlaceUnder(StatA4TextBox, StatA3TextBox);
            Utils.PlaceRight(StatA1ThisMonthTextBox, StatA1TextBox);
            Utils.PlaceUnder(StatA2ThisMonthTextBox, StatA1ThisMonthTextBox);
            Utils.PlaceUnder(StatA3ThisMonthTextBox, StatA2ThisMonthTextBox);
            Utils.PlaceUnder(StatA4ThisMonthTextBox, StatA3ThisMonthTextBox);
            Utils.PlaceRight(StatA1PrevMonthTextBox, StatA1ThisMonthTextBox);
            Utils.PlaceUnder(StatA2PrevMonthTextBox, StatA1PrevMonthTextBox);
            Utils.PlaceUnder(StatA3PrevMonthTextBox, StatA2PrevMonthTextBox);
            Utils.PlaceUnder(StatA4PrevMonthTextBox, StatA3PrevMonthTextBox);
            Utils.PlaceRight(StatA13MonthTextBox, StatA1PrevMonthTextBox);
            Utils.PlaceUnder(StatA23MonthTextBox, StatA13MonthTextBox);
            Utils.PlaceUnder(StatA33MonthTextBox, StatA23MonthTextBox);
            Utils.PlaceUnder(StatA43MonthTextBox, StatA33MonthTextBox);

            StatANosOfItemsTextBox.Left = StatACountRaisedTextBox.Left;
            StatAThisMonthTextBox.Left = StatA1ThisMonthTextBox.Left;
            StatAPrevMonthTextBox.Left = StatA1PrevMonthTextBox.Left;
            StatA3MonthTextBox.Left = StatA13MonthTextBox.Left;
        }

        /// <summary>
        /// Unsaved inspection changes are offered for storing before the language switch, because
        /// the data is refilled afterwards. SetFont follows ChangeLanguage so that it measures the
        /// new language's texts. The refill runs only when a database is connected.
        /// </summary>
        private void LanguageButton_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)        
        {
            if(DBHandler.isConnectedToDB() && inspectionChangesExist)        
            {
                CheckStoreInspection(currentInspectionRow);       
            }
            // The clicked item's Tag holds the language code; an item without a Tag throws here.
            Globals.CurrentLanguage = e.ClickedItem.Tag.ToString();          
            ChangeLanguage();
            SetFont();
            if(DBHandler.isConnectedToDB())
            {
                FillInspectionData();        
                FillPreviousInspectionsData();   
            }
        }

        /// <summary>
        /// Opens the settings dialog and, on OK, reloads the settings from the database. The
        /// working date is recomputed only when the periodicity or the first-week start has
        /// changed, because those two settings decide the format of the working date.
        /// </summary>
        private void SettingsButton_Click(object sender, EventArgs e)     
        {
            showCalendar = false;

            SettingsForm sf = new SettingsForm();
            if(sf.ShowDialog() == DialogResult.OK)        
            {
                // Holds the settings read before the reload so that they can be compared with the
                // values stored by the dialog.
                SIRTypes.SettingsType settingsBefore = Globals.Settings;
                Globals.Settings = DBHandler.getSettings();   
                if(settingsBefore.Periodicity != Globals.Settings.Periodicity || settingsBefore.FirstWeekStart != Globals.Settings.FirstWeekStart)
                {
                    string wd = "";
                    // The working date string depends on the periodicity: yyyyMMdd for daily, the
                    // value of Utils.GetWeekNumber for weekly, and yyyyMM for monthly. Any other
                    // periodicity falls back to the daily format.
                    switch(Globals.Settings.Periodicity)      
                    {
                        case SIRTypes.PeriodicityType.Daily:
                            {
                                wd = DateTime.Now.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);    
                                break;
                            }
                        case SIRTypes.PeriodicityType.Weekly:
                            {
                                wd = (Utils.GetWeekNumber(DateTime.Now)).ToString();    
                                break;
                            }
                        case SIRTypes.PeriodicityType.Monthly:
                            {
                                wd = DateTime.Now.ToString("yyyyMM", System.Globalization.CultureInfo.InvariantCulture);     
                                break;
                            }
                        default:        
                            {
                                wd = DateTime.Now.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);     
                                break;
                            }
                    }
                    SetWorkingDate(wd, true);       
                    // Validated as Refresh does, which also moves workingDateUpper to the end of
                    // the new period before the data is refilled.
                    origWorkingDate = "";
                    ValidateWorkingDateText();
                }
            }
        }

        /// <summary>
        /// Opens a data file and prepares the window for it. It returns true when the file was
        /// opened and false when the file is missing, the connection fails or the login is
        /// cancelled. An empty path does nothing and returns true.
        /// </summary>
        private bool OpenFile(string fullFilePath)
        {
            if (fullFilePath != "")
            {
                if (File.Exists(fullFilePath))
                {
                    // The folder is remembered before connecting, so it is kept as the next
                    // dialog's start folder even when the connection fails.
                    Globals.LastOpenDir = Path.GetDirectoryName(fullFilePath);
                    if (DBHandler.connectToDB(fullFilePath))
                    {
                        LoginForm lf = new LoginForm();     
                        // Cancelling the login disconnects again, so no file stays open without a
                        // successful login.
                        if(lf.ShowDialog() == DialogResult.Cancel)
                        {
                            DBHandler.disconnectFromDB();
                            return false;
                        }

                        Cursor.Current = Cursors.WaitCursor;
                        this.Text = applicationTitle + " (" + fullFilePath + ")";

                        // If the file has no labels for the current language, the current language
                        // switches to "ENG", its labels are read instead, and the UI is
                        // relabelled.
                        Globals.AllFileLangs = DBHandler.readLanguages(Globals.CurrentLanguage);
                        if (Globals.AllFileLangs.Count == 0)                                               
                        {
                            Globals.CurrentLanguage = "ENG";
                            Globals.AllFileLangs = DBHandler.readLanguages("ENG");
                            ChangeLanguage();
                        }
                        Globals.Settings = DBHandler.getSettings();
                        // Priorities are cached in a field here; PrioritiesButton_Click refreshes
                        // the same cache after the priorities are edited.
                        priorities = DBHandler.readPriorities("");

                        WorkingDateLabel.Visible = true;
                        WorkingDateText.Visible = true;
                        UpButton.Visible = true;
                        DownButton.Visible = true;
                        InspectionTabControl.Visible = true;
                        RefreshButton.Visible = true;

                        string wd = "";
                        // The same periodicity-to-date mapping as in SettingsButton_Click, used to
                        // open the file at the current period.
                        switch(Globals.Settings.Periodicity)      
                        {
                            case SIRTypes.PeriodicityType.Daily:
                                {
                                    wd = DateTime.Now.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);    
                                    break;
                                }
                            case SIRTypes.PeriodicityType.Weekly:
                                {
                                    wd = (Utils.GetWeekNumber(DateTime.Now)).ToString();    
                                    break;
                                }
                            case SIRTypes.PeriodicityType.Monthly:
                                {
                                    wd = DateTime.Now.ToString("yyyyMM", System.Globalization.CultureInfo.InvariantCulture);     
                                    break;
                                }
                            default:        
                                {
                                    wd = DateTime.Now.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);     
                                    break;
                                }
                        }

                        // The first tab is selected and inspectionsUpdateOnly is cleared before
                        // SetWorkingDate and FillInspectionData run, so the fill starts from the
                        // first tab and the current period.
                        InspectionTabControl.SelectedTab = InspectionTabControl.TabPages[0];
                        inspectionsUpdateOnly = false;
                        SetWorkingDate(wd, true);
                        FillInspectionData();
                        Cursor.Current = Cursors.Default;
                        return true;
                    }

                    // The cursor is reset before each error message. Message "90" is shown when
                    // the connection fails and "91" when the file does not exist; both are
                    // formatted with the path.
                    Cursor.Current = Cursors.Default;
                    MessageBox.Show(String.Format(Utils.AppMessage("90"), fullFilePath), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                Cursor.Current = Cursors.Default;
                MessageBox.Show(String.Format(Utils.AppMessage("91"), fullFilePath), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Does nothing until applicationActivated is set. If storing pending inspection changes
        /// returns false, the open is abandoned and the current file stays loaded.
        /// </summary>
        private void OpenFileButton_Click(object sender, EventArgs e)
        {
            if (!applicationActivated)
                return;
            if (DBHandler.isConnectedToDB() && inspectionChangesExist)
            {
                if (CheckStoreInspection(currentInspectionRow) == false)     
                    return;
            }
            OpenFileDialog openFileDialog = new OpenFileDialog();
            // Only *.mfsi files are offered. The dialog starts in the last opened folder, or in
            // the executable's folder if none has been recorded.
            openFileDialog.Filter = Utils.AppLabel("Management Force SI Files", "196") + "|*.mfsi";
            openFileDialog.Title = Utils.AppLabel("Open File (Management Force SI)", "197");

            if (Globals.LastOpenDir != "")
                openFileDialog.InitialDirectory = Globals.LastOpenDir;
            else
                openFileDialog.InitialDirectory = Path.GetDirectoryName(Application.ExecutablePath);
            // The dialog result is not checked. After a cancel, FileName is empty, OpenFile
            // returns true for an empty path, and ChangeLanguage still runs.
            openFileDialog.ShowDialog();

            if (OpenFile(openFileDialog.FileName))
                ChangeLanguage();
            openFileDialog.Dispose();
        }

        private void ActionByButton_Click(object sender, EventArgs e)
        {
            ActionByForm af = new ActionByForm();
            af.ShowDialog();
        }

        /// <summary>
        /// Writes the language, font size, last folders, column widths and report options to the
        /// application's config file when the form closes.
        /// </summary>
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // Each key must already exist in appSettings. The Settings indexer returns null
                // for a missing key, the resulting exception lands in the empty catch, and the
                // assignments that follow are skipped along with the Save.
                configManager.AppSettings.Settings["Lang"].Value = Globals.CurrentLanguage;
                configManager.AppSettings.Settings["FontSize"].Value = ((int)Globals.CurrentFontSize).ToString();
                configManager.AppSettings.Settings["LastOpenDir"].Value = Globals.LastOpenDir;

                configManager.AppSettings.Settings["LastLinkFileDir"].Value = Globals.LastLinkFileDir;
                configManager.AppSettings.Settings["LastReportDir"].Value = Globals.LastReportDir;
                configManager.AppSettings.Settings["LastExportDir"].Value = Globals.LastExportDir;

                configManager.AppSettings.Settings["RefNoWidth"].Value = refNoWidth.ToString();
                configManager.AppSettings.Settings["SubjectWidth"].Value = subjectWidth.ToString();
                configManager.AppSettings.Settings["FindingWidth"].Value = findingWidth.ToString();
                configManager.AppSettings.Settings["ReferenceWidth"].Value = referenceWidth.ToString();
                configManager.AppSettings.Settings["ReferenceNameWidth"].Value = referenceNameWidth.ToString();
                configManager.AppSettings.Settings["ReferenceFileWidth"].Value = referenceFileWidth.ToString();
                configManager.AppSettings.Settings["ActionByWidth"].Value = actionByWidth.ToString();
                configManager.AppSettings.Settings["PriorityWidth"].Value = priorityWidth.ToString();
                configManager.AppSettings.Settings["StatusWidth"].Value = statusWidth.ToString();
                configManager.AppSettings.Settings["PhotoWidth"].Value = photoWidth.ToString();

                // Booleans are stored as the strings "True" and "False", and the report output as
                // "Excel" or "PDF".
                configManager.AppSettings.Settings["ReportIncludeSectionA"].Value = reportIncludeSectionA ? "True" : "False";
                configManager.AppSettings.Settings["ReportIncludeSectionB"].Value = reportIncludeSectionB ? "True" : "False";
                configManager.AppSettings.Settings["ReportIncludeSectionC"].Value = reportIncludeSectionC ? "True" : "False";
                configManager.AppSettings.Settings["ReportIncludePhotosA"].Value = reportIncludePhotosA ? "True" : "False";
                configManager.AppSettings.Settings["ReportIncludePhotosB"].Value = reportIncludePhotosB ? "True" : "False";
                configManager.AppSettings.Settings["ReportIncludePhotosC"].Value = reportIncludePhotosC ? "True" : "False";
                configManager.AppSettings.Settings["ReportOutput"].Value = reportExcel ? "Excel" : "PDF";
                configManager.AppSettings.Settings["ReportTopSubjectsFromBeginning"].Value = reportTopSubjectsFromBeginning.ToString();
                configManager.AppSettings.Settings["ReportTopSubjectsCurrent"].Value = reportTopSubjectsCurrent.ToString();
                configManager.AppSettings.Settings["ReportIncludeColumns"].Value = reportIncludeColumns;

                // Only modified entries are written. RefreshSection makes later reads through
                // ConfigurationManager.AppSettings see the saved values instead of the cached
                // ones.
                configManager.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");

            }
            catch { }
        }

        /// <summary>
        /// Passes the subjects dialog an inspection month: 0 when no database is connected, the
        /// working date itself under monthly periodicity, and otherwise the month that
        /// Utils.InspectionMonth returns for workingDateUpper.
        /// </summary>
        private void SubjectsButton_Click(object sender, EventArgs e)
        {
            showCalendar = false;

            int wd = 0;
            if (DBHandler.isConnectedToDB())        
            {
                if (Globals.Settings.Periodicity == SIRTypes.PeriodicityType.Monthly)     
                    wd = inspectionWorkingDate;        
                else
                    wd = Utils.InspectionMonth(workingDateUpper);    
            }
            SubjectsForm sf = new SubjectsForm(wd);    
            sf.ShowDialog();
        }

        private void ReferencesButton_Click(object sender, EventArgs e)
        {
            showCalendar = false;
            ReferencesForm rf = new ReferencesForm();
            rf.ShowDialog();
        }

        /// <summary>
        /// After the priorities dialog closes, the priorities cache is reread and the inspection
        /// data refilled, so edited priorities appear at once. This happens only when a database is
        /// connected.
        /// </summary>
        private void PrioritiesButton_Click(object sender, EventArgs e)
        {
            showCalendar = false;
            PrioritiesForm pf = new PrioritiesForm();
            pf.ShowDialog();
            if (DBHandler.isConnectedToDB())
            {
                priorities = DBHandler.readPriorities("");
                FillInspectionData();
            }
        }

        private void FontSizeButton_ButtonClick(object sender, EventArgs e)
        {
        }
    }
}
