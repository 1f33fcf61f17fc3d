/*
 * Compares two IFC project trees product by product and returns the differences as a list of
 * Difference records, matching products by GlobalId. Compare sorts the IDs into deleted, added and
 * shared. Each shared product is then checked on its direct properties, its property sets, its
 * type properties and its material properties. All of these go through the same set-level and
 * property-level comparers, which end in one single-value comparer. Optional quantity tables for
 * each side become an extra property set that is compared like the others. Each changed product
 * yields one Modified difference, and progress is raised once per shared product.
 */
using Apex;
using MiviVan.Api;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace MiviVan
{
    public class BIMProductComparer
    {

        /// <summary>
        /// Name of the property set built from the quantity tables, so quantity changes are
        /// reported under it like any other set.
        /// </summary>
        private const string GARBELIO_PROPERTY_SET = "Garbelio";

        /// <summary>
        /// Columns the quantity tables must have: the object's GlobalId as text, the quantity name,
        /// its value and an integer unit code.
        /// </summary>
        private const string COL_OBJECT_ID = "ID";
        private const string COL_PROPERTY = "Property";
        private const string COL_QUANTITY = "Quantity";
        /// <summary>
        /// Also reused as the Property label for every unit-field difference found by the property
        /// comparer.
        /// </summary>
        private const string COL_UNIT = "Unit";

        /// <summary>
        /// Raised after each shared product with i divided by the count, so it runs from 0 up to
        /// but never reaching 1; for four products it reports 0, 0.25, 0.5 and 0.75.
        /// </summary>
        public event ProgressEventHandler ProgressUpdate;

        /// <summary>
        /// Quantities for the old project; when null, no quantity set is added on that side. It is
        /// read during Compare, so it must be set before the call.
        /// </summary>
        public DataTable OldQuantities { get; set; }

        /// <summary>
        /// Quantities for the new project; null means no quantity set for that side.
        /// </summary>
        public DataTable NewQuantities { get; set; }

        public BIMProductComparer()
        {

        }

        /// <summary>
        /// This function compares two ifc projects
        /// </summary>
        /// <param name="oldProjectRoot"></param>
        /// <param name="newProjectRoot"></param>
        /// <returns></returns>
        internal Difference[] Compare(IfcNode oldProjectRoot, IfcNode newProjectRoot)
        {
            var result = new List<Difference>();

            // Each side's products are the IIfcProduct nodes under the first IfcFileProducts node
            // of its tree.
            var oldProducts = GetProducts(oldProjectRoot);
            var newProducts = GetProducts(newProjectRoot);

            // These are deferred queries, and Except and Intersect below treat them as sets, so a
            // repeated GlobalId counts once.
            var oldIDs = oldProducts.Select(p => p.GlobalId);
            var newIDs = newProducts.Select(p => p.GlobalId);
            
            // With old IDs A, B, C and new IDs B, C, D, commonIDs is B, C, deleted is A and added
            // is D.
            var commonIDs = oldIDs.Intersect(newIDs).ToList();

            // When no ID is shared, the result is a single All difference with Products left null,
            // and no per-product comparison runs.
            if (commonIDs.Count == 0)
            {
                //Complete mismatch, all objects are different
                result.Add(new Difference { State = State.All });
            }
            else
            {
                //Check for deleted and added objects
                var deleted = oldIDs.Except(newIDs).ToArray();
                // Deleted IDs are grouped into one Difference, and it is added only when there is
                // at least one.
                if (deleted.Length > 0)
                    result.Add(new Difference { State = State.Deleted, Products = deleted });

                // Added IDs are grouped the same way. The shared products are then sorted by
                // GlobalId on both sides so the next step can pair them by index.
                var added = newIDs.Except(oldIDs).ToArray();
                if (added.Length > 0)
                    result.Add(new Difference { State = State.Added, Products = added });

                //Check for modifications
                CheckForModifications(oldProjectRoot, newProjectRoot,
                    oldProducts.Where(p => commonIDs.Contains(p.GlobalId)).OrderBy(o => o.GlobalId).ToArray(),
                    newProducts.Where(p => commonIDs.Contains(p.GlobalId)).OrderBy(o => o.GlobalId).ToArray(),
                    result);
            }
            // An empty array means both projects share every ID and no shared product changed.
            return result.ToArray();
        }

        /// <summary>
        /// Pairs old and new products by index, so both arrays must hold the same GlobalIds in the
        /// same order, as Compare supplies them.
        /// </summary>
        private void CheckForModifications(IfcNode oldProjectRoot, IfcNode newProjectRoot,
            IIfcProduct[] oldProducts, IIfcProduct[] newProducts, List<Difference> result)
        {
            // The material, type and property-set lookups are built once per project and read by
            // GlobalId for each product. A product missing from a lookup gets null on that side,
            // which the comparers treat as having nothing there.
            var oldMaterials = IfcQuery.GetObjectMaterialDictionary(oldProjectRoot);
            var newMaterials = IfcQuery.GetObjectMaterialDictionary(newProjectRoot);

            // The type lookup is built from the first IfcFileRelations node of each tree.
            var oldTypes = IfcQuery.GetObjectTypeDictionary(
                IfcQuery.GetIfcNodes<IfcFileRelations>(oldProjectRoot).FirstOrDefault());

            var newTypes = IfcQuery.GetObjectTypeDictionary(
                IfcQuery.GetIfcNodes<IfcFileRelations>(newProjectRoot).FirstOrDefault());

            var oldPropertySets = IfcQuery.GetObjectPropertySetDictionary(oldProjectRoot);
            var newPropertySets = IfcQuery.GetObjectPropertySetDictionary(newProjectRoot);

            for (int i = 0; i < oldProducts.Length; i++)
            {
                // Taken from the old side; the new product at the same index carries the same ID
                // because both arrays are sorted.
                var id = oldProducts[i].GlobalId;

                var oldProduct = oldProducts[i];
                var newProduct = newProducts[i];

                // Collects every change of this one product, from direct properties through
                // materials, before deciding whether to report it.
                var modifications = new List<Modification>();

                var oldProperties = IfcQuery.GetObjectProperties(oldProduct as IfcNode);
                var newProperties = IfcQuery.GetObjectProperties(newProduct as IfcNode);

                // Direct properties are labelled with the old product's Name in the resulting
                // modifications.
                CheckForModifications(modifications, oldProperties.Name, oldProperties.Properties, newProperties.Properties, result);

                var oldSets = oldPropertySets.ContainsKey(id) ? IfcQuery.GetObjectPropertySets(null, oldPropertySets[id].ToArray()) : null;
                // The quantity set is appended after the project's own sets, and it can be the
                // only set when the product has none.
                oldSets = AddOldQuantitySets(id, oldSets);

                var newSets = newPropertySets.ContainsKey(id) ? IfcQuery.GetObjectPropertySets(null, newPropertySets[id].ToArray()) : null;
                newSets = AddNewQuantitySets(id, newSets);

                CheckForModifications(modifications, oldSets, newSets, result);

                // Type and material properties are compared with the same comparer as property
                // sets, so a type or material present on only one side reports all its sets as
                // added or deleted.
                var oldTypeProperties = oldTypes.ContainsKey(id) ? IfcQuery.GetObjectProperties(oldTypes[id].ToArray(), false) : null;
                var newTypeProperties = newTypes.ContainsKey(id) ? IfcQuery.GetObjectProperties(newTypes[id].ToArray(), false) : null;
                CheckForModifications(modifications, oldTypeProperties, newTypeProperties, result);

                var oldMaterialProperties = oldMaterials.ContainsKey(id) ? IfcQuery.GetObjectProperties(oldMaterials[id].ToArray(), false) : null;
                var newMaterialProperties = newMaterials.ContainsKey(id) ? IfcQuery.GetObjectProperties(newMaterials[id].ToArray(), false) : null;
                CheckForModifications(modifications, oldMaterialProperties, newMaterialProperties, result);

                // Progress is raised before the product's result is added, and it is raised for
                // unchanged products too.
                ProgressUpdate?.Invoke(this, (float)i / oldProducts.Length);

                // An unchanged shared product adds nothing, so it does not appear in the result at
                // all.
                if (modifications.Count > 0)
                {
                    result.Add(new Difference
                    {
                        State = State.Modified,
                        Products = new Guid[] { id },
                        Modifications = modifications.ToArray()
                    });
                }
            }
        }

        private PropertySet[] AddNewQuantitySets(Guid id, PropertySet[] propertySets)
        {
            return AddQuantitySets(id, propertySets, NewQuantities);
        }

        private PropertySet[] AddOldQuantitySets(Guid id, PropertySet[] propertySets)
        {
            return AddQuantitySets(id, propertySets, OldQuantities);
        }

        /// <summary>
        /// Returns the given sets unchanged, which may be null, when the table is null or has no
        /// rows for this ID; otherwise it returns them with the quantity set at the end.
        /// </summary>
        private PropertySet[] AddQuantitySets(Guid id, PropertySet[] propertySets, DataTable quantities)
        {
            if (quantities != null)
            {
                var qtyset = GetQuantityPropertySet(id, quantities);
                // With no matching rows the set has no properties and is left out, so a missing
                // quantity never shows up as a deleted set by itself.
                if (qtyset.Properties.Length > 0)
                {
                    if (propertySets != null)
                        return propertySets.Concat(new PropertySet[] { qtyset }).ToArray();
                    else
                        return new PropertySet[] { qtyset };
                }
            }
            return propertySets;
        }

        private PropertySet GetQuantityPropertySet(Guid id, DataTable quantities)
        {
            var qty = new List<PropertyValue>();
            // Filters rows with a DataTable expression such as ID='<guid>', with the Guid in its
            // default hyphenated text form, so the ID column must hold GUIDs in that form.
            foreach (var row in quantities.Select(COL_OBJECT_ID + "='" + id.ToString() + "'"))
            {
                var unit = new Unit
                {
                    IfcType = "IfcSIUnit"
                };
                // The cast unboxes, so the Unit column must hold Int32 values. Codes other than 1,
                // 2 or 3 leave Type and Name unset while IfcType stays IfcSIUnit.
                switch ((int)row[COL_UNIT])
                {    
                    case 1: //Length
                        unit.Type = "LENGTHUNIT";
                        unit.Name = "METRE"; 
                        break;
                    case 2: //Area
                        unit.Type = "AREAUNIT";
                        unit.Name = "SQUARE_METRE";
                        break;
                    case 3: //Volume
                        unit.Type = "VOLUMEUNIT";
                        unit.Name = "CUBIC_METRE";
                        break;
                }
                // Value keeps the raw column object, so the value comparer later judges it by its
                // boxed type.
                qty.Add(new PropertyValue
                {
                    Name = row[COL_PROPERTY].ToString(),
                    Value = row[COL_QUANTITY],
                    Unit = unit
                });
            }
            // Sorting by name gives the same order on both sides, which matters because same-named
            // properties are paired by position.
            return new PropertySet
            {               
                Name = GARBELIO_PROPERTY_SET,
                Properties = qty.OrderBy(p => p.Name).ToArray()
            };
        }

        /// <summary>
        /// Compares two lists of property sets by name and appends the results to modifications. A
        /// null list means that side has no sets at all.
        /// </summary>
        private void CheckForModifications(List<Modification> modifications, PropertySet[] oldSets, 
            PropertySet[] newSets, List<Difference> result)
        {
            // If both sides are null nothing is recorded. If only one side is null, every set on
            // the other side is reported as added or deleted, by name only.
            if (oldSets == null && newSets == null)
                return;

            if (oldSets == null && newSets != null)
            {
                //Added Property Set
                modifications.AddRange(newSets.Select(s =>
                new Modification { State = State.Added, Type = ModificationType.PropertySet, Name = s.Name }).ToArray());
                return;
            }

            if (newSets == null && oldSets != null)
            {
                //Deleted Property Set
                modifications.AddRange(oldSets.Select(s =>
                new Modification { State = State.Deleted, Type = ModificationType.PropertySet, Name = s.Name }).ToArray());
                return;
            }

            if (newSets != null && oldSets != null)
            {
                // For example, old sets A and B against new sets B and C give A deleted, C added,
                // and B compared property by property.
                var oldNames = oldSets.Select(p => p.Name);
                var newNames = newSets.Select(p => p.Name);

                //Check for deleted
                var deleted = oldNames.Except(newNames).ToArray();
                if (deleted.Length > 0)
                {
                    modifications.AddRange(deleted.Select(s => new Modification
                    { State = State.Deleted, Type = ModificationType.PropertySet, Name = s }).ToArray());
                }

                var added = newNames.Except(oldNames).ToArray();
                if (added.Length > 0)
                {
                    modifications.AddRange(added.Select(s => new Modification
                    { State = State.Added, Type = ModificationType.PropertySet, Name = s }).ToArray());
                }

                //Common properties
                foreach (var propertySetName in oldNames.Intersect(newNames))
                {
                    // Several sets can share one name. Equal counts are paired by position;
                    // otherwise a single entry is recorded for that name and the contents are not
                    // compared.
                    var commonOldSets = oldSets.Where(p => p.Name == propertySetName).ToArray();
                    var commonNewSets = newSets.Where(p => p.Name == propertySetName).ToArray();

                    if (commonOldSets.Length == commonNewSets.Length)
                    {
                        for (int i = 0; i < commonOldSets.Length; i++)
                        {
                            var oldPropertySet = commonOldSets[i];
                            var newPropertySet = commonNewSets[i];
                            CheckForModifications(modifications, 
                                oldPropertySet.Name, oldPropertySet.Properties, newPropertySet.Properties, result);
                        }
                    }
                    else
                        if (commonOldSets.Length < commonNewSets.Length)
                    {
                        modifications.Add(new Modification
                        {
                            State = State.Added,
                            Type = ModificationType.PropertySet,
                            Name = propertySetName
                        });
                    }
                    else
                    {
                        modifications.Add(
                            new Modification
                            {
                                State = State.Deleted,
                                Type = ModificationType.Property,
                                Name = propertySetName
                            });
                    }
                }
            }
        }

        /// <summary>
        /// Compares two property lists under the label name in the same way the set comparer
        /// compares sets: by name, with additions, deletions and same-named pairs.
        /// </summary>
        private void CheckForModifications(List<Modification> modifications, 
            string name, PropertyValue[] oldProperties, PropertyValue[] newProperties, 
            List<Difference> result)
        {
            if (oldProperties == null && newProperties == null)
                return;

            if (oldProperties == null && newProperties != null)
            {
                //Added Property
                modifications.AddRange(newProperties.Select(s =>
                new Modification
                {
                    State = State.Added,
                    Type = ModificationType.Property,
                    Name = name,
                    Property = s.Name
                }).ToArray());
                return;
            }

            // A null list on one side reports every property on the other side individually.
            if (newProperties == null && oldProperties != null)
            {
                //Deleted Property
                modifications.AddRange(oldProperties.Select(s =>
                new Modification
                {
                    State = State.Deleted,
                    Type = ModificationType.Property,
                    Name = name,
                    Property = s.Name
                }).ToArray());
                return;
            }

            if (newProperties != null && oldProperties != null)
            {
                // For example, old properties Height and Width against new properties Width and
                // Depth give Height deleted, Depth added, and Width compared by value.
                var oldNames = oldProperties.Select(p => p.Name);
                var newNames = newProperties.Select(p => p.Name);

                //Check for deleted
                var deleted = oldNames.Except(newNames).ToArray();
                if (deleted.Length > 0)
                {
                    modifications.AddRange(deleted.Select(s =>
                    new Modification
                    {
                        State = State.Deleted,
                        Type = ModificationType.Property,
                        Name = name,
                        Property = s
                    }).ToArray());
                }

                var added = newNames.Except(oldNames).ToArray();
                if (added.Length > 0)
                {
                    modifications.AddRange(added.Select(s =>
                    new Modification
                    {
                        State = State.Added,
                        Type = ModificationType.Property,
                        Name = name,
                        Property = s
                    }).ToArray());
                }

                //Common properties
                foreach (var propertyName in oldNames.Intersect(newNames))
                {
                    // Same-named properties are paired by position when their counts match;
                    // otherwise one Added or Deleted entry is recorded for the name.
                    var commonOldProperties = oldProperties.Where(p => p.Name == propertyName).ToArray();
                    var commonNewProperties = newProperties.Where(p => p.Name == propertyName).ToArray();

                    if (commonOldProperties.Length == commonNewProperties.Length)
                    {
                        for (int i = 0; i < commonOldProperties.Length; i++)
                        {
                            var oldProperty = commonOldProperties[i];
                            var newProperty = commonNewProperties[i];
                            // Each pair is compared on its value and then on five unit fields, all
                            // reported under the Property label Unit. Unit must be non-null on
                            // both sides, or the member access throws NullReferenceException.
                            CheckForModifications(modifications, name, oldProperty.Name, oldProperty.Value, newProperty.Value, result);
                            CheckForModifications(modifications, name, COL_UNIT,
                                oldProperty.Unit.IfcType, newProperty.Unit.IfcType, result);
                            CheckForModifications(modifications, name, COL_UNIT,
                                oldProperty.Unit.Name, newProperty.Unit.Name, result);
                            CheckForModifications(modifications, name, COL_UNIT,
                                oldProperty.Unit.Prefix, newProperty.Unit.Prefix, result);
                            CheckForModifications(modifications, name, COL_UNIT,
                                oldProperty.Unit.RefUnits, newProperty.Unit.RefUnits, result);
                            CheckForModifications(modifications, name, COL_UNIT,
                                oldProperty.Unit.Type, newProperty.Unit.Type, result);
                        }
                    }
                    else
                        if (commonOldProperties.Length < commonNewProperties.Length)
                    {
                        modifications.Add(new Modification
                        {
                            State = State.Added,
                            Type = ModificationType.Property,
                            Name = name,
                            Property = propertyName
                        });
                    }
                    else
                    {
                        modifications.Add(
                            new Modification
                            {
                                State = State.Deleted,
                                Type = ModificationType.Property,
                                Name = name,
                                Property = propertyName
                            });
                    }
                }
            }
        }

        /// <summary>
        /// Compares one old and one new value and records at most one change for scalars; arrays
        /// are compared element by element.
        /// </summary>
        private void CheckForModifications(List<Modification> modifications,
            string name, string property, object v1, object v2, List<Difference> result)
        {
            if (v1 == null && v2 == null)
                return;

            if (v1 == null && v2 != null)
            {
                // A null on one side and an empty string on the other count as equal.
                if (v2 is string && string.IsNullOrEmpty(v2.ToString()))
                    return;
                modifications.Add(new Modification
                {
                    State = State.Modified,
                    Type = ModificationType.PropertyValue,
                    Name = name,
                    Property = property,
                    NewValue = v2

                });
                return;
            }

            if (v2 == null && v1 != null)
            {
                if (v1 is string && string.IsNullOrEmpty(v1.ToString()))
                    return;
                // Only the side that is present is stored; here NewValue stays null.
                modifications.Add(new Modification
                {
                    State = State.Modified,
                    Type = ModificationType.PropertyValue,
                    Name = name,
                    Property = property,
                    OldValue = v1
                });
                return;
            }

            if (v1 is Array && v2 is Array)
            {
                // Arrays of different length give one Modified entry with neither OldValue nor
                // NewValue.
                if (((Array)v1).Length != ((Array)v2).Length)
                {
                    modifications.Add(new Modification
                    {
                        State = State.Modified,
                        Type = ModificationType.PropertyValue,
                        Name = name,
                        Property = property,
                    });
                }
                else
                {
                    // Equal-length arrays are compared element by element through this same
                    // method, so nested arrays are handled as well.
                    for (int i = 0; i < ((Array)v1).Length; i++)
                    {
                        CheckForModifications(modifications, name, property,
                            ((Array)v1).GetValue(i), ((Array)v2).GetValue(i), result);
                    }
                }
                return;
            }

            if (v1 is float && v2 is float)
            {
                // Floats are widened and rounded to six decimals before comparing; 1.0000001f and
                // 1.0000002f both round to 1.0 and count as equal. The recorded values are the
                // rounded doubles.
                var f1 = Math.Round(Convert.ToDouble((float)v1), 6, MidpointRounding.AwayFromZero);
                var f2 = Math.Round(Convert.ToDouble((float)v2), 6, MidpointRounding.AwayFromZero);
                if (f1 != f2)
                {
                    modifications.Add(new Modification
                    {
                        State = State.Modified,
                        Type = ModificationType.PropertyValue,
                        Name = name,
                        Property = property,
                        OldValue = f1,
                        NewValue = f2

                    });
                }
            }

            else if (v1 != v2 && !v1.Equals(v2))
            {
                // Other values count as changed only when neither reference equality nor Equals
                // holds. Equals on boxed values also checks the type, so int 1 against double 1.0
                // is recorded as modified, as is a float against a double.
                modifications.Add(new Modification
                {
                    State = State.Modified,
                    Type = ModificationType.PropertyValue,
                    Name = name,
                    Property = property,
                    OldValue = v1,
                    NewValue = v2

                });
            }
        }

        /// <summary>
        /// Takes the products under the first IfcFileProducts node of the given tree.
        /// </summary>
        private IIfcProduct[] GetProducts(IfcNode root)
        {
            return IfcQuery
               .GetIfcNodes<IIfcProduct>(
               IfcQuery.GetIfcNodes<IfcFileProducts>(
                   root).FirstOrDefault()).ToArray();
        }

        /// <summary>
        /// All marks a complete mismatch. Added, Deleted and Modified are used both for whole
        /// products and for single modifications.
        /// </summary>
        public enum State
        {
            All = 0,
            Added = 1,
            Deleted = 2,
            Modified = 3,
        }

        /// <summary>
        /// Tells whether a modification concerns a whole set, a single property or a value.
        /// </summary>
        public enum ModificationType
        {
            PropertySet,
            Property,
            PropertyValue
        }

        /// <summary>
        /// Products is null for All and holds one ID for Modified; Modifications is set only for
        /// Modified.
        /// </summary>
        public class Difference
        {
            public State State { get; set; }
            public Guid[] Products { get; set; }

            public Modification[] Modifications { get; set; }
        }

        /// <summary>
        /// Name is the set or product label, and Property is null for set-level entries. OldValue
        /// and NewValue are filled only for value changes, and only the side that is present when
        /// the other is null.
        /// </summary>
        public class Modification
        {
            public State State { get; set; }
            public ModificationType Type { get; set; }
            public string Name { get; set; }
            public string Property { get; set; }
            public object OldValue { get; set; }
            public object NewValue { get; set; }
        }
    }
}
