/*
 * Drives MainForm through its handlers, called by name as menu clicks and mouse events would, and
 * checks the results on the HighlightDisplay, the NextBox and other controls read from the form's
 * fields. OpenLog makes a form and calls loadFile on a file written by WriteLog; most tests then
 * act through handlers and read back the view with Shown. Dialogs opened by a handler are answered
 * by the Answering helpers through a callback that fills in or clicks their controls, and message
 * boxes are collected by AnsweringMessageBoxes. Each form is disposed at the end of its using
 * block; the state tests open the same path in successive forms to see what carries over.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Sollenex;
using ZentaDor;
using Xunit;
using static Highlighter.Tests.FormHelper;

namespace Highlighter.Tests
{
    /// <summary>
    /// The jobs of the main window, run through its own handlers.
    /// </summary>
    public class MainFormTests
    {
        /// <summary>
        /// Five CRLF-separated rows with no trailing line ending; "beta" is in rows 1 and 4, and
        /// "ta" is in rows 1, 3 and 4.
        /// </summary>
        private const string Csv = "alpha,one\r\nbeta,two\r\ngamma,three\r\ndelta,four\r\nbeta,five";

        private static MainForm OpenLog(string text)
        {
            MainForm form = new MainForm();
            // loadFile takes a path here; ReadsALogFromAStreamAsStandardInput calls it with a
            // StreamReader instead.
            Call(form, "loadFile", WriteLog(text));
            return form;
        }

        private static HighlightDisplay DisplayOf(MainForm form)
        {
            return Get<HighlightDisplay>(form, "display");
        }

        private static NextBox BoxOf(MainForm form)
        {
            return Get<NextBox>(form, "nextBox1");
        }

        private static string Shown(MainForm form)
        {
            // Each shown line gets a trailing '|', so two lines read "a|b|" and an empty view
            // reads "".
            HighlightDisplay display = DisplayOf(form);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < display.DisplayedLines; i++)
                sb.Append(display.DisplayBufferLine(i)).Append('|');
            return sb.ToString();
        }

        [Fact]
        public void StartsWithTitleAndOpensAFileGivenItsPath()
        {
            using (MainForm form = OpenLog(Csv))
            {
                // The title carries the program name and version, then the opened file's name,
                // which begins with "hl-" for files from WriteLog.
                Assert.StartsWith("Highlighter 2.0.949.688 - hl-", form.Text);
                Assert.Equal(5, BoxOf(form).LineCount);
                Assert.Equal("alpha,one|beta,two|gamma,three|delta,four|beta,five|", Shown(form));
            }
        }

        [Fact]
        public void ReadsALogFromAStreamAsStandardInput()
        {
            using (MainForm form = new MainForm())
            {
                Call(form, "loadFile", new StreamReader(new MemoryStream(Encoding.ASCII.GetBytes("x 1\ny 2\n"))));
                Assert.Equal("x 1|y 2|", Shown(form));
                // A stream source is named STDIN.
                Assert.Equal("STDIN", DisplayOf(form).SourceFile.FileName);
                // A second load replaces the first, and the multi-byte UTF-8 characters come
                // through whole.
                Call(form, "loadFile", new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes("caf\u00e9 \u2615\n"))));
                Assert.Equal("caf\u00e9 \u2615|", Shown(form));
            }
        }

        [Fact]
        public void ImportsTheClipboardText()
        {
            using (MainForm form = new MainForm())
            {
                Clipboard.Clear();
                // An empty clipboard raises exactly one message box and loads nothing.
                Assert.Equal(new[] { ": Clipboard does not contain RTF or text data OK" }, AnsweringMessageBoxes(() => Click(form, "importFromClipboardToolStripMenuItem_Click")));
                Clipboard.SetText("copied 1\r\ncopied 2");
                Click(form, "importFromClipboardToolStripMenuItem_Click");
                Assert.Equal("copied 1|copied 2|", Shown(form));
            }
        }

        [Fact]
        public void OpensAnMIRDocumentAsCsvAndDeletesItsFileOnExit()
        {
            // The second item lacks Size and the third lacks Name, which become empty cells in
            // "b," and ",3".
            string xml = WriteLog("<Items><Item><Name>a</Name><Size>1</Size></Item><Item><Name>b</Name></Item><Item><Size>3</Size></Item></Items>");
            using (MainForm form = new MainForm())
            {
                // The callback returns false for any other form and true once it has filled the
                // document path into the MIRDocumentForm and clicked OK.
                Answering(() => Click(form, "mIRDocumentToolStripMenuItem_Click"), f =>
                {
                    if (!(f is MIRDocumentForm))
                        return false;
                    Find<TextBox>(f, "textBoxDocument").Text = xml;
                    Find<Button>(f, "buttonOK").PerformClick();
                    return true;
                });
                Assert.Equal("Name,Size|a,1|b,|,3|", Shown(form));
                string csv = DisplayOf(form).SourceFile.FileName;
                // Closing the form deletes the CSV made from the document.
                Call(form, "MainForm_FormClosing", form, new FormClosingEventArgs(CloseReason.UserClosing, false));
                Assert.False(System.IO.File.Exists(csv));
            }
        }

        [Fact]
        public void NumbersTheShownRecordsByFileLineAndSelectsAll()
        {
            using (MainForm form = OpenLog(Csv))
            {
                // Hides both beta rows, leaving alpha, gamma and delta at rows 0, 1 and 2.
                Call(form, "removeFromView", "beta", Color.Gray);
                Assert.Equal(3, (int)Call(form, "nextBox1_RecordNumberNeeded", 1));
                NextBox box = BoxOf(form);
                box.SelectAll();
                Assert.Equal(string.Join(Environment.NewLine, "alpha,one", "gamma,three", "delta,four"), box.SelectedText);

                // The bitmap is fetched before the update; reading its Width afterwards throws
                // ArgumentException, as a disposed Bitmap does.
                Bitmap numbers = Get<Bitmap>(box, "recordNumberOffscreenBmp");
                Call(box, "updateRecordNumbers");
                Assert.Throws<ArgumentException>(() => numbers.Width);

                // A drag inside the first row out to x = 5000 selects that whole row.
                Call(box, "beginSelect", new Point(0, 1));
                Call(box, "updateSelection", new Point(5000, 1));
                Assert.Equal("alpha,one", box.SelectedText);
                Panel text = Get<Panel>(box, "textPanel");
                Point top = text.PointToScreen(text.Location);
                // Moves the real mouse pointer below the text panel; the assertion checks the move
                // took effect before the timer tick, which then extends the selection down to the
                // last shown row.
                Cursor.Position = new Point(top.X + 5, top.Y + text.Height + 20);
                Assert.True(Control.MousePosition.Y > top.Y + text.Height);
                Call(box, "timer_Tick", box, EventArgs.Empty);
                Call(box, "endSelect", new Point(5000, 1));
                Assert.Equal(string.Join(Environment.NewLine, "alpha,one", "gamma,three", "delta,four"), box.SelectedText);
            }
        }

        [Fact]
        public void ZoomsTheOverviewByDragAndUnzoomsByRightClick()
        {
            using (MainForm form = OpenLog(Csv))
            {
                LineHilightOverview overview = Get<LineHilightOverview>(form, "lineHilightOverview1");
                // A left drag from the top to one pixel above the bottom zooms the five-line log
                // to a viewport starting at 0 with Count 4.
                Call(form, "lineHilightOverview1_MouseDown", overview, new MouseEventArgs(MouseButtons.Left, 1, 5, 0, 0));
                Call(form, "lineHilightOverview1_MouseUp", overview, new MouseEventArgs(MouseButtons.Left, 1, 5, overview.Height - 1, 0));
                Assert.Equal(0, overview.Viewport.Start);
                Assert.Equal(4, overview.Viewport.Count);
                // A right click restores the full five lines.
                Call(form, "lineHilightOverview1_MouseUp", overview, new MouseEventArgs(MouseButtons.Right, 1, 5, 0, 0));
                Assert.Equal(5, overview.Viewport.Count);
                Get<TextBox>(form, "tbZStart").Text = "1";
                Get<TextBox>(form, "tbZEnd").Text = "3";
                Click(form, "btnGoZoom_Click");
                Assert.Equal(1, overview.Viewport.Start);
                // The length box shows end minus start, 3 - 1 = 2.
                Assert.Equal("2", Get<TextBox>(form, "tbZLength").Text);
                overview.Viewport.Start = 3;
                overview.Viewport.Count = 5;
                // End is held to the five lines rather than 3 + 5 = 8.
                Assert.Equal(5, overview.Viewport.End);
            }
        }

        [Fact]
        public void HighlightsAKeywordAndReplacesItUnlessCumulative()
        {
            using (MainForm form = OpenLog(Csv))
            {
                HighlightDisplay display = DisplayOf(form);
                Call(form, "performHighlightWithColor", "beta", Color.Red);
                // Without the cumulative box the ALPHA highlight replaces the beta one, and it
                // still hits "alpha,one" despite the case.
                Call(form, "performHighlightWithColor", "ALPHA", Color.Blue);
                Assert.Single(display.HighlightedStrings);
                Assert.Equal(new[] { 0 }, display.HighlightedStrings[0].LinesWithHits);
                // Formatting for row 0 carries the latest highlight's color.
                LineFormatting lf = (LineFormatting)Call(form, "nextBox1_LineFormattingNeeded", 0);
                Assert.Equal(Color.Blue, lf.Highlights[0].Color);

                Get<CheckBox>(form, "chkCumulative").Checked = true;
                Call(form, "performHighlightWithColor", "beta", Color.Red);
                // With cumulative on, beta is added alongside alpha.
                Assert.Equal(2, display.HighlightedStrings.Count);

                // Picks a search mode in which "(" is rejected; the failure raises one message box
                // and adds nothing.
                Get<ComboBox>(form, "comboBox1").SelectedIndex = 2;
                Assert.Single(AnsweringMessageBoxes(() => Call(form, "performHighlightWithColor", "(", Color.Red)));
                Assert.Equal(2, display.HighlightedStrings.Count);
            }
        }

        [Fact]
        public void JumpsToTheNextAndPreviousHighlightedLine()
        {
            StringBuilder log = new StringBuilder();
            for (int i = 0; i < 300; i++)
                log.Append(i == 150 || i == 250 ? "hit here\n" : "nothing " + i + "\n");
            using (MainForm form = OpenLog(log.ToString()))
            {
                NextBox box = BoxOf(form);
                Call(form, "performHighlightWithColor", "hit", Color.Red);
                Call(form, "gotoNextHit");
                Assert.Equal(150, box.CenterDisplayIdx);
                Call(form, "gotoNextHit");
                Assert.Equal(250, box.CenterDisplayIdx);
                Call(form, "gotoPreviousHit");
                // Going back centers row 150, so the view starts half a screen above it.
                Assert.Equal(150 - box.LinesOnScreen / 2, box.CurrentStartingLine);
            }
        }

        [Fact]
        public void ClearsAllHighlights()
        {
            using (MainForm form = OpenLog(Csv))
            {
                Call(form, "performHighlightWithColor", "beta", Color.Red);
                Click(form, "clearAllToolStripMenuItem_Click");
                Assert.Empty(DisplayOf(form).HighlightedStrings);
                // With nothing highlighted, row 1 needs no formatting.
                Assert.Null(Call(form, "nextBox1_LineFormattingNeeded", 1));

                Call(form, "setDelimiter", ",", LogFileType.CSV);
                // Field highlights are cleared by the same menu item.
                Click(form, "highlightUniqueValuesToolStripMenuItem_Click");
                Click(form, "clearAllToolStripMenuItem_Click");
                Assert.Empty(DisplayOf(form).HighlightedStrings);
            }
        }

        [Fact]
        public void RemovesLinesAndReclaimsThemAgain()
        {
            using (MainForm form = OpenLog(Csv))
            {
                // Selects characters 0 to 4 of row 1, "beta", which the next click removes from
                // view.
                Select(form, 1, 0, 4);
                Click(form, "removeToolStripMenuItem_Click");
                Call(form, "removeFromView", "GAMMA", Color.Gray, HighlightInformation.HighlightTypeEnum.Remove, HighlightInformation.SearchTypeEnum.CaseInsensitive);
                Assert.Equal("alpha,one|delta,four|", Shown(form));
                // Both beta rows and gamma are hidden, leaving two of five.
                Assert.Equal(2, BoxOf(form).LineCount);
                // Checking the first entry in the remove manager and pressing OK drops the beta
                // removal only, so gamma stays hidden.
                AnsweringOK<RemoveManagerForm>(() => Click(form, "removeToolStripMenuItem1_Click"),
                    f => Find<CheckedListBox>(f, "checkedListBox1").SetItemChecked(0, true));
                Assert.Equal("alpha,one|beta,two|delta,four|beta,five|", Shown(form));
            }
        }

        [Fact]
        public void ManagesHighlightsRemovingTheOnesChosen()
        {
            using (MainForm form = OpenLog(Csv))
            {
                Get<CheckBox>(form, "chkCumulative").Checked = true;
                Call(form, "performHighlightWithColor", "beta", Color.Red);
                Call(form, "performHighlightWithColor", "delta", Color.Red);
                // The checked second entry, delta, is removed from the highlights.
                AnsweringOK<HLManagerForm>(() => Click(form, "manageToolStripMenuItem_Click"),
                    f => Find<CheckedListBox>(f, "checkedListBox1").SetItemChecked(1, true));
                Assert.Equal("beta", DisplayOf(form).HighlightedStrings.Single().Term);
            }
        }

        [Fact]
        public void MakesAHighlightWithTheColourChosen()
        {
            using (MainForm form = OpenLog(Csv))
            {
                // Presets the color the dialog returns when its OK button is clicked.
                Get<ColorDialog>(form, "colorDialog1").Color = Color.Blue;
                Select(form, 2, 0, 5);
                Answering(() => Click(form, "addToolStripMenuItem_Click"), f =>
                {
                    // Answers whichever form has an OK button and passes over any other.
                    Button ok = Descendants(f).OfType<Button>().FirstOrDefault(b => b.Text == "OK");
                    if (ok == null)
                        return false;
                    ok.PerformClick();
                    return true;
                });
                Assert.Equal(Color.Blue, Get<PictureBox>(form, "pictureBox1").BackColor);
                // The term comes from the selection, characters 0 to 5 of row 2.
                Assert.Equal("gamma", DisplayOf(form).HighlightedStrings.Single().Term);
            }
        }

        [Fact]
        public void ShowsOnlyTheLinesWithTheSelectionAndUndoes()
        {
            using (MainForm form = OpenLog(Csv))
            {
                Call(form, "showOnly", "ta", Color.Green);
                // Keeps the three rows that contain "ta".
                Assert.Equal("beta,two|delta,four|beta,five|", Shown(form));
                Click(form, "undoShowOnlyToolStripMenuItem_Click");
                Assert.Equal(5, BoxOf(form).LineCount);

                Call(form, "showOnly", "ta", Color.Green);
                // A second show-only narrows the first, and one undo after clearing still restores
                // all five rows.
                Call(form, "showOnly", "beta", Color.Green);
                Assert.Equal("beta,two|beta,five|", Shown(form));
                Click(form, "clearAllToolStripMenuItem_Click");
                Click(form, "undoShowOnlyToolStripMenuItem_Click");
                Assert.Equal(5, BoxOf(form).LineCount);
            }
        }

        [Fact]
        public void SetsTheDelimiterAndUniquelyHighlightsAField()
        {
            using (MainForm form = OpenLog(Csv))
            {
                Call(form, "setDelimiter", ",", LogFileType.CSV);
                // The status label shows the delimiter and its code, ',' being 0x2C.
                Assert.Equal("Delimiter: ',' (0x2C)", Get<ToolStripStatusLabel>(form, "toolStripStatusLabel1").Text);
                Click(form, "highlightUniqueValuesToolStripMenuItem_Click");
                HighlightDisplay display = DisplayOf(form);
                // Field 0 holds alpha, beta, gamma, delta and beta again, four distinct values.
                Assert.Equal(4, display.HighlightedStrings.Count);
                HighlightInformation beta = display.HinfoListGet("beta", HighlightInformation.SearchTypeEnum.CaseSensitive, HighlightInformation.HighlightTypeEnum.Field);
                Assert.Equal(new long[] { 1, 4 }, beta.Hg.Map.Keys);
                Call(form, "setDelimiter", "\t", LogFileType.TSV);
                // Changing the delimiter drops the field highlights.
                Assert.Empty(display.HighlightedStrings);
            }
        }

        [Fact]
        public void ParsesDateAndTimeIntoAHistogramWhoseBinsJumpToTheirLines()
        {
            StringBuilder log = new StringBuilder();
            for (int i = 0; i < 200; i++)
                log.Append("event " + i + ",2026-12-01," + (10 + i / 60) + ":" + (i % 60).ToString("00") + ":00\r\n");
            using (MainForm form = OpenLog(log.ToString()))
            {
                Call(form, "setDelimiter", ",", LogFileType.CSV);
                LogFile src = DisplayOf(form).SourceFile;
                src.DateField = 1;
                src.TimeField = 2;
                Click(form, "parseDateTimeToolStripMenuItem_Click");
                EventsOverTimeHistogram histogram = Get<EventsOverTimeHistogram>(form, "histogramForm");
                Assert.Equal(new DateTime(2026, 12, 1, 10, 0, 0), src.OldestEvent);
                Assert.Equal(new DateTime(2026, 12, 1, 13, 19, 0), src.NewestEvent);
                histogram.HistogramClick(new DateTime(2026, 12, 1, 12, 0, 0));
                Assert.Equal(120, BoxOf(form).CurrentStartingLine);
                histogram.Close();
            }
        }

        [Fact]
        public void ParsingWithNoUsableDateOrDateFieldSaysSo()
        {
            // Field 1 holds letters, and field 5 lies past the two fields of each line; both give
            // the same single error.
            foreach (int dateField in new[] { 1, 5 })
            {
                using (MainForm form = OpenLog("a,b\r\nc,d"))
                {
                    Call(form, "setDelimiter", ",", LogFileType.CSV);
                    LogFile src = DisplayOf(form).SourceFile;
                    src.DateField = dateField;
                    src.TimeField = 1;
                    // The one expected message is the parse error followed by its OK button.
                    Assert.Equal(new[] { "ERROR: Could not parse date/time OK" }, AnsweringMessageBoxes(() => Click(form, "parseDateTimeToolStripMenuItem_Click")));
                }
            }
        }

        [Fact]
        public void CopiesHighlightedAndDisplayedLines()
        {
            using (MainForm form = OpenLog(Csv))
            {
                Call(form, "removeFromView", "alpha", Color.Gray);
                Call(form, "performHighlightWithColor", "ta", Color.Red);
                Click(form, "hilightedLinesToolStripMenuItem_Click");
                // The alpha row is removed; the three highlighted rows are copied, each ending in
                // CRLF.
                Assert.Equal("beta,two\r\ndelta,four\r\nbeta,five\r\n", Clipboard.GetText());
                Click(form, "allDisplayedLinesToolStripMenuItem_Click");
                // Every shown row is copied, including unhighlighted gamma but not removed alpha.
                Assert.Equal("beta,two\r\ngamma,three\r\ndelta,four\r\nbeta,five\r\n", Clipboard.GetText());
            }
        }

        [Fact]
        public void SavesTheNonRemovedLines()
        {
            string saved = WriteLog("");
            using (MainForm form = OpenLog(Csv))
            {
                Call(form, "removeFromView", "beta", Color.Gray);
                List<string> messages = AnsweringMessageBoxes(() => DisplayOf(form).SaveToFile(saved));
                // The message reports the three non-removed lines saved.
                Assert.Equal(new[] { "Complete: 3 lines saved OK" }, messages);
                Assert.Equal(new[] { "alpha,one", "gamma,three", "delta,four" }, System.IO.File.ReadAllLines(saved));

                System.IO.File.WriteAllText(saved, "kept");
                Get<SaveFileDialog>(form, "saveFileDialog_activeView").FileName = saved;
                // Cancelling the save dialog raises no message box and leaves the preset text in
                // the file.
                Assert.Empty(AnsweringMessageBoxes(() => Answering(() => Click(form, "saveCurrentViewToolStripMenuItem_Click"), PressCancel)));
                Assert.Equal("kept", System.IO.File.ReadAllText(saved));
            }
        }

        [Fact]
        public void AutoSavedStateIsAppliedWhenTheFileIsOpenedAgainUntilCleared()
        {
            string path = WriteLog(Csv);
            using (MainForm form = new MainForm())
            {
                Call(form, "loadFile", path);
                // Turns on auto-saved state before the highlight and the removal, so both are
                // stored for this path.
                Click(form, "setSessionDefaultToolStripMenuItem_Click");
                Get<TextBox>(form, "textBox1").Text = "gamma";
                Click(form, "btnToolbarHilight_Click");
                Select(form, 1, 0, 4);
                Click(form, "removeToolStripMenuItem_Click");
            }
            using (MainForm form = new MainForm())
            {
                Call(form, "loadFile", path);
                // The reopened file shows the beta removal and keeps the toolbar highlight, which
                // uses the case-insensitive search type.
                Assert.Equal("alpha,one|gamma,three|delta,four|", Shown(form));
                Assert.NotNull(DisplayOf(form).HinfoListGet("gamma", HighlightInformation.SearchTypeEnum.CaseInsensitive, HighlightInformation.HighlightTypeEnum.Highlight));
                // Clearing the state here leaves the third form with all five rows.
                Click(form, "clearStateToolStripMenuItem_Click");
            }
            using (MainForm form = new MainForm())
            {
                Call(form, "loadFile", path);
                Assert.Equal(5, BoxOf(form).LineCount);
            }
        }

        [Fact]
        public void CustomStateIsSavedAndLoaded()
        {
            string state = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".mhl");
            using (MainForm form = OpenLog(Csv))
            {
                Call(form, "setDelimiter", ",", LogFileType.CSV);
                // The term contains the delimiter, so the state file must keep it whole.
                Call(form, "performHighlightWithColor", "a,b", Color.Red);
                Call(form, "SaveStateFile", state, true);

                string cancelled = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".mhl");
                Get<SaveFileDialog>(form, "saveFileDialog_CustomState").FileName = cancelled;
                // Cancelling the custom save dialog writes no file.
                Answering(() => Click(form, "saveCustomToolStripMenuItem_Click"), PressCancel);
                Assert.False(System.IO.File.Exists(cancelled));
            }
            using (MainForm form = OpenLog(Csv))
            {
                // A fresh form reading the state gets back the delimiter and the highlight.
                Call(form, "ReadStateFile", state, true, true);
                Assert.Equal(",", DisplayOf(form).SourceFile.Delimiter);
                Assert.Equal("a,b", DisplayOf(form).HighlightedStrings[0].Term);
            }
        }

        [Fact]
        public void ChangesTheTextFont()
        {
            using (MainForm form = OpenLog(Csv))
            {
                NextBox box = BoxOf(form);
                int lines = box.LinesOnScreen;
                // A larger font fits fewer lines on screen.
                box.TextFont = new Font("Courier New", 30F);
                Assert.True(box.LinesOnScreen < lines);
            }
        }
    }
}
