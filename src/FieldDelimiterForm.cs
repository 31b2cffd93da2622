using System.Windows.Forms;

namespace Highlighter
{
    /// <summary>
    /// Chooses how the fields of a line are delimited.
    /// </summary>
    public partial class FieldDelimiterForm : Form
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public FieldDelimiterForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The delimiter of the chosen type; set, it fills the text box of the user defined delimiter.
        /// </summary>
        public string custDelimiterTextBox
        {
            get
            {
                switch (UserDefinedDel)
                {
                    case LogFileType.CSV:
                        return ",";
                    case LogFileType.TSV:
                        return "\t";
                    case LogFileType.ApacheLog:
                        return "ApacheLog";
                    default:
                        return textBoxDelimiter.Text;
                }
            }
            set { textBoxDelimiter.Text = value; }
        }

        /// <summary>
        /// The type of log file chosen.
        /// </summary>
        public LogFileType UserDefinedDel
        {
            get
            {
                if (radioButtonCSV.Checked)
                    return LogFileType.CSV;
                if (radioButtonTSV.Checked)
                    return LogFileType.TSV;
                if (radioButtonApache.Checked)
                    return LogFileType.ApacheLog;
                return LogFileType.UserDefined;
            }
        }
    }
}
