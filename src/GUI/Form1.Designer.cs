namespace FENVILIN.Spricer.GUI
{
    partial class Form1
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportTransparentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportOriginalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.framesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.traceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeBackgroundToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.topPanel = new System.Windows.Forms.Panel();
            this.rotationsLabel = new System.Windows.Forms.Label();
            this.rotationsBox = new System.Windows.Forms.NumericUpDown();
            this.sheetPanel = new System.Windows.Forms.Panel();
            this.sheetDisplay1 = new FENVILIN.Spricer.GUI.Controls.SheetDisplay();
            this.frameAnimator = new FENVILIN.Spricer.GUI.Controls.Animator();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuStrip1.SuspendLayout();
            this.topPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rotationsBox)).BeginInit();
            this.sheetPanel.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.framesToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(800, 24);
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.exportTransparentToolStripMenuItem,
            this.exportOriginalToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Text = "&Open Spritesheet...";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // exportTransparentToolStripMenuItem
            // 
            this.exportTransparentToolStripMenuItem.Enabled = false;
            this.exportTransparentToolStripMenuItem.Name = "exportTransparentToolStripMenuItem";
            this.exportTransparentToolStripMenuItem.Text = "Export All Frames (Transparent Background)...";
            this.exportTransparentToolStripMenuItem.Click += new System.EventHandler(this.exportTransparentToolStripMenuItem_Click);
            // 
            // exportOriginalToolStripMenuItem
            // 
            this.exportOriginalToolStripMenuItem.Enabled = false;
            this.exportOriginalToolStripMenuItem.Name = "exportOriginalToolStripMenuItem";
            this.exportOriginalToolStripMenuItem.Text = "Export All Frames (Original Background)...";
            this.exportOriginalToolStripMenuItem.Click += new System.EventHandler(this.exportOriginalToolStripMenuItem_Click);
            // 
            // framesToolStripMenuItem
            // 
            this.framesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.traceToolStripMenuItem,
            this.removeBackgroundToolStripMenuItem});
            this.framesToolStripMenuItem.Name = "framesToolStripMenuItem";
            this.framesToolStripMenuItem.Text = "F&rames";
            // 
            // traceToolStripMenuItem
            // 
            this.traceToolStripMenuItem.Enabled = false;
            this.traceToolStripMenuItem.Name = "traceToolStripMenuItem";
            this.traceToolStripMenuItem.Text = "&Trace Frames";
            this.traceToolStripMenuItem.Click += new System.EventHandler(this.traceToolStripMenuItem_Click);
            // 
            // removeBackgroundToolStripMenuItem
            // 
            this.removeBackgroundToolStripMenuItem.Enabled = false;
            this.removeBackgroundToolStripMenuItem.Name = "removeBackgroundToolStripMenuItem";
            this.removeBackgroundToolStripMenuItem.Text = "&Remove Background";
            this.removeBackgroundToolStripMenuItem.Click += new System.EventHandler(this.removeBackgroundToolStripMenuItem_Click);
            // 
            // topPanel
            // 
            this.topPanel.Controls.Add(this.rotationsBox);
            this.topPanel.Controls.Add(this.rotationsLabel);
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(800, 30);
            // 
            // rotationsLabel
            // 
            this.rotationsLabel.AutoSize = true;
            this.rotationsLabel.Location = new System.Drawing.Point(8, 8);
            this.rotationsLabel.Name = "rotationsLabel";
            this.rotationsLabel.Text = "Trace rotations:";
            // 
            // rotationsBox
            // 
            this.rotationsBox.Location = new System.Drawing.Point(110, 5);
            this.rotationsBox.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.rotationsBox.Name = "rotationsBox";
            this.rotationsBox.Size = new System.Drawing.Size(50, 20);
            this.rotationsBox.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // sheetPanel
            // 
            this.sheetPanel.AutoScroll = true;
            this.sheetPanel.BackColor = System.Drawing.Color.Gray;
            this.sheetPanel.Controls.Add(this.sheetDisplay1);
            this.sheetPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sheetPanel.Name = "sheetPanel";
            // 
            // sheetDisplay1
            // 
            this.sheetDisplay1.Location = new System.Drawing.Point(0, 0);
            this.sheetDisplay1.Name = "sheetDisplay1";
            this.sheetDisplay1.Size = new System.Drawing.Size(100, 100);
            // 
            // frameAnimator
            // 
            this.frameAnimator.Dock = System.Windows.Forms.DockStyle.Right;
            this.frameAnimator.Name = "frameAnimator";
            this.frameAnimator.Size = new System.Drawing.Size(200, 200);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel});
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(800, 22);
            // 
            // statusLabel
            // 
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Text = "Open a spritesheet to begin.";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 500);
            this.Controls.Add(this.sheetPanel);
            this.Controls.Add(this.frameAnimator);
            this.Controls.Add(this.topPanel);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.Text = "Spricer";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rotationsBox)).EndInit();
            this.sheetPanel.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportTransparentToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportOriginalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem framesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem traceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeBackgroundToolStripMenuItem;
        private System.Windows.Forms.Panel topPanel;
        private System.Windows.Forms.Label rotationsLabel;
        private System.Windows.Forms.NumericUpDown rotationsBox;
        private System.Windows.Forms.Panel sheetPanel;
        private FENVILIN.Spricer.GUI.Controls.SheetDisplay sheetDisplay1;
        private FENVILIN.Spricer.GUI.Controls.Animator frameAnimator;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel statusLabel;
    }
}
