using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Threading;
using Sollenex;
using ZentaDor;
using System.ComponentModel;

namespace Highlighter
{
    /// <summary>
    /// This class implements highlighting that can exists on the display.
    /// </summary>
    public class HighlightDisplay : Display
    {
        private Mutex mux = new Mutex();
        public delegate void HighlightsChangedHandler();
        private List<HighlightInformation> _hilightedStrings;

        // flags when the highlighted strings have changed
        public event HighlightsChangedHandler HighlightsChanged = delegate { };

        public HighlightDisplay() 
        {
            _hilightedStrings = new List<HighlightInformation>();
        }

        /// <summary>
        /// Construct an instance of this object.
        /// </summary>
        /// <param name="srcFile">A LogFile that can provide the underlying file to this object</param>
        public HighlightDisplay(LogFile srcFile) : base (srcFile)
        {
            _hilightedStrings = new List<HighlightInformation>();
        }

        /// <summary>
        /// A collection of highlights that can be iterated through 
        /// </summary>
        public List<HighlightInformation> HighlightedStrings
        {
            get { return _hilightedStrings; }
        }

        /// <summary>
        /// Number of highlighted locations
        /// </summary>
        public int HighlightCount
        {
            // Sums word hits; exclusion and field highlights only count line hits, so they add
            // nothing here.
            get 
            {
                mux.WaitOne();
                int totalHL = 0;
                foreach (HighlightInformation hinfo in _hilightedStrings)
                {
                    totalHL +=  hinfo.NumberOfWordHits;
                }
                mux.ReleaseMutex();
                return totalHL;
            }
        }

        /// <summary>
        /// Highlights the given selection
        /// </summary>
        /// <param name="hInfoIn">The object with all of the information to create
        /// a highlight action</param>
        /// <returns>The HighlightInfo object that was used to do the highlighting</returns>
        public HighlightInformation HighlightSelected(HighlightInformation hInfoIn)
        {
            // Runs with no BackgroundWorker, so there is no progress or cancellation. Returns null
            // when an identical highlight already exists.
            return HighlightSelected(hInfoIn.Term, hInfoIn.SearchType, hInfoIn.HighlightType, hInfoIn.Hg.Color, null);
        }

        /// <summary>
        /// Performs the highlight without adding the raw text to the end of the line.  This should
        /// work better and allow the highlighter to remove highlights.
        /// </summary>
        /// <param name="stringToHighlight">The string to highlight</param>
        /// <param name="searchType">How to search</param>
        /// <param name="highlightType">What to do with the highlight</param>
        /// <param name="colorToUse">The color of the highlight</param>
        /// <returns>The HighlightInfo object</returns>
        public HighlightInformation HighlightSelected(string stringToHighlight, HighlightInformation.SearchTypeEnum searchType, HighlightInformation.HighlightTypeEnum highlightType, Color colorToUse, BackgroundWorker bw)
        {
            mux.WaitOne();
            // The mutex is already held here; HinfoListHas takes it again, which a Mutex allows
            // for its owning thread, and releases only its own acquisition.
            if (HinfoListHas(stringToHighlight, searchType, highlightType))
            {   
                mux.ReleaseMutex();
                return null;
            }


            // if the stringToHighlight already exists in the list, don't add it, just return null
            HighlightInformation hInfo = new HighlightInformation(stringToHighlight, colorToUse, searchType, highlightType);
            int index = 0;
            int sidx = 0;
            StringComparison comparison = StringComparison.CurrentCulture;
            RegexOptions ro = RegexOptions.None;
            if (searchType == HighlightInformation.SearchTypeEnum.RegexCaseInsensitive || searchType == HighlightInformation.SearchTypeEnum.RegexCaseSensitive)
            {
                if (searchType == HighlightInformation.SearchTypeEnum.RegexCaseSensitive)
                {
                    ro = RegexOptions.Compiled;
                }
                else if (searchType == HighlightInformation.SearchTypeEnum.RegexCaseInsensitive)
                {
                    ro = RegexOptions.IgnoreCase | RegexOptions.Compiled;
                }
                Regex pattern;
                try
                {
                    pattern = new Regex(stringToHighlight, ro);
                }
                catch (ArgumentException)
                {
                    // Released before rethrowing an invalid pattern, or this thread would keep
                    // owning the mutex.
                    mux.ReleaseMutex();
                    throw;
                }
                for (int q = 0; q < _srcFile.LineCount; q++)
                {
                    if (q % 100 == 0 && bw != null)
                    {
                        if (bw.CancellationPending)
                        {
                            mux.ReleaseMutex();
                            return null;
                        }
                        bw.ReportProgress((int)(((float)q / _srcFile.LineCount) * 100.0f), sidx);
                    }
                    string bufis = _srcFile.GetLine(q);
                    foreach (Match m in pattern.Matches(bufis))
                    {
                        hInfo.NumberOfWordHits++;
                        hInfo.Hg.Map.Add(q, new HilightInfo(m.Index, m.Length));
                        // Each LinesWithHits entry matches one LineHighlights increment, and
                        // RemoveHinfo decrements once per entry. Regex hits add both once per
                        // match; plain-text hits add both once per line.
                        _srcFile.LineHighlights[q].Highlights++;
                        sidx++;
                        hInfo.LinesWithHits.Add(q);
                    }
                }
            }
            else
            {
                if (searchType == HighlightInformation.SearchTypeEnum.CaseSensitive)
                {
                    comparison = StringComparison.Ordinal;
                }
                else if (searchType == HighlightInformation.SearchTypeEnum.CaseInsensitive)
                {
                    comparison = StringComparison.OrdinalIgnoreCase;
                }
                for (int q = 0; q < _srcFile.LineCount; q++)
                {
                    if (q % 100 == 0 && bw != null)
                    {
                        if (bw.CancellationPending)
                        {
                            mux.ReleaseMutex();
                            return null;
                        }
                        bw.ReportProgress((int)(((float)q / _srcFile.LineCount) * 100.0f), sidx);
                    }
                    string bufis = _srcFile.GetLine(q);
                    index = bufis.IndexOf(stringToHighlight, index, comparison);
                    if (index >= 0)
                    {
                        // at least one hit here, add the line highlights
                        hInfo.NumberOfLineHits++;
                        _srcFile.LineHighlights[q].Highlights++;
                        hInfo.LinesWithHits.Add(q);
                    }
                    while (index >= 0)
                    {
                        sidx++;
                        // add the line highlights
                        hInfo.NumberOfWordHits++;
                        hInfo.Hg.Map.Add(q, new HilightInfo(index, stringToHighlight.Length));

                        // Advancing by one rather than by the term length counts overlapping hits:
                        // "aa" in "aaa" is found at 0 and 1.
                        index += 1;

                        index = bufis.IndexOf(stringToHighlight, index, comparison);
                    }
                    // IndexOf resumes from index, so it must go back to 0 before the next line.
                    index = 0;
                }
            }
            _hilightedStrings.Add(hInfo);
            mux.ReleaseMutex();
            // The event is raised after the mutex is released so handlers can take it. It is
            // skipped when nothing matched, though the highlight is still added.
            if (sidx > 0)
            {
                HighlightsChanged();
            }
            return hInfo;
        }

        /// <summary>
        /// Removes a highlight from the underlying buffer
        /// </summary>
        /// <param name="termIn">A highlighted term</param>
        /// <param name="searchType">The search type that matches the term</param>
        /// <param name="highlightType">The highlight type that matches the term</param>
        public void RemoveHighlight(string termIn, HighlightInformation.SearchTypeEnum searchType, HighlightInformation.HighlightTypeEnum highlightType)
        {
            mux.WaitOne();
            // HinfoListGet gives null when nothing matches; Remove then removes nothing, yet the
            // event is still raised.
            _hilightedStrings.Remove(HinfoListGet(termIn, searchType, highlightType));
            mux.ReleaseMutex();
            HighlightsChanged();
        }

        /// <summary>
        /// Hides all lines that contain the given string to exclude.
        /// </summary>
        /// <param name="stringToExclude">The string to use as an exclusion</param>
        /// <param name="searchType">The search type for the exclusion</param>
        /// <param name="colorToUse">The color to use for teh highlight.  Really begs the question as to offer this or not.</param>
        public int HighlightExclude(string stringToExclude, HighlightInformation.SearchTypeEnum searchType, HighlightInformation.HighlightTypeEnum highlightType, Color colorToUse, BackgroundWorker bw)
        {
            mux.WaitOne();
            HighlightInformation hInfo = new HighlightInformation(stringToExclude, colorToUse, searchType, highlightType);
            List<int> linesExcluded = new List<int>();
            int index = 0;
            int sidx = 0;
            // The scan walks visible rows; q is a row index and GetFileLine maps it to the file
            // line that highlights and exclusions are keyed by.
            int numLines = _map.GetNumberOfLines();
            for (int q = 0; q < numLines; q++)
            {
                if (bw != null && bw.CancellationPending)
                {
                    mux.ReleaseMutex();
                    // Cancelling returns 0 before any line is deactivated or the highlight is
                    // recorded.
                    return 0;
                }
                if (q % 100 == 0 && bw != null)
                    bw.ReportProgress((int)(((float)q / numLines) * 100.0f), sidx);
                string bufis = _srcFile.GetLine(_map.GetFileLine(q));
                StringComparison sc = StringComparison.CurrentCulture;
                // Any search type other than CaseSensitive, regex types included, is matched as an
                // ordinal case-insensitive substring.
                if (searchType == HighlightInformation.SearchTypeEnum.CaseSensitive)
                    sc = StringComparison.Ordinal;
                else
                    sc = StringComparison.OrdinalIgnoreCase;
                index = bufis.IndexOf(stringToExclude, sc);
                if (index >= 0)
                {
                    // An exclusion covers the whole line, from 0 to its length.
                    hInfo.Hg.Map.Add(_map.GetFileLine(q), new HilightInfo(0, bufis.Length));
                    linesExcluded.Add(_map.GetFileLine(q));
                    hInfo.NumberOfLineHits++;
                    _removedLines++;
                    sidx++;
                }
            }
            hInfo.LinesWithHits = linesExcluded;
            // deactivate the lines that are being removed
            _map.DeactivateLines(linesExcluded);
            _hilightedStrings.Add(hInfo);
            mux.ReleaseMutex();
            if (sidx > 0)
            {
                HighlightsChanged();
            }
            return linesExcluded.Count;
        }

        public int ShowOnly(string inclusion, BackgroundWorker bw)
        {
            // HighlightInclude first drops any earlier Only highlight and reactivates its lines,
            // so one show-only filter is active at a time.
            HighlightInformation hInfo = HighlightInclude(inclusion, HighlightInformation.SearchTypeEnum.CaseSensitive, HighlightInformation.HighlightTypeEnum.Only, Color.Green);
            List<int> linesExcluded = new List<int>();
            int numLines = _map.GetNumberOfLines();
            int sidx = 0;
            for (int q = 0; q < numLines; q++)
            {
                if (bw != null && bw.CancellationPending)
                {
                    return 0;
                }
                if (q % 100 == 0 && bw != null)
                {
                    bw.ReportProgress((int)(((float)q / numLines) * 100.0f), sidx);
                }
                string bufis = _srcFile.GetLine(_map.GetFileLine(q));
                //No ignore case search found in file to do this
                if (!bufis.ToLower().Contains(inclusion.ToLower()))
                {
                    linesExcluded.Add(_map.GetFileLine(q));
                    sidx++;
                }
            }
            // For an Only highlight LinesWithHits holds the hidden lines, which is what
            // RestoreOnlyInclude and HighlightInclude reactivate.
            hInfo.LinesWithHits = linesExcluded;
            _removedLines = linesExcluded.Count;
            _map.DeactivateLines(linesExcluded);
            return linesExcluded.Count;
        }

        public void RestoreOnlyInclude()
        {
            mux.WaitOne();
            // Matches are collected first because removing from a List while enumerating it throws
            // InvalidOperationException.
            List<HighlightInformation> removeList = new List<HighlightInformation>();
            foreach (HighlightInformation hinfo in _hilightedStrings)
            {
                if (hinfo.HighlightType == HighlightInformation.HighlightTypeEnum.Only)
                {
                    _map.ReactivateLines(hinfo.LinesWithHits);
                    removeList.Add(hinfo);
                }
            }
            foreach (HighlightInformation hi in removeList)
            {
                _hilightedStrings.Remove(hi);
            }
            mux.ReleaseMutex();
            if (removeList.Count > 0)
                HighlightsChanged();
        }

        public void ReactivateLines(List<int> lineList)
        {
            // _removedLines drops once per listed entry, duplicates included.
            foreach (int idx in lineList)
            {
                _removedLines--;
            }
            _map.ReactivateLines(lineList);
        }

        /// <summary>
        /// Highlight all strings that contain the given string to include.
        /// </summary>
        /// <param name="stringToInclude">The string to use as an inclusion</param>
        /// <param name="searchType">The search type for the inclusion</param>
        /// <param name="colorToUse">The color to use for teh highlight.  Really begs the question as to offer this or not.</param>
        public HighlightInformation HighlightInclude(string stringToInclude, HighlightInformation.SearchTypeEnum searchType, HighlightInformation.HighlightTypeEnum highlightType, Color colorToUse)
        {
            mux.WaitOne();
            string bufis;

            int numLines = 0;
            // ToList iterates a copy, so entries can be removed from the original inside the loop.
            foreach (HighlightInformation hInfo in _hilightedStrings.ToList())
            {
                if (hInfo.HighlightType == HighlightInformation.HighlightTypeEnum.Only)
                {
                    _map.ReactivateLines(hInfo.LinesWithHits);
                    _hilightedStrings.Remove(hInfo);
                }
            }
            HighlightInformation hInfoAdd = new HighlightInformation(stringToInclude, colorToUse, searchType, highlightType);

            for (int q = 0; q < _map.GetNumberOfLines(); q++)
            {
                bufis = _srcFile.GetLine(_map.GetFileLine(q));
                // String.IndexOf(string) is a case-sensitive, culture-sensitive match, whatever
                // searchType is passed.
                if (bufis.IndexOf(stringToInclude) >= 0)
                {
                    hInfoAdd.Hg.Map.Add(_srcFile.Lines[_map.GetFileLine(q)].LineNumber, new HilightInfo(0, bufis.Length));
                    numLines++;
                }
            }
            _hilightedStrings.Add(hInfoAdd);
            mux.ReleaseMutex();
            if (numLines > 0)
                HighlightsChanged();
            return hInfoAdd;
        }




        /// <summary>
        /// Makes an attempt to highlight all lines as specific fields.
        /// </summary>
        public int PerformUniqueHighlightOnField(string delim, int curField, BackgroundWorker bw)
        {
            mux.WaitOne();
            int numLines = 0;
            Random rand = new Random((int)DateTime.Now.Ticks);
            string bufis;
            string last = "";
            // Alpha is forced to 255 so every field color is opaque; each new value offsets this
            // base by another random amount.
            Color randomColor = Color.FromArgb(255, Color.FromArgb(rand.Next(0, int.MaxValue / 3)  % int.MaxValue));
            HighlightInformation hInfo;
            for (int q = 0; q < _srcFile.LineCount; q++)
            {
                if (bw != null && bw.CancellationPending)
                {
                    // On cancel, highlights added so far stay in the list and the count so far is
                    // returned.
                    mux.ReleaseMutex();
                    return numLines;
                }
                if (q % 100 == 0 && bw != null)
                    bw.ReportProgress((int)(((float)q / _srcFile.LineCount) * 100.0f), numLines);
                bufis = _srcFile.GetLine(q);
                string[] tok = LogFile.LogToStringArray(bufis, 0, delim);
                // Apache tokens alternate between a value and the text separating it, so field n
                // sits at tok[2n].
                if (_srcFile.FileType == LogFileType.ApacheLog)
                    curField *= 2;
                if (tok != null && tok.Length > curField)
                {
                    last = tok[curField];
                    // One highlight per distinct field value; a repeated value reuses it and only
                    // adds another map entry.
                    if (!HinfoListHas(last, HighlightInformation.SearchTypeEnum.CaseSensitive, HighlightInformation.HighlightTypeEnum.Field))
                    {
                        Color c2 = Color.FromArgb(255, Color.FromArgb(randomColor.ToArgb() + (rand.Next(0, int.MaxValue / 3) % int.MaxValue)));
                        hInfo = new HighlightInformation(last, c2, HighlightInformation.SearchTypeEnum.CaseSensitive, HighlightInformation.HighlightTypeEnum.Field);
                        _hilightedStrings.Add(hInfo);
                        // numLines counts distinct values newly added, not lines, and is the
                        // return value.
                        numLines++;
                    }
                    else
                    {
                        hInfo = HinfoListGet(last, HighlightInformation.SearchTypeEnum.CaseSensitive, HighlightInformation.HighlightTypeEnum.Field);
                    }
                    RecordConstraints outCons = new RecordConstraints();
                    if (tok != null)
                    {
                        int index = 0;
                        for (int jq = 0; jq < tok.Length; jq++)
                        {
                            // Each constraint is a field's start and length in the line. For CSV
                            // "ab,cde,f" they are (0,2), (3,3), (7,1); for Apache each value and
                            // separator pair yields one constraint.
                            outCons.Add(new RecordConstraint(index, tok[jq].Length));
                            index += tok[jq].Length;
                            if (_srcFile.FileType == LogFileType.UserDefined || _srcFile.FileType == LogFileType.CSV || _srcFile.FileType == LogFileType.TSV)
                                index += delim.Length;
                            else
                            {
                                index += tok[jq + 1].Length;
                                jq++;
                            }
                        }
                    }
                    if (_srcFile.FileType == LogFileType.ApacheLog)
                    {
                        curField /= 2;
                        if (curField == 1)
                            curField = 0;
                    }

                    hInfo.Hg.Map.Add(_srcFile.GetLineNumber(q), new HilightInfo(outCons[curField].Start, outCons[curField].Length));
                    hInfo.NumberOfLineHits++;
                    last = "";
                }
                else if (_srcFile.FileType == LogFileType.ApacheLog)
                    curField /= 2;
            }
            mux.ReleaseMutex();
            if (numLines > 0)
            {
                HighlightsChanged();
            }
            return numLines;
        }

        /// <summary>
        /// Clears all of the highlights.
        /// </summary>
        public void ClearHighlights()
        {
            mux.WaitOne();
            List<HighlightInformation> removeThese = new List<HighlightInformation>();
            foreach (HighlightInformation hi in _hilightedStrings)
            {
                // Remove and Only highlights are kept because they decide which lines are hidden.
                // Counts on affected lines are set to zero rather than decremented.
                if (hi.HighlightType != HighlightInformation.HighlightTypeEnum.Remove && hi.HighlightType != HighlightInformation.HighlightTypeEnum.Only)
                {
                    // cleat all of the line stuff
                    foreach (int idx in hi.LinesWithHits)
                    {
                        _srcFile.LineHighlights[idx].Highlights = 0;
                    }
                    removeThese.Add(hi);
                }
            }
            foreach (HighlightInformation hiq in removeThese)
            {
                _hilightedStrings.Remove(hiq);
            }
            mux.ReleaseMutex();
            if (removeThese.Count > 0)
                HighlightsChanged();
        }

        /// <summary>
        /// Clears all of the field highlights.
        /// These highlights are used for column selection, so there is no way to remove just one
        /// </summary>
        public void ClearAllFieldHighlights()
        {
            mux.WaitOne();
            List<HighlightInformation> removeThese = new List<HighlightInformation>();
            foreach (HighlightInformation hinfo in _hilightedStrings)
            {
                if (hinfo.HighlightType == HighlightInformation.HighlightTypeEnum.Field)
                {
                    removeThese.Add(hinfo);
                }
            }
            foreach (HighlightInformation hi in removeThese)
            {
                _hilightedStrings.Remove(hi);
            }
            mux.ReleaseMutex();
            if (removeThese.Count > 0)
                HighlightsChanged();
        }
        #region Highlight List Accessors

        /// <summary>
        /// Checks for a certain set of highlight parameters
        /// </summary>
        /// <param name="termIn">Term to highlight in the column selection</param>
        /// <param name="searchTypeIn">search type</param>
        /// <param name="hilightTypeIn">highlight type</param>
        /// <returns>True if the _hilightedStrings container has the specified
        /// type of highlight.</returns>
        public bool HinfoListHas (string termIn, HighlightInformation.SearchTypeEnum searchTypeIn, HighlightInformation.HighlightTypeEnum hilightTypeIn)
        {
            mux.WaitOne();
            foreach (HighlightInformation hInfo in _hilightedStrings)
            {
                // Terms are compared with ordinal Equals; the same term with a different search or
                // highlight type is a separate entry.
                if (hInfo.Term.Equals(termIn) && hInfo.SearchType == searchTypeIn && hInfo.HighlightType == hilightTypeIn)
                {
                    mux.ReleaseMutex();
                    return true;
                }
            }
            mux.ReleaseMutex();
            return false;
         }

        /// <summary>
        /// Returns the matching highlight in the _hilightedStrings container
        /// </summary>
        /// <param name="termIn">Term to highlight in the column selection</param>
        /// <param name="searchTypeIn">search type</param>
        /// <param name="hilightTypeIn">highlight type</param>
        /// <returns>The highlight</returns>
        public HighlightInformation HinfoListGet(string termIn, HighlightInformation.SearchTypeEnum searchTypeIn, HighlightInformation.HighlightTypeEnum hilightTypeIn)
        {
            mux.WaitOne();
            foreach (HighlightInformation hInfo in _hilightedStrings)
            {
                if (hInfo.Term.Equals(termIn) && hInfo.SearchType == searchTypeIn && hInfo.HighlightType == hilightTypeIn)
                {
                    mux.ReleaseMutex();
                    return hInfo;
                }
            }
            mux.ReleaseMutex();
            return null;
        }

        /// <summary>
        /// Returns the matching highlight in the _hilightedStrings container
        /// </summary>
        /// <param name="hInfoIn">The highlight whose term, search type and highlight type are matched</param>
        /// <returns>The highlight</returns>
        public HighlightInformation HinfoListGet(HighlightInformation hInfoIn)
        {
            return HinfoListGet(hInfoIn.Term, hInfoIn.SearchType, hInfoIn.HighlightType);
        }

        /// <summary>
        /// Removed the highlight from the collection
        /// </summary>
        /// <param name="hInfoIn">The Highlight object to remove</param>
        /// <returns>T was found and removed, F was not found</returns>
        public bool RemoveHinfo(HighlightInformation hInfoIn)
        {
            mux.WaitOne();
            foreach (HighlightInformation h in _hilightedStrings)
            {
                if (h.Term.Equals(hInfoIn.Term) && h.SearchType == hInfoIn.SearchType && h.HighlightType == hInfoIn.HighlightType)
                {
                    // Exclusions never incremented LineHighlights, so they are skipped here and
                    // their hidden lines are reactivated instead.
                    if (h.HighlightType != HighlightInformation.HighlightTypeEnum.Remove)
                    {
                        // cleat all of the line stuff
                        foreach (int idx in h.LinesWithHits)
                        {
                            _srcFile.LineHighlights[idx].Highlights--;
                        }
                    }
                    // Removing inside the foreach works only because the method returns before the
                    // enumerator advances again.
                    _hilightedStrings.Remove(h);
                    if (hInfoIn.HighlightType == HighlightInformation.HighlightTypeEnum.Remove)
                    {
                        ReactivateLines(h.LinesWithHits);
                    }
                    // Released before raising the event, as in the other mutators.
                    mux.ReleaseMutex();
                    HighlightsChanged();
                    return true;
                }
            }
            mux.ReleaseMutex();
            return false;
        }

        #endregion

        
        public void SendHighlightedLinesToClipboard()
        {
            List<int> lines = new List<int>();
            string add = "";
            // Only plain highlights are copied. A line hit several times is listed once, and lines
            // come out in file order.
            foreach (HighlightInformation hi in _hilightedStrings)
            {
                if (hi.HighlightType == HighlightInformation.HighlightTypeEnum.Highlight)
                    foreach (int i in hi.LinesWithHits)
                    if (!lines.Contains(i))
                        lines.Add(i);
            }
            lines.Sort();
            foreach (int i in lines)
            {
                add += _srcFile.GetLine(i) + "\r\n";
            }
            // Clipboard.SetText throws on an empty string, so nothing is copied when no line
            // qualified.
            if (add.Length > 0)
                Clipboard.SetText(add);
        }

        /// <summary>
        /// Checks to see if the underlying "buffer" contains the specified string
        /// </summary>
        /// <param name="delimiter">The string to check for in the buffer</param>
        /// <returns>T if the delimiter is found, F if not</returns>
        public bool ContainsString(string delimiter)
        {
            // Scans every file line, hidden ones included, with a case-sensitive culture-sensitive
            // IndexOf.
            for (int q = 0; q < _srcFile.LineCount; q++)
            {
                if (_srcFile.GetLine(q).IndexOf(delimiter) >= 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// HighlightedStrings hands out the live list without locking; code walking it while
        /// another thread may change it needs to hold this mutex.
        /// </summary>
        public Mutex HighlightsMutex
        {
            get    { return mux; }
            set { mux = value; }
        }

    }

    
}
