using Apex;

namespace MiviVan.IFC4
{
	/// <summary>
	///   <para>
	///   The abstract supertype <see cref="T:MiviVan.IFC4.IfcParameterizedProfileDef" /> defines a profile with a compact set of parameters
	///   that provides the computing with sufficient information to create a curve.
	///   </para>
	/// </summary>
	/// <remarks>
	///   <para>
	///   Definition from IAI: A profile, which is defined by a compact set of parameters and is given a local placement local to the object
	///   coordinate system of the item, in which the profile is used.
	///   </para>
	/// </remarks>
	/// <revisionHistory>
	///   <list type="table">
	///     <listheader>
	///       <term>Revision</term>
	///       <description>Description</description>
	///     </listheader>
	///     <item>
	///       <term>IFC4</term>
	///       <description>Relaxed upwards, no inverses anymore</description>
	///     </item>
	///     <item>
	///       <term>IFC2X3</term>
	///       <description>Initial release</description>
	///     </item>
	///   </list>
	/// </revisionHistory>
	public abstract class IfcParameterizedProfileDef : IfcProfileDef
	{
		/// <summary>
		/// Cached placement, null until Transform first runs. It is never cleared here, so a later
		/// change to Position is not picked up.
		/// </summary>
		protected WideMatrix43? transform;

		/// <summary>
		///   <para>
		///   Position coordinate system to which the profile geometry is related, provided by an <see cref="T:MiviVan.IFC4.IfcAxis2Placement2D" />
		///   .
		///   </para>
		/// </summary>
		/// <term>Position</term>
		/// <value>
		///   <para>
		///   Specification: Optional two-dimensional right-handed placement coordinate system, serves as the position coordinate system to which the
		///   parametrized profile is related to.
		///   </para>
		///   <para>
		///   If not given, the position is not specified, and a default position (in informal terms: at the world coordinate system origin, with
		///   unrotated axes) is used.
		///   </para>
		/// </value>
		/// <remarks>
		///   <para>
		///   Definition from IAI: Allows to locate the local position coordinate system oft he parameterized profiles.
		///   </para>
		///   <para>
		///   If the parameterized profile is used within a geometric curve set, then both, the provided placement and the placement instruction for
		///   the swept area solid will apply as local placements in addition to any object placement.
		///   </para>
		/// </remarks>
		[ApexResource(320)]
		public IfcAxis2Placement2D Position => GetOptionalChild<IfcAxis2Placement2D>(this);

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
		}

		/// <summary>
		///   <para>
		///   Placement of the profile, taken from <see cref="P:MiviVan.IFC4.IfcParameterizedProfileDef.Position" /> or the identity if none is
		///   given. The result is cached.
		///   </para>
		/// </summary>
		public WideMatrix43 Transform(RenderContext context)
		{
			if (!transform.HasValue)
			{
				transform = Position?.Transform(context) ?? WideMatrix43.Identity;
			}
			return transform.Value;
		}

		/// <summary>
		/// Outline points in profile space, before placement. Subclasses that can be drawn through
		/// DefineCrossSection must override this, because the base returns null and the call there
		/// would fail.
		/// </summary>
		internal virtual WideVector2[] GetObjectSpacePoints(RenderContext context)
		{
			return null;
		}

		/// <summary>
		/// Builds a flat cross-section by tessellating a single outline, made of the profile points
		/// placed by Transform.
		/// </summary>
		internal override FlatTriangleSoup DefineCrossSection(RenderContext context)
		{
			WideMatrix43 matrix = Transform(context);
			// The tessellation normal is the negated Z axis of the placement. Changing the sign
			// would flip the winding of the triangles produced.
			WideVector3 normal = -matrix.ZDirection;
			IDC dc = context.DDC.dc;
			// Tessellation must be started before contours are added and ended with EndTess. This
			// three-dimensional start takes the normal explicitly.
			dc.StartTess3(100u, 0, false, normal);
			WideVector3[] points = GetObjectSpacePoints(context).TransformedBy(in matrix);
			dc.AddTessContour3(points, (uint)points.Length);
			FlatTriangleSoup flatTriangleSoup = new FlatTriangleSoup(false, 9);
			dc.EndTess(flatTriangleSoup);
			return flatTriangleSoup;
		}
	}
}
