/*
 * Holds one texture vertex as a list of double coordinates read from attribute index 0 and
 * archived after the base fields.
 */
using Apex;

namespace MiviVan.IFC2x3
{
	[ApexResource(ClassID.IfcTextureVertex)]		
	public class IfcTextureVertex : IfcEntity
	{
		public const string TypeName = "IFCTEXTUREVERTEX";
		
		private double[] coordinates;

		[ApexResource(310)]
		public double[] Coordinates
		{
			get
			{
				return coordinates;
			}
		}

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
			// Read before compression, so the list is taken from intact sub-nodes.
			this.coordinates = GetDoubleList(this, 0);
            if (compress)
            {				
				CompressSubNodes(this);
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
			// This list is the only value this class adds to the archive.
			ar.SerializeUpgradedFloatArray( ref this.coordinates  );
        }
    }
}
