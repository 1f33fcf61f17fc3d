using Apex;
using MiviVan.IFC4;

// ReSharper disable InconsistentNaming
// ReSharper disable RedundantOverride
// ReSharper disable once CheckNamespace

/* From IFC schema (https://standards.buildingsmart.org/IFC/RELEASE/IFC2x3/TC1/HTML/ifcstructuralloadresource/content.htm). Not all of it is supported, and we have ignored the documentation.

ENTITY IfcStructuralLoadTemperature
  SUBTYPE OF (IfcStructuralLoadStatic);
	DeltaTConstant	:	OPTIONAL	IfcThermodynamicTemperatureMeasure;
	DeltaTY			:	OPTIONAL	IfcThermodynamicTemperatureMeasure;
	DeltaTZ			:	OPTIONAL	IfcThermodynamicTemperatureMeasure;
END_ENTITY;
*/

namespace MiviVan.IFC2x3 {
    /// <summary>
    /// Temperature changes applied as a static structural load.
    /// </summary>
    [ApexResource(ClassID.IfcStructuralLoadTemperature)]
    public class IfcStructuralLoadTemperature : IfcStructuralLoadStatic {
        public const string TypeName = "IFCSTRUCTURALLOADTEMPERATURE";

        // ReSharper disable InconsistentNaming
        double? deltaT_Constant;
        double? deltaT_Y;
        double? deltaT_Z;
        // ReSharper restore InconsistentNaming

        //----------------------------------------------------------------------------
        [ApexResource(310)]
        public double? DeltaT_Constant {
            get { return deltaT_Constant; }
        }

        [ApexResource(311)]
        public double? DeltaT_Y {
            get { return deltaT_Y; }
        }

        [ApexResource(312)]
        public double? DeltaT_Z {
            get { return deltaT_Z; }
        }

        //----------------------------------------------------------------------------
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            // Slot 0 belongs to the base, so the three temperature values take slots 1 to 3.
            base.AssignAttributes(parent, context, false);

            // All three are optional; null means not given, which is not the same as no change.
            deltaT_Constant = GetOptionalDouble(1);
            deltaT_Y = GetOptionalDouble(2);
            deltaT_Z = GetOptionalDouble(3);

            // Compression runs once, after all slots have been read.
            if (compress)
                CompressSubNodes();
        }

        //----------------------------------------------------------------------------
        public override void Serialize(Archive ar) {
            // The archive order is constant, then Y, then Z; it must match the read order.
            base.Serialize(ar);
            ar.SerializeExFloat(ref deltaT_Constant);
            ar.SerializeExFloat(ref deltaT_Y);
            ar.SerializeExFloat(ref deltaT_Z);
        }
    } // IfcStructuralLoadTemperature
} // MiviVan.IFC2x3
