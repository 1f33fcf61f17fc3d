using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Web.SessionState;
using Apex;
using MiviVan;
using MiviVan.IFC4;
using static Apex.DirectX;

namespace MiviVan
{
    public class IFCHandler
    {
        public const Boolean FullVersion = true;

        /// <summary>
        /// A freshly constructed NumberFormatInfo carries invariant defaults, so reals in DATA
        /// lines parse with '.' as decimal point whatever the thread culture is.
        /// </summary>
        static NumberFormatInfo numFormat = new NumberFormatInfo() { CurrencyDecimalSeparator = "." };

        /// <summary>
        /// Raised with a fraction from 0 to 1: while reading, the sender is projectID and the
        /// fraction is the share of the stream consumed; during SolveReferences (0 to 0.5) and
        /// AssignNodeAttributes (0.5 to 1) the sender is the node being handled, or an array of
        /// projectID and that node.
        /// </summary>
        public event ProgressEventHandler ProgressUpdate;
        /// <summary>
        /// Raised by ReadFile once the tree is built and its root checked, before references are
        /// solved, and also when the tree came from the .pbim cache.
        /// </summary>
        public event EventHandler FileParsed;

        public IfcFileSchema.gs Schema
        {
            get { return fileSchema; }
        }

        #region file parsing


        bool commentSection = false;
        /// <summary>
        /// Set to the first section opened, normally the ISO-10303-21 section, and never replaced
        /// afterwards; every read path rejects the result unless it is an IfcFileSection with that
        /// name.
        /// </summary>
        IfcNode root = null;
        /// <summary>
        /// Stack of open sections, the last one being current; each command starting with "END"
        /// pops one, so a nested section is always attached to the one below it.
        /// </summary>
        List<IfcNode> sections = null;
        /// <summary>
        /// Sent as the progress sender; Guid.Empty (the default constructor) selects the form that
        /// reports only the node.
        /// </summary>
        Guid projectID;

        public HttpSessionState Session { get; set; }
        /// <summary>
        /// Polled during resolution and attribute assignment; once the session entry is true,
        /// SolveReferences stops early and ReadFile skips writing the .pbim cache.
        /// </summary>
        private bool ImportAborted => Session != null && Session["IMPORT_ABORT"].Equals(true);

        long fileLength = 0;
        /// <summary>
        /// Start at -1 and 0 in BeginRead so the first stream position seen always counts as an
        /// advance; currentProgress only rises in steps of at least 0.05, which limits reports to
        /// roughly twenty per phase.
        /// </summary>
        long currentStreamPosition = 0;
        float currentProgress = 0;
        int allocatedCapacity = 0;

        /// <summary>
        /// One occurrence of a #n reference: the placeholder node read from the text and the node
        /// whose attribute list holds it, so SolveReferences can overwrite that exact slot.
        /// </summary>
        class DataReference
        {
            public IfcReference reference;
            public IfcNode parent;
        };

        /// <summary>
        /// Entry kept per instance id: node is the parsed instance for that id, and the queue holds
        /// every reference pointing to it. Entries are created by whichever comes first, the
        /// defining line or a reference to it, so node stays null for ids that are referenced but
        /// never defined.
        /// </summary>
        class RHSData : Queue<DataReference>
        {
            public IfcNode node;
            /// <summary>
            /// ParseLines can run on several threads, and two lines referring to the same target
            /// enqueue on one shared entry, so AddRef serialises the enqueue.
            /// </summary>
            readonly object lockk = new object();

            public void AddRef(DataReference dataRef)
            {
                lock (lockk)
                {
                    Enqueue(dataRef);
                }
            }
        }

        /// <summary>
        /// Keyed by the number after '#'; a ConcurrentDictionary because ParseLines may add entries
        /// from parallel workers.
        /// </summary>
        ConcurrentDictionary<int, RHSData> numberedNodes = null;

        IfcFileData dataSection = null;
        IfcFileSchema.gs fileSchema;

        const string EndLine = ";";

        public IFCHandler() { }

        public IFCHandler(in Guid projectID)
        {
            this.projectID = projectID;
        }

        public int NumberedNodesCount => numberedNodes?.Count ?? 0;

        /// <summary>
        /// Sums the queued references; SolveReferences clears each queue once handled, so this
        /// reflects pending references only between ParseLines and SolveReferences.
        /// </summary>
        public int ReferencesCount => numberedNodes.Values.Sum(r => r?.Count ?? 0);

        public int AllocatedCapacity => allocatedCapacity;

		/// <summary>
		/// Runs action with the GC latency mode set to LowLatency and restores the previous mode in
		/// finally, so the setting is put back even when action throws; PrepareConstrainedRegions
		/// marks the following try block as a constrained execution region.
		/// </summary>
		public static void VeldazoGCFix(Action action)
		{
			var oldLatencyMode = GCSettings.LatencyMode;

            RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				GCSettings.LatencyMode = GCLatencyMode.LowLatency;
				action.Invoke();
			}
			finally
			{
				GCSettings.LatencyMode = oldLatencyMode;
			}
		}

        /// <summary>
        /// Read-only stream that lets other readers open the same file at the same time.
        /// </summary>
        public static FileStream ReadFileStream(string file)
        {
            return new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read);
        }

        /// <summary>
        /// pbimFilename names the cache: for "model.ifc" the path becomes the QPBim temp folder
        /// plus "model.pbim". With an empty name the path stays "", File.Exists reports false, the
        /// text file is parsed and no cache is written.
        /// </summary>
        public IfcNode ReadFile(string file, string pbimFilename)
        {
            string pbimOverrideFilename = "";
            if (!string.IsNullOrEmpty(pbimFilename))
            {
                pbimOverrideFilename = TempFolders.GetQPBimPath() + pbimFilename;             
                pbimOverrideFilename = Path.ChangeExtension(pbimOverrideFilename, ".pbim");
            }
            var pbmim_exists = File.Exists(pbimOverrideFilename);

            VeldazoGCFix(() =>
			{

			
            // pbmim_exists starts as "the cache file exists" and is narrowed below to "a cache of
            // the accepted version was loaded"; every later step branches on that final value.
            if (pbmim_exists)
            {
                using (var fs = ReadFileStream(pbimOverrideFilename))
                {
                    var version = Node.GetStreamFormatVersion(fs);
                        // The cached tree is only accepted when its stream format version is 61.
                        // Any other version falls back to parsing the text file, and the cache is
                        // then rewritten below.
                        pbmim_exists = version == 61;
                    if (pbmim_exists)
                    {
                             // activate: true, as the trailing note says, restores parent links,
                             // so the loaded tree needs no SolveReferences pass.
                             root = (IfcNode)Node.LoadFromStream(fs, comparisonStream: null, activate: true); //set parents
                    }
                }
            }

            // ReadFileCommand is an iterator, so its BeginRead only runs at the first MoveNext;
            // that still happens before the first ParseCommand call, which is why sections is
            // already a fresh list here.
            if (!pbmim_exists)
            {

                if (!File.Exists(file))
                    throw new InvalidIfcFileException();

                foreach (var command in ReadFileCommand(file))
                {
                    ParseCommand(sections, command);

                    // Root is captured as soon as the first section is pushed; later sections sit
                    // below it, so this assignment only ever fires once per read.
                    if (root == null && sections.Count > 0)
                        root = sections.Last();
                }

                // DATA lines were only queued while scanning; parsing them after the whole file is
                // read means FILE_SCHEMA from the header is already known when instance types are
                // looked up.
                ParseLines();
                }
			});

            if (!(root is IfcFileSection section) ||
                section.Name != "ISO-10303-21")
                throw new InvalidIfcFileException();

            FileParsed?.Invoke(this, new EventArgs());

            // A tree loaded from the cache is already linked, so only a fresh parse needs its
            // references solved.
            if (!pbmim_exists)
                SolveReferences();

            // The cache is rewritten only after a fresh parse, when a cache name was given and the
            // import was not aborted; it uses version 61, the only version accepted on loading.
            if (!pbmim_exists && !string.IsNullOrEmpty(pbimOverrideFilename) && !ImportAborted)
            {
                 using (var fs = new FileStream(pbimOverrideFilename, FileMode.Create))
                {
                    root.SaveToStream(fs, 61, activateDescendants: true);
                }
            }

            return root;
        }

        /// <summary>
        /// An .ifczip is a zip archive holding one .ifc file; that file is read.
        /// </summary>
        public IfcNode ReadZipStream(Stream stream)
        {
            // leaveOpen is true so the caller's stream survives disposal of the archive. The first
            // entry whose name ends in ".ifc" (any case) is read; an archive without one raises
            // InvalidIfcFileException. The entry is copied into a MemoryStream because ReadStream
            // rewinds its input, which the entry stream cannot do.
            using (var zip = new System.IO.Compression.ZipArchive(stream, System.IO.Compression.ZipArchiveMode.Read, true))
            {
                var entry = zip.Entries.FirstOrDefault(e => e.Name.EndsWith(".ifc", StringComparison.OrdinalIgnoreCase))
                    ?? throw new InvalidIfcFileException();
                var ifc = new MemoryStream();
                using (var entryStream = entry.Open())
                    entryStream.CopyTo(ifc);
                return ReadStream(ifc);
            }
        }

        /// <summary>
        /// Same pipeline as the text branch of ReadFile but without the low-latency wrapper, the
        /// FileParsed event or the cache; the stream must be seekable because Position is reset to
        /// 0, and ReadFileCommand closes the reader, and with it str, once all commands are
        /// consumed.
        /// </summary>
        public IfcNode ReadStream(Stream str)
        {
            str.Position = 0;
            foreach (var command in ReadFileCommand(new StreamReader(str)))
            {
                ParseCommand(sections, command);

                if (root == null && sections.Count > 0) root = sections.Last();
            }

            ParseLines();

            if (!(root is IfcFileSection section) ||
               section.Name != "ISO-10303-21")
                throw new InvalidIfcFileException();

            SolveReferences();

            return root;
        }

        /// <summary>
        /// Counts '\n' bytes by reading the file in 256-byte chunks; the loop ends on the first
        /// read that returns fewer than 256 bytes, taken as end of file.
        /// </summary>
        int CountLines(string file)
        {
            const int BufferSize = 256;

            byte[] buffer = new byte[BufferSize];
            int count = 0;
            Byte query = Convert.ToByte('\n');

            using (FileStream fs = File.OpenRead(file))
            {
                int len;
                do
                {
                    len = fs.Read(buffer, 0, BufferSize);
                    count += buffer.Take(len).Where(value => value == query).Count();
                }
                while (len == BufferSize);
            }
            return count;
        }

        public IEnumerable<StringBuilder> ReadFileCommand(string file)
        {
            // The reader opened here is closed by the overload below once its commands have been
            // enumerated to the end.
            return ReadFileCommand(File.OpenText(file));
        }

        public IEnumerable<StringBuilder> ReadFileCommand(StreamReader reader)
        {
            // restCmd carries text of a command not yet closed by ';' from one ReadCommands batch
            // into the next.
            StringBuilder restCmd = new StringBuilder();
            // Captured before reading so ReadCommands can turn the stream position into a progress
            // fraction.
            fileLength = reader.BaseStream.Length;
            BeginRead();
            while (true)
            {
                List<StringBuilder> commands = ReadCommands(reader, restCmd, fileLength);

                if (commands == null) { break; }

                // The last element of each batch is never yielded: ReadCommands adds an empty
                // marker there when a line ends with ';', and otherwise the element is text still
                // open, which seeds restCmd for the next call. For a batch [A, B, ""] only A and B
                // are yielded.
                int k = commands.Count;
                restCmd = new StringBuilder();
                if (commands[k - 1].Length > 0) restCmd.Append(commands[k - 1]);

                for (int i = 0; i < k - 1; i++)
                    yield return commands[i];
            }
            // Reached only when the caller enumerates every command.
            reader.Close();
        }

        /// <summary>
        /// Resets the per-read state; public so a caller can feed commands one by one with Read and
        /// finish with EndRead instead of going through a file or stream.
        /// </summary>
        public void BeginRead()
        {
            sections = new List<IfcNode>();
            numberedNodes = new ConcurrentDictionary<int, RHSData>();
            dataSection = null;
            root = null;
            currentStreamPosition = -1;
            currentProgress = 0;
            commentSection = false;
        }

        /// <summary>
        /// cmd must be one command without its terminating ';', as ReadCommands produces; a DATA
        /// line still ending in ';' would not end with ')' and ParseData would throw. Queued data
        /// lines are parsed at once, so each DATA command becomes a node immediately.
        /// </summary>
        public void Read(string cmd)
        {
            ParseCommand(sections, new StringBuilder(cmd));
            ParseLines();

            if (root == null && sections.Count > 0) root = sections.Last();
        }

        /// <summary>
        /// Ends a Read sequence: the root must be the ISO-10303-21 section before references are
        /// solved and the root returned.
        /// </summary>
        public IfcNode EndRead()
        {
            if (!(root is IfcFileSection section) ||
                section.Name != "ISO-10303-21")
                throw new InvalidIfcFileException();

            SolveReferences();
            return root;
        }

        List<StringBuilder> ReadCommands(StreamReader reader, StringBuilder restCmd, long streamLength)
        {
            List<StringBuilder> commands = new List<StringBuilder>();
            // Quote state is local to one call, while comment state lives in the commentSection
            // field and survives between calls.
            bool stringSeqence = false;
            while (reader.Peek() >= 0)
            {
                string readCmd = reader.ReadLine();
                try
                {
                    char prevChar = ' ';
                    int charsLeft = readCmd.Length;
                    foreach (char ch in readCmd)
                    {
                        --charsLeft;
                        if (!stringSeqence)
                        {
                            if (commentSection && prevChar == '*' && ch == '/')
                            {
                                commentSection = false;
                                prevChar = ' ';
                                continue;
                            }
                            else if (prevChar == '/' && ch == '*')
                            {
                                commentSection = true;
                                restCmd = restCmd.Remove(restCmd.Length - 1, 1);
                                prevChar = ' ';
                                continue;
                            }
                        }

                        if (!commentSection)
                        {
                            // A ';' outside a string closes the command: leading whitespace is
                            // removed, the text is copied into a builder of exactly its length and
                            // added, and a new builder starts; the ';' itself is never kept.
                            if (ch == ';' && !stringSeqence)
                            {
                                int j = 0;
                                while (restCmd.Length > j && char.IsWhiteSpace(restCmd[j])) ++j;
                                if (j > 0) restCmd = restCmd.Remove(0, j);
                                restCmd = new StringBuilder(restCmd.ToString(), restCmd.Length);
                                commands.Add(restCmd);
                                // frac is true when characters follow the ';' on the same line,
                                // for example "#1=A();#2=B();"; otherwise the character loop ends
                                // here.
                                bool frac = (charsLeft > 0);
                                restCmd = new StringBuilder(readCmd.Length);
                                if (!frac) break;
                                readCmd = readCmd.Substring(restCmd.Length + 1);
                                prevChar = ' ';
                                continue;
                            }
                            else
                                restCmd.Append(ch);

                            // The quote is appended before the state flips, so it stays part of
                            // the command. STEP writes a quote inside a string as '' and the two
                            // flips cancel out, so 'It''s' still ends outside a string.
                            if (ch == '\'')
                            {
                                stringSeqence = !stringSeqence;
                            }
                        }
                        prevChar = ch;
                    }

                    // BaseStream.Position counts bytes the StreamReader has buffered, not
                    // characters consumed, so the fraction runs slightly ahead. With a 100 MB
                    // file, reports fall roughly every 5 MB because each needs a 0.05 gain.
                    if (ProgressUpdate != null && currentStreamPosition < reader.BaseStream.Position)
                    {
                        currentStreamPosition = reader.BaseStream.Position;
                        float progress = (float)currentStreamPosition / (float)streamLength;
                        if (progress >= currentProgress + 0.05)
                        {
                            currentProgress = progress;
                            ProgressUpdate(projectID, currentProgress);
                        }
                    }

                    // The empty marker tells ReadFileCommand that nothing is left open to carry
                    // into the next batch.
                    if (readCmd.Length > 0 && readCmd[readCmd.Length - 1] == ';')
                    {
                        commands.Add(new StringBuilder(0));
                        break;
                    }
                }
                catch (Exception e)
                {
                    // The message gets the raw line that was being scanned, to locate the failure
                    // in the source text.
                    throw new Exception(e.Message + " [" + readCmd + "]", e);
                }
            }

            return (commands.Count == 0) ? null : commands;
        }

        /// <summary>
        /// DATA commands waiting for ParseLines; ParseCommand appends, ParseLines consumes and
        /// replaces the list.
        /// </summary>
        List<StringBuilder> unparsedLines = new List<StringBuilder>();

        /// <summary>
        /// Turns each queued DATA command into a node under the low-latency GC mode; the parallel
        /// path is chosen only when the process runs with server GC, otherwise lines are parsed in
        /// order on the calling thread.
        /// </summary>
        void ParseLines()
        {
			VeldazoGCFix(() =>
			{
				var isServerThread = false;

				if (GCSettings.IsServerGC)
				{
					isServerThread = true;
				}

				if (isServerThread)
				{
					// Launch a large number of parallel tasks
					if (unparsedLines?.Any() == true)
					{
                        // Parallel blocks in this class are bracketed by PreventReentrancy(true)
                        // and PreventReentrancy(false).
                        Apex.Plan.View.PreventReentrancy(true);

						// Partitioner.Create(0, n) hands each worker contiguous index ranges
						// instead of single items. Workers share numberedNodes and the RHSData
						// queues, which is why those use a ConcurrentDictionary and a lock.
						Parallel.ForEach(Partitioner.Create(0, unparsedLines.Count), (range, sb) =>
						{
							for (var i = range.Item1; i < range.Item2; i++)
							{
								ParseNumberedIfcDataLine(unparsedLines[i]);
								// Clearing the slot lets each command's text be collected before
								// the whole pass ends.
								unparsedLines[i] = null;
							}
						});

                        Apex.Plan.View.PreventReentrancy(false);
					}
				}
                else
                {
                    foreach (StringBuilder command in unparsedLines)
                    {
                        ParseNumberedIfcDataLine(command);
                    }
                }

                // The list is replaced as well as cleared, so later reads queue into a fresh list.
                unparsedLines.Clear();
				unparsedLines = new List<StringBuilder>();
			});
            return;
        }

        /// <summary>
        /// Routes a command by the current section: "END..." pops (both "ENDSEC" and
        /// "END-ISO-10303-21"), commands inside HEADER are parsed at once, commands inside DATA are
        /// queued, and anything else opens a new section nested in the current one. For example
        /// "ISO-10303-21" becomes the root section, "HEADER" its child, and "ENDSEC" returns to the
        /// root.
        /// </summary>
        void ParseCommand(List<IfcNode> sections, StringBuilder command)
        {
            if (command == null || command.Length == 0) return;

            // Checked before the section type, so a closing command works in every section.
            if (command.StartsWith("END"))
            {
                if (sections.Count > 0)
                    sections.RemoveAt(sections.Count() - 1);
                return;
            }

            Node section = null;
            if (sections.Count > 0)
                section = sections.Last();

            if (section is IfcFileHeader)
            {
                ParseHeader(section, command);
                return;
            }

            if (section is IfcFileData)
            {
                // Only the first DATA section is kept; ArrangeNodes rebuilds its children at the
                // end of the read.
                if (dataSection == null) dataSection = (IfcFileData)section;

                unparsedLines.Add(command);
                return;
            }

            IfcNode newSection;
            int start = 0;
            int last = command.Length - 1;

            // start and last bound the text Trim leaves, and the section name is taken from that
            // span.
            command.Trim(ref start, ref last);

            if (command.TokenFoundAt("HEADER", start))
                newSection = new IfcFileHeader();

            else if (command.TokenFoundAt("DATA", start))
                newSection = new IfcFileData();

            else
                newSection = new IfcFileSection() { Name = command.ToString(start, last - start + 1) };

            // The root section has no parent; every later section is attached as a child of the
            // current one before being pushed.
            if (sections.Count > 0)
                section.AddNodes(newSection);

            sections.Add(newSection);
        }

        void ParseHeader(Node section, StringBuilder command)
        {
            IfcNode headerNode;
            int iCommandFirstChar = 0;

            if (command.StartsWith("/*"))
            {
                int idx = command.IndexOf("*/");
                if (idx != -1) iCommandFirstChar = idx + 2;
            }

            if (command.TokenFoundAt("FILE_DESCRIPTION", iCommandFirstChar))
                headerNode = new IfcFileDescription();

            else if (command.TokenFoundAt("FILE_NAME", iCommandFirstChar))
                headerNode = new IfcFileName();

            else if (command.TokenFoundAt("FILE_SCHEMA", iCommandFirstChar))
                headerNode = new IfcFileSchema();

            else
                return;

            section.AddNodes(headerNode);
            // -1 is passed as id because header entries have no instance number.
            GetAttributes(-1, headerNode, command, iCommandFirstChar, command.Length - 1);
            // fileSchema from FILE_SCHEMA drives type lookup in ConstructInstance and is passed on
            // to the tree arrangement.
            if (headerNode is IfcFileSchema) fileSchema = ((IfcFileSchema)headerNode).GetSchema();
        }

        /// <summary>
        /// Splits "#12=IFCX(...)" at the first '=': the id is read from index 1 up to just before
        /// '=' (here "12"), and the right-hand side is parsed from just after it. Commands without
        /// '=' or with a non-numeric id are ignored; a second line with the same id replaces the
        /// stored node.
        /// </summary>
        void ParseNumberedIfcDataLine(StringBuilder command)
        {
            int iCommandMid = command.IndexOf('=');
            if (iCommandMid < 0) return;

            int idNumber;
            int iCommand1 = 1, iCommand2 = iCommandMid - 1;
            command.Trim(ref iCommand1, ref iCommand2);

            if (TryParseInt(command, iCommand1, iCommand2, out idNumber))
            {
                int commandFirst = iCommandMid + 1;
                int commandLast = command.Length - 1;
                command.Trim(ref commandFirst, ref commandLast);

                var node = ParseData(idNumber, command, commandFirst, commandLast);
                node.IDNumber = idNumber;

                // The entry may already exist because an earlier line referenced this id; only its
                // node is set, so the queued references are kept.
                GetRHSData(idNumber).node = node;
            }
        }

        /// <summary>
        /// Method to decide what kind of node is being dealt with
        /// </summary>
        /// <param name="id"></param>
        /// <param name="command"></param>
        /// <param name="iCommandFirst"></param>
        /// <param name="iCommandLast"></param>
        /// <returns></returns>
        IfcNode ParseData(int id, StringBuilder command, int iCommandFirst, int iCommandLast)
        {
            // An empty span yields null.
            if (iCommandFirst > iCommandLast) return null;

            char ch1 = command[iCommandFirst];
            char ch2 = command[iCommandLast];
            if (iCommandFirst == iCommandLast)
            {
                // A lone '$' (unset) or '*' (derived) attribute becomes IfcNull.
                if (ch1 == '$' || ch1 == '*') return new IfcNull();
            }

            // Text ending in ')' with a '(' is an instance or typed value: the name before '('
            // picks the class and the inner list becomes its attributes, so "IFCLABEL('x')" gives
            // an IFCLABEL node with one text child. A bare list "(#1,#2)" has an empty name and,
            // when TypeByName finds no type for it, becomes an IfcDataGroup through
            // ConstructDefaultInstance.
            if (ch2 == ')')
            {
                int idx = command.IndexOf('(', iCommandFirst, iCommandLast - iCommandFirst + 1);

                if (idx >= iCommandFirst && idx <= iCommandLast)
                {
                    int iCommand1 = idx - 1;
                    command.Trim(ref iCommandFirst, ref iCommand1);

                    string instanceName = command.ToString(iCommandFirst, iCommand1 - iCommandFirst + 1);
                    IfcNode inst = ConstructInstance(instanceName);
                    GetAttributes(id, inst, command, idx, iCommandLast);
                    return inst;
                }
            }

            // Matching delimiters at both ends select literal kinds: quotes give text, double
            // quotes give binary, dots give an enumeration with the dots trimmed, so ".ELEMENT."
            // gives "ELEMENT".
            if (ch1 == ch2)
            {
                switch (ch1)
                {
                    case '\'':
                        command.Trim(ref iCommandFirst, ref iCommandLast, '\'');
                        return new IfcText(command.ToString(iCommandFirst, iCommandLast - iCommandFirst + 1));

                    case '"':
                        command.Trim(ref iCommandFirst, ref iCommandLast, '"');
                        return new IfcBinary(command.ToString(iCommandFirst, iCommandLast - iCommandFirst + 1));

                    case '.':
                        // Exactly three characters such as ".T." are logical values: T and F
                        // become IfcBoolean and U (unknown) becomes IfcNull.
                        if (iCommandLast == iCommandFirst + 2)
                        {
                            switch (command[iCommandFirst + 1])
                            {
                                case 'T':
                                    return new IfcBoolean(true);

                                case 'F':
                                    return new IfcBoolean(false);

                                case 'U':
                                    return new IfcNull();
                            }
                        }

                        command.Trim(ref iCommandFirst, ref iCommandLast, '.');
                        return new IfcEnumText(command.ToString(iCommandFirst, iCommandLast - iCommandFirst + 1));
                }
            }

            // "#45" becomes a reference from the line being parsed (id) to 45, so both ends are
            // known when SolveReferences relinks it; "#0" is read as null.
            if (ch1 == '#')
            {
                command.Trim(ref iCommandFirst, ref iCommandLast, '#');

                int reference;
                if (TryParseInt(command, iCommandFirst, iCommandLast, out reference))
                {
                    if (reference == 0) return new IfcNull();
                    return new IfcLineNumberReference(id, reference);
                }
            }

            // Only text containing '.', 'e' or 'E' is tried as a real, for example "2.5" or
            // "1.E-05"; if that parse fails the text falls through to the integer and
            // special-value checks.
            int length = iCommandLast - iCommandFirst + 1;
            if ((command.IndexOf('.', iCommandFirst, length) != -1) || (command.IndexOf('e', iCommandFirst, length) != -1) || (command.IndexOf('E', iCommandFirst, length) != -1))
            {
                double realNumber;
                if (double.TryParse(command.ToString(iCommandFirst, length), NumberStyles.Any, numFormat, out realNumber)) return new IfcReal(realNumber);
            }

            int number;
            if (TryParseInt(command, iCommandFirst, iCommandLast, out number))
                return new IfcInteger(number);


            // Spellings some exporters write for NaN and infinities; any other text ends the
            // import with an exception carrying the whole command.
            switch (command.ToString(iCommandFirst, length))
            {
                case "1.#IND":
                case "-1.#IND":
                case "1.#IND00":
                case "-1.#IND00":
                case "nan": // Example IFC file for this value @ https://www.buildingsmart-tech.org/implementation/get-started/hello-world/examples  - nan = not a real number
                    return new IfcReal(Double.NaN);

                case "1.#INF":
                case "1.#INF00":
                    return new IfcReal(double.PositiveInfinity);

                case "-1.#INF":
                case "-1.#INF00":
                    return new IfcReal(double.NegativeInfinity);

                default:
                    throw new Exception("Parse Data Failure, command " + command);
            }
        }

        /// <summary>
        /// Node construction using the ExpressNode type - used for EXPRESS compatible data
        /// </summary>
        /// <param name="typeNameUpper">IFC EXPRESS Type</param>
        /// <returns></returns>
        IfcNode ConstructInstance(string typeNameUpper)
        {
            // Types are resolved against the schema read from FILE_SCHEMA; a name with no class
            // becomes a generic node that keeps the name.
            var nodeType = IfcNode.TypeByName(typeNameUpper, fileSchema);
            if (nodeType != null)
                return (IfcNode)Activator.CreateInstance(nodeType);

            return ConstructDefaultInstance(typeNameUpper);
        }

        /// <summary>
        /// An IfcReference node is a anonymous reference to another node.
        /// When the referenced node is parsed - we have to change the reference node to be 
        /// a reference to the actual refered-to node.
        /// 
        /// We add this node to a list that the referenced node will inspect when it is ready to solve its links
        /// </summary>
        /// <param name="reference"></param>
        /// <param name="parent"></param>
        void AddReference(IfcReference reference, IfcNode parent)
        {
            // The target id comes from ToID of the placeholder's Ref. The entry is created when
            // the target has not been parsed yet, so forward and backward references are queued
            // alike.
            var refLineNumber = ((IfcLineNumberReference)reference.Ref).ToID;
            RHSData rhs = GetRHSData(refLineNumber);
            DataReference link = new DataReference() { reference = reference, parent = parent };
            rhs.AddRef(link);
        }

        /// <summary>
        /// GetOrAdd builds a new RHSData argument on every call, but only one instance is stored
        /// per id, and concurrent callers all receive the stored one.
        /// </summary>
        RHSData GetRHSData(int id)
        {
            return numberedNodes.GetOrAdd(id, new RHSData());
        }

        /// <summary>
        /// Static, so it is shared by all handler instances; it records each type name that had no
        /// class, and the byte value carries nothing.
        /// </summary>
        static ConcurrentDictionary<string, byte> missingTypes = new ConcurrentDictionary<string, byte>();

        static IfcNode ConstructDefaultInstance(string ifcTypeName)
        {
            // An empty name belongs to an unnamed list, which becomes a plain IfcDataGroup.
            if (string.IsNullOrEmpty(ifcTypeName))
                return new IfcDataGroup();

            var dummy = (byte)0;
            if (!missingTypes.TryGetValue(ifcTypeName, out dummy))
                missingTypes.TryAdd(ifcTypeName, 0);

            return new IfcGeneric(ifcTypeName);
        }

        /// <summary>
        /// Container for generic nodes grouped by name; IIfcDontSave makes IfcSaver give it no data
        /// line of its own.
        /// </summary>
        [ApexResource(ClassID.IfcFileGenerics)]
        class IfcFileGenerics : IfcEntity, IIfcDontSave { };

        /// <summary>
        /// Matches the TypeFilter delegate shape: true when the first IfcAttribute on t has a
        /// TypeName equal to p; types without that attribute never match.
        /// </summary>
        static Boolean Filter(Type t, Object p)
        {
            object[] attrs = t.GetCustomAttributes(typeof(IfcAttribute), false);
            if (attrs == null || attrs.Length == 0) return false;
            return p.Equals(((IfcAttribute)attrs[0]).TypeName);
        }

        /// <summary>
        /// Splits the parenthesised list at commas that are neither nested in inner parentheses nor
        /// inside quotes, parses each piece with GetAttribute and adds them in source order.
        /// "IFCX('a,b',(#1,#2),$)" yields three attributes: 'a,b', the group (#1,#2) and $.
        /// </summary>
        void GetAttributes(int id, IfcNode updateRefsNode, StringBuilder command, int iCommandFirstChar, int iCommandLastChar)
        {
            // The command must end in ')' at iCommandLastChar, with a '(' inside the span;
            // otherwise nothing is added.
            if (command[iCommandLastChar] != ')') return;
            int iFirstAttr = command.IndexOf('(', iCommandFirstChar, iCommandLastChar - iCommandFirstChar + 1);
            if (iFirstAttr < iCommandFirstChar || iFirstAttr > iCommandLastChar) return;

            List<IfcNode> nodes = new List<IfcNode>();
            int iCommandInterimFirst = iFirstAttr + 1;
            // iCommandInterimLast stays one past '(' and serves only for the empty-list check
            // below.
            int iCommandInterimLast = iCommandInterimFirst;

            Boolean stringSegment = false;
            int depth = 0;

            for (int i = iCommandInterimFirst; i < iCommandLastChar; ++i)
            {
                // Quote toggles skip everything inside strings, including commas and parentheses;
                // a doubled '' toggles twice and leaves the state unchanged.
                if (command[i] == '\'')
                {
                    stringSegment = !stringSegment;
                    continue;
                }

                if (stringSegment) continue;

                switch (command[i])
                {
                    case '(':
                        depth = depth + 1;
                        continue;

                    case ')':
                        depth = depth - 1;
                        continue;

                    case ',':
                        if (0 != depth) continue;

                        GetAttribute(id, updateRefsNode, command, nodes, iCommandInterimFirst, i - 1);
                        iCommandInterimFirst = i + 1;
                        continue;
                }
            }

            // For "()" the position after '(' is the closing ')', so no attribute is added; for
            // "(a)" the last piece runs from after the last top-level comma to just before ')'.
            if (iCommandInterimLast < iCommandLastChar)
                GetAttribute(id, updateRefsNode, command, nodes, iCommandInterimFirst, iCommandLastChar - 1);

            // Nodes are added in one call after parsing, in the order they appear in the text.
            updateRefsNode.AddNodes(nodes);
        }

        /// <summary>
        /// References are registered with updateRefsNode as parent; for a nested list that is the
        /// group node built for it, so the recorded slot lies inside that group.
        /// </summary>
        void GetAttribute(int id, IfcNode updateRefsNode, StringBuilder command, List<IfcNode> nodes, int first, int last)
        {
            command.Trim(ref first, ref last);

            var newInst = ParseData(id, command, first, last);
            nodes.Add(newInst);

            if (updateRefsNode != null)
            {
                if (newInst is IfcReference)
                    AddReference((IfcReference)newInst, updateRefsNode);
            }
        }

        /// <summary>
        /// Accepts an optional leading '-' followed only by decimal digits; no '+', spaces or
        /// separators. "-42" gives 4 then 42, negated to -42, while "" and "-" return false.
        /// </summary>
        public static bool TryParseInt(StringBuilder text, int iFirst, int iLast, out int result)
        {
            result = 0;
            int length = iLast - iFirst + 1;
            if (length == 0) return false;

            int i = 0;
            bool negative = text[iFirst] == '-';
            if (negative)
            {
                i = 1;
                if (length == 1) return false;
            }

            while (i < length)
            {
                int digit = text[iFirst + i++] - '0';
                if (digit < 0 || digit > 9) return false;
                result = result * 10 + digit;
            }

            if (negative) result = -result;
            return true;
        }

        /// <summary>
        /// Once the file has been read, we have all the references, but they are unresolved strings
        /// The RHS nodes have a list of referenced nodes it tries to resolve (in a method call from the RHS itself)
        /// Also the Children in the RHS contain some child LHS links that we may want to broadcast to the new RHS
        /// </summary>
        void SolveReferences()
        {
            // Two phases follow: a parallel pass over every id relinks the references queued for
            // it, then ids whose nodes were moved into other nodes are dropped and the rest get
            // attributes assigned and are arranged.
            General.ConsoleWriteLine("SolveReferences...");
            // Ids whose node has been placed under another node; TryAdd lets only one worker claim
            // each id.
            ConcurrentDictionary<int, bool> movedNodes = new ConcurrentDictionary<int, bool>();

            IfcNode progressNode = null;
            var progressor = new Progress<float>(
                (percent) =>
                {
                    if (projectID == Guid.Empty)
                        ProgressUpdate(progressNode, percent);
                    else
                        ProgressUpdate(new Object[] { projectID, progressNode }, percent);
                });

            IProgress<float> iProgressor = progressor;
            currentProgress = 0;
            // Resolution covers the first half of the progress range: with 1000 ids each counts
            // 0.0005, so a report falls about every 100 ids.
            float toPercent = 0.50f / numberedNodes.Count;

            int iKey = -1;
            bool returnSR = false;
            Apex.Plan.View.PreventReentrancy(true);
            Parallel.ForEach(numberedNodes, (numberedNodePair, loopState) =>
            {
                iKey++;
                RHSData numberedNode = numberedNodePair.Value;

                // Ids that were referenced but never defined have no node and are skipped, leaving
                // their references untouched.
                if (numberedNode == null)
                    return;
                var key = numberedNodePair.Key;
                var parent = numberedNodePair.Value.node;

                if (parent == null)
                    return;
                if (ProgressUpdate != null)
                {
                    float progress = iKey * toPercent;
                    if (progress >= currentProgress + 0.05)
                    {
                        currentProgress = progress;
                        progressNode = parent;
                        iProgressor.Report(currentProgress);
                    }
                }

                // On abort the loop is broken, and returnSR makes the method return before
                // attribute assignment and arrangement.
                if (ImportAborted)
                {
                    loopState.Break();
                    returnSR = true;
                    return;
                }

                int parentCommonality = 0;
                List<INode> newParentNodes = new List<INode>();
                // A null ParentTypes is treated as an empty array, so the inlining branch below
                // never applies to that node.
                var currentParentTypes = parent.ParentTypes ?? new Type[0];

                foreach (DataReference dRef in numberedNode)
                {
                    IfcLineNumberReference lineRef = dRef.reference as IfcLineNumberReference;

                    if (lineRef != null)
                    {
                        var foundParent = dRef.parent;
                        var refLN = lineRef.FromID;
                        // FromID is the id of the line that holds the reference, so child is the
                        // referring node, not the referenced one.
                        var child = numberedNodes[refLN].node;

                        // When IsValidParent(child, parent) holds and no other worker has claimed
                        // the referring id, the referring node is collected to go under this
                        // line's node, and its attribute slot is replaced by an IfcReference
                        // pointing at this node.
                        if (IfcNode.IsValidParent(child, parent) && movedNodes.TryAdd(refLN, false))
                        {
                            newParentNodes.Add(child); // will add any nodes to 'moved list' - we don't try to move those which contain a reference to ourselves
                            lineRef.Ref = parent;
                            foundParent.Nodes[lineRef.IndexInParent] = new IfcReference(parent, lineRef); //The new node contains a reference with correct IDNumber
                        }
                        else
                        {
                            // Otherwise, when the referring node's type is in this node's
                            // ParentTypes and this id has not been moved, the node itself replaces
                            // the reference in the slot and the id is marked moved. That only
                            // happens when at most one referring node has such a type, so a node
                            // referred to by a single eligible owner is inlined into it.
                            if (IfcNode.IsValidParent(currentParentTypes, child))
                            {
                                if (!movedNodes.ContainsKey(key))
                                {
                                    // parentCommonality is counted at most once per id, on the
                                    // first reference that needs it.
                                    if (parentCommonality == 0)
                                        parentCommonality = GetParentCount(numberedNode, currentParentTypes);

                                    if (parentCommonality <= 1)
                                    {
                                        foundParent.Nodes[lineRef.IndexInParent] = parent;
                                        movedNodes[key] = false;
                                        continue;
                                    }
                                }
                            }

                            // Every other case keeps the node in place and puts an IfcReference to
                            // it in the referring slot.
                            lineRef.Ref = parent;
                            foundParent.Nodes[lineRef.IndexInParent] = new IfcReference(parent, lineRef);

                            if (ImportAborted)
                            {
                                loopState.Break();
                                returnSR = true;
                                return;
                            }
                        }
                    }
                }
                // Collected children are added in one call after all of this id's references are
                // handled.
                if (newParentNodes.Any())
                    parent.AddNodes(newParentNodes);

                // The queue is emptied once handled, which is why ReferencesCount drops to zero
                // after resolution.
                numberedNodePair.Value.Clear();
            });
            Apex.Plan.View.PreventReentrancy(false);
            if (returnSR)
                return;

            // Moved nodes now live under other nodes, so their ids are removed and they are
            // neither assigned again nor placed at the top level by ArrangeNodes.
            foreach (var key in movedNodes.Keys)
            {
                numberedNodes.TryRemove(key, out RHSData dummyRHS);
            }


            AssignContext context = new AssignContext()
            {
                Schema = fileSchema
            };

            AssignNodeAttributes(context);
            // Ids with no node contribute null here, which ArrangeNodes skips.
            ArrangeNodes(numberedNodes.Values.Select(n => n.node), context);

            General.ConsoleWriteLine("...solved");
        }

        void ExamineLinePopularity()
        {
            Dictionary<int, int> popularity = new Dictionary<int, int>();

            foreach (var pair in numberedNodes)
            {
                var numberedNode = pair.Value;
                if (numberedNode == null) continue;

                foreach (DataReference dRef in numberedNode)
                {
                    var row = dRef.parent.IDNumber;
                    int key = pair.Key;
                    int refCount;
                    popularity.TryGetValue(key, out refCount);
                    refCount++;
                    popularity[key] = refCount;
                }
            }

            StringBuilder builder = new StringBuilder();

            foreach (var pair in popularity.Where(pair => pair.Value > 1).OrderByDescending(pair => pair.Value).Take(200))
            {
                builder.AppendLine(string.Format("{0} refs: {1}", pair.Value, numberedNodes[pair.Key].node));
            }
        }

        void ArrangeNodesFromParentTypes()
        {
            List<int> orderedNodeIDs = new List<int>();
        }

        /// <summary>
        /// Calls IfcNode.AssignAttributes on each parsed node in turn, on the calling thread,
        /// covering the second half of the progress range from 0.5 upward; an abort returns before
        /// the remaining nodes.
        /// </summary>
        void AssignNodeAttributes(AssignContext loadContext)
        {
            IfcNode progressNode = null;
            IProgress<float> progressor = new Progress<float>(
                (percent) =>
                {
                    if (projectID == Guid.Empty)
                        ProgressUpdate(progressNode, percent);
                    else
                        ProgressUpdate(new Object[] { projectID, progressNode }, percent);
                });

            // Spreads the remaining half of the progress range over the remaining entries.
            float toPercent = 0.5f / numberedNodes.Values.Count;
            int k = 0;

            foreach (IfcNode node in numberedNodes.Values.Select(n => n.node).Where(node => node != null))
            {
                try
                {
                    k++;
                    if (ProgressUpdate != null)
                    {
                        float progress = 0.5f + (k * toPercent);
                        k++;
                        if (progress >= currentProgress + 0.05)
                        {
                            currentProgress = progress;
                            progressNode = node;
                            progressor.Report(currentProgress);
                        }
                    }

                    if (ImportAborted)
                        return;
                    IfcNode.AssignAttributes(node, null, loadContext);
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }

        /// <summary>
        /// Checks for parents giving both horizontal and vertical relationships
        /// It won't be a root conflict - but it could be a middle row conflict
        /// </summary>
        /// <param name="referenceList"></param>
        /// <param name="currentParentTypes"></param>
        /// <returns></returns>
        int GetParentCount(IEnumerable<DataReference> referenceList, Type[] currentParentTypes)
        {
            // Counts the references whose referring node is an instance of any of the given types;
            // SolveReferences inlines a node only when this is 0 or 1.
            return referenceList.Count(r => r.reference is IfcLineNumberReference tr && currentParentTypes.Any(t => t.IsAssignableFrom(numberedNodes[tr.FromID].node.GetType())));
        }

        #region BucketArrangement

        /// <summary>
        /// Replaces the DATA section's children with a fixed tree of category containers built from
        /// the remaining parsed nodes; without a DATA section nothing changes. Nodes are sorted
        /// into 16 buckets by their Bucket value, three tasks fill separate result arrays, and
        /// WaitAll makes every array ready before the tree is assembled.
        /// </summary>
        private void ArrangeNodes(IEnumerable<IfcNode> dataNodes, AssignContext context)
        {
            if (dataSection == null) return;

            // Bucket values are used as indexes, so each must fall in 0 to 15.
            var buckets = new List<IfcNode>[16];
            for (int i = 0; i < buckets.Length; ++i)
                buckets[i] = new List<IfcNode>();

            foreach (IfcNode node in dataNodes)
            {
                if (node != null)
                    buckets[(int)node.Bucket].Add(node);
            }

            IfcFileShared sharedSection = null;
            IfcNode[] actors = null;
            IfcNode[] controls = null;
            IfcNode[] groups = null;
            IfcNode[] processes = null;
            IfcNode[] resources = null;
            IfcNode[] otherObjects = null;
            IfcNode[] shared = null;

            INode[] products = null;
            INode[] types = null;
            INode[] relations = null;
            INode[] materials = null;
            INode[] classifications = null;
            INode[] properties = null;
            INode[] styles = null;
            INode[] generics = null;
            INode[] libraries = null;

            Apex.Plan.View.PreventReentrancy(true);

            var task_list = new List<System.Threading.Tasks.Task>
            {
                Task.Run(() =>
                    {
                        // Shared nodes are first ordered by full type name and then split further
                        // by ArrangeSharedNodes.
                        shared = buckets[(int)NameTreeLayout.Shared].OrderBy(n => n.GetType().ToString()).ToArray();
                        sharedSection = new IfcFileShared() { EnumerableNodes = shared };
                        ArrangeSharedNodes(sharedSection, context);
                    }
                ),
                Task.Run(() =>
                {
                    actors = buckets[(int)NameTreeLayout.Actors].OrderBy(n => n.GetType().ToString()).ToArray();
                    controls = buckets[(int)NameTreeLayout.Controls].OrderBy(n => n.GetType().ToString()).ToArray();
                    groups = buckets[(int)NameTreeLayout.Groups].OrderBy(n => n.GetType().ToString()).ToArray();
                    processes = buckets[(int)NameTreeLayout.Process].OrderBy(n => n.GetType().ToString()).ToArray();
                    resources = buckets[(int)NameTreeLayout.Resources].OrderBy(n => n.GetType().ToString()).ToArray();
                    otherObjects = buckets[(int)NameTreeLayout.Objects].OrderBy(n => n.GetType().ToString()).ToArray();

                    // All generic nodes share one class, so they are grouped by their text form
                    // instead of by type.
                    generics = SplitByName<IfcFileGenerics>(buckets[(int)NameTreeLayout.Generics]).ToArray();
                    // SplitByType gives one container per concrete class, sorted by class name.
                    products = SplitByType<IfcFileProducts>(buckets[(int)NameTreeLayout.Products]).ToArray();
                }),
                Task.Run(() =>
                {
                    types = SplitByType<IfcFileTypes>(buckets[(int)NameTreeLayout.Types]).ToArray();
                    relations = SplitByType<IfcFileGroupingByClass>(buckets[(int)NameTreeLayout.Relations]).ToArray();
                    materials = SplitByType<IfcFileGroupingByClass>(buckets[(int)NameTreeLayout.Materials]).ToArray();
                    classifications = SplitByType<IfcFileGroupingByClass>(buckets[(int)NameTreeLayout.Classifications]).ToArray();
                    properties = SplitByType<IfcFileGroupingByClass>(buckets[(int)NameTreeLayout.Properties]).ToArray();
                    styles = SplitByType<IfcFilePresentationStyles>(buckets[(int)NameTreeLayout.Styles]).ToArray();
                    libraries = SplitByType<IfcFileLibraryInformation>(buckets[(int)NameTreeLayout.Libraries]).ToArray();
                })
            };

            Task.WaitAll(task_list.ToArray());

            Apex.Plan.View.PreventReentrancy(false);

            // desired tree
            dataSection.Nodes = new Apex.INode[]
            {
                new IfcFileObjects() {
                    // Ungrouped objects come first in the Objects container, followed by one
                    // grouping container per kind.
                    EnumerableNodes = otherObjects.Concat(new IfcNode[]
                    {
                        new IfcFileProducts () { RootSchema = fileSchema, EnumerableNodes = products  },
                        new IfcFileTypes () { EnumerableNodes = types  },
                        new IfcFileProcesses { EnumerableNodes = processes },
                        new IfcFileResources { EnumerableNodes = resources },
                        new IfcFileActors { EnumerableNodes = actors },
                        new IfcFileControls { EnumerableNodes = controls },
                        new IfcFileGroups { EnumerableNodes = groups }
                    })
                },
                new IfcFileRelations { EnumerableNodes = relations },
                new IfcFileMaterial { EnumerableNodes = materials },
                new IfcFileClassification { EnumerableNodes = classifications },
                new IfcFileProperties { EnumerableNodes = properties },
                new IfcFilePresentationStyles { EnumerableNodes = styles },
                new IfcFileLibraryInformation { EnumerableNodes = libraries },
                sharedSection,
                new IfcFileGenerics() { Name = typeof(IfcGeneric).Name, EnumerableNodes = generics}
                };
        }

        /// <summary>
        /// Calls IfcNode.ArrangeNodes on the shared container, then sorts its children by SubBucket
        /// into six lists and replaces them with five named groups followed by the per-type groups
        /// of the last list. Index map: 0 profiles, 1 properties, 2 maps, 3 representation items, 4
        /// placements, 5 others.
        /// </summary>
        void ArrangeSharedNodes(IfcFileShared sharedSection, AssignContext context)
        {
            if (sharedSection == null) return;

            IfcNode.ArrangeNodes(sharedSection, context);

            var buckets = new List<IfcNode>[6];
            for (int i = 0; i < 6; ++i)
                buckets[i] = new List<IfcNode>();

            foreach (IfcNode node in sharedSection.Nodes)
            {
                // SubBucket values are used as indexes, so each must fall in 0 to 5.
                buckets[(int)node.SubBucket].Add(node);
            }

            INode[] reps = null;
            INode[] mappings = null;
            INode[] profiles = null;
            INode[] placements = null;
            INode[] properties = null;
            INode[] others = null;
            Apex.Plan.View.PreventReentrancy(true);
            Task.WaitAll(
               Task.Run(() =>
                   {

                       reps = SplitByType<IfcFileGroupingByClass>(buckets[3]).ToArray();
                   }),
               Task.Run(() =>
                    {
                        mappings = SplitByType<IfcFileGroupingByClass>(buckets[2]).ToArray();
                    }),
               Task.Run(() =>
                    {
                        profiles = SplitByType<IfcFileGroupingByClass>(buckets[0]).ToArray();
                    }),
               Task.Run(() =>
                    {
                        placements = SplitByType<IfcFileGroupingByClass>(buckets[4]).ToArray();
                    }),
               Task.Run(() =>
                    {
                        properties = SplitByType<IfcFileGroupingByClass>(buckets[1]).ToArray();
                    }),
               Task.Run(() =>
                    {
                        others = SplitByType<IfcFileGroupingByClass>(buckets[5]).ToArray();
                    })
            );
            Apex.Plan.View.PreventReentrancy(false);

            // The fixed groups come first and the per-type groups from bucket 5 sit beside them
            // rather than inside a container.
            sharedSection.EnumerableNodes = (new IfcNode[] {
              new IfcFileRepresentationItems { EnumerableNodes = reps },
              new IfcFileRepresentationMaps { EnumerableNodes = mappings },
              new IfcFileProfiles { EnumerableNodes = profiles },
              new IfcFilePlacements { EnumerableNodes = placements },
              new IfcFileProperties { EnumerableNodes = properties }}
            ).Concat(others);
        }

        /// <summary>
        /// Groups nodes by their ToString text into one T per distinct text, named by that text;
        /// nodes keep their input order inside a group and the containers are ordered by their own
        /// text.
        /// </summary>
        static IEnumerable<T> SplitByName<T>(IEnumerable<IfcNode> jumble) where T : IfcEntity, new()
        {
            Dictionary<string, List<IfcNode>> dict = new Dictionary<string, List<IfcNode>>();

            foreach (var node in jumble)
            {
                var key = node.ToString();
                List<IfcNode> lst;
                if (!dict.TryGetValue(key, out lst))
                {
                    lst = new List<IfcNode>();
                    dict[key] = lst;
                }
                lst.Add(node);
            }

            return dict.Select(pair =>
            {
                T entity = new T();
                entity.Name = pair.Key;
                entity.EnumerableNodes = pair.Value;
                return entity;
            }).OrderBy(t => t.ToString());
        }

        /// <summary>
        /// Groups nodes by runtime type into one T per class, named after the class and with
        /// ContainsType set. Inside a group every key of the OrderBy is the same and OrderBy is
        /// stable, so input order is kept; containers are sorted by Name.
        /// </summary>
        static IEnumerable<T> SplitByType<T>(IEnumerable<IfcNode> jumble) where T : IfcFileGroupingByClass, new()
        {
            Dictionary<Type, List<INode>> dict = new Dictionary<Type, List<INode>>();

            foreach (var node in jumble)
            {
                var key = node.GetType();
                List<INode> lst;
                if (!dict.TryGetValue(key, out lst))
                {
                    lst = new List<INode>();
                    dict[key] = lst;
                }
                lst.Add(node);
            }

            return dict.Select(pair =>
            {
                T entity = new T();
                entity.Name = pair.Key.Name;
                entity.EnumerableNodes = pair.Value.OrderBy(n => n.GetType().Name);
                entity.ContainsType = pair.Key;
                return entity;
            }).OrderBy(t => t.Name);
        }

        #endregion

        /// <summary>
        /// Delegates to IfcSerializationTester; writeFiles is passed through unchanged.
        /// </summary>
        public static void TestSerialization(bool writeFiles = false)
        {
            var tester = new IfcSerializationTester();
            tester.TestSerialization(writeFiles);
        }

        #endregion

        #region Writing Model

        public void WriteFile(string fileName, Node rootNode, IfcFileSchema.gs fileSchema)
        {
            // Disposing the writer flushes and closes the file.
            using (var writer = new StreamWriter(fileName))
            {
                WriteFile(writer, rootNode, fileSchema);
            }
        }

        /// <summary>
        /// When rootNode is not itself a section, the first IfcFileSection found below it is
        /// written. Output is the section name, HEADER, DATA and "END-" plus the name, each closed
        /// by ';'. FILE_SCHEMA comes from the fileSchema argument, not from the schema node in the
        /// tree.
        /// </summary>
        public void WriteFile(StreamWriter stream, Node rootNode, IfcFileSchema.gs fileSchema)
        {
            IfcFileSection section = rootNode as IfcFileSection;
            if (section == null)
                section = GetIfcNode<IfcFileSection>(rootNode);

            WriteLine(stream, section.Name);
            WriteHeader(stream, section, fileSchema);
            WriteData(stream, section, fileSchema);
            WriteLine(stream, "END-" + section.Name);
        }

        void WriteLine(StreamWriter file, string line)
        {
            // Every line written through here ends with ';', the STEP statement terminator.
            file.WriteLine(line + EndLine);
        }

        void WriteHeader(StreamWriter file, IfcFileSection section, IfcFileSchema.gs fileSchema)
        {
            WriteLine(file, "HEADER");
            WriteFileDescription(file, GetIfcNode<IfcFileDescription>(section));
            WriteFileName(file, GetIfcNode<IfcFileName>(section));
            WriteFileSchema(file, fileSchema);
            WriteLine(file, "ENDSEC");
        }

        void WriteFileDescription(StreamWriter file, IfcFileDescription node)
        {
            // The opening '(' is written here and GetStringAttributes appends the matching ')'.
            WriteLine(file, "FILE_DESCRIPTION(" + GetStringAttributes(node)?.ToString());
        }

        void WriteFileName(StreamWriter file, IfcFileName node)
        {
            WriteLine(file, "FILE_NAME(" + GetStringAttributes(node)?.ToString());
        }

        void WriteFileSchema(StreamWriter file, IfcFileSchema.gs fileSchema)
        {
            // Writes the schema's ToString text as the only item of a nested list.
            WriteLine(file, "FILE_SCHEMA(('" + fileSchema.ToString() + "'))");
        }

        /// <summary>
        /// Writes only IfcText children (quoted) and IfcDataGroup children (recursively, in
        /// parentheses), comma-separated; other children are skipped. Only the outermost call
        /// appends the closing ')', so a node holding a group with text a and then text b yields
        /// "('a'),'b')".
        /// </summary>
        StringBuilder GetStringAttributes(IfcNode node, StringBuilder attributes = null)
        {
            bool isOuter = attributes == null;
            if (isOuter)
                attributes = new StringBuilder(40);

            bool needsComma = false;
            foreach (Node child in node.Nodes)
            {
                if (child is IfcText text)
                {
                    if (needsComma) attributes.Append(',');
                    needsComma = true;
                    attributes.Append("'").Append(text.Text).Append("'");
                }
                else if (child is IfcDataGroup)
                {
                    if (needsComma) attributes.Append(',');
                    needsComma = true;
                    attributes.Append('(');
                    GetStringAttributes((IfcNode)child, attributes);
                    attributes.Append(')');
                }
            }

            if (isOuter)
                attributes.Append(')');

            return attributes;
        }

        /// <summary>
        /// Writing takes two passes: WalkAllReferences gives every reachable node an id, then
        /// WriteDataLines emits the entity lines, with the saver's progress forwarded to this
        /// handler's subscribers.
        /// </summary>
        void WriteData(StreamWriter file, IfcFileSection section, IfcFileSchema.gs fileSchema)
        {
            WriteLine(file, "DATA");
            IfcFileData data = GetIfcNode<IfcFileData>(section);

            IfcSaver saver = new IfcSaver();
            saver.ProgressUpdate += (sender, percent) => ProgressUpdate?.Invoke(sender, percent);
            saver.WalkAllReferences(data);
            saver.WriteDataLines(file, fileSchema);

            WriteLine(file, "ENDSEC");
        }

        /// <summary>
        /// Collects nodes of type T: at each level the direct children that match are added first,
        /// then each child is searched in turn. With firstOrDefault the search stops descending
        /// once anything has been found, and the result holds that first match only. A node with
        /// null Nodes adds nothing.
        /// </summary>
        public static T[] GetIfcNodes<T>(Node node, bool firstOrDefault = false, T[] nodes = null) where T : Node
        {
            if (nodes == null)
                nodes = new T[0];

            if (node.Nodes != null)
            {
                T[] found = node.Nodes.OfType<T>().ToArray();
                nodes = nodes.Concat(found).ToArray();

                if (nodes.Length != 0 && firstOrDefault)
                {
                    nodes = new T[] { nodes.FirstOrDefault() };
                }
                else
                {
                    foreach (INode child in node.Nodes)
                        nodes = GetIfcNodes<T>((IfcNode)child, firstOrDefault, nodes);
                }
            }

            return nodes;
        }

        public static T GetIfcNode<T>(Node node) where T : Node
        {
            // Returns null when no node of type T is found.
            return GetIfcNodes<T>(node, true).FirstOrDefault();
        }

        /// <summary>
        /// Gives each reachable node a sequential id from 1 on first sight and writes entity lines
        /// as "#id=TYPE(attr,...)". Nodes whose ids are in lines are written as "#id" where they
        /// are used; other numbered nodes are written inline as nested TYPE(...) text.
        /// </summary>
        public class IfcSaver
        {
            // encapsulates a dictionary you can split based on hashcode
            public Dictionary<Node, int>[] References => references;

            /// <summary>
            /// Ids are spread over SubDictionaries maps chosen by the low bits of the hash; the
            /// count must stay a power of two for the mask to work. A hash of 13 picks map 13 &amp;
            /// 7 = 5, and a negative hash of -3 also gives 5.
            /// </summary>
            readonly Dictionary<Node, int>[] references = new Dictionary<Node, int>[SubDictionaries];
            const int SubDictionaries = 8;
            /// <summary>
            /// Last id handed out; the first node gets 1 because the counter is incremented before
            /// use.
            /// </summary>
            int referenceSeqNo;

            public event ProgressEventHandler ProgressUpdate;

            public IfcSaver()
            {
                for (int i = 0; i < SubDictionaries; ++i)
                    references[i] = new Dictionary<Node, int>();
                // dotCulture is a static shared by all savers and is used for every real number
                // written.
                dotCulture.NumberDecimalSeparator = ".";
            }

            bool TryGetReference(Node node, out int newId)
            {
                try
                {
                    return (references[node.GetHashCode() & (SubDictionaries - 1)].TryGetValue(node, out newId));

                }
                catch (Exception e)
                {
                    throw e;
                }
            }

            void AddReference(IfcNode node, int id)
            {
                // Dictionary.Add throws on a duplicate key; the only caller, GetReferenceID, calls
                // it after a lookup has failed.
                references[node.GetHashCode() & (SubDictionaries - 1)].Add(node, id);
            }

            HashSet<int> lines = new HashSet<int>();

            /// <summary>
            /// Just run through all the REFs, we don't want to build them at this point, we just want to note references
            /// </summary>
            /// <param name="node"></param>
            public void WalkAllReferences(IfcNode node)
            {
                {
                    // A reference wrapper is followed to its target, so the target node receives
                    // the id instead of the wrapper.
                    IfcReference refer = node as IfcReference;
                    if (refer != null) node = refer.Ref;
                }

                // Select wrappers get no id of their own, but their children are still walked.
                if (!(node is IfcSelect))
                {
                    Boolean already;
                    GetReferenceID(node, out already);
                    // Stopping at a node that already has an id keeps shared subtrees from being
                    // walked twice and ends cycles; ids therefore follow the preorder of first
                    // visits.
                    if (already) return;
                }

                foreach (IfcNode child in node.Nodes)
                    WalkAllReferences(child);
            }

            /// <summary>
            /// Writes every numbered node, taken map by map across the sub-dictionaries rather than
            /// sorted by id.
            /// </summary>
            public void WriteDataLines(StreamWriter file, IfcFileSchema.gs fileSchema) =>
                WriteDataLines(file, fileSchema, References.SelectMany(r => r.Keys).ToArray(), false);

            /// <summary>
            /// First collects in lines the ids of entities that get their own line; with
            /// diffFriendly the nodes are then sorted by the IDNumber they had when parsed and
            /// those entities are renumbered 1, 2, 3 in that order; finally each entity is written
            /// as one line.
            /// </summary>
            public void WriteDataLines(StreamWriter file, IfcFileSchema.gs fileSchema, Node[] nodes, bool diffFriendly)
            {
                if (diffFriendly)
                {
                    // Parsed nodes come first, ascending by IDNumber, and other nodes after them.
                    Array.Sort(
                        nodes, (first, second) =>
                        {
                            var l = first as IfcNode;
                            var r = second as IfcNode;
                            if (l != null && r != null)
                                return l.IDNumber - r.IDNumber;

                            if (l != null)
                                return -1;
                            if (r != null)
                                return 1;

                            return 0;
                        });
                }

                foreach (var node in nodes)
                {
                    IfcNode ifcNode = node as IfcNode;

                    Boolean already;
                    int id = GetReferenceID(ifcNode, out already);

                    // IIfcDontSave nodes still receive an id through the call above, but get no
                    // line.
                    if (node is IIfcDontSave)
                        continue;

                    var entity = node as IfcEntity;
                    if (entity != null)
                        lines.Add(id);
                }

                // if the data lines are ordered in the file, they are arranged in digestible order

                if (diffFriendly)
                {
                    // Renumbering restarts from zero so the entities written get consecutive ids
                    // in sorted order.
                    referenceSeqNo = 0;

                    HashSet<int> oldLines = lines;
                    lines = new HashSet<int>();
                    foreach (var node in nodes)
                    {
                        IfcNode ifcNode = node as IfcNode;

                        Boolean already;
                        int id = GetReferenceID(ifcNode, out already);

                        if (oldLines.Contains(id))
                        {
                            Renumber(ifcNode);
                        }
                    }
                }

                int count = 0;
                foreach (var node in nodes)
                {
                    IfcNode ifcNode = node as IfcNode;

                    Boolean already;
                    int id = GetReferenceID(ifcNode, out already);

                    // Progress is the share of nodes handled, including those that produce no
                    // line.
                    ProgressUpdate?.Invoke(node, (float)count / (float)nodes.Length);
                    count++;

                    if (node is IIfcDontSave)
                        continue;

                    if (ifcNode is IfcEntity)
                    {
                        StringBuilder line = new StringBuilder();
                        line.Append('#').Append(id).Append('=');
                        BuildUnlabelledDataLine(line, ifcNode);
                        file.WriteLine(line + IFCHandler.EndLine);
                    }
                }
            }

            /// <summary>
            /// Returns the node's id, assigning the next number on first sight. On a new saver the
            /// first node gets 1 with alreadyThere false, and asking again returns 1 with
            /// alreadyThere true.
            /// </summary>
            public int GetReferenceID(IfcNode node, out Boolean alreadyThere)
            {
                int id;
                if (TryGetReference(node, out id))
                {
                    alreadyThere = true;
                    return id;
                }

                ++referenceSeqNo;
                id = referenceSeqNo;
                AddReference(node, id);
                alreadyThere = false;
                return id;
            }

            // used as the reference renumbering is applied as we output line by line
            public void Renumber(IfcNode node)
            {
                ++referenceSeqNo;
                references[node.GetHashCode() & (SubDictionaries - 1)][node] = referenceSeqNo;

                lines.Add(referenceSeqNo);
            }

            /// <summary>
            /// Writes TYPE(...) without the "#id=" prefix; this also serves for nodes written
            /// inline inside another line. The class name in upper case is used when the node has
            /// no TypeName.
            /// </summary>
            public void BuildUnlabelledDataLine(StringBuilder line, IfcNode node)
            {
                var properties = node.GetEntityProperties();
                var name = node.TypeName;

                if (string.IsNullOrEmpty(name))
                    name = node.GetType().Name.ToUpper(); //not great

                line.Append(name).Append('(');

                bool needsComma = false;

                foreach (var property in properties)
                {
                    if (needsComma) line.Append(',');
                    needsComma = true;

                    AppendProperty(line, node, property);
                }

                line.Append(')');
            }

            /// <summary>
            /// A node value, unwrapped from a select, that has an id is written as "#id" when the
            /// id has its own line, and otherwise inline as nested TYPE(...). An exception anywhere
            /// in that block is swallowed, and AppendValue then writes whatever value was read,
            /// null if GetValue itself threw.
            /// </summary>
            void AppendProperty(StringBuilder line, IfcNode node, PropertyInfo property)
            {
                object value = null;
                try //workaround for incomplete fat class
                {
                    value = property.GetValue(node, null);
                    IfcNode valueNode = value as IfcNode;
                    if (valueNode is IfcSelect)
                        valueNode = (valueNode as IfcSelect).Value as IfcNode;
                    int refId;
                    if (valueNode != null && TryGetReference(valueNode, out refId))
                    {
                        if (lines.Contains(refId))
                            line.Append('#').Append(refId);
                        else
                            BuildUnlabelledDataLine(line, valueNode);

                        return;
                    }
                }
                catch (Exception)
                {

                }

                AppendValue(line, property, value);
            }

            void AppendValue(StringBuilder line, PropertyInfo property, object value)
            {
                bool isSelect = false;

                // A select holds one value; it is unwrapped here, and a defined type inside it is
                // written with its type name as a wrapper, such as IFCLABEL('x').
                if (value is IfcSelect)
                {
                    value = (value as IfcSelect).Value;
                    isSelect = true;
                }

                IfcDefinedType tValue = value as IfcDefinedType;

                if (tValue != null)
                {
                    if (isSelect)
                    {
                        // Reads the public static TypeName field of the value's class; a defined
                        // type used inside a select must declare it.
                        object typeName = value.GetType().GetField("TypeName", BindingFlags.Static | BindingFlags.Public).GetValue(value);
                        line.Append((string)typeName);
                        line.Append('(');
                    }

                    // The wrapped primitive or array is read through the class's Value property.
                    var tProperty = value.GetType().GetProperty("Value");
                    var tValueValue = tProperty.GetValue(value);

                    if (tValueValue.GetType().IsArray)
                        AppendArray(line, tProperty, tValueValue);
                    else
                        AppendPrimitive(line, tValueValue, tValueValue.GetType());
                    
                    if (isSelect)
                        line.Append(')');
                }
                else if (value == null)
                {
                    // A null value writes '*' when the property's ApexResourceAttribute marks it
                    // Calculated and '$' otherwise; the property must carry that attribute, since
                    // the first entry is read without a check.
                    var customAttributes = property.GetCustomAttributes(typeof(ApexResourceAttribute), false);
                    // swap between '$' and '*' as appropriate calculated attributes
                    if (((ApexResourceAttribute)customAttributes[0]).Calculated)
                    {
                        line.Append('*');
                    }
                    else
                    {
                        line.Append('$');
                    }
                }
                else
                {
                    var valueType = value.GetType();
                    if (valueType.IsArray)
                        AppendArray(line, property, value);
                    else
                    {
                        // A value that is neither array nor primitive is written as "#id" when it
                        // is a numbered node, and otherwise nothing is appended.
                        if (AppendPrimitive(line, value, valueType))
                            return;

                        int refId;
                        if (TryGetReference(value as Node, out refId))
                            line.Append('#').Append(refId);
                    }
                }
            }

            static bool AppendPrimitive(StringBuilder line, object value, Type type)
            {
                // An empty string is written as '$' (unset) rather than as ''.
                if (type == typeof(string))
                {
                    var text = value.ToString();
                    if (text == "")
                        line.Append('$');
                    else
                        line.Append("'").Append(text).Append("'");

                    return true;
                }

                if (type.IsEnum)
                {
                    // Enumerations are written by member name between dots, for example .ELEMENT.
                    line.Append('.').Append(value.ToString()).Append('.');
                    return true;
                }

                if (type == typeof(bool))
                {
                    line.Append((bool)value ? ".T." : ".F.");
                    return true;
                }

                if (type == typeof(Guid))
                {
                    line.Append("'").Append(IfcNode.EncodeGuid((Guid)value)).Append("'");
                    return true;
                }

                if (type == typeof(int) || type == typeof(byte) || type == typeof(short))
                {
                    line.Append(value.ToString());
                    return true;
                }

                if (type == typeof(float))
                {
                    // A '.' is appended when the text has neither a decimal point nor an exponent,
                    // so 3.0 formats as "3" and is written "3." and stays a real in STEP, while
                    // "1E+20" is left as is.
                    var text = ((float)value).ToString("G12", dotCulture);
                    line.Append(text);
                    if (text.IndexOf('.') == -1 && text.IndexOf("e", StringComparison.CurrentCultureIgnoreCase) == -1) line.Append('.');
                    return true;
                }

                if (type == typeof(double))
                {
                    var text = ((double)value).ToString("G", dotCulture);
                    line.Append(text);
                    if (text.IndexOf('.') == -1 && text.IndexOf("e", StringComparison.CurrentCultureIgnoreCase) == -1 ) line.Append('.');
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Arrays that are not object[] hold value types: byte[] becomes one binary literal,
            /// int, float and double arrays become lists, and pixel values become one binary
            /// literal each. Arrays of reference types such as string[] or node arrays pass the
            /// object[] cast through array covariance and take the second branch.
            /// </summary>
            private void AppendArray(StringBuilder line, PropertyInfo property, object value)
            {
                var valArr = value as object[];
                if (valArr == null)
                {
                    var type = value.GetType().GetElementType();

                    if (type == typeof(byte))
                    {
                        line.Append('"');
                        line.Append(IfcBinary.PrefixedHexStringFromBytes((byte[])value));
                        line.Append('"');
                        return;
                    }

                    line.Append('(');
                    if (type == typeof(int))
                    {
                        int[] arr = (int[])value;
                        for (int i = 0; i < arr.Length; ++i)
                        {
                            if (i > 0) line.Append(',');
                            line.Append(arr[i]);
                        }
                    }
                    else if (type == typeof(float))
                    {
                        float[] arr = (float[])value;
                        for (int i = 0; i < arr.Length; ++i)
                        {
                            if (i > 0) line.Append(',');
                            var text = arr[i].ToString("G", dotCulture);
                            line.Append(text);
                            if (text.IndexOf('.') == -1 && text.IndexOf("e", StringComparison.CurrentCultureIgnoreCase) == -1) line.Append('.');
                        }
                    }
                    else if (type == typeof(double))
                    {
                        double[] arr = (double[])value;
                        for (int i = 0; i < arr.Length; ++i)
                        {
                            if (i > 0) line.Append(',');
                            var text = arr[i].ToString("G", dotCulture);
                            line.Append(text);
                            if (text.IndexOf('.') == -1 && text.IndexOf("e", StringComparison.CurrentCultureIgnoreCase) == -1) line.Append('.');
                        }
                    }
                    // a struct we could serialise
                    else if (type == typeof(IfcPixelTexture.PixelValue))
                    {
                        var arr = (IfcPixelTexture.PixelValue[])value;
                        for (int i = 0; i < arr.Length; ++i)
                        {
                            if (i > 0) line.Append(',');

                            line.Append('"');
                            // Each pixel value is written from the bytes BitConverter gives for
                            // its Value.
                            var bytes = System.BitConverter.GetBytes(arr[i].Value);
                            line.Append(IfcBinary.PrefixedHexStringFromBytes(bytes));
                            line.Append('"');
                        }
                    }
                    else // struct we missed
                    {
                        line.Append("PROBABLY STRUCT ARRAY: " + type.Name);
                    }

                    line.Append(')');
                    return;
                }

                var arrayLength = valArr.Length;
                // An empty array whose property is not marked NonNullArray is written as "()" when
                // it is a string array and '$' otherwise; marked properties fall through and write
                // "()".
                if (arrayLength == 0 && !((ApexResourceAttribute)property.GetCustomAttributes(typeof(ApexResourceAttribute), false)[0]).NonNullArray)
                {
                    if (value is string[])
                        line.Append("()");
                    else
                        line.Append('$');

                    return;
                }

                line.Append('(');
                for (int i = 0; i < arrayLength; ++i)
                {
                    if (i > 0) line.Append(',');

                    Node valueNode = valArr[i] as Node;

                    // Nodes that have an id are written as "#id"; defined types and everything
                    // else go through AppendValue, which receives the array's property for the
                    // null and Calculated check.
                    if (valueNode != null && !(valueNode is IfcDefinedType))
                    {
                        int refId;
                        if (TryGetReference(valueNode, out refId))
                        {
                            line.Append('#').Append(refId);
                        }
                        else
                            AppendValue(line, property, valArr[i]);
                    }
                    else
                        AppendValue(line, property, valArr[i]);
                }

                line.Append(')');
            }

            static NumberFormatInfo dotCulture = new NumberFormatInfo();
        }

        #endregion

        #region diffing

        /// <summary>
        /// Loads one STEP file into two maps, id to the text after '=' and encoded GUID to id, and
        /// records in lineCoverage each id that ExtractRefs has visited.
        /// </summary>
        class IfcFileComparer
        {
            /// <summary>
            /// Number of _recognizable_ lines covered (plus assumes EVERYTHING else in the file is covered also...)
            /// </summary>
            public int LinesCovered => lineCoverage.Count;
            public int LineCount => lineNumberToLineDictionary.Count;

            public Dictionary<string, int> RecognizableLines => guidToLineNumberDictionary;

            Dictionary<int, string> lineNumberToLineDictionary;                                 // linenumber -> complete line with the line-number prefix & post-fix
            Dictionary<string, int> guidToLineNumberDictionary;                                 // 'recognizable' GUIDs only -> linenumber

            HashSet<int> lineCoverage;

            public IfcFileComparer(string file)
            {
                ReadToDictionaries(file);
            }

            /// <summary>
            /// Commands come from ReadFileCommand, so they lack the ';'. For "#123=IFCX(...)" the
            /// digits after '#' give 123, spaces after '=' are skipped and the rest is stored under
            /// 123; lhs holds that right-hand side. A command without a leading '#' number, such as
            /// "HEADER", gets key 0.
            /// </summary>
            void ReadToDictionaries(string file)
            {
                lineNumberToLineDictionary = new Dictionary<int, string>();
                guidToLineNumberDictionary = new Dictionary<string, int>();
                lineCoverage = new HashSet<int>();

                IFCHandler reader = new IFCHandler();
                foreach (var inStr in reader.ReadFileCommand(file))
                {
                    // strip leading "\r\n#0123= "
                    int equalsLocation = inStr.IndexOf('=', 0);
                    int value = 0;
                    int iChar = 1;
                    while (char.IsDigit(inStr[iChar]))
                    {
                        value = value * 10 + (inStr[iChar++] - '0');
                    }

                    int start = equalsLocation + 1;
                    for (; inStr[start] == ' '; ++start)
                        ;

                    string lhs = inStr.Substring(start).ToString();
                    lineNumberToLineDictionary[value] = lhs;

                    string guid = ExtractEncodedGuid(lhs);
                    guidToLineNumberDictionary[guid] = value;
                }
            }

            /// <summary>
            /// Returns the first quoted token when it is exactly 22 characters long, the length of
            /// an IFC encoded GUID, and "" otherwise. At least 24 characters must remain from the
            /// opening quote (quote, 22 characters, quote); with no closing quote the length check
            /// fails.
            /// </summary>
            static string ExtractEncodedGuid(string lineRhs)
            {
                // not really a guid - but encoded guid
                int search = lineRhs.IndexOf('\'');

                if (-1 == search) return "";
                if (lineRhs.Length - search < 24) return "";

                int end = lineRhs.IndexOf('\'', search + 1);

                if (end - search - 1 == 22) return lineRhs.Substring(search + 1, end - search - 1);
                else return "";
            }

            public int FindLineNumberOfGuid(string guid)
            {
                int v;
                // -1 when the GUID does not occur in the file.
                if (!guidToLineNumberDictionary.TryGetValue(guid, out v))
                    v = -1;
                return v;
            }

            /// <summary>
            /// Marks the line as covered, then copies it with the digits of each #n removed and
            /// returns the numbers in order; quoted text, digits included, is kept as it is.
            /// "IFCX('a1',#12,#7)" gives refs [12, 7] and "IFCX('a1',#,#)".
            /// </summary>
            public void ExtractRefs(int iLine, out List<int> refs, out string strippedOut)
            {
                lineCoverage.Add(iLine);

                // ignore labels, ignore strings
                string orig;
                lineNumberToLineDictionary.TryGetValue(iLine, out orig);
                StringBuilder sb = new StringBuilder();
                bool inString = false;
                bool isRef = false;
                int refNumber = 0;
                refs = new List<int>();
                sb = new StringBuilder();
                foreach (var c in orig)
                {
                    if (c == '\'') inString = !inString;
                    if (inString) sb.Append(c);
                    else if (c == '#') { isRef = true; refNumber = 0; sb.Append(c); }
                    else if (char.IsDigit(c))
                    {
                        if (isRef) refNumber = refNumber * 10 + (c - '0');
                        else sb.Append(c);
                    }
                    else
                    {
                        // A reference number is only stored when a non-digit follows it, which a
                        // closing ')' or ',' provides.
                        if (isRef) refs.Add(refNumber);
                        isRef = false;
                        sb.Append(c);
                    }
                }

                strippedOut = sb.ToString();
            }

            internal void WriteUncoveredLines()
            {
                foreach (int key in lineNumberToLineDictionary.Keys)
                {
                    lineCoverage.Contains(key);
                }
            }
        }

        /// <summary>
        /// Expects two .ifc formatted files, parses each into dictionaries, then compares the lines of both files
        /// keyed on their encoded GUIDs rather than on line numbers.
        /// </summary>
        /// <param name="file1"></param>
        /// <param name="file2"></param>
        public static bool IfcFileCompare(string file1, string file2)
        {
            var kindToCount = new Dictionary<string, int>();

            // analyse
            IfcFileComparer f1 = new IfcFileComparer(file1);
            IfcFileComparer f2 = new IfcFileComparer(file2);

            var sharedLines = 0;

            foreach (var kvp in f1.RecognizableLines)
            {
                int v2num;
                if (f2.RecognizableLines.TryGetValue(kvp.Key, out v2num))
                {
                    CompareLines(f1, f2, kvp.Value, v2num, kindToCount);
                    ++sharedLines;
                }
            }

            // false if we have any differences in line counts 
            return (sharedLines == f1.RecognizableLines.Count && sharedLines == f2.RecognizableLines.Count);
        }

        /// <summary>
        ///	Simple string comparison of two lines of ifc files, exploring references (denoted by '#' character) found in 
        ///	both files as they're found.
        ///	
        ///	The kindToCount dictionary counts how many lines of each kind have been compared, so that recursion
        ///	stops once a kind has been compared often enough.
        /// </summary>
        /// <param name="f1"></param>
        /// <param name="other"></param>
        /// <param name="line1"></param>
        /// <param name="line2"></param>
        /// <param name="kindToCount"></param>
        /// <returns></returns>
        static bool CompareLines(IfcFileComparer f1, IfcFileComparer other, int line1, int line2, Dictionary<string, int> kindToCount)
        {
            // get embedded ref strings
            List<int> refs1, refs2;
            // Compares two lines with reference numbers stripped; when they differ, the text
            // before the first '(' counts toward that kind in kindToCount, and differing kinds
            // return false. The lines each one references are then compared pairwise by position,
            // up to the shorter list.
            string lineOut1, lineOut2;

            f1.ExtractRefs(line1, out refs1, out lineOut1);
            other.ExtractRefs(line2, out refs2, out lineOut2);

            // compare stripped lines
            if (lineOut1 != lineOut2)
            {
                String type1 = lineOut1.Substring(0, lineOut1.IndexOf('('));
                String type2 = lineOut2.Substring(0, lineOut2.IndexOf('('));

                int count;
                kindToCount.TryGetValue(type1, out count);
                ++count;
                kindToCount[type1] = count;

                if (count > 3) return true;
                if (count == 3) return true;
                if (type1 != type2) return false;
            }

            // recurse children
            int minRefcount = Math.Min(refs1.Count, refs2.Count);
            for (int kid = 0; kid < minRefcount; ++kid)
            {
                CompareLines(f1, other,
                    refs1[kid], refs2[kid], kindToCount);
            }

            return true;
        }
        #endregion

        #region json decoupling

        /// <summary>
        /// Recurses through the node and its descendants applying the parentage.
        /// </summary>
        /// <param name="node"></param>
        public void ActivateDescendants(IfcNode node)
        {
            node.ApplyParentageRecursive(node);
        }
        #endregion

        internal void FreeMemory()
        {
            // Drops the id map so its nodes can be collected and forces a collection;
            // NumberedNodesCount then reports 0 through its null check.
            numberedNodes = null;
            GC.Collect();
        }
    }
}
