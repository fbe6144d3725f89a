/*
 * Opens the report options form on a new register named "North Site" and works its buttons, list
 * and text boxes like a user would. One test reads back the chosen options after an OK close. The
 * other empties the file name and checks that closing is refused with a message while the form
 * stays open.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace SIR.Tests
{
    public class ReportOptionsFormTests
    {
        static ReportOptionsForm Open()
        {
            TestFile.NewFile("North Site");
            ReportOptionsForm form = new ReportOptionsForm(true, true, true, false, true, false, true, 15, 15, "0,1");
            form.Show();
            // A real folder is set so that only the field each test changes can decide whether
            // closing goes through.
            FormDriver.Get<TextBox>(form, "ReportFolderTextBox").Text = Path.GetTempPath();
            return form;
        }

        static void Click(Form form, string button)
        {
            // PerformClick runs the button's own click handling rather than setting the option
            // directly.
            FormDriver.Get<Button>(form, button).PerformClick();
        }

        [Fact]
        public void Returns_the_options_chosen()
        {
            using (ReportOptionsForm form = Open())
            {
                Click(form, "PhotosAButton");
                Click(form, "SectionBButton");
                Click(form, "PDFButton");
                // Unselecting item 0 of the "0,1" filter leaves only "1", which
                // ColumnsFilterOptions returns.
                FormDriver.Get<ListBox>(form, "ColumnsFilterListBox").SetSelected(0, false);
                FormDriver.Get<TextBox>(form, "TopSubjectsFromBeginningTextBox").Text = "10";
                form.DialogResult = DialogResult.OK;
                form.Close();

                Assert.True(form.SectionA && form.PhotosA && !form.SectionB && !form.PhotosB && form.SectionC);
                Assert.False(form.OutputExcel);
                Assert.Equal("1", form.ColumnsFilterOptions);
                Assert.Equal(Path.GetTempPath(), form.ReportFolder);
                // The default file name comes from the register's name, "North Site", with the
                // .pdf picked by PDFButton.
                Assert.Equal("North Site.pdf", form.ReportFileName);
                Assert.Equal(10, form.TopSubjectsFromBeginning);
                // Only the from-beginning box was edited, so the current count keeps the 15 passed
                // to the constructor.
                Assert.Equal(15, form.TopSubjectsCurrent);
            }
        }

        [Fact]
        public void Refuses_an_empty_file_name()
        {
            using (ReportOptionsForm form = Open())
            {
                FormDriver.Get<TextBox>(form, "FileNameTextBox").Text = "";
                form.DialogResult = DialogResult.OK;
                // Answer closes the message box with OK while Close runs and returns the texts it
                // showed.
                Assert.Equal(new[] { "Message [143]" }, FormDriver.Answer(DialogResult.OK, form.Close));
                Assert.True(form.Visible);
            }
        }
    }
}
