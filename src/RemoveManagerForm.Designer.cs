namespace Highlighter
{
    partial class RemoveManagerForm
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Text = "Check the removals whose lines to reclaim:";
            // 
            // RemoveManagerForm
            // 
            this.Name = "RemoveManagerForm";
            this.Text = "Reclaim Removed Lines";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
