using Apex;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// TypeID: 272<br></br>
	/// Usage: concrete<br></br>
	/// Documentation: Profile type that defines an I-shape with top and bottom flange equal in size.
	/// Geometric representation: This profile type defines an I-shaped cross section with two equal flanges parallel to axis X.
	/// ![variables](IfcIShapeProfileDef_Geometry_ApproximatedFromISO_IEC_10303-42.png)
	/// NOTE : The previous version (prior to IFC2x3) defined the profile type by the following section parameters: Depth, FlangeWidth,
	/// WebThickness,
	/// FlangeThicknessFilletRadius. The versions 2x and above use the standard definition according to ISO 10303-42, where the attribute
	/// list
	/// Depth, FlangeWidth, WebThickness, FlangeThicknessFilletRadius is changed into a reference to a positioning coordinate system
	/// (ProfilePosition) and the
	/// section dimensions OverallDepth, OverallWidth, WebThickness and FlangeThickness, with FilletRadius being optional. Please note that
	/// the
	/// OverallDepth and OverallWidth are defined according ISO standard by the overall sizes. It differs from the main attributes of IfcSectionProperties.
	/// They are identical for a double symmetric I-shaped section but different for a single symmetric section.. In addition the fillet
	/// radius which is also optional.
	/// NOTE 2 Although the standard defines an additional parameter FilletRadius the parameter will not be exchanged unless Apex offers
	/// appropriate
	/// geometric representation code. Until then FilletRadius could only be used to provide extra inforamtion about the profile geometry for
	/// Machine Controlled Manufacturing.
	/// </summary>
	[ApexResource(ClassID.IfcIShapeProfileDef)]
	public class IfcIShapeProfileDef : IfcParameterizedProfileDef
	{
		/// <summary>
		/// The type name code as defined in ISO 10303-21.
		/// </summary>
		public const string TypeName = "IFCISHAPEPROFILEDEF";

		// Fields
		private double? filletRadius;
		private double overallWidth;
		private double overallDepth;
		private double webThickness;
		private double flangeThickness;
		private static bool suppressFilletMessage;


		// Properties
		[ApexResource(320)]
		public double OverallWidth
		{
			get
			{
				return this.overallWidth;
			}
		}
		[ApexResource(321)]
		public double OverallDepth
		{
			get
			{
				return this.overallDepth;
			}
		}
		[ApexResource(322)]
		public double WebThickness
		{
			get
			{
				return this.webThickness;
			}
		}
		[ApexResource(323)]
		public double FlangeThickness
		{
			get
			{
				return this.flangeThickness;
			}
		}
		[ApexResource(324)]
		public double? FilletRadius
		{
			get
			{
				return this.filletRadius;
			}
		}


		// Methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// Index 3 is the width and index 4 the depth, which is the reverse of the order in the
			// class documentation.
			this.overallWidth = GetDouble(3);
			this.overallDepth = GetDouble(4);
			this.webThickness = GetDouble(5);
			this.flangeThickness = GetDouble(6);
			this.filletRadius = GetOptionalDouble(7);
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
			ar.SerializeExFloat(ref this.overallWidth);
			ar.SerializeExFloat(ref this.overallDepth);
			ar.SerializeExFloat(ref this.webThickness);
			ar.SerializeExFloat(ref this.flangeThickness);
			ar.SerializeExFloat(ref this.filletRadius);
		}

		internal override FlatTriangleSoup DefineCrossSection(RenderContext context)
		{
			WideMatrix43 matrix = base.Transform(context);
			WideVector3 zdir = -matrix.ZDirection;
			double halfWidth = this.OverallWidth * 0.5;
			double halfDepth = this.OverallDepth * 0.5;
			double flangeThickness = this.FlangeThickness;
			double halfWebThickness = this.WebThickness * 0.5;
			IDC dc = context.DDC.dc;
			dc.StartTess3(100, 0, false, zdir);
			double? filletRadius = this.filletRadius;
			double noRadius = 0;
			// Fillets are not drawn; a positive radius only sets the static flag, and the corners
			// stay square.
			if (filletRadius.GetValueOrDefault() > noRadius & filletRadius.HasValue)
			{
				if (!IfcIShapeProfileDef.suppressFilletMessage)
				{
					IfcIShapeProfileDef.suppressFilletMessage = true;
				}
			}
			// X stops: outer left, web left, web right, outer right. With width 200 and web 10
			// they are -100, -5, 5, 100.
			double[] hW = new double[] { -halfWidth, -halfWebThickness, halfWebThickness, halfWidth };
			// Y stops: bottom, bottom flange inner face, top flange inner face, top. With depth
			// 300 and flange 15 they are -150, -135, 135, 150.
			double[] dD = new double[] { -halfDepth, -halfDepth + flangeThickness, halfDepth - flangeThickness, halfDepth };
			WideVector2[] points2D = new WideVector2[] { new WideVector2(hW[0], dD[0]), new WideVector2(hW[3], dD[0]), new WideVector2(hW[3], dD[1]), new WideVector2(hW[2], dD[1]), new WideVector2(hW[2], dD[2]), new WideVector2(hW[3], dD[2]), new WideVector2(hW[3], dD[3]), new WideVector2(hW[0], dD[3]), new WideVector2(hW[0], dD[2]), new WideVector2(hW[1], dD[2]), new WideVector2(hW[1], dD[1]), new WideVector2(hW[0], dD[1]) };
			WideVector3[] wideVector3array = VecExtensions.TransformedBy(points2D, matrix);
			dc.AddTessContour3(wideVector3array, (uint)wideVector3array.Length);
			FlatTriangleSoup flatTriangleSoup = new FlatTriangleSoup(false, 9);
			dc.EndTess(flatTriangleSoup);
			return flatTriangleSoup;
		}
	}
}
