/*
 * Holds one product or spatial node of a tree of stubs: its native mesh pointer, its
 * object-to-world and pristine object-to-model transforms, its colour, alpha and pattern
 * overrides, its growth simulation and its take-off statistics. Render places the mesh in the
 * products root's display lists and records the primitive index. Later colour, pattern, selection,
 * visibility and transform edits patch that primitive in place while SuitableForKeyhole holds.
 * Aggregates, which have neither a live nor a presplit mesh, pass most setters to their children
 * and build boxes, volumes and silhouettes by recursing over descendants, usually leaving
 * negative-space products out. Static filters test stubs against world planes and treat a
 * selection group as one unit.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading.Tasks;
using System.Threading;
using System.Windows.Forms;
using Apex;
using Apex.BIM;

namespace MiviVan
{
	[ApexResource( ClassID.IfcStub )]
	public partial class IfcStub
		: IfcNonFileNode, IIfcGlobalID, IIfcHideable, IIfcColoured, IHasStats
	{
		/// <summary>
		/// Shared by every stub. RecalcPostStatsMain sets it just before combining meshes: true for
		/// an aggregate, false for a stub with its own geometry.
		/// </summary>
		internal static bool outputPic;
		/// <summary>
		/// Passed to GetSilhouetteFast by both the single-stub path and the per-view forwards path,
		/// so both treat negatives the same way.
		/// </summary>
		private const bool excludeNegatives = true;
		/// <summary>
		/// Counters for the forwards-silhouette recursion. fSilhouettesAvoided counts visits whose
		/// view key an ancestor already wanted, fSilhouettesCalculated counts silhouettes built
		/// from meshes, and fMaxDict keeps the most distinct view keys held at once.
		/// </summary>
		[ThreadStatic]
		private static int fSilhouettesAvoided = 0,
							fSilhouettesCalculated = 0,
							fMaxDict = 0;	// number of different silhouettes in the dictionary
		/// <summary>
		/// Handed out by reference through Stats, so callers change this field in place.
		/// LoadTakeOffStats and CopyMiscellaneousThingsTo replace it wholesale.
		/// </summary>
		private IfcPreAndPostStats preAndPostStats;

		private Guid globalId;
		private ClassID classID;
		private int predefinedType;

		// How to render.
		[ DontSerializeTest ] private IntPtr meshPtr;

		// Holder for the mesh above, if freshly loaded in from a QSIF.
		// May be null even if meshPtr != IntPtr.Zero if this node is just holding a pointer to a common mesh.
		[ DontSerializeTest ] private MeshWrapper OwnedMesh;

		// When splitting, points at the source mesh while preserving the owned version of it.
		[ DontSerializeTest ] internal IntPtr presplitMeshPtr;

		// Ifc file scaling knowledge - used when the Ifc geometry was at original scale,
		// we need this to do some calculations - e.g. draw a circle or make it selectable
		const float FallbackScale = 0.001f;

		// Cache my product root to save the cost of iteration.
		[ DontSerializeTest ] private IIfcProductRoot productRoot;

		// What planes am I in?
		private List<Mention> mentionsInPlaneCaps;

		// Self transform.
		[ DontSerializeTest ] private WideMatrix43 objectToModelPristine;
		/// <summary>
		/// The current placement. Its property setter, SetO2WHierarchic and
		/// ApplyHierarchicO2WChange also push it to the placed primitive when SuitableForKeyhole
		/// allows.
		/// </summary>
		[ DontSerializeTest ] private Matrix44		objectToWorldTransform;
		[ DontSerializeTest ] private Matrix44		extraRotationTransform;

		/// <summary>
		/// Gathers normals and index pairs beside a sphere of radius 5 centred at (0, -30, 0).
		/// </summary>
		internal class NormalBall : Node
		{
			private readonly List<WideVector3>			normals			=	new( );
			private readonly List<Point>				connections		=	new( );

			private readonly WideSphere ball = new( )
			{
				Radius		=	5.0,
				Centre		=	new WideVector3( 0.0, -30.0, 0.0 ),
			};

			internal NormalBall( )
			{
			}

			internal void AddNormal( in WideVector3 normal )
			{
				// A zero vector has no direction to normalize, so it is stored unchanged.
				if ( normal.AllZero )
					normals.Add( normal );
				else
					normals.Add( normal.Normalized );
			}

			internal void AddConnection( int iFrom, int iTo )
			{
				// Only the ascending order is kept, so an edge offered as both (3, 7) and (7, 3)
				// is stored once, as (3, 7).
				if ( iFrom < iTo )
					connections.Add( new Point( iFrom, iTo ) );
			}
		}

		// Appearance.
		private uint[] colourAndAlphaOverride;
		/// <summary>
		/// Starts from InitCommon. PatternOverride compares new values against it, so setting the
		/// same id again does no display work.
		/// </summary>
		private int patternOverrideID;

		/// <summary>
		/// Counts non-uniform plunger scales met by CastWorldPlanes; only the first five produce a
		/// console line.
		/// </summary>
		private int nonUniformWarnings;

		/// <summary>
		/// Index of this stub's mesh in its display list. It stays -1 until Render places the mesh
		/// and goes back to -1 in HideMeshPtrForSplitting; every keyhole update and OmitFromBounds
		/// skip while it is -1.
		/// </summary>
		[ DontSerializeTest ] private int primitive = -1;

		/// <summary>
		/// Sets the id before the shared initialisation, so the override array exists from
		/// construction on.
		/// </summary>
		public IfcStub( in Guid guid )
		{
			GlobalId = guid;
			InitCommon( );
		}

		public IfcStub( )
		{
			InitCommon( );
		}

		/// <summary>
		/// Shared by both constructors, so every stub starts with a two-entry override array
		/// indexed by ColourUse, and with the same pattern id.
		/// </summary>
		private void InitCommon( )
		{
			InitColourAndAlphaOverride( );
			patternOverrideID = 42;
		}

		/// <summary>
		/// Builds a sibling product for one piece of a divided mesh. The new stub gets the given id
		/// and takes ownership of the given mesh, and it is inserted under parent. It is then
		/// registered with the quick-load root that holds this stub's own GlobalId.
		/// </summary>
		public IfcStub MakeDividedCopy( MeshWrapper mesh, in Guid globalProductId, Plan plan, Node parent )
		{
			var thingy = new IfcStub( in globalProductId );

			// With a null mesh the copy has no geometry and counts as an aggregate until a mesh is
			// given to it.
			if ( mesh != null )
			{
				thingy.OwnedMesh	=	mesh;
				thingy.MeshPtr		=	mesh.ptr;
			}

			// Statistics are left out, so the piece starts with empty stats and computes its own.
			CopyMiscellaneousThingsTo( thingy, someAreCopied: false );

			// The copy is attached before ChooseSelectionGroupingBand runs, because that method
			// reads Parent to inherit the band.
			parent.AddNodes( thingy );
			thingy.ChooseSelectionGroupingBand( );

			var locator = plan.CombinedQuickLoads;
			// The root is found through this stub's id, not the new one; if no root holds it, the
			// copy is attached to the tree but not registered.
			var productRoot = locator.Locate( GlobalId, Meshness.Yes );

			productRoot?.Add( in globalProductId, thingy );

			return thingy;
		}

		/// <summary>
		/// Field order is part of the file format: class id, predefined type, overrides (from V7
		/// on), then the base data, then the global id. Storing and loading must follow the same
		/// order.
		/// </summary>
		public override void Serialize( Archive ar )
		{
			// Goes through an int because the archive serializes ints; on load the value is cast
			// back to a ClassID.
			int maybeClass = 0;

			if ( ar.Storing )
			{
				maybeClass = ( int )RepresentedClassID;
				ar.Serialize( ref maybeClass );
			}
			else
			{
				ar.Serialize( ref maybeClass );
				RepresentedClassID = ( ClassID )maybeClass;
			}

			ar.Serialize( ref predefinedType );

			// Older archives carry no overrides, so the array set up by the constructor is kept
			// for them.
			if ( ar.Version >= ApexVersion.V7 )
				ar.Serialize( ref colourAndAlphaOverride );

			// The base is serialized between the overrides and the id; moving either would misread
			// existing files.
			base.Serialize( ar );

			ar.Serialize( ref globalId );
		}

		/// <summary>
		/// Searches up to the owning Document on every access; null when the stub is not under one.
		/// </summary>
		internal IfcFileProducts SlowLoadRoot => this.GetAncestral<Document>( )?.LocateFileProducts( );
		/// <summary>
		/// Resolves this stub's id to the full product node; null when there is no document or no
		/// match.
		/// </summary>
		public IfcNode			FullFatNode => SlowLoadRoot?.GuidToProduct( GlobalId, Meshness.Yes );

		/// <summary>
		/// Handles two tree commands and then always passes the command to the base as well,
		/// including those it handled.
		/// </summary>
		public override int Invoke( MSG cmd, object ip, object pp )
		{
			if ( cmd == MSG.TreeCommand )
			{
				switch ( ( ( int )ip ) )
				{
					// Zooms this stub's plan portal so it faces this stub alone.
					case 2013:
						PlanView.Plan.Portal.ZoomAndFace( false, new IfcStub[] { this } );
						break;

					// Selects only the full node found for this id and expands the tree to it;
					// when no node is found, nothing happens.
					case 6309:
						if ( FullFatNode is IfcNode fatty )
							AppRootForm.InvokeCommand( PlanView, Command.SelectThisObjectOnlyExpandingTree, new SelectTheseObjectsOnlyExpandTree_Data( )
							{
								Selection	=	new IfcNode[] { fatty },
								Portal		=	Portal,
							} );
						break;
				}
			}

			return base.Invoke( cmd, ip, pp );
		}

		/// <summary>
		/// Places this stub's mesh in a display list and applies its colours, pattern, selection
		/// and transform. Without a mesh it lets the base render and picks up whatever primitive
		/// that adds.
		/// </summary>
		protected override void Render( RenderContext context )
		{
			// No mesh of its own: the base call may add meshes to the root's solid list, and the
			// mesh count taken beforehand shows whether it did.
			if ( MeshPtr == IntPtr.Zero )
			{
				var root		= ProductsRoot;
				var dList		= root.SolidDisplayList;
				var meshCount	= dList.MeshCount;

				base.Render( context );

				// The primitive and the cached root change only when the base call added meshes;
				// otherwise the earlier primitive index stays.
				if ( dList.MeshCount > meshCount )
				{
					primitive		= ( int ) dList.FindPrimitiveFor( this, meshCount );
					productRoot		= root;
				}

				return;
			}

			base.Render( context );

			var DDC	= context.DDC;
			var dc	= DDC.dc;

			// These device-context settings are set before the mesh is placed below.
			dc		.Transform		=	ObjectToWorldTransform;
			dc		.Selected		=	IsSelected;

			DDC		.Colour			(GetColourAndAlphaOverride( ColourUse.GroundDiffuse ) );
			DDC		.FigureColour	(GetColourAndAlphaOverride( ColourUse.FigureDiffuse ) );
			DDC		.Pattern		( ( uint ) patternOverrideID );

			var productsRoot	= ProductsRoot;

			// When quick-saving, the mesh goes into the root's solid list and the result is not
			// recorded, so primitive and the cached root stay as they were.
			if ( context.QuickSaving )
			{
				context	.PushDisplayList( productsRoot.SolidDisplayList );	// for compatibility with that root that we are being quick-saved to
				DDC		.DisplayList.PlaceMesh(MeshPtr, 0);
				context	.PopDisplayList		( );
			}
			else
			{
				// Caching the root here is what later lets DisplayList, Cluster and
				// SuitableForKeyhole work without walking up the tree.
				productRoot		= productsRoot;

				context			.PushDisplayList( DisplayList );
				// The placed index becomes primitive. The render record behind it then receives
				// this stub's growth direction, fraction and time range for the growth simulation.
				primitive		= ( int ) DDC.DisplayList.PlaceMesh(MeshPtr, 1);
				var renderRec	= ( int ) DDC.DisplayList.PipeInto.GetRenderRecFromMeshIndex( ( uint ) primitive );
				dc				.SetGrowthSimulations( DDC.DisplayList.PipeInto.ptr, new int[] { renderRec }, 1, growthDirection, growthAmount.fraction, growthAmount.tStart, growthAmount.tEnd );
				context			.PopDisplayList		( );
			}
		}

		public override object OnMouse( PickInfo pick, MouseChord chord )
		{
			return ReactToPick( pick, chord );
		}

		/// <summary>
		/// Builds text such as "IfcWall: m p &lt;encoded id&gt; / &lt;guid&gt;". "[::]" replaces
		/// ':' when the transform is not the identity, " m" means a live mesh and " p" a presplit
		/// mesh.
		/// </summary>
		public override string ToString( )
		{
			var word = new StringBuilder( $"{RepresentedClassID}" );
			if ( objectToWorldTransform.IsIdentity )
				word.Append( ':' );
			else
				word.Append( "[::]" );

			if ( HasMesh )
				word.Append( " m" );
			if ( IsSplit )
				word.Append( " p" );
			word.Append( ' ' );

			return $"{word}{EncodedGlobalId} / {GlobalId}";
		}

		/// <summary>
		/// World-space triangles, one group of three vertices per triangle.
		/// </summary>
		public List<IGroup<WideVector3>> GetNonIndexedWorldTriangles()
		{
			var transform = ObjectToWorldTransform.Wide;
			return GetNonIndexedTriangles( in transform );
		}

		/// <summary>
		/// Same as the world version, but translations are moved into the cluster's solar frame
		/// first.
		/// </summary>
		public List<IGroup<WideVector3>> GetNonIndexedSolarTriangles()
		{
			var transform = GetObjectToSolarTransform( );
			return GetNonIndexedTriangles( in transform );
		}

		/// <summary>
		/// Each index triple becomes its own three-vertex array, so shared vertices are copied. For
		/// example, 6 indices give 2 groups, and a stub with no mesh gives an empty list.
		/// </summary>
		private List<IGroup<WideVector3>> GetNonIndexedTriangles( in WideMatrix43 transform )
		{
			GetMeshData( out var inds, out var verts );

			var wideVerts = transform.TransformNarrowCoords( verts );
			var triCount = inds.Length;
			var ret = new List<IGroup<WideVector3>>( triCount / 3 );

			for ( var i = 0; i < triCount; i+=3 )
			{
				var tri = new WideVector3[]
				{
					wideVerts[( int )inds[i]],
					wideVerts[( int )inds[i+1]],
					wideVerts[( int )inds[i+2]],
				};

				ret.Add( new ArrayGroup<WideVector3>( tri ) );
			}

			return ret;
		}

		/// <summary>
		/// Returns a default sphere, zero centre and zero radius, when the device context reports
		/// failure or throws.
		/// </summary>
		public Sphere GetObjectSpaceSphere( IDC dc )
		{
			var sphere = default( Sphere );
			try
			{
				if ( !dc.GetMeshSphere( MeshPtr, ref sphere.Centre, ref sphere.Radius ) )
					return default;

				return sphere;
			}
			catch ( Exception )
			{
			}

			return default;
		}

		/// <summary>
		/// Maps the object-space sphere centre through the current placement; with no sphere this
		/// is the transformed origin.
		/// </summary>
		public Vector3 GetCentreWorld( IDC dc )
		{
			var t = ObjectToWorldTransform;
			var localSphere = GetObjectSpaceSphere( dc );
			return t.TransformCoord( in localSphere.Centre );
		}

		/// <summary>
		/// In this stub's own object space. With children it is the union of every non-negative
		/// meshed node in the subtree; with only a mesh it is the raw mesh box; otherwise it is
		/// empty.
		/// </summary>
		public Range3 GetObjectBoundingBox( IDC dc )
		{
			var objectBBoxMainProductObjectSpace = Range3.Empty;

			if ( Nodes.Length > 0 )
			{
				var mainProductO2W = Obj2World;
				// The inverse lets each descendant's box be expressed in this stub's object space
				// rather than in world space.
				var mainProductW2O = mainProductO2W.Inverted;
				GetObjectBoundingBoxHierarchic( dc, ref objectBBoxMainProductObjectSpace, mainProductW2O );
			}
			else if ( HasMesh )
			{
				// A stub with no children reads its box directly from the mesh, with no transform
				// applied.
				objectBBoxMainProductObjectSpace = new Range3( dc, MeshPtr );
			}

			return objectBBoxMainProductObjectSpace;
		}

		/// <summary>
		/// Adds this node's mesh when it is not negative space, then visits every child. A negative
		/// child drops only its own mesh; its descendants are still tested one by one.
		/// </summary>
		private void GetObjectBoundingBoxHierarchic( IDC dc, ref Range3 bboxMainProductObjectSpace, in Matrix44 mainProductW2O )
		{
			if ( HasMesh && !IsNegativeSpace )
			{
				// The descendant's object-to-world followed by the main product's world-to-object
				// gives descendant-to-main-object. For the main product itself this is its
				// transform times its own inverse, about the identity.
				var descendantO2W = ( Matrix44 )( ( Matrix )Obj2World * ( Matrix )mainProductW2O );
				var sub = new Range3( dc, MeshPtr, in descendantO2W );

				// Only boxes of positive Dimension are merged, so an empty mesh never widens the
				// result.
				if ( sub.Dimension > 0 )
					bboxMainProductObjectSpace.Include( sub );
			}

			foreach ( var node in Nodes )
			{
				var childStub = ( IfcStub )node;
				childStub.GetObjectBoundingBoxHierarchic( dc, ref bboxMainProductObjectSpace, mainProductW2O );
			}
		}

		/// <summary>
		/// World-space union over the subtree. Negative-space children are dropped together with
		/// everything beneath them.
		/// </summary>
		public Range3 GetWorldBoundingBox( IDC dc )
		{
			var world = Range3.Empty;
			GetWorldBoundingBoxHierarchic( dc, ref world );

			return world;
		}

		/// <summary>
		/// Same rules as the world box, but placed by each node's pristine object-to-model
		/// transform.
		/// </summary>
		public Range3 GetModelBoundingBox( IDC dc )
		{
			var model = Range3.Empty;
			GetModelBoundingBoxHierarchic( dc, ref model );

			return model;
		}

		/// <summary>
		/// Unlike the object-space version, this skips a whole negative child subtree and still
		/// includes this stub's own mesh, even when the stub is itself negative space.
		/// </summary>
		private void GetWorldBoundingBoxHierarchic( IDC dc, ref Range3 bboxWorldSoFar )
		{
			foreach ( var node in Nodes )
			{
				var childStub = ( IfcStub )node;

				var bboxDescendantWorld = Range3.Empty;
				childStub.GetWorldBoundingBoxHierarchic( dc, ref bboxDescendantWorld );

				// Each child is measured into a fresh box, so a negative child's subtree can be
				// thrown away in one piece.
				if ( bboxDescendantWorld.Dimension > 0 && !childStub.IsNegativeSpace )
					bboxWorldSoFar.Include( in bboxDescendantWorld );
			}

			if ( HasMesh )
			{
				var sub = new Range3( dc, MeshPtr, in objectToWorldTransform );

				if ( sub.Dimension > 0 )
					bboxWorldSoFar.Include( in sub );
			}
		}

		/// <summary>
		/// Same shape as the world version. It also writes each level's result into that node's
		/// stats.
		/// </summary>
		private void GetModelBoundingBoxHierarchic( IDC dc, ref Range3 bboxModelSoFar )
		{
			foreach ( var node in Nodes )
			{
				var childStub = ( IfcStub )node;

				var bboxDescendantModel = Range3.Empty;
				childStub.GetModelBoundingBoxHierarchic( dc, ref bboxDescendantModel );

				// A negative-space child and its subtree are left out of the parent's model box.
				if ( bboxDescendantModel.Dimension > 0 && !childStub.IsNegativeSpace )
					bboxModelSoFar.Include( in bboxDescendantModel );
			}

			if ( HasMesh )
			{
				var o2m = ObjectToModelPristine.Narrow;
				var sub = new Range3( dc, MeshPtr, in o2m );

				if ( sub.Dimension > 0 )
					bboxModelSoFar.Include( in sub );
			}

			// Every level with a non-empty box overwrites its own BBoxModel, so one call refreshes
			// the stored boxes across the whole subtree.
			if ( bboxModelSoFar.Dimension > 0 )
				preAndPostStats.BBoxModel = bboxModelSoFar;
		}

		/// <summary>
		/// How big the product looks: the diagonal of its mesh's corners on the screen, placed by
		/// its own transform and then objToScreen.
		/// </summary>
		internal double VisibleSizeEstimate( ViewPort3D portal, Matrix objToScreen )
		{
			// Reads the live or presplit mesh, so a split stub still gets a size.
			GetMeshData( out _, out var verts );
			var onScreen = Range2.Empty;
			// Object-to-world is applied first, then objToScreen.
			var toScreen = ( Matrix )ObjectToWorldTransform * objToScreen;
			foreach ( var vert in verts )
				onScreen.Include( Matrix.TransformCoord( vert, toScreen ).XY );
			// The length of the screen box diagonal. For example, corners spanning (0, 0) to (30,
			// 40) give 50; a stub with no vertices gives 0.
			return onScreen.IsEmpty ? 0 : ( onScreen.Max - onScreen.Min ).Length;
		}

		/// <summary>
		/// The mesh's area-weighted normals added up: norm lets opposite faces cancel (a closed
		/// cuboid gives about zero), normNonCancelling adds each normal's size on every axis.
		/// </summary>
		public void UnderstandCuboidsExperiment( IDC dc, out WideVector3 norm, out WideVector3 normNonCancelling )
		{
			// With a unit cube as a closed mesh, norm comes to about (0, 0, 0) and
			// normNonCancelling to about (2, 2, 2), because each axis has two faces of area 1.
			GetMeshData( out var inds, out var verts );
			norm = new WideVector3( );
			normNonCancelling = new WideVector3( );
			// Stepping in threes while i + 2 is still in range ignores a trailing partial triple.
			for ( int i = 0; i + 2 < inds.Length; i += 3 )
			{
				var a = verts[ inds[ i ] ].Wide;
				// Half the cross product of two edges is the triangle's area vector.
				var faceNormal = WideVector3.Cross( verts[ inds[ i + 1 ] ].Wide - a, verts[ inds[ i + 2 ] ].Wide - a ) * 0.5;
				norm += faceNormal;
				normNonCancelling += new WideVector3( Math.Abs( faceNormal.X ), Math.Abs( faceNormal.Y ), Math.Abs( faceNormal.Z ) );
			}
		}

		/// <summary>
		/// Makes the product this size in the world (the inverse of GetWorldScaling): its
		/// placement keeps its rotation and position and takes the scale the size needs.
		/// </summary>
		public void SetWorldScaling( IDC dc, in Vector3 worldScaling )
		{
			// Only rotation and translation are kept; the decomposed scaling is replaced.
			Matrix.Decompose( ObjectToWorldTransform, out var scaling, out var rotation, out var translation );
			var size = GetObjectBoundingBox( dc ).Size;
			// For each axis the new scale is the wanted world size divided by the object box size.
			// A box 3 wide with a wanted 6 gives scale 2; on a zero-size axis the wanted value
			// becomes the scale itself.
			var wanted = new Vector3(
				size.X != 0.0f ? worldScaling.X / size.X : worldScaling.X,
				size.Y != 0.0f ? worldScaling.Y / size.Y : worldScaling.Y,
				size.Z != 0.0f ? worldScaling.Z / size.Z : worldScaling.Z );
			ObjectToWorldTransform = Matrix.Recompose( wanted, rotation, translation ).Narrow;
			// Keeps the pristine model transform equal to the new placement.
			DeriveO2MFromCurrentPosition( );
		}

		/// <summary>
		/// A point inside the product to stand the camera at: above the middle of its world box,
		/// fraction of the way up from its bottom (up is -Y).
		/// </summary>
		public WideVector3 GetZoomInsideWorldPos( IDC dc, float fraction )
		{
			// Y grows downwards here. For example, with the box Y from -10 to 0 and fraction 0.25,
			// the height is 0 + (-10 - 0) * 0.25 = -2.5; fraction 0 stands on the floor and 1 at
			// the top.
			var box = GetWorldBoundingBox( dc );
			var middle = box.Lerp( );
			return new WideVector3( middle.X, box.Y.Max + ( box.Y.Min - box.Y.Max ) * fraction, middle.Z );
		}

		/// <summary>
		/// The inverse of SetWorldScaling: the scale factor times the object box size on each axis.
		/// Scale 2 on a box 3 wide gives 6; on a zero-size axis the bare scale is returned.
		/// </summary>
		public Vector3 GetWorldScaling( IDC dc )
		{
			Matrix.Decompose( ObjectToWorldTransform, out var scaling, out var rotation, out var translation );
			var objectBBox = GetObjectBoundingBox( dc );
			var objectBBoxSize = objectBBox.Size;

			if ( objectBBoxSize.X != 0.0f )
				scaling.X *= objectBBoxSize.X;

			if ( objectBBoxSize.Y != 0.0f )
				scaling.Y *= objectBBoxSize.Y;

			if ( objectBBoxSize.Z != 0.0f )
				scaling.Z *= objectBBoxSize.Z;

			return scaling;
		}

		/// <summary>
		/// With children, the move is applied as a change to the whole subtree and every pristine
		/// transform below is re-derived; a leaf sets and re-derives only itself.
		/// </summary>
		public void SetO2WAndO2MViaAPI( in Matrix44 o2w )
		{
			var hierarchic = Nodes.Length > 0;

			if ( hierarchic )
				SetO2WHierarchic( o2w );
			else
				ObjectToWorldTransform = o2w;

			DeriveO2MFromCurrentPosition( hierarchic );
		}

		/// <summary>
		/// Inherits grouping from the parent. A child of a band-b stub takes b + 1, so that
		/// SelectionAncestor walks up the same number of levels from every member and reaches the
		/// same root.
		/// </summary>
		public void ChooseSelectionGroupingBand()
		{
			if ( SelectionGroupingBand > 0 )
				return;	// already chosen for me
			// The band stays 0 when there is no stub parent or the parent is not grouped.
			if ( Parent is IfcStub parent )
				if ( parent.SelectionGroupingBand > 0 )
					SelectionGroupingBand = ( byte )( parent.SelectionGroupingBand + 1 );
				else
					SelectionGroupingBand = 0;
			else
				SelectionGroupingBand = 0;
		}

		/// <summary>
		/// 0 means the stub is ungrouped. Band 1 makes a stub the root of its own group, and each
		/// grouped generation below adds 1.
		/// </summary>
		public byte SelectionGroupingBand { get; set; }

		// note that this should never be null when called
		public IfcStub SelectionAncestor
		{
			// Walks up band - 1 parents. For example, band 3 climbs two levels, band 1 returns
			// this stub, and band 0 also returns this stub.
			get
			{
				var lump = SelectionGroupingBand;
				if ( lump == 0 )
					return this;

				var ancestor = this;

				while ( ( --lump ) > 0 )
					ancestor = ancestor?.Parent as IfcStub;

				return ancestor;
			}
		}

		/// <summary>
		/// Depth-first over grouped children only; a child with band 0 ends the descent along that
		/// branch.
		/// </summary>
		public IEnumerable<Node> DescendantsInGroup
		{
			get
			{
				foreach ( IfcStub child in Nodes )
				{
					if ( child.SelectionGroupingBand > 0 )
					{
						yield return child;

						foreach ( var descendant in child.DescendantsInGroup )
							yield return descendant;
					}
				}
			}
		}

		/// <summary>
		/// Several members of one group collapse to their shared root. A HashSet does not keep the
		/// input order.
		/// </summary>
		public static IEnumerable<IfcStub> GetDedupedSelectionAncestors( IEnumerable<IfcStub> stubs ) =>
			new HashSet<IfcStub>( stubs.Select( s => s.SelectionAncestor ) );

		/// <summary>
		/// The group root comes first, followed by its grouped descendants; an ungrouped stub is
		/// its own whole lump.
		/// </summary>
		public override IEnumerable<Node> GetSelectionLump( )
		{
			if ( SelectionGroupingBand == 0 )
				yield return this;
			else
			{
				var groupRoot = SelectionAncestor;
				yield return groupRoot;
				foreach ( var d in groupRoot.DescendantsInGroup )
					yield return d;
			}
		}

		/// <summary>
		/// Null when the stub has no PlanView; Texture, NormalMap and Nth check for this.
		/// </summary>
		internal TextureLookupManager TextureManager => PlanView?.TexAndColourManager;

		public ProductSplitDefinitions SplitDefinitions => ProductsRoot?.SplitDefinitions;

		/// <summary>
		/// Starts at the parent, so a storey never returns itself. The walk ends with null at the
		/// top of the stub tree or at a negative class id.
		/// </summary>
		public IfcStub Storey
		{
			get
			{
				var stub = this;

				do
				{
					stub = stub.Parent as IfcStub;

					if ( stub == null )
						return null;

					if ( ( int )stub.RepresentedClassID < 0 )
						return null;
				}
				while ( !typeof( IIfcBuildingStorey ).IsAssignableFrom( stub.RepresentedType ) );

				return stub;
			}
		}

		/// <summary>
		/// Unlike Storey, this tests the stub itself first, so a building returns itself.
		/// </summary>
		public IfcStub Building
		{
			get
			{
				var stub = this;

				do
				{
					if ( ( int )stub.RepresentedClassID < 0 )
						return null;

					if ( typeof( IIfcBuilding ).IsAssignableFrom( stub.RepresentedType ) )
						break;

					stub = stub.Parent as IfcStub;
				}
				while ( stub != null );

				return stub;
			}
		}

		public override bool IsNegativeSpace => RepresentedClassID.IsNegativeSpace( );

		/// <summary>
		/// A split stub still counts as meshy because its geometry lives in presplitMeshPtr.
		/// </summary>
		public override bool MeshyNode => HasMesh || IsSplit;

		/// <summary>
		/// Builds the outline from the sanitized world-space mesh, viewed through w2we; addToBBox
		/// is passed on to GetSilhouetteFast unchanged.
		/// </summary>
		internal SilhouetteContours GetSilhouette( RenderContext context, in WideMatrix43 w2we, WideRange2? addToBBox = null )
		{
			GetSanitizedWorldMesh( context.DDC.dc, out List<uint> indsList, out List<WideVector3> wideVerts );

			return SilhouetteContours.GetSilhouetteFast( context, indsList, wideVerts, excludeNegatives, in w2we, addToBBox );
		}

		/// <summary>
		/// Uses the current world placement and the default stats options.
		/// </summary>
		public void GetSanitizedWorldMesh( IDC dc, out List<uint> indsList, out List<WideVector3> wideVerts )
		{
			GetSanitizedMesh( dc, objectToWorldTransform.Wide, out indsList, out wideVerts, StatsOptions.DefaultOptions );
		}

		public void GetSanitizedMesh( IDC dc, in WideMatrix43 transform, out List<uint> indsList, out List<WideVector3> wideVerts, StatsOptions stats )
		{
			GetMeshData( out var inds, out var verts );

			indsList = new List<uint>( inds );	// ensure a mutable List
			wideVerts = transform.TransformNarrowCoords( verts );

			// Sanitizing may rewrite the index list; the vertex list is passed as is.
			IfcPreAndPostStats.SanitizeGeometry( ref indsList, wideVerts, dc, false, stats );
		}

		/// <summary>
		/// Bounding-box and relative-position stats come first, then the mesh and silhouette stats,
		/// then volumes summed over the subtree.
		/// </summary>
		public void RecalcPostStats( RenderContext context, StatsOptions options, Calculate silhouettes )
		{
			// A stub without a global id is skipped entirely.
			if ( GlobalId.Equals( Guid.Empty ) )
				return;

			// The old cursor comes back at the end of this method.
			var oldCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			if ( options.GenerateBoundingBoxStats )
			{
				var bboxTimer = options.Time( StatsArea.BoundingBox, true );
				CalculateRelativePos( context.DDC.dc );
				bboxTimer.Stop( );
			}

			RecalcPostStatsMain( context, options, silhouettes );
			SumVolumeStats( context.DDC.dc, out float? volumeNet, out float? volumeGross, options );

			// A null total leaves the stored volume untouched.
			if ( volumeNet != null )
				preAndPostStats.NetVolume = ( float )volumeNet;

			if ( volumeGross != null )
				preAndPostStats.GrossVolume = ( float )volumeGross;

			Cursor.Current = oldCursor;
		}

		/// <summary>
		/// With positiveOnly false, every descendant stub is returned, including negatives and
		/// aggregates.
		/// </summary>
		private IEnumerable<IfcStub> MeshyDescendants( bool positiveOnly )
		{
			var retVal = this.Descendants.OfType<IfcStub>( );
			if ( positiveOnly )
				retVal = retVal.Where( stub => stub.MeshyNode && !stub.IsNegativeSpace );
			return retVal;
		}

		/// <summary>
		/// A meshy stub measures only itself. An aggregate measures all its positive meshy
		/// descendants and may first build aggregate silhouettes.
		/// </summary>
		private void RecalcPostStatsMain( RenderContext context, StatsOptions options, Calculate silhouetteCalc )
		{
			List<IfcStub> meshStubs = null;
			if ( MeshyNode )
				meshStubs = new List<IfcStub>( ) { this };
			else
			{
				// Aggregates only: horizontal silhouettes need Net stats to be generated.
				meshStubs = MeshyDescendants( positiveOnly: true ).ToList( );
				if ( silhouetteCalc != Calculate.No )
				{
					if ( options.Generating( StatsArea.Net ) )
						GenerateHorizontalSilhouetteStatsForAggregates( context, silhouetteCalc );
					// The forwards silhouette is rebuilt when asked for outright, or when none is
					// stored yet.
					if ( silhouetteCalc == Calculate.Yes || !preAndPostStats.HasForwardsSilhouette )
						GenerateOneForwardSilhouetteStatsForAggregates( context, silhouetteCalc );
				}
			}
			if ( options.GenerateNetStats || options.GenerateBoundingBoxStats )
			{
				// Records whether the combined mesh below belongs to an aggregate.
				outputPic = !MeshyNode;

				var meshCombTimer				= options.Time( StatsArea.CombineMeshes, true );
				// The combined meshes are in world units: planes closer than a thousandth of one
				// share a bucket.
				double objectRound				= 0.001;
				// Overlap cancellation runs only when net stats are wanted; bounding-box stats
				// alone use the plain gathered indices.
				var ( finalIndsList, finalVerts )= CombineMeshes( meshStubs, context, options, objectRound, options.GenerateNetStats );
				meshCombTimer					.Stop( );

				if ( finalIndsList.Count > 0 )
				{
					// An aggregate's horizontal silhouette is produced above, so only a meshy stub
					// without one asks for it to be stored here.
					bool storeAsHorizontal = MeshyNode && !preAndPostStats.HasHorizontalSilhouette;
					preAndPostStats.GenerateStubOnlyTakeOffStats( ( IHasStats )this, finalIndsList, finalVerts, context, Obj2World.Wide, options, classID, storeAsHorizontal );
				}
			}
		}

		/// <summary>
		/// Gathers world triangles into plane buckets. It returns either the cancelled result, with
		/// new vertices, or all the bucketed indices over the shared vertex list.
		/// </summary>
		private static (List<uint> finalIndsList, List<WideVector3> outVerts ) CombineMeshes( List<IfcStub> meshStubs, RenderContext context, StatsOptions options, double objectRound, bool applyCancellation )
		{
			GetCombinedMeshWorldData( context.DDC.dc, meshStubs, objectRound, out var triIndsByPlane, out var verts );
			// Bucket boxes are padded before cancelling.
			if ( applyCancellation )
			{
				triIndsByPlane.PadBBoxes( );
				CancelZFighters( context.DDC, triIndsByPlane, verts, out var indsOut, out var vertsOut );
				return ( indsOut, vertsOut );
			}
			else
			{
				var indsOut = triIndsByPlane.GatherIndices( );
				return ( indsOut, verts );
			}
		}

		/// <summary>
		/// A meshy stub reports its own volumes only when it has some. An aggregate starts from
		/// zero and adds up its children.
		/// </summary>
		private void SumVolumeStats( IDC dc, out float? volumeNet, out float? volumeGross, StatsOptions options )
		{
			volumeNet = null;
			volumeGross = null;

			if ( MeshyNode )
			{
				if ( preAndPostStats.AnyVolumeStats )
				{
					volumeNet = preAndPostStats.NetVolume;
					volumeGross = preAndPostStats.GrossVolume;
				}
			}
			else
			{
				volumeNet	=	0.0f;
				volumeGross	=	0.0f;

				foreach ( var node in Nodes )
				{
					var childStub = ( IfcStub )node;

					// Only meshy negative children are skipped; a negative aggregate is still
					// added.
					if ( childStub.MeshyNode && childStub.IsNegativeSpace )
						continue;

					childStub.SumVolumeStats( dc, out float? volumeNetChild, out float? volumeGrossChild, options );
					// Nullable addition, so one null child makes the total null, and
					// RecalcPostStats then keeps the old value.
					volumeNet	= volumeNet		+ volumeNetChild;
					volumeGross	= volumeGross	+ volumeGrossChild;
				}
			}
		}

		/// <summary>
		/// Horizontal oriented rectangle of this stub's own mesh only. Null when there are no
		/// vertices.
		/// </summary>
		public WideVector2[] GetHorizontalOBBNonHierarchic( IDC dc, Vector3[] vertsObj = null )
		{
			if ( vertsObj == null )
				GetMeshData( out _, out vertsObj );

			if ( vertsObj.Length == 0 )
				return null;

			var transform = ObjectToWorldTransform.Wide;
			var vertsWide = new List<WideVector2>( vertsObj.Length );

			// Only X and Z are kept, since Y is the vertical axis here.
			for ( var i = 0; i < vertsObj.Length; i++ )
				vertsWide.Add( transform.TransformCoordXZ( vertsObj[ i ] ) );

			return IfcPreAndPostStats.RotatingCalipers.BestRectangleFor( vertsWide );
		}

		/// <summary>
		/// Starts outside any wanted aggregate, so only aggregates with Net permission, and the
		/// stubs below them, produce silhouettes. They are seen through the footprint camera of
		/// this stub's placement.
		/// </summary>
		internal void GenerateHorizontalSilhouetteStatsForAggregates( RenderContext context, Calculate store )
		{
			if ( store == Calculate.No )
				return;

			var anyStats = StatsOptions.For( StatsID );
			GenerateSilhouetteStatsForAggregatesRecursive( context, insideWantedAggregate: false, IfcPreAndPostStats.W2WEFootprint( Obj2World.Wide ), store, StatsArea.Net, StatsArea.HSilhouetteForAggregates, null );
		}

		/// <summary>
		/// Computes one forward silhouette for this aggregate and stores it on this stub alone.
		/// </summary>
		internal void GenerateOneForwardSilhouetteStatsForAggregates( RenderContext context, Calculate store )
		{
			// Stubs with their own geometry get no aggregate forward silhouette.
			if ( MeshyNode )
				return;     // NO!

			var anyStats = StatsOptions.For( StatsID );
			// Without Net generation nothing is done.
			if ( !anyStats.Generating( StatsArea.Net ) )
				return;     // for now stop at this - other stats currently don't generate in pipelines even IF wanted

			var timer = anyStats.Time( StatsArea.FSilhouetteForAggregates, true );

			var w2w = Obj2World.Wide;
			var (w2wEyeRotation, w2wEye) = IfcPreAndPostStats.GetSilhouetteMatrices( this, context );
			timer.Stop( );

			// Calculate.No stops any horizontal stores lower down; every stub below counts as
			// wanted from the start.
			var silhouette = GenerateSilhouetteStatsForAggregatesRecursive( context, insideWantedAggregate: true, w2wEye, Calculate.No, StatsArea.Net, StatsArea.FSilhouetteForAggregates, null );
			if ( silhouette != null )
				preAndPostStats.StoreSilhouetteStatsAsForwards( context, silhouette, null );
		}

		/// <summary>
		/// Returns the silhouette of this node's subtree seen through cameraRotation, or null. It
		/// may also store horizontals on the way back up, following storeAsHorizontal.
		/// </summary>
		private SilhouetteContours GenerateSilhouetteStatsForAggregatesRecursive( RenderContext context, bool insideWantedAggregate, WideMatrix43 cameraRotation,
			Calculate storeAsHorizontal, StatsArea permissionArea, StatsArea timingArea, IfcPreAndPostStats.GetOBBFn getOBB )
		{
			var anyStats = StatsOptions.For( StatsID );
			var timer = anyStats.Timer( timingArea ); timer.Start( );
			SilhouetteContours silhouette;

			// A meshy stub contributes only inside a wanted aggregate and only when permissionArea
			// is generated.
			if ( MeshyNode )
			{
				if ( insideWantedAggregate && anyStats.Generating( permissionArea ) )
					silhouette	=	GetSilhouette( context, cameraRotation );
				else
					silhouette	=	null;
			}
			else
			{
				// The first permitted aggregate on the way down makes its whole subtree wanted.
				if ( !insideWantedAggregate && anyStats.Generating( permissionArea ) )
					insideWantedAggregate = true;

				var childSilhouettes = new List<SilhouetteContours>( );
				// The timer is stopped while children run, so each level times only its own work.
				timer.Stop( );
				foreach ( var node in Nodes )
				{
					var childNode = node as IfcStub;	// my children are same spec as me
					if ( childNode != null )
					{
						var childSilhouette = childNode.GenerateSilhouetteStatsForAggregatesRecursive( context, insideWantedAggregate, cameraRotation, storeAsHorizontal, permissionArea, timingArea, getOBB );
						if ( childSilhouette != null )
						{
							if ( !childNode.IsNegativeSpace )
								childSilhouettes.Add( childSilhouette );
						}
					}
				}

				// Children were still visited, so permitted aggregates lower down have stored
				// their own results before this returns.
				if ( !insideWantedAggregate )	// don't generate
					return null;

				timer.Start( );

				// Two or more child outlines are merged into one; a single one is used as is, and
				// none gives null.
				if ( childSilhouettes.Count > 1 )
				{
					Action clipCallback = null;

					// Now we've collected all the individual object silhouettes, merge them to make the set of
					// silhouettes for the whole building or whole set of buildings.
					silhouette = SilhouetteContours.MergeSilhouettesViaClipper( childSilhouettes, ref clipCallback, 16384.0, true );
				}
				else
					silhouette = childSilhouettes.FirstOrDefault( );
			}

			if ( silhouette != null )
			{
				// && binds tighter than ||, so this means Yes, or IfMissing when no horizontal
				// silhouette is stored yet.
				if ( storeAsHorizontal == Calculate.Yes || storeAsHorizontal == Calculate.IfMissing && !preAndPostStats.HasHorizontalSilhouette )
					preAndPostStats.StoreSilhouetteStatsAsHorizontals( context, silhouette, null );
			}

			timer.Stop( );
			return silhouette;
		}

		/// <summary>
		/// Starts each run with an empty dictionary of wanted views.
		/// </summary>
		internal void GenerateComplicatedForwardSilhouetteStatsForAggregates( RenderContext context, Calculate store )
		{
			GenerateForwardsSilhouetteStatsForAggregatesRecursive( context, new Dictionary<WideMatrix43, int>( ), StatsArea.Net, StatsArea.FSilhouetteForAggregates );
		}

		/// <summary>
		/// dict counts, for each rounded view key, how many stubs on the current path from the top
		/// want that view. Meshy stubs compute a silhouette for every key in dict, aggregates merge
		/// their children's results per key, and each wanting stub stores the silhouette for its
		/// own key.
		/// </summary>
		private ConcurrentDictionary<WideMatrix43, SilhouetteContours> GenerateForwardsSilhouetteStatsForAggregatesRecursive( RenderContext context, Dictionary<WideMatrix43, int> dict, StatsArea permissionArea, StatsArea timingArea )
		{
			var anyStats = StatsOptions.For( StatsID );
			var timer = anyStats.Timer( timingArea ); timer.Start( );

			// Stays the identity when this stub does not want a view, in which case the key is
			// never used.
			var key = WideMatrix43.Identity;
			// A stub wants its own forward view only when Net is permitted, its transform is not
			// blank and it has a footprint angle.
			var wanted = anyStats.Generating( permissionArea ) && !Obj2World.IsBlank && Stats.HasFootprintAngle;

			if ( wanted )
			{
				// Rounding to 5 places lets stubs with almost the same view share one key, and so
				// one silhouette.
				key = IfcPreAndPostStats.W2WEForwards( this, context, Obj2World.Wide ).Rounded( 5 );
				dict.TryGetValue( key, out var users );
				// Already wanted by an ancestor: this key's silhouettes are built once for both.
				// For example, a building and its storey with the same key K take the count of K
				// to 2.
				if ( users > 0 )
					fSilhouettesAvoided++;
				dict[ key ] = users + 1;
			}

			// Recorded before this node's work, while the dictionary holds every key wanted on the
			// current path.
			fMaxDict = System.Math.Max( fMaxDict, dict.Count );

			var silhouettes = new ConcurrentDictionary<WideMatrix43, SilhouetteContours>( );

			if ( MeshyNode )
			{
				// One sanitized mesh serves every wanted view.
				if ( wanted && dict.Keys.Any( ) )
				{
					GetSanitizedWorldMesh( context.DDC.dc, out var indsList, out var wideVerts );

					foreach ( var w2we in dict.Keys )
					{
						silhouettes[ w2we ] = SilhouetteContours.GetSilhouetteFast( context, indsList, wideVerts, excludeNegatives, in w2we, null );
						Interlocked.Increment( ref fSilhouettesCalculated );
					}
				}
			}
			else
			{
				var childSilhouettes = new Dictionary<WideMatrix43, List<SilhouetteContours>>( );
				// Every key gets a list, so the per-key lookups below always find one, even when
				// no child contributes.
				foreach ( var w2we in dict.Keys )
					childSilhouettes[ w2we ] = new List<SilhouetteContours>( );

				foreach ( IfcStub childNode in Nodes )
				{
					if ( childNode != null )
					{
						timer.Stop( );
						var childResults = childNode.GenerateForwardsSilhouetteStatsForAggregatesRecursive( context, dict, permissionArea, timingArea );
						timer.Start( );

						// A negative child was still visited, so it has stored its own stats, but
						// its outlines do not join this subtree.
						if ( !childNode.IsNegativeSpace )
						{
							foreach ( var w2we in dict.Keys )
							{
								childResults.TryGetValue( w2we, out var childSilhouette );
								if ( childSilhouette != null )
									childSilhouettes[ w2we ].Add( childSilhouette );
							}
						}
					}
				}

				// The same merge rule is applied separately for each key.
				foreach ( var w2we in dict.Keys )
				{
					var list = childSilhouettes[ w2we ];
					if ( list.Count > 1 )
					{
						Action clipCallback = null;
						silhouettes[ w2we ] = SilhouetteContours.MergeSilhouettesViaClipper( list, ref clipCallback, 16384.0, true );
					}
					else
						silhouettes[ w2we ] = list.FirstOrDefault( );
				}
			}

			// This stub's claim on its key is released once its subtree is done, so siblings
			// visited later no longer compute it. In the building example, the count of K returns
			// from 2 to 1 after the storey.
			if ( wanted )
			{
				dict.TryGetValue( key, out var remaining );
				remaining--;
				if ( remaining > 0 )
					dict[ key ] = remaining;
				else
					dict.Remove( key );

				// Null when the subtree produced nothing for this key.
				silhouettes.TryGetValue( key, out var own );
				if ( own != null )
					preAndPostStats.StoreSilhouetteStatsAsForwards( context, own, null );
			}

			timer.Stop( );
			return silhouettes;
		}

		/// <summary>
		/// All stubs append their world vertices to one shared list, and their triangles are filed
		/// into plane buckets at objectRound tolerance.
		/// </summary>
		private static void GetCombinedMeshWorldData( IDC dc, List<IfcStub> stubs, double objectRound, out PlanesDictionary trisByPlane, out List<WideVector3> worldVerts )
		{
			trisByPlane = new PlanesDictionary( objectRound );
			worldVerts = new List<WideVector3>( );

			foreach ( var stub in stubs )
				trisByPlane.AddStubGeometry( stub, worldVerts, dc );
		}

		/// <summary>
		/// After cancellation, each bucket writes its triangles out as fresh vertices. The index
		/// list is then simply 0 to count - 1 before identical vertices are merged.
		/// </summary>
		private static void CancelZFighters( DDC ddc, PlanesDictionary indsIn, List<WideVector3> vertsIn, out List<uint> indsOut, out List<WideVector3> vertsOut )
		{
			vertsOut = new List<WideVector3>( vertsIn.Count );
			// The cancellation runs on the buckets before they are read out.
			indsIn.CancelSlices( vertsIn, ddc );

			foreach ( var slices in indsIn.Values )
				slices.EmptyInto( vertsOut, vertsIn );

			var vertCount = vertsOut.Count;
			indsOut = new List<uint>( vertCount );

			// One index per output vertex. For example, 2 triangles give 6 vertices and indices 0
			// to 5.
			for ( uint i = 0; i < vertCount; i++ )
				indsOut.Add( i );

			// Duplicate vertices are merged.
			IfcPreAndPostStats.CompactIdenticalVertices( indsOut, vertsOut, false, null );
		}

		/// <summary>
		/// A silhouette paired with its 2D box, used as an octree item.
		/// </summary>
		private class SilhouetteFruit
		{
			public IfcStub					stub			{ get; private set; }
			public SilhouetteContours		silhouette		{ get; private set; }
			private WideRange2				bbox;
			public WideRange2				BBox			=> bbox;
			public SilhouetteFruit( SilhouetteContours silhouette, in WideRange2 bbox )
			{
				this.silhouette		=	silhouette;
				this.bbox			=	bbox;
			}

			/// <summary>
			/// Fewer than two fruits gives the single one, or null for none. Otherwise the contours
			/// are merged and the box is the union of the input boxes.
			/// </summary>
			public static SilhouetteFruit Merge( List<SilhouetteFruit> fruits, DDC ddc )
			{
				if ( fruits.Count < 2 )
					return fruits.FirstOrDefault( );

				var bbox = WideRange2.Empty;
				var contours = new List<SilhouetteContours>( fruits.Count );
				foreach ( var fruit in fruits )
				{
					contours.Add( fruit.silhouette );
					bbox.Include( in fruit.bbox );
				}

				Action clipCallback = null;

				return new SilhouetteFruit( SilhouetteContours.MergeSilhouettesViaClipper( contours, ref clipCallback, 16384.0, true ), in bbox );
			}
		}

		/// <summary>
		/// Builds each stub's silhouette through w2we and files it in an octree by its flat box.
		/// The tree's extent is planned from the union of all those boxes.
		/// </summary>
		internal static Apex.RootOctree MakeOctreeOfSilhouettes( RenderContext context, List<IfcStub> meshStubs, WideMatrix43 w2we )
		{
			var extent = WideRange2.Empty;
			var fruits = new List<SilhouetteFruit>( meshStubs.Count );
			foreach ( var stub in meshStubs )
			{
				var silhouette = stub.GetSilhouette( context, w2we );
				// Only the X and Y of the silhouette box are used.
				var stubBbox = silhouette.BoundingBox.XY;
				extent.Include( in stubBbox );
				fruits.Add( new SilhouetteFruit( silhouette, in stubBbox ) );
			}

			var octree = new Apex.RootOctree( );
			{
				// The extent is planned from the union box's corners and closed with EndPlan
				// before any item is added.
				octree.PlanExtent( extent.Min.XY0 );
				octree.PlanExtent( extent.Max.XY0 );

				octree.EndPlan( );

				foreach ( var segment in fruits )
				{
					// Items sit in a flat slab at Z = 0, so the octree separates them only in X
					// and Y.
					var stubBbox = new WideRange3( )
					{
						X = segment.BBox.X,
						Y = segment.BBox.Y,
						Z = new WideRange1( 0.0 )
					};

					octree.AddItem( segment, stubBbox );
				}

				return octree;
			}
		}

		/// <summary>
		/// Merges bottom-up: each cell's fruits are merged together with the merged results of its
		/// sub-cells, and the result is passed to the enclosing cell.
		/// </summary>
		internal static SilhouetteContours MergeOctreeSilhouettes( Apex.RootOctree octree, RenderContext context )
		{
			SilhouetteContours ret = null;
			var stack = new Stack<List<SilhouetteFruit>>( );

			// Entering a cell opens a new list holding that cell's own fruits.
			Action<List<object>, int> pushOnDescendTicket = ( fruits, depth ) =>
			{
				// A cell with no items gets an empty list, so its merge gives null.
				var list = fruits?.Cast<SilhouetteFruit>( ).ToList( ) ?? new List<SilhouetteFruit>( );
				stack.Push( list );
			};

			// Leaving a cell merges its list and hands the result to the enclosing cell; at the
			// outermost cell it becomes the answer.
			Action<List<object>, int> pushOnReturnTicket = ( fruits, depth ) =>
			{
				var merged = SilhouetteFruit.Merge( stack.Pop( ), context.DDC );

				// The merged result may be null, and it is added to the parent list as is.
				if ( stack.Count > 0 )
					stack.Peek( ).Add( merged );
				else
					ret = merged?.silhouette;
			};

			octree.DepthFirstCallbacks( pushOnDescendTicket, pushOnReturnTicket );

			return ret;
		}

		/// <summary>
		/// How silhouette results are stored: No never stores, Yes always does, and IfMissing only
		/// when nothing is stored yet.
		/// </summary>
		public enum Calculate
		{
			No,
			Yes,
			IfMissing,
		}

		// Used by take off percent and other offsite filter to ensure that stats are available for shifted objects
		public void FindMissingQuantities( RenderContext context, ClassID statsID )
		{
			// Stats are recomputed only when an area is wanted and not yet present; IfMissing
			// keeps any forwards and horizontal silhouettes already stored.
			var options = StatsOptions.For( statsID );
			var missingBoundingBox = options.GenerateBoundingBoxStats && ! Stats.HasOBBStats;
			var missingNetStats = options.GenerateNetStats && !Stats.HasNetStats;

			if ( missingBoundingBox || missingNetStats )
				RecalcPostStats( context, options, Calculate.IfMissing );
		}

		/// <summary>
		/// Marks the products root as not built, which makes SuitableForKeyhole false for every
		/// stub of that root until it is rebuilt.
		/// </summary>
		public override void CauseRebuild( )
		{
			var root = ProductsRoot;

			if ( root != null )
				root.Built = false;
		}

		/// <summary>
		/// Falls back to the presplit mesh, so split stubs still report geometry.
		/// </summary>
		public void GetMeshData( out uint[] inds, out Vector3[] verts )
		{
			GetMeshData( EitherMesh, out inds, out verts );
		}

		public void GetMeshData( out uint[] inds, out Vector3[] verts, out uint[] faceColours )
		{
			GetMeshData( EitherMesh, out inds, out verts, out faceColours );
		}

		/// <summary>
		/// A zero pointer gives empty arrays. Otherwise the sizes are read first, so the arrays can
		/// be allocated before the data is copied in.
		/// </summary>
		public static void GetMeshData( IntPtr mesh, out uint[] inds, out Vector3[] verts )
		{
			if ( mesh == IntPtr.Zero )
			{
				inds = new uint[ 0 ];
				verts = new Vector3[ 0 ];
				return;
			}

			var indCount = 0;
			var vertCount = 0;
			var facesCount = 0;
			DirectX.MeshGetStats.Invoke( mesh, ref indCount, ref vertCount, ref facesCount );

			inds		= new uint[ indCount ];
			verts		= new Vector3[ vertCount ];
			DirectX.MeshGetData.Invoke( mesh, inds, verts, null );
		}

		/// <summary>
		/// faceColours is null when the mesh reports no faces. This overload has no zero-pointer
		/// check.
		/// </summary>
		public static void GetMeshData( IntPtr mesh, out uint[] inds, out Vector3[] verts, out uint[] faceColours )
		{
			var indCount = 0;
			var vertCount = 0;
			var facesCount = 0;
			DirectX.MeshGetStats.Invoke( mesh, ref indCount, ref vertCount, ref facesCount );

			inds		= new uint[ indCount ];
			verts		= new Vector3[ vertCount ];
			faceColours	= facesCount > 0 ? new uint[facesCount] : null;
			DirectX.MeshGetData.Invoke( mesh, inds, verts, faceColours );
		}

		/// <summary>
		/// Same value as ObjectToWorldTransform.
		/// </summary>
		[ ApexResource( 211 ) ]	public Matrix44		Obj2World => ObjectToWorldTransform;

		/// <summary>
		/// Returns the field by reference, so callers change this stub's stats in place.
		/// </summary>
		public ref IfcPreAndPostStats Stats => ref preAndPostStats;

		/// <summary>
		/// Uses the root cached by Render, else searches the ancestors.
		/// </summary>
		public IIfcProductRoot ProductsRoot => productRoot ?? this.GetAncestral<IIfcProductRoot>( );

		#region Diagnostics
		/// <summary>
		/// Each of these counts returns -1 when the stub has no PlanView, and reads either the max
		/// or the min level of detail.
		/// </summary>
		[ ApexResource( 2029 ) ]public int MeshIndexCount
		{
			get
			{
				if ( PlanView == null )
					return -1;

				PlanView.DDC.dc.GetMeshStats( EitherMesh, out var indexCount, out _, out _, Plan.View.LodMode.Max );
				return indexCount;
			}
		}

		[ ApexResource( 2033 ) ]public int MeshIndexCountMinLod
		{
			get
			{
				if ( PlanView == null )
					return -1;

				PlanView.DDC.dc.GetMeshStats( EitherMesh, out var indexCount, out _, out _, Plan.View.LodMode.Min );
				return indexCount;
			}
		}

		[ ApexResource( 2040 ) ]public int MeshVertexCount
		{
			get
			{
				if ( PlanView == null )
					return -1;

				PlanView.DDC.dc.GetMeshStats( EitherMesh, out _, out var vertCount, out _, Plan.View.LodMode.Max );
				return vertCount;
			}
		}

		[ ApexResource( 2045 ) ]public int MeshVertexCountMinLod
		{
			get
			{
				if ( PlanView == null )
					return -1;

				PlanView.DDC.dc.GetMeshStats( EitherMesh, out _, out var vertCount, out _, Plan.View.LodMode.Min );
				return vertCount;
			}
		}

		[ ApexResource( 2141 ) ]public int MeshFaceColourCount
		{
			get
			{
				if ( PlanView == null )
					return -1;

				PlanView.DDC.dc.GetMeshStats( EitherMesh, out _, out _, out var faceColourCount, Plan.View.LodMode.Max );
				return faceColourCount;
			}
		}
		#endregion // Diagnostics

		#region Interface to MASD
		[ ApexResource( 2151 ) ] public string _VolumeStats		=> preAndPostStats.VolumesString	( ProductsRoot );
		[ ApexResource( 2152 ) ] public string _AreaStats		=> preAndPostStats.AreasString		( ProductsRoot );
		[ ApexResource( 2153 ) ] public string _LengthStats		=> preAndPostStats.LengthsString	( ProductsRoot, PlanView );
		[ ApexResource( 2154 ) ] public string _AngleStats		=> preAndPostStats.AnglesString		( ProductsRoot );


		[ApexResource(3154)]
		public string AllStats
		{
			get
			{
				// The four stat blocks separated by dashed lines, then the representation the
				// stats came from.
				return $"{_VolumeStats}\r\n--------\r\n{_AreaStats}\r\n--------\r\n{_LengthStats}\r\n--------\r\n{_AngleStats}\r\n--------\r\nFrom Rep {preAndPostStats.FromIfcRepresentation}";
			}
		}

		[ ApexResource( 2155 ) ] public string _BotMidModel		=> $"{preAndPostStats.BottomMiddleModel}";
		[ ApexResource( 2156 ) ] public string _RelPos			=> $"{preAndPostStats.RelativePos}";
		[ ApexResource( 2157 ) ] public string _BBoxModel		=> $"{preAndPostStats.BBoxModel}";

		/// <summary>
		/// Encoded form of the same global id that ToString also prints.
		/// </summary>
		[ ApexResource( 298 ) ] public string EncodedGlobalId =>  EncodeGuid( in globalId );

		[ ApexResource( 380 ) ] public Guid GlobalId { get { return globalId; } set { globalId = value; } }

		/// <summary>
		/// Fraction 1 with no time range.
		/// </summary>
		private GrowthFactor growthAmount = new( 1.0f );

		/// <summary>
		/// Either a fixed fraction, or a start and end time with fraction 1. It is stored as a pair
		/// of two equal values for a fraction and two different values for a time range.
		/// </summary>
		public struct GrowthFactor : ISerializePacket
		{
			public float fraction;
			public float tStart;
			public float tEnd;
			public GrowthFactor( float fraction )
			{
				this.fraction = fraction;
				this.tStart = 0.0f;
				this.tEnd = 0.0f;
			}
			public GrowthFactor( float tStart, float tEnd )
			{
				this.fraction = 1.0f;
				this.tStart = tStart;
				this.tEnd = tEnd;
			}

			public void Write( WritePacket packet )
			{
				// For example, GrowthFactor(0.5f) writes 0.5 twice, and GrowthFactor(0.2f, 0.8f)
				// writes 0.2 then 0.8.
				if ( tStart != tEnd )
				{
					packet.Write( tStart );
					packet.Write( tEnd );
				}
				else
				{
					packet.Write( fraction );
					packet.Write( fraction );
				}
			}

			public void Read( ReadPacket packet )
			{
				// The pair is read back as the min and max of a range.
				var fractionRange = Range1.Empty;
				fractionRange.Read( packet );
				// Equal ends mean a fraction; different ends mean a time range. A time range whose
				// start equals its end therefore comes back as a fraction.
				if ( fractionRange.Min == fractionRange.Max )
				{
					fraction = fractionRange.Min;
					tStart = 0.0f;
					tEnd = 0.0f;
				}
				else
				{
					fraction = 1.0f;
					tStart = fractionRange.Min;
					tEnd = fractionRange.Max;
				}
			}
		}

		/// <summary>
		/// Hidden is bit 256 of the node flags.
		/// </summary>
		[ ApexResource( 840 ) ] public bool IsHidden { get { return ( flags & 256 ) != 0; } }
		/// <summary>
		/// Growth direction in object space; +X by default.
		/// </summary>
		private Vector3 growthDirection = new Vector3( 1.0f, 0.0f, 0.0f );

		/// <summary>
		/// Returns copies of the stored growth settings.
		/// </summary>
		public void GetGrowthSimulationDetails( out IfcStub.GrowthFactor amount, out Vector3 direction )
		{
			amount = growthAmount;
			direction = growthDirection;
		}

		/// <summary>
		/// A null argument leaves that setting unchanged.
		/// </summary>
		public void SetGrowthSimulationDetails( IfcStub.GrowthFactor? amount, Vector3? direction, bool globalAxes )
		{
			if ( amount != null )
				growthAmount = ( IfcStub.GrowthFactor )amount;
			if ( direction != null )
			{
				if ( globalAxes )
				{
					// The direction gets the inverted transform's normal transform, so only
					// rotation and scale act on it and translation has no effect.
					Vector3 d = ( Vector3 ) direction;
					Vector3 g = new Vector3( d.X, -d.Y, d.Z );		// y global is flipped on screen

					// and now just needs rotating into object orientation
					growthDirection = Obj2World.Inverted.TransformNorm( in g );
				}
				else
					growthDirection = ( Vector3 )direction;
			}
		}

		/// <summary>
		/// Aggregates pass the request to every child first, and then change their own flag. With
		/// display lists given, the solid list primitive and every cap mention are updated as well.
		/// </summary>
		public void SetHidden( bool wantHidden, DisplayLists dLists )
		{
			if ( IsAggregate )
				foreach ( var node in Nodes )
				{
					var childStub = ( IfcStub )node;

					childStub.SetHidden( wantHidden, dLists );
				}

			if ( IsHidden == wantHidden )
				return;

			// XOR is only reached when the flag differs from the wish, so it always lands on the
			// wanted value.
			flags ^= 256;

			// Without display lists only the flag changes.
			if ( dLists == null )
				return;

			var root = ProductsRoot;
			var solid = root?.SolidDisplayList;

			if ( solid == null )
				return;

			var dc = solid.dc;

			// The solid list is recorded so the caller knows which lists changed.
			dLists	.Add				( solid.ptr);
			dc		.SetPrimitiveState	( solid.ptr, primitive, DisplayState );

			// Caps in plane cuts follow the same hidden or shown state.
			if ( mentionsInPlaneCaps != null )
				foreach ( var mention in mentionsInPlaneCaps )
					dc.SetPrimitiveState( mention.capsDList.ptr, ( int )mention.capPrimitive, DisplayState );
		}

		[ ApexResource( 841 ) ] public bool IsTransparent { get { return ( flags & 512 ) != 0; } }

		/// <summary>
		/// A stub with neither a live nor a presplit mesh.
		/// </summary>
		public bool IsAggregate => ! HasMesh && ! IsSplit;

		/// <summary>
		/// Same pattern as SetHidden. When the stub is hidden, only the flag changes, and the
		/// display is left for when it is shown again.
		/// </summary>
		public void SetTransparent( bool wantTransparent, DisplayLists dLists )
		{
			if ( IsAggregate )
				foreach ( var node in Nodes )
				{
					var childStub = ( IfcStub )node;

					childStub.SetTransparent( wantTransparent, dLists );
				}

			if ( IsTransparent == wantTransparent )
				return;

			// Reached only when the flag differs, so the XOR sets it as wanted.
			flags ^= 512;

			if ( dLists == null )
				return;

			if ( IsHidden )
				return;

			var root = ProductsRoot;
			var solid = root.SolidDisplayList;

			if ( solid == null )
				return;

			var dc = solid.dc;

			dLists	.Add				( solid.ptr );
			dc		.SetPrimitiveState	( solid.ptr, primitive, DisplayState );

			if ( mentionsInPlaneCaps != null )
			{
				var displayState = DisplayState;

				// Plane caps never show as transparent; they are drawn solid instead.
				if ( displayState == DisplayState.Transparent )
					displayState = DisplayState.Solid;

				foreach ( var mention in mentionsInPlaneCaps )
					dc.SetPrimitiveState( mention.capsDList.ptr, ( int )mention.capPrimitive, displayState );
			}
		}

		/// <summary>
		/// The base always receives false for compress; the id is then read from the assigned
		/// attributes.
		/// </summary>
		public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
		{
			base.AssignAttributes( parent, context, false );
			globalId			= GetGuid( this, 0 );
		}

		public ClassID RepresentedClassID
		{
			get	{ return classID;  }
			set	{ classID = value; }
		}

		/// <summary>
		/// Two class ids count as a project.
		/// </summary>
		public bool RepresentsProject
		{
			get { return RepresentedClassID == ClassID.IfcProject || RepresentedClassID == ClassID.IfcProject4; }
		}

		public Type RepresentedType { get { return RepresentedClassID.ApexType( ); } }

		public int PredefinedType
		{
			get { return predefinedType; }
			set { predefinedType = value; }
		}

		// Each stub object knows how to render their bit of the spatial structure.
		public IntPtr MeshPtr
		{
			// May point at a mesh shared with other stubs; OwnedMesh is set only when this stub
			// owns the mesh.
			get { return meshPtr; }
			set { meshPtr = value; }
		}

		/// <summary>
		/// Undoes HideMeshPtrForSplitting: the presplit mesh becomes live again, and IsSplit turns
		/// false.
		/// </summary>
		public void ReinstateMesh( )
		{
			if ( presplitMeshPtr != IntPtr.Zero )
			{
				meshPtr			= presplitMeshPtr;
				presplitMeshPtr	= default;
			}
		}

		/// <summary>
		/// When the stub has no project data, the fallback scale is used.
		/// </summary>
		public float Scale
		{
			get	{ return ProjectData?.Scale ?? FallbackScale; }
		}

		/// <summary>
		/// Walks up through stub parents; null when no project is found above.
		/// </summary>
		public IfcStub ProjectStub
		{
			get
			{
				if (classID == ClassID.IfcProject || classID == ClassID.IfcProject4)
					return this;

				return (Parent as IfcStub)?.ProjectStub;
			}
		}

		/// <summary>
		/// Null when the stub is not under a project or the project is missing from the lookup.
		/// </summary>
		public Plan.ProjectData ProjectData
		{
			get
			{
				var projectStub = ProjectStub;

				if (projectStub == null)
					return null;

				Plan.ProjectsLookup.TryGetValue(projectStub, out var data);

				return data;
			}
		}

		/// <summary>
		/// The pointer is always cleared, but only a mesh this stub owns is deleted; a shared mesh
		/// stays in its collection.
		/// </summary>
		public void ForgetOwnedMesh( )
		{
			MeshPtr = default;

			if ( OwnedMesh != null )
			{
				OwnedMesh.Collection.DeleteMesh( OwnedMesh );
				OwnedMesh = null;
			}
		}

		/// <summary>
		/// Null until Render has cached the products root. Hidden takes precedence over
		/// transparent.
		/// </summary>
		public DisplayList DisplayList
		{
			get
			{
				if ( productRoot == null )
					return null;

				if ( IsHidden )
					return productRoot.HiddenDisplayList;

				if ( !IsTransparent )
					return productRoot.SolidDisplayList;

				return productRoot.TransparentDisplayList;
			}
		}

		/// <summary>
		/// Same precedence as DisplayList, so the state always matches the list the stub was placed
		/// in.
		/// </summary>
		public DisplayState DisplayState
		{
			get
			{
				if ( IsHidden )
					return DisplayState.Hidden;

				if ( !IsTransparent )
					return DisplayState.Solid;

				return DisplayState.Transparent;
			}
		}

		public int Primitive => primitive;

		/// <summary>
		/// Yields nothing when the stub appears in no plane caps.
		/// </summary>
		internal IEnumerable<Mention> Mentions( )
		{
			if ( mentionsInPlaneCaps != null )
				foreach ( var mention in mentionsInPlaneCaps )
					yield return mention;
		}

		/// <summary>
		/// The list is created on first use. A list added twice gets two mentions.
		/// </summary>
		public void AddMention( DisplayList capsDList, uint capPrimitive )
		{
			if ( mentionsInPlaneCaps == null )
				mentionsInPlaneCaps = new List<Mention>( );

			mentionsInPlaneCaps.Add( new()
			{
				capsDList		=	capsDList,
				capPrimitive	=	capPrimitive,
			} );
		}

		/// <summary>
		/// Removes only the first mention of that list.
		/// </summary>
		public void RemoveMention( DisplayList capsDList )
		{
			var mentionCount = mentionsInPlaneCaps?.Count ?? 0;

			for ( int i=0; i<mentionCount; i++ )
				if ( mentionsInPlaneCaps[ i ].capsDList == capsDList )
				{
					mentionsInPlaneCaps.RemoveAt( i );
					break;
				}
		}

		internal struct Mention
		{
			public DisplayList capsDList;
			public uint capPrimitive;

		}

		/// <summary>
		/// True when every product's id resolves, in the first product's quick-load root, to that
		/// same product. An empty list counts as true.
		/// </summary>
		public static bool SameRoot( List<IfcStub> products, Plan plan )
		{
			if ( products.Count == 0 )
				return true;

			var root = plan.CombinedQuickLoads.Locate( products[ 0 ], Meshness.Yes );

			for ( var i = 1; i < products.Count; i++ )
			{
				// Any product that the first product's root does not hold makes the result false.
				if ( !root.GuidToProducts( products[ i ].GlobalId, Meshness.Yes ).Any( node => node.Equals( products[ i ] ) ) )
					return false;
			}

			return true;
		}

		/// <summary>
		/// Asks the root's split definitions whether this stub can be unmerged.
		/// </summary>
		public bool CanUnmerge( )
		{
			return SplitDefinitions.CanUnmerge( this );
		}

		/// <summary>
		/// Needs split definitions, one that produced this id, and parts that are live in this
		/// view.
		/// </summary>
		public bool CanUnsplit( )
		{
			var definitions = SplitDefinitions;

			if ( definitions == null )
				return false;

			var definition = definitions.FindDefinitionWithResult( GlobalId );

			if ( definition == null )
				return false;

			return definition.PartsAreLive( PlanView );
		}

		/// <summary>
		/// Removes the split definition, detaches each part that still resolves to a stub, and
		/// gives back the source stubs with their meshes restored. False, with replacements null,
		/// when CanUnsplit fails.
		/// </summary>
		public bool Unsplit( out List<IfcStub> replacements, ProductSplitDefinition def = null )
		{
			if ( !CanUnsplit( ) )
			{
				replacements = null;
				return false;
			}

			if ( def == null )
				def = SplitDefinitions.FindDefinitionWithResult( GlobalId );

			// The definition is removed before the parts are taken down.
			SplitDefinitions.RemoveDefinition( def );

			var plan = Plan;
			IIfcProductRoot quickLoads = plan.CombinedQuickLoads;

			foreach ( var partGuid in def.UsedPartGuids( ) )
			{
				if ( quickLoads.GuidToProduct( partGuid, Meshness.Yes ) is IfcStub part )
					part.DecommissionSplitPart( );
			}

			replacements = def.SourceStubs( plan ).ToList( );
			replacements.ForEach( stub => stub.ReinstateMesh( ) );

			return true;
		}

		/// <summary>
		/// Marks the root for rebuild, drops the id from the root, detaches the stub from its
		/// parent, clears selection and frees any owned mesh.
		/// </summary>
		public void DecommissionSplitPart( )
		{
			CauseRebuild( );
			ProductsRoot.RemoveGuid( GlobalId, null );
			Parent.RemoveNodes( new IfcStub[] { this } );
			IsSelected = false;
			ForgetOwnedMesh( );
		}

		/// <summary>
		/// Setting the pristine transform also moves the stub to match it.
		/// </summary>
		public WideMatrix43 ObjectToModelPristine
		{
			get { return objectToModelPristine; }
			set
			{
				objectToModelPristine = value;

				// A leaf goes through the property setter, so its primitive is updated; a parent
				// only stores the field, and its children are not moved.
				if ( Nodes.Length == 0 )
					ObjectToWorldTransform = value.Narrow;
				else
					objectToWorldTransform = value.Narrow;
			}
		}

		/// <summary>
		/// A zero rotation part becomes the identity with the translation kept. When keyhole
		/// editing is possible, the primitive and the view are updated at once.
		/// </summary>
		public Matrix44 ObjectToWorldTransform
		{
			get { return objectToWorldTransform; }
			set
			{
				objectToWorldTransform = value;

				// All three axes of zero length would collapse the mesh to a point.
				if ( value.XDirection.LengthSquared == 0.0 && value.YDirection.LengthSquared == 0.0 && value.ZDirection.LengthSquared == 0.0 )
				{
					objectToWorldTransform = ( Matrix44 )Matrix.Identity;
					objectToWorldTransform.Translation = value.Translation;
				}

				if ( SuitableForKeyhole( ) )
				{
					DisplayList.AlterRenderRecO2W( primitive, in value );
					PlanView.RequestRepaint( );
				}
			}
		}

		/// <summary>
		/// Reads the root cached by Render, with no fallback to a search.
		/// </summary>
		public Plan.ProjectCluster Cluster => productRoot.Cluster;

		/// <summary>
		/// Only the translation moves to the solar frame; rotation and scale are unchanged.
		/// </summary>
		public WideMatrix43 GetObjectToSolarTransform( )
		{
			var o2s = ObjectToWorldTransform.Wide;
			o2s.Translation = Cluster.WorldToSolar( o2s.Translation );
			return o2s;
		}

		/// <summary>
		/// The stub's transform relative to its stub parent; with no stub parent it is the world
		/// transform.
		/// </summary>
		public Matrix44 ParentToChildTransform
		{
			get
			{
				if ( Parent is IfcStub parent )
					return ( Matrix44 )( ( Matrix )objectToWorldTransform * ( Matrix )parent.objectToWorldTransform.Inverted );

				return objectToWorldTransform;
			}
		}

		/// <summary>
		/// A leaf takes o2w as it is. A parent works out the world change that moves it from its
		/// current placement to o2w and applies that change to itself and its whole subtree.
		/// </summary>
		public void SetO2WHierarchic( in Matrix44 o2w )
		{
			if ( Nodes.Length == 0 )
			{
				objectToWorldTransform = o2w;

				if ( SuitableForKeyhole( ) )
				{
					DisplayList.AlterRenderRecO2W( primitive, in o2w );
					PlanView.RequestRepaint( );
				}
			}
			else
			{
				// An unchanged transform does no work and causes no repaint.
				if ( o2w.Equals( objectToWorldTransform ) )
					return;

				// old^-1 * new, so old * change lands exactly on o2w for this stub, and the
				// children move rigidly with it.
				var change = ( Matrix44 )( ( Matrix )objectToWorldTransform.Inverted * ( Matrix )o2w );
				ApplyHierarchicO2WChange( in change );
				PlanView.RequestRepaint( );
			}
		}

		/// <summary>
		/// Each node multiplies its own transform by the same world change and patches its
		/// primitive when it can.
		/// </summary>
		private void ApplyHierarchicO2WChange( in Matrix44 change )
		{
			foreach ( var node in Nodes )
				( ( IfcStub )node ).ApplyHierarchicO2WChange( in change );

			objectToWorldTransform = ( Matrix44 )( ( Matrix )objectToWorldTransform * ( Matrix )change );

			if ( SuitableForKeyhole( ) )
				DisplayList.AlterRenderRecO2W( primitive, in objectToWorldTransform );
		}

		public Matrix44 ExtraRotationTransform
		{
			get { return extraRotationTransform; }
			set { extraRotationTransform = value; }
		}

		[ ApexResource( 228 ) ]
		public string Texture
		{
			get
			{
				if ( TextureManager == null )
					return null;

				return TextureManager.GetTextureFileName( this, TextureType.Diffuse );
			}
			set
			{
				TextureManager.SetTextureFileName( this, value, TextureType.Diffuse );
				Transact( this, 228, Inval.Properties );
				Transact( this, 229, Inval.Properties );
			}
		}

		[ ApexResource( 230 ) ]
		public string NormalMap
		{
			get
			{
				if ( TextureManager == null )
					return null;

				return TextureManager.GetTextureFileName( this, TextureType.NormalMap );
			}
			set
			{
				TextureManager.SetTextureFileName( this, value, TextureType.NormalMap );
				Transact( this, 230, Inval.Properties );
				Transact( this, 231, Inval.Properties );
			}
		}

		/// <summary>
		/// RGB after applying the override, for ground diffuse.
		/// </summary>
		public uint EffectiveRGBOnly => GetEffectiveRGBOnly( ColourUse.GroundDiffuse );

		/// <summary>
		/// RGB and alpha are chosen separately. An override RGB of 0xffffff falls back to the
		/// material RGB, and an override alpha of 0xff falls back to the material alpha. For
		/// example, override 0x80ffffff on material 0xff336699 gives 0x80336699.
		/// </summary>
		public uint GetEffectiveARGB( ColourUse use )
		{
			var material = GetColourAndAlpha( use );
			var rgb = GetColourOnlyOverride( use );

			if ( rgb == 0xffffffu )
				rgb = material & 0xffffffu;

			var alpha = GetColourAndAlphaOverride( use ) & 0xff000000u;

			if ( alpha == 0xff000000u )
				alpha = material & 0xff000000u;

			return alpha | rgb;
		}

		/// <summary>
		/// Like GetEffectiveARGB without the alpha: an override RGB of 0xffffff falls back to the
		/// ground-diffuse material colour, whatever use is asked for.
		/// </summary>
		public uint GetEffectiveRGBOnly( ColourUse use )
		{
			var rgb = GetColourOnlyOverride( use );

			if ( rgb == 0xffffffu )
				rgb = ColourAndAlpha & 0xffffffu;

			return rgb;
		}

		/// <summary>
		/// 0 when there is no texture manager.
		/// </summary>
		[ ApexResource( 532 ) ]
		public int Nth
		{
			get
			{
				if ( TextureManager == null )
					return 0;

				return TextureManager.NodeToNth( this );
			}
		}

		/// <summary>
		/// The material colour kept by the texture manager, separate from the overrides.
		/// </summary>
		[ ApexResource( 232 ) ]
		[ TypeConverter( typeof( Apex.ColorConverter ) ) ]
		public uint ColourAndAlpha
		{
			get { return TextureManager.GetMaterialARGB( ColourUse.GroundDiffuse, this ); }
			set { TextureManager.SetMaterialARGB( ColourUse.GroundDiffuse, this, value ); }
		}

		public uint GetColourAndAlpha( ColourUse use )
		{
			return TextureManager.GetMaterialARGB( use, this );
		}

		public void SetColourAndAlpha( uint argb, ColourUse use )
		{
			TextureManager.SetMaterialARGB( use, this, argb );
		}

		/// <summary>
		/// One ARGB entry for each ColourUse value, read and written by the enum's integer value.
		/// </summary>
		private void InitColourAndAlphaOverride( )
		{
			colourAndAlphaOverride = new uint[] { Color.White.ARGB( ), Color.Black.ARGB( ) };
		}

		[ ApexResource( 233 ) ]
		[ TypeConverter( typeof( Apex.ColorConverter ) ) ]
		public uint ColourAndAlphaOverride
		{
			get { return GetColourAndAlphaOverride( ColourUse.GroundDiffuse ); }
			set { SetColourAndAlphaOverride( value, ColourUse.GroundDiffuse ); }
		}

		/// <summary>
		/// Returns the raw stored override.
		/// </summary>
		public uint GetColourAndAlphaOverride( ColourUse use )
		{
			return colourAndAlphaOverride[ ( int )use ];
		}

		/// <summary>
		/// Aggregates pass the value to their children first. The display is altered only when the
		/// stored value really changes.
		/// </summary>
		public void SetColourAndAlphaOverride( uint argb, ColourUse use )
		{
			if ( IsAggregate )
				foreach ( var node in Nodes )
					( ( IfcStub )node ).SetColourAndAlphaOverride( argb, use );

			if ( colourAndAlphaOverride[ ( int )use ] != argb )
			{
				colourAndAlphaOverride[ ( int )use ] = argb;
				AlterDisplayListColour( colourAndAlphaOverride[ ( int )use ], use );
				UpdateColourProps( );
			}
		}

		private void UpdateColourProps( )
		{
		}

		[ ApexResource( 633 ) ]
		[ TypeConverter( typeof( Apex.ColorConverter ) ) ]
		public uint ColourOnlyOverride
		{
			get { return GetColourOnlyOverride( ColourUse.GroundDiffuse ); }
			set { SetColourOnlyOverride( value, ColourUse.GroundDiffuse ); }
		}

		public uint GetColourOnlyOverride( ColourUse use )
		{
			return colourAndAlphaOverride[ ( int )use ] & 0xffffffu;
		}

		/// <summary>
		/// Replaces only the low 24 bits. For example, 0x80ff0000 with rgb 0x00ff00 becomes
		/// 0x8000ff00.
		/// </summary>
		public void SetColourOnlyOverride( uint rgb, ColourUse use )
		{
			if ( IsAggregate )
				foreach ( var node in Nodes )
					( ( IfcStub )node ).SetColourOnlyOverride( rgb, use );

			if ( ( colourAndAlphaOverride[ ( int )use ] & 0xffffffu ) != rgb )
			{
				colourAndAlphaOverride[ ( int )use ] = ( colourAndAlphaOverride[ ( int )use ] & 0xff000000u ) | ( rgb & 0xffffffu );
				AlterDisplayListColour( colourAndAlphaOverride[ ( int )use ], use );
				UpdateColourProps( );
			}
		}

		[ ApexResource( 534 ) ]
		[ TypeConverter( typeof( Apex.ColorConverter ) ) ]
		public uint AlphaOverride
		{
			get { return GetAlphaOverride( ColourUse.GroundDiffuse ); }
			set { SetAlphaOverride( value, ColourUse.GroundDiffuse ); }
		}

		/// <summary>
		/// The top byte: 0x80ff0000 gives 0x80.
		/// </summary>
		public uint GetAlphaOverride( ColourUse use )
		{
			return colourAndAlphaOverride[ ( int )use ] >> 24;
		}

		/// <summary>
		/// Keeps the RGB and puts alpha in the top byte. For example, 0x80ff0000 with alpha 0xff
		/// becomes 0xffff0000.
		/// </summary>
		public void SetAlphaOverride( uint alpha, ColourUse use )
		{
			if ( IsAggregate )
				foreach ( var node in Nodes )
					( ( IfcStub )node ).SetAlphaOverride( alpha, use );

			if ( colourAndAlphaOverride[ ( int )use ] >> 24 != alpha )
			{
				colourAndAlphaOverride[ ( int )use ] = GetColourOnlyOverride( use ) | ( alpha << 24 );
				AlterDisplayListColour( colourAndAlphaOverride[ ( int )use ], use );
				UpdateColourProps( );
			}
		}

		/// <summary>
		/// Aggregates pass the pattern to their children. The display is updated only when the
		/// value changes.
		/// </summary>
		[ ApexResource( 584 ) ]
		[ TypeConverter( typeof( Apex.ColorConverter ) ) ]
		public int PatternOverride
		{
			get { return patternOverrideID; }
			set
			{
				if ( IsAggregate )
					foreach ( var node in Nodes )
						( ( IfcStub )node ).PatternOverride = value;

				if ( value != patternOverrideID )
				{
					patternOverrideID = value;
					AlterDisplayListPattern( value );
				}
			}
		}

		/// <summary>
		/// Only the live mesh counts; a split stub has none.
		/// </summary>
		public bool HasMesh => meshPtr != IntPtr.Zero;

		/// <summary>
		/// The live mesh when there is one, else the presplit mesh.
		/// </summary>
		public IntPtr EitherMesh => meshPtr != IntPtr.Zero ? meshPtr : presplitMeshPtr;

		/// <summary>
		/// True while HideMeshPtrForSplitting holds the mesh aside.
		/// </summary>
		public bool IsSplit => presplitMeshPtr != IntPtr.Zero;

		/// <summary>
		/// Returns the stubs whose meshes pass the world plane tests, with selection groups
		/// accepted or rejected as a whole. Group roots are tested in parallel, so the result is a
		/// bag in no fixed order.
		/// </summary>
		internal static ConcurrentBag<IfcStub> FilterByWorldPlanes( Plan.View planView, IEnumerable<IfcStub> inputStubs, Plane[] userPreClipWorld, Plane[] worldPlanes, bool includePartiallyContained, float? tGrowth )
		{
			var outputStubs = new ConcurrentBag<IfcStub>( );
			var degeneratePlungerPlane = default( Vector4 );
			var dummyPos = default( Vector3 );

			// Members of one group collapse to one root, so each group is tested only once.
			inputStubs = GetDedupedSelectionAncestors( inputStubs );

			// Reentrancy is switched off for the whole parallel pass and switched back on
			// afterwards.
			Plan.View.PreventReentrancy( true );

			Parallel.ForEach( inputStubs, groupRootStub =>
			{
				var status = SelectionGroupStatus.Pending;

				// An ungrouped stub is judged by its own mesh only.
				if ( groupRootStub.SelectionGroupingBand == 0 )
				{
					UpdateSelectionGroupFilterByPlanesStatus( userPreClipWorld, worldPlanes, includePartiallyContained, in degeneratePlungerPlane, ref dummyPos, ref status, groupRootStub, tGrowth );

					// With partial containment a stub must be accepted; otherwise it passes unless
					// rejected, so a stub still pending, such as one without a mesh, passes only
					// in that mode.
					if ( includePartiallyContained ? status == SelectionGroupStatus.Accepted : status != SelectionGroupStatus.Rejected )
						outputStubs.Add( groupRootStub );
				}
				else
				{
					// Members are tested in lump order, and the first decisive result settles the
					// whole group.
					foreach ( IfcStub stub in groupRootStub.GetSelectionLump( ) )
					{
						// Null and hidden members are not tested.
						if ( !( stub?.IsHidden ?? true ) )
						{
							UpdateSelectionGroupFilterByPlanesStatus( userPreClipWorld, worldPlanes, includePartiallyContained, in degeneratePlungerPlane, ref dummyPos, ref status, stub, tGrowth );

							if ( status != SelectionGroupStatus.Pending )
								break;
						}
					}

					// The whole lump is added, including hidden members.
					if ( includePartiallyContained ? status == SelectionGroupStatus.Accepted : status != SelectionGroupStatus.Rejected )
						foreach ( IfcStub stub in groupRootStub.GetSelectionLump( ) )
							outputStubs.Add( stub );
				}
			} );

			Plan.View.PreventReentrancy( false );

			return outputStubs;
		}

		/// <summary>
		/// Tests one stub's mesh against the planes, moved into its object space, and changes
		/// status only when the result is decisive.
		/// </summary>
		private static void UpdateSelectionGroupFilterByPlanesStatus( Plane[] worldPreClipPlanes, Plane[] worldPolyPlanes, bool includePartiallyContained, in Vector4 dummyPlane, ref Vector3 dummyPos, ref SelectionGroupStatus status, IfcStub stub, float? tGrowth )
		{
			// A stub without a live mesh leaves the status as it is.
			if ( !( stub?.HasMesh ?? false ) )
				return;

			var o2w = stub.ObjectToWorldTransform.Wide;
			var w2o = o2w.Inverted;

			// A growth simulation that has not yet shown the object rejects it.
			if ( !stub.GetObjectPreClipPlanes( worldPreClipPlanes, ref tGrowth, in o2w, in w2o, out var preClipCount, out var objPreClipPlanes ) )
			{
				status = SelectionGroupStatus.Rejected;
				return;
			}

			var polyCount = worldPolyPlanes.Length;
			var objPolyPlanes = new Vector4[ polyCount ];

			for ( var i = 0; i < polyCount; i++ )
				objPolyPlanes[ i ] = worldPolyPlanes[ i ].Transform( in w2o, false, in o2w ).Narrow;

			var dummyNormal = default( Vector3 );
			var hits = DirectX.MeshClippedByPlanes.Invoke( stub.MeshPtr, objPreClipPlanes, preClipCount, objPolyPlanes, polyCount, dummyPlane, ref dummyPos, ref dummyNormal );

			// In partial mode any hit (more than 0) accepts; otherwise fewer than 2 hits rejects.
			// All other results leave the status pending.
			if ( includePartiallyContained )
			{
				if ( hits > 0 )
					status = SelectionGroupStatus.Accepted;
			}
			else if ( hits < 2 )
				status = SelectionGroupStatus.Rejected;
		}

		/// <summary>
		/// Finds the meshed stub whose hit lies nearest along the plunger: the smallest signed
		/// distance to the plunger plane in the stub's object space. Returns that stub and the hit
		/// in world space.
		/// </summary>
		internal static bool FilterByWorldPlanes( Plan.View planView, IEnumerable<IfcStub> inputStubs, Plane[] worldPreClipPlanes, Plane[] worldPlanes, Plane plungerWorld, float? tGrowth, out IfcStub bestStub, out WideVector3 plungedWorldPos )
		{
			var found = false;
			var objectPos = default( Vector3 );
			var bestWorldPos = default( WideVector3 );
			var bestDistance = double.MaxValue;
			bestStub = null;
			var objectNormal = default( Vector3 );

			foreach ( var stub in inputStubs )
			{
				if ( !( stub?.HasMesh ?? false ) )
					continue;

				// Stubs whose X axis has collapsed to zero are skipped.
				if ( stub.ObjectToWorldTransform.XDirection.LengthSquared != 0.0
					&& stub.CastWorldPlanes( worldPreClipPlanes, worldPlanes, in plungerWorld, tGrowth, ref objectPos, ref objectNormal, out var o2w, out var plungerObjectPlane ) != 0 )
				{
					var distance = plungerObjectPlane.SignedDistanceToPoint( in objectPos );

					// Strictly smaller, so on a tie the earlier stub is kept.
					if ( distance < bestDistance )
					{
						bestDistance = distance;
						bestStub = stub;
						bestWorldPos = o2w.TransformCoord( objectPos.Wide );
						found = true;
					}
				}
			}

			plungedWorldPos = bestWorldPos;
			return found;
		}

		/// <summary>
		/// Public form that starts both outputs at zero and drops the transform and plunger plane.
		/// </summary>
		public int CastWorldPlanes( Plane[] worldPreClipPlanes, Plane[] worldPolyPlanes, in Plane plungerWorld, float? tGrowth, out Vector3 nearestObjectHitPos, out Vector3 objNormal )
		{
			nearestObjectHitPos = default;
			objNormal = default;

			return CastWorldPlanes( worldPreClipPlanes, worldPolyPlanes, in plungerWorld, tGrowth, ref nearestObjectHitPos, ref objNormal, out _, out _ );
		}

		/// <summary>
		/// Moves the pre-clip planes, polygon planes and plunger plane into object space and asks
		/// the mesh how many clipping hits it has. Returns 0 when growth has not yet shown the
		/// object.
		/// </summary>
		private int CastWorldPlanes( Plane[] worldPreClipPlanes, Plane[] worldPolyPlanes, in Plane plungerWorld, float? tGrowth, ref Vector3 goodObjectPos, ref Vector3 dummyNormal, out WideMatrix43 o2w, out Plane plungerObjectPlane )
		{
			o2w = ObjectToWorldTransform.Wide;
			var w2o = o2w.Inverted;

			if ( !GetObjectPreClipPlanes( worldPreClipPlanes, ref tGrowth, in o2w, in w2o, out var preClipCount, out var objPreClipPlanes ) )
			{
				plungerObjectPlane = default;
				return 0;
			}

			var polyCount = worldPolyPlanes.Length;
			var objPolyPlanes = new Vector4[ polyCount ];

			for ( var i = 0; i < polyCount; i++ )
				objPolyPlanes[ i ] = worldPolyPlanes[ i ].Transform( in w2o, false, in o2w ).Narrow;

			var nonUniform = false;

			// A scale counts as non-uniform when any axis differs from 1 by more than 0.0001, so
			// 1.00005 still counts as uniform.
			if ( !plungerWorld.Degenerate )
			{
				var scale = o2w.PositiveScale;
				nonUniform = System.Math.Abs( scale.X - 1.0 ) > 0.0001 || System.Math.Abs( scale.Y - 1.0 ) > 0.0001 || System.Math.Abs( scale.Z - 1.0 ) > 0.0001;

				// Only the first five such cases per stub are written to the console.
				if ( nonUniform && nonUniformWarnings++ < 5 )
					PlanView.DDC.dc.ConsoleWriteLine( $"non-uniform scale with plunger {scale}" );
			}

			if ( nonUniform )
			{
				var narrowO2W = o2w.Narrow;
				DirectX.MeshClippedByPlanesWorldPlunger.Invoke( MeshPtr, objPreClipPlanes, preClipCount, objPolyPlanes, objPolyPlanes.Length, plungerWorld.Narrow, ref narrowO2W, ref goodObjectPos, ref dummyNormal );
				plungerObjectPlane = plungerWorld.Transform( in w2o, false, in o2w );
			}

			// A degenerate plunger gives a default plane.
			if ( plungerWorld.Degenerate )
				plungerObjectPlane = default;
			else
				plungerObjectPlane = plungerWorld.Transform( in w2o, false, in o2w );

			return DirectX.MeshClippedByPlanes.Invoke( MeshPtr, objPreClipPlanes, preClipCount, objPolyPlanes, objPolyPlanes.Length, plungerObjectPlane.Narrow, ref goodObjectPos, ref dummyNormal );
		}

		/// <summary>
		/// Converts the world pre-clip planes to object space and, while growth is partial, appends
		/// the growth plane as the last entry. For example, 2 world planes with growth at 0.5 give
		/// 3 planes, the growth plane at index 2. False when nothing has grown yet.
		/// </summary>
		private bool GetObjectPreClipPlanes( Plane[] worldPreClipPlanes, ref float? tGrowth, in WideMatrix43 o2w, in WideMatrix43 w2o, out int preClipCount, out Vector4[] objPreClipPlanes )
		{
			preClipCount = worldPreClipPlanes?.Length ?? 0;
			var growthPlane = default( Vector4 );

			if ( tGrowth.HasValue )
			{
				var grown = 0.0f;
				DisplayList.PipeInto.dc.GetGrowthSimulationObjectPlane( DisplayList.PipeInto.ptr, Primitive, tGrowth.Value, ref grown, ref growthPlane );

				// Nothing has grown yet, so there is nothing to clip.
				if ( grown <= 0.0f )
				{
					objPreClipPlanes = null;
					return false;
				}

				// Fully grown: no extra plane is needed, and tGrowth is cleared for the caller
				// too, since it is passed by reference.
				if ( grown >= 1.0f )
					tGrowth = null;
				else
					preClipCount++;
			}

			objPreClipPlanes = new Vector4[ preClipCount ];

			if ( worldPreClipPlanes != null )
				for ( var i = 0; i < worldPreClipPlanes.Length; i++ )
					objPreClipPlanes[ i ] = worldPreClipPlanes[ i ].Transform( in w2o, false, in o2w ).Narrow;

			if ( tGrowth.HasValue )
				objPreClipPlanes[ preClipCount - 1 ] = growthPlane;

			return true;
		}

		/// <summary>
		/// Moves the live mesh aside, so HasMesh turns false and IsSplit true, and forgets the
		/// primitive, which stops keyhole edits.
		/// </summary>
		internal void HideMeshPtrForSplitting( ProductSplitDefinition during )
		{
			presplitMeshPtr	= MeshPtr;
			MeshPtr			= IntPtr.Zero;
			primitive		= -1;
		}

		/// <summary>
		/// Sets hit-testing on this stub's render record when it has a display list, and with
		/// recurse on every stub below as well.
		/// </summary>
		public void SetHittable( bool hittable, IDC dc, bool recurse = false )
		{
			var list = DisplayList;

			if ( list != null )
				dc.SetRenderRecHittable( list.PipeInto.ptr, Primitive, hittable );

			if ( recurse )
				foreach ( var node in Nodes )
				{
					var childStub = ( IfcStub )node;
					childStub.SetHittable( hittable, dc, recurse );
				}

		}

		/// <summary>
		/// Does nothing until the mesh has been placed and a display list is known.
		/// </summary>
		internal void OmitFromBounds( IDC dc, bool omit )
		{
			if ( primitive == -1 )
				return;

			DisplayList list = DisplayList;

			if ( list ==  null )
				return;
			
			dc.SetRenderRecOmitFromBounds( list.ptr, primitive, omit );
		}

		/// <summary>
		/// The things a copy of this stub carries besides its mesh and id: the class it stands for,
		/// its colours, pattern, growth and placement, and with someAreCopied its stats too (a divided
		/// piece gets stats of its own). The split definitions live with the products root, so with
		/// shareSplits the copy already sees the same ones.
		/// </summary>
		internal void CopyMiscellaneousThingsTo( IfcStub dest, bool someAreCopied = true, bool shareSplits = false )
		{
			// Fields are written directly, so no setter runs and the copy's display is not
			// touched.
			dest.classID				=	classID;
			dest.predefinedType			=	predefinedType;
			// The override array is cloned, so later overrides on the copy leave the source alone.
			dest.colourAndAlphaOverride	=	( uint[] )colourAndAlphaOverride?.Clone( );
			dest.patternOverrideID		=	patternOverrideID;
			dest.growthAmount			=	growthAmount;
			dest.growthDirection		=	growthDirection;
			dest.objectToModelPristine	=	objectToModelPristine;
			dest.objectToWorldTransform	=	objectToWorldTransform;
			dest.extraRotationTransform	=	extraRotationTransform;

			// Stats are a struct and are copied by value.
			if ( someAreCopied )
				dest.preAndPostStats	=	preAndPostStats;
		}

		/// <summary>
		/// The pristine object-to-model transform takes the stub's current position; with
		/// hierarchic the whole subtree's does.
		/// </summary>
		public void DeriveO2MFromCurrentPosition( bool hierarchic = false )
		{
			// The pristine model transform becomes the current world placement, widened.
			objectToModelPristine = objectToWorldTransform.Wide;

			if ( hierarchic )
				foreach ( var child in Nodes.OfType<IfcStub>( ) )
					child.DeriveO2MFromCurrentPosition( true );
		}

		/// <summary>
		/// Keeps with the stats where the product stands in its storey: the bottom middle of its model
		/// box less the storey's own position. A product outside a storey keeps none.
		/// </summary>
		public void CalculateRelativePos( IDC dc )
		{
			// The model box is built first, which also refreshes the stored BBoxModel for every
			// level of the subtree.
			var bboxModel = Range3.Empty;
			GetModelBoundingBoxHierarchic( dc, ref bboxModel );

			var storey = Storey;

			if ( storey == null || bboxModel.Dimension <= 0 )
				return;

			// Uses the stored bottom middle and subtracts the storey's pristine translation.
			preAndPostStats.RelativePos = preAndPostStats.BottomMiddleModel - storey.ObjectToModelPristine.Translation.Narrow;
		}

		/// <summary>
		/// The base of the product: the middle of the lowest side of its box, which stands in for
		/// its convex hull, in world space (up is -Y). plane is the level of that base, facing up.
		/// </summary>
		public Vector3 RayIntersectImplicitConvexHullHeightSort( IDC dc, out Plane plane, Range3? objectBBox = null )
		{
			// A box passed in saves measuring the mesh again.
			var box = objectBBox ?? GetObjectBoundingBox( dc );
			var o2w = Obj2World;
			var centre = o2w.TransformCoord( box.Lerp( ) );
			// Y grows downwards, so the largest transformed Y of the 8 corners is the lowest
			// point. For example, corner heights from -3 to 2 give 2.
			float lowest = float.MinValue;

			foreach ( var x in new[] { box.X.Min, box.X.Max } )
				foreach ( var y in new[] { box.Y.Min, box.Y.Max } )
					foreach ( var z in new[] { box.Z.Min, box.Z.Max } )
						lowest = Math.Max( lowest, o2w.TransformCoord( new Vector3( x, y, z ) ).Y );

			var bottom = new Vector3( centre.X, lowest, centre.Z );
			plane = new Plane( new Vector3( 0, -1, 0 ), bottom );
			return bottom;
		}

		/// <summary>
		/// Measures the object box once and reuses it for the base point.
		/// </summary>
		public Vector3 RayIntersectBBox( IDC dc )
		{
			var objBBox = GetObjectBoundingBox( dc );
			return RayIntersectImplicitConvexHullHeightSort( dc, out _, objBBox );
		}

		/// <summary>
		/// A visible, placed stub asks the renderer for its world bounds. Otherwise the spheres of
		/// all its children are combined; a stub with neither gives a default sphere.
		/// </summary>
		public Sphere GetTreeBoundingSphereWorld( IDC dc )
		{
			if ( ! IsHidden && Primitive != -1 && DisplayList is DisplayList displayList )
			{
				Vector3 centre = default;
				var radius = dc.WorldBoundsFor( displayList.ptr, ( uint ) Primitive, ref centre );

				return new Sphere
				{
					Centre = centre,
					Radius = radius,
				};
			}

			var descendantCollectiveSphere = new Sphere( );

			foreach ( var node in Nodes )
			{
				var descendant = ( IfcStub )node;
				var descendantSphere = descendant.GetTreeBoundingSphereWorld( dc );
				descendantCollectiveSphere = descendantCollectiveSphere.Combine( in descendantSphere );
			}

			return descendantCollectiveSphere;
		}

		/// <summary>
		/// Keyhole edits need a parent, a device context, a placed primitive and a cached root that
		/// is built; while any is missing, edits wait for the next full render.
		/// </summary>
		internal bool SuitableForKeyhole( )
		{
			if ( Parent == null )
				return false;	// leave alone rings and pools and orphan one-off stubs

			return PlanView?.DDC.dc != null
				&& primitive != -1
				&& productRoot != null			// there's a display list to look in
				&& productRoot.Built;
		}

		/// <summary>
		/// The pattern id is cast to a byte, so only its low 8 bits reach the renderer.
		/// </summary>
		internal void AlterDisplayListPattern( int pattern )
		{
			if ( SuitableForKeyhole( ) )
			{
				var view = PlanView;
				view.DDC.dc.AlterRenderRecPattern( DisplayList.PipeInto.ptr, primitive, ( byte )pattern );
				view.RequestRepaint( );
			}
		}

		/// <summary>
		/// The colour use is passed as a byte so the renderer can tell which colour changes.
		/// </summary>
		internal void AlterDisplayListColour( uint argb, ColourUse use )
		{
			if ( SuitableForKeyhole( ) )
			{
				var view = PlanView;
				view.DDC.dc.AlterRenderRecColour( DisplayList.PipeInto.ptr, primitive, argb, ( byte )use );
				view.RequestRepaint( );
			}
		}

		/// <summary>
		/// Updates only the highlight of the placed primitive; the node's own selection state is
		/// handled elsewhere.
		/// </summary>
		internal void AlterDisplayListSelection( bool selected )
		{
			if ( SuitableForKeyhole( ) )
			{
				var view = PlanView;
				view.DDC.dc.AlterRenderRecSelection( DisplayList.PipeInto.ptr, primitive, selected );
				view.RequestRepaint( );
			}
		}

		internal void LoadTakeOffStats(
			Stream readStream,
			DisplayList.QuickLoadHeader header
			)
		{
			// The stats are reset first, so nothing from the earlier stats survives the load.
			preAndPostStats = default;
			preAndPostStats.Load( readStream, header );
		}
		#endregion // Interface to MASD

		internal struct AngledVert
		{
			public Vector3 v;
			public double angle;
			public int iNext;
			public int iPrev;
		}

		/// <summary>
		/// Every stub or group starts out Pending; plane tests move it to Accepted or Rejected.
		/// </summary>
		private enum SelectionGroupStatus
		{
			Rejected,
			Pending,
			Accepted,
		}
	}
}
