/*
 * Keeps a drawing list in step with a native display list reached through dc, and reads and writes
 * it in the quick-load format. Each Place method asks dc to add render records to the target list
 * (pipeInto, which is this list unless another was given), then records each draw request in four
 * parallel arrays: the node current on ddc, the render record index, the parent draw request and
 * the display state. A stack of container draws, kept in step by CatchUpContainment, gives each
 * new draw its parent, and Begin/End bracket a rebuild. Save writes the draws with their stub
 * data, and Load reads them back into IfcStub nodes, rebuilds their hierarchy and lets the native
 * side load the rest. The static helpers use one varint and fixed-width encoding for every field,
 * and split the stream into gzip chunks that are compressed and decompressed in parallel.
 */
using MiviVan;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.IO;
using System.IO.Compression;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Apex
{
    public partial class DisplayList : IWrapper<IntPtr>
    {
        /// <summary>
        /// Native code calls back with this shape for each draw it links to a mesh;
        /// OnNonStaticMeshReference has a matching signature and stdcall order.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void MeshReferenceCallback(int primitive, IntPtr meshPtr, Matrix44 transform);

        /// <summary>
        /// List that actually receives placed render records. The constructor stores this when no
        /// target is given, so a list is piped only when it forwards to another list.
        /// </summary>
        DisplayList pipeInto;
        public DisplayList PipeInto
        {
            get
            {
                return pipeInto;
            }
            private set
            {
                pipeInto = value;
            }
        }
        /// <summary>
        /// True when placements are forwarded to another list; Begin and End then do nothing for
        /// this list, and the target list owns the native records.
        /// </summary>
        public bool Piped
        {
            get
            {
                return pipeInto != this;
            }
        }
        public DisplayState State { get; set; }
        public bool NeedsRebuild { get; set; }
		public List<LateThing> LateRenderThings { get; set; }

        /// <summary>
        /// No binding step is needed before native calls; Begin and End still call it, so any later
        /// binding logic has one place to live.
        /// </summary>
        public override void Use() { }
        /// <summary>
        /// Makes the native list that ptr wraps; a piped list deletes its own native list in the
        /// constructor.
        /// </summary>
        public override IntPtr Create(string name)
        {
            return dc.NewDisplayList(name);
        }
        /// <summary>
        /// Deletes the native list once and zeroes ptr, so a second call, or a call from Dispose
        /// after the constructor already deleted it, does nothing.
        /// </summary>
        public override void DestroyUnmanaged()
        {
            if (ptr != (IntPtr)0)
            {
                dc.DeleteDisplayList(ptr);
                ptr = (IntPtr)0;
            }
        }
        /// <summary>
        /// Managed arrays and the name are let go only on an explicit dispose; the native list is
        /// left to the base class in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ClearArrays();
                name = null;
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Drops every per-draw array, the container stacks and the late things so their nodes can
        /// be collected; after this any Place or lookup call that indexes the arrays fails.
        /// </summary>
        public void ClearArrays()
        {
            pipeInto = null;
            if (meshNode != null)
            {
                meshNode = null;
            }
            iRenderRec = null;
            meshParent = null;
            meshState = null;
            ancestralDrawRequests = null;
            ancestralNodes = null;
            this.LateRenderThings = null;
        }
        public void ClearDDC()
        {
            ddc = null;
        }
        /// <summary>
        /// Version stamped into the first two bytes of every quick-save file, low byte first; it is
        /// StoreUnits, 49, which is also the version written into the grid archive during a save.
        /// </summary>
        public const ushort QuickLoadVersion = (ushort)QLoadVersion.StoreUnits;
        public DDC ddc { get; private set; }
        public string Name => name;
        /// <summary>
        /// A 4x3 matrix is its top three rows of four floats each, 12 × 4 = 48 bytes; the bottom
        /// row is fixed at 0, 0, 0, 1 when read back.
        /// </summary>
        private const int M43ByteCount = 4 * 12;
        /// <summary>
        /// Set only while Load runs so LoadProjectSpecific can record project data on the plan, and
        /// cleared in Load's finally block.
        /// </summary>
        private Plan loadingPlan;
        private bool bulkO2WUpdate;
        /// <summary>
        /// While true, AlterRenderRecO2W passes the flag on to the native call. Setting it back to
        /// false recomputes hierarchic bounds and rebuilds the object-to-world data texture once on
        /// the target list.
        /// </summary>
        public bool BulkO2WUpdate
        {
            get
            {
                return bulkO2WUpdate;
            }
            set
            {
                if (bulkO2WUpdate && !value)
                {
                    dc.CalculateHierarchicBounds(pipeInto.ptr);
                    dc.RebuildO2WDataTexture(pipeInto.ptr);
                }
                bulkO2WUpdate = value;
            }
        }
        /// <summary>
        /// A zero pointer is ignored; the reference is added to this list's own native handle, not
        /// the target's.
        /// </summary>
        public void AddMeshReference(IntPtr meshPtr)
        {
            if (meshPtr != (IntPtr)0)
            {
                dc.AddMeshReference(ptr, meshPtr);
            }
        }
        /// <summary>
        /// Changes the object-to-world matrix of render record iRec on the target list; with
        /// BulkO2WUpdate set, the bounds and texture rebuild happen when the flag is cleared.
        /// </summary>
        public void AlterRenderRecO2W(int iRec, in Matrix44 o2w)
        {
            dc.AlterRenderRecO2W(pipeInto.ptr, iRec, o2w, bulkO2WUpdate);
        }
        /// <summary>
        /// Writes a text listing of the meshy IfcStub draws, sorted by parent GlobalId and then
        /// their own GlobalId, so two dumps can be compared line by line. A parent that is not an
        /// IfcStub sorts as Guid.Empty, that is, first. Each line holds the draw state, parent id
        /// and node text, and the last line holds the count of meshy draws.
        /// </summary>
        public void DumpNodesToFile(string file)
        {
            List<int> sortedIndexes = new List<int>();
            int count = 0;
            for (int i = 0; i < meshNode.Length; i++)
            {
                if (meshNode[i] is IfcStub s && s.MeshyNode)
                {
                    sortedIndexes.Add(i);
                    count++;
                }
            }
            // The sort works on array indexes, so meshState[i] still lines up with its node when
            // the lines are written.
            sortedIndexes.Sort((a, b) =>
            {
                var aS = meshNode[a] as IfcStub;
                var bS = meshNode[b] as IfcStub;
                var pa = aS.Parent is IfcStub ? ((IfcStub)aS.Parent).GlobalId : Guid.Empty;
                var pb = bS.Parent is IfcStub ? ((IfcStub)bS.Parent).GlobalId : Guid.Empty;
                var pc = pa.CompareTo(pb);
                if (pc != 0)
                {
                    return pc;
                }
                return aS.GlobalId.CompareTo(bS.GlobalId);
            });
            var lines = new List<string>();
            lines.Add("DisplayList " + Name);
            foreach (var i in sortedIndexes)
            {
                string name = meshNode[i] == null ? "null" : meshNode[i].ToString();
                var pid = meshNode[i].Parent is IfcStub ? ((IfcStub)meshNode[i].Parent).GlobalId : Guid.Empty;
                lines.Add(string.Format("{0} p: {1} name: {2}", meshState[i], pid, name));
            }
            lines.Add(string.Format("Meshes {0}", count));
            File.WriteAllLines(file, lines.ToArray());
        }

        /// <summary>
        /// The missing-identifier texture and repeat are set up once for each list, on the first
        /// draw with an empty guid.
        /// </summary>
        bool firstMissingID = true;

        /// <summary>
        /// All bits set marks "no render record", "no parent" and a null string. Because
        /// WriteUInt32 adds 1 before encoding, this value wraps to 0 and is stored as the single
        /// byte 0; ReadUInt32 subtracts 1 and restores it.
        /// </summary>
        const uint renderRec_None = uint.MaxValue;

        /// <summary>
        /// Parallel arrays indexed by draw request: render record index, parent draw request
        /// (renderRec_None for top level), drawn node and state. meshDrawCount entries are in use,
        /// and the array length is the capacity.
        /// </summary>
        uint[] iRenderRec;
        uint[] meshParent;
        Node[] meshNode;
        DisplayState[] meshState;
        /// <summary>
        /// Draw requests of the open containers, innermost on top; PlaceRenderable takes the top as
        /// the parent of every new draw. ancestralNodes holds the node of each entry in the same
        /// order, outermost first.
        /// </summary>
        Stack<uint> ancestralDrawRequests = new Stack<uint>();
        List<Node> ancestralNodes = new List<Node>();
        /// <summary>
        /// Number of draw requests in use. Begin resets it, Load sets it from the file, and each
        /// placement adds its parts.
        /// </summary>
        uint meshDrawCount = 0;
        /// <summary>
        /// A piped list deletes its own native list at once and never sizes its arrays, because its
        /// placements go to the target. A list that draws for itself starts with 128 slots, and
        /// EnsureRoomFor grows them later.
        /// </summary>
        public DisplayList(DDC ddc, string name, List<IWrapper<IntPtr>> list, DisplayState state, DisplayList pipeInto = null) : base(ddc.dc, name, list, true)
        {
            this.ddc = ddc;
            State = state;
            this.pipeInto = pipeInto ?? this;
            if(Piped)
            {
                DestroyUnmanaged();
            }
            else
            {
                const uint startSize = 128;
                SizeArrays(startSize, true);
            }
        }
        public override string ToString()
        {
            return "DL: " + Name;
        }

        /// <summary>
        /// Eight bytes in BitConverter's byte order. ReadByte returns -1 at end of stream, and the
        /// cast turns that into 0xFF.
        /// </summary>
        public static long ReadLong(Stream f)
        {
            byte[] bytes = new byte[8];

            for (int i = 0; i < 8; i++)
            {
                bytes[i] = (byte)f.ReadByte();
            }

            return BitConverter.ToInt64(bytes, 0);
        }
        /// <summary>
        /// Reads the 7-bits-per-byte encoding that WriteUInt32 writes, low group first, with the
        /// high bit meaning more bytes follow; at most five bytes are read (shifts 0, 7, 14, 21,
        /// 28). For example, the bytes 0xAD 0x02 give 0x2D + (2 &lt;&lt; 7) = 301, and the offset
        /// makes that 300.
        /// </summary>
        public static uint ReadUInt32(Stream f)
        {
            uint value = 0;

            for (int bytes = 0; bytes < 32; bytes += 7)
            {
                int next = f.ReadByte();
                value |= (uint)((next & 0x7f) << bytes);
                if ((next & 0x80) == 0)
                {
                    break;
                }
            }

            // Offset by 1.  This allows 0 => none to be handled by the unsigned
            // type itself rather than a sentinel value that'll then need to be
            // sign extended to 64 (see renderRec_None).
            value--;
            return value;
        }
        /// <summary>
        /// One buffer shared by every ReadGuid call; the Guid constructor copies the bytes out, so
        /// the returned value does not change when the buffer is reused.
        /// </summary>
        static byte[] tempGuidBytes = new byte[16];
        public static Guid ReadGuid(Stream f)
        {
            f.Read(tempGuidBytes, 0, tempGuidBytes.Length);
            return new Guid(tempGuidBytes);
        }
        /// <summary>
        /// A length of renderRec_None (the stored byte 0) gives null. Any other length is checked
        /// against int.MaxValue and, on a seekable stream, against the bytes left, before the
        /// buffer is allocated.
        /// </summary>
        public static string ReadString(Stream stream)
        {
            uint byteCount = ReadUInt32(stream);
            if (byteCount == renderRec_None)
            {
                return null;
            }
            if (byteCount > int.MaxValue || (stream.CanSeek && byteCount > stream.Length - stream.Position))
            {
                throw new InvalidDataException("String length exceeds remaining data");
            }
            byte[] data = new byte[byteCount];
            stream.Read(data, 0, (int)byteCount);
            return Encoding.UTF8.GetString(data);
        }
        /// <summary>
        /// Null is written as the byte 0, and an empty string as length 0, which is stored as the
        /// byte 1, so ReadString can tell them apart.
        /// </summary>
        public static void WriteString(Stream stream, string s)
        {
            if (s == null)
            {
                WriteUInt32(stream, renderRec_None);
                return;
            }
            byte[] data = Encoding.UTF8.GetBytes(s);
            WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }

        /// <summary>
        /// Eight bytes in BitConverter order, the same order ReadLong reads.
        /// </summary>
        public static void WriteLong(Stream f, long n)
        {
            byte[] bytes = BitConverter.GetBytes(n);

            foreach (var b in bytes)
            {
                f.WriteByte(b);
            }
        }

        /// <summary>
        /// Encodes c + 1 in 7-bit groups, low group first. For example, 300 becomes 301 = 0x12D,
        /// written as 0xAD (low seven bits 0x2D with the continue bit) and then 0x02. uint.MaxValue
        /// wraps to 0 and is written as the single byte 0.
        /// </summary>
        public static void WriteUInt32(Stream f, uint c)
        {
            // Offset values by 1.  This allows 0 => none to be handled by the
            // unsigned type naturally, rather than swapping to a sentinel that's on the end.
            // We don't get that typically with the other types since they all tend
            // to already start at 0 - e.g. enums are zero-based, strings are "".
            c++;

            while (c >= 0x80)
            {
                f.WriteByte((byte)(c | 0x80));
                c >>= 7;
            }

            f.WriteByte((byte)c);
        }

        /// <summary>
        /// The 16 bytes of Guid.ToByteArray, which is the layout ReadGuid's Guid(byte[])
        /// constructor reads.
        /// </summary>
        public static void WriteGuid(Stream f, in Guid id)
        {
            var bytes = id.ToByteArray();
            f.Write(bytes, 0 /*start*/, bytes.Length);
        }

        /// <summary>
        /// X, Y, Z as three 4-byte floats, 12 bytes in all; ReadVector3 reads them back in the same
        /// order because C# evaluates arguments left to right.
        /// </summary>
        public static void WriteVector3(Stream stream, in Vector3 value)
        {
            WriteFloat(stream, value.X);
            WriteFloat(stream, value.Y);
            WriteFloat(stream, value.Z);
        }

        public static Vector3 ReadVector3(Stream stream)
        {
            return new Vector3(ReadFloat(stream), ReadFloat(stream), ReadFloat(stream));
        }


        public static void WriteFloat(Stream stream, float f)
        {
            byte[] w = BitConverter.GetBytes(f);
            stream.Write(w, 0, w.Length);
        }

        public static float ReadFloat(Stream stream)
        {
            byte[] r = new byte[4];
            stream.Read(r, 0, 4);
            return BitConverter.ToSingle(r, 0);
        }

        public static void WriteDouble(Stream stream, double d)
        {
            byte[] w = BitConverter.GetBytes(d);
            stream.Write(w, 0, w.Length);
        }

        public static double ReadDouble(Stream stream)
        {
            byte[] r = new byte[8];
            stream.Read(r, 0, 8);
            return BitConverter.ToDouble(r, 0);
        }

        /// <summary>
        /// A flag byte of 0 means identity and nothing more is read. Any other flag is followed by
        /// 48 bytes holding rows 0 to 2 in M00..M23 order, and the bottom row is set to 0, 0, 0, 1.
        /// </summary>
        public static Matrix44 ReadMatrix43(Stream f)
        {
            if (f.ReadByte() == 0)
            {
                return (Matrix44)Matrix.Identity;
            }

            byte[] bytes = new byte[M43ByteCount];
            f.Read(bytes, 0, M43ByteCount);
            return new Matrix44
            {
                M00 = BitConverter.ToSingle(bytes, 0),
                M01 = BitConverter.ToSingle(bytes, 4),
                M02 = BitConverter.ToSingle(bytes, 8),
                M03 = BitConverter.ToSingle(bytes, 12),
                M10 = BitConverter.ToSingle(bytes, 16),
                M11 = BitConverter.ToSingle(bytes, 20),
                M12 = BitConverter.ToSingle(bytes, 24),
                M13 = BitConverter.ToSingle(bytes, 28),
                M20 = BitConverter.ToSingle(bytes, 32),
                M21 = BitConverter.ToSingle(bytes, 36),
                M22 = BitConverter.ToSingle(bytes, 40),
                M23 = BitConverter.ToSingle(bytes, 44),
                M32 = 0,
                M31 = 0,
                M30 = 0,
                M33 = 1
            };
        }
        /// <summary>
        /// Identity costs one byte; any other matrix costs 49 bytes. A matrix whose bottom row
        /// cannot be dropped (M43Squashable false) throws instead of being stored.
        /// </summary>
        public static void WriteMatrix43(Stream f, Matrix44 matrix)
        {
            if (matrix.IsIdentity)
            {
                f.WriteByte(0);
                return;
            }

            f.WriteByte(1);

            if (!matrix.M43Squashable)
            {
                throw new Exception("Matrix isn't squashable");
            }

            byte[] bytes = new byte[M43ByteCount];
            Array.Copy(BitConverter.GetBytes(matrix.M00), 0, bytes, 0, 4);
            Array.Copy(BitConverter.GetBytes(matrix.M01), 0, bytes, 4, 4);
            Array.Copy(BitConverter.GetBytes(matrix.M02), 0, bytes, 8, 4);
            Array.Copy(BitConverter.GetBytes(matrix.M03), 0, bytes, 12, 4);
            Array.Copy(BitConverter.GetBytes(matrix.M10), 0, bytes, 16, 4);
            Array.Copy(BitConverter.GetBytes(matrix.M11), 0, bytes, 20, 4);
            Array.Copy(BitConverter.GetBytes(matrix.M12), 0, bytes, 24, 4);
            Array.Copy(BitConverter.GetBytes(matrix.M13), 0, bytes, 28, 4);
            Array.Copy(BitConverter.GetBytes(matrix.M20), 0, bytes, 32, 4);
            Array.Copy(BitConverter.GetBytes(matrix.M21), 0, bytes, 36, 4);
            Array.Copy(BitConverter.GetBytes(matrix.M22), 0, bytes, 40, 4);
            Array.Copy(BitConverter.GetBytes(matrix.M23), 0, bytes, 44, 4);

            f.Write(bytes, 0, M43ByteCount);
        }

        private const float root2 = 1.4142135f;
        private const float invRoot2 = 0.70710677f;

        /// <summary>
        /// Reads the draw-record section of a quick-load stream. First the draw count, then for
        /// each draw a TextureUser record, product identity and colour (only for classID other than
        /// -1), project data, render record, parent, extra rotation and take-off stats; then the
        /// apex solar guid and the native part. Fields are gated by header.LoadVersion in the same
        /// order Save writes them. Any exception shows a message and gives false, and stubsRoot is
        /// always taken off the plan again.
        /// </summary>
        internal bool Load(UnmanagedMemStream readStream, Plan.View planView, QuickLoadHeader header, IfcQuickLoad stubsRoot, out Guid apexSolarGuid, DisplayList comparison = null )
        {
            apexSolarGuid = Guid.Empty;
            try
            {
                loadingPlan = planView.Plan;
                meshDrawCount = ReadUInt32(readStream);
                // Every draw record takes at least two bytes (render record and parent), so a
                // count larger than the bytes left can only come from bad data; this also keeps
                // the arrays sized from it bounded.
                if (meshDrawCount > readStream.Length - readStream.Position)
                {
                    meshDrawCount = 0;
                    throw new InvalidDataException("Draw count exceeds remaining data");
                }

                Msg.Log(string.Format("Loading {0} draws, {1}", meshDrawCount, (QLoadVersion)header.LoadVersion));

                var guids = new Guid[meshDrawCount];
                var stats = new IfcPreAndPostStats[meshDrawCount];

                // Versions from ColourOverride (7) on store one packed colour word for each
                // product draw; older files get a default override instead.
                bool explicitColourOverrides = header.LoadVersion >= (int)DisplayList.QLoadVersion.ColourOverride;
                var guidBytes = new byte[16];
                TextureLookupManager.TextureUser[] rep = new TextureLookupManager.TextureUser[meshDrawCount];
                // Contents need not be kept: every slot up to meshDrawCount is filled by the loop
                // below.
                SizeArrays(meshDrawCount, false);
                IfcStub stub;
                IfcStub[] stubsByIndex = new IfcStub[meshDrawCount];
                for (uint meshIndex = 0; meshIndex < meshDrawCount; meshIndex++)
                {
                    meshNode[meshIndex] = null;

                    var rec = TextureLookupManager.TextureUser.Load(readStream);
                    rep[meshIndex] = rec;
                    // classID -1 marks a draw that does not stand for a product. Such a draw has
                    // no guid, ID or colour in the stream, matching SaveStubData, and gets a stub
                    // with Guid.Empty.
                    if (rec.classID != (short)-1)
                    {
                        readStream.Read(guidBytes, 0, 16);
                        guids[meshIndex] = new Guid(guidBytes);

                        stub = new IfcStub(guids[meshIndex]);
                        int idNumber = 0;
                        if (header.LoadVersion >= (int)QLoadVersion.IDs)
                        {
                            idNumber = (int) ReadUInt32(readStream);
                            stub.IDNumber = idNumber;
                        }
                        // A product without a guid, other than a project, is shown as a
                        // missing-identifier stub. rec is rebuilt from the altered stub, so the
                        // class and type assigned after this branch come from it rather than from
                        // the file record.
                        if (guids[meshIndex].Equals(Guid.Empty) && !((ClassID)rec.classID).IsProject())
                        {
                            stub.RepresentedClassID = ClassID.MissingIdentifier;
                            stub.PredefinedType = 0;
                            rec = new TextureLookupManager.TextureUser(stub);
                            if (firstMissingID)
                            {
                                planView.TexAndColourManager.SetTextureFileName(stub, Language.Lookup("Missing") + Language.Lookup("ID"), TextureType.Diffuse);
                                planView.TexAndColourManager.SetTextureRepeat(stub, new Vector2(1, 1), TextureType.Diffuse);

                                firstMissingID = false;
                            }
                        }

                        // The word is ARGB: the low 24 bits are the colour and the top byte is
                        // alpha. For example, 0x80FF0000 gives colour 0xFF0000 and alpha 128, so
                        // the stub is transparent. SaveStubData writes 0x80 for transparent and
                        // 0xFF for opaque.
                        if (explicitColourOverrides)
                        {
                            var argb = ReadUInt32(readStream);
                            stub.SetColourOnlyOverride(argb & 0x00ffffff, ColourUse.GroundDiffuse);
                            var alpha = argb >> 24;
                            bool isTransparent = alpha < 255;
                            stub.SetAlphaOverride(alpha, ColourUse.GroundDiffuse);
                            stub.SetTransparent(isTransparent, null);
                        }
                        else
                        {
                            // Older files carry no colour, so the override gets renderRec_None,
                            // the value with all bits set.
                            stub.SetColourAndAlphaOverride(renderRec_None, ColourUse.GroundDiffuse);
                        }
                    }
                    else
                    {
                        stub = new IfcStub(Guid.Empty);
                    }

                    stub.RepresentedClassID = (ClassID)rec.classID;
                    stub.PredefinedType = rec.subType;

                    // Project stubs carry scale and solar position, read here before the render
                    // record fields.
                    if (((ClassID)rec.classID).IsProject())
                    {
                        LoadProjectSpecific(readStream, header, stub, loadingPlan);
                    }

                    meshNode[meshIndex] = stub;
                    // The parent must be renderRec_None or an earlier-loaded index below the draw
                    // count, because ReconstructStubsHierarchy uses it to index the stub array.
                    iRenderRec[meshIndex] = ReadUInt32(readStream);
                    meshParent[meshIndex] = ReadUInt32(readStream);
                    if (meshParent[meshIndex] != renderRec_None && meshParent[meshIndex] >= meshDrawCount)
                    {
                        throw new InvalidDataException("Parent index out of range");
                    }
                    meshState[meshIndex] = DisplayState.Solid;

                    // Files from ExtraRotation (8) on store a 4x3 extra rotation, possibly as the
                    // one-byte identity flag.
                    Matrix44 extraRot = header.LoadVersion >= (int)QLoadVersion.ExtraRotation /*8*/ ? ReadMatrix43(readStream) : Matrix44.Identity;
                    stub.ExtraRotationTransform = extraRot;
                    stub.LoadTakeOffStats(readStream, header);

                    stubsByIndex[meshIndex] = stub;
                }

                // The stubs are linked into a tree under stubsRoot and put on the plan while the
                // native loader runs, then removed in the finally block.
                ReconstructStubsHierarchy(stubsRoot, stubsByIndex);
                planView.Plan.AddNodes(new IfcQuickLoad[] { stubsRoot });

				if(header.LoadVersion >= (int)QLoadVersion.SaveApexSolarGuid)
				{
					apexSolarGuid = ReadGuid(readStream);
				}

                // The rest of the stream is handed to the native loader, with comparison passed
                // through; its result is Load's result.
                var loaded = ddc.LoadDisplayList(readStream, planView, this, header, comparison);
                return loaded;
            }
            catch (Exception e)
            {
                // Any failure in reading or validation lands here; the user sees a message and the
                // caller gets false.
                MessageBox.Show("aag " + e.Message);
                return false;
            }
            finally
            {
                planView.Plan.RemoveNodes(new IfcQuickLoad[] { stubsRoot });
                loadingPlan = null;
            }
        }

        /// <summary>
        /// Registers the project stub in the plan's ProjectsLookup and reads its scale (from
        /// version 10) and solar position as three doubles (from version 13). A scale of 1 is the
        /// default for older files. With a plan present, the project is added to the clusters, and
        /// the default cluster becomes current if none is.
        /// </summary>
        private static void LoadProjectSpecific(UnmanagedMemStream readStream, QuickLoadHeader header, IfcStub stub, Plan loadingPlan)
        {
            Plan.ProjectData projectData = new Plan.ProjectData { Scale = 1f };
            if (loadingPlan != null)
            {
                loadingPlan.ProjectsLookup[stub] = projectData;
            }

            if (header.LoadVersion >= (int)QLoadVersion.StoreProjectScales /*10*/)
            {
                projectData.Scale = ReadFloat(readStream);
                if(header.LoadVersion >= (int)QLoadVersion.StoreProjectOffsetsButNoParallelDecompress)
                {
                    projectData.SolarPosition = new WideVector3 { X = ReadDouble(readStream), Y = ReadDouble(readStream), Z = ReadDouble(readStream) };
                }
            }

            if (loadingPlan != null)
            {
                loadingPlan.Clusters.AddProject(stub, projectData.SolarPosition, loadingPlan.ProjectsLookup);
                if (loadingPlan.CurrentCluster == null)
                {
                    loadingPlan.CurrentCluster = loadingPlan.Clusters.DefaultCluster;
                }
            }
        }
        /// <summary>
        /// Each IfcStub drawn by this list drops its mention of this list; other node types are
        /// left as they are.
        /// </summary>
        internal void RemoveStubMentions()
        {
            foreach (var n in meshNode)
            {
                if (n is IfcStub s)
                {
                    s.RemoveMention(this);
                }
            }
        }
        /// <summary>
        /// Builds the tree from meshParent. Draw 0 becomes the single direct child of stubsRoot.
        /// Draws from the last down to 1 are grouped under their parent stub, or under stubsRoot
        /// when they have no parent, so each parent gets its children in reverse draw order. For
        /// example, draws 1 and 2 with parent 0 give stubs[0] the children [2, 1]. Each child's
        /// Parent is then set.
        /// </summary>
        private void ReconstructStubsHierarchy(INode stubsRoot, IfcStub[] stubs)
        {
            if (stubsRoot != null)
            {
                if (stubs.Length == 0) //assumes self referencing parent
                {
                    stubsRoot.Nodes = new INode[0];
                    return;
                }

                stubsRoot.Nodes = new[] { stubs[0] };
            }

            // Grouping first lets AddNodes take each parent's children in one call.
            var hierarchy = new Dictionary<Node, List<Node>>();

            for (uint di = meshDrawCount - 1; di > 0; di--)
            {
                Node parent = meshParent[di] == renderRec_None ? stubsRoot as Node : stubs[meshParent[di]];

                if (!hierarchy.TryGetValue(parent, out var nodes))
                {
                    nodes = new List<Node>();
                    hierarchy[parent] = nodes;
                }

                nodes.Add(stubs[di]);
            }

            foreach (var pair in hierarchy)
            {
                pair.Key.AddNodes(pair.Value);

                foreach (var node in pair.Value)
                {
                    node.Parent = pair.Key;
                }
            }
        }

        /// <summary>
        /// Writes the draw count, then for each draw its stub data, render record, parent, extra
        /// rotation as a 4x3 matrix and stats, then the apex solar guid, and then hands the stream
        /// to the native saver. The order must match Load field for field, since Load reads them
        /// without tags.
        /// </summary>
        public bool Save(RenderContext context, FileStream f, IfcFileProducts slowLoadRoot, IIfcProductRoot hierarchicQuantitiesRoot)
        {
            WriteUInt32(f, meshDrawCount);

            for (var i = 0u; i < meshDrawCount; i++)
            {
                Node node = meshNode[i];
                IIfcGlobalID globalID = node as IIfcGlobalID;
                SaveStubData(f, node);

                WriteUInt32(f, iRenderRec[i]);
                WriteUInt32(f, meshParent[i]);
                // The extra rotation comes from the node's stats for this context; Narrow turns it
                // into the single-precision matrix WriteMatrix43 stores.
                Matrix44 extraMtx = IfcPreAndPostStats.GetExtraRotation(context, node as IHasStats).Narrow;
                WriteMatrix43(f, extraMtx);
                bool needsDummyStats = true;
                if (globalID != null)
                {
                    // Whether the target list has a mesh for this render record decides which
                    // product GuidToProduct looks for under the same guid.
                    var meshiness = dc.MeshFor(pipeInto.ptr, iRenderRec[i]) != (IntPtr)0 ? Meshness.Yes : Meshness.No;
                    var ifcProduct = hierarchicQuantitiesRoot?.GuidToProduct(globalID.GlobalId, meshiness);
                    var hasStatsSomewhere = ifcProduct as IHasStats;
                    if(hasStatsSomewhere?.Stats.AnyStats ?? false)
                    {
                        //if the IfcProduct by that name doesn't have stats it won't save them, and then we'd be left without the mandatory
                        //dud hasStats
                        hasStatsSomewhere.Stats.Save(f);
                        needsDummyStats = false;                        
                    }
                }
                // Load always reads a stats block for each draw, so an empty IfcPreAndPostStats is
                // written whenever no product with stats was found.
                if(needsDummyStats)
                {
                    IfcPreAndPostStats dud = new IfcPreAndPostStats();
                    dud.Save(f);
                }

            }
            // Always written, as Guid.Empty when there is no root or lookup; current files are
            // past SaveApexSolarGuid, so Load reads it back.
            var apexSolarGuid = slowLoadRoot?.ProductLookup?.ChooseApexSolarGuid() ?? Guid.Empty;
            WriteGuid(f, apexSolarGuid);

            return ddc.SaveDisplayList(f, this);
        }
        /// <summary>
        /// Writes the TextureUser record and, unless classID is -1, the guid (16 bytes), the ID
        /// number and the ARGB colour word. For example, an opaque override of 0x123456 is stored
        /// as 0xFF123456. Nodes that are not IIfcColoured give 0xFFFFFF as the colour. Project
        /// nodes then add scale and solar position, 28 bytes, and a project with no ProjectsLookup
        /// entry throws.
        /// </summary>
        private static void SaveStubData(FileStream f, Node node)
        {
            TextureLookupManager.TextureUser rep = new TextureLookupManager.TextureUser(node);
            rep.Save(f);

            if (rep.classID != -1)
            {
                var guid = (node as IIfcGlobalID)?.GlobalId ?? Guid.Empty;
                f.Write(guid.ToByteArray(), 0 /*start*/, 16);
                WriteUInt32(f, (uint)(((node as IfcNode)?.IDNumber) ?? 0)); 
                var isTransparent = (node as IIfcHideable)?.IsTransparent ?? false;
                uint colour = (node as IIfcColoured)?.GetColourAndAlphaOverride(ColourUse.GroundDiffuse) ?? uint.MaxValue;
                colour &= 0x00ffffff;
                colour |= isTransparent ? 0x80000000 : 0xff000000;
                WriteUInt32(f, colour);
            }

            // A node counts as a project either by type or, for stubs, by RepresentsProject, so
            // stubs loaded from an earlier quick-load write their project data again.
            bool isProjectNode = node is IIfcProject;
            if(!isProjectNode)
            {
                if ((node as IfcStub)?.RepresentsProject ?? false)
                {
                    isProjectNode = true;
                }
            }

            if (isProjectNode)
            {
                if (!node.Plan.ProjectsLookup.TryGetValue(node, out var projectData))
                {
                    throw new Exception("no scale stored for " + node);
                } 
                WriteFloat(f, projectData.Scale);
                WriteDouble(f, projectData.SolarPosition.X);
                WriteDouble(f, projectData.SolarPosition.Y);
                WriteDouble(f, projectData.SolarPosition.Z);
            }
        }

        /// <summary>
        /// Matches MeshReferenceCallback, so native code can report each mesh it links to a draw.
        /// </summary>
        public void OnNonStaticMeshReference(int primitive, IntPtr meshPtr, Matrix44 transform)
        {
            LinkStubToMesh(primitive, meshPtr, transform);
        }

        /// <summary>
        /// Gives the product that the primitive draws the mesh and placement that the loaded
        /// display list holds for it; that placement is also its pristine one (its model box).
        /// </summary>
        private void LinkStubToMesh(int primitive, IntPtr meshPtr, Matrix44 transform)
        {
            if (GetNodeFromMeshIndex((uint)primitive) is IfcStub stub)
            {
                stub.MeshPtr = meshPtr;
                stub.ObjectToWorldTransform = transform;
                // Runs after the new transform is assigned, so the object-to-model placement is
                // worked out from the placement just given.
                stub.DeriveO2MFromCurrentPosition();
            }
        }

        /// <summary>
        /// Reads a decompressed quick-load stream in section order: units (from version 49; older
        /// files get 1 for length, area and volume, and 2π/360 ≈ 0.01745 radians per angle unit),
        /// named quantities (from 16), material mappings, late things and then the draw list. The
        /// stream is closed on every path. On failure quickLoadDisplayList is null, but the partly
        /// filled root is still returned.
        /// </summary>
        internal static IfcQuickLoad LoadFromQuickLoad(UnmanagedMemStream readStream, DDC ddc, DisplayList comparison, QuickLoadHeader header, Plan.View planView, 
            bool merge, out DisplayList quickLoadDisplayList, out List<LateThing> lateInfo)
        {
            var root = new IfcQuickLoad();
            root.RootSchema = header.Schema;
            root.Version = header.LoadVersion;
            DisplayList loaded = null;
            List<LateThing> loadedLateThings = null;
            try
            {
                var now = DateTime.Now;
                // The list that receives the loaded draws; it is a fresh list, not this one.
                loaded = ddc.NewDisplayList("LoadFromQuickload");
                Cursor.Current = Cursors.WaitCursor;
                if (header.LoadVersion >= (int)QLoadVersion.StoreUnits)
                {
                    root.LengthUnitInMetres = ReadDouble(readStream);
                    root.AreaUnitInM2 = ReadDouble(readStream);
                    root.VolumeUnitInM3 = ReadDouble(readStream);
                    root.AngleUnitInRadians = ReadDouble(readStream);
                }
                else
                {
                    root.LengthUnitInMetres = 1;
                    root.AreaUnitInM2 = 1;
                    root.VolumeUnitInM3 = 1;
                    root.AngleUnitInRadians = (1.0/360) * (2 * Math.PI);
                }
                bool ok = true;
                if (header.LoadVersion >= (int)QLoadVersion.GeometricStats2)
                {
                    root.NamedQuantities = new IfcPreAndPostStats.NamedQuantityDefinitions();
                    root.NamedQuantities.Serialize(true, readStream);
                }
                // Each step runs only while ok holds, so a failed material mapping stops the read
                // before the draw section.
                if (ok)
                {
                    ok &= planView.TexAndColourManager.LoadMaterialMappings(readStream, merge);
                }


                if (ok)
                {
                    // The late things are attached to the loaded list; the stream must be past
                    // them before Load reads the draw count.
                    var lt = ReadLateThings(readStream, header);
                    loaded.LateRenderThings = lt;
                }
                
                if (ok)
                {
                    ok &= loaded.Load(readStream, planView, header, root, out var apexSolarGuid, comparison);
                }
                
                readStream.Close();

                // A false from Load (which has already shown its own message) becomes an
                // exception, so the catch block below clears loaded and reports the failure.
                if (!ok)
                {
                    throw new Exception("Failed to process quickload file");
                }

                Msg.Log("decompressed c# qLoad took " + (DateTime.Now - now).TotalMilliseconds + " milliseconds");
            }
            catch (Exception e)
            {
                Msg.Log(string.Format("problem, {0}", e));
                e.Ignore();
                try { readStream.Close(); } catch { } 
                
                Cursor.Current = Cursors.Default;
                loaded = null;
                ddc.dc.ConsoleWriteLine("Load failed " + e.Message);
                MessageBox.Show(e.Message, Language.Lookup("LoadFailed"));
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            
            lateInfo = loadedLateThings;
            quickLoadDisplayList = loaded;
            return root;
        }

		/// <summary>
		/// Files before SaveGrids have no section and give an empty list. Otherwise a byte count,
		/// an archive version and then the objects follow, read until the byte count is used up.
		/// Files before SaveLates hold only LateGrid objects; later ones name their type in the
		/// archive. The count covers the archive version header, which is why its bytes are
		/// subtracted first.
		/// </summary>
		private static List<LateThing> ReadLateThings(UnmanagedMemStream readStream, QuickLoadHeader header)
		{
            var lt = new List<LateThing>();
            if (header.LoadVersion < (int)QLoadVersion.SaveGrids)
            {
                return lt;
            }

			long bytesLeft = ReadUInt32(readStream);
			long before = readStream.Position;
			
			var arch = new Archive(readStream, false);
			arch.SerializeCount(ref arch.Version);

			bytesLeft -= (readStream.Position - before);
            while (bytesLeft > 0)
            {
                before = readStream.Position;
                LateThing t = null;
                if(header.LoadVersion < (int)QLoadVersion.SaveLates)
                {
                    t = new LateGrid();
                    t.Serialize(arch);
                }
                else
                {
                    arch.ReadLate(ref t);
                }
                lt.Add(t);

                bytesLeft -= (readStream.Position - before);
            }

            return lt;
		}
		
        /// <summary>
        /// Forces the extension to match the format, makes the folder, and exports the target list
        /// of every shown root: solid and transparent lists for O2C, solid lists only for STL. A
        /// failure deletes the partly written file and reports through the console; the optional
        /// message box reports either outcome.
        /// </summary>
        internal static bool SaveCurrentViewAs(ViewPort3D portal, string fileName, DDC ddc, ExportFormat format, bool showFeedbackMessage)
        {
            var result = false;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                fileName = Path.ChangeExtension(fileName, format == ExportFormat.O2C ? ".o2c" : ".stl");
                var dir = Path.GetDirectoryName(fileName);
                if (dir != null && dir != "")
                {
                    Directory.CreateDirectory(dir);
                }

                var roots = portal.Plan.ShownRoots;
                // pipeInto is taken so that piped lists export the list that actually holds their
                // records.
                var solidDLists = roots.Select(rr => rr.SolidDisplayList.pipeInto.ptr).ToArray();
                switch (format)
                {
                    case ExportFormat.O2C:
                        var transpDLists = roots.Select(rr => rr.TransparentDisplayList.pipeInto.ptr).ToArray();
                        result = ddc.dc.SaveDisplayListAsO2C(fileName, solidDLists, solidDLists.Length, transpDLists, transpDLists.Length);
                        break;

                    case ExportFormat.STL:
                        result = ddc.dc.SaveDisplayListAsSTL(fileName, solidDLists, solidDLists.Length);
                        break;
                }
            }
            catch (Exception ex)
            {
                try { File.Delete(fileName); } catch {}
                ddc.dc.ConsoleWriteLine(ex.Message);
            }

            Cursor.Current = Cursors.Default;

            if (showFeedbackMessage)
            {
                if (result)
                {
                    MessageBox.Show(string.Format(Language.Lookup("XSavedSuccessfully"), fileName));
                }
                else
                {
                    MessageBox.Show(string.Format(Language.Lookup("FailedToWriteX"), fileName));
                }
            }

            return result;
        }

        /// <summary>
        /// Saves to a named file; the overload below does the work.
        /// </summary>
        internal static bool SaveAsQuickSave(ViewPort3D portal, IIfcProductRoot renderRoot, string fileName, DDC ddc)
        {
            return SaveAsQuickSave(portal, renderRoot, fileName, null, ddc);
        }
        /// <summary>
        /// Writes an uncompressed temporary file and then compresses it, with a header, into
        /// fileNameOut or, when that is null, into streamOut. The temporary file holds units (four
        /// doubles), named quantities, material mappings, the grid archive (length-prefixed) and
        /// the draw list, the same order LoadFromQuickLoad reads. Display lists are created for the
        /// save and shut down again even if a step fails.
        /// </summary>
        internal static bool SaveAsQuickSave(ViewPort3D portal, IIfcProductRoot renderRoot, string fileNameOut, Stream streamOut, DDC ddc)
        {
            var fileNamePreCompression = Path.GetTempFileName();
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                var result = false;

                using (var f = File.Create(fileNamePreCompression))
                {
                    if (f.SafeFileHandle.IsInvalid)
                    {
                        return ErrorStack.Push("Invalid safe file handle");
                    }
                    using (var saveDList = ddc.NewDisplayList("Save"))
                    {
                        using (var saveGridOut = new MemoryStream())
                        {
                            // QuickSaving marks this rebuild as a save, and GridSerialization
                            // collects the grid objects that RebuildContents writes into
                            // saveGridOut.
                            var context = new RenderContext(ddc, portal.PlanView) { QuickSaving = true };
                            context.GridSerialization = new Archive(saveGridOut, true);
                            // Matches QuickLoadVersion (StoreUnits, 49); ReadLateThings reads this
                            // version back as the first item of the grid section.
                            context.GridSerialization.Version = 49;
                            context.GridSerialization.SerializeCount(ref context.GridSerialization.Version);

                            var saveSlowLoadRoot = renderRoot as IfcFileProducts;
                            try
                            {
                                // Ensure display lists for quicksave
                                saveSlowLoadRoot?.EnsureDisplayListsCreated(ddc);

                                // Rebuild display contents into quicksave display list
                                portal.RebuildContents(context, renderRoot, null, null, saveDList, false);


                                WriteDouble(f, context.LengthUnitInMetres); //every genuine quickload grid will have this, and if on of them is bigger than the version 49 increment, then all of them are

                                WriteDouble(f, context.AreaUnitInM2);
                                WriteDouble(f, context.VolumeUnitInM3);
                                WriteDouble(f, context.AngleUnitInRadians);

                                // Container translations and scales are removed from the save list
                                // before its draws are written.
                                ddc.dc.NixContainerTranslationsAndScales(saveDList.ptr);

                                var loaded = renderRoot as IfcQuickLoad;

                                // Load reads a named-quantities block whenever the version is at
                                // least GeometricStats2, so an empty set is written if the root
                                // has none.
                                if(renderRoot.NamedQuantities == null)
                                {
                                    renderRoot.NamedQuantities = new IfcPreAndPostStats.NamedQuantityDefinitions();
                                }
                                renderRoot.NamedQuantities.Serialize(false, f);

                                result = portal.PlanView.TexAndColourManager.SaveMaterialMappings(f);
                                if (!result)
                                {
                                    return ErrorStack.Push("Couldn't save material mappings");
                                }
                                else if (!CopyGridStreamToFileStream(saveGridOut, f))
                                {
                                    return false;
                                }
                                // Cleared once the grid bytes are copied, so the draw-list save
                                // does not add to an archive that is already written.
                                context.GridSerialization = null;
                                    
                                result = saveDList.Save(context, f, saveSlowLoadRoot, renderRoot);

                                if (!result)
                                {
                                    return ErrorStack.Push("Couldn't save quicksave list");
                                }
                            }
                            finally
                            {
                                saveSlowLoadRoot?.ShutDownDisplayLists(ddc);
                            }

                            saveDList.DisposeUnmanaged();
                        }
                    }
                }

                // The temporary file is compressed only after every section succeeded and the
                // using blocks have closed it.
                if (result)
                {
                    var schema = renderRoot.RootSchema;
                    if (fileNameOut == null)
                    {
                        CompressToStreamWithHeader(fileNamePreCompression, streamOut, schema);
                    }
                    else
                    {
                        CompressFileWithHeader(fileNamePreCompression, fileNameOut, schema);
                    }
                }

                File.Delete(fileNamePreCompression);
                return result;
            }
            catch (Exception e)
            {
                if (fileNameOut != null)
                {
                    try { File.Delete(fileNameOut); } catch { }
                }
                try { File.Delete(fileNamePreCompression); } catch { }    
                
                Cursor.Current = Cursors.Default;
                MessageBox.Show(e.Message, Language.Lookup("SaveFailed"));
                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Writes the grid archive length as a varint and then the bytes. GetBuffer gives the
        /// backing array, which can be longer than the data, so only Length bytes are copied.
        /// </summary>
        private static bool CopyGridStreamToFileStream(MemoryStream saveGridOut, FileStream fileWriteStream)
        {
            try
            {
                var buffer = saveGridOut.GetBuffer();
                var length = (uint)saveGridOut.Length;
                WriteUInt32(fileWriteStream, length);
                fileWriteStream.Write(buffer, 0, (int)length);
                return true;
            }
            catch
            {
                return ErrorStack.Push("Couldn't save gridStream");
            }
        }

        /// <summary>
        /// A quick-load root holding one stub for each draw of this list (class, type, guid and ID
        /// number of the drawn product), in the list's parent hierarchy, as a quick load would
        /// read them back.
        /// </summary>
        internal IfcQuickLoad DListToQuickLoad(IfcFileSchema.gs schema, RenderContext context)
        {
            var root = new IfcQuickLoad
            {
                RootSchema = schema,
                LengthUnitInMetres = context.LengthUnitInMetres,
                AreaUnitInM2 = context.AreaUnitInM2,
                VolumeUnitInM3 = context.VolumeUnitInM3,
                AngleUnitInRadians = context.AngleUnitInRadians
            };
            // One stub for each used draw, in draw order, so ReconstructStubsHierarchy can use
            // meshParent to index them directly.
            var stubs = new IfcStub[meshDrawCount];
            for (var i = 0u; i < meshDrawCount; i++)
            {
                var node = meshNode[i];
                var rep = new TextureLookupManager.TextureUser(node);
                stubs[i] = new IfcStub((node as IIfcGlobalID)?.GlobalId ?? Guid.Empty)
                {
                    RepresentedClassID = (ClassID)rep.classID,
                    PredefinedType = rep.subType,
                    IDNumber = (node as IfcNode)?.IDNumber ?? 0
                };
            }
            ReconstructStubsHierarchy(root, stubs);
            return root;
        }

        /// <summary>
        /// Turns the save list into a quick-load tree and fills in its stats. Bounding boxes (when
        /// the options ask for them) and silhouette stats are worked out for the top-level nodes.
        /// Then every descendant stub gets its relative position (when bounding boxes are on), and
        /// post stats are recomputed only for stubs that are not meshy, have a nonempty guid and
        /// have at least two child stubs that are not negative space.
        /// </summary>
        private static IfcQuickLoad GenerateHierarchicQuantities(DisplayList saveDList, RenderContext context, IIfcProductRoot productRoot, Plan.View planView)
        {
            var options = StatsOptions.For(ClassID.Node);

            var quantities = saveDList.DListToQuickLoad(productRoot.RootSchema, context);
            // The guid lookup is built before any stats are worked out, so the stats code can find
            // products by guid.
            quantities.BuildGuidLookup();

            if (options.GenerateBoundingBoxStats)
            {
                var stp =options.Time(StatsArea.BoundingBox, true);
                foreach(var n in quantities.Nodes)
                {
                    (n as IfcStub)?.GetModelBoundingBox(context.DDC.dc);
                }
                stp.Stop();
            }

            foreach(var n in quantities.Nodes)
            {
                var s = (IfcStub)n;
                s?.GenerateHorizontalSilhouetteStatsForAggregates(context, IfcStub.Calculate.IfMissing);
                s?.GenerateComplicatedForwardSilhouetteStatsForAggregates(context, IfcStub.Calculate.IfMissing);
            }

            foreach (IfcStub stub in quantities.Descendants)
            {
                if (stub != null)
                {
                    if (options.GenerateBoundingBoxStats)
                    {
                        stub.CalculateRelativePos(context.DDC.dc);
                    }

                    // Together with the inner test, a meshy node never gets here: only non-meshy
                    // stubs with two or more child stubs that are not negative space are
                    // recomputed.
                    if (stub.Nodes.OfType<IfcStub>().Where(s=>!s.IsNegativeSpace).Count() >= 2 || stub.MeshyNode)//dont bother with nonmulti nodes or meshyNodes
                    {
                        if(!stub.MeshyNode && stub.GlobalId != Guid.Empty)//meshy nodes are quick enough, and don't need extra stats, skipping their size saves a lot of file size
                        {
                            var opts = StatsOptions.For(stub.StatsID);
                            stub.RecalcPostStats(context, opts, IfcStub.Calculate.No);
                        }
                    }
                }
            }
            saveDList.dc.ConsoleWriteLine("GenerateHierarchicQuantities done");
            return quantities;
        }

        /// <summary>
        /// Creates or overwrites compressAs and writes the header and compressed chunks into it.
        /// </summary>
        private static void CompressFileWithHeader(string uncompressedFile, string compressAs, IfcFileSchema.gs schema)
        {
            using (var to = new FileStream(compressAs, FileMode.Create, FileAccess.Write))
            {
                CompressToStreamWithHeader(uncompressedFile, to, schema);
            }
        }
        /// <summary>
        /// The header is the version as two bytes, low first, one schema byte, a varint 0 (stored
        /// as the byte 1) and then the size as an 8-byte long. QuickLoadHeader reads a 0 there as
        /// "the full size follows as a long", so sizes beyond the uint range still fit. The chunked
        /// gzip data follows.
        /// </summary>
        private static void CompressToStreamWithHeader(string uncompressedFile, Stream writeStream, IfcFileSchema.gs schema)
        {
            long uncompressedBytes;
            using (var readStream = IFCHandler.ReadFileStream(uncompressedFile))
            {
                var header = new[] { (byte)(QuickLoadVersion & 0xff), (byte)(QuickLoadVersion >> 8) };
                writeStream.Write(header, 0, header.Length);
                writeStream.Write(new byte[] { (byte)schema }, 0, 1);
                uncompressedBytes = readStream.Length;
                WriteUInt32(writeStream, 0);
                DisplayList.WriteLong(writeStream, uncompressedBytes);
                DisplayList.CompressStreamToStream(readStream, writeStream, uncompressedBytes);
            }
        }

        /// <summary>
        /// When a planView.Unity peer exists (one is launched if missing), the rest of the stream
        /// is sent to it first and the position is put back so the same bytes can be read here.
        /// With JustUnity nothing is loaded locally. Otherwise the header is read, the body is
        /// decompressed into unmanaged memory of the stated size and rewound, and LoadFromQuickLoad
        /// reads it.
        /// </summary>
        public static IfcQuickLoad DecompressFile(Stream readStream, DDC ddc, DisplayList comparison, Plan.View planView, bool merge, string cloudProjectID, out DisplayList loaded,string comesFromFile = null)
        {
            if (planView.Unity == null)
            {
                planView.LaunchEmptyUnity();
            }

            if (planView.Unity != null)
            {
                var before = readStream.Position;
                SendQbimToUnity(readStream, planView, cloudProjectID, merge, comesFromFile);
                readStream.Position = before;
            }

            if (planView.JustUnity)
            {
                loaded = null;
                return null;
            }

            var header = new QuickLoadHeader(readStream);

            using (var decompressed = new UnmanagedMemStream(header.UncompressedSize))
            {
                DecompressStreamToStream(readStream, decompressed, header);
                decompressed.Position = 0;
				return LoadFromQuickLoad(decompressed, ddc, comparison, header, planView, merge, out loaded, out var l);
			}
        }

        /// <summary>
        /// Sends the bytes from the current position: first a size packet with the length, chunk
        /// size, project id, merge flag and source file, then the data in 1 MiB chunk packets.
        /// Every chunk but the last is sent as an Answer and the last as None. For example, 2.5 MiB
        /// goes as 1, 1 and 0.5 MiB. The reply to the last packet is processed once all is drained.
        /// </summary>
        private static void SendQbimToUnity(Stream readStream, Plan.View planView, string cloudProjectID, bool merge, string comesFromFile = null)
        {
            planView.Unity.Drain();
            int length = (int)(readStream.Length - readStream.Position);
            int chunkSize = 1024 * 1024;
            byte[] data = new byte[chunkSize];
            Msg.Log(String.Format("about to send qbim size of {0} to unity", length));
            new WritePacket(PacketCommand.SendQbimSize, PacketType.Question).Write(length).Write(chunkSize).Write(cloudProjectID).Write(merge).Write(comesFromFile).Deliver(planView.Unity, out Exception problem);
            ReadPacket readCallback = null;
            while (length > 0)
            {
                int amount = Math.Min(length, chunkSize);
                length -= amount;
                PacketType t = length == 0 ? PacketType.None : PacketType.Answer;
                readCallback = new WritePacket(PacketCommand.SendQbimChunk, t).WriteBytesFromStream(readStream, amount, data).Deliver(planView.Unity, out problem);
                planView.Unity.Drain();
            }
            planView.Unity.Drain();
            Msg.Log("qbim sent and received");
            planView.Unity.ProcessPacket(readCallback);
        }

        /// <summary>
        /// Versions before ParallelDecompress, and version 13 itself, hold one gzip stream copied
        /// straight through. Later files hold a chunk size, one varint compressed size for each
        /// chunk and then the chunks. These are checked against the bytes left, read in order, and
        /// inflated in parallel, each into its own offset of writeStream.
        /// </summary>
        internal static bool DecompressStreamToStream(Stream readStream, UnmanagedMemStream writeStream, QuickLoadHeader header)
        {
            var decompstop = Stopwatch.StartNew();
            if (header.LoadVersion < (int)QLoadVersion.ParallelDecompress || header.LoadVersion == (int)QLoadVersion.StoreProjectOffsetsButNoParallelDecompress)
            {
                using (var zipStream = new GZipStream(readStream, CompressionMode.Decompress))
                {
                    zipStream.CopyTo(writeStream);
                }
                Msg.Log("decompression took " + (0.001 * decompstop.ElapsedMilliseconds) + " secs. " + header.UncompressedSize + " bytes");
            }
            else
            {
                // The chunk size comes from the file, and this local hides the class constant of
                // the same name.
                var decompressionChunkSize = ReadUInt32(readStream);
                if (decompressionChunkSize == 0 || decompressionChunkSize > int.MaxValue || header.UncompressedSize < 0)
                {
                    throw new InvalidDataException("Invalid decompression chunk size");
                }
                // Rounds up. For example, 5 MiB uncompressed in 2 MiB chunks gives (5 + 2 - 1) / 2
                // = 3 chunks.
                long chunkCount = (header.UncompressedSize + (long)decompressionChunkSize - 1) / (long)decompressionChunkSize;
                // Each compressed size takes at least one byte, so more chunks than bytes left can
                // only come from bad data.
                if (chunkCount > int.MaxValue || (readStream.CanSeek && chunkCount > readStream.Length - readStream.Position))
                {
                    throw new InvalidDataException("Invalid decompression chunk count");
                }
                var decompressionChunks = (int)chunkCount;
                var compressedChunks = new MemoryStream[decompressionChunks];
                long totalBytes = 0;
                uint[] compressedSizes = new uint[decompressionChunks];
                for (int i = 0; i < decompressionChunks; i++)
                {
                    compressedSizes[i] = ReadUInt32(readStream);
                    if (compressedSizes[i] > int.MaxValue)
                    {
                        throw new InvalidDataException("Invalid compressed chunk size");
                    }
                    totalBytes += compressedSizes[i];
                }
                if (readStream.CanSeek && totalBytes > readStream.Length - readStream.Position)
                {
                    throw new InvalidDataException("Compressed chunks exceed remaining data");
                }
                long bytesLeft = totalBytes;
                int c = 0;
                // The chunks lie back to back in the same order as their sizes, so reading them in
                // sequence fills compressedChunks by index.
                while (bytesLeft > 0)
                {
                    int toread = (int)compressedSizes[c];
                    byte[] data = new byte[toread];
                    readStream.Read(data, 0, toread);
                    compressedChunks[c] = new MemoryStream(data, 0, toread);
                    bytesLeft -= toread;
                    c++;
                }

                {
                    Parallel.For(0, decompressionChunks, i =>
                    {
                        using (var zipStream = new GZipStream(compressedChunks[i], CompressionMode.Decompress))
                        {
                            // Chunk i starts at i × chunk size, and the last chunk gets only what
                            // is left. In the 5 MiB example, chunk 2 starts at 4 MiB and inflates
                            // min(1 MiB, 2 MiB) = 1 MiB.
                            var start = i * decompressionChunkSize;
                            var toread = (int)Math.Min(header.UncompressedSize - start, decompressionChunkSize);
                            writeStream.WriteToOffset(start, toread, zipStream);
                            compressedChunks[i].Close();
                        }
                    });
                }

                Msg.Log("decompression took " + (0.001 * decompstop.ElapsedMilliseconds) + " secs. " + header.UncompressedSize + " bytes, " + ((int)totalBytes * 100.0 / header.UncompressedSize).ToString("0.00") + "%");
            }
            return true;
        }

        /// <summary>
        /// Uncompressed bytes per compressed chunk, written at the head of the chunk data by
        /// CompressStreamToStream.
        /// </summary>
        private const int decompressionChunkSize = 1024 * 1024 * 2;
        /// <summary>
        /// Writes the chunk size, then the compressed size of each chunk, then the chunks, the
        /// layout the parallel branch of DecompressStreamToStream reads. Reading the input and
        /// taking a chunk number happen together under the lock, so chunk k always holds the k-th
        /// slice even though compression runs in parallel. Sizes can only be written after every
        /// task finishes, which is why the chunks are kept in memory first.
        /// </summary>
        private static bool CompressStreamToStream(Stream readStream, Stream writeStream, long uncompressedBytes)
        {
            WriteUInt32(writeStream, decompressionChunkSize);
            var divisions = (int)((uncompressedBytes + decompressionChunkSize - 1) / decompressionChunkSize);
            var splitSize = new int[divisions];
            var compressedStreams = new MemoryStream[divisions];
            long uncompressedBytesLeft = uncompressedBytes;
            int splitsDone = 0;
            Parallel.For(0, divisions, i =>
            {
                int split;
                long toUncompress;
                byte[] chunk;
                lock (readStream)
                {
                    split = Interlocked.Increment(ref splitsDone) - 1;
                    toUncompress = Math.Min(uncompressedBytesLeft, decompressionChunkSize);
                    chunk = new byte[toUncompress];
                    readStream.Read(chunk, 0, (int)toUncompress);
                    uncompressedBytesLeft -= toUncompress;
                }
                compressedStreams[split] = new MemoryStream();
                using (var gzipStream = new GZipStream(compressedStreams[split], CompressionMode.Compress, true))
                {
                    gzipStream.Write(chunk, 0, (int)toUncompress);
                }

                // The GZipStream was opened with leaveOpen, so disposing it flushes the data but
                // keeps the MemoryStream, and Position is then the compressed length.
                int compressedSize = (int)compressedStreams[split].Position;
                splitSize[split] = compressedSize;
            });

            foreach (var size in splitSize)
            {
                WriteUInt32(writeStream, (uint)size);
            }

            foreach (var compressedSection in compressedStreams)
            {
                compressedSection.Seek(0, SeekOrigin.Begin);
                compressedSection.CopyTo(writeStream);
                compressedSection.Close();
            }
            return true;
        }

        public uint MeshCount => meshDrawCount;

        public bool IsEmpty => meshDrawCount == 0;

        /// <summary>
        /// Grows capacity to four times what is needed, with at least 1024 slots. For example, 128
        /// slots with 127 used and 2 extra gives needed 129 and new size max(516, 1024) = 1024.
        /// </summary>
        private void EnsureRoomFor(uint extra)
        {
            var needed = meshDrawCount + extra;
            if (iRenderRec == null || needed > iRenderRec.Length)
            {
                var newSize = Math.Max(needed * 4, 1024u);
                SizeArrays(newSize);
            }
        }
        /// <summary>
        /// Replaces all four arrays with arrays of count slots; with preserveContents, the first
        /// min(count, meshDrawCount) entries are copied, so shrinking drops draws past the new
        /// size.
        /// </summary>
        private void SizeArrays(uint count, bool preserveContents = true)
        {
            var replacementMeshNode = new Node[count];
            var replcementRenderRec = new uint[count];
            var replacementParentRec = new uint[count];
            var replacementState = new DisplayState[count];
            if (preserveContents && meshNode != null)
            {
                var copyTo = Math.Min(count, meshDrawCount);
                for (uint i = 0; i < copyTo; i++)
                {
                    replacementMeshNode[i] = meshNode[i];
                    replcementRenderRec[i] = iRenderRec[i];
                    replacementParentRec[i] = meshParent[i];
                    replacementState[i] = meshState[i];
                }
            }
            meshNode = replacementMeshNode;
            iRenderRec = replcementRenderRec;
            meshParent = replacementParentRec;
            meshState = replacementState;
        }
        /// <summary>
        /// Yields the parent draw's node, then its parent's and so on, nearest first, up to a draw
        /// with no parent. The iterator is lazy, so the depth check throws while the caller is
        /// enumerating, after 60 levels have been returned.
        /// </summary>
        public IEnumerable<Node> InstanceAncestry(uint iDrawRequest)
        {
            int count = 0;
            while (meshParent[iDrawRequest] != renderRec_None)
            {
                yield return meshNode[iDrawRequest = meshParent[iDrawRequest]];
                if (++count > 60)
                {
                    throw new Exception("suspiciously deep tree.  possibly inside a CSG hierarchy");
                }
            }
        }

        /// <summary>
        /// Only indexes below meshDrawCount have values from the current build.
        /// </summary>
        internal uint GetRenderRecFromMeshIndex(uint meshIndex)
        {
            return iRenderRec[meshIndex];
        }

        internal Node GetNodeFromMeshIndex(uint meshIndex)
        {
            return meshNode[meshIndex];
        }

        /// <summary>
        /// Sends the colour to the target list for every slot index up to the array length, with
        /// the use passed as a byte.
        /// </summary>
        internal void SetAllColours(uint colour, ColourUse use)
        {
            for (int i = 0; i < meshNode.Length; i++)
            {
                var n = meshNode[i];
                dc.AlterRenderRecColour(PipeInto.ptr, i, colour, (byte)use);
            }
        }

        /// <summary>
        /// Gets the parent's render record (renderRec_None at top level) and the new draw request
        /// index, and returns the first render record it created, or renderRec_None on failure.
        /// </summary>
        public delegate uint PlacementFn(uint iAncestorRenderRec, uint iDrawRequest);
        /// <summary>
        /// Reserves room, takes the parent from the top of the container stack and lets placementFn
        /// create the native records. It then gives each of the parts draws consecutive render
        /// records. For example, with meshDrawCount 10, parts 2 and a returned record 40, draws 10
        /// and 11 map to records 40 and 41 with the same parent, 10 is returned and the count
        /// becomes 12. A failure throws before the count changes.
        /// </summary>
        private uint PlaceRenderable(DisplayState state, PlacementFn placementFn, uint parts = 1)
        {
            EnsureRoomFor(parts);
            uint iDrawRequest = meshDrawCount;
            uint iAncestorDrawRequest;
            uint iAncestorRenderRec;
            if (ancestralDrawRequests.Count == 0)
            {
                iAncestorDrawRequest = renderRec_None;
                iAncestorRenderRec = renderRec_None;
            }
            else
            {
                iAncestorDrawRequest = ancestralDrawRequests.Peek();
                iAncestorRenderRec = this.iRenderRec[iAncestorDrawRequest];
            }

            var iRenderRec = placementFn(iAncestorRenderRec, iDrawRequest);

            if (iRenderRec == renderRec_None)
            {
                throw new Exception("Placement failed");
            }

            var returning = iDrawRequest;

            meshDrawCount = meshDrawCount + parts;
            while (parts-- > 0)
            {
                meshParent[iDrawRequest] = iAncestorDrawRequest;
                meshNode[iDrawRequest] = ddc.current;
                this.iRenderRec[iDrawRequest] = iRenderRec;
                meshState[iDrawRequest] = state;
                iRenderRec += 1;
                iDrawRequest += 1;
            }

            return returning;
        }

        /// <summary>
        /// One mesh draw into the target list with this list's State; the int argument is not used.
        /// </summary>
        public uint PlaceMesh(IntPtr meshPtr, int dummy)
        {
            return pipeInto.PlaceRenderable(State, (iAncestorRenderRec, iDrawRequest)
                => dc.PlaceMesh(pipeInto.ptr, meshPtr, iAncestorRenderRec, iDrawRequest, State));
        }

        /// <summary>
        /// A null mesh places a zero pointer, which CatchUpContainment uses to record container
        /// draws with no geometry.
        /// </summary>
        public uint PlaceMesh(MeshWrapper mesh)
        {
            var meshPtr = default(IntPtr);
            if (mesh != null)
            {
                meshPtr = mesh.ptr;
            }
            return pipeInto.PlaceRenderable(State, (iAncestorRenderRec, iDrawRequest)
                => dc.PlaceMesh(pipeInto.ptr, meshPtr, iAncestorRenderRec, iDrawRequest, State));
        }
        /// <summary>
        /// Same as the overload above, but with the given state for both the native record and the
        /// draw entry.
        /// </summary>
        public uint PlaceMesh(MeshWrapper mesh, DisplayState displayState)
        {
            var meshPtr = default(IntPtr);
            if (mesh != null)
            {
                meshPtr = mesh.ptr;
            }
            return pipeInto.PlaceRenderable(displayState, (iAncestorRenderRec, iDrawRequest)
                => dc.PlaceMesh(pipeInto.ptr, meshPtr, iAncestorRenderRec, iDrawRequest, displayState));
        }

        /// <summary>
        /// trailLength is the fraction of the line that 100 units cover, and the fade covers 1.2
        /// times that. A line of 240 units or less (fade fraction 0.5 or more) is drawn plain. For
        /// example, a 1000-unit line has solid ends over 0–0.1 and 0.9–1, dashed parts over
        /// 0.1–0.12 and 0.88–0.9, and nothing over the middle. The dash style is left solid.
        /// </summary>
        public RenderIndices PlaceFadingLineSegment(in WideLine3 lineWorld)
        {
            var totalLength = lineWorld.Length;
            var trailLength = 100 / totalLength; //100 meters min
            var fadeInLength = trailLength * 1.2;
            if (fadeInLength >= .5)
            {
                return PlaceLineSegment(lineWorld.Narrow);
            }
            var fadeStart = lineWorld.Lerp(trailLength).Narrow;
            var fadeEnd = lineWorld.Lerp(fadeInLength).Narrow;
            var fadeOutStart = lineWorld.Lerp(1 - fadeInLength).Narrow;
            var fadeOutEnd = lineWorld.Lerp(1 - trailLength).Narrow;
            dc.SetDashStyle(0, 1, 0, 0);
            var parts = PlaceLineSegment(lineWorld.Start.Narrow, fadeStart);
            parts.Add(PlaceLineSegment(fadeOutEnd, lineWorld.End.Narrow));
            dc.SetDashStyle(8, 2, 0, 0);
            parts.Add(PlaceLineSegment(fadeStart, fadeEnd));
            parts.Add(PlaceLineSegment(fadeOutStart, fadeOutEnd));
            dc.SetDashStyle(0, 1, 0, 0);
            return parts;
        }
        /// <summary>
        /// A segment takes two draws. The first argument is evaluated first, so meshDrawCount is
        /// read after the placement and the range covers both draws.
        /// </summary>
        public RenderIndices PlaceLineSegment(Line3 line)
        {
            return new RenderIndices(pipeInto.PlaceRenderable(State, (iAncestorRenderRec, iDrawRequest)
                => dc.PlaceLineSegment(pipeInto.ptr, line.Start, line.End, iAncestorRenderRec, iDrawRequest, State), 2), meshDrawCount);
        }
        public RenderIndices PlaceLineSegment(Vector3 start, Vector3 end)
        {
            return new RenderIndices(pipeInto.PlaceRenderable(State, (iAncestorRenderRec, iDrawRequest)
                 => dc.PlaceLineSegment(pipeInto.ptr, start, end, iAncestorRenderRec, iDrawRequest, State), 2), meshDrawCount);
        }
        /// <summary>
        /// An infinite line takes one draw, a unit line two.
        /// </summary>
        public RenderIndices PlaceLine(bool infinite)
        {
            uint from;
            if (infinite)
            {
                from = pipeInto.PlaceRenderable(State, (iAncestorRenderRec, iDrawRequest)
                    => dc.PlaceInfiniteLine(pipeInto.ptr, iAncestorRenderRec, iDrawRequest, State));
            }
            else
            {
                from = pipeInto.PlaceRenderable(State, (iAncestorRenderRec, iDrawRequest)
                      => dc.PlaceUnitLine(pipeInto.ptr, iAncestorRenderRec, iDrawRequest, State), 2);
            }
            return new RenderIndices(from, meshDrawCount);
        }

        /// <summary>
        /// dc builds the outline as a path, and only PlacePath can tell how many draws it produced,
        /// so room is reserved after the native call instead of before it as PlaceRenderable does.
        /// Each part gets a consecutive render record, and the parent comes from this list's own
        /// container stack.
        /// </summary>
        public RenderIndices PlaceFilledPoly(List<Vector2> points)
        {
            dc.PathBegin();
            foreach (var p in points)
            {
                dc.PathPoint(p.X, p.Y);
            }
            dc.PathClose();

            uint iDrawRequest = meshDrawCount;
            uint iAncestorDrawRequest;
            uint iAncestorRenderRec;
            if (ancestralDrawRequests.Count == 0)
            {
                iAncestorDrawRequest = renderRec_None;
                iAncestorRenderRec = renderRec_None;
            }
            else
            {
                iAncestorDrawRequest = ancestralDrawRequests.Peek();
                iAncestorRenderRec = this.iRenderRec[iAncestorDrawRequest];
            }

            var parts = 0u;
            var iRenderRec = dc.PlacePath(pipeInto.ptr, ref parts, iAncestorRenderRec, iDrawRequest, State);
            EnsureRoomFor(parts);
           
            if (iRenderRec == renderRec_None)
            {
                throw new Exception("Placement failed");
            }

            var returning = iDrawRequest;

            meshDrawCount = meshDrawCount + parts;
            while (parts-- > 0)
            {
                meshParent[iDrawRequest] = iAncestorDrawRequest;
                meshNode[iDrawRequest] = ddc.current;
                this.iRenderRec[iDrawRequest] = iRenderRec;
                iRenderRec += 1;
                iDrawRequest += 1;
            }

            return new RenderIndices(returning, meshDrawCount);
        }

        /// <summary>
        /// Reserves (2n − 1) × 2 draws up front. Each point gets a sprite circle (two draws) placed
        /// through a translated transform, and each point after the first gets a segment (two
        /// draws) back to the previous point. For example, 3 points reserve 10 draws and use 3 × 2
        /// + 2 × 2 = 10.
        /// </summary>
        public RenderIndices PlacePolyLine(List<Vector2> points)
        {
            var count = points.Count;
            var nLineSegments = count * 2 - 1;
            var nDraws = (uint)(nLineSegments * 2);
            EnsureRoomFor(nDraws);

            var iDrawRequest = meshDrawCount;

            for (int i = 0; i < count; i++)
            {
                var p = points[i];
                if (p.Length > 1E+10)
                {
                    continue;//hack to clip to the map area- otherwise colour passthrough angles go mad
                }
                dc.PushTransform(DrawingContext.Transformee.PolylineVertex);
                dc.Transform = Matrix.Translate(points[i], dc.Transform);
                PlaceUnitSpriteCircle(false, 0f);
                dc.PopTransform(DrawingContext.Transformee.PolylineVertex);
                if (i > 0)
                {
                    PlaceLineSegment(points[i], points[i - 1]);
                }
            }
            return new RenderIndices(iDrawRequest, meshDrawCount);
        }
        /// <summary>
        /// Same as the list overload without the far-point skip; the line width is cut to a quarter
        /// while each vertex circle is placed and then multiplied back by 4.
        /// </summary>
        public RenderIndices PlacePolyLine(Vector2[] points)
        {
            var count = points.Length;
            var nLineSegments = count * 2 - 1;
            var nDraws = (uint)(nLineSegments * 2);
            EnsureRoomFor(nDraws);

            var iDrawRequest = meshDrawCount;

            for (int i = 0; i < count; i++)
            {
                dc.PushTransform(DrawingContext.Transformee.PolylineVertex);
                dc.Transform = Matrix.Translate(points[i], dc.Transform);
                dc.LineWidth *= 0.25f;
                PlaceUnitSpriteCircle(false, 0f);
                dc.LineWidth *= 4;
                dc.PopTransform(DrawingContext.Transformee.PolylineVertex);
                if (i > 0)
                {
                    PlaceLineSegment(points[i], points[i - 1]);
                }
            }
            return new RenderIndices(iDrawRequest, meshDrawCount);
        }

        /// <summary>
        /// Two grid placements that differ only in the final flag; the range starts at the first
        /// one.
        /// </summary>
        public RenderIndices PlaceGrid(bool dots, uint squares)
        {
            var eStyle = dots ? DrawingContext.Grid.GridType.dotted : DrawingContext.Grid.GridType.line;
            var dxDFfrom = pipeInto.PlaceRenderable(State, (iAncestorRenderRec, iDrawRequest)
                       => dc.PlaceGrid(pipeInto.ptr, (byte)eStyle, squares, iAncestorRenderRec, iDrawRequest, State, true));
            var dxfrom = pipeInto.PlaceRenderable(State, (iAncestorRenderRec, iDrawRequest)
                       => dc.PlaceGrid(pipeInto.ptr, (byte)eStyle, squares, iAncestorRenderRec, iDrawRequest, State, false));
            return new RenderIndices(dxDFfrom, meshDrawCount);
        }

        /// <summary>
        /// A filled unit square takes two draws.
        /// </summary>
        public RenderIndices PlaceFilledUnitSquare()
        {
            return new RenderIndices(pipeInto.PlaceRenderable(State, (iAncestorRenderRec, iDrawRequest)
                       => dc.PlaceFilledUnitSquare(pipeInto.ptr, iAncestorRenderRec, iDrawRequest, State), 2), meshDrawCount);
        }

        public RenderIndices PlaceMarchUnitSquare()
        {
            return new RenderIndices(pipeInto.PlaceRenderable(State, (iAncestorRenderRec, iDrawRequest)
                       => dc.PlaceMarchUnitSquare(pipeInto.ptr, iAncestorRenderRec, iDrawRequest, State)), meshDrawCount);
        }

        public RenderIndices PlaceFilledRect(Vector2 centre, Vector2 size, float radiansClockwise)
        {
            return new RenderIndices(pipeInto.PlaceRenderable(State, (iAncestorRenderRec, iDrawRequest)
                       => dc.PlaceFilledRect(pipeInto.ptr, centre, size, radiansClockwise, iAncestorRenderRec, iDrawRequest, State), 2), meshDrawCount);
        }
        /// <summary>
        /// Defaults to a full turn of 2π radians.
        /// </summary>
        public uint PlaceUnitCircle(CircleType type, float sweepRadians = (float)(Math.PI * 2))
        {
            return pipeInto.PlaceRenderable(State, (iAncestorRenderRec, iDrawRequest)
                       => dc.PlaceUnitCircle(pipeInto.ptr, type, sweepRadians, iAncestorRenderRec, iDrawRequest, State));
        }

        /// <param name="late">draw it after everything else is drawn, instead of overlapping other stuff</param>
        public RenderIndices PlaceUnitSpriteCircle(bool late, float pullForward)
        {
            // Two draws; late selects CircleType.SolidLate instead of Solid.
            return new RenderIndices(pipeInto.PlaceRenderable(State, (iAncestorRenderRec, iDrawRequest)
                       => dc.PlaceUnitSpriteCircle(pipeInto.ptr, late ? CircleType.SolidLate : CircleType.Solid, iAncestorRenderRec, iDrawRequest, pullForward, State), 2), meshDrawCount);
        }

        public uint PlaceCircle(Vector2 centre, float radius, CircleType type, float sweepRadiansStart = 0f, float sweepRadians = (float)(Math.PI * 2f), float exclusionRadius = 0f)
        {
            return pipeInto.PlaceRenderable(State, (iAncestorRenderRec, iDrawRequest)
                       => dc.PlaceCircle(pipeInto.ptr, centre.X, centre.Y, radius, type, sweepRadiansStart, sweepRadians, exclusionRadius, iAncestorRenderRec, iDrawRequest, State));
        }

        /// <summary>
        /// Gives the offset that centres the text's box on the origin: minus half the width, and
        /// minus half the height plus one line height. When the text is a single line, that line
        /// height is halved.
        /// </summary>
        public Vector2 GetCenteringAdjustmentForString(string say)
        {
            var totalSize = MeasureString(say);
            var oneLine = MeasureString("a");

            if (oneLine.Y == totalSize.Y) //if measuring one line, halve descender overlap
            {
                oneLine.Y *= .5f;
            }

            var alignmentAdjustment = new Vector2(totalSize.X * -0.5f, totalSize.Y * -0.5f + oneLine.Y);

            return alignmentAdjustment;
        }
        /// <summary>
        /// With a world position, the transform is replaced by a plain translation to that point
        /// and the centring offset is passed on, so the text is centred there; the previous
        /// transform is restored afterwards.
        /// </summary>
        public RenderIndices PlaceString(string text, Vector3? cameraFaceAroundWorldPos = null, bool writeDepthAndID = true)
        {
            if (cameraFaceAroundWorldPos != null)
            {
                dc.PushTransform(DrawingContext.Transformee.TextLabel);
                dc.Transform = Matrix.IdTranslate((Vector3)cameraFaceAroundWorldPos);
                var idr = PlaceString(text, out _, GetCenteringAdjustmentForString(text), writeDepthAndID);
                dc.PopTransform(DrawingContext.Transformee.TextLabel);
                return idr;
            }
            else
            {
                return PlaceString(text, out _, null, writeDepthAndID);
            }
        }
        /// <summary>
        /// Measures one character at a time with PlaceCharacter, the same call MeasureString uses,
        /// and copies text to the output up to the latest break point: a space, tab or newline that
        /// starts within the width, or a punctuation mark that ends within it. On overflow with no
        /// break point on the line, it forces a newline before the current character (or after it,
        /// if it is the only one pending). Otherwise a newline is added and the pen moves back by
        /// the width up to the break. For example, with width 10 and every character 3 wide, "ab
        /// cd" becomes "ab \ncd".
        /// </summary>
        public string WrapString(string text, float lineWidth)
        {
            StringBuilder wrapped = new StringBuilder();
            int toDo = text.Length;
            float lengthTowardsBreakableSpace = 0;
            int iLastCommitted = -1;
            var pos = new Vector2(0, 1);

            // Appends every character after the last committed one up to and including the given
            // index, so each character is copied once.
            Action<int> commitUpTo = uptoAndIncluding =>
            {
                while (iLastCommitted < uptoAndIncluding)
                {
                    wrapped.Append(text[++iLastCommitted]);
                }
            };

            var prev = '\0';
            for (var i=0; i<toDo; i++)
            {
                var c = text[i];
                var lastx = pos.X;

                float lbearing = 0, rbearing = 0;
                dc.PlaceCharacter(pipeInto.ptr, pos.X, pos.Y, c, ref lbearing, ref rbearing, prev, true, 0, 0, State, default, false, false);
                pos.X += lbearing + rbearing;

                if (lastx <= lineWidth && " \t\n".Contains(c))
                {
                    commitUpTo(i);
                    lengthTowardsBreakableSpace = pos.X;
                }
                if (pos.X <= lineWidth && ",.:;-+/\\*".Contains(c))
                {
                    commitUpTo(i);
                    lengthTowardsBreakableSpace = pos.X;
                }

                if (pos.X > lineWidth)
                {
                    if (lengthTowardsBreakableSpace == 0)
                    {
                        if (i - iLastCommitted > 1)
                        {
                            i--; //backtrack so we don't commit anything
                        }
                        commitUpTo(i);

                        wrapped.Append('\n');
                        prev = ' ';
                        pos.X = 0;
                        lengthTowardsBreakableSpace = 0;
                    }
                    else
                    {
                        if (lengthTowardsBreakableSpace != 0)
                        {
                            wrapped.Append('\n');
                        }
                        prev = ' ';
                        pos.X -= lengthTowardsBreakableSpace;
                        lengthTowardsBreakableSpace = 0;
                    }
                }
            }
            // Copies whatever remains after the last break.
            commitUpTo(toDo-1);
            return wrapped.ToString();
        }
        /// <summary>
        /// Width is the widest line's advance. Height is the number of lines times ascent plus
        /// descent, with pos.Y starting at one line and each newline adding one. For example,
        /// "ab\nc" is two lines high.
        /// </summary>
        public Vector2 MeasureString(string text)
        {
            var maxWidth = 0f;
            var pos = new Vector2(0f, 1f);
            var prev = '\0';

            foreach (var c in text)
            {
                if (c == '\n')
                {
                    if (pos.X > maxWidth)
                    {
                        maxWidth = pos.X;
                    }
                    pos.X = 0;
                    pos.Y += 1;
                    continue;
                }
                float lbearing = 0, rbearing = 0;
                dc.PlaceCharacter(pipeInto.ptr, pos.X, pos.Y, c, ref lbearing, ref rbearing, prev, true, 0, 0, State, default, false, false);
                pos.X += lbearing + rbearing;
            }
            if (pos.X > maxWidth)
            {
                maxWidth = pos.X;
            }

            pos.Y *= dc.FontAscent + dc.FontDescent;

            return new Vector2(maxWidth, pos.Y);
        }
        /// <summary>
        /// One draw for each character, parented to the open container. A character for which
        /// PlaceCharacter returns renderRec_None is not recorded, but the pen still moves on by its
        /// bearings. A newline resets x and moves down one font height, and adds no draw.
        /// </summary>
        public RenderIndices PlaceString(string text, out Vector2 pos, Vector2? stringObjectOffset, bool writeDepthAndID)
        {
            var dxiFrom = meshDrawCount;

            pos = new Vector2();
            var prev = '\0';

            foreach (var c in text)
            {
                if (c == '\n')
                {
                    pos.X = 0;
                    pos.Y += dc.FontAscent + dc.FontDescent;
                    continue;
                }
                EnsureRoomFor(1);
                var iDrawRequest = meshDrawCount;
                uint iAncestorDrawRequest;
                uint iAncestorRenderRec;
                if (ancestralDrawRequests.Count == 0)
                {
                    iAncestorDrawRequest = renderRec_None;
                    iAncestorRenderRec = renderRec_None;
                }
                else
                {
                    iAncestorDrawRequest = ancestralDrawRequests.Peek();
                    iAncestorRenderRec = this.iRenderRec[iAncestorDrawRequest];
                }
                float lbearing = 0, rbearing = 0;
                var iRenderRec = dc.PlaceCharacter(pipeInto.ptr, pos.X, pos.Y, c, ref lbearing, ref rbearing, prev, false, iAncestorRenderRec, iDrawRequest,
                    State, stringObjectOffset ?? Vector2.Zero, stringObjectOffset != null, writeDepthAndID);
                if (iRenderRec != renderRec_None)
                {
                    meshParent[iDrawRequest] = iAncestorDrawRequest;
                    meshNode[iDrawRequest] = ddc.current;
                    this.iRenderRec[iDrawRequest] = iRenderRec;
                    meshDrawCount++;
                }
                pos.X += lbearing + rbearing;
            }
            return new RenderIndices(dxiFrom, meshDrawCount);
        }

        /// <summary>
        /// Brings the open containers of the target list in line with masterAncestry, outermost
        /// first. It keeps the common prefix, pops the rest of its own, then pushes a container
        /// draw for each remaining master node, with that node set as ddc.current so the draw
        /// records it. For example, own [A, B, C] and master [A, B, D, E] pop C and push D then E.
        /// The caller's current node is restored afterwards.
        /// </summary>
        public void CatchUpContainment(List<Node> masterAncestry)
        {
            if (this != PipeInto)
            {
                PipeInto.CatchUpContainment(masterAncestry);
                return;
            }
            int masterCount = masterAncestry.Count;
            int ownCount = ancestralNodes?.Count ?? 0;
            if (masterCount == 0 && ownCount == 0)
            {
                return;
            }

            int i = 0;
            // Finds the length of the common prefix; the loop has no body.
            for (int len = Math.Min(masterCount, ownCount); i < len && masterAncestry[i] == ancestralNodes[i]; i++) ;
            for (; (i < ownCount); ownCount--) { PopContainer(); }

            if (masterCount == i) { return; }

            var ownCurrent = ddc.current;
            
            for (; masterCount > i; i++)
            {
                ddc.current = masterAncestry[i];
                var idr = PlaceMesh(null);
                ancestralDrawRequests.Push(idr);
                ancestralNodes.Add(ddc.current);
            }

            ddc.current = ownCurrent;
        }
        /// <summary>
        /// Pops the innermost container. If no draw was placed after it, its render record and draw
        /// are removed again, so empty containers leave nothing in the list.
        /// </summary>
        void PopContainer()
        {
            var iDrawRequest = ancestralDrawRequests.Pop();
            if (meshDrawCount - 1 == iDrawRequest)
            {
                //don't place containers that don't actually contain anything
                dc.RemoveLastRec(ptr);
                meshDrawCount--;
            }
            ancestralNodes.Remove(ancestralNodes[ancestralNodes.Count - 1]);
        }
        /// <summary>
        /// World bounds of the first completed build, turned into solar coordinates; End sets them
        /// once and later builds leave them alone.
        /// </summary>
        public WideSphere? OriginalSolarBounds { get; private set; }

        /// <summary>
        /// Starts a rebuild by resetting the draw count and the native records of the target list;
        /// piped lists leave that to their target. Old array entries are overwritten as new draws
        /// arrive.
        /// </summary>
        internal void Begin()
        {
            if (Piped)
            {
                return;
            }

            Use();
            meshDrawCount = 0;
            dc.RecsReset(pipeInto.ptr);
        }
        /// <summary>
        /// Closes every open container by catching up to an empty ancestry, then hands the draw
        /// count and render record array to the native list on the dc thread with reentrancy
        /// blocked. The first End also records the bounds from WorldBoundsFor as
        /// OriginalSolarBounds.
        /// </summary>
        internal void End(Plan.View planView, bool justForSaving = false)
        {
            if (Piped)
            {
                return;
            }

            Use();
            CatchUpContainment(new List<Node>());
            Plan.View.PreventReentrancy(true);
            Plan.View.CheckOnDCThread();
            dc.SetSceneSubset(pipeInto.ptr, meshDrawCount, iRenderRec, justForSaving);
            Plan.View.PreventReentrancy(false);

            if (OriginalSolarBounds == null)
            {
                Vector3 unchaningCentre = default(Vector3);
                float unchangingRadius = dc.WorldBoundsFor(ptr, 0, ref unchaningCentre);
                var unchanging = new WideSphere { Centre = unchaningCentre.Wide, Radius = unchangingRadius };
                var solar = planView.WorldToSolar(unchanging);
                OriginalSolarBounds = solar;
            }
        }

        /// <summary>
        /// A non-null tGrowthSimulation turns growth simulation on and supplies its time (0
        /// otherwise). A worldToRay matrix picks the ray-space variant. Native failures are
        /// rethrown with the inner exception kept.
        /// </summary>
        public void HitTest(float? tGrowthSimulation, Matrix44? worldToRay = null)
        {
            try
            {
                if (worldToRay != null)
                {
                    dc.HitTestRenderRecsWorldToRay(pipeInto.ptr, (Matrix44)worldToRay, State, tGrowthSimulation != null, tGrowthSimulation ?? 0.0f);
                }
                else
                {
                    dc.HitTestRenderRecs(pipeInto.ptr, State, tGrowthSimulation != null, tGrowthSimulation ?? 0.0f);
                }
            }
            catch (Exception e)
            {
                throw new Exception("HitTest problem " + e.Message, e);
            }
        }

        public enum ExportFormat
        {
            O2C,
            STL
        }

        /// <summary>
        /// The pick-to-view matrix from ddc goes to the lens with identity for the other two
        /// matrices.
        /// </summary>
        public void Set2DLens()
        {
            var viewToPick = (Matrix44)ddc.GetPickToView();
            dc.SetLens(pipeInto.ptr, viewToPick, Matrix.Identity, Matrix.Identity, false, false);
        }

        /// <summary>
        /// A hollow circle, then a solid one in GroundColour if that colour is visible (the old
        /// ground colour is put back), then a dashed plus with arms as long as the radius. The
        /// range starts at the hollow circle.
        /// </summary>
        public RenderIndices PlaceVentilationCircle(Vector2 centre, float radius, uint GroundColour = 0)
        {
            float exclusionRadius = 0;
            float sweepRadians = (float)(Math.PI * 2);
            float sweepRadiansStart = 0;
            var first = PlaceCircle(centre, radius, CircleType.Hollow, sweepRadiansStart, sweepRadians, exclusionRadius);

            if (UintColour.Visible(GroundColour))
            {
                var oldC = dc.GroundColour;
                dc.GroundColour = GroundColour;
                PlaceCircle(centre, radius, CircleType.Solid, sweepRadiansStart, sweepRadians, exclusionRadius);
                dc.GroundColour = oldC;
            }

            dc.SetDashStyle(5, 15, 5, 0);
            PlacePlus(centre, radius);
            dc.SetDashStyle(0, 1, 0, 0);

            return new RenderIndices(first, meshDrawCount);
        }
        /// <summary>
        /// A closed loop with corners at ±1, so after scaling by size the outline spans 2 × size,
        /// and a plus with arm 1 reaches the middle of each edge.
        /// </summary>
        private static readonly List<Vector2> unitSquarePolyLine = new List<Vector2> { new Vector2(-1, -1), new Vector2(1, -1), new Vector2(1, 1), new Vector2(-1, 1), new Vector2(-1, -1) };
        /// <summary>
        /// Draws under a scale, then rotate, then translate transform, pushed and popped so the
        /// caller's transform is unchanged: the outline, an optional filled square in GroundColour
        /// and a dashed plus. The range starts at the outline.
        /// </summary>
        public RenderIndices PlaceVentilationRectangle(in Vector2 centre, in Vector2 size, float radiansClockwise, uint GroundColour = 0)
        {
            ddc.dc.PushTransform(DrawingContext.Transformee.Graphic2DUnderArrows);
            ddc.dc.Transform = Matrix.IdScale(size).RotateZ(radiansClockwise).Translate(centre) * ddc.dc.Transform;
            var first = PlacePolyLine(unitSquarePolyLine).From;

            if (UintColour.Visible(GroundColour))
            {
                var oldC = dc.GroundColour;
                ddc.Colour(GroundColour);
                PlaceFilledUnitSquare();
                ddc.Colour(oldC);
            }
            dc.SetDashStyle(5, 15, 5, 0);
            PlacePlus(new Vector2(0, 0), 1);
            dc.SetDashStyle(0, 1, 0, 0);
            ddc.dc.PopTransform(DrawingContext.Transformee.Graphic2DUnderArrows);
            return new RenderIndices(first, meshDrawCount);
        }

        /// <summary>
        /// The segments from each point to the next, and back to the first when closed.
        /// </summary>
        public RenderIndices PlacePolyLine(Vector3[] points, bool closed)
        {
            var first = meshDrawCount;
            for (int i = 1; i < points.Length; i++)
                PlaceLineSegment(points[i - 1], points[i]);
            // With two points, closing would only retrace the one segment, so three or more are
            // required.
            if (closed && points.Length > 2)
                PlaceLineSegment(points[points.Length - 1], points[0]);
            return new RenderIndices(first, meshDrawCount);
        }

        /// <summary>
        /// The twelve edges of the box from the corner across the size.
        /// </summary>
        public RenderIndices PlaceBBox(Vector3 corner, Vector3 size)
        {
            var first = meshDrawCount;
            // Bit 0 of the corner index adds size.X, bit 1 size.Y and bit 2 size.Z, so indexes 0
            // to 7 are the eight corners.
            Vector3 Corner(int i) => new Vector3(corner.X + ((i & 1) != 0 ? size.X : 0), corner.Y + ((i & 2) != 0 ? size.Y : 0), corner.Z + ((i & 4) != 0 ? size.Z : 0));
            // Each corner is joined to the corner that differs by one unset bit, so every edge is
            // drawn once: 8 corners × 3 bits / 2 = 12 segments, 24 draws. For example, corner 5 (X
            // and Z set) is joined only to corner 7.
            for (int i = 0; i < 8; i++)
                for (int bit = 1; bit < 8; bit <<= 1)
                    if ((i & bit) == 0)
                        PlaceLineSegment(Corner(i), Corner(i | bit));
            return new RenderIndices(first, meshDrawCount);
        }

        /// <summary>
        /// An upright cross of two diagonals, size across, at the centre.
        /// </summary>
        public RenderIndices PlaceCross(Vector2 centre, float size)
        {
            var half = size / 2;
            var first = PlaceLineSegment(new Vector2(centre.X - half, centre.Y - half), new Vector2(centre.X + half, centre.Y + half)).From;
            PlaceLineSegment(new Vector2(centre.X - half, centre.Y + half), new Vector2(centre.X + half, centre.Y - half));
            return new RenderIndices(first, meshDrawCount);
        }

        /// <summary>
        /// Each arm reaches armLength from the centre, so each line is 2 × armLength long.
        /// </summary>
        public RenderIndices PlacePlus(Vector2 centre, float armLength)
        {
            var first = PlaceLineSegment(new Vector2(centre.X - armLength, centre.Y), new Vector2(centre.X + armLength, centre.Y)).From;
            PlaceLineSegment(new Vector2(centre.X, centre.Y - armLength), new Vector2(centre.X, centre.Y + armLength));

            return new RenderIndices(first, meshDrawCount);
        }

        public enum DimensionLineType
        {
            Chain = 0,
            Progressive = 1,
            ChainAndProgressive = 2,
            Jig = 3,
        }
        /// <summary>
        /// Draws a dimension line along x at the sorted numbers plus 0, with sizes taken from the
        /// font height fh. Chain draws a slash at each mark and labels each interval, centred.
        /// Progressive draws an arrow into each mark and labels the running value. Jig labels each
        /// mark with its point in coordinateSystem, rounded, with Y below X. For example, numbers
        /// [3, 1] become [0, 1, 3], and chain labels "1.0" over 0–1 and "2.0" over 1–3.
        /// </summary>
        public RenderIndices PlaceDimensionLine(DimensionLineType lineType, Transform2D coordinateSystem, List<float> numbers)
        {
            bool chain = lineType == DimensionLineType.Chain || lineType == DimensionLineType.ChainAndProgressive;
            bool progressive = lineType == DimensionLineType.Progressive || lineType == DimensionLineType.ChainAndProgressive;
            bool cross = lineType == DimensionLineType.Jig;
            // A copy, so the caller's list is not sorted or given the extra 0.
            var numberCopy = new List<float>(numbers);
            numberCopy.Add(0);
            numberCopy.Sort();

            var world = ddc.dc.Transform;
            var fh = ddc.dc.FontAscent + ddc.dc.FontDescent;
            float chainLineBreadth = fh;
            float progLineBreadth = fh * 0.5f;
            float gap = fh * 0.2f;
            float arrowHead = fh;
            float arrowBreadth = gap * 1.73f;
            float numberHigh = -fh * 0.25f;
            float textHigh = fh;
            var last = numberCopy.Count == 0 ? 0 : numberCopy[numberCopy.Count - 1];

            var from = meshDrawCount;

            if (chain)
            {
                // With progressive arrows, the segments drawn inside the loop form the baseline,
                // so only a stub past the last mark is drawn here.
                if (progressive)
                {
                    PlaceLineSegment(new Vector2(last, 0), new Vector2(last + progLineBreadth, 0));
                }
                else
                {
                    PlaceLineSegment(new Vector2(-progLineBreadth, 0), new Vector2(last + progLineBreadth, 0));
                }
            }
            if (cross)
            {
                PlaceLineSegment(new Vector2(-progLineBreadth, 0), new Vector2(last + progLineBreadth, 0));
            }
            float old = 0;

            for (int i = 0; i < numberCopy.Count; i++)
            {
                var n = numberCopy[i];
                if (cross)
                {
                    // The mark's point in coordinateSystem, rounded away from zero for the labels.
                    var niceN = Matrix.TransformCoord(new Vector2(n, 0), coordinateSystem);
                    var right = n + arrowBreadth * 0.5f;
                    var roundedY = (int)Math.Round(niceN.Y, MidpointRounding.AwayFromZero);
                    var roundedX = (int)Math.Round(niceN.X, MidpointRounding.AwayFromZero);
                    ddc.dc.PushTransform(DrawingContext.Transformee.TimelineNumbers);
                    ddc.dc.Transform = Matrix.Translate(right, numberHigh, ddc.dc.Transform);
                    PlaceString(roundedY.ToString());
                    ddc.dc.Transform = Matrix.Translate(0, textHigh - numberHigh, ddc.dc.Transform);
                    PlaceString(roundedX.ToString());
                    ddc.dc.PopTransform(DrawingContext.Transformee.TimelineNumbers);

                    //centre lines
                    PlaceLineSegment(new Vector2(n, chainLineBreadth), new Vector2(n, -progLineBreadth));
                    PlaceLineSegment(new Vector2(n, chainLineBreadth), new Vector2(n, -progLineBreadth));
                }
                else
                {
                    //centre lines
                    PlaceLineSegment(new Vector2(n, -chainLineBreadth), new Vector2(n, +progLineBreadth));
                    PlaceLineSegment(new Vector2(n, -chainLineBreadth), new Vector2(n, +progLineBreadth));
                }

                //zig arrows
                if (progressive)
                {
                    // With both styles, the chain baseline is drawn from the previous mark to the
                    // arrow base; otherwise only a tail of one arrow-head length is drawn before
                    // the arrow.
                    if (chain && i > 0)
                    {
                        //overwrite chain line
                        PlaceLineSegment(new Vector2(old, 0), new Vector2(n - arrowBreadth, 0));
                    }
                    else
                    {
                        PlaceLineSegment(new Vector2(n - arrowHead - arrowBreadth, 0), (new Vector2(n - arrowBreadth, 0)));
                    }
                    PlacePolyLine(new List<Vector2> { new Vector2(n, 0), new Vector2(n - arrowBreadth, -gap), new Vector2(n - arrowBreadth, gap), new Vector2(n, 0) });
                    // The 0 mark has no running value to show.
                    if (n > 0)
                    {
                        float preferredStringCentre = n - arrowBreadth - arrowHead;
                        float rightmostStringEnd = n - arrowBreadth * 0.5f;
                        float leftmostStringStart = old + arrowBreadth * 0.5f;
                        BestAlignText(numberHigh, preferredStringCentre, rightmostStringEnd, leftmostStringStart, n.ToString("0.0"));
                    }
                }
                else if (chain)
                {
                    //arrow in
                    PlaceLineSegment(new Vector2(n - gap, gap), (new Vector2(n + gap, -gap)));
                }

                if (chain)
                {
                    var intervalLength = n - old;
                    if (intervalLength > 0)
                    {
                        var text = intervalLength.ToString("0.0");
                        var centredLeft = old + (intervalLength - MeasureString(text).X) * 0.5f;
                        ddc.dc.PushTransform(DrawingContext.Transformee.ChainNumber);
                        ddc.dc.Transform = Matrix.Translate(centredLeft, progressive ? textHigh : numberHigh, ddc.dc.Transform);
                        PlaceString(text);
                        ddc.dc.PopTransform(DrawingContext.Transformee.ChainNumber);
                    }
                }
                old = n;
            }

            return new RenderIndices(from, meshDrawCount);
        }

        /// <summary>
        /// Centres the text on preferredCentre. If its right end reaches rightmost, it is
        /// right-aligned there; otherwise, if it starts left of leftmost, it is centred between the
        /// two bounds. For example, width 2, centre 5 and rightmost 5.5 give start 4, end 6, so the
        /// start becomes 3.5.
        /// </summary>
        private void BestAlignText(float textHigh, float preferredCentre, float rightmost, float leftmost, string text)
        {
            var width = MeasureString(text).X;
            var chosenStart = preferredCentre - width * 0.5f;
            var overlapsRight = chosenStart + width >= rightmost;
            var overlapsLeft = chosenStart < leftmost;
            if (overlapsRight)
            {
                chosenStart = rightmost - width;
            }
            else if (overlapsLeft)
            {
                chosenStart = (leftmost + rightmost - width) * 0.5f;
            }

            ddc.dc.PushTransform(DrawingContext.Transformee.TimelineNumbers);
            ddc.dc.Transform = Matrix.Translate(chosenStart, textHigh, ddc.dc.Transform);
            PlaceString(text);
            ddc.dc.PopTransform(DrawingContext.Transformee.TimelineNumbers);
        }

        /// <summary>
        /// A node with a global id gives its encoded id; any other node, or null, gives "Mesh".
        /// </summary>
        internal string GetLabelForDrawRequest(uint iDrawRequest)
        {
            var node = meshNode[iDrawRequest] as IIfcGlobalID;
            if (node != null)
            {
                return node.EncodedGlobalId.ToString();
            }
            else
            {
                return "Mesh";
            }
        }

        /// <summary>
        /// Searches from iStart for the first draw of the stub and returns its render record, or
        /// renderRec_None. A caller can pass the next index to find later draws of the same stub.
        /// </summary>
        internal uint FindPrimitiveFor(IfcStub ifcStub, uint iStart)
        {
            for (; iStart < meshDrawCount; iStart++)
            {
                if (meshNode[iStart] == ifcStub)
                {
                    return iRenderRec[iStart];
                }
            }
            return renderRec_None;
        }

        /// <summary>
        /// Reads the file header written by CompressToStreamWithHeader: version (two bytes, low
        /// first), a schema byte from version 6 (older files are IFC2X3), then a varint size where
        /// 0 means the size follows as a long. Versions 3 and below throw
        /// QuickLoadVersionException.
        /// </summary>
        internal class QuickLoadHeader
        {
            public ushort LoadVersion { get; set; }
            public IfcFileSchema.gs Schema { get; set; }
            public long UncompressedSize { get; set; }

            public QuickLoadHeader()
            {
            }

            public QuickLoadHeader(Stream stream)
            {
                byte[] versionBytes = new byte[2];
                stream.Read(versionBytes, 0, versionBytes.Length);
                LoadVersion = (ushort)(versionBytes[0] + (versionBytes[1] << 8));
                if (LoadVersion > 5)
                {
                    Schema = (IfcFileSchema.gs)stream.ReadByte();
                }
                else
                {
                    Schema = IfcFileSchema.gs.IFC2X3;
                }
                if (LoadVersion > 3)
                {
                    uint size = DisplayList.ReadUInt32(stream);
                    if (size == 0)
                    {
                        UncompressedSize = DisplayList.ReadLong(stream);
                        return;
                    }
                    UncompressedSize = size;
                    return;
                }
                if (LoadVersion <= 3)
                {
                    throw new QuickLoadVersionException($"quick-load version {LoadVersion} is too old");
                }
            }
        }

        /// <summary>
        /// File version steps used in &gt;= checks to gate each field; several names share one
        /// number (10 and 13), and not all entries are listed in numeric order. A new field needs a
        /// new step above the current QuickLoadVersion, with both Save and Load gated on it.
        /// </summary>
        public enum QLoadVersion
        {
            BeforeColourOverride = 6,
            ColourOverride = 7,
            ExtraRotation = 8,
            EarliestForAPP_13_0_2 = 9,
            StoreProjectScales = 10,
            EarliestForAPP_13_0_4 = 10,
            ParallelDecompress = 11,
            GeometricStats = 12,
            StoreProjectOffsetsButNoParallelDecompress = 13,
            ProjectOffsetsAndParallelDecompress = 14,
            EarliestForAPP_14_0_01 = 13,
            GeometricStats2 = 16,
            FewerStats = 17,
            FootprintAngle = 20,
            SelectiveNormals = 23,
            SaveGrids = 24,
            SaveLates = 27,
            FaceColours = 30,
            LateAlignmentSolar = 35,
            IDs = 37,
            MurMurHashingExperiment = 40,
            SaveApexSolarGuid = 45,
            StoreUnits = 49,
            OIT = 60,
        }
    }
}
