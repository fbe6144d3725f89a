/*
 * Drives the person list form (ActionByForm) through its grid and checks the database behind it.
 * Each test starts from a new register file and loads the form by raising its Load handler through
 * FormDriver. It then edits or deletes rows, either by raising the form's handlers or by editing
 * cells as a user would. FormDriver.Answer gives each message box a fixed reply, and its result is
 * compared with the messages expected, so an empty result means no message appeared.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SIR.Tests
{
    public class ActionByFormTests
    {
        /// <summary>
        /// Builds a form and runs its Load handler, which fills the grid from the database. Each
        /// call gives a fresh form that shows what is stored now.
        /// </summary>
        static DataGridView Open(out ActionByForm form)
        {
            form = new ActionByForm();
            FormDriver.Raise(form, "ActionBy_Load", form, EventArgs.Empty);
            return FormDriver.Get<DataGridView>(form, "ActionByDataGrid");
        }

        [Fact]
        public void Adds_renames_and_deletes_a_person()
        {
            TestFile.NewFile();
            ActionByForm form;
            DataGridView grid = Open(out form);

            int row = grid.Rows.Add();
            grid["Name", row].Value = "Ann Lee";
            // Setting Value in code raises no CellBeginEdit, so it is raised by hand before the
            // rename, as a user's edit would. The Single check below then shows the rename changed
            // the stored row instead of adding a second one.
            FormDriver.Raise(form, "DataGridView_CellBeginEdit", grid, new DataGridViewCellCancelEventArgs(0, row));
            grid["Name", row].Value = "Ann Green";
            Assert.Equal("Ann Green", DBHandler.readActionBy().Single().Name);

            // A second form reads the names back from the file, so the rename is seen to have been
            // stored.
            grid = Open(out form);
            Assert.Equal("Ann Green", grid["Name", 0].Value);
            DataGridViewRowCancelEventArgs delete = new DataGridViewRowCancelEventArgs(grid.Rows[0]);
            FormDriver.Answer(DialogResult.Yes, () => FormDriver.Raise(form, "DataGridView_UserDeletingRow", grid, delete));
            // Cancel left false lets the grid drop the row, and the empty list shows the record
            // was deleted as well.
            Assert.False(delete.Cancel);
            Assert.Empty(DBHandler.readActionBy());
        }

        [Fact]
        public void A_name_typed_once_into_the_new_row_is_stored_once()
        {
            TestFile.NewFile();
            ActionByForm form;
            DataGridView grid = Open(out form);

            // The new-row line's cell is edited through the editing control, the path a keyboard
            // user takes, rather than by setting Value.
            grid.CurrentCell = grid["Name", grid.NewRowIndex];
            grid.BeginEdit(false);
            grid.EditingControl.Text = "Ann Lee";
            // No message and exactly one stored record: ending the edit saves the name once only.
            Assert.Empty(FormDriver.Answer(DialogResult.OK, () => grid.EndEdit()));
            Assert.Equal("Ann Lee", DBHandler.readActionBy().Single().Name);
        }

        [Fact]
        public void Deleting_a_person_whose_name_is_being_edited_deletes_it_and_nothing_more()
        {
            TestFile.NewFile();
            int id, lastModified;
            DBHandler.insertActionBy("Bob", out id, out lastModified);
            ActionByForm form;
            DataGridView grid = Open(out form);

            // The name cell stays in edit mode while the delete menu command runs.
            grid.CurrentCell = grid["Name", 0];
            grid.BeginEdit(false);
            Assert.Equal(new[] { "Message [30]" }, FormDriver.Answer(DialogResult.Yes, () => FormDriver.Raise(form, "MenuDeleteHandler", form, EventArgs.Empty)));
            Assert.Empty(DBHandler.readActionBy());
            // Only the grid's new-row line is left.
            Assert.Equal(1, grid.RowCount);
        }

        [Fact]
        public void Refuses_a_duplicate_or_empty_name_and_deleting_a_person_in_use()
        {
            TestFile.NewFile();
            int id, lastModified;
            DBHandler.insertActionBy("Bob", out id, out lastModified);
            // The inspection names Bob as its action-by person, which puts him in use.
            SIRTypes.InspectionType inspection = new SIRTypes.InspectionType(0, 20240105, 1, 202401, "2024010501", SIRTypes.PeriodicityType.Daily,
                1, "finding", id, 1, false, SIRTypes.StatusType.InProgress, "", 0, null, null);
            DBHandler.insertInspection(ref inspection);
            ActionByForm form;
            DataGridView grid = Open(out form);

            int row = grid.Rows.Add();
            // A name already stored is refused with message 33, and the new cell is emptied again.
            Assert.Equal(new[] { "Message [33]" }, FormDriver.Answer(DialogResult.OK, () => grid["Name", row].Value = "Bob"));
            Assert.Equal("", grid["Name", row].Value);

            FormDriver.Raise(form, "DataGridView_CellBeginEdit", grid, new DataGridViewCellCancelEventArgs(0, 0));
            // An empty name is refused with message 71 and the old name comes back. CellBeginEdit
            // is raised first, as in a user's edit.
            Assert.Equal(new[] { "Message [71]" }, FormDriver.Answer(DialogResult.OK, () => grid["Name", 0].Value = ""));
            Assert.Equal("Bob", grid["Name", 0].Value);

            DataGridViewRowCancelEventArgs delete = new DataGridViewRowCancelEventArgs(grid.Rows[0]);
            // Deleting a person in use shows message 32 and cancels the row delete, and the stored
            // record stays.
            Assert.Equal(new[] { "Message [32]" }, FormDriver.Answer(DialogResult.Yes, () => FormDriver.Raise(form, "DataGridView_UserDeletingRow", grid, delete)));
            Assert.True(delete.Cancel);
            Assert.Equal("Bob", DBHandler.readActionBy().Single().Name);
        }
    }
}
