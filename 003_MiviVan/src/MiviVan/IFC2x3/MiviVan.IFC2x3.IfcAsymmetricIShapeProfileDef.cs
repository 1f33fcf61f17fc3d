using System;

using Apex;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// The IfcAsymmetricIShapeProfileDef defines the cross section of an I shape profile. Its area is given by AX=((B*tf+s*(D-2*tf))*2+(d1*t1+d2*t2-D*t)
	///
	/// Formal Propositions:
	///	Position.Location uses 2D object space. //From ISO-PDTS (thereby skipping the formal propositions from the base class)
	/// </summary>
	/// <remarks>//From ISO-PDTS
	/// Additional rules as they are defined in the EXPRESS WHERE clauses (Remark: SELF is used instead of the term "Entity instance". An entity instance is the same as a data constructor instance in ISO 10303 Part 21):
	///   - FilletRadiusLesThanHalfFlangeThickness
	///
	///	Additional informal propositions:
	///	
	///	(none)
	///	NOTE 1 Used for both 2D and 3D representations. In 2D, it is normally applied in the XZ plane.
	///	NOTE 2 The angle definition differs from the definition used in the IfcLShapeProfileDef.
	/// </remarks>
	[ApexResource(ClassID.IfcAsymmetricIShapeProfileDef)]
	public class IfcAsymmetricIShapeProfileDef : IfcIShapeProfileDef
	{
		/// <summary>
		/// Name of this class (or its subclass) if not further specified.
		/// </summary>
		public new const string TypeName = "IFCASYMMETRICISHAPEPROFILEDEF";

		private Nullable<double> topFlangeThickness;
		private Nullable<double> topFlangeFilletRadius;
		private Nullable<double> centreOfGravityInY;
		private double topFlangeWidth;

		/// <summary>
		/// [IfcPositiveLengthMeasure] The width of the top flange, measured along the x axis (positive) from the web edge to the outer flange edge.
		/// </summary>
		[ApexResource(330)]
		public double TopFlangeWidth
		{
			get { return topFlangeWidth; }
		}

		/// <summary>
		/// [IfcPositiveLengthMeasure] The thickness of the top flange, measured parallel to the y axis (positive). The default value is the value of FlangeThickness.
		/// </summary>
		[ApexResource(331)]
		public Nullable<double> TopFlangeThickness
		{
			get { return topFlangeThickness; }
		}

		/// <summary>
		/// [IfcNonNegativeLengthMeasure] The radius of the curves transition between the top flange and the web.
		/// </summary>
		[ApexResource(332)]
		public Nullable<double> TopFlangeFilletRadius
		{
			get { return topFlangeFilletRadius; }
		}

		/// <summary>
		/// [IfcNonNegativeLengthMeasure] The vertical location of the verticalshape's center of gravity, measured using the cross section coordinate system
		/// </summary>
		[ApexResource(333)]
		public Nullable<double> CentreOfGravityInY
		{
			get { return centreOfGravityInY; }
		}

		/// <summary>
		/// [IfcPositiveLengthMeasure] The width of the bottom flange, measured along the x axis (positive) from the web edge to the outer flange edge.
		/// </summary>
		public double BottomFlangeWidth
		{
			// The bottom flange reuses the inherited OverallWidth, FlangeThickness and
			// FilletRadius, so only the top flange values are stored in this class.
			get { return OverallWidth; }
		}

		/// <summary>
		/// [IfcPositiveLengthMeasure] The thickness of the bottom flange, measured parallel to the y axis (positive).
		/// </summary>
		public double BottomFlangeThickness
		{
			get { return FlangeThickness; }
		}

		/// <summary>
		/// [IfcNonNegativeLengthMeasure] The radius of the curves transition between the bottom flange and the web.
		/// </summary>
		public double BottomFlangeFilletRadius
		{
			// A missing fillet radius counts as 0.
			get { return FilletRadius == null ? 0 : (double)FilletRadius; }
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// Must only call up to base, not parent class, as attributes transcendence
			base.AssignAttributes(parent, context, false);
			// Top flange width is required and falls back to 0 when absent. The other three values
			// are optional.
			this.topFlangeWidth = GetDouble(8, 0d);
			this.topFlangeThickness = GetOptionalDouble(9);
			this.topFlangeFilletRadius = GetOptionalDouble(10);
			this.centreOfGravityInY = GetOptionalDouble(11);

			// Non attribute children
			if (compress)
				CompressSubNodes();
		}

		#region Serialization

		public override void Serialize(Archive ar)
		{
			// The base I-shape fields are written first, then the four top flange values in the
			// same order they are read.
			base.Serialize(ar);
			ar.SerializeExFloat(ref topFlangeWidth);
			ar.SerializeExFloat(ref topFlangeThickness);
			ar.SerializeExFloat(ref topFlangeFilletRadius);
			ar.SerializeExFloat(ref centreOfGravityInY);
		}
		#endregion

		#region WorldRender

		private static bool suppressFilletMessage;

		internal override FlatTriangleSoup DefineCrossSection(RenderContext context)
		{
			var transform = Transform(context);
			// The tessellation normal is the negated Z direction of the profile transform.
			var normal = -transform.ZDirection;
			var width = this.OverallWidth; // bottom flange
			var height = this.OverallDepth;
			var webThickness = this.WebThickness;
			var halfHeight = height * 0.5;
			var halfWeb = webThickness * 0.5;
			var DDC = context.DDC;
			uint estNumPoints = 100;
			int estHoles = 0;
			DDC.dc.StartTess3(estNumPoints, estHoles, false, normal);
			// A missing top flange thickness defaults to the flange thickness.
			var topThk = topFlangeThickness != null ? (double)topFlangeThickness : this.FlangeThickness;

			// Fillets are not drawn. The flag is static, so it is set only once per process
			// however many profiles are rendered.
			if ((topFlangeFilletRadius != null && topFlangeFilletRadius > 0) || BottomFlangeFilletRadius > 0)
			{
				if (!suppressFilletMessage)
				{
					suppressFilletMessage = true;
				}
			}

			// Both flanges are centred on the web axis at x=0; for a top width of 200 the top
			// extends from -100 to 100.
			var flangeTop = topFlangeWidth * 0.5;
			var flangeBot = this.BottomFlangeWidth * 0.5;
			var extLeft = -flangeTop;
			var extRight = flangeTop;
			var extLeftB = -flangeBot;
			var extRightB = flangeBot;
			var le1 = -halfWeb;
			var re1 = halfWeb;
			// The top flange lies at negative y (te1 = -height/2) and the bottom flange at
			// +height/2. For a depth of 400, a top thickness of 20 and a bottom thickness of 30,
			// thkDwn = -180 and thkUp = 170.
			var te1 = -halfHeight;
			var be1 = halfHeight;
			var thkDwn = te1 + topThk;
			var thkUp = be1 - this.BottomFlangeThickness;

			// The twelve points trace the outline in one direction as a single closed contour,
			// starting at the top right corner. The tessellator relies on this order, so points
			// must not be reordered.
			var pts = new WideVector2[]
			{
				new WideVector2(extRight, te1), new WideVector2(extRight,  thkDwn), new WideVector2(re1,  thkDwn ),
				new WideVector2( re1, thkUp ),  new WideVector2(extRightB, thkUp),  new WideVector2(extRightB, be1),
				new WideVector2(extLeftB, be1), new WideVector2(extLeftB,  thkUp ), new WideVector2(le1,  thkUp  ),
				new WideVector2( le1, thkDwn ), new WideVector2(extLeft,   thkDwn),  new WideVector2(extLeft,   te1),
			};
			// The points are moved into the profile's placement before tessellation, so the soup
			// is in transformed coordinates.
			var transformed = pts.TransformedBy(transform);

			DDC.dc.AddTessContour3(transformed, (uint)transformed.Length);
			// EndTess fills this soup with the triangles; StartTess3 and AddTessContour3 must have
			// run first.
			var soup = new FlatTriangleSoup(false, 9);

			DDC.dc.EndTess(soup);
			return soup;
		}
		#endregion
	}
}
