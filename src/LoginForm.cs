using System;
using System.Windows.Forms;

namespace SIR
{
    public partial class LoginForm : Form
    {
        public LoginForm()
        {
            InitializeComponent();
        }

        private void LoginForm_Load(object sender, EventArgs e)
        {
            Text = Utils.AppLabel("Login", "113");
            PasswordLabel.Text = Utils.AppLabel("Password", "114");
            LoginOKButton.Text = Utils.AppLabel("OK", "232");
            LoginCancelButton.Text = Utils.AppLabel("Cancel", "228");
            Utils.SetFont(this);
        }

        private void LoginOKButton_Click(object sender, EventArgs e)
        {
            // The file keeps both passwords Utils.Enc'd, so the typed text is encoded the same way
            // before it is compared. The special password is tried first and marks the special user.
            string passwd = Utils.Enc(PasswordText.Text);
            if (DBHandler.adminPasswordIsValid(passwd))
            {
                Globals.IsSpecialUser = true;
                DialogResult = DialogResult.OK;
            }
            else if (DBHandler.passwordIsValid(passwd))
            {
                Globals.IsSpecialUser = false;
                DialogResult = DialogResult.OK;
            }
            else
            {
                // A wrong password keeps the dialog open for another try.
                MessageBox.Show(Utils.AppMessage("2"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                PasswordText.SelectAll();
                PasswordText.Focus();
            }
        }
    }
}
