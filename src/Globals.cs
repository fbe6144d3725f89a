using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;

namespace SIR
{
    /// <summary>
    /// Application-wide state shared by the main window, the dialogs, Utils and DBHandler.
    /// </summary>
    static class Globals
    {
        // Background colour of the column headers, the filter panel and the row cells.
        public static Color ABackColor = Color.FromArgb(235, 241, 250);

        // Settings of the open file; null while no file is open.
        public static SIRTypes.SettingsType Settings;

        // Languages of the language files, and those stored in the open file.
        public static Collection<SIRTypes.LanguageType> AllLangs = new Collection<SIRTypes.LanguageType>();
        public static Collection<SIRTypes.LanguageType> AllFileLangs = new Collection<SIRTypes.LanguageType>();

        // Label and message texts of the current language, by id.
        public static Dictionary<string, string> ApplicationLabels = new Dictionary<string, string>();
        public static Dictionary<string, string> ApplicationMessages = new Dictionary<string, string>();

        public static string CurrentLanguage = "ENG";
        public static float CurrentFontSize = 9;

        public static string LastOpenDir = "";
        public static string LastLinkFileDir = "";
        public static string LastReportDir = "";
        public static string LastExportDir = "";

        // The user's folder (per-user config, activation files) and the shared folder (language files).
        public static string AppDocumentsDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), Properties.Resources.ApplicationManufacturer, Properties.Resources.ApplicationAbbreviation);
        public static string PublicAppDocumentsDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments), Properties.Resources.ApplicationManufacturer, Properties.Resources.ApplicationAbbreviation);

        public static string ActivationFile = Path.Combine(AppDocumentsDir, "SIR.act");
        public static string OldActivationFile = Path.Combine(AppDocumentsDir, "SIR.act.old");
        public static string DeactivationFile = Path.Combine(AppDocumentsDir, "SIR.deact");

        public static SIRTypes.ProductCustomizationType productCustomization = SIRTypes.ProductCustomizationType.None;

        // Set by the login when the special password was given, and for the creator of a new file.
        public static bool IsSpecialUser = false;
    }
}
