// Stands in for the RichTextBoxExtended control (a RichTextBox under a formatting toolbar), which
// cannot be had here. Only the members UserInputForm.Designer.cs and the MainForm files use. The
// toolbar buttons format the inner RichTextBox; its Text and Rtf are the real control's. There are
// no Open, Save or Stamp buttons: every caller turns them off, so ShowOpen, ShowSave, ShowStamp,
// StampAction and StampColor only keep what is set.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace RichTextBoxExtended
{
    public enum StampActions { EditedBy }

    public class RichTextBoxExtended : UserControl
    {
        readonly System.Windows.Forms.RichTextBox rtb = new System.Windows.Forms.RichTextBox();
        readonly ToolBar tb = new ToolBar();
        readonly Dictionary<string, ToolBarButton> buttons = new Dictionary<string, ToolBarButton>();
        readonly Dictionary<ToolBarButton, Action> actions = new Dictionary<ToolBarButton, Action>();

        public RichTextBoxExtended()
        {
            rtb.Dock = DockStyle.Fill;
            tb.ImageList = new ImageList();
            tb.ButtonClick += (s, e) => actions[e.Button]();
            Add("Bold", "B", () => ToggleStyle(FontStyle.Bold));
            Add("Italic", "I", () => ToggleStyle(FontStyle.Italic));
            Add("Underline", "U", () => ToggleStyle(FontStyle.Underline));
            Add("Strikeout", "S", () => ToggleStyle(FontStyle.Strikeout));
            Add("LeftJustify", "L", () => rtb.SelectionAlignment = HorizontalAlignment.Left);
            Add("CenterJustify", "C", () => rtb.SelectionAlignment = HorizontalAlignment.Center);
            Add("RightJustify", "R", () => rtb.SelectionAlignment = HorizontalAlignment.Right);
            Add("Font", "F", () =>
            {
                FontDialog dlg = new FontDialog { Font = rtb.SelectionFont ?? rtb.Font };
                if (dlg.ShowDialog() == DialogResult.OK) rtb.SelectionFont = dlg.Font;
            });
            ToolBarButton size = Add("FontSize", "Sz", null);
            size.Style = ToolBarButtonStyle.DropDownButton;
            size.DropDownMenu = new ContextMenu();
            foreach (float pt in new float[] { 8, 9, 10, 11, 12, 14, 16, 18, 20, 24 })
            {
                size.DropDownMenu.MenuItems.Add(pt.ToString(), (s, e) =>
                {
                    Font f = rtb.SelectionFont ?? rtb.Font;
                    rtb.SelectionFont = new Font(f.FontFamily, pt, f.Style);
                });
            }
            actions[size] = () => ((ContextMenu)size.DropDownMenu).Show(tb, new Point(size.Rectangle.Left, size.Rectangle.Bottom));
            Add("Colors", "A", () =>
            {
                ColorDialog dlg = new ColorDialog { Color = rtb.SelectionColor };
                if (dlg.ShowDialog() == DialogResult.OK) rtb.SelectionColor = dlg.Color;
            });
            Add("Cut", "X", rtb.Cut);
            Add("Copy", "Cp", rtb.Copy);
            Add("Paste", "P", rtb.Paste);
            Add("Undo", "Un", rtb.Undo);
            Add("Redo", "Re", rtb.Redo);
            Controls.Add(rtb);
            Controls.Add(tb);
        }

        // A button with a drawn glyph as its image and its name as tooltip.
        ToolBarButton Add(string name, string glyph, Action action)
        {
            Bitmap image = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(image))
            using (Font f = new Font(FontFamily.GenericSansSerif, 7f, FontStyle.Bold))
            {
                g.DrawString(glyph, f, Brushes.Black, new RectangleF(0, 0, 16, 16), new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center });
            }
            tb.ImageList.Images.Add(image);
            ToolBarButton b = new ToolBarButton { ImageIndex = tb.ImageList.Images.Count - 1, ToolTipText = name };
            tb.Buttons.Add(b);
            buttons[name] = b;
            actions[b] = action;
            return b;
        }

        void ToggleStyle(FontStyle style)
        {
            Font f = rtb.SelectionFont ?? rtb.Font;
            rtb.SelectionFont = new Font(f, f.Style ^ style);
        }

        public System.Windows.Forms.RichTextBox RichTextBox { get { return rtb; } }
        public ToolBar Toolbar { get { return tb; } }

        public bool ReadOnly { get => rtb.ReadOnly; set => rtb.ReadOnly = value; }
        public bool AcceptsTab { get => rtb.AcceptsTab; set => rtb.AcceptsTab = value; }
        public bool AutoWordSelection { get => rtb.AutoWordSelection; set => rtb.AutoWordSelection = value; }
        public bool DetectURLs { get => rtb.DetectUrls; set => rtb.DetectUrls = value; }

        public bool ShowBold { get => buttons["Bold"].Visible; set => buttons["Bold"].Visible = value; }
        public bool ShowItalic { get => buttons["Italic"].Visible; set => buttons["Italic"].Visible = value; }
        public bool ShowUnderline { get => buttons["Underline"].Visible; set => buttons["Underline"].Visible = value; }
        public bool ShowStrikeout { get => buttons["Strikeout"].Visible; set => buttons["Strikeout"].Visible = value; }
        public bool ShowLeftJustify { get => buttons["LeftJustify"].Visible; set => buttons["LeftJustify"].Visible = value; }
        public bool ShowCenterJustify { get => buttons["CenterJustify"].Visible; set => buttons["CenterJustify"].Visible = value; }
        public bool ShowRightJustify { get => buttons["RightJustify"].Visible; set => buttons["RightJustify"].Visible = value; }
        public bool ShowFont { get => buttons["Font"].Visible; set => buttons["Font"].Visible = value; }
        public bool ShowFontSize { get => buttons["FontSize"].Visible; set => buttons["FontSize"].Visible = value; }
        public bool ShowColors { get => buttons["Colors"].Visible; set => buttons["Colors"].Visible = value; }
        public bool ShowCut { get => buttons["Cut"].Visible; set => buttons["Cut"].Visible = value; }
        public bool ShowCopy { get => buttons["Copy"].Visible; set => buttons["Copy"].Visible = value; }
        public bool ShowPaste { get => buttons["Paste"].Visible; set => buttons["Paste"].Visible = value; }
        public bool ShowUndo { get => buttons["Undo"].Visible; set => buttons["Undo"].Visible = value; }
        public bool ShowRedo { get => buttons["Redo"].Visible; set => buttons["Redo"].Visible = value; }

        // Names on the buttons beside their glyphs.
        bool showText;
        public bool ShowToolBarText
        {
            get => showText;
            set { showText = value; foreach (ToolBarButton b in tb.Buttons) b.Text = value ? b.ToolTipText : ""; }
        }

        public bool ShowOpen { get; set; }
        public bool ShowSave { get; set; }
        public bool ShowStamp { get; set; }
        public StampActions StampAction { get; set; }
        public Color StampColor { get; set; }
    }
}
