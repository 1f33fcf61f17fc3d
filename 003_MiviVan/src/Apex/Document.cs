/*
 * Root node of a document tree: it reports itself as Doc, keeps the plan view whose root form it
 * invalidates on every transaction, and persists an optional name. Load reads a version, the
 * document and a trailing window list that it discards, and can resolve references straight away.
 * When reading, Serialize keeps the archive until ApplyParentageRecursive resolves references
 * against it. Save chooses a format from the file extension: quick-save, O2C and STL go through
 * the first ViewPort3D found depth-first, IFC goes through IFCHandler and needs the products node,
 * and any other extension writes the native archive.
 */
using MiviVan;
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Apex
{
    [ApexResource(ClassID.Document)]
    public class Document : Node
    {
        /// <summary>
        /// Lookups of the owning document end here, because the root is its own Doc.
        /// </summary>
        public override Document Doc
        { get { return this; } }

        /// <summary>
        /// Only set through the write-only PlanControl; stays null until a view is attached.
        /// </summary>
        Plan.View planView;

        public override Plan.View PlanView
        {
            get
            {
                return planView;
            }
        }

        public Plan.View PlanControl
        {
            set
            {
                planView = value;
            }
        }

        /// <summary>
        /// Non-null only between reading this document from an archive and the next
        /// ApplyParentageRecursive call.
        /// </summary>
        public Archive ArchiveRead { get; private set; }

        string name;

        [ApexResource(1)]
        public string Name
        {
            // Sets ClassInfo.IsDefaultValue as a side effect so a caller reading the property can
            // tell an unset name; an unset name shows as the class name.
            get
            {
                ClassInfo.IsDefaultValue = name == null;
                return (name == null) ? ClassInfo.GetClassName(this) : name;

            }
            // The transaction is recorded for property id 1, matching the resource attribute,
            // before the value changes. An empty string is stored as null, so the getter falls
            // back to the class name.
            set
            {
                Transact(this, 1, Inval.Names | Inval.Properties);

                if (string.IsNullOrEmpty(value))
                {
                    name = null;
                }
                else
                {
                    name = value;
                }
            }
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// The name is read or written before the base data, so storing and loading stay in the
        /// same order.
        /// </summary>
        public override void Serialize(Archive ar)
        {
            ar.Serialize(ref name);            
            if (!ar.Storing)
            {
                ArchiveRead = ar;

            }
            base.Serialize(ar);
        }

        /// <summary>
        /// References are resolved only when a parent is supplied, and the kept archive is always
        /// released afterwards.
        /// </summary>
        internal override void ApplyParentageRecursive(Node parent)
        {
            base.ApplyParentageRecursive(parent);

            if (parent != null)
            {
                SolveReferences(ArchiveRead);
            }

            ArchiveRead = null;
        }

        /// <summary>
        /// Invalidation is skipped while no plan view is attached, for example for a document that
        /// has been loaded but not yet shown.
        /// </summary>
        protected override void Transact(Node node, int pid, Inval inv)
        {
            base.Transact(node, pid, inv);

            if (planView != null)
            {
                planView.RootForm.Invalidate(inv);
            }
        }

        bool capture;

        /// <summary>
        /// Only when capture is released does this issue a property transaction with id 0, which
        /// refreshes the properties.
        /// </summary>
        internal void SetCapture(bool on)
        {
            capture = on;

            if (!capture)
            {
                Transact(this, 0, Inval.Properties);
            }
        }

        public Document()
        {
        }

        /// <summary>
        /// Walks a fixed chain of first children (section, then data, then objects), matching exact
        /// types so subclasses do not count. Returns null as soon as a level is missing.
        /// </summary>
        internal IfcFileObjects LocateFileObjects()
        {
            INode endParent = this;

            // slow but sure
            Type[] ts = new Type[] { typeof(IfcFileSection), typeof(IfcFileData), typeof(IfcFileObjects) };

            foreach (Type t in ts)
            {
                if (endParent == null)
                    return null;

                endParent = endParent.Nodes.FirstOrDefault(n => n.GetType() == t);
            }

            return endParent as IfcFileObjects;
        }

        /// <summary>
        /// Same walk one level deeper. The GUID lookup is built lazily, once, on the first
        /// successful call.
        /// </summary>
        internal IfcFileProducts LocateFileProducts()
        {
            INode endParent = this;

            // slow but sure
            Type[] ts = new Type[] { typeof(IfcFileSection), typeof(IfcFileData), typeof(IfcFileObjects), typeof(IfcFileProducts) };

            foreach (Type t in ts)
            {
                if (endParent == null)
                    return null;

                endParent = endParent.Nodes.FirstOrDefault(n => n.GetType() == t);
            }

            var result = endParent as IfcFileProducts;

            if (result != null && result.ProductLookup == null)
                result.BuildGuidLookup();

            return result;
        }

        /// <summary>
        /// Reads the version, then the document, then a node array that is thrown away. With
        /// activate set, the document becomes its own parent and references are resolved from this
        /// archive.
        /// </summary>
        internal static Document Load(string path, bool activate = false)
        {
            Document doc = null;

            using (var ms = new MemoryStream(File.ReadAllBytes(path)))
            {

                Archive ar = new Archive(ms, false);

                ar.SerializeCount(ref ar.Version);
                ar.Serialize<Document>(ref doc);

                // skip the Non-nodal stuff like ViewInfos
                INode[] dummy = null;
                ar.Serialize(ref dummy);

                if (activate)
                {
                    doc.ApplyParentageRecursive(doc);

                    SolveReferences(ar);
                }
            }
            return doc;
        }

        public const string QuickLoadExtension = ".qbim";
        public const string O2CExtension = ".o2c";
        public const string STLExtension = ".stl";
        public const string IfcSaveExtension = ".ifc2";

        /// <summary>
        /// Throws if the document has no Plan child. It returns false without writing when the
        /// objects node holds more than one products node, or when an IFC save has no products
        /// node. Extensions are compared case-insensitively.
        /// </summary>
        internal bool Save(string path, INode[] wnds)
        {
            Plan root = Nodes.OfType<Plan>().First();

            IfcFileObjects ifcFileObjects = LocateFileObjects();

            if (ifcFileObjects != null && ifcFileObjects.Nodes.OfType<IfcFileProducts>().Count() > 1)
            {
                return false;
            }

            IIfcProductRoot ifcFileProducts = LocateFileProducts();

            // The three export branches use the plan view's device context and do nothing when no
            // 3D viewport exists below the document.
            if (path.EndsWith(Document.QuickLoadExtension, StringComparison.CurrentCultureIgnoreCase))
            {
                DDC ddc = PlanView.DDC;

                var portal = FindDescendantPortal();
                if (portal != null)
                {
                    DisplayList.SaveAsQuickSave(portal,
                        ifcFileProducts, path, ddc);
                }

                return true;
            }
            else if (path.EndsWith(Document.O2CExtension, StringComparison.CurrentCultureIgnoreCase))
            {
                DDC ddc = PlanView.DDC;
                var portal = FindDescendantPortal();
                if (portal != null)
                {
                    DisplayList.SaveCurrentViewAs(portal,
                        path, ddc, DisplayList.ExportFormat.O2C, true);
                }

                return true;
            }
            else if (path.EndsWith(Document.STLExtension, StringComparison.CurrentCultureIgnoreCase))
            {
                DDC ddc = PlanView.DDC;
                var portal = FindDescendantPortal();
                if (portal != null)
                {
                    DisplayList.SaveCurrentViewAs(portal,
                        path, ddc, DisplayList.ExportFormat.STL, true);
                }

                return true;
            }
            else if (path.EndsWith(Document.IfcSaveExtension, StringComparison.CurrentCultureIgnoreCase))
            {
                var ifc = new IFCHandler();

                // This needs the products node to be present. Otherwise the save fails.
                if (ifcFileProducts == null)
                    return false;

                // The schema written is the one recorded on the products node.
                var schema = ifcFileProducts.RootSchema;

                ifc.WriteFile(path, this, schema);
                return true;
            }
            else
            {
                Document document = this;

                // The whole archive is built in memory and written to disk in one call, so an
                // existing file is replaced only after serialization has finished.
                using (MemoryStream ms = new MemoryStream())
                {
                    // The native format writes version 61, then the document, then the windows, in
                    // the same order Load reads them.
                    Archive ar = new Archive(ms, true)
                    { Version = 61 };

                    ar.SerializeCount(ref ar.Version);
                    ar.Serialize<Document>(ref document);
                    ar.Serialize(ref wnds);

                    File.WriteAllBytes(path, ms.ToArray());
                }
            }

            return true;
        }

        #region simplex thinker
        /// <summary>
        /// Depth-first, pre-order search that returns the first ViewPort3D it finds. The lambda is
        /// declared as null first so that it can call itself.
        /// </summary>
        private ViewPort3D FindDescendantPortal()
        {
            Func<Node, ViewPort3D> _scan = null;

            _scan = (parent) =>
            {
                if (parent is ViewPort3D)
                    return parent as ViewPort3D;

                foreach (Node child in parent.Nodes)
                {
                    ViewPort3D found = _scan(child);
                    if (found != null)
                        return found;
                }

                return null;
            };
            return _scan(this);
        }
        #endregion
    }
}
