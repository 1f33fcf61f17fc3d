using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows;

namespace Apex
{
    /// <summary>
    /// Represents a 2D rectangle used for plan labeling
    /// </summary>
    [ApexResource(ClassID.Rectangle2D)]
    class Rectangle2D : Node2D
    {
        #region Fields
        /// <summary>
        /// Denotes the width and height of the 2D rectangle
        /// </summary>
        protected Vector2 size;

        /// <summary>
        /// Denotes the linewidth of the 2D rectangle
        /// </summary>
        protected float lineWidth;

        /// <summary>
        /// Denotes the fill color of the 2D rectangle
        /// </summary>
        protected uint fillcolor;

        /// <summary>
        /// Denotes the line color of the 2D rectangle
        /// </summary>
        protected uint linecolor;

        /// <summary>
        /// Holds the display list id after one of the grab handles is being clicked.
        /// This indication is used so a grab primitive won't be confused with a regualr primitive
        /// </summary>
        [DontSerializeTest]
        public IntPtr GrabDisplayListPtr;
        #endregion

        #region Properties

        #region Node properties

        /// <summary>
        /// First grab handle id
        /// </summary>
        [DontSerializeTest]
        public int FirstGrabHandle = -1;

        #region Geometry
        /// <summary>
        /// Gets the size of the 2D rectangle 
        /// </summary>
        [ApexResource(101)]
        public Vector2 Size { get { return size; } }

        /// <summary>
        /// Gets or sets the linewidth of the 2D rectangle 
        /// </summary>
        [ApexResource(103)]
        public float LineWidth
        {
            get { return lineWidth; }
            set
            {
                if (lineWidth == value)
                    return;

                // Transact runs while the field still holds the old value. Keep it before the
                // assignment.
                Transact(this, 103, Inval.Properties | Inval.Render);
                lineWidth = value;
            }
        }
        #endregion

        #region Appearance
        /// <summary>
        /// Gets or sets the fill color of the 2D rectangle
        /// </summary>
        [ApexResource(110, Order= ApexResourceAttribute.SortOrder.Text)]
        [TypeConverter(typeof(ColorConverter))]
        public int FillColor
        {
            get
            {
                return (int)fillcolor;
            }
            set
            {
                if ((int)fillcolor == value)
                    return;

                Transact(this, 110, Inval.Properties | Inval.Render);
                // The value is stored as uint, and the alpha byte is tested in RenderInner.
                fillcolor = (uint)value;
                this.PlanView.RequestRepaint();
            }
        }

        /// <summary>
        /// Gets or sets the line color of the 2D rectangle
        /// </summary>
        [ApexResource(111, Order= ApexResourceAttribute.SortOrder.Text)]
        [TypeConverter(typeof(ColorConverter))]
        public int LineColor
        {
            get
            {
                return (int)linecolor;
            }
            set
            {
                if ((int)linecolor == value)
                    return;

                Transact(this, 111, Inval.Properties | Inval.Render);
                linecolor = (uint)value;
            }
        }

       #endregion

        #endregion
        #endregion

        #region Serialization
        /// <summary>
        /// Serialise state
        /// </summary>
        /// <param name="ar">Archive to serialise to or from.</param>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            // Read and write use the same order. Changing it breaks stored archives.
            size.Serialize(ar);
            ar.Serialize(ref lineWidth);
            ar.Serialize(ref fillcolor);
            ar.Serialize(ref linecolor);
        }
        #endregion

        #region Node commands
        /// <summary>
        /// Handle a command by the user.
        /// </summary>
        /// <param name="cmd">Command request to process.</param>
        /// <param name="ip">Object of command (for example a Node.CopyInfo object when message dispatching PASTE)</param>
        /// <param name="pp">Parameters of command.</param>
        /// <returns>Return code.</returns>
        public override int Invoke(MSG cmd, object ip, object pp)
        {
            return base.Invoke(cmd, ip, pp);
        }
        #endregion

        #region Methods

        #region overrides of element
        /// <summary>
        /// Calculate bounding box.
        /// </summary>
        /// <param name="m">Matrix for hierarchical transformation of bounding box.</param>
        /// <param name="box">Bounding box. The method should update the bounding box as needed to include this object.</param>
        protected override void GetBox(Matrix m, ref Range3 box)
        {
            // The box grows by half the line width on every side. For example, size 100x50 with
            // width 2 gives a box from -1,-1 to 101,51.
            float lw = lineWidth * 0.5f;
            box.Include(m, (Vector3)new Vector2(-lw, -lw));
            box.Include(m, (Vector3)new Vector2(size.X + lw, -lw));
            box.Include(m, (Vector3)new Vector2(size.X + lw, size.Y + lw));
            box.Include(m, (Vector3)new Vector2(-lw, size.Y + lw));
            
            base.GetBox(m, ref box);
        }

        /// <summary>
        /// Rendering the node. This method is called after all updates need to the node are finished,
        /// and all vertex- and pixel buffers are up-to-date.
        /// </summary>
        /// <param name="context">Rendering context.</param>
        protected override void Render(RenderContext context)
        {

            if (!Plan.RenderHUDOnly)
            {

                DDC ddc = context.DDC;

                IDC dc = ddc.dc;

                dc.PushTransform(370);
                // The node transform is applied on top of the current one and restored by the
                // matching PopTransform.
                dc.Transform = (Matrix)this.Transform * dc.Transform;
                RestoreColors(ref ddc);
                RenderInner(context);
                dc.PopTransform(370);
            }

            if (Plan.RenderingForPicking)
                return;

            // Grab handle ids are cleared after each normal render and set again while the
            // rectangle is selected, so they only stay valid until the next one.
            FirstGrabHandle = -1;
            if (IsSelected)
                RenderGrabHandles(context);
        }

        /// <summary>
        /// Gets the color for the grab handle drawing
        /// </summary>
        /// <returns>The color to use</returns>
        public virtual uint GrabHandleColour()
        {
            return System.Drawing.Color.White.ARGB();
        }

        /// <summary>
        /// Renders the grab handles arround the label
        /// </summary>
        /// <param name="context">Rendering context.</param>
        void RenderGrabHandles(RenderContext context)
        {
            // The handles must go to the HUD display list, because IsGrabPrimitive compares
            // against that list pointer.
            if (context.DDC.HUDDisplayList == null)
                throw new Exception("no display list");
            
            IDC dc = context.DDC.dc;
            dc.PushTransform(38);
            dc.Transform = (Matrix)this.Transform * dc.Transform;

            uint colour = GrabHandleColour();
            uint firstgrab = 0;
            Vector2[] grabPoints = new Vector2[] { new Vector2(0.0f, 0.0f), 
                                                   new Vector2(this.size.X * 0.5f, 0.0f), 
                                                   new Vector2(this.size.X, 0.0f), 
                                                   new Vector2(this.size.X, this.size.Y * 0.5f), 
                                                   new Vector2(this.size.X, this.size.Y), 
                                                   new Vector2(this.size.X * 0.5f, this.size.Y ), 
                                                   new Vector2(0.0f, this.size.Y), 
                                                   new Vector2(0.0f, this.size.Y * 0.5f)};

            // Each handle adds two primitives, and only the id returned for the last handle is
            // kept.
            foreach (var item in grabPoints)
            {
                firstgrab = this.RenderGrabHandle(context, item, colour);
            }

            // Steps back seven handles of two primitives each to reach the first one. For example,
            // a last id of 30 gives 16.
            FirstGrabHandle = (int)firstgrab - ((grabPoints.Length - 1) * 2);

            GrabDisplayListPtr = context.DDC.HUDDisplayList.ptr;

            dc.PopTransform(38);

        }

        [DontSerializeTest]
        internal uint iPlacement = uint.MaxValue;

        /// <summary>
        /// Renders the geometry of the label
        /// </summary>
        /// <param name="context">Rendering context.</param>
        protected virtual void RenderInner(RenderContext context)
        {
            var ddc = context.DDC;

            // iPlacement holds uint.MaxValue whenever there is no Portal.
            if (Portal == null)
            {
                iPlacement = uint.MaxValue;
                
                // A zero alpha byte skips the fill, and the same rule applies to the outline
                // below.
                if ((fillcolor >> 24) != 0)
                    ddc.dc.FillRectangle(0, 0, size.X, size.Y);
                
                // The sub nodes are drawn between the fill and the outline, so the outline stays
                // on top.
                RenderSubNodes(context);
                
                if ((linecolor >> 24) != 0)
                    ddc.dc.DrawRectangle(0, 0, size.X, size.Y);                
            }
            else
            {
                ddc.dc.PushTransform(39);
                RenderSubNodes(context);
                ddc.dc.PopTransform(39);


                if (this.Plan.RenderingForPicking)
                    return;

                this.iPlacement = RenderRectOnly(ddc, PlanView.Tool3DDisplayList);
            }
        }

        /// <summary>
        /// The filled rectangle (when the fill colour is not transparent) and its outline in the
        /// line colour; returns the first placement.
        /// </summary>
        uint RenderRectOnly(DDC ddc, DisplayList displayList)
        {
            uint first = uint.MaxValue;
            if ((fillcolor >> 24) != 0)
            {
                ddc.Colour(fillcolor);
                first = displayList.PlaceFilledRect(size * 0.5f, size, 0).From;
            }
            if ((linecolor >> 24) != 0)
            {
                ddc.Colour(linecolor);
                ddc.dc.LineWidth = lineWidth;
                var outline = displayList.PlacePolyLine(new[] { new Vector2(0, 0), new Vector2(size.X, 0), size, new Vector2(0, size.Y), new Vector2(0, 0) });
                if (first == uint.MaxValue)
                    first = outline.From;
            }
            return first;
        }

        /// <summary>
        /// Restore all required colors to the DDC
        /// </summary>
        /// <param name="ddc">DDC to add the color information to</param>
        protected void RestoreColors(ref DDC ddc)
        {
            ddc.Colour(this.fillcolor);
            ddc.dc.LineOrFigureColour = this.linecolor;
            ddc.dc.LineWidth = this.lineWidth;
        }

        /// <summary>
        /// Tries to fetch a grab primitive from the picking information
        /// </summary>
        /// <param name="pick">Pick information to check</param>
        /// <returns>Grab handle type</returns>
        public virtual GrabHandle IsGrabPrimitive(ref PickInfo pick)
        {
            if (!pick.IsBatched)
                return GrabHandle.None;

            if (this.FirstGrabHandle == -1)
                return GrabHandle.None;

            // Primitive ids only mean something within the display list the handles were drawn
            // into.
            if (this.GrabDisplayListPtr != (IntPtr)pick.DisplayListPtr)
                return GrabHandle.None;

            if (FirstGrabHandle > pick.Primitive)
                return GrabHandle.None;

            // Two primitives per handle, in the grabPoints order. For example, primitive 21 with a
            // first id of 16 gives (21-16)/2 = 2, which is TopRight.
            switch ((pick.Primitive - FirstGrabHandle) / 2)
            {
                case 0:
                    return GrabHandle.TopLeft;
                case 1:
                    return GrabHandle.TopMiddle;
                case 2:
                    return GrabHandle.TopRight;
                case 3:
                    return GrabHandle.MiddleRight;
                case 4:
                    return GrabHandle.BottomRight;
                case 5:
                    return GrabHandle.BottomMiddle;
                case 6:
                    return GrabHandle.BottomLeft;
                case 7:
                    return GrabHandle.MiddleLeft;

                default:
                    return GrabHandle.None;
            }
        }

        /// <summary>
        /// Grab handles of the shape
        /// </summary>
        public enum GrabHandle
        {
            // don't change the order of these!
            // the layout of these numbers is assumed in RenderGrabHandles().
            None = 0,
            TopLeft = 1,
            TopMiddle = 2,
            TopRight = 3,
            MiddleRight = 4,
            BottomRight = 5,
            BottomMiddle = 6,
            BottomLeft = 7,
            MiddleLeft = 8,
            VanishingPoint = 9,
        }
        #endregion

        #endregion

        #region Constructors
        /// <summary>
        /// Default constructor used by ClassId manufacturing.
        /// </summary>
        /// 
        public Rectangle2D() { }
        #endregion
    }
}
