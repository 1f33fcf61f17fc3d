using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using static PowerNet3.Managers;
namespace PowerNet3
{
    /// <summary>
    /// Link rendering routines
    /// Routines are here for both link detection on the link map and actual rendering onto the screen
    /// </summary>
    public class PNLinkRender
    {
        /// <summary>
        /// Describes in what context a view is being rendered
        /// </summary>
        public enum OutputMode
        {
            /// <summary>
            /// Normal operation
            /// </summary>
            Screen,
            /// <summary>
            /// Rendering onto a printer device, using the print offsets
            /// </summary>
            Printer
        };

     
        private enum VisibilityStates {
            NotVisible,
            Partial,
            Fully
        };
     

        private const Int32 LinkCornerRadius = 15;
        private Int32 LinkCornerRadiusScaled = PNLinkRender.LinkCornerRadius;
        private const Int32 TerminusRadius = 5;
        private Int32 TerminusRadiusScaled = PNLinkRender.TerminusRadius;
        private PNRenderEngine _renderEngine = null;

        #region Drawing_routines
        ViewParamaters SI = null ;

        private PowerNetViewDefinition CurrentViewDefinition = null;

        System.Drawing.Drawing2D.DashStyle ImpliedDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
        System.Drawing.Drawing2D.DashStyle DrivingDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
        System.Drawing.Drawing2D.DashStyle ReflectedDashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
        System.Drawing.Drawing2D.DashStyle NonDrivingDashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;

        List<LinkCategory> LinkCategories = ViewManager.GetLinkCategories();

        float DrawScale = -1;
        OutputMode DrawMode = OutputMode.Screen;
        Int32 PrintOffsetX = 0;
        Int32 PrintOffsetY = 0;

        /// <summary>
        /// The basic routine for drawing links on a System.Drawing object
        /// </summary>
        /// <param name="Links"></param>
        /// <param name="g"></param>
        /// <param name="Rend"></param>
        /// <param name="SelLink"></param>
        /// <param name="WorldViewWindow"></param>
        /// <param name="Scale"></param>
        /// <param name="Mode"></param>
        /// <param name="Xoffset"></param>
        /// <param name="YOffset"></param>
        /// <returns></returns>
        /// 
        private Area ScreenArea;
        public Int32 DrawLinks(List<LinkData>  Links, Graphics g, PNRenderEngine Rend, LinkData SelLink, Area WorldViewWindow, float Scale, OutputMode Mode, Int32 Xoffset = 0, Int32 YOffset = 0)
        {
            if (Links == null) return 0;  //This should never happend

            //Paramaters
            DrawScale = Scale;
            DrawMode = Mode;
            PrintOffsetX = Xoffset;
            PrintOffsetY = YOffset;
            _renderEngine = Rend;
            SI = Rend.ViewData;

            if (CurrentViewDefinition == null) CurrentViewDefinition = ViewManager.GetCurrentViewDefinition();


            //Set up the screen object
             Area e = WorldViewWindow;

            if (Mode == OutputMode.Screen)
            {
                //X2 and Y2 usually map to the bottom corner, but the origin of the end shape is the top left corner,
                //so pad the Window object to incldue the full height and width of the last shape
                ScreenArea = new Area(e.X1, e.Y1,
                                              e.X2 + ShapeManager.BlockWidth, e.Y2 + ShapeManager.BlockHeight);
            }
            else
            {
                //When doing a printout avoid all this priss
                ScreenArea = WorldViewWindow;
            }

            //Set up rendering paramaters
            LinkCornerRadiusScaled = (Int32)(PNLinkRender.LinkCornerRadius  * DrawScale);
            // Truncating to Int32 can give 0 at small zoom (15 * 0.05 = 0.75 becomes 0), and the
            // arc and terminus sizes are kept at least 1.
            if (LinkCornerRadiusScaled == 0) LinkCornerRadiusScaled = 1;
            TerminusRadiusScaled = (Int32)(PNLinkRender.TerminusRadius * DrawScale);
            if (TerminusRadiusScaled == 0) TerminusRadiusScaled = 1;
            Pen LinkPen = new Pen(CurrentViewDefinition.DefaultLinkColour, CurrentViewDefinition.LinkLineWidth * DrawScale);

            //Set up text rendering
            Font TxtFnt = new Font("Arial", 6 * DrawScale);
            System.Drawing.Brush TempBrush = System.Drawing.Brushes.DarkBlue;

            PNLinkRender.VisibilityStates CurVis = VisibilityStates.NotVisible;
            // Resets the shared colour cycle before each pass so that colours come out in the same
            // order on every redraw.
            ColourCycle.MoveToStart();

            Boolean IsSelectedLinkVisible = false;
            // -99 is used as a link ID that no link is expected to have, so nothing matches when
            // there is no selection.
            Int32 SelLinkID = -99;
            if (SelLink != null) SelLinkID = SelLink.MirilioLinkId;
            Int32 LinksRenderedDebounceCount = 0;

            foreach (LinkData link in Links)
            {
                // Every link starts hidden and is only marked visible once it passes all display
                // filters, so links dropped by a filter keep isHidden set even if they were shown
                // on an earlier draw.
                link.isHidden = true;
                // Non-short-circuit & is used, so both operands are evaluated; the result is the
                // same as with && because both are plain flags.
                if (!CurrentViewDefinition.ShowLinks &  link.isDriving) continue;
                if (!CurrentViewDefinition.ShowNonDrivingLinks & !link.isDriving) continue;
                if (CurrentViewDefinition.HideCompletedLinks & link.isComplete) continue;
                if (!CurrentViewDefinition.ShowReflectedLinks & !link.isLocalLink) continue;
                if (!CurrentViewDefinition.ShowImpliedLinks & link.isImplied) continue;
                if (!CurrentViewDefinition.ShowOffChartLinks & link.isOffChart) continue;
                // A category ID with no matching entry gives a fresh LinkCategory, so whether it
                // is filtered depends on that type's default isFiltered.
                if (LnkCategoryIsFiltered( link.MirilioLinkCategoryID)) continue;
            
               // A link that passes the filters counts as not hidden even when it lies off screen,
               // so isHidden reflects the filters and not the viewport.
               link.isHidden = false;
               CurVis = FindVisibleStatus(link.MaxExtents);
                if (CurVis == VisibilityStates.NotVisible) continue;

                if (link.MirilioLinkId == SelLinkID) IsSelectedLinkVisible = true;

                  
                 
                GetLinkStylePen(ref LinkPen, link);

                if (CurVis == VisibilityStates.Partial)
                 {
                    ClipAndRenderDrawCommands(link.WorldSpaceDrawingCommands, g, LinkPen);
                    LinksRenderedDebounceCount++;
                }

                if (CurVis == VisibilityStates.Fully)
                {
                    RenderDrawCommands(link.WorldSpaceDrawingCommands, g, LinkPen);
                    LinksRenderedDebounceCount++;
                }

                if (CurrentViewDefinition.ShowLinkType)
                {
                    //FS meber stored is used in more than linkdraw, so can pass ny value from
                    //the manager, just need to handle it here
                    if (link.LinkTypeShortName != "LinkType_Fs" | !string.IsNullOrEmpty(link.Lag)) DrawLinkTypeAndLag(g, link, TxtFnt, TempBrush);
                }

                if (CurrentViewDefinition.ShowArrows)
                {
                    // For a partly visible link the arrow is tested on its own hotspot; an arrow
                    // found to be off screen is not drawn, and a partial one counts as fully
                    // visible here.
                    if (CurVis == VisibilityStates.Partial) CurVis = TerminusSpecificVisibilityCheck(link.WorldTerminusHotSpot);
                    if (CurVis == VisibilityStates.Fully) DrawTerminusArrow(g, link, LinkPen);
                
                }
                 
            }

            //Draw highlighted link
            if (!IsSelectedLinkVisible | SelLink == null) return LinksRenderedDebounceCount;

            if (Managers.InterfaceManager.ActiveSelectionType == PNetInterface.SelectionType.Link)
                LinkPen.Color = System.Drawing.Color.LightGreen;
            else
                LinkPen.Color = System.Drawing.Color.Green;
            // The highlight always uses a solid line, whatever dash style the link would normally
            // have.
            LinkPen.DashStyle = DrivingDashStyle;
            // The selected link is drawn 1.5 units wider than normal before scaling, so at
            // DrawScale 2 with width 1 it becomes 5.
            LinkPen.Width = ( CurrentViewDefinition.LinkLineWidth + 1.5f) * DrawScale;
            CurVis = FindVisibleStatus(SelLink.MaxExtents);

            if (CurVis == VisibilityStates.Partial) ClipAndRenderDrawCommands(SelLink.WorldSpaceDrawingCommands, g, LinkPen);
            if (CurVis == VisibilityStates.Fully) RenderDrawCommands(SelLink.WorldSpaceDrawingCommands, g, LinkPen);

            if (CurrentViewDefinition.ShowLinkType)
            {
                //FS meber stored is used in more than linkdraw, so can pass ny value from
                //the manager, just need to handle it here
                if (SelLink.LinkTypeShortName != "LinkType_Fs" | !string.IsNullOrEmpty(SelLink.Lag)  ) DrawLinkTypeAndLag(g, SelLink, TxtFnt, TempBrush);
            }

            // Unlike the loop above, the selected link's arrow is drawn without the terminus
            // visibility test.
            if (CurrentViewDefinition.ShowArrows) DrawTerminusArrow(g, SelLink, LinkPen);

            // The count covers only the non-selected links actually sent to the renderer, partial
            // and full.
            return LinksRenderedDebounceCount;
        }

        /// <summary>
        /// Rendering routine that implements what a link in ID colour and so is suitable to be burned ino the link identiifcation map as used by the QIx mouse selection algorithm
        /// </summary>
        /// <param name="Links"></param>
        /// <param name="g"></param>
        /// <param name="WorldSize"></param>
        public void DrawLinkDetectionMap(List<LinkData> Links, Graphics g, Size WorldSize)
        {

            //Set up rendering paramaters
            if (CurrentViewDefinition == null) CurrentViewDefinition = ViewManager.GetCurrentViewDefinition();
            // The detection map is drawn in world units at scale 1, so the corner and terminus
            // sizes are reset to their unscaled values; a previous scaled screen draw would
            // otherwise leave its own sizes here.
            LinkCornerRadiusScaled = PNLinkRender.LinkCornerRadius;
            TerminusRadiusScaled = PNLinkRender.TerminusRadius;

            Pen LinkPen = new Pen(CurrentViewDefinition.DefaultLinkColour, CurrentViewDefinition.LinkLineWidth);
            // Black is the background of the identity map, so any pixel not covered by a link's
            // identity colour reads as no link.
            g.FillRectangle(System.Drawing.Brushes.Black, new Rectangle(0, 0, WorldSize.Width, WorldSize.Height));
             foreach (LinkData link in Links)
            {
   
                // These filters repeat those in DrawLinks, so the identity map only holds links
                // that the view would draw; a change to one list needs the same change in the
                // other.
                if (!CurrentViewDefinition.ShowLinks & link.isDriving) continue;
                if (!CurrentViewDefinition.ShowNonDrivingLinks & !link.isDriving) continue;
                if (CurrentViewDefinition.HideCompletedLinks & link.isComplete) continue;
                if (!CurrentViewDefinition.ShowReflectedLinks & !link.isLocalLink) continue;
                if (!CurrentViewDefinition.ShowImpliedLinks & link.isImplied) continue;
                if (!CurrentViewDefinition.ShowOffChartLinks & link.isOffChart) continue;
                if (LnkCategoryIsFiltered(link.MirilioLinkCategoryID)) continue;
                // Each link is drawn in its own identity colour so that a pixel read back from
                // this map can be matched to one link.
                LinkPen.Color = link.Identitycolour;
                RenderUnscaledDrawCommands(link.WorldSpaceDrawingCommands, g, LinkPen);

                if (CurrentViewDefinition.ShowArrows) DrawTerminusArrow_Unscaled(g, link, LinkPen);
            }
        }



        /// <summary>
        /// Draw the link terminatiing arrow onto an unscaled context, for link detection only
        /// </summary>
        /// <param name="g"></param>
        /// <param name="curLink"></param>
        /// <param name="LinkPen"></param>
        private void DrawTerminusArrow_Unscaled(Graphics g, LinkData curLink, Pen LinkPen)
        {
            // Off-chart links get no arrow, in both the detection map and the scaled view.
            if (curLink.isOffChart) return;
            Point HotSpot = curLink.WorldTerminusHotSpot;
            Int32 x = HotSpot.X;
            Int32 y = HotSpot.Y;
            Point[] Pts = {
                         new Point(x,y),
                         new Point(x-5,y-5),
                         new Point(x-5, y+5)
                     };
            // The arrow is an outline only, matching the scaled version so the detection map
            // covers the same pixels.
            g.DrawPolygon(LinkPen, Pts);
        }

 

        /// <summary>
        /// Draw the link terminatiing arrow onto a scaled context. Take into account the needed offsets
        /// </summary>
        /// <param name="g"></param>
        /// <param name="curLink"></param>
        /// <param name="LinkPen"></param>
        private void DrawTerminusArrow(Graphics g, LinkData curLink, Pen LinkPen)
        {
            if (curLink.isOffChart) return;
            Point HotSpot = WorldToScreenPoint(curLink.WorldTerminusHotSpot);
            Int32 x = HotSpot.X;
            Int32 y = HotSpot.Y;
            Point[] Pts = {
                         new Point(x,y),
                         new Point(x-(int)( 5* DrawScale),y-(int)( 5* DrawScale)),
                         new Point(x-(int)(5 * DrawScale), y+(int)(5* DrawScale)  )
                     };
            // The arrowhead points right with its tip on the hotspot; the back corners are 5 units
            // away, scaled, so at DrawScale 2 they sit 10 pixels up and down and 10 back.
            g.DrawPolygon(LinkPen, Pts);
        }

        /// <summary>
        /// Draw a link annotation text on the given surface context
        /// </summary>
        /// <param name="g"></param>
        /// <param name="curLink"></param>
        /// <param name="Txtfnt"></param>
        /// <param name="TempBrush"></param>
        private void DrawLinkTypeAndLag(Graphics g, LinkData curLink, Font Txtfnt, System.Drawing.Brush TempBrush)
        {
            // Off-chart links get no type or lag text.
            if (curLink.isOffChart) return;
            Point TmpCal = WorldToScreenPoint(curLink.WorldAnnotationHotSpot);

            if (curLink.LinkTypeShortName != "LinkType_Fs") g.DrawString(Langs.GT( curLink.LinkTypeShortName), Txtfnt, TempBrush, TmpCal);

            if (!string.IsNullOrEmpty( curLink.Lag))
            {
                // The 12-unit step is scaled with DrawScale so the lag line sits below the type
                // text at every zoom level; for example at DrawScale 2 it drops 24 pixels.
                TmpCal.Y = TmpCal.Y += (int)(12f * DrawScale);
                g.DrawString(curLink.Lag, Txtfnt, TempBrush,TmpCal);     
            }
        }

        /// <summary>
        /// Convert from World to screen coordinate space and draw link, where all corrdinates are already known to be on screen
        /// </summary>
        /// <param name="Commands"></param>
        /// <param name="g"></param>
        /// <param name="ActivePen"></param>
        private void RenderDrawCommands(List<DrawingCommand> Commands, Graphics g, Pen ActivePen)
        {
            foreach (DrawingCommand dc in Commands)
            {
                RenderDrawCommand(dc, g, ActivePen);
            }
        }


        private void RenderUnscaledDrawCommands(List<DrawingCommand> Commands, Graphics g, Pen ActivePen)
        {
            foreach (DrawingCommand dc in Commands)
            {
                RenderDrawCommandUnscaled(dc, g, ActivePen);
            }
        }

        private void RenderDrawCommandUnscaled(DrawingCommand DC, Graphics g, System.Drawing.Pen ActivePen)
        {
            switch (DC.CommandName)
            {
                case PNShapeManager.DrawCommandIDs.DRAWLINE:
                    g.DrawLine(ActivePen, (Point)DC.DrawingParamaters[0], (Point)DC.DrawingParamaters[1]);
                    break;
                case PNShapeManager.DrawCommandIDs.DRAWARC:
                    Point TempPt = (Point)DC.DrawingParamaters[0];
                    Point TempSz = (Point)DC.DrawingParamaters[2];
                    // Arc start and sweep angles are stored as X and Y of the third parameter; the
                    // size is always the shared corner radius.
                    g.DrawArc(ActivePen, TempPt.X, TempPt.Y, LinkCornerRadiusScaled, LinkCornerRadiusScaled, TempSz.X, TempSz.Y);
                    break;
                // Terminators are drawn as full circles of the terminus radius.
                case PNShapeManager.DrawCommandIDs.DRAWTERMINATOR:  //Doesnt look good on link detection map, but will leave in
                    Point TempPt2 = (Point)DC.DrawingParamaters[0];
                    g.DrawArc(ActivePen, TempPt2.X, TempPt2.Y, TerminusRadiusScaled, TerminusRadiusScaled, 0, 360);
                    break;
                default:
                    // Any command ID other than line, arc and terminator aborts the draw with an
                    // exception.
                    throw new ArgumentException("Unknown argument in PNLinkRender.DrawLinks.RenderDrawCommandsswitch");
            }
        }


        private void RenderDrawCommand(DrawingCommand DC, Graphics g, Pen ActivePen)
        {
            switch (DC.CommandName)
            {
                case PNShapeManager.DrawCommandIDs.DRAWLINE:
                    g.DrawLine(ActivePen, WorldToScreenPoint((Point)DC.DrawingParamaters[0]), WorldToScreenPoint((Point)DC.DrawingParamaters[1]));
                    break;
                 
                case PNShapeManager.DrawCommandIDs.DRAWARC:
                    Point TempPt = WorldToScreenPoint((Point)DC.DrawingParamaters[0]);
                    Point TempSz = (Point)DC.DrawingParamaters[2];
                    g.DrawArc(ActivePen, TempPt.X, TempPt.Y, LinkCornerRadiusScaled, LinkCornerRadiusScaled
                             , TempSz.X, TempSz.Y);
                    break;
                case PNShapeManager.DrawCommandIDs.DRAWTERMINATOR:
                    Point TempPt2 = WorldToScreenPoint((Point)DC.DrawingParamaters[0]);
                    g.DrawArc(ActivePen, TempPt2.X, TempPt2.Y, TerminusRadiusScaled, TerminusRadiusScaled, 0, 360);
                    break;
                default:
                    throw new ArgumentException("Unknown argument in PNLinkRender.DrawLinks.RenderDrawCommandsswitch");
            }
        }

        /// <summary>
        /// Convert a point from world space to screen (or printer device, which is treated the same way) space
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <returns></returns>
        Point WorldToScreenPoint(Int32 X, Int32 Y)
        {
            return WorldToScreenPoint(new Point(X, Y));
        }

         Point WorldToScreenPoint(Point AB)
        {
            Point TempPt = AB;
            if (DrawMode == OutputMode.Screen)
            {
                // On screen the scroll position is removed before scaling, so world X 150 with
                // HorScroll 100 at DrawScale 2 gives screen X 100.
                TempPt.X = (int)((AB.X - SI.HorScroll) * DrawScale);
                TempPt.Y = (int)((AB.Y - SI.VertScroll) * DrawScale);
            }
            else
            {
                // On a printer the page origin is the top-left of ScreenArea rather than the
                // scroll position, and the device offsets are added after scaling so they stay in
                // device units; for example X 150, X1 100, scale 2, offset 40 gives 140.
                TempPt.X = (int)((AB.X - ScreenArea.X1) * DrawScale) + PrintOffsetX;
                TempPt.Y = (int)((AB.Y - ScreenArea.Y1) * DrawScale) + PrintOffsetY;
            }
            return TempPt;
        }

        #endregion

        #region Visibility_checks

        /// <summary>
        /// Given a link (or fragment or a link) that is defined in terms of X and Y extents, return visibiltiy status, as follows...
        /// 
        /// a) The shape IS within visible range and IS ENTIRELY on screen,    and so can be passed to DrawCommandsurgently as is
        /// b) The shape IS within visible range but is ONLY PARTIALLY on screen, and so needs to be passed to a special cliping routine first  
        /// c) The shape IS NOT IN VISIBLE RANGE and should NOT be passed to DrawCommands at all
        /// </summary>
        /// <param name="LinkArea"></param>
        /// <returns></returns>
        private PNLinkRender.VisibilityStates  FindVisibleStatus(Area LinkArea)
        {
            // A link with no extents is never drawn.
            if (LinkArea == null) return PNLinkRender.VisibilityStates.NotVisible;
            if (LinkArea.X1 > ScreenArea.X2) return PNLinkRender.VisibilityStates.NotVisible;
            if (LinkArea.X2 < ScreenArea.X1) return PNLinkRender.VisibilityStates.NotVisible;
            if (LinkArea.Y1 > ScreenArea.Y2) return PNLinkRender.VisibilityStates.NotVisible;
            if (LinkArea.Y2 < ScreenArea.Y1) return PNLinkRender.VisibilityStates.NotVisible;
            
            // Reached only once the link overlaps the window; any edge beyond the window makes it
            // partial and sends it through clipping.
            if (LinkArea.X1 < ScreenArea.X1) return PNLinkRender.VisibilityStates.Partial;
            if (LinkArea.X2 > ScreenArea.X2) return PNLinkRender.VisibilityStates.Partial;
            if (LinkArea.Y1 < ScreenArea.Y1 ) return PNLinkRender.VisibilityStates.Partial;
            if (LinkArea.Y2 > ScreenArea.Y2) return PNLinkRender.VisibilityStates.Partial;

            return PNLinkRender.VisibilityStates.Fully;
        }

        /// <summary>
        /// A routine to determine whether a link section is inside the printable window region or not
        /// </summary>
        /// <param name="LinkArea"></param>
        /// <returns></returns>
        private Boolean ISFullynonVisible(Area LinkArea)
        {
            //Is the draw area entirely outside the visitble origin in world coordinated?
            if (LinkArea.X1 > ScreenArea.X2 && LinkArea.X2 > ScreenArea.X2) return true;
            if (LinkArea.X1 < ScreenArea.X1 && LinkArea.X2 < ScreenArea.X1) return true;
            if (LinkArea.Y1  > ScreenArea.Y2 && LinkArea.Y2  > ScreenArea.Y2) return true;
            if (LinkArea.Y1 < ScreenArea.Y1  && LinkArea.Y2 < ScreenArea.Y1) return true;
            //if any corner is within extents, the link is visible at least partially
            return false;
        }

           /// <summary>
        /// Test for visibility given a terminus point and a radius. A short cut routine to determine 
        /// if the link termination is likely to be a candidate for drawing on screen in the context
        /// of where the leading and trailing fragment has previously been determined to be 'Partial'
        /// 
        /// To do this treat the termination point as a circle of raduus 5 blocks and treta it as 'not visible' and save
        /// rendering it
        /// </summary>
        /// <param name="TerminusExtents"></param>
        /// <returns></returns>
        private PNLinkRender.VisibilityStates  TerminusSpecificVisibilityCheck(Point TerminusExtents)
        {
            // The terminus is allowed the unscaled radius of slack in world units beyond each edge
            // before its arrow is dropped.
            if (TerminusExtents.X < ScreenArea.X1 - TerminusRadius) return PNLinkRender.VisibilityStates.NotVisible;
            if (TerminusExtents.X > ScreenArea.X2 + TerminusRadius) return PNLinkRender.VisibilityStates.NotVisible;
            if (TerminusExtents.Y < ScreenArea.Y1 - TerminusRadius) return PNLinkRender.VisibilityStates.NotVisible;
            if (TerminusExtents.Y > ScreenArea.Y2 + TerminusRadius) return PNLinkRender.VisibilityStates.NotVisible;
            return PNLinkRender.VisibilityStates.Fully;
        }

        /// <summary>
        /// Process a fragment to be drawn by clipping, that is inspect the range of the fragment to determ ine if any part of it is off the screen edge, if so, adjust the draw command to suppress it.
        /// </summary>
        /// <param name="Partials"></param>
        /// <param name="g"></param>
        /// <param name="ActivePen"></param>
        private void  ClipAndRenderDrawCommands(List<DrawingCommand> Partials, Graphics g, Pen ActivePen)
        {
            if (DrawMode == OutputMode.Printer)
            {
                //go through each command and check to see if it needs clipping
                foreach (DrawingCommand dc in Partials)
                {
                    // Every command is read as having two points here; arcs store their start
                    // point first, so their area is built from their first two parameters.
                    Area ca = new Area((Point)dc.DrawingParamaters[0], (Point)dc.DrawingParamaters[1]);

                   if (ISFullynonVisible(ca))
                    {
                        //do not draw this section
                        continue;
                    }

                   // Terminators are never drawn during printer clipping.
                   if (dc.CommandName == PNShapeManager.DrawCommandIDs.DRAWTERMINATOR)
                   {
                       //skip all terminator drawing as it never looks good on printer 
                       //or clipped rendering
                       continue;

                   }

                   // Arcs are drawn unclipped; only straight lines are trimmed to the edge.
                   if (dc.CommandName == PNShapeManager.DrawCommandIDs.DRAWARC)
                    {
                        RenderDrawCommand(dc, g, ActivePen);
                        //skip full draw of drawing
                        continue;
                    }

                    //But links should be drawn right to the edge of the canvas with no visual weirdness at all
                    if (ca.X1 < ScreenArea.X1 && ca.X2 >=  ScreenArea.X1) ca.X1 = ScreenArea.X1;
                    if (ca.X2 > ScreenArea.X2 && ca.X1 <= ScreenArea.X2) ca.X2 = ScreenArea.X2;
                    if (ca.Y1 < ScreenArea.Y1 && ca.Y2 >= ScreenArea.Y1) ca.Y1 = ScreenArea.Y1;
                    if (ca.Y2 > ScreenArea.Y2 && ca.Y1 <= ScreenArea.Y2) ca.Y2 = ScreenArea.Y2;

                    //we do not want to corrupt the original by changing it. So we create a copy
                    DrawingCommand NewDC = new DrawingCommand(dc.CommandName);
                    NewDC.DrawingParamaters.Add(new Point(ca.X1, ca.Y1));
                    NewDC.DrawingParamaters.Add(new Point(ca.X2, ca.Y2));
                    RenderDrawCommand(NewDC, g, ActivePen);
                }
            }
            else
            {
                // On screen the Graphics surface trims partial sections itself, so only sections
                // fully off the window are dropped.
                foreach (DrawingCommand dc2 in Partials)
                {
                    Area ca = new Area((Point)dc2.DrawingParamaters[0], (Point)dc2.DrawingParamaters[1]);
                    if (ISFullynonVisible(ca))
                    {
                        //do not draw this section
                        continue;
                    }
                    RenderDrawCommand(dc2, g, ActivePen);
                }

            }
        }

        #endregion

        #region Customisation


        /// <summary>
        /// return the correct pen object to use when drawing the link, given the user set link style and the state of the link
        /// </summary>
        /// <param name="LinkPen"></param>
        /// <param name="curLink"></param>
        private void GetLinkStylePen(ref Pen LinkPen, LinkData curLink)
        {
            LinkPen.DashStyle = GetLinkDashStyle(curLink);

            // Implied links ignore the chosen appearance style: light grey normally, or the
            // critical colour when emphasised.
            if (curLink.isImplied)
                if (  !curLink.EmphasizeFlag) 
                    LinkPen.Color = System.Drawing.Color.LightGray;
                    else
                    LinkPen.Color = CurrentViewDefinition.CriticalLinkColour;            
            else
            {
                switch (CurrentViewDefinition.LinkAppearance)
                {
                    case PowerNetViewDefinition.LinkDisplayStyle.UseRandomColours:
                         LinkPen.Color = curLink.AssignedRandomColourARGB;
                        break;
                    case PowerNetViewDefinition.LinkDisplayStyle.UsePowerprojectLinkCategoryColours:
                        LinkPen.Color  = GetLinkCategoryByID(curLink.MirilioLinkCategoryID).ARGBColour;
                        break;
                    case PowerNetViewDefinition.LinkDisplayStyle.Criticality:
                        if (!curLink.isCritical)
                            LinkPen.Color = CurrentViewDefinition.DefaultLinkColour;
                        else
                            LinkPen.Color = CurrentViewDefinition.CriticalLinkColour;
                        break;
                    case PowerNetViewDefinition.LinkDisplayStyle.NearCritical:
                        // Near-critical takes precedence over critical, so a link flagged as both
                        // gets the near-critical colour.
                        if (!curLink.isNearCritical && curLink.isCritical)
                            LinkPen.Color = LinkPen.Color = CurrentViewDefinition.CriticalLinkColour;
                        else if (curLink.isNearCritical)
                            LinkPen.Color = CurrentViewDefinition.CriticalNearLinkColour;
                        else
                            LinkPen.Color = CurrentViewDefinition.DefaultLinkColour;
                        break;
                    
                    case PowerNetViewDefinition.LinkDisplayStyle.LongestCriticalPath:
                        if (!curLink.isOnLongestPath)
                            LinkPen.Color = CurrentViewDefinition.DefaultLinkColour;
                        else
                            LinkPen.Color = CurrentViewDefinition.CriticalLinkColour;
                        break;

                    case PowerNetViewDefinition.LinkDisplayStyle.PrceccessorSuccessorHighlight:
                        if (!curLink.EmphasizeFlag)
                            LinkPen.Color = CurrentViewDefinition.DefaultLinkColour;
                        else
                           LinkPen.Color = CurrentViewDefinition.CriticalLinkColour;
                        break;

                    default:
                        // A new appearance style must be added here, or drawing stops with this
                        // exception.
                        throw new Exception("Unknown link appearance style in  PNRenderEngine.DrawLinks"); 
                }
            
            
            }         


        }


        /// <summary>
        /// Returns the correct link dash style, given the user-set options
        /// </summary>
        /// <param name="CurLink"></param>
        /// <returns></returns>
        private DashStyle GetLinkDashStyle(LinkData CurLink)
        {
            // When link styles are off every link is drawn solid; otherwise implied comes before
            // non-driving, which comes before reflected.
            if (!CurrentViewDefinition.ShowLinkStyle) return DrivingDashStyle;
            if (CurLink.isImplied) return ImpliedDashStyle;
            if (!CurLink.isDriving) return NonDrivingDashStyle;
            if (!CurLink.isLocalLink) return ReflectedDashStyle;            
             return DrivingDashStyle;
 
        }

        private LinkCategory GetLinkCategoryByID(Int32 MirilioId)
        {
            foreach (LinkCategory c in LinkCategories)
            {
                if (c.MirilioID == MirilioId) return c;
            }

            // An unknown category ID gets a black colour rather than failing.
            LinkCategory temp = new  LinkCategory();
            temp.ARGBColour = Color.Black;
            return temp;
        }

        /// <summary>
        /// Tests if the category is filtered or not.
        /// Note that if no category is found then it returns the default "not filterted"
        /// </summary>
        /// <param name="LinkID"></param>
        /// <returns></returns>
        private bool LnkCategoryIsFiltered(int LinkID)
        {
            // Lookup is a linear scan of the category list, repeated for each link on each draw.
            return GetLinkCategoryByID(LinkID).isFiltered;
        }
        #endregion
    }
}
