/*
 * Exercises the log model directly: LogFile reading from a path or a stream, DisplayToFileMap
 * translating between display rows and file lines, HighlightDisplay's highlight, remove,
 * show-only, field and save operations, and the state-file round trip. Each test builds its own
 * fixture from text written to disk by WriteLog, so the tests share no state apart from the static
 * StateFileManager.Updates read in the last one. FormHelper's Call invokes members by name, such
 * as FindLinesWithString. AnsweringMessageBoxes returns what the message boxes raised during a
 * call said, so a test can assert on them instead of blocking.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Xunit;
using static Highlighter.Tests.FormHelper;

namespace Highlighter.Tests
{
    /// <summary>
    /// The model under the views: reading a log, mapping its lines to the display, highlighting and state.
    /// </summary>
    public class LogFileTests
    {
        /// <summary>
        /// Writes the text to a file with WriteLog and parses it; every LogFile built in these
        /// tests passes null as the second argument.
        /// </summary>
        private static LogFile Read(string text)
        {
            return new LogFile(WriteLog(text), null);
        }

        private static HighlightDisplay DisplayOver(string text)
        {
            HighlightDisplay display = new HighlightDisplay(Read(text));
            // An empty handler gives the event a subscriber; HighlightingNeedsNoListenerNorWorker
            // builds its display without one to cover that case as well.
            display.HighlightsChanged += delegate { };
            return display;
        }

        private static BackgroundWorker Worker()
        {
            // With the flag off, BackgroundWorker.ReportProgress throws InvalidOperationException,
            // so any progress the operations report through this worker depends on it being set.
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            return bw;
        }

        private static List<string> Shown(Display display)
        {
            // Reads rows 0 to DisplayedLines-1 through DisplayBufferLine, so hidden lines are
            // already missing from the list.
            return Enumerable.Range(0, display.DisplayedLines).Select(display.DisplayBufferLine).ToList();
        }

        /// <summary>
        /// Offsets count the line-ending bytes: with CRLF, "ab\r\n" is four bytes, so the lines
        /// start at 0, 4 and 8, and the trailing CRLF adds a fourth offset at 12 whose text is not
        /// checked.
        /// </summary>
        [Theory]
        [InlineData("ab\ncd\nef", new[] { 0L, 3L, 6L })]
        [InlineData("ab\r\ncd\r\nef\r\n", new[] { 0L, 4L, 8L, 12L })]
        public void ReadsLineOffsetsAndTextWithoutLineEndings(string text, long[] offsets)
        {
            LogFile log = Read(text);
            Assert.Equal(offsets, log.Lines.Select(l => l.Offset));
            Assert.Equal(new[] { "ab", "cd", "ef" }, Enumerable.Range(0, 3).Select(log.GetLine));
            // The hash is filled in by reading alone.
            Assert.NotEqual("", log.MD5);
        }

        /// <summary>
        /// These first-line lengths put the line ending just before or across the 4096th byte; with
        /// 4095 x's and "\r\n", the '\r' sits at index 4095 and the '\n' at 4096.
        /// </summary>
        [Theory]
        [InlineData(4090, "\n")]
        [InlineData(4095, "\n")]
        [InlineData(4095, "\r\n")]
        public void ReadsLinesAcrossTheReadBoundary(int firstLength, string newline)
        {
            string first = new string('x', firstLength);
            LogFile log = Read(first + newline + "across the boundary" + newline + "last");
            Assert.Equal(new[] { first, "across the boundary", "last" }, Enumerable.Range(0, 3).Select(log.GetLine));
            // The second line starts after the first line and its ending, e.g. 4095 + 2 = 4097 for
            // CRLF.
            Assert.Equal(firstLength + newline.Length, log.Lines[1].Offset);
        }

        [Fact]
        public void ReadsALogThatAWriterHoldsOpen()
        {
            string path = WriteLog("one\ntwo");
            // A write handle that shares reading stays open, so both readers below must open the
            // file with a sharing mode that tolerates it; any message box raised counts as a
            // failure.
            using (new FileStream(path, FileMode.Open, FileAccess.Write, FileShare.Read))
            {
                Assert.Empty(AnsweringMessageBoxes(() => Assert.Equal(2, new LogFile(path, null).LineCount)));
                Assert.Empty(AnsweringMessageBoxes(() => Assert.NotEqual("", new Highlighter.File(path).MD5)));
            }
        }

        [Fact]
        public void ReadsAStream()
        {
            // Mixes a CRLF and an LF ending; FirstNonWhiteSpace of "  two" is 2, the index of 't'.
            LogFile log = new LogFile(new StreamReader(new MemoryStream(Encoding.ASCII.GetBytes("one\r\n  two\n"))), null);
            Assert.Equal(2, log.LineCount);
            Assert.Equal("  two", log.GetLine(1));
            Assert.Equal(2, log.Lines[1].FirstNonWhiteSpace);
        }

        [Fact]
        public void MapsDisplayLinesToFileLinesAroundHiddenOnes()
        {
            DisplayToFileMap map = new DisplayToFileMap(6);
            for (int i = 0; i < 6; i++)
                map.SetFileLine(i, i);
            map.DeactivateLines(new List<int> { 1, 2, 5 });
            Assert.Equal(3, map.GetNumberOfLines());
            Assert.Equal(3, map.GetFileLine(1));
            Assert.Equal(-2, map.GetFileLine(3));
            Assert.Equal(1, map.GetDisplayLine(2));
            Assert.Equal(2, map.GetDisplayLine(5));
            Assert.Equal(5, map.GetNumberOfRealLinesInView(0, 3));
            // Reactivating in any order, in bulk or singly, brings back the identity mapping.
            map.ReactivateLines(new List<int> { 5, 1 });
            map.ReactivateLine(2);
            Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, Enumerable.Range(0, 6).Select(map.GetFileLine));
        }

        [Theory]
        [InlineData(HighlightInformation.SearchTypeEnum.CaseSensitive, "Beta", new[] { 1 })]
        [InlineData(HighlightInformation.SearchTypeEnum.CaseInsensitive, "beta", new[] { 0, 1 })]
        [InlineData(HighlightInformation.SearchTypeEnum.RegexCaseSensitive, "^b.ta", new[] { 0 })]
        [InlineData(HighlightInformation.SearchTypeEnum.RegexCaseInsensitive, "^b.ta", new[] { 0, 1 })]
        public void HighlightsByEachSearchType(HighlightInformation.SearchTypeEnum searchType, string term, int[] lines)
        {
            HighlightDisplay display = DisplayOver("beta one\nBeta two\nalpha");
            HighlightInformation hinfo = display.HighlightSelected(term, searchType, HighlightInformation.HighlightTypeEnum.Highlight, Color.Red, null);
            Assert.Equal(lines, hinfo.LinesWithHits);
            Assert.Equal(lines.Length, display.HighlightCount);
            // The same term, search type and highlight type again yields null, so no duplicate
            // highlight is added.
            Assert.Null(display.HighlightSelected(term, searchType, HighlightInformation.HighlightTypeEnum.Highlight, Color.Red, null));
        }

        [Fact]
        public void HighlightingNeedsNoListenerNorWorkerAndABadPatternLeavesTheHighlightsFree()
        {
            // No HighlightsChanged subscriber, and null is passed for every worker below.
            HighlightDisplay display = new HighlightDisplay(Read("beta one\nalpha two"));
            Assert.NotNull(display.HighlightSelected("beta", HighlightInformation.SearchTypeEnum.CaseSensitive, HighlightInformation.HighlightTypeEnum.Highlight, Color.Red, null));
            Assert.Equal(1, display.HighlightExclude("alpha", HighlightInformation.SearchTypeEnum.CaseSensitive, HighlightInformation.HighlightTypeEnum.Remove, Color.Gray, null));
            // With "alpha two" already removed, only "beta one" is visible, so show-only hides
            // nothing more.
            Assert.Equal(0, display.ShowOnly("beta", null));
            display.SourceFile.FileType = LogFileType.UserDefined;
            // Splitting on a space, field 0 holds "beta" and "alpha", two unique values.
            Assert.Equal(2, display.PerformUniqueHighlightOnField(" ", 0, null));

            Exception error = null;
            // The invalid pattern "(" runs on a separate thread; its exception is captured there
            // and asserted on afterwards.
            Thread worker = new Thread(() =>
            {
                try { display.HighlightSelected("(", HighlightInformation.SearchTypeEnum.RegexCaseSensitive, HighlightInformation.HighlightTypeEnum.Highlight, Color.Red, null); }
                catch (Exception e) { error = e; }
            });
            worker.Start();
            worker.Join();
            Assert.IsType<ArgumentException>(error);
            // Still one highlight: the failed search added none, and the list can still be read
            // from this thread.
            Assert.Equal(1, display.HighlightCount);
        }

        [Fact]
        public void SearchesAndFieldValuesSkipHiddenLinesAndFieldsRunToTheLineEnd()
        {
            HighlightDisplay display = DisplayOver("x,1\ny,2\nx,3");
            display.HighlightExclude("y", HighlightInformation.SearchTypeEnum.CaseSensitive, HighlightInformation.HighlightTypeEnum.Remove, Color.Gray, Worker());
            Assert.Equal(new List<int> { 0, 2 }, Call(display, "FindLinesWithString", "x"));
            Assert.Equal(new List<int> { 0 }, Call(display, "FindLinesWithOutString", "3"));
            // Hidden "y" gives no field value, and the two "x" values collapse into one key.
            Assert.Equal(new[] { "x" }, display.GetUniqueFieldValues(",", 0).Keys);
            // Position 5 lies past the last character of "a,b,c" yet still counts as field 2, so
            // the last field runs to the line end.
            Assert.Equal(2, display.getFieldWeAreIn(new Line(0, "a,b,c"), 5, ","));
            // Whitespace mode treats the double space as one separator.
            Assert.Equal(new[] { "a", "b", "c" }, LogFile.LogToStringArray("a b  c", 0, "Whitespace"));
        }

        [Fact]
        public void RemovedLinesComeBackWhenTheirRemovalIsDropped()
        {
            HighlightDisplay display = DisplayOver("keep 1\ndrop 2\nkeep 3\ndrop 4");
            // The case-insensitive "DROP" hides both "drop" lines and returns that count.
            Assert.Equal(2, display.HighlightExclude("DROP", HighlightInformation.SearchTypeEnum.CaseInsensitive, HighlightInformation.HighlightTypeEnum.Remove, Color.Gray, Worker()));
            Assert.Equal(new[] { "keep 1", "keep 3" }, Shown(display));
            Assert.Equal(2, display.HiddenLines);
            // Dropping the removal highlight brings all four lines back.
            Assert.True(display.RemoveHinfo(display.HighlightedStrings[0]));
            Assert.Equal(4, display.DisplayedLines);
        }

        [Fact]
        public void ShowOnlyHidesLinesWithoutTheTermUntilRestored()
        {
            HighlightDisplay display = DisplayOver("Error a\nok b\nerror c");
            // Hides the one line without "error" in any case.
            Assert.Equal(1, display.ShowOnly("error", Worker()));
            Assert.Equal(new[] { "Error a", "error c" }, Shown(display));
            display.RestoreOnlyInclude();
            Assert.Equal(3, display.DisplayedLines);
            // Restoring also drops the show-only highlight.
            Assert.Empty(display.HighlightedStrings);
        }

        [Fact]
        public void UniquelyHighlightsAFieldOfACsvLog()
        {
            HighlightDisplay display = DisplayOver("a,x,1\nb,y,2\nc,x,3");
            display.SourceFile.FileType = LogFileType.CSV;
            // Field 1 holds x, y, x, two distinct values and so two highlights.
            Assert.Equal(2, display.PerformUniqueHighlightOnField(",", 1, Worker()));
            HighlightInformation x = display.HinfoListGet("x", HighlightInformation.SearchTypeEnum.CaseSensitive, HighlightInformation.HighlightTypeEnum.Field);
            // Map keys are file line numbers, and Start 2 is the offset of "x" in "c,x,3".
            Assert.Equal(new long[] { 0, 2 }, x.Hg.Map.Keys);
            Assert.Equal(2, x.Hg.Map[2][0].Start);
            display.ClearAllFieldHighlights();
            Assert.Empty(display.HighlightedStrings);
        }

        [Fact]
        public void UniquelyHighlightsTheStatusFieldOfAnApacheLog()
        {
            string line1 = "127.0.0.1 - frank [10/Oct/2000:13:55:36 -0700] \"GET /a.gif HTTP/1.0\" 200 2326 \"http://x/\" \"Mozilla/4.08\"";
            string line2 = "10.0.0.2 - - [10/Oct/2000:13:56:01 -0700] \"POST /form HTTP/1.1\" 404 - \"-\" \"curl/7.1\"";
            HighlightDisplay display = DisplayOver(line1 + "\nnot a request\n" + line2);
            display.SourceFile.FileType = LogFileType.ApacheLog;
            // In ApacheLog mode field 8 holds the status, 200 or 404; "not a request" adds no
            // value, giving two highlights.
            Assert.Equal(2, display.PerformUniqueHighlightOnField("ApacheLog", 8, Worker()));
            Sollenex.HilightInfo hit = display.HinfoListGet("404", HighlightInformation.SearchTypeEnum.CaseSensitive, HighlightInformation.HighlightTypeEnum.Field).Hg.Map[2][0];
            // Start and Length index into the raw line text.
            Assert.Equal("404", line2.Substring(hit.Start, (int)hit.Length));
        }

        [Fact]
        public void SavesTheShownLinesWithoutLineEndingCharacters()
        {
            // The trailing CRLF yields a third, empty line; ReadAllLines would leave a '\r' in any
            // line saved with an extra one.
            HighlightDisplay display = DisplayOver("one,two\r\nthree,four\r\n");
            string saved = WriteLog("");
            AnsweringMessageBoxes(() => Assert.True(display.SaveToFile(saved)));
            Assert.Equal(new[] { "one,two", "three,four", "" }, System.IO.File.ReadAllLines(saved));
        }

        [Fact]
        public void StateFileIsReadBackAndOnlyTheLastReadIsReplayed()
        {
            HighlighterStateFile state = new HighlighterStateFile();
            // A comma, a backslash and an empty term must survive the round trip intact.
            state.HighlightedWords.Add(new HighlightInformation("a,b", Color.Red, HighlightInformation.SearchTypeEnum.CaseSensitive, HighlightInformation.HighlightTypeEnum.Highlight));
            state.HighlightedWords.Add(new HighlightInformation("C:\\", Color.Red, HighlightInformation.SearchTypeEnum.CaseSensitive, HighlightInformation.HighlightTypeEnum.Highlight));
            state.HighlightedWords.Add(new HighlightInformation("", Color.Red, HighlightInformation.SearchTypeEnum.CaseSensitive, HighlightInformation.HighlightTypeEnum.Highlight));
            state.Delimiter = ",";
            state.FileType = LogFileType.CSV;
            state.DateField = 2;
            string first = WriteLog("");
            Assert.True(StateFileManager.WriteStateFile(first, state, true));
            HighlighterStateFile read = StateFileManager.ReadStateFile(first, true);
            Assert.Equal(new[] { "a,b", "C:\\", "" }, read.HighlightedWords.Select(h => h.Term));
            // Colors are compared through ToArgb because a named Color and one read back from its
            // ARGB value are not equal under Color.Equals.
            Assert.Equal(Color.Red.ToArgb(), read.HighlightedWords[0].Color.ToArgb());
            Assert.Equal(LogFileType.CSV, read.FileType);
            Assert.Equal(2, read.DateField);

            string second = WriteLog("delimiter:;\n");
            StateFileManager.ReadStateFile(second, true);
            // Updates hold only the second file's ";", so each read replaces rather than adds to
            // what was recorded before.
            Assert.Equal(new object[] { ";" }, StateFileManager.Updates.Select(u => u.Details));
        }
    }
}
