namespace SIR
{
    partial class LanguageInsertForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label LanguageInsertAbbreviationLabel;
        private System.Windows.Forms.Label LanguageInsertNameLabel;
        private System.Windows.Forms.Label LanguageInsertFlagFileLabel;
        private System.Windows.Forms.Label LanguageInsertLabelsLabel;
        public System.Windows.Forms.TextBox LanguageInsertAbbreviationText;
        public System.Windows.Forms.TextBox LanguageInsertNameText;
        public System.Windows.Forms.TextBox LanguageInsertFlagFileText;
        public System.Windows.Forms.TextBox LanguageInsertLabelsText;
        private System.Windows.Forms.Button LanguageInsertOKButton;
        private System.Windows.Forms.Button LanguageInsertCancelButton;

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
            this.LanguageInsertAbbreviationLabel = new System.Windows.Forms.Label();
            this.LanguageInsertNameLabel = new System.Windows.Forms.Label();
            this.LanguageInsertFlagFileLabel = new System.Windows.Forms.Label();
            this.LanguageInsertLabelsLabel = new System.Windows.Forms.Label();
            this.LanguageInsertAbbreviationText = new System.Windows.Forms.TextBox();
            this.LanguageInsertNameText = new System.Windows.Forms.TextBox();
            this.LanguageInsertFlagFileText = new System.Windows.Forms.TextBox();
            this.LanguageInsertLabelsText = new System.Windows.Forms.TextBox();
            this.LanguageInsertOKButton = new System.Windows.Forms.Button();
            this.LanguageInsertCancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // LanguageInsertAbbreviationLabel
            // 
            this.LanguageInsertAbbreviationLabel.AutoSize = true;
            this.LanguageInsertAbbreviationLabel.Location = new System.Drawing.Point(12, 18);
            this.LanguageInsertAbbreviationLabel.Name = "LanguageInsertAbbreviationLabel";
            this.LanguageInsertAbbreviationLabel.Text = "Code";
            // 
            // LanguageInsertNameLabel
            // 
            this.LanguageInsertNameLabel.AutoSize = true;
            this.LanguageInsertNameLabel.Location = new System.Drawing.Point(12, 48);
            this.LanguageInsertNameLabel.Name = "LanguageInsertNameLabel";
            this.LanguageInsertNameLabel.Text = "Name";
            // 
            // LanguageInsertFlagFileLabel
            // 
            this.LanguageInsertFlagFileLabel.AutoSize = true;
            this.LanguageInsertFlagFileLabel.Location = new System.Drawing.Point(12, 78);
            this.LanguageInsertFlagFileLabel.Name = "LanguageInsertFlagFileLabel";
            this.LanguageInsertFlagFileLabel.Text = "Flag File";
            // 
            // LanguageInsertLabelsLabel
            // 
            this.LanguageInsertLabelsLabel.AutoSize = true;
            this.LanguageInsertLabelsLabel.Location = new System.Drawing.Point(12, 108);
            this.LanguageInsertLabelsLabel.Name = "LanguageInsertLabelsLabel";
            this.LanguageInsertLabelsLabel.Text = "Labels File (optional)";
            // 
            // LanguageInsertAbbreviationText
            // 
            this.LanguageInsertAbbreviationText.Location = new System.Drawing.Point(160, 15);
            this.LanguageInsertAbbreviationText.Name = "LanguageInsertAbbreviationText";
            this.LanguageInsertAbbreviationText.Size = new System.Drawing.Size(60, 20);
            this.LanguageInsertAbbreviationText.TabIndex = 0;
            // 
            // LanguageInsertNameText
            // 
            this.LanguageInsertNameText.Location = new System.Drawing.Point(160, 45);
            this.LanguageInsertNameText.Name = "LanguageInsertNameText";
            this.LanguageInsertNameText.Size = new System.Drawing.Size(250, 20);
            this.LanguageInsertNameText.TabIndex = 1;
            // 
            // LanguageInsertFlagFileText
            // 
            this.LanguageInsertFlagFileText.Location = new System.Drawing.Point(160, 75);
            this.LanguageInsertFlagFileText.Name = "LanguageInsertFlagFileText";
            this.LanguageInsertFlagFileText.Size = new System.Drawing.Size(250, 20);
            this.LanguageInsertFlagFileText.TabIndex = 2;
            // 
            // LanguageInsertLabelsText
            // 
            this.LanguageInsertLabelsText.Location = new System.Drawing.Point(160, 105);
            this.LanguageInsertLabelsText.Name = "LanguageInsertLabelsText";
            this.LanguageInsertLabelsText.Size = new System.Drawing.Size(250, 20);
            this.LanguageInsertLabelsText.TabIndex = 3;
            // 
            // LanguageInsertOKButton
            // 
            this.LanguageInsertOKButton.AutoSize = true;
            this.LanguageInsertOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.LanguageInsertOKButton.Location = new System.Drawing.Point(90, 145);
            this.LanguageInsertOKButton.Name = "LanguageInsertOKButton";
            this.LanguageInsertOKButton.Size = new System.Drawing.Size(118, 29);
            this.LanguageInsertOKButton.TabIndex = 4;
            this.LanguageInsertOKButton.Text = "OK";
            this.LanguageInsertOKButton.UseVisualStyleBackColor = true;
            // 
            // LanguageInsertCancelButton
            // 
            this.LanguageInsertCancelButton.AutoSize = true;
            this.LanguageInsertCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.LanguageInsertCancelButton.Location = new System.Drawing.Point(222, 145);
            this.LanguageInsertCancelButton.Name = "LanguageInsertCancelButton";
            this.LanguageInsertCancelButton.Size = new System.Drawing.Size(118, 29);
            this.LanguageInsertCancelButton.TabIndex = 5;
            this.LanguageInsertCancelButton.Text = "Cancel";
            this.LanguageInsertCancelButton.UseVisualStyleBackColor = true;
            // 
            // LanguageInsertForm
            // 
            this.AcceptButton = this.LanguageInsertOKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.LanguageInsertCancelButton;
            this.ClientSize = new System.Drawing.Size(430, 190);
            this.Controls.Add(this.LanguageInsertAbbreviationLabel);
            this.Controls.Add(this.LanguageInsertNameLabel);
            this.Controls.Add(this.LanguageInsertFlagFileLabel);
            this.Controls.Add(this.LanguageInsertLabelsLabel);
            this.Controls.Add(this.LanguageInsertAbbreviationText);
            this.Controls.Add(this.LanguageInsertNameText);
            this.Controls.Add(this.LanguageInsertFlagFileText);
            this.Controls.Add(this.LanguageInsertLabelsText);
            this.Controls.Add(this.LanguageInsertOKButton);
            this.Controls.Add(this.LanguageInsertCancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LanguageInsertForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Insert Language";
            this.Load += new System.EventHandler(this.LanguageInsertForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
