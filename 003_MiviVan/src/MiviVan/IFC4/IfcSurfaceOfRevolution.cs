/*
 * Maps between (u, v) and points on a surface made by spinning a profile curve about an axis. The
 * sample context builds the placement and the axis transform with their inverses. It also samples
 * the profile 21 times into (radius, angle, z) form about the axis. PointToUV moves a point into
 * that form and finds the nearest sampled segment in the radius–z plane. v is read off that
 * segment, and u is the point's angle relative to the profile's angle there.
 */
using System;
using System.Drawing;

using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcSurfaceOfRevolution4)]
    public partial class IfcSurfaceOfRevolution : IfcSweptSurface
    {
        internal partial class LocalSampleContext : SampleContext
        {
            /// <summary>
            /// Static, so it counts every context built by any surface.
            /// </summary>
            private static int SORCount;

            public WideMatrix43 Transform;
            public WideMatrix43 InvTransform;
            /// <summary>
            /// The spin axis comes from AxisPosition; without one, identity is used.
            /// </summary>
            public WideMatrix43 SpinTransform;
            public WideMatrix43 InvSpinTransform;
            public RenderContext RenderContext;
            public IfcProfileDef Profile;
            public WideVector3[] CylindricalPoints;
            public double[] SeamAdjustRadians;
            public double[] V;
            /// <summary>
            /// A squared error of 1e-6 means a point more than 0.001 from the sampled profile is
            /// counted as off the surface.
            /// </summary>
            public double MaxErrorSquared;

            /// <summary>
            /// Undoes the spin transform first, then converts to (radius, angle, z) cylindrical
            /// form.
            /// </summary>
            /// <summary>
            /// The surface in its placement, spun about its axis; the profile is sampled once in
            /// cylindrical coordinates about the axis.
            /// </summary>
            public LocalSampleContext(IfcSurfaceOfRevolution surface, RenderContext context)
            {
                SORCount++;
                Transform = surface.Position?.Transform(context) ?? WideMatrix43.Identity;
                InvTransform = Transform.Inverted;
                SpinTransform = surface.AxisPosition?.Transform(context) ?? WideMatrix43.Identity;
                InvSpinTransform = SpinTransform.Inverted;
                RenderContext = context;
                Profile = surface.SweptCurve;
                AngleUnitInRadians = context.AngleUnitInRadians;
                MaxErrorSquared = 1e-6;

                const int samples = 20;
                var range = Profile.SampleRange(context);
                V = new double[samples + 1];
                CylindricalPoints = new WideVector3[samples + 1];
                SeamAdjustRadians = new double[samples + 1];
                for (int i = 0; i <= samples; i++)
                {
                    // Evenly spaced parameters. Example: a range from 0 to 1 gives 0, 0.05, …, 1.
                    V[i] = range.Min + (range.Max - range.Min) * i / samples;
                    CylindricalPoints[i] = CartesianToUntippedCylindrical(ProfileVToPoint(V[i]));
                }
            }

            public WideVector3 CartesianToUntippedCylindrical(in WideVector3 point)
            {
                var temp = point;
                temp = InvSpinTransform.TransformCoord(temp);
                return CartesianToCylindrical(temp);
            }

            public WideVector3 CartesianToCylindrical(in WideVector3 point)
            {
                var temp = point;
                temp.XY = temp.XY.CartesianToPolar;
                return temp;
            }

            public WideVector3 ProfileVToPoint(double t)
            {
                return Profile.CurvePoint3D(RenderContext, t);
            }

            public double ProfilePointToV(in WideVector3 pos)
            {
                return Profile.CurvePointU(RenderContext, pos);
            }

            private WideVector3 ToUntippedCylindrical(WideVector3 cart)
            {
                return CartesianToUntippedCylindrical(cart);
            }
        }

        public const string TypeName = "IFCSURFACEOFREVOLUTION";

        public override int Dim { get { return 0; } }

        [ApexResource(320)]
        public IfcAxis1Placement AxisPosition { get { return GetChild<IfcAxis1Placement>(this); } }

        private static int distanceWarningCount;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            if (compress)
                IfcNode.CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }

        public override SampleContext GetSampleContext(RenderContext renderContext)
        {
            return new LocalSampleContext(this, renderContext);
        }

        public WideVector3 PointToIntermediate(in WideVector3 point, SampleContext sampleContext)
        {
            var context = (LocalSampleContext)sampleContext;
            ref var invSpinTransform = ref context.SpinTransform;
            ref var cylindricalPoints = ref context.CylindricalPoints;
            var localLength = cylindricalPoints.Length;
            // Moves the point out of the surface placement; CartesianToUntippedCylindrical then
            // undoes the spin transform.
            var localTransformedPoint = context.InvTransform.TransformCoord(point);
            var pos = context.CartesianToUntippedCylindrical(localTransformedPoint);
            return pos;
        }

        public override WideVector2 PointToUV(in WideVector3 point, SampleContext sampleContext)
        {
            var context = (LocalSampleContext)sampleContext;
            ref var invSpinTransform = ref context.SpinTransform;
            ref var cylindricalPoints = ref context.CylindricalPoints;
            var localLength = cylindricalPoints.Length;
            var localTransformedPoint = context.InvTransform.TransformCoord(point);
            var pos = context.CartesianToUntippedCylindrical(localTransformedPoint);

            double posX, posZ;
            // With a single sample there is no segment, so its angle and parameter are used
            // directly.
            if (localLength < 2)
            {
                posX = cylindricalPoints[0].Y;
                posZ = context.V[0];
            }
            else
            {
                // Only radius and height are compared. Every angle of the surface carries the same
                // profile, so the angle plays no part in finding the nearest segment.
                var closest = new ClosestSegment2DTracker(pos.XZ);
                var bestI = 0;
                for (var i = 0; i < localLength - 1; i++)
                {
                    var lhs = cylindricalPoints[i].XZ;
                    var rhs = cylindricalPoints[i + 1].XZ;
                    var segment2D = new WideLine2(lhs, rhs);
                    if (closest.Consider(segment2D))
                        bestI = i;
                }

                // Interpolates the profile's angle and its parameter at the closest point of the
                // best segment. The seam entry is added to the far end's angle.
                posX = VecExtensions.Lerp(cylindricalPoints[bestI].Y, cylindricalPoints[bestI + 1].Y + context.SeamAdjustRadians[bestI], closest.BestT);
                posZ = VecExtensions.Lerp(context.V[bestI], context.V[bestI + 1], closest.BestT);
                // Only counted: the uv computed here is returned even when the point lies off the
                // sampled profile.
                if (closest.ClosestDistanceSquared > context.MaxErrorSquared)
                    distanceWarningCount++;
            }

            // u is measured from the profile's own angle and wrapped once into [0, 2π). Example: a
            // point angle of −0.5 with a profile angle of 0.2 gives −0.7, which becomes about
            // 5.58.
            var relX = pos.Y - posX;

            if (relX < 0)
                relX += Math.PI * 2;
            if (relX >= Math.PI * 2)
                relX -= Math.PI * 2;
            var ra = relX / context.AngleUnitInRadians;
            return new WideVector2(ra, posZ);
        }

        public override WideRange2 UVSampleRange(SampleContext context)
        {
            // In degrees this is u from −180 to 180 and v from 0 to 360.
            var hPi = context.RadiansToAngleUnits(Math.PI);
            return new WideRange2
            {
                X = new WideRange1 { Min = -hPi, Max = hPi },
                Y = new WideRange1 { Min = 0, Max = hPi * 2 },
            };
        }
        /// <summary>
        /// 90 steps around the axis and 100 along the profile.
        /// </summary>
        public override Point UVSampleSteps { get { return new Point(90, 100); } }
        public override bool WrapsInU { get { return true; } }
    }
}
