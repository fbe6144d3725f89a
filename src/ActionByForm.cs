/*
 * Shows the action-by records from the database in an editable grid and writes each change back at
 * once. Typing a name into a new row inserts it, editing a saved row updates it, and a row is
 * deleted through the Delete key or the right-click menu after an in-use check and a confirmation.
 * ActionBy_Load runs FillGrid before SetFont, because SetFont sizes the columns that FillGrid
 * creates. The hidden Id and LastModified columns hold each record's key and stamp, and a null
 * LastModified marks a row not yet saved. The shared registerChanges flag keeps the code's own
 * cell writes from re-entering the save logic.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using static SIR.SIRTypes;

namespace SIR
{
    public partial class ActionByForm : Form
    {
        /// <summary>
        /// While false, CellBeginEdit and CellValueChanged do nothing. Each return path of
        /// CellValueChanged that clears it sets it back to true.
        /// </summary>
        bool registerChanges;
        /// <summary>
        /// Cell text when editing began, used to revert a rejected edit; after a successful save it
        /// becomes the saved name.
        /// </summary>
        string origCellValue = "";
        /// <summary>
        /// The grid's right-click menu, kept so that it is disposed when the next one is made.
        /// </summary>
        ContextMenuStrip gridMenu;

        public ActionByForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Rebuilds the grid from scratch: one visible Name column, hidden Id and LastModified
        /// columns, then one row per record from readActionBy. It also runs after an
        /// UpdatedByOtherUser result, so local values are replaced by what the database holds.
        /// </summary>
        private void FillGrid()
        {
            // rebuild display table
            ActionByDataGrid.Rows.Clear();
            ActionByDataGrid.Columns.Clear();
            ActionByDataGrid.Refresh();

            ActionByDataGrid.Columns.Add("Name", Utils.AppLabel("Name", "211"));
            ActionByDataGrid.Columns.Add("Id", "Id");
            ActionByDataGrid.Columns["Id"].Visible = false;

            ActionByDataGrid.Columns.Add("LastModified", "LastModified");
            ActionByDataGrid.Columns["LastModified"].Visible = false;

            ActionByDataGrid.Columns[0].Width = 400;

            // The form is 500 wide unless the working area minus 400 is not larger. For example, a
            // 800-pixel working area gives a width of 400, and the button's Left is then 400/2 -
            // 50 = 150.
            int desiredWidth = 500;
            if (desiredWidth < Screen.PrimaryScreen.WorkingArea.Width - 400)
            {
                Width = desiredWidth;
            }
            else
            {
                Width = Screen.PrimaryScreen.WorkingArea.Width - 400;
            }
            ActionByCloseButton.Left = (Width / 2) - 50;
            Height = 400;
            StartPosition = FormStartPosition.CenterParent;

            registerChanges = false; // ne pas enregistrer les modifications dues à l'initialisation de la grille

            Collection<ActionByType> actionByType = DBHandler.readActionBy("", "");
            // After Rows.Clear the nth added row has index n-1, so i always points at the row just
            // added.
            int i = -1;
            foreach (ActionByType src in actionByType)
            {
                i++;
                ActionByDataGrid.Rows.Add();
                ActionByDataGrid.Rows[i].Cells["Id"].Value = src.Id;
                ActionByDataGrid.Rows[i].Cells["Name"].Value = src.Name;
                // A non-null LastModified is what later marks the row as saved. It is stored as
                // text here and parsed back with Convert.ToInt32 on update and delete.
                ActionByDataGrid.Rows[i].Cells["LastModified"].Value = src.LastModified.ToString();
            }

            registerChanges = true;
        }

        /// <summary>
        /// Makes headers bold and blue, then widens any column narrower than its header text to
        /// that text's width plus 10. For example, a header measuring 420 on a 400-wide column
        /// gives 430; hidden columns are checked too.
        /// </summary>
        private void SetFont()
        {
            Utils.SetFont(this);

            ActionByDataGrid.EnableHeadersVisualStyles = false;
            ActionByDataGrid.ColumnHeadersDefaultCellStyle.ForeColor = Color.Blue;
            ActionByDataGrid.ColumnHeadersDefaultCellStyle.Font = new Font(ActionByDataGrid.Font, FontStyle.Bold);
            foreach (DataGridViewColumn col in ActionByDataGrid.Columns)
            {
                float w = TextRenderer.MeasureText(col.HeaderText, ActionByDataGrid.ColumnHeadersDefaultCellStyle.Font).Width;
                if (col.Width < w)
                {
                    col.Width = (int)w + 10;
                }
            }
        }

        private void SetLabels()
        {
            Text = Utils.AppLabel("ActionBy", "23");
            ActionByCloseButton.Text = Utils.AppLabel("Close", "104");
        }

        /// <summary>
        /// Without a database connection the form shows a message and closes before any grid is
        /// built.
        /// </summary>
        private void ActionBy_Load(object sender, EventArgs e)
        {
            if (DBHandler.isConnectedToDB())
            {
                FillGrid();
                SetLabels();
                SetFont();
            }
            else
            {
                MessageBox.Show(Utils.AppMessage("1"), SIR.Properties.Resources.ApplicationTitle);
                Close();
            }
        }

        /// <summary>
        /// Keeps the pre-edit text so CellValueChanged can put it back; a null value is kept as "".
        /// </summary>
        private void DataGridView_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (registerChanges)
            {
                DataGridView grid = (DataGridView)sender;
                origCellValue = grid[e.ColumnIndex, e.RowIndex].Value == null ? "" : grid[e.ColumnIndex, e.RowIndex].Value.ToString();
            }
        }

        /// <summary>
        /// Saves one edited cell. The flag is cleared first so that writing Id, LastModified or a
        /// reverted value into the grid does not call this handler again.
        /// </summary>
        private void DataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (registerChanges)
            {
                registerChanges = false; // ne pas enregistrer les modifications ci-dessous
                DataGridView grid = (DataGridView)sender;
                // The edited value, not Value: under Mono the row being added still reads empty
                // while the name typed into it is committed.
                string actionBy = grid[e.ColumnIndex, e.RowIndex].EditedFormattedValue == null ? "" : grid[e.ColumnIndex, e.RowIndex].EditedFormattedValue.ToString();

                // Only a non-empty Name (column 0) is checked. It is compared by exact,
                // case-sensitive text against every other row's Name, and a match reverts the cell
                // without any database call.
                if (e.ColumnIndex == 0 && !actionBy.Equals(""))
                {
                    // vérifier qu'il n'y a pas déjà 1 nom identique
                    for (int i = 0; i < grid.RowCount; i++)
                    {
                        if (i != e.RowIndex && grid.Rows[i].Cells["Name"].Value != null && grid.Rows[i].Cells["Name"].Value.ToString() == actionBy)
                        {
                            MessageBox.Show(string.Format(Utils.AppMessage("33"), actionBy), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            grid[e.ColumnIndex, e.RowIndex].Value = origCellValue;
                            registerChanges = true;
                            return;
                        }
                    }
                }

                // A row with no LastModified has never been saved, so an edit of its Name inserts
                // it. An empty name is refused with a message but not reverted.
                if (grid.Rows[e.RowIndex].Cells["LastModified"].Value == null)
                {
                    // la ligne est du nouveau : enregistrement de l'acteur
                    if (e.ColumnIndex == 0)
                    {
                        if (actionBy.Equals(""))
                        {
                            MessageBox.Show(Utils.AppMessage("71"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            registerChanges = true;
                            return;
                        }

                        int recId;
                        int lastModified;
                        // On success the new Id and stamp are stored in the row, so later edits
                        // take the update branch. Results other than Successful and Unsuccessful
                        // leave the row as it is.
                        switch (DBHandler.insertActionBy(actionBy, out recId, out lastModified))
                        {
                            case SIRTypes.RecordUpdateStateType.Successful:
                                grid.Rows[e.RowIndex].Cells["Id"].Value = recId;
                                grid.Rows[e.RowIndex].Cells["LastModified"].Value = lastModified;
                                origCellValue = actionBy;
                                break;
                            case SIRTypes.RecordUpdateStateType.Unsuccessful:
                                MessageBox.Show(Utils.AppMessage("34"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                grid[e.ColumnIndex, e.RowIndex].Value = origCellValue;
                                break;
                            default:
                                break;
                        }
                    }
                }
                else
                {
                    // mise à jour de l'acteur
                    if (grid.Rows[e.RowIndex].Cells["Name"].Value != null && !grid.Rows[e.RowIndex].Cells["Name"].Value.ToString().Equals(""))
                    {
                        int lastModified;
                        switch (DBHandler.updateActionBy(new ActionByType((int)grid.Rows[e.RowIndex].Cells["Id"].Value, grid.Rows[e.RowIndex].Cells["Name"].Value.ToString(), Convert.ToInt32(grid.Rows[e.RowIndex].Cells["LastModified"].Value)), out lastModified))
                        {
                            case SIRTypes.RecordUpdateStateType.Successful:
                                grid.Rows[e.RowIndex].Cells["LastModified"].Value = lastModified;
                                origCellValue = actionBy;
                                break;
                            case SIRTypes.RecordUpdateStateType.Unsuccessful:
                                MessageBox.Show(Utils.AppMessage("34"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                grid[e.ColumnIndex, e.RowIndex].Value = origCellValue;
                                break;
                            case SIRTypes.RecordUpdateStateType.UpdatedByOtherUser:
                                MessageBox.Show(Utils.AppMessage("24"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                FillGrid();
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        // An emptied name on a saved row is refused; the cell is reverted only
                        // when the edited column is Name.
                        MessageBox.Show(Utils.AppMessage("71"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        if (e.ColumnIndex == 0)
                        {
                            grid[e.ColumnIndex, e.RowIndex].Value = origCellValue;
                        }
                        registerChanges = true;
                        return;
                    }
                }
                registerChanges = true;
            }
        }

        /// <summary>
        /// Moving focus to the button takes it off the grid, so a cell still being edited is ended
        /// before the form closes.
        /// </summary>
        private void ActionByForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            ActionByCloseButton.Focus();
        }

        /// <summary>
        /// Returns true only when the database delete succeeds, and never removes the row itself:
        /// the grid removes it after UserDeletingRow, and MenuDeleteHandler removes it directly. A
        /// row with no Id has never been saved and always yields false. An in-use record or a
        /// declined confirmation also yields false.
        /// </summary>
        bool DeleteRow(DataGridView dg, int curRow)
        {
            bool result = true;
            DataGridViewRow curDispRow = dg.Rows[curRow];
            if (curDispRow.Cells["Id"].Value != null)
            {
                int actionById = (int)curDispRow.Cells["Id"].Value;
                // Vérifier s'il existe des anomalies associées avant de supprimer et sortir si le résultat de la requête est non nul
                if (DBHandler.actionByIsUsed(actionById))
                {
                    MessageBox.Show(DBHandler.getLastErrorMessage(), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return false;
                }

                // Confirmation de suppression
                if (MessageBox.Show(Utils.AppMessage("30"), Utils.AppMessage("SIR"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Only the Id and stamp matter to the delete, so the name is passed empty.
                    // UpdatedByOtherUser reloads the grid and still reports failure.
                    switch (DBHandler.deleteActionBy(new ActionByType(actionById, "", Convert.ToInt32(curDispRow.Cells["LastModified"].Value))))
                    {
                        case SIRTypes.RecordUpdateStateType.Unsuccessful:
                            MessageBox.Show(Utils.AppMessage("31"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            result = false;
                            break;
                        case SIRTypes.RecordUpdateStateType.CannotDelete:
                            MessageBox.Show(DBHandler.getLastErrorMessage(), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            result = false;
                            break;
                        case SIRTypes.RecordUpdateStateType.UpdatedByOtherUser:
                            MessageBox.Show(Utils.AppMessage("24"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            result = false;
                            FillGrid();
                            break;
                        case SIRTypes.RecordUpdateStateType.Successful:
                            break;
                    }
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Cancelling keeps the row in the grid whenever the database delete did not happen.
        /// </summary>
        private void DataGridView_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            DataGridView dg = (DataGridView)sender;
            e.Cancel = !DeleteRow(dg, e.Row.Index);
        }

        private void MenuDeleteHandler(object sender, EventArgs e)
        {
            DataGridView dg = ActionByDataGrid;
            // Under Mono a right-click on the current cell puts it in edit mode. The edit is
            // cancelled first, or removing the row would commit it as an update of the row just
            // deleted.
            dg.CancelEdit();
            // A right-clicked saved row that is current but not selected is selected here, so the
            // loop below treats it as the target.
            if (dg.SelectedRows.Count == 0 && dg.CurrentRow != null && dg.CurrentRow.Cells["Id"].Value != null)
            {
                // la ligne courante n'est pas sélectionnée, mais elle a été cliquée avec le bouton droit de la souris
                dg.CurrentRow.Selected = true;
            }

            if (dg.SelectedRows.Count > 0)
            {
                DataGridViewSelectedRowCollection rows = dg.SelectedRows;
                for (int i = 0; i < rows.Count; i++)
                {
                    // Rows with no Id were never saved and are skipped; each other row is removed
                    // from the grid only after its delete succeeds.
                    if (rows[i].Index > -1 && rows[i].Cells["Id"].Value != null)
                    {
                        if (DeleteRow(dg, rows[i].Index))
                        {
                            dg.Rows.Remove(dg.Rows[rows[i].Index]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Acts only on a right-click over a data row, not over the column headers (RowIndex -1).
        /// </summary>
        private void DataGridView_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridView dg = (DataGridView)sender;
            if (e.RowIndex != -1 && e.Button == MouseButtons.Right)
            {
                // sélectionner la cellule pour indiquer à l'utilisateur de la manipulation qui va être faite
                int colIndex = e.ColumnIndex == -1 ? 0 : e.ColumnIndex; // on peut cliquer avec la souris à droite d'une ligne : pas de n° de colonne...
                // The current cell moves only when no row is selected, so an existing row
                // selection stays the delete target.
                if (dg.SelectedRows.Count == 0)
                {
                    dg.CurrentCell = dg.Rows[e.RowIndex].Cells[colIndex];
                }

                Point p = dg.PointToClient(System.Windows.Forms.Cursor.Position);
                // Each right-click builds a new menu, and the previous one is disposed first. The
                // menu is shown at the cursor position in grid coordinates.
                if (gridMenu != null) gridMenu.Dispose();
                ContextMenuStrip m = gridMenu = new ContextMenuStrip();
                m.Items.Add(new ToolStripMenuItem(Utils.AppLabel("Delete", "136"), null, MenuDeleteHandler));

                m.Show(dg, p);
            }
        }
    }
}
