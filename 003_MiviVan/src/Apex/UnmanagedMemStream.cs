/*
 * Wraps a fixed-size block of COM task memory, allocated in the constructor and freed on dispose,
 * as a Stream. Read and Write copy between managed arrays and the block at a shared cursor that
 * both advance. Address exposes the native pointer at that cursor, and WriteToOffset fills any
 * offset from another stream without moving it. Seek and SetLength are unsupported, but Position
 * can be set directly.
 */
namespace Apex
{
    using System;
    using System.IO;
    using System.Runtime.InteropServices;

    public class UnmanagedMemStream : Stream
    {
        private IntPtr buffer;
        private long pos, bufferSize;

        /// <summary>
        /// The block start plus the cursor, so this pointer moves after every Read and Write.
        /// </summary>
        public IntPtr Address => new IntPtr(buffer.ToInt64() + pos);
        public override bool CanRead => true;

        public override bool CanSeek => false;

        public override bool CanWrite => true;

        public override long Length => bufferSize;

        public override long Position { get => pos; set => pos = value; }

        public override void Flush()
        {
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            // Clamps the request to the bytes left: size 10, pos 8, count 5 reads 2, and a cursor
            // at or past the end returns 0.
            count = (int)Math.Min(count, Math.Max(0L, bufferSize - pos));
            if (count <= 0)
            {
                return 0;
            }

            Marshal.Copy(new IntPtr(this.buffer.ToInt64() + Position), buffer, offset, count);

            this.pos += count;
            return count;
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        public override void Write(byte[] sourceBuffer, int offset, int count)
        {
            var bix = buffer.ToInt64() + pos;
            Marshal.Copy(sourceBuffer, offset, new IntPtr(bix), count);
           
            pos += count;
        }

        /// <summary>
        /// The offset counts from the block start, not from Position, and Position is left
        /// unchanged.
        /// </summary>
        public void WriteToOffset(long offset, int count, Stream source)
        {
            var sourceBuffer = new byte[count];
            source.Read(sourceBuffer, 0, count);

            var bix = buffer.ToInt64() + offset;
            Marshal.Copy(sourceBuffer, 0, new IntPtr(bix), count);
        }

        public UnmanagedMemStream(long size) : base()
        {
            buffer = Win32.CoTaskMemAlloc(new IntPtr(size));
            pos = 0;
            bufferSize = size;
        }

        protected override void Dispose(bool disposeManaged)
        {
            // Zeroing the pointer after freeing makes a repeated Dispose skip the free.
            if (buffer != IntPtr.Zero)
            {

                Win32.CoTaskMemFree(buffer);
                buffer = IntPtr.Zero;
            }
            base.Dispose(disposeManaged);
        }
    }
}
