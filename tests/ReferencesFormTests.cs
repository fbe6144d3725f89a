/*
 * Drives the references form through its event handlers against a fresh register file, answering
 * its dialogs with prepared paths and comparing the messages it shows. The first test takes an
 * attachment through a refused attempt on a stale row, then a stored file, an export to a zip, and
 * an import into another new file after two bad files are turned away. The second test has the
 * grid refuse a duplicate or empty code, a new row with no code, and deleting a reference that an
 * inspection links to, while the database keeps both codes.
 */
using System;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace SIR.Tests
{
    public class ReferencesFormTests
    {
        /// <summary>
        /// Shows the form so its Load work runs before any handler is raised; each caller disposes
        /// it through a using block.
        /// </summary>
        private static ReferencesForm OpenForm()
        {
            ReferencesForm form = new ReferencesForm();
            form.Show();
            return form;
        }

        /// <summary>
        /// Inserts straight into the database and fails the test unless the insert reports
        /// Successful; returns the new Id and drops lastModified.
        /// </summary>
        private static int AddReference(string code, string description)
        {
            int id, lastModified;
            Assert.Equal(SIRTypes.RecordUpdateStateType.Successful, DBHandler.insertReference(code, description, out id, out lastModified));
            return id;
        }

        [Fact]
        public void A_reference_with_an_attached_file_whose_name_has_a_space_goes_through_a_zip_into_a_fresh_file()
        {
            // NewFile makes and opens a new register in its own folder, and the attachment and the
            // zip are written beside it.
            string dir = Path.GetDirectoryName(TestFile.NewFile());
            int id = AddReference("R1", "Guard rails");
            // The space in this name is what the test carries through attach, export and import.
            string attachment = Path.Combine(dir, "guard rails.txt");
            File.WriteAllText(attachment, "rails at 1 m");
            string zip = Path.Combine(dir, "References.zip");

            using (ReferencesForm form = OpenForm())
            using (ModalDialogs dialogs = new ModalDialogs(attachment, attachment, zip))
            {
                DataGridView grid = FormDriver.Get<DataGridView>(form, "ReferencesDataGrid");
                // Raises a mouse move over column 2 of row 0, the attached-file cell the asserts
                // below read, before the attach button is pressed.
                FormDriver.Raise(form, "ReferenceDataGrid_CellMouseMove", grid,
                    new DataGridViewCellMouseEventArgs(2, 0, 1, 1, new MouseEventArgs(MouseButtons.None, 0, 1, 1, 0)));

                // A reference changed by another user since the grid was read takes no file.
                Thread.Sleep(1100);
                // This update goes straight to the database with the current LastModified, so it
                // succeeds and the form's copy of the row falls behind; the first attach click is
                // then refused, and neither the cell nor the database gets a file.
                int lastModified;
                DBHandler.updateReference(new SIRTypes.ReferenceType(id, "R1", "Guard rails", "", DBHandler.readReferences().Single().LastModified, null), out lastModified);
                FormDriver.Raise(form, "FileAttachButton_ButtonClick", FormDriver.Get<Button>(form, "FileAttachButton"), EventArgs.Empty);
                Assert.Equal("", grid[2, 0].Value);
                Assert.Null(DBHandler.getReferenceAttachedFile(id));

                // Pressed again, the attach button stores the file: the cell shows the bare name
                // with its space, and the stored bytes decode to the written text.
                FormDriver.Raise(form, "FileAttachButton_ButtonClick", FormDriver.Get<Button>(form, "FileAttachButton"), EventArgs.Empty);
                Assert.Equal("guard rails.txt", grid[2, 0].Value);
                Assert.Equal("rails at 1 m", System.Text.Encoding.UTF8.GetString(DBHandler.getReferenceAttachedFile(id).FileObject));

                FormDriver.Raise(form, "ExportButton_Click", form, EventArgs.Empty);
                Assert.Equal(new[] { "Message [24]", "Message [137]" }, dialogs.Messages);
            }

            // A file that is no zip, and a zip without the spreadsheet, are reported as not imported.
            string noZip = Path.Combine(dir, "No zip.zip");
            // Plain text under a .zip name, for the first import to refuse.
            File.WriteAllText(noZip, "no zip");
            string noSheet = Path.Combine(dir, "No sheet.zip");
            // A valid package that holds only a text part, so the archive opens but has no
            // spreadsheet in it.
            using (Package package = Package.Open(noSheet, FileMode.Create))
            {
                package.CreatePart(new Uri("/note.txt", UriKind.Relative), "text/plain");
            }
            // A second new file, so the imports run against an empty register; the assert between
            // imports shows the two refused ones added nothing.
            TestFile.NewFile();
            using (ReferencesForm form = OpenForm())
            using (ModalDialogs dialogs = new ModalDialogs(noZip, noSheet, zip))
            {
                FormDriver.Raise(form, "ImportButton_Click", form, EventArgs.Empty);
                FormDriver.Raise(form, "ImportButton_Click", form, EventArgs.Empty);
                Assert.Empty(DBHandler.readReferences());
                FormDriver.Raise(form, "ImportButton_Click", form, EventArgs.Empty);
                // One message for each import, in order: the two refusals, then the one that
                // succeeds.
                Assert.Equal(new[] { "Message [139]", "Message [140a]", "Message [140]" }, dialogs.Messages);
            }
            // The third import restores code, description and attachment from the zip, with the
            // file name's space and the bytes intact.
            SIRTypes.ReferenceType imported = DBHandler.readReferences().Single();
            Assert.Equal("R1", imported.ReferenceCode);
            Assert.Equal("Guard rails", imported.Description);
            SIRTypes.AttachedFileType file = DBHandler.getReferenceAttachedFile(imported.Id);
            Assert.Equal("guard rails.txt", file.FileName);
            Assert.Equal("rails at 1 m", System.Text.Encoding.UTF8.GetString(file.FileObject));
        }

        [Fact]
        public void Edits_that_would_break_the_list_are_refused()
        {
            TestFile.NewFile();
            int used = AddReference("R1", "Guard rails");
            AddReference("R2", "Toe boards");
            int subjectId, lastModified, linkId;
            DBHandler.insertSubject("Scaffolding", out subjectId, out lastModified);
            SIRTypes.InspectionType inspection = new SIRTypes.InspectionType(0, 20240601, 1, 202406, "2024060101",
                SIRTypes.PeriodicityType.Daily, subjectId, "finding", 1, 1, false, SIRTypes.StatusType.Completed, "", 0, null, null);
            Assert.Equal(SIRTypes.RecordUpdateStateType.Successful, DBHandler.insertInspection(ref inspection));
            // Links the inspection to the first reference, which makes that one undeletable later
            // in the test.
            Assert.Equal(SIRTypes.RecordUpdateStateType.Successful, DBHandler.insertInspectionReference(inspection.Id, used, out linkId, out lastModified));

            using (ReferencesForm form = OpenForm())
            using (ModalDialogs dialogs = new ModalDialogs())
            {
                DataGridView grid = FormDriver.Get<DataGridView>(form, "ReferencesDataGrid");
                // The row is found by Id because the test does not rely on the grid's row order.
                int row = grid.Rows.Cast<DataGridViewRow>().First(r => Equals(r.Cells["Id"].Value, used)).Index;
                // With two stored rows at indices 0 and 1, this picks the other one: row 0 gives
                // 1, row 1 gives 0.
                int other = 1 - row;

                // Another reference's code is refused and the code put back.
                FormDriver.Raise(form, "DataGridView_CellBeginEdit", grid, new DataGridViewCellCancelEventArgs(0, other));
                grid[0, other].Value = "R1";
                Assert.Equal("R2", grid[0, other].Value);

                // An existing reference's code cannot be emptied either.
                FormDriver.Raise(form, "DataGridView_CellBeginEdit", grid, new DataGridViewCellCancelEventArgs(0, other));
                grid[0, other].Value = "";
                Assert.Equal("R2", grid[0, other].Value);

                // A new row with an empty code is not stored.
                int added = grid.Rows.Add();
                grid[0, added].Value = "";
                Assert.Null(grid.Rows[added].Cells["Id"].Value);

                // A reference that an inspection uses is not deleted.
                DataGridViewRowCancelEventArgs deleting = new DataGridViewRowCancelEventArgs(grid.Rows[row]);
                // The handler refuses by setting Cancel on the args it is given, so the test keeps
                // them to read afterwards.
                FormDriver.Raise(form, "DataGridView_UserDeletingRow", grid, deleting);
                Assert.True(deleting.Cancel);

                // Both code refusals show the same message; the order follows the steps above.
                Assert.Equal(new[] { "Message [38]", "Message [72a]", "Message [72a]", "Message [37]" }, dialogs.Messages);
            }
            // Sorted because the read order is not relied on; both codes survive all the refused
            // edits.
            Assert.Equal(new[] { "R1", "R2" }, DBHandler.readReferences().Select(r => r.ReferenceCode).OrderBy(c => c));
        }
    }
}
