-- The blank register file (Resources/SIRTemplateDB.mfsi) is built from these statements.
CREATE TABLE Settings (
  ProjectTitle TEXT, OwnerTitle TEXT, SiteTitle TEXT,
  Periodicity INTEGER, FirstWeekStart INTEGER, FirstDayOfWeek INTEGER, MonthCloseDay INTEGER,
  RefNoFormat TEXT, AdminPasswd TEXT, Passwd TEXT, LastModified INTEGER);
CREATE TABLE Languages (
  Code TEXT, DisplayLang TEXT, Name TEXT, DisplayOrder INTEGER, LastModified INTEGER);
CREATE TABLE Labels (
  Id INTEGER PRIMARY KEY, LangCode TEXT, LabelCode TEXT, LabelCateg TEXT, LabelDescr TEXT,
  LastModified INTEGER);
CREATE TABLE AuditTrail (
  ActionDateTime DATETIME, Description TEXT);
CREATE TABLE Subjects (
  Id INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT, LastModified INTEGER);
CREATE TABLE ActionBy (
  Id INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT, LastModified INTEGER);
CREATE TABLE ReferenceIds (
  Id INTEGER PRIMARY KEY AUTOINCREMENT, ReferenceCode TEXT, Description TEXT,
  AttachedFileName TEXT, AttachedFile BLOB, LastModified INTEGER);
CREATE TABLE Priorities (
  Id INTEGER PRIMARY KEY AUTOINCREMENT, PriorityCode TEXT, DisplayOrder INTEGER,
  BackColor INTEGER, PriorityCritical BOOLEAN, LastModified INTEGER);
CREATE TABLE Inspections (
  Id INTEGER PRIMARY KEY AUTOINCREMENT, InspectionDate INTEGER, InspectionNumber INTEGER,
  InspectionMonth INTEGER, ReferenceNumber TEXT, Periodicity INTEGER, SubjectId INTEGER,
  Finding TEXT, ActionById INTEGER, PriorityId INTEGER, InspectionStatus INTEGER,
  PhotoFileName TEXT, Photo BLOB, LastModified INTEGER);
CREATE TABLE InspectionReferences (
  Id INTEGER PRIMARY KEY AUTOINCREMENT, InspectionId INTEGER, ReferenceId INTEGER,
  LastModified INTEGER);
CREATE TABLE InspectionStatusPerMonth (
  InspectionId INTEGER, UpdateMonth INTEGER, InspectionStatus INTEGER);
