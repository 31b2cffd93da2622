namespace ZentaDor {
    partial class NextBox {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.vScrollBar = new System.Windows.Forms.VScrollBar();
            this.hScrollBar = new System.Windows.Forms.HScrollBar();
            this.textPanel = new System.Windows.Forms.Panel();
            this.recordNumberPanel = new System.Windows.Forms.Panel();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // vScrollBar
            // 
            this.vScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vScrollBar.Location = new System.Drawing.Point(170, 0);
            this.vScrollBar.Name = "vScrollBar";
            this.vScrollBar.Size = new System.Drawing.Size(17, 160);
            this.vScrollBar.TabIndex = 0;
            this.vScrollBar.ValueChanged += new System.EventHandler(this.vScrollBar_ValueChanged);
            // 
            // hScrollBar
            // 
            this.hScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.hScrollBar.Location = new System.Drawing.Point(0, 160);
            this.hScrollBar.Name = "hScrollBar";
            this.hScrollBar.Size = new System.Drawing.Size(170, 18);
            this.hScrollBar.TabIndex = 1;
            this.hScrollBar.ValueChanged += new System.EventHandler(this.hScrollBar_ValueChanged);
            // 
            // textPanel
            // 
            this.textPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.textPanel.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.textPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textPanel.Location = new System.Drawing.Point(30, 0);
            this.textPanel.Margin = new System.Windows.Forms.Padding(0);
            this.textPanel.Name = "textPanel";
            this.textPanel.Size = new System.Drawing.Size(140, 165);
            this.textPanel.TabIndex = 2;
            this.textPanel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textPanel_MouseClick);
            this.textPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.textPanel_MouseMove);
            this.textPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.textPanel_Paint);
            this.textPanel.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.textPanel_MouseDoubleClick);
            this.textPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.textPanel_MouseDown);
            this.textPanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.textPanel_MouseUp);
            this.textPanel.Resize += new System.EventHandler(this.textPanel_Resize);
            // 
            // recordNumberPanel
            // 
            this.recordNumberPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.recordNumberPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.recordNumberPanel.Location = new System.Drawing.Point(0, 0);
            this.recordNumberPanel.Margin = new System.Windows.Forms.Padding(0);
            this.recordNumberPanel.Name = "recordNumberPanel";
            this.recordNumberPanel.Size = new System.Drawing.Size(30, 165);
            this.recordNumberPanel.TabIndex = 3;
            // 
            // timer
            // 
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.recordNumberPanel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.textPanel, 1, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(170, 160);
            this.tableLayoutPanel1.TabIndex = 4;
            // 
            // NextBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.vScrollBar);
            this.Controls.Add(this.hScrollBar);
            this.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "NextBox";
            this.Size = new System.Drawing.Size(187, 178);
            this.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.NextBox_PreviewKeyDown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NextBox_KeyDown);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.VScrollBar vScrollBar;
        private System.Windows.Forms.HScrollBar hScrollBar;
        private System.Windows.Forms.Panel textPanel;
        private System.Windows.Forms.Panel recordNumberPanel;
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    }
}
