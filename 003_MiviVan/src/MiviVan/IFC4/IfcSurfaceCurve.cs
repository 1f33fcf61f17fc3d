using System;
using Apex;

namespace MiviVan.IFC4
{
    /// <summary>
    /// A curve on one or two surfaces, given both as a 3D curve and as parameter-space curves.
    /// </summary>
    [Serializable]
    [ApexResource(ClassID.IfcSurfaceCurve)]
    internal class IfcSurfaceCurve : IfcCurve
    {
        /// <summary>
        /// IFCSURFACECURVE
        /// </summary>
        public const string TypeName = "IFCSURFACECURVE";

        /// <summary>
        /// Stored as sbyte to keep the archived node small; cast back to the enum on read.
        /// </summary>
        private sbyte eMasterRepresentation;

        [ApexResource(310)]
        public IfcCurve Curve3D
        {
            get { return GetChild<IfcCurve>(); }
        }

        [ApexResource(311)]
        public IfcPcurve[] AssociatedGeometry
        {
            // Attribute 1 holds the list of parameter-space curves.
            get { return GetList<IfcPcurve>(this, 1, false); }
        }

        [ApexResource(312)]
        public IfcPreferredSurfaceCurveRepresentation MasterRepresentation
        {
            get { return (IfcPreferredSurfaceCurveRepresentation)eMasterRepresentation; }
        }

        /// <summary>
        /// Get the dim of representation
        /// </summary>
        public override int Dim
        {
            get { return 3; }
        }

        /// <summary>
        /// Assign attributes from a list of unparsed attributes
        /// </summary>
        /// <param name="parent">The parent nod</param>
        /// <param name="context">The <see cref="AssignContext"/> that contains temporary information</param>
        /// <param name="compress">Compress (release information) after performed task</param>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            // Attribute 2 is required, so GetEnum is used rather than the optional form.
            eMasterRepresentation = (sbyte)GetEnum<IfcPreferredSurfaceCurveRepresentation>(this, 2);
        }

        /// <summary>
        /// Serialize the IfcSurfaceCurve
        /// </summary>
        /// <param name="ar">The <see cref="Archive"/> used for serialization</param>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref eMasterRepresentation);
        }

        /// <summary>
        /// Picks the representation the file marks as preferred; any value not matched falls back
        /// to the 3D curve.
        /// </summary>
        public IfcCurve MasterCurve()
        {
            switch (MasterRepresentation)
            {
                case IfcPreferredSurfaceCurveRepresentation.CURVE3D:
                    return Curve3D;

                case IfcPreferredSurfaceCurveRepresentation.PCURVE_S1:
                    // PCURVE_S1 and PCURVE_S2 index the associated list directly, so the list must
                    // hold one or two entries respectively or this throws.
                    return AssociatedGeometry[0];

                case IfcPreferredSurfaceCurveRepresentation.PCURVE_S2:
                    return AssociatedGeometry[1];

                default:
                    return Curve3D;
            }
        }
    }
}
