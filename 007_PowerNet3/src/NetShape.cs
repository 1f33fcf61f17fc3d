/*
 * Renders one node shape from lists of drawing commands, such as an outline, a critical border, a
 * hit-test border and progress or completion marks, plus text zones that are filled from a task's
 * data slots. Each public draw method scales the shape's own offset by Scale, adds it to the
 * caller's origin, and passes one command list to DrawShapes. DrawShapes scales each rectangle or
 * line and widens the pen for the duration of that command. Draw also lays the task's displayable
 * data slots into the text zones in order. HitTest draws the hit-test border once into a white
 * bitmap and then answers by reading the colour of a pixel. DrawingCommand pairs a command id with
 * a positional parameter list, where index 0 is read as the pen, or as the brush for fills.
 */
using System;
using System.Collections.Generic;
using Teamplan;
using System.Drawing;



namespace PowerNet3
{
    internal class NetShape
    {
        #region Private Variables
        private string _Name = "";
        private string _SetName = "";
        /// <summary>
        /// Defaults to -1 until an order is assigned through the Order property.
        /// </summary>
        private Int32 _Order = -1;
        private int _ShapeHeight = 0;
        private int _ShapeWidth = 0;
        /// <summary>
        /// Built on the first HitTest call and kept afterwards; nothing in this class clears it, so
        /// it keeps the size and border it had when it was first drawn.
        /// </summary>
        private Bitmap _hitZone = null;
        /// <summary>
        /// Brush used for every string Draw writes; the TextColour setter replaces it.
        /// </summary>
        private Brush _textBrush = Brushes.SlateGray;


        /// <summary>
        /// Rectangles in unscaled shape coordinates; the Nth zone receives the Nth data slot that
        /// survives the skipping rules in Draw.
        /// </summary>
        internal List<Rectangle> TextZones = new List<Rectangle>();
        internal List<DrawingCommand> DrawCommands = new List<DrawingCommand>();
        /// <summary>
        /// Shared by the critical, near-critical, selected and emphasis border methods, which
        /// differ only in the override pen they pass.
        /// </summary>
        internal List<DrawingCommand> CritcalBorder = new List<DrawingCommand>();
        /// <summary>
        /// Drawn only into the hit-test bitmap, where any pixel it turns non-white counts as a hit.
        /// </summary>
        internal List<DrawingCommand> HitTestBorder = new List<DrawingCommand>();
        /// <summary>
        /// Drawn by DrawProgress only when the task state is in progress; CompletedMarkings is used
        /// only for the completed state.
        /// </summary>
        internal List<DrawingCommand> ProgressedMarking = new List<DrawingCommand>();
        internal List<DrawingCommand> CompletedMarkings = new List<DrawingCommand>();
        /// <summary>
        /// Taken from the current view on the first Draw call and kept; its image size caps how
        /// large Image slots are drawn.
        /// </summary>
        private DisplayImageCollection ViewImageCollection = null;
        /// <summary>
        /// One StringFormat shared by all text slots; Draw rewrites its FormatFlags before each
        /// Text slot is drawn.
        /// </summary>
        private StringFormat GSF = null;
        #endregion

        /// <summary>
        /// Offsets are in unscaled units and are multiplied by Scale before they are added to the
        /// origin; for example, Xoffset 10 at Scale 1.5 shifts the shape 15 pixels.
        /// </summary>
        internal int Xoffset { get; set; }
        internal int Yoffset { get; set; }



        #region Construction Routines
        /// <summary>
        /// Default constructor
        /// </summary>
        public NetShape()
        {
            GSF = SetGlobalStringFormat();
        }

        ~NetShape()
        {
            TextZones.Clear();
            DrawCommands.Clear();
        }
        #endregion



        #region Properties

        /// <summary>
        /// Write-only; the new brush affects all later text drawn by Draw.
        /// </summary>
        public SolidBrush TextColour { set { _textBrush = value; } }

        #endregion


        #region Shape Auxillary Functions

        


        /// <summary>
        /// LocalCoordinates are relative to the shape's bounding box and must fall in
        /// 0..ShapeWidth-1 and 0..ShapeHeight-1; for a width of 100, X = 100 returns false.
        /// ShapeWidth and ShapeHeight must be set before the first call, because a zero-sized
        /// Bitmap cannot be created.
        /// </summary>
        internal bool HitTest(Point LocalCoordinates)
        {
            if (_hitZone == null)
            {
                _hitZone = new Bitmap(_ShapeWidth, _ShapeHeight);
                Graphics ZoneGraphics = Graphics.FromImage(_hitZone);
                // The white fill is the "miss" colour that is tested further down.
                ZoneGraphics.FillRectangle(Brushes.White, new Rectangle(0, 0, _ShapeWidth, _ShapeHeight));
                // Drawn at scale 1 with the shape's own offset, so bitmap pixels match unscaled
                // shape coordinates.
                DrawShapes(ZoneGraphics, Xoffset, Yoffset, 1.0F, HitTestBorder);
            }

            // The range is checked before GetPixel, which throws for coordinates outside the
            // bitmap.
            if (LocalCoordinates.X >= _ShapeWidth || LocalCoordinates.X < 0) return false;
            if (LocalCoordinates.Y >= _ShapeHeight || LocalCoordinates.Y < 0) return false;


            Color pixel = _hitZone.GetPixel(LocalCoordinates.X, LocalCoordinates.Y);
            // The ARGB values are compared rather than the Color values, because Color equality
            // also compares whether a colour is named, and a pixel read back is never the named
            // White.
            if (pixel.ToArgb() == Color.White.ToArgb()) return false;

            return true;
        }


        /// <summary>
        /// X and Y are the scaled screen origin of the node. The outline is drawn first, so fills,
        /// images and text land on top of it.
        /// </summary>
        internal void Draw(Graphics g, int X, int Y, TaskBaseData TD, Font FNT, float Scale)
        {
            int Xo= (int)((float)Xoffset * Scale);
            int Yo= (int)((float)Yoffset * Scale);
            X += Xo;
            Y += Yo;


            DrawShapes(g, X, Y, Scale, DrawCommands);

            if (ViewImageCollection == null)
                ViewImageCollection = Managers.ViewManager.CurrentViewImageCollection;

            Rectangle textRect = new Rectangle();


            // Zones and slots advance separately. With zones [z0,z1,z2] and slots [Text, hidden,
            // Colour]: z0 gets slot 0; z1 skips slot 1 and gets slot 2; at z2 ResultIndex is 3,
            // which equals the slot count, so the loop stops.
            int ResultIndex = 0;//since the result array may skip items this is the most accurate means ot accomodating that

            for (int TN = 0; TN < TextZones.Count; TN++)
            {
                // If there are fewer slots than zones, the remaining zones are left empty.
                if (TD.DataSlots.Count <= TN) break;

                // Each zone is scaled and then shifted by the origin, which already includes the
                // shape offset.
                textRect.X = (int)((float)TextZones[TN].X * Scale) + X;
                textRect.Y = (int)((float)TextZones[TN].Y * Scale) + Y;
                textRect.Width = (int)((float)TextZones[TN].Width * Scale);
                textRect.Height = (int)((float)TextZones[TN].Height * Scale);

                //we need to skip over graphic fill properties here as they function quite differently
                //we cannot draw them as part of the string flow
                if (ResultIndex >= TD.DataSlots.Count) break;

                // Null slots, slots not shown in cells, and Shape-type results are passed over. If
                // the slots run out while skipping, the whole Draw returns.
                while (TD.DataSlots[ResultIndex] == null || TD.DataSlots[ResultIndex].DisplayInCell == false ||  TD.DataSlots[ResultIndex].ResultType == TaskPropertyQueryResult.QueryResultType.Shape)
                {
                    ResultIndex++;
                    if (ResultIndex >= TD.DataSlots.Count) return;
                }

                TaskPropertyQueryResult RS = TD.DataSlots[ResultIndex];

                if (RS == null)
                {
                }
                else
                {
                    switch (RS.ResultType)
                    {
                        case TaskPropertyQueryResult.QueryResultType.Text:
                            TaskPropertyQueryResult_Text text = RS as TaskPropertyQueryResult_Text;
                            // LineLimit lays out only whole lines, so it is cleared when the zone
                            // is not taller than one line of the font; otherwise a short zone
                            // would show no text at all.
                            if (FNT.Height < textRect.Height)
                            {
                                GSF.FormatFlags = StringFormatFlags.LineLimit;
                            }
                            else
                            {
                                GSF.FormatFlags = 0;
                            }
                            g.DrawString(text.Value, FNT, _textBrush, textRect, GSF);
                            break;
                        case TaskPropertyQueryResult.QueryResultType.Cost:
                            TaskPropertyQueryResult_Cost cost = RS as TaskPropertyQueryResult_Cost;
                            // Drawn without GSF, so cost text uses the default top-left alignment
                            // and no ellipsis.
                            g.DrawString(cost.ValSymPair.ShortDispalyValue, FNT, _textBrush, textRect);
                            break;
                        case TaskPropertyQueryResult.QueryResultType.Colour:
                            TaskPropertyQueryResult_Fill FP = RS as TaskPropertyQueryResult_Fill;
                            // Clear and Null fills paint nothing, but they still consume their
                            // slot and zone, because ResultIndex is advanced after the switch.
                            if (FP.FillType == ppPattern.ppCLEAR)
                            {
                                break;
                            }
                            if (FP.FillType == ppPattern.ppNULL)
                            {
                                break;
                            }
                            // Solid fills use the result's Brush; every other pattern uses its
                            // Fill.
                            if (FP.FillType == ppPattern.ppSOLID)
                            {
                                g.FillRectangle(FP.Brush, textRect);
                            }
                            else
                            {
                                g.FillRectangle(FP.Fill, textRect);
                            }
                            break;

                        case TaskPropertyQueryResult.QueryResultType.Image:
                            TaskPropertyQueryResult_Image img = RS as TaskPropertyQueryResult_Image;
                            if (img.ImageRef == null) break;
                            // The image is shrunk, never enlarged, to the view's image size at
                            // this scale. For example, ImageWidth 32 at Scale 0.5 gives 16, so a
                            // zone 40 wide is narrowed to 16. textRect is rebuilt for each zone,
                            // so the narrowing does not carry over.
                            int originalImageWidth = (int)((float)ViewImageCollection.ImageWidth * Scale);
                            int originalImageHeight = (int)((float)ViewImageCollection.ImageHeight * Scale);
                            if (originalImageWidth <= textRect.Width) textRect.Width = originalImageWidth;
                            if (originalImageHeight <= textRect.Height) textRect.Height = originalImageHeight;
                            g.DrawImage(img.ImageRef, textRect); //this should prevent oversatlge of drawn images
                            break;
                        case TaskPropertyQueryResult.QueryResultType.DebugProperty:
                            string debugdisp = "Mirilio= " + TD.MirilioLogicalPrecedence.ToString() + "Calc= " + TD.CalculatedPrecedence.ToString();
                            g.DrawString(debugdisp, FNT, _textBrush, textRect);
                            break;
                        default:
                            // An unrecognised result type is logged and still consumes its slot.
                            Logging.MsgNoRepeatScreenMsg(Logging.MessageType.ERROR, "Developer error", "Unknown query result type when populating text zones", "Netshape.Draw", "UnknownQueryResultType", true);
                            break;
                    }
                    ResultIndex++;
                }
            }
        }

        /// <summary>
        /// Text is centred both ways, trimmed with an ellipsis, and by default limited to whole
        /// lines.
        /// </summary>
        internal StringFormat SetGlobalStringFormat()
        {
            StringFormat ret = new StringFormat();
            ret.Alignment = StringAlignment.Center;
            ret.LineAlignment = StringAlignment.Center;
            ret.Trimming = StringTrimming.EllipsisCharacter;
            ret.FormatFlags = StringFormatFlags.LineLimit;
            return ret;
        }

        internal  void Draw(Graphics g, Point Pnt, TaskBaseData TD, Font FNT, float Scale)
        {
            Draw(g, Pnt.X, Pnt.Y, TD, FNT, Scale);
        }

        /// <summary>
        /// Uses each command's own pen, so the border appears in the colours stored with the shape.
        /// </summary>
        internal void DrawCritcalBorder(Graphics g, int X, int Y, TaskBaseData TD, float Scale)
        {
            int Xo= (int)((float)Xoffset * Scale);
            int Yo= (int)((float)Yoffset * Scale);
            X += Xo;
            Y += Yo;
            DrawShapes(g, X, Y, Scale, CritcalBorder);
        }
        /// <summary>
        /// With no pen supplied, this draws exactly what DrawCritcalBorder draws.
        /// </summary>
        internal void DrawNearCritcalBorder(Graphics g, int X, int Y, TaskBaseData TD, float Scale, Pen NearCriticalPen = null)
        {
            int Xo= (int)((float)Xoffset * Scale);
            int Yo= (int)((float)Yoffset * Scale);
            X += Xo;
            Y += Yo;
            DrawShapes(g, X, Y, Scale, CritcalBorder, NearCriticalPen);
        }
        /// <summary>
        /// The pen is 4 units wide before scaling, so at Scale 0.5 it strokes 2 pixels. It turns
        /// light green when the current selection is a shape rather than a link.
        /// </summary>
        internal void DrawSelectedBorder(Graphics g, int X, int Y, TaskBaseData TD, float Scale)
        {
            int Xo= (int)((float)Xoffset * Scale);
            int Yo= (int)((float)Yoffset * Scale);
            X += Xo;
            Y += Yo;
            Pen Highlighter = new Pen(Color.Green, 4);
            if (Managers.InterfaceManager.ActiveSelectionType == PNetInterface.SelectionType.Shape)
                Highlighter.Color = Color.LightGreen;
            DrawShapes(g, X, Y, Scale, CritcalBorder, Highlighter);
        }

        internal void DrawEmphasisBorder(Graphics g, int X, int Y, TaskBaseData TD, float Scale)
        {
            int Xo= (int)((float)Xoffset * Scale);
            int Yo= (int)((float)Yoffset * Scale);
            X += Xo;
            Y += Yo;
            Pen Highlighter = new Pen(Color.BlueViolet, 4);
            DrawShapes(g, X, Y, Scale, CritcalBorder, Highlighter);
        }


        /// <summary>
        /// Only the in-progress and completed states draw anything; not-started returns before any
        /// offset work, and other states fall through the switch.
        /// </summary>
        internal  void DrawProgress(Graphics g, int X, int Y, TaskBaseData TD, float Scale)
        {
            ppTaskProcessState State = TD.ProcessState;

            if (State == ppTaskProcessState.ppTpsNotStarted) return;
            int Xo= (int)((float)Xoffset * Scale);
            int Yo= (int)((float)Yoffset * Scale);
            X += Xo;
            Y += Yo;


            switch (State)
            {
                case ppTaskProcessState.ppTpsInProgress:
                    DrawShapes(g, X, Y, Scale, ProgressedMarking);
                    break;
                case ppTaskProcessState.ppTpsCompleted:
                    DrawShapes(g, X, Y, Scale, CompletedMarkings);
                    break;
            }
        }


        /// <summary>
        /// An override pen replaces the pen of every command in the list. The pen width is
        /// multiplied by Scale for the command and then restored, so a pen shared between commands
        /// or calls does not grow on each use; for example, width 2 at Scale 1.5 draws at 3 and is
        /// set back to 2.
        /// </summary>
        private void DrawShapes(Graphics g, int X, int Y, float Scale, List<DrawingCommand> DrawCommandList, Pen OverridePen = null)
        {
            Rectangle recangle;
            foreach (DrawingCommand command in DrawCommandList)
            {
                Pen shapePen = null;
                if (OverridePen != null) shapePen = OverridePen;
                else shapePen = command.DrawingParamaters[0] as Pen;
                float penwidth = 1;
                if (shapePen != null)
                {
                    penwidth = shapePen.Width;
                    shapePen.Width = shapePen.Width * Scale; //note at this points this is a true metric size
                }

                switch (command.CommandName)
                {
                    case PNShapeManager.DrawCommandIDs.DRAWRECTANGLE:
                        // Rectangle is a struct, so unboxing yields a copy, and scaling it leaves
                        // the stored command unchanged.
                        recangle = (Rectangle)command.DrawingParamaters[1];
                        recangle.X = (int)((float)recangle.X * Scale) + X;
                        recangle.Y = (int)((float)recangle.Y * Scale) + Y;
                        recangle.Width = (int)((float)recangle.Width * Scale);
                        recangle.Height = (int)((float)recangle.Height * Scale);
                        g.DrawRectangle(shapePen, recangle);//Width must change here
                        break;
                    case PNShapeManager.DrawCommandIDs.FILLRECTANGLE://Note this get paint to 'write' in the background colour of a node in cases where a task has no assigned shape
                        recangle = (Rectangle)command.DrawingParamaters[1];
                        recangle.X = (int)((float)recangle.X * Scale) + X;
                        recangle.Y = (int)((float)recangle.Y * Scale) + Y;
                        recangle.Width = (int)((float)recangle.Width * Scale);
                        recangle.Height = (int)((float)recangle.Height * Scale);

                        // Parameter 0 is used as a brush here, so the pen-width scaling above does
                        // not apply to fills.
                        g.FillRectangle((command.DrawingParamaters[0] as Brush), recangle);//Must spread by X,Y and Scale
                        break;
                    case PNShapeManager.DrawCommandIDs.DRAWLINE:
                        // Endpoints are four ints at indices 1 to 4; multiplying them by a float
                        // Scale selects the float overload of DrawLine.
                        g.DrawLine(shapePen,
                            ((int)command.DrawingParamaters[1] * Scale) + X,
                            ((int)command.DrawingParamaters[2] * Scale) + Y,
                            ((int)command.DrawingParamaters[3] * Scale) + X,
                            ((int)command.DrawingParamaters[4] * Scale) + Y);//Must spread by X,Y and Scale
                        break;
                    case PNShapeManager.DrawCommandIDs.DRAWARC:
                        break;
                    case PNShapeManager.DrawCommandIDs.DRAWBEZIER:
                        break;
                    case PNShapeManager.DrawCommandIDs.DRAWBEZIERS:
                        break;
                    case PNShapeManager.DrawCommandIDs.DRAWCLOSEDCURVE:
                        break;
                    case PNShapeManager.DrawCommandIDs.DRAWCURVE:
                        break;
                    case PNShapeManager.DrawCommandIDs.DRAWELIPPSE:
                        break;
                    case PNShapeManager.DrawCommandIDs.DRAWICON:
                        break;
                    case PNShapeManager.DrawCommandIDs.DRAWICONUNSTREACHED:
                        break;
                    case PNShapeManager.DrawCommandIDs.DRAWIMAGE:
                        break;
                    case PNShapeManager.DrawCommandIDs.DRAWIMAGEUNSCALED:
                        break;
                    case PNShapeManager.DrawCommandIDs.DRAWIMAGEUNSCALEDANDCLIPPED:
                        break;
                    case PNShapeManager.DrawCommandIDs.DRAWLINES:
                        break;
                    case PNShapeManager.DrawCommandIDs.DRAWPATH:
                        break;
                    case PNShapeManager.DrawCommandIDs.DRAWPIE:
                        break;
                    case PNShapeManager.DrawCommandIDs.DRAWPLOYGON:
                        break;
                    case PNShapeManager.DrawCommandIDs.DRAWRECTANGLES:
                        break;
                    case PNShapeManager.DrawCommandIDs.DRAWSTRING:
                        break;
                }

                // The width is restored after every command, even when a shared override pen is in
                // use.
                if (shapePen != null) shapePen.Width = penwidth;//immportnant as we must return the pen to its original width to stop saling recursively introducing
                //tansformationn errors
            }
        }


        #endregion

        #region Public Properties
        /// <summary>
        /// Name is the unique identifier of ths shape with a set
        /// </summary>
        internal string Name
        {
            get { return _Name; }
            set
            {
                // Both null and empty names are rejected, so Name is never blank once it has been
                // set.
                if (value == null) throw new Exception("Shape name cannot be empty");
                if (value.Length == 0) throw new Exception("Shape name cannot be blank");

                _Name = value;
            }
        }

        /// <summary>
        /// Setname is the overall name of the set to which this shape belongs
        /// failure to use a setName will result in errors.  SetNames cannot be duplicated
        /// as they are used globally for registering and resolving resource strings
        /// </summary>
        public string SetName
        {
            get
            { return _SetName; }
            set
            {
                // Same rule as Name: null or empty set names throw.
                if (value == null) throw new Exception("Set name cannot be Empty");
                if (value.Length == 0) throw new Exception("Set name cannot be blank");

                _SetName = value;
            }
        }

        /// <summary>
        /// Shapes can and probably should be embedded in a SetLis for better organisation
        /// or example. Chase Activities and Summary shapes would all adhere to one master 
        /// set but they are unevenly distributed across different Lists. This assists with fincind iut
        /// selection etc.
        /// </summary>
        public string ListName { get; set; }

        /// <summary>
        /// some sets may require that Shapes are presented in a particular order for the
        /// user.  DOES NOT ORDER the shapes withoin a set - it stores the given order.
        /// </summary>
        public Int32 Order
        { get { return _Order; } set { _Order = value; } }

        /// <summary>
        /// the height of a bounding box to precisely enclosing the shape.  Used alongside ShapeWidth
        /// </summary>
        public Int32 ShapeHeight
        {
            get { return _ShapeHeight; }

            set
            {
                // Accepted heights are 11 through 299; 10 and 300 both throw.
                if (value <= 10) throw new Exception("Shape height of less than ten is not permitted");
                if (value >= 300) throw new Exception("Shape height of greater than 300 is just silly");
                _ShapeHeight = value;
            }
        }

        /// <summary>
        /// the width of a bounding box to precisely enclosing the shape.  Used alongside ShapeHeight
        /// </summary>
        public Int32 ShapeWidth
        {
            get { return _ShapeWidth; }
            set
            {
                // Accepted widths are 11 through 299, matching the height rule.
                if (value <= 10) throw new Exception("Shape width of less than ten is not permitted");
                if (value >= 300) throw new Exception("Shape width of greater than 300 is just silly");
                _ShapeWidth = value;
            }
        }

        /// <summary>
        /// Returns the ID Name of the shape
        /// </summary>
        public override string ToString()
        {
            return _Name;
        }

        #endregion


    }

    /// <summary>
    /// Holds one drawing step: a command id fixed at construction and an ordered parameter list
    /// whose meaning depends on that id; DrawShapes reads the parameters by position.
    /// </summary>
    public class DrawingCommand
    {
        #region Private Variables
        private PNShapeManager.DrawCommandIDs _CommnadName;
        /// <summary>
        /// Filled by the caller after construction; the order must match what DrawShapes reads for
        /// the command id.
        /// </summary>
        public List<Object> DrawingParamaters = new List<object>();
        #endregion


        #region Constructors

        /// <summary>
        /// needed for serialisation - for internal use only
        /// </summary>
        public DrawingCommand()
        {
        }

        /// <summary>
        /// Constructor to create a drawing command given a known command
        /// and the correct set of parameters
        /// </summary>
        internal DrawingCommand(PNShapeManager.DrawCommandIDs CmndName)
        {
            // The id can only be set here; the parameterless constructor leaves it at the enum
            // default.
            _CommnadName = CmndName;
        }

        #endregion

        #region Properties for access
        //denied by the serialiser - for exmaple pen brushes are NOT serialising natively oddly enough
        internal PNShapeManager.DrawCommandIDs CommandName { get { return _CommnadName; } }
        #endregion
    }

   
}
