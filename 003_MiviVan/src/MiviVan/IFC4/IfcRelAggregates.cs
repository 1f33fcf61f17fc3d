using Apex;
using System.Linq;

namespace MiviVan.IFC4
{
    /// <summary>
    /// An IfcRelAggregates relationship is a decomposition relationship between an instance of the IfcObjectDefintion and one or many instances of the same IfcObjectDefinition. It defines a whole-part relationship in which the whole is defined by one IfcObjectDefinition and the parts are defined by many IfcObjectDefinition entities.
    /// </summary>
    [ApexResource(ClassID.IfcRelAggregates4)]
    public class IfcRelAggregates : IfcRelDecomposes
    {
        /// <summary>
        /// The constant holding the type name string for objects of type IfcRelAggregates.
        /// </summary>
        public const string TypeName = "IFCRELAGGREGATES";

        /// <summary>
        /// Whole for a whole-part (aggregation) decomposition relationship.
        /// </summary>
        [ApexResource(320)]
        public IfcObjectDefinition RelatingObject
        {
            // The whole is always child 0, so RelatedObjects skips it.
            get { return this.GetChild<IfcObjectDefinition>(0); }
        }

        /// <summary>
        /// Part(s) for a whole-part (aggregation) decomposition relationship.
        /// </summary>
        [ApexResource(321)]
        public IfcObjectDefinition[] RelatedObjects
        {
            // The parts are every object-definition child after the first.
            get { return this.GetChilds<IfcObjectDefinition>().Skip(1).ToArray(); }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            if (compress)
            {
                IfcNode.CompressSubNodes(this);
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }
        

        public override string ToString()
        {
            return base.ToString() + " for " + (RelatingObject?.ToString() ?? "");
        }

        /// <summary>
        /// Empty this node's contents into 'other'
        /// </summary>
        public void EmptyInto(IfcRelAggregates other)
        {
            var objectsAndCompositions = Nodes.OfType<MiviVan.IfcReference>().Where(re => re.Ref is IfcObjectDefinition)
                                                                     .Skip(1).ToArray();
            RemoveNodes(objectsAndCompositions);
            // The parent is cleared before AddNodes, so no part is left owned by two nodes.
            foreach (var oneToKeep in objectsAndCompositions)
                oneToKeep.Parent = null;
            other.AddNodes(objectsAndCompositions);
        }
    }
}
