/*
 * A directional light adds only an orientation, which is not copied into a field but found as a
 * child direction node on access, so Serialize stores nothing beyond the base.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcLightSourceDirectional4)]
    public class IfcLightSourceDirectional : IfcLightSource
    {
        public const string TypeName = "IFCLIGHTSOURCEDIRECTIONAL";

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            if (compress)
                CompressSubNodes();
		}
		public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
		}
        [ApexResource(320)]
        public IfcDirection Orientation { get { return GetChild<IfcDirection>(); } }
    }
}
