/*
 * Unit tests for the static Spritesheet helpers on small bitmaps built by Draw, which ProgramTests
 * also uses. They cover cropping with and without trimming, background removal, sheet layout,
 * output size guesses and the size comparator. They also cover the padding bands of getOffsetted,
 * colour tolerance in Resembles, and the row and column slicers. The assembly attribute stops the
 * whole test assembly from running in parallel.
 */
using System.Collections.Generic;
using System.Drawing;
using FENVILIN.Spricer;
using Xunit;

// Spritesheet and SheetDisplay keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FENVILIN.Spricer.Tests
{
    public class SpritesheetTests
    {
        static readonly Color Bg = Color.FromArgb(255, 255, 255);
        static readonly Color Ink = Color.FromArgb(0, 0, 255);
        /// <summary>
        /// Has the shape of the slicers' progress callback and ignores every report.
        /// </summary>
        static void NoProgress(string text, int count, int step) { }

        /// <summary>A w x h image of the background colour with each rectangle filled in ink.</summary>
        internal static Bitmap Draw(int w, int h, Color bg, Color ink, params Rectangle[] sprites)
        {
            // Every pixel is painted the background first, so no pixel is left transparent.
            var bmp = new Bitmap(w, h);
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                    bmp.SetPixel(x, y, bg);
            // Right and Bottom are exclusive: Rectangle(3, 2, 3, 3) fills x 3 to 5 and y 2 to 4.
            foreach (var r in sprites)
                for (int y = r.Top; y < r.Bottom; y++)
                    for (int x = r.Left; x < r.Right; x++)
                        bmp.SetPixel(x, y, ink);
            return bmp;
        }

        /// <summary>
        /// Ink on ink gives a solid block of the given size with no background.
        /// </summary>
        static Bitmap Blank(int w, int h) => Draw(w, h, Ink, Ink);

        [Fact]
        public void Crop_KeepsTheAreaOrTrimsItToTheSprite()
        {
            var sheet = Draw(10, 8, Bg, Ink, new Rectangle(3, 2, 3, 3));

            // Untrimmed, the crop keeps the requested 7 by 6 size, and crop (2, 1) maps to sheet
            // (3, 2), the first ink pixel.
            var plain = (Bitmap)Spritesheet.Crop(sheet, new Rectangle(1, 1, 7, 6), Bg, false);
            Assert.Equal(new Size(7, 6), plain.Size);
            Assert.Equal(Bg.ToArgb(), plain.GetPixel(0, 0).ToArgb());
            Assert.Equal(Ink.ToArgb(), plain.GetPixel(2, 1).ToArgb());

            var trimmed = (Bitmap)Spritesheet.Crop(sheet, new Rectangle(1, 1, 7, 6), Bg, true);
            // Trimming leaves the 3 by 3 sprite plus one transparent row and column, so column 3
            // is clear at both (3, 0) and (3, 3).
            Assert.Equal(new Size(4, 4), trimmed.Size);
            Assert.Equal(Ink.ToArgb(), trimmed.GetPixel(0, 0).ToArgb());
            Assert.Equal(Ink.ToArgb(), trimmed.GetPixel(2, 2).ToArgb());
            Assert.Equal(0, trimmed.GetPixel(3, 3).A);
            Assert.Equal(0, trimmed.GetPixel(3, 0).A);
            // The caller's sheet is left as it was.
            Assert.Equal(Bg.ToArgb(), sheet.GetPixel(1, 1).ToArgb());
        }

        [Fact]
        public void RemoveBackground_TrimsToTheSpritePlusOneRowAndColumn()
        {
            // Ink equals the background here, so the sheet starts plain white.
            var sheet = Draw(10, 10, Bg, Bg);
            sheet.SetPixel(2, 3, Color.Red);
            sheet.SetPixel(5, 6, Color.Lime);
            // Within 20 of the background in every channel: counted as background.
            sheet.SetPixel(0, 0, Color.FromArgb(240, 240, 250));

            var sprite = Spritesheet.RemoveBackground(sheet, Bg);

            // Red at (2, 3) and lime at (5, 6) span 4 by 4, and one spare row and column make 5 by
            // 5; lime lands at (5 - 2, 6 - 3).
            Assert.Equal(new Size(5, 5), sprite.Size);
            Assert.Equal(Color.Red.ToArgb(), sprite.GetPixel(0, 0).ToArgb());
            Assert.Equal(Color.Lime.ToArgb(), sprite.GetPixel(3, 3).ToArgb());
            // (1, 1) is sheet (3, 4), a background pixel, so it turns transparent.
            Assert.Equal(0, sprite.GetPixel(1, 1).A);
            Assert.Equal(0, sprite.GetPixel(4, 4).A);
        }

        [Fact]
        public void GenerateSpritesheet_Lays15FramesToARowBottomAligned()
        {
            var frames = new List<Bitmap>();
            // There are 16 frames, each 4 wide; frame 1 is 5 tall and the rest are 3 tall.
            for (int i = 0; i < 16; i++)
                frames.Add(Blank(4, i == 1 ? 5 : 3));

            var sheet = Spritesheet.GenerateSpritesheet(frames);

            // 15 cells of getOffsetted(4) = 6 plus the 10 pixel margin; rows of 5 + 2 = 7,
            // round(16 / 15) + 1 = 2 rows, plus 10 below.
            Assert.Equal(new Size(100, 24), sheet.Size);
            // Frame 0 (3 tall) sits at the bottom of its 7 pixel row, 10 in from the left.
            Assert.Equal(0, sheet.GetPixel(10, 3).A);
            // The first row is 7 tall, so frame 0 sits bottom-aligned at y 4 to 6, spanning x 10
            // to 13.
            Assert.Equal(Ink.ToArgb(), sheet.GetPixel(10, 4).ToArgb());
            Assert.Equal(Ink.ToArgb(), sheet.GetPixel(13, 6).ToArgb());
            // Column 14 is the gap left inside frame 0's 6 pixel cell.
            Assert.Equal(0, sheet.GetPixel(14, 6).A);
            // Frame 1 (5 tall) in the next cell.
            Assert.Equal(Ink.ToArgb(), sheet.GetPixel(16, 2).ToArgb());
            // Frame 1's cell starts at 10 + 6 = 16, and its 5 rows start at 7 - 5 = 2, leaving y 1
            // empty.
            Assert.Equal(0, sheet.GetPixel(16, 1).A);
            // Frame 15 starts the second row.
            Assert.Equal(0, sheet.GetPixel(10, 10).A);
            // The second row begins at y 7, so the 3 tall frame 15 starts at 7 + 4 = 11.
            Assert.Equal(Ink.ToArgb(), sheet.GetPixel(10, 11).ToArgb());
        }

        [Fact]
        public void GuessOutputSize_IsMedianTimesRootOfCountButNeverBelowTheLargest()
        {
            var nine = new List<Bitmap>();
            for (int i = 0; i < 9; i++)
                nine.Add(i < 4 ? Blank(2, 2) : Blank(18, 18));
            // Padded sizes 6, 6, 6, 6, 20, 20, 20, 20, 20: median 20 times round(sqrt 9).
            Assert.Equal(60, Spritesheet.GuessOutputHeight(nine));
            // The frames are square, so width and height give the same guess.
            Assert.Equal(60, Spritesheet.GuessOutputWidth(nine));

            var outlier = new List<Bitmap> { Blank(10, 10), Blank(10, 10), Blank(10, 10), Blank(100, 100) };
            // 12 * round(sqrt 4) = 24 is less than the largest padded size, 102.
            Assert.Equal(102, Spritesheet.GuessOutputHeight(outlier));
            Assert.Equal(102, Spritesheet.GuessOutputWidth(outlier));
        }

        [Fact]
        public void CompareSpriteSizes_SortsTallestFirstThenWidest()
        {
            var wide = Blank(10, 5);
            var tall = Blank(3, 6);
            var tallWider = Blank(4, 6);
            var sprites = new List<Bitmap> { wide, tall, tallWider };

            sprites.Sort(Spritesheet.CompareSpriteSizes);

            // Height decides first, so both 6 tall sprites come before the 5 tall one, and between
            // them the 4 wide sprite comes before the 3 wide one.
            Assert.Equal(new[] { tallWider, tall, wide }, sprites);
        }

        [Fact]
        public void GetOffsetted_PadsEachBand()
        {
            // Inputs in the same band share one padded size; for example, 33, 47 and 48 all give
            // 50, while 51 through 56 give 58.
            Assert.Equal(6, Spritesheet.getOffsetted(3));
            Assert.Equal(6, Spritesheet.getOffsetted(4));
            Assert.Equal(34, Spritesheet.getOffsetted(32));
            Assert.Equal(50, Spritesheet.getOffsetted(33));
            Assert.Equal(50, Spritesheet.getOffsetted(47));
            Assert.Equal(50, Spritesheet.getOffsetted(48));
            Assert.Equal(52, Spritesheet.getOffsetted(50));
            Assert.Equal(58, Spritesheet.getOffsetted(51));
            Assert.Equal(58, Spritesheet.getOffsetted(55));
            Assert.Equal(58, Spritesheet.getOffsetted(56));
        }

        [Fact]
        public void Resembles_IsStrictlyWithinRangeAndNeverMatchesAnEmptyTarget()
        {
            var origin = Color.FromArgb(100, 100, 100);
            // The tolerance is strict per channel: a difference of 9 passes at range 10, but 10
            // fails, as on the blue channel below.
            Assert.True(Spritesheet.Resembles(origin, Color.FromArgb(100, 109, 100), 10));
            Assert.False(Spritesheet.Resembles(origin, Color.FromArgb(100, 110, 100), 10));
            Assert.False(Spritesheet.Resembles(origin, Color.FromArgb(100, 100, 90), 10));
            // An Empty target fails against a real colour even at range 255, while Empty against
            // Empty passes.
            Assert.False(Spritesheet.Resembles(origin, Color.Empty, 255));
            Assert.True(Spritesheet.Resembles(Color.Empty, Color.Empty, 1));
        }

        // Each sheet holds a one pixel run (a grid line) and a sprite run two pixels across.
        [Fact]
        public void Slicers_DropOnePixelRunsWhenClean()
        {
            // Row 1 is a full-width one pixel line, and the sprite fills rows 4 and 5.
            var rows = Draw(6, 8, Bg, Ink, new Rectangle(0, 1, 6, 1), new Rectangle(1, 4, 3, 2));
            // Clean slicing keeps only the band from 4 to 6; unclean also keeps the line as 1 to
            // 2.
            Assert.Equal(new[] { new Point(4, 6) }, Spritesheet.Slice(rows, Bg, true, NoProgress));
            Assert.Equal(new[] { new Point(1, 2), new Point(4, 6) }, Spritesheet.Slice(rows, Bg, false, NoProgress));
            // A band that reaches the bottom edge is closed there.
            var bottom = Draw(6, 6, Bg, Ink, new Rectangle(1, 4, 3, 2));
            // The ink runs to the last row, and the band still ends at the image height, 6.
            Assert.Equal(new[] { new Point(4, 6) }, Spritesheet.Slice(bottom, Bg, true, NoProgress));

            var whole = new List<Rectangle> { new Rectangle(0, 0, 6, 8) };
            // The rectangle slicer gives each band one extra row: rows 4 and 5 become height 3,
            // and the one row line becomes height 2.
            Assert.Equal(new[] { new Rectangle(0, 4, 6, 3) }, Spritesheet.HorizontalRectSlice(rows, whole, Bg, true, NoProgress));
            Assert.Equal(new[] { new Rectangle(0, 1, 6, 2), new Rectangle(0, 4, 6, 3) },
                Spritesheet.HorizontalRectSlice(rows, whole, Bg, false, NoProgress));

            // Column 1 is a full-height one pixel line, and the sprite fills columns 4 and 5.
            var columns = Draw(8, 6, Bg, Ink, new Rectangle(1, 0, 1, 6), new Rectangle(4, 1, 2, 3));
            var band = new List<Point> { new Point(0, 6) };
            // The point slicer turns each column run into a rectangle spanning the whole band
            // height 6, without an extra column.
            Assert.Equal(new[] { new Rectangle(4, 0, 2, 6) }, Spritesheet.VerticalPointSlice(columns, band, Bg, true, NoProgress));
            Assert.Equal(new[] { new Rectangle(1, 0, 1, 6), new Rectangle(4, 0, 2, 6) },
                Spritesheet.VerticalPointSlice(columns, band, Bg, false, NoProgress));

            var tall = new List<Rectangle> { new Rectangle(0, 0, 8, 6) };
            // Like its horizontal form, the rectangle slicer adds one column, so the 2 wide sprite
            // run becomes width 3.
            Assert.Equal(new[] { new Rectangle(4, 0, 3, 6) }, Spritesheet.VerticalRectSlice(columns, tall, Bg, true, NoProgress));
            Assert.Equal(new[] { new Rectangle(1, 0, 2, 6), new Rectangle(4, 0, 3, 6) },
                Spritesheet.VerticalRectSlice(columns, tall, Bg, false, NoProgress));
        }
    }
}
