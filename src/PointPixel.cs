using System.Drawing;

namespace FENVILIN.Spricer
{
    /// <summary>
    /// One kept pixel of a sprite: its colour and where it stands.
    /// </summary>
    public class PointPixel
    {
        public int X { get; set; }
        public int Y { get; set; }
        public Color Pixel { get; set; }
    }
}
