namespace Highlighter
{
    partial class FieldDelimiterForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.radioButtonUserDefined = new System.Windows.Forms.RadioButton();
            this.textBoxDelimiter = new System.Windows.Forms.TextBox();
            this.radioButtonCSV = new System.Windows.Forms.RadioButton();
            this.radioButtonTSV = new System.Windows.Forms.RadioButton();
            this.radioButtonApache = new System.Windows.Forms.RadioButton();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // radioButtonUserDefined
            // 
            this.radioButtonUserDefined.AutoSize = true;
            this.radioButtonUserDefined.Checked = true;
            this.radioButtonUserDefined.Location = new System.Drawing.Point(12, 12);
            this.radioButtonUserDefined.Name = "radioButtonUserDefined";
            this.radioButtonUserDefined.Size = new System.Drawing.Size(90, 17);
            this.radioButtonUserDefined.TabIndex = 0;
            this.radioButtonUserDefined.TabStop = true;
            this.radioButtonUserDefined.Text = "User defined:";
            this.radioButtonUserDefined.UseVisualStyleBackColor = true;
            // 
            // textBoxDelimiter
            // 
            this.textBoxDelimiter.Location = new System.Drawing.Point(120, 11);
            this.textBoxDelimiter.Name = "textBoxDelimiter";
            this.textBoxDelimiter.Size = new System.Drawing.Size(60, 20);
            this.textBoxDelimiter.TabIndex = 1;
            // 
            // radioButtonCSV
            // 
            this.radioButtonCSV.AutoSize = true;
            this.radioButtonCSV.Location = new System.Drawing.Point(12, 37);
            this.radioButtonCSV.Name = "radioButtonCSV";
            this.radioButtonCSV.Size = new System.Drawing.Size(110, 17);
            this.radioButtonCSV.TabIndex = 2;
            this.radioButtonCSV.Text = "CSV (comma)";
            this.radioButtonCSV.UseVisualStyleBackColor = true;
            // 
            // radioButtonTSV
            // 
            this.radioButtonTSV.AutoSize = true;
            this.radioButtonTSV.Location = new System.Drawing.Point(12, 60);
            this.radioButtonTSV.Name = "radioButtonTSV";
            this.radioButtonTSV.Size = new System.Drawing.Size(110, 17);
            this.radioButtonTSV.TabIndex = 3;
            this.radioButtonTSV.Text = "TSV (tab)";
            this.radioButtonTSV.UseVisualStyleBackColor = true;
            // 
            // radioButtonApache
            // 
            this.radioButtonApache.AutoSize = true;
            this.radioButtonApache.Location = new System.Drawing.Point(12, 83);
            this.radioButtonApache.Name = "radioButtonApache";
            this.radioButtonApache.Size = new System.Drawing.Size(110, 17);
            this.radioButtonApache.TabIndex = 4;
            this.radioButtonApache.Text = "Apache access log";
            this.radioButtonApache.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(24, 112);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 5;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(105, 112);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // FieldDelimiterForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(194, 147);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.radioButtonApache);
            this.Controls.Add(this.radioButtonTSV);
            this.Controls.Add(this.radioButtonCSV);
            this.Controls.Add(this.textBoxDelimiter);
            this.Controls.Add(this.radioButtonUserDefined);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FieldDelimiterForm";
            this.Text = "Set Delimiter";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton radioButtonUserDefined;
        private System.Windows.Forms.TextBox textBoxDelimiter;
        private System.Windows.Forms.RadioButton radioButtonCSV;
        private System.Windows.Forms.RadioButton radioButtonTSV;
        private System.Windows.Forms.RadioButton radioButtonApache;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
