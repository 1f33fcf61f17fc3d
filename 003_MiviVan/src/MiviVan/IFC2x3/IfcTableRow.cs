/*
 * Reads a table row's cells and heading flag. The cells in slot 0 are assigned through
 * IfcSelect.AssignAttributes and read back by RowCells as IfcValue children. The flag from slot 1
 * is the only value archived here.
 */
using Apex;
using MiviVan.IFC4;

// ReSharper disable InconsistentNaming
// ReSharper disable RedundantOverride
// ReSharper disable once CheckNamespace

/*
ENTITY IfcTableRow
  SUBTYPE OF (IfcPresentationItem);
	RowCells	:	OPTIONAL LIST [1:?] OF IfcValue;
	IsHeading	:	OPTIONAL BOOLEAN;
END_ENTITY;
*/

namespace MiviVan.IFC2x3 {
    [ApexResource(ClassID.IfcTableRow)]
    public class IfcTableRow : IfcEntity {
        public const string TypeName = "IFCTABLEROW";
        bool isHeading;

        //----------------------------------------------------------------------------
        [ApexResource(310)]
        public IfcValue[] RowCells {
            get { return GetChilds<IfcValue>(); }
        }

        [ApexResource(311)]
        public bool IsHeading {
            get { return isHeading; }
        }

        //----------------------------------------------------------------------------
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            base.AssignAttributes(parent, context, false);

            // RowCells looks up the cells as IfcValue children of this node.
            IfcSelect.AssignAttributes<IfcValue>(this, 0, context, compress);
            // False is the fallback when slot 1 holds no heading flag.
            isHeading = GetValue(1, false);

            if (compress)
                CompressSubNodes();
        }

        //----------------------------------------------------------------------------
        public override void Serialize(Archive ar) {
            base.Serialize(ar);
            ar.Serialize(ref isHeading);
        }
    }
}
