/*
 * Bridges two serial ports: each message received on one port is sent unchanged out of the other,
 * shown in the log box and, while file logging is on, appended to a daily text file. The
 * constructor restores saved settings, fills the port and baud lists, attaches the receive and log
 * callbacks to both port objects and then may open the ports. The receive handlers only set
 * counters that timer1_Tick later reads to flash the direction arrows and refresh the message
 * counts. Connect buttons and checkboxes write their state back to the application settings as
 * soon as it changes.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using AlvaVik;
using AlvaVik.Controls;

namespace GalvaVia
{
    public partial class Mainform : Form
    {
        public AlvaVik.Object.SecsSerialData secsSerialData = new AlvaVik.Object.SecsSerialData();

        /// <summary>
        /// Tool-side port; anything it receives is relayed out through serialComObjectGen, and
        /// anything the generator side receives is relayed out through this one.
        /// </summary>
        public AlvaVik.Object.SecsSerialObject serialComObjectSecs = new AlvaVik.Object.SecsSerialObject();
        public AlvaVik.Object.SecsSerialObject serialComObjectGen = new AlvaVik.Object.SecsSerialObject();

        /// <summary>
        /// Set to 10 by a receive handler and counted down by timer1_Tick; the arrow colour follows
        /// the parity, so one message makes its arrow flash for ten ticks.
        /// </summary>
        public int genBlinkCount = 0;
        public int toolBlinkCount = 0;

        /// <summary>
        /// Message totals per side, raised by the receive handlers and copied to the count labels
        /// on each timer tick.
        /// </summary>
        public int genCount = 0;
        public int toolCount = 0;

        public Mainform()
        {
            InitializeComponent();
            // Replaces the title set in InitializeComponent with the revision header and version
            // numbers.
            this.Text = RevisionHistory.RevisionHeader + " v" + RevisionHistory.MajorStep + "." + RevisionHistory.MinorStep;

            chkAutoGenConnect.Checked = Properties.Settings.Default.GenAutoConnect;
            chkAutoSecsConnect.Checked = Properties.Settings.Default.SecsAutoConnect;

            // The lists are filled before the saved port names are applied, because a saved name
            // can only be selected if it is already among the items.
            UpdateComport(cmbSecsCom);
            UpdateComport(cmbGenCom);

            cmbSecsCom.SelectedItem = Properties.Settings.Default.SecsCom;
            cmbGenCom.SelectedItem = Properties.Settings.Default.GenCom;

            // Both sides share one baud list, and the saved baud strings must match one of these
            // entries to be selected.
            string[] baud = { "9600", "19200", "38400", "115200" };
            cmbSecsBaud.Items.AddRange(baud);
            cmbGenBaud.Items.AddRange(baud);


            cmbSecsBaud.SelectedItem = Properties.Settings.Default.SecsBaud;
            cmbGenBaud.SelectedItem = Properties.Settings.Default.GenBaud;

            chkAutoStartLog.Checked = Properties.Settings.Default.AutoStartLog;

            chkTool.Checked = Properties.Settings.Default.TOOL;
            chkGen.Checked = Properties.Settings.Default.GEN;

            // File logging starts at launch only when Auto log was saved as on.
            chkStartStopLog.Checked = chkAutoStartLog.Checked;

            serialComObjectSecs.ProcessReceivedMessage = new AlvaVik.Object.SerialObject.SimpleDelegate(ProcessSecsReceivedMessage);
            serialComObjectSecs.AppendLog = new AlvaVik.Object.SerialObject.LogDelegate(AppendLogSecsData);

            serialComObjectGen.ProcessReceivedMessage = new AlvaVik.Object.SerialObject.SimpleDelegate(ProcessGenReceivedMessage);
            serialComObjectGen.AppendLog = new AlvaVik.Object.SerialObject.LogDelegate(AppendLogGenData);

            // The ports open last, so what arrives at once is already relayed and logged.
            if (chkAutoSecsConnect.Checked)
            {
                connectSecsCom();
            }
            if (chkAutoGenConnect.Checked)
            {
                connectGenCom();
            }
        }

        /// <summary>
        /// Receives status messages from the SECS port object, prefixes them with the log type,
        /// shows them in red and writes them to file while logging is on.
        /// </summary>
        private void AppendLogSecsData(AlvaVik.Object.LOGTYPE type, AlvaVik.Object.LOGSESSION session, AlvaVik.Object.DIRECTION dir, string log)
        {
            string _log = type.ToString() + "-SECS: " + log + "\n";

            AddLog(_log, Color.Red);
            if (chkStartStopLog.Checked)
            {
                WriteLog(_log);
            }
        }

        /// <summary>
        /// Generator counterpart of AppendLogSecsData, with a different prefix.
        /// </summary>
        private void AppendLogGenData(AlvaVik.Object.LOGTYPE type, AlvaVik.Object.LOGSESSION session, AlvaVik.Object.DIRECTION dir, string log)
        {
            string _log = type.ToString() + "-GENERATOR: " + log + "\n";

            AddLog(_log, Color.Red);
            if (chkStartStopLog.Checked)
            {
                WriteLog(_log);
            }
        }

        /// <summary>
        /// With hex on, the raw byte dump comes first and the decoded text follows after a newline;
        /// the result is split into lines and each line gets the same timestamp, device and arrow.
        /// With hex off, "\n" + "S1F1" splits into "" and "S1F1", giving "t TOOL -&gt; " and "t
        /// TOOL -&gt; S1F1".
        /// </summary>
        public string ToStringTimeDirection(AlvaVik.Object.SecsSerialData secs, string dev, string direction, bool hex)
        {
            string str = "";

            if (hex)
            {
                str = secs.RawDataInHexToString();
            }

            str += "\n" + secs.ToSecsString();

            string[] lines = str.Split('\n');

            StringBuilder sb = new StringBuilder();
            // The invariant culture keeps "/" and ":" as separators whatever the system locale is.
            string t = DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
            foreach (var line in lines)
            {
                sb.Append(t + " " + dev + " " + direction + " " + line + "\n");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Runs when the SECS port object reports a complete message; it counts the message, relays
        /// it to the generator, then formats it once for both the screen and the file.
        /// </summary>
        private void ProcessSecsReceivedMessage()
        {
            toolBlinkCount = 10;
            toolCount++;
            Console.WriteLine("ProcessSecsReceivedMessage" + toolCount);


            // The message is relayed before formatting and logging, so it goes out before any time
            // is spent on display or file writes.
            serialComObjectGen.SendSecsMessage(serialComObjectSecs.LastMessageReceived.Data, serialComObjectSecs.LastMessageReceived.DataLength);
            var str = ToStringTimeDirection(serialComObjectSecs.LastMessageReceived, "TOOL", "->", chkHex.Checked);
            // The screen filter and the file switch are independent, so a message hidden here is
            // still written to the file.
            if (chkTool.Checked)
            {
                AddLog(str, Color.White);
            }
            if (chkStartStopLog.Checked)
            {
                WriteLog(str);
            }
        }

        /// <summary>
        /// Mirror of ProcessSecsReceivedMessage for the generator side: the message is relayed to
        /// the SECS port and tagged with "&lt;-".
        /// </summary>
        private void ProcessGenReceivedMessage()
        {
            genBlinkCount = 10;
            genCount++;

            Console.WriteLine("ProcessGenReceivedMessage" + genCount);

            serialComObjectSecs.SendSecsMessage(serialComObjectGen.LastMessageReceived.Data, serialComObjectGen.LastMessageReceived.DataLength);
            var str = ToStringTimeDirection(serialComObjectGen.LastMessageReceived, "GENERATOR", "<-", chkHex.Checked);
            if (chkGen.Checked)
            {
                AddLog(str, Color.Red);
            }
            if (chkStartStopLog.Checked)
            {
                WriteLog(str);
            }
        }

        /// <summary>
        /// Does nothing unless the saved folder exists; otherwise it makes a month subfolder named
        /// MM_yyyy and appends to log_MM_dd_yyyy.txt inside it, so each day gets its own file. A
        /// failed write is ignored and that entry is lost.
        /// </summary>
        public void WriteLog(string log)
        {
            var path = Properties.Settings.Default.LastSaveFolder;
            if (!Directory.Exists(path))
            {
                return;
            }

            var subPath = path + "/" + DateTime.Now.ToString("MM_yyyy");
            if (!Directory.Exists(subPath))
            {
                Directory.CreateDirectory(subPath);
            }


            var fPath = subPath + "/log_" + DateTime.Now.ToString("MM_dd_yyyy") + ".txt";

            try
            {
                File.AppendAllText(fPath, log);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Serial callbacks can arrive off the UI thread, so the call is passed to the form's
        /// thread with Invoke, which blocks the caller until the log box has been updated.
        /// </summary>
        public void AddLog(string log, Color color, bool hex = false)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(delegate
                {
                    logbox.AddData(log, color, hex);
                }));
            }
            else
            {
                logbox.AddData(log, color, hex);
            }
        }

        /// <summary>
        /// Adds only the ports not yet in the list: items {COM1} with system ports {COM1, COM3}
        /// adds COM3. Existing items are never removed, even when their port has disappeared.
        /// </summary>
        private void UpdateComport(ComboBox cmb)
        {
            string[] ports = SerialPort.GetPortNames();
            foreach (var o in cmb.Items)
            {
                var str = Array.Find(ports, port => port == o.ToString());
                if (str != null)
                {
                    ports = ports.Where(val => val != str).ToArray();
                }
            }

            foreach (var port in ports)
            {
                cmb.Items.Add(port);
            }
        }

        /// <summary>
        /// Refreshing on mouse-down lists a newly attached port before the drop-down opens.
        /// </summary>
        private void cmbCom_MouseDown(object sender, MouseEventArgs e)
        {
            ComboBox cmb = (ComboBox)sender;
            UpdateComport(cmb);
        }

        /// <summary>
        /// Saved at once, so the choice holds on the next launch even if the app does not close
        /// normally.
        /// </summary>
        private void chkAutoSecsConnect_CheckedChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.SecsAutoConnect = chkAutoSecsConnect.Checked;
            Properties.Settings.Default.Save();
        }

        private void chkAutoGenConnect_CheckedChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.GenAutoConnect = chkAutoGenConnect.Checked;
            Properties.Settings.Default.Save();
        }

        private void chkAutoStartLog_CheckedChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.AutoStartLog = chkAutoStartLog.Checked;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Opens the port named by the combo texts. Port and baud are saved only after a successful
        /// open, so a failed attempt keeps the last working pair for the next launch.
        /// </summary>
        private void connectSecsCom()
        {
            if (!serialComObjectSecs.Open(cmbSecsCom.Text, cmbSecsBaud.Text))
            {
                logbox.AddError("SECS " + cmbSecsCom.Text + " " + cmbSecsBaud.Text + " connected failed.");
                btnSecsConnect.Text = "Connect";
                return;
            }

            logbox.AddInfo("SECS " + cmbSecsCom.Text + " " + cmbSecsBaud.Text + " connected successful.");
            Properties.Settings.Default.SecsCom = cmbSecsCom.Text;
            Properties.Settings.Default.SecsBaud = cmbSecsBaud.Text;
            Properties.Settings.Default.Save();

            btnSecsConnect.Text = "Disconnect";
        }

        /// <summary>
        /// Does nothing when the port is already closed; the button uses IsOpen to choose between
        /// this and connectSecsCom.
        /// </summary>
        private void disconnectSecsCom()
        {
            if (serialComObjectSecs.IsOpen == true)
            {
                serialComObjectSecs.Close();

                logbox.AddInfo("SECS " + cmbSecsCom.Text + " " + cmbSecsBaud.Text + " disconnect.");
                btnSecsConnect.Text = "Connect";
            }
        }

        private void btnSecsConnect_Click(object sender, EventArgs e)
        {
            if (serialComObjectSecs.IsOpen == true)
            {
                disconnectSecsCom();
            }
            else
            {
                connectSecsCom();
            }
        }

        /// <summary>
        /// Generator counterpart of connectSecsCom, with the same rule that settings are saved only
        /// on success.
        /// </summary>
        private void connectGenCom()
        {
            if (!serialComObjectGen.Open(cmbGenCom.Text, cmbGenBaud.Text))
            {
                logbox.AddError("Generater " + cmbGenCom.Text + " " + cmbGenBaud.Text + " Connected failed.");
                btnGenConnect.Text = "Connect";
                return;
            }

            logbox.AddInfo("Generater " + cmbGenCom.Text + " " + cmbGenBaud.Text + " Connected successful.");
            Properties.Settings.Default.GenCom = cmbGenCom.Text;
            Properties.Settings.Default.GenBaud = cmbGenBaud.Text;
            Properties.Settings.Default.Save();

            btnGenConnect.Text = "DisConnect";
        }

        /// <summary>
        /// Only closes and resets the button text when the port is open.
        /// </summary>
        private void disconnectGenCom()
        {
            if (serialComObjectGen.IsOpen == true)
            {
                serialComObjectGen.Close();

                logbox.AddError("Generator " + cmbGenCom.Text + " " + cmbGenBaud.Text + " disconnect.");
                btnGenConnect.Text = "Connect";
            }
        }

        private void btnGenConnect_Click(object sender, EventArgs e)
        {
            if (serialComObjectGen.IsOpen == true)
            {
                disconnectGenCom();
            }
            else
            {
                connectGenCom();
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            logbox.Clear();
        }

        /// <summary>
        /// The dialog starts in the saved folder when it still exists. WriteLog reads the setting
        /// on each call, so a new folder applies from the next message on.
        /// </summary>
        private void btnSaveFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderDlg = new FolderBrowserDialog();

            if (Directory.Exists(Properties.Settings.Default.LastSaveFolder))
            {
                folderDlg.SelectedPath = Properties.Settings.Default.LastSaveFolder;
            }

            if (folderDlg.ShowDialog() == DialogResult.OK)
            {
                Properties.Settings.Default.LastSaveFolder = folderDlg.SelectedPath;
                Properties.Settings.Default.Save();
            }
        }

        private void chkTool_CheckedChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.TOOL = chkTool.Checked;
            Properties.Settings.Default.Save();
        }

        private void chkGen_CheckedChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.GEN = chkGen.Checked;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Called on the UI thread every 500 ms. A counter starting at 10 gives 9 (Lime), 8
        /// (DarkGreen) and so on down to 0, where it stays DarkGreen: five bright phases over about
        /// five seconds.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (genBlinkCount > 0)
            {
                genBlinkCount--;
            }

            if (toolBlinkCount > 0)
            {
                toolBlinkCount--;
            }

            lblBlinkGen.ForeColor = genBlinkCount % 2 == 0 ? Color.DarkGreen : Color.Lime;
            lblBlinkTool.ForeColor = toolBlinkCount % 2 == 0 ? Color.DarkGreen : Color.Lime;

            lblGenCount.Text = genCount.ToString();
            lblToolCount.Text = toolCount.ToString();
        }

        /// <summary>
        /// The editor is modal and is disposed when its dialog closes.
        /// </summary>
        private void btnOpenLog_Click(object sender, EventArgs e)
        {
            using (var frm = new SecsLogFileEditor())
            {
                frm.ShowDialog();
            }
        }
    }
}
