/*
 * Tests the language dialog: a language is inserted through its modal insert dialog, and the new
 * language's labels are then shown, exported and saved, first with a register file open and then
 * with none. Insert runs the dialog's insert handler inside FormDriver.Answer, whose timer fills
 * in and accepts the modal insert dialog. Closing is imitated by setting DialogResult to OK and
 * calling the FormClosing handler directly; its Cancel flag shows whether the save failed.
 * Afterwards the inserted languages are removed from the Globals lists, and the second test also
 * puts the shipped language folder back as it was.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SIR.Tests
{
    public class LanguagesFormTests
    {
        /// <summary>
        /// Single throws unless exactly one row has this Id, so each lookup also asserts that the
        /// label is listed once.
        /// </summary>
        static DataGridViewRow Row(DataGridView grid, string id)
        {
            return grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["Id"].Value == id);
        }

        /// <summary>
        /// An empty labelsFile means nothing is imported. The flag file name comes from the code,
        /// so "FRA" gives "FRA.png".
        /// </summary>
        static void Insert(LanguagesForm form, string code, string name, string labelsFile = "")
        {
            // The callback receives the modal insert dialog itself. Pressing its AcceptButton
            // closes it, so the insert handler called in the action can carry on.
            FormDriver.Answer(dialog =>
            {
                LanguageInsertForm insert = (LanguageInsertForm)dialog;
                insert.LanguageInsertAbbreviationText.Text = code;
                insert.LanguageInsertNameText.Text = name;
                insert.LanguageInsertFlagFileText.Text = code + ".png";
                insert.LanguageInsertLabelsText.Text = labelsFile;
                insert.AcceptButton.PerformClick();
            }, () => FormDriver.Raise(form, "InsertLanguageButton_Click", form, EventArgs.Empty));
        }

        static FormClosingEventArgs CloseWithOK(LanguagesForm form)
        {
            // A user close with Cancel starting as false; the handler sets Cancel to keep the
            // dialog open.
            FormClosingEventArgs closing = new FormClosingEventArgs(CloseReason.UserClosing, false);
            // DialogResult OK, as the OK button leaves it, so that the close handler saves the
            // grid.
            form.DialogResult = DialogResult.OK;
            FormDriver.Raise(form, "LanguagesForm_FormClosing", form, closing);
            return closing;
        }

        [Fact]
        public void Inserts_a_language_into_the_open_file_and_saves_its_labels()
        {
            string dir = Path.GetDirectoryName(TestFile.NewFile());
            try
            {
                // A language row whose description has no flag part still fills the grid.
                DBHandler.insertLabel(new SIRTypes.LabelType(0, "ENG", "ENG", "L", "English", 0));
                LanguagesForm form = new LanguagesForm();
                FormDriver.Raise(form, "LanguagesForm_Load", form, EventArgs.Empty);
                DataGridView grid = FormDriver.Get<DataGridView>(form, "LabelsDataGrid");
                // Before another language is chosen, the other-language column shows label 181's
                // English text.
                Assert.Equal("English Label", Row(grid, "181").Cells["OtherLangLabel"].Value);

                // Inserted with no labels file, the new language's labels are copies of the
                // English ones, as the readLabels check on label 181 shows.
                Insert(form, "FRA", "French");

                Assert.Contains(DBHandler.readLanguages("ENG"), l => l.Code == "FRA" && l.Name == "French");
                Assert.Contains(DBHandler.readLabels("FRA"), l => l.LabelCateg == "T" && l.LabelCode == "181" && l.LabelDescription == "English Label");
                // The language's own "L" row must be written exactly once.
                Assert.Single(DBHandler.readLabels("FRA"), l => l.LabelCateg == "L" && l.LabelCode == "FRA");
                // After the insert the new language is selected and heads the grid's
                // other-language column.
                Assert.Equal("FRA", FormDriver.Get<ComboBox>(form, "LanguageSelectionComboBox").SelectedValue);
                Assert.EndsWith("(French)", grid.Columns["OtherLangLabel"].HeaderText);
                Assert.Equal("English", Row(grid, "ENG").Cells["OtherLangLabel"].Value);

                // Edits exported before closing are still saved on close.
                Row(grid, "181").Cells["OtherLangLabel"].Value = "Libellé anglais";
                // ModalDialogs answers the export's save-file dialog with this path.
                string export = Path.Combine(dir, "FRA.lng");
                using (new ModalDialogs(export))
                {
                    FormDriver.Raise(form, "ExportLabelsFileButton_Click", form, EventArgs.Empty);
                }
                Assert.Contains("181=Libellé anglais", File.ReadAllLines(export));
                // Cancel false means the close went ahead, and the edit made before the export
                // reached the database.
                Assert.False(CloseWithOK(form).Cancel);
                Assert.Contains(DBHandler.readLabels("FRA"), l => l.LabelCode == "181" && l.LabelDescription == "Libellé anglais");

                // Another user deletes French meanwhile: the save fails, says so and keeps the dialog open.
                Row(grid, "181").Cells["OtherLangLabel"].Value = "Étiquette anglaise";
                // The French labels are deleted behind the open dialog, so saving them on close
                // fails.
                DBHandler.deleteLabels("FRA");
                FormClosingEventArgs closing = null;
                // Exactly one message box is shown, and its text is "Message [4]". Answer closes
                // it with OK so the close handler can return.
                Assert.Equal(new[] { "Message [4]" }, FormDriver.Answer(DialogResult.OK, () => closing = CloseWithOK(form)));
                // Cancel true keeps the dialog open with the unsaved edit.
                Assert.True(closing.Cancel);
            }
            finally
            {
                // Globals.AllLangs and AllFileLangs are static and shared with other tests. When
                // the language is absent, Remove finds nothing and returns false.
                Globals.AllLangs.Remove(Globals.AllLangs.FirstOrDefault(l => l.Code == "FRA"));
                Globals.AllFileLangs.Remove(Globals.AllFileLangs.FirstOrDefault(l => l.Code == "FRA"));
            }
        }

        [Fact]
        public void Inserts_a_language_with_no_file_open()
        {
            // The shipped language folder next to the test binaries. The test writes into it, so
            // ENG.lng is read first to be restored in finally.
            string lang = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "Lang");
            string eng = File.ReadAllText(Path.Combine(lang, "ENG.lng"));
            string dir = Path.GetDirectoryName(TestFile.NewFile());
            // TestFile.NewFile leaves its file open; disconnecting means the dialog works with no
            // register file open.
            DBHandler.disconnectFromDB();
            try
            {
                // A labels file that lacks label and message 1 and translates label 181.
                string import = Path.Combine(dir, "labels.lng");
                // Drops every line that starts with "1=", in whatever section it stands, and
                // rewrites label 181.
                File.WriteAllLines(import, File.ReadAllLines(Path.Combine(lang, "ENG.lng")).Where(l => !l.StartsWith("1="))
                    .Select(l => l == "181=English Label" ? "181=Deutsches Label" : l));
                LanguagesForm form = new LanguagesForm();
                FormDriver.Raise(form, "LanguagesForm_Load", form, EventArgs.Empty);
                DataGridView grid = FormDriver.Get<DataGridView>(form, "LabelsDataGrid");

                Insert(form, "DEU", "Deutsch", import);
                // The imported text shows for label 181.
                Assert.Equal("Deutsches Label", Row(grid, "181").Cells["OtherLangLabel"].Value);
                // Label 186d keeps its English text in the English column.
                Assert.Equal("Labels File (optional)", Row(grid, "186d").Cells["EnglishLabel"].Value);
                Assert.Equal("The report <parameter> could not be written.", Row(grid, "145").Cells["OtherLangLabel"].Value);

                // Without a labels file the new language's file is the English copy.
                Insert(form, "FRA", "French");
                Assert.EndsWith("(French)", grid.Columns["OtherLangLabel"].HeaderText);
                // Without a labels file, FRA.lng is written into the shipped folder. It holds the
                // English texts and a line that gives the name and flag file.
                string[] fra = File.ReadAllLines(Path.Combine(lang, "FRA.lng"));
                Assert.Contains("181=English Label", fra);
                Assert.Contains("FRA=French,FRA.png", fra);
            }
            finally
            {
                // ENG.lng is written back as it was read, and the created files are removed, so
                // the shipped folder is as before for later tests.
                File.WriteAllText(Path.Combine(lang, "ENG.lng"), eng);
                File.Delete(Path.Combine(lang, "DEU.lng"));
                File.Delete(Path.Combine(lang, "FRA.lng"));
                foreach (string code in new[] { "DEU", "FRA" })
                {
                    Globals.AllLangs.Remove(Globals.AllLangs.FirstOrDefault(l => l.Code == code));
                }
            }
        }
    }
}
