using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Sollenex;
using Xunit;
using static Highlighter.Tests.FormHelper;

namespace Highlighter.Tests
{
    /// <summary>
    /// The dialogs and the zoom map, as MainForm opens and reads them.
    /// </summary>
    public class DialogTests
    {
        [Fact]
        public void LoadingGivesBackTheLogFileOfAFileOrAStream()
        {
            FileLoadingForm fromFile = new FileLoadingForm(WriteLog("a\nb"));
            Assert.Equal(DialogResult.OK, fromFile.ShowDialog());
            Assert.Equal(2, fromFile.NewLogFile.LineCount);

            FileLoadingForm fromStream = new FileLoadingForm(new StreamReader(new MemoryStream(Encoding.ASCII.GetBytes("c\nd\ne\n"))));
            Assert.Equal(DialogResult.OK, fromStream.ShowDialog());
            Assert.Equal("e", fromStream.NewLogFile.GetLine(2));
        }

        [Fact]
        public void LoadingClosedEarlyIsCancelledAndGivesNoFile()
        {
            string big = WriteLog(string.Concat(Enumerable.Repeat(new string('y', 99) + "\n", 200000)));
            FileLoadingForm flf = new FileLoadingForm(big);
            flf.Shown += delegate { flf.Close(); };
            Assert.Equal(DialogResult.Cancel, flf.ShowDialog());
            Application.DoEvents();
            Assert.Null(flf.NewLogFile);
        }

        [Fact]
        public void MIRDocumentIsWrittenAsCsvColumnsOfItsFieldNames()
        {
            string xml = WriteLog("<doc><item><a>1</a><b>x,\"y\"</b></item><item><c>3\r\nthree</c><a>2</a></item></doc>");
            MIRDocumentForm md = new MIRDocumentForm();
            Answering(() => md.ShowDialog(), f =>
            {
                if (!(f is MIRDocumentForm))
                    return false;
                Find<TextBox>(f, "textBoxDocument").Text = xml;
                Find<Button>(f, "buttonOK").PerformClick();
                return true;
            });
            Assert.Equal(DialogResult.OK, md.DialogResult);
            Assert.Equal(new[] { "a,b,c", "1,\"x,\"\"y\"\"\",", "2,,3 three" }, System.IO.File.ReadAllLines(md.TempCSVFile));
            Assert.Throws<XmlException>(() => MIRDocumentForm.WriteTempCSVFile(WriteLog("not, xml")));
        }

        [Fact]
        public void AboutNamesTheProductAndVersionAndTheGuideShipsBesideTheProgram()
        {
            Form about = new AboutHighlighter();
            Assert.Contains("Highlighter", Descendants(about).Select(c => c.Text));
            Assert.Contains("Version 2.0.949.688", Descendants(about).Select(c => c.Text));
            string guide = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HighlighterUserGuide.pdf");
            Assert.StartsWith("%PDF", System.IO.File.ReadAllText(guide));
        }

        [Theory]
        [InlineData("radioButtonUserDefined", ";", LogFileType.UserDefined, "Delimiter: ';' (0x3B)", "a;b;c", 3)]
        [InlineData("radioButtonCSV", "", LogFileType.CSV, "Delimiter: ',' (0x2C)", "a,b", 2)]
        [InlineData("radioButtonTSV", "", LogFileType.TSV, "Delimiter: '' (0x9)", "a\tb\tc\td", 4)]
        [InlineData("radioButtonApache", "", LogFileType.ApacheLog, "Delimiter: 'Apache", "127.0.0.1 - - [10/Oct/2000:13:55:36 -0700] \"GET / HTTP/1.0\" 200 5 \"-\" \"x\"", 24)]
        public void EachDelimiterChoiceSetsTheDelimiterItSplitsWith(string choice, string typed, LogFileType type, string status, string line, int fields)
        {
            using (MainForm form = new MainForm())
            {
                Call(form, "loadFile", WriteLog("x"));
                AnsweringOK<FieldDelimiterForm>(() => Click(form, "setDelimiterToolStripMenuItem_Click"), f =>
                {
                    Find<TextBox>(f, "textBoxDelimiter").Text = typed;
                    Find<RadioButton>(f, choice).Checked = true;
                });
                LogFile src = Get<HighlightDisplay>(form, "display").SourceFile;
                Assert.Equal(type, src.FileType);
                Assert.Equal(status, Get<ToolStripStatusLabel>(form, "toolStripStatusLabel1").Text);
                Assert.Equal(fields, LogFile.LogToStringArray(line, 0, src.Delimiter).Length);
            }
        }

        [Fact]
        public void EditedHotkeyIsSavedAndUsedAtTheNextKeyPress()
        {
            string config = ConfigurationFile.getConfigSaveFilePath();
            try
            {
                using (MainForm form = new MainForm())
                {
                    Call(form, "loadFile", WriteLog("alpha\nbeta"));
                    Answering(() => Click(form, "hotkeysToolStripMenuItem_Click"), f =>
                    {
                        if (!(f is HotkeyConfigurationForm))
                            return false;
                        Find<TextBox>(f, ConfigurationFile.HotkeyHighlightKey).Text = "k";
                        Find<Button>(f, "buttonOK").PerformClick();
                        return true;
                    });
                    ConfigurationManager saved = new ConfigurationManager();
                    Assert.Equal("k", saved.GetValue(ConfigurationFile.HotkeyHighlightKey));
                    Assert.Equal("r", saved.GetValue(ConfigurationFile.HotkeyRemoveKey));

                    Select(form, 1, 0, 4);
                    Call(form, "nextBox1_KeyPress", form, new KeyPressEventArgs('k'));
                    Assert.Equal("beta", Get<HighlightDisplay>(form, "display").HighlightedStrings.Single().Term);
                    Assert.StartsWith("ERROR: Could not save the hotkeys", AnsweringMessageBoxes(() => saved.Save("/no/such/folder/hotkeys.config")).Single());
                }
            }
            finally
            {
                System.IO.File.Delete(config);
            }
        }

        [Fact]
        public void FieldHighlightingThatFailsOrIsCancelledSaysSoAndGivesNoCount()
        {
            PerformFieldUniqueHighlightForm form = new PerformFieldUniqueHighlightForm();
            Call(form, "backgroundWorker1_RunWorkerCompleted", form, new RunWorkerCompletedEventArgs(null, null, true));
            Assert.Single(AnsweringMessageBoxes(() => Call(form, "backgroundWorker1_RunWorkerCompleted", form, new RunWorkerCompletedEventArgs(null, new IndexOutOfRangeException(), false))));
            Assert.Equal(0, form.uniqueVals);
        }

        [Fact]
        public void HistogramBinsHoldTheirOwnEventsAndAClickFindsTheNearestBin()
        {
            DateTime t0 = new DateTime(2026, 12, 1, 10, 0, 0);
            EventsOverTimeHistogram histogram = new EventsOverTimeHistogram(new List<DateTime> { t0, t0.AddMinutes(2), t0.AddMinutes(9) }, new List<DateTime>());
            Assert.True(histogram.DrawHistogram());
            LHOHistogram bins = histogram.lhoHisto;
            Assert.Equal(1, bins.BinValue(2));
            Assert.Equal(t0.AddMinutes(9), bins.Click2DateTime(bins.Width * 75 / 100));

            histogram.LogEvents = new List<DateTime> { t0, t0.AddMinutes(2.5), t0.AddMinutes(9) };
            histogram.DrawHistogram();
            Assert.Equal(t0.AddMinutes(2.5), bins.Click2DateTime(bins.Width * 25 / 100));
            Assert.Equal(0, LHOHistogram.rescale(bins, 0, PlotScale.Logrithmic));
            histogram.Dispose();
        }

        [Fact]
        public void OverviewDrawsEveryLineWithinItsHeightInEitherOrientation()
        {
            LineHilightOverview overview = new LineHilightOverview();
            overview.MinimumThickness = 0.5F;
            overview.Count = 1000;
            overview.Lines = new HilightGroup();
            overview.FileLineInformationNeeded += line => new HilightInfo(0, line < 500 ? 1000 : 0);
            Rectangle area = overview.ClientRectangle;
            Bitmap bmp = new Bitmap(area.Width, area.Height);
            using (Graphics g = Graphics.FromImage(bmp))
                Call(overview, "DrawOverview", g, area.Width);
            Assert.NotEqual(0, bmp.GetPixel(area.Width / 2, area.Height / 8).A);
            Assert.Equal(0, bmp.GetPixel(area.Width / 2, area.Height * 7 / 8).A);

            overview.MyOrientation = LineHilightOverview.Orientation.Vertical;
            using (Graphics g = Graphics.FromImage(bmp))
                Call(overview, "DrawOverview", g, area.Height);
        }

        [Fact]
        public void ZoomMapColoursTheViewFromItsPlaceInTheFileAtLeastItsMinimumHeight()
        {
            ZoomMap map = new ZoomMap();
            map.Size = new Size(10, 400);
            map.ViewBoxColor = Color.Red;
            map.MinViewHeight = 6;
            map.SetViewOverlay(250, 50, 1000);
            Bitmap bmp = new Bitmap(10, 400);
            map.DrawToBitmap(bmp, new Rectangle(0, 0, 10, 400));
            Assert.NotEqual(Color.Red.ToArgb(), bmp.GetPixel(5, 99).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(5, 100).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(5, 119).ToArgb());
            Assert.NotEqual(Color.Red.ToArgb(), bmp.GetPixel(5, 120).ToArgb());

            map.SetViewOverlay(500, 1, 1000);
            map.DrawToBitmap(bmp, new Rectangle(0, 0, 10, 400));
            Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(5, 205).ToArgb());
            Assert.NotEqual(Color.Red.ToArgb(), bmp.GetPixel(5, 206).ToArgb());
        }
    }
}
