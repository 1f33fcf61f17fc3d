/*
 * A linear element wrapping one parameter segment. The same field is exposed as
 * GeometricParameters for schemas up to RC2 and as DesignParameters from RC3, both under resource
 * 340. The nested-segment lookups in IfcAlignmentHorizontal and IfcAlignmentVertical cast
 * DesignParameters to their own segment type.
 */
using Apex;

namespace MiviVan.IFC4x3rc2
{
    [ApexResource(ClassID.IfcAlignmentSegment_4x3rc2)]
    public partial class IfcAlignmentSegment : IfcLinearElement
    {
        public new const string TypeName = "IFCALIGNMENTSEGMENT";

        #region Attributes

        IfcAlignmentParameterSegment designParameters;
        [ApexResource(340, MaxSchema = IfcFileSchema.gs.IFC4x3_RC2)]
        public IfcAlignmentParameterSegment GeometricParameters
        {
            get { return designParameters; }
        }
        [ApexResource(340, MinSchema = IfcFileSchema.gs.IFC4x3_RC3)]
        public IfcAlignmentParameterSegment DesignParameters
        {
            get { return designParameters; }
        }
        #endregion
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // The first child of type IfcAlignmentParameterSegment. Its concrete subclass decides
            // which alignment it serves.
            designParameters = GetChild<IfcAlignmentParameterSegment>();
            if (compress)
                CompressSubNodes();
        }
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref designParameters);
        }
    }
}
