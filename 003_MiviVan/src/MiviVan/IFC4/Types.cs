/*
 * Defines IFC4 schema entities that load their values from positional record attributes, write
 * their plain fields to an Apex archive, and, for the solid and profile types, build triangle
 * geometry. Each AssignAttributes calls its base with compression off, reads its own attribute
 * indices, assigns entity references as child nodes, and only then calls CompressSubNodes if
 * compression was requested. References such as axes, curves and actors are mostly fetched from
 * child nodes on access rather than kept in fields, so Serialize writes only scalar fields, after
 * the base class's data. Profiles turn their curves into a FlatTriangleSoup cross-section, which
 * the swept solids revolve, extrude or sweep and then place and colour.
 */
using System;
using System.Linq;

using Apex;

namespace MiviVan.IFC4
{
    /// <summary>
    /// Solid made by revolving the SweptArea profile about Axis through Angle; the raw angle is
    /// kept as read, and conversion to radians happens only when geometry is built.
    /// </summary>
    [ApexResource( ClassID.IfcRevolvedAreaSolid4 )]
    public class IfcRevolvedAreaSolid : IfcSweptAreaSolid
    {
        public const string TypeName = "IFCREVOLVEDAREASOLID";

        [ApexResource( 320 )]
        public IfcAxis1Placement Axis => this.GetChild<IfcAxis1Placement>();

        /// <summary>
        /// Holds the angle in the file's own angle unit, not radians; BuildFaceList multiplies by
        /// the context's AngleUnitInRadians.
        /// </summary>
        private double angle;
        [ApexResource( 321 )]
        public double Angle => angle;

        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            // The base is passed false so that compression runs once, below, after this level has
            // read its own attributes.
            base.AssignAttributes( parent, context, false );
            // Angle is positional attribute 3 of the record.
            angle = GetDouble( 3 );

            if( compress )
                CompressSubNodes();
        }

        public override void Serialize( Archive ar )
        {
            base.Serialize( ar );
            // The angle goes through the same archive call for storing and loading, so its
            // position after the base data must not move.
            ar.SerializeExFloat( ref angle );
        }

        public override Geometry BuildFaceList( uint representationDiffuse, double scaleGuideline, RenderContext context )
        {
            IfcProfileDef profileDef = this.SweptArea;
            // A missing profile gives an empty Geometry instead of a null result, so callers can
            // merge or transform it without a check.
            if( profileDef == null )
                return new Geometry();
            FlatTriangleSoup basis = profileDef.DefineCrossSection( context );
            WideMatrix43 transform = this.Transform( context );
            // Converts to radians, e.g. a file in degrees with Angle 90 gives 90 × π/180 ≈ 1.5708;
            // the local shadows the field on purpose so the field stays in file units.
            double angle = this.Angle * context.AngleUnitInRadians;
            // Revolves the flat cross-section about the axis location and its unit direction; the
            // extra out value from LocationAsWideVector3 is discarded.
            Geometry output = basis.Revolve( angle, Axis.LocationAsWideVector3( context, out WideVector3? _ ), Axis.Axis.UnitDirection );
            // Placement is applied after revolving, so the revolve works in the solid's local
            // frame and the whole result is moved at once.
            output.Transform( transform );
            uint diffuse = DiffuseOr( representationDiffuse );
            // White counts as "no colour given": the geometry is recoloured only when the resolved
            // diffuse colour differs from white's ARGB value.
            if( diffuse != ColourExtensions.ARGB( System.Drawing.Color.White ) )
                output.SetColour( diffuse );
            return output;
        }
    }

    /// <summary>
    /// Solid made by sweeping the profile along a directrix curve while orienting it with a
    /// reference surface.
    /// </summary>
    [ApexResource( ClassID.IfcSurfaceCurveSweptAreaSolid4 )]
    public class IfcSurfaceCurveSweptAreaSolid : IfcDirectrixCurveSweptAreaSolid
    {
        public const string TypeName = "IFCSURFACECURVESWEPTAREASOLID";

        private IfcSurface referenceSurface;
        [ApexResource( 323 )]
        public IfcSurface ReferenceSurface => referenceSurface;

        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            base.AssignAttributes( parent, context, false );
            // Unlike Axis above, the surface is captured in a field at load time, which is why
            // Serialize also writes it.
            referenceSurface = GetChild<IfcSurface>();

            if( compress )
                CompressSubNodes();
        }

        public override void Serialize( Apex.Archive ar )
        {
            base.Serialize( ar );
            // The surface reference is written after the base data; loading reads it back in the
            // same slot.
            ar.Serialize( ref referenceSurface );
        }

        public override Apex.Geometry BuildFaceList( uint representationDiffuse, double scaleGuideline, Apex.RenderContext context )
        {
            FlatTriangleSoup inner = SweptArea.DefineCrossSection( context );

            // Turns the flat cross-section a quarter turn (−90°, i.e. −π/2 radians) about Y before
            // sweeping; BuildSweptSoup receives the profile already rotated.
            var rotate = Apex.WideMatrix43.RotatedY( -Apex.AngleExtensions.DegreesToRadians( 90 ) );
            inner.Transform( rotate );

            // Samples the directrix into matching arrays, one tangent per position, which the
            // sweep pairs up index by index.
            GetDirectrixPositionsAndTangents( context, out WideVector3[] directrixPositions, out WideVector3[] directrixTangents );

            // Colour is resolved here from the representation's diffuse value and passed in, so
            // the sweep builder colours every generated triangle itself.
            return SweptDirectrix.BuildSweptSoup( context, directrixPositions, directrixTangents, inner, referenceSurface, DiffuseOr( representationDiffuse ) );
        }
    }

    /// <summary>
    /// Extrusion whose end cross-section can differ from its start; the only change from a plain
    /// extrusion is where the second soup comes from.
    /// </summary>
    [ApexResource( ClassID.IfcExtrudedAreaSolidTapered4 )]
    public class IfcExtrudedAreaSolidTapered : IfcExtrudedAreaSolid
    {
        public const string TypeName = "IFCEXTRUDEDAREASOLIDTAPERED";

        [ApexResource( 330 )]
        public IfcProfileDef EndSweptArea => GetChild<IfcProfileDef>( 1 );

        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            // No scalar attributes of its own, so nothing is read here and Serialize adds nothing
            // after the base.
            base.AssignAttributes( parent, context, false );

            if( compress )
                CompressSubNodes();
        }

        public override void Serialize( Apex.Archive ar )
        {
            base.Serialize( ar );
        }

        protected override FlatTriangleSoup SecondSoup( RenderContext context )
        {
            // The end cross-section is built from EndSweptArea each time it is requested, not
            // cached.
            return EndSweptArea.DefineCrossSection( context );
        }
    }

    /// <summary>
    /// Revolved solid with a distinct end profile; geometry comes from the inherited BuildFaceList,
    /// which revolves SweptArea.
    /// </summary>
    [ApexResource( ClassID.IfcRevolvedAreaSolidTapered4 )]
    public class IfcRevolvedAreaSolidTapered : IfcRevolvedAreaSolid
    {
        public const string TypeName = "IFCREVOLVEDAREASOLIDTAPERED";

        [ApexResource( 330 )]
        public IfcProfileDef EndSweptArea => GetChild<IfcProfileDef>( 1 );

        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            base.AssignAttributes( parent, context, false );

            if( compress )
                CompressSubNodes();
        }

        public override void Serialize( Apex.Archive ar )
        {
            base.Serialize( ar );
        }
    }

    /// <summary>
    /// Approval record: seven optional strings at attributes 0–6, then two actor references at 7
    /// and 8.
    /// </summary>
    [ApexResource( ClassID.IfcApproval4 )]
    public class IfcApproval : IfcEntity
    {
        public const string TypeName = "IFCAPPROVAL";

        private string identifier;
        [ApexResource( 310 )]
        public string Identifier => identifier;

        /// <summary>
        /// Overridden only to attach a resource id; the value itself stays in the base class.
        /// </summary>
        [ApexResource( 311 )]
        public override string Name { get => base.Name; set => base.Name = value; }

        private string description;
        [ApexResource( 312 )]
        public string Description => description;

        private string timeOfApproval;
        [ApexResource( 313 )]
        public string TimeOfApproval => timeOfApproval;

        private string status;
        [ApexResource( 314 )]
        public string Status => status;

        private string level;
        [ApexResource( 315 )]
        public string Level => level;

        private string qualifier;
        [ApexResource( 316 )]
        public string Qualifier => qualifier;

        [ApexResource( 317 )]
        public IfcActorSelect RequestingApproval => GetOptionalChild<IfcActorSelect>( this );

        [ApexResource( 318 )]
        public IfcActorSelect GivingApproval => GetOptionalChild<IfcActorSelect>( this );

        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            base.AssignAttributes( parent, context, false );
            // Every missing optional text falls back to the empty string, so these fields are not
            // left null after loading.
            identifier = GetOptionalValue( 0, "" );
            Name = GetOptionalValue( 1, "" );
            description = GetOptionalValue( 2, "" );
            timeOfApproval = GetOptionalValue( 3, "" );
            status = GetOptionalValue( 4, "" );
            level = GetOptionalValue( 5, "" );
            qualifier = GetOptionalValue( 6, "" );

            // Actor references are assigned as child nodes rather than stored in fields, which is
            // why Serialize writes only the strings.
            AssignAttributes<IfcActorSelect>( 7, context, compress );
            AssignAttributes<IfcActorSelect>( 8, context, compress );

            if( compress )
                CompressSubNodes();
        }

        public override void Serialize( Apex.Archive ar )
        {
            // Field order here is the archive layout; storing and loading share these calls, so
            // reordering breaks older archives.
            base.Serialize( ar );
            ar.Serialize( ref identifier );
            ar.Serialize( ref description );
            ar.Serialize( ref timeOfApproval );
            ar.Serialize( ref status );
            ar.Serialize( ref level );
            ar.Serialize( ref qualifier );
        }
    }

    /// <summary>
    /// Profile bounded by one closed curve, turned into a filled cross-section by tessellation.
    /// </summary>
    [ApexResource( ClassID.IfcArbitraryClosedProfileDef4 )]
    public class IfcArbitraryClosedProfileDef : IfcProfileDef
    {
        public const string TypeName = "IFCARBITRARYCLOSEDPROFILEDEF";

        [ApexResource( 320 )]
        public IfcCurve OuterCurve => GetChild<IfcCurve>();

        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            base.AssignAttributes( parent, context, false );

            if( compress )
                CompressSubNodes();
        }

        public override void Serialize( Archive ar )
        {
            base.Serialize( ar );
        }

        public override string ToString()
        {
            // Appends the curve's own text to the base description, e.g. "...: curve " followed by
            // the curve's ToString.
            return base.ToString() + string.Format( ": curve {0}", OuterCurve );
        }

        public override IfcCurve ProfileCurve => OuterCurve;

        internal override FlatTriangleSoup DefineCrossSection( RenderContext context )
        {
            FlatTriangleSoup soup = new FlatTriangleSoup( false, 9 );
            // Without an outer curve the result is an empty soup, not null, so callers can still
            // transform or append it.
            if( OuterCurve == null )
                return soup;

            // Tessellation is bracketed: StartTess opens it on the device context, AddToMesh feeds
            // the curve, EndTess writes the triangles into soup; the three calls must stay in this
            // order.
            context.DDC.dc.StartTess( 100, 0, false );
            OuterCurve.AddToMesh( context );
            context.DDC.dc.EndTess( soup );

            return soup;
        }
    }

    [ApexResource( ClassID.IfcArbitraryOpenProfileDef4 )]
    public class IfcArbitraryOpenProfileDef : IfcProfileDef
    {
        public const string TypeName = "IFCARBITRARYOPENPROFILEDEF";

        [ApexResource( 320 )]
        public IfcBoundedCurve Curve => GetChild<IfcBoundedCurve>();

        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            base.AssignAttributes( parent, context, false );

            if( compress )
                CompressSubNodes();
        }

        public override void Serialize( Archive ar )
        {
            base.Serialize( ar );
        }

        // The ProfileCurve will be an open curve or more exactly, a curve that doesn't necessarily form a closed loop.
        // Since the IfcArbitraryOpenProfileDef models the curve as a Curve attribute, we use that.
        public override IfcCurve ProfileCurve => Curve;
    }

    /// <summary>
    /// Profile made of several sub-profiles whose cross-sections are merged into one.
    /// </summary>
    [ApexResource( ClassID.IfcCompositeProfileDef4 )]
    public class IfcCompositeProfileDef : IfcProfileDef
    {
        public const string TypeName = "IFCCOMPOSITEPROFILEDEF";

        [ApexResource( 320 )]
        public IfcProfileDef[] Profiles => GetChilds<IfcProfileDef>();

        private string label;
        [ApexResource( 321 )]
        public string Label => label;

        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            base.AssignAttributes( parent, context, false );

            // Label is positional attribute 3; sub-profiles are reached through child nodes, not
            // fields.
            label = GetOptionalValue( 3, "" );
            if( compress )
                CompressSubNodes();
        }

        public override void Serialize( Archive ar )
        {
            base.Serialize( ar );
            ar.Serialize( ref label );
        }

        internal override FlatTriangleSoup DefineCrossSection( RenderContext context )
        {
            // An empty Profiles array yields an empty soup; otherwise each sub-profile's triangles
            // are appended in order.
            FlatTriangleSoup soup = new FlatTriangleSoup( false, 9 );
            foreach( var profile in Profiles )
            {
                FlatTriangleSoup sub = profile.DefineCrossSection( context );
                soup.AddSoup( sub );
            }

            return soup;
        }
    }

    /// <summary>
    /// Connection point offset by up to three optional distances.
    /// </summary>
    [ApexResource( ClassID.IfcConnectionPointEccentricity4 )]
    public class IfcConnectionPointEccentricity : IfcConnectionPointGeometry
    {
        public const string TypeName = "IFCCONNECTIONPOINTECCENTRICITY";

        private double? eccentricityInX;
        [ApexResource( 320 )]
        public double? EccentricityInX => eccentricityInX;

        private double? eccentricityInY;
        [ApexResource( 321 )]
        public double? EccentricityInY => eccentricityInY;

        private double? eccentricityInZ;
        [ApexResource( 322 )]
        public double? EccentricityInZ => eccentricityInZ;

        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            base.AssignAttributes( parent, context, false );

            // Absent values stay null rather than becoming 0, so "not given" remains distinct from
            // a zero offset and survives serialization.
            eccentricityInX = GetOptionalDouble( 2 );
            eccentricityInY = GetOptionalDouble( 3 );
            eccentricityInZ = GetOptionalDouble( 4 );

            if( compress )
                CompressSubNodes();
        }

        public override void Serialize( Archive ar )
        {
            base.Serialize( ar );
            ar.SerializeExFloat( ref eccentricityInX );
            ar.SerializeExFloat( ref eccentricityInY );
            ar.SerializeExFloat( ref eccentricityInZ );
        }
    }

    /// <summary>
    /// Base for constraint records: a required name, optional texts, a grade enum and an optional
    /// creating actor.
    /// </summary>
    public abstract class IfcConstraint : IfcEntity
    {
        [ApexResource( 309 )]
        public override string Name { get => base.Name; set => base.Name = value; }

        private string description;
        [ApexResource( 310 )]
        public string Description => description;

        /// <summary>
        /// Stored as the sbyte that GetEnum returns and the archive writes; the property casts it
        /// to the enum on every read.
        /// </summary>
        private sbyte constraintGrade;
        [ApexResource( 311 )]
        public IfcConstraintEnum ConstraintGrade => ( IfcConstraintEnum )constraintGrade;

        private string constraintSource;
        [ApexResource( 312 )]
        public string ConstraintSource => constraintSource;

        [ApexResource( 313 )]
        public IfcActorSelect CreatingActor => GetOptionalChild<IfcActorSelect>( this );

        private string creationTime;
        [ApexResource( 314 )]
        public string CreationTime => creationTime;

        private string userDefinedGrade;
        [ApexResource( 315 )]
        public string UserDefinedGrade => userDefinedGrade;

        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            base.AssignAttributes( parent, context, false );
            // Name is required here (GetValue), while the other texts are optional.
            Name = GetValue( 0, "" );
            description = GetOptionalValue( 1, "" );
            constraintGrade = GetEnum<IfcConstraintEnum>( 2 );
            constraintSource = GetOptionalValue( 3, "" );

            // The creating actor at attribute 4 becomes a child node, read later through
            // CreatingActor.
            AssignAttributes<IfcActorSelect>( 4, context, compress );

            creationTime = GetOptionalValue( 5, "" );
            userDefinedGrade = GetOptionalValue( 6, "" );
        }

        public override void Serialize( Apex.Archive ar )
        {
            base.Serialize( ar );
            ar.Serialize( ref description );
            ar.Serialize( ref constraintGrade );
            ar.Serialize( ref constraintSource );
            ar.Serialize( ref creationTime );
            ar.Serialize( ref userDefinedGrade );
        }
    }

    /// <summary>
    /// Base for coordinate reference systems; all four attributes are optional texts at indices
    /// 0–3.
    /// </summary>
    public abstract class IfcCoordinateReferenceSystem : IfcEntity
    {
        [ApexResource( 309 )]
        public override string Name { get => base.Name; set => base.Name = value; }

        private string description;
        [ApexResource( 310 )]
        public string Description => description;

        private string geodeticDatum;
        [ApexResource( 311 )]
        public string GeodeticDatum => geodeticDatum;

        private string verticalDatum;
        [ApexResource( 312 )]
        public string VerticalDatum => verticalDatum;

        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            base.AssignAttributes( parent, context, false );

            Name = GetOptionalValue( 0, "" );
            description = GetOptionalValue( 1, "" );
            geodeticDatum = GetOptionalValue( 2, "" );
            verticalDatum = GetOptionalValue( 3, "" );
        }

        public override void Serialize( Apex.Archive ar )
        {
            base.Serialize( ar );
            ar.Serialize( ref description );
            ar.Serialize( ref geodeticDatum );
            ar.Serialize( ref verticalDatum );
        }
    }

    /// <summary>
    /// Profile derived from a parent profile by a 2D transformation operator.
    /// </summary>
    [ApexResource( ClassID.IfcDerivedProfileDef4 )]
    public class IfcDerivedProfileDef : IfcProfileDef
    {
        public const string TypeName = "IFCDERIVEDPROFILEDEF";

        [ApexResource( 320 )]
        public IfcProfileDef ParentProfile => GetChild<IfcProfileDef>();

        [ApexResource( 321 )]
        public IfcCartesianTransformationOperator2D Operator => GetChild<IfcCartesianTransformationOperator2D>();

        private string label;
        [ApexResource( 322 )]
        public string Label => label;

        private WideMatrix43? transform = null;
        /// <summary>
        /// Computed on first access and cached; a missing Operator gives the identity matrix. The
        /// cache is not reset, so later changes to the operator are not seen.
        /// </summary>
        public virtual WideMatrix43 Transform => ( transform ?? ( transform = Operator?.Transform ?? WideMatrix43.Identity ) ).Value;

        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            base.AssignAttributes( parent, context, false );

            // Label is positional attribute 4.
            label = GetOptionalValue( 4, "" );
            if( compress )
                CompressSubNodes();
        }

        public override void Serialize( Archive ar )
        {
            base.Serialize( ar );
            ar.Serialize( ref label );
        }

        internal override FlatTriangleSoup DefineCrossSection( RenderContext context )
        {
            // The parent's cross-section is built fresh, then moved by the cached matrix; with the
            // identity matrix it passes through unchanged.
            FlatTriangleSoup output = ParentProfile.DefineCrossSection( context );
            WideMatrix43 transform = Transform;
            output.Transform( transform );
            return output;
        }
    }

    /// <summary>
    /// Document metadata: two required texts, optional texts and times, owner and editor actors,
    /// and two optional enums.
    /// </summary>
    [ApexResource( ClassID.IfcDocumentInformation4 )]
    public class IfcDocumentInformation : IfcExternalInformation
    {
        public const string TypeName = "IFCDOCUMENTINFORMATION";

        private string identification;
        [ApexResource( 310 )]
        public string Identification => identification;

        [ApexResource( 311 )]
        public override string Name { get => base.Name; set => base.Name = value; }

        private string description;
        [ApexResource( 312 )]
        public string Description => description;

        private string location;
        [ApexResource( 313 )]
        public string Location => location;

        private string purpose;
        [ApexResource( 314 )]
        public string Purpose => purpose;

        private string intendedUse;
        [ApexResource( 315 )]
        public string IntendedUse => intendedUse;

        private string scope;
        [ApexResource( 316 )]
        public string Scope => scope;

        private string revision;
        [ApexResource( 317 )]
        public string Revision => revision;

        /// <summary>
        /// Owner and editors share one list of actor children: the first is the owner and the rest
        /// are editors, e.g. three actor children give one owner and two editors.
        /// </summary>
        [ApexResource( 318 )]
        public IfcActorSelect DocumentOwner => GetChild<IfcActorSelect>( 0 );

        [ApexResource( 319 )]
        public IfcActorSelect[] Editors => GetOptionalChilds<IfcActorSelect>().Skip( 1 ).ToArray();

        private string creationTime;
        [ApexResource( 320 )]
        public string CreationTime => creationTime;

        private string lastRevisionTime;
        [ApexResource( 321 )]
        public string LastRevisionTime => lastRevisionTime;

        private string electronicFormat;
        [ApexResource( 322 )]
        public string ElectronicFormat => electronicFormat;

        private string validFrom;
        [ApexResource( 323 )]
        public string ValidFrom => validFrom;

        private string validUntil;
        [ApexResource( 324 )]
        public string ValidUntil => validUntil;

        /// <summary>
        /// A nullable sbyte so that a missing enum stays null; the getter maps null to null and
        /// otherwise casts.
        /// </summary>
        private sbyte? confidentiality;
        [ApexResource( 325 )]
        public IfcDocumentConfidentialityEnum? Confidentiality
        {
            get
            {
                sbyte? value = confidentiality;
                return value == null ? null : ( IfcDocumentConfidentialityEnum? )value;
            }
        }

        private sbyte? status;
        [ApexResource( 326 )]
        public IfcDocumentStatusEnum? Status
        {
            get
            {
                sbyte? value = status;
                return value == null ? null : ( IfcDocumentStatusEnum? )value;
            }
        }

        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            base.AssignAttributes( parent, context, false );
            // Identification and Name are required (GetValue); the rest use GetOptionalValue.
            identification = GetValue( 0, "" );
            Name = GetValue( 1, "" );
            description = GetOptionalValue( 2, "" );
            location = GetOptionalValue( 3, "" );
            purpose = GetOptionalValue( 4, "" );
            intendedUse = GetOptionalValue( 5, "" );
            scope = GetOptionalValue( 6, "" );
            revision = GetOptionalValue( 7, "" );

            // Attributes 8 and 9 become child nodes, read back through DocumentOwner and Editors.
            AssignAttributes<IfcActorSelect>( 8, context, compress );
            AssignAttributes<IfcActorSelect>( 9, context, compress );

            creationTime = GetOptionalValue( 10, "" );
            lastRevisionTime = GetOptionalValue( 11, "" );
            electronicFormat = GetOptionalValue( 12, "" );
            validFrom = GetOptionalValue( 13, "" );
            validUntil = GetOptionalValue( 14, "" );
            // Missing enums come back as null from GetOptionalEnum and stay null through
            // serialization.
            confidentiality = GetOptionalEnum<IfcDocumentConfidentialityEnum>( 15 );
            status = GetOptionalEnum<IfcDocumentStatusEnum>( 16 );
            if( compress )
                CompressSubNodes();
        }

        public override void Serialize( Apex.Archive ar )
        {
            base.Serialize( ar );
            ar.Serialize( ref identification );
            ar.Serialize( ref description );
            ar.Serialize( ref location );
            ar.Serialize( ref purpose );
            ar.Serialize( ref intendedUse );
            ar.Serialize( ref scope );
            ar.Serialize( ref revision );
            ar.Serialize( ref creationTime );
            ar.Serialize( ref lastRevisionTime );
            ar.Serialize( ref electronicFormat );
            ar.Serialize( ref validFrom );
            ar.Serialize( ref validUntil );
            // Both nullable enum fields are written last; their order must match on load.
            ar.Serialize( ref confidentiality );
            ar.Serialize( ref status );
        }
    }

    /// <summary>
    /// Base for references to external information; location and identification can also be set
    /// after loading.
    /// </summary>
    public abstract class IfcExternalReference : IfcEntity
    {
        private string location;
        [ApexResource( 310 )]
        public string Location { get { return location; } set { location = value; } }
        private string identification;
        [ApexResource( 311 )]
        public string Identification { get { return identification; } set { identification = value; } }

        [ApexResource( 318 )]
        public override string Name { get { return base.Name; } set { base.Name = value; } }

        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            base.AssignAttributes( parent, context, false );
            location = GetOptionalValue( 0, "" );
            identification = GetOptionalValue( 1, "" );
            // Name is optional here and falls back to the empty string.
            Name = GetOptionalValue( 2, "" );
        }

        public override void Serialize( Apex.Archive ar )
        {
            base.Serialize( ar );
            ar.Serialize( ref location );
            ar.Serialize( ref identification );
        }
    }

    /// <summary>
    /// One axis of a grid: a tag, a curve and a direction flag.
    /// </summary>
    [ApexResource( ClassID.IfcGridAxis4 )]
    public class IfcGridAxis : IfcEntity
    {
        public const string TypeName = "IFCGRIDAXIS";
        /// <summary>
        /// Set from outside; it is neither assigned from attributes nor serialized here.
        /// </summary>
        public IfcGrid Grid { get; set; }

        private string axisTag;
        [ApexResource( 310 )]
        public string AxisTag => axisTag;

        [ApexResource( 311 )]
        public IfcCurve AxisCurve => GetChild<IfcCurve>();

        private bool sameSense;
        [ApexResource( 312 )]
        public bool SameSense => sameSense;

        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            base.AssignAttributes( parent, context, false );
            axisTag = GetOptionalValue( 0, "" );
            // SameSense is required at attribute 2 and falls back to false; attribute 1 is the
            // curve, reached as a child node.
            sameSense = GetValue( 2, false );
            if( compress )
                CompressSubNodes();
        }

        public override void Serialize( Apex.Archive ar )
        {
            base.Serialize( ar );
            ar.Serialize( ref axisTag );
            ar.Serialize( ref sameSense );
        }

        protected override void Render( Apex.RenderContext context )
        {
            // Rendering does not draw here; it writes a grid-axis record into the context's grid
            // serialization stream.
            var ser = context.GridSerialization;
            // Only bounded curves yield points, ordered according to SameSense; a missing or
            // unbounded curve gives an empty array instead of null.
            WideVector2[] points2d = ( this.AxisCurve as IfcBoundedCurve )?.CurvePoints2D( context, SameSense ) ?? new WideVector2[] { };
            new LateGridAxis { version = 1, tag = this.AxisTag, points = points2d }.Serialize( ser );
        }
    }

    /// <summary>
    /// Assigns a colour from a colour list to each triangle of a tessellated face set.
    /// </summary>
    [ApexResource( ClassID.IfcIndexedColourMap4 )]
    public class IfcIndexedColourMap : IfcPresentationItem
    {
        public const string TypeName = "IFCINDEXEDCOLOURMAP";

        [ApexResource( 310 )]
        public IfcTessellatedFaceSet MappedTo => GetChild<IfcTessellatedFaceSet>();

        private double? opacity;
        [ApexResource( 311 )]
        public double? Opacity => opacity;

        [ApexResource( 312 )]
        public IfcColourRgbList Colours => GetChild<IfcColourRgbList>();

        private int[] colourIndex;
        [ApexResource( 313 )]
        public int[] ColourIndex => colourIndex;

        public uint Colour( int iTri )
        {
            // Colour indices in the file are 1-based, so one is subtracted, e.g. ColourIndex[iTri]
            // = 3 selects Colours entry 2, the third colour.
            var ti = ColourIndex[iTri] - 1;
            return Colours.ARGB( ti );
        }

        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            base.AssignAttributes( parent, context, false );
            opacity = GetOptionalDouble( 1 );
            // Colour indices are attribute 3; the mapped face set and colour list are child nodes.
            colourIndex = GetIntList( 3 );

            if( compress )
                CompressSubNodes();
        }

        public override void Serialize( Archive ar )
        {
            base.Serialize( ar );
            ar.Serialize( ref colourIndex );
            // Stores always write opacity as nullable; loads depend on archive version: from 45
            // the nullable form is read, from V35 a plain double is read and wrapped, and older
            // archives leave opacity unchanged.
            if( ar.Storing )
                ar.Serialize( ref opacity );// new in version 45
            else if( ar.Version >= 45 )
                ar.Serialize( ref opacity );
            else if( ar.Version >= ApexVersion.V35 )
            {
                // Older archives hold a plain double, so a value read from them is never null.
                double temp = 0.0;
                ar.Serialize( ref temp );
                opacity = temp;
            }
        }
    }

    /// <summary>
    /// Per-triangle texture coordinate indices for an indexed texture map.
    /// </summary>
    [ApexResource( ClassID.IfcIndexedTriangleTextureMap4 )]
    public class IfcIndexedTriangleTextureMap : IfcIndexedTextureMap
    {
        public const string TypeName = "IFCINDEXEDTRIANGLETEXTUREMAP";

        private int[] texCoordIndex;
        [ApexResource( 330 )]
        public int[] TexCoordIndex => texCoordIndex;

        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            base.AssignAttributes( parent, context, false );
            // Attribute 3 is optional and is loaded with the optional list reader.
            texCoordIndex = GetOptionalIntList( 3 );
            if( compress )
                CompressSubNodes();
        }

        public override void Serialize( Archive ar )
        {
            base.Serialize( ar );
            ar.Serialize( ref texCoordIndex );
        }
    }

    /// <summary>
    /// One timestamped set of values in an irregular time series.
    /// </summary>
    [ApexResource( ClassID.IfcIrregularTimeSeriesValue4 )]
    public class IfcIrregularTimeSeriesValue : IfcEntity
    {
        public const string TypeName = "IFCIRREGULARTIMESERIESVALUE";

        private string timeStamp;
        [ApexResource( 310 )]
        public string TimeStamp => timeStamp;

        [ApexResource( 311 )]
        public IfcValue[] ListValues => GetChilds<IfcValue>();

        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            base.AssignAttributes( parent, context, false );
            // The timestamp is required text; the values at attribute 1 become child nodes, so
            // only the timestamp is serialized.
            timeStamp = GetValue( 0, "" );
            AssignAttributes<IfcValue>( 1, context, compress );
            if( compress )
                CompressSubNodes();
        }

        public override void Serialize( Archive ar )
        {
            base.Serialize( ar );
            ar.Serialize( ref timeStamp );
        }
    }
}
