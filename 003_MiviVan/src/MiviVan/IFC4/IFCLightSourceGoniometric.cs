/*
 * A goniometric light reads colour temperature, luminous flux and the emission source enum from
 * attributes 6 to 8, after the base light attributes. It attaches the distribution data at 9 as a
 * select child. Position and colour appearance are not read into fields here; they are found among
 * the child nodes by type when their properties are read.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcLightSourceGoniometric4)]
    public class IfcLightSourceGoniometric : IfcLightSource
    {
        public const string TypeName = "IFCLIGHTSOURCEGONIOMETRIC";

        double colourTemperature;
        double luminousFlux;
        /// <summary>
        /// Kept as the sbyte returned by GetEnum and cast back in LightEmissionSource.
        /// </summary>
        sbyte lightEmissionSource;

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            colourTemperature = GetDouble(6);
            luminousFlux = GetDouble(7);
            lightEmissionSource = GetEnum<IfcLightEmissionSourceEnum>(8);
            // Unlike the base call, this one receives the caller's compress flag.
            IfcSelect.AssignAttributes<IfcLightDistributionDataSourceSelect>(this, 9, context, compress);
            if (compress)
                CompressSubNodes();
		}
		public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // Written after the base intensities, with the enum byte last; stored data only lines
            // up if this order stays as it is.
            ar.SerializeExFloat(ref colourTemperature);
            ar.SerializeExFloat(ref luminousFlux);
            ar.Serialize(ref lightEmissionSource);
		}
        [ApexResource(320)]
        public IfcAxis2Placement3D Position { get { return GetChild<IfcAxis2Placement3D>(); } }
        [ApexResource(321)]
        public IfcColourRgb ColourAppearance { get { return GetOptionalChild<IfcColourRgb>(); } }
        [ApexResource(322)]
        public double ColourTemperature { get { return colourTemperature; } }
        [ApexResource(323)]
        public double LuminousFlux { get { return luminousFlux; } }
        [ApexResource(324)]
        public IfcLightEmissionSourceEnum LightEmissionSource { get { return (IfcLightEmissionSourceEnum)lightEmissionSource; } }
        [ApexResource(325)]
        public IfcLightDistributionDataSourceSelect LightDistributionDataSource { get { return GetChild<IfcLightDistributionDataSourceSelect>(); } }
    }
}
