using Apex;
using MiviVan.IFC4;

// ReSharper disable InconsistentNaming
// ReSharper disable RedundantOverride
// ReSharper disable once CheckNamespace

/* From IFC schema (https://standards.buildingsmart.org/IFC/RELEASE/IFC2x3/TC1/HTML/ifcstructuralloadresource/content.htm). Not all of it is supported, and we have ignored the documentation.

ENTITY IfcStructuralLoadLinearForce
  SUBTYPE OF (IfcStructuralLoadStatic);
	LinearForceX	:	OPTIONAL IfcLinearForceMeasure;
	LinearForceY	:	OPTIONAL IfcLinearForceMeasure;
	LinearForceZ	:	OPTIONAL IfcLinearForceMeasure;
	LinearMomentX	:	OPTIONAL IfcLinearMomentMeasure;
	LinearMomentY	:	OPTIONAL IfcLinearMomentMeasure;
	LinearMomentZ	:	OPTIONAL IfcLinearMomentMeasure;
END_ENTITY;
*/

namespace MiviVan.IFC2x3 {
    /// <summary>
    /// Linear force and moment components of a static structural load.
    /// </summary>
    [ApexResource(ClassID.IfcStructuralLoadLinearForce)]
    public class IfcStructuralLoadLinearForce : IfcStructuralLoadStatic {
        public const string TypeName = "IFCSTRUCTURALLOADLINEARFORCE";

        // ReSharper disable InconsistentNaming
        double? linearForceX;
        double? linearForceY;
        double? linearForceZ;
        double? linearMomentX;
        double? linearMomentY;
        double? linearMomentZ;
        // ReSharper restore InconsistentNaming

        //----------------------------------------------------------------------------
        [ApexResource(310)]
        public double? LinearForceX {
            get { return linearForceX; }
        }

        [ApexResource(311)]
        public double? LinearForceY {
            get { return linearForceY; }
        }

        [ApexResource(312)]
        public double? LinearForceZ {
            get { return linearForceZ; }
        }

        [ApexResource(313)]
        public double? LinearMomentX {
            get { return linearMomentX; }
        }

        [ApexResource(314)]
        public double? LinearMomentY {
            get { return linearMomentY; }
        }

        [ApexResource(315)]
        public double? LinearMomentZ {
            get { return linearMomentZ; }
        }

        //----------------------------------------------------------------------------
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            // Slot 0 is read by the base, so the components start at slot 1.
            base.AssignAttributes(parent, context, false);

            // Each component is optional. Null means the component was not given, not that it is
            // zero, so any summing code has to treat the two cases separately.
            linearForceX = GetOptionalDouble(1);
            linearForceY = GetOptionalDouble(2);
            linearForceZ = GetOptionalDouble(3);
            // The moments follow the forces, in slots 4 to 6.
            linearMomentX = GetOptionalDouble(4);
            linearMomentY = GetOptionalDouble(5);
            linearMomentZ = GetOptionalDouble(6);

            // Sub-nodes are compressed once, after everything has been read.
            if (compress)
                CompressSubNodes();
        }

        //----------------------------------------------------------------------------
        public override void Serialize(Archive ar) {
            // Archive order is fixed: forces X, Y, Z, then moments X, Y, Z. Reordering breaks
            // archives already stored.
            base.Serialize(ar);
            ar.SerializeExFloat(ref linearForceX);
            ar.SerializeExFloat(ref linearForceY);
            ar.SerializeExFloat(ref linearForceZ);
            ar.SerializeExFloat(ref linearMomentX);
            ar.SerializeExFloat(ref linearMomentY);
            ar.SerializeExFloat(ref linearMomentZ);
        }
    } // IfcStructuralLoadLinearForce
} // MiviVan.IFC2x3
