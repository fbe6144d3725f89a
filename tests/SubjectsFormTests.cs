/*
 * Runs the subjects form against a new register: it exports the subject names to a workbook,
 * imports names from one, and refuses edits that would break the list. Subjects go in straight
 * through the database before the form opens, so the grid shows them on load. The import test
 * feeds the form a cancel, a file that is not a workbook and a real workbook in turn, and checks
 * that only the last one replaces the subjects. The edit test ties one subject to an inspection
 * and checks that import is switched off and that no edit or delete changes the stored names.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using Xunit;

namespace SIR.Tests
{
    public class SubjectsFormTests
    {
        private static void AddSubjects(params string[] names)
        {
            foreach (string name in names)
            {
                int id, lastModified;
                // Fails the test at once if any insert is not reported as Successful.
                Assert.Equal(SIRTypes.RecordUpdateStateType.Successful, DBHandler.insertSubject(name, out id, out lastModified));
            }
        }

        private static SubjectsForm OpenForm()
        {
            // The form takes the current month as a yyyyMM number, such as 202406 for June 2024.
            SubjectsForm form = new SubjectsForm(int.Parse(DateTime.Today.ToString("yyyyMM")));
            form.Show();
            return form;
        }

        [Fact]
        public void Export_writes_the_subject_names_under_a_bold_header()
        {
            string xlsx = Path.Combine(Path.GetDirectoryName(TestFile.NewFile()), "Subjects.xlsx");
            AddSubjects("Scaffolding", "Welfare Facilities");
            using (SubjectsForm form = OpenForm())
            using (ModalDialogs dialogs = new ModalDialogs(xlsx))
            {
                FormDriver.Raise(form, "ExportButton_Click", form, EventArgs.Empty);
            }

            // The workbook is read back with ClosedXML, which is independent of the form's own
            // code.
            using (XLWorkbook book = new XLWorkbook(xlsx))
            {
                IXLWorksheet sheet = book.Worksheet(1);
                Assert.Equal("Subjects", sheet.Name);
                Assert.Equal("Subjects", sheet.Cell(1, 1).GetText());
                Assert.True(sheet.Cell(1, 1).Style.Font.Bold);
                Assert.Equal("Scaffolding", sheet.Cell(2, 1).GetText());
                Assert.Equal("Welfare Facilities", sheet.Cell(3, 1).GetText());
                // An empty fourth row shows that only the two subjects were written after the
                // header.
                Assert.True(sheet.Cell(4, 1).IsEmpty());
            }
        }

        [Fact]
        public void Import_replaces_the_subjects_with_the_names_in_a_workbook()
        {
            string xlsx = Path.Combine(Path.GetDirectoryName(TestFile.NewFile()), "New subjects.xlsx");
            AddSubjects("Scaffolding");
            using (XLWorkbook book = new XLWorkbook())
            {
                // The sheet is named "Any" and the import still works, so the sheet name is not
                // what the import matches on.
                IXLWorksheet sheet = book.AddWorksheet("Any");
                sheet.Cell(1, 1).Value = "Subjects";
                sheet.Cell(2, 1).Value = "Cranes";
                sheet.Cell(3, 1).Value = "Noise";
                book.SaveAs(xlsx);
            }

            string broken = Path.Combine(Path.GetDirectoryName(xlsx), "Broken.xlsx");
            File.WriteAllText(broken, "no workbook");

            using (SubjectsForm form = OpenForm())
            {
                // A cancelled file dialog, or a file that is no workbook, leaves the subjects as they were.
                FormDriver.Answer(f => f.DialogResult = f.GetType().Name == "MessageBoxForm" ? DialogResult.OK : DialogResult.Cancel,
                    () => FormDriver.Raise(form, "ImportButton_Click", form, EventArgs.Empty));
                // The cancelled dialog left the one subject in place.
                Assert.Equal(new[] { "Scaffolding" }, DBHandler.readSubjects().Select(s => s.Name));
                // Each import is answered twice in turn, first a message box with OK and then a
                // file: the broken file for the first import, the real workbook for the second.
                using (ModalDialogs dialogs = new ModalDialogs(DialogResult.OK, broken, DialogResult.OK, xlsx))
                {
                    FormDriver.Raise(form, "ImportButton_Click", form, EventArgs.Empty);
                    Assert.Equal(new[] { "Scaffolding" }, DBHandler.readSubjects().Select(s => s.Name));

                    FormDriver.Raise(form, "ImportButton_Click", form, EventArgs.Empty);
                    // Each import opens with the same message; the second message for each tells
                    // the broken file from the one that went in.
                    Assert.Equal(new[] { "Message [29a]", "Message [29e]", "Message [29a]", "Message [29c]" }, dialogs.Messages);
                }
                DataGridView grid = FormDriver.Get<DataGridView>(form, "SubjectsDataGrid");
                // Rows with a null Id, such as the new-row placeholder, are skipped, so only
                // stored subjects are compared; the header "Subjects" did not become a subject.
                Assert.Equal(new object[] { "Cranes", "Noise" }, grid.Rows.Cast<DataGridViewRow>().Where(r => r.Cells["Id"].Value != null).Select(r => r.Cells["Name"].Value));
            }
            // Scaffolding is gone, so the import replaced the list rather than adding to it.
            Assert.Equal(new[] { "Cranes", "Noise" }, DBHandler.readSubjects().Select(s => s.Name).OrderBy(n => n));
        }

        [Fact]
        public void Edits_that_would_break_the_list_are_refused()
        {
            TestFile.NewFile();
            AddSubjects("Scaffolding", "Welfare Facilities");
            // Whichever subject reads first becomes the one an inspection uses.
            SIRTypes.SubjectType used = DBHandler.readSubjects()[0];
            SIRTypes.InspectionType inspection = new SIRTypes.InspectionType(0, 20240601, 1, 202406, "2024060101",
                SIRTypes.PeriodicityType.Daily, used.Id, "finding", 1, 1, false, SIRTypes.StatusType.Completed, "", 0, null, null);
            Assert.Equal(SIRTypes.RecordUpdateStateType.Successful, DBHandler.insertInspection(ref inspection));
            // The names are taken after the inspection is stored, so the final check compares like
            // with like, order included.
            string[] before = DBHandler.readSubjects().Select(s => s.Name).ToArray();

            using (SubjectsForm form = OpenForm())
            using (ModalDialogs dialogs = new ModalDialogs())
            {
                DataGridView grid = FormDriver.Get<DataGridView>(form, "SubjectsDataGrid");
                // While an inspection uses a subject, the import button is off.
                Assert.False(FormDriver.Get<Button>(form, "ImportButton").Enabled);
                int row = grid.Rows.Cast<DataGridViewRow>().First(r => Equals(r.Cells["Id"].Value, used.Id)).Index;
                // Same choice of the other stored row as in the references test: index 0 gives 1,
                // and 1 gives 0.
                int other = row == 0 ? 1 : 0;

                // Another subject's name, then an empty name: each is refused and the name put back.
                FormDriver.Raise(form, "DataGridView_CellBeginEdit", grid, new DataGridViewCellCancelEventArgs(0, other));
                string otherName = (string)grid[0, other].Value;
                grid[0, other].Value = used.Name;
                Assert.Equal(otherName, grid[0, other].Value);
                FormDriver.Raise(form, "DataGridView_CellBeginEdit", grid, new DataGridViewCellCancelEventArgs(0, other));
                grid[0, other].Value = "";
                Assert.Equal(otherName, grid[0, other].Value);

                // A subject that an inspection uses is not deleted.
                DataGridViewRowCancelEventArgs deleting = new DataGridViewRowCancelEventArgs(grid.Rows[row]);
                FormDriver.Raise(form, "DataGridView_UserDeletingRow", grid, deleting);
                Assert.True(deleting.Cancel);

                // A duplicate name, an empty name and the delete each show their own message, in
                // that order.
                Assert.Equal(new[] { "Message [28]", "Message [70]", "Message [27]" }, dialogs.Messages);
            }
            Assert.Equal(before, DBHandler.readSubjects().Select(s => s.Name));
        }
    }
}
