/*
 * Main window that routes each menu command to its SheetDisplay. Opening an image enables the
 * other commands. Trace passes the rotations box value and a callback that writes progress into
 * the status bar. Both export commands share ExportAllFrames. It pauses the animator, asks for a
 * folder, shows a LoadingForm driven by the export callback, and then resumes playback.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FENVILIN.Spricer.GUI.Controls;

namespace FENVILIN.Spricer.GUI
{
    /// <summary>
    /// The main window: one SheetDisplay in a scrolling panel, the animator beside it, and a menu
    /// for SheetDisplay's jobs.
    /// </summary>
    public partial class Form1 : Form
    {
        /// <summary>
        /// The window's animator; SheetDisplay pauses it while it exports.
        /// </summary>
        public static Animator animator;

        public Form1()
        {
            InitializeComponent();
            // The static field points at the most recently built window's animator, so code
            // outside the form can pause it.
            animator = frameAnimator;
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Images|*.png;*.bmp;*.gif;*.jpg;*.jpeg|All files|*.*";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                sheetDisplay1.SetSpritesheet(new Bitmap(ofd.FileName));
                sheetDisplay1.Invalidate();
                // The designer starts these items disabled; they only make sense once a sheet is
                // loaded.
                traceToolStripMenuItem.Enabled = true;
                removeBackgroundToolStripMenuItem.Enabled = true;
                exportTransparentToolStripMenuItem.Enabled = true;
                exportOriginalToolStripMenuItem.Enabled = true;
                statusLabel.Text = ofd.FileName;
            }
        }

        private void traceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            // The trace runs on the UI thread, so the wait cursor is set before the call and
            // restored after it returns.
            sheetDisplay1.TraceFrames(sheetDisplay1.thisSpriteSheet, (int)rotationsBox.Value, ShowProgress);
            Cursor = Cursors.Default;
            statusLabel.Text = sheetDisplay1.TracedLines.Count + " frames traced";
        }

        private void ShowProgress(string text, int count, int step)
        {
            statusLabel.Text = text + ": " + count + " found (step " + step + ")";
            // The message loop is blocked while tracing, so Refresh forces the status strip to
            // repaint now instead of after the trace ends.
            statusStrip1.Refresh();
        }

        private void removeBackgroundToolStripMenuItem_Click(object sender, EventArgs e)
        {
            sheetDisplay1.RemoveBackground();
            sheetDisplay1.Invalidate();
        }

        private void exportTransparentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExportAllFrames(true, "Exporting Transparent Frames...");
        }

        private void exportOriginalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExportAllFrames(false, "Exporting Frames...");
        }

        private void ExportAllFrames(bool transparency, string message)
        {
            // Playback stops before the folder dialog and resumes at the end, whether or not a
            // folder was chosen.
            animator.Pause();
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                LoadingForm l = new LoadingForm(message, "Exporting...");
                l.Show();
                sheetDisplay1.ExportFrames(fbd.SelectedPath, transparency, (text, cur, max) =>
                {
                    // Maximum is set before Value, and Math.Min keeps Value within it: cur 12 with
                    // max 10 shows 10 instead of throwing.
                    l.progressBar1.Maximum = max;
                    l.progressBar1.Value = Math.Min(cur, max);
                    l.Refresh();
                });
                // The progress window is only hidden once ExportFrames has returned.
                l.Hide();
                statusLabel.Text = sheetDisplay1.TracedLines.Count + " frames exported to " + fbd.SelectedPath;
            }
            animator.Play();
        }
    }
}
