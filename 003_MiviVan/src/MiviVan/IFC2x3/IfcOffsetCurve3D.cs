/*
 * Models a 3D offset curve. It has a basis curve, an offset distance, a self-intersection flag and
 * a reference direction. Distance and the flag are read from attributes 1 and 2, and the curve and
 * the direction are child lookups. Dim is taken from the basis curve rather than stored.
 */
using System;
using Apex;

namespace MiviVan.IFC2x3
{
    [Serializable]
    [ApexResource(ClassID.IfcOffsetCurve3D)]
    public class IfcOffsetCurve3D : IfcCurve
    {
        public new const string TypeName = "IFCOFFSETCURVE3D";

        #region Attributes

        private Boolean selfIntersect; // : IfcBoolean
        private Double distance; // : IfcLengthMeasure

        #region Nested Getters

        [ApexResource(310)] // Json: BasisCurve
		public IfcCurve BasisCurve { get { return IfcNode.GetChild<IfcCurve>(this); } }
        [ApexResource(311)] // Json: Distance
		public Double Distance { get { return distance; } }
        [ApexResource(312)] // Json: SelfIntersect
		public Boolean SelfIntersect { get { return selfIntersect; } }
        [ApexResource(313)] // Json: RefDirection
		public IfcDirection RefDirection { get { return IfcNode.GetChild<IfcDirection>(this); } }

		#endregion

		#region Nested Getters

		/// <summary>
		/// Each call fetches the basis curve child and returns its dimension.
		/// </summary>
		public override Int32 Dim { get { return BasisCurve.Dim; } }

		#endregion

		#endregion

		public override void AssignAttributes(IfcNode parent, AssignContext context, Boolean compress)
		{
			base.AssignAttributes(parent, context, false);

			distance = IfcNode.GetDouble(this, 1);
			selfIntersect = IfcNode.GetValue(this, 2, false);

			if (compress) { IfcNode.CompressSubNodes(this); }
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);

			ar.SerializeExFloat(ref distance);
			// The distance and then the flag follow the base's data, which is the same order as in
			// IfcOffsetCurve2D.
			ar.Serialize(ref selfIntersect);
		}
	}
}
