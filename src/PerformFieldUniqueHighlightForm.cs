/*
 * Runs a unique-value highlight on one field of the display's source file in a background worker
 * while a progress bar fills. Load sets the bar maximum and starts the worker, and completion
 * stores the count in uniqueVals and closes the form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Highlighter
{
	public partial class PerformFieldUniqueHighlightForm : Form
	{
		/// <summary>
		/// display and fieldWeAreIn must be set before the form loads, because Load and the worker
		/// read them.
		/// </summary>
		public HighlightDisplay display;
		public int uniqueVals;
		public int fieldWeAreIn;


		public PerformFieldUniqueHighlightForm()
		{
			InitializeComponent();
		}

		private void PerformFieldUniqueHighlightForm_Load(object sender, EventArgs e)
		{
			progressBar1.Maximum = display.SourceFile.LineCount;
			backgroundWorker1.RunWorkerAsync();

		}

		private int doUnique()
		{
			return display.PerformUniqueHighlightOnField(display.SourceFile.Delimiter, fieldWeAreIn, backgroundWorker1);
		}

		private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
		{
			e.Result = doUnique();
		}

		private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// Scales the percentage to the bar's maximum, for example 25 percent of 2000 lines
			// gives 500; the user state must be an int.
			this.progressBar1.Value = (int)(this.progressBar1.Maximum * ((float)e.ProgressPercentage / 100));
			this.Text = "Searching, found " + (int)e.UserState + " unique values";
		}

		private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Error != null)
				MessageBox.Show(e.Error.Message, "ERROR");
			else if (!e.Cancelled)
				uniqueVals = (int)e.Result;
			// If the form is already hidden, its DialogResult is left unchanged.
			if (!this.Visible)
				return;
			this.DialogResult = e.Error == null ? DialogResult.OK : DialogResult.Abort;
			this.Close();
		}

		private void PerformFieldUniqueHighlightForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (this.DialogResult == DialogResult.Cancel)
			{
				// Requests cancellation only, so the worker finishes with Cancelled set and
				// uniqueVals stays unchanged.
				this.backgroundWorker1.CancelAsync();
			}
		}
	}
}
