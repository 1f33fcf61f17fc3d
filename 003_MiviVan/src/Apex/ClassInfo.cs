/*
 * Caches reflection data for classes tagged with ApexResourceAttribute. For each such type it maps
 * attribute IDs to properties and exposes System.ComponentModel property descriptors through a
 * wrapping type descriptor. It also resolves IFC type names across schemas into ClassIDs or types.
 * GetClassInfo fills a shared concurrent cache on demand, and each ClassInfo builds its property
 * maps only when first asked. Property lookups that miss on a type continue up its base types.
 * ClassLookups builds its name dictionaries and the ClassID-to-type map in its static constructor,
 * the first time any of its static members is touched.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using MiviVan;
using static MiviVan.IfcFileSchema;

namespace Apex
{
    /// <summary>
    /// Pairs a schema value with a CLR type; ToString prints the schema followed by the type's full
    /// name.
    /// </summary>
    internal struct SchemaAndType
    {
        public gs Schema { get; set; }
        public Type Type { get; set; }
        public override string ToString()
        {
            return $"{this.Schema}, {this.Type.FullName}";
        }
    }

    internal class ClassInfo
    {
        private Type type;
        private int clsid;
        private Image icon;
        private string name;
        /// <summary>
        /// Filled on first use by InitProperties; keys are the property resource IDs.
        /// </summary>
        private Dictionary<int, PropertyInfo> propertyIDs;
        /// <summary>
        /// Cached descriptor collection, built once by GetProperties and then returned as is.
        /// </summary>
        private PropertyDescriptorCollection properties;

        /// <summary>
        /// Process-wide flag: ApexPropertyDescriptor.GetValue clears it before calling a property
        /// getter and reads it afterwards, so a getter can set it to mark its value as default.
        /// </summary>
        public static bool IsDefaultValue;
        /// <summary>
        /// Shared cache keyed by type. Types without the attribute are never stored, so they are
        /// checked again on every call.
        /// </summary>
        private static ConcurrentDictionary<Type, ClassInfo> classDictionary = new ConcurrentDictionary<Type, ClassInfo>();

        public int CLSID
        {
            get
            {
                return this.clsid;
            }
        }

        public string Name
        {
            get
            {
                this.UpdateNameAndIcon();
                return this.name;
            }
        }

        public Image Icon
        {
            get
            {
                if (this.icon != null)
                {
                    return this.icon;
                }

                this.UpdateNameAndIcon();
                return this.icon;
            }
        }

        /// <summary>
        /// Records every instance property, public or not, that carries ApexResourceAttribute
        /// directly. Dictionary.Add throws if two properties share an ID.
        /// </summary>
        private void InitProperties()
        {
            this.propertyIDs = new Dictionary<int, PropertyInfo>();
            foreach (var propInfo in this.type.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
            {
                var attributes = propInfo.GetCustomAttributes(typeof(ApexResourceAttribute), false);
                if (attributes.Length <= 0)
                {
                    continue;
                }

                var resid = ((ApexResourceAttribute)attributes[0]).ID;
                this.propertyIDs.Add(((ApexResourceAttribute)attributes[0]).ID, propInfo);
            }
        }

        /// <summary>
        /// Linear search by property name. If nothing matches, the search continues in the base
        /// type's ClassInfo, and the method returns 0 once it reaches a base type with no
        /// ClassInfo.
        /// </summary>
        public int GetPropertyID(string name)
        {
            if (this.propertyIDs == null)
            {
                this.InitProperties();
            }

            foreach (var pair in this.propertyIDs)
            {
                if (pair.Value.Name == name)
                {
                    return pair.Key;
                }
            }

            var baseInfo = GetClassInfo(this.type.BaseType);
            return baseInfo == null ? 0 : baseInfo.GetPropertyID(name);
        }

        /// <summary>
        /// Looks the ID up in this type's map first, then walks base types the same way
        /// GetPropertyID does, returning null when nothing matches.
        /// </summary>
        public PropertyInfo GetPropertyInfo(int id)
        {
            if (this.propertyIDs == null)
            {
                this.InitProperties();
            }

            PropertyInfo r;
            if (this.propertyIDs.TryGetValue(id, out r))
            {
                return r;
            }

            var baseInfo = GetClassInfo(this.type.BaseType);
            return baseInfo == null ? null : baseInfo.GetPropertyInfo(id);
        }

        public PropertyDescriptorCollection GetProperties()
        {
            if (this.properties != null)
            {
                return this.properties;
            }

            if (this.propertyIDs == null)
            {
                this.InitProperties();
            }

            var oldPropDescrs = new List<ApexPropertyDescriptor>();

            // IDs of zero or below are skipped. Each remaining property gets a descriptor created
            // by TypeDescriptor for this type, using the property's name and type, and the result
            // is cached.
            List<PropertyDescriptor> newPropDescrs = new List<PropertyDescriptor>(this.propertyIDs.Count);
            foreach (var propInfo in this.propertyIDs)
            {
                var id = propInfo.Key;
                if (id <= 0)
                {
                    continue;
                }

                PropertyDescriptor propDescr = null;
                for (int i = 0; i < oldPropDescrs.Count; i++)
                {
                    if (oldPropDescrs[i].iid != id)
                    {
                        continue;
                    }

                    propDescr = oldPropDescrs[i];

                    oldPropDescrs.RemoveAt(i);
                    break;
                }

                if (propDescr != null)
                {
                    newPropDescrs.Add(propDescr);
                }
                else
                {
                    var pi = propInfo.Value;
                    newPropDescrs.Add(TypeDescriptor.CreateProperty(this.type, pi.Name, pi.PropertyType));
                }
            }

            this.properties = new PropertyDescriptorCollection(newPropDescrs.ToArray());
            return this.properties;
        }

        /// <summary>
        /// The name is resolved once, as the type's full name. Later calls return early.
        /// </summary>
        private void UpdateNameAndIcon()
        {
            if (this.name != null)
            {
                return;
            }

            this.name = this.type.FullName;
        }

        /// <summary>
        /// Wraps an existing descriptor and appends display name, category, description, read-only
        /// and browsable attributes taken from a resource entry. id is the value returned when
        /// asked for itself; iid is the property ID used for matching.
        /// </summary>
        private class ApexPropertyDescriptor : PropertyDescriptor
        {
            private int id;
            internal int iid;
            private PropertyDescriptor pd;
            private TypeConverter converter;
            private bool isdefault;

            public ApexPropertyDescriptor(Resource.Property res, PropertyDescriptor pd)
                : base(pd)
            {
                this.pd = pd;
                this.id = res.id;
                this.iid = res.propertyID;

                var attrs = base.AttributeArray.ToList(); // e.g CategoryAttribute

                if (res.text != null) // custom text? use that instead
                {
                    attrs.Add(new DisplayNameAttribute(res.text));
                }

                if (res.category != null) // custom category? use that instead
                {
                    attrs.Add(new CategoryAttribute(res.category));
                }

                if (res.description != null) // custom description?
                {
                    attrs.Add(new DescriptionAttribute(res.description));
                }

                // A ReadOnlyAttribute is added only when the resource marks the property
                // read-only. Otherwise IsReadOnly finds none, and the AttributeCollection indexer
                // supplies the default, which is not read-only.
                if (res.readOnly)
                {
                    attrs.Add(new ReadOnlyAttribute(res.readOnly));
                }

                // Browsable is always set explicitly from the resource, whether true or false.
                attrs.Add(new BrowsableAttribute(res.browsable));

                base.AttributeArray = attrs.ToArray();
            }

            public override Type ComponentType
            {
                get { return this.pd.ComponentType; }
            }

            public override Type PropertyType
            {
                get { return this.pd.PropertyType; }
            }

            public override bool CanResetValue(object component)
            {
                return this.pd.CanResetValue(component);
            }

            /// <summary>
            /// Passing the descriptor itself as the component returns its resource id rather than a
            /// property value. Otherwise the shared default flag is cleared, the wrapped getter
            /// runs, and the flag's new value is kept for ShouldSerializeValue.
            /// </summary>
            public override object GetValue(object component)
            {
                if (component == this)
                {
                    return this.id; // return ApexResource ID
                }

                IsDefaultValue = false;

                var r = this.pd.GetValue(component);

                this.isdefault = IsDefaultValue;
                return r;
            }

            public override void SetValue(object component, object value)
            {
                if (component == null)
                {
                    return;
                }

                this.pd.SetValue(component, value);
            }

            public override void ResetValue(object component)
            {
                this.pd.ResetValue(component);
            }

            /// <summary>
            /// Depends on the last GetValue call, so the value must be read before this is asked.
            /// </summary>
            public override bool ShouldSerializeValue(object component)
            {
                return !isdefault;
            }

            public override bool IsReadOnly
            {
                get { return ((ReadOnlyAttribute)this.Attributes[typeof(ReadOnlyAttribute)]).IsReadOnly; }
            }

            public override TypeConverter Converter
            {
                get { return this.converter ?? base.Converter; }
            }

            /// <summary>
            /// For UITypeEditor requests, an ApexConverter supplies the editor. Every other case
            /// falls back to the base lookup.
            /// </summary>
            public override object GetEditor(Type editorBaseType)
            {
                if (editorBaseType == typeof(UITypeEditor))
                {
                    var ac = Converter as ApexConverter;
                    if (ac != null)
                    {
                        return ac.GetEditor();
                    }
                }

                return base.GetEditor(editorBaseType);
            }
        }

        /// <summary>
        /// Presents an arbitrary object to System.ComponentModel. Properties come from the
        /// ClassInfo of the object's runtime type, and everything else is deferred to
        /// TypeDescriptor for that object.
        /// </summary>
        private class ApexTypeDescriptor : ICustomTypeDescriptor
        {
            private object owner;
            public ApexTypeDescriptor(object p)
            {
                this.owner = p;
            }

            /// <summary>
            /// Two descriptors are equal only when they wrap the same object reference, matching
            /// the hash taken from the owner.
            /// </summary>
            public override bool Equals(object obj)
            {
                var x = obj as ApexTypeDescriptor;
                return (x != null && this.owner == x.owner);
            }

            public override int GetHashCode()
            {
                return this.owner.GetHashCode();
            }

            /// <summary>
            /// The attribute filter is ignored; the full ClassInfo collection is returned.
            /// </summary>
            public PropertyDescriptorCollection GetProperties(Attribute[] attributes)

            {
                return this.GetProperties();
            }

            public PropertyDescriptorCollection GetProperties()
            {
                return ClassInfo.GetClassInfo(this.owner.GetType()).GetProperties();
            }

            public object GetPropertyOwner(PropertyDescriptor pd)
            {
                return this.owner;
            }

            public AttributeCollection GetAttributes()
            {
                return TypeDescriptor.GetAttributes(this.owner);
            }

            public string GetClassName()
            {
                return TypeDescriptor.GetClassName(this.owner);
            }

            public string GetComponentName()
            {
                return this.owner.ToString();
            }

            public TypeConverter GetConverter()
            {
                return TypeDescriptor.GetConverter(this.owner);
            }

            public EventDescriptor GetDefaultEvent()
            {
                return TypeDescriptor.GetDefaultEvent(this.owner);
            }

            public PropertyDescriptor GetDefaultProperty()
            {
                return TypeDescriptor.GetDefaultProperty(this.owner);
            }

            public object GetEditor(Type editorBaseType)
            {
                return TypeDescriptor.GetEditor(this.owner, editorBaseType);
            }

            public EventDescriptorCollection GetEvents(Attribute[] attributes)
            {
                return TypeDescriptor.GetEvents(this.owner, attributes);
            }

            public EventDescriptorCollection GetEvents()
            {
                return TypeDescriptor.GetEvents(this.owner);
            }
        }

        /// <summary>
        /// Removes duplicate schemas, then looks up each name in each schema. Every type found adds
        /// its own ClassID and those of all assignable types into one set. Names unknown in a
        /// schema are skipped there, and the set holds no duplicates.
        /// </summary>
        public static IEnumerable<ClassID> IfcNamesAndSubclassesInSchemasToClassIDs(string[] ifcTypeNames, gs[] schemas)
        {
            schemas = schemas.Distinct().ToArray();
            HashSet<ClassID> results = new HashSet<ClassID>();
            foreach (var schema in schemas)
            {
                foreach (var typeName in ifcTypeNames)
                {
                    var type = IfcNode.TypeByName(typeName, schema, true);
                    if (type != null)
                    {
                        type.CompatibleClassIDs(results);
                    }
                }
            }

            return results;
        }

        public static Type[] MatchBaseClassIfcNamesToSchemaTypes(string[] ifcTypeNames, gs[] schemas)
        {
            return IfcNamesAndSubclassesInSchemasToClassIDs(ifcTypeNames, schemas).Select(id => id.ApexType()).ToArray();
        }

        /// <summary>
        /// subTypes is read in parallel with typeNames. A pair gets -1 when no subtype is given,
        /// and also when the subtype text does not parse, so for example ("IfcWall", null) yields
        /// (its ClassID, -1).
        /// </summary>
        internal static IEnumerable<(ClassID, int)> IfcNamesAndSubTypesInSchemasToClassIDs(string[] typeNames, string[] subTypes, gs[] schemas)
        {
            schemas = schemas.Distinct().ToArray();
            int nt = typeNames.Length;
            HashSet<(ClassID, int)> results = new HashSet<(ClassID, int)>();
            foreach (var schema in schemas)
            {
                for (int i = 0; i < nt; i++)
                {
                    var type = IfcNode.TypeByName(typeNames[i], schema, true);
                    if (type == null)
                    {
                        continue;
                    }

                    var cid = (ClassID)type.ClassID();

                    if (subTypes == null || subTypes[i] == null)
                    {
                        results.Add((cid,-1));
                        continue;
                    }

                    var stype = type.PredefinedTypeStringToValue(subTypes[i]);
                    results.Add((cid, stype));
                    continue;
                }
            }

            return results;
        }

        /// <summary>
        /// Returns two parallel arrays of equal length. A name found as different types in two
        /// schemas yields two entries with the same subtype string. Names found in no schema yield
        /// none, so output positions need not match input positions.
        /// </summary>
        internal static (Type[] types, string[] subtypes) MapExactIfcNamesToSchemaTypes(string[] typeNames, string[] subTypesIn, gs[] schemas)
        {
            schemas = schemas.Distinct().ToArray();

            int nt = typeNames.Length;

            List<Type> matchedTypes = new List<Type>();
            List<string> matchedSubTypes = new List<string>();

            for (int i = 0; i < nt; i++)
            {
                var types = schemas.Select(schema => IfcNode.TypeByName(typeNames[i], schema, true)).Where(type => type != null).Distinct();

                var stype = subTypesIn == null ? null : subTypesIn[i];

                foreach (var type in types)
                {
                    matchedTypes.Add(type);
                    matchedSubTypes.Add(stype);
                }
            }

            return (matchedTypes.ToArray(), matchedSubTypes.ToArray());
        }

        public static Type GetType(int clsid)
        {
            return Archive.GetTypeFromDictionary(clsid);
        }

        public static ClassInfo GetClassInfo(object p)
        {
            return GetClassInfo(p.GetType());
        }

        /// <summary>
        /// Returns null for types from Global Assembly Cache assemblies and for types lacking the
        /// attribute. If two threads race, each receives an instance, but only the first one added
        /// stays cached.
        /// </summary>
        public static ClassInfo GetClassInfo(Type type)
        {
            ClassInfo r;
            if (classDictionary.TryGetValue(type, out r))
            {
                return r;
            }

            if (type.Assembly.GlobalAssemblyCache)
            {
                return null;
            }

            var attributes = type.GetCustomAttributes(typeof(ApexResourceAttribute), false);
            if (attributes == null || attributes.Length == 0)
            {
                return null;
            }

            var resid = ((ApexResourceAttribute)attributes[0]).ID;
            r = new ClassInfo { type = type, clsid = resid };
            classDictionary.TryAdd(type, r);
            return r;
        }

        public static string GetClassName(object p)
        {
            return GetClassName(p.GetType());
        }

        public static string GetClassName(Type t)
        {
            return GetClassInfo(t).Name;
        }

        public static Image GetClassIcon(object p)
        {
            return GetClassIcon(p.GetType());
        }

        /// <summary>
        /// Returns null rather than throwing when the type has no ClassInfo.
        /// </summary>
        public static Image GetClassIcon(Type t)
        {
            var info = GetClassInfo(t);
            return info == null ? null : info.Icon;
        }

        /// <summary>
        /// Objects that already implement ICustomTypeDescriptor are returned unchanged; any other
        /// object is wrapped.
        /// </summary>
        public static ICustomTypeDescriptor GetTypeDescriptor(object p)
        {
            var r = p as ICustomTypeDescriptor;
            return r ?? new ApexTypeDescriptor(p);
        }

        /// <summary>
        /// Clears the cache, so later calls rebuild ClassInfo objects and their lazily built
        /// property maps.
        /// </summary>
        public static void Reset()
        {
            classDictionary.Clear();
        }

        /// <summary>
        /// Enumerates the types of the executing assembly's manifest module. If some types fail to
        /// load, the ones that did load are still returned.
        /// </summary>
        public static IEnumerable<Type> GetAssemblyTypes()
        {
            try
            {
                return Assembly.GetExecutingAssembly().ManifestModule.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(t => t != null);
            }
        }

    }

    internal class ClassLookups
    {
        internal static ConcurrentDictionary<ClassID, Type> ClassIDToRealClass = null;
        /// <summary>
        /// Filled by its field initializer before the static constructor body runs, so the ClassID
        /// calls made during InitClassIDToRealClass find it ready.
        /// </summary>
        internal static ConcurrentDictionary<Type, int> RealClassToClassID = new ConcurrentDictionary<Type, int>();

        internal static Dictionary<string, List<SchemaAndType>> classNameToTypes = null;
        internal static Dictionary<string, List<SchemaAndType>> ifcTYPENAMEToTypes = null;

        /// <summary>
        /// Runs once, on first access to any static member of this class.
        /// </summary>
        static ClassLookups()
        {
            classNameToTypes = IfcNode.CreateTypeToNameDictionaries(out ifcTYPENAMEToTypes);

            TypeExtensions.InitClassIDToRealClass();
        }
    }
}
