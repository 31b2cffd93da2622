/*
 * Runs one text or regex highlight on a BackgroundWorker while showing a progress bar and a
 * running hit count. The caller fills the public fields before showing the form. Load sizes the
 * bar and starts the worker. DoWork passes the worker to HighlightSelected so it can report
 * progress and see cancellation. RunWorkerCompleted closes the form with OK or Abort.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Highlighter
{
    public partial class PerformingHighlightForm : Form
    {
        #region Members
        public HighlightDisplay display;
        public ComboBox comboBox1;
        public string stringToHighlight;
        public Color colorToUse;
        public int selectedIndex;
        /// <summary>
        /// Set on the worker thread; null when the same term, search type and highlight type
        /// already exist, or when the search was cancelled.
        /// </summary>
        public HighlightInformation lastHinfo;
        #endregion

        public PerformingHighlightForm()
        {
            InitializeComponent();
        }

        private void doHighlight()
        {
            // Indexes 0 to 3 pick case-sensitive, case-insensitive, regex case-sensitive and regex
            // case-insensitive; any other value falls back to a case-insensitive plain search.
            if (selectedIndex == 0)
            {
                lastHinfo = display.HighlightSelected(stringToHighlight, HighlightInformation.SearchTypeEnum.CaseSensitive, HighlightInformation.HighlightTypeEnum.Highlight, colorToUse, backgroundWorker1);
            }
            else if (selectedIndex == 1)
            {
                lastHinfo = display.HighlightSelected(stringToHighlight, HighlightInformation.SearchTypeEnum.CaseInsensitive, HighlightInformation.HighlightTypeEnum.Highlight, colorToUse, backgroundWorker1);
            }
            else if (selectedIndex == 2)
            {
                lastHinfo = display.HighlightSelected(stringToHighlight, HighlightInformation.SearchTypeEnum.RegexCaseSensitive, HighlightInformation.HighlightTypeEnum.Highlight, colorToUse, backgroundWorker1);
            }
            else if (selectedIndex == 3)
            {
                lastHinfo = display.HighlightSelected(stringToHighlight, HighlightInformation.SearchTypeEnum.RegexCaseInsensitive, HighlightInformation.HighlightTypeEnum.Highlight, colorToUse, backgroundWorker1);
            }
            else
            {

                lastHinfo = display.HighlightSelected(stringToHighlight, HighlightInformation.SearchTypeEnum.CaseInsensitive, HighlightInformation.HighlightTypeEnum.Highlight, colorToUse, backgroundWorker1);
            }
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            doHighlight();
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An invalid regex pattern arrives here as e.Error, because HighlightSelected releases
            // its mutex and rethrows the ArgumentException.
            if (e.Error != null)
                MessageBox.Show(e.Error.Message, "ERROR");
            this.DialogResult = e.Error == null ? DialogResult.OK : DialogResult.Abort;
            this.Close();
        }

        private void PerformingHighlightForm_Load(object sender, EventArgs e)
        {
            progressBar1.Maximum = display.SourceFile.LineCount;
            backgroundWorker1.RunWorkerAsync();
        }

        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The bar counts lines, not percent, so the reported percent is scaled back: with 5000
            // lines and 40 percent, the value becomes 2000.
            progressBar1.Value = (int)(progressBar1.Maximum * (e.ProgressPercentage / 100.0f));
            // UserState is the running hit count that HighlightSelected sends with each report.
            this.Text = "Searching, found " + ((int)e.UserState).ToString() + " hits...";
        }

        private void PerformingHighlightForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // CancelAsync only sets a flag; HighlightSelected checks it every 100 lines and then
            // returns null.
            if (this.DialogResult == DialogResult.Cancel)
            {
                backgroundWorker1.CancelAsync();
            }
        }


    }
}
