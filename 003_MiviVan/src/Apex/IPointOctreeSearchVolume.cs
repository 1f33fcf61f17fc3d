namespace Apex
{
	/// <summary>
	/// A volume searched in a point octree: which of a node's eight children it may reach (one bit
	/// per child), and whether it holds a point.
	/// </summary>
	public interface IPointOctreeSearchVolume
	{
		int GetOverlappingChildren(PointOctree.SearchContext context);
		bool Contains(in WideVector3 pos);
	}
}
