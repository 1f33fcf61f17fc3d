namespace MiviVan.IFC2x3
{
	using System;
	using System.Linq;
	using static Apex.DirectX;
	using Apex;
	using static Apex.DirectX;

	public abstract partial class IfcSweptAreaSolid : IfcSolidModel, IIfcInternalRotation
	{
		///<summary>
		/// The planar area which is swept to create the solid.
		/// NOTE In the case of a simple profile only the outer curve is given.
		///</summary>
		[Apex.ApexResource(301)] public IfcProfileDef SweptArea { get{ return this.FlatChilds<IfcProfileDef>().FirstOrDefault(); } }
		///<summary>
		/// The definition of the three dimensional local coordinate system, in which the profile is defined (the x-y plane of the profile
		/// coordinate system coincides with the x-y plane of the object coordinate system at z=0.0). The origin of the position coordinate system
		/// is the insertion point of the profile.
		///</summary>
		[Apex.ApexResource(302)] public IfcAxis2Placement3D Position { get { return this.GetChild<IfcAxis2Placement3D>(); } }

		/// <summary>
		/// Returns only the rotation part of Position and drops its translation; with no Position
		/// it returns identity.
		/// </summary>
		public WideMatrix43 Transform(RenderContext context)
		{
			var Position = this.Position;
			if (Position == null)
				return WideMatrix43.Identity;
			else
				return Position.Transform(context).Untranslated;
		}
	}

	public abstract partial class IfcSolidModel : IfcGeometricRepresentationItem
	{
		public override Type[] ParentTypes { get { return new Type[] { typeof(IfcRepresentation), typeof(IfcBooleanOperand) }; } }
	}

}
