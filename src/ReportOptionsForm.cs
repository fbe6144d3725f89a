/*
 * Shows a modal options dialog for a report: toggle buttons pick sections A, B and C and photos
 * for each, Excel or PDF output, which list entries act as column filters, two top-subject counts,
 * and a target folder and file name. The constructor seeds the public fields from its arguments.
 * Load paints each toggle (bold and silver when on), fills the list, and then lays out every
 * control from its measured text. Click handlers flip the fields and repaint, and a photos toggle
 * can only stay on while its section is on. On closing with OK, the text boxes are copied back
 * into the fields, and the form stays open if the folder or file name is unusable.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SIR
{
    /// <summary>
    /// summary description for ReportOptionsForm
    /// </summary>
    public class ReportOptionsForm : System.Windows.Forms.Form
    {
        private Button CloseButton;
        /// <summary>
        /// Public option fields hold the current choices: the constructor overwrites these
        /// defaults, the click handlers change them, and FormClosing fills in the folder, file name
        /// and counts.
        /// </summary>
        public bool SectionA = true;
        public bool SectionB = true;
        public bool SectionC = true;
        public bool PhotosA;
        public bool PhotosB;
        public bool PhotosC;
        /// <summary>
        /// True means Excel output and false means PDF; the two output buttons and the file
        /// extension are kept in step with this one flag.
        /// </summary>
        public bool OutputExcel = true;
        /// <summary>
        /// Upper limits read from text boxes that accept at most three characters; anything that
        /// does not parse becomes 0 when the form closes.
        /// </summary>
        public int TopSubjectsFromBeginning = 15;
        public int TopSubjectsCurrent = 15;
        /// <summary>
        /// Comma-separated, zero-based indexes of the selected list entries, for example "0,1" for
        /// both entries.
        /// </summary>
        public string ColumnsFilterOptions = "0,1";
        /// <summary>
        /// Field initializers run before the constructor body, so this is read from Globals when
        /// the form is created; the constructor then shows it in the folder box.
        /// </summary>
        public string ReportFolder = Globals.LastReportDir;
        /// <summary>
        /// Slashes and backslashes in the project title become spaces so the name cannot reach into
        /// a subfolder; a title of "A/B" gives "A B.xlsx".
        /// </summary>
        public string ReportFileName = Globals.Settings.ProjectTitle.Replace('/', ' ').Replace('\\',' ') + ".xlsx";
        /// <summary>
        /// While false, the list's selection-changed handler leaves ColumnsFilterOptions alone;
        /// FillColumnsFilterListBox clears it while it selects items from code.
        /// </summary>
        private bool filterAct = true;
        private Button SectionAButton;
        private Button PhotosAButton;
        private Button SectionCButton;
        private Button SectionBButton;
        private Button ReportButton;
        private ListBox ColumnsFilterListBox;
        private Label ColumnsFilterLabel;
        private Button ExcelButton;
        private Button PDFButton;
        private Label OutputLabel;
        private Label ReportFolderLabel;
        private TextBox ReportFolderTextBox;
        private TextBox FileNameTextBox;
        private Label ReportFileNameLabel;
        private Label SectionsLabel;
        private Button OpenFolderButton;
        private Label PhotosLabel;
        private Button PhotosBButton;
        private Button PhotosCButton;
        private Label TopSubjectsFromBeginningLabel;
        private Label TopSubjectsFromPreviousMonthLabel;
        private TextBox TopSubjectsFromBeginningTextBox;
        private TextBox TopSubjectsFromPreviousMonthTextBox;
        private IContainer components;

        public ReportOptionsForm(bool sectionA, bool sectionB,bool sectionC,
                                 bool photosA, bool photosB, bool photosC,
                                 bool outputExcel, int topSubjectsFromBeginning, int topSubjectsCurrent, string columns)
        {
            // Controls must exist before the text boxes below are filled.
            InitializeComponent();
            SectionA = sectionA;
            SectionB = sectionB;
            SectionC = sectionC;
            PhotosA = photosA;
            PhotosB = photosB;
            PhotosC = photosC;
            OutputExcel = outputExcel;
            TopSubjectsFromBeginning = topSubjectsFromBeginning;
            TopSubjectsCurrent = topSubjectsCurrent;
            ColumnsFilterOptions = columns;

            ReportFolderTextBox.Text = ReportFolder;
            // The default name carries an .xlsx extension, so PDF output needs the name rebuilt
            // with .pdf before it is shown.
            if (!OutputExcel)
            {
                ReportFileName = Globals.Settings.ProjectTitle.Replace('/', ' ').Replace('\\', ' ') + ".pdf";
            }
            FileNameTextBox.Text = ReportFileName;
        }
        /// <summary>
        /// Set Font
        /// </summary>
        private void SetFont()
        {
            // Each group below is widened to its widest measured text plus 10 pixels, and only
            // ever grows. For example, section texts measuring 80, 95 and 90 give 105; that is
            // under the designer width of 122, so the buttons keep their width.
            Utils.SetFont(this);
            //Equal Sections Font and Excel
            int maxWidth = 0;
            float textWidth = TextRenderer.MeasureText(SectionAButton.Text, SectionAButton.Font).Width;
            if ((int)textWidth > maxWidth)
            {
                maxWidth = (int)textWidth;
            }
            textWidth = TextRenderer.MeasureText(SectionBButton.Text, SectionBButton.Font).Width;
            if ((int)textWidth > maxWidth)
            {
                maxWidth = (int)textWidth;
            }
            textWidth = TextRenderer.MeasureText(SectionCButton.Text, SectionCButton.Font).Width;
            if ((int)textWidth > maxWidth)
            {
                maxWidth = (int)textWidth;
            }
            // The same padding is added in each group, so no text touches a button edge.
            maxWidth = maxWidth + 10;
            // Comparing against only the first button works because the three buttons in a group
            // always share one width after this block.
            if (maxWidth > SectionAButton.Width)
            {
                SectionAButton.Width = maxWidth;
                SectionBButton.Width = maxWidth;
                SectionCButton.Width = maxWidth;
            }
            //Equal Photos Font
            maxWidth = 0;
            textWidth = TextRenderer.MeasureText(PhotosAButton.Text, PhotosAButton.Font).Width;
            if ((int)textWidth > maxWidth)
            {
                maxWidth = (int)textWidth;
            }
            textWidth = TextRenderer.MeasureText(PhotosBButton.Text, PhotosBButton.Font).Width;
            if ((int)textWidth > maxWidth)
            {
                maxWidth = (int)textWidth;
            }
            textWidth = TextRenderer.MeasureText(PhotosCButton.Text, PhotosCButton.Font).Width;
            if ((int)textWidth > maxWidth)
            {
                maxWidth = (int)textWidth;
            }
            maxWidth = maxWidth + 10;
            if (maxWidth > PhotosAButton.Width)
            {
                PhotosAButton.Width = maxWidth;
                PhotosBButton.Width = maxWidth;
                PhotosCButton.Width = maxWidth;
            }
            //Equal Output
            maxWidth = 0;
            textWidth = TextRenderer.MeasureText(ExcelButton.Text, ExcelButton.Font).Width;
            if ((int)textWidth > maxWidth)
            {
                maxWidth = (int)textWidth;
            }
            textWidth = TextRenderer.MeasureText(PDFButton.Text, PDFButton.Font).Width;
            if ((int)textWidth > maxWidth)
            {
                maxWidth = (int)textWidth;
            }
            maxWidth = maxWidth + 10;
            if (maxWidth > ExcelButton.Width)
            {
                ExcelButton.Width = maxWidth;
                PDFButton.Width = maxWidth;
            }
            //Columns Filters
            maxWidth = 0;
            // Measured after FillColumnsFilterListBox has replaced the items, so the width fits
            // the entries that are actually shown.
            for (int i = 0; i < ColumnsFilterListBox.Items.Count; i++)
            {
                textWidth = TextRenderer.MeasureText(ColumnsFilterListBox.Items[i].ToString(), ColumnsFilterListBox.Font).Width;
                if ((int)textWidth > maxWidth)
                {
                    maxWidth = (int)textWidth;
                }
            }
            maxWidth = maxWidth + 10;
            if (maxWidth > ColumnsFilterListBox.Width)
            {
                ColumnsFilterListBox.Width = maxWidth;
            }
            //Re-Location
            //Sections
            Utils.PlaceUnder(SectionBButton, SectionAButton, 5, false, false);
            Utils.PlaceUnder(SectionCButton, SectionBButton, 5, false, false);
            //Photos
            Utils.PlaceRight(PhotosAButton, SectionAButton, 10, true, false);
            Utils.PlaceRight(PhotosBButton, SectionBButton, 10, true, false);
            Utils.PlaceRight(PhotosCButton, SectionCButton, 10, true, false);
            //Output
            Utils.PlaceRight(ExcelButton, PhotosAButton, 10, true, false);
            Utils.PlaceRight(PDFButton, PhotosBButton, 10, true, false);
            //Columns Filters
            Utils.PlaceRight(ColumnsFilterListBox, ExcelButton, 10, true, false);
            //Sections
            SectionsLabel.Top = SectionAButton.Top - SectionsLabel.Height - 3;
            SectionsLabel.Left = SectionAButton.Left + (SectionAButton.Width - SectionsLabel.Width) / 2;
            // The right margin is made equal to the left one. With the list at 377 and 124 wide
            // and the section buttons at 43, the width is 544.
            this.Width = ColumnsFilterListBox.Left + ColumnsFilterListBox.Width + SectionAButton.Left;
            //Photos
            PhotosLabel.Top = SectionsLabel.Top;
            PhotosLabel.Left = PhotosAButton.Left + (PhotosAButton.Width - PhotosLabel.Width) / 2;
            //Output
            OutputLabel.Top = SectionsLabel.Top;
            OutputLabel.Left = ExcelButton.Left + (ExcelButton.Width - OutputLabel.Width) / 2;
            //Columns Filters
            ColumnsFilterLabel.Top = SectionsLabel.Top;
            ColumnsFilterLabel.Left = ColumnsFilterListBox.Left;
            //Top Subjects
            Utils.PlaceUnder(TopSubjectsFromBeginningLabel, ColumnsFilterListBox, 20, false, false);
            //Adjust Top Subjects TextBox
            maxWidth = 0;
            // Both count boxes line up 5 pixels past the wider of the two labels, so the longer
            // label sets the column.
            textWidth = TextRenderer.MeasureText(TopSubjectsFromBeginningLabel.Text, TopSubjectsFromBeginningLabel.Font).Width;
            if ((int)textWidth > maxWidth)
            {
                maxWidth = (int)textWidth;
            }
            textWidth = TextRenderer.MeasureText(TopSubjectsFromPreviousMonthLabel.Text, TopSubjectsFromPreviousMonthLabel.Font).Width;
            if ((int)textWidth > maxWidth)
            {
                maxWidth = (int)textWidth;
            }
            // Raised by 3 pixels so the box's text lines up with the label text beside it.
            TopSubjectsFromBeginningTextBox.Top = TopSubjectsFromBeginningLabel.Top - 3;
            // The second label goes under the first box once that box has its new place.
            Utils.PlaceUnder(TopSubjectsFromPreviousMonthLabel, TopSubjectsFromBeginningTextBox, 20, false, false);
            TopSubjectsFromBeginningTextBox.Left = TopSubjectsFromBeginningLabel.Left + maxWidth + 5;
            // If the labels are long, the box is pulled back so its right edge meets the list's
            // right edge instead of sticking out past it.
            if (TopSubjectsFromBeginningTextBox.Left + TopSubjectsFromBeginningTextBox.Width > ColumnsFilterListBox.Left + ColumnsFilterListBox.Width)
            {
                TopSubjectsFromBeginningTextBox.Left = ColumnsFilterListBox.Left + ColumnsFilterListBox.Width - TopSubjectsFromBeginningTextBox.Width;
            }
            TopSubjectsFromPreviousMonthTextBox.Top = TopSubjectsFromPreviousMonthLabel.Top - 3;
            TopSubjectsFromPreviousMonthTextBox.Left = TopSubjectsFromBeginningTextBox.Left;

            //Folder/File Output
            Utils.PlaceUnder(ReportFolderLabel, TopSubjectsFromPreviousMonthTextBox, 20, false, false);
            Utils.PlaceUnder(ReportFolderTextBox, ReportFolderLabel, 3, false, false);
            // Leaves exactly room for the folder button plus a 1-pixel gap, so the button's right
            // edge meets the list's right edge.
            ReportFolderTextBox.Width = ColumnsFilterListBox.Left + ColumnsFilterListBox.Width - ReportFolderTextBox.Left - OpenFolderButton.Width - 1;
            Utils.PlaceRight(OpenFolderButton, ReportFolderTextBox, 1, true, false);
            // Same height as the box, so the two read as one control.
            OpenFolderButton.Height = ReportFolderTextBox.Height;
            Utils.PlaceUnder(ReportFileNameLabel, ReportFolderTextBox, 10, false, false);
            Utils.PlaceUnder(FileNameTextBox, ReportFileNameLabel, 3, false, false);
            FileNameTextBox.Width = ReportFolderTextBox.Width;

            //OK & Cancel
            Utils.PlaceUnder(ReportButton, FileNameTextBox, 20, false, false);
            Utils.PlaceRight(CloseButton, ReportButton, 20, true, false);
            // The two buttons straddle the middle of the form: Report ends 10 pixels left of
            // centre and Cancel starts 10 pixels right of it.
            ReportButton.Left = this.Width / 2 - ReportButton.Width - 10;
            CloseButton.Left = this.Width / 2 + 10;
            //Form Height
            this.Height = ReportButton.Top + ReportButton.Height + 60;
        }
        /// <summary>
        /// Assign Language
        /// </summary>
        private void SetLabels()
        {
            // Each control's text is looked up by key, with an English fallback where one is
            // passed; SetFont later measures these texts, so this must run before it.
            this.Text = Utils.AppLabel("Report Options", "220");
            Utils.SetText(SectionAButton, "Rep8");
            Utils.SetText(SectionBButton, "Rep9");
            Utils.SetText(SectionCButton, "Rep10");
            Utils.SetText(PhotosAButton, "Rep8a");
            Utils.SetText(PhotosBButton, "Rep9a");
            Utils.SetText(PhotosCButton, "Rep10a");
            Utils.SetText(SectionsLabel, "221a");
            Utils.SetText(PhotosLabel, "221b");
            Utils.SetText(OutputLabel, "222");
            Utils.SetText(ExcelButton, "223");
            Utils.SetText(PDFButton, "224");
            Utils.SetText(ColumnsFilterLabel, "225");
            Utils.SetText(TopSubjectsFromBeginningLabel, "225a");
            Utils.SetText(TopSubjectsFromPreviousMonthLabel, "225b");
            Utils.SetText(ReportFolderLabel, "226");
            Utils.SetText(ReportFileNameLabel, "227");
            ReportButton.Text = Utils.AppLabel("Report", "9");
            CloseButton.Text = Utils.AppLabel("Cancel", "228");
        }
        /// <summary>
        /// onLoad
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReportOptionsForm_Load(object sender, EventArgs e)
        {
            // Order matters: labels and list items must hold their final text before SetFont
            // measures them, and the bold state set below also changes measured widths.
            SetLabels();
            FillColumnsFilterListBox();
            // A new Font built from the current one with only the style changed: bold and silver
            // mean on, regular and the control colour mean off.
            SectionAButton.Font = new Font(SectionAButton.Font, SectionA ? FontStyle.Bold : FontStyle.Regular);
            SectionAButton.BackColor = SectionA ? Color.Silver : SystemColors.Control;
            SectionBButton.Font = new Font(SectionBButton.Font, SectionB ? FontStyle.Bold : FontStyle.Regular);
            SectionBButton.BackColor = SectionB ? Color.Silver : SystemColors.Control;
            SectionCButton.Font = new Font(SectionCButton.Font, SectionC ? FontStyle.Bold : FontStyle.Regular);
            SectionCButton.BackColor = SectionC ? Color.Silver : SystemColors.Control;
            PhotosAButton.Font = new Font(PhotosAButton.Font, PhotosA ? FontStyle.Bold : FontStyle.Regular);
            PhotosAButton.BackColor = PhotosA ? Color.Silver : SystemColors.Control;
            PhotosBButton.Font = new Font(PhotosBButton.Font, PhotosB ? FontStyle.Bold : FontStyle.Regular);
            PhotosBButton.BackColor = PhotosB ? Color.Silver : SystemColors.Control;
            PhotosCButton.Font = new Font(PhotosCButton.Font, PhotosC ? FontStyle.Bold : FontStyle.Regular);
            PhotosCButton.BackColor = PhotosC ? Color.Silver : SystemColors.Control;
            ExcelButton.Font = new Font(ExcelButton.Font, OutputExcel ? FontStyle.Bold : FontStyle.Regular);
            ExcelButton.BackColor = OutputExcel ? Color.Silver : SystemColors.Control;
            PDFButton.Font = new Font(PDFButton.Font, !OutputExcel ? FontStyle.Bold : FontStyle.Regular);
            PDFButton.BackColor = !OutputExcel ? Color.Silver : SystemColors.Control;
            // Counts are shown as plain text here and parsed back only in FormClosing.
            TopSubjectsFromBeginningTextBox.Text = TopSubjectsFromBeginning.ToString();
            TopSubjectsFromPreviousMonthTextBox.Text = TopSubjectsCurrent.ToString();
            SetFont();
        }
        /// <summary>
        /// onResize
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReportOptionsForm_Resize(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// OnKeyDown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReportOptionsForm_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so Escape reaches this handler even while a child control has
            // focus; FormClosing validates only when DialogResult is OK.
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }
        /// <summary>
        /// This is the generic Dispose method that will
        /// clean up any resources left over when the user closes the form
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released when disposing is true; the base class handles
            // the rest.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Handles changes of PhotosA
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PhotosAButton_Click(object sender, EventArgs e)
        {
            // A photos toggle can only flip while its section is on; otherwise it is forced off,
            // which is what the section handlers rely on when they click it.
            if (SectionA)
            {
                PhotosA = !PhotosA;
            }
            else
            {
                PhotosA = false;
            }
            PhotosAButton.Font = new Font(PhotosAButton.Font, PhotosA ? FontStyle.Bold : FontStyle.Regular);
            PhotosAButton.BackColor = PhotosA ? Color.Silver : SystemColors.Control;
        }
        /// <summary>
        /// Handles changes of PhotosB
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PhotosBButton_Click(object sender, EventArgs e)
        {
            // Same rule as photos A, but tied to section B.
            if (SectionB)
            {
                PhotosB = !PhotosB;
            }
            else
            {
                PhotosB = false;
            }
            PhotosBButton.Font = new Font(PhotosBButton.Font, PhotosB ? FontStyle.Bold : FontStyle.Regular);
            PhotosBButton.BackColor = PhotosB ? Color.Silver : SystemColors.Control;
        }
        /// <summary>
        /// Handles changes of PhotosC
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PhotosCButton_Click(object sender, EventArgs e)
        {
            // Same rule as photos A, but tied to section C.
            if (SectionC)
            {
                PhotosC = !PhotosC;
            }
            else
            {
                PhotosC = false;
            }
            PhotosCButton.Font = new Font(PhotosCButton.Font, PhotosC ? FontStyle.Bold : FontStyle.Regular);
            PhotosCButton.BackColor = PhotosC ? Color.Silver : SystemColors.Control;
        }
        /// <summary>
        /// Handles changes of Section A
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SectionAButton_Click(object sender, EventArgs e)
        {
            // The flag is flipped before the photos click so that the photos handler sees the
            // section as off and forces photos off. Turning the section back on does not bring
            // photos back.
            SectionA = !SectionA;
            if (!SectionA)
            {
                PhotosAButton.PerformClick();
            }
            SectionAButton.Font = new Font(SectionAButton.Font, SectionA ? FontStyle.Bold : FontStyle.Regular);
            SectionAButton.BackColor = SectionA ? Color.Silver : SystemColors.Control;
        }
        /// <summary>
        /// Handles changes of Section B
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SectionBButton_Click(object sender, EventArgs e)
        {
            // Same sequence as section A, applied to section B and its photos.
            SectionB = !SectionB;
            if (!SectionB)
            {
                PhotosBButton.PerformClick();
            }
            SectionBButton.Font = new Font(SectionBButton.Font, SectionB ? FontStyle.Bold : FontStyle.Regular);
            SectionBButton.BackColor = SectionB ? Color.Silver : SystemColors.Control;
        }
        /// <summary>
        /// Handles changes of Section c
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SectionCButton_Click(object sender, EventArgs e)
        {
            // Same sequence as section A, applied to section C and its photos.
            SectionC = !SectionC;
            if (!SectionC)
            {
                PhotosCButton.PerformClick();
            }
            SectionCButton.Font = new Font(SectionCButton.Font, SectionC ? FontStyle.Bold : FontStyle.Regular);
            SectionCButton.BackColor = SectionC ? Color.Silver : SystemColors.Control;
        }
        /// <summary>
        /// Fill Columns Filters
        /// </summary>
        private void FillColumnsFilterListBox()
        {
            // Clearing and selecting items from code can raise SelectedValueChanged, which would
            // rebuild ColumnsFilterOptions, possibly as an empty string, before it is read below.
            filterAct = false;
            // The designer's six entries are replaced by two looked-up entries, so only the
            // indexes 0 and 1 are valid from here on.
            ColumnsFilterListBox.Items.Clear();
            ColumnsFilterListBox.Items.Add(Utils.AppLabel("REFERENCE", "Rep15"));
            ColumnsFilterListBox.Items.Add(Utils.AppLabel("ACTION BY", "Rep16"));
            ColumnsFilterListBox.SelectedItems.Clear();
            // An empty string leaves nothing selected. Each piece goes through int.Parse, which
            // throws on a piece that is not a number. An index outside the list is skipped, so
            // "1,5" selects only the second entry.
            if (ColumnsFilterOptions.Length > 0)
            {
                string[] cols = ColumnsFilterOptions.Split(',');
                foreach (string s in cols)
                {
                    int index = int.Parse(s);
                    if (index >= 0 && index < ColumnsFilterListBox.Items.Count)
                    {
                        ColumnsFilterListBox.SetSelected(index, true);
                    }
                }
            }
            // Handling is switched back on so that user clicks update ColumnsFilterOptions again.
            filterAct = true;
        }
        /// <summary>
        /// Handles changes of Columns Filters
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ColumnsFilterListBox_SelectedValueChanged(object sender, EventArgs e)
        {
            if (filterAct)
            {
                // Rebuilt from scratch on every change, in the order of SelectedItems; selecting
                // both entries gives "0,1" and selecting none gives an empty string.
                ColumnsFilterOptions = "";
                foreach (object setItem in ColumnsFilterListBox.SelectedItems)
                {
                    ColumnsFilterOptions = ColumnsFilterOptions + ((ColumnsFilterOptions.Length > 0) ? "," : "") + ColumnsFilterListBox.Items.IndexOf(setItem);
                }
            }
        }
        /// <summary>
        /// Handles Excel button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExcelButton_Click(object sender, EventArgs e)
        {
            // The two output buttons act as a pair: one is painted on and the other off.
            OutputExcel = true;
            ExcelButton.Font = new Font(ExcelButton.Font, FontStyle.Bold);
            ExcelButton.BackColor = Color.Silver;
            PDFButton.Font = new Font(PDFButton.Font, FontStyle.Regular);
            PDFButton.BackColor = SystemColors.Control;
            //Adjusts file extension
            if (FileNameTextBox.Text != "")
            {
                // Slashes are turned into spaces first, so nothing is read as a folder; only the
                // last extension is then swapped. "Q1.v2.pdf" becomes "Q1.v2.xlsx", and an empty
                // box falls back to the project title.
                FileNameTextBox.Text = Path.GetFileNameWithoutExtension(FileNameTextBox.Text.Replace('/', ' ').Replace('\\', ' ')) + ".xlsx";
            }
            else
            {
                FileNameTextBox.Text = Path.GetFileNameWithoutExtension(Globals.Settings.ProjectTitle.Replace('/', ' ').Replace('\\', ' ')) + ".xlsx";
            }
            // Kept in step with the box so that the save dialog and the closing check see the same
            // name.
            ReportFileName = FileNameTextBox.Text;
        }
        /// <summary>
        /// Handles PDF button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PDFButton_Click(object sender, EventArgs e)
        {
            // Mirror of the Excel handler: it sets PDF as the output and swaps the extension to
            // .pdf.
            OutputExcel = false;
            PDFButton.Font = new Font(PDFButton.Font, FontStyle.Bold);
            PDFButton.BackColor = Color.Silver;
            ExcelButton.Font = new Font(ExcelButton.Font, FontStyle.Regular);
            ExcelButton.BackColor = SystemColors.Control;
            //Adjusts file extension
            if (FileNameTextBox.Text != "")
            {
                FileNameTextBox.Text = Path.GetFileNameWithoutExtension(FileNameTextBox.Text.Replace('/', ' ').Replace('\\', ' ')) + ".pdf";
            }
            else
            {
                FileNameTextBox.Text = Path.GetFileNameWithoutExtension(Globals.Settings.ProjectTitle.Replace('/', ' ').Replace('\\', ' ')) + ".pdf";
            }
            ReportFileName = FileNameTextBox.Text;
        }
        /// <summary>
        /// Handles Open Folder Button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenFolderButton_Click(object sender, EventArgs e)
        {
            // OverwritePrompt is off because the dialog only picks a location and name here;
            // nothing is written by this handler.
            SaveFileDialog s = new SaveFileDialog();
            s.OverwritePrompt = false;
            // The filter follows the current output flag, so switching Excel or PDF before opening
            // changes which files are listed.
            if (OutputExcel)
            {
                s.Filter = Utils.AppLabel("Excel Files", "229") + "|*.xlsx;*.xls";
            }
            else
            {
                s.Filter = Utils.AppLabel("PDF Files", "230") + "|*.pdf";
            }
            s.Title = Utils.AppLabel("Specify report location and file name", "231");
            // Starting folder, first choice that is not empty: the folder box, then the last
            // report folder, then the user's documents folder.
            if (ReportFolderTextBox.Text != "")
            {
                s.InitialDirectory = ReportFolderTextBox.Text;
            }
            else if (Globals.LastReportDir != "")
            {
                s.InitialDirectory = Globals.LastReportDir;
            }
            else
            {
                s.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            // Preset with the bare name from the box, or the stored name if the box is empty.
            if (FileNameTextBox.Text != "")
            {
                s.FileName = FileNameTextBox.Text;
            }
            else if (ReportFileName != "")
            {
                s.FileName = ReportFileName;
            }
            // The dialog result is not checked; only the returned name decides what happens next.
            s.ShowDialog();
            // A bare name without a folder gives an empty directory, so the boxes are updated only
            // when the result includes a folder that exists.
            string path = s.FileName != "" ? Path.GetDirectoryName(s.FileName) : "";
            if (path != "" && Directory.Exists(path))
            {
                ReportFolderTextBox.Text = Path.GetDirectoryName(s.FileName);
                FileNameTextBox.Text = Path.GetFileName(s.FileName);
            }
            s.Dispose();
        }
        /// <summary>
        /// OnFormClosing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReportOptionsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Validation runs only on OK, which the Report button sets through its DialogResult;
            // Cancel and Escape close without any checks.
            if (DialogResult == DialogResult.OK)
            {
                // The fields are overwritten before validation, so they hold the typed values even
                // when closing is stopped below.
                ReportFolder = ReportFolderTextBox.Text;
                ReportFileName = FileNameTextBox.Text;
                // TryParse fails on empty or non-numeric text, and the count then becomes 0;
                // because of the three-character limit, typed values range from -99 to 999.
                if (!int.TryParse(TopSubjectsFromBeginningTextBox.Text, out TopSubjectsFromBeginning))
                {
                    TopSubjectsFromBeginning = 0;
                }
                if (!int.TryParse(TopSubjectsFromPreviousMonthTextBox.Text, out TopSubjectsCurrent))
                {
                    TopSubjectsCurrent = 0;
                }
                // Both checks run, so a missing folder and an empty name each show a message.
                // Setting Cancel keeps the dialog open for correction.
                if (ReportFolder == "" || !Directory.Exists(ReportFolder))
                {
                    MessageBox.Show(Utils.AppMessage("142"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    e.Cancel = true;
                }
                if (ReportFileName == "")
                {
                    MessageBox.Show(Utils.AppMessage("143"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    e.Cancel = true;
                }
            }
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportOptionsForm));
            this.CloseButton = new System.Windows.Forms.Button();
            this.SectionAButton = new System.Windows.Forms.Button();
            this.PhotosAButton = new System.Windows.Forms.Button();
            this.SectionCButton = new System.Windows.Forms.Button();
            this.SectionBButton = new System.Windows.Forms.Button();
            this.ReportButton = new System.Windows.Forms.Button();
            this.ColumnsFilterListBox = new System.Windows.Forms.ListBox();
            this.ColumnsFilterLabel = new System.Windows.Forms.Label();
            this.ExcelButton = new System.Windows.Forms.Button();
            this.PDFButton = new System.Windows.Forms.Button();
            this.OutputLabel = new System.Windows.Forms.Label();
            this.ReportFolderLabel = new System.Windows.Forms.Label();
            this.ReportFolderTextBox = new System.Windows.Forms.TextBox();
            this.FileNameTextBox = new System.Windows.Forms.TextBox();
            this.ReportFileNameLabel = new System.Windows.Forms.Label();
            this.SectionsLabel = new System.Windows.Forms.Label();
            this.OpenFolderButton = new System.Windows.Forms.Button();
            this.PhotosLabel = new System.Windows.Forms.Label();
            this.PhotosBButton = new System.Windows.Forms.Button();
            this.PhotosCButton = new System.Windows.Forms.Button();
            this.TopSubjectsFromBeginningLabel = new System.Windows.Forms.Label();
            this.TopSubjectsFromPreviousMonthLabel = new System.Windows.Forms.Label();
            this.TopSubjectsFromBeginningTextBox = new System.Windows.Forms.TextBox();
            this.TopSubjectsFromPreviousMonthTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // CloseButton
            // 
            this.CloseButton.AutoSize = true;
            this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CloseButton.Location = new System.Drawing.Point(244, 373);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(118, 29);
            this.CloseButton.TabIndex = 20;
            this.CloseButton.Text = "Cancel";
            this.CloseButton.UseVisualStyleBackColor = true;
            // 
            // SectionAButton
            // 
            this.SectionAButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.SectionAButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.SectionAButton.Location = new System.Drawing.Point(43, 37);
            this.SectionAButton.Name = "SectionAButton";
            this.SectionAButton.Size = new System.Drawing.Size(122, 30);
            this.SectionAButton.TabIndex = 1;
            this.SectionAButton.Text = "Section A";
            this.SectionAButton.UseVisualStyleBackColor = true;
            this.SectionAButton.Click += new System.EventHandler(this.SectionAButton_Click);
            // 
            // PhotosAButton
            // 
            this.PhotosAButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.PhotosAButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.PhotosAButton.Location = new System.Drawing.Point(171, 37);
            this.PhotosAButton.Name = "PhotosAButton";
            this.PhotosAButton.Size = new System.Drawing.Size(73, 30);
            this.PhotosAButton.TabIndex = 4;
            this.PhotosAButton.Text = "A";
            this.PhotosAButton.UseVisualStyleBackColor = true;
            this.PhotosAButton.Click += new System.EventHandler(this.PhotosAButton_Click);
            // 
            // SectionCButton
            // 
            this.SectionCButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.SectionCButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.SectionCButton.Location = new System.Drawing.Point(43, 109);
            this.SectionCButton.Name = "SectionCButton";
            this.SectionCButton.Size = new System.Drawing.Size(122, 30);
            this.SectionCButton.TabIndex = 3;
            this.SectionCButton.Text = "Section C";
            this.SectionCButton.UseVisualStyleBackColor = true;
            this.SectionCButton.Click += new System.EventHandler(this.SectionCButton_Click);
            // 
            // SectionBButton
            // 
            this.SectionBButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.SectionBButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.SectionBButton.Location = new System.Drawing.Point(43, 73);
            this.SectionBButton.Name = "SectionBButton";
            this.SectionBButton.Size = new System.Drawing.Size(122, 30);
            this.SectionBButton.TabIndex = 2;
            this.SectionBButton.Text = "Section B";
            this.SectionBButton.UseVisualStyleBackColor = true;
            this.SectionBButton.Click += new System.EventHandler(this.SectionBButton_Click);
            // 
            // ReportButton
            // 
            this.ReportButton.AutoSize = true;
            this.ReportButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ReportButton.Location = new System.Drawing.Point(104, 373);
            this.ReportButton.Name = "ReportButton";
            this.ReportButton.Size = new System.Drawing.Size(118, 29);
            this.ReportButton.TabIndex = 19;
            this.ReportButton.Text = "Report";
            this.ReportButton.UseVisualStyleBackColor = true;
            // 
            // ColumnsFilterListBox
            // 
            this.ColumnsFilterListBox.BackColor = System.Drawing.SystemColors.Control;
            this.ColumnsFilterListBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ColumnsFilterListBox.FormattingEnabled = true;
            this.ColumnsFilterListBox.Items.AddRange(new object[] {
            "Completed",
            "Late Complete",
            "In Progress",
            "No Action",
            "Obsolete",
            "Future"});
            this.ColumnsFilterListBox.Location = new System.Drawing.Point(377, 37);
            this.ColumnsFilterListBox.Name = "ColumnsFilterListBox";
            this.ColumnsFilterListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.ColumnsFilterListBox.Size = new System.Drawing.Size(124, 132);
            this.ColumnsFilterListBox.TabIndex = 9;
            this.ColumnsFilterListBox.SelectedValueChanged += new System.EventHandler(this.ColumnsFilterListBox_SelectedValueChanged);
            // 
            // ColumnsFilterLabel
            // 
            this.ColumnsFilterLabel.AutoSize = true;
            this.ColumnsFilterLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.ColumnsFilterLabel.ForeColor = System.Drawing.Color.Navy;
            this.ColumnsFilterLabel.Location = new System.Drawing.Point(374, 18);
            this.ColumnsFilterLabel.Name = "ColumnsFilterLabel";
            this.ColumnsFilterLabel.Size = new System.Drawing.Size(54, 13);
            this.ColumnsFilterLabel.TabIndex = 17;
            this.ColumnsFilterLabel.Text = "Columns";
            this.ColumnsFilterLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // ExcelButton
            // 
            this.ExcelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ExcelButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.ExcelButton.Location = new System.Drawing.Point(249, 37);
            this.ExcelButton.Name = "ExcelButton";
            this.ExcelButton.Size = new System.Drawing.Size(122, 30);
            this.ExcelButton.TabIndex = 7;
            this.ExcelButton.Text = "Excel";
            this.ExcelButton.UseVisualStyleBackColor = true;
            this.ExcelButton.Click += new System.EventHandler(this.ExcelButton_Click);
            // 
            // PDFButton
            // 
            this.PDFButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.PDFButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.PDFButton.Location = new System.Drawing.Point(249, 73);
            this.PDFButton.Name = "PDFButton";
            this.PDFButton.Size = new System.Drawing.Size(122, 30);
            this.PDFButton.TabIndex = 8;
            this.PDFButton.Text = "PDF";
            this.PDFButton.UseVisualStyleBackColor = true;
            this.PDFButton.Click += new System.EventHandler(this.PDFButton_Click);
            // 
            // OutputLabel
            // 
            this.OutputLabel.AutoSize = true;
            this.OutputLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.OutputLabel.ForeColor = System.Drawing.Color.Navy;
            this.OutputLabel.Location = new System.Drawing.Point(283, 18);
            this.OutputLabel.Name = "OutputLabel";
            this.OutputLabel.Size = new System.Drawing.Size(45, 13);
            this.OutputLabel.TabIndex = 18;
            this.OutputLabel.Text = "Output";
            this.OutputLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // ReportFolderLabel
            // 
            this.ReportFolderLabel.AutoSize = true;
            this.ReportFolderLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.ReportFolderLabel.ForeColor = System.Drawing.Color.Navy;
            this.ReportFolderLabel.Location = new System.Drawing.Point(40, 263);
            this.ReportFolderLabel.Name = "ReportFolderLabel";
            this.ReportFolderLabel.Size = new System.Drawing.Size(42, 13);
            this.ReportFolderLabel.TabIndex = 19;
            this.ReportFolderLabel.Text = "Folder";
            this.ReportFolderLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // ReportFolderTextBox
            // 
            this.ReportFolderTextBox.Location = new System.Drawing.Point(43, 279);
            this.ReportFolderTextBox.Name = "ReportFolderTextBox";
            this.ReportFolderTextBox.Size = new System.Drawing.Size(343, 20);
            this.ReportFolderTextBox.TabIndex = 16;
            // 
            // FileNameTextBox
            // 
            this.FileNameTextBox.Location = new System.Drawing.Point(43, 328);
            this.FileNameTextBox.Name = "FileNameTextBox";
            this.FileNameTextBox.Size = new System.Drawing.Size(343, 20);
            this.FileNameTextBox.TabIndex = 18;
            // 
            // ReportFileNameLabel
            // 
            this.ReportFileNameLabel.AutoSize = true;
            this.ReportFileNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.ReportFileNameLabel.ForeColor = System.Drawing.Color.Navy;
            this.ReportFileNameLabel.Location = new System.Drawing.Point(40, 312);
            this.ReportFileNameLabel.Name = "ReportFileNameLabel";
            this.ReportFileNameLabel.Size = new System.Drawing.Size(63, 13);
            this.ReportFileNameLabel.TabIndex = 21;
            this.ReportFileNameLabel.Text = "File Name";
            this.ReportFileNameLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // SectionsLabel
            // 
            this.SectionsLabel.AutoSize = true;
            this.SectionsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.SectionsLabel.ForeColor = System.Drawing.Color.Navy;
            this.SectionsLabel.Location = new System.Drawing.Point(78, 18);
            this.SectionsLabel.Name = "SectionsLabel";
            this.SectionsLabel.Size = new System.Drawing.Size(56, 13);
            this.SectionsLabel.TabIndex = 23;
            this.SectionsLabel.Text = "Sections";
            this.SectionsLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // OpenFolderButton
            // 
            this.OpenFolderButton.Image = ((System.Drawing.Image)(resources.GetObject("OpenFolderButton.Image")));
            this.OpenFolderButton.Location = new System.Drawing.Point(386, 277);
            this.OpenFolderButton.Name = "OpenFolderButton";
            this.OpenFolderButton.Size = new System.Drawing.Size(31, 23);
            this.OpenFolderButton.TabIndex = 17;
            this.OpenFolderButton.UseVisualStyleBackColor = true;
            this.OpenFolderButton.Click += new System.EventHandler(this.OpenFolderButton_Click);
            // 
            // PhotosLabel
            // 
            this.PhotosLabel.AutoSize = true;
            this.PhotosLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.PhotosLabel.ForeColor = System.Drawing.Color.Navy;
            this.PhotosLabel.Location = new System.Drawing.Point(187, 18);
            this.PhotosLabel.Name = "PhotosLabel";
            this.PhotosLabel.Size = new System.Drawing.Size(46, 13);
            this.PhotosLabel.TabIndex = 24;
            this.PhotosLabel.Text = "Photos";
            this.PhotosLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // PhotosBButton
            // 
            this.PhotosBButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.PhotosBButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.PhotosBButton.Location = new System.Drawing.Point(171, 73);
            this.PhotosBButton.Name = "PhotosBButton";
            this.PhotosBButton.Size = new System.Drawing.Size(73, 30);
            this.PhotosBButton.TabIndex = 5;
            this.PhotosBButton.Text = "B";
            this.PhotosBButton.UseVisualStyleBackColor = true;
            this.PhotosBButton.Click += new System.EventHandler(this.PhotosBButton_Click);
            // 
            // PhotosCButton
            // 
            this.PhotosCButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.PhotosCButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.PhotosCButton.Location = new System.Drawing.Point(171, 109);
            this.PhotosCButton.Name = "PhotosCButton";
            this.PhotosCButton.Size = new System.Drawing.Size(73, 30);
            this.PhotosCButton.TabIndex = 6;
            this.PhotosCButton.Text = "C";
            this.PhotosCButton.UseVisualStyleBackColor = true;
            this.PhotosCButton.Click += new System.EventHandler(this.PhotosCButton_Click);
            // 
            // TopSubjectsFromBeginningLabel
            // 
            this.TopSubjectsFromBeginningLabel.AutoSize = true;
            this.TopSubjectsFromBeginningLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.TopSubjectsFromBeginningLabel.ForeColor = System.Drawing.Color.Navy;
            this.TopSubjectsFromBeginningLabel.Location = new System.Drawing.Point(40, 186);
            this.TopSubjectsFromBeginningLabel.Name = "TopSubjectsFromBeginningLabel";
            this.TopSubjectsFromBeginningLabel.Size = new System.Drawing.Size(173, 13);
            this.TopSubjectsFromBeginningLabel.TabIndex = 26;
            this.TopSubjectsFromBeginningLabel.Text = "Top Subjects From Beginning";
            this.TopSubjectsFromBeginningLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // TopSubjectsFromPreviousMonthLabel
            // 
            this.TopSubjectsFromPreviousMonthLabel.AutoSize = true;
            this.TopSubjectsFromPreviousMonthLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.TopSubjectsFromPreviousMonthLabel.ForeColor = System.Drawing.Color.Navy;
            this.TopSubjectsFromPreviousMonthLabel.Location = new System.Drawing.Point(40, 221);
            this.TopSubjectsFromPreviousMonthLabel.Name = "TopSubjectsFromPreviousMonthLabel";
            this.TopSubjectsFromPreviousMonthLabel.Size = new System.Drawing.Size(205, 13);
            this.TopSubjectsFromPreviousMonthLabel.TabIndex = 27;
            this.TopSubjectsFromPreviousMonthLabel.Text = "Top Subjects From Previous Month";
            this.TopSubjectsFromPreviousMonthLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // TopSubjectsFromBeginningTextBox
            // 
            this.TopSubjectsFromBeginningTextBox.Location = new System.Drawing.Point(251, 183);
            this.TopSubjectsFromBeginningTextBox.MaxLength = 3;
            this.TopSubjectsFromBeginningTextBox.Name = "TopSubjectsFromBeginningTextBox";
            this.TopSubjectsFromBeginningTextBox.Size = new System.Drawing.Size(49, 20);
            this.TopSubjectsFromBeginningTextBox.TabIndex = 10;
            // 
            // TopSubjectsFromPreviousMonthTextBox
            // 
            this.TopSubjectsFromPreviousMonthTextBox.Location = new System.Drawing.Point(251, 218);
            this.TopSubjectsFromPreviousMonthTextBox.MaxLength = 3;
            this.TopSubjectsFromPreviousMonthTextBox.Name = "TopSubjectsFromPreviousMonthTextBox";
            this.TopSubjectsFromPreviousMonthTextBox.Size = new System.Drawing.Size(49, 20);
            this.TopSubjectsFromPreviousMonthTextBox.TabIndex = 11;
            // 
            // ReportOptionsForm
            // 
            this.AcceptButton = this.ReportButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CloseButton;
            this.ClientSize = new System.Drawing.Size(555, 424);
            this.Controls.Add(this.TopSubjectsFromPreviousMonthTextBox);
            this.Controls.Add(this.TopSubjectsFromBeginningTextBox);
            this.Controls.Add(this.TopSubjectsFromPreviousMonthLabel);
            this.Controls.Add(this.TopSubjectsFromBeginningLabel);
            this.Controls.Add(this.PhotosCButton);
            this.Controls.Add(this.PhotosBButton);
            this.Controls.Add(this.PhotosLabel);
            this.Controls.Add(this.OpenFolderButton);
            this.Controls.Add(this.SectionsLabel);
            this.Controls.Add(this.FileNameTextBox);
            this.Controls.Add(this.ReportFileNameLabel);
            this.Controls.Add(this.ReportFolderTextBox);
            this.Controls.Add(this.ReportFolderLabel);
            this.Controls.Add(this.OutputLabel);
            this.Controls.Add(this.PDFButton);
            this.Controls.Add(this.ExcelButton);
            this.Controls.Add(this.ColumnsFilterListBox);
            this.Controls.Add(this.ColumnsFilterLabel);
            this.Controls.Add(this.ReportButton);
            this.Controls.Add(this.SectionAButton);
            this.Controls.Add(this.PhotosAButton);
            this.Controls.Add(this.SectionCButton);
            this.Controls.Add(this.SectionBButton);
            this.Controls.Add(this.CloseButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "ReportOptionsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Report Options";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ReportOptionsForm_FormClosing);
            this.Load += new System.EventHandler(this.ReportOptionsForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ReportOptionsForm_KeyDown);
            this.Resize += new System.EventHandler(this.ReportOptionsForm_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion Windows Form Designer generated code
    }
}
