using Apex;
using MiviVan.IFC4;

// ReSharper disable InconsistentNaming
// ReSharper disable RedundantOverride
// ReSharper disable once CheckNamespace

/* From IFC schema (https://standards.buildingsmart.org/IFC/RELEASE/IFC2x3/TC1/HTML/ifcstructuralloadresource/content.htm). Not all of it is supported, and we have ignored the documentation.

ENTITY IfcStructuralLoadPlanarForce
  SUBTYPE OF (IfcStructuralLoadStatic);
	PlanarForceX	:	OPTIONAL IfcPlanarForceMeasure;
	PlanarForceY	:	OPTIONAL IfcPlanarForceMeasure;
	PlanarForceZ	:	OPTIONAL IfcPlanarForceMeasure;
END_ENTITY;
*/

namespace MiviVan.IFC2x3 {
    /// <summary>
    /// Planar force components of a static structural load.
    /// </summary>
    [ApexResource(ClassID.IfcStructuralLoadPlanarForce)]
    public class IfcStructuralLoadPlanarForce : IfcStructuralLoadStatic {
        public const string TypeName = "IFCSTRUCTURALLOADPLANARFORCE";

        // ReSharper disable InconsistentNaming
        double? planarForceX;
        double? planarForceY;
        double? planarForceZ;
        // ReSharper restore InconsistentNaming

        //----------------------------------------------------------------------------
        [ApexResource(310)]
        public double? PlanarForceX {
            get { return planarForceX; }
        }

        [ApexResource(311)]
        public double? PlanarForceY {
            get { return planarForceY; }
        }

        [ApexResource(312)]
        public double? PlanarForceZ {
            get { return planarForceZ; }
        }

        //----------------------------------------------------------------------------
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            // Slot 0 is read by the base, so the components take slots 1 to 3.
            base.AssignAttributes(parent, context, false);

            // The components are optional; null stands for not given, which is not the same as a
            // force of zero.
            planarForceX = GetOptionalDouble(1);
            planarForceY = GetOptionalDouble(2);
            planarForceZ = GetOptionalDouble(3);

            // Compression happens once, after all the slots are read.
            if (compress)
                CompressSubNodes();
        }

        //----------------------------------------------------------------------------
        public override void Serialize(Archive ar) {
            // The base state is written first, then X, Y, Z in that fixed order; reads depend on
            // the same order.
            base.Serialize(ar);
            ar.SerializeExFloat(ref planarForceX);
            ar.SerializeExFloat(ref planarForceY);
            ar.SerializeExFloat(ref planarForceZ);
        }
    } // IfcStructuralLoadPlanarForce
} // MiviVan.IFC2x3
