/*
 * Adds varying thickness to a structural surface member: the extra thickness values are a double
 * list at attribute index 9, and the location is the one IfcShapeAspect child. The list is
 * archived after the base fields, while the child is looked up on each access.
 */
using Apex;

namespace MiviVan.IFC2x3
{
	[ApexResource(ClassID.IfcStructuralSurfaceMemberVarying)]		
	public class IfcStructuralSurfaceMemberVarying : IfcStructuralSurfaceMember, IStructuralAnalysisDomain
	{
		public new const string TypeName = "IFCSTRUCTURALSURFACEMEMBERVARYING";
		
		private double[] subsequentThickness;

		[ApexResource(340)]
		public double[] SubsequentThickness
		{
			get
			{
				return subsequentThickness;
			}
		}

		[ApexResource(341)]
		public IfcShapeAspect VaryingThicknessLocation
		{
			get
			{
				// Uses the overload without an index, so this returns the IfcShapeAspect child
				// rather than one at a given position.
				return GetChild<IfcShapeAspect>(this);
			}
		}

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
			// Read before compression, from attribute index 9.
			this.subsequentThickness = GetDoubleList(this, 9);
            if (compress)
            {				
				CompressSubNodes(this);
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
			// Only the thickness list is archived; the location comes from the child nodes.
			ar.SerializeUpgradedFloatArray(ref this.subsequentThickness );
        }
    }
}
