/*
 * Maps a profile curve swept along a direction into a surface. GetSampleContext gathers the
 * placement matrix and its inverse, the profile, the normalised extrusion direction and the depth
 * into one context object. The context's sample range then runs u over the profile's own range and
 * v over a fixed span. Depth is the only field this class reads and archives itself; the direction
 * is read from a child node.
 */
using System.Drawing;

using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcSurfaceOfLinearExtrusion4)]
    public partial class IfcSurfaceOfLinearExtrusion : IfcSweptSurface
    {
        private partial class LocalSampleContext : SampleContext
        {
            public WideMatrix43 Transform;
            public WideMatrix43 InvTransform;
            public WideMatrix43 CurveToXYTransform;
            public RenderContext RenderContext;
            public IfcProfileDef Profile;
            public WideVector3 Axis;
            public Plane plane;
            public double depth;
            public WideVector2[] FlatPoints;
            public double[] U;
            public double AxisEscapeSpeed;

            /// <summary>
            /// The surface in the given placement: its profile, and the extrusion's direction and
            /// depth in the placement's space.
            /// </summary>
            public LocalSampleContext(IfcSurfaceOfLinearExtrusion surface, in WideMatrix43 transform, RenderContext context)
            {
                Transform = transform;
                InvTransform = transform.Inverted;
                // Starts as identity, so ToCurveXY takes XY without any change.
                CurveToXYTransform = WideMatrix43.Identity;
                RenderContext = context;
                Profile = surface.SweptCurve;
                // Normalised, so the extrusion length comes from depth alone.
                Axis = surface.ExtrudedDirection.DirectionRatiosAsWideVector3.Normalized;
                depth = surface.Depth;
                AngleUnitInRadians = context.AngleUnitInRadians;
            }

            public WideVector3 CurveFn(double t)
            {
                // u is passed straight to the profile as its curve parameter.
                return Profile.CurvePoint3D(RenderContext, t);
            }

            public WideRange2 UVSampleRange
            {
                get
                {
                    return new WideRange2
                    {
                        X = Profile.SampleRange(RenderContext),
                        Y = new WideRange1 { Min = 0.0, Max = 100.0 },
                    };
                }
            }

            private WideVector2 ToCurveXY(WideVector3 p)
            {
                return CurveToXYTransform.TransformCoordXY(p);
            }
        }

        public const string TypeName = "IFCSURFACEOFLINEAREXTRUSION";

        private double depth;

        [ApexResource(320)]
        public IfcDirection ExtrudedDirection { get { return GetChild<IfcDirection>(this); } }

        [ApexResource(321)]
        public double Depth { get { return depth; } }

        public override int Dim { get { return 0; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            depth = GetDouble(this, 3, 0.0);

            if (compress)
                IfcNode.CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.SerializeExFloat(ref depth);
        }

        public override SampleContext GetSampleContext(RenderContext context)
        {
            // A surface without a placement is sampled in identity space.
            var transform = Position?.Transform(context) ?? WideMatrix43.Identity;
            return new LocalSampleContext(this, in transform, context);
        }

        public override WideRange2 UVSampleRange(SampleContext context)
        {
            return ((LocalSampleContext)context).UVSampleRange;
        }

        /// <summary>
        /// 20 steps in each direction, and u is not treated as wrapping because the profile need
        /// not be closed.
        /// </summary>
        public override Point UVSampleSteps { get { return new Point(20, 20); } }
        public override bool WrapsInU { get { return false; } }
    }
}
