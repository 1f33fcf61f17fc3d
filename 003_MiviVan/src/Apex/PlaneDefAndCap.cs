/*
 * Keeps, for each render root, the meshes and display list that draw where this clipping plane
 * cuts the products, and draws and deletes them. GenerateCap runs over the plan's render roots.
 * For each root, Begin replaces that root's resources and points the DisplayList and CapMeshes
 * properties at them. CapProduct then splits every stub whose bounds straddle the plane and places
 * the cap, and End closes the list and clears the properties. Render draws each root's list,
 * either normally or into a shadow map. HasCaps is recomputed whenever entries are added or
 * removed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using MiviVan;
using static Apex.Plan;

namespace Apex
{

	internal class PlaneDefAndCap : PlaneDefOnly
	{
		/// <summary>
		/// One entry per root whose caps were generated; HasCaps is true exactly when this holds
		/// any entry.
		/// </summary>
		private Dictionary<IfcQuickLoad,CapResources> rootToDef;

		internal PlaneDefAndCap(in Guid id, uint colour, View planView) : base(in id, colour)
		{
			PlanView = planView;
			rootToDef = new Dictionary<IfcQuickLoad,CapResources>();
		}

		/// <summary>
		/// Sets the colour used by later caps and recolours every cap already built.
		/// </summary>
		internal void Recolour(uint colour, ColourUse use)
		{
			Colour = colour;
			foreach(var kvp in rootToDef) kvp.Value.DisplayList.SetAllColours(colour, use);
		}

		/// <summary>
		/// A null list deletes every root's resources (the null-coalesce yields true); otherwise
		/// only the listed roots are deleted and removed.
		/// </summary>
		internal override void DeleteResources(List<IfcQuickLoad> roots = null)
		{
			foreach(var kvp in rootToDef) if(roots?.Contains(kvp.Key) ?? true) kvp.Value.DeleteResources();
		
			if(roots == null) rootToDef.Clear();
			else foreach(var root in roots) rootToDef.Remove(root);

			HasCaps = rootToDef.Any();
		}

		internal void Render(RenderFlags flags, IDC dc, ViewPort3D portal, UserClipPlane ucp, ViewPort3D.Transforms forShadowMap)
		{
			foreach(var kvp in rootToDef)
			{
				if(!kvp.Key.Show || kvp.Key.SuppressClippingPlaneCaps) continue;
				var dl = kvp.Value.DisplayList;
			    if(dl == null) continue;
				var forShadow = forShadowMap != null;
				portal.ApplyUserClipPlanes(dc, ucp.WorldPlane(portal.PlanView), forShadow);
				var transforms = portal.WorldToPick;
				if(forShadow)
				{
					transforms = forShadowMap.WorldToPickNarrow;
					forShadowMap.Set3DLens(kvp.Key, dc, dl, false, false);
				}
				else portal.Set3DLens(kvp.Key, dc, dl);
			    dc.RebuildDisplayListDrawCalls(dl.PipeInto.ptr, ref transforms, forShadow);
				// The depth-list index comes from the portal only in normal rendering; shadow
				// passes draw with 0.
				var z = forShadow ? 0 : portal.IncludeInDepthRenderedLists(dl);
				dc.RenderDisplayList(dl.ptr, System.Drawing.Color.White.ARGB(), flags, DisplayState.Solid,z);
			}
		}

		/// <summary>
		/// A struct, so a call made through a dictionary value runs on a copy and the stored entry
		/// keeps its references; callers remove or overwrite that entry straight afterwards.
		/// </summary>
		struct CapResources
		{
			internal CapResources(DDC ddc)
			{
				CapMeshes = new MeshCollection(ddc);
				DisplayList = ddc.NewDisplayList("plane caps", DisplayState.Solid);
			}

			internal void DeleteResources()
			{
				if(CapMeshes != null)
				{
					CapMeshes.DeleteMeshes(); CapMeshes = null;
				}
				if(DisplayList != null)
				{
					DisplayList.RemoveStubMentions();
					DisplayList.DisposeUnmanaged();
					DisplayList = null;
				}
			}
			internal DisplayList DisplayList;
			internal MeshCollection CapMeshes;
		}

		/// <summary>
		/// These are non-null only between Begin and End, and refer to the current root's
		/// resources.
		/// </summary>
		private DisplayList DisplayList { get; set; }
		private MeshCollection CapMeshes { get; set; }

		/// <summary>
		/// Must be paired with End. Any caps the root already had are released first, so
		/// regenerating never leaks the old list.
		/// </summary>
		private void Begin(DDC ddc, IfcQuickLoad renderRoot)
		{
			CapResources def;
			if(rootToDef.TryGetValue(renderRoot, out def)) def.DeleteResources();
			var newDef = new CapResources(ddc);
			rootToDef[renderRoot] = newDef;
			HasCaps = rootToDef.Any();
			CapMeshes = newDef.CapMeshes;
			DisplayList = newDef.DisplayList;
			DisplayList.Begin();
		}

		private void End(View planView)
		{
			DisplayList.End(planView,false);
			CapMeshes = null;
			DisplayList = null;
		}

		/// <summary>
		/// Drops the caps of every root, then repaints so they disappear at once.
		/// </summary>
		internal void RemoveCap(View planView)
		{
			DeleteResources();
			planView.RequestRepaint();
		}

		/// <summary>
		/// The plane is read from the portal's storage entry for this ID, and the work runs inside
		/// RunAccessingDC. The cursor shows waiting until every root is done.
		/// </summary>
		internal override void GenerateCap(View planView)
		{
			planView.SetCursor(System.Windows.Forms.Cursors.WaitCursor, false);
			var meshCount = 0;

			var timey = System.Diagnostics.Stopwatch.StartNew();

			View.RunAccessingDC(() =>
			{
				var ddc = planView.DDC;
				var dc = ddc.dc;

				var plan = planView.Plan;
				var planeWorld = plan.Portal.planeStorage.GetPlaneDef(ID).WorldPlane;
				foreach(var root in plan.CurrentClusterRenderRoots)
				{
					var rootQL = root as IfcQuickLoad;
					// A root that is not an IfcQuickLoad is skipped, as are hidden or opted-out
					// roots.
					if(rootQL == null || rootQL.SuppressClippingPlaneCaps || !rootQL.Show) continue;

					Begin(ddc, rootQL);
					foreach(var stub in rootQL.AllNodes(Meshness.Yes).OfType<IfcStub>())
					{ CapProduct(planView, ddc, in planeWorld, ref meshCount, stub); }
					End(planView);
				}
			}, true);

			planView.SetCursor(System.Windows.Forms.Cursors.Default, false);
			planView.RequestRepaint();
		}

		/// <summary>
		/// A stub is capped only if the plane cuts its world bounding sphere. For example, with the
		/// centre 3 from the plane, radius 5 is capped and radius 2 is skipped. The plane is moved
		/// into object space so the split works on the raw vertices, and the cap is then drawn with
		/// the stub's object-to-world transform.
		/// </summary>
		private void CapProduct(View planView, DDC ddc, in Plane worldPlane, ref int meshCount, IfcStub stub)
		{
			var dc = ddc.dc;
			var objectSphere = stub.GetObjectSpaceSphere(dc);
			var objToWorld = stub.ObjectToWorldTransform.Wide;
			var worldBounds = objToWorld.Transform(objectSphere.Wide);
			if(Math.Abs(worldPlane.SignedDistanceToPoint(in worldBounds.Centre)) < worldBounds.Radius)
			{
				var objPlane = worldPlane.Transform(objToWorld.Inverted, true, objToWorld);
				++meshCount;
				var mesh = new Geometry();
				stub.GetMeshData(out var indices, out var vertices);
				// Vertices are read as index triples, so the index count is taken to be a multiple
				// of 3.
				for(var n = 0; n < indices.Length; n += 3)
				{
					var wv0 = vertices[indices[n]].Wide;
					var wv1 = vertices[indices[n + 1]].Wide;
					var wv2 = vertices[indices[n + 2]].Wide;
					Geometry.LoopyFace triangle = new(in wv0, in wv1, in wv2, uint.MaxValue);
					mesh.Add(triangle);
				}
				var cap = Apex.BIM.ProductSplitDefinitionGrid.SplitGeometryReturningCap(planView, Apex.BSPTree.BspUnits, mesh, in objPlane);
				if(cap.VertexCount < 3) return;
				var mc = CapMeshes;
				var dl = DisplayList;
				// The capacity assumes a fan of n−2 triangles: 5 vertices reserve 9 indices.
				var indexCollector = new List<uint>((cap.VertexCount - 2) * 3);
				var vertexCollector = new List<WideVector3>(cap.VertexCount);
				cap.AddIndicesAndVerticesTo(indexCollector, vertexCollector);
				var m = mc.NewMesh("cap");
				dc.Build3DMesh(m, vertexCollector.Select(wv => wv.Narrow).ToArray(), indexCollector.ToArray(), null, false);
				dc.Transform = stub.ObjectToWorldTransform;
				dc.GroundColour = Colour;
				var state = stub.DisplayState;
				// Transparent stubs get solid caps; other states are kept.
				if(state == DisplayState.Transparent) state = DisplayState.Solid;
				ddc.current = stub;
				uint index = dl.PlaceMesh(m, state);
				// The cap mirrors the stub's selection, and AddMention ties the entry to the stub
				// so RemoveStubMentions can undo it on deletion.
				if(stub.IsSelected) dc.JustSetSelectionFlag(dl.ptr, index);
				stub.AddMention(dl, index);
				ddc.current = null;
			}
		}
	}
}
