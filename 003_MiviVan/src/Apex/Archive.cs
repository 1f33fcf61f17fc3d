/*
 * Reads and writes a binary archive of typed values and node trees, with one object in either
 * storing or loading mode depending on whether a writer or a reader wraps the stream. Each
 * Serialize overload takes its value by ref, so one call writes the value when storing and
 * replaces it with the decoded value when loading, which lets a node's single Serialize method
 * serve both directions. The Version field selects the wire format: small counts are 7-bit
 * variable-length integers, and nodes are prefixed by a class ID (or, below version 5, by
 * type-cache or object-cache codes). An optional table of stream positions is written before the
 * nodes and rewritten in place afterwards, so that a loader can seek straight to a top-level
 * section.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Web;
using System.Runtime.InteropServices;
using System.Drawing;
using System.IO;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using MiviVan;
using MiviVan.Api;

namespace Apex
{
	/// <summary>
	/// Either reader or writer is set, never both, and every method branches on which one is
	/// present, so an instance only reads or only writes for its whole life.
	/// </summary>
	public class Archive : ReferenceLookups
	{
		#region serialization primitives

		/// <summary>
		/// A zero count in place of a class ID marks a null node in all node formats.
		/// </summary>
		const int Terminator = 0;

		/// <summary>
		/// Only the format below version 4 writes this code; the object-cache index of an already
		/// written node follows it.
		/// </summary>
		const int RepeatedNode = 1;

		/// <summary>
		/// Written before a class ID that has not been seen yet, after which that type joins the
		/// cache.
		/// </summary>
		const int NovelClassIDThenNode = 2;

		/// <summary>
		/// A code of this value plus N refers to the Nth cached type, so with three cached types
		/// the third one is written as 10.
		/// </summary>
		const int NthRepeatedNodeThenNode = 8;

		/// <summary>
		/// Created by InitCommon when loading; stays null when storing.
		/// </summary>
		private BinaryReader reader;
		private BinaryWriter writer;
		/// <summary>
		/// Used only by the format below version 4; it holds types and nodes in one list in the
		/// order they were met, so the two sides produce the same indices only if they visit nodes
		/// in the same order.
		/// </summary>
		private List<object> objectCache;
		/// <summary>
		/// Type cache for version 4 nodes; index i is encoded as NthRepeatedNodeThenNode + i.
		/// </summary>
		List<Type> typeCache;

		/// <summary>
		/// Wraps the optional comparison stream passed to the constructor when loading.
		/// </summary>
		BinaryReader reader2;

		/// <summary>
		/// Storing mode is decided solely by whether InitCommon created a writer.
		/// </summary>
		public bool Storing => writer != null;

		private short ReadInt16() => reader.ReadInt16();
		private ushort ReadUInt16() => reader.ReadUInt16();
		private int ReadInt32() => reader.ReadInt32();
		private uint ReadUInt32() => reader.ReadUInt32();
		private long ReadInt64() => reader.ReadInt64();
		private bool ReadBoolean() => reader.ReadBoolean();
		private byte ReadByte() => reader.ReadByte();
		private sbyte ReadSByte() => reader.ReadSByte();
		private float ReadSingle() => reader.ReadSingle();
		private double ReadDouble() => reader.ReadDouble();
		private string ReadString() => reader.ReadString();
		private byte[] ReadBytes(int count) => reader.ReadBytes(count);

		/// <summary>
		/// Loading only, since it goes through the reader's base stream; ReadNode(ref Node, int)
		/// uses it to jump to a recorded section.
		/// </summary>
		public void SeekFromStart(long position)
		{
			reader.BaseStream.Seek(position, SeekOrigin.Begin);
		}

		#endregion

		#region init and close
		/// <summary>
		/// The stream is wrapped and not copied; writes and reads go straight to it, so a seekable
		/// stream is needed for stream positions and for EnsureCountFitsStream's bound check.
		/// </summary>
		public Archive(Stream str, bool storing, Stream comparisonStream = null)
		{
			InitCommon(str, storing, comparisonStream);
		}

		private void InitCommon(Stream str, bool storing, Stream comparisonStream)
		{
			// Resets both counters so a new archive starts counting from zero.
			MaxIfcIDNumber = IfcObjectCount = 0;

			if (storing)
			{
				writer = new BinaryWriter(str);
			}
			else
			{
				reader = new BinaryReader(str);
				// A comparison stream is only picked up in loading mode and is ignored when
				// storing.
				if(comparisonStream != null)
				{
					reader2 = new BinaryReader(comparisonStream);
				}
			}
		}

		/// <summary>
		/// Every format decision reads this field; InitCommon does not set it, so it is 0 until the
		/// caller assigns the archive's version before any Serialize call.
		/// </summary>
		public int Version;

		/// <summary>
		/// Raised while storing each IfcReference link in SerializeNodeReference, including links
		/// to null nodes, which are reported with ID 0.
		/// </summary>
		public RefAddedEventHandler RefAdded;

		/// <summary>
		/// Carries the ID number written for a reference and the node it points to, or null.
		/// </summary>
		public class RefAddedArgs : EventArgs
		{
			public int ID { get; set; }
			public Node Node { get; set; }
		}

		public delegate void RefAddedEventHandler(object sender, RefAddedArgs args);

		#endregion

		#region random access

		/// <summary>
		/// Reset to zero by InitCommon.
		/// </summary>
		public int MaxIfcIDNumber;

		public int IfcObjectCount;

		#endregion

		#region stream positions

		/// <summary>
		/// Stream offset just after the count of stream positions, where the entry table starts;
		/// FinalizeStreamPositions seeks back here to rewrite the table.
		/// </summary>
		private long streamPositionsHeader;

		private List<StreamPosition> streamPositions; //null means instances are embedded

		/// <summary>
		/// Must be called before any node is written and must be paired with
		/// FinalizeStreamPositions afterwards. Storing writes a count and a table of entries whose
		/// positions start at -1, and WriteNode fills those positions in as the matching nodes go
		/// out. Loading reads the count and the entries into streamPositions.
		/// </summary>
		public void SerializeStreamPositions(IfcNode root = null)
		{
			streamPositions = new List<StreamPosition>();

			if (Storing)
			{
				// A null root still leaves an empty list, so later lookups find nothing instead of
				// falling back to embedded nodes.
				if (root == null)
				{
					writer.Write(0); //no root node ⇒ no stream positions
					streamPositionsHeader = writer.BaseStream.Position;
					return;
				}
				// The project and the product-to-group sections are looked up under the
				// file-objects node, and the relation-to-library sections under the root;
				// AddStreamPosition skips any that are missing or empty.
				var f = root.GetIfcNodes<IfcFileObjects>().FirstOrDefault();
				AddStreamPosition(f.GetProject(), false);
				AddStreamPosition(f.GetIfcNodes<IfcFileProducts>().FirstOrDefault(), false);
				AddStreamPosition(f.GetIfcNodes<IfcFileTypes>().FirstOrDefault(), false);
				AddStreamPosition(f.GetIfcNodes<IfcFileProcesses>().FirstOrDefault(), false);
				AddStreamPosition(f.GetIfcNodes<IfcFileResources>().FirstOrDefault(), false);
				AddStreamPosition(f.GetIfcNodes<IfcFileActors>().FirstOrDefault(), false);
				AddStreamPosition(f.GetIfcNodes<IfcFileControls>().FirstOrDefault(), false);
				AddStreamPosition(f.GetIfcNodes<IfcFileGroups>().FirstOrDefault(), false);
				AddStreamPosition(root.GetIfcNodes<IfcFileRelations>().FirstOrDefault(), false);
				AddStreamPosition(root.GetIfcNodes<IfcFileMaterial>().FirstOrDefault(), false);
				AddStreamPosition(root.GetIfcNodes<IfcFileClassification>().FirstOrDefault(), false);
				AddStreamPosition(root.GetIfcNodes<IfcFileProperties>().FirstOrDefault(), false);
				AddStreamPosition(root.GetIfcNodes<IfcFileLibraryInformation>().FirstOrDefault(), false);
				// Each class grouping under the shared node gets its own entry, told apart by
				// ContainsType.
				var shared = root.GetIfcNodes<IfcFileShared>().FirstOrDefault();
				if (shared != null && shared.Nodes != null)
				{
					foreach (var i in shared.Nodes.OfType<IfcFileGroupingByClass>())
					{
						AddStreamPosition(i, true);
					}
				}

				// The count is written first and the header offset is saved after it, so the table
				// that follows can be overwritten in place later.
				writer.Write(streamPositions.Count);
				streamPositionsHeader = writer.BaseStream.Position;
				// Each entry is an int, an int, a bool and a long, 17 bytes, so the rewrite in
				// FinalizeStreamPositions covers exactly the same bytes as this first write.
				WriteStreamPositions();
			}
			else
			{
				// Entries are read in the field order WriteStreamPositions uses: header class ID,
				// sub-type class ID or 0, shared flag, then position.
				int count = ReadInt32();
				for (int i = 0; i < count; i++)
				{
					streamPositions.Add(ReadStreamPosition());
				}
			}
		}

		/// <summary>
		/// Reads one section per requested type and wraps whatever was found in a new grouping
		/// node; types with no section are skipped, so the result may have fewer children than
		/// types.
		/// </summary>
		public INode ReadNode(Type[] types, bool isShared)
		{
			var nodes = new List<INode>();
			foreach (var t in types)
			{
				var node = ReadNode(t, isShared);
				if (node != null)
				{
					nodes.Add(node);
				}
			}
			// Non-shared results are grouped under IfcFileGroups and shared ones under
			// IfcFileShared.
			if(!isShared)
				return new IfcFileGroups(){Nodes = nodes.ToArray()};
			else 
				return new IfcFileShared(){Nodes = nodes.ToArray()};
		}

		/// <summary>
		/// Returns null when no table was read or no entry matches.
		/// </summary>
		public INode ReadNode(Type type, bool isShared)
		{
			if (streamPositions != null)
			{
				Node node = null;
				long position = 0;
				// The first entry with the requested shared flag whose header type is the
				// requested type or a subclass of it wins; FirstOrDefault gives 0 when none
				// matches.
				position = streamPositions.Where(p =>p.IsShared == isShared && type.IsAssignableFrom(p.HeaderType)).Select(s => s.Position).FirstOrDefault();
				// If no header type matches, the entry's grouped class is tried instead, for
				// example asking for a wall class finds the shared grouping whose ContainsType is
				// that class.
				if(position == 0) { 
					position = streamPositions.Where(p => p.IsShared == isShared && p.SubType != null && type.IsAssignableFrom(p.SubType)).Select(s => s.Position).FirstOrDefault();

				}
				// A position of 0 means no match, and -1 means the entry's node was never written,
				// so both are skipped.
				if(position > 0)
				{
					ReadNode(ref node, (int)position);
					return node;
				}
			}
			return null;
		}

		/// <summary>
		/// One table entry: the node's concrete type, the grouped class for class groupings,
		/// whether it lies under the shared node, and its byte offset.
		/// </summary>
		class StreamPosition
		{
			public Type HeaderType;
			public Type SubType;
			public long Position;
			public bool IsShared;
			/// <summary>
			/// A position of -1 marks an entry whose node has not been written yet.
			/// </summary>
			public StreamPosition(bool isShared)
			{
				HeaderType = null;
				SubType = null;
				Position = -1;
				IsShared = isShared;
			}
		}

		/// <summary>
		/// A sub-type ID of 0 stands for no sub-type, the value WriteStreamPositions writes for a
		/// null SubType.
		/// </summary>
		StreamPosition ReadStreamPosition()
		{
			var headerType = GetTypeFromDictionary(ReadInt32());
			var sub = ReadInt32();
			var isShared = ReadBoolean();
			var pos = ReadInt64();
			return new StreamPosition(isShared) { HeaderType = headerType, SubType = sub > 0 ? GetTypeFromDictionary(sub) : null, Position = pos };
		}

		/// <summary>
		/// Called by WriteNode before the node's class ID is written, so the recorded position
		/// points at that class ID and a later seek can read the node with the ordinary ReadNode
		/// path.
		/// </summary>
		void UpdateStreamPositions(INode node, Type type)
		{
			if (streamPositions == null) return;

			var n = node as IfcNode;
			if (n == null) return;

			// Shared nodes are tracked only when they are class groupings; other children of the
			// shared node are not recorded.
			if (n.Parent is IfcFileShared)
			{
				var se = node as IfcFileGroupingByClass;
				if (se != null)
				{
					UpdateStreamPosition(true, type, se.ContainsType);
				}
			}
			else if (n.Parent is IfcFileObjects || node is IfcFileProperties || node is IfcFileRelations || node is IfcFileMaterial || node is IfcFileClassification || node is IfcFileLibraryInformation)
			{
				var se = node as IfcFileGroupingByClass;
				if (se != null)
				{
					UpdateStreamPosition(false, type, se.ContainsType);
				}
				else
				{
					UpdateStreamPosition(false, type, null);
				}
			}
		}

		/// <summary>
		/// Matches on exact types, unlike the IsAssignableFrom lookup used when reading; a node
		/// with no entry is left untracked.
		/// </summary>
		void UpdateStreamPosition(bool isShared, Type headerType, Type subType)
		{
			StreamPosition found = streamPositions.Where(p => p.IsShared == isShared && p.HeaderType == headerType && p.SubType == subType).FirstOrDefault();
			if (found != null)
			{
				// Overwrites the -1 placeholder with the writer's current offset.
				found.Position = writer.BaseStream.Position;
			}
		}

		/// <summary>
		/// Writes the whole table at the writer's current position; the caller is responsible for
		/// seeking to the header first.
		/// </summary>
		void WriteStreamPositions()
		{
			if (streamPositions != null)
			{
				foreach (var p in streamPositions)
				{
					writer.Write(ClassInfo.GetClassInfo(p.HeaderType).CLSID);
					if (p.SubType != null)
						writer.Write(ClassInfo.GetClassInfo(p.SubType).CLSID);
					else
						writer.Write((int)0);
					writer.Write(p.IsShared);
					writer.Write(p.Position);
				}
			}
		}

		/// <summary>
		/// Call after all nodes are written. The writer is left at the end of the table, not at the
		/// end of the stream.
		/// </summary>
		public void FinalizeStreamPositions()
		{
			if (Storing)
			{
				// Seek takes an int offset here, so the header offset is cast down.
				writer.Seek((int)streamPositionsHeader, SeekOrigin.Begin);
				WriteStreamPositions();
			}
		}

		/// <summary>
		/// Nodes with no children get no entry, so empty sections are not in the table and reading
		/// them returns null.
		/// </summary>
		public void AddStreamPosition(IfcNode node, bool isShared = false)
		{
			// Nodes is dereferenced after the null check on the node, so a node whose Nodes is
			// null cannot be passed.
			if (node != null && node.Nodes.Length>0)
			{
				if (node is IfcFileGroupingByClass)
				{
					streamPositions.Add(new StreamPosition(isShared) { HeaderType = node.GetType(), SubType = ((IfcFileGroupingByClass)node).ContainsType });
				}
				else
				{
					streamPositions.Add(new StreamPosition(isShared) { HeaderType = node.GetType() });
				}
			}
		}
		#endregion

		#region All serialization operations
		/// <summary>
		/// Stored as one byte; any nonzero byte reads back as true.
		/// </summary>
		public void Serialize(ref bool v)
		{
			if (writer != null)
				writer.Write((byte)(v ? 1 : 0));
			else
				v = ReadByte() > 0;
		}
		/// <summary>
		/// From version 12, null is byte 2, so false (0), true (1) and null stay distinct. Below
		/// 12, null is byte 0, so a stored false reads back as null.
		/// </summary>
		public void Serialize(ref bool? v)
		{
			byte nullValue = 0;
			if(Version >= 12)
			{
				nullValue = 2;
			}
			if (writer != null)
				writer.Write(v.HasValue ? (byte)(v.Value ? 1 : 0) : nullValue);
			else
			{
				byte val = ReadByte();
				if(val == nullValue)
				{
					v = null;
				}
				else
				{
					v = (val > 0);
				}
			}
		}
		public void Serialize(ref byte v)
		{
			if (writer != null)
				writer.Write(v);
			else
				v = ReadByte();
		}
        /// <summary>
        /// Null is stored as 0, so a stored 0 reads back as null.
        /// </summary>
        public void Serialize(ref byte? v)
        {
            if (writer != null)
                writer.Write(v.HasValue ? v.Value : (byte)0);
            else
            {
                v = ReadByte();
                v = v == 0 ? null : v;
            }
        }
        public void Serialize(ref sbyte v)
		{
			if (writer != null)
				writer.Write(v);
			else
				v = ReadSByte();
		}
        /// <summary>
        /// -128 marks null, and 127 is an escape byte followed by the real value. For example 127
        /// is written as 127, 127 and -128 as 127, -128, so both read back intact through the
        /// second byte.
        /// </summary>
        public void Serialize(ref sbyte? v)
        {
            if (writer != null)
            {
                if (!v.HasValue)
                {
                    writer.Write(sbyte.MinValue);
                }
                else
                {
                    if ((v == -128) || (v == 127))
                    {
                        writer.Write((sbyte)127);
                    }
                    writer.Write(v.Value);
                }
            }
            else
            {
                v = ReadSByte();
                switch (v)
                {
                    case -128:
                        v = null;
                        break;
                    case 127:
                        v = ReadSByte();
                        break;
                    default:
                        break;
                }
            }
        }
        public void Serialize(ref short v)
		{
			if (writer != null)
				writer.Write(v);
			else
				v = ReadInt16();
		}
		public void Serialize(ref ushort v)
		{
			if (writer != null)
				writer.Write(v);
			else
				v = ReadUInt16();
		}
		public void Serialize(ref int v)
		{
			if (writer != null)
				writer.Write(v);
			else
				v = ReadInt32();
		}
        /// <summary>
        /// int.MinValue marks null, so that value itself reads back as null.
        /// </summary>
        public void Serialize(ref int? v)
        {
            if (writer != null)
                writer.Write(v.HasValue ? v.Value : int.MinValue);
            else
            {
                v = ReadInt32();
                v = v == int.MinValue ? null : v;
            }
        }
        public void Serialize(ref uint v)
		{
			if (writer != null)
				writer.Write(v);
			else
				v = ReadUInt32();
		}
        /// <summary>
        /// Goes through the struct's Value field by reference, so loading fills the caller's struct
        /// in place.
        /// </summary>
        internal void Serialize(ref MiviVan.IFC4.IfcPixelTexture.PixelValue v)
        {
			Serialize(ref v.Value);
        }
        public void Serialize(ref long v)
		{
			if (writer != null)
				writer.Write(v);
			else
				v = ReadInt64();
		}
		
		/// <summary>
		/// Uses a fixed 4-byte int, not a variable-length count, with int.MinValue reserved for a
		/// null type.
		/// </summary>
		public void Serialize(ref Type t)
		{
			//write classID
			if (writer != null)
			{
				if (t == null)
					writer.Write(int.MinValue);	//no original type
				else
					writer.Write(ClassInfo.GetClassInfo(t).CLSID);
			}
			else
			{
				int i = ReadInt32();
				if (i == int.MinValue)
					t = null;
				else
					t = GetTypeFromDictionary(i);
			}
		}
		
		/// <summary>
		/// Empty Guids are written as a zero-length array, one count byte of 1, and others as 16
		/// bytes after a count of 17.
		/// </summary>
		public void Serialize(ref Guid v)
		{
			byte[] a = null;
			if (writer != null)
			{
				if (v == Guid.Empty)
					a = new byte[0];
				else
					a = v.ToByteArray();
			}
			else
			{
				// This placeholder array is replaced by SerializeArrayLength with one of the
				// length read from the stream.
				a = new byte[16];
			}	
			SerializeArrayLength(ref a);
			for (int i = 0; i < a.Length; i++)
			{
				if (writer != null)
					writer.Write(a[i]);
				else
					a[i] = ReadByte();
			}
			if (writer == null)
			{
				if(a.Length == 0)
				{
					v = Guid.Empty;
				}
				else
				{
					v = new Guid(a);
				}
			}
		}
		
		public void Serialize(ref float v)
		{
			if (writer != null)
				writer.Write(v);
			else
				v = ReadSingle();
		}
		
		/// <summary>
		/// Below version 45 there is no null marker: null is written as 0 and always reads back as
		/// a value. From 45 a flag byte comes before the double.
		/// </summary>
		public void SerializeExFloat(ref double? v)
		{
			if (Storing)
			{
				if (Version < 45)
				{
					double d = v ?? 0;
					SerializeExFloat(ref d);
				}
				else
				{
					Serialize(ref v);
				}
			}
			else
			{
				if (Version < 45)
				{
					double d = 0;
					SerializeExFloat(ref d);
					v = d;
				}
				else
				{
					Serialize(ref v);
				}
			}
		}

		/// <summary>
		/// Below version 30 values travel as 4-byte floats, so precision is lost on a round trip;
		/// from 30 they are full doubles.
		/// </summary>
		public void SerializeExFloat(ref double v)
		{
			if (writer != null)
			{
				if (Version < 30)
				{
					writer.Write((float)v);
				}
				else
				{
					writer.Write(v);
				}
			}
			else
			{
				if (Version < 30)
				{
					v = ReadSingle();
				}
				else
				{
					v = ReadDouble();
				}
			}
		}

		public void Serialize(ref double v)
		{
			if (writer != null)
				writer.Write(v);
			else
				v = ReadDouble();
		}
		
		/// <summary>
		/// A boolean flag comes first, and the double follows only when the flag is true.
		/// </summary>
		public void Serialize(ref double? v)
		{
			if (writer != null) {
				writer.Write(v.HasValue);
				if (v.HasValue)
					writer.Write(v.Value);
			}
			else
			{
                v = ReadBoolean() ? (double?)ReadDouble() : null;
            }
		}
		
		/// <summary>
		/// Strings use BinaryWriter's length-prefixed UTF-8 format in both branches; only the
		/// treatment of null and empty differs by version.
		/// </summary>
		public void Serialize(ref string v)
		{
            // In these versions null is written as a single zero byte, which is the length prefix
            // of an empty string, and an empty string reads back as null.
            if (Version < 42 || Version == 45)
            {
                if (writer != null)
                {
                    if (v == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write(v);
                    }
                }
                else
                {
                    v = ReadString();
                    if (v == string.Empty)
                    {
                        v = null;
                    }
                }
            }
            else
            {
                // In the other versions null and empty are both written as empty and come back as
                // empty, never null.
                if (writer != null)
                {
                    if (string.IsNullOrEmpty(v))
                    {
                        writer.Write(string.Empty);
                    }
                    else
                    {
                        writer.Write(v);
                    }
                }
                else
                {
                    v = ReadString();
                    if (string.IsNullOrEmpty(v))
                    {
                        v = string.Empty;
                    }
                }
            }
        }
		
		/// <summary>
		/// Uses the variable-length encoding of WriteCount and ReadCount, so values under 128 take
		/// one byte.
		/// </summary>
		public void SerializeCount(ref int v)
		{
			if (writer != null)
				WriteCount(v);				
			else
				v = ReadCount();
		}
		
		/// <summary>
		/// A boolean flag precedes the struct; when loading, a new struct is filled and then
		/// assigned, because the value inside a nullable cannot be changed in place.
		/// </summary>
		public void Serialize<T>(ref T? item) where T : struct, ISerialize
		{
			bool valueSet = item.HasValue;
			Serialize(ref valueSet);
			if (valueSet)
			{
				if (Storing)
				{
					item.Value.Serialize(this);
				}
				else
				{
					T z = new T();
					z.Serialize(this);
					item = z;
				}
			}
			else
			{
				if (!Storing)
				{
					item = null;
				}
			}
		}

		public void Serialize(ref Rectangle r)
		{
			if (writer != null)
			{
				writer.Write(r.X);
				writer.Write(r.Y);
				writer.Write(r.Width);
				writer.Write(r.Height);
			}
			else
			{
				int x = ReadInt32();
				int y = ReadInt32();
				int w = ReadInt32();
				int h = ReadInt32();
				r = new Rectangle(x, y, w, h);
			}
		}

		public void Serialize(ref Size s)
		{
			if (writer != null)
			{
				writer.Write(s.Width);
				writer.Write(s.Height);
			}
			else
			{
				int w = ReadInt32();
				int h = ReadInt32();
				s = new Size(w, h);
			}
		}

		/// <summary>
		/// When loading, SerializeListCount creates a list of default structs that this loop then
		/// fills.
		/// </summary>
		public void Serialize(ref List<WideVector3> list)
		{
			this.SerializeListCount<WideVector3>(ref list);
			if (list != null)
			{
				for (int i = 0; i < list.Count; i++)
				{
					// The indexer returns a copy of the struct, so after reading into the copy it
					// must be written back, or the list keeps its defaults.
					var item = list[i];
					item.Serialize(this);
					if (writer == null)
					{
						list[i] = item;
					}
				}
			}
		}

		public void Serialize(ref List<Vector2> list)
		{
			this.SerializeListCount<Vector2>(ref list);
			if (list != null)
			{
				for (int i = 0; i < list.Count; i++)
				{
					var item = list[i];
					item.Serialize(this);
					if (writer == null)
					{
						list[i] = item;
					}
				}
			}
		}

		public void Serialize(ref List<Vector4> list)
		{
			this.SerializeListCount<Vector4>(ref list);
			if (list != null)
			{
				for (int i = 0; i < list.Count; i++)
				{
					var item = list[i];
					item.Serialize(this);
					if (writer == null)
					{
						list[i] = item;
					}
				}
			}
		}

		/// <summary>
		/// Each element goes through the node path of Serialize&lt;T&gt;(ref T), so nulls and
		/// per-node class IDs apply; loading stores the new node back into the list slot.
		/// </summary>
		public void Serialize<T>(ref List<T> list) where T : INode
		{
            this.SerializeListCount<T>(ref list);
            if (list != null)
			{
				for (int i = 0; i < list.Count; i++)
				{
					var item = list[i];
                    this.Serialize(ref item);
					if (writer == null)
					{
						list[i] = item;
					}
				}
			}
		}
        /// <summary>
        /// The list is routed through the packed bool array format, so a null list stays null and
        /// values take one bit each.
        /// </summary>
        public void Serialize(ref List<bool> list)
        {

			if (Storing)
			{
				bool[] a = list?.ToArray();
				Serialize(ref a);
			}
			else
			{
				bool[] l = null;
				Serialize(ref l);
				list = l != null ? l.ToList() : null;
			}
		}
        /// <summary>
        /// Each entry is a fixed 4-byte key followed by a node.
        /// </summary>
        public void Serialize<T>(ref Dictionary<int, T> dict) where T : INode
		{
			
			// A count of -1 when loading means the dictionary was null when stored; it still comes
			// back as a new empty dictionary, and the loop does not run.
			int count = this.SerializeDictionaryCount(ref dict);
			if (dict != null)
			{
				bool isStoring = writer != null;
				for (int i = 0; i < count; i++)
				{
					// When storing, keys are taken in the dictionary's enumeration order and that
					// order is the order in the stream.
					int key = isStoring ? dict.Keys.ElementAt(i) : 0;
					Serialize(ref key);
					
					T n = isStoring ? dict[key] : default(T);
					this.Serialize(ref n);
					if (!isStoring)
					{
						dict.Add(key, n);
					}
				}

			}
		}

		/// <summary>
		/// Keys and values are both nodes, each written with its own class ID.
		/// </summary>
		public void Serialize<T>(ref Dictionary<T, T> dict) where T : INode
		{
			int count = this.SerializeDictionaryCount(ref dict);
			if (dict != null)
			{
				bool isStoring = writer != null;
				for (int i = 0; i < count; i++)
				{
					T key = isStoring ? dict.Keys.ElementAt(i) : default(T);
					this.Serialize(ref key);

					T n = isStoring ? dict[key] : default(T);
					this.Serialize(ref n);
					if (!isStoring)
					{
						dict.Add(key, n);
					}
				}
			}
		}

		/// <summary>
		/// Elements are written directly in BinaryWriter's string format, not through the
		/// version-dependent Serialize(ref string).
		/// </summary>
		public void Serialize(ref string[] a)
		{
			if (SerializeArrayLength(ref a))
			{
				for (int i = 0; i < a.Length; i++)
				{
					if (writer != null)
						writer.Write(a[i]);
					else
						a[i] = ReadString();
				}
			}
		}

		public void Serialize(ref int[] a)
		{
			if (SerializeArrayLength(ref a))
			{
				for (int i = 0; i < a.Length; i++)
				{
					Serialize(ref a[i]);
				}
			}
		}

        public void Serialize(ref uint[] a)
        {
            if (SerializeArrayLength(ref a))
            {
                for (int i = 0; i < a.Length; i++)
                {
                    Serialize(ref a[i]);
                }
            }
        }
        internal void Serialize(ref MiviVan.IFC4.IfcPixelTexture.PixelValue[] a)
        {
			if(SerializeArrayLength(ref a))
			{
				for(int i = 0; i < a.Length; i++)
				{
					Serialize(ref a[i]);
				}
			}
        }

        public void Serialize(ref int[][] a)
		{
			if (SerializeArrayLength(ref a))
			{
				for (int i = 0; i < a.Length; i++)
				{
					Serialize(ref a[i]);
				}
			}
		}
		
		public void Serialize(ref double[][] a)
		{
			if (SerializeArrayLength(ref a))
			{
				for (int i = 0; i < a.Length; i++)
				{
					Serialize(ref a[i]);
				}
			}
		}

        internal void Serialize(ref IfcDefinedType[][] a)
        {
            if (SerializeArrayLength(ref a))
            {
                for (int i = 0; i < a.Length; i++)
                {
                    Serialize(ref a[i]);
                }
            }
        }

        public void Serialize(ref float[] a)
		{
			if (SerializeArrayLength(ref a))
			{
				for (int i = 0; i < a.Length; i++)
				{
					Serialize(ref a[i]);
				}
			}
		}

		public void Serialize(ref double[] a)
		{
			if (SerializeArrayLength(ref a))
			{
				for (int i = 0; i < a.Length; i++)
				{
					Serialize(ref a[i]);
				}
			}
		}

		/// <summary>
		/// Same version rule as SerializeExFloat applied to every element: 4-byte floats below
		/// version 30 and 8-byte doubles from 30.
		/// </summary>
		public void SerializeUpgradedFloatArray(ref double[] a)
		{
			if (SerializeArrayLength(ref a))
			{
				if (Storing)
				{
					if (Version < 30)
					{
						for (int i = 0; i < a.Length; i++)
						{
							writer.Write((float)a[i]);
						}
					}
					else
					{
						for (int i = 0; i < a.Length; i++)
						{
							writer.Write(a[i]);
						}
					}
				}
				else
				{
					if (Version < 30)
					{
						for (int i = 0; i < a.Length; i++)
						{
							a[i] = ReadSingle();
						}
					}
					else
					{
						for (int i = 0; i < a.Length; i++)
						{
							a[i] = ReadDouble();
						}
					}
				}
			}
		}
	
		public void Serialize(ref WideVector2[] a)
		{
			SerializeStructArray(ref a);
		}
		
		public void Serialize(ref Vector2[] a)
		{
			SerializeStructArray(ref a);
		}
		
		public void Serialize(ref WideVector3[] a)
		{
			// Files before version 10 store Vector3 points, which are narrowed when storing and
			// widened when loading.
			if (Version < 10)
			{
				Vector3[] b = Storing ? a?.Select(v => v.Narrow).ToArray() : null;
				SerializeStructArray(ref b);
				if (Storing)
					return;
				// A null stored array stays null instead of becoming an empty one.
				if (b == null)
				{
					a = null;
					return;
				}
				a = new WideVector3[b.Length];
				for (int i = 0; i < b.Length; i++)
				{
					a[i] = new WideVector3(in b[i]);
				}
			}
			else
			{
				SerializeStructArray(ref a);
			}
		}
		
		public void Serialize(ref Guid[] a)
		{
			if (SerializeArrayLength(ref a))
			{
				for (int i = 0; i < a.Length; i++)
				{
					Serialize(ref a[i]);
				}
			}
		}

		public void Serialize(ref byte[] a)
		{
			if (SerializeArrayLength(ref a))
			{
				for (int i = 0; i < a.Length; i++)
				{
					Serialize(ref a[i]);
				}
			}
		}
		
		/// <summary>
		/// Values are packed eight per byte, lowest bit first.
		/// </summary>
		public void Serialize(ref bool[] a)
		{
			if (!SerializeArrayLength(ref a))
				return;
			
			// Rounds the byte count up: 10 bools give (10 + 7) >> 3 = 2 bytes.
			int n = (a.Length + 7) >> 3;
			
			if (writer != null)
			{
				byte[] b = new byte[n];
				for (int i = 0; i < a.Length; i++)
				{
					if (a[i])
					{
						// Element i lands in byte i >> 3 at bit i & 7; element 9 is bit 1 of byte
						// 1.
						byte m = (byte)(1 << (i & 7));
						b[i >> 3] |= m;
					}
				}
				writer.Write(b);
			}
			else
			{
				byte[] b = ReadBytes(n);
				for (int i = 0; i < a.Length; i++)
				{
					byte m = (byte)(1 << (i & 7));
					a[i] = (b[i >> 3] & m) > 0;
				}
			}
		}
		
		/// <summary>
		/// Each element is serialized in place through the array slot, so no write-back is needed,
		/// unlike the list versions.
		/// </summary>
		public void SerializeStructArray<T>(ref T[] a) where T : struct, ISerialize
		{
			if (SerializeArrayLength(ref a))
			{
				for (int i = 0; i < a.Length; i++)
				{
					a[i].Serialize(this);
				}
			}
		}
	
		static PropertyInfo InfoOf<T>(Expression<Func<T>> ex)
		{
			return (PropertyInfo)((MemberExpression)ex.Body).Member;
		}
		
		/// <summary>
		/// The expression must be a direct property access, such as () =&gt; SomeProperty, because
		/// its body is cast to a member expression and its member to a PropertyInfo that is read
		/// and set on node.
		/// </summary>
		public void SerializeNodeReference<T>(Node node, Expression<Func<T>> ex)
		{
			PropertyInfo info = (PropertyInfo)((MemberExpression)ex.Body).Member;
			// Below version 5 a reference is stored as a path string and then handed to
			// Node.AddReference along with the old-style reference list.
			if (Version < 5)
			{
				string path = string.Empty;
				if (writer != null)
				{
					Node n = (Node)info.GetValue(node, null);
					if (n != null)
						path = Node.PathFromNode(null, n);
				}
				Serialize(ref path);
				if (writer == null)
					Node.AddReference(node, info, new string[] { path }, ref oldStyleReferenceList);
			}
			else if (node is IfcReference)
			{
				// 0 stands for no target, so a null link reads back as no reference.
				int id = 0;
				if (writer != null)
				{
					Node n = (Node)info.GetValue(node, null);
					if (n != null)
                    {
                        id = ((IfcNode)n).IDNumber;
                    }
                
					if (RefAdded != null)
					{
						RefAdded(this, new RefAddedArgs() { ID = id, Node = n});
					}
				}
				// The ID is written as a variable-length count.
				SerializeCount(ref id);
                // On loading, the reference is resolved at once if possible, and otherwise queued
                // through IfcNode.AddReference.
                if (writer == null && (id > 0))
                {
                    IfcNode.NodeReference nodeRef = new IfcNode.NodeReference() { IdNumber = id, Node = (IfcReference)node, Property = info };
                    if (!IfcNode.SolveIfcReference(this, nodeRef))
                    {
                        IfcNode.AddReference(this, nodeRef);
                    }
                }
            }
		}
		#endregion
		
		#region general serialization methods
		//can be used to serialize null lists and null arrays
		internal void SerializeListCount<T>(ref List<T> list)
		{
			// The length is written plus one, so null is 0, an empty list 1 and three items 4.
			if (writer != null)
			{
				int length = (list == null) ? -1 : list.Count();
				WriteCount(length + 1);
			}
			else
			{
				// The list is filled with default values of the read length so that callers can
				// assign by index.
				int i = ReadCount() - 1;
				EnsureCountFitsStream(i);
				list = (i >= 0) ? new List<T>(new T[i]) : null;
			}
		}
		//can be used to serialize null lists and null arrays
		internal int SerializeDictionaryCount<T1,T2>(ref Dictionary<T1, T2> list)
		{
			// A null dictionary writes 0 and returns 0; when loading, that 0 becomes -1 and the
			// capacity is clamped to 0.
			int count;
			if (writer != null)
			{
				if (list == null)
				{
					WriteCount(0);
					return 0;
				}
				count = list.Count;
				WriteCount(count + 1);
			}	
			else 
			{
				// The returned count drives the caller's loop, so -1 simply runs no iterations.
				count = ReadCount() - 1;
				EnsureCountFitsStream(count);
				list = new Dictionary<T1, T2>(Math.Max(count, 0));
			}
			return count;
		}
		//cannot serialize null arrays, always serializes/creates array
		internal bool SerializeArrayLength<T>(ref T[] a)
		{
			// Null arrays are written as count 0 and come back as null; the return value tells
			// callers whether elements follow.
			if (writer != null)
			{
				int length = (a == null) ? -1 : a.Length;
				WriteCount(length + 1);
			}
			else 
			{
				int i = ReadCount() - 1;
				EnsureCountFitsStream(i);
				a = (i >= 0) ? new T[i] : null;
			}
			return a != null;
		}

		//an element count read from the stream can never exceed the bits left to read
		private void EnsureCountFitsStream(int count)
		{
			// Every element takes at least one bit (packed bools), so a count above the remaining
			// bytes times eight cannot be valid. For example, 10 bytes left allow at most 80.
			// Non-seekable streams skip the check.
			Stream s = reader.BaseStream;
			if (count > 0 && s.CanSeek && (long)count > (s.Length - s.Position) * 8)
				throw new EndOfStreamException();
		}

		/// <summary>
		/// Writing and reading both choose their format by Version through WriteNode and ReadNode.
		/// </summary>
		internal void Serialize<T>(ref T node) where T : INode
		{
			if (writer != null)
				WriteNode(node);
			else
				node = (T)ReadNode();
		}

		public void Serialize<T>(ref T[] a) where T : INode
		{
			if (SerializeArrayLength(ref a))
			{
				for (int i = 0; i < a.Length; i++)
				{
					if (writer != null)
					{
						WriteNode(a[i]);
					}
					else
					{	
						a[i] = (T)ReadNode();		
					}
				}
			}
		}
		/// <summary>
		/// The class ID of the first element is written once for the whole array, and the elements
		/// follow without IDs. When loading, every element is created as that one type, so all
		/// elements must share the first element's concrete type.
		/// </summary>
		public void SerializeOfType<T>(ref T[] a) where T : INode
		{
			try {
				if (SerializeArrayLength(ref a))
				{
					if (a.Length > 0)
					{
						Type t = null;
						int classID = 0;

						// When storing, an empty array writes no class ID, and loading an empty
						// array reads none, so the two sides stay aligned.
						if(Storing) {
							t = a[0].GetType();
							classID = ClassInfo.GetClassInfo(t).CLSID;
						}
						SerializeCount(ref classID);
						if (!Storing)
						{
							t = GetTypeFromDictionary(classID);
						}
						for (int i = 0; i < a.Length; i++)
						{
							if (Storing)
							{
								WriteNode(a[i], writeClassID: false);
							}
							else
							{
								a[i] = (T)ReadNode(t);
							}
						}
					}
				}
			}
			catch(Exception ex) {
				throw ex;
			}
		}
		#endregion
		
		#region Late serialize methods

		/// <summary>
		/// The concrete type's class ID comes first, and the object's own fields follow.
		/// </summary>
		public void WriteLate(LateThing late)
		{
			int classID = ClassInfo.GetClassInfo(late.GetType()).CLSID;
			WriteCount(classID);
			late.Serialize(this);
		}
		
		/// <summary>
		/// Only the two late types below can be created; any other class ID throws.
		/// </summary>
		public void ReadLate(ref LateThing late)
		{
			int classID = ReadCount();
			switch ((ClassID)classID)
			{
				case ClassID.LateGrid:
					late = new LateGrid();
					break;
				case ClassID.LateAlignment:
					late = new LateAlignment();
					break;
				default:
					throw new Exception(string.Format("bad late classID {0}",classID));
			}
			late.Serialize(this);
		}
		#endregion
		
		#region private stuff
		private bool IsGraphics<T>(T node) where T : INode
		{
			return node is IfcFileRepresentationItems
				|| node is MiviVan.IFC2x3.IfcRepresentationItem
				|| node is MiviVan.IFC4.IfcRepresentationItem
				|| node is MiviVan.IFC2x3.IfcRepresentationContext
				|| node is MiviVan.IFC4.IfcRepresentationContext
				|| node is MiviVan.IFC2x3.IfcPresentationStyle
				|| node is MiviVan.IFC4.IfcPresentationStyle;
		}

		/// <summary>
		/// Writes 7 bits per byte, low bits first, with the high bit set on every byte except the
		/// last. For example, 300 becomes 0xAC, 0x02.
		/// </summary>
		public void WriteCount(int c)
		{
			// The loop stops once the rest fits in 7 bits, so values under 128 take one byte.
			while (c >= 0x80)
			{
				writer.Write((byte)(c | 0x80));
				c >>= 7;
			}
			writer.Write((byte)c);
		}
		/// <summary>
		/// Reverses WriteCount: 0xAC, 0x02 gives 0x2C | (0x02 &lt;&lt; 7) = 300. At most five bytes
		/// are read.
		/// </summary>
		public int ReadCount()
		{
			int c = 0, shift = 0;
			for (; shift < 32; shift += 7)
			{
				byte b = ReadByte();
				c |= ((int)(b & 0x7F) << shift);
				if ((b & 0x80) == 0)
					break;
			}
			return c;
		}
		public void WriteString(string s)
		{
			writer.Write(s);
		}
		
		/// <summary>
		/// A known color is written as its enum value; anything else as a 0 count followed by the
		/// 4-byte ARGB value.
		/// </summary>
		public void WriteColor(Color c)
		{
			if (c.IsKnownColor)
			{
				WriteCount((int)c.ToKnownColor());
			}
			else
			{
				WriteCount(0);
				writer.Write(c.ToArgb());
			}
		}
		
		/// <summary>
		/// Index 0 means an ARGB int follows; any other index is converted back to a known color.
		/// </summary>
		public Color ReadColor()
		{
			int index = ReadCount();
			if (index == 0)
			{
				return Color.FromArgb(ReadInt32());
			}
			else
			{
				return Color.FromKnownColor((KnownColor)index);
			}
		}
		
		/// <summary>
		/// Version picks the format: below 4 the object-cache format with back references, below 5
		/// a type cache, and from 5 a plain class ID in front of every node.
		/// </summary>
		private void WriteNode(INode node, bool writeClassID = true)
		{
			if (Version < 4)
			{
				WriteNodeOld(node);
				return;
			}

			if (node == null)
			{
				WriteCount(0);
				return;
			}
			Type t = node.GetType();
			// A type already cached is written as one code; a new type is written as code 2 plus
			// its class ID and then added to the cache.
			if (Version < 5)
			{
				if (typeCache == null)
					typeCache = new List<Type>();
				int i = typeCache.IndexOf(t);
				if (i >= 0)
				{
					WriteCount(NthRepeatedNodeThenNode + i);
				}
				else
				{
					typeCache.Add(t);
					WriteCount(NovelClassIDThenNode);
					WriteCount(ClassInfo.GetClassInfo(t).CLSID);
				}
			}
			else
			{
				// Must run before the class ID is written so a recorded position lands on that ID.
				UpdateStreamPositions(node, t);
				if(writeClassID)
				{
					WriteCount(ClassInfo.GetClassInfo(t).CLSID);
				}
			}
			node.Serialize(this);
		}
		
		/// <summary>
		/// Mirrors WriteNode's version branches and then builds the node from its type.
		/// </summary>
		private INode ReadNode()
		{
			if (Version < 4)
			{

				return ReadNodeOld();

			}
			Type type = null;
			if (Version < 5)
			{
				if (typeCache == null)
					typeCache = new List<Type>();
				// Op 0 is null, op 2 brings a new class ID, and any other op is a cache index
				// offset by 8.
				int op = ReadCount();
				if (op == 0)
					return null;
				if (op == NovelClassIDThenNode)
				{
					int clsid = ReadCount();
					type = GetTypeFromDictionary(clsid);
					typeCache.Add(type);
				}
				else
				{
					type = typeCache[op - NthRepeatedNodeThenNode];
				}
			}
			else
			{
				// From version 5 the class ID itself is the first count, with 0 meaning null.
				int clsid = ReadCount();
				if (clsid == Terminator)
					return null;
				type = GetTypeFromDictionary(clsid);
			}

			return ReadNode(type);
		}
		
		/// <summary>
		/// Creates the node through its parameterless constructor and lets it read its own fields.
		/// Any failure is rethrown with the type name in front of the original message.
		/// </summary>
		private INode ReadNode(Type type)
		{
			try
			{
				// A stored Plan.View class ID is loaded as a Plan instance.
				if (type == typeof(Plan.View))
					type = typeof(Plan);
				INode n = (INode)Activator.CreateInstance(type);
				n.Serialize(this);
				return n;
			}
			catch (Exception e)
			{
				throw new Exception("Node: " + type + Environment.NewLine + e.Message);
			}
		}

		/// <summary>
		/// Seeks to the recorded offset and then reads a node with the normal path; with no reader
		/// it does nothing and leaves node unchanged.
		/// </summary>
		public void ReadNode(ref Node node, int position)
		{
			if (reader != null)
			{
				SeekFromStart(position);
				this.Serialize(ref node);			
			}
		}

		/// <summary>
		/// Maps a stored class ID to its runtime type through the ClassID enum's ApexType
		/// extension.
		/// </summary>
		public static Type GetTypeFromDictionary(int classID)
		{
			return ((ClassID)classID).ApexType();
		}
		/// <summary>
		/// A node already in the cache is written as a back reference (code 1 plus its index)
		/// instead of being serialized again.
		/// </summary>
		private void WriteNodeOld(INode node)
		{
			if (objectCache == null)
				objectCache = new List<object>();
			if (node == null)
			{
				WriteCount(0);
				return;
			}
			// The search uses the list's equality on nodes and types together, since both live in
			// objectCache.
			int i = objectCache.IndexOf(node);
			if (i >= 0)
			{
				WriteCount(RepeatedNode);
				WriteCount(i);
				return;
			}
			Type t = node.GetType();
			// The type index is the type's position in the shared cache list, the same index
			// ReadNodeOld uses.
			int j = objectCache.IndexOf(t);
			if (j >= 0)
				WriteCount(NthRepeatedNodeThenNode + j);
			else
			{
				objectCache.Add(t);
				WriteCount(NovelClassIDThenNode);
				WriteCount(ClassInfo.GetClassInfo(t).CLSID);
			}
			// The node is cached before its fields are written, so back references from inside its
			// own subtree get an index that is already known.
			objectCache.Add(node);
			node.Serialize(this);
		}

		/// <summary>
		/// Must see nodes in the same order as WriteNodeOld so the cache indices line up.
		/// </summary>
		private INode ReadNodeOld()
		{
			if (objectCache == null)
				objectCache = new List<object>();
			Type t = null;
			int op = ReadCount();
			// Cases 0, 1 and 2 match the Terminator, RepeatedNode and NovelClassIDThenNode codes;
			// anything else is a type index offset by 8.
			switch (op)
			{
				case 0:
					return null;
				// Returns the cached instance itself, so shared nodes stay shared after loading.
				case 1:
					int k = ReadCount();
					return (INode)objectCache[k];
				case 2:
					int clsid = ReadCount();
					t = GetTypeFromDictionary(clsid);
					objectCache.Add(t);
					break;
				default:
					t = (Type)objectCache[op - NthRepeatedNodeThenNode];
					break;
			}
			try
			{
				INode n = (INode)Activator.CreateInstance(t);
				// Cached before its fields are read, in step with the writer, so inner back
				// references to this node resolve.
				objectCache.Add(n);
				n.Serialize(this);
				return n;
			}
			catch (Exception e)
			{
				throw new Exception("Node: " + t + Environment.NewLine + e.Message);
			}
		}
		#endregion
	}
}
