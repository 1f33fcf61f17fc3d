/*
 * Builds a world-space clipping plane through a picked point, with a normal that is a negated
 * fixed axis, the negated pick normal, or the negated camera direction, depending on the style. It
 * returns null when the pick has no normal, or when a vertical style's direction lies too close to
 * the down axis to be flattened.
 */
using System;

using MiviVan;
using static Apex.Plan;

namespace Apex
{
	public static class ClippingPlanesBoth // never instanced
	{
		internal static Plane? PickToClippingPlane(PlaneType style, PickInfo pick, ViewPort3D? portal = null)
		{
			if(pick.WorldNormal.Length == 0) return null;

			var wn = pick.WorldNormal.Wide.Normalized;
			var wp = pick.WorldPos.Wide;
			var newPlaneWorld
			 = style switch
			 {
			   PlaneType.Horizontal => new Plane(-down, wp),
			   PlaneType.XValueAligned => new Plane(-right, wp),
			   PlaneType.YValueAligned => new Plane(-forwards, wp),
			   PlaneType.ObjectAlignedVertical => Math.Abs(wn.Dot(down)) > 0.98
				  ? default(Plane?)
				  : new Plane(-wn.X0Z.Normalized,wp),
			   PlaneType.ObjectAligned => new Plane(-wn, wp),
			   PlaneType.CameraAlignedVertical
			    => portal.Camera.ZDirectionWorld is var fwds && Math.Abs(fwds.Dot(down)) > 0.995
				     ? default(Plane?)
					 : new Plane(-fwds.X0Z.Normalized, wp),
			   _ => throw new ArgumentOutOfRangeException(nameof(style)),
			 };
			if(!newPlaneWorld.HasValue) return null;
			return newPlaneWorld.Value;
		}

		private static readonly WideVector3 right = new(1, 0, 0);
		private static readonly WideVector3 down = new(0, 1, 0);
		private static readonly WideVector3 forwards = new(0, 0, 1);
	}
}
