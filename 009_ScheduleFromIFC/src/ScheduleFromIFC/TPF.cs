/*
 * Turns the properties of the selected IFC models into a schedule. Every product GUID is grouped
 * by the values of its chosen hierarchy properties, and each group becomes a nested chain of
 * product searches, summary bars and one leaf task. BuildProject drives the run inside a project
 * transaction: it creates missing UDFs (which can reopen the project), ensures code libraries and
 * entries, clears and rebuilds the searches under a root search, then creates bars and tasks in
 * the order of a key list and fills their codes and UDFs. The grouping dictionary, the
 * GUID-to-model map, the selected models, the abort flag and the project itself live in Shared and
 * are read and replaced across these steps. Preview helpers build the same tab-terminated keys
 * into a TreeView, and MoveItems reorders a list of those keys by prefix.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Threading;

using Teamplan;

namespace ScheduleFromIFC
{
    /// <summary>
    /// Static helpers with no instance state. Apart from the regex patterns and the two counting
    /// scratch dictionaries below, all run state is read from and written to Shared.
    /// </summary>
    internal static class TPF
    {
        /// <summary>
        /// Split pattern used by GetFirstFloat; the static constructor replaces this starting value
        /// with one built from the current culture before any member of the class is used.
        /// </summary>
        internal static string RegexDecimal = @"[-+]?\D+[\.]?\D+";
        /// <summary>
        /// Split pattern for GetFirstInteger: every run of non-digit characters is a separator, so
        /// the pieces left are digit runs, e.g. "M12x40" splits into "", "12", "40". Sign
        /// characters are separators too, so "-5" yields 5.
        /// </summary>
        internal static string RegexInteger = @"\D+";

        /// <summary>
        /// Scratch tally used by FindModalInteger and cleared at the start of each call; being
        /// static, it is one dictionary shared by every caller.
        /// </summary>
        internal static Dictionary<int, int> m_counter = new Dictionary<int, int>();
        /// <summary>
        /// Scratch tally for FindModalfloat, cleared at the start of each call and shared by every
        /// caller in the same way.
        /// </summary>
        internal static Dictionary<float, int> m_counterFloat = new Dictionary<float, int>();

        /// <summary>
        /// Runs once, before the class is first used. It reads the CurrencyDecimalSeparator of the
        /// current thread's culture at that moment and escapes it with a backslash inside the
        /// character class. A later change of culture does not rebuild the pattern.
        /// </summary>
        static TPF()
        {
            string decimalSep = Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator;
            RegexDecimal = @"[-+]?\D+[\" + decimalSep + "]?\\D+";            
        }


        /// <summary>
        /// Builds the combo list of models for the chosen range; each entry pairs a display name
        /// with the model object in ObjRef. With no project or no active model the list holds one
        /// NoModel entry whose ObjRef is unset, so callers must test ObjRef before using it.
        /// </summary>
        internal static List<ComboObject> GetModelList(Teamplan.Project Prj, Teamplan.Application TpApp, ModelRange Range)
        {
            List<ComboObject> models = new List<ComboObject>();
            // test project and model for OK
            if (Prj == null || TpApp.ActiveModel == null)
            {
                models.Add(new ComboObject() { Name = Langs.GT("NoModel") });
                return models;
            }
            switch (Range)
            {

                // Selected returns the active model alone: one with ObjectType 231 is used as it
                // is, one with ObjectType 215 only if it casts to IFCModel. Any other active model
                // gives the NoModel placeholder.
                case ModelRange.Selected:
                    if (TpApp.ActiveModel.ObjectType == 231)
                    {
                        models.Add(new ComboObject() { Name = TpApp.ActiveModel.Name, ObjRef = TpApp.ActiveModel });
                        return models;
                    }
                    if (TpApp.ActiveModel.ObjectType == 215)
                    {
                        Teamplan.IFCModel ifcModel = TpApp.ActiveModel as Teamplan.IFCModel;

                        if (ifcModel != null)
                        {
                            models.Add(new ComboObject() { Name = ifcModel.Name, ObjRef = ifcModel });
                            return models;
                        }
                    }
                    models.Add(new ComboObject() { Name = Langs.GT("NoModel") });
                    return models;


                case ModelRange.Models:
                    // A null collection gives an empty list here, not the NoModel placeholder that
                    // the Selected branch returns.
                    if (Prj.AllIFCModels == null) return models;
                    foreach (dynamic mdl in Prj.AllIFCModels)
                    {
                        models.Add(new ComboObject() { Name = mdl.Name, ObjRef = mdl });
                    }
                    return models;


                case ModelRange.Group:
                    if (Prj.AllIFCGroupModels == null) return models;
                    foreach (dynamic g in Prj.AllIFCGroupModels)
                    {
                        // Only group entries whose ObjectType is 231 are listed, the same test the
                        // Selected branch applies.
                        if (g.ObjectType == 231)
                        {
                            models.Add(new ComboObject() { Name = g.Name, ObjRef = g });
                        }
                    }
                    return models;


                // Any other range, including All, lists every IFC model first and then every group
                // entry of ObjectType 231.
                default: // all
                    if (Prj.AllIFCModels != null)
                    {
                        foreach (dynamic mdl in Prj.AllIFCModels)
                        {
                            models.Add(new ComboObject() { Name = mdl.Name, ObjRef = mdl });
                        }
                    }

                    if (Prj.AllIFCGroupModels != null)
                    {
                        foreach (dynamic g in Prj.AllIFCGroupModels)
                        {
                            if (g.ObjectType == 231)
                            {
                                models.Add(new ComboObject() { Name = g.Name, ObjRef = g });
                            }
                        }
                    }
                    return models;

            }
        }

        /// <summary>
        /// Copies the array into a new list, keeping its order.
        /// </summary>
        private static List<string>  ArrayToList(string [] strArray)
        {
            List<string> ls = new List<string>();
            foreach  (string x in strArray) ls.Add(x);
            return ls;
        }

        /// <summary>
        /// Gathers the property names of all given models into one list of distinct names, each
        /// ranked by first appearance across the models in the order given. Example: models
        /// returning [Name, Type] and [Type, Level] give Name 1, Type 2, Level 3.
        /// </summary>
        internal static List<RankedName> ReadModelProperties(List<Teamplan.IFCModel> CurrentModels)
        {
            List<string> properties = new List<string>();
            // start findp all properties
            
            Shared.tpPrj.StartTransaction("Read Model Properties");
            // all all properties to a list for this model
            foreach (Teamplan.IFCModel mdl in CurrentModels)
            {
                // The reads run between StartTransaction and AbandonTransaction, so whatever they
                // touch in the project is discarded afterwards.
                properties.AddRange(ArrayToList(mdl.GetAllProperties()));
            }
            Shared.tpPrj.AbandonTransaction();

            // make hashset from list
   

            HashSet<string> hs = new HashSet<string>();
            List<RankedName> results = new List<RankedName>();
            // oindex is pre-incremented, so the ranks start at 1.
            int oindex = 0;
            foreach (string s in properties)
            {
                // The hash set gives a constant-time duplicate test, while the results list keeps
                // the first-seen order that the set alone would not.
                if (!hs.Contains(s))
                {
                    hs.Add(s);
                    results.Add(new RankedName() { Name = s, InitialOrder = ++oindex });
                }
            }
            return results;
        }

        /// <summary>
        /// Sends every log message of this class to Shared.LG; a call that leaves out the type logs
        /// a serious error.
        /// </summary>
        private static void LogInternal(string Message, string Details = "", MessageType mType = MessageType.eSeriousError)
        {
            Shared.LG.AddMsg(Message, Details, mType);
        }


        /// <summary>
        /// Shows every possible combination of hierarchy values, not only those that occur together
        /// on products. It collects the distinct values of each hierarchy property across all
        /// selected models, then nests every value of level n+1 under every value of level n.
        /// Errors are logged rather than thrown, and the finally block always resumes the tree
        /// layout.
        /// </summary>
        internal static void BuildMaxCasePreview(List<string> HierarchyLevels, string SubstituteValue, string OverrideNameForItem, TreeView TRV, Teamplan.Project Prj)
        {

            TRV.SuspendLayout();
            try
            {
                Dictionary<int, List<string>> HierarchyLevelList = new Dictionary<int, List<string>>();


                // do this for each selected model
                foreach (Teamplan.IFCModel CurrentModel in Shared.SelectedModels)
                {
                    // get all the product guids for the current model
                    string query = "ID";
                    // Reading the ID property gives one entry per product, which serves as the
                    // GUID list for the per-property lookups that follow.
                    string[] Guids = CurrentModel.GetAllPropertyValues(ref query);
                    Shared.LG.StatusMsg(CurrentModel.Name);


                    int strlevel = 1;
                    foreach (string str in HierarchyLevels)
                    {

                        // Each level costs one property lookup per product, so a model with P
                        // products and L levels makes P×L calls.
                        Dictionary<string, int> Results = GetDistinctEntriesForProperty(str, Guids, CurrentModel);

                        List<string> distinctNames = new List<string>();
                        foreach (string str2 in Results.Keys)
                        {
                            // The counting helper folds all blank values into the empty key, so
                            // each model adds at most one SubstituteValue per level.
                            if (string.IsNullOrWhiteSpace(str2))
                            {
                                distinctNames.Add(SubstituteValue);
                            }
                            else
                            {
                                distinctNames.Add(str2);
                            }
                        }
                        // The first model fixes the order of a level's values; later models only
                        // append values not already present, so each level's list holds no
                        // duplicates.
                        if (!HierarchyLevelList.ContainsKey(strlevel))
                        {
                            HierarchyLevelList.Add(strlevel, distinctNames);
                        }
                        else
                        {
                            foreach (string s in distinctNames)
                            {
                                if (!HierarchyLevelList[strlevel].Contains(s))
                                {
                                    HierarchyLevelList[strlevel].Add(s);
                                }
                            }
                        }

                        strlevel++;
                    }
                }

                TRV.Nodes.Clear();
                // Recursion starts at level 1 under a single Root node. With levels {A, B} and {x,
                // y} the tree becomes Root>A>x, A>y, B>x, B>y.
                AddPreviewLevel(TRV.Nodes.Add("Root"), 1, HierarchyLevelList);

            }
            catch (System.Exception exc)
            {
                LogInternal("Error in procedure BuildPreview", exc.Message, MessageType.eError);
            }
            finally
            {
                TRV.ResumeLayout();
            }
        }


        /// <summary>
        /// Adds one child per value of Level under Parent and recurses into each child for the next
        /// level. It stops once Level reaches LevelValues.Count, which relies on the keys running
        /// from 1 to Count without gaps, as BuildMaxCasePreview numbers them. The leaf count is the
        /// product of the level sizes: 10, 20 and 5 values give 1000 leaves.
        /// </summary>
        private static void AddPreviewLevel(TreeNode Parent, int Level, Dictionary<int, List<string>> LevelValues)
        {
            if (!LevelValues.ContainsKey(Level)) return;

 
            foreach (string str in LevelValues[Level])
            {
                TreeNode tn = Parent.Nodes.Add(str);

                if (Level < LevelValues.Count)
                {
                    AddPreviewLevel(tn, Level + 1, LevelValues);
                }              
            }
        }
            internal static void GetPreviewData(List<string> HierarchyLevels, string SubstituteValue, string OverrideNameForItem, TreeView TRV, Teamplan.Project Prj)
        {
        }
        
        /// <summary>
        /// Groups every product GUID of the selected models by its values for the hierarchy
        /// properties. Each key is those values in level order, each followed by a tab, and it maps
        /// to the GUIDs that share them; levels [Storey, Type] on a wall of storey L1 give key
        /// "L1\tWall\t". Shared.ModelFromGuid is refilled on the way so later steps can find each
        /// GUID's model. Returns null when the user aborts.
        /// </summary>
        internal static Dictionary<string, List<string>> BuildPropertyMatrix(List<string> HierarchyLevels, string SubstituteValue)
        {
            LogInternal(Langs.GT("MSG_PropertyList", "Building property list"), "",  MessageType.eInformation);
            Dictionary<string, List<string>> UniqueValueCombinations = null;
            StringBuilder tempKey = new StringBuilder();


            // An existing ModelFromGuid is emptied rather than replaced, so every holder of the
            // dictionary sees the new contents.
            if (Shared.ModelFromGuid == null)
            {
                Shared.ModelFromGuid = new Dictionary<string, Teamplan.IFCModel>();
            }
            else
            {
                Shared.ModelFromGuid.Clear();
            }



            UniqueValueCombinations = new Dictionary<string, List<string>>();
            tempKey = new StringBuilder();
            // do this for each selected model
            foreach (Teamplan.IFCModel CurrentModel in Shared.SelectedModels)
            {
                string[] Guids;
                //set to string so we cn use it in dynamic func
                string query = "ID";
                // When a transaction is already open, as during BuildProject, the read runs inside
                // it. Otherwise the read gets its own transaction, which is abandoned straight
                // after.
                if (Shared.tpPrj.TransactionInProgress())
                {            
                    Guids = CurrentModel.GetAllPropertyValues(ref query);
                }
                else
                {
                    Shared.tpPrj.StartTransaction("Read Properties");
                    Guids = CurrentModel.GetAllPropertyValues(ref query);
                    Shared.tpPrj.AbandonTransaction(); 
                }

                // get all the product guids for the current model
               
                Shared.LG.SetProgressBarSetSize(Guids);

                Shared.LG.StatusMsg(CurrentModel.Name);

                foreach (string Guid in Guids)
                {
                    // The abort flag is checked once per GUID. Returning null leaves ModelFromGuid
                    // partly filled and tells BuildProject to stop.
                    if (Shared.Abort)
                    {
                        return null;
                    }
                    Shared.LG.IncrementProgressBar();

                    // A GUID met again, in the same or a later model, is logged and skipped. It
                    // therefore stays with the first model that had it and falls into one group
                    // only.
                    if (Shared.ModelFromGuid.ContainsKey(Guid))
                    {
                        LogInternal("Duplicate GUID found", Guid, MessageType.eWarning);
                    }
                    else
                    {
                        // store model for GUID
                        Shared.ModelFromGuid.Add(Guid, CurrentModel);


                        tempKey.Clear();

                        foreach (string entry in HierarchyLevels)
                        {
                            // A null value becomes the marker "NULL:" and an empty string becomes
                            // SubstituteValue. Whitespace-only values are kept as they are, so
                            // they form groups of their own.
                            string temp = CurrentModel.GetProductPropertyValue(entry, Guid);
                            if (temp == null) temp = "NULL:";
                            if (temp == string.Empty) temp = SubstituteValue;
                            // Every value, the last one included, is followed by a tab.
                            // Split('\t') on a key therefore returns one more element than there
                            // are levels, the last one empty, and the consumers loop to Length - 1
                            // for that reason.
                            tempKey.Append(temp + "\t");
                        }

                        if (UniqueValueCombinations.ContainsKey(tempKey.ToString()))
                        {
                            UniqueValueCombinations[tempKey.ToString()].Add(Guid);
                        }
                        else
                        {
                            // A capacity of 5 is only the starting size; the list grows as more
                            // GUIDs share the key.
                            List<string> ar = new List<string>(5);
                            ar.Add(Guid);
                            UniqueValueCombinations.Add(tempKey.ToString(), ar);
                        }
                    } // end of if duplicate key check else
                } // end of guid list loop
            } // end of model list loop
            return UniqueValueCombinations;
        }


        private static void BuildFilter()
        {
        }

        /// <summary>
        /// Maps the OrderString of each project search that begins with RootSearch to that search;
        /// StartsWith here compares under the current culture. If two searches share an
        /// OrderString, Add throws, the error is logged, and the searches gathered up to that point
        /// are returned.
        /// </summary>
        private static Dictionary<string, IFCProductSearch> FindExistingSearches(Teamplan.Project Prj, string RootSearch)
        {
            // this is used to find the searches below the root search so they can be reused instead of creating duplicates
            Dictionary<string, Teamplan.IFCProductSearch> ExistingSearches = new Dictionary<string, Teamplan.IFCProductSearch>();
            try
            {
                foreach (Teamplan.IFCProductSearch search in Prj.AllIFCProductSearchs)
                {
                    if (search.OrderString.StartsWith(RootSearch))
                    {
                        ExistingSearches.Add(search.OrderString, search);
                    }
                }
            }
            catch (System.Exception exc)
            {
                LogInternal("Error in procedure FindExistingSearches", exc.Message, MessageType.eError);
            }
            return ExistingSearches;
        }


        /// <summary>
        /// Counts how many products of the selected models carry each value of PropSelItem, looking
        /// the value up once per product GUID. All blank and whitespace values are counted under
        /// the empty key. ItemCount returns the total number of products, so the counts add up to
        /// it; values Wall, Wall and blank give {Wall: 2, "": 1} with ItemCount 3.
        /// </summary>
        internal static Dictionary<string, int> GetDistinctEntriesWithCountForProperty(string PropSelItem, out int ItemCount)
        {
            Dictionary<string, int> results = new Dictionary<string, int>();
            int outValue = 0;

            ItemCount = 0;

            StringBuilder sb = new StringBuilder(50);      
            foreach (Teamplan.IFCModel mdl in Shared.SelectedModels)
            {
                string query = "ID";
                string[] values = mdl.GetAllPropertyValues(ref query);

                Shared.LG.SetProgressBarSetSize(values);
                Shared.LG.StatusMsg(mdl.Name);
                // adding 1 because the upper bound is one less than the number of values.
                ItemCount += (values.GetUpperBound(0) + 1);

                foreach (string ms in values)
                {
                    Shared.LG.IncrementProgressBar();

                    // One StringBuilder is cleared and reused for every product, and the string it
                    // yields becomes the dictionary key.
                    sb.Clear();
                    // find the property value for the property name and the guid
                    sb.Append(mdl.GetProductPropertyValue(PropSelItem, ms));
                    if (string.IsNullOrWhiteSpace(sb.ToString()))
                    {
                        // group all the records without a value together
                        sb.Clear();
                    }

                    // add it to the list

                    if (results.ContainsKey(sb.ToString()))
                    {
                        outValue = results[sb.ToString()] + 1;

                        results[sb.ToString()] = outValue;
                    }
                    else
                    {
                        results.Add(sb.ToString(), 1);
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// Counts values the same way as GetDistinctEntriesWithCountForProperty, but asks each
        /// model for all values of PropSelItem in one call instead of one lookup per GUID.
        /// ItemCount sums the lengths of the returned arrays. Unlike the other two counting
        /// methods, it marks the progress bar complete at the end.
        /// </summary>
        internal static Dictionary<string, int> GetDistinctEntriesForProperty(string PropSelItem, out int ItemCount)
        {
            // returns a list with all distinct values in a dictionary, with the number of entries as the value.
            Dictionary<string, int> results = new Dictionary<string, int>();
            int outValue = 0;
            ItemCount = 0;
            StringBuilder sb = new StringBuilder(50);
            foreach (Teamplan.IFCModel mdl in Shared.SelectedModels)
            {
                string[] values;
                string query = PropSelItem;
                values = mdl.GetAllPropertyValues(ref query);
               
                Shared.LG.SetProgressBarSetSize(values);
                Shared.LG.StatusMsg(mdl.Name);
                // adding 1 because the upper bound is one less than the number of values.
                ItemCount += (values.GetUpperBound(0) + 1);

                foreach (string ms in values)
                {
                    Shared.LG.IncrementProgressBar();
                    sb.Clear();
                    // find the property value for the property name and the guid
                    sb.Append(ms);
                    if (string.IsNullOrWhiteSpace(sb.ToString()))
                    {
                        // group all the records without a value together
                        sb.Clear();
                    }
                    // add it to the list

                    if (results.ContainsKey(sb.ToString()))
                    {
                        outValue = results[sb.ToString()] + 1;
                        results[sb.ToString()] = outValue;
                    }
                    else
                    {
                        results.Add(sb.ToString(), 1);
                    }
                }
            }
            Shared.LG.SetProgressBarComplete();
            return results;
        }

        /// <summary>
        /// Reports, for each distinct value of PropSelItem in the selected models, whether it
        /// converts to ValType; only the first occurrence of a value is tested. Blank values are
        /// keyed under Shared.DefaultNameText but tested as blank, so they report false for every
        /// type except ppString. A real value equal to DefaultNameText shares that key, and
        /// whichever comes first decides the result. A ValType of ppEnum makes TypeConversionTest
        /// throw out of this method.
        /// </summary>
        internal static Dictionary<string, bool> TestConvertDistinctEntriesForProperty(string PropSelItem, ppUDTFieldType ValType)
        {
            Dictionary<string, bool> results = new Dictionary<string, bool>();

            StringBuilder sb = new StringBuilder(50);
            foreach (Teamplan.IFCModel mdl in Shared.SelectedModels)
            {
                string query = PropSelItem;
                string[] values = mdl.GetAllPropertyValues(ref query);

                Shared.LG.SetProgressBarSetSize(values);
                Shared.LG.StatusMsg(mdl.Name);

                foreach (string ms in values)
                {
                    Shared.LG.IncrementProgressBar();

                   
                    sb.Clear();
                    // find the property value for the property name and the guid
                    sb.Append(ms);

                    string k = sb.ToString();
                    if (string.IsNullOrWhiteSpace(k))
                    {
                        // chenage the key return for the dictionary to the default name text
                        // that may or may not be filled in by user 
                        k = Shared.DefaultNameText;
                    }

                    if (!results.ContainsKey(k))
                    {
                        results.Add(k, TypeConversionTest(sb.ToString(), ValType));
                    }
                }
            }
           
            return results;
        }

        /// <summary>
        /// Returns whether Val fits the field type. Blank input fails every type except ppString.
        /// Integers and floats pass when their first number-like piece parses, so "12 mm" counts as
        /// an integer. ppDate passes any non-blank value without parsing it, ppURL needs a
        /// well-formed absolute URI, and ppDuration passes when the project parses it without
        /// throwing. ppEnum and unknown types throw.
        /// </summary>
        private static bool TypeConversionTest(string Val, ppUDTFieldType ValType)
        {
            if (string.IsNullOrWhiteSpace(Val) && ValType != ppUDTFieldType.ppString)
            {
               return false;
            }

            switch (ValType)
            {

                // bool.TryParse accepts only "True" or "False" in any letter case, with optional
                // surrounding white space; "1" and "yes" fail.
                case ppUDTFieldType.ppBoolean:
                    bool bTest;
                    return bool.TryParse(Val, out bTest);


                case ppUDTFieldType.ppInteger:
                    int iTest;
                    return GetFirstInteger(Val, out iTest);


                case ppUDTFieldType.ppFloat:
                    float iTest2;
                    return GetFirstFloat(Val, out iTest2);


                case ppUDTFieldType.ppString:
                case ppUDTFieldType.ppDate:
                    return true;
     

                case ppUDTFieldType.ppURL:
                    return Uri.IsWellFormedUriString(Val, UriKind.Absolute);
                
      
                case ppUDTFieldType.ppEnum:
                    throw new NotImplementedException("TypeConversionTest-Enum types no supported");
             

                case ppUDTFieldType.ppDuration:
                    try
                    {
                        Shared.tpPrj.DurationFromString(Val);
                        return true;
                    }
                    catch (Exception)
                    {

                        return false;
                    }

                default:
                    throw new NotImplementedException("TypeConversionTest-unknown type");
     
            }
         

        }

        /// <summary>
        /// Finds the first run of digits in Val and parses it: "Level 03B" splits into "", "03", ""
        /// and yields 3. Result stays -1 when Val holds no digits. A digit run too long for int,
        /// such as ten nines, makes TryParse fail and the method return false.
        /// </summary>
        private static bool GetFirstInteger(string Val, out int Result)
        {
            Result = -1;
            string[] tokens;
            tokens = Regex.Split(Val, RegexInteger);

            if (tokens.Length == 0) return false;

            for (int i = 0; i < tokens.Length; i++)
            {
                // An empty first piece comes from a separator at the start of Val. Only the first
                // non-empty piece is tried, and its parse result is final even if a later piece
                // would parse.
                if (tokens[i] != string.Empty)
                {
                    return int.TryParse(tokens[i], out Result);
                }
            }
            return false;
        }

        /// <summary>
        /// Splits Val with the culture-built RegexDecimal and parses the first non-empty piece with
        /// float.TryParse under the current culture; later pieces are never tried. Result is -1
        /// when no piece is non-empty, and TryParse's failure value of 0 when that piece does not
        /// parse.
        /// </summary>
        private static bool GetFirstFloat(string Val, out float Result)
        {
            Result = -1;
            string [] tokens  = Regex.Split(Val, RegexDecimal);

            if (tokens.Length == 0) return false;

            for (int i = 0; i < tokens.Length; i++)
            {
                if (tokens[i] != string.Empty)
                {
                    return float.TryParse(tokens[i], out Result);
                }
            }
            return false;
        }

        /// <summary>
        /// Counts each value of PropSelItem over the given GUIDs of one model, with one property
        /// lookup per GUID and all blank values merged under the empty key. It sizes and steps the
        /// shared progress bar but leaves completing it to the caller; BuildMaxCasePreview calls it
        /// once per level.
        /// </summary>
        private static Dictionary<string, int> GetDistinctEntriesForProperty(string PropSelItem,
                                                                             string[] AllModelGuids, 
                                                                             Teamplan.IFCModel mdl)
        {
            Shared.LG.SetProgressBarSetSize(AllModelGuids);

            Dictionary<string, int> results = new Dictionary<string, int>();
            int outValue = 0;
            StringBuilder sb = new StringBuilder(50);


            foreach (string ms in AllModelGuids)
            {
                Shared.LG.IncrementProgressBar();

                sb.Clear();
                // find the property value for the property name and the guid
                sb.Append(mdl.GetProductPropertyValue(PropSelItem,ms));
                if (string.IsNullOrWhiteSpace(sb.ToString()))
                {
                    // group all the records without a value together
                    sb.Clear();
                }


                // add it to the list

                if (results.ContainsKey(sb.ToString()))
                {
                    outValue = results[sb.ToString()] + 1;
                    results[sb.ToString()] = outValue;
                }
                else
                {
                    results.Add(sb.ToString(), 1);
                }
            }
            return results;
        }

        /// <summary>
        /// Returns the top-level project search named RootName, creating it when none exists, so
        /// repeated builds reuse one root. DoEvents first lets the form process pending messages
        /// and repaint. Any exception is logged and gives null.
        /// </summary>
        internal static Teamplan.IFCProductSearch AssertRootFilter(string RootName, Teamplan.Project Prj)
        {
            try
            {
                // clear messages so the UI refreshes


                System.Windows.Forms.Application.DoEvents();

                // Names are compared exactly, and the first match wins.
                if (Prj.IFCProductSearchs != null)
                {
                    foreach (IFCProductSearch ifcs in Prj.IFCProductSearchs)
                    {
                        if (ifcs.Name == RootName)
                        {
                            return ifcs;
                        }
                    }
                }
                return Prj.IFCProductSearchs.Add(RootName);
            }
            catch (System.Exception exc)
            {
                LogInternal("Error in procedure AssertRootFilter", exc.Message, MessageType.eError);
                return null;
            }
        }

        /// <summary>
        /// Deletes every sub-search of RootSearch so that a rebuild starts from an empty root. The
        /// loop reads Item(Count) down to Item(1), so deleting an item never shifts the ones still
        /// waiting; with 3 children it deletes items 3, 2, then 1. An error is logged and ends the
        /// loop.
        /// </summary>
        internal static void RemoveSearchChildren(Teamplan.IFCProductSearch RootSearch, Teamplan.Project Prj)
        {
            try
            {
                // cache so collection doesn't change
                IFCProductSearchs Coll = RootSearch.SubSearches;
                for (int i = RootSearch.SubSearches.Count; i > 0; i--)
                {
                    IFCProductSearch ifcps = Coll.Item(i);

                    Prj.DeleteObject(ifcps.ID);
                }
            }
            catch (System.Exception exc)
            {
                LogInternal("Error in procedure RemoveSearchChildren", exc.Message, MessageType.eError);
            }
        }

        /// <summary>
        /// Adds one equals criterion for each level from 0 to Level, pairing FilterProperty[i] with
        /// FilterValue[i], and all of them must match. It is called for leaf searches only, with
        /// Level as the last level index, so a leaf matches products whose every hierarchy value
        /// equals its key: "L1\tWall\t" gives Storey = L1 and Type = Wall.
        /// </summary>
        private static void SetSearchCriteria(IFCProductSearch Current, string[] FilterValue, List<string> FilterProperty, int Level)
        {
            // add a set of criteria to match all values based on the key
            for (int i = 0; i <= Level; i++)
            {
                Current.AddMatchAllCriteria(FilterProperty[i], ppMatchCondition.ppMatchEquals, FilterValue[i]);
            }
        }

        /// <summary>
        /// Builds the nested search tree under RootSearch from the grouping keys. Each key is
        /// walked level by level, and the tab-ended prefix so far names a search that is created
        /// once and reused by every later key sharing it. Only the deepest search of a key gets
        /// criteria; the ones above only hold children. Returns the prefix-to-search map that
        /// PopulateProject reads, or null on abort or error after abandoning any open transaction.
        /// </summary>
        internal static Dictionary<string, Teamplan.IFCProductSearch> PopulateSearchTree(Dictionary<string, List<string>> UniqueValues, 
                                                                                         Teamplan.IFCProductSearch RootSearch, 
                                                                                         List<string> HierarchyLevels,
                                                                                         Teamplan.Project Prj)
        {
            LogInternal(Langs.GT("MSG_BuildingSearches", "Building searches"), "",  MessageType.eInformation);
            StringBuilder tempKey = new StringBuilder();
            try
            {
                Teamplan.IFCProductSearch ips = null;
                Dictionary<string, Teamplan.IFCProductSearch> Searches = new Dictionary<string, Teamplan.IFCProductSearch>();

                // cycle throght the keys 
                foreach (string key in UniqueValues.Keys)
                {
                    if (Shared.Abort)
                    {
                        if (Prj.TransactionInProgress()) { Prj.AbandonTransaction(); }
                        return null;
                    }


                    string[] levels = key.Split('\t');
                    tempKey.Clear();
                    ips = RootSearch;
                    for (int i = 0; i < levels.Length - 1; i++)
                    {
                        // The prefix key keeps the tab after each value, as the preview tree
                        // does, so "A"+"BC" and "AB"+"C" stay apart. PopulateProject builds its
                        // lookup keys the same way, so both must change together.
                        tempKey.Append(levels[i] + "\t");
                        // Keys "L1\tWall\t" and "L1\tDoor\t" create L1 once with Wall and Door
                        // beneath it, and the map then holds "L1\t", "L1\tWall\t" and
                        // "L1\tDoor\t".
                        if (!Searches.ContainsKey(tempKey.ToString()))
                        {
                            // The search is named by the bare value, while the prefix key keeps it
                            // unique, so Wall searches under two different storeys are separate
                            // objects.
                            ips = ips.SubSearches.Add(levels[i]);
                            // add criteria to be met
                            if (i == levels.Length - 2)
                            {
                                SetSearchCriteria(ips,levels,HierarchyLevels, i);
                            }
                            Searches.Add(tempKey.ToString(), ips);
                        }
                        else
                        {
                            ips = Searches[tempKey.ToString()];
                        }
                    }
                }
                return Searches;
            }
            catch (System.Exception exc)
            {
                if (Prj.TransactionInProgress()) { Prj.AbandonTransaction(); }
                LogInternal("Error in procedure PopulateSearchTree", exc.Message, MessageType.eError);
                return null;
            }
        }

        /// <summary>
        /// Returns the project object with ID 37, which PopulateProject uses as the ExpandedTask
        /// under which all new bars are added.
        /// </summary>
        internal static ExpandedTask GetRootObject(Teamplan.Project Prj)
        {
            return Prj.ObjectFromID(37);
        }

        /// <summary>
        /// Creates the schedule from the grouping keys in the order OrderedKeys gives. For each key
        /// it walks the levels: every level above the last becomes a summary bar, created once per
        /// prefix and then reused, and the last level becomes a task. Each bar or task is linked to
        /// the search with the same prefix key, so Searches must come from PopulateSearchTree over
        /// the same keys. Leaf tasks then get code entries and UDF values from the key's GUIDs.
        /// </summary>
        internal static void PopulateProject(string SubstituteValue,
                                             string OverrideNameForItem,
                                             Dictionary<string, List<string>> UniqueValues,
                                             List<string> HierarchyLevels,
                                             Dictionary<string, Teamplan.IFCProductSearch> Searches,
                                             Teamplan.Project Prj,
                                             Dictionary<string, Teamplan.CodeLibraryEntry> CodeEntries,
                                             List<ScheduleFromIFC.UserControls.UDFPropertMap> PropertyUDFMap, 
                                             List<string> OrderedKeys)
        {
            LogInternal(Langs.GT("MSG_BuildingProject", "Building project"), "", MessageType.eInformation);

            try
            {   
                // progress bar for progress feedback
                Shared.LG.SetProgressBarSetSize(UniqueValues);
                ExpandedTask Root = GetRootObject(Shared.tpPrj);
                StringBuilder tempKey = new StringBuilder();
                // OverrideName is off only when the combo holds the localized NoOverrideName text;
                // any other text is used as a property name.
                bool OverrideName = true;
                if (OverrideNameForItem == Langs.GT("NoOverrideName"))
                {
                    OverrideName = false;
                }
                ExpandedTask Current = null;
                Task NewTask = null;
                Dictionary<string, ExpandedTask> CurrentLevels = new Dictionary<string, Teamplan.ExpandedTask>();
                // OrderedKeys fixes the order in which bars are added, so the children of a
                // summary appear in the order their keys first occur in that list.
                foreach (string key in OrderedKeys)
                {
                    Shared.LG.IncrementProgressBar();

                    string[] levels = key.Split('\t');

                    tempKey.Clear();
                    Current = Root;

                    // levels.Length - 1 as we don't need to iterate the level above the tasks
                    for (int j = 0; j < levels.Length - 1; j++)

                    {
                        // Abort is checked at every level of every key, and the open transaction
                        // is abandoned so nothing of the partial build remains.
                        if (Shared.Abort)
                        {
                            if (Prj.TransactionInProgress()) { Prj.AbandonTransaction(); }
                            return;
                        }

                        tempKey.Append(levels[j] + "\t");
                        if (!CurrentLevels.ContainsKey(tempKey.ToString()))
                        {
                            // we are at the task level
                            if (j == levels.Length - 2)
                            {
                                // The task takes the first non-blank value of the override
                                // property among the group's GUIDs, or SubstituteValue when all
                                // are blank; GUIDs giving "" then "W-1" name the task W-1.
                                if (OverrideName)
                                {
                                    string nm = "";
                                    foreach (string guid in UniqueValues[key])
                                    {
                                        nm = Shared.ModelFromGuid[guid].GetProductPropertyValue(OverrideNameForItem, guid);
                                        if (!string.IsNullOrWhiteSpace(nm)) break;
                                    }
                                    if (string.IsNullOrWhiteSpace(nm)) nm = SubstituteValue;
                                    NewTask = AddChildTask(Current, nm);
                                    NewTask.IFCProductSet = Searches[tempKey.ToString()];
                                }
                                else
                                {
                                    NewTask = AddChildTask(Current, levels[j]);
                                    NewTask.IFCProductSet = Searches[tempKey.ToString()];
                                }
                                // Leaf tasks are not added to CurrentLevels; every key is
                                // distinct, so each leaf prefix occurs only once.
                                ApplyCodesToTask(UniqueValues, CodeEntries, NewTask, key);
                                ApplyUDFSToObject(UniqueValues[key], PropertyUDFMap, NewTask);
                            }
                            else
                            {
                                // Summary bars are cached under their prefix so that later keys
                                // sharing it attach below the same bar.
                                Current = AddChildSummary(Current, levels[j]);
                                Current.IFCProductSet = Searches[tempKey.ToString()];
                                CurrentLevels.Add(tempKey.ToString(), Current);
                            }
                        }
                        else
                        {
                            Current = CurrentLevels[tempKey.ToString()];
                        }
                    }
                }
            }
            catch (System.Exception exc)
            {
                // An error abandons the transaction here; BuildProject then finds no transaction
                // in progress and so commits nothing.
                LogInternal("Error in procedure PopulateProject", exc.Message, MessageType.eError);
                if (Prj.TransactionInProgress()) { Prj.AbandonTransaction(); }
                
            }
        }

        /// <summary>
        /// Writes each mapped property onto the task through an aggregator: the entry's DataType
        /// picks a string, bool, integer, float or URL handler, and each handler reads the property
        /// for every GUID of the group. Entries with no target object type are skipped, DataTypes
        /// without a case write nothing, and a null map does nothing. Returns true in every case,
        /// dropping the handlers' results.
        /// </summary>
        private static bool ApplyUDFSToObject(List<string> Guids, List<ScheduleFromIFC.UserControls.UDFPropertMap> PropertyUDFMap, Teamplan.Task nTask)
        {
            if (PropertyUDFMap == null) return true;
            // go through each UDF map entry
            foreach (ScheduleFromIFC.UserControls.UDFPropertMap MapEntry in PropertyUDFMap)
            {
                if (MapEntry.UDFObjectType == ScheduleFromIFC.UserControls.UDFPropertMap.UDFObjType.None) continue;
                switch (MapEntry.DataType)
                {

                    case ScheduleFromIFC.UserControls.UDFPropertMap.UDFDataType.StringFirstNonBlank:
                        ApplyUDFSStringFirstNonBlank(MapEntry,Guids,nTask);
                        break;

                    case ScheduleFromIFC.UserControls.UDFPropertMap.UDFDataType.BoolModal:
                    case ScheduleFromIFC.UserControls.UDFPropertMap.UDFDataType.BoolAnyTrue:
                    case ScheduleFromIFC.UserControls.UDFPropertMap.UDFDataType.BoolAnyFalse:
                        ApplyUDFSAnyBool(MapEntry, Guids, nTask);
                        break;

                    case ScheduleFromIFC.UserControls.UDFPropertMap.UDFDataType.IntegerFirstNonZero:
                    case ScheduleFromIFC.UserControls.UDFPropertMap.UDFDataType.IntegerMean:
                    case ScheduleFromIFC.UserControls.UDFPropertMap.UDFDataType.IntegerModal:
                    case ScheduleFromIFC.UserControls.UDFPropertMap.UDFDataType.IntegerMedian:
                    case ScheduleFromIFC.UserControls.UDFPropertMap.UDFDataType.IntegerTotal:
                        ApplyUDFSAnyInteger(MapEntry, Guids, nTask);
                        break;

                    case ScheduleFromIFC.UserControls.UDFPropertMap.UDFDataType.FloatFirstNonZero:
                    case ScheduleFromIFC.UserControls.UDFPropertMap.UDFDataType.FloatMedian:
                    case ScheduleFromIFC.UserControls.UDFPropertMap.UDFDataType.FloatTotal:
                        ApplyUDFSAnyFloat(MapEntry, Guids, nTask);
                        break;

                    case ScheduleFromIFC.UserControls.UDFPropertMap.UDFDataType.URL:
                        ApplyUDFSAnyURL(MapEntry, Guids, nTask);
                        break;
                }
            }
            return true;
        }
        /// <summary>
        /// Writes the first non-blank value in the group's GUID order. Returns false without
        /// writing when every value is blank.
        /// </summary>
        private static bool ApplyUDFSStringFirstNonBlank(ScheduleFromIFC.UserControls.UDFPropertMap Map, List<string> Guids, Teamplan.Task nTask)
        {
            foreach (string guid in Guids)
            {
                string tStr = null;
                tStr = Shared.ModelFromGuid[guid].GetProductPropertyValue(Map.PropertyName, guid);
                if (! string.IsNullOrWhiteSpace(tStr))
                {
                    return ApplyUDFToObj(Map, nTask, tStr);
                }
            }
            return false;
        }

        /// <summary>
        /// Reads each GUID's value as a bool, skipping blank and unparsable text. BoolModal counts
        /// both answers over the whole group, BoolAnyTrue stops at the first true and BoolAnyFalse
        /// at the first false. The result is false only when false outnumbers true, so a tie writes
        /// true; true, false, false writes false. When nothing was counted, as in AnyTrue with no
        /// true value, nothing is written and false is returned.
        /// </summary>
        private static bool ApplyUDFSAnyBool(ScheduleFromIFC.UserControls.UDFPropertMap Map, List<string> Guids, Teamplan.Task nTask)
        {
            int tCnt = 0;
            int fCnt = 0;
            bool Exit = false;
            bool Result;
            foreach (string guid in Guids)
            {
                string tStr = Shared.ModelFromGuid[guid].GetProductPropertyValue(Map.PropertyName, guid);
                bool tBool;
                if (!string.IsNullOrWhiteSpace(tStr) && bool.TryParse(tStr,out tBool))
                {

                    // depending on the bool based selection type, different processing is required
                    switch (Map.DataType)
                    {
                        case ScheduleFromIFC.UserControls.UDFPropertMap.UDFDataType.BoolModal:
                            if (tBool)
                            {
                                tCnt++;
                            }
                            else
                            {
                                fCnt++;
                            }
                            break;

                        case ScheduleFromIFC.UserControls.UDFPropertMap.UDFDataType.BoolAnyTrue:
                            if (tBool)
                            {
                                tCnt++;
                                Exit = true;
                            }
                            break;

                        case ScheduleFromIFC.UserControls.UDFPropertMap.UDFDataType.BoolAnyFalse:
                            if (!tBool)
                            {
                                fCnt++;
                                Exit = true;
                            }
                            break;
                    }
                    if (Exit) break;
                }
            }
            if (tCnt == 0 && fCnt == 0) return false;

            Result = true;
            if (fCnt > tCnt)
            {
                Result = false;
            }
            return ApplyUDFToObj(Map, nTask, Result);
        }

        /// <summary>
        /// Collects the first integer of each GUID's value, leaving out blanks, unparsable text and
        /// zeros; IntegerFirstNonZero stops at the first hit. The chosen aggregate is written, and
        /// 0 is written when no value qualified. Values "4 no.", "0" and "6" give [4, 6]: mean 5,
        /// median 6, total 10.
        /// </summary>
        private static bool ApplyUDFSAnyInteger(ScheduleFromIFC.UserControls.UDFPropertMap Map, List<string> Guids, Teamplan.Task nTask)
        {
            List<int> tInt = new List<int>();
            int Val;
            foreach (string guid in Guids)
            {
                string tStr = Shared.ModelFromGuid[guid].GetProductPropertyValue(Map.PropertyName, guid);
                int tVal;
                if (!string.IsNullOrWhiteSpace(tStr) && GetFirstInteger(tStr, out tVal) && tVal != 0)
                {
                    tInt.Add(tVal);
                    if (Map.DataType == ScheduleFromIFC.UserControls.UDFPropertMap.UDFDataType.IntegerFirstNonZero)
                    {
                        break;
                    }
                }
            }
            Val = 0;
            if (tInt.Count > 0)
            {
                switch (Map.DataType)
                {
                    case ScheduleFromIFC.UserControls.UDFPropertMap.UDFDataType.IntegerFirstNonZero:
                        Val = tInt[0];
                        break;
                    case ScheduleFromIFC.UserControls.UDFPropertMap.UDFDataType.IntegerMean:
                        Val = FindMeanInteger(tInt);
                        break;
                    case ScheduleFromIFC.UserControls.UDFPropertMap.UDFDataType.IntegerModal:
                        Val = FindModalInteger(tInt);
                        break;
                    case ScheduleFromIFC.UserControls.UDFPropertMap.UDFDataType.IntegerMedian:
                        Val = FindMedianInteger(tInt);
                        break;
                    case ScheduleFromIFC.UserControls.UDFPropertMap.UDFDataType.IntegerTotal:
                        Val = FindTotalInteger(tInt);
                        break;
                }
            }
            return ApplyUDFToObj(Map, nTask, Val);
        }

        /// <summary>
        /// Float counterpart of ApplyUDFSAnyInteger: the non-blank, non-zero first numbers are
        /// gathered and reduced to the first value, the median or the total, and 0 is written when
        /// none qualify.
        /// </summary>
        private static bool ApplyUDFSAnyFloat(ScheduleFromIFC.UserControls.UDFPropertMap Map, List<string> Guids, Teamplan.Task nTask)
        {
            List<float> tFlt = new List<float>();
            float Val;
            foreach (string guid in Guids)
            {
                string tStr = Shared.ModelFromGuid[guid].GetProductPropertyValue(Map.PropertyName, guid);
                float tVal;
                if (!string.IsNullOrWhiteSpace(tStr) && GetFirstFloat(tStr, out tVal) && tVal != 0)
                {
                    tFlt.Add(tVal);
                    if (Map.DataType == ScheduleFromIFC.UserControls.UDFPropertMap.UDFDataType.IntegerFirstNonZero)
                    {
                        break;
                    }
                }
            }

            Val = 0;
            if (tFlt.Count > 0)
            {
                switch (Map.DataType)
                {
                    case ScheduleFromIFC.UserControls.UDFPropertMap.UDFDataType.FloatFirstNonZero:
                        Val = tFlt[0];
                        break;
                    case ScheduleFromIFC.UserControls.UDFPropertMap.UDFDataType.FloatMedian:
                        Val = FindMedianfloat(tFlt);
                        break;
                    case ScheduleFromIFC.UserControls.UDFPropertMap.UDFDataType.FloatTotal:
                        Val = FindTotalFloat(tFlt);
                        break;
                }
            }
            return ApplyUDFToObj(Map, nTask, Val);
        }

        /// <summary>
        /// Writes the first value that is a well-formed absolute URI, passing over relative paths
        /// and plain text. Returns false with nothing written when no value qualifies.
        /// </summary>
        private static bool ApplyUDFSAnyURL(ScheduleFromIFC.UserControls.UDFPropertMap Map, List<string> Guids, Teamplan.Task nTask)
        {
            foreach (string guid in Guids)
            {
                string tStr = Shared.ModelFromGuid[guid].GetProductPropertyValue(Map.PropertyName, guid);
                if (!string.IsNullOrWhiteSpace(tStr) && Uri.IsWellFormedUriString(tStr,UriKind.Absolute))
                {
                    return ApplyUDFToObj(Map, nTask, tStr);
                }
            }
            return false;
        }

        /// <summary>
        /// Writes Result to the UDF named FinalName, either on the task's bar or on the task
        /// itself, depending on the map's object type. FinalName is set by AssertUDFs, which
        /// BuildProject runs first. Any other object type returns false without writing.
        /// </summary>
        private static bool ApplyUDFToObj(ScheduleFromIFC.UserControls.UDFPropertMap Map,Teamplan.Task nTask, object Result)
        {
            if (Map.UDFObjectType == ScheduleFromIFC.UserControls.UDFPropertMap.UDFObjType.Bar)
            {
                nTask.Bar.SetUDF(Map.FinalName, Result);
                return true;
            }
            if (Map.UDFObjectType == ScheduleFromIFC.UserControls.UDFPropertMap.UDFObjType.Activity)
            {
                nTask.SetUDF(Map.FinalName, Result);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Sorts the caller's list in place and returns the element at Count/2, which is the upper
        /// of the two middle values for an even count: [1, 2, 5, 9] gives 5. An empty list throws;
        /// the caller only passes lists with at least one value.
        /// </summary>
        private static int FindMedianInteger(List<int> Values)
        {
            Values.Sort();
            return Values[Values.Count / 2];
        }
        /// <summary>
        /// Tallies each value in m_counter and returns the one with the highest count. Only a
        /// strictly higher count replaces the leader, so in a tie such as [3, 5, 5, 3] the value
        /// the dictionary enumerates first wins. An empty list returns 0.
        /// </summary>
        private static int FindModalInteger(List<int> Values)
        {
            m_counter.Clear();
            foreach (int val in Values)
            {
                if (m_counter.ContainsKey(val))
                {
                    m_counter[val]++;
                }
                else
                {
                    m_counter.Add(val, 1);
                }
            }
            int max = 0;
            int maxVal = 0;
            int tVal = 0;
            foreach (int val in m_counter.Keys)
            {
                tVal = m_counter[val];
                if (tVal > max)
                {
                    max = tVal;
                    maxVal = val;
                }
            }
            return maxVal;
        }
        /// <summary>
        /// Adds the values in int. Under C#'s default unchecked arithmetic a total beyond
        /// int.MaxValue wraps to a negative number.
        /// </summary>
        private static int FindTotalInteger(List<int> Values)
        {
            int t = 0;
            foreach (int val in Values)
            {
                t += val;
            }
            return t;
        }
        /// <summary>
        /// Integer division truncates toward zero: [3, 4, 6] sums to 13 and gives 4, while [-3, -4]
        /// gives -3. An empty list returns 0 instead of dividing by zero.
        /// </summary>
        private static int FindMeanInteger(List<int> Values)
        {
            int t = 0;
            foreach (int val in Values)
            {
                t += val;
            }
            if (Values.Count == 0) return t;
            return t / Values.Count;
        }
        /// <summary>
        /// Same as FindMedianInteger: the caller's list is sorted in place, the upper middle is
        /// returned, and an empty list throws.
        /// </summary>
        private static float FindMedianfloat(List<float> Values)
        {
            Values.Sort();
            return Values[Values.Count / 2];
        }
        /// <summary>
        /// Same tally as FindModalInteger, kept in m_counterFloat. Keys are exact float values, so
        /// 2.5 and 2.50001 are counted apart.
        /// </summary>
        private static float FindModalfloat(List<float> Values)
        {
            m_counterFloat.Clear();
            foreach (float val in Values)
            {
                if (m_counterFloat.ContainsKey(val))
                {
                    m_counterFloat[val]++;
                }
                else
                {
                    m_counterFloat.Add(val, 1);
                }
            }
            float max = 0;
            float maxVal = 0;
            float tVal = 0;
            foreach (float val in m_counterFloat.Keys)
            {
                tVal = m_counterFloat[val];
                if (tVal > max)
                {
                    max = tVal;
                    maxVal = val;
                }
            }
            return maxVal;
        }
        /// <summary>
        /// Adds in float, which holds about seven significant digits, so small values added to a
        /// large total can be lost.
        /// </summary>
        private static float FindTotalFloat(List<float> Values)
        {
            float t = 0;
            foreach (float val in Values)
            {
                t += val;
            }
            return t;
        }

        /// <summary>
        /// For each code property, finds the distinct non-blank values across the task's GUIDs and
        /// assigns the code entry keyed "property-value". This key form matches the one
        /// AssertLibrariesandEntries and BuildCodeEntryQR build from library name and entry name,
        /// since each library is named after its property. A value with no entry is skipped without
        /// logging. Property Fire Rating with values 60, 60 and 90 assigns Fire Rating-60 and Fire
        /// Rating-90 once each.
        /// </summary>
        private static void ApplyCodesToTask(Dictionary<string, List<string>> UniqueValues, Dictionary<string, Teamplan.CodeLibraryEntry> CodeEntries, Teamplan.Task nTask, string str)
        {
            // get the list of guids from the key
            

            try
            {
                List<string> tList = UniqueValues[str];
                System.Collections.Generic.HashSet<string> Adds = new HashSet<string>();
                // go through each code property from the UI
                foreach (string codeProp in Shared.CodeProperties)
                {
                    // Adds is reset for each property and keeps a value shared by several GUIDs
                    // from being assigned twice.
                    Adds.Clear();
                    // go through each guid in the set for the tas
                    foreach (string str2 in tList)
                    {
                        // get the property value for the current guid
                        string codeName = Shared.ModelFromGuid[str2].GetProductPropertyValue(codeProp, str2);
                        // find the codelibray entry for it and apply it to the task
                        if (! string.IsNullOrWhiteSpace(codeName))
                        {
                            codeName = codeProp + "-" + codeName;
                            if (!Adds.Contains(codeName))
                            {
                                Adds.Add(codeName);
                                if (CodeEntries.ContainsKey(codeName))
                                {
                                    nTask.AssignCode(CodeEntries[codeName], true);
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception ecx )
            {
                LogInternal("Error in procedure ApplyCodesToTask", ecx.Message, MessageType.eError);
            }
        }

        /// <summary>
        /// Adds a new bar under Parent named Name, holding one summary task that starts today, and
        /// returns that task so deeper levels can hang their bars from it.
        /// </summary>
        private static ExpandedTask AddChildSummary(Teamplan.ExpandedTask Parent, string Name)
        {
            // Copying the way teamplan does this..
            Bar newBar = Parent.ChildBars.Add();
            newBar.Name = Name;
            ExpandedTask newTask = newBar.Tasks.AddSummaryTask(DateTime.Today);
            newTask.Name = Name;
            return newTask;
        }

        /// <summary>
        /// Adds a new bar under Parent holding one task that runs from today to five days later and
        /// is shown on the timeline; Name goes on both the bar and the task.
        /// </summary>
        private static Task AddChildTask(Teamplan.ExpandedTask Parent, string Name)
        {
            Bar newBar = Parent.ChildBars.Add();
            newBar.Name = Name;
            Task newTask = newBar.Tasks.AddTask(DateTime.Today, DateTime.Today.AddDays(5));
            newTask.Name = Name;
            newTask.DisplayInTimeline = true;
            return newTask;
        }

        /// <summary>
        /// Runs the whole build in a fixed order: create missing UDFs, ensure code libraries and
        /// entries, find or create the root search and clear its children, group the products,
        /// build the searches, settle the key order, then create the bars and tasks. The UDF step
        /// comes first because it can save, close and reopen the project and replace Shared.tpPrj,
        /// so every later step reads the project from Shared. Exceptions that escape the steps are
        /// logged by the catch.
        /// </summary>
        internal static void BuildProject()
        {
            try
            {
                // All the changes go into one transaction (a new one once AssertUDFs has reopened
                // the project). Every abort path below abandons it, so a cancelled run leaves the
                // project unchanged, and only a full run reaches EndTransaction.
                Shared.tpPrj.StartTransaction("Build IFC Project");
                if (! AssertUDFs(Shared.PropertyUDFMap, Shared.tpPrj))
                {
                    LogInternal(Langs.GT("NoCreateUDFS", "Failed to create one or more User Defined Fields"), Langs.GT("ExportAbandoned"), MessageType.eSeriousError);
                    if (Shared.tpPrj.TransactionInProgress()) { Shared.tpPrj.AbandonTransaction(); }

                    return;
                }
                // A project that AssertUDFs reopened has no transaction yet; the rest goes into a new one.
                if (!Shared.tpPrj.TransactionInProgress()) { Shared.tpPrj.StartTransaction("Build IFC Project"); }

                // An empty code property list makes AssertLibrariesandEntries return an empty map,
                // so no codes are assigned.
                if (Shared.CodeProperties == null) Shared.CodeProperties = new List<string>();
                Dictionary<string, Teamplan.CodeLibraryEntry> CodeEntries = AssertLibrariesandEntries(Shared.tpPrj, Shared.CodeProperties);
                // null: the libraries failed and the transaction was abandoned, so the build stops.
                if (CodeEntries == null || Shared.Abort)
                {
                    if (Shared.tpPrj.TransactionInProgress()) { Shared.tpPrj.AbandonTransaction(); }
                    return;
                }

                Teamplan.IFCProductSearch RootSearch = AssertRootFilter(Langs.GT("SEARCH_ROOT_Schedule"), Shared.tpPrj);
                // Clearing the root's children before regrouping makes each build replace the
                // previous search tree instead of adding to it.
                RemoveSearchChildren(RootSearch, Shared.tpPrj);
                // The grouping also refills Shared.ModelFromGuid, which PopulateProject,
                // ApplyCodesToTask and the UDF handlers read to find each GUID's model.
                Shared.UniqueValueCombinations = BuildPropertyMatrix(Shared.HierarchyLevels, Shared.DefaultNameText);

                if (Shared.Abort)
                {
                    if (Shared.tpPrj.TransactionInProgress()) {
                        Shared.tpPrj.AbandonTransaction(); 
                    }
                    return;
                }

                Dictionary<string, Teamplan.IFCProductSearch> Searches = PopulateSearchTree(Shared.UniqueValueCombinations, RootSearch, Shared.HierarchyLevels, Shared.tpPrj);
                
                // PopulateSearchTree returns null on abort or error and has already abandoned the
                // transaction in that case.
                if (Searches == null)
                {
                    if (Shared.tpPrj.TransactionInProgress()) 
                    {
                        Shared.tpPrj.AbandonTransaction(); 
                    }
                    return;
                }

                if (Shared.Abort)
                {
                    if (Shared.tpPrj.TransactionInProgress()) 
                    { 
                        Shared.tpPrj.AbandonTransaction(); 
                    }
                    return;
                }

                // if the key list from preview hasn't been built or isn't the same as the uniquevalue combinations count ... then rebuild it
                if (Shared.UniqueValueCombinationKeysSorted == null || 
                    Shared.UniqueValueCombinationKeysSorted.Count != Shared.UniqueValueCombinations.Count)
                {
                    // Only the counts are compared, so a key list of the same length is kept as it
                    // is, including any order set during preview; the sort applies only when the
                    // list is rebuilt.
                    Shared.UniqueValueCombinationKeysSorted = DictionaryToKeyList(Shared.UniqueValueCombinations);
                    Sort_AlphaNumeric SAN = new Sort_AlphaNumeric();
                    Shared.UniqueValueCombinationKeysSorted.Sort(SAN);
                }
                
                PopulateProject(Shared.DefaultNameText,
                                Shared.NameOverrideProperty,
                                Shared.UniqueValueCombinations,
                                Shared.HierarchyLevels,
                                Searches,
                                Shared.tpPrj,
                                CodeEntries,
                                Shared.PropertyUDFMap,
                                Shared.UniqueValueCombinationKeysSorted);
                if (Shared.Abort)
                {
                    if (Shared.tpPrj.TransactionInProgress())
                    {
                        Shared.tpPrj.AbandonTransaction();
                    }
                    return;
                }

                // After an error inside PopulateProject the transaction has already been
                // abandoned, so this test skips EndTransaction and nothing is committed.
                if (Shared.tpPrj.TransactionInProgress()) { Shared.tpPrj.EndTransaction(); }
               
            }
            catch (System.Exception exc)
            {
                LogInternal("Error in procedure BuildProject", exc.Message, MessageType.eError);
            }
        }




        /// <summary>
        /// Ensures a code library for each name, plus an entry in it for every value of the
        /// same-named property across the selected models, and returns the entries keyed
        /// "library-value". Existing entries are read with one TQL query over the library IDs and
        /// reused; only missing values get new entries, each with a random appearance. An error
        /// abandons the transaction and returns null, which BuildProject treats as a stop.
        /// </summary>
        private static Dictionary <string,Teamplan.CodeLibraryEntry> AssertLibrariesandEntries(Teamplan.Project Prj, List<string> LibraryNames)
        {
            Dictionary<string, Teamplan.CodeLibraryEntry> results = new Dictionary<string, Teamplan.CodeLibraryEntry>();

            if (LibraryNames.Count == 0) return results;

            try
            {
                Dictionary<string, Teamplan.CodeLibrary> cl = new Dictionary<string, Teamplan.CodeLibrary>();
                foreach (string libName in LibraryNames)
                {
                    Teamplan.CodeLibrary lls = AssertCodelibraryByName(Prj, libName);
                    // A library that can neither be found nor made ends the method with the map
                    // still empty, so the build goes on without codes.
                    if (lls == null) return results;
                    cl.Add(lls.Name, lls);
                }

                StringBuilder sb = new StringBuilder();
                // Builds the IN list for the query: IDs 12 and 40 give "(12,40," and the trailing
                // comma is then replaced to give "(12,40)".
                sb.Append("(");
                foreach (string str in cl.Keys)
                {
                    sb.Append(cl[str].ID.ToString());
                    sb.Append(",");
                }
                if (sb.ToString().Length > 2)
                {
                    sb.Replace(',', ')', sb.Length - 1, 1);
                }
                else
                {
                    // With no library IDs the text would be just "(", so a closing ")" makes it
                    // "()".
                    sb.Append(")");
                }

                results = BuildCodeEntryQR(Prj, sb.ToString());
                foreach (string libraryName in LibraryNames)
                {
                    foreach (Teamplan.IFCModel mdl in Shared.SelectedModels)
                    {
                        string query = libraryName;
                        var t = mdl.GetAllPropertyValues(ref query);
                        // Every value the model returns is checked, repeats included; the key test
                        // gives each value at most one new entry.
                        foreach (string str in t)
                        {
                            string key = libraryName + "-" + str;
                            if (!results.ContainsKey(key))
                            {
                                // cl is looked up by the name from LibraryNames, which relies on
                                // the library's Name equalling the requested name.
                                Teamplan.CodeLibraryEntry cle = cl[libraryName].Entries.Add();
                                cle.Name = str;
                                SetRandomAppearance(cle);
                                results.Add(key, cle);
                            }
                        }
                    }
                }

            }
            catch (System.Exception exc)
            {
                LogInternal("Error in procedure AssertLibrariesandEntries", exc.Message, MessageType.eError);
                if (Prj.TransactionInProgress()) { Prj.AbandonTransaction(); }
                results = null;
            }
            return results;
        }




        /// <summary>
        /// Looks up a code library by exact name with a TQL query run on the server, doubling each
        /// single quote so a name such as Door's stays one string literal. Returns the first match,
        /// or adds a new library with that name; errors are logged and give null.
        /// </summary>
        private static Teamplan.CodeLibrary AssertCodelibraryByName(Teamplan.Project Prj, string Name)
        {
            try
            {
                string q = "Select id from CodeLibrary where name = '" + Name.Replace("'", "''") + "'";

                dynamic objarr = Prj.ExecuteTQL(q, ppTqlQueryOption.ppNoExpansion, ppExecLocale.ppExecuteOnServer);

                if (objarr.Length > 0)
                {
                    
                    Teamplan.CodeLibrary cl = Prj.ObjectFromID(objarr[0]);
                    return cl;
                }

                Teamplan.CodeLibrary clnew = Prj.CodeLibrarys.Add();
                clnew.Name = Name;
                return clnew;


            }
            catch (Exception exc)
            {
                LogInternal("Error in procedure AssertCodelibraryByName", exc.Message, MessageType.eError);
                return null;
            }
        }

        /// <summary>
        /// Runs a TQL query for every entry of the libraries in Conditions, a parenthesised ID
        /// list, and maps "LibraryName-Name" to the entry object. Each row is an object array
        /// holding library name, entry name and ID in that order, and the first row for a key wins.
        /// On error the entries read so far are returned after logging.
        /// </summary>
        internal static Dictionary<string, Teamplan.CodeLibraryEntry> BuildCodeEntryQR(Teamplan.Project Prj, string Conditions)
        {
            Dictionary<string, Teamplan.CodeLibraryEntry> results = new Dictionary<string, Teamplan.CodeLibraryEntry>();
            try
            {
                results.Clear();
                string q = "Select Libraryname,Name,ID  from CodelibraryEntry where Codelibrary in " + Conditions;
                dynamic objarr = null;

                objarr = Prj.ExecuteTQL(q, ppTqlQueryOption.ppNoExpansion, ppExecLocale.ppExecuteOnServer);
                foreach (dynamic row in objarr)
                {
                    object[] ro = row;


                    string key = string.Format("{0}-{1}", ro[0], ro[1]);

                    if (!results.ContainsKey(key))
                    {
                        results.Add(key, Prj.ObjectFromID((int)ro[2]));
                    }
                }
                return results;
            }
            catch (Exception exc)
            {
                LogInternal("Error in procedure BuildCodeEntryQR", exc.Message, MessageType.eError);
               
            }


            return results;
        }
        private static void SetRandomAppearance(Teamplan.CodeLibraryEntry NewCLE)
        {
            //ppPattern 1-38
            Random r = new Random(DateTime.Now.Millisecond);
            //1-72 
            NewCLE.Appearance.ForegroundFillColour = (ppColour)r.Next(1, 72);
            // Random.Next excludes its upper bound, so foreground colours fall in 1-71, background
            // colours in 0-71 and patterns in 1-37.
            NewCLE.Appearance.BackgroundFillColour = (ppColour)r.Next(0, 72);
            NewCLE.Appearance.Pattern = (ppPattern)r.Next(1, 38);

        }

        /// <summary>
        /// ListOfUDFs returns a flat array of name and type-code pairs, read two at a time with the
        /// name at i and the code at i+1. ["Cost", 8, "Zone", 9] gives Cost as ppFloat and Zone as
        /// ppString.
        /// </summary>
        internal static List<UDFDef> ListAvilableUDFSforType(Teamplan.Project Prj, ppObjectType OType)
        {
            List<UDFDef> tList = new List<UDFDef>();

            dynamic udfs = Prj.ListOfUDFs(OType);

            for (int i = 0; i <= udfs.GetUpperBound(0); i += 2)
            {
                UDFDef udf = new UDFDef();

                udf.Name = udfs[i];
                udf.udftype = UDFToUDTType (udfs[i + 1]);
                udf.ppType = OType;
                tList.Add(udf);
            }
            return tList;
        }

        /// <summary>
        /// Maps the UDF type codes from ListOfUDFs to field types; any code not listed is treated
        /// as a string.
        /// </summary>
        static private ppUDTFieldType UDFToUDTType (int val)
        {
            switch(val)
            {
                case 0:
                    return ppUDTFieldType.ppBoolean;
                case 6:
                    return ppUDTFieldType.ppInteger;
                case 8:
                    return ppUDTFieldType.ppFloat;
                case 9:
                    return ppUDTFieldType.ppString;
                case 13:
                    return ppUDTFieldType.ppDate;
                case 15:
                    return ppUDTFieldType.ppDuration;
                case 24:
                    return ppUDTFieldType.ppURL;

                default:
                    return ppUDTFieldType.ppString;
            }
 
        }
        /// <summary>
        /// Scans the same name and code pairs, comparing only the names at even indexes by exact,
        /// case-sensitive match.
        /// </summary>
        private static bool UDFExists(Teamplan.Project Proj, string udfname, Teamplan.ppObjectType TOT)
        {
            dynamic udfs = Proj.ListOfUDFs(TOT);
            for (int i = 0; i <= udfs.GetUpperBound(0); i += 2)
            {
                if (udfs[i] == udfname)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sets each map entry's FinalName and creates any UDF that does not exist yet: Bar entries
        /// on bars, Activity entries on tasks and milestones. Before any change it records the
        /// active model, the selected models, the current view and the tree selection. If AssertUDF
        /// dismounted the project, it mounts it again, restores the view and selection, then saves,
        /// closes and reopens the project, placing the new project in Shared.tpPrj and rebuilding
        /// Shared.SelectedModels by ID. Returns false when names clash or any UDF could not be
        /// made.
        /// </summary>
        private static bool AssertUDFs(List<ScheduleFromIFC.UserControls.UDFPropertMap> UDFMap, Teamplan.Project Prj)
        {
            if (UDFMap == null) return true;

            // check names
            if ( ContainsDuplicateUDFNames (UDFMap)) return false;


            // find out what model we have selected before we do anything (as we may need to unmount it
            // to edit the udfs.
            int SelModel = Shared.tpAPP.ActiveModel.ID;
            HashSet<int> tIds = new HashSet<int>();



            // make list of currently selected objects
            foreach (Teamplan.IFCModel each in Shared.SelectedModels)
            {
                tIds.Add ( each.ID);
            }

            int CurrView = Prj.CurrentView.Definition.ID;
            Teamplan.BarChartView BCV =  Prj.CurrentView as Teamplan.BarChartView;
            if (BCV == null) return false; // shouldn't happen, but typed value so must test for cast
            Teamplan.ProjectTree ptree = BCV.ProjectTree();
            int[] selection = ptree.GetProjectTreeSelection();


            bool MountedEditing = true;

            bool CleanComplete = true;

            try
            {
                // now go through our UDFMap to see what we need to create
                foreach (ScheduleFromIFC.UserControls.UDFPropertMap UDFMapEntry in UDFMap)
                {
                    // Picking the localized AddNew item means a new UDF named after the property;
                    // otherwise the chosen UDF name is used. ContainsDuplicateUDFNames resolves
                    // names by the same rule.
                    if (UDFMapEntry.UDFName == Langs.GT("UDFNAME_AddNew"))
                    {
                        UDFMapEntry.FinalName = UDFMapEntry.PropertyName;
                    }
                    else
                    {
                        UDFMapEntry.FinalName = UDFMapEntry.UDFName;
                    }


                    ppUDTFieldType tType = ScheduleFromIFC.UserControls.UDFPropertMap.FieldTypeForUDFDataType(UDFMapEntry.DataType);
                    // if we are updating a bar or a task and the UDF doesn't exist
                    if (UDFMapEntry.UDFObjectType == ScheduleFromIFC.UserControls.UDFPropertMap.UDFObjType.Bar)
                    {
                        // A failed UDF is recorded but the loop continues, so every failure is
                        // logged in one pass.
                        if (! AssertUDF(Prj, ppObjectType.ppBar, tType, UDFMapEntry.FinalName, ref MountedEditing)) CleanComplete = false;
                    }
                    else
                        if (UDFMapEntry.UDFObjectType == ScheduleFromIFC.UserControls.UDFPropertMap.UDFObjType.Activity)
                        {
                            // Activity entries need the UDF on both task and milestone objects,
                            // and whichever of the two is missing is created.
                            if (! AssertUDF(Prj, ppObjectType.ppTask, tType, UDFMapEntry.FinalName, ref MountedEditing)) CleanComplete = false;
                            if (! AssertUDF(Prj, ppObjectType.ppMilestone, tType, UDFMapEntry.FinalName, ref MountedEditing)) CleanComplete = false;
                        }
                }
            }
             // prevents the project being left in limbo when it blows up inside the above
            catch (Exception ex)
            {
                LogInternal("Error in procedure AssertUDFs", ex.Message, MessageType.eError);
                CleanComplete = false;
            }

            // so if we dismounted the project for UDF construction, we need to remouint it
            if ( !MountedEditing )
            {
                // MountedEditing is false only after AssertUDF dismounted the project, so this
                // restore runs only when at least one UDF was missing.
                Prj.Mount();
                // reopen the view that was current before dismounting
                BCV = Prj.ObjectFromID(CurrView).Open(37);
                BCV = Prj.CurrentView as Teamplan.BarChartView;
                if (BCV == null) return CleanComplete; // shouldn't happen, but typed value so must test for cast

                // need to reset the tree selection, otherwise you crash on next run with a IFCProductSearch missing error
                BCV.ProjectTree().SetProjectTreeSelection(selection);

                //need to save, close & reopen the project.
                string FileName = Prj.FileName;
                // The save writes the new UDFs to the file, and the project is reopened from the
                // same FileName; the old Prj reference is not used after Close.
                Prj.Save();
                System.Windows.Forms.Application.DoEvents();
                Prj.Close(Type.Missing, Type.Missing);
                System.Windows.Forms.Application.DoEvents();
                Teamplan.Project Prj2 = Shared.tpAPP.Projects.Open(FileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                Shared.tpPrj = Prj2;

                System.Windows.Forms.Application.DoEvents();
                Shared.SelectedModels.Clear();
                // The models of the reopened project whose IDs were selected before go back into
                // SelectedModels and are given Select().
                foreach (Teamplan.IFCModel mdl in Shared.tpPrj.AllIFCModels)
                {
                    // Models are matched by ID, which relies on IDs staying the same across the
                    // save and reopen.
                    if (tIds.Contains(mdl.ID))
                    {
                        mdl.Select();
                        Shared.SelectedModels.Add(mdl);
                    }
                }

                // reselect the group it was on
                foreach (Teamplan.IFCGroupModel grp in Shared.tpPrj.AllIFCGroupModels)
                {
                    // SelModel is the ID of the model that was active. Only a group model with
                    // that ID is reselected here; a plain IFC model comes back only through the
                    // loop above.
                    if (grp.ID == SelModel)
                    {
                        grp.Select();
                        break;
                    }
                }
            }
            return CleanComplete;
        }


        /// <summary>
        /// Resolves each entry's name the way AssertUDFs will and reports whether any two coincide.
        /// It does not stop at the first clash, so each duplicate is logged; two entries that both
        /// pick AddNew for property Area log Area once and return true.
        /// </summary>
        private static bool ContainsDuplicateUDFNames(List<ScheduleFromIFC.UserControls.UDFPropertMap> UDFMap)
        {
            HashSet<string> hs = new HashSet<string>();
            bool Dups = false;
            foreach (ScheduleFromIFC.UserControls.UDFPropertMap map in UDFMap)
            {
                string Name = map.UDFName;
                if (Name == Langs.GT("UDFNAME_AddNew"))
                {
                    Name = map.PropertyName;

                }
                if (hs.Contains(Name))
                {
                    LogInternal(Langs.GT("DuplicateUDFName", "Duplicate assignment to UDF Name"), Name, MessageType.eSeriousError);
                    Dups = true;
                }
                else
                {
                    hs.Add(Name);
                }
            }
            return Dups;
        }

        /// <summary>
        /// Creates the UDF when it is missing. The Mounted flag is shared by reference across all
        /// calls from AssertUDFs, so only the first missing UDF dismounts the project and later
        /// ones find it already dismounted. An existing UDF returns true.
        /// </summary>
        private static bool AssertUDF(Teamplan.Project Prj, ppObjectType ObjType, ppUDTFieldType DataType,string Name,ref bool Mounted)
        {
            bool Success = true;
            if (!UDFExists(Prj, Name, ObjType))
            {
                if (Mounted)
                {
                    Prj.Dismount();
                    Mounted = false;
                }
                Success = CreateUDF(Prj, Name, DataType, ObjType);
                if (!Success)
                {
                    LogInternal(Langs.GT("NoCreateUDF", "Failed to create  UDF"), Name, MessageType.eError);               
                }
                
            }
            return Success;
        }

        /// <summary>
        /// Adds one UDF of the given type to the given object type and logs the change. Only local
        /// projects are allowed; any other project gets an error log and false. String and URL
        /// fields get length 255. ppEnum and any unlisted type return false without logging, and
        /// exceptions from the project are logged and return false.
        /// </summary>
        private static bool CreateUDF(Teamplan.Project Proj, string UDFName, ppUDTFieldType udftype, ppObjectType udfObjectType)
        {
            if (!Proj.IsLocalProject)
            {
                LogInternal(Langs.GT("NoCreateUDFEnterprise"), "", MessageType.eError);
                return false;
            }

            try
            {
                switch (udftype)
                {

                    case ppUDTFieldType.ppBoolean:
                        Proj.AddBoolUDF(udfObjectType, UDFName);
                        LogInternal(Langs.GT("UDFAddBool", "Added boolean UDF"), UDFName, MessageType.eChange);
                        break;
                    case ppUDTFieldType.ppDate:
                        Proj.AddDateUDF(udfObjectType, UDFName);
                        LogInternal(Langs.GT("UDFAddDate", "Added date UDF"), UDFName, MessageType.eChange);
                        break;
                    case ppUDTFieldType.ppFloat:
                        Proj.AddFloatingUDF(udfObjectType, UDFName);
                        LogInternal(Langs.GT("UDFAddFloat", "Added float UDF"), UDFName, MessageType.eChange);
                        break;
                    case ppUDTFieldType.ppInteger:
                        Proj.AddIntegerUDF(udfObjectType, UDFName);
                        LogInternal(Langs.GT("UDFAddInt", "Added integer UDF"), UDFName, MessageType.eChange);
                        break;
                    case ppUDTFieldType.ppString:
                        Proj.AddStringUDF(udfObjectType, UDFName, 255);
                        LogInternal(Langs.GT("UDFAddString", "Added string UDF"), UDFName, MessageType.eChange);
                        break;
                    case ppUDTFieldType.ppDuration:
                        Proj.AddDurationUDF(udfObjectType, UDFName);
                        LogInternal(Langs.GT("UDFAddDuration", "Added duration UDF"), UDFName, MessageType.eChange);
                        break;
                    case ppUDTFieldType.ppURL:
                        Proj.AddUrlUDF(udfObjectType, UDFName, 255);
                        LogInternal(Langs.GT("UDFAddURL", "Added URL UDF"), UDFName, MessageType.eChange);
                        break;
                    default:
                        return false;
                }
            }
            catch (System.Exception exc)
            {
                LogInternal("Error in procedure CreateUDF", exc.Message, MessageType.eError);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Rebuilds the preview tree under a node named after the project, adding keys in the
        /// dictionary's own order; the overload below takes an explicit key order. Both share
        /// AddTreeNode and a fresh node map, so a prefix appears once however many keys share it.
        /// </summary>
        internal static void PopulatePreviewTree(string SubstituteValue, 
                                                 string OverrideNameForItem, 
                                                 TreeView TRV, 
                                                 Dictionary<string, List<string>> UniqueValues)
        {
            LogInternal(Langs.GT("MSG_BuildingPreview", "Building preview tree"), "",  MessageType.eInformation);
            StringBuilder tempKey = new StringBuilder();
            bool OverrideName = true;
            if (OverrideNameForItem == Langs.GT("NoOverrideName"))
            {
                OverrideName = false;
            }
            TRV.Nodes.Clear();
            TreeNode TheRoot = TRV.Nodes.Add(Shared.tpPrj.Name);
            TreeNode Current = null;
            Dictionary<string, TreeNode> Nodes = new Dictionary<string, TreeNode>();
            foreach (string key in UniqueValues.Keys)

            {
                // Current is passed as null; AddTreeNode resets its own copy to the root for each
                // key, so nothing carries over between calls.
                AddTreeNode(Current, SubstituteValue, OverrideNameForItem, UniqueValues, tempKey, OverrideName, TheRoot, Nodes, key);
            }
        }
        /// <summary>
        /// Same as the overload above, but it walks UniqueValueKeysSorted, so sibling order follows
        /// that list.
        /// </summary>
        internal static void PopulatePreviewTree(string SubstituteValue,
                                                 string OverrideNameForItem,
                                                 TreeView TRV,
                                                 Dictionary<string, List<string>> UniqueValues,
                                                 List <string> UniqueValueKeysSorted)
        {
            LogInternal(Langs.GT("MSG_BuildingPreview", "Building preview tree"), "",  MessageType.eInformation);
            StringBuilder tempKey = new StringBuilder();
            bool OverrideName = true;
            if (OverrideNameForItem == Langs.GT("NoOverrideName"))
            {
                OverrideName = false;
            }
            TRV.Nodes.Clear();
            TreeNode TheRoot = TRV.Nodes.Add(Shared.tpPrj.Name);
            TreeNode Current = null;
            Dictionary<string, TreeNode> Nodes = new Dictionary<string, TreeNode>();
            foreach (string key in UniqueValueKeysSorted)

            {
                AddTreeNode(Current, SubstituteValue, OverrideNameForItem, UniqueValues, tempKey, OverrideName, TheRoot, Nodes, key);
            }
        }

        /// <summary>
        /// Adds one key's path to the tree, reusing the nodes of prefixes already seen. Inner nodes
        /// show the bare value and are stored in Nodes under their tab-ended prefix. The leaf shows
        /// the task name and the GUID count, e.g. "Wall X 12", and is not stored, since each key is
        /// distinct. Every node's Name is its prefix key, and the leaf name follows the same
        /// override rule as PopulateProject.
        /// </summary>
        private static void AddTreeNode(TreeNode Current, string SubstituteValue, string OverrideNameForItem, Dictionary<string, List<string>> UniqueValues, StringBuilder sb, bool OverrideName, TreeNode Root, Dictionary<string, TreeNode> Nodes, string str)
        {
            string[] levels = str.Split('\t');
            sb.Clear();
            Current = Root;
            for (int i = 0; i < levels.Length - 1; i++)
            {
                // Like the search keys, the node key keeps the tab after each value. This keeps
                // values such as "A"+"BC" and "AB"+"C" apart.
                sb.Append(levels[i] + '\t');
                if (!Nodes.ContainsKey(sb.ToString()))
                {
                    if (i == levels.Length - 2)
                    {
                        if (OverrideName)
                        {
                            string nm = "";
                            foreach (string guid in UniqueValues[str])
                            {
                                nm = Shared.ModelFromGuid[guid].GetProductPropertyValue(OverrideNameForItem, guid);
                                if (!string.IsNullOrWhiteSpace(nm)) break;
                            }
                            if (string.IsNullOrWhiteSpace(nm)) nm = SubstituteValue;
                            Current.Nodes.Add(sb.ToString(), nm + " X " + UniqueValues[str].Count.ToString());
                        }
                        else
                        {
                            Current.Nodes.Add(sb.ToString(), levels[i] + " X " + UniqueValues[str].Count.ToString());
                        }
                    }
                    else
                    {
                        Current = Current.Nodes.Add(sb.ToString(), levels[i]);
                        Nodes.Add(sb.ToString(), Current);
                    }
                }
                else
                {
                    Current = Nodes[sb.ToString()];
                }
            }
        }

        /// <summary>
        /// Copies the keys in the dictionary's enumeration order; BuildProject sorts the result
        /// afterwards.
        /// </summary>
        internal static List<string> DictionaryToKeyList(Dictionary<string, List<string>> UniqueValueCombinations)
        {
            List<string> tValues = new List<string>();

            foreach(string key in UniqueValueCombinations.Keys)
            {
                tValues.Add(key);
            }

            return tValues;
        }



        /// <summary>
        /// Moves every key starting with above to sit just before the first remaining key starting
        /// with below, keeping their relative order; when no key starts with below they go to the
        /// end. [A1, A2, B1, C1] with above "C" and below "B" becomes [A1, A2, C1, B1].
        /// </summary>
        internal static void MoveItems(string above, string below, List<string> keys)
        {
            List<string> toMove = new List<string>();


            // i holds the shrinking count and j steps back after each removal, so the key that
            // slides into slot j is not skipped.
            for (int i = keys.Count, j = 0; j < i; j++)
            {
                if (keys[j].StartsWith(above))
                {
                    toMove.Add(keys[j]);
                    keys.RemoveAt(j);
                    j--;
                    i--;
                }
            }
            // The target is found after the removal, so its position refers to the shortened list.
            // Matching is a plain culture-sensitive StartsWith, so above "L1" also matches "L10".
            int a = 0;
            for (a = 0; a < keys.Count; a++)
            {
                if (keys[a].StartsWith(below)) break;                
            }
            foreach(string s in toMove)
            {
                keys.Insert(a++, s);
            }
        }

        /// <summary>
        /// Ranges for GetModelList; All has no case of its own there and is served by the default
        /// branch.
        /// </summary>
        internal enum ModelRange
        {
            Group,
            All,
            Models,
            Selected
        }
    }
}
