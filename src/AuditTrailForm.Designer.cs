namespace SIR
{
    partial class AuditTrailForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.DataGridView AuditTrailDataGrid;
        private System.Windows.Forms.Button AuditTrailCloseButton;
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
            this.AuditTrailDataGrid = new System.Windows.Forms.DataGridView();
            this.AuditTrailCloseButton = new System.Windows.Forms.Button();
            this.ClearAuditTrailButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.AuditTrailDataGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // AuditTrailDataGrid
            // 
            this.AuditTrailDataGrid.AllowUserToOrderColumns = true;
            this.AuditTrailDataGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.AuditTrailDataGrid.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.AuditTrailDataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.AuditTrailDataGrid.Location = new System.Drawing.Point(3, 9);
            this.AuditTrailDataGrid.Name = "AuditTrailDataGrid";
            this.AuditTrailDataGrid.ReadOnly = true;
            this.AuditTrailDataGrid.Size = new System.Drawing.Size(804, 286);
            this.AuditTrailDataGrid.TabIndex = 0;
            // 
            // AuditTrailCloseButton
            // 
            this.AuditTrailCloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.AuditTrailCloseButton.AutoSize = true;
            this.AuditTrailCloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.AuditTrailCloseButton.Location = new System.Drawing.Point(235, 306);
            this.AuditTrailCloseButton.Name = "AuditTrailCloseButton";
            this.AuditTrailCloseButton.Size = new System.Drawing.Size(118, 29);
            this.AuditTrailCloseButton.TabIndex = 5;
            this.AuditTrailCloseButton.Text = "Close";
            this.AuditTrailCloseButton.UseVisualStyleBackColor = true;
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
            this.Controls.Add(this.AuditTrailCloseButton);
            this.Controls.Add(this.AuditTrailDataGrid);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AuditTrailForm";
            this.Text = "User Actions Log";
            this.Load += new System.EventHandler(this.AuditTrailForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.AuditTrailDataGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
