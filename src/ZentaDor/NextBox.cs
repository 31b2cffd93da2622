/*
 * Displays a large list of lines without holding them: text, per-line formatting, record numbers
 * and field bounds are all requested through events, and only for the rows on screen. Tabs are
 * expanded to TabWidth columns, and each character is copied from a cached 256-entry glyph bitmap
 * into a fixed cell as wide as the font's "M". The visible rows live in two parallel caches,
 * expanded text and tab positions, where index 0 is CurrentStartingLine; drawControl, vscroll and
 * the resize handler must refill them before paintRowOffscreen reads them. Text and record numbers
 * are painted into offscreen bitmaps and then copied to their panels. Mouse drags build a
 * SelectRegion in expanded display columns, a timer auto-scrolls while the pointer is above or
 * below the panel, and clicks use RecordConstraintsNeeded to select or underline a field;
 * SelectedText and the FieldUnderline properties map those columns back to raw string indices.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Text;

namespace ZentaDor
{
	public partial class NextBox : UserControl
	{
        /// <summary>
        /// Wheel delta reported for one notch of a standard mouse wheel; NextBox_MouseWheel divides
        /// by it to scroll one line per notch.
        /// </summary>
        private const int WHEEL_DELTA = 120;
        /// <summary>
        /// Columns between tab stops; used as a divisor in untabifyText and
        /// generateTablistFromString, so it must be positive whenever a line contains a tab.
        /// </summary>
        private int tabWidth = 8;
        private bool fieldUnderlineOn = false;
        /// <summary>
        /// Underline state for a clicked field: the row is a screen row, not an absolute line, and
        /// the offset and length are display columns after tab expansion, which is why scrolling
        /// switches the underline off.
        /// </summary>
        private int fieldUnderlineRow = 0, untabbedFieldUnderlineOffset = 0, untabbedFieldUnderlineLength = 0;

        /// <summary>
        /// Setting TextFont rather than this field also remeasures the cell width, resizes the
        /// record-number gutter and rebuilds the glyph bitmaps.
        /// </summary>
        private Font textFont;
        /// <summary>
        /// Pixel width of one character cell, measured from "M"; every X position, glyph bitmap
        /// width and column calculation divides or multiplies by it.
        /// </summary>
        private int textFontMSize;
        private int textFontDotSize;
        /// <summary>
        /// Total number of lines supplied through LineValueNeeded; every row loop stops at this
        /// count.
        /// </summary>
        private int lineCount;
        /// <summary>
        /// Longest expanded line seen so far, in columns; it only grows, as lines are fetched, and
        /// sets the horizontal scroll range.
        /// </summary>
        private int lineWidth;
        /// <summary>
        /// Gutter width in digits, widened by getRecordNumber whenever a record number has more
        /// digits.
        /// </summary>
        private int recordNumberWidth;
        /// <summary>
        /// Expanded text of each visible row, index 0 being currentStartingLine; must stay the same
        /// length and order as rowTextTablistCache.
        /// </summary>
        private List<string> rowTextCache;
        /// <summary>
        /// Tab positions of the raw text for each visible row, parallel to rowTextCache; used to
        /// convert display columns to raw indices and back.
        /// </summary>
        private List<TabList> rowTextTablistCache;
        private Color textColor;
        /// <summary>
        /// Absolute index of the line shown in the top row; changed only by vscroll and the resize
        /// handler.
        /// </summary>
        private int currentStartingLine;
        /// <summary>
        /// Graphics on the text panel, used both to measure text and to copy the offscreen bitmap
        /// onto the panel; recreated when the panel is resized.
        /// </summary>
        private Graphics g;
        /// <summary>
        /// Drawing target for the offscreen bitmap; all row painting goes here first and reaches
        /// the screen only through updateGraphics.
        /// </summary>
        private Graphics offscreenG;
        /// <summary>
        /// Bitmap the size of the text panel; vscroll clones parts of it to shift rows instead of
        /// repainting them.
        /// </summary>
        private Bitmap offscreenBmp;
        private Graphics recordNumberG;
        private Graphics recordNumberOffscreenG;
        private Bitmap recordNumberOffscreenBmp;
        /// <summary>
        /// Measures and draws trailing spaces and does not clip, so measuring "M" and drawing
        /// single glyphs are not cut off by the layout rectangle.
        /// </summary>
        private StringFormat sf;
        /// <summary>
        /// Glyph bitmaps indexed by character code 0 to 255, drawn in TextColor on the panel
        /// background; selectCharBmps holds the same glyphs white on blue.
        /// </summary>
        private Bitmap[] standardCharBmps;
        private Bitmap[] selectCharBmps;
        private bool selectMode;
        /// <summary>
        /// Current selection in display columns, or null when nothing is selected.
        /// </summary>
        private SelectRegion selection;
        /// <summary>
        /// Mouse point from the previous drag step; textPanel_MouseMove repaints every row between
        /// it and the new point.
        /// </summary>
        private Point previousMouseLocation;

        public Font TextFont
        {
            get
            {
                return textFont;
            }
            set
            {
                textFont = value;
                // TextFontHeight, used by getSubstringRegion, reads the new font, so the field
                // must be assigned before measuring.
                Region r = getSubstringRegion("M", 0, 1);
                // The width of one "M" becomes the cell width for every character, so even a
                // proportional font is laid out on a fixed grid.
                textFontMSize = (int)r.GetBounds(g).Width;
                textFontDotSize = (int)r.GetBounds(g).Width;
                // Reassigning the same digit count recomputes the gutter's pixel width from the
                // new cell width.
                RecordNumberWidth = RecordNumberWidth;
                // Glyph bitmaps are sized from the cell width and row height, so they must be
                // rebuilt after both change.
                initializeStringDraw();
            }
        }
        /// <summary>
        /// Row pitch in pixels, one more than the font height; with a 15-pixel font each row takes
        /// 16 pixels, and Y coordinates are divided by this to get a row.
        /// </summary>
        public int TextFontHeight { get { return TextFont.Height + 1; } }

        public int TabWidth
        {
            get
            {
                return tabWidth;
            }

            set
            {
                tabWidth = value;
            }
        }

        [Browsable(false)]
        public int LineCount
        {
            get
            {
                return lineCount;
            }
            set
            {
                lineCount = value;
                // A scroll bar lets the user reach at most Maximum minus LargeChange plus one, so
                // this makes the highest reachable value equal lineCount; vscroll then trims any
                // move that would leave rows empty at the bottom.
                vScrollBar.Maximum = lineCount + vScrollBar.LargeChange - 1;
                // Never null here, because the constructor attaches an empty handler.
                LineCountChanged();
            }
        }
        [Browsable(false)]
        public int LinesOnScreen { get { return displayedLines; } }
        [Browsable(false)]
        public int CenterDisplayIdx { get { return CurrentStartingLine + (LinesOnScreen / 2); } }

        public int LineWidth
        {
            get
            {
                return lineWidth;
            }
            set
            {
                lineWidth = value;
                // Horizontal scroll units are display columns, so the scroll value is also the
                // first column drawn on each row.
                hScrollBar.Maximum = value;
            }
        }
        public int RecordNumberWidth
        {
            get
            {
                return recordNumberWidth;
            }

            set
            {
                recordNumberWidth = value;
                // One extra cell beyond the digit count leaves room for the dashed separator; with
                // 3 digits and an 8-pixel cell the gutter is 32 pixels wide.
                recordNumberPanel.Width = (recordNumberWidth + 1) * textFontMSize;
                // Computed after the gutter is resized, so this is how far the text panel's left
                // edge moves, negated; the text panel narrows by exactly as much as the gutter
                // grows.
                int oldWidth = textPanel.Left - recordNumberPanel.Width;
                textPanel.Left = recordNumberPanel.Width;
                textPanel.Width += oldWidth;
            }
        }
        public Color TextColor
        {
            get
            {
                return textColor;
            }

            set
            {
                bool changed = textColor != value;
                textColor = value;
                // Glyph bitmaps have the color built in, so they are rebuilt only when the color
                // really changes.
                if (changed) initializeStringDraw();

                Invalidate();
            }
        }

		/// <summary>
		/// The data source for the control; without a handler the painting, selection and
		/// coordinate methods return early or yield empty text.
		/// </summary>
		public event LineValueNeededHandler LineValueNeeded;
		/// <summary>
		/// Supplies highlights for a line by absolute index; highlight Index and Length are raw
		/// string positions, converted to display columns when drawn.
		/// </summary>
		public event LineFormattingNeededHandler LineFormattingNeeded;
        public event RecordNumberNeededHandler RecordNumberNeeded;
		/// <summary>
		/// Supplies field bounds for a line in raw string positions; needed for double-click field
		/// selection and click underlining.
		/// </summary>
		public event RecordConstraintsNeededHandler RecordConstraintsNeeded;
		public event LinesDisplayedChangedHandler LinesDisplayedChanged;
		public event LineCountChangedHandler LineCountChanged;

        private bool SelectMode
        {
            get
            {
                return selectMode;
            }
            set
            {
                selectMode = value;
            }
        }

        public SelectRegion Selection
        {
            get
            {
                return selection;
            }
            set
            {
                selection = value;
            }
        }

        private int displayedLines
        {
            get
            {
                // Integer division, so a partly visible row at the bottom is not counted; a
                // 165-pixel panel with 16-pixel rows shows 10 lines.
                return textPanel.Height / TextFontHeight;
            }
        }

        public int CurrentStartingLine
        {
            get
            {
                return currentStartingLine;
            }
        }
        
        public NextBox()
		{
            InitializeComponent();
            // Events are null right after construction, so these checks always attach defaults;
            // the empty handlers let the control raise LineCountChanged and LinesDisplayedChanged
            // without null checks.
            if (RecordNumberNeeded == null)
                RecordNumberNeeded += new RecordNumberNeededHandler(NextBox_RecordNumberNeeded);
            if (LineCountChanged == null)
                LineCountChanged += new LineCountChangedHandler(NextBox_LineCountChanged);
            if (LinesDisplayedChanged == null)
                LinesDisplayedChanged += new LinesDisplayedChangedHandler(NextBox_LinesDisplayedChanged);

            // Must exist before the TextFont assignment below, which measures text with it.
            sf = new StringFormat(StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoClip);
            
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            // Created before the font is set because the TextFont setter measures with this
            // Graphics.
            g = textPanel.CreateGraphics();
            offscreenBmp = new Bitmap(textPanel.Width, textPanel.Height);
            offscreenG = Graphics.FromImage(offscreenBmp);

            recordNumberG = recordNumberPanel.CreateGraphics();
            recordNumberOffscreenBmp = new Bitmap(recordNumberPanel.Width, recordNumberPanel.Height);
            recordNumberOffscreenG = Graphics.FromImage(recordNumberOffscreenBmp);

            // Font, color, gutter width and line width are set in this order because each later
            // setter depends on the cell width computed here.
            TextFont = new Font("Times New Roman", 10F);

            TextColor = SystemColors.ControlText;
            RecordNumberWidth = 1;
            LineWidth = 1;

            MouseWheel += NextBox_MouseWheel;
            textFontMSize = (int)getSubstringRegion("M", 0, 1).GetBounds(g).Width;
            textFontDotSize = (int)getSubstringRegion(".", 0, 1).GetBounds(g).Width;

            // Sized from the panel height at construction; drawControl and vscroll replace or
            // refill these lists later.
            rowTextCache = new List<string>(displayedLines);
            rowTextTablistCache = new List<TabList>(displayedLines);
        }

        private void NextBox_LinesDisplayedChanged()
        {
        }

        private void NextBox_LineCountChanged()
        {
        }

        private int NextBox_RecordNumberNeeded(int lineNumber)
        {
            return lineNumber + 1;
        }

        private void textPanel_Paint(object sender, PaintEventArgs e)
        {
            drawControl();
        }

		private void textPanel_Resize(object sender, EventArgs e)
		{
            // Leaves everything as it is when a panel has no area or there are no lines, since a
            // bitmap cannot be created with zero width or height.
            if (textPanel.Height == 0 || textPanel.Width == 0 ||
                recordNumberPanel.Height == 0 || recordNumberPanel.Width == 0 ||
                lineCount == 0)
                return;
            if (lineCount < displayedLines)
            {
                currentStartingLine = 0;
            }
            else if (lineCount - currentStartingLine < displayedLines)
            {
                currentStartingLine = lineCount - displayedLines;
            }
            // Both panels' graphics and bitmaps are recreated at the new sizes; the old ones no
            // longer match the panel dimensions.
            g.Dispose();
            offscreenG.Dispose();
            offscreenBmp.Dispose();
            recordNumberG.Dispose();
            recordNumberOffscreenG.Dispose();
            recordNumberOffscreenBmp.Dispose();
            g = textPanel.CreateGraphics();
            offscreenBmp = new Bitmap(textPanel.Width, textPanel.Height);
            offscreenG = Graphics.FromImage(offscreenBmp);

            recordNumberG = recordNumberPanel.CreateGraphics();
            recordNumberOffscreenBmp = new Bitmap(recordNumberPanel.Width, recordNumberPanel.Height);
            recordNumberOffscreenG = Graphics.FromImage(recordNumberOffscreenBmp);

            // Page scrolling moves one line less than the rows shown, so the last line of one page
            // stays visible as the first of the next; at least 1.
            vScrollBar.LargeChange = displayedLines > 1 ? displayedLines - 1 : 1;

            drawControl();

            LinesDisplayedChanged();

            
        }

        public void ForceUpdate()
        {
            // Runs the full resize path, which reclamps the starting line, recreates buffers,
            // repaints and raises LinesDisplayedChanged.
            textPanel_Resize(new object(), new EventArgs());
        }

        private void drawControl()
        {
            // Rebuilds both caches from scratch for the current starting line, so they always
            // match the rows about to be painted.
            rowTextCache = new List<string>(displayedLines);
            rowTextTablistCache = new List<TabList>(displayedLines);

            // At the end of the list fewer lines than rows may remain; e.g. 95 lines starting at
            // 90 fills only 5 rows.
            for (int j = 0; j < Math.Min(displayedLines, LineCount - currentStartingLine); j++)
            {
                string temp = rawGetLineValue(j + currentStartingLine);
                // Text is stored expanded for drawing, while the tab list is built from the raw
                // text so raw positions can be recovered later.
                rowTextCache.Add(untabifyText(temp));
                rowTextTablistCache.Add(generateTablistFromString(temp));
            }

            // Painting reads the caches just filled, then the bitmap is copied to the panel and
            // the gutter is redrawn.
            paintRowsOffscreen();
            updateGraphics();
            updateRecordNumbers();
        }

        private string getLineValue(int lineNumber)
		{
            if (LineValueNeeded == null)
                return "";
			string val = LineValueNeeded(lineNumber);
            if (val == null)
                return "";
            // Returns text with tabs expanded, so its length is in display columns, which is what
            // selection offsets use.
            val = untabifyText(val);
            if (val.Length > LineWidth) LineWidth = val.Length;
            return val;
        }
        private string rawGetLineValue(int lineNumber)
        {
            if (LineValueNeeded == null)
                return "";
            string val = LineValueNeeded(lineNumber);
            if (val != null)
            {
                // The raw text is returned, but LineWidth is grown by the expanded length because
                // horizontal scrolling counts display columns.
                int width = untabifyText(val).Length;
                if (width > LineWidth) LineWidth = width;
                return val;
            }
            else
            {
                return "";
            }
        }

        private string untabifyText(string text)
        {
            StringBuilder s = new StringBuilder();
            int textLength = 0;
            for (int j = 0; j < text.Length; j++)
            {
                if (text[j] == '\t')
                {
                    // Pads to the next multiple of TabWidth: with width 8, a tab after "ab"
                    // (column 2) adds 6 spaces, so "ab\tc" becomes 9 characters; a tab exactly on
                    // a stop adds a full 8.
                    int nextTabStop = TabWidth - textLength % TabWidth;
                    s.Append(" ".PadRight(nextTabStop));
                    textLength += nextTabStop;
                }
                else
                {
                    s.Append(text[j]);
                    textLength++;
                }
            }
            return s.ToString();
        }

        private TabList generateTablistFromString(string text)
        {
            TabList tabs = new TabList();
            int textLength = 0;
            for (int j = 0; j < text.Length; j++)
            {
                if (text[j] == '\t')
                {
                    // Records each tab as its starting display column and the columns it expands
                    // to; "ab\tc" with width 8 yields one entry at column 2, width 6.
                    int nextTabStop = TabWidth - textLength % TabWidth;
                    tabs.Add(new TabBounds(textLength, nextTabStop));
                    textLength += nextTabStop;
                }
                else
                {
                    textLength++;
                }
            }
            return tabs;
        }

        private Region getSubstringRegion(string text, int offset, int length)
		{
            // Measures the pixel bounds of one character range inside text, using the same
            // StringFormat as drawing so measurement and rendering agree.
            CharacterRange[] charRanges = new CharacterRange[1];
            //must setup ranges for measurable string
            charRanges[0] = new CharacterRange(offset, length);
            //now set them to the stringformat

            sf.SetMeasurableCharacterRanges(charRanges);

            //now do TextRenderer type of functions but use Graphics class to use MeasureCharacterRanges
            Rectangle layout = new Rectangle(0, 0, text.Length * textFontMSize, TextFontHeight);
            Region[] stringRegions = g.MeasureCharacterRanges(text, TextFont, layout, sf);

            return stringRegions[0];
		}

        private int getRecordNumber(int lineNumber)
        {
            int thenum;
            if (RecordNumberNeeded != null)
                thenum = RecordNumberNeeded(lineNumber);
            else
                thenum = lineNumber;

            // Widens the gutter as soon as a number needs more digits, e.g. from 1 to 2 digits
            // when record 10 appears.
            if (thenum.ToString().Length > RecordNumberWidth)
                RecordNumberWidth = thenum.ToString().Length;


            return thenum;
        }
        private void updateRecordNumbers()
        {
            // Rebuilt on every call because RecordNumberWidth may have changed the gutter's width
            // since the last draw.
            recordNumberOffscreenG.Dispose();
            recordNumberOffscreenBmp.Dispose();
            recordNumberOffscreenBmp = new Bitmap(recordNumberPanel.Width, recordNumberPanel.Height);
            recordNumberOffscreenG = Graphics.FromImage(recordNumberOffscreenBmp);
            recordNumberOffscreenG.Clear(SystemColors.ControlLightLight);

            // Only visible lines are numbered, each at the same row position as its text.
            for (int j = currentStartingLine; j < Math.Min(LineCount, currentStartingLine + displayedLines); j++)
            {
                int num;
                if (RecordNumberNeeded != null)
                    num = getRecordNumber(j);
                else
                    num = j;

                // Right-aligns numbers: in a 3-digit gutter, number 7 is shifted right by 2 cells.
                int paddedSpace = (RecordNumberWidth - num.ToString().Length) * textFontMSize;

                LineFormatting val;
                Brush b = Brushes.Gray;
                // A line's number turns red when its formatting has any highlight that is not a
                // unique-field highlight; otherwise it stays gray.
                if (LineFormattingNeeded != null && (val = LineFormattingNeeded(j)) != null)
				{
					foreach (LineFormatting.Highlight h in val.Highlights) 
					{
						if (!h.IsUniqueFieldHighlight)
						{
							b = Brushes.Red;
							break;
						}
					}
				}

                recordNumberOffscreenG.DrawString(num.ToString(), TextFont, b, paddedSpace, (j - currentStartingLine) * TextFontHeight, sf);
            }

            Pen temp = new Pen(Color.Gray);
            temp.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            // Dashed separator 3 pixels inside the gutter's right edge, in the spare cell reserved
            // by RecordNumberWidth.
            recordNumberOffscreenG.DrawLine(temp, recordNumberPanel.Width - 3, 0,
                recordNumberPanel.Width - 3, recordNumberPanel.Height);
            temp.Dispose();

            this.recordNumberG.Dispose();
            // A fresh panel Graphics is taken before copying the finished bitmap onto the gutter.
            this.recordNumberG = recordNumberPanel.CreateGraphics();
            this.recordNumberG.DrawImageUnscaled(this.recordNumberOffscreenBmp, 0, 0);
        }

        private void paintRowsOffscreen()
		{
            if (LineValueNeeded == null) return;
			
			// The whole bitmap is cleared, so rows below the last line end up blank.
			offscreenG.Clear(SystemColors.ControlLightLight);

			for (int i = 0; i < Math.Min(LineCount - currentStartingLine, displayedLines); i++)
			{
                paintRowOffscreen(i);
            }
		}

        private void DrawHighlightRectangle(int x, int y, int width, int height, Color c)
		{
            // Shifts right by one pixel and shrinks by two so the box sits inside the row without
            // touching its neighbors.
            x += 1;
            height -= 2;

            // Used as the corner ellipse's diameter, so each corner is a quarter circle of radius
            // height/4.
            int radius = height/2;
            // Alpha 100 keeps the already drawn text visible through the highlight.
            Brush b = new SolidBrush(Color.FromArgb(100, c));

            // Four quarter-pies fill the rounded corners; the rectangles below fill the
            // cross-shaped area between them.
            offscreenG.FillPie(b, x, y, radius, radius, 180, 90);
            offscreenG.FillPie(b, x + width - radius, y, radius, radius, 270, 90);
            offscreenG.FillPie(b, x + width - radius, y + height - radius, radius, radius, 0, 90);
            offscreenG.FillPie(b, x, y + height - radius, radius, radius, 90, 90);

            int centerX = x + radius / 2 + (radius % 2 == 0 ? 0 : 1);
            int centerY = y + radius / 2 + (radius % 2 == 0 ? 0 : 1);
            offscreenG.FillRectangle(b, centerX, y, width - radius, centerY - y);
            offscreenG.FillRectangle(b, x, centerY, centerX - x, height - radius);
            offscreenG.FillRectangle(b, centerX, centerY, width - radius, height - radius);
            offscreenG.FillRectangle(b, centerX + width - radius, centerY, centerX - x, height - radius);
            offscreenG.FillRectangle(b, centerX, centerY + height - radius, width - radius, centerY - y);

            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            path.AddArc(x, y, radius, radius, 180, 90);
            path.AddArc(x + width - radius, y, radius, radius, 270, 90);
            path.AddArc(x + width - radius, y + height - radius, radius, radius, 0, 90);
            path.AddArc(x, y + height - radius, radius, radius, 90, 90);
            path.AddLine(x, y + height - radius, x, y + radius / 2);

            // Outline drawn in the same hue at half brightness, e.g. red (200,0,0) gets a
            // (100,0,0) border.
            Pen p = new Pen(Color.FromArgb(c.R / 2, c.G / 2, c.B / 2));
            p.Width = 1;
            offscreenG.DrawPath(p, path);
            p.Dispose();
            path.Dispose();
            b.Dispose();
        }
        private void updateGraphics()
        {
            // Copies the finished offscreen frame to the panel in one step, so partly painted rows
            // are not shown.
            g.DrawImageUnscaled(offscreenBmp, 0, 0);
        }
        private void paintRowOffscreen(int row)
		{
            if (LineValueNeeded == null) return;
            if (row < 0) return;
            // Only rows present in the cache can be painted; callers looping past the cache or
            // with negative rows from drags above the panel return here.
            if (row >= rowTextCache.Count) return;

            int actualRow = row + currentStartingLine;
            string temp;
            if (actualRow < LineCount)
                temp = rowTextCache[row];
            else
                return;
            

            // The band is cleared wider than the panel so nothing remains of text drawn past the
            // right edge.
            Rectangle LineRect = new Rectangle(0, row * TextFontHeight, textPanel.Width + (textFontMSize * 10), TextFontHeight);
            offscreenG.FillRectangle(SystemBrushes.ControlLightLight, LineRect);

            // When the line is scrolled entirely out of view, the row stays blank and no
            // selection, highlight or underline is drawn.
            if (hScrollBar.Value >= temp.Length)
            {
                return;
            }

            // Drops the columns scrolled off the left; column 0 of visibleText is at x = 0.
            string visibleText = subString(temp, hScrollBar.Value, temp.Length);

            int xOffset = 0;

            Rectangle Rec = new Rectangle(0, row * TextFontHeight, textPanel.Width + (textFontMSize * 5), TextFontHeight + 3);

            StringDraw(visibleText, offscreenG, Rec.X + xOffset, Rec.Y);


            // A selection whose start and end coincide is drawn as nothing.
            if (Selection != null &&
				actualRow >= Selection.FirstLine &&
				actualRow <= Selection.LastLine &&
				(Selection.FirstLine != Selection.LastLine || Selection.FirstOffset != Selection.LastOffset))
			{
                int startOffset;
                int length;

                if (Selection.FirstLine == Selection.LastLine)
                {
                    // Offsets are shifted into visible columns: selecting columns 3 to 10 on one
                    // line with the scroll at 5 gives start 0 and length 5, covering columns 5 to
                    // 9.
                    startOffset = Math.Max(0, Selection.FirstOffset - hScrollBar.Value);
                    length = (Selection.LastOffset - hScrollBar.Value) - startOffset;
                }
                else if(actualRow == Selection.FirstLine)
                {
                    startOffset = Math.Max(0, Selection.FirstOffset - hScrollBar.Value);
                    // The first line of a multi-line selection runs to the end of the visible
                    // text.
                    length = visibleText.Length - startOffset;
                }
                else if(actualRow == Selection.LastLine &&
                    hScrollBar.Value <= Selection.LastOffset)
                {
                    startOffset = 0;
                    // The last line runs from the left edge to the end offset, or nothing if the
                    // end is scrolled off to the left.
                    length = Math.Max(0, Selection.LastOffset - hScrollBar.Value);
                }
                else if(actualRow == Selection.LastLine &&
                    hScrollBar.Value > Selection.LastOffset)
                {
                    startOffset = 0;
                    length = 0;
                }
                else
                {
                    // Lines strictly between the first and last are selected in full.
                    startOffset = 0;
                    length = Math.Max(0, visibleText.Length);
                }

                // Keeps the selected span inside the visible text.
                if (length + startOffset > visibleText.Length)
                    length = visibleText.Length - startOffset;

                if (length > 0)
                {
                    // Selected characters are painted over the normal ones with the white-on-blue
                    // glyphs, at the same cells.
                    StringDraw(subString(visibleText, startOffset, length), offscreenG, textFontMSize * startOffset, TextFontHeight * row, true);
                }
			}

            LineFormatting tempLineFormatting = null;
            if (LineFormattingNeeded != null)
                tempLineFormatting = LineFormattingNeeded(actualRow);

            if (tempLineFormatting != null)
            {
                foreach (LineFormatting.Highlight h in tempLineFormatting.Highlights)
                {
                    // Highlights come in raw string positions and are converted to display columns
                    // through the row's tab list.
                    int start = this.getUntabbedOffsetFromRaw(rowTextTablistCache[row], h.Index);
                    int finish = this.getUntabbedOffsetFromRaw(rowTextTablistCache[row], h.Index + h.Length);
                    if (finish > hScrollBar.Value)
                    {
                        // With a highlight from column 2 to 8 and the scroll at 5, indent is 0 and
                        // length 3, so only the visible part is boxed.
                        int indent = Math.Max(0, start - hScrollBar.Value);
                        int length = Math.Min(finish - start, finish - hScrollBar.Value);
                        DrawHighlightRectangle(Math.Max(-1, indent * textFontMSize - 1),
                            TextFontHeight * row + 1, length * textFontMSize, TextFontHeight, h.Color);
                    }
                }
            }

            if (fieldUnderlineOn && fieldUnderlineRow == row)
            {
                // Converts the underline start to visible columns; textRectWidth is how many whole
                // cells fit across the panel.
                int x = untabbedFieldUnderlineOffset - hScrollBar.Value;
                int textRectWidth = textPanel.Width / textFontMSize;
                if (x < textRectWidth && x + untabbedFieldUnderlineLength > 0)
                {
                    // Clips the underline to the visible columns: starting at -2 with length 5 in
                    // a 20-column view draws 3 cells from the left edge.
                    int length = Math.Min(untabbedFieldUnderlineLength + x, textRectWidth) - Math.Max(x, 0);
                    int indent = 0;
                    // A 2-pixel translucent bar along the bottom of the row.
                    int y = (TextFontHeight * row) + TextFontHeight - 2;
                    if (x > 0)
                    {
                        indent += x * textFontMSize;
                    }

                    using (Brush underline = new SolidBrush(Color.FromArgb(50, Color.Black)))
                        offscreenG.FillRectangle(underline, indent, y, length * textFontMSize, 2);
                }
            }
		}

        private void initializeStringDraw()
        {
            // Old glyph bitmaps are disposed before replacement; both arrays are always created
            // together.
            if (standardCharBmps != null)
            {
                foreach (Bitmap bmp in standardCharBmps) bmp.Dispose();
                foreach (Bitmap bmp in selectCharBmps) bmp.Dispose();
            }
            standardCharBmps = new Bitmap[256];
            selectCharBmps = new Bitmap[256];
            // The measured X of "M" is the font's leading offset; subtracting it places each glyph
            // at the left of its cell.
            Region r = getSubstringRegion("M", 0, 1);

            using (Brush textBrush = new SolidBrush(textColor))
            for (int i = 0; i < 256; i++)
            {
                char c = (char)i;
                // Every glyph cell has the same size, one "M" wide and one row high, so text is
                // drawn on a fixed grid.
                standardCharBmps[i] = new Bitmap(textFontMSize, TextFontHeight);
                selectCharBmps[i] = new Bitmap(textFontMSize, TextFontHeight);
                {
                    Graphics t = System.Drawing.Graphics.FromImage(standardCharBmps[i]);
                    t.Clear(SystemColors.ControlLightLight);
                    t.DrawString(c.ToString(), TextFont, textBrush, 0 - r.GetBounds(g).X, 0, sf);
                    t.Dispose();
                    t = System.Drawing.Graphics.FromImage(selectCharBmps[i]);
                    // Selection glyphs bake in a blue background and white text, so selected text
                    // needs no separate fill.
                    t.Clear(Color.Blue);
                    t.DrawString(c.ToString(), TextFont, Brushes.White, 0 - r.GetBounds(g).X, 0, sf);
                    t.Dispose();
                }
            }
        }

        private void StringDraw(string text, Graphics g, int x, int y, bool isSelect = false)
        {
            for(int i = 0; i < text.Length && x < g.ClipBounds.Width + textFontMSize*3; i++)
            {
                // Only character codes below 256 have glyphs; anything else is drawn as '?'.
                char c = text[i] < standardCharBmps.Length ? text[i] : '?';
                if (isSelect)
                    g.DrawImageUnscaled(selectCharBmps[c], x + (i * textFontMSize), y);
                else
                    g.DrawImageUnscaled(standardCharBmps[c], x + (i * textFontMSize), y);
            }
        }

        private bool mouseIsOutside()
        {
            Point pt = textPanel.PointToScreen(textPanel.Location);
            if (Control.MousePosition.Y < pt.Y || Control.MousePosition.Y > pt.Y + textPanel.Height)
                return true;
            else
                return false;
        }

        private void vscroll(int amount)
        {
            // The amount is trimmed so the top line stays at least 0 and, when moving down, the
            // last page is not passed.
            if (currentStartingLine < 0)
                currentStartingLine = 0;
            if (currentStartingLine + amount <= 0)
            {
                amount = -currentStartingLine;
            }
            else
            {
                if (currentStartingLine + displayedLines > LineCount
                    && amount > 0)
                {
                    return;
                }
                else if(amount > 0 &&
                    currentStartingLine + displayedLines + amount > LineCount)
                {
                    // With 100 lines, 10 rows and a start of 85, a request for 10 becomes 5,
                    // leaving the start at 90.
                    amount = LineCount - (currentStartingLine + displayedLines);
                }
            }

            currentStartingLine += amount;

            // Moves of a full page or more, and any move during selection or with an underline
            // shown, refetch and repaint every row; smaller moves shift the existing bitmap and
            // fetch only new rows.
            if (Math.Abs(amount) >= displayedLines || SelectMode || fieldUnderlineOn)
            {
                // The underline is stored by screen row, so it would point at the wrong line after
                // scrolling.
                if (fieldUnderlineOn)
                    fieldUnderlineOn = false;

                for (int i = 0; i < Math.Min(LineCount - currentStartingLine, displayedLines); i++)
                {
                    // Grows the caches when they hold fewer entries than rows, so the indexed
                    // writes below stay in range.
                    if (rowTextCache.Count == i)
                    {
                        rowTextCache.Add("");
                        rowTextTablistCache.Add(null);
                    }
                    string temp = rawGetLineValue(i + currentStartingLine);
                    rowTextCache[i] = untabifyText(temp);
                    rowTextTablistCache[i] = generateTablistFromString(temp);
                }
                // Recomputes the selection end for the new top line from the last mouse point
                // before painting.
                if (SelectMode) updateSelection(lastMouseLocation);
                paintRowsOffscreen();
            }
            else
            {
                Bitmap recycledRowsBmp;
                if (amount > 0)
                {
                    // Scrolling down by n: the first n cached rows leave the view, the remaining
                    // pixels are moved up n rows, and the n rows now at the bottom are fetched and
                    // painted.
                    rowTextCache.RemoveRange(0, amount);
                    rowTextTablistCache.RemoveRange(0, amount);
                    recycledRowsBmp = offscreenBmp.Clone(new Rectangle(0, TextFontHeight * amount, textPanel.Width, textPanel.Height - TextFontHeight * amount), System.Drawing.Imaging.PixelFormat.Undefined);
                    offscreenG.Clear(SystemColors.ControlLightLight);
                    offscreenG.DrawImageUnscaled(recycledRowsBmp, 0, 0);
                    recycledRowsBmp.Dispose();
                    for (int i = displayedLines - amount; i < displayedLines; i++)
                    {
                        string temp = rawGetLineValue(i + currentStartingLine);
                        rowTextCache.Add(untabifyText(temp));
                        rowTextTablistCache.Add(generateTablistFromString(temp));
                        paintRowOffscreen(i);
                    }
                }
                else if (amount < 0)
                {
                    // Since amount is negative here, this reduces to more lines remaining from the
                    // new start than rows shown; only then are trailing entries removed, limited
                    // to what the cache holds.
                    if (Math.Abs(amount) + LineCount - (currentStartingLine - amount) > displayedLines)
                    {
                        int firstRemove = displayedLines + amount;
                        int amountToRemove = Math.Abs(amount);
                        amountToRemove = Math.Min(Math.Max(0, rowTextCache.Count - firstRemove), amountToRemove);
                        rowTextCache.RemoveRange(firstRemove, amountToRemove);
                        rowTextTablistCache.RemoveRange(firstRemove, amountToRemove);
                    }

                    // Scrolling up by n: the top rows that stay visible are copied down n rows,
                    // and the n new top rows are inserted at the front of both caches and painted.
                    recycledRowsBmp = offscreenBmp.Clone(new Rectangle(0, 0, textPanel.Width, TextFontHeight * (displayedLines + amount)), System.Drawing.Imaging.PixelFormat.Undefined);
                    offscreenG.Clear(SystemColors.ControlLightLight);
                    offscreenG.DrawImageUnscaled(recycledRowsBmp, 0, TextFontHeight * Math.Abs(amount));
                    recycledRowsBmp.Dispose();
                    for (int i = 0; i < Math.Abs(amount); i++)
                    {
                        string temp = rawGetLineValue(i + currentStartingLine);
                        rowTextCache.Insert(i, untabifyText(temp));
                        rowTextTablistCache.Insert(i, generateTablistFromString(temp));
                        paintRowOffscreen(i);
                    }
                }
            }
            // Both scroll paths end by showing the updated bitmap and redrawing the gutter for the
            // new starting line.
            updateGraphics();
            updateRecordNumbers();
        }
        /// <summary>
        /// Previous scroll bar values, kept so each ValueChanged becomes a relative move for
        /// vscroll and hscroll.
        /// </summary>
        private int lastVScrollbarValue = 0, lastHScrollbarValue = 0;
        private void vScrollBar_ValueChanged(object sender, EventArgs e)
        {
            // Scrolls by the difference from the last value, e.g. 12 after 10 moves down 2 lines.
            vscroll(vScrollBar.Value - lastVScrollbarValue);
            lastVScrollbarValue = vScrollBar.Value;
            LinesDisplayedChanged();
        }

        private void vScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            // Assigning the bar's value raises ValueChanged when it differs, which does the
            // scrolling.
            vScrollBar.Value = e.NewValue;
        }

        private void NextBox_MouseWheel(object sender, MouseEventArgs e)
        {
            // Upward wheel movement gives a positive delta and scrolls up; one notch (120) moves
            // one line, and smaller deltas are truncated to no move.
            int newVal = vScrollBar.Value - e.Delta / WHEEL_DELTA;
            if (newVal < 0)
                vScrollBar.Value = 0;
            else if (newVal > vScrollBar.Maximum)
                vScrollBar.Value = vScrollBar.Maximum;
            else
                vScrollBar.Value = newVal;
        }

        private void hscroll(int amount)
        {
            if (fieldUnderlineOn)
                fieldUnderlineOn = false;

            // Every row shifts when the view scrolls sideways, so all rows are repainted.
            paintRowsOffscreen();
            updateGraphics();
        }
        private void hScrollBar_ValueChanged(object sender, EventArgs e)
        {
            hscroll(hScrollBar.Value - lastHScrollbarValue);
            lastHScrollbarValue = hScrollBar.Value;
        }

        private void hScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            hScrollBar.Value = e.NewValue;
        }

        /// <summary>
        /// Last pointer point seen during a drag; vscroll uses it to update the selection end after
        /// scrolling.
        /// </summary>
        private Point lastMouseLocation;
        private void textPanel_MouseDown(object sender, MouseEventArgs e)
        {
            // Mouse actions are ignored while there are no lines, since the caches would be empty.
            if (lineCount == 0) return;
            if (e.Button == MouseButtons.Left)
                beginSelect(e.Location);
        }

        private void textPanel_MouseUp(object sender, MouseEventArgs e)
        {
            if (lineCount == 0) return;
            endSelect(e.Location);
        }

        private void textPanel_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (lineCount == 0) return;
            fieldUnderlineOn = false;
			itemSelect(e.Location);
        }

        private void textPanel_MouseMove(object sender, MouseEventArgs e)
		{
            if (lineCount == 0) return;
            if (SelectMode)
            {
                updateSelection(e.Location);
                lastMouseLocation = e.Location;
                // Rows between the previous and current pointer positions are repainted, so a fast
                // drag across several rows leaves no stale selection; rows past the view are
                // skipped.
                int previousRow = previousMouseLocation.Y / TextFontHeight;
                int currentRow = e.Y / TextFontHeight;
                previousMouseLocation = e.Location;

                for (int j = Math.Min(previousRow, currentRow); j <= Math.Max(previousRow, currentRow); j++)
                {
                    if (j >= displayedLines)
                    {
                        break;
                    }
                    paintRowOffscreen(j);
                }
                updateGraphics();
            }
        }

        public void ClearSelection()
        {
            if (Selection != null)
            {
                // Zeroes the selection instead of removing it; equal start and end draw nothing,
                // and no repaint happens here.
                Selection.StartingLine = 0;
                Selection.StartingOffset = 0;
                Selection.EndingLine = 0;
                Selection.EndingOffset = 0;
            }
        }

        private void beginSelect(Point location)
		{
            if (LineValueNeeded == null) return;

            // Any earlier selection is removed and its rows repainted first.
            if (Selection != null) cancelSelect();

            SelectMode = true;
			Selection = new SelectRegion();
            int tempRow, tempOffset;
            if (getTextCoordinatesFromLocation(location, out tempRow, out tempOffset))
            {
                Console.WriteLine("Row: " + tempRow.ToString() + ", Offset: " + tempOffset.ToString());
                Selection.StartingLine = currentStartingLine + tempRow;
                string temp;
                // A press below the last line anchors at the end of the last line.
                if (Selection.StartingLine >= LineCount)
                {
                    Selection.StartingLine = LineCount - 1;
                    temp = rowTextCache[LineCount - currentStartingLine - 1];
                    Selection.StartingOffset = temp.Length;
                }
                else
                {
                    temp = rowTextCache[Selection.StartingLine - currentStartingLine];
                    // A press right of the panel anchors at the end of the line.
                    if (location.X > textPanel.ClientRectangle.Size.Width)
                    {
                        Selection.StartingOffset = temp.Length;
                    }
                    else
                    {
                        Selection.StartingOffset = tempOffset;
                    }
                }
            }
			// A new selection starts empty; it only gains extent as the pointer moves.
			Selection.EndingLine = Selection.StartingLine;
			Selection.EndingOffset = Selection.StartingOffset;
			previousMouseLocation = location;
            // While the button is held, the timer scrolls when the pointer leaves the panel
            // vertically.
            timer.Start();
        }

		private void updateSelection(Point location)
		{
            if (Selection == null) return;
            if (LineValueNeeded == null) return;

            int tempRow, tempOffset;
            if (getTextCoordinatesFromLocation(location, out tempRow, out tempOffset))
            {
                // The end offset is exclusive, so the character under the pointer is included.
                tempOffset++;
                Selection.EndingLine = tempRow + currentStartingLine;
                if (Selection.EndingLine >= LineCount)
                {
                    Selection.EndingLine = LineCount - 1;
                    string temp = rowTextCache[Selection.EndingLine - currentStartingLine];
                    Selection.EndingOffset = temp.Length;
                }
                else
                {
                    // The end is clamped to the row's expanded length, so dragging past the text
                    // ends at its last character.
                    Selection.EndingOffset = Math.Min(tempOffset, rowTextCache[tempRow].Length);
                }
            }
        }
		private void cancelSelect()
        {
            SelectRegion tempSelection = Selection;
            // State is cleared before repainting so the affected rows are drawn without the
            // selection.
            SelectMode = false;
            Selection = null;
            if (tempSelection != null)
            {
                for (int i = tempSelection.FirstLine; i <= tempSelection.LastLine; i++)
                {
                    // Only rows of the old selection that are on screen are repainted.
                    if (i >= currentStartingLine && i < currentStartingLine + displayedLines)
                        paintRowOffscreen(i - currentStartingLine);
                }
            }
            updateGraphics();
		}
        private void endSelect(Point location)
		{
			SelectMode = false;
			// A press and release with no movement leaves an empty selection; that click is
			// treated as a field click instead.
			if (Selection != null && Selection.FirstLine == Selection.LastLine && Selection.FirstOffset == Selection.LastOffset)
			{
				Selection = null;
                if (RecordConstraintsNeeded != null)
                {
                    underlineField(location);
                }
                paintRowsOffscreen();
                updateGraphics();
            }
            // Ends auto-scrolling; a non-empty selection is kept for copying.
            timer.Stop();
		}

        public void SelectAll()
        {
            if (LineCount == 0) return;
            Selection = new SelectRegion();
            Selection.StartingLine = 0;
            Selection.StartingOffset = 0;
            // getLineValue returns expanded text, so the end offset is in display columns like all
            // selection offsets.
            string temp = getLineValue(LineCount - 1);
            Selection.EndingLine = LineCount - 1;
            Selection.EndingOffset = temp.Length;
            SelectMode = false;
            paintRowsOffscreen();
            updateGraphics();
            timer.Stop();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            Point pt = textPanel.PointToScreen(textPanel.Location);
            if (Control.MousePosition.Y < pt.Y)
            {
                if (currentStartingLine != 0)
                {
                    // Pointer above the panel: the selection is extended to the line just above
                    // the view, and the view scrolls up one line.
                    Selection.EndingLine = this.currentStartingLine - 1;
                    Selection.EndingOffset = 0;
                }
                if (vScrollBar.Value > 0) vScrollBar.Value -= 1;
            }
            else if (Control.MousePosition.Y > pt.Y + textPanel.Height)
            {
                // Pointer below the panel: the selection end moves a few lines past the view's
                // bottom, capped at the last line, where it is set to that line's end.
                Selection.EndingLine = Math.Min(this.currentStartingLine + displayedLines + 2, LineCount - 1);
                Selection.EndingOffset = Selection.EndingLine == LineCount - 1 ? getLineValue(LineCount - 1).Length : 0;
                // The scroll change goes through vscroll, which during selection recomputes the
                // end from lastMouseLocation; when that point lies outside the rows the conversion
                // fails and the end set here stays.
                if (vScrollBar.Value < vScrollBar.Maximum) vScrollBar.Value += 1;
            }
        }

        private void underlineField(Point location)
        {
            int row, offset;
            if (getTextCoordinatesFromLocation(location, out row, out offset))
            {
                // Stores the screen row; the field's span comes back in display columns.
                fieldUnderlineRow = row;
                if(findCurrentItem(row + currentStartingLine, offset, out untabbedFieldUnderlineOffset, out untabbedFieldUnderlineLength))
                    fieldUnderlineOn = true;
            }
        }

		/// <summary>
		/// Start is where the drag began and End is where the pointer is; either may come first,
		/// and the First and Last properties put them in order.
		/// </summary>
		public class SelectRegion
		{
			public int StartingLine;
			public int StartingOffset;
			public int EndingLine;
			public int EndingOffset;
			public int FirstLine
			{
				get
				{
					// Start (5,3) with End (2,7) gives First (2,7) and Last (5,3); on one line the
					// smaller offset comes first.
					if (StartingLine > EndingLine || (StartingLine == EndingLine && StartingOffset > EndingOffset))
					{
						return EndingLine;
					}
					else
					{
						return StartingLine;
					}
				}
			}
			public int FirstOffset
			{
				get
				{
					if (StartingLine > EndingLine || (StartingLine == EndingLine && StartingOffset > EndingOffset))
					{
						return EndingOffset;
					}
					else
					{
						return StartingOffset;
					}
				}
			}
			public int LastLine
			{
				get
				{
					if (StartingLine > EndingLine || (StartingLine == EndingLine && StartingOffset > EndingOffset))
					{
						return StartingLine;
					}
					else
					{
						return EndingLine;
					}
				}
			}
			public int LastOffset
			{
				get
				{
					if (StartingLine > EndingLine || (StartingLine == EndingLine && StartingOffset > EndingOffset))
					{
						return StartingOffset;
					}
					else
					{
						return EndingOffset;
					}
				}
			}
        }

        /// <summary>
        /// Text is fetched again for each selected line and display columns are mapped back to raw
        /// indices, so copied text keeps its tabs.
        /// </summary>
        public string SelectedText
        {
            get
            {
                if (Selection == null) return null;
                StringBuilder sb = new StringBuilder();
                for (int line = Selection.FirstLine; line <= Selection.LastLine; line++)
                {
                    string temp = LineValueNeeded(line);

                    // Any selected line without text makes the whole result null.
                    if (temp == null)
                        return null;

                    string untabbed = untabifyText(temp);
                    TabList tabs = generateTablistFromString(temp);

                    if (Selection.FirstLine == Selection.LastLine)
                    {
                        int firstOffset = getRawOffsetFromTabList(tabs, Selection.FirstOffset);
                        int lastOffset = getRawOffsetFromTabList(tabs, Selection.LastOffset);
                        // A part whose mapped offsets fall outside the raw text is left out
                        // instead of failing.
                        if (firstOffset >= 0 && firstOffset <= temp.Length &&
                            firstOffset + (lastOffset - firstOffset) <= temp.Length)
                        {
                            sb.Append(temp.Substring(firstOffset, lastOffset - firstOffset));
                        }
                    }
                    else if (line == Selection.FirstLine)
                    {
                        int firstOffset = getRawOffsetFromTabList(tabs, Selection.FirstOffset);
                        if (firstOffset >= 0 && firstOffset <= temp.Length)
                        {
                            // The first line of a multi-line selection contributes its tail plus a
                            // line break; middle lines are copied whole with a break.
                            sb.AppendLine(temp.Substring(firstOffset));
                        }
                    }
                    else if (line == Selection.LastLine)
                    {
                        int lastOffset = getRawOffsetFromTabList(tabs, Selection.LastOffset);
                        if (lastOffset >= 0 && lastOffset <= temp.Length)
                        {
                            // The last line contributes its head with no trailing line break.
                            sb.Append(temp.Substring(0, lastOffset));
                        }
                    }
                    else
                        sb.AppendLine(temp);
                }
                return sb.ToString();
            }
        }

        public bool FieldUnderlineOn
        {
            get
            {
                return this.fieldUnderlineOn;
            }
            set
            {
                this.fieldUnderlineOn = value;
            }
        }

        public int FieldUnderlineRecord
        {
            get
            {
                // Converts the stored screen row to an absolute line.
                return this.fieldUnderlineRow + this.currentStartingLine;
            }
        }
        public int FieldUnderlineOffset
        {
            get
            {
                // Maps the underline's display column back to a raw string index using the row's
                // tab list.
                return this.getRawOffsetFromTabList(rowTextTablistCache[fieldUnderlineRow], this.untabbedFieldUnderlineOffset);
            }
        }

        public int FieldUnderlineLength
        {
            get
            {
                int tempLength = getRawOffsetFromTabList(rowTextTablistCache[fieldUnderlineRow], untabbedFieldUnderlineOffset + untabbedFieldUnderlineLength);
                // The raw length is the raw end minus the raw start, so a tab inside the field
                // counts as one character.
                return tempLength - FieldUnderlineOffset;
            }
        }

        private void itemSelect(Point location)
        {
            if (LineValueNeeded == null) return;
            if (RecordConstraintsNeeded == null) return;
            int row, offset;

            if (getTextCoordinatesFromLocation(location, out row, out offset))
			{
                int lineRow = row + currentStartingLine;
                // Double-clicks below the last line do nothing.
                if (lineRow >= LineCount) return;
                int beginning;
                int length;
                if (findCurrentItem(lineRow, offset, out beginning, out length))
                {
                    Selection = new SelectRegion();
                    Selection.StartingLine = Selection.EndingLine = lineRow;
                    Selection.StartingOffset = beginning;
                    // The field becomes a one-line selection covering exactly its display columns.
                    Selection.EndingOffset = beginning + length;
                    paintRowsOffscreen();
                    updateGraphics();
                }
            }
        }

        private bool findCurrentItem(int line, int offset, out int beginning, out int length)
        {
            if (RecordConstraintsNeeded == null)
            {
                beginning = length = 0;
                return false;
            }

            // Only lines currently on screen can be looked up, since the tab list comes from the
            // row cache.
            if (line - currentStartingLine >= rowTextTablistCache.Count)
            {
                beginning = length = 0;
                return false;
            }

            TabList tempTabList = rowTextTablistCache[line - currentStartingLine];
            // Field bounds are raw string positions, so the clicked display column is converted
            // first.
            int tempOffset = getRawOffsetFromTabList(tempTabList, offset);
            
            RecordConstraints fieldConstraints = RecordConstraintsNeeded(line);
            foreach (RecordConstraint c in fieldConstraints)
            {
                // The first field whose raw range contains the point wins, start inclusive and end
                // exclusive.
                if (tempOffset >= c.Start && tempOffset < c.Start + c.Length)
                {
                    beginning = getUntabbedOffsetFromRaw(tempTabList, c.Start);
                    // For "ab\tcd" with a width-8 tab, a field at raw 3 of length 2 maps to
                    // display columns 8 to 10, so beginning 8 and length 2.
                    length = getUntabbedOffsetFromRaw(tempTabList, c.Start + c.Length) - beginning;
                    return true;
                }

            }

            beginning = length = 0;
            return false;
        }

        private bool getTextCoordinatesFromLocation(Point location, out int row, out int offset)
        {
            if (LineValueNeeded == null)
            {
                row = 0;
                offset = 0;
                return false;
            }

            row = location.Y / TextFontHeight;
            // Points above or below the visible rows give no coordinates.
            if (row >= displayedLines || row < 0)
            {
                row = 0;
                offset = 0;
                return false;
            }
            else if (row + currentStartingLine >= LineCount)
            {
                // Below the last line: the row is one past the last line's row and the offset is
                // that line's length, so callers see a line index equal to LineCount and clamp it.
                row = LineCount - currentStartingLine;
                offset = rowTextCache[LineCount - currentStartingLine - 1].Length;
                return true;
            }

            string text = rowTextCache[row];
            if (text == null || text.Length == 0)
            {
                offset = 0;
                return true;
            }
            // The X position gives a visible column, and adding the scroll value makes it an
            // absolute display column.
            offset = getTextOffsetFromX(subString(text, hScrollBar.Value, text.Length), location.X);
            offset += hScrollBar.Value;

            // A point inside a tab's expanded span snaps to the tab's first column.
            offset = tablistTransformOffset(rowTextTablistCache[row], offset);

            return true;
        }

        private int tablistTransformOffset(TabList tabs, int offset)
        {
            if (tabs == null)
                return offset;
            foreach (TabBounds tb in tabs)
            {
                // With a tab at column 2 of width 6, columns 2 through 7 all become 2.
                if (offset >= tb.Offset && offset < tb.Offset + tb.Width)
                {
                    return tb.Offset;
                }
            }
            return offset;
        }

        private int getRawOffsetFromTabList(TabList tabs, int offset)
        {
            if (tabs == null) return offset;
            // Non-positive columns map to raw index 0.
            if (offset <= 0) return 0;
            int numOfOffsetsInTab = 0;
            foreach (TabBounds tb in tabs)
            {
                if (offset < tb.Offset)
                    break;
                if (offset >= tb.Offset &&
                    offset < tb.Offset + tb.Width)
                {
                    // A column inside a tab maps to the tab character itself.
                    return tb.Offset - numOfOffsetsInTab;
                }
                // Each tab before the column added Width - 1 extra columns; for "ab\tcd" with the
                // tab at 2, width 6, column 9 gives raw 9 - 5 = 4, the 'd'.
                numOfOffsetsInTab += (tb.Width - 1);
            }
            return offset - numOfOffsetsInTab;
        }

        private int getUntabbedOffsetFromRaw(TabList tabs, int offset)
        {
            if (tabs == null) return offset;
            if (offset <= 0) return 0;
            int numOfOffsetsInTab = 0;

            int tempOffset = 0;
            foreach (TabBounds tb in tabs)
            {
                // The next tab starts after the position, so the extra columns counted so far are
                // added and the result returned.
                if (tb.Offset > (offset + numOfOffsetsInTab))
                    return offset + numOfOffsetsInTab;

                // Raw index of this tab: its display column minus the extra columns of earlier
                // tabs.
                tempOffset = tb.Offset - numOfOffsetsInTab;

                // A raw index equal to a tab's own index maps to the tab's first display column,
                // not past it.
                if (tempOffset == offset)
                    break;

                numOfOffsetsInTab += (tb.Width - 1);
            }
            // For "ab\tcd", raw 4 becomes 4 + 5 = 9.
            return offset + numOfOffsetsInTab;
        }
        

        private int getTextOffsetFromX(string text, int x)
        {
            // Pixels to columns by integer division: with 8-pixel cells, x = 50 gives column 6;
            // capped at the text length.
            int offset = x / textFontMSize;
            if (offset > text.Length)
                return text.Length;
            return offset;
        }

        private int locationGetTextRow(Point location)
        {
            return location.Y / TextFontHeight;
        }
        private int locationGetTextOffset(Point location)
        {
            return 0;
        }

        public void GoToLine(int lineNumber)
        {
            // Putting the scroll value at the line makes it the top row through ValueChanged;
            // values outside the bar's range are rejected by the scroll bar.
            vScrollBar.Value = lineNumber;
            LinesDisplayedChanged();
        }

        private string subString(string text, int offset, int length)
        {
            // Returns empty instead of throwing when the start is at or past the end, and clamps
            // the length to the text.
            if (offset >= text.Length)
            {
                return "";
            }
            offset = Math.Min(Math.Max(0, offset), text.Length);
            length = Math.Min((text.Length - offset), length);
            return text.Substring(offset, length);
        }

        private void NextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C)
            {
                // Copies only when there is a non-empty selection.
                if(!String.IsNullOrEmpty(SelectedText))
                    Clipboard.SetText(SelectedText);
                e.Handled = true;
            }
            else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.A)
            {
                SelectAll();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Down)
            {
                if (vScrollBar.Value < vScrollBar.Maximum) vScrollBar.Value += 1;
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Up)
            {
                if (vScrollBar.Value > 0) vScrollBar.Value -= 1;
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Right)
            {
                if (hScrollBar.Value < hScrollBar.Maximum) hScrollBar.Value += 1;
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Left)
            {
                if (hScrollBar.Value > 0) hScrollBar.Value -= 1;
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.PageDown)
            {
                if (vScrollBar.Value < vScrollBar.Maximum)
                    vScrollBar.Value += Math.Min(vScrollBar.LargeChange, vScrollBar.Maximum - vScrollBar.Value);
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.PageUp)
            {
                if (vScrollBar.Value > 0)
                    vScrollBar.Value -= Math.Min(vScrollBar.Value, vScrollBar.LargeChange);
                e.Handled = true;
            }
            else e.Handled = false;
        }

        private void NextBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (lineCount == 0)
                return;

            // Arrow and page keys are normally used for focus navigation; marking them as input
            // keys sends them to NextBox_KeyDown instead.
            switch (e.KeyData)
            {
                case Keys.PageUp:
                case Keys.PageDown:
                case Keys.Left:
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                case Keys.Control:
                    e.IsInputKey = true;
                    break;
            }
        }

        private void textPanel_MouseClick(object sender, MouseEventArgs e)
        {
            // Clicking the text takes focus so the control receives key events.
            this.Focus();
        }


        // Class which stores TabBounds for a certain line of text
        private class TabList : List<TabBounds>
        {
        }
        // Class that stores the offset-width bounds of a specific tab in a line of text.
        private class TabBounds
        {
            /// <summary>
            /// Display column where the tab starts, and the number of columns it expands to.
            /// </summary>
            public int Offset;
            public int Width;

            public TabBounds(int offset, int width)
            {
                Offset = offset;
                Width = width;
            }
        }

        public delegate void LineCountChangedHandler();
		public delegate LineFormatting LineFormattingNeededHandler(int lineNumber);
		/// <summary>
		/// Returns a line's raw text by absolute index; null is treated as an empty line.
		/// </summary>
		public delegate string LineValueNeededHandler(int lineNumber);
		public delegate void LinesDisplayedChangedHandler();
		public delegate RecordConstraints RecordConstraintsNeededHandler(int lineNumber);
        /// <summary>
        /// Returns the number shown in the gutter for an absolute line index; the built-in handler
        /// adds one.
        /// </summary>
        public delegate int RecordNumberNeededHandler(int lineNumber);
	}

}
