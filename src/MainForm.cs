/*
 * Main window of a log viewer. A log can be loaded from a command-line path, standard input, the
 * open dialog, drag-and-drop, the clipboard or a MIR document. Each load is wrapped in a
 * HighlightDisplay that holds the highlights, removals and the Map between display lines and file
 * lines. The NextBox text view and the overview control pull their text and formatting through
 * callbacks, and each callback maps indexes through display.Map. Highlight, remove and show-only
 * work runs in modal progress forms against display, after which the labels, overview and view are
 * refreshed. Most user actions end in updateStateFile, which saves state when auto-save is
 * checked, and loading a file from a path replays the saved state through ReadStateFile.
 */
using System.Runtime.InteropServices;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using Sollenex;
using System.Diagnostics;
using ZentaDor;
namespace Highlighter 
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Container for designer components; Dispose releases it.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// Null until the first load succeeds and replaced on each later load; most handlers
        /// dereference it without a check.
        /// </summary>
        private LogFile srcFile = null;
        /// <summary>
        /// Set only by the open-file dialog path.
        /// </summary>
        private string sourceFilename = "";
        /// <summary>
        /// Recreated by InitDisplay for every new srcFile, so highlights and removals never carry
        /// over from one file to the next.
        /// </summary>
        private HighlightDisplay display;
        /// <summary>
        /// Assigned by the date/time parse actions even when drawing fails; while it is non-null,
        /// highlight changes push line times to it. Opening a file through the dialog closes it and
        /// sets it back to null.
        /// </summary>
        private EventsOverTimeHistogram histogramForm;
        /// <summary>
        /// Created once in the constructor and reshown on each MIR open, so the dialog keeps its
        /// fields between uses.
        /// </summary>
        private MIRDocumentForm md;
        /// <summary>
        /// Set true at the start of each load and false when a load runs to completion.
        /// </summary>
        private bool _openingNewFile = true;

        /// <summary>
        /// Sentinel returned by getJumpIndex when no hit lies in the requested direction; it equals
        /// the -1 the backward search returns when it runs off the front.
        /// </summary>
        static readonly int INDEX_NOT_FOUND = -1;

        private int _lastHighlightCount = 0;
        /// <summary>
        /// Copy of the mouse-down event over the overview; MouseUp compares its location to tell a
        /// click from a drag.
        /// </summary>
        MouseEventArgs mouseDownLocation;
        /// <summary>
        /// Mirrors the auto-save menu item's check state and is written into every saved state
        /// file.
        /// </summary>
        private bool _autoSaveState = false;
        /// <summary>
        /// Marks the current file as a temporary CSV produced from a MIR document; OpeningOrExiting
        /// deletes that file by the name held in _fileNameFromMIR.
        /// </summary>
        private bool _fileIsFromMIR = false;
        private string _fileNameFromMIR = "";
        /// <summary>
        /// Recreated after the state is cleared; the other state-file calls in this form go through
        /// StateFileManager's static members.
        /// </summary>
        private StateFileManager ssf = null;
        /// <summary>
        /// doZoom sets a box to clrErrorTb before parsing it and back to this colour after a
        /// successful parse, so a box that fails to parse stays red.
        /// </summary>
        private Color clrDefaultTb = Color.Black;
        private Color clrErrorTb = Color.Red;
        /// <summary>
        /// Records the index found by the most recent successful getJumpIndex search.
        /// </summary>
        int lastJumpedToHighlightIndex = -1;
        /// <summary>
        /// Result of the most recent highlight; the next/previous hit hotkeys walk its
        /// LinesWithHits and do nothing while it is null.
        /// </summary>
        private HighlightInformation _lastHighlightInfo = null;
        /// <summary>
        /// Menu items are matched by their Text, captured here from the designer labels, so these
        /// arrays stay in sync only as long as the menu text is not changed at run time.
        /// </summary>
        string[] selectionContextText;
        string[] fieldOpsContextText;
        /// <summary>
        /// When false, each new highlight first clears every existing highlight.
        /// </summary>
        private bool _cumulativeHighlights = false;
        /// <summary>
        /// The splash screen is shown modally, so construction waits until the user closes it, and
        /// only then are the forms and controls built.
        /// </summary>
        public MainForm()
        {
            //Splash Screen
            SplashScreen sp = new SplashScreen();
            sp.StartPosition = FormStartPosition.CenterParent;
            sp.ShowDialog();

            //Load state file manager
            ssf = new StateFileManager();

            md = new MIRDocumentForm();

            // The lines below touch controls, and those fields are null until this call has
            // created them.
            InitializeComponent();

            this.Text = Application.ProductName + " " +  Highlighter.Properties.Settings.Default.Version;
            // Any change to the overview's lines resets the zoom to the whole file.
            lineHilightOverview1.LinesChanged += lineHilightOverview1_LinesChanged;

            // Index 1 is "Case Insensitive" in the search-mode list, which makes it the default
            // mode passed to the highlight form.
            comboBox1.SelectedIndex = 1;
            // Kept disabled until prepDisplay enables it after a file has loaded.
            contextMenuStripRTB.Enabled = false;
            //For 'enable selection context menu items'
            selectionContextText = new string[5]{
                this.removeToolStripMenuItem.Text,
                this.removeSelectionToolStripMenuItem.Text,
                this.onlyShowToolStripMenuItem.Text,
                this.addWithColorToolStripMenuItem.Text,
                this.highlightToolStripMenuItem.Text
            };
            //For 'enable field context menu items'
            fieldOpsContextText = new string[4]{
                this.defineAsDateFieldToolStripMenuItem.Text,
                this.defineThisFieldAsTimeFieldToolStripMenuItem.Text,
                this.parseDateTimeToolStripMenuItem.Text,
                this.highlightUniqueValuesToolStripMenuItem.Text
            };
        }

        /// <summary>
        /// Subscribed on every load but does nothing.
        /// </summary>
        void srcFile_EventDateTimeFieldsParsed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A command-line argument after the executable path is taken as the file to open. Without
        /// one, the form tries standard input, where Peek() &gt;= 0 means at least one character is
        /// waiting. An IOException is swallowed so that the window still starts when there is no
        /// readable input.
        /// </summary>
        public void Form1_Load(object sender, EventArgs e)
        {
            statusLabelBottomLeft.Text = "";
            if (Environment.GetCommandLineArgs().Length > 1)
            {
                loadFile(Environment.GetCommandLineArgs()[1]);
            }
            else
            {
                try
                {
                    StreamReader sourceStream = new StreamReader(Console.OpenStandardInput());
                    if (sourceStream != null && sourceStream.Peek() >= 0)
                    {
                        loadFile(sourceStream);
                        sourceStream.Close();
                    }
                }
                catch (IOException)
                {
                }
            }
            // Syncs the flag with the checkbox's initial state.
            _cumulativeHighlights = chkCumulative.Checked;
            // Red becomes the default for both the colour dialog and the swatch. Most highlight
            // actions use the swatch's BackColor, while the Enter key in textBox1 uses
            // colorDialog1.Color; the handlers shown here keep the two equal.
            colorDialog1.Color = Color.Red;
            pictureBox1.BackColor = Color.Red;
            pictureBox1.Refresh();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Needs both srcFile and display to be set. It refreshes the status counts, gives the
        /// overview a fresh empty black group sized to every file line, with MaximumLineLength
        /// taken from the longest line so bar widths scale to it, and sets the NextBox line count
        /// to the lines still displayed.
        /// </summary>
        private void UpdateDisplay()
        {
            statusLabelBottomLeft.Text = srcFile.LineCount + " lines, longest is number " + srcFile.LongestLine.LineNumber + ".";
            statusLabelBottomRight.Text = display.DisplayedLines + " displayed (" + display.HiddenLines + " hidden).";
            lineHilightOverview1.Count = srcFile.LineCount;
            lineHilightOverview1.Lines = new Sollenex.HilightGroup();
            lineHilightOverview1.MaximumLineLength = srcFile.LongestLine.CharCount;
            lineHilightOverview1.Lines.Color = Color.Black;
            lineHilightOverview1.MinimumThickness = 0.0000001f;
            nextBox1.LineCount = display.DisplayedLines;
            if (nextBox1.LinesOnScreen > 0 && nextBox1.CurrentStartingLine >= nextBox1.LineCount)
            {
                nextBox1.GoToLine(Math.Max(0, nextBox1.LineCount - nextBox1.LinesOnScreen));
            }
            nextBox1.ForceUpdate();
            nextBox1.Focus();
        }

        /// <summary>
        /// Creates a new display bound to the current srcFile. Its change event redraws the
        /// overview.
        /// </summary>
        private void InitDisplay()
        {
            display = new HighlightDisplay(srcFile);
            display.HighlightsChanged += display1_HighlightsChanged;

            UpdateDisplay();
        }

        /// <summary>
        /// Returns the index of the first non-whitespace char.
        /// </summary>
        private int firstNonWhitespace(string s)
        {
            // Counts the leading spaces and tabs: "  \tab" gives 3. A string that is empty or made
            // only of spaces and tabs runs past its end and throws IndexOutOfRangeException.
            int i = 0;
            while (s[i] == ' ' || s[i] == '\t')
            {
                i++;
            }
            return i;
        }
        /// <summary>
        /// Returns the index of the last non-whitespace char.
        /// Whitespace is "[ \t\r\n]".
        /// </summary>
        private int lastNonWhitespace(string s)
        {
            // Scans back over trailing whitespace but never below index 0. "ab  " gives 1.
            // Reaching index 0 returns s.Length instead, so both "a  " and "a" give their lengths,
            // 3 and 1. An empty string throws.
            int i = s.Length - 1;
            while ((s[i] == ' ' || s[i] == '\t' || s[i] == '\r' || s[i] == '\n') && i > 0)
            {
                i--;
            }
            if (i == 0) return s.Length;
            return i;
        }

        /// <summary>
        /// Rejects, without any message, a term that contains a control character or any character
        /// from 0x7F to 0xFF (accented Latin-1 letters included), an empty term, and any call made
        /// before a file is loaded.
        /// </summary>
        private void performHighlightWithColor(string stringToHighlight, Color colorToUse)
        {
            if (Regex.Match(stringToHighlight, "[\\x00-\\x1F\\x7F-\\xFF]").Success)
            {
                return;
            }
            if (stringToHighlight.Length == 0)
            {
                return;
            }
            if (display == null)
            {
                return;
            }
            highlightStatusLabel.Text = "Searching...";
            textBox1.AutoCompleteCustomSource.Add(stringToHighlight);

            // In non-cumulative mode the new term replaces every existing highlight.
            if (!_cumulativeHighlights)
            {
                display.ClearHighlights();
            }
            // The modal form does the search against display, using the selected search mode, and
            // hands back the resulting HighlightInformation through lastHinfo.
            PerformingHighlightForm phf = new PerformingHighlightForm();
            phf.StartPosition = FormStartPosition.CenterParent;
            phf.display = display;
            phf.comboBox1 = comboBox1;
            phf.colorToUse = colorToUse;
            phf.stringToHighlight = stringToHighlight;
            phf.selectedIndex = comboBox1.SelectedIndex;
            phf.ShowDialog();
            // Becomes the target list for the next/previous hit hotkeys.
            _lastHighlightInfo = phf.lastHinfo;
            UpdateStatusHilights();

            nextBox1.ForceUpdate();
            // Updates the histogram, if one is open, with the times of this term's lines.
            UpdateHistoHilightTimes(stringToHighlight);
            nextBox1.ForceUpdate();
        }

        /// <summary>
        /// Clears every highlight, then saves if auto-save is on.
        /// </summary>
        private void removeHIghlightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            clearHighlights();
            updateStateFile();
        }

        /// <summary>
        /// With 12 lines hit by the last search and a HighlightCount of 3, the label reads
        /// "Highlighted 12 items, 3 Total".
        /// </summary>
        private void UpdateStatusHilights()
        {
            if (_lastHighlightInfo != null)
            {
                highlightStatusLabel.Text = "Highlighted " + _lastHighlightInfo.LinesWithHits.Count + " items, " + display.HighlightCount + " Total";
            }
            else
            {
                highlightStatusLabel.Text = "Highlighted 0 items, " + display.HighlightCount + " Total";
            }
        }

        /// <summary>
        /// Gathers the timestamp of every hit line from Highlight-type entries only. A line hit by
        /// two terms contributes its time twice.
        /// </summary>
        private List<DateTime> KeywordList2DateTimeList(List<HighlightInformation> existing)
        {
            List<DateTime> tmp = new List<DateTime>();
            foreach (HighlightInformation hinfo in existing)
            {
                if (hinfo.HighlightType == HighlightInformation.HighlightTypeEnum.Highlight)
                {
                    foreach (int line in hinfo.LinesWithHits)
                    {
                        tmp.Add(srcFile.GetLineDateTime(line));
                    }
                }
            }
            return tmp;
        }

        /// <summary>
        /// Runs only while a histogram exists. It collects the distinct times of lines hit by
        /// entries whose Term equals the string and whose type is anything but Remove.
        /// HighlightTimes is assigned, not appended to, so afterwards the histogram shows only this
        /// term's times.
        /// </summary>
        private void UpdateHistoHilightTimes(string stringToHighlight)
        {
            if (histogramForm != null)
            {
                List<DateTime> highlightTimes = new List<DateTime>();
                // The list is enumerated only while HighlightsMutex is held, as every other reader
                // in this form that takes the mutex also does.
                display.HighlightsMutex.WaitOne();
                foreach (HighlightInformation hinfo in display.HighlightedStrings)
                {
                    if (hinfo.Term.Equals(stringToHighlight) && hinfo.HighlightType != HighlightInformation.HighlightTypeEnum.Remove)
                    {
                        foreach (int line in hinfo.LinesWithHits)
                        {
                            if (!highlightTimes.Contains(srcFile.GetLineDateTime(line)))
                            {
                                highlightTimes.Add(srcFile.GetLineDateTime(line));
                            }
                        }
                    }
                }
                display.HighlightsMutex.ReleaseMutex();
                histogramForm.HighlightTimes = highlightTimes;
                histogramForm.DrawHistogram();
            }
        }

        /// <summary>
        /// Calls UpdateHistoHilightTimes for each non-Remove term while already holding the mutex,
        /// which works because a Mutex can be re-entered by the thread that owns it. Each call
        /// replaces the histogram's times, so with terms A then B the histogram ends up showing
        /// only B's lines.
        /// </summary>
        private void UpdateAllHistoHilightTimes()
        {
            display.HighlightsMutex.WaitOne();
            foreach (HighlightInformation hinfo in display.HighlightedStrings)
            {
                if (hinfo.HighlightType == HighlightInformation.HighlightTypeEnum.Remove) continue;
                UpdateHistoHilightTimes(hinfo.Term);
            }
            display.HighlightsMutex.ReleaseMutex();
        }

        /// <summary>
        /// delimiterDialogue already saves on OK; this saves again whatever the dialog returned.
        /// </summary>
        private void delimiterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            delimiterDialogue();
            updateStateFile();
        }

        /// <summary>
        /// Handler for the context menu's "Remove" item. It hides the lines that contain the
        /// selected text.
        /// </summary>
        private void getOutOfMyFaceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            removeFromView();
            updateStateFile();
        }

        private void removeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            removeFromView();
            updateStateFile();
        }

        /// <summary>
        /// Highlights the selected text in the swatch colour.
        /// </summary>
        private void highlightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            performHighlightWithColor(nextBox1.SelectedText, pictureBox1.BackColor);
            updateStateFile();
        }

        /// <summary>
        /// Enables the item and recurses into its submenus; parents always stay enabled. A leaf
        /// whose Text is in selectionContextText is then disabled when the selection spans more
        /// than one line or is empty. Every item is cast to ToolStripMenuItem, so a separator or
        /// other item type in this menu would throw InvalidCastException.
        /// </summary>
        private void menuItemSelectionSwitch(ToolStripItem mItem)
        {
            mItem.Enabled = true;
            if (((ToolStripMenuItem)mItem).DropDownItems.Count > 0)
            {
                foreach (ToolStripItem mItemChild in ((ToolStripMenuItem)mItem).DropDownItems)
                {
                    menuItemSelectionSwitch(mItemChild);
                }
            }
            else
            {
                foreach (string text in selectionContextText)
                {
                    if (text.Equals(mItem.Text))
                    {
                        if(nextBox1.Selection != null && nextBox1.Selection.FirstLine != nextBox1.Selection.LastLine)
                        {
                            mItem.Enabled = false;
                        }
                        else if (nextBox1.SelectedText == null || nextBox1.SelectedText.Length < 1)
                        {
                            mItem.Enabled = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Before any file is loaded the items are left as they are; the menu itself is disabled
        /// until then.
        /// </summary>
        private void contextMenuStripRTB_Opening(object sender, CancelEventArgs e)
        {
            if (srcFile == null)
            {
                return;
            }
            foreach (ToolStripItem mItem in contextMenuStripRTB.Items)
            {
                menuItemSelectionSwitch(mItem);
            }
        }

        /// <summary>
        /// Sets the enabled state of the Field Operations leaves that appear in
        /// fieldOpsContextText. Apache logs get date and time fields disabled, with parsing and
        /// unique highlighting enabled. For other types, everything is disabled while no delimiter
        /// is set, and Parse stays disabled until both DateField and TimeField differ from -1.
        /// Items that are not in the list, such as Set Delimiter and Clear Field Highlights, keep
        /// their current state.
        /// </summary>
        private void menuItemFieldOpsSwitch(ToolStripItem mItem)
        {
            if (((ToolStripMenuItem)mItem).DropDownItems.Count > 0)
            {
                foreach (ToolStripItem mItemChild in ((ToolStripMenuItem)mItem).DropDownItems)
                {
                    menuItemSelectionSwitch(mItemChild);
                }
            }
            else
            {
                foreach (string text in fieldOpsContextText)
                {
                    if (text.Equals(mItem.Text))
                    {
                        if (srcFile.FileType == LogFileType.ApacheLog)
                        {
                            if (text.Equals(defineAsDateFieldToolStripMenuItem.Text) || text.Equals(defineThisFieldAsTimeFieldToolStripMenuItem.Text))
                            {
                                mItem.Enabled = false;
                            }
                            else
                            {
                                mItem.Enabled = true;
                            }
                        }
                        else if (mItem.Text.Equals(setDelimiterToolStripMenuItem.Text))
                        {
                            mItem.Enabled = true;
                        }
                        else if (srcFile.Delimiter.Equals(String.Empty))
                        {
                            mItem.Enabled = false;
                        }
                        else if ((srcFile.DateField == -1 || srcFile.TimeField == -1) && text.Equals(parseDateTimeToolStripMenuItem.Text))
                        {
                            mItem.Enabled = false;
                        }
                        else
                        {
                            mItem.Enabled = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The states are recomputed each time the submenu opens, so they always reflect the
        /// current delimiter and field settings.
        /// </summary>
        private void fieldOperationsToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            if (srcFile == null)
            {
                return;
            }
            foreach (ToolStripItem mItem in fieldOperationsToolStripMenuItem.DropDownItems)
            {
                menuItemFieldOpsSwitch(mItem);
            }
        }

        private void removeHighlightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            clearHighlights();
            updateStateFile();
        }

        /// <summary>
        /// Shows the modal delimiter form. On OK it applies the typed delimiter with the file type
        /// the form reports, then saves; on any other result nothing changes.
        /// </summary>
        private void delimiterDialogue()
        {
            FieldDelimiterForm fdf = new FieldDelimiterForm();
            fdf.StartPosition = FormStartPosition.CenterParent;
            fdf.custDelimiterTextBox = "";
            fdf.ShowDialog();
            if (fdf.DialogResult != DialogResult.OK)
            {
                //Do nothing
            }
            else
            {
                setDelimiter(fdf.custDelimiterTextBox, fdf.UserDefinedDel);
                updateStateFile();
            }
        }

        /// <summary>
        /// The file type is set first. A changed delimiter shifts every column, so all Field-type
        /// highlights are dropped. The status label then shows the delimiter: "," becomes
        /// "Delimiter: ',' (0x2C)"; a tab, which is not printable, becomes "Delimiter: '' (0x9)";
        /// and Apache becomes "Delimiter: 'Apache".
        /// </summary>
        private void setDelimiter(string delim, LogFileType type)
        {
            srcFile.FileType = type;
            if (!srcFile.Delimiter.Equals(delim))
            {
                //Destroy all field highlights
                bool updated = false;
                // The loop runs over an array copy because RemoveHinfo changes the list, and a
                // List cannot be modified while it is being enumerated.
                foreach (HighlightInformation hinfo in display.HighlightedStrings.ToArray())
                {
                    if (hinfo.HighlightType == HighlightInformation.HighlightTypeEnum.Field)
                    {
                        display.RemoveHinfo(hinfo);
                    }
                    // Set for every entry, not only Field ones, so the overview is notified
                    // whenever the list was non-empty.
                    updated = true;
                }
                if (updated)
                {
                    lineHilightOverview1.LinesChangedNotify();
                }
            }
            srcFile.Delimiter = delim;
            StringBuilder sb = new StringBuilder("Delimiter: '");
            char c = '\0';
            // For a non-Apache type an empty delimiter makes Delimiter[0] throw; the catch returns
            // early and leaves the old label in place.
            try
            {
                if (type != LogFileType.ApacheLog)
                {
                    c = srcFile.Delimiter[0];
                }
                else
                {
                    switch (type)
                    {
                        case LogFileType.ApacheLog:
                            sb.Append("Apache");
                            break;
                    }
                }
                if (type != LogFileType.ApacheLog && c >= ' ' && c <= '~')
                {
                    sb.Append(c.ToString());
                }
            }
            catch (Exception)
            {
                return;
            }
            if (type != LogFileType.ApacheLog)
            {
                sb.Append("' (0x" + Convert.ToByte(c).ToString("X") + ")");
            }
            toolStripStatusLabel1.Text = sb.ToString();
        }

        /// <summary>
        /// Stores the field index under the underline cursor, as computed by getFieldWeAreIn.
        /// </summary>
        private void defineThisFieldAsTimeFieldToolStripMenuItem_Click(object sender, EventArgs e)
        {
            srcFile.TimeField = getFieldWeAreIn();
            updateStateFile();
        }

        private void defineAsDateFieldToolStripMenuItem_Click(object sender, EventArgs e)
        {
            srcFile.DateField = getFieldWeAreIn();
            updateStateFile();
        }

        /// <summary>
        /// Parses the date and time fields, then collects one timestamp per file line plus the
        /// times of lines already highlighted. If drawing fails, histogramForm is still assigned,
        /// so later highlight updates keep calling DrawHistogram on it.
        /// </summary>
        private void parseDateTimeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            srcFile.setTime();
            List<DateTime> datetimein = new List<DateTime>();
            for (int i = 0; i < srcFile.LineCount; i++)
            {
                datetimein.Add(srcFile.GetLineDateTime(i));
            }
            //support already-highlighted lines
            List<DateTime> highlightTimes = KeywordList2DateTimeList(display.HighlightedStrings);

            histogramForm = new EventsOverTimeHistogram(datetimein, highlightTimes);
            if (histogramForm.DrawHistogram())
            {
                histogramForm.HistogramClick += OnHistogramClick;
                showHistogram();
            }
            else
            {
                MessageBox.Show("Could not parse date/time", "ERROR");
            }
        }

        /// <summary>
        /// Shown non-modally at a fixed 640x320, so the main form stays usable and histogram clicks
        /// can navigate the view.
        /// </summary>
        private void showHistogram()
        {
            histogramForm.StartPosition = FormStartPosition.CenterScreen;
            histogramForm.Size = new Size(640, 320);
            histogramForm.BringToFront();
            histogramForm.Show();
        }

        private void MainForm_Resize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Text typed in the keyword box takes priority over the selection in the view.
        /// </summary>
        private void btnToolbarHilight_Click(object sender, EventArgs e)
        {
            if (textBox1.Text.Length > 0)
            {
                performHighlightWithColor(textBox1.Text, pictureBox1.BackColor);
                updateStateFile();
            }
            else if (!String.IsNullOrEmpty(nextBox1.SelectedText))
            {
                performHighlightWithColor(nextBox1.SelectedText, pictureBox1.BackColor);
                updateStateFile();
            }
        }

        /// <summary>
        /// Resets the zoom to span the whole file.
        /// </summary>
        private void lineHilightOverview1_LinesChanged(object sender, EventArgs e)
        {
            zoomLHO(0, srcFile.LineCount);
        }

        /// <summary>
        /// Ignored until a file is loaded; MouseUp relies on this copy.
        /// </summary>
        private void lineHilightOverview1_MouseDown(object sender, MouseEventArgs e)
        {
            if (display == null) return;

            mouseDownLocation = new MouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);
        }

        private void lineHilightOverview1_MouseUp(object sender, MouseEventArgs e)
        {
            if (display == null) return;

            if (mouseDownLocation == null) return;

            if (e.Button.Equals(MouseButtons.Right))
            {
                zoomLHO(0, lineHilightOverview1.Viewport.Fullsize);
                return;
            }
            if (e.Location.Equals(mouseDownLocation.Location))
            {
                scrollToMouse(e.Y);
            }
            else
            {
                int mouseMinY = Math.Min(mouseDownLocation.Y, e.Y);
                int mouseMaxY = Math.Max(mouseDownLocation.Y, e.Y);

                scrollToMouse(mouseMinY);

                int startLine = getLineFromMouse(mouseMinY);
                int endLine = getLineFromMouse(mouseMaxY);
                zoomLHO(startLine, endLine);
            }
            nextBox1.Focus();
        }

        /// <summary>
        /// Converts the y coordinate to a file line index, then to its line number, then to a
        /// display line. Out-of-range results are ignored.
        /// </summary>
        private void scrollToMouse(int lineno)
        {
            int actualLine = getLineFromMouse(lineno);
            if (actualLine >= 0 && actualLine < srcFile.LineCount)
            {
                nextBox1.GoToLine(display.Map.GetDisplayLine(srcFile.GetLineNumber(actualLine)));
            }
        }

        /// <summary>
        /// Maps y proportionally across all the lines, then scales by the viewport Ratio and
        /// offsets by its Start so that the result falls inside the zoomed range. With Count 10000,
        /// Height 400 and y=100 the first step gives 2500; with Ratio 0.1 and Start 2000 the result
        /// is floor(250) + 2000 = 2250.
        /// </summary>
        private int getLineFromMouse(int clickY)
        {
            int lineNumber = (int)(lineHilightOverview1.Count * ((float)clickY / lineHilightOverview1.Height));

            lineNumber = (int)Math.Floor(lineNumber * lineHilightOverview1.Viewport.Ratio) + lineHilightOverview1.Viewport.Start;
            return lineNumber;
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form af = new AboutHighlighter();
            af.ShowDialog();
        }

        /// <summary>
        /// Writes the view through display.SaveToFile, which the menu labels as the non-removed
        /// lines; cancelling the dialog does nothing.
        /// </summary>
        private void saveCurrentViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (saveFileDialog_activeView.ShowDialog() != DialogResult.OK) return;
            if (display != null && saveFileDialog_activeView.FileName.Length > 0)
            {
                display.SaveToFile(saveFileDialog_activeView.FileName);
            }
        }

        /// <summary>
        /// Needs a delimiter. The overview's background work is cancelled before the modal form
        /// changes the highlights, and the label then reports how many unique values were found.
        /// </summary>
        private void highlightUniqueValuesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (srcFile.Delimiter.Length > 0)
            {
                int fieldWeAreIn = getFieldWeAreIn();
                lineHilightOverview1.CancelWork();
                PerformFieldUniqueHighlightForm pfuhf = new PerformFieldUniqueHighlightForm();
                pfuhf.StartPosition = FormStartPosition.CenterParent;
                pfuhf.display = display;
                pfuhf.fieldWeAreIn = fieldWeAreIn;
                pfuhf.ShowDialog();

                highlightStatusLabel.Text = pfuhf.uniqueVals + " unique values";
                nextBox1.ForceUpdate();
                updateStateFile();
            }
            else
            {
                MessageBox.Show("No delimiter defined.\nPlease define a delimiter.");
            }
        }

        private void setDelimiterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            delimiterDialogue();
        }

        /// <summary>
        /// Clears every highlight and also clears the histogram's highlight times.
        /// </summary>
        private void clearAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            lineHilightOverview1.CancelWork();
            clearHighlights();
            nextBox1.ForceUpdate();
            updateStateFile();
            if (histogramForm != null)
            {
                histogramForm.ClearHighlights();
            }
        }

        /// <summary>
        /// Hides the lines that contain the selection, using the light-gray Remove type and a
        /// case-sensitive match.
        /// </summary>
        private void removeFromView()
        {
            if (nextBox1.SelectedText != null)
            {
                removeFromView(nextBox1.SelectedText, Color.LightGray);
            }
        }

        /// <summary>
        /// Replays a saved entry with its own colour, highlight type and search type; ReadStateFile
        /// uses this.
        /// </summary>
        private void removeFromView(HighlightInformation hInfoIn)
        {
            removeFromView(hInfoIn.Term, hInfoIn.Hg.Color, hInfoIn.HighlightType, hInfoIn.SearchType);
        }

        private void removeFromView(string searchString, Color color)
        {
            if (searchString == null)
            {
                return;
            }
            removeFromView(searchString, color, HighlightInformation.HighlightTypeEnum.Remove, HighlightInformation.SearchTypeEnum.CaseSensitive);
        }

        /// <summary>
        /// The file line at the top of the view is noted before the removal, because display
        /// indexes shift once lines are hidden. Afterwards it is mapped back to its new display
        /// index so the view stays on the same file line.
        /// </summary>
        private void removeFromView(string searchString, Color color, HighlightInformation.HighlightTypeEnum highlightType, HighlightInformation.SearchTypeEnum searchType)
        {
            int startLine = display.Map.GetFileLine(nextBox1.CurrentStartingLine);
            lineHilightOverview1.CancelWork();
            PerformingRemoveForm prf = new PerformingRemoveForm();
            prf.StartPosition = FormStartPosition.CenterParent;
            prf.display = display;
            prf.searchString = searchString;
            prf.color = color;
            prf.highlightType = highlightType;
            prf.searchType = searchType;
            prf.ShowDialog();
            nextBox1.ClearSelection();
            nextBox1.GoToLine(display.Map.GetDisplayLine(startLine));
            nextBox1.ForceUpdate();
            UpdateDisplay();
        }

        /// <summary>
        /// Shows only the lines that contain the selection.
        /// </summary>
        private void showOnly()
        {
            if (nextBox1.SelectedText != null)
            {
                showOnly(nextBox1.SelectedText, Color.Green);
            }
        }

        /// <summary>
        /// Uses the same keep-position pattern as removeFromView around the modal ShowOnlyForm; the
        /// colour argument is not passed to the form.
        /// </summary>
        private void showOnly(string searchString, Color color)
        {
            lineHilightOverview1.CancelWork();
            int startLine = display.Map.GetFileLine(nextBox1.CurrentStartingLine);

            ShowOnlyForm sof = new ShowOnlyForm();
            sof.StartPosition = FormStartPosition.CenterParent;
            sof.Display = display;
            sof.InclusionString = searchString;
            sof.ShowDialog();
            nextBox1.ClearSelection();
            nextBox1.GoToLine(display.Map.GetDisplayLine(startLine));
            UpdateDisplay();
        }

        private void clearHighlights()
        {
            lineHilightOverview1.CancelWork();
            display.ClearHighlights();
            highlightStatusLabel.Text = "Highlighted " + display.HighlightCount + " items";
        }

        private void showOnlyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showOnly();
            updateStateFile();
        }

        /// <summary>
        /// Accepts only 0 &lt;= start &lt;= end &lt;= Fullsize and ignores anything else without a
        /// message. start 100 and end 250 give len 150, which is applied to the overview, the zoom
        /// map overlay and the three text boxes; start equal to end gives len 0.
        /// </summary>
        private void zoomLHO(int start, int end)
        {
            if (start < 0 || end < start || end > lineHilightOverview1.Viewport.Fullsize) return;
            int len = end - start;
            lineHilightOverview1.Zoom(new Viewport(start, len, lineHilightOverview1.Viewport.Fullsize));
            zoomMap.SetZoomOverlay(start, len, lineHilightOverview1.Viewport.Fullsize);
            tbZStart.Text = start.ToString();
            tbZEnd.Text = end.ToString();
            tbZLength.Text = len.ToString();
        }
        /// <summary>
        /// Handler for "Remove Lines Containing Selection".
        /// </summary>
        private void addToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            removeFromView();
            updateStateFile();
        }

        /// <summary>
        /// The manager form is given the live highlight list. On any result but Cancel, every entry
        /// in its RemoveList is taken out of display, and then the status label, the histogram, the
        /// view and the state file are refreshed.
        /// </summary>
        private void manageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            HLManagerForm mngerForm = new HLManagerForm(display.HighlightedStrings);
            mngerForm.StartPosition = FormStartPosition.CenterParent;
            mngerForm.Invalidate();
            if (mngerForm.ShowDialog() == DialogResult.Cancel)
            {
                //do nothing.
            }
            else
            {
                foreach (HighlightInformation hinfo in mngerForm.RemoveList)
                {
                    //if in here, it was removed.
                    display.RemoveHinfo(hinfo);
                }
                UpdateStatusHilights();

                //update histo times
                UpdateAllHistoHilightTimes();
                nextBox1.ForceUpdate();
                updateStateFile();
            }
        }

        /// <summary>
        /// Reclaiming a Remove entry drops it from display, which brings its lines back. The first
        /// UpdateDisplay raises NextBox.LineCount before GoToLine aims at a line that may lie
        /// beyond the old count; the top file line saved beforehand keeps the position.
        /// </summary>
        private void removeToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            RemoveManagerForm rmngerForm = new RemoveManagerForm(display.HighlightedStrings);
            rmngerForm.StartPosition = FormStartPosition.CenterParent;
            int oldLine = display.Map.GetFileLine(nextBox1.CurrentStartingLine);
            if (rmngerForm.ShowDialog() == DialogResult.Cancel)
            {
                //do nothing.
            }
            else
            {
                foreach (HighlightInformation hinfo in rmngerForm.ReclaimList)
                {
                    //if in here, it was reclaimed.
                    display.RemoveHinfo(hinfo);
                }

                UpdateDisplay();
                nextBox1.GoToLine(display.Map.GetDisplayLine(oldLine));
                UpdateStatusHilights();
                UpdateDisplay();
                //update histo times
                UpdateAllHistoHilightTimes();
                updateStateFile();
            }
        }

        /// <summary>
        /// Copies every line still displayed to the clipboard.
        /// </summary>
        private void allDisplayedLinesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            display.SendActiveLinesToClipboard();
        }

        private void hilightedLinesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            display.SendHighlightedLinesToClipboard();
        }

        /// <summary>
        /// The histogram belongs to the old file, so it is closed whenever the dialog returns OK,
        /// even if loading is then cancelled.
        /// </summary>
        private void loadFile()
        {
            openFileDialog1.Filter = "All Files|*.*";
            DialogResult diaRes = openFileDialog1.ShowDialog();
            
            if (diaRes == DialogResult.OK)
            {
                sourceFilename = openFileDialog1.FileName;
                loadFile(sourceFilename);
            }
            if (diaRes == DialogResult.OK && histogramForm != null)
            {
                //Hide old histogram, no longer matches source file
                histogramForm.Close();
                histogramForm = null;
            }
        }

        /// <summary>
        /// An empty stream returns at once. The current file is closed only after the loading form
        /// succeeds, and then the new file replaces it. This path does not read a state file.
        /// </summary>
        private void loadFile(StreamReader sourceStream)
        {
            _openingNewFile = true;
            if (sourceStream.Peek() < 0)
            {
                _openingNewFile = false;
                return;
            }
            FileLoadingForm flf = new FileLoadingForm(sourceStream);
            flf.StartPosition = FormStartPosition.CenterParent;
            DialogResult diaRes = flf.ShowDialog();
            if (diaRes == DialogResult.OK)
            {
                OpeningOrExiting();
                srcFile = flf.NewLogFile;
            }
            else
            {
                return;
            }
            nextBox1.LineCount = srcFile.LineCount;
            // Still acts on the old display; prepDisplay replaces that display just below.
            removeAllHighlights();
            srcFile.EventDateTimeFieldsParsed += srcFile_EventDateTimeFieldsParsed;
            prepDisplay();
            nextBox1.ForceUpdate();
            _openingNewFile = false;
        }

        /// <summary>
        /// Closes the current file, and deletes any MIR temp file, before the new load starts.
        /// After a successful load the display is built, and then the auto-saved state for this
        /// file is replayed.
        /// </summary>
        private void loadFile(string sourceFilename)
        {
            OpeningOrExiting();
            _openingNewFile = true;
            if (sourceFilename != null && sourceFilename.Length > 0)
            {
                lineHilightOverview1.CancelWork();
                FileLoadingForm flf = new FileLoadingForm(sourceFilename);
                flf.StartPosition = FormStartPosition.CenterParent;
                DialogResult diaRes = flf.ShowDialog();
                if (diaRes == DialogResult.OK)
                {
                    srcFile = flf.NewLogFile;
                    removeAllHighlights();
                    srcFile.EventDateTimeFieldsParsed += srcFile_EventDateTimeFieldsParsed;
                    prepDisplay();
                    nextBox1.LineCount = srcFile.LineCount;
                    ReadStateFile(false);
                    nextBox1.ForceUpdate();
                }
                else
                {
                    return;
                }
            }
            _openingNewFile = false;
        }

        /// <summary>
        /// Enter highlights the typed term in colorDialog1's colour, moves the caret to the end and
        /// returns focus to the view so the hotkeys reach it.
        /// </summary>
        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                performHighlightWithColor(textBox1.Text, colorDialog1.Color);
                textBox1.Select(textBox1.Text.Length, 0);
                textBox1.ScrollToCaret();
                updateStateFile();
                nextBox1.Focus();
            }
        }

        /// <summary>
        /// Picks a colour first and makes it the new swatch colour, then highlights the selection;
        /// cancelling the dialog does nothing.
        /// </summary>
        private void addToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() != DialogResult.Cancel)
            {
                pictureBox1.BackColor = colorDialog1.Color;
                performHighlightWithColor(nextBox1.SelectedText, pictureBox1.BackColor);
                updateStateFile();
            }
        }

        /// <summary>
        /// Clears the old display's list directly, without raising its change event.
        /// </summary>
        private void removeAllHighlights()
        {
            highlightStatusLabel.Text = "No Highlights";
            if (display != null)
            {
                display.HighlightedStrings.Clear();
            }
        }

        /// <summary>
        /// Order matters: background overview work is cancelled before the display is rebuilt, and
        /// the view returns to the top. The context menu is enabled and the title gains the file
        /// name.
        /// </summary>
        private void prepDisplay()
        {
            lineHilightOverview1.CancelWork();
            InitDisplay();
            nextBox1.GoToLine(0);
            contextMenuStripRTB.Enabled = true;
            this.Text = Application.ProductName + " " + Highlighter.Properties.Settings.Default.Version + " - " + srcFile.ShortFileName;
        }

        private void btnGoZoom_Click(object sender, EventArgs e)
        {
            doZoom();
        }

        /// <summary>
        /// RTF is preferred over plain text, so RTF content is loaded as its raw markup. A null
        /// clipboard object is replaced by an empty DataObject, which leads to the message. The
        /// text is re-encoded as UTF-8 and loaded like a stream.
        /// </summary>
        private void importFromClipboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IDataObject iData = Clipboard.GetDataObject() ?? new DataObject();
            object dataResult;
            if (iData.GetDataPresent(DataFormats.Rtf))
            {
                dataResult = iData.GetData(DataFormats.Rtf);
            }
            else if (iData.GetDataPresent(DataFormats.Text))
            {
                dataResult = iData.GetData(DataFormats.Text);
            }
            else
            {
                MessageBox.Show("Clipboard does not contain RTF or text data");
                return;
            }

            StreamReader sourceStream = new StreamReader(new MemoryStream(new UTF8Encoding().GetBytes(((string)dataResult).ToCharArray())));
            loadFile(sourceStream);
        }

        /// <summary>
        /// Linear scan for the first line whose timestamp equals the clicked time exactly; the view
        /// jumps to that line.
        /// </summary>
        private void OnHistogramClick(DateTime dtClicked)
        {
            for (int i = 0; i < srcFile.LineCount; i++)
            {
                if (dtClicked.Equals(srcFile.GetLineDateTime(i)))
                {
                    nextBox1.GoToLine(display.Map.GetDisplayLine(srcFile.GetLineNumber(i)));
                    return;
                }
            }
        }

        /// <summary>
        /// Automatically saves to the loaded source filename
        /// </summary>
        private void SaveStateFile()
        {
            // Uses SimpleFileName, while the auto-save path in updateStateFile passes
            // ShortFileName.
            SaveStateFile(srcFile.SimpleFileName, false);
        }
        /// <summary>
        /// Save to a custom file
        /// </summary>
        private void SaveStateFile(string fileName, bool isFullPath)
        {
            // Snapshots the highlight list under the mutex. The delimiter is stored only when
            // non-empty. When the MD5 is known and the name is not a full path, "_" plus the MD5
            // is appended, so "app.log" with MD5 "ab12" is saved as "app.log_ab12".
            HighlighterStateFile hsf = new HighlighterStateFile();

            display.HighlightsMutex.WaitOne();
            foreach (HighlightInformation hinfo in display.HighlightedStrings)
            {
                hsf.HighlightedWords.Add(hinfo);
            }
            display.HighlightsMutex.ReleaseMutex();
            if (!srcFile.Delimiter.Equals(null) && srcFile.Delimiter.Length > 0)
            {
                hsf.Delimiter = srcFile.Delimiter;
            }
            hsf.FileType = srcFile.FileType;
            hsf.TimeField = srcFile.TimeField;
            hsf.DateField = srcFile.DateField;
            hsf.MD5 = srcFile.MD5;
            hsf.Cumulative = _cumulativeHighlights;
            hsf.AutoSaveState = _autoSaveState;
            if (srcFile.MD5.CompareTo("") != 0 && !isFullPath)
            {
                StateFileManager.WriteStateFile(fileName + "_" + srcFile.MD5, hsf, isFullPath);
            }
            else
            {
                StateFileManager.WriteStateFile(fileName, hsf, isFullPath);
            }
        }

        /// <summary>
        /// Reads the auto-saved state under SimpleFileName.
        /// </summary>
        private void ReadStateFile(bool forceLoad)
        {
            ReadStateFile(srcFile.SimpleFileName, false, forceLoad);
        }
        /// <summary>
        /// When the MD5 is known, it tries name_MD5 first and falls back to the plain name. The
        /// entries replayed come from StateFileManager.Updates; hsf itself supplies only the
        /// delimiter and file type used at the end.
        /// </summary>
        private void ReadStateFile(string fileName, bool isFullPath, bool forceLoad)
        {
            HighlighterStateFile hsf;
            if (srcFile.MD5.CompareTo("") != 0)
            {
                if ((hsf = StateFileManager.ReadStateFile(fileName + "_" + srcFile.MD5)) == null)
                {
                    if ((hsf = StateFileManager.ReadStateFile(fileName, isFullPath)) == null)
                    {
                        return;
                    }
                }
            }
            else
            {
                if ((hsf = StateFileManager.ReadStateFile(fileName, isFullPath)) == null)
                {
                    return;
                }
            }

            foreach (StateActionItem sai in StateFileManager.Updates)
            {
                // Set true on every entry, and stays true unless a later KEY_CUMULATIVE_HIGHLIGHTS
                // entry sets it from the saved value.
                _cumulativeHighlights = true;

                if (sai.Type.Equals(StateFileManager.KEY_AUTO_SAVE_STATE))
                {
                    setSessionDefaultToolStripMenuItem.Checked = _autoSaveState = (bool)sai.Details;

                }
                else if (sai.Type.Equals(StateFileManager.KEY_CUMULATIVE_HIGHLIGHTS))
                {
                    chkCumulative.Checked = _cumulativeHighlights = (bool)sai.Details;
                }
                else if (sai.Type.Equals(StateFileManager.KEY_DATE_FIELD))
                {
                    srcFile.DateField = (int)sai.Details;
                }
                else if (sai.Type.Equals(StateFileManager.KEY_TIME_FIELD))
                {
                    srcFile.TimeField = (int)sai.Details;
                }
                else if (sai.Type.Equals(StateFileManager.KEY_DELIMITER))
                {
                    srcFile.Delimiter = (string)sai.Details;
                }
                else if (sai.Type.Equals(StateFileManager.KEY_FILE_TYPE))
                {
                    srcFile.FileType = (LogFileType)sai.Details;
                }
                else if (sai.Type.Equals(StateFileManager.KEY_HIGHLIGHT))
                {
                    HighlightInformation hInfo = (HighlightInformation)sai.Details;

                    // Applies the saved highlight directly, without the progress form, and updates
                    // the histogram with its term's times.
                    display.HighlightSelected(hInfo);
                    UpdateHistoHilightTimes(hInfo.Term);
                }
                else if (sai.Type.Equals(StateFileManager.KEY_REMOVE))
                {
                    // Each saved removal runs the modal remove form again.
                    removeFromView((HighlightInformation)sai.Details);
                }
            }
            // When a replayed KEY_DELIMITER entry already set the same value, setDelimiter sees no
            // change and keeps the replayed Field highlights; either way it refreshes the
            // delimiter label.
            setDelimiter(hsf.Delimiter, hsf.FileType);
            UpdateDisplay();
        }

        /// <summary>
        /// Saving is skipped before a file exists because updateStateFile reads srcFile.
        /// </summary>
        private void chkCumulative_CheckedChanged(object sender, EventArgs e)
        {
            _cumulativeHighlights = chkCumulative.Checked;
            if (srcFile != null)
            {
                updateStateFile();
            }
        }

        /// <summary>
        /// Custom states are saved under the chosen full path, without the MD5 suffix.
        /// </summary>
        private void saveCustomToolStripMenuItem_Click(object sender, EventArgs e)
        {
            saveFileDialog_CustomState.DefaultExt = ".mhl";
            saveFileDialog_CustomState.Filter = "Highlighter State File|*.mhl";
            if (saveFileDialog_CustomState.ShowDialog() != DialogResult.OK) return;
            string savename = saveFileDialog_CustomState.FileName;
            if (savename != null && savename != "")
            {
                SaveStateFile(savename, true);
            }
        }

        /// <summary>
        /// openFileDialog1 is shared with file opening. The dialog result is not checked, so
        /// FileName holds whatever the dialog last had. A full path is passed, but the name_MD5
        /// lookup still comes first when an MD5 is known.
        /// </summary>
        private void loadCustomToolStripMenuItem_Click(object sender, EventArgs e)
        {
            openFileDialog1.Filter = "Highlighter State File|*.mhl";
            openFileDialog1.ShowDialog();
            string opensavename = openFileDialog1.FileName;
            if (opensavename != null && opensavename != "")
            {
                ReadStateFile(opensavename, true, true);
            }
        }

        /// <summary>
        /// Changes the swatch colour that most highlight actions use.
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() != DialogResult.Cancel)
            {
                pictureBox1.BackColor = colorDialog1.Color;
                pictureBox1.Refresh();
            }
        }

        /// <summary>
        /// Saves file if the session default flag is set
        /// </summary>
        private void updateStateFile()
        {
            updateStateFile(false);
        }

        /// <summary>
        /// Saves file if the session default flag is set
        /// </summary>
        /// <param name="forceSave">Determines whether we should ignore the global session default setting for saving automatically.</param>
        private void updateStateFile(bool forceSave)
        {
            // Writes under ShortFileName, with the MD5 suffix when it is known.
            if (setSessionDefaultToolStripMenuItem.Checked || forceSave)
            {
                SaveStateFile(srcFile.ShortFileName, false);
            }
        }

        /// <summary>
        /// Deletes both the plain and the MD5-suffixed auto-saved state for the current file.
        /// </summary>
        private void clearStateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StateFileManager.DeleteStateFile(srcFile.ShortFileName);
            StateFileManager.DeleteStateFile(srcFile.ShortFileName + "_" + srcFile.MD5);
            ssf = new StateFileManager();
        }

        /// <summary>
        /// Flips the check and the flag, then forces a save either way, so the file records the new
        /// AutoSaveState, including false.
        /// </summary>
        private void setSessionDefaultToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (setSessionDefaultToolStripMenuItem.Checked == true)
            {
                setSessionDefaultToolStripMenuItem.Checked = false;
                _autoSaveState = false;
                updateStateFile(true);
            }
            else
            {
                setSessionDefaultToolStripMenuItem.Checked = true;
                _autoSaveState = true;
                updateStateFile(true);
            }
        }

        private void clearFieldHighlightsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            clearFieldHighlights();
        }

        /// <summary>
        /// Removes every Field-type highlight and redraws the view.
        /// </summary>
        private void clearFieldHighlights()
        {
            display.ClearAllFieldHighlights();
            nextBox1.ForceUpdate();
        }

        private void undoShowOnlyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            restoreShowOnly();
        }

        /// <summary>
        /// Brings back the lines hidden by show-only while keeping the same file line at the top of
        /// the view.
        /// </summary>
        private void restoreShowOnly()
        {
            int startLine = display.Map.GetFileLine(nextBox1.CurrentStartingLine);
            display.RestoreOnlyInclude();
            UpdateDisplay();
            nextBox1.GoToLine(display.Map.GetDisplayLine(startLine));
            updateStateFile();
        }

        /// <summary>
        /// Gets the next appropriate highlight line index.
        /// </summary>
        /// <param name="line">FileLine</param>
        /// <param name="idx">HighlightIndex</param>
        /// <param name="prev">True if we want the previous hit, False for the next one</param>
        private int getJumpIndex(int line, int idx, bool prev)
        {
            if (prev)
            {
                //If we are at the beginning, give up.
                if (idx < 0)
                {
                    return idx;
                }
                //if the hit at this index is before the line we are at, use it.
                else if (line > _lastHighlightInfo.LinesWithHits[idx])
                {
                    lastJumpedToHighlightIndex = idx;
                    return idx;
                }
                //search in the previous index
                else return getJumpIndex(line, idx - 1, prev);
            }
            else
            {
                //If we are at the end, give up.
                if (idx >= _lastHighlightInfo.LinesWithHits.Count)
                {
                    return INDEX_NOT_FOUND;
                }
                //if the hit at this index is after the line we are at, use it.
                else if (line < _lastHighlightInfo.LinesWithHits[idx])
                {
                    lastJumpedToHighlightIndex = idx;
                    return idx;
                }
                //search in the next index
                else return getJumpIndex(line, idx + 1, prev);
            }
        }

        private void gotoPreviousHit()
        {
            // Searches from the file line at the centre of the screen, starting at the last hit
            // and moving backward.
            int currentLine = nextBox1.CenterDisplayIdx;
            int halfScreenLines = nextBox1.LinesOnScreen / 2;

            //get the highlight index to jump to.
            int nextIndex = getJumpIndex(display.Map.GetFileLine(currentLine),
                _lastHighlightInfo.LinesWithHits.Count - 1,
                true);
            //if we didn't get one, ignore the request.
            if (nextIndex == INDEX_NOT_FOUND)
            {
                return;
            }
            //so we have a viable jump candidate, move there.
            int newCenterLine = display.Map.GetDisplayLine(_lastHighlightInfo.LinesWithHits[nextIndex]);
            if (currentLine < newCenterLine)
            {
                //Done the hard way(earlier), this check should never evaluate to true
                return;
            }
            int displayTopLine = newCenterLine - halfScreenLines;
            if (displayTopLine > halfScreenLines)
            {
                nextBox1.GoToLine(displayTopLine);
            }
            else
            {
                nextBox1.GoToLine(0);
            }
            nextBox1.ForceUpdate();
        }

        private void gotoNextHit()
        {
            int currentLine = nextBox1.CenterDisplayIdx;
            int halfScreenLines = nextBox1.LinesOnScreen / 2;

            //get the highlight index to jump to.
            int nextIndex = getJumpIndex(display.Map.GetFileLine(currentLine),
                0,
                false);
            //if we didn't get one, ignore the request.
            if (nextIndex == INDEX_NOT_FOUND)
            {
                return;
            }
            //so we have a viable jump candidate, move there.
            int newCenterLine = display.Map.GetDisplayLine(_lastHighlightInfo.LinesWithHits[nextIndex]);
            // With half 20, the hit centred at 95 and LineCount 90, 75 + 20 exceeds 90, so the top
            // is pulled back to DisplayedLines - 20.
            int displayTopLine = newCenterLine - halfScreenLines;
            if (currentLine > newCenterLine)
            {
                //Done the hard way(earlier), this check should never evaluate to true
                return;
            }
            if ((displayTopLine + halfScreenLines) > nextBox1.LineCount)
            {
                displayTopLine = display.DisplayedLines - halfScreenLines;
            }
            nextBox1.GoToLine(displayTopLine);
            nextBox1.ForceUpdate();
        }

        /// <summary>
        /// Each box turns red before it is parsed and back to normal after a successful parse. A
        /// bad value throws, the empty catch leaves that box red, and the zoom stays unchanged;
        /// zoomLHO then range-checks any values that did parse.
        /// </summary>
        private void doZoom()
        {
            try
            {
                tbZStart.ForeColor = clrErrorTb;
                int start = int.Parse(tbZStart.Text);
                tbZStart.ForeColor = clrDefaultTb;
                tbZEnd.ForeColor = clrErrorTb;
                int end = int.Parse(tbZEnd.Text);
                tbZEnd.ForeColor = clrDefaultTb;
                zoomLHO(start, end);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Enter in either zoom box applies the zoom.
        /// </summary>
        private void tbZEnd_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                doZoom();
            }
        }

        private void tbZStart_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                doZoom();
            }
        }

        private void hotkeysToolStripMenuItem_Click(object sender, EventArgs e)
        {
            HotkeyConfigurationForm hcForm = new HotkeyConfigurationForm();
            hcForm.StartPosition = FormStartPosition.CenterParent;
            hcForm.ShowDialog();
        }

        /// <summary>
        /// Looks for the guide next to the executable. On Unix it opens the file with xdg-open,
        /// quoting the path so spaces survive.
        /// </summary>
        private void helpContentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string pdfLoc = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "HighlighterUserGuide.pdf");
            if (System.IO.File.Exists(pdfLoc))
            {
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                    Process.Start("xdg-open", "\"" + pdfLoc + "\"");
                else
                    Process.Start(pdfLoc);
            }
            else
            {
                MessageBox.Show("HighlighterUserGuide.pdf not found!", "ERROR");
            }
        }

        //valueNeeded is what the nextbox object asks for if it doesn't have
        //a record or formatting with which it can display
        string nextBox1_LineValueNeeded(int lineNumber)
        {
            return display.DisplayBufferLine(lineNumber);

        }

        //formattingNeeded is what the nextbox object asks for if it doesn't
        // have formatting information with which it can display its line
        LineFormatting nextBox1_LineFormattingNeeded(int lineNumber)
        {
            LineFormatting lf = null;
            display.HighlightsMutex.WaitOne();
            foreach (HighlightInformation hinfo in display.HighlightedStrings)
            {
                //Don't care about remove/show-only, not displayed.
                if (hinfo.HighlightType == HighlightInformation.HighlightTypeEnum.Only ||
                    hinfo.HighlightType == HighlightInformation.HighlightTypeEnum.Remove)
                {
                    continue;
                }
                if (hinfo.Hg.Map.ContainsKey(display.Map.GetFileLine(lineNumber)))
                {
                    if (lf == null)
                    {
                        lf = new LineFormatting();
                    }
                    foreach (HilightInfo hilightInfo in hinfo.Hg.Map[display.Map.GetFileLine(lineNumber)])
                    {
                        //Field flag 
                        if (hinfo.HighlightType == HighlightInformation.HighlightTypeEnum.Field)
                        {
                            lf.AddHighlight(hinfo.Color, hilightInfo.Start, (int)hilightInfo.Length, true);
                        }
                        else
                        {
                            lf.AddHighlight(hinfo.Color, hilightInfo.Start, (int)hilightInfo.Length);
                        }
                    }
                }
            }
            display.HighlightsMutex.ReleaseMutex();

            return lf;
        }

        //recordNumberNeeded is what the nextbox object asks for if it doesn't
        // have a record number with which it can display for a particular line
        int nextBox1_RecordNumberNeeded(int lineNumber)
        {
            return display.Map.GetFileLine(lineNumber) + 1;//0 based
        }

        RecordConstraints nextBox1_RecordConstraintsNeeded(int lineNumber)
        {
            return findRecordConstraints(lineNumber);
        }

        /// <summary>
        /// not a great method to call.
        /// </summary>
        private RecordConstraints findRecordConstraints(int lineNumber)
        {
            //PERFORMANCE HIT!
            string line = nextBox1_LineValueNeeded(lineNumber);
            RecordConstraints recCons = new RecordConstraints();
            string[] strArray = LogFile.LogToStringArray(line, 0, srcFile.Delimiter);
            if (strArray != null)
            {
                int CumulativeLength = 0;
                for (int i = 0; i < strArray.Length; i++)
                {
                    recCons.Add(new RecordConstraint(CumulativeLength, strArray[i].Length));
                    CumulativeLength += strArray[i].Length;
                    if (srcFile.FileType == LogFileType.UserDefined || srcFile.FileType == LogFileType.CSV || srcFile.FileType == LogFileType.TSV)
                    {
                        CumulativeLength += srcFile.Delimiter.Length;
                    }
                    else
                    {
                        CumulativeLength += strArray[i + 1].Length;//"- - [" || "] \"" || "\" . BYTES"
                        i++;
                    }
                }
            }
            return recCons;
        }

        /// <summary>
        /// Counts fields whose start lies strictly before the underline offset. In "ab,cde,f" the
        /// starts are 0, 3 and 7: offset 4 gives 2, and offset 3, the first character of "cde",
        /// gives 1.
        /// </summary>
        private int getFieldWeAreIn()
        {
            int fieldWeAreIn = 0;
            RecordConstraints recCons = findRecordConstraints(nextBox1.FieldUnderlineRecord);
            foreach (RecordConstraint rc in recCons)
            {
                if (rc.Start < nextBox1.FieldUnderlineOffset)
                {
                    fieldWeAreIn++;
                }
            }
            return fieldWeAreIn;
        }

        /// <summary>
        /// Moves the zoom map's view box to the file line at the top of the view and to the number
        /// of real lines on screen.
        /// </summary>
        private void nextBox1_LinesDisplayedChanged()
        {
            if (display != null)
            {
                zoomMap.SetViewOverlay(display.Map.GetFileLine(nextBox1.CurrentStartingLine), display.Map.GetNumberOfRealLinesInView(nextBox1.CurrentStartingLine, nextBox1.LinesOnScreen), srcFile.LineCount);
            }
        }

        private void nextBox1_LineCountChanged()
        {
            if (display != null)
            {
                zoomMap.SetViewOverlay(display.Map.GetFileLine(nextBox1.CurrentStartingLine), display.Map.GetNumberOfRealLinesInView(nextBox1.CurrentStartingLine, nextBox1.LinesOnScreen), srcFile.LineCount);
            }
        }

        /// <summary>
        /// Hotkeys are re-read from the configuration on every key press, and only the first
        /// character of each setting is compared, so every setting must be non-empty. Branches are
        /// tested in order and the first match wins, so two actions bound to one key run only the
        /// earlier. Handled = true stops the key from reaching the view.
        /// </summary>
        private void nextBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (display == null)
            {
                return;
            }
            ConfigurationManager clConfMan = new ConfigurationManager();
            e.Handled = false;
            if (e.KeyChar == clConfMan.GetValue(ConfigurationFile.HotkeyRemoveKey).ToCharArray()[0])
            {
                removeFromView();
                updateStateFile();
                e.Handled = true;
            }
            else if (e.KeyChar == clConfMan.GetValue(ConfigurationFile.HotkeyHighlightKey).ToCharArray()[0])
            {
                // Unlike the toolbar button, the hotkey prefers the selection over the typed
                // keyword.
                if (nextBox1.SelectedText != null)
                {
                    performHighlightWithColor(nextBox1.SelectedText, pictureBox1.BackColor);
                    updateStateFile();
                }
                else if (textBox1.Text.Length > 0)
                {
                    performHighlightWithColor(textBox1.Text, pictureBox1.BackColor);
                    updateStateFile();
                }
                e.Handled = true;
            }
            else if (e.KeyChar == clConfMan.GetValue(ConfigurationFile.HotkeyPreviousKey).ToCharArray()[0])
            {
                // Leaves the key unhandled while no highlight has been made.
                if (_lastHighlightInfo == null)
                {
                    return;
                }
                gotoPreviousHit();
                e.Handled = true;
            }
            else if (e.KeyChar == clConfMan.GetValue(ConfigurationFile.HotkeyNextKey).ToCharArray()[0])
            {
                if (_lastHighlightInfo == null)
                {
                    return;
                }
                gotoNextHit();
                e.Handled = true;
            }
            else if (e.KeyChar == clConfMan.GetValue(ConfigurationFile.HotkeyShowOnlyKey).ToCharArray()[0])
            {
                // The key counts as handled only when there is a selection to show.
                if (nextBox1.SelectedText != null)
                {
                    showOnly(nextBox1.SelectedText, Color.Green);
                    e.Handled = true;
                }
            }
            else if (e.KeyChar == clConfMan.GetValue(ConfigurationFile.HotkeySetDateFieldKey).ToCharArray()[0])
            {
                srcFile.DateField = getFieldWeAreIn();
                updateStateFile();
                e.Handled = true;
            }
            else if (e.KeyChar == clConfMan.GetValue(ConfigurationFile.HotkeySetTimeFieldKey).ToCharArray()[0])
            {
                srcFile.TimeField = getFieldWeAreIn();
                updateStateFile();
                e.Handled = true;
            }
            else if (e.KeyChar == clConfMan.GetValue(ConfigurationFile.HotkeyUniqueFieldClearKey).ToCharArray()[0])
            {
                clearFieldHighlights();
                e.Handled = true;
            }
            else if (e.KeyChar == clConfMan.GetValue(ConfigurationFile.HotkeyHighlightClearKey).ToCharArray()[0])
            {
                lineHilightOverview1.CancelWork();
                clearHighlights();
                nextBox1.ForceUpdate();
                updateStateFile();
                if (histogramForm != null)
                {
                    histogramForm.ClearHighlights();
                }
                e.Handled = true;
            }
            else if (e.KeyChar == clConfMan.GetValue(ConfigurationFile.HotkeyParseForHistogramKey).ToCharArray()[0])
            {
                srcFile.setTime();
                List<DateTime> datetimein = new List<DateTime>();
                for (int i = 0; i < srcFile.LineCount; i++)
                {
                    datetimein.Add(srcFile.GetLineDateTime(i));
                }
                //support already-highlighted lines
                List<DateTime> highlightTimes = KeywordList2DateTimeList(display.HighlightedStrings);

                histogramForm = new EventsOverTimeHistogram(datetimein, highlightTimes);
                if (histogramForm.DrawHistogram())
                {
                    histogramForm.HistogramClick += OnHistogramClick;
                    showHistogram();
                }
                else
                {
                    MessageBox.Show("Could not parse date/time", "ERROR");
                }
                e.Handled = true;
            }
            else if (e.KeyChar == clConfMan.GetValue(ConfigurationFile.HotkeySetDateTimeFieldKey).ToCharArray()[0])
            {
                // Sets the date and the time field to the same column.
                srcFile.TimeField = getFieldWeAreIn();
                srcFile.DateField = getFieldWeAreIn();
                updateStateFile();
                e.Handled = true;
            }
            else if (e.KeyChar == clConfMan.GetValue(ConfigurationFile.HotkeyUniqueFieldKey).ToCharArray()[0])
            {
                if (srcFile.Delimiter.Length > 0)
                {
                    int fieldWeAreIn = getFieldWeAreIn();
                    lineHilightOverview1.CancelWork();
                    PerformFieldUniqueHighlightForm pfuhf = new PerformFieldUniqueHighlightForm();
                    pfuhf.StartPosition = FormStartPosition.CenterParent;
                    pfuhf.display = display;
                    pfuhf.fieldWeAreIn = fieldWeAreIn;
                    pfuhf.ShowDialog();
                    highlightStatusLabel.Text = pfuhf.uniqueVals + " unique values";
                    nextBox1.ForceUpdate();
                    updateStateFile();
                }
                else
                {
                    MessageBox.Show("No delimiter defined.\nPlease define a delimiter.");
                }
            }
            else if (e.KeyChar == clConfMan.GetValue(ConfigurationFile.HotkeySetDelimiterKey).ToCharArray()[0])
            {
                delimiterDialogue();
            }
        }

        /// <summary>
        /// Always allows a copy, whatever the dragged data is; DragDrop checks for file paths.
        /// </summary>
        private void nextBox1_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }

        private void nextBox1_DragDrop(object sender, DragEventArgs e)
        {
            // Only the first dropped file is loaded.
            string[] drop = (e.Data.GetData(DataFormats.FileDrop) as string[]);
            if (drop != null && drop.Length > 0)
            {
                loadFile(drop[0]);
            }
        }

        /// <summary>
        /// Gives the overview the extent of a line's text: it starts at the first non-whitespace
        /// position, and its length is the last non-whitespace position minus the first.
        /// </summary>
        private HilightInfo lineHilightOverview1_FileLineInformationNeeded(int lineNumber)
        {

            return new HilightInfo(srcFile.Lines[lineNumber].FirstNonWhiteSpace,
                srcFile.Lines[lineNumber].LastNonWhiteSpace - srcFile.Lines[lineNumber].FirstNonWhiteSpace);
        }

        /// <summary>
        /// Checking the Cumulative box, which also saves the state when auto-save is on, keeps each
        /// term from clearing the ones before it. Every non-empty line of the file is highlighted
        /// in red through its own progress dialog.
        /// </summary>
        private void importSimpleListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            openFileDialog2.Filter = "All Files|*.*";
            openFileDialog2.FileName = "";
            DialogResult diaRes = openFileDialog2.ShowDialog();
            if (diaRes == DialogResult.OK && openFileDialog2.FileName.Length > 0)
            {
                StreamReader simpleListStream = new StreamReader(openFileDialog2.FileName);
                chkCumulative.Checked = true;
                string curStr;
                while ((curStr = simpleListStream.ReadLine()) != null)
                {
                    if (curStr.Length > 0)
                    {
                        performHighlightWithColor(curStr, System.Drawing.Color.Red);
                    }
                }
                simpleListStream.Close();
            }
        }

        /// <summary>
        /// Every non-empty line of the file is removed from view with a case-insensitive match, one
        /// progress dialog per term.
        /// </summary>
        private void removeUsingSimpleLiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            openFileDialog2.Filter = "All Files|*.*";
            openFileDialog2.FileName = "";
            DialogResult diaRes = openFileDialog2.ShowDialog();
            if (diaRes == DialogResult.OK && openFileDialog2.FileName.Length > 0)
            {
                StreamReader simpleListStream = new StreamReader(openFileDialog2.FileName);
                string curStr;
                while ((curStr = simpleListStream.ReadLine()) != null)
                {
                    if (curStr.Length > 0)
                    {
                        removeFromView(curStr, System.Drawing.Color.Gray, HighlightInformation.HighlightTypeEnum.Remove, HighlightInformation.SearchTypeEnum.CaseInsensitive);
                    }
                }
                simpleListStream.Close();
            }
        }

        /// <summary>
        /// The flags are set after loadFile, so the OpeningOrExiting call inside the load deletes
        /// the previous MIR temp file, not the new one.
        /// </summary>
        private void mIRDocumentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            md.StartPosition = FormStartPosition.CenterParent;
            DialogResult dr = md.ShowDialog();
            if (dr == DialogResult.OK)
            {
                loadFile(md.TempCSVFile);
                _fileIsFromMIR = true;
                _fileNameFromMIR = md.TempCSVFile;
            }
        }

        private void fileToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            loadFile();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            OpeningOrExiting();
        }

        /// <summary>
        /// Closes the current file and deletes the MIR temp file named by the flags; it runs both
        /// before a path load and when the window closes.
        /// </summary>
        private void OpeningOrExiting()
        {
            if (srcFile != null)
            {
                srcFile.Close();
            }
            if (_fileIsFromMIR && _fileNameFromMIR != null && _fileNameFromMIR.Length > 0)
            {
                System.IO.File.Delete(_fileNameFromMIR);
            }
        }

        /// <summary>
        /// Any change to the display's highlights makes the overview redraw.
        /// </summary>
        private void display1_HighlightsChanged()
        {
            lineHilightOverview1.LinesChangedNotify();
        }

        /// <summary>
        /// Unlike the NextBox callbacks, lineNumber here is a file line and is not mapped. Entries
        /// of every type that hit the line are merged into one result. Its Color is that of the
        /// last matching entry, while each tag keeps the colour of its own entry.
        /// </summary>
        private HighlightInformation lineHilightOverview1_FileLineHighlightInformationNeeded(int lineNumber)
        {
            HighlightInformation hInfoRet = null;
            display.HighlightsMutex.WaitOne();
            foreach (HighlightInformation hinfo in display.HighlightedStrings)
            {
                if (hinfo.Hg.Map.ContainsKey(lineNumber))
                {
                    if (hInfoRet == null)
                    {
                        hInfoRet = new HighlightInformation();
                    }
                    //since we are here, there is at least one hit on this line.
                    //use the hinfo color just to make sure.
                    hInfoRet.Color = hinfo.Color;

                    //foreach tag on that line
                    foreach (Sollenex.HilightInfo tag in hinfo.Hg.Map[lineNumber])
                    {
                        //Each tag keeps its own color:
                        //1)Might be within another tag w/ different color
                        //2)Might be a different color altogether
                        hInfoRet.Hg.Map.Add(lineNumber, new Sollenex.HilightInfo(tag.Start, (int)tag.Length, hinfo.Color));
                    }
                }
            }
            display.HighlightsMutex.ReleaseMutex();
            return hInfoRet;
        }

        /// <summary>
        /// Only installed fixed-pitch fonts are offered, starting from the current one. On OK the
        /// view is redrawn with the new font.
        /// </summary>
        private void fontToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FontDialog fd = new FontDialog();
            fd.FontMustExist = true;
            fd.ShowEffects = false;
            fd.FixedPitchOnly = true;
            fd.Font = this.nextBox1.TextFont;
            if (fd.ShowDialog() == DialogResult.OK) {
                this.nextBox1.TextFont = fd.Font;
                this.nextBox1.ForceUpdate();
            }
        }
    }
}
