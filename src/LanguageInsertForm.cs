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
            Text = Utils.AppLabel("Insert Language", "186");
            LanguageInsertAbbreviationLabel.Text = Utils.AppLabel("Code", "186a");
            LanguageInsertNameLabel.Text = Utils.AppLabel("Name", "186b");
            LanguageInsertFlagFileLabel.Text = Utils.AppLabel("Flag File", "186c");
            LanguageInsertLabelsLabel.Text = Utils.AppLabel("Labels File (optional)", "186d");
            LanguageInsertOKButton.Text = Utils.AppLabel("OK", "232");
            LanguageInsertCancelButton.Text = Utils.AppLabel("Cancel", "228");
        }

        private void LanguageInsertForm_Load(object sender, EventArgs e)
        {
            SetLabels();
            Utils.SetFont(this);
        }
    }
}
