/*
 * Loads a LogFile from a named file or an open StreamReader on a BackgroundWorker that starts when
 * the form loads, and feeds its progress reports into the progress bar. On success the result is
 * kept in NewLogFile and the form closes with DialogResult.OK. An error shows a message box and
 * closes the form, and closing the form any other way asks the worker to cancel.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace Highlighter
{
    /// <summary>
    /// Reads a log file or stream into a LogFile in the background and shows the progress.
    /// </summary>
    public partial class FileLoadingForm : Form
    {
        private string _fileName;
        private StreamReader _sourceStream;
        private LogFile _newLogFile;

        /// <summary>
        /// Loads the named file.
        /// </summary>
        public FileLoadingForm(string fileName)
        {
            InitializeComponent();
            _fileName = fileName;
            this.Text = "Loading " + fileName;
        }

        /// <summary>
        /// Loads the lines of a stream.
        /// </summary>
        public FileLoadingForm(StreamReader sourceStream)
        {
            InitializeComponent();
            _sourceStream = sourceStream;
        }

        /// <summary>
        /// The file read, set once loading is complete.
        /// </summary>
        public LogFile NewLogFile
        {
            get { return _newLogFile; }
        }

        private void FileLoadingForm_Load(object sender, EventArgs e)
        {
            backgroundWorker1.RunWorkerAsync();
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // The file name wins when set, because the stream constructor leaves it null.
            if (_fileName != null)
            {
                e.Result = new LogFile(_fileName, backgroundWorker1);
            }
            else
            {
                e.Result = new LogFile(_sourceStream, backgroundWorker1);
            }
            // This is set after the LogFile is built, so a cancel requested during loading makes
            // the completed handler throw the result away.
            e.Cancel = backgroundWorker1.CancellationPending;
        }

        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // UserState is cast to int and capped at the bar's maximum, so a report of 120 against
            // a maximum of 100 shows 100.
            progressBar1.Value = Math.Min(progressBar1.Maximum, (int)e.UserState);
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // These checks come before e.Result is read, since Result throws for a cancelled run.
            if (e.Cancelled || this.IsDisposed)
            {
                return;
            }
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, "File Open Error");
                this.Close();
                return;
            }
            _newLogFile = (LogFile)e.Result;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void FileLoadingForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only the success path sets OK before closing, so every other close requests
            // cancellation.
            if (this.DialogResult != DialogResult.OK)
            {
                backgroundWorker1.CancelAsync();
            }
        }
    }
}
