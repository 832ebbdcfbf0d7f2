/*
 * Browses text log files: year, month and day combo boxes build a path under the saved last
 * folder, and each file's lines are streamed into the log box between colored file and day
 * banners. Only lines with an arrow marker after their first character are kept: white for "->"
 * and light coral for "<-". Files can also come from a file dialog or a folder dialog. The search
 * button looks for text or for a time gap in whatever is loaded.
 */
using AlvaVik.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;


namespace GalvaVia
{
    public class LogAnalyzerform : UserControl
    {
        /// <summary>
        /// Set only at the end of the constructor, because the SelectedItem assignments there raise
        /// SelectedIndexChanged; the guard stops logs loading before all three date combos hold
        /// values.
        /// </summary>
        private bool initialized = false;
        private IContainer components = null;
        /// <summary>
        /// SECS-II stream/function names offered in the search combo as ready-made search strings;
        /// free text can still be typed.
        /// </summary>
        string[] populateSecsCommand = new string[] { "S1F1", "S1F2", "S1F3", "S1F4", "S1F5", "S1F6", 
            "S2F15", "S2F16", "S2F19", "S2F20", "S2F21", "S2F22", "S2F3", "S2F4", 
            "S7F1", "S7F2", "S7F3", "S7F5", "S7F6" };
        private ComboBox cmbYear;
        private ComboBox cmbMonth;
        private ComboBox cmbDay;
        private ComboBox cmbSearch;
        private NumericUpDown nudGapTime;
        private Label label1;
        private Label label2;
        private SimpleLogBox simpleLogBox;
        private ColorButton btnSearch;
        private ColorButton btnImport;
        private ColorButton btFolder;
        private ColorButton btnClear;

        public LogAnalyzerform()
        {
            InitializeComponent();

            DateTime dtCurr = DateTime.Now;
            // Years run 2024 to 2099 as boxed ints, so setting SelectedItem to the int year
            // matches by value.
            for (int i = 2024; i < 2100; i++)
                cmbYear.Items.Add(i);
            cmbYear.SelectedItem = dtCurr.Year;
            for (int i = 1; i <= 12; i++)
                cmbMonth.Items.Add(i);
            cmbMonth.SelectedItem = dtCurr.Month;
            // "All" sits ahead of days 1 to 31; it fails int.TryParse later, which leaves day at 0
            // and selects the whole-month path.
            cmbDay.Items.Add("All");
            for (int i = 1; i <= 31; i++)
                cmbDay.Items.Add(i);
            cmbDay.SelectedItem = dtCurr.Day;

            cmbSearch.Items.AddRange(populateSecsCommand);
            initialized = true;
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // Text search takes precedence: the gap search runs only when the search box is empty
            // and the gap is not zero. With both empty, the click does nothing.
            if(cmbSearch.Text.Length > 0)
            {
                if (!simpleLogBox.FindString(cmbSearch.Text))
                {
                    MessageBox.Show("There is no search result.");
                }
            }
            else if(nudGapTime.Value != 0)
            {
                if (!simpleLogBox.FindGapTime((int)nudGapTime.Value))
                {
                    MessageBox.Show("There is no search result.");
                }
            }
        }

        private void cmbDate_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!initialized)
                return;
            int year, month, day = 0;
            year = int.Parse(cmbYear.Text);
            month = int.Parse(cmbMonth.Text);
            int.TryParse(cmbDay.Text, out day);
            string path = Properties.Settings.Default.LastSaveFolder;
            // For example, month 3 and year 2025 give "<LastSaveFolder>/03_2025"; day 7 then gives
            // ".../03_2025/log_03_07_2025.txt".
            string fullpath = string.Format("{0}/{1}_{2}", path, month.ToString("00"), year);
            string logfile;
            if(day == 0)
            {
                // With no folder for the month the box is cleared, as LoadLog would leave it.
                if (!Directory.Exists(fullpath))
                {
                    simpleLogBox.Clear();
                    return;
                }
                string[] files = Directory.GetFiles(fullpath, "*.txt");
                foreach (var file in files)
                    LoadLogFile(file);
            }
            else
            {
                logfile = string.Format("{0}/log_{1}_{2}_{3}.txt", fullpath, month.ToString("00"), day.ToString("00"), year);
                LoadLogFile(logfile);
            }
            // LoadLog starts by clearing the box and reloads from the current combo values.
            LoadLog();
        }

        private void LoadLogFile(string filepath)
        {
            if (!File.Exists(filepath))
            {
                simpleLogBox.AddError("Can't load file: [" + filepath + "]");
                return;
            }
            string[] lines = File.ReadAllLines(filepath);
            // The first line that parses as a date supplies the NEW DAY banner. A file with no
            // such line gets one error entry and none of its lines.
            DateTime date = default;
            bool hasDate = false;
            foreach (var line in lines)
            {
                if(SimpleLogBox.parseDateTime(line, out date))
                {
                    hasDate = true;
                    break;
                }
            }
            if(!hasDate)
            {
                simpleLogBox.AddError("Invalid log file format: " + filepath);
                return;
            }
            simpleLogBox.AddData("----- FILE OPENED [" + filepath + "] ------", Color.Lime);
            simpleLogBox.AddData("----- NEW DAY " + date.ToString("dddd MMMM dd yyyy") + " -------", Color.Lime);
            foreach (var line in lines)
            {
                // IndexOf > 0 needs the arrow after the first character, so a line that starts
                // with an arrow, or has neither, is dropped. A line with both is shown white.
                if (line.IndexOf("->") > 0)
                    simpleLogBox.AddData(line, Color.White);
                else if (line.IndexOf("<-") > 0)
                    simpleLogBox.AddData(line, Color.LightCoral);
            }
            simpleLogBox.AddData("------ FILE END [" + filepath + "] -----", Color.Lime);
        }

        public void LoadLog()
        {
            int year, month, day = 0;
            year = int.Parse(cmbYear.Text);
            month = int.Parse(cmbMonth.Text);
            int.TryParse(cmbDay.Text, out day);
            string path = Properties.Settings.Default.LastSaveFolder;
            string fullpath = string.Format("{0}/{1}_{2}", path, month.ToString("00"), year);

            simpleLogBox.Clear();
            string logfile;
            if (day == 0)
            {
                // Tries days 01 to 31 in order and skips missing files silently, so days a month
                // lacks add nothing. The single-day path reports a missing file through
                // LoadLogFile instead.
                for (int i = 1; i <= 31; i++)
                {
                    logfile = string.Format("{0}/log_{1}_{2}_{3}.txt", fullpath, month.ToString("00"), i.ToString("00"), year);
                    if (File.Exists(logfile))
                        LoadLogFile(logfile);
                }
            }
            else
            {
                logfile = string.Format("{0}/log_{1}_{2}_{3}.txt", fullpath, month.ToString("00"), day.ToString("00"), year);
                LoadLogFile(logfile);
            }
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.InitialDirectory = Properties.Settings.Default.LastSaveFolder;
            fileDialog.Multiselect = true;
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                // Imported files replace what is shown and load in the order the dialog returns
                // them.
                simpleLogBox.Clear();
                foreach (var file in fileDialog.FileNames)
                    LoadLogFile(file);
            }
        }

        private void btFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            // The last folder is preselected only if it still exists.
            if (Directory.Exists(Properties.Settings.Default.LastSaveFolder))
                dialog.SelectedPath = Properties.Settings.Default.LastSaveFolder;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // Unlike Import files, the box is not cleared, so this folder's .txt files are
                // appended to what is already shown.
                string[] files = Directory.GetFiles(dialog.SelectedPath, "*.txt");
                foreach (var file in files)
                    LoadLogFile(file);
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            simpleLogBox.Clear();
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
        /// All three date combos share cmbDate_SelectedIndexChanged. nudGapTime keeps the
        /// NumericUpDown defaults of 0 to 100 in whole steps, which bounds the value passed to
        /// FindGapTime.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmbYear = new ComboBox();
            this.cmbMonth = new ComboBox();
            this.cmbDay = new ComboBox();
            this.cmbSearch = new ComboBox();
            this.nudGapTime = new NumericUpDown();
            this.label1 = new Label();
            this.label2 = new Label();
            this.btFolder = new ColorButton();
            this.btnImport = new ColorButton();
            this.btnSearch = new ColorButton();
            this.simpleLogBox = new SimpleLogBox();
            this.btnClear = new ColorButton();
            ((ISupportInitialize)(this.nudGapTime)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbYear
            // 
            this.cmbYear.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbYear.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.cmbYear.FormattingEnabled = true;
            this.cmbYear.Location = new Point(6, 12);
            this.cmbYear.Name = "cmbYear";
            this.cmbYear.Size = new Size(83, 28);
            this.cmbYear.TabIndex = 1;
            this.cmbYear.SelectedIndexChanged += new EventHandler(this.cmbDate_SelectedIndexChanged);
            // 
            // cmbMonth
            // 
            this.cmbMonth.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbMonth.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.cmbMonth.FormattingEnabled = true;
            this.cmbMonth.Location = new Point(93, 12);
            this.cmbMonth.Name = "cmbMonth";
            this.cmbMonth.Size = new Size(57, 28);
            this.cmbMonth.TabIndex = 1;
            this.cmbMonth.SelectedIndexChanged += new EventHandler(this.cmbDate_SelectedIndexChanged);
            // 
            // cmbDay
            // 
            this.cmbDay.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbDay.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.cmbDay.FormattingEnabled = true;
            this.cmbDay.Location = new Point(154, 12);
            this.cmbDay.Name = "cmbDay";
            this.cmbDay.Size = new Size(50, 28);
            this.cmbDay.TabIndex = 1;
            this.cmbDay.SelectedIndexChanged += new EventHandler(this.cmbDate_SelectedIndexChanged);
            // 
            // cmbSearch
            // 
            this.cmbSearch.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cmbSearch.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.cmbSearch.FormattingEnabled = true;
            this.cmbSearch.Location = new Point(115, 46);
            this.cmbSearch.Name = "cmbSearch";
            this.cmbSearch.Size = new Size(347, 28);
            this.cmbSearch.TabIndex = 1;
            // 
            // nudGapTime
            // 
            this.nudGapTime.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.nudGapTime.Location = new Point(115, 81);
            this.nudGapTime.Name = "nudGapTime";
            this.nudGapTime.Size = new Size(69, 26);
            this.nudGapTime.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new Point(6, 52);
            this.label1.Name = "label1";
            this.label1.Size = new Size(103, 20);
            this.label1.TabIndex = 3;
            this.label1.Text = "Search string";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new Point(8, 80);
            this.label2.Name = "label2";
            this.label2.Size = new Size(82, 20);
            this.label2.TabIndex = 3;
            this.label2.Text = "Time Gap:";
            // 
            // btFolder
            // 
            this.btFolder.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btFolder.BackColor = Color.Gainsboro;
            this.btFolder.BorderRadius = 2F;
            this.btFolder.CurrentColor = Color.Gainsboro;
            this.btFolder.FlatAppearance.BorderSize = 0;
            this.btFolder.FlatStyle = FlatStyle.Flat;
            this.btFolder.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btFolder.ForeColor = Color.Black;
            this.btFolder.ForeFont = new Font("Arial", 10F);
            this.btFolder.Gap = 2F;
            this.btFolder.Location = new Point(238, 12);
            this.btFolder.Name = "btFolder";
            this.btFolder.Size = new Size(118, 28);
            this.btFolder.TabIndex = 20;
            this.btFolder.Text = "Import folder";
            this.btFolder.UseVisualStyleBackColor = false;
            this.btFolder.Click += new EventHandler(this.btFolder_Click);
            // 
            // btnImport
            // 
            this.btnImport.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnImport.BackColor = Color.Gainsboro;
            this.btnImport.BorderRadius = 2F;
            this.btnImport.CurrentColor = Color.Gainsboro;
            this.btnImport.FlatAppearance.BorderSize = 0;
            this.btnImport.FlatStyle = FlatStyle.Flat;
            this.btnImport.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnImport.ForeColor = Color.Black;
            this.btnImport.ForeFont = new Font("Arial", 10F);
            this.btnImport.Gap = 2F;
            this.btnImport.Location = new Point(362, 12);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new Size(100, 28);
            this.btnImport.TabIndex = 20;
            this.btnImport.Text = "Import files";
            this.btnImport.UseVisualStyleBackColor = false;
            this.btnImport.Click += new EventHandler(this.btnImport_Click);
            // 
            // btnSearch
            // 
            this.btnSearch.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnSearch.BackColor = Color.Gainsboro;
            this.btnSearch.BorderRadius = 2F;
            this.btnSearch.CurrentColor = Color.Gainsboro;
            this.btnSearch.FlatAppearance.BorderSize = 0;
            this.btnSearch.FlatStyle = FlatStyle.Flat;
            this.btnSearch.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnSearch.ForeColor = Color.Black;
            this.btnSearch.ForeFont = new Font("Arial", 10F);
            this.btnSearch.Gap = 2F;
            this.btnSearch.Location = new Point(256, 76);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new Size(100, 28);
            this.btnSearch.TabIndex = 20;
            this.btnSearch.Text = "Search";
            this.btnSearch.UseVisualStyleBackColor = false;
            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
            // 
            // simpleLogBox
            // 
            this.simpleLogBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.simpleLogBox.BackColor = Color.Black;
            this.simpleLogBox.GotoEndAfterAppendText = false;
            this.simpleLogBox.Location = new Point(6, 109);
            this.simpleLogBox.Margin = new Padding(2);
            this.simpleLogBox.MaxLinesToDisplay = 100000000;
            this.simpleLogBox.Name = "simpleLogBox";
            this.simpleLogBox.Size = new Size(457, 276);
            this.simpleLogBox.TabIndex = 4;
            this.simpleLogBox.timeformat = "MM/dd/yyyy HH:mm:ss";
            // 
            // btnClear
            // 
            this.btnClear.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnClear.BackColor = Color.Gainsboro;
            this.btnClear.BorderRadius = 2F;
            this.btnClear.CurrentColor = Color.Gainsboro;
            this.btnClear.FlatAppearance.BorderSize = 0;
            this.btnClear.FlatStyle = FlatStyle.Flat;
            this.btnClear.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnClear.ForeColor = Color.Black;
            this.btnClear.ForeFont = new Font("Arial", 10F);
            this.btnClear.Gap = 2F;
            this.btnClear.Location = new Point(362, 76);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new Size(100, 28);
            this.btnClear.TabIndex = 20;
            this.btnClear.Text = "Clear";
            this.btnClear.UseVisualStyleBackColor = false;
            this.btnClear.Click += new EventHandler(this.btnClear_Click);
            // 
            // LogAnalyzerform
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.btFolder);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.simpleLogBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.nudGapTime);
            this.Controls.Add(this.cmbSearch);
            this.Controls.Add(this.cmbDay);
            this.Controls.Add(this.cmbMonth);
            this.Controls.Add(this.cmbYear);
            this.Name = "LogAnalyzerform";
            this.Size = new Size(465, 396);
            ((ISupportInitialize)(this.nudGapTime)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
