using System.Drawing;
using ZentaDor;
using Xunit;
using static Highlighter.Tests.FormHelper;

namespace Highlighter.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void StartsAndOpensAFileGivenItsPath()
        {
            string path = WriteLog("alpha,1\r\nbeta,2\r\ngamma,3");
            using (MainForm form = new MainForm())
            {
                Assert.EndsWith(" 2.0.949.688", form.Text);
                Call(form, "loadFile", path);
                Assert.Equal(3, Get<NextBox>(form, "nextBox1").LineCount);
                HighlightDisplay display = Get<HighlightDisplay>(form, "display");
                Assert.Equal("beta,2", display.DisplayBufferLine(1));
                Call(form, "performHighlightWithColor", "a", Color.Red);
                Assert.Equal(3, display.HighlightedStrings[0].LinesWithHits.Count);
            }
        }
    }
}
