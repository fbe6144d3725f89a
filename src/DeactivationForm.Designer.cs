namespace SIR
{
    partial class DeactivationForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label UserNameLabel;
        private System.Windows.Forms.TextBox UserNameText;
        private System.Windows.Forms.Label DeactivationCodeLabel;
        private System.Windows.Forms.TextBox DeactivationCodeText;
        private System.Windows.Forms.Label InfoLabel;
        private System.Windows.Forms.Button DeactivationOKButton;
        private System.Windows.Forms.Button DeactivationCancelButton;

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
            this.UserNameLabel = new System.Windows.Forms.Label();
            this.UserNameText = new System.Windows.Forms.TextBox();
            this.DeactivationCodeLabel = new System.Windows.Forms.Label();
            this.DeactivationCodeText = new System.Windows.Forms.TextBox();
            this.InfoLabel = new System.Windows.Forms.Label();
            this.DeactivationOKButton = new System.Windows.Forms.Button();
            this.DeactivationCancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // UserNameLabel
            // 
            this.UserNameLabel.AutoSize = true;
            this.UserNameLabel.Location = new System.Drawing.Point(12, 19);
            this.UserNameLabel.Name = "UserNameLabel";
            this.UserNameLabel.TabIndex = 0;
            this.UserNameLabel.Text = "User Name";
            // 
            // UserNameText
            // 
            this.UserNameText.ReadOnly = true;
            this.UserNameText.TabStop = false;
            this.UserNameText.Location = new System.Drawing.Point(150, 16);
            this.UserNameText.Name = "UserNameText";
            this.UserNameText.Size = new System.Drawing.Size(250, 20);
            this.UserNameText.TabIndex = 1;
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
            // InfoLabel
            // 
            this.InfoLabel.AutoSize = true;
            this.InfoLabel.Location = new System.Drawing.Point(12, 79);
            this.InfoLabel.Name = "InfoLabel";
            this.InfoLabel.TabIndex = 4;
            this.InfoLabel.Text = "Click OK to deactivate and send the deactivation code to support.";
            // 
            // DeactivationOKButton
            // 
            this.DeactivationOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.DeactivationOKButton.Location = new System.Drawing.Point(118, 116);
            this.DeactivationOKButton.Name = "DeactivationOKButton";
            this.DeactivationOKButton.Size = new System.Drawing.Size(80, 27);
            this.DeactivationOKButton.TabIndex = 5;
            this.DeactivationOKButton.Text = "OK";
            this.DeactivationOKButton.UseVisualStyleBackColor = true;
            // 
            // DeactivationCancelButton
            // 
            this.DeactivationCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.DeactivationCancelButton.Location = new System.Drawing.Point(214, 116);
            this.DeactivationCancelButton.Name = "DeactivationCancelButton";
            this.DeactivationCancelButton.Size = new System.Drawing.Size(80, 27);
            this.DeactivationCancelButton.TabIndex = 6;
            this.DeactivationCancelButton.Text = "Cancel";
            this.DeactivationCancelButton.UseVisualStyleBackColor = true;
            // 
            // DeactivationForm
            // 
            this.AcceptButton = this.DeactivationOKButton;
            this.CancelButton = this.DeactivationCancelButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(412, 156);
            this.Controls.Add(this.DeactivationCancelButton);
            this.Controls.Add(this.DeactivationOKButton);
            this.Controls.Add(this.InfoLabel);
            this.Controls.Add(this.DeactivationCodeText);
            this.Controls.Add(this.DeactivationCodeLabel);
            this.Controls.Add(this.UserNameText);
            this.Controls.Add(this.UserNameLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DeactivationForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Application Deactivation";
            this.Load += new System.EventHandler(this.DeactivationForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
