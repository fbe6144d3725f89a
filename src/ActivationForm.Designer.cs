namespace SIR
{
    partial class ActivationForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label UsageCodeLabel;
        private System.Windows.Forms.TextBox UsageCodeText;
        private System.Windows.Forms.Label DeactivationCodeLabel;
        private System.Windows.Forms.TextBox DeactivationCodeText;
        private System.Windows.Forms.Label ActivationCodeLabel;
        private System.Windows.Forms.TextBox ActivationCodeText;
        private System.Windows.Forms.Label UserNameLabel;
        private System.Windows.Forms.TextBox UserNameText;
        private System.Windows.Forms.Label TrialLabel;
        private System.Windows.Forms.Button ActivationOKButton;
        private System.Windows.Forms.Button ActivationCancelButton;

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
            this.UsageCodeLabel = new System.Windows.Forms.Label();
            this.UsageCodeText = new System.Windows.Forms.TextBox();
            this.DeactivationCodeLabel = new System.Windows.Forms.Label();
            this.DeactivationCodeText = new System.Windows.Forms.TextBox();
            this.ActivationCodeLabel = new System.Windows.Forms.Label();
            this.ActivationCodeText = new System.Windows.Forms.TextBox();
            this.UserNameLabel = new System.Windows.Forms.Label();
            this.UserNameText = new System.Windows.Forms.TextBox();
            this.TrialLabel = new System.Windows.Forms.Label();
            this.ActivationOKButton = new System.Windows.Forms.Button();
            this.ActivationCancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // UsageCodeLabel
            // 
            this.UsageCodeLabel.AutoSize = true;
            this.UsageCodeLabel.Location = new System.Drawing.Point(12, 19);
            this.UsageCodeLabel.Name = "UsageCodeLabel";
            this.UsageCodeLabel.TabIndex = 0;
            this.UsageCodeLabel.Text = "Usage Code";
            // 
            // UsageCodeText
            // 
            this.UsageCodeText.ReadOnly = true;
            this.UsageCodeText.TabStop = false;
            this.UsageCodeText.Location = new System.Drawing.Point(150, 16);
            this.UsageCodeText.Name = "UsageCodeText";
            this.UsageCodeText.Size = new System.Drawing.Size(250, 20);
            this.UsageCodeText.TabIndex = 1;
            // 
            // DeactivationCodeLabel
            // 
            this.DeactivationCodeLabel.AutoSize = true;
            this.DeactivationCodeLabel.Location = new System.Drawing.Point(12, 49);
            this.DeactivationCodeLabel.Name = "DeactivationCodeLabel";
            this.DeactivationCodeLabel.TabIndex = 2;
            this.DeactivationCodeLabel.Text = "Deactivation Code";
            // 
            // DeactivationCodeText
            // 
            this.DeactivationCodeText.ReadOnly = true;
            this.DeactivationCodeText.TabStop = false;
            this.DeactivationCodeText.Location = new System.Drawing.Point(150, 46);
            this.DeactivationCodeText.Name = "DeactivationCodeText";
            this.DeactivationCodeText.Size = new System.Drawing.Size(250, 20);
            this.DeactivationCodeText.TabIndex = 3;
            // 
            // ActivationCodeLabel
            // 
            this.ActivationCodeLabel.AutoSize = true;
            this.ActivationCodeLabel.Location = new System.Drawing.Point(12, 79);
            this.ActivationCodeLabel.Name = "ActivationCodeLabel";
            this.ActivationCodeLabel.TabIndex = 4;
            this.ActivationCodeLabel.Text = "Activation Code";
            // 
            // ActivationCodeText
            // 
            this.ActivationCodeText.Location = new System.Drawing.Point(150, 76);
            this.ActivationCodeText.Name = "ActivationCodeText";
            this.ActivationCodeText.Size = new System.Drawing.Size(250, 20);
            this.ActivationCodeText.TabIndex = 5;
            // 
            // UserNameLabel
            // 
            this.UserNameLabel.AutoSize = true;
            this.UserNameLabel.Location = new System.Drawing.Point(12, 109);
            this.UserNameLabel.Name = "UserNameLabel";
            this.UserNameLabel.TabIndex = 6;
            this.UserNameLabel.Text = "User Name";
            // 
            // UserNameText
            // 
            this.UserNameText.Location = new System.Drawing.Point(150, 106);
            this.UserNameText.Name = "UserNameText";
            this.UserNameText.Size = new System.Drawing.Size(250, 20);
            this.UserNameText.TabIndex = 7;
            // 
            // TrialLabel
            // 
            this.TrialLabel.AutoSize = true;
            this.TrialLabel.Location = new System.Drawing.Point(12, 139);
            this.TrialLabel.Name = "TrialLabel";
            this.TrialLabel.TabIndex = 8;
            this.TrialLabel.Text = "Leave the user name empty for a trial activation.";
            // 
            // ActivationOKButton
            // 
            this.ActivationOKButton.Location = new System.Drawing.Point(118, 176);
            this.ActivationOKButton.Name = "ActivationOKButton";
            this.ActivationOKButton.Size = new System.Drawing.Size(80, 27);
            this.ActivationOKButton.TabIndex = 9;
            this.ActivationOKButton.Text = "OK";
            this.ActivationOKButton.UseVisualStyleBackColor = true;
            this.ActivationOKButton.Click += new System.EventHandler(this.ActivationOKButton_Click);
            // 
            // ActivationCancelButton
            // 
            this.ActivationCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ActivationCancelButton.Location = new System.Drawing.Point(214, 176);
            this.ActivationCancelButton.Name = "ActivationCancelButton";
            this.ActivationCancelButton.Size = new System.Drawing.Size(80, 27);
            this.ActivationCancelButton.TabIndex = 10;
            this.ActivationCancelButton.Text = "Cancel";
            this.ActivationCancelButton.UseVisualStyleBackColor = true;
            // 
            // ActivationForm
            // 
            this.AcceptButton = this.ActivationOKButton;
            this.CancelButton = this.ActivationCancelButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(412, 216);
            this.Controls.Add(this.ActivationCancelButton);
            this.Controls.Add(this.ActivationOKButton);
            this.Controls.Add(this.TrialLabel);
            this.Controls.Add(this.UserNameText);
            this.Controls.Add(this.UserNameLabel);
            this.Controls.Add(this.ActivationCodeText);
            this.Controls.Add(this.ActivationCodeLabel);
            this.Controls.Add(this.DeactivationCodeText);
            this.Controls.Add(this.DeactivationCodeLabel);
            this.Controls.Add(this.UsageCodeText);
            this.Controls.Add(this.UsageCodeLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActivationForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Application Activation";
            this.Load += new System.EventHandler(this.ActivationForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
