using Apex;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiviVan.IFC4x3rc3
{
    /// <summary>
    /// This curve is described in 2D space. 
    /// 
    /// A composes set of segments in order to form the horizontal part of the alignment.
    /// A composes set of segments in order to form the vertical part of the alignment.
    /// Those IfcAlignmentSegments place the cant IfcCurveSegment markings along a spine curve. 
    /// The gradient curve has a second optional item of record, the end point placement.
    /// If this end point placement is given, then any distance offsets applied to the placement shall be relative to the gradient curve segment dimensions and not to the 3D gradient curve.Similarly, an association between any of the gradient curve segments using the IfcReferent direction with a distance offset, and the IfcPointByDistanceExpression, the distance offset shall be relative to the gradient curve.
    /// In case the end point placement is not specified, the offset positions between the different gradient curve segments are given in res to the 3D space.
    /// </summary>
    [ApexResource(ClassID.IfcGradientCurve_4x3rc3)]
    public class IfcGradientCurve : IFC4x3rc2.IfcCompositeCurve
    {
        new public const string TypeName = "IFCGRADIENTCURVE";

        private IFC4.IfcBoundedCurve baseCurve;
        private IFC4.IfcPlacement endPoint;

        [ApexResource(330)]
        public new IFC4.IfcBoundedCurve BaseCurve => baseCurve;

        [ApexResource(332)]
        public IFC4.IfcPlacement EndPoint => endPoint;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            baseCurve = GetChild<IFC4.IfcBoundedCurve>(this);
            endPoint = GetOptionalChild<IFC4.IfcPlacement>(this);

            if (compress) CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref baseCurve);
            ar.Serialize(ref endPoint);
        }
        /// <summary>
        /// The horizontal position comes from the base curve and the vertical position from this
        /// curve's own segments. The static flag is set only around the vertical call, so other
        /// curve segments evaluate normally.
        /// </summary>
        internal override WideVector3 UToPoint(RenderContext context, double u)
        {
            var hp = BaseCurve.UToPoint(context, u);
            IFC4x3rc2.IfcCurveSegment.verticalHack = true;
            var vp = base.UToPoint(context, u);
            IFC4x3rc2.IfcCurveSegment.verticalHack = false;
            return CombineHorizAndVert(in hp, in vp);
        }
        /// <summary>
        /// Distances along this curve are measured in 3D, so they go through the 3D-to-2D block
        /// mapping.
        /// </summary>
        internal override double ArcLengthToU(RenderContext context, double dist)
        {
            return Dist3DToU(context, dist);
        }
        /// <summary>
        /// The requested range and direction are ignored. The sample u values of the whole curve
        /// are used instead.
        /// </summary>
        internal override WideVector3[] CurvePoints3D(RenderContext context, bool backwards, double tStart, double tEnd, out double[] t)
        {
            EnsureBlocks(context);
            List<double> _;
            t = GetSampleUValues(context, out _).ToArray();
            return t.Select(u => UToPoint(context,u)).ToArray();
        }
        internal override WideVector3 DistToPoint(RenderContext context, double dist)
        {
            var u = Dist3DToU(context, dist);
            return UToPoint(context, u);
        }

        internal double Dist3DToU(RenderContext context, double dist3d)
        {
            var dist2d = Dist3DToDist2D(context, dist3d);
            return Dist2DToU(context, dist2d);
        }
        /// <summary>
        /// Finds the block whose 3D range holds the distance. Below the start the result is clamped
        /// to 0, and past the end to the last block's 2D maximum. If there are no blocks at all, an
        /// exception is thrown.
        /// </summary>
        internal double Dist3DToDist2D(RenderContext context, double dist3d)
        {
            EnsureBlocks(context);
            foreach (var block in blocks)
            {
                if (block.Dist3DRange.Contains(dist3d))
                    return block.Dist3DToDist2D_Search(context, dist3d);
            }

            if (dist3d <= 0)
                return 0;

            if (blocks.Any())
                return blocks.Last().Dist2DRange.Max;

            throw new NullReferenceException();
        }

        /// <summary>
        /// X and Y come from the plan position, and height comes from the Y of the vertical
        /// profile.
        /// </summary>
        internal WideVector3 CombineHorizAndVert(in WideVector3 horizPos, in WideVector3 vertPos)
        {
            return new WideVector3(horizPos.X, horizPos.Y, vertPos.Y);
        }
        /// <summary>
        /// Converts the ends of destBlock's 2D range to fractions of sourceBlock's 2D range, then
        /// to sourceBlock's u values. Example: source 2D range [0, 100] with u range [0, 1] and
        /// dest [25, 50] gives dest u range [0.25, 0.5].
        /// </summary>
        static void FillInDestURange(GradientBlock sourceBlock, GradientBlock destBlock)
        {
            // the part of sourceBlock between the start of destBlock and the end of destBlock
            destBlock.HorizURange = new WideRange1(sourceBlock.HorizURange.Lerp(sourceBlock.Dist2DRange.Delerp(destBlock.Dist2DRange.Min)), sourceBlock.HorizURange.Lerp(sourceBlock.Dist2DRange.Delerp(destBlock.Dist2DRange.Max)));
        }
        /// <summary>
        /// Merges horizontal and vertical blocks by 2D distance so that each output interval has
        /// one horizontal and one vertical segment. Blocks are shrunk in place as they are
        /// consumed.
        /// </summary>
        internal override List<GradientBlock> GenerateBlocks(RenderContext context)
        {
            List<GradientBlock> horizBlocks;
            if (BaseCurve is IFC4x3rc2.IfcCompositeCurve composite)
            {
                horizBlocks = composite.GetBlocks(context, composite.Segments, true);
            }
            else
                throw new NotImplementedException($"gradient curve GenerateBlocks {BaseCurve}");

            var vertBlocks = base.GetBlocks(context, Segments, false);

            // Without vertical segments, the horizontal blocks are returned as they are.
            if (!vertBlocks.Any())
                return horizBlocks;

            var output = new List<GradientBlock>();

            int iH = 0, iV = 0;// Merge both lists in-order

            while (iH < horizBlocks.Count && iV < vertBlocks.Count)
            {
                var horizBlock = horizBlocks[iH];
                var vertBlock = vertBlocks[iV];
                if (vertBlock.Dist2DRange.Min < horizBlock.Dist2DRange.Min)
                {
                    if (vertBlock.Dist2DRange.Max <= horizBlock.Dist2DRange.Min)
                    {
                        output.Add(vertBlock);// vertBlock ends before horizBlock starts, so just add the whole vertBlock
                        iV++;
                    }
                    else
                    {
                        // split vertBlock at the start of horizBlock
                        var splitH = new GradientBlock(vertBlock.VertCurveSeg, WideRange1.Empty, false, new WideRange1(vertBlock.Dist2DRange.Min, horizBlock.Dist2DRange.Min)) { HorizCurveSeg = vertBlock.HorizCurveSeg };
                        vertBlock.HorizURange = WideRange1.Empty;
                        // The remainder of vertBlock starts where horizBlock starts and stays in
                        // the list for the next pass.
                        vertBlock.Dist2DRange = new WideRange1(horizBlock.Dist2DRange.Min, vertBlock.Dist2DRange.Max);

                        output.Add(splitH);
                    }
                }
                else// horizBlock starts at or before vertBlock
                {
                    // need to match up ranges either by shrinking vertBlock or horizBlock, and set the horiz and vert curve for this interval
                    if (horizBlock.Dist2DRange.Min == vertBlock.Dist2DRange.Min)
                    {
                        if (horizBlock.Dist2DRange.Max == vertBlock.Dist2DRange.Max)
                        {
                            // identical ranges
                            horizBlock.VertCurveSeg = vertBlock.VertCurveSeg;
                            output.Add(horizBlock);
                            iH++;
                            iV++;
                        }
                        else
                        {
                            if (horizBlock.Dist2DRange.Max < vertBlock.Dist2DRange.Max)
                            {
                                // right end of horizBlock is left end of vertBlock, so cut off the used half of vertBlock
                                horizBlock.VertCurveSeg = vertBlock.VertCurveSeg;
                                output.Add(horizBlock);
                                iH++;
                                vertBlock.HorizURange = WideRange1.Empty;// we have a match so everything is "at the leftmost end" of the segment
                                vertBlock.Dist2DRange = new WideRange1(horizBlock.Dist2DRange.Max, vertBlock.Dist2DRange.Max);
                            }
                            else
                            {
                                // right end of vertBlock is left end of horizBlock, so cut off the used half of horizBlock
                                vertBlock.HorizCurveSeg = horizBlock.HorizCurveSeg;
                                FillInDestURange(horizBlock, vertBlock);
                                output.Add(vertBlock);
                                iV++;
                                // The rest of horizBlock continues after the part now covered by
                                // vertBlock.
                                horizBlock.ShrinkDist2DAndURanges(new WideRange1(vertBlock.Dist2DRange.Max, horizBlock.Dist2DRange.Max));
                            }
                        }
                    }
                    else// horizBlock starts first
                    {
                        if (horizBlock.Dist2DRange.Max <= vertBlock.Dist2DRange.Min)
                        {
                            output.Add(horizBlock);// horizBlock ends before vertBlock starts, so just add the whole horizBlock
                            iH++;
                        }
                        else
                        {
                            // split the horiz and update the vert values for the left part
                            var splitH = new GradientBlock(horizBlock.HorizCurveSeg, horizBlock.HorizURange, true, horizBlock.Dist2DRange) { VertCurveSeg = vertBlock.VertCurveSeg };
                            splitH.ShrinkDist2DAndURanges(new WideRange1(horizBlock.Dist2DRange.Min, vertBlock.Dist2DRange.Min));
                            output.Add(splitH);
                            // and update the right part
                            horizBlock.ShrinkDist2DAndURanges(new WideRange1(vertBlock.Dist2DRange.Min, horizBlock.Dist2DRange.Max));
                        }

                    }
                }
            }
            while (iH < horizBlocks.Count)
                output.Add(horizBlocks[iH++]);
            while (iV < vertBlocks.Count)
                output.Add(vertBlocks[iV++]);

            // 3D arc lengths can only be computed once the final merged order is known.
            GradientBlock.CalculateBlock3DArcLengthsAndMissings(context, output);
            return output;
        }

    }
}
