/*
 * Asks for a new password twice, optionally after the current one, and hands it back encoded
 * through getPassword. The constructor's two flags decide whether the current-password row is
 * shown and checked, and whether the special password or the user password is the one checked and
 * named in the title. PasswordOKButton_Click runs the checks in order and sets password and closes
 * with OK only when all of them pass; the caller reads the result afterwards.
 */
using System;
using System.Windows.Forms;

namespace SIR
{
    public partial class PasswordForm : Form
    {
        // askCurrentPassword: the password in the file must be typed first (a change, not a new file).
        // isSpecialPassword: the special password is asked and checked instead of the user password.
        bool askCurrentPassword;
        bool isSpecialPassword;
        string password = "";

        public PasswordForm(bool askCurrentPassword, bool isSpecialPassword)
        {
            InitializeComponent();
            this.askCurrentPassword = askCurrentPassword;
            this.isSpecialPassword = isSpecialPassword;
            // Hiding the row goes with PasswordOKButton_Click skipping the current-password check
            // when askCurrentPassword is false.
            CurrentPasswordLabel.Visible = askCurrentPassword;
            CurrentPasswordText.Visible = askCurrentPassword;
        }

        /// <summary>
        /// The new password as the file keeps it (Utils.Enc of what was typed); "" until OK.
        /// </summary>
        public string getPassword()
        {
            return password;
        }

        private void PasswordForm_Load(object sender, EventArgs e)
        {
            Text = isSpecialPassword ? Utils.AppLabel("Special Password", "119") : Utils.AppLabel("Password", "114");
            CurrentPasswordLabel.Text = Utils.AppLabel("Current Password", "115");
            NewPasswordLabel.Text = Utils.AppLabel("New Password", "116");
            ConfirmPasswordLabel.Text = Utils.AppLabel("Confirm Password", "117");
            PasswordOKButton.Text = Utils.AppLabel("OK", "232");
            PasswordCancelButton.Text = Utils.AppLabel("Cancel", "228");
            Utils.SetFont(this);
        }

        private void PasswordOKButton_Click(object sender, EventArgs e)
        {
            if (askCurrentPassword)
            {
                string currentPasswd = Utils.Enc(CurrentPasswordText.Text);
                if (!(isSpecialPassword ? DBHandler.adminPasswordIsValid(currentPasswd) : DBHandler.passwordIsValid(currentPasswd)))
                {
                    MessageBox.Show(Utils.AppMessage("2"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }
            }
            // An empty new password is refused; the new and confirm fields are compared as typed,
            // and only the accepted text is encoded.
            if (NewPasswordText.Text == "")
            {
                MessageBox.Show(Utils.AppMessage("3"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            if (NewPasswordText.Text != ConfirmPasswordText.Text)
            {
                MessageBox.Show(Utils.AppMessage("5"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                ConfirmPasswordText.SelectAll();
                ConfirmPasswordText.Focus();
                return;
            }
            password = Utils.Enc(NewPasswordText.Text);
            DialogResult = DialogResult.OK;
        }
    }
}
