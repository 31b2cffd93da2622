/*
 * Draws a time histogram on top of the line-highlight overview control. Draw(List<DateTime>) sorts
 * event times into one-minute bins counted from OldestDateTime, turns each bin count into a black
 * bar whose length comes from rescale, and hands the bars to the base class before refreshing.
 * OldestDateTime and NewestDateTime must first hold real dates, or a notice is drawn instead.
 * Helper methods convert between times, bin indexes and click positions, and Click2DateTime
 * answers a click with the first event recorded in the nearest bin. Red overlays built by
 * HighlightTimes are kept in a list, and each redraw recomputes their lengths so they track the
 * current counts and scale.
 */
using System;
using System.Collections.Generic;
using Sollenex;
using System.Drawing;
using System.Windows.Forms;

namespace Highlighter
{
    public class LHOHistogram : LineHilightOverview
    {

        /// <summary>
        /// Stored and returned by LargeTick and SmallTick only.
        /// </summary>
        private int _lgTick = 0;

        private int _smTick = 0;

        private Point _xAxisStart = new Point(0, 0);
        private Point _xAxisEnd = new Point(0, 0);
        private Point _yAxisStart = new Point(0, 0);
        private Point _yAxisEnd = new Point(0, 0);
        /// <summary>
        /// DrawAxes also uses _xAxisThickness as the minimum tick spacing it grows toward.
        /// </summary>
        private float _xAxisThickness = .5f;
        private float _yAxisThickness = .5f;


        private DateTime _oldestEventDT;
        private DateTime _newestEventDT;
        private int[] _eventBins;
        private PlotScale _scale;

        /// <summary>
        /// Maps each bin index to the first event time seen in that bin during the last Draw;
        /// Click2DateTime reads it.
        /// </summary>
        private Dictionary<int, DateTime> _date2BinMap = new Dictionary<int, DateTime>();
        private List<DateTime> _eventList;

        /// <summary>
        /// Width of one bin in ticks. At one minute, bin n covers the minute starting n minutes
        /// after OldestDateTime.
        /// </summary>
        private long _lTimeScale = TimeSpan.TicksPerMinute;
        /// <summary>
        /// Largest bin count from the last Draw, exposed through MaxBinValue.
        /// </summary>
        private int _mostEvents;
        /// <summary>
        /// Holds the red overlays set by HighlightTimes; Draw rewrites their lengths from the
        /// current bin counts.
        /// </summary>
        private List<HighlightInformation> _hinfo = new List<HighlightInformation>();

        private DateTime _binDateTime = DateTime.MinValue;

        public LHOHistogram()
        {
        }

        protected override Bitmap CreateOverviewImage()
        {
            Bitmap canvas = null;
            try
            {
                // The canvas is three pixels smaller than the control in each direction. A control
                // three pixels or less in either size makes Bitmap throw ArgumentException, which
                // is answered with a null image.
                canvas = new Bitmap(Width - 3, Height - 3);
                using (Graphics g = Graphics.FromImage(canvas))
                {
                    if (MyOrientation == LHOHistogram.Orientation.Horizontal)
                    {
                        this.DrawAxes(g, canvas.Width - 3);
                    }
                    else
                    {
                        this.DrawAxes(g, canvas.Height - 3);
                    }
                }
            }
            catch (ArgumentException)
            {
                canvas = null; // graphics were not valid, return null
            }
            return canvas;
        }

        protected virtual void DrawAxes(Graphics g, int maxWidth)
        {
            // Tick spacing is the control size divided by the bin count. While that is below the
            // axis thickness, scale groups more bins per tick. For example, Width 100 and Count
            // 400 give 0.25, then scale 2 gives 0.5 and the loop stops.
            int scale = 1;
            float ticksize = 0;
            try
            {
                if (MyOrientation == Orientation.Vertical)
                {
                    ticksize = Width / (float)Count;
                }
                else
                {
                    ticksize = Height / (float)Count;
                }
                while (ticksize < _xAxisThickness)
                {
                    scale++;
                    if (MyOrientation == Orientation.Vertical)
                    {
                        ticksize = Width / ((float)Count / scale);
                    }
                    else
                    {
                        ticksize = Height / ((float)Count / scale);
                    }
                }
            }
            catch (DivideByZeroException)
            {
                ticksize = 0f;
            }
            using (Pen p = new Pen(Color.Crimson, _yAxisThickness))
            {
                // The origin sits bottom-left inside the margins, 5 pixels up. The x axis runs 20
                // pixels above the origin, and the y axis rises from it by the control height less
                // the top margin and 20.
                Point graphZero = new Point(ClientRectangle.Left + Margin.Left, ClientRectangle.Bottom - Margin.Bottom - 5);

                int vertOffset = 20;
                int horzOffset = 20;

                _xAxisStart.X = graphZero.X; _xAxisStart.Y = graphZero.Y - horzOffset;
                _xAxisEnd.X = graphZero.X + Width - Margin.Right; _xAxisEnd.Y = graphZero.Y - horzOffset;
                _yAxisStart = graphZero;
                _yAxisEnd.X = graphZero.X; _yAxisEnd.Y = graphZero.Y - Height + Margin.Top + vertOffset;

                // The base control's overview image is drawn on top with white made transparent,
                // shifted 4 pixels right and 4 pixels up, and disposed once drawn.
                Bitmap img = base.CreateOverviewImage();
                img.MakeTransparent(Color.White);
                g.DrawImage(img,4,-4);
                img.Dispose();
            }
        }
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LHOHistogram));
            this.SuspendLayout();
            // 
            // LHOHistogram
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Name = "LHOHistogram";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public int[] FrequencyArray
        {
            get { return _eventBins; }
            set { _eventBins = value; }
        }

        public DateTime NewestDateTime
        {
            get { return _newestEventDT; }
            set { _newestEventDT = value; }
        }

        public DateTime OldestDateTime
        {
            get { return _oldestEventDT; }
            set { _oldestEventDT = value; }
        }

        private List<DateTime> EventList
        {
            // A null list reads as a new empty list, which is not stored.
            get { return (_eventList == null) ? new List<DateTime>() : _eventList; }
            set { _eventList = value; }
        }

        /// <summary>
        /// Stores the events and rebuilds every bin. Returns false when the date range is unset or
        /// reversed.
        /// </summary>
        public bool Draw(List<DateTime> ldt)
        {
            EventList = ldt;
            return Draw(true);
        }

        //No DateTime.MaxValue or DateTime.MinValue
        public static bool IsUsableDateTime(DateTime dt)
        {
            // MinValue and MaxValue serve as unset markers, so either bound holding one blocks
            // drawing.
            if (dt.Equals(System.DateTime.MinValue) || dt.Equals(System.DateTime.MaxValue))
            {
                return false;
            }
            return true;
        }

        private bool Draw(bool forceRecalc)
        {
            //Can't draw until dateTimeStart and dateTimeEnd are valid

            if (!IsUsableDateTime(NewestDateTime) || !IsUsableDateTime(OldestDateTime))
            {
                DrawNotInitialized();
                return false;
            }
            // Integer division makes spanInBins the number of whole bins between the bounds, and
            // one extra slot holds the newest bin. For example, oldest 10:00:00 and newest
            // 10:02:30 give 2, so there are three bins, 0 to 2, and an event at 10:02:30 lands in
            // bin 2.
            long spanInBins = (NewestDateTime.Ticks - OldestDateTime.Ticks) / _lTimeScale;
            int arrayLen = (int)Math.Ceiling((decimal)spanInBins);

            // This is negative when NewestDateTime precedes OldestDateTime, and nothing is rebuilt
            // then.
            if (arrayLen < 0)
            {
                return false;
            }

            _eventBins = new int[arrayLen+1];
            Count = this._eventBins.Length;

            int maxValue = -1;
            int maxBin   = -1;
            _date2BinMap.Clear();

            for (int i = 0; i < _eventList.Count; i++)
            {
                int estBin = -1;
                // MinValue entries mark events without a time and are left out of every bin.
                if (_eventList[i] != DateTime.MinValue)
                {
                    estBin = DateTime2Bin(_eventList[i]);
                    if (estBin < 0) estBin = 0;

                    // Only the first event per bin is kept, so a click on that bin resolves to its
                    // first time in list order.
                    if (!_date2BinMap.ContainsKey(estBin))
                    {
                        _date2BinMap.Add(estBin, _eventList[i]);
                    }

                    _eventBins[estBin]++;
                    // maxBin follows the first bin to reach the highest count, so _mostEvents
                    // equals maxValue after each counted event.
                    if (maxValue < _eventBins[estBin])
                    {
                        maxBin = estBin;
                        maxValue = _eventBins[estBin];
                    }

                    _mostEvents = _eventBins[maxBin];


                }
            }
            // The peak count goes through the same rescale as the bars and becomes the base
            // class's maximum line length. With no counted events it stays -1 before rescaling:
            // the linear scale keeps -1 and the logarithmic scale turns it into 0.
            MaximumLineLength = maxValue;
            MaximumLineLength = (int)Math.Ceiling(rescale(this,MaximumLineLength, _scale));


            //prepare hilight information
            HilightMap newHmap = new HilightMap();
            HilightGroup newHg = new HilightGroup();
            newHg.Color = Color.Black;
            // Adds one black bar per bin, keyed by bin index, including empty bins, whose length
            // rescales to 0.
            for (int i = 0; i < this._eventBins.Length; i++)
            {
                HilightInfo hi = new HilightInfo();
                hi.Start = 0;
                hi.Length = rescale(this,this._eventBins[i], _scale);
                newHmap.Add(i, hi);
            }
            newHg.Map = newHmap;

            //rescale highlights
            for (int j = 0; j < _hinfo.Count; j++)
            {
                // Each overlay bar is reset to the rescaled count of its bin, so overlays match
                // the new black bars when the scale or the data changes.
                List<long> keyList = new List<long>(_hinfo[j].Hg.Map.Keys);
                for (int i = 0; i < keyList.Count; i++)
                {
                    for (int k = 0; k < _hinfo[j].Hg.Map[keyList[i]].Count; k++)
                    {
                        _hinfo[j].Hg.Map[keyList[i]][k].Length = rescale(this, _eventBins[keyList[i]], _scale);
                    }
                }
            }

            // The orientation, the bars and a near-zero minimum thickness are handed to the base
            // class before the image is rebuilt.
            this.MyOrientation = LineHilightOverview.Orientation.Vertical;
            this.Lines = newHg;
            this.MinimumThickness = 0.0000001f;
            this.RefreshImage(true);
            return true;
        }

        private void DrawNotInitialized()
        {
            // The message is rendered into a bitmap that becomes the background, so the control
            // shows it instead of bars.
            Bitmap canvas = new Bitmap(this.ClientRectangle.Width, this.ClientRectangle.Height);
            using (Graphics g = Graphics.FromImage(canvas))
            using (Font f = new Font("Arial", 12))
                g.DrawString("The dates for the histogram have not been initialized", f, Brushes.Red, 0, 0);
            this.BackgroundImage = canvas;
        }

        private int getLineFromMouse(int clickX)
        {
            // Scales the x position to a bin index and then shifts it by the client area's left
            // edge. For example, Count 60, Width 300 and a click at 150 give 30.
            int hoveredLine = (int)(Count * ((float)clickX / Width));
            hoveredLine += this.ClientRectangle.Left;
            return hoveredLine;
        }

        public DateTime Click2DateTime(int clickX)
        {
            int bin = getLineFromMouse(clickX);
            if (_date2BinMap.ContainsKey(bin))
            {
                return _date2BinMap[bin];
            }
            else
            {
                // When no event is recorded for the bin, the search moves outward in each
                // direction for the nearest bin that has one. The loops stop one step past either
                // end when none is found.
                int rBin = bin;
                int lBin = bin;

                while (!_date2BinMap.ContainsKey(rBin) && (rBin < _eventBins.Length))
                    rBin++;
                while (!_date2BinMap.ContainsKey(lBin) && (lBin >= 0))
                    lBin--;

                if ((rBin < _eventBins.Length) && (lBin >= 0))
                {
                    // The nearer bin wins, and a tie goes left. For a click on bin 10 with events
                    // in bins 7 and 12, the distances are 3 and 2, so bin 12's time is returned.
                    if ((rBin - bin) < (bin - lBin))
                    {
                        return _date2BinMap[rBin];
                    }
                    else
                    {
                        return _date2BinMap[lBin];
                    }
                }
                else if (rBin < _eventBins.Length)
                {
                    return _date2BinMap[rBin];
                }
                else if (lBin >= 0)
                {
                    return _date2BinMap[lBin];
                }
                // MinValue means no bin holds an event.
                return DateTime.MinValue;
            }
        }

        public int DateTime2Bin(DateTime dt)
        {
            // The bin is the number of whole bins since OldestDateTime, truncated, and times
            // before OldestDateTime clamp to 0. Convert.ToInt32 throws OverflowException if the
            // quotient falls outside int range.
            int val = Convert.ToInt32((dt.Ticks - OldestDateTime.Ticks) / _lTimeScale);
            if (val < 0)
            {
                return 0;
            }
            return val;
        }


        public DateTime Bin2DateTime(int bin)
        {
            // Returns the start time of a bin, the inverse of DateTime2Bin up to truncation: bin 3
            // is OldestDateTime plus three bin widths.
            return OldestDateTime.AddTicks(bin*_lTimeScale);
        }

        public List<int> DateTimeList2EventBins(List<DateTime> ldt)
        {
            List<int> incomingEventBins = new List<int>();
            foreach (DateTime dt in ldt)
            {
                if (dt != DateTime.MinValue)
                {
                    incomingEventBins.Add(this.DateTime2Bin(dt));
                }
            }
            // The dictionary acts as a seen-set, so each bin appears once, in first-seen order,
            // with MinValue times already skipped.
            Dictionary<int, int> inlib = new Dictionary<int, int>();
            List<int> eventBinsList = new List<int>();
            foreach (int i in incomingEventBins)
            {
                if (!inlib.ContainsKey(i))
                {
                    inlib.Add(i, 0);
                    eventBinsList.Add(i);
                }
            }

            return eventBinsList;
        }

        public List<HighlightInformation> DateTimeList2Hilights(List<DateTime> ldt)
        {
            List<HighlightInformation> hilights = new List<HighlightInformation>();
            //Prepare parameters for hilights
            HilightGroup hg = new HilightGroup();
            hg.Color = Color.Red;
            HilightMap hmap = new HilightMap();
            hg.Map = hmap;

            HighlightInformation hinfo = new HighlightInformation(
                "highlightString"                                       //String
                , hg.Color                                              //Color
                , HighlightInformation.SearchTypeEnum.CaseSensitive     //CaseSensitive
                , HighlightInformation.HighlightTypeEnum.Highlight      //Highlight, not Filter
                );


            // Adds one red bar per distinct bin, sized from that bin's current count, so Draw must
            // have built _eventBins first. Each bin also goes into LinesWithHits.
            foreach (int binVal in this.DateTimeList2EventBins(ldt))
            {
                HilightInfo bundle = new HilightInfo();
                bundle.Start = 0;
                bundle.Length = rescale(this, _eventBins[binVal], _scale);
                hmap.Add(binVal, bundle);
                hinfo.LinesWithHits.Add(binVal);
            }
            hinfo.Hg = hg;
            hilights.Add(hinfo);
            return hilights;
        }

        public void HighlightTimes(List<DateTime> times)
        {
            //Prepare parameters for hilights
            HilightMap hmap = new HilightMap();

            for (int i = 0; i < times.Count; i++)
            {
                // MinValue times are skipped, and the rest index _eventBins directly. Draw must
                // therefore run first, and each time must fall within the drawn range.
                if (!times[i].Equals(DateTime.MinValue))
                {
                    DateTime dt = times[i];
                    int dtBin = DateTime2Bin(dt);    //bin

                    HilightInfo bundle = new HilightInfo();
                    bundle.Start = 0;
                    bundle.Length = rescale(this, _eventBins[dtBin], _scale);
                    hmap.Add(dtBin, bundle);
                }
            }


            HilightGroup hg = new HilightGroup();
            hg.Color = Color.Red;
            hg.Map = hmap;

            HighlightInformation hinfo = new HighlightInformation(
                "highlightString"                                       //String
                , hg.Color                                              //Color
                , HighlightInformation.SearchTypeEnum.CaseSensitive     //CaseSensitive
                , HighlightInformation.HighlightTypeEnum.Highlight      //Highlight, not Filter
                );
            hinfo.Hg = hg;
            // Replaces any earlier overlay rather than adding to it, then notifies the base
            // control.
            _hinfo.Clear();
            _hinfo.Add(hinfo);

            LinesChangedNotify();
        }


        public static double rescale(LHOHistogram h, double len, PlotScale scale)
        {
            double returnDouble = 0;
            // Logarithmic lengths are log10 of the count times 1000, so 10 gives 1000 and 100
            // gives 2000. A count of 1 would give 0, so it is drawn at half of log10(2) times
            // 1000, about 150, to stay visible. Counts of 0 or less give 0, and the linear scale
            // returns the count unchanged.
            if (scale == PlotScale.Logrithmic)
            {
                if (len == 1)
                {
                    returnDouble = ((Math.Log10(2) / 2) * 1000);
                }
                else
                {
                    returnDouble = len > 0 ? (Math.Log10(len) * 1000) : 0;
                }
            }
            else
            {
                returnDouble = len;
            }
            return returnDouble;
        }

        public PlotScale HistogramScale
        {
            get { return _scale; }
            // Changing the scale redraws at once when an event list has been supplied.
            set
            {
                _scale = value;
                if (_eventList != null)
                {
                    this.Draw(false);
                }
            }
        }

        public DateTime ClickedBin
        {
            get { return _binDateTime; }
        }

        public int MaxBinValue
        {
            get { return _mostEvents; }
        }

        public int BinValue(int numBin)
        {
            // Returns 0 until Draw has built the bins.
            if (_eventBins != null)
            {
                return _eventBins[numBin];
            }
            return 0;
        }

        public int LargeTick
        {
            get { return _lgTick; }
            set { _lgTick = value; }
        }
        public int SmallTick
        {
            get { return _smTick; }
            set { _smTick = value; }
        }


    }
}
