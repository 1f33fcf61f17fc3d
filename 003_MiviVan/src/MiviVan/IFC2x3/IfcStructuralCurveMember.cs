/*
 * Adds a predefined curve-type enumeration to an IFC2x3 structural member, read from position 7
 * after the base attributes and written as an sbyte after the base fields.
 */
using Apex;


namespace MiviVan.IFC2x3
{
    ////////////////////////////////////////
    // IfcStructuralCurveMember INSTANCES
    ////////////////////////////////////////

    [ApexResource(ClassID.IfcStructuralCurveMember)]
    public class IfcStructuralCurveMember : IfcStructuralMember, IStructuralAnalysisDomain
    {
        public const string TypeName = "IFCSTRUCTURALCURVEMEMBER";

        /// <summary>
        /// Raw enum value, cast to IfcStructuralCurveTypeEnum by the getter.
        /// </summary>
        private sbyte predefinedType;

        #region attributes

        [ApexResource(330)]
        public IfcStructuralCurveTypeEnum PredefinedType {  get { return (IfcStructuralCurveTypeEnum)predefinedType; } }

        #endregion attributes

        #region initialization overrides

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // False defers compression to the end of this method.
            base.AssignAttributes(parent, context, false);

            this.predefinedType = GetEnum<IfcStructuralCurveTypeEnum>(this, 7);

            if (compress)
                CompressSubNodes(this);
        }

        #endregion initialization overrides
        #region serialization overrides

        public override void Serialize(Apex.Archive ar)
        {
            base.Serialize(ar);
        {
            // One sbyte follows the base fields, and reading and writing must both keep it in this
            // position.
            sbyte localValue = this.predefinedType;
            ar.Serialize(ref localValue);
            this.predefinedType = localValue;
        }
        }
        #endregion serialization overrides
    }
}
