namespace GalvaVia
{
    partial class Mainform
    {
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器
        /// 修改這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Mainform));
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.lblBlinkGen = new System.Windows.Forms.Label();
            this.lblGenCount = new System.Windows.Forms.Label();
            this.lblToolCount = new System.Windows.Forms.Label();
            this.lblBlinkTool = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cmbSecsBaud = new System.Windows.Forms.ComboBox();
            this.cmbSecsCom = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cmbGenBaud = new System.Windows.Forms.ComboBox();
            this.cmbGenCom = new System.Windows.Forms.ComboBox();
            this.btnSaveFolder = new AlvaVik.Controls.ColorButton();
            this.btnOpenLog = new AlvaVik.Controls.ColorButton();
            this.btnClear = new AlvaVik.Controls.ColorButton();
            this.chkHex = new AlvaVik.Controls.CheckBox();
            this.chkGen = new AlvaVik.Controls.CheckBox();
            this.chkTool = new AlvaVik.Controls.CheckBox();
            this.chkStartStopLog = new AlvaVik.Controls.CheckBox();
            this.chkAutoStartLog = new AlvaVik.Controls.CheckBox();
            this.btnGenConnect = new AlvaVik.Controls.ColorButton();
            this.chkAutoGenConnect = new AlvaVik.Controls.CheckBox();
            this.btnSecsConnect = new AlvaVik.Controls.ColorButton();
            this.chkAutoSecsConnect = new AlvaVik.Controls.CheckBox();
            this.logbox = new AlvaVik.Controls.SimpleLogBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // lblBlinkGen
            // 
            this.lblBlinkGen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblBlinkGen.AutoSize = true;
            this.lblBlinkGen.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
            ((byte)(0)));
            this.lblBlinkGen.ForeColor = System.Drawing.Color.Lime;
            this.lblBlinkGen.Location = new System.Drawing.Point(271, 300);
            this.lblBlinkGen.Name = "lblBlinkGen";
            this.lblBlinkGen.Size = new System.Drawing.Size(23, 24);
            this.lblBlinkGen.TabIndex = 13;
            this.lblBlinkGen.Text = "▲";
            // 
            // lblGenCount
            // 
            this.lblGenCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblGenCount.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGenCount.ForeColor = System.Drawing.Color.Lime;
            this.lblGenCount.Location = new System.Drawing.Point(294, 330);
            this.lblGenCount.Name = "lblGenCount";
            this.lblGenCount.Size = new System.Drawing.Size(66, 22);
            this.lblGenCount.TabIndex = 9;
            this.lblGenCount.Text = "0";
            this.lblGenCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblToolCount
            // 
            this.lblToolCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblToolCount.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblToolCount.ForeColor = System.Drawing.Color.Lime;
            this.lblToolCount.Location = new System.Drawing.Point(171, 330);
            this.lblToolCount.Name = "lblToolCount";
            this.lblToolCount.Size = new System.Drawing.Size(66, 22);
            this.lblToolCount.TabIndex = 10;
            this.lblToolCount.Text = "0";
            this.lblToolCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBlinkTool
            // 
            this.lblBlinkTool.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblBlinkTool.AutoSize = true;
            this.lblBlinkTool.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
            ((byte)(0)));
            this.lblBlinkTool.ForeColor = System.Drawing.Color.Lime;
            this.lblBlinkTool.Location = new System.Drawing.Point(230, 302);
            this.lblBlinkTool.Name = "lblBlinkTool";
            this.lblBlinkTool.Size = new System.Drawing.Size(23, 24);
            this.lblBlinkTool.TabIndex = 12;
            this.lblBlinkTool.Text = "▼";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnSecsConnect);
            this.groupBox1.Controls.Add(this.cmbSecsBaud);
            this.groupBox1.Controls.Add(this.chkAutoSecsConnect);
            this.groupBox1.Controls.Add(this.cmbSecsCom);
            this.groupBox1.ForeColor = System.Drawing.Color.Lime;
            this.groupBox1.Location = new System.Drawing.Point(5, 11);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(161, 116);
            this.groupBox1.TabIndex = 16;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "SECS COM";
            // 
            // cmbSecsBaud
            // 
            this.cmbSecsBaud.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSecsBaud.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbSecsBaud.FormattingEnabled = true;
            this.cmbSecsBaud.Location = new System.Drawing.Point(6, 52);
            this.cmbSecsBaud.Name = "cmbSecsBaud";
            this.cmbSecsBaud.Size = new System.Drawing.Size(149, 28);
            this.cmbSecsBaud.TabIndex = 0;
            // 
            // cmbSecsCom
            // 
            this.cmbSecsCom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSecsCom.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbSecsCom.FormattingEnabled = true;
            this.cmbSecsCom.Location = new System.Drawing.Point(6, 19);
            this.cmbSecsCom.Name = "cmbSecsCom";
            this.cmbSecsCom.Size = new System.Drawing.Size(149, 28);
            this.cmbSecsCom.TabIndex = 0;
            this.cmbSecsCom.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cmbCom_MouseDown);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnGenConnect);
            this.groupBox2.Controls.Add(this.cmbGenBaud);
            this.groupBox2.Controls.Add(this.chkAutoGenConnect);
            this.groupBox2.Controls.Add(this.cmbGenCom);
            this.groupBox2.ForeColor = System.Drawing.Color.Lime;
            this.groupBox2.Location = new System.Drawing.Point(5, 131);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(161, 119);
            this.groupBox2.TabIndex = 16;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "GENERATER COM";
            // 
            // cmbGenBaud
            // 
            this.cmbGenBaud.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGenBaud.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbGenBaud.FormattingEnabled = true;
            this.cmbGenBaud.Location = new System.Drawing.Point(6, 54);
            this.cmbGenBaud.Name = "cmbGenBaud";
            this.cmbGenBaud.Size = new System.Drawing.Size(149, 28);
            this.cmbGenBaud.TabIndex = 0;
            // 
            // cmbGenCom
            // 
            this.cmbGenCom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGenCom.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbGenCom.FormattingEnabled = true;
            this.cmbGenCom.Location = new System.Drawing.Point(6, 22);
            this.cmbGenCom.Name = "cmbGenCom";
            this.cmbGenCom.Size = new System.Drawing.Size(149, 28);
            this.cmbGenCom.TabIndex = 0;
            this.cmbGenCom.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cmbCom_MouseDown);
            // 
            // btnSaveFolder
            // 
            this.btnSaveFolder.BackColor = System.Drawing.Color.Gainsboro;
            this.btnSaveFolder.BorderRadius = 2F;
            this.btnSaveFolder.CurrentColor = System.Drawing.Color.Gainsboro;
            this.btnSaveFolder.FlatAppearance.BorderSize = 0;
            this.btnSaveFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSaveFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSaveFolder.ForeFont = new System.Drawing.Font("Arial", 10F);
            this.btnSaveFolder.Gap = 0F;
            this.btnSaveFolder.Location = new System.Drawing.Point(5, 312);
            this.btnSaveFolder.Name = "btnSaveFolder";
            this.btnSaveFolder.Size = new System.Drawing.Size(160, 40);
            this.btnSaveFolder.TabIndex = 19;
            this.btnSaveFolder.Text = "Save Folder";
            this.btnSaveFolder.UseVisualStyleBackColor = false;
            this.btnSaveFolder.Click += new System.EventHandler(this.btnSaveFolder_Click);
            // 
            // btnOpenLog
            // 
            this.btnOpenLog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOpenLog.BackColor = System.Drawing.Color.Gainsboro;
            this.btnOpenLog.BorderRadius = 2F;
            this.btnOpenLog.CurrentColor = System.Drawing.Color.Gainsboro;
            this.btnOpenLog.FlatAppearance.BorderSize = 0;
            this.btnOpenLog.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOpenLog.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOpenLog.ForeColor = System.Drawing.Color.Black;
            this.btnOpenLog.ForeFont = new System.Drawing.Font("Arial", 10F);
            this.btnOpenLog.Gap = 2F;
            this.btnOpenLog.Location = new System.Drawing.Point(432, 301);
            this.btnOpenLog.Name = "btnOpenLog";
            this.btnOpenLog.Size = new System.Drawing.Size(102, 51);
            this.btnOpenLog.TabIndex = 19;
            this.btnOpenLog.Text = "Log Open";
            this.btnOpenLog.UseVisualStyleBackColor = false;
            this.btnOpenLog.Click += new System.EventHandler(this.btnOpenLog_Click);
            // 
            // btnClear
            // 
            this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClear.BackColor = System.Drawing.Color.Gainsboro;
            this.btnClear.BorderRadius = 2F;
            this.btnClear.CurrentColor = System.Drawing.Color.Gainsboro;
            this.btnClear.FlatAppearance.BorderSize = 0;
            this.btnClear.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClear.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClear.ForeColor = System.Drawing.Color.Black;
            this.btnClear.ForeFont = new System.Drawing.Font("Arial", 10F);
            this.btnClear.Gap = 2F;
            this.btnClear.Location = new System.Drawing.Point(540, 301);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(102, 51);
            this.btnClear.TabIndex = 19;
            this.btnClear.Text = "Clear";
            this.btnClear.UseVisualStyleBackColor = false;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // chkHex
            // 
            this.chkHex.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkHex.BackColor = System.Drawing.Color.Gainsboro;
            this.chkHex.BorderColor = System.Drawing.Color.Empty;
            this.chkHex.CheckColor = System.Drawing.Color.Lime;
            this.chkHex.Checked = false;
            this.chkHex.CheckTextColor = System.Drawing.Color.Black;
            this.chkHex.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chkHex.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkHex.ForeColor = System.Drawing.Color.Black;
            this.chkHex.Gap = 2F;
            this.chkHex.Location = new System.Drawing.Point(360, 301);
            this.chkHex.Name = "chkHex";
            this.chkHex.ReadOnly = false;
            this.chkHex.Size = new System.Drawing.Size(46, 23);
            this.chkHex.TabIndex = 17;
            this.chkHex.Text = "HEX";
            this.chkHex.ToolTipText = null;
            this.chkHex.UnCheckColor = System.Drawing.Color.Gainsboro;
            this.chkHex.UnCheckTextColor = System.Drawing.Color.Black;
            this.chkHex.UseVisualStyleBackColor = false;
            this.chkHex.OnChangeCheckStatus += new AlvaVik.Controls.CheckBox.SimpleEvent(this.chkGen_CheckedChanged);
            // 
            // chkGen
            // 
            this.chkGen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkGen.BackColor = System.Drawing.Color.Gainsboro;
            this.chkGen.BorderColor = System.Drawing.Color.Empty;
            this.chkGen.CheckColor = System.Drawing.Color.Lime;
            this.chkGen.Checked = false;
            this.chkGen.CheckTextColor = System.Drawing.Color.Black;
            this.chkGen.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chkGen.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkGen.ForeColor = System.Drawing.Color.Black;
            this.chkGen.Gap = 2F;
            this.chkGen.Location = new System.Drawing.Point(298, 301);
            this.chkGen.Name = "chkGen";
            this.chkGen.ReadOnly = false;
            this.chkGen.Size = new System.Drawing.Size(55, 23);
            this.chkGen.TabIndex = 17;
            this.chkGen.Text = "GEN";
            this.chkGen.ToolTipText = null;
            this.chkGen.UnCheckColor = System.Drawing.Color.Gainsboro;
            this.chkGen.UnCheckTextColor = System.Drawing.Color.Black;
            this.chkGen.UseVisualStyleBackColor = false;
            this.chkGen.OnChangeCheckStatus += new AlvaVik.Controls.CheckBox.SimpleEvent(this.chkGen_CheckedChanged);
            // 
            // chkTool
            // 
            this.chkTool.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkTool.BackColor = System.Drawing.Color.Gainsboro;
            this.chkTool.BorderColor = System.Drawing.Color.Empty;
            this.chkTool.CheckColor = System.Drawing.Color.Lime;
            this.chkTool.Checked = false;
            this.chkTool.CheckTextColor = System.Drawing.Color.Black;
            this.chkTool.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chkTool.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkTool.ForeColor = System.Drawing.Color.Black;
            this.chkTool.Gap = 2F;
            this.chkTool.Location = new System.Drawing.Point(171, 301);
            this.chkTool.Name = "chkTool";
            this.chkTool.ReadOnly = false;
            this.chkTool.Size = new System.Drawing.Size(55, 23);
            this.chkTool.TabIndex = 17;
            this.chkTool.Text = "TOOL";
            this.chkTool.ToolTipText = null;
            this.chkTool.UnCheckColor = System.Drawing.Color.Gainsboro;
            this.chkTool.UnCheckTextColor = System.Drawing.Color.Black;
            this.chkTool.UseVisualStyleBackColor = false;
            this.chkTool.OnChangeCheckStatus += new AlvaVik.Controls.CheckBox.SimpleEvent(this.chkTool_CheckedChanged);
            // 
            // chkStartStopLog
            // 
            this.chkStartStopLog.BackColor = System.Drawing.Color.Gainsboro;
            this.chkStartStopLog.BorderColor = System.Drawing.Color.Empty;
            this.chkStartStopLog.CheckColor = System.Drawing.Color.Lime;
            this.chkStartStopLog.Checked = false;
            this.chkStartStopLog.CheckTextColor = System.Drawing.Color.Black;
            this.chkStartStopLog.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chkStartStopLog.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkStartStopLog.ForeColor = System.Drawing.Color.Black;
            this.chkStartStopLog.Gap = 2F;
            this.chkStartStopLog.Location = new System.Drawing.Point(68, 251);
            this.chkStartStopLog.Name = "chkStartStopLog";
            this.chkStartStopLog.ReadOnly = false;
            this.chkStartStopLog.Size = new System.Drawing.Size(98, 55);
            this.chkStartStopLog.TabIndex = 17;
            this.chkStartStopLog.Text = "Start/Stop log";
            this.chkStartStopLog.ToolTipText = null;
            this.chkStartStopLog.UnCheckColor = System.Drawing.Color.Gainsboro;
            this.chkStartStopLog.UnCheckTextColor = System.Drawing.Color.Black;
            this.chkStartStopLog.UseVisualStyleBackColor = false;
            this.chkStartStopLog.OnChangeCheckStatus += new AlvaVik.Controls.CheckBox.SimpleEvent(this.chkAutoStartLog_CheckedChanged);
            // 
            // chkAutoStartLog
            // 
            this.chkAutoStartLog.BackColor = System.Drawing.Color.Gainsboro;
            this.chkAutoStartLog.BorderColor = System.Drawing.Color.Empty;
            this.chkAutoStartLog.CheckColor = System.Drawing.Color.Lime;
            this.chkAutoStartLog.Checked = false;
            this.chkAutoStartLog.CheckTextColor = System.Drawing.Color.Black;
            this.chkAutoStartLog.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chkAutoStartLog.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkAutoStartLog.ForeColor = System.Drawing.Color.Black;
            this.chkAutoStartLog.Gap = 2F;
            this.chkAutoStartLog.Location = new System.Drawing.Point(5, 251);
            this.chkAutoStartLog.Name = "chkAutoStartLog";
            this.chkAutoStartLog.ReadOnly = false;
            this.chkAutoStartLog.Size = new System.Drawing.Size(58, 55);
            this.chkAutoStartLog.TabIndex = 17;
            this.chkAutoStartLog.Text = "Auto log";
            this.chkAutoStartLog.ToolTipText = null;
            this.chkAutoStartLog.UnCheckColor = System.Drawing.Color.Gainsboro;
            this.chkAutoStartLog.UnCheckTextColor = System.Drawing.Color.Black;
            this.chkAutoStartLog.UseVisualStyleBackColor = false;
            this.chkAutoStartLog.OnChangeCheckStatus += new AlvaVik.Controls.CheckBox.SimpleEvent(this.chkAutoStartLog_CheckedChanged);
            // 
            // btnGenConnect
            // 
            this.btnGenConnect.BackColor = System.Drawing.Color.Gainsboro;
            this.btnGenConnect.BorderRadius = 6F;
            this.btnGenConnect.CurrentColor = System.Drawing.Color.Gainsboro;
            this.btnGenConnect.FlatAppearance.BorderSize = 0;
            this.btnGenConnect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnGenConnect.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnGenConnect.ForeColor = System.Drawing.Color.Black;
            this.btnGenConnect.ForeFont = new System.Drawing.Font("Arial", 10F);
            this.btnGenConnect.Gap = 0F;
            this.btnGenConnect.Location = new System.Drawing.Point(60, 86);
            this.btnGenConnect.Name = "btnGenConnect";
            this.btnGenConnect.Size = new System.Drawing.Size(95, 26);
            this.btnGenConnect.TabIndex = 19;
            this.btnGenConnect.Text = "Connect";
            this.btnGenConnect.UseVisualStyleBackColor = false;
            this.btnGenConnect.Click += new System.EventHandler(this.btnGenConnect_Click);
            // 
            // chkAutoGenConnect
            // 
            this.chkAutoGenConnect.BackColor = System.Drawing.Color.Gainsboro;
            this.chkAutoGenConnect.BorderColor = System.Drawing.Color.Empty;
            this.chkAutoGenConnect.CheckColor = System.Drawing.Color.Lime;
            this.chkAutoGenConnect.Checked = false;
            this.chkAutoGenConnect.CheckTextColor = System.Drawing.Color.Black;
            this.chkAutoGenConnect.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chkAutoGenConnect.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkAutoGenConnect.ForeColor = System.Drawing.Color.Black;
            this.chkAutoGenConnect.Gap = 2F;
            this.chkAutoGenConnect.Location = new System.Drawing.Point(6, 86);
            this.chkAutoGenConnect.Name = "chkAutoGenConnect";
            this.chkAutoGenConnect.ReadOnly = false;
            this.chkAutoGenConnect.Size = new System.Drawing.Size(51, 26);
            this.chkAutoGenConnect.TabIndex = 17;
            this.chkAutoGenConnect.Text = "Auto";
            this.chkAutoGenConnect.ToolTipText = null;
            this.chkAutoGenConnect.UnCheckColor = System.Drawing.Color.Gainsboro;
            this.chkAutoGenConnect.UnCheckTextColor = System.Drawing.Color.Black;
            this.chkAutoGenConnect.UseVisualStyleBackColor = false;
            this.chkAutoGenConnect.OnChangeCheckStatus += new AlvaVik.Controls.CheckBox.SimpleEvent(this.chkAutoGenConnect_CheckedChanged);
            // 
            // btnSecsConnect
            // 
            this.btnSecsConnect.BackColor = System.Drawing.Color.Gainsboro;
            this.btnSecsConnect.BorderRadius = 2F;
            this.btnSecsConnect.CurrentColor = System.Drawing.Color.Gainsboro;
            this.btnSecsConnect.FlatAppearance.BorderSize = 0;
            this.btnSecsConnect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSecsConnect.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSecsConnect.ForeColor = System.Drawing.Color.Black;
            this.btnSecsConnect.ForeFont = new System.Drawing.Font("Arial", 10F);
            this.btnSecsConnect.Gap = 0F;
            this.btnSecsConnect.Location = new System.Drawing.Point(60, 86);
            this.btnSecsConnect.Name = "btnSecsConnect";
            this.btnSecsConnect.Size = new System.Drawing.Size(95, 26);
            this.btnSecsConnect.TabIndex = 19;
            this.btnSecsConnect.Text = "Connect";
            this.btnSecsConnect.UseVisualStyleBackColor = false;
            this.btnSecsConnect.Click += new System.EventHandler(this.btnSecsConnect_Click);
            // 
            // chkAutoSecsConnect
            // 
            this.chkAutoSecsConnect.BackColor = System.Drawing.Color.Gainsboro;
            this.chkAutoSecsConnect.BorderColor = System.Drawing.Color.Empty;
            this.chkAutoSecsConnect.CheckColor = System.Drawing.Color.Lime;
            this.chkAutoSecsConnect.Checked = false;
            this.chkAutoSecsConnect.CheckTextColor = System.Drawing.Color.Black;
            this.chkAutoSecsConnect.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chkAutoSecsConnect.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkAutoSecsConnect.ForeColor = System.Drawing.Color.Black;
            this.chkAutoSecsConnect.Gap = 2F;
            this.chkAutoSecsConnect.Location = new System.Drawing.Point(7, 86);
            this.chkAutoSecsConnect.Name = "chkAutoSecsConnect";
            this.chkAutoSecsConnect.ReadOnly = false;
            this.chkAutoSecsConnect.Size = new System.Drawing.Size(51, 26);
            this.chkAutoSecsConnect.TabIndex = 17;
            this.chkAutoSecsConnect.Text = "Auto";
            this.chkAutoSecsConnect.ToolTipText = null;
            this.chkAutoSecsConnect.UnCheckColor = System.Drawing.Color.Gainsboro;
            this.chkAutoSecsConnect.UnCheckTextColor = System.Drawing.Color.Black;
            this.chkAutoSecsConnect.UseVisualStyleBackColor = false;
            this.chkAutoSecsConnect.OnChangeCheckStatus += new AlvaVik.Controls.CheckBox.SimpleEvent(this.chkAutoSecsConnect_CheckedChanged);
            // 
            // logbox
            // 
            this.logbox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.logbox.GotoEndAfterAppendText = true;
            this.logbox.Location = new System.Drawing.Point(171, 11);
            this.logbox.Margin = new System.Windows.Forms.Padding(2);
            this.logbox.MaxLinesToDisplay = 1000;
            this.logbox.Name = "logbox";
            this.logbox.Size = new System.Drawing.Size(483, 281);
            this.logbox.TabIndex = 14;
            this.logbox.timeformat = "MM/dd/yyyy HH:mm:ss";
            // 
            // Mainform
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(654, 361);
            this.Controls.Add(this.btnSaveFolder);
            this.Controls.Add(this.btnOpenLog);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.chkHex);
            this.Controls.Add(this.chkGen);
            this.Controls.Add(this.chkTool);
            this.Controls.Add(this.chkStartStopLog);
            this.Controls.Add(this.chkAutoStartLog);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.logbox);
            this.Controls.Add(this.lblBlinkGen);
            this.Controls.Add(this.lblGenCount);
            this.Controls.Add(this.lblToolCount);
            this.Controls.Add(this.lblBlinkTool);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Mainform";
            this.Text = "BRIROREN SECS Data Logger";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label lblBlinkGen;
        private System.Windows.Forms.Label lblGenCount;
        private System.Windows.Forms.Label lblToolCount;
        private System.Windows.Forms.Label lblBlinkTool;
        private AlvaVik.Controls.SimpleLogBox logbox;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox cmbSecsBaud;
        private System.Windows.Forms.ComboBox cmbSecsCom;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox cmbGenBaud;
        private System.Windows.Forms.ComboBox cmbGenCom;
        private AlvaVik.Controls.CheckBox chkAutoStartLog;
        private AlvaVik.Controls.CheckBox chkStartStopLog;
        private AlvaVik.Controls.CheckBox chkTool;
        private AlvaVik.Controls.CheckBox chkGen;
        private AlvaVik.Controls.CheckBox chkAutoSecsConnect;
        private AlvaVik.Controls.CheckBox chkAutoGenConnect;
        private AlvaVik.Controls.CheckBox chkHex;
        private AlvaVik.Controls.ColorButton btnClear;
        private AlvaVik.Controls.ColorButton btnSaveFolder;
        private AlvaVik.Controls.ColorButton btnSecsConnect;
        private AlvaVik.Controls.ColorButton btnGenConnect;
        private AlvaVik.Controls.ColorButton btnOpenLog;
    }
}
