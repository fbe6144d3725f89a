/*
 * Fills the main form's statistics panel with three groups of inspection figures, named B, C and A
 * after the fields they write. Group B counts the inspections list as it stands. Group C counts
 * the working month's priority and status records whose ids are not in that list. Group A counts
 * cumulative records up to each month, and its this-month counts are net of group B. Each group
 * also gets a previous-month ratio and a three-month average over the months before the working
 * month. Every result is stored in a form field before any text is written, so the B counts must
 * exist before group A subtracts them.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using static SIR.SIRTypes;


namespace SIR
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Reads inspections, allInspectionPriorities, allInspectionStatusPerMonth and the working
        /// dates directly, so these must be loaded before the call. Ratios are kept as fractions,
        /// such as 0.25 for a quarter, and become percentages only when shown. A ratio whose guard
        /// fails is not assigned here, so its field keeps the value it held before the call.
        /// </summary>
        private void ComputeStatistics()
        {
            DateTime aMonth = DateTime.MinValue;
            string yyyymm = "";
            int workingMonth = 0;

            SetStatFieldsVisible(true);

            // Group B counts over the inspections list itself. Future items are left out of the
            // raised and critical counts, so a list holding only Future items gives a raised count
            // of zero.
            if (inspections != null)
            {
                statBCountRaised = inspections.Count(n => n.InspectionStatus != StatusType.Future);
                statBCountClosed = inspections.Count(n => n.InspectionStatus == StatusType.Completed || n.InspectionStatus == StatusType.LateComplete);
                statBCountPending = inspections.Count(n => n.InspectionStatus == StatusType.InProgress || n.InspectionStatus == StatusType.NoAction);
                statBCountObsolete = inspections.Count(n => n.InspectionStatus == StatusType.Obsolete);
                statBCountCritical = inspections.Count(n => n.PriorityCritical == true && n.InspectionStatus != StatusType.Future);
                // Prevents a division by zero. With nothing raised, the two today ratios are not
                // reassigned. Example: 3 critical out of 12 raised gives 0.25, shown as 25%.
                if (statBCountRaised > 0)
                {
                    statB1PctCriticalToday = (decimal)statBCountCritical / (decimal)statBCountRaised;
                    statB2PctClosedToday = (decimal)statBCountClosed / (decimal)statBCountRaised;
                }
            }

            // aMonth is later only compared with MinValue, as the switch that allows group C.
            // Daily mode needs the upper date past the 1st, and Weekly mode past the 7th, so the
            // stepped-back date stays in the same calendar month. On those early days, or with any
            // other periodicity, aMonth is MinValue and group C is skipped.
            if (Globals.Settings.Periodicity == PeriodicityType.Daily && workingDateUpper.Day > 1)
            {
                aMonth = workingDateUpper.AddDays(-1);
            }
            else if (Globals.Settings.Periodicity == PeriodicityType.Weekly && workingDateUpper.Day > 7)
            {
                aMonth = workingDateUpper.AddDays(-7);
            }
            else if (Globals.Settings.Periodicity == PeriodicityType.Monthly)
            {
                aMonth = workingDateUpper.AddMonths(-1);
            }
            else
            {
                aMonth = DateTime.MinValue;
            }

            // The working month is an integer in yyyyMM form, which later steps split with /100
            // and %100. Monthly mode reads it from inspectionWorkingDate, and every other mode
            // derives it from workingDateUpper.
            if (Globals.Settings.Periodicity == PeriodicityType.Monthly)
            {
                workingMonth = inspectionWorkingDate;
            }
            else
            {
                workingMonth = Utils.InspectionMonth(workingDateUpper);
            }
            yyyymm = workingMonth.ToString();

            // Group C sources are the working month's priority and status records whose ids are
            // not in the inspections list. These queries are deferred, so each Count() below runs
            // them again against the current collections.
            var thisMonthsInspectionPriorities = from n in allInspectionPriorities
                                                 where n.InspectionMonth == workingMonth
                                                 && !inspections.Any(i => i.Id == n.Id)
                                                 select n;
            var thisMonthsStatuses = from n in allInspectionStatusPerMonth
                                     where n.InspectionMonth == workingMonth
                                     && !inspections.Any(i => i.Id == n.InspectionId)
                                     select n;
            // Group C is filled only when aMonth passed the periodicity test and the month has at
            // least one such priority record. Otherwise all C this-month fields keep their earlier
            // values.
            if (aMonth != DateTime.MinValue && thisMonthsInspectionPriorities.Count() > 0)
            {
                statCCountRaised = thisMonthsInspectionPriorities.Count();
                statCCountClosed = thisMonthsStatuses.Count(n => n.InspectionStatus == StatusType.Completed || n.InspectionStatus == StatusType.LateComplete);
                statCCountPending = thisMonthsStatuses.Count(n => n.InspectionStatus == StatusType.InProgress || n.InspectionStatus == StatusType.NoAction);
                statCCountObsolete = thisMonthsStatuses.Count(n => n.InspectionStatus == StatusType.Obsolete);
                statCCountCritical = thisMonthsInspectionPriorities.Count(n => n.PriorityCritical == true);
                // All four ratios divide by the priority record count. The closed, pending and
                // obsolete numerators come from the status records instead.
                if (statCCountRaised > 0)
                {
                    statC1PctCriticalThisMonth = (decimal)statCCountCritical / (decimal)statCCountRaised;
                    statC2PctClosedThisMonth = (decimal)statCCountClosed / (decimal)statCCountRaised;
                    statC3PctPendingThisMonth = (decimal)statCCountPending / (decimal)statCCountRaised;
                    statC4PctObsoleteThisMonth = (decimal)statCCountObsolete / (decimal)statCCountRaised;
                }
            }

            // Previous-month and three-month figures for groups B and C. i runs from 1 to 3,
            // stepping back from the first day of the working month. Example: working month 202403
            // gives 202402, 202401 and 202312, because AddMonths crosses into the previous year.
            int numberOfMonths = 0;
            for (int i = 1; i < 4; i++)
            {
                if (Globals.Settings.Periodicity == PeriodicityType.Monthly)
                {
                    // The date is built on day 1, so AddMonths never has to shorten the day. The
                    // month part must be 1 to 12, or the DateTime constructor throws.
                    aMonth = new DateTime(inspectionWorkingDate / 100, inspectionWorkingDate % 100, 1);
                    aMonth = aMonth.AddMonths(-i);
                    workingMonth = Int32.Parse(aMonth.ToString("yyyyMM"));
                }
                else
                {
                    // Non-monthly modes rebuild the same base month from workingDateUpper on every
                    // pass, then step back by i.
                    int yearAndMonth = Utils.InspectionMonth(workingDateUpper);
                    aMonth = new DateTime(yearAndMonth / 100, yearAndMonth % 100, 1);
                    aMonth = aMonth.AddMonths(-i);
                    workingMonth = Int32.Parse(aMonth.ToString("yyyyMM"));
                }

                // Unlike the group C queries, these month queries do not exclude ids that appear
                // in the inspections list.
                var allTheseInspectionPriorities = from n in allInspectionPriorities
                                                   where n.InspectionMonth == workingMonth
                                                   select n;
                var allTheseStatuses = from n in allInspectionStatusPerMonth
                                       where n.InspectionMonth == workingMonth
                                       select n;
                // A month with no priority records is skipped and not counted, which also keeps
                // the denominators below above zero.
                if (allTheseInspectionPriorities.Count() > 0)
                {
                    numberOfMonths++;
                    int allTheseClosed = allTheseStatuses.Count(n => n.InspectionStatus == StatusType.Completed || n.InspectionStatus == StatusType.LateComplete);
                    int allThesePending = allTheseStatuses.Count(n => n.InspectionStatus == StatusType.InProgress || n.InspectionStatus == StatusType.NoAction);
                    int allTheseObsolete = allTheseStatuses.Count(n => n.InspectionStatus == StatusType.Obsolete);
                    int allTheseCritical = allTheseInspectionPriorities.Count(n => n.PriorityCritical == true);
                    // Only the month directly before the working month sets the previous-month
                    // fields, and B and C receive identical values. If that month has no data,
                    // these fields keep their earlier values.
                    if (i == 1)
                    {
                        statB1PctCriticalPrevMonth = (decimal)allTheseCritical / (decimal)allTheseInspectionPriorities.Count();
                        statB2PctClosedPrevMonth = (decimal)allTheseClosed / (decimal)allTheseInspectionPriorities.Count();
                        statC1PctCriticalPrevMonth = (decimal)allTheseCritical / (decimal)allTheseInspectionPriorities.Count();
                        statC2PctClosedPrevMonth = (decimal)allTheseClosed / (decimal)allTheseInspectionPriorities.Count();
                        statC3PctPendingPrevMonth = (decimal)allThesePending / (decimal)allTheseInspectionPriorities.Count();
                        statC4PctObsoletePrevMonth = (decimal)allTheseObsolete / (decimal)allTheseInspectionPriorities.Count();
                    }
                    // The accumulators are zeroed once, at the first month with data, so sums from
                    // an earlier call are not carried over. If no month has data, they are left
                    // untouched.
                    if (numberOfMonths == 1)
                    {
                        statB1PctCritical3Month = 0;
                        statB2PctClosed3Month = 0;
                        statC1PctCritical3Month = 0;
                        statC2PctClosed3Month = 0;
                        statC3PctPending3Month = 0;
                        statC4PctObsolete3Month = 0;
                    }
                    statB1PctCritical3Month += (decimal)allTheseCritical / (decimal)allTheseInspectionPriorities.Count();
                    statB2PctClosed3Month += (decimal)allTheseClosed / (decimal)allTheseInspectionPriorities.Count();
                    statC1PctCritical3Month += (decimal)allTheseCritical / (decimal)allTheseInspectionPriorities.Count();
                    statC2PctClosed3Month += (decimal)allTheseClosed / (decimal)allTheseInspectionPriorities.Count();
                    statC3PctPending3Month += (decimal)allThesePending / (decimal)allTheseInspectionPriorities.Count();
                    statC4PctObsolete3Month += (decimal)allTheseObsolete / (decimal)allTheseInspectionPriorities.Count();
                }
            }
            // Turns the sums into a plain mean of the monthly ratios. With one month, the sum
            // already equals that month's ratio. Example: ratios 0.2 and 0.4 sum to 0.6 and
            // average 0.3, shown as 30%.
            if (numberOfMonths > 1)
            {
                statB1PctCritical3Month = statB1PctCritical3Month / numberOfMonths;
                statB2PctClosed3Month = statB2PctClosed3Month / numberOfMonths;
                statC1PctCritical3Month = statC1PctCritical3Month / numberOfMonths;
                statC2PctClosed3Month = statC2PctClosed3Month / numberOfMonths;
                statC3PctPending3Month = statC3PctPending3Month / numberOfMonths;
                statC4PctObsolete3Month = statC4PctObsolete3Month / numberOfMonths;
            }

            // Group A uses cumulative figures. i runs from 0 to 3: 0 is the working month itself,
            // and 1 to 3 are the three months before it. Each pass takes all records up to and
            // including that month.
            numberOfMonths = 0;
            for (int i = 0; i < 4; i++)
            {
                if (Globals.Settings.Periodicity == PeriodicityType.Monthly)
                {
                    aMonth = new DateTime(inspectionWorkingDate / 100, inspectionWorkingDate % 100, 1);
                    aMonth = aMonth.AddMonths(-i);
                    yyyymm = aMonth.ToString("yyyyMM");
                }
                else
                {
                    int ym = Utils.InspectionMonth(workingDateUpper);
                    aMonth = new DateTime(ym / 100, ym % 100, 1);
                    aMonth = aMonth.AddMonths(-i);
                    yyyymm = aMonth.ToString("yyyyMM");
                }
                workingMonth = Int32.Parse(yyyymm);

                var allTheseInspectionPriorities = from n in allInspectionPriorities
                                                   where n.InspectionMonth <= workingMonth
                                                   select n;
                // Keeps one status record per inspection, the one with the highest UpdateMonth
                // among months up to workingMonth, which gives each inspection's latest status as
                // of that month. OrderByDescending is stable, so on a tie the first such record in
                // the source wins.
                var allTheseStatuses = from n in allInspectionStatusPerMonth
                                       where n.InspectionMonth <= workingMonth
                                       group n by n.InspectionId into g
                                       select g.OrderByDescending(n => n.UpdateMonth).First() into l
                                       select l;
                // If there are no records up to that month, the pass adds no figures and is not
                // counted.
                if (allTheseInspectionPriorities.Count() > 0)
                {
                    // Only past months count toward the three-month average; the working month (i
                    // = 0) sets the this-month values instead.
                    if (i > 0)
                    {
                        numberOfMonths++;
                    }
                    int allTheseClosed = allTheseStatuses.Count(n => n.InspectionStatus == StatusType.Completed || n.InspectionStatus == StatusType.LateComplete);
                    int allThesePending = allTheseStatuses.Count(n => n.InspectionStatus == StatusType.InProgress || n.InspectionStatus == StatusType.NoAction);
                    int allTheseObsolete = allTheseStatuses.Count(n => n.InspectionStatus == StatusType.Obsolete);
                    int allTheseCritical = allTheseInspectionPriorities.Count(n => n.PriorityCritical == true);
                    // This-month counts are the cumulative totals minus the group B counts from
                    // the inspections list. Example: 40 cumulative raised and 12 in the list give
                    // 28 raised. If the net raised count is zero or below, the four ratios are not
                    // reassigned.
                    if (i == 0)
                    {
                        statACountRaised = allTheseInspectionPriorities.Count() - statBCountRaised;
                        statACountClosed = allTheseClosed - statBCountClosed;
                        statACountPending = allThesePending - statBCountPending;
                        statACountObsolete = allTheseObsolete - statBCountObsolete;
                        statACountCritical = allTheseCritical - statBCountCritical;
                        if (statACountRaised > 0)
                        {
                            statA1PctCriticalThisMonth = (decimal)statACountCritical / (decimal)statACountRaised;
                            statA2PctClosedThisMonth = (decimal)statACountClosed / (decimal)statACountRaised;
                            statA3PctPendingThisMonth = (decimal)statACountPending / (decimal)statACountRaised;
                            statA4PctObsoleteThisMonth = (decimal)statACountObsolete / (decimal)statACountRaised;
                        }
                    }
                    // The previous-month ratios use the full cumulative totals of the month before
                    // the working month, without subtracting group B.
                    if (i == 1)
                    {
                        statA1PctCriticalPrevMonth = (decimal)allTheseCritical / (decimal)allTheseInspectionPriorities.Count();
                        statA2PctClosedPrevMonth = (decimal)allTheseClosed / (decimal)allTheseInspectionPriorities.Count();
                        statA3PctPendingPrevMonth = (decimal)allThesePending / (decimal)allTheseInspectionPriorities.Count();
                        statA4PctObsoletePrevMonth = (decimal)allTheseObsolete / (decimal)allTheseInspectionPriorities.Count();
                    }
                    // numberOfMonths stays 0 during i = 0, so the reset happens at the first past
                    // month with data, just before its first addition.
                    if (numberOfMonths == 1)
                    {
                        statA1PctCritical3Month = 0;
                        statA2PctClosed3Month = 0;
                        statA3PctPending3Month = 0;
                        statA4PctObsolete3Month = 0;
                    }
                    if (i > 0)
                    {
                        statA1PctCritical3Month += (decimal)allTheseCritical / (decimal)allTheseInspectionPriorities.Count();
                        statA2PctClosed3Month += (decimal)allTheseClosed / (decimal)allTheseInspectionPriorities.Count();
                        statA3PctPending3Month += (decimal)allThesePending / (decimal)allTheseInspectionPriorities.Count();
                        statA4PctObsolete3Month += (decimal)allTheseObsolete / (decimal)allTheseInspectionPriorities.Count();
                    }
                }
            }
            // Averages over the past months that had data, in the same way as for groups B and C.
            if (numberOfMonths > 1)
            {
                statA1PctCritical3Month = statA1PctCritical3Month / numberOfMonths;
                statA2PctClosed3Month = statA2PctClosed3Month / numberOfMonths;
                statA3PctPending3Month = statA3PctPending3Month / numberOfMonths;
                statA4PctObsolete3Month = statA4PctObsolete3Month / numberOfMonths;
            }

            // Each ratio is multiplied by 100 and formatted with "0.##", which rounds to two
            // places and drops trailing zeros. For example, 0.5 shows as 50% and 0.1234 as 12.34%.
            // A ratio outside its test's range shows the N/A label from Utils.AppLabel instead.
            StatBCountRaisedTextBox.Text = Utils.AppLabel("Total", "106") + ": " + statBCountRaised.ToString();
            StatBCountCriticalTextBox.Text = Utils.AppLabel("Critical", "105") + ": " + statBCountCritical.ToString();
            StatBCountClosedTextBox.Text = Utils.AppLabel("Closed", "108l") + ": " + statBCountClosed.ToString();
            StatBCountPendingTextBox.Text = Utils.AppLabel("Pending", "108d") + ": " + statBCountPending.ToString();
            // The today ratios test > -1 rather than >= 0, so only values of -1 or below show N/A.
            // They also pass CurrentCulture explicitly, which the other formats use by default.
            StatB1PctTodayTextBox.Text = Utils.AppLabel("Today", "107") + ": " + (statB1PctCriticalToday > -1 ? (statB1PctCriticalToday * 100).ToString("0.##", System.Globalization.CultureInfo.CurrentCulture) + "%" : Utils.AppLabel("N/A", "Rep28"));
            StatB1PctPrevMonthTextBox.Text = Utils.AppLabel("PREV.MONTH", "108") + ": " + (statB1PctCriticalPrevMonth >= 0 ? (statB1PctCriticalPrevMonth * 100).ToString("0.##") + "%" : Utils.AppLabel("N/A", "Rep28"));
            StatB1Pct3MonthTextBox.Text = Utils.AppLabel("3-MONTH", "108a") + ": " + (statB1PctCritical3Month >= 0 ? (statB1PctCritical3Month * 100).ToString("0.##") + "%" : Utils.AppLabel("N/A", "Rep28"));
            StatB2PctTodayTextBox.Text = Utils.AppLabel("Today", "107") + ": " + (statB2PctClosedToday > -1 ? (statB2PctClosedToday * 100).ToString("0.##", System.Globalization.CultureInfo.CurrentCulture) + "%" : Utils.AppLabel("N/A", "Rep28"));
            StatB2PctPrevMonthTextBox.Text = Utils.AppLabel("PREV.MONTH", "108") + ": " + (statB2PctClosedPrevMonth >= 0 ? (statB2PctClosedPrevMonth * 100).ToString("0.##") + "%" : Utils.AppLabel("N/A", "Rep28"));
            StatB2Pct3MonthTextBox.Text = Utils.AppLabel("3-MONTH", "108a") + ": " + (statB2PctClosed3Month >= 0 ? (statB2PctClosed3Month * 100).ToString("0.##") + "%" : Utils.AppLabel("N/A", "Rep28"));

            // Group C count boxes carry a label prefix, but the ratio boxes below hold only the
            // percentage text.
            StatCCountRaisedTextBox.Text = Utils.AppLabel("Raised", "106") + ": " + statCCountRaised.ToString();
            StatCCountCriticalTextBox.Text = Utils.AppLabel("Critical", "105") + ": " + statCCountCritical.ToString();
            StatCCountClosedTextBox.Text = Utils.AppLabel("Closed", "108l") + ": " + statCCountClosed.ToString();
            StatCCountPendingTextBox.Text = Utils.AppLabel("Pending", "108d") + ": " + statCCountPending.ToString();
            StatCCountObsoleteTextBox.Text = Utils.AppLabel("Obsolete", "108e") + ": " + statCCountObsolete.ToString();
            StatC1ThisMonthTextBox.Text = statC1PctCriticalThisMonth >= 0 ? (statC1PctCriticalThisMonth * 100).ToString("0.##") + "%" : Utils.AppLabel("N/A", "Rep28");
            StatC1PrevMonthTextBox.Text = statC1PctCriticalPrevMonth >= 0 ? (statC1PctCriticalPrevMonth * 100).ToString("0.##") + "%" : Utils.AppLabel("N/A", "Rep28");
            StatC13MonthTextBox.Text = statC1PctCritical3Month >= 0 ? (statC1PctCritical3Month * 100).ToString("0.##") + "%" : Utils.AppLabel("N/A", "Rep28");
            StatC2ThisMonthTextBox.Text = statC2PctClosedThisMonth >= 0 ? (statC2PctClosedThisMonth * 100).ToString("0.##") + "%" : Utils.AppLabel("N/A", "Rep28");
            StatC2PrevMonthTextBox.Text = statC2PctClosedPrevMonth >= 0 ? (statC2PctClosedPrevMonth * 100).ToString("0.##") + "%" : Utils.AppLabel("N/A", "Rep28");
            StatC23MonthTextBox.Text = statC2PctClosed3Month >= 0 ? (statC2PctClosed3Month * 100).ToString("0.##") + "%" : Utils.AppLabel("N/A", "Rep28");
            StatC3ThisMonthTextBox.Text = statC3PctPendingThisMonth >= 0 ? (statC3PctPendingThisMonth * 100).ToString("0.##") + "%" : Utils.AppLabel("N/A", "Rep28");
            StatC3PrevMonthTextBox.Text = statC3PctPendingPrevMonth >= 0 ? (statC3PctPendingPrevMonth * 100).ToString("0.##") + "%" : Utils.AppLabel("N/A", "Rep28");
            StatC33MonthTextBox.Text = statC3PctPending3Month >= 0 ? (statC3PctPending3Month * 100).ToString("0.##") + "%" : Utils.AppLabel("N/A", "Rep28");
            StatC4ThisMonthTextBox.Text = statC4PctObsoleteThisMonth >= 0 ? (statC4PctObsoleteThisMonth * 100).ToString("0.##") + "%" : Utils.AppLabel("N/A", "Rep28");
            StatC4PrevMonthTextBox.Text = statC4PctObsoletePrevMonth >= 0 ? (statC4PctObsoletePrevMonth * 100).ToString("0.##") + "%" : Utils.AppLabel("N/A", "Rep28");
            StatC43MonthTextBox.Text = statC4PctObsolete3Month >= 0 ? (statC4PctObsolete3Month * 100).ToString("0.##") + "%" : Utils.AppLabel("N/A", "Rep28");

            // Group A text follows the group C pattern; the counts shown are the net this-month
            // counts computed when i was 0.
            StatACountRaisedTextBox.Text = Utils.AppLabel("Raised", "106") + ": " + statACountRaised.ToString();
            StatACountCriticalTextBox.Text = Utils.AppLabel("Critical", "105") + ": " + statACountCritical.ToString();
            StatACountClosedTextBox.Text = Utils.AppLabel("Closed", "108l") + ": " + statACountClosed.ToString();
            StatACountPendingTextBox.Text = Utils.AppLabel("Pending", "108d") + ": " + statACountPending.ToString();
            StatACountObsoleteTextBox.Text = Utils.AppLabel("Obsolete", "108e") + ": " + statACountObsolete.ToString();
            StatA1ThisMonthTextBox.Text = statA1PctCriticalThisMonth >= 0 ? (statA1PctCriticalThisMonth * 100).ToString("0.##") + "%" : Utils.AppLabel("N/A", "Rep28");
            StatA1PrevMonthTextBox.Text = statA1PctCriticalPrevMonth >= 0 ? (statA1PctCriticalPrevMonth * 100).ToString("0.##") + "%" : Utils.AppLabel("N/A", "Rep28");
            StatA13MonthTextBox.Text = statA1PctCritical3Month >= 0 ? (statA1PctCritical3Month * 100).ToString("0.##") + "%" : Utils.AppLabel("N/A", "Rep28");
            StatA2ThisMonthTextBox.Text = statA2PctClosedThisMonth >= 0 ? (statA2PctClosedThisMonth * 100).ToString("0.##") + "%" : Utils.AppLabel("N/A", "Rep28");
            StatA2PrevMonthTextBox.Text = statA2PctClosedPrevMonth >= 0 ? (statA2PctClosedPrevMonth * 100).ToString("0.##") + "%" : Utils.AppLabel("N/A", "Rep28");
            StatA23MonthTextBox.Text = statA2PctClosed3Month >= 0 ? (statA2PctClosed3Month * 100).ToString("0.##") + "%" : Utils.AppLabel("N/A", "Rep28");
            StatA3ThisMonthTextBox.Text = statA3PctPendingThisMonth >= 0 ? (statA3PctPendingThisMonth * 100).ToString("0.##") + "%" : Utils.AppLabel("N/A", "Rep28");
            StatA3PrevMonthTextBox.Text = statA3PctPendingPrevMonth >= 0 ? (statA3PctPendingPrevMonth * 100).ToString("0.##") + "%" : Utils.AppLabel("N/A", "Rep28");
            StatA33MonthTextBox.Text = statA3PctPending3Month >= 0 ? (statA3PctPending3Month * 100).ToString("0.##") + "%" : Utils.AppLabel("N/A", "Rep28");
            StatA4ThisMonthTextBox.Text = statA4PctObsoleteThisMonth >= 0 ? (statA4PctObsoleteThisMonth * 100).ToString("0.##") + "%" : Utils.AppLabel("N/A", "Rep28");
            StatA4PrevMonthTextBox.Text = statA4PctObsoletePrevMonth >= 0 ? (statA4PctObsoletePrevMonth * 100).ToString("0.##") + "%" : Utils.AppLabel("N/A", "Rep28");
            StatA43MonthTextBox.Text = statA4PctObsolete3Month >= 0 ? (statA4PctObsolete3Month * 100).ToString("0.##") + "%" : Utils.AppLabel("N/A", "Rep28");
        }
    }
}
