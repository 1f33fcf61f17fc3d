/*
 * Models a point given by U and V parameters on a basis surface. The parameters come from
 * attribute indexes 1 and 2 and are serialized in U, V order after the base's data. The surface is
 * fetched as a child, and Dim is taken from it.
 */
using System;
using Apex;

namespace MiviVan.IFC2x3
{
    [Serializable]
    [ApexResource(ClassID.IfcPointOnSurface)]
    public class IfcPointOnSurface : IfcPoint
    {
        public new const string TypeName = "IFCPOINTONSURFACE";

        #region Attributes

        private Double pointParameterU; // : IfcParameterValue
        private Double pointParameterV; // : IfcParameterValue

        #region Nested Getters

        [ApexResource(310)] // Json: BasisSurface
		public IfcSurface BasisSurface { get { return IfcNode.GetChild<IfcSurface>(this); } }
        [ApexResource(311)] // Json: PointParameterU
		public Double PointParameterU { get { return pointParameterU; } }
        [ApexResource(312)] // Json: PointParameterV
		public Double PointParameterV { get { return pointParameterV; } }

		#endregion

		#region Nested Getters

		/// <summary>
		/// Each call fetches the surface child and returns its dimension.
		/// </summary>
		public override Int32 Dim { get { return BasisSurface.Dim; } }

		#endregion

		#endregion

		public override void AssignAttributes(IfcNode parent, AssignContext context, Boolean compress)
		{
			base.AssignAttributes(parent, context, false);

			// Index 0 is not read here, and U and V take indexes 1 and 2.
			pointParameterU = IfcNode.GetDouble(this, 1);
			pointParameterV = IfcNode.GetDouble(this, 2);

			if (compress) { IfcNode.CompressSubNodes(this); }
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);

			ar.SerializeExFloat(ref pointParameterU);
			ar.SerializeExFloat(ref pointParameterV);
		}
	}
}
