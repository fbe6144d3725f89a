/*
 * Static database layer over one SQLite file: it connects to and probes the file, seeds a new
 * project, and reads and writes languages, labels, settings, subjects, action-by names,
 * references, priorities, inspections with their reference links and monthly status history, and
 * an audit log. Methods share the static conn and transaction fields, so connectToDB must succeed
 * first. Most updates and deletes match on the LastModified stamp the caller read, and a zero-row
 * result is reported as UpdatedByOtherUser. Inserts and multi-statement writes open a transaction
 * when none exists and commit it unless a collective batch is open. Most write methods catch
 * exceptions and return status values; reads let exceptions propagate.
 */
namespace SIR
{
    #region Using Directives
    using System;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.IO;
    using System.Data.SQLite;
    using System.Drawing.Imaging;
    using System.Windows.Forms;
    using System.Drawing;
    #endregion Using Directives

    /// <summary>
    /// Holds no instance state: the connection, the current transaction, the batch flag and the
    /// last error text are all static. Only one database can be open at a time, and every caller
    /// shares the same transaction. A method that starts a transaction leaves it in the transaction
    /// field, so the next method called on any path joins it until something commits or rolls it
    /// back.
    /// </summary>
    public class DBHandler
    {
        /// <summary>
        /// The single connection used by every command in this class. It is null until connectToDB
        /// succeeds, and null again after a failed probe or after disconnectFromDB. Almost every
        /// method checks its State and reopens it when it is not open, but none of them create it,
        /// so calling them before connecting dereferences null.
        /// </summary>
        private static SQLiteConnection conn = null;
        /// <summary>
        /// Prefix of the connection string, taken from the text Utils.Dec returns for the embedded
        /// resource with its first 10 characters dropped. connectToDB appends the full database
        /// path and a closing semicolon to it, so the prefix must end in a form the SQLite provider
        /// accepts directly before the file path.
        /// </summary>
        private static string connectString = Utils.Dec(SIR.Properties.Resources.ConnectString).Substring(10);
        /// <summary>
        /// The one transaction shared by all commands. Every SQLiteCommand here is built with this
        /// field as its transaction, so a command created while it is null runs in autocommit mode.
        /// A transaction that has been committed or rolled back no longer reports a connection,
        /// which is why the methods test both this field and its Connection before reusing,
        /// committing or rolling it back.
        /// </summary>
        private static SQLiteTransaction transaction = null;
        /// <summary>
        /// Text of the most recent failure recorded by the delete and is-used methods. Nothing in
        /// this class resets it to an empty string, so once set it keeps the latest message until
        /// another failure overwrites it.
        /// </summary>
        private static string lastErrorMessage = "";
        /// <summary>
        /// True between beginCollectiveTransaction and the matching commit or rollback. While it is
        /// set, the individual write methods skip their own commit, so all their work lands in one
        /// transaction. Any failure inside such a batch calls rollbackTransaction, which clears the
        /// flag, discards everything done so far in the batch, and makes later calls commit one by
        /// one.
        /// </summary>
        private static bool collectiveTransactionOpen = false;

        /// <summary>
        /// The complete connection string last built by connectToDB, exposed for other code that
        /// needs to open the same file.
        /// </summary>
        public static string connectionString;

        /// <summary>
        /// Returns whole seconds since the Unix epoch in UTC; the cast to int drops the fractional
        /// part. These values become LastModified stamps and are compared exactly in WHERE clauses,
        /// so a write must hand the very value it stored back to the caller for the next optimistic
        /// check to match.
        /// </summary>
        private static int EpochNow()
        {
            return (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
        }

        /// <summary>
        /// Binds a text parameter, turning a null value into an empty string so text columns
        /// written through it never receive NULL from this path.
        /// </summary>
        private static void addTextParameter(SQLiteCommand cmd, string name, string value)
        {
            cmd.Parameters.AddWithValue(name, value ?? "");
        }

        /// <summary>
        /// Returns the message recorded by the last failing delete or is-used check. Until one has
        /// been recorded it falls back to application message "4" from Utils.AppMessage.
        /// </summary>
        public static string getLastErrorMessage()
        {
            if (lastErrorMessage == "")
            {
                return Utils.AppMessage("4");
            }
            else
            {
                return lastErrorMessage;
            }
        }

        /// <summary>
        /// Builds the connection string from the stored prefix and the absolute path of dbFileName,
        /// replaces the shared connection, opens it and runs a probe query against the Languages
        /// table. The probe is what decides success: if the table cannot be read, the connection is
        /// closed, conn is set back to null and false is returned. An exception thrown by Open
        /// itself is outside the try and reaches the caller. CreateDB also depends on this probe,
        /// so the file it receives must already contain the schema.
        /// </summary>
        public static bool connectToDB(string dbFileName)
        {

            #region Connect To SQLite Database

            // Create Connection Object For the Database


            string fullDBFileName = Path.GetFullPath(dbFileName);
            // Path.GetFullPath resolves a relative name against the current directory, so
            // "site.db" becomes an absolute path before the trailing semicolon ends the
            // data-source entry.
            connectionString = connectString + fullDBFileName + ";";

            conn = new SQLiteConnection(connectionString, true);

            // Open Connection If Not yet Being Open
            if (conn.State != ConnectionState.Open)
            {
                conn.Open();
            }

            // Execute Connection             
            try
            {
                // Reads at most one row and discards it; only whether the statement throws
                // matters. A file that is not an SQLite database or that lacks the Languages table
                // fails here.
                SQLiteCommand checkCmd = new SQLiteCommand("SELECT 1   FROM Languages ", conn, transaction);
                SQLiteDataReader checkReader = checkCmd.ExecuteReader();
                checkReader.Read();
                checkReader.Close();
            }
            catch (Exception)
            {
                // Dropping the reference makes isConnectedToDB report false, so callers can tell a
                // rejected file from an open one.
                conn.Close();
                conn = null;
                return false;
            }

            #endregion Connect To SQLite Database

            return true;
        }

        /// <summary>
        /// Closes and forgets the shared connection. When conn is already null the State access
        /// throws, which the catch turns into false; when the connection exists but is already
        /// closed, conn is left as it is and true is returned.
        /// </summary>
        public static bool disconnectFromDB()
        {
            try
            {
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                    conn = null;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Starts a batch in which the individual write methods leave their work uncommitted.
        /// Calling it while a batch is already open does nothing, so batches do not nest. If a
        /// transaction is already active it is adopted as the batch transaction rather than
        /// replaced.
        /// </summary>
        public static void beginCollectiveTransaction()
        {
            if (!collectiveTransactionOpen)
            {
                collectiveTransactionOpen = true;
                if (transaction == null || transaction.Connection == null)
                {
                    transaction = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                }
            }
        }

        /// <summary>
        /// Ends a batch by committing the shared transaction, if one is still live, and clearing
        /// the batch flag. Its body is the same as commitTransaction; the separate name marks the
        /// end of a collective batch at the call site.
        /// </summary>
        public static void commitCollectiveTransaction()
        {
            if (transaction != null && transaction.Connection != null)
            {
                transaction.Commit();
                transaction = null;
            }
            collectiveTransactionOpen = false;
        }

        /// <summary>
        /// Ends a batch by rolling back every change made since the transaction started, then
        /// clears the batch flag so later writes commit individually again.
        /// </summary>
        public static void rollbackCollectiveTransaction()
        {
            if (transaction != null && transaction.Connection != null)
            {
                transaction.Rollback();
                transaction = null;
            }
            collectiveTransactionOpen = false;
        }

        /// <summary>
        /// Commits and forgets the shared transaction. The write methods call it only when no batch
        /// is open, but it also clears the batch flag, so calling it directly ends any open batch
        /// as well.
        /// </summary>
        public static void commitTransaction()
        {

            if (transaction != null && transaction.Connection != null)
            {
                transaction.Commit();
                transaction = null;
            }
            collectiveTransactionOpen = false;
        }

        /// <summary>
        /// Rolls back and forgets the shared transaction and clears the batch flag. Because every
        /// failing write calls this, one error inside a collective batch discards the whole batch,
        /// not only the failing statement.
        /// </summary>
        public static void rollbackTransaction()
        {
            if (transaction != null && transaction.Connection != null)
            {
                transaction.Rollback();
                transaction = null;
            }
            collectiveTransactionOpen = false;
        }

        /// <summary>
        /// Reports only whether a connection object exists; it does not check whether that
        /// connection is currently open.
        /// </summary>
        public static bool isConnectedToDB()
        {
            return conn != null;
        }

        /// <summary>
        /// Seeds a freshly opened project file: one Settings row, three priorities and one
        /// Languages entry per language in Globals.AllLangs. No batch is opened, so each insert
        /// commits on its own, and a failure part way leaves the rows already written in place
        /// while returning false. An exception from any step, including opening the file, is shown
        /// in a message box and also yields false.
        /// </summary>
        public static bool CreateDB(string dbFileName, string currentLang, string adminPasswd, string passwd)
        {
            try
            {
                if (connectToDB(dbFileName))
                {
                    // insert Setting

                    string projectTitle = Path.GetFileNameWithoutExtension(dbFileName);

                    // The file name without extension becomes the project, owner and site title,
                    // so "C:\data\Harbour.db" gives "Harbour" for all three. Periodicity, week
                    // rules, month close day and the "YYYYMMDD##" reference format are the
                    // starting defaults; both passwords are stored as given.
                    if (insertSettings(projectTitle, projectTitle, projectTitle, SIRTypes.PeriodicityType.Daily, SIRTypes.FirstWeekStartType.FirstFullWeek
                                     , SIRTypes.FirstDayOfWeekType.Monday, SIRTypes.MonthCloseDayType.LastSunday, "YYYYMMDD##", adminPasswd, passwd) != SIRTypes.RecordUpdateStateType.Successful)
                    {
                        return false;
                    }

                    // insert Priority
                    int priorId, lastModified;
                    // Creates the three default priorities with display orders 1, 2 and 3; only
                    // the first is marked critical. The ids and stamps returned through the out
                    // parameters are not used here.
                    if (insertPriority(Utils.AppLabel("HIGH", "PR1"), "1", Color.Red, true, out priorId, out lastModified) != SIRTypes.RecordUpdateStateType.Successful)
                    {
                        return false;
                    }
                    if (insertPriority(Utils.AppLabel("MEDIUM", "PR2"), "2", Color.Yellow, false, out priorId, out lastModified) != SIRTypes.RecordUpdateStateType.Successful)
                    {
                        return false;
                    }
                    if (insertPriority(Utils.AppLabel("LOW", "PR3"), "3", Color.LightGreen, false, out priorId, out lastModified) != SIRTypes.RecordUpdateStateType.Successful)
                    {
                        return false;
                    }


                    // insert Language
                    int displayOrder = 0;
                    // Display orders start at 1 and follow the order of Globals.AllLangs. Each
                    // insertLanguage call cross-links the new language with those already
                    // inserted, so after the loop every pair of languages has a row in both
                    // directions.
                    foreach (SIRTypes.LanguageType lang in Globals.AllLangs)
                    {
                        displayOrder += 1;
                        if (insertLanguage(lang.Code, lang.Name, displayOrder) != SIRTypes.RecordUpdateStateType.Successful)
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }

                return true;
            }
            catch (Exception exc)
            {
                // Any exception, including one from opening the file in connectToDB, ends here, so
                // the user sees the raw exception text.
                MessageBox.Show(exc.Message);
                return false;
            }
        }

        #region AuditTrail

        /// <summary>
        /// Appends one AuditTrail row with the current local time, inside whatever transaction is
        /// current, so the entry commits or rolls back together with the change it records. Every
        /// exception is swallowed, so a logging failure never changes the result the calling write
        /// method returns.
        /// </summary>
        public static void insertAuditTrail(string description)
        {
            try
            {
                // Open Connection If Not yet Being Open
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                string desc = description;
                // Descriptions longer than 200 characters are cut, so a 250-character text keeps
                // only its first 200 characters.
                if (description.Length > 200)
                {
                    desc = description.Substring(0, 200);
                }

                // SQLite produces the timestamp as "YYYY-MM-DD HH:MM:SS" text in local time; this
                // fixed-width form sorts chronologically as plain text, which readAuditTrail
                // relies on.
                SQLiteCommand cmd = new SQLiteCommand(
                      "INSERT INTO AuditTrail (ActionDateTime, Description) " +
                      "VALUES (strftime('%Y-%m-%d %H:%M:%S', datetime('now','localtime')), @description)"
                      , conn, transaction);
                addTextParameter(cmd, "@description", desc);

                cmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
                // do nothing
            }
        }

        /// <summary>
        /// Returns every audit entry, newest first, parsing the stored timestamp text back into a
        /// DateTime. No filter or paging is applied.
        /// </summary>
        public static Collection<SIRTypes.AuditTrailType> readAuditTrail()
        {
            Collection<SIRTypes.AuditTrailType> auditList = new Collection<SIRTypes.AuditTrailType>();

            // Open Connection If Not yet Being Open
            if (conn.State != ConnectionState.Open)
            {
                conn.Open();
            }

            // Ordering on the text column gives time order because every stored value has the same
            // fixed-width layout.
            SQLiteCommand cmd = new SQLiteCommand("SELECT ActionDateTime, Description   FROM AuditTrail  ORDER BY ActionDateTime DESC", conn, transaction);
            SQLiteDataReader reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                auditList.Add(new SIRTypes.AuditTrailType(
                    reader.GetDateTime(0),
                    reader.GetString(1)));

            }
            reader.Close();

            return auditList;
        }

        /// <summary>
        /// Deletes every audit entry and, by default, records the clearing itself, so after a
        /// successful commit the log holds exactly that one entry. Passing false leaves the log
        /// empty. Inside a collective batch nothing is committed here.
        /// </summary>
        public static SIRTypes.RecordUpdateStateType clearAuditTrail(bool insertClearAuditRec = true)
        {
            try
            {
                // Open Connection If Not yet Being Open
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }


                // Transaction 
                if (transaction == null || transaction.Connection == null)
                {
                    // A transaction is started only when none is active; inside a batch or a
                    // caller's transaction the delete joins it, so it can still be rolled back
                    // with the rest of the work.
                    transaction = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                }


                // Clear AuditTrail
                SQLiteCommand cmd = new SQLiteCommand("DELETE FROM AuditTrail", conn, transaction);
                cmd.ExecuteNonQuery();

                // The new entry is written after the delete in the same transaction, so it
                // survives the clearing.
                if (insertClearAuditRec)
                {
                    insertAuditTrail("Clear user actions log");
                }
                // This commit test recurs in every write that opens its own transaction: commit
                // only when no collective batch is open and the transaction is still live,
                // otherwise leave the commit to commitCollectiveTransaction.
                if (!collectiveTransactionOpen && transaction != null && transaction.Connection != null)
                {
                    commitTransaction();
                }


                return SIRTypes.RecordUpdateStateType.Successful;
            }
            catch (Exception)
            {
                // Any failure undoes the delete as well as anything else pending in the shared
                // transaction, and ends an open batch.
                if (transaction != null && transaction.Connection != null)
                {
                    rollbackTransaction();
                }
                return SIRTypes.RecordUpdateStateType.Unsuccessful;
            }
        }

        #endregion AuditTrail

        #region Language

        /// <summary>
        /// Returns Languages rows ordered by DisplayOrder. Each row is one language (Code) named in
        /// one display language (DisplayLang); with a non-empty displayLang only the names shown in
        /// that language are returned, giving one row per language. With no argument every pairing
        /// is returned.
        /// </summary>
        public static Collection<SIRTypes.LanguageType> readLanguages(string displayLang = "")
        {
            Collection<SIRTypes.LanguageType> langList = new Collection<SIRTypes.LanguageType>();

            // Open Connection If Not yet Being Open
            if (conn.State != ConnectionState.Open)
            {
                conn.Open();
            }

            // Header
            string cmdString = "SELECT Code, DisplayLang, Name, DisplayOrder, LastModified   FROM Languages ";

            // The filter is added only for a non-empty value, so the default empty string means no
            // filter, not a match on empty DisplayLang.
            if (displayLang != "")
            {
                cmdString += " WHERE DisplayLang = @displayLang ";
            }
            cmdString += " ORDER BY DisplayOrder";

            SQLiteCommand selectCmd = new SQLiteCommand(cmdString, conn, transaction);
            addTextParameter(selectCmd, "@displayLang", displayLang);
            SQLiteDataReader readerCmd = selectCmd.ExecuteReader();

            while (readerCmd.Read())
            {
                // Columns are read by position, so the SELECT list order must stay in step with
                // these constructor arguments; DisplayOrder and LastModified go through Convert
                // because SQLite may hand back a 64-bit integer.
                langList.Add(new SIRTypes.LanguageType(
                        readerCmd.GetString(0),
                        readerCmd.GetString(1),
                        readerCmd.GetString(2),
                        Convert.ToInt32(readerCmd[3]),
                        "",
                        Convert.ToInt32(readerCmd[4])            // Last Modified
                    )
                )
                ;
            }
            readerCmd.Close();

            return langList;
        }

        /// <summary>
        /// Adds a language and links it both ways with every base language already present. First
        /// the language's own row (Code = DisplayLang) is written; then, for each other base row,
        /// one row names the new language in that language and one names that language in the new
        /// one. All rows share one transaction, so a failure leaves none of them.
        /// </summary>
        public static SIRTypes.RecordUpdateStateType insertLanguage(string code, string name, int displayOrder)
        {
            try
            {
                // Open Connection If Not yet Being Open
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                // Transaction 
                if (transaction == null || transaction.Connection == null)
                {
                    transaction = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                }


                // Table Language has to be initialised
                int success = 0;

                // The self row uses the code as both Code and DisplayLang; rows of this shape are
                // what the following query treats as the list of existing languages.
                SQLiteCommand insertCmd_1 = new SQLiteCommand(
                                " INSERT INTO Languages (Code, DisplayLang, Name, DisplayOrder, LastModified)" +
                                "  VALUES (@code, @code, @name,"
                                + displayOrder.ToString() + ", " + EpochNow().ToString() + ")", conn, transaction);
                addTextParameter(insertCmd_1, "@code", code);
                addTextParameter(insertCmd_1, "@name", name);
                success = insertCmd_1.ExecuteNonQuery();

                // then insert other DisplayLang for other Languages
                SQLiteCommand selectLangs = new SQLiteCommand(
                                    "SELECT Code, Name, DisplayOrder " +
                                    "  FROM Languages " +
                                    "  WHERE Code = DisplayLang " +
                                    "  AND Code <> @code "
                                    , conn, transaction);
                addTextParameter(selectLangs, "@code", code);
                // The reader stays open while the loop runs further inserts on the same connection
                // and transaction; the query excludes the new code, so the self row just written
                // is not paired with itself.
                SQLiteDataReader langReader = selectLangs.ExecuteReader();

                // Worked example: with base row (EN, EN, English, 1) present, inserting FR named
                // "Français" at order 2 adds (FR, EN, Français, 2) and (EN, FR, English, 1), after
                // the self row (FR, FR, Français, 2).
                while (langReader.Read())
                {
                    string langCode = langReader.GetString(0);
                    string langName = langReader.GetString(1);
                    int langDisplayOrder = Convert.ToInt32(langReader[2]);

                    #region Language Table

                    // Names the new language under the existing display language. The same name
                    // string is stored for every display language, and the new language's display
                    // order is reused.
                    SQLiteCommand insertCmd_2 = new SQLiteCommand(
                                    " INSERT INTO Languages (Code, DisplayLang, Name, DisplayOrder, LastModified)" +
                                    "  VALUES (@code, @langCode, @name,"
                                    + displayOrder.ToString() + ", " + EpochNow().ToString() + ")", conn, transaction);
                    addTextParameter(insertCmd_2, "@code", code);
                    addTextParameter(insertCmd_2, "@langCode", langCode);
                    addTextParameter(insertCmd_2, "@name", name);
                    success = insertCmd_2.ExecuteNonQuery();

                    // Names the existing language under the new display language, copying the
                    // existing language's own name and display order.
                    SQLiteCommand insertCmd_3 = new SQLiteCommand(
                                    " INSERT INTO Languages (Code, DisplayLang, Name, DisplayOrder, LastModified)" +
                                    "  VALUES (@langCode, @code, @langName,"
                                    + langDisplayOrder.ToString() + ", " + EpochNow().ToString() + ")", conn, transaction);
                    addTextParameter(insertCmd_3, "@langCode", langCode);
                    addTextParameter(insertCmd_3, "@code", code);
                    addTextParameter(insertCmd_3, "@langName", langName);
                    success = insertCmd_3.ExecuteNonQuery();

                    #endregion Language Table
                }
                langReader.Close();

                // success holds the row count of the last insert run, so with no other languages
                // it reflects the self row and with others it reflects the last cross-link row.
                if (success > 0)
                {
                    insertAuditTrail("Insert Language: " + code);
                }
                if (!collectiveTransactionOpen && transaction != null && transaction.Connection != null)
                {
                    commitTransaction();
                }
                return SIRTypes.RecordUpdateStateType.Successful;
            }
            catch (Exception)
            {
                if (transaction != null && transaction.Connection != null)
                {
                    rollbackTransaction();
                }
                return SIRTypes.RecordUpdateStateType.Unsuccessful;
            }
        }

        /// <summary>
        /// Renames one (Code, DisplayLang) row and sets its display order, matching on the caller's
        /// LastModified. It opens no transaction of its own and commits nothing, so it runs in
        /// autocommit unless a transaction is already active.
        /// </summary>
        public static SIRTypes.RecordUpdateStateType updateLanguage(SIRTypes.LanguageType lang)
        {
            try
            {
                // Open Connection If Not yet Being Open
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                SQLiteCommand updateCmd = new SQLiteCommand(
                                "UPDATE Languages    SET Name = @name     "
                                + ", DisplayOrder = " + lang.DisplayOrder.ToString() + "     "
                                + ", LastModified = " + EpochNow().ToString()
                                + " WHERE Code = @code   "
                                + "   AND DisplayLang = @displayLang   "
                                + "   AND LastModified = " + lang.LastModified.ToString()
                                , conn, transaction);
                addTextParameter(updateCmd, "@name", lang.Name);
                addTextParameter(updateCmd, "@code", lang.Code);
                addTextParameter(updateCmd, "@displayLang", lang.DisplayLang);

                // No matching row means either the stamp changed since the caller read it or the
                // row no longer exists; both are reported as an edit by another user.
                if (updateCmd.ExecuteNonQuery() == 0)
                {
                    return SIRTypes.RecordUpdateStateType.UpdatedByOtherUser;
                }

                insertAuditTrail("Update Language: " + lang.Name);

                return SIRTypes.RecordUpdateStateType.Successful;
            }
            catch (Exception exc)
            {
                // Errors are classified by the text of the exception message: one containing
                // "duplicate values" becomes RecordAlreadyExists, anything else Unsuccessful. The
                // same test is used by the other write methods.
                if (exc.Message.Contains("duplicate values"))
                {
                    return SIRTypes.RecordUpdateStateType.RecordAlreadyExists;
                }
                else
                {
                    return SIRTypes.RecordUpdateStateType.Unsuccessful;
                }
            }
        }

        /// <summary>
        /// Removes a language in every role: its own rows and every row where it is the display
        /// language, which undoes all the cross-links insertLanguage created. Deleting an unknown
        /// code still succeeds and still writes an audit entry.
        /// </summary>
        public static SIRTypes.RecordUpdateStateType deleteLanguage(string lang)
        {
            try
            {
                // Open Connection If Not yet Being Open
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                // Matching on either column is what clears both directions of the pairing, for
                // example deleting FR removes (FR, EN, …) as well as (EN, FR, …).
                SQLiteCommand deleteCmd = new SQLiteCommand(
                    "DELETE FROM Languages  WHERE Code = @lang OR DisplayLang = @lang", conn, transaction);
                addTextParameter(deleteCmd, "@lang", lang);

                deleteCmd.ExecuteNonQuery();

                insertAuditTrail("Delete Language: " + lang);

                return SIRTypes.RecordUpdateStateType.Successful;
            }
            catch (Exception)
            {
                // The failure text names the language so getLastErrorMessage can show it instead
                // of the generic fallback.
                lastErrorMessage = string.Format("Language {0} cannot be deleted", lang);
                return SIRTypes.RecordUpdateStateType.Unsuccessful;
            }
        }

        /// <summary>
        /// Ensures that a language code used elsewhere exists in the database. If the code is
        /// already in Globals.AllFileLangs nothing is written; otherwise, if Globals.AllLangs
        /// defines it, it is inserted with that definition's name and display order. A code found
        /// in neither list is reported as Successful without any write.
        /// </summary>
        public static SIRTypes.RecordUpdateStateType checkInsertLanguage(string langCode)
        {
            // check file language
            bool found = false;
            foreach (SIRTypes.LanguageType lang in Globals.AllFileLangs)
            {
                if (lang.Code == langCode)
                {
                    found = true;
                    break;
                }
            }
            // The second search runs only when the first found nothing; the first match in
            // Globals.AllLangs decides the insert, and its result is returned directly.
            if (!found)
            {
                // check if language defined by us
                foreach (SIRTypes.LanguageType lang in Globals.AllLangs)
                {
                    if (lang.Code == langCode)
                    {
                        return insertLanguage(lang.Code, lang.Name, lang.DisplayOrder);
                    }
                }
            }
            return SIRTypes.RecordUpdateStateType.Successful;
        }

        #endregion Language

        #region Label

        /// <summary>
        /// Returns Labels rows ordered by category and then code. The lang filter is bound as a
        /// parameter, while where is raw SQL text appended as is, so it must be a valid condition
        /// that needs no parameters.
        /// </summary>
        public static Collection<SIRTypes.LabelType> readLabels(string lang = "", string where = "")
        {
            Collection<SIRTypes.LabelType> labelList = new Collection<SIRTypes.LabelType>();

            // Open Connection If Not yet Being Open
            if (conn.State != ConnectionState.Open)
            {
                conn.Open();
            }

            // Header
            string cmdString = "SELECT Id, LangCode, LabelCode, LabelCateg, LabelDescr, LastModified   FROM Labels ";

            if (lang != "")
            {
                cmdString += " WHERE LangCode = @lang ";
            }
            if (where != "")
            {
                // The raw condition is joined with AND when a language filter exists, otherwise it
                // opens the WHERE clause. For example lang "EN" with where "LabelCateg = 'MENU'"
                // gives "WHERE LangCode = @lang AND LabelCateg = 'MENU'".
                cmdString += (lang == "" ? " WHERE " : " AND ") + where + " ";
            }
            cmdString += " ORDER BY LabelCateg, LabelCode";

            SQLiteCommand selectCmd = new SQLiteCommand(cmdString, conn, transaction);
            addTextParameter(selectCmd, "@lang", lang);
            SQLiteDataReader readerCmd = selectCmd.ExecuteReader();

            while (readerCmd.Read())
            {
                labelList.Add(new SIRTypes.LabelType(
                        Convert.ToInt32(readerCmd[0]),
                        readerCmd.GetString(1),
                        readerCmd.GetString(2),
                        readerCmd.GetString(3),
                        readerCmd.GetString(4),
                        Convert.ToInt32(readerCmd[5])            // Last Modified
                    )
                )
                ;
            }
            readerCmd.Close();

            return labelList;
        }

        /// <summary>
        /// Inserts one label with a fresh LastModified stamp, committing unless a batch is open.
        /// The generated Id is not read back and no audit entry is written.
        /// </summary>
        public static SIRTypes.RecordUpdateStateType insertLabel(SIRTypes.LabelType label)
        {
            try
            {
                // Open Connection If Not yet Being Open
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                // Transaction 
                if (transaction == null || transaction.Connection == null)
                {
                    transaction = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                }

                SQLiteCommand cmd = new SQLiteCommand(
                                " INSERT INTO Labels (LangCode, LabelCode, LabelCateg, LabelDescr, LastModified)"
                                + "  VALUES (@langCode, @labelCode, @labelCateg, @labelDescr, " + EpochNow().ToString() + ")"
                                , conn, transaction);
                addTextParameter(cmd, "@langCode", label.LangCode);
                addTextParameter(cmd, "@labelCode", label.LabelCode);
                addTextParameter(cmd, "@labelCateg", label.LabelCateg);
                // ToString is called on LabelDescription, so a null description throws here and
                // the insert is reported as Unsuccessful after rolling back.
                addTextParameter(cmd, "@labelDescr", label.LabelDescription.ToString());

                cmd.ExecuteNonQuery();

                if (!collectiveTransactionOpen && transaction != null && transaction.Connection != null)
                {
                    commitTransaction();
                }
                return SIRTypes.RecordUpdateStateType.Successful;
            }
            catch (Exception)
            {
                if (transaction != null && transaction.Connection != null)
                {
                    rollbackTransaction();
                }
                return SIRTypes.RecordUpdateStateType.Unsuccessful;
            }
        }

        /// <summary>
        /// Changes only the description of the label identified by language, code and category,
        /// guarded by the caller's LastModified. Like the other simple updates it opens no
        /// transaction and commits nothing itself.
        /// </summary>
        public static SIRTypes.RecordUpdateStateType updateLabel(SIRTypes.LabelType label)
        {
            try
            {
                // Open Connection If Not yet Being Open
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                SQLiteCommand updateCmd = new SQLiteCommand(
                                "UPDATE Labels    SET LabelDescr = @labelDescr     "
                                + ", LastModified = " + EpochNow().ToString()
                                + " WHERE LangCode = @langCode   "
                                + "   AND LabelCode = @labelCode   "
                                + "   AND LabelCateg = @labelCateg   "
                                + "   AND LastModified = " + label.LastModified.ToString()
                                , conn, transaction);
                addTextParameter(updateCmd, "@labelDescr", label.LabelDescription);
                addTextParameter(updateCmd, "@langCode", label.LangCode);
                addTextParameter(updateCmd, "@labelCode", label.LabelCode);
                addTextParameter(updateCmd, "@labelCateg", label.LabelCateg);

                if (updateCmd.ExecuteNonQuery() == 0)
                {
                    return SIRTypes.RecordUpdateStateType.UpdatedByOtherUser;
                }

                insertAuditTrail("Update Label: " + label.LabelDescription);

                return SIRTypes.RecordUpdateStateType.Successful;
            }
            catch (Exception exc)
            {
                if (exc.Message.Contains("duplicate values"))
                {
                    return SIRTypes.RecordUpdateStateType.RecordAlreadyExists;
                }
                else
                {
                    return SIRTypes.RecordUpdateStateType.Unsuccessful;
                }
            }
        }

        /// <summary>
        /// Deletes labels by language code and/or a raw SQL condition, using the same WHERE
        /// assembly as readLabels. With both arguments empty every label is deleted.
        /// </summary>
        public static SIRTypes.RecordUpdateStateType deleteLabels(string langCode = "", string where = "")
        {
            try
            {
                // Open Connection If Not yet Being Open
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                string cmdString = "DELETE FROM Labels ";

                if (langCode != "")
                {
                    cmdString += " WHERE LangCode = @langCode ";
                }
                if (where != "")
                {
                    // As in readLabels, the raw condition is joined with AND only when a language
                    // filter was added.
                    cmdString += (langCode == "" ? " WHERE " : " AND ") + where + " ";
                }

                SQLiteCommand deleteCmd = new SQLiteCommand(cmdString, conn, transaction);
                addTextParameter(deleteCmd, "@langCode", langCode);

                deleteCmd.ExecuteNonQuery();

                // The audit text uses the language code, which is empty when only the raw
                // condition was given.
                insertAuditTrail("Delete Label: " + langCode);

                return SIRTypes.RecordUpdateStateType.Successful;
            }
            catch (Exception)
            {
                lastErrorMessage = string.Format("Label {0} cannot be deleted", langCode);
                return SIRTypes.RecordUpdateStateType.Unsuccessful;
            }
        }

        #endregion Label


        #region Settings

        /// <summary>
        /// Reads the project settings from the first Settings row, converting the stored integers
        /// back into their enum types. Returns null when the table has no rows. The password
        /// columns are not read here; they are checked only through the validation methods.
        /// </summary>
        public static SIRTypes.SettingsType getSettings()
        {
            SIRTypes.SettingsType settings = null;

            // Open Connection If Not yet Being Open
            if (conn.State != ConnectionState.Open)
            {
                conn.Open();
            }

            SQLiteCommand cmd = new SQLiteCommand(
                                        "SELECT ProjectTitle, OwnerTitle, SiteTitle, Periodicity, FirstWeekStart,  FirstDayOfWeek, MonthCloseDay, RefNoFormat, LastModified  FROM Settings ", conn, transaction);

            SQLiteDataReader reader = cmd.ExecuteReader();

            // Only the first row is read; any further rows are ignored.
            if (reader.Read())
            {
                settings = new SIRTypes.SettingsType(
                    reader.GetString(0),
                    reader.GetString(1),
                    reader.GetString(2),
                    (SIRTypes.PeriodicityType)Convert.ToInt32(reader[3]),
                    (SIRTypes.FirstWeekStartType)Convert.ToInt32(reader[4]),
                    (SIRTypes.FirstDayOfWeekType)Convert.ToInt32(reader[5]),
                    (SIRTypes.MonthCloseDayType)Convert.ToInt32(reader[6]),
                    reader.GetString(7),
                    Convert.ToInt32(reader[8])   // Last Modified
                );
            }
            reader.Close();

            return settings;
        }

        /// <summary>
        /// Writes the single Settings row, including both passwords, with a fresh LastModified
        /// stamp. The enum values are written as their integer codes. The insert commits unless a
        /// batch is open and rolls back when it affects anything other than exactly one row.
        /// </summary>
        public static SIRTypes.RecordUpdateStateType insertSettings(string projectTitle, string ownerTitle, string siteTitle,
            SIRTypes.PeriodicityType periodicity,
          SIRTypes.FirstWeekStartType firstWeekStart,
          SIRTypes.FirstDayOfWeekType firstDayOfWeek, SIRTypes.MonthCloseDayType monthCloseDay,
         string refNoFormat,
         string adminPasswd,
         string passwd)
        {
            int currEpoch = EpochNow();

            try
            {
                // Open Connection If Not yet Being Open
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                // Transaction 
                if (transaction == null || transaction.Connection == null)
                {
                    transaction = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                }

                // Enum values are cast to int and written as literals; getSettings casts them
                // back, so the numeric values of these enums must stay stable once data exists.
                SQLiteCommand insertCmd = new SQLiteCommand(
                    "INSERT INTO Settings (ProjectTitle, OwnerTitle, SiteTitle, Periodicity, FirstWeekStart, "
                    + "FirstDayOfWeek, MonthCloseDay, RefNoFormat, AdminPasswd, Passwd, LastModified) VALUES ("
                    + "@projectTitle, @ownerTitle, @siteTitle, "
                    + ((int)periodicity).ToString() + ", " + ((int)firstWeekStart).ToString() + ", " + ((int)firstDayOfWeek).ToString() + ", " + ((int)monthCloseDay).ToString()
                    + ", @refNoFormat, @adminPasswd, @passwd, " + currEpoch.ToString() + ")"
                    , conn, transaction);
                addTextParameter(insertCmd, "@projectTitle", projectTitle);
                addTextParameter(insertCmd, "@ownerTitle", ownerTitle);
                addTextParameter(insertCmd, "@siteTitle", siteTitle);
                addTextParameter(insertCmd, "@refNoFormat", refNoFormat);
                addTextParameter(insertCmd, "@adminPasswd", adminPasswd);
                addTextParameter(insertCmd, "@passwd", passwd);
                // Any row count other than 1 is treated as failure and undoes the whole
                // transaction.
                if (insertCmd.ExecuteNonQuery() != 1)
                {
                    if (transaction != null && transaction.Connection != null)
                    {
                        rollbackTransaction();
                    }
                    return SIRTypes.RecordUpdateStateType.Unsuccessful;
                }

                if (!collectiveTransactionOpen && transaction != null && transaction.Connection != null)
                {
                    commitTransaction();
                }
                return SIRTypes.RecordUpdateStateType.Successful;
            }
            catch (Exception exc)
            {
                if (transaction != null && transaction.Connection != null)
                {
                    rollbackTransaction();
                }

                if (exc.Message.Contains("duplicate values"))
                {
                    return SIRTypes.RecordUpdateStateType.RecordAlreadyExists;
                }
                else
                {
                    return SIRTypes.RecordUpdateStateType.Unsuccessful;
                }
            }
        }

        /// <summary>
        /// Overwrites the settings fields, but not the passwords, guarded only by the caller's
        /// LastModified; there is no key column in the WHERE, so every row carrying that stamp is
        /// updated. The new stamp is returned through the out parameter.
        /// </summary>
        public static SIRTypes.RecordUpdateStateType updateSettings(SIRTypes.SettingsType settings, out int lastModified)
        {
            // The out value is assigned before anything runs, so it holds a new stamp even when
            // the update fails; callers should use it only after a Successful result.
            lastModified = EpochNow();
            try
            {
                // Open Connection If Not yet Being Open
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                // Settings and both passwords share this one stamp, so a password change made
                // through updatePassword also makes a settings form holding the old stamp fail
                // with UpdatedByOtherUser.
                SQLiteCommand updateCmd = new SQLiteCommand(
                                "UPDATE Settings    SET ProjectTitle  = @projectTitle     "
                                + ", OwnerTitle = @ownerTitle     "
                                + ", SiteTitle = @siteTitle     "
                                + ", Periodicity = " + ((int)settings.Periodicity).ToString() + "    "
                                + ", FirstWeekStart = " + ((int)settings.FirstWeekStart).ToString() + "    "
                                + ", FirstDayOfWeek = " + ((int)settings.FirstDayOfWeek).ToString() + "    "
                                + ", MonthCloseDay = " + ((int)settings.MonthCloseDay).ToString() + "    "
                                + ", RefNoFormat = @refNoFormat     "
                                + ", LastModified = " + lastModified.ToString()
                                + " WHERE LastModified = " + settings.LastModified.ToString()
                                , conn, transaction);
                addTextParameter(updateCmd, "@projectTitle", settings.ProjectTitle);
                addTextParameter(updateCmd, "@ownerTitle", settings.OwnerTitle);
                addTextParameter(updateCmd, "@siteTitle", settings.SiteTitle);
                addTextParameter(updateCmd, "@refNoFormat", settings.RefNoFormat);

                if (updateCmd.ExecuteNonQuery() == 0)
                {
                    return SIRTypes.RecordUpdateStateType.UpdatedByOtherUser;
                }

                insertAuditTrail("Update Settings");

                return SIRTypes.RecordUpdateStateType.Successful;
            }
            catch (Exception)
            {
                return SIRTypes.RecordUpdateStateType.Unsuccessful;
            }
        }


        /// <summary>
        /// Compares the given text with AdminPasswd in the first Settings row using exact,
        /// case-sensitive string equality. An empty Settings table gives false.
        /// </summary>
        public static bool adminPasswordIsValid(string passwd)
        {
            bool valid = false;

            // Open Connection If Not yet Being Open
            if (conn.State != ConnectionState.Open)
            {
                conn.Open();
            }

            SQLiteCommand selectCmd = new SQLiteCommand(
                                        "SELECT AdminPasswd   FROM Settings ", conn, transaction);

            SQLiteDataReader reader = selectCmd.ExecuteReader();

            if (reader.Read())
            {
                // Only an exact match sets the result; any other stored value leaves it false.
                if (reader.GetString(0) == passwd)
                {
                    valid = true;
                }
            }
            reader.Close();

            return valid;
        }


        /// <summary>
        /// Compares the given text with Passwd in the first Settings row using exact,
        /// case-sensitive string equality; an empty Settings table gives false.
        /// </summary>
        public static bool passwordIsValid(string passwd)
        {
            bool valid = false;

            // Open Connection If Not yet Being Open
            if (conn.State != ConnectionState.Open)
            {
                conn.Open();
            }

            SQLiteCommand selectCmd = new SQLiteCommand(
                                        "SELECT Passwd   FROM Settings ", conn, transaction);

            SQLiteDataReader reader = selectCmd.ExecuteReader();

            if (reader.Read())
            {
                if (reader.GetString(0) == passwd)
                {
                    valid = true;
                }
            }
            reader.Close();

            return valid;
        }


        /// <summary>
        /// Replaces either the admin password (isSpecial true) or the user password, guarded by the
        /// caller's LastModified. On success the ref stamp is advanced to the new value so the
        /// caller can keep editing settings without reloading.
        /// </summary>
        public static SIRTypes.RecordUpdateStateType updatePassword(string passwd, bool isSpecial, ref int lastModified)
        {
            int currEpoch = EpochNow();

            try
            {
                // Open Connection If Not yet Being Open
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                // Only the column name is chosen by the flag; the password text itself is bound as
                // a parameter.
                SQLiteCommand updateCmd = new SQLiteCommand(
                                    "UPDATE Settings  SET " + (isSpecial ? "AdminPasswd" : "Passwd") + "=@passwd, "
                                    + " LastModified = " + currEpoch.ToString()
                                    + " WHERE LastModified = " + lastModified.ToString()
                                    , conn, transaction);
                addTextParameter(updateCmd, "@passwd", passwd);

                if (updateCmd.ExecuteNonQuery() == 0)
                {
                    return SIRTypes.RecordUpdateStateType.UpdatedByOtherUser;
                }

                // The ref value changes only after a matching update; on failure the caller keeps
                // its old stamp, unlike updateSettings, which always overwrites its out value.
                lastModified = currEpoch;

                if (isSpecial)
                {
                    insertAuditTrail("Update Special Password");
                }
                else
                {
                    insertAuditTrail("Update User Password");
                }

                return SIRTypes.RecordUpdateStateType.Successful;
            }
            catch (Exception)
            {
                return SIRTypes.RecordUpdateStateType.Unsuccessful;
            }
        }

        #endregion Settings

        #region Subject

        /// <summary>
        /// Returns subjects ordered by name, with an optional raw SQL condition appended after
        /// WHERE. The inspection count of each result is always 0; readSubjectsWithCount fills it.
        /// </summary>
        public static Collection<SIRTypes.SubjectType> readSubjects(string extraWhere = "")
        {
            Collection<SIRTypes.SubjectType> subjectList = new Collection<SIRTypes.SubjectType>();

            // Open Connection If Not yet Being Open
            if (conn.State != ConnectionState.Open)
            {
                conn.Open();
            }

            // Header
            string cmdString = "SELECT Id, Name, LastModified   FROM Subjects ";

            if (extraWhere != "")
            {
                cmdString += " WHERE " + extraWhere;
            }

            cmdString += " ORDER BY Name";

            SQLiteCommand selectCmd = new SQLiteCommand(cmdString, conn, transaction);
            SQLiteDataReader readerCmd = selectCmd.ExecuteReader();

            while (readerCmd.Read())
            {
                // The third argument is the inspection count, fixed at 0 because this query does
                // not join Inspections.
                subjectList.Add(new SIRTypes.SubjectType(
                        Convert.ToInt32(readerCmd[0]),
                        readerCmd.GetString(1),
                        0,
                        Convert.ToInt32(readerCmd[2])        // Last Modified
                    )
                )
                ;
            }
            readerCmd.Close();

            return subjectList;
        }

        /// <summary>
        /// Returns every subject with the number of inspections that reference it. The LEFT JOIN
        /// keeps subjects without inspections, and COUNT over Inspections.Id ignores the NULLs
        /// those rows produce, so such a subject gets 0 rather than 1.
        /// </summary>
        public static Collection<SIRTypes.SubjectType> readSubjectsWithCount(string extraWhere = "")
        {
            Collection<SIRTypes.SubjectType> subjectList = new Collection<SIRTypes.SubjectType>();

            // Open Connection If Not yet Being Open
            if (conn.State != ConnectionState.Open)
            {
                conn.Open();
            }

            // Header
            string cmdString = "SELECT Subjects.Id, Subjects.Name, COUNT(Inspections.Id), Subjects.LastModified "
                             + " FROM Subjects LEFT JOIN Inspections ON Subjects.Id = Inspections.SubjectId ";

            // The condition is applied before grouping and both tables are in scope, so column
            // names shared by the two tables, such as Id, must be qualified.
            if (extraWhere != "")
            {
                cmdString += " WHERE " + extraWhere;
            }
            cmdString += " GROUP BY Subjects.Id, Subjects.Name, Subjects.LastModified ";
            cmdString += " ORDER BY Subjects.Name ";

            SQLiteCommand selectCmd = new SQLiteCommand(cmdString, conn, transaction);
            SQLiteDataReader readerCmd = selectCmd.ExecuteReader();

            while (readerCmd.Read())
            {
                // Worked example: a subject referenced by three inspections comes back with count
                // 3; one referenced by none comes back with 0.
                subjectList.Add(new SIRTypes.SubjectType(
                        Convert.ToInt32(readerCmd[0]),
                        readerCmd.GetString(1),
                        Convert.ToInt32(readerCmd[2]),
                        Convert.ToInt32(readerCmd[3])        // Last Modified
                    )
                )
                ;
            }
            readerCmd.Close();

            return subjectList;
        }

        /// <summary>
        /// Returns one subject by id, optionally narrowed by a raw SQL condition, or null when no
        /// row matches. Negative ids return null without touching the database.
        /// </summary>
        public static SIRTypes.SubjectType getSubject(int id, string extraWhere = "")
        {
            SIRTypes.SubjectType subject = null;

            // The guard also skips the connection check, so a negative id returns null even when
            // no database is connected.
            if (id >= 0)
            {
                // Open Connection If Not yet Being Open
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                // Header
                string cmdString = "SELECT Id, Name, LastModified   FROM Subjects "
                                 + " WHERE Id = " + id.ToString();

                if (extraWhere != "")
                {
                    cmdString += " AND " + extraWhere;
                }

                cmdString += " ORDER BY Name";

                SQLiteCommand selectCmd = new SQLiteCommand(cmdString, conn, transaction);
                SQLiteDataReader readerCmd = selectCmd.ExecuteReader();

                if (readerCmd.Read())
                {
                    subject = new SIRTypes.SubjectType(
                            Convert.ToInt32(readerCmd[0]),
                            readerCmd.GetString(1),
                            0,
                            Convert.ToInt32(readerCmd[2])        // Last Modified
                        );
                }
                readerCmd.Close();
            }
            return subject;
        }

        /// <summary>
        /// Inserts a subject and returns its new id and stamp. The stamp is set before the insert,
        /// so it is defined even on failure, and id stays 0 unless the insert succeeds. The work
        /// commits unless a batch is open; any failure rolls back the shared transaction.
        /// </summary>
        public static SIRTypes.RecordUpdateStateType insertSubject(string name, out int id, out int lastModified)
        {
            lastModified = EpochNow();
            id = 0;

            try
            {
                // Open Connection If Not yet Being Open
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                // Transaction 
                if (transaction == null || transaction.Connection == null)
                {
                    transaction = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                }

                SQLiteCommand insertCmd = new SQLiteCommand(
                    "INSERT INTO Subjects (Name, LastModified) VALUES (@name, "
                    + lastModified.ToString() + ")"
                    , conn, transaction);
                addTextParameter(insertCmd, "@name", name);

                if (insertCmd.ExecuteNonQuery() == 1)
                {
                    // sqlite_sequence holds the highest id issued for each AUTOINCREMENT table;
                    // read on this connection right after a successful insert, it equals the id
                    // just assigned. The same command object is reused with new text, keeping its
                    // transaction.
                    insertCmd.CommandText = "Select seq from sqlite_sequence where name=\"Subjects\"";
                    id = Convert.ToInt32(insertCmd.ExecuteScalar());

                    insertAuditTrail("Insert Subject: " + name);
                    if (!collectiveTransactionOpen && transaction != null && transaction.Connection != null)
                    {
                        commitTransaction();
                    }
                    return SIRTypes.RecordUpdateStateType.Successful;
                }
                else
                {
                    if (transaction != null && transaction.Connection != null)
                    {
                        rollbackTransaction();
                    }
                    return SIRTypes.RecordUpdateStateType.Unsuccessful;
                }
            }
            catch (Exception exc)
            {
                if (transaction != null && transaction.Connection != null)
                {
                    rollbackTransaction();
                }
                if (exc.Message.Contains("duplicate values"))
                {
                    return SIRTypes.RecordUpdateStateType.RecordAlreadyExists;
                }
                else
                {
                    return SIRTypes.RecordUpdateStateType.Unsuccessful;
                }
            }
        }

        /// <summary>
        /// Renames a subject, guarded by its id and the caller's LastModified; the new stamp is
        /// returned through the out parameter, which is set even if the update fails. No
        /// transaction is opened or committed here.
        /// </summary>
        public static SIRTypes.RecordUpdateStateType updateSubject(SIRTypes.SubjectType subject, out int lastModified)
        {
            lastModified = EpochNow();
            try
            {
                // Open Connection If Not yet Being Open
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                SQLiteCommand updateCmd = new SQLiteCommand(
                                "UPDATE Subjects    SET Name = @name     "
                                + ", LastModified = " + lastModified.ToString()
                                + " WHERE Id = " + subject.Id.ToString()
                                + "   AND LastModified = " + subject.LastModified.ToString()
                                , conn, transaction);
                addTextParameter(updateCmd, "@name", subject.Name);

                if (updateCmd.ExecuteNonQuery() == 0)
                {
                    return SIRTypes.RecordUpdateStateType.UpdatedByOtherUser;
                }

                insertAuditTrail("Update Subject: " + subject.Name);

                return SIRTypes.RecordUpdateStateType.Successful;
            }
            catch (Exception exc)
            {
                if (exc.Message.Contains("duplicate values"))
                {
                    return SIRTypes.RecordUpdateStateType.RecordAlreadyExists;
                }
                else
                {
                    return SIRTypes.RecordUpdateStateType.Unsuccessful;
                }
            }
        }


        /// <summary>
        /// Reports whether any inspection points at the subject. When one does, the explanation is
        /// stored as application message "27" for getLastErrorMessage.
        /// </summary>
        public static bool subjectIsUsed(int id)
        {
            bool used = false;

            try
            {
                // Open Connection If Not yet Being Open
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                SQLiteCommand cmd = new SQLiteCommand(
                                "SELECT SubjectId   FROM Inspections"
                                + " WHERE SubjectId = " + id.ToString(), conn, transaction);

                SQLiteDataReader reader = cmd.ExecuteReader();

                if (reader.Read())
                {
                    lastErrorMessage = Utils.AppMessage("27");
                    used = true;
                }

                reader.Close();

                return used;
            }
            catch (Exception)
            {
                // A query failure is reported as "used", with the generic message "4", so callers
                // that delete only unused subjects refuse the delete rather than risk it.
                lastErrorMessage = Utils.AppMessage("4");
                return true;
            }
        }

        /// <summary>
        /// Deletes a subject only when no inspection uses it and the caller's LastModified still
        /// matches. The usage check runs first, so CannotDelete is returned before any row is
        /// touched, and getLastErrorMessage then explains why.
        /// </summary>
        public static SIRTypes.RecordUpdateStateType deleteSubject(SIRTypes.SubjectType subject)
        {
            try
            {
                // Open Connection If Not yet Being Open
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                if (subjectIsUsed(subject.Id))
                {
                    return SIRTypes.RecordUpdateStateType.CannotDelete;
                }

                SQLiteCommand deleteCmd = new SQLiteCommand(
                    "DELETE FROM Subjects "
                    + " WHERE Id = " + subject.Id.ToString()
                    + " AND LastModified = " + subject.LastModified.ToString(), conn, transaction);

                if (deleteCmd.ExecuteNonQuery() == 0)
                {
                    return SIRTypes.RecordUpdateStateType.UpdatedByOtherUser;
                }

                insertAuditTrail("Delete Subject: " + subject.Name);

                return SIRTypes.RecordUpdateStateType.Successful;
            }
            catch (Exception)
            {
                return SIRTypes.RecordUpdateStateType.Unsuccessful;
            }
        }


        /// <summary>
        /// Deletes every subject, but only while the Inspections table is completely empty; any
        /// inspection at all, whatever subject it uses, gives CannotDelete. No stamp is checked,
        /// and the delete joins whatever transaction is current.
        /// </summary>
        public static SIRTypes.RecordUpdateStateType deleteAllSubjects()
        {
            try
            {
                // Open Connection If Not yet Being Open
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                if (countInspections() > 0)
                {
                    return SIRTypes.RecordUpdateStateType.CannotDelete;
                }

                SQLiteCommand deleteCmd = new SQLiteCommand(
                    "DELETE FROM Subjects ", conn, transaction);

                deleteCmd.ExecuteNonQuery();

                insertAuditTrail("Delete All Subjects");

                return SIRTypes.RecordUpdateStateType.Successful;
            }

            catch (Exception)
            {
                return SIRTypes.RecordUpdateStateType.Unsuccessful;
            }
        }

        #endregion Subject

        #region ActionBy

        /// <summary>
        /// Returns ActionBy rows with an optional raw condition. Unlike readInspections, orderBy is
        /// appended as written, so a non-empty value must include the ORDER BY keywords, for
        /// example "ORDER BY Id DESC"; an empty value sorts by Name.
        /// </summary>
        public static Collection<SIRTypes.ActionByType> readActionBy(string extraWhere = "", string orderBy = "")
        {
            Collection<SIRTypes.ActionByType> actionByList = new Collection<SIRTypes.ActionByType>();

            // Open Connection If Not yet Being Open
            if (conn.State != ConnectionState.Open)
            {
                conn.Open();
            }

            // Header
            string cmdString = "SELECT Id, Name, LastModified   FROM ActionBy ";

            if (extraWhere != "")
            {
                cmdString += " WHERE " + extraWhere;
            }

            if (orderBy == "")
            {
                cmdString += " ORDER BY Name";
            }
            else
            {
                cmdString += " " + orderBy;
            }

            SQLiteCommand selectCmd = new SQLiteCommand(cmdString, conn, transaction);
            SQLiteDataReader readerCmd = selectCmd.ExecuteReader();

            while (readerCmd.Read())
            {
                actionByList.Add(new SIRTypes.ActionByType(
                        Convert.ToInt32(readerCmd[0]),
                        readerCmd.GetString(1),
                        Convert.ToInt32(readerCmd[2])        // Last Modified
                    )
                )
                ;
            }
            readerCmd.Close();

            return actionByList;
        }

        /// <summary>
        /// Returns one ActionBy row by id, optionally narrowed by a raw condition, or null when
        /// nothing matches or the id is negative.
        /// </summary>
        public static SIRTypes.ActionByType getActionBy(int id, string extraWhere = "")
        {
            SIRTypes.ActionByType actionBy = null;

            if (id >= 0)
            {
                // Open Connection If Not yet Being Open
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                // Header
                string cmdString = "SELECT Id, Name, LastModified   FROM ActionBy "
                                 + " WHERE Id = " + id.ToString();

                if (extraWhere != "")
                {
                    cmdString += " AND " + extraWhere;
                }

                cmdString += " ORDER BY Name";

                SQLiteCommand selectCmd = new SQLiteCommand(cmdString, conn, transaction);
                SQLiteDataReader readerCmd = selectCmd.ExecuteReader();

                if (readerCmd.Read())
                {
                    actionBy = new SIRTypes.ActionByType(
                            Convert.ToInt32(readerCmd[0]),
                            readerCmd.GetString(1),
                            Convert.ToInt32(readerCmd[2])        // Last Modified
                        );
                }
                readerCmd.Close();
            }

            return actionBy;
        }

        /// <summary>
        /// Inserts an action-by name and returns its id and stamp, in the same way as
        /// insertSubject: stamp assigned up front, id read from sqlite_sequence after exactly one
        /// row is inserted, commit unless a batch is open, rollback on any failure.
        /// </summary>
        public static SIRTypes.RecordUpdateStateType insertActionBy(string name, out int id, out int lastModified)
        {
            lastModified = EpochNow();
            id = 0;

            try
            {
                // Open Connection If Not yet Being Open
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                // Transaction 
                if (transaction == null || transaction.Connection == null)
                {
                    transaction = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                }

                SQLiteCommand insertCmd = new SQLiteCommand(
                    "INSERT INTO ActionBy (Name, LastModified) VALUES (@name, "
                    + lastModified.ToString() + ")"
                    , conn, transaction);
                addTextParameter(insertCmd, "@name", name);

                if (insertCmd.ExecuteNonQuery() == 1)
                {
                    // The table name in the lookup must match the insert's target table, otherwise
                    // another table's counter is returned as the new id.
                    insertCmd.CommandText = "Select seq from sqlite_sequence where name=\"ActionBy\"";
                    id = Convert.ToInt32(insertCmd.ExecuteScalar());

                    insertAuditTrail("Insert Action By: " + name);
                    if (!collectiveTransactionOpen && transaction != null && transaction.Connection != null)
                    {
                        commitTransaction();
                    }

                    return SIRTypes.RecordUpdateStateType.Successful;
                }
                else
                {
                    if (transaction != null && transaction.Connection != null)
                    {
                        rollbackTransaction();
                    }
                    return SIRTypes.RecordUpdateStateType.Unsuccessful;
                }
            }
            catch (Exception exc)
            {
                if (transaction != null && transaction.Connection != null)
                {
                    rollbackTransaction();
                }

                if (exc.Message.Contains("duplicate values"))
                {
                    return SIRTypes.RecordUpdateStateType.RecordAlreadyExists;
                }
                else
                {
                    return SIRTypes.RecordUpdateStateType.Unsuccessful;
                }
            }
        }

        /// <summary>
        /// Renames an action-by entry under the same id-plus-stamp guard as updateSubject; the out
        /// stamp is assigned even when the update fails.
        /// </summary>
        public static SIRTypes.RecordUpdateStateType updateActionBy(SIRTypes.ActionByType actionBy, out int lastModified)
        {
            lastModified = EpochNow();
            try
            {
                // Open Connection If Not yet Being Open
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                SQLiteCommand updateCmd = new SQLiteCommand(
                                "UPDATE ActionBy    SET Name = @name     "
                                + ", LastModified = " + lastModified.ToString()
                                + " WHERE Id = " + actionBy.Id.ToString()
                                + "   AND LastModified = " + actionBy.LastModified.ToString()
                                , conn, transaction);
                addTextParameter(updateCmd, "@name", actionBy.Name);

                if (updateCmd.ExecuteNonQuery() == 0)
                {
                    return SIRTypes.RecordUpdateStateType.UpdatedByOtherUser;
                }

                insertAuditTrail("Update ActionBy: " + actionBy.Name);

                return SIRTypes.RecordUpdateStateType.Successful;
            }
            catch (Exception exc)
            {
                if (exc.Message.Contains("duplicate values"))
                {
                    return SIRTypes.RecordUpdateStateType.RecordAlreadyExists;
                }
                else
                {
                    return SIRTypes.RecordUpdateStateType.Unsuccessful;
                }
            }
        }


        /// <summary>
        /// Reports whether any inspection points at this action-by entry, storing message "32" when
        /// it does; a query failure counts as used, with message "4".
        /// </summary>
        public static bool actionByIsUsed(int id)
        {
            bool used = false;

            try
            {
                // Open Connection If Not yet Being Open
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                SQLiteCommand cmd = new SQLiteCommand(
                                "SELECT ActionById   FROM Inspections"
                                + " WHERE ActionById = " + id.ToString(), conn, transaction);

                SQLiteDataReader reader = cmd.ExecuteReader();

                if (reader.Read())
                {
                    lastErrorMessage = Utils.AppMessage("32");
                    used = true;
                }

                reader.Close();

                return used;
            }
            catch (Exception)
            {
                lastErrorMessage = Utils.AppMessage("4");
                return true;
            }
        }

        /// <summary>
        /// Deletes an action-by entry only when no inspection references it and its stamp still
        /// matches; otherwise returns CannotDelete or UpdatedByOtherUser.
        /// </summary>
        public static SIRTypes.RecordUpdateStateType deleteActionBy(SIRTypes.ActionByType actionBy)
        {
            try
            {
                // Open Connection If Not yet Being Open
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                if (actionByIsUsed(actionBy.Id))
                {
                    return SIRTypes.RecordUpdateStateType.CannotDelete;
                }

                SQLiteCommand deleteCmd = new SQLiteCommand(
                    "DELETE FROM ActionBy "
                    + " WHERE Id = " + actionBy.Id.ToString()
                    + " AND LastModified = " + actionBy.LastModified.ToString(), conn, transaction);

                if (deleteCmd.ExecuteNonQuery() == 0)
                {
                    return SIRTypes.RecordUpdateStateType.UpdatedByOtherUser;
                }

                insertAuditTrail("Delete Action By: " + actionBy.Name);

                return SIRTypes.RecordUpdateStateType.Successful;
            }
            catch (Exception)
            {
                return SIRTypes.RecordUpdateStateType.Unsuccessful;
            }
        }

        #endregion ActionBy

        #region Reference

        /// <summary>
        /// Returns references ordered by code, with an optional raw condition. The stored file
        /// itself is not loaded, only its name; getReferenceAttachedFile fetches the bytes
        /// separately, which keeps list reads small.
        /// </summary>
        public static Collection<SIRTypes.ReferenceType> readReferences(string extraWhere = "")
        {
            Collection<SIRTypes.ReferenceType> referList = new Collection<SIRTypes.ReferenceType>();

            // Open Connection If Not yet Being Open
            if (conn.State != ConnectionState.Open)
            {
                conn.Open();
            }

            // Header
            string cmdString = "SELECT Id, ReferenceCode, Description, AttachedFileName, LastModified   FROM ReferenceIds ";

            if (extraWhere != "")
            {
                cmdString += " WHERE " + extraWhere;
            }

            cmdString += " ORDER BY ReferenceCode";

            SQLiteCommand selectCmd = new SQLiteCommand(cmdString, conn, transaction);
            SQLiteDataReader readerCmd = selectCmd.ExecuteReader();

            while (readerCmd.Read())
            {
                string descr = "";
                // Description and AttachedFileName may be NULL in the table; both become empty
                // strings here.
                if (readerCmd[2] != DBNull.Value)
                {
                    descr = readerCmd.GetString(2);
                }
                string attachFilename = "";
                if (readerCmd[3] != DBNull.Value)
                {
                    attachFilename = readerCmd.GetString(3);
                }
                // The last argument is left null because the file bytes are not part of this
                // query.
                referList.Add(new SIRTypes.ReferenceType(
                        Convert.ToInt32(readerCmd[0]),
                        readerCmd.GetString(1),
                        descr,
                        attachFilename,
                        Convert.ToInt32(readerCmd[4]),        // Last Modified
                        null
                    )
                )
                ;
            }
            readerCmd.Close();

            return referList;
        }

        /// <summary>
        /// Returns one reference by id, optionally narrowed by a raw condition, or null when
        /// nothing matches or the id is negative. As in the list read, file bytes are not loaded.
        /// </summary>
        public static SIRTypes.ReferenceType getReference(int id, string extraWhere = "")
        {
            SIRTypes.ReferenceType refer = null;

            if (id >= 0)
            {
                // Open Connection If Not yet Being Open
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                // Header
                string cmdString = "SELECT Id, ReferenceCode, Description, AttachedFileName, LastModified   FROM ReferenceIds "
                                 + " WHERE Id = " + id.ToString();

                if (extraWhere != "")
                {
                    cmdString += " AND " + extraWhere;
                }

                SQLiteCommand selectCmd = new SQLiteCommand(cmdString, conn, transaction);
                SQLiteDataReader readerCmd = selectCmd.ExecuteReader();

                if (readerCmd.Read())
                {
                    string attachFilename = "";
                    // A NULL file name becomes an empty string, the same value a cleared
                    // attachment holds.
                    if (!readerCmd.IsDBNull(3))
                    {
                        attachFilename = readerCmd.GetString(3);
                    }
                    refer = new SIRTypes.ReferenceType(
                            Convert.ToInt32(readerCmd[0]),
                            readerCmd.GetString(1),
                            readerCmd.GetString(2),
                            attachFilename,
                            Convert.ToInt32(readerCmd[4]),        // Last Modified
                            null
                        );
                }
                readerCmd.Close();
            }
            return refer;
        }

        /// <summary>
        /// Inserts a reference code and description without an attachment and returns the new id
        /// and stamp, following the same transaction and sqlite_sequence steps as insertSubject.
        /// </summary>
        public static SIRTypes.RecordUpdateStateType insertReference(string referenceCode, string description, out int id, out int lastModified)
        {
            lastModified = EpochNow();
            id = 0;

            try
            {
                // Open Connection If Not yet Being Open
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                // Transaction 
                if (transaction == null || transaction.Connection == null)
                {
                    transaction = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                }

                SQLiteCommand insertCmd = new SQLiteCommand(
                    "INSERT INTO ReferenceIds (ReferenceCode, Description, LastModified) VALUES ("
                    + "@referenceCode, @description, " + lastModified.ToString() + ")"
                    , conn, transaction);
                addTextParameter(insertCmd, "@referenceCode", referenceCode);
                addTextParameter(insertCmd, "@description", description);

                if (insertCmd.ExecuteNonQuery() == 1)
                {
                    insertCmd.CommandText = "Select seq from sqlite_sequence where name=\"ReferenceIds\"";
                    id = Convert.ToInt32(insertCmd.ExecuteScalar());

                    insertAuditTrail("Insert Reference: " + referenceCode);
                    if (!collectiveTransactionOpen && transaction != null && transaction.Connection != null)
                    {
                        commitTransaction();
                    }
                    return SIRTypes.RecordUpdateStateType.Successful;
                }
                else
                {
                    if (transaction != null && transaction.Connection != null)
                    {
                        rollbackTransaction();
                    }
                    return SIRTypes.RecordUpdateStateType.Unsuccessful;
                }
            }
            catch (Exception exc)
            {
                if (transaction != null && transaction.Connection != null)
                {
                    rollbackTransaction();
                }
                if (exc.Message.Contains("duplicate values"))
                {
                    return SIRTypes.RecordUpdateStateType.RecordAlreadyExists;
                }
                else
                {
                    return SIRTypes.RecordUpdateStateType.Unsuccessful;
                }
            }
        }

        /// <summary>
        /// Changes a reference's code and description under the id-plus-stamp guard. The attachment
        /// columns are untouched; the out stamp is assigned even when the update fails.
        /// </summary>
        public static SIRTypes.RecordUpdateStateType updateReference(SIRTypes.ReferenceType reference, out int lastModified)
        {
            lastModified = EpochNow();
            try
            {
                // Open Connection If Not yet Being Open
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                SQLiteCommand updateCmd = new SQLiteCommand(
                                "UPDATE ReferenceIds    SET ReferenceCode = @referenceCode     "
                                + ", Description = @description     "
                                + ", LastModified = " + lastModified.ToString()
                                + " WHERE Id = " + reference.Id.ToString()
                                + "   AND LastModified = " + reference.LastModified.ToString()
                                , conn, transaction);
                addTextParameter(updateCmd, "@referenceCode", reference.ReferenceCode);
                addTextParameter(updateCmd, "@description", reference.Description);

                if (updateCmd.ExecuteNonQuery() == 0)
                {
                    return SIRTypes.RecordUpdateStateType.UpdatedByOtherUser;
                }

                insertAuditTrail("Update Reference: " + reference.ReferenceCode);

                return SIRTypes.RecordUpdateStateType.Successful;
            }
            catch (Exception exc)
            {
                if (exc.Message.Contains("duplicate values"))
                {
                    return SIRTypes.RecordUpdateStateType.RecordAlreadyExists;
                }
                else
                {
                    return SIRTypes.RecordUpdateStateType.Unsuccessful;
                }
            }
        }


        /// <summary>
        /// Reports whether any inspection links to the reference through InspectionReferences,
        /// storing message "37" when it does; a query failure counts as used, with message "4".
        /// </summary>
        public static bool referenceIsUsed(int id)
        {
            bool used = false;

            try
            {
                // Open Connection If Not yet Being Open
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                SQLiteCommand cmd = new SQLiteCommand(
                                "SELECT Id  FROM InspectionReferences "
                                + " WHERE ReferenceId = " + id.ToString(), conn, transaction);

                SQLiteDataReader reader = cmd.ExecuteReader();

                if (reader.Read())
                {
                    lastErrorMessage = Utils.AppMessage("37");
                    used = true;
                }

                reader.Close();

                return used;
            }
            catch (Exception)
            {
                lastErrorMessage = Utils.AppMessage("4");
                return true;
            }
        }

        /// <summary>
        /// Deletes a reference only when no inspection links to it and its stamp still matches;
        /// otherwise returns CannotDelete or UpdatedByOtherUser.
        /// </summary>
        public static SIRTypes.RecordUpdateStateType deleteReference(SIRTypes.ReferenceType reference)
        {
            try
            {
                // Open Connection If Not yet Being Open
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                if (referenceIsUsed(reference.Id))
                {
                    return SIRTypes.RecordUpdateStateType.CannotDelete;
                }

                SQLiteCommand deleteCmd = new SQLiteCommand(
                    "DELETE FROM ReferenceIds "
                    + " WHERE Id = " + reference.Id.ToString()
                    + " AND LastModified = " + reference.LastModified.ToString(), conn, transaction);

                if (deleteCmd.ExecuteNonQuery() == 0)
                {
                    return SIRTypes.RecordUpdateStateType.UpdatedByOtherUser;
                }

                insertAuditTrail("Delete Reference: " + reference.ReferenceCode);

                return SIRTypes.RecordUpdateStateType.Successful;
            }
            catch (Exception)
            {
                return SIRTypes.RecordUpdateStateType.Unsuccessful;
            }
        }

        /// <summary>
        /// Returns the stored file name and bytes of a reference's attachment, or null when no
        /// database is connected, the reference does not exist, or no file is stored.
        /// </summary>
        public static SIRTypes.AttachedFileType getReferenceAttachedFile(int refId)
        {
            SIRTypes.AttachedFileType attachFile = null;

            // This method alone checks for a connection first, so it returns null instead of
            // failing when called with no database open.
            if (!isConnectedToDB())
            {
                return attachFile;
            }

            // Open Connection If Not yet Being Open
            if (conn.State != ConnectionState.Open)
            {
                conn.Open();
            }

            SQLiteCommand selectCmd = new SQLiteCommand(
                            "SELECT AttachedFileName   FROM ReferenceIds "
                            + " WHERE Id = " + refId.ToString(), conn, transaction);
            SQLiteDataReader reader = selectCmd.ExecuteReader();
            if (reader.Read())
            {
                // Read the file from DB
                SQLiteCommand cmd = new SQLiteCommand(
                                "SELECT AttachedFile   FROM ReferenceIds "
                                + " WHERE Id = " + refId.ToString(), conn, transaction);

                // The bytes are fetched by a second command while the first reader is still open;
                // ExecuteScalar yields DBNull.Value for a NULL column, which is excluded before
                // the cast to byte[].
                object o = cmd.ExecuteScalar();
                if (o != null && o.GetType() != typeof(System.DBNull))
                {
                    byte[] bytes = (byte[])o;
                    attachFile = new SIRTypes.AttachedFileType(reader.GetString(0), bytes);
                }
            }
            reader.Close();
            return attachFile;
        }

        /// <summary>
        /// Stores an attachment's name and bytes on a reference, matched by id only. LastModified
        /// is neither checked nor changed, so a copy of the reference held elsewhere keeps a valid
        /// stamp for updateReference. Commits unless a batch is open.
        /// </summary>
        public static SIRTypes.RecordUpdateStateType updateReferenceAttachedFile(SIRTypes.ReferenceType refer)
        {
            int currEpoch = EpochNow();

            try
            {
                // Open Connection If Not yet Being Open
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                // Transaction 
                if (transaction == null || transaction.Connection == null)
                {
                    transaction = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                }

                SQLiteCommand updateCmd = new SQLiteCommand(
                    "UPDATE ReferenceIds    SET AttachedFileName = @fileName     "
                    + ", AttachedFile = @file"
                     + " WHERE Id = " + refer.Id.ToString()
                    , conn, transaction);
                updateCmd.Prepare();
                addTextParameter(updateCmd, "@fileName", refer.AttachedFileName);
                // The binary parameter is bound only when there are bytes to store.
                if (refer.AttachedFile != null)
                {
                    updateCmd.Parameters.Add("@file", DbType.Binary).Value = refer.AttachedFile;
                }
                updateCmd.ExecuteNonQuery();

                insertAuditTrail("Attached file " + refer.AttachedFileName + " to Reference " + refer.ReferenceCode);

                if (!collectiveTransactionOpen && transaction != null && transaction.Connection != null)
                {
                    commitTransaction();
                }
                return SIRTypes.RecordUpdateStateType.Successful;
            }
            catch (Exception exc)
            {
                if (transaction != null && transaction.Connection != null)
                {
                    rollbackTransaction();
                }
                if (exc.Message.Contains("duplicate values"))
                {
                    return SIRTypes.RecordUpdateStateType.RecordAlreadyExists;
                }
                else
                {
                    return SIRTypes.RecordUpdateStateType.Unsuccessful;
                }
            }
        }

        /// <summary>
        /// Clears a reference's attachment name and bytes, matched by id only, and advances
        /// LastModified. On success the caller's object, passed by ref, receives the new stamp so
        /// later updates through it still pass the optimistic check.
        /// </summary>
        public static SIRTypes.RecordUpdateStateType deleteReferenceAttachedFile(ref SIRTypes.ReferenceType refer)
        {
            int currEpoch = EpochNow();

            try
            {
                // Open Connection If Not yet Being Open
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                // Transaction 
                if (transaction == null || transaction.Connection == null)
                {
                    transaction = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                }

                SQLiteCommand updateCmd = new SQLiteCommand(
                    "UPDATE ReferenceIds    SET AttachedFileName = \"\"     "
                    + ", AttachedFile = null"
                     + ", LastModified = " + currEpoch.ToString()
                     + " WHERE Id = " + refer.Id.ToString()
                    , conn, transaction);
                // With no stamp in the WHERE clause, zero rows can only mean the id does not
                // exist, which is reported as Unsuccessful.
                if (updateCmd.ExecuteNonQuery() == 0)
                {
                    if (transaction != null && transaction.Connection != null)
                    {
                        rollbackTransaction();
                    }
                    return SIRTypes.RecordUpdateStateType.Unsuccessful;
                }

                insertAuditTrail("Removed attached file " + refer.AttachedFileName + " from Reference " + refer.ReferenceCode);

                if (!collectiveTransactionOpen && transaction != null && transaction.Connection != null)
                {
                    commitTransaction();
                }
                // The stamp is copied back only after the commit step, so a failed call leaves the
                // caller's stamp as it was.
                refer.LastModified = currEpoch;
                return SIRTypes.RecordUpdateStateType.Successful;
            }
            catch (Exception exc)
            {
                if (transaction != null && transaction.Connection != null)
                {
                    rollbackTransaction();
                }
                if (exc.Message.Contains("duplicate values"))
                {
                    return SIRTypes.RecordUpdateStateType.RecordAlreadyExists;
                }
                else
                {
                    return SIRTypes.RecordUpdateStateType.Unsuccessful;
                }
            }
        }

        #endregion Reference

        #region Priority

        /// <summary>
        /// Returns priorities ordered by display order, with an optional raw condition. The stored
        /// BackColor integer is decoded into a Color, a NULL display order becomes -99 and a NULL
        /// critical flag becomes false.
        /// </summary>
        public static Collection<SIRTypes.PriorityType> readPriorities(string extraWhere = "")
        {
            Collection<SIRTypes.PriorityType> priorityList = new Collection<SIRTypes.PriorityType>();

            // Open Connection If Not yet Being Open
            if (conn.State != ConnectionState.Open)
            {
                conn.Open();
            }

            // Header
            string cmdString = "SELECT Id, PriorityCode, DisplayOrder, BackColor, PriorityCritical, LastModified   FROM Priorities ";

            if (extraWhere != "")
            {
                cmdString += " WHERE " + extraWhere;
            }

            cmdString += " ORDER BY DisplayOrder";

            SQLiteCommand selectCmd = new SQLiteCommand(cmdString, conn, transaction);
            SQLiteDataReader readerCmd = selectCmd.ExecuteReader();

            while (readerCmd.Read())
            {
                // -99 stands for "no display order"; updatePriority writes it back as NULL, so the
                // value round-trips.
                int displayOrder = -99;
                if (!readerCmd.IsDBNull(2))
                {
                    displayOrder = Convert.ToInt32(readerCmd[2]);
                }
                // BackColor is stored with red in the lowest byte and blue in the highest. Worked
                // example: stored 255 gives hex "FF", padded to "0000FF", so red = 0xFF, green =
                // 0, blue = 0, which is pure red. Stored 65535 gives "00FFFF", which decodes to
                // yellow.
                string fullhex = Convert.ToInt32(readerCmd[3]).ToString("X").PadLeft(6, '0');
                int Red = Convert.ToInt32(fullhex.Substring(4, 2), 16);
                int Green = Convert.ToInt32(fullhex.Substring(2, 2), 16);
                int Blue = Convert.ToInt32(fullhex.Substring(0, 2), 16);

                // The critical flag comes from a nullable column; NULL is read as false rather
                // than raising an error.
                priorityList.Add(new SIRTypes.PriorityType(
                        Convert.ToInt32(readerCmd[0]),
                        readerCmd.GetString(1),
                        displayOrder,
                        Color.FromArgb(Red, Green, Blue),
                        readerCmd[4] != DBNull.Value ? readerCmd.GetBoolean(4) : false,
                        Convert.ToInt32(readerCmd[5])        // Last Modified
                    )
                )
                ;
            }
            readerCmd.Close();

            return priorityList;
        }

        /// <summary>
        /// Returns one priority by id, decoding display order, colour and critical flag exactly as
        /// readPriorities does, or null when nothing matches or the id is negative.
        /// </summary>
        public static SIRTypes.PriorityType getPriority(int id, string extraWhere = "")
        {
            SIRTypes.PriorityType priority = null;

            if (id >= 0)
            {
                // Open Connection If Not yet Being Open
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                // Header
                string cmdString = "SELECT Id, PriorityCode, DisplayOrder, BackColor, PriorityCritical, LastModified   FROM Priorities "
                                 + " WHERE Id = " + id.ToString();

                if (extraWhere != "")
                {
                    cmdString += " AND " + extraWhere;
                }

                cmdString += " ORDER BY DisplayOrder";

                SQLiteCommand selectCmd = new SQLiteCommand(cmdString, conn, transaction);
                SQLiteDataReader readerCmd = selectCmd.ExecuteReader();

                if (readerCmd.Read())
                {
                    int displayOrder = -99;
                    if (!readerCmd.IsDBNull(2))
                    {
                        displayOrder = Convert.ToInt32(readerCmd[2]);
                    }
                    string fullhex = Convert.ToInt32(readerCmd[3]).ToString("X").PadLeft(6, '0');
                    int Red = Convert.ToInt32(fullhex.Substring(4, 2), 16);
                    int Green = Convert.ToInt32(fullhex.Substring(2, 2), 16);
                    int Blue = Convert.ToInt32(fullhex.Substring(0, 2), 16);

                    priority = new SIRTypes.PriorityType(
                           Convert.ToInt32(readerCmd[0]),
                           readerCmd.GetString(1),
                           displayOrder,
                            Color.FromArgb(Red, Green, Blue),
                            readerCmd[4] != DBNull.Value ? readerCmd.GetBoolean(4) : false,
                            Convert.ToInt32(readerCmd[5])        // Last Modified
                        );
                }
                readerCmd.Close();
            }
            return priority;
        }

        /// <summary>
        /// Inserts a priority and returns its id and stamp. The colour is encoded into the byte
        /// order readPriorities decodes, displayOrder is inserted as literal SQL text, and the new
        /// id comes from sqlite_sequence. Commits unless a batch is open; any failure rolls back.
        /// </summary>
        public static SIRTypes.RecordUpdateStateType insertPriority(string priorityCode, string displayOrder, Color backColor,
           bool priorityCritical, out int id, out int lastModified)
        {
            lastModified = EpochNow();
            id = 0;

            try
            {
                // Open Connection If Not yet Being Open
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                // Transaction 
                if (transaction == null || transaction.Connection == null)
                {
                    transaction = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                }

                int colNum = 0;
                // ToArgb includes the alpha byte, so an opaque colour gives eight hex digits:
                // Color.Red is "FFFF0000", and dropping the first two digits leaves "FF0000".
                string hex = backColor.ToArgb().ToString("X");
                if (hex.Length > 6)
                {
                    hex = hex.Substring(2).PadLeft(6, '0');
                }
                else
                {
                    hex = hex.PadLeft(6, '0');
                }
                // The red and blue pairs are swapped so red ends up in the low byte: "FF0000"
                // becomes "0000FF", which parses to 255, and Color.Yellow's "FFFF00" becomes
                // "00FFFF", which parses to 65535.
                hex = hex.Substring(4, 2) + hex.Substring(2, 2) + hex.Substring(0, 2);
                if (!Int32.TryParse(hex, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out colNum))
                {
                    if (transaction != null && transaction.Connection != null)
                    {
                        rollbackTransaction();
                    }
                    return SIRTypes.RecordUpdateStateType.Unsuccessful;
                }

                // displayOrder is a string placed directly in the statement, so it must already be
                // a valid SQL number, such as the "1", "2" and "3" CreateDB passes.
                SQLiteCommand insertCmd = new SQLiteCommand(
                    "INSERT INTO Priorities (PriorityCode, DisplayOrder, BackColor, PriorityCritical, LastModified) VALUES ("
                    + "@priorityCode, " + displayOrder + ", " + colNum.ToString()
                    + ", " + priorityCritical.ToString() 
                    + "," + lastModified.ToString() + ")"
                    , conn, transaction);
                addTextParameter(insertCmd, "@priorityCode", priorityCode);

                if (insertCmd.ExecuteNonQuery() == 1)
                {
                    insertCmd.CommandText = "Select seq from sqlite_sequence where name=\"Priorities\"";
                    id = Convert.ToInt32(insertCmd.ExecuteScalar());

                    insertAuditTrail("Insert Priority: " + priorityCode);
                    if (!collectiveTransactionOpen && transaction != null && transaction.Connection != null)
                    {
                        commitTransaction();
                    }
                    return SIRTypes.RecordUpdateStateType.Successful;
                }
                else
                {
                    if (transaction != null && transaction.Connection != null)
                    {
                        rollbackTransaction();
                    }
                    return SIRTypes.RecordUpdateStateType.Unsuccessful;
                }
            }
            catch (Exception exc)
            {
                if (transaction != null && transaction.Connection != null)
                {
                    rollbackTransaction();
                }
                if (exc.Message.Contains("duplicate values"))
                {
                    return SIRTypes.RecordUpdateStateType.RecordAlreadyExists;
                }
                else
                {
                    return SIRTypes.RecordUpdateStateType.Unsuccessful;
                }
            }
        }

        /// <summary>
        /// Rewrites a priority's code, display order, colour and critical flag under the
        /// id-plus-stamp guard, encoding the colour the same way insertPriority does. The out stamp
        /// is assigned even on failure, and no transaction is opened or committed here.
        /// </summary>
        public static SIRTypes.RecordUpdateStateType updatePriority(SIRTypes.PriorityType priority, out int lastModified)
        {
            lastModified = EpochNow();
            try
            {
                // Open Connection If Not yet Being Open
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                int colNum = 0;
                string hex = priority.BackColor.ToArgb().ToString("X");
                if (hex.Length > 6)
                {
                    hex = hex.Substring(2).PadLeft(6, '0');
                }
                else
                {
                    hex = hex.PadLeft(6, '0');
                }
                hex = hex.Substring(4, 2) + hex.Substring(2, 2) + hex.Substring(0, 2);
                if (!Int32.TryParse(hex, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out colNum))
                {
                    if (transaction != null && transaction.Connection != null)
                    {
                        rollbackTransaction();
                    }
                    return SIRTypes.RecordUpdateStateType.Unsuccessful;
                }

                // A display order of -99, the value readPriorities uses for NULL, is written back
                // as NULL.
                SQLiteCommand updateCmd = new SQLiteCommand(
                                "UPDATE Priorities    SET PriorityCode = @priorityCode     "
                                + ", DisplayOrder = " + (priority.DisplayOrder == -99 ? "null" : priority.DisplayOrder.ToString()) + "    "
                                + ", BackColor = " + colNum.ToString() + "    "
                                + ", PriorityCritical = " + priority.PriorityCritical.ToString() + "    "
                                + ", LastModified = " + lastModified.ToString()
                                + " WHERE Id = " + priority.Id.ToString()
                                + "   AND LastModified = " + priority.LastModified.ToString()
                                , conn, transaction);
                addTextParameter(updateCmd, "@priorityCode", priority.PriorityCode);

                if (updateCmd.ExecuteNonQuery() == 0)
                {
                    return SIRTypes.RecordUpdateStateType.UpdatedByOtherUser;
                }

                insertAuditTrail("Update Priority: " + priority.PriorityCode);

                return SIRTypes.RecordUpdateStateType.Successful;
            }
            catch (Exception exc)
            {
                if (exc.Message.Contains("duplicate values"))
                {
                    return SIRTypes.RecordUpdateStateType.RecordAlreadyExists;
                }
                else
                {
                    return SIRTypes.RecordUpdateStateType.Unsuccessful;
                }
            }
        }


        /// <summary>
        /// Reports whether any inspection uses the priority, storing message "42" when it does; a
        /// query failure counts as used, with message "4".
        /// </summary>
        public static bool priorityIsUsed(int id)
        {
            bool used = false;

            try
            {
                // Open Connection If Not yet Being Open
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                SQLiteCommand cmd = new SQLiteCommand(
                                "SELECT PriorityId   FROM Inspections"
                                + " WHERE priorityId = " + id.ToString(), conn, transaction);

                SQLiteDataReader reader = cmd.ExecuteReader();

                if (reader.Read())
                {
                    lastErrorMessage = Utils.AppMessage("42");
                    used = true;
                }

                reader.Close();

                return used;
            }
            catch (Exception)
            {
                lastErrorMessage = Utils.AppMessage("4");
                return true;
            }
        }

        /// <summary>
        /// Deletes a priority only when no inspection uses it and its stamp still matches;
        /// otherwise returns CannotDelete or UpdatedByOtherUser.
        /// </summary>
        public static SIRTypes.RecordUpdateStateType deletePriority(SIRTypes.PriorityType priority)
        {
            try
            {
                // Open Connection If Not yet Being Open
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                if (priorityIsUsed(priority.Id))
                {
                    return SIRTypes.RecordUpdateStateType.CannotDelete;
                }

                SQLiteCommand deleteCmd = new SQLiteCommand(
                    "DELETE FROM Priorities "
                    + " WHERE Id = " + priority.Id.ToString()
                    + " AND LastModified = " + priority.LastModified.ToString(), conn, transaction);

                if (deleteCmd.ExecuteNonQuery() == 0)
                {
                    return SIRTypes.RecordUpdateStateType.UpdatedByOtherUser;
                }

                insertAuditTrail("Delete Priority: " + priority.PriorityCode);

                return SIRTypes.RecordUpdateStateType.Successful;
            }
            catch (Exception)
            {
                return SIRTypes.RecordUpdateStateType.Unsuccessful;
            }
        }

        #endregion Priority

        #region Inspection

        /// <summary>
        /// Returns inspections with an optional raw condition and an ORDER BY list, defaulting to
        /// date and then number. The LEFT JOIN on Priorities supplies the critical flag, which is
        /// false when the priority is missing. With includePhoto set, each photo is loaded by an
        /// extra query per row.
        /// </summary>
        public static Collection<SIRTypes.InspectionType> readInspections(bool includePhoto, string extraWhere = "", string orderBy = "InspectionDate, InspectionNumber")
        {
            Collection<SIRTypes.InspectionType> reportList = new Collection<SIRTypes.InspectionType>();

            // Open Connection If Not yet Being Open
            if (conn.State != ConnectionState.Open)
            {
                conn.Open();
            }

            // Header
            string cmdString = "SELECT Inspections.Id, InspectionDate, InspectionNumber, InspectionMonth, ReferenceNumber, Periodicity, SubjectId, Finding, " +
                            "       ActionById, PriorityId, PriorityCritical, InspectionStatus, PhotoFileName, Inspections.LastModified " +
                            "  FROM Inspections LEFT JOIN Priorities ON Priorities.Id = Inspections.PriorityId ";

            // Both tables are in scope, so conditions must qualify names they share, such as
            // Inspections.Id or Inspections.LastModified.
            if (extraWhere != "")
            {
                cmdString += " WHERE " + extraWhere;
            }
            // Unlike readActionBy, orderBy here is only the column list; the keywords are added,
            // so passing "ORDER BY …" would duplicate them.
            cmdString += " ORDER BY " + orderBy;

            SQLiteCommand selectCmd = new SQLiteCommand(cmdString, conn, transaction);
            SQLiteDataReader readerCmd = selectCmd.ExecuteReader();

            while (readerCmd.Read())
            {
                string photoFileName = "";
                // A NULL photo file name becomes an empty string.
                if (!readerCmd.IsDBNull(12))
                {
                    photoFileName = readerCmd.GetString(12);
                }
                // Fields are read by position, so this argument order must match the SELECT list;
                // the last two constructor arguments are left null, and the photo is attached
                // afterwards when requested.
                SIRTypes.InspectionType inspection = new SIRTypes.InspectionType(
                        Convert.ToInt32(readerCmd[0]),
                        Convert.ToInt32(readerCmd[1]),
                        Convert.ToInt32(readerCmd[2]),
                        Convert.ToInt32(readerCmd[3]),
                        readerCmd.GetString(4),
                        (SIRTypes.PeriodicityType)Convert.ToInt32(readerCmd[5]),
                        Convert.ToInt32(readerCmd[6]),
                        readerCmd.GetString(7),
                        Convert.ToInt32(readerCmd[8]),
                        Convert.ToInt32(readerCmd[9]),
                        readerCmd[10] != DBNull.Value ? readerCmd.GetBoolean(10) : false,
                        (SIRTypes.StatusType)Convert.ToInt32(readerCmd[11]),
                        photoFileName,
                        Convert.ToInt32(readerCmd[13]),        // Last Modified
                        null,
                        null
                    );


                // Photos are fetched one at a time while the main reader is still open, so a list
                // of n inspections runs n extra queries; a NULL photo leaves PhotoStream unset.
                if (includePhoto)
                {
                    // Read the file from DB
                    string photoCmdString = "SELECT Photo   FROM Inspections "
                                     + " WHERE Id = " + Convert.ToInt32(readerCmd[0]).ToString();
                    
                        SQLiteCommand photoCmd = new SQLiteCommand(photoCmdString, conn, transaction);

                    object o = photoCmd.ExecuteScalar();
                    if (o != null && o.GetType() != typeof(System.DBNull))
                    {
                        inspection.PhotoStream = new MemoryStream((byte[])o);
                    }
                }

                reportList.Add(inspection);
            }
            readerCmd.Close();

            return reportList;
        }

        /// <summary>
        /// Returns one inspection by id with its photo always loaded, or null when no row matches.
        /// Column handling is the same as in readInspections.
        /// </summary>
        public static SIRTypes.InspectionType getInspection(int id)
        {
            SIRTypes.InspectionType inspection = null;

            // Open Connection If Not yet Being Open
            if (conn.State != ConnectionState.Open)
            {
                conn.Open();
            }

            // Header
            string cmdString = "SELECT Inspections.Id, InspectionDate, InspectionNumber, InspectionMonth, ReferenceNumber, Periodicity, SubjectId, Finding, " +
                            "       ActionById, PriorityId, PriorityCritical, InspectionStatus, PhotoFileName, Inspections.LastModified " +
                            "  FROM Inspections LEFT JOIN Priorities ON Priorities.Id = Inspections.PriorityId " +
                            "  WHERE Inspections.Id = " + id.ToString();

            SQLiteCommand selectCmd = new SQLiteCommand(cmdString, conn, transaction);
            SQLiteDataReader readerCmd = selectCmd.ExecuteReader();

            if (readerCmd.Read())
            {
                string photoFileName = "";
                if (!readerCmd.IsDBNull(12))
                {
                    photoFileName = readerCmd.GetString(12);
                }
                inspection = new SIRTypes.InspectionType(
                        Convert.ToInt32(readerCmd[0]),
                        Convert.ToInt32(readerCmd[1]),
                        Convert.ToInt32(readerCmd[2]),
                        Convert.ToInt32(readerCmd[3]),
                        readerCmd.GetString(4),
                        (SIRTypes.PeriodicityType)Convert.ToInt32(readerCmd[5]),
                        Convert.ToInt32(readerCmd[6]),
                        readerCmd.GetString(7),
                        Convert.ToInt32(readerCmd[8]),
                        Convert.ToInt32(readerCmd[9]),
                        readerCmd[10] != DBNull.Value ? readerCmd.GetBoolean(10) : false,
                        (SIRTypes.StatusType)Convert.ToInt32(readerCmd[11]),
                        photoFileName,
                        Convert.ToInt32(readerCmd[13]),        // Last Modified
                        null,
                        null
                    );


                // Read the file from DB
                string photoCmdString = "SELECT Photo   FROM Inspections "
                                 + " WHERE Id = " + Convert.ToInt32(readerCmd[0]).ToString();
                // The photo is fetched only after a row was found, so a missing inspection never
                // triggers this query.
                SQLiteCommand photoCmd = new SQLiteCommand(photoCmdString, conn, transaction);

                object o = photoCmd.ExecuteScalar();
                if (o != null && o.GetType() != typeof(System.DBNull))
                {
                    inspection.PhotoStream = new MemoryStream((byte[])o);
                }
            }
            readerCmd.Close();

            return inspection;
        }

        /// <summary>
        /// Returns the stored photo bytes of one inspection wrapped in a MemoryStream, or null when
        /// the inspection does not exist or has no photo.
        /// </summary>
        public static MemoryStream getInspectionPhoto(int id)
        {
            MemoryStream photoStream = null;

            // Open Connection If Not yet Being Open
            if (conn.State != ConnectionState.Open)
            {
                conn.Open();
            }

            // Read the file from DB
            SQLiteCommand photoCmd = new SQLiteCommand(
                            "SELECT Photo   FROM Inspections "
                            + " WHERE Id = " + id.ToString(), conn, transaction);

            object o = photoCmd.ExecuteScalar();
            if (o != null && o.GetType() != typeof(System.DBNull))
            {
                photoStream = new MemoryStream((byte[])o);
            }

            return photoStream;
        }

        /// <summary>
        /// Inserts an inspection with its optional photo, then records its starting status in
        /// InspectionStatusPerMonth for its inspection month. On success the caller's object
        /// receives the new Id and LastModified. All steps share one transaction, committed unless
        /// a batch is open and rolled back on any failure.
        /// </summary>
        public static SIRTypes.RecordUpdateStateType insertInspection(ref SIRTypes.InspectionType inspection)
        {
            int epoch = EpochNow();

            try
            {
                // Open Connection If Not yet Being Open
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                // Transaction 
                if (transaction == null || transaction.Connection == null)
                {
                    transaction = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                }

                // Numeric fields and enum codes are written as literals; reference number, finding
                // and photo file name are bound as parameters.
                string cmdStr = "INSERT INTO Inspections (InspectionDate, InspectionNumber, InspectionMonth, " +
                        "ReferenceNumber, Periodicity, SubjectId, Finding, " +
                        "ActionById, PriorityId, InspectionStatus, PhotoFileName, LastModified, Photo) " +
                        "VALUES (" + inspection.InspectionDate.ToString() + ", "
                        + inspection.InspectionNumber.ToString() + ", "
                        + inspection.InspectionMonth.ToString() + ", "
                        + "@referenceNumber, " + ((int)inspection.Periodicity).ToString() + ", "
                        + inspection.SubjectId.ToString() + ", @finding, "
                        + inspection.ActionById.ToString() + ", " + inspection.PriorityId.ToString() + ", "
                        + ((int)inspection.InspectionStatus).ToString() + ", @photoFileName, "
                        + epoch.ToString() + ", ";

                // The @file placeholder is used only when there is a photo, so the binary
                // parameter bound below always matches the statement text; with no photo a literal
                // NULL is stored.
                if (inspection.Photo != null)
                {
                    cmdStr += "@file ";
                }
                else
                {
                    cmdStr += "null ";
                }
                cmdStr += ")";

                SQLiteCommand insertCmd = new SQLiteCommand(cmdStr, conn, transaction);
                addTextParameter(insertCmd, "@referenceNumber", inspection.ReferenceNumber);
                addTextParameter(insertCmd, "@finding", inspection.Finding);
                addTextParameter(insertCmd, "@photoFileName", inspection.PhotoFileName);
                if (inspection.Photo != null)
                {
                    // Whatever image Photo holds is redrawn into a Bitmap and re-encoded as JPEG,
                    // so the stored bytes are always JPEG regardless of the source format.
                    using (Bitmap bitmap = new Bitmap(inspection.Photo))
                    {
                        using (var stream = new MemoryStream())
                        {
                            bitmap.Save(stream, ImageFormat.Jpeg);
                            insertCmd.Parameters.Add("@file", System.Data.DbType.Binary).Value = stream.ToArray();
                        }
                    }
                }

                if (insertCmd.ExecuteNonQuery() == 1)
                {
                    // The new id is read before the status row is written, because that row refers
                    // to it.
                    insertCmd.CommandText = "Select seq from sqlite_sequence where name=\"Inspections\"";
                    inspection.Id = Convert.ToInt32(insertCmd.ExecuteScalar());
                    inspection.LastModified = epoch;

                    // The history starts with one row for the inspection month holding the initial
                    // status; later status changes in other months add further rows.
                    new SQLiteCommand(" INSERT INTO InspectionStatusPerMonth (InspectionId, UpdateMonth, InspectionStatus) " +
                                " VALUES (" + inspection.Id.ToString() + ", "
                                + inspection.InspectionMonth.ToString() + ", "
                                + ((int)inspection.InspectionStatus).ToString() + ") "
                                , conn, transaction).ExecuteNonQuery();

                    insertAuditTrail("Insert Inspection: " + inspection.ReferenceNumber);
                    if (!collectiveTransactionOpen && transaction != null && transaction.Connection != null)
                    {
                        commitTransaction();
                    }
                    return SIRTypes.RecordUpdateStateType.Successful;
                }
                else
                {
                    if (transaction != null && transaction.Connection != null)
                    {
                        rollbackTransaction();
                    }
                    return SIRTypes.RecordUpdateStateType.Unsuccessful;
                }
            }
            catch (Exception exc)
            {
                if (transaction != null && transaction.Connection != null)
                {
                    rollbackTransaction();
                }
                if (exc.Message.Contains("duplicate values"))
                {
                    return SIRTypes.RecordUpdateStateType.RecordAlreadyExists;
                }
                else
                {
                    return SIRTypes.RecordUpdateStateType.Unsuccessful;
                }
            }
        }

        /// <summary>
        /// Rewrites an inspection's editable fields under the id-plus-stamp guard and updates its
        /// status history for its inspection month. InspectionDate, InspectionMonth and Periodicity
        /// are not part of the SET list and keep their stored values. On success the caller's
        /// object receives the new stamp.
        /// </summary>
        public static SIRTypes.RecordUpdateStateType updateInspection(ref SIRTypes.InspectionType inspection, bool updatePhoto)
        {
            int epoch = EpochNow();
            try
            {
                // Open Connection If Not yet Being Open
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }
                // Transaction 
                if (transaction == null || transaction.Connection == null)
                {
                    transaction = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                }

                // The stamp in the SET list is the new one, while the WHERE clause below uses the
                // caller's old one; that pairing is what makes a concurrent edit fail with zero
                // rows.
                string cmdStr = "UPDATE Inspections    SET InspectionNumber = " + inspection.InspectionNumber.ToString() + "     "
                                + ", ReferenceNumber = @referenceNumber     "
                                + ", SubjectId = " + inspection.SubjectId.ToString() + "     "
                                + ", Finding = @finding     "
                                + ", ActionById = " + inspection.ActionById.ToString() + "     "
                                + ", PriorityId = " + inspection.PriorityId.ToString() + "     "
                                + ", InspectionStatus = " + ((int)inspection.InspectionStatus).ToString() + "     "
                                + ", LastModified = " + epoch.ToString() + "     "
                                + ", PhotoFileName = @photoFileName";
                // With updatePhoto false the Photo column is left as it is; with it true a null
                // Photo clears the stored image and a non-null Photo replaces it.
                if (updatePhoto)
                {
                    if (inspection.Photo != null)
                    {
                        cmdStr += ", Photo = @file ";
                    }
                    else
                    {
                        cmdStr += ", Photo = null ";
                    }
                }
                cmdStr += " WHERE Id = " + inspection.Id.ToString()
                                + "   AND LastModified = " + inspection.LastModified.ToString();

                SQLiteCommand updateCmd = new SQLiteCommand(cmdStr, conn, transaction);
                addTextParameter(updateCmd, "@referenceNumber", inspection.ReferenceNumber);
                addTextParameter(updateCmd, "@finding", inspection.Finding);
                addTextParameter(updateCmd, "@photoFileName", inspection.PhotoFileName);

                if (updatePhoto && inspection.Photo != null)
                {
                    using (Bitmap bitmap = new Bitmap(inspection.Photo))
                    using (var stream = new MemoryStream())
                    {
                        bitmap.Save(stream, ImageFormat.Jpeg);
                        updateCmd.Parameters.Add("@file", System.Data.DbType.Binary).Value = stream.ToArray();
                    }
                }

                // Exactly one matching row means the stamp still matched; anything else rolls back
                // and is reported as UpdatedByOtherUser.
                if (updateCmd.ExecuteNonQuery() == 1)
                {
                    inspection.LastModified = epoch;

                    // Update-then-insert: the month's status row is changed if it exists; if the
                    // update touches no row, one is created, so each inspection has at most one
                    // row per month from this path.
                    if (new SQLiteCommand(" UPDATE InspectionStatusPerMonth "
                                + " SET InspectionStatus = " + ((int)inspection.InspectionStatus).ToString()
                                + " WHERE InspectionId = " + inspection.Id.ToString()
                                + " AND UpdateMonth = " + inspection.InspectionMonth.ToString()
                                , conn, transaction).ExecuteNonQuery() == 0)
                        new SQLiteCommand(" INSERT INTO InspectionStatusPerMonth (InspectionId, UpdateMonth, InspectionStatus) " +
                                    " VALUES (" + inspection.Id.ToString() + ", "
                                    + inspection.InspectionMonth.ToString() + ", "
                                    + ((int)inspection.InspectionStatus).ToString() + ") "
                                    , conn, transaction).ExecuteNonQuery();


                    insertAuditTrail("Update Inspection: " + inspection.ReferenceNumber);
                    if (!collectiveTransactionOpen && transaction != null && transaction.Connection != null)
                    {
                        commitTransaction();
                    }
                    return SIRTypes.RecordUpdateStateType.Successful;
                }
                else
                {
                    if (transaction != null && transaction.Connection != null)
                    {
                        rollbackTransaction();
                    }
                    return SIRTypes.RecordUpdateStateType.UpdatedByOtherUser;
                }
            }
            catch (Exception exc)
            {
                if (transaction != null && transaction.Connection != null)
                {
                    rollbackTransaction();
                }
                if (exc.Message.Contains("duplicate values"))
                {
                    return SIRTypes.RecordUpdateStateType.RecordAlreadyExists;
                }
                else
                {
                    return SIRTypes.RecordUpdateStateType.Unsuccessful;
                }
            }
        }


        /// <summary>
        /// Changes only an inspection's status, guarded by id and the caller's stamp, and records
        /// the new status under updateMonth in the history table. updateMonth is supplied
        /// separately from the inspection month, so a change made in a later month adds a new
        /// history row and leaves the earlier months' rows as they were.
        /// </summary>
        public static SIRTypes.RecordUpdateStateType updateInspectionStatus(int id, SIRTypes.StatusType newStatus, int updateMonth, ref int lastModified)
        {
            int epoch = EpochNow();
            try
            {
                // Open Connection If Not yet Being Open
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }
                // Transaction 
                if (transaction == null || transaction.Connection == null)
                {
                    transaction = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                }

                // update header
                string cmdStr = "UPDATE Inspections    SET InspectionStatus = " + ((int)newStatus).ToString() + "     "
                                + ", LastModified = " + epoch.ToString()
                                + " WHERE Id = " + id.ToString()
                                + "   AND LastModified = " + lastModified.ToString();

                SQLiteCommand updateCmd = new SQLiteCommand(cmdStr, conn, transaction);


                if (updateCmd.ExecuteNonQuery() == 1)
                {
                    // The ref stamp is advanced as soon as the guarded update succeeds, before the
                    // history step, which can still fail and roll back.
                    lastModified = epoch;

                    // The inspection is re-read inside the same transaction only to put its
                    // reference number into the audit text; this read also loads its photo.
                    SIRTypes.InspectionType inspection = DBHandler.getInspection(id);
                    // The same update-then-insert as in updateInspection, keyed on updateMonth
                    // instead of the inspection month.
                    if (new SQLiteCommand(" UPDATE InspectionStatusPerMonth "
                                + " SET InspectionStatus = " + ((int)newStatus).ToString()
                                + " WHERE InspectionId = " + id.ToString()
                                + " AND UpdateMonth = " + updateMonth.ToString()
                                , conn, transaction).ExecuteNonQuery() == 0)
                        new SQLiteCommand(" INSERT INTO InspectionStatusPerMonth (InspectionId, UpdateMonth, InspectionStatus) " +
                                    " VALUES (" + id.ToString() + ", "
                                    + updateMonth.ToString() + ", "
                                    + ((int)newStatus).ToString() + ") "
                                    , conn, transaction).ExecuteNonQuery();

                    insertAuditTrail("Update Inspection Status: " + inspection.ReferenceNumber + " -> " + newStatus.ToString());
                    if (!collectiveTransactionOpen && transaction != null && transaction.Connection != null)
                    {
                        commitTransaction();
                    }
                    return SIRTypes.RecordUpdateStateType.Successful;
                }
                else
                {
                    if (transaction != null && transaction.Connection != null)
                    {
                        rollbackTransaction();
                    }
                    return SIRTypes.RecordUpdateStateType.UpdatedByOtherUser;
                }
            }
            catch (Exception exc)
            {
                if (transaction != null && transaction.Connection != null)
                {
                    rollbackTransaction();
                }
                if (exc.Message.Contains("duplicate values"))
                {
                    return SIRTypes.RecordUpdateStateType.RecordAlreadyExists;
                }
                else
                {
                    return SIRTypes.RecordUpdateStateType.Unsuccessful;
                }
            }
        }


        /// <summary>
        /// Deletes an inspection under the id-plus-stamp guard, then its reference links and its
        /// status history, all in one transaction. A stamp mismatch or missing row is reported as
        /// Unsuccessful rather than UpdatedByOtherUser.
        /// </summary>
        public static SIRTypes.RecordUpdateStateType deleteInspection(SIRTypes.InspectionType inspection)
        {
            try
            {
                // Open Connection If Not yet Being Open
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                // Transaction 
                if (transaction == null || transaction.Connection == null)
                {
                    transaction = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                }

                SQLiteCommand deleteCmd = new SQLiteCommand(
                    "DELETE FROM Inspections "
                    + " WHERE Id = " + inspection.Id.ToString()
                    + " AND LastModified = " + inspection.LastModified.ToString(), conn, transaction);

                // The child rows are removed only after the guarded delete succeeded, so a stale
                // copy never removes links or history.
                if (deleteCmd.ExecuteNonQuery() == 0)
                {
                    if (transaction != null && transaction.Connection != null)
                    {
                        rollbackTransaction();
                    }
                    return SIRTypes.RecordUpdateStateType.Unsuccessful;
                }

                // These deletes key on the inspection id alone and are not checked for affected
                // rows; an inspection without links or history still succeeds.
                new SQLiteCommand(
                    "DELETE FROM InspectionReferences "
                    + " WHERE InspectionId = " + inspection.Id.ToString(), conn, transaction).ExecuteNonQuery();

                new SQLiteCommand(
                   "DELETE FROM InspectionStatusPerMonth "
                   + " WHERE InspectionId = " + inspection.Id.ToString(), conn, transaction).ExecuteNonQuery();

                insertAuditTrail("Delete Inspection: " + inspection.ReferenceNumber);
                if (!collectiveTransactionOpen && transaction != null && transaction.Connection != null)
                {
                    commitTransaction();
                }
                return SIRTypes.RecordUpdateStateType.Successful;
            }
            catch (Exception)
            {
                if (transaction != null && transaction.Connection != null)
                {
                    rollbackTransaction();
                }
                return SIRTypes.RecordUpdateStateType.Unsuccessful;
            }
        }

        /// <summary>
        /// Returns the highest inspection number used on the given inspection date, or 0 when that
        /// date has no inspections. For example, numbers 1, 2 and 5 on the date give 5.
        /// </summary>
        public static int getMaxInspectionNumber(int inspectionDate)
        {
            int maxReportNo = 0;

            // Open Connection If Not yet Being Open
            if (conn.State != ConnectionState.Open)
            {
                conn.Open();
            }

            SQLiteCommand selectCmd = new SQLiteCommand(
                            "SELECT MAX(InspectionNumber)   FROM Inspections"
                            + " WHERE InspectionDate = " + inspectionDate.ToString(), conn, transaction);
            SQLiteDataReader reader = selectCmd.ExecuteReader();
            if (reader.Read())
            {
                // MAX over no rows yields one NULL row, which leaves the result at 0.
                if (!reader.IsDBNull(0))
                {
                    maxReportNo = Convert.ToInt32(reader[0]);
                }
            }
            reader.Close();

            return maxReportNo;
        }

        /// <summary>
        /// Returns id, inspection month, priority id and critical flag for each inspection that has
        /// a priority (PriorityId not -1), with an optional raw condition joined by AND. A priority
        /// id with no matching Priorities row gives a false critical flag through the LEFT JOIN.
        /// </summary>
        public static Collection<SIRTypes.InspectionPriorityType> readInspectionPriorities(string extraWhere = "")
        {
            Collection<SIRTypes.InspectionPriorityType> inspPriorityList = new Collection<SIRTypes.InspectionPriorityType>();

            // Open Connection If Not yet Being Open
            if (conn.State != ConnectionState.Open)
            {
                conn.Open();
            }

            // Header
            string cmdString = "SELECT Inspections.Id, Inspections.InspectionMonth, PriorityId, "
                          + " PriorityCritical "
                          + "  FROM Inspections LEFT JOIN Priorities ON Priorities.Id = Inspections.PriorityId "
                          + " WHERE PriorityId <> -1 ";

            if (extraWhere != "")
            {
                cmdString += " AND " + extraWhere;
            }

            SQLiteCommand selectCmd = new SQLiteCommand(cmdString, conn, transaction);
            SQLiteDataReader readerCmd = selectCmd.ExecuteReader();

            while (readerCmd.Read())
            {
                SIRTypes.InspectionPriorityType priority = new SIRTypes.InspectionPriorityType(
                        Convert.ToInt32(readerCmd[0]),
                        Convert.ToInt32(readerCmd[1]),
                        Convert.ToInt32(readerCmd[2]),                        
                        readerCmd[3] != DBNull.Value ? readerCmd.GetBoolean(3) : false                        
                    );
                inspPriorityList.Add(priority);
            }
            readerCmd.Close();

            return inspPriorityList;
        }

        /// <summary>
        /// Returns every status-history row whose inspection still exists and has a priority,
        /// together with that inspection's month. The INNER JOIN drops history rows of deleted
        /// inspections; the status column is qualified because both tables have one.
        /// </summary>
        public static Collection<SIRTypes.InspectionStatusPerMonthType> readInspectionStatusPerMonth(string extraWhere = "")
        {
            Collection<SIRTypes.InspectionStatusPerMonthType> inspStatusPerMonthList = new Collection<SIRTypes.InspectionStatusPerMonthType>();

            // Open Connection If Not yet Being Open
            if (conn.State != ConnectionState.Open)
            {
                conn.Open();
            }

            // Header
            string cmdString = "SELECT InspectionId, InspectionMonth, UpdateMonth, InspectionStatusPerMonth.InspectionStatus "
                          + " FROM InspectionStatusPerMonth INNER JOIN Inspections "
                          + "     ON Inspections.Id = InspectionStatusPerMonth.InspectionId "
                          + " WHERE PriorityId <> -1 ";

            if (extraWhere != "")
            {
                cmdString += " AND " + extraWhere;
            }

            SQLiteCommand selectCmd = new SQLiteCommand(cmdString, conn, transaction);
            SQLiteDataReader readerCmd = selectCmd.ExecuteReader();

            while (readerCmd.Read())
            {
                SIRTypes.InspectionStatusPerMonthType inspStatusPerMonth = new SIRTypes.InspectionStatusPerMonthType(
                        Convert.ToInt32(readerCmd[0]),
                        Convert.ToInt32(readerCmd[1]),
                        Convert.ToInt32(readerCmd[2]),
                        (SIRTypes.StatusType)Convert.ToInt32(readerCmd[3])
                    );
                inspStatusPerMonthList.Add(inspStatusPerMonth);
            }
            readerCmd.Close();

            return inspStatusPerMonthList;
        }


        /// <summary>
        /// Replaces an inspection's photo and file name under the id-plus-stamp guard and advances
        /// its stamp. A null Photo stores NULL, so this method can also clear the image. On success
        /// the new stamp is written into the passed object, which the caller sees because the
        /// object is shared, not copied.
        /// </summary>
        public static SIRTypes.RecordUpdateStateType updateInspectionPhoto(SIRTypes.InspectionType inspection)
        {
            int currEpoch = EpochNow();

            try
            {
                // Open Connection If Not yet Being Open
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                // Transaction 
                if (transaction == null || transaction.Connection == null)
                {
                    transaction = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                }

                SQLiteCommand updateCmd = new SQLiteCommand(
                    "UPDATE Inspections    SET PhotoFileName = @photoFileName     "
                        + ", Photo = @file"
                        + ", LastModified = " + currEpoch.ToString()
                        + "  WHERE Id = " + inspection.Id.ToString()
                        + "   AND LastModified = " + inspection.LastModified.ToString()
                    , conn, transaction);
                addTextParameter(updateCmd, "@photoFileName", inspection.PhotoFileName);

                if (inspection.Photo != null)
                {
                    using (Bitmap bitmap = new Bitmap(inspection.Photo))
                    using (var stream = new MemoryStream())
                    {
                        bitmap.Save(stream, ImageFormat.Jpeg);
                        updateCmd.Parameters.Add("@file", System.Data.DbType.Binary).Value = stream.ToArray();
                    }
                }
                else
                {
                    // Binding DBNull keeps the @file placeholder in the statement satisfied when
                    // there is no image.
                    updateCmd.Parameters.Add("@file", System.Data.DbType.Binary).Value = DBNull.Value;
                }
                if (updateCmd.ExecuteNonQuery() == 0)
                {
                    if (transaction != null && transaction.Connection != null)
                    {
                        rollbackTransaction();
                    }
                    return SIRTypes.RecordUpdateStateType.UpdatedByOtherUser;
                }
                // The stamp is copied to the object before the commit step; a batch caller sees it
                // even though nothing is committed yet.
                inspection.LastModified = currEpoch;

                insertAuditTrail("Update Photo of Inspection: " + inspection.ReferenceNumber);

                if (!collectiveTransactionOpen && transaction != null && transaction.Connection != null)
                {
                    commitTransaction();
                }
                return SIRTypes.RecordUpdateStateType.Successful;
            }
            catch (Exception exc)
            {
                if (transaction != null && transaction.Connection != null)
                {
                    rollbackTransaction();
                }
                if (exc.Message.Contains("duplicate values"))
                {
                    return SIRTypes.RecordUpdateStateType.RecordAlreadyExists;
                }
                else
                {
                    return SIRTypes.RecordUpdateStateType.Unsuccessful;
                }
            }
        }

        /// <summary>
        /// Clears an inspection's photo and file name under the id-plus-stamp guard. LastModified
        /// is not advanced, so the caller's stamp stays valid for a following update. A stamp
        /// mismatch is reported as Unsuccessful.
        /// </summary>
        public static SIRTypes.RecordUpdateStateType deleteInspectionPhoto(SIRTypes.InspectionType inspection)
        {
            int currEpoch = EpochNow();

            try
            {
                // Open Connection If Not yet Being Open
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                // Transaction 
                if (transaction == null || transaction.Connection == null)
                {
                    transaction = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                }

                // The stamp in the WHERE clause comes from the caller's object and is left
                // unchanged by this statement.
                SQLiteCommand updateCmd = new SQLiteCommand(
                    "UPDATE Inspections    SET PhotoFileName = \"\"     "
                    + ", Photo = null"
                    + "  WHERE Id = " + inspection.Id.ToString()
                    + "   AND LastModified = " + inspection.LastModified.ToString(), conn, transaction);

                if (updateCmd.ExecuteNonQuery() == 0)
                {
                    if (transaction != null && transaction.Connection != null)
                    {
                        rollbackTransaction();
                    }
                    return SIRTypes.RecordUpdateStateType.Unsuccessful;
                }

                insertAuditTrail("Remove Photo from Inspection: " + inspection.ReferenceNumber);

                if (!collectiveTransactionOpen && transaction != null && transaction.Connection != null)
                {
                    commitTransaction();
                }
                return SIRTypes.RecordUpdateStateType.Successful;
            }
            catch (Exception exc)
            {
                if (transaction != null && transaction.Connection != null)
                {
                    rollbackTransaction();
                }
                if (exc.Message.Contains("duplicate values"))
                {
                    return SIRTypes.RecordUpdateStateType.RecordAlreadyExists;
                }
                else
                {
                    return SIRTypes.RecordUpdateStateType.Unsuccessful;
                }
            }
        }

        /// <summary>
        /// Counts inspections, optionally restricted by a raw condition appended after WHERE. COUNT
        /// always returns one row, so the result is 0 rather than an error for an empty table.
        /// </summary>
        public static int countInspections(string extraWhere = "")
        {
            int cnt = 0;

            // Open Connection If Not yet Being Open
            if (conn.State != ConnectionState.Open)
            {
                conn.Open();
            }

            string cmdStr = "SELECT COUNT(*)   FROM Inspections ";
            if (extraWhere != "")
            {
                cmdStr += " WHERE " + extraWhere;
            }

            SQLiteCommand cmd = new SQLiteCommand(cmdStr, conn, transaction);
            SQLiteDataReader reader = cmd.ExecuteReader();
            if (reader.Read())
            {
                cnt = Convert.ToInt32(reader[0]);
            }

            reader.Close();

            return cnt;
        }

        /// <summary>
        /// Returns one three-element array per periodicity value present in Inspections: the
        /// periodicity code, the smallest inspection date and the largest inspection date for that
        /// code. An empty table gives an empty collection.
        /// </summary>
        public static Collection<int[]> getMinMaxMonthPerPeriodicity()
        {
            Collection<int[]> periods = new Collection<int[]>();

            // Open Connection If Not yet Being Open
            if (conn.State != ConnectionState.Open)
            {
                conn.Open();
            }

            SQLiteCommand selectCmd = new SQLiteCommand(
                            "SELECT Periodicity, MIN(InspectionDate), MAX(InspectionDate) " +
                            " FROM Inspections " + " GROUP BY Periodicity ", conn, transaction);
            SQLiteDataReader reader = selectCmd.ExecuteReader();
            while (reader.Read())
            {
                // Element 0 is the periodicity code, element 1 the earliest InspectionDate and
                // element 2 the latest, so callers index these positions directly.
                int[] period = new int[3];
                period[0] = Convert.ToInt32(reader[0]);
                period[1] = Convert.ToInt32(reader[1]);
                period[2] = Convert.ToInt32(reader[2]);
                periods.Add(period);
            }
            reader.Close();

            return periods;
        }

        #endregion Inspection

        #region InspectionReference

        /// <summary>
        /// Returns the reference links of one inspection together with each reference's code and
        /// attachment name, ordered by code. The INNER JOIN leaves out links whose reference no
        /// longer exists; a raw condition can be appended with AND.
        /// </summary>
        public static Collection<SIRTypes.InspectionReferenceType> readInspectionReferences(int inspectionId, string extraWhere = "")
        {
            Collection<SIRTypes.InspectionReferenceType> inspReferList = new Collection<SIRTypes.InspectionReferenceType>();

            // Open Connection If Not yet Being Open
            if (conn.State != ConnectionState.Open)
            {
                conn.Open();
            }

            string cmdString = "SELECT InspectionReferences.Id, InspectionId, ReferenceId, ReferenceCode, " +
                                " ReferenceIds.AttachedFileName, InspectionReferences.LastModified " +
                                " FROM InspectionReferences INNER JOIN ReferenceIds " +
                                " ON InspectionReferences.ReferenceId = ReferenceIds.Id " +
                                " WHERE InspectionId = " + inspectionId.ToString();

            if (extraWhere != "")
            {
                cmdString += " AND " + extraWhere;
            }
            cmdString += " ORDER BY ReferenceIds.ReferenceCode";

            SQLiteCommand selectCmd = new SQLiteCommand(cmdString, conn, transaction);
            SQLiteDataReader readerCmd = selectCmd.ExecuteReader();

            while (readerCmd.Read())
            {
                // A NULL attachment name becomes an empty string; the file bytes themselves are
                // not loaded, so the last constructor argument is null.
                string attachFilename = "";
                if (!readerCmd.IsDBNull(4))
                {
                    attachFilename = readerCmd.GetString(4);
                }
                inspReferList.Add(new SIRTypes.InspectionReferenceType(
                        Convert.ToInt32(readerCmd[0]),
                        Convert.ToInt32(readerCmd[1]),
                        Convert.ToInt32(readerCmd[2]),
                        readerCmd.GetString(3),
                        attachFilename,
                        Convert.ToInt32(readerCmd[5]),          // Last Modified
                        null
                    )
                )
                ;
            }
            readerCmd.Close();

            return inspReferList;
        }

        public static SIRTypes.InspectionReferenceType getInspectionReference(int id)
        {
            if (id >= 0)
            {
                // Open Connection If Not yet Being Open
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                // Header
                SQLiteCommand selectCmd = new SQLiteCommand(
                                "SELECT Id, InspectionId, ReferenceId, LastModified   FROM InspectionReferences "
                                + " WHERE Id = " + id.ToString(), conn, transaction);

                SQLiteDataReader readerCmd = selectCmd.ExecuteReader();

                if (readerCmd.Read())
                {
                    if (!readerCmd.IsDBNull(3))
                    {
                        string referenceCode = readerCmd.GetString(3);
                    }
                }
                readerCmd.Close();
            }
            return null;
        }

        /// <summary>
        /// Links an inspection to a reference and returns the link's id and stamp. The ids are
        /// written as literals; the new id comes from sqlite_sequence, and the reference's code is
        /// looked up for the audit text. Commits unless a batch is open; any failure rolls back.
        /// </summary>
        public static SIRTypes.RecordUpdateStateType insertInspectionReference(int inspectionId, int referenceId, out int id, out int lastModified)
        {
            lastModified = EpochNow();
            id = 0;

            try
            {
                // Open Connection If Not yet Being Open
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                // Transaction 
                if (transaction == null || transaction.Connection == null)
                {
                    transaction = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                }

                SQLiteCommand insertCmd = new SQLiteCommand(
                    "INSERT INTO InspectionReferences (InspectionId, ReferenceId, LastModified) VALUES ("
                    + inspectionId.ToString() + ", "
                    + referenceId.ToString() + ", " + lastModified.ToString() + ")"
                    , conn, transaction);

                if (insertCmd.ExecuteNonQuery() == 1)
                {
                    insertCmd.CommandText = "Select seq from sqlite_sequence where name=\"InspectionReferences\"";
                    id = Convert.ToInt32(insertCmd.ExecuteScalar());

                    // The lookup runs inside the same transaction; a reference id that matches no
                    // row leaves the audit text with an empty code.
                    SIRTypes.ReferenceType reference = getReference(referenceId);
                    string refCode = "";
                    if (reference != null)
                    {
                        refCode = reference.ReferenceCode;
                    }

                    insertAuditTrail("Insert Inspection Reference: " + refCode);
                    if (!collectiveTransactionOpen && transaction != null && transaction.Connection != null)
                    {
                        commitTransaction();
                    }
                    return SIRTypes.RecordUpdateStateType.Successful;
                }
                else
                {
                    if (transaction != null && transaction.Connection != null)
                    {
                        rollbackTransaction();
                    }
                    return SIRTypes.RecordUpdateStateType.Unsuccessful;
                }
            }
            catch (Exception exc)
            {
                if (transaction != null && transaction.Connection != null)
                {
                    rollbackTransaction();
                }

                if (exc.Message.Contains("duplicate values"))
                {
                    return SIRTypes.RecordUpdateStateType.RecordAlreadyExists;
                }
                else
                {
                    return SIRTypes.RecordUpdateStateType.Unsuccessful;
                }
            }
        }

        /// <summary>
        /// Points an existing link at another reference under the id-plus-stamp guard; the out
        /// stamp is assigned even when the update fails. No transaction is opened here, and the
        /// audit text uses the new reference's code.
        /// </summary>
        public static SIRTypes.RecordUpdateStateType updateInspectionReference(SIRTypes.InspectionReferenceType inspectionReference, out int lastModified)
        {
            lastModified = EpochNow();
            try
            {
                // Open Connection If Not yet Being Open
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                SQLiteCommand updateCmd = new SQLiteCommand(
                                "UPDATE InspectionReferences    SET ReferenceId = " + inspectionReference.ReferenceId.ToString() + "     "
                                + ", LastModified = " + lastModified.ToString()
                                + " WHERE Id = " + inspectionReference.Id.ToString()
                                + "   AND LastModified = " + inspectionReference.LastModified.ToString()
                                , conn, transaction);

                if (updateCmd.ExecuteNonQuery() == 0)
                {
                    return SIRTypes.RecordUpdateStateType.UpdatedByOtherUser;
                }

                SIRTypes.ReferenceType reference = getReference(inspectionReference.ReferenceId);
                insertAuditTrail("Update Inspection Reference: " + reference.ReferenceCode);

                return SIRTypes.RecordUpdateStateType.Successful;
            }
            catch (Exception exc)
            {
                if (exc.Message.Contains("duplicate values"))
                {
                    return SIRTypes.RecordUpdateStateType.RecordAlreadyExists;
                }
                else
                {
                    return SIRTypes.RecordUpdateStateType.Unsuccessful;
                }
            }
        }

        /// <summary>
        /// Removes one inspection-to-reference link under the id-plus-stamp guard and records the
        /// removed reference's code in the audit log; a stale stamp gives UpdatedByOtherUser.
        /// </summary>
        public static SIRTypes.RecordUpdateStateType deleteInspectionReference(SIRTypes.InspectionReferenceType inspectionReference)
        {
            try
            {
                // Open Connection If Not yet Being Open
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                SQLiteCommand deleteCmd = new SQLiteCommand(
                    "DELETE FROM InspectionReferences "
                    + " WHERE Id = " + inspectionReference.Id.ToString()
                    + " AND LastModified = " + inspectionReference.LastModified.ToString(), conn, transaction);

                if (deleteCmd.ExecuteNonQuery() == 0)
                {
                    return SIRTypes.RecordUpdateStateType.UpdatedByOtherUser;
                }

                SIRTypes.ReferenceType reference = getReference(inspectionReference.ReferenceId);
                insertAuditTrail("Delete Inspection Reference: " + reference.ReferenceCode);

                return SIRTypes.RecordUpdateStateType.Successful;
            }
            catch (Exception)
            {
                return SIRTypes.RecordUpdateStateType.Unsuccessful;
            }
        }

        #endregion InspectionReference

    }
}
