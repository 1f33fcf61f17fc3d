/*
 * An ambient light adds nothing to the shared light fields; it only compresses sub-nodes once the
 * base has read them.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcLightSourceAmbient4)]
	public class IfcLightSourceAmbient : IfcLightSource
	{
        public const string TypeName = "IFCLIGHTSOURCEAMBIENT";

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            if (compress)
                CompressSubNodes();
		}
    }
}
