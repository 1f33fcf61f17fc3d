namespace Apex
{
	/// <summary>
	/// Whether a packet to or from the side viewer asks, answers or only tells.
	/// </summary>
	public enum PacketType
	{
		None,
		Neither,
		Question,
		Answer,
	}
}
