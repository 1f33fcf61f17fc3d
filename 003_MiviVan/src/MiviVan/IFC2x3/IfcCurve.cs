/*
 * Base for curves: subtypes that can be tessellated override AddToMesh and CurvePoints3D, while
 * the defaults here throw or return null.
 */
namespace MiviVan.IFC2x3
{
	using System;
	using static Apex.DirectX;
	using Apex;
	using static Apex.DirectX;

	public abstract partial class IfcCurve : IfcGeometricRepresentationItem
	{
		private static TraceOnce nyi;

		public override Type[] ParentTypes
		{
			get
			{
				return new Type[] {
					typeof(IfcRepresentation), typeof(IfcArbitraryProfileDefWithVoids), typeof(IfcArbitraryClosedProfileDef),
					typeof(IfcArbitraryOpenProfileDef), typeof(IfcCurveBoundedPlane)
				};
			}
		}

		/// <summary>
		/// Dimension count of the geometric space in which the entity is defined.
		/// </summary>
		public abstract int Dim { get; }

		internal virtual void AddToMesh(Apex.RenderContext context)
		{
			// Reached by any curve type without an override, for example when a closed profile's
			// outer curve is tessellated.
			throw new Exception("Don't know how to add curve of type " + this.GetType());
		}

		internal virtual WideVector3[] CurvePoints3D(Apex.RenderContext context, bool backwards = false, WideVector2? u = null)
		{
			// Callers get null here and must handle it.
			TraceOnce.Trace(ref nyi, this.GetType().Name + " CurvePoints3D NYI");
			return null;
		}
	}
}
