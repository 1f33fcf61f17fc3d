using Apex;
namespace MiviVan.IFC4
{
	// ENTITY IfcAlignment2DVertical
	// SUBTYPE OF IfcGeometricRepresentationItem;
	// Segments : LIST [1:?]OF IfcAlignment2DVerticalSegment;
	[ApexResource(ClassID.IfcAlignment2DVertical)]
	public partial class IfcAlignment2DVertical : IfcGeometricRepresentationItem
	{
		public const string TypeName = "IFCALIGNMENT2DVERTICAL";

		#region Attributes

		private IfcAlignment2DVerticalSegment[] segments;

		[ApexResource(321)]
		public IfcAlignment2DVerticalSegment[] Segments
		{
			get { return segments; }
		}

		#endregion Attribuites

		#region Methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			segments = GetList<IfcAlignment2DVerticalSegment>(this, 0, false);
			if (compress)
			{
				CompressSubNodes(this);
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref segments);
		}

		#endregion

		/// <summary>
		/// This is a linear scan. Where segments share a boundary distance, the first one wins. The
		/// result is -1 if no segment covers the distance.
		/// </summary>
		public int SegmentFromDistance(double distance)
		{
			for(int i = 0; i < segments.Length; i++)
			{
				if(segments[i].StartDistAlong <= distance && segments[i].StartDistAlong + segments[i].HorizontalLength >= distance)
				{
					return i;
				}
			}

			return -1;
		}

		public double GetYAtDistance(RenderContext context, double distance)
		{

			int i = SegmentFromDistance(distance);

			// Distances that no segment covers fall back to the last segment when at or past its start,
			// otherwise to the first segment, and then clamping gives its start or end height. This needs at least one segment.
			if (i < 0)
				i = distance >= segments[segments.Length - 1].StartDistAlong ? segments.Length - 1 : 0;

			double t01 = (distance - segments[i].StartDistAlong) / segments[i].HorizontalLength;
			t01 = t01.Clamp01();

			return segments[i].GetYAtT01(context, t01);
		}

	}


}
