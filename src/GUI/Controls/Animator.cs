/*
 * Plays the dropped bitmaps as a looping animation in the middle of the control. Frames only
 * grows, through drag and drop. The designer's timer is enabled from the start with a 100 ms
 * interval, so playback runs without a call to Play. Each tick advances CurrentFrame around Frames
 * and invalidates the control, and OnPaint then draws the frame at that index. Play and Pause just
 * start and stop that timer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace FENVILIN.Spricer.GUI.Controls
{
    /// <summary>
    /// Plays the frames dropped on it (from SheetDisplay) in order, in a loop.
    /// </summary>
    public partial class Animator : UserControl
    {
        public List<Bitmap> Frames = new List<Bitmap>();
        public int CurrentFrame { get; private set; }

        public Animator()
        {
            InitializeComponent();
            // These style flags make every repaint draw off screen first, so the 100 ms redraws do
            // not flicker; ResizeRedraw repaints on resize so the frame stays centred.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public void Play()
        {
            timer1.Start();
        }

        public void Pause()
        {
            timer1.Stop();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(Color.DarkGray);
            if (Frames.Count > 0)
            {
                // Each frame is drawn at its own size, in the middle of the control.
                Bitmap frame = Frames[CurrentFrame];
                // For example, a 50 wide frame in a 200 wide control starts at x = 75; a frame
                // wider than the control gets a negative offset and is clipped evenly on both
                // sides.
                e.Graphics.DrawImage(frame, (Width - frame.Width) / 2, (Height - frame.Height) / 2, frame.Width, frame.Height);
            }
            base.OnPaint(e);
        }

        private void Animator_DragEnter(object sender, DragEventArgs e)
        {
            // Only bitmap data gets the Copy effect; anything else leaves Effect as the caller set
            // it, so the drop is refused.
            if (e.Data.GetDataPresent(typeof(Bitmap)))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        private void Animator_DragDrop(object sender, DragEventArgs e)
        {
            // The drop is only accepted after DragEnter found a Bitmap, so the data is read as one
            // and joins the end of the loop.
            Frames.Add((Bitmap)e.Data.GetData(typeof(Bitmap)));
            Invalidate();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Without this guard the modulo below would divide by zero.
            if (Frames.Count == 0) return;
            // With 3 frames the index runs 0, 1, 2, 0, and so on.
            CurrentFrame = (CurrentFrame + 1) % Frames.Count;
            Invalidate();
        }
    }
}
