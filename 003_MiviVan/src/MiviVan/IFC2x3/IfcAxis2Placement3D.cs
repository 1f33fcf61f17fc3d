namespace MiviVan.IFC2x3
{
using System;
using Apex;
using static Apex.DirectX;
using System.ServiceModel.Channels;

[Apex.ApexResource(ClassID.IfcAxis2Placement3D)]
public class IfcAxis2Placement3D : IfcPlacement
{
	public new const string TypeName = "IFCAXIS2PLACEMENT3D";

	///<summary>
	/// Optional. If omitted, the Z axis is assumed to be in direction {0.,0.,1.} See Figure 322
	/// Such an A_2PLACEMENT_3D visualizes the position of the Entity in three-dimensional
	/// world coordinate system. The length of the Axis vector shall be 1.0.
	/// NOTE The z Axis of the right_handed Cartesian coordinate system of the new positioned
	/// coordinate system is defined by the Axis attribute of the A_2PLACEMENT_3D.
	///</summary>
	[Apex.ApexResource(310)] public IfcDirection Axis { get { return IfcNull.SetOptionalValueAsNull<IfcDirection>(this, 1) as IfcDirection; } }

	///<summary>
	/// Optional.
	/// NOTE The z Axis of the right_handed Cartesian coordinate system of the new positioned
	/// coordinate system is defined by the Axis attribute of the A_2PLACEMENT_3D.
	///</summary>
	[Apex.ApexResource(311)] public IfcDirection RefDirection { get { return IfcNull.SetOptionalValueAsNull<IfcDirection>(this, 2) as IfcDirection; } }

	/// <summary>
	/// Derived from the attributes; kept out of serialisation and rebuilt by CalculateMatrix.
	/// </summary>
	[Apex.DontSerializeTest]
	WideMatrix43 transform;

	[ApexResource(-1)]
	public override Apex.WideMatrix43 Transform(Apex.RenderContext context)
	{
		this.CalculateMatrix();
		return this.transform;
	}

	public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
	{
		// Either the Axis and the RefDirection shall not be given or both, given values shall be orthogonal.
		bool ax = this.Axis != null, rd = this.RefDirection != null;

		// Throws when exactly one of Axis and RefDirection is present, so an entity with only one
		// direction is rejected here, even though CalculateMatrix has branches for that case.
		if (ax != rd)
			throw new Exception("Violation of formal proposition WR5");

		base.AssignAttributes(parent, context, compress);
		// The matrix is cached in transform, so it must be recalculated after the attributes are
		// set; Transform also recalculates it on every call.
		this.CalculateMatrix();
	}

	/// <summary>
	/// Builds the placement matrix from Location, Axis (local Z) and RefDirection (local X). With
	/// neither direction given, only the translation is applied before renormalising.
	/// </summary>
	public void CalculateMatrix()
	{
		Apex.WideVector3 translated = this.LocationAsWideVector3;
		transform = WideMatrix43.Translated(translated);

		var RefDirection = this.RefDirection;
		var Axis = this.Axis;
		if (RefDirection != null && Axis != null)
		{
			transform.XDirection = RefDirection.DirectionRatiosAsWideVector3;
			transform.ZDirection = Axis.DirectionRatiosAsWideVector3;
		}
		else if (RefDirection != null)
		{
			transform.XDirection = RefDirection.DirectionRatiosAsWideVector3;
			// With only RefDirection given, Z is taken as a component rotation of X, e.g. X
			// (1,0,0) gives Z (0,1,0) via YZX; renormalisation then makes the two axes orthogonal.
			transform.ZDirection = transform.XDirection.YZX;
		}
		else if (Axis != null)
		{
			transform.ZDirection = Axis.DirectionRatiosAsWideVector3;
			// With only Axis given, X is taken as a component rotation of Z, e.g. Z (0,0,1) gives
			// X (1,0,0) via ZXY.
			transform.XDirection = transform.ZDirection.ZXY;
		}

		// Renormalising runs on every path, so a non-unit or non-orthogonal input still yields an
		// orthonormal basis built from Z first, then X.
		transform = transform.RenormalizedFromZX();
	}

	public override void Serialize(Apex.Archive ar)
	{
		base.Serialize(ar);
		// The cached matrix is not written to the archive, so it is rebuilt after loading.
		if (!ar.Storing)
			this.CalculateMatrix();
	}
}

[Apex.ApexResource(ClassID.IfcAxis2Placement2D)]
public class IfcAxis2Placement2D : IfcPlacement
{
	public new const string TypeName = "IFCAXIS2PLACEMENT2D";

	private static Type[] parentTypes = new Type[] { typeof(IfcAxis2Placement) };
	public override Type[] ParentTypes { get { return parentTypes; } }

	[ApexResource(-1)]
	public override Apex.WideMatrix43 Transform(Apex.RenderContext context)
	{
		Apex.WideVector3 translated = this.LocationAsWideVector3;
		Apex.WideMatrix43 transform = WideMatrix43.Translated(translated);
		var RefDirection = this.RefDirection;
		// Without RefDirection the placement is a pure translation.
		if (RefDirection == null)
			return transform;

		transform.XDirection = RefDirection.DirectionRatiosAsWideVector3;
		// Only X is taken from RefDirection; renormalising from X and Z keeps the matrix
		// orthonormal.
		return transform.RenormalizedFromXZ();
	}

	///<summary>
	/// Optional. If omitted, the X axis is assumed to be in direction {1.,0.} See Figure 325.
	/// Such an A_2PLACEMENT_2D visualizes the position of the Entity in two-dimensional
	/// world coordinate system. The position and orientation is defined by the Location and RefDirection.
	/// NOTE The X Axis of the right_handed Cartesian coordinate system of the new positioned
	/// coordinate system is defined by the RefDirection attribute of the A_2PLACEMENT_2D.
	///</summary>
	[Apex.ApexResource(311)] public IfcDirection RefDirection { get { return IfcNode.GetOptionalChild<IfcDirection>(this); } }

	public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
	{
		base.AssignAttributes(parent, context, compress);
		// Every IfcAxis2Placement2D is involved in exactly one nodes inheritance chain, and so no mutations.
		IfcNode.CompressSubNodes(this);
	}
}

public abstract class IfcPlacement : IfcGeometricRepresentationItem
{
	private static Type[] parentTypes = new Type[] { typeof(IfcRepresentation), typeof(IfcSweptAreaSolid),
		typeof(IfcRepresentationMap), typeof(IfcLocalPlacement), typeof(IfcPolygonalBoundedHalfSpace),
		typeof(IfcCsgPrimitive3D), typeof(IfcSurface), typeof(IfcBoundedCurve) };
	public override Type[] ParentTypes { get { return parentTypes; } }

	/// <summary>
	/// 2 for an IfcAxis2Placement2D and 3 for every other placement subtype.
	/// </summary>
	public int Dim { get { return (this is IfcAxis2Placement2D) ? 2:3; } }

	[ApexResource(291)] public Apex.WideVector3 LocationAsWideVector3
	{
		get
		{
			var Location = this.Location;
			// A missing Location is treated as the origin.
			if (Location == null)
				return new Apex.WideVector3(0,0,0);
			return Location.ToWideVector3();
		}
	}

	[ApexResource(301)] public IfcCartesianPoint Location { get { return this.GetChild<IfcCartesianPoint>(); } }

    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
    }


    public override void Serialize(Apex.Archive ar)
	{
		base.Serialize(ar);
		// Writes a zero vector and a zero byte so that the archive layout stays fixed; on load
		// both values are read and then discarded.
		Apex.Vector3 thisPos = default(Apex.Vector3);

		thisPos.Serialize(ar);

		byte inserted = 0;
		ar.Serialize(ref inserted);

	}

	public override string ToString()
	{
		return base.ToString();
	}

	[ApexResource(-1)]
	public virtual Apex.WideMatrix43 Transform(Apex.RenderContext context)
	{
		Apex.WideVector3 translated = this.LocationAsWideVector3;
		Apex.WideMatrix43 result = WideMatrix43.Translated(translated);

		return result;
	}

	internal override SubBucket SubBucket { get { return MiviVan.SubBucket.Placements; } }
}
}
