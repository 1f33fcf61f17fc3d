namespace Apex
{
	/// <summary>
	/// A member of the document tree: nodes, views and forms answer the tree's messages.
	/// </summary>
	public interface INode : ISerialize
	{
		INode[] Nodes { get; set; }

		int Invoke(MSG cmd, object ip, object pp);
	}
}
