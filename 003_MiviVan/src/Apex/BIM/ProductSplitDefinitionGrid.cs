using System;
using System.Collections.Generic;
using System.Linq;
using MiviVan;

namespace Apex.BIM
{
	/// <summary>
	/// Splits a product into a grid of parts: cuts at fractions across the product's extent along
	/// two axes (X and Z) of a frame given by RotationWorld (grid space to world). Every cut is
	/// capped on both sides, so each part is a closed solid again.
	/// </summary>
	[ApexResource(ClassID.ProductSplitDefinitionGrid)]
	public class ProductSplitDefinitionGrid : ProductSplitDefinition
	{
		int serialisedAsVersion = ProductSplitDefinitions.Version;
		float[][] splitFractions = { new float[0], new float[0] };
		Matrix44 rotationWorld = (Matrix44)Matrix.Identity;
		int partsUsed;

		public override int DisplayVersion => serialisedAsVersion;

		/// <summary>Grid space to world; the cuts run across its X and Z axes.</summary>
		public Matrix44 RotationWorld { get => rotationWorld; set => rotationWorld = value; }

		/// <summary>Whether the cut planes follow the product's extent in grid space (else its extent in world axes).</summary>
		public bool FlexiblePlaneCalcs { get; set; } = true;

		/// <summary>Whether RotationWorld was taken from the product's own axes.</summary>
		public bool LocalAxes { get; set; }

		public override int PartsUsed => partsUsed;

		public override int PartsGenerated { get => partsGenerated; set => partsGenerated = value; }

		int partsGenerated;

		public override int MaxSplits => (splitFractions[0].Length + 1) * (splitFractions[1].Length + 1);

		public float[] GetSplitFractions(int axis) => (float[])splitFractions[axis].Clone();

		public void SetSplitFractions(int axis, float[] fractions)
		{
			splitFractions[axis] = SanitizeFractions(fractions);
		}

		/// <summary>
		/// Cuts that divide an axis into equal parts: 3 parts give 1/3 and 2/3; one part or fewer gives none.
		/// </summary>
		public static float[] DefaultSplitFractions(int parts)
		{
			if (parts < 2) return new float[0];
			var fractions = new float[parts - 1];
			for (int i = 1; i < parts; i++)
				fractions[i - 1] = (float)i / parts;
			return fractions;
		}

		/// <summary>
		/// The fractions that make a cut: strictly between 0 and 1, in order, each once.
		/// </summary>
		public static float[] SanitizeFractions(float[] fractions)
		{
			if (fractions == null) return new float[0];
			return fractions.Where(f => f > 0 && f < 1).Distinct().OrderBy(f => f).ToArray();
		}

		/// <summary>
		/// Cuts the mesh by the plane and returns the cap closing the cut (possibly with no vertices).
		/// </summary>
		public static FlatGeometry SplitGeometryReturningCap(Plan.View planView, BSPUnits units, Geometry mesh, in Plane objectSpacePlane)
		{
			List<Edge> halfLayer = mesh.NonCSGSplitFacesLeftRight(in objectSpacePlane, out _, out _, units, planView.DDC.dc);
			return CapPairsToFaces(planView.DDC, halfLayer, objectSpacePlane.Normal, planView, false);
		}

		/// <summary>
		/// The cut planes in the product's object space: first those across grid X, then across grid Z.
		/// </summary>
		List<Plane> ObjectSpacePlanes(IfcStub stub, Geometry geometry)
		{
			WideMatrix43 objectToWorld = stub.ObjectToWorldTransform.Wide;
			WideMatrix43 gridToWorld = FlexiblePlaneCalcs ? rotationWorld.Wide : WideMatrix43.Identity;
			WideMatrix43 objectToGrid = objectToWorld.Then(gridToWorld.Inverted);
			WideMatrix43 gridToObject = objectToGrid.Inverted;

			var extent = WideRange3.Empty;
			foreach (var face in geometry)
				face.AddTransformedToBoundingBox(in objectToGrid, ref extent);

			var planes = new List<Plane>();
			if (extent.IsEmpty) return planes;
			var axes = new[] { new WideVector3(1, 0, 0), new WideVector3(0, 0, 1) };
			for (int axis = 0; axis < 2; axis++)
			{
				double min = axis == 0 ? extent.Min.X : extent.Min.Z;
				double max = axis == 0 ? extent.Max.X : extent.Max.Z;
				foreach (float fraction in splitFractions[axis])
				{
					var point = axes[axis] * min.Lerp(max, fraction);
					var gridPlane = new Plane(axes[axis], point);
					planes.Add(gridPlane.Transform(gridToObject, true, objectToGrid));
				}
			}
			return planes;
		}

		/// <summary>
		/// Cuts the source product into grid cells and makes one product per non-empty cell.
		/// </summary>
		public override Guid[] Apply(Plan.View planView, out bool wasUseful)
		{
			wasUseful = false;
			partsUsed = 0;
			if (Applied) return null;
			if (PlanView == null) OwningPlanView = planView;

			IIfcProductRoot productsRoot = planView.Plan.CombinedQuickLoads.Locate(SourceGuid, Meshness.Yes);
			if (productsRoot == null) return null;
			IfcStub cuttee = productsRoot.GuidToProduct(SourceGuid, Meshness.Yes) as IfcStub;
			if (cuttee == null || cuttee.IsSplit || !cuttee.HasMesh || cuttee.Parent == null) return null;

			BSPUnits units = new BSPUnits(cuttee.Scale);
			IDC dc = planView.DDC.dc;
			Geometry whole = MeshWrapper.ToGeometry(dc, cuttee.MeshPtr, out bool hasColours);

			var lumps = new List<List<FlatGeometry>> { whole.Faces };
			foreach (Plane plane in ObjectSpacePlanes(cuttee, whole))
			{
				var next = new List<List<FlatGeometry>>();
				foreach (var lump in lumps)
				{
					List<Edge> halfLayer = new Geometry(lump, null, false).NonCSGSplitFacesLeftRight(in plane, out var left, out var right, units, dc);
					if (!FlatGeometry.AnythingNonDegenerate(left) || !FlatGeometry.AnythingNonDegenerate(right))
					{
						next.Add(lump);
						continue;
					}
					FlatGeometry cap = CapPairsToFaces(planView.DDC, halfLayer, plane.Normal, planView, false);
					if (cap.VertexCount > 0)
					{
						left.Add(cap.Reversed);
						right.Add(cap);
					}
					next.Add(left);
					next.Add(right);
					wasUseful = true;
				}
				lumps = next;
			}
			if (!wasUseful) return null;

			cuttee.IsSelected = false;
			cuttee.HideMeshPtrForSplitting(this);
			planView.TexAndColourManager.TextureContext = cuttee;

			int partIndex = 0;
			foreach (var lump in lumps)
			{
				MeshWrapper mesh = MeshEmitter.BuildMeshPossiblySmooth(productsRoot.Meshes, lump, planView, "gsplit", false, hasColours);
				if (partIndex >= parts.Count)
				{
					parts.Add(new Part(cuttee, null));
					partsGenerated = parts.Count;
				}
				IfcStub subStub = cuttee.MakeDividedCopy(mesh, parts[partIndex].guid, planView.Plan, cuttee);
				parts[partIndex].ApplyAttributesTo(subStub);
				subStub.IsSelected = (partIndex & 1) == 0;
				cuttee.CauseRebuild();
				partIndex++;
			}
			partsUsed = partIndex;
			Applied = true;
			return UsedPartGuids().ToArray();
		}

		/// <summary>
		/// Outlines where the cuts will go, as the cross-sections of the source product.
		/// </summary>
		public void Render(RenderContext context, Plan plan)
		{
			if (Applied || CapsDList == null) return;
			var view = OwningPlanView ?? plan.PlanView;
			foreach (IfcStub stub in SourceStubs(plan))
			{
				if (!stub.HasMesh) continue;
				Geometry whole = MeshWrapper.ToGeometry(context.DDC.dc, stub.MeshPtr, out _);
				var units = new BSPUnits(stub.Scale);
				context.DDC.dc.PushTransform();
				context.DDC.dc.Transform = stub.ObjectToWorldTransform;
				foreach (Plane plane in ObjectSpacePlanes(stub, whole))
					SplitGeometryReturningCap(view, units, whole, in plane).DrawFaceOutline(context.DDC, CapsDList);
				context.DDC.dc.PopTransform();
			}
		}

		public override string ToString() => $"Grid split {splitFractions[0].Length + 1} x {splitFractions[1].Length + 1} ({partsGenerated} child guids)";

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref serialisedAsVersion);
			ar.Serialize(ref sourceGuid);
			rotationWorld.Serialize(ar);
			ar.Serialize(ref splitFractions[0]);
			ar.Serialize(ref splitFractions[1]);
			bool flexible = FlexiblePlaneCalcs, local = LocalAxes;
			ar.Serialize(ref flexible);
			ar.Serialize(ref local);
			FlexiblePlaneCalcs = flexible;
			LocalAxes = local;
			ar.Serialize(ref partsUsed);
			ar.Serialize(ref partsGenerated);
			if (!ar.Storing)
			{
				parts = new List<Part>(partsGenerated);
				for (int i = 0; i < partsGenerated; i++)
					parts.Add(new Part());
			}
			IIfcProductRoot productsRoot = ar.Storing ? OwningPlanView?.Plan.CombinedQuickLoads : null;
			for (int i = 0; i < partsGenerated; i++)
				parts[i].Serialize(ar, productsRoot, serialisedAsVersion);
		}
	}
}
