using Apex;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// TypeID: 193<br></br>
	/// Usage: concrete<br></br>
	/// Documentation: Profile type that defines an elliptic shape.
	/// Geometric representation: The ellipse is defined by its two semi axes.
	/// ![variables](IfcEllipseProfileDef_Geometry_ApproximatedFromISO_IEC_10303-42.png)
	/// NOTE 1 The previous version (prior to IFC2x3) defined the profile type by the following section parameters: Semi axis in X, Semi axis
	/// in Y. Euler rotation. The
	/// versions 2x and above use the standard definition according to ISO 10303-42, where the section dimensions are moved to the attributes
	/// SemiAxis1 and
	/// SemiAxis2. Optionally, the profile may be provided with a local coordinate system (Position), defining the Euler rotation.
	/// NOTE 2 Although the standard defines two parameters SemiAxis1 and SemiAxis2 the first parameter will not be exchanged unless Apex
	/// offers appropriate
	/// geometric representation code. Until then SemiAxis1 could only be used to provide extra inforamtion about the profile geometry for
	/// Machine Controlled
	/// Manufacturing.
	///
	/// </summary>
	[ApexResource(ClassID.IfcEllipseProfileDef)]
	public class IfcEllipseProfileDef : IfcParameterizedProfileDef
	{
		/// <summary>
		/// The type name code as defined in ISO 10303-21.
		/// </summary>
		public const string TypeName = "IFCELLIPSEPROFILEDEF";

		// Fields
		private double semiAxis1;
		private double semiAxis2;


		// Properties
		[ApexResource(320)]
		public double SemiAxis1
		{
			get
			{
				return this.semiAxis1;
			}
		}
		[ApexResource(321)]
		public double SemiAxis2
		{
			get
			{
				return this.semiAxis2;
			}
		}


		// Methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// Attributes 0 to 2 belong to the base profile, so the semi axes are found at indexes
			// 3 and 4.
			this.semiAxis1 = GetDouble(3);
			this.semiAxis2 = GetDouble(4);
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
			// The order of the two semi axes must be the same here as in loading.
			ar.SerializeExFloat(ref this.semiAxis1);
			ar.SerializeExFloat(ref this.semiAxis2);
		}

		internal override FlatTriangleSoup DefineCrossSection(RenderContext context)
		{
			WideMatrix43 matrix = base.Transform(context);
			// The ellipse is drawn by the shared routine that also serves circles. Both semi axes
			// are passed, so the first one is used in drawing despite the class note.
			return IfcCircleProfileDef.DefineEllipseCrossSection(context.DDC, matrix, this.semiAxis1, this.semiAxis2);
		}
		/// <summary>
		/// Returning true tells the renderer that this outline is curved and is to be shaded as a
		/// smooth surface.
		/// </summary>
		public override bool IsSmooth
		{
			get
			{
				return true;
			}
		}
	}
}
