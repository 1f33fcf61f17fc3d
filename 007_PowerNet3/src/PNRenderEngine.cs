using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;


namespace PowerNet3
{
    /// <summary>
    /// Output engine for the client application
    /// </summary>
    public class PNRenderEngine
    {
        #region Fields
        private string _InstanceName;

        private int BLOCKHEIGHT = 50; // default - will  be updated in constructor
        private int BLOCKWIDTH = 140;  // default - will be updated in constructor
        private const int BLOCKSEPERATION = 10;

        public const int MaxScaleIndx = 50;
        public const int MinScaleIndx = 0;
        public const int EqualityScaleIndx = 25;
        // redraw variables
        private bool _AutoRedraw = true;
        private Size _DrawingArea = new Size(50, 50);
        private PNShapeManager _Shape_Manager=null; // the shape colletions used to render tasks

        /// <summary>
        /// As there is only really one grid, the grid is  held here is order to allow it to be drawn
        /// </summary>
        private GraphDispalyGrid GraphMatrix = null;
        private List<TaskBaseData> _TasksData = null;
        private List<LinkData> _LinksData = null;
        private List<LinkData> m_LinksByIDIndex = null; //sort clone of linkdata for faster searching
        private List<GroupData> _GroupingData = null;
        private float[] ScaleFactorsF = new float[MaxScaleIndx + 1];

        private PowerNetViewDefinition CurrentViewDefinition = null;
        private PowerNet3.ViewParamaters SI = new ViewParamaters();
        private Area ScreenArea;
        private PNLinkRender LinkRenderer = null;
        private PNLinkPathLayout LinkLayoutManager = null;
        private PNLinkRender PrintLinkRenderer = null;
        private List<PrintPageLayoutGuide> PrintGuidesH=new List<PrintPageLayoutGuide>();
        private List<PrintPageLayoutGuide> PrintGuidesV = new List<PrintPageLayoutGuide>();

        private OutputMode DrawMode = OutputMode.Screen;
        private int PrintOffsetX=0;
        private int PrintOffsetY=0;
        private int RequiredNodesperPage=-1;

        private int PrintBorderStandard = 5;
        private int PrintBorderTop = 5;
        private Bitmap BorderLogo = null;
        private string LoadedBorderLogoPath=string.Empty;

        private Bitmap LinkHitTestArea=null;

        /// <summary>
        /// cached set of link ids to emphase, allows quick access for drawing grid
        /// </summary>
        private List<int> CustomEmphasisLinkIds = new List<int>();
        private Pen NearCriticalPen = null;


        #endregion

        #region Enums
        /// <summary>
        /// Reference points for drawing items to the screen matrix
        /// </summary>
        internal enum GridPoints
        {
            TopLeft = 0,
            TopCentre = 1,
            TopRight = 2,
            MiddleLeft = 3,
            MiddleCentre = 4,
            MiddleRight = 5,
            BottomLeft = 6,
            BottonCentre = 7,
            BottomRight = 8
        }
        #endregion Enums

        #region Constructor
        /// <summary>
        /// Constrcutor
        /// </summary>
        /// <param name="InstanceName"></param>
        /// <param name="ShapeManager"></param>
        public PNRenderEngine(string InstanceName, PNShapeManager ShapeManager)
        {
            if (ShapeManager == null) 
            { 
                Logging.Msg(Logging.MessageType.ERROR,"Initialization sequence error", "Shape manager is null.", "PNRenderEngine - constructor"); 
                return; 
            }
            this._InstanceName = InstanceName;
            this._Shape_Manager = ShapeManager;
            BLOCKHEIGHT = _Shape_Manager.BlockHeight;
            BLOCKWIDTH = _Shape_Manager.BlockWidth;            
            BuildScaleList();
        }
        #endregion

        public string InstanceName
        {
            get { return _InstanceName; }
        }

        public event ScaleChangeDelegate ScaleChanged;

        /// <summary>
        /// this is called when the shape collection is enriched with new shapes, the actual selection is not changed but the shape manager requires that the redraw is done
        /// </summary>
        internal void ShapeCollectionChanged()
        {
            BLOCKHEIGHT = _Shape_Manager.BlockHeight;
            BLOCKWIDTH = _Shape_Manager.BlockWidth;
            SetWorldData(GraphMatrix, _TasksData, _LinksData, _GroupingData, false); 
            Redraw();            
        }


        #region Data and Layout Managment

						
        public void ClearWorldData()
        {			
            _TasksData = null;
            _LinksData = null;
            _GroupingData = null;
        }

        /// <summary>
        /// Set the engine up with a layout
        /// </summary>
        /// <param name="Matrix"></param>
        /// <param name="Tasks"></param>
        /// <param name="Links"></param>
        public void SetWorldData(GraphDispalyGrid Matrix, List<TaskBaseData> Tasks, List<LinkData> Links, List<GroupData> Groups, bool ResetView=true)
        {
            if (_Shape_Manager == null) return; // not initalised correctly
            if (SI == null) return; // not initalised correctly

            Managers.InterfaceManager.ResetViewControls(ResetView);

            _TasksData = null;
            _LinksData = null;
            _GroupingData = null;
            LinkRenderer = null;
            
            _TasksData = Tasks;
            _LinksData = Links;
            _GroupingData = Groups;
            //now do tthe rest


            //if null matrix, then there are no nodes, so return so that the balnk display remains
            if (Matrix == null) return;

            if (CurrentViewDefinition== null) CurrentViewDefinition= Managers.ViewManager.GetCurrentViewDefinition();

            GraphMatrix = Matrix;
            //The actual render size is made slightly larger that the actual graph area so that the right and bottom most nodes are not cut in half by the boundary.

            SI.WorldPageSize.Height = Matrix.YMax * _Shape_Manager.BlockHeight + 30;
            SI.WorldPageSize.Width = Matrix.XMax * _Shape_Manager.BlockWidth + 20;
            
            // Width and height are never below 20 and 30 after the padding above, so this return
            // only triggers if a block dimension or matrix extent is negative.
            if (SI.WorldPageSize.Width < 1 || SI.WorldPageSize.Height < 1) return; // either width or height are both 0, there are no nodes, remains blank.
           
            //Now we know the world that the nodes sit in, we can calculate the actual world positions
            CalculateShapeWorldCoordinates();
            
            ReclalculateLinkLayout(); 	// now to spool out the network links in both the a screen            

            
        }

        internal void ReclalculateLinkLayout()
        {
            if (CurrentViewDefinition == null) return;
            
            LinkLayoutManager = null;
            LinkLayoutManager = new PNLinkPathLayout(  this,
                                                        _TasksData,
                                                        _LinksData,
                                                        CurrentViewDefinition.DrawLinksDirect);             
    
            
            // GetRange copies the list so the ID-sorted index keeps its order when _LinksData is
            // re-sorted for drawing priority just below.
            m_LinksByIDIndex = (_LinksData == null) ? new List<LinkData>() : _LinksData.GetRange(0, _LinksData.Count);
            m_LinksByIDIndex.Sort();

            // Must run after the ID index is taken: this re-sorts _LinksData in place, and the ID
            // index depends on its own separate sort.
            SortLinksForPriority(CurrentViewDefinition.LinkAppearance);

            try
            {
                //Link detection area
                if (LinkHitTestArea != null) { LinkHitTestArea.Dispose(); LinkHitTestArea = null; }
                // The hit-test bitmap is one pixel per world unit at the full world size, so a
                // large network makes a large bitmap; an allocation failure is caught below and
                // link clicking is simply disabled.
                LinkHitTestArea = new Bitmap(SI.WorldPageSize.Width, SI.WorldPageSize.Height);
                BuildLinkDetectionMap();
            }
            catch(Exception)
            {
                Logging.Msg(Logging.MessageType.WARNING, Langs.GT("NoLinkSelect"), Langs.GT("NoLinkSelectDescripton"), "SetWorldData"); 
                LinkHitTestArea = null;
            }
            
        }

        internal void ResetScrollandZoom()
        {	
            SI.HorScroll = 0;
            SI.VertScroll = 0;
            SI.ScaleIndex = PNRenderEngine.EqualityScaleIndx;
            SI.HVScreenScale = 1.0f	;
        }

        /// <summary>
        /// Buils a copy of the network in an image, the links are drawn in a colour that matches the index, then
        /// the click point is converted back to the index colour to make hit detection easier
        /// </summary>
        internal void BuildLinkDetectionMap()
        {
            if (_LinksData == null) return;
            if (LinkHitTestArea == null) return;
            if (LinkRenderer == null) LinkRenderer = new PNLinkRender();

            // The Graphics created here is not disposed in this method.
            Graphics canvas = Graphics.FromImage(LinkHitTestArea);

            LinkRenderer.DrawLinkDetectionMap(_LinksData, canvas, SI.WorldPageSize);

        }

        internal System.Drawing.Image TestShowLinkMap()
        {
    
            return LinkHitTestArea;

        }

        /// <summary>
        /// Determines if the Screen Coords (x,y) relates to a point on a link in the screen view.
        /// </summary>
        /// <param name="ScreenCoords">Screen Coordinates point</param>
        /// <returns>THe task that is under the point concerned</returns>
        internal LinkData LinkHit(Point ScreenCoords)
        {
            try
            {
                if (LinkHitTestArea == null) return null;
            
                // The hit map is in world units, so the click is unscrolled and unscaled first; a
                // click at 200,100 with scale 2 and scroll 50,0 lands on world 150,50.
                Point p = ToWorldCoordinates(ScreenCoords);

                //check the area is on the detection area
                if (p.X > LinkHitTestArea.Width || p.X < 0 || p.Y > LinkHitTestArea.Height || p.Y < 0) return null;

                // GetPixel throws when X equals Width or Y equals Height, since the bound check
                // above uses > rather than >=; the catch turns that into "no link".
                Color px = LinkHitTestArea.GetPixel(p.X, p.Y);
                // Black is the unpainted background; a second sample 2 px down and right gives
                // thin lines some tolerance. Near the edge that sample can fall outside the
                // bitmap, which also ends in the catch.
                if (px.ToArgb() == Color.Black.ToArgb())
                {
                    //try again just 2 pixels away
                    px = LinkHitTestArea.GetPixel(p.X + 2, p.Y + 2);
                }

                if (px.ToArgb() == Color.Black.ToArgb()) return null;

                // Matching is by exact colour, so each link's Identitycolour must be unique and
                // must never be black.
                return GetLinkByIdentityColour(px);
            }
            catch(Exception)
            {
               return null;
            }
        }

        /// <summary>
        /// Determines if the Screen Coords (x,y) relates to a Task shape on the Matrix and returns it.
        /// Note: worldview space is easier than screen as shape may be part clipped and the hotspot need adjusting. Would probably be caused by
        /// scrollbars being part of view area.
        /// </summary>
        /// <param name="ScreenCoords">Screen Coordinates point</param>
        /// <returns>The Powernet Shape that the point is on</returns>
        internal TaskBaseData TaskHit(Point ScreenCoords)
        {
            if (GraphMatrix == null) return null;
            //Convert Screen to world
            Point TestPoint = ToWorldCoordinates(ScreenCoords);
            // Integer division by block size gives the cell, e.g. world 300,120 with 140x50 blocks
            // is cell 2,2.
            Point GridHit = ToGridCoordinates(TestPoint);
            TaskBaseData TaskSearch = new TaskBaseData();
            
            //check the area is on the matrix
            if (GraphMatrix.IsValidGridPosition(GridHit) == false) return null;

            TaskSearch.MirilioId = GraphMatrix.GetItem(GridHit);
            // Matrix cells hold task ids; zero or negative values mean empty cells or group
            // headers (see FindGroupDataItemById) and never map to a task.
            if (TaskSearch.MirilioId <= 0) return null; // this is not a valid Mirilio id and might occur when the matrix is empty.

            // BinarySearch requires _TasksData to be kept sorted by the comparer TaskBaseData
            // uses, which is not re-established here.
            int Index = _TasksData.BinarySearch(TaskSearch);
            TaskBaseData MatchedTask = null;
            if (Index > -1) MatchedTask = _TasksData[Index];
            if (MatchedTask == null) return null;

            //Now refine the search area to any point on the actual shape            
            
            Point GridHotspot=new Point(TestPoint.X-MatchedTask.WorldHotSpot.X,TestPoint.Y-MatchedTask.WorldHotSpot.Y);
            NetShape Shape = _Shape_Manager.GetShapeForType(MatchedTask);

            if (Shape == null) return null;
            if (Shape.HitTest(GridHotspot)== true) return MatchedTask;
            
            return null;
        }


        private LinkData GetLinkByIdentityColour(Color Pointcolour)
        {
            // This is a linear scan over all links on every link click.
            foreach (LinkData LD in _LinksData) if (LD.Identitycolour == Pointcolour) return LD;
            return null;
        }



        /// <summary>
        /// Sorts the links so that the emphasised links of the display style are drawn last
        /// </summary>
        /// <param name="DisplayStyle"></param>
        public void SortLinksForPriority(PowerNetViewDefinition.LinkDisplayStyle DisplayStyle)
        {
            if (_LinksData == null) return;

            switch (DisplayStyle)
            {
                case PowerNetViewDefinition.LinkDisplayStyle.UseRandomColours: { break; }

                case PowerNetViewDefinition.LinkDisplayStyle.Criticality:
                    {
                        LinkDataSort_ByCritical The_sort_order = new LinkDataSort_ByCritical();
                        _LinksData.Sort(The_sort_order);
                        break;
                    }

                case PowerNetViewDefinition.LinkDisplayStyle.NearCritical:
                    {
                        LinkDataSort_ByNearCritical The_Sort_Order = new LinkDataSort_ByNearCritical();
                        _LinksData.Sort(The_Sort_Order);
                        break;
                    }

                case PowerNetViewDefinition.LinkDisplayStyle.LongestCriticalPath:
                    {
                        LinkDataSort_ByLongestPath The_Sort_Order = new LinkDataSort_ByLongestPath();
                        _LinksData.Sort(The_Sort_Order);
                        break;
                    }

                case PowerNetViewDefinition.LinkDisplayStyle.PrceccessorSuccessorHighlight:
                    {
                        // Sorting puts emphasised links at the end, so they are drawn last and
                        // appear on top.
                        LinkDataSort_ByEmphasisFlag The_sort_order = new LinkDataSort_ByEmphasisFlag();//bool as int. works on highlight property, used twice, once for reverse and once to get the primary.
                        _LinksData.Sort(The_sort_order);
                        break;
                    }

                case PowerNetViewDefinition.LinkDisplayStyle.UsePowerprojectLinkCategoryColours: { break; }

                // Any new LinkDisplayStyle value must be added here, or setting up world data will
                // throw.
                default:
                    { throw (new NotImplementedException("Unknown link display mode  in PNRenderEngine.SortLinksForPriority")); }
            }

        }

        /// <summary>
        /// Link emphasis flag is part of the original pathmapper and renders the option to be set the links to be emphasised in the view processssors and successors))
        /// This function sets the flag according to the result of the query on view and adjacency managers SQL
        /// </summary>
        /// <param name="DispalyStyle"></param>
        internal void SetLinkEmphasisFlagbyAppearance(PowerNetViewDefinition.LinkDisplayStyle DispalyStyle)
        {
            if (_LinksData == null) return;

            switch (DispalyStyle)
            {
                case PowerNetViewDefinition.LinkDisplayStyle.PrceccessorSuccessorHighlight:
                    {
                        if (CustomEmphasisLinkIds != null) CustomEmphasisLinkIds.Clear();
                        CustomEmphasisLinkIds = null;
                        // The previous set is cleared before being replaced; a null result marks
                        // every link as not emphasised.
                        CustomEmphasisLinkIds = Managers.ViewManager.BuildEmphasisSetFor_PredecssorSuccessorRange();
                        //now set all of the values correctly, a null returned CustomEmphasisLinkIds will just result in all links being set to false.

                        if (CustomEmphasisLinkIds == null) 
                        { 
                            foreach (LinkData LD in _LinksData) LD.EmphasizeFlag = false; 
                        }
                        else
                        {
                            foreach (LinkData LD in _LinksData) if (CustomEmphasisLinkIds.Contains(LD.MirilioLinkId) == true) LD.EmphasizeFlag = true; else LD.EmphasizeFlag = false;
                        }
                        break;
                    }

                case PowerNetViewDefinition.LinkDisplayStyle.Criticality:
                    {
                        foreach (LinkData LD in _LinksData)if (LD.isCritical == true) LD.EmphasizeFlag = true;else LD.EmphasizeFlag = false;
                        break;
                    }

                case PowerNetViewDefinition.LinkDisplayStyle.NearCritical:
                    {
                        foreach (LinkData LD in _LinksData)if (LD.isNearCritical == true) LD.EmphasizeFlag = true;else LD.EmphasizeFlag = false;
                        break;
                    }

                case PowerNetViewDefinition.LinkDisplayStyle.LongestCriticalPath:
                    {
                        foreach (LinkData LD in _LinksData)if (LD.isOnLongestPath == true) LD.EmphasizeFlag = true;else LD.EmphasizeFlag = false;
                        break;
                    }

                case PowerNetViewDefinition.LinkDisplayStyle.UseRandomColours:
                    {
                        //UseRandomColours == just set to false as if this is the layout, we will not normally use emphase for anything.
                        foreach (LinkData LD in _LinksData)LD.EmphasizeFlag = false;
                        break;
                    }
                default:
                    {
                        foreach (LinkData LD in _LinksData)LD.EmphasizeFlag = false;
                        break;
                    }
            }
        }

        internal System.Drawing.Point GetLastNode()
        {
            //this requests that hte data begin examined is stored by column, and we have a helper to retrieve it
            for (int Row = GraphMatrix.YMax; Row > 0; --Row ) 
            { 
                for (int Column = GraphMatrix.XMax; Column > 0; --Column )
                {
                    if (GraphMatrix.isOccupied(Column,Row)) return new Point(Column,Row);
                }
            }
            return new Point(0,0);
        }

        internal System.Drawing.Bitmap DrawThumbnail()
        {
            if (GraphMatrix == null) { return null; } // no data in the matrix!

           
            //I found that having a mini map with a 1.5:1 rato causes drawing issues, so this is tan approach to the proportion of the worlview to the image sise

            //going to try for about 140 px wide X 90px hight
            float XRatio = (float)SI.WorldPageSize.Width / 143.0f;
            float YRatio = (float)SI.WorldPageSize.Height / 143.0f;

            float Sizeratio =0.0f;
            if (XRatio>YRatio)
            {
                Sizeratio = XRatio;
            }
            else
            {
                Sizeratio = YRatio;
            }

            // A zero ratio only happens with an empty world; using 1 avoids dividing by zero.
            if (Sizeratio == 0) Sizeratio = 1.0f;

            float ArtificialWidth = SI.WorldPageSize.Width / Sizeratio  ;
            float ArtificialHeight = SI.WorldPageSize.Height / Sizeratio;
            if (ArtificialWidth < 1.0f) ArtificialWidth = 1.0f;
            if (ArtificialHeight < 1.0f) ArtificialHeight = 1.0f;

            // Adding 2 to each extent leaves spare map cells, so the grid fills slightly less than
            // the bitmap.
            float MapUnitHight = ArtificialHeight / ((GraphMatrix.YMax )+2);
            float MapUnitWidth = ArtificialWidth / ((GraphMatrix.XMax )+2);

            

            // Each map cell is filled to 80% so neighbouring tasks stay visibly apart; TaskHeight
            // and TaskWidth are not used below.
            float MapShapeHeight = 0.8f * MapUnitHight; //adjust for the seperation lines
            float TaskHeight = 0.2f * MapUnitHight;

            float MapShapeWidth = 0.8f * MapUnitWidth;
            float TaskWidth = 0.2f * MapUnitWidth;
            
            // Both dimensions are kept at one pixel or more above, as the Bitmap constructor
            // throws on a zero dimension.
            Bitmap ThumbNail = new Bitmap((int)ArtificialWidth, (int)ArtificialHeight);
            // The mini-map size is stored so other parts of the program can map between map pixels
            // and world coordinates.
            SI.MinimapImageAreaSize = new Size((int)ArtificialWidth, (int)ArtificialHeight);

            Graphics Canvas = Graphics.FromImage(ThumbNail);

            Canvas.FillRectangle(Brushes.White, 0, 0, ArtificialWidth, ArtificialHeight);
            
            Point GridItr = new Point(0, 0);
            
            for (GridItr.X = 0; GridItr.X < GraphMatrix.XMax; GridItr.X += 1)
            {
                for (GridItr.Y = 0; GridItr.Y < GraphMatrix.YMax; GridItr.Y += 1)
                {
                    if (GraphMatrix.isOccupiedByTask(GridItr) == true)
                    {
                        Canvas.FillRectangle(Brushes.LightGray, GridItr.X * MapUnitWidth, GridItr.Y * MapUnitHight, MapShapeWidth, MapShapeHeight);                        
                    }
                }
            }
            
            Canvas.Dispose();
            return ThumbNail; 
        }



        #endregion Data and Layout Managgment

        #region Output

        protected virtual void OnDispalyChanged(bool ResizeORScale)
        {
            if (_AutoRedraw == true) 
            {
                if (ScaleChanged != null)
                {
                    // Aux1 tells listeners whether this was a resize or zoom (true) or a scroll
                    // only (false).
                    SI.Aux1 = ResizeORScale;
                    ScaleChanged(this, SI);
                }
            }
        }

        /// <summary>
        /// Run the screen render loop
        /// </summary>
        /// <param name="g"></param>
        public void DrawGridToScreen(  Graphics g)
        {
            
            if (GraphMatrix == null) return;
            if (_TasksData == null) return;
            
                                                                 
            DisplayNodeLibrary DLib = Managers.ShapeManager.SelectedSet;
            if (DLib == null) { Logging.MsgNoRepeatScreenMsg(Logging.MessageType.ERROR, Langs.GT("NoShapes"), Langs.GT("NoShapesDetail"), "Renderengine.DrawGridToScreen","NoShapes",false); return; }
            if (DLib.Count() == 0) return;
            
            Point p = new Point(0,0);
            Point xy = new Point(0,0);
            TaskBaseData ItemToRender = null;
            TaskBaseData ItemToFind = new TaskBaseData();
            int FindResult=-1; 
            int ShapeId=-1;

            g.Clear(CurrentViewDefinition.BackGroundColour);

            //get selected taskid            
            TaskBaseData AnyTask= Managers.InterfaceManager.SelectedTask;
            // These negative values only stand for "none selected" and "none locked"; real ids are
            // positive, as TaskHit requires.
            int SelectedID = -121;
            if (AnyTask!= null) SelectedID = AnyTask.MirilioId;

            int LockedID = -202;
            if (Managers.InterfaceManager.LockedTask != null) LockedID = Managers.InterfaceManager.LockedTask.MirilioId;
           
            // need a drawing area reference
            Rectangle DrawingAreaSO = new Rectangle((int)(SI.HorScroll * SI.HVScreenScale), (int)(SI.VertScroll * SI.HVScreenScale), ((int)(SI.HorScroll * SI.HVScreenScale) + this.DrawingArea.Width), ((int)(SI.VertScroll * SI.HVScreenScale) + this.DrawingArea.Height));
            Font fnt = new Font(CurrentViewDefinition.FontFamily, CurrentViewDefinition.FontSize * SI.HVScreenScale, CurrentViewDefinition.FontStyle);
            // Font colour is pushed into every shape on each paint, before any shape is drawn.
            _Shape_Manager.UpdateTextColourForAllShapes(CurrentViewDefinition.FontColour);
            // A new Pen is created on every paint without the previous one being disposed.
            NearCriticalPen = new Pen(CurrentViewDefinition.CriticalNearLinkColour, 5.0f);

            Area ViewArea = new Area(SI.HorScroll, SI.VertScroll, (int)(SI.HorScroll + this.DrawingArea.Width / SI.HVScreenScale), (int)(SI.VertScroll + this.DrawingArea.Height / SI.HVScreenScale));
            // Links are drawn before boxes so the boxes cover the link ends.
            DrawLinks(g,ViewArea);
           
            // The shape has to be drawn around the XY   
            p.X = 20;
            xy.X = 0;

            for (xy.X = 0;xy.X < GraphMatrix.XMax; xy.X += 1)
            {                
                // p holds world coordinates; ToScreenCoordinates applies scroll and zoom.
                p.X =xy.X * BLOCKWIDTH;
                
                for (xy.Y = 0; xy.Y < GraphMatrix.YMax; xy.Y += 1)
                {
                    if (GraphMatrix.isOccupied(xy) == true) // not all spaces in the graph are necessarily occupied
                    {       
                        p.Y = xy.Y * BLOCKHEIGHT;
                        Point DP = ToScreenCoordinates(p);
                        if (isVisible(DP, DrawingAreaSO) == true)
                        {
                            ShapeId = GraphMatrix.GetItem(xy);
                            if (ShapeId < 0) continue; // no datas                          
                            ItemToFind.MirilioId = ShapeId;
                            FindResult = _TasksData.BinarySearch(ItemToFind);
                            if (FindResult > -1)
                            {
                                ItemToRender = _TasksData[FindResult];
                                // VisibleONScreen and ScreenHotSpot are only valid during this
                                // paint, because CleanMatrixScreenPositions clears the flags at
                                // the end.
                                ItemToRender.VisibleONScreen = true;
                                ItemToRender.ScreenHotSpot = DP;
                                DrawShape(g, DP.X, DP.Y, fnt, ItemToRender, SI.HVScreenScale,SelectedID,LockedID);
                            }
                        }
                    }
                }
            }

            fnt.Dispose(); 
            
            
            // Group banners are drawn after the boxes, so they cover row content.
            if (CurrentViewDefinition.GroupHeadings_Display)DrawGroupHeadingsToScreen(g);

            //Reset the display Flags
            CleanMatrixScreenPositions();

            //draw page guides
            DrawPageGuides(g);
        }

        private void DrawGroupHeadingsToScreen(Graphics g)
        {
            if (_GroupingData == null) return;
            
            Pen Pointer = new Pen(Brushes.Black);
            Brush BackGround = new SolidBrush(CurrentViewDefinition.GroupBannerColour);
            Brush NameColour = new SolidBrush(CurrentViewDefinition.GroupFontColour);

            Font fnt = new Font(CurrentViewDefinition.GroupFontFamily, CurrentViewDefinition.GroupFontSize * SI.HVScreenScale, CurrentViewDefinition.GroupFontStyle);
           
            for (int Index = 0; Index < GraphMatrix.YMax; ++Index)
            {
                //column 0 stores the ID fo the group definition, which has to be converted back to hte negative header id to be located.
                int HeaderID = GraphMatrix.GetSpecialItem(0, Index);
                if (HeaderID < 0)
                {
                    Point Grid = new Point(0, Index * BLOCKHEIGHT);
                    Point Screen = ToScreenCoordinates(Grid);
                    GroupData Group = FindGroupDataItemById(HeaderID);
                    // The banner spans the whole visible width plus 50 px and is 75% of the block
                    // height before scaling; e.g. 50 px at scale 1 gives 37 px.
                    g.FillRectangle(BackGround, 0, Screen.Y, _DrawingArea.Width+50, (int)((float)BLOCKHEIGHT*0.75)*SI.HVScreenScale);


                    //drawing to screen needs to be offset by blockheight/2 -gridfontsize
                    int Textoffset = (int)(SI.HVScreenScale * (BLOCKHEIGHT / 2 - CurrentViewDefinition.GroupFontSize));
                    
                    if (Group != null)
                    {
                        string Name= Group.DisplayValue ;
                        switch (CurrentViewDefinition.GroupMode)
                        {
                            case PowerNetViewDefinition.TaskGroupMode.None:  break;

                            case PowerNetViewDefinition.TaskGroupMode.BySummaries:
                                {
                                    if (!CurrentViewDefinition.Grouping_Show_FullSummaryPath)
                                    {
                                        // In summary mode every group must be a SummaryData, or
                                        // this cast throws.
                                        SummaryData Summary = (SummaryData)Group;
                                        Name = Summary.SummaryName;
                                    }
                                    break;
                                }

                            case PowerNetViewDefinition.TaskGroupMode.ByCode:  Name = Group.DisplayValue; break;

                            default: break;

                        }
                        g.DrawString(Name, fnt, NameColour, 50.0f, Screen.Y + Textoffset);
                    }
                }
            }           
        }


        private void PrintGroupHeadingsToPage(Graphics g, int BorderWidth, PrinterLayoutSettings PS, Point TopLeft, Point BaseRight)
        {
            if (_GroupingData == null) return;

            Pen Pointer = new Pen(Brushes.Black);
            Brush BackGround = new SolidBrush(CurrentViewDefinition.GroupBannerColour);
            Brush NameColour = new SolidBrush(CurrentViewDefinition.GroupFontColour);

            Font fnt = new Font(CurrentViewDefinition.GroupFontFamily, CurrentViewDefinition.GroupFontSize * SI.HVPrintScale, CurrentViewDefinition.GroupFontStyle);
            int PH = PS.PaperHeight;
            int PW = PS.PaperWidth;
            
            if (PS.Landscape)
            {
                PH = PS.PaperWidth;
                PW = PS.PaperHeight;
            }

            // The loop is inclusive of BaseRight and also allows Index equal to YMax, so one past
            // the last row the screen loop reads can be requested.
            for (int Index = TopLeft.Y; Index <= BaseRight.Y; ++Index)
            {
                if (Index > GraphMatrix.YMax) break;
                //column 0 stores the ID fo the group definition, which has to be converted back to hte negative header id to be located.
                int HeaderID = GraphMatrix.GetSpecialItem(0, Index);
                if (HeaderID < 0)
                {
                    // Rows are made relative to the page's first row; in printer mode,
                    // ToScreenCoordinates then adds the print scale and border offsets.
                    Point Grid = new Point(0, (Index - TopLeft.Y) * BLOCKHEIGHT);
                    Point Screen = ToScreenCoordinates(Grid);
                    GroupData Group = FindGroupDataItemById(HeaderID);
                    g.FillRectangle(BackGround, BorderWidth, Screen.Y, PW - BorderWidth * 2, (int)((float)BLOCKHEIGHT*0.75)*SI.HVPrintScale);
                                        

                    //drawing to screen needs to be offset by blockheight/2 -gridfontsize
                    int Textoffset = (int)(SI.HVPrintScale * (BLOCKHEIGHT/2 - CurrentViewDefinition.GroupFontSize));
                    
                    if (Group != null)
                    {
                        string Name= Group.DisplayValue ;
                        switch (CurrentViewDefinition.GroupMode)
                        {
                            case PowerNetViewDefinition.TaskGroupMode.None:  break;

                            case PowerNetViewDefinition.TaskGroupMode.BySummaries:
                                {
                                    if (!CurrentViewDefinition.Grouping_Show_FullSummaryPath)
                                    {
                                        SummaryData Summary = (SummaryData)Group;
                                        Name = Summary.SummaryName;
                                    }
                                    break;
                                }

                            case PowerNetViewDefinition.TaskGroupMode.ByCode:  Name = Group.DisplayValue; break;

                            default: break;

                        }

                        g.DrawString(Name, fnt, NameColour, 50.0f, Screen.Y + Textoffset);
                    }
                }
            }           
        }

        /// <summary>
        /// used in the headers etc, works on the mirilio id and may not be the ID that displays or that you need to look up in the search collection
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private GroupData FindGroupDataItemById(int id)
        {
            // The caller passes the negative header id; it is turned positive here to match
            // GroupData.ID.
            id = id * -1;
            foreach (GroupData GD in _GroupingData)if (GD.ID== id)return GD;
            return null;
        }


        private int DrawLinks(Graphics g, Area ViewArea)
        {
            if (_LinksData != null)
            {
                if (LinkRenderer == null) LinkRenderer = new PNLinkRender();
                LinkData SelectedLink = null;
                // The selected link is looked up by id in this engine's own list so the instance
                // drawn is the one held here.
                if (Managers.InterfaceManager.SelectedLink!=null) SelectedLink=GetLinkByIDFromLocalSet(Managers.InterfaceManager.SelectedLink.MirilioLinkId);
                
                return LinkRenderer.DrawLinks(_LinksData, g, this, SelectedLink, ViewArea, SI.HVScreenScale, PNLinkRender.OutputMode.Screen, 0, 0);                
            }
            else return 0;
        }

        private LinkData GetLinkByIDFromLocalSet(int LinkId)
        {
            LinkData Target = new LinkData(); Target.MirilioLinkId = LinkId;
            // BinarySearch relies on m_LinksByIDIndex having been sorted in
            // ReclalculateLinkLayout, so this must not be called before that.
            int index = m_LinksByIDIndex.BinarySearch(Target);
            if (index > -1) return m_LinksByIDIndex[index]; else return null;
        }


        /// <summary>
        /// Sets the Screen Coordinatues(ScreenCoordinates) in the LayoutData object
        /// Iterates through the matrix and sends each item to the routine to correct the values
        /// </summary>
        private void CalculateShapeWorldCoordinates()
        {
            if (_TasksData == null) return;

            Point p = new Point(0, 0);
            Point xy = new Point(0, 0);
            TaskBaseData ItemToUpdate = null;
            TaskBaseData ItemToFind = new TaskBaseData();
            int Itemindex = -1;
            int ShapeId = -1;

            // The shape has to be drawn around the XY   
            p.X = 20;
            xy.X = 0;

            // This is the same cell-to-pixel rule as DrawGridToScreen, so the stored WorldHotSpot
            // matches what is drawn and what TaskHit tests against.
            for (xy.X = 0; xy.X < GraphMatrix.XMax; xy.X += 1)
            {
                p.X = xy.X * BLOCKWIDTH;

                for (xy.Y = 0; xy.Y < GraphMatrix.YMax; xy.Y += 1)
                {
                    if (GraphMatrix.isOccupied(xy) == true) // not all spaces in the graph are necessarily occupied
                    {
                        p.Y = xy.Y * BLOCKHEIGHT;
                        ShapeId = GraphMatrix.GetItem(xy);
                        ItemToFind.MirilioId = ShapeId;
                        Itemindex = _TasksData.BinarySearch(ItemToFind);
                        if (Itemindex > -1)
                        {
                            ItemToUpdate = _TasksData[Itemindex];
                            ItemToUpdate.WorldHotSpot = p;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Translate from the coordinate system within the map object, to the Screen coordinate
        /// </summary>
        /// <param name="WorldCoordinates"></param>
        /// <returns></returns>
        private Point ToScreenCoordinates(Point WorldCoordinates)
        {
            Point p;
           

            if (DrawMode == OutputMode.Screen)
            {
                p = new Point(WorldCoordinates.X - SI.HorScroll, WorldCoordinates.Y - SI.VertScroll);
                p.X = (int)(p.X * SI.HVScreenScale);
                p.Y = (int)(p.Y * SI.HVScreenScale);
            }
            else
            {
                p = new Point(WorldCoordinates.X, WorldCoordinates.Y);
                p.X = (int)(p.X * SI.HVPrintScale) + this.PrintOffsetX;
                p.Y = (int)(p.Y * SI.HVPrintScale) + this.PrintOffsetY;
            }
            return p;
        }

        /// <summary>
        /// Translate from World Coordinates into the screen or printer coordinate.
        /// </summary>
        /// <param name="AB"></param>
        /// <returns></returns>
        private Point WorldToScreenPoint(Point AB)
        {
            Point p = AB;

            if (DrawMode == OutputMode.Screen)
            {
                p.X = (int)((AB.X - SI.HorScroll) * SI.HVScreenScale);
                p.Y = (int)((AB.Y - SI.VertScroll) * SI.HVScreenScale);
            }
            else
            {
                // Unlike ToScreenCoordinates, printer mode here subtracts the page's world origin
                // (ScreenArea) first, so absolute world points can be passed.
                p.X = (int)((AB.X - ScreenArea.X1) * SI.HVPrintScale) + this.PrintOffsetX;
                p.Y = (int)((AB.Y - ScreenArea.Y1) * SI.HVPrintScale) + this.PrintOffsetY;
            }
           return p;
        }

        /// <summary>
        /// assumes screen a the base point, and returns the World coordinates from
        /// </summary>
        /// <param name="ScreenCoordinates"></param>
        /// <returns></returns>
        internal Point ToWorldCoordinates(Point ScreenCoordinates)
        {
            Point CoOrds = ScreenCoordinates;            
            // This is the inverse of screen mode only: divide by the zoom, then add scroll.
            // Printer mode is ignored.
            CoOrds.X = (int)(CoOrds.X / SI.HVScreenScale);
            CoOrds.Y = (int)(CoOrds.Y / SI.HVScreenScale);

            CoOrds.X += SI.HorScroll;
            CoOrds.Y += SI.VertScroll;

            return CoOrds;
        }

        internal Point ToGridCoordinates(Point WorldCoordinates)
        {
            
            // Integer division floors toward zero for positive values, but negative world
            // coordinates round toward 0 and fall into cell 0.
            Point CoOrds = new Point(WorldCoordinates.X/BLOCKWIDTH,WorldCoordinates.Y/BLOCKHEIGHT);            
            return CoOrds;
        }

        private void CleanMatrixScreenPositions()
        {
            foreach (TaskBaseData Node in _TasksData)
            {
                Node.VisibleONScreen = false;
            }
        }

        /// <summary>
        ///  If you need to put something based on the graph matrix grid onto the screen then this
        ///  is a handy helper function. It just takes the grid point and returns the screen point.
        ///  
        /// </summary>
        /// <param name="X">Grid x point</param>
        /// <param name="Y">Grid Y point</param>
        /// <returns></returns>
         internal Point GetScreenCoordsforGridPoint(int X, int Y)
        {
            return GetScreenCoordsforGridPoint(X, Y, GridPoints.TopLeft);
        }
        
        /// <summary>
        /// same as above, but the return point is offset to the point specified in codes enum
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="Face"></param>
        /// <returns></returns>
         internal Point GetScreenCoordsforGridPoint(int X, int Y, GridPoints Face)
        {
            // The result is screen-only: it always uses scroll and HVScreenScale, whatever
            // DrawMode is.
            Point World = new Point(X * BLOCKWIDTH, Y * BLOCKHEIGHT);
            World.X -= SI.HorScroll;
            World.Y -= SI.VertScroll;

            switch (Face)
            {
                case GridPoints.TopLeft: { break; }
                case GridPoints.TopCentre: { World.X += BLOCKWIDTH / 2; break; }
                // Right-side anchors stop BLOCKSEPERATION short of the next cell, at the visible
                // edge of the box.
                case GridPoints.TopRight: { World.X += BLOCKWIDTH - BLOCKSEPERATION; break; }
                case GridPoints.MiddleLeft: { World.Y += BLOCKHEIGHT / 2; break; }
                case GridPoints.MiddleCentre: { World.X += BLOCKWIDTH / 2; World.Y += BLOCKHEIGHT / 2; break; }
                case GridPoints.MiddleRight: { World.X += BLOCKWIDTH - BLOCKSEPERATION; World.Y += BLOCKHEIGHT / 2; break; }
                case GridPoints.BottomLeft: { World.Y += BLOCKHEIGHT; break; }
                case GridPoints.BottonCentre: { World.X += BLOCKWIDTH / 2; World.Y += BLOCKHEIGHT; break; }
                case GridPoints.BottomRight: { World.X += BLOCKWIDTH - BLOCKSEPERATION; World.Y += BLOCKHEIGHT; break; }
            }

            World.X = (int)(World.X * SI.HVScreenScale);
            World.Y = (int)(World.Y * SI.HVScreenScale);

            return World;
        }

        //checks to if the point specifed is visible on the display area
        private bool isVisible(Point Position, Rectangle WinArea)
        {
            bool Visible = false;
            // Margins use unscaled block sizes while the positions are scaled, so at high zoom a
            // partly visible box may be skipped.
            if ((Position.X + BLOCKWIDTH) < 0) return false;
            if (Position.X > WinArea.Right) return false;
            if ((Position.Y + BLOCKHEIGHT) <= 0) return false;
            // Height is compared against Y as a bottom edge, because WinArea's height was built as
            // a bottom value.
            if (Position.Y > WinArea.Height) return false;
            return true;
        }

        /// <summary>
        /// Requests a drawing on of a single shape
        /// </summary>
        /// <param name="g"></param>
        /// <param name="xCo">TopLeft view port x </param>
        /// <param name="yCo">TopLeft view port y</param>
        /// <param name="fontface"></param>
        /// <param name="TD"></param>
        /// <param name="Scale"></param>
        /// <param name="SelectedTaskID">Id to highlight</param>
        /// <param name="LockedTaskID">Id to add a red highlight to for the lock status</param>
        private void DrawShape(Graphics g, int xCo, int yCo, Font Fnt, TaskBaseData TD, float Scale, int SelectedTaskID, int LockedTaskID)
        {
            try
            {
                if (_Shape_Manager == null) throw(new System.Exception("Shape Manager reference not set in Render Engine."));
                NetShape Shape = _Shape_Manager.GetShapeForType(TD);                
                if (Shape == null) throw (new System.Exception("Failed to retrieve correct shape for task."));

                
                
                Shape.Draw(g, xCo, yCo, TD, Fnt, Scale);

                // In near-critical mode, near-critical boxes get the thick near-critical pen and
                // fully critical boxes get the normal critical border.
                if (CurrentViewDefinition.LinkAppearance == PowerNetViewDefinition.LinkDisplayStyle.NearCritical)
                {
                    if (  TD.Critical_Nearly == true && TD.Critical==false)
                    { 
                        Shape.DrawNearCritcalBorder(g, xCo, yCo, TD, Scale, this.NearCriticalPen);
                    }
                    else { if (TD.Critical == true) Shape.DrawCritcalBorder(g, xCo, yCo, TD, Scale); }
                }
                if (TD.Critical == true && 
                    CurrentViewDefinition.LinkAppearance == PowerNetViewDefinition.LinkDisplayStyle.Criticality) Shape.DrawCritcalBorder(g, xCo, yCo, TD, Scale);
                
                if (TD.LongestPath == true && CurrentViewDefinition.LinkAppearance == PowerNetViewDefinition.LinkDisplayStyle.LongestCriticalPath)
                    Shape.DrawCritcalBorder(g, xCo, yCo, TD, Scale);

                // The locked task is only outlined when it is not also the selected task; the
                // selected border takes its place.
                if (TD.MirilioId == LockedTaskID && CurrentViewDefinition.LinkAppearance == PowerNetViewDefinition.LinkDisplayStyle.PrceccessorSuccessorHighlight && TD.MirilioId != SelectedTaskID)
                    Shape.DrawCritcalBorder(g, xCo, yCo, TD, Scale);

                if (TD.EmphasiseFlag) Shape.DrawEmphasisBorder(g, xCo, yCo, TD, Scale);
                if (TD.MirilioId == SelectedTaskID) Shape.DrawSelectedBorder(g, xCo, yCo, TD, Scale);


                // Progress is drawn last so it sits on top of all borders.
                Shape.DrawProgress(g, xCo, yCo, TD, Scale);
            }
            catch (System.Exception ex)
            {
                Logging.Msg(Logging.MessageType.EXCEPTION, Langs.GT("UnexpectedError"), ex.Message, "DrawShape");
            }
        }

        private void DrawBox(Graphics g, int xCo, int yCo, Font Fnt, TaskBaseData TD)
        {
            //TaskID        >> block starts 20 after the task seperation >> which is about 8 from the project height
            //name          >> lable size auto measured - need to standardise
            // in this mode the shape bubble is with respect to the mirilio block bottom anchor
            try
            {
                int Width = 120;// from BLOCKWIDTH - BLOCKSEPERATION;
                int Height = 40;// from BLOCKHEIGHT - BLOCKSEPERATION;

                System.Drawing.Pen Background = new Pen(Color.Blue, 5);
                g.DrawRectangle(Background, new Rectangle(xCo, yCo, (int)(Width * SI.HVScreenScale), (int)((Height + 1) * SI.HVScreenScale)));
                System.Drawing.Brush Filler = Brushes.Beige; 
                g.FillRectangle(Filler, new Rectangle(xCo, yCo, (int)(Width * SI.HVScreenScale), (int)(Height * SI.HVScreenScale)));
                Background.Width = 1.0f;
                g.DrawLine(Background, xCo, yCo + (int)(15 * SI.HVScreenScale), xCo + Width * SI.HVScreenScale, yCo + (int)(15 * SI.HVScreenScale));
                

                Filler = Brushes.SlateGray;
                Point p = new Point(xCo, yCo);
                g.DrawString(TD.MirilioId.ToString(), Fnt, Filler, p);
                
                p.Y += Fnt.Height + 3;
                RectangleF r = new RectangleF(p.X, p.Y, (int)(Width * SI.HVScreenScale), (int)(Height * SI.HVScreenScale));
                g.DrawString(TD.BarAndTaskName, Fnt, Filler, r);
                

            }
            catch (System.Exception ex)
            {
                Logging.Msg(Logging.MessageType.EXCEPTION, Langs.GT("UnexpectedError"), ex.Message, "DrawBox");
            }

        }

        #endregion

        #region Drawing Triggers and Control
        /// <summary>
        /// Visual triggers for redrawing
        /// </summary>
        public void Redraw() //had to write my own invalid screen latch here, does not read remembered the system one...
        {            
            OnDispalyChanged(true);
        }

        public bool AutoRedraw
        {
            get { return _AutoRedraw; }
            set { _AutoRedraw = value; }
        }

        public System.Drawing.Size DrawingArea
        {
            get { return _DrawingArea; }       
        }
        public void SetDrawingArea(int Height, int Width)
        {
            _DrawingArea.Height = Height;
            _DrawingArea.Width = Width;            
        }

        /// <summary>
        /// Report the size of the grid
        /// </summary>
        /// <returns></returns>
        public System.Drawing.Point GridUnitSize()
        {
           return new Point(BLOCKWIDTH,BLOCKHEIGHT);
        }

        /// <summary>
        /// Report the size of the screen in grid units
        /// </summary>
        /// <returns></returns>
        public System.Drawing.Point PageStepsize()
        {
            // The page step keeps one block of overlap on each side; e.g. an 800 px wide view with
            // 140 px blocks at scale 1 scrolls 520 world units.
            return new Point((int)((_DrawingArea.Width - (2 * BLOCKWIDTH)) / SI.HVScreenScale), (int)((_DrawingArea.Height - (2 * BLOCKHEIGHT)) / SI.HVScreenScale));
        }

        internal List<TaskBaseData> CurrentTaskData
        {
            get { return _TasksData; }
        }

        internal List<LinkData> CurrentLinkData
        {
            get { return _LinksData; }
        }

        internal List<GroupData> CurrentGroupData
        {
            get { return _GroupingData; }
        }

        public void SetScaleForScreenSize(Size SelectionDimensions)
        {
            // The scale that fits the selection is the smaller of the two axis ratios, multiplied
            // by the current zoom, so the whole selection fits.
            float XScale = (float)(_DrawingArea.Width) / (float)(SelectionDimensions.Width);
            float YScale = (float)(_DrawingArea.Height) / (float)(SelectionDimensions.Height);

            float SelectedScale = XScale;

            if (YScale < XScale) SelectedScale = YScale;

            float Scale = SI.HVScreenScale * SelectedScale;

            int index = MaxScaleIndx;
            // Steps down to the largest preset scale not above the target; index 0 (0.1) is the
            // floor even if smaller is needed.
            while (ScaleFactorsF[index] > Scale)
            {
                --index;
                if (index <= 0)
                {
                    break;
                }
            }

            ScaleIndex = index;

        }

        #region Zoomlevel

        /// <summary>
        /// The zoom index for the screen, used by coordinate translation
        /// </summary>
        public int ScaleIndex
        {
            get { return SI.ScaleIndex; }
            set
            {
                // Out-of-range values are ignored silently rather than clamped.
                if (value < MinScaleIndx) return;
                if (value <= MaxScaleIndx)
                {
                    SI.ScaleIndex = value;
                    SI.HVScreenScale = ScaleFactorsF[ScaleIndex];
                    OnDispalyChanged(true);
                }
            }
        }
        public ViewParamaters ViewData
        {
            get { return SI; }
        }

        public int HorizontalScroll
        {
            get { return SI.HorScroll; }
            set
            {
                if (value < 0) return;
                // Scroll may go up to the full world size, so the view can scroll past the last
                // content.
                if (value > SI.WorldPageSize.Width) return;
                SI.HorScroll = value;
                OnDispalyChanged(false);
            }
        }
        public int VerticalScroll 
        {
            get { return SI.VertScroll; }
            set
            {
                if (value < 0) return;
                if (value > SI.WorldPageSize.Height) return;
                SI.VertScroll = value;
                OnDispalyChanged(false);
            }
        }

        

        #endregion



        #endregion 

        #region Zoom level data and methods
 

        //Setup the scaling

        private void BuildScaleList()
        {
            // use a function to build the scale list. This should make it possible to change from using ints, or to use shifts rather than multiplies.

            float Scale = (float) 0.1;
            
            // The scale rises geometrically by 10% per step from 0.1, then resets to exactly 1.0
            // at index 25 and is forced to 10.0 at index 50; the steps above 25 continue from 1.0,
            // so the jump into the last entry is not smooth.
            for (int Position = 0; Position <= MaxScaleIndx; Position++)
            {
                
                if (Position == EqualityScaleIndx) Scale = 1.0f;
                if (Position == MaxScaleIndx) Scale = 10.0f;
                
                ScaleFactorsF[Position] = Scale;
                Scale *= 1.1f;
            }

            // Called from the constructor, this only fires if a ScaleChanged handler is already
            // attached.
            OnDispalyChanged (true);
        }

        #endregion


        #region Printer Layering Engine

        // the render functions swap the management of the screen high and low via the screen factors
        //
        internal bool PrintPagestoObject(PrintPageEventArgs e, ref int ReqPageNumber)
        {
            try
            {
                //Main function vor printing the pages using the print Events
                PrinterLayoutSettings PS = Managers.PrntLayoutMan.Settings;

                

                switch (PS.LayoutMethod)
                {
                    case PrinterLayoutSettings.PrintLayoutOptions.OnePage:
                    // Both layouts share one path; the guides from CalculatePageGuides decide how
                    // the network is cut into pages.
                    case PrinterLayoutSettings.PrintLayoutOptions.ByNodes:
                        {
                            return PrintAsBlocksPerPage(e, this.PrintGuidesH, this.PrintGuidesV, ref ReqPageNumber);
                        }
                    case PrinterLayoutSettings.PrintLayoutOptions.ByPages:
                        {
                            throw (new NotImplementedException("PrinterLayoutSettings.PrintLayoutOptions.ByPages - not supported"));
                        }
                }
                return true;
            }
            catch (Exception Err)
            {
                Logging.Msg(Logging.MessageType.EXCEPTION, Langs.GT("UnexpectedError"), Err.Message, "RenderEngine-PrintPagestoObject");
                return false;
            }
            finally
            {
                //swap render output back to screen
                this.DrawMode = OutputMode.Screen;
            }
        }
        private bool PrintAsBlocksPerPage(PrintPageEventArgs e, List<PrintPageLayoutGuide> PrintGuidesHorizontal, List<PrintPageLayoutGuide> PrintGuidesVertical, ref int ReqPageNumber)
        {
            //to keep things simple and just reuse the drawing methods i suggest we render the nodes as we go on the shape level rather than tring to preprocess it.
            //of course it will mean more scanning throug the grid, but i think it will work.

            //In the process of implementing the solution, we are going to use the tricks around the viewport area to get the requierd effect.
            //1 chage the viewport size to the required page size.
            //2 change the viewport position to the start of the state with n nodes
            //3 Call the render methods to do theit normal stuff on the screen.

            //The main loop itterates over all possible grid points in the grid.
            //It will check if we are to print and after each itteration it will check to see if srceem is full
                //The allowable viewport scaled to print size is defined by the following.
                //The node plus task box is referred to as a block
                //Paper width in pixels = XPixels
                //Node block is a + spacers in pixels = BlockPxels
                //Nodes on page is XPixels / BlockPxels
                
                Graphics g = e.Graphics;
                PrinterLayoutSettings PS=Managers.PrntLayoutMan.Settings;
                int PH = PS.PaperHeight;
                int PW = PS.PaperWidth;
                if  (PS.Landscape)
                {                    
                    PH = PS.PaperWidth;
                    PW = PS.PaperHeight;
                }

            try
            {
                int LogicalPageNumber = 0;
                Point PageStart = new Point(0, 0);
                Point PageEnd = new Point(0, 0);

                // These override the field defaults on every printed page: a 40 px side border,
                // and 120 px top, or 80 px when a border is shown.
                PrintBorderStandard = 40;
                PrintBorderTop = 120;
                if (PS.ShowBorder==true)
                {
                    PrintBorderTop = 80; //there are 2 borders, 1 and 3 deep
                }

                //we need a brush of the standard background colour to fill the area IF the background colour is different to the page colour.
                Brush BGBrush = new SolidBrush(CurrentViewDefinition.BackGroundColour);

                // Guide lists hold page boundaries, so N guides give N-1 pages per axis; pages are
                // numbered row by row from 1.
                for (int Y = 0; Y < PrintGuidesHorizontal.Count - 1; Y++)
                {
                    PrintPageLayoutGuide YItem = PrintGuidesHorizontal[Y];
                    PageStart.X = 0;
                    PageStart.Y = YItem.LineStart.Y;                    
                    
                    for (int X = 0; X < PrintGuidesVertical.Count - 1; X++)
                    {
                        PrintPageLayoutGuide XItem = PrintGuidesVertical[X];
                        LogicalPageNumber += 1;

                        PageStart.X = XItem.LineStart.X;
                        PageEnd.X = PageStart.X + XItem.Grids;
                        

                        PageEnd.Y = PageStart.Y + YItem.Grids;
                        // if this is the selected page, redaw the canvas using the print procedures
                        //and examine all nodes between the define print range 
                        
                        if (LogicalPageNumber == ReqPageNumber)
                        {
                            SI.HVPrintScale = ScaleToUsePage();
                            
                            // ScreenArea is the page's world rectangle; e.g. columns 0-5 of 140 px
                            // blocks give X from 0 to 700.
                            ScreenArea = new Area((int)((float)PageStart.X * (float)BLOCKWIDTH), (int)((float)PageStart.Y * (float)BLOCKHEIGHT), (int)((float)PageEnd.X * (float)BLOCKWIDTH), (int)((float)PageEnd.Y * (float)BLOCKHEIGHT));
                            
                            this.DrawMode = OutputMode.Printer; // opt to work in the same way as screen mode. This change results in the values of scale and offset effecting the print rather than screen post regsitrations

                            PrintOffsetX = PrintBorderStandard;
                            PrintOffsetY = PrintBorderTop;

                            // The bottom of the drawn page area is found by mapping the page's
                            // world bottom edge through the print transform.
                            int BottomMarginHeight = WorldToScreenPoint(new Point(0, ScreenArea.Y2)).Y - PrintBorderTop;
                            Rectangle MainDisplayArea = new Rectangle(new Point(PrintBorderStandard, PrintBorderTop), new Size(PW - 2 * PrintBorderStandard, BottomMarginHeight));

                            g.FillRectangle(BGBrush, MainDisplayArea);
                            
                            // Page ends become inclusive for the grid loops, which use <=.
                            if (PageEnd.X > 0) PageEnd.X -= 1;//Brings back to the included area
                            if (PageEnd.Y > 0) PageEnd.Y -= 1;

                           if (PrintLinkRenderer == null) PrintLinkRenderer = new PNLinkRender();

                           int LinkCount = PrintLinkRenderer.DrawLinks(_LinksData, g, this, null, this.ScreenArea, SI.HVPrintScale, PNLinkRender.OutputMode.Printer, PrintBorderStandard, PrintBorderTop);
                                
                            int NodeCount = PrintGridAreaToPage(g, PageStart, PageEnd, PrintBorderStandard, PrintBorderTop, OutputMode.Printer);
                            
                            if (PS.SkipBlankPages == true && NodeCount == 0 && LinkCount == 0)
                            {
                                //skip blank page                                
                                ReqPageNumber += 1;
                                continue;
                            }

                            WritePagenumber(g, LogicalPageNumber.ToString());

                            if (CurrentViewDefinition.GroupHeadings_Display)PrintGroupHeadingsToPage(g, PrintBorderStandard, PS, PageStart, PageEnd);

                            
                            this.DrawPrintBorder(g, PrintBorderStandard, PrintBorderTop, ScreenArea, PS, MainDisplayArea);
                            this.DisplayBorderImage(g, PS, PrintBorderStandard, PrintBorderTop);
                            // Returning false tells the caller there are no more pages, which
                            // happens when this page is the last guide cell.
                            if (Y == PrintGuidesHorizontal.Count - 2 && X == PrintGuidesVertical.Count - 2) return false; // at the end of the printable area, so return false to signal that hte print ends

                            return true;
                        } 
                    }
                }

                return false;
            }
            catch (Exception Err)
            {
                Logging.Msg(Logging.MessageType.EXCEPTION, Langs.GT("UnexpectedError"), Err.Message, "RenderEngine-PrintAsBlocksPerPage");
                return false;
            }
        }


        /// <summary>
        /// Adds the print border rectangle
        /// </summary>
        /// <param name="g"></param>
        /// <param name="StdBorder">left and right border in printer pixels</param>
        /// <param name="TopBorder">top border in printer pixels</param>
        /// <param name="WorldViewWindow">the draw area in world pixels</param>
        /// <param name="PS">The PrinterLayoutSettings</param>
        private void DrawPrintBorder(Graphics g, int StdBorder, int TopBorder,Area WorldViewWindow, PrinterLayoutSettings PS, Rectangle MainDisplayArea)
        {
            if (PS.ShowBorder == false) return;
            Pen pBorder = Pens.DarkGray;
            g.DrawRectangle(pBorder, MainDisplayArea);

            int PH = PS.PaperHeight;
            int PW = PS.PaperWidth;
            if (PS.Landscape)
            {
                PH = PS.PaperWidth;
                PW = PS.PaperHeight;
            }

            
            Point TL = WorldToScreenPoint(new Point(this.ScreenArea.X1, this.ScreenArea.Y1));
            Point BR = WorldToScreenPoint(new Point(ScreenArea.X2, ScreenArea.Y2));
            //convert world coords to screen coords
            g.DrawRectangle(pBorder, TL.X, BR.Y, PW - (StdBorder * 2), PH - (BR.Y + StdBorder));

            // print the lable text
            string Dataareanote = Langs.GT("PrinterNotesAreaCaption");
            Font Fnt = new Font(CurrentViewDefinition.FontFamily, 10.0f, CurrentViewDefinition.FontStyle);
            SizeF Size = g.MeasureString(Dataareanote, Fnt);
            
            g.DrawString(Dataareanote, Fnt, Brushes.DarkGray, new Point(TL.X + 3, BR.Y + 3));

            RectangleF LOT = new RectangleF(new Point(TL.X + 3, BR.Y + (int)Size.Height + 6), new Size(PW - (StdBorder * 2), PH - (BR.Y + (int)Size.Height + 6)));
            
            g.DrawString(PS.SessionNotes, Fnt, Brushes.DarkGray, LOT);
    
            //print title at 10 
            Font TFnt = new Font(CurrentViewDefinition.FontFamily, 26.0f, CurrentViewDefinition.FontStyle);
            
            // The title is drawn at y 10 and the programme lines at y 50; the constants are reused
            // here only as pixel positions.
            Point DL = AlignTextCentral(PW, PS.ProjectTitle, TFnt, g, BLOCKSEPERATION);
            g.DrawString(PS.ProjectTitle, TFnt, Brushes.DarkGray, DL);
            
            TFnt = new Font(CurrentViewDefinition.FontFamily, 12.0f, CurrentViewDefinition.FontStyle);
            DL = AlignTextCentral(PW, PS.ProgrammeTitle, TFnt, g, MaxScaleIndx);
            g.DrawString(PS.ProgrammeTitle, TFnt, Brushes.DarkGray, DL);

            DL = AlignTextRight(PW - StdBorder, PS.ProgrammeNo, TFnt, g, MaxScaleIndx);
            g.DrawString(PS.ProgrammeNo, TFnt, Brushes.DarkGray, DL);

        }

        #region PrintPageDraw functions
        /// <summary>
        /// Returns the point at which the text is drawn centred across the page width
        /// </summary>
        /// <param name="PageWidth">page width in pixels at source resolution</param>
        /// <param name="Text"></param>
        /// <param name="Fnt"></param>
        /// <param name="g"></param>
        /// <param name="YPos"></param>
        /// <returns></returns>
        private Point AlignTextCentral(int PageWidth, string Text, Font Fnt, Graphics g, int YPos)
        {
            SizeF Area = g.MeasureString(Text, Fnt);
            Point Align = new Point(PageWidth / 2 - (int)Area.Width / 2, YPos);
            return Align;
        }

        private Point AlignTextRight(int PageWidth, string Text, Font Fnt, Graphics g, int YPos)
        {
            SizeF Area = g.MeasureString(Text, Fnt);
            Point Align = new Point(PageWidth-(int)Area.Width, YPos);
            return Align;
        }

        private void WritePagesNumbersToCenterofGrid(Graphics g, List<PrintPageLayoutGuide> PrintGuidesHorizontal, List<PrintPageLayoutGuide> PrintGuidesVertical)
        {
            int LogicalPageNumber = 0;
            Point Start = new Point(0, 0);
            Point End = new Point(0, 0);

            
            
            Rectangle DrawingAreaSO = new Rectangle((int)(SI.HorScroll * SI.HVScreenScale), (int)(SI.VertScroll * SI.HVScreenScale), ((int)(SI.HorScroll * SI.HVScreenScale) + this.DrawingArea.Width), ((int)(SI.VertScroll * SI.HVScreenScale) + this.DrawingArea.Height));            
            
            for (int Y = 0; Y < PrintGuidesHorizontal.Count - 1; Y++)
            {
                PrintPageLayoutGuide YItem = PrintGuidesHorizontal[Y];
                Start.X = 0;
                Start.Y = YItem.LineStart.Y;
                
                for (int X = 0; X < PrintGuidesVertical.Count - 1; X++)
                {
                    PrintPageLayoutGuide XItem = PrintGuidesVertical[X];
                    LogicalPageNumber += 1;

                    //Find center                    
                    Start.X = XItem.LineStart.X;
                    End.X = Start.X + XItem.Grids - 1;
                    End.Y = Start.Y + YItem.Grids-1;

                    //calulate size of rect area, apply 130:50 ratio pre screen hv scale
                    int BlockWidth = (End.X - Start.X) * BLOCKWIDTH;
                    if (BlockWidth > 500) BlockWidth = 500;
                    // The centre is an integer division before the float conversion, so a width of
                    // 3 cells gives 1, not 1.5.
                    float XCenter = (End.X - Start.X) / 2;
                    if (XCenter == 0) XCenter = 0.4f; //offset so the text area starts slightly lower down the grid
                    float RealScreenX=(Start.X+ XCenter)*BLOCKWIDTH;
                    RealScreenX-=SI.HorScroll;
                    RealScreenX *= SI.HVScreenScale;


                    int BlockHeight = (End.Y - Start.Y) * BLOCKHEIGHT;
                    if (BlockHeight > 100) BlockHeight = 100;
                    float YCenter = (End.Y - Start.Y) / 2.0f;
                    if (YCenter == 0) YCenter = 0.4f; //offset so the text area starts slightly lower down the grid
                    float RealScreenY = (Start.Y + YCenter) * BLOCKHEIGHT;
                    RealScreenY -= SI.VertScroll;
                    RealScreenY *= SI.HVScreenScale;

                    //shape size is 0-100,0-10
                    if (!isVisible(new Point((int)RealScreenX, (int)RealScreenY), DrawingAreaSO)) continue;                    
                    
                    //grid areas are x*500, Y*100, the screen rectangle align to the printable gridareas                    
                    Rectangle PrintArea = new Rectangle((int)RealScreenX,(int)RealScreenY, (int)(BlockWidth*SI.HVScreenScale), (int)(BlockHeight * SI.HVScreenScale));

                    //50 is therefotre the character width at the above scale.
                    float WidthScale = (float)BlockWidth / 500.0f;
                    // The font grows with block width up to 500 px, e.g. 250 px gives 30 pt;
                    // anything below 10 becomes 12.
                    float FontSize = 60.0f * WidthScale;

                    if (FontSize < 10.0f) FontSize = 12.0f;

                    g.DrawString(Langs.GT("Page_ci") + " " + LogicalPageNumber.ToString(), new Font(CurrentViewDefinition.FontFamily, FontSize * SI.HVScreenScale, CurrentViewDefinition.FontStyle), Brushes.Black, PrintArea);
                }
            }
        }

        /// <summary>
        /// Writes the page number into the buttom right corner of the view area. Coorinates are in printer space, as this is currently the only place it can be used
        /// </summary>
        /// <param name="g"></param>
        /// <param name="PageNo"></param>
        private void WritePagenumber(Graphics g, string PageNo)
        {
            PrinterLayoutSettings PS = Managers.PrntLayoutMan.Settings;
            int PH = PS.PaperHeight;
            int PW = PS.PaperWidth;
            if (PS.Landscape)
            {
                PH = PS.PaperWidth;
                PW = PS.PaperHeight;
            }

            Font Fnt = new Font(CurrentViewDefinition.FontFamily, 15.0f, CurrentViewDefinition.FontStyle);
            string Pno = Langs.GT("Page_ci") + " " + PageNo ;
            SizeF Area = g.MeasureString(Pno, Fnt);
            // The page number sits at the bottom right, inside the standard border and 2 px above
            // it.
            Point Align = new Point(PW - (int)Area.Width - this.PrintBorderStandard, PH - this.PrintBorderStandard - (int)Area.Height - 2);
            g.DrawString(Pno, Fnt, Brushes.DarkGray, Align);
        }


        /// <summary>
        /// Takes a description of an area of the gridmatrixl and draws it to the graphics canvas
        /// </summary>
        /// <param name="TopLeft">Grid start</param>
        /// <param name="BottomRight">Grid end</param>
        private int PrintGridAreaToPage(Graphics g, Point TopLeft, Point BottomRight, int XRenderOffset=0, int YRenderOffset=0, OutputMode OPMode=OutputMode.Screen)
        {           
           
            this.DrawMode = OPMode;
            this.PrintOffsetX = XRenderOffset;
            this.PrintOffsetY = YRenderOffset;
            
            int XItr = 0;            
            int Row = 0;
            int CountNodesPrinted = 0;
            
            //We need to work in world coordinates to access the matrix properly!            
            Point ScreenPoint=new Point(0,0);
            Point ShapePoint = new Point(0, 0);
            int ShapeId = 0;
            TaskBaseData ItemToRender = null;
            TaskBaseData ItemToFind = new TaskBaseData();
            int FindResult = -1;

            NearCriticalPen = new Pen(CurrentViewDefinition.CriticalNearLinkColour, 5.0f);

            Font fnt = new Font(CurrentViewDefinition.FontFamily, CurrentViewDefinition.FontSize * SI.HVPrintScale, CurrentViewDefinition.FontStyle);
 
            for (int Y = TopLeft.Y; Y <= BottomRight.Y; Y++)
            {
                XItr = 0;
                
                // Shapes are positioned relative to the page (Row and XItr restart at 0), matching
                // ToScreenCoordinates' printer mode.
                ShapePoint.Y = Row * BLOCKHEIGHT;                
                for (int X = TopLeft.X; X <= BottomRight.X; X++)
                {
                    ShapePoint.X = XItr * BLOCKWIDTH;
                    ScreenPoint = this.ToScreenCoordinates(ShapePoint);


                    //debug breakout - falure is that Y < height but X > width, so we have 19 wide but 20 high get the picture?
                    if (X > GraphMatrix.XMax) continue;
                    if (Y > GraphMatrix.YMax) break;

                    if (GraphMatrix.isOccupied(X, Y) == true) // not all spaces in the graph are necessarily occupied
                    {
                        // Counted even if the task is missing from _TasksData, so a page is not
                        // treated as blank in that case.
                        CountNodesPrinted += 1;
                        ShapeId = GraphMatrix.GetItem(X, Y);
                        ItemToFind.MirilioId = ShapeId;
                        FindResult = _TasksData.BinarySearch(ItemToFind);
                        if (FindResult > -1)
                        {
                            ItemToRender = _TasksData[FindResult];
                            // -1 for selected and locked means no selection or lock highlight on
                            // paper.
                            DrawShape(g, ScreenPoint.X, ScreenPoint.Y, fnt, ItemToRender, SI.HVPrintScale,-1,-1);
                        }
                    }
                    XItr += 1;
                }
                Row += 1;
            }

            fnt.Dispose();
            return CountNodesPrinted;
        }
        #endregion

        #region Layout Caclculations
        private float ScaleToUsePage()
        {
            float Scale =1.0f;

            PrinterLayoutSettings PS = Managers.PrntLayoutMan.Settings;
            int PW = PS.PaperWidth;
            if (PS.PaperHeight > PS.PaperWidth) PW = PS.PaperHeight;
            int BW = BLOCKWIDTH;
            if (BLOCKHEIGHT > BLOCKWIDTH) BW = BLOCKHEIGHT;
            //equal nodes per page and may be portrait as well
            if (PS.Landscape == false)
            {
                int BlocksWidth = this.RequiredNodesperPage * BW;
                // Portrait fits RequiredNodesperPage blocks into paper width minus side borders,
                // e.g. (2480-80)/(10*140) = 1.71.
                Scale = (float)(PS.PaperWidth- (2 * PrintBorderStandard)) / (float)(BlocksWidth);
            }
            else
            {
                int BlocksWidth = this.RequiredNodesperPage * BW;
                if (Managers.PrntLayoutMan.Settings.ShowBorder==true)
                {
                    // Landscape uses the paper height as the printed width, less 100 px with a
                    // border or 40 px without.
                    Scale = (float)(PS.PaperHeight - 100) / (float)(BlocksWidth);
                }
                else
                {
                    Scale = (float)(PS.PaperHeight - 40) / (float)(BlocksWidth);
                }
            }
            return Scale;
        }

        /// <summary>
        /// Part of the on page print guide display, it calculate the page guides if they are absent
        /// </summary>
        internal void AssertPageGuides()
        {
            if (PrintGuidesH.Count==0 || PrintGuidesV.Count==0)
            {
                float Calcrox;
                int Pagesrows;
                CalculatePageGuides(out Calcrox,out Pagesrows);
            }
        }

        internal void CalculatePageGuides(out float CalculatedFontSize, out int PageCount)
        {
            CalculatedFontSize = -1;
            PageCount = 0;

            if (Managers.PrntLayoutMan == null) return;
            PrinterLayoutSettings PLS = Managers.PrntLayoutMan.Settings;
            if (PLS == null) return;
            // Guides are only built while print preview is active; otherwise the lists are left as
            // they are.
            if (PLS.InPreviewMode == false) return;
            if (GraphMatrix == null) return;


            PrintGuidesH.Clear();
            PrintGuidesV.Clear();

            if (PLS.PaperHeight <= 0 || PLS.PaperWidth <= 0) return;


            int PH = PLS.PaperHeight;
            int PW = PLS.PaperWidth;

            int PageSize = 0;
            int PrintSize = 0;


            // The ratio is taken before the zero check below, which can no longer trigger because
            // non-positive sizes returned above.
            float PageRatio = (float)PH / (float)PW;
            if (PH == 0 || PW == 0) return;

            if (PLS.Landscape == true)
            {
                PageSize = PW;
                PrintSize = PH;
            }
            else
            {
                PageSize = PH;
                PrintSize = PW;
            }

            //Determine the grid usage

            int GridHPerPage = PageSize / BLOCKHEIGHT;
            int GridWPerPage = PrintSize / BLOCKWIDTH;

            // PagesRows, PageCols, PageWidth and PageHeight are not used below; paging is decided
            // by the scaled values later.
            int PagesRows = GraphMatrix.YMaxUsed / GridHPerPage + 1;
            int PageCols = GraphMatrix.XMaxUsed / GridWPerPage + 1;

            int PageWidth = BLOCKWIDTH * GraphMatrix.XMaxUsed;
            int PageHeight = BLOCKHEIGHT * GraphMatrix.YMaxUsed;
            //Note, the value rendered on the basis of the blockdata!
            this.RequiredNodesperPage = PLS.NumberofNodes;

            //now if the print options are try to meet the range of the choices make calulations tofind the finest suitable split

            float ReqScale=1.0f;



            if (PLS.LayoutMethod== PrinterLayoutSettings.PrintLayoutOptions.OnePage)
            {
                this.RequiredNodesperPage = GraphMatrix.XMaxUsed ;

                
                //doing the cheat method here

                ReqScale = (float)GridWPerPage / (float)RequiredNodesperPage;
                // The row count is estimated with the current print scale before nodes-per-page is
                // adjusted.
                int PagetypeRowsRequired = (int)(PageSize / (BLOCKHEIGHT * SI.HVPrintScale));
                PagetypeRowsRequired = (int)(PagetypeRowsRequired / PageRatio) ;
                if (PagetypeRowsRequired > GraphMatrix.YMaxUsed) PagetypeRowsRequired = GraphMatrix.YMaxUsed-1; // -1 due to the rysletandling later
                
                // One-page mode keeps widening the column count, shrinking the scale, until the
                // rows a page can hold exceed the used rows; the +1 after the loop adds one more
                // column of margin.
                while (PagetypeRowsRequired <= GraphMatrix.YMaxUsed)
                {
                    RequiredNodesperPage += 1;
                    ReqScale = (float)GridWPerPage / (float)RequiredNodesperPage;
                    PagetypeRowsRequired = (int)(PageSize / (BLOCKHEIGHT * ReqScale))+1;
                    PagetypeRowsRequired = (int)(PagetypeRowsRequired / PageRatio);
                }
                RequiredNodesperPage += 1;

            }
            
            switch (PLS.LayoutMethod)
            {
                case PrinterLayoutSettings.PrintLayoutOptions.OnePage:
                case PrinterLayoutSettings.PrintLayoutOptions.ByNodes:
                    {
                        //The called layout grid definition has to be adjusted due to the scaling, our target scale is relmated to the pagesize
                        
                        ReqScale = (float)GridWPerPage / (float)RequiredNodesperPage;
                        this.SI.HVPrintScale = ReqScale;
                        // A zero scale would make the division below divide by zero, so it falls
                        // back to 1.
                        if (SI.HVPrintScale == 0) this.SI.HVPrintScale = 1.0f;
                        
                        int CustomPagesCols = 0;
                        int CustomPagesRows = 0;

                        // Rows per page at the print scale, divided by the page aspect ratio; if
                        // this rounds to 0 no guides are made.
                        int ScaledGridHPerPage = (int)(PageSize / (BLOCKHEIGHT * SI.HVPrintScale))+1;
                        ScaledGridHPerPage = (int)(ScaledGridHPerPage / PageRatio);
                        if (ScaledGridHPerPage == 0)
                        {
                            return;
                        }
                        
                        int ScaledYPageNumber = GraphMatrix.YMaxUsed / ScaledGridHPerPage;
                        if (ScaledYPageNumber == 0) ScaledYPageNumber = 1;

                        // Row and column extents round up to whole pages; columns allow for
                        // XMaxUsed itself by comparing with XMaxUsed + 1.
                        ScaledYPageNumber *= ScaledGridHPerPage;
                        if (ScaledYPageNumber < GraphMatrix.YMaxUsed) ScaledYPageNumber += ScaledGridHPerPage;

                        int ScaledXPageNumber = GraphMatrix.XMaxUsed / RequiredNodesperPage;
                        if (ScaledXPageNumber == 0) ScaledXPageNumber = 1;
                        ScaledXPageNumber *= RequiredNodesperPage;
                        if (ScaledXPageNumber < GraphMatrix.XMaxUsed + 1) ScaledXPageNumber += RequiredNodesperPage;
                        
                        //the limits may have changed at render time, so might need further investigation

                        while (CustomPagesCols <= ScaledXPageNumber)
                        {
                            PrintGuidesV.Add(new PrintPageLayoutGuide(CustomPagesCols, 0, CustomPagesCols, ScaledYPageNumber, this.RequiredNodesperPage));
                            CustomPagesCols += RequiredNodesperPage;
                        }

                        // The horizontal guides end at the last vertical guide, so they do not run
                        // one page width too far.
                        CustomPagesCols -= RequiredNodesperPage;//this means you always loop around the last one slightly early and that the number of horizontal levels is 1 greater. 

                        while (CustomPagesRows <= ScaledYPageNumber)
                        {
                            PrintGuidesH.Add(new PrintPageLayoutGuide(0, CustomPagesRows, CustomPagesCols, CustomPagesRows, ScaledGridHPerPage));
                            CustomPagesRows += ScaledGridHPerPage;
                        }
                        break;
                    }

                case PrinterLayoutSettings.PrintLayoutOptions.ByPages:
                    {
                        throw (new NotImplementedException("print by number of pages was removed as a feature"));
                    }
            }

            // Guides are boundaries, so pages are (H-1)*(V-1); a result of 0 is reported as 1.
            PageCount = (PrintGuidesH.Count-1) * (PrintGuidesV.Count - 1);
            if (PageCount == 0) PageCount = 1;
            if (CurrentViewDefinition == null) CurrentViewDefinition = Managers.ViewManager.GetCurrentViewDefinition();
            CalculatedFontSize = ((float)CurrentViewDefinition.FontSize * this.SI.HVPrintScale);

        }



        #endregion





        /// <summary>
        /// Places the logo into the print page margin if selected and the image is available
        /// </summary>
        /// <param name="g"></param>
        /// <param name="PS"></param>
        /// <param name="PrintBorderStandard"></param>
        /// <param name="PrintBorderTop"></param>
        private void DisplayBorderImage(Graphics g, PrinterLayoutSettings PS, int PrintBorderStandard, int PrintBorderTop)
        {
            if (!PS.ShowLogo) return;
            // A reference comparison with string.Empty; a null path passes this check and is
            // rejected by File.Exists.
            if (PS.LogoPath == string.Empty) return;
            // The logo is cached and only reloaded when the path changes; the previous bitmap is
            // not disposed.
            if (BorderLogo == null || LoadedBorderLogoPath != PS.LogoPath)
            {
                if (!File.Exists(PS.LogoPath)) return;
                try
                {
                    BorderLogo = new Bitmap(PS.LogoPath);
                    LoadedBorderLogoPath = PS.LogoPath;
                }
                catch
                {
                    return;
                }
            }
            //cut to 20px* print scale from the print boerder top
            int DrawingHeight = PrintBorderTop - 20;

            float ImageScale = 1.0f;
            if (BorderLogo.Height > DrawingHeight)
            {
                //its too tall so cut it 
                ImageScale = (float)DrawingHeight/(float)BorderLogo.Height;
                
            }

            int NewHeight = (int)((float)BorderLogo.Height * ImageScale);
            int NewWidth = (int)((float)BorderLogo.Width * ImageScale);
            g.DrawImage(BorderLogo, new Rectangle(PrintBorderStandard, 18, NewWidth, NewHeight));
            
        }


        internal void ClearGuides()
        {
            PrintGuidesH.Clear();
            PrintGuidesV.Clear();
        }

        private void DrawPageGuides(Graphics g)
        {
            if (Managers.PrntLayoutMan == null) return;
            PrinterLayoutSettings PS = Managers.PrntLayoutMan.Settings;
            if (PS == null) return;
            if (PS.InPreviewMode == false) return;
            if (PS.ShowGuides == false) return;


            if (PrintGuidesH.Count == 0) return; //no data !, cancel draw

            
            // Guides are drawn on screen as dashed 5 px lines at page boundaries, in screen
            // coordinates.
            Pen PageBreak = new Pen(Color.CadetBlue,5);
            PageBreak.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

            switch (PS.LayoutMethod)
            {
                case PrinterLayoutSettings.PrintLayoutOptions.OnePage:
                case PrinterLayoutSettings.PrintLayoutOptions.ByNodes:
                    {
                        foreach (PrintPageLayoutGuide H in PrintGuidesH)
                        {
                            Point Start = this.GetScreenCoordsforGridPoint(H.LineStart.X, H.LineStart.Y);
                            Point End = this.GetScreenCoordsforGridPoint(H.LineEnd.X, H.LineEnd.Y);
                            g.DrawLine(PageBreak, Start, End);

                        }

                        foreach (PrintPageLayoutGuide V in PrintGuidesV)
                        {
                            Point Start = this.GetScreenCoordsforGridPoint(V.LineStart.X, V.LineStart.Y);
                            Point End = this.GetScreenCoordsforGridPoint(V.LineEnd.X, V.LineEnd.Y);
                            g.DrawLine(PageBreak, Start, End);

                        }

                        WritePagesNumbersToCenterofGrid(g, PrintGuidesH, PrintGuidesV);
                        break;
                    }

            }
            PageBreak.Dispose();
        }

        
        #endregion



        #region Anylisis Data Managment

        /// <summary>
        /// Function recalculates the grouping data when the Grouping mode is changed via the user interface
        /// </summary>
        internal void RecalcGroupingDataByMode()
        {
            // The layout manager is replaced according to the group mode; the new grid is then
            // registered and the mini map rebuilt.
            Managers.LayoutManager = null;
            _GroupingData = null;
            _GroupingData = new List<GroupData>();
            AddGroupingDataByMode(_TasksData,_LinksData, _GroupingData);

            this.SetWorldData(Managers.LayoutManager.GetGrid(), _TasksData, _LinksData, _GroupingData, false); //data is updated, world data is re-registered
            System.Drawing.Image ThumbNail = Managers.RenderEngine.DrawThumbnail(); //renders the new grid onto the mini map
            Managers.InterfaceManager.setMiniMapBackground(ThumbNail); //ajust the manager map accordingly

            Redraw();

        }


        internal void AddGroupingDataByMode(List<TaskBaseData> TD, List<LinkData> LD, List<GroupData> GD)
        {
            switch (Managers.ViewManager.GetCurrentViewDefinition().GroupMode)
            {
                // Only the three listed group modes create a layout manager; any other mode leaves
                // LayoutManager null and GetGrid fails in the caller.
                case PowerNetViewDefinition.TaskGroupMode.None: Managers.LayoutManager = new PNetLayoutEngine_PrecedenceBased(TD, LD); break;
                                                               
                case PowerNetViewDefinition.TaskGroupMode.BySummaries: Managers.LayoutManager = new PNetLayoutEngine_PrecedenceBasedWithSummaryBanding(TD, LD, GD); break;
                                                               
                case PowerNetViewDefinition.TaskGroupMode.ByCode: Managers.LayoutManager = new PNetLayoutEngine_CodeBasedSummaryBanding(TD, LD, GD); break;
                                                                                                        
            }            
        }
        #endregion

        public enum OutputMode
        {
            Screen = 0,
            Printer = 1
        }
        public delegate void ScaleChangeDelegate(object Caller, ViewParamaters e);
    }
}
