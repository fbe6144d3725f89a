using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SIR.Tests
{
    public class LanguagesFormTests
    {
        [Fact]
        public void Inserts_a_language_into_the_open_file()
        {
            TestFile.NewFile();
            try
            {
                LanguagesForm form = new LanguagesForm();
                FormDriver.Raise(form, "LanguagesForm_Load", form, EventArgs.Empty);
                FormDriver.Answer(dialog =>
                {
                    LanguageInsertForm insert = (LanguageInsertForm)dialog;
                    insert.LanguageInsertAbbreviationText.Text = "FRA";
                    insert.LanguageInsertNameText.Text = "French";
                    insert.LanguageInsertFlagFileText.Text = "FRA.png";
                    insert.AcceptButton.PerformClick();
                }, () => FormDriver.Raise(form, "InsertLanguageButton_Click", form, EventArgs.Empty));

                Assert.Contains(DBHandler.readLanguages("ENG"), l => l.Code == "FRA" && l.Name == "French");
                Assert.Contains(DBHandler.readLabels("FRA"), l => l.LabelCateg == "T" && l.LabelCode == "181" && l.LabelDescription == "English Label");
                Assert.Single(DBHandler.readLabels("FRA"), l => l.LabelCateg == "L" && l.LabelCode == "FRA");
                Assert.Equal("FRA", FormDriver.Get<ComboBox>(form, "LanguageSelectionComboBox").SelectedValue);
                DataGridView grid = FormDriver.Get<DataGridView>(form, "LabelsDataGrid");
                Assert.EndsWith("(French)", grid.Columns["OtherLangLabel"].HeaderText);
                Assert.Equal("English", grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["Id"].Value == "ENG").Cells["OtherLangLabel"].Value);
            }
            finally
            {
                Globals.AllLangs.Remove(Globals.AllLangs.FirstOrDefault(l => l.Code == "FRA"));
                Globals.AllFileLangs.Remove(Globals.AllFileLangs.FirstOrDefault(l => l.Code == "FRA"));
            }
        }
    }
}
