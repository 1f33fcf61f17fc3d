/*
 * Reflection helpers over the executing assembly's types. They resolve a type's ClassID from
 * ApexResourceAttribute with caching, build the ClassID-to-type map, enumerate subclasses or
 * assignable types as types or ClassIDs, and parse PredefinedType enum text. A statistics section
 * builds lazily cached maps: one folds ClassIDs whose names end in 4 onto the same name without
 * the 4, and another keys those stats IDs by shortened lower-case product names.
 * SendClassIDToStatsIDMappings writes the first map into a packet.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Apex
{
    public static class TypeExtensions
    {
        /// <summary>
        /// Returns the public instance property named PredefinedType only when its type, with any
        /// Nullable wrapper removed, is an enum. Otherwise it returns null.
        /// </summary>
        public static PropertyInfo PredefinedTypeProp(this Type t)
        {
            var predefinedTypeProp = t.GetProperty("PredefinedType", BindingFlags.Public | BindingFlags.Instance);
            if (predefinedTypeProp == null || !predefinedTypeProp.PropertyType.MakeNonNullable().IsEnum)
            {
                return null;
            }
            return predefinedTypeProp;
        }

        /// <summary>
        /// Parses the text case-insensitively against the PredefinedType enum. It returns -1 for
        /// null text, for a type without that property, or when parsing throws. Enum.Parse also
        /// accepts numeric text.
        /// </summary>
        public static int PredefinedTypeStringToValue(this Type type, string textValue)
        {
            if (textValue == null)
            {
                return -1;
            }

            var predefinedTypeProp = type.PredefinedTypeProp();
            if (predefinedTypeProp == null)
            {
                return -1;
            }

            var enumType = predefinedTypeProp.PropertyType.MakeNonNullable();
            try
            {
                return (int)Enum.Parse(enumType, textValue, true);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// The result is cached per type, including 0 for types without the attribute.
        /// </summary>
        public static int ClassID(this Type t)
        {
            int r;
            if (!ClassLookups.RealClassToClassID.TryGetValue(t, out r))
            {
                r = (Attribute.GetCustomAttribute(t, typeof(ApexResourceAttribute), false) as ApexResourceAttribute)?.ID ?? 0;
                ClassLookups.RealClassToClassID[t] = r;
            }
            return r;
        }

        public static IEnumerable<ClassID> AllClassIDs()
        {
            return ClassLookups.ClassIDToRealClass.Keys.AsEnumerable();
        }

        public static Type ApexType(this ClassID apexClassID)
        {
            Type t;
            ClassLookups.ClassIDToRealClass.TryGetValue(apexClassID, out t);
            return t;
        }

        /// <summary>
        /// Maps every assembly type to its ClassID and throws if two types claim the same nonzero
        /// ID. Types without the attribute all land on key 0, each overwriting the last.
        /// </summary>
        internal static void InitClassIDToRealClass()
        {
            ClassLookups.ClassIDToRealClass = new ConcurrentDictionary<ClassID, Type>();

            var types = ClassInfo.GetAssemblyTypes();
            foreach (var type in types)
            {
                var cid = (ClassID)type.ClassID();
                if (cid != 0 && ClassLookups.ClassIDToRealClass.ContainsKey(cid))
                {
                    throw new Exception($"ClassID.{cid} reused");
                }

                ClassLookups.ClassIDToRealClass[cid] = type;
            }
        }

        /// <summary>
        /// For each type below root, builds a line naming its ancestors from just under root down
        /// to the type. For example, with C deriving from B and B from root, the loop gives "C",
        /// then "B C", and stops because B's base is root. The lines are then sorted.
        /// </summary>
        public static void OutputClassHierarchyBelow(this Type root)
        {
            var types = root.SubclassedTypes(true);
            List<string> lines = new List<string>();
            foreach (var type in types)
            {
                string line = null;
                for (var t = type; t != null; t = t.BaseType)
                {
                    if (line == null)
                    {
                        line = t.Name;
                    }
                    else
                    {
                        line = t.Name + " " + line;
                    }

                    if (t.BaseType == root)
                    {
                        break;
                    }
                }

                lines.Add(line);
            }

            lines.Sort();
            StringBuilder sb = new StringBuilder("classes below " + root.FullName);
            sb.AppendLine();
            foreach (var line in lines)
            {
                sb.AppendLine(line);
            }
        }

        /// <summary>
        /// Matches strict subclasses only, never inputType itself, and leaves out abstract types
        /// unless allowAbstract is set. Results are added to acceptableTypes when one is passed,
        /// and that same set is returned.
        /// </summary>
        public static HashSet<Type> SubclassedTypes(this Type inputType, bool allowAbstract = false, HashSet<Type> acceptableTypes = null)
        {
            Predicate<Type> filter;
            if (allowAbstract)
            {
                filter = new Predicate<Type>(type => type?.IsSubclassOf(inputType) ?? false);
            }
            else
            {
                filter = new Predicate<Type>(type => (type != null) && (type.IsSubclassOf(inputType) && !type.IsAbstract));
            }

            return FilterTypes(ref acceptableTypes, filter);
        }

        public static HashSet<ClassID> SubclassedClassIDs(this Type inputType, bool allowAbstract = false, HashSet<ClassID> acceptableClassIDs = null)
        {
            Predicate<Type> filter;
            if (allowAbstract)
            {
                filter = new Predicate<Type>(type => type?.IsSubclassOf(inputType) ?? false);
            }
            else
            {
                filter = new Predicate<Type>(type => type != null && type.IsSubclassOf(inputType) && !type.IsAbstract);
            }
            return FilterClassIDs(ref acceptableClassIDs, filter);
        }

        /// <summary>
        /// IsAssignableFrom also matches inputType itself and any implementers when inputType is an
        /// interface.
        /// </summary>
        public static HashSet<ClassID> CompatibleClassIDs(this Type inputType, HashSet<ClassID> acceptableClassIDs = null)
        {
            var filter = new Predicate<Type>(type => inputType?.IsAssignableFrom(type) ?? false);
            return FilterClassIDs(ref acceptableClassIDs, filter);
        }

        private static HashSet<Type> FilterTypes(ref HashSet<Type> acceptableTypes, Predicate<Type> filter)
        {
            acceptableTypes = acceptableTypes ?? new HashSet<Type>();
            foreach (var type in ClassInfo.GetAssemblyTypes().Where(type => filter(type)))
            {
                acceptableTypes.Add(type);
            }
            return acceptableTypes;
        }

        /// <summary>
        /// Only types with a positive ClassID contribute, so types without the attribute never
        /// appear.
        /// </summary>
        private static HashSet<ClassID> FilterClassIDs(ref HashSet<ClassID> acceptableClassIDs, Predicate<Type> filter)
        {
            var types = ClassInfo.GetAssemblyTypes().Where(type => filter(type)).ToArray();
            acceptableClassIDs = acceptableClassIDs ?? new HashSet<ClassID>();

            foreach (var type in types)
            {
                int i = type.ClassID();
                if (i > 0)
                {
                    acceptableClassIDs.Add((ClassID)i);
                }
            }

            return acceptableClassIDs;
        }

        /// <summary>
        /// Always throws. The new exception's message lists file-not-found loader errors with their
        /// fusion logs first, then every other loader error, and it wraps the original exception.
        /// </summary>
        public static void DebugReflectionTypeLoadException(this ReflectionTypeLoadException rtle)
        {
            int total = rtle.LoaderExceptions.Count();
            var sb = new StringBuilder($"ReflectionTypeLoadException, {total} types\r\n");

            for (int i = 0; i < total; i++)
            {
                if (rtle.LoaderExceptions[i] is System.IO.FileNotFoundException fnfe)
                {
                    sb.AppendLine($"{rtle.Types[i]?.FullName ?? "-"}: {rtle.LoaderExceptions[i]?.Message}");
                    sb.AppendLine($"  fusion log: {fnfe.FusionLog}");
                }
            }

            for (int i = 0; i < total; i++)
            {
                if (!(rtle.LoaderExceptions[i] is System.IO.FileNotFoundException))
                {
                    sb.AppendLine($"{rtle.Types[i]?.FullName ?? "-"}: {rtle.LoaderExceptions[i]?.Message}");
                }
            }

            throw new Exception(sb.ToString(), rtle);
        }

        #region Stats
        /// <summary>
        /// ClassID lookup, used to convert a real object class into an equivalent stats class, converting CSharp IFC2x4 into IFC2x3, and generally converging subclass lookups into base type lookups.
        /// </summary>
        private static Dictionary<ClassID, ClassID> classIDToStatsID = null; //null means not yet built

        /// <summary>
        /// Non-abstract IFC4 product subclasses whose names end in 4 map to the ClassID with that 4
        /// removed when such a member exists, and otherwise to themselves. IFC2x3 products not
        /// already present then map to themselves. For example, IfcBuilding4, if it is among the
        /// IFC4 product subclasses, maps to IfcBuilding.
        /// </summary>
        private static Dictionary<ClassID, ClassID> GenerateClassIDToStatsIDMapping()
        {
            Dictionary<ClassID, ClassID> map = new Dictionary<ClassID, ClassID>();
            //Start with IFC2x3
            var ifc2x3 = typeof(MiviVan.IFC2x3.IfcProduct).SubclassedClassIDs();
            var ifc4all = typeof(MiviVan.IFC4.IfcProduct).SubclassedClassIDs();

            // Map IFC4 to IFC2x3 first
            foreach (var cid in ifc4all)
            {
                var name = cid.ToString();
                int namelen = name.Length;
                if (name[namelen - 1] == '4')
                {
                    if (Enum.TryParse(name.Remove(namelen - 1), out ClassID v))
                        map[cid] = v; // IFC4 mapped to IFC2x3 if type name exists without '4'
                    else
                        map[cid] = cid; // IFC4 mapped to IFC4[and t.Name doesn't end with '4']
                }
                else
                {
                    map[cid] = cid; //IFC4 mapped to IFC4
                }
            }

            // Then map IFC2x3
            foreach (var cid in ifc2x3)
            {
                if (!map.ContainsKey(cid))
                {
                    map[cid] = cid;
                }
            }

            return map;
        }

        /// <summary>
        /// Packet layout: the number of mappings as an int, then for each mapping the source
        /// ClassID and its stats ID as two ints.
        /// </summary>
        public static void SendClassIDToStatsIDMappings(this Unity unity)
        {
            EnsureClassIDToStatsIDBuilt();

            var writePacket = new WritePacket(PacketCommand.ClassToStatsIDs, PacketType.Neither);
            writePacket.Write(classIDToStatsID.Count); // number of mappings
            foreach (var pair in classIDToStatsID)
            {
                writePacket.Write((int)pair.Key);
                writePacket.Write((int)pair.Value);
            }

            writePacket.Deliver(unity, out _);
        }

        private static void EnsureClassIDToStatsIDBuilt()
        {
            if (classIDToStatsID == null)
            {
                classIDToStatsID = GenerateClassIDToStatsIDMapping();
            }
        }

        public static IEnumerable<ClassID> AllStatsIDs()
        {
            EnsureClassIDToStatsIDBuilt();
            return classIDToStatsID.Values.Distinct();
        }

        public static ClassID ClassIDToStatsID(this ClassID id)
        {
            EnsureClassIDToStatsIDBuilt();
            // IDs outside the map, including non-product classes, fall back to ClassID.Node.
            return classIDToStatsID.TryGetValue(id, out var statsID) ? statsID : Apex.ClassID.Node;
        }

        private static Dictionary<string, ClassID> shortClassToStatsID = null; //null means not yet built
        private static Dictionary<string, ClassID> GenerateShortClassNameToStatsIDMapping()
        {
            // Called only for its side effect of building classIDToStatsID before it is
            // enumerated.
            ClassIDToStatsID(Apex.ClassID.Node);

            var map = new Dictionary<string, ClassID>();

            foreach (var pair in classIDToStatsID)
            {
                // Normalises the key: lower case, a leading "ifc" removed, then either everything
                // from the first underscore dropped or, failing that, one trailing 4 dropped. For
                // example, IfcBuildingStorey4 becomes "buildingstorey".
                string key = pair.Key.ToString().ToLower();
                if (key.StartsWith("ifc"))
                {
                    key = key.Remove(0, 3);
                }

                int v = key.IndexOf('_');
                if (v >= 0)
                {
                    key = key.Remove(v);
                }
                else if (key.EndsWith("4"))
                {
                    key = key.Remove(key.Length - 1);
                }

                if (!map.ContainsKey(key))
                {
                    map[key] = pair.Value; // does not overwrite existing keys, which are all base product types (thanks to pre-grooming)
                }
            }
            return map;
        }
        public static string[] AllShortProductTypeNames()
        {
            if (shortClassToStatsID == null)
            {
                shortClassToStatsID = GenerateShortClassNameToStatsIDMapping();
            }
            return shortClassToStatsID.Keys.ToArray();
        }

        /// <summary>
        /// Applies the same normalisation as the map keys, so "IfcSite4", "IFCSITE" and "site" all
        /// look up "site". It returns null for null or empty input and for names with no entry.
        /// </summary>
        public static ClassID? ProductTypeNameToStatsID(string name)
        {
            if (String.IsNullOrEmpty(name))
            {
                return null;
            }

            if (shortClassToStatsID == null)
                shortClassToStatsID = GenerateShortClassNameToStatsIDMapping();

            name = name.ToLower();
            if (name.StartsWith("ifc"))
            {
                name = name.Remove(0, 3);
            }

            int v = name.IndexOf('_');
            if (v >= 0)
            {
                name = name.Remove(v);
            }
            else if (name.EndsWith("4"))
            {
                name = name.Remove(name.Length - 1);
            }

            if (shortClassToStatsID.TryGetValue(name, out var statsId))
            {
                return statsId;
            }

            return null;
        }
        #endregion
    }
}
