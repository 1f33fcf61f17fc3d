/*
 * Holds a point as a list of IfcReal or IfcInteger coordinate nodes and converts it to and from an
 * Apex.WideVector3. ToWideVector3 reads the child coordinates by position, and ToString,
 * IfcPlacement and IfcBoundingBox all go through it; the vector constructor builds the child nodes
 * the other way round.
 */
namespace MiviVan.IFC2x3
{
	using System;
	using static Apex.DirectX;
	using static Apex.DirectX;
	using Apex;

	[Apex.ApexResource(ClassID.IfcCartesianPoint)]
	public partial class IfcCartesianPoint : IfcPoint
	{
		public new const string TypeName = "IFCCARTESIANPOINT";
		public override Type[] ParentTypes { get { return parentTypes; } }

		/// <summary>
		/// Coordinates defines the coordinates of the Points. They are given in the length unit defined for the geometric representation context that uses the IfcCartesianPoint.
		/// number of IfcLengthMeasure = KnotUpper - KnotLower + 1.
		/// For KnotLower, KnotUpper see IfcBSplineCurveForm
		/// </summary>
		[Apex.ApexResource(350)] public IfcDefinedType[] Coordinates { get { return this.GetChilds<IfcDefinedType>(); } }

		public override string ToString()
		{
			return this.ToWideVector3().ToString();
		}

		/// <summary>
		/// Counts the coordinate children, so a point built with dim 2 reports 2.
		/// </summary>
		public override int Dim { get { return this.GetChilds<IfcDefinedType>().Length; } }

		public Apex.WideVector3 ToWideVector3()
		{
			var result = new Apex.WideVector3();
			var values = GetChilds<IfcDefinedType>(this);
			// Indexes past 2 are ignored, and entries that are neither IfcReal nor IfcInteger are
			// skipped, which leaves those axes at zero; for example (IfcInteger 2, IfcReal 1.5)
			// yields (2, 1.5, 0).
			for (int i = 0, count = values.Length; i < count; ++i)
			{
				var defined = values[i];
				var r = defined as IfcReal;
				if (r != null)
				{
					switch (i)
					{
						case 0: result.X = r.Value; break;
						case 1: result.Y = r.Value; break;
						case 2: result.Z = r.Value; break;
					}
					continue;
				}
				var ix = defined as IfcInteger;
				if (ix != null)
				{
					switch (i)
					{
						case 0: result.X = ix.Value; break;
						case 1: result.Y = ix.Value; break;
						case 2: result.Z = ix.Value; break;
					}
					continue;
				}
			}
			return result;
		}

		public IfcCartesianPoint()
		{
		}

		public IfcCartesianPoint(Apex.WideVector3 point, int dim)
		{
			var x = new IfcReal(point.X);
			var y = new IfcReal(point.Y);

			// Any dim other than 3 stores only X and Y, so Z is dropped.
			if (dim == 3)
			{
				var z = new IfcReal(point.Z);
				this.Nodes = new Apex.INode[] { x, y, z };
				return;
			}
			this.Nodes = new Apex.INode[] { x, y };
		}

		private static Type[] parentTypes = new Type[] {
			typeof(IfcLoop), typeof(IfcCurve), typeof(IfcPlacement), typeof(IfcBoundingBox), typeof(IfcCartesianTransformationOperator)
		};

	}
}
