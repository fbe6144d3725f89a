/*
 * Shows RTF text in an extended rich text box at a screen position chosen by the caller, either
 * editable with a toolbar or read-only without one. The constructor stores the position and title
 * and loads the text. The Load handler keeps the window inside the virtual screen, builds the
 * localized caption and applies the font. Resize keeps the Close button centred, and Escape closes
 * the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RichTextBoxExtended;

namespace SIR
{
    public partial class UserInputForm : Form
    {
        private int leftPos;
        private int topPos;
        private string wTitle = "";

        /// <summary>
        /// Creates a new instance of UserInputForm.
        /// </summary>
        public UserInputForm(string rtf,string title,int left, int top, bool readOnly)
        {
            InitializeComponent();
            this.leftPos = left;
            this.topPos = top;
            this.wTitle = title;
            FindingRichTextBoxExtended.RichTextBox.Rtf = rtf;
            FindingRichTextBoxExtended.ReadOnly = readOnly;
            // The toolbar is hidden in read-only mode, so no formatting buttons are offered.
            FindingRichTextBoxExtended.Toolbar.Visible = !readOnly;

        }

        void SetFont()
        {
            Utils.SetFont(this);
        }

        private void UserInputForm_Load(object sender, EventArgs e)
        {
            Rectangle r = System.Windows.Forms.SystemInformation.VirtualScreen;

            // Only the right and bottom edges are checked. For example, with a screen right edge
            // of 1920, a width of 581 and left 1500, the sum 2081 overflows, so left becomes 1339;
            // the result is never below 1.
            if ((this.leftPos + this.Width) > r.Right)
            {
                this.leftPos = r.Right - this.Width;
                if (this.leftPos < 1)
                    this.leftPos = 1;
            }

            if ((this.topPos + this.Height) > r.Bottom)
            {
                this.topPos = r.Bottom - this.Height;
                if (this.topPos < 1)
                    this.topPos = 1;
            }

            this.Left = this.leftPos;
            this.Top = this.topPos;

            this.Text = Utils.AppLabel("Finding", "87");
            // The caller's title is appended in parentheses, giving a caption of the form label
            // plus " (title)"; an empty title leaves the label alone.
            if (this.wTitle != "")
            {
                this.Text = this.Text + " (" + this.wTitle + ")";
            }

            CloseButton.Text = Utils.AppLabel("Close", "104");

            SetFont();
        }

        private void UserInputForm_Resize(object sender, EventArgs e)
        {
            CloseButton.Left = (this.Width - CloseButton.Width) / 2;
        }

        private void UserInputForm_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is enabled in the designer, so Escape reaches this handler even while the
            // rich text box has focus.
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }

        }

    }

}
