/*
 * Shows the audit trail stored in the database as a read-only two-column grid and lets the user
 * empty it. On load the captions are localized, and the form either fills the grid and widens the
 * columns or, with no database connection, shows a message and closes. FillGrid rebuilds the
 * columns and rows from DBHandler.readAuditTrail on each call. SetFont must run after FillGrid
 * because it sizes the columns FillGrid creates.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using static SIR.SIRTypes;

namespace SIR
{

    public partial class AuditTrailForm : Form
    {
        private bool changesExist = false;
        private bool registerChanges;


        public AuditTrailForm()
        {
            InitializeComponent();
        }

        private void FillGrid()
        {
            // Columns are removed as well as rows so that repeated calls, such as after clearing
            // the log, do not add duplicate DateTime and Description columns.
            AuditTrailDataGrid.Rows.Clear();
            AuditTrailDataGrid.Columns.Clear();
            AuditTrailDataGrid.Refresh();

            AuditTrailDataGrid.EnableHeadersVisualStyles = false;
            AuditTrailDataGrid.ColumnHeadersDefaultCellStyle.ForeColor = Color.Blue;
            AuditTrailDataGrid.ColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font(AuditTrailDataGrid.Font, System.Drawing.FontStyle.Bold);

            /* headers */
            AuditTrailDataGrid.Columns.Add("DateTime",Utils.AppLabel("Date/Time", "111"));
            AuditTrailDataGrid.Columns.Add("Description", Utils.AppLabel("Description", "112"));

            /* width */
            AuditTrailDataGrid.Columns["DateTime"].Width = 150;
            AuditTrailDataGrid.Columns["Description"].Width = 500;

            /* fill cells */
            System.Collections.ObjectModel.Collection<AuditTrailType> data = DBHandler.readAuditTrail();
            // Starts at -1 so the first increment gives row 0; i stays equal to the index of the
            // row just added, which lets the cells be set by position and column name.
            int i = -1;
            foreach (AuditTrailType entry in data)
            {
                i++;
                AuditTrailDataGrid.Rows.Add();
                // Short date plus long time, both formatted by the current culture.
                AuditTrailDataGrid.Rows[i].Cells["DateTime"].Value = entry.ActionDateTime.ToShortDateString() + " " + entry.ActionDateTime.ToLongTimeString();
                AuditTrailDataGrid.Rows[i].Cells["Description"].Value = entry.Description;
            }
        }

        void SetFont()
        {
            /* make columns fit header text */
            Utils.SetFont(this);

            // The header style is set again after Utils.SetFont so the bold header font is built
            // from the grid's font as it stands at that point, and the widths below are measured
            // with it.
            AuditTrailDataGrid.EnableHeadersVisualStyles = false;
            AuditTrailDataGrid.ColumnHeadersDefaultCellStyle.ForeColor = Color.Blue;
            AuditTrailDataGrid.ColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font(AuditTrailDataGrid.Font, System.Drawing.FontStyle.Bold);

            foreach (DataGridViewColumn c in AuditTrailDataGrid.Columns)
            {
                int headerWidth = System.Windows.Forms.TextRenderer.MeasureText(c.HeaderText, AuditTrailDataGrid.ColumnHeadersDefaultCellStyle.Font).Width;
                // Only columns narrower than their header grow. For example, if the 150-pixel
                // DateTime header measures 170, the column becomes 180 with the 10-pixel margin.
                if (c.Width < headerWidth)
                {
                    c.Width = headerWidth + 10;
                }
            }
        }

        private void AuditTrailForm_Load(object sender, EventArgs e)
        {
            Text = Utils.AppLabel("User Actions Log", "110");
            AuditTrailCloseButton.Text = Utils.AppLabel("Close", "104");
            ClearAuditTrailButton.Text = Utils.AppLabel("Clear Log", "110a");

            // Without a connection the grid is never filled and the form closes straight after the
            // message.
            if (DBHandler.isConnectedToDB())
            {
                FillGrid();

                SetFont();
            }
            else
            {
                MessageBox.Show(Utils.AppMessage("1"), Properties.Resources.ApplicationTitle);
                Close();
            }
        }

        private void ClearAuditTrailButton_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(Utils.AppMessage("131"),Utils.AppMessage("SIR"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // After a Yes answer the grid is reloaded from the database, so it shows whatever
                // the table holds after clearing. Column widths return to the fixed 150 and 500
                // from FillGrid.
                DBHandler.clearAuditTrail(true);
                FillGrid();
            }
        }
    }
}
