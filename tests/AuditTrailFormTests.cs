/*
 * Checks that the audit trail form lists the entry written by an insert. It also checks that
 * clearing the trail, confirmed with Yes, leaves only the entry that records the clear, both in
 * the file and in the grid, which is reloaded after the clear.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SIR.Tests
{
    public class AuditTrailFormTests
    {
        [Fact]
        public void Lists_the_audit_trail_and_clears_it()
        {
            TestFile.NewFile();
            int id, lastModified;
            DBHandler.insertActionBy("Ann Lee", out id, out lastModified);
            AuditTrailForm form = new AuditTrailForm();
            FormDriver.Raise(form, "AuditTrailForm_Load", form, EventArgs.Empty);
            DataGridView grid = FormDriver.Get<DataGridView>(form, "AuditTrailDataGrid");
            Assert.Contains(grid.Rows.Cast<DataGridViewRow>(), r => (string)r.Cells["Description"].Value == "Insert Action By: Ann Lee");

            Assert.Equal(new[] { "Message [131]" }, FormDriver.Answer(DialogResult.Yes, () => FormDriver.Raise(form, "ClearAuditTrailButton_Click", form, EventArgs.Empty)));
            Assert.Equal("Clear user actions log", DBHandler.readAuditTrail().Single().Description);
            // The new-row line is skipped, so the grid holds exactly that one entry.
            Assert.Equal(new object[] { "Clear user actions log" }, grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells["Description"].Value));
        }
    }
}
