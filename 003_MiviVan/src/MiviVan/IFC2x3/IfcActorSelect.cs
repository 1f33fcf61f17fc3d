/*
 * Select type for actor attributes, listing the twelve entity types whose nodes can hold it as a
 * child.
 */
using System;
using Apex;


namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcActorSelect)]
    public class IfcActorSelect : IfcSelect
    {
        /// <summary>
        /// A new array is built on every access, and the list is the full set of owners that this
        /// select reports.
        /// </summary>
        public override Type[] ParentTypes =>
            new Type[]
            {
                typeof(IfcActor),
                typeof(IfcApprovalActorRelationship),
                typeof(IfcAsset),
                typeof(IfcConstraint),
                typeof(IfcConstructionMaterialResource),
                typeof(IfcCostSchedule),
                typeof(IfcDocumentInformation),
                typeof(IfcInventory),
                typeof(IfcMetric),
                typeof(IfcObjective),
                typeof(IfcOccupant),
                typeof(IfcSubContractResource)
            };
    }
}
