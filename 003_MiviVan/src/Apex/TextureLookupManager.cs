/*
 * Gives each kind of building element (a class ID plus a predefined subtype) a small integer slot.
 * It keeps a diffuse texture, a normal map, a pattern and two colour tables per slot, and uploads
 * them to the display context. Callers name elements by node, by GUID or by class and subtype
 * strings. Every path turns these into TextureUser keys, and TexUserToNth turns a key into the
 * slot that indexes the mappers and classColours. When the plan view has a unity connection,
 * colour and override changes are sent as packets; otherwise they are written locally. Reset,
 * which the constructor runs, must come first because it creates the mappers, the dictionary and
 * the colour arrays.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using Vector2 = System.Numerics.Vector2;
using Vector4 = System.Numerics.Vector4;
using MiviVan;
using static MiviVan.IfcFileSchema;

namespace Apex
{
    public class TextureLookupManager
    {
        TextureLookup diffuseTextureMapper;
        TextureLookup normalMapsMapper;
        PatternTextureLookup patternsMapper;
        /// <summary>
        /// Indexed as classColours[(int)ColourUse][slot]. Each entry holds RGBA, with every
        /// component between 0 and 1.
        /// </summary>
        Vector4[][] classColours;
        /// <summary>
        /// White at 25% alpha; every slot starts with this, except the FigureDiffuse table.
        /// </summary>
        readonly Vector4 defaultRGBA = new Vector4(1, 1, 1, 0.25f);
        readonly Vector4 blackRGBA = new Vector4(0, 0, 0, 1);
        /// <summary>
        /// Returned by the override and colour getters when the GUID resolves to no suitable
        /// product.
        /// </summary>
        readonly uint whiteMeaningNoOverrideColour = System.Drawing.Color.White.ARGB();

        DDC ddc;
        public const int MaxIfcClasses = 512;
        /// <summary>
        /// RGB sits in the low 24 bits and alpha in the top byte. For example, 0x80FF0000 &gt;&gt;
        /// AlphaShift is 0x80, and 0x80FF0000 &amp; ColourMask is 0xFF0000.
        /// </summary>
        public const uint ColourMask = 0x00FFFFFF;
        public const uint AlphaMask = 0xFF000000;
        public const int AlphaShift = 24;
        /// <summary>
        /// GetNoPattern also returns this value, and the pattern code uses it as the "no pattern"
        /// marker.
        /// </summary>
        public const int MaxPatternsTextures = 42;

        /// <summary>
        /// The slot key. Equality and hashing use both fields, and classID -1 (from a null node) is
        /// stored without a subtype.
        /// </summary>
        public struct TextureUser : IEquatable<TextureUser>, ISerializePacket
        {
            internal int classID;
            internal int subType;

            #region Standard Overrides

            /// <summary>
            /// The argument is unboxed without a type check, so it must be a boxed TextureUser.
            /// </summary>
            public override bool Equals(object obj)
            {
                var other = (TextureUser)obj;
                return classID == other.classID && subType == other.subType;
            }

            public bool Equals(TextureUser other)
            {
                return classID == other.classID && subType == other.subType;
            }

            public TextureUser(IfcStub stub)
            {
                classID = (int)stub.RepresentedClassID;
                subType = stub.PredefinedType;
            }

            /// <summary>
            /// A null node gives (-1,-1). A stub copies its stored class and subtype. Any other
            /// node uses its runtime type's class ID, with subtype 0 unless a predefined-type
            /// property applies.
            /// </summary>
            public TextureUser(Node ifc)
            {
                if ( ifc == null )
                {
                    classID = -1;
                    subType = -1;
                    return;
                }

                if (ifc is IfcStub stub)
                {
                    classID = (int)stub.RepresentedClassID;
                    subType = stub.PredefinedType;
                    return;
                }

                var type = ifc.GetType();
                classID = type.ClassID();
                subType = 0;

                var prop = type.PredefinedTypeProp();
                if (prop != null)
                {
                    // Relies on the predefined-type property carrying an ApexResourceAttribute;
                    // attrs[0] is read without checking.
                    var attrs = prop.GetCustomAttributes(typeof(ApexResourceAttribute), false);
                    var apexResource = (ApexResourceAttribute)attrs[0];

                    // gs.Unknown means no bound. If the root schema of the last IfcFileProducts
                    // ancestor falls outside MinSchema..MaxSchema, the subtype stays 0.
                    if (apexResource.MinSchema != gs.Unknown && apexResource.MinSchema > ifc.Ancestors.OfType<IfcFileProducts>().Last().RootSchema)
                        return;
                    if (apexResource.MaxSchema != gs.Unknown && apexResource.MaxSchema < ifc.Ancestors.OfType<IfcFileProducts>().Last().RootSchema)
                        return;

                    var val = prop.GetValue(ifc, null);
                    // A null value, or a property declared as object, leaves the subtype at 0;
                    // otherwise the enum value is unboxed to int.
                    if (val != null && prop.PropertyType != typeof(object))
                        subType = (int)val; // no longer decoding it...
                }
            }

            public TextureUser(ClassID ifcType, int subType = -1)
            {
                classID = (int)ifcType;
                this.subType = (int)subType;
            }

            /// <summary>
            /// XOR lets different keys collide, such as (5,3) and (3,5), which both hash to 6.
            /// Equals tells them apart.
            /// </summary>
            public override int GetHashCode()
            {
                return classID ^ subType;
            }

            #endregion

            #region Saving And Loading

            /// <summary>
            /// Reads the stream layout Save writes. A class word of uint.MaxValue (classID -1 cast
            /// to uint) has no subtype word after it, so the subtype becomes -1.
            /// </summary>
            public static TextureUser Load(Stream file)
            {
                var cID = DisplayList.ReadUInt32(file);
                var pt = -1;
                if (cID != uint.MaxValue)
                {
                    pt = (int)DisplayList.ReadUInt32(file);
                }
                return new TextureUser((ClassID)(int)cID, pt);
            }

            internal void Save(Stream file)
            {
                DisplayList.WriteUInt32(file, (uint)classID);
                if ( classID != -1 )
                    DisplayList.WriteUInt32(file, (uint)subType);
            }

            #endregion

            /// <summary>
            /// Enum name of the class ID; a value with no enum member, such as -1, prints as its
            /// number.
            /// </summary>
            public string ClassString => ((ClassID)classID).ToString();

            public string PredefinedTypeString
            {
                get
                {
                    // Returns null when the class has no predefined-type property. Otherwise it
                    // returns the enum name for subType, or its number if no member matches. Any
                    // exception gives an empty string.
                    try
                    {
                        var prop = ((ClassID)classID).ApexType().PredefinedTypeProp();
                        if (prop == null)
                            return null;
                        var prop_type = prop.PropertyType.MakeNonNullable();

                        return System.Enum.ToObject(prop_type, subType).ToString();
                    }
                    catch (System.Exception ex)
                    {
                        ex.ToString();
                        return "";
                    }
                }
            }

            /// <summary>
            /// Shortens the class name by cutting at the first '_' or, failing that, dropping a
            /// trailing '4', then strips a leading "Ifc". For example, "IfcDoor4" becomes "Door",
            /// which is then localised. A predefined-type name is localised as "_" plus its
            /// lowercase form and appended in parentheses.
            /// </summary>
            public override string ToString()
            {
                var ptype = PredefinedTypeString;
                var cString = ClassString;

                // Shorten the most common classes
                var bracketPos = cString.IndexOf('_');
                if (bracketPos >= 0)
                {
                    cString = cString.Remove(bracketPos);
                }
                else if (cString.EndsWith("4"))
                {
                    cString = cString.Remove(cString.Length - 1);
                }

                if (cString.StartsWith("Ifc", StringComparison.InvariantCultureIgnoreCase))
                {
                    cString = cString.Remove(0, 3);
                }

                cString = Language.Lookup(cString);

                if (string.IsNullOrEmpty(ptype))
                    return cString;

                ptype = Language.Lookup("_" + ptype.ToLower());
                return cString + " (" + ptype + ")";
            }

            /// <summary>
            /// The packet form always carries both fields, unlike Save, which skips the subtype
            /// when classID is -1.
            /// </summary>
            public void Write(WritePacket wp)
            {
                wp.Write(classID).Write(subType);
            }

            public void Read(ReadPacket rp)
            {
                rp.Read(out classID).Read(out subType);
            }
        }

        Plan.View planView;

        public Plan.View PlanView { get => planView; set => planView = value; }

        /// <summary>
        /// Reads a count, then that many users in stored order. u2n numbers the distinct users of
        /// this file from 0, and userToNth gives their global slots; unseen users get new slots
        /// with cleared textures and default colours. Without merge, the slot counter and
        /// dictionary are emptied first, so the file's users take slots 0, 1, … in order. Example:
        /// with global A→0 and B→1, merging a file [B, C] gives C slot 2 and newToOld = [1, 2].
        /// </summary>
        public bool LoadMaterialMappings(Stream file, bool merge = false)
        {
            int nth = 0;
            var u2n = new Dictionary<TextureUser, int>();
            int nClasses = (int)DisplayList.ReadUInt32(file);
            if (!merge)
            {
                nClassesSoFar = 0;
                userToNth.Clear();
            }
            for (int i = 0; i < nClasses; i++)
            {
                var user = TextureUser.Load(file);
                // A duplicate entry in the file keeps the index of its first occurrence.
                if ( !u2n.ContainsKey(user))
                {
                    var clsNth = nth++;
                    u2n[user] = clsNth;
                }

                if (!userToNth.ContainsKey(user))
                {
                    //actually adding the new mapping now
                    int newClsNth = nClassesSoFar++;
                    userToNth[user] = newClsNth;
                    diffuseTextureMapper.ClearTex(newClsNth);
                    normalMapsMapper.ClearTex(newClsNth);
                    for (ColourUse use = 0; use < ColourUse.Count; use++)
                    {
                        SetDefaultColour(use, newClsNth);
                    }
                }
            }

            {
                int[] newToOld = new int[nth];
                foreach ( var kvp in u2n)
                    newToOld[kvp.Value] = userToNth[kvp.Key];
                // Tells the display context which global slot each of the file's material indices
                // maps to; the uploads then push the reset or changed slots.
                ddc.dc.SetNewToGlobalMaterialLookup(newToOld,nth);
                diffuseTextureMapper.Upload(ddc.dc);
                normalMapsMapper.Upload(ddc.dc);
                UploadColours();
                return true;
            }
        }

        /// <summary>
        /// Writes the slot count, then the users sorted by slot. LoadMaterialMappings rebuilds
        /// slots by position, so slots must run 0..n-1 with no gaps; any gap throws.
        /// </summary>
        public bool SaveMaterialMappings(Stream stream)
        {
            DisplayList.WriteUInt32(stream, (uint)nClassesSoFar);
            int val = 0;
            foreach (var pair in userToNth.OrderBy(pair => pair.Value))
            {
                if( val != pair.Value)
                    throw new Exception("material ordering problem");
                pair.Key.Save(stream);
                val++;
            }
            return true;
        }

        /// <summary>
        /// Resolves the class name in the given schema. A non-empty predefined type is parsed
        /// case-insensitively as the class's predefined-type enum. An empty or null text, or a
        /// class without that property, gives 0. A parse failure is rethrown with the text and enum
        /// name.
        /// </summary>
        internal (ClassID ifcType, int predefinedType) IfcTypeAndPredefinedTypeFromStrings(string ifcClass, string predefinedType, gs schema)
        {
            var type = MiviVan.IfcNode.TypeByName(ifcClass, schema, true, false);

            int classID = type.ClassID();
            int enumIndex = 0;
            if (!string.IsNullOrEmpty(predefinedType))
            {
                var predefinedTypeProperty = type.PredefinedTypeProp();
                if (predefinedTypeProperty != null)
                {
                    var predefinedEnumType = predefinedTypeProperty.PropertyType.MakeNonNullable();
                    try
                    {
                        enumIndex = (int)Enum.Parse(predefinedEnumType, predefinedType, true);
                    }
                    catch (Exception)
                    {
                        throw new Exception("Can't parse '" + predefinedType + "' as type " + predefinedEnumType.Name);
                    }
                }
            }

            return ((ClassID)classID, enumIndex);
        }

        TextureUser ClassToTexUser(string ifcClass, string predefinedType, gs schema)
        {
            var (ifcType, ptype) = IfcTypeAndPredefinedTypeFromStrings(ifcClass, predefinedType, schema);
            return new TextureUser(ifcType, ptype);
        }

        int ClassToNth(string ifcClass, string predefinedType, gs schema)
        {
            var texUser = ClassToTexUser( ifcClass,  predefinedType, schema);
            return TexUserToNth(texUser);
        }

        /// <summary>
        /// Can allocate a new slot when the node's class and subtype have not been seen.
        /// </summary>
        public int NodeToNth(Node ifcNode)
        {
            var texUser = new TextureUser(ifcNode);
            return TexUserToNth(texUser);
        }

        /// <summary>
        /// Global key-to-slot map; slot values are unique and handed out from nClassesSoFar.
        /// </summary>
        Dictionary<TextureUser, int> userToNth;
        /// <summary>
        /// Number of slots handed out so far, and also the next slot index to give out.
        /// </summary>
        int nClassesSoFar = 0;
        /// <summary>
        /// Slots are given out in first-use order and are never freed until Reset. Every lookup of
        /// an unknown user therefore takes one more slot, including lookups from getters, until
        /// all MaxIfcClasses slots are taken.
        /// </summary>
        int TexUserToNth(TextureUser user)
        {
            if (userToNth.TryGetValue(user, out var nth))
            {
                return nth;
            }
            // The colour arrays are MaxIfcClasses long; once every slot is taken, further users
            // share the last slot and are not recorded, so the index stays inside classColours.
            if (nClassesSoFar >= MaxIfcClasses)
                return MaxIfcClasses - 1;
            nth = nClassesSoFar++;
            userToNth[user] = nth;
            diffuseTextureMapper.ClearTex(nth);
            normalMapsMapper.ClearTex(nth);
            for (ColourUse use = 0; use < ColourUse.Count; use++)
            {
                SetDefaultColour(use, nth);
            }
            ddc.dc.ConsoleWriteLine("New nth: "+nth.ToString());
            return nth;
        }

        public Node TextureContext { get; set; }

        /// <summary>
        /// Sets the slot that newly created meshes are tagged with. With no context, 511 is used,
        /// which equals MaxIfcClasses - 1, the slot TexUserToNth shares once all slots are taken.
        /// </summary>
        public void ApplyTextureContext()
        {
            if( TextureContext == null)
            {
                ddc.dc.MeshCreationIfcIndex = 511;
                return;
            }
            
            var nth = (uint)NodeToNth(TextureContext);
            ddc.dc.MeshCreationIfcIndex = nth;
        }

        /// <summary>
        /// Any type not listed falls back to the diffuse mapper; the pattern mapper is returned
        /// through its TextureLookup base.
        /// </summary>
        TextureLookup TextureTypeToMapper(TextureType type)
        {
            switch ( type)
            {
                case TextureType.Diffuse:
                case TextureType.DiffuseSkyBox:
                default:
                    return diffuseTextureMapper;

                case TextureType.NormalMap:
                    return normalMapsMapper;

                case TextureType.Pattern:
                    return patternsMapper;
            }
        }

        /// <summary>
        /// Both accessors go through NodeToNth, so even reading a file name can take a new slot.
        /// </summary>
        public string GetTextureFileName(Node ifcNode, TextureType type)
        {
            var nth = NodeToNth(ifcNode);
            var mapper = TextureTypeToMapper(type);
            return mapper.GetTextureFileName(nth);
        }

        public void SetTextureFileName(Node ifcNode, string fileName, TextureType type)
        {
            var nth = NodeToNth(ifcNode);
            var mapper = TextureTypeToMapper(type);
            mapper.SetTextureFileName(nth, fileName);
        }

        /// <summary>
        /// Links the file to every slot matching the class and subtype strings, and uploads only if
        /// at least one slot matched.
        /// </summary>
        public void SetTexture(string ifcType, string ifcPredefinedType, string fileName, TextureType type, in Vector2 repeat)
        {
            var mapper = TextureTypeToMapper(type);
            bool foundOne = false;
            foreach (var nth in MatchingNths(ifcType, ifcPredefinedType))
            {
                mapper.LinkTexture(nth, fileName, repeat, false);
                foundOne = true;
            }
            if (foundOne)
                mapper.Upload(ddc.dc);
        }

        public void SetProductTypePattern(string ifcType, string ifcPredefinedType, int iPattern, bool resetOverrides, bool apply)
        {
            // The sorted set collects each matching slot once and enumerates MatchingNths a single
            // time.
            var nths = new SortedSet<int>(MatchingNths(ifcType, ifcPredefinedType));

            foreach (var nth in nths)
                patternsMapper.LinkPattern(nth, iPattern, false);

            if (resetOverrides && nths.Any())
            {
                var noPattern = (int)GetNoPattern();
                // Every product in the plan whose slot is among the matched ones gets the
                // no-pattern override. NodeToNth runs on every product here and can take slots for
                // them. The cast assumes each resolved product is an IfcStub.
                foreach (var meshy in PlanView.GetAllProducts(node => nths.Contains(NodeToNth(node))).GuidsToMeshyProducts(PlanView))
                    ((IfcStub)meshy).PatternOverride = noPattern;
            }

            if (apply)
                patternsMapper.Upload(ddc.dc);

        }

        /// <summary>
        /// Returns the pattern of the first matching slot in set order, or the no-pattern value
        /// when nothing matches.
        /// </summary>
        public int GetProductTypePattern(string ifcType, string ifcPredefinedType)
        {
            foreach (var nth in MatchingNths(ifcType, ifcPredefinedType))
            {
                return patternsMapper.GetPatternForNth(nth);
            }

            return (int)GetNoPattern();
        }

        public void SetProductTypeColour(string ifcType, string ifcPredefinedType, uint colour, bool resetOverrides, ColourUse purpose, bool apply)
        {
            // Forwards as a colour change (alpha false) with the given purpose.
            SetMaterialRGBOrAlpha(purpose, ifcType, ifcPredefinedType, colour, resetOverrides, false);
        }

        /// <summary>
        /// Only the first matching slot is read, and its alpha is masked off. With no match, the
        /// result is white RGB.
        /// </summary>
        public uint GetProductTypeColour(string ifcType, string ifcPredefinedType, ColourUse purpose)
        {
            var matches = MatchingNths(ifcType, ifcPredefinedType);
            foreach( var nth in matches)
            {
                return GetMaterialARGB(purpose, nth) & ColourMask;
            }

            return System.Drawing.Color.White.ARGB() & ColourMask;
        }

        /// <summary>
        /// Returns an empty set when there is no plan or no class name. Without a predefined type,
        /// each schema whose class has a predefined-type property contributes the actual (class,
        /// subtype) users of matching products in the plan. Schemas without that property
        /// contribute the bare class with subtype 0. With a predefined type, each schema in the
        /// plan's combined quick loads contributes one user.
        /// </summary>
        HashSet<TextureUser> MatchingTexUsers(string ifcType, string ifcPredefinedType)
        {
            var texUsers = new HashSet<TextureUser>();

            var plan = PlanView.Plan;
            if (plan == null)
                return texUsers;

            if (string.IsNullOrEmpty(ifcType))
                return texUsers;

            var scs = plan.CombinedQuickLoads.Schemas();

            if ( string.IsNullOrEmpty(ifcPredefinedType) )
            {
                // Empty text and null are resolved the same way, both giving subtype 0.
                ifcPredefinedType = null;

                // no predeftype specified - match all if possible
                bool matchedAllSchemas = false;
                foreach ( var schema in scs)
                {
                    var andPred = IfcNode.TypeByName(ifcType, schema, true, false).PredefinedTypeProp() != null;
                    if (andPred)
                    {
                        GenerateTextureUsersForType(ifcType, texUsers);
                        //we've already added anything we needed
                        matchedAllSchemas = true;
                        continue;

                    }

                    texUsers.Add(ClassToTexUser(ifcType, null, schema));    // just type user
                }

                // If any schema took the product-scan route, the result is returned here and may
                // also hold bare-class users added by other schemas.
                if (matchedAllSchemas)
                    return texUsers;
            }

            // Also reached when no schema had the property; re-adding the same bare-class users is
            // absorbed by the HashSet.
            foreach ( var schema in scs)
            {
                texUsers.Add(ClassToTexUser(ifcType, ifcPredefinedType, schema));
            }
                return texUsers;
        }

        /// <summary>
        /// Lazy: each enumeration reruns the matching and TexUserToNth, which can take new slots.
        /// </summary>
        IEnumerable<int> MatchingNths(string ifcType, string ifcPredefinedType)
        {
            return MatchingTexUsers(ifcType, ifcPredefinedType).Select(tu => TexUserToNth(tu));
        }

        public void SetTexture(in Guid ifcGuid, string fileName, TextureType type, in Vector2 repeat)
        {
            // An unknown GUID changes nothing; otherwise the file name and repeat are set on the
            // product's class slot.
            var product = new[] { ifcGuid }.GuidsToMeshyProducts(PlanView).FirstOrDefault();
            if (product != null)
            {
                var nth = NodeToNth(product);
                var mapper = TextureTypeToMapper(type);
                mapper.SetTextureFileName(nth, fileName);
                mapper.SetTextureRepeat(nth, repeat);
            }
        }


        public Vector2 GetTextureRepeat(Node ifcNode, TextureType type)
        {
            var nth = NodeToNth(ifcNode);
            var mapper = TextureTypeToMapper(type);
            return mapper.GetTextureRepeat(nth);
        }

        public void SetTextureRepeat(Node ifcNode, in Vector2 repeat, TextureType type)
        {
            var nth = NodeToNth(ifcNode);
            var mapper = TextureTypeToMapper(type);
            mapper.SetTextureRepeat(nth, repeat);
        }

        /// <summary>
        /// Blanks the file name on every handed-out slot, then uploads once; normal maps are left
        /// alone, and ClearAllNormalMaps does the reverse.
        /// </summary>
        public void ClearAllTextures()
        {
            for (int i = 0; i < nClassesSoFar; i++)
            {
                diffuseTextureMapper.SetTextureFileName(i, "");
            }
            diffuseTextureMapper.Upload(ddc.dc);
        }

        public void ClearAllNormalMaps()
        {
            for (int i = 0; i < nClassesSoFar; i++)
            {
                normalMapsMapper.SetTextureFileName(i, "");
            }
            normalMapsMapper.Upload(ddc.dc);
        }

        internal int GetMaterialPattern(TextureUser texUser)
        {
            int nth = TexUserToNth(texUser);
            return patternsMapper.GetPatternForNth(nth);
        }

        /// <summary>
        /// The no-pattern marker used by the pattern setters and getters.
        /// </summary>
        public static uint GetNoPattern()
        {
            return MaxPatternsTextures;
        }

        /// <summary>
        /// Pushes the pattern table, then asks the plan view, if any, to repaint.
        /// </summary>
        public void UploadPatterns()
        {
            patternsMapper.Upload(ddc.dc);
            PlanView?.RequestRepaint();
        }

        internal uint GetMaterialARGB(ColourUse use, TextureUser texUser)
        {
            return GetMaterialARGB(use, TexUserToNth(texUser));
        }

        public uint GetMaterialARGB(ColourUse use, Node ifcNode)
        {
            return GetMaterialARGB(use, NodeToNth(ifcNode));
        }

        /// <summary>
        /// An unknown GUID reads as white with no alpha.
        /// </summary>
        public uint GetMaterialRGB(in Guid ifcGuid, ColourUse use)
        {
            Node ifcProduct = new[] { ifcGuid }.GuidsToMeshyProducts(PlanView).FirstOrDefault();
            if (ifcProduct == null)
                return whiteMeaningNoOverrideColour & ColourMask;

            uint colour = GetMaterialARGB(use, ifcProduct);
            return colour & ColourMask;
        }

        /// <summary>
        /// Each float component is multiplied by 255 and truncated. The default alpha of 0.25
        /// therefore reads back as 63, not 64. Components must stay between 0 and 1 for
        /// Color.FromArgb to accept them.
        /// </summary>
        uint GetMaterialARGB(ColourUse use, int nth)
        {
            var uv = classColours[(int)use];
            var argb = Color.FromArgb((int)(uv[nth].X * 255), (int)(uv[nth].Y * 255),(int)(uv[nth].Z * 255)).ARGB((uint)(uv[nth].W * 255));
            return argb;
        }

        /// <summary>
        /// Gives the type of the product the colour; an unknown product changes nothing.
        /// </summary>
        public void SetMaterialRGB(in Guid ifcGuid, uint rgb, ColourUse use)
        {
            Node ifcProduct = new[] { ifcGuid }.GuidsToMeshyProducts(PlanView).FirstOrDefault();
            if (ifcProduct != null)
                SetMaterialRGB(use, NodeToNth(ifcProduct), rgb);
        }

        /// <summary>
        /// Alpha always comes from the GroundDiffuse table; an unknown GUID gives 255.
        /// </summary>
        public byte GetMaterialAlpha(in Guid ifcGuid)
        {
            Node ifcProduct = new[] { ifcGuid }.GuidsToMeshyProducts(PlanView).FirstOrDefault();
            if (ifcProduct == null)
                return 255;
            return (byte)( GetMaterialARGB(ColourUse.GroundDiffuse, ifcProduct) >> AlphaShift);
        }

        /// <summary>
        /// After the slot colour is set, every product whose own TextureUser equals this key gets a
        /// white colour-only override. Matching is by key, not by slot.
        /// </summary>
        internal void SetMaterialRGB(ColourUse use, TextureUser texUser, uint rgb, bool resetOverrideColours, bool apply)
        {
            int nth = TexUserToNth(texUser);
            SetMaterialRGB(use, nth, rgb, apply);

            if (resetOverrideColours)
            {
                var guids = PlanView.GetAllProducts(node => texUser.Equals(new TextureUser(node)));
                uint rgba = Color.White.ARGB();
                SetOverrideRGB(guids, rgba, use);
            }
        }

        /// <summary>
        /// Always uploads; on reset, the matching products get a full white ARGB override,
        /// including alpha.
        /// </summary>
        internal void SetMaterialARGB(ColourUse use, TextureUser texUser, uint argb, bool resetOverrideColours)
        {
            int nth = TexUserToNth(texUser);
            SetMaterialARGB(use, nth, argb, true);
            if (resetOverrideColours)
            {
                Guid[] guids = PlanView.GetAllProducts(node => texUser.Equals(new TextureUser(node)));
                SetOverrideARGB(guids, Color.White.ARGB(), use);
            }
        }

        internal void SetMaterialARGB(ColourUse use, TextureUser texUser, uint argb)
        {
            int nth = TexUserToNth(texUser);
            SetMaterialARGB(use, nth, argb, true);
        }

        public void SetMaterialARGB(ColourUse use, Node ifcNode, uint argb)
        {
            int nth = NodeToNth(ifcNode);
            SetMaterialARGB(use, nth, argb);
        }


        /// <summary>
        /// The top byte becomes alpha. For example, 0x80FF0000 gives W = 128/255 ≈ 0.502, and the
        /// low 24 bits then set RGB with a single upload.
        /// </summary>
        void SetMaterialARGB(ColourUse use, int nth, uint colour, bool upload = true)
        {
            uint a = colour >> AlphaShift;
            classColours[(int)use][nth].W = (float)a / 255;
            SetMaterialRGB(use, nth, colour, upload);
        }

        public void SetMaterialRGBOrAlpha(string ifcType, string ifcPredefinedType, uint colourOrAlpha, bool resetOverrideValues, bool alpha)
        {
            // Same as the overload below, using the GroundDiffuse table.
            SetMaterialRGBOrAlpha(ColourUse.GroundDiffuse, ifcType,ifcPredefinedType, colourOrAlpha, resetOverrideValues, alpha);
        }

        public void SetMaterialRGBOrAlpha(ColourUse use, string ifcType, string ifcPredefinedType, uint colourOrAlpha, bool resetOverrideValues, bool alpha)
        {
            // In alpha mode, the low byte of colourOrAlpha is shifted into the top byte. For
            // example, 0x80 gives rgb = 0x80000000 and alpha 128. In colour mode, ac keeps the low
            // 24 bits. The packet sends rgb | ac, so 0x00FF8040 is sent as 0x40FF8040.
            uint rgb = colourOrAlpha << AlphaShift;
            uint ac = colourOrAlpha & ColourMask;

            var texUsers = MatchingTexUsers(ifcType, ifcPredefinedType);
            // Slots are worked out here even on the unity path, so matching can still take new
            // slots.
            var nths = new SortedSet<int>(texUsers.Select(tu => TexUserToNth(tu)));
            // Overrides are reset before the material change. Alpha mode restores opaque alpha,
            // and colour mode restores white RGB.
            if (resetOverrideValues)
            {
                Guid[] guids = PlanView.GetAllProducts(node => nths.Contains(NodeToNth(node)));
                if (guids.Any())
                {
                    if ( alpha )
                        SetOverrideAlpha(guids, 255);
                    else
                        SetOverrideRGB(guids, System.Drawing.Color.White.ARGB(), use);
                }
            }

            if (PlanView.unity != null)
            {
                if (texUsers.Any())
                {

                    ((WritePacket)new WritePacket(PacketCommand.SetMaterialRGB)
                    .Write(!alpha)
                    .Write(alpha)
                    .Write(texUsers)
                    .Write(rgb | ac))
                    .Deliver(PlanView.unity, out _);
                }
            }
            else
            {
                // Each slot is updated without uploading, then the table is uploaded once if any
                // slot matched.
                foreach (int nth in nths)
                {
                    if (alpha)
                        SetMaterialAlpha(use, nth, (byte)(rgb >> AlphaShift), false);
                    else
                        SetMaterialRGB(use, nth, ac, false);
                }
                if (nths.Any())
                    UploadColours();
            }
        }

        /// <summary>
        /// Sets GroundDiffuse RGB on every handed-out slot and keeps alpha; the top byte of the
        /// colour is ignored.
        /// </summary>
        public void SetMaterialRGBAll(uint colour)
        {
            for (int i = 0; i < nClassesSoFar; i++)
            {
                SetMaterialRGB(ColourUse.GroundDiffuse, i, colour, false);
            }

            UploadColours();
        }

        void SetMaterialAlpha(ColourUse use, int nth, byte alpha, bool upload = true)
        {
            classColours[(int)use][nth].W = alpha / 255f;
            if (upload)
                UploadColours();
        }

        /// <summary>
        /// Only the low 24 bits are used. For example, 0x00FF8040 gives r = 1.0, g = 128/255 ≈
        /// 0.502 and b = 64/255 ≈ 0.251.
        /// </summary>
        void SetMaterialRGB(ColourUse use, int nth, uint colour, bool upload = true)
        {
            uint r = (colour >> 16) & 0xFF;
            uint g = (colour >> 8) & 0xFF;
            uint b = colour & 0xFF;
            var colorns = classColours[(int)use];
            colorns[nth].X = (float)r / 255;
            colorns[nth].Y = (float)g / 255;
            colorns[nth].Z = (float)b / 255;
            if (upload)
                UploadColours();
        }

        /// <summary>
        /// A product that is missing, or is not IIfcColoured, reads as the no-override white.
        /// </summary>
        public uint GetOverrideARGB(in Guid guid, ColourUse use)
        {
            Guid[] guids = { guid };
            var stub = guids.GuidsToMeshyProducts(PlanView).FirstOrDefault() as IIfcColoured;
            if (stub == null)
                return whiteMeaningNoOverrideColour;
            return stub.GetColourAndAlphaOverride(use);
        }

        /// <summary>
        /// A product that is missing, or is not IIfcColoured, reads as white RGB (ColourMask).
        /// </summary>
        public uint GetOverrideRGB(in Guid guid, ColourUse use)
        {
            Guid[] guids = { guid };
            var stub = guids.GuidsToMeshyProducts(PlanView).FirstOrDefault() as IIfcColoured;
            if (stub == null)
                return ColourMask;
            return stub.GetColourOnlyOverride(use);
        }

        /// <summary>
        /// A product that is missing, or is not IIfcColoured, reads as opaque (255).
        /// </summary>
        public byte GetOverrideAlpha(in Guid guid, ColourUse use)
        {
            Guid[] guids = { guid };
            var stub = guids.GuidsToMeshyProducts(PlanView).FirstOrDefault() as IIfcColoured;
            if (stub == null)
                return 255;
            uint colourOrWhite = stub.GetColourAndAlphaOverride(use);
            return (byte)(colourOrWhite >> AlphaShift);
        }

        #region RED PACKET GLOBAL OVERRIDE COLOUR FUNCTIONS
        /// <summary>
        /// Sends nothing if neither flag is set. Otherwise it sends a leading true, the RGB and
        /// alpha flags, the GUIDs and the value, and returns whatever exception Deliver reports.
        /// </summary>
        System.Exception UnitySetOverrideAlphaAndOrRGB(Guid[] guids, uint rgba, bool setAlpha, bool setRGB)
        {
            if (!setAlpha && !setRGB)
                return null;
            ((WritePacket)new WritePacket(PacketCommand.SetOverrideRGB)
                .Write(true).Write(setRGB).Write(setAlpha)
                .Write(guids).Write(rgba))
                .Deliver(PlanView.unity, out var ex);
            return ex;
        }

        /// <summary>
        /// Same layout as the GUID version, but the targets are texture users.
        /// </summary>
        System.Exception UnitySetTexUserOverrideAlphaAndOrRGB(IEnumerable<TextureUser> texUsers, uint rgba, bool setAlpha, bool setRGB)
        {
            if (!setAlpha && !setRGB)
                return null;
            ((WritePacket)new WritePacket(PacketCommand.SetOverrideRGBTexUsers)
                .Write(true).Write(setRGB).Write(setAlpha)
                .Write(texUsers).Write(rgba))
                .Deliver(PlanView.unity, out var ex);
            return ex;
        }

        /// <summary>
        /// A null array is ignored. Locally, only the GroundDiffuse override changes: the top byte
        /// is replaced and the existing RGB is kept. For example, alpha 0x80 on 0xFF112233 gives
        /// 0x80112233.
        /// </summary>
        public void SetOverrideAlpha(Guid[] guids, byte alpha)
        {
            if (guids == null )
                return;
            if (PlanView.unity != null)
            {
                UnitySetOverrideAlphaAndOrRGB(guids, ((uint)alpha) << AlphaShift, true, false);
                return;
            }
            var use = ColourUse.GroundDiffuse;
            foreach (var guid in guids.GuidsToMeshyProducts( PlanView))
            {
                var iic = guid as IfcStub;
                if (iic == null)
                    continue;
                var oldColour = iic.GetColourAndAlphaOverride(use);
                iic.SetColourAndAlphaOverride((((uint)alpha) << AlphaShift) | (oldColour & ColourMask), use);
            }
        }

        /// <summary>
        /// Locally, this replaces only the colour part of each stub's override for the given use,
        /// and skips non-stub products.
        /// </summary>
        public void SetOverrideRGB(Guid[] guids, uint rgb, ColourUse use)
        {
            if (guids == null)
                return;
            if (PlanView.unity != null)
            {
                UnitySetOverrideAlphaAndOrRGB(guids, rgb, false, true);
                return;
            }
            foreach (var guid in guids.GuidsToMeshyProducts( PlanView))
            {
                var iic = guid as IfcStub;
                if (iic == null)
                    continue;
                iic.SetColourOnlyOverride(rgb, use);
            }
        }

        /// <summary>
        /// Targets every meshy product of the given texture users, not a GUID list.
        /// </summary>
        public void SetOverrideRGB(HashSet<TextureUser> textureUsers, uint rgb, ColourUse use)
        {
            if (PlanView.unity != null)
            {
                UnitySetTexUserOverrideAlphaAndOrRGB(textureUsers, rgb, false, true);
                return;
            }
            foreach (var guid in PlanView.GetMeshyProductsOfTextureUsers(textureUsers))
            {
                var iic = guid as IfcStub;
                if (iic == null)
                    continue;
                iic.SetColourOnlyOverride(rgb, use);
            }
        }

        /// <summary>
        /// Replaces colour and alpha together on each stub's override for the given use.
        /// </summary>
        public void SetOverrideARGB(Guid[] guids, uint argb, ColourUse use)
        {
            if (guids == null)
                return;
            if (PlanView.unity != null)
            {
                UnitySetOverrideAlphaAndOrRGB(guids, argb, true, true);
                return;
            }
            foreach (var guid in guids.GuidsToMeshyProducts( PlanView))
            {
                var iic = guid as IfcStub;
                if (iic == null)
                    continue;
                iic.SetColourAndAlphaOverride(argb, use);
            }
        }

        
        #endregion

        /// <summary>
        /// Uploads all MaxIfcClasses entries of both tables, not just the handed-out slots, with
        /// table 1 passed before table 0. It then asks the plan view, if any, to repaint.
        /// </summary>
        public void UploadColours()
        {
            ddc.dc.UploadMaterialColours(classColours[1], classColours[0], classColours[0].Length);
            PlanView?.RequestRepaint();
        }

        void ResetColours()
        {
            // The outer array has two entries, which matches ColourUse.Count only if that value is
            // 2.
            classColours = new Vector4[2][];
            for (ColourUse use = 0; use < ColourUse.Count; use++)
            {
                classColours[(int)use] = new Vector4[MaxIfcClasses];
                for (int i = 0; i < MaxIfcClasses; i++)
                {
                    SetDefaultColour(use, i);
                }
            }
            UploadColours();
        }

        /// <summary>
        /// FigureDiffuse defaults to opaque black; every other use defaults to defaultRGBA.
        /// </summary>
        void SetDefaultColour(ColourUse use, int nth)
        {
            if ( use == ColourUse.FigureDiffuse )
                classColours[(int)use][nth] = blackRGBA;
            else
                classColours[(int)use][nth] = defaultRGBA;
        }

        /// <summary>
        /// Adds only the class and subtype pairs that products of this type in the plan actually
        /// have.
        /// </summary>
        void GenerateTextureUsersForType(string ifcType, HashSet<TextureUser> texUsers)
        {
            foreach( var product in PlanView.IfcProductsOfType(ifcType))
                texUsers.Add(new TextureUser((Node)product));
        }

        /// <summary>
        /// Like the method above, but returns slots, so it can take new ones.
        /// </summary>
        HashSet<int>GenerateNthsForType(string ifcType)
        {
            HashSet<int> nths = new HashSet<int>();
            foreach (var product in PlanView.IfcProductsOfType(ifcType))
            {
                var nth = NodeToNth((Node)product);
                nths.Add(nth);
            }
            return nths;
        }

        /// <summary>
        /// Forgets every slot and rebuilds the three mappers, the dictionary and the colour tables,
        /// then uploads the default colours.
        /// </summary>
        internal void Reset()
        {
            nClassesSoFar = 0;
            diffuseTextureMapper = new TextureLookup(this, ddc, 128, TextureType.Diffuse);
            normalMapsMapper = new TextureLookup(this, ddc, 64, TextureType.NormalMap);
            patternsMapper = new PatternTextureLookup(this, ddc, MaxPatternsTextures, TextureType.Pattern);
            userToNth = new Dictionary<TextureUser, int>();

            ResetColours();
        }

        /// <summary>
        /// ddc and planView are set before Reset, because Reset builds the mappers from ddc and
        /// uploads through ddc.dc and PlanView.
        /// </summary>
        public TextureLookupManager(DDC ddc, Plan.View planView)
        {
            this.ddc = ddc;
            this.planView = planView;
            Reset();
        }
    }
}
