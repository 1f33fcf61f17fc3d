/*
 * Offers nodes to the clipboard and drag-and-drop as one virtual file, through the
 * FileGroupDescriptorW and FileContents formats. The contents are an archive holding a version
 * followed by the node array. They are serialized lazily and cached, and the descriptor, which
 * also needs the content length, is built from them on first request. The static GetStream and
 * GetNodes read such data back, either from a native data object or from a single dropped file.
 * All SetData overloads ignore their input, and the type-based queries report no data.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ComTypes = System.Runtime.InteropServices.ComTypes;

namespace Apex
{
    // clipboard and drag-and-drop data that carries serialized nodes as a virtual file
    internal class NodesData : IDataObject
    {
        /// <summary>
        /// File name shown to the receiver; the first constructor takes it from the first node's
        /// ToString.
        /// </summary>
        string name;
        INode[] nodes;
        string[] formats;
        /// <summary>
        /// Cached descriptor bytes.
        /// </summary>
        MemoryStream fgd;
        /// <summary>
        /// Cached archive bytes, either supplied directly or serialized on demand.
        /// </summary>
        MemoryStream str;

        [DllImport("ole32.dll")]
        private static extern void ReleaseStgMedium(ref ComTypes.STGMEDIUM pmedium);

        /// <summary>
        /// At least one node is required, because the name is read from nodes[0].
        /// </summary>
        public NodesData(params INode[] nodes)
        {
            this.nodes = nodes;
            name = nodes[0].ToString();
            formats = new string[] { "FileGroupDescriptorW", "FileContents" };
        }

        /// <summary>
        /// Wraps bytes that are already serialized, so GetFileContents never serializes anything
        /// for this instance.
        /// </summary>
        public NodesData(string name, byte[] bytes)
        {
            this.name = name;
            str = new MemoryStream(bytes);
            formats = new string[] { "FileGroupDescriptorW", "FileContents" };
        }

        MemoryStream GetGroupDescriptor()
        {
            if (fgd == null)
            {
                // The capacity is the exact descriptor size: a 4-byte count plus 72 bytes of fixed
                // fields plus 260 two-byte name characters gives 4 + 72 + 520 = 596.
                fgd = new MemoryStream(596);
                BinaryWriter writer = new BinaryWriter(fgd);

                writer.Write(1);              // item count
                writer.Write(64);             // flags: the file size is given
                writer.Write(decimal.Zero);   // class id
                writer.Write(0L);             // size
                writer.Write(0L);             // point
                writer.Write(128);            // normal file attributes
                writer.Write(0L);             // creation time
                writer.Write(0L);             // last access time
                writer.Write(0L);             // last write time
                writer.Write(0);              // file size, high part
                // Reading the length forces the contents to be serialized before the descriptor is
                // complete.
                writer.Write((int)GetFileContents().Length); // file size, low part

                // The name is written as UTF-16 code units, one ushort per char.
                int i = 0;
                for (int count = name.Length; i < count; i++)
                    writer.Write((ushort)name[i]);

                // pad the file name to its fixed length
                for (; i < 260; i++)
                    writer.Write((ushort)0);
            }

            return fgd;
        }

        /// <summary>
        /// Serializes the version and then the nodes, in the order GetNodes reads them back.
        /// </summary>
        MemoryStream GetFileContents()
        {
            if (str == null)
            {
                MemoryStream ms = new MemoryStream();
                Archive ar = new Archive(ms, true);

                ar.SerializeCount(ref ar.Version);
                ar.Serialize(ref nodes);

                // Rewound so that consumers read from the start.
                ms.Position = 0;
                str = ms;
            }

            return str;
        }

        /// <summary>
        /// Returns the payload as a new stream, or null when neither source supplies one.
        /// </summary>
        public static MemoryStream GetStream(IDataObject idata)
        {
            var comData = idata as ComTypes.IDataObject;

            if (comData != null)
            {
                var format = new ComTypes.FORMATETC
                {
                    cfFormat = (short)DataFormats.GetFormat("FileContents").Id,
                    tymed = ComTypes.TYMED.TYMED_HGLOBAL,
                    dwAspect = ComTypes.DVASPECT.DVASPECT_CONTENT
                };

                // Zero means the native object can supply FileContents as global memory.
                if (comData.QueryGetData(ref format) == 0)
                {
                    comData.GetData(ref format, out ComTypes.STGMEDIUM medium);

                    if (medium.unionmember != IntPtr.Zero)
                    {
                        // The whole global block is copied, sized by GlobalSize, and the medium is
                        // released once the copy is done.
                        int size = (int)Win32.GlobalSize(medium.unionmember).ToUInt64();
                        byte[] bytes = new byte[size];

                        Marshal.Copy(Win32.GlobalLock(medium.unionmember), bytes, 0, size);
                        Win32.GlobalUnlock(medium.unionmember);
                        ReleaseStgMedium(ref medium);

                        return new MemoryStream(bytes);
                    }
                }
            }

            var dataObject = idata as DataObject;

            if (dataObject != null)
            {
                StringCollection files = dataObject.GetFileDropList();

                // The file-drop fallback accepts exactly one file; zero files or several files
                // give null.
                if (files.Count == 1)
                    return new MemoryStream(File.ReadAllBytes(files[0]));
            }

            return null;
        }

        /// <summary>
        /// Reads the version and then the node array. The stream is disposed even if reading
        /// throws, and the exception still propagates; null means no payload was found.
        /// </summary>
        public static INode[] GetNodes(IDataObject idata)
        {
            MemoryStream ms = GetStream(idata);

            if (ms == null)
                return null;

            INode[] result = null;

            try
            {
                ms.Position = 0;
                Archive ar = new Archive(ms, false);

                ar.SerializeCount(ref ar.Version);
                ar.Serialize(ref result);
            }
            finally
            {
                ms.Dispose();
            }

            return result;
        }

        /// <summary>
        /// FileDrop is answered with the name even though it is not in formats, so GetDataPresent
        /// reports it as absent.
        /// </summary>
        public object GetData(string format)
        {
            if (format == "FileGroupDescriptorW")
                return GetGroupDescriptor();

            if (format == "FileContents")
                return GetFileContents();

            if (format == DataFormats.FileDrop)
                return new string[] { name };

            return null;
        }

        /// <summary>
        /// Type-based requests never return data.
        /// </summary>
        public object GetData(Type format)
        {
            return null;
        }

        public object GetData(string format, bool autoConvert)
        {
            return GetData(format);
        }

        public bool GetDataPresent(Type format)
        {
            return false;
        }

        /// <summary>
        /// Only the two virtual-file formats are advertised.
        /// </summary>
        public bool GetDataPresent(string format)
        {
            return Array.IndexOf(formats, format) >= 0;
        }

        public bool GetDataPresent(string format, bool autoConvert)
        {
            return GetDataPresent(format);
        }

        public string[] GetFormats()
        {
            return formats;
        }

        public string[] GetFormats(bool autoConvert)
        {
            return GetFormats();
        }

        /// <summary>
        /// Incoming data is ignored by every SetData overload.
        /// </summary>
        public void SetData(object data)
        {
        }

        public void SetData(Type format, object data)
        {
        }

        public void SetData(string format, object data)
        {
        }

        public void SetData(string format, bool autoConvert, object data)
        {
        }
    }
}
