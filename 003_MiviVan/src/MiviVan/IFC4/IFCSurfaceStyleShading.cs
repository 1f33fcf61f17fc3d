/*
 * A shading style holding a surface colour, found as a child node, and an optional transparency
 * read from attribute 1.
 */
using System;
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcSurfaceStyleShading4)]
    public class IfcSurfaceStyleShading : IfcPresentationItem
    {
        public const string TypeName = "IFCSURFACESTYLESHADING";

        protected double? transparency;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            transparency = GetOptionalDouble(1); // 0..1
            if (compress)
                CompressSubNodes();
		}
		public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // Archives older than V35 carry no transparency, so for them the field is neither
            // written nor read and keeps its current value.
            if (ar.Version >= ApexVersion.V35)
                ar.SerializeExFloat(ref transparency);
		}

        [ApexResource(310)]
        public IfcColourRgb SurfaceColour { get { return GetChild<IfcColourRgb>(); } }
        [ApexResource(311)]
        public double? Transparency { get { return transparency; } }
	}
}
