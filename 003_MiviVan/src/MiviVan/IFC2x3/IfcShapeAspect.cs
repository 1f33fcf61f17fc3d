/*
 * Carries a shape aspect's name, description and product-definitional flag, read from attribute
 * slots 1 to 3. Its shape representations and its product definition shape are reached as
 * children. Serialize archives the description and the flag after the base class's data.
 */
using Apex;
using MiviVan.IFC4;

// ReSharper disable InconsistentNaming
// ReSharper disable RedundantOverride
// ReSharper disable CheckNamespace

namespace MiviVan.IFC2x3 {
    [ApexResource(ClassID.IfcShapeAspect)]
    public class IfcShapeAspect : IfcEntity {
        public const string TypeName = "IFCSHAPEASPECT";
        string description;
        bool productDefinitional;

        //----------------------------------------------------------------------------
        [ApexResource(310)]
        public IfcShapeModel[] ShapeRepresentations {
            get { return GetChilds<IfcShapeModel>(); }
        }

        /// <summary>
        /// The override forwards to the base Name in both directions and adds its own resource
        /// attribute and nothing else.
        /// </summary>
        [ApexResource(311)]
        public override string Name {
            get { return base.Name; }
            set { base.Name = value; }
        }

        [ApexResource(312)]
        public string Description {
            get { return description; }
        }

        [ApexResource(313)]
        public bool ProductDefinitional {
            get { return productDefinitional; }
        }

        [ApexResource(314)]
        public IfcProductDefinitionShape PartOfProductDefinitionShape {
            get { return GetChild<IfcProductDefinitionShape>(); }
        }

        //----------------------------------------------------------------------------
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            base.AssignAttributes(parent, context, false);

            // Empty optional slots fall back to an empty string rather than null.
            Name = GetOptionalValue(1, "");
            description = GetOptionalValue(2, "");
	        // False is passed as the fallback when slot 3 holds no value.
	        productDefinitional = GetValue(3, false);

            if (compress)
                CompressSubNodes();
        }

        //----------------------------------------------------------------------------
        public override void Serialize(Archive ar) {
            base.Serialize(ar);
            ar.Serialize(ref description);
            ar.Serialize(ref productDefinitional);
        }
    }
}
