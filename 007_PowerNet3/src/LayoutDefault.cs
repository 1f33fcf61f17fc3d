using System;
using System.Drawing;
using System.Collections.Generic;

namespace PowerNet3
{
    /// <summary>
    /// class PNLinkPathLayout : Carries out the link path layout calculations for the workspace.
    /// </summary>
    /// <remarks></remarks>
    internal class PNLinkPathLayout
    {
        /// <summary>
        /// The first word is the heading of the path going into the corner, the second the heading
        /// after it.
        /// </summary>
        private enum CornerDirection
        {
            RightDown,
            DownRight,
            RightUp,
            UpRight,
            DownLeft,
            UpLeft,
            LeftUp,
            LeftDown,
        }

        // Default values for the Link Layout class.
        private const int LinkCornerRadius = 15;      // The LinkArcs Radius. Total square tile is 2*LinkCornerRadius
        private const int BLOCKSEPERATION = 10;

        internal enum GridPoints
        {
            //Currently 9 corners are defined for each Block
            TopLeft,
            TopCentre,
            TopRight,
            MiddleLeft,
            MiddleCentre,
            MiddleRight,
            BottomLeft,
            BottonCentre,
            BottomRight
        }
        // Size of the off screen drawing surface.
        private Size _DrawingArea;
        /// <summary>
        /// With a radius of 15, integer division gives 7, so each corner moves the path 7 units on
        /// each axis.
        /// </summary>
        private int HalfRadius = LinkCornerRadius / 2;


        private List<LinkData> _LinksData = null;

        private List<TaskBaseData> _TasksData = null;


        // Size and Format Information
        private int BLOCKHEIGHT = PowerNet3.Managers.ShapeManager.BlockHeight;
        private int BLOCKWIDTH = PowerNet3.Managers.ShapeManager.BlockWidth;

        // A copy of the render engine providing these values

        private PNRenderEngine RendEng = null;
        private DrawingCommand DC = null;

        /// <summary>
        /// Paths are worked out at construction, so a new instance is needed whenever tasks or
        /// links change.
        /// </summary>
        public PNLinkPathLayout(PNRenderEngine _rendEng, List<TaskBaseData> TasksData, List<LinkData> LinksData, bool DrawDirectPaths)
        {
            this.RendEng = _rendEng;
            _TasksData = TasksData;
            _LinksData = LinksData;

            // Change Based on Setting
            if (DrawDirectPaths)
                ClalculateDirectLinkPaths();
            else
                CalculateLinkPaths();
        }

        /// <summary>
        /// This creates a diagonal line from the source task to the target task, and should only be used for readability testing
        /// and comparison.
        /// </summary>
        private void ClalculateDirectLinkPaths()
        {
            _DrawingArea = RendEng.ViewData.WorldPageSize;
            if (_LinksData == null)
                return;

            int foundIX = -1;
            TaskBaseData FromTask = null;
            TaskBaseData ToTask = null;
            TaskBaseData TempD = new TaskBaseData();

            ColourCycle.MoveToStart();
            for (int LinkIX = 0; LinkIX <= _LinksData.Count - 1; LinkIX++)
            {
                LinkData Clink = _LinksData[LinkIX];
                Clink.WorldSpaceDrawingCommands = new List<DrawingCommand>();
                Clink.AssignedRandomColourARGB = ColourCycle.GetNextColour();
                Clink.Identitycolour = DistinctColorProvider.GetNextColour();

                FromTask = null;
                ToTask = null;
                TempD.MirilioId = Clink.FromTaskID;
                // BinarySearch only finds tasks if _TasksData is sorted in the same order its
                // comparer uses, which is presumably by MirilioId.
                foundIX = _TasksData.BinarySearch(TempD);
                if (foundIX > -1)
                    FromTask = _TasksData[foundIX];
                TempD.MirilioId = Clink.ToTaskID;
                foundIX = _TasksData.BinarySearch(TempD);
                if (foundIX > -1)
                    ToTask = _TasksData[foundIX];

                // If neither end is found, the link gets no commands and its MaxExtents is left
                // unchanged.
                if (FromTask == null & ToTask == null)
                {
                    // Should Never This Happen
                }
                else
                {
                    // Creates Off Chart Objects !!
                    if (FromTask == null | ToTask == null)
                    {
                        // Used for Off-Chart Links:
                        // Off Chart Link - Leaving the Page

                        Clink.isOffChart = true;
                        if (ToTask == null)
                            Clink.WorldSpaceDrawingCommands.AddRange(CreateOffChartLinkStub_Outgoing(FromTask.WorldHotSpot, Clink));

                        // Off Chart Link - Target Task not visible
                        if (FromTask == null)
                            Clink.WorldSpaceDrawingCommands.AddRange(CreateOffChartLinkStub_Incoming(ToTask.WorldHotSpot, Clink));
                    }
                    else // Standard Multi-Bend Shape
                    {
                        // Draw a Direct Line From Source To Target Point
                        // Offset to mid Right Portion of the Shape
                        Point SourceP = new Point(FromTask.GridX, FromTask.GridY);

                        Point LM = ToTask.WorldHotSpot;
                        // Prepare LM - LeftMid
                        LM.Y += (BLOCKHEIGHT / 2);
                        LM.X -= BLOCKSEPERATION;

                        Point RM = FromTask.WorldHotSpot;
                        // Prepare RM - Right Mid
                        RM.Y += (BLOCKHEIGHT / 2);
                        // The link leaves 25 units short of the block's right edge.
                        RM.X += (BLOCKWIDTH - 25);

                        Clink.WorldAnnotationHotSpot = new Point(RM.X + 1, RM.Y - BLOCKSEPERATION);

                        // Line From Right Middle (RM) Point to Upper Left Target (Start) Point (LM)
                        DC = null;
                        DC = new DrawingCommand(PNShapeManager.DrawCommandIDs.DRAWLINE);
                        DC.DrawingParamaters.Add(RM);
                        DC.DrawingParamaters.Add(LM);
                        Clink.WorldSpaceDrawingCommands.Add(DC);

                        // Test Line to Output Connection Point of Task
                        DC = null;
                        DC = new DrawingCommand(PNShapeManager.DrawCommandIDs.DRAWLINE);
                        DC.DrawingParamaters.Add(LM);
                        LM.X += LinkCornerRadius;
                        DC.DrawingParamaters.Add(LM);
                        Clink.WorldSpaceDrawingCommands.Add(DC);
                        Clink.WorldTerminusHotSpot = LM;
                    }
                    Clink.MaxExtents = CalculateMaximumPathExtents(Clink.WorldSpaceDrawingCommands);
                }
            }
        }

        /// <summary>
        /// The Main Link Path Calcuation Well
        /// </summary>
        /// <remarks></remarks>
        private void CalculateLinkPaths()
        {
            _DrawingArea = RendEng.ViewData.WorldPageSize;

            // Find Extents of the Links and Cache them. Unquantized. For Use in Selection Searching.
            if (_LinksData == null)
                return;

            int foundIX = -1;
            TaskBaseData FromTask = null;
            TaskBaseData ToTask = null;
                   
            TaskBaseData TempD = new TaskBaseData();
            int HalfH = BLOCKHEIGHT / 2;
            int QuarterH = BLOCKHEIGHT / 4;

            ColourCycle.MoveToStart();

            // Each link gets the next colour in the cycle. The cycle is restarted above, so the
            // colours stay the same from one layout to the next as long as the link order is the
            // same.
            for (int LinkIX = 0; LinkIX <= _LinksData.Count - 1; LinkIX++)
            {
                LinkData Clink = _LinksData[LinkIX];
                Clink.WorldSpaceDrawingCommands = new List<DrawingCommand>();

                Clink.AssignedRandomColourARGB = ColourCycle.GetNextColour();
                Clink.Identitycolour = DistinctColorProvider.GetNextColour();

                FromTask = null;
                ToTask = null;
                TempD.MirilioId = Clink.FromTaskID;
                foundIX = _TasksData.BinarySearch(TempD);
                if (foundIX > -1)
                    FromTask = _TasksData[foundIX];
                TempD.MirilioId = Clink.ToTaskID;
                foundIX = _TasksData.BinarySearch(TempD);
                if (foundIX > -1)
                    ToTask = _TasksData[foundIX];

                if (FromTask == null & ToTask == null)
                {

                    // Should never happen, the link has no associate tasks.
                }
                else
                {
                    // Creates Off Chart Objects !!
                    if (FromTask == null | ToTask == null)
                    {
                        // Used for Off-Chart Links:
                        // Off Chart Link - Leaving the Page

                        Clink.isOffChart = true;
                        // Exactly one end is missing here, so only one of these two stubs is ever
                        // built for a link.
                        if (ToTask == null)
                            Clink.WorldSpaceDrawingCommands.AddRange(CreateOffChartLinkStub_Outgoing(FromTask.WorldHotSpot, Clink));

                        // Off Chart Link - Target Task not visible
                        if (FromTask == null)
                            Clink.WorldSpaceDrawingCommands.AddRange(CreateOffChartLinkStub_Incoming(ToTask.WorldHotSpot, Clink));
                    }
                    else // Standard Multi-Bend Shape
                    {
                        Point PSource;
                        Point SourceP = new Point(FromTask.GridX, FromTask.GridY);

                        Point LM = ToTask.WorldHotSpot;
                        // Prepare LM - LeftMid
                        LM.Y += HalfH;
                        // The path ends 5 units inside the target's left edge, at mid height.
                        LM.X += 5;

                        Point RM = FromTask.WorldHotSpot;
                        // Prepare RM - Right Mid
                        RM.Y += HalfH;
                        RM.X += (BLOCKWIDTH - 25);

                        Clink.WorldAnnotationHotSpot = new Point(RM.X + 1, RM.Y - BLOCKSEPERATION);

                        // Line From Right Middle (RM) Point to Source
                        PSource = GetWorldCoordsforGridPoint(FromTask.GridX, FromTask.GridY, PNLinkPathLayout.GridPoints.MiddleRight);
                        // The horizontal run stops half a corner (7+1 units) before the source's
                        // MiddleRight grid point, so the first corner fits inside the block
                        // column.
                        PSource.Y = RM.Y;
                        PSource.X -= (HalfRadius + 1);

                        // Long Line From right Middle to PSource (start of next segment)

                        DC = null;
                        DC = new DrawingCommand(PNShapeManager.DrawCommandIDs.DRAWLINE);
                        DC.DrawingParamaters.Add(RM);
                        DC.DrawingParamaters.Add(PSource);
                        Clink.WorldSpaceDrawingCommands.Add(DC);

                        // If the target task is on the same row but not in the
                        // adjacent column, loop up and over the row.

                        if ((((ToTask.GridX - FromTask.GridX)) != 1) && (Math.Abs(ToTask.GridY - FromTask.GridY)) == 0)
                        {
                            bool ReverseDIR = (ToTask.GridX - FromTask.GridX) < 0;

                            // Curve from Source to Up...
                            Clink.WorldSpaceDrawingCommands.Add(BuildCornerCommand(ref PSource, CornerDirection.RightUp));
                            Clink.WorldSpaceDrawingCommands.Add(BuildVerticalLinkCommand(ref PSource, -1));

                            // Curve from Up to outside Link
                            Clink.WorldSpaceDrawingCommands.Add(BuildCornerCommand(ref PSource, (ReverseDIR ? CornerDirection.UpLeft : CornerDirection.UpRight)));
                        }

                        // This Routine Handles all non-horizontal orientations.
                        // Modify the 2 x drawing extents
                        int Yd = 0;
                        int Xd = 0;

                        // Distances are counted in half cells. For example, a target two rows down
                        // and three columns right gives Yd = 4 and Xd = 6.
                        Yd = 2 * (ToTask.GridY - FromTask.GridY);
                        Xd = 2 * (ToTask.GridX - FromTask.GridX);

                        if (Math.Abs(Yd) > 0)
                        {
                            // Handle non-horizontal links in all directions
                            int BonusYUnits = 1;

                            if (Yd < 0)
                                BonusYUnits = 1;
                            if (Yd > 0)
                                BonusYUnits = -1;
                            // The vertical run is one half unit shorter when going down and one
                            // longer when going up, except for the next column, which gets no
                            // adjustment.
                            if ((ToTask.GridX - FromTask.GridX) == 1)
                                BonusYUnits = 0;

                            if (Yd > 0)
                                Clink.WorldSpaceDrawingCommands.Add(BuildCornerCommand(ref PSource, CornerDirection.RightDown));
                            if (Yd < 0)
                                Clink.WorldSpaceDrawingCommands.Add(BuildCornerCommand(ref PSource, CornerDirection.RightUp));

                            Clink.WorldSpaceDrawingCommands.Add(BuildVerticalLinkCommand(ref PSource, Yd + BonusYUnits));

                            // Test Mid Line Termination

                            if (Xd > 0)
                            {
                                if (Yd > 0)
                                    Clink.WorldSpaceDrawingCommands.Add(BuildCornerCommand(ref PSource, CornerDirection.DownRight));
                                if (Yd < 0)
                                    Clink.WorldSpaceDrawingCommands.Add(BuildCornerCommand(ref PSource, CornerDirection.UpRight));
                            }

                            if (!(Xd > 0)) // A Backwards Link
                            {
                                if (Yd > 0)
                                    Clink.WorldSpaceDrawingCommands.Add(BuildCornerCommand(ref PSource, CornerDirection.DownLeft));
                                if (Yd < 0)
                                    Clink.WorldSpaceDrawingCommands.Add(BuildCornerCommand(ref PSource, CornerDirection.UpLeft));
                            }
                        }

                        // We always have one horizontal portion
                        if (Math.Abs(Xd) > 2)
                            Clink.WorldSpaceDrawingCommands.Add(BuildHorizontalLinkCommand(ref PSource, Xd - 2));

                        // For backward or same-column links (Xd <= 0), a second, leftward run of
                        // Xd-2 half cells is added. On backward links it can follow the run above.
                        if (!(Xd > 0)) // A Backwards Link
                        {
                            Clink.WorldSpaceDrawingCommands.Add(BuildHorizontalLinkCommand_negative(ref PSource, Xd - 2));
                        }


                        // Test for small vertical drops and build a step in the path.

                        
                        if (PSource.Y > _DrawingArea.Height)
                            continue;
                        // If the path ends more than a quarter block above or below the target's
                        // mid line, a one-row step is added. The step runs left first when the
                        // link is backward (ForwardJump is true when Xd <= 0).
                        bool Stepthrough = LM.Y - PSource.Y  > QuarterH;
                        bool ReverseStepthrough = PSource.Y - LM.Y > QuarterH;
                        bool ForwardJump = Xd <= 0;
                        if (Stepthrough)
                        {
                            Clink.WorldSpaceDrawingCommands.Add(BuildCornerCommand(ref PSource, ( ForwardJump ? CornerDirection.LeftDown : CornerDirection.RightDown) )); // From The Left and Down
                            Clink.WorldSpaceDrawingCommands.Add(BuildVerticalLinkCommand(ref PSource, 1)); //External Hop To Next Com(Row))
                            Clink.WorldSpaceDrawingCommands.Add(BuildCornerCommand(ref PSource, CornerDirection.DownRight)); //External Hop To Next Column
                        }

                        if (ReverseStepthrough)
                        {
                            Clink.WorldSpaceDrawingCommands.Add(BuildCornerCommand(ref PSource, (ForwardJump ? CornerDirection.LeftUp : CornerDirection.RightUp))); // From The Left and Up
                            Clink.WorldSpaceDrawingCommands.Add(BuildVerticalLinkCommand(ref PSource, -1)); //External Hop To Next Com(Row))
                            Clink.WorldSpaceDrawingCommands.Add(BuildCornerCommand(ref PSource, CornerDirection.UpRight)); //External Hop To Next Column
                        }

                        // Update Line Target and establish final approach Trend Line
                        LM.Y = PSource.Y;
                        Clink.WorldTerminusHotSpot = LM;

                        // Test Line to Output Connection Point of Task
                        DC = null;
                        DC = new DrawingCommand(PNShapeManager.DrawCommandIDs.DRAWLINE);
                        DC.DrawingParamaters.Add(PSource);
                        DC.DrawingParamaters.Add(LM);
                        Clink.WorldSpaceDrawingCommands.Add(DC);
                    }
                    Clink.MaxExtents = CalculateMaximumPathExtents(Clink.WorldSpaceDrawingCommands);
                }
            }
        }

        /// <summary>
        /// Construct an Off-Chart Link Object. The link leaves a stub from the task on the chart.
        /// </summary>
        /// <param name="ShapeHSpot"></param>
        /// <param name="Clink"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        private List<DrawingCommand> CreateOffChartLinkStub_Outgoing(Point ShapeHSpot, LinkData Clink)
        {
            List<DrawingCommand> Dl = new List<DrawingCommand>(3);
            DC = new DrawingCommand(PNShapeManager.DrawCommandIDs.DRAWLINE);
            // The stub sits at two thirds of the block height and runs 4 units to the right of the
            // link's exit point.
            ShapeHSpot.Y += BLOCKHEIGHT - (BLOCKHEIGHT / 3);
            ShapeHSpot.X += BLOCKWIDTH - 25;
            Point wP = ShapeHSpot;
            wP.X += 4;
            DC.DrawingParamaters.Add(ShapeHSpot);
            DC.DrawingParamaters.Add(wP);
            Dl.Add(DC);

            // The External Link Positional Drawing Routine
            DrawingCommand extDC = new DrawingCommand(PNShapeManager.DrawCommandIDs.DRAWTERMINATOR);
            // The terminator's two points mark a short vertical tick from 3 above to 5 below the
            // stub end.
            extDC.DrawingParamaters.Add(new Point(wP.X, wP.Y - 3));
            extDC.DrawingParamaters.Add(new Point(wP.X, wP.Y + 5));
            Dl.Add(extDC);

            return Dl;
        }

        /// <summary>
        /// Construct an Off-Chart Link Object. The link joins the task from the wide open space.
        /// </summary>
        /// <param name="ShapeHSpot"></param>
        /// <param name="Clink"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        private List<DrawingCommand> CreateOffChartLinkStub_Incoming(Point ShapeHSpot, LinkData Clink)
        {

            List<DrawingCommand> Dl = new List<DrawingCommand>(3);
            DC = new DrawingCommand(PNShapeManager.DrawCommandIDs.DRAWLINE);
            ShapeHSpot.Y += BLOCKHEIGHT - (BLOCKHEIGHT / 3);
            ShapeHSpot.X += 5;

            Point wP = ShapeHSpot;
            // The stub's start point inside the target block, 5 units from its left edge, becomes
            // the terminus. The stub then reaches 9 units to the left of it.
            Clink.WorldTerminusHotSpot = ShapeHSpot;
            wP.X -= 9;
            DC.DrawingParamaters.Add(ShapeHSpot);
            DC.DrawingParamaters.Add(wP);
            Dl.Add(DC);

            // The External Link Positional Drawing Routine
            DrawingCommand extDC = new DrawingCommand(PNShapeManager.DrawCommandIDs.DRAWTERMINATOR);
            extDC.DrawingParamaters.Add(new Point(wP.X, wP.Y - 3));
            extDC.DrawingParamaters.Add(new Point(wP.X - BLOCKSEPERATION, wP.Y - 5));
            Dl.Add(extDC);

            return Dl; // A Very Short Line
        }

        /// <summary>
        /// Goes through a link object's drawing commands and picks the largest extents for use in picking.
        /// </summary>
        /// <param name="LinkDrawingCommands"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        private Area CalculateMaximumPathExtents(List<DrawingCommand> LinkDrawingCommands)
        {
            // The extents start inverted, so the first command always replaces them. With no
            // commands, the inverted max/min values are returned as they are.
            Area Extents = new Area(int.MaxValue, int.MaxValue, int.MinValue, int.MinValue);

            foreach (DrawingCommand DC in LinkDrawingCommands)
            {
                // First Point
                Point tp = (Point)DC.DrawingParamaters[0];
                if (tp.X < Extents.X1)
                    Extents.X1 = tp.X;
                if (tp.Y < Extents.Y1)
                    Extents.Y1 = tp.Y;

                // Second Point
                tp = (Point)DC.DrawingParamaters[1];
                if (tp.X > Extents.X2)
                    Extents.X2 = tp.X;
                if (tp.Y > Extents.Y2)
                    Extents.Y2 = tp.Y;

                // Reverse Functions are Possible
                int Transferspace = 0;
                // Every command writes its first point to the minimum and its second to the
                // maximum. If a point reverses the box, the two values are swapped so X1 <= X2 and
                // Y1 <= Y2 again.
                if (Extents.X1 > Extents.X2)
                {
                    Transferspace = Extents.X1;
                    Extents.X1 = Extents.X2;
                    Extents.X2 = Transferspace;
                }

                if (Extents.Y1 > Extents.Y2)
                {
                    Transferspace = Extents.Y1;
                    Extents.Y1 = Extents.Y2;
                    Extents.Y2 = Transferspace;
                }
            }
            return Extents;
        }

        /// <summary>
        /// Changes the DrawingCommand and ScreenPosition (ByRef) to set off on the next segment of the link
        /// </summary>
        /// <param name="ScreenPosition">The entry and exit points of the link PATH</param>
        /// <param name="Direction"></param>
        /// <returns>A new drawing paramater that can be added to the drawing commands list.</returns>
        /// <remarks></remarks>
        private DrawingCommand BuildCornerCommand(ref Point ScreenPosition, CornerDirection Direction)
        {
            Point basePos = ScreenPosition;
            DrawingCommand DC = new DrawingCommand(PNShapeManager.DrawCommandIDs.DRAWARC);
            // Use Appropriate Coordinate to build new corner in the Corner Radius
            switch (Direction)
            {
                case CornerDirection.DownRight:
                    ScreenPosition.Y += HalfRadius;
                    DC.DrawingParamaters.Add(new Point(basePos.X, basePos.Y - HalfRadius - 1));
                    DC.DrawingParamaters.Add(ScreenPosition);
                    DC.DrawingParamaters.Add(new Point(89, 92)); // A Magic Angle
                    ScreenPosition.X += HalfRadius;
                    break;

                case CornerDirection.RightDown:
                    ScreenPosition.Y += HalfRadius - 1;
                    DC.DrawingParamaters.Add(new Point(basePos.X - HalfRadius - 1, basePos.Y));
                    DC.DrawingParamaters.Add(ScreenPosition);
                    DC.DrawingParamaters.Add(new Point(269, 92)); // A Magic Angle
                    ScreenPosition.X += HalfRadius;
                    break;

                case CornerDirection.RightUp:
                    ScreenPosition.Y -= HalfRadius;
                    DC.DrawingParamaters.Add(new Point(basePos.X - HalfRadius - 1, basePos.Y - LinkCornerRadius));
                    DC.DrawingParamaters.Add(ScreenPosition);
                    DC.DrawingParamaters.Add(new Point(359, 92)); // A Magic Angle
                    ScreenPosition.X += HalfRadius;
                    break;

                case CornerDirection.UpRight:
                    ScreenPosition.Y -= HalfRadius;
                    DC.DrawingParamaters.Add(new Point(basePos.X, basePos.Y - HalfRadius));
                    DC.DrawingParamaters.Add(ScreenPosition);
                    DC.DrawingParamaters.Add(new Point(179, 92)); // A Magic Angle
                    ScreenPosition.X += HalfRadius;
                    break;

                case CornerDirection.DownLeft:
                    ScreenPosition.Y += HalfRadius;
                    DC.DrawingParamaters.Add(new Point(basePos.X - LinkCornerRadius, basePos.Y - HalfRadius - 1));
                    DC.DrawingParamaters.Add(ScreenPosition);
                    DC.DrawingParamaters.Add(new Point(0, 92)); // A Magic Angle
                    ScreenPosition.X -= HalfRadius;
                    break;

                case CornerDirection.UpLeft:
                    ScreenPosition.Y -= HalfRadius;
                    DC.DrawingParamaters.Add(new Point(basePos.X - LinkCornerRadius, basePos.Y - HalfRadius));
                    DC.DrawingParamaters.Add(ScreenPosition);
                    DC.DrawingParamaters.Add(new Point(269, 92)); // A Magic Angle
                    ScreenPosition.X -= HalfRadius;
                    break;

                case CornerDirection.LeftUp:
                    // LeftUp and LeftDown add the arc's corner point before the other point,
                    // unlike the other cases. Their exit point is set after the parameters are
                    // added.
                    ScreenPosition.Y -= LinkCornerRadius;
                    ScreenPosition.X -= HalfRadius;
                    DC.DrawingParamaters.Add(ScreenPosition);
                    DC.DrawingParamaters.Add(new Point(basePos.X, basePos.Y - HalfRadius));
                    DC.DrawingParamaters.Add(new Point(89, 92)); // A Magic Angle
                    ScreenPosition.Y += HalfRadius + 1;
                    break;

                case CornerDirection.LeftDown:
                    ScreenPosition.X -= HalfRadius;
                    DC.DrawingParamaters.Add(ScreenPosition);
                    DC.DrawingParamaters.Add(new Point(basePos.X - LinkCornerRadius, basePos.Y));
                    DC.DrawingParamaters.Add(new Point(179, 92)); // A Magic Angle
                    ScreenPosition.Y += HalfRadius;
                    break;

                default:
                    // The switch covers every CornerDirection value, so this is only reached for a
                    // value cast from outside the enum.
                    throw new ArgumentException("Unknown argument in PNLinkPathLayout.BuildCornerCommand");
            }
            return DC;
        }

        /// <summary>
        /// PolarHalfUnits counts half block heights, with negative meaning up. The run is shortened
        /// by one corner radius so the following arc fits. For example, with 2 units and a radius
        /// of 15, the run goes down one block height minus 15.
        /// </summary>
        private DrawingCommand BuildVerticalLinkCommand(ref Point ScreenPosition, int PolarHalfUnits)
        {
            // The height of the Cornering Radius
            int LCR = LinkCornerRadius;
            if (PolarHalfUnits > 0) // Above
                LCR *= -1;
            Point wp = new Point(ScreenPosition.X, ScreenPosition.Y);
            // Apply the Line Height to the Screen Position
            wp.Y = ScreenPosition.Y + ((BLOCKHEIGHT / 2) * PolarHalfUnits);
            wp.Y += LCR;

            DrawingCommand DC = new DrawingCommand(PNShapeManager.DrawCommandIDs.DRAWLINE);
            // Points are stored with the smaller Y first, whatever the direction of travel. The
            // extents code relies on this ordering.
            if (ScreenPosition.Y < wp.Y)
            {
                DC.DrawingParamaters.Add(ScreenPosition);
                DC.DrawingParamaters.Add(wp);
            }
            else
            {
                DC.DrawingParamaters.Add(wp);
                DC.DrawingParamaters.Add(ScreenPosition);
            }
            ScreenPosition = wp;
            return DC;
        }

        /// <summary>
        /// This handles a rightward run of half block widths, trimmed by one corner radius so the
        /// next corner fits.
        /// </summary>
        private DrawingCommand BuildHorizontalLinkCommand(ref Point ScreenPosition, int PolarHalfUnits)
        {
            // The height of the Cornering Radius
            Point wp = new Point(ScreenPosition.X, ScreenPosition.Y);
            // Apply the Line Height to the Screen Position
            wp.X += ((BLOCKWIDTH / 2) * PolarHalfUnits);
            //ByPassed the Corner Return
            wp.X -= LinkCornerRadius;

            DrawingCommand DC = new DrawingCommand(PNShapeManager.DrawCommandIDs.DRAWLINE);
            if (ScreenPosition.X < wp.X)
            {
                DC.DrawingParamaters.Add(ScreenPosition);
                DC.DrawingParamaters.Add(wp);
            }
            else
            {
                DC.DrawingParamaters.Add(wp);
                DC.DrawingParamaters.Add(ScreenPosition);
            }
            ScreenPosition = wp;
            return DC;
        }

        /// <summary>
        /// Here PolarHalfUnits is negative and the radius is added back instead, so a leftward run
        /// also stops one corner short.
        /// </summary>
        private DrawingCommand BuildHorizontalLinkCommand_negative(ref Point ScreenPosition, int PolarHalfUnits)
        {
            // The height of the Cornering Radius
            Point wp = new Point(ScreenPosition.X, ScreenPosition.Y);
            // Apply the Line Height to the Screen Position
            wp.X += ((BLOCKWIDTH / 2) * PolarHalfUnits);
            //ByPassed the Corner Return
            wp.X += LinkCornerRadius;

            DrawingCommand DC = new DrawingCommand(PNShapeManager.DrawCommandIDs.DRAWLINE);
            if (ScreenPosition.X < wp.X)
            {
                DC.DrawingParamaters.Add(ScreenPosition);
                DC.DrawingParamaters.Add(wp);
            }
            else
            {
                DC.DrawingParamaters.Add(wp);
                DC.DrawingParamaters.Add(ScreenPosition);
            }
            ScreenPosition = wp;
            return DC;
        }

        internal Point GetWorldCoordsforGridPoint(int X, int Y)
        {
            return GetWorldCoordsforGridPoint(X, Y, GridPoints.TopLeft);
        }

        /// <summary>
        /// This gives unscaled world coordinates. The Right faces sit BLOCKSEPERATION inside the
        /// cell edge, leaving the gap between blocks.
        /// </summary>
        internal Point GetWorldCoordsforGridPoint(int X, int Y, GridPoints Face)
        {
            // Simple :) ..Zoom and Scroll functions are handle by the PNRenderEngine DrawToGraphics function.


            Point mp = new Point(X * BLOCKWIDTH, Y * BLOCKHEIGHT);

            switch (Face)
            {
                case GridPoints.TopLeft:
                    break;
                case GridPoints.TopCentre:
                    mp.X += (BLOCKWIDTH / 2);
                    break;
                case GridPoints.TopRight:
                    mp.X += (BLOCKWIDTH - BLOCKSEPERATION);
                    break;
                case GridPoints.MiddleLeft:
                    mp.Y += (BLOCKHEIGHT / 2);
                    break;
                case GridPoints.MiddleCentre:
                    mp.X += (BLOCKWIDTH / 2);
                    mp.Y += (BLOCKHEIGHT / 2);
                    break;
                case GridPoints.MiddleRight:
                    mp.X += (BLOCKWIDTH - BLOCKSEPERATION);
                    mp.Y += (BLOCKHEIGHT / 2);
                    break;
                case GridPoints.BottomLeft:
                    mp.Y += BLOCKHEIGHT;
                    break;
                case GridPoints.BottonCentre:
                    mp.X += (BLOCKWIDTH / 2);
                    mp.Y += BLOCKHEIGHT;
                    break;
                case GridPoints.BottomRight:
                    mp.X += (BLOCKWIDTH - BLOCKSEPERATION);
                    mp.Y += BLOCKHEIGHT;
                    break;
            }

            return mp;
        }
    }
}
