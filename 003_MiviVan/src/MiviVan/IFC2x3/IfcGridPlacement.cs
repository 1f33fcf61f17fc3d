/*
 * Places an object on a grid: the location and the reference direction are the grid intersections
 * in child positions 0 and 1. No attribute of its own is read or archived.
 */
using Apex;

namespace MiviVan.IFC2x3
{
	[ApexResource(ClassID.IfcGridPlacement)]		
	public class IfcGridPlacement : IfcObjectPlacement
	{
		public const string TypeName = "IFCGRIDPLACEMENT";				

		[DontSerializeTest]
		bool transformCalculated;

		[DontSerializeTest]
		WideMatrix43 cumulativeTransform;

		[ApexResource(310)]
		public IfcVirtualGridIntersection PlacementLocation
		{
			get
			{
				// Child position 0 is the location, and position 1 below is the reference
				// direction; swapping them would swap their meanings.
				return GetChild<IfcVirtualGridIntersection>(this, 0);
			}
		}

		[ApexResource(311)]
		public IfcVirtualGridIntersection PlacementRefDirection
		{
			get
			{
				return GetChild<IfcVirtualGridIntersection>(this, 1);
			}
		}

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // With no attribute of its own to read, this call can compress right after the base
            // has finished.
            base.AssignAttributes(parent, context, false);
            if (compress)
            {
				CompressSubNodes(this);
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }
    }
}
