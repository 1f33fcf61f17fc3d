/*
 * Holds the rib-plate figures of a profile: four optional lengths and a direction enum.
 * AssignAttributes fills the fields from attribute slots 2 through 6 after the base class has read
 * its own attributes. Serialize writes the same fields in the same order to an archive, after the
 * base data. The properties only return what those two methods stored.
 */
using Apex;
using MiviVan.IFC4;

// ReSharper disable InconsistentNaming
// ReSharper disable RedundantOverride
// ReSharper disable CheckNamespace

namespace MiviVan.IFC2x3 {
    [ApexResource(ClassID.IfcRibPlateProfileProperties)]
    public class IfcRibPlateProfileProperties : IfcProfileProperties {
        public const string TypeName = "IFCRIBPLATEPROFILEPROPERTIES";

        // ReSharper disable InconsistentNaming
        double? thickness;
        double? ribHeight;
        double? ribWidth;
        double? ribSpacing;
        /// <summary>
        /// Kept as a raw sbyte, the form GetEnum returns and the archive writes; the Direction
        /// property casts it to IfcRibPlateDirectionEnum on each read.
        /// </summary>
        sbyte direction;
        // ReSharper restore InconsistentNaming

        //----------------------------------------------------------------------------
        [ApexResource(320)]
        public double? Thickness {
            get { return thickness; }
        }

        [ApexResource(321)]
        public double? RibHeight {
            get { return ribHeight; }
        }

        [ApexResource(322)]
        public double? RibWidth {
            get { return ribWidth; }
        }

        [ApexResource(323)]
        public double? RibSpacing {
            get { return ribSpacing; }
        }

        [ApexResource(324)]
        public IfcRibPlateDirectionEnum Direction {
            get { return (IfcRibPlateDirectionEnum) direction; }
        }

        //----------------------------------------------------------------------------
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            // The base is told not to compress, so sub-node compression happens once, at the end,
            // after this class has read its slots.
            base.AssignAttributes(parent, context, false);

            thickness = GetOptionalDouble(2);
            ribHeight = GetOptionalDouble(3);
            ribWidth = GetOptionalDouble(4);
            ribSpacing = GetOptionalDouble(5);
            direction = GetEnum<IfcRibPlateDirectionEnum>(6);

            if (compress)
                CompressSubNodes();
        }

        //----------------------------------------------------------------------------
        public override void Serialize(Archive ar) {
            base.Serialize(ar);
            ar.SerializeExFloat(ref thickness);
            ar.SerializeExFloat(ref ribHeight);
            ar.SerializeExFloat(ref ribWidth);
            ar.SerializeExFloat(ref ribSpacing);
            ar.Serialize(ref direction);
        }
    } // IfcRibPlateProfileProperties
} // MiviVan.IFC2x3
