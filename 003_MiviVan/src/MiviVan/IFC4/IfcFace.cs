/*
 * Converts a face with one or more bounding loops into flat render geometry. GetNormal picks a
 * loop and its normal, preferring the outer bound; AppendPointsTo then either emits that loop
 * directly as a single loop face, when it is the only bound and the colinear-point pass succeeds,
 * or tessellates every bound against that normal into a coloured triangle soup.
 */
using System;
using System.Linq;
using System.Collections.Generic;


namespace MiviVan.IFC4
{
	using Apex;

	[ApexResource(ClassID.IfcFace4)]
	public class IfcFace : IfcTopologicalRepresentationItem
	{
		public new const string TypeName = "IFCFACE";
		/// <summary>
		/// Shared across all faces: counts faces whose bounds failed to add, stopping at 50.
		/// </summary>
		static int timesNoPoints = 0;

		// associated instances
		[ApexResource(310)]
		public IfcFaceBound[] Bounds { get { return GetChilds<IfcFaceBound>(this); } }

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

		private WideVector3 GetNormal(RenderContext context, out IfcFaceBound usedBound, out WideVector3[] points)
		{
			var bounds = this.Bounds;
			// When an outer bound exists its normal is used without the NaN check applied to other
			// bounds; a false Orientation flips it.
			IfcFaceOuterBound faceOuterBound = bounds.OfType<IfcFaceOuterBound>().FirstOrDefault();
			if( faceOuterBound != null ) {
				points = faceOuterBound.Bound.GetLoopPoints(context, true);

				var normal = faceOuterBound.UnitNormal(points);
				if (!faceOuterBound.Orientation)
					normal = -normal;

				usedBound = faceOuterBound;
				return normal;
			}
			else {
				foreach( IfcFaceBound bound in bounds ) {
					points = bound.Bound.GetLoopPoints(context, true);

					var normal = bound.UnitNormal(points);
					if( !double.IsNaN(normal.X) ) {
						if (!bound.Orientation)
							normal = -normal;

						usedBound = bound;
						return normal;
					}
				}

				// With no usable bound the Z axis is returned and both out values are null.
				usedBound = null;
				points = null;
				return WideVector3.ZAxis;
			}
		}
		internal virtual void AppendPointsTo(double scaleGuideline, RenderContext context, List<FlatGeometry> faceList, uint faceColour)
		{
			var DR = context.DDC;

			WideVector3[] points1;
			var n = GetNormal(context, out var boundWithNormal, out points1);
			
			var bounds = Bounds;
			if (IFC2x3.IfcFace.RemoveColinearPointsFromLoop(ref points1, true) && bounds.Length == 1) {
				List<WideVector3> pointList;
				// The single loop is reversed when its bound's Orientation is true, and kept as
				// sampled otherwise.
				if (boundWithNormal.Orientation)
					pointList = points1.Reverse().ToList();
				else
					pointList = points1.ToList();

				var loopyFace = new Geometry.LoopyFace(pointList);
				loopyFace.Colour = faceColour;

				loopyFace.EndSmoothingGroup();

				faceList.Add(loopyFace);
				return;
			}

			const uint windingAndBackCulling = 100;
			
			DR.dc.StartTess3(windingAndBackCulling, 0, false, n);

			int errCount = 0;
			// Bounds with Orientation true are added as contours before those with it false; only
			// the bound that supplied the normal reuses its cleaned points, the rest resample.
			foreach (var bound in bounds.Where(bound => bound.Orientation))
			{
				bool isBoundWithNormal = bound == boundWithNormal;
				if (bound.AddFlatGeometry(context, isBoundWithNormal ? points1 : null) == 0)
					 ++errCount;
			}

			foreach (var bound in bounds.Where(bound => !bound.Orientation))
			{
				bool isBoundWithNormal = bound == boundWithNormal;
				if (bound.AddFlatGeometry(context, isBoundWithNormal ? points1 : null) == 0)
					 ++errCount;
			}

			if (errCount > 0 && timesNoPoints < 50)
				timesNoPoints++;

			var flatTriSoup = new FlatTriangleSoup(true);  // renderCopy
			DR.dc.EndTess(flatTriSoup);
			flatTriSoup.FillWithColour(faceColour);

			faceList.Add(flatTriSoup);
			return;
		}
	}
}
