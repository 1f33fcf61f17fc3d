using Apex;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// TypeID: 148<br></br>
	/// Usage: concrete<br></br>
	/// Documentation: Profile type that defines an open, cold-formed steel channel - typical for stud framing systems and baseboard
	/// stud framing systems.<br></br>
	/// Geometric representation: This profile type defines a section "C".
	/// ![variables](IfcCShapeProfileDef_Geometry_ApproximatedFromISO_IEC_10303-42.png)
	/// NOTE 1 The version released in 1999 (IFC release version 1.5) defined the profile type by the following section parameters: Depth,
	/// Width, WallThickness,
	/// Girth and InternalFilletRadius. The versions 2x and above use the standard definition according to ISO 10303-42, where the attribute
	/// list Depth, Width,
	/// WallThickness and Girth is changed into a reference to a positioning coordinate system (ProfilePosition) and the section dimensions
	/// Depth, Width and
	/// WallThickness. The new attribute InternalFilletRadius has been added.
	/// NOTE 2 Although the standard defines two parameters for InternalFilletRadius and CentreOfGravityInX both parameters will not be
	/// exchanged unless Apex offers
	/// appropriate geometric representation code. Until then both parameters could only be used to provide extra information about the
	/// profile geometry for Machine Controlled
	/// Manufacturing.
	///
	/// </summary>
	[ApexResource(ClassID.IfcCShapeProfileDef)]
	public class IfcCShapeProfileDef : IfcParameterizedProfileDef
	{
		/// <summary>
		/// The type name code as defined in ISO 10303-21.
		/// </summary>
		public const string TypeName = "IFCCSHAPEPROFILEDEF";

		// Fields
		private double? internalFilletRadius;
		private double? centreOfGravityInX;
		private double depth;
		private double width;
		private double wallThickness;
		private double girth;
		private static bool suppressFilletMessage;


		// Properties
		[ApexResource(320)]
		public double Depth
		{
			get
			{
				return this.depth;
			}
		}
		[ApexResource(321)]
		public double Width
		{
			get
			{
				return this.width;
			}
		}
		[ApexResource(322)]
		public double WallThickness
		{
			get
			{
				return this.wallThickness;
			}
		}
		[ApexResource(323)]
		public double Girth
		{
			get
			{
				return this.girth;
			}
		}
		[ApexResource(324)]
		public double? InternalFilletRadius
		{
			get
			{
				return this.internalFilletRadius;
			}
		}
		[ApexResource(325)]
		public double? CentreOfGravityInX
		{
			get
			{
				return this.centreOfGravityInX;
			}
		}


		// Methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// Attributes 0 to 2 belong to the base profile, so the channel's own values start at
			// index 3; base is told not to compress so the sub-nodes stay in place until all
			// attributes here are read.
			base.AssignAttributes(parent, context, false);
			this.depth = GetDouble(3);
			this.width = GetDouble(4);
			this.wallThickness = GetDouble(5);
			this.girth = GetDouble(6);
			this.internalFilletRadius = GetOptionalDouble(7);
			this.centreOfGravityInX = GetOptionalDouble(8);
			if (compress)
			{
				CompressSubNodes();
			}
		}
		/// <summary>
		/// implements Serialize for topology navigation
		/// </summary>
		/// <param name="ar"></param>
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// The write order must match the read order exactly, so a field added here has to go
			// in the same place on both load and save.
			ar.SerializeExFloat(ref this.depth);
			ar.SerializeExFloat(ref this.width);
			ar.SerializeExFloat(ref this.wallThickness);
			ar.SerializeExFloat(ref this.girth);
			ar.SerializeExFloat(ref this.internalFilletRadius);
			ar.SerializeExFloat(ref this.centreOfGravityInX);
		}

		internal override FlatTriangleSoup DefineCrossSection(RenderContext context)
		{
			WideMatrix43 matrix = base.Transform(context);
			WideVector3 zdir = -matrix.ZDirection;
			IDC dc = context.DDC.dc;
			dc.StartTess3(100, 0, false, zdir);
			double? filletRadius = this.internalFilletRadius;
			double noRadius = 0;
			// Fillets are not drawn; a positive radius only sets the static flag, once for every
			// C-shape in the process, and the outline stays square.
			if (filletRadius.GetValueOrDefault() > noRadius & filletRadius.HasValue)
			{
				if (!IfcCShapeProfileDef.suppressFilletMessage)
				{
					IfcCShapeProfileDef.suppressFilletMessage = true;
				}
			}
			// X stops, in this order: outer left, inner left, outer right, inner right. With width
			// 50 and wall 2 they are -25, -23, 25, 23.
			double[] hW = new double[] { -this.width / 2, -this.width / 2 + this.wallThickness, this.width / 2, this.width / 2 - this.wallThickness };
			// Y stops from bottom to top: outer, inner, lip end, lip end, inner, outer. With depth
			// 100, wall 2 and girth 15 they are -50, -48, -35, 35, 48, 50.
			double[] dD = new double[] { -this.depth / 2, -this.depth / 2 + this.wallThickness, -this.depth / 2 + this.girth, this.depth / 2 - this.girth, this.depth / 2 - this.wallThickness, this.depth / 2 };
			// Twelve corners are traced in one pass: bottom flange, its lip, up the web, top lip,
			// top flange. This only gives a simple outline when girth exceeds the wall thickness
			// and twice the girth is less than the depth.
			WideVector2[] points2D = new WideVector2[] { new WideVector2(hW[0], dD[0]), new WideVector2(hW[2], dD[0]), new WideVector2(hW[2], dD[2]), new WideVector2(hW[3], dD[2]), new WideVector2(hW[3], dD[1]), new WideVector2(hW[1], dD[1]), new WideVector2(hW[1], dD[4]), new WideVector2(hW[3], dD[4]), new WideVector2(hW[3], dD[3]), new WideVector2(hW[2], dD[3]), new WideVector2(hW[2], dD[5]), new WideVector2(hW[0], dD[5]) };
			// The points are taken from profile space into model space before tessellation, so the
			// normal passed to StartTess3 must match the same matrix.
			WideVector3[] wideVector3array = VecExtensions.TransformedBy(points2D, matrix);
			dc.AddTessContour3(wideVector3array, (uint)wideVector3array.Length);
			FlatTriangleSoup flatTriangleSoup = new FlatTriangleSoup(false, 9);
			dc.EndTess(flatTriangleSoup);
			return flatTriangleSoup;
		}
	}
}
