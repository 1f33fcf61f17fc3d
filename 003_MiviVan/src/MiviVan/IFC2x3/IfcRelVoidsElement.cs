using System;
using System.Linq;
using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// An element void relationship definition deals with the assignment of an IfcFeatureElementSubtraction to an IfcElement. This relationship assumes a Boolean difference of void and host element.
    /// </summary>
    [ApexResourceAttribute(ClassID.IfcRelVoidsElement)]
    public class IfcRelVoidsElement : IfcRelConnects
    {
        /// <summary>
        /// The IFC type name for this class: IfcRelVoidsElement.
        /// </summary>
        new public const string TypeName = "IFCRELVOIDSELEMENT";

        /// <summary>
        /// The IfcElement in which a void is assigned to. HISTORY : Changed named from RelatedBuildingElement in IFC Release 2.0. For subtypes (with IfcWall, IfcBeam, IfcColumn only) beginning with IFC Release 2.0 no longer use IfcRelVoidsElement, but subtypes dedicated to the pertinent subpart, i.e., IfcRelVoidsWall, IfcRelVoidsBeam, IfcRelVoidsColumn with RelatingWall, RelatingBeam, RelatingColumn defined as element of the concrete type respectively.
        /// </summary>
        [ApexResourceAttribute(310)]
        public IfcElement RelatingBuildingElement
        {
            get
            {
                // GetChild returns the relating element, while the opening getter below takes the
                // last child of its type; this relies on the order in which the children are kept.
                return GetChild<IfcElement>();
            }
        }
    
        /// <summary>
        /// Defines the void or subtracted volume that is to be assigned to the IfcElement in which this void was assigned. It can be also the reference of an IfcOpeningElement, if further characteristics need to be assigned to the void itself, e.g. the opening reveal is created by a different manufacturer.HISTORY : Changed named from FeatureElementSubtraction in IFC Release 2.0
        /// </summary>
        [ApexResourceAttribute(311)]
        public IfcFeatureElementSubtraction RelatedOpeningElement
        {
            get
            {
                // Last throws when there is no child of this type.
                return GetChilds<IfcFeatureElementSubtraction>().Last();
            }
        }


        /// <summary>
        /// Assigns attributes from an instance.
        /// </summary>
        /// <remarks>>This method is called on a given instance and its parent, and should assign  all values needed to recreate the details of a step clause.
        /// 
        /// </remarks>
        /// <param name="parent">The intance that is calling for this method.</param>
        /// <param name="context">The assigncontext that is holding all assigned instances during this stepclause is read by the Deserializer.</param>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
            // The relationship's subnodes are always compressed, whatever the compress flag says.
            CompressSubNodes(true, true);
        }
        /// <summary>
        /// Serves as string representation.
        /// </summary>
        public override string ToString()
        {
            // The null-conditional call yields "... for " when there is no relating element.
            return base.ToString() + " for " + RelatingBuildingElement?.ToString();
        }
    }
}
