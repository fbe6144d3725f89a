/*
 * Static helpers for a Windows Forms application: recursive control walking and font resizing,
 * relative placement of controls, label and message lookup in the Globals dictionaries with
 * placeholder rewriting, character-shift hex encodings, activation and deactivation code building
 * and file writing, and week, month and reference-number arithmetic driven by Globals.Settings.
 * GetAllControls refills a shared static list that SetFont then walks. Label helpers swallow
 * lookup failures and leave the control's text as it was. GetLastDateOfWeekNumber probes
 * GetWeekNumber one day at a time, and GetWeekDateRange and CountOfMonths build on both.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Globalization;
using System.Reflection;
using System.IO;
using System.Linq;
using System.Management;
using System.Drawing;
using System.Windows.Forms;
using System.Security;
using System.Xml.Serialization;

namespace SIR
{
    class Utils
    {
        /// <summary>
        /// One shared tooltip instance holds every tooltip set through the TextBox overload of
        /// SetText.
        /// </summary>
        static ToolTip utilsToolTip = new ToolTip();
        /// <summary>
        /// Depth-first walk: each child's descendants are added before the child, so a panel
        /// holding a button yields the button, then the panel; the container passed in is never
        /// added.
        /// </summary>
        private static void GetAll(Control container)
        {
            foreach (Control c in container.Controls)
            {
                GetAll(c);
                ControlList.Add(c);
            }
        }
        /// <summary>
        /// Shared result buffer: GetAllControls clears and refills this same list on each call.
        /// </summary>
        public static List<Control> ControlList = new List<Control>();
        /// <summary>
        /// Returns ControlList itself, not a copy, so a caller still iterating an earlier result
        /// sees it cleared and refilled by the next call.
        /// </summary>
        public static List<Control> GetAllControls(Control container)
        {
            ControlList.Clear();
            GetAll(container);
            return ControlList;
        }
        /// <summary>
        /// Returns a path for fileName inside a "Files" folder beside the executable, creating the
        /// folder when missing; if creation fails with an I/O or access error it shows a message
        /// box and returns "".
        /// </summary>
        public static string TempFileName(string fileName)
        {
            string tempPath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Files");
            try
            { if (!Directory.Exists(tempPath)) Directory.CreateDirectory(tempPath); }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                MessageBox.Show("Unable to create directory " + tempPath + "\r\n(" + e.Message + ")", AppMessage("SIR"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return "";
            }

            // Only the file-name part of the argument is kept; any directory in fileName is
            // dropped.
            string tempFile = Path.Combine(tempPath, Path.GetFileName(fileName));
            // A combined path longer than 200 characters falls back to the system temp folder with
            // the same file name.
            if (tempFile.Length > 200)
                tempFile = Path.Combine(Path.GetTempPath(), Path.GetFileName(fileName));

            return tempFile;
        }
        //---------------------------------------------------------------------------- 
        public static void SetFont(Control ctrl)
        {
            // Walks every descendant of ctrl, but not ctrl itself, replacing each font with one of
            // the same family and style at Globals.CurrentFontSize.
            foreach (Control c in Utils.GetAllControls(ctrl))
            {
                // Only controls whose runtime type exposes a public Font property are changed.
                PropertyInfo fontProperty = c.GetType().GetProperty("Font");
                if (fontProperty != null)
                    c.Font = new Font(c.Font.FontFamily, Globals.CurrentFontSize, c.Font.Style);
            }
        }
        //---------------------------------------------------------------------------- 
        public static void PlaceUnder(Control control, Control relativeControl, int verticalOffset = 0, bool sameLeft = false, bool sameWidth = false)
        {
            // Puts control's top edge at relativeControl's bottom edge plus the offset; Top 10,
            // Height 20 and offset 5 give Top 35. Left and Width change only when their flags are
            // set.
            control.Top = relativeControl.Top + relativeControl.Height + verticalOffset;
            if (sameLeft) control.Left = relativeControl.Left;
            if (sameWidth) control.Width = relativeControl.Width;
        }
        //---------------------------------------------------------------------------- 
        public static void PlaceRight(Control control, Control relativeControl, int horizontalOffset = 0, bool sameTop = false, bool sameHeight = false)
        {
            // Horizontal counterpart of PlaceUnder: Left 10, Width 80 and offset 4 give Left 94.
            control.Left = relativeControl.Left + relativeControl.Width + horizontalOffset;
            if (sameTop) control.Top = relativeControl.Top;
            if (sameHeight) control.Height = relativeControl.Height;
        }
        //---------------------------------------------------------------------------- 
        public static void SetText(Control control, string id)
        {
            // A missing id makes the dictionary throw; the empty catch swallows it, so both a
            // missing id and an empty label leave the control's text unchanged.
            try
            {
                if (Globals.ApplicationLabels[id] != "")
                    control.Text = Globals.ApplicationLabels[id];
            }
            catch { };
        }
        //---------------------------------------------------------------------------- 
        public static void SetText(TextBox control, string textId, string toolTipId)
        {
            try
            {
                // Angle brackets are turned into braces before display, so "<name>" shows as
                // "{name}".
                if (Globals.ApplicationLabels[textId] != "")
                    control.Text = Globals.ApplicationLabels[textId].Replace('<', '{').Replace('>', '}');
                // Text and tooltip share one try block, so a missing textId also stops the tooltip
                // from being set.
                if (Globals.ApplicationLabels[toolTipId] != "")
                    utilsToolTip.SetToolTip(control, Globals.ApplicationLabels[toolTipId].Replace('<', '{').Replace('>', '}'));
            }
            catch { };
        }
        //---------------------------------------------------------------------------- 
        public static void SetText(ToolStripButton control, string textId, string toolTipId)
        {
            try
            {
                // Same lookup and bracket rewriting as the TextBox overload, but the tooltip goes
                // into the item's own ToolTipText.
                if (Globals.ApplicationLabels[textId] != "")
                    control.Text = Globals.ApplicationLabels[textId].Replace('<', '{').Replace('>', '}');
                if (Globals.ApplicationLabels[toolTipId] != "")
                    control.ToolTipText = Globals.ApplicationLabels[toolTipId].Replace('<', '{').Replace('>', '}');
            }
            catch { };
        }
        //---------------------------------------------------------------------------- 
        public static void SetText(ToolStripSplitButton control, string textId, string toolTipId)
        {
            try
            {
                if (Globals.ApplicationLabels[textId] != "")
                    control.Text = Globals.ApplicationLabels[textId].Replace('<', '{').Replace('>', '}');
                if (Globals.ApplicationLabels[toolTipId] != "")
                    control.ToolTipText = Globals.ApplicationLabels[toolTipId].Replace('<', '{').Replace('>', '}');
            }
            catch { };
        }
        //---------------------------------------------------------------------------- 
        public static void SetText(ToolStripMenuItem control, string id)
        {
            try
            {
                if (Globals.ApplicationLabels[id] != "")
                    control.Text = Globals.ApplicationLabels[id].Replace('<', '{').Replace('>', '}');
            }
            catch { };
        }
        //---------------------------------------------------------------------------- 
        public static void SetText(ToolTip toolTip, Button control, string textId, string toolTipId)
        {
            try
            {
                // Uses the ToolTip passed in by the caller rather than the shared utilsToolTip.
                if (Globals.ApplicationLabels[textId] != "")
                    control.Text = Globals.ApplicationLabels[textId].Replace('<', '{').Replace('>', '}');
                if (Globals.ApplicationLabels[toolTipId] != "")
                    toolTip.SetToolTip(control, Globals.ApplicationLabels[toolTipId].Replace('<', '{').Replace('>', '}'));
            }
            catch { };
        }
        //---------------------------------------------------------------------------- 
        private static string ReplaceStringParameters(string inString)
        {
            int pc = 0;
            string outString = inString.Replace("<line>", "\n");
            int j = outString.IndexOf("<parameter>");
            while (j >= 0)
            {
                outString = outString.Substring(0, j) + "{" + pc + "}" + outString.Substring(j + 11);
                pc++;
                j = outString.IndexOf("<parameter>");
            }
            return outString;
        }

        //---------------------------------------------------------------------------- 
        public static string AppLabel(string dfltText, string id)
        {
            // Prefers the configured label; an empty label or a missing id, whose exception is
            // caught, falls back to dfltText, and both paths pass through ReplaceStringParameters.
            try
            {
                if (Globals.ApplicationLabels[id] != "")
                    return ReplaceStringParameters(Globals.ApplicationLabels[id]);
                return ReplaceStringParameters(dfltText);
            }
            catch
            {
                return ReplaceStringParameters(dfltText);
            }
        }
        //---------------------------------------------------------------------------- 
        public static string AppLabel(string dfltText, string id, Dictionary<string, string> applicationLabels)
        {
            // Same as the overload above but reads the dictionary passed in; a null dictionary
            // also ends in the catch and yields dfltText.
            try
            {
                if (applicationLabels[id] != "")
                    return ReplaceStringParameters(applicationLabels[id]);
                return ReplaceStringParameters(dfltText);
            }
            catch
            {
                return ReplaceStringParameters(dfltText);
            }
        }
        //---------------------------------------------------------------------------- 
        public static string AppMessage(string id)
        {
            // There is no caller default here: a missing or empty message yields the literal
            // "Message [id]", so the key shows up in the UI.
            try
            {
                if (Globals.ApplicationMessages[id] != "")
                    return ReplaceStringParameters(Globals.ApplicationMessages[id]);
                else
                    return String.Format("Message [{0}]", id);
            }
            catch
            {
                return String.Format("Message [{0}]", id);
            }
        }
        //---------------------------------------------------------------------------- 
        public static string Enc(string str)
        {
            // Each character becomes its code plus a position shift of (i % 20) + 2, written as
            // uppercase hex; "AB" gives 65+2=67 → "43" and 66+3=69 → "45", so "4345".
            string s = "";
            int c;
            for (int i = 0; i < str.Length; i++)
            {
                c = Convert.ToInt32(str[i]) + (i % 20) + 2;
                // Dec reads exactly two hex digits per character, so a round trip holds only while
                // every shifted code lies between 16 and 255.
                s += c.ToString("X");
            }
            return s;
        }
        //---------------------------------------------------------------------------- 
        public static string Dec(string str)
        {
            // Undoes Enc by reading two hex digits at a time and subtracting the same (i % 20) +
            // 2; "4345" gives 0x43-2 = 'A' and 0x45-3 = 'B'. An odd trailing digit is ignored.
            try
            {
                string s = "";
                int c;
                for (int i = 0; i < str.Length / 2; i++)
                {
                    c = Convert.ToInt32(str.Substring(i * 2, 2), 16) - (i % 20) - 2;
                    s += ((char)c).ToString();
                }
                return s;
            }
            catch
            {
                // Any parse failure, such as non-hex input, returns a fixed string of ten dots
                // instead of throwing.
                return "..........";
            }
        }
        //---------------------------------------------------------------------------- 
        public static string Enc2(string str)
        {
            string s = "";
            for (int i = str.Length - 1; i > 0;i--)
                s += str[i].ToString();

            string a = "", a1 = "";
            int c, zero = Convert.ToInt32('A'), nineZero = Convert.ToInt32('0');
            // Same shifted-hex step as Enc, applied to the reversed text.
            for (int i = 0; i < s.Length; i++)
            {
                c = Convert.ToInt32(s[i]) + (i % 20) + 2;
                a += c.ToString("X");
            }
            // Second pass makes the result letters only: digits '0'-'9' become 'A'-'J', and hex
            // letters are moved up by 6 plus (i % 8).
            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] >= '0' && a[i] <= '9')
                    a1 += ((char)(zero + Convert.ToInt32(a[i]) - nineZero)).ToString();
                else if (a[i] >= 'A' && a[i] <= 'Z')
                    a1 += ((char)(Convert.ToInt32(a[i]) + 6 + (i % 8))).ToString();
            }


            return a1;
        }
        //---------------------------------------------------------------------------- 
        public static string Dec2(string str)
        {
            string s = "", s1 = "";
            int c, zero = Convert.ToInt32('A'), nineZero = Convert.ToInt32('0');
            // Letters 'A'-'J' are mapped back to digits '0'-'9', and 'K'-'Z' are moved down by 6
            // plus (i % 8).
            for (int i = 0; i < str.Length; i++)
            {
                if (str[i] >= 'A' && str[i] <= 'J')
                    s1 += ((char)(Convert.ToInt32(str[i]) - zero + nineZero)).ToString();
                else if (str[i] >= 'K' && str[i] <= 'Z')
                    s1 += ((char)(Convert.ToInt32(str[i]) - 6 - (i % 8))).ToString();
                s1 += ((char)(Convert.ToInt32(str[i]) - (i % 20))).ToString();
            }
            // Last stage reads s1 two hex digits at a time and removes the (i % 20) + 2 shift, as
            // Dec does.
            for (int i = 0; i < s1.Length / 2; i++)
            {
                c = Convert.ToInt32(s1.Substring(i * 2, 2), 16) - (i % 20) - 2;
                s += ((char)c).ToString();
            }
            return s;
        }
        //---------------------------------------------------------------------------- 
        public static string GetSerialNumber()
        {
            // Queries WMI Win32_Bios and returns the first non-null SerialNumber; a failed query
            // or no such value gives "None".
            ManagementObjectCollection mbsList;
            try
            {
                ManagementObjectSearcher mbs = new ManagementObjectSearcher("Select SerialNumber from Win32_Bios");
                mbsList = mbs.Get();
                // The searcher is disposed straight after Get; the returned collection is
                // enumerated afterwards.
                mbs.Dispose();
            }
            catch
            {
                return "None";
            };

            foreach (ManagementObject mo in mbsList)
            {
                object sn = mo["SerialNumber"];
                if (sn != null)
                    return (string)sn;
            }
            return "None";
        }
        //---------------------------------------------------------------------------- 
        public static string ExtractTypeExpDateCustomFromCode(string activationCode, ref int type, ref DateTime expirationDate, ref int custom)
        {
            // The hex digit at index 5 is an offset subtracted from every embedded field: index 9
            // holds the type, 6-7 the year past 2000, 15-16 the month, 25-26 the day, 18-19 the
            // custom value. The remaining characters 0-4, 8, 10-14, 17 and 20-24 are joined into
            // the 17-character returned key.
            try
            {
                int zero = Convert.ToInt32(activationCode.Substring(5, 1), 16);
                type = Convert.ToInt32(activationCode.Substring(9, 1), 16) - zero;
                int y = Convert.ToInt32(activationCode.Substring(6, 2), 16) - zero;
                int m = Convert.ToInt32(activationCode.Substring(15, 2), 16) - zero;
                int d = Convert.ToInt32(activationCode.Substring(25, 2), 16) - zero;
                expirationDate = DateTime.MinValue;
                // Only years 21 to 98 (2021-2098) with month 1-12 and day 1-31 are tried; anything
                // else leaves expirationDate at MinValue. With offset 3, year digits "1B" (27)
                // give 24, so 2024.
                if (y > 20 && y < 99 && m > 0 && m <= 12 && d > 0 && d < 32)
                {
                    try
                    {   // may generate exception because of leaps etc
                        expirationDate = new DateTime((Convert.ToInt32(activationCode.Substring(6, 2), 16) - zero) + 2000,
                                                      Convert.ToInt32(activationCode.Substring(15, 2), 16) - zero,
                                                      Convert.ToInt32(activationCode.Substring(25, 2), 16) - zero);
                    }
                    catch (Exception) { expirationDate = DateTime.MinValue; };
                }
                custom = Convert.ToInt32(activationCode.Substring(18, 2), 16) - zero;
                return activationCode.Substring(0, 5) + activationCode.Substring(8, 1) + activationCode.Substring(10, 5) + activationCode.Substring(17, 1) + activationCode.Substring(20, 5);
            }
            catch (Exception) 
            { 
                // A code shorter than 27 characters or a non-hex field returns ""; ref arguments
                // assigned before the failing parse keep their new values.
                return ""; 
            }
        }
        //---------------------------------------------------------------------------- 
        public static string ProduceActivationCode(string string1, string string2, string deactivationCode)
        {
            // Interleaves the two strings character by character, stopping at the shorter one, so
            // "abc" and "xyz" give "axbycz".
            string s = "";
            int i = 0;

            while (i < string1.Length && i < string2.Length)
            {
                if (i < string1.Length)
                    s += string1[i];
                else
                    s += ' ';
                if (i < string2.Length)
                    s += string2[i];
                else
                    s += ' ';
                i++;
            }
            // Pairs character i with character i + l, walking i from the middle down to 0;
            // "axbycz" with l = 3 gives "bz", "xc", "ay", so "bzxcay".
            string s1 = "";
            int l = s.Length / 2;
            for (i = l - 1; i >= 0; i--)
                s1 += string.Format("{0}{1}", s[i], s[i + l]);

            string s2 = "";
            for (i = 0; i < s1.Length; i++)
            {   
                // Shift of (i % 10) + 2 and then uppercase hex, like Enc but repeating every 10
                // positions.
                int c = Convert.ToInt32(s1[i]) + (i % 10) + 2;
                s2 += c.ToString("X");
            }
            // Only the last 15 hex digits are kept, at most three groups of five.
            if (s2.Length> 15)
                s2 = s2.Substring(s2.Length - 15);

            // A dash follows every fifth digit, so a full code reads XXXXX-XXXXX-XXXXX, 17
            // characters, with the dash after the last group trimmed.
            string s3 = "";
            for (i = 0; i < s2.Length; i++)
            {
                s3 += s2[i];
                if (i % 5 == 4) s3 += "-";
            }
            s3 = s3.TrimEnd(new char[] { '-' });
            // Without a deactivation code, the dashed value is the result.
            if (deactivationCode == "")
                return s3.TrimEnd(new char[] { '-' });

            char[] arr = s3.ToCharArray();
            int d1 = 0;
            int d2 = 0;
            int d3 = 0;
            // d1, d2 and d3 are each five-digit group of the deactivation code (starting at 0, 6
            // and 12) taken modulo 16, which is that group's last hex digit.
            d1 = Convert.ToInt32(deactivationCode.Substring(0, 5), 16) % 16;
            d2 = Convert.ToInt32(deactivationCode.Substring(6, 5), 16) % 16;
            d3 = Convert.ToInt32(deactivationCode.Substring(12, 5), 16) % 16;

            // In each group, even positions add the matching d value and odd positions subtract
            // it, modulo 16; digit 'A' with d1 = 7 becomes (10+7)%16 = 1 at an even position and
            // (10+16-7)%16 = 3 at an odd one. This needs the full 17-character form of s3.
            for (int j=0; j<5; j++)
            {
                if (j % 2 == 0)
                {
                    arr[j] = ((Convert.ToInt32(s3.Substring(j, 1), 16) + d1) % 16).ToString("X")[0];
                    arr[j + 6] = ((Convert.ToInt32(s3.Substring(j + 6, 1), 16) + d2) % 16).ToString("X")[0];
                    arr[j + 12] = ((Convert.ToInt32(s3.Substring(j + 12, 1), 16) + d3) % 16).ToString("X")[0];
                }
                else
                {
                    arr[j] = ((Convert.ToInt32(s3.Substring(j, 1), 16) + 16 - d1) % 16).ToString("X")[0];
                    arr[j + 6] = ((Convert.ToInt32(s3.Substring(j + 6, 1), 16) + 16 - d2) % 16).ToString("X")[0];
                    arr[j + 12] = ((Convert.ToInt32(s3.Substring(j + 12, 1), 16) + 16 - d3) % 16).ToString("X")[0];
                }
            }
            return new string(arr);
        }
        //---------------------------------------------------------------------------- 
        public static string ProduceDeactivationCode(string string1, string string2, string deactivationCode)
        {
            // Starts from the activation code for the same inputs and rotates the three groups
            // position by position: at even positions group 1 moves to 2, 2 to 3, 3 to 1; at odd
            // positions group 1 moves to 3, 2 to 1, 3 to 2. The dashes at 5 and 11 stay put.
            char[] arr = Utils.ProduceActivationCode(string1, string2, deactivationCode).ToCharArray();
            for (int j = 0; j < 5; j++)
            {
                if (j % 2 == 0)
                {
                    Char t = arr[j + 12];
                    arr[j + 12] = arr[j + 6];
                    arr[j + 6] = arr[j];
                    arr[j] = t;
                }
                else
                {
                    Char t = arr[j + 12];
                    arr[j + 12] = arr[j];
                    arr[j] = arr[j + 6];
                    arr[j + 6] = t;
                }
            }
            return new string(arr);
        }
        //---------------------------------------------------------------------------- 
        public static void WriteActivationFile(string activationFile, string string1, string string2, string string3)
        {
            // A file left read-only and hidden by an earlier write is reset to Normal first,
            // otherwise StreamWriter could not overwrite it.
            if (File.Exists(activationFile)) File.SetAttributes(activationFile, FileAttributes.Normal);
            using (StreamWriter sw = new StreamWriter(activationFile))
            {
                sw.WriteLine(string1);
                sw.WriteLine(string2);
                // An empty third value writes only two lines.
                if (string3.Length > 0)
                    sw.WriteLine(string3);
            }
            // Left read-only and hidden, which is why every write here clears the attributes
            // first.
            File.SetAttributes(activationFile, FileAttributes.ReadOnly | FileAttributes.Hidden);
        }
        //---------------------------------------------------------------------------- 
        public static void WriteDeactivationFile(string deactivationFile, string[] string2)
        {
            if (File.Exists(deactivationFile)) File.SetAttributes(deactivationFile, FileAttributes.Normal);
            using (StreamWriter sw = new StreamWriter(deactivationFile))
            {
                // Empty entries are skipped, so line positions in the file need not match array
                // indexes.
                for (int i=0; i<string2.Length; i++)
                    if (string2[i].Length>0)
                        sw.WriteLine(string2[i]);
            }
            File.SetAttributes(deactivationFile, FileAttributes.ReadOnly | FileAttributes.Hidden);
        }
        //---------------------------------------------------------------------------- 
        public static void WriteInstallationFolderFile()
        {
            // Keeps one "abbreviation=executable path" line in a file in the user's Personal
            // (Documents) folder: this application's line is replaced in place or appended, and
            // other lines are kept.
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Properties.Resources.InstallationFolderFile);
            string indicator = Properties.Resources.ApplicationAbbreviation + "=" + Application.ExecutablePath;
            if (File.Exists(file))
            {
                File.SetAttributes(file, FileAttributes.Normal);
                List<string> contents = File.ReadAllText(file).Split(new string[] { Environment.NewLine }, StringSplitOptions.None).ToList();
                // indOp states: 0 line already correct, 1 line replaced, 2 no matching line found,
                // so one is appended.
                short indOp = 2; // 0 = the indicator is already in place
                for (int i = 0; i < contents.Count; i++)
                {
                    // j > 0 needs a non-empty key before "="; the loop stops at the first line
                    // whose key matches.
                    int j = contents[i].IndexOf("=");
                    if (j > 0 && contents[i].Substring(0, j) == Properties.Resources.ApplicationAbbreviation)
                    {
                        if (indicator == contents[i])
                            indOp = 0;
                        else
                        {
                            contents[i] = indicator;
                            indOp = 1;
                        }
                        break;
                    }
                }
                // The file is rewritten only when a line was replaced or added.
                if (indOp > 0)
                {
                    if (indOp == 2) contents.Add(indicator);
                    System.IO.File.WriteAllText(file, string.Join(Environment.NewLine, contents));
                }
            }
            else
                System.IO.File.WriteAllText(file, indicator);
            // Read-only and hidden are set on every path, including when nothing was rewritten.
            File.SetAttributes(file, FileAttributes.ReadOnly | FileAttributes.Hidden);
        }
        //----------------------------------------------------------------------------
        public static int GetWeekNumber(DateTime dt, SIRTypes.FirstWeekStartType? firstWeekStart = null)
        {
            // Returns year * 100 + week, so week 5 of 2024 gives 202405; the week rule comes from
            // the argument or else Globals.Settings, the first weekday always from
            // Globals.Settings, and week counting from the current culture's calendar.
            CultureInfo ci = CultureInfo.CurrentCulture;
            Calendar cal = ci.Calendar;
            int rc = dt.Year * 100;
            SIRTypes.FirstWeekStartType firstWeekStartVal = firstWeekStart == null ? Globals.Settings.FirstWeekStart : (SIRTypes.FirstWeekStartType)firstWeekStart;
            CalendarWeekRule rule = firstWeekStartVal == SIRTypes.FirstWeekStartType.FirstFullWeek ? CalendarWeekRule.FirstFullWeek : CalendarWeekRule.FirstDay;
            DayOfWeek firstDayOfWeek = (DayOfWeek)Globals.Settings.FirstDayOfWeek;
            int wn = cal.GetWeekOfYear(dt, rule, firstDayOfWeek);
            if (firstWeekStartVal == SIRTypes.FirstWeekStartType.FirstFullWeek)
            {
                // Under FirstFullWeek, early January days can fall in week 52 or 53 of the year
                // before; stepping back to the start of their week finds that year. With Sunday
                // first, Saturday 1 Jan 2022 is week 52, its week starts 26 Dec 2021, giving
                // 202152.
                if (wn > 51)
                {
                    int dif = 0;
                    while (dt.AddDays(dif).DayOfWeek != firstDayOfWeek)
                        dif--;
                    rc = dt.AddDays(dif).Year * 100;
                }
            }
            return rc + wn;
        }
        //----------------------------------------------------------------------------
        public static DateTime GetLastDateOfWeekNumber(int weekNumber, SIRTypes.FirstWeekStartType? firstWeekStart = null)
        {
            // Splits a yyyyww number and counts days from 1 Jan until the week boundary:
            // FirstFullWeek counts days before week 1 and adds wn whole weeks, FirstDay counts the
            // days of week 1 and adds wn - 1 weeks; rSum - 1 turns the count into a date offset.
            // FirstDay, Sunday-first 2024: week 1 runs 1-6 Jan, rSum becomes 5, week 3 ends 6 Jan
            // + 14 = 20 Jan.
            int yr = weekNumber / 100;
            int wn = weekNumber % 100;
            DateTime dt = new DateTime(yr, 1, 1);
            int rSum = 0;
            if ((firstWeekStart == null ? Globals.Settings.FirstWeekStart : (SIRTypes.FirstWeekStartType)firstWeekStart) == SIRTypes.FirstWeekStartType.FirstFullWeek)
            {
                while (GetWeekNumber(dt, firstWeekStart) % 100 > 1) { dt = dt.AddDays(1); rSum++; };
                rSum -= 1;
                return new DateTime(yr, 1, 1).AddDays(wn * 7 + rSum);
            }
            while (GetWeekNumber(dt, firstWeekStart) % 100 == 1) { dt = dt.AddDays(1); rSum++; };
            rSum -= 1;
            return new DateTime(yr, 1, 1).AddDays((wn - 1) * 7 + rSum);    
        }
        //----------------------------------------------------------------------------
        public void GetWeekDateRange(int weekNumber, out DateTime dateFrom, out DateTime dateTo)
        {
            // Steps back from the week's last day while GetWeekNumber still returns weekNumber, so
            // dateFrom is the week's first day; both calls use the week rule from
            // Globals.Settings.
            dateTo = GetLastDateOfWeekNumber(weekNumber);
            DateTime di = dateTo.AddDays(-1);
            while (GetWeekNumber(di) == weekNumber)
                di = di.AddDays(-1);
            dateFrom = di.AddDays(1);
        }
        //----------------------------------------------------------------------------
        public static int CountOfMonths()
        {
            // Each row is read as periodicity, minimum and maximum period; daily values become
            // yyyyMM by dividing by 100, weekly ones become the month of their week's first day,
            // monthly ones are used as they are, and other periodicities are ignored. The result
            // counts months inclusively: 202311 to 202402 gives (2+24288) - (11+24276) + 1 = 4.
            var minMaxPeriodicities = DBHandler.getMinMaxMonthPerPeriodicity();
            if (minMaxPeriodicities.Count == 0)
                return 0;

            // minMonth starts at the current month, so a range made only of later periods still
            // counts from now; maxMonth starts at 0.
            int minMonth = int.Parse(DateTime.Now.ToString("yyyyMM")), maxMonth = 0;
            int minMonthCurrent = 0, maxMonthCurrent = 0;
            foreach (int[] period in minMaxPeriodicities)
            {
                switch (period[0])
                {
                case (int)SIRTypes.PeriodicityType.Daily:
                    minMonthCurrent = period[1]/100;
                    if (minMonthCurrent < minMonth) minMonth = minMonthCurrent;
                    maxMonthCurrent = period[2] / 100;
                    if (maxMonthCurrent > maxMonth) maxMonth = maxMonthCurrent;
                    break;
                case (int)SIRTypes.PeriodicityType.Weekly:
                    // Weekly rows always use the Jan1 week rule, whatever the settings say; six
                    // days before the week's last day is the day whose month is taken.
                    DateTime di = GetLastDateOfWeekNumber(period[1], SIRTypes.FirstWeekStartType.Jan1).AddDays(-6);
                    minMonthCurrent = int.Parse(di.ToString("yyyyMM"));
                    if (minMonthCurrent < minMonth) minMonth = minMonthCurrent;
                    di = GetLastDateOfWeekNumber(period[2], SIRTypes.FirstWeekStartType.Jan1).AddDays(-6);
                    maxMonthCurrent = int.Parse(di.ToString("yyyyMM"));
                    if (maxMonthCurrent > maxMonth) maxMonth = maxMonthCurrent;
                    break;
                case (int)SIRTypes.PeriodicityType.Monthly:
                    minMonthCurrent = period[1];
                    if (minMonthCurrent < minMonth) minMonth = minMonthCurrent;
                    maxMonthCurrent = period[2];
                    if (maxMonthCurrent > maxMonth) maxMonth = maxMonthCurrent;
                    break;
                }
            }
            return (maxMonth % 100 + (maxMonth / 100) * 12 - (minMonth % 100 + (minMonth / 100) * 12)) + 1;
        }
        //----------------------------------------------------------------------------
        public static int InspectionMonth(DateTime dt)
        {
            // Returns the yyyyMM month a date is booked to: the close day is the month's last day
            // or its last Sunday, Saturday or Friday, per Globals.Settings, and later dates move
            // to the next month. With LastFriday, Saturday 31 Aug 2024 is after Friday 30 Aug, so
            // it gives 202409.
            int invDate = 0;
            DateTime mcDate = DateTime.Now;
            DateTime auxDate = new DateTime(dt.Year, dt.Month, 1);
            auxDate = auxDate.AddMonths(1);
            mcDate = auxDate.AddDays(-1);
            switch (Globals.Settings.MonthCloseDay)
            {
            case SIRTypes.MonthCloseDayType.LastDay:
                break;
            case SIRTypes.MonthCloseDayType.LastSunday:
                while (mcDate.DayOfWeek != DayOfWeek.Sunday)
                    mcDate = mcDate.AddDays(-1);
                break;
            case SIRTypes.MonthCloseDayType.LastSaturday:
                while (mcDate.DayOfWeek != DayOfWeek.Saturday)
                    mcDate = mcDate.AddDays(-1);
                break;
            case SIRTypes.MonthCloseDayType.LastFriday:
                while (mcDate.DayOfWeek != DayOfWeek.Friday)
                    mcDate = mcDate.AddDays(-1);
                break;
            }
            // mcDate is at midnight, so a dt carrying a time of day later than 00:00 on the close
            // day itself already counts toward the next month.
            if (dt <= mcDate)
                invDate = int.Parse(dt.ToString("yyyyMM"));
            else
            {
                // AddMonths clamps the day at the end of a shorter month, which does not matter
                // because only yyyyMM is used.
                auxDate = dt.AddMonths(1);
                invDate = int.Parse(auxDate.ToString("yyyyMM"));
            }
            return invDate;
        }
        //---------------------------------------------------------------------------- 
        public static string FormatReferenceNumber(SIRTypes.PeriodicityType periodicity, string RefNoFormat, int workingDate, int sequenceNumber)
        {
            // Replaces tokens longest first so "YYYY" is not eaten by "YY" nor "MM" by "M"; any
            // such letter anywhere in the format is replaced, prefix included. Daily
            // "INV-YYMMDD-###" with 20240305 and sequence 7 gives "INV-240305-007"; workingDate
            // must carry yyyyMMdd, yyyyww or yyyyMM digits to match its periodicity.
            string rc = RefNoFormat;
            string wd = workingDate.ToString();
            switch (periodicity)
            {
            case SIRTypes.PeriodicityType.Daily:
                rc = rc.Replace("YYYY", wd.Substring(0, 4));
                rc = rc.Replace("YY", wd.Substring(2, 2));
                rc = rc.Replace("MM", wd.Substring(4, 2));
                rc = rc.Replace("M", wd.Substring(4, 2).TrimStart(new char[] { '0' }));
                rc = rc.Replace("DD", wd.Substring(6, 2));
                rc = rc.Replace("D", wd.Substring(6, 2).TrimStart(new char[] { '0' }));
                break;
            case SIRTypes.PeriodicityType.Weekly:
                rc = rc.Replace("YYYY", wd.Substring(0, 4));
                rc = rc.Replace("YY", wd.Substring(2, 2));
                rc = rc.Replace("BB", wd.Substring(4, 2));
                rc = rc.Replace("B", wd.Substring(4, 2).TrimStart(new char[] { '0' }));
                break;
            case SIRTypes.PeriodicityType.Monthly:
                rc = rc.Replace("YYYY", wd.Substring(0, 4));
                rc = rc.Replace("YY", wd.Substring(2, 2));
                rc = rc.Replace("MM", wd.Substring(4, 2));
                rc = rc.Replace("M", wd.Substring(4, 2).TrimStart(new char[] { '0' }));
                break;
            }
            // With a sequence of 0 or less, '#' characters are trimmed only from the ends, so
            // "A-###" becomes "A-".
            if (sequenceNumber > 0)
            {
                // "###" is replaced before "##" and "#" so each token gets its own padding;
                // PadLeft never shortens, so 1234 in "###" gives "1234".
                rc = rc.Replace("###", sequenceNumber.ToString().PadLeft(3, '0'));
                rc = rc.Replace("##", sequenceNumber.ToString().PadLeft(2, '0'));
                rc = rc.Replace("#", sequenceNumber.ToString());
            }
            else
                rc = rc.Trim(new char[] { '#' });
            return rc;
        }
    }
}
