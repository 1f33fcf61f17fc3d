/*
 * Lets the user drag an existing user clip plane while the products stay in place. The constructor
 * records the plane's stored definition, its original world and solar planes, and the definitions
 * of the other planes. ApplyNewPlane keeps a proposed plane touching the bounding sphere nearest
 * the grip. It builds a trial collection using a scratch definition that is stored only while the
 * collection is created, and adopts that collection if creation succeeds. OnUp commits the move
 * through the storage's SlidePlane and then reports the end of manipulation from a timer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MiviVan;
using Form = System.Windows.Forms.Form;
using Cursors = System.Windows.Forms.Cursors;
using static Apex.Plan;

namespace Apex
{
	internal class PlanePushTool : IAlignCamera
	{
		/// <summary>
		/// Planes whose solar plane equals the edited one are left out of otherPlanes.
		/// </summary>
		internal PlanePushTool(AlignCameraDOF mode, UserClipPlaneCollection planes, UserClipPlane ucp, View planView) : base(mode)
		{
			pview = planView;
			this.planes = planes;
			userPlane = ucp;
			var storage = planView.Plan.Portal.planeStorage;
			// OriginalDef is static, so it holds the definition of the most recently constructed
			// tool.
			OriginalDef = storage.GetPlaneDef(ucp.ID);
			userPlaneWorldOriginal = ucp.WorldPlane(planView);
			userPlaneSolarOriginal = ucp.SolarPlane;
			otherPlanes = planes.PlaneDetails.Where(pd => !pd.SolarPlane.Equals(userPlaneSolarOriginal)).Select(pd => storage.GetPlaneDef(pd.ID)).ToList();
		}
		
		/// <summary>
		/// Unchanged planes return early. The first real move drops the old caps, since they no
		/// longer match the plane.
		/// </summary>
		private void ApplyNewPlane(Plane newPlaneWorld)
		{
			var pview = PlanView;
			if(userPlane.WorldPlane(this.pview).Equals(newPlaneWorld)) return;
			if(OriginalDef.HasCaps)
			{
				OriginalDef.DeleteResources();
				pview.OnClippingPlaneChanged(OriginalDef.ID);
			}
			var nearbySpheres = planes.GetBoundingSphereSolar(pview);
			// adjust distance to pull back from 'our' plane's sphere
			var spheres = FindClosestSphere(nearbySpheres);
			var wsphere = pview.SolarToWorld(spheres);
			// The shift is radius − dist. For radius 4 and dist 10, d changes by −6, which puts
			// the plane on the sphere's surface when distance grows with d.
			if(wsphere.Radius > 0)
			{
				var dist = newPlaneWorld.SignedDistanceToPoint(wsphere.Centre);
				if(dist >= wsphere.Radius) newPlaneWorld.d += wsphere.Radius - dist;
				if(dist <= -wsphere.Radius) newPlaneWorld.d += -wsphere.Radius - dist;
			}

			var portal = pview.Plan.Portal;

			// The scratch definition exists in storage only for Create to resolve it, and is
			// removed without broadcasting.
			var scratchDef = new PlaneDefAndCap(Guid.NewGuid(), OriginalDef.Colour, pview)
				{ WorldPlane = newPlaneWorld, Active = true };
			portal.planeStorage.AddPlaneDef(scratchDef);
			var newUCC = UserClipPlaneCollection.Create(
				new(otherPlanes) { scratchDef }, pview,
				nearbySpheres, userPlane);
			portal.planeStorage.RemovePlaneDef(scratchDef, false, null);

			if(newUCC != null)
			{
				// We have to do this one by ourself because we tempwrote our def
				userPlane.SolarPlane = pview.WorldToSolar(in newPlaneWorld);
				portal.SetCurrentUCPCollection(newUCC);
				pview.RequestRepaint();
			}
		}

		/// <summary>
		/// Expects a non-empty list, since the first element is read. The strict &lt; keeps the
		/// first of several spheres that all contain the grip, where each distance is 0.
		/// </summary>
		private WideSphere FindClosestSphere(List<WideSphere> solarSpheres)
		{
			var best = solarSpheres[0];
			var closestDist = double.MaxValue;
			var gripSolar = PlanView.WorldToSolar(in startGripWorld);

			foreach(var s in solarSpheres)
			{
				var dist = s.UnsignedDistanceToInterior(in gripSolar);
				if(dist < closestDist)
				{ best = s; closestDist = dist; }
			}
			return best;
		}

		/// <summary>
		/// Commits only when the collection still has planes, this plane is valid, and its solar
		/// plane actually moved. The end notification is deferred by about 10 ms.
		/// </summary>
		public override bool OnUp()
		{
			var ucc = userPlane.ParentCollection;
			if(ucc.AnyPlanes && !userPlane.IsInvalid)
			{
				var now = userPlane.SolarPlane;
				if(!now.Equals(userPlaneSolarOriginal))
				{
					if(this.PlanView.Plan.Portal.planeStorage.SlidePlane(OriginalDef, in userPlaneWorldOriginal, userPlane.WorldPlane(pview), this.PlanView))
						this.PlanView.OnClippingPlaneChanged(OriginalDef.ID);
				}
				ucc.MaybeCompactPlanes();
			}
			RunOnceOnTimer(() => this.PlanView.OnClippingPlaneManipulationEnded(userPlane.ID));
		
			return base.OnUp();
		}

		/// <summary>
		/// A one-shot timer whose handler unhooks itself before running. With no synchronising
		/// object, the action runs on a thread-pool thread, not the caller's.
		/// </summary>
		public static void RunOnceOnTimer(Action action)
		{
			var t = new System.Timers.Timer { Interval = 10, AutoReset = false };
			t.Elapsed += T_Elapsed;
			t.Start();
			void T_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
			{
				t.Elapsed -= T_Elapsed;
				action();
			}
		}

		public override void OnRender(RenderContext context)
		{
			var dc = context.DDC;
			DrawCentreMarker(dc, 2, startPick, false);
		}

		public override string ToString() => $"{base.ToString()} {dof}";

		protected override void TransformAll(in WideMatrix43 transform) { }		/// <summary> the plane moves, no product does </summary>
		/// <summary>
		/// Every stub counts as irrelevant, because only the plane moves.
		/// </summary>
		protected override bool IrrelevantStub(IfcStub stub) => true;

		protected override IEnumerable<IfcStub> RelevantStubs() => Enumerable.Empty<IfcStub>();



		internal static PlaneDefOnly OriginalDef { get; private set; } = null;
		private Plan.View pview;
		private UserClipPlaneCollection planes;
		private UserClipPlane userPlane;
		private Plane userPlaneWorldOriginal;
		private Plane userPlaneSolarOriginal;
		private WideVector2 pickOffset;
		private WideVector2 firstPickPos;
		private List<PlaneDefOnly> otherPlanes;
		private static readonly NotchedWheel slantWheel = new(2D * Math.PI, 0.25, 8.0);
		private static readonly NotchedWheel spinWheel = new(2D * Math.PI, 0.3, 8.0);

		/// <summary>
		/// Horizontal means the squared XZ length of the normal is below 1e-6, so its XZ length is
		/// under 0.001.
		/// </summary>
		private bool WasHorizontalOriginally => userPlaneWorldOriginal.normal.XZ.LengthSq < 0.000001;
		private bool fakeSlightAngle;
		private bool inited;
	}
}
