using Apex;
using System;
using System.Linq;

namespace MiviVan
{
	/// <summary>
	/// Represents the IfcBinary node, which is a series of bits.
	/// </summary>
	/// <remarks>
	/// @link: https://standards.buildingsmart.org/IFC/DEV/IFC4_2/FINAL/HTML/schema/ifcmeasureresource/lexical/ifcbinary.htm
	/// </remarks>
	[ApexResource(ClassID.IfcBinary)]
	public class IfcBinary : IfcDefinedType
	{
		private byte[] bytes;
		private bool error;

		/// <summary>The type name of this type, as it appears in files.</summary>
		public const string TypeName = "IFCBINARY";

		/// <summary>The value as a set of bytes:</summary>
		public byte[] Value => this.bytes;

		/// <summary>The first four bytes as a pixel value -
		/// be careful this is IFC4 only.</summary>
		public IFC4.IfcPixelTexture.PixelValue PixelValue
		{
			get
			{
				// Needs at least four bytes; fewer gives the default pixel value.
				if ((this.bytes?.Length ?? 0) >= sizeof(uint))
					return new IFC4.IfcPixelTexture.PixelValue() { Value = BitConverter.ToUInt32(this.bytes, 0) };

				return default;
			}
		}

		/// <summary>The value as hexadecimal characters, prefixed with a digit.</summary>
		[ApexResource(350)]
		public string Hex
		{
			get => PrefixedHexStringFromBytes(this.bytes);
			// The hex form starts with one prefix digit, so a valid string has odd length; e.g.
			// "0FF" gives one byte, 255.
			set
			{
				error = false;
				var length = value.Length;
				// An even length leaves no bytes, and is an error unless the string is empty.
				if ((length & 1) == 0)
				{
					bytes = new byte[0];
					if (length > 0)
						error = true;
				}
				else
				{
					bytes = new byte[length / 2];
					// Starts at 1 to skip the prefix digit, then takes two hex digits for each
					// byte.
					for (int i = 1; i < length; i += 2)
						bytes[i >> 1] = (byte)((HexDigitToByte(value[i], ref error) << 4) | HexDigitToByte(value[i + 1], ref error));
				}
			}
		}

		/// <summary>
		/// Return the bytes as hexadecimal digits, prefixed with '0'.
		/// </summary>
		public static string PrefixedHexStringFromBytes(byte[] bytes)
		{
			// Capacity is two digits per byte plus the prefix.
			var builder = new System.Text.StringBuilder(bytes.Length * 2 + 1);
			builder.Append('0');
			for (int i = 0; i < bytes.Length; ++i)
				builder.Append(LowNibbleToHexDigit(bytes[i] >> 4)).Append(LowNibbleToHexDigit(bytes[i]));
			return builder.ToString();
		}

		private static byte HexDigitToByte(char hex, ref bool error)
		{
			if (hex >= '0' && hex <= '9')
				return (byte)((int)hex - '0');
			if (hex >= 'A' && hex <= 'F')
				return (byte)((int)hex - 'A' + 10);
			if (hex >= 'a' && hex <= 'f')
				return (byte)((int)hex - 'a' + 10);
			// Any non-hex character sets the error flag and counts as 0, so decoding carries on.
			error = true;
			return 0;
		}

		private static char LowNibbleToHexDigit(int nibble)
		{
			nibble &= 15;
			if (nibble < 10)
				return (char)('0' + nibble);
			return (char)('A' + nibble - 10);
		}

		/// <inheritdoc />
		public IfcBinary() { Hex = string.Empty; }

		/// <summary>
		/// Ctor for for programatic creation.
		/// </summary>
		public IfcBinary(string hex) => Hex = hex;

		/// <summary>
		/// Ctor for for programatic creation.
		/// </summary>
		public IfcBinary(byte[] bytes)
		{
			// A copy is kept, so later changes to the caller's array don't alter the node.
			this.bytes = (byte[])bytes.Clone();
		}

		/// <summary>
		/// Reads the value from the sub-nodes.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			var nodes = this.Nodes;
			if (nodes.Length != 0)
			{
				this.Hex = GetValue(this, 0, "");
				CompressSubNodes(this);
			}
		}

		internal override IfcNode Clone()
		{
			// Value hands out the inner array, and this constructor copies it, so the clone owns
			// its own bytes.
			IfcNode node = new IfcBinary(this.Value);
			CloneNodes(this, node);
			return node;
		}

		/// <inheritdoc/>
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// Bytes are stored raw, not as hex, so the prefix digit is never saved.
			ar.Serialize(ref bytes);
		}

		/// <inheritdoc/>
		public override string ToString() => $"{ClassInfo.GetClassName(this)} {bytes?.Length ?? 0} bytes";
	}
}
