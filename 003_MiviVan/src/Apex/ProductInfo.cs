/*
 * Carries one item's identifier, colour override and three display flags, written field by field
 * in the same order Read consumes them.
 */
using System;
using System.Runtime.InteropServices;

namespace Apex
{
    public struct ProductInfo : ISerializePacket
    {
        public Guid Guid;
        public uint OverrideColour;
        public bool Solid;
        public bool Visible;
        public bool Selected;

        public void Read(ReadPacket rp) 
            => rp.Read(out Guid).Read(out OverrideColour).Read(out Solid).Read(out Visible).Read(out Selected);

        /// <summary>
        /// The mask keeps only the low 24 bits, so 0xFF336699 goes out as 0x00336699.
        /// </summary>
        public void Write(WritePacket wp) 
            => wp.Write(Guid).Write(OverrideColour & 0x00FFFFFFu).Write(Solid).Write(Visible).Write(Selected);
    }
}
