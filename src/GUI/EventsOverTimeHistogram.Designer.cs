using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;


namespace Highlighter
{
    public partial class EventsOverTimeHistogram : Form
    {
        internal LHOHistogram lhoHisto;
        private Panel pnlControl;
        private RadioButton rdoLinear;
        private RadioButton rdoLog;
        private Panel pnlHistogram;
        #region Delegates
        public delegate void HistogramClickHandler(DateTime dtClicked);
        #endregion
        #region Variables

        private List<DateTime> _events = null;
        private List<DateTime> _highlights = null;
        private int _maxLineHeight;
        Pen axisPen = new Pen(Color.Black, 2f);
        Font axesFont = new Font("Arial", 8);
        Brush axesBrush = new SolidBrush(Color.Black);
        private PlotScale _myScale = PlotScale.Linear;
        private List<HighlightInformation> _hInfo;
        public HistogramClickHandler HistogramClick;
        #endregion
        #region Constructors
        public EventsOverTimeHistogram(List<DateTime> events, List<DateTime> highlights)
        {
            this.InitializeComponent();
            this.LinesChanged += new EventHandler(EventsOverTimeHistogram_LinesChanged);
            this.HistogramClick = new HistogramClickHandler(this.OnHistogramClick);
            this._events = events;
            this._events.Sort();
            this._highlights = highlights;
            this._hInfo = new List<HighlightInformation>();
        }
        #endregion
        #region Properties
        public PlotScale MyScale
        {
            get { return this._myScale; }
            set { this._myScale = value; }
        }
        public List<DateTime> LogEvents
        {
            get
            {
                if (this._events == null)
                {
                    return new List<DateTime>();
                }
                else return this._events;
            }
            set
            {
                this._events = value;
            }
        }
        public List<DateTime> HighlightTimes
        {
            get
            {
                if (this._highlights == null)
                {
                    return new List<DateTime>();
                }
                else return this._highlights;
            }
            set
            {
                this._highlights = value;
            }
        }
        #endregion
        public Boolean DrawHistogram()
        {
            this.lhoHisto.OldestDateTime = this.LogEvents.Find(DateTimeValid);
            this.lhoHisto.NewestDateTime = this.LogEvents.FindLast(DateTimeValid);
            Boolean drawn = this.lhoHisto.Draw(this.LogEvents);
            this._hInfo = this.lhoHisto.DateTimeList2Hilights(this.HighlightTimes);
            return drawn;
        }
        private static Boolean DateTimeValid(DateTime dt)
        {
            if (dt == DateTime.MinValue || dt == DateTime.MaxValue)
            {
                return false;
            }
            else return true;
        }
        public void HighlightDateTimes(List<DateTime> times)
        {
            this.lhoHisto.HighlightTimes(times);
        }
        public void ClearHighlights()
        {
            this.HighlightTimes = new List<DateTime>();
            this.DrawHistogram();
        }
        private void DrawUnderlayer()
        {
            try
            {
                Bitmap bmUnderlayer = new Bitmap(this.pnlHistogram.Width, this.pnlHistogram.Height);
                Graphics g = Graphics.FromImage(bmUnderlayer);
                int origin = this.pnlHistogram.Height;
                int xE = 0;
                int yE = 0;
                int xS = this.pnlHistogram.Width;
                int width = 1;
                int height = 1;
                int yS = this.lhoHisto.Height + height;
                int xOrigin = this.pnlHistogram.Width - this.lhoHisto.Width - width;


                Pen axisPen = new Pen(Color.Black, 1f);
                Pen verticalAxisPen = new Pen(Color.Black, 1f);
                g.DrawLine(verticalAxisPen, xOrigin, origin, xOrigin, yE); //draw y axis
                g.DrawLine(axisPen, yE, yS, xS, yS); //draw x axis

                Point p = new Point(xOrigin, yS);
                this.DrawDemarcations(g, p, new Point(xS, p.Y), new Point(p.X, yE), 4, 4);
                g.Dispose();
                axisPen.Dispose();
                verticalAxisPen.Dispose();
                Image oldUnderlayer = this.pnlHistogram.BackgroundImage;
                this.pnlHistogram.BackgroundImage = bmUnderlayer;
                if (oldUnderlayer != null) oldUnderlayer.Dispose();
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Error in EventsOverTimeHistogram::DrawUnderLayer: " + e.Message);
            }
        }
        private void DrawDemarcations(Graphics g, Point origin, Point xE, Point yE, int xDivs, int yDivs)
        {
            if (this.LogEvents.Count == 0) { return; }
            int xSpace = xE.X - origin.X;
            int ySpace = origin.Y - yE.Y;
            int xDivHeight = 7;
            int yDivLength = 7;

            for (int i = 0; i <= xDivs; i++)
            {
                int y = origin.Y + xDivHeight / 2;
                int x = (xSpace / xDivs) * i; x += origin.X;
                if (this.LogEvents.Count != 0)
                {
                    g.DrawLine(this.axisPen, x, origin.Y, x, y);
                }

            }
            this.DrawXValues(g, origin, xE, xDivs, xDivHeight);
            double scaleFactor = (ySpace) / LHOHistogram.rescale(this.lhoHisto, ySpace, this.MyScale);
            int xOffset = yDivLength / 2;
            int x0 = origin.X - xOffset;
            for (int i = 0; i <= yDivs; i++)
            {
                int y = (int)LHOHistogram.rescale(this.lhoHisto, ySpace / yDivs * i, this.MyScale);
                y = (int)(y * scaleFactor);
                y = origin.Y - y;
                g.DrawLine(this.axisPen, x0, y, origin.X, y);
            }
            this.DrawYValues(g, origin, yE, yDivs, yDivLength, scaleFactor);

        }
        private void DrawXValues(Graphics g, Point xS, Point xE, int xDivs, float xDivHeight)
        {
            Double timeSpan = this.lhoHisto.NewestDateTime.Subtract(this.lhoHisto.OldestDateTime).TotalMinutes;
            int xSpace = xE.X - xS.X;
            Double minutesPerDivision = timeSpan / xDivs;
            for (int i = 1; i <= xDivs; i++)
            {
                float x = (xSpace / xDivs) * i + xS.X;
                DateTime time = this.lhoHisto.OldestDateTime.AddMinutes(minutesPerDivision * i);
                String tString = "";
                if (timeSpan <= 1440)
                {//less than a day, short time only 
                    tString = time.ToShortTimeString();
                }
                else
                {//show date
                    tString = time.ToShortDateString();
                }
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
                g.DrawString(tString, axesFont, axesBrush, x, xS.Y);

            }
        }
        private void DrawYValues(Graphics g, Point yS, Point yE, int yDivs, int yDivHeight, double scaleFactor)
        {
            int ySpace = yS.Y - yE.Y;
            for (int i = 1; i <= yDivs; i++)
            {
                int y = (int)LHOHistogram.rescale(this.lhoHisto, (ySpace / yDivs) * i, this.MyScale);
                y = (int)(y * scaleFactor);
                Double value = this.lhoHisto.MaxBinValue / yDivs * i;
                String yValue = value.ToString();
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
                g.DrawString(yValue, axesFont, axesBrush, 1f, yS.Y - y);
            }
        }
        private void DrawAngledString(Graphics g, Point p, float angle, String s, Font f, Brush b)
        {
            g.TranslateTransform(-p.X, -p.Y, System.Drawing.Drawing2D.MatrixOrder.Append);
            g.RotateTransform(angle, System.Drawing.Drawing2D.MatrixOrder.Append);
            g.TranslateTransform(p.X, p.Y, System.Drawing.Drawing2D.MatrixOrder.Append);
            g.DrawString(s, f, b, p);
            g.ResetTransform();
        }
        private void EventsOverTimeHistogram_Load(object sender, EventArgs e)
        {
            if (this._myScale == PlotScale.Logrithmic)
            {
                this.rdoLog.Checked = true;
            }
            else if (this._myScale == PlotScale.Linear)
            {
                this.rdoLinear.Checked = true;
            }
        }
        private void rdoLog_CheckedChanged(object sender, EventArgs e)
        {
            if (this.lhoHisto.Lines == null) return;
            if (this.rdoLog.Checked)
            {
                this.MyScale = PlotScale.Logrithmic;
                this.lhoHisto.HistogramScale = this.MyScale;

            }
            else
            {
                this.MyScale = PlotScale.Linear;
                this.lhoHisto.HistogramScale = this.MyScale;
            }
            DrawUnderlayer();
        }

        private void EventsOverTimeHistogram_Resize(object sender, EventArgs e)
        {
            this.DrawUnderlayer();
        }
        private Int32 MaxLineHeight
        {
            get { return this._maxLineHeight; }
            set { this._maxLineHeight = value; }
        }
        #region Events
        public event EventHandler LinesChanged;
        protected virtual void OnLinesChanged()
        {
            EventHandler handler = this.LinesChanged;
            if (handler == null) return;
            handler(this, EventArgs.Empty);
        }
        private void EventsOverTimeHistogram_LinesChanged(object sender, EventArgs a)
        {
            if (this.LogEvents.Count < 1) { return; }
            this.DrawUnderlayer();
        }
        private void OnHistogramClick(DateTime dtClicked)
        {
        }
        #endregion
        private void lhoHisto_Click(object sender, EventArgs e)
        {

            DateTime dateClicked = this.lhoHisto.Click2DateTime(((System.Windows.Forms.MouseEventArgs)(e)).X);
            if (!dateClicked.Equals(System.DateTime.MinValue))
            {
                this.HistogramClick(dateClicked);
            }
        }
        private Sollenex.HilightInfo lhoHisto_HistogramLineInformationNeeded(int binNumber)
        {
            double yLength = LHOHistogram.rescale(this.lhoHisto, this.lhoHisto.BinValue(binNumber), this.lhoHisto.HistogramScale);
            return new Sollenex.HilightInfo(0, (int)yLength);

        }


        private HighlightInformation lhoHisto_FileLineHighlightInformationNeeded(int binNumber)
        {
            double yLength = LHOHistogram.rescale(this.lhoHisto, this.lhoHisto.BinValue(binNumber), this.lhoHisto.HistogramScale);
            HighlightInformation hi = new HighlightInformation();
            Sollenex.HilightGroup hg = new Sollenex.HilightGroup();
            Sollenex.HilightMap map = new Sollenex.HilightMap();
            hg.Map = map;
            if (this._hInfo[0].LinesWithHits.Contains(binNumber))
            {
                hg.Color = Color.Red;
                hg.Map[binNumber] = new List<Sollenex.HilightInfo>();
                hg.Map[binNumber].Add(new Sollenex.HilightInfo(0, (int)yLength));
                hi.LinesWithHits.Add(binNumber);
            }
            hi.Hg = hg;
            return hi;

        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EventsOverTimeHistogram));
            this.pnlControl = new System.Windows.Forms.Panel();
            this.rdoLinear = new System.Windows.Forms.RadioButton();
            this.rdoLog = new System.Windows.Forms.RadioButton();
            this.pnlHistogram = new System.Windows.Forms.Panel();
            this.lhoHisto = new Highlighter.LHOHistogram();
            this.pnlControl.SuspendLayout();
            this.pnlHistogram.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlControl
            // 
            this.pnlControl.Controls.Add(this.rdoLinear);
            this.pnlControl.Controls.Add(this.rdoLog);
            this.pnlControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlControl.Location = new System.Drawing.Point(0, 0);
            this.pnlControl.Margin = new System.Windows.Forms.Padding(0);
            this.pnlControl.Name = "pnlControl";
            this.pnlControl.Size = new System.Drawing.Size(641, 31);
            this.pnlControl.TabIndex = 1;
            // 
            // rdoLinear
            // 
            this.rdoLinear.AutoSize = true;
            this.rdoLinear.Location = new System.Drawing.Point(53, 4);
            this.rdoLinear.Name = "rdoLinear";
            this.rdoLinear.Size = new System.Drawing.Size(54, 17);
            this.rdoLinear.TabIndex = 1;
            this.rdoLinear.TabStop = true;
            this.rdoLinear.Text = "Linear";
            this.rdoLinear.UseVisualStyleBackColor = true;
            // 
            // rdoLog
            // 
            this.rdoLog.AutoSize = true;
            this.rdoLog.Location = new System.Drawing.Point(4, 4);
            this.rdoLog.Name = "rdoLog";
            this.rdoLog.Size = new System.Drawing.Size(43, 17);
            this.rdoLog.TabIndex = 0;
            this.rdoLog.TabStop = true;
            this.rdoLog.Text = "Log";
            this.rdoLog.UseVisualStyleBackColor = true;
            this.rdoLog.CheckedChanged += new System.EventHandler(this.rdoLog_CheckedChanged);
            // 
            // pnlHistogram
            // 
            this.pnlHistogram.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlHistogram.Controls.Add(this.lhoHisto);
            this.pnlHistogram.Location = new System.Drawing.Point(0, 31);
            this.pnlHistogram.Margin = new System.Windows.Forms.Padding(0);
            this.pnlHistogram.Name = "pnlHistogram";
            this.pnlHistogram.Size = new System.Drawing.Size(641, 216);
            this.pnlHistogram.TabIndex = 2;
            // 
            // lhoHisto
            // 
            this.lhoHisto.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lhoHisto.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("lhoHisto.BackgroundImage")));
            this.lhoHisto.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.lhoHisto.Count = 0;
            this.lhoHisto.FrequencyArray = null;
            this.lhoHisto.HistogramScale = Highlighter.PlotScale.Linear;
            this.lhoHisto.LargeTick = 0;
            this.lhoHisto.Lines = null;
            this.lhoHisto.LineThicknessRatio = 0.5F;
            this.lhoHisto.Location = new System.Drawing.Point(41, 0);
            this.lhoHisto.Margin = new System.Windows.Forms.Padding(0);
            this.lhoHisto.MaximumLineLength = 1024;
            this.lhoHisto.MinimumHilightAlpha = 64;
            this.lhoHisto.MinimumThickness = 0.0225F;
            this.lhoHisto.MyOrientation = Sollenex.LineHilightOverview.Orientation.Horizontal;
            this.lhoHisto.Name = "lhoHisto";
            this.lhoHisto.NewestDateTime = new System.DateTime(((long)(0)));
            this.lhoHisto.OldestDateTime = new System.DateTime(((long)(0)));
            this.lhoHisto.PreferLines = false;
            this.lhoHisto.Size = new System.Drawing.Size(600, 176);
            this.lhoHisto.SmallTick = 0;
            this.lhoHisto.Start = 0;
            this.lhoHisto.TabIndex = 0;
            this.lhoHisto.FileLineInformationNeeded += new Sollenex.LineHilightOverview.FileLineInformationNeededHandler(this.lhoHisto_HistogramLineInformationNeeded);
            this.lhoHisto.FileLineHighlightInformationNeeded += new Sollenex.LineHilightOverview.FileLineHighlightInformationNeededHandler(this.lhoHisto_FileLineHighlightInformationNeeded);
            this.lhoHisto.Click += new System.EventHandler(this.lhoHisto_Click);
            // 
            // EventsOverTimeHistogram
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(641, 248);
            this.Controls.Add(this.pnlControl);
            this.Controls.Add(this.pnlHistogram);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "EventsOverTimeHistogram";
            this.Text = "EventsOverTimeHistogram";
            this.Load += new System.EventHandler(this.EventsOverTimeHistogram_Load);
            this.Resize += new System.EventHandler(this.EventsOverTimeHistogram_Resize);
            this.pnlControl.ResumeLayout(false);
            this.pnlControl.PerformLayout();
            this.pnlHistogram.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
