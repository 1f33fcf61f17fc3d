using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using Apex;
using Apex.BIM;
using static MiviVan.IfcPreAndPostStats;

namespace MiviVan
{
    /// Both a transient atomic file load, and (usually) a durable part of the active document tree
	[Apex.ApexResource(Apex.ClassID.IfcQuickLoad)]
    public class IfcQuickLoad : IfcNonFileNode, IIfcProductRoot
    {
        public          int Version { get; set; }

        private         byte schema;

        public          double LengthUnitInMetres;
        public          double AreaUnitInM2;
        public          double VolumeUnitInM3;
        public          double AngleUnitInRadians;
        
        private         bool simulating;
        private         WideMatrix43 simulatedModelToWorld;
        private         bool show = true;

        private         bool suppressClippingPlaneCaps;

        private         Plan.ProjectCluster cluster;

        private         bool built;

        private         bool deleteFileOnDestruction;

        /// <summary>Model Meta Data</summary>
        public ModelMetaData modelMetaData { get; private set; }


        /// <summary> The located position in of a single block of geometry This could be used
        /// as a low precision position for the whole model -- but will not be all that reliable
        /// over time. This will track changes in the top-levelish sim matrix but `reset'
        /// completely if there's a change to another preceding matrix. </summary>
        private Vector3? reliableWorldPos;

        // Cluster related-properties
        public WideMatrix43 SimulatedModelToWorld
        {
            get
            {
                // Until the setter has run once, the model-to-world transform comes from the
                // metadata.
                if (!this.simulating)
                    return this.modelMetaData.ModelToWorld;
                else
                    return this.simulatedModelToWorld;
            }
            set
            {
                // The first assignment always repaints, even when the value equals the default
                // stored matrix, because simulating was still false.
                if( ! this.simulatedModelToWorld.Equals( value ) || ! this.simulating )
                {
                    this.simulatedModelToWorld = value;
                    this.PlanView.RequestRepaint();
                }
                // Simulating is set even when nothing changed; there is no path back to false
                // except the constructors.
                this.simulating = true;
            }
        }

        /// <summary>
        /// What the simulation adds to the model's own placement: the meshes are kept placed by the
        /// model's metadata, and this moves them to the simulated place. Identity while not simulating.
        /// </summary>
        public WideMatrix43 SimulatedAdditionalModelToWorld
        {
            get { return this.simulating ? this.modelMetaData.ModelToWorld.Inverted.Then( this.simulatedModelToWorld ) : WideMatrix43.Identity; }
        }

        /// <summary>
        /// Hands the simulated placement to the renderer for each of the model's display lists.
        /// </summary>
        public void ApplySimulation()
        {
            var portal = this.PlanView?.Plan?.Portal;
            if( portal == null )
                return;
            foreach( var list in new[] { this.SolidDisplayList, this.TransparentDisplayList, this.HiddenDisplayList } )
                if( list != null )
                    portal.Set3DLens( this, list.dc, list, false );
            this.PlanView.RequestRepaint();
        }

        [ApexResource( ApexStringClass.Show )]
        public bool Show
        {
            get => this.show;
            set
            {
                if( this.show != value )
                {
                    this.show = value;

                    // Turn on (become visible) or off (become hidden) all measurements predicated on coordinates of this model
                    this.PlanView.MeasurementManager.UpdateMeasurementVisibilities();

                    this.PlanView.RequestRepaint();
                }
            }
        }

        internal bool SuppressClippingPlaneCaps
        {
            get => this.suppressClippingPlaneCaps;
            set
            {
                if( this.suppressClippingPlaneCaps != value )
                {
                    this.suppressClippingPlaneCaps = value;
                    this.PlanView.RequestRepaint();
                }
            }
        }

        public IfcFileSchema.gs RootSchema
        {
            get => (IfcFileSchema.gs)this.schema;
            // The schema is stored in a single byte, so only enum values 0 to 255 round-trip.
            set => this.schema = (byte)value;
        }

        public IfcNode AsNode => this;

        public IfcPreAndPostStats.NamedQuantityDefinitions NamedQuantities { get; set; }


        public Plan.ProjectCluster Cluster
        {
            get => this.cluster;
            set
            {
                if( this.cluster == value )
                    return;

                this.cluster = value;
            }
        }

        [DontSerializeTest]
        public ProductSplitDefinitions SplitDefinitions { get; set; }


        [DontSerializeTest]
        public IfcProductGuidLookup ProductLookup { get; set; }

        [DontSerializeTest]
        public string CloudModelStringID
        {
            get => this.cloudModelID;
            set
            {
                this.cloudModelID = value;
                // A value that is not a valid guid leaves CloudModelGuid as Guid.Empty; the string
                // is still kept as given.
                Guid.TryParse( value, out Guid cloudID );
                CloudModelGuid = cloudID;
            }
        }

        [DontSerializeTest]
        private string cloudModelID = "";


        [DontSerializeTest]
        public Guid CloudModelGuid { get; set; }


        /// <summary> Our meshes </summary>
        [DontSerializeTest]
        public MeshCollection Meshes { get; set; }

        /// <summary> Displaylist for solids </summary>
        [DontSerializeTest]
        public DisplayList SolidDisplayList { get; set; }

        /// <summary> Displaylist for translucents </summary>
        [DontSerializeTest]
        public DisplayList TransparentDisplayList { get; set; }

        /// <summary> Displaylist for unresident hidden items </summary>
        [DontSerializeTest]
        public DisplayList HiddenDisplayList { get; set; }

        /// <summary> Indicates that we already created our object-space display lists </summary>
        [DontSerializeTest]
        public bool Built
        {
            get => this.built;
            set
            {
                if( this.built == value )
                    return;

                this.built = value;

                // Only the change to false repaints.
                if( this.built )
                    return;

                this.PlanView?.RequestRepaint();
            }
        }


        /// <summary>Visible IfcStubs to our IfcQuickLoad</summary>
        public IEnumerable<IfcStub> VisibleStubs =>
            this.AllNodes( Meshness.Yes )
                .OfType<IfcStub>()
                .Where( stub => !stub.IsHidden );


        // =======================================================================================
        //          MISC PUBLIC METHODS

        public void BuildGuidLookup()
        {
            this.ProductLookup = new IfcProductGuidLookup( this );
        }

        /// <summary> Inits displaylists for a new plan </summary>
        public void EnsureDisplayListsCreated( DDC ddc )
        {
            // Each member is created only when null, so calling this again keeps existing meshes
            // and lists.
            if( this.Meshes == null )              this.Meshes = new MeshCollection( ddc );
            // The solid list is created first because the transparent and hidden lists take it as
            // their parent.
            if( this.SolidDisplayList == null )    this.SolidDisplayList = ddc.NewDisplayList( "Solid " + this, DisplayState.Solid, null );
            if( this.TransparentDisplayList == null ) this.TransparentDisplayList = ddc.NewDisplayList( "Transparent " + this, DisplayState.Transparent, this.SolidDisplayList );
            if( this.HiddenDisplayList == null ) this.HiddenDisplayList = ddc.NewDisplayList( "Hidden " + this, DisplayState.Hidden, this.SolidDisplayList );
        }

        public void ShutDownDisplayLists( DDC ddc )
        {
            if( this.Meshes != null )
                this.Meshes.DeleteMeshes();

            // Lists are delisted in reverse creation order, hidden and transparent before the
            // solid list they reference.
            if( this.HiddenDisplayList != null )
            {
                ddc.DelistDisplayList( this.HiddenDisplayList );
                this.HiddenDisplayList = null;
            }

            if( this.TransparentDisplayList != null )
            {
                ddc.DelistDisplayList( this.TransparentDisplayList );
                this.TransparentDisplayList = null;
            }

            if( this.SolidDisplayList != null )
            {
                ddc.DelistDisplayList( this.SolidDisplayList );
                this.SolidDisplayList = null;
            }
        }

        public void ShutDown( DDC ddc )
        {
            // Order matters: display lists go before the child nodes and the lookup are dropped.
            this.Cluster = null;
            this.ShutDownDisplayLists( ddc );
            // An empty array rather than null, so code reading Nodes.Length keeps working after
            // shutdown.
            this.AsNode.Nodes = new INode[0];
            this.ProductLookup = null;
        }

        /// <summary>
        /// Retrieves the IfcStub using the guid This will check if the
        /// product is split, and if it is it will find the first (or last,
        /// depending)
        /// </summary>
        /// <param name="productGuid">The productguid of the Ifc
        /// Product</param>
        /// <param name="meshy">Check if we are looking for a mesh node or another
        /// node</param>
        /// <returns>The node if we find it, null otherwise.</returns>
        public T GuidTo<T>(in Guid productGuid, Meshness meshy = Meshness.Yes) where T : Node
        {
            IfcNode node = this.GuidToProduct(productGuid, meshy);
            return node as T;
        }

        /// <summary>
        /// Try to look up an IfcNode based on it's GlobalId
        /// </summary>
        /// <param name="productGuid">The globalid guid of the ifc node.</param>
        /// <param name="meshy">Whether it is the IfcStub specifically or the
        /// Ifcnode as a whole.</param>
        /// <returns>The IfcNode or null if we don't find it.</returns>
        public IfcNode GuidToProduct(in Guid productGuid, Meshness meshy = Meshness.Yes)
        {
            // ProductLookup must have been built (BuildGuidLookup or the copy constructor) before
            // this and the following lookup helpers are called.
            return this.ProductLookup.GuidToProduct(productGuid, meshy);
        }

        /// <summary>
        /// Try to look up an IfcNode based on it's GlobalId
        /// </summary>
        /// <param name="productGuid">The globalid guid of the ifc node.</param>
        /// <returns></returns>
        public IEnumerable<IfcNode> GuidToProducts(Guid productGuid, Meshness meshy = Meshness.Yes)
        {
            return this.ProductLookup.GuidToProducts(productGuid, meshy);
        }

        /// <summary>
        /// Remove a node from the lookup dictionary.
        /// </summary>
        /// <param name="productGuid">Id of the Product</param>
        /// <param name="node">The node itself, this is used to make sure we
        /// remove it instead of possibly removing a node with the same guid in it.</param>
        public void RemoveGuid(in Guid productGuid, IfcNode node = null)
        {
            this.ProductLookup.RemoveGuid(productGuid, node);
        }

        /// <summary>
        /// Returns a list of globalIds.
        /// </summary>
        /// <returns>The list of globalids.</returns>
        public IEnumerable<Guid> Keys()
        {
            return this.ProductLookup.Keys();
        }

        /// <summary>
        /// Returns a list of KeyValuePairs
        /// </summary>
        /// <param name="meshy">Get the first node with this guid, or the actual ifcstub ifthe guid belongs to a split.</param>
        /// <returns>The IEnumerable object containing the list of KeyvaluePairs</returns>
        public IEnumerable<KeyValuePair<Guid, Node>> Pairs(Meshness meshy = Meshness.Yes)
        {
            return this.ProductLookup.Pairs(meshy);
        }

        public bool TryGet(in Guid productGuid, out Node node, Meshness meshy = Meshness.Yes)
        {
            return this.ProductLookup.TryGet(productGuid, out node,meshy);
        }

        public IEnumerable<Node> AllNodes(Meshness meshy = Meshness.Yes)
        {
            return this.ProductLookup.AllNodes(meshy);
        }

        public bool Contains(in Guid productGuid, Meshness meshy = Meshness.Yes)
        {
            return this.ProductLookup.Contains(productGuid, meshy);
        }

        /// <summary>
        /// Add a guid and an IfcNode to the lookup.
        /// </summary>
        /// <param name="productId">The productId to use.</param>
        /// <param name="node">The Ifcnode to be added.</param>
        public void Add(in Guid productId, Node node)
        {
            this.ProductLookup.Add(productId, node);
        }


		/// <summary>
		/// Retrieves an array of Guids (of IfcStubs) of products matching type
		/// </summary>
		/// <param name="inputType">The input type</param>
		/// <param name="includeSubclasses">Whether to include subclasses</param>
		/// <returns>An array of guids of products matching the type and/or subclasses.</returns>
		public IEnumerable<Guid> GuidsOfType( Type inputType, bool includeSubclasses )
        {
            List<Guid> guids = new List<Guid>();

            if( includeSubclasses )
            {
                var getCandidateClassIDs = inputType.CompatibleClassIDs();
                var stack = new Stack<Node>();

                stack.Push( this.AsNode );
                while( stack.Any() )
                {
                    // Every child is cast to IfcStub; a child of any other type throws
                    // InvalidCastException.
                    foreach( IfcStub stub in stack.Pop().Nodes )
                    {
                        // Only stubs that carry a mesh are collected, but every stub with children
                        // is still descended into.
                        if( getCandidateClassIDs.Contains( stub.RepresentedClassID ) && stub.HasMesh )
                            guids.Add( stub.GlobalId );

                        // The explicit stack avoids recursion depth limits on deep trees; results
                        // come out in stack order, not tree order.
                        if( stub.Nodes.Length > 0 )
                            stack.Push( stub );
                    }
                }
            }
            else
            {
                ClassID classID = (ClassID)inputType.ClassID();
                Stack<Node> stack = new Stack<Node>();

                stack.Push( this.AsNode );
                while( stack.Any() )
                {
                    foreach( IfcStub stub in stack.Pop().Nodes )
                    {
                        if( classID == stub.RepresentedClassID && stub.HasMesh )
                            guids.Add( stub.GlobalId );

                        if( stub.Nodes.Length > 0 )
                            stack.Push( stub );
                    }
                }
            }

            // Always returns an array, empty when nothing matches.
            return (guids.ToArray());
        }

		/// <summary>
		/// Retrieves an array of products matching type
		/// </summary>
		/// <param name="inputType">The input type</param>
		/// <param name="includeSubclasses">Whether to include subclasses</param>
		/// <returns>An array of products matching the type and/or subclasses.</returns>
		public INode[] ProductsOfType( Type inputType, bool includeSubclasses = true )
        {
            List<INode> products = new List<INode>();

            if( includeSubclasses )
            {
                var getCandidateClassIDs = inputType.CompatibleClassIDs();
                var stack = new Stack<Node>();

                stack.Push( this.AsNode );
                while( stack.Any() )
                {
                    // Same walk as GuidsOfType, collecting the stubs themselves instead of their
                    // ids.
                    foreach( IfcStub stub in stack.Pop().Nodes )
                    {
                        if( getCandidateClassIDs.Contains( stub.RepresentedClassID ) && stub.HasMesh )
                            products.Add( stub );

                        if( stub.Nodes.Length > 0 )
                            stack.Push( stub );
                    }
                }
            }
            else
            {
                ClassID classID = (ClassID)inputType.ClassID();
                Stack<Node> stack = new Stack<Node>();

                stack.Push( this.AsNode );
                while( stack.Any() )
                {
                    foreach( IfcStub stub in stack.Pop().Nodes )
                    {
                        if( classID == stub.RepresentedClassID && stub.HasMesh )
                            products.Add( stub );

                        if( stub.Nodes.Length > 0 )
                            stack.Push( stub );
                    }
                }
            }

            return (products.ToArray());
        }


        public IfcQuickLoad()
        {
            this.SplitDefinitions = new ProductSplitDefinitions();
            this.modelMetaData = new ModelMetaData();
            this.simulating = false;
        }

        public IfcQuickLoad( IfcQuickLoad source, string projectID, Plan plan )
        {
            this.RootSchema = source.RootSchema;
            this.Version = source.Version;
            // Only the metadata transform is copied; any simulated transform on the source is not
            // carried over.
            this.modelMetaData = new ModelMetaData { ModelToWorld = source.modelMetaData.ModelToWorld };
            this.simulating = false;
            this.CloudModelStringID = projectID;
            this.SplitDefinitions = new ProductSplitDefinitions();
            this.NamedQuantities = new NamedQuantityDefinitions();
            // Meshes is set before EnsureDisplayListsCreated, which then leaves it in place and
            // only creates the lists.
            this.Meshes = new MeshCollection( plan.PlanView.DDC );
            this.EnsureDisplayListsCreated( plan.PlanView.DDC );
            // ProductLookup is still null during the copy, so the lookup add inside
            // CopyProductRecursive is skipped; the lookup is built afterwards from the finished
            // tree.
            this.CopyProductRecursive( plan, source, this, this.SolidDisplayList.PipeInto, false );
            this.BuildGuidLookup();

        }

        public void CopyProductRecursive( Plan      plan
                                          , INode   source
                                          , INode   existingChildlessDest
                                          , DisplayList addReferenceToDList
                                          , bool        generateGuids       )
        {
            bool followChildren = true;

            // When the source is a stub the destination must also be an IfcStub, since newStub is
            // dereferenced without a null check.
            if( source is IfcStub srcStub )
            {
                var     newStub = existingChildlessDest as IfcStub;
                srcStub.CopyMiscellaneousThingsTo( newStub, shareSplits: true );
                nint newMesh;

                // A split stub is copied as one unsplit product using its presplit mesh, and its
                // children are not copied.
                if( srcStub.IsSplit )
                {
                    followChildren = false;
                    newMesh        = srcStub.presplitMeshPtr;
                }
                else
                    newMesh = srcStub.MeshPtr;
                if( addReferenceToDList != null )
                    addReferenceToDList.AddMeshReference( newMesh );
                newStub.MeshPtr = newMesh;
                // The source stub must already have an entry in ProjectsLookup; the copy gets its
                // own ProjectData built from it.
                if( srcStub.RepresentsProject )
                {
                    Plan.ProjectData newData = new Plan.ProjectData( plan.ProjectsLookup[ srcStub ] );
                    plan.ProjectsLookup.Add( newStub, newData );
                }

                this.ProductLookup?.Add( newStub.GlobalId, newStub );
            }

            if( followChildren )
            {
                int           newKidsLen = source.Nodes.Length;
                IfcStub[] newKids    = new IfcStub[newKidsLen];
                for( int kidIdx = 0; kidIdx < newKidsLen; kidIdx++ )
                {
                    Guid id;
                    if( generateGuids )
                    {
                        // With generated guids, a child that shares its parent's id keeps sharing
                        // it with the new parent; every other child gets a fresh guid.
                        if( (source as IIfcGlobalID).GlobalId == (source.Nodes[ kidIdx ] as IIfcGlobalID).GlobalId )
                            id = (existingChildlessDest as IIfcGlobalID).GlobalId;
                        else
                            id = Guid.NewGuid();
                    }
                    else
                        id = ( source.Nodes[ kidIdx ] as IfcStub ).GlobalId;

                    // Children are created with their ids first and filled recursively before
                    // being attached.
                    newKids[ kidIdx ] = new IfcStub( id );
                    this.CopyProductRecursive( plan, source.Nodes[ kidIdx ], newKids[ kidIdx ], addReferenceToDList, generateGuids );
                }

                // Parents are set only after the whole child array is assigned to the destination.
                ((Node)existingChildlessDest).Nodes = newKids;

                for( int kidIdx = 0; kidIdx < newKidsLen; kidIdx++ )
                    newKids[ kidIdx ].Parent = (Node)existingChildlessDest; //cast to base type Node to access member Parent (semi-temp)
            }
        }


        [SuppressMessage( "Style", "IDE1006:Naming Styles", Justification = "Stipulated" )]
        public override void Serialize( Archive ar )
        {
            base.Serialize( ar );
            ar.Serialize( ref this.schema );
        }


        protected override void Render( RenderContext context )
        {
            // Called before rendering so the representative position is cached on the first draw.
            GetRepresentativeInitialWorldPos( context.DDC.dc );
            // ProductRoot is visible to descendants only for the duration of this render call.
            context.ProductRoot = this;
            base.Render( context );
            context.ProductRoot = null;
        }

        public override string ToString()
        {
            return $"QL,{(this.Show ? "" : " hidden")} {this.AsNode.Doc}, {this.CloudModelStringID}, m2w {this.modelMetaData.ModelToWorld}";
        }

        internal Vector3 GetRepresentativeInitialWorldPos( IDC dc )
        {
            // The first position found is cached for the life of this object.
            if( this.reliableWorldPos.HasValue )
                return this.reliableWorldPos.Value;

            if( this.AllNodes( Meshness.Yes ).FirstOrDefault() is IfcStub stub )
            {
                nint meshPtr = stub.MeshPtr;
                // A split stub has no mesh pointer of its own, so the presplit mesh bounds are
                // used.
                if( meshPtr == 0 )
                    meshPtr = stub.presplitMeshPtr;
                Range3 range = new Range3( dc, meshPtr );
                // The midpoint of the mesh bounds, e.g. bounds 0..4 give 2, mapped into world
                // space by the stub's transform.
                Vector3 mid = range.Lerp( 0.5 );
                this.reliableWorldPos = stub.ObjectToWorldTransform.TransformCoord( mid );
                Console.WriteLine( $"BGL1 GetRepresentativeInitialWorldPos {this.reliableWorldPos.Value}: {stub}, o2w {stub.ObjectToWorldTransform}" );
                return this.reliableWorldPos.Value;
            }
            else
                return default;
        }

        private ( WideVector3 translation, double rotationDegrees ) alignmentAdjustment;

        /// <summary>
        /// The adjustment last given to SetAlignmentAdjustment: its translation and its rotation in
        /// degrees; none before that.
        /// </summary>
        public ( WideVector3, double ) GetAlignmentAdjustment( Plan plan )
        {
            return this.alignmentAdjustment;
        }

        /// <summary>
        /// Please only use this in the case the IfcQuickload is the only loaded object
        /// </summary>
        /// <param name="plan"></param>
        /// <param name="adjustmentTranslation"></param>
        /// <param name="adjustmentRotation"></param>
        public void SetAlignmentAdjustment( Plan plan, WideVector3 adjustmentTranslation, double adjustmentRotation )
        {
            // A NaN in either input returns without touching the simulated transform, so the model
            // keeps its current placement.
            if( adjustmentTranslation.ContainsNans || double.IsNaN( adjustmentRotation ) )
                return;

            // The rotation is built as translate(-p), rotate about Y, translate(+p), then add the
            // adjustment, so the model turns about a vertical axis through the representative
            // point p rather than the world origin. For example, with p = (10,0,0) and 90 degrees,
            // p itself stays at (10,0,0) before the adjustment translation is added.
            IDC dc = this.SolidDisplayList.dc;
            Vector3 reliablePos = this.GetRepresentativeInitialWorldPos( dc );
            WideVector3  opposite  = -reliablePos.Wide;
            // The rotation arrives in degrees and is converted here; RotateY expects radians.
            double radians   = adjustmentRotation.DegreesToRadians();
            WideMatrix43 adjusted  = WideMatrix43.Translated( opposite )
                                                 .RotateY( radians );
            WideVector3 opposite2  = -opposite;

            adjusted = adjusted.Translate( opposite2 );

            adjusted = adjusted.Translate( adjustmentTranslation );
            // Setting this switches the model into simulating mode, so the getter stops returning
            // the metadata transform from here on.
            this.SimulatedModelToWorld = adjusted;
            this.alignmentAdjustment = ( adjustmentTranslation, adjustmentRotation );
            this.ApplySimulation();
            Plan.View viewD = plan.PlanView;
            // Stored plane resources for this view are dropped so they are rebuilt against the
            // moved model.
            plan.Portal.planeStorage.DeleteResourcesOnly( viewD );
            viewD.RequestRepaint();
        }


        /// <summary> Find duplicated product GlobalIds </summary>
        /// <param name="other"></param>
        /// <param name="projects"></param>
        /// <param name="products"></param>
        public void AddAmbiguities( IfcQuickLoad other, List<string> projects, List<Guid> products )
        {
            foreach( Guid productId in other.ProductLookup.Keys() )
            {
                // Any node under the same guid counts, mesh or not.
                bool hasAny = this.ProductLookup.GuidToProducts( productId, Meshness.DontCare ).Any();

                if( hasAny )
                {
                    // Projects may be null; products may not. The project id is added once per
                    // shared guid, so it can repeat.
                    projects?.Add( this.CloudModelStringID );
                    products.Add( productId );
                }
            }
        }

        public void ReplaceProductGuid( in Guid oldProductID, in Guid newProductID )
        {
            if( oldProductID == newProductID )
                return;

            // All nodes under the old id are moved, including split parts sharing it.
            var productNodes = this.ProductLookup.GuidToProducts( oldProductID, Meshness.DontCare );

            if( ! productNodes.Any() )
                return;

            int dupNum = 0;

            foreach( Node productNode in productNodes )
            {
                if( productNode is IIfcGlobalID withGuid )
                    withGuid.GlobalId = newProductID;

                // Nodes are added under the new id before the old id is removed, so a failure
                // midway leaves them findable under at least one id.
                this.ProductLookup.Add( newProductID, productNode );
                dupNum += 1;
            }

            this.ProductLookup.RemoveGuid( oldProductID );
        }

        public void ParentCheck()
        {
            var check = this.ProductLookup.AllNodes().ToList();

            foreach( var item in check )
            {
                // Reads each node's Parent for its getter side effects only; the value is
                // discarded.
                _ = item.Parent;
            }
        }

        public string FileName { get; private set; }

        public void RememberFile( string fileName, bool deleteOnDestruct )
        {
            this.FileName = fileName;
            this.deleteFileOnDestruction = deleteOnDestruct;
        }

        public bool CopyFileToStream( Stream stream )
        {
            return CopyFileToStream( this.FileName, stream );
        }

        public static bool CopyFileToStream( string fileName, Stream stream )
        {
            try
            {
                // The file is opened with default sharing; it fails if another process holds it
                // exclusively.
                using( var inStream = new FileStream( fileName, FileMode.Open, FileAccess.Read ) )
                {
                    inStream.CopyTo( stream );
                    return true;
                }
            }
            catch( Exception ex ) // access, existence, network, permission, read, seek, write, math, flush, copy(partial), abort, 
            {
                // Any failure returns false, and the target stream may already hold part of the
                // file.
                ex.Ignore();
                return false;
            }
        }

        [SuppressMessage( "CodeQuality", "IDE0079:Remove unnecessary suppression", Justification = "<Pending>" )]
        [SuppressMessage( "Design", "CA1031:Do not catch general exception types", Justification = "<Pending>" )] 
[SuppressMessage( "Major Code Smell", "S108:Nested blocks of code should not be left empty", Justification = "<Pending>" )]
        ~IfcQuickLoad()
        {
            // Deletion happens only at garbage collection, so the file can outlive the last use of
            // this object by an unknown time.
            if( this.deleteFileOnDestruction )
            {
                try
                {
                    // Errors are swallowed because a finalizer must not throw.
                    File.Delete( this.FileName );
                }
                catch
                {
                }
            }
        }

        T IIfcProductRoot.GuidTo<T>( in Guid productGuid, Meshness meshy )
        {
            return this.GuidTo<T>( productGuid, meshy );
        }

        IfcNode IIfcProductRoot.GuidToProduct( in Guid productGuid, Meshness meshy )
        {
            return this.GuidToProduct( productGuid, meshy );
        }

        void IIfcProductRoot.RemoveGuid( in Guid guid, IfcNode node )
        {
            this.RemoveGuid( guid, node );
        }

        bool IIfcProductRoot.TryGet( in Guid productGuid, out Node node, Meshness meshy )
        {
            return this.TryGet( productGuid, out node, meshy );
        }

        bool IIfcProductRoot.Contains( in Guid productGuid, Meshness meshy )
        {
            return this.Contains( productGuid, meshy );
        }

        void IIfcProductRoot.Add( in Guid globalProductId, Node node )
        {
            this.Add( globalProductId, node );
        }
    }

    public class DisplayLists : HashSet<nint>
    {
    }
}
