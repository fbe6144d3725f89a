namespace SIR
{
    partial class AuditTrailForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.DataGridView UsersDataGrid;
        private System.Windows.Forms.Button UsersCloseButton;
        private System.Windows.Forms.Button ClearAuditTrailButton;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AuditTrailForm));
            this.UsersDataGrid = new System.Windows.Forms.DataGridView();
            this.UsersCloseButton = new System.Windows.Forms.Button();
            this.ClearAuditTrailButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.UsersDataGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // UsersDataGrid
            // 
            this.UsersDataGrid.AllowUserToOrderColumns = true;
            this.UsersDataGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.UsersDataGrid.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.UsersDataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.UsersDataGrid.Location = new System.Drawing.Point(3, 9);
            this.UsersDataGrid.Name = "UsersDataGrid";
            this.UsersDataGrid.ReadOnly = true;
            this.UsersDataGrid.Size = new System.Drawing.Size(804, 286);
            this.UsersDataGrid.TabIndex = 0;
            // 
            // UsersCloseButton
            // 
            this.UsersCloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.UsersCloseButton.AutoSize = true;
            this.UsersCloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.UsersCloseButton.Location = new System.Drawing.Point(235, 306);
            this.UsersCloseButton.Name = "UsersCloseButton";
            this.UsersCloseButton.Size = new System.Drawing.Size(118, 29);
            this.UsersCloseButton.TabIndex = 5;
            this.UsersCloseButton.Text = "Close";
            this.UsersCloseButton.UseVisualStyleBackColor = true;
            // 
            // ClearAuditTrailButton
            // 
            this.ClearAuditTrailButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ClearAuditTrailButton.AutoSize = true;
            this.ClearAuditTrailButton.Location = new System.Drawing.Point(434, 306);
            this.ClearAuditTrailButton.Name = "ClearAuditTrailButton";
            this.ClearAuditTrailButton.Size = new System.Drawing.Size(118, 29);
            this.ClearAuditTrailButton.TabIndex = 6;
            this.ClearAuditTrailButton.Text = "Clear Log";
            this.ClearAuditTrailButton.UseVisualStyleBackColor = true;
            this.ClearAuditTrailButton.Click += new System.EventHandler(this.ClearAuditTrailButton_Click);
            // 
            // AuditTrailForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(810, 347);
            this.Controls.Add(this.ClearAuditTrailButton);
            this.Controls.Add(this.UsersCloseButton);
            this.Controls.Add(this.UsersDataGrid);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AuditTrailForm";
            this.Text = "User Actions Log";
            this.Load += new System.EventHandler(this.AuditTrailForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.UsersDataGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
