namespace SIR
{
    partial class ActionByForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            { var resources = new System.ComponentModel.ComponentResourceManager(typeof(ActionByForm)); 
                this.ActionByDataGrid = new System.Windows.Forms.DataGridView();
                this.ActionByCloseButton = new System.Windows.Forms.Button();
                ((System.ComponentModel.ISupportInitialize)(this.ActionByDataGrid)).BeginInit();
                this.SuspendLayout();

                // ActionByDataGrid
                this.ActionByDataGrid.AllowUserToOrderColumns = true;
                this.ActionByDataGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
                this.ActionByDataGrid.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
                this.ActionByDataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
                this.ActionByDataGrid.Location = new System.Drawing.Point(3, 2);
                this.ActionByDataGrid.Name = "ActionByDataGrid";
                this.ActionByDataGrid.Size = new System.Drawing.Size(638, 210);
                this.ActionByDataGrid.TabIndex = 0;
                this.ActionByDataGrid.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.DataGridView_CellBeginEdit);
                this.ActionByDataGrid.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.DataGridView_CellMouseDown);
                this.ActionByDataGrid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridView_CellValueChanged);
                this.ActionByDataGrid.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.DataGridView_UserDeletingRow);

                // ActionByCloseButton
                this.ActionByCloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
                this.ActionByCloseButton.AutoSize = true;
                this.ActionByCloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                this.ActionByCloseButton.Location = new System.Drawing.Point(247, 220);
                this.ActionByCloseButton.Name = "ActionByCloseButton";
                this.ActionByCloseButton.Size = new System.Drawing.Size(118, 29);
                this.ActionByCloseButton.TabIndex = 5;
                this.ActionByCloseButton.Text = "Close";
                this.ActionByCloseButton.UseVisualStyleBackColor = true;

                // ActionByForm
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.ClientSize = new System.Drawing.Size(644, 261);
                this.Controls.Add(this.ActionByCloseButton);
                this.Controls.Add(this.ActionByDataGrid);
                this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
                this.Name = "ActionByForm";
                this.Text = "ActionBy";
                this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ActionByForm_FormClosing);
                this.Load += new System.EventHandler(this.ActionBy_Load);
                ((System.ComponentModel.ISupportInitialize)(this.ActionByDataGrid)).EndInit();
                this.ResumeLayout(false);
                this.PerformLayout(); }
        }

        #endregion

        private System.Windows.Forms.DataGridView ActionByDataGrid;
        private System.Windows.Forms.Button ActionByCloseButton;
    }
}
