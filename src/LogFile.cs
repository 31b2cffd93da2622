using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;

namespace Highlighter
{
    #region Delegates and Enumerations
    public delegate void DateTimeFieldsParsedHandler(object sender, EventArgs e);
    /// <summary>
    /// Supported LogFile Types
    /// </summary>
    public enum LogFileType
    {
        UserDefined,
        CSV,
        TSV,
        ApacheLog
    }

    /// <summary>
    /// Plot scale types.
    /// </summary>
    public enum PlotScale
    {
        Linear,
        Logrithmic
    }
    #endregion

    /// <summary>
    /// LogFile class
    /// </summary>
    public class LogFile : File
    {

        #region Protected Variables
        protected string _delimiter;
        protected int _dateField;
        protected int _timeField;
        protected DateTime _oldestEvent;
        protected DateTime _newestEvent;
        protected List<LogFileLine> _lines;
        private LogFileType _fileType;
        #endregion

        #region Properties
        protected BinaryReader _br;
        protected FileStream _fs;
        protected BufferedStream _buf;
        private Mutex fileReadMut = new Mutex();
        private bool _readFromStream;
        private bool stopThread;
        #endregion

        #region Event Handlers
        /// <summary>
        /// Occurs when the date/time field has been recognized.
        /// </summary>
        public event DateTimeFieldsParsedHandler EventDateTimeFieldsParsed;
        #endregion

        #region Constructors
        /// <summary>
        /// Empty Constructor.
        /// </summary>
        public LogFile()
        {
            _lines = new List<LogFileLine>();
            _delimiter = "";
            _dateField = -1;
            _timeField = -1;
            _oldestEvent = new DateTime();
            _newestEvent = new DateTime();
        }

        /// <summary>
        /// Open logfile from file and parse lines.
        /// </summary>
        /// <param name="fileName">Fullpath to file name to open.</param>
        /// <param name="bw">The backgroundWorker object in which to perform the work inside.</param>
        public LogFile(string fileName, BackgroundWorker bw)
        {
            _lines = new List<LogFileLine>();
            _delimiter = "";
            _dateField = -1;
            _timeField = -1;
            _lineCount = 0;
            _fileName = fileName;
            _oldestEvent = new DateTime();
            _newestEvent = new DateTime();
            _readFromStream = false;

            try
            {
                if (fileName != null)
                {
                    byte[] buffer = new byte[4096];
                    int n;
                    bool lastWasNewline = false;
                    long lastLongOffset = 0;
                    bool reachedEnd = false;

                    _fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    _buf = new BufferedStream(_fs, 32768);
                    LogFileLine tempRec;
                    StringBuilder lineSofarOnCrossBoundary = new StringBuilder();
                    int dotIndex = 0;
                    int lineStart = 0;
                    long cumOffset = 0;
                    int charCountLine = 0;
                    int charCountInt = 0;
                    string text;
                    FileInfo fi = new FileInfo(fileName);
                    MD5CryptoServiceProvider hashThing = new MD5CryptoServiceProvider();
                    hashThing.Initialize();

                    while (!stopThread && cumOffset < _fs.Length)
                    {
                        charCountInt = _buf.Read(buffer, 0, buffer.Length);
                        if (charCountInt < buffer.Length)
                        {
                            reachedEnd = true;
                        }
                        hashThing.TransformBlock(buffer, 0, charCountInt, buffer, 0);
                        text = Encoding.ASCII.GetString(buffer);
                        text = text.Substring(0, charCountInt);
                        lineStart = 0;

                        if (text.IndexOf('\n') != -1)
                        {
                            while ((n = text.IndexOf('\n', lineStart)) != -1 && lineStart < charCountInt)
                            {
                                if (n != -1)
                                {
                                    tempRec = new LogFileLine();
                                    tempRec.Offset = lastLongOffset;
                                    if ((n != 0 && buffer[Math.Max(0, n - 1)] == 13) || lastWasNewline)
                                    {
                                        charCountLine += n - lineStart - 1;
                                        cumOffset += 2;
                                        lineSofarOnCrossBoundary.Append(text.Substring(lineStart, Math.Max(0, n - lineStart - 1)));
                                        if (lastWasNewline)
                                            lastWasNewline = false;
                                    }
                                    else
                                    {
                                        charCountLine += n - lineStart;
                                        cumOffset++;
                                        lineSofarOnCrossBoundary.Append(text.Substring(lineStart, Math.Max(0, n - lineStart)));
                                    }

                                    tempRec.CharCount = charCountLine;
                                    tempRec.FirstNonWhiteSpace = firstNonWhitespace(lineSofarOnCrossBoundary.ToString());
                                    tempRec.LastNonWhiteSpace = lastNonWhitespace(lineSofarOnCrossBoundary.ToString());
                                    tempRec.LineNumber = _lineCount;
                                    tempRec.Text = null;
                                    _lines.Add(tempRec);
                                    if (charCountLine > _longestLine.CharCount)
                                    {
                                        _longestLine.CharCount = charCountLine;
                                        _longestLine.LineNumber = _lineCount;
                                    }

                                    _lineCount++;
                                    cumOffset += charCountLine;
                                    charCountLine = 0;
                                    lastLongOffset = cumOffset;
                                    lineStart = n + 1;
                                    lineSofarOnCrossBoundary.Length = 0;
                                }
                                else
                                {
                                    lineSofarOnCrossBoundary.Append(text);
                                }
                            }
                            if (reachedEnd)
                            {
                                tempRec = new LogFileLine();
                                tempRec.Offset = lastLongOffset;

                                charCountLine += charCountInt - lineStart;
                                lineSofarOnCrossBoundary.Append(text.Substring(lineStart, Math.Max(0, charCountInt - lineStart)));

                                tempRec.CharCount = charCountLine;
                                tempRec.FirstNonWhiteSpace = firstNonWhitespace(lineSofarOnCrossBoundary.ToString());
                                tempRec.LastNonWhiteSpace = lastNonWhitespace(lineSofarOnCrossBoundary.ToString());
                                tempRec.LineNumber = _lineCount;
                                _lines.Add(tempRec);
                                if (charCountLine > _longestLine.CharCount)
                                {
                                    _longestLine.CharCount = charCountLine;
                                    _longestLine.LineNumber = _lineCount;
                                }
                                _lineCount++;
                                hashThing.TransformFinalBlock(buffer, 0, 0);
                                _md5Hash = BitConverter.ToString(hashThing.Hash).Replace("-", "");
                                return;
                            }
                            lineSofarOnCrossBoundary.Append(text, lineStart, charCountInt - lineStart);
                            charCountLine += charCountInt - lineStart;
                            if (buffer[Math.Max(0, charCountInt - 1)] == 13)
                                lastWasNewline = true;
                        }
                        else
                        {
                            if (reachedEnd)
                            {
                                tempRec = new LogFileLine();
                                tempRec.Offset = lastLongOffset;

                                charCountLine += charCountInt - lineStart;
                                lineSofarOnCrossBoundary.Append(text.Substring(lineStart, Math.Max(0, charCountInt - lineStart)));
                                tempRec.CharCount = charCountLine;
                                tempRec.FirstNonWhiteSpace = firstNonWhitespace(lineSofarOnCrossBoundary.ToString());
                                tempRec.LastNonWhiteSpace = lastNonWhitespace(lineSofarOnCrossBoundary.ToString());
                                tempRec.LineNumber = _lineCount;
                                _lines.Add(tempRec);
                                if (charCountLine > _longestLine.CharCount)
                                {
                                    _longestLine.CharCount = charCountLine;
                                    _longestLine.LineNumber = _lineCount;
                                }
                                _lineCount++;

                                hashThing.TransformFinalBlock(buffer, 0, 0);
                                _md5Hash = BitConverter.ToString(hashThing.Hash).Replace("-", "");
                                return;
                            }
                            charCountLine += charCountInt;
                            if (buffer[Math.Max(0, charCountInt - 1)] == 13)
                                lastWasNewline = true;
                            lineSofarOnCrossBoundary.Append(text);
                            lineStart = 0;
                        }
                        if (bw != null && dotIndex++ % 100 == 0)
                        {
                            int progress = (int)((float)cumOffset / fi.Length * 10000.0f);
                            bw.ReportProgress(0, progress);
                            if (bw.CancellationPending)
                            {
                                _buf.Close();
                                _fs.Close();
                                return;
                            }
                        }
                    }
                    hashThing.TransformFinalBlock(buffer, 0, 0);
                    _md5Hash = BitConverter.ToString(hashThing.Hash).Replace("-", "");

                }
            }
            catch (IOException exc)
            {
                Close();
                _fileName = "";
                MessageBox.Show(exc.Message, "File Open Error");
            }
        }

        /// <summary>
        /// STDIN constructor, pass a streamreader.
        /// </summary>
        /// <param name="sourceStream"></param>
        /// <param name="bw">backgroundWorker queue</param>
        public LogFile(StreamReader sourceStream, BackgroundWorker bw)
        {
            _lines = new List<LogFileLine>();
            _delimiter = "";
            _dateField = -1;
            _timeField = -1;
            _lineCount = 0;
            _charCount = 0;
            _fileName = "STDIN";
            _oldestEvent = new DateTime();
            _newestEvent = new DateTime();
            _readFromStream = true;

            string line;
            while ((line = sourceStream.ReadLine()) != null)
            {

                if (bw != null && (_lineCount % 100 == 0) && bw.CancellationPending)
                {
                    return;
                }
                LogFileLine llr = new LogFileLine();
                llr.CharCount = line.Length;
                llr.FirstNonWhiteSpace = firstNonWhitespace(line);
                llr.LastNonWhiteSpace = lastNonWhitespace(line);
                llr.Text = line;
                llr.LineNumber = _lineCount;
                _lines.Add(llr);
                if (line.Length > _longestLine.CharCount)
                {
                    _longestLine.LineNumber = _lineCount;
                    _longestLine.CharCount = line.Length;
                }
                _lineCount++;
            }
        }
        #endregion

        public void StopThreadFunc()
        {
            stopThread = true;
        }

        protected virtual void OnDateTimeFieldsParsed(EventArgs e)
        {
            // copy to a temporary variable to be thread-safe
            DateTimeFieldsParsedHandler handler = EventDateTimeFieldsParsed;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// The LogFile LogFileLines that represents the lines in this LogFile.
        /// </summary>
        public virtual List<LogFileLine> Lines
        {
            get { return _lines; }
        }


        #region Accessors
        /// <summary>
        /// Gets a line from a text file.
        /// </summary>
        /// <param name="lineNumber">Line number of the line to return in the form of a string.</param>
        /// <returns>Returns the line from a file.</returns>
        public string GetLine(int lineNumber)
        {
            if (!_readFromStream)
            {
                byte[] data = new byte[_lines[lineNumber].CharCount + 1];
                fileReadMut.WaitOne();
                try
                {
                    _fs.Seek(_lines[lineNumber].Offset, SeekOrigin.Begin);
                    _fs.Read(data, 0, _lines[lineNumber].CharCount);
                }
                catch (Exception)
                {
                }
                finally
                {
                    fileReadMut.ReleaseMutex();
                }
                return Regex.Replace(Encoding.ASCII.GetString(data), "\n|\r|\0", "", RegexOptions.Compiled);
            }
            else
            {
                return Regex.Replace(_lines[lineNumber].Text, "\n|\r|\r\n", "", RegexOptions.Compiled);
            }
        }

        /// <summary>
        /// Returns a cached DateTime parsed from the field values in the file.
        /// </summary>
        /// <param name="lineNumber">The line number in which to pull from.</param>
        /// <returns>A DateTime from the combined values of Date and Time field for that line</returns>
        public DateTime GetLineDateTime(int lineNumber)
        {
            return _lines[lineNumber].EntryDateTime;
        }

        /// <summary>
        /// Gets a cached value of the row/line number, it reflects the original line number before any sorting algorithm was run,
        /// </summary>
        /// <param name="lineNumber">The index value of the row/line number in the _lines array.  This value does NOT reflect the row/line number.</param>
        /// <returns>The value of the line number.</returns>
        public int GetLineNumber(int lineNumber)
        {
            if (lineNumber >= 0)
                return _lines[lineNumber].LineNumber;
            else return -1;
        }

        /// <summary>
        /// Gets the length of a line
        /// </summary>
        /// <param name="lineNumber">row/line number</param>
        /// <returns>line length</returns>
        public int GetLineLength(int lineNumber)
        {
            return _lines[lineNumber].CharCount;
        }

        /// <summary>
        /// The line delimiter, i.e. ' ', '\t', ':', ',', etc.
        /// </summary>
        public string Delimiter
        {
            get
            {
                return _delimiter;
            }
            set
            {
                _delimiter = value;
            }
        }
        /// <summary>
        /// The date field number to use.
        /// </summary>
        public int DateField
        {
            get
            {
                return _dateField;
            }
            set
            {
                _dateField = value;
            }
        }

        /// <summary>
        /// The time field to use.
        /// </summary>
        public int TimeField
        {
            get
            {
                return _timeField;
            }
            set
            {
                _timeField = value;
            }
        }

        /// <summary>
        /// Returns the oldest UTC DateTime of an entry.
        /// </summary>
        public DateTime OldestEvent
        {
            get { return _oldestEvent; }
        }

        /// <summary>
        /// >Returns the newest UTC DateTime of an entry.
        /// </summary>
        public DateTime NewestEvent
        {
            get { return _newestEvent; }
        }

        /// <summary>
        /// The Log File Type.
        /// </summary>
        public LogFileType FileType
        {
            get { return _fileType; }
            set { _fileType = value; }
        }
        #endregion

        #region Time functions

        /// <summary>
        /// Sets all times and timefields, and then triggers an event when fields are read.
        /// </summary>
        public void setTime()
        {
            setTime(_fileType);
        }

        /// <summary>
        /// Sets all times and timefields, and then triggers an event when fields are read.
        /// </summary>
        /// <param name="type">Triggers a certain type of log parsing if logfile is of type ApacheLog.</param>
        public void setTime(LogFileType type)
        {
            string[] splitLine;
            int rowNum = 0;

            if (type != LogFileType.ApacheLog)
            {
                if (_oldestEvent == DateTime.MinValue)
                {
                    splitLine = this.GetLine(rowNum).Split(_delimiter.ToCharArray());
                    while (splitLine.Length < _dateField && rowNum < this._lines.Count - 1)
                    {                                              
                        rowNum++;
                        splitLine = this.GetLine(rowNum).Split(_delimiter.ToCharArray());
                    }
                    // if time time are in the same field, this case should prevent out of bounds access violations
                    // also works for unix logs where the date time have a ":" dilimiter between them
                    if (_dateField == _timeField)
                    {
                        while (splitLine.Length < _dateField && rowNum < this._lines.Count - 1 && !DateTime.TryParse(splitLine[_dateField], out _oldestEvent))
                        {
                            rowNum++;
                            splitLine = this.GetLine(rowNum).Split(_delimiter.ToCharArray());
                        }
                    }
                    else
                    {
                        while (splitLine.Length < _dateField && splitLine.Length < _timeField && rowNum < this._lines.Count - 1 && !DateTime.TryParse(splitLine[_dateField] + " " + splitLine[_timeField], out _oldestEvent))
                        {
                            rowNum++;
                            splitLine = this.GetLine(rowNum).Split(_delimiter.ToCharArray());
                        }
                    }
                }
            }
            _newestEvent = DateTime.MinValue;
            _oldestEvent = DateTime.Today.AddDays(1);
            DateTime tempTime;
            bool res;
            for (rowNum = 0; rowNum < _lineCount; rowNum++)
            {
                if (type == LogFileType.ApacheLog)
                {
                    string s = "^[^\\[]+\\[([^\\]]+).*$";
                    Regex r = new Regex(s);
                    Match m = r.Match(this.GetLine(rowNum));
                    if (m.Success)
                    {
                        splitLine = m.Groups[1].Value.Split(new char[] { '/', ':', ' ' });
                        // if the access time parse didn't return all the items
                        if (splitLine.Length < 6)
                        {
                            continue;
                        }
                        string sDate = splitLine.GetValue(0) + "-" + splitLine.GetValue(1) + "-" + splitLine.GetValue(2);
                        string sTime = splitLine.GetValue(3) + ":" + splitLine.GetValue(4) + ":" + splitLine.GetValue(5);
                        res = DateTime.TryParse(sDate + " " + sTime, out tempTime);
                        _lines[rowNum].EntryDateTime = (res ? tempTime : DateTime.MinValue);
                    }
                    _timeField = _dateField = 0;
                }
                else
                {
                    splitLine = this.GetLine(rowNum).Split(_delimiter.ToCharArray());
                    if (splitLine.Length < _dateField || splitLine.Length < _timeField)
                        continue;

                    if (splitLine.Length >= Math.Max(_dateField, _timeField) + 1)
                    {
                        if (_dateField == _timeField)
                        {
                            res = DateTime.TryParse(splitLine[_dateField], out tempTime);
                            if (res)
                            {
                                _lines[rowNum].EntryDateTime = tempTime;
                            }
                        }
                        else
                        {
                            res = DateTime.TryParse(splitLine[_dateField] + " " + splitLine[_timeField], out tempTime);
                            if (res)
                            {
                                _lines[rowNum].EntryDateTime = tempTime;
                            }
                        }
                    }
                }

                if (_lines[rowNum].EntryDateTime > _newestEvent)
                {
                    _newestEvent = _lines[rowNum].EntryDateTime;
                }
                if (_lines[rowNum].EntryDateTime < _oldestEvent && _lines[rowNum].EntryDateTime > DateTime.MinValue)
                {
                    _oldestEvent = _lines[rowNum].EntryDateTime;
                }
            }
            if (_timeField >= 0 && _dateField >= 0)
                OnDateTimeFieldsParsed(EventArgs.Empty);
        }

        /// <summary>
        /// Gets the whole difference in minutes by comparing oldest and newest dates.
        /// </summary>
        /// <param name="oldest">Oldest date</param>
        /// <param name="newest">Newest date</param>
        /// <returns>The whole difference in minutes.</returns>
        public static int GetMinutesDiff(DateTime oldest, DateTime newest)
        {
            long diffMinutes = DateTime2Minutes(newest) - DateTime2Minutes(oldest);
            return Convert.ToInt32(diffMinutes);
        }

        /// <summary>
        /// Converts a DateTime value to minutes.
        /// </summary>
        /// <param name="dt">Datetime value to convert to minutes.</param>
        /// <returns>Minutes.</returns>
        public static long DateTime2Minutes(DateTime dt)
        {
            return dt.Ticks / TimeSpan.TicksPerMinute;
        }
        #endregion

        #region Static Functions
        /// <summary>
        /// Converts log lines to a string array using a regular expression.
        /// </summary>
        /// <param name="line">The string value of the line to parse.</param>
        /// <param name="offset">The line offset</param>
        /// <param name="fieldDelim">The file line delimiter</param>
        /// <returns>Returns a string[] of values of the parsed line.</returns>
        public static string[] LogToStringArray(string line, int offset, string fieldDelim)
        {
            string[] retVal = null;
            Match m;
            StringBuilder s = new StringBuilder();
            switch (fieldDelim)
            {
                case "ApacheLog":
                    s.Append("^(\\d+\\.\\d+\\.\\d+\\.\\d+)(\\s)");
                    s.Append("(\\S+)(\\s)");
                    s.Append("(\\S+)(\\s\\[)");
                    s.Append("(\\d+/\\w+/\\d+)(:)");
                    s.Append("(\\d+:\\d+:\\d+\\s[-+]?\\d+)(\\]\\s\")");
                    s.Append("(\\w+)(\\s)");
                    s.Append("(.*?)(\\s)");
                    s.Append("(HTTP/\\d\\.\\d)(\"\\s)");
                    s.Append("(\\d+)(\\s)");
                    s.Append("(\\d+|-)(\\s\")");
                    s.Append("([^\"]+)(\"\\s\")");
                    s.Append("([^\"]+)(\"\\s*$)");
                    m = Regex.Match(line, s.ToString(), RegexOptions.Compiled);
                    if (m.Success)
                    {
                        retVal = new string[m.Groups.Count - 1];
                        for (int i = 1; i <= retVal.Length; i++)
                            retVal[i - 1] = m.Groups[i].Value;
                    }
                    break;
                case "Whitespace":
                    s.Append("((\\S+)(\\s*))+");
                    m = Regex.Match(line, s.ToString(), RegexOptions.Compiled);
                    if (m.Success)
                    {
                        retVal = new string[m.Groups[2].Captures.Count];
                        for (int i = 0; i < retVal.Length; i++)
                            retVal[i] = m.Groups[2].Captures[i].Value;
                    }
                    break;
                default:
                    if (fieldDelim.Length == 0)
                        return null;
                    retVal = line.Split(fieldDelim.ToCharArray());
                    break;
            }
            return retVal;
        }
        #endregion

        #region Data structures for highlighting

        /// <summary>
        /// Gets a file name without the entire path.
        /// </summary>
        public string SimpleFileName
        {
            get { return this.FileName.Substring(this.FileName.LastIndexOf(Path.DirectorySeparatorChar) + 1, this.FileName.Length - (this.FileName.LastIndexOf(Path.DirectorySeparatorChar) + 1)); }
        }

        /// <summary>
        /// Gets or sets line highlight. represents a list of linehighlights that for every line count for this logfile contains the length of the line and what color if any to highlight.
        /// </summary>
        public List<LogFileLine> LineHighlights
        {
            get { return _lines; }
            set { _lines = value; }
        }


        #endregion
        #region Private functions
        /// <summary>
        /// Gets the first non whitespace character, skipping tabs and spaces.
        /// </summary>
        /// <param name="s">string to parse</param>
        /// <returns>non whitespace character location</returns>
        private int firstNonWhitespace(string s)
        {
            if (s.Length == 0)
            {
                return 0;
            }
            else
            {
                int ret = 0;
                while (ret < s.Length && (s[ret] == ' ' || s[ret] == '\t'))
                {
                    ret++;
                }
                if (ret == s.Length)
                    return 0;
                else
                    return ret;
            }
        }

        /// <summary>
        /// Gets the last non whitespace character.
        /// </summary>
        /// <param name="s">String to parse.</param>
        /// <returns>The index of the location of the last non whitespace character.</returns>
        private int lastNonWhitespace(string s)
        {
            if (s.Length == 0)
            {
                return 0;
            }
            else
            {
                int i = s.Length - 1;
                while (((s[i] == ' ') || (s[i] == '\t') || (s[i] == '\r') || (s[i] == '\n')) && (i > 0))
                {
                    i--;
                }
                return i;
            }
        }
        #endregion

        #region Cleanup Methods
        /// <summary>
        /// Closes the buffered file stream.
        /// </summary>
        public void Close()
        {
            if (_buf != null)
            {
                _buf.Close();
            }
        }
        #endregion
        #region Delegates declaration
        public delegate void ReportStatusCallback(int bytesRead);
        #endregion
    }
}
