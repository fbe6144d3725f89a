/*
 * Exercises DBHandler's static calls against a new register file, made by TestFile.NewFile for
 * each test. The tests cover creation defaults, connecting, locked writes, and reading, updating
 * and deleting subjects, action-by persons, references, priorities, inspections, the audit trail,
 * passwords and settings. Updates and deletes are checked against the record's LastModified stamp:
 * writes hand back a new stamp, which the test keeps before its next write, and an older stamp
 * gets UpdatedByOtherUser. A record still used by an inspection gets CannotDelete. Where a check
 * needs the stamp to change, the test first sleeps past a whole second.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using static SIR.SIRTypes;

namespace SIR.Tests
{
    public class DBHandlerTests
    {
        /// <summary>
        /// Short names for the three outcomes the tests expect most.
        /// </summary>
        const RecordUpdateStateType OK = RecordUpdateStateType.Successful;
        const RecordUpdateStateType Stale = RecordUpdateStateType.UpdatedByOtherUser;
        const RecordUpdateStateType InUse = RecordUpdateStateType.CannotDelete;

        // A daily finding of 5 March 2024 (month 202403), stored the way a new grid row is saved.
        static InspectionType AddInspection(int subjectId, int actionById, int priorityId, string finding)
        {
            // The next number for the day is one above the highest stored. For example, with one
            // inspection already on 20240305, number is 2 and the ref no is "2024030502", the date
            // plus two digits as in the default "YYYYMMDD##" format.
            int number = DBHandler.getMaxInspectionNumber(20240305) + 1;
            InspectionType i = new InspectionType(0, 20240305, number, 202403, "202403050" + number, PeriodicityType.Daily,
                subjectId, finding, actionById, priorityId, false, StatusType.InProgress, "", 0, null, null);
            // Passed by ref, so i comes back with what the insert sets on it, such as the Id the
            // tests later use.
            Assert.Equal(OK, DBHandler.insertInspection(ref i));
            return i;
        }

        [Fact]
        public void CreateDB_fills_settings_priorities_and_languages()
        {
            // The title given to NewFile comes back as the project title, beside the defaults a
            // new file gets.
            string file = TestFile.NewFile("Site A");
            Assert.True(DBHandler.isConnectedToDB());
            SIRTypes.SettingsType settings = DBHandler.getSettings();
            Assert.Equal("Site A", settings.ProjectTitle);
            Assert.Equal(SIRTypes.PeriodicityType.Daily, settings.Periodicity);
            Assert.Equal("YYYYMMDD##", settings.RefNoFormat);
            Assert.Equal(3, DBHandler.readPriorities().Count);
            Assert.Contains(DBHandler.readLanguages(""), l => l.Code == "ENG");
        }

        [Fact]
        public void ConnectToDB_on_a_file_without_tables_fails_and_stays_disconnected()
        {
            string file = Path.GetTempFileName();   // empty file: a database with no tables
            // Disconnecting first means the checks below see only this connect attempt, not a
            // connection left open by an earlier test.
            DBHandler.disconnectFromDB();
            Assert.False(DBHandler.connectToDB(file));
            // A failed connect leaves no connection open.
            Assert.False(DBHandler.isConnectedToDB());
        }

        [Fact]
        public void Language_and_label_inserts_report_a_register_locked_by_another_user()
        {
            string file = TestFile.NewFile();
            // Another user of the register is writing: a write transaction of theirs is open.
            using (var other = new System.Data.SQLite.SQLiteConnection("Data Source=" + file))
            using (other.OpenAndReturn().BeginTransaction())
            {
                // Both inserts report Unsuccessful while the other transaction holds the file. The
                // read after the block ends shows the language was not stored.
                Assert.Equal(RecordUpdateStateType.Unsuccessful, DBHandler.insertLanguage("FRA", "French", 2));
                Assert.Equal(RecordUpdateStateType.Unsuccessful, DBHandler.insertLabel(new LabelType(0, "ENG", "1", "T", "Open")));
            }
            Assert.DoesNotContain(DBHandler.readLanguages(""), l => l.Code == "FRA");
        }

        [Fact]
        public void Subjects_are_kept_and_a_used_subject_is_not_deleted()
        {
            TestFile.NewFile();
            Assert.Equal(OK, DBHandler.deleteAllSubjects());   // a new file has no subjects yet
            int id, lm;
            Assert.Equal(OK, DBHandler.insertSubject("Roof", out id, out lm));
            SubjectType s = DBHandler.getSubject(id);
            s.Name = "Roof east";
            Assert.Equal(OK, DBHandler.updateSubject(s, out lm));
            // The update hands back the new stamp, and keeping it in s lets the later deletes of s
            // be judged against the current row.
            s.LastModified = lm;
            Assert.Equal("Roof east", DBHandler.readSubjects().Single().Name);

            InspectionType i = AddInspection(id, 0, -1, "Loose tiles");
            Assert.Equal(1, DBHandler.readSubjectsWithCount().Single().InspectionsCount);
            Assert.True(DBHandler.subjectIsUsed(id));
            // One inspection on the subject is enough to refuse its delete, and deleteAllSubjects
            // refuses as a whole as well.
            Assert.Equal(InUse, DBHandler.deleteSubject(s));
            Assert.Equal(InUse, DBHandler.deleteAllSubjects());

            // With the inspection gone, the subject is free to delete.
            Assert.Equal(OK, DBHandler.deleteInspection(i));
            Assert.Equal(OK, DBHandler.deleteSubject(s));
            Assert.Empty(DBHandler.readSubjects());
            // A second user deleting the same subject finds it gone.
            Assert.Equal(Stale, DBHandler.deleteSubject(s));
        }

        [Fact]
        public void ActionBy_persons_are_kept_and_a_stale_update_is_refused()
        {
            TestFile.NewFile();
            int id, lm;
            Assert.Equal(OK, DBHandler.insertActionBy("J. Smith", out id, out lm));
            ActionByType a = DBHandler.getActionBy(id);
            a.Name = "John Smith";
            a.LastModified = lm - 1;   // as read before another user changed the row
            Assert.Equal(Stale, DBHandler.updateActionBy(a, out _));
            a.LastModified = lm;
            // With the current stamp the update passes and returns the next stamp, which is kept
            // for the delete below.
            Assert.Equal(OK, DBHandler.updateActionBy(a, out lm));
            a.LastModified = lm;
            Assert.Equal("John Smith", DBHandler.readActionBy().Single().Name);

            InspectionType i = AddInspection(0, id, -1, "Broken rail");
            // While the inspection uses the person, the person cannot be deleted; deleting the
            // inspection first frees it.
            Assert.Equal(InUse, DBHandler.deleteActionBy(a));
            Assert.Equal(OK, DBHandler.deleteInspection(i));
            Assert.Equal(OK, DBHandler.deleteActionBy(a));
            Assert.Empty(DBHandler.readActionBy());
        }

        [Fact]
        public void References_keep_their_attached_file()
        {
            TestFile.NewFile();
            int id, lm;
            Assert.Equal(OK, DBHandler.insertReference("ISO 45001", "Safety", out id, out lm));
            ReferenceType r = DBHandler.getReference(id);
            r.Description = "Safety at work";
            Assert.Equal(OK, DBHandler.updateReference(r, out lm));
            // updateReference gives the new stamp through lm, and it is copied into r so later
            // writes on r are not refused as stale.
            r.LastModified = lm;
            Assert.Equal("Safety at work", DBHandler.readReferences().Single().Description);

            // Arbitrary bytes that must come back byte for byte.
            byte[] bytes = { 0x25, 0x50, 0x00, 0xFF };
            r.AttachedFileName = "iso.pdf";
            r.AttachedFile = bytes;
            Assert.Equal(OK, DBHandler.updateReferenceAttachedFile(r));
            AttachedFileType f = DBHandler.getReferenceAttachedFile(id);
            Assert.Equal("iso.pdf", f.FileName);
            Assert.Equal(bytes, f.FileObject);

            Assert.Equal(OK, DBHandler.deleteReferenceAttachedFile(ref r));
            // Once the file is deleted, the getter returns null rather than an empty record.
            Assert.Null(DBHandler.getReferenceAttachedFile(id));
            // deleteReferenceAttachedFile hands back the new LastModified, so the delete goes through.
            Assert.Equal(OK, DBHandler.deleteReference(r));
            Assert.Empty(DBHandler.readReferences());
        }

        [Fact]
        public void Priorities_keep_colour_and_critical_flag()
        {
            TestFile.NewFile();
            int id, lm;
            Color c = Color.FromArgb(0x12, 0x34, 0x56);   // R, G and B differ, so a swapped order shows
            Assert.Equal(OK, DBHandler.insertPriority("Urgent", "4", c, true, out id, out lm));
            PriorityType p = DBHandler.getPriority(id);
            // ToArgb compares only the colour value, whereas Color's own equality also looks at
            // how the colour was made.
            Assert.Equal(c.ToArgb(), p.BackColor.ToArgb());
            Assert.True(p.PriorityCritical);
            // The display order is given as the text "4" and read back as the number 4.
            Assert.Equal(4, p.DisplayOrder);

            p.BackColor = Color.FromArgb(0xAB, 0xCD, 0x01);
            p.PriorityCritical = false;
            p.DisplayOrder = -99;   // no order
            Assert.Equal(OK, DBHandler.updatePriority(p, out lm));
            PriorityType q = DBHandler.readPriorities().Single(x => x.Id == id);
            Assert.Equal(p.BackColor.ToArgb(), q.BackColor.ToArgb());
            Assert.False(q.PriorityCritical);
            Assert.Equal(-99, q.DisplayOrder);
            // The delete is checked against the stamp from the update.
            q.LastModified = lm;
            Assert.Equal(OK, DBHandler.deletePriority(q));
            // Back to the three priorities a new file starts with.
            Assert.Equal(3, DBHandler.readPriorities().Count);
        }

        [Fact]
        public void Inspections_keep_finding_status_history_and_references()
        {
            TestFile.NewFile();
            int rid, linkId, lm;
            DBHandler.insertReference("ISO 45001", "Safety", out rid, out lm);
            InspectionType i = AddInspection(0, 0, 1, "Crack");   // priority 1 is HIGH, critical
            // The highest number stored for 5 March is now 1, the one given to this first
            // inspection.
            Assert.Equal(1, DBHandler.getMaxInspectionNumber(20240305));

            // Quotes in the finding must be stored and read back as written.
            i.Finding = "Sign says \"stop\"";
            Assert.Equal(OK, DBHandler.updateInspection(ref i, false));
            InspectionType read = DBHandler.readInspections(false).Single();
            Assert.Equal("Sign says \"stop\"", read.Finding);
            // The critical flag is read back with the inspection from priority 1.
            Assert.True(read.PriorityCritical);

            // Status changed in April: the April history row is added beside March's.
            int stamp = i.LastModified;
            // The status write takes the stamp by ref and leaves the new one in stamp.
            Assert.Equal(OK, DBHandler.updateInspectionStatus(i.Id, StatusType.Completed, 202404, ref stamp));
            Assert.Equal(StatusType.Completed, DBHandler.readInspections(false).Single().InspectionStatus);
            // Sorted before comparing, so the check does not depend on read order. The March row
            // comes from the insert.
            Assert.Equal(new[] { "202403 InProgress", "202404 Completed" },
                DBHandler.readInspectionStatusPerMonth().Select(h => h.UpdateMonth + " " + h.InspectionStatus).OrderBy(x => x));
            // A stamp one older than the stored one is refused.
            i.LastModified = stamp - 1;
            Assert.Equal(Stale, DBHandler.updateInspection(ref i, false));
            i.LastModified = stamp;

            // A photo is stored as JPEG bytes and no photo clears it; each change moves the stamp on.
            Thread.Sleep(1100);   // a new second, so the stamp changes
            i.Photo = new Bitmap(4, 4);
            i.PhotoFileName = "crack.jpg";
            Assert.Equal(OK, DBHandler.updateInspectionPhoto(i));
            // The stored photo reads back as an image of the same 4-pixel width.
            Assert.Equal(4, Image.FromStream(DBHandler.getInspectionPhoto(i.Id)).Width);
            i.Photo = null;
            Assert.Equal(OK, DBHandler.updateInspectionPhoto(i));
            // With Photo null, the update removes the stored photo and the getter gives null.
            Assert.Null(DBHandler.getInspectionPhoto(i.Id));
            int photoStamp = i.LastModified;
            i.LastModified = stamp;   // as read before the photo changed
            Assert.Equal(Stale, DBHandler.updateInspectionPhoto(i));
            // The newest stamp is put back for the writes that follow.
            i.LastModified = photoStamp;

            Assert.Equal(OK, DBHandler.insertInspectionReference(i.Id, rid, out linkId, out lm));
            InspectionReferenceType link = DBHandler.readInspectionReferences(i.Id).Single();
            // The link carries the referenced record's name.
            Assert.Equal("ISO 45001", link.ReferenceName);
            // While linked, the reference cannot be deleted, and neither can priority 1, which the
            // inspection uses.
            Assert.Equal(InUse, DBHandler.deleteReference(DBHandler.getReference(rid)));
            Assert.Equal(InUse, DBHandler.deletePriority(DBHandler.getPriority(1)));
            Assert.Equal(OK, DBHandler.deleteInspectionReference(link));
            Assert.Empty(DBHandler.readInspectionReferences(i.Id));

            // Deleting the inspection takes its links and status history with it.
            DBHandler.insertInspectionReference(i.Id, rid, out linkId, out lm);
            Assert.Equal(OK, DBHandler.deleteInspection(i));
            Assert.Equal(0, DBHandler.countInspections());
            Assert.Empty(DBHandler.readInspectionStatusPerMonth());
            // The link added just before the delete no longer counts as a use.
            Assert.False(DBHandler.referenceIsUsed(rid));
            // A second user deleting it again finds nothing to delete.
            Assert.Equal(RecordUpdateStateType.Unsuccessful, DBHandler.deleteInspection(i));
        }

        [Fact]
        public void Audit_trail_records_writes_and_is_cleared()
        {
            TestFile.NewFile();
            // With false, the trail is emptied and nothing records the clear.
            Assert.Equal(OK, DBHandler.clearAuditTrail(false));
            Assert.Empty(DBHandler.readAuditTrail());
            int id, lm;
            DBHandler.insertSubject("Roof", out id, out lm);
            DBHandler.insertActionBy("J. Smith", out id, out lm);
            // Each insert writes one entry naming the kind of record and its value, and sorting
            // means read order does not matter.
            Assert.Equal(new[] { "Insert Action By: J. Smith", "Insert Subject: Roof" },
                DBHandler.readAuditTrail().Select(a => a.Description).OrderBy(x => x));
            // The default call leaves one entry that records the clear itself.
            Assert.Equal(OK, DBHandler.clearAuditTrail());
            Assert.Equal("Clear user actions log", DBHandler.readAuditTrail().Single().Description);
        }

        [Fact]
        public void Passwords_and_settings_are_updated_one_after_another()
        {
            TestFile.NewFile();
            // The check takes the encoded password: the stored one matches Utils.Enc of the test's
            // user password, not the plain text.
            Assert.True(DBHandler.passwordIsValid(Utils.Enc(TestFile.UserPassword)));
            Assert.False(DBHandler.passwordIsValid(TestFile.UserPassword));
            // A new file keeps the default admin password from the resources, and the user
            // password is not accepted as admin.
            Assert.True(DBHandler.adminPasswordIsValid(Utils.Enc(Properties.Resources.DefaultAdminPassword)));
            Assert.False(DBHandler.adminPasswordIsValid(Utils.Enc(TestFile.UserPassword)));

            SettingsType s = DBHandler.getSettings();
            int lm = s.LastModified;
            Thread.Sleep(1100);   // a new second, so each write changes the stored LastModified
            // Both updates share lm: each is checked against it and writes back the new stamp, so
            // the second passes only because the first returned its stamp.
            Assert.Equal(OK, DBHandler.updatePassword(Utils.Enc("user 2"), false, ref lm));
            Assert.Equal(OK, DBHandler.updatePassword(Utils.Enc("admin 2"), true, ref lm));
            Assert.True(DBHandler.passwordIsValid(Utils.Enc("user 2")));
            Assert.True(DBHandler.adminPasswordIsValid(Utils.Enc("admin 2")));

            // lm from the password writes makes this settings update current.
            s = new SettingsType("P", "O", "S", PeriodicityType.Weekly, FirstWeekStartType.Jan1, FirstDayOfWeekType.Sunday,
                MonthCloseDayType.LastFriday, "YYYY-BB-###", lm);
            Assert.Equal(OK, DBHandler.updateSettings(s, out lm));
            SettingsType r = DBHandler.getSettings();
            // All nine fields, the new stamp included, read back as written.
            Assert.Equal(new object[] { "P", "O", "S", PeriodicityType.Weekly, FirstWeekStartType.Jan1, FirstDayOfWeekType.Sunday, MonthCloseDayType.LastFriday, "YYYY-BB-###", lm },
                new object[] { r.ProjectTitle, r.OwnerTitle, r.SiteTitle, r.Periodicity, r.FirstWeekStart, r.FirstDayOfWeek, r.MonthCloseDay, r.RefNoFormat, r.LastModified });
            // One older than the stored stamp, so the update is refused as changed by another
            // user.
            s.LastModified = lm - 1;
            Assert.Equal(Stale, DBHandler.updateSettings(s, out lm));
        }
    }
}
