/*
 * Models a faceted B-rep solid that has inner void shells. Voids takes every closed-shell child
 * except the first. FaceSets puts those voids in front of the base's face sets, so code that
 * consumes faces gets the voids and the base shells as one sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Apex;

namespace MiviVan.IFC2x3
{
	[Serializable]
	[ApexResource(ClassID.IfcFacetedBrepWithVoids)]
	public class IfcFacetedBrepWithVoids : IfcManifoldSolidBrep
	{
		public new const string TypeName = "IFCFACETEDBREPWITHVOIDS";

		#region Attributes

		#region Nested Getters

		[ApexResource(350)] // Json: Voids
		public IfcClosedShell[] Voids { get { return IfcNode.GetChilds<IfcClosedShell>(this).Skip(1).ToArray(); } }

		#endregion

		#endregion

		public override void AssignAttributes(IfcNode parent, AssignContext context, Boolean compress)
		{
			base.AssignAttributes(parent, context, false);

			if (compress) { IfcNode.CompressSubNodes(this); }
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
		}

		public override IEnumerable<IfcConnectedFaceSet> FaceSets => Voids.Concat(base.FaceSets);
	}
}
