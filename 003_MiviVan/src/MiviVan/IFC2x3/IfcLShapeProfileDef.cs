namespace MiviVan.IFC2x3
{
	using Apex;
	using System;

	[ApexResource(ClassID.IfcLShapeProfileDef)]
	public class IfcLShapeProfileDef : IfcParameterizedProfileDef
	{
		public const string TypeName = "IFCLSHAPEPROFILEDEF";

		#region Attributes

		private double? width;
		private double? filletRadius;
		private double? edgeRadius;
		private double? legSlope;
		private double? centreOfGravityInX;
		private double? centreOfGravityInY;
		private double depth;
		private double thickness;

		#endregion

		#region Properties

		[ApexResource((ushort)320)]
		public double Depth
		{
			get
			{
				return this.depth;
			}
		}

		[ApexResource((ushort)321)]
		public double? Width
		{
			get
			{
				return this.width;
			}
		}

		[ApexResource((ushort)322)]
		public double Thickness
		{
			get
			{
				return this.thickness;
			}
		}

		[ApexResource((ushort)323)]
		public double? FilletRadius
		{
			get
			{
				return this.filletRadius;
			}
		}

		[ApexResource((ushort)324)]
		public double? EdgeRadius
		{
			get
			{
				return this.edgeRadius;
			}
		}

		[ApexResource((ushort)325)]
		public double? LegSlope
		{
			get
			{
				return this.legSlope;
			}
		}

		[ApexResource((ushort)326)]
		public double? CentreOfGravityInX
		{
			get
			{
				return this.centreOfGravityInX;
			}
		}

		[ApexResource((ushort)327)]
		public double? CentreOfGravityInY
		{
			get
			{
				return this.centreOfGravityInY;
			}
		}

		#endregion

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			// Depth and thickness read as 0 when the record holds no value, so an incomplete
			// record yields a degenerate section rather than an error.
			this.depth = IfcNode.GetDouble(this, 3, 0d);
			this.width = IfcNode.GetOptionalDouble(this, 4);
			this.thickness = IfcNode.GetDouble(this, 5, 0d);
			this.filletRadius = IfcNode.GetOptionalDouble(this, 6);
			this.edgeRadius = IfcNode.GetOptionalDouble(this, 7);
			this.legSlope = IfcNode.GetOptionalDouble(this, 8);
			this.centreOfGravityInX = IfcNode.GetOptionalDouble(this, 9);
			this.centreOfGravityInY = IfcNode.GetOptionalDouble(this, 10);
			// Sub-nodes are compressed only after this type and every base type have read their
			// attributes; the base call passes false so that compression happens once, at the end.
			if (compress)
				IfcNode.CompressSubNodes(this);
		}

		public override void Serialize(Archive ar)
		{
			// Field order must match on read and write, and the base fields go first; reordering
			// these calls breaks existing archives.
			base.Serialize(ar);
			ar.SerializeExFloat(ref this.depth);
			ar.SerializeExFloat(ref this.width);
			ar.SerializeExFloat(ref this.thickness);
			ar.SerializeExFloat(ref this.filletRadius);
			ar.SerializeExFloat(ref this.edgeRadius);
			ar.SerializeExFloat(ref this.legSlope);
			ar.SerializeExFloat(ref this.centreOfGravityInX);
			ar.SerializeExFloat(ref this.centreOfGravityInY);
		}

		/// <summary>
		/// Static, so it is shared across all instances and threads, and it stays set for the life
		/// of the process.
		/// </summary>
		private static bool suppressFilletMessage;

		/// <summary>
		/// Builds the filled L outline as one closed contour. Fillet, edge radius and leg slope
		/// never change the shape.
		/// </summary>
		internal override FlatTriangleSoup DefineCrossSection(RenderContext context)
		{
			//
			// Compute coordinate transform
			//
			WideMatrix43 transform = this.Transform(context);
			WideVector3 wideVector = -transform.ZDirection;

			//
			// Cross section of an L profile is defined by the length and the width.
			// Coordinate system of the profile is defined to pass through the outer bottom
			// left corner of the element.
			//
			// Profile corners going counter-clockwise:
			// 1. Outer bottom left
			// 2. Inner bottom left
			// 3. Inner top left				(only if FilletRadius is defined)
			// 4. Inner top right				(only if FilletRadius is defined)
			// 5. Inner bottom right
			// 6. Outer bottom right
			// 7. Outer top right				(only if EdgeRadius (IFC4); has ignored by Apex so far.)
			//
			// IFC2x3 only supported the default case without optional elements like FilletRadius,
			// LegSlope, etc.
			//
			// Profile coordinates (Width, Thickness, FilletRadius, LegSlope, etc) are center related.
			//

			// Corner radii and leg slope are ignored.
			if (this.filletRadius > 0 ||
				this.edgeRadius > 0 ||
				this.legSlope > 0)
			{
				if (!suppressFilletMessage)
					suppressFilletMessage = true;
			}

			// A missing or zero Width falls back to Depth, which gives an equal-leg L. Example:
			// Depth 100, Thickness 10, no Width gives halfWidth 50.
			double halfWidth = this.width == null || this.width == 0 ? this.depth * 0.5 : this.width.Value * 0.5;
			double halfHeight = this.depth * 0.5;

			// With halfWidth 50, halfHeight 50 and thickness 10, x is {-50, -40, -40, 50} and z is
			// {-50, 40, 40, 50}, so the horizontal leg lies along the top edge.
			double[] xvalues = new double[] { -halfWidth, -halfWidth + this.thickness, -halfWidth + this.thickness, halfWidth };
			double[] zvalues = new double[] { -halfHeight, halfHeight - this.thickness, halfHeight - this.thickness, halfHeight };

			//
			// Create vertices going counter-clockwise:
			// 1. Left bottom v0
			// 2. Leg bottom v1
			// 3. Inner corner v2
			// 4. Right offset top v3
			// 5. Right top v4
			// 6. Left top v5
			//
			WideVector2[] v2 =
			{
				new WideVector2(xvalues[0], zvalues[0]),
				new WideVector2(xvalues[1], zvalues[0]),
				new WideVector2(xvalues[2], zvalues[2]),
				new WideVector2(xvalues[3], zvalues[2]),
				new WideVector2(xvalues[3], zvalues[3]),
				new WideVector2(xvalues[0], zvalues[3]),
			};

			IDC dc = context.DDC.dc;
			// The tessellator normal is the negated profile Z axis, so the winding of v2 sets
			// which side faces forward.
			dc.StartTess3(100, 0, false, wideVector);

			var v3 = v2.TransformedBy(transform);

			// Six corners form a single contour with no holes, and v3.Length is always 6.
			dc.AddTessContour3(v3, (UInt32)v3.Length);

			var result = new FlatTriangleSoup(false, 9);

			dc.EndTess(result);

			return result;


		}
	}
}
