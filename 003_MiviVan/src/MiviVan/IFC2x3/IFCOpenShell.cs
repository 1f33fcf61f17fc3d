/*
 * An open shell is a connected face set whose only listed parent type is a shell-based surface
 * model; everything else is inherited.
 */
using System;

namespace MiviVan.IFC2x3
{
    using Apex;

    [ApexResource(ClassID.IfcOpenShell)]
    public class IfcOpenShell : IfcConnectedFaceSet
    {
        public const string TypeName = "IFCOPENSHELL";

        public override Type[] ParentTypes
        {
            get { return new Type[] { typeof(IfcShellBasedSurfaceModel) }; }
        }
    }
}
