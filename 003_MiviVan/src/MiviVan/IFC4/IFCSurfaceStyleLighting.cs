/*
 * A surface lighting style with four colours and no stored fields; each colour is fetched from the
 * child nodes when its property is read.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcSurfaceStyleLighting4)]
    public class IfcSurfaceStyleLighting : IfcPresentationItem
    {
        public const string TypeName = "IFCSURFACESTYLELIGHTING";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            if (compress)
                CompressSubNodes();
		}
		public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
		}

        [ApexResource(310)]
        public IfcColourRgb DiffuseTransmissionColour { get { return GetChild<IfcColourRgb>(0); } }
        [ApexResource(311)]
        public IfcColourRgb DiffuseReflectionColour { get { return GetChild<IfcColourRgb>(1); } }
        [ApexResource(312)]
        public IfcColourRgb TransmissionColour { get { return GetChild<IfcColourRgb>(2); } }
        [ApexResource(313)]
        public IfcColourRgb ReflectanceColour { get { return GetChild<IfcColourRgb>(3); } }
	}
}
