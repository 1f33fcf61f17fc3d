/*
 * Exports a loaded model's IfcStub nodes as a glTF 2.0 scene, either as a .glb binary or as a
 * .gltf text file with the buffer embedded as a base64 data URI. The constructor builds all the
 * JSON in memory through one JsonTextWriter and calls the section writers in a fixed order: asset,
 * scenes, scene, nodes, bufferViews, buffers, accessors, materials, meshes. WriteNodes picks the
 * distinct meshes, keyed by MeshPtr, and returns them in first-use order with an index map. The
 * bufferViews, buffers and accessors writers then walk that same list, and each re-runs
 * DeshareNormals so that sizes, bytes and counts line up. Each distinct mesh owns four consecutive
 * views and accessors, so slot s of the k-th mesh sits at index k*4+s.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using MiviVan;
using Newtonsoft.Json;
using static Apex.Plan;
using static Apex.Plan.View;

namespace Apex;

public class gltfExport {
    /// <summary>
    /// Each distinct mesh owns this many consecutive bufferViews and accessors, one per slot below;
    /// e.g. the mesh at first-use index 2 has its NORMAL accessor at 2*4+1 = 9.
    /// </summary>
    private const int BuffersPerMesh = 4;

    /// <summary>
    /// Slot offsets within a mesh's group of four; WriteBufferViews, WriteBuffers, WriteAccessors
    /// and WriteMeshes all depend on this order: positions, normals, colours, indices.
    /// </summary>
    private const int PositionBuffer = 0;

    private const int NormalBuffer = 1;

    private const int Color0Buffer = 2;

    /// <summary>
    /// Indices are the last slot, and the only one written as an element-array view without a
    /// byteStride.
    /// </summary>
    private const int indicesBuffer = 3;

    /// <summary>
    /// Writes the four bytes of the value in the machine byte order given by BitConverter; used for
    /// the GLB header and the chunk headers.
    /// </summary>
    private void WriteUint32(FileStream fs, uint uintValue) {
        var bytes = BitConverter.GetBytes(uintValue);
        fs.Write(bytes, 0, bytes.Length);
    }

    /// <summary>
    /// Builds, for each stub index, the list of indices of the stubs whose Parent is that stub, so
    /// that WriteNodes can emit glTF children arrays using the same positions as the stubs array. A
    /// parent that is not an IfcStub, is not in the array, or is the stub itself adds no entry.
    /// Every list starts empty, so no slot is null.
    /// </summary>
    List<int>[] GetParentToChildRelationships(IfcStub[] stubs) {
        // First, prepare a table
        List<int>[] result = new List<int>[stubs.Length];

        // Prepare a table of where each stub is.
        Dictionary<IfcStub, int> indexFor = new();
        // If the same stub appears twice, the dictionary keeps its last index, and children attach
        // only there.
        for (int i = 0; i < stubs.Length; i++) {
            indexFor[stubs[i]] = i;
            result[i] = new();
        }

        // Then, for each one, if the parent is in that table,
        // add us as a child.
        for (int i = 0; i < stubs.Length; i++) {
            IfcStub theParent = stubs[i].Parent as IfcStub;
            if (theParent != null && theParent != stubs[i]) {
                if (indexFor.TryGetValue(theParent, out var parentIndex))
                    result[parentIndex].Add(i);
            }
        }

        return result;
    }

    /// <summary>
    /// Runs the whole export in the constructor. It gathers every IfcStub of the input, writes the
    /// glTF JSON into a StringBuilder, then either frames that JSON with the binary buffer as a
    /// .glb or writes it as ASCII text. With binaryness on, a .gltf extension in saveAs is swapped
    /// for .glb; other extensions are kept as given.
    /// </summary>
    public gltfExport(IfcQuickLoad input, string saveAs, IDC dc, bool binaryness = true) {
        try {
            if (binaryness) {
                int lastDotIndex = saveAs.LastIndexOf('.');
                // Example: "model.GLTF" becomes "model.glb", while "model" with no dot, or
                // "model.glb", is left unchanged.
                if (lastDotIndex != -1 && saveAs.Substring(lastDotIndex).Equals(".gltf", StringComparison.InvariantCultureIgnoreCase))
                    saveAs = saveAs.Substring(0, lastDotIndex) + ".glb";
            }

            // All the children we need.
            IfcStub[] allChildren = input.AllNodes(Meshness.DontCare).OfType<IfcStub>().ToArray();
            // Project data supplies the solar position written into the scene's extras.
            ProjectData projectData = input.Plan.FindProjectDataFor(input);
            // Only stubs that carry a mesh get entries in materials and meshes; they keep
            // allChildren's order, which the running mesh counter in WriteNodes relies on.
            IfcStub[] meshyChildren = allChildren.Where(stub => stub.MeshyNode).ToArray();

            StringBuilder sb = new StringBuilder();
            StringWriter sw = new StringWriter(sb);


            // First get all the nodes.
            List<int>[] parentToChild = GetParentToChildRelationships(allChildren);

            // Write out JSON.
            byte[] bufferBinaryIfNeeded;
            using (JsonTextWriter writer = new JsonTextWriter(sw)) {
                writer.Formatting = Newtonsoft.Json.Formatting.Indented;

                writer.WriteStartObject();
                WriteAsset(writer);
                WriteScenes(writer, allChildren);
                WriteScene(writer, projectData);
                // WriteNodes must run before the buffer writers: it fills firstMeshUse and returns
                // the distinct meshes in first-use order, the list that views, buffers and
                // accessors all walk.
                IfcStub[] meshUses = WriteNodes(writer, dc, allChildren, out var firstMeshUse, parentToChild);

                // The total byte length returned here sizes the single buffer written next, so
                // both writers must produce the same per-mesh layout.
                long bufferLength = WriteBufferViews(writer, meshUses, dc);
                // Returns the raw buffer bytes for .glb, or null when the data was embedded in the
                // JSON.
                bufferBinaryIfNeeded = WriteBuffers(writer, bufferLength, meshUses, dc, binaryness);
                WriteAccessors(writer, meshUses, dc, firstMeshUse);
                // Gives each meshy child a material index in iMaterials, which WriteMeshes reads
                // in the same order.
                WriteMaterials(writer, meshyChildren, out int[] iMaterials);
                WriteMeshes(writer, meshyChildren, iMaterials, firstMeshUse);

                writer.WriteEndObject();
            }


            // Now for a binary one, we have the JSON, and the binary data.
            if (binaryness) {
                // How many bytes is the JSON part of the file?
                ulong jsonLength = (ulong)sb.Length;

                // Rounds up to a multiple of 4, as GLB chunks require: 1001 becomes 1004 and 1000
                // stays 1000; spaces fill the gap later.
                ulong jsonSanitisedLength = (jsonLength + 3) & ~3UL;

                // This is just a sanity check
                if (jsonSanitisedLength >> 31 > 0UL)
                    throw new FileTooLargeForFormatException();

                // How long is the binary part?
                ulong binaryLength = (ulong)bufferBinaryIfNeeded.Length;

                // The header is 12 bytes and each chunk has an 8-byte length-and-type prefix; e.g.
                // JSON padded to 1004 and 328 binary bytes give 12+1012+336 = 1360. The binary
                // part needs no padding because each element size in the views (12, 12, 4 and 4
                // bytes) is a multiple of 4.
                ulong totalLength = 12UL + (8UL + jsonSanitisedLength) + (8UL + binaryLength);
                // This is just a sanity check
                if (binaryLength >> 31 > 0UL)
                    throw new FileTooLargeForFormatException();

                // This is just a sanity check
                if (totalLength >> 32 > 0UL)
                    throw new FileTooLargeForFormatException();

                // File.Create replaces any existing file at saveAs.
                using (FileStream binaryWriter = File.Create(saveAs)) {

                    // Magic number
                    WriteUint32(binaryWriter, 0x46546C67);
                    // Version 2
                    WriteUint32(binaryWriter, 0x00000002);
                    // Data will be the Whole Shebang
                    WriteUint32(binaryWriter, (uint)totalLength);

                    // Chunk 1 Length (the JSON length)
                    WriteUint32(binaryWriter, (uint)jsonSanitisedLength);
                    // "JSON"
                    WriteUint32(binaryWriter, 0x4E4F534A);
                    byte[] jsonBytes = new byte[jsonLength];
                    // The fast path reads the builder's internal chunks directly; when those
                    // private fields are not found it returns false and the per-index copy below
                    // runs instead.
                    bool withUnsafe = CopyStringBuilderToByteArrayUsingReflection(sb, jsonBytes);
                    if (!withUnsafe) {
                        for (int i = 0; i < (uint)jsonLength; i++)
                            jsonBytes[i] = (byte)sb[i];
                    }

                    binaryWriter.Write(jsonBytes, 0, (int)jsonLength);

                    // Pad with spaces to 4 byte boundary.
                    byte space = 32;
                    // Pads from the real JSON length up to the rounded length; trailing spaces
                    // keep the JSON valid.
                    for (uint i = (uint)jsonLength; i < (uint)jsonSanitisedLength; i++)
                        binaryWriter.WriteByte(space);


                    // The binary chunk header follows at once; its length is the buffer size that
                    // WriteBufferViews computed.
                    WriteUint32(binaryWriter, (uint)binaryLength);
                    // "BIN\0"
                    WriteUint32(binaryWriter, 0x004E4942);

                    binaryWriter.Write(bufferBinaryIfNeeded, 0, (int)binaryLength);
                }
            }
            else
                File.WriteAllText(saveAs, sb.ToString(), Encoding.ASCII);
        } catch (Exception e) {
            throw e;
        }
    }

    /// <summary>
    /// Copies a StringBuilder's characters into jsonBytes, one byte per char (its low byte), by
    /// reading StringBuilder's private chunk fields through reflection. It returns false without
    /// copying when any of those fields is missing on the running runtime. jsonBytes must be at
    /// least sb.Length long.
    /// </summary>
    static bool CopyStringBuilderToByteArrayUsingReflection(StringBuilder sb, byte[] jsonBytes) {
        var fieldInfoChunkChars = typeof(StringBuilder).GetField("m_ChunkChars", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        var fieldInfoChunkPrevious = typeof(StringBuilder).GetField("m_ChunkPrevious", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        var fieldInfoChunkOffset = typeof(StringBuilder).GetField("m_ChunkOffset", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        var fieldInfoChunkLength = typeof(StringBuilder).GetField("m_ChunkLength", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

        // All four fields are needed; with any one missing the walk below would lack lengths,
        // offsets or links.
        if (fieldInfoChunkChars == null || fieldInfoChunkPrevious == null || fieldInfoChunkOffset == null || fieldInfoChunkLength == null)
            return false;
        // The current chunk (special bubble reverse linked list chunk stuff)
        StringBuilder ourSB = sb;

        // Chunks are visited from last to first, but each one writes at its own m_ChunkOffset, so
        // the visiting order does not change the result; e.g. chunks at offsets 0 and 16 fill
        // bytes 0..15 and 16 onward.
        do {
            // How many chars are there in ourSB.m_ChunkChars?
            int m_ChunkLength = (int)fieldInfoChunkLength.GetValue(ourSB);

            // The actual string .net stores is also a bubble reverse linked list. The object ourSB.m_ChunkChars references an array that contains a slice of the string.
            char[] m_ChunkChars = (char[])fieldInfoChunkChars.GetValue(ourSB);

            // Where does the slice of the string in m_ChunkChars occupy?
            int m_ChunkOffset = (int)fieldInfoChunkOffset.GetValue(ourSB);

            // Cast the chars in this part of the string into the jsonBytes.
            for (int i = 0; i < m_ChunkLength; i++)
                jsonBytes[m_ChunkOffset + i] = (byte)m_ChunkChars[i];

            // ourSB is a bubble reverse linked list of subdivisions of the string.
            // Take the next one. This is a chain of StringBuilder instances.
            ourSB = (StringBuilder)fieldInfoChunkPrevious.GetValue(ourSB);
        } while (ourSB != null);
        return true;
    }

    /// <summary>
    /// Writes one glTF mesh per meshy stub, in the given order, so the node "mesh" values from
    /// WriteNodes line up. Each mesh has a single triangle primitive whose four accessor indices
    /// come from the stub's first-use mesh index. Stubs sharing a MeshPtr therefore point at the
    /// same accessors while each still gets its own mesh entry.
    /// </summary>
    private static void WriteMeshes(JsonWriter writer, IfcStub[] stubs, int[] iMaterials, Dictionary<IntPtr, int> firstMeshUse) {
        writer.WritePropertyName("meshes");
        writer.WriteStartArray();

        int matCount = 0;

        foreach (var stub in stubs) {
            // Throws KeyNotFoundException if WriteNodes did not register this MeshPtr; WriteNodes
            // registers each meshy stub it visits.
            int firstMeshUseAt = firstMeshUse[stub.MeshPtr];
            writer.WriteStartObject();
            writer.WritePropertyName("primitives");
            writer.WriteStartArray();
            writer.WriteStartObject();
            writer.WritePropertyName("mode");
            writer.WriteValue(PrimitiveType.TRIANGLES);
            writer.WritePropertyName("attributes");
            writer.WriteStartObject();
            writer.WritePropertyName("POSITION");
            writer.WriteValue(firstMeshUseAt * BuffersPerMesh + PositionBuffer);
            writer.WritePropertyName("NORMAL");
            writer.WriteValue(firstMeshUseAt * BuffersPerMesh + NormalBuffer);
            writer.WritePropertyName("COLOR_0");
            writer.WriteValue(firstMeshUseAt * BuffersPerMesh + Color0Buffer);
            writer.WriteEndObject();
            writer.WritePropertyName("indices");
            writer.WriteValue(firstMeshUseAt * BuffersPerMesh + indicesBuffer);
            writer.WritePropertyName("material");
            // matCount walks iMaterials in step with stubs, which WriteMaterials filled in the
            // same order.
            writer.WriteValue(iMaterials[matCount]);
            writer.WriteEndObject();
            writer.WriteEndArray();
            writer.WriteEndObject();

            matCount++;
        }

        writer.WriteEndArray();
    }

    /// <summary>
    /// Writes the materials array and records which material each stub uses; stubs with the same
    /// ARGB key share one material through meshMatChannel. With writeVertexColors fixed to true,
    /// every key is 0xFFFFFFFF. So, for non-empty stubs, exactly one white, fully opaque material
    /// is written and each iMaterials entry is 0. The visible colour then comes from the COLOR_0
    /// vertex attribute, which glTF multiplies by baseColorFactor.
    /// </summary>
    private static void WriteMaterials(JsonWriter writer, IfcStub[] stubs, out int[] iMaterials) {
        int distinctMatsNow = 0;
        iMaterials = new int[stubs.Length];
        Dictionary<uint, int> meshMatChannel = new();

        writer.WritePropertyName("materials");
        writer.WriteStartArray();

        int matIndex = 0;

        foreach (var stub in stubs) {
            // This setting should result in not writing up a compendious material per face colour, but simply writing a reference to the vertex colour.
            bool writeVertexColors = true;

            uint theeffectiveRGBOnly;
            if (writeVertexColors)
                theeffectiveRGBOnly = 0xFFFFFF;
            else
                theeffectiveRGBOnly = stub.EffectiveRGBOnly;

            // Masks to RGB and forces alpha to 0xFF; e.g. 0x00FFFFFF becomes 0xFFFFFFFF.
            theeffectiveRGBOnly &= 0x00FFFFFF;
            theeffectiveRGBOnly |= 0xFF000000;

            if (!meshMatChannel.TryGetValue(theeffectiveRGBOnly, out int iMaterial)) {
                iMaterial = distinctMatsNow++;
                meshMatChannel[theeffectiveRGBOnly] = iMaterial;
                writer.WriteStartObject();

                // Each channel is scaled from 0..255 to 0..1, so 0xFF gives 1.0.
                float a = (theeffectiveRGBOnly >> 24) / 255.0f;
                float r = ((theeffectiveRGBOnly >> 16) & 0xFF) / 255.0f;
                float g = ((theeffectiveRGBOnly >> 8) & 0xFF) / 255.0f;
                float b = (theeffectiveRGBOnly & 0xFF) / 255.0f;

                // BLEND lets the per-vertex alpha from COLOR_0 make glass faces see-through.
                writer.WritePropertyName("alphaMode");
                writer.WriteValue("BLEND");

                writer.WritePropertyName("doubleSided");
                writer.WriteValue(true);

                writer.WritePropertyName("pbrMetallicRoughness");
                writer.WriteStartObject();

                writer.WritePropertyName("baseColorFactor");
                writer.WriteStartArray();
                // ECS Map Colours colours are re-ordered to: Alpha, Red, Green, then Blue.
                // glTF / OpenGL / https://learnopengl.com/Getting-started/Textures says: Red, Green, then Blue, then Alpha.
                // Earlier on, we decoded those into literal Alpha, Red, Green, Blue. 
                writer.WriteValue(r);
                writer.WriteValue(g);
                writer.WriteValue(b);
                writer.WriteValue(a);
                writer.WriteEndArray();

                writer.WritePropertyName("metallicFactor");
                writer.WriteValue(0.0);
                writer.WritePropertyName("roughnessFactor");
                writer.WriteValue(0.5);
                writer.WriteEndObject();

                writer.WriteEndObject();
            }

            iMaterials[matIndex++] = iMaterial;
        }

        writer.WriteEndArray();
    }

    /// <summary>
    /// Splits a packed colour into channels by byte position. On a little-endian machine byte 3 is
    /// alpha and bytes 2, 1 and 0 are red, green and blue, so 0x80FF0000 gives red 255 and alpha
    /// 128.
    /// </summary>
    static void ExtractChannels(uint colour, out byte red, out byte green, out byte blue, out byte alpha) {
        var c = BitConverter.GetBytes(colour);
        red = c[2];
        green = c[1];
        blue = c[0];
        alpha = c[3];
    }


    /// <summary>
    /// Writes the four accessors of each distinct mesh in the same order as the views, so accessor
    /// k*4+s reads bufferView k*4+s. Geometry is recomputed with DeshareNormals, whose output must
    /// match what WriteBuffers stores. Positions, normals and colours all count the de-shared
    /// vertices, and indices count the indices. min and max come from the data: per-axis bounds for
    /// positions and normals, per-channel bounds in 0..255 byte units for colours, and a single
    /// value for indices.
    /// </summary>
    private static void WriteAccessors(JsonWriter writer, IfcStub[] stubs, IDC dc, Dictionary<IntPtr, int> firstMeshUse) {
        writer.WritePropertyName("accessors");
        writer.WriteStartArray();

        foreach (IfcStub stub in stubs) {
            // Our meshes are unshared via DeShareNormals, and we append mesh data to the same buffer.

            int firstMeshUseAt = firstMeshUse[stub.MeshPtr];

            Vector3 min = new();
            Vector3 max = new();

            DeshareNormals(stub, dc, out var indicesInto, out var positions, out var normals, out var colours);
            int indicesCount = indicesInto.Count;
            int vertexCount = positions.Count;
            // But our colours here came from uint colours - they are each different colours. 
            int colourCount = colours.Count;

            // Each Include widens the bounds from Range3.Empty; for a mesh with no vertices they
            // stay Empty.
            Range3 positionsMinMax = Range3.Empty;
            for (int ix = 0; ix < positions.Count; ix++) {
                Vector3 pos = positions[ix];
                positionsMinMax.Include(in pos);
            }

            Range3 normalsMinMax = Range3.Empty;
            // Normals have one entry per position, so positions.Count also bounds this loop.
            for (int ix = 0; ix < positions.Count; ix++) {
                Vector3 normal = normals[ix];
                normalsMinMax.Include(in normal);
            }

            Range1 rangeR = Range1.Empty;
            Range1 rangeG = Range1.Empty;
            Range1 rangeB = Range1.Empty;
            Range1 rangeA = Range1.Empty;

            // Channel ranges keep raw byte values; e.g. the colours 0xFF808080 and 0xFFFFFFFF give
            // red 128..255 and alpha 255..255.
            for (int ix = 0; ix < colourCount; ix++) {
                ExtractChannels(colours[ix], out byte bR, out byte bG, out byte bB, out byte bA);
                float R = bR;
                rangeR.Include(in R);
                float G = bG;
                rangeG.Include(in G);
                float B = bB;
                rangeB.Include(in B);
                float A = bA;
                rangeA.Include(in A);
            }

            min = positionsMinMax.Min;
            max = positionsMinMax.Max;

            Range1 indicesMinMax = Range1.Empty;
            foreach (uint indice in indicesInto) {
                float val = indice;
                indicesMinMax.Include(in val);
            }

            // First, we write a load of accessors for the mesh.
            for (int i = 0; i < BuffersPerMesh; i++) {
                writer.WriteStartObject();

                writer.WritePropertyName("bufferView");
                writer.WriteValue(firstMeshUseAt * BuffersPerMesh + i);

                writer.WritePropertyName("componentType");
                // case 0 is PositionBuffer: positions and normals are floats, colours are unsigned
                // bytes, and indices are 32-bit unsigned.
                switch (i) {
                    case 0:
                        writer.WriteValue(DataType.FLOAT);
                        break;
                    case Color0Buffer:
                        writer.WriteValue(DataType.UNSIGNED_BYTE);
                        break;
                    case indicesBuffer:
                        writer.WriteValue(DataType.UNSIGNED_INT);
                        break;
                    default:
                        // normals
                        writer.WriteValue(DataType.FLOAT);
                        break;
                }

                writer.WritePropertyName("count");
                // All vertex attributes have one element per de-shared vertex; only the index
                // accessor counts indices.
                if (i != indicesBuffer)
                    writer.WriteValue(vertexCount);
                else
                    writer.WriteValue(indicesCount);

                // glTF reads normalized unsigned bytes as 0..1, so 255 becomes 1.0.
                if (i == Color0Buffer) {
                    writer.WritePropertyName("normalized");
                    writer.WriteValue(true);
                }

                // The colour slot leaves wr empty and takes its bounds from the channel ranges
                // instead.
                WideRange3 wr = WideRange3.Empty;
                switch (i) {
                    case PositionBuffer:
                        wr.Include(max.Wide);
                        wr.Include(min.Wide);
                        break;
                    case NormalBuffer:
                        wr.Include(normalsMinMax.Max.Wide);
                        wr.Include(normalsMinMax.Min.Wide);
                        break;
                    // Scalar index bounds use only the X axis.
                    case indicesBuffer:
                        wr.X.Include(indicesMinMax.Max);
                        wr.X.Include(indicesMinMax.Min);
                        break;
                }

                writer.WritePropertyName("max");
                writer.WriteStartArray();
                // The number of values must match the type written below: three for VEC3, four for
                // VEC4, one for SCALAR.
                if (i != Color0Buffer) {
                    writer.WriteValue(wr.X.Max);
                    if (i == PositionBuffer || i == NormalBuffer) {
                        writer.WriteValue(wr.Y.Max);
                        writer.WriteValue(wr.Z.Max);
                    }
                }
                else {
                    writer.WriteValue(rangeR.Max);
                    writer.WriteValue(rangeG.Max);
                    writer.WriteValue(rangeB.Max);
                    writer.WriteValue(rangeA.Max);
                }
                writer.WriteEndArray();

                writer.WritePropertyName("min");
                writer.WriteStartArray();
                if (i != Color0Buffer) {
                    writer.WriteValue(wr.X.Min);
                    if (i == PositionBuffer || i == NormalBuffer) {
                        writer.WriteValue(wr.Y.Min);
                        writer.WriteValue(wr.Z.Min);
                    }
                }
                else {
                    writer.WriteValue(rangeR.Min);
                    writer.WriteValue(rangeG.Min);
                    writer.WriteValue(rangeB.Min);
                    writer.WriteValue(rangeA.Min);
                }
                writer.WriteEndArray();


                writer.WritePropertyName("type");
                switch (i) {
                    case PositionBuffer:
                    case NormalBuffer:
                        writer.WriteValue("VEC3");
                        break;
                    case Color0Buffer:
                        writer.WriteValue("VEC4");
                        break;
                    case indicesBuffer:
                        writer.WriteValue("SCALAR");
                        break;
                }
                writer.WriteEndObject();
            }
        }
        writer.WriteEndArray();
    }

    /// <summary>
    /// Allocates the single shared buffer at the size WriteBufferViews totalled. It fills it mesh
    /// by mesh with positions, normals, RGBA colours and uint32 indices, in the order and sizes the
    /// views describe. For .glb the bytes are returned for the binary chunk; otherwise they are
    /// embedded as a base64 data URI and null is returned. Throws FileTooLargeForFormatException
    /// for lengths above int.MaxValue.
    /// </summary>
    private static byte[] WriteBuffers(JsonWriter writer, long bufferLength, IfcStub[] stubs, IDC dc, bool binary) {
        // We need to regenerate the buffer here because of the way DeShareNormals doesn't know how many buffers per stub or anything.
        if (bufferLength > int.MaxValue)
            throw new FileTooLargeForFormatException();
        byte[] stream = new byte[bufferLength];

        writer.WritePropertyName("buffers");
        writer.WriteStartArray();
        writer.WriteStartObject();
        writer.WritePropertyName("byteLength");
        writer.WriteValue(bufferLength);
        // For text output, the "uri" property name is written now and its value only after the
        // loop, once the bytes exist.
        if (!binary)
            writer.WritePropertyName("uri");

        int byteOffset = 0;

        foreach (IfcStub stub in stubs) {
            DeshareNormals(stub, dc, out var indices, out var positions, out var normals, out var colours);
            int indicesOutCount = indices.Count;
            int positionsCount = positions.Count;
            int coloursCount = colours.Count;
            // Each position takes 12 bytes, its X, Y and Z floats in the machine byte order from
            // BitConverter.
            for (int i = 0; i < positionsCount; i++) {
                var data = BitConverter.GetBytes(positions[i].X);
                data.CopyTo(stream, byteOffset);
                data = BitConverter.GetBytes(positions[i].Y);
                byteOffset += data.Length;
                data.CopyTo(stream, byteOffset);
                data = BitConverter.GetBytes(positions[i].Z);
                byteOffset += data.Length;
                data.CopyTo(stream, byteOffset);
                byteOffset += data.Length;
            }

            for (int i = 0; i < positionsCount; i++) {
                var data = BitConverter.GetBytes(normals[i].X);
                data.CopyTo(stream, byteOffset);
                byteOffset += data.Length;
                data = BitConverter.GetBytes(normals[i].Y);
                data.CopyTo(stream, byteOffset);
                byteOffset += data.Length;
                data = BitConverter.GetBytes(normals[i].Z);
                data.CopyTo(stream, byteOffset);
                byteOffset += data.Length;
            }

            // Colours are stored as R, G, B, A bytes, 4 per vertex, matching the VEC4
            // unsigned-byte accessor.
            for (int i = 0; i < coloursCount; i++) {
                ExtractChannels(colours[i], out byte r, out byte g, out byte b, out byte a);
                stream[byteOffset++] = r;
                stream[byteOffset++] = g;
                stream[byteOffset++] = b;
                stream[byteOffset++] = a;
            }

            // Indices are 4-byte uint values and fill the last block of the mesh's data.
            for (int i = 0; i < indicesOutCount; i++) {
                var data = BitConverter.GetBytes(indices[i]);
                data.CopyTo(stream, byteOffset);
                byteOffset += data.Length;
            }
        }
        if (!binary) {
            // WriteRawValue opens the JSON string, so the writer treats "uri" as having a value.
            // The base64 text and the closing quote are appended raw, with no escaping, which
            // base64 characters never need.
            writer.WriteRawValue("\"data:application/octet-stream;base64,");
            writer.WriteRaw(Convert.ToBase64String(stream));
            writer.WriteRaw("\"");
        }
        writer.WriteEndObject();
        writer.WriteEndArray();

        return binary ? stream : null;
    }


    /// <summary>
    /// Writes four views per distinct mesh into buffer 0, laid back to back, and returns the total
    /// byte length that WriteBuffers then allocates and fills. Sizes come from DeshareNormals:
    /// positions and normals take 12 bytes per vertex, colours 4 per vertex and indices 4 per
    /// index. For example, 10 vertices and 12 indices give views of 120, 120, 40 and 48 bytes and
    /// advance the offset by 328.
    /// </summary>
    private static long WriteBufferViews(JsonWriter writer, IfcStub[] stubs, IDC dc) {
        long runningOffset = 0;
        // Now we get the BufferViews sorted out. 

        // In real GLTF, there is a buffer per usage, not per sub-piece. We're jjust slapping lots of tiny buffers onto the end of the one buffer blob.
        writer.WritePropertyName("bufferViews");
        writer.WriteStartArray();

        for (int p = 0; p < stubs.Length; p++) {
            // Our meshes are unshared via DeShareNormals, and we append mesh data to the same buffer.

            IfcStub stub = stubs[p];


            DeshareNormals(stub, dc, out var indices, out var positions, out var normals, out var colours);
            int indicesOutCount = indices.Count;
            int positionsCount = positions.Count;


            // Vertex attribute views get the array-buffer target and a byteStride equal to their
            // element size; the index view gets the element-array target and no stride.
            for (int i = 0; i < BuffersPerMesh; i++) {
                int N = 0, N2 = 0;
                switch (i) {
                    case PositionBuffer:
                    case NormalBuffer: {
                            // 3 for dimension of vector, 4 for bytes per dimension (float)
                            N = 3 * sizeof(float);
                            N2 = N * positionsCount;
                        }
                        break;
                    case Color0Buffer: {
                            // 4 for RGBA
                            N = 4 * sizeof(byte);
                            // The colour count equals the vertex count because each de-shared
                            // vertex stores one colour.
                            N2 = N * positionsCount;
                        }
                        break;
                    case indicesBuffer: {
                            // We have N bytes per index, N = sizeof(indices type)
                            N = sizeof(uint);
                            N2 = N * indicesOutCount;
                        }
                        break;
                    default:
                        Debug.Assert(false);
                        break;
                }

                writer.WriteStartObject();
                writer.WritePropertyName("buffer");
                writer.WriteValue(0);
                writer.WritePropertyName("byteOffset");
                writer.WriteValue(runningOffset);
                writer.WritePropertyName("byteLength");
                writer.WriteValue(N2);
                writer.WritePropertyName("target");
                if (i != indicesBuffer) {
                    writer.WriteValue(BufferType.ARRAY_BUFFER);
                    writer.WritePropertyName("byteStride");
                    writer.WriteValue(N);
                    runningOffset += N2;
                }
                else {
                    writer.WriteValue(BufferType.ELEMENT_ARRAY_BUFFER);
                    runningOffset += N2;
                }
                writer.WriteEndObject();
            }
        }
        writer.WriteEndArray();
        return runningOffset;
    }

    /// <summary>
    /// Writes one glTF node per stub, with its index equal to its position in stubs so the children
    /// lists line up. For a meshy stub it registers the MeshPtr in firstMeshUse the first time it
    /// is seen and adds that stub to the returned list. The "mesh" value, though, counts meshy
    /// stubs in order, matching WriteMeshes. Each node gets a name from GlobalId, a matrix, its
    /// children and custom extras.
    /// </summary>
    private static IfcStub[] WriteNodes(JsonWriter writer, IDC dc, IfcStub[] stubs, out Dictionary<IntPtr, int> firstMeshUse, List<int>[] parentToChild) {
        firstMeshUse = new();
        List<IfcStub> meshUses = new();

        int nextIndex = 0;

        writer.WritePropertyName("nodes");
        writer.WriteStartArray();

        for (int i = 0; i < stubs.Length; i++) {
            IfcStub stub = stubs[i];

            writer.WriteStartObject();

            if (stub.MeshyNode) {
                // Assemble the meshScene info.
                if (!firstMeshUse.TryGetValue(stub.MeshPtr, out int meshIndex)) {
                    // The new index equals the count before insertion, so indices run 0, 1, 2 in
                    // the same order as meshUses.
                    meshIndex = firstMeshUse.Count;
                    firstMeshUse[stub.MeshPtr] = meshIndex;
                    meshUses.Add(stub);
                }

                writer.WritePropertyName("mesh");
                // Counts every meshy stub, shared mesh or not; e.g. two stubs sharing one MeshPtr
                // get meshes 0 and 1, but both use accessor group 0.
                writer.WriteValue(nextIndex++);
            }


            writer.WritePropertyName("name");
            writer.WriteValue(stub.GlobalId.ToString());

            // Compute a relative matrix if possible.
            Matrix44 m = stub.Obj2World;
            // When the parent is a stub, the world matrix is multiplied by the inverse of the
            // parent's world matrix to give a transform relative to the parent, since glTF
            // composes each child's transform with its parent's.
            if (stub.Parent is IfcStub parentStub && parentStub != stub) {
                var mParent = parentStub.Obj2World;
                m = m * (Matrix)mParent.Inverted;
            }

            // Project nodes get an extra 180-degree turn about Z.
            if (stub.ClassID == ClassID.IfcProject || stub.ClassID == ClassID.IfcProject4) {
                m = ((Matrix)m).RotateZ180;
            }

            WriteMatrix(writer, in m);


            // In glTF, parent-child relationship is expressed in the child, rather than being
            // a top-level thing. I.e. child says, "my parent is X", not "my child is Y". This
            // is analogous to Revit's "Level" - a host-level property.
            if (parentToChild != null) {
                // Requires parentToChild to hold one list per stub, as
                // GetParentToChildRelationships builds it.
                List<int> childList = parentToChild[i];
                if (childList.Count > 0) {
                    writer.WritePropertyName("children");
                    writer.WriteStartArray();

                    for (int c = 0; c < childList.Count; c++)
                        writer.WriteValue(childList[c]);

                    writer.WriteEndArray();
                }
            }

            writer.WritePropertyName("extras");
            writer.WriteStartObject();

            // Following are completely custom extras
            writer.WritePropertyName("classID");
            writer.WriteValue((int)stub.ClassID);

            writer.WritePropertyName("predef");
            writer.WriteValue(stub.PredefinedType);

            // In binary format, these are >not< custom: they are explicitly in the spectation.
            // Thus, a .glb will automatically use them for trivial mesh materials.
            // We write them down here for comparing against the eventual proper actual materials, i.e. if someone uses the Export Meshes API thing.
            if (stub.MeshyNode) {
                (int transparentInds, int transparentVerts) = DeshareNormals(stub, dc,
                    out var indices, out var positionsOut, out var normalsOut, out var coloursOut);

                // These are the counts of the glass part, which DeshareNormals places after the
                // solid part: the indices and vertices of faces whose alpha is below 0xFF.
                writer.WritePropertyName("transparentInds");
                writer.WriteValue(transparentInds);

                writer.WritePropertyName("transparentVerts");
                writer.WriteValue(transparentVerts);

                // ECS Map Colours colours are re-ordered to: Alpha, Red, Green, then Blue.

                uint colour = stub.EffectiveRGBOnly | 0xFF000000;

                // Decodes channels as WriteMaterials does, but from the stub's own RGB with alpha
                // forced to 0xFF, so these extras keep the per-stub colour that the shared
                // material leaves out.
                float a = (colour >> 24) / 255.0f;
                float r = ((colour >> 16) & 0xFF) / 255.0f;
                float g = ((colour >> 8) & 0xFF) / 255.0f;
                float b = (colour & 0xFF) / 255.0f;

                writer.WritePropertyName("baseColorFactorPROMOTED");
                writer.WriteStartArray();
                // ECS Map Colours colours are re-ordered to: Alpha, Red, Green, then Blue.
                // glTF / OpenGL / https://learnopengl.com/Getting-started/Textures says: Red, Green, then Blue, then Alpha.
                // Earlier on, we decoded those into literal Alpha, Red, Green, Blue. 
                writer.WriteValue(r);
                writer.WriteValue(g);
                writer.WriteValue(b);
                writer.WriteValue(a);
                writer.WriteEndArray();

                writer.WritePropertyName("metallicFactorPROMOTED");
                writer.WriteValue(0.0);
                writer.WritePropertyName("roughnessFactorPROMOTED");
                writer.WriteValue(0.5);

            }

            writer.WriteEndObject();
            writer.WriteEndObject();
        }

        writer.WriteEndArray();

        return meshUses.ToArray();
    }

    /// <summary>
    /// Selects scene 0 as the default scene and records the project's solar position as a
    /// three-value array in the root extras.
    /// </summary>
    private static void WriteScene(JsonWriter writer, ProjectData projectData) {
        writer.WritePropertyName("scene");
        writer.WriteValue(0);

        writer.WritePropertyName("extras");
        writer.WriteStartObject();
        writer.WritePropertyName("solarPosition");
        writer.WriteStartArray();
        writer.WriteValue(projectData.SolarPosition.X);
        writer.WriteValue(projectData.SolarPosition.Y);
        writer.WriteValue(projectData.SolarPosition.Z);
        writer.WriteEndArray();

        writer.WriteEndObject();
    }

    /// <summary>
    /// Writes a single scene whose root list holds only node 0, the first stub of the array; other
    /// nodes are in the scene only if reachable from it through children.
    /// </summary>
    private static void WriteScenes(JsonWriter writer, IfcStub[] stubs) {
        writer.WritePropertyName("scenes");
        writer.WriteStartArray();

        writer.WriteStartObject();
        writer.WritePropertyName("nodes");
        writer.WriteStartArray();
        writer.WriteValue(0);
        writer.WriteEndArray();
        writer.WritePropertyName("name");
        writer.WriteValue("AuxScene");
        writer.WriteEndObject();

        writer.WriteEndArray();
    }

    /// <summary>
    /// Marks the file as glTF 2.0 and names the generator.
    /// </summary>
    private static void WriteAsset(JsonWriter writer) {
        writer.WritePropertyName("asset");
        writer.WriteStartObject();

        writer.WritePropertyName("version");
        writer.WriteValue("2.0");

        writer.WritePropertyName("generator");
        writer.WriteValue("Garbelio.BIMViewer");

        writer.WriteEndObject();
    }

    /// <summary>
    /// Writes the 16 matrix entries in the order M00, M01, M02, M03, M10 and so on, with the first
    /// index changing slowest.
    /// </summary>
    private static void WriteMatrix(JsonWriter writer, in Matrix44 m) {
        writer.WritePropertyName("matrix");
        writer.WriteStartArray();
        writer.WriteValue(m.M00);
        writer.WriteValue(m.M01);
        writer.WriteValue(m.M02);
        writer.WriteValue(m.M03);

        writer.WriteValue(m.M10);
        writer.WriteValue(m.M11);
        writer.WriteValue(m.M12);
        writer.WriteValue(m.M13);

        writer.WriteValue(m.M20);
        writer.WriteValue(m.M21);
        writer.WriteValue(m.M22);
        writer.WriteValue(m.M23);

        writer.WriteValue(m.M30);
        writer.WriteValue(m.M31);
        writer.WriteValue(m.M32);
        writer.WriteValue(m.M33);
        writer.WriteEndArray();
    }

    /// <summary>
    /// Key for de-duplicating vertices in Partition: two corners merge only when position, normal
    /// and colour are all equal.
    /// </summary>
    private struct PosNormCol : IEquatable<PosNormCol> {
        internal Vector3 position;
        internal Vector3 normal;
        internal uint colour;

        internal PosNormCol(in Vector3 pos, in Vector3 normal, uint colour) {
            this.position = pos;
            this.normal = normal;
            this.colour = colour;
        }

        public bool Equals(PosNormCol other) {
            return position.Equals(other.position) && normal.Equals(other.normal) && colour == other.colour;
        }
    }

    /// <summary>
    /// Collects triangle corners for one part of a mesh, giving each distinct
    /// position-normal-colour triple one vertex and recording one index per corner. The three
    /// output lists always grow together, so their counts stay equal, and indicesOut grows by one
    /// on each AddVertex.
    /// </summary>
    private class Partition {
        uint indicesAdded = 0;
        // The position, normal, colour triple targets the index inside positionsOut, normalsOut and coloursOut.
        internal List<uint> indicesOut = new();
        internal List<Vector3> positionsOut = new();
        internal List<Vector3> normalsOut = new();
        internal List<uint> coloursOut = new();

        Dictionary<PosNormCol, uint> dict = new Dictionary<PosNormCol, uint>();

        public Partition() {
        }

        /// <summary>
        /// Example: adding the same corner twice with the same normal and colour yields indices 0,
        /// 0 and one vertex; a different normal then adds vertex 1.
        /// </summary>
        internal void AddVertex(in Vector3 pos, in Vector3 normal, in uint colour) {
            PosNormCol key = new(in pos, in normal, colour);
            if (!dict.TryGetValue(key, out uint idx)) {
                idx = indicesAdded++;
                positionsOut.Add(pos);
                normalsOut.Add(normal);
                coloursOut.Add(colour);
                dict[key] = idx;
            }

            indicesOut.Add(idx);
        }

        /// <summary>
        /// Appends another partition after this one; e.g. with 5 vertices here, the other part's
        /// index 2 becomes 7. The dictionary is not merged, so AddVertex after Append would not
        /// find the appended vertices.
        /// </summary>
        internal void Append(Partition second) {
            // Because our index are 0..positionsOut.Count-1,
            // We must shuffle their indexings by how many vertexes we have.
            int N = positionsOut.Count;
            foreach (uint x in second.indicesOut)
                indicesOut.Add((uint)((int)x + N));

            // Then we append each part.
            positionsOut.AddRange(second.positionsOut);
            normalsOut.AddRange(second.normalsOut);
            coloursOut.AddRange(second.coloursOut);
        }
    }

    /// <summary>
    /// Turns a stored mesh into per-face vertices. For each triangle it computes one face normal
    /// and one colour, then adds the three corners, de-duplicated, to either the solid or the glass
    /// partition; glass is appended after solid. Every buffer, view and accessor writer calls this
    /// repeatedly and depends on identical results each time. Returns the glass part's index and
    /// vertex counts, which sit at the end of the outputs.
    /// </summary>
    static (int transparentInds, int transparentVerts) DeshareNormals(IfcStub stub, IDC dc, out List<uint> indicesOut, out List<Vector3> positionsOut, out List<Vector3> normalsOut, out List<uint> coloursOut) {
        // Uses the highest level of detail for both the sizes and the data fetch.
        dc.GetMeshStats(stub.MeshPtr, out var indCount, out var vertCount, out var coloursCount, LodMode.Max);

        var inds = new uint[indCount];
        var vpos = new Vector3[vertCount];
        var norm = new ZeroableNormal[vertCount];
        var colors = new uint[coloursCount];
        dc.GetMeshData(stub.MeshPtr, inds, vpos, colors, norm);

        // Now we articulate each face as its own polygon => each face may use the same vertices as
        // another face, but may need a different normal.
        // There might also be vertexes which are used by >no< faces, well, no time to worry about that.
        // We split transparent faces into their own separate buffers, to build a SOLID part and a GLASS part.
        Partition solidPart = new();
        Partition glassPart = new();

        uint meshTintMaterialCaseRGB = stub.EffectiveRGBOnly;
        meshTintMaterialCaseRGB |= 0xFF000000;

        int i = 0;
        // Assumes indCount is a multiple of 3; each step reads one triangle.
        for (int idx = 0; idx < indCount; idx += 3) {
            Vector3 ab = vpos[inds[idx]];
            Vector3 bc = vpos[inds[idx + 1]];
            Vector3 cd = vpos[inds[idx + 2]];

            // A degenerate triangle gives a NaN normal, which is replaced by +X so the buffer
            // holds finite values.
            var nOrmal = Triangle3.UnitNormalForExport(in ab, in bc, in cd);
            if (float.IsNaN(nOrmal.X)) 
                nOrmal = new Vector3(1, 0, 0);

            // colors holds one entry per triangle, indexed by the triangle counter i; triangles
            // beyond the list take the stub's RGB with full alpha.
            uint face = i < coloursCount ? colors[i] : meshTintMaterialCaseRGB;

            // Only alpha 0xFF counts as solid; any lower alpha, e.g. 0x80FF0000, goes to glass.
            Partition partition = ((face >> 24) == 0xFF ? solidPart : glassPart);
            partition.AddVertex(in ab, in nOrmal, in face);
            partition.AddVertex(in bc, in nOrmal, in face);
            partition.AddVertex(in cd, in nOrmal, in face);

            i++;
        }

        // Counted before Append moves these entries onto the tail of the solid part.
        int transparentInds = glassPart.indicesOut.Count;
        int transparentVerts = glassPart.positionsOut.Count;
        solidPart.Append(glassPart);

        indicesOut = solidPart.indicesOut;
        positionsOut = solidPart.positionsOut;
        normalsOut = solidPart.normalsOut;
        coloursOut = solidPart.coloursOut;
        return (transparentInds, transparentVerts);
    }

    /// <summary>
    /// Thrown when a size exceeds what the 32-bit GLB length fields or the single buffer array
    /// allow.
    /// </summary>
    class FileTooLargeForFormatException : Exception {

        public FileTooLargeForFormatException() : base() {
        }
    }

    /// <summary>
    /// Numeric primitive mode codes from glTF; only TRIANGLES is written, as each mesh's "mode".
    /// </summary>
    enum PrimitiveType {
        POINTS = 0,
        LINES = 1,
        TRIANGLES = 4
    }

    /// <summary>
    /// glTF accessor componentType codes; the values must stay exactly as given.
    /// </summary>
    enum DataType {
        UNSIGNED_BYTE = 0x1401,
        SHORT = 0x1402,
        UNSIGNED_SHORT = 0x1403,
        INT = 0x1404,
        UNSIGNED_INT = 0x1405,
        FLOAT = 0x1406,
    }

    /// <summary>
    /// glTF bufferView target codes, for vertex attributes and for indices.
    /// </summary>
    enum BufferType {
        ARRAY_BUFFER = 0x8892,
        ELEMENT_ARRAY_BUFFER = 0x8893,
    }
}
