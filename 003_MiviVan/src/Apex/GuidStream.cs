/*
 * GuidStream produces a reproducible numbered series of version-4-formatted GUIDs from a seed
 * GUID. It seeds xorshift128+ with the seed's bytes and also XORs every output with those bytes.
 * The indexer steps the generator forward, and it replays from the start when an earlier or equal
 * index is asked for, so reading indices in ascending order is cheapest. The IGroup classes expose
 * another group or an array by position, returning references so writes reach the underlying
 * elements.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Apex
{
    /// <summary>
    /// A PRNG based on a Guid.
    /// </summary>
    public class GuidStream
	{
        /// <summary>
        /// Constructor takes a single GUID, and uses that as the seed.
        /// </summary>
        /// <param name="seedGuid"></param>
        public GuidStream(in Guid seedGuid)
        {
            // The seed bytes are kept both for refilling the generator state on restart and as the
            // XOR mask for every output.
            sourceGuidBytes = seedGuid.ToByteArray();
            Restart();
        }
        /// <summary>
        /// The sum wraps modulo 2^64 in the default unchecked context.
        /// </summary>
        private ulong XorShift128Plus()
        {
            ulong x = this.state0;
            ulong y = this.state1;
            this.state0 = y;
            x ^= x << 23; // a
            this.state1 = x ^ y ^ (x >> 17) ^ (y >> 26); // b, c
            return this.state1 + y;
        }
        private void Restart()
        {
            this.state0 = BitConverter.ToUInt64(sourceGuidBytes, 0);
            this.state1 = BitConverter.ToUInt64(sourceGuidBytes, 8);
            // Xorshift128+ stays at zero forever from an all-zero state, so a fixed nonzero
            // pattern replaces it.
            if (this.state0 == 0 && this.state1 == 0)
            {
                this.state0 = 0xAAAAAAAAAAAAAAAA;
                this.state1 = 0xAAAAAAAAAAAAAAAA;
            }
            // The value 0 marks the state as matching index 0, before any draws.
            this.lastGenerated = 0;
        }
        /// <summary>
        /// This advances to the index after the last generated one, so repeated calls walk 1, 2, 3
        /// and so on. Reading index 0 does not move this position.
        /// </summary>
        public Guid Next => this[(lastGenerated + 1)];
        public Guid this[int index]
        {
            get
            {
                if(index == 0) return new Guid(sourceGuidBytes);
                ulong s0 = 0;
                ulong s1 = 0;
                if(index <0) throw new NotSupportedException();
                // Item n comes from draws 2n−1 and 2n, so revisiting index n costs n pairs of
                // draws.
                if (index <= lastGenerated) Restart();
                for (; lastGenerated < index; lastGenerated++)
                {
                    s0 = XorShift128Plus();
                    s1 = XorShift128Plus();
                }
                var s0b = BitConverter.GetBytes(s0);
                var s1b = BitConverter.GetBytes(s1);
                var nGuidBytes = new byte[16];
                for(int i=0;i<8;i++)
                    nGuidBytes[i] = (byte)(s0b[i] ^ sourceGuidBytes[i]);
                for(int i=8;i<16;i++)
                    nGuidBytes[i] = (byte)(s1b[i-8] ^ sourceGuidBytes[i]);
                const byte GuidVersion = 4;
                // In Guid's byte layout, the high nibble of byte 7 holds the version and the top
                // bits of byte 8 hold the variant, so 6 of the 128 bits are fixed.
                nGuidBytes[7] &= 0x0F;
                nGuidBytes[7] |= (byte)(GuidVersion << 4);
                nGuidBytes[8] &= 0x3F;
                const byte IETFVariant = 2;
                nGuidBytes[8] |= IETFVariant << 6;
                return new Guid(nGuidBytes);
            }
        }

        public Guid Guid => new Guid(sourceGuidBytes);

        ulong state0;
        ulong state1;
        byte[] sourceGuidBytes;
        /// <summary>
        /// This is the index that the current generator state has reached.
        /// </summary>
        int lastGenerated;
        // https://en.wikipedia.org/wiki/Xorshift#xorshiftplus
        // xorshift128+
		
    }
    /// <summary>
	/// Behaves as an array (not a matrix)
	/// Basic introspection
	/// </summary>
	public class GroupIndexedByIntArray<T> : IGroup<T>
	{
		public GroupIndexedByIntArray(IGroup<T> group, int[] indices) { this.group = group; this.indices = indices; }
		/// <summary>
		/// Indices may repeat, so several positions can alias one element.
		/// </summary>
		public ref T pos(int i) { return ref group.pos(indices[i]); }
		public int Length => indices.Length;
		IGroup<T> group; 
		int[] indices;
	}
    public class GroupIndexedByUintArray<T> : IGroup<T>
    {
        public GroupIndexedByUintArray(IGroup<T> group, uint[] indices) { this.group = group; this.indices = indices; }
        public ref T pos(int i) { return ref group.pos((int)indices[i]); }
        public int Length => indices.Length;
        IGroup<T> group;
        uint[] indices;
    }

	public class GroupIndexedByList<T> : IGroup<T>
	{
		public GroupIndexedByList(IGroup<T> group, List<int> indices) { this.group = group; this.indices = indices; }
		public ref T pos(int i) { return ref group.pos(indices[i]); }
		public int Length => indices.Count;
		IGroup<T> group; 
		List<int> indices;
	}

	public class ArrayGroup<T> : IGroup<T>
	{
		/// <summary>
		/// The array reference is stored, so writes through pos change the caller's array.
		/// </summary>
		public ArrayGroup(T[] vertsIn) { verts = vertsIn; }
		public ref T pos(int i) { return ref verts[i]; }
		public int Length => verts.Length;
		T[] verts;
	}
}
