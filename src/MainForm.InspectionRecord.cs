/*
 * Builds one row of editing controls for an inspection record inside InspectionsBackPanel. The row
 * is either blank for a new record or filled from an InspectionType plus name lookups through
 * DBHandler. It is a strip of cell panels laid out left to right, each holding the control for one
 * column. Every control is appended to a per-column list on the form, so position index in each
 * list refers to the same row. Each cell's position follows from the cell to its left, and each
 * row's top from the row above. Subject, action-by, priority and status cells pair a read-only
 * text box with a hidden combo box; every control carries its row number in Tag and a Delete menu
 * item for that row.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RichTextBoxExtended;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Collections.ObjectModel;
using System.Resources;
using static SIR.SIRTypes;

namespace SIR
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Builds row `index`. Every per-row list is added to and then read back at [index], so
        /// index must equal the number of rows already built. For index &gt; 0, row index-1 must
        /// exist because its cell 0 supplies this row's position and size. A null inspection gives
        /// a blank row and a placeholder record.
        /// </summary>
        private void CreateInspectionRecord(int index, InspectionType inspection)
        {
            // Held false for the whole construction and set back to true on the last line, so any
            // code that reads this flag sees false while a row is only partly built.
            gridWidthChangeAct = false;

            // Each row has numOfVisiblePanels cell panels, and the code below addresses cells 0 to
            // 7, so that count must be at least eight. The panels start hidden and are shown only
            // after ResizePanels has laid out the finished row.
            Collection<Panel> rowPanels = new Collection<Panel>();

            for (int i = 0; i < numOfVisiblePanels; i++)
            {
                rowPanels.Add(new Panel());
                rowPanels[i].Visible = false;
            }
            // Added before any use, because the rest of the method reaches these panels through
            // inspectionPanel[index].
            inspectionPanel.Add(rowPanels);

            //Resize Controls
            Collection<ResizeableControl> rowResizers = new Collection<ResizeableControl>();

            for (int i = 0; i < numOfVisiblePanels; i++)
            {
                // Each cell panel gets its own ResizeableControl, so rcPanel[index][i] belongs to
                // inspectionPanel[index][i].
                rowResizers.Add(new ResizeableControl(inspectionPanel[index][i]));
            }

            rcPanel.Add(rowResizers);

            int left;
            int top;
            int width;
            int height;

            // Row 0 starts at (3, 1) with width refNoWidth and height 52. Later rows copy left,
            // width and height from cell 0 of the row above and sit 2 pixels below it. For
            // example, a previous row at top 1 with height 52 puts this row at top 1 + 52 + 2 =
            // 55.
            left = 3;
            if (index > 0)
            {
                left = inspectionPanel[index-1][0].Left;
            }
            top = 1;
            if (index > 0)
            {
                top = inspectionPanel[index-1][0].Top + inspectionPanel[index-1][0].Height + 2;
            }
            width = refNoWidth;
            if (index > 0)
            {
                width = inspectionPanel[index-1][0].Width;
            }
            // All cells in the row share this height, so a later row copies the height of row
            // index-1 rather than using 52.
            height = 52;
            if (index > 0)
            {
                height = inspectionPanel[index-1][0].Height;
            }

            // Cell 0 holds the reference number.
            inspectionPanel[index][0].Location = new Point(left, top);
            inspectionPanel[index][0].Size = new Size(width, height);
            inspectionPanel[index][0].BackColor = Globals.ABackColor;
            inspectionPanel[index][0].TabIndex = 0;
            inspectionPanel[index][0].TabStop = false;
            inspectionPanel[index][0].BorderStyle = BorderStyle.None;
            // Cell panel tags are strings "row,column", such as "3,0" for cell 0 of row 3, while
            // the controls inside carry the row as an int. The same Resize handler is wired to
            // every cell panel.
            inspectionPanel[index][0].Tag = index.ToString() + ",0"; ;
            inspectionPanel[index][0].Resize += new System.EventHandler(inspectionPanel_Resize);            
            InspectionsBackPanel.Controls.Add(inspectionPanel[index][0]);

            TextBox RefNoText = new TextBox();
            RefNoText.Anchor = (((AnchorStyles.Top | AnchorStyles.Left)
                            | AnchorStyles.Right));
            // Inner controls sit at x = 3 and are 4 pixels narrower than their cell. Anchoring
            // left and right keeps that margin when the cell panel changes width.
            RefNoText.Location = new Point(3, 0);
            RefNoText.Size = new Size(inspectionPanel[index][0].Width - 4, 50);
            RefNoText.TabIndex = 0;
            // The font size is read from Globals.CurrentFontSize once, when the control is
            // created; every text control in the row does the same.
            RefNoText.Font = new Font("Microsoft Sans Serif", Globals.CurrentFontSize, FontStyle.Regular, GraphicsUnit.Point, 161);
            RefNoText.TextAlign = HorizontalAlignment.Center;

            RefNoText.Tag = index;
            
            // The reference number cannot be typed into here. It shows inspection.ReferenceNumber,
            // or stays empty for a new row.
            RefNoText.ReadOnly = true;
            RefNoText.Multiline = true;
            RefNoTextBox.Add(RefNoText);
            RefNoText.ContextMenuStrip = new ContextMenuStrip();
            // The fourth argument sets the menu item's Name to the row number, so the shared
            // MenuDeleteInspectionHandler receives an item naming its row. The same item is
            // repeated on the control in each cell.
            RefNoText.ContextMenuStrip.Items.Add(new ToolStripMenuItem(Utils.AppLabel("Delete", "136"), null, new EventHandler(MenuDeleteInspectionHandler), index.ToString()));
            inspectionPanel[index][0].Controls.Add(RefNoText);
            if (inspection != null)
                RefNoTextBox[index].Text = inspection.ReferenceNumber;

            // Each next cell starts 2 pixels right of the previous cell's right edge. If
            // refNoWidth were 100, the subject cell of row 0 would start at 3 + 100 + 2 = 105.
            // Only cell 0 takes its width from the row above; the other cells use their own width
            // fields.
            left = inspectionPanel[index][0].Left + inspectionPanel[index][0].Width + 2;
            width = subjectWidth;
            inspectionPanel[index][1].Location = new Point(left, top);
            inspectionPanel[index][1].Size = new Size(width, height);
            inspectionPanel[index][1].BackColor = Globals.ABackColor;
            inspectionPanel[index][1].TabIndex = 0;
            inspectionPanel[index][1].TabStop = false;
            inspectionPanel[index][1].BorderStyle = BorderStyle.None;
            inspectionPanel[index][1].Tag = index.ToString() + ",1"; ;
            inspectionPanel[index][1].Resize += new System.EventHandler(inspectionPanel_Resize);
            InspectionsBackPanel.Controls.Add(inspectionPanel[index][1]);

            // Edit control for the subject. It is placed in the cell and then hidden below, so the
            // read-only text box is what the cell shows. It shares the Leave and DropDown handlers
            // with the other combos, and its Tag lets handlers find the row.
            ComboBox SubjectCombo = new ComboBox();
            SubjectCombo.Anchor = (((AnchorStyles.Top | AnchorStyles.Left)
                            | AnchorStyles.Right));
            SubjectCombo.FormattingEnabled = true;
            SubjectCombo.Location = new Point(3, 0);
            SubjectCombo.Size = new Size(inspectionPanel[index][1].Width - 4, 120);
            SubjectCombo.TabIndex = 0;            
            SubjectCombo.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            SubjectCombo.AutoCompleteSource = AutoCompleteSource.ListItems;
            SubjectCombo.Font = new Font("Microsoft Sans Serif", Globals.CurrentFontSize, FontStyle.Regular, GraphicsUnit.Point, 161);
            SubjectCombo.SelectedIndexChanged += new System.EventHandler(SubjectComboBox_SelectedIndexChanged);
            SubjectCombo.Leave += new System.EventHandler(aComboBox_Leave);
            SubjectCombo.DropDown += new System.EventHandler(aComboBox_DropDown);
            SubjectCombo.DropDownClosed += new System.EventHandler(SubjectComboBox_DropDownClosed);
            SubjectCombo.Tag = index;
            
            SubjectComboBox.Add(SubjectCombo);
            inspectionPanel[index][1].Controls.Add(SubjectCombo);

            // Display control for the subject. It is multiline, read-only and white, so it matches
            // the other display cells.
            TextBox SubjectText = new TextBox();
            SubjectText.Anchor = (((AnchorStyles.Top | AnchorStyles.Left)
                            | AnchorStyles.Right));
            SubjectText.Location = new Point(3, 0);
            SubjectText.Multiline = true;
            SubjectText.Size = new Size(inspectionPanel[index][1].Width - 4, 50);
            SubjectText.TabIndex = 0;
            SubjectText.ReadOnly = true;
            SubjectText.BackColor = Color.White;
            SubjectText.Font = new Font("Microsoft Sans Serif", Globals.CurrentFontSize, FontStyle.Regular, GraphicsUnit.Point, 161);

            SubjectText.Tag = index;
            // Click and Enter go to subject handlers, while the text itself cannot be typed into.
            SubjectText.Click += new System.EventHandler(SubjectTextBox_Click);
            SubjectText.Enter += new System.EventHandler(SubjectTextBox_Enter);
            SubjectText.ContextMenuStrip = new ContextMenuStrip();
            SubjectText.ContextMenuStrip.Items.Add(new ToolStripMenuItem(Utils.AppLabel("Delete", "136"), null, new EventHandler(MenuDeleteInspectionHandler), index.ToString()));

            SubjectTextBox.Add(SubjectText);
            inspectionPanel[index][1].Controls.Add(SubjectText);

            string subjectName = "";
            if (inspection != null)
            {
                // The subject name is looked up by inspection.SubjectId. If the lookup returns
                // null, or the row is new, the text box stays empty.
                SubjectType subject = DBHandler.getSubject(inspection.SubjectId, "");
                if (subject != null)
                    subjectName = subject.Name;
            }
            SubjectTextBox[index].Text = subjectName;
            // Hidden only after both controls are in the panel, so the cell shows just the text
            // box until something makes the combo visible.
            SubjectComboBox[index].Visible = false;

            left = inspectionPanel[index][1].Left + inspectionPanel[index][1].Width + 2;
            width = findingWidth;
            inspectionPanel[index][2].Location = new Point(left, top);
            inspectionPanel[index][2].Size = new Size(width, height);
            inspectionPanel[index][2].BackColor = Globals.ABackColor;
            inspectionPanel[index][2].TabIndex = 0;
            inspectionPanel[index][2].TabStop = false;
            inspectionPanel[index][2].BorderStyle = BorderStyle.None;
            inspectionPanel[index][2].Tag = index.ToString() + ",2"; ;
            inspectionPanel[index][2].Resize += new System.EventHandler(inspectionPanel_Resize);
            InspectionsBackPanel.Controls.Add(inspectionPanel[index][2]);

            // The finding editor sits in its own bordered panel, anchored on all four sides and 4
            // pixels narrower and 5 shorter than the cell. The panel grows with the cell, and the
            // editor fills it through DockStyle.Fill.
            Panel FindingPanel2 = new Panel();
            RichTextBoxExtended. RichTextBoxExtended FindingRichTextBox2 = new RichTextBoxExtended.RichTextBoxExtended();
            FindingPanel2.Location = new Point(3, 0);
            FindingPanel2.Width = inspectionPanel[index][2].Width - 4;
            FindingPanel2.Height = inspectionPanel[index][2].Height - 5;
            
            FindingPanel2.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom)
                             | AnchorStyles.Left) | AnchorStyles.Right);
            FindingRichTextBox2.TabIndex = 0;
            FindingRichTextBox2.Font = new Font("Microsoft Sans Serif", Globals.CurrentFontSize, FontStyle.Regular, GraphicsUnit.Point, 161);            
            FindingRichTextBox2.Tag = index;
            // The toolbar and the open, save and stamp options are switched off, leaving only the
            // text area. The inner RichTextBox has no border because the wrapper panel draws one.
            FindingRichTextBox2.Toolbar.Visible = false;
            FindingRichTextBox2.ShowOpen = false;
            FindingRichTextBox2.ShowSave = false;
            FindingRichTextBox2.ShowStamp = false;
            FindingRichTextBox2.BackColor = System.Drawing.SystemColors.Window;

            FindingRichTextBox2.RichTextBox.BorderStyle = BorderStyle.None;
            FindingPanel2.BorderStyle = BorderStyle.FixedSingle;
            FindingRichTextBox2.BorderStyle = BorderStyle.None;
            FindingRichTextBox2.ContextMenuStrip = new ContextMenuStrip();
            FindingRichTextBox2.ContextMenuStrip.Items.Add(new ToolStripMenuItem(Utils.AppLabel("Delete", "136"), null, new EventHandler(MenuDeleteInspectionHandler), index.ToString()));
            // Enter and Leave are wired on the outer control, while TextChanged and DoubleClick
            // are wired on the inner RichTextBox.
            FindingRichTextBox2.Enter += new System.EventHandler(FindingRichTextBox_Enter);
            FindingRichTextBox2.Leave += new System.EventHandler(FindingRichTextBox_Leave);
            FindingRichTextBox2.RichTextBox.TextChanged += new System.EventHandler(FindingRichTextBox_RichTextBox_TextChanged);
            FindingRichTextBox2.RichTextBox.DoubleClick += new System.EventHandler(FindingRichTextBox_DoubleClick);
            FindingPanel2.Controls.Add(FindingRichTextBox2);
            FindingRichTextBox2.Dock = DockStyle.Fill;
            // The editor and its wrapper go into FindingRichTextBox and FindingPanel at the same
            // row index.
            FindingRichTextBox.Add(FindingRichTextBox2);
            FindingPanel.Add(FindingPanel2);
            inspectionPanel[index][2].Controls.Add(FindingPanel2);

            if (inspection != null)
                FindingRichTextBox[index].RichTextBox.Rtf = inspection.Finding.Replace("\\urtf1\\ansi\\ansicpg65001", "\\rtf1\\ansi\\ansicpg1252");

            left = inspectionPanel[index][2].Left + inspectionPanel[index][2].Width + 2;
            width = referenceWidth;
            inspectionPanel[index][3].Location = new Point(left, top);
            inspectionPanel[index][3].Size = new Size(width, height);
            inspectionPanel[index][3].BackColor = Globals.ABackColor;
            inspectionPanel[index][3].TabIndex = 0;
            inspectionPanel[index][3].TabStop = false;
            inspectionPanel[index][3].BorderStyle = BorderStyle.None;
            inspectionPanel[index][3].Tag = index.ToString() + ",3"; ;
            inspectionPanel[index][3].Resize += new System.EventHandler(inspectionPanel_Resize);
            InspectionsBackPanel.Controls.Add(inspectionPanel[index][3]);

            // The references grid is created bare here. FillReferencesGrid sets it up for the row,
            // so the grid must be in ReferenceDataGrid[index] and in its cell before that call.
            DataGridView DataGrid = new DataGridView();
            DataGrid.Tag = index;
            ReferenceDataGrid.Add(DataGrid);
            // A 0 is added for this row so currentReferenceRow stays parallel to
            // ReferenceDataGrid.
            currentReferenceRow.Add(0);
            inspectionPanel[index][3].Controls.Add(DataGrid);
            // A new row passes -1 as the inspection id to FillReferencesGrid.
            int inspectionId = -1;
            if (inspection != null)
                inspectionId = inspection.Id;
            FillReferencesGrid(inspectionId, index);

            left = inspectionPanel[index][3].Left + inspectionPanel[index][3].Width + 2;
            width = actionByWidth;
            inspectionPanel[index][4].Location = new Point(left, top);
            inspectionPanel[index][4].Size = new Size(width, height);
            inspectionPanel[index][4].BackColor = Globals.ABackColor; ;
            inspectionPanel[index][4].TabIndex = 0;
            inspectionPanel[index][4].TabStop = false;
            inspectionPanel[index][4].BorderStyle = BorderStyle.None;
            inspectionPanel[index][4].Tag = index.ToString() + ",4"; ;
            inspectionPanel[index][4].Resize += new System.EventHandler(inspectionPanel_Resize);
            InspectionsBackPanel.Controls.Add(inspectionPanel[index][4]);

            // The action-by cell repeats the subject pattern: a hidden edit combo plus a
            // read-only, centred text box showing the name.
            ComboBox ActionByCombo = new ComboBox();
            ActionByCombo.Anchor = (((AnchorStyles.Top | AnchorStyles.Left)
                            | AnchorStyles.Right));
            ActionByCombo.FormattingEnabled = true;
            ActionByCombo.Location = new Point(3, 0);
            ActionByCombo.Size = new Size(inspectionPanel[index][4].Width - 4, 80);
            ActionByCombo.TabIndex = 0;
            ActionByCombo.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            ActionByCombo.AutoCompleteSource = AutoCompleteSource.ListItems;
            ActionByCombo.Font = new Font("Microsoft Sans Serif", Globals.CurrentFontSize, FontStyle.Regular, GraphicsUnit.Point, 161);
            ActionByCombo.SelectedIndexChanged += new System.EventHandler(ActionByComboBox_SelectedIndexChanged);
            ActionByCombo.Leave += new System.EventHandler(aComboBox_Leave);
            ActionByCombo.DropDown += new System.EventHandler(aComboBox_DropDown);
            ActionByCombo.DropDownClosed += new System.EventHandler(ActionByComboBox_DropDownClosed);
            ActionByCombo.Tag = index;
            
            ActionByComboBox.Add(ActionByCombo);
            inspectionPanel[index][4].Controls.Add(ActionByCombo);

            TextBox ActionByText = new TextBox();
            ActionByText.Anchor = (((AnchorStyles.Top | AnchorStyles.Left)
                            | AnchorStyles.Right));
            ActionByText.Location = new Point(3, 0);
            ActionByText.Multiline = true;
            ActionByText.Size = new Size(inspectionPanel[index][4].Width - 4, 50);
            ActionByText.TextAlign = HorizontalAlignment.Center;
            ActionByText.TabIndex = 0;
            ActionByText.ReadOnly = true;
            ActionByText.Multiline = true;
            ActionByText.BackColor = Color.White;
            ActionByText.Font = new Font("Microsoft Sans Serif", Globals.CurrentFontSize, FontStyle.Regular, GraphicsUnit.Point, 161);

            ActionByText.Tag = index;
            ActionByText.Click += new System.EventHandler(actionByTextBox_Click);
            ActionByText.Enter += new System.EventHandler(actionByTextBox_Enter);
            ActionByText.ContextMenuStrip = new ContextMenuStrip();
            ActionByText.ContextMenuStrip.Items.Add(new ToolStripMenuItem(Utils.AppLabel("Delete", "136"), null, new EventHandler(MenuDeleteInspectionHandler), index.ToString()));
            ActionByTextBox.Add(ActionByText);
            inspectionPanel[index][4].Controls.Add(ActionByText);

            string actionByName = "";
            if (inspection != null)
            {
                // The name is looked up by inspection.ActionById. A null result leaves the cell
                // empty, as it is for a new row.
                ActionByType actionBy = DBHandler.getActionBy(inspection.ActionById, "");
                if (actionBy != null)
                    actionByName = actionBy.Name;
            }
            ActionByTextBox[index].Text = actionByName;
            ActionByComboBox[index].Visible = false;

            left = inspectionPanel[index][4].Left + inspectionPanel[index][4].Width + 2;
            width = priorityWidth;
            inspectionPanel[index][5].Location = new Point(left, top);
            inspectionPanel[index][5].Size = new Size(width, height);
            inspectionPanel[index][5].BackColor = Globals.ABackColor;
            inspectionPanel[index][5].TabIndex = 0;
            inspectionPanel[index][5].TabStop = false;
            inspectionPanel[index][5].BorderStyle = BorderStyle.None;
            inspectionPanel[index][5].Tag = index.ToString() + ",5"; ;
            inspectionPanel[index][5].Resize += new System.EventHandler(inspectionPanel_Resize);
            InspectionsBackPanel.Controls.Add(inspectionPanel[index][5]);

            // The priority cell follows the same pattern, with its own SelectedIndexChanged and
            // DropDownClosed handlers.
            ComboBox PriorityCombo = new ComboBox();
            PriorityCombo.Anchor = (((AnchorStyles.Top | AnchorStyles.Left)
                            | AnchorStyles.Right));
            PriorityCombo.FormattingEnabled = true;
            PriorityCombo.Location = new Point(3, 0);
            PriorityCombo.Size = new Size(inspectionPanel[index][5].Width - 4, 80);
            PriorityCombo.TabIndex = 0;
            PriorityCombo.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            PriorityCombo.AutoCompleteSource = AutoCompleteSource.ListItems;
            PriorityCombo.Font = new Font("Microsoft Sans Serif", Globals.CurrentFontSize, FontStyle.Regular, GraphicsUnit.Point, 161);
            PriorityCombo.SelectedIndexChanged += new System.EventHandler(PriorityComboBox_SelectedIndexChanged);
            PriorityCombo.Leave += new System.EventHandler(aComboBox_Leave);
            PriorityCombo.DropDown += new System.EventHandler(aComboBox_DropDown);
            PriorityCombo.DropDownClosed += new System.EventHandler(PriorityComboBox_DropDownClosed);
            PriorityCombo.Tag = index;
            
            PriorityComboBox.Add(PriorityCombo);
            inspectionPanel[index][5].Controls.Add(PriorityCombo);

            // The priority text box shows the code in bold. Multiline is set false and later true;
            // the later assignment is the one that holds.
            TextBox PriorityText = new TextBox();
            PriorityText.Anchor = (((AnchorStyles.Top | AnchorStyles.Left)
                | AnchorStyles.Right));
            PriorityText.Location = new Point(3, 0);
            PriorityText.Multiline = false;
            PriorityText.TextAlign = HorizontalAlignment.Center;
            PriorityText.Size = new Size(inspectionPanel[index][5].Width - 4, 50);
            PriorityText.TabIndex = 0;
            PriorityText.ReadOnly = true;
            PriorityText.Multiline = true;
            PriorityText.BackColor = Color.White;
            PriorityText.Font = new Font("Microsoft Sans Serif", Globals.CurrentFontSize, FontStyle.Bold, GraphicsUnit.Point, 161);

            PriorityText.Tag = index;
            PriorityText.Click += new System.EventHandler(priorityTextBox_Click);
            PriorityText.Enter += new System.EventHandler(priorityTextBox_Enter);
            PriorityText.ContextMenuStrip = new ContextMenuStrip();
            PriorityText.ContextMenuStrip.Items.Add(new ToolStripMenuItem(Utils.AppLabel("Delete", "136"), null, new EventHandler(MenuDeleteInspectionHandler), index.ToString()));
            PriorityTextBox.Add(PriorityText);
            inspectionPanel[index][5].Controls.Add(PriorityText);

            string priorityName = "";
            // Both the priority code and the cell colour come from the looked-up priority. Without
            // one, the cell is empty and white.
            Color outColor = Color.White;
            if (inspection != null)
            {
                PriorityType priority = DBHandler.getPriority(inspection.PriorityId, "");
                if (priority != null)
                {
                    priorityName = priority.PriorityCode;
                    outColor = priority.BackColor;
                }
            }
            PriorityTextBox[index].Text = priorityName;
            PriorityTextBox[index].BackColor = outColor;
            PriorityComboBox[index].Visible = false;

            left = inspectionPanel[index][5].Left + inspectionPanel[index][5].Width + 2;
            width = statusWidth;
            inspectionPanel[index][6].Location = new Point(left, top);
            inspectionPanel[index][6].Size = new Size(width, height);
            inspectionPanel[index][6].BackColor = Globals.ABackColor; ;
            inspectionPanel[index][6].TabIndex = 0;
            inspectionPanel[index][6].TabStop = false;
            inspectionPanel[index][6].BorderStyle = BorderStyle.None;
            inspectionPanel[index][6].Tag = index.ToString() + ",6"; ;
            inspectionPanel[index][6].Resize += new System.EventHandler(inspectionPanel_Resize);
            InspectionsBackPanel.Controls.Add(inspectionPanel[index][6]);

            ComboBox StatusCombo = new ComboBox();
            StatusCombo.Anchor = (((AnchorStyles.Top | AnchorStyles.Left)
                            | AnchorStyles.Right));
            StatusCombo.FormattingEnabled = true;
            StatusCombo.Location = new Point(3, 0);
            StatusCombo.Size = new Size(inspectionPanel[index][6].Width - 4, 80);
            StatusCombo.TabIndex = 0;
            StatusCombo.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            StatusCombo.AutoCompleteSource = AutoCompleteSource.ListItems;
            StatusCombo.Font = new Font("Microsoft Sans Serif", Globals.CurrentFontSize, FontStyle.Regular, GraphicsUnit.Point, 161);
            StatusCombo.SelectedIndexChanged += new System.EventHandler(StatusComboBox_SelectedIndexChanged);
            StatusCombo.Leave += new System.EventHandler(aComboBox_Leave);
            StatusCombo.DropDown += new System.EventHandler(aComboBox_DropDown);
            StatusCombo.DropDownClosed += new System.EventHandler(StatusComboBox_DropDownClosed);
            StatusCombo.Tag = index;
            StatusComboBox.Add(StatusCombo);
            inspectionPanel[index][6].Controls.Add(StatusCombo);
            // Must come after StatusComboBox.Add, because it works on the combo box at `index`,
            // and after the combo is placed in its panel: Mono binds a DataSource only to a
            // control that already has a BindingContext. The status combo box is the only one
            // filled here.
            FillStatusComboBox(index);

            // The status text box, like the priority one, ends up multiline, centred and
            // read-only.
            TextBox StatusText = new TextBox();
            StatusText.Anchor = (((AnchorStyles.Top | AnchorStyles.Left)
                           | AnchorStyles.Right));
            StatusText.Location = new Point(3, 0);
            StatusText.Multiline = false;
            StatusText.TextAlign = HorizontalAlignment.Center;
            StatusText.Size = new Size(inspectionPanel[index][6].Width - 4, 50);
            StatusText.TabIndex = 0;
            StatusText.ReadOnly = true;
            StatusText.Multiline = true;
            StatusText.BackColor = Color.White;
            StatusText.Font = new Font("Microsoft Sans Serif", Globals.CurrentFontSize, FontStyle.Regular, GraphicsUnit.Point, 161);

            StatusText.Tag = index;
            StatusText.Click += new System.EventHandler(statusTextBox_Click);
            StatusText.Enter += new System.EventHandler(statusTextBox_Enter);
            StatusText.ContextMenuStrip = new ContextMenuStrip();
            StatusText.ContextMenuStrip.Items.Add(new ToolStripMenuItem(Utils.AppLabel("Delete", "136"), null, new EventHandler(MenuDeleteInspectionHandler), index.ToString()));
            StatusTextBox.Add(StatusText);
            inspectionPanel[index][6].Controls.Add(StatusText);

            // Each of the six handled statuses maps to a label from Utils.AppLabel, given an
            // English default and a key. A status outside these cases leaves the text empty,
            // though getStatusColor still sets the colour.
            string inspectionStatusValue = "";
            Color outColor2 = Color.White;
            if (inspection != null)
            {
                switch (inspection.InspectionStatus)
                {
                    case SIRTypes.StatusType.Completed:
                        inspectionStatusValue = Utils.AppLabel("Completed", "ST1");
                        break;
                    case SIRTypes.StatusType.LateComplete:
                        inspectionStatusValue = Utils.AppLabel("Late Complete", "ST2");
                        break;
                    case SIRTypes.StatusType.InProgress:
                        inspectionStatusValue = Utils.AppLabel("In Progress", "ST3");
                        break;
                    case SIRTypes.StatusType.NoAction:
                        inspectionStatusValue = Utils.AppLabel("No Action", "ST4");
                        break;
                    case SIRTypes.StatusType.Obsolete:
                        inspectionStatusValue = Utils.AppLabel("Obsolete", "ST5");
                        break;
                    case SIRTypes.StatusType.Future:
                        inspectionStatusValue = Utils.AppLabel("Future", "ST6");
                        break;
                }
                outColor2 = getStatusColor(inspection.InspectionStatus);
            }
            // A new row gets an empty, white status cell.
            StatusTextBox[index].Text = inspectionStatusValue;
            StatusTextBox[index].BackColor = outColor2;
            StatusComboBox[index].Visible = false;

            left = inspectionPanel[index][6].Left + inspectionPanel[index][6].Width + 2;
            width = photoWidth;
            inspectionPanel[index][7].Location = new Point(left, top);
            inspectionPanel[index][7].Size = new Size(width, height);
            inspectionPanel[index][7].BackColor = Globals.ABackColor; ;
            inspectionPanel[index][7].TabIndex = 0;
            inspectionPanel[index][7].TabStop = false;
            inspectionPanel[index][7].BorderStyle = BorderStyle.None;
            inspectionPanel[index][7].Tag = index.ToString() + ",7"; ;
            inspectionPanel[index][7].Resize += new System.EventHandler(inspectionPanel_Resize);
            InspectionsBackPanel.Controls.Add(inspectionPanel[index][7]);

            // The photo box fills the cell less a 4 pixel margin on width and height, and follows
            // the cell on all four sides. Zoom scales the image to fit while keeping its aspect
            // ratio, and the minimum size stops the box shrinking below 3 by 3 pixels.
            PictureBox PhotoBox = new PictureBox();
            PhotoBox.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom
                | AnchorStyles.Left)
                        | AnchorStyles.Right));
            PhotoBox.Location = new Point(3, 0);
            PhotoBox.Size = new Size(inspectionPanel[index][7].Width - 4, inspectionPanel[index][7].Height - 4);
            PhotoBox.SizeMode = PictureBoxSizeMode.Zoom;
            PhotoBox.MinimumSize = new Size(3, 3);
            PhotoBox.Tag = index;
            PhotoBox.Cursor = Cursors.Hand;
            PhotoBox.ContextMenuStrip = new ContextMenuStrip();
            PhotoBox.ContextMenuStrip.Items.Add(new ToolStripMenuItem(Utils.AppLabel("Delete", "136"), null, new EventHandler(MenuDeleteInspectionHandler), index.ToString()));
            // The tooltip and hand cursor mark the picture as clickable. Click, MouseEnter,
            // MouseLeave and Paint go to the photo handlers.
            ToolTip1.SetToolTip(PhotoBox, Utils.AppLabel("Click to view photo in original size", "202c"));
            PhotoBox.Click += new System.EventHandler(photoImage_Click);
            PhotoBox.MouseEnter += new System.EventHandler(photoImage_MouseEnter);
            PhotoBox.MouseLeave += new System.EventHandler(photoImage_MouseLeave);
            PhotoBox.Paint += new PaintEventHandler(PhotoImage_Paint);
            if (inspection != null)
            {
                if (inspection.PhotoStream != null)
                {
                    // The stream is also kept in the form's memStream field, because an Image made
                    // by Image.FromStream needs its stream kept open while the image is in use.
                    // The field holds only the stream of the row loaded most recently.
                    memStream = inspection.PhotoStream;
                    PhotoBox.Image = Image.FromStream(memStream);
                }                
            }

            PhotoImage.Add(PhotoBox);
            inspectionPanel[index][7].Controls.Add(PhotoBox);

            // ResizePanels settles the layout of the whole row before any cell is made visible.
            ResizePanels(index, true);
            
            // Cells are shown only now, when every cell is filled and sized.
            for (int i = 0; i < numOfVisiblePanels; i++)
            {
                inspectionPanel[index][i].Visible = true;
            }

            // With no record passed in, a placeholder is appended so the blank row has a matching
            // entry in inspections. The placeholder has -1 ids, empty strings, Daily periodicity
            // and NoAction status, while the status cell itself shows empty.
            if (inspection == null)
            {
                inspections.Add(new InspectionType(-1,-1,-1,-1,"",PeriodicityType.Daily,-1,"",-1,-1, false, SIRTypes.StatusType.NoAction,"",-1,null,null));
            }

            // Construction is finished, so the flag cleared at the start is set back to true.
            gridWidthChangeAct = true;
        }
    }
}
