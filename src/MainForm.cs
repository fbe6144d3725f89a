/*
 * MainForm is the application's main window, and its constructor prepares the folders and settings
 * it needs before any file is opened. It makes sure a per-user documents folder exists and, only
 * when creating it, seeds it with the configuration file that sits beside the executable. It also
 * makes sure a public documents folder exists, with Lang and Files subfolders, and brings its
 * language files up to date from the installation. Once configManager is opened on the per-user
 * copy, AppSetting reads the stored language and font size, which drive ChangeLanguage and
 * SetFont. A file named on the command line is opened last, after the window is configured.
 */
using System;
using System.Configuration;
using System.IO;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Management;
using System.Data.SQLite;
using System.Security.Cryptography;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Web;
using System.Net.Mail;
using System.Net.Sockets;
using WindowsInput;
using RichTextBoxExtended;

namespace SIR
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// One Configuration object shared across the process; every MainForm constructor replaces
        /// it, and AppSetting reads it, so no setting can be read before the constructor assigns
        /// it.
        /// </summary>
        public static Configuration configManager;
        /// <summary>
        /// Set to the moment the form object is created, since field initializers run before the
        /// constructor body.
        /// </summary>
        DateTime trialEndDate = DateTime.Now;
        bool applicationActivated = false;

        /// <summary>
        /// Built once at construction from the resource strings; the constructor copies it into the
        /// window's Text.
        /// </summary>
        private string applicationTitle = SIR.Properties.Resources.ApplicationTitle + " v" + SIR.Properties.Resources.ApplicationVersion;
        /// <summary>
        /// Starting widths of the inspection columns, kept as plain instance fields, so each form
        /// starts from these numbers.
        /// </summary>
        int refNoWidth  =100;
        int subjectWidth  =200;
        int findingWidth  =300 ;
        int referenceWidth  =100;
        int referenceNameWidth = 70;
        int referenceFileWidth = 30;
        int actionByWidth = 100;
        int priorityWidth  =100;
        int statusWidth  =100;
        int photoWidth = 100;

        /// <summary>
        /// Report options for sections A to C, all switched on by default.
        /// </summary>
        private bool reportIncludeSectionA = true;
        private bool reportIncludeSectionB = true;
        private bool reportIncludeSectionC = true;

        private bool reportIncludePhotosA = true;
        private bool reportIncludePhotosB = true;
        private bool reportIncludePhotosC = true;

        private bool reportExcel = true;

        private int reportTopSubjectsFromBeginning = 15;
        private int reportTopSubjectsCurrent = 15;

        /// <summary>
        /// A comma-separated list of numbers held as text rather than parsed values.
        /// </summary>
        private string reportIncludeColumns = "0,1,2,3";

        /// <summary>
        /// These fields are static, so their values are shared by every MainForm in the process and
        /// outlive any single form; the row indexes start at -1, which no zero-based row can equal.
        /// </summary>
        static int inspectionWorkingDate = -1;
        static int currentInspectionRow = -1;
        static int previousInspectionRow = -1;
        static DateTime currentMonthCloseDate;
        static bool inspectionChangesExist;
        static bool registerInspectionChanges;
        static bool priorityChanged = false;
        static bool statusChanged = false;
        static bool inspectionsUpdateOnly = false;
        bool subjectsComboAct = false;
        bool actionByComboAct = false;
        bool priorityComboAct = false;
        bool statusComboAct = false;
        bool statusPrevComboAct = false;
        bool referenceComboAct = false;
        bool panelResizeAct =true;
        bool gridWidthChangeAct =false;
        bool filterAct = false;
        bool workingDateChangeAct = true;
        short numOfVisiblePanels =8;
        string origFindingText = "";
        string origWorkingDate = "";
        string referenceNameTextOrig = "";
        MemoryStream memStream;

        RichTextBoxExtended.RichTextBoxExtended dummyRtb = new RichTextBoxExtended.RichTextBoxExtended();

        /// <summary>
        /// DateTime.Now.Date drops the time of day, so these bounds start at midnight of the day
        /// the form is created.
        /// </summary>
        DateTime workingDateUpper=DateTime.Now.Date;
        DateTime sectionCFromDate = DateTime.Now.Date, sectionCToDate = DateTime.Now.Date;
        bool showCalendar = true;
        string appDeactivationCode="";
        string[] activationStatusLabelParams ;
        /// <summary>
        /// Starts empty and is filled elsewhere; nothing in the constructor adds to it.
        /// </summary>
        Collection<SIRTypes.PriorityType> priorities = new Collection<SIRTypes.PriorityType>();

        string prevInspectionsWhereClause="";
        string ActionByFilterOptions="-99";
        string PriorityFilterOptions="-99";
        string StatusFilterOptions="-99";

        int defaultActioneeId=-1;
        string defaultActioneeName="";
        int defaultPriorityId = -1;
        string defaultPriorityName="";
        /// <summary>
        /// The default status name is looked up through Utils.AppLabel while the fields are
        /// initialized, which happens before the constructor loads the saved language and calls
        /// ChangeLanguage.
        /// </summary>
        SIRTypes.StatusType defaultStatusId = SIRTypes.StatusType.NoAction;
        string defaultStatusName = Utils.AppLabel("No Action", "ST4");

        int statBCountRaised=0, statBCountClosed=0, statBCountPending=0, statBCountObsolete=0, statBCountCritical=0;  //Section B statistics count on working date
        /// <summary>
        /// Percentages start at -1, a value no share of a count can reach, unlike the counts beside
        /// them, which start at 0.
        /// </summary>
        decimal statB1PctCriticalToday=-1, statB1PctCriticalPrevMonth=-1, statB1PctCritical3Month=-1, statB2PctClosedToday=-1, statB2PctClosedPrevMonth=-1, statB2PctClosed3Month=-1;
        int statACountRaised=0, statACountClosed=0, statACountPending=0, statACountObsolete=0, statACountCritical=0;  //Section A statistics count on closing day of each month
        /// <summary>
        /// The twelve section A percentages cover four measures (critical, closed, pending and
        /// obsolete), each for this month, the previous month and three months.
        /// </summary>
        decimal statA1PctCriticalThisMonth=-1, statA1PctCriticalPrevMonth=-1, statA1PctCritical3Month=-1, statA2PctClosedThisMonth=-1, statA2PctClosedPrevMonth= -1, statA2PctClosed3Month=-1, statA3PctPendingThisMonth=-1, statA3PctPendingPrevMonth=-1, statA3PctPending3Month=-1, statA4PctObsoleteThisMonth=-1, statA4PctObsoletePrevMonth=-1, statA4PctObsolete3Month=-1;
        int statCCountRaised=0, statCCountClosed=0, statCCountPending=0, statCCountObsolete=0, statCCountCritical=0;  //Section C statistics count between date ranges entered on Previous Inspections tabbed page
        decimal statC1PctCriticalThisMonth=-1, statC1PctCriticalPrevMonth=-1, statC1PctCritical3Month=-1, statC2PctClosedThisMonth=-1, statC2PctClosedPrevMonth=-1, statC2PctClosed3Month=-1, statC3PctPendingThisMonth=-1, statC3PctPendingPrevMonth=-1, statC3PctPending3Month=-1, statC4PctObsoleteThisMonth=-1, statC4PctObsoletePrevMonth=-1, statC4PctObsolete3Month=-1;
        /// <summary>
        /// These per-row control collections have no initializer, so they are null until code
        /// assigns them; prevInspections and the two collections below are created empty at
        /// construction.
        /// </summary>
        private Collection<Collection<Panel>> inspectionPanel;
        private Collection < Collection < ResizeableControl >> rcPanel;
        private Collection<TextBox> RefNoTextBox;
        private Collection<ComboBox> SubjectComboBox ;
        private Collection<TextBox> SubjectTextBox;
        private Collection<Panel> FindingPanel;
        private Collection<RichTextBoxExtended.RichTextBoxExtended> FindingRichTextBox;
        private Collection<ComboBox> ActionByComboBox;
        private Collection<TextBox> ActionByTextBox;
        private Collection<ComboBox> PriorityComboBox;
        private Collection<TextBox> PriorityTextBox;
        private Collection<ComboBox> StatusComboBox;
        private Collection<TextBox> StatusTextBox;
        private Collection<PictureBox> PhotoImage;
        private Collection<SIRTypes.InspectionType> inspections;
        private Collection<SIRTypes.InspectionType> prevInspections = new Collection<SIRTypes.InspectionType>() ;
        Collection<SIRTypes.InspectionPriorityType> allInspectionPriorities = new Collection<SIRTypes.InspectionPriorityType>();
        Collection<SIRTypes.InspectionStatusPerMonthType> allInspectionStatusPerMonth = new Collection<SIRTypes.InspectionStatusPerMonthType>();
        Collection<DataGridView> ReferenceDataGrid;
        Collection<ComboBox> ReferenceComboBox;
        Collection<Button> ReferenceLinkedFileOpenButton;
        Collection<int> currentReferenceRow;

        /// <summary>
        /// Designer-managed controls, created by InitializeComponent; none of them can be touched
        /// before that call, which is why it comes first in the constructor.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ToolStrip menuToolStrip;
        private ToolStripButton OpenFileButton;
        private ToolStripButton NewFileButton;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton PrioritiesButton;
        private ToolStripButton ActionByButton;
        private ToolStripButton ApplicationLabelsButton;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton HelpButton;
        private ToolStripButton AboutButton;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton ExitButton;
        private StatusStrip statusStrip;
        private ToolStripButton SettingsButton;
        private ToolStripButton ReferencesButton;
        private ToolStripButton SubjectsButton;
        private ToolStripSplitButton SelectLanguageButton;
        private ImageList TreeImageList;
        private ToolStripSplitButton FontSizeButton;
        private ToolStripMenuItem FontSizeMenuItem8;
        private ToolStripMenuItem FontSizeMenuItem10;
        private ToolStripMenuItem FontSizeMenuItem12;
        private ToolStripMenuItem FontSizeMenuItem14;
        private ImageList MenuImageList;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripStatusLabel UserNameLabel;
        private ImageList LinkedFileImageList;
        private ToolTip ToolTip1;
        private ToolStripMenuItem FontSizeMenuItem9;
        private ToolStripButton AuditTrailButton;
        private ImageList PDFFileImageList;
        private ToolStripButton CloseFileButton;
        private ImageList ToggleTreeViewImageList;
        private ToolStripStatusLabel ActivationStatusLabel;
        private ToolStripStatusLabel dummySpringLabel;
        private TabControl InspectionTabControl;
        private TabPage CurrentInspectionTabPage;
        private TextBox ReferenceLabel;
        private TextBox FindingLabel;
        private TextBox SubjectLabel;
        private TextBox RefNoLabel;
        private Panel InspectionsBackPanel;
        private Button AddRecordButton;
        private TabPage PreviousInspectionsTabPage;
        private Label WorkingDateLabel;
        private TextBox WorkingDateText;
        private TextBox StatusLabel;
        private TextBox PriorityLabel;
        private TextBox ActionByLabel;
        private TextBox PhotoLabel;
        private Button AttachedFileRemoveButton;
        private Button AttachedFileAttachButton;
        private Panel LargePhotoPanel;
        private PictureBox LargePhotoImage;
        private TextBox WorkingPeriodText;
        private ContextMenuStrip EmptyContextMenuStrip;
        private Panel PreviousInspectionsPanel;
        private DataGridView PreviousInspectionsDataGrid;
        private ComboBox StatusPrevComboBox;
        private Panel FilterOptionsPanel;
        private Label DateToLabel;
        private Label DateFromLabel;
        private DateTimePicker DateToDateTimePicker;
        private DateTimePicker DateFromDateTimePicker;
        private Label StatusFilterLabel;
        private TextBox StatBCountClosedTextBox;
        private TextBox StatB2PctPrevMonthTextBox;
        private TextBox StatB2PctTodayTextBox;
        private TextBox StatB2TextBox;
        private TextBox StatBCountPendingTextBox;
        private TextBox StatB2Pct3MonthTextBox;
        private Button LargePhotoCloseButton;
        private ListBox StatusFilterListBox;
        private ListBox ActionByFilterListBox;
        private Label ActionByFilterLabel;
        private ListBox PriorityFilterListBox;
        private Label PriorityFilterLabel;
        private Button DeleteRecordButton;
        private TextBox StatC33MonthTextBox;
        private TextBox StatC3PrevMonthTextBox;
        private TextBox StatC3ThisMonthTextBox;
        private TextBox StatC3TextBox;
        private TextBox StatCCountClosedTextBox;
        private TextBox StatCCountRaisedTextBox;
        private TextBox StatCCountObsoleteTextBox;
        private TextBox StatCCountPendingTextBox;
        private TextBox StatA33MonthTextBox;
        private TextBox StatA3PrevMonthTextBox;
        private TextBox StatA3ThisMonthTextBox;
        private TextBox StatA3TextBox;
        private TextBox StatA43MonthTextBox;
        private TextBox StatA4PrevMonthTextBox;
        private TextBox StatA4ThisMonthTextBox;
        private TextBox StatA4TextBox;
        private TextBox StatCCountCriticalTextBox;
        private TextBox StatC43MonthTextBox;
        private TextBox StatC4PrevMonthTextBox;
        private TextBox StatC4ThisMonthTextBox;
        private TextBox StatC4TextBox;
        private TextBox StatA3MonthTextBox;
        private TextBox StatAPrevMonthTextBox;
        private TextBox StatAThisMonthTextBox;
        private TextBox StatC3MonthTextBox;
        private TextBox StatCPrevMonthTextBox;
        private TextBox StatCThisMonthTextBox;
        private ToolStripButton ReportButton;
        private Button UpButton;
        private Button DownButton;
        private MonthCalendar WorkingDateCalendar;
        private DataGridViewTextBoxColumn Id;
        private DataGridViewTextBoxColumn ReferenceNumber;
        private DataGridViewTextBoxColumn Subject;
        private DataGridViewTextBoxColumn Finding;
        private DataGridViewTextBoxColumn References;
        private DataGridViewTextBoxColumn ActionBy;
        private DataGridViewTextBoxColumn Priority;
        private DataGridViewTextBoxColumn Status;
        private DataGridViewButtonColumn Photo;
        private DataGridViewTextBoxColumn StatusId;
        private DataGridViewTextBoxColumn FindingRtf;
        private DataGridViewTextBoxColumn PhotoFileName;
        private DataGridViewTextBoxColumn LastModified;
        private DataGridViewTextBoxColumn CurrentMonthStatusId;
        private DataGridViewTextBoxColumn InspectionMonth;
        private TextBox StatB1Pct3MonthTextBox;
        private TextBox StatB1PctPrevMonthTextBox;
        private TextBox StatB1PctTodayTextBox;
        private TextBox StatB1TextBox;
        private TextBox StatBCountCriticalTextBox;
        private TextBox StatBCountRaisedTextBox;
        private TextBox StatCNosOfItemsTextBox;
        private TextBox StatACountCriticalTextBox;
        private TextBox StatACountObsoleteTextBox;
        private TextBox StatACountPendingTextBox;
        private TextBox StatACountClosedTextBox;
        private TextBox StatACountRaisedTextBox;
        private TextBox StatA23MonthTextBox;
        private TextBox StatA2PrevMonthTextBox;
        private TextBox StatA2ThisMonthTextBox;
        private TextBox StatA2TextBox;
        private TextBox StatA13MonthTextBox;
        private TextBox StatA1PrevMonthTextBox;
        private TextBox StatA1ThisMonthTextBox;
        private TextBox StatA1TextBox;
        private TextBox StatC23MonthTextBox;
        private TextBox StatC2PrevMonthTextBox;
        private TextBox StatC2ThisMonthTextBox;
        private TextBox StatC2TextBox;
        private TextBox StatC13MonthTextBox;
        private TextBox StatC1PrevMonthTextBox;
        private TextBox StatC1ThisMonthTextBox;
        private TextBox StatC1TextBox;
        private TextBox StatANosOfItemsTextBox;
        private Button RefreshButton;
        private Button PasteButton;
        private ToolStripStatusLabel ApplicationDeactivationLabel;

        public MainForm(string selectedFile)
        {
            string localAppDir;
            bool newPublicDir;
            // Must run first, because WorkingPeriodText is used further down in this constructor.
            InitializeComponent();
            localAppDir = System.IO.Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.Personal), SIR.Properties.Resources.ApplicationManufacturer); //Personal=MyDocuments (user=C:\Users\user\Documents)
            // The config file is copied only when the per-user folder is first created, so later
            // changes to the installed config never reach an existing per-user copy.
            if (!Directory.Exists(Globals.AppDocumentsDir))
            {
                if (!Directory.Exists(localAppDir))
                {
                    Directory.CreateDirectory(localAppDir);
                }
                Directory.CreateDirectory(Globals.AppDocumentsDir);
                FileInfo fiSrcFile = new FileInfo(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), "SIR.exe.config"));
                // The overwrite flag is false, which is safe here only because the folder was just
                // created and cannot yet hold the file.
                fiSrcFile.CopyTo(System.IO.Path.Combine(Globals.AppDocumentsDir, fiSrcFile.Name), false);
            }
            newPublicDir = false;
            localAppDir = System.IO.Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments), SIR.Properties.Resources.ApplicationManufacturer); //CommonDocuments (user=C:\Users\Public\Documents)
            // newPublicDir records whether the public folder was created in this call, which
            // decides how language files are copied below.
            if (!Directory.Exists(Globals.PublicAppDocumentsDir))
            {
                if (!Directory.Exists(localAppDir))
                {
                    Directory.CreateDirectory(localAppDir);
                }
                Directory.CreateDirectory(Globals.PublicAppDocumentsDir);
                // Lang receives the language files in the loop below.
                Directory.CreateDirectory(System.IO.Path.Combine(Globals.PublicAppDocumentsDir, "Lang"));
                Directory.CreateDirectory(System.IO.Path.Combine(Globals.PublicAppDocumentsDir, "Files"));
                newPublicDir = true;
            }
            // GetFiles lists only files directly in Resources\Lang beside the executable, not its
            // subfolders, and throws if that folder is missing.
            DirectoryInfo dirI = new DirectoryInfo(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), "Resources", "Lang"));
            foreach (FileInfo fiSrcFile in dirI.GetFiles())
            {
                // A freshly created Lang folder is empty, so each file is copied without
                // overwriting and without checking dates.
                if (newPublicDir)
                {
                    fiSrcFile.CopyTo(System.IO.Path.Combine(Globals.PublicAppDocumentsDir, "Lang", fiSrcFile.Name), false);
                }
                else
                {
                    string fiDstFileFull = System.IO.Path.Combine(Globals.PublicAppDocumentsDir, "Lang", fiSrcFile.Name);
                    FileInfo fiDstFile = new FileInfo(fiDstFileFull);
                    // An existing file is replaced only when the installed copy has a later write
                    // time, so an edited copy with a newer time stamp is kept. For example, if the
                    // source was written later than the destination, the destination is backed up
                    // and then overwritten.
                    if (!fiDstFile.Exists || (fiSrcFile.LastWriteTime > fiDstFile.LastWriteTime))
                    {
                        if (fiDstFile.Exists)
                        {
                            // The backup name adds a dot and a 14-digit yyyyMMddHHmmss stamp to
                            // the file name; because overwrite is false, a second backup of the
                            // same file within the same second throws.
                            File.Copy(fiDstFileFull, System.IO.Path.Combine(Globals.PublicAppDocumentsDir, "Lang", fiSrcFile.Name + "." + DateTime.Now.ToString("yyyyMMddHHmmss")), false); //Make a backup
                        }
                        // Overwrite is true because the destination may already exist; its
                        // previous contents were saved by the backup step above.
                        fiSrcFile.CopyTo(fiDstFileFull, true);
                    }
                }
            }
            // Maps the configuration onto the per-user copy in the documents folder instead of the
            // file beside the executable, so all preferences read and written through
            // configManager use that copy; AppSetting depends on this assignment.
            configManager = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap() { ExeConfigFilename = System.IO.Path.Combine(Globals.AppDocumentsDir, "SIR.exe.config") },ConfigurationUserLevel.None);
            WorkingPeriodText.BorderStyle = BorderStyle.None;

            //Load initialization values
            if (AppSetting("Lang") != "")
            {
                // Lang and FontSize are read from the per-user copy, as all preferences are. Only a
                // Lang value other than "" replaces the current Globals.CurrentLanguage.
                Globals.CurrentLanguage = AppSetting("Lang");
            }
           // TryParse fails on a missing (null) or non-numeric value, which falls back to 9. For
           // example, "12" gives 12 and "big" gives 9, while "0" parses and is used as 0.
           int fontSize = 0;
            if (int.TryParse(AppSetting("FontSize"), out fontSize))
            {
                Globals.CurrentFontSize = fontSize;
            }
            else
            {
                Globals.CurrentFontSize = 9;
            }
            // ChangeLanguage and SetFont run only after Globals.CurrentLanguage and
            // Globals.CurrentFontSize have been set from the config.
            Text = applicationTitle;
            ChangeLanguage();
            SetFont();
           
            // An empty string means no file was given, so the form opens with nothing loaded; the
            // file is opened only after language and font have been applied.
            if (selectedFile.Length > 0)
            {
                OpenFile(selectedFile);
            }
        }

        /// <summary>
        /// A preference as MainForm_FormClosed writes it into the per-user copy of the config;
        /// null when the key is missing.
        /// </summary>
        private static string AppSetting(string key)
        {
            // Looks the key up in the appSettings section of the per-user file mapped by the
            // constructor, so it needs configManager to be assigned first.
            KeyValueConfigurationElement setting = configManager.AppSettings.Settings[key];
            return setting == null ? null : setting.Value;
        }
    }
}
