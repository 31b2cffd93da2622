/*
 * Extends Line with an entry timestamp and a highlight count. Each constructor forwards its
 * arguments to the matching Line constructor and sets the timestamp to the default DateTime,
 * DateTime.MinValue, until EntryDateTime is assigned.
 */
using System;

namespace Highlighter
{
	/// <summary>
	/// Summary description for LogFileLine.
	/// </summary>
    public class LogFileLine : Line
    {
        
        protected System.DateTime _dateTimeStamp;
        
            
        /// <summary>
		/// Constructor
		/// </summary>
        public LogFileLine()
            : base()
		{
            _dateTimeStamp = new DateTime();
		}

		/// <summary>
		/// Constructor
		/// </summary>
        public LogFileLine(int lineNumber, int lineLength, long offset)
            : base(lineNumber, lineLength, offset)
        {
            _dateTimeStamp = new DateTime();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public LogFileLine(int lineNumber, string text)
            : base(lineNumber, text)
        {
            _dateTimeStamp = new DateTime();
        }
        
        public DateTime EntryDateTime
        {
            get { return _dateTimeStamp; }
            set { _dateTimeStamp = value; }
        }

        /// <summary>
        /// Exposes _hilights, declared on the Line base, as a ushort ranging from 0 to 65535.
        /// </summary>
        public ushort Highlights
        {
            get { return _hilights; }
            set { _hilights = value; }
        }


    }

}
