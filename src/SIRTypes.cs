/*
 * Defines the program's shared data shapes: enums with fixed integer values, and plain classes
 * with public fields that each carry one record between the code that reads and writes them. Every
 * constructor only copies its arguments into fields, with no checks or conversion, so null
 * strings, null arrays and out-of-range enum values pass through as given. Several classes also
 * have a shorter constructor that fills only an id, a file name and file content, leaving the
 * other fields at their defaults. A static field gives the default location of a logo image file.
 */
using System;
using System.IO;

namespace SIR
{
  public class SIRTypes
  {
    /// <summary>
    /// The path is built once, when the class is first used, from the current user's Pictures
    /// folder. It is a public static field rather than a constant, so any code can reassign it, and
    /// every later reader sees the new value.
    /// </summary>
    public static string
      imageFileName = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.MyPictures), "CompanyLogo.bmp");

    /// <summary>
    /// Each member takes its number from System.DayOfWeek, so casting between the two types keeps
    /// the same day; for example, Monday is 1 in both. Sunday is 0, so unlike most enums here, the
    /// default value of this type is a named day.
    /// </summary>
    public enum FirstDayOfWeekType
    {
      Sunday = DayOfWeek.Sunday,
      Monday = DayOfWeek.Monday,
      Tuesday = DayOfWeek.Tuesday,
      Wednesday = DayOfWeek.Wednesday,
      Thursday = DayOfWeek.Thursday,
      Friday = DayOfWeek.Friday,
      Saturday = DayOfWeek.Saturday
    }


    /// <summary>
    /// Numbering starts at 1, so a default (zero) value of this type matches no named member.
    /// </summary>
    public enum FirstWeekStartType
    {
      Jan1 = 1,

      FirstFullWeek = 2
    }


    /// <summary>
    /// Zero is not a member here either, so an unassigned value is not LastDay.
    /// </summary>
    public enum MonthCloseDayType
    {
      LastDay = 1,

      LastSunday = 2,

      LastSaturday = 3,

      LastFriday = 4
    }


    public enum PeriodicityType
    {
      Daily = 1,

      Weekly = 2,

      Monthly = 3
    }


    /// <summary>
    /// None is 0, so a field of this type left unassigned reads as None.
    /// </summary>
    public enum ProductCustomizationType
    {
      None = 0,

      Custom1 = 1
    }


    /// <summary>
    /// Successful is 0, so a field of this type that is never assigned reads as success rather than
    /// failure.
    /// </summary>
    public enum RecordUpdateStateType
    {
      Successful = 0,

      Unsuccessful = 1,

      UpdatedByOtherUser = 2,

      RecordAlreadyExists = 3,

      CannotDelete = 4
    }


    /// <summary>
    /// Defines the virtual constant field value of Status table.
    /// </summary>
    public enum StatusType
    {
      Completed = 1,
      LateComplete = 2,
      InProgress = 3,
      NoAction = 4,
      Obsolete = 5,
      Future = 6
    }


    public class LanguageType
    {
      public string Code;
      public string DisplayLang;
      public string Name;
      public int DisplayOrder;
      public string FlagFile;
      public int LastModified;

      /// <summary>
      /// lastModified is optional and becomes 0 when left out.
      /// </summary>
      public LanguageType (string code, string displayLang, string name, int displayOrder, string flagFile, int lastModified = 0)
      {
        Code = code; DisplayLang = displayLang; Name = name; DisplayOrder = displayOrder;
        FlagFile = flagFile; LastModified = lastModified;
      }
    }


    public class LabelType
    {
      public int Id;
      public string LangCode;
      public string LabelCode;
      public string LabelCateg;
      public string LabelDescription;
      public int LastModified;

      /// <summary>
      /// As with LanguageType, lastModified defaults to 0 when not passed.
      /// </summary>
      public LabelType (int id, string langCode, string labelCode, string labelCateg, string labelDescr, int lastModified = 0)
      {
        Id = id; LangCode = langCode; LabelCode = labelCode; LabelCateg = labelCateg; LabelDescription = labelDescr;
        LastModified = lastModified;
      }
    }


    public class SettingsType
    {
      public string ProjectTitle;
      public string OwnerTitle;
      public string SiteTitle;
      public PeriodicityType Periodicity;
      public FirstWeekStartType FirstWeekStart;
      public FirstDayOfWeekType FirstDayOfWeek;
      public MonthCloseDayType MonthCloseDay;
      public string RefNoFormat;
      public int LastModified;

      /// <summary>
      /// Unlike the language and label constructors, lastModified must be passed here.
      /// </summary>
      public SettingsType (string projectTitle, string ownerTitle, string siteTitle, PeriodicityType periodicity,
        FirstWeekStartType firstWeekStart, FirstDayOfWeekType firstDayOfWeek, MonthCloseDayType monthCloseDay, string refNoFormat,
        int lastModified)
      {
        ProjectTitle = projectTitle; OwnerTitle = ownerTitle; SiteTitle = siteTitle; Periodicity = periodicity;
        FirstWeekStart = firstWeekStart; FirstDayOfWeek = firstDayOfWeek; MonthCloseDay = monthCloseDay; RefNoFormat = refNoFormat;
        LastModified = lastModified;
      }
    }

    /// <summary>
    /// Represents a subject in the SUBJECT table, which is used to classify the different entities or places to be inspected.
    /// </summary>
    public class SubjectType
    {
      public int Id;
      public string Name;
      /// <summary>
      /// The count is stored exactly as passed; nothing here computes it or keeps it in step with
      /// inspection records.
      /// </summary>
      public int InspectionsCount;
      public int LastModified;

      public SubjectType (int id, string name, int inspectionsCount, int lastModified)
      {
        Id = id; Name = name; InspectionsCount = inspectionsCount; LastModified = lastModified;
      }
    }


    public class ActionByType
    {
      public int Id;
      public string Name;
      public int LastModified;

      public ActionByType (int id, string name, int lastModified)
      {
        Id = id; Name = name; LastModified = lastModified;
      }
    }


    public class ReferenceType
    {
      public int Id;
      public string ReferenceCode;
      public string Description;
      public string AttachedFileName;
      public int LastModified;
      /// <summary>
      /// The constructor stores the caller's array reference without copying it, so later changes
      /// to that array show up here.
      /// </summary>
      public byte[] AttachedFile;

      public ReferenceType (int id, string referenceCode, string description, string attachedFileName, int lastModified, byte[] attachedFile)
      {
        Id = id; ReferenceCode = referenceCode; Description = description; AttachedFileName = attachedFileName;
        LastModified = lastModified; AttachedFile = attachedFile;
      }


      /// <summary>
      /// This shorter constructor leaves ReferenceCode and Description null and LastModified at 0.
      /// </summary>
      public ReferenceType (int id, string attachedFileName, byte[] attachedFile)
      {
        Id = id; AttachedFileName = attachedFileName; AttachedFile = attachedFile;
      }
    }


    public class PriorityType
    {
      public int Id;
      public string PriorityCode;
      public int DisplayOrder;
      /// <summary>
      /// Color is a struct, so the assignment copies the value rather than sharing it.
      /// </summary>
      public System.Drawing.Color BackColor;
      public bool PriorityCritical;
      public int LastModified;

      public PriorityType (int id, string priorityCode, int displayOrder, System.Drawing.Color backColor, bool priorityCritical, int lastModified)
      {
        Id = id; PriorityCode = priorityCode; DisplayOrder = displayOrder; BackColor = backColor;
        PriorityCritical = priorityCritical; LastModified = lastModified;
      }
    }


    /// <summary>
    /// Defines the INSPECTION table.
    /// </summary>
    public class InspectionType
    {
      public int Id;
      public int InspectionDate;
      public int InspectionNumber;
      public int InspectionMonth;
      public string ReferenceNumber;
      public PeriodicityType Periodicity;
      public int SubjectId;
      public string Finding;
      public int ActionById;
      public int PriorityId;
      /// <summary>
      /// This flag is set separately from PriorityId, and nothing in this class keeps it matching
      /// the PriorityCritical flag of the referenced priority.
      /// </summary>
      public bool PriorityCritical;
      public StatusType InspectionStatus;
      public string PhotoFileName;
      public int LastModified;
      /// <summary>
      /// The image and the stream are stored as references. This class does not dispose them, so
      /// their lifetime is up to whoever created them.
      /// </summary>
      public System.Drawing.Image Photo;
      public MemoryStream PhotoStream;

      public InspectionType (int id, int inspectionDate, int inspectionNumber, int inspectionMonth, string referenceNumber,
                              PeriodicityType periodicity, int subjectId, string finding, int actionById, int priorityId,
                              bool priorityCritical, StatusType inspectionStatus, string photoFileName, int lastModified,
                              System.Drawing.Image photo, MemoryStream photoStream)
      {
        Id = id; InspectionDate = inspectionDate; InspectionNumber = inspectionNumber; InspectionMonth = inspectionMonth;
        ReferenceNumber = referenceNumber; Periodicity = periodicity; SubjectId = subjectId; Finding = finding;
        ActionById = actionById; PriorityId = priorityId; PriorityCritical = priorityCritical; InspectionStatus = inspectionStatus;
        PhotoFileName = photoFileName; LastModified = lastModified; Photo = photo; PhotoStream = photoStream;
      }


      /// <summary>
      /// The fields this constructor leaves unset take their defaults: PhotoStream is null, and
      /// Periodicity and InspectionStatus are 0, which is not a named member of either enum.
      /// </summary>
      public InspectionType (int id, string photoFileName, System.Drawing.Image photo)
      {
        Id = id; PhotoFileName = photoFileName; Photo = photo;
      }
    }


    public class InspectionReferenceType
    {
      public int Id;
      public int InspectionId;
      public int ReferenceId;
      public string ReferenceName;
      public string AttachedFileName;
      public int LastModified;
      public byte[] AttachedFile;

      public InspectionReferenceType (int id, int inspectionId, int referenceId, string referenceName, string attachedFileName,
                                        int lastModified, byte[] attachedFile)
      {
        Id = id; InspectionId = inspectionId; ReferenceId = referenceId; ReferenceName = referenceName;
        AttachedFileName = attachedFileName; LastModified = lastModified; AttachedFile = attachedFile;
      }


      /// <summary>
      /// As with ReferenceType, this shorter constructor leaves InspectionId and ReferenceId at 0,
      /// ReferenceName null and LastModified 0.
      /// </summary>
      public InspectionReferenceType (int id, string attachedFileName, byte[] attachedFile)
      {
        Id = id; AttachedFileName = attachedFileName; AttachedFile = attachedFile;
      }
    }


    public class InspectionPriorityType
    {
      public int Id;
      public int InspectionMonth;
      public int PriorityId;
      public bool PriorityCritical;

      /// <summary>
      /// Unlike most record classes here, this one has no LastModified field.
      /// </summary>
      public InspectionPriorityType (int id, int inspectionMonth, int priorityId, bool priorityCritical)
      {
        Id = id; InspectionMonth = inspectionMonth;
        PriorityId = priorityId;
        PriorityCritical = priorityCritical;
      }
    }


    public class InspectionStatusPerMonthType
    {
      public int InspectionId;
      public int InspectionMonth;
      public int UpdateMonth;
      public StatusType InspectionStatus;

      /// <summary>
      /// The constructor stores all four values as given; nothing checks how UpdateMonth relates to
      /// InspectionMonth.
      /// </summary>
      public InspectionStatusPerMonthType (int inspectionId, int inspectionMonth, int updateMonth, StatusType inspectionStatus)
      {
        InspectionId = inspectionId; InspectionMonth = inspectionMonth;
        UpdateMonth = updateMonth; InspectionStatus = inspectionStatus;
      }
    }


    public class AuditTrailType
    {
      public DateTime ActionDateTime;
      public string Description;

      /// <summary>
      /// The DateTime is stored as passed, including its Kind, so the time zone meaning depends on
      /// the caller.
      /// </summary>
      public AuditTrailType (DateTime actionDateTime, string description)
      {
        ActionDateTime = actionDateTime; Description = description;
      }
    }


    public class AttachedFileType
    {
      public string FileName;
      public byte[] FileObject;

      /// <summary>
      /// Like the other attachment holders, this one keeps a reference to the caller's byte array
      /// rather than a copy.
      /// </summary>
      public AttachedFileType (string fileName, byte[] fileObject)
      {
        FileName = fileName; FileObject = fileObject;
      }
    }
  }
}
