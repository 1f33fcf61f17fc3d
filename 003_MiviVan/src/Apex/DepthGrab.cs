/*
 * Turns captured pixel buffers into pick results. SnapToCorner and SnapToEdge read one byte per
 * pixel with a row pitch. SnapToCorner thins the dark pixels to one-pixel lines, keeps the places
 * where line directions meet, merges clusters of them and returns the one nearest the click.
 * SnapToEdge returns the nearest dark pixel. FindNearest reads 32-bit depth samples, moves the
 * click to the nearest non-ambient pixel when needed, and stores that pixel and its depth in X, Y
 * and Depth. SaveAmbientBitmap writes a byte buffer out as a greyscale image.
 */
using System.Collections.Generic;
using System.Linq;

namespace Apex;

using System;
using System.Drawing;
using System.Runtime.InteropServices;
using static Apex.Plan.View;

public partial class DepthGrab
{
    /// <summary>
    /// Set by FindNearest: the chosen pixel and its depth within the z clip range.
    /// </summary>
    public int X, Y;
    public float Depth;

    public void SaveAmbientBitmap(PixelsEventArgs args, string fileName)
    {
        // The buffer is expected to hold Height rows of PitchInBytes bytes each, one byte per
        // pixel.
        uint bytesParsed = args.Height * args.PitchInBytes;
        var pixelBytes = new byte[bytesParsed];
        Marshal.Copy(args.Pixels, pixelBytes, 0, (int)bytesParsed);

        bool correctForSceneDistanceInfluence = Math.Sign(1) == -1;

        int[] colourBands = new int[256];

        using (Bitmap bmp = new Bitmap((int)args.Width, (int)args.Height))
        {
            for (int wY = 0; wY < (int)args.Height; ++wY)
            {
                int wYMul = wY * (int)args.PitchInBytes;
                for (int wX = 0; wX < (int)args.Width; ++wX)
                {
                    byte ambientLight = pixelBytes[wYMul + wX];
                    colourBands[ambientLight]++;
                    // Darker values are more opaque: 0 gives opaque black, and 255 gives fully
                    // transparent white.
                    bmp.SetPixel(wX, wY, Color.FromArgb(255 - ambientLight, ambientLight, ambientLight, ambientLight));
                }
            }
            bmp.Save(fileName);

            if (correctForSceneDistanceInfluence)
            {

                for (float rankFraction = 0; (rankFraction < 0.65f); rankFraction += 0.1f)
                {
                    using (Bitmap bmp2 = new Bitmap(bmp))
                    {
                        int desiredPopulation = (int)Math.Pow(args.Width * args.Height, rankFraction);

                        int colourIdx = 0, population = 0;
                        for (; (colourIdx < 256) && (population < desiredPopulation); colourIdx++)
                        {
                            population += colourBands[colourIdx];
                        }
                        int backgroundThreshold = colourIdx;
                        FloodFillBitmapRegions((int)args.Width, (int)args.Height, bmp2, backgroundThreshold);
                        bmp2.Save($"flooded {rankFraction} {fileName}");
                    }
                }
            }
        }
    }
    /// <summary>
    /// Walks a pick line over t by bisection. It visits the pixel at each end of tWithin, then
    /// splits each range at its middle for as long as the middle pixel differs from both ends. When
    /// visitPixel returns true the walk stops at once and the method returns true. When both ends
    /// round to one pixel, that pixel is visited only once.
    /// </summary>
    static private bool RasterizeLineSegment(WideLine2 pickLine, in WideRange1 tWithin,
    Func<Point, double, bool> visitPixel)
    {
        bool stop = false;
        Action<WideRange1, Point, Point> recurse = null;

        // recursion must visit each point in the line at least once, and should visit each point exactly once
        recurse = (WideRange1 range, Point fromInt, Point toInt) =>
        {
            if (stop)
                return;

            // if the tValue lies between the integer coordinate end points, recurse
            double tMid = range.Mid;
            Point midInt = pickLine.Lerp(tMid).Point;
            // A midpoint landing on an end pixel ends that branch of the recursion.
            if (midInt != fromInt && midInt != toInt)
            {
                // visit pixel
                if (visitPixel(midInt, tMid))
                {
                    stop = true;
                    return;
                }

                // recurse lower part
                recurse(new()
                {
                    Min = range.Min,
                    Max = tMid
                }, fromInt, midInt);

                // recurse upper part
                recurse(new()
                {
                    Min = tMid,
                    Max = range.Max
                }, midInt, toInt);
            }
        };

        // need to visit both end points
        // visit bottom
        var from = pickLine.Lerp(tWithin.Min);
        Point fromInt = from.Point;
        stop = visitPixel(fromInt, tWithin.Min);

        if (!stop)
        {
            // visit top, and recurse mid
            var to = pickLine.Lerp(tWithin.Max);
            Point toInt = to.Point;
            if (fromInt != toInt)
            {
                // The far end is visited before the pixels between the ends, so visits do not run
                // in order along the line.
                stop = visitPixel(toInt, tWithin.Max);
                recurse(tWithin, fromInt, toInt);
            }
        }

        return stop;
    }
    public Point? SnapToCorner(PixelsEventArgs args, Point clickedPixel, bool createBitmap, float zoomUsageFraction, IDC dc = null)
    {
        // Only the used fraction of the buffer is searched, less two pixels. Example: width 200 at
        // fraction 0.5 gives 98 columns.
        int usedX = (int)(args.Width * zoomUsageFraction) - 2;
        int usedY = (int)(args.Height * zoomUsageFraction) - 2;

        Bitmap bmp = null;
        if (createBitmap)
        {
            bmp = new Bitmap(usedX, usedY);
        }

        // Copies just the usedY rows that are searched.
        int totalBytes = (int)(usedY * args.PitchInBytes);
        var pixelBytes = new byte[totalBytes];
        Marshal.Copy(args.Pixels, pixelBytes, 0, totalBytes);

        HashSet<Point> points = new HashSet<Point>();
        for (int wY = 0; wY < usedY; ++wY)
        {
            int wYMul = wY * (int)args.PitchInBytes;
            for (int wX = 0; wX < usedX; ++wX)
            {
                bmp?.SetPixel(wX, wY, Color.FromArgb(255, 60, 60, 60));
                // Bytes under 250 count as line pixels.
                if (pixelBytes[wYMul + wX] < 250)
                {
                    points.Add(new Point(wX, wY));
                }
            }
        }

        BucketGrid<bool> grid = new BucketGrid<bool>((uint)usedX, (uint)usedY, 4);
        foreach (var p in points)
        {
            grid.Add((uint)p.X, (uint)p.Y, true);
        }

        // Thins the grid in place, so the corner search below sees lines one pixel wide.
        ZhangSuenThinLines(grid, dc);

        if (createBitmap)
        {
            foreach (var p in grid.Items())
            {
                bmp.SetPixel(p.Key.X, p.Key.Y, Color.DarkGreen);
            }
        }

        // Returns the line pixels where more than two directions meet; ApplyGravity then merges
        // those lying close together.
        points = SectorBuckets(usedX, usedY, grid);
        BucketGrid<bool> newGrid = ApplyGravity(usedX, usedY, points);
        points = null;

        if (createBitmap)
        {
            foreach (var p in newGrid.Items())
            {
                bmp.SetPixel(p.Key.X, p.Key.Y, Color.White);
            }

            // With createBitmap set, the debug image is written to corners.bmp in the current
            // directory.
            bmp.Save("corners.bmp");
            bmp.Dispose();
        }

        Point closestPoint = clickedPixel;
        int closestDistance = int.MaxValue;
        foreach (var p in newGrid.Items())
        {
            // Squared distances are compared; on a tie the first point enumerated is kept.
            var d = clickedPixel.DistanceSquared(p.Key);
            if (d < closestDistance)
            {
                closestDistance = d;
                closestPoint = p.Key;
            }
        }

        // No corner was found anywhere in the searched area.
        if (closestDistance == int.MaxValue)
        {
            return null;
        }

        return closestPoint;
    }
    /// <summary>
    /// Thins line pixels in place using the two alternating sub-passes of the Zhang–Suen method.
    /// Each pass collects its removals first and removes them only after the scan, so every test in
    /// a pass sees the same image. The loop ends once a full first-then-second round of passes
    /// removes nothing.
    /// </summary>
    private void ZhangSuenThinLines(BucketGrid<bool> points, IDC dc = null)
    {
        bool step2 = false;
        bool anyRemoved = false;
        HashSet<Point> toRemove = new HashSet<Point>();

        BucketGrid<bool> itemsToProcess = points;
        while (true)
        {
            toRemove = new HashSet<Point>();
            foreach (var item in itemsToProcess.Items())
            {
                if (!points.Contains(item.Key))
                    continue;

                Point p = item.Key;
                // P2 to P9 are the eight neighbours, going clockwise from the pixel above (y - 1).
                byte P2 = Convert.ToByte(points.Contains(new Point(p.X, p.Y - 1)));
                byte P3 = Convert.ToByte(points.Contains(new Point(p.X + 1, p.Y - 1)));
                byte P4 = Convert.ToByte(points.Contains(new Point(p.X + 1, p.Y)));
                byte P5 = Convert.ToByte(points.Contains(new Point(p.X + 1, p.Y + 1)));
                byte P6 = Convert.ToByte(points.Contains(new Point(p.X, p.Y + 1)));
                byte P7 = Convert.ToByte(points.Contains(new Point(p.X - 1, p.Y + 1)));
                byte P8 = Convert.ToByte(points.Contains(new Point(p.X - 1, p.Y)));
                byte P9 = Convert.ToByte(points.Contains(new Point(p.X - 1, p.Y - 1)));

                // On these byte values ~0 is all ones and ~1 clears bit 0, so each term is 1 only
                // where a neighbour goes from empty to filled going round the ring. Exactly one
                // such change means the pixel lies on the edge of a single run of filled
                // neighbours.
                if ((~P9 & P2) + (~P2 & P3) + (~P3 & P4) + (~P4 & P5) + (~P5 & P6) + (~P6 & P7) + (~P7 & P8) + (~P8 & P9) == 1)
                {
                    int Bp1 = P9 + P2 + P3 + P4 + P5 + P6 + P7 + P8;
                    // At least two filled neighbours keeps line ends, and at most six keeps pixels
                    // inside solid areas.
                    if (Bp1 >= 2 && Bp1 <= 6)
                    {
                        if (step2)
                        {
                            // The second pass removes from the north and west sides, the first
                            // pass (below) from the south and east sides.
                            if (P2 * P4 * P8 == 0 && P2 * P6 * P8 == 0)
                            {
                                toRemove.Add(p);
                                anyRemoved = true;
                            }
                        }
                        else
                        {
                            if (P2 * P4 * P6 == 0 && P4 * P6 * P8 == 0)
                            {
                                toRemove.Add(p);
                                anyRemoved = true;
                            }

                        }
                    }
                }
            }

            foreach (var p in toRemove)
            {
                points.Remove((uint)p.X, (uint)p.Y);
            }

            dc?.ConsoleWriteLine($"removed {toRemove.Count} points (pass {step2})");

            // anyRemoved is reset only after the second pass, so it covers both passes of a round.
            if (step2)
            {
                if (!anyRemoved)
                    break;

                anyRemoved = false;
            }

            step2 = !step2;
        }
    }

    /// <summary>
    /// For each point, sums its neighbours found in a ring kernel into 15 angle sectors covering
    /// 180 degrees. Each neighbour's weight is split linearly between two adjacent sectors. Points
    /// whose occupied sectors change state more than three times are returned.
    /// </summary>
    /// <summary>
    /// Pulls the points that lie within a few pixels of each other onto their centre, so that
    /// each cluster leaves one point.
    /// </summary>
    private static BucketGrid<bool> ApplyGravity(int usedX, int usedY, HashSet<Point> points)
    {
        // Greedy clustering: the first remaining point takes every remaining point within 4 pixels
        // on both axes, and their average, truncated, becomes one point. Example: (10,10) and
        // (12,14) become (11,12). The result depends on the HashSet's enumeration order.
        const int reach = 4;
        var grid = new BucketGrid<bool>((uint)usedX, (uint)usedY, 4);
        var left = new HashSet<Point>(points);
        while (left.Count > 0)
        {
            var seed = left.First();
            var cluster = left.Where(p => Math.Abs(p.X - seed.X) <= reach && Math.Abs(p.Y - seed.Y) <= reach).ToList();
            foreach (var p in cluster)
                left.Remove(p);
            grid.Add((uint)cluster.Average(p => p.X), (uint)cluster.Average(p => p.Y), true);
        }
        return grid;
    }

    /// <summary>
    /// Keeps the thinned points whose neighbours lie along more than two separate directions: line
    /// junctions and corners.
    /// </summary>
    private static HashSet<Point> SectorBuckets(int usedX, int usedY, BucketGrid<bool> points)
    {
        int weight = 12;
        // Offsets with squared length from 1 up to, but not including, 144: every pixel closer
        // than 12 except the centre.
        var kernel = BuildCircleKernel(1, weight, new Point(0, 0)).ToArray();
        int sectorSpan = 15;
        float angleFactor = 180.0f / sectorSpan;
        int[] index = new int[kernel.Length];
        float[] fraction = new float[kernel.Length];
        for (int i = 0; i < kernel.Length; i++)
        {
            // Angles are folded into 0–179 degrees, so opposite directions share a sector. For
            // example, -90 becomes 270 % 180 = 90.
            var clockAngle = ((int)(Math.Atan2(kernel[i].Y, kernel[i].X) * 180 / Math.PI) + 360) % 180;
            // Sectors are 12 degrees wide. Example: 30° scales to 2.5, giving index 2 and fraction
            // 0.5, so the weight splits evenly between sectors 2 and 3. The largest angle, 179,
            // gives index 14, so idx + 1 is at most 15.
            float scaledClockAngle = (float)((double)clockAngle / angleFactor);
            index[i] = (int)(scaledClockAngle);
            fraction[i] = (float)(scaledClockAngle - (int)(scaledClockAngle));
        }

        HashSet<Point> removePoints = new HashSet<Point>();
        float[] clockArcTotals = new float[sectorSpan + 1];
        foreach (var item in points.Items())
        {
            for (int i = 0; i <= sectorSpan; i++)
            {
                clockArcTotals[i] = 0;
            }

            for (int i = 0; i < kernel.Length; i++)
            {
                var kp = new Point(item.Key.X + kernel[i].X, item.Key.Y + kernel[i].Y);
                if (!points.Contains((uint)kp.X, (uint)kp.Y))
                    continue;

                int idx = index[i];
                clockArcTotals[idx] += 1.0f - fraction[i];
                clockArcTotals[idx + 1] += fraction[i];
            }

            // Sector 15 is the same direction as sector 0 (180° folds to 0°), so their totals are
            // merged and copied to both ends; the transition scan below then closes the ring.
            clockArcTotals[0] += clockArcTotals[sectorSpan];
            clockArcTotals[sectorSpan] = clockArcTotals[0];

            const float lowThreshold = 0.3f;
            // A sector counts as occupied above 12 × 0.3 = 3.6 neighbours.
            var k = weight * lowThreshold;
            bool state = (clockArcTotals[0] > k);
            int transitions = 0;
            for (int i = 1; i <= sectorSpan; i++)
            {
                bool newState = clockArcTotals[i] > k;
                if (state != newState)
                {
                    transitions++;
                    state = newState;
                }
            }

            // A straight line through a point fills one folded sector, which gives 2 transitions.
            // Two lines meeting, such as at 0° and 90°, fill sectors 0 and 7, which gives 4
            // transitions, so the point is kept.
            if (transitions > 3)
            {
                removePoints.Add(item.Key);
            }
        }

        return removePoints;
    }
    private static void FloodFillBitmapRegions(int usedX, int usedY, Bitmap bitmap, int threshold = 0)
    {
        Queue<Point> q = new Queue<Point>();
        var allHues = Colour.DistinctHues().GetEnumerator();
        List<Point> pointsFilled = new List<Point>(32);
        for (int y = 0; y < usedY; y++)
        {
            for (int x = 0; x < usedX; x++)
            {
                if (bitmap.GetPixel(x, y).A <= threshold)
                {
                    allHues.MoveNext();
                    var nextCol = Colour.HSLToColor(allHues.Current, 1, 0.5);
                    pointsFilled.Clear();
                    q.Enqueue(new Point(x, y));
                    while (q.Count > 0)
                    {
                        var t = q.Dequeue();
                        if (bitmap.GetPixel(t.X, t.Y).A <= threshold)
                        {
                            bitmap.SetPixel(t.X, t.Y, nextCol);
                            if (pointsFilled.Count < 32)
                            {
                                pointsFilled.Add(t);
                            }
                            if (t.X > 0) q.Enqueue(new Point(t.X - 1, t.Y));
                            if (t.Y > 0) q.Enqueue(new Point(t.X, t.Y - 1));
                            if ((t.X < usedX - 1)) q.Enqueue(new Point(t.X + 1, t.Y));
                            if ((t.Y < usedY - 1)) q.Enqueue(new Point(t.X, t.Y + 1));
                        }
                    }
                    if (pointsFilled.Count <= 32)
                    {
                        Color col = Color.LightSalmon;
                        foreach (var p in pointsFilled)
                        {
                            bitmap.SetPixel(p.X, p.Y, col);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns every offset whose squared length is at least innerRadius² and below outerRadius²,
    /// with offset added to each one.
    /// </summary>
    public static List<Point> BuildCircleKernel(int innerRadius, int outerRadius, Point offset)
    {
        List<Point> offsets = new List<Point>();
        int innerRsq = innerRadius * innerRadius;
        int outterRsq = outerRadius * outerRadius;
        for (int dy = -outerRadius; dy <= outerRadius; dy++)
        {
            for (int dx = -outerRadius; dx <= outerRadius; dx++)
            {
                var rsq = dx * dx + dy * dy;
                if (rsq >= innerRsq && rsq < outterRsq)
                {
                    offsets.Add(new Point(dx + offset.X, dy + offset.Y));
                }
            }
        }
        return offsets;
    }
    /// <summary>
    /// Returns the pixel with a value of 191 or less that lies nearest the click, searching the
    /// same reduced area SnapToCorner uses. Returns null when no pixel is that dark.
    /// </summary>
    public Point? SnapToEdge(PixelsEventArgs args, Point clickedPixel, float zoomUsageFraction)
    {
        int usedX = (int)(args.Width * zoomUsageFraction) - 2;
        int usedY = (int)(args.Height * zoomUsageFraction) - 2;

        // we now want to, based on our pixel position, search the bitmap for a boundary linework.
        int totalBytes = (int)(usedY * args.PitchInBytes);
        var pixelBytes = new byte[totalBytes];
        Marshal.Copy(args.Pixels, pixelBytes, 0, totalBytes);

        int nearestDistanceSqSoFar = int.MaxValue;
        Point? nearestPoint = null;
        for (int ry = 0; ry < usedY; ry++)
        {
            int rYMul = ry * (int)args.PitchInBytes;
            int dySq = (clickedPixel.Y - ry) * (clickedPixel.Y - ry);
            // A row whose vertical distance alone already exceeds the best distance found so far
            // cannot hold a nearer pixel.
            if (dySq > nearestDistanceSqSoFar)
                continue;
            for (int rx = 0; rx < usedX; rx++)
            {
                var p = pixelBytes[rYMul + rx];
                if (p <= 191)
                {
                    int distanceSq = ((clickedPixel.X - rx) * (clickedPixel.X - rx)) + dySq;
                    // Strict less-than keeps the first pixel found on a tie, scanning top to
                    // bottom and left to right.
                    if (distanceSq < nearestDistanceSqSoFar)
                    {
                        nearestPoint = new Point(rx, ry);
                        nearestDistanceSqSoFar = distanceSq;
                    }
                }
            }
        }
        return nearestPoint;
    }
    internal bool FindNearest(Range1 zClip, Point clickedPixel, PixelsEventArgs args, ViewPort3D portal, string fileName)
    {
        // The click is clamped into the image so the first sample read stays in bounds.
        clickedPixel.X = clickedPixel.X.Clamp(0, (int)args.Width - 1);
        clickedPixel.Y = clickedPixel.Y.Clamp(0, (int)args.Height - 1);
        uint pitchInPixels = args.PitchInBytes / 4;

        int totalBytes = (int)(args.Height * pitchInPixels);
        var depths = new int[totalBytes];
        // Copies Height rows of pitchInPixels 32-bit samples. The count is in ints, not bytes.
        Marshal.Copy(args.Pixels, depths, 0, totalBytes);
        const uint ambientSky = 0xffffffff;
        // Both 0 and 0xFFFFFFFF count as ambient samples carrying no depth.
        const uint ambientGround = uint.MaxValue - ambientSky;
        const long defaultDepth = long.MaxValue;

        long nearestDistanceSqSoFar = defaultDepth;
        Point nearestPoint = clickedPixel;
        bool allAtInfinity = true;

        int offs = clickedPixel.X + clickedPixel.Y * (int)pitchInPixels;
        var sample = (uint)depths[offs];
        // A click on an ambient pixel is moved to the nearest non-ambient pixel. Otherwise the
        // clicked pixel itself is used.
        if ((sample == ambientGround) || (sample == ambientSky))
        {
            // most likely the 3D scene is not top-down, so sample could be anywhere around this ambient pixel.
            // we should find the nearest point that is not ambient
            for (int ry = 0; ry < args.Height; ry++)
            {
                offs = ry * (int)pitchInPixels;
                long dySq = (clickedPixel.Y - ry) * (clickedPixel.Y - ry);
                if (dySq > nearestDistanceSqSoFar)
                    continue;
                for (int rx = 0; rx < args.Width; rx++)
                {
                    sample = (uint)depths[offs + rx];
                    if ((sample == ambientGround) || (sample == ambientSky))
                        continue;

                    allAtInfinity = false;

                    long distanceSq = ((clickedPixel.X - rx) * (long)(clickedPixel.X - rx)) + dySq;
                    if (distanceSq < nearestDistanceSqSoFar)
                    {
                        nearestPoint = new Point(rx, ry);
                        nearestDistanceSqSoFar = distanceSq;
                    }
                }
            }


        }
        else
        {
            nearestPoint = clickedPixel;
            allAtInfinity = false;
        }
        // Every pixel is ambient. The click is kept, Depth is set 1% of the way into zClip, and
        // false reports that no surface was found.
        if (allAtInfinity)
        {
            X = clickedPixel.X;
            Y = clickedPixel.Y;
            Depth = zClip.Lerp(0.01);
            return false;
        }
        var nearestPixelSample = (uint)depths[nearestPoint.Y * (int)pitchInPixels + nearestPoint.X];
        X = nearestPoint.X;
        Y = nearestPoint.Y;
        // Maps the 32-bit sample linearly onto zClip. Example: zClip 0 to 100 with sample
        // 0x80000000 gives about 50.
        Depth = nearestPixelSample * ((zClip.Max - zClip.Min) / (float)uint.MaxValue) + zClip.Min;
        return true;
    }
}
