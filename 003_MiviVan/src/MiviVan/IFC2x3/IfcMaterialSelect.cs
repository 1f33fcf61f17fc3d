/*
 * Select wrapper whose parent type is IfcRelAssociatesMaterial.
 */
using Apex;
using System;

namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcMaterialSelect)]
    public class IfcMaterialSelect : IfcSelect
    {
        public override Type[] ParentTypes { get { return new Type[] { typeof(IfcRelAssociatesMaterial) }; } }
    }
}
