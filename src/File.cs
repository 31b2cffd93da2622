/*
 * Reads a text file line by line into LogFileLine entries. While reading, it counts lines and
 * characters and tracks the longest line. It then hashes the whole file with MD5 into a hex
 * string. Both reads open the file with FileShare.ReadWrite, so a file another process holds open
 * for writing can still be read. Errors while reading or hashing are shown in a message box
 * instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace Highlighter
{
    public class File
    {
        protected List<Line> lines;

        protected int _lineCount;
        protected int _charCount;
        protected string _fileName;
        protected Line _longestLine;
        protected string _md5Hash;
        private StreamReader source;

        public File()
        {
            lines = new List<Line>();

            _lineCount = 0;
            _charCount = 0;
            _fileName = "";
            _longestLine = new Line();
            _md5Hash = "";
        }

        public File(string fileName) 
        {
            lines = new List<Line>();

            _lineCount = 0;
            _charCount = 0;
            _fileName = fileName;
            _longestLine = new Line();
            _md5Hash = "";

            // A null name leaves an empty File with zero counts and an empty hash.
            if (fileName == null)
                return;


            source = new StreamReader(new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
            try
            {
                String text;
                int tempChars;

                while ((text = source.ReadLine()) != null) 
                {
                    // Pre-increment numbers lines from 1, so lines[_lineCount - 1] is the entry
                    // just added.
                    lines.Add(new LogFileLine(++_lineCount, text));
                    tempChars = lines[_lineCount - 1].CharCount;
                    _charCount += tempChars;
                    if (tempChars > _longestLine.CharCount)
                    {
                        _longestLine.LineNumber = _lineCount;
                        _longestLine.CharCount = tempChars;
                    }
                }
                source.Close();

                // check the md5sum
                MD5 md5 = new MD5CryptoServiceProvider();
                FileStream f = new System.IO.FileStream(_fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                byte[] hash = md5.ComputeHash(f);
                f.Close();
                StringBuilder sb = new StringBuilder();
                foreach (byte b in hash)
                    sb.Append(b.ToString("x2"));
                _md5Hash = sb.ToString();

            }
            catch (Exception e)
            {
                // Counts gathered before the failure are kept, and the hash stays empty if hashing
                // did not finish.
                MessageBox.Show("Error: " + e.Source + "\n" + e.Message);
            }
        }

        public int LineCount             { get { return this._lineCount; } }
        public int CharCount             { get { return this._charCount; } }
        public string FileName           { get { return this._fileName;  } }
        /// <summary>
        /// With no separator, LastIndexOf returns -1, so s is 0 and the whole name is returned.
        /// </summary>
        public string ShortFileName      { get { int s = this._fileName.LastIndexOf(Path.DirectorySeparatorChar) + 1;
            return this._fileName.Substring(s, this._fileName.Length - s); } }
        public Line LongestLine          { get { return this._longestLine; } set { this._longestLine = value; } }
        public string MD5                { get { return this._md5Hash; } }
        /// <summary>
        /// After a successful read the reader is already closed, so this matters only when reading
        /// stopped early.
        /// </summary>
        public void Close()
        {
            if (this.source != null)
            {
                this.source.Close();
            }
        }
    }

}
