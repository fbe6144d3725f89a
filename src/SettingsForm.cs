/*
 * Edits the application settings stored in the database. On Load, when connected, SetLabels fills
 * the label texts and the combo box items, then FillFields reads the Settings row and maps its
 * enum values to combo indexes. OK turns the fields back into a SettingsType and saves it. Both
 * password buttons go through ChangePassword. Every save passes the LastModified value last read,
 * and each successful save stores the value the database returns, so the next update is not
 * refused as out of date.
 */
using System;
using System.Windows.Forms;

namespace SIR
{
    public partial class SettingsForm : Form
    {
        // The settings as last read or saved; LastModified must follow every save, since each
        // update of the Settings row (password changes too) is refused for an older value.
        SIRTypes.SettingsType settings;

        public SettingsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must run before FillFields, because setting SelectedIndex on a combo box that has no
        /// items throws. AddRange appends, so a second call would list every item twice.
        /// </summary>
        private void SetLabels()
        {
            Text = Utils.AppLabel("Settings", "174");
            ProjectTitleLabel.Text = Utils.AppLabel("Project Title", "175");
            OwnerTitleLabel.Text = Utils.AppLabel("Owner Title", "176");
            SiteTitleLabel.Text = Utils.AppLabel("Site Title", "177");
            PeriodicityLabel.Text = Utils.AppLabel("Periodicity", "178");
            FirstWeekStartLabel.Text = Utils.AppLabel("First Week Start", "179");
            FirstDayOfWeekLabel.Text = Utils.AppLabel("First Day of Week", "180");
            MonthCloseDayLabel.Text = Utils.AppLabel("Month Close Day", "184");
            RefNoFormatLabel.Text = Utils.AppLabel("Ref No Format", "185");
            PasswordButton.Text = Utils.AppLabel("Change Password...", "118");
            SpecialPasswordButton.Text = Utils.AppLabel("Change Special Password...", "119a");
            SettingsOKButton.Text = Utils.AppLabel("OK", "232");
            SettingsCancelButton.Text = Utils.AppLabel("Cancel", "228");

            // Items are in the order of the enum values (each enum starts at 1, the days at
            // Sunday = 0), so an index converts to its value by adding 1 (0 for the days).
            PeriodicityComboBox.Items.AddRange(new object[] { Utils.AppLabel("Daily", "178a"), Utils.AppLabel("Weekly", "178b"), Utils.AppLabel("Monthly", "178c") });
            // Index 0 maps to FirstWeekStart value 1 and index 1 to value 2.
            FirstWeekStartComboBox.Items.AddRange(new object[] { Utils.AppLabel("January 1", "179a"), Utils.AppLabel("First Full Week", "179b") });
            FirstDayOfWeekComboBox.Items.AddRange(new object[] { Utils.AppLabel("Sunday", "180a"), Utils.AppLabel("Monday", "180b"), Utils.AppLabel("Tuesday", "180c"),
                Utils.AppLabel("Wednesday", "180d"), Utils.AppLabel("Thursday", "180e"), Utils.AppLabel("Friday", "180f"), Utils.AppLabel("Saturday", "180g") });
            MonthCloseDayComboBox.Items.AddRange(new object[] { Utils.AppLabel("Last Day", "184a"), Utils.AppLabel("Last Sunday", "184b"), Utils.AppLabel("Last Saturday", "184c"), Utils.AppLabel("Last Friday", "184d") });
        }

        /// <summary>
        /// Reloading from the database replaces anything typed but not saved. Enum values map to
        /// indexes, for example Weekly (value 2) to index 1, and Monday (value 1) to index 1 with
        /// no offset.
        /// </summary>
        private void FillFields()
        {
            settings = DBHandler.getSettings();
            ProjectTitleText.Text = settings.ProjectTitle;
            OwnerTitleText.Text = settings.OwnerTitle;
            SiteTitleText.Text = settings.SiteTitle;
            PeriodicityComboBox.SelectedIndex = (int)settings.Periodicity - 1;
            FirstWeekStartComboBox.SelectedIndex = (int)settings.FirstWeekStart - 1;
            FirstDayOfWeekComboBox.SelectedIndex = (int)settings.FirstDayOfWeek;
            MonthCloseDayComboBox.SelectedIndex = (int)settings.MonthCloseDay - 1;
            RefNoFormatText.Text = settings.RefNoFormat;
        }

        private void SettingsForm_Load(object sender, EventArgs e)
        {
            // When not connected, the form closes without filling its fields, so settings stays
            // unset.
            if (DBHandler.isConnectedToDB())
            {
                SetLabels();
                FillFields();
                // Only the special user may change the special password.
                SpecialPasswordButton.Visible = Globals.IsSpecialUser;
                Utils.SetFont(this);
            }
            else
            {
                MessageBox.Show(Utils.AppMessage("1"), Properties.Resources.ApplicationTitle);
                Close();
            }
        }

        /// <summary>
        /// lastModified is passed by reference so the database can return the row's new value.
        /// Keeping it in settings lets a later OK save pass the current value.
        /// </summary>
        private void ChangePassword(bool isSpecial)
        {
            // The special user may set the user password without knowing it; anyone else types
            // the current one first.
            PasswordForm passwordForm = new PasswordForm(!isSpecial && !Globals.IsSpecialUser, isSpecial);
            // A cancelled password dialog changes nothing.
            if (passwordForm.ShowDialog() == DialogResult.OK)
            {
                int lastModified = settings.LastModified;
                switch (DBHandler.updatePassword(passwordForm.getPassword(), isSpecial, ref lastModified))
                {
                    case SIRTypes.RecordUpdateStateType.Successful:
                        // Only the timestamp is updated, because the password change does not
                        // touch the other settings.
                        settings.LastModified = lastModified;
                        break;
                    case SIRTypes.RecordUpdateStateType.UpdatedByOtherUser:
                        MessageBox.Show(Utils.AppMessage("24"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // The password is not saved, and the reload picks up the other user's
                        // LastModified so the next attempt can succeed.
                        FillFields();
                        break;
                    default:
                        MessageBox.Show(Utils.AppMessage("4"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        break;
                }
            }
        }

        private void PasswordButton_Click(object sender, EventArgs e)
        {
            ChangePassword(false);
        }

        private void SpecialPasswordButton_Click(object sender, EventArgs e)
        {
            ChangePassword(true);
        }

        /// <summary>
        /// Each index converts back by the same offsets FillFields used. For example, MonthCloseDay
        /// index 2 (Last Saturday) becomes value 3, and FirstDayOfWeek index 0 becomes value 0
        /// (Sunday).
        /// </summary>
        private void SettingsOKButton_Click(object sender, EventArgs e)
        {
            SIRTypes.SettingsType newSettings = new SIRTypes.SettingsType(ProjectTitleText.Text, OwnerTitleText.Text, SiteTitleText.Text,
                (SIRTypes.PeriodicityType)(PeriodicityComboBox.SelectedIndex + 1),
                (SIRTypes.FirstWeekStartType)(FirstWeekStartComboBox.SelectedIndex + 1),
                (SIRTypes.FirstDayOfWeekType)FirstDayOfWeekComboBox.SelectedIndex,
                (SIRTypes.MonthCloseDayType)(MonthCloseDayComboBox.SelectedIndex + 1),
                RefNoFormatText.Text, settings.LastModified);
            int lastModified;
            switch (DBHandler.updateSettings(newSettings, out lastModified))
            {
                case SIRTypes.RecordUpdateStateType.Successful:
                    // Setting DialogResult closes the modal form. In the other cases the form
                    // stays open.
                    DialogResult = DialogResult.OK;
                    break;
                case SIRTypes.RecordUpdateStateType.UpdatedByOtherUser:
                    // The other user's settings are shown; the changes made here are not saved.
                    MessageBox.Show(Utils.AppMessage("24"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    FillFields();
                    break;
                // Any other outcome leaves the user's edits on screen, so OK can be tried again.
                default:
                    MessageBox.Show(Utils.AppMessage("4"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    break;
            }
        }
    }
}
