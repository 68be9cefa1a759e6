/*
 * Drives a real shown Form1 per test through its SheetDisplay and animator. Most tests trace a
 * generated sheet of three red rectangles on green first. Then they check tracing, exporting,
 * background removal, animator drag and drop with timer playback, and the export path for selected
 * frames. That last path is run through private handlers, with dialogs answered from a timer.
 * Dispose closes and disposes the window after each test.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FENVILIN.Spricer.GUI;
using FENVILIN.Spricer.GUI.Controls;
using Xunit;

namespace FENVILIN.Spricer.Tests
{
    /// <summary>
    /// The program as it starts: the main window with its SheetDisplay and animator. These need a
    /// display (xvfb-run).
    /// </summary>
    public class ProgramTests : IDisposable
    {
        static readonly Color Bg = Color.FromArgb(120, 200, 120);
        // Two sprites in the top band and one below them.
        static readonly Rectangle[] Sprites = { new Rectangle(3, 4, 5, 6), new Rectangle(12, 6, 4, 3), new Rectangle(6, 14, 7, 4) };

        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets a fresh window, and its
        /// constructor repoints Form1.animator at that window's animator.
        /// </summary>
        readonly Form1 window = new Form1();
        readonly SheetDisplay display;

        public ProgramTests()
        {
            window.Show();
            // Pumping messages once lets the shown window finish creating its handles before the
            // search below.
            Application.DoEvents();
            // Searching with true looks inside nested containers such as sheetPanel; Single fails
            // unless exactly one control matches.
            display = (SheetDisplay)window.Controls.Find("sheetDisplay1", true).Single();
        }

        public void Dispose()
        {
            window.Close();
            window.Dispose();
        }

        Bitmap TracedSheet()
        {
            // The sheet is 24 by 22; the sprites reach x 15 and y 17, so a background margin
            // remains on the right and bottom.
            var sheet = SpritesheetTests.Draw(24, 22, Bg, Color.Red, Sprites);
            display.SetSpritesheet(sheet);
            // Three rotations is the form's default, and the progress callback is ignored.
            display.TraceFrames(sheet, 3, (text, count, step) => { });
            return sheet;
        }

        [Fact]
        public void MainWindow_HoldsItsSheetDisplayAndAnimator()
        {
            Assert.True(window.Visible);
            Assert.Same(window, display.FindForm());
            Assert.Same(window, Form1.animator.FindForm());
        }

        [Fact]
        public void TraceFrames_GivesOneRectanglePerSprite()
        {
            TracedSheet();

            Assert.Equal(Sprites.Length, display.TracedLines.Count);
            // Each sprite must lie inside exactly one traced rectangle that is at most one pixel
            // wider and taller than the sprite.
            foreach (var sprite in Sprites)
                Assert.Single(display.TracedLines, r => r.Contains(sprite)
                    && r.Width <= sprite.Width + 1 && r.Height <= sprite.Height + 1);
        }

        [Fact]
        public void ExportFrames_WritesNumberedPngsWithAndWithoutTheBackground()
        {
            Bitmap sheet = TracedSheet();
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(folder, "t"));
            Directory.CreateDirectory(Path.Combine(folder, "o"));
            try
            {
                // Separate folders let both exports use the same numbered file names.
                display.ExportFrames(Path.Combine(folder, "t"), true, (text, count, max) => { });
                display.ExportFrames(Path.Combine(folder, "o"), false, (text, count, max) => { });

                for (int i = 0; i < Sprites.Length; i++)
                {
                    Rectangle traced = display.TracedLines[i];
                    using (var t = new Bitmap(Path.Combine(folder, "t", i + ".png")))
                    using (var o = new Bitmap(Path.Combine(folder, "o", i + ".png")))
                    {
                        // The transparent export begins at the sprite's red corner, and its
                        // bottom-right pixel lies past the ink and comes out fully transparent.
                        Assert.Equal(Color.Red.ToArgb(), t.GetPixel(0, 0).ToArgb());
                        Assert.Equal(0, t.GetPixel(t.Width - 1, t.Height - 1).A);
                        // The original export must be an exact pixel copy of the traced area of
                        // the sheet.
                        Assert.Equal(traced.Size, o.Size);
                        for (int y = 0; y < o.Height; y++)
                            for (int x = 0; x < o.Width; x++)
                                Assert.Equal(sheet.GetPixel(traced.X + x, traced.Y + y).ToArgb(), o.GetPixel(x, y).ToArgb());
                    }
                }
                // No file past the last index means one file per traced rectangle, numbered from
                // 0.
                Assert.False(File.Exists(Path.Combine(folder, "t", Sprites.Length + ".png")));
            }
            finally
            {
                // The temporary folder is removed even when an assertion fails.
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void RemoveBackground_ReplacesTheSheetAndClearsTheFrames()
        {
            TracedSheet();

            display.RemoveBackground();

            // The sprites span x 3..15 and y 4..17, plus the spare row and column.
            Assert.Equal(new Size(14, 15), display.thisSpriteSheet.Size);
            // The new sheet's origin is the first sprite's top-left corner at (3, 4).
            Assert.Equal(Color.Red.ToArgb(), display.thisSpriteSheet.GetPixel(0, 0).ToArgb());
            // New (1, 12) is old (4, 16), a background pixel between the sprites, so it must now
            // be transparent.
            Assert.Equal(0, display.thisSpriteSheet.GetPixel(1, 12).A);
            Assert.Empty(display.TracedLines);
        }

        [Fact]
        public void Animator_TakesDroppedBitmapsAndPlaysThemUntilPaused()
        {
            Animator animator = Form1.animator;
            Assert.True(animator.AllowDrop);
            // The arguments are data, key state, x, y, allowed effects and the current effect,
            // which starts as None.
            var text = new DragEventArgs(new DataObject("text"), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
            // Raise calls the protected OnDragEnter, which fires the animator's DragEnter handler.
            Raise(animator, "OnDragEnter", text);
            Assert.Equal(DragDropEffects.None, text.Effect);

            foreach (var frame in new[] { new Bitmap(4, 4), new Bitmap(6, 6) })
            {
                var drop = new DragEventArgs(new DataObject(frame), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
                Raise(animator, "OnDragEnter", drop);
                Assert.Equal(DragDropEffects.Copy, drop.Effect);
                Raise(animator, "OnDragDrop", drop);
            }

            Assert.Equal(2, animator.Frames.Count);
            // The designer leaves the timer enabled, so pumping messages lets a 100 ms tick
            // advance the frame well within the one second limit.
            Assert.True(Advances(animator));
            animator.Pause();
            // After Pause no tick arrives, so the frame stays put for the whole second.
            Assert.False(Advances(animator));
            animator.Play();
            Assert.True(Advances(animator));
        }

        [Fact]
        public void ExportSelectedFrames_FinishesWhenTheMouseIsReleasedMidway()
        {
            TracedSheet();
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // The folder dialog is answered from a timer, as its modal loop runs.
            var timer = new Timer { Interval = 1 };
            timer.Tick += (s, e) =>
            {
                // The open forms are copied first because setting DialogResult closes a dialog and
                // changes the collection during the loop.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    // Mono's folder dialog is a form that holds its FolderBrowserDialog in "owner".
                    var dialog = form.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(form) as FolderBrowserDialog;
                    // Forms without that field, such as the main window or a LoadingForm, are
                    // skipped.
                    if (dialog == null) continue;
                    dialog.SelectedPath = folder;
                    // Setting DialogResult on the modal form ends its loop, so ShowDialog returns
                    // OK with the chosen path.
                    form.DialogResult = DialogResult.OK;
                }
            };
            // The export repaints the sheet after each frame; a left release there clears the selection.
            bool released = false;
            display.Paint += (s, e) =>
            {
                // The release is sent once per export, on the first sheet repaint while a
                // LoadingForm is visible, meaning mid-export.
                if (released || !Application.OpenForms.OfType<LoadingForm>().Any(f => f.Visible)) return;
                released = true;
                Raise(display, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            };
            try
            {
                // The two private click handlers are run in turn, each with a fresh folder and a
                // full selection.
                foreach (string export in new[] { "exportTranspFrames_Click", "exportOriginalFrames_Click" })
                {
                    Directory.CreateDirectory(folder);
                    released = false;
                    // SelectedFrames is static, so the test fills it directly with every traced
                    // rectangle.
                    SheetDisplay.SelectedFrames.AddRange(display.TracedLines);
                    timer.Start();
                    typeof(SheetDisplay).GetMethod(export, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(display, new object[] { null, EventArgs.Empty });
                    timer.Stop();

                    // The export must still write every sprite, even though the mouse release
                    // emptied the selection part way through.
                    Assert.Empty(SheetDisplay.SelectedFrames);
                    Assert.Equal(Sprites.Length, Directory.GetFiles(folder).Length);
                    Directory.Delete(folder, true);
                }
            }
            finally
            {
                timer.Dispose();
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
            }
        }

        static void Raise(Control control, string method, EventArgs e)
        {
            // Control's OnX methods are protected, so reflection is the way to raise their events
            // from outside.
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
        }

        /// <summary>Pumps messages for up to a second and tells whether the shown frame changed.</summary>
        static bool Advances(Animator animator)
        {
            int first = animator.CurrentFrame;
            var clock = Stopwatch.StartNew();
            while (clock.ElapsedMilliseconds < 1000)
            {
                Application.DoEvents();
                // The loop returns as soon as the frame changes; the short sleep keeps it from
                // spinning while waiting for the next tick.
                if (animator.CurrentFrame != first) return true;
                System.Threading.Thread.Sleep(10);
            }
            return false;
        }
    }
}
