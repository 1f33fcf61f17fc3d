/*
 * Checks that node classes survive a save-and-load round trip through Archive. For each tested
 * class ID it creates an instance by reflection and fills its fields with deterministic values
 * from a per-type table. It then either writes the node to a .TestCase file, or saves it to
 * memory, reloads it and compares each field with freshly generated values. TestDirectoryFiles
 * runs the same comparison on files written earlier. Filling and checking walk the same
 * name-ordered field list and advance their counters under the same conditions, so the n-th filled
 * field is compared with the value made for index n.
 */
using Apex;
using MiviVan;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;

namespace MiviVan
{
    public class IfcSerializationTester
    {
        /// <summary>
        /// Maps a field type to a function that makes test data from a running field index; a null
        /// entry marks a type that is neither filled nor compared.
        /// </summary>
        Dictionary<Type, Func<int, object>> fillMethods;

        public IfcSerializationTester()
        {
            fillMethods = BuildTestDictionary();
        }

        static void Issue(string issue)
        {
        }

        /// <summary>
        /// ExamineEntityProperties is called with true only for types where the call with false
        /// returned false.
        /// </summary>
        public static void DetectOutOfOrderResourceIds(IfcFileSchema.gs schema)
        {
            foreach (var c in GetTestingClassIDs())
            {
                var t = c.ApexType();
                if (IfcNode.ExamineEntityProperties(t, false, schema))
                    continue;
                IfcNode.ExamineEntityProperties(t, true, schema);
            }
        }

        /// <summary>
        /// Yields Plan, PlanView and ViewPort3D first. The loop then yields each non-abstract class
        /// whose type name starts with Ifc, ignoring case, except IfcReference and
        /// IfcLineNumberReference. Any other non-Ifc class is reported instead of tested.
        /// </summary>
        static IEnumerable<ClassID> GetTestingClassIDs()
        {
            yield return ClassID.Plan;
            yield return ClassID.PlanView;
            yield return ClassID.ViewPort3D;
            foreach (var c in TypeExtensions.AllClassIDs())
            {
                var t = c.ApexType();
                if (t.IsAbstract)
                    continue;
                if (!t.Name.StartsWith("Ifc", StringComparison.CurrentCultureIgnoreCase))
                {
                    switch(c)
                    {
                        case ClassID.Plan:
                        case ClassID.PlanView:
                        case ClassID.ViewPort3D:
                            continue;
                    }
                    Issue("Not testing " + t.Name);
                    continue;
                }
                if (t == typeof(IfcReference) || t == typeof(IfcLineNumberReference))
                    continue;
                yield return c;
            }
        }

        static IEnumerable<FieldInfo> GetTestFields(Type type)
        {
            // Ordering by name gives the fill and check passes the same field sequence, which
            // keeps their indices in step. Fields marked DontSerializeTest, including inherited
            // marks, are left out.
            return type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Where(f => !f.GetCustomAttributes(typeof(DontSerializeTestAttribute), true).Any()).OrderBy(f => f.Name);
        }

        public void TestSerialization(bool writeFiles = false)
        {
            try
            {
                // The folder name matches the archive version written by SaveTestNodeOnlyToStream.
                var directory = "TestCases\\" + 60.ToString();
                Directory.CreateDirectory(directory);
                var seenTypes = new HashSet<Type>();
                foreach (var c in GetTestingClassIDs())
                {
                    var t = c.ApexType();

                    int iFillField = 0;
                    var n = Activator.CreateInstance(t) as INode;
                    foreach (var f in GetTestFields(t))
                    {
                        // seenTypes reports a missing fill entry once per field type across the
                        // whole run, not once per field.
                        if (seenTypes.Add(f.FieldType) && !fillMethods.TryGetValue(f.FieldType, out Func<int, object> m))
                            Issue("No test data for type " + f.FieldType + " (eg. " + t.Name + "." + f.Name + ")");
                        // Example: for fields a:int, b:Matrix44 and c:string, a gets index 0
                        // (-876543), b is skipped because its entry is null, and c gets index 1
                        // ("String 1").
                        FillFieldWithTestData(n, f, ref iFillField);
                    }
                    // Files are named TypeName.ClassIdNumber.TestCase, the name TestDirectoryFiles
                    // looks for.
                    if (writeFiles)
                        SaveTestNodeOnlyToFile(Path.Combine(directory, t.Name + "." + ((int)c).ToString() + ".TestCase"), n);
                    else
                    {
                        using (var stream = SaveTestNodeOnlyToStream(n))
                        {
                            var nLoaded = LoadTestNodeOnlyFromStream(stream);

                            int iReadField = 0;
                            foreach (var f in GetTestFields(t))
                                TestFieldData(nLoaded, f, c, ref iReadField);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// A missing file is reported and skipped; each loaded node is checked field by field
        /// against freshly generated values.
        /// </summary>
        public void TestDirectoryFiles( string directory )
        {
            var fillMethods = BuildTestDictionary();
            foreach (var c in GetTestingClassIDs())
            {
                var t = c.ApexType();
                var sTestFile = t.Name + "." + ((int)c).ToString() + ".TestCase";
                var fileName = Path.Combine( directory, sTestFile );
                if (!File.Exists(fileName))
                {
                    Issue("file not found: " + sTestFile);
                    continue;
                }
                var nLoaded = LoadTestNodeOnlyFromFile(fileName);

                int iReadField = 0;
                foreach (var f in GetTestFields(t))
                    TestFieldData(nLoaded, f, c, ref iReadField);
            }
        }

        /// <summary>
        /// Rewinds because saving leaves the stream at its end, then reads the version before the
        /// node, in the order they were written.
        /// </summary>
        static INode LoadTestNodeOnlyFromStream(Stream stream)
        {
            stream.Position = 0;
            INode nLoaded = null;
            var ar = new Archive(stream, false, null);
            ar.SerializeCount(ref ar.Version);
            ar.Serialize(ref nLoaded);
            return nLoaded;
        }

        static INode LoadTestNodeOnlyFromFile( string fileName )
        {
            using (var s = new MemoryStream(File.ReadAllBytes(fileName)))
                return LoadTestNodeOnlyFromStream( s );
        }

        /// <summary>
        /// Writes version 60 and then the node. The stream is left at its end and the caller
        /// disposes it.
        /// </summary>
        static MemoryStream SaveTestNodeOnlyToStream(INode node)
        {
            var stream = new MemoryStream();
            Archive ar = new Archive(stream, true, null);
            ar.Version = 60;
            ar.SerializeCount(ref ar.Version);
            ar.Serialize(ref node);
            return stream;
        }

        static void SaveTestNodeOnlyToFile(string fileName, INode node)
        {
            using (var s = SaveTestNodeOnlyToStream(node))
            {
                File.WriteAllBytes(fileName, s.ToArray());
            }
        }

        /// <summary>
        /// Returns true without checking, and without advancing iReadField, for marked fields and
        /// for types with no entry or a null one. Without against, the expected value is
        /// regenerated from the next read index. With against, it is that object's field value and
        /// the index stays put. A null actual value fails.
        /// </summary>
        bool TestFieldData(object instance, FieldInfo field, ClassID classID, ref int iReadField, object against = null)
        {
            if (field.GetCustomAttributes(typeof(DontSerializeTestAttribute), false).Any())
                return true;
            var type = field.FieldType;
            if (!fillMethods.TryGetValue(type, out Func<int, object> m))
                return true;
            if (m == null)
                return true;
            var data = against == null ?  m(iReadField++) : field.GetValue(against);
            var actual = field.GetValue(instance);
            if (actual == null)
            {
                Issue(classID.ToString() + "." + field.Name + " is null");
                return false;
            }
            if (type.IsArray)
            {
                var tdata = (Array)data;
                var tactual = (Array)actual;
                var l = tactual.Length;
                if (tdata.Length != l)
                {
                    Issue(classID.ToString() + "." + field.Name + " array length mismatch");
                    return false;
                }
                for (int i = 0; i < l; i++)
                {
                    var tid = tdata.GetValue(i);
                    var tact = tactual.GetValue(i);
                    if ((tid == null) != (tact == null))
                    {
                        Issue(classID.ToString() + "." + field.Name + " array data mismatch: element " + i + " nullness varies");
                        return false;
                    }
                    // Elements and single values are compared with Equals on boxed values, so the
                    // types need value equality to pass.
                    if (!tid.Equals(tact))
                    {
                        Issue(classID.ToString() + "." + field.Name + " array element " + i + " mismatch: " + data + " vs " + actual);
                        return false;
                    }
                }
            }
            else if (!data.Equals(actual))
            {
                Issue(classID.ToString() + "." + field.Name + " data mismatch: " + data + " vs " + actual);
                return false;
            }
            return true;
        }

        static Dictionary<Type, Func<int, object>> BuildTestDictionary()
        {
            // Most functions add the index so that fields of one type get different values. bool,
            // bool?, sbyte?, Guid, Type, ClassID and Vector3[] always return the same value.
            return new Dictionary<Type, Func<int, object>>
            {
                //  Container Types
                    [typeof(float[])] = delegate (int i) { return new float[] { 1.2f + i, -2.3f, 100.4f }; },
                    [typeof(int[])] = delegate (int i) { return new int[] { 456789 + i, -567890 }; },
                    [typeof(string[])] = delegate (int i) { return new string[] { "Test " + i, "another", "" }; },
                    [typeof(Vector3[])] = delegate (int i) { return new Vector3[] { new Vector3(1, 2, 3), new Vector3(0.1f, 0, 0) }; },

                //  Simple Types
                    [typeof(bool)] = delegate (int i) { return true; },
                    [typeof(bool?)] = delegate (int i) { return true; },
                    [typeof(sbyte)] = delegate (int i) { return (sbyte)(-70 - i); },
                    [typeof(sbyte?)] = delegate (int i) { return (sbyte)-40; },
                    [typeof(Byte)] = delegate (int i) { return (byte)(148 + i); },
                    [typeof(float)] = delegate (int i) { return 345.75f + i; },
                    [typeof(double)] = delegate (int i) { return 67890.1 + i; },
                    [typeof(Int32)] = delegate (int i) { return -876543 - i; },
                    [typeof(UInt32)] = delegate (int i) { return (uint)(345678 + i); },
                    [typeof(Int16)] = delegate (int i) { return (short)(-30000 - i); },
                    [typeof(UInt16)] = delegate (int i) { return (ushort)(50000 + i); },
                    [typeof(String)] = delegate (int i) { return "String " + i; },
                    [typeof(Guid)] = delegate (int i) { return new Guid("{39D18DF5-0F5E-4700-AA77-DA5CC80723E6}"); },
                    [typeof(Type)] = delegate (int i) { return typeof(IfcStub); },
                    [typeof(ClassID)] = delegate (int i) { return ClassID.IfcStub; },

                //  Serializable Compound Types
                    [typeof(Vector3)] = delegate (int i) { return new Vector3(0.5f + i, 0.25f, 1.0f); },
                    [typeof(Vector2)] = delegate (int i) { return new Vector2(10.8f + i, -150.0f); },
                    [typeof(System.Int64)] = delegate (int i) { return 9876543210L + i; },
                    [typeof(System.IntPtr)] = delegate (int i) { return new System.IntPtr( i + 1 ); },
                    [typeof(System.Drawing.Point)] = delegate (int i) { return new Point( i, 5 ); },

                //  Non-Testable Classes
                    [typeof(MeshWrapper)] = null,
                    [typeof(MeshWrapper[])] = null,
                    [typeof(FontWrapper)] = null,
                    [typeof(TextureWrapper)] = null,
                    [typeof(BSPTree)] = null,
                    [typeof(BSPTree[])] = null,
                    [typeof(Geometry)] = null,
                    [typeof(DisplayList)] = null,
                    [typeof(Tool)] = null,
                    [typeof(Matrix44)] = null,
            };
        }

        /// <summary>
        /// Sets the field and advances the write index only when a non-null fill function exists,
        /// returning false otherwise; TestFieldData advances the read index the same way.
        /// </summary>
        bool FillFieldWithTestData(INode instance, FieldInfo field, ref int iWriteField)
        {
            if (!fillMethods.TryGetValue(field.FieldType, out Func<int, object> m))
                return false;
            if (m == null)
                return false;
            field.SetValue(instance, m(iWriteField++));
            return true;
        }
    }
}
