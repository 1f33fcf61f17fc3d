namespace Apex
{
	/// <summary>
	/// Reads or writes itself through an <see cref="Archive"/>, one call for both directions.
	/// </summary>
	public interface ISerialize
	{
		void Serialize(Archive ar);
	}

	/// <summary>
	/// A value that writes itself into a <see cref="WritePacket"/> and reads itself back from a <see cref="ReadPacket"/>.
	/// </summary>
	public interface ISerializePacket
	{
		void Write(WritePacket packet);

		void Read(ReadPacket packet);
	}
}
