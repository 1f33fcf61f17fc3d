/*
 * Links a material to its classification select entries. After the base assignment, every node
 * except the last is assigned as an IfcClassificationNotationSelect by its index, and then the
 * sub-nodes are compressed. Both the classifications and the classified material are read from the
 * children on access.
 */
using Apex;
using System;

namespace MiviVan.IFC2x3
{
	[ApexResource(ClassID.IfcMaterialClassificationRelationship)]
	public class IfcMaterialClassificationRelationship : IfcEntity
	{
		public const string TypeName = "IFCMATERIALCLASSIFICATIONRELATIONSHIP";

		public override Type[] ParentTypes { get { return new Type[] { typeof(IfcMaterial) }; } }


		[ApexResource(301)]
		public IfcClassificationNotationSelect[] MaterialClassifications
		{
			get
			{
				return GetChilds<IfcClassificationNotationSelect>();
			}
		}

		[ApexResource(302)]
		public IfcMaterial ClassifiedMaterial
		{
			get
			{
				return GetOptionalChild<IfcMaterial>();
			}
		}


		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress);

			// The last node is not treated as a select: with 3 nodes, indices 0 and 1 are
			// assigned; with 0 or 1 node, the loop does not run.
			int selectCount = Nodes.Length - 1;
			for (int i = 0; i < selectCount; i++)
			{
				IfcSelect.AssignAttributes<IfcClassificationNotationSelect>(this, i, context, compress);
			}
			CompressSubNodes();
		}
	}
}
