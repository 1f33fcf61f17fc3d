/*
 * Models a 2D offset curve: a basis curve child, an offset distance and a self-intersection flag.
 * Distance is read from attribute 1 and the flag from attribute 2. The dimension is not stored;
 * Dim asks the basis curve for it.
 */
using System;
using Apex;

namespace MiviVan.IFC2x3
{
    [Serializable]
    [ApexResource(ClassID.IfcOffsetCurve2D)]
    public class IfcOffsetCurve2D : IfcCurve
    {
        public new const string TypeName = "IFCOFFSETCURVE2D";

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

		#endregion

		#region Nested Getters

		/// <summary>
		/// Dim looks up the basis curve child on every call and returns that curve's dimension.
		/// </summary>
		public override Int32 Dim { get { return BasisCurve.Dim; } }

		#endregion

		#endregion

		public override void AssignAttributes(IfcNode parent, AssignContext context, Boolean compress)
		{
			base.AssignAttributes(parent, context, false);

			distance = IfcNode.GetDouble(this, 1);
			// False is passed as the default, which the flag gets when attribute 2 supplies no
			// value.
			selfIntersect = IfcNode.GetValue(this, 2, false);

			if (compress) { IfcNode.CompressSubNodes(this); }
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);

			// Distance is written before the flag, so the archive holds them in the opposite order
			// to the field declarations.
			ar.SerializeExFloat(ref distance);
			ar.Serialize(ref selfIntersect);
		}
	}
}
