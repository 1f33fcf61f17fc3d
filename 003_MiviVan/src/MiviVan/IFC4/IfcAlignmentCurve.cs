/*
 * A 3D alignment curve built from a required horizontal alignment and an optional vertical one.
 * UToPoint treats its parameter as a distance along the horizontal alignment. It takes the 2D
 * point there and adds the height at the same distance, or 0 when there is no vertical alignment.
 */
using System.Runtime.CompilerServices;
using Apex;
namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcAlignmentCurve)]
	public partial class IfcAlignmentCurve : IfcBoundedCurve, ITaggedCurve
	{
		public const string TypeName = "IFCALIGNMENTCURVE";

		#region Attributes
		private IfcAlignment2DHorizontal horizontal;
		private IfcAlignment2DVertical vertical;

		[ApexResource(330)]
		public IfcAlignment2DHorizontal Horizontal
		{
			get { return horizontal; }
		}

		[ApexResource(331)]
		public IfcAlignment2DVertical Vertical
		{
			get { return vertical; }
		}

		[ApexResource(332)]
		public string Tag
		{
			// Read from attribute 2 on every access instead of being stored.
			get { return GetOptionalString(this, 2); }
		}

		#endregion Attribuites

		/// <summary>
		/// Always three-dimensional, even when no vertical alignment is present.
		/// </summary>
		public override int Dim
		{ 
			get { return 3; } 
		}

		#region Methods

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress);
			horizontal = GetChild<IfcAlignment2DHorizontal>();
			// A null result means the curve is flat at height 0.
			vertical = GetOptionalChild<IfcAlignment2DVertical>(this);
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref horizontal);
			ar.Serialize(ref vertical);
		}

		#endregion

		internal override WideVector3 UToPoint(RenderContext context, double t)
		{
			WideVector2 p = Horizontal.XZFromDistance(context, t);
			double y = Vertical?.GetYAtDistance(context, t) ?? 0;

			return new WideVector3(in p, y);
		}
	}


}
