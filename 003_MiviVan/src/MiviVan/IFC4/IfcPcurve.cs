/*
 * Evaluates a curve defined in a surface's parameter space: a point on the reference curve gives
 * (u,v), which the basis surface maps to 3D.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcPcurve4)]
	public class IfcPcurve : IfcCurve
	{
		public new const string TypeName = "IFCPCURVE";

		// associated instances
		[ApexResource(310)]
		public IfcSurface BasisSurface { get { return GetChild<IfcSurface>(this); } }

		[ApexResource(311)]
		public IfcCurve ReferenceCurve { get { return GetChild<IfcCurve>(this); } }

		public override int Dim => BasisSurface.Dim;

		/// <summary>
		/// Created on the first UToPoint call from that call's context and reused for every later
		/// call.
		/// </summary>
		private SampleContext sampleContext;


		// methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			
			if (compress)
				CompressSubNodes(this);
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
		}

		internal override WideVector3 UToPoint(RenderContext context, double t)
		{
			// Only the X and Y of the reference curve's point are used, as u and v.
			WideVector2 uv = ReferenceCurve.UToPoint(context, t).XY;
			if( sampleContext == null )
				sampleContext = BasisSurface.GetSampleContext( context );
			
			return BasisSurface.UVToPoint(uv, sampleContext);
		}
	}
}
