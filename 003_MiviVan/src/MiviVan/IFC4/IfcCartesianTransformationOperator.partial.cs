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
    }
}
