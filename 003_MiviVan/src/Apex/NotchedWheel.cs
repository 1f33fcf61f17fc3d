/*
 * Maps a periodic input of length inputRange onto a longer cycle in which each of the notches
 * curve segments is followed by a gap of notchSize, and maps it back again. With range 360, notch
 * 10 and 4 notches, curveLength is 90, quadrantLength 100 and cycleLength 400. ToNotched(45) gives
 * 45, while FromNotched(95) clamps to the end of its segment, 90, and FromNotched(150) gives 140.
 */
using System;

namespace Apex
{
	public class NotchedWheel
    {
        double notchSize;
        double notches;

        double inputRange;
        double curveLength;
        double quadrantLength;
        double cycleLength;

        public NotchedWheel(double inputRange, double notchSize, double notches = 4.0)
        {
            this.inputRange = inputRange;
            this.notchSize = notchSize;
            this.notches = notches;

            this.curveLength = inputRange / notches;
            this.quadrantLength = notchSize + curveLength;
            this.cycleLength = notches * quadrantLength;
        }

        public double ToNotched(double unnotched)
        {
            unnotched %= inputRange;
            if (unnotched < 0.0)
                unnotched += inputRange;
            int quad = (int)Math.Floor(unnotched / curveLength);
            double curveLocation = unnotched - (curveLength * quad);
            // A value on a segment start moves back half a notch into the middle of the gap before
            // it: ToNotched(90) gives 95, and ToNotched(0) gives -5, wrapped to 395.
            if (curveLocation <= 0)
                curveLocation -= notchSize * 0.5;
            else if (curveLocation >= curveLength)
                curveLocation += notchSize * 0.5;

            double notched = ((quad * quadrantLength) + curveLocation) % cycleLength;
            if (notched < 0.0)
                notched += cycleLength;
            if (notched == cycleLength)
                notched = 0.0;
            return notched;
        }

        public double FromNotched(double notched)
        {
            notched %= cycleLength;
            if (notched < 0.0)
                notched += cycleLength;
            int quad = (int)Math.Floor(notched / quadrantLength);
            double notchedLocation = notched - (quad * quadrantLength);
            if (notchedLocation > curveLength)
                notchedLocation = curveLength;

            double unnotched = ((quad * curveLength) + notchedLocation + cycleLength) % cycleLength;

            if (unnotched == inputRange)
                unnotched = 0.0;
            return unnotched;
        }
    }
}
