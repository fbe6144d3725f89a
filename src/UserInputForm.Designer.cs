namespace SIR
{
    partial class UserInputForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button CloseButton;
        public RichTextBoxExtended.RichTextBoxExtended FindingRichTextBoxExtended;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserInputForm));
            this.CloseButton = new System.Windows.Forms.Button();
            this.FindingRichTextBoxExtended = new RichTextBoxExtended.RichTextBoxExtended();
            this.SuspendLayout();
            // 
            // CloseButton
            // 
            this.CloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.CloseButton.AutoSize = true;
            this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.CloseButton.Location = new System.Drawing.Point(204, 269);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(118, 29);
            this.CloseButton.TabIndex = 5;
            this.CloseButton.Text = "Close";
            this.CloseButton.UseVisualStyleBackColor = true;
            // 
            // FindingRichTextBoxExtended
            // 
            this.FindingRichTextBoxExtended.AcceptsTab = false;
            this.FindingRichTextBoxExtended.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.FindingRichTextBoxExtended.AutoWordSelection = true;
            this.FindingRichTextBoxExtended.DetectURLs = true;
            this.FindingRichTextBoxExtended.Location = new System.Drawing.Point(0, 0);
            this.FindingRichTextBoxExtended.Name = "FindingRichTextBoxExtended";
            this.FindingRichTextBoxExtended.ReadOnly = false;
            // 
            // 
            // 
            this.FindingRichTextBoxExtended.RichTextBox.AutoWordSelection = true;
            this.FindingRichTextBoxExtended.RichTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FindingRichTextBoxExtended.RichTextBox.Location = new System.Drawing.Point(0, 26);
            this.FindingRichTextBoxExtended.RichTextBox.Name = "rtb1";
            this.FindingRichTextBoxExtended.RichTextBox.Size = new System.Drawing.Size(565, 235);
            this.FindingRichTextBoxExtended.RichTextBox.TabIndex = 1;
            this.FindingRichTextBoxExtended.ShowBold = true;
            this.FindingRichTextBoxExtended.ShowCenterJustify = true;
            this.FindingRichTextBoxExtended.ShowColors = true;
            this.FindingRichTextBoxExtended.ShowCopy = true;
            this.FindingRichTextBoxExtended.ShowCut = true;
            this.FindingRichTextBoxExtended.ShowFont = true;
            this.FindingRichTextBoxExtended.ShowFontSize = true;
            this.FindingRichTextBoxExtended.ShowItalic = true;
            this.FindingRichTextBoxExtended.ShowLeftJustify = true;
            this.FindingRichTextBoxExtended.ShowOpen = false;
            this.FindingRichTextBoxExtended.ShowPaste = true;
            this.FindingRichTextBoxExtended.ShowRedo = true;
            this.FindingRichTextBoxExtended.ShowRightJustify = true;
            this.FindingRichTextBoxExtended.ShowSave = false;
            this.FindingRichTextBoxExtended.ShowStamp = false;
            this.FindingRichTextBoxExtended.ShowStrikeout = true;
            this.FindingRichTextBoxExtended.ShowToolBarText = false;
            this.FindingRichTextBoxExtended.ShowUnderline = true;
            this.FindingRichTextBoxExtended.ShowUndo = true;
            this.FindingRichTextBoxExtended.Size = new System.Drawing.Size(565, 261);
            this.FindingRichTextBoxExtended.StampAction = RichTextBoxExtended.StampActions.EditedBy;
            this.FindingRichTextBoxExtended.StampColor = System.Drawing.Color.Blue;
            this.FindingRichTextBoxExtended.TabIndex = 33;
            // 
            // 
            // 
            this.FindingRichTextBoxExtended.Toolbar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.FindingRichTextBoxExtended.Toolbar.ButtonSize = new System.Drawing.Size(16, 16);
            this.FindingRichTextBoxExtended.Toolbar.Divider = false;
            this.FindingRichTextBoxExtended.Toolbar.DropDownArrows = true;
            this.FindingRichTextBoxExtended.Toolbar.Location = new System.Drawing.Point(0, 0);
            this.FindingRichTextBoxExtended.Toolbar.Name = "tb1";
            this.FindingRichTextBoxExtended.Toolbar.ShowToolTips = true;
            this.FindingRichTextBoxExtended.Toolbar.Size = new System.Drawing.Size(565, 26);
            this.FindingRichTextBoxExtended.Toolbar.TabIndex = 0;
            // 
            // UserInputForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(565, 308);
            this.Controls.Add(this.FindingRichTextBoxExtended);
            this.Controls.Add(this.CloseButton);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "UserInputForm";
            this.ShowInTaskbar = false;
            this.Text = "Finding";
            this.Load += new System.EventHandler(this.UserInputForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.UserInputForm_KeyDown);
            this.Resize += new System.EventHandler(this.UserInputForm_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
