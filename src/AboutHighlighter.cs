using System.Windows.Forms;
using Quarizo;

namespace Highlighter
{
    /// <summary>
    /// Shows the product name and its file version.
    /// </summary>
    public partial class AboutHighlighter : Form
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public AboutHighlighter()
        {
            InitializeComponent();
            labelProduct.Text = Application.ProductName;
            labelVersion.Text = "Version " + AssemblyUtils.GetAssemblyFileVersion().ToString();
        }
    }
}
