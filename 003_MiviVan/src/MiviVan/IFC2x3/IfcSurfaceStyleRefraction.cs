using Apex;
using MiviVan.IFC4;

// ReSharper disable InconsistentNaming
// ReSharper disable RedundantOverride
// ReSharper disable once CheckNamespace

/* From IFC schema (https://standards.buildingsmart.org/IFC/RELEASE/IFC2x3/TC1/HTML/ifcpresentationappearanceresource/content.htm). Not all of it is supported, and we have ignored the documentation.

ENTITY IfcSurfaceStyleRefraction
 SUBTYPE OF (IfcPresentationItem);
	RefractionIndex	:	OPTIONAL	IfcReal;
	DispersionFactor	:	OPTIONAL	IfcReal;
END_ENTITY;
*/

namespace MiviVan.IFC2x3 {
    /// <summary>
    /// Optional refraction index and dispersion factor.
    /// </summary>
    [ApexResource(ClassID.IfcSurfaceStyleRefraction)]
    public class IfcSurfaceStyleRefraction : IfcEntity {
        public const string TypeName = "IFCSURFACESTYLEREFRACTION";

        // ReSharper disable InconsistentNaming
        double? refractionIndex;
        double? dispersionFactor;
        // ReSharper restore InconsistentNaming

        //----------------------------------------------------------------------------
        [ApexResource(310)]
        public double? RefractionIndex {
            get { return refractionIndex; }
        }

        [ApexResource(311)]
        public double? DispersionFactor {
            get { return dispersionFactor; }
        }

        //----------------------------------------------------------------------------
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            // This entity has no base attribute slots to skip, so its reads start at slot 0.
            base.AssignAttributes(parent, context, false);

            // Both values are optional; null means not given, rather than 0.
            refractionIndex = GetOptionalDouble(0);
            dispersionFactor = GetOptionalDouble(1);

            // Compression runs only after both values have been read.
            if (compress)
                CompressSubNodes();
        }

        //----------------------------------------------------------------------------
        public override void Serialize(Archive ar) {
            // Keep this write order in step with the read order.
            base.Serialize(ar);
            ar.SerializeExFloat(ref refractionIndex);
            ar.SerializeExFloat(ref dispersionFactor);
        }
    } // IfcSurfaceStyleRefraction
} // MiviVan.IFC2x3
