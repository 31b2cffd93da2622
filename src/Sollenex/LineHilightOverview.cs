/*
 * Draws a scaled overview of a file's lines into a bitmap on a background worker and shows it as
 * the control's background image. Per-line data comes from the FileLineInformationNeeded and
 * FileLineHighlightInformationNeeded events, queried for each index in the Viewport's range; their
 * subscribers run on the worker thread. Changes to Lines, MaximumLineLength, the Viewport, load
 * and resize all lead into RefreshImage, which starts the worker or, if it is busy, sets
 * redrawOnWorkerComplete. The worker runs CreateOverviewImage and DrawOverview, and the completion
 * handler swaps in the new bitmap and disposes the previous one.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using Highlighter;
namespace Sollenex
{
	/// <summary>
	/// Description of OverView.
	/// </summary>
	public partial class LineHilightOverview : UserControl
	{
		#region Properties
		
		/// <summary>
		/// DrawOverview's first pass reads Start and Length from the returned value for each viewed
		/// line index.
		/// </summary>
		public delegate HilightInfo FileLineInformationNeededHandler(int lineNumber);
		public event FileLineInformationNeededHandler FileLineInformationNeeded;
		
		/// <summary>
		/// A null return makes DrawOverview skip that line; otherwise LinesWithHits and Hg.Map are
		/// read.
		/// </summary>
		public delegate Highlighter.HighlightInformation FileLineHighlightInformationNeededHandler(int lineNumber);
		public event FileLineHighlightInformationNeededHandler FileLineHighlightInformationNeeded;
		
		public enum Orientation { Vertical, Horizontal };
		Orientation _orientation = Orientation.Horizontal;
		Bitmap cachedBitmap = null;
		/// <summary>
		/// Horizontal extent scale: x = start / maximumLineLength * maxWidth, so start 256, length
		/// 512, maxWidth 400 gives x 100 and width 200.
		/// </summary>
		int maximumLineLength = 1024;
		/// <summary>
		/// Lower bound for the per-line pitch h in DrawOverview; below it, lines are merged by
		/// raising jump.
		/// </summary>
		float minimumThickness = 0.0225F;
		float lineThicknessRatio = 8.8F;
		byte minimumHilightAlpha = 64;
		/// <summary>
		/// Set when a refresh arrives while the worker is busy; the completion handler then
		/// discards that result and starts a forced redraw.
		/// </summary>
		bool redrawOnWorkerComplete = false;
		
		public LineHilightOverview()
		{
			InitializeComponent();
			LinesChanged += new EventHandler(Overview_LinesChanged);
			MaximumLineLengthChanged += new EventHandler(Overview_MaximumLineLengthChanged);
			ViewportChanged += new EventHandler(Overview_ViewportChanged);
			// These handlers attach to the Viewport instance the getter lazily creates here as
			// (0,0,0); an instance assigned later through the setter raises ViewportChanged once,
			// but its own events are not hooked here.
			Viewport.StartChanged += new EventHandler(Overview_ViewportChanged);
			Viewport.CountChanged += new EventHandler(Overview_ViewportChanged);
			Viewport.FullsizeChanged += new EventHandler(Overview_ViewportChanged);
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
		}
		
		void Overview_MaximumLineLengthChanged(object sender, EventArgs e)
		{
			RefreshImage();
		}
		
		/// <summary>
		/// Maximum line legth, used to scale thr overview for display, see also Viewport for line resolution.
		/// </summary>
		public int MaximumLineLength {
			get { return maximumLineLength;	}
			set	{
				// Changing is raised before the field is written and Changed after; Changed leads
				// to RefreshImage.
				OnMaximumLineLengthChanging();
				maximumLineLength = value;
				OnMaximumLineLengthChanged();
			}
		}
		public event EventHandler MaximumLineLengthChanged;
		protected virtual void OnMaximumLineLengthChanged()
		{
			if (MaximumLineLengthChanged != null)
				MaximumLineLengthChanged( this, EventArgs.Empty );
		}
		public event EventHandler MaximumLineLengthChanging;
		protected virtual void OnMaximumLineLengthChanging()
		{
			if (MaximumLineLengthChanging != null)
				MaximumLineLengthChanging( this, EventArgs.Empty );
		}
		
		/// <summary>
		/// Runs on the worker thread; the bitmap matches the client area, and the orientation picks
		/// which side becomes DrawOverview's maxWidth.
		/// </summary>
		protected virtual Bitmap CreateOverviewImage()
		{
			Bitmap result;
			
			try {
				// A zero width or height makes the Bitmap constructor throw ArgumentException; the
				// null result is then assigned as the BackgroundImage.
				result = new Bitmap(ClientRectangle.Right, ClientRectangle.Bottom);
				using (Graphics g = Graphics.FromImage(result)) {
					if (MyOrientation == Orientation.Horizontal)
						DrawOverview(g, result.Width);
					else
						DrawOverview(g, result.Height);
				}
			} catch (ArgumentException) {
				//sometimes during load the size is zero
				result = null;
			}
			return result;
		}
		
		/// <summary>
		/// Zooms the drawing area using the Viewport
		/// </summary>
		public virtual void Zoom(int offset, int count)
		{
			if (_viewport == null) {
				_viewport = new Viewport(0, Count, Count);
				Viewport.Fullsize = Count;
			}
			// Zero count leaves the viewport unchanged, though it may have been created just
			// above.
			if( count == 0 ) return;
			// Start is set before Count because Count is clamped to Fullsize - Start: with
			// Fullsize 100, offset 80 and count 50, Count becomes 20.
			this.Viewport.Start = offset;
			this.Viewport.Count = count;
			RefreshImage(true);
		}
		/// <summary>
		/// Zooms the drawing area using the Viewport
		/// </summary>
		public virtual void Zoom(Viewport vp)
		{
			Zoom(vp.Start, vp.Count);
		}
		
		/// <summary>
		/// Resets the viewport to cover every line, using the current Count, so Count must already
		/// be set when Lines is assigned.
		/// </summary>
		void Overview_LinesChanged(object sender, EventArgs e)
		{
			if (Lines == null) return;
			Start = 0;
			// Fullsize goes first so the Count clamp below uses the new total.
			Viewport.Fullsize = Count;
			Viewport.Start = 0;
			Viewport.Count = Count;
			RefreshImage(true);
		}
		void Overview_ViewportChanged(object sender, EventArgs e)
		{
			if (Viewport == null) return;
			RefreshImage(true);
		}

		/// <summary>
		/// First line to be displayed
		/// </summary>
		public int Start {
			// Plain field with no change event; only the refresh label text reads it.
			get { return start; }
			set {
				start = value;
			}
		}
		int start;
		
		/// <summary>
		/// Number of lines to display
		/// </summary>
		public int Count {
			// DrawOverview returns without drawing while this is zero.
			get { return count; }
			set {
				count = value;
			}
		}
		int count;
		
		public Orientation MyOrientation {
			// Setting this does not trigger a redraw.
			get { return _orientation; }
			set { _orientation = value; }
		}

		/// <summary>
		/// Minimum overview line thichness
		/// </summary>
		public float MinimumThickness {
			get { return minimumThickness; }
			set { minimumThickness = value; }
		}
		
		/// <summary>
		/// Origional file viewport info, used to display a red bar when a match occours.
		/// </summary>
		Viewport _viewport;
		public Viewport Viewport {
			get {
				// Created lazily covering Count lines from zero, so the getter does not return
				// null.
				if (_viewport == null) {
					_viewport = new Viewport(0,Count,Count);
				}
				return _viewport;
			}
			set {
				// Raises ViewportChanged, which forces a redraw.
				_viewport = value;
				OnViewportChanged();
			}
		}
		public event EventHandler ViewportChanged;
		protected virtual void OnViewportChanged()
		{
			if (ViewportChanged != null)
				ViewportChanged( this, EventArgs.Empty );
		}
		
		/// <summary>
		/// When lines are drawn PreferLines will cause the normal length for the line
		/// to be drawn as a line on the overview surface.
		/// </summary>
		public bool PreferLines { get { return preferLines; } set { preferLines = value; } }
		/// <summary>
		/// When true strokes are drawn as lines of width thickness; otherwise filled rectangles are
		/// used.
		/// </summary>
		bool preferLines = true;
		
		public float LineThicknessRatio {
			get { return lineThicknessRatio; }
			set { lineThicknessRatio = value; }
		}
		
		public byte MinimumHilightAlpha
		{
			get { return minimumHilightAlpha; }
			set { minimumHilightAlpha = value; }
		}
		
		/// <summary>
		/// All visible content comes from BackgroundImage, so nothing is painted here.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
		}

		HilightGroup lines;

		/// <summary>
		/// Lines.Color colours the default strokes, so Lines must be non-null whenever
		/// FileLineInformationNeeded has subscribers.
		/// </summary>
		public HilightGroup Lines {
			get { return lines; }
			set { 
                OnLinesChanging();
				lines = value;
                OnLinesChanged();
			}
		}
		public void MakeHorizontal()
		{
			
		}
		
		/// <summary>
		/// Occurs when the value of the Lines property has changed.
		/// </summary>
		public event EventHandler LinesChanged;
		protected virtual void OnLinesChanged()
		{
			if (LinesChanged != null)
				LinesChanged( this, EventArgs.Empty );
		}

		/// <summary>
		/// Occurs when the Lines property is about to change.
		/// </summary>
		public event EventHandler LinesChanging;
		protected virtual void OnLinesChanging()
		{
			if (LinesChanging != null)
				LinesChanging( this, EventArgs.Empty );
		}
		#endregion

		#region Methods
		protected virtual void RefreshImage()
		{
			// Cancellation makes a running draw stop early; since the worker is still busy, the
			// refresh below sets the redraw flag so the cancelled run's completion restarts
			// drawing.
			backgroundWorker1.CancelAsync();
			RefreshImage(false);
		}
		public void LinesChangedNotify()
		{
			RefreshImage(true);
		}
		/// <summary>
		/// Caches our overview image as a Bitmap then puts it on the background
		/// if re required
		/// </summary>
		protected virtual void RefreshImage(bool force)
		{
			// Invoke marshals the call onto the UI thread, where the worker and label may be used.
			if (this.InvokeRequired) {
				this.Invoke(new Action<bool>(RefreshImage), force);
				return;
			}
			refreshingLabel.Visible = true;
			// A non-forced refresh is skipped only when cachedBitmap matches the client size.
			if (cachedBitmap != null && cachedBitmap.Width == ClientRectangle.Right && cachedBitmap.Height == ClientRectangle.Bottom && !force) {
				//do nothing
			} else {
				if (backgroundWorker1.IsBusy) {
					redrawOnWorkerComplete = true;
				} else if (!backgroundWorker1.IsBusy) {
					refreshingLabel.BringToFront();
					// Shows the Start and Count fields, not the Viewport range.
					if( Start > 0 ) refreshingLabel.Text = String.Format("Formatting {0} to {1}...",Start,Count);
					else refreshingLabel.Text = String.Format("Formatting {0} lines...",Count);
					backgroundWorker1.RunWorkerAsync();
				}
			}
		}
		protected void Overview_Resize(object sender, EventArgs e)
		{
			RefreshImage();
		}
		
		protected void Overview_Load(object sender, EventArgs e)
		{
			RefreshImage();
		}
		
		/// <summary>
		/// Executes on a pool thread; the result may be null when the control has no area.
		/// </summary>
		protected void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
		{
			e.Result = CreateOverviewImage();
		}
		
		protected void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// The just-finished image is dropped and a forced run starts, leaving the label
			// visible.
			if (redrawOnWorkerComplete) {
				redrawOnWorkerComplete = false;
				RefreshImage(true);
			} else {
				Bitmap bmp = (Bitmap)e.Result;
				Image old = this.BackgroundImage;
				this.BackgroundImage = bmp;
				// The old image is disposed only after the new one is assigned, so the control
				// never holds a disposed image.
				if (old != null) old.Dispose();
				
				refreshingLabel.Visible = false;
			}
		}

		public void CancelWork()
		{
			this.backgroundWorker1.CancelAsync();
			// Completion is posted to the UI thread, and IsBusy clears only there, so messages
			// must be pumped or this loop would never end.
			while( this.backgroundWorker1.IsBusy ) {
				System.Windows.Forms.Application.DoEvents();
			}
		}

		/// <summary>
		/// Draws the overview
		/// </summary>
		protected virtual void DrawOverview(Graphics g, int maxWidth)
		{
			// Source lines folded into one pitch step h; grows until h reaches minimumThickness.
			int jump = 1;
			int linesPerStroke = 0;
			
			double max = 0;
			double min = 0;
			long c = 0;
			
			HilightInfo hi = new HilightInfo();
			Highlighter.HighlightInformation fhg = new Highlighter.HighlightInformation();
			
			bool linehit = false;
			
			if (Count == 0 || Viewport.Count == 0) return;
			
			// Pixels per viewed line along the stacking axis: Bottom 300 over 1000 lines gives h
			// 0.3 and jump 1; over 100000 lines h 0.003 rises to 0.024 at jump 8.
			float h = 0;
			try {
				if (MyOrientation == Orientation.Vertical) {
					h = (float)ClientRectangle.Right / Viewport.Count;
				} else {
					h = (float)ClientRectangle.Bottom / Viewport.Count;
				}
				while (h < minimumThickness) {
					jump++;
					if (MyOrientation == Orientation.Vertical) {
						h = ClientRectangle.Right / ((float)Viewport.Count / jump);
					} else {
						h = ClientRectangle.Bottom / ((float)Viewport.Count / jump);
					}
				}
			} catch (DivideByZeroException) {
				h = minimumThickness;
			}
			// Float division by zero yields NaN or Infinity rather than an exception, so those are
			// replaced here.
			if (float.IsNaN(h) || float.IsInfinity(h)) h = minimumThickness;
			
			// With h 0.3 and ratio 8.8, thickness is 2.64.
			float thickness = h * lineThicknessRatio;
			int thisAlpha = 0;
			try {
				// Thinner strokes are less opaque: 255 - (int)(255 * 0.0225 / 2.64) = 253, clamped
				// at zero and later raised to minimumHilightAlpha.
				thisAlpha = 255 - (int)(255F * (minimumThickness / thickness));
				if( thisAlpha < 0 ) thisAlpha = 0;
			} catch (DivideByZeroException) {
				thisAlpha = 0;
			}
			
			//rotate this into a vertical position
			if( MyOrientation == Orientation.Vertical ) {
				// Maps (x, y) to (y, Bottom - x), so line length runs bottom to top and line index
				// runs left to right.
				g.RotateTransform(270,MatrixOrder.Prepend);
				g.TranslateTransform(0,this.ClientRectangle.Bottom, MatrixOrder.Append);
			}
			
			if (MyOrientation == Orientation.Vertical) {
				// Integer division: 1000 lines over 300 pixels gives 3 lines per stroke; zero
				// becomes 1 with antialiasing.
				linesPerStroke = Viewport.Count / ClientRectangle.Right;
			} else {
				linesPerStroke = Viewport.Count / ClientRectangle.Bottom;
			}
			if (linesPerStroke == 0) {
				linesPerStroke = 1;
				g.SmoothingMode = SmoothingMode.AntiAlias;
			} else {
				g.SmoothingMode = SmoothingMode.None;
			}
			
			preferLines = true;
			if(this.FileLineInformationNeeded != null) {
				if( thisAlpha < minimumHilightAlpha ) thisAlpha = minimumHilightAlpha;
				Pen lineHilight = new Pen(Color.FromArgb(thisAlpha, Lines.Color), thickness);
				try {
					for (int i = Viewport.Start; i < Viewport.End; i++) {
						hi = FileLineInformationNeeded(i);
						
						// Returning leaves a partly drawn bitmap, and since e.Cancel is never set
						// the completion handler still shows it.
						if (backgroundWorker1.CancellationPending) {
							return;
						}
						if( hi.Length > max ) {
							max = hi.Length;
						}
						// min == 0 is treated as unset, so the first line of each stroke seeds it.
						if( min == 0 ) min = hi.Start;
						if( hi.Start < min ) {
							min = hi.Start;
						}
						
						// Hit lookup happens only in vertical orientation, and linehit stays set
						// until the stroke that includes it is drawn.
						if( MyOrientation == Orientation.Vertical && !linehit && FileLineHighlightInformationNeeded != null ) {
							fhg = FileLineHighlightInformationNeeded(i);
							if( fhg != null ) {
								if( fhg.LinesWithHits.Contains(i) ) {
									linehit = true;
								}
							}
						}
						
						// c counts viewed lines from zero, so a stroke is drawn at each multiple
						// of linesPerStroke, starting with the first line alone.
						if ((c % linesPerStroke == 0) || (c == Viewport.Count)) {
							float x = (float)(min / maximumLineLength * maxWidth);
							float width = (float)(max / maximumLineLength * maxWidth);
							// The added half pitch centres the stroke within its slot.
							float height = h * c / jump + h * 0.5F;
							if (PreferLines) {
								if( linehit ) {
									using (Pen hitPen = new Pen(Color.FromArgb(thisAlpha, Color.Red), thickness))
										g.DrawLine(hitPen, x, height, width + x, height);
								} else {
									g.DrawLine(lineHilight, x, height, width + x, height);
								}
							} else {
								if( linehit ) {
									g.FillRectangle(Brushes.Red, x, c, width + x, thickness);
								} else {
									g.FillRectangle(Brushes.Black, x, c, width + x, thickness);
								}
							}
							linehit = false;
							
							max = 0;
							min = 0;
						}
						c++;
					}
				} finally {
					lineHilight.Dispose();
				}
			}
			// For each viewed line with a non-null result the whole Hg.Map is walked, drawing
			// every mapped line inside the viewport.
			if (MyOrientation == Orientation.Horizontal) {
				if(this.FileLineHighlightInformationNeeded != null) {
					if (thisAlpha < minimumHilightAlpha) thisAlpha = minimumHilightAlpha;
					for (int i = Viewport.Start; i <Viewport.End; i++) {
						if( backgroundWorker1.CancellationPending ) break;
						
						fhg = FileLineHighlightInformationNeeded(i);
						if( fhg == null ) {
							continue;
						}
						Pen lineHilightTextExtent = new Pen(Color.FromArgb(thisAlpha, fhg.Hg.Color), thickness);
						try {
							foreach( long lineNumber in fhg.Hg.Map.Keys ) {
								if( lineNumber < Viewport.Start || lineNumber > Viewport.Start + Viewport.Count ) continue;
								
								float height = h * lineNumber / jump + h * 0.5F;
								float vadjust = Viewport.Start * h / jump;
								
								foreach( HilightInfo threadHitInfo in fhg.Hg.Map[lineNumber] ) {
									if( threadHitInfo == null ) continue;
									//change the pen color so we can be different colors per thread
									lineHilightTextExtent.Color = threadHitInfo.Color;
									float width = (float)(threadHitInfo.Length / maximumLineLength * maxWidth);
									float x = (float)((float)threadHitInfo.Start / maximumLineLength * (double)maxWidth);
									g.DrawLine(lineHilightTextExtent, x, height - vadjust, width + x, height - vadjust);
								}
							}
						} finally {
							lineHilightTextExtent.Dispose();
						}
					}
				}
			}
		}
		
		private void DrawOverlay ()
		{
			int r = ClientRectangle.Right;
		}

		#endregion
	}
}
