namespace Apex
{
	/// <summary>
	/// A point stored in a point octree with the index of the vertex it came from.
	/// </summary>
	public struct PointOctreeFruit
	{
		public WideVector3 point;
		public int index;

		public PointOctreeFruit(in WideVector3 point, int index)
		{
			this.point = point;
			this.index = index;
		}
	}
}
