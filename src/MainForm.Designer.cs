namespace SIR
{
    partial class MainForm
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.MenuImageList = new System.Windows.Forms.ImageList(this.components);
            this.TreeImageList = new System.Windows.Forms.ImageList(this.components);
            this.ToggleTreeViewImageList = new System.Windows.Forms.ImageList(this.components);
            this.LinkedFileImageList = new System.Windows.Forms.ImageList(this.components);
            this.PDFFileImageList = new System.Windows.Forms.ImageList(this.components);
            this.EmptyContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuToolStrip = new System.Windows.Forms.ToolStrip();
            this.OpenFileButton = new System.Windows.Forms.ToolStripButton();
            this.CloseFileButton = new System.Windows.Forms.ToolStripButton();
            this.NewFileButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.SettingsButton = new System.Windows.Forms.ToolStripButton();
            this.ReportButton = new System.Windows.Forms.ToolStripButton();
            this.PrioritiesButton = new System.Windows.Forms.ToolStripButton();
            this.ReferencesButton = new System.Windows.Forms.ToolStripButton();
            this.ActionByButton = new System.Windows.Forms.ToolStripButton();
            this.SubjectsButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.SelectLanguageButton = new System.Windows.Forms.ToolStripSplitButton();
            this.FontSizeButton = new System.Windows.Forms.ToolStripSplitButton();
            this.ApplicationLabelsButton = new System.Windows.Forms.ToolStripButton();
            this.AuditTrailButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.HelpButton = new System.Windows.Forms.ToolStripButton();
            this.AboutButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.ExitButton = new System.Windows.Forms.ToolStripButton();
            this.FontSizeMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.FontSizeMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this.FontSizeMenuItem10 = new System.Windows.Forms.ToolStripMenuItem();
            this.FontSizeMenuItem12 = new System.Windows.Forms.ToolStripMenuItem();
            this.FontSizeMenuItem14 = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.UserNameLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.dummySpringLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.ActivationStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.ApplicationDeactivationLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.WorkingDateLabel = new System.Windows.Forms.Label();
            this.WorkingDateText = new System.Windows.Forms.TextBox();
            this.UpButton = new System.Windows.Forms.Button();
            this.DownButton = new System.Windows.Forms.Button();
            this.WorkingPeriodText = new System.Windows.Forms.TextBox();
            this.RefreshButton = new System.Windows.Forms.Button();
            this.WorkingDateCalendar = new System.Windows.Forms.MonthCalendar();
            this.InspectionTabControl = new System.Windows.Forms.TabControl();
            this.CurrentInspectionTabPage = new System.Windows.Forms.TabPage();
            this.AddRecordButton = new System.Windows.Forms.Button();
            this.DeleteRecordButton = new System.Windows.Forms.Button();
            this.PasteButton = new System.Windows.Forms.Button();
            this.RefNoLabel = new System.Windows.Forms.TextBox();
            this.SubjectLabel = new System.Windows.Forms.TextBox();
            this.FindingLabel = new System.Windows.Forms.TextBox();
            this.ReferenceLabel = new System.Windows.Forms.TextBox();
            this.ActionByLabel = new System.Windows.Forms.TextBox();
            this.PriorityLabel = new System.Windows.Forms.TextBox();
            this.StatusLabel = new System.Windows.Forms.TextBox();
            this.PhotoLabel = new System.Windows.Forms.TextBox();
            this.InspectionsBackPanel = new System.Windows.Forms.Panel();
            this.AttachedFileAttachButton = new System.Windows.Forms.Button();
            this.AttachedFileRemoveButton = new System.Windows.Forms.Button();
            this.StatBCountRaisedTextBox = new System.Windows.Forms.TextBox();
            this.StatBCountCriticalTextBox = new System.Windows.Forms.TextBox();
            this.StatB1TextBox = new System.Windows.Forms.TextBox();
            this.StatB1PctTodayTextBox = new System.Windows.Forms.TextBox();
            this.StatB1PctPrevMonthTextBox = new System.Windows.Forms.TextBox();
            this.StatB1Pct3MonthTextBox = new System.Windows.Forms.TextBox();
            this.StatBCountPendingTextBox = new System.Windows.Forms.TextBox();
            this.StatBCountClosedTextBox = new System.Windows.Forms.TextBox();
            this.StatB2TextBox = new System.Windows.Forms.TextBox();
            this.StatB2PctTodayTextBox = new System.Windows.Forms.TextBox();
            this.StatB2PctPrevMonthTextBox = new System.Windows.Forms.TextBox();
            this.StatB2Pct3MonthTextBox = new System.Windows.Forms.TextBox();
            this.PreviousInspectionsTabPage = new System.Windows.Forms.TabPage();
            this.FilterOptionsPanel = new System.Windows.Forms.Panel();
            this.DateFromLabel = new System.Windows.Forms.Label();
            this.DateToLabel = new System.Windows.Forms.Label();
            this.DateFromDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.DateToDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.ActionByFilterLabel = new System.Windows.Forms.Label();
            this.ActionByFilterListBox = new System.Windows.Forms.ListBox();
            this.PriorityFilterLabel = new System.Windows.Forms.Label();
            this.PriorityFilterListBox = new System.Windows.Forms.ListBox();
            this.StatusFilterLabel = new System.Windows.Forms.Label();
            this.StatusFilterListBox = new System.Windows.Forms.ListBox();
            this.StatCNosOfItemsTextBox = new System.Windows.Forms.TextBox();
            this.StatCThisMonthTextBox = new System.Windows.Forms.TextBox();
            this.StatCPrevMonthTextBox = new System.Windows.Forms.TextBox();
            this.StatC3MonthTextBox = new System.Windows.Forms.TextBox();
            this.StatCCountRaisedTextBox = new System.Windows.Forms.TextBox();
            this.StatCCountCriticalTextBox = new System.Windows.Forms.TextBox();
            this.StatC1TextBox = new System.Windows.Forms.TextBox();
            this.StatC1ThisMonthTextBox = new System.Windows.Forms.TextBox();
            this.StatC1PrevMonthTextBox = new System.Windows.Forms.TextBox();
            this.StatC13MonthTextBox = new System.Windows.Forms.TextBox();
            this.StatCCountClosedTextBox = new System.Windows.Forms.TextBox();
            this.StatC2TextBox = new System.Windows.Forms.TextBox();
            this.StatC2ThisMonthTextBox = new System.Windows.Forms.TextBox();
            this.StatC2PrevMonthTextBox = new System.Windows.Forms.TextBox();
            this.StatC23MonthTextBox = new System.Windows.Forms.TextBox();
            this.StatCCountPendingTextBox = new System.Windows.Forms.TextBox();
            this.StatC3TextBox = new System.Windows.Forms.TextBox();
            this.StatC3ThisMonthTextBox = new System.Windows.Forms.TextBox();
            this.StatC3PrevMonthTextBox = new System.Windows.Forms.TextBox();
            this.StatC33MonthTextBox = new System.Windows.Forms.TextBox();
            this.StatCCountObsoleteTextBox = new System.Windows.Forms.TextBox();
            this.StatC4TextBox = new System.Windows.Forms.TextBox();
            this.StatC4ThisMonthTextBox = new System.Windows.Forms.TextBox();
            this.StatC4PrevMonthTextBox = new System.Windows.Forms.TextBox();
            this.StatC43MonthTextBox = new System.Windows.Forms.TextBox();
            this.StatANosOfItemsTextBox = new System.Windows.Forms.TextBox();
            this.StatAThisMonthTextBox = new System.Windows.Forms.TextBox();
            this.StatAPrevMonthTextBox = new System.Windows.Forms.TextBox();
            this.StatA3MonthTextBox = new System.Windows.Forms.TextBox();
            this.StatACountRaisedTextBox = new System.Windows.Forms.TextBox();
            this.StatACountCriticalTextBox = new System.Windows.Forms.TextBox();
            this.StatA1TextBox = new System.Windows.Forms.TextBox();
            this.StatA1ThisMonthTextBox = new System.Windows.Forms.TextBox();
            this.StatA1PrevMonthTextBox = new System.Windows.Forms.TextBox();
            this.StatA13MonthTextBox = new System.Windows.Forms.TextBox();
            this.StatACountClosedTextBox = new System.Windows.Forms.TextBox();
            this.StatA2TextBox = new System.Windows.Forms.TextBox();
            this.StatA2ThisMonthTextBox = new System.Windows.Forms.TextBox();
            this.StatA2PrevMonthTextBox = new System.Windows.Forms.TextBox();
            this.StatA23MonthTextBox = new System.Windows.Forms.TextBox();
            this.StatACountPendingTextBox = new System.Windows.Forms.TextBox();
            this.StatA3TextBox = new System.Windows.Forms.TextBox();
            this.StatA3ThisMonthTextBox = new System.Windows.Forms.TextBox();
            this.StatA3PrevMonthTextBox = new System.Windows.Forms.TextBox();
            this.StatA33MonthTextBox = new System.Windows.Forms.TextBox();
            this.StatACountObsoleteTextBox = new System.Windows.Forms.TextBox();
            this.StatA4TextBox = new System.Windows.Forms.TextBox();
            this.StatA4ThisMonthTextBox = new System.Windows.Forms.TextBox();
            this.StatA4PrevMonthTextBox = new System.Windows.Forms.TextBox();
            this.StatA43MonthTextBox = new System.Windows.Forms.TextBox();
            this.PreviousInspectionsPanel = new System.Windows.Forms.Panel();
            this.PreviousInspectionsDataGrid = new System.Windows.Forms.DataGridView();
            this.Id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ReferenceNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Subject = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Finding = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.References = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ActionBy = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Priority = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Status = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Photo = new System.Windows.Forms.DataGridViewButtonColumn();
            this.StatusId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FindingRtf = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PhotoFileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LastModified = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CurrentMonthStatusId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.InspectionMonth = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.StatusPrevComboBox = new System.Windows.Forms.ComboBox();
            this.LargePhotoPanel = new System.Windows.Forms.Panel();
            this.LargePhotoCloseButton = new System.Windows.Forms.Button();
            this.LargePhotoImage = new System.Windows.Forms.PictureBox();
            this.menuToolStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.InspectionTabControl.SuspendLayout();
            this.CurrentInspectionTabPage.SuspendLayout();
            this.InspectionsBackPanel.SuspendLayout();
            this.PreviousInspectionsTabPage.SuspendLayout();
            this.FilterOptionsPanel.SuspendLayout();
            this.PreviousInspectionsPanel.SuspendLayout();
            this.LargePhotoPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PreviousInspectionsDataGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LargePhotoImage)).BeginInit();
            this.SuspendLayout();
            // 
            // MenuImageList
            // 
            this.MenuImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.MenuImageList.ImageSize = new System.Drawing.Size(16, 16);
            this.MenuImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // TreeImageList
            // 
            this.TreeImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.TreeImageList.ImageSize = new System.Drawing.Size(16, 16);
            this.TreeImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ToggleTreeViewImageList
            // 
            this.ToggleTreeViewImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.ToggleTreeViewImageList.ImageSize = new System.Drawing.Size(16, 16);
            this.ToggleTreeViewImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // LinkedFileImageList
            // 
            this.LinkedFileImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("LinkedFileImageList.ImageStream")));
            this.LinkedFileImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.LinkedFileImageList.Images.SetKeyName(0, "OpenLinkedFile.png");
            this.LinkedFileImageList.Images.SetKeyName(1, "attachfile.png");
            this.LinkedFileImageList.Images.SetKeyName(2, "removeLinkdFile.png");
            // 
            // PDFFileImageList
            // 
            this.PDFFileImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("PDFFileImageList.ImageStream")));
            this.PDFFileImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.PDFFileImageList.Images.SetKeyName(0, "PDFFile.png");
            this.PDFFileImageList.Images.SetKeyName(1, "PDFFileLinked.png");
            // 
            // EmptyContextMenuStrip
            // 
            this.EmptyContextMenuStrip.Name = "EmptyContextMenuStrip";
            this.EmptyContextMenuStrip.Size = new System.Drawing.Size(61, 4);
            // 
            // menuToolStrip
            // 
            this.menuToolStrip.ImageList = this.MenuImageList;
            this.menuToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OpenFileButton,
            this.CloseFileButton,
            this.NewFileButton,
            this.toolStripSeparator1,
            this.SettingsButton,
            this.ReportButton,
            this.PrioritiesButton,
            this.ReferencesButton,
            this.ActionByButton,
            this.SubjectsButton,
            this.toolStripSeparator2,
            this.SelectLanguageButton,
            this.FontSizeButton,
            this.ApplicationLabelsButton,
            this.AuditTrailButton,
            this.toolStripSeparator3,
            this.HelpButton,
            this.AboutButton,
            this.toolStripSeparator4,
            this.ExitButton});
            this.menuToolStrip.Location = new System.Drawing.Point(0, 0);
            this.menuToolStrip.Name = "menuToolStrip";
            this.menuToolStrip.Size = new System.Drawing.Size(1000, 25);
            // 
            // OpenFileButton
            // 
            this.OpenFileButton.AutoSize = false;
            this.OpenFileButton.Name = "OpenFileButton";
            this.OpenFileButton.Size = new System.Drawing.Size(64, 22);
            this.OpenFileButton.Text = "Open";
            this.OpenFileButton.Click += new System.EventHandler(this.OpenFileButton_Click);
            // 
            // CloseFileButton
            // 
            this.CloseFileButton.AutoSize = false;
            this.CloseFileButton.Name = "CloseFileButton";
            this.CloseFileButton.Size = new System.Drawing.Size(64, 22);
            this.CloseFileButton.Text = "Close";
            this.CloseFileButton.Click += new System.EventHandler(this.CloseFileButton_Click);
            // 
            // NewFileButton
            // 
            this.NewFileButton.AutoSize = false;
            this.NewFileButton.Name = "NewFileButton";
            this.NewFileButton.Size = new System.Drawing.Size(64, 22);
            this.NewFileButton.Text = "New";
            this.NewFileButton.Click += new System.EventHandler(this.NewFileButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // SettingsButton
            // 
            this.SettingsButton.AutoSize = false;
            this.SettingsButton.Name = "SettingsButton";
            this.SettingsButton.Size = new System.Drawing.Size(64, 22);
            this.SettingsButton.Text = "Settings";
            this.SettingsButton.Click += new System.EventHandler(this.SettingsButton_Click);
            // 
            // ReportButton
            // 
            this.ReportButton.AutoSize = false;
            this.ReportButton.Name = "ReportButton";
            this.ReportButton.Size = new System.Drawing.Size(64, 22);
            this.ReportButton.Text = "Report";
            this.ReportButton.Click += new System.EventHandler(this.ReportButton_Click);
            // 
            // PrioritiesButton
            // 
            this.PrioritiesButton.AutoSize = false;
            this.PrioritiesButton.Name = "PrioritiesButton";
            this.PrioritiesButton.Size = new System.Drawing.Size(64, 22);
            this.PrioritiesButton.Text = "Priorities";
            this.PrioritiesButton.Click += new System.EventHandler(this.PrioritiesButton_Click);
            // 
            // ReferencesButton
            // 
            this.ReferencesButton.AutoSize = false;
            this.ReferencesButton.Name = "ReferencesButton";
            this.ReferencesButton.Size = new System.Drawing.Size(64, 22);
            this.ReferencesButton.Text = "References";
            this.ReferencesButton.Click += new System.EventHandler(this.ReferencesButton_Click);
            // 
            // ActionByButton
            // 
            this.ActionByButton.AutoSize = false;
            this.ActionByButton.Name = "ActionByButton";
            this.ActionByButton.Size = new System.Drawing.Size(64, 22);
            this.ActionByButton.Text = "Action By";
            this.ActionByButton.Click += new System.EventHandler(this.ActionByButton_Click);
            // 
            // SubjectsButton
            // 
            this.SubjectsButton.AutoSize = false;
            this.SubjectsButton.Name = "SubjectsButton";
            this.SubjectsButton.Size = new System.Drawing.Size(64, 22);
            this.SubjectsButton.Text = "Subjects";
            this.SubjectsButton.Click += new System.EventHandler(this.SubjectsButton_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // SelectLanguageButton
            // 
            this.SelectLanguageButton.AutoSize = false;
            this.SelectLanguageButton.Name = "SelectLanguageButton";
            this.SelectLanguageButton.Size = new System.Drawing.Size(74, 22);
            this.SelectLanguageButton.Text = "Language";
            this.SelectLanguageButton.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.LanguageButton_DropDownItemClicked);
            // 
            // FontSizeButton
            // 
            this.FontSizeButton.AutoSize = false;
            this.FontSizeButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FontSizeMenuItem8,
            this.FontSizeMenuItem9,
            this.FontSizeMenuItem10,
            this.FontSizeMenuItem12,
            this.FontSizeMenuItem14});
            this.FontSizeButton.Name = "FontSizeButton";
            this.FontSizeButton.Size = new System.Drawing.Size(74, 22);
            this.FontSizeButton.Text = "Font Size";
            this.FontSizeButton.ButtonClick += new System.EventHandler(this.FontSizeButton_ButtonClick);
            this.FontSizeButton.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.FontSizeButton_DropDownItemClicked);
            // 
            // ApplicationLabelsButton
            // 
            this.ApplicationLabelsButton.AutoSize = false;
            this.ApplicationLabelsButton.Name = "ApplicationLabelsButton";
            this.ApplicationLabelsButton.Size = new System.Drawing.Size(64, 22);
            this.ApplicationLabelsButton.Text = "Labels";
            this.ApplicationLabelsButton.Click += new System.EventHandler(this.ApplicationLabelsButton_Click);
            // 
            // AuditTrailButton
            // 
            this.AuditTrailButton.AutoSize = false;
            this.AuditTrailButton.Name = "AuditTrailButton";
            this.AuditTrailButton.Size = new System.Drawing.Size(64, 22);
            this.AuditTrailButton.Text = "Audit Trail";
            this.AuditTrailButton.Click += new System.EventHandler(this.AuditTrailButton_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // HelpButton
            // 
            this.HelpButton.AutoSize = false;
            this.HelpButton.Name = "HelpButton";
            this.HelpButton.Size = new System.Drawing.Size(64, 22);
            this.HelpButton.Text = "Help";
            this.HelpButton.Click += new System.EventHandler(this.HelpButton_Click);
            // 
            // AboutButton
            // 
            this.AboutButton.AutoSize = false;
            this.AboutButton.Name = "AboutButton";
            this.AboutButton.Size = new System.Drawing.Size(64, 22);
            this.AboutButton.Text = "About";
            this.AboutButton.Click += new System.EventHandler(this.AboutButton_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // ExitButton
            // 
            this.ExitButton.AutoSize = false;
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new System.Drawing.Size(64, 22);
            this.ExitButton.Text = "Exit";
            this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
            // 
            // FontSizeMenuItem8
            // 
            this.FontSizeMenuItem8.Name = "FontSizeMenuItem8";
            this.FontSizeMenuItem8.Size = new System.Drawing.Size(86, 22);
            this.FontSizeMenuItem8.Text = "8";
            // 
            // FontSizeMenuItem9
            // 
            this.FontSizeMenuItem9.Name = "FontSizeMenuItem9";
            this.FontSizeMenuItem9.Size = new System.Drawing.Size(86, 22);
            this.FontSizeMenuItem9.Text = "9";
            // 
            // FontSizeMenuItem10
            // 
            this.FontSizeMenuItem10.Name = "FontSizeMenuItem10";
            this.FontSizeMenuItem10.Size = new System.Drawing.Size(86, 22);
            this.FontSizeMenuItem10.Text = "10";
            // 
            // FontSizeMenuItem12
            // 
            this.FontSizeMenuItem12.Name = "FontSizeMenuItem12";
            this.FontSizeMenuItem12.Size = new System.Drawing.Size(86, 22);
            this.FontSizeMenuItem12.Text = "12";
            // 
            // FontSizeMenuItem14
            // 
            this.FontSizeMenuItem14.Name = "FontSizeMenuItem14";
            this.FontSizeMenuItem14.Size = new System.Drawing.Size(86, 22);
            this.FontSizeMenuItem14.Text = "14";
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.UserNameLabel,
            this.dummySpringLabel,
            this.ActivationStatusLabel,
            this.ApplicationDeactivationLabel});
            this.statusStrip.Location = new System.Drawing.Point(0, 678);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(1000, 22);
            // 
            // UserNameLabel
            // 
            this.UserNameLabel.Name = "UserNameLabel";
            this.UserNameLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // dummySpringLabel
            // 
            this.dummySpringLabel.Name = "dummySpringLabel";
            this.dummySpringLabel.Size = new System.Drawing.Size(919, 17);
            this.dummySpringLabel.Spring = true;
            // 
            // ActivationStatusLabel
            // 
            this.ActivationStatusLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ActivationStatusLabel.Image = ((System.Drawing.Image)(resources.GetObject("ActivationStatusLabel.Image")));
            this.ActivationStatusLabel.IsLink = true;
            this.ActivationStatusLabel.Name = "ActivationStatusLabel";
            this.ActivationStatusLabel.Size = new System.Drawing.Size(16, 17);
            this.ActivationStatusLabel.Click += new System.EventHandler(this.ActivationStatusLabel_Click);
            // 
            // ApplicationDeactivationLabel
            // 
            this.ApplicationDeactivationLabel.IsLink = true;
            this.ApplicationDeactivationLabel.Name = "ApplicationDeactivationLabel";
            this.ApplicationDeactivationLabel.Size = new System.Drawing.Size(65, 17);
            this.ApplicationDeactivationLabel.Text = "Deactivate";
            this.ApplicationDeactivationLabel.Visible = false;
            this.ApplicationDeactivationLabel.Click += new System.EventHandler(this.ApplicationDeactivationLabel_Click);
            this.ApplicationDeactivationLabel.MouseHover += new System.EventHandler(this.ApplicationDeactivationLabel_MouseHover);
            this.ApplicationDeactivationLabel.MouseLeave += new System.EventHandler(this.ApplicationDeactivationLabel_MouseLeave);
            // 
            // WorkingDateLabel
            // 
            this.WorkingDateLabel.AutoSize = true;
            this.WorkingDateLabel.Location = new System.Drawing.Point(12, 33);
            this.WorkingDateLabel.Name = "WorkingDateLabel";
            this.WorkingDateLabel.Size = new System.Drawing.Size(73, 13);
            this.WorkingDateLabel.Text = "Working Date";
            this.WorkingDateLabel.Visible = false;
            // 
            // WorkingDateText
            // 
            this.WorkingDateText.Location = new System.Drawing.Point(100, 30);
            this.WorkingDateText.Name = "WorkingDateText";
            this.WorkingDateText.Size = new System.Drawing.Size(100, 20);
            this.WorkingDateText.Visible = false;
            this.WorkingDateText.Click += new System.EventHandler(this.WorkingDateText_Click);
            this.WorkingDateText.Enter += new System.EventHandler(this.WorkingDateText_Enter);
            this.WorkingDateText.Leave += new System.EventHandler(this.WorkingDateText_Leave);
            this.WorkingDateText.MouseClick += new System.Windows.Forms.MouseEventHandler(this.WorkingDateText_MouseClick);
            this.WorkingDateText.Validating += new System.ComponentModel.CancelEventHandler(this.WorkingDateText_Validating);
            // 
            // UpButton
            // 
            this.UpButton.Image = ((System.Drawing.Image)(resources.GetObject("UpButton.Image")));
            this.UpButton.Location = new System.Drawing.Point(200, 30);
            this.UpButton.Name = "UpButton";
            this.UpButton.Size = new System.Drawing.Size(20, 10);
            this.UpButton.TabStop = false;
            this.UpButton.Visible = false;
            this.UpButton.Click += new System.EventHandler(this.UpButton_Click);
            // 
            // DownButton
            // 
            this.DownButton.Image = ((System.Drawing.Image)(resources.GetObject("DownButton.Image")));
            this.DownButton.Location = new System.Drawing.Point(200, 40);
            this.DownButton.Name = "DownButton";
            this.DownButton.Size = new System.Drawing.Size(20, 10);
            this.DownButton.TabStop = false;
            this.DownButton.Visible = false;
            this.DownButton.Click += new System.EventHandler(this.DownButton_Click);
            // 
            // WorkingPeriodText
            // 
            this.WorkingPeriodText.Location = new System.Drawing.Point(230, 33);
            this.WorkingPeriodText.Name = "WorkingPeriodText";
            this.WorkingPeriodText.ReadOnly = true;
            this.WorkingPeriodText.Size = new System.Drawing.Size(180, 13);
            this.WorkingPeriodText.TabStop = false;
            this.WorkingPeriodText.Visible = false;
            // 
            // RefreshButton
            // 
            this.RefreshButton.Location = new System.Drawing.Point(420, 28);
            this.RefreshButton.Name = "RefreshButton";
            this.RefreshButton.Size = new System.Drawing.Size(75, 24);
            this.RefreshButton.Text = "Refresh";
            this.RefreshButton.Visible = false;
            this.RefreshButton.Click += new System.EventHandler(this.RefreshButton_Click);
            // 
            // WorkingDateCalendar
            // 
            this.WorkingDateCalendar.Location = new System.Drawing.Point(100, 53);
            this.WorkingDateCalendar.MaxSelectionCount = 1;
            this.WorkingDateCalendar.Name = "WorkingDateCalendar";
            this.WorkingDateCalendar.Visible = false;
            this.WorkingDateCalendar.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.WorkingDateCalendar_DateSelected);
            this.WorkingDateCalendar.Leave += new System.EventHandler(this.WorkingDateCalendar_Leave);
            // 
            // InspectionTabControl
            // 
            this.InspectionTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.InspectionTabControl.Controls.Add(this.CurrentInspectionTabPage);
            this.InspectionTabControl.Controls.Add(this.PreviousInspectionsTabPage);
            this.InspectionTabControl.ItemSize = new System.Drawing.Size(150, 22);
            this.InspectionTabControl.Location = new System.Drawing.Point(0, 56);
            this.InspectionTabControl.Name = "InspectionTabControl";
            this.InspectionTabControl.SelectedIndex = 0;
            this.InspectionTabControl.Size = new System.Drawing.Size(1000, 622);
            this.InspectionTabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.InspectionTabControl.Visible = false;
            this.InspectionTabControl.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.InspectionTabControl_Selecting);
            // 
            // CurrentInspectionTabPage
            // 
            this.CurrentInspectionTabPage.Controls.Add(this.StatB2Pct3MonthTextBox);
            this.CurrentInspectionTabPage.Controls.Add(this.StatB2PctPrevMonthTextBox);
            this.CurrentInspectionTabPage.Controls.Add(this.StatB2PctTodayTextBox);
            this.CurrentInspectionTabPage.Controls.Add(this.StatB2TextBox);
            this.CurrentInspectionTabPage.Controls.Add(this.StatBCountClosedTextBox);
            this.CurrentInspectionTabPage.Controls.Add(this.StatBCountPendingTextBox);
            this.CurrentInspectionTabPage.Controls.Add(this.StatB1Pct3MonthTextBox);
            this.CurrentInspectionTabPage.Controls.Add(this.StatB1PctPrevMonthTextBox);
            this.CurrentInspectionTabPage.Controls.Add(this.StatB1PctTodayTextBox);
            this.CurrentInspectionTabPage.Controls.Add(this.StatB1TextBox);
            this.CurrentInspectionTabPage.Controls.Add(this.StatBCountCriticalTextBox);
            this.CurrentInspectionTabPage.Controls.Add(this.StatBCountRaisedTextBox);
            this.CurrentInspectionTabPage.Controls.Add(this.InspectionsBackPanel);
            this.CurrentInspectionTabPage.Controls.Add(this.PhotoLabel);
            this.CurrentInspectionTabPage.Controls.Add(this.StatusLabel);
            this.CurrentInspectionTabPage.Controls.Add(this.PriorityLabel);
            this.CurrentInspectionTabPage.Controls.Add(this.ActionByLabel);
            this.CurrentInspectionTabPage.Controls.Add(this.ReferenceLabel);
            this.CurrentInspectionTabPage.Controls.Add(this.FindingLabel);
            this.CurrentInspectionTabPage.Controls.Add(this.SubjectLabel);
            this.CurrentInspectionTabPage.Controls.Add(this.RefNoLabel);
            this.CurrentInspectionTabPage.Controls.Add(this.PasteButton);
            this.CurrentInspectionTabPage.Controls.Add(this.DeleteRecordButton);
            this.CurrentInspectionTabPage.Controls.Add(this.AddRecordButton);
            this.CurrentInspectionTabPage.Location = new System.Drawing.Point(4, 26);
            this.CurrentInspectionTabPage.Name = "CurrentInspectionTabPage";
            this.CurrentInspectionTabPage.Size = new System.Drawing.Size(992, 592);
            this.CurrentInspectionTabPage.Text = "Current Inspections";
            this.CurrentInspectionTabPage.UseVisualStyleBackColor = true;
            // 
            // AddRecordButton
            // 
            this.AddRecordButton.Location = new System.Drawing.Point(6, 6);
            this.AddRecordButton.Name = "AddRecordButton";
            this.AddRecordButton.Size = new System.Drawing.Size(100, 25);
            this.AddRecordButton.Text = "Add Record";
            this.AddRecordButton.Click += new System.EventHandler(this.AddRecordButton_Click);
            // 
            // DeleteRecordButton
            // 
            this.DeleteRecordButton.Location = new System.Drawing.Point(116, 6);
            this.DeleteRecordButton.Name = "DeleteRecordButton";
            this.DeleteRecordButton.Size = new System.Drawing.Size(100, 25);
            this.DeleteRecordButton.Text = "Delete Record";
            this.DeleteRecordButton.Click += new System.EventHandler(this.DeleteRecordButton_Click);
            // 
            // PasteButton
            // 
            this.PasteButton.Location = new System.Drawing.Point(116, 33);
            this.PasteButton.Name = "PasteButton";
            this.PasteButton.Size = new System.Drawing.Size(100, 25);
            this.PasteButton.Text = "Paste";
            this.PasteButton.Visible = false;
            this.PasteButton.Click += new System.EventHandler(this.PasteButton_Click);
            // 
            // RefNoLabel
            // 
            this.RefNoLabel.Location = new System.Drawing.Point(3, 62);
            this.RefNoLabel.Name = "RefNoLabel";
            this.RefNoLabel.ReadOnly = true;
            this.RefNoLabel.Size = new System.Drawing.Size(100, 20);
            this.RefNoLabel.TabStop = false;
            this.RefNoLabel.Text = "Ref No";
            this.RefNoLabel.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // SubjectLabel
            // 
            this.SubjectLabel.Location = new System.Drawing.Point(105, 62);
            this.SubjectLabel.Name = "SubjectLabel";
            this.SubjectLabel.ReadOnly = true;
            this.SubjectLabel.Size = new System.Drawing.Size(200, 20);
            this.SubjectLabel.TabStop = false;
            this.SubjectLabel.Text = "Subject";
            this.SubjectLabel.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // FindingLabel
            // 
            this.FindingLabel.Location = new System.Drawing.Point(307, 62);
            this.FindingLabel.Name = "FindingLabel";
            this.FindingLabel.ReadOnly = true;
            this.FindingLabel.Size = new System.Drawing.Size(300, 20);
            this.FindingLabel.TabStop = false;
            this.FindingLabel.Text = "Finding";
            this.FindingLabel.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ReferenceLabel
            // 
            this.ReferenceLabel.Location = new System.Drawing.Point(609, 62);
            this.ReferenceLabel.Name = "ReferenceLabel";
            this.ReferenceLabel.ReadOnly = true;
            this.ReferenceLabel.Size = new System.Drawing.Size(100, 20);
            this.ReferenceLabel.TabStop = false;
            this.ReferenceLabel.Text = "Reference";
            this.ReferenceLabel.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ActionByLabel
            // 
            this.ActionByLabel.Location = new System.Drawing.Point(711, 62);
            this.ActionByLabel.Name = "ActionByLabel";
            this.ActionByLabel.ReadOnly = true;
            this.ActionByLabel.Size = new System.Drawing.Size(100, 20);
            this.ActionByLabel.TabStop = false;
            this.ActionByLabel.Text = "Action By";
            this.ActionByLabel.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // PriorityLabel
            // 
            this.PriorityLabel.Location = new System.Drawing.Point(813, 62);
            this.PriorityLabel.Name = "PriorityLabel";
            this.PriorityLabel.ReadOnly = true;
            this.PriorityLabel.Size = new System.Drawing.Size(100, 20);
            this.PriorityLabel.TabStop = false;
            this.PriorityLabel.Text = "Priority";
            this.PriorityLabel.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // StatusLabel
            // 
            this.StatusLabel.Location = new System.Drawing.Point(915, 62);
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.ReadOnly = true;
            this.StatusLabel.Size = new System.Drawing.Size(100, 20);
            this.StatusLabel.TabStop = false;
            this.StatusLabel.Text = "Status";
            this.StatusLabel.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // PhotoLabel
            // 
            this.PhotoLabel.Location = new System.Drawing.Point(1017, 62);
            this.PhotoLabel.Name = "PhotoLabel";
            this.PhotoLabel.ReadOnly = true;
            this.PhotoLabel.Size = new System.Drawing.Size(100, 20);
            this.PhotoLabel.TabStop = false;
            this.PhotoLabel.Text = "Photo";
            this.PhotoLabel.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // InspectionsBackPanel
            // 
            this.InspectionsBackPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.InspectionsBackPanel.AutoScroll = true;
            this.InspectionsBackPanel.Controls.Add(this.AttachedFileRemoveButton);
            this.InspectionsBackPanel.Controls.Add(this.AttachedFileAttachButton);
            this.InspectionsBackPanel.Location = new System.Drawing.Point(0, 84);
            this.InspectionsBackPanel.Name = "InspectionsBackPanel";
            this.InspectionsBackPanel.Size = new System.Drawing.Size(992, 508);
            this.InspectionsBackPanel.Scroll += new System.Windows.Forms.ScrollEventHandler(this.InspectionsBackPanel_Scroll);
            // 
            // AttachedFileAttachButton
            // 
            this.AttachedFileAttachButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.AttachedFileAttachButton.Location = new System.Drawing.Point(875, 3);
            this.AttachedFileAttachButton.Name = "AttachedFileAttachButton";
            this.AttachedFileAttachButton.Size = new System.Drawing.Size(20, 20);
            this.AttachedFileAttachButton.Visible = false;
            this.AttachedFileAttachButton.Click += new System.EventHandler(this.AttachedFileAttachButton_Click);
            // 
            // AttachedFileRemoveButton
            // 
            this.AttachedFileRemoveButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.AttachedFileRemoveButton.Location = new System.Drawing.Point(850, 3);
            this.AttachedFileRemoveButton.Name = "AttachedFileRemoveButton";
            this.AttachedFileRemoveButton.Size = new System.Drawing.Size(20, 20);
            this.AttachedFileRemoveButton.Visible = false;
            this.AttachedFileRemoveButton.Click += new System.EventHandler(this.AttachedFileRemoveButton_Click);
            // 
            // StatBCountRaisedTextBox
            // 
            this.StatBCountRaisedTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.StatBCountRaisedTextBox.Location = new System.Drawing.Point(407, 6);
            this.StatBCountRaisedTextBox.Name = "StatBCountRaisedTextBox";
            this.StatBCountRaisedTextBox.ReadOnly = true;
            this.StatBCountRaisedTextBox.Size = new System.Drawing.Size(90, 20);
            this.StatBCountRaisedTextBox.TabStop = false;
            this.StatBCountRaisedTextBox.Visible = false;
            // 
            // StatBCountCriticalTextBox
            // 
            this.StatBCountCriticalTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.StatBCountCriticalTextBox.Location = new System.Drawing.Point(499, 6);
            this.StatBCountCriticalTextBox.Name = "StatBCountCriticalTextBox";
            this.StatBCountCriticalTextBox.ReadOnly = true;
            this.StatBCountCriticalTextBox.Size = new System.Drawing.Size(90, 20);
            this.StatBCountCriticalTextBox.TabStop = false;
            this.StatBCountCriticalTextBox.Visible = false;
            // 
            // StatB1TextBox
            // 
            this.StatB1TextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.StatB1TextBox.Location = new System.Drawing.Point(594, 6);
            this.StatB1TextBox.Name = "StatB1TextBox";
            this.StatB1TextBox.ReadOnly = true;
            this.StatB1TextBox.Size = new System.Drawing.Size(30, 20);
            this.StatB1TextBox.TabStop = false;
            this.StatB1TextBox.Text = "B1";
            this.StatB1TextBox.Visible = false;
            // 
            // StatB1PctTodayTextBox
            // 
            this.StatB1PctTodayTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.StatB1PctTodayTextBox.Location = new System.Drawing.Point(626, 6);
            this.StatB1PctTodayTextBox.Name = "StatB1PctTodayTextBox";
            this.StatB1PctTodayTextBox.ReadOnly = true;
            this.StatB1PctTodayTextBox.Size = new System.Drawing.Size(110, 20);
            this.StatB1PctTodayTextBox.TabStop = false;
            this.StatB1PctTodayTextBox.Visible = false;
            // 
            // StatB1PctPrevMonthTextBox
            // 
            this.StatB1PctPrevMonthTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.StatB1PctPrevMonthTextBox.Location = new System.Drawing.Point(738, 6);
            this.StatB1PctPrevMonthTextBox.Name = "StatB1PctPrevMonthTextBox";
            this.StatB1PctPrevMonthTextBox.ReadOnly = true;
            this.StatB1PctPrevMonthTextBox.Size = new System.Drawing.Size(130, 20);
            this.StatB1PctPrevMonthTextBox.TabStop = false;
            this.StatB1PctPrevMonthTextBox.Visible = false;
            // 
            // StatB1Pct3MonthTextBox
            // 
            this.StatB1Pct3MonthTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.StatB1Pct3MonthTextBox.Location = new System.Drawing.Point(870, 6);
            this.StatB1Pct3MonthTextBox.Name = "StatB1Pct3MonthTextBox";
            this.StatB1Pct3MonthTextBox.ReadOnly = true;
            this.StatB1Pct3MonthTextBox.Size = new System.Drawing.Size(120, 20);
            this.StatB1Pct3MonthTextBox.TabStop = false;
            this.StatB1Pct3MonthTextBox.Visible = false;
            // 
            // StatBCountPendingTextBox
            // 
            this.StatBCountPendingTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.StatBCountPendingTextBox.Location = new System.Drawing.Point(407, 28);
            this.StatBCountPendingTextBox.Name = "StatBCountPendingTextBox";
            this.StatBCountPendingTextBox.ReadOnly = true;
            this.StatBCountPendingTextBox.Size = new System.Drawing.Size(90, 20);
            this.StatBCountPendingTextBox.TabStop = false;
            this.StatBCountPendingTextBox.Visible = false;
            // 
            // StatBCountClosedTextBox
            // 
            this.StatBCountClosedTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.StatBCountClosedTextBox.Location = new System.Drawing.Point(499, 28);
            this.StatBCountClosedTextBox.Name = "StatBCountClosedTextBox";
            this.StatBCountClosedTextBox.ReadOnly = true;
            this.StatBCountClosedTextBox.Size = new System.Drawing.Size(90, 20);
            this.StatBCountClosedTextBox.TabStop = false;
            this.StatBCountClosedTextBox.Visible = false;
            // 
            // StatB2TextBox
            // 
            this.StatB2TextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.StatB2TextBox.Location = new System.Drawing.Point(594, 28);
            this.StatB2TextBox.Name = "StatB2TextBox";
            this.StatB2TextBox.ReadOnly = true;
            this.StatB2TextBox.Size = new System.Drawing.Size(30, 20);
            this.StatB2TextBox.TabStop = false;
            this.StatB2TextBox.Text = "B2";
            this.StatB2TextBox.Visible = false;
            // 
            // StatB2PctTodayTextBox
            // 
            this.StatB2PctTodayTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.StatB2PctTodayTextBox.Location = new System.Drawing.Point(626, 28);
            this.StatB2PctTodayTextBox.Name = "StatB2PctTodayTextBox";
            this.StatB2PctTodayTextBox.ReadOnly = true;
            this.StatB2PctTodayTextBox.Size = new System.Drawing.Size(110, 20);
            this.StatB2PctTodayTextBox.TabStop = false;
            this.StatB2PctTodayTextBox.Visible = false;
            // 
            // StatB2PctPrevMonthTextBox
            // 
            this.StatB2PctPrevMonthTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.StatB2PctPrevMonthTextBox.Location = new System.Drawing.Point(738, 28);
            this.StatB2PctPrevMonthTextBox.Name = "StatB2PctPrevMonthTextBox";
            this.StatB2PctPrevMonthTextBox.ReadOnly = true;
            this.StatB2PctPrevMonthTextBox.Size = new System.Drawing.Size(130, 20);
            this.StatB2PctPrevMonthTextBox.TabStop = false;
            this.StatB2PctPrevMonthTextBox.Visible = false;
            // 
            // StatB2Pct3MonthTextBox
            // 
            this.StatB2Pct3MonthTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.StatB2Pct3MonthTextBox.Location = new System.Drawing.Point(870, 28);
            this.StatB2Pct3MonthTextBox.Name = "StatB2Pct3MonthTextBox";
            this.StatB2Pct3MonthTextBox.ReadOnly = true;
            this.StatB2Pct3MonthTextBox.Size = new System.Drawing.Size(120, 20);
            this.StatB2Pct3MonthTextBox.TabStop = false;
            this.StatB2Pct3MonthTextBox.Visible = false;
            // 
            // PreviousInspectionsTabPage
            // 
            this.PreviousInspectionsTabPage.Controls.Add(this.PreviousInspectionsPanel);
            this.PreviousInspectionsTabPage.Controls.Add(this.FilterOptionsPanel);
            this.PreviousInspectionsTabPage.Location = new System.Drawing.Point(4, 26);
            this.PreviousInspectionsTabPage.Name = "PreviousInspectionsTabPage";
            this.PreviousInspectionsTabPage.Size = new System.Drawing.Size(992, 592);
            this.PreviousInspectionsTabPage.Text = "Previous Inspections";
            this.PreviousInspectionsTabPage.UseVisualStyleBackColor = true;
            // 
            // FilterOptionsPanel
            // 
            this.FilterOptionsPanel.Controls.Add(this.StatA43MonthTextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatA4PrevMonthTextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatA4ThisMonthTextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatA4TextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatA33MonthTextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatA3PrevMonthTextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatA3ThisMonthTextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatA3TextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatA23MonthTextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatA2PrevMonthTextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatA2ThisMonthTextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatA2TextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatA13MonthTextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatA1PrevMonthTextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatA1ThisMonthTextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatA1TextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatACountObsoleteTextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatACountPendingTextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatACountClosedTextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatACountCriticalTextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatACountRaisedTextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatA3MonthTextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatAPrevMonthTextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatAThisMonthTextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatANosOfItemsTextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatC43MonthTextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatC4PrevMonthTextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatC4ThisMonthTextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatC4TextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatC33MonthTextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatC3PrevMonthTextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatC3ThisMonthTextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatC3TextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatC23MonthTextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatC2PrevMonthTextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatC2ThisMonthTextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatC2TextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatC13MonthTextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatC1PrevMonthTextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatC1ThisMonthTextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatC1TextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatCCountObsoleteTextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatCCountPendingTextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatCCountClosedTextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatCCountCriticalTextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatCCountRaisedTextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatC3MonthTextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatCPrevMonthTextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatCThisMonthTextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatCNosOfItemsTextBox);
            this.FilterOptionsPanel.Controls.Add(this.StatusFilterListBox);
            this.FilterOptionsPanel.Controls.Add(this.StatusFilterLabel);
            this.FilterOptionsPanel.Controls.Add(this.PriorityFilterListBox);
            this.FilterOptionsPanel.Controls.Add(this.PriorityFilterLabel);
            this.FilterOptionsPanel.Controls.Add(this.ActionByFilterListBox);
            this.FilterOptionsPanel.Controls.Add(this.ActionByFilterLabel);
            this.FilterOptionsPanel.Controls.Add(this.DateToDateTimePicker);
            this.FilterOptionsPanel.Controls.Add(this.DateFromDateTimePicker);
            this.FilterOptionsPanel.Controls.Add(this.DateToLabel);
            this.FilterOptionsPanel.Controls.Add(this.DateFromLabel);
            this.FilterOptionsPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.FilterOptionsPanel.Location = new System.Drawing.Point(0, 0);
            this.FilterOptionsPanel.Name = "FilterOptionsPanel";
            this.FilterOptionsPanel.Size = new System.Drawing.Size(992, 236);
            // 
            // DateFromLabel
            // 
            this.DateFromLabel.AutoSize = true;
            this.DateFromLabel.Location = new System.Drawing.Point(6, 10);
            this.DateFromLabel.Name = "DateFromLabel";
            this.DateFromLabel.Size = new System.Drawing.Size(30, 13);
            this.DateFromLabel.Text = "From";
            // 
            // DateToLabel
            // 
            this.DateToLabel.AutoSize = true;
            this.DateToLabel.Location = new System.Drawing.Point(6, 41);
            this.DateToLabel.Name = "DateToLabel";
            this.DateToLabel.Size = new System.Drawing.Size(20, 13);
            this.DateToLabel.Text = "To";
            // 
            // DateFromDateTimePicker
            // 
            this.DateFromDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.DateFromDateTimePicker.Location = new System.Drawing.Point(50, 6);
            this.DateFromDateTimePicker.Name = "DateFromDateTimePicker";
            this.DateFromDateTimePicker.Size = new System.Drawing.Size(110, 20);
            this.DateFromDateTimePicker.ValueChanged += new System.EventHandler(this.DateFromDateTimePicker_ValueChanged);
            // 
            // DateToDateTimePicker
            // 
            this.DateToDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.DateToDateTimePicker.Location = new System.Drawing.Point(50, 37);
            this.DateToDateTimePicker.Name = "DateToDateTimePicker";
            this.DateToDateTimePicker.Size = new System.Drawing.Size(110, 20);
            this.DateToDateTimePicker.ValueChanged += new System.EventHandler(this.DateToDateTimePicker_ValueChanged);
            // 
            // ActionByFilterLabel
            // 
            this.ActionByFilterLabel.AutoSize = true;
            this.ActionByFilterLabel.Location = new System.Drawing.Point(200, 10);
            this.ActionByFilterLabel.Name = "ActionByFilterLabel";
            this.ActionByFilterLabel.Size = new System.Drawing.Size(50, 13);
            this.ActionByFilterLabel.Text = "Action By";
            // 
            // ActionByFilterListBox
            // 
            this.ActionByFilterListBox.Location = new System.Drawing.Point(255, 6);
            this.ActionByFilterListBox.Name = "ActionByFilterListBox";
            this.ActionByFilterListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.ActionByFilterListBox.Size = new System.Drawing.Size(120, 95);
            this.ActionByFilterListBox.SelectedValueChanged += new System.EventHandler(this.ActionByFilterListBox_SelectedValueChanged);
            // 
            // PriorityFilterLabel
            // 
            this.PriorityFilterLabel.AutoSize = true;
            this.PriorityFilterLabel.Location = new System.Drawing.Point(405, 10);
            this.PriorityFilterLabel.Name = "PriorityFilterLabel";
            this.PriorityFilterLabel.Size = new System.Drawing.Size(50, 13);
            this.PriorityFilterLabel.Text = "Priority";
            // 
            // PriorityFilterListBox
            // 
            this.PriorityFilterListBox.Location = new System.Drawing.Point(460, 6);
            this.PriorityFilterListBox.Name = "PriorityFilterListBox";
            this.PriorityFilterListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.PriorityFilterListBox.Size = new System.Drawing.Size(120, 95);
            this.PriorityFilterListBox.SelectedValueChanged += new System.EventHandler(this.PriorityFilterListBox_SelectedValueChanged);
            // 
            // StatusFilterLabel
            // 
            this.StatusFilterLabel.AutoSize = true;
            this.StatusFilterLabel.Location = new System.Drawing.Point(610, 10);
            this.StatusFilterLabel.Name = "StatusFilterLabel";
            this.StatusFilterLabel.Size = new System.Drawing.Size(50, 13);
            this.StatusFilterLabel.Text = "Status";
            // 
            // StatusFilterListBox
            // 
            this.StatusFilterListBox.Location = new System.Drawing.Point(665, 6);
            this.StatusFilterListBox.Name = "StatusFilterListBox";
            this.StatusFilterListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.StatusFilterListBox.Size = new System.Drawing.Size(120, 95);
            this.StatusFilterListBox.SelectedValueChanged += new System.EventHandler(this.StatusFilterListBox_SelectedValueChanged);
            // 
            // StatCNosOfItemsTextBox
            // 
            this.StatCNosOfItemsTextBox.Location = new System.Drawing.Point(6, 112);
            this.StatCNosOfItemsTextBox.Name = "StatCNosOfItemsTextBox";
            this.StatCNosOfItemsTextBox.ReadOnly = true;
            this.StatCNosOfItemsTextBox.Size = new System.Drawing.Size(209, 20);
            this.StatCNosOfItemsTextBox.TabStop = false;
            this.StatCNosOfItemsTextBox.Text = "Section C: No. of Items";
            this.StatCNosOfItemsTextBox.Visible = false;
            // 
            // StatCThisMonthTextBox
            // 
            this.StatCThisMonthTextBox.Location = new System.Drawing.Point(211, 112);
            this.StatCThisMonthTextBox.Name = "StatCThisMonthTextBox";
            this.StatCThisMonthTextBox.ReadOnly = true;
            this.StatCThisMonthTextBox.Size = new System.Drawing.Size(73, 20);
            this.StatCThisMonthTextBox.TabStop = false;
            this.StatCThisMonthTextBox.Text = "This Month";
            this.StatCThisMonthTextBox.Visible = false;
            // 
            // StatCPrevMonthTextBox
            // 
            this.StatCPrevMonthTextBox.Location = new System.Drawing.Point(284, 112);
            this.StatCPrevMonthTextBox.Name = "StatCPrevMonthTextBox";
            this.StatCPrevMonthTextBox.ReadOnly = true;
            this.StatCPrevMonthTextBox.Size = new System.Drawing.Size(74, 20);
            this.StatCPrevMonthTextBox.TabStop = false;
            this.StatCPrevMonthTextBox.Text = "Prev.Month";
            this.StatCPrevMonthTextBox.Visible = false;
            // 
            // StatC3MonthTextBox
            // 
            this.StatC3MonthTextBox.Location = new System.Drawing.Point(357, 112);
            this.StatC3MonthTextBox.Name = "StatC3MonthTextBox";
            this.StatC3MonthTextBox.ReadOnly = true;
            this.StatC3MonthTextBox.Size = new System.Drawing.Size(59, 20);
            this.StatC3MonthTextBox.TabStop = false;
            this.StatC3MonthTextBox.Text = "3-Month";
            this.StatC3MonthTextBox.Visible = false;
            // 
            // StatCCountRaisedTextBox
            // 
            this.StatCCountRaisedTextBox.Location = new System.Drawing.Point(6, 134);
            this.StatCCountRaisedTextBox.Name = "StatCCountRaisedTextBox";
            this.StatCCountRaisedTextBox.ReadOnly = true;
            this.StatCCountRaisedTextBox.Size = new System.Drawing.Size(88, 20);
            this.StatCCountRaisedTextBox.TabStop = false;
            this.StatCCountRaisedTextBox.Visible = false;
            // 
            // StatCCountCriticalTextBox
            // 
            this.StatCCountCriticalTextBox.Location = new System.Drawing.Point(93, 134);
            this.StatCCountCriticalTextBox.Name = "StatCCountCriticalTextBox";
            this.StatCCountCriticalTextBox.ReadOnly = true;
            this.StatCCountCriticalTextBox.Size = new System.Drawing.Size(88, 20);
            this.StatCCountCriticalTextBox.TabStop = false;
            this.StatCCountCriticalTextBox.Visible = false;
            // 
            // StatC1TextBox
            // 
            this.StatC1TextBox.Location = new System.Drawing.Point(182, 134);
            this.StatC1TextBox.Name = "StatC1TextBox";
            this.StatC1TextBox.ReadOnly = true;
            this.StatC1TextBox.Size = new System.Drawing.Size(29, 20);
            this.StatC1TextBox.TabStop = false;
            this.StatC1TextBox.Text = "C1";
            this.StatC1TextBox.Visible = false;
            // 
            // StatC1ThisMonthTextBox
            // 
            this.StatC1ThisMonthTextBox.Location = new System.Drawing.Point(211, 134);
            this.StatC1ThisMonthTextBox.Name = "StatC1ThisMonthTextBox";
            this.StatC1ThisMonthTextBox.ReadOnly = true;
            this.StatC1ThisMonthTextBox.Size = new System.Drawing.Size(73, 20);
            this.StatC1ThisMonthTextBox.TabStop = false;
            this.StatC1ThisMonthTextBox.Visible = false;
            // 
            // StatC1PrevMonthTextBox
            // 
            this.StatC1PrevMonthTextBox.Location = new System.Drawing.Point(284, 134);
            this.StatC1PrevMonthTextBox.Name = "StatC1PrevMonthTextBox";
            this.StatC1PrevMonthTextBox.ReadOnly = true;
            this.StatC1PrevMonthTextBox.Size = new System.Drawing.Size(74, 20);
            this.StatC1PrevMonthTextBox.TabStop = false;
            this.StatC1PrevMonthTextBox.Visible = false;
            // 
            // StatC13MonthTextBox
            // 
            this.StatC13MonthTextBox.Location = new System.Drawing.Point(357, 134);
            this.StatC13MonthTextBox.Name = "StatC13MonthTextBox";
            this.StatC13MonthTextBox.ReadOnly = true;
            this.StatC13MonthTextBox.Size = new System.Drawing.Size(59, 20);
            this.StatC13MonthTextBox.TabStop = false;
            this.StatC13MonthTextBox.Visible = false;
            // 
            // StatCCountClosedTextBox
            // 
            this.StatCCountClosedTextBox.Location = new System.Drawing.Point(93, 154);
            this.StatCCountClosedTextBox.Name = "StatCCountClosedTextBox";
            this.StatCCountClosedTextBox.ReadOnly = true;
            this.StatCCountClosedTextBox.Size = new System.Drawing.Size(88, 20);
            this.StatCCountClosedTextBox.TabStop = false;
            this.StatCCountClosedTextBox.Visible = false;
            // 
            // StatC2TextBox
            // 
            this.StatC2TextBox.Location = new System.Drawing.Point(182, 154);
            this.StatC2TextBox.Name = "StatC2TextBox";
            this.StatC2TextBox.ReadOnly = true;
            this.StatC2TextBox.Size = new System.Drawing.Size(29, 20);
            this.StatC2TextBox.TabStop = false;
            this.StatC2TextBox.Text = "C2";
            this.StatC2TextBox.Visible = false;
            // 
            // StatC2ThisMonthTextBox
            // 
            this.StatC2ThisMonthTextBox.Location = new System.Drawing.Point(211, 154);
            this.StatC2ThisMonthTextBox.Name = "StatC2ThisMonthTextBox";
            this.StatC2ThisMonthTextBox.ReadOnly = true;
            this.StatC2ThisMonthTextBox.Size = new System.Drawing.Size(73, 20);
            this.StatC2ThisMonthTextBox.TabStop = false;
            this.StatC2ThisMonthTextBox.Visible = false;
            // 
            // StatC2PrevMonthTextBox
            // 
            this.StatC2PrevMonthTextBox.Location = new System.Drawing.Point(284, 154);
            this.StatC2PrevMonthTextBox.Name = "StatC2PrevMonthTextBox";
            this.StatC2PrevMonthTextBox.ReadOnly = true;
            this.StatC2PrevMonthTextBox.Size = new System.Drawing.Size(74, 20);
            this.StatC2PrevMonthTextBox.TabStop = false;
            this.StatC2PrevMonthTextBox.Visible = false;
            // 
            // StatC23MonthTextBox
            // 
            this.StatC23MonthTextBox.Location = new System.Drawing.Point(357, 154);
            this.StatC23MonthTextBox.Name = "StatC23MonthTextBox";
            this.StatC23MonthTextBox.ReadOnly = true;
            this.StatC23MonthTextBox.Size = new System.Drawing.Size(59, 20);
            this.StatC23MonthTextBox.TabStop = false;
            this.StatC23MonthTextBox.Visible = false;
            // 
            // StatCCountPendingTextBox
            // 
            this.StatCCountPendingTextBox.Location = new System.Drawing.Point(93, 174);
            this.StatCCountPendingTextBox.Name = "StatCCountPendingTextBox";
            this.StatCCountPendingTextBox.ReadOnly = true;
            this.StatCCountPendingTextBox.Size = new System.Drawing.Size(88, 20);
            this.StatCCountPendingTextBox.TabStop = false;
            this.StatCCountPendingTextBox.Visible = false;
            // 
            // StatC3TextBox
            // 
            this.StatC3TextBox.Location = new System.Drawing.Point(182, 174);
            this.StatC3TextBox.Name = "StatC3TextBox";
            this.StatC3TextBox.ReadOnly = true;
            this.StatC3TextBox.Size = new System.Drawing.Size(29, 20);
            this.StatC3TextBox.TabStop = false;
            this.StatC3TextBox.Text = "C3";
            this.StatC3TextBox.Visible = false;
            // 
            // StatC3ThisMonthTextBox
            // 
            this.StatC3ThisMonthTextBox.Location = new System.Drawing.Point(211, 174);
            this.StatC3ThisMonthTextBox.Name = "StatC3ThisMonthTextBox";
            this.StatC3ThisMonthTextBox.ReadOnly = true;
            this.StatC3ThisMonthTextBox.Size = new System.Drawing.Size(73, 20);
            this.StatC3ThisMonthTextBox.TabStop = false;
            this.StatC3ThisMonthTextBox.Visible = false;
            // 
            // StatC3PrevMonthTextBox
            // 
            this.StatC3PrevMonthTextBox.Location = new System.Drawing.Point(284, 174);
            this.StatC3PrevMonthTextBox.Name = "StatC3PrevMonthTextBox";
            this.StatC3PrevMonthTextBox.ReadOnly = true;
            this.StatC3PrevMonthTextBox.Size = new System.Drawing.Size(74, 20);
            this.StatC3PrevMonthTextBox.TabStop = false;
            this.StatC3PrevMonthTextBox.Visible = false;
            // 
            // StatC33MonthTextBox
            // 
            this.StatC33MonthTextBox.Location = new System.Drawing.Point(357, 174);
            this.StatC33MonthTextBox.Name = "StatC33MonthTextBox";
            this.StatC33MonthTextBox.ReadOnly = true;
            this.StatC33MonthTextBox.Size = new System.Drawing.Size(59, 20);
            this.StatC33MonthTextBox.TabStop = false;
            this.StatC33MonthTextBox.Visible = false;
            // 
            // StatCCountObsoleteTextBox
            // 
            this.StatCCountObsoleteTextBox.Location = new System.Drawing.Point(93, 194);
            this.StatCCountObsoleteTextBox.Name = "StatCCountObsoleteTextBox";
            this.StatCCountObsoleteTextBox.ReadOnly = true;
            this.StatCCountObsoleteTextBox.Size = new System.Drawing.Size(88, 20);
            this.StatCCountObsoleteTextBox.TabStop = false;
            this.StatCCountObsoleteTextBox.Visible = false;
            // 
            // StatC4TextBox
            // 
            this.StatC4TextBox.Location = new System.Drawing.Point(182, 194);
            this.StatC4TextBox.Name = "StatC4TextBox";
            this.StatC4TextBox.ReadOnly = true;
            this.StatC4TextBox.Size = new System.Drawing.Size(29, 20);
            this.StatC4TextBox.TabStop = false;
            this.StatC4TextBox.Text = "C4";
            this.StatC4TextBox.Visible = false;
            // 
            // StatC4ThisMonthTextBox
            // 
            this.StatC4ThisMonthTextBox.Location = new System.Drawing.Point(211, 194);
            this.StatC4ThisMonthTextBox.Name = "StatC4ThisMonthTextBox";
            this.StatC4ThisMonthTextBox.ReadOnly = true;
            this.StatC4ThisMonthTextBox.Size = new System.Drawing.Size(73, 20);
            this.StatC4ThisMonthTextBox.TabStop = false;
            this.StatC4ThisMonthTextBox.Visible = false;
            // 
            // StatC4PrevMonthTextBox
            // 
            this.StatC4PrevMonthTextBox.Location = new System.Drawing.Point(284, 194);
            this.StatC4PrevMonthTextBox.Name = "StatC4PrevMonthTextBox";
            this.StatC4PrevMonthTextBox.ReadOnly = true;
            this.StatC4PrevMonthTextBox.Size = new System.Drawing.Size(74, 20);
            this.StatC4PrevMonthTextBox.TabStop = false;
            this.StatC4PrevMonthTextBox.Visible = false;
            // 
            // StatC43MonthTextBox
            // 
            this.StatC43MonthTextBox.Location = new System.Drawing.Point(357, 194);
            this.StatC43MonthTextBox.Name = "StatC43MonthTextBox";
            this.StatC43MonthTextBox.ReadOnly = true;
            this.StatC43MonthTextBox.Size = new System.Drawing.Size(59, 20);
            this.StatC43MonthTextBox.TabStop = false;
            this.StatC43MonthTextBox.Visible = false;
            // 
            // StatANosOfItemsTextBox
            // 
            this.StatANosOfItemsTextBox.Location = new System.Drawing.Point(425, 112);
            this.StatANosOfItemsTextBox.Name = "StatANosOfItemsTextBox";
            this.StatANosOfItemsTextBox.ReadOnly = true;
            this.StatANosOfItemsTextBox.Size = new System.Drawing.Size(209, 20);
            this.StatANosOfItemsTextBox.TabStop = false;
            this.StatANosOfItemsTextBox.Text = "Section A: No. of Items";
            this.StatANosOfItemsTextBox.Visible = false;
            // 
            // StatAThisMonthTextBox
            // 
            this.StatAThisMonthTextBox.Location = new System.Drawing.Point(630, 112);
            this.StatAThisMonthTextBox.Name = "StatAThisMonthTextBox";
            this.StatAThisMonthTextBox.ReadOnly = true;
            this.StatAThisMonthTextBox.Size = new System.Drawing.Size(73, 20);
            this.StatAThisMonthTextBox.TabStop = false;
            this.StatAThisMonthTextBox.Text = "This Month";
            this.StatAThisMonthTextBox.Visible = false;
            // 
            // StatAPrevMonthTextBox
            // 
            this.StatAPrevMonthTextBox.Location = new System.Drawing.Point(703, 112);
            this.StatAPrevMonthTextBox.Name = "StatAPrevMonthTextBox";
            this.StatAPrevMonthTextBox.ReadOnly = true;
            this.StatAPrevMonthTextBox.Size = new System.Drawing.Size(74, 20);
            this.StatAPrevMonthTextBox.TabStop = false;
            this.StatAPrevMonthTextBox.Text = "Prev.Month";
            this.StatAPrevMonthTextBox.Visible = false;
            // 
            // StatA3MonthTextBox
            // 
            this.StatA3MonthTextBox.Location = new System.Drawing.Point(777, 112);
            this.StatA3MonthTextBox.Name = "StatA3MonthTextBox";
            this.StatA3MonthTextBox.ReadOnly = true;
            this.StatA3MonthTextBox.Size = new System.Drawing.Size(59, 20);
            this.StatA3MonthTextBox.TabStop = false;
            this.StatA3MonthTextBox.Text = "3-Month";
            this.StatA3MonthTextBox.Visible = false;
            // 
            // StatACountRaisedTextBox
            // 
            this.StatACountRaisedTextBox.Location = new System.Drawing.Point(425, 134);
            this.StatACountRaisedTextBox.Name = "StatACountRaisedTextBox";
            this.StatACountRaisedTextBox.ReadOnly = true;
            this.StatACountRaisedTextBox.Size = new System.Drawing.Size(88, 20);
            this.StatACountRaisedTextBox.TabStop = false;
            this.StatACountRaisedTextBox.Visible = false;
            // 
            // StatACountCriticalTextBox
            // 
            this.StatACountCriticalTextBox.Location = new System.Drawing.Point(513, 134);
            this.StatACountCriticalTextBox.Name = "StatACountCriticalTextBox";
            this.StatACountCriticalTextBox.ReadOnly = true;
            this.StatACountCriticalTextBox.Size = new System.Drawing.Size(88, 20);
            this.StatACountCriticalTextBox.TabStop = false;
            this.StatACountCriticalTextBox.Visible = false;
            // 
            // StatA1TextBox
            // 
            this.StatA1TextBox.Location = new System.Drawing.Point(601, 134);
            this.StatA1TextBox.Name = "StatA1TextBox";
            this.StatA1TextBox.ReadOnly = true;
            this.StatA1TextBox.Size = new System.Drawing.Size(29, 20);
            this.StatA1TextBox.TabStop = false;
            this.StatA1TextBox.Text = "A1";
            this.StatA1TextBox.Visible = false;
            // 
            // StatA1ThisMonthTextBox
            // 
            this.StatA1ThisMonthTextBox.Location = new System.Drawing.Point(630, 134);
            this.StatA1ThisMonthTextBox.Name = "StatA1ThisMonthTextBox";
            this.StatA1ThisMonthTextBox.ReadOnly = true;
            this.StatA1ThisMonthTextBox.Size = new System.Drawing.Size(73, 20);
            this.StatA1ThisMonthTextBox.TabStop = false;
            this.StatA1ThisMonthTextBox.Visible = false;
            // 
            // StatA1PrevMonthTextBox
            // 
            this.StatA1PrevMonthTextBox.Location = new System.Drawing.Point(703, 134);
            this.StatA1PrevMonthTextBox.Name = "StatA1PrevMonthTextBox";
            this.StatA1PrevMonthTextBox.ReadOnly = true;
            this.StatA1PrevMonthTextBox.Size = new System.Drawing.Size(74, 20);
            this.StatA1PrevMonthTextBox.TabStop = false;
            this.StatA1PrevMonthTextBox.Visible = false;
            // 
            // StatA13MonthTextBox
            // 
            this.StatA13MonthTextBox.Location = new System.Drawing.Point(777, 134);
            this.StatA13MonthTextBox.Name = "StatA13MonthTextBox";
            this.StatA13MonthTextBox.ReadOnly = true;
            this.StatA13MonthTextBox.Size = new System.Drawing.Size(59, 20);
            this.StatA13MonthTextBox.TabStop = false;
            this.StatA13MonthTextBox.Visible = false;
            // 
            // StatACountClosedTextBox
            // 
            this.StatACountClosedTextBox.Location = new System.Drawing.Point(513, 154);
            this.StatACountClosedTextBox.Name = "StatACountClosedTextBox";
            this.StatACountClosedTextBox.ReadOnly = true;
            this.StatACountClosedTextBox.Size = new System.Drawing.Size(88, 20);
            this.StatACountClosedTextBox.TabStop = false;
            this.StatACountClosedTextBox.Visible = false;
            // 
            // StatA2TextBox
            // 
            this.StatA2TextBox.Location = new System.Drawing.Point(601, 154);
            this.StatA2TextBox.Name = "StatA2TextBox";
            this.StatA2TextBox.ReadOnly = true;
            this.StatA2TextBox.Size = new System.Drawing.Size(29, 20);
            this.StatA2TextBox.TabStop = false;
            this.StatA2TextBox.Text = "A2";
            this.StatA2TextBox.Visible = false;
            // 
            // StatA2ThisMonthTextBox
            // 
            this.StatA2ThisMonthTextBox.Location = new System.Drawing.Point(630, 154);
            this.StatA2ThisMonthTextBox.Name = "StatA2ThisMonthTextBox";
            this.StatA2ThisMonthTextBox.ReadOnly = true;
            this.StatA2ThisMonthTextBox.Size = new System.Drawing.Size(73, 20);
            this.StatA2ThisMonthTextBox.TabStop = false;
            this.StatA2ThisMonthTextBox.Visible = false;
            // 
            // StatA2PrevMonthTextBox
            // 
            this.StatA2PrevMonthTextBox.Location = new System.Drawing.Point(703, 154);
            this.StatA2PrevMonthTextBox.Name = "StatA2PrevMonthTextBox";
            this.StatA2PrevMonthTextBox.ReadOnly = true;
            this.StatA2PrevMonthTextBox.Size = new System.Drawing.Size(74, 20);
            this.StatA2PrevMonthTextBox.TabStop = false;
            this.StatA2PrevMonthTextBox.Visible = false;
            // 
            // StatA23MonthTextBox
            // 
            this.StatA23MonthTextBox.Location = new System.Drawing.Point(777, 154);
            this.StatA23MonthTextBox.Name = "StatA23MonthTextBox";
            this.StatA23MonthTextBox.ReadOnly = true;
            this.StatA23MonthTextBox.Size = new System.Drawing.Size(59, 20);
            this.StatA23MonthTextBox.TabStop = false;
            this.StatA23MonthTextBox.Visible = false;
            // 
            // StatACountPendingTextBox
            // 
            this.StatACountPendingTextBox.Location = new System.Drawing.Point(513, 174);
            this.StatACountPendingTextBox.Name = "StatACountPendingTextBox";
            this.StatACountPendingTextBox.ReadOnly = true;
            this.StatACountPendingTextBox.Size = new System.Drawing.Size(88, 20);
            this.StatACountPendingTextBox.TabStop = false;
            this.StatACountPendingTextBox.Visible = false;
            // 
            // StatA3TextBox
            // 
            this.StatA3TextBox.Location = new System.Drawing.Point(601, 174);
            this.StatA3TextBox.Name = "StatA3TextBox";
            this.StatA3TextBox.ReadOnly = true;
            this.StatA3TextBox.Size = new System.Drawing.Size(29, 20);
            this.StatA3TextBox.TabStop = false;
            this.StatA3TextBox.Text = "A3";
            this.StatA3TextBox.Visible = false;
            // 
            // StatA3ThisMonthTextBox
            // 
            this.StatA3ThisMonthTextBox.Location = new System.Drawing.Point(630, 174);
            this.StatA3ThisMonthTextBox.Name = "StatA3ThisMonthTextBox";
            this.StatA3ThisMonthTextBox.ReadOnly = true;
            this.StatA3ThisMonthTextBox.Size = new System.Drawing.Size(73, 20);
            this.StatA3ThisMonthTextBox.TabStop = false;
            this.StatA3ThisMonthTextBox.Visible = false;
            // 
            // StatA3PrevMonthTextBox
            // 
            this.StatA3PrevMonthTextBox.Location = new System.Drawing.Point(703, 174);
            this.StatA3PrevMonthTextBox.Name = "StatA3PrevMonthTextBox";
            this.StatA3PrevMonthTextBox.ReadOnly = true;
            this.StatA3PrevMonthTextBox.Size = new System.Drawing.Size(74, 20);
            this.StatA3PrevMonthTextBox.TabStop = false;
            this.StatA3PrevMonthTextBox.Visible = false;
            // 
            // StatA33MonthTextBox
            // 
            this.StatA33MonthTextBox.Location = new System.Drawing.Point(777, 174);
            this.StatA33MonthTextBox.Name = "StatA33MonthTextBox";
            this.StatA33MonthTextBox.ReadOnly = true;
            this.StatA33MonthTextBox.Size = new System.Drawing.Size(59, 20);
            this.StatA33MonthTextBox.TabStop = false;
            this.StatA33MonthTextBox.Visible = false;
            // 
            // StatACountObsoleteTextBox
            // 
            this.StatACountObsoleteTextBox.Location = new System.Drawing.Point(513, 194);
            this.StatACountObsoleteTextBox.Name = "StatACountObsoleteTextBox";
            this.StatACountObsoleteTextBox.ReadOnly = true;
            this.StatACountObsoleteTextBox.Size = new System.Drawing.Size(88, 20);
            this.StatACountObsoleteTextBox.TabStop = false;
            this.StatACountObsoleteTextBox.Visible = false;
            // 
            // StatA4TextBox
            // 
            this.StatA4TextBox.Location = new System.Drawing.Point(601, 194);
            this.StatA4TextBox.Name = "StatA4TextBox";
            this.StatA4TextBox.ReadOnly = true;
            this.StatA4TextBox.Size = new System.Drawing.Size(29, 20);
            this.StatA4TextBox.TabStop = false;
            this.StatA4TextBox.Text = "A4";
            this.StatA4TextBox.Visible = false;
            // 
            // StatA4ThisMonthTextBox
            // 
            this.StatA4ThisMonthTextBox.Location = new System.Drawing.Point(630, 194);
            this.StatA4ThisMonthTextBox.Name = "StatA4ThisMonthTextBox";
            this.StatA4ThisMonthTextBox.ReadOnly = true;
            this.StatA4ThisMonthTextBox.Size = new System.Drawing.Size(73, 20);
            this.StatA4ThisMonthTextBox.TabStop = false;
            this.StatA4ThisMonthTextBox.Visible = false;
            // 
            // StatA4PrevMonthTextBox
            // 
            this.StatA4PrevMonthTextBox.Location = new System.Drawing.Point(703, 194);
            this.StatA4PrevMonthTextBox.Name = "StatA4PrevMonthTextBox";
            this.StatA4PrevMonthTextBox.ReadOnly = true;
            this.StatA4PrevMonthTextBox.Size = new System.Drawing.Size(74, 20);
            this.StatA4PrevMonthTextBox.TabStop = false;
            this.StatA4PrevMonthTextBox.Visible = false;
            // 
            // StatA43MonthTextBox
            // 
            this.StatA43MonthTextBox.Location = new System.Drawing.Point(777, 194);
            this.StatA43MonthTextBox.Name = "StatA43MonthTextBox";
            this.StatA43MonthTextBox.ReadOnly = true;
            this.StatA43MonthTextBox.Size = new System.Drawing.Size(59, 20);
            this.StatA43MonthTextBox.TabStop = false;
            this.StatA43MonthTextBox.Visible = false;
            // 
            // PreviousInspectionsPanel
            // 
            this.PreviousInspectionsPanel.Controls.Add(this.StatusPrevComboBox);
            this.PreviousInspectionsPanel.Controls.Add(this.PreviousInspectionsDataGrid);
            this.PreviousInspectionsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PreviousInspectionsPanel.Location = new System.Drawing.Point(0, 236);
            this.PreviousInspectionsPanel.Name = "PreviousInspectionsPanel";
            this.PreviousInspectionsPanel.Size = new System.Drawing.Size(992, 356);
            // 
            // PreviousInspectionsDataGrid
            // 
            this.PreviousInspectionsDataGrid.AllowUserToAddRows = false;
            this.PreviousInspectionsDataGrid.AllowUserToDeleteRows = false;
            this.PreviousInspectionsDataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.PreviousInspectionsDataGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Id,
            this.ReferenceNumber,
            this.Subject,
            this.Finding,
            this.References,
            this.ActionBy,
            this.Priority,
            this.Status,
            this.Photo,
            this.StatusId,
            this.FindingRtf,
            this.PhotoFileName,
            this.LastModified,
            this.CurrentMonthStatusId,
            this.InspectionMonth});
            this.PreviousInspectionsDataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PreviousInspectionsDataGrid.Location = new System.Drawing.Point(0, 0);
            this.PreviousInspectionsDataGrid.Name = "PreviousInspectionsDataGrid";
            this.PreviousInspectionsDataGrid.ReadOnly = true;
            this.PreviousInspectionsDataGrid.RowHeadersWidth = 25;
            this.PreviousInspectionsDataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.PreviousInspectionsDataGrid.Size = new System.Drawing.Size(992, 356);
            this.PreviousInspectionsDataGrid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.PreviousInspectionsDataGrid_CellClick);
            this.PreviousInspectionsDataGrid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.PreviousInspectionsDataGrid_CellDoubleClick);
            this.PreviousInspectionsDataGrid.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.PreviousInspectionsDataGrid_CellMouseDown);
            this.PreviousInspectionsDataGrid.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.PreviousInspectionsDataGrid_ColumnWidthChanged);
            // 
            // Id
            // 
            this.Id.HeaderText = "Id";
            this.Id.Name = "Id";
            this.Id.ReadOnly = true;
            this.Id.Visible = false;
            // 
            // ReferenceNumber
            // 
            this.ReferenceNumber.HeaderText = "Ref No";
            this.ReferenceNumber.Name = "ReferenceNumber";
            this.ReferenceNumber.ReadOnly = true;
            // 
            // Subject
            // 
            this.Subject.HeaderText = "Subject";
            this.Subject.Name = "Subject";
            this.Subject.ReadOnly = true;
            // 
            // Finding
            // 
            this.Finding.HeaderText = "Finding";
            this.Finding.Name = "Finding";
            this.Finding.ReadOnly = true;
            // 
            // References
            // 
            this.References.HeaderText = "Reference";
            this.References.Name = "References";
            this.References.ReadOnly = true;
            // 
            // ActionBy
            // 
            this.ActionBy.HeaderText = "Action By";
            this.ActionBy.Name = "ActionBy";
            this.ActionBy.ReadOnly = true;
            // 
            // Priority
            // 
            this.Priority.HeaderText = "Priority";
            this.Priority.Name = "Priority";
            this.Priority.ReadOnly = true;
            // 
            // Status
            // 
            this.Status.HeaderText = "Status";
            this.Status.Name = "Status";
            this.Status.ReadOnly = true;
            // 
            // Photo
            // 
            this.Photo.HeaderText = "Photo";
            this.Photo.Name = "Photo";
            this.Photo.ReadOnly = true;
            // 
            // StatusId
            // 
            this.StatusId.HeaderText = "StatusId";
            this.StatusId.Name = "StatusId";
            this.StatusId.ReadOnly = true;
            this.StatusId.Visible = false;
            // 
            // FindingRtf
            // 
            this.FindingRtf.HeaderText = "FindingRtf";
            this.FindingRtf.Name = "FindingRtf";
            this.FindingRtf.ReadOnly = true;
            this.FindingRtf.Visible = false;
            // 
            // PhotoFileName
            // 
            this.PhotoFileName.HeaderText = "PhotoFileName";
            this.PhotoFileName.Name = "PhotoFileName";
            this.PhotoFileName.ReadOnly = true;
            this.PhotoFileName.Visible = false;
            // 
            // LastModified
            // 
            this.LastModified.HeaderText = "LastModified";
            this.LastModified.Name = "LastModified";
            this.LastModified.ReadOnly = true;
            this.LastModified.Visible = false;
            // 
            // CurrentMonthStatusId
            // 
            this.CurrentMonthStatusId.HeaderText = "CurrentMonthStatusId";
            this.CurrentMonthStatusId.Name = "CurrentMonthStatusId";
            this.CurrentMonthStatusId.ReadOnly = true;
            this.CurrentMonthStatusId.Visible = false;
            // 
            // InspectionMonth
            // 
            this.InspectionMonth.HeaderText = "InspectionMonth";
            this.InspectionMonth.Name = "InspectionMonth";
            this.InspectionMonth.ReadOnly = true;
            this.InspectionMonth.Visible = false;
            // 
            // StatusPrevComboBox
            // 
            this.StatusPrevComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.StatusPrevComboBox.Location = new System.Drawing.Point(600, 30);
            this.StatusPrevComboBox.Name = "StatusPrevComboBox";
            this.StatusPrevComboBox.Size = new System.Drawing.Size(100, 21);
            this.StatusPrevComboBox.Visible = false;
            this.StatusPrevComboBox.DropDown += new System.EventHandler(this.aComboBox_DropDown);
            this.StatusPrevComboBox.DropDownClosed += new System.EventHandler(this.StatusPrevComboBox_DropDownClosed);
            this.StatusPrevComboBox.Leave += new System.EventHandler(this.aComboBox_Leave);
            this.StatusPrevComboBox.SelectedIndexChanged += new System.EventHandler(this.StatusPrevComboBox_SelectedIndexChanged);
            // 
            // LargePhotoPanel
            // 
            this.LargePhotoPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LargePhotoPanel.Controls.Add(this.LargePhotoCloseButton);
            this.LargePhotoPanel.Controls.Add(this.LargePhotoImage);
            this.LargePhotoPanel.Location = new System.Drawing.Point(300, 200);
            this.LargePhotoPanel.Name = "LargePhotoPanel";
            this.LargePhotoPanel.Size = new System.Drawing.Size(400, 300);
            this.LargePhotoPanel.Visible = false;
            // 
            // LargePhotoCloseButton
            // 
            this.LargePhotoCloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.LargePhotoCloseButton.Location = new System.Drawing.Point(372, 3);
            this.LargePhotoCloseButton.Name = "LargePhotoCloseButton";
            this.LargePhotoCloseButton.Size = new System.Drawing.Size(23, 23);
            this.LargePhotoCloseButton.Text = "X";
            this.LargePhotoCloseButton.Click += new System.EventHandler(this.LargePhotoCloseButton_Click);
            // 
            // LargePhotoImage
            // 
            this.LargePhotoImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LargePhotoImage.Location = new System.Drawing.Point(0, 0);
            this.LargePhotoImage.Name = "LargePhotoImage";
            this.LargePhotoImage.Size = new System.Drawing.Size(398, 298);
            this.LargePhotoImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.LargePhotoImage.Click += new System.EventHandler(this.LargePhotoImage_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.Controls.Add(this.LargePhotoPanel);
            this.Controls.Add(this.WorkingDateCalendar);
            this.Controls.Add(this.InspectionTabControl);
            this.Controls.Add(this.RefreshButton);
            this.Controls.Add(this.WorkingPeriodText);
            this.Controls.Add(this.DownButton);
            this.Controls.Add(this.UpButton);
            this.Controls.Add(this.WorkingDateText);
            this.Controls.Add(this.WorkingDateLabel);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.menuToolStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "MainForm";
            this.Text = "SIR";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.menuToolStrip.ResumeLayout(false);
            this.menuToolStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.InspectionTabControl.ResumeLayout(false);
            this.CurrentInspectionTabPage.ResumeLayout(false);
            this.CurrentInspectionTabPage.PerformLayout();
            this.InspectionsBackPanel.ResumeLayout(false);
            this.PreviousInspectionsTabPage.ResumeLayout(false);
            this.FilterOptionsPanel.ResumeLayout(false);
            this.FilterOptionsPanel.PerformLayout();
            this.PreviousInspectionsPanel.ResumeLayout(false);
            this.LargePhotoPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PreviousInspectionsDataGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LargePhotoImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
