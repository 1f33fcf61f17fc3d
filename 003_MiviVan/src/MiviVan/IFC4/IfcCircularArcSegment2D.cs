/*
 * A circular-arc horizontal segment. It adds a radius and a turning sense, read at positions 3 and
 * 4 after the base segment's attributes. It finds points by rotating the start point about the
 * arc's centre through an angle proportional to the distance along the arc.
 */
using Apex;
namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcCircularArcSegment2D)]
	public partial class IfcCircularArcSegment2D : IfcCurveSegment2D
	{
		public const string TypeName = "IFCCIRCULARARCSEGMENT2D";

		#region Attributes
		private double radius;
		private bool isCCW;


		[ApexResource(340)]
		public double Radius
		{
			get { return radius; }
		}

		[ApexResource(341)]
		public bool IsCCW
		{
			get { return isCCW; }
		}
		#endregion Attribuites

		public override int Dim 
		{ 
			get { return 2; } 
		}

		#region Methods

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			radius = GetDouble(this, 3);
			isCCW = GetValue<bool>(this, 4, true);

			if (compress)
			{
				CompressSubNodes(this);
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref radius);
			ar.Serialize(ref isCCW);
		}

		#endregion

		private double EndDirection( RenderContext context)
		{
			// StartDirection is in the file's angle unit and is converted to radians here.
			double start = context.AngleUnitInRadians * StartDirection;
			// The angle swept is length over radius; a length of 50 on a radius of 100 turns 0.5
			// radians, added for counter-clockwise and subtracted otherwise.
			double arc = SegmentLength / radius;
			double end;

			if (IsCCW)
				end = start + arc;
			else
				end = start - arc;

			return end;
		}



		/// <summary>
		/// The point at the fraction t01 of the arc's length: the start point turned about the
		/// centre, which lies to the left of the start direction for a counter-clockwise arc.
		/// </summary>
		public override WideVector2 GetXZAtT01(RenderContext context, double t01)
		{
			var toCentre = IsCCW ? StartVector(context).Perp * -1 : StartVector(context).Perp;
			var centre = StartXY + toCentre * Radius;
			// Vector from the centre back to the start point, which is the vector that gets
			// rotated.
			var fromCentre = toCentre * -Radius;
			// The signed turning angle is positive for counter-clockwise; a radius of 10, a length
			// of 15.708 and t01 1 give π/2.
			double swept = t01 * SegmentLength / Radius * (IsCCW ? 1 : -1);
			double cos = System.Math.Cos(swept), sin = System.Math.Sin(swept);
			// Rotates fromCentre through the swept angle with the standard 2D rotation and adds it
			// back to the centre.
			return centre + new WideVector2(fromCentre.X * cos - fromCentre.Y * sin, fromCentre.X * sin + fromCentre.Y * cos);
		}
	}
}
