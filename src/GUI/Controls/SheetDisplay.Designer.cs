namespace FENVILIN.Spricer.GUI.Controls
{
    partial class SheetDisplay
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.exportTranspFrames = new System.Windows.Forms.ToolStripMenuItem();
            this.exportOriginalFrames = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportTranspFrames,
            this.exportOriginalFrames});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(337, 48);
            // 
            // exportTranspFrames
            // 
            this.exportTranspFrames.Enabled = false;
            this.exportTranspFrames.Name = "exportTranspFrames";
            this.exportTranspFrames.Size = new System.Drawing.Size(336, 22);
            this.exportTranspFrames.Text = "Export Selected Frames (Transparent Background)";
            this.exportTranspFrames.Click += new System.EventHandler(this.exportTranspFrames_Click);
            // 
            // exportOriginalFrames
            // 
            this.exportOriginalFrames.Enabled = false;
            this.exportOriginalFrames.Name = "exportOriginalFrames";
            this.exportOriginalFrames.Size = new System.Drawing.Size(336, 22);
            this.exportOriginalFrames.Text = "Export Selected Frames (Original Background)";
            this.exportOriginalFrames.Click += new System.EventHandler(this.exportOriginalFrames_Click);
            // 
            // SheetDisplay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.DoubleBuffered = true;
            this.Name = "SheetDisplay";
            this.MouseLeave += new System.EventHandler(this.SheetDisplay_MouseLeave);
            this.Click += new System.EventHandler(this.SheetDisplay_Click);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.SheetDisplay_MouseMove);
            this.Leave += new System.EventHandler(this.SheetDisplay_Leave);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SheetDisplay_KeyUp);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.SheetDisplay_MouseClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SheetDisplay_MouseDown);
            this.Enter += new System.EventHandler(this.SheetDisplay_Enter);
            this.DragLeave += new System.EventHandler(this.SheetDisplay_DragLeave);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SheetDisplay_MouseUp);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SheetDisplay_KeyDown);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem exportTranspFrames;
        private System.Windows.Forms.ToolStripMenuItem exportOriginalFrames;
    }
}
