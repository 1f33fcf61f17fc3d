namespace Apex
{
    public static class DrawingContext
    {
        public static class Grid
        {
            /// <summary>
            /// How IDC.PlaceGrid draws the grid: lines, or dots at the crossings.
            /// </summary>
            public enum GridType : byte
            {
                line,
                dotted,
            }
        }

        /// <summary>
        /// The reference numbers that IDC.PushTransform and PopTransform pair up for the things
        /// DisplayList draws under their own transform (ViewPort3D uses 56 and 58 directly).
        /// </summary>
        public static class Transformee
        {
            public const int PolylineVertex = 60;
            public const int TextLabel = 61;
            public const int Graphic2DUnderArrows = 62;
            public const int TimelineNumbers = 63;
            public const int ChainNumber = 64;
        }
    }
}
