namespace SIR
{
    partial class PasswordForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label CurrentPasswordLabel;
        private System.Windows.Forms.TextBox CurrentPasswordText;
        private System.Windows.Forms.Label NewPasswordLabel;
        private System.Windows.Forms.TextBox NewPasswordText;
        private System.Windows.Forms.Label ConfirmPasswordLabel;
        private System.Windows.Forms.TextBox ConfirmPasswordText;
        private System.Windows.Forms.Button PasswordOKButton;
        private System.Windows.Forms.Button PasswordCancelButton;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.CurrentPasswordLabel = new System.Windows.Forms.Label();
            this.CurrentPasswordText = new System.Windows.Forms.TextBox();
            this.NewPasswordLabel = new System.Windows.Forms.Label();
            this.NewPasswordText = new System.Windows.Forms.TextBox();
            this.ConfirmPasswordLabel = new System.Windows.Forms.Label();
            this.ConfirmPasswordText = new System.Windows.Forms.TextBox();
            this.PasswordOKButton = new System.Windows.Forms.Button();
            this.PasswordCancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // CurrentPasswordLabel
            // 
            this.CurrentPasswordLabel.AutoSize = true;
            this.CurrentPasswordLabel.Location = new System.Drawing.Point(12, 19);
            this.CurrentPasswordLabel.Name = "CurrentPasswordLabel";
            this.CurrentPasswordLabel.TabIndex = 0;
            this.CurrentPasswordLabel.Text = "Current Password";
            // 
            // CurrentPasswordText
            // 
            this.CurrentPasswordText.UseSystemPasswordChar = true;
            this.CurrentPasswordText.Location = new System.Drawing.Point(150, 16);
            this.CurrentPasswordText.Name = "CurrentPasswordText";
            this.CurrentPasswordText.Size = new System.Drawing.Size(250, 20);
            this.CurrentPasswordText.TabIndex = 1;
            // 
            // NewPasswordLabel
            // 
            this.NewPasswordLabel.AutoSize = true;
            this.NewPasswordLabel.Location = new System.Drawing.Point(12, 49);
            this.NewPasswordLabel.Name = "NewPasswordLabel";
            this.NewPasswordLabel.TabIndex = 2;
            this.NewPasswordLabel.Text = "New Password";
            // 
            // NewPasswordText
            // 
            this.NewPasswordText.UseSystemPasswordChar = true;
            this.NewPasswordText.Location = new System.Drawing.Point(150, 46);
            this.NewPasswordText.Name = "NewPasswordText";
            this.NewPasswordText.Size = new System.Drawing.Size(250, 20);
            this.NewPasswordText.TabIndex = 3;
            // 
            // ConfirmPasswordLabel
            // 
            this.ConfirmPasswordLabel.AutoSize = true;
            this.ConfirmPasswordLabel.Location = new System.Drawing.Point(12, 79);
            this.ConfirmPasswordLabel.Name = "ConfirmPasswordLabel";
            this.ConfirmPasswordLabel.TabIndex = 4;
            this.ConfirmPasswordLabel.Text = "Confirm Password";
            // 
            // ConfirmPasswordText
            // 
            this.ConfirmPasswordText.UseSystemPasswordChar = true;
            this.ConfirmPasswordText.Location = new System.Drawing.Point(150, 76);
            this.ConfirmPasswordText.Name = "ConfirmPasswordText";
            this.ConfirmPasswordText.Size = new System.Drawing.Size(250, 20);
            this.ConfirmPasswordText.TabIndex = 5;
            // 
            // PasswordOKButton
            // 
            this.PasswordOKButton.Location = new System.Drawing.Point(118, 116);
            this.PasswordOKButton.Name = "PasswordOKButton";
            this.PasswordOKButton.Size = new System.Drawing.Size(80, 27);
            this.PasswordOKButton.TabIndex = 6;
            this.PasswordOKButton.Text = "OK";
            this.PasswordOKButton.UseVisualStyleBackColor = true;
            this.PasswordOKButton.Click += new System.EventHandler(this.PasswordOKButton_Click);
            // 
            // PasswordCancelButton
            // 
            this.PasswordCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.PasswordCancelButton.Location = new System.Drawing.Point(214, 116);
            this.PasswordCancelButton.Name = "PasswordCancelButton";
            this.PasswordCancelButton.Size = new System.Drawing.Size(80, 27);
            this.PasswordCancelButton.TabIndex = 7;
            this.PasswordCancelButton.Text = "Cancel";
            this.PasswordCancelButton.UseVisualStyleBackColor = true;
            // 
            // PasswordForm
            // 
            this.AcceptButton = this.PasswordOKButton;
            this.CancelButton = this.PasswordCancelButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(412, 156);
            this.Controls.Add(this.PasswordCancelButton);
            this.Controls.Add(this.PasswordOKButton);
            this.Controls.Add(this.ConfirmPasswordText);
            this.Controls.Add(this.ConfirmPasswordLabel);
            this.Controls.Add(this.NewPasswordText);
            this.Controls.Add(this.NewPasswordLabel);
            this.Controls.Add(this.CurrentPasswordText);
            this.Controls.Add(this.CurrentPasswordLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PasswordForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Password";
            this.Load += new System.EventHandler(this.PasswordForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
