/*
 * Holds one shape-file entry's name, path, GUID text and list position; both constructors default
 * Index to -1, and ToString shows only the name.
 */
using System;

namespace PowerNet3
{
    internal class NodeDescriptionItem
    {
        internal string Name { get; set; }
        internal string Path { get; set; }
        internal short Index { get; set; }
        internal string Guid { get; set; }

        public NodeDescriptionItem()
        {
            Name = "";
            Path = "";
            Guid = "";
            Index = -1;
        }

        public NodeDescriptionItem(string name, string path, string guid,short index=-1)
        {
            Name = name;
            Path = path;
            Guid = guid;
            Index = index;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
