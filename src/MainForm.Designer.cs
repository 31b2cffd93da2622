namespace Highlighter
{
    partial class MainForm
    {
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.mIRDocumentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editHotkeysToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fontToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importFromClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveCurrentViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpContentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripRTB = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.highlightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.onlyShowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.highlightsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addWithColorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.manageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importSimpleListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removalsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeSelectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.undoShowOnlyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeUsingSimpleLiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fieldOperationsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setDelimiterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.highlightUniqueValuesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.defineAsDateFieldToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.defineThisFieldAsTimeFieldToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.parseDateTimeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearFieldHighlightsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hilightedLinesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.allDisplayedLinesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setSessionDefaultToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadCustomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveCustomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearStateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.highlightStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusLabelBottomRight = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusLabelBottomLeft = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.nextBox1 = new ZentaDor.NextBox();
            this.gbZCtrl = new System.Windows.Forms.GroupBox();
            this.btnGoZoom = new System.Windows.Forms.Button();
            this.lblZLines = new System.Windows.Forms.Label();
            this.lblZEnd = new System.Windows.Forms.Label();
            this.lblZStart = new System.Windows.Forms.Label();
            this.tbZLength = new System.Windows.Forms.TextBox();
            this.tbZEnd = new System.Windows.Forms.TextBox();
            this.tbZStart = new System.Windows.Forms.TextBox();
            this.lineHilightOverview1 = new Sollenex.LineHilightOverview();
            this.zoomMap = new ZoomMap();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.saveFileDialog_activeView = new System.Windows.Forms.SaveFileDialog();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.chkCumulative = new System.Windows.Forms.CheckBox();
            this.saveFileDialog_CustomState = new System.Windows.Forms.SaveFileDialog();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnToolbarHilight = new System.Windows.Forms.Button();
            this.openFileDialog2 = new System.Windows.Forms.OpenFileDialog();
            this.menuStrip1.SuspendLayout();
            this.contextMenuStripRTB.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.gbZCtrl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(5, 2, 0, 2);
            this.menuStrip1.Size = new System.Drawing.Size(677, 24);
            this.menuStrip1.TabIndex = 2;
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.editHotkeysToolStripMenuItem,
            this.fontToolStripMenuItem,
            this.importFromClipboardToolStripMenuItem,
            this.saveCurrentViewToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem1,
            this.mIRDocumentToolStripMenuItem});
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.ShortcutKeyDisplayString = "";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.openToolStripMenuItem.Text = "Open";
            // 
            // fileToolStripMenuItem1
            // 
            this.fileToolStripMenuItem1.Name = "fileToolStripMenuItem1";
            this.fileToolStripMenuItem1.ShortcutKeyDisplayString = "Ctrl+O";
            this.fileToolStripMenuItem1.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.fileToolStripMenuItem1.Size = new System.Drawing.Size(229, 22);
            this.fileToolStripMenuItem1.Text = "File";
            this.fileToolStripMenuItem1.Click += new System.EventHandler(this.fileToolStripMenuItem1_Click);
            // 
            // mIRDocumentToolStripMenuItem
            // 
            this.mIRDocumentToolStripMenuItem.Name = "mIRDocumentToolStripMenuItem";
            this.mIRDocumentToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+Shift+O";
            this.mIRDocumentToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.O)));
            this.mIRDocumentToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
            this.mIRDocumentToolStripMenuItem.Text = "MIR Document";
            this.mIRDocumentToolStripMenuItem.Click += new System.EventHandler(this.mIRDocumentToolStripMenuItem_Click);
            // 
            // editHotkeysToolStripMenuItem
            // 
            this.editHotkeysToolStripMenuItem.Name = "editHotkeysToolStripMenuItem";
            this.editHotkeysToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.editHotkeysToolStripMenuItem.Text = "Edit Hotkeys";
            this.editHotkeysToolStripMenuItem.Click += new System.EventHandler(this.hotkeysToolStripMenuItem_Click);
            // 
            // fontToolStripMenuItem
            // 
            this.fontToolStripMenuItem.Name = "fontToolStripMenuItem";
            this.fontToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.fontToolStripMenuItem.Text = "Font...";
            this.fontToolStripMenuItem.Click += new System.EventHandler(this.fontToolStripMenuItem_Click);
            // 
            // importFromClipboardToolStripMenuItem
            // 
            this.importFromClipboardToolStripMenuItem.Name = "importFromClipboardToolStripMenuItem";
            this.importFromClipboardToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.importFromClipboardToolStripMenuItem.Text = "Import from Clipboard";
            this.importFromClipboardToolStripMenuItem.Click += new System.EventHandler(this.importFromClipboardToolStripMenuItem_Click);
            // 
            // saveCurrentViewToolStripMenuItem
            // 
            this.saveCurrentViewToolStripMenuItem.Name = "saveCurrentViewToolStripMenuItem";
            this.saveCurrentViewToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveCurrentViewToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.saveCurrentViewToolStripMenuItem.Text = "Save Non-Removed Lines";
            this.saveCurrentViewToolStripMenuItem.Click += new System.EventHandler(this.saveCurrentViewToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.ShortcutKeyDisplayString = "";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpContentsToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // helpContentsToolStripMenuItem
            // 
            this.helpContentsToolStripMenuItem.Name = "helpContentsToolStripMenuItem";
            this.helpContentsToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.helpContentsToolStripMenuItem.Text = "Help Contents";
            this.helpContentsToolStripMenuItem.Click += new System.EventHandler(this.helpContentsToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // contextMenuStripRTB
            // 
            this.contextMenuStripRTB.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.highlightToolStripMenuItem,
            this.removeToolStripMenuItem,
            this.onlyShowToolStripMenuItem,
            this.highlightsToolStripMenuItem,
            this.removalsToolStripMenuItem,
            this.fieldOperationsToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.stateToolStripMenuItem});
            this.contextMenuStripRTB.Name = "contextMenuStripRTB";
            this.contextMenuStripRTB.Size = new System.Drawing.Size(161, 180);
            this.contextMenuStripRTB.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripRTB_Opening);
            // 
            // highlightToolStripMenuItem
            // 
            this.highlightToolStripMenuItem.Name = "highlightToolStripMenuItem";
            this.highlightToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.highlightToolStripMenuItem.Text = "Highlight";
            this.highlightToolStripMenuItem.Click += new System.EventHandler(this.highlightToolStripMenuItem_Click);
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            this.removeToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.removeToolStripMenuItem.Text = "Remove";
            this.removeToolStripMenuItem.Click += new System.EventHandler(this.getOutOfMyFaceToolStripMenuItem_Click);
            // 
            // onlyShowToolStripMenuItem
            // 
            this.onlyShowToolStripMenuItem.Name = "onlyShowToolStripMenuItem";
            this.onlyShowToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.onlyShowToolStripMenuItem.Text = "Show Only";
            this.onlyShowToolStripMenuItem.Click += new System.EventHandler(this.showOnlyToolStripMenuItem_Click);
            // 
            // highlightsToolStripMenuItem
            // 
            this.highlightsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addWithColorToolStripMenuItem,
            this.manageToolStripMenuItem,
            this.clearAllToolStripMenuItem,
            this.importSimpleListToolStripMenuItem});
            this.highlightsToolStripMenuItem.Name = "highlightsToolStripMenuItem";
            this.highlightsToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.highlightsToolStripMenuItem.Text = "Highlights";
            // 
            // addWithColorToolStripMenuItem
            // 
            this.addWithColorToolStripMenuItem.Name = "addWithColorToolStripMenuItem";
            this.addWithColorToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.addWithColorToolStripMenuItem.Text = "Make With Color";
            this.addWithColorToolStripMenuItem.Click += new System.EventHandler(this.addToolStripMenuItem_Click);
            // 
            // manageToolStripMenuItem
            // 
            this.manageToolStripMenuItem.Name = "manageToolStripMenuItem";
            this.manageToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.manageToolStripMenuItem.Text = "Manage";
            this.manageToolStripMenuItem.Click += new System.EventHandler(this.manageToolStripMenuItem_Click);
            // 
            // clearAllToolStripMenuItem
            // 
            this.clearAllToolStripMenuItem.Name = "clearAllToolStripMenuItem";
            this.clearAllToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.clearAllToolStripMenuItem.Text = "Clear All";
            this.clearAllToolStripMenuItem.Click += new System.EventHandler(this.clearAllToolStripMenuItem_Click);
            // 
            // importSimpleListToolStripMenuItem
            // 
            this.importSimpleListToolStripMenuItem.Name = "importSimpleListToolStripMenuItem";
            this.importSimpleListToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.importSimpleListToolStripMenuItem.Text = "Import Simple List";
            this.importSimpleListToolStripMenuItem.Click += new System.EventHandler(this.importSimpleListToolStripMenuItem_Click);
            // 
            // removalsToolStripMenuItem
            // 
            this.removalsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.removeSelectionToolStripMenuItem,
            this.removeToolStripMenuItem1,
            this.undoShowOnlyToolStripMenuItem,
            this.removeUsingSimpleLiToolStripMenuItem});
            this.removalsToolStripMenuItem.Name = "removalsToolStripMenuItem";
            this.removalsToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.removalsToolStripMenuItem.Text = "Line Operations";
            // 
            // removeSelectionToolStripMenuItem
            // 
            this.removeSelectionToolStripMenuItem.Name = "removeSelectionToolStripMenuItem";
            this.removeSelectionToolStripMenuItem.Size = new System.Drawing.Size(260, 22);
            this.removeSelectionToolStripMenuItem.Text = "Remove Lines Containing Selection";
            this.removeSelectionToolStripMenuItem.Click += new System.EventHandler(this.addToolStripMenuItem1_Click);
            // 
            // removeToolStripMenuItem1
            // 
            this.removeToolStripMenuItem1.Name = "removeToolStripMenuItem1";
            this.removeToolStripMenuItem1.Size = new System.Drawing.Size(260, 22);
            this.removeToolStripMenuItem1.Text = "Reclaim Lines Previously Removed";
            this.removeToolStripMenuItem1.Click += new System.EventHandler(this.removeToolStripMenuItem1_Click);
            // 
            // undoShowOnlyToolStripMenuItem
            // 
            this.undoShowOnlyToolStripMenuItem.Name = "undoShowOnlyToolStripMenuItem";
            this.undoShowOnlyToolStripMenuItem.Size = new System.Drawing.Size(260, 22);
            this.undoShowOnlyToolStripMenuItem.Text = "Undo Show Only";
            this.undoShowOnlyToolStripMenuItem.Click += new System.EventHandler(this.undoShowOnlyToolStripMenuItem_Click);
            // 
            // removeUsingSimpleLiToolStripMenuItem
            // 
            this.removeUsingSimpleLiToolStripMenuItem.Name = "removeUsingSimpleLiToolStripMenuItem";
            this.removeUsingSimpleLiToolStripMenuItem.Size = new System.Drawing.Size(260, 22);
            this.removeUsingSimpleLiToolStripMenuItem.Text = "Remove Using Simple List";
            this.removeUsingSimpleLiToolStripMenuItem.Click += new System.EventHandler(this.removeUsingSimpleLiToolStripMenuItem_Click);
            // 
            // fieldOperationsToolStripMenuItem
            // 
            this.fieldOperationsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setDelimiterToolStripMenuItem,
            this.highlightUniqueValuesToolStripMenuItem,
            this.defineAsDateFieldToolStripMenuItem,
            this.defineThisFieldAsTimeFieldToolStripMenuItem,
            this.parseDateTimeToolStripMenuItem,
            this.clearFieldHighlightsToolStripMenuItem});
            this.fieldOperationsToolStripMenuItem.Name = "fieldOperationsToolStripMenuItem";
            this.fieldOperationsToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.fieldOperationsToolStripMenuItem.Text = "Field Operations";
            this.fieldOperationsToolStripMenuItem.DropDownOpening += new System.EventHandler(this.fieldOperationsToolStripMenuItem_DropDownOpening);
            // 
            // setDelimiterToolStripMenuItem
            // 
            this.setDelimiterToolStripMenuItem.Name = "setDelimiterToolStripMenuItem";
            this.setDelimiterToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.setDelimiterToolStripMenuItem.Text = "Set Delimiter";
            this.setDelimiterToolStripMenuItem.Click += new System.EventHandler(this.setDelimiterToolStripMenuItem_Click);
            // 
            // highlightUniqueValuesToolStripMenuItem
            // 
            this.highlightUniqueValuesToolStripMenuItem.Name = "highlightUniqueValuesToolStripMenuItem";
            this.highlightUniqueValuesToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.highlightUniqueValuesToolStripMenuItem.Text = "Uniquely Highlight Values";
            this.highlightUniqueValuesToolStripMenuItem.Click += new System.EventHandler(this.highlightUniqueValuesToolStripMenuItem_Click);
            // 
            // defineAsDateFieldToolStripMenuItem
            // 
            this.defineAsDateFieldToolStripMenuItem.Name = "defineAsDateFieldToolStripMenuItem";
            this.defineAsDateFieldToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.defineAsDateFieldToolStripMenuItem.Text = "Set Current Field as Date Field";
            this.defineAsDateFieldToolStripMenuItem.Click += new System.EventHandler(this.defineAsDateFieldToolStripMenuItem_Click);
            // 
            // defineThisFieldAsTimeFieldToolStripMenuItem
            // 
            this.defineThisFieldAsTimeFieldToolStripMenuItem.Name = "defineThisFieldAsTimeFieldToolStripMenuItem";
            this.defineThisFieldAsTimeFieldToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.defineThisFieldAsTimeFieldToolStripMenuItem.Text = "Set Current Field as Time Field";
            this.defineThisFieldAsTimeFieldToolStripMenuItem.Click += new System.EventHandler(this.defineThisFieldAsTimeFieldToolStripMenuItem_Click);
            // 
            // parseDateTimeToolStripMenuItem
            // 
            this.parseDateTimeToolStripMenuItem.Name = "parseDateTimeToolStripMenuItem";
            this.parseDateTimeToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.parseDateTimeToolStripMenuItem.Text = "Parse Date/Time";
            this.parseDateTimeToolStripMenuItem.Click += new System.EventHandler(this.parseDateTimeToolStripMenuItem_Click);
            // 
            // clearFieldHighlightsToolStripMenuItem
            // 
            this.clearFieldHighlightsToolStripMenuItem.Name = "clearFieldHighlightsToolStripMenuItem";
            this.clearFieldHighlightsToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.clearFieldHighlightsToolStripMenuItem.Text = "Clear Field Highlights";
            this.clearFieldHighlightsToolStripMenuItem.Click += new System.EventHandler(this.clearFieldHighlightsToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.hilightedLinesToolStripMenuItem,
            this.allDisplayedLinesToolStripMenuItem});
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            // 
            // hilightedLinesToolStripMenuItem
            // 
            this.hilightedLinesToolStripMenuItem.Name = "hilightedLinesToolStripMenuItem";
            this.hilightedLinesToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.hilightedLinesToolStripMenuItem.Text = "Highlighted Lines";
            this.hilightedLinesToolStripMenuItem.Click += new System.EventHandler(this.hilightedLinesToolStripMenuItem_Click);
            // 
            // allDisplayedLinesToolStripMenuItem
            // 
            this.allDisplayedLinesToolStripMenuItem.Name = "allDisplayedLinesToolStripMenuItem";
            this.allDisplayedLinesToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.allDisplayedLinesToolStripMenuItem.Text = "All Displayed Lines";
            this.allDisplayedLinesToolStripMenuItem.Click += new System.EventHandler(this.allDisplayedLinesToolStripMenuItem_Click);
            // 
            // stateToolStripMenuItem
            // 
            this.stateToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setSessionDefaultToolStripMenuItem,
            this.loadCustomToolStripMenuItem,
            this.saveCustomToolStripMenuItem,
            this.clearStateToolStripMenuItem});
            this.stateToolStripMenuItem.Name = "stateToolStripMenuItem";
            this.stateToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.stateToolStripMenuItem.Text = "State";
            // 
            // setSessionDefaultToolStripMenuItem
            // 
            this.setSessionDefaultToolStripMenuItem.Name = "setSessionDefaultToolStripMenuItem";
            this.setSessionDefaultToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.setSessionDefaultToolStripMenuItem.Text = "Auto-Save State";
            this.setSessionDefaultToolStripMenuItem.Click += new System.EventHandler(this.setSessionDefaultToolStripMenuItem_Click);
            // 
            // loadCustomToolStripMenuItem
            // 
            this.loadCustomToolStripMenuItem.Name = "loadCustomToolStripMenuItem";
            this.loadCustomToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.loadCustomToolStripMenuItem.Text = "Load Custom";
            this.loadCustomToolStripMenuItem.Click += new System.EventHandler(this.loadCustomToolStripMenuItem_Click);
            // 
            // saveCustomToolStripMenuItem
            // 
            this.saveCustomToolStripMenuItem.Name = "saveCustomToolStripMenuItem";
            this.saveCustomToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.saveCustomToolStripMenuItem.Text = "Save Custom";
            this.saveCustomToolStripMenuItem.Click += new System.EventHandler(this.saveCustomToolStripMenuItem_Click);
            // 
            // clearStateToolStripMenuItem
            // 
            this.clearStateToolStripMenuItem.Name = "clearStateToolStripMenuItem";
            this.clearStateToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.clearStateToolStripMenuItem.Text = "Clear State";
            this.clearStateToolStripMenuItem.Click += new System.EventHandler(this.clearStateToolStripMenuItem_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.highlightStatusLabel,
            this.statusLabelBottomRight,
            this.statusLabelBottomLeft,
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 460);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(677, 22);
            this.statusStrip1.TabIndex = 20;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // highlightStatusLabel
            // 
            this.highlightStatusLabel.Name = "highlightStatusLabel";
            this.highlightStatusLabel.Size = new System.Drawing.Size(81, 17);
            this.highlightStatusLabel.Text = "No Highlights";
            // 
            // statusLabelBottomRight
            // 
            this.statusLabelBottomRight.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right)));
            this.statusLabelBottomRight.Name = "statusLabelBottomRight";
            this.statusLabelBottomRight.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.statusLabelBottomRight.Size = new System.Drawing.Size(233, 17);
            this.statusLabelBottomRight.Spring = true;
            // 
            // statusLabelBottomLeft
            // 
            this.statusLabelBottomLeft.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right)));
            this.statusLabelBottomLeft.Name = "statusLabelBottomLeft";
            this.statusLabelBottomLeft.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.statusLabelBottomLeft.Size = new System.Drawing.Size(233, 17);
            this.statusLabelBottomLeft.Spring = true;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolStripStatusLabel1.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(115, 17);
            this.toolStripStatusLabel1.Text = "Delimiter: (not set)";
            this.toolStripStatusLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBox1
            // 
            this.textBox1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.textBox1.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.textBox1.Location = new System.Drawing.Point(206, 2);
            this.textBox1.Margin = new System.Windows.Forms.Padding(2);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(122, 20);
            this.textBox1.TabIndex = 0;
            this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Location = new System.Drawing.Point(0, 24);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(2);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.nextBox1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.gbZCtrl);
            this.splitContainer1.Panel2.Controls.Add(this.lineHilightOverview1);
            this.splitContainer1.Panel2.Controls.Add(this.zoomMap);
            this.splitContainer1.Size = new System.Drawing.Size(677, 436);
            this.splitContainer1.SplitterDistance = 476;
            this.splitContainer1.SplitterWidth = 3;
            this.splitContainer1.TabIndex = 9;
            // 
            // nextBox1
            // 
            this.nextBox1.AllowDrop = true;
            this.nextBox1.BackColor = System.Drawing.SystemColors.Control;
            this.nextBox1.ContextMenuStrip = this.contextMenuStripRTB;
            this.nextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nextBox1.FieldUnderlineOn = false;
            this.nextBox1.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nextBox1.LineCount = 0;
            this.nextBox1.LineWidth = 1;
            this.nextBox1.Location = new System.Drawing.Point(0, 0);
            this.nextBox1.Name = "nextBox1";
            this.nextBox1.RecordNumberWidth = 1;
            this.nextBox1.Selection = null;
            this.nextBox1.Size = new System.Drawing.Size(476, 436);
            this.nextBox1.TabIndex = 21;
            this.nextBox1.TabWidth = 8;
            this.nextBox1.TextColor = System.Drawing.SystemColors.ControlText;
            this.nextBox1.TextFont = new System.Drawing.Font("Courier New", 9.75F);
            this.nextBox1.LineValueNeeded += new ZentaDor.NextBox.LineValueNeededHandler(this.nextBox1_LineValueNeeded);
            this.nextBox1.LineFormattingNeeded += new ZentaDor.NextBox.LineFormattingNeededHandler(this.nextBox1_LineFormattingNeeded);
            this.nextBox1.RecordNumberNeeded += new ZentaDor.NextBox.RecordNumberNeededHandler(this.nextBox1_RecordNumberNeeded);
            this.nextBox1.RecordConstraintsNeeded += new ZentaDor.NextBox.RecordConstraintsNeededHandler(this.nextBox1_RecordConstraintsNeeded);
            this.nextBox1.LinesDisplayedChanged += new ZentaDor.NextBox.LinesDisplayedChangedHandler(this.nextBox1_LinesDisplayedChanged);
            this.nextBox1.LineCountChanged += new ZentaDor.NextBox.LineCountChangedHandler(this.nextBox1_LineCountChanged);
            this.nextBox1.DragDrop += new System.Windows.Forms.DragEventHandler(this.nextBox1_DragDrop);
            this.nextBox1.DragEnter += new System.Windows.Forms.DragEventHandler(this.nextBox1_DragEnter);
            this.nextBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.nextBox1_KeyPress);
            // 
            // gbZCtrl
            // 
            this.gbZCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbZCtrl.Controls.Add(this.btnGoZoom);
            this.gbZCtrl.Controls.Add(this.lblZLines);
            this.gbZCtrl.Controls.Add(this.lblZEnd);
            this.gbZCtrl.Controls.Add(this.lblZStart);
            this.gbZCtrl.Controls.Add(this.tbZLength);
            this.gbZCtrl.Controls.Add(this.tbZEnd);
            this.gbZCtrl.Controls.Add(this.tbZStart);
            this.gbZCtrl.Location = new System.Drawing.Point(0, 378);
            this.gbZCtrl.Name = "gbZCtrl";
            this.gbZCtrl.Size = new System.Drawing.Size(201, 58);
            this.gbZCtrl.TabIndex = 7;
            this.gbZCtrl.TabStop = false;
            this.gbZCtrl.Text = "Zoom Control";
            // 
            // btnGoZoom
            // 
            this.btnGoZoom.Location = new System.Drawing.Point(173, 16);
            this.btnGoZoom.Name = "btnGoZoom";
            this.btnGoZoom.Size = new System.Drawing.Size(32, 36);
            this.btnGoZoom.TabIndex = 2;
            this.btnGoZoom.Text = "GO";
            this.btnGoZoom.UseVisualStyleBackColor = true;
            this.btnGoZoom.Click += new System.EventHandler(this.btnGoZoom_Click);
            // 
            // lblZLines
            // 
            this.lblZLines.AutoSize = true;
            this.lblZLines.Location = new System.Drawing.Point(116, 16);
            this.lblZLines.Name = "lblZLines";
            this.lblZLines.Size = new System.Drawing.Size(32, 13);
            this.lblZLines.TabIndex = 1;
            this.lblZLines.Text = "Lines";
            // 
            // lblZEnd
            // 
            this.lblZEnd.AutoSize = true;
            this.lblZEnd.Location = new System.Drawing.Point(60, 16);
            this.lblZEnd.Name = "lblZEnd";
            this.lblZEnd.Size = new System.Drawing.Size(26, 13);
            this.lblZEnd.TabIndex = 1;
            this.lblZEnd.Text = "End";
            // 
            // lblZStart
            // 
            this.lblZStart.AutoSize = true;
            this.lblZStart.Location = new System.Drawing.Point(6, 16);
            this.lblZStart.Name = "lblZStart";
            this.lblZStart.Size = new System.Drawing.Size(29, 13);
            this.lblZStart.TabIndex = 1;
            this.lblZStart.Text = "Start";
            // 
            // tbZLength
            // 
            this.tbZLength.Enabled = false;
            this.tbZLength.Location = new System.Drawing.Point(119, 32);
            this.tbZLength.Name = "tbZLength";
            this.tbZLength.Size = new System.Drawing.Size(50, 20);
            this.tbZLength.TabIndex = 20;
            // 
            // tbZEnd
            // 
            this.tbZEnd.Location = new System.Drawing.Point(63, 32);
            this.tbZEnd.Name = "tbZEnd";
            this.tbZEnd.Size = new System.Drawing.Size(50, 20);
            this.tbZEnd.TabIndex = 1;
            this.tbZEnd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbZEnd_KeyDown);
            // 
            // tbZStart
            // 
            this.tbZStart.Location = new System.Drawing.Point(6, 32);
            this.tbZStart.Name = "tbZStart";
            this.tbZStart.Size = new System.Drawing.Size(50, 20);
            this.tbZStart.TabIndex = 0;
            this.tbZStart.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbZStart_KeyDown);
            // 
            // lineHilightOverview1
            // 
            this.lineHilightOverview1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lineHilightOverview1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("lineHilightOverview1.BackgroundImage")));
            this.lineHilightOverview1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.lineHilightOverview1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lineHilightOverview1.Count = 0;
            this.lineHilightOverview1.Lines = null;
            this.lineHilightOverview1.LineThicknessRatio = 0.9F;
            this.lineHilightOverview1.Location = new System.Drawing.Point(17, 0);
            this.lineHilightOverview1.Margin = new System.Windows.Forms.Padding(4);
            this.lineHilightOverview1.MaximumLineLength = 1024;
            this.lineHilightOverview1.MinimumHilightAlpha = 64;
            this.lineHilightOverview1.MinimumSize = new System.Drawing.Size(10, 10);
            this.lineHilightOverview1.MinimumThickness = 0.0225F;
            this.lineHilightOverview1.MyOrientation = Sollenex.LineHilightOverview.Orientation.Horizontal;
            this.lineHilightOverview1.Name = "lineHilightOverview1";
            this.lineHilightOverview1.PreferLines = false;
            this.lineHilightOverview1.Size = new System.Drawing.Size(184, 372);
            this.lineHilightOverview1.Start = 0;
            this.lineHilightOverview1.TabIndex = 20;
            this.lineHilightOverview1.FileLineInformationNeeded += new Sollenex.LineHilightOverview.FileLineInformationNeededHandler(this.lineHilightOverview1_FileLineInformationNeeded);
            this.lineHilightOverview1.FileLineHighlightInformationNeeded += new Sollenex.LineHilightOverview.FileLineHighlightInformationNeededHandler(this.lineHilightOverview1_FileLineHighlightInformationNeeded);
            this.lineHilightOverview1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lineHilightOverview1_MouseDown);
            this.lineHilightOverview1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lineHilightOverview1_MouseUp);
            // 
            // zoomMap
            // 
            this.zoomMap.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.zoomMap.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("zoomMap.BackgroundImage")));
            this.zoomMap.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.zoomMap.Location = new System.Drawing.Point(0, 0);
            this.zoomMap.MinimumSize = new System.Drawing.Size(10, 10);
            this.zoomMap.MinViewHeight = 1;
            this.zoomMap.MinZoomHeight = 1;
            this.zoomMap.Name = "zoomMap";
            this.zoomMap.Size = new System.Drawing.Size(24, 372);
            this.zoomMap.TabIndex = 21;
            this.zoomMap.ViewBoxColor = System.Drawing.Color.Red;
            this.zoomMap.ZoomBoxColor = System.Drawing.Color.Blue;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.Location = new System.Drawing.Point(150, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(51, 13);
            this.label1.TabIndex = 11;
            this.label1.Text = "Keyword:";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "Case Sensitive",
            "Case Insensitive",
            "Case Sensitive RegEx",
            "Case Insensitive RegEx"});
            this.comboBox1.Location = new System.Drawing.Point(417, 1);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(125, 21);
            this.comboBox1.TabIndex = 2;
            // 
            // saveFileDialog_activeView
            // 
            this.saveFileDialog_activeView.DefaultExt = "txt";
            // 
            // colorDialog1
            // 
            this.colorDialog1.AnyColor = true;
            // 
            // chkCumulative
            // 
            this.chkCumulative.AutoSize = true;
            this.chkCumulative.BackColor = System.Drawing.SystemColors.Control;
            this.chkCumulative.Location = new System.Drawing.Point(333, 3);
            this.chkCumulative.Name = "chkCumulative";
            this.chkCumulative.Size = new System.Drawing.Size(78, 17);
            this.chkCumulative.TabIndex = 1;
            this.chkCumulative.Text = "Cumulative";
            this.chkCumulative.UseVisualStyleBackColor = false;
            this.chkCumulative.CheckedChanged += new System.EventHandler(this.chkCumulative_CheckedChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(548, 2);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(19, 19);
            this.pictureBox1.TabIndex = 22;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // btnToolbarHilight
            // 
            this.btnToolbarHilight.Location = new System.Drawing.Point(573, 0);
            this.btnToolbarHilight.Name = "btnToolbarHilight";
            this.btnToolbarHilight.Size = new System.Drawing.Size(71, 22);
            this.btnToolbarHilight.TabIndex = 3;
            this.btnToolbarHilight.Text = "Highlight";
            this.btnToolbarHilight.UseVisualStyleBackColor = true;
            this.btnToolbarHilight.Click += new System.EventHandler(this.btnToolbarHilight_Click);
            // 
            // openFileDialog2
            // 
            this.openFileDialog2.FileName = "openFileDialog2";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(677, 482);
            this.Controls.Add(this.btnToolbarHilight);
            this.Controls.Add(this.chkCumulative);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "MainForm";
            this.Text = "QUARIZO Highlighter";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.contextMenuStripRTB.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.gbZCtrl.ResumeLayout(false);
            this.gbZCtrl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel statusLabelBottomLeft;
        private System.Windows.Forms.ToolStripStatusLabel statusLabelBottomRight;
        private Sollenex.LineHilightOverview lineHilightOverview1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ToolStripStatusLabel highlightStatusLabel;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripRTB;
        private System.Windows.Forms.ToolStripMenuItem removeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem highlightToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem highlightsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addWithColorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem manageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removalsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeSelectionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem fieldOperationsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem highlightUniqueValuesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem defineThisFieldAsTimeFieldToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem defineAsDateFieldToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem parseDateTimeToolStripMenuItem;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpContentsToolStripMenuItem;
        private System.Windows.Forms.SaveFileDialog saveFileDialog_activeView;
        private System.Windows.Forms.ToolStripMenuItem clearAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setDelimiterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem onlyShowToolStripMenuItem;
        private System.Windows.Forms.GroupBox gbZCtrl;
        private System.Windows.Forms.TextBox tbZEnd;
        private System.Windows.Forms.TextBox tbZStart;
        private System.Windows.Forms.TextBox tbZLength;
        private System.Windows.Forms.Label lblZLines;
        private System.Windows.Forms.Label lblZEnd;
        private System.Windows.Forms.Label lblZStart;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hilightedLinesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem allDisplayedLinesToolStripMenuItem;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.CheckBox chkCumulative;
        private System.Windows.Forms.Button btnGoZoom;
        private ZoomMap zoomMap;
        private System.Windows.Forms.ToolStripMenuItem importFromClipboardToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadCustomToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveCustomToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setSessionDefaultToolStripMenuItem;
        private System.Windows.Forms.SaveFileDialog saveFileDialog_CustomState;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ToolStripMenuItem clearStateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearFieldHighlightsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem undoShowOnlyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveCurrentViewToolStripMenuItem;
        private System.Windows.Forms.Button btnToolbarHilight;
        private System.Windows.Forms.ToolStripMenuItem editHotkeysToolStripMenuItem;
        private ZentaDor.NextBox nextBox1;
        private System.Windows.Forms.ToolStripMenuItem importSimpleListToolStripMenuItem;
        private System.Windows.Forms.OpenFileDialog openFileDialog2;
        private System.Windows.Forms.ToolStripMenuItem removeUsingSimpleLiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem mIRDocumentToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fontToolStripMenuItem;
    }
}
