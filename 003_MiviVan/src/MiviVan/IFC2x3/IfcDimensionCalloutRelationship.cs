using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// An <see cref="IfcDimensionCalloutRelationship"/> is a declaration of a relationship between an <see cref="IfcDimensionCurve"/> of a draughting dimension description, and an <see cref="IfcProduct"/> that is represented as a graphical item within the association rule's constraint: an <see cref="IfcProduct"/> having an IfcShapeRepresentation attached with one of the predefined Representation Identifier values ['Body', 'Clearance', 'Axis']. Instances of <see cref="IfcDimensionCalloutRelationship"/> provide access to the product descriptions for interpretation of the draughting entity.
    /// </summary>
    /// <remarks>
    /// Each instance of <see cref="IfcDimensionCalloutRelationship"/> is an individual unit of an arbitrary, but controlled, relationship. The <see cref="IfcDimensionCalloutRelationship"/> entity shall be used to establish the relationship of a graphical representation to the product elements.
    /// </remarks>
    [ApexResource(ClassID.IfcDimensionCalloutRelationship)]
    public class IfcDimensionCalloutRelationship : IfcDraughtingCalloutRelationship
    { // ENTITY
        public new const string TypeName = "IFCDIMENSIONCALLOUTRELATIONSHIP";

        /// <exclude/>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // The base is called with compress set to false, so compression happens exactly once,
            // here, under this caller's flag.
            base.AssignAttributes(parent, context, false);
            if (compress)
                this.CompressSubNodes();

        }
    }
}
