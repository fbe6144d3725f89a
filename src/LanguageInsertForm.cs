using System;
using System.Windows.Forms;

namespace SIR
{
    /// <summary>
    /// Asks for a new language for LanguagesForm, which reads the four boxes after OK: the code,
    /// the name, the flag file name (under Resources\Lang\Flags) and a labels file (.lng) to copy
    /// the texts from, which may be left empty.
    /// </summary>
    public partial class LanguageInsertForm : Form
    {
        public LanguageInsertForm()
        {
            InitializeComponent();
        }

        private void SetLabels()
        {
            Text = Utils.AppLabel("Insert Language", "174");
            LanguageInsertAbbreviationLabel.Text = Utils.AppLabel("Code", "175");
            LanguageInsertNameLabel.Text = Utils.AppLabel("Name", "176");
            LanguageInsertFlagFileLabel.Text = Utils.AppLabel("Flag File", "177");
            LanguageInsertLabelsLabel.Text = Utils.AppLabel("Labels File (optional)", "178");
            LanguageInsertOKButton.Text = Utils.AppLabel("OK", "179");
            LanguageInsertCancelButton.Text = Utils.AppLabel("Cancel", "228");
        }

        private void LanguageInsertForm_Load(object sender, EventArgs e)
        {
            SetLabels();
            Utils.SetFont(this);
        }
    }
}
