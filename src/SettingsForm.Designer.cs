namespace SIR
{
    partial class SettingsForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label ProjectTitleLabel;
        private System.Windows.Forms.TextBox ProjectTitleText;
        private System.Windows.Forms.Label OwnerTitleLabel;
        private System.Windows.Forms.TextBox OwnerTitleText;
        private System.Windows.Forms.Label SiteTitleLabel;
        private System.Windows.Forms.TextBox SiteTitleText;
        private System.Windows.Forms.Label PeriodicityLabel;
        private System.Windows.Forms.ComboBox PeriodicityComboBox;
        private System.Windows.Forms.Label FirstWeekStartLabel;
        private System.Windows.Forms.ComboBox FirstWeekStartComboBox;
        private System.Windows.Forms.Label FirstDayOfWeekLabel;
        private System.Windows.Forms.ComboBox FirstDayOfWeekComboBox;
        private System.Windows.Forms.Label MonthCloseDayLabel;
        private System.Windows.Forms.ComboBox MonthCloseDayComboBox;
        private System.Windows.Forms.Label RefNoFormatLabel;
        private System.Windows.Forms.TextBox RefNoFormatText;
        private System.Windows.Forms.Button PasswordButton;
        private System.Windows.Forms.Button SpecialPasswordButton;
        private System.Windows.Forms.Button SettingsOKButton;
        private System.Windows.Forms.Button SettingsCancelButton;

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
            this.ProjectTitleLabel = new System.Windows.Forms.Label();
            this.ProjectTitleText = new System.Windows.Forms.TextBox();
            this.OwnerTitleLabel = new System.Windows.Forms.Label();
            this.OwnerTitleText = new System.Windows.Forms.TextBox();
            this.SiteTitleLabel = new System.Windows.Forms.Label();
            this.SiteTitleText = new System.Windows.Forms.TextBox();
            this.PeriodicityLabel = new System.Windows.Forms.Label();
            this.PeriodicityComboBox = new System.Windows.Forms.ComboBox();
            this.FirstWeekStartLabel = new System.Windows.Forms.Label();
            this.FirstWeekStartComboBox = new System.Windows.Forms.ComboBox();
            this.FirstDayOfWeekLabel = new System.Windows.Forms.Label();
            this.FirstDayOfWeekComboBox = new System.Windows.Forms.ComboBox();
            this.MonthCloseDayLabel = new System.Windows.Forms.Label();
            this.MonthCloseDayComboBox = new System.Windows.Forms.ComboBox();
            this.RefNoFormatLabel = new System.Windows.Forms.Label();
            this.RefNoFormatText = new System.Windows.Forms.TextBox();
            this.PasswordButton = new System.Windows.Forms.Button();
            this.SpecialPasswordButton = new System.Windows.Forms.Button();
            this.SettingsOKButton = new System.Windows.Forms.Button();
            this.SettingsCancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ProjectTitleLabel
            // 
            this.ProjectTitleLabel.AutoSize = true;
            this.ProjectTitleLabel.Location = new System.Drawing.Point(12, 19);
            this.ProjectTitleLabel.Name = "ProjectTitleLabel";
            this.ProjectTitleLabel.TabIndex = 0;
            this.ProjectTitleLabel.Text = "Project Title";
            // 
            // ProjectTitleText
            // 
            this.ProjectTitleText.Location = new System.Drawing.Point(150, 16);
            this.ProjectTitleText.Name = "ProjectTitleText";
            this.ProjectTitleText.Size = new System.Drawing.Size(250, 20);
            this.ProjectTitleText.TabIndex = 1;
            // 
            // OwnerTitleLabel
            // 
            this.OwnerTitleLabel.AutoSize = true;
            this.OwnerTitleLabel.Location = new System.Drawing.Point(12, 49);
            this.OwnerTitleLabel.Name = "OwnerTitleLabel";
            this.OwnerTitleLabel.TabIndex = 2;
            this.OwnerTitleLabel.Text = "Owner Title";
            // 
            // OwnerTitleText
            // 
            this.OwnerTitleText.Location = new System.Drawing.Point(150, 46);
            this.OwnerTitleText.Name = "OwnerTitleText";
            this.OwnerTitleText.Size = new System.Drawing.Size(250, 20);
            this.OwnerTitleText.TabIndex = 3;
            // 
            // SiteTitleLabel
            // 
            this.SiteTitleLabel.AutoSize = true;
            this.SiteTitleLabel.Location = new System.Drawing.Point(12, 79);
            this.SiteTitleLabel.Name = "SiteTitleLabel";
            this.SiteTitleLabel.TabIndex = 4;
            this.SiteTitleLabel.Text = "Site Title";
            // 
            // SiteTitleText
            // 
            this.SiteTitleText.Location = new System.Drawing.Point(150, 76);
            this.SiteTitleText.Name = "SiteTitleText";
            this.SiteTitleText.Size = new System.Drawing.Size(250, 20);
            this.SiteTitleText.TabIndex = 5;
            // 
            // PeriodicityLabel
            // 
            this.PeriodicityLabel.AutoSize = true;
            this.PeriodicityLabel.Location = new System.Drawing.Point(12, 109);
            this.PeriodicityLabel.Name = "PeriodicityLabel";
            this.PeriodicityLabel.TabIndex = 6;
            this.PeriodicityLabel.Text = "Periodicity";
            // 
            // PeriodicityComboBox
            // 
            this.PeriodicityComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PeriodicityComboBox.Location = new System.Drawing.Point(150, 106);
            this.PeriodicityComboBox.Name = "PeriodicityComboBox";
            this.PeriodicityComboBox.Size = new System.Drawing.Size(250, 20);
            this.PeriodicityComboBox.TabIndex = 7;
            // 
            // FirstWeekStartLabel
            // 
            this.FirstWeekStartLabel.AutoSize = true;
            this.FirstWeekStartLabel.Location = new System.Drawing.Point(12, 139);
            this.FirstWeekStartLabel.Name = "FirstWeekStartLabel";
            this.FirstWeekStartLabel.TabIndex = 8;
            this.FirstWeekStartLabel.Text = "First Week Start";
            // 
            // FirstWeekStartComboBox
            // 
            this.FirstWeekStartComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FirstWeekStartComboBox.Location = new System.Drawing.Point(150, 136);
            this.FirstWeekStartComboBox.Name = "FirstWeekStartComboBox";
            this.FirstWeekStartComboBox.Size = new System.Drawing.Size(250, 20);
            this.FirstWeekStartComboBox.TabIndex = 9;
            // 
            // FirstDayOfWeekLabel
            // 
            this.FirstDayOfWeekLabel.AutoSize = true;
            this.FirstDayOfWeekLabel.Location = new System.Drawing.Point(12, 169);
            this.FirstDayOfWeekLabel.Name = "FirstDayOfWeekLabel";
            this.FirstDayOfWeekLabel.TabIndex = 10;
            this.FirstDayOfWeekLabel.Text = "First Day of Week";
            // 
            // FirstDayOfWeekComboBox
            // 
            this.FirstDayOfWeekComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FirstDayOfWeekComboBox.Location = new System.Drawing.Point(150, 166);
            this.FirstDayOfWeekComboBox.Name = "FirstDayOfWeekComboBox";
            this.FirstDayOfWeekComboBox.Size = new System.Drawing.Size(250, 20);
            this.FirstDayOfWeekComboBox.TabIndex = 11;
            // 
            // MonthCloseDayLabel
            // 
            this.MonthCloseDayLabel.AutoSize = true;
            this.MonthCloseDayLabel.Location = new System.Drawing.Point(12, 199);
            this.MonthCloseDayLabel.Name = "MonthCloseDayLabel";
            this.MonthCloseDayLabel.TabIndex = 12;
            this.MonthCloseDayLabel.Text = "Month Close Day";
            // 
            // MonthCloseDayComboBox
            // 
            this.MonthCloseDayComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.MonthCloseDayComboBox.Location = new System.Drawing.Point(150, 196);
            this.MonthCloseDayComboBox.Name = "MonthCloseDayComboBox";
            this.MonthCloseDayComboBox.Size = new System.Drawing.Size(250, 20);
            this.MonthCloseDayComboBox.TabIndex = 13;
            // 
            // RefNoFormatLabel
            // 
            this.RefNoFormatLabel.AutoSize = true;
            this.RefNoFormatLabel.Location = new System.Drawing.Point(12, 229);
            this.RefNoFormatLabel.Name = "RefNoFormatLabel";
            this.RefNoFormatLabel.TabIndex = 14;
            this.RefNoFormatLabel.Text = "Ref No Format";
            // 
            // RefNoFormatText
            // 
            this.RefNoFormatText.Location = new System.Drawing.Point(150, 226);
            this.RefNoFormatText.Name = "RefNoFormatText";
            this.RefNoFormatText.Size = new System.Drawing.Size(250, 20);
            this.RefNoFormatText.TabIndex = 15;
            // 
            // PasswordButton
            // 
            this.PasswordButton.Location = new System.Drawing.Point(12, 256);
            this.PasswordButton.Name = "PasswordButton";
            this.PasswordButton.Size = new System.Drawing.Size(190, 27);
            this.PasswordButton.TabIndex = 16;
            this.PasswordButton.Text = "Change Password...";
            this.PasswordButton.UseVisualStyleBackColor = true;
            this.PasswordButton.Click += new System.EventHandler(this.PasswordButton_Click);
            // 
            // SpecialPasswordButton
            // 
            this.SpecialPasswordButton.Location = new System.Drawing.Point(210, 256);
            this.SpecialPasswordButton.Name = "SpecialPasswordButton";
            this.SpecialPasswordButton.Size = new System.Drawing.Size(190, 27);
            this.SpecialPasswordButton.TabIndex = 17;
            this.SpecialPasswordButton.Text = "Change Special Password...";
            this.SpecialPasswordButton.UseVisualStyleBackColor = true;
            this.SpecialPasswordButton.Click += new System.EventHandler(this.SpecialPasswordButton_Click);
            // 
            // SettingsOKButton
            // 
            this.SettingsOKButton.Location = new System.Drawing.Point(118, 300);
            this.SettingsOKButton.Name = "SettingsOKButton";
            this.SettingsOKButton.Size = new System.Drawing.Size(80, 27);
            this.SettingsOKButton.TabIndex = 18;
            this.SettingsOKButton.Text = "OK";
            this.SettingsOKButton.UseVisualStyleBackColor = true;
            this.SettingsOKButton.Click += new System.EventHandler(this.SettingsOKButton_Click);
            // 
            // SettingsCancelButton
            // 
            this.SettingsCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.SettingsCancelButton.Location = new System.Drawing.Point(214, 300);
            this.SettingsCancelButton.Name = "SettingsCancelButton";
            this.SettingsCancelButton.Size = new System.Drawing.Size(80, 27);
            this.SettingsCancelButton.TabIndex = 19;
            this.SettingsCancelButton.Text = "Cancel";
            this.SettingsCancelButton.UseVisualStyleBackColor = true;
            // 
            // SettingsForm
            // 
            this.AcceptButton = this.SettingsOKButton;
            this.CancelButton = this.SettingsCancelButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(412, 340);
            this.Controls.Add(this.SettingsCancelButton);
            this.Controls.Add(this.SettingsOKButton);
            this.Controls.Add(this.SpecialPasswordButton);
            this.Controls.Add(this.PasswordButton);
            this.Controls.Add(this.RefNoFormatText);
            this.Controls.Add(this.RefNoFormatLabel);
            this.Controls.Add(this.MonthCloseDayComboBox);
            this.Controls.Add(this.MonthCloseDayLabel);
            this.Controls.Add(this.FirstDayOfWeekComboBox);
            this.Controls.Add(this.FirstDayOfWeekLabel);
            this.Controls.Add(this.FirstWeekStartComboBox);
            this.Controls.Add(this.FirstWeekStartLabel);
            this.Controls.Add(this.PeriodicityComboBox);
            this.Controls.Add(this.PeriodicityLabel);
            this.Controls.Add(this.SiteTitleText);
            this.Controls.Add(this.SiteTitleLabel);
            this.Controls.Add(this.OwnerTitleText);
            this.Controls.Add(this.OwnerTitleLabel);
            this.Controls.Add(this.ProjectTitleText);
            this.Controls.Add(this.ProjectTitleLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.Load += new System.EventHandler(this.SettingsForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
