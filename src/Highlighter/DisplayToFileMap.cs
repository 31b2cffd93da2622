using System;
using System.Collections.Generic;

namespace Highlighter
{
    /// <summary>
    /// Maps the lines shown on the display to the lines of the file, in file order.
    /// </summary>
    public class DisplayToFileMap
    {
        private List<int> _fileLines;

        /// <summary>
        /// Constructs an empty map.
        /// </summary>
        public DisplayToFileMap()
        {
            _fileLines = new List<int>();
        }

        /// <summary>
        /// Constructs a map of lineCount display lines, each set with SetFileLine.
        /// </summary>
        public DisplayToFileMap(int lineCount)
        {
            _fileLines = new List<int>(new int[lineCount]);
        }

        /// <summary>
        /// Shows the given file line on the given display line.
        /// </summary>
        public void SetFileLine(int displayLine, int fileLine)
        {
            _fileLines[displayLine] = fileLine;
        }

        /// <summary>
        /// The number of lines shown.
        /// </summary>
        public int GetNumberOfLines()
        {
            return _fileLines.Count;
        }

        /// <summary>
        /// The file line shown on a display line, -2 for a display line that is not there.
        /// </summary>
        public int GetFileLine(int displayLine)
        {
            if (displayLine < 0 || displayLine >= _fileLines.Count)
            {
                return -2;
            }
            return _fileLines[displayLine];
        }

        /// <summary>
        /// The display line showing a file line; for a hidden line the nearest one shown after it,
        /// never past the last display line.
        /// </summary>
        public int GetDisplayLine(int fileLine)
        {
            int idx = _fileLines.BinarySearch(fileLine);
            if (idx < 0)
            {
                idx = ~idx;
            }
            return Math.Max(0, Math.Min(idx, _fileLines.Count - 1));
        }

        /// <summary>
        /// Hides the given file lines.
        /// </summary>
        public void DeactivateLines(List<int> fileLines)
        {
            HashSet<int> hide = new HashSet<int>(fileLines);
            _fileLines.RemoveAll(hide.Contains);
        }

        /// <summary>
        /// Shows the given file lines again.
        /// </summary>
        public void ReactivateLines(List<int> fileLines)
        {
            HashSet<int> shown = new HashSet<int>(_fileLines);
            shown.UnionWith(fileLines);
            _fileLines = new List<int>(shown);
            _fileLines.Sort();
        }

        /// <summary>
        /// Shows the given file line again.
        /// </summary>
        public void ReactivateLine(int fileLine)
        {
            int idx = _fileLines.BinarySearch(fileLine);
            if (idx < 0)
            {
                _fileLines.Insert(~idx, fileLine);
            }
        }

        /// <summary>
        /// How many file lines the given display lines span, from the first to the last.
        /// </summary>
        public int GetNumberOfRealLinesInView(int firstDisplayLine, int displayLines)
        {
            int last = Math.Min(firstDisplayLine + displayLines, _fileLines.Count) - 1;
            if (firstDisplayLine < 0 || last < firstDisplayLine)
            {
                return 0;
            }
            return _fileLines[last] - _fileLines[firstDisplayLine] + 1;
        }
    }
}
