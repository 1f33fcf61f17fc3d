/*
 * Converts local coordinates to map coordinates using an offset, an optional x-axis direction and
 * an optional scale. AssignAttributes reads eastings, northings and height as required values from
 * slots 2 to 4, and the rest as optional values from slots 5 to 7. It stores 1.0 when no scale is
 * given. Transform rebuilds one matrix from these on each access, and Serialize writes all six
 * fields after the base's data.
 */
using Apex;
using MiviVan;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcMapConversion4)]
	public class IfcMapConversion : IfcCoordinateOperation
	{
		public const string TypeName = "IFCMAPCONVERSION";

		private double? xAxisAbscissa;

		private double? xAxisOrdinate;

		private double? scale;

		private double eastings;

		private double northings;

		private double orthogonalHeight;

		[ApexResource(320)]
		public new double Eastings => eastings;

		[ApexResource(321)]
		public new double Northings => northings;

		[ApexResource(322)]
		public double OrthogonalHeight => orthogonalHeight;

		[ApexResource(323)]
		public double? XAxisAbscissa => xAxisAbscissa;

		[ApexResource(324)]
		public double? XAxisOrdinate => xAxisOrdinate;

		[ApexResource(325)]
		public double? Scale => scale;

		protected double ScaleX
		{
			get
			{
				// An unset scale acts as 1.0, leaving sizes unchanged in Transform.
				if (!scale.HasValue)
				{
					return 1.0;
				}
				return scale.Value;
			}
		}

		public virtual WideMatrix43 Transform
		{
			get
			{
				// Example: scale 2 with eastings 100, northings 50, height 10 scales first, then
				// turns about Z by the x-axis direction (abscissa, ordinate), then shifts by
				// (100, 50, 10).
				Apex.WideVector3 pos = new Apex.WideVector3(Eastings, Northings, OrthogonalHeight);
				// With no axis direction, Atan2(0, 1) gives no rotation; an abscissa of 0 and an
				// ordinate of 1 would give a quarter turn.
				return WideMatrix43.Scaled(ScaleX).RotateZ(System.Math.Atan2(XAxisOrdinate ?? 0.0, XAxisAbscissa ?? 1.0)).Translate(in pos);
			}
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			eastings = GetDouble(2);
			northings = GetDouble(3);
			orthogonalHeight = GetDouble(4);
			xAxisAbscissa = GetOptionalDouble(5);
			xAxisOrdinate = GetOptionalDouble(6);
			scale = GetOptionalDouble(7) ?? 1.0;
			if (compress)
			{
				CompressSubNodes();
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.SerializeExFloat(ref eastings);
			ar.SerializeExFloat(ref northings);
			ar.SerializeExFloat(ref orthogonalHeight);
			ar.SerializeExFloat(ref xAxisAbscissa);
			ar.SerializeExFloat(ref xAxisOrdinate);
			ar.SerializeExFloat(ref scale);
		}
	}
}
