using System;

namespace Highlighter
{
	/// <summary>
	/// Description of Viewport.
	/// </summary>
	public class Viewport
	{
	    public Viewport(int start, int length, int fullsize)
	    {
	    	// Start plus length may equal fullsize. This check runs before the sign checks, so it
	    	// sees the raw arguments.
	    	if( start + length > fullsize ) throw new ArgumentException("start + length must be less than fullsize");
	    	if( start < 0 ) throw new ArgumentException("start must be greater or equal to zero");
	    	if( length < 0 ) throw new ArgumentException("length must be greater or equal to zero");
	    	if( fullsize < 0 ) throw new ArgumentException("fullsize must be greater or equal to zero");
	    	
	    	// Fullsize must be set before Count, and Start before Count, because the Count setter
	    	// clamps against Fullsize minus Start.
	    	Fullsize = fullsize;
	    	Start = start;
            Count = length;
	    }

	    int _start = 0;
	    int _count = 0;
	    int _fullsize = 0;
	    double _viewedLinesRatio = 0;

	    #region Properties
	    /// <summary>
	    /// Start line
	    /// </summary>
		public int Start {
			get { return _start; }
			set { 
				// Handlers of the Changing event still read the old value.
				OnStartChanging();
				// A negative Start is stored as 0. Count is not clamped again, so End can pass
				// Fullsize.
				_start = (value > -1) ? value : 0;
				OnStartChanged();
			}
		}
		
		/// <summary>
		/// Occurs when the Start property is about to change.
		/// </summary>
		public event EventHandler StartChanging;
		protected virtual void OnStartChanging()
		{
			if (StartChanging != null)
				StartChanging( this, EventArgs.Empty );
		}
		/// <summary>
		/// Occurs when the Start property has changed.
		/// </summary>
		public event EventHandler StartChanged;
		protected virtual void OnStartChanged()
		{
			if (StartChanged != null)
				StartChanged( this, EventArgs.Empty );
		}
		
		/// <summary>
		/// Number of line to view
		/// </summary>
		public int Count {
			get { return _count; }
			set { 
				OnCountChanging();
				// A negative value takes all remaining lines. With Fullsize 100 and Start 30, a
				// value of -1 gives 70, and so does 90.
				_count = (value > -1) ? value : _fullsize - _start;
				if( _count > _fullsize - _start ) {
					_count = _fullsize - _start;
				}
				OnCountChanged();
			}
		}
		
		/// <summary>
		/// Occurs when the Count property is about to change.
		/// </summary>
		public event EventHandler CountChanging;
		protected virtual void OnCountChanging()
		{
			if (CountChanging != null)
				CountChanging( this, EventArgs.Empty );
		}
		/// <summary>
		/// Occurs when the Count property has changed.
		/// </summary>
		public event EventHandler CountChanged;
		protected virtual void OnCountChanged()
		{
			if (CountChanged != null)
				CountChanged( this, EventArgs.Empty );
		}
		
		/// <summary>
		/// The complete number of lines available
		/// </summary>
		public int Fullsize {
			get { return _fullsize; }
			set {
				OnFullsizeChanging();
				_fullsize = (value > -1) ? value : 0;
				OnFullsizeChanged();
			}
		}
		
		/// <summary>
		/// Occurs when the Fullsize property is about to change.
		/// </summary>
		public event EventHandler FullsizeChanging;
		protected virtual void OnFullsizeChanging()
		{
			if (FullsizeChanging != null)
				FullsizeChanging( this, EventArgs.Empty );
		}
		/// <summary>
		/// Occurs when the Fullsize property has changed.
		/// </summary>
		public event EventHandler FullsizeChanged;
		protected virtual void OnFullsizeChanged()
		{
			if (FullsizeChanged != null)
				FullsizeChanged( this, EventArgs.Empty );
		}

		/// <summary>
		/// The index of the last line to view
		/// </summary>
		public int End {
			// This is one past the last viewed line. Start 10 and Count 5 give 15.
			get { return _start + _count; }
		}
		
		/// <summary>
		/// The line count ratio between viewed/full
		/// </summary>
		public float Ratio {
			get { 
				// Count 25 of 100 gives 0.25. An empty Fullsize gives 1, so IsZoomed is false.
				if( _fullsize != 0 ) return (float)_count / _fullsize;
				return 1;
			}
		}
		
		/// <summary>
		/// Is this viewport not displaying all the lines
		/// </summary>
		public bool IsZoomed {
			get { return Ratio != 1; }
		}
		
		/// <summary>
		/// Double value repesenting ratio of viewed lines/total lines
		/// </summary>
		public double ViewedLinesRatio {
			get { return _viewedLinesRatio; }
			// This is stored apart from Ratio and is never derived from Count.
			set { _viewedLinesRatio = value; }
		}

		#endregion
	}
}
