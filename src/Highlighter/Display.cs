/*
 * Presents a filtered view of a log file. A DisplayToFileMap turns each visible row index into a
 * file line number, and every query, export and clipboard method walks rows 0 up to the map's line
 * count through that map, reading the text from the LogFile. Hidden lines are grouped under string
 * keys in a hashtable, and ReclaimExcluded reactivates a group's lines in the map and then drops
 * the group. UpdateMetaData recomputes the cached totals from the source file, the map and the
 * hashtable, and runs after construction and after a source change.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Windows.Forms;

namespace Highlighter
{
    public class Display
    {
        protected LogFile _srcFile;
        protected int _displayedLines;
        protected int _totalLinesInFile;
        /// <summary>
        /// Sum of the lines held in _excludedSelections. UpdateMetaData rebuilds it, and
        /// ReclaimExcluded decrements it once per reactivated line.
        /// </summary>
        protected int _removedLines;
        /// <summary>
        /// Keys are selection strings, and each value is a LinkedList&lt;LogFileLine&gt; of the
        /// lines hidden under that key, as the casts in ReclaimExcluded and UpdateMetaData require.
        /// </summary>
        protected System.Collections.Hashtable _excludedSelections = new Hashtable();
        protected string _lineFieldDelimiter;

        protected DisplayToFileMap _map;

        private bool _safeToChangeMap = true;

        public Display()
        {
            // With no source file the map starts empty, and UpdateMetaData sets the total line
            // count to 0.
            _map = new DisplayToFileMap();
            UpdateMetaData();

        }

        public Display(LogFile srcFile)
        {
            _srcFile = srcFile;
            // The map is sized to the file's line count and filled as an identity, so row i shows
            // file line i. For example, a 3-line file maps 0 to 0, 1 to 1 and 2 to 2 until lines
            // are hidden.
            _map = new DisplayToFileMap(this._srcFile.LineCount);
            for (int i = 0; i < _srcFile.LineCount; i++)
            {
                _map.SetFileLine(i, i);
            }
            UpdateMetaData();
        }

        public LogFile SourceFile
        {
            get { return _srcFile; }
            set
            {
                _srcFile = value;
                UpdateMetaData();
            }
        }

        public int DisplayedLines
        {
            // Reads the map live rather than the cached _displayedLines, so it reflects hiding or
            // reactivation at once.
            get { return _map.GetNumberOfLines(); }
        }

        public int HiddenLines
        {
            // For example, 100 file lines with 80 mapped rows gives 20. _totalLinesInFile changes
            // only in UpdateMetaData.
            get { return _totalLinesInFile - this.DisplayedLines; }
        }

        public string LineFieldDelimter
        {
            get { return _lineFieldDelimiter; }
            set { _lineFieldDelimiter = value; }
        }

        public DisplayToFileMap Map
        {
            get { return _map; }
            // Replacing the map does not rerun UpdateMetaData.
            set { _map = value; }
        }

        //restores the lines hidden by the matching exclusions
        public int ReclaimExcluded(string excluded, bool searchKeys)
        {

            // Keys to restore are gathered first, so the hashtable is not modified while it is
            // being enumerated. With searchKeys, every key containing excluded as a substring is
            // chosen: excluded "err" selects "error" and "stderr". Otherwise only the exact key is
            // chosen. Returns the number of lines reactivated.
            List<string> actualExcludedBuckets = new List<string>();
            int unhiddenDisplayLines = 0;
            if (searchKeys)
            {
                foreach(object o in _excludedSelections)
                {
                    DictionaryEntry de = (DictionaryEntry)o;
                    if (de.Key.ToString().Contains(excluded))
                    {
                        actualExcludedBuckets.Add(de.Key.ToString());
                    }
                }
            }
            else 
            {
                actualExcludedBuckets.Add(excluded);
            }

            foreach (string key in actualExcludedBuckets)   //excluded == key when !flag
            {
                // The inner scan only confirms that the key is present. Each matching group's
                // lines are reactivated in the map by file line number, and the removed count
                // drops by one per line.
                foreach (object o in _excludedSelections)
                {
                    DictionaryEntry de = (DictionaryEntry)o;
                    if (key.Equals(de.Key))
                    {
                        LinkedList<LogFileLine> lfLines = (LinkedList<LogFileLine>)_excludedSelections[key];
                        foreach (LogFileLine lfl in lfLines)
                        {
                            unhiddenDisplayLines++;
                            _map.ReactivateLine(lfl.LineNumber);
                            _removedLines--;
                        }
                    }
                }
                // Removal happens after the inner enumeration ends. Hashtable.Remove ignores an
                // absent key, so an exact key that matches nothing restores no lines and returns
                // 0.
                _excludedSelections.Remove(key);
            }
            return unhiddenDisplayLines;
        }

        protected List<int> FindLinesWithString(string stringToFind)
        {
            // Returns file line numbers, not row indexes, for the visible rows whose text contains
            // the string. The match is ordinal and case-sensitive.
            List<int> linesWithString = new List<int>();
            int maxDisplayLines = _map.GetNumberOfLines();
            for (int i = 0; i < maxDisplayLines; i++)
            {
                if (SourceFile.GetLine(_map.GetFileLine(i)).Contains(stringToFind))
                {
                    linesWithString.Add(_map.GetFileLine(i));
                }
            }
            return linesWithString;
        }
        protected List<int> FindLinesWithOutString(string stringToFind)
        {
            // Complement of FindLinesWithString over the same visible rows, also returning file
            // line numbers.
            List<int> linesWithOutString = new List<int>();
            int maxDisplayLines = _map.GetNumberOfLines();
            for (int i = 0; i < maxDisplayLines; i++)
            {
                if (!SourceFile.GetLine(_map.GetFileLine(i)).Contains(stringToFind))
                {
                    linesWithOutString.Add(_map.GetFileLine(i));
                }
            }


            return linesWithOutString;
        }

        protected void UpdateMetaData()
        {
            // A null source counts as zero lines. The removed count is rebuilt from scratch by
            // summing every excluded group.
            _totalLinesInFile = (_srcFile == null) ? 0 : _srcFile.LineCount;
            _displayedLines = _map.GetNumberOfLines();

            //removedLines
            _removedLines = 0;
            foreach (LinkedList<LogFileLine> excluded in _excludedSelections.Values)
            {
                _removedLines += excluded.Count;
            }

        }

        public string DisplayBufferLine(int idx)
        {
            int fileLine = _map.GetFileLine(idx);
            // The map returns -2 for a row with no file line. Returning null lets callers tell
            // that case apart from an empty line.
            if (fileLine == -2)
            {
                return null;
            }
            return _srcFile.GetLine(fileLine);
        }

        public int getFieldWeAreIn(Line line, int selectionStart, string fieldDelim)
        {
            // Returns the zero-based index of the field that holds selectionStart, or 0 when
            // LogFile.LogToStringArray yields null.
            int field = 0; //current field
            int soFar = 0; //total the number of characters we have gone through on each run
            string[] fields = null; //an array representing the line
            string l = line.Text;

            fields = LogFile.LogToStringArray(l, selectionStart, fieldDelim);
            if (fields == null) return 0;

            //take spaces into account
            if (selectionStart + fieldDelim.Length <= l.Length && line.Text.Substring(selectionStart, fieldDelim.Length).Equals(fieldDelim))
            {
                // When the selection sits on a delimiter, it moves one character right so it
                // counts toward the following field. The length check before it keeps Substring in
                // range. For example, in "a,bb,c" a selection at 1 becomes 2, which lands in field
                // 1.
                selectionStart++;
            }


            if (fields.Length > field)
            {
                foreach (string s in fields)
                {
                    // Each field advances soFar by its length plus one delimiter character, and
                    // field counts the fields that end at or before selectionStart. With fields a,
                    // bb, c and selectionStart 3, soFar becomes 2 (field 1), then 5, then 7, so
                    // the result is 1.
                    soFar += s.Length + 1;
                    if (soFar <= selectionStart)
                    {
                        field++;
                    }

                }
            }
            return field;
        }

        public Dictionary<string, int> GetUniqueFieldValues(string fieldDelim, int fieldWeAreIn)
        {
            Dictionary<string, int> uniqueStringCode = new Dictionary<string, int>();
            int maxDisplayLines = _map.GetNumberOfLines();
            for (int i = 0; i < maxDisplayLines; i++)
            {
                // Split treats every character of fieldDelim as a separator, and rows with too few
                // fields are skipped. The result maps each value in that column to the number of
                // visible rows carrying it.
                string[] lineSet = SourceFile.GetLine(_map.GetFileLine(i)).Split(fieldDelim.ToCharArray());
                if (lineSet.Length > fieldWeAreIn)
                {
                    if (uniqueStringCode.ContainsKey(lineSet[fieldWeAreIn]))
                    {
                        uniqueStringCode[lineSet[fieldWeAreIn]]++;
                    }
                    else
                    {
                        uniqueStringCode.Add(lineSet[fieldWeAreIn], 1);
                    }
                }
            }
            return uniqueStringCode;
        }

        public bool SaveToFile(string fileName)
        {
            // An empty name returns false without touching the file system. Any exception while
            // writing is caught and also yields false, and the message box appears only after the
            // writer has closed.
            if (fileName.Length > 0)
            {
                try
                {
                    int numLines = _map.GetNumberOfLines();
                    using (StreamWriter sWriter = new StreamWriter(fileName))
                    {
                        for (int i = 0; i < numLines; i++)
                        {
                            sWriter.WriteLine(_srcFile.GetLine(_map.GetFileLine(i)));
                        }
                    }
                    MessageBox.Show(numLines + " lines saved", "Complete");
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        public void SendActiveLinesToClipboard()
        {
            int size = _map.GetNumberOfLines();
            string sendThis = "";
            for (int i = 0; i < size; i++)
            {
                // Every visible row, including the last, ends with CRLF.
                sendThis += _srcFile.GetLine(_map.GetFileLine(i)) + "\r\n";
                
            }
            // Clipboard.SetText rejects an empty string, so nothing is sent when no rows are
            // visible.
            if (sendThis.Length > 0)
            {
                Clipboard.SetText(sendThis);
            }
        }


        /// <summary>
        /// Only stores the flag; no method here reads it.
        /// </summary>
        public bool SafeToChangeMap
        {
            get { return _safeToChangeMap; }
            set { _safeToChangeMap = value; }
        }

    }
}
