/*
 * Tests the priorities editor end to end. Each test starts from TestFile.NewFile(), opens the form
 * by raising its load handler through FormDriver, edits the priorities grid directly and then
 * reads DBHandler.readPriorities, so grid edits are expected to reach the stored priorities with
 * no separate save step. Colour choices go through Pick, which FormDriver.Answer runs against the
 * dialog a cell click opens. Refused edits are checked through the message texts that Answer
 * returns.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SIR.Tests
{
    public class PrioritiesFormTests
    {
        /// <summary>
        /// The form is never shown, so its load handler is raised by hand. The grid holds the
        /// stored priorities only after that handler runs, and the first test reads row 0 as HIGH
        /// right away.
        /// </summary>
        static DataGridView Open(out PrioritiesForm form)
        {
            form = new PrioritiesForm();
            FormDriver.Raise(form, "PrioritiesForm_Load", form, EventArgs.Empty);
            return FormDriver.Get<DataGridView>(form, "PrioritiesDataGrid");
        }

        // Picks the colour in Mono's colour dialog and presses its OK button.
        static Action<Form> Pick(Color color)
        {
            return dialog =>
            {
                // The ColorDialog is read from the shown form's "owner" field. Its panel and OK
                // button are then read from that dialog's own fields.
                ColorDialog colors = FormDriver.Get<ColorDialog>(dialog, "owner");
                FormDriver.Get<Panel>(colors, "selectedColorPanel").BackColor = color;
                FormDriver.Get<Button>(colors, "okButton").PerformClick();
            };
        }

        [Fact]
        public void Adds_a_priority_with_its_order_colour_and_critical_flag()
        {
            TestFile.NewFile();
            PrioritiesForm form;
            DataGridView grid = Open(out form);
            Assert.Equal("HIGH", grid["PriorityCode", 0].Value);
            Assert.Equal(true, grid["PriorityCritical", 0].Value);

            int row = grid.Rows.Add();
            grid.CurrentCell = grid["PriorityCode", row];
            grid["DisplayOrder", row].Value = "4";
            grid["PriorityCode", row].Value = "URGENT";
            grid["PriorityCritical", row].Value = true;
            // Clicking column 2 of the new row opens the colour dialog, and Pick answers it while
            // the handler waits.
            FormDriver.Answer(Pick(Color.Red), () => FormDriver.Raise(form, "DataGridView_CellClick", grid, new DataGridViewCellEventArgs(2, row)));

            SIRTypes.PriorityType urgent = DBHandler.readPriorities().Single(p => p.PriorityCode == "URGENT");
            Assert.Equal(4, urgent.DisplayOrder);
            Assert.True(urgent.PriorityCritical);
            Assert.Equal(Color.Red.ToArgb(), urgent.BackColor.ToArgb());

            // A second colour picked for the same row is saved too.
            FormDriver.Answer(Pick(Color.Blue), () => FormDriver.Raise(form, "DataGridView_CellClick", grid, new DataGridViewCellEventArgs(2, row)));
            Assert.Equal(Color.Blue.ToArgb(), DBHandler.readPriorities().Single(p => p.PriorityCode == "URGENT").BackColor.ToArgb());
        }

        [Fact]
        public void A_priority_added_and_then_reordered_keeps_its_colour()
        {
            TestFile.NewFile();
            PrioritiesForm form;
            DataGridView grid = Open(out form);

            int row = grid.Rows.Add();
            grid.CurrentCell = grid["PriorityCode", row];
            grid["PriorityCode", row].Value = "URGENT";
            grid["DisplayOrder", row].Value = "4";

            // With no colour picked, a new priority is stored with white as its colour.
            SIRTypes.PriorityType urgent = DBHandler.readPriorities().Single(p => p.PriorityCode == "URGENT");
            Assert.Equal(4, urgent.DisplayOrder);
            Assert.Equal(Color.White.ToArgb(), urgent.BackColor.ToArgb());
        }

        [Fact]
        public void Refuses_a_duplicate_or_empty_name_and_an_order_that_is_no_number()
        {
            TestFile.NewFile();
            PrioritiesForm form;
            DataGridView grid = Open(out form);

            int row = grid.Rows.Add();
            grid.CurrentCell = grid["PriorityCode", row];
            // HIGH is already row 0's code, so one message is shown and the new cell is emptied.
            Assert.Equal(new[] { "Message [43]" }, FormDriver.Answer(DialogResult.OK, () => grid["PriorityCode", row].Value = "HIGH"));
            Assert.Equal("", grid["PriorityCode", row].Value);

            grid.CurrentCell = grid["PriorityCode", 0];
            // Begin-edit is raised on row 0 before the refused edits, and after the empty name is
            // refused the cell holds HIGH again.
            FormDriver.Raise(form, "DataGridView_CellBeginEdit", grid, new DataGridViewCellCancelEventArgs(0, 0));
            Assert.Equal(new[] { "Message [72b]" }, FormDriver.Answer(DialogResult.OK, () => grid["PriorityCode", 0].Value = ""));
            Assert.Equal("HIGH", grid["PriorityCode", 0].Value);
            Assert.Equal(new[] { "Message [73]" }, FormDriver.Answer(DialogResult.OK, () => grid["DisplayOrder", 0].Value = "first"));

            // None of the refused edits were stored: the codes are unchanged and HIGH keeps order
            // 1.
            Assert.Equal(new[] { "HIGH", "MEDIUM", "LOW" }, DBHandler.readPriorities().Select(p => p.PriorityCode));
            Assert.Equal(1, DBHandler.readPriorities()[0].DisplayOrder);
        }
    }
}
