using System.Windows.Forms;

namespace Highlighter
{
    public partial class EventsOverTimeHistogram : Form
    {
    }
}
