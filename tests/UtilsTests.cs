using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static SIR.SIRTypes;

namespace SIR.Tests
{
    public class UtilsTests : IDisposable
    {
        readonly CultureInfo savedCulture = Thread.CurrentThread.CurrentCulture;

        // The invariant culture starts its weeks on Sunday; the settings below say Monday, and the settings must win.
        public UtilsTests()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = savedCulture;
        }

        static void Use(FirstWeekStartType firstWeekStart, MonthCloseDayType monthCloseDay = MonthCloseDayType.LastDay)
        {
            Globals.Settings = new SettingsType("", "", "", PeriodicityType.Weekly, firstWeekStart, FirstDayOfWeekType.Monday,
                monthCloseDay, "", 0);
        }

        [Fact]
        public void FormatReferenceNumber_fills_the_tokens_of_each_periodicity()
        {
            Assert.Equal("2024030507", Utils.FormatReferenceNumber(PeriodicityType.Daily, "YYYYMMDD##", 20240305, 7));
            // Single letters drop the leading zero: day 05 gives 5, month 03 gives 3.
            Assert.Equal("5/3/24-12", Utils.FormatReferenceNumber(PeriodicityType.Daily, "D/M/YY-#", 20240305, 12));
            Assert.Equal("2024-09/005", Utils.FormatReferenceNumber(PeriodicityType.Weekly, "YYYY-BB/###", 202409, 5));
            Assert.Equal("24.3-003", Utils.FormatReferenceNumber(PeriodicityType.Monthly, "YY.M-###", 202403, 3));
            // No number yet: the trailing placeholders go.
            Assert.Equal("20240305", Utils.FormatReferenceNumber(PeriodicityType.Daily, "YYYYMMDD##", 20240305, 0));
        }

        [Fact]
        public void TempFileName_gives_no_name_when_the_Files_folder_cannot_be_made()
        {
            // The program sits in a folder where no folder may be made, as a protected program folder.
            TestFile.RunAsProgram("/sys/SIR.exe");
            try
            {
                string name = null;
                List<string> texts = FormDriver.Answer(DialogResult.OK, () => name = Utils.TempFileName("photo.jpg"));
                Assert.Equal("", name);
                Assert.StartsWith("Unable to create directory /sys/Files", texts.Single());
            }
            finally
            {
                TestFile.RunAsProgram();
            }
        }

        [Fact]
        public void GetWeekNumber_follows_the_first_week_rule_and_the_first_day_of_week()
        {
            Use(FirstWeekStartType.Jan1);
            // Sunday 1 Jan 2023 alone makes week 1 under Jan1; Monday 2 Jan opens week 2.
            Assert.Equal(202301, Utils.GetWeekNumber(new DateTime(2023, 1, 1)));
            Assert.Equal(202302, Utils.GetWeekNumber(new DateTime(2023, 1, 2)));
            // Under FirstFullWeek 2023's week 1 starts Monday 2 Jan. 2022's week 1 started Monday 3 Jan 2022,
            // and Monday 26 Dec 2022 is 357 days = 51 weeks later: week 52 of 2022, which holds Sunday 1 Jan 2023.
            Assert.Equal(202252, Utils.GetWeekNumber(new DateTime(2023, 1, 1), FirstWeekStartType.FirstFullWeek));
            Assert.Equal(202301, Utils.GetWeekNumber(new DateTime(2023, 1, 2), FirstWeekStartType.FirstFullWeek));
        }

        [Fact]
        public void GetLastDateOfWeekNumber_gives_the_Sunday_ending_the_week()
        {
            Use(FirstWeekStartType.Jan1);
            // Week 1 of 2023 is Sunday 1 Jan alone; week 2 is 2-8 Jan.
            Assert.Equal(new DateTime(2023, 1, 1), Utils.GetLastDateOfWeekNumber(202301));
            Assert.Equal(new DateTime(2023, 1, 8), Utils.GetLastDateOfWeekNumber(202302));
            Use(FirstWeekStartType.FirstFullWeek);
            // Week 1 of 2023 is 2-8 Jan; week 10 ends 63 days later, on 12 March (23 + 28 + 12 days).
            Assert.Equal(new DateTime(2023, 1, 8), Utils.GetLastDateOfWeekNumber(202301));
            Assert.Equal(new DateTime(2023, 3, 12), Utils.GetLastDateOfWeekNumber(202310));
            // 2024 starts on a Monday, so its week 1 is 1-7 Jan.
            Assert.Equal(new DateTime(2024, 1, 7), Utils.GetLastDateOfWeekNumber(202401));
            // A rule asked for wins over the file's: week 2 of 2023 under Jan1 ends on Sunday 8 Jan.
            Assert.Equal(new DateTime(2023, 1, 8), Utils.GetLastDateOfWeekNumber(202302, FirstWeekStartType.Jan1));
        }

        [Fact]
        public void InspectionMonth_moves_days_after_the_month_close_day_to_the_next_month()
        {
            // February 2024 ends on Thursday 29th: its last Friday is the 23rd, Saturday the 24th, Sunday the 25th.
            Use(FirstWeekStartType.Jan1, MonthCloseDayType.LastDay);
            Assert.Equal(202402, Utils.InspectionMonth(new DateTime(2024, 2, 29)));
            Use(FirstWeekStartType.Jan1, MonthCloseDayType.LastFriday);
            Assert.Equal(202402, Utils.InspectionMonth(new DateTime(2024, 2, 23)));
            Assert.Equal(202403, Utils.InspectionMonth(new DateTime(2024, 2, 24)));
            Use(FirstWeekStartType.Jan1, MonthCloseDayType.LastSaturday);
            Assert.Equal(202402, Utils.InspectionMonth(new DateTime(2024, 2, 24)));
            Assert.Equal(202403, Utils.InspectionMonth(new DateTime(2024, 2, 25)));
            Use(FirstWeekStartType.Jan1, MonthCloseDayType.LastSunday);
            Assert.Equal(202402, Utils.InspectionMonth(new DateTime(2024, 2, 25)));
            Assert.Equal(202403, Utils.InspectionMonth(new DateTime(2024, 2, 26)));
            // December 2024's last Sunday is the 29th, so Monday the 30th counts in January 2025.
            Assert.Equal(202501, Utils.InspectionMonth(new DateTime(2024, 12, 30)));
        }
    }
}
