/*
 * Models a solid swept along a directrix curve that lies on a reference surface. Start and end
 * parameters are read from attribute indexes 3 and 4 and serialized after the base's data. The
 * curve and the surface are child lookups, and no geometry builder is defined here.
 */
using System;
using Apex;

namespace MiviVan.IFC2x3
{
	[Serializable]
	[ApexResource(ClassID.IfcSurfaceCurveSweptAreaSolid)]
	public class IfcSurfaceCurveSweptAreaSolid : IfcSweptAreaSolid
	{
		public new const string TypeName = "IFCSURFACECURVESWEPTAREASOLID";

		#region Attributes

		/// <summary>
		/// Read with GetDouble rather than as a nullable value, so these fields hold a plain double
		/// even though the attribute is optional.
		/// </summary>
		private Double startParam; // : OPTIONAL IfcParameterValue
		private Double endParam; // : OPTIONAL IfcParameterValue

		#region Nested Getters

		[ApexResource(310)] // Json: Directrix
		public IfcCurve Directrix { get { return IfcNode.GetChild<IfcCurve>(this); } }
		[ApexResource(311)] // Json: StartParam
		public Double StartParam { get { return startParam; } }
		[ApexResource(312)] // Json: EndParam
		public Double EndParam { get { return endParam; } }
		[ApexResource(313)] // Json: ReferenceSurface
		public IfcSurface ReferenceSurface { get { return IfcNode.GetChild<IfcSurface>(this); } }

		#endregion

		#endregion

		public override void AssignAttributes(IfcNode parent, AssignContext context, Boolean compress)
		{
			base.AssignAttributes(parent, context, false);

			// The indexes start at 3, past the attributes the base class reads; endParam follows
			// at index 4.
			startParam = IfcNode.GetDouble(this, 3);
			endParam = IfcNode.GetDouble(this, 4);

			if (compress) { IfcNode.CompressSubNodes(this); }
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);

			ar.SerializeExFloat(ref startParam);
			ar.SerializeExFloat(ref endParam);
		}
	}
}
