/*
 * Holds highlight spans for display. Each HilightInfo is a start, a length and a color on one
 * line; HilightMap groups them by line number, and HilightGroup pairs a map with a group color.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Sollenex
{
    public class HilightInfo 
    {
        

        #region info
        private int start = 0;
        public int Start
        {
            get { return start; }
            set { start = value; }
        }

        private double length = 0;
        public double Length
        {
            get { return length; }
            set { length = value; }
        }

        private Color color;
        public Color Color
        {
            get { return color; }
            set { color = value; }
        }

        #endregion
        #region construction
        public HilightInfo()
        {

        }
        /// <summary>
        /// Spans built from only a start and a length are red by default.
        /// </summary>
        public HilightInfo(int s, int l)
            : this(s, l, Color.Red)
        { }
        public HilightInfo(int s, int l, Color c)
        {
            start = s;
            length = l;
            color = c;
        }
        #endregion
    }

    public class HilightMap : Dictionary<long, List<HilightInfo>>
    {

        /// <summary>
        /// Adds to the line's list and creates it on first use, so several hits on one line
        /// accumulate: Add(7, a) then Add(7, b) leaves [a, b] under key 7.
        /// </summary>
        public void Add (long i, HilightInfo hi)
        {
            if (!this.ContainsKey(i))
            {
                this[i] = new List<HilightInfo>();
            }
            this[i].Add(hi);
        }
    }

    public class HilightGroup
    {
        private Color color;
        public Color Color
        {
            get { return color; }
            set { color = value; }
        }
        public HilightMap Map
        {
            get { return map; }
            set { map = value; }
        }

        /// <summary>
        /// Created with the group, so Map is non-null unless someone sets it to null.
        /// </summary>
        private HilightMap map = new HilightMap();
    }
}
