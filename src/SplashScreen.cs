using System;
using System.Windows.Forms;

namespace Highlighter
{
    /// <summary>
    /// Names the product and its version for a moment before the main window opens.
    /// </summary>
    public partial class SplashScreen : Form
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SplashScreen()
        {
            InitializeComponent();
            labelProduct.Text = Application.ProductName;
            labelVersion.Text = "Version " + Properties.Settings.Default.Version;
        }

        private void SplashScreen_Load(object sender, EventArgs e)
        {
            timer1.Start();
        }

        private void closeSplash(object sender, EventArgs e)
        {
            timer1.Stop();
            this.Close();
        }
    }
}
