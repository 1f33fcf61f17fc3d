/*
 * Holds up to three optional slippage lengths, one per axis, for a structural connection
 * condition. AssignAttributes reads them from slots 1 to 3 once the base class is done. Serialize
 * writes them in X, Y, Z order after the base data, and the properties return the stored values.
 */
using Apex;
using MiviVan.IFC4;

// ReSharper disable InconsistentNaming
// ReSharper disable once RedundantOverride
// ReSharper disable CheckNamespace

/*
ENTITY IfcSlippageConnectionCondition
 SUBTYPE OF (IfcStructuralConnectionCondition);
	SlippageX	:	OPTIONAL IfcLengthMeasure;
	SlippageY	:	OPTIONAL IfcLengthMeasure;
	SlippageZ	:	OPTIONAL IfcLengthMeasure;
END_ENTITY;
*/

namespace MiviVan.IFC2x3 {
    [ApexResource(ClassID.IfcSlippageConnectionCondition)]
    public class IfcSlippageConnectionCondition : IfcStructuralConnectionCondition {
        public const string TypeName = "IFCSLIPPAGECONNECTIONCONDITION";

        // ReSharper disable InconsistentNaming
        double? slippageX;
        /// <summary>
        /// Nullable, so a slot left empty in the source stays distinct from a slippage of zero.
        /// </summary>
        double? slippageY;
        double? slippageZ;
        // ReSharper restore InconsistentNaming

        //----------------------------------------------------------------------------
        [ApexResource(310)]
        public double? SlippageX {
            get { return slippageX; }
        }

        [ApexResource(311)]
        public double? SlippageY {
            get { return slippageY; }
        }

        [ApexResource(312)]
        public double? SlippageZ {
            get { return slippageZ; }
        }

        //----------------------------------------------------------------------------
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            // Compression is switched off for the base call and applied once at the end, after the
            // three slots have been read.
            base.AssignAttributes(parent, context, false);

            slippageX = GetOptionalDouble(1);
            slippageY = GetOptionalDouble(2);
            slippageZ = GetOptionalDouble(3);

            if (compress)
                CompressSubNodes();
        }

        //----------------------------------------------------------------------------
        public override void Serialize(Archive ar) {
            base.Serialize(ar);
            // Each nullable is passed by reference, and the X, Y, Z call order fixes where each
            // value sits in the archive.
            ar.SerializeExFloat(ref slippageX);
            ar.SerializeExFloat(ref slippageY);
            ar.SerializeExFloat(ref slippageZ);
        }

    } // IfcSlippageConnectionCondition
} // MiviVan.IFC2x3
