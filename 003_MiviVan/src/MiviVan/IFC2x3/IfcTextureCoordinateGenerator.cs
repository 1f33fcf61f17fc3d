using Apex;
using MiviVan.IFC4;

// ReSharper disable InconsistentNaming
// ReSharper disable RedundantOverride
// ReSharper disable once CheckNamespace
// ReSharper disable StringLiteralTypo

/* From IFC schema (https://standards.buildingsmart.org/IFC/RELEASE/IFC2x3/TC1/HTML/ifcpresentationappearanceresource/content.htm). Not all of it is supported, and we have ignored the documentation.

ENTITY IfcTextureCoordinateGenerator
  SUBTYPE OF (IfcTextureCoordinate);
  Mode		:	IfcLabel;
  Parameter	:	LIST [0:?] OF IfcSimpleValue;
END_ENTITY;
*/

namespace MiviVan.IFC2x3 {
    /// <summary>
    /// A texture coordinate generator with a mode label and parameter values.
    /// </summary>
    [ApexResource(ClassID.IfcTextureCoordinateGenerator)]
    public class IfcTextureCoordinateGenerator : IfcTextureCoordinate {
        public const string TypeName = "IFCTEXTURECOORDINATEGENERATOR";
        string mode;

        //----------------------------------------------------------------------------
        [ApexResource(310)]
        public string Mode {
            get { return mode; }
        }

        [ApexResource(311)]
        public IfcSimpleValue[] Parameter {
            get { return GetChilds<IfcSimpleValue>(); }
        }

        //----------------------------------------------------------------------------
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            // The base reads nothing at slot 0 here, so the mode is read from slot 0.
            base.AssignAttributes(parent, context, false);

            // A missing mode becomes an empty string.
            mode = GetValue(0, "");
            // The parameters become child nodes, and the list may be empty.
            IfcSelect.AssignAttributes<IfcSimpleValue>(this, 1, context, compress);

            // Compression runs only after the parameter children have been created.
            if (compress)
                CompressSubNodes();
        }

        //----------------------------------------------------------------------------
        public override void Serialize(Archive ar) {
            base.Serialize(ar);
            // Only the mode is archived; the parameters are child nodes.
            ar.Serialize(ref mode);
        }
    } // IfcTextureCoordinateGenerator
} // MiviVan.IFC2x3
