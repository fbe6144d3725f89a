/*
 * Fills the About dialog on load with texts looked up through Utils.AppLabel by id, plus the
 * title, version and manufacturer from the resources, then applies Utils.SetFont.
 */
using System;
using System.Windows.Forms;

namespace SIR
{
    public partial class AboutForm : Form
    {
        public AboutForm()
        {
            InitializeComponent();
        }

        private void AboutForm_Load(object sender, EventArgs e)
        {
            Text = Utils.AppLabel("About", "192");
            TitleLabel.Text = Properties.Resources.ApplicationTitle;
            // Joins the translated word to the resource version with one space.
            VersionLabel.Text = Utils.AppLabel("Version", "193") + " " + Properties.Resources.ApplicationVersion;
            ManufacturerLabel.Text = Properties.Resources.ApplicationManufacturer;
            AboutOKButton.Text = Utils.AppLabel("OK", "232");
            Utils.SetFont(this);
        }
    }
}
