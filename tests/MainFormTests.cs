/*
 * Runs the main window end to end. Each test builds a register file through DBHandler, opens it
 * through Open as Program would, drives controls through reflection, and checks the file, the
 * window's private fields and the log of closed forms. The constructor points the documents
 * folders and activation files into a fresh temporary folder and starts one timer. That timer logs
 * in, answers file, settings and report-options dialogs with values a test has set, and records
 * and closes every other form into closed. Dispose stops the timer, disposes the window, closes
 * the file and restores each public static field of Globals from the copies taken when the fixture
 * was built.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

namespace SIR.Tests
{
    /// <summary>
    /// The main window as Program starts it, behind the licence check: a file passed to the
    /// constructor is opened after the login, which a timer answers. The same timer closes every
    /// other dialog or message box that opens, and keeps the message text or the dialog's name.
    /// </summary>
    public class MainFormTests : IDisposable
    {
        // The window loads the language file, the settings and the folders into Globals; other
        // tests expect them as they were.
        readonly Dictionary<FieldInfo, object> savedGlobals = typeof(Globals).GetFields(BindingFlags.Public | BindingFlags.Static).ToDictionary(f => f, f => Copy(f.GetValue(null)));
        /// <summary>
        /// Ticks on the UI thread's message loop every 100 ms, so it also runs inside the modal
        /// loops the window opens.
        /// </summary>
        readonly Timer answer = new Timer { Interval = 100 };
        /// <summary>
        /// In order, the text of each message box closed, or the type name of each other form
        /// closed. Tests compare against it, so an unexpected dialog shows up here.
        /// </summary>
        readonly List<string> closed = new List<string>();
        /// <summary>
        /// The result given to message boxes. It is Cancel by default, and tests that must confirm
        /// a question set it to Yes.
        /// </summary>
        DialogResult answerMessages = DialogResult.Cancel;
        /// <summary>
        /// Used once: the tick clears it before choosing, so any later file dialog is logged and
        /// closed instead.
        /// </summary>
        string fileToChoose;
        /// <summary>
        /// A value of -1 means no settings answer is pending; the tick sets it back to -1 after
        /// using it.
        /// </summary>
        int periodicityToChoose = -1;
        /// <summary>
        /// The folder each report options dialog is given; Report checks that it becomes
        /// Globals.LastReportDir.
        /// </summary>
        readonly string reportDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "sirtests", Guid.NewGuid().ToString("N"))).FullName;
        /// <summary>
        /// The window Open created last; Dispose disposes it.
        /// </summary>
        MainForm form;

        public MainFormTests()
        {
            TestFile.RunAsProgram();
            // A per-test folder under the temp directory keeps this test's user and public
            // documents and activation files apart from other tests.
            string dir = Path.Combine(Path.GetTempPath(), "sirtests", Guid.NewGuid().ToString("N"));
            Globals.AppDocumentsDir = Path.Combine(dir, "user");
            Globals.PublicAppDocumentsDir = Path.Combine(dir, "public");
            Directory.CreateDirectory(Globals.AppDocumentsDir);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SIR.exe.config"), Path.Combine(Globals.AppDocumentsDir, "SIR.exe.config"));
            // No activation file: the activation dialog shows on Load, and the timer cancels it.
            Globals.ActivationFile = Path.Combine(dir, "none.act");
            // The old activation path points at the same missing file, and the deactivation path
            // at a missing file too, so Load finds no activation at all.
            Globals.OldActivationFile = Globals.ActivationFile;
            Globals.DeactivationFile = Path.Combine(dir, "none.deact");
            answer.Tick += (s, e) =>
            {
                // ToList takes a snapshot, because closing a form in the loop changes
                // Application.OpenForms.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f is LoginForm)
                    {
                        // The login form is answered on every tick it is open with the register's
                        // password. The accept button then ends its modal loop, after which the
                        // constructor opens the file.
                        FormDriver.Get<TextBox>(f, "PasswordText").Text = TestFile.UserPassword;
                        f.AcceptButton.PerformClick();
                    }
                    else if (f.GetType().Name == "DialogForm" && fileToChoose != null)
                    {
                        // Copied and cleared first, so only the first file dialog after a test
                        // sets fileToChoose gets that file.
                        string file = fileToChoose;
                        fileToChoose = null;
                        ModalDialogs.ChooseFile(f, file);
                    }
                    else if (f is SettingsForm && periodicityToChoose >= 0)
                    {
                        // The chosen periodicity index is set and the OK handler is called
                        // directly, which saves the settings and ends the dialog.
                        FormDriver.Get<ComboBox>(f, "PeriodicityComboBox").SelectedIndex = periodicityToChoose;
                        periodicityToChoose = -1;
                        FormDriver.Raise(f, "SettingsOKButton_Click", f, EventArgs.Empty);
                    }
                    else if (f is ReportOptionsForm)
                    {
                        // Every report options dialog gets the per-test report folder and is
                        // accepted through its AcceptButton.
                        FormDriver.Get<TextBox>(f, "ReportFolderTextBox").Text = reportDir;
                        f.AcceptButton.PerformClick();
                    }
                    else if (!(f is MainForm))
                    {
                        // A form with a msgbox_text field is a message box and is logged by its
                        // text. Any other form is logged by its type name.
                        FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        closed.Add(text != null ? (string)text.GetValue(f) : f.GetType().Name);
                        // Message boxes end with answerMessages as their result. Other dialogs are
                        // closed, and closing a modal form ends its loop with DialogResult Cancel.
                        if (text != null)
                            f.DialogResult = answerMessages;
                        else
                            f.Close();
                    }
                }
            };
            // Started here, so the login and activation dialogs of the first Open are already
            // answered.
            answer.Start();
        }

        public void Dispose()
        {
            // The timer goes first, so no tick acts on forms while the window is being torn down.
            answer.Dispose();
            if (form != null)
                form.Dispose();
            // Closes the register file the test left open, so the next test starts disconnected.
            DBHandler.disconnectFromDB();
            // Each saved value is copied again on restore, so the saved copy is never the object a
            // later test fills.
            foreach (var g in savedGlobals)
                g.Key.SetValue(null, Copy(g.Value));
        }

        static object Copy(object value)
        {
            // Dictionaries and language collections are copied because the window fills or clears
            // these objects in place, and keeping the same reference would carry those changes
            // over. Other values are kept as they are.
            if (value is Dictionary<string, string> texts)
                return new Dictionary<string, string>(texts);
            if (value is Collection<SIRTypes.LanguageType> langs)
                return new Collection<SIRTypes.LanguageType>(langs.ToList());
            return value;
        }

        T Field<T>(string name)
        {
            return FormDriver.Get<T>(form, name);
        }

        // Raises a control event the way user input does, e.g. Raise(textBox, "OnClick").
        static void Raise(Control c, string onEvent, EventArgs e = null)
        {
            // Looks up the protected On... method whose single parameter is exactly the argument's
            // runtime type, such as CancelEventArgs for OnValidating. Invoking it raises the event
            // as the control itself would, with every handler attached.
            c.GetType().GetMethod(onEvent, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { (e ?? EventArgs.Empty).GetType() }, null)
                .Invoke(c, new object[] { e ?? EventArgs.Empty });
        }

        // Picks the item of an open combo box that isItem accepts, as a click in its list does.
        static void Choose(ComboBox cb, Func<object, bool> isItem)
        {
            // FindIndex gives -1 when no item matches, and the selection is then left empty.
            int i = cb.Items.Cast<object>().ToList().FindIndex(x => isItem(x));
            // Reset to -1 first so SelectedIndexChanged also fires when the wanted item is already
            // selected, as a click in the list would.
            cb.SelectedIndex = -1;
            cb.SelectedIndex = i;
        }

        static string Rtf(string text)
        {
            // Findings are kept as RTF. This converts plain text into the RTF a RichTextBox
            // produces for it.
            return new RichTextBox { Text = text }.Rtf;
        }

        // A new register file holding a subject and a person to act.
        static string NewFile(out int subjectId, out int actionById)
        {
            // TestFile.NewFile leaves the file connected, so the inserts below go into it.
            string file = TestFile.NewFile();
            int lastModified;
            DBHandler.insertSubject("Scaffolding", out subjectId, out lastModified);
            DBHandler.insertActionBy("Site Manager", out actionById, out lastModified);
            return file;
        }

        static int AddInspection(DateTime day, int number, int subjectId, int actionById, string refNo, System.Drawing.Image photo = null)
        {
            // The first stored priority supplies both the priority id and its critical flag.
            SIRTypes.PriorityType p = DBHandler.readPriorities("")[0];
            // The day is stored as an integer in yyyyMMdd form, with its month from
            // Utils.InspectionMonth. The record is daily, with status NoAction and the optional
            // photo.
            SIRTypes.InspectionType insp = new SIRTypes.InspectionType(-1, int.Parse(day.ToString("yyyyMMdd")), number, Utils.InspectionMonth(day), refNo,
                SIRTypes.PeriodicityType.Daily, subjectId, Rtf("Loose boards"), actionById, p.Id, p.PriorityCritical, SIRTypes.StatusType.NoAction, "", 0, photo, null);
            // insertInspection fills in the new id through the ref argument.
            DBHandler.insertInspection(ref insp);
            return insp.Id;
        }

        // As Program does: the constructor opens the file behind the login, Show runs Load and
        // with it the licence check.
        MainForm Open(string file)
        {
            // The test built the file while connected to it. Disconnecting lets the window open it
            // itself behind the login, as Program would.
            DBHandler.disconnectFromDB();
            form = new MainForm(file);
            // Show runs Load and the activation check. The timer cancels the activation dialog,
            // which is why closed starts with "ActivationForm".
            form.Show();
            return form;
        }

        [Fact]
        public void Opening_a_file_shows_the_working_date_and_its_inspections()
        {
            int subjectId, actionById;
            string file = NewFile(out subjectId, out actionById);
            // Dated today, so it shows on the working date the window opens at.
            AddInspection(DateTime.Now, 1, subjectId, actionById, "TODAY-01");
            Open(file);
            Assert.True(DBHandler.isConnectedToDB());
            Assert.True(Field<TabControl>("InspectionTabControl").Visible);
            Assert.Equal(DateTime.Now.ToShortDateString(), Field<TextBox>("WorkingDateText").Text);
            Assert.Equal("TODAY-01", Field<Collection<TextBox>>("RefNoTextBox").Single().Text);
            Assert.Equal("Scaffolding", Field<Collection<TextBox>>("SubjectTextBox").Single().Text);
            // The total of raised items counts the single inspection.
            Assert.Equal(Utils.AppLabel("Total", "106") + ": 1", Field<TextBox>("StatBCountRaisedTextBox").Text);
        }

        [Fact]
        public void A_photo_chosen_for_a_row_is_stored_with_its_inspection()
        {
            int subjectId, actionById;
            string file = NewFile(out subjectId, out actionById);
            int id = AddInspection(DateTime.Now, 1, subjectId, actionById, "TODAY-01");
            // A .png name holding plain text, to be refused as an image.
            string bad = Path.Combine(Path.GetDirectoryName(file), "notes.png");
            File.WriteAllText(bad, "not an image");
            Open(file);
            // A file that is no image is refused with a message.
            fileToChoose = bad;
            // The mouse enters row 0's photo box just before the attach click, so the attach
            // button acts on that row.
            Raise(Field<Collection<PictureBox>>("PhotoImage")[0], "OnMouseEnter");
            Field<Button>("AttachedFileAttachButton").PerformClick();
            // The last closed box starts with message 118 formatted with the refused path, and no
            // photo is stored.
            Assert.StartsWith(string.Format(Utils.AppMessage("118"), bad), closed.Last());
            Assert.Null(DBHandler.getInspectionPhoto(id));

            fileToChoose = Path.Combine(Path.GetDirectoryName(file), "site.png");
            // A real 8×8 PNG, so it loads as an image.
            new System.Drawing.Bitmap(8, 8).Save(fileToChoose, System.Drawing.Imaging.ImageFormat.Png);
            Raise(Field<Collection<PictureBox>>("PhotoImage")[0], "OnMouseEnter");
            Field<Button>("AttachedFileAttachButton").PerformClick();
            Assert.NotNull(DBHandler.getInspectionPhoto(id));
            // Only the file name is stored with the photo, not its folder.
            Assert.Equal("site.png", DBHandler.readInspections(false, "Inspections.Id=" + id).Single().PhotoFileName);
        }

        // A photo box of the page as it was before the rebuild must not act on the new rows.
        [Fact]
        public void Deleting_a_record_removes_it_from_the_file_and_rebuilds_the_page()
        {
            int subjectId, actionById;
            string file = NewFile(out subjectId, out actionById);
            AddInspection(DateTime.Now, 1, subjectId, actionById, "TODAY-01");
            // The second inspection carries a 40×30 photo, so the row left after the delete must
            // show an image.
            int kept = AddInspection(DateTime.Now, 2, subjectId, actionById, "TODAY-02", new System.Drawing.Bitmap(40, 30));
            Open(file);
            List<Exception> thrown = new List<Exception>();
            // An exception in a handler during the message pump goes to
            // Application.ThreadException instead of the test. It is collected here so the test
            // can assert that none was thrown.
            System.Threading.ThreadExceptionEventHandler caught = (s, e) => thrown.Add(e.Exception);
            Application.ThreadException += caught;
            try
            {
                // Sets the window's static current row to 0, the first inspection, which the
                // delete button removes.
                typeof(MainForm).GetField("currentInspectionRow", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
                // The delete confirmation is answered Yes.
                answerMessages = DialogResult.Yes;
                Field<Button>("DeleteRecordButton").PerformClick();
                // Pumps messages for one second, so anything posted during the rebuild runs before
                // the checks, and any exception it throws is collected.
                for (DateTime end = DateTime.Now.AddSeconds(1); DateTime.Now < end; )
                    Application.DoEvents();
            }
            finally
            {
                Application.ThreadException -= caught;
            }
            // The confirmation names the reference number of the deleted record.
            Assert.Contains(string.Format(Utils.AppMessage("78"), "TODAY-01"), closed);
            Assert.Equal(kept, DBHandler.readInspections(false).Single().Id);
            Assert.Empty(thrown);
            // One row is left, showing the kept inspection's photo.
            Assert.NotNull(Field<Collection<PictureBox>>("PhotoImage").Single().Image);

            // A row added and not stored yet is deleted through its own menu.
            Field<Button>("AddRecordButton").PerformClick();
            // The first item of that row's photo box context menu deletes it; the file still holds
            // only the kept inspection.
            Field<Collection<PictureBox>>("PhotoImage")[1].ContextMenuStrip.Items[0].PerformClick();
            Assert.Equal(kept, DBHandler.readInspections(false).Single().Id);
            Assert.Single(Field<Collection<TextBox>>("RefNoTextBox"));
        }

        [Fact]
        public void Exit_saves_the_preferences_and_the_next_start_reads_them()
        {
            Open("");
            // The font size menu item whose text is "12".
            ToolStripItem size12 = Field<ToolStripSplitButton>("FontSizeButton").DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "12");
            // Called with the item wrapped in click event args, as a drop-down click passes it.
            typeof(MainForm).GetMethod("FontSizeButton_DropDownItemClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, new ToolStripItemClickedEventArgs(size12) });
            // Sets the finding column width directly, so the saved preference can be told apart
            // from the default.
            typeof(MainForm).GetField("findingWidth", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, 345);
            // Yes answers the exit question, whose text is message 901.
            answerMessages = DialogResult.Yes;
            Field<ToolStripButton>("ExitButton").PerformClick();
            Assert.Contains(Utils.AppMessage("901"), closed);
            // Reset, so the value seen after reopening can only have come from the saved
            // preferences.
            Globals.CurrentFontSize = 9;
            Open("");
            Assert.Equal(12, Globals.CurrentFontSize);
            Assert.Equal(345, Field<int>("findingWidth"));
        }

        [Fact]
        public void About_shows_the_about_box()
        {
            Open("");
            Field<ToolStripButton>("AboutButton").PerformClick();
            Assert.Contains("AboutForm", closed);
        }

        [Fact]
        public void The_down_and_up_buttons_step_the_working_date()
        {
            int subjectId, actionById;
            string file = NewFile(out subjectId, out actionById);
            AddInspection(DateTime.Now.AddDays(-1), 1, subjectId, actionById, "PREV-01");
            Open(file);
            // No row holds a reference number, because the only inspection is dated yesterday.
            Assert.DoesNotContain(Field<Collection<TextBox>>("RefNoTextBox"), t => t.Text != "");
            // The first row's box of today's page, kept to check that it is disposed once the page
            // changes.
            TextBox left = Field<Collection<TextBox>>("RefNoTextBox")[0];
            Field<Button>("DownButton").PerformClick();
            Assert.Equal(DateTime.Now.AddDays(-1).ToShortDateString(), Field<TextBox>("WorkingDateText").Text);
            Assert.Equal("PREV-01", Field<Collection<TextBox>>("RefNoTextBox")[0].Text);
            // The page's controls of the day left are released.
            Application.DoEvents();
            Assert.True(left.IsDisposed);
            // Up steps back to today.
            Field<Button>("UpButton").PerformClick();
            Assert.Equal(DateTime.Now.ToShortDateString(), Field<TextBox>("WorkingDateText").Text);
        }

        [Fact]
        public void After_a_refused_working_date_a_valid_one_is_taken_and_records_are_stored_on_it()
        {
            int subjectId, actionById;
            string file = NewFile(out subjectId, out actionById);
            // The only record is two days old, so a day three days back comes before every record.
            AddInspection(DateTime.Now.AddDays(-2), 1, subjectId, actionById, "PREV-01");
            Open(file);
            TextBox date = Field<TextBox>("WorkingDateText");
            // The box is entered before it is edited, as focus would arrive before typing.
            Raise(date, "OnEnter");
            date.Text = DateTime.Now.AddDays(-3).ToShortDateString();
            // Three days back is refused with message 56 formatted with that day. The box goes
            // back to today, and the working date's upper bound is today.
            Raise(date, "OnValidating", new System.ComponentModel.CancelEventArgs());
            Assert.Equal(string.Format(Utils.AppMessage("56"), DateTime.Now.AddDays(-3).ToShortDateString()), closed.Last());
            Assert.Equal(DateTime.Now.ToShortDateString(), date.Text);
            Assert.Equal(DateTime.Now.Date, Field<DateTime>("workingDateUpper"));

            // A day may also be typed as yyyyMMdd.
            date.Text = DateTime.Now.AddDays(-1).ToString("yyyyMMdd");
            Raise(date, "OnValidating", new System.ComponentModel.CancelEventArgs());
            // Choosing a subject on row 0 of yesterday's page stores a new record on that day.
            Raise(Field<Collection<TextBox>>("SubjectTextBox")[0], "OnEnter");
            Raise(Field<Collection<TextBox>>("SubjectTextBox")[0], "OnClick");
            Choose(Field<Collection<ComboBox>>("SubjectComboBox")[0], x => ((KeyValuePair<string, int>)x).Value == subjectId);
            // The two-day-old record is untouched, and yesterday now holds the new record with the
            // chosen subject.
            Assert.Equal("PREV-01", DBHandler.readInspections(false, "InspectionDate=" + DateTime.Now.AddDays(-2).ToString("yyyyMMdd")).Single().ReferenceNumber);
            Assert.Equal(subjectId, DBHandler.readInspections(false, "InspectionDate=" + DateTime.Now.AddDays(-1).ToString("yyyyMMdd")).Single().SubjectId);
        }

        // Opens a new file kept by month and returns its working date box.
        TextBox OpenMonthlyFile()
        {
            int subjectId, actionById, lastModified;
            string file = NewFile(out subjectId, out actionById);
            // The new file is switched to monthly before the window opens it, so the working date
            // box shows a month.
            SIRTypes.SettingsType settings = DBHandler.getSettings();
            settings.Periodicity = SIRTypes.PeriodicityType.Monthly;
            DBHandler.updateSettings(settings, out lastModified);
            Open(file);
            return Field<TextBox>("WorkingDateText");
        }

        [Fact]
        public void A_refused_working_month_puts_the_month_back()
        {
            TextBox date = OpenMonthlyFile();
            string month = date.Text;
            Raise(date, "OnEnter");
            // Next month is refused with message 63, and the box shows the month it held before.
            date.Text = DateTime.Now.AddMonths(1).ToString("yyyy-M");
            Raise(date, "OnValidating", new System.ComponentModel.CancelEventArgs());
            Assert.Equal(Utils.AppMessage("63"), closed.Last());
            // The month is shown as yyyy-MM, with a two-digit month, although it was typed with
            // yyyy-M.
            Assert.Equal(DateTime.Now.ToString("yyyy-MM"), month);
            Assert.Equal(month, date.Text);
        }

        [Fact]
        public void A_new_periodicity_starts_at_the_current_day_and_ends_the_period_there()
        {
            TextBox date = OpenMonthlyFile();
            Raise(date, "OnEnter");
            // Moves to last month first, so the periodicity change has a different period to
            // leave.
            date.Text = DateTime.Now.AddMonths(-1).ToString("yyyy-M");
            Raise(date, "OnValidating", new System.ComponentModel.CancelEventArgs());
            // The timer gives the settings dialog opened next index 0, which the assertion shows
            // is Daily.
            periodicityToChoose = 0;
            FormDriver.Raise(form, "SettingsButton_Click", form, EventArgs.Empty);
            Assert.Equal(SIRTypes.PeriodicityType.Daily, Globals.Settings.Periodicity);
            // After the switch the working date is today, and so is its upper bound.
            Assert.Equal(DateTime.Now.ToShortDateString(), date.Text);
            Assert.Equal(DateTime.Now.Date, Field<DateTime>("workingDateUpper"));
        }

        [Fact]
        public void A_record_filled_in_on_the_sheet_is_stored_and_a_new_one_added()
        {
            int subjectId, actionById;
            Open(NewFile(out subjectId, out actionById));
            var subject = Field<Collection<TextBox>>("SubjectTextBox");
            Raise(subject[0], "OnEnter");
            Raise(subject[0], "OnClick");
            // Choosing a subject on the empty sheet creates and stores the record; the later steps
            // update it.
            Choose(Field<Collection<ComboBox>>("SubjectComboBox")[0], x => ((KeyValuePair<string, int>)x).Value == subjectId);

            var finding = Field<Collection<RichTextBoxExtended.RichTextBoxExtended>>("FindingRichTextBox")[0];
            Raise(finding, "OnEnter");
            // The text goes into the inner RichTextBox between enter and leave, and leaving stores
            // it.
            finding.RichTextBox.Text = "Missing toe board";
            Raise(finding, "OnLeave");

            foreach (string row in new[] { "ActionBy", "Priority", "Status" })
            {
                TextBox box = Field<Collection<TextBox>>(row + "TextBox")[0];
                Raise(box, "OnEnter");
                Raise(box, "OnClick");
                ComboBox combo = Field<Collection<ComboBox>>(row + "ComboBox")[0];
                // Status takes InProgress, while Action By and Priority take their first item.
                if (row == "Status")
                    Choose(combo, x => ((KeyValuePair<string, SIRTypes.StatusType>)x).Value == SIRTypes.StatusType.InProgress);
                else
                    Choose(combo, x => true);
            }

            SIRTypes.InspectionType stored = DBHandler.readInspections(false).Single();
            Assert.Equal(subjectId, stored.SubjectId);
            Assert.Equal(actionById, stored.ActionById);
            Assert.Equal(DBHandler.readPriorities("")[0].Id, stored.PriorityId);
            Assert.Equal(SIRTypes.StatusType.InProgress, stored.InspectionStatus);
            // Contains is used because the finding is stored as RTF around the text.
            Assert.Contains("Missing toe board", stored.Finding);

            Field<Button>("AddRecordButton").PerformClick();
            Assert.Equal(2, subject.Count);
            // The activation dialog closed at Load is the only form closed, so no message box was
            // shown while filling in and adding.
            Assert.Equal(new[] { "ActivationForm" }, closed);
        }

        [Fact]
        public void A_reference_chosen_in_a_row_is_linked_to_its_inspection()
        {
            int subjectId, actionById, referenceId, lastModified;
            string file = NewFile(out subjectId, out actionById);
            // The second reference's id is kept in referenceId; its name is the one checked at the
            // end.
            DBHandler.insertReference("BS 5975", "Temporary works", out referenceId, out lastModified);
            DBHandler.insertReference("EN 12811", "Scaffolds", out referenceId, out lastModified);
            int id = AddInspection(DateTime.Now, 1, subjectId, actionById, "TODAY-01");
            Open(file);
            DataGridView grid = Field<Collection<DataGridView>>("ReferenceDataGrid")[0];
            // A click on cell (0,0) of row 0's reference grid brings up the reference combo box.
            Raise(grid, "OnCellClick", new DataGridViewCellEventArgs(0, 0));
            ComboBox combo = Field<Collection<ComboBox>>("ReferenceComboBox")[0];
            // Escape (under Mono it clears the selection without an event), then a click elsewhere:
            // nothing was chosen, though on losing focus Mono puts the shown text back.
            typeof(ComboBox).GetField("selected_index", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(combo, -1);
            Raise(combo, "OnLeave");
            Raise(combo, "OnLostFocus");
            Assert.Empty(DBHandler.readInspectionReferences(id, ""));
            Raise(grid, "OnCellClick", new DataGridViewCellEventArgs(0, 0));
            // Selecting the item by index links the reference at once, with no leave event.
            combo.SelectedIndex = combo.Items.Cast<KeyValuePair<string, int>>().ToList().FindIndex(x => x.Value == referenceId);
            Assert.Equal("EN 12811", DBHandler.readInspectionReferences(id, "").Single().ReferenceName);
        }

        [Fact]
        public void Dragging_a_cell_edge_resizes_that_column_in_every_row()
        {
            int subjectId, actionById;
            string file = NewFile(out subjectId, out actionById);
            AddInspection(DateTime.Now, 1, subjectId, actionById, "TODAY-01");
            AddInspection(DateTime.Now, 2, subjectId, actionById, "TODAY-02");
            Open(file);
            var cells = Field<Collection<Collection<Panel>>>("inspectionPanel");
            // The third panel of row 0 is the finding cell.
            Panel finding = cells[0][2];
            int width = finding.Width;
            // The mouse goes down 2 px inside the right edge and moves to width + 48, a drag of 50
            // px, so the column grows by 50.
            Raise(finding, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, width - 2, 10, 0));
            Raise(finding, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, width + 48, 10, 0));
            Raise(finding, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, width + 48, 10, 0));
            Assert.Equal(width + 50, cells[1][2].Width);
            // In the other row the next cell starts 2 px after the widened one.
            Assert.Equal(cells[1][2].Right + 2, cells[1][3].Left);
            // The new width is saved as FindingWidth in the configuration.
            Assert.Equal((width + 50).ToString(), MainForm.configManager.AppSettings.Settings["FindingWidth"].Value);
        }

        // Opens the Previous Inspections tab on a file with two inspections of yesterday.
        DataGridView PreviousInspections(out int firstId)
        {
            int subjectId, actionById, otherActionById, lastModified;
            string file = NewFile(out subjectId, out actionById);
            // A second person to act, so the filter test can leave one of them out.
            DBHandler.insertActionBy("Foreman", out otherActionById, out lastModified);
            firstId = AddInspection(DateTime.Now.AddDays(-1), 1, subjectId, actionById, "PREV-01");
            AddInspection(DateTime.Now.AddDays(-1), 2, subjectId, otherActionById, "PREV-02");
            Open(file);
            // Tab index 1 holds the previous inspections grid.
            Field<TabControl>("InspectionTabControl").SelectedIndex = 1;
            return Field<DataGridView>("PreviousInspectionsDataGrid");
        }

        [Fact]
        public void Changing_a_previous_status_writes_the_status_of_the_month()
        {
            int id;
            DataGridView grid = PreviousInspections(out id);
            // A click on column 7 of row 0 brings up the status combo box.
            Raise(grid, "OnCellClick", new DataGridViewCellEventArgs(7, 0));
            ComboBox status = Field<ComboBox>("StatusPrevComboBox");
            Assert.True(status.Visible);
            // The chosen status is stored both for the month and on the inspection.
            status.SelectedValue = SIRTypes.StatusType.Completed;
            Assert.Contains(DBHandler.readInspectionStatusPerMonth("InspectionId=" + id), s => s.InspectionStatus == SIRTypes.StatusType.Completed);
            Assert.Equal(SIRTypes.StatusType.Completed, DBHandler.readInspections(false, "Inspections.Id=" + id).Single().InspectionStatus);
        }

        [Fact]
        public void A_double_click_on_a_previous_finding_shows_it_in_full()
        {
            int id;
            DataGridView grid = PreviousInspections(out id);
            // The finding cell is made current before the double click.
            grid.CurrentCell = grid.Rows[0].Cells["Finding"];
            Raise(grid, "OnCellDoubleClick", new DataGridViewCellEventArgs(grid.Columns["Finding"].Index, 0));
            // The full finding opens in a UserInputForm, which the timer closes and logs.
            Assert.Contains("UserInputForm", closed);
        }

        [Fact]
        public void A_previous_inspection_copied_and_pasted_becomes_one_of_the_working_date()
        {
            int id;
            DataGridView grid = PreviousInspections(out id);
            // The selected row is what the copy handler takes. The handler is called directly with
            // a fresh menu item as sender.
            grid.Rows[0].Selected = true;
            typeof(MainForm).GetMethod("MenuCopyInspectionsHandler", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { new ToolStripMenuItem(), EventArgs.Empty });
            // Pasting happens on the working date tab, whose date is today.
            Field<TabControl>("InspectionTabControl").SelectedIndex = 0;
            typeof(MainForm).GetMethod("PasteButton_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
            // Exactly one inspection is dated today: the pasted copy, whose finding equals the
            // original's.
            SIRTypes.InspectionType copy = DBHandler.readInspections(false, "InspectionDate=" + DateTime.Now.ToString("yyyyMMdd")).Single();
            Assert.Equal(DBHandler.readInspections(false, "Inspections.Id=" + id).Single().Finding, copy.Finding);
        }

        [Fact]
        public void The_filters_narrow_the_previous_inspections()
        {
            int id;
            DataGridView grid = PreviousInspections(out id);
            Assert.Equal(2, grid.Rows.Count);
            ListBox actionBy = Field<ListBox>("ActionByFilterListBox");
            // Deselecting Foreman, found by name, leaves only PREV-01 in the grid.
            actionBy.SetSelected(actionBy.Items.Cast<KeyValuePair<string, int>>().ToList().FindIndex(x => x.Key == "Foreman"), false);
            Assert.Equal("PREV-01", grid.Rows.Cast<DataGridViewRow>().Single().Cells["ReferenceNumber"].Value);
        }

        [Fact]
        public void A_weekly_record_is_found_in_the_previous_range_under_daily_periodicity()
        {
            // A new file is daily with first-full-week numbering; 2026 begins on a Thursday, so
            // its Jan1 week numbers are one above its first-full-week ones.
            int subjectId, actionById;
            string file = NewFile(out subjectId, out actionById);
            SIRTypes.PriorityType p = DBHandler.readPriorities("")[0];
            // The date field holds the Jan1 week number of a day inside the Monday-to-Sunday range
            // set below, with month 202606 and weekly periodicity.
            SIRTypes.InspectionType insp = new SIRTypes.InspectionType(-1, Utils.GetWeekNumber(new DateTime(2026, 6, 10), SIRTypes.FirstWeekStartType.Jan1), 1, 202606, "WEEK-01",
                SIRTypes.PeriodicityType.Weekly, subjectId, Rtf("Loose boards"), actionById, p.Id, p.PriorityCritical, SIRTypes.StatusType.NoAction, "", 0, null, null);
            DBHandler.insertInspection(ref insp);
            Open(file);
            Field<TabControl>("InspectionTabControl").SelectedIndex = 1;
            Field<DateTimePicker>("DateFromDateTimePicker").Value = new DateTime(2026, 6, 8);
            Field<DateTimePicker>("DateToDateTimePicker").Value = new DateTime(2026, 6, 14);
            Assert.Equal("WEEK-01", Field<DataGridView>("PreviousInspectionsDataGrid").Rows.Cast<DataGridViewRow>().Single().Cells["ReferenceNumber"].Value);

            // A day before it is refused to the special user too: with no later daily record
            // there is no day to count back from.
            Globals.IsSpecialUser = true;
            TextBox date = Field<TextBox>("WorkingDateText");
            Raise(date, "OnEnter");
            // A day before the weekly record is refused with message 56, and the box goes back to
            // today.
            date.Text = new DateTime(2026, 6, 1).ToShortDateString();
            Raise(date, "OnValidating", new System.ComponentModel.CancelEventArgs());
            Assert.Equal(string.Format(Utils.AppMessage("56"), new DateTime(2026, 6, 1).ToShortDateString()), closed.Last());
            Assert.Equal(DateTime.Now.ToShortDateString(), date.Text);
        }

        [Fact]
        public void Closing_the_file_hides_the_tabs()
        {
            int subjectId, actionById;
            Open(NewFile(out subjectId, out actionById));
            // Closing disconnects the file and hides the inspection tabs.
            Field<ToolStripButton>("CloseFileButton").PerformClick();
            Assert.False(DBHandler.isConnectedToDB());
            Assert.False(Field<TabControl>("InspectionTabControl").Visible);
        }

        // A full code with its seed word, and a short trial code (no seed word).
        [Theory]
        [InlineData("ABCDEFGHIJKLMNOPQ", "seed")]
        [InlineData("ABC", "")]
        public void A_made_up_activation_file_leaves_the_application_not_activated(string code, string seedWord)
        {
            // An activation file with a made-up first line, followed by the code and the seed
            // word.
            string activationFile = Path.Combine(Globals.AppDocumentsDir, "made-up.act");
            File.WriteAllLines(activationFile, new[] { "0123456789", code, seedWord });
            string saved = Globals.ActivationFile;
            Globals.ActivationFile = activationFile;
            try
            {
                Open("");
                // Load refuses the file with message 21, the only box closed, and the status shows
                // Deactivated.
                Assert.False(Field<bool>("applicationActivated"));
                Assert.Equal(new[] { Utils.AppMessage("21") }, closed);
                Assert.StartsWith("Status: Deactivated", Field<ToolStripStatusLabel>("ActivationStatusLabel").Text);
                // While the application is not activated, New and Open open nothing, so closed
                // keeps its single entry.
                Field<ToolStripButton>("NewFileButton").PerformClick();
                Field<ToolStripButton>("OpenFileButton").PerformClick();
                // Pumps pending messages, so a dialog posted by either click would be logged
                // before the check.
                Application.DoEvents();
                Assert.Single(closed);
                // The refused code can be replaced: the status label opens the activation dialog.
                Field<ToolStripStatusLabel>("ActivationStatusLabel").PerformClick();
                Assert.Equal("ActivationForm", closed.Last());
            }
            finally
            {
                Globals.ActivationFile = saved;
            }
        }

        // The Report button with these options; the timer gives the options dialog a folder and
        // presses its Report button.
        string Report(bool excel, string columns, int topFromBeginning, int topCurrent)
        {
            // Sets the window's private report options before the click: section B only, with
            // photos, the format, the column list and the two top-subject counts.
            foreach (var option in new Dictionary<string, object> { { "reportIncludeSectionA", false }, { "reportIncludeSectionB", true },
                { "reportIncludeSectionC", false }, { "reportIncludePhotosB", true }, { "reportExcel", excel }, { "reportIncludeColumns", columns },
                { "reportTopSubjectsFromBeginning", topFromBeginning }, { "reportTopSubjectsCurrent", topCurrent } })
                typeof(MainForm).GetField(option.Key, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, option.Value);
            Field<ToolStripButton>("ReportButton").PerformClick();
            // The folder given to the options dialog becomes the last report folder.
            Assert.Equal(reportDir, Globals.LastReportDir);
            // The report is named Project, with the extension of the chosen format.
            string file = Path.Combine(reportDir, "Project" + (excel ? ".xlsx" : ".pdf"));
            // The last box closed is message 144, formatted with the report's path.
            Assert.Equal(string.Format(Utils.AppMessage("144"), file), closed.Last());
            return file;
        }

        [Fact]
        public void The_report_lists_the_chosen_sections_and_columns()
        {
            int subjectId, actionById;
            string file = NewFile(out subjectId, out actionById);
            // Today's inspection is read back, given an 8×8 photo and stored again with
            // updateInspection.
            SIRTypes.InspectionType today = DBHandler.readInspections(false, "Inspections.Id=" + AddInspection(DateTime.Now, 1, subjectId, actionById, "TODAY-01")).Single();
            today.Photo = new System.Drawing.Bitmap(8, 8);
            DBHandler.updateInspection(ref today, true);
            AddInspection(DateTime.Now.AddDays(-1), 1, subjectId, actionById, "PREV-01");
            Open(file);

            // An Excel report with column list "1", top-from-beginning 0 and top-current 5. The
            // checks show the from-beginning section left out and the previous-month section kept.
            using (var book = new ClosedXML.Excel.XLWorkbook(Report(true, "1", 0, 5)))
            {
                var sheet = book.Worksheet(1);
                var texts = sheet.CellsUsed().Select(c => c.GetString()).ToList();
                Assert.Contains("TODAY-01", texts);
                Assert.Contains("Site Manager", texts);
                Assert.Contains("Loose boards", texts);
                Assert.DoesNotContain("PREV-01", texts);
                // With column list "1", the reference column's label does not appear.
                Assert.DoesNotContain(Field<TextBox>("ReferenceLabel").Text, texts);
                Assert.DoesNotContain(Utils.AppLabel("Section A", "Rep8"), texts);
                Assert.DoesNotContain(Utils.AppLabel("Top Subjects From Beginning", "225a"), texts);
                Assert.Contains(Utils.AppLabel("Top Subjects From Previous Month", "225b"), texts);
                // The single picture is today's photo; yesterday's record is left out of section
                // B.
                Assert.Single(sheet.Pictures);
            }
            // A PDF with columns "0,1" and both top counts 5, read as Windows-1252 text, contains
            // "(Project)".
            Assert.Contains("(Project)", File.ReadAllText(Report(false, "0,1", 5, 5), System.Text.Encoding.GetEncoding(1252)));
        }

        [Fact]
        public void Without_a_file_the_texts_come_from_the_shipped_language_file()
        {
            // The messages are cleared, so the window must load them again from the shipped ENG
            // file.
            Globals.ApplicationMessages.Clear();
            Open("");
            Assert.Contains(Globals.AllLangs, l => l.Code == "ENG" && l.Name == "English");
            Assert.Equal("Site Inspection Register", Utils.AppMessage("SIR"));
            Assert.Equal(Globals.ApplicationLabels["1"], Field<ToolStripButton>("OpenFileButton").Text);
            // Message 901 resolves to its text, not a "Message [" form.
            Assert.DoesNotContain("Message [", Utils.AppMessage("901"));
        }

        [Fact]
        public void An_open_file_keeps_its_labels_once_and_its_own_texts_win()
        {
            int subjectId, actionById;
            Open(NewFile(out subjectId, out actionById));
            // ChangeLanguage takes no arguments and is invoked by reflection.
            MethodInfo changeLanguage = typeof(MainForm).GetMethod("ChangeLanguage", BindingFlags.NonPublic | BindingFlags.Instance);
            changeLanguage.Invoke(form, null);
            int stored = DBHandler.readLabels("ENG").Count;
            // The file stores one row for each label and each message, plus one more row.
            Assert.Equal(Globals.ApplicationLabels.Count + Globals.ApplicationMessages.Count + 1, stored);
            changeLanguage.Invoke(form, null);
            // A second call adds no rows.
            Assert.Equal(stored, DBHandler.readLabels("ENG").Count);

            // Label 1 is edited in the file, and the next ChangeLanguage shows the file's text on
            // the Open button instead of the shipped one.
            SIRTypes.LabelType open = DBHandler.readLabels("ENG").Single(l => l.LabelCateg == "T" && l.LabelCode == "1");
            open.LabelDescription = "Open register";
            DBHandler.updateLabel(open);
            changeLanguage.Invoke(form, null);
            Assert.Equal("Open register", Field<ToolStripButton>("OpenFileButton").Text);
        }

        /// <summary>
        /// Xlib's XSetInputFocus, used only by the key test, which needs the X11 driver.
        /// </summary>
        [DllImport("libX11")]
        static extern int XSetInputFocus(IntPtr display, IntPtr window, int revertTo, IntPtr time);

        [Fact]
        public void A_language_kept_only_in_the_file_can_be_chosen_and_left_again()
        {
            int subjectId, actionById;
            Open(NewFile(out subjectId, out actionById));
            // Inserted as the Application Labels dialog does it; the window then relabels itself.
            LanguagesForm labels = new LanguagesForm();
            FormDriver.Raise(labels, "LanguagesForm_Load", labels, EventArgs.Empty);
            // The fixture timer is stopped so that it cannot close the insert dialog, which
            // FormDriver.Answer fills in instead.
            answer.Stop();
            FormDriver.Answer(dialog =>
            {
                LanguageInsertForm insert = (LanguageInsertForm)dialog;
                insert.LanguageInsertAbbreviationText.Text = "FRA";
                insert.LanguageInsertNameText.Text = "French";
                insert.LanguageInsertFlagFileText.Text = "FRA.png";
                insert.AcceptButton.PerformClick();
            }, () => FormDriver.Raise(labels, "InsertLanguageButton_Click", labels, EventArgs.Empty));
            answer.Start();
            // ChangeLanguage rebuilds the language menu, which now lists FRA from the file.
            FormDriver.Raise(form, "ChangeLanguage");
            ToolStripDropDownItem menu = Field<ToolStripDropDownItem>("SelectLanguageButton");
            // The FRA item, found by its Tag, is clicked through the drop-down handler.
            FormDriver.Raise(form, "LanguageButton_DropDownItemClicked", menu, new ToolStripItemClickedEventArgs(menu.DropDownItems.Cast<ToolStripItem>().Single(i => (string)i.Tag == "FRA")));
            Assert.Equal("FRA", Globals.CurrentLanguage);
            // ENG is still offered, so the language kept only in the file can be left again.
            Assert.Contains(menu.DropDownItems.Cast<ToolStripItem>(), i => (string)i.Tag == "ENG");
        }

        [Fact]
        public void A_key_typed_in_a_subject_cell_opens_its_list_and_reaches_it()
        {
            int subjectId, actionById;
            // The program's key-downs are queued on its message loop, through the context that
            // Windows Forms installs on its thread (xunit installs its own).
            System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Open(NewFile(out subjectId, out actionById));
            TextBox subject = Field<Collection<TextBox>>("SubjectTextBox")[0];
            // The window gets the X input focus, as a click into it would give.
            XSetInputFocus((IntPtr)typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("DisplayHandle", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null), form.Handle, 2, IntPtr.Zero);
            // Pumps the focus events before the box is focused.
            Application.DoEvents();
            subject.Focus();
            // The focus has to be real for the key to reach the subject box.
            Assert.True(subject.Focused);
            // The key goes to the form's OnKeyDown, which opens the subject list at once.
            Raise(form, "OnKeyDown", new KeyEventArgs(Keys.S));
            ComboBox combo = Field<Collection<ComboBox>>("SubjectComboBox")[0];
            Assert.True(combo.Visible);
            // Pumps the queued key-down so it reaches the list, whose text then starts with s in
            // either case.
            Application.DoEvents();
            Assert.StartsWith("s", combo.Text, StringComparison.OrdinalIgnoreCase);
        }
    }
}
