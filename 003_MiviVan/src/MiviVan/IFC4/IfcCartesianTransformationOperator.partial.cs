using Apex;
using System;


namespace MiviVan.IFC4
{
    /// <summary>
    /// Attributes 0 and 1 are the optional axes, 2 is the origin and 3 is the scale. Derived
    /// classes read further attributes after these.
    /// </summary>
    public abstract class IfcCartesianTransformationOperator : IfcGeometricRepresentationItem
    {
        private WideVector3 localOrigin;
        protected double scale;
        private IfcDirection axis1;
        private IfcDirection axis2;

        [ApexResource(293)]
        public WideVector3 LocalOriginAsWideVector3 => localOrigin;
        [ApexResource(301)]
        public IfcDirection Axis1 => axis1;
        [ApexResource(302)]
        public IfcDirection Axis2 => axis2;
        [ApexResource(303)]
        public IfcCartesianPoint LocalOrigin => this.GetChild<IfcCartesianPoint>();
        [ApexResource(304)]
        public double Scale => scale;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            axis1 = IfcNull.SetOptionalValueAsNull<IfcDirection>(this, 0) as IfcDirection;
            axis2 = IfcNull.SetOptionalValueAsNull<IfcDirection>(this, 1) as IfcDirection;

            // The origin is cached as a vector at assign time, and it is that cached vector, not
            // the child point, that gets serialized.
            localOrigin = LocalOrigin.ToWideVector3();
            // The scale defaults to 1 when the attribute is absent.
            scale = this.GetDouble(3, 1);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            localOrigin.Serialize(ar);
            ar.SerializeExFloat(ref scale);

            // Axes were added in V55; older archives leave them as they were.
            if (ar.Version >= ApexVersion.V55)
            {
                ar.Serialize(ref axis1);
                ar.Serialize(ref axis2);
            }

        }

        public override string ToString() => $"{base.ToString()}={LocalOrigin}";

        /// <summary>
        /// Both scales default to the uniform scale; subclasses may supply non-uniform values.
        /// </summary>
        public virtual double? Scale2 => scale;

        public virtual double? Scale3 => scale;

        /// <summary>
        /// The operator as a matrix: the mapped item's coordinates go through it after the map's origin.
        /// </summary>
        public WideMatrix43 Transform => Matrix(axis1?.DirectionRatiosAsWideVector3, (this as IfcCartesianTransformationOperator3D)?.Axis3?.DirectionRatiosAsWideVector3,
            localOrigin, scale, Scale2 ?? scale, Scale3 ?? scale);

        /// <summary>
        /// The file format's base axes: Z is Axis3 or up, X is Axis1 (or the X axis) made
        /// perpendicular to Z, Y completes the frame; each axis is scaled, then moved to the origin.
        /// </summary>
        internal static WideMatrix43 Matrix(WideVector3? axis1, WideVector3? axis3, in WideVector3 origin, double scale1, double scale2, double scale3)
        {
            var frame = new WideMatrix43
            {
                XDirection = axis1 ?? new WideVector3(1, 0, 0),
                ZDirection = axis3 ?? new WideVector3(0, 0, 1),
            }.RenormalizedFromZX();
            frame.XDirection = frame.XDirection * scale1;
            frame.YDirection = frame.YDirection * scale2;
            frame.ZDirection = frame.ZDirection * scale3;
            frame.Translation = origin;
            return frame;
        }
    }
}
