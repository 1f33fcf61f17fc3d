/*
 * Decodes an incoming byte array front to back with one cursor. The constructor consumes the
 * header (command, packet type and a stack string), then each Read overload takes the next field
 * and returns the packet, so reads can be chained. Field order must match the writer, because
 * nothing in the bytes marks types. BitConverter is used throughout, so byte order is the
 * machine's.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Apex
{
	/// <summary>
	/// A sequentially read buffer that can take stuff out of incoming packets.
	/// </summary>
	public class ReadPacket
	{
		byte[] bytes;
		int pos;
		PacketCommand command;
		PacketType type;
		public string stack;

		#region Packet Preheader Debug

		public static bool DebugPackets = false;

		#endregion

		public PacketCommand Command { get { return command; } }
		public PacketType PacketType { get { return type; } }

		/// <summary>
		/// Only a Question can be answered; the reply reuses this packet's command with type
		/// Answer.
		/// </summary>
		public WritePacket Answer
		{
			get
			{
				if (type != PacketType.Question) throw new Exception(string.Format("Can't answer a non-question packet {0}", command));

				return new WritePacket(Command, PacketType.Answer);
			}
		}

		/// <summary>
		/// Moves the cursor to the end, so CheckDone treats the packet as fully read.
		/// </summary>
		public bool Ignore() { pos = bytes.Length; return true; }

		// This is just a hack to get the ethernet project moving.  Please consider properly converting both classes to a packets.
		public void WindToAfterHeader()
		{
			// Recomputes the header length the constructor consumed: both enum sizes, the 4-byte
			// string length, and the UTF-16 byte count of stack (0 when null, whose length field
			// was -1). It matches only while the enum sizes equal the uint and int the constructor
			// reads.
			pos = (int)sizeof(PacketCommand) + (int)sizeof(PacketType);
			pos += sizeof(int);
			pos += stack == null ? 0 : Encoding.Unicode.GetByteCount(stack);
		}
		
		byte[] guidBytes;
		public ReadPacket(byte[] bytes)
		{
			this.bytes = bytes;
			uint commandInt; int typeInt;
			Read(out commandInt).Read(out typeInt);
			command = (PacketCommand)commandInt;
			// Commands above 169 are rejected before the stack string is read.
			if(command>(PacketCommand)169)throw new Exception(String.Format("received a packet with out of range command {0}. packet size is {1}",command,bytes.Length));
			type = (PacketType)typeInt;
			Read(out stack);

			// Scratch buffer reused by every Guid read.
			guidBytes = new byte[sizeOfGuid];
		}

		#region element getters

		public ReadPacket Read(out bool value)
		{
			value = BitConverter.ToBoolean(bytes, pos);
			pos += (int)sizeof(bool);
			return this;
		}

		public ReadPacket Read(out char value)
		{
			value = BitConverter.ToChar(bytes, pos);
			pos += (int)sizeof(char);
			return this;
		}

		public ReadPacket Read(out long value)
		{
			value = BitConverter.ToInt64(bytes, pos);
			pos += (int)sizeof(long);
			return this;
		}

		public ReadPacket Read(out int value)
		{
			value = BitConverter.ToInt32(bytes, pos);
			pos += (int)sizeof(int);
			return this;
		}

		public ReadPacket Read(out uint value)
		{
			value = BitConverter.ToUInt32(bytes, pos);
			pos += (int)sizeof(uint);
			return this;
		}

		public ReadPacket Read(out byte value)
		{
			value = bytes[pos];
			pos += sizeof(byte);
			return this;
		}

		public ReadPacket Read(out float value)
		{
			value = BitConverter.ToSingle(bytes, pos);
			pos += (int)sizeof(float);
			return this;
		}

		/// <summary>
		/// Three floats, 12 bytes, in x, y, z order.
		/// </summary>
		public ReadPacket Read(out Vector3 value)
		{
			float x, y, z;
			x = BitConverter.ToSingle(bytes, pos);
			pos += (int)sizeof(float);
			y = BitConverter.ToSingle(bytes, pos);
			pos += (int)sizeof(float);
			z = BitConverter.ToSingle(bytes, pos);
			pos += (int)sizeof(float);
			value = new Vector3(x, y, z);
			return this;
		}
			
		/// <summary>
		/// Stored in DateTime.ToBinary form, 8 bytes.
		/// </summary>
		public ReadPacket Read(out System.DateTime value)
		{
			long val = BitConverter.ToInt64(bytes, pos);
			value = DateTime.FromBinary(val);
			pos += (int)sizeof(long);
			return this;
		}

		public ReadPacket Read(out double value)
		{
			value = BitConverter.ToDouble(bytes, pos);
			pos += (int)sizeof(double);
			return this;
		}
			
		/// <summary>
		/// The length prefix counts bytes, not characters, and -1 means null; e.g. AB is stored as
		/// 4 followed by four UTF-16 bytes.
		/// </summary>
		public ReadPacket Read(out string s)
		{
			int len;
			Read(out len);
			if (len == -1)
				s = null;
			else
			{
				s = Encoding.Unicode.GetString(bytes, pos, len);
				pos += len;
			}
			return this;
		}

		public ReadPacket Read(out string[] strings)
		{
			int len;
			Read(out len);
			// Each string needs at least its 4-byte prefix, hence sizeof(int) as the element size.
			CheckCount(len, sizeof(int));
			strings = new string[len];
			for (int i = 0; i < len; i++)
				Read(out strings[i]);
			return this;
		}

		const int sizeOfGuid = 16;

		/// <summary>
		/// Rejects counts that can't fit in the bytes left: with 10 bytes left and 4-byte elements,
		/// at most 2 pass, so 3 throws. A negative count passes this check.
		/// </summary>
		private void CheckCount(int count, int elementSize)
		{
			int remaining = Math.Max(0, bytes.Length - pos);
			if (count > remaining / elementSize)
				throw new Exception(string.Format("received a packet {0} with count {1} exceeding the {2} remaining bytes", command, count, remaining));
		}

		public ReadPacket ReadBytesIntoStream(Stream writeStream, int count)
		{
			writeStream.Write(bytes, pos, count);
			pos += count;
			return this;
		}

		public ReadPacket Read(out Guid guid)
		{
			for (int i = 0; i < sizeOfGuid; i++)
			{
				guidBytes[i] = bytes[pos++];
			}

			guid = new Guid(guidBytes);
			return this;
		}

		/// <summary>
		/// Four doubles, 32 bytes: normal x, y, z, then d.
		/// </summary>
		public ReadPacket Read(out Plane p)
		{
			p = new Plane();

			p.normal.x = BitConverter.ToDouble(bytes, pos);
			pos += (int)sizeof(double);

			p.normal.y = BitConverter.ToDouble(bytes, pos);
			pos += (int)sizeof(double);

			p.normal.z = BitConverter.ToDouble(bytes, pos);
			pos += (int)sizeof(double);

			p.d = BitConverter.ToDouble(bytes, pos);
			pos += (int)sizeof(double);

			return this;
		}

		public ReadPacket Read(out bool[] bools)
		{
			int len;
			Read(out len);
			bools = null;
			// A negative count gives a null array rather than an empty one.
			if (len < 0) return this;

			CheckCount(len, sizeof(bool));
			bools = new bool[len];
			for (int i = 0; i < len; i++)
				Read(out bools[i]);
			return this;
		}
		public ReadPacket Read(out float[] floats)
		{
			int len;
			Read(out len);
			floats = null;
			if (len < 0) return this;

			CheckCount(len, sizeof(float));
			floats = new float[len];
			for (int i = 0; i < len; i++)
				Read(out floats[i]);
			return this;
		}
		public ReadPacket Read(out Guid[] guids)
		{
			int len;
			Read(out len);
			guids = null;
			if (len < 0) return this;

			CheckCount(len, sizeOfGuid);
			guids = new Guid[len];
			for (int i = 0; i < len; i++)
			{
				for (int j = 0; j < sizeOfGuid; j++)
				{
					guidBytes[j] = bytes[pos++];
				}

				guids[i] = new Guid(guidBytes);
			}
			return this;
		}
			
		/// <summary>
		/// Moves the cursor past count*16 bytes at once and decodes lazily from the saved offset,
		/// so later Reads continue correctly before the sequence is used. Out-of-range data only
		/// throws during enumeration.
		/// </summary>
		public IEnumerable<Guid> ReadGuids()
		{
			int guidCount; Read(out guidCount);
			int posWas = pos;
			pos += guidCount*sizeOfGuid;
			return GuidsAt(posWas, guidCount);
		}

		private IEnumerable<Guid> GuidsAt(int posWas, int guidCount)
		{

			for (int i = 0; i < guidCount; i++)
			{
				for (int j = 0; j < sizeOfGuid; j++)
				{
					guidBytes[j] = bytes[posWas++];
				}
				
				yield return new Guid(guidBytes);
			}
		}

		/// <summary>
		/// Same deferred pattern with 1-byte entries.
		/// </summary>
		public IEnumerable<bool> ReadBools()
		{
			int count; Read(out count);
			int posWas = pos;
			pos += count;
			return BoolsAt(posWas, count);
		}

		private IEnumerable<bool> BoolsAt(int posWas, int count)
		{

			for (int i = 0; i < count; i++)
				yield return BitConverter.ToBoolean(bytes, posWas++);
		}

		/// <summary>
		/// Same deferred pattern with 4-byte entries.
		/// </summary>
		public IEnumerable<float> ReadFloats()
		{
			int count; Read(out count);
			int posWas = pos;
			pos += count*4;
			return FloatsAt(posWas, count);
		}

		private IEnumerable<float> FloatsAt(int posWas, int count)
		{

			for (int i = 0; i < count; i++)
			{
				yield return BitConverter.ToSingle(bytes, posWas); 
				posWas += 4;
			}
		}

		public IEnumerable<double> ReadDoubles()
		{
			int count; Read(out count);
			int posWas = pos;
			pos += count*8;
			return DoublesAt(posWas, count);
		}

		private IEnumerable<double> DoublesAt(int posWas, int count)
		{

			for (int i = 0; i < count; i++)
			{
				yield return BitConverter.ToDouble(bytes, posWas); 
				posWas += 8;
			}
		}			
			
		public ReadPacket Read(out int[] items)
		{
			int n; Read(out n);
			CheckCount(n, sizeof(int));
			items = new int[n];
			for (int i = 0; i < n; i++) Read(out items[i]);
			return this;
		}

		public ReadPacket Read<T>(out T[] items) where T : ISerializePacket
		{
			int n; Read(out n);
			items = new T[n];
			for (int i = 0; i < n; i++) { items[i] = Activator.CreateInstance<T>(); items[i].Read(this); }
			return this;
		}

		public ReadPacket Read<T>(out T value) where T : ISerializePacket, new()
		{
			value = new T();
			value.Read(this);
			return this;
		}

		/// <summary>
		/// A bool presence flag comes first; false gives null and reads nothing more.
		/// </summary>
		public ReadPacket Read<T>(out T? item) where T : struct, ISerializePacket
		{
			bool hv; Read(out hv);

			if (hv)
			{
				T i = new T();
				i.Read(this);
				item = i;
			}
			else
				item = null;

			return this;
		}

		#endregion

		public void CheckDone()
		{
			// Any unread trailing bytes make the position differ from the length.
			if (pos != bytes.Length)
			{
				string msg = string.Format("ReadPacket {0} (type {1}) not fully read ({2}/{3} bytes).",
					command, PacketType, pos, bytes.Length);
				if (PacketType == PacketType.Answer)
					msg += "  The return value of the question's Deliver() might be being ignored." +
						"  This should be decoded in situ instead of in ProcessPacket() (which answers don't reach).";
			}
		}

		~ReadPacket() { CheckDone(); }

		public override string ToString()
		{
			return string.Format("RP:{0} {1} {2} bytes", Command, PacketType, bytes.Length);
		}
	}
}
