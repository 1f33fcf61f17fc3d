/*
 * Stores a static structural load given as displacements: three optional translations along X, Y
 * and Z and three optional rotations about those axes. AssignAttributes fills the six fields from
 * attribute slots 1 to 6 after the base class has read its own attributes. Serialize archives them
 * in the same order after the base data. Each property returns its field unchanged, and that field
 * is null where the slot was empty.
 */
using Apex;
using MiviVan.IFC4;

// ReSharper disable InconsistentNaming
// ReSharper disable RedundantOverride
// ReSharper disable once CheckNamespace

/* From IFC schema (https://standards.buildingsmart.org/IFC/RELEASE/IFC2x3/TC1/HTML/ifcstructuralloadresource/content.htm). Not all of it is supported, and we have ignored the documentation.

ENTITY IfcStructuralLoadSingleDisplacement
  SUBTYPE OF (IfcStructuralLoadStatic);
	DisplacementX			:	OPTIONAL	IfcLengthMeasure;
	DisplacementY			:	OPTIONAL	IfcLengthMeasure;
	DisplacementZ			:	OPTIONAL	IfcLengthMeasure;
	RotationalDisplacementRX	:	OPTIONAL	IfcPlaneAngleMeasure;
	RotationalDisplacementRY	:	OPTIONAL	IfcPlaneAngleMeasure;
	RotationalDisplacementRZ	:	OPTIONAL	IfcPlaneAngleMeasure;
END_ENTITY;
*/

namespace MiviVan.IFC2x3 {
    [ApexResource(ClassID.IfcStructuralLoadSingleDisplacement)]
    public class IfcStructuralLoadSingleDisplacement : IfcStructuralLoadStatic {
        public const string TypeName = "IFCSTRUCTURALLOADSINGLEDISPLACEMENT";

        // ReSharper disable InconsistentNaming
        double? displacementX;
        double? displacementY;
        double? displacementZ;
        /// <summary>
        /// The rotational fields follow the translations, matching slots 4 to 6 and the last three
        /// archive writes.
        /// </summary>
        double? rotationalDisplacementRX;
        double? rotationalDisplacementRY;
        double? rotationalDisplacementRZ;
        // ReSharper restore InconsistentNaming

        //----------------------------------------------------------------------------
        [ApexResource(310)]
        public double? DisplacementX {
            get { return displacementX; }
        }

        [ApexResource(311)]
        public double? DisplacementY {
            get { return displacementY; }
        }

        [ApexResource(312)]
        public double? DisplacementZ {
            get { return displacementZ; }
        }

        [ApexResource(313)]
        public double? RotationalDisplacementRX {
            get { return rotationalDisplacementRX; }
        }

        [ApexResource(314)]
        public double? RotationalDisplacementRY {
            get { return rotationalDisplacementRY; }
        }

        [ApexResource(315)]
        public double? RotationalDisplacementRZ {
            get { return rotationalDisplacementRZ; }
        }

        //----------------------------------------------------------------------------
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            // Passing false keeps the base from compressing sub-nodes before the six slots below
            // are read; if compression is requested, it runs once at the end.
            base.AssignAttributes(parent, context, false);

            // Slot 0 is not read here; translations take slots 1 to 3 and rotations take 4 to 6,
            // the same sequence as the schema block above.
            displacementX = GetOptionalDouble(1);
            displacementY = GetOptionalDouble(2);
            displacementZ = GetOptionalDouble(3);
            rotationalDisplacementRX = GetOptionalDouble(4);
            rotationalDisplacementRY = GetOptionalDouble(5);
            rotationalDisplacementRZ = GetOptionalDouble(6);

            if (compress)
                CompressSubNodes();
        }

        //----------------------------------------------------------------------------
        public override void Serialize(Archive ar) {
            base.Serialize(ar);
            // Write order is X, Y, Z and then RX, RY, RZ; moving a line changes the position of
            // every value after it in the archive.
            ar.SerializeExFloat(ref displacementX);
            ar.SerializeExFloat(ref displacementY);
            ar.SerializeExFloat(ref displacementZ);
            ar.SerializeExFloat(ref rotationalDisplacementRX);
            ar.SerializeExFloat(ref rotationalDisplacementRY);
            ar.SerializeExFloat(ref rotationalDisplacementRZ);
        }
    } // IfcStructuralLoadSingleDisplacement
} // MiviVan.IFC2x3
