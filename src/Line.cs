namespace Highlighter
{
    /// <summary>
    /// A line of a file: its number, its length, where it starts in the file and,
    /// when it was read from a stream, its text.
    /// </summary>
    public class Line
    {
        protected int _lineNumber;
        protected int _charCount;
        protected long _offset;
        /// <summary>
        /// The overview draws each line from FirstNonWhiteSpace over a width of LastNonWhiteSpace
        /// minus FirstNonWhiteSpace.
        /// </summary>
        protected int _firstNonWhiteSpace;
        protected int _lastNonWhiteSpace;
        protected string _text;
        protected ushort _hilights;

        /// <summary>
        /// Constructor
        /// </summary>
        public Line()
        {
        }

        /// <summary>
        /// Constructor for a line read from a file.
        /// </summary>
        public Line(int lineNumber, int lineLength, long offset)
        {
            // Text stays null, so the characters are read back from the file at Offset. Both
            // whitespace indexes stay 0 until set from outside.
            _lineNumber = lineNumber;
            _charCount = lineLength;
            _offset = offset;
        }

        /// <summary>
        /// Constructor for a line whose text is held in memory.
        /// </summary>
        public Line(int lineNumber, string text)
        {
            // Offset stays 0 for a line held only in memory.
            _lineNumber = lineNumber;
            _text = text;
            // CharCount is taken from the text as given, so any line-ending characters the caller
            // leaves in it are counted. A null text throws here.
            _charCount = text.Length;
        }

        /// <summary>
        /// The line number.
        /// </summary>
        public int LineNumber
        {
            get { return _lineNumber; }
            set { _lineNumber = value; }
        }

        /// <summary>
        /// The number of characters in the line, without its line ending.
        /// </summary>
        public int CharCount
        {
            get { return _charCount; }
            set { _charCount = value; }
        }

        /// <summary>
        /// Where the line starts in the file.
        /// </summary>
        public long Offset
        {
            get { return _offset; }
            set { _offset = value; }
        }

        /// <summary>
        /// Index of the first character that is not a space or a tab.
        /// </summary>
        public int FirstNonWhiteSpace
        {
            get { return _firstNonWhiteSpace; }
            set { _firstNonWhiteSpace = value; }
        }

        /// <summary>
        /// Index of the last character that is not whitespace.
        /// </summary>
        public int LastNonWhiteSpace
        {
            get { return _lastNonWhiteSpace; }
            set { _lastNonWhiteSpace = value; }
        }

        /// <summary>
        /// The text of the line when it was read from a stream, null when it is read from the file.
        /// </summary>
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }
    }
}
