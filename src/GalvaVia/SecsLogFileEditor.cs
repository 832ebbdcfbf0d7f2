/*
 * Shows a LogAnalyzerform in a window titled "SECS Log File". The control fills the form, and the
 * form's client area starts at the control's own size.
 */
using System.Windows.Forms;

namespace GalvaVia
{
    /// <summary>
    /// Dialog that holds the log analyzer panel
    /// </summary>
    public class SecsLogFileEditor : Form
    {
        private LogAnalyzerform logAnalyzer = new LogAnalyzerform();

        public SecsLogFileEditor()
        {
            this.logAnalyzer.Dock = DockStyle.Fill;
            this.ClientSize = this.logAnalyzer.Size;
            this.Controls.Add(this.logAnalyzer);
            this.Text = "SECS Log File";
        }
    }
}
