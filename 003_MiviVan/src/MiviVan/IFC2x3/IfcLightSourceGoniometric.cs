/*
 * Models a goniometric light. It has a 3D position, an optional RGB colour, a colour temperature,
 * a luminous flux, an emission source kind and a light distribution data source. Position, colour
 * and distribution source are child lookups. The two measures and the enum are read from attribute
 * indexes 6 to 8 and kept in fields, and the distribution source select comes from index 9.
 * Serialize appends the two doubles and the enum byte, in that order, after the base's data.
 */
using System;
using Apex;

namespace MiviVan.IFC2x3
{
    [Serializable]
    [ApexResource(ClassID.IfcLightSourceGoniometric)]
    public class IfcLightSourceGoniometric : IfcLightSource
    {
        public new const string TypeName = "IFCLIGHTSOURCEGONIOMETRIC";

        #region Attributes

        private Double colourTemperature; // : IfcThermodynamicTemperatureMeasure
        private Double luminousFlux; // : IfcLuminousFluxMeasure
        /// <summary>
        /// The enum is kept as a signed byte; LightEmissionSource casts it back to
        /// IfcLightEmissionSourceEnum on each read.
        /// </summary>
        private SByte lightEmissionSource; // : IfcLightEmissionSourceEnum

        #region Nested Getters

        [ApexResource(320)] // Json: Position
		public IfcAxis2Placement3D Position { get { return IfcNode.GetChild<IfcAxis2Placement3D>(this); } }
        [ApexResource(321)] // Json: ColourAppearance
		public IfcColourRgb ColourAppearance { get { return IfcNode.GetOptionalChild<IfcColourRgb>(this); } }
        [ApexResource(322)] // Json: ColourTemperature
		public Double ColourTemperature { get { return colourTemperature; } }
        [ApexResource(323)] // Json: LuminousFlux
		public Double LuminousFlux { get { return luminousFlux; } }
        [ApexResource(324)] // Json: LightEmissionSource
		public IfcLightEmissionSourceEnum LightEmissionSource { get { return (IfcLightEmissionSourceEnum)lightEmissionSource; } }
        [ApexResource(325)] // Json: LightDistributionDataSource
		public IfcLightDistributionDataSourceSelect LightDistributionDataSource { get { return IfcNode.GetChild<IfcLightDistributionDataSourceSelect>(this); } }

		#endregion

		#endregion

		public override void AssignAttributes(IfcNode parent, AssignContext context, Boolean compress)
		{
			base.AssignAttributes(parent, context, false);

			colourTemperature = IfcNode.GetDouble(this, 6);
			luminousFlux = IfcNode.GetDouble(this, 7);
			lightEmissionSource = IfcNode.GetEnum<IfcLightEmissionSourceEnum>(this, 8);
			// The select at index 9 also receives the caller's compress flag, and it is assigned
			// before this node compresses its own sub-nodes.
			IfcSelect.AssignAttributes<IfcLightDistributionDataSourceSelect>(this, 9, context, compress);

			if (compress) { IfcNode.CompressSubNodes(this); }
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);

			// These three fields come after the base's data in this fixed order, so reordering
			// them changes the archive layout.
			ar.SerializeExFloat(ref colourTemperature);
			ar.SerializeExFloat(ref luminousFlux);
			ar.Serialize(ref lightEmissionSource);
		}
	}
}
