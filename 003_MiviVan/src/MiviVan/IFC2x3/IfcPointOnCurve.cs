/*
 * Models a point given by a parameter on a basis curve. The parameter is read from attribute 1 and
 * serialized after the base's data, and the curve is a child lookup.
 */
using System;
using Apex;

namespace MiviVan.IFC2x3
{
    [Serializable]
    [ApexResource(ClassID.IfcPointOnCurve)]
    public class IfcPointOnCurve : IfcPoint
    {
        public new const string TypeName = "IFCPOINTONCURVE";

        #region Attributes

        private Double pointParameter; // : IfcParameterValue

        #region Nested Getters

        [ApexResource(310)] // Json: BasisCurve
		public IfcCurve BasisCurve { get { return IfcNode.GetChild<IfcCurve>(this); } }
        [ApexResource(311)] // Json: PointParameter
		public Double PointParameter { get { return pointParameter; } }

		#endregion

		#region Nested Getters

		/// <summary>
		/// The point's dimension is the basis curve's dimension, looked up each call; there is no
		/// stored value.
		/// </summary>
		public override Int32 Dim { get { return BasisCurve.Dim; } }

		#endregion

		#endregion

		public override void AssignAttributes(IfcNode parent, AssignContext context, Boolean compress)
		{
			base.AssignAttributes(parent, context, false);

			pointParameter = IfcNode.GetDouble(this, 1);

			if (compress) { IfcNode.CompressSubNodes(this); }
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);

			ar.SerializeExFloat(ref pointParameter);
		}
	}
}
