namespace Sollenex
{
	partial class LineHilightOverview
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		System.ComponentModel.IContainer components = null;
		System.ComponentModel.BackgroundWorker backgroundWorker1;
		System.Windows.Forms.Label refreshingLabel;
		
		/// <summary>
		/// Disposes resources used by the control.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		#region Component Designer generated code
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		void InitializeComponent()
		{
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.refreshingLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // backgroundWorker1
            //
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            //
            // refreshingLabel
            //
            this.refreshingLabel.AutoSize = true;
            this.refreshingLabel.BackColor = System.Drawing.Color.Transparent;
            this.refreshingLabel.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.refreshingLabel.Location = new System.Drawing.Point(3, 0);
            this.refreshingLabel.ForeColor = System.Drawing.Color.Yellow;
            this.refreshingLabel.Name = "refreshingLabel";
            this.refreshingLabel.Size = new System.Drawing.Size(116, 26);
            this.refreshingLabel.TabIndex = 0;
            this.refreshingLabel.Text = "Drawing...";
            //
            // LineHilightOverview
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.refreshingLabel);
            this.Name = "LineHilightOverview";
            this.Size = new System.Drawing.Size(283, 328);
            this.Load += new System.EventHandler(this.Overview_Load);
            this.Resize += new System.EventHandler(this.Overview_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion
    }
}
