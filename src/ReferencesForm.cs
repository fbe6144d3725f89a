/*
 * Shows the references stored in the database in a grid where they can be added, edited and
 * deleted, with one attached file per reference, and moves all of them in and out as a zip holding
 * a References.xlsx workbook plus the attached files. Load checks the connection, FillGrid builds
 * the columns and rows from DBHandler.readReferences, and most database writes go through
 * CellValueChanged. That handler inserts a row whose hidden LastModified cell is still null and
 * updates any other row. The registerChanges flag keeps writes made by the code itself from
 * reaching the database, and origCellValue, saved in CellBeginEdit, is what a failed write puts
 * back. Import sets cells and ends the edit so that CellValueChanged does its inserts and updates.
 * Three small buttons laid over the file column of the hovered row hold that row's index in their
 * Tag for the open, attach and remove handlers.
 */
using System;
using System.Windows.Forms;

using System.Drawing;
using System.IO;
using System.IO.Packaging;

namespace SIR
{
	public class ReferencesForm: Form
	{
		/// <summary>
		/// Gate read by CellBeginEdit and CellValueChanged. It is false while FillGrid loads rows
		/// and while CellValueChanged writes cells itself, so those writes do not call the database
		/// again. Each normal exit of CellValueChanged sets it back to true.
		/// </summary>
		private bool registerChanges;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.DataGridView ReferencesDataGrid;
		private System.Windows.Forms.Button ReferencesCloseButton;
		private System.Windows.Forms.Button FileRemoveButton;
		private System.Windows.Forms.Button FileAttachButton;
		private System.Windows.Forms.Button FileOpenButton;
		private System.Windows.Forms.Button ExportButton;
		private System.Windows.Forms.Button ImportButton;
		/// <summary>
		/// Image 0 goes on the open button, 1 on the attach button and 2 on the remove button,
		/// matching the key names set in InitializeComponent.
		/// </summary>
		private System.Windows.Forms.ImageList LinkedFileImageList;
		
		/// <summary>
		/// Only builds the controls; the grid is filled in the Load handler.
		/// </summary>
		public ReferencesForm()
		{
			InitializeComponent();
		}

		
		/// <summary>
		/// Clears and rebuilds every column and row, so it can run again at any time. It runs on
		/// load and whenever an update or delete reports that the row was changed by another user.
		/// Rows are found by the column names set here. The hidden Id and LastModified columns hold
		/// the record's key and the version value passed back on each update and delete.
		/// </summary>
		private void FillGrid()
		{
			ReferencesDataGrid.Rows.Clear();
			ReferencesDataGrid.Columns.Clear();
			ReferencesDataGrid.Refresh();			

			// Column order counts: the widths below are set by index, CellValueChanged treats
			// column 0 as the code column, and CellMouseMove treats column 2 as the file column.
			ReferencesDataGrid.Columns.Add("ReferenceCode", Utils.AppLabel("Reference Id", "212"));
			ReferencesDataGrid.Columns.Add("Description", Utils.AppLabel("Description", "213"));
			ReferencesDataGrid.Columns.Add("AttachedFileName", Utils.AppLabel("File", "213i"));
			// The file name can't be typed in; only the attach and remove buttons and the import
			// change it.
			ReferencesDataGrid.Columns["AttachedFileName"].ReadOnly=true;
			
			ReferencesDataGrid.Columns.Add("Id", "Id");
			ReferencesDataGrid.Columns["Id"].Visible = false;
			
			ReferencesDataGrid.Columns.Add("LastModified", "LastModified");
			ReferencesDataGrid.Columns["LastModified"].Visible = false;
					
			// Size the data columns		
			ReferencesDataGrid.Columns[0].Width = 200;
			ReferencesDataGrid.Columns[1].Width = 400;
			ReferencesDataGrid.Columns[2].Width = 100;
			
			// The form is 800 wide unless the working area is narrower than 1200. For a working
			// area of 1024 the width is 1024 - 400 = 624.
			int widthNeeded = 800;
			if (widthNeeded < (Screen.PrimaryScreen.WorkingArea.Width - 400))
			{
				Width = widthNeeded;
			}
			else
			{
				Width = Screen.PrimaryScreen.WorkingArea.Width - 400;
			}
			Height = 400;
			StartPosition = FormStartPosition.CenterParent;


			// Off while loading, so the cell writes below do not fire updates through
			// CellValueChanged.
			registerChanges = false;			
			System.Collections.ObjectModel.Collection<SIRTypes.ReferenceType> refs = DBHandler.readReferences("");
			// Starts at -1 so that the first row is 0. Rows.Add puts each row in front of the
			// grid's blank new-row entry, so the added row's index equals rIndex.
			int rIndex = -1;
			
			foreach(SIRTypes.ReferenceType aRef in refs)
			{
				rIndex++;
				ReferencesDataGrid.Rows.Add();
				ReferencesDataGrid.Rows[rIndex].Cells["Id"].Value = aRef.Id;
				ReferencesDataGrid.Rows[rIndex].Cells["ReferenceCode"].Value = aRef.ReferenceCode;
				ReferencesDataGrid.Rows[rIndex].Cells["Description"].Value = aRef.Description;
				ReferencesDataGrid.Rows[rIndex].Cells["AttachedFileName"].Value = aRef.AttachedFileName;
				// A null LastModified marks a row that is not yet in the database. This cell is
				// written here as a string and as an int elsewhere; readers pass it through
				// Convert.ToInt32, which takes both.
				ReferencesDataGrid.Rows[rIndex].Cells["LastModified"].Value = aRef.LastModified.ToString();
			}
			registerChanges = true;
			
		}

		/// <summary>
		/// Applies the app font, draws bold blue headers, widens columns too narrow for their
		/// header, and centres the three bottom buttons. It must run after FillGrid, which makes
		/// the columns and sets the form Width. It must also run after SetLabels, which sets the
		/// auto-sized Close button's text.
		/// </summary>
		private void SetFont()
		{
			Utils.SetFont(this);			
			
			ReferencesDataGrid.EnableHeadersVisualStyles = false;
			ReferencesDataGrid.ColumnHeadersDefaultCellStyle.ForeColor = Color.Blue;
			ReferencesDataGrid.ColumnHeadersDefaultCellStyle.Font =
					new Font(ReferencesDataGrid.Font, FontStyle.Bold);

			foreach(DataGridViewColumn col in ReferencesDataGrid.Columns)
			{
				float textWidth = TextRenderer.MeasureText(col.HeaderText, ReferencesDataGrid.ColumnHeadersDefaultCellStyle.Font).Width;
				// A header that measures 120 px in a 100 px column makes the column 130 px wide.
				if (col.Width < textWidth)
				{
					col.Width = ((int)textWidth) + 10;
				}
			}
			
			
			int buttonDisplacement = 0;
			// Centres the three buttons with 6 px gaps between them. With a width of 800 and
			// buttons of 118 px, (800 - 118 - 6 - 118 - 6 - 118) / 2 = 217. A form too narrow for
			// the buttons gives 0 or less, which becomes 5.
			buttonDisplacement = (Width - ExportButton.Width - 6 - ImportButton.Width - 6 - ReferencesCloseButton.Width) / 2;			
			if (buttonDisplacement <= 0)
			{
				buttonDisplacement = 5;
			}
			ExportButton.Left = buttonDisplacement;
			// The gap of 6 passed to PlaceRight is the same gap subtracted twice in the sum above.
			Utils.PlaceRight(ImportButton, ExportButton, 6, true, false);
			Utils.PlaceRight(ReferencesCloseButton, ImportButton, 6, true, false);

		}
		
		/// <summary>
		/// Sets the window title and the Close text from application labels, and the Export and
		/// Import tooltips from two label codes each.
		/// </summary>
		private void SetLabels()
		{
			Text = Utils.AppLabel("References", "21");

			ReferencesCloseButton.Text = Utils.AppLabel("Close", "104");

			Utils.SetText(toolTip1, ExportButton, "213a", "213b");
			Utils.SetText(toolTip1, ImportButton, "213c", "213d");
		}
		
		/// <summary>
		/// Without a database connection it shows a message and closes the form before the grid is
		/// filled. The button images are set in both cases.
		/// </summary>
		void ReferencesForm_Load(object sender, EventArgs e)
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


			FileOpenButton.BackgroundImage = LinkedFileImageList.Images[0];
			FileRemoveButton.BackgroundImage = LinkedFileImageList.Images[2];
			FileAttachButton.BackgroundImage = LinkedFileImageList.Images[1];
		}
		
		/// <summary>
		/// The cell's text when its edit began, with "" for null. A failed insert or update and a
		/// duplicate code put it back; a successful write replaces it.
		/// </summary>
		private string origCellValue="";
		/// <summary>
		/// Holds the Export and Import tooltips and the attach button's tooltip, which
		/// CellMouseMove switches between attach and replace.
		/// </summary>
		private ToolTip toolTip1 = new ToolTip();
		/// <summary>
		/// The grid's right-click menu, kept so that it is disposed when the next one is made.
		/// </summary>
		private ContextMenuStrip gridMenu;
		/// <summary>
		/// Records the value the cell held before the edit, so CellValueChanged can restore it if
		/// the write is refused.
		/// </summary>
		private void DataGridView_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			if (registerChanges)
			{
				DataGridView dg = (DataGridView)sender;
				
				if (dg[e.ColumnIndex, e.RowIndex].Value == null)
				{
					origCellValue = "";
				}
				else
				{
					origCellValue = dg[e.ColumnIndex, e.RowIndex].Value.ToString();
				}
			}
		}
		
		/// <summary>
		/// Runs for every cell change, whether the user or the code made it. It first looks for a
		/// duplicate code in column 0. A row with no LastModified is then inserted, once its code
		/// column is set, and any other row is updated. Each path writes the result, or the
		/// restored old value, back into the grid.
		/// </summary>
		private void DataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			if (registerChanges)
			{
				registerChanges = false;
				DataGridView dg = (DataGridView)sender;
				
				// The edited value, not Value: under Mono the row being added still reads empty
				// while the code typed into it is committed.
				string cellValue = "";
				if (dg[e.ColumnIndex, e.RowIndex].EditedFormattedValue != null)
				{
					cellValue = dg[e.ColumnIndex, e.RowIndex].EditedFormattedValue.ToString();
				}
				
				if (e.ColumnIndex == 0 && !cellValue.Equals(""))
				{
					// The new code is compared as exact text with the code of every other row. If
					// rows hold "A1" and "B2" and "A1" is typed into a third row, the third row
					// gets its old value back.
					foreach(DataGridViewRow row in dg.Rows)
					{
						if (row.Index != e.RowIndex && row.Cells["ReferenceCode"].Value != null &&
						    row.Cells["ReferenceCode"].Value.ToString() == cellValue)
						{
							MessageBox.Show(
								string.Format(Utils.AppMessage("38"), cellValue),
								Utils.AppMessage("SIR") ,
								MessageBoxButtons.OK,
								MessageBoxIcon.Error);
							// This write fires CellValueChanged again, but registerChanges is
							// false, so it stops at the first check.
							dg[e.ColumnIndex, e.RowIndex].Value = origCellValue;
							registerChanges = true;
							return;
						}						
					}
					
				}
				
				// The row has no LastModified, so it is not in the database yet. Only an edit of
				// the code column inserts it. A description typed first stays in its cell and is
				// sent along with the insert.
				if (dg.Rows[e.RowIndex].Cells["LastModified"].Value == null)
				{
					// An entire new row is added
					if (e.ColumnIndex == 0)
					{
						if (cellValue.Equals(""))
						{
							MessageBox.Show(
								Utils.AppMessage("72a"),
								Utils.AppMessage("SIR"),
								MessageBoxButtons.OK,
								MessageBoxIcon.Error);
							registerChanges = true;
							return;
						}
						
						// Filled by insertReference with the new record's Id and version.
						int id = 0;
						int lastModified = 0;

						string description = "";
						if (dg.Rows[e.RowIndex].Cells["Description"].Value != null)
						{
							description = dg.Rows[e.RowIndex].Cells["Description"].Value.ToString();
						}
						SIRTypes.RecordUpdateStateType updateStatus = 
							DBHandler.insertReference(
								cellValue,
								description,
								out id,
								out lastModified);
						// On success the row gets its Id and LastModified, so later edits of it
						// take the update path below.
						switch (updateStatus)
						{
							case SIRTypes.RecordUpdateStateType.Successful:
								dg.Rows[e.RowIndex].Cells["Id"].Value = id;
								dg.Rows[e.RowIndex].Cells["LastModified"].Value = lastModified;
								origCellValue = cellValue;
								break;
							case SIRTypes.RecordUpdateStateType.Unsuccessful:
								MessageBox.Show(
									Utils.AppMessage("39"),
									Utils.AppMessage("SIR") ,
									MessageBoxButtons.OK,
									MessageBoxIcon.Error);
								// The code cell gets its old value back. The row still has no
								// LastModified, so a new code is tried as another insert.
								dg[e.ColumnIndex, e.RowIndex].Value = origCellValue;
								break;
							default:
								break;
						}
					}
					registerChanges = true;
					return;
				}
				
				
				// an existing row is being modified
				if (dg.Rows[e.RowIndex].Cells["ReferenceCode"].Value != null && 
				    !dg.Rows[e.RowIndex].Cells["ReferenceCode"].Value.ToString().Equals(""))
				{
					int lastModified = 0;
					string attachedFileName = "";
					string description = "";
					if (dg.Rows[e.RowIndex].Cells["Description"].Value != null)
					{
						description = dg.Rows[e.RowIndex].Cells["Description"].Value.ToString();
					}
					if (dg.Rows[e.RowIndex].Cells["AttachedFileName"].Value != null)
					{
						attachedFileName = dg.Rows[e.RowIndex].Cells["AttachedFileName"].Value.ToString();
					}
					// The record is built from the row's current cells, with Id, and LastModified
					// passed through Convert.ToInt32. No file content is sent with it.
					SIRTypes.ReferenceType updatedDocRef = 
						new SIRTypes.ReferenceType(
							(int)dg.Rows[e.RowIndex].Cells["Id"].Value,
						    dg.Rows[e.RowIndex].Cells["ReferenceCode"].Value.ToString(),
						    description,
						    attachedFileName,
						    Convert.ToInt32(dg.Rows[e.RowIndex].Cells["LastModified"].Value),
						    null);
					
					SIRTypes.RecordUpdateStateType updateStatus = 
						DBHandler.updateReference(updatedDocRef, out lastModified);
					// On success only the new LastModified is stored, so the next update of the
					// row sends the current version.
					switch (updateStatus)
					{
						case SIRTypes.RecordUpdateStateType.Successful:
							dg.Rows[e.RowIndex].Cells["LastModified"].Value = lastModified;
							origCellValue = cellValue;
							break;
						case SIRTypes.RecordUpdateStateType.Unsuccessful:
							MessageBox.Show(
								Utils.AppMessage("39"),
								Utils.AppMessage("SIR") ,
								MessageBoxButtons.OK,
								MessageBoxIcon.Error);
							dg[e.ColumnIndex, e.RowIndex].Value = origCellValue;
							break;
						case SIRTypes.RecordUpdateStateType.UpdatedByOtherUser:
							MessageBox.Show(
								Utils.AppMessage("24"),
								Utils.AppMessage("SIR") ,
								MessageBoxButtons.OK,
								MessageBoxIcon.Exclamation);
							// Reloading drops this edit and shows the other user's data; FillGrid
							// also sets registerChanges back to true.
							FillGrid();
							break;
						default:
							break;
					}
					
				}
				else
				{
					MessageBox.Show(
						Utils.AppMessage("72a"),
						Utils.AppMessage("SIR"),
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
					
					if (e.ColumnIndex == 0)
					{
						dg[e.ColumnIndex, e.RowIndex].Value = origCellValue;
					}
					registerChanges = true;
					
					return;
				}
				registerChanges = true;
			}
		}
		
		/// <summary>
		/// Moving focus to the Close button takes it off the grid, which ends an open cell edit
		/// while the form is closing.
		/// </summary>
		void ReferencesForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			ReferencesCloseButton.Focus();
		}
		
		
		
		/// <summary>
		/// Returns true only when the database delete succeeds, and the caller then removes the
		/// row. A row with no Id is refused. A reference that is still in use is refused before the
		/// user is asked. The delete sends the row's LastModified, so a row changed by another user
		/// is reported and the grid is reloaded.
		/// </summary>
		private bool DeleteRow(DataGridView dg, int curRow)
		{
			bool doDelete = true;
			
			DataGridViewRow row = dg.Rows[curRow];
			if (row.Cells["Id"].Value != null)
			{
				int id = (int)row.Cells["Id"].Value;
				if(DBHandler.referenceIsUsed(id))
				{
					// The text comes from DBHandler's last error message, set by the in-use check.
					MessageBox.Show(DBHandler.getLastErrorMessage(), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
				
				
				if (MessageBox.Show(
					Utils.AppMessage("35"),
					Utils.AppMessage("SIR") ,
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question) == DialogResult.Yes)
				{
					// Only the Id and the LastModified version are filled in; the text fields are
					// passed empty.
					SIRTypes.RecordUpdateStateType updateStatus =
						DBHandler.deleteReference(
							new SIRTypes.ReferenceType(
								id,
								"",
							    "",
							    "",
								Convert.ToInt32(row.Cells["LastModified"].Value),
								null));
					switch (updateStatus)
					{
						case SIRTypes.RecordUpdateStateType.Unsuccessful:
							MessageBox.Show(
								Utils.AppMessage("36"),
								Utils.AppMessage("SIR") ,
								MessageBoxButtons.OK,
								MessageBoxIcon.Error);
							doDelete = false;
							break;
						case SIRTypes.RecordUpdateStateType.CannotDelete:
							MessageBox.Show(
								DBHandler.getLastErrorMessage(),
								Utils.AppMessage("SIR") ,
								MessageBoxButtons.OK,
								MessageBoxIcon.Error);
							doDelete = false;
							break;
						case SIRTypes.RecordUpdateStateType.UpdatedByOtherUser:
							MessageBox.Show(
								Utils.AppMessage("24"),
								Utils.AppMessage("SIR") ,
								MessageBoxButtons.OK,
								MessageBoxIcon.Exclamation);
							doDelete = false;
							// The grid is reloaded, and false keeps the caller from removing a
							// row.
							FillGrid();
							break;
						case SIRTypes.RecordUpdateStateType.Successful:
							doDelete = true;
							break;
					}
				}
				else
				{
					doDelete = false;
				}
			}
			else
			{
				doDelete = false;
			}
			return doDelete;
		}
		
		/// <summary>
		/// Handles the Delete key: cancelling the event keeps the row in the grid when DeleteRow
		/// did not delete it from the database.
		/// </summary>
		void DataGridView_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
		{
			DataGridView dg = (DataGridView)sender;
			e.Cancel = !DeleteRow(dg, e.Row.Index);
		}
		
		/// <summary>
		/// Handles Delete in the right-click menu. If no whole row is selected, the current row is
		/// selected, provided it is already saved. Then each selected saved row goes through
		/// DeleteRow, which asks for confirmation once per row.
		/// </summary>
		void MenuDeleteHandler(object sender, EventArgs e)
		{
			DataGridView dg = ReferencesDataGrid;
			// Under Mono a right-click on the current cell puts it in edit mode. The edit is
			// cancelled first, or removing the row would commit it as an update of the row just
			// deleted.
			dg.CancelEdit();
			if (dg.SelectedRows.Count == 0)
			{
				if (dg.CurrentRow != null)
				{
					if (dg.CurrentRow.Cells["Id"].Value != null)
					{
						dg.CurrentRow.Selected = true;
					}
				}
			}
			
			if (dg.SelectedRows.Count > 0)
			{
				DataGridViewSelectedRowCollection rows = dg.SelectedRows;
				for(int i1=0; i1<rows.Count; i1++)
				{
					if (rows[i1].Index > -1)
					{
						if (rows[i1].Cells["Id"].Value != null)
						{						
							if (DeleteRow(dg, rows[i1].Index))
							{
								dg.Rows.Remove(dg.Rows[rows[i1].Index]);
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// A right-click on a data row, not on a header row, opens a one-item menu at the mouse. A
		/// click on the row header gives column -1, which becomes column 0 so that the current cell
		/// can be set. The current cell moves only when no whole rows are selected, so an existing
		/// selection stays for the delete.
		/// </summary>
		void DataGridView_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
		{
			DataGridView dg = (DataGridView)sender;
			if (e.RowIndex != -1 && e.Button == MouseButtons.Right)
			{
				int colIndex = e.ColumnIndex;
				if (colIndex == -1) colIndex = 0;
				if (dg.SelectedRows.Count == 0)
				{
					dg.CurrentCell = dg.Rows[e.RowIndex].Cells[colIndex];
				}
				
				// Cursor.Position is in screen coordinates, and Show(dg, point) takes a point
				// relative to the grid.
				Point MousePoint = dg.PointToClient(Cursor.Position);


				ToolStripMenuItem menuDelete = new ToolStripMenuItem(Utils.AppLabel("Delete", "136"), null, MenuDeleteHandler);


				// Each right-click makes a new menu, and the previous one is disposed here.
				if (gridMenu != null) gridMenu.Dispose();
				ContextMenuStrip cm = gridMenu = new ContextMenuStrip();
				cm.Items.Add(menuDelete);
				cm.Show(dg, MousePoint);
			}	
		}
		/// <summary>
		/// Opens the zip, or creates it if missing, and adds one file at the package root,
		/// replacing a part with the same name. The zip is opened and closed again on each call.
		/// The part gets an empty content type and the given compression.
		/// </summary>
		private static void AddFileToZip(string zipFilename, string fileToAdd, CompressionOption compression = CompressionOption.Normal)
		{
		    using (Package zip = Package.Open(zipFilename, FileMode.OpenOrCreate))
		    {
		        // The part is named from the file name alone, so two files with one name in
		        // different folders replace each other through the DeletePart below.
		        Uri uri = PackUriHelper.CreatePartUri(new Uri(@".\"+System.IO.Path.GetFileName(fileToAdd), UriKind.Relative));
		        if (zip.PartExists(uri))
		        {
		            zip.DeletePart(uri);
		        }
		        PackagePart part = zip.CreatePart(uri, "", compression);
		        using (FileStream fileStream = new FileStream(fileToAdd, FileMode.Open, FileAccess.Read))
		        using (Stream dest = part.GetStream())
		            fileStream.CopyTo(dest);
		    }
		}

		/// <summary>
		/// Writes every grid row to a new Excel workbook and adds each attached file and then the
		/// workbook to the chosen zip. The workbook is added as References.xlsx, the name the
		/// import looks for. An existing zip is opened, not replaced, so its parts with other names
		/// stay in it; this is why the overwrite prompt is off.
		/// </summary>
		void ExportButton_Click(object sender, EventArgs e)
		{
			// Open Save File dialog
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.OverwritePrompt = false;			
			
    		saveFileDialog.Filter = Utils.AppLabel("Zip files", "213g") + "|*.zip";
    		saveFileDialog.Title = Utils.AppLabel("Specify Zip file", "213e");
    		if (Globals.LastExportDir != "")
    		{
    			saveFileDialog.InitialDirectory=Globals.LastExportDir;
    		}
    		else
    		{
		    	saveFileDialog.InitialDirectory = 
		    		System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
    		}
			
			saveFileDialog.FileName = "References.zip";
			
			saveFileDialog.ShowDialog();
			
			// A cancelled dialog keeps the preset name "References.zip", whose directory part is
			// "", so the check below also serves as the cancel test.
			string dir = System.IO.Path.GetDirectoryName(saveFileDialog.FileName);
			if (dir != "" && Directory.Exists(dir))
			{
				Cursor.Current = Cursors.WaitCursor;
				
				Globals.LastExportDir = dir;
				
				string zipFileName = saveFileDialog.FileName;
				try
				{
					// Create Excel
					Microsoft.Office.Interop.Excel.Application excelApp = 
						new Microsoft.Office.Interop.Excel.Application();
						
					bool opAlertStatus = excelApp.DisplayAlerts;
					
					Microsoft.Office.Interop.Excel.Workbook excelWorkBook =
						excelApp.Workbooks.Add(System.Reflection.Missing.Value);
					try
					{
						dynamic worksheet1 =
							excelApp.Workbooks[1].Sheets[1];
						
						worksheet1.Name = Utils.AppLabel("References", "21");
						worksheet1.Activate();
						
						// Row 1 holds the headers, and grid row i1 goes to spreadsheet row i1 + 2.
						excelApp.Cells[1,1]=Utils.AppLabel("Id", "213h");
						excelApp.Cells[1,2]=Utils.AppLabel("Reference Id", "212");
						excelApp.Cells[1,3]=Utils.AppLabel("Description", "213");
						excelApp.Cells[1,4]=Utils.AppLabel("File", "213i");
						excelApp.Range[excelApp.Cells[1,1],excelApp.Cells[1,4]].Font.Bold=true;
						
						int rowCount = ReferencesDataGrid.Rows.Count;
						for (int i1=0; i1<rowCount; i1++)
						{
							if (ReferencesDataGrid.Rows[i1].Cells["ReferenceCode"].Value != null)
							{
								// Column 1 gets a running number, not the database Id. The import
								// uses column 1 only to find the last row.
								excelApp.Cells[i1+2, 1]=(i1+1);
								excelApp.Cells[i1+2, 2]=ReferencesDataGrid.Rows[i1].Cells["ReferenceCode"].Value.ToString();
							}
							if (ReferencesDataGrid.Rows[i1].Cells["Description"].Value != null)
							{
								excelApp.Cells[i1+2, 3]=ReferencesDataGrid.Rows[i1].Cells["Description"].Value.ToString();
							}
							if (ReferencesDataGrid.Rows[i1].Cells["AttachedFileName"].Value != null)
							{
								excelApp.Cells[i1+2, 4]=ReferencesDataGrid.Rows[i1].Cells["AttachedFileName"].Value.ToString();
								
								// Only rows with a file name are looked up. Each attachment is
								// loaded from the database, written to a file named after it under
								// Utils.TempFileName, and added to the zip.
								SIRTypes.AttachedFileType attachedFile =
									DBHandler.getReferenceAttachedFile(
									    (int)ReferencesDataGrid.Rows[i1].Cells["Id"].Value);
								
								if (attachedFile != null)
								{
									string tempFileName = Utils.TempFileName(attachedFile.FileName);
									
									if (tempFileName != "" && attachedFile.FileObject != null)
									{
										FileStream outFile = new FileStream(
												tempFileName,
												FileMode.Create);
										outFile.Write(attachedFile.FileObject, 0, attachedFile.FileObject.Length);
										outFile.Close();
										AddFileToZip(zipFileName,tempFileName, CompressionOption.Normal);
									}
								}
							}
						}
						// The range runs from the header row to two rows past the grid's row
						// count, which covers every row written above.
						excelApp.Range[excelApp.Cells[1,1],excelApp.Cells[rowCount+2,4]].Columns.AutoFit();
						excelWorkBook.SaveAs(Utils.TempFileName("References.xlsx"), System.Reflection.Missing.Value,
						                     System.Reflection.Missing.Value, System.Reflection.Missing.Value,
						                     System.Reflection.Missing.Value, System.Reflection.Missing.Value,
						                     Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlNoChange, System.Reflection.Missing.Value,
						                     System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value,
						                     System.Reflection.Missing.Value);
						// Closing with 0 does not save again; the workbook was just saved to the
						// temporary path that is added to the zip next.
						excelWorkBook.Close(0,System.Reflection.Missing.Value, System.Reflection.Missing.Value);
						AddFileToZip(zipFileName,Utils.TempFileName("References.xlsx"), CompressionOption.Normal);
						// The COM objects are released and Excel is told to quit so that no Excel
						// process stays open after the export.
						if (System.Runtime.InteropServices.Marshal.IsComObject(excelWorkBook)) System.Runtime.InteropServices.Marshal.ReleaseComObject(excelWorkBook);
						excelApp.Application.Quit();
						excelApp.Quit();
						if (System.Runtime.InteropServices.Marshal.IsComObject(excelApp)) System.Runtime.InteropServices.Marshal.ReleaseComObject(excelApp);
						File.Delete(Utils.TempFileName("References.xlsx"));
						Cursor.Current = Cursors.Default;
						MessageBox.Show(
							Utils.AppMessage("137"),
							Utils.AppMessage("SIR") ,
							MessageBoxButtons.OK,
							MessageBoxIcon.Information);
					}
					catch
					{
						// A failure after Excel started still quits and releases it before showing
						// the error message.
						if (System.Runtime.InteropServices.Marshal.IsComObject(excelWorkBook)) System.Runtime.InteropServices.Marshal.ReleaseComObject(excelWorkBook);
						excelApp.Application.Quit();
						excelApp.Quit();
						if (System.Runtime.InteropServices.Marshal.IsComObject(excelApp)) System.Runtime.InteropServices.Marshal.ReleaseComObject(excelApp);
						Cursor.Current = Cursors.Default;
						MessageBox.Show(
							Utils.AppMessage("138"),
							Utils.AppMessage("SIR") ,
							MessageBoxButtons.OK,
							MessageBoxIcon.Error);
					}
				}
				catch
				{
					Cursor.Current = Cursors.Default;
					MessageBox.Show(
						Utils.AppMessage("138"),
						Utils.AppMessage("SIR") ,
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
				}
			}
			
		}
		
		/// <summary>
		/// Both paths are made full. The base path gets exactly one trailing separator, so
		/// "C:\t\ab" does not count as inside "C:\t\a". For a base of "C:\t\a", "C:\t\a\..\x.pdf"
		/// becomes "C:\t\x.pdf" and fails the test. The prefix test ignores case.
		/// </summary>
		private static bool IsInsideFolder(string baseDir, string path)
		{
			string basePath = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
			return Path.GetFullPath(path).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Writes each part of the package into tempDir, keeping its path below the package root
		/// and creating folders as needed. It returns false on any exception, including a file that
		/// can't be opened as a package.
		/// </summary>
		private bool UnzipFile(string zipFileName, string tempDir)
		{
			try
			{
				using (Package package = Package.Open(zipFileName, FileMode.Open, FileAccess.Read))
				foreach (PackagePart part in package.GetParts())
				{
					// The part name is unescaped, since Mono gives it as written ("/my file.pdf") and
					// .NET escaped ("/my%20file.pdf"); either way the file is unpacked as "my file.pdf".
					string filePath = 
						Path.GetFullPath(Path.Combine(tempDir, Uri.UnescapeDataString(part.Uri.OriginalString).TrimStart('/')));
					string dirPath = Path.GetDirectoryName(filePath);

					if (!Directory.Exists(dirPath))
					{
						Directory.CreateDirectory(dirPath);
					}

					using (Stream source = part.GetStream(FileMode.Open, FileAccess.Read))
					using (FileStream destination = File.OpenWrite(filePath))
					{
						source.CopyTo(destination);
					}
				}
			}
			catch (System.Exception)
			{
				// A file that is no readable zip package is reported by the caller (message 139).
				return false;
			}

			return true;			
				
		}

		void ImportButton_Click(object sender, EventArgs e)
		{
			// Open Open File dialog
			OpenFileDialog openFileDialog = new OpenFileDialog();
			
    		openFileDialog.Filter = Utils.AppLabel("Zip files", "213g") + "|*.zip";
    		openFileDialog.Title = Utils.AppLabel("Select Zip file", "213f");
    		if (Globals.LastExportDir != "")
    		{
    			openFileDialog.InitialDirectory=Globals.LastExportDir;
    		}
    		else
    		{
		    	openFileDialog.InitialDirectory = 
		    		System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
    		}
    		
			openFileDialog.ShowDialog();
			
			string dir = "";
			string zipFileName = "";
			if (openFileDialog.FileName != "")
			{
				zipFileName = openFileDialog.FileName;
				dir = Path.GetDirectoryName(zipFileName);
			}
			
			if (dir != "" && Directory.Exists(dir))
			{
				// A new folder named from the current time to the second, under
				// Utils.TempFileName.
				string tempDir = Utils.TempFileName(DateTime.Now.ToString("yyyyMMddHHmmss"));
				
				if (UnzipFile(zipFileName,tempDir))
				{
					// The last folder is remembered only once the zip was unpacked.
					Globals.LastExportDir = dir;
					
					try
					{
						// Open Excel
						Microsoft.Office.Interop.Excel.Application excelApp = 
							new Microsoft.Office.Interop.Excel.Application();
							
						bool opAlertStatus = excelApp.DisplayAlerts;
						

						Microsoft.Office.Interop.Excel.Workbook excelWorkBook = null;
						try
						{
							// Only References.xlsx is opened; the attached files are found next to
							// it in tempDir.
							excelWorkBook =
								excelApp.Workbooks.Open(Path.Combine(tempDir, "References.xlsx"), System.Reflection.Missing.Value,System.Reflection.Missing.Value,System.Reflection.Missing.Value,System.Reflection.Missing.Value,System.Reflection.Missing.Value,System.Reflection.Missing.Value,System.Reflection.Missing.Value,System.Reflection.Missing.Value,System.Reflection.Missing.Value,System.Reflection.Missing.Value,System.Reflection.Missing.Value,System.Reflection.Missing.Value,System.Reflection.Missing.Value,System.Reflection.Missing.Value );
							dynamic worksheet1 =
								excelApp.Workbooks[1].Sheets[1];
							worksheet1.Activate();
							
							// For each row in the excel, see if the refCode exists in the datastructure
							// if yes, modify the cells
							// If no, add the row to the grid
							
							for (int excelRow=2; excelApp.Cells[excelRow,1].Value2 != null; excelRow++)
							{
								int dgRowCount = ReferencesDataGrid.Rows.Count;
								int dgRow = 0;
								bool referenceCodeFound = false;
								// The code is matched as exact text against every grid row, and
								// the last match wins. A code "R1" held by grid row 4 sets dgRow
								// to 4.
								for (int i1=0; i1<dgRowCount; i1++)
								{
									if (ReferencesDataGrid.Rows[i1].Cells["ReferenceCode"].Value != null)
									{
										if (ReferencesDataGrid.Rows[i1].Cells["ReferenceCode"].Value.ToString()
										    == excelApp.Cells[excelRow,2].Value2.ToString())
										{
											dgRow = i1;
											referenceCodeFound = true;
										}
									}
								}
								// 	Update the grid
								if (!referenceCodeFound)
								{
									// A code not found in the grid goes into a row added to the grid.
									// Ending the edit fires CellValueChanged as if the user had
									// typed it, and that inserts the row and fills its Id and
									// LastModified. It must run before Description is set, because
									// a row without LastModified only accepts an edit of the code
									// column.
									dgRow = ReferencesDataGrid.Rows.Add();
									ReferencesDataGrid.CurrentCell = ReferencesDataGrid.Rows[dgRow].Cells["ReferenceCode"];
									ReferencesDataGrid.Rows[dgRow].Cells["ReferenceCode"].Value = 
										excelApp.Cells[excelRow,2].Value2.ToString();
									ReferencesDataGrid.NotifyCurrentCellDirty(true);
									ReferencesDataGrid.EndEdit();
									ReferencesDataGrid.NotifyCurrentCellDirty(false);									
								}
								// The description is written through the current cell and EndEdit,
								// so CellValueChanged updates the record using the row's Id and
								// latest LastModified.
								if (excelApp.Cells[excelRow,3].Value2 != null)
								{
									ReferencesDataGrid.CurrentCell = ReferencesDataGrid.Rows[dgRow].Cells["Description"];
									ReferencesDataGrid.Rows[dgRow].Cells["Description"].Value = 
										excelApp.Cells[excelRow,3].Value2.ToString();
									ReferencesDataGrid.NotifyCurrentCellDirty(true);
									ReferencesDataGrid.EndEdit();
									ReferencesDataGrid.NotifyCurrentCellDirty(false);
								}
								ReferencesDataGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
								// The file name cell is written the same way, which stores the
								// name. The file content is then sent separately, taken from the
								// unpacked folder.
								if (excelApp.Cells[excelRow,4].Value2 != null)
								{
									string attachedFileName =
										excelApp.Cells[excelRow,4].Value2.ToString();
									ReferencesDataGrid.CurrentCell = ReferencesDataGrid.Rows[dgRow].Cells["AttachedFileName"];
									ReferencesDataGrid.Rows[dgRow].Cells["AttachedFileName"].Value = attachedFileName;
									ReferencesDataGrid.NotifyCurrentCellDirty(true);
									ReferencesDataGrid.EndEdit();
									ReferencesDataGrid.NotifyCurrentCellDirty(false);
									// UnzipFile unpacks each part under its unescaped name, the
									// plain name the spreadsheet keeps.
									string attachedFilePath = Path.Combine(tempDir, attachedFileName);
									// A name from the spreadsheet that resolves outside tempDir,
									// such as "..\x.pdf", or that names no unpacked file, sends no
									// file content.
									if (IsInsideFolder(tempDir, attachedFilePath) && File.Exists(attachedFilePath))
									{
										DBHandler.updateReferenceAttachedFile(
											new SIRTypes.ReferenceType(
												(int)ReferencesDataGrid.Rows[dgRow].Cells["Id"].Value,
												ReferencesDataGrid.Rows[dgRow].Cells["ReferenceCode"].Value.ToString(),
											    "",
											    ReferencesDataGrid.Rows[dgRow].Cells["AttachedFileName"].Value.ToString(),
												Convert.ToInt32(ReferencesDataGrid.Rows[dgRow].Cells["LastModified"].Value),
											    File.ReadAllBytes(attachedFilePath)));

									}
								}
								ReferencesDataGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);

							}
							MessageBox.Show(
								Utils.AppMessage("140"),
								Utils.AppMessage("SIR") ,
								MessageBoxButtons.OK,
								MessageBoxIcon.Information);
						}
						finally
						{
							// The workbook is closed only if it was opened; Excel is quit either way.
							if (excelWorkBook != null)
							{
								excelWorkBook.Close(0,System.Reflection.Missing.Value, System.Reflection.Missing.Value);
								if (System.Runtime.InteropServices.Marshal.IsComObject(excelWorkBook)) System.Runtime.InteropServices.Marshal.ReleaseComObject(excelWorkBook);
							}
							excelApp.Application.Quit();
							excelApp.Quit();
							if (System.Runtime.InteropServices.Marshal.IsComObject(excelApp)) System.Runtime.InteropServices.Marshal.ReleaseComObject(excelApp);
						}
					}
					catch (System.Exception)
					{
						MessageBox.Show(
							Utils.AppMessage("140a"),
							Utils.AppMessage("SIR") ,
							MessageBoxButtons.OK,
							MessageBoxIcon.Error);
					}
				
				}
				else
				{
					MessageBox.Show(
						Utils.AppMessage("139"),
						Utils.AppMessage("SIR") ,
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
					
				}
				
				// The unpacked folder is removed whatever the outcome.
				if (Directory.Exists (tempDir))
				{
					try
					{
						
						// A folder that can't be deleted is left in place, with no message.
						Directory.Delete(tempDir, true);
					}
					catch
					{
						
					}
				}
			}
		}
		
		/// <summary>
		/// Lays the three file buttons over the right end of the hovered file cell, but only on a
		/// saved row; anywhere else they are hidden. With a cell at x=300, width 100 and height 22,
		/// attach goes to x=377, remove to x=354 and open to x=331. The open and remove buttons
		/// appear only when a file is attached. The buttons are shared by all rows, so the Tag
		/// tells the click handlers the row, as "row_column" or, for remove, just the row.
		/// </summary>
		private void ReferenceDataGrid_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
		{
			DataGridView dg = (DataGridView)sender;
			if (e.RowIndex <= -1 || e.ColumnIndex != 2 || dg.Rows[e.RowIndex].Cells["Id"].Value == null)
			{
				FileOpenButton.Visible = false;
				FileAttachButton.Visible = false;
				FileRemoveButton.Visible = false;
				return;
			}
			
			Rectangle cellRectangle = dg.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, true);
			int size = cellRectangle.Height;
			if (dg.Rows[e.RowIndex].Cells["AttachedFileName"].Value != null && dg.Rows[e.RowIndex].Cells["AttachedFileName"].Value.ToString() != "")
			{
				FileOpenButton.Location = new System.Drawing.Point(cellRectangle.X + cellRectangle.Width - (size * 3) - 3, cellRectangle.Y + 1);
				FileOpenButton.Size = new System.Drawing.Size(size, size);
				FileOpenButton.Tag = e.RowIndex.ToString() + "_" + e.ColumnIndex.ToString();
				FileOpenButton.Visible = true;
				
				FileRemoveButton.Location = new System.Drawing.Point(cellRectangle.X + cellRectangle.Width - (size * 2)-2, cellRectangle.Y + 1);
				FileRemoveButton.Size = new System.Drawing.Size(size, size);
				FileRemoveButton.Tag = e.RowIndex.ToString();
				FileRemoveButton.Visible = true;
				
				toolTip1.SetToolTip(FileAttachButton, Utils.AppLabel("Replace attached file...", "199"));
				
			}
			else
			{
				FileOpenButton.Visible = false;
				FileRemoveButton.Visible = false;
				toolTip1.SetToolTip(FileAttachButton, Utils.AppLabel("Attach file...", "200"));
			}
			
			FileAttachButton.Location = new System.Drawing.Point(cellRectangle.X + cellRectangle.Width - size - 1, cellRectangle.Y + 1);
			FileAttachButton.Size = new System.Drawing.Size(size, size);
			FileAttachButton.Tag = e.RowIndex.ToString() + "_" + e.ColumnIndex.ToString();
			FileAttachButton.Visible = true;
		}
		
		/// <summary>
		/// Loads the row's attachment from the database and writes it to a file named after it
		/// under Utils.TempFileName. It then opens that file through the shell, which picks the
		/// program for its file type. Only the row part of the Tag is used.
		/// </summary>
		private void FileOpenButton_ButtonClick(object sender, EventArgs e)
		{
			Button button = (Button)sender;
			string [] cellCoordinates = button.Tag.ToString().Split('_');
			int rowIndex = Convert.ToInt32(cellCoordinates[0]);
			

			SIRTypes.AttachedFileType attachedFile = 
				DBHandler.getReferenceAttachedFile(
				    (int)ReferencesDataGrid.Rows[rowIndex].Cells["Id"].Value);
			if(attachedFile == null)
			{
				return;
			}
			
			string tempFileName = Utils.TempFileName(attachedFile.FileName);
			
			if (tempFileName != "" && attachedFile.FileObject != null)
			{
				FileStream outFile = new FileStream(
						tempFileName,
						FileMode.Create);
				outFile.Write(attachedFile.FileObject, 0, attachedFile.FileObject.Length);
				outFile.Close();
				try
				{
					System.Diagnostics.Process process = new System.Diagnostics.Process();
					process.StartInfo.FileName = tempFileName;
					process.StartInfo.UseShellExecute = true;
					process.Start();
				}
				catch (System.Exception)
				{
					MessageBox.Show(
						Utils.AppMessage("122"),
						Utils.AppMessage("SIR") ,
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
				}						
			}
			
		}
		
		/// <summary>
		/// Lets the user pick a file for the row and stores its name and bytes through
		/// updateReference. On success the new LastModified goes into the row, and the file cell is
		/// set to the name and updateReferenceAttachedFile is called. The row must have a code, or
		/// nothing happens. An update conflict reloads the grid and stops there.
		/// </summary>
		private void FileAttachButton_ButtonClick(object sender, EventArgs e)
		{
			Button button = (Button)sender;
			string [] cellCoordinates = button.Tag.ToString().Split('_');
			int rowIndex = Convert.ToInt32(cellCoordinates[0]);
			int columnIndex = Convert.ToInt32(cellCoordinates[1]);
			
			string cellValue = "";
			if (ReferencesDataGrid[columnIndex,rowIndex].Value != null)
			{
				cellValue = 	ReferencesDataGrid[columnIndex,rowIndex].Value.ToString();
			}
			
			// Open File dialog
			OpenFileDialog openFileDialog = new OpenFileDialog();
			
			string dialogTitle = Utils.AppMessage("120a");
			if (ReferencesDataGrid.Rows[rowIndex].Cells["ReferenceCode"].Value != null)
			{
				dialogTitle = dialogTitle + " " + ReferencesDataGrid.Rows[rowIndex].Cells["ReferenceCode"].Value.ToString();
			}
			else
			{
				return;
			}
    		openFileDialog.Title = dialogTitle;
    		
    		
    		if (Globals.LastLinkFileDir != "")
    		{
    			openFileDialog.InitialDirectory=Globals.LastLinkFileDir;
    		}
    		else
    		{
    			// With no remembered folder, the dialog starts in the folder of the running
    			// program.
    			openFileDialog.InitialDirectory=Path.GetDirectoryName(Application.ExecutablePath);
    		}
			
			openFileDialog.ShowDialog();
			
			// Check whether a file was selected
			string fileName = openFileDialog.FileName;
			if (fileName != "")
			{
				string fName = Path.GetFileName(fileName);
				if (fName == "")
				{
					return;
				}
				// check whether file exists at the location
				if (File.Exists(fileName))
				{
					Globals.LastLinkFileDir = Path.GetDirectoryName(fileName);
					try
					{
						int lastModified = 0;
						string description = "";
						if (ReferencesDataGrid.Rows[rowIndex].Cells["Description"].Value != null)
						{
							description = ReferencesDataGrid.Rows[rowIndex].Cells["Description"].Value.ToString();
						}
						SIRTypes.ReferenceType updatedDocRef = 
							new SIRTypes.ReferenceType(
								(int)ReferencesDataGrid.Rows[rowIndex].Cells["Id"].Value,
							    ReferencesDataGrid.Rows[rowIndex].Cells["ReferenceCode"].Value.ToString(),
							    description,
							    fName,
							    Convert.ToInt32(ReferencesDataGrid.Rows[rowIndex].Cells["LastModified"].Value),
							    File.ReadAllBytes(fileName));
						
						SIRTypes.RecordUpdateStateType updateStatus =
							DBHandler.updateReference(updatedDocRef, out lastModified);
						switch (updateStatus)
						{
							case SIRTypes.RecordUpdateStateType.Successful:
								ReferencesDataGrid.Rows[rowIndex].Cells["LastModified"].Value = 
									lastModified;
								origCellValue = cellValue;
								break;
							case SIRTypes.RecordUpdateStateType.Unsuccessful:
								MessageBox.Show(
									Utils.AppMessage("39"),
									Utils.AppMessage("SIR") ,
									MessageBoxButtons.OK,
									MessageBoxIcon.Error);
								// The file cell keeps its own value; origCellValue may come from
								// another cell.
								ReferencesDataGrid[columnIndex, rowIndex].Value = cellValue;
								return;
							case SIRTypes.RecordUpdateStateType.UpdatedByOtherUser:
								MessageBox.Show(
									Utils.AppMessage("24"),
									Utils.AppMessage("SIR") ,
									MessageBoxButtons.OK,
									MessageBoxIcon.Exclamation);
								FillGrid();
								return;
							default:
								break;
						}
						
						// Create new unique name for file
						string tempDir = "";
						tempDir = Utils.TempFileName(Path.GetFileName(fileName));
						ReferencesDataGrid.CurrentCell = ReferencesDataGrid.Rows[rowIndex].Cells["AttachedFileName"];
						// Setting the cell fires CellValueChanged, which sends another update of
						// the row using the LastModified stored above.
						ReferencesDataGrid.Rows[rowIndex].Cells["AttachedFileName"].Value = Path.GetFileName(fileName);
						DBHandler.updateReferenceAttachedFile(updatedDocRef);
						
					}
					catch (IOException excep)
					{
						MessageBox.Show(
							string.Format(Utils.AppMessage("120b"),fileName) +
							"\r\n(" + excep.Message + ")",
							Utils.AppMessage("SIR") ,
							MessageBoxButtons.OK,
							MessageBoxIcon.Error);
					}
				}
				else
				{
					MessageBox.Show(
						string.Format(Utils.AppMessage("91"),fileName),
						Utils.AppMessage("SIR") ,
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
				}
			}
			
		}
		
		/// <summary>
		/// After confirmation, deleteReferenceAttachedFile takes the record by ref and hands back
		/// its new LastModified, which is stored in the row. Clearing the file cell afterwards
		/// fires CellValueChanged, which updates the row with an empty file name. The Tag holds
		/// only the row index here.
		/// </summary>
		private void FileRemoveButton_ButtonClick(object sender, EventArgs e)
		{
			Button button = (Button)sender;
			string [] cellCoordinates = button.Tag.ToString().Split('_');
			int rowIndex = Convert.ToInt32(cellCoordinates[0]);
			
			string oldFileName = 	
				ReferencesDataGrid.Rows[rowIndex].Cells["AttachedFileName"].Value.ToString();
	
			if (MessageBox.Show(
					string.Format(Utils.AppMessage("120c"),ReferencesDataGrid.Rows[rowIndex].Cells["ReferenceCode"].Value.ToString()),
					Utils.AppMessage("SIR") ,
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question)	== DialogResult.Yes)
			{
				try
				{			
					string description = "";
					if (ReferencesDataGrid.Rows[rowIndex].Cells["Description"].Value != null)
					{
						description = ReferencesDataGrid.Rows[rowIndex].Cells["Description"].Value.ToString();
					}
					SIRTypes.ReferenceType updatedReference = 
						new SIRTypes.ReferenceType(
							(int)ReferencesDataGrid.Rows[rowIndex].Cells["Id"].Value,
						    ReferencesDataGrid.Rows[rowIndex].Cells["ReferenceCode"].Value.ToString(),
						    description,
						    "",
						    Convert.ToInt32(ReferencesDataGrid.Rows[rowIndex].Cells["LastModified"].Value),
						    null);
					DBHandler.deleteReferenceAttachedFile(ref updatedReference);
					ReferencesDataGrid.Rows[rowIndex].Cells["LastModified"].Value = updatedReference.LastModified;
				}
				catch (IOException excep)
				{
					MessageBox.Show(
						string.Format(Utils.AppMessage("119"),oldFileName) + 
						"\r\n(" + excep.Message + ")",
						Utils.AppMessage("SIR") ,
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
				}
				ReferencesDataGrid.CurrentCell = ReferencesDataGrid.Rows[rowIndex].Cells["AttachedFileName"];
				ReferencesDataGrid.Rows[rowIndex].Cells["AttachedFileName"].Value = null;
			}
			
		}

		
		/// <summary>
		/// Disposes the designer's component container, which owns the image list, before the base
		/// form is disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds and places the controls and wires every event handler above; the grid handlers
		/// run only because of the subscriptions made here. The Close button has DialogResult
		/// Cancel and no Click handler, so it closes the form when it is shown with ShowDialog.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReferencesForm));
			this.ReferencesDataGrid = new System.Windows.Forms.DataGridView();
			this.ReferencesCloseButton = new System.Windows.Forms.Button();
			this.FileRemoveButton = new System.Windows.Forms.Button();
			this.FileAttachButton = new System.Windows.Forms.Button();
			this.FileOpenButton = new System.Windows.Forms.Button();
			this.ExportButton = new System.Windows.Forms.Button();
			this.ImportButton = new System.Windows.Forms.Button();
			this.LinkedFileImageList = new System.Windows.Forms.ImageList(this.components);
			((System.ComponentModel.ISupportInitialize)(this.ReferencesDataGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// ReferencesDataGrid
			// 
			this.ReferencesDataGrid.AllowUserToOrderColumns = true;
			this.ReferencesDataGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ReferencesDataGrid.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			this.ReferencesDataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.ReferencesDataGrid.Location = new System.Drawing.Point(3, 2);
			this.ReferencesDataGrid.Name = "ReferencesDataGrid";
			this.ReferencesDataGrid.Size = new System.Drawing.Size(638, 210);
			this.ReferencesDataGrid.TabIndex = 0;
			this.ReferencesDataGrid.CellBeginEdit +=new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.DataGridView_CellBeginEdit);
			this.ReferencesDataGrid.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.DataGridView_CellMouseDown);
			this.ReferencesDataGrid.CellMouseMove+=new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.ReferenceDataGrid_CellMouseMove);
			this.ReferencesDataGrid.CellValueChanged +=new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridView_CellValueChanged);
			this.ReferencesDataGrid.UserDeletingRow +=new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.DataGridView_UserDeletingRow);
			// 
			// ReferencesCloseButton
			// 
			this.ReferencesCloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.ReferencesCloseButton.AutoSize = true;
			this.ReferencesCloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ReferencesCloseButton.Location = new System.Drawing.Point(387, 220);
			this.ReferencesCloseButton.Name = "ReferencesCloseButton";
			this.ReferencesCloseButton.Size = new System.Drawing.Size(118, 29);
			this.ReferencesCloseButton.TabIndex = 3;
			this.ReferencesCloseButton.Text = "Close";
			this.ReferencesCloseButton.UseVisualStyleBackColor = true;
			// 
			// FileRemoveButton
			// 
			this.FileRemoveButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.FileRemoveButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.FileRemoveButton.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
			this.FileRemoveButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.FileRemoveButton.ImageIndex = 2;
			this.FileRemoveButton.Location = new System.Drawing.Point(571, 177);
			this.FileRemoveButton.Name = "FileRemoveButton";
			this.FileRemoveButton.Size = new System.Drawing.Size(20, 20);
			this.FileRemoveButton.TabIndex = 31;
			this.FileRemoveButton.UseVisualStyleBackColor = true;
			this.FileRemoveButton.Visible = false;
			this.FileRemoveButton.Click += new System.EventHandler(this.FileRemoveButton_ButtonClick);
			// 
			// FileAttachButton
			// 
			this.FileAttachButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.FileAttachButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.FileAttachButton.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
			this.FileAttachButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.FileAttachButton.ImageIndex = 1;
			this.FileAttachButton.Location = new System.Drawing.Point(594, 177);
			this.FileAttachButton.Name = "FileAttachButton";
			this.FileAttachButton.Size = new System.Drawing.Size(20, 20);
			this.FileAttachButton.TabIndex = 30;
			this.FileAttachButton.UseVisualStyleBackColor = true;
			this.FileAttachButton.Visible = false;
			this.FileAttachButton.Click += new System.EventHandler(this.FileAttachButton_ButtonClick);
			// 
			// FileOpenButton
			// 
			this.FileOpenButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.FileOpenButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.FileOpenButton.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
			this.FileOpenButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.FileOpenButton.ImageIndex = 0;
			this.FileOpenButton.Location = new System.Drawing.Point(548, 177);
			this.FileOpenButton.Name = "FileOpenButton";
			this.FileOpenButton.Size = new System.Drawing.Size(20, 20);
			this.FileOpenButton.TabIndex = 29;
			this.FileOpenButton.UseVisualStyleBackColor = true;
			this.FileOpenButton.Visible = false;
			this.FileOpenButton.Click += new System.EventHandler(this.FileOpenButton_ButtonClick);
			// 
			// ExportButton
			// 
			this.ExportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.ExportButton.AutoSize = true;
			this.ExportButton.Location = new System.Drawing.Point(139, 220);
			this.ExportButton.Name = "ExportButton";
			this.ExportButton.Size = new System.Drawing.Size(118, 29);
			this.ExportButton.TabIndex = 1;
			this.ExportButton.Text = "Export...";
			this.ExportButton.UseVisualStyleBackColor = true;
			this.ExportButton.Click += new System.EventHandler(this.ExportButton_Click);
			// 
			// ImportButton
			// 
			this.ImportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.ImportButton.AutoSize = true;
			this.ImportButton.Location = new System.Drawing.Point(263, 220);
			this.ImportButton.Name = "ImportButton";
			this.ImportButton.Size = new System.Drawing.Size(118, 29);
			this.ImportButton.TabIndex = 2;
			this.ImportButton.Text = "Import...";
			this.ImportButton.UseVisualStyleBackColor = true;
			this.ImportButton.Click += new System.EventHandler(this.ImportButton_Click);
			// 
			// LinkedFileImageList
			// 
			this.LinkedFileImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("LinkedFileImageList.ImageStream")));
			this.LinkedFileImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.LinkedFileImageList.Images.SetKeyName(0, "OpenLinkedFile.png");
			this.LinkedFileImageList.Images.SetKeyName(1, "attachfile.ico");
			this.LinkedFileImageList.Images.SetKeyName(2, "removeLinkdFile.png");
			// 
			// ReferencesForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(644, 261);
			this.Controls.Add(this.ImportButton);
			this.Controls.Add(this.ExportButton);
			this.Controls.Add(this.FileRemoveButton);
			this.Controls.Add(this.FileAttachButton);
			this.Controls.Add(this.FileOpenButton);
			this.Controls.Add(this.ReferencesCloseButton);
			this.Controls.Add(this.ReferencesDataGrid);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ReferencesForm";
            this.Text = "References";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ReferencesForm_FormClosing);
			this.Load += new System.EventHandler(this.ReferencesForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.ReferencesDataGrid)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	

	}
}
