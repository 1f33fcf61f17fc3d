/*
 * Holds a 2D line node that can be stretched far past its ends, can carry a dash pattern, and,
 * once drawn, gives the world plane through it that SplitNodes uses to cut IfcStub products in
 * two. Render places the line in the display list and records in EditObjectToWorld where it
 * landed. When the line is selected, Render also draws two grab handles into the HUD list and
 * remembers the first handle's index and the HUD list pointer, which IsGrabPrimitive later matches
 * picks against. GetWorldPlane and LineTool.Init read what the last render left, so they rely on
 * the line having been drawn.
 */
using MiviVan;

namespace Apex
{
    using System;
    using System.Drawing;
    using System.Linq;
    using static Apex.DirectX;

    [ApexResource (ClassID.Line2D)]
    internal class Line2D : Node2D
    {
        /// <summary>
        /// Placement index returned by the last RenderLine call; UInt32.MaxValue until the line has
        /// been placed.
        /// </summary>
        internal uint iPlacement = UInt32.MaxValue;
        protected Vector2 start;
        protected Vector2 end;
        protected float lineWidth;

        /// <summary>
        /// World transform captured by RenderLine at the line's placement; GetWorldPlane and
        /// LineTool read it.
        /// </summary>
        internal Matrix44 EditObjectToWorld;

        protected uint lineColor;

        private bool infinite;

        private float dashGap;
        private float dashLength1 = 8;
        private float dashLength2;
        private float dashLength3;

        /// <summary>
        /// Finds the first ViewPort2D under the plan's portal and returns the first Line2D inside
        /// it, or null when there is no such viewport or line.
        /// </summary>
        public static Line2D FindSplitter (Plan plan)
        {
            ViewPort2D vp = plan.Portal.Nodes.OfType <ViewPort2D>().FirstOrDefault();
            return ((vp != null) ?  vp.Nodes.OfType <Line2D>().FirstOrDefault() : null);
        }

        [ApexResource (99)]
        public Vector2 Start { get { return this.start; } }

        [ApexResource (101)]
        public Vector2 End   { get { return this.end; } }

        [ApexResource (103)]
        public float LineWidth
        {
            get { return this.lineWidth; }
            set
            {
                if (this.lineWidth == value)
                {
                    return;
                }
                // Transact runs while the field still holds the old value, so anything it reads
                // from this node still sees the value before the change.
                this.Transact (this, 103, Apex.Inval.Properties | Apex.Inval.Render);
                this.lineWidth = value;
            }
        }

        [ApexResource (111, Order = ApexResourceAttribute.SortOrder.Text)]
        [System.ComponentModel.TypeConverter (typeof (Apex.ColorConverter))]
        public int LineColor
        {
            // The colour is stored as uint and shown as int with the same bits, so uint 0xFF0000FF
            // reads back as -16776961.
            get { return (int) this.lineColor; }
            set
            {
                if ((int) this.lineColor == value)
                {
                    return;
                }
                this.Transact (this, 111, Apex.Inval.Properties | Apex.Inval.Render);
                this.lineColor = (uint) value;
            }
        }

        [ApexResource (112)]
        [System.ComponentModel.TypeConverter (typeof (Apex.YesNoConverter))]
        public bool Infinite
        {
            get { return this.infinite; }
            set
            {
                if (this.infinite == value)
                {
                    return;
                }
                this.Transact (this, 112, Apex.Inval.Properties | Apex.Inval.Render);
                this.infinite = value;
            }
        }

        [ApexResource (400)]
        public float DashGap
        {
            get { return this.dashGap; }
            // Unlike the setters above, this one leaves the assignment to the Transact overload,
            // which is given the field by ref.
            set { this.Transact (ref this.dashGap, value, this, 400, Inval.Properties | Inval.Render); }
        }

        [ApexResource (401)]
        public float DashLength1
        {
            get { return this.dashLength1; }
            set { this.Transact (ref this.dashLength1, value, this, 401, Inval.Properties | Inval.Render); }
        }

        [ApexResource (402)]
        public float DashLength2
        {
            get { return this.dashLength2; }
            set { this.Transact (ref this.dashLength2, value, this, 402, Inval.Properties | Inval.Render); }
        }

        [ApexResource (403)]
        public float DashLength3
        {
            get { return this.dashLength3; }
            set { this.Transact (ref this.dashLength3, value, this, 403, Inval.Properties | Inval.Render); }
        }

        /// <summary>
        /// Loading must read fields in exactly the order storing writes them. Storing always writes
        /// every field.
        /// </summary>
        public override void Serialize (Archive ar)
        {
            base.Serialize (ar);
            this.start.Serialize (ar);
            this.end.Serialize (ar);
            ar.Serialize (ref this.lineWidth);
            ar.Serialize (ref this.lineColor);
            // When loading an archive older than version 2, the dash fields are not read and keep
            // what the object already held, for example dashLength1 = 8 on a new object.
            if (ar.Storing || ar.Version >= 2)
            {
                ar.Serialize (ref this.dashGap);
                ar.Serialize (ref this.dashLength1);
                ar.Serialize (ref this.dashLength2);
                ar.Serialize (ref this.dashLength3);
            }
            // Likewise, infinite is read only from version 3 on and otherwise stays as it was.
            if (ar.Storing || ar.Version >= 3)
            {
                ar.Serialize (ref this.infinite);
            }
        }

        protected override void GetBox (Matrix m, ref Range3 box)
        {
            base.GetBox (m, ref box);
        }

        public uint FirstGrabHandle =  UInt32.MaxValue;

        protected override void Render (RenderContext context)
        {
            // Nothing is drawn during a picking pass, so neither the line nor its handles can be
            // picked by this route.
            if (this.Plan.RenderingForPicking)
            {
                return;
            }
            IDC dc = context.DDC.dc;
            // The pushed transform is composed with the node's own Transform for the line and is
            // restored right after, so the handles push their own.
            dc.PushTransform (30);
            dc.Transform = (Matrix) this.Transform * dc.Transform;
            this.RenderInner (context);
            dc.PopTransform (30);
            // Resetting the handle index every frame means IsGrabPrimitive matches nothing once
            // the line is no longer selected.
            this.FirstGrabHandle = UInt32.MaxValue;
            if (this.IsSelected)
            {
                this.RenderGrabHandles (context);
            }
        }

        private void RenderGrabHandles (RenderContext context)
        {
            if (context.DDC.HUDDisplayList == null)
            {
                throw new Exception ("no display list");
            }
            IDC dc = context.DDC.dc;
            dc.PushTransform (31);
            dc.Transform = (Matrix) this.Transform * dc.Transform;
            // Only the start handle's returned index is kept. IsGrabPrimitive expects the end
            // handle's primitives to follow it at offsets 2 and 3.
            this.FirstGrabHandle = this.RenderGrabHandle (context, this.start, UInt32.MaxValue, false);
            // The HUD list pointer is read after the start handle is placed, and IsGrabPrimitive
            // requires picks to come from that same list.
            this.FirstDisplayListPtr = context.DDC.HUDDisplayList.ptr;
            this.RenderGrabHandle (context, this.end, UInt32.MaxValue, false);
            dc.PopTransform (31);
        }

        public nint FirstDisplayListPtr;

        protected virtual void RenderInner (RenderContext context)
        {
            if (this.Plan.RenderingForPicking)
            {
                return;
            }
            this.iPlacement = UInt32.MaxValue;
            this.iPlacement = this.RenderLine (context, context.DDC.DisplayList);
        }

        /// <summary>
        /// Draws the line (stretched far both ways when Infinite) in its colour, width and dash
        /// style, and notes where it landed in the world for editing. Returns its placement.
        /// </summary>
        protected uint RenderLine (RenderContext context, DisplayList displayList)
        {
            IDC dc = context.DDC.dc;
            context.DDC.Colour (this.lineColor);
            dc.LineWidth = this.lineWidth;
            // The dash pattern is set before the segment is placed and reset to (0, 1, 0, 0) right
            // after, so later drawing on this dc is not dashed with this line's pattern.
            dc.SetDashStyle (this.dashGap, this.dashLength1, this.dashLength2, this.dashLength3);
            Vector2 from = this.start, to = this.end;
            if (this.infinite)
            {
                // Extends the line by 10000 times its own length past each end: start (0,0) and
                // end (1,0) become (-10000,0) to (10001,0). A zero-length line stays zero-length.
                Vector2 along = (this.end - this.start) * 10000f;
                from = this.start - along;
                to = this.end + along;
            }
            RenderIndices placed = displayList.PlaceLineSegment ((Vector3) from, (Vector3) to);
            dc.SetDashStyle (0, 1, 0, 0);
            // The object-to-world transform at the placement is saved for GetWorldPlane and
            // LineTool.
            this.EditObjectToWorld = (Matrix44) dc.ObjectToWorldFor (displayList.ptr, placed.From);
            return placed.From;
        }

        /// <summary>
        /// The plane through the line and the drawing's normal, in world space (as last drawn).
        /// </summary>
        internal Plane GetWorldPlane (ViewPort3D portal, bool flipped)
        {
            // Uses the transform saved by the last RenderLine, so the plane follows the line as
            // last drawn.
            WideMatrix43 objectToWorld = this.EditObjectToWorld.Wide;
            WideVector3 a = objectToWorld.TransformCoord (new WideVector3 (this.start.X, this.start.Y, 0));
            WideVector3 b = objectToWorld.TransformCoord (new WideVector3 (this.end.X, this.end.Y, 0));
            WideVector3 normal = objectToWorld.TransformNorm (new WideVector3 (0, 0, 1));
            // The plane passes through both transformed endpoints and through the start point
            // moved along the transformed drawing normal, so it contains the line and is
            // perpendicular to the drawing.
            Plane plane = new Plane (a, b, a + normal, true);
            return flipped ? plane.Flipped : plane;
        }

        public enum GrabHandle
        {
            None,
            Left,
            Right,
        }

        /// <summary>
        /// Maps a pick to a handle only if the pick is batched, comes from the HUD list captured
        /// when the handles were drawn, and handles were drawn this frame.
        /// </summary>
        public virtual GrabHandle IsGrabPrimitive(ref PickInfo pick)
        {
            if (!pick.IsBatched)
            {
                return GrabHandle.None;
            }
            if (this.FirstDisplayListPtr != pick.DisplayListPtr)
            {
                return GrabHandle.None;
            }
            if (this.FirstGrabHandle == UInt32.MaxValue)
            {
                return GrabHandle.None;
            }
            // Each handle covers two primitive indices. With FirstGrabHandle 10, primitives 10 and
            // 11 give Left, 12 and 13 give Right, and anything else gives None.
            if (this.FirstGrabHandle == pick.Primitive || this.FirstGrabHandle == pick.Primitive - 1)
            {
                return GrabHandle.Left;
            }
            if (this.FirstGrabHandle + 2 == pick.Primitive || this.FirstGrabHandle + 2 == pick.Primitive - 1)
            {
                return GrabHandle.Right;
            }
            return GrabHandle.None;
        }

        internal class NullTool : Tool
        {
            /// <summary>
            /// Accepts any pick and does nothing with it.
            /// </summary>
            public override bool Init (PickInfo pick) 
            {
                return true;
            }
        }

        internal class LineTool : Tool
        {
            protected Line2D line;
            protected ViewPort3D portal;
            private Matrix44 objectToWorld;
            private Vector2 oldStart;
            private Vector2 oldEnd;
            private Vector2 startHitPoint;
            protected GrabHandle grab;

            /// <summary>
            /// Fails unless the picked node is a Line2D with an ancestral portal. It then snapshots
            /// the line's transform, the grabbed handle, the endpoints and the pick point as they
            /// were when the tool started.
            /// </summary>
            public override bool Init (PickInfo info)
            {
                this.line = info.Node as Apex.Line2D;
                if (this.line == null)
                {
                    return false;
                }
                this.portal = this.line.FindAncestralPortal();
                if (this.portal == null)
                {
                    return false;
                }
                this.objectToWorld = this.line.EditObjectToWorld;
                this.grab = this.line.IsGrabPrimitive(ref info);
                this.oldStart = this.line.start;
                this.oldEnd = this.line.end;
                Vector2 pickPos = info.PickPos;
                this.startHitPoint = pickPos;
                return true;
            }

            public override bool OnUp()
            {
                return true;
            }
        }

        /// <summary>
        /// Computes the world plane once and splits every IfcStub in the list by its GlobalId.
        /// Nodes that are not IfcStubs are skipped, and a null list does nothing.
        /// </summary>
        internal void SplitNodes (DDC ddc, System.Collections.Generic.IEnumerable<Apex.Node> unsplitNodes)
        {
            if (unsplitNodes == null)
            {
                return;
            }
            Plane plane = this.GetWorldPlane (this.Portal, false);
            foreach (Node node in unsplitNodes)
            {
                var ifcStub = node as IfcStub;
                if (ifcStub != null)
                {
                    this.PlanView.SplitProductIntoTwo (ifcStub.GlobalId, plane);
                }
            }
        }
    }
}
