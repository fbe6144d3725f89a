using System;
using System.Windows.Forms;

namespace SIR
{
    /// <summary>
    /// Shows the user name and the deactivation code before deactivating. MainForm writes the
    /// deactivation file and prepares the mail after OK; this form changes no file.
    /// </summary>
    public partial class DeactivationForm : Form
    {
        public DeactivationForm(string userName, string deactivationCode)
        {
            InitializeComponent();
            UserNameText.Text = userName;
            DeactivationCodeText.Text = deactivationCode;
        }

        private void DeactivationForm_Load(object sender, EventArgs e)
        {
            Text = Utils.AppLabel("Application Deactivation", "206");
            UserNameLabel.Text = Utils.AppLabel("User Name", "191c");
            DeactivationCodeLabel.Text = Utils.AppLabel("Deactivation Code", "191a");
            InfoLabel.Text = Utils.AppLabel("Click OK to deactivate and send the deactivation code to support.", "206b");
            DeactivationOKButton.Text = Utils.AppLabel("OK", "232");
            DeactivationCancelButton.Text = Utils.AppLabel("Cancel", "228");
            Utils.SetFont(this);
        }
    }
}
