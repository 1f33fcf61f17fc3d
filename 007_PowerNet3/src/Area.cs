/*
 * Holds a rectangle as two corner coordinates, filled from four integers or from two
 * System.Drawing points. The empty constructor leaves all four corners at zero.
 */
using System.Drawing;

namespace PowerNet3
{
    /// <summary>
    /// A rectangle class with a simple point-based initialise method
    /// </summary>
    public class Area
    {
        internal int X1, Y1, X2, Y2;
        public Area()
        {
        }
        /// <summary>
        /// Arguments are stored exactly as given, with no check that the top-left corner really
        /// lies above and left of the bottom-right one.
        /// </summary>
        public Area(int TopLeftX, int TopLeftY, int BottomRightX, int BottomRightY)
        {
            X1 = TopLeftX;
            Y1 = TopLeftY;
            X2 = BottomRightX;
            Y2 = BottomRightY;
        }
        public Area(Point TopLeft, Point BottomRight)
        {
            X1 = TopLeft.X;
            Y1 = TopLeft.Y;
            X2 = BottomRight.X;
            Y2 = BottomRight.Y;
        }
    }
}
