/*
 * Holds one grid axis as a tag and its 2D points, serialized in the archive's order, and orders
 * axes by tag so that the array sorts in LateGrid put numbered axes in numeric order.
 */
using System;

namespace MiviVan
{
	internal partial class LateGridAxis : IComparable
	{
		internal int version;
		internal string tag;
		internal Apex.WideVector2[] points;

		internal void Serialize(Apex.Archive ar)
		{
			ar.SerializeCount(ref version);
			ar.Serialize(ref tag);
			ar.Serialize(ref points);
		}

		/// <summary>Useful on imports to see progress.</summary>
		public override string ToString() => $"v{version} '{tag}', {points.Length} points";

		/// <summary>Sort the axis into right order if known.</summary>
		public int CompareTo(object b)
		{
			// An axis with no tag counts as equal to any other axis.
			if (string.IsNullOrEmpty(tag))
				return 0;

			var gridAxis = b as LateGridAxis;
			// Numeric tags compare as numbers, so "2" comes before "10". If either tag is not an
			// integer, the tags compare as strings instead.
			if (int.TryParse(tag, out int thisIndex) &&
				gridAxis != null &&
				int.TryParse(gridAxis.tag, out int otherIndex))
					return thisIndex.CompareTo(otherIndex);
				else
					return tag.CompareTo(gridAxis.tag);
		}
	}
}
