/*
 * Reads an actor entity: attribute 5 becomes an IfcActorSelect child node, exposed as TheActor,
 * and the entity is filed in the Actors bucket.
 */
using System;
using Apex;


namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcActor)]
    public class IfcActor : IfcObject, IIfcActor
    {
        public const String TypeName = "IFCACTOR";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // The base is called with compress false, and compression runs below only after
            // attribute 5 is attached, and only if requested.
            base.AssignAttributes(parent, context, false);
            IfcSelect.AssignAttributes<IfcActorSelect>(this, 5, context, compress);

            /* IFC2x3 */
            if (compress)
                CompressSubNodes();
        }

        [ApexResource(320)]
        public IfcActorSelect TheActor => GetChild<IfcActorSelect>();

        internal override Bucket Bucket => Bucket.Actors;
    }
}
