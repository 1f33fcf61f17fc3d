using Apex;
using MiviVan.IFC4;

// ReSharper disable InconsistentNaming
// ReSharper disable RedundantOverride
// ReSharper disable once CheckNamespace

/* From IFC schema (https://standards.buildingsmart.org/IFC/RELEASE/IFC2x3/TC1/HTML/ifcstructuralloadresource/content.htm). Not all of it is supported, and we have ignored the documentation.

ENTITY IfcStructuralLoadSingleForce
  SUBTYPE OF (IfcStructuralLoadStatic);
	ForceX			:	OPTIONAL	IfcForceMeasure;
	ForceY			:	OPTIONAL	IfcForceMeasure;
	ForceZ			:	OPTIONAL	IfcForceMeasure;
	MomentX		:	OPTIONAL	IfcTorqueMeasure;
	MomentY		:	OPTIONAL	IfcTorqueMeasure;
	MomentZ		:	OPTIONAL	IfcTorqueMeasure;
END_ENTITY;
*/

namespace MiviVan.IFC2x3 {
    /// <summary>
    /// Force and moment components of a single static structural load.
    /// </summary>
    [ApexResource(ClassID.IfcStructuralLoadSingleForce)]
    public class IfcStructuralLoadSingleForce : IfcStructuralLoadStatic {
        public const string TypeName = "IFCSTRUCTURALLOADSINGLEFORCE";

        // ReSharper disable InconsistentNaming
        double? forceX;
        double? forceY;
        double? forceZ;
        double? momentX;
        double? momentY;
        double? momentZ;
        // ReSharper restore InconsistentNaming

        //----------------------------------------------------------------------------
        [ApexResource(310)]
        public double? ForceX {
            get { return forceX; }
        }

        [ApexResource(311)]
        public double? ForceY {
            get { return forceY; }
        }

        [ApexResource(312)]
        public double? ForceZ {
            get { return forceZ; }
        }

        [ApexResource(313)]
        public double? MomentX {
            get { return momentX; }
        }

        [ApexResource(314)]
        public double? MomentY {
            get { return momentY; }
        }

        [ApexResource(315)]
        public double? MomentZ {
            get { return momentZ; }
        }

        //----------------------------------------------------------------------------
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            // Slot 0 is read by the base, so the components take slots 1 to 6.
            base.AssignAttributes(parent, context, false);

            // Each component is optional; null means absent, not zero.
            forceX = GetOptionalDouble(1);
            forceY = GetOptionalDouble(2);
            forceZ = GetOptionalDouble(3);
            // The moments follow the forces, in slots 4 to 6.
            momentX = GetOptionalDouble(4);
            momentY = GetOptionalDouble(5);
            momentZ = GetOptionalDouble(6);

            // Compression comes last, once all the slots have been read.
            if (compress)
                CompressSubNodes();
        }

        //----------------------------------------------------------------------------
        public override void Serialize(Archive ar) {
            // The archive order matches the read order: forces, then moments.
            base.Serialize(ar);
            ar.SerializeExFloat(ref forceX);
            ar.SerializeExFloat(ref forceY);
            ar.SerializeExFloat(ref forceZ);
            ar.SerializeExFloat(ref momentX);
            ar.SerializeExFloat(ref momentY);
            ar.SerializeExFloat(ref momentZ);
        }
    } // IfcStructuralLoadSingleForce
} // MiviVan.IFC2x3
