/*
 * Shows a log in one dark, fixed-width RichTextBox and lets callers write coloured, time-stamped
 * lines, raw text or hex dumps into it. Most writes go through AddColorText, which colours the new
 * range, drops the oldest lines beyond MaxLinesToDisplay and can move the caret to the end.
 * FindString and FindGapTime both search forward from the end of the current selection and go back
 * to the start only when the caret sits at the very end. parseDateTime ties the two halves
 * together by reading back the stamp the Add* writers put at the start of each line.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace AlvaVik.Controls
{
    public class SimpleLogBox : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.RichTextBox rtb;

        /// <summary>
        /// The default of int.MaxValue means old lines are never removed in practice.
        /// </summary>
        public int MaxLinesToDisplay { get; set; } = int.MaxValue;
        /// <summary>
        /// Used by the Add* writers only; parseDateTime always expects the default layout, so
        /// FindGapTime ignores lines stamped in any other format.
        /// </summary>
        public string timeformat { get; set; } = "MM/dd/yyyy HH:mm:ss";

        public bool GotoEndAfterAppendText { get; set; } = true;

        public SimpleLogBox()
        {
            InitializeComponent();
        }

        public void AddColorText(string textToAdd, Color TextColor)
        {
            int position = rtb.TextLength;
            int length = textToAdd.Length;
            rtb.AppendText(textToAdd);
            // Colours the appended range by its start, the text's end before the append, and its
            // length.
            rtb.SelectionStart = position;
            rtb.SelectionLength = length;
            rtb.SelectionColor = TextColor;
            // Parks the caret after the new text.
            rtb.SelectionStart = position + length;
            // When the zero-based index of the last line goes past the limit, everything before
            // line pos + 1 is selected and deleted, so the oldest lines are removed and the latest
            // ones kept.
            if (rtb.GetLineFromCharIndex(rtb.Text.Length - 1) > MaxLinesToDisplay)
            {
                int pos = rtb.Lines.Length - MaxLinesToDisplay;
                rtb.Select(0, rtb.GetFirstCharIndexFromLine(pos + 1));
                rtb.SelectedText = "";
            }

            // Focusing the control and putting a zero-length selection at the end leaves the caret
            // after the newest text.
            if (GotoEndAfterAppendText)
            {
                this.Focus();
                rtb.Select(rtb.Text.Length, 0);
            }
        }

        public void Clear()
        {
            rtb.Clear();
        }

        public int GetLastLine()
        {
            return rtb.GetLineFromCharIndex(rtb.TextLength - 1);
        }

        public void AppendText(string TextToAppend)
        {
            rtb.AppendText(TextToAppend);
        }

        public void SelectAll()
        {
            rtb.SelectAll();
        }

        public void SelectionColor(Color DesiredSelectionColor)
        {
            rtb.SelectionColor = DesiredSelectionColor;
        }

        /// <summary>
        /// Each writer stamps the current time in timeformat with the invariant culture, adds a
        /// level tag, ends the line with a newline and picks a colour.
        /// </summary>
        public void AddError(string log, bool time = false)
        {
            string text = DateTime.Now.ToString(timeformat, CultureInfo.InvariantCulture) + " ERROR: " + log + "\n";
            AddColorText(text, Color.Red);
        }

        public void AddInfo(string log, bool time = false)
        {
            string text = DateTime.Now.ToString(timeformat, CultureInfo.InvariantCulture) + " INFO: " + log + "\n";
            AddColorText(text, Color.Cyan);
        }

        public void AddEvent(string log, bool time = false)
        {
            string text = DateTime.Now.ToString(timeformat, CultureInfo.InvariantCulture) + " INFO: " + log + "\n";
            AddColorText(text, Color.Lime);
        }

        public void AddWarning(string log, bool time = false)
        {
            string text = DateTime.Now.ToString(timeformat, CultureInfo.InvariantCulture) + " WARING: " + log + "\n";
            AddColorText(text, Color.Yellow);
        }

        /// <summary>
        /// With hex set, the string is turned into ASCII bytes first, so any character outside
        /// ASCII is dumped as the byte for '?'.
        /// </summary>
        public void AddData(string data, Color color, bool hex = false)
        {
            if (hex == false)
            {
                AddColorText(data, color);
            }
            else
            {
                AddHexData(Encoding.ASCII.GetBytes(data), color);
            }
            // Ensures each data block ends on its own line; a hex dump already does.
            if (!hex && !data.EndsWith("\n"))
            {
                rtb.AppendText("\n");
            }
        }

        /// <summary>
        /// Both branches set the count to the array length, so every byte is dumped whatever count
        /// is passed. Each row holds up to 8 bytes: two lowercase hex digits and a space per byte
        /// in cyan, then an ASCII column in the given colour, with '.' for bytes outside 32 to 127.
        /// An empty array writes nothing.
        /// </summary>
        public void AddHexData(byte[] dataToAdd, Color color, int numberofcharacterstoadd = 16)
        {
            if (numberofcharacterstoadd > dataToAdd.Length)
            { numberofcharacterstoadd = dataToAdd.Length; }
            else { numberofcharacterstoadd = dataToAdd.Length; }
            int i = 0;
            string hexLine = "";
            string textLine = "";
            while (i < numberofcharacterstoadd)
            {
                hexLine += string.Format("{0:x2} ", dataToAdd[i]);
                if ((dataToAdd[i] >= 32) & (dataToAdd[i] <= 127))
                {
                    textLine += ((char)dataToAdd[i]).ToString();
                }
                else
                {
                    textLine += ".";
                }
                i++;
                // Every eighth byte closes a full row and starts the next one empty.
                if ((i & 7) == 0)
                {
                    hexLine += " ";
                    AddColorText(hexLine, Color.Cyan);
                    if (textLine.Length > 8)
                    { textLine += textLine.Length.ToString(); }
                    AddColorText(textLine + "\n", color);
                    hexLine = "";
                    textLine = "";
                }
            }
            // Dashes pad a short final row so its ASCII column lines up: 5 leftover bytes give 9,
            // so 8 dashes and two spaces. A full final row is already written.
            if ((i & 7) == 0) return;
            int missingspaces = (3 * (8 - (i & 7)));
            for (i = 0; i < (missingspaces - 1); i++)
            {
                hexLine += "-";
            }
            hexLine += "  ";
            AddColorText(hexLine, Color.Cyan);
            AddColorText(textLine + "\n", color);
        }

        /// <summary>
        /// Matching ignores case and starts at the end of the current selection, so repeated calls
        /// step through the hits. For example, in "abcab", searching "ab" selects 0 to 2 and then 3
        /// to 5. Past the last hit it returns false, and it starts again from the top only once the
        /// caret is at the end of the text.
        /// </summary>
        public bool FindString(string searchString)
        {
            rtb.Focus();
            if (rtb.SelectionStart == rtb.Text.Length)
            {
                rtb.Select(0, 0);
            }
            if (searchString.Length == 0)
            { return false; }
            int start = rtb.SelectionStart + rtb.SelectionLength;
            int pos = rtb.Text.IndexOf(searchString, start, StringComparison.OrdinalIgnoreCase);
            if (pos >= 0)
            {
                rtb.SelectionStart = pos;
                rtb.SelectionLength = searchString.Length;
                rtb.Select(pos, searchString.Length);
                return true;
            }
            else
            {
                return false;
            }
        }

        public static bool parseDateTime(string line, out DateTime dt)
        {
            dt = new DateTime();
            if (line.Length < 20)
            { return false; }
            // The default timeformat is 19 characters, so these 20 take in the space after it;
            // they are read in that format whatever the current culture.
            string time = line.Substring(0, 20);
            if (time.Length != 20)
            { return false; }
            try
            {
                dt = DateTime.ParseExact(time, "MM/dd/yyyy HH:mm:ss ", CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Finds the first time-stamped line at or after the selection, then walks forward
        /// comparing each stamped line with the one before it. It selects the first line whose time
        /// is at least gapTime seconds later than the previous stamp. For example, with 60 and
        /// stamps 10:00:00, 10:00:30 and 10:02:00, it selects the third line, which comes 90
        /// seconds after the second.
        /// </summary>
        public bool FindGapTime(int gapTime)
        {
            rtb.Focus();
            if (rtb.SelectionStart == rtb.Text.Length)
            {
                rtb.Select(0, 0);
            }
            // Counting '\n' characters before the selection's end gives the zero-based line where
            // the search starts, so after a hit the next call starts from the line just selected.
            int linepos = rtb.Text.Take(rtb.SelectionStart + rtb.SelectionLength).Count(c => c == '\n');
            DateTime dt1 = new DateTime();
            DateTime dt2 = new DateTime();
            for (int i = linepos; i < rtb.Lines.Length; i++)
            {
                if (parseDateTime(rtb.Lines[i], out dt1))
                { break; }
                linepos++;
            }
            if (linepos >= rtb.Lines.Length - 1)
            { return false; }// we are at end already.
            for (int i = linepos; i < rtb.Lines.Length; i++)
            {
                if (parseDateTime(rtb.Lines[i], out dt2))
                {
                    if ((dt2 - dt1).TotalSeconds >= gapTime)
                    {
                        // The character offset is rebuilt from the lengths of the earlier lines
                        // plus one newline each.
                        rtb.SelectionStart = rtb.Lines.Take(i).Sum(line => line.Length + 1);
                        rtb.SelectionLength = rtb.Lines[i].Length;
                        rtb.Select(rtb.SelectionStart, rtb.SelectionLength);
                        return true;

                    }
                    // Lines without a time stamp leave the last time in place.
                    dt1 = dt2;
                }
            }
            return false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Courier New keeps every character the same width, so the hex and ASCII columns of a dump
        /// line up.
        /// </summary>
        private void InitializeComponent()
        {
            this.rtb = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // rtb
            // 
            this.rtb.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.rtb.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtb.Font = new System.Drawing.Font("Courier New", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtb.ForeColor = System.Drawing.Color.White;
            this.rtb.Location = new System.Drawing.Point(0, 0);
            this.rtb.Margin = new System.Windows.Forms.Padding(2);
            this.rtb.Name = "rtb";
            this.rtb.Size = new System.Drawing.Size(350, 182);
            this.rtb.TabIndex = 0;
            this.rtb.Text = "";
            // 
            // SimpleLogBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.rtb);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "SimpleLogBox";
            this.Size = new System.Drawing.Size(350, 182);
            this.ResumeLayout(false);
        }
    }
}
