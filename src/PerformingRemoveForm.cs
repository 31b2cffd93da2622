/*
 * Runs HighlightExclude on a BackgroundWorker to hide the displayed lines that contain
 * searchString. It shows progress and a count of matched lines, then closes with OK or Abort when
 * the worker finishes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Highlighter
{
    public partial class PerformingRemoveForm : Form
    {
        public string searchString;
        public Color color;
        public HighlightDisplay display;
        public HighlightInformation.SearchTypeEnum searchType;
        public HighlightInformation.HighlightTypeEnum highlightType;

        public PerformingRemoveForm()
        {
            InitializeComponent();
        }

        private void doRemove()
        {
            // The returned line count is discarded; HighlightExclude checks for cancellation on
            // every line and reports the matched-line count every 100 lines.
            display.HighlightExclude(searchString, searchType, highlightType, color, backgroundWorker1);
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            doRemove();
        }

        private void PerformingRemoveForm_Load(object sender, EventArgs e)
        {
            // Displayed lines set the bar size because HighlightExclude walks displayed lines, not
            // the whole file.
            progressBar1.Maximum = display.DisplayedLines;
            backgroundWorker1.RunWorkerAsync();
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
                MessageBox.Show(e.Error.Message, "ERROR");
            this.DialogResult = e.Error == null ? DialogResult.OK : DialogResult.Abort;
            this.Close();
        }

        private void backgroundWorker1_ProgressChanged_1(object sender, ProgressChangedEventArgs e)
        {
            progressBar1.Value = (int)(progressBar1.Maximum * (e.ProgressPercentage / 100.0f));
            this.Text = "Searching, found " + ((int)e.UserState).ToString() + " lines";
        }

        private void PerformingRemoveForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing with Cancel only requests cancellation; the worker stops at its next check.
            if (this.DialogResult == DialogResult.Cancel)
            {
                backgroundWorker1.CancelAsync();
            }
        }

    }
}
