/*
 * Builds an actor node from its parsed attributes. The base object attributes are read first, then
 * attribute 5 is resolved as the actor select child that TheActor returns, and sub-nodes are
 * compressed only when asked.
 */
namespace MiviVan.IFC4
{
    using Apex;

    [ApexResource(ClassID.IfcActor4)]
    // ReSharper disable once InconsistentNaming
    public class IfcActor : IfcObject, IIfcActor
    {
        public const string TypeName = "IFCACTOR";

        [ApexResource(330)]
        public IfcActorSelect TheActor => this.GetChild<IfcActorSelect>();

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // The base is passed false, so it does not compress; this class decides that itself
            // after attribute 5 has been handled.
            base.AssignAttributes(parent, context, false);
            IfcSelect.AssignAttributes<IfcActorSelect>(this, 5, context, compress);
            if (compress)
            {
                this.CompressSubNodes();
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }

        internal override Bucket Bucket => Bucket.Actors;
    }
}
