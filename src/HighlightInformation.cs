/*
 * Holds one search term together with how it is matched, how it is highlighted, and the counts and
 * line numbers of its hits. The highlight color has no field of its own: it lives on the contained
 * group object, so Color and Hg share that state.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Highlighter
{
	/// <summary>
	/// Represents a searched term highlight.
	/// </summary>
	public class HighlightInformation
	{
		public enum HighlightTypeEnum{Field, Remove, Highlight, Only}
		public enum SearchTypeEnum{CaseInsensitive, CaseSensitive, RegexCaseInsensitive, RegexCaseSensitive}

		#region Member Variables
		SearchTypeEnum _searchType;
		string _term;
		HighlightTypeEnum _highlightType;
		int _numberOfWordHits;
		int _numberOfLineHits;
		Sollenex.HilightGroup _hg;
		List<int> _linesWithHits;
		#endregion

		#region Constructors
		/// <summary>
		/// Empty constructor.
		/// </summary>
		public HighlightInformation()
		{
			// _highlightType is not assigned here, so it keeps the enum default of Field.
			_searchType = SearchTypeEnum.CaseInsensitive;
			_numberOfWordHits = 0;
			_numberOfLineHits = 0;
			_term = "";
			_hg = new Sollenex.HilightGroup();
			_linesWithHits = new List<int>();
		}

		/// <summary>
		/// The actual constructor added onto this code file.
		/// </summary>
		public HighlightInformation(string termIn, Color colorIn, SearchTypeEnum searchTypeIn, HighlightTypeEnum hilightTypeIn)
		{
			_searchType = searchTypeIn;
			_term = termIn;
			_highlightType = hilightTypeIn;
			_numberOfWordHits = 0;
			_numberOfLineHits = 0;
			_hg = new Sollenex.HilightGroup();
            // The color is stored on the new group, which is where the Color property reads it
            // back from.
            _hg.Color = colorIn;
			_linesWithHits = new List<int>();
		}
		#endregion

		#region Properties
		public int NumberOfWordHits
		{
			get { return _numberOfWordHits; }
			set { _numberOfWordHits = value; }
		}

		public int NumberOfLineHits
		{
			get { return _numberOfLineHits; }
			set { _numberOfLineHits = value; }
		}

		public Color Color
		{
			get { return _hg.Color; }
			set { _hg.Color = value; }
		}

		public SearchTypeEnum SearchType
		{
			get { return _searchType; }
			set { _searchType = value; }
		}

		public HighlightTypeEnum HighlightType
		{
			get { return _highlightType; }
			set { _highlightType = value; }
		}

		public string Term
		{
			get { return _term; }
			set { _term = value; }
		}

		/// <summary>
		/// Assigning a new group also changes the value that Color returns.
		/// </summary>
		public Sollenex.HilightGroup Hg
		{
			get { return _hg; }
			set { _hg = value; }
		}

		/// <summary>
		/// The getter returns the live list, so changes made through it are seen by this object;
		/// the setter replaces the whole list.
		/// </summary>
		public List<int> LinesWithHits
		{
			get { return _linesWithHits; }
			set { _linesWithHits = value; }
		}
		#endregion
	}
}
