using System;
using System.Windows.Forms;

namespace SIR
{
    /// <summary>
    /// Records the activation code and user name the user types. Whether they are valid is
    /// decided by MainForm.HandleActivationStatus, which reads the file written here.
    /// </summary>
    public partial class ActivationForm : Form
    {
        /// <summary>
        /// Set on OK: true when no user name was typed, which makes the code a trial code.
        /// </summary>
        public bool isTrialStatus;

        public ActivationForm(string deactivationCode, bool isTrialVersion)
        {
            InitializeComponent();
            UsageCodeText.Text = Utils.Enc2(Utils.GetSerialNumber());
            DeactivationCodeText.Text = deactivationCode;
            // The trial hint is shown only while the application was never activated.
            TrialLabel.Visible = isTrialVersion;
        }

        private void ActivationForm_Load(object sender, EventArgs e)
        {
            Text = Utils.AppLabel("Application Activation", "190");
            UsageCodeLabel.Text = Utils.AppLabel("Usage Code", "191");
            DeactivationCodeLabel.Text = Utils.AppLabel("Deactivation Code", "191a");
            ActivationCodeLabel.Text = Utils.AppLabel("Activation Code", "191b");
            UserNameLabel.Text = Utils.AppLabel("User Name", "191c");
            TrialLabel.Text = Utils.AppLabel("Leave the user name empty for a trial activation.", "191d");
            ActivationOKButton.Text = Utils.AppLabel("OK", "232");
            ActivationCancelButton.Text = Utils.AppLabel("Cancel", "228");
            Utils.SetFont(this);
        }

        private void ActivationOKButton_Click(object sender, EventArgs e)
        {
            // Written in the order HandleActivationStatus reads: usage code, activation code, user
            // name (the seed word). An empty user name leaves the third line out.
            Utils.WriteActivationFile(Globals.ActivationFile, UsageCodeText.Text, ActivationCodeText.Text, UserNameText.Text);
            isTrialStatus = UserNameText.Text.Length == 0;
            DialogResult = DialogResult.OK;
        }
    }
}
