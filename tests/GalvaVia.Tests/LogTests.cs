/*
 * Tests that log lines written by Mainform are read back by LogAnalyzerform, and tests the log
 * box's search and time-gap finding. Each test instance gets a fresh temporary folder in
 * Settings.LastSaveFolder and runs under a day-first culture. Dispose restores the culture and
 * deletes the folder.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AlvaVik.Controls;
using AlvaVik.Object;
using GalvaVia.Properties;
using Xunit;

namespace GalvaVia.Tests
{
    public class LogTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own folder and never
        /// sees another test's logs.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "galvavia-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Captured before the constructor changes the thread's culture, so that Dispose can put it
        /// back.
        /// </summary>
        private readonly CultureInfo culture = CultureInfo.CurrentCulture;

        public LogTests()
        {
            Directory.CreateDirectory(folder);
            Settings.Default.LastSaveFolder = folder;
            // A day-first culture: stamps are written and read month-first all the same.
            CultureInfo.CurrentCulture = new CultureInfo("en-GB");
        }

        public void Dispose()
        {
            CultureInfo.CurrentCulture = culture;
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Builds the path the program is expected to write to. On 14 Dec 2026 this gives
        /// folder/12_2026/log_12_14_2026.txt, with month-first names whatever the culture.
        /// </summary>
        internal static string TodayLogFile(string folder)
        {
            return folder + "/" + DateTime.Now.ToString("MM_yyyy") + "/log_" + DateTime.Now.ToString("MM_dd_yyyy") + ".txt";
        }

        internal static string Text(Control owner)
        {
            // Single throws unless there is exactly one SimpleLogBox directly on the owner, and
            // exactly one RichTextBox in it.
            return owner.Controls.OfType<SimpleLogBox>().Single().Controls.OfType<RichTextBox>().Single().Text;
        }

        [Fact]
        public void WrittenLogIsLoadedBackForItsDay()
        {
            using (var form = new Mainform())
            using (var analyzer = new LogAnalyzerform())
            {
                // Nothing has been written yet, so loading reports that it cannot load the file.
                analyzer.LoadLog();
                Assert.Contains("ERROR: Can't load file: [", Text(analyzer));

                var data = new SecsSerialData();
                data.Parse(MessageDisplayTests.S1F3Block);
                form.WriteLog(form.ToStringTimeDirection(data, "TOOL", "->", false));
                form.WriteLog("ERROR-SECS: Rcv Cksum Err\n");
                string file = TodayLogFile(folder);
                Assert.True(File.Exists(file));

                // The expected text is FILE OPENED, then NEW DAY, then the seven message lines,
                // from an empty line through "S1F3 W" to "." at lines[2..8], then FILE END at
                // lines[9]. The ERROR line written to the same file does not appear.
                analyzer.LoadLog();
                var lines = Text(analyzer).Split('\n');
                Assert.Equal("----- FILE OPENED [" + file + "] ------", lines[0]);
                Assert.StartsWith("----- NEW DAY ", lines[1]);
                Assert.Equal(7, lines.Count(l => l.Contains(" TOOL -> ")));
                Assert.EndsWith("TOOL -> S1F3 W", lines[3]);
                // The stamp is the time of writing on a 24-hour clock.
                Assert.True(SimpleLogBox.parseDateTime(lines[3], out var stamp));
                Assert.InRange((DateTime.Now - stamp).TotalSeconds, 0, 60);
                Assert.Equal("------ FILE END [" + file + "] -----", lines[9]);
                Assert.DoesNotContain("Cksum", Text(analyzer));

                // A whole month without a folder shows nothing of the month before.
                var combos = analyzer.Controls.OfType<ComboBox>().ToDictionary(c => c.Name);
                combos["cmbDay"].SelectedItem = "All";
                Assert.Contains("----- FILE OPENED [" + file, Text(analyzer));
                // Month % 12 + 1 is the next month, with December wrapping to January (12 % 12 + 1
                // = 1).
                combos["cmbMonth"].SelectedItem = DateTime.Now.Month % 12 + 1;
                Assert.Equal("", Text(analyzer));
            }
        }

        [Fact]
        public void SearchStepsToNextMatchAndFindsTimeGaps()
        {
            using (var analyzer = new LogAnalyzerform())
            {
                var box = analyzer.Controls.OfType<SimpleLogBox>().Single();
                var rtb = box.Controls.OfType<RichTextBox>().Single();
                box.AddData("12/14/2026 09:00:00 TOOL -> S1F1 W\n", System.Drawing.Color.White);
                box.AddData("12/14/2026 09:00:05 GENERATOR <- S1F2\n", System.Drawing.Color.White);
                box.AddData("12/14/2026 09:00:30 TOOL -> S1F1 W\n", System.Drawing.Color.White);

                Assert.True(box.FindString("s1f1"));
                // Each line starts with a 20-character stamp, "12/14/2026 09:00:00 ", followed by
                // "TOOL -> ". The first match therefore starts at 28, and the lower-case search
                // still finds it.
                Assert.Equal(20 + 8, rtb.SelectionStart);
                // A second search starts past the current selection and lands on the third line's
                // match.
                Assert.True(box.FindString("S1F1"));
                Assert.Equal(rtb.Text.LastIndexOf("S1F1"), rtb.SelectionStart);
                Assert.False(box.FindString("S9F9"));
                // A line added while a match is selected gets its own colour and leaves the match's.
                box.AddData("12/14/2026 09:00:31 GENERATOR <- S1F2\n", System.Drawing.Color.Red);
                rtb.Select(rtb.Text.LastIndexOf("GENERATOR"), 9);
                Assert.Equal(System.Drawing.Color.Red.ToArgb(), rtb.SelectionColor.ToArgb());
                rtb.Select(rtb.Text.LastIndexOf("S1F1"), 4);
                Assert.Equal(System.Drawing.Color.White.ToArgb(), rtb.SelectionColor.ToArgb());

                rtb.Select(0, 0);
                // The gaps are 5 s and then 25 s, and only 25 > 20, so the whole third line is
                // selected. No gap exceeds 60.
                Assert.True(box.FindGapTime(20));
                Assert.Equal("12/14/2026 09:00:30 TOOL -> S1F1 W", rtb.SelectedText);
                rtb.Select(0, 0);
                Assert.False(box.FindGapTime(60));

                // A line wider than the box wraps onto display rows that rtb.Lines does not count.
                analyzer.CreateControl();
                rtb.Clear();
                box.AddData("----- FILE OPENED [" + new string('x', 200) + "] ------\n", System.Drawing.Color.Lime);
                // A line without a stamp between the timed lines is no gap.
                box.AddData("12/13/2026 08:00:00 TOOL -> \n------ FILE END [x] -----\n12/13/2026 08:00:00 TOOL -> S1F1 W\n", System.Drawing.Color.White);
                box.AddData("12/13/2026 08:00:40 GENERATOR <- \n12/13/2026 08:00:40 GENERATOR <- S1F2\n", System.Drawing.Color.White);
                box.AddData("12/13/2026 08:01:30 TOOL -> \n", System.Drawing.Color.White);
                Assert.True(rtb.GetLineFromCharIndex(rtb.Text.IndexOf("12/13")) > 1);
                rtb.Select(0, 0);
                // The first gap is 08:00:00 to 08:00:40, which is 40 > 30, and the FILE END line
                // between is skipped. The next call starts past that selection and finds 08:00:40
                // to 08:01:30, which is 50 s.
                Assert.True(box.FindGapTime(30));
                Assert.Equal("12/13/2026 08:00:40 GENERATOR <- ", rtb.SelectedText);
                Assert.True(box.FindGapTime(30));
                Assert.Equal("12/13/2026 08:01:30 TOOL -> ", rtb.SelectedText);
            }
        }
    }
}
