/*
 * Adds a predefined surface-type enumeration and an optional thickness to an IFC2x3 structural
 * member. Both are read from positions 7 and 8 after the base attributes and streamed in that
 * order after the base fields.
 */
using Apex;


namespace MiviVan.IFC2x3
{
    ////////////////////////////////////////
    // IfcStructuralSurfaceMember INSTANCES
    ////////////////////////////////////////

    [ApexResource(ClassID.IfcStructuralSurfaceMember)]
    public class IfcStructuralSurfaceMember : IfcStructuralMember, IStructuralAnalysisDomain
    {
        public const string TypeName = "IFCSTRUCTURALSURFACEMEMBER";

        /// <summary>
        /// Nullable to hold what GetOptionalDouble returns for the optional position 8.
        /// </summary>
        private double? thickness;
        private sbyte predefinedType;

        #region attributes

        [ApexResource(330)]
        public IfcStructuralSurfaceTypeEnum PredefinedType { get { return (IfcStructuralSurfaceTypeEnum)predefinedType; } }

        [ApexResource(331)]
        public double? Thickness { get { return thickness; } }

        #endregion attributes

        #region initialization overrides

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // False defers compression until both positions are read.
            base.AssignAttributes(parent, context, false);

            this.predefinedType = GetEnum<IfcStructuralSurfaceTypeEnum>(this, 7);
            this.thickness = GetOptionalDouble(this, 8);

            if (compress)
                CompressSubNodes(this);
        }

        #endregion initialization overrides
        #region serialization overrides

        public override void Serialize(Apex.Archive ar)
        {
            base.Serialize(ar);
        {
            // The enum goes first as an sbyte and the thickness second as a nullable float;
            // swapping them would break reading archives written in this order.
            sbyte localValue = this.predefinedType;
            ar.Serialize(ref localValue);
            this.predefinedType = localValue;
        }
        {
            double? localValue = this.thickness;
            ar.SerializeExFloat(ref localValue);
            this.thickness = localValue;
        }
        }
        #endregion serialization overrides
    }
}
