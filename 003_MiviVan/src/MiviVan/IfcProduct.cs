/*
 * Gives IFC 2x3 products their drawing, colouring, statistics and copying behaviour. Render
 * resolves the product's placement into a world transform, and RenderParts then draws the product
 * itself, its representation items and its display children. RenderIt builds the product's mesh on
 * demand through ConstructMesh: BuildGeometry, then ConstructMeshMiddle, then an optional BSP
 * subtraction of voids. PlaceMesh then places that mesh. Representation maps shared by several
 * products keep an untransformed geometry and a mesh in their Reuse slot, so that later users
 * clone or share them instead of rebuilding. Duplicate copies a product through an archive round
 * trip and replaces its shape with a faceted brep rebuilt from a mesh, numbering the new nodes
 * upward from one above the highest ID in the tree.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.ComponentModel;
using System.Linq;
using Apex;
using MiviVan.IFC2x3;
using MiviVan.IFC4;
namespace MiviVan
{
	namespace IFC2x3
	{
		public abstract partial class IfcProduct : IfcObject, IIfcProduct, IIfcColoured, IHasStats
		{
			/// <summary>
			/// Static set shared by every product: Render returns straight away for any product
			/// already in it, and ClearRendered empties it.
			/// </summary>
			static HashSet<IfcNode> renderedAlready = new HashSet<IfcNode>();
			/// <summary>
			/// Set only by SetMesh; while true, RenderIt draws with meshO2W and never calls
			/// ConstructMesh.
			/// </summary>
			internal bool suppressMeshConstruction;
			/// <summary>
			/// Either built lazily by ConstructMesh or JustBuildDot, or handed in through SetMesh;
			/// MeshyNode reports whether it is present.
			/// </summary>
			internal MeshWrapper mesh;
			/// <summary>
			/// Object-to-world transform paired with a mesh given through SetMesh, used by RenderIt
			/// in place of the placement transform.
			/// </summary>
			internal WideMatrix43 meshO2W;
			/// <summary>
			/// Packed ARGB override per ColourUse, with alpha in the top byte; the constructor
			/// fills both entries, and Serialize archives only entry 0.
			/// </summary>
			uint[] colourAndAlphaOverride;

			const int structuredModelBigDisk = 20576;
			const int structuredModelTopDisk = 139967;
			const int structuredModelLinedSlice = 181010;

			const int ranchDome = 903866;
			const int ranchRoundSteps = 908283;
			const int retirementHomeDoor = 558862;
			const int retirementHomeMercedes = 7664767;
			const int retirementHomeDodgeViper = 9558807;
			const int retirementHomePointlesslyDetailedWall = 370319;
			const int statsbyggRoof = 3588652;
			const int statsbyggColumn = 3571037;
			const int statsbyggFloorWithCrack = 3602781;
			const int instituteFrontWallLotsWindows = 98680;
			const int instituteSite = 2915;
			const int instituteColumn = 64716;
			const int instituteTableCuboid = 88255;
			const int bardRoofCSGProblemUnlessFirstSplitDefined= 6501;
			const int _210KingBend = 5729491;
			const int _210KingFlowSegRoof = 5600966;
			const int _210KingCornerFace = 3146642;
			const int _210KingCurve = 5729145;
			const int _210KingNextToCurve = 5604039;
			const int hausDoor = 14211;
			const int hausBathTap = 267177;
			const int hausSlab = 219763;
			const int hausStairs = 27991;
			const int hausFilingCabinet = 192945;
			const int hausBath = 262368;
			const int AlcBbaFailedBSP = 28497;
			const int AlcBbaBitOfFloor = 214268;
			const int AlcBbaMissingBitOfWall = 686999;
			const int AlcBbaAggregatePartOfMissingWall = 688441;
			const int _42RMHokEave = 270841;
			const int _42RMHokSlab = 270479;
			const int _42RMHokClippingBodySlab = 426885;
			const int S10InfiniteBeam = 19021;
			const int beardAntimatterStarfish = 1128358;
			const int beard5PolySplitProblem = 1098531;
			const int beardMess = 1073890;
			const int beardCSGMess = 1232240;
			const int beardTree = 914671;
			const int beardCurve1 = 42839;
			const int beardCurve2 = 42781;
			const int totalGoteneDoorsNotFactoredIn = 162;
			const int instituteStairs = 89062;
			const int instituteWindow = 75697;
			const int rorFlowFittingCalipersProblem = 143515;
			const int Läroverket1Wall = 72512;
			const int BGL_ARP_XX_badCSG = 48913;
			const int BGL_ARP_XX_badWireframe= 3850554;
			const int BGL_ARP_XX_badCSGWhenPruningInternally = 47792;
			const int MoorgateShaftClippingBody = 48764;
			const int cadiqSweptDiskProblem = 5077;
			const int fredKQuantityProblem = 25039;
			const int _3351RevolvedSolid = 122343;
			const int _3351BadPlane = 269411;
			const int _3351BadBeam = 241852;

			const int arboledaParking = 24463;
			const int k20v00PolyTreeProblem = 25039;
			const int spinBKHighPolyDoor = 1467058;
			const int _14107SlowSilhouette = 8969514;
			const int k20v00110SlowSlabSilhouette = 87993;
			const int c134ove_shadedFlatEdge = 0x0000152A;
			const int strowdesBoolean = 128265;
			const int ruislipWallWithVoids = 1339372;
			const int ruislipWedge = 1339444;
			const int ruislipSteppedRoof = 57851;
			const int gesamtGoodChair = 583930;
			const int gartenhausRoofExtra = 9350;
			const int k8MissingWall = 25386;
			const int haus6GPlan = 177940;
			const int pwtContextRoofs = 1240388;
			const int masoniteBeam = 46984;
			const int efhCheeseMissingRectangles = 110867;
			const int efhCheeseGood = 108907;
			const int windowTriangle = 109014;
			static int[] ruislipStepVoids = {
			57989,58014,58050,58086,58122,58158,58194,58230,58256,58286
			};
			static int[] gesamtHangingChairs = {
			583822,583714,583768,
			};
			static int[] crowsNestFloors = {
			39874,32508
			};
			static Guid chmielnaBase = new Guid("6396008e-2bde-45a2-ab3a-51148ef39136");

			/// <summary>
			/// Assigned by GeneratePreCSGTakeOffStats and then updated in place by
			/// GeneratePostCSGTakeOffStats; Stats hands out a ref to this field itself.
			/// </summary>
			protected IfcPreAndPostStats preAndPostStats;

			/// <summary>
			/// Null when the product has no placement child; Render and VoidGeometries then fall
			/// back to the context's root transform.
			/// </summary>
			[ApexResource(320), TypeConverter(typeof(Apex.LengthConverter))]
			public IfcObjectPlacement ObjectPlacement
			{
				get
				{
					return GetOptionalChild<IfcObjectPlacement>(this);
				}
			}

			/// <summary>
			/// Null when absent, which makes Render's renderSelf false so only items and children
			/// can be drawn.
			/// </summary>
			[ApexResource(321)]
			public IfcProductRepresentation Representation
			{
				get
				{
					return GetOptionalChild<IfcProductRepresentation>(this);
				}
			}

			/// <summary>
			/// When set, BuildGeometry caches or reuses untransformed geometry on the map, and
			/// ConstructMesh shares one mesh among the map's users.
			/// </summary>
			public IIfcRepresentationMap ReusableRepMap
			{
				get;
				set;
			}

			public override bool MeshyNode
			{
				get
				{
					return mesh != null;
				}
			}

			/// <summary>
			/// Scans representations and their items in order and returns the first item
			/// implementing IIfcInternalRotation; null when there is no representation or no such
			/// item.
			/// </summary>
			public IIfcInternalRotation GetInternalRotation()
			{
				var prodRep = Representation;
				if (prodRep == null)
					return null;
				foreach (var rep in prodRep.Representations)
					foreach (var item in rep.Items)
						if (item is IIfcInternalRotation irot)
							return irot;
				return null;
			}

			/// <summary>
			/// The given mesh is used as is: the suppress flag stops RenderIt from ever building
			/// one, and o2w replaces the placement transform at draw time.
			/// </summary>
			public void SetMesh(MeshWrapper mesh, in WideMatrix43 o2w)
			{
				this.mesh = mesh;
				meshO2W = o2w;
				suppressMeshConstruction = true;
			}

			#region Ouputter/IfcProductOutputter code
			// get the spatially containing node
			[DontSerializeTest]
			public IfcSpatialStructureElement SpatiallyContainedBy
			{
				get;
				set;
			}

			public IIfcProduct SpatialContainer { get { return SpatiallyContainedBy; }    }

			#endregion

			/// <summary>
			/// Archives from version 9 on carry the first override entry. On load, transparency
			/// follows from its alpha byte: 0x80FFFFFF gives 0x80 = 128 &lt; 255, so transparent,
			/// while 0xFF in the top byte stays opaque.
			/// </summary>
			public override void Serialize(Archive ar)
			{
				base.Serialize(ar);
				if (ar.Version >= 9)
				{
					ar.Serialize(ref colourAndAlphaOverride[0]);

					//Update any code that depends upon this setting to check this flag if doing a FromBytes
					//rather than directly setting the boolean.
					if (!ar.Storing)
						SetTransparent(colourAndAlphaOverride[0] >> 24 < 255, null);
				}
			}

			// Map the Texture to the Texture and TextureManager calls
			public TextureLookupManager TextureManager
			{
				// Texture file names and material colours are stored in the plan view's shared
				// manager, keyed by this product, not on the product.
				get
				{
					return PlanView.TexAndColourManager;
				}
			}

			[ApexResource(228)]
			public string Texture
			{
				get
				{
					return TextureManager.GetTextureFileName(this, TextureType.Diffuse);
				}

				// Stores the name in the manager and then records a Properties invalidation for
				// both resource IDs 228 and 229.
				set
				{
					TextureManager.SetTextureFileName(this, value, TextureType.Diffuse);
					Transact(this, 228, Inval.Properties);
					Transact(this, 229, Inval.Properties);
				}
			}

			[ApexResource(230)]
			public string NormalMap
			{
				get
				{
					return TextureManager.GetTextureFileName(this, TextureType.NormalMap);
				}

				// Same pattern as Texture, invalidating resource IDs 230 and 231.
				set
				{
					TextureManager.SetTextureFileName(this, value, TextureType.NormalMap);
					Transact(this, 230, Inval.Properties);
					Transact(this, 231, Inval.Properties);
				}
			}

			/// <summary>
			/// Reads and writes the manager's material colour; this is separate from the override
			/// array held on the product.
			/// </summary>
			[ApexResource(232), TypeConverter(typeof(Apex.ColorConverter))]
			public uint ColourAndAlpha
			{
				get
				{
					return GetColourAndAlpha(ColourUse.GroundDiffuse);
				}

				set
				{
					SetColourAndAlpha(value, ColourUse.GroundDiffuse);
				}
			}

			public uint GetColourAndAlpha(ColourUse use)
			{
				return TextureManager.GetMaterialARGB(use, this);
			}

			public void SetColourAndAlpha(uint argb, ColourUse use)
			{
				TextureManager.SetMaterialARGB(use, this, argb);
			}

			/// <summary>
			/// Both entries start as opaque white; the constructor calls this, so every override
			/// accessor finds a two-entry array.
			/// </summary>
			void InitColourAndAlphaOverride()
			{
				colourAndAlphaOverride = new uint[]{Color.White.ARGB(), Color.White.ARGB()};
			}
	
			[ApexResource(233), TypeConverter(typeof(Apex.ColorConverter))]
			public uint ColourAndAlphaOverride
			{
				get
				{
					return GetColourAndAlphaOverride(ColourUse.GroundDiffuse);
				}

				set
				{
					SetColourAndAlphaOverride(value, ColourUse.GroundDiffuse);
				}
			}
			
			/// <summary>
			/// The enum's numeric value indexes the two-entry array directly, so only values 0 and
			/// 1 are in range.
			/// </summary>
			public uint GetColourAndAlphaOverride(ColourUse use)
			{
				return colourAndAlphaOverride[(int)use];
			}

			/// <summary>
			/// The write and the UpdateColourProps call happen only when the value actually
			/// changes.
			/// </summary>
			public void SetColourAndAlphaOverride(uint argb, ColourUse use)
			{
				if (colourAndAlphaOverride[(int)use] != argb)
				{
					colourAndAlphaOverride[(int)use] = argb;
					UpdateColourProps();
				}
			}

			void UpdateColourProps()
			{
			}

			[ApexResource(534), TypeConverter(typeof(Apex.ColorConverter))]
			public uint ColourOnlyOverride
			{
				get
				{
					return GetColourOnlyOverride(ColourUse.GroundDiffuse);
				}

				set
				{
					SetColourOnlyOverride(value, ColourUse.GroundDiffuse);
				}
			}
			
			/// <summary>
			/// Masks off the alpha byte: 0x80FF0000 gives 0x00FF0000.
			/// </summary>
			public uint GetColourOnlyOverride(ColourUse use)
			{
				return colourAndAlphaOverride[(int)use] & 0x00FFFFFF;
			}

			/// <summary>
			/// Keeps the stored alpha byte and takes the low 24 bits of rgb: with stored 0x80FFFFFF
			/// and rgb 0x00FF00, the result is 0x8000FF00.
			/// </summary>
			public void SetColourOnlyOverride(uint rgb, ColourUse use)
			{
				if ((colourAndAlphaOverride[(int)use] & 0x00FFFFFF) != rgb)
				{
					colourAndAlphaOverride[(int)use] = (colourAndAlphaOverride[(int)use] & 0xFF000000) | (rgb & 0x00FFFFFF);
					UpdateColourProps();
				}
			}

			[ApexResource(533), TypeConverter(typeof(Apex.ColorConverter))]
			public uint AlphaOverride
			{
				get
				{
					return GetAlphaOverride(ColourUse.GroundDiffuse);
				}

				set
				{
					SetAlphaOverride(value, ColourUse.GroundDiffuse);
				}
			}

			/// <summary>
			/// The top byte only: 0x80FFFFFF &gt;&gt; 24 = 0x80 (128).
			/// </summary>
			public uint GetAlphaOverride(ColourUse use)
			{
				return (colourAndAlphaOverride[(int)use] >> 24);
			}

			/// <summary>
			/// Rebuilds the entry from the current RGB plus alpha shifted into the top byte: RGB
			/// 0xFF0000 with alpha 128 gives 0x80FF0000.
			/// </summary>
			public void SetAlphaOverride(uint alpha, ColourUse use)
			{
				if ((colourAndAlphaOverride[(int)use] >> 24) != alpha)
				{
					colourAndAlphaOverride[(int)use] = GetColourOnlyOverride(use) | (alpha << 24);
					UpdateColourProps();
				}
			}

			/// <summary>
			/// The override array has to exist before any colour accessor or Serialize touches it.
			/// </summary>
			public IfcProduct()
			{
				InitColourAndAlphaOverride();
			}

			public static void SetRendered(IfcNode node)
			{
			}

			/// <summary>
			/// Lets the next render pass draw products that are in the shared set.
			/// </summary>
			public static void ClearRendered()
			{
				renderedAlready.Clear();
			}

			/// <summary>
			/// The caller's transform is pushed before the product's own transform is set and
			/// popped at the end, so siblings drawn afterwards see it unchanged even though
			/// PlaceMesh overwrites the transform along the way.
			/// </summary>
			protected override void Render(RenderContext context)
			{
				if (renderedAlready.Contains(this))
					return;

				WideMatrix43 mainTransform = ObjectPlacement?.CumulativeTransform(context) ?? context.RootTransform;
				var idc = context.DDC.dc;

				idc.PushTransform(Dc.Transform);
				idc.Transform = mainTransform.Narrow;
				SetRendered(this);

				var prodRep = Representation;

				// A null onlyDisplay admits every ID and a null skip excludes none. With
				// onlyDisplay {5} and IDNumber 7, renderSelf is false, though items and children
				// are still passed on.
				bool renderSelf = prodRep != null && (onlyDisplay?.Contains(IDNumber) ?? true) && !(skip?.Contains(IDNumber) ?? false);

				RenderParts(context, mainTransform, prodRep, renderSelf);

				//Restore the transform to what it was when we were called
				idc.PopTransform(Dc.Transform);
			}

			/// <summary>
			/// Draws in a fixed order: the product itself, then its non-null representation items,
			/// then its display children, all within one embedded context when there is more than
			/// one drawable.
			/// </summary>
			protected virtual void RenderParts(RenderContext context, in WideMatrix43 mainTransform, IfcProductRepresentation prodRep, bool renderSelf)
			{
				var kids = DisplayChildren(context).ToArray();
				// Only non-null entries among the items are collected here, so RenderNodes receives
				// those entries.
				var items = prodRep?.Representations.SelectMany(rep => rep.Items.Where(item => item != null)).ToArray();

				// Counts the drawables. Self plus one item gives 2, so they are embedded; self
				// alone with no items or children gives 1, so nothing is embedded. Each Embed is
				// matched by the Unembed below.
				bool embed = (renderSelf ? 1 : 0) + (items?.Length ?? 0) + kids.Length > 1;
				if (embed)
				{
					context.Embed(context.DDC);
				}

				if (renderSelf)
					RenderIt(context, prodRep, mainTransform);

				if (items != null && items.Length > 0)
				{
					Node.RenderNodes(context, items);
				}

				if (kids.Length > 0)
				{
					Node.RenderNodes(context, kids);
				}

				if (embed)
					context.Unembed();
			}

			/// <summary>
			/// The base product has no openings, so ConstructMesh takes the plain path; overrides
			/// return the subtractions to cut with BSP.
			/// </summary>
			protected virtual IIfcFeatureElementSubtraction[] GetVoids(RenderContext context)
			{
				return null;
			}

			/// <summary>
			/// Builds the mesh in object space: faces are built from the vetted representations,
			/// moved into the o2wRotAndReflect object space, stats are taken, and then either voids
			/// are cut with BSP or a shared or fresh mesh is used. The result is left in the mesh
			/// field.
			/// </summary>
			protected void ConstructMesh(RenderContext context, IfcProductRepresentation prodRep, in WideMatrix43 mainTransform, in WideMatrix43 o2wRotAndReflect)
			{
				// Applies the same ID filters as Render, so a filtered product builds nothing and
				// keeps a null mesh.
				bool renderSelf = (onlyDisplay?.Contains(IDNumber) ?? true) && !(skip?.Contains(IDNumber) ?? false);

				if (!renderSelf)
					return;

				ClassID statsID = StatsID;

				// Each product starts with an empty list for its own infinite edges.
				context.EdgesOfInfinityObjectSpace = new List<WideLine3>();
				// The product's own random sequence for the BSP work (cutting out its voids).
				context.CurrentRenderProduct = this;

				StatsOptions generalMeshyStatsOptions = StatsOptions.For(statsID);
				// When the stats options rule out building meshes, a one-triangle placeholder is
				// built instead; mesh is then non-null and RenderIt does not try again.
				if (!generalMeshyStatsOptions.Generating(StatsArea.BuildMesh))
				{
					JustBuildDot(context);
					return;
				}

				Stopwatch sw = generalMeshyStatsOptions.Time(StatsArea.BuildMesh, true);
				// The scale implied by the placement guides how finely BuildGeometry builds faces.
				var scale = Geometry.ScaleWillBe(mainTransform, false);
				WideMatrix43 outputObjectSpaceTransform = o2wRotAndReflect;
				// The inverse takes world coordinates into the mesh's object space, whose output
				// transform is o2wRotAndReflect.
				var inputObjectSpaceTransform = outputObjectSpaceTransform.Inverted;

				Geometry unscaledObjectSpaceGeom = new Geometry();

				IIfcFeatureElementSubtraction[] voids = GetVoids(context);
				bool anyVoids = voids?.Any() ?? false;

				// Read before BuildGeometry runs, because the first user of a map stores
				// Untransformed during that call; a later read would make the first user look like
				// a reuse.
				bool reuseMapAndAlreadyUsedIt = ReusableRepMap?.Reuse.Untransformed != null;

				bool any = BuildGeometry(this, scale, context, unscaledObjectSpaceGeom, prodRep.VettedRepresentations, ReusableRepMap);

				sw.Stop();

				// With nothing built, mesh stays null, so RenderIt calls ConstructMesh again on
				// the next draw.
				if (!any || !unscaledObjectSpaceGeom.Cast<FlatGeometry>().Any())
					return;

				bool saveProcessingTimeByNotReborn = ReusableRepMap != null;

				// True only for the first product of a shared map, which builds the shared mesh in
				// ConstructMeshMiddle; later users take the stored emitter instead.
				bool neverBeenMeshed = !reuseMapAndAlreadyUsedIt && saveProcessingTimeByNotReborn;

				WideVector3 objectSpace = ConstructMeshMiddle(this, context, mainTransform, outputObjectSpaceTransform,
										inputObjectSpaceTransform, unscaledObjectSpaceGeom, out MeshEmitter emitter,
										saveProcessingTimeByNotReborn, neverBeenMeshed);

				// Gross statistics come from the geometry before any voids are cut.
				GeneratePreCSGTakeOffStats(context, unscaledObjectSpaceGeom, false, o2wRotAndReflect, generalMeshyStatsOptions, statsID);

				// The void path always builds its own mesh from the BSP result and never uses the
				// map's shared mesh; post-CSG stats then read the new emitter.
				if (anyVoids)
				{
					var positive = ConvertToBSPAndRemoveVoids(Diffuse(), scale, context, inputObjectSpaceTransform, unscaledObjectSpaceGeom, objectSpace, voids);

					emitter = new MeshEmitter(unscaledObjectSpaceGeom.MultiColoured);
					if (!positive.Emit(emitter))
						context.DDC.dc.ConsoleWriteLine("BSP generated no faces! " + this);

					mesh = emitter.BuildMeshPossiblySmooth(context.ProductRoot.Meshes, PlanView, ToString(), false);
					GeneratePostCSGTakeOffStats(emitter, context, o2wRotAndReflect, generalMeshyStatsOptions, statsID);
				}
				else if (unscaledObjectSpaceGeom.Cast<FlatGeometry>().Any())
				{
					// Takes the mesh built by the map's first user, and clears the map's reuse
					// data once FullyUsed reports that every user has taken it.
					if (saveProcessingTimeByNotReborn)
					{
						ref MappedItemReuse reuse = ref ReusableRepMap.Reuse;
						mesh = reuse.Mesh;
						if (reuse.FullyUsed)
							reuse.ClearDown();
					}
					else
					{
						mesh = MeshEmitter.BuildMeshPossiblySmooth(context.ProductRoot.Meshes, unscaledObjectSpaceGeom, PlanView, ToString(), out emitter, false, unscaledObjectSpaceGeom.MultiColoured);
					}

					GeneratePostCSGTakeOffStats(emitter, context, o2wRotAndReflect, generalMeshyStatsOptions, statsID);
				}
			}
			/// <summary>
			/// Has two paths. If the map already holds untransformed geometry, clones of it are
			/// added and the use count goes up. Otherwise each filtered representation builds its
			/// faces, and if a map is given, clones are saved on it as its first use. Returns
			/// whether any geometry or representation was processed.
			/// </summary>
			internal static bool BuildGeometry(IIfcProduct product, double scaleGuideline, RenderContext context, Geometry scaledObjectSpaceGeom, IIfcRepresentation[] reps, IIfcRepresentationMap reusableRepMap)
			{
				bool any = false;
				if (reusableRepMap?.Reuse.Untransformed != null)
				{
					// The mapping transform of the last mapped item found is left in the context,
					// where ConstructMeshMiddle applies it and then clears it.
					foreach (var rep in FilterReps(reps))
						foreach (var item in rep.IItems)
							if (item is IIfcMappedItem mappedItem)
								context.DelayedMappingTransform = mappedItem.TargetSourceTransform(context);

					scaledObjectSpaceGeom.MultiColoured = reusableRepMap.Reuse.Untransformed.MultiColoured;
					foreach (FlatGeometry og in reusableRepMap.Reuse.Untransformed)
					{
						// The cached geometry is cloned, so later transforms of this product's
						// geometry do not disturb the copy kept on the map.
						scaledObjectSpaceGeom.Add((FlatGeometry)og.Clone());
					}
					any = scaledObjectSpaceGeom.Count > 0;

					reusableRepMap.Reuse.IncrementUseCount();
				}
				else
				{
					uint diffuse = product.Diffuse();
					int unconvertedFaceCount = 0;

					foreach (var rep in FilterReps(reps))
					{
						// Each representation's base colour is the diffuse of its first style
						// item, or the product's own diffuse when it has no style.
						uint baseCol = rep.FindStyleItems()?.FirstOrDefault()?.Diffuse() ?? diffuse;
						rep.BuildFaceList(baseCol, scaleGuideline, scaledObjectSpaceGeom, context, null);
						unconvertedFaceCount = unconvertedFaceCount > 0 ? unconvertedFaceCount : scaledObjectSpaceGeom.Faces.Count;
						any = true;
					}

					//If we're reusing a map, save a copy of this untransformed geometry away.
					if (reusableRepMap != null)
					{
						// Kept as clones, so the geometry cached on the map stays in unscaled
						// object space while this product's copy is transformed later.
						reusableRepMap.Reuse.Untransformed = new Geometry(scaledObjectSpaceGeom.Count);
						reusableRepMap.Reuse.Untransformed.MultiColoured = scaledObjectSpaceGeom.MultiColoured;
						foreach (var clone in scaledObjectSpaceGeom.Cast<FlatGeometry>())
							reusableRepMap.Reuse.Untransformed.Add((FlatGeometry)clone.Clone());

						reusableRepMap.Reuse.IncrementUseCount();//First use
					}
				}

				return any;
			}

			/// <summary>
			/// A single representation is used as is. With several, the filter keeps only IFC 2x3
			/// or IFC 4 representations that are not "FootPrint" and whose context is either not a
			/// subcontext or a MODEL_VIEW subcontext. For example, Body plus FootPrint leaves Body.
			/// </summary>
			static IIfcRepresentation[] FilterReps(IIfcRepresentation[] reps) => reps.Length > 1 ? reps.Where(rep =>
										(rep is IfcRepresentation ifcRep && ifcRep.RepresentationIdentifier != "FootPrint" &&
											(!(ifcRep.ContextOfItems is IfcGeometricRepresentationSubContext geom) || geom.TargetView == IfcGeometricProjectionEnum.MODEL_VIEW)) ||
										(rep is MiviVan.IFC4.IfcRepresentation ifc4Rep && ifc4Rep.RepresentationIdentifier != "FootPrint" &&
											(!(ifc4Rep.ContextOfItems is MiviVan.IFC4.IfcGeometricRepresentationSubContext geom4) || geom4.TargetView == MiviVan.IFC4.IfcGeometricProjectionEnum.MODEL_VIEW))).ToArray() :
										reps;

			/// <summary>
			/// Builds a mesh from one degenerate triangle, so the product has a mesh without any
			/// real geometry being built.
			/// </summary>
			void JustBuildDot(RenderContext context)
			{
				var scaledObjectSpaceGeom1 = Geometry.LoopyFace.DegenerateTriangle();
				Geometry scaledObjectSpaceGeom2 = new Geometry() {scaledObjectSpaceGeom1};

				mesh = MeshEmitter.BuildMeshPossiblySmooth(context.ProductRoot.Meshes, scaledObjectSpaceGeom2, PlanView, ToString(), out var emitter, false, false); 
			}

			/// <summary>
			/// Draws the product: its mesh is built on the first draw (unless one was handed in with
			/// SetMesh) and placed in the current display list through the product's placement.
			/// </summary>
			protected void RenderIt(RenderContext context, IfcProductRepresentation prodRep, in WideMatrix43 mainTransform)
			{
				// The mesh is rebuilt when it is null or its native pointer is zero, unless
				// SetMesh supplied it.
				WideMatrix43 o2w = suppressMeshConstruction ? meshO2W : mainTransform;
				// Built again when its root's meshes were deleted (e.g. after the quick-load cache was written).
				if ((mesh == null || mesh.ptr == IntPtr.Zero) && !suppressMeshConstruction)
					ConstructMesh(context, prodRep, mainTransform, o2w);
				PlaceMesh(context, mesh, o2w, Diffuse());
			}

			/// <summary>
			/// A null mesh draws nothing. Otherwise the dc transform is set to the narrowed o2w,
			/// the colour is set, and the mesh is placed into the current display list.
			/// </summary>
			internal static void PlaceMesh(RenderContext context, MeshWrapper mesh, in WideMatrix43 o2w, uint diffuse)
			{
				if (mesh == null)
					return;
				var ddc = context.DDC;
				ddc.dc.Transform = o2w.Narrow;
				ddc.Colour(diffuse);
				ddc.DisplayList.PlaceMesh(mesh);
			}

			/// <summary>
			/// The middle of building a product's mesh: mapped items leave their mapping for here, and
			/// it goes into the geometry together with the step from the placement's space into the
			/// mesh's object space. The first product of a shared representation map builds the
			/// shared mesh; the others take its emitter. Gives the offset that the geometry was moved
			/// by (none), which the voids follow.
			/// </summary>
			internal static WideVector3 ConstructMeshMiddle(IIfcProduct product, RenderContext context, in WideMatrix43 mainTransform,
				in WideMatrix43 outputObjectSpaceTransform, in WideMatrix43 inputObjectSpaceTransform, Geometry geom,
				out MeshEmitter emitter, bool shareMeshOfMap, bool neverBeenMeshed)
			{
				// Transforms are applied in order: first any pending mapped-item transform, then
				// the placement, then world to object space. The pending transform is cleared so
				// the next product does not inherit it.
				var toObjectSpace = (context.DelayedMappingTransform ?? WideMatrix43.Identity).Then(mainTransform).Then(inputObjectSpaceTransform);
				context.DelayedMappingTransform = null;
				// Near-identity transforms are skipped, which leaves the geometry untouched when
				// placement and object space coincide.
				if (!toObjectSpace.IsRoughlyIdentity)
					geom.Transform(toObjectSpace);

				emitter = null;
				if (shareMeshOfMap)
				{
					ref MappedItemReuse reuse = ref product.ReusableRepMap.Reuse;
					if (neverBeenMeshed)
					{
						reuse.Mesh = MeshEmitter.BuildMeshPossiblySmooth(context.ProductRoot.Meshes, geom, context.PlanView, product.ToString(), out emitter, false, geom.MultiColoured);
						reuse.Emitter = emitter;
					}
					else
						emitter = reuse.Emitter;
				}
				return new WideVector3();
			}

			/// <summary>
			/// The product's geometry becomes the positive BSP tree, and each void is subtracted
			/// from it in turn.
			/// </summary>
			BSPTree ConvertToBSPAndRemoveVoids(uint diffuse, double scale, RenderContext context, in WideMatrix43 w2o, Geometry geom, in WideVector3 objectSpace, IIfcFeatureElementSubtraction[] voids)
			{
				var positive = new BSPTree(geom, context.BSPRandom, context.DDC.dc);
				ChipAwaySeparately(context, positive, VoidGeometries(diffuse, scale, context, w2o, objectSpace, voids));
				return positive;
			}

			/// <summary>
			/// The openings' geometry in the object space of the product they cut (moved by the same
			/// offset as its geometry); the cut faces take the product's colour.
			/// </summary>
			internal static List<Geometry> VoidGeometries(uint diffuse, double scale, RenderContext context, in WideMatrix43 w2o, in WideVector3 objectSpace, IIfcFeatureElementSubtraction[] voids)
			{
				var result = new List<Geometry>();
				// Openings of other types are skipped. An IFC 4 opening takes its placement from
				// SpecifiedTransform, with the root transform as fallback.
				foreach (var opening in voids)
				{
					WideMatrix43 o2w;
					IIfcRepresentation[] reps;
					switch (opening)
					{
						case IfcProduct p:
							o2w = p.ObjectPlacement?.CumulativeTransform(context) ?? context.RootTransform;
							reps = p.Representation?.VettedRepresentations;
							break;
						case MiviVan.IFC4.IfcProduct p4:
							o2w = p4.SpecifiedTransform(context, false) ?? context.RootTransform;
							reps = p4.Representation?.VettedRepresentations;
							break;
						default:
							continue;
					}
					var geometry = new Geometry();
					// A null map is passed, so openings never cache geometry on a representation
					// map. Openings with no representations or no built geometry are dropped.
					if (reps == null || !BuildGeometry((IIfcProduct)opening, scale, context, geometry, reps, null))
						continue;
					// Moves the opening from its own object space to world, then into the
					// product's object space, then by the same offset as the product.
					geometry.Transform(o2w.Then(w2o).Translate(objectSpace));
					foreach (var face in geometry.OfType<Geometry.LoopyFace>())
						face.Colour = diffuse;
					result.Add(geometry);
				}
				return result;
			}

			/// <summary>
			/// Each void gets its own tree and is subtracted in list order, all drawing on the
			/// context's shared BSP random sequence.
			/// </summary>
			internal static void ChipAwaySeparately(RenderContext context, BSPTree positive, List<Geometry> voidGeometries)
			{
				foreach (var voidGeometry in voidGeometries)
				{
					var voidBSP = new BSPTree(voidGeometry, context.BSPRandom, context.DDC.dc);

					positive.InPlaceSubtract(voidBSP, context.BSPRandom, context.DDC.dc);
				}
			}

			public override object OnMouse(PickInfo pick, MouseChord chord)
			{
				return ReactToPick(pick, chord);
			}

			internal override Bucket Bucket
			{
				get
				{
					return Bucket.Products;
				}
			}

			/// <summary>
			/// Copies the product, gives it a new GlobalId, and registers it in the combined
			/// quick-load root. It then numbers the new nodes upward from one above the highest ID,
			/// so with a highest ID of 500 the copy gets 501 and its new shape nodes start at 502.
			/// Finally it swaps in a brep built from the mesh and joins the original's aggregation.
			/// </summary>
			public IIfcProduct Duplicate(DDC ddc, MeshWrapper mesh)
			{
				IfcProduct copy = CopyThroughArchive(this);

				var Guid = System.Guid.NewGuid();
				((IIfcGlobalID)copy).GlobalId = Guid;
				IIfcProductRoot ap = Plan.CombinedQuickLoads;
				var unusedIDNumber = FindUnusedIDNumber(ap);
				copy.IDNumber = unusedIDNumber++;

				ap.Add(Guid, copy);

				copy.SlotInDifferentProductDefinitionShape(ddc, ref unusedIDNumber, mesh);
				CopyAggregation(copy);

				return copy;
			}

			/// <summary>
			/// The copy gets the same Aggregate and is added as a reference to the IfcRelAggregates
			/// whose RelatingObject is that aggregate. If there is no aggregate, no relationship
			/// root or no matching relationship, only the Aggregate link is copied.
			/// </summary>
			void CopyAggregation(IfcObjectDefinition destNode)
			{
				IfcFileData idf = this.GetAncestral<IfcFileData>();
				var originalAggregate = this.Aggregate;
				destNode.Aggregate = originalAggregate;
				if (originalAggregate == null)
					return;
				var parentRoot = idf.RootForRelationship(typeof(IfcRelAggregates));
				if (parentRoot == null)
					return;

				var SpecificAggregation = parentRoot.GetOptionalChilds<IfcRelAggregates>().
												FirstOrDefault(rel => rel.RelatingObject == originalAggregate);
				if (SpecificAggregation == null)
					return;

				var newRef = new IfcReference(destNode);
				SpecificAggregation.Nodes = SpecificAggregation.Nodes.Concat(new Apex.INode[] { newRef }).ToArray();
			}

			/// <summary>
			/// Removes the product's own shape and builds "&lt;old name&gt; copy" with a Body/Brep
			/// shape representation holding one closed shell of mesh faces. The new representation
			/// is appended beside the old one under its parent and referenced from the new shape.
			/// IDs are taken in order: the shape, the representation, the brep, the shell, then the
			/// faces.
			/// </summary>
			void SlotInDifferentProductDefinitionShape(DDC ddc, ref int unusedIDNumber, MeshWrapper mesh)
			{
				var prodDefShape = FindAndRemoveProductDefinitionShape();
				var shapeRepFound = FindShapeRepOf(prodDefShape);

				IfcProductDefinitionShape newProdDefShape = new IfcProductDefinitionShape();
				newProdDefShape.Name = prodDefShape.Name + " copy";
				newProdDefShape.IDNumber = unusedIDNumber++;
				newProdDefShape.Description = prodDefShape.Description;
				Nodes = Nodes.Concat(new [] { newProdDefShape }).ToArray();

				IfcShapeRepresentation representation = new IfcShapeRepresentation();
				var representationRef = new IfcReference(representation);
				newProdDefShape.Nodes = newProdDefShape.Nodes.Concat(new INode[] { representationRef }).ToArray();
				representation.IDNumber = unusedIDNumber++; // Make sure to this otherwise it will write a "#null"
				shapeRepFound.Parent.Nodes = shapeRepFound.Parent.Nodes.Concat(new IfcShapeRepresentation[] { representation }).ToArray();

				representation.RepresentationIdentifier = "Body";
				representation.RepresentationType = "Brep";

				IfcFacetedBrep facetedBrep = new IfcFacetedBrep();
				facetedBrep.IDNumber = unusedIDNumber++;
				representation.Nodes = representation.Nodes.Concat(new IfcFacetedBrep[] { facetedBrep }).ToArray();
				IfcClosedShell ifcClosedShell = new IfcClosedShell();
				ifcClosedShell.IDNumber = unusedIDNumber++;
				facetedBrep.Nodes = new INode[] { ifcClosedShell };
				ifcClosedShell.Nodes = MeshToIfcFaceArray(ddc, ref unusedIDNumber, mesh);
			}

			/// <summary>
			/// Reads the mesh at maximum level of detail and turns each three indices into one
			/// face, with an outer bound, a poly loop and three points. That uses six IDs per
			/// triangle, so two triangles starting at 510 use 510 to 521 and leave the next ID at
			/// 522.
			/// </summary>
			static IfcFace[] MeshToIfcFaceArray(DDC ddc, ref int unusedIDNumber, MeshWrapper mesh)
			{
				ddc.dc.GetMeshStats(mesh.ptr, out int vertexIndicesCount, out int vertexCount, out int triangleCount, Apex.Plan.View.LodMode.Max);
				uint[] vertexIndices = new uint[vertexIndicesCount];
				Vector3[] vertexArray = new Vector3[vertexCount];
				ddc.dc.GetMeshData(mesh.ptr, vertexIndices, vertexArray, null, null);

				int index = 0;

				var ifcFaceArray = new IfcFace[vertexIndicesCount / 3];
				while (index < vertexIndicesCount)
				{
					var ifcFace = new IfcFace();
					ifcFace.IDNumber = unusedIDNumber++;
					ifcFaceArray[index / 3] = ifcFace;
					IfcFaceOuterBound faceOuterBound = new IfcFaceOuterBound();
					faceOuterBound.IDNumber = unusedIDNumber++;
					faceOuterBound.Orientation = true;
					ifcFace.Nodes = new INode[] { faceOuterBound };
					var ifcPolyLoop = new IfcPolyLoop();
					ifcPolyLoop.IDNumber = unusedIDNumber++;
					faceOuterBound.Nodes = new INode[] { ifcPolyLoop };
					IfcCartesianPoint[] iPts = new IfcCartesianPoint[] {
										  new IfcCartesianPoint(new WideVector3(vertexArray[(int)vertexIndices[index++]]), 3),
										  new IfcCartesianPoint(new WideVector3(vertexArray[(int)vertexIndices[index++]]), 3),
										  new IfcCartesianPoint(new WideVector3(vertexArray[(int)vertexIndices[index++]]), 3)
									   };
					iPts[0].IDNumber = unusedIDNumber++;
					iPts[1].IDNumber = unusedIDNumber++;
					iPts[2].IDNumber = unusedIDNumber++;
					ifcPolyLoop.Nodes = iPts;
				}
				return ifcFaceArray;
			}

			/// <summary>
			/// Prefers a shape representation held directly, then one reached through a reference;
			/// null when there is neither.
			/// </summary>
			static IfcShapeRepresentation FindShapeRepOf(IfcProductDefinitionShape prodDefShape)
			{
				IfcShapeRepresentation shapeRepFound = prodDefShape.Nodes.OfType<IfcShapeRepresentation>().FirstOrDefault();
				if (shapeRepFound == null)
				{
					var shapeReference = prodDefShape.Nodes.OfType<IfcReference>().Where(r => r.Ref is IfcShapeRepresentation).FirstOrDefault();
					if (shapeReference != null)
						shapeRepFound = shapeReference.Ref as IfcShapeRepresentation;
				}

				return shapeRepFound;
			}

			/// <summary>
			/// Prefers a directly held shape, then one reached through a reference. The node that
			/// held it, whether the shape itself or the reference, is removed from Nodes. Returns
			/// null, removing nothing, when neither exists.
			/// </summary>
			IfcProductDefinitionShape FindAndRemoveProductDefinitionShape()
			{
				var prodDefShapeFound = Nodes.OfType<IfcProductDefinitionShape>().FirstOrDefault();
				IfcNode remove = null;
				if (prodDefShapeFound == null)
				{
					// Give me me the first IfcReference found in all my nodes, where the ref is a IfcProductDefinitionShape
					var prodDefReference = Nodes.OfType<IfcReference>().Where(r => r.Ref is IfcProductDefinitionShape).FirstOrDefault();
					if (prodDefReference != null)
					{
						// get the IfcProductDefinitionShape
						prodDefShapeFound = prodDefReference.Ref as IfcProductDefinitionShape;
					}
					remove = prodDefReference;
				}
				else
					remove = prodDefShapeFound;

				if (remove != null)
					Nodes = Nodes.Where(node => node != remove).ToArray();

				return prodDefShapeFound;
			}

			/// <summary>
			/// A copy of the product made by writing it to an archive and reading it back.
			/// </summary>
			internal static T CopyThroughArchive<T>(T product) where T : Node
			{
				T copy = null;
				using (var ms = new MemoryStream())
				{
					Archive ar = new Archive(ms, true);
					ar.referenceLookUp = new Dictionary<int, Node>();
					// Add a handler so that we can catch when the back-referecnes are being added
					ar.RefAdded += (sender, args) =>
					{
						ar.referenceLookUp.Add(args.ID, args.Node);
					};
					ar.Version = 60;
					INode node = product;
					ar.Serialize(ref node);
					ms.Position = 0;

					ar = new Archive(ms, false);
					ar.Version = 60;
					ar.Serialize(ref copy);
					ar.referenceLookUp = null;
				}
				return copy;
			}

			/// <summary>
			/// Walks the whole tree breadth first and returns one more than the highest IDNumber
			/// found: IDs 3, 17 and 9 give 18, and a tree with no IfcNode gives 1.
			/// </summary>
			internal static int FindUnusedIDNumber(IIfcProductRoot productsRoot)
			{
				int highest = 0;


				// Iterate the tree for the highest ID...annoying
				Queue<Node> queue = new Queue<Node>();
				queue.Enqueue(productsRoot as Node);
				while (queue.Count > 0)
				{
					var current = queue.Dequeue();

					var currIfcNode = current as IfcNode;

					foreach (Node child in current.Nodes)
					{
						queue.Enqueue(child);
					}

					if (currIfcNode != null)
						highest = Math.Max(highest, currIfcNode.IDNumber);
				}

				return highest + 1;
			}

			/// <summary>
			/// Returned by ref, so callers read and change the product's stored statistics
			/// directly.
			/// </summary>
			public ref IfcPreAndPostStats Stats
			{
				get	{	return ref preAndPostStats;
				}	
			}

			/// <summary>
			/// Skipped when onlyDisplay excludes this product. Geometry of fewer than 100 items is
			/// processed inline, and larger geometry runs on the thread pool while this method
			/// waits, so the statistics are assigned before it returns. The matrix is copied
			/// because an in parameter cannot be captured by a lambda.
			/// </summary>
			public void GeneratePreCSGTakeOffStats(RenderContext context, Geometry geom, bool fromRepresentation, in WideMatrix43 o2w, StatsOptions options, ClassID statsID)
			{
				if (onlyDisplay != null && !onlyDisplay.Contains(IDNumber))
					return;

				if (options.GenerateGrossStats)
				{
					// Large geometry is handed to the thread pool, and the statistics are
					// assigned before this method returns.
					if (IfcPreAndPostStats.PoolTest)
					{
						WideMatrix43 o2wCopy= o2w;
						System.Threading.WaitCallback callback= state => (preAndPostStats)= IfcPreAndPostStats.GeneratePreCSGTakeOffStats(this, geom, context, fromRepresentation, o2wCopy, options, statsID) ; 
						if (geom.Count < 100)
							callback(null);
						else
						{
							using (var done = new System.Threading.ManualResetEventSlim())
							{
								System.Threading.ThreadPool.QueueUserWorkItem(state => { try { callback(state); } finally { done.Set(); } });
								done.Wait();
							}
						}
					}
					else
						preAndPostStats = IfcPreAndPostStats.GeneratePreCSGTakeOffStats(this, geom, context, fromRepresentation, o2w, options, statsID);
				}
			}

			/// <summary>
			/// Same ID filter and the same 100 threshold, here on the emitter's index count. Larger
			/// work is queued to the thread pool and this method returns without waiting for it.
			/// </summary>
			public void GeneratePostCSGTakeOffStats(MeshEmitter emitter, RenderContext context, in WideMatrix43 o2w, StatsOptions options, ClassID statsID)
			{
				if (onlyDisplay != null && !onlyDisplay.Contains(IDNumber))
					return;

				if (options.GenerateNetStats || options.GenerateBoundingBoxStats)
				{
					if (IfcPreAndPostStats.PoolTest)
					{
						WideMatrix43 o2wCopy= o2w;
						System.Threading.WaitCallback callback= state => preAndPostStats.GeneratePostCSGTakeOffStats(this, emitter, context, o2wCopy, options, statsID) ; 
						if (emitter.Indexes.Count < 100)
							callback(null);
						else
							System.Threading.ThreadPool.QueueUserWorkItem(callback);
					}
					else
						preAndPostStats.GeneratePostCSGTakeOffStats(this, emitter, context, o2w, options, statsID);

				}
			}

			/// <summary>
			/// The material's diffuse colour, or opaque white when the product has no material.
			/// </summary>
			public uint Diffuse()
			{
				return Material?.Diffuse() ?? Color.White.ARGB();
			}

			/// <summary>
			/// When non-null, only products whose IDNumber is listed render, build meshes and
			/// generate statistics.
			/// </summary>
			internal static List<int> onlyDisplay = null;

			/// <summary>
			/// When non-null, products whose IDNumber is listed are not drawn and do not build
			/// meshes.
			/// </summary>
			internal static List<int> skip = null;
		}
	}
}
