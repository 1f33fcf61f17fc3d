/*
 * Models a solid made by sweeping a disk along a directrix curve. It has a radius, an optional
 * inner radius, and start and end parameters, read from attribute indexes 1 to 4. The directrix is
 * a child lookup. Serialize writes radius, inner radius, start and end, in that order, after the
 * base's data.
 */
using System;
using Apex;

namespace MiviVan.IFC2x3
{
	[Serializable]
	[ApexResource(ClassID.IfcSweptDiskSolid)]
	public class IfcSweptDiskSolid : IfcSolidModel
	{
		public new const string TypeName = "IFCSWEPTDISKSOLID";

		#region Attributes

		/// <summary>
		/// Only the inner radius is nullable; it is null when attribute 2 gives no value.
		/// </summary>
		private Double? innerRadius; // : OPTIONAL IfcPositiveLengthMeasure
		private Double radius; // : IfcPositiveLengthMeasure
		private Double startParam; // : OPTIONAL IfcParameterValue
		private Double endParam; // : OPTIONAL IfcParameterValue

		#region Nested Getters

		[ApexResource(310)] // Json: Directrix
		public IfcCurve Directrix { get { return IfcNode.GetChild<IfcCurve>(this); } }
		[ApexResource(311)] // Json: Radius
		public Double Radius { get { return radius; } }
		[ApexResource(312)] // Json: InnerRadius
		public Double? InnerRadius { get { return innerRadius; } }
		[ApexResource(313)] // Json: StartParam
		public Double StartParam { get { return startParam; } }
		[ApexResource(314)] // Json: EndParam
		public Double EndParam { get { return endParam; } }

		#endregion

		#endregion

		public override void AssignAttributes(IfcNode parent, AssignContext context, Boolean compress)
		{
			base.AssignAttributes(parent, context, false);

			radius = IfcNode.GetDouble(this, 1);
			// GetOptionalDouble keeps an absent inner radius as null, while startParam and
			// endParam use GetDouble even though they are marked optional.
			innerRadius = IfcNode.GetOptionalDouble(this, 2);
			startParam = IfcNode.GetDouble(this, 3);
			endParam = IfcNode.GetDouble(this, 4);

			if (compress) { IfcNode.CompressSubNodes(this); }
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);

			ar.SerializeExFloat(ref radius);
			// The nullable inner radius goes through the nullable overload of SerializeExFloat,
			// between radius and startParam.
			ar.SerializeExFloat(ref innerRadius);
			ar.SerializeExFloat(ref startParam);
			ar.SerializeExFloat(ref endParam);
		}
	}
}
