/*
 * Keeps a validation template, made of one settings row and a set of test rows, in an in-memory
 * DataSet, and runs those tests against an IFC node tree. A template is built with NewTemplate and
 * the New*Test methods, or loaded from XML or from existing DataRows, and can be saved back to
 * XML. The template properties read and write the first row of the templates table. RunTest
 * gathers products, classifications and property-set links once from the root node, runs the
 * optional duplicate passes, then dispatches each test row by its Type code to a check method.
 * Each check receives the products filtered by that row's entity and type, and the checks add
 * findings to a shared list through UpdateResults, which merges repeats into one entry listing the
 * affected products. Progress is reported through ProgressUpdate as a fraction of a step count
 * fixed at the start of RunTest.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;
using Apex;
using MiviVan.Api;

namespace MiviVan
{
    /// <summary>A ifc validator.</summary>
    public class IfcValidator
    {
        /// <summary>
        /// One finding from RunTest; which fields are filled depends on the check. Duplicate-ID
        /// findings carry only ID and IfcEntity, product checks carry entity, type, set, property
        /// name, error and the affected product GUIDs, and CheckEntity carries only the test type,
        /// entity and type.
        /// </summary>
        public class TestResult
        {
            /// <summary>Gets the type of the test.</summary>
            ///
            /// <value>The type of the test.</value>
            public TestType TestType { get; set; }
            /// <summary>Gets the error.</summary>
            ///
            /// <value>The error.</value>
            public ErrorType Error { get; set; }
            /// <summary>Gets the products.</summary>
            ///
            /// <value>The products.</value>
            public Guid[] Products { get; set; }
            /// <summary>Gets the identifier.</summary>
            ///
            /// <value>The identifier.</value>
            public string ID { get; set; }
            /// <summary>Gets the type of the ifc entity.</summary>
            ///
            /// <value>The type of the ifc entity.</value>
            public string IfcEntity { get; set; }
            /// <summary>Gets the type of the ifc.</summary>
            ///
            /// <value>The type of the ifc.</value>
            public string IfcType { get; set; }
            /// <summary>Gets the property set.</summary>
            ///
            /// <value>The property set.</value>
            public string PropertySet { get; set; }
            /// <summary>Gets the name of the property.</summary>
            ///
            /// <value>The name of the property.</value>
            public string PropertyName { get; set; }
        }

        /// <summary>
        /// The numeric value of each member (0 for ProductHasLocation up to 9 for
        /// HasDuplicatePropertyNames) is what the Type column stores and what SaveTemplate writes,
        /// so reordering or inserting members changes the meaning of stored templates.
        /// </summary>
        public enum TestType
        {
            ProductHasLocation,
            ProductHasClassification,
            ProductHasMaterial,
            ProductHasType,
            HasEntity,
            HasProperty,
            HasPropertySet,
            /// <summary>
            /// These three kinds are not dispatched from test rows by RunTest; their findings come
            /// from the template's duplicate flags.
            /// </summary>
            HasDuplicateIDs,
            HasDuplicatePropertySets,
            HasDuplicatePropertyNames
        }
        /// <summary>
        /// Refines a finding. Results that never set it keep the default, General, which includes
        /// the duplicate-ID and entity findings.
        /// </summary>
        public enum ErrorType
        {
            General,
            PropertySetMissing,
            PropertyMissing,
            PropertyValueNull,
            UnitMissing
        }

        /// <summary>
        /// Total progress steps for the current RunTest: one per test row plus one for each enabled
        /// duplicate pass.
        /// </summary>
        private int progressMaxCount;
        /// <summary>
        /// Steps reported so far; UpdateProgress advances it only while a ProgressUpdate handler is
        /// attached.
        /// </summary>
        private int currentProgressCount;
        /// <summary>
        /// Handlers receive the template ID string and the completed fraction.
        /// </summary>
        public event ProgressEventHandler ProgressUpdate;

        /// <summary>
        /// InitDataSet replaces this object, so a reference taken from ValidationDataSet before
        /// NewTemplate still points at the old tables.
        /// </summary>
        private DataSet validationDataSet;
        public DataSet ValidationDataSet { get { return validationDataSet; } }
        public DataTable ValidationTestsTable { get { return validationDataSet.Tables[TESTS_TABLE_NAME]; } }

        private const string TEMPLATES_TABLE_NAME = "IfcValidationTemplates";
        /// <summary>
        /// Read as the string form of the first template row's Guid, or empty when there is no
        /// template row or no ID; the New*Test methods and the row handler parse it back with new
        /// Guid.
        /// </summary>
        public string TemplateID
        {
            get
            {
                return GetTemplateString("ID");
            }
            // Like every template setter, this does nothing when the templates table has no row
            // yet.
            set
            {
                SetTemplateProperty("ID", value);
            }
        }
        public string TemplateName
        {
            get
            {
                return GetTemplateString("Name");
            }
            set
            {
                SetTemplateProperty("Name", value);
            }
        }
        public string TemplateDescription
        {
            get
            {
                return GetTemplateString("Description");
            }
            set
            {
                SetTemplateProperty("Description", value);
            }
        }
        /// <summary>
        /// Reads false when there is no template row or the column holds DBNull; the same holds for
        /// the other two duplicate flags.
        /// </summary>
        public bool CheckDuplicateID
        {
            get
            {
                return GetTemplateBool("CheckDuplicateID");
            }
            set
            {
                SetTemplateProperty("CheckDuplicateID", value);
            }
        }
        public bool CheckDuplicatePropertySets
        {
            get
            {
                return GetTemplateBool("CheckDuplicatePropertySets");
            }
            set
            {
                SetTemplateProperty("CheckDuplicatePropertySets", value);
            }
        }
        public bool CheckDuplicatePropertyNames
        {
            get
            {
                return GetTemplateBool("CheckDuplicatePropertyNames");
            }
            set
            {
                SetTemplateProperty("CheckDuplicatePropertyNames", value);
            }
        }
        private const string TESTS_TABLE_NAME = "IfcValidationTests";

        /// <summary>Default constructor.</summary>
        public IfcValidator()
        {
            // The tables start empty, so template properties read as empty or false until
            // NewTemplate or LoadTemplate adds a template row.
            InitDataSet();
        }

        /// <summary>Initializes the data set.</summary>
        private void InitDataSet()
        {
            // Every call builds a fresh set and drops all earlier rows, including any tests
            // already added.
            validationDataSet = new DataSet();
            var templatesTable = new DataTable(TEMPLATES_TABLE_NAME);
            templatesTable.Columns.Add("ID", typeof(System.Guid));
            templatesTable.Columns.Add("Name", typeof(System.String));
            templatesTable.Columns.Add("Description", typeof(System.String));
            templatesTable.Columns.Add("CheckDuplicateID", typeof(System.Boolean));
            templatesTable.Columns.Add("CheckDuplicatePropertySets", typeof(System.Boolean));
            templatesTable.Columns.Add("CheckDuplicatePropertyNames", typeof(System.Boolean));

            var testsTable = new DataTable(TESTS_TABLE_NAME);
            testsTable.Columns.Add("ID", typeof(System.Guid));
            // Links each test to the template row by its Guid; it is filled from TemplateID when a
            // test is created.
            testsTable.Columns.Add("TemplateID", typeof(System.Guid));
            // Holds the TestType cast to int; RunTest casts it back before dispatching.
            testsTable.Columns.Add("Type", typeof(System.Int32));
            testsTable.Columns.Add("IfcEntity", typeof(System.String));
            testsTable.Columns.Add("IfcType", typeof(System.String));
            testsTable.Columns.Add("PropertySet", typeof(System.String));
            testsTable.Columns.Add("PropertyName", typeof(System.String));
            // Only property-set tests set this column; RunTest reads DBNull here as false.
            testsTable.Columns.Add("HasUnit", typeof(System.Boolean));

            validationDataSet.Tables.AddRange(new[] { templatesTable, testsTable });
            // The handler has to be attached again on each call because the tests table is a new
            // object every time.
            InitRowEvents();
        }

        /// <summary>Initializes the row events.</summary>
        private void InitRowEvents()
        {
            // The handler fills ID and TemplateID for rows added to the tests table without an ID.
            validationDataSet.Tables[TESTS_TABLE_NAME].RowChanged += IfcValidator_RowChanged;
        }

        /// <summary>Creates a new template.</summary>
        ///
        /// <param name="name">                     The name.</param>
        /// <param name="description">              The description.</param>
        /// <param name="checkDuplicateID">         Identifier for the check duplicate.</param>
        /// <param name="checkDuplicatePropertySets">The check duplicate property sets.</param>
        /// <param name="checkDuplicatePropertyNames">The check duplicate property names.</param>
        ///
        /// <returns>A Guid.</returns>
        public Guid NewTemplate(string name, string description, bool checkDuplicateID, bool checkDuplicatePropertySets, bool checkDuplicatePropertyNames)
        {
            // The returned Guid becomes the template row's ID, which TemplateID then exposes as a
            // string.
            Guid result = Guid.NewGuid();
            // Resetting the data set first means a new template always starts with no tests and
            // exactly one template row.
            InitDataSet();

            DataRow templateRow = validationDataSet.Tables[TEMPLATES_TABLE_NAME].NewRow();
            templateRow["ID"] = result;
            // A null or empty name or description is stored as DBNull, which TemplateName and
            // TemplateDescription read back as an empty string.
            templateRow["Name"] = GetSqlString(name);
            templateRow["Description"] = GetSqlString(description);
            templateRow["CheckDuplicateID"] = checkDuplicateID;
            templateRow["CheckDuplicatePropertySets"] = checkDuplicatePropertySets;
            templateRow["CheckDuplicatePropertyNames"] = checkDuplicatePropertyNames;

            validationDataSet.Tables[TEMPLATES_TABLE_NAME].Rows.Add(templateRow);

            return result;
        }

        /// <summary>Creates a new location test.</summary>
        ///
        /// <param name="entity">   The entity.</param>
        /// <param name="type">     The type.</param>
        public void NewLocationTest(string entity, string type)
        {
            // Each test gets its own Guid, so the RowChanged handler sees an ID on Add and leaves
            // the row as it is.
            Guid result = Guid.NewGuid();
            DataRow testRow = validationDataSet.Tables[TESTS_TABLE_NAME].NewRow();
            testRow["ID"] = result;
            // Parsing TemplateID needs a template row; with none the string is empty and new Guid
            // throws a FormatException.
            testRow["TemplateID"] = new Guid(TemplateID);
            testRow["Type"] = (int)TestType.ProductHasLocation;
            // Empty entity or type is stored as DBNull, which RunTest reads back as null and
            // GetTestProducts treats as no filter on that field.
            testRow["IfcEntity"] = GetSqlString(entity);
            testRow["IfcType"] = GetSqlString(type);

            validationDataSet.Tables[TESTS_TABLE_NAME].Rows.Add(testRow);
        }

        /// <summary>Creates a new classification test.</summary>
        ///
        /// <param name="entity">   The entity.</param>
        /// <param name="type">     The type.</param>
        public void NewClassificationTest(string entity, string type)
        {
            // Same row layout as the location test; only the Type code differs.
            Guid result = Guid.NewGuid();
            DataRow testRow = validationDataSet.Tables[TESTS_TABLE_NAME].NewRow();
            testRow["ID"] = result;
            testRow["TemplateID"] = new Guid(TemplateID);
            testRow["Type"] = (int)TestType.ProductHasClassification;
            testRow["IfcEntity"] = GetSqlString(entity);
            testRow["IfcType"] = GetSqlString(type);

            validationDataSet.Tables[TESTS_TABLE_NAME].Rows.Add(testRow);
        }

        /// <summary>Creates a new material test.</summary>
        ///
        /// <param name="entity">   The entity.</param>
        /// <param name="type">     The type.</param>
        public void NewMaterialTest(string entity, string type)
        {
            // Same row layout as the location test, with the material Type code.
            Guid result = Guid.NewGuid();
            DataRow testRow = validationDataSet.Tables[TESTS_TABLE_NAME].NewRow();
            testRow["ID"] = result;
            testRow["TemplateID"] = new Guid(TemplateID);
            testRow["Type"] = (int)TestType.ProductHasMaterial;
            testRow["IfcEntity"] = GetSqlString(entity);
            testRow["IfcType"] = GetSqlString(type);

            validationDataSet.Tables[TESTS_TABLE_NAME].Rows.Add(testRow);
        }

        /// <summary>Creates a new type test.</summary>
        ///
        /// <param name="entity">   The entity.</param>
        /// <param name="type">     The type.</param>
        public void NewTypeTest(string entity, string type)
        {
            // Same row layout as the location test, with the type-assignment Type code.
            Guid result = Guid.NewGuid();
            DataRow testRow = validationDataSet.Tables[TESTS_TABLE_NAME].NewRow();
            testRow["ID"] = result;
            testRow["TemplateID"] = new Guid(TemplateID);
            testRow["Type"] = (int)TestType.ProductHasType;
            testRow["IfcEntity"] = GetSqlString(entity);
            testRow["IfcType"] = GetSqlString(type);

            validationDataSet.Tables[TESTS_TABLE_NAME].Rows.Add(testRow);
        }

        /// <summary>Creates a new ifc property test.</summary>
        ///
        /// <param name="entity">       The entity.</param>
        /// <param name="type">         The type.</param>
        /// <param name="propertyName"> Name of the property.</param>
        public void NewIfcPropertyTest(string entity, string type, string propertyName)
        {
            Guid result = Guid.NewGuid();
            DataRow testRow = validationDataSet.Tables[TESTS_TABLE_NAME].NewRow();
            testRow["ID"] = result;
            testRow["TemplateID"] = new Guid(TemplateID);
            // HasProperty tests are checked by reflection on the node's own CLR property named
            // propertyName, not by looking in property sets.
            testRow["Type"] = (int)TestType.HasProperty;
            testRow["IfcEntity"] = GetSqlString(entity);
            testRow["IfcType"] = GetSqlString(type);
            testRow["PropertyName"] = GetSqlString(propertyName);

            validationDataSet.Tables[TESTS_TABLE_NAME].Rows.Add(testRow);
        }

        /// <summary>Creates a new ifc property set test.</summary>
        ///
        /// <param name="entity">       The entity.</param>
        /// <param name="type">         The type.</param>
        /// <param name="propertySet">  Set the property belongs to.</param>
        /// <param name="propertyName"> Name of the property.</param>
        /// <param name="hasUnit">      True if has unit.</param>
        public void NewIfcPropertySetTest(string entity, string type, string propertySet, string propertyName, bool hasUnit)
        {
            Guid result = Guid.NewGuid();
            DataRow testRow = validationDataSet.Tables[TESTS_TABLE_NAME].NewRow();
            testRow["ID"] = result;
            testRow["TemplateID"] = new Guid(TemplateID);
            // Property-set tests are the only ones that store a set name and the HasUnit flag.
            testRow["Type"] = (int)TestType.HasPropertySet;
            testRow["IfcEntity"] = GetSqlString(entity);
            testRow["IfcType"] = GetSqlString(type);
            testRow["PropertySet"] = GetSqlString(propertySet);
            testRow["PropertyName"] = GetSqlString(propertyName);
            // When true, CheckPropertySet also reports a property whose unit type is empty.
            testRow["HasUnit"] = hasUnit;

            validationDataSet.Tables[TESTS_TABLE_NAME].Rows.Add(testRow);
        }

        /// <summary>Loads a template.</summary>
        ///
        /// <param name="fileName"> Pathname of the file.</param>
        public void LoadTemplate(string fileName)
        {
            // Rows are cleared before reading so that data from the current template does not mix
            // with the file's rows.
            validationDataSet.Clear();
            // DTD processing is prohibited and no resolver is set, so the reader does not fetch
            // external entities or DTDs named in the file.
            using (XmlReader reader = XmlReader.Create(fileName, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
            {
                // ReadSchema reads the inline schema that SaveTemplate writes alongside the data.
                validationDataSet.ReadXml(reader, XmlReadMode.ReadSchema);
            }
        }

        /// <summary>Saves a template.</summary>
        ///
        /// <param name="fileName"> Pathname of the file.</param>
        public void SaveTemplate(string fileName)
        {
            // The schema is written with the data so that column types such as Guid and Boolean
            // come back typed when the file is loaded.
            validationDataSet.WriteXml(fileName, XmlWriteMode.WriteSchema);
        }

        /// <summary>Loads a template.</summary>
        ///
        /// <param name="templateRow">  The template row.</param>
        /// <param name="testRows">     The test rows.</param>
        public void LoadTemplate(DataRow templateRow, DataRow[] testRows)
        {
            // Clear removes rows but keeps both tables, their columns and the RowChanged handler.
            validationDataSet.Clear();

            DataRow newTemplateRow = validationDataSet.Tables[TEMPLATES_TABLE_NAME].NewRow();
            // Copying goes by column name, so the source rows may come from tables with other or
            // additional columns.
            CopyRowData(templateRow, newTemplateRow);
            validationDataSet.Tables[TEMPLATES_TABLE_NAME].Rows.Add(newTemplateRow);

            foreach (DataRow testRow in testRows)
            {
                DataRow newRow = validationDataSet.Tables[TESTS_TABLE_NAME].NewRow();
                CopyRowData(testRow, newRow);
                // A copied row that has an ID keeps it; a source without an ID column leaves ID as
                // DBNull, so the handler assigns a new ID and the current TemplateID.
                validationDataSet.Tables[TESTS_TABLE_NAME].Rows.Add(newRow);
            }
        }

        /// <summary>Copies the row data.</summary>
        ///
        /// <param name="fromRow">  from row.</param>
        /// <param name="toRow">    to row.</param>
        private void CopyRowData(DataRow fromRow, DataRow toRow)
        {
            // Destination columns absent from the source keep their default (DBNull), and extra
            // source columns are ignored; values go through DataRow's column type conversion.
            foreach (DataColumn col in toRow.Table.Columns)
            {
                if (fromRow.Table.Columns.Contains(col.ColumnName))
                {
                    toRow[col] = fromRow[col.ColumnName];
                }
            }
        }

        /// <summary>Executes the test operation.</summary>
        ///
        /// <param name="rootNode"> The root node.</param>
        ///
        /// <returns>A TestResult[].</returns>
        public TestResult[] RunTest(IfcNode rootNode)
        {
            List<TestResult> result = new List<TestResult>();

            // The file-products node is later used to find each product's node for HasProperty
            // tests.
            IfcFileProducts rootFileProducts = IfcQuery.GetIfcNodes<IfcFileProducts>(rootNode).FirstOrDefault();
            var schema = rootFileProducts.RootSchema;
            // All products are fetched without filters once; each test narrows them afterwards
            // with GetTestProducts.
            Product[] products = IfcQuery.GetProducts(rootNode, null, null, null);
            Classification[] classifications = IfcQuery.GetClassifications(rootNode);
            // Maps a product Guid to its linked property-set nodes, shared by the duplicate pass
            // and CheckPropertySet.
            var sets = IfcQuery.GetObjectPropertySetDictionary(rootNode);

            // Example: 5 test rows with CheckDuplicateID and CheckDuplicatePropertyNames both on
            // give 7 steps; set and name duplicates share one pass and so add a single step
            // together.
            currentProgressCount = 0;
            progressMaxCount = validationDataSet.Tables[TESTS_TABLE_NAME].Rows.Count;
            if (CheckDuplicateID) progressMaxCount++;
            if (CheckDuplicatePropertySets || CheckDuplicatePropertyNames) progressMaxCount++;

            // Both passes check their own flags and run before any test row, each adding its
            // findings to the same list.
            ValidateDuplicateIDs(rootNode, result);
            ValidateDuplicatePropertySetsAndNames(products, sets, result);

            foreach (DataRow validationTest in validationDataSet.Tables[TESTS_TABLE_NAME].Rows)
            {
                // Rows without a Type are skipped and report no progress step.
                if (validationTest["Type"] != DBNull.Value)
                {
                    TestType testType = (TestType)((int)validationTest["Type"]);
                    // DBNull becomes null here, matching how GetSqlString stores empty strings.
                    string entity = validationTest["IfcEntity"] == DBNull.Value ? null : validationTest["IfcEntity"].ToString();
                    string type = validationTest["IfcType"] == DBNull.Value ? null : validationTest["IfcType"].ToString();
                    string propertySet = validationTest["PropertySet"] == DBNull.Value ? null : validationTest["PropertySet"].ToString();
                    string propertyName = validationTest["PropertyName"] == DBNull.Value ? null : validationTest["PropertyName"].ToString();
                    // False unless the row explicitly holds true, which only property-set tests
                    // set.
                    bool hasUnit = validationTest["HasUnit"] != DBNull.Value && (bool)validationTest["HasUnit"];
                    // The filter runs for every row before the switch, so each check sees only
                    // products matching that row's entity and type.
                    Product[] testProducts = GetTestProducts(entity, type, products);

                    // Type codes not listed here produce no findings but still report a progress
                    // step below.
                    switch (testType)
                    {
                        case TestType.ProductHasLocation:
                            CheckLocations(testProducts, result);
                            break;
                        case TestType.ProductHasMaterial:
                            CheckMaterial(testProducts, result);
                            break;
                        case TestType.ProductHasType:
                            CheckType(testProducts, result);
                            break;
                        case TestType.ProductHasClassification:
                            CheckClassifications(testProducts, classifications, result);
                            break;
                        case TestType.HasEntity:
                            CheckEntity(entity, type, testProducts, result);
                            break;
                        case TestType.HasPropertySet:
                            CheckPropertySet(testProducts, sets, propertySet, propertyName, hasUnit, result);
                            break;
                        case TestType.HasProperty:
                            CheckPropertyName(rootFileProducts, testProducts, propertyName, result);
                            break;
                    }

                    UpdateProgress();
                }
            }

            // Findings are grouped as UpdateResults built them, with the duplicate passes'
            // findings first.
            return result.ToArray();
        }

        /// <summary>Validates the duplicate i ds.</summary>
        ///
        /// <param name="rootNode"> The root node.</param>
        /// <param name="result">   The result.</param>
        private void ValidateDuplicateIDs(IfcNode rootNode, List<TestResult> result)
        {
            if (CheckDuplicateID)
            {
                // Duplicate IDs are searched over the whole file-data subtree, not just over
                // products.
                IfcFileData rootFileData = IfcQuery.GetIfcNodes<IfcFileData>(rootNode, true).FirstOrDefault();
                List<IIfcGlobalID> ifcRootNodes = new List<IIfcGlobalID>();
                // Collects every node that has a GlobalId, in depth-first order.
                GetAllIfcRootNodes(rootFileData, ifcRootNodes);

                // Keyed by GlobalId; the first node seen for each ID is kept for comparison.
                var rootIDDictionary = new Dictionary<Guid, IfcNode>(GuidHasher.Instance);
                foreach (var root in ifcRootNodes)
                {
                    // Example: an IfcWall is stored under ID X; a later IfcDoor with X adds
                    // findings (X, IfcDoor) and (X, IfcWall); a third IfcWall with X adds nothing,
                    // since UpdateResults skips identical findings.
                    if (rootIDDictionary.ContainsKey(root.GlobalId))
                    {
                        UpdateResults(TestType.HasDuplicateIDs, root.EncodedGlobalId, root.GetType().Name, result);
                        UpdateResults(TestType.HasDuplicateIDs, root.EncodedGlobalId, rootIDDictionary[root.GlobalId].GetType().Name, result);
                    }
                    else
                        rootIDDictionary.Add(root.GlobalId, (IfcNode)root);
                }

                // Counts as one progress step however many nodes were compared.
                UpdateProgress();
            }
        }

        /// <summary>Gets all if c root nodes.</summary>
        ///
        /// <param name="node">         The node.</param>
        /// <param name="ifcRootList">  [in,out] List of if c roots.</param>
        private void GetAllIfcRootNodes(IfcNode node, List<IIfcGlobalID> ifcRootList)
        {
            // Pre-order walk; recursion depth equals the depth of the node tree.
            if (node is IIfcGlobalID)
            {
                ifcRootList.Add(node as IIfcGlobalID);
            }
            if (node.Nodes != null)
            {
                // Children that are not IfcNode are filtered out and not visited.
                foreach (IfcNode child in node.Nodes.OfType<IfcNode>())
                {
                    GetAllIfcRootNodes(child, ifcRootList);
                }
            }
        }

        /// <summary>
        /// Validates the duplicate propertysets and names, collect all names in one run to avoid
        /// too many property lookups
        /// </summary>
        /// <param name="products"> The products.</param>
        /// <param name="sets">     The sets.</param>
        /// <param name="result">   The result.</param>
        private void ValidateDuplicatePropertySetsAndNames(Product[] products, Dictionary<Guid, List<IfcNode>> sets, List<TestResult> result)
        {
            // One pass serves both flags so that each product's property sets are resolved only
            // once.
            if (CheckDuplicatePropertySets || CheckDuplicatePropertyNames)
            {
                foreach (var product in products)
                {
                    // Set names are tracked per product, so the same set name on two products is
                    // not a duplicate.
                    List<string> propertySetNames = new List<string>();
                    // Product IDs are Guid strings; parsing them matches the keys of the sets
                    // dictionary.
                    Guid productID = new Guid(product.ID);
                    if (sets.ContainsKey(productID))
                    {
                        // Resolves the linked nodes into property-set values whose names and
                        // properties are compared below.
                        var realPropertySets = IfcQuery.GetObjectPropertySets(null, sets[productID].ToArray());
                        foreach (var s in realPropertySets)
                        {
                            if (CheckDuplicatePropertySets)
                            {
                                // Example: a product with sets A, B, A gives one finding for A;
                                // another product of the same entity and type with A twice is
                                // appended to that same finding.
                                if (propertySetNames.Contains(s.Name))
                                {
                                    UpdateResults(product, TestType.HasDuplicatePropertySets, s.Name, null, ErrorType.General, result);
                                }
                                else
                                {
                                    propertySetNames.Add(s.Name);
                                }
                            }
                            if (CheckDuplicatePropertyNames)
                            {
                                if (s.Properties != null)
                                {
                                    // Property names are tracked per set, so one name appearing in
                                    // two different sets of a product is not reported.
                                    List<string> propertyNames = new List<string>();
                                    foreach (var p in s.Properties)
                                    {
                                        if (propertyNames.Contains(p.Name))
                                        {
                                            // The finding records both the set name and the
                                            // repeated property name.
                                            UpdateResults(product, TestType.HasDuplicatePropertyNames, s.Name, p.Name, ErrorType.General, result);
                                        }
                                        else
                                        {
                                            propertyNames.Add(p.Name);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The whole pass counts as one progress step.
                UpdateProgress();
            }
        }

        /// <summary>Validates the duplicate property names.</summary>
        ///
        /// <param name="sets">     The sets.</param>
        /// <param name="result">   The result.</param>
        private void ValidateDuplicatePropertyNames(PropertySet[] sets, List<TestResult> result)
        {
            if (CheckDuplicatePropertyNames)
            {
                foreach (var propertySet in sets)
                {
                    List<string> propertyNames = new List<string>();
                    foreach (var property in propertySet.Properties)
                    {
                        if (propertyNames.Contains(property.Name))
                        {
                            Guid id = new Guid(propertySet.ID);
                            string encodedGuid = IfcNode.EncodeGuid(id);
                            if (result.Where(r =>
                                r.TestType == TestType.HasDuplicatePropertyNames &&
                                r.PropertySet == propertySet.Name &&
                                r.PropertyName == property.Name &&
                                r.ID == encodedGuid).FirstOrDefault() == null)
                            {
                                result.Add(new TestResult()
                                {
                                    TestType = TestType.HasDuplicatePropertyNames,
                                    PropertySet = propertySet.Name,
                                    PropertyName = property.Name,
                                    ID = encodedGuid
                                });
                            }
                        }
                        else
                        {
                            propertyNames.Add(property.Name);
                        }
                    }
                }
            }
        }

        /// <summary>Searches for the entity.</summary>
        ///
        /// <param name="entity">       The entity.</param>
        /// <param name="type">         The type.</param>
        /// <param name="testProducts"> The test products.</param>
        /// <param name="result">       The result.</param>
        private void CheckEntity(string entity, string type, Product[] testProducts, List<TestResult> result)
        {
            // With neither entity nor type given, every product is tested, so there is nothing to
            // report as absent.
            if (entity != null || type != null)
            {
                if (testProducts == null || testProducts.Length == 0)
                {
                    // Added directly rather than through UpdateResults, so there is no product
                    // list, and two identical tests give two findings.
                    result.Add(new TestResult { TestType = TestType.HasEntity, IfcEntity = entity, IfcType = type });
                }
            }
        }

        /// <summary>Check locations.</summary>
        ///
        /// <param name="testProducts"> The test products.</param>
        /// <param name="result">       The result.</param>
        private void CheckLocations(Product[] testProducts, List<TestResult> result)
        {
            foreach (var p in testProducts)
            {
                // Sites, buildings and storeys are exempt; any other product needs a non-empty
                // SpatialStructureID.
                if (p.IfcEntity != "IfcSite" && p.IfcEntity != "IfcBuilding" && p.IfcEntity != "IfcBuildingStorey" && p.IfcEntity != "IfcSite" &&
                    string.IsNullOrEmpty(p.SpatialStructureID)
                    )
                {
                    UpdateResults(p, TestType.ProductHasLocation, null, null, ErrorType.General, result);
                }
            }
        }

        /// <summary>Check material.</summary>
        ///
        /// <param name="testProducts"> The test products.</param>
        /// <param name="result">       The result.</param>
        private void CheckMaterial(Product[] testProducts, List<TestResult> result)
        {
            foreach (var p in testProducts)
            {
                // A null or empty material string counts as missing.
                if (string.IsNullOrEmpty(p.Material))
                {
                    UpdateResults(p, TestType.ProductHasMaterial, null, null, ErrorType.General, result);
                }
            }
        }

        /// <summary>Check type.</summary>
        ///
        /// <param name="testProducts"> The test products.</param>
        /// <param name="result">       The result.</param>
        private void CheckType(Product[] testProducts, List<TestResult> result)
        {
            foreach (var p in testProducts)
            {
                // Reports products whose IfcType is null or empty.
                if (string.IsNullOrEmpty(p.IfcType))
                {
                    UpdateResults(p, TestType.ProductHasType, null, null, ErrorType.General, result);
                }
            }
        }

        /// <summary>Check classifications.</summary>
        ///
        /// <param name="testProducts">     The test products.</param>
        /// <param name="classifications">  The classifications.</param>
        /// <param name="result">           The result.</param>
        private void CheckClassifications(Product[] testProducts, Classification[] classifications, List<TestResult> result)
        {
            foreach (var p in testProducts)
            {
                // The product ID is parsed so that it compares as a Guid with the parsed IDs in
                // the classification lists.
                if (!FindProductInClassifications(classifications, new Guid(p.ID)))
                {
                    UpdateResults(p, TestType.ProductHasClassification, null, null, ErrorType.General, result);
                }
            }
        }

        /// <summary>Searches for the first product in classifications.</summary>
        ///
        /// <param name="classifications">  The classifications.</param>
        /// <param name="productID">        Identifier for the product.</param>
        ///
        /// <returns>True if it succeeds, false if it fails.</returns>
        private bool FindProductInClassifications(Classification[] classifications, Guid productID)
        {
            foreach (var c in classifications)
            {
                // Each classification's direct product list is checked before its reference tree,
                // and the search stops at the first match.
                if ((c.Products != null && c.Products.Select(p => new Guid(p)).Where(id => id == productID).Count() > 0) ||
                    FindProductInClassification(c.References, productID))
                    return true;
            }

            return false;
        }

        /// <summary>Searches for the first product in classification.</summary>
        ///
        /// <param name="references">   The references.</param>
        /// <param name="productID">    Identifier for the product.</param>
        ///
        /// <returns>True if it succeeds, false if it fails.</returns>
        private bool FindProductInClassification(ClassificationReference[] references, Guid productID)
        {
            // A null reference list ends the branch; otherwise nested references are searched
            // recursively, depth first.
            if (references != null)
            {
                foreach (var c in references)
                {
                    if ((c.Products != null && c.Products.Select(p => new Guid(p)).Where(id => id == productID).Count() > 0) ||
                        FindProductInClassification(c.References, productID))
                        return true;
                }
            }

            return false;
        }

        /// <summary>Check property name.</summary>
        ///
        /// <param name="testProducts">     The test products.</param>
        /// <param name="fileProducts">     The file products.</param>
        /// <param name="propertyName">     Name of the property.</param>
        /// <param name="result">           The result.</param>
        private void CheckPropertyName(IfcFileProducts fileProducts, Product[] testProducts, string propertyName, List<TestResult> result)
        {
            // A test without a property name checks nothing.
            if (string.IsNullOrEmpty(propertyName))
                return;
            foreach (var p in testProducts)
            {
                // Finds the product's node among the nodes of its entity type by matching GlobalId
                // with the product's ID.
                IIfcGlobalID root = IfcQuery.GetIfcNodes(fileProducts, p.IfcEntity).OfType<IIfcGlobalID>().Where(n => n.GlobalId == new Guid(p.ID)).FirstOrDefault();
                Type type = root.GetType();
                // Looks up a public property by its exact, case-sensitive name on the node's
                // runtime type.
                System.Reflection.PropertyInfo pi = type.GetProperty(propertyName);
                if (pi != null)
                {
                    var propertyValue = pi.GetValue(root, null);
                    // The value counts as empty when it is null, blank after ToString, or its text
                    // equals the node type's full name.
                    if (propertyValue == null || string.IsNullOrWhiteSpace(propertyValue.ToString()) || type.FullName == propertyValue.ToString())
                        UpdateResults(p, TestType.HasProperty, null, propertyName, ErrorType.PropertyValueNull, result);
                }
                else
                    UpdateResults(p, TestType.HasProperty, null, propertyName, ErrorType.PropertyMissing, result);
            }
        }

        /// <summary>Check property set.</summary>
        ///
        /// <param name="testProducts">     The test products.</param>
        /// <param name="sets">             The sets.</param>
        /// <param name="propertySet">      Set the property belongs to.</param>
        /// <param name="propertyName">     Name of the property.</param>
        /// <param name="checkUnit">        True to check unit.</param>
        /// <param name="result">           The result.</param>
        private void CheckPropertySet(Product[] testProducts, Dictionary<Guid, List<IfcNode>> sets, string propertySet, string propertyName, bool checkUnit, List<TestResult> result)
        {
            // A test without a set name checks nothing.
            if (string.IsNullOrEmpty(propertySet))
                return;

            foreach (var p in testProducts)
            {
                Guid productID = new Guid(p.ID);
                // Products with no linked property sets at all are reported as PropertySetMissing
                // further down.
                if (sets.ContainsKey(productID))
                {
                    var propertySetValues = IfcQuery.GetObjectPropertySets(null, sets[productID].ToArray());
                    // The set is matched by exact, case-sensitive name, and the first match is
                    // used.
                    var realPropertySet = propertySetValues.Where(s => s.Name == propertySet).FirstOrDefault();
                    // A default result with a null Name means no set of that name was found.
                    if (realPropertySet.Name != null)
                    {
                        // With no property name, the presence of the set alone passes the test.
                        if (!string.IsNullOrEmpty(propertyName))
                        {
                            if (realPropertySet.Properties != null)
                            {
                                var realProperty = realPropertySet.Properties.Where(prop => prop.Name == propertyName).FirstOrDefault();
                                // As with sets, a null Name means the set has no property of that
                                // name.
                                if (realProperty.Name != null)
                                {
                                    if (realProperty.Value == null || string.IsNullOrWhiteSpace(realProperty.Value.ToString()))
                                    {
                                        UpdateResults(p, TestType.HasPropertySet, propertySet, propertyName, ErrorType.PropertyValueNull, result);
                                    }
                                    // Checked independently of the value test, so one property can
                                    // produce both a PropertyValueNull and a UnitMissing finding.
                                    if (checkUnit && string.IsNullOrEmpty(realProperty.Unit.Type))
                                    {
                                        UpdateResults(p, TestType.HasPropertySet, propertySet, propertyName, ErrorType.UnitMissing, result);
                                    }
                                }
                                else
                                {
                                    // The set exists but has no property with that name.
                                    UpdateResults(p, TestType.HasPropertySet, propertySet, propertyName, ErrorType.PropertyMissing, result);
                                }
                            }
                            else
                            {
                                // The set exists but has no property list at all.
                                UpdateResults(p, TestType.HasPropertySet, propertySet, propertyName, ErrorType.PropertyMissing, result);
                            }
                        }

                    }
                    else
                    {
                        UpdateResults(p, TestType.HasPropertySet, propertySet, propertyName, ErrorType.PropertySetMissing, result);
                    }
                }
                else
                {
                    UpdateResults(p, TestType.HasPropertySet, propertySet, propertyName, ErrorType.PropertySetMissing, result);
                }

            }
        }

        /// <summary>Gets the test products.</summary>
        ///
        /// <param name="entity">   The entity.</param>
        /// <param name="type">     The type.</param>
        /// <param name="products"> The products.</param>
        ///
        /// <returns>An array of product.</returns>
        private Product[] GetTestProducts(string entity, string type, Product[] products)
        {
            // Example: entity "IfcWall" with no type selects every IfcWall; with type "T" too,
            // only IfcWalls of type T; type alone matches any entity of that type.
            Product[] testProducts = null;

            if (!string.IsNullOrEmpty(entity))
            {
                if (string.IsNullOrEmpty(type))
                    testProducts = products.Where(p => p.IfcEntity == entity).ToArray();
                else
                    testProducts = products.Where(p => p.IfcEntity == entity && p.IfcType == type).ToArray();
            }
            else
            {
                // With neither filter, the full product array itself is returned, not a copy.
                if (!string.IsNullOrEmpty(type))
                    testProducts = products.Where(p => p.IfcType == type).ToArray();
                else
                    testProducts = products;
            }

            return testProducts;
        }

        /// <summary>Updates the results.</summary>
        ///
        /// <param name="product">          The product.</param>
        /// <param name="testType">         Type of the test.</param>
        /// <param name="propertySet">      Set the property belongs to.</param>
        /// <param name="propertyName">     Name of the property.</param>
        /// <param name="error">            The error.</param>
        /// <param name="result">           The result.</param>
        private void UpdateResults(Product product, TestType testType, string propertySet, string propertyName, ErrorType error, List<TestResult> result)
        {
            // Findings merge when test type, entity, type, set, property name and error all match.
            // Example: two IfcWalls of type T without material give one finding listing both
            // GUIDs, while an IfcSlab gets its own finding.
            TestResult existingResult = result.Where(r => r.TestType == testType && r.IfcEntity == product.IfcEntity && r.IfcType == product.IfcType
            && r.PropertySet == propertySet && r.PropertyName == propertyName && r.Error == error).FirstOrDefault();
            if (existingResult == null)
            {
                result.Add(new TestResult()
                {
                    TestType = testType,
                    IfcEntity = product.IfcEntity,
                    IfcType = product.IfcType,
                    PropertyName = propertyName,
                    PropertySet = propertySet,
                    Error = error,
                    Products = new Guid[] { new Guid(product.ID) }
                });
            }
            else
            {
                // Concat builds a new array each time, appending the product after those already
                // listed.
                existingResult.Products = existingResult.Products.Concat(new Guid[] { new Guid(product.ID) }).ToArray();
            }
        }

        /// <summary>Updates the results.</summary>
        ///
        /// <param name="testType"> Type of the test.</param>
        /// <param name="id">       The identifier.</param>
        /// <param name="entity">   The entity.</param>
        /// <param name="result">   The result.</param>
        private void UpdateResults(TestType testType, string id, string entity, List<TestResult> result)
        {
            // Findings with no product list are only deduplicated by test type, entity and ID; an
            // identical later call adds nothing.
            TestResult existingResult = result.Where(r => r.TestType == testType && r.IfcEntity == entity && r.ID == id).FirstOrDefault();
            if (existingResult == null)
            {
                result.Add(new TestResult()
                {
                    TestType = testType,
                    IfcEntity = entity,
                    ID = id
                });
            }
        }

        /// <summary>Ifc validator row changed.</summary>
        ///
        /// <param name="sender">   Source of the event.</param>
        /// <param name="e">        Row change event information.</param>
        private void IfcValidator_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            // Setting ID below raises RowChanged again with a Change action, which this Add check
            // ignores.
            if (e.Row["ID"] == DBNull.Value && e.Action == DataRowAction.Add)
            {
                e.Row["ID"] = Guid.NewGuid();
                // Needs a template row, since an empty TemplateID cannot be parsed into a Guid.
                e.Row["TemplateID"] = new Guid(TemplateID);
            }
        }

        /// <summary>Gets the SQL string for the given string.</summary>
        ///
        /// <param name="sqlString">    The SQL string.</param>
        ///
        /// <returns>The SQL string.</returns>
        private object GetSqlString(string sqlString)
        {
            // Null and empty strings are both stored as DBNull, so a blank value cannot be told
            // apart from no value.
            if (!string.IsNullOrEmpty(sqlString))
                return sqlString;
            return DBNull.Value;
        }

        /// <summary>Gets a template string.</summary>
        ///
        /// <param name="column">   The column.</param>
        ///
        /// <returns>The template string.</returns>
        private string GetTemplateString(string column)
        {
            // A missing row or DBNull gives an empty string; the Guid ID column comes back in its
            // string form.
            object s = GetTemplateProperty(column);
            if (s == null)
                return string.Empty;
            return s.ToString();
        }

        /// <summary>Gets the template bool.</summary>
        ///
        /// <param name="column">   The column.</param>
        ///
        /// <returns>True if it succeeds, false if it fails.</returns>
        private bool GetTemplateBool(string column)
        {
            object s = GetTemplateProperty(column);
            if (s == null)
                return false;
            // The cast works because the flag columns are typed Boolean in InitDataSet.
            return (bool)s;
        }

        /// <summary>Gets the template property.</summary>
        ///
        /// <param name="column">   The column.</param>
        ///
        /// <returns>The template property.</returns>
        private object GetTemplateProperty(string column)
        {
            // Only the first template row is read; any further rows are ignored.
            if (validationDataSet.Tables[TEMPLATES_TABLE_NAME].Rows.Count > 0 && validationDataSet.Tables[TEMPLATES_TABLE_NAME].Rows[0][column] != DBNull.Value)
            {
                return validationDataSet.Tables[TEMPLATES_TABLE_NAME].Rows[0][column];
            }
            return null;
        }

        /// <summary>Sets a template property.</summary>
        ///
        /// <param name="column">   The column.</param>
        /// <param name="value">    The value.</param>
        private void SetTemplateProperty(string column, object value)
        {
            // With no template row the value is dropped without error.
            if (validationDataSet.Tables[TEMPLATES_TABLE_NAME].Rows.Count > 0)
            {
                validationDataSet.Tables[TEMPLATES_TABLE_NAME].Rows[0][column] = value;
            }
        }

        /// <summary>Updates the progress.</summary>
        private void UpdateProgress()
        {
            // With no subscriber the counter stays unchanged.
            if (ProgressUpdate != null)
            {
                currentProgressCount++;
                // Example: after 3 of 7 steps the handler receives about 0.43.
                var progress = (float)currentProgressCount / (float)progressMaxCount;
                ProgressUpdate(TemplateID, progress);
            }
        }
    }
}
