using MiviVan;
using static Apex.Plan;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Apex
{
    public partial class FreeRangeMouse
    {
        public bool Relative { get; private set; }
        public double Mileage { get; private set; }
        private Vector3 lastDelta;
        internal Vector3 cumulativeDeltas;

        public Vector3 Poll
        {
            get
            {
                Update();
                // Relative mode returns the movement since the last poll; otherwise the total
                // since Reset.
                return Relative ? lastDelta : cumulativeDeltas;
            }
        }

        private IDC dc;
        private ICamera owningCamera;
        internal Point startCursorPosScreen;
        private bool zOnly;
        private bool vertical = true;
        private bool horizontal = true;

        public FreeRangeMouse(ICamera tool, bool zOnly, bool relative)
        {
            CommonInit(tool, relative);
            this.zOnly = zOnly;
        }
        public FreeRangeMouse(ICamera tool, bool relative = false)
        {
            CommonInit(tool, relative);
        }
        public FreeRangeMouse(ICamera tool, bool vertical, bool horizontal, bool relative = false)
        {
            CommonInit(tool, relative);
            this.vertical = vertical;
            this.horizontal = horizontal;
        }

        /// <summary>
        /// Takes the mouse movement since the last read from the drawing context: x and y in
        /// pixels, z in wheel units. Axes the mouse was not made for stay still.
        /// </summary>
        private void Update()
        {
            Vector3 delta = default(Vector3);
            dc.GetMouseRelative(ref delta);
            if (zOnly || !horizontal)
                delta.X = 0;
            if (zOnly || !vertical)
                delta.Y = 0;
            lastDelta = delta;
            cumulativeDeltas = cumulativeDeltas + delta;
            Mileage += delta.Length;
        }

        /// <summary>
        /// Where the cursor would be on screen had it followed the mouse from where it started.
        /// </summary>
        public virtual Point RawToVisual() => new Point(startCursorPosScreen.X + (int)cumulativeDeltas.X, startCursorPosScreen.Y + (int)cumulativeDeltas.Y);

        /// <summary>
        /// The dc must be taken from the tool before Reset, which reads from it.
        /// </summary>
        private void CommonInit(ICamera tool, bool relative)
        {
            owningCamera = tool;
            dc = tool.dc;
            Relative = relative;
            Reset();
        }
        public void Reset()
        {
            Vector3 delta = default(Vector3);
            dc.GetMouseRelative(ref delta); // discard any movement since the user last clicked while the program was busy
            startCursorPosScreen = Cursor.Position;
            lastDelta = new Vector3(0, 0, 0);
            cumulativeDeltas = new Vector3(0, 0, 0);
            Mileage = 0;
        }
    }
    public class MotionlessFreeRangeMouse : FreeRangeMouse
    {
        public MotionlessFreeRangeMouse(ICamera tool, bool relative = false) : base(tool, relative) { }
        /// <summary>
        /// Reports the cursor as fixed at the start position.
        /// </summary>
        public override Point RawToVisual() => startCursorPosScreen;
    }
    internal class CameraWinBits
    {
        public bool NeedsPainting { get; private set; }
        public IntPtr Handle { get; private set; }
        public Point PointToClient(Point screenPos) { Point p = screenPos; p.Offset(pointToClient); return p; }
        private Point pointToClient;
        public CameraWinBits(Plan.View planView)
        {
            // Adding this offset converts a screen point to view client coordinates.
            pointToClient = planView.PointToClient(new Point()); // assuming view window is entirely on screen, this is the view window's origin relative to the screen origin (a -ve point)
            NeedsPainting = planView.HasUpdateRect;
            Handle = planView.Handle;
        }
    }
}
