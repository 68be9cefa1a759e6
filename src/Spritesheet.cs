/*
 * Cuts sprites out of a sheet image and packs frames back into a new sheet, all through static
 * methods. Slice finds horizontal bands of rows holding any pixel unlike a background color and
 * returns them as (top, bottom) points, and VerticalPointSlice splits each band into runs of
 * columns. HorizontalRectSlice and VerticalRectSlice make the same two passes over rectangles
 * instead. Each pass bumps the shared TheStep counter and reports progress through its callback.
 * RemoveBackground and Crop trim a sprite to its non-background pixels, GenerateSpritesheet lays
 * frames out 15 per row using getOffsetted for slot widths, and every color test goes through
 * Resembles.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;

namespace FENVILIN.Spricer
{
    public class Spritesheet
    {
        /// <summary>
        /// Shared scratch list for RemoveBackground: it is cleared at the start of every call and
        /// left holding the last sprite's kept pixels, with coordinates shifted to that sprite's
        /// origin.
        /// </summary>
        private static List<PointPixel> Pixels = new List<PointPixel>();
        private static List<Rectangle> Lines = new List<Rectangle>();
        private static int resemblePointX = 0;
        private static int resemblePointY = 0;
        /// <summary>
        /// Pass counter. Each slicing method adds one when it finishes, even when its bitmap is
        /// null, and hands the current value to its progress callback.
        /// </summary>
        public static int TheStep = 0;

        #region Methods
        /// <summary>
        /// Returns a new bitmap of cropArea that the caller must dispose. With transparency on, the
        /// crop is instead trimmed by RemoveBackground to the bounding box of pixels not within 20
        /// of bgColor. The input image is cloned first, so it is not altered. cropArea must lie
        /// inside the image, since Bitmap.Clone with a rectangle outside the source throws.
        /// </summary>
        public static Image Crop(Image img, Rectangle cropArea, Color bgColor, bool transparency)
        {
            using (Image clone = img.Clone() as Image)
            using (Bitmap sourceBitmap = new Bitmap(clone))
            {
                Bitmap processedBitmap = sourceBitmap.Clone(cropArea, sourceBitmap.PixelFormat);
                if (transparency == true)
                {
                    // The plain crop is discarded so only RemoveBackground's output is returned;
                    // area can be disposed afterwards because RemoveBackground copies into a
                    // bitmap of its own.
                    processedBitmap.Dispose();
                    using (Bitmap area = sourceBitmap.Clone(cropArea, sourceBitmap.PixelFormat))
                    {
                        processedBitmap = RemoveBackground(area, bgColor);
                    }
                }
                return processedBitmap;
            }
        }

        /// <summary>
        /// Places frames left to right, 15 to a row, each in a slot getOffsetted(width) wide after
        /// a 10 px left margin. The frames stay owned by the caller, and the returned sheet must be
        /// disposed by whoever receives it. An empty list throws at the First call that finds the
        /// tallest frame.
        /// </summary>
        public static Bitmap GenerateSpritesheet(List<Bitmap> inputFrames)
        {

            var twidth = 0;
            var measured = 0;
            // Measures each group of 15 frames the same way the drawing loop places them, so
            // twidth ends as the widest row's sum of slot widths; the 10 px margin is added when
            // the bitmap is created.
            while (measured < inputFrames.Count)
            {
                var swidth = 0;
                List<Bitmap> rowFrames = new List<Bitmap>();
                for (int i = 0; i < 15; i++)
                {
                    if (measured < inputFrames.Count)
                    {
                        rowFrames.Add(inputFrames[measured]);
                        measured++;
                    }
                }
                foreach (Bitmap img in rowFrames)
                {
                    swidth += getOffsetted(img.Width);
                }
                if (swidth > twidth)
                {
                    twidth = swidth;
                }
            }

            // Rows are calculated from groups of 15 frames per row.
            var rowHeight = inputFrames.OrderByDescending(f => f.Height).First().Height + 2;
            // Fewer than 15 frames give one row. Otherwise rows is Count / 15 rounded to even plus
            // one: 20 frames give 1.33, rounded to 1, so 2 rows; 37 frames give 2.47, rounded to
            // 2, so 3 rows.
            var rows = 1;
            if ((inputFrames.Count / 15) > 0)
            {
                rows = (int)Math.Round((inputFrames.Count / 15.0), MidpointRounding.ToEven) + 1;
            }
            // Rows start at y = 0, so the extra 10 px lie below the last row.
            var theight = (rowHeight * rows) + 10;

            var left = 10;
            int x = 0;
            int y = 0;

            Bitmap bmp = new Bitmap(twidth + 10, theight);

            Graphics gfx = Graphics.FromImage(bmp);
            for (var r = 0; r < rows; r++)
            {
                left = 10;
                for (int i = 0; i < 15; i++)
                {
                    // Stops once every frame is drawn, so the last row may hold fewer than 15
                    // frames.
                    if (x >= inputFrames.Count)
                    {
                        break;
                    }
                    // Adding rowHeight - Height bottom-aligns each frame: in the first row a 30 px
                    // frame with rowHeight 42 is drawn from y 12 down to 42.
                    gfx.DrawImage(inputFrames[x], new Point(left, y + (rowHeight - inputFrames[x].Height)));
                    left += getOffsetted(inputFrames[x].Width);
                    x++;
                }
                y += rowHeight;
            }
            gfx.Flush();
            gfx.Dispose();

            return bmp;
        }

        /// <summary>
        /// Maps a sprite dimension to the slot it occupies: under 4 becomes 6, 33 to 47 becomes 50,
        /// 51 to 55 becomes 58, and anything else gains 2, so 40 gives 50, 48 gives 50, 52 gives 58
        /// and 20 gives 22. GuessOutputHeight and GuessOutputWidth repeat this mapping inline, so a
        /// change here must be made there too to keep their estimates in step with
        /// GenerateSpritesheet.
        /// </summary>
        public static int getOffsetted(int real)
        {
            if (real < 4)
            {
                return 6;
            }
            else if (real > 32 && real < 48)
            {
                return 50;
            }
            else if (real > 50 && real < 56)
            {
                return 58;
            }
            else return real + 2;
            //Caso normal, offset de 2.
        }

        /// <summary>
        /// Comparison for List.Sort that puts larger sprites first, ranking by height and then
        /// width as long as widths stay under 1024. A 10 by 20 (width by height) sprite keys 20490
        /// and a 30 by 20 one keys 20510, so the result is positive and the wider one sorts ahead.
        /// </summary>
        public static int CompareSpriteSizes(Bitmap a, Bitmap b)
        {
            var aKey = a.Height * 1024 + a.Width;
            var bKey = b.Height * 1024 + b.Width;
            return bKey.CompareTo(aKey);
        }

        /// <summary>
        /// Estimates a sheet height for a roughly square grid: the median padded height times the
        /// rounded square root of the sprite count, but never below the tallest padded sprite. For
        /// 9 sprites with a median padded height of 34 that is 34 × 3 = 102. An empty list throws,
        /// since the sorted list is indexed directly.
        /// </summary>
        public static int GuessOutputHeight(List<Bitmap> sprites)
        {
            var paddedHeights = new List<int>();

            foreach (var bitmap in sprites)
            {
                if (bitmap.Height < 4)
                {
                    paddedHeights.Add(6);
                }
                else if (bitmap.Height > 32 && bitmap.Height < 48)
                {
                    paddedHeights.Add(50);
                }
                else if (bitmap.Height > 50 && bitmap.Height < 56)
                {
                    paddedHeights.Add(58);
                }
                else
                {
                    paddedHeights.Add(bitmap.Height + 2);
                }

            }

            paddedHeights.Sort();

            var maxHeight = paddedHeights[paddedHeights.Count - 1];
            // Count / 2 picks the upper of the two middle values when the count is even.
            var medianHeight = paddedHeights[paddedHeights.Count / 2];
            // Math.Round rounds half to even by default: the square root of 6 (2.45) gives 2 and
            // of 7 (2.65) gives 3.
            var estimatedPerRow = medianHeight * (int)Math.Round(Math.Sqrt(sprites.Count));
            return Math.Max(estimatedPerRow, maxHeight);
        }

        /// <summary>
        /// Width counterpart of GuessOutputHeight, applying the same padding, median and
        /// square-root estimate to sprite widths; it also throws on an empty list.
        /// </summary>
        public static int GuessOutputWidth(List<Bitmap> sprites)
        {
            var s = new List<int>();

            foreach (var bitmap in sprites)
            {
                if (bitmap.Width < 4)
                {
                    s.Add(6);
                }
                else if (bitmap.Width > 32 && bitmap.Width < 48)
                {
                    s.Add(50);
                }
                else if (bitmap.Width > 50 && bitmap.Width < 56)
                {
                    s.Add(58);
                }
                else
                {
                    s.Add(bitmap.Width + 2);
                }
            }

            s.Sort();

            var maxWidth = s[s.Count - 1];
            var medianx = s[s.Count / 2];
            var estimatedPerColumn = medianx * (int)Math.Round(Math.Sqrt(sprites.Count));
            return Math.Max(estimatedPerColumn, maxWidth);
        }

        /// <summary>
        /// Trims a sprite to the bounding box of its pixels that do not resemble colorToProcess
        /// within 20 per channel, copying only those pixels into a new bitmap. The input is cloned
        /// and left unchanged, and the returned bitmap belongs to the caller. If every pixel
        /// resembles the background, Pixels stays empty and the First calls throw.
        /// </summary>
        public static Bitmap RemoveBackground(Bitmap input, Color colorToProcess)
        {
            Pixels.Clear();
            Bitmap sprite = (Bitmap)input.Clone();
            for (int y = 0; y < sprite.Height; y++)
            for (int x = 0; x < sprite.Width; x++)
                if (!Resembles(sprite.GetPixel(x, y), colorToProcess, 20))
                    if (!sprite.GetPixel(x, y).IsEmpty)
                        Pixels.Add(new PointPixel()
                        {
                            X = x,
                            Y = y,
                            Pixel = sprite.GetPixel(x, y)
                        });

            int minY = Pixels.OrderBy(p => p.Y).First().Y;
            int minX = Pixels.OrderBy(p => p.X).First().X;
            int maxY = Pixels.OrderByDescending(p => p.Y).First().Y;
            int maxX = Pixels.OrderByDescending(p => p.X).First().X;
            // The +2 gives one more row and column than the bounding box needs: pixels spanning x
            // 5 to 9 yield minX 5 and newW 6, so they land on columns 0 to 4 and column 5 stays
            // empty.
            int newH = maxY - minY + 2;
            int newW = maxX - minX + 2;
            sprite.Dispose();
            // A Bitmap made from a width and height alone is 32-bit ARGB and starts fully
            // transparent, so background positions that are never set end up transparent.
            sprite = new Bitmap(newW, newH);
            foreach (var v in Pixels)
            {
                sprite.SetPixel(v.X - minX, v.Y - minY, v.Pixel);
                // The shared entries are shifted as well, so after the call Pixels matches the
                // returned bitmap's coordinates.
                v.X = v.X - minX;
                v.Y = v.Y - minY;
            }

            return sprite;
        }
        #endregion

        #region Slice
        /// <summary>
        /// Slices a bitmap into a vertical pieces, by calculating bounding boxes in PerfectPixel mode.
        /// </summary>
        /// <param name="imageToProcess">Bitmap to slice</param>
        /// <param name="imageSource">List of Rectangle objects to process, usually comes from Horizontal slicing</param>
        /// <param name="colorToProcess">Color to ignore as empty space</param>
        /// <param name="clean">If true, remove grid lines</param>
        /// <param name="action">Delegado para regresar mensaje</param>
        /// <returns>A collection of rectangles representing the vertical sliced image</returns>
        public static List<Rectangle> VerticalRectSlice(Bitmap imageToProcess, List<Rectangle> imageSource, Color colorToProcess, bool clean, Action<string, int, int> action)
        {
            // For each input rectangle, finds runs of columns with content and returns each as a
            // rectangle of the slice's full height. A run closes at the first empty column or at
            // the slice's last column, and the stored width counts xEnd too, so content in columns
            // 4 to 7 with column 8 empty yields X 4 and width 5. Rectangles must lie inside the
            // bitmap, since GetPixel throws outside it.
            var result = new List<Rectangle>();
            if (imageToProcess != null)
            {
                foreach (var imageSlice in imageSource)
                {
                    var imageX = imageSlice.X;
                    var imageY = imageSlice.Y;
                    var imageW = imageSlice.Width;
                    var imageH = imageSlice.Height;

                    var flag = false;
                    var xStart = -1;
                    var xEnd = -1;

                    // Scans columns across each slice. A run of columns holding any pixel 65 or
                    // more away from colorToProcess becomes one rectangle.
                    for (int x = imageX; x < imageX + imageW; x++)
                    {
                        var rowPixels = new List<Color>();
                        for (int y = imageY; y < imageY + imageH; y++)
                        {
                            rowPixels.Add(imageToProcess.GetPixel(x, y));
                        }
                        var colorPixels = rowPixels.Where(p => p.IsEmpty == false && Resembles(p, colorToProcess, 65) == false).ToList();
                        if (colorPixels.Count > 0 && !flag)
                        {
                            flag = true;
                            xStart = x;
                            // Skips the close test for the column that opened the run.
                            continue;
                        }
                        else if ((colorPixels.Count == 0 && flag != false || x >= imageX + imageW - 1 && flag != false))
                        {
                            xEnd = x;
                            flag = false;
                            var rect = new Rectangle(new Point(xStart, imageY), new Size(xEnd - xStart, imageH));

                            // The clean filter checks the width before the +1, so it drops runs
                            // whose xEnd - xStart is 1 or less.
                            if (clean && rect.Width > 1 && rect.Height > 1)
                            {
                                rect = new Rectangle(new Point(xStart, imageY), new Size(xEnd - xStart + 1, imageH));
                                result.Add(rect);
                            }
                            else if (!clean)
                            {
                                rect = new Rectangle(new Point(xStart, imageY), new Size(xEnd - xStart + 1, imageH));
                                result.Add(rect);
                            }
                            // The callback receives the count kept so far and the current pass
                            // number. It runs for every closed run, including runs clean drops, so
                            // it must not be null.
                            action("Vertical Rectangular Slice", result.Count, TheStep);
                        }
                    }
                }
            }
            TheStep++;
            return result;
        }

        /// <summary>
        /// Slices a bitmap into a horizontal pieces, by calculating bounding boxes in PerfectPixel mode.
        /// </summary>
        /// <param name="imageToProcess">Bitmap to slice</param>
        /// <param name="imageSource">List of Rectangle objects to process</param>
        /// <param name="colorToProcess">Color to ignore as empty space</param>
        /// <param name="clean">If true, remove grid lines</param>
        /// <param name="action">Delegado para regresar mensaje</param>
        /// <returns>A collection of rectangles representing the horizontal sliced image</returns>
        public static List<Rectangle> HorizontalRectSlice(Bitmap imageToProcess, List<Rectangle> imageSource, Color colorToProcess, bool clean, Action<string, int, int> action)
        {
            // Row-wise twin of VerticalRectSlice: each run of rows with content in a slice becomes
            // a rectangle of the slice's full width and height yEnd - yStart + 1, so it includes
            // the closing empty row. One rectangle covering the whole bitmap yields bands whose
            // rectangles fit VerticalRectSlice's input.
            var result = new List<Rectangle>();
            if (imageToProcess != null)
            {
                foreach (var imageSlice in imageSource)
                {
                    var imageX = imageSlice.X;
                    var imageY = imageSlice.Y;
                    var imageW = imageSlice.Width;
                    var imageH = imageSlice.Height;

                    var flag = false;
                    var yStart = -1;
                    var yEnd = -1;

                    // The same scan turned sideways: runs of rows become rectangles across the
                    // slice's full width.
                    for (int y = imageY; y < imageY + imageH; y++)
                    {
                        var rowPixels = new List<Color>();
                        for (int x = imageX; x < imageX + imageW; x++)
                        {
                            rowPixels.Add(imageToProcess.GetPixel(x, y));
                        }
                        var colorPixels = rowPixels.Where(p => p.IsEmpty == false && Resembles(p, colorToProcess, 65) == false).ToList();
                        if (colorPixels.Count > 0 && !flag)
                        {
                            flag = true;
                            yStart = y;
                            continue;
                        }
                        else if ((colorPixels.Count == 0 && flag != false || y >= imageY + imageH - 1 && flag != false))
                        {
                            yEnd = y;
                            flag = false;
                            var rect = new Rectangle(new Point(imageX, yStart), new Size(imageW, yEnd - yStart));

                            if (clean && rect.Width > 1 && rect.Height > 1)
                            {
                                rect = new Rectangle(new Point(imageX, yStart), new Size(imageW, yEnd - yStart + 1));
                                result.Add(rect);
                            }
                            else if (!clean)
                            {
                                rect = new Rectangle(new Point(imageX, yStart), new Size(imageW, yEnd - yStart + 1));
                                result.Add(rect);
                            }
                            action("Horizontal Rectangular Slice", result.Count, TheStep);
                        }
                    }
                }
            }
            // Counted even when imageToProcess is null and nothing was scanned.
            TheStep++;
            return result;
        }

        /// <summary>
        /// Slices a bitmap into pieces evaluating till they match Spricer's algorithm criteria (the famous PerfectPixel function).
        /// </summary>
        /// <param name="imageToProcess">Bitmap to slice</param>
        /// <param name="horSlices">Points obtained by performing horizontal slicing</param>
        /// <param name="colorToProcess">Color to ignore as empty space</param>
        /// <param name="clean">If true, remove grid lines</param>
        /// <param name="action">Delegado para regresar mensaje</param>
        /// <returns>A collection of rectangles representing the vertical sliced image</returns>
        public static List<Rectangle> VerticalPointSlice(Bitmap imageToProcess, List<Point> horSlices, Color colorToProcess, bool clean, Action<string, int, int> action)
        {
            // Splits each band, read as X = top row and Y = exclusive bottom row as Slice produces
            // them, into runs of columns across the whole image width. Unlike VerticalRectSlice,
            // the width is xEnd - xStart with no +1, so content in columns 4 to 7 with column 8
            // empty gives X 4 and width 4. With clean on, rectangles 1 px wide or high are
            // dropped.
            var result = new List<Rectangle>();
            if (imageToProcess != null)
            {
                foreach (var band in horSlices)
                {
                    var flag = false;
                    var bandTop = band.X;
                    var bandBottom = band.Y;
                    var xStart = 0;
                    var xEnd = 0;
                    for (int x = 0; x < imageToProcess.Width; x++)
                    {
                        var rowPixels = new List<Color>();
                        for (int y = bandTop; y < bandBottom; y++)
                        {
                            rowPixels.Add(imageToProcess.GetPixel(x, y));
                        }
                        var colorPixels = rowPixels.Where(p => p.IsEmpty == false && Resembles(p, colorToProcess, 65) == false).ToList();
                        if (colorPixels.Count > 0 && !flag)
                        {
                            flag = true;
                            xStart = x;
                            continue;
                        }
                        else if ((colorPixels.Count == 0 && flag != false || (flag && x == imageToProcess.Width - 1)))
                        {
                            xEnd = x;
                            flag = false;
                            var rect = new Rectangle(new Point(xStart, bandTop), new Size(xEnd - xStart, bandBottom - bandTop));
                            if (clean && rect.Width > 1 && rect.Height > 1)
                            {
                                result.Add(rect);
                            }
                            else if (!clean)
                            {
                                result.Add(rect);
                            }
                            // Runs for every closed run, kept or dropped, with the running count
                            // and pass number.
                            action("Vertical Point Slice", result.Count, TheStep);
                        }
                    }
                }
            }
            TheStep++;
            return result;
        }

        /// <summary>
        /// Simple slicing function, search for colors defined in outline grid style as sprite boundaries source, basic liner
        /// </summary>
        /// <param name="imageToSlice">Bitmap to slice</param>
        /// <param name="trace">Color to define as boundary</param>
        /// <param name="clean">Enable noise removing</param>
        /// <param name="action">Delegado para regresar mensaje</param>
        /// <returns>A collection of points representing boundaries, further must be converted into Rectangle objects (List of Points, !Rectangle)</returns>
        public static List<Point> Slice(Bitmap imageToSlice, Color trace, bool clean, Action<string, int, int> action)
        {
            // Scans whole rows top to bottom and returns each run of rows holding any pixel not
            // within 65 of trace as a Point whose X is the first row and Y the row after the last,
            // so rows 3 to 9 give (3, 10). Rows made only of colors like trace separate bands.
            // With clean on, runs one row high are dropped.
            int start = -1;
            int end = -1;
            List<Point> result = new List<Point>();
            bool flag = false;
            // The pass runs one row past the bottom edge. That row reads no pixels, as an empty row
            // would, so a band that reaches the edge is closed there with end = Height.
            for (int y = 0; y <= imageToSlice.Height; y++)
            {
                List<Color> rowPixels = new List<Color>();
                // The y < Height guard leaves the extra final row empty instead of reading outside
                // the bitmap.
                for (int x = 0; y < imageToSlice.Height && x < imageToSlice.Width; x++)
                {
                    rowPixels.Add(imageToSlice.GetPixel(x, y));
                }


                List<Color> colorPixels = (from p in rowPixels
                                           where p.IsEmpty == false && Resembles(p, trace, 65) == false
                                           select p).ToList();
                // A row with content while a band is open just extends the band.
                if (colorPixels.Count > 0 && !flag)
                {
                    flag = true;
                    start = y;
                    continue;
                }
                else if (colorPixels.Count == 0)
                {
                    if (flag)
                    {
                        end = y;
                        flag = false;
                        Point point = new Point(start, end);
                        if (clean && (point.Y - point.X) > 1)
                        {
                            result.Add(point);
                        }
                        else if (!clean)
                        {
                            result.Add(point);
                        }
                        // Fires for each closed band, including ones clean drops, so the callback
                        // must not be null.
                        action("Horizontal Slice", result.Count, TheStep);
                    }
                }
            }
            TheStep++;
            return result;
        }
        #endregion

        #region Utils
        /// <summary>
        /// Verifies a color as similar with the provided range of tolerance.
        /// </summary>
        /// <param name="origin">The main color</param>
        /// <param name="colorToProcess">The color to compare agains the origin</param>
        /// <param name="range">The range of tolerance</param>
        /// <returns>A boolean value that indicates if the colors resemble</returns>
        public static bool Resembles(Color origin, Color colorToProcess, int range)
        {
            bool result = false;
            // Only Color.Empty itself takes this branch, not a transparent color built from ARGB
            // values, because Color equality also compares how the color was created.
            if (origin != System.Drawing.Color.Empty && colorToProcess == System.Drawing.Color.Empty)
            {
                return false;
            }

            result = (origin.R > (colorToProcess.R - range) && origin.R < (colorToProcess.R + range)) && (origin.G > (colorToProcess.G - range) && origin.G < (colorToProcess.G + range)) && (origin.B > (colorToProcess.B - range) && origin.B < (colorToProcess.B + range));

            return result;
        }
        #endregion
    }
}
