/*
 * Turns an advanced face into triangles that follow its surface. CreatePoints takes each bound
 * loop, projects its points into the surface's UV space, repairs points that fail to project, and
 * feeds the loops to the render context's tessellator. The flat UV triangles it returns are lifted
 * back onto the surface, subdivided on non-planar surfaces and wound according to SameSense.
 * GridHole and the two RecursiveSplit1D overloads cut UV loops into strips or cells along U or V
 * with halving planes. A debug routine draws the surface's sample grid after a UV round trip.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Apex;
using LoopyFace = Apex.Geometry.LoopyFace;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcAdvancedFace4)]
    public class IfcAdvancedFace : IfcFaceSurface
    {
        public new const string TypeName = "IFCADVANCEDFACE";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            if (compress) CompressSubNodes();
        }

        /// <summary>
        /// Lifts the triangles tessellated in the surface's UV space onto the surface. On a curved
        /// surface each triangle is first split into sixteen so the faces follow the curve;
        /// reverse turns the winding round.
        /// </summary>
        static void Convert2DSoupTo3DTriangles(Geometry geom, IfcSurface surface, bool isPlane, SampleContext sampleContext, FlatTriangleSoup flatSoup, bool reverse)
        {
            // Flattens the tessellator output into an index list and UV positions. Each three
            // indices form one triangle, and only the XY of each WideVector3 is used as UV.
            var indices = new List<uint>();
            var uvs = new List<WideVector3>();
            flatSoup.AddIndicesAndVerticesTo(indices, uvs);

            // Recursive midpoint subdivision. Each level replaces a triangle with its three corner
            // triangles plus the middle one, all in the same vertex order, so splits of 2 gives 4
            // × 4 = 16 triangles. Corners are mapped to 3D only at splits 0, so a straight UV edge
            // becomes a chain of segments lying on the surface.
            void lift(WideVector2 a, WideVector2 b, WideVector2 c, int splits, uint colour)
            {
                if (splits > 0)
                {
                    var ab = (a + b) * 0.5;
                    var bc = (b + c) * 0.5;
                    var ca = (c + a) * 0.5;
                    lift(a, ab, ca, splits - 1, colour);
                    lift(ab, b, bc, splits - 1, colour);
                    lift(ca, bc, c, splits - 1, colour);
                    lift(ab, bc, ca, splits - 1, colour);
                    return;
                }
                var pa = surface.UVToPoint(a, sampleContext);
                var pb = surface.UVToPoint(b, sampleContext);
                var pc = surface.UVToPoint(c, sampleContext);
                // Swapping the second and third vertices reverses the winding.
                geom.Add(reverse ? new LoopyFace(pa, pc, pb, colour) : new LoopyFace(pa, pb, pc, colour));
            }

            // A trailing group of fewer than three indices is ignored. Triangle i / 3 supplies the
            // colour, so all sixteen pieces of a split triangle share it. Planes are not
            // subdivided.
            for (int i = 0; i + 2 < indices.Count; i += 3)
                lift(uvs[(int)indices[i]].XY, uvs[(int)indices[i + 1]].XY, uvs[(int)indices[i + 2]].XY, isPlane ? 0 : 2, flatSoup.GetFaceColour(i / 3));
        }

        private Geometry CreatePoints(double scaleGuideline, RenderContext context, uint colour)
        {
            var geom = new Geometry();

            var surface = FaceSurface;

            colour = surface.DiffuseOr(colour);

            var isPlane = surface is IfcPlane;

            var sampleContext = surface.GetSampleContext(context);

            // Without a sample context the UV path is skipped and the face is built by the base
            // class's AppendPointsTo instead.
            if (sampleContext == null)
            {
                base.AppendPointsTo(scaleGuideline, context, geom, colour);

                return geom;
            }

            sampleContext.ScaleGuideline = scaleGuideline;

            if (geom.Any())
                geom.Last().EndSmoothingGroup();


            var dc = context.DDC.dc;

            var flatSoup = new FlatTriangleSoup();
            uint surfaceNo = 100;
            int futureFlags = 0;

            // Clip XYs vs UV bounds on the tessellator.
            dc.StartTess(surfaceNo, futureFlags, false);

            {
                var bounds = Bounds;

                // Only the first IfcFaceOuterBound decides reversal. If its Orientation is false,
                // every loop's orientation is XORed with true, so the outer bound itself is always
                // requested with orientation true. With no outer bound nothing is flipped.
                var firstOuter = bounds.OfType<IfcFaceOuterBound>().FirstOrDefault();
                var outerReversal = !(firstOuter?.Orientation ?? true);

                foreach (var bound in bounds)
                {
                    IfcLoop.errCalc calc = null;
                    
                    var loopPoints3d = bound.Bound.GetLoopPoints(context, bound.Orientation ^ outerReversal, calc);

                    // An empty loop adds no contour.
                    if (!loopPoints3d.Any()) continue;
                    var loopPoints2d = new WideVector2[loopPoints3d.Length];

                    // badPt carries the last point that projected successfully. Until one does, it
                    // stays NaN.
                    var badIdea = false;
                    var badPt = new WideVector2(double.NaN, double.NaN);

                    for (int index = 0; index < loopPoints3d.Length; index++)
                    {
                        loopPoints2d[index] = surface.PointToUV(loopPoints3d[index], sampleContext);
                        // Only X is tested for NaN.
                        if (double.IsNaN(loopPoints2d[index].X))
                        {
                            loopPoints2d[index] = badPt;
                            badIdea = true;
                        }
                        else
                        {
                            badPt = loopPoints2d[index];
                        }
                    }

                    // This backward pass fills leading NaNs with the first good point. Example:
                    // [NaN, A, NaN, B] becomes [NaN, A, A, B] after the forward pass and [A, A, A,
                    // B] after this one. A loop in which no point projects stays all NaN.
                    if (badIdea)
                    {
                        for (int index = loopPoints3d.Length - 1; index >= 1; index--)
                        {
                            if (double.IsNaN(loopPoints2d[index - 1].X))
                            {
                                loopPoints2d[index - 1] = loopPoints2d[index];
                            }
                        }
                    }

                    // The surface receives the 3D loop, the UV loop and the face's IDNumber, and
                    // returns the UV contour that is actually handed to the tessellator. The
                    // returned array's length, not the loop's, sets the contour size.
                    var unwrappedLoop = surface.EnsureNonWrappingLoopUs(loopPoints3d, loopPoints2d, sampleContext, IDNumber);

                    dc.AddTessContour2(unwrappedLoop, (uint)unwrappedLoop.Length);
                }
            }

            // Ending tessellation fills flatSoup with UV-space triangles built from every contour
            // added since StartTess.
            dc.EndTess(flatSoup);

            flatSoup.FillWithColour(colour);

            // Passing !SameSense reverses every lifted triangle when SameSense is false.
            Convert2DSoupTo3DTriangles(geom, surface, isPlane, sampleContext, flatSoup, !SameSense);

            return geom;
        }

        /// <summary>
        /// Draws an orange dashed polyline for each V step of the surface's sample grid. Each point
        /// goes UV → point → UV → point, so any disagreement between UVToPoint and PointToUV shows
        /// as lines leaving the surface. The transform is pushed, scaled by 0.001 and popped around
        /// the drawing.
        /// </summary>
        void BuildDebugDisplayList(RenderContext renderContext, SampleContext sampleContext)
        {
            var displayList = renderContext.PlanView.NewDebugDisplayList;

            var DDC = renderContext.DDC;

            displayList.Begin();

            DDC.dc.PushTransform(0);
            DDC.dc.Transform = Matrix.IdScale(0.001f);

            DDC.dc.LineWidth = 1.5f;

            var surface = FaceSurface;

            var uvSampleRange = surface.UVSampleRange(sampleContext);

            var totalSteps = surface.UVSampleSteps;
            for (int vStep = 0; vStep < totalSteps.Y; vStep++)
            {
                var points3D1 = new List<WideVector3>();
                var points3D2 = new List<WideVector3>();

                for (int uStep = 0; uStep < totalSteps.X; uStep++)
                {
                    // Dividing by steps − 1 puts the first and last samples exactly on the two
                    // ends of the range. With 5 U steps the fractions are 0, 0.25, 0.5, 0.75 and
                    // 1.
                    var lerpUV = new WideVector2((double)uStep / (double)(totalSteps.X - 1),
                        (double)vStep / (double)(totalSteps.Y - 1));

                    var uv = uvSampleRange.Lerp(lerpUV);

                    var point3d = surface.UVToPoint(uv, sampleContext);

                    points3D1.Add(point3d);

                    var UV = surface.PointToUV(point3d, sampleContext);

                    var point3d2 = surface.UVToPoint(UV, sampleContext);

                    points3D2.Add(point3d2);
                }

                DDC.dc.SetDashStyle(1.0f, 2.0f, 0f);
                DDC.Colour(Color.Orange);
                displayList.PlacePolyLine(points3D2.Select(p => p.Narrow).ToArray(), true);
            }

            DDC.dc.PopTransform();

            displayList.End(renderContext.PlanView);
        }

        /// <summary>
        /// Replaces the inherited triangulation with CreatePoints and appends every FlatGeometry it
        /// produced to the caller's list.
        /// </summary>
        internal override void AppendPointsTo(double scaleGuideline, RenderContext context, List<FlatGeometry> faceList, uint colour)
        {
            var newGeom = CreatePoints(scaleGuideline, context, colour);

            foreach (var g in newGeom)
                faceList.Add(g);
        }

        /// <summary>
        /// Face IDNumbers read by IfcFaceBasedSurfaceModel.BuildFaceList. When its debug branch
        /// runs and this list is non-empty, only faces whose IDNumber appears here are built.
        /// </summary>
        internal static List<int> debugFace = new List<int>();

        /// <summary>
        /// A rectangular UV cell (range) together with the loop pieces clipped into it. replaced
        /// records that MaybeReplaceSplintersWithOneQuad swapped the pieces for a single quad.
        /// </summary>
        class GridHole
        {
            public List<FlatGeometry> loops;
            public WideRange2 range;
            public bool replaced;

            /// <summary>
            /// Finds which side of this cell touches other, testing exact equality of range edges
            /// in the order X min, X max, Y min, Y max. Every vertex within 0.0001 of that seam is
            /// then moved onto tautEdgeInPosSpace, at the fraction its other coordinate has across
            /// this cell's range. The vertices come from other when this cell was replaced,
            /// otherwise from this cell.
            /// </summary>
            public void TightenSeam(GridHole other, in WideLine3 tautEdgeInPosSpace)
            {
                var expandedHole = replaced ? other : this;

                var maxX = double.MaxValue;
                var maxY = double.MaxValue;

                if (this.range.X.Min == other.range.X.Max)
                    maxX = range.X.Min;
                else if (this.range.X.Max == other.range.X.Min)
                    maxX = range.X.Max;
                else if (this.range.Y.Min == other.range.Y.Max)
                    maxY = range.Y.Min;
                else if (this.range.Y.Max == other.range.Y.Min)
                    maxY = range.Y.Max;

                // If a seam was found, one of maxX and maxY is still double.MaxValue, so min is
                // the seam coordinate. Example: this X 2..4 against other X 0..2 gives seam X = 2,
                // and a vertex at Y = 1.5 in this Y range 1..3 gets k = 0.25.
                var min = Math.Min(maxX, maxY);

                if (maxX != double.MaxValue)
                {
                    foreach (LoopyFace g in expandedHole.loops)
                    {
                        foreach (var p in g.undupedVertices)
                            if (Math.Abs(p.pos.X - min) < 0.0001)
                            {
                                var k = range.Y.Delerp(p.pos.Y);

                                p.pos = tautEdgeInPosSpace.Lerp(k);

                                if (p.pos.Z == 0.0)
                                    p.pos.Z = double.MinValue;
                            }
                    }
                }
                else
                {
                    foreach (LoopyFace g in expandedHole.loops)
                    {
                        foreach (var p in g.undupedVertices)
                            if (Math.Abs(p.pos.Y - min) < 0.0001)
                            {
                                var k = range.X.Delerp(p.pos.X);

                                p.pos = tautEdgeInPosSpace.Lerp(k);

                                if (p.pos.Z == 0.0)
                                    p.pos.Z = double.MinValue;
                            }
                    }
                }
            }

            /// <summary>
            /// Sums the pieces' positive and negative signed areas, and keeps the pieces when both
            /// signs occur. When one sign's total matches the cell's area within 0.0001, the pieces
            /// are replaced by one quad over the whole range, coloured like the first piece.
            /// Example: a cell 0..2 × 0..1 has area 2, and pieces of 1.2 + 0.8 match it.
            /// </summary>
            public bool MaybeReplaceSplintersWithOneQuad()
            {
                var posAreas = 0.0;
                var negAreas = 0.0;

                foreach (var loop in loops)
                {
                    var area = loop.Area;

                    if (area > 0.0)
                        posAreas += area;
                    else
                        negAreas -= area;
                }

                if (posAreas > 0.0 && negAreas > 0.0) return false;

                var ourArea = range.Area;

                var trueArea = Math.Max(posAreas, negAreas);

                if (Math.Abs(ourArea - trueArea) > 0.0001) return false;

                var nmx = new WideVector3(range.X.Max, range.Y.Min, 0.0);
                var nMx = new WideVector3(range.X.Min, range.Y.Max, 0.0);

                LoopyFace newFace;
                // Positive pieces give the order Min, (minX, maxY), Max, (maxX, minY), and
                // negative pieces the opposite order, so the quad keeps the pieces' winding.
                if (posAreas > 0.0)
                    newFace = new LoopyFace(range.Min.XY0, nMx, range.Max.XY0, nmx);
                else
                    newFace = new LoopyFace(range.Min.XY0, nmx, range.Max.XY0, nMx);

                newFace.Colour = (loops[0] as LoopyFace).Colour;

                loops.Clear();
                loops.Add(newFace);

                replaced = true;

                return true;
            }
        }

        /// <summary>
        /// Splits loops into strips across U (uDirection) or V at the middle of range, then
        /// recurses into each non-empty half with level halved. Recursion stops once level drops
        /// below 1, so level 4 cuts three times into at most 8 strips. When only one side received
        /// pieces, that side's result is returned alone; otherwise the greater half comes first.
        /// </summary>
        static List<FlatGeometry> RecursiveSplit1D(List<FlatGeometry> loops, WideRange1 range, bool uDirection, int level)
        {
            if (level < 1) return loops;

            var positiveLoops = new List<FlatGeometry>();
            var negativeLoops = new List<FlatGeometry>();

            var mid = range.Mid;

            // With the normal along X or Y and d = −mid, the plane sits at coordinate mid.
            // positiveLoops is treated as the side above mid (greaterRange) and negativeLoops as
            // the side below.
            var plane = new Plane
            {
                normal = uDirection ? new WideVector3(1.0, 0.0, 0.0) : new WideVector3(0.0, 1.0, 0.0),
                d = -mid
            };

            foreach (var loop in loops)
            {
                loop.GenerateSplitsAcrossPlane(in plane, positiveLoops, negativeLoops, SplitFlags.None, BSPTree.BspUnits);
            }

            {
                var greaterHalf = positiveLoops.Any();
                var lesserHalf = negativeLoops.Any();

                if (greaterHalf)
                {
                    var greaterRange = new WideRange1(mid);
                    greaterRange.Include(range.Max);

                    positiveLoops = RecursiveSplit1D(positiveLoops, greaterRange, uDirection, level >> 1);

                    if (!lesserHalf)
                        return positiveLoops;
                }

                if (lesserHalf)
                {
                    var lesserRange = new WideRange1(mid);
                    lesserRange.Include(range.Min);

                    negativeLoops = RecursiveSplit1D(negativeLoops, lesserRange, uDirection, level >> 1);

                    if (!greaterHalf)
                        return negativeLoops;
                }

                return positiveLoops.Concat(negativeLoops).ToList();
            }

        }

        /// <summary>
        /// Cell version: cuts holeIn at the middle of its U or V range and recurses into both
        /// halves, even empty ones, so every slot gets a GridHole. level counts cells, and at level
        /// 1 the hole is stored. The greater half goes to index·2+1 and the lesser to index·2, so a
        /// power-of-two level L fills indices index·L to index·L+L−1 in increasing coordinate
        /// order. Example: level 4 at index 0 fills 0..3.
        /// </summary>
        static void RecursiveSplit1D(in GridHole holeIn, bool uDirection, int level, GridHole[] holesOut, int index)
        {
            if (level == 1)
            {
                holesOut[index] = holeIn;
                return;
            }

            var positiveLoops = new List<FlatGeometry>();
            var negativeLoops = new List<FlatGeometry>();

            var range = uDirection ? holeIn.range.X : holeIn.range.Y;
            var mid = range.Mid;

            var plane = new Plane
            {
                normal = uDirection ? new WideVector3(1.0, 0.0, 0.0) : new WideVector3(0.0, 1.0, 0.0),
                d = -mid
            };


            foreach (var loop in holeIn.loops)
            {
                loop.GenerateSplitsAcrossPlane(in plane, positiveLoops, negativeLoops, SplitFlags.None, BSPTree.BspUnits);
            }

            var greaterRange = new WideRange1(mid);
            greaterRange.Include(range.Max);

            {
                // Only the split axis narrows; the other axis keeps holeIn's range.
                var greaterHalf = uDirection ? new WideRange2() { X = greaterRange, Y = holeIn.range.Y } : new WideRange2() { X = holeIn.range.X, Y = greaterRange };
                var gridHole = new GridHole { range = greaterHalf, loops = positiveLoops };

                RecursiveSplit1D(in gridHole, uDirection, level >> 1, holesOut, (index << 1) | 1);

                var lesserRange = new WideRange1(mid);
                lesserRange.Include(range.Min);

                {
                    var lesserHalf = uDirection ? new WideRange2() { X = lesserRange, Y = holeIn.range.Y } : new WideRange2() { X = holeIn.range.X, Y = lesserRange };
                    var gridHole2 = new GridHole { range = lesserHalf, loops = negativeLoops };

                    RecursiveSplit1D(in gridHole2, uDirection, level >> 1, holesOut, (index << 1));
                }
            }
        }
    }
}
