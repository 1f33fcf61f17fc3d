/*
 * Reads an alignment's optional predefined type from the parsed attributes and stores it in the
 * archive after the base fields. RenderRep draws the curve items of the shape representations:
 * each item either renders itself or is turned into a point list for RenderLatePolyLine. Render
 * first caches the first nested horizontal, vertical and cant parts, then draws the
 * representation. It can also build sample distances from the segment lists of all three parts,
 * merge them in ascending order without duplicates, and draw positions evaluated at them.
 * RenderLatePolyLine is public and static and works for any product.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Apex.VecExtensions;
using Apex;
using MiviVan.IFC4;
using MiviVan.IFC4x3rc2;
using Math = System.Math;
using MiviVan;

namespace MiviVan.IFC4x3rc3
{
    using static Apex.VecExtensions;
    using Collections = System.Collections.Generic;

    /// <summary>
    /// An alignment is a positioning element that is typically used to model road ways, railway tracks and civil infrastructure alignments. Each alignment can contain up to three optional parts, the horizontal alignment, the vertical alignment, and the cant alignment. An alignment always contains at least one representation reflecting the complete 3D placement.
    /// Alignments can be nested in which case the horizontal of the nested alignments shall have in common a point which geographic unique or defines a continuous polycurve (geometrically and if applicable including the absolute placement of the positions) with the start or end point (geometrically and if applicable including the absolute placement of the positions) of the horizontal alignment of the higher-level alignment. In case of the vertical alignment the common point shall be as well geographically unique or define a continuous polycurve. In case of the cant alignment the common point defines a continuous polycurve and touches as well geographically unique the position and direction defined by the 3D spine curve of the higher-level alignment.
    /// </summary>
    [ApexResource(ClassID.IfcAlignment_4x3rc3)]
    public class IfcAlignment : IfcLinearPositioningElement
    {
        public const string TypeName = "IFCALIGNMENT";

        /// <summary>
        /// Held as a nullable sbyte, which is the form passed to ar.Serialize; PredefinedType casts
        /// it back to the enum and is null when the attribute is absent.
        /// </summary>
        private sbyte? predefinedType;
        [ApexResource(360)]
        public IFC4.IfcAlignmentTypeEnum? PredefinedType => (IFC4.IfcAlignmentTypeEnum?)predefinedType;
        /// <summary>
        /// These three are filled by Render from Nests, not by AssignAttributes. They are null
        /// before the first Render and for any part the alignment does not nest.
        /// </summary>
        private IFC4x3rc2.IfcAlignmentHorizontal horizontal;
        private IFC4x3rc2.IfcAlignmentVertical vertical;
        private IFC4x3rc2.IfcAlignmentCant cant;
		

		/// <summary>
		/// The base reads its attributes with compression off. Compression, when requested, runs
		/// last, after the predefined type at attribute 7 has also been read.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);

            predefinedType = GetOptionalEnum<IFC4.IfcAlignmentTypeEnum>(this, 7);

			if (compress) CompressSubNodes(this);
		}

		/// <summary>
		/// The order of the ref calls sets the archive layout, so the base fields must stay ahead
		/// of the predefined type.
		/// </summary>
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);

			ar.Serialize(ref predefinedType);
		}
        /// <summary>
        /// Returns at once when there is no representation. Items of types not listed in the switch
        /// are skipped.
        /// </summary>
        void RenderRep(RenderContext context)
        {
            var reps = this.Representation?.Representations;
            if (reps == null) return;
            foreach (var rep in reps.OfType<IfcShapeRepresentation>())
            {
                foreach (var item in rep.Items)
                {
                    switch (item)
                    {
                        // This case must stay ahead of the IFC4x3rc2.IfcCompositeCurve case,
                        // because this gradient curve derives from it and would otherwise fall
                        // under that broader pattern.
                        case IfcGradientCurve curve:
                            curve.Render(context, this);
                            break;
                        case IFC4x3rc2.IfcGradientCurve curve3:
                            var axes = curve3.Segments;
                            var curve3Segments = (curve3.BaseCurve as IFC4x3rc2.IfcCompositeCurve).Segments.OfType<IFC4x3rc2.IfcCurveSegment>().ToArray();
                            break;
                        case IfcSegmentedReferenceCurve _:
                            break;

                        case IFC4x3rc2.IfcCompositeCurve curve2:
                            curve2.Render(context, this);
                            break;

                        // InterpretOffsetValues produces the offset positions, which are drawn as
                        // one late polyline in this product's transform.
                        case IFC4x3rc2.IfcOffsetCurveByDistances offsets:
                            var shape = offsets.InterpretOffsetValues(context);
                            RenderLatePolyLine(context, shape.ToArray(), this, true);
                            break;
                        // The polyline's points go straight to RenderLatePolyLine, which draws
                        // nothing for fewer than two points.
                        case IFC4.IfcPolyline poly:
                            var op = rep.RepresentationType.Equals("Curve2D", StringComparison.CurrentCultureIgnoreCase);
                            RenderLatePolyLine(context, poly.PointsAsWideVector3, this, true);
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        void ExtractInfoAndDoNothingWithIt() {
            {
                IFC4x3rc2.IfcAlignmentHorizontal alH = horizontal;
                var segments = alH?.Nests?.OfType<IFC4x3rc2.IfcAlignmentSegment>().ToArray();
            }
            {
                IFC4x3rc2.IfcAlignmentVertical alV = vertical;
                var segments = alV?.Nests?.OfType<IFC4x3rc2.IfcAlignmentSegment>().ToArray();
            }
            {
                IFC4x3rc2.IfcAlignmentCant alC = cant;
                var segments = alC?.Nests?.OfType<IFC4x3rc2.IfcAlignmentSegment>().ToArray();
            }
            var shapeReps = this.Representation.Representations.OfType<IfcShapeRepresentation>().ToArray();
            foreach (var rep in shapeReps)
            {
                foreach (var item in rep.Items)
                {
                    switch (item)
                    {
                        case IfcGradientCurve curve:
                            var axes = curve.Segments;
                            var curveSegments = (curve.BaseCurve as IFC4x3rc2.IfcCompositeCurve).Segments.OfType<IFC4x3rc2.IfcCurveSegment>().ToArray();
                            break;
                        case IfcSegmentedReferenceCurve _:
                            break;

                        case IFC4x3rc2.IfcCompositeCurve _:
                            break;

                        case IFC4x3rc2.IfcOffsetCurveByDistances _:
                            break;
                        case IFC4.IfcPolyline poly:
                            var op = rep.RepresentationType.Equals("Curve2D", StringComparison.CurrentCultureIgnoreCase);
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        protected override void Render(RenderContext context)
        {
            // The lookup from Nests runs only while horizontal is still null, and takes the first
            // nested part of each kind. An alignment with no horizontal part repeats the lookup on
            // every call.
            if (horizontal == null)/*do only once*/
            {
                horizontal = Nests?.OfType<IFC4x3rc2.IfcAlignmentHorizontal>().FirstOrDefault();
                vertical = Nests?.OfType<IFC4x3rc2.IfcAlignmentVertical>().FirstOrDefault();
                cant = Nests?.OfType<IFC4x3rc2.IfcAlignmentCant>().FirstOrDefault();
            }

            TextureManager.TextureContext = this;
            context.DDC.dc.Selected = IsSelected;

            RenderRep(context);

            if (BoolExtensions.AvoidingCompileError(true)) return;

            List<double> colourChangeDists;
            var distances = GetSampleDistances(out colourChangeDists);
            var pts = new List<WideVector3>();
            // Each distance gives a plan position from the horizontal part, a height from the
            // vertical part (0 without one) and a cant value (0 without one). The cant value is
            // added to the height. Here horizontal must be non-null.
            foreach (var dist in distances)
            {
                var horiz = horizontal.GetXZAtDistance(context, dist);
                var vert = vertical?.GetYAtDistance(context, dist) ?? 0;
                vert -= horizontal.StartDistAlong ?? 0;
                var cantAng = cant?.GetCantAtDistance(context, dist) ?? 0;
                if (cantAng != 0) {
                    var bb = Math.Asin(cantAng / cant.RailHeadDistance);
                }
                var p = new WideVector3(horiz, vert + cantAng);
                pts.Add(p);
            }
            // Only calls when sampling produced points; RenderLatePolyLine still ignores a single
            // point.
            if (pts.Any()) {
                RenderLatePolyLine(context, pts.ToArray(), this, prodTransform: true);
            }
        }

        /// <summary>
        /// Each segment of the horizontal, vertical and cant parts contributes evenly spaced
        /// distances from its start to its end. DedupingMergeLists merges the lists into one
        /// ascending list. The end distances of horizontal and vertical segments, but not of cant
        /// segments, are also returned in colourChangeDists. horizontal must be non-null.
        /// </summary>
        private List<double> GetSampleDistances(out List<double> colourChangeDists) {
            colourChangeDists = new List<double>();

            var output = new List<double>();
            int i = 0;

            // Handle horizontal part
            {
                var horizontalDistances = new List<double>();
                foreach (var segment in horizontal.CurrentSegments)
                {
                    var startDistance = horizontal.GetSegmentStart(i);
                    var endDistance = startDistance + segment.SegmentLength;
                    // With Steps 5, w is 0.25 and the loop adds u = 0, 0.25, 0.5, 0.75. The end is
                    // then added outside the loop, so a segment from 10 to 30 gives 10, 15, 20,
                    // 25, 30. With Steps 1, w is infinite and only the start and end are added.
                    var w = 1.0 / (segment.Steps - 1);
                    double u = 0;
                    while (u < 1)
                    {
                        horizontalDistances.Add(startDistance.Lerp(endDistance, u));
                        u += w;
                    }
                    horizontalDistances.Add(endDistance);
                    colourChangeDists.Add(endDistance);
                    // i is the index passed to GetSegmentStart. It is reset to 0 before each
                    // part's loop.
                    i++;
                }

                output = horizontalDistances;
            }

            // Handle vertical part
            var verticalDistances = new List<double>();
            if (vertical != null)
            {
                i = 0;
                foreach (var segment in vertical.CurrentSegments)
                {
                    var startDistance = vertical.GetSegmentStart(i);
                    // Vertical segments advance by HorizontalLength, so their distances share the
                    // horizontal part's measure and can be merged with it.
                    var endDistance = startDistance + segment.HorizontalLength;
                    var step = 1.0 / (segment.Steps - 1);
                    double u = 0;
                    while (u < 1)
                    {
                        verticalDistances.Add(startDistance.Lerp(endDistance, u));
                        u += step;
                    }
                    verticalDistances.Add(endDistance);
                    colourChangeDists.Add(endDistance);
                    i++;
                }
            }
            output = DedupingMergeLists(output, verticalDistances, 0);

            var cantDistanceAlongShouldBeHandled = new List<double>();
            // Handle cant part
            if (cant != null)
            {
                var cantDists = new List<double>();
                i = 0;
                foreach (var segment in cant.CurrentSegments)
                {
                    var startDistance = cant.GetSegmentStart(i);
                    var endDistance = startDistance + segment.HorizontalLength;
                    var step = 1.0 / (segment.Steps - 1);
                    double u = 0;
                    while (u < 1)
                    {
                        cantDists.Add(startDistance.Lerp(endDistance, u));
                        u += step;
                    }
                    cantDists.Add(endDistance);
                    i++;
                }

                cantDistanceAlongShouldBeHandled = cantDists;
            }
            var startDist = 0;

            // tMin is 0 here, so any negative distance becomes 0 and merges with a following 0. An
            // empty cant list still passes output through the dedup step.
            output = DedupingMergeLists(output, cantDistanceAlongShouldBeHandled, startDist);

            // Horizontal ends are appended before vertical ends, so the list needs sorting before
            // it is returned.
            colourChangeDists.Sort();
            return output;
        }
        /// <summary>
        /// Merges two ascending lists, raises any value below tMin to tMin, and drops a value equal
        /// to the one just added. Example: a = {0, 5, 10} and b = {5, 7} give 0, 5, 7, 10. Only
        /// exact, adjacent equals are removed, so values that differ by rounding both stay.
        /// </summary>
        internal static List<double> DedupingMergeLists(List<double> a, List<double> b, double tMin = 0)
        {
            var result = new List<double>();
            MergeLists(a, b, t => {
                if (t < tMin) {
                    t = tMin;
                }
                if (result.Count == 0) {
                    result.Add(t);
                }
                else if (result[result.Count-1] != t) {
                    result.Add(t);
                }
            });
            return result;
        }
        /// <summary>
        /// Two-pointer merge. On ties the element from a goes first. Once one list runs out, the
        /// rest of the other is passed on unchanged. The output is sorted only if both inputs are.
        /// </summary>
        internal static void MergeLists<T>(List<T> a, List<T> b, Action<T> _add) where T : IComparable<T> {
            int i = 0, j = 0;
            while (i < a.Count && j < b.Count) {
                if (a[i].CompareTo(b[j]) <= 0) {
                    _add(a[i++]);
                }
                else {
                    _add(b[j++]);
                }
            }

            while (i < a.Count)
                _add(a[i++]);

            while (j < b.Count)
                _add(b[j++]);
        }
        /// <summary>
        /// Null or one-point arrays are ignored. The product's own transform is used unless it is
        /// absent or prodTransform is false; in either case the root transform is used. Points and
        /// both matrices are adjusted together by BringObjCoordsNearOrigin, so w2o must be inverted
        /// from o2w before that call. The result is written as a LateAlignment keyed by the
        /// product's GlobalId.
        /// </summary>
        public static void RenderLatePolyLine(RenderContext context, WideVector3[] points, IFC4.IfcProduct product, bool prodTransform=true) {
            if(points != null && points.Length > 1) {
                WideMatrix43 o2w = product.SpecifiedTransform(context) ?? context.RootTransform;
                // SpecifiedTransform is still evaluated when prodTransform is false; its result is
                // then replaced by the root transform.
                if (!prodTransform) o2w = context.RootTransform;
                var w2o = o2w.Inverted;
                Geometry.BringObjCoordsNearOrigin(points, context, ref w2o, ref o2w);
                var lr = new LateAlignment { id = product.GlobalId, version = 35, o2w = o2w, points = points, projectExampleSolarPos=context.ProjectExampleSolarPos};
                context.GridSerialization.WriteLate(lr);
            }
        }
    }
}
