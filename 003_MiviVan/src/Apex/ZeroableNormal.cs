using System.Runtime.InteropServices;

namespace Apex
{
	/// <summary>
	/// A vector encoded as (p[0]+511, p[1]+511, p[2]+511) where each p element is a normal component.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public readonly struct ZeroableNormal
	{
		/// <summary>
		/// Three 10-bit fields, X in bits 20-29, Y in 10-19, Z in 0-9; each stores
		/// component*511+511, so 0..1022 maps to -1..1.
		/// </summary>
		private readonly uint encoded;

		//A 3D vector with every component encoded as zero.
		private const uint ZeroedNormal = 0b0111111111_0111111111_0111111111;

		/// <summary>
		/// Returns true if the normal is zero,
		/// in which case <see cref="GetNonUnitVector3"/>
		/// and <see cref="GetUnitVector3"/> will return null.
		/// </summary>
		public bool IsZeroed => encoded == ZeroedNormal;

		public override string ToString()
		{
			if (IsZeroed)
				return "-";
			else
				return encoded.ToString();
		}

		/// <summary>
		/// Gets a non-normalised <see cref="Vector3"/> from this object.
		/// If the normal was zeroed then null is returned instead.
		/// </summary>
		public Vector3? GetNonUnitVector3()
		{
			if (IsZeroed)
				return null;

			uint x = (encoded >> 20) & 0b1111111111;
			uint y = (encoded >> 10) & 0b1111111111;
			uint z = encoded & 0b1111111111;

			Vector3 unpacked;
			// Example: field 1022 gives (1022-511)/511 = 1; field 0 gives -1.
			unpacked.X = (x - 511f) * (1 / 511f);
			unpacked.Y = (y - 511f) * (1 / 511f);
			unpacked.Z = (z - 511f) * (1 / 511f);
			return unpacked;
		}
		
		/// <summary>
		/// Gets a normalised <see cref="Vector3"/> from this object.
		/// If the normal was zeroed then null is returned instead.
		/// </summary>
		public Vector3? GetUnitVector3()
		{
			if (IsZeroed)
				return null;
			
			uint x = (encoded >> 20) & 0b1111111111;
			uint y = (encoded >> 10) & 0b1111111111;
			uint z = encoded & 0b1111111111;

			// Components are left unscaled because normalising removes the common 1/511 factor.
			Vector3 vec = new Vector3(x - 511f, y - 511f, z - 511f);
			return vec.Normalized;
		}

		public static ZeroableNormal Zero => new ZeroableNormal(ZeroedNormal);

		private ZeroableNormal(uint encoded)
		{
			this.encoded = encoded;
		}
	}
}
