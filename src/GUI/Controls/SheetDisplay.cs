/*
 * A WinForms control that shows a loaded sprite sheet, outlines traced frame rectangles in red,
 * and lets the user select frames by clicking or by dragging a rubber-band rectangle, then drag
 * the frames out as images or export them as PNG files. TraceFrames fills TracedLines by chaining
 * slicing passes from Spritesheet. Painting, hover, hit testing and selection all read that list.
 * A non-empty startPoint marks an active rubber-band drag: MouseDown sets it, MouseMove and
 * OnPaint rebuild the rectangle from it, and MouseUp clears it. SetSpritesheet must run before
 * tracing or exporting, since those read pixels from thisSpriteSheet.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace FENVILIN.Spricer.GUI.Controls
{
    public partial class SheetDisplay : UserControl
    {
        /// <summary>
        /// Static, so it is shared by every SheetDisplay instance, and a clear in SetSpritesheet,
        /// MouseUp or Enter on any instance empties it for all of them. It holds rectangles taken
        /// from TracedLines, and Contains and Remove match them by value.
        /// </summary>
        public static List<Rectangle> SelectedFrames = new List<Rectangle>();
        /// <summary>
        /// The normalized drag rectangle, rebuilt from startPoint and the cursor in both MouseMove
        /// and OnPaint.
        /// </summary>
        Rectangle selectionRect = Rectangle.Empty;
        /// <summary>
        /// The traced frame under the cursor, or Rectangle.Empty when there is none; it is painted
        /// after the other frames.
        /// </summary>
        Rectangle OverRect = Rectangle.Empty;
        /// <summary>
        /// Point.Empty means no drag is in progress, so a press at exactly client point (0,0)
        /// starts no visible drag.
        /// </summary>
        Point startPoint = Point.Empty;
        Rectangle selectionRectangle = Rectangle.Empty;
        /// <summary>
        /// Replaced as a whole by TraceFrames and cleared by SetSpritesheet.
        /// </summary>
        public List<Rectangle> TracedLines = new List<Rectangle>();
        /// <summary>
        /// When true, a drag removes the frames it touches instead of adding them, and MouseDown
        /// does not set startPoint.
        /// </summary>
        bool reverseSelection;
        int onstep;
        public SheetDisplay()
        {
            InitializeComponent();
            // UserPaint with AllPaintingInWmPaint and OptimizedDoubleBuffer makes OnPaint draw
            // into an off-screen buffer. ResizeRedraw repaints the whole control on every resize.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

        }

        /// <summary>
        /// Null until set; while it is null OnPaint draws only the gray background.
        /// </summary>
        public Bitmap thisSpriteSheet { get; set; }

        /// <summary>
        /// Callable from any thread. Off the UI thread it posts itself with BeginInvoke and returns
        /// at once, so the caller does not wait for the new sheet to be applied.
        /// </summary>
        public void SetSpritesheet(Bitmap bmp)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new imageDelegate(this.SetSpritesheet), new object[] {bmp});
            }
            else
            {
                thisSpriteSheet = bmp;
                // The control takes the image's size so client coordinates equal pixel
                // coordinates, which hit testing and Crop rely on.
                Width = bmp.Width;
                Height = bmp.Height;
                // Old rectangles would not match a new image, so the selection, hover and traces
                // are reset.
                SelectedFrames.Clear();
                OverRect = Rectangle.Empty;
                TracedLines.Clear();
            }
            
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

        }

        /// <summary>
        /// Paint order: gray background, the sheet at the origin, red outlines of traced frames,
        /// translucent fills over selected frames, the hovered frame, then the drag rectangle.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(Color.DarkGray);

            if (thisSpriteSheet != null)
            {
                e.Graphics.DrawImage(thisSpriteSheet, new Point(0, 0));
                if (TracedLines.Count > 0)
                {
                    e.Graphics.DrawRectangles(Pens.Red, TracedLines.ToArray());
                }
                foreach (Rectangle r in SelectedFrames)
                {
                    // A selected frame that is also hovered is skipped here and filled once below,
                    // so it does not get two layers of the half-transparent red.
                    if (OverRect != Rectangle.Empty && r == OverRect) continue;
                    using (SolidBrush sb = new SolidBrush(Color.FromArgb(128, 255, 0, 0)))
                        e.Graphics.FillRectangle(sb, r);
                }
                if (OverRect != Rectangle.Empty)
                {
                    using (SolidBrush sb = new SolidBrush(Color.FromArgb(128, 255, 0, 0)))
                        e.Graphics.FillRectangle(sb, OverRect);
                }
            }
            base.OnPaint(e);
            {
                #region Mouse dragging: show selection rectangle
                // While dragging, the rectangle is rebuilt from the current cursor position, so
                // every repaint follows the cursor.
                if (startPoint != Point.Empty)
                {
                    Point pt = this.PointToClient(Control.MousePosition);
                    // Calculate the current rectangle.
                    selectionRect = new Rectangle(
                        startPoint.X, startPoint.Y,
                        pt.X - startPoint.X,
                        pt.Y - startPoint.Y
                        );

                    // Modify to properly handle dragging up and left.
                    if (startPoint.X > pt.X)
                    {
                        // Example: start (50,40) and cursor (20,60) give width -30 at first; this
                        // changes it to X=20, Width=30, while Y stays 40 and Height is 20.
                        selectionRect.X = pt.X;
                        selectionRect.Width = startPoint.X - pt.X;
                    }
                    if (startPoint.Y > pt.Y)
                    {
                        selectionRect.Y = pt.Y;
                        selectionRect.Height = startPoint.Y - pt.Y;
                    }
                    using (SolidBrush sb = new SolidBrush(Color.FromArgb(128, 255, 0, 0)))
                        e.Graphics.FillRectangle(sb, selectionRect);
                    e.Graphics.DrawRectangle(Pens.Red, selectionRect.X, selectionRect.Y,
                        selectionRect.Width, selectionRect.Height);
                }
                #endregion
            }
        }

        /// <summary>
        /// RemoveBackground replaces the sheet through SetSpritesheet, which also clears the traces
        /// and the selection.
        /// </summary>
        private void removeBackgroundToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RemoveBackground();
            Invalidate();
        }

        private void traceSpritesToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Updates the drag selection, the enabled state of the export items and the hovered frame,
        /// in that order.
        /// </summary>
        private void SheetDisplay_MouseMove(object sender, MouseEventArgs e)
        {
            Point pt = this.PointToClient(Control.MousePosition);

            #region If dragging then continue updating selection rectangle

            if (startPoint != Point.Empty)
            {
                // Calculate the current rectangle.
                selectionRect = new Rectangle(
                    startPoint.X, startPoint.Y,
                    pt.X - startPoint.X,
                    pt.Y - startPoint.Y
                    );

                // Modify to properly handle dragging up and left.
                if (startPoint.X > pt.X)
                {
                    selectionRect.X = pt.X;
                    selectionRect.Width = startPoint.X - pt.X;
                }
                if (startPoint.Y > pt.Y)
                {
                    selectionRect.Y = pt.Y;
                    selectionRect.Height = startPoint.Y - pt.Y;
                }
                // With a normal drag, frames that touch the rectangle are added and all others are
                // removed, so the selection follows the current rectangle. In reverse mode
                // touching frames are removed and the rest are left alone.
                foreach (Rectangle a in TracedLines.ToArray()) // Selects Many Frames
                {
                    if (selectionRect.IntersectsWith(a))
                    {
                        if (reverseSelection && SelectedFrames.Contains(a))
                        {
                            SelectedFrames.Remove(a);
                            continue;
                        }
                        if (!SelectedFrames.Contains(a) && !reverseSelection)
                        {
                            SelectedFrames.Add(a);
                            continue;
                        }
                    }
                    else
                    {
                        // This also drops frames that were selected before the drag, for example
                        // by a click, if they lie outside the rectangle.
                        if (SelectedFrames.Contains(a) && !reverseSelection) SelectedFrames.Remove(a);
                    }
                }
                Invalidate();
            }
            #endregion

            #region Export visibility states
            // Set only on mouse movement, so the menu reflects the selection as of the last move.
            exportOriginalFrames.Enabled = SelectedFrames.Count > 0;
            exportTranspFrames.Enabled = SelectedFrames.Count > 0;
            #endregion
            // Strict comparisons leave border pixels out: a frame (10,10,20,20) matches x and y
            // from 11 to 29. The first match in TracedLines order wins.
            foreach (Rectangle frame in TracedLines.ToArray())
            {
                
                if (e.X > frame.X && e.X < frame.X + frame.Width && e.Y > frame.Y && e.Y < frame.Y + frame.Height)
                {
                    this.Cursor = Cursors.Hand;
                    OverRect = frame;
                    Invalidate();
                    // The early return means the reset below runs only when the cursor is over no
                    // frame.
                    return;
                    
                }
            }
            // Resets only on leaving a frame, so moving over empty space does not repaint each
            // time.
            if (OverRect != Rectangle.Empty)
            {
                this.Cursor = Cursors.Default;
                OverRect = Rectangle.Empty;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Toggles the traced frame under the cursor in the selection; a click outside every frame
        /// changes nothing. It does not invalidate, so the change appears at the next repaint.
        /// </summary>
        private void SheetDisplay_Click(object sender, EventArgs e)
        {
            Point pt = this.PointToClient(Control.MousePosition);
            Rectangle r = getRectangle(pt.X, pt.Y);

            if (r != Rectangle.Empty)
            {
                if (SelectedFrames.Contains(r)) { SelectedFrames.Remove(r); return; }
                if (!SelectedFrames.Contains(r)) { SelectedFrames.Add(r); }
            }
        }

        Point MouseDownPos { get; set; }

        /// <summary>
        /// A left press on empty space starts a rubber-band drag, a left press on a frame starts
        /// drag-and-drop, and any other button opens the context menu.
        /// </summary>
        private void SheetDisplay_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Point pt = this.PointToClient(Control.MousePosition);
                Rectangle r = getRectangle(pt.X, pt.Y);

                // A new drag starts only if none is active and the press is not on a traced frame.
                if (startPoint == Point.Empty && r == Rectangle.Empty)
                {
                    mouseDragging = true;
                    if (!reverseSelection)
                    {
                        startPoint = pt;
                    }
                    return;
                }
                // When a selection exists, every selected frame is cropped with TraceColor made
                // transparent and dragged in turn, one drag operation per frame, in selection
                // order.
                if (SelectedFrames.Count > 0)
                {
                    // Start Dragging
                    foreach (Rectangle rexport in SelectedFrames)
                    {
                        //Create a Transparent Background Frame
                        Bitmap croppedframe = (Bitmap)Spritesheet.Crop(thisSpriteSheet, rexport, TraceColor, true);
                        // DoDragDrop blocks until that drop ends before the next frame is cropped.
                        this.DoDragDrop(croppedframe, DragDropEffects.Copy);
                    }
                }
                else
                {
                    if (r != Rectangle.Empty)
                    {
                        //Create a Transparent Background Frame
                        Bitmap croppedframe = (Bitmap)Spritesheet.Crop(thisSpriteSheet, r, TraceColor, true);
                        this.DoDragDrop(croppedframe, DragDropEffects.Copy);

                        return;
                    }
                }
                
            }
            else
            {
                // Shown at the cursor's screen position.
                contextMenuStrip1.Show(Control.MousePosition);
            }
        }

        private void SheetDisplay_MouseClick(object sender, MouseEventArgs e)
        {
            Point pt = this.PointToClient(Control.MousePosition);
            Rectangle r = getRectangle(pt.X, pt.Y);

            if (r != Rectangle.Empty)
            {
                if (SelectedFrames.Contains(r)) { SelectedFrames.Remove(r); return; }
                if (!SelectedFrames.Contains(r)) { SelectedFrames.Add(r); }
            }
        }

        /// <summary>
        /// A left release ends an active drag and keeps the selection made during it; a left
        /// release with no drag active clears the whole selection.
        /// </summary>
        private void SheetDisplay_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && startPoint != Point.Empty)
            {
                #region end out of drag mode
                startPoint = Point.Empty;
                selectionRect = Rectangle.Empty;
            #endregion
            } else if (e.Button == MouseButtons.Left)
            {
                SelectedFrames.Clear();
            }

            mouseDragging = false;
            Invalidate();
        }
        /// <summary>
        /// The horizontal scroll offset saved on Leave and restored on Enter.
        /// </summary>
        int valueonleft = 0;
        private void SheetDisplay_Leave(object sender, EventArgs e)
        {
            valueonleft = this.HorizontalScroll.Value;
        }

        private void SheetDisplay_Enter(object sender, EventArgs e)
        {
            // Only a positive saved offset is restored. Entering the control also clears any
            // selection.
            if (valueonleft > 0)
            {
                this.HorizontalScroll.Value = valueonleft;
            }
            if (SelectedFrames.Count > 0) SelectedFrames.Clear();
        }

        private void SheetDisplay_DragLeave(object sender, EventArgs e)
        {
            // Only the flag is reset; startPoint keeps its value.
            mouseDragging = false;
            //Stop Dragging new selection
        }

        private void SheetDisplay_MouseLeave(object sender, EventArgs e)
        {
        }

        bool mouseDragging = false;

        private void SheetDisplay_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void SheetDisplay_KeyUp(object sender, KeyEventArgs e)
        {
        }

        #region Export and hit testing


        /// <summary>
        /// Crops each slice and saves it as count.png, numbered from 0. With generateSpritesheet
        /// the frames go into a "frames" subfolder, which must already exist, and clones are kept
        /// because each output is disposed after saving; the clones then form spritesheet.png in
        /// output_directory.
        /// </summary>
        static void SaveSlices(string output_directory, Bitmap sheet, Color bgColor, bool transparency, List<Rectangle> imageSlices, bool generateSpritesheet, Action<string, int, int> action)
        {
            List<Bitmap> images = new List<Bitmap>();
            int count = 0;

            foreach (var slice in imageSlices)
            {
                Image output = Spritesheet.Crop(sheet, slice, bgColor, transparency);
                if (generateSpritesheet)
                {
                    images.Add((Bitmap)output.Clone());
                    output.Save(Path.Combine(Path.Combine(output_directory, "frames"), count + ".png"), System.Drawing.Imaging.ImageFormat.Png);
                }
                else
                {
                    output.Save(Path.Combine(output_directory, count + ".png"), System.Drawing.Imaging.ImageFormat.Png);

                }
                output.Dispose();
                count++;
            }
            if (generateSpritesheet)
            {
                // A failure while building or saving the combined sheet reaches the caller; the
                // single frames that were already written stay on disk.
                Image newSheet = Spritesheet.GenerateSpritesheet(images);
                newSheet.Save(Path.Combine(output_directory, "spritesheet.png"), System.Drawing.Imaging.ImageFormat.Png);
            }
        }
        #endregion
        #region More Methods
        /// <summary>
        /// The background color is sampled at the right edge, halfway down: a 200x100 sheet gives
        /// pixel (199,50).
        /// </summary>
        public void RemoveBackground()
        {
            Color bgColor = thisSpriteSheet.GetPixel(thisSpriteSheet.Width - 1, thisSpriteSheet.Height / 2);
            SetSpritesheet(Spritesheet.RemoveBackground(thisSpriteSheet, bgColor));
        }
        public Color TraceColor { get; set; }
        /// <summary>
        /// The parameter hides the property of the same name, so this traces the bitmap passed in.
        /// bgColor is stored in TraceColor for later drag crops. The passes turn horizontal bands
        /// into rectangles, then refine them with alternating slices.
        /// </summary>
        public void TraceFrames(Bitmap thisSpriteSheet, int rotations, Action<string, int, int> action)
        {
            Color bgColor = thisSpriteSheet.GetPixel(thisSpriteSheet.Width - 1, thisSpriteSheet.Height / 2);
            TraceColor = bgColor;
            // Passed by ref, but the wrappers never assign it, so bgColor keeps the sampled value.
            List<Point> bands = HorizontalSlice(thisSpriteSheet, ref bgColor, true, action);
            Invalidate();
            // With rotations = 0 the loop never runs and the result of VerticalPointSlice becomes
            // TracedLines.
            int rot = 1;
            List<Rectangle> second = VerticalPointSlice(thisSpriteSheet, ref bgColor, bands, true, action);
            Invalidate();
            List<Rectangle> Max = new List<Rectangle>();
            // Each pass counts as one rotation: HorizontalRectSlice always runs, and
            // VerticalRectSlice runs only while the count is still below rotations + 1. With
            // rotations = 3 the passes are horizontal, vertical, horizontal. If a pass finds fewer
            // rectangles than the best count so far, the loop stops and keeps that best list.
            while (rot < (rotations+1))
            {
                List<Rectangle> verticalFrames = new List<Rectangle>();
                second = HorizontalRectSlice(thisSpriteSheet, ref bgColor, second, true, action);
                Invalidate();
                rot++;
                // Max keeps a reference to the list with the most rectangles from any
                // HorizontalRectSlice pass; it is what falls back into second when a later pass
                // finds fewer.
                if (second.Count > Max.Count) Max = second;
                if(rot < rotations + 1)
                {
                    verticalFrames = second = VerticalRectSlice(thisSpriteSheet, ref bgColor, second, true, action);
                    Invalidate();
                    rot++;
                }
                // verticalFrames holds the list from this round's VerticalRectSlice, or an empty
                // list if it did not run, so this check fires only if second has fewer items than
                // that list.
                if (second.Count < verticalFrames.Count)
                {
                    second = verticalFrames;
                    break;
                }
                // After a vertical pass second holds its result, so this compares it with the best
                // horizontal count so far.
                if (second.Count() < Max.Count)
                {
                    second = Max;
                    break;
                }
            }
            // The selection is not cleared, so selected rectangles missing from the new list stay
            // selected.
            TracedLines = second;
            Invalidate();
        }
        /// <summary>
        /// Exports every traced frame, selected or not, as count.png. After each save action
        /// receives the message, the index from 0 and the total, so with 5 frames the last report
        /// is 4 of 5; action must not be null.
        /// </summary>
        public void ExportFrames(string outputFolder, bool transparency, Action<string, int, int> action)
        {
            Color bgColor = thisSpriteSheet.GetPixel(thisSpriteSheet.Width - 1, thisSpriteSheet.Height / 2);
            int count = 0;

            foreach (var slice in TracedLines)
            {
                Image output = Spritesheet.Crop(thisSpriteSheet, slice, bgColor, transparency);
                output.Save(Path.Combine(outputFolder, count + ".png"), System.Drawing.Imaging.ImageFormat.Png);
                action.Invoke("Saving frame", count, TracedLines.Count);
                output.Dispose();
                count++;
            }
        }
        /// <summary>
        /// Hit test with strict comparisons; returns the first frame whose interior holds the
        /// point, or Rectangle.Empty if there is none.
        /// </summary>
        public Rectangle getRectangle(int x, int y)
        {
            foreach (Rectangle r in TracedLines.ToArray())
            {
                if (x > r.X && x < r.X + r.Width && y > r.Y && y < r.Y + r.Height)
                {
                    return r;
                }
            }
            return Rectangle.Empty;
        }
        #endregion
        #region Export Selection
        /// <summary>
        /// Saves the selected frames with the sampled background made transparent, as 0.png, 1.png
        /// and so on in selection order, writing over files of the same name in the chosen folder.
        /// </summary>
        private void exportTranspFrames_Click(object sender, EventArgs e)
        {
            //Save
            Form1.animator.Pause();
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            LoadingForm l = null;
            // The dialog and the progress form are disposed, and the animator plays again, also
            // when a frame fails to save.
            try
            {
                if (fbd.ShowDialog() == DialogResult.OK)
                {
                    Color bgColor = thisSpriteSheet.GetPixel(thisSpriteSheet.Width - 1, thisSpriteSheet.Height / 2);
                
                    l = new LoadingForm("Exporting Transparent Frames...", "Exporting...");
                    l.Show();
                    int count = 0;

                    foreach (var slice in SelectedFrames.ToArray())
                    {
                        // The loop runs on the UI thread. InvokeInvalidate pumps messages with
                        // DoEvents after each frame, so mouse handlers can run and change
                        // SelectedFrames during the loop; it walks a copy taken when it began.
                        Image output = Spritesheet.Crop(thisSpriteSheet, slice, bgColor, true);
                        output.Save(Path.Combine(fbd.SelectedPath, count + ".png"), System.Drawing.Imaging.ImageFormat.Png);
                        // count is reported before it grows, so 3 frames show 0, 1 and 2 of 3. The
                        // total comes from the live selection, which may differ from the copy, and
                        // UpdateProgressBar clamps the value.
                        UpdateProgressBar(l, count, SelectedFrames.Count);
                        InvokeInvalidate();
                        output.Dispose();
                        count++;
                    }
                    l.Hide();
                }
            }
            finally
            {
                l?.Dispose();
                fbd.Dispose();
                Form1.animator.Play();
            }
        }
        /// <summary>
        /// Off the form's thread it calls itself there with the blocking Invoke. cur is clamped
        /// because ProgressBar.Value throws outside Minimum to Maximum, and Maximum is set before
        /// Value so the new value is checked against the new range.
        /// </summary>
        private void UpdateProgressBar(LoadingForm l, int cur, int max)
        {
            if(l.InvokeRequired)
            {
                l.Invoke(new formInvoke(this.UpdateProgressBar), new object[] {l, cur, max});
                return;
            }
            if (cur > max) cur = max;
            l.progressBar1.Maximum = max;
            l.progressBar1.Value = cur;
            l.progressBar1.Minimum = 0;
        }
        private delegate void formInvoke(LoadingForm f, int cur, int max);

        /// <summary>
        /// Repaints and pumps pending messages with DoEvents so the progress form and this control
        /// update during a long loop on the UI thread.
        /// </summary>
        private void InvokeInvalidate()
        {
            if(this.InvokeRequired)
            {
                this.Invoke(new emptyDelegate(this.InvokeInvalidate));
                return;
            }
            this.Invalidate();

            Application.DoEvents();
        }
        private delegate void emptyDelegate();

        /// <summary>
        /// Same flow as the transparent export, but Crop gets false, so the frames keep their
        /// original background.
        /// </summary>
        private void exportOriginalFrames_Click(object sender, EventArgs e)
        {
            //Save
            Form1.animator.Pause();
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            LoadingForm l = null;
            try
            {
                if (fbd.ShowDialog() == DialogResult.OK)
                {
                    Color bgColor = thisSpriteSheet.GetPixel(thisSpriteSheet.Width - 1, thisSpriteSheet.Height / 2);

                    l = new LoadingForm("Exporting Frames...", "Exporting...");
                    l.Show();
                    int count = 0;

                    foreach (var slice in SelectedFrames.ToArray())
                    {
                        Image output = Spritesheet.Crop(thisSpriteSheet, slice, bgColor, false);
                        output.Save(Path.Combine(fbd.SelectedPath, count + ".png"), System.Drawing.Imaging.ImageFormat.Png);
                        UpdateProgressBar(l, count, SelectedFrames.Count);
                        InvokeInvalidate();
                        output.Dispose();
                        count++;
                    }
                    l.Hide();
                }
            }
            finally
            {
                l?.Dispose();
                fbd.Dispose();
                Form1.animator.Play();
            }
        }
        #endregion
        #region Trace Methods
        /// <summary>
        /// Each trace wrapper passes its arguments on to Spritesheet in a different order and
        /// passes the color on by value, so the ref argument is never changed.
        /// </summary>
        private static List<Rectangle> HorizontalRectSlice(Bitmap sheet, ref Color colorToProcess, List<Rectangle> imageSource, bool clean, Action<string, int, int> action)
        {
            return Spritesheet.HorizontalRectSlice(sheet, imageSource, colorToProcess, clean, action);
        }
        private static List<Rectangle> VerticalPointSlice(Bitmap sheet, ref Color colorToProcess, List<Point> horSlice, bool clean, Action<string, int, int> action)
        {
            return Spritesheet.VerticalPointSlice(sheet, horSlice, colorToProcess, clean, action);
        }
        private static List<Point> HorizontalSlice(Bitmap sheet, ref Color colorToProcess, bool clean, Action<string, int, int> action)
        {
            // Returns the points that VerticalPointSlice turns into the first rectangles.
            return Spritesheet.Slice(sheet, colorToProcess, clean, action);
        }

        private static List<Rectangle> VerticalRectSlice(Bitmap sheet, ref Color colorToProcess, List<Rectangle> imageSlices, bool clean, Action<string, int, int> action)
        {
            return Spritesheet.VerticalRectSlice(sheet, imageSlices, colorToProcess, clean, action);
        }
        /// <summary>
        /// Signature used to send SetSpritesheet back to the UI thread.
        /// </summary>
        private delegate void imageDelegate(Bitmap bmp);
        #endregion
    }
}
