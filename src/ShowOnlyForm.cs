using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Highlighter
{
    /// <summary>
    /// Hides every displayed line without the inclusion string, showing the progress.
    /// </summary>
    public partial class ShowOnlyForm : Form
    {
        /// <summary>
        /// The display whose lines are filtered.
        /// </summary>
        public HighlightDisplay Display;

        /// <summary>
        /// The string the lines left shown must hold.
        /// </summary>
        public string InclusionString;

        /// <summary>
        /// Constructor
        /// </summary>
        public ShowOnlyForm()
        {
            InitializeComponent();
        }

        private void ShowOnlyForm_Load(object sender, EventArgs e)
        {
            // The maximum is set before the worker starts, so progress reports are scaled to the
            // displayed line count.
            progressBar1.Maximum = Display.DisplayedLines;
            backgroundWorker1.RunWorkerAsync();
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            Display.ShowOnly(InclusionString, backgroundWorker1);
        }

        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The percentage is scaled to the line count, so 40 percent of 500 lines sets the bar
            // to 200. UserState must hold an int count of hidden lines, or the cast throws.
            progressBar1.Value = (int)(progressBar1.Maximum * (e.ProgressPercentage / 100.0f));
            this.Text = "Searching, hiding " + ((int)e.UserState).ToString() + " lines";
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
                MessageBox.Show(e.Error.Message, "ERROR");
            this.DialogResult = e.Error == null ? DialogResult.OK : DialogResult.Abort;
            this.Close();
        }

        private void ShowOnlyForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Completion sets OK or Abort before closing, so a Cancel result means the form closed
            // while the search still ran, and the worker is told to stop.
            if (this.DialogResult == DialogResult.Cancel)
            {
                backgroundWorker1.CancelAsync();
            }
        }
    }
}
