/*
 * Select wrapper whose only member names IfcMaterialClassificationRelationship as its parent type.
 */
using Apex;
using System;

namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcClassificationNotationSelect)]
    public class IfcClassificationNotationSelect : IfcSelect
    {
        public override Type[] ParentTypes { get { return new Type[] { typeof(IfcMaterialClassificationRelationship) }; } }
    }
}
