/*
 * Group assignment with a numeric factor: the factor is read from attribute index 7, defaulting to
 * 0.0, and archived after the base fields with SerializeExFloat.
 */
using System;
using System.Linq;
using Apex;
using Newtonsoft.Json;


namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcRelAssignsToGroupByFactor4)]
	public class IfcRelAssignsToGroupByFactor : IfcRelAssignsToGroup
	{
		public const string TypeName = "IFCRELASSIGNSTOGROUPBYFACTOR";

		#region Attributes
		[ApexResource(320)]
		public override IfcObjectDefinition[] RelatedObjects 
		{
			get {
				var childs = GetChilds<IfcObjectDefinition>();
				return childs.Take(childs.Count() - 1).ToArray();
			}
		}

		[ApexResource(340)]
		public double Factor => factor;
		#endregion

		#region Methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			factor = GetDouble(this, 7, 0.0);
			if(compress) {
				CompressSubNodes(this);
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// Written after base.Serialize, so in the archive the factor follows every inherited
			// field; moving this call would change that layout.
			ar.SerializeExFloat(ref factor);
		}
		#endregion

		#region Private

		double factor;
		#endregion
	}
}
