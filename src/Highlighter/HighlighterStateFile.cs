/*
 * Holds one saved view of a log file: highlight terms, plot scale, log type, field delimiter, date
 * and time field indexes, an MD5 string and two flags. StateFileManager's WriteString turns an
 * instance into key:value lines and ReadString builds a new one from them; FileName is not among
 * the written keys.
 */
using System.Collections.Generic;

namespace Highlighter
{
    /// <summary>
    /// Used to save the current state of the log file.
    /// </summary>
    internal class HighlighterStateFile
    {

        public HighlighterStateFile()
        {
            // An empty delimiter makes WriteString omit the file type, delimiter, date and time
            // lines.
            _delimiter = "";
        }

        public string FileName
        {
            get { return _filename; }
            set { _filename = value; }
        }
 
        /// <summary>
        /// Entries read from a file start with zero hit counts; Field-type entries are skipped on
        /// writing.
        /// </summary>
        public List<HighlightInformation> HighlightedWords
        {
            get { return _wordHilights; }
            set { _wordHilights = value; }
        }

        public PlotScale PlotScale
        {
            get { return _plotScale; }
            set { _plotScale = value; }
        }

        public LogFileType FileType
        {
            get { return _fileType; }
            set { _fileType = value; }
        }

        public string Delimiter
        {
            get { return _delimiter; }
            set { _delimiter = value; }
        }

        public int DateField
        {
            get { return _dateField; }
            set { _dateField = value; }
        }

        public int TimeField
        {
            get { return _timeField; }
            set { _timeField = value; }
        }
        

        public string MD5
        {
            get { return _md5; }
            set { _md5 = value; }
        }
        

        public bool Cumulative
        {
            get { return _cumulative; }
            set { _cumulative = value; }
        }

        public bool AutoSaveState
        {
            get { return _autoSave; }
            set { _autoSave = value; }
        }

        private string _filename;
        private string _delimiter;
        private List<HighlightInformation> _wordHilights = new List<HighlightInformation>();
        private LogFileType _fileType = LogFileType.UserDefined;
        private PlotScale _plotScale = PlotScale.Linear;
        /// <summary>
        /// -1 means no field chosen; only indexes above -1 are written, and an empty MD5 is not
        /// written either.
        /// </summary>
        private int _dateField = -1;
        private int _timeField = -1;
        private string _md5 = "";
        private bool _cumulative = false;
        private bool _autoSave = false;
    }
}
