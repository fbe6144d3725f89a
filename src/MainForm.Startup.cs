/*
 * Prepares the main form at load time and then sets the application's activation state and
 * language texts. The load handler copies stored settings into form fields, using fixed defaults
 * for widths and counts that fail to parse, colours many controls with Globals.ABackColor, and
 * ends by running the activation check. HandleActivationStatus reads the deactivation and
 * activation files, chooses one of several outcomes, records it in applicationActivated and
 * activationStatusLabelParams, and then calls SetActivationStatusLabel to render it. ReadLangFile
 * and ReadLangLabels rebuild the shared Globals.AllLangs, ApplicationLabels and
 * ApplicationMessages from .lng files and the label table, and FillLanguageButton builds the
 * language menu from Globals.AllLangs. InsertSubjects seeds subjects from a text resource.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SQLite;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Remoting;
using System.Windows.Forms;
using System.Configuration;

namespace SIR
{
    public partial class MainForm : Form
    {
        // ############################################################################################################################
        // MainForm_Load handler - start
        // ############################################################################################################################

        private void MainForm_Load(object sender, EventArgs e)
        {
            // The four last-used folders are copied into Globals exactly as AppSetting returns
            // them, with no check or default, so folder code elsewhere receives whatever is
            // stored.
            Globals.LastOpenDir = AppSetting("LastOpenDir");
            Globals.LastLinkFileDir = AppSetting("LastLinkFileDir");
            Globals.LastReportDir = AppSetting("LastReportDir");
            Globals.LastExportDir = AppSetting("LastExportDir");

            // int.TryParse fails on a null, empty or non-numeric setting and sets the out field to
            // 0, so each failing width is reset to its default here. For example, a stored "abc"
            // or an absent RefNoWidth gives 100, while "120" gives 120.
            if (!int.TryParse(AppSetting("RefNoWidth"), out refNoWidth))
            {
                refNoWidth = 100;
            }

            if (!int.TryParse(AppSetting("SubjectWidth"), out subjectWidth))
            {
                subjectWidth = 200;
            }

            if (!int.TryParse(AppSetting("FindingWidth"), out findingWidth))
            {
                findingWidth = 300;
            }

            if (!int.TryParse(AppSetting("ReferenceWidth"), out referenceWidth))
            {
                referenceWidth = 100;
            }

            if (!int.TryParse(AppSetting("ReferenceNameWidth"), out referenceNameWidth))
            {
                referenceNameWidth = 70;
            }

            if (!int.TryParse(AppSetting("ReferenceFileWidth"), out referenceFileWidth))
            {
                referenceFileWidth = 30;
            }

            if (!int.TryParse(AppSetting("ActionByWidth"), out actionByWidth))
            {
                actionByWidth = 100;
            }

            if (!int.TryParse(AppSetting("PriorityWidth"), out priorityWidth))
            {
                priorityWidth = 100;
            }

            if (!int.TryParse(AppSetting("StatusWidth"), out statusWidth))
            {
                statusWidth = 100;
            }

            if (!int.TryParse(AppSetting("PhotoWidth"), out photoWidth))
            {
                photoWidth = 100;
            }

            // These flags are only ever cleared here. A value must be exactly "True" to keep the
            // field's prior value, so "true", "TRUE" or an absent setting all turn the section
            // off.
            if (AppSetting("ReportIncludeSectionA") != "True")
            {
                reportIncludeSectionA = false;
            }

            if (AppSetting("ReportIncludeSectionB") != "True")
            {
                reportIncludeSectionB = false;
            }

            if (AppSetting("ReportIncludeSectionC") != "True")
            {
                reportIncludeSectionC = false;
            }

            if (AppSetting("ReportIncludePhotosA") != "True")
            {
                reportIncludePhotosA = false;
            }

            if (AppSetting("ReportIncludePhotosB") != "True")
            {
                reportIncludePhotosB = false;
            }

            if (AppSetting("ReportIncludePhotosC") != "True")
            {
                reportIncludePhotosC = false;
            }

            // The flag is reset first so that only the exact text "Excel" selects Excel output,
            // and any other value or a missing setting leaves it false.
            reportExcel = false;
            if(AppSetting("ReportOutput") == "Excel") {
                reportExcel = true;
            }

            // Both top-subject counts fall back to 15 when the setting is missing or not an
            // integer. A negative number parses and is kept as it is.
            if (!int.TryParse(AppSetting("ReportTopSubjectsFromBeginning"), out reportTopSubjectsFromBeginning))
            {
                reportTopSubjectsFromBeginning = 15;
            }

            if (!int.TryParse(AppSetting("ReportTopSubjectsCurrent"), out reportTopSubjectsCurrent))
            {
                reportTopSubjectsCurrent = 15;
            }

            // The column selection is kept as the raw setting string, and nothing here parses or
            // checks it.
            reportIncludeColumns = AppSetting("ReportIncludeColumns");

            // Headers, the filter panel and every statistics text box share one background colour
            // taken from Globals.ABackColor, so changing that value recolours all of them at the
            // next load.
            RefNoLabel.BackColor = Globals.ABackColor;
            SubjectLabel.BackColor = Globals.ABackColor;
            FindingLabel.BackColor = Globals.ABackColor;
            ReferenceLabel.BackColor = Globals.ABackColor;
            ActionByLabel.BackColor = Globals.ABackColor;
            PriorityLabel.BackColor = Globals.ABackColor;
            StatusLabel.BackColor = Globals.ABackColor;
            PhotoLabel.BackColor = Globals.ABackColor;

            FilterOptionsPanel.BackColor = Globals.ABackColor;

            StatBCountRaisedTextBox.BackColor = Globals.ABackColor;
            StatBCountClosedTextBox.BackColor = Globals.ABackColor;
            StatBCountPendingTextBox.BackColor = Globals.ABackColor;
            StatBCountCriticalTextBox.BackColor = Globals.ABackColor;
            StatB1PctTodayTextBox.BackColor = Globals.ABackColor;
            StatB1PctPrevMonthTextBox.BackColor = Globals.ABackColor;
            StatB1Pct3MonthTextBox.BackColor = Globals.ABackColor;
            StatB2PctTodayTextBox.BackColor = Globals.ABackColor;
            StatB2PctPrevMonthTextBox.BackColor = Globals.ABackColor;
            StatB2Pct3MonthTextBox.BackColor = Globals.ABackColor;

            StatCNosOfItemsTextBox.BackColor = Globals.ABackColor;
            StatCThisMonthTextBox.BackColor = Globals.ABackColor;
            StatCPrevMonthTextBox.BackColor = Globals.ABackColor;
            StatC3MonthTextBox.BackColor = Globals.ABackColor;

            StatANosOfItemsTextBox.BackColor = Globals.ABackColor;
            StatAThisMonthTextBox.BackColor = Globals.ABackColor;
            StatAPrevMonthTextBox.BackColor = Globals.ABackColor;
            StatA3MonthTextBox.BackColor = Globals.ABackColor;

            StatCCountRaisedTextBox.BackColor = Globals.ABackColor;
            StatCCountClosedTextBox.BackColor = Globals.ABackColor;
            StatCCountPendingTextBox.BackColor = Globals.ABackColor;
            StatCCountObsoleteTextBox.BackColor = Globals.ABackColor;
            StatCCountCriticalTextBox.BackColor = Globals.ABackColor;
            StatC1TextBox.BackColor = Globals.ABackColor;
            StatC2TextBox.BackColor = Globals.ABackColor;
            StatC3TextBox.BackColor = Globals.ABackColor;
            StatC4TextBox.BackColor = Globals.ABackColor;
            StatC1ThisMonthTextBox.BackColor = Globals.ABackColor;
            StatC2ThisMonthTextBox.BackColor = Globals.ABackColor;
            StatC3ThisMonthTextBox.BackColor = Globals.ABackColor;
            StatC4ThisMonthTextBox.BackColor = Globals.ABackColor;
            StatC1PrevMonthTextBox.BackColor = Globals.ABackColor;
            StatC2PrevMonthTextBox.BackColor = Globals.ABackColor;
            StatC3PrevMonthTextBox.BackColor = Globals.ABackColor;
            StatC4PrevMonthTextBox.BackColor = Globals.ABackColor;
            StatC13MonthTextBox.BackColor = Globals.ABackColor;
            StatC23MonthTextBox.BackColor = Globals.ABackColor;
            StatC33MonthTextBox.BackColor = Globals.ABackColor;
            StatC43MonthTextBox.BackColor = Globals.ABackColor;

            StatACountRaisedTextBox.BackColor = Globals.ABackColor;
            StatACountClosedTextBox.BackColor = Globals.ABackColor;
            StatACountPendingTextBox.BackColor = Globals.ABackColor;
            StatACountObsoleteTextBox.BackColor = Globals.ABackColor;
            StatACountCriticalTextBox.BackColor = Globals.ABackColor;
            StatA1TextBox.BackColor = Globals.ABackColor;
            StatA2TextBox.BackColor = Globals.ABackColor;
            StatA3TextBox.BackColor = Globals.ABackColor;
            StatA4TextBox.BackColor = Globals.ABackColor;
            StatA1ThisMonthTextBox.BackColor = Globals.ABackColor;
            StatA2ThisMonthTextBox.BackColor = Globals.ABackColor;
            StatA3ThisMonthTextBox.BackColor = Globals.ABackColor;
            StatA4ThisMonthTextBox.BackColor = Globals.ABackColor;
            StatA1PrevMonthTextBox.BackColor = Globals.ABackColor;
            StatA2PrevMonthTextBox.BackColor = Globals.ABackColor;
            StatA3PrevMonthTextBox.BackColor = Globals.ABackColor;
            StatA4PrevMonthTextBox.BackColor = Globals.ABackColor;
            StatA13MonthTextBox.BackColor = Globals.ABackColor;
            StatA23MonthTextBox.BackColor = Globals.ABackColor;
            StatA33MonthTextBox.BackColor = Globals.ABackColor;
            StatA43MonthTextBox.BackColor = Globals.ABackColor;

            // EnableHeadersVisualStyles must be false, because WinForms otherwise draws the
            // headers with the system theme and ignores the ForeColor and Font set on the header
            // style below.
            PreviousInspectionsDataGrid.BackgroundColor = Globals.ABackColor;
            PreviousInspectionsDataGrid.EnableHeadersVisualStyles = false;
            PreviousInspectionsDataGrid.ColumnHeadersDefaultCellStyle.ForeColor = Color.Blue;
            // The header font is set before the grid font because the next line reads it. The grid
            // font then takes the header's family and bold style at Globals.CurrentFontSize, while
            // the headers keep their own explicitly set font.
            PreviousInspectionsDataGrid.ColumnHeadersDefaultCellStyle.Font = new Font(PreviousInspectionsDataGrid.Font, FontStyle.Bold);
            PreviousInspectionsDataGrid.Font = new Font(PreviousInspectionsDataGrid.ColumnHeadersDefaultCellStyle.Font.FontFamily, Globals.CurrentFontSize, PreviousInspectionsDataGrid.ColumnHeadersDefaultCellStyle.Font.Style);

            // Indexes 1 and 2 are read from LinkedFileImageList, so the list needs at least three
            // images, otherwise the indexer throws during load.
            AttachedFileAttachButton.BackgroundImage = LinkedFileImageList.Images[1];
            AttachedFileRemoveButton.BackgroundImage = LinkedFileImageList.Images[2];

            Utils.WriteInstallationFolderFile();

            // The activation check runs last, so any activation dialog and message box appear only
            // after the settings and colours above are in place.
            HandleActivationStatus();
        }

        /// <summary>
        /// Renders activationStatusLabelParams, which callers must set beforehand. Entries 0 and 1
        /// go to Utils.AppLabel, and the text it returns is used as the format for string.Format
        /// with entry 2 as the argument. A null ds, isLink or visible leaves that property as it
        /// was. Note that visible controls ApplicationDeactivationLabel, not ActivationStatusLabel.
        /// </summary>
        private void SetActivationStatusLabel(ToolStripItemDisplayStyle? ds, bool? isLink, bool? visible)
        {
            // When no parameters have been set yet, the label is blanked instead of formatted.
            if (activationStatusLabelParams != null)
            {
                ActivationStatusLabel.Text = string.Format(Utils.AppLabel(activationStatusLabelParams[0], activationStatusLabelParams[1]), activationStatusLabelParams[2]);
            }
            else
            {
                ActivationStatusLabel.Text = "";
            }
            if (ds != null)
            {
                ActivationStatusLabel.DisplayStyle = (ToolStripItemDisplayStyle)ds;
            }
            if (isLink != null)
            {
                ActivationStatusLabel.IsLink = (bool)isLink;
            }
            if (visible != null)
            {
                ApplicationDeactivationLabel.Visible = (bool)visible;
            }
        }

        /// <summary>
        /// Sets up the application activation status from the deactivation file and the activation file.
        /// If no activation file is present, the activation dialog is shown first.
        /// The activation file holds the serial number, the activation code and the seed word;
        /// without a seed word the activation code carries the start date of the 30 day trial period.
        /// The result is shown in the activation status label and kept in applicationActivated.
        /// </summary>
        private void HandleActivationStatus()
        {
            // The deactivation label is hidden first. Only outcomes that pass visible as true (the
            // full-version ones) show it again, and outcomes passing null leave it hidden.
            ApplicationDeactivationLabel.Visible = false;

            // 1) Collect the deactivation code
            string appDeactCodes = "";

            // appDeactCodes stays "" when the deactivation file is absent. An empty file makes the
            // first ReadLine return null, so appDeactCodes then becomes null and no codes are
            // collected.
            List<string> allDeactivatedCodes = new List<string>();
            if (File.Exists(Globals.DeactivationFile))
            {
                StreamReader sr = new StreamReader(Globals.DeactivationFile);
                string lineOfText = "";
                if ((appDeactCodes = sr.ReadLine()) != null)
                {
                    // The first line holds the deactivation code, the following lines the deactivated activation codes
                    while ((lineOfText = sr.ReadLine()) != null)
                    {
                        // Each following line is stored without trimming, so the later Contains
                        // check matches an activation code only when the line is exactly equal to
                        // it.
                        allDeactivatedCodes.Add(lineOfText + "");
                    }
                }
                sr.Close();
            }

            // 2) Check if the application is activated - info collected in the activation file
            bool trialStatus = false;
            // noCfgFiles marks a start on which neither activation file existed. It is used later
            // to show an extra first-run message (23 or 23b) once a valid activation is found.
            bool noCfgFiles = false;
            if (!File.Exists(Globals.ActivationFile) && !File.Exists(Globals.OldActivationFile))
            {
                noCfgFiles = true;
                // Not activated yet
                applicationActivated = false;
                // The dialog receives the current value of the appDeactivationCode field. That
                // field is set further down only when a deactivated code is found, so on this
                // first-run path it holds whatever it held before.
                ActivationForm dialog = new ActivationForm(appDeactivationCode, true);
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    activationStatusLabelParams = new string[] { "Status: Not activated yet. Click to start activation process", "204d", "" };
                    SetActivationStatusLabel(null, null, null);
                    return;
                }
                // trialStatus chooses between messages 23b and 23 on the permanent and
                // dated-licence paths. The trial path shows 23b regardless of this flag.
                trialStatus = dialog.isTrialStatus;
            }

            StreamReader re = null;

            // The current activation file takes precedence, and the old one is read only when the
            // current one is absent.
            if (File.Exists(Globals.ActivationFile))
            {
                re = new StreamReader(Globals.ActivationFile);
            }
            else if (File.Exists(Globals.OldActivationFile))
            {
                re = new StreamReader(Globals.OldActivationFile);
            }
            else
            {
                // This is reached only when the dialog returned OK but neither file exists
                // afterwards. The method then leaves without touching the label, and
                // applicationActivated stays false as set above.
                return;
            }

            string serialNo = "";
            string activationCode = "";
            string appSeedWord = "";

            // The file is read as up to three lines: serial number, activation code and seed word.
            // A missing or empty serial or code ends in the deactivated state, while an empty seed
            // word selects the trial branch.
            serialNo = re.ReadLine();
            if (serialNo != null && serialNo.Length > 0)
            {
                activationCode = re.ReadLine();
                if (activationCode != null && activationCode.Length > 0)
                {
                    appSeedWord = re.ReadLine();
                    if (appSeedWord != null && appSeedWord.Length > 0)
                    {
                        // The stored serial must equal what Utils.Enc2 produces from
                        // Utils.GetSerialNumber. On a mismatch the label shows the deactivated
                        // status without any code and keeps its previous display style.
                        if (serialNo != Utils.Enc2(Utils.GetSerialNumber()))
                        {
                            MessageBox.Show(Utils.AppMessage("21"), Utils.AppMessage("SIR"));
                            activationStatusLabelParams = new string[] { "Status: Deactivated<parameter>. Click to start activation process", "204a", "" };
                            SetActivationStatusLabel(null, null, null);
                            applicationActivated = false;
                        }
                        else
                        {
                            // Before checking the codes, check whether deactivated
                            if (allDeactivatedCodes.Contains(activationCode))
                            {
                                // The deactivation code is stored in the field that is later
                                // passed to the ActivationForm constructor. The label shows the
                                // code in parentheses as a clickable link and hides the
                                // deactivation label.
                                appDeactivationCode = appDeactCodes;
                                activationStatusLabelParams = new string[] { "Status: Deactivated<parameter>. Click to start activation process", "204a", " (" + appDeactCodes + ")" };
                                SetActivationStatusLabel(ToolStripItemDisplayStyle.ImageAndText, true, false);
                                applicationActivated = false;
                            }
                            else if (activationCode.Length == 17 && activationCode == Utils.ProduceActivationCode(appSeedWord, serialNo, appDeactCodes))
                            {
                                // Permanently Activated
                                if (noCfgFiles)
                                {
                                    // The permanent branch needs the code to be exactly 17
                                    // characters and equal to Utils.ProduceActivationCode for the
                                    // same seed word, serial and deactivation code. A code of any
                                    // other length goes on to the dated-licence check.
                                    MessageBox.Show(Utils.AppMessage(trialStatus ? "23b" : "23"), Utils.AppMessage("SIR"));
                                }
                                activationStatusLabelParams = new string[] { "Full Version - Usage Code: <parameter>", "203", serialNo };
                                SetActivationStatusLabel(ToolStripItemDisplayStyle.Text, false, true);
                                applicationActivated = true;
                                // Both full-version outcomes reset the product customization to
                                // None, so a value left from an earlier state does not carry over.
                                Globals.productCustomization = SIRTypes.ProductCustomizationType.None;
                            }
                            else
                            {
                                // These locals are filled through ref by
                                // ExtractTypeExpDateCustomFromCode. The date starts at
                                // DateTime.MinValue so that an untouched value can be detected
                                // below.
                                int localUsageValidityInDays = 0;
                                DateTime localValidityDates = DateTime.MinValue;
                                int localProvidedProductCustomization = 0;

                                // The string the extractor returns must match the expected
                                // activation code built from the same three inputs. Only then are
                                // the extracted days and date trusted, and any other result falls
                                // to the deactivated branch.
                                if (Utils.ExtractTypeExpDateCustomFromCode(activationCode, ref localUsageValidityInDays, ref localValidityDates, ref localProvidedProductCustomization) == Utils.ProduceActivationCode(appSeedWord, serialNo, appDeactCodes))
                                {
                                    // A date still at DateTime.MinValue means the code carried no
                                    // usable expiry, so it is treated like an invalid code and the
                                    // deactivation code is shown in the label.
                                    if (localValidityDates.Date == DateTime.MinValue)
                                    {
                                        MessageBox.Show(Utils.AppMessage("21"), Utils.AppMessage("SIR"));
                                        activationStatusLabelParams = new string[] { "Status: Deactivated<parameter>. Click to start activation process", "204a", " (" + appDeactCodes + ")" };
                                        SetActivationStatusLabel(ToolStripItemDisplayStyle.ImageAndText, true, false);
                                        applicationActivated = false;
                                    }
                                    else if (localValidityDates.Date < DateTime.Now.Date)
                                    {
                                        // License expired
                                        MessageBox.Show(Utils.AppMessage("21a"), Utils.AppMessage("SIR"));
                                        // Only the date parts are compared, so a licence valid
                                        // until today still counts as valid and one dated
                                        // yesterday is expired. The date is shown in the current
                                        // culture's short format.
                                        activationStatusLabelParams = new string[] { "Status: License expired since <parameter>. Click to start renewal process", "204c", localValidityDates.Date.ToShortDateString() };
                                        SetActivationStatusLabel(ToolStripItemDisplayStyle.ImageAndText, true, false);
                                        applicationActivated = false;
                                    }
                                    else
                                    {
                                        // The reminder applies only to licences with a positive
                                        // day count whose end date is less than 30 days away. For
                                        // example, an end date 29 days ahead qualifies and one
                                        // exactly 30 days ahead does not. When the reminder case
                                        // applies, the first-run message below is not shown.
                                        if (localUsageValidityInDays > 0 && localValidityDates.Date < DateTime.Now.Date.AddDays(30))
                                        {
                                            // Remind of the coming expiry about once in five starts
                                            if (new Random().Next(0, 5) == 0)
                                            {
                                                MessageBox.Show(Utils.AppMessage("21b"), Utils.AppMessage("SIR"));
                                            }
                                        }
                                        else if (noCfgFiles)
                                        {
                                            MessageBox.Show(Utils.AppMessage(trialStatus ? "23b" : "23"), Utils.AppMessage("SIR"));
                                        }
                                        // The label code depends on localUsageValidityInDays:
                                        // "204" when it is 0, otherwise "203a". The status label
                                        // becomes an image-and-text link, and the deactivation
                                        // label is shown.
                                        activationStatusLabelParams = new string[] { "Full Version - Valid License until: <parameter>", localUsageValidityInDays == 0 ? "204" : "203a", localValidityDates.Date.ToShortDateString() };
                                        SetActivationStatusLabel(ToolStripItemDisplayStyle.ImageAndText, true, true);
                                        applicationActivated = true;
                                        Globals.productCustomization = SIRTypes.ProductCustomizationType.None;
                                    }
                                }
                                else
                                {
                                    // An extracted code that does not match the expected code
                                    // gives the deactivated status without a code in the label.
                                    MessageBox.Show(Utils.AppMessage("21"), Utils.AppMessage("SIR"));
                                    activationStatusLabelParams = new string[] { "Status: Deactivated<parameter>. Click to start activation process", "204a", "" };
                                    SetActivationStatusLabel(null, null, null);
                                    applicationActivated = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        // No seed word: the activation code holds the start date of the trial period
                        string[] formats = { "yyyyMMdd" };
                        DateTime productionDate;
                        // The decoded code is padded to at least seven characters so that
                        // Substring(7) cannot throw, and the rest must be exactly eight digits in
                        // yyyyMMdd form. A decoded text of seven characters or fewer leaves "" and
                        // fails the parse, so the decoded text must be 15 characters long.
                        if (!DateTime.TryParseExact(Utils.Dec(activationCode).PadRight(7).Substring(7), formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out productionDate))
                        {
                            MessageBox.Show(Utils.AppMessage("21"), Utils.AppMessage("SIR"));
                            activationStatusLabelParams = new string[] { "Status: Deactivated<parameter>. Click to start activation process", "204a", "" };
                            SetActivationStatusLabel(null, null, null);
                            applicationActivated = false;
                        }
                        else if (productionDate.AddDays(30) < DateTime.Now)
                        {
                            // productionDate is midnight of the start day, and adding 30 days is
                            // compared with the current time including its clock part. A trial
                            // started on day D is therefore accepted through day D+29 and ends at
                            // midnight starting day D+30.
                            MessageBox.Show(Utils.AppMessage("22"), Utils.AppMessage("SIR"));
                            activationStatusLabelParams = new string[] { "Status: Deactivated<parameter>. Click to start activation process", "204a", "" };
                            SetActivationStatusLabel(null, null, null);
                            applicationActivated = false;
                        }
                        else
                        {
                            // trialEndDate keeps the end of the trial, which is the start day plus
                            // 30, for display here and for later use by the form.
                            trialEndDate = productionDate.AddDays(30);
                            activationStatusLabelParams = new string[] { "Trial Version - Trial period ends: <parameter>", "204", trialEndDate.ToShortDateString() };
                            SetActivationStatusLabel(null, null, null);
                            applicationActivated = true;
                            if (noCfgFiles)
                            {
                                // On a first run the trial message 23b is shown whatever the
                                // dialog reported.
                                MessageBox.Show(Utils.AppMessage("23b"), Utils.AppMessage("SIR"));
                            }
                        }
                    }
                }
                else
                {
                    // not activated yet
                    // Invalid validation codes found in the configuration folder
                    MessageBox.Show(Utils.AppMessage("21"), Utils.AppMessage("SIR"));
                    // The serial line was present but the activation code line is missing or
                    // empty.
                    activationStatusLabelParams = new string[] { "Status: Deactivated<parameter>. Click to start activation process", "204a", "" };
                    SetActivationStatusLabel(null, null, null);
                    applicationActivated = false;
                }
            }
            else
            {
                // not activated yet
                // Invalid validation codes found in the configuration folder
                MessageBox.Show(Utils.AppMessage("21"), Utils.AppMessage("SIR"));
                // The serial line is missing or empty, or the file is empty.
                activationStatusLabelParams = new string[] { "Status: Deactivated<parameter>. Click to start activation process", "204a", "" };
                SetActivationStatusLabel(null, null, null);
                applicationActivated = false;
            }
            // Every branch after the reader was opened reaches this line, so the activation file
            // is closed on each of those outcomes.
            re.Close();
        }

        // ############################################################################################################################
        // MainForm_Load handler - end
        // ############################################################################################################################

        // ############################################################################################################################
        // Read language file and insert if missing - start
        // ############################################################################################################################

        private void ReadLangFile()
        {
            // Rebuilds the language list, labels and messages from the .lng file for
            // Globals.CurrentLanguage in the public documents Lang folder. If that file is absent
            // it switches the current language to ENG and reads ENG.lng. File.Open throws if
            // ENG.lng is also missing.
            string fileContents = string.Empty;
            string fileName = System.IO.Path.Combine(Globals.PublicAppDocumentsDir, "Lang", Globals.CurrentLanguage + ".lng");
            // If the file is not there - should never happen really
            if (!System.IO.File.Exists(fileName))
            {
                Globals.CurrentLanguage = "ENG";
                fileName = System.IO.Path.Combine(Globals.PublicAppDocumentsDir, "Lang", "ENG.lng");
            }
            using (FileStream stream = File.Open(fileName, FileMode.Open))
            {
                using (var reader = new System.IO.StreamReader(stream))
                {
                    fileContents = reader.ReadToEnd();
                }
            }

            // An empty file leaves the existing languages, labels and messages untouched, because
            // the collections are cleared only when there is content to replace them with.
            if (fileContents.Length > 0)
            {
                // Clear the data that is being read and replace it as per current (maybe updated file)
                Globals.ApplicationLabels.Clear();
                Globals.ApplicationMessages.Clear();
                Globals.AllLangs.Clear();

                bool isLang = false;
                int langId = 0;
                bool isLabel = false;
                foreach (string s1 in fileContents.Split('\n'))
                {
                    string s = s1.Trim();
                    // Lines are split on '\n' and trimmed, which also removes a trailing '\r' from
                    // CRLF files. Lines starting with '*' and blank lines are skipped.
                    if (s.StartsWith("*") || s == "")
                    {
                        continue;
                    }
                    // The section flags are reset only in this sequence, so the file is read
                    // correctly when [LANGUAGES] comes before [LABELS] and [LABELS] before
                    // [MESSAGES]. Key lines before any header fall into the messages case.
                    if (s == "[LANGUAGES]")
                    {
                        // Do nothing but set the var to be used next
                        isLang = true;
                        continue;
                    }
                    else if (s == "[LABELS]")
                    {
                        // Do nothing but set the var to be used next
                        isLang = false;
                        isLabel = true;
                        continue;
                    }
                    else if (s == "[MESSAGES]")
                    {
                        // Do nothing but set the var to be used next
                        isLabel = false;
                        continue;
                    }

                    // The split is on the first '=' only, so a value may contain '='. For example,
                    // "Key=a=b" gives key "Key" and value "a=b", and a line without '=' is
                    // ignored.
                    string[] tabSplit = s.Split(new char[] { '=' }, 2);

                    if (tabSplit.Length >= 2)
                    {
                        try
                        {
                            if (isLang)
                            {
                                // This is a language code line
                                string[] langSplit = tabSplit[1].Trim().Split(',');
                                string flagFile = "";
                                if ((langSplit.Length) > 1)
                                {
                                    flagFile = langSplit[1].Trim();
                                }

                                // Language ids are numbered from 1 in the order the lines appear.
                                // Each language is recorded with the current language as its
                                // display language, which is what FillLanguageButton filters on.
                                langId += 1;
                                // Any exception while adding a line is caught below and only that
                                // line is skipped, so entries added earlier remain.
                                Globals.AllLangs.Add(new SIRTypes.LanguageType(tabSplit[0].Trim(), Globals.CurrentLanguage, langSplit[0].Trim(), langId, flagFile));
                            }
                            else if (isLabel)
                            {
                                // This is a key-value pair of a label
                                Globals.ApplicationLabels.Add(tabSplit[0].Trim(), tabSplit[1].Trim());
                            }
                            else
                            {
                                // This is a key-value pair of a message
                                Globals.ApplicationMessages.Add(tabSplit[0].Trim(), tabSplit[1].Trim());
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the language file and inserts into the label table the languages, labels and messages that are missing from it,
        /// then fills the application languages, labels and messages
        /// </summary>
        private void ReadLangLabels(string langCo, bool recurseLangs = true)
        {
            // allLabels holds the rows DBHandler.readLabels returns for langCo. langData is a
            // second read, with an empty language and a condition on LabelCateg "L", used here
            // only to see whether any language rows exist.
            Collection<SIRTypes.LabelType> allLabels = DBHandler.readLabels(langCo);
            var langData = DBHandler.readLabels("", " LabelCateg=\"L\" ").ToList();
            // Make temp copy of the list to do the rec call for specific labels
            SIRTypes.LanguageType[] tempAllLangs = new SIRTypes.LanguageType[Globals.AllLangs.Count];
            Globals.AllLangs.CopyTo(tempAllLangs, 0);

            // This runs only when the table holds no language rows and recursion is allowed. Each
            // language displayed in langCo, other than langCo itself, is processed once with
            // recursion off, so the depth is one. Its table inserts remain, but the Globals
            // collections it fills are cleared again by this call further down.
            if (langData.Count == 0 & recurseLangs)
            {
                foreach (SIRTypes.LanguageType lt in tempAllLangs)
                {
                    if (lt.DisplayLang == langCo && lt.Code != langCo)
                    {
                        ReadLangLabels(lt.Code, false);
                    }
                }
            }
            // Always reading from file !!
            string fileContents = string.Empty;
            // fileName needs to be recalculated since it is now a recursive call
            string fileName = System.IO.Path.Combine(Globals.PublicAppDocumentsDir, "Lang", langCo + ".lng");
            // A language inserted into an open register has no .lng file. Its texts come from the
            // register's rows, and ENG.lng only supplies missing ones; the language stays current.
            if (!System.IO.File.Exists(fileName))
            {
                // Rows inserted from this fallback file carry langCo, so a language without its
                // own file gets English texts stored under its own code.
                fileName = System.IO.Path.Combine(Globals.PublicAppDocumentsDir, "Lang", "ENG.lng");
            }
            using (FileStream stream = File.Open(fileName, FileMode.Open))
            {
                using (var reader = new StreamReader(stream))
                {
                    fileContents = reader.ReadToEnd();
                }
            }
            // An empty file leaves the Globals collections unchanged and opens no transaction.
            if (fileContents.Length > 0)
            {
                Globals.ApplicationLabels.Clear();
                Globals.ApplicationMessages.Clear();
                Globals.AllLangs.Clear();
                int langId = 0;

                // The language list is rebuilt from the table rows of langCo. When there are none,
                // it falls back to ENG-coded rows within allLabels, and the languages are still
                // recorded with langCo as their display language.
                var labels = from l in allLabels
                             where (l.LangCode == langCo & l.LabelCateg == "L")
                             select l;
                langData = labels.ToList();
                if (langData.Count == 0)
                {
                    // Fall back to Eng
                    labels = from l in allLabels
                             where (l.LangCode == "ENG" & l.LabelCateg == "L")
                             select l;
                    langData = labels.ToList();
                }
                foreach (SIRTypes.LabelType lt in langData)
                {
                    // The stored description has the same "Name, flagfile" form as the file lines,
                    // so the optional flag part is split off the same way.
                    string[] langSplit = lt.LabelDescription.Split(',');
                    string flagFile = "";
                    if ((langSplit.Length) > 1)
                    {
                        flagFile = langSplit[1].Trim();
                    }
                    langId += 1;
                    Globals.AllLangs.Add(new SIRTypes.LanguageType(lt.LabelCode, langCo, langSplit[0].Trim(), langId, flagFile));
                }
                bool langSection, labelSection;
                langSection = false;
                labelSection = false;
                string labCateg = "";
                var splits = fileContents.Split('\n');
                // langId restarts at 0 for the languages added from the file. That happens only
                // when langData is empty, in which case the loop above added none and the ids
                // again begin at 1.
                langId = 0;
                // One collective transaction covers all inserts for this file. Per-line exceptions
                // are caught inside the loop, so the commit after it is reached.
                DBHandler.beginCollectiveTransaction();
                foreach (string s1 in splits)
                {
                    string s = s1.Trim();
                    if (s.StartsWith("*") || s == "")
                    {
                        continue;
                    }
                    if (s == "[LANGUAGES]")
                    {
                        // Do nothing but set the var to be used next
                        langSection = true;
                        // labCateg maps the sections to the table categories: "L" for languages,
                        // "T" for labels and "M" for messages. Lines before any header keep an
                        // empty category.
                        labCateg = "L";
                        continue;
                    }
                    else if (s == "[LABELS]")
                    {
                        // Do nothing but set the var to be used next
                        langSection = false;
                        labelSection = true;
                        labCateg = "T";
                        continue;
                    }
                    else if (s == "[MESSAGES]")
                    {
                        // Do nothing but set the var to be used next
                        labelSection = false;
                        labCateg = "M";
                        continue;
                    }

                    string[] tabSplit = s.Split(new char[] { '=' }, 2);
                    if (tabSplit.Length >= 2)
                    {
                        try
                        {
                            // Language lines from the file are ignored once the table already has
                            // language rows for this language or for ENG. File languages are
                            // therefore stored only when the table had none.
                            if (labCateg == "L" && langData.Count > 0)
                            {
                                continue;
                            }

                            string labCode = tabSplit[0].Trim();
                            string labDesc = tabSplit[1].Trim();

                            // A row is found by category and code only, not by language. If any
                            // row in allLabels has the code, nothing is inserted and the table's
                            // text is used instead of the file's, so stored edits override the
                            // file.
                            var matchingLabels = from l in allLabels
                                                 where (l.LabelCateg == labCateg & l.LabelCode == labCode)
                                                 select l;
                            SIRTypes.LabelType label = matchingLabels.FirstOrDefault();
                            if (label == null)
                            {
                                // Insert the line in the table
                                label = new SIRTypes.LabelType(0, langCo, labCode, labCateg, labDesc);
                                // Only codes absent from the table are inserted, with id 0 and
                                // langCo as their language. Reading the same file again therefore
                                // adds nothing new.
                                DBHandler.insertLabel(label);
                                // If it is a language and there were no langData records in the table, add the record to all langs
                                if (labCateg == "L")
                                {
                                    string[] langSplit = label.LabelDescription.Split(',');
                                    string flagFile = "";
                                    if ((langSplit.Length) > 1)
                                    {
                                        flagFile = langSplit[1].Trim();
                                    }
                                    langId += 1;
                                    // A language inserted from the file is also added to
                                    // Globals.AllLangs, continuing the ids from 1, because the
                                    // table-based list built above was empty in this case.
                                    Globals.AllLangs.Add(new SIRTypes.LanguageType(label.LabelCode, langCo, langSplit[0].Trim(), langId, flagFile));
                                }
                            }
                            // Language lines never go into the labels or messages. Every other
                            // line goes into one of them, whether its text came from the table or
                            // was just inserted.
                            if (!langSection)
                            {
                                // Always remember to do this so all labels get read anyway
                                if (labelSection)
                                {
                                    Globals.ApplicationLabels.Add(label.LabelCode, label.LabelDescription);
                                }
                                else
                                {
                                    Globals.ApplicationMessages.Add(label.LabelCode, label.LabelDescription);
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // A line that cannot be taken (e.g. a code given twice) is skipped; the
                            // rows inserted so far stay in the transaction committed below.
                        }
                    }
                }
                // The commit is reached after the whole file has been processed, including any
                // lines skipped by the catch above.
                DBHandler.commitCollectiveTransaction();
            }
        }
        /// <summary>
        /// Inserts every non-empty line of the SubjectsENG resource, split on Environment.NewLine,
        /// and returns true when all inserts succeed. After the first failure the remaining lines
        /// are not attempted. For example, if lines A, B and C are present and B fails, A is
        /// inserted, B is tried, C is skipped and the result is false. An empty resource returns
        /// true.
        /// </summary>
        private bool InsertSubjects()
        {
            bool success = true;

            int id = 0, lastModified = 0;
            List<string> subjectsENG = SIR.Properties.Resources.SubjectsENG.Split(new[] { Environment.NewLine }, StringSplitOptions.None).ToList();

            subjectsENG.ForEach(subject =>
            {
                if (subject.Length > 0)
                {
                    if (success)
                    {
                        // The id and lastModified outputs are overwritten on each insert and are
                        // not used, because only the update state decides success.
                        success = DBHandler.insertSubject(subject, out id, out lastModified) == SIRTypes.RecordUpdateStateType.Successful;
                    }
                }
                return;
            });
            return success;
        }

        /// <summary>
        /// Rebuilds the language drop-down from Globals.AllLangs, listing only the languages whose
        /// display language is the current one. That list is filled by ReadLangFile or
        /// ReadLangLabels, so one of them must run first.
        /// </summary>
        private void FillLanguageButton()
        {
            SelectLanguageButton.DropDownItems.Clear();
            // Fill in the DropDown Flag list
            foreach (SIRTypes.LanguageType lang in Globals.AllLangs)
            {
                if (lang.DisplayLang == Globals.CurrentLanguage)
                {
                    Image i = null;
                    try
                    {
                        // Flags are loaded from Resources\Lang\Flags under the startup folder. A
                        // missing file or an empty flag name makes Image.FromFile throw, which is
                        // caught, so the item is added without an image.
                        i = Image.FromFile(Path.Combine(System.Windows.Forms.Application.StartupPath, "Resources", "Lang", "Flags", lang.FlagFile));
                    }
                    catch (Exception)
                    {
                    }
                    SelectLanguageButton.DropDownItems.Add(lang.Name, i);
                    // Add appends the new item, so the last index is the item just added, and its
                    // Tag holds the language code for when that item is chosen.
                    SelectLanguageButton.DropDownItems[SelectLanguageButton.DropDownItems.Count - 1].Tag = lang.Code;
                    // Set the current one and populate
                    if (lang.Code == Globals.CurrentLanguage)
                    {
                        // The button shows the current language's flag. If the current language is
                        // not in the list, the button keeps its previous image.
                        SelectLanguageButton.Image = i;
                    }
                }
            }
        }

        // ############################################################################################################################
        // Read language file and insert if missing - end
        // ############################################################################################################################
    }
}
