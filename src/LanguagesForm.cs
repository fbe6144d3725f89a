/*
 * Edits the text of application labels, messages and language names for one selected language
 * beside the English text, keeping it either in .lng files under Resources/Lang or, when DBHandler
 * reports a connection, in database label rows. Load reads English into the static ENG collections
 * and fills the combo. Each selection saves pending edits for the previous language, reads the new
 * one into the OTH collections and rebuilds the grid. The grid holds header rows [LANGUAGES],
 * [LABELS] and [MESSAGES] with hidden Seq and Id columns, and both save paths walk it in Seq
 * order, pairing language rows with flagFiles. Insert and delete also change Globals.AllLangs and
 * every language file or row.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Collections.ObjectModel;

namespace SIR
{
  public partial class LanguagesForm : Form
  {
    /// <summary>
    /// Only builds the controls; all data is read in LanguagesForm_Load, once the form is about to
    /// be shown.
    /// </summary>
    public LanguagesForm()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Code of the language whose data the grid shows; every save writes to this code's file or
    /// rows. selectionChanged replaces it only after saving the previous language's edits.
    /// </summary>
    private string currLang = Globals.CurrentLanguage;
    /// <summary>
    /// Set by grid edits while registerChanges is true, and forced by a few callers; SaveLangFile
    /// and SaveLangInDB write nothing while it is false, and both clear it.
    /// </summary>
    private Boolean changesExist = false;
    /// <summary>
    /// Kept false while FillGrid or FillGridDB put values in cells, so that those values are not
    /// counted as user edits.
    /// </summary>
    private Boolean registerChanges = false;
    /// <summary>
    /// Stays false until Load has bound the combo, so the SelectedIndexChanged raised by that first
    /// binding loads no language.
    /// </summary>
    private Boolean comboActive = false;

    /// <summary>
    /// The ENG set is static, so it is shared by every instance of the form and outlives it. The
    /// string lists hold whole "code=text" lines from ENG.lng; the DB lists hold label rows, filled
    /// only in database mode.
    /// </summary>
    public static Collection<SIRTypes.LanguageType> ENGLangs = new Collection<SIRTypes.LanguageType>();
    public static Collection<string> ENGApplicationLabels = new Collection<string>();
    public static Collection<string> ENGApplicationMessages = new Collection<string>();
    public static Collection<SIRTypes.LabelType> ENGApplicationLanguagesDB = new Collection<SIRTypes.LabelType>();
    public static Collection<SIRTypes.LabelType> ENGApplicationLabelsDB = new Collection<SIRTypes.LabelType>();
    public static Collection<SIRTypes.LabelType> ENGApplicationMessagesDB = new Collection<SIRTypes.LabelType>();

    /// <summary>
    /// Same layout as the ENG set, but for the language chosen in the combo; ReadLangLabels also
    /// refills OTHApplicationLabels and OTHApplicationMessages from that language's file.
    /// </summary>
    public static Collection<SIRTypes.LanguageType> OTHLangs = new Collection<SIRTypes.LanguageType>();
    public static Collection<string> OTHApplicationLabels = new Collection<string>();
    public static Collection<string> OTHApplicationMessages = new Collection<string>();
    public static Collection<SIRTypes.LabelType> OTHApplicationLanguagesDB = new Collection<SIRTypes.LabelType>();
    public static Collection<SIRTypes.LabelType> OTHApplicationLabelsDB = new Collection<SIRTypes.LabelType>();
    public static Collection<SIRTypes.LabelType> OTHApplicationMessagesDB = new Collection<SIRTypes.LabelType>();

    /// <summary>
    /// One flag file name for each language row of the grid, in row order: the row at grid index n
    /// uses flagFiles[n - 1], because row 0 is the [LANGUAGES] header.
    /// </summary>
    private Collection<string> flagFiles = new Collection<string>();
    /// <summary>
    /// One flag file name for each combo item, at the same index as the item; selectionChanged
    /// reads it through SelectedIndex.
    /// </summary>
    private Collection<string> cbFlagFiles = new Collection<string>();
    /// <summary>
    /// Used by UpdateLangsInFiles: entry i is the old position of the language entry that goes to
    /// position i. FillLanguagesComboBox resets it to 0, 1, 2 and so on, which leaves the order
    /// unchanged.
    /// </summary>
    private Collection<int> prevLangOrder = new Collection<int>();

    /// <summary>
    /// Grid row where the next FindNextButton search starts; static, so it is shared by all
    /// instances of the form.
    /// </summary>
    public static int currSearchRow = 0;

    /// <summary>
    /// Parses a .lng file into language entries and raw "code=text" label and message lines.
    /// Returns true when the requested file was missing and ENG.lng was read instead, so callers
    /// know the data must still be saved for that language.
    /// </summary>
    private Boolean ReadLangFile(string lang, out Collection<SIRTypes.LanguageType> langs,
      out Collection<string> labels, out Collection<string> messages, string langFullPath = "")
    {
      langs = new Collection<SIRTypes.LanguageType>();
      labels = new Collection<string>();
      messages = new Collection<string>();

      Boolean copiedENG = false;
      string langFile;
      // Default location Resources/Lang/<code>.lng; a full path passed in overrides it.
      langFile = Path.Combine(Application.StartupPath, "Resources", "Lang", lang + ".lng");

      if (langFullPath != "")
      {
        langFile = langFullPath;
      }

      // This also covers a full path that does not exist.
      if (!File.Exists(langFile)) //copy new language entries from ENG to the missing file
      {
        langFile = Path.Combine(Application.StartupPath, "Resources", "Lang", "ENG.lng");
        copiedENG = true;
      }

      string fileContents = string.Empty;

      using (FileStream fs = File.Open(langFile, FileMode.Open))
      {
        using (StreamReader readFile = new StreamReader(fs))
        {
          fileContents = readFile.ReadToEnd();
        }
      }

      if (fileContents.Length > 0)
      {
        Boolean langtag = false;
        int count = 0;
        Boolean labtag = false;

        // Splitting on '\n' leaves '\r' on lines of CRLF files; the Trim below removes it.
        foreach (string line in fileContents.Split('\n'))
        {
          string l = line.Trim();
          // Lines beginning with '*' are comments, such as the header block that SaveLangFile
          // writes.
          if (l.StartsWith("*") || l == "") { continue; }

          // Section markers only switch the state and store nothing; lines that come before any
          // marker are treated as messages.
          if (l == "[LANGUAGES]")
          {
            langtag = true;
            continue;
          }
          if (l == "[LABELS]")
          {
            langtag = false;
            labtag = true;
            continue;
          }
          if (l == "[MESSAGES]")
          {
            labtag = false;
            continue;
          }

          // Splits at the first '=' only, so label text may contain '='; a line with no '=' is
          // dropped.
          string[] lng = l.Split(new char[] { '=' }, 2);
          if (lng.Length >= 2)
          {
            if (langtag) //store language details
            {
              // A value "Name,flag" gives the name and flag file; with no comma the flag is empty,
              // and text after a second comma is ignored. For example "GRE=Greek,gr.png" gives
              // code GRE, name Greek and flag gr.png.
              string[] nameflg = lng[1].Trim().Split(',');
              string flag = "";
              if (nameflg.Length > 1) { flag = nameflg[1].Trim(); }
              count++;
              // DisplayLang is set to the requested code even when ENG.lng was read instead, and
              // the order number counts up from 1 in file order.
              langs.Add(new SIRTypes.LanguageType(lng[0].Trim(), lang, nameflg[0].Trim(), count, flag, 0));
            }
            else if (labtag) //store generic application labels
            {
              // Labels and messages are kept as whole trimmed "code=text" lines; callers split
              // them again when needed.
              labels.Add(l.Trim());
            }
            else //store application messages
            {
              messages.Add(l.Trim());
            }
          }
        }
      }
      return copiedENG;
    }

    /// <summary>
    /// Database counterpart of ReadLangFile. It reads both .lng files into the static ENG and OTH
    /// string lists, then matches the database rows for lang to the English codes, inserting rows
    /// that are missing. Returns true when lang had no rows and the ENG rows were used.
    /// </summary>
    private Boolean ReadLangLabels(string lang, out Collection<SIRTypes.LanguageType> langs, out Collection<SIRTypes.LabelType> langLabels,
      out Collection<SIRTypes.LabelType> labels, out Collection<SIRTypes.LabelType> messages, string langFullPath = "")
    {
      langs = new Collection<SIRTypes.LanguageType>();
      langLabels = new Collection<SIRTypes.LabelType>();
      labels = new Collection<SIRTypes.LabelType>();
      messages = new Collection<SIRTypes.LabelType>();
      Collection<SIRTypes.LanguageType> engLangs = new Collection<SIRTypes.LanguageType>();
      Collection<SIRTypes.LanguageType> othLangs = new Collection<SIRTypes.LanguageType>();

      Boolean copiedENG = false;

      // A given file is treated as the source of truth: its names and texts overwrite the matching
      // existing rows.
      Boolean langFileGiven = (langFullPath != "");

      // These out arguments fill the static string lists, so this call also replaces the ENG and
      // OTH text lines that FillGridDB uses to order its rows.
      ReadLangFile("ENG", out engLangs, out ENGApplicationLabels, out ENGApplicationMessages);
      ReadLangFile(lang, out othLangs, out OTHApplicationLabels, out OTHApplicationMessages, langFullPath);

      Collection<SIRTypes.LabelType> labelsDB = DBHandler.readLabels(lang, "");
      // No rows for lang: the ENG rows stand in, and the true return value tells selectionChanged
      // to save them under the new code.
      if (labelsDB.Count == 0)
      {
        labelsDB = DBHandler.readLabels("ENG", "");
        copiedENG = true;
      }

      List<SIRTypes.LabelType> AppLangs = new List<SIRTypes.LabelType>();
      List<SIRTypes.LabelType> AppLabels = new List<SIRTypes.LabelType>();
      List<SIRTypes.LabelType> AppMessages = new List<SIRTypes.LabelType>();
      int count = 0;

      // Row categories: "L" rows hold language names as "name,flag", "T" rows hold labels and "M"
      // rows hold messages.
      AppLangs = labelsDB.Where(l => l.LabelCateg == "L").ToList();
      foreach (SIRTypes.LabelType appLang in AppLangs)
      {
        if (langFileGiven) //take the language names and flags from the given file
        {
          // Every entry in othLangs has DisplayLang set to lang by ReadLangFile, so in effect this
          // matches on code.
          SIRTypes.LanguageType othLang = othLangs.FirstOrDefault(l => l.DisplayLang == lang && l.Code == appLang.LabelCode);
          if (othLang != null)
          {
            appLang.LabelDescription = othLang.Name + "," + othLang.FlagFile;
            DBHandler.updateLabel(appLang);
          }
        }
      }

      // The English file decides which codes exist and in what order. A database row whose code is
      // not in ENG.lng is left out of the result.
      foreach (string row in ENGApplicationLabels)
      {
        string[] label = row.Split(new char[] { '=' }, 2);
        if (label.Length >= 2)
        {
          try
          {
            string labCode = label[0].Trim();
            string labEng = label[1].Trim();
            // Searches for "code=" and not just the code, so that code 10 does not match a line
            // "101=...".
            string labName = OTHApplicationLabels.FirstOrDefault(l => l.StartsWith(labCode + "="));
            SIRTypes.LabelType labelDB = labelsDB.FirstOrDefault(l => l.LabelCateg == "T" && l.LabelCode == labCode);
            if (labName != null && labName != "")
            {
              labEng = labName.Split(new char[] { '=' }, 2)[1].Trim();
              if (labelDB != null && langFileGiven)
              {
                labelDB.LabelDescription = labEng;
                DBHandler.updateLabel(labelDB);
              }
            }
            // The new row takes the translated text when the language file has one, and the
            // English text when it does not.
            if (labelDB == null)
            {
              labelDB = new SIRTypes.LabelType(0, lang, labCode, "T", labEng, 0);
              DBHandler.insertLabel(labelDB);
            }

            AppLabels.Add(labelDB);
          }
          catch { continue; }
        }
      }

      foreach (string row in ENGApplicationMessages)
      {
        string[] label = row.Split(new char[] { '=' }, 2);
        if (label.Length >= 2)
        {
          try
          {
            string labCode = label[0].Trim();
            string labEng = label[1].Trim();
            string labName = OTHApplicationMessages.FirstOrDefault(l => l.StartsWith(labCode + "="));
            SIRTypes.LabelType labelDB = labelsDB.FirstOrDefault(l => l.LabelCateg == "M" && l.LabelCode == labCode);
            if (labName != null && labName != "")
            {
              labEng = labName.Split(new char[] { '=' }, 2)[1].Trim();
              if (labelDB != null && langFileGiven)
              {
                labelDB.LabelDescription = labEng;
                DBHandler.updateLabel(labelDB);
              }
            }
            if (labelDB == null)
            {
              labelDB = new SIRTypes.LabelType(0, lang, labCode, "M", labEng, 0);
              DBHandler.insertLabel(labelDB);
            }

            AppMessages.Add(labelDB);
          }
          catch { continue; }
        }
      }

      // Builds the language list from the "L" rows rather than from the file. A description
      // without a comma gives an empty flag, and the order numbers count up from 1.
      foreach (SIRTypes.LabelType lng in AppLangs)
      {
        string[] label = lng.LabelDescription.Split(',');
        string flag = "";
        if (label.Length > 1) { flag = label[1].Trim(); }
        count++;
        langs.Add(new SIRTypes.LanguageType(lng.LabelCode, lang, label[0].Trim(), count, flag, 0));
      }

      langLabels = new Collection<SIRTypes.LabelType>(AppLangs);
      labels = new Collection<SIRTypes.LabelType>(AppLabels);
      messages = new Collection<SIRTypes.LabelType>(AppMessages);

      return copiedENG;
    }

    /// <summary>
    /// Rebuilds the grid from the file-based collections: a header row, then rows for languages,
    /// labels and messages. Seq is numbered 0, 1, 2… down the grid; with 2 languages and 3 labels
    /// the rows are 0 [LANGUAGES], 1 and 2 languages, 3 [LABELS], 4 to 6 labels, 7 [MESSAGES], then
    /// the messages.
    /// </summary>
    private void FillGrid()
    {
      // In database mode the grid needs the extra LastModified column, so it is built by
      // FillGridDB.
      if (DBHandler.isConnectedToDB())
      {
        FillGridDB();
        return;
      }

      registerChanges = false;
      // Clearing rows and columns together lets the column set differ between file mode and
      // database mode.
      LabelsDataGrid.Rows.Clear();
      LabelsDataGrid.Columns.Clear();
      LabelsDataGrid.Refresh();
      flagFiles.Clear();

      // The combo is bound to a Dictionary through a BindingSource, so each item is a name-to-code
      // KeyValuePair; Key is the name shown.
      KeyValuePair<string, string> item = (KeyValuePair<string, string>)LanguageSelectionComboBox.SelectedItem;

      LabelsDataGrid.Columns.Add("Seq", "Seq");
      LabelsDataGrid.Columns.Add("Id", "Id");
      LabelsDataGrid.Columns.Add("EnglishLabel", Utils.AppLabel("English Label", "181"));
      LabelsDataGrid.Columns.Add("OtherLangLabel", Utils.AppLabel("English Label", "182") + " (" + item.Key + ")");
      LabelsDataGrid.Columns["Seq"].Visible = false;
      LabelsDataGrid.Columns["Id"].Visible = false;
      // Only the translation column is editable. Header rows also lock their translation cell
      // below, so the section markers cannot be edited.
      LabelsDataGrid.Columns["EnglishLabel"].ReadOnly = true;

      int count = 0;
      LabelsDataGrid.Rows.Add();
      LabelsDataGrid.Rows[count].Cells["Seq"].Value = count;
      LabelsDataGrid.Rows[count].Cells["EnglishLabel"].Value = "[LANGUAGES]";
      LabelsDataGrid.Rows[count].Cells["OtherLangLabel"].Value = "";
      LabelsDataGrid.Rows[count].Cells["OtherLangLabel"].ReadOnly = true;
      for (int i = 0; i < OTHLangs.Count; i++)
      {
        count++;
        LabelsDataGrid.Rows.Add();
        LabelsDataGrid.Rows[count].Cells["Seq"].Value = count;
        LabelsDataGrid.Rows[count].Cells["Id"].Value = OTHLangs[i].Code;
        // The English name is left blank when ENGLangs has no entry with this code.
        foreach (SIRTypes.LanguageType engLang in ENGLangs)
        {
          if (engLang.Code == OTHLangs[i].Code)
          {
            LabelsDataGrid.Rows[count].Cells["EnglishLabel"].Value = engLang.Name;
          }
        }
        LabelsDataGrid.Rows[count].Cells["OtherLangLabel"].Value = OTHLangs[i].Name;
        // Added in the same order as the rows, which keeps flagFiles[row - 1] matching the row.
        flagFiles.Add(OTHLangs[i].FlagFile);
      }

      count++;
      LabelsDataGrid.Rows.Add();
      LabelsDataGrid.Rows[count].Cells["Seq"].Value = count;
      LabelsDataGrid.Rows[count].Cells["EnglishLabel"].Value = "[LABELS]";
      LabelsDataGrid.Rows[count].Cells["OtherLangLabel"].Value = "";
      LabelsDataGrid.Rows[count].Cells["OtherLangLabel"].ReadOnly = true;
      // Rows follow the English list. Each row takes the code and English text from it and the
      // translation from the other list's entry with the same code, so a file that lacks a code or
      // lists others still lines up.
      for (int i = 0; i < ENGApplicationLabels.Count; i++)
      {
        string[] engLabel = ENGApplicationLabels[i].Split(new char[] { '=' }, 2);
        // Split never returns an empty array, so the length test always passes; it is the
        // empty-code test that skips a line starting with '='.
        if (engLabel.Length != 0 && engLabel[0] != "")
        {
          count++;
          LabelsDataGrid.Rows.Add();
          LabelsDataGrid.Rows[count].Cells["Seq"].Value = count;
          LabelsDataGrid.Rows[count].Cells["Id"].Value = engLabel[0];
          if (engLabel.Length > 1 && engLabel[1] != "")
          {
            LabelsDataGrid.Rows[count].Cells["EnglishLabel"].Value = engLabel[1];
          }
          // The variable is reused for the translated line; a code missing from the other file
          // splits "" into one element, so the cell stays empty.
          engLabel = (OTHApplicationLabels.FirstOrDefault(l => l.StartsWith(engLabel[0] + "=")) ?? "").Split(new char[] { '=' }, 2);
          if (engLabel.Length > 1 && engLabel[1] != "")
          {
            LabelsDataGrid.Rows[count].Cells["OtherLangLabel"].Value = engLabel[1];
          }
        }
      }

      count++;
      LabelsDataGrid.Rows.Add();
      LabelsDataGrid.Rows[count].Cells["Seq"].Value = count;
      LabelsDataGrid.Rows[count].Cells["EnglishLabel"].Value = "[MESSAGES]";
      LabelsDataGrid.Rows[count].Cells["OtherLangLabel"].Value = "";
      LabelsDataGrid.Rows[count].Cells["OtherLangLabel"].ReadOnly = true;
      for (int i = 0; i < ENGApplicationMessages.Count; i++)
      {
        string[] engLabel = ENGApplicationMessages[i].Split(new char[] { '=' }, 2);
        if (engLabel.Length != 0 && engLabel[0] != "")
        {
          count++;
          LabelsDataGrid.Rows.Add();
          LabelsDataGrid.Rows[count].Cells["Seq"].Value = count;
          LabelsDataGrid.Rows[count].Cells["Id"].Value = engLabel[0];
          if (engLabel.Length > 1 && engLabel[1] != "")
          {
            LabelsDataGrid.Rows[count].Cells["EnglishLabel"].Value = engLabel[1];
          }
          // Same lookup as for labels: a missing message code leaves the translation cell empty.
          engLabel = (OTHApplicationMessages.FirstOrDefault(l => l.StartsWith(engLabel[0] + "=")) ?? "").Split(new char[] { '=' }, 2);
          if (engLabel.Length > 1 && engLabel[1] != "")
          {
            LabelsDataGrid.Rows[count].Cells["OtherLangLabel"].Value = engLabel[1];
          }
        }
      }


      // Sorting on Seq undoes any sort the user made by clicking a column header, so the header
      // rows are back at their positions.
      LabelsDataGrid.Sort(LabelsDataGrid.Columns["Seq"], ListSortDirection.Ascending);

      // Edit tracking resumes only after every value has been placed, and the new grid starts with
      // no pending changes.
      registerChanges = true;
      changesExist = false;
    }

    /// <summary>
    /// Builds the same grid layout as FillGrid from database rows. Row order still comes from the
    /// English .lng lines, the text comes from the rows, and the hidden LastModified column keeps
    /// each row's version for SaveLangInDB to send back.
    /// </summary>
    private void FillGridDB()
    {
      registerChanges = false;
      LabelsDataGrid.Rows.Clear();
      LabelsDataGrid.Columns.Clear();
      LabelsDataGrid.Refresh();
      flagFiles.Clear();

      KeyValuePair<string, string> item = (KeyValuePair<string, string>)LanguageSelectionComboBox.SelectedItem;

      LabelsDataGrid.Columns.Add("Seq", "Seq");
      LabelsDataGrid.Columns.Add("Id", "Id");
      LabelsDataGrid.Columns.Add("EnglishLabel", Utils.AppLabel("English Label", "181"));
      LabelsDataGrid.Columns.Add("OtherLangLabel", Utils.AppLabel("English Label", "182") + " (" + item.Key + ")");
      LabelsDataGrid.Columns.Add("LastModified", "LastModified");
      LabelsDataGrid.Columns["Seq"].Visible = false;
      LabelsDataGrid.Columns["Id"].Visible = false;
      LabelsDataGrid.Columns["EnglishLabel"].ReadOnly = true;
      LabelsDataGrid.Columns["LastModified"].Visible = false;

      int count = 0;
      LabelsDataGrid.Rows.Add();
      LabelsDataGrid.Rows[count].Cells["Seq"].Value = count;
      LabelsDataGrid.Rows[count].Cells["EnglishLabel"].Value = "[LANGUAGES]";
      LabelsDataGrid.Rows[count].Cells["OtherLangLabel"].Value = "";
      LabelsDataGrid.Rows[count].Cells["OtherLangLabel"].ReadOnly = true;
      for (int i = 0; i < OTHApplicationLanguagesDB.Count; i++)
      {
        count++;
        LabelsDataGrid.Rows.Add();
        LabelsDataGrid.Rows[count].Cells["Seq"].Value = count;
        LabelsDataGrid.Rows[count].Cells["Id"].Value = OTHApplicationLanguagesDB[i].LabelCode;
        foreach (SIRTypes.LanguageType engLang in ENGLangs)
        {
          if (engLang.Code == OTHApplicationLanguagesDB[i].LabelCode)
          {
            LabelsDataGrid.Rows[count].Cells["EnglishLabel"].Value = engLang.Name;
          }
        }
        // Descriptions are "name,flag" split at the first comma; the part after it is the flag,
        // which is empty when there is no comma.
        string[] label = OTHApplicationLanguagesDB[i].LabelDescription.Split(new char[] { ',' }, 2);
        LabelsDataGrid.Rows[count].Cells["OtherLangLabel"].Value = label[0];
        LabelsDataGrid.Rows[count].Cells["LastModified"].Value = OTHApplicationLanguagesDB[i].LastModified;
        flagFiles.Add(label.Length > 1 ? label[1] : "");
      }

      count++;
      LabelsDataGrid.Rows.Add();
      LabelsDataGrid.Rows[count].Cells["Seq"].Value = count;
      LabelsDataGrid.Rows[count].Cells["EnglishLabel"].Value = "[LABELS]";
      LabelsDataGrid.Rows[count].Cells["OtherLangLabel"].Value = "";
      LabelsDataGrid.Rows[count].Cells["OtherLangLabel"].ReadOnly = true;
      for (int i = 0; i < ENGApplicationLabels.Count; i++)
      {
        string[] label = ENGApplicationLabels[i].Split(new char[] { '=' }, 2);
        if (label.Length != 0 && label[0] != "")
        {
          count++;
          LabelsDataGrid.Rows.Add();
          LabelsDataGrid.Rows[count].Cells["Seq"].Value = count;
          LabelsDataGrid.Rows[count].Cells["Id"].Value = label[0];
          // Looked up by code alone, because these lists hold only the "T" rows of each language.
          SIRTypes.LabelType engAppLabelDB = ENGApplicationLabelsDB.FirstOrDefault(l => l.LabelCode == label[0]);
          SIRTypes.LabelType othAppLabelDB = OTHApplicationLabelsDB.FirstOrDefault(l => l.LabelCode == label[0]);
          if (engAppLabelDB != null)
          {
            LabelsDataGrid.Rows[count].Cells["EnglishLabel"].Value = engAppLabelDB.LabelDescription;
            LabelsDataGrid.Rows[count].Cells["LastModified"].Value = engAppLabelDB.LastModified;
          }
          // When both rows exist, LastModified ends up holding the other language's value, since
          // that row is the one saved.
          if (othAppLabelDB != null)
          {
            LabelsDataGrid.Rows[count].Cells["OtherLangLabel"].Value = othAppLabelDB.LabelDescription;
            LabelsDataGrid.Rows[count].Cells["LastModified"].Value = othAppLabelDB.LastModified;
          }
          else
          {
            LabelsDataGrid.Rows[count].Cells["OtherLangLabel"].Value = engAppLabelDB.LabelDescription;
            LabelsDataGrid.Rows[count].Cells["LastModified"].Value = engAppLabelDB.LastModified;
          }
        }
      }

      count++;
      LabelsDataGrid.Rows.Add();
      LabelsDataGrid.Rows[count].Cells["Seq"].Value = count;
      LabelsDataGrid.Rows[count].Cells["EnglishLabel"].Value = "[MESSAGES]";
      LabelsDataGrid.Rows[count].Cells["OtherLangLabel"].Value = "";
      LabelsDataGrid.Rows[count].Cells["OtherLangLabel"].ReadOnly = true;
      for (int i = 0; i < ENGApplicationMessages.Count; i++)
      {
        string[] label = ENGApplicationMessages[i].Split(new char[] { '=' }, 2);
        if (label.Length != 0 && label[0] != "")
        {
          count++;
          LabelsDataGrid.Rows.Add();
          LabelsDataGrid.Rows[count].Cells["Seq"].Value = count;
          LabelsDataGrid.Rows[count].Cells["Id"].Value = label[0];
          SIRTypes.LabelType engAppLabelDB = ENGApplicationMessagesDB.FirstOrDefault(l => l.LabelCode == label[0]);
          SIRTypes.LabelType othAppLabelDB = OTHApplicationMessagesDB.FirstOrDefault(l => l.LabelCode == label[0]);
          if (engAppLabelDB != null)
          {
            LabelsDataGrid.Rows[count].Cells["EnglishLabel"].Value = engAppLabelDB.LabelDescription;
            LabelsDataGrid.Rows[count].Cells["LastModified"].Value = engAppLabelDB.LastModified;
          }
          if (othAppLabelDB != null)
          {
            LabelsDataGrid.Rows[count].Cells["OtherLangLabel"].Value = othAppLabelDB.LabelDescription;
            LabelsDataGrid.Rows[count].Cells["LastModified"].Value = othAppLabelDB.LastModified;
          }
          else
          {
            LabelsDataGrid.Rows[count].Cells["OtherLangLabel"].Value = engAppLabelDB.LabelDescription;
            LabelsDataGrid.Rows[count].Cells["LastModified"].Value = engAppLabelDB.LastModified;
          }
        }
      }

      LabelsDataGrid.Sort(LabelsDataGrid.Columns["Seq"], ListSortDirection.Ascending);

      registerChanges = true;
      changesExist = false;
    }

    /// <summary>
    /// Lists the languages whose names are in the current UI language, keeping flag files and order
    /// indices at the same positions as the items. Dictionary.Add throws when two such languages
    /// have the same name.
    /// </summary>
    private void FillLanguagesComboBox()
    {
      Dictionary<string, string> cbItems = new Dictionary<string, string>();
      cbFlagFiles.Clear();
      prevLangOrder.Clear();

      int count = 0;
      foreach (SIRTypes.LanguageType item in Globals.AllLangs)
      {
        if (item.DisplayLang == Globals.CurrentLanguage)
        {
          cbItems.Add(item.Name, item.Code);
          cbFlagFiles.Add(item.FlagFile);
          prevLangOrder.Add(count); count++;
        }
      }
      // Assigning DataSource raises SelectedIndexChanged; comboActive decides whether that reloads
      // a language.
      LanguageSelectionComboBox.DisplayMember = "Key";
      LanguageSelectionComboBox.ValueMember = "Value";
      LanguageSelectionComboBox.DataSource = new BindingSource(cbItems, null);
    }

    /// <summary>
    /// Applies the font through Utils, places controls relative to each other, widens columns and
    /// sizes the form. It runs after every grid rebuild, because the columns are recreated each
    /// time.
    /// </summary>
    private void SetFont()
    {
      Utils.SetFont(this);

      Utils.PlaceUnder(LanguageSelectionComboBox, LanguageSelectionLabel, 3);
      Utils.PlaceRight(FlagImage, LanguageSelectionComboBox);
      Utils.PlaceRight(InsertLanguageButton, FlagImage);
      Utils.PlaceRight(DeleteLanguageButton, InsertLanguageButton);
      Utils.PlaceRight(ExportLabelsFileButton, DeleteLanguageButton);

      Utils.PlaceUnder(SearchLabel, LanguageSelectionComboBox);
      Utils.PlaceRight(SearchText, SearchLabel);
      Utils.PlaceRight(FindNextButton, SearchText, 10, true, true);

      Utils.PlaceUnder(LabelsDataGrid, SearchLabel, 20);

      LabelsDataGrid.EnableHeadersVisualStyles = false;
      LabelsDataGrid.ColumnHeadersDefaultCellStyle.ForeColor = Color.Blue;
      LabelsDataGrid.ColumnHeadersDefaultCellStyle.Font = new Font(LabelsDataGrid.Font, FontStyle.Bold);

      // A column narrower than its bold header text is widened to the text plus 10, so a header
      // that measures 90 turns an 80-wide column into a 100-wide one.
      foreach (DataGridViewColumn column in LabelsDataGrid.Columns)
      {
        var size = TextRenderer.MeasureText(column.HeaderText, LabelsDataGrid.ColumnHeadersDefaultCellStyle.Font).Width;
        if (column.Width < size)
        {
          column.Width = size + 10;
        }
      }

      Utils.PlaceUnder(LanguagesCloseButton, LabelsDataGrid);
      // The form height follows from where the close button was placed, with 70 extra for the
      // border and caption.
      this.Height = LanguagesCloseButton.Top + LanguagesCloseButton.Height + 70;

      // Anchors are set only after placement, so the moves above do not stretch the grid. From now
      // on the grid resizes with the form.
      LabelsDataGrid.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom;
      LanguagesCloseButton.Anchor = AnchorStyles.Bottom;
      // The button is anchored only at the bottom, so when the width changes next it moves by half
      // the change and stays centred.
      LanguagesCloseButton.Left = (this.Width - LanguagesCloseButton.Width) / 2;
      this.Width = ExportLabelsFileButton.Left + ExportLabelsFileButton.Width + 30;
    }

    /// <summary>
    /// Writes the grid as a .lng file, or in database mode passes to SaveLangInDB unless export is
    /// set. Nothing is written unless changesExist is set. Write errors are not caught here.
    /// </summary>
    private Boolean SaveLangFile(string lngFile = "", Boolean export = false)
    {
      if (DBHandler.isConnectedToDB() && !export)
      {
        return SaveLangInDB();
      }

      string langFile = lngFile;
      if (langFile == "")
      {
        langFile = Path.Combine(Application.StartupPath, "Resources", "Lang", currLang + ".lng");
      }

      if (changesExist)
      {
        // The loops below walk the grid by index and stop at header rows, so the rows must be back
        // in Seq order.
        if (LabelsDataGrid.SortedColumn != LabelsDataGrid.Columns["Seq"])
        {
          LabelsDataGrid.Sort(LabelsDataGrid.Columns["Seq"], ListSortDirection.Ascending);
        }

        using (StreamWriter writer = new StreamWriter(langFile))
        {
          // These eight lines plus the blank line put [LANGUAGES] at index 9, so the language
          // entries begin at index 10; UpdateLangsInFiles, DeleteLanguageButton_Click and
          // InsertLanguageButton_Click start their scans at 10 for this reason.
          writer.WriteLine("****************************************************************************************************************************************");
          writer.WriteLine("****************************************************************************************************************************************");
          writer.WriteLine("* This file contains important language information.");
          writer.WriteLine("* If you need to change language settings do so within the application.");
          writer.WriteLine("*");
          writer.WriteLine("* PLEASE DO NOT MODIFY THE CONTENTS OF THIS FILE.");
          writer.WriteLine("****************************************************************************************************************************************");
          writer.WriteLine("****************************************************************************************************************************************");
          writer.WriteLine("");
          writer.WriteLine("[LANGUAGES]");
          // Starts at 1 to skip the [LANGUAGES] header row.
          int ndx = 1;

          string labCode = "";
          string labText = "";
          while (ndx < LabelsDataGrid.RowCount && LabelsDataGrid.Rows[ndx].Cells["EnglishLabel"].Value.ToString() != "[LABELS]")
          {
            // Writes the name together with the flag, in the same "code=name,flag" form that
            // ReadLangFile parses.
            writer.WriteLine(LabelsDataGrid.Rows[ndx].Cells["Id"].Value.ToString() + "=" + LabelsDataGrid.Rows[ndx].Cells["OtherLangLabel"].Value.ToString() + "," + flagFiles[ndx - 1]);
            ndx++;
          }

          writer.WriteLine("");
          writer.WriteLine("[LABELS]");
          // Steps over the [LABELS] header row.
          ndx++;
          while (ndx < LabelsDataGrid.RowCount && LabelsDataGrid.Rows[ndx].Cells["EnglishLabel"].Value.ToString() != "[MESSAGES]")
          {
            labCode = LabelsDataGrid.Rows[ndx].Cells["Id"].Value.ToString();
            // An empty translation falls back to the English text, so each code gets some text in
            // the file.
            if (LabelsDataGrid.Rows[ndx].Cells["OtherLangLabel"].Value != null && LabelsDataGrid.Rows[ndx].Cells["OtherLangLabel"].Value.ToString() != "")
            {
              labText = LabelsDataGrid.Rows[ndx].Cells["OtherLangLabel"].Value.ToString();
            }
            else
            {
              labText = LabelsDataGrid.Rows[ndx].Cells["EnglishLabel"].Value.ToString();
            }

            writer.WriteLine(labCode + "=" + labText);
            ndx++;
          }

          writer.WriteLine("");
          writer.WriteLine("[MESSAGES]");
          ndx++;
          while (ndx < LabelsDataGrid.RowCount)
          {
            labCode = LabelsDataGrid.Rows[ndx].Cells["Id"].Value.ToString();
            if (LabelsDataGrid.Rows[ndx].Cells["OtherLangLabel"].Value != null && LabelsDataGrid.Rows[ndx].Cells["OtherLangLabel"].Value.ToString() != "")
            {
              labText = LabelsDataGrid.Rows[ndx].Cells["OtherLangLabel"].Value.ToString();
            }
            else
            {
              labText = LabelsDataGrid.Rows[ndx].Cells["EnglishLabel"].Value.ToString();
            }

            writer.WriteLine(labCode + "=" + labText);
            ndx++;
          }
        }
        // The English column and the fallback text come from the ENG collections, so after saving
        // ENG they are read again to pick up the edits.
        if (currLang == "ENG")
        { //refresh the working eng collections

          if (DBHandler.isConnectedToDB())
            ReadLangLabels("ENG", out ENGLangs, out ENGApplicationLanguagesDB, out ENGApplicationLabelsDB, out ENGApplicationMessagesDB);
          else
            ReadLangFile("ENG", out ENGLangs, out ENGApplicationLabels, out ENGApplicationMessages);
        }
      }
      changesExist = false;
      return true;
    }

    /// <summary>
    /// Writes every grid row back as an update in one collective transaction; an update that fails
    /// (for example a row changed or deleted by another user since it was read) or any exception
    /// rolls all of them back, shows the error and returns false. Rows are sent with id 0 and the
    /// LastModified value from the hidden column.
    /// </summary>
    private Boolean SaveLangInDB()
    {
      // Without edits nothing is written, and the method still returns true.
      if (changesExist)
      {
        try
        {
          DBHandler.beginCollectiveTransaction();

          if (LabelsDataGrid.SortedColumn != LabelsDataGrid.Columns["Seq"])
          {
            LabelsDataGrid.Sort(LabelsDataGrid.Columns["Seq"], ListSortDirection.Ascending);
          }

          // Index 1 skips the [LANGUAGES] header; the loops rely on the Seq sort below and stop at
          // the [LABELS] and [MESSAGES] header rows.
          int ndx = 1;
          string labCode = "";
          string labText = "";

          while (ndx < LabelsDataGrid.RowCount && LabelsDataGrid.Rows[ndx].Cells["EnglishLabel"].Value.ToString() != "[LABELS]")
          {
            // Language rows are stored as "name,flag", with the flag taken from flagFiles.
            // Convert.ToInt32 turns an empty LastModified cell, which is null, into 0.
            if (DBHandler.updateLabel(new SIRTypes.LabelType(0, currLang, LabelsDataGrid.Rows[ndx].Cells["Id"].Value.ToString(),
              "L", LabelsDataGrid.Rows[ndx].Cells["OtherLangLabel"].Value.ToString() + "," + flagFiles[ndx - 1]
              , Convert.ToInt32(LabelsDataGrid.Rows[ndx].Cells["LastModified"].Value))) != SIRTypes.RecordUpdateStateType.Successful)
            {
              throw new DataException();
            }
            ndx++;
          }

          // Steps over the [LABELS] header row.
          ndx++;
          while (ndx < LabelsDataGrid.RowCount && LabelsDataGrid.Rows[ndx].Cells["EnglishLabel"].Value.ToString() != "[MESSAGES]")
          {
            labCode = LabelsDataGrid.Rows[ndx].Cells["Id"].Value.ToString();
            // An empty translation is saved as the English text, as in the file path.
            if (LabelsDataGrid.Rows[ndx].Cells["OtherLangLabel"].Value != null && LabelsDataGrid.Rows[ndx].Cells["OtherLangLabel"].Value.ToString() != "")
            {
              labText = LabelsDataGrid.Rows[ndx].Cells["OtherLangLabel"].Value.ToString();
            }
            else
            {
              labText = LabelsDataGrid.Rows[ndx].Cells["EnglishLabel"].Value.ToString();
            }

            if (DBHandler.updateLabel(new SIRTypes.LabelType(0, currLang, labCode, "T", labText
              , Convert.ToInt32(LabelsDataGrid.Rows[ndx].Cells["LastModified"].Value))) != SIRTypes.RecordUpdateStateType.Successful)
            {
              throw new DataException();
            }
            ndx++;
          }

          // Steps over the [MESSAGES] header; every row from here to the end of the grid is a
          // message.
          ndx++;
          while (ndx < LabelsDataGrid.RowCount)
          {
            labCode = LabelsDataGrid.Rows[ndx].Cells["Id"].Value.ToString();
            if (LabelsDataGrid.Rows[ndx].Cells["OtherLangLabel"].Value != null && LabelsDataGrid.Rows[ndx].Cells["OtherLangLabel"].Value.ToString() != "")
            {
              labText = LabelsDataGrid.Rows[ndx].Cells["OtherLangLabel"].Value.ToString();
            }
            else
            {
              labText = LabelsDataGrid.Rows[ndx].Cells["EnglishLabel"].Value.ToString();
            }

            if (DBHandler.updateLabel(new SIRTypes.LabelType(0, currLang, labCode, "M", labText
              , Convert.ToInt32(LabelsDataGrid.Rows[ndx].Cells["LastModified"].Value))) != SIRTypes.RecordUpdateStateType.Successful)
            {
              throw new DataException();
            }

            ndx++;
          }
          DBHandler.commitCollectiveTransaction();
        }
        catch (Exception)
        {
          // The edits stay in the grid, still unsaved.
          DBHandler.rollbackCollectiveTransaction();
          MessageBox.Show(Utils.AppMessage("4"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
          return false;
        }
        // Saving ENG changes the English column and the fallback text, so the ENG collections are
        // read again.
        if (currLang == "ENG") //refresh the working eng collections
        {
          if (DBHandler.isConnectedToDB())
            ReadLangLabels("ENG", out ENGLangs, out ENGApplicationLanguagesDB, out ENGApplicationLabelsDB, out ENGApplicationMessagesDB);
          else
            ReadLangFile("ENG", out ENGLangs, out ENGApplicationLabels, out ENGApplicationMessages);
        }
      }
      changesExist = false;
      return true;
    }

    /// <summary>
    /// Rewrites the language section of every language file. It inserts the last entry of
    /// Globals.AllLangs when a file lists fewer languages, removes langDeleted when a file lists
    /// more, and otherwise reorders the entries by prevLangOrder.
    /// </summary>
    private void UpdateLangsInFiles(string langDeleted = "")
    {
      foreach (SIRTypes.LanguageType lang in Globals.AllLangs)
      {
        string langFile = Path.Combine(Application.StartupPath, "Resources", "Lang", lang.Code + ".lng");
        // Each file must exist and contain a [LABELS] line at or after index 10, or ReadAllLines
        // or the index scan below throws.
        List<string> fileLines = File.ReadAllLines(langFile).ToList();
        int ndx = 10;
        while (fileLines[ndx] != "[LABELS]") ndx++;
        ndx--;
        if ((ndx - 10) < Globals.AllLangs.Count) //we have a new language to insert
        {
          // Inserted just before the blank line, after the existing entries.
          fileLines.Insert(ndx, Globals.AllLangs[Globals.AllLangs.Count - 1].Code + "=" + Globals.AllLangs[Globals.AllLangs.Count - 1].Name
            + "," + Globals.AllLangs[Globals.AllLangs.Count - 1].FlagFile);
        }
        else if ((ndx - 10) > Globals.AllLangs.Count && langDeleted != "") //remove the language to delete
        {
          // Only the first entry with that code is removed.
          for (int i = 10; i < ndx; i++)
          {
            if (fileLines[i].Split(new char[] { '=' }, 2)[0] == langDeleted)
            {
              fileLines.RemoveAt(i);
              break;
            }
          }
        }
        else //change display order and flag names
        {
          // Copies the entries first, so that every position reads from the old order. With
          // prevLangOrder 1, 0, 2 the first two entries trade places.
          string[] prevOrder = new string[prevLangOrder.Count];
          for (int i = 0; i < prevLangOrder.Count; i++)
          {
            prevOrder[i] = fileLines[10 + i];
          }

          for (int i = 0; i < prevLangOrder.Count; i++)
          {
            fileLines[i + 10] = prevOrder[prevLangOrder[i]];
          }
        }
        File.WriteAllLines(langFile, fileLines.ToArray());
      }

      //set the language order the new order, in case we repeat in the same form
      for (int i = 0; i < prevLangOrder.Count; i++)
      {
        prevLangOrder[i] = i;
      }
    }

    /// <summary>
    /// The close button has DialogResult OK, so closing with it saves without asking. Any other
    /// close asks when there are unsaved edits, and Cancel keeps the form open, as does a failed
    /// save.
    /// </summary>
    private void LanguagesForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      if (DialogResult != DialogResult.OK)
      {
        if (changesExist)
        {
          DialogResult resp = MessageBox.Show(Utils.AppMessage("11"), Utils.AppMessage("SIR"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
          // Yes saves and stays open if the save fails; No closes and drops the edits; Cancel
          // keeps the form open.
          if (resp == DialogResult.Yes)
          {
            e.Cancel = !SaveLangFile("");
          }
          else if (resp == DialogResult.Cancel)
          {
            e.Cancel = true;
            LabelsDataGrid.Focus();
          }
        }
      }
      else
      {
        e.Cancel = !SaveLangFile("");
      }
    }

    /// <summary>
    /// Order matters here: pending edits are saved while currLang still names the previous
    /// language, and only then is currLang switched and the new language loaded. An exception
    /// inside the try is swallowed, leaving the form as it was at that point.
    /// </summary>
    private void selectionChanged()
    {
      SaveLangFile("", false);

      KeyValuePair<string, string> item = (KeyValuePair<string, string>)LanguageSelectionComboBox.Items[LanguageSelectionComboBox.SelectedIndex];
      currLang = item.Value;

      try
      {
        // The flag picture is shown only when a flag file name is set and the file exists in the
        // Flags folder. The previous one is disposed, since Image.FromFile keeps its file open.
        Image prevFlag = FlagImage.Image;
        FlagImage.Image = null;
        if (prevFlag != null) prevFlag.Dispose();
        if (cbFlagFiles[LanguageSelectionComboBox.SelectedIndex] != "" &&
          File.Exists(Path.Combine(Application.StartupPath, "Resources", "Lang", "Flags", cbFlagFiles[LanguageSelectionComboBox.SelectedIndex])))
        {
          FlagImage.Image = Image.FromFile(Path.Combine(Application.StartupPath, "Resources", "Lang", "Flags", cbFlagFiles[LanguageSelectionComboBox.SelectedIndex]));
        }
        else
        {
          FlagImage.Image = null;
        }

        // ENG cannot be deleted: missing files and rows fall back to ENG.lng or the ENG rows, and
        // the English column is read from it.
        if (item.Value == "ENG")
        {
          DeleteLanguageButton.Enabled = false;
        }
        else
        {
          DeleteLanguageButton.Enabled = true;
        }

        if (DBHandler.isConnectedToDB())
        {
          // True means the new language had no rows and ENG rows stood in; changesExist is forced
          // so that SaveLangInDB writes the grid rows under currLang.
          if (ReadLangLabels(item.Value, out OTHLangs, out OTHApplicationLanguagesDB, out OTHApplicationLabelsDB, out OTHApplicationMessagesDB))
          {
            changesExist = true;
            SaveLangInDB();
          }
        }
        else
        {
          if (ReadLangFile(item.Value, out OTHLangs, out OTHApplicationLabels, out OTHApplicationMessages))
          {
            // The grid still holds the previous language; the new file is written from the English
            // copy just read.
            FillGrid();
            changesExist = true;
            SaveLangFile("", false);
          }
        }
        // Rebuilds the grid for the new language, and then SetFont lays out the new columns.
        FillGrid();
        SetFont();
      }
      catch (Exception) { }
    }

    private void LanguageSelectionComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Ignores the change raised when Load first binds the combo.
      if (!comboActive) return;
      selectionChanged();
    }

    /// <summary>
    /// Removes the selected language after confirmation. In database mode a failed step shows
    /// DBHandler's last error and stops before anything else is removed; in file mode its entry is
    /// removed from each other file and its own file is deleted.
    /// </summary>
    private void DeleteLanguageButton_Click(object sender, EventArgs e)
    {
      KeyValuePair<string, string> item = (KeyValuePair<string, string>)LanguageSelectionComboBox.SelectedItem;
      if (MessageBox.Show(string.Format(Utils.AppMessage("12"), item.Key), Utils.AppMessage("SIR")
          , MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
      {
        if (DBHandler.isConnectedToDB())
        {
          SIRTypes.RecordUpdateStateType updateStatus = DBHandler.deleteLanguage(item.Value);
          if (updateStatus == SIRTypes.RecordUpdateStateType.Successful)
          {
            // Next the language's own rows are deleted, and after that the rows in other languages
            // whose LabelCode is this code, which are the "L" rows naming it. Inner quotes are
            // doubled to keep the filter string well formed.
            updateStatus = DBHandler.deleteLabels(item.Value);
            if (updateStatus == SIRTypes.RecordUpdateStateType.Successful)
            {
              updateStatus = DBHandler.deleteLabels("", "LabelCode=\"" + (item.Value ?? "").Replace("\"", "\"\"") + "\"");
            }
          }

          if (updateStatus != SIRTypes.RecordUpdateStateType.Successful)
          {
            MessageBox.Show(DBHandler.getLastErrorMessage(), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
          }
        }

        // Only the first matching entry is removed from each list.
        for (int i = 0; i < Globals.AllLangs.Count; i++)
        {
          if (Globals.AllLangs[i].Code == item.Value)
          {
            Globals.AllLangs.RemoveAt(i);
            break;
          }
        }

        for (int i = 0; i < Globals.AllFileLangs.Count; i++)
        {
          if (Globals.AllFileLangs[i].Code == item.Value)
          {
            Globals.AllFileLangs.RemoveAt(i);
            break;
          }
        }

        if (DBHandler.isConnectedToDB())
        {
          ReadLangLabels("ENG", out ENGLangs, out ENGApplicationLanguagesDB, out ENGApplicationLabelsDB, out ENGApplicationMessagesDB);
        }
        else //remove language entry from all language files
        {
          foreach (SIRTypes.LanguageType lang in Globals.AllLangs) //eliminates that language from all language files
          {
            Boolean removed = false;
            string langFile = Path.Combine(Application.StartupPath, "Resources", "Lang", lang.Code + ".lng");
            List<string> fileLines = File.ReadAllLines(langFile).ToList();
            // Language entries begin at index 10, after the header that SaveLangFile writes, and
            // the scan stops at the blank line before [LABELS].
            int ndx = 10;
            while (fileLines[ndx] != "[LABELS]") ndx++;
            ndx--;
            for (int i = 10; i < ndx; i++)
            {
              if (fileLines[i].Split(new char[] { '=' }, 2)[0] == item.Value)
              {
                fileLines.RemoveAt(i);
                removed = true;
                break;
              }
            }
            // A file is rewritten only when the entry was found.
            if (removed) File.WriteAllLines(langFile, fileLines.ToArray());
          }

          try
          {
            // A failed delete is ignored: the language is already gone from the lists and from the
            // other files.
            File.Delete(Path.Combine(Application.StartupPath, "Resources", "Lang", item.Value + ".lng"));
          }
          catch { }

          ReadLangFile("ENG", out ENGLangs, out ENGApplicationLabels, out ENGApplicationMessages);
        }

        // Unsaved edits belong to the deleted language; the selection that rebinding the combo
        // raises must not save them and so bring its file or rows back.
        changesExist = false;
        // Rebinding the combo selects the first item, and that selection loads a remaining
        // language.
        FillLanguagesComboBox();
      }
    }

    /// <summary>
    /// Adds a language from LanguageInsertForm. In database mode it inserts the language, its name
    /// rows and its labels; in file mode it copies the chosen labels file and adds an entry to
    /// every other file. It then selects the new language.
    /// </summary>
    private void InsertLanguageButton_Click(object sender, EventArgs e)
    {
      LanguageInsertForm fm = new LanguageInsertForm();
      if (fm.ShowDialog() == DialogResult.OK)
      {
        string newCode = fm.LanguageInsertAbbreviationText.Text;
        string newDesc = fm.LanguageInsertNameText.Text;
        string newFlag = fm.LanguageInsertFlagFileText.Text;
        string newFile = fm.LanguageInsertLabelsText.Text;

        Boolean success = true;

        if (DBHandler.isConnectedToDB())
        {
          // The list count is passed as the new language's position, placing it after the existing
          // ones.
          if (DBHandler.insertLanguage(newCode, newDesc, LanguageSelectionComboBox.Items.Count) == SIRTypes.RecordUpdateStateType.Successful)
          {
            success = true;
          }
          else
          {
            success = false;
          }
        }
        else
        {
          // Without a labels file there is nothing to copy, and the insert still counts as a
          // success.
          if (success && newFile != "")
          {
            try
            {
              File.Copy(newFile, Path.Combine(Application.StartupPath, "Resources", "Lang", newCode + ".lng"), true);
            }
            catch
            {
              // A failed copy is tolerated when a file with that name is already in place.
              if (!File.Exists(Path.Combine(Application.StartupPath, "Resources", "Lang", newCode + ".lng")))
              {
                success = false;
              }
            }
          }
        }

        if (success)
        {
          // Its order number is one past the current count of Globals.AllLangs, which puts it
          // last.
          SIRTypes.LanguageType lang = new SIRTypes.LanguageType(newCode, Globals.CurrentLanguage, newDesc, Globals.AllLangs.Count + 1, newFlag, 0);
          Globals.AllLangs.Add(lang);
          if (DBHandler.isConnectedToDB())
          {
            Globals.AllFileLangs.Add(lang);
          }
          // Both flag lists are extended at once, so that cbFlagFiles matches the combo items that
          // the rebinding below adds.
          flagFiles.Add(fm.LanguageInsertFlagFileText.Text);
          cbFlagFiles.Add(fm.LanguageInsertFlagFileText.Text);

          Dictionary<string, string> cbItems = new Dictionary<string, string>();
          foreach (SIRTypes.LanguageType item in Globals.AllLangs)
          {
            if (item.DisplayLang == Globals.CurrentLanguage)
            {
              cbItems.Add(item.Name, item.Code);
            }
          }

          // Rebinding raises SelectedIndexChanged, which saves pending edits for currLang before
          // the new language exists anywhere else. A name already in the list makes Dictionary.Add
          // throw before this point.
          LanguageSelectionComboBox.DataSource = new BindingSource(cbItems, null);
          LanguageSelectionComboBox.DisplayMember = "Key";
          LanguageSelectionComboBox.ValueMember = "Value";

          if (DBHandler.isConnectedToDB())
          {
            //first insert curr language for all languages, including the current
            foreach (SIRTypes.LanguageType item in Globals.AllLangs)
            {
              if (item.DisplayLang == Globals.CurrentLanguage)
              {
                // Two rows per listed language: the new language's name and flag in that language,
                // and that language's name and flag in the new one. For the new language itself
                // both are the same row, written once.
                DBHandler.insertLabel(new SIRTypes.LabelType(0, item.Code, newCode, "L", newDesc + "," + newFlag, 0));
                if (item.Code != newCode)
                  DBHandler.insertLabel(new SIRTypes.LabelType(0, newCode, item.Code, "L", item.Name + "," + item.FlagFile, 0));
              }
            }

            ReadLangLabels("ENG", out ENGLangs, out ENGApplicationLanguagesDB, out ENGApplicationLabelsDB, out ENGApplicationMessagesDB);
            // Passing the chosen labels file makes ReadLangLabels copy its names and texts into
            // the new language's rows.
            ReadLangLabels(newCode, out OTHLangs, out OTHApplicationLanguagesDB, out OTHApplicationLabelsDB, out OTHApplicationMessagesDB, newFile);
          }
          else
          {
            foreach (SIRTypes.LanguageType item in Globals.AllLangs)
            {
              string langFile = Path.Combine(Application.StartupPath, "Resources", "Lang", item.Code + ".lng");
              // A language inserted without a labels file has no file yet; selecting it below writes
              // one from ENG.lng, which by then lists it.
              if (!File.Exists(langFile)) continue;
              List<string> fileLines = File.ReadAllLines(langFile).ToList();
              int ndx = 10;
              Boolean inserted = false;
              // Scans from index 10 to [LABELS], noting whether the new code is already listed, as
              // it can be in a copied file.
              while (fileLines[ndx] != "[LABELS]")
              {
                if (fileLines[ndx] != "")
                {
                  if (fileLines[ndx].Split(new char[] { '=' }, 2)[0] == newCode)
                  {
                    inserted = true;
                  }
                }
                ndx++;
              }
              // Steps back onto the blank line, so the new entry goes after the existing ones.
              ndx--;
              if (!inserted)
              {
                fileLines.Insert(ndx, newCode + "=" + newDesc + "," + newFlag);
                File.WriteAllLines(langFile, fileLines.ToArray());
              }
            }

            ReadLangFile("ENG", out ENGLangs, out ENGApplicationLabels, out ENGApplicationMessages);
            ReadLangFile(newCode, out OTHLangs, out OTHApplicationLabels, out OTHApplicationMessages);
          }
          // Selecting the new code makes selectionChanged save any pending edits and load the new
          // language into the grid.
          LanguageSelectionComboBox.SelectedValue = newCode;
        }
      }
    }

    /// <summary>
    /// Each text is looked up by label code through Utils, with the English text passed as the
    /// default.
    /// </summary>
    private void SetLabels()
    {
      this.Text = Utils.AppLabel("Application Labels", "167");
      LanguagesCloseButton.Text = Utils.AppLabel("Close", "173");
      InsertLanguageButton.Text = Utils.AppLabel("Insert Language...", "169");
      DeleteLanguageButton.Text = Utils.AppLabel("Delete Language", "170");
      ExportLabelsFileButton.Text = Utils.AppLabel("Export Labels...", "171");
      Utils.SetText(LanguageSelectionLabel, "168");
      Utils.SetText(SearchLabel, "172");
    }

    /// <summary>
    /// English data is read before the combo is filled, because every grid build looks up English
    /// names and texts.
    /// </summary>
    private void LanguagesForm_Load(object sender, EventArgs e)
    {
      if (DBHandler.isConnectedToDB())
      {
        ReadLangLabels("ENG", out ENGLangs, out ENGApplicationLanguagesDB, out ENGApplicationLabelsDB, out ENGApplicationMessagesDB);
      }
      else
      {
        ReadLangFile("ENG", out ENGLangs, out ENGApplicationLabels, out ENGApplicationMessages);
      }

      FillLanguagesComboBox();
      SetLabels();
      comboActive = true;
      LanguageSelectionComboBox.SelectedValue = Globals.CurrentLanguage;
      // Binding already selected index 0, so when the current language is the first item, setting
      // SelectedValue raises no change event and the language must be loaded here.
      if (LanguageSelectionComboBox.SelectedIndex == 0)
      {
        selectionChanged();
      }
      registerChanges = true;
    }

    /// <summary>
    /// Nothing happens here: the button's DialogResult of OK closes the form, and
    /// LanguagesForm_FormClosing saves.
    /// </summary>
    private void LanguagesCloseButton_Click(object sender, EventArgs e)
    {

    }

    private void LabelsDataGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
    {
      if (registerChanges)
      {
        // Any cell edit counts, even one that sets the same text back again.
        changesExist = true;
      }
    }

    private void SearchText_TextChanged(object sender, EventArgs e)
    {
      // New search text restarts the search at the top of the grid.
      currSearchRow = 0;
    }

    /// <summary>
    /// Finds the next row, from currSearchRow onward, whose English or translated text contains the
    /// search text, ignoring case. For example, with matches at rows 3 and 8, clicks select 3, then
    /// 8, then nothing, and the fourth click starts over at 3.
    /// </summary>
    private void FindNextButton_Click(object sender, EventArgs e)
    {
      if (SearchText.Text == "") return;
      // A search that reached the end last time wraps back to row 0.
      if (currSearchRow == LabelsDataGrid.RowCount) currSearchRow = 0;

      for (; currSearchRow < LabelsDataGrid.RowCount; currSearchRow++)
      {
        if ((LabelsDataGrid.Rows[currSearchRow].Cells["EnglishLabel"].Value != null &&
          LabelsDataGrid.Rows[currSearchRow].Cells["EnglishLabel"].Value.ToString().IndexOf(SearchText.Text, 0, StringComparison.CurrentCultureIgnoreCase) != -1) ||
          (LabelsDataGrid.Rows[currSearchRow].Cells["OtherLangLabel"].Value != null &&
          LabelsDataGrid.Rows[currSearchRow].Cells["OtherLangLabel"].Value.ToString().IndexOf(SearchText.Text, 0, StringComparison.CurrentCultureIgnoreCase) != -1))
        {
          // The translation cell is selected, so the user can start typing; header rows can match
          // too.
          LabelsDataGrid.CurrentCell = LabelsDataGrid.Rows[currSearchRow].Cells["OtherLangLabel"];
          // Moves past the match so the next click continues below it.
          currSearchRow++;
          break;
        }
      }
    }

    /// <summary>
    /// Saves the selected language's labels to a chosen .lng file. In database mode the file is
    /// written from the grid; in file mode the saved file on disk is copied, so grid edits not yet
    /// saved are not in it.
    /// </summary>
    private void ExportLabelsFileButton_Click(object sender, EventArgs e)
    {
      SaveFileDialog dlg = new SaveFileDialog();
      KeyValuePair<string, string> item = (KeyValuePair<string, string>)LanguageSelectionComboBox.Items[LanguageSelectionComboBox.SelectedIndex];
      dlg.FileName = item.Value + ".lng";
      dlg.AddExtension = true;
      dlg.DefaultExt = "lng";
      dlg.CheckPathExists = true;
      dlg.OverwritePrompt = true;
      dlg.Title = Utils.AppLabel("Select Destination Folder for the labels file", "183a");
      if (dlg.ShowDialog() == DialogResult.OK)
      {
        try
        {
          if (DBHandler.isConnectedToDB())
          {
            // SaveLangFile clears changesExist, but the edits are still to be saved in the
            // database.
            Boolean unsaved = changesExist;
            // Forcing changesExist makes SaveLangFile write the file even when there are no
            // pending edits.
            changesExist = true;
            SaveLangFile(dlg.FileName, true);
            changesExist = unsaved;
          }
          else
          {
            File.Copy(Path.Combine(Application.StartupPath, "Resources", "Lang", currLang + ".lng"), dlg.FileName, true);
          }
        }
        catch
        {
          // Any failure, whether in the copy or in the write, shows the same error message.
          MessageBox.Show(Utils.AppMessage("15a"), Utils.AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
      }
    }
  }
}
