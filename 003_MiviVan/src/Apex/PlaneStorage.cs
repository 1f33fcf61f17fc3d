/*
 * Holds the plane definitions of a portal, keyed by Guid. Packets add, replace or remove entries.
 * Slide and invert edits change a definition in place, drop its caps and tell the view. Cleanup
 * releases cap resources first and then clears the map.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MiviVan;

namespace Apex
{
	internal class PlaneStorage
	{
	internal delegate void OnGuidFn(in Guid guid);

	internal Guid LastStartPlaneID { get; set; } = Guid.Empty;

	internal PlaneStorage()
	{
		// The number from the static counter is used only by ToString.
		instance = instancesSoFar++;
	}

	public override string ToString() => $"PlaneStorage #{instance}, {guidToPDO.Count} entries";
	private static int instancesSoFar;
	private int instance;

	internal int ActivePlaneCount => guidToPDO.Values.Count(def => def.Active);

	internal void ClearCache() => guidToPDO.Clear();

	internal PlaneDefOnly GetPlaneDef(Guid guid) => guidToPDO.TryGetValue(guid, out var def) ? def : null;

	/// <summary>
	/// An entry with an empty ID is not stored, but notify still runs for it. The method returns
	/// true in every case.
	/// </summary>
	internal bool AssimilatePacket(ReadPacket packet, Unity unity, OnGuidFn notify, bool delete = false)
	{
		packet.Read(out PlaneDefOnly def);
		if(!def.ID.Equals(Guid.Empty))
		{
			if(delete) guidToPDO.Remove(def.ID);
			else guidToPDO[def.ID] = def;
		}
		notify(def.ID);
		return true;
	}

	/// <summary>
	/// With activeOnly false every ID is returned; with true only active ones, in dictionary order.
	/// </summary>
	internal int GetClippingPlanes(out Guid[] planeIDs, bool activeOnly)
	{
		planeIDs = guidToPDO.Where(pair => !activeOnly || pair.Value.Active == activeOnly).Select(pair => pair.Key).ToArray();
		return planeIDs.Length;
	}

	/// <summary>
	/// Dictionary.Add throws if the ID is already present.
	/// </summary>
	internal void AddPlaneDef(PlaneDefOnly def) => guidToPDO.Add(def.ID, def);
		
	/// <summary>
	/// The view is told before the caps are released and the entry removed. planView is used only
	/// when broadcast is true, and an unknown ID does nothing.
	/// </summary>
	internal void RemovePlaneDef(in Guid id, bool broadcast, Plan.View planView)
	{
		if(GetPlaneDef(id) is PlaneDefOnly def)
		{
			if(broadcast) planView.OnClippingPlaneDeleted(def.ID);
			if(def is PlaneDefAndCap defCap) defCap.DeleteResources();
			guidToPDO.Remove(id);
		}
	}

	internal void RemovePlaneDef(PlaneDefOnly def, bool broadcast, Plan.View planView) => RemovePlaneDef(def.ID, broadcast, planView);

	/// <summary>
	/// Editing starts only for an active definition that has a matching user clip plane, and the ID
	/// is recorded before the edit begins.
	/// </summary>
	internal static bool EditClippingPlane(AlignCameraDOF mode, Guid id, ViewPort3D portal)
	{
		var storage = portal.planeStorage;
		var def = storage.GetPlaneDef(id);
		if(def?.Active != true) return false;
		var ucp = portal.GetUserClipPlane(id);
		if(ucp == null) return false;

		storage.LastStartPlaneID = id;
		ucp.EditPlane(portal, mode);

		return true;
	}

	/// <summary>
	/// Returns false when the plane is unchanged or the definition is null. Old caps are dropped
	/// because they no longer fit.
	/// </summary>
	internal bool SlidePlane(PlaneDefOnly fromDef, in Plane fromPlaneWorld, in Plane toPlaneWorld, Plan.View planView)
	{
		if(fromPlaneWorld.Equals(toPlaneWorld)) return false;
		if(fromDef != null)
		{
			fromDef.WorldPlane = toPlaneWorld;
			if(fromDef.HasCaps)
			{
				fromDef.DeleteResources();
				planView.OnClippingPlaneChanged(fromDef.ID);
			}
			return true;
		}
		return false;
	}

	internal void DeleteResourcesOnly(Plan.View broadcast, IEnumerable<IfcQuickLoad> quickLoads = null)
	{
		var exemptions = quickLoads != null ? quickLoads.ToList() : null;
		foreach(var def in guidToPDO.Values)
		{
			// HasCaps is read before deletion, so only definitions that actually lost caps are
			// announced.
			var had = def.HasCaps;
			def.DeleteResources(exemptions);
			if(had && broadcast != null) broadcast.OnClippingPlaneChanged(def.ID);
		}
	}

	internal void DeleteResourcesAndDefs()
	{
		DeleteResourcesOnly(null);
		ClearCache();
	}

	internal void InvertClippingPlane(Guid id, ViewPort3D portal)
	{
		var def = GetPlaneDef(id);
		if(def == null) return;
		def.Flip();
		var pview = portal.PlanView;
		// If re-initialising the clip planes fails, the second Flip restores the original
		// orientation and no repaint is requested.
		if(!portal.InitUserClipPlanes(pview.DDC.dc, true, null)) { def.Flip(); return; }
		pview.RequestRepaint();
		pview.OnClippingPlaneChanged(def.ID);
	}

	protected Dictionary<Guid,PlaneDefOnly> guidToPDO = new(GuidHasher.Instance);
	}
}
