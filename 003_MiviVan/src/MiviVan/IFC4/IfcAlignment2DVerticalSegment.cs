/*
 * Abstract base for vertical alignment segments. It reads start distance, horizontal length, start
 * height and start gradient at positions 3 to 6, after the three that IfcAlignment2DSegment reads
 * at 0 to 2. Subtypes supply only the height formula. IfcAlignment2DVertical chooses the segment
 * that covers a distance and passes in t01, the clamped fraction of HorizontalLength past
 * StartDistAlong.
 */
using Apex;
namespace MiviVan.IFC4
{
	// ENTITY IfcAlignment2DVerticalSegment
	// ABSTRACT SUPERTYPE OF (ONEOF (IfcAlignment2DVerSegCircularArc, IfcAlignment2DVerSegLine, IfcAlignment2DVerSegParabolicArc)
	// SUBTYPE OF IfcAlignment2DSegment;
	// StartDistAlong : IfcLengthMeasure;
	// HorizontalLength : IfcPositiveLengthMeasure;
	// StartHeight : IfcLengthMeasure;
	// StartGradient : IfcRatioMeasure;
	[ApexResource(ClassID.IfcAlignment2DVerticalSegment)]
	public abstract partial class IfcAlignment2DVerticalSegment : IfcAlignment2DSegment
	{
		public const string TypeName = "IFCALIGNMENT2DVERTICALSEGMENT";

		#region Attributes
		/// <summary>
		/// Distance along the alignment where this segment begins; IfcAlignment2DVertical compares
		/// it directly with the distances it is asked about.
		/// </summary>
		private double startDistAlong;
		/// <summary>
		/// Horizontal extent of the segment; the caller divides by it to get t01, so the formulas
		/// in subtypes scale t01 back by it.
		/// </summary>
		private double horizontalLength;
		private double startHeight;
		private double startGradient;

		[ApexResource(330)]
		public double StartDistAlong
		{
			get { return startDistAlong; }
		}

		[ApexResource(331)]
		public double HorizontalLength
		{
			get { return horizontalLength; }
		}

		[ApexResource(332)]
		public double StartHeight
		{
			get { return startHeight; }
		}

		[ApexResource(333)]
		public double StartGradient
		{
			get { return startGradient; }
		}
		#endregion Attribuites

		#region Methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);

			// These positions continue after the base segment's attributes 0 to 2, so subtypes
			// start their own at 7.
			startDistAlong = GetDouble(this, 3);
			horizontalLength = GetDouble(this, 4);
			startHeight = GetDouble(this, 5);
			startGradient = GetDouble(this, 6);

			if (compress)
			{
				CompressSubNodes(this);
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// The four values are written after the base class's fields, in this order.
			ar.Serialize(ref startDistAlong);
			ar.Serialize(ref horizontalLength);
			ar.Serialize(ref startHeight);
			ar.Serialize(ref startGradient);
		}
		#endregion

		/// <summary>
		/// Height at fraction t01, which runs from 0 at StartDistAlong to 1 at its end; every shown
		/// subtype returns StartHeight at 0.
		/// </summary>
		public abstract double GetYAtT01(RenderContext context, double t01);

		public override string ToString()
		{
			return base.ToString() + string.Format(" start {0}, hlen {1}", StartDistAlong, HorizontalLength);
		}

	}
}
