/*
 * Models a positional light with a position point child and four numeric attributes: radius and
 * the constant, distance and quadric attenuation. AssignAttributes reads them from attribute
 * indexes 5 to 8, and Serialize appends them in the same order after the base's data.
 */
using System;
using Apex;

namespace MiviVan.IFC2x3
{
    [Serializable]
    [ApexResource(ClassID.IfcLightSourcePositional)]
    public class IfcLightSourcePositional : IfcLightSource
    {
        public new const string TypeName = "IFCLIGHTSOURCEPOSITIONAL";

        #region Attributes

        private Double radius; // : IfcNonNegativeLengthMeasure
        private Double constantAttenuation; // : REAL
        private Double distanceAttenuation; // : REAL
        private Double quadricAttenuation; // : REAL

        #region Nested Getters

        [ApexResource(320)] // Json: Position
		public IfcCartesianPoint Position { get { return IfcNode.GetChild<IfcCartesianPoint>(this); } }
        [ApexResource(321)] // Json: Radius
		public Double Radius { get { return radius; } }
        [ApexResource(322)] // Json: ConstantAttenuation
		public Double ConstantAttenuation { get { return constantAttenuation; } }
        [ApexResource(323)] // Json: DistanceAttenuation
		public Double DistanceAttenuation { get { return distanceAttenuation; } }
        [ApexResource(324)] // Json: QuadricAttenuation
		public Double QuadricAttenuation { get { return quadricAttenuation; } }

		#endregion

		#endregion

		public override void AssignAttributes(IfcNode parent, AssignContext context, Boolean compress)
		{
			base.AssignAttributes(parent, context, false);

			// The indexes start at 5, after the attributes the base class reads; for example,
			// constantAttenuation is taken from index 6 and quadricAttenuation from index 8.
			radius = IfcNode.GetDouble(this, 5);
			constantAttenuation = IfcNode.GetDouble(this, 6);
			distanceAttenuation = IfcNode.GetDouble(this, 7);
			quadricAttenuation = IfcNode.GetDouble(this, 8);

			if (compress) { IfcNode.CompressSubNodes(this); }
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);

			// The write order here matches the read order in AssignAttributes: radius first, then
			// constant, distance and quadric attenuation.
			ar.SerializeExFloat(ref radius);
			ar.SerializeExFloat(ref constantAttenuation);
			ar.SerializeExFloat(ref distanceAttenuation);
			ar.SerializeExFloat(ref quadricAttenuation);
		}
	}
}
