/*
 * Models a planar extent as two lengths, read from attribute indexes 0 and 1. Serialize appends
 * them in X, Y order after the base's data.
 */
using System;
using Apex;

namespace MiviVan.IFC2x3
{
    [Serializable]
    [ApexResource(ClassID.IfcPlanarExtent)]
    public class IfcPlanarExtent : IfcGeometricRepresentationItem
    {
        public new const string TypeName = "IFCPLANAREXTENT";

        #region Attributes

        private Double sizeInX; // : IfcLengthMeasure
        private Double sizeInY; // : IfcLengthMeasure

        #region Nested Getters

        [ApexResource(310)] // Json: SizeInX
		public Double SizeInX { get { return sizeInX; } }
        [ApexResource(311)] // Json: SizeInY
		public Double SizeInY { get { return sizeInY; } }

		#endregion

		#endregion

		public override void AssignAttributes(IfcNode parent, AssignContext context, Boolean compress)
		{
			base.AssignAttributes(parent, context, false);

			// The indexes start at 0 here, unlike subtypes that skip attributes their base reads;
			// for example, sizeInY comes from index 1.
			sizeInX = IfcNode.GetDouble(this, 0);
			sizeInY = IfcNode.GetDouble(this, 1);

			if (compress) { IfcNode.CompressSubNodes(this); }
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);

			ar.SerializeExFloat(ref sizeInX);
			ar.SerializeExFloat(ref sizeInY);
		}
	}
}
