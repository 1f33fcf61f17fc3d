/*
 * Builds a binary message in a MemoryStream and sends it through a Unity object. The constructor
 * writes a header, then chained Write calls or + operators append values, and Deliver sends the
 * result. A Neither packet is a blocking question: Deliver records it in unity.currentQuestion,
 * pauses painting and waits in WaitForAnswer for the matching Answer, handling other packets
 * meanwhile. Any other packet type is handed to the thread pool, and Deliver returns null.
 * unity.currentQuestion, Plan.View.suppressPainting and the static size record are shared beyond
 * one instance.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;

namespace Apex
{
    public class WritePacket
    {
        /// <summary>
        /// Holds the header and every appended value; since writes only append, Position doubles as
        /// the message size.
        /// </summary>
        MemoryStream mem;
        PacketCommand command;
        PacketType type;
        /// <summary>
        /// The static initializer copies ReadPacket's flag once, so later changes to either field
        /// don't carry over.
        /// </summary>
        public static bool DebugPackets = ReadPacket.DebugPackets;
        /// <summary>
        /// Largest message size seen by Deliver, shared by every instance.
        /// </summary>
        static int largestPacketEver = 0;
        const int sizeOfGuid = 16;

        public WritePacket(PacketCommand pipeCmd, PacketType type = PacketType.Neither)
        {
            this.type = type;
            mem = new MemoryStream();
            command = pipeCmd;

            // The uint cast makes negative commands wrap to huge values, so they fail this check
            // too; nothing is written before the throw.
            if ((uint)pipeCmd > 169u) throw new Exception($"trying to write a packet with a command of {pipeCmd}");

            Write((uint)command)
                .Write((int)type);

            // A null string is written as length -1, so every header is 12 bytes: command, type,
            // then this marker.
            Write((string)null);
        }

        /// <summary>
        /// Each operator appends to the left operand and returns that same instance, so wp + 1 +
        /// "x" and wp += 1 both extend one packet.
        /// </summary>
        public static WritePacket operator + (WritePacket a, bool b) { return a.Write(b); }
        public static WritePacket operator + (WritePacket a, char b) { return a.Write(b); }
        public static WritePacket operator + (WritePacket a, long b) { return a.Write(b); }
        public static WritePacket operator + (WritePacket a, int b) { return a.Write(b); }
        public static WritePacket operator + (WritePacket a, uint b) { return a.Write(b); }
        public static WritePacket operator + (WritePacket a, byte b) { return a.Write(b); }
        public static WritePacket operator + (WritePacket a, float b) { return a.Write(b); }
        public static WritePacket operator + (WritePacket a, double b) { return a.Write(b); }
        public static WritePacket operator + (WritePacket a, string b) { return a.Write(b); }
        public static WritePacket operator + (WritePacket a, in Guid b) { return a.Write(b); }
        public static WritePacket operator + (WritePacket a, in HashSet<Guid> b) { return a.Write(b); }
        public static WritePacket operator + (WritePacket a, in List<Guid> b) { return a.Write(b); }
        public static WritePacket operator + (WritePacket a, in List<bool> b) { return a.Write(b); }
        public static WritePacket operator + (WritePacket a, in Guid[] b) { return a.Write(b); }
        public static WritePacket operator + (WritePacket a, in int[] b) { return a.Write(b); }
        public static WritePacket operator + (WritePacket a, in double[] b) { return a.Write(b); }
        public static WritePacket operator + (WritePacket a, in Plane b) { return a.Write(b); }
        public static WritePacket operator + (WritePacket a, in WideVector3 b) { return a.Write(b); }
        public static WritePacket operator + (WritePacket a, in Vector3 b) { return a.Write(b); }

        /// <summary>
        /// Primitives use BitConverter's machine byte order; bool takes 1 byte, char 2, int, uint
        /// and float 4, long and double 8.
        /// </summary>
        public WritePacket Write(bool value) { mem.Write(BitConverter.GetBytes(value), 0, 1); return this; }
        public WritePacket Write(char value) { mem.Write(BitConverter.GetBytes(value), 0, 2); return this; }
        public WritePacket Write(long value) { mem.Write(BitConverter.GetBytes(value), 0, 8); return this; }
        public WritePacket Write(int value) { mem.Write(BitConverter.GetBytes(value), 0, 4); return this; }
        public WritePacket Write(uint value) { mem.Write(BitConverter.GetBytes(value), 0, 4); return this; }
        public WritePacket Write(byte value) { mem.WriteByte(value); return this; }
        public WritePacket Write(float value) { mem.Write(BitConverter.GetBytes(value), 0, 4); return this; }
        public WritePacket Write(double value) { mem.Write(BitConverter.GetBytes(value), 0, 8); return this; }
        /// <summary>
        /// Sent as the 8-byte long from ToBinary, which also carries the DateTime's Kind.
        /// </summary>
        public WritePacket Write(DateTime value) { return Write(value.ToBinary()); }
        public WritePacket Write(string s)
        {
            // A -1 prefix marks null, so a reader can tell it apart from any real string, whose
            // prefix is zero or more.
            if (s == null)
            {
                Write(-1);
            }
            else
            {
                // The prefix counts UTF-16 bytes, not characters: "ab" gives 4 bytes and a prefix
                // of 4.
                var bytes = Encoding.Unicode.GetBytes(s);
                Write(bytes.Length);
                mem.Write(bytes, 0, bytes.Length);
            }

            return this;
        }

        /// <summary>
        /// Collections are a 4-byte count followed by the elements; each string element carries its
        /// own prefix, and null elements get -1.
        /// </summary>
        public WritePacket Write(string[] strings)
        {
            var count = strings.Length;
            Write(count);
            for (var i = 0; i < count; i++)
            {
                Write(strings[i]);
            }

            return this;
        }

        /// <summary>
        /// A Guid is written as its 16 raw bytes with no length prefix.
        /// </summary>
        public WritePacket Write(in Guid guid)
        {
            mem.Write(guid.ToByteArray(), 0, sizeOfGuid);
            return this;
        }

        public WritePacket Write(List<string> strings)
        {
            var count = strings.Count;
            Write(count);
            for (var i = 0; i < count; i++)
            {
                Write(strings[i]);
            }

            return this;
        }

        /// <summary>
        /// Layout is 4 + 16·n bytes; three guids take 52 bytes.
        /// </summary>
        public WritePacket Write(List<Guid> guids)
        {
            var count = guids.Count;
            Write(count);
            for (var i = 0; i < count; i++)
            {
                var guid = guids[i];
                Write(guid);
            }

            return this;
        }

        public WritePacket Write(Guid[] guids)
        {
            var count = guids.Length;
            Write(count);
            for (var i = 0; i < count; i++)
            {
                Write(guids[i]);
            }

            return this;
        }

        /// <summary>
        /// Four 8-byte fields (normal x, y, z, then d), 32 bytes with no prefix.
        /// </summary>
        public WritePacket Write(in Plane plane)
        {
            mem.Write(BitConverter.GetBytes(plane.normal.x), 0, 8);
            mem.Write(BitConverter.GetBytes(plane.normal.y), 0, 8);
            mem.Write(BitConverter.GetBytes(plane.normal.z), 0, 8);
            mem.Write(BitConverter.GetBytes(plane.d), 0, 8);

            return this;
        }

        /// <summary>
        /// After the count, each bool takes one byte, so five bools take 9 bytes.
        /// </summary>
        public WritePacket Write(List<bool> bools)
        {
            var count = bools.Count;
            Write(count);
            for (var i = 0; i < count; i++)
            {
                Write(bools[i]);
            }

            return this;
        }

        public WritePacket Write(int[] ints)
        {
            var count = ints.Length;
            Write(count);
            for (var i = 0; i < count; i++)
            {
                Write(ints[i]);
            }

            return this;
        }

        public WritePacket Write(double[] doubles)
        {
            var count = doubles.Length;
            Write(count);
            for (var i = 0; i < count; i++)
            {
                Write(doubles[i]);
            }

            return this;
        }

        /// <summary>
        /// Each float takes 4 bytes after the count.
        /// </summary>
        public WritePacket Write(float[] floats)
        {
            var count = floats.Length;
            Write(count);
            for (var i = 0; i < count; i++)
            {
                Write(floats[i]);
            }

            return this;
        }

        /// <summary>
        /// Reads repeatedly until count bytes have arrived, and throws if the stream ends first.
        /// A caller-supplied buffer must hold at least count bytes.
        /// </summary>
        public WritePacket WriteBytesFromStream(Stream readStream, int count, byte[] buffer = null)
        {
            // A supplied buffer can be reused across calls; only its first count bytes are copied
            // into the packet.
            if(buffer == null)
                buffer = new byte[count];
            var total = 0;
            while (total < count)
            {
                // Stream.Read may return fewer bytes than asked, so the loop asks again for the
                // remainder.
                var read = readStream.Read(buffer, total, count - total);
                if (read <= 0) throw new EndOfStreamException($"stream ended after {total} of {count} bytes");
                total += read;
            }
            // The bytes go in raw with no length prefix, so the reader must already know count.
            mem.Write(buffer, 0, count);
            return this;
        }

        /// <summary>
        /// Elements follow the set's enumeration order, so the reader gets the same guids but
        /// should not rely on their order.
        /// </summary>
        public WritePacket Write(HashSet<Guid> guids)
        {
            var count = guids.Count;
            Write(count);
            foreach (var guid in guids)
            {
                Write(guid);
            }

            return this;
        }

        #region Serializable Packets

        /// <summary>
        /// Count() may enumerate the sequence once before the foreach enumerates it again; each
        /// item then serializes itself.
        /// </summary>
        public WritePacket Write<T>(IEnumerable<T> value) where T : ISerializePacket
        {
            Write(value.Count());
            foreach(var item in value)
                item.Write(this);
            return this;
        }

        /// <summary>
        /// A single serializable value is written inline with no count or presence flag.
        /// </summary>
        public WritePacket Write<T>(in T value) where T : ISerializePacket
        {
            value.Write(this);
            return this;
        }

        /// <summary>
        /// Writes a 1-byte presence flag, then the value only when present, so null costs exactly
        /// one byte.
        /// </summary>
        public WritePacket Write<T>(in T? item) where T: struct, ISerializePacket
        {
            Write(item != null);
            if (item != null)
            {
                item.Value.Write(this);
            }
            return this;
        }
        #endregion

        public ReadPacket Deliver(Unity unity, out Exception ex)
        {
            // The size limit is checked before any shared state is touched, so a rejected message
            // leaves painting and currentQuestion unchanged.
            if (mem.Position > 3000000) throw new Exception($"not comfortable delivering a message of {mem.Position} bytes");
            var messageSizeBytes = (int)mem.Position;
            if(messageSizeBytes >= largestPacketEver)
            {
                largestPacketEver = messageSizeBytes;
            }
            ex = null;
            // Saved so that the finally block restores painting on both paths and when an
            // exception is thrown.
            var wasSuppressPaint = Plan.View.suppressPainting;
            var askedQuestion = false;

            try
            {
                if (type == PacketType.Neither)
                {
                    var question = unity.currentQuestion;
                    // Only one question may be in flight. Because askedQuestion is still false
                    // here, the finally block leaves the outer question in place.
                    if (question != null) throw new Exception($"asking a new question {command} inside an existing one ({question.Value})");
                    unity.currentQuestion = command;
                    askedQuestion = true;
                    // Painting stays suppressed while this thread waits for the answer.
                    Plan.View.suppressPainting = true;
                    unity.DeliverAndDispose(mem, command, type);
                    var answerPacket = WaitForAnswer(unity);
                    return answerPacket;
                }
                else
                {
                    // The lambda captures mem, so the stream must not be reused after Deliver. For
                    // background sends, the finally block leaves currentQuestion untouched.
                    if (!System.Threading.ThreadPool.QueueUserWorkItem((obj) => { unity.DeliverAndDispose(mem, command, type);}))
                        throw new Exception("couldn't queue to threadpool (nonq)");
                }

                // Background sends give the caller no answer packet.
                return null;
            }
            finally
            {
                Plan.View.suppressPainting = wasSuppressPaint;
                // Clears the question even if delivery or waiting throws, so the next question is
                // not refused.
                if (askedQuestion) unity.currentQuestion = null;
            }
        }
        /// <summary>
        /// Polls unity.NextPacket with no timeout until an Answer arrives. Other packets are
        /// processed and checked inline, so incoming traffic is still handled while the caller is
        /// blocked.
        /// </summary>
        ReadPacket WaitForAnswer(Unity unity)
        {
            var sw = Stopwatch.StartNew();
            long lastPrintSecs = 0;

            while (true)
            {
                var packet = unity.NextPacket;
                if (packet != null)
                {
                    if (packet.PacketType == PacketType.Answer)
                    {
                        // An answer to a different command throws; currentQuestion is then cleared
                        // by Deliver's finally block.
                        if (packet.Command != unity.currentQuestion) throw new Exception($"received {packet.Command} answer but expected answer of {unity.currentQuestion}!");
                        unity.currentQuestion = null;
                        return packet;
                    }
                    else
                    {
                        unity.ProcessPacket(packet);
                        packet.CheckDone();
                    }
                }
                else
                {
                    // When nothing is queued, the loop sleeps 1 ms so it does not spin at full
                    // speed.
                    Thread.Sleep(1);
                    var secs = sw.ElapsedMilliseconds;
                    if (secs / 5000 > lastPrintSecs / 5000)
                    {
                        lastPrintSecs = secs;
                    }
                }
            }
        }



        /// <summary>
        /// The byte count includes the 12-byte header, so a packet with no appended values reports
        /// 12 bytes.
        /// </summary>
        public override string ToString()
        {
            return $"WP:{command} {type} {mem.Position} bytes";
        }
    }
}
