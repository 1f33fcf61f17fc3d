/*
 * Maps IFC2x3 relationship entities, plus a few curve and annotation entities, onto node classes
 * that expose their attributes as read-only properties. Referenced entities are not kept in
 * fields: getters look them up among the node's children with GetChild, GetOptionalChild or
 * GetChilds, while scalar attributes such as strings, doubles, enums and integer lists are copied
 * into private fields. AssignAttributes fills those fields from positional attribute indices after
 * calling the base with compress set to false, so compression of sub-nodes comes last and only
 * when the caller asked for it. Serialize always runs the base first and then the class's own
 * fields in a fixed order, which sets the archive layout.
 */
namespace MiviVan.IFC2x3
{
    using System;
    using System.Linq;

    using Apex;

    /// <summary>
    /// Relation whose relating object is a process, with an optional quantity. Both properties read
    /// child nodes rather than fields, so Serialize adds nothing to what the base archives.
    /// </summary>
    [ApexResource(ClassID.IfcRelAssignsToProcess)]
    public class IfcRelAssignsToProcess : IfcRelAssigns
    {
        /// <summary>
        /// The new modifier hides the inherited TypeName constant. The value is the upper-case
        /// entity keyword for this class, and each class in this namespace redeclares it the same
        /// way.
        /// </summary>
        public new const string TypeName = "IFCRELASSIGNSTOPROCESS";

        [ApexResource( 320)]
        public IfcProcess RelatingProcess
        {
            get
            {
                return GetChild<IfcProcess>( this);
            }
        }

        [ApexResource( 321)]
        public IfcMeasureWithUnit QuantityInProcess
        {
            get
            {
                // Uses the optional lookup because the quantity may be unset, unlike
                // RelatingProcess, which uses the plain GetChild.
                return GetOptionalChild<IfcMeasureWithUnit>( this);
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // Passing false stops the base from compressing before this override has finished.
            // Compression then happens once, at the end of this method, if the caller's flag asks
            // for it. Every AssignAttributes override in this namespace follows the same order.
            base.AssignAttributes( parent, context, false);

            if ( compress)
                CompressSubNodes( this);
        }

        public override void Serialize( Archive ar)
        {
            // Only delegates: the class holds no fields of its own, because both of its properties
            // are read from child nodes.
            base.Serialize( ar);
        }
    }

    /// <summary>
    /// Relation whose relating object is a product. It has no scalar fields, so its
    /// AssignAttributes and Serialize only chain to the base.
    /// </summary>
    [ApexResource(ClassID.IfcRelAssignsToProduct)]
    public class IfcRelAssignsToProduct : IfcRelAssigns
    {
        public new const string TypeName = "IFCRELASSIGNSTOPRODUCT";

        [ApexResource( 320)]
        public IfcProduct RelatingProduct
        {
            get
            {
                return GetChild<IfcProduct>( this);
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes( parent, context, false);

            if ( compress)
                CompressSubNodes( this);
        }

        public override void Serialize( Archive ar)
        {
            base.Serialize( ar);
        }
    }

    /// <summary>
    /// Relation whose relating object is a resource. Its structure matches the process and product
    /// variants above.
    /// </summary>
    [ApexResource(ClassID.IfcRelAssignsToResource)]
    public class IfcRelAssignsToResource : IfcRelAssigns
    {
        public new const string TypeName = "IFCRELASSIGNSTORESOURCE";

        [ApexResource( 320)]
        public IfcResource RelatingResource
        {
            get
            {
                return GetChild<IfcResource>( this);
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes( parent, context, false);

            if ( compress)
                CompressSubNodes( this);
        }

        public override void Serialize( Archive ar)
        {
            base.Serialize( ar);
        }
    }

    /// <summary>
    /// Associates an applied value through a single child reference and keeps no fields of its own.
    /// </summary>
    [ApexResource(ClassID.IfcRelAssociatesAppliedValue)]
    public class IfcRelAssociatesAppliedValue : IfcRelAssociates
    {
        public new const string TypeName = "IFCRELASSOCIATESAPPLIEDVALUE";

        [ApexResource( 320)]
        public IfcAppliedValue RelatingAppliedValue
        {
            get
            {
                return GetChild<IfcAppliedValue>( this);
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes( parent, context, false);

            if ( compress)
                CompressSubNodes( this);
        }

        public override void Serialize( Archive ar)
        {
            base.Serialize( ar);
        }
    }

    /// <summary>
    /// Associates a classification that is held as a select type, which needs the extra IfcSelect
    /// step in AssignAttributes.
    /// </summary>
    [ApexResource(ClassID.IfcRelAssociatesClassification)]
    public class IfcRelAssociatesClassification : IfcRelAssociates
    {
        public new const string TypeName = "IFCRELASSOCIATESCLASSIFICATION";

        [ApexResource( 320)]
        public IfcClassificationNotationSelect RelatingClassification
        {
            get
            {
                return GetChild<IfcClassificationNotationSelect>( this);
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes( parent, context, false);

            // The classification reference is a select at attribute index 5 and is resolved
            // through IfcSelect. Unlike the base call, this call gets the caller's real compress
            // flag.
            IfcSelect.AssignAttributes<IfcClassificationNotationSelect>( this, 5, context, compress);

            if ( compress)
                CompressSubNodes( this);
        }

        public override void Serialize( Archive ar)
        {
            base.Serialize( ar);
        }
    }

    /// <summary>
    /// The only associates relation here that keeps a scalar field, Intent, next to its child
    /// reference. Because of that field it has to extend Serialize.
    /// </summary>
    [ApexResource(ClassID.IfcRelAssociatesConstraint)]
    public class IfcRelAssociatesConstraint : IfcRelAssociates
    {
        public new const string TypeName = "IFCRELASSOCIATESCONSTRAINT";

        /// <summary>
        /// Filled only by AssignAttributes and by archive restore, and exposed through the
        /// read-only Intent property.
        /// </summary>
        private string intent;

        [ApexResource( 320)]
        public string Intent
        {
            get
            {
                return this.intent;
            }
        }

        [ApexResource( 321)]
        public IfcConstraint RelatingConstraint
        {
            get
            {
                return GetChild<IfcConstraint>( this);
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes( parent, context, false);

            // Reads attribute index 5 as a string and falls back to "" as the default, so Intent
            // has a value after assignment even when the attribute gives none.
            this.intent = GetValue<string>( this, 5, "");

            if ( compress)
                CompressSubNodes( this);
        }

        public override void Serialize( Archive ar)
        {
            base.Serialize( ar);

            // Intent goes into the archive right after the base fields. Adding a field here means
            // keeping the same place in the sequence, or older archives will be read out of
            // alignment.
            ar.Serialize( ref this.intent);
        }
    }

    [ApexResource(ClassID.IfcRelAssociatesDocument)]
    public class IfcRelAssociatesDocument : IfcRelAssociates
    {
        public new const string TypeName = "IFCRELASSOCIATESDOCUMENT";

        [ApexResource( 320)]
        public IfcDocumentSelect RelatingDocument
        {
            get
            {
                return GetChild<IfcDocumentSelect>( this);
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes( parent, context, false);

            // Same select step as the classification relation, here for the document reference at
            // attribute index 5.
            IfcSelect.AssignAttributes<IfcDocumentSelect>( this, 5, context, compress);

            if ( compress)
                CompressSubNodes( this);
        }

        public override void Serialize( Archive ar)
        {
            base.Serialize( ar);
        }
    }

    /// <summary>
    /// Connects two elements of the same type, with optional geometry. The two element properties
    /// are told apart by the index given to GetChild.
    /// </summary>
    [ApexResource(ClassID.IfcRelConnectsElements)]
    public class IfcRelConnectsElements : IfcRelConnects
    {
        public new const string TypeName = "IFCRELCONNECTSELEMENTS";

        [ApexResource( 310)]
        public IfcConnectionGeometry ConnectionGeometry
        {
            get
            {
                return GetOptionalChild<IfcConnectionGeometry>( this);
            }
        }

        [ApexResource( 311)]
        public IfcElement RelatingElement
        {
            get
            {
                // Indices 0 and 1 separate RelatingElement from RelatedElement, since both are
                // IfcElement children. IfcRelConnectsWithRealizingElements depends on these two
                // coming first when it skips past them.
                return GetChild<IfcElement>( this, 0);
            }
        }

        [ApexResource( 312)]
        public IfcElement RelatedElement
        {
            get
            {
                return GetChild<IfcElement>( this, 1);
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes( parent, context, false);

            if ( compress)
                CompressSubNodes( this);
        }

        public override void Serialize( Archive ar)
        {
            base.Serialize( ar);
        }
    }

    /// <summary>
    /// Connects two ports and may have an element that realizes the link.
    /// </summary>
    [ApexResource(ClassID.IfcRelConnectsPorts)]
    public class IfcRelConnectsPorts : IfcRelConnects
    {
        public new const string TypeName = "IFCRELCONNECTSPORTS";

        [ApexResource( 310)]
        public IfcPort RelatingPort
        {
            get
            {
                // The two ports share a type, so indices 0 and 1 select relating and related, the
                // same way as in IfcRelConnectsElements.
                return GetChild<IfcPort>( this, 0);
            }
        }

        [ApexResource( 311)]
        public IfcPort RelatedPort
        {
            get
            {
                return GetChild<IfcPort>( this, 1);
            }
        }

        [ApexResource( 312)]
        public IfcElement RealizingElement
        {
            get
            {
                // The realizing element is optional and a different type from the ports, so no
                // index is passed.
                return GetOptionalChild<IfcElement>( this);
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes( parent, context, false);

            if ( compress)
                CompressSubNodes( this);
        }

        public override void Serialize( Archive ar)
        {
            base.Serialize( ar);
        }
    }

    /// <summary>
    /// Links a port to an element. The two references differ in type, so neither lookup needs an
    /// index.
    /// </summary>
    [ApexResource(ClassID.IfcRelConnectsPortToElement)]
    public class IfcRelConnectsPortToElement : IfcRelConnects
    {
        public new const string TypeName = "IFCRELCONNECTSPORTTOELEMENT";

        [ApexResource( 310)]
        public IfcPort RelatingPort
        {
            get
            {
                return GetChild<IfcPort>( this);
            }
        }

        [ApexResource( 311)]
        public IfcElement RelatedElement
        {
            get
            {
                return GetChild<IfcElement>( this);
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes( parent, context, false);

            if ( compress)
                CompressSubNodes( this);
        }

        public override void Serialize( Archive ar)
        {
            base.Serialize( ar);
        }
    }

    /// <summary>
    /// Connects a structural activity to what it is assigned to, where that target is a select
    /// type.
    /// </summary>
    [ApexResource(ClassID.IfcRelConnectsStructuralActivity)]
    public class IfcRelConnectsStructuralActivity : IfcRelConnects
    {
        public new const string TypeName = "IFCRELCONNECTSSTRUCTURALACTIVITY";

        [ApexResource( 310)]
        public IfcStructuralActivityAssignmentSelect RelatingElement
        {
            get
            {
                return GetChild<IfcStructuralActivityAssignmentSelect>( this);
            }
        }

        [ApexResource( 311)]
        public IfcStructuralActivity RelatedStructuralActivity
        {
            get
            {
                return GetChild<IfcStructuralActivity>( this);
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes( parent, context, false);

            // This select sits at attribute index 4, not 5 as in the associates relations, and it
            // gets the caller's compress flag.
            IfcSelect.AssignAttributes<IfcStructuralActivityAssignmentSelect>( this, 4, context, compress);

            if ( compress)
                CompressSubNodes( this);
        }

        public override void Serialize( Archive ar)
        {
            base.Serialize( ar);
        }
    }

    /// <summary>
    /// Links an element to a structural member through two child references of different types.
    /// There are no scalar fields.
    /// </summary>
    [ApexResource(ClassID.IfcRelConnectsStructuralElement)]
    public class IfcRelConnectsStructuralElement : IfcRelConnects
    {
        public new const string TypeName = "IFCRELCONNECTSSTRUCTURALELEMENT";

        [ApexResource( 310)]
        public IfcElement RelatingElement
        {
            get
            {
                return GetChild<IfcElement>( this);
            }
        }

        [ApexResource( 311)]
        public IfcStructuralMember RelatedStructuralMember
        {
            get
            {
                return GetChild<IfcStructuralMember>( this);
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes( parent, context, false);

            if ( compress)
                CompressSubNodes( this);
        }

        public override void Serialize( Archive ar)
        {
            base.Serialize( ar);
        }
    }

    /// <summary>
    /// Connects a structural member to a connection, with optional conditions, an optional
    /// coordinate system and an optional supported length.
    /// </summary>
    [ApexResource(ClassID.IfcRelConnectsStructuralMember)]
    public class IfcRelConnectsStructuralMember : IfcRelConnects
    {
        public new const string TypeName = "IFCRELCONNECTSSTRUCTURALMEMBER";

        /// <summary>
        /// Nullable so that an unset supported length can be told apart from a real length of 0.0.
        /// </summary>
        private System.Nullable<double> supportedLength;

        [ApexResource( 310)]
        public IfcStructuralMember RelatingStructuralMember
        {
            get
            {
                return GetChild<IfcStructuralMember>( this);
            }
        }

        [ApexResource( 311)]
        public IfcStructuralConnection RelatedStructuralConnection
        {
            get
            {
                return GetChild<IfcStructuralConnection>( this);
            }
        }

        [ApexResource( 312)]
        public IfcBoundaryCondition AppliedCondition
        {
            get
            {
                // AppliedCondition, AdditionalConditions and ConditionCoordinateSystem use the
                // optional lookup, while the member and connection use GetChild.
                return GetOptionalChild<IfcBoundaryCondition>( this);
            }
        }

        [ApexResource( 313)]
        public IfcStructuralConnectionCondition AdditionalConditions
        {
            get
            {
                return GetOptionalChild<IfcStructuralConnectionCondition>( this);
            }
        }

        [ApexResource( 314)]
        public System.Nullable<double> SupportedLength
        {
            get
            {
                return this.supportedLength;
            }
        }

        [ApexResource( 315)]
        public IfcAxis2Placement3D ConditionCoordinateSystem
        {
            get
            {
                return GetOptionalChild<IfcAxis2Placement3D>( this);
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes( parent, context, false);

            // Attribute index 8 is read with the optional accessor, so the field stays nullable
            // rather than taking a default.
            this.supportedLength = GetOptionalDouble( this, 8);

            if ( compress)
                CompressSubNodes( this);
        }

        public override void Serialize( Archive ar)
        {
            base.Serialize( ar);

            // The nullable double goes through SerializeExFloat after the base fields.
            // IfcRelConnectsWithEccentricity inherits this layout unchanged.
            ar.SerializeExFloat( ref this.supportedLength);
        }
    }

    /// <summary>
    /// Links one building element to any number of coverings.
    /// </summary>
    [ApexResource(ClassID.IfcRelCoversBldgElements)]
    public class IfcRelCoversBldgElements : IfcRelConnects
    {
        public new const string TypeName = "IFCRELCOVERSBLDGELEMENTS";

        [ApexResource( 310)]
        public IfcElement RelatingBuildingElement
        {
            get
            {
                return GetChild<IfcElement>( this);
            }
        }

        [ApexResource( 311)]
        public IfcCovering[] RelatedCoverings
        {
            get
            {
                // GetChilds returns every covering child as an array, in contrast to the single
                // GetChild lookups elsewhere.
                return GetChilds<IfcCovering>( this);
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes( parent, context, false);

            if ( compress)
                CompressSubNodes( this);
        }

        public override void Serialize( Archive ar)
        {
            base.Serialize( ar);
        }
    }

    /// <summary>
    /// Same shape as IfcRelCoversBldgElements, but the single reference is a space instead of an
    /// element.
    /// </summary>
    [ApexResource(ClassID.IfcRelCoversSpaces)]
    public class IfcRelCoversSpaces : IfcRelConnects
    {
        public new const string TypeName = "IFCRELCOVERSSPACES";

        [ApexResource( 310)]
        public IfcSpace RelatedSpace
        {
            get
            {
                return GetChild<IfcSpace>( this);
            }
        }

        [ApexResource( 311)]
        public IfcCovering[] RelatedCoverings
        {
            get
            {
                return GetChilds<IfcCovering>( this);
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes( parent, context, false);

            if ( compress)
                CompressSubNodes( this);
        }

        public override void Serialize( Archive ar)
        {
            base.Serialize( ar);
        }
    }

    /// <summary>
    /// A decomposition subtype with no attributes of its own. Only the AssignAttributes ordering is
    /// restated here.
    /// </summary>
    [ApexResource(ClassID.IfcRelNests)]
    public class IfcRelNests : IfcRelDecomposes
    {
        public new const string TypeName = "IFCRELNESTS";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes( parent, context, false);

            if ( compress)
                CompressSubNodes( this);
        }
    }

    /// <summary>
    /// Property definition that also carries a list of overriding properties, taken from its
    /// children.
    /// </summary>
    [ApexResource(ClassID.IfcRelOverridesProperties)]
    public class IfcRelOverridesProperties : IfcRelDefinesByProperties
    {
        public new const string TypeName = "IFCRELOVERRIDESPROPERTIES";

        [ApexResource(330)]
        public IfcProperty[] OverridingProperties
        {
            get
            {
                // Calls the static GetChilds qualified with IfcNode. It is the same helper that
                // the other classes call without the qualifier.
                return IfcNode.GetChilds<IfcProperty>(this);
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            // Same deferred compression as elsewhere, written with the qualified static call.
            if (compress)
                IfcNode.CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }
    }

    /// <summary>
    /// Links an element to the feature element that projects from it.
    /// </summary>
    [ApexResource(ClassID.IfcRelProjectsElement)]
    public class IfcRelProjectsElement : IfcRelConnects
    {
        public new const string TypeName = "IFCRELPROJECTSELEMENT";

        [ApexResource( 310)]
        public IfcElement RelatingElement
        {
            get
            {
                return GetChild<IfcElement>( this);
            }
        }

        [ApexResource( 311)]
        public IfcFeatureElementAddition RelatedFeatureElement
        {
            get
            {
                return GetChild<IfcFeatureElementAddition>( this);
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes( parent, context, false);

            if ( compress)
                CompressSubNodes( this);
        }

        public override void Serialize( Archive ar)
        {
            base.Serialize( ar);
        }
    }

    /// <summary>
    /// Connects products to a spatial structure, with both lists taken from children. The structure
    /// is found by type and position, not by index.
    /// </summary>
    [ApexResource(ClassID.IfcRelReferencedInSpatialStructure)]
    public class IfcRelReferencedInSpatialStructure : IfcRelConnects
    {
        public new const string TypeName = "IFCRELREFERENCEDINSPATIALSTRUCTURE";

        [ApexResource( 310)]
        public IfcProduct[] RelatedElements
        {
            get
            {
                // Drops every child equal to RelatingStructure and keeps the rest. The lambda
                // reads RelatingStructure for each candidate, so this getter fails in the same way
                // whenever the structure lookup fails.
                return GetChilds<IfcProduct>(this).Where(e => e != RelatingStructure).ToArray();
            }
        }

        [ApexResource( 311)]
        public IfcSpatialStructureElement RelatingStructure
        {
            get
            {
                // Takes the last spatial-structure child as the relating structure.
                // Enumerable.Last throws InvalidOperationException when there is none. For
                // example, with children of products A, B and structure S, where only S is a
                // spatial structure, this returns S and RelatedElements returns A and B.
                return GetChilds<IfcSpatialStructureElement>(this).Last();
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes( parent, context, false);

            if ( compress)
                CompressSubNodes( this);
        }

        public override void Serialize( Archive ar)
        {
            base.Serialize( ar);
        }
    }

    /// <summary>
    /// Orders two processes and records a time lag and a sequence type as scalar fields.
    /// </summary>
    [ApexResource(ClassID.IfcRelSequence)]
    public class IfcRelSequence : IfcRelConnects
    {
        public new const string TypeName = "IFCRELSEQUENCE";

        /// <summary>
        /// Stored as a plain double, not a nullable, because AssignAttributes supplies a fallback
        /// value.
        /// </summary>
        private double timeLag;
        /// <summary>
        /// The enum is kept as sbyte so that it archives as a single signed byte. The SequenceType
        /// getter casts it back to IfcSequenceEnum.
        /// </summary>
        private sbyte sequenceType;

        [ApexResource( 310)]
        public IfcProcess RelatingProcess
        {
            get
            {
                // Both ends are IfcProcess children, so indices 0 and 1 separate relating from
                // related.
                return GetChild<IfcProcess>( this, 0);
            }
        }

        [ApexResource( 311)]
        public IfcProcess RelatedProcess
        {
            get
            {
                return GetChild<IfcProcess>( this, 1);
            }
        }

        [ApexResource( 312)]
        public double TimeLag
        {
            get
            {
                return this.timeLag;
            }
        }

        [ApexResource( 313)]
        public IfcSequenceEnum SequenceType
        {
            get
            {
                return (IfcSequenceEnum)this.sequenceType;
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes( parent, context, false);

            // Attribute index 6 is read with 0.0 as the fallback value, so TimeLag is 0.0 when no
            // usable value comes back.
            this.timeLag = GetDouble( this, 6, 0.0);

            // GetEnum returns the raw sbyte for attribute index 7, and that raw value is stored as
            // it is.
            this.sequenceType = GetEnum<IfcSequenceEnum>( this, 7);

            if ( compress)
                CompressSubNodes( this);
        }

        public override void Serialize( Archive ar)
        {
            base.Serialize( ar);
            // The time lag is archived first and the sequence type second, matching their
            // attribute indices 6 and 7. Swapping the two would misread existing archives.
            ar.SerializeExFloat( ref this.timeLag);
            ar.Serialize( ref this.sequenceType);
        }
    }

    /// <summary>
    /// Boundary between a space and an optional element, with two enum flags for physical or
    /// virtual and for internal or external.
    /// </summary>
    [ApexResource(ClassID.IfcRelSpaceBoundary)]
    public class IfcRelSpaceBoundary : IfcRelConnects
    {
        public new const string TypeName = "IFCRELSPACEBOUNDARY";

        /// <summary>
        /// Both flags are stored as sbyte and cast to their enum types in the getters, as
        /// IfcRelSequence does.
        /// </summary>
        private sbyte physicalOrVirtualBoundary;
        private sbyte internalOrExternalBoundary;

        [ApexResource( 310)]
        public IfcSpace RelatingSpace
        {
            get
            {
                return GetChild<IfcSpace>( this);
            }
        }

        [ApexResource( 311)]
        public IfcElement RelatedBuildingElement
        {
            get
            {
                return GetOptionalChild<IfcElement>( this);
            }
        }

        [ApexResource( 312)]
        public IfcConnectionGeometry ConnectionGeometry
        {
            get
            {
                return GetOptionalChild<IfcConnectionGeometry>( this);
            }
        }

        [ApexResource( 313)]
        public IfcPhysicalOrVirtualEnum PhysicalOrVirtualBoundary
        {
            get
            {
                return (IfcPhysicalOrVirtualEnum)this.physicalOrVirtualBoundary;
            }
        }

        [ApexResource( 314)]
        public IfcInternalOrExternalEnum InternalOrExternalBoundary
        {
            get
            {
                return (IfcInternalOrExternalEnum)this.internalOrExternalBoundary;
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes( parent, context, false);

            // Attribute indices 7 and 8 hold the two boundary flags, and this class reads no other
            // scalar attribute.
            this.physicalOrVirtualBoundary = GetEnum<IfcPhysicalOrVirtualEnum>( this, 7);

            this.internalOrExternalBoundary = GetEnum<IfcInternalOrExternalEnum>( this, 8);

            if ( compress)
                CompressSubNodes( this);
        }

        public override void Serialize( Archive ar)
        {
            base.Serialize( ar);

            // The archive order follows the attribute indices, with the physical/virtual flag
            // before the internal/external one.
            ar.Serialize( ref this.physicalOrVirtualBoundary);
            ar.Serialize( ref this.internalOrExternalBoundary);
        }

        public override string ToString()
        {
            // The null-conditional operator turns a missing space into an empty tail. With no
            // space the result is the base text followed by " for ", and otherwise the space's own
            // text is appended.
            return base.ToString() + " for " + RelatingSpace?.ToString();
        }
    }

    #region IFC_2x3_CORR_1

    /// <summary>
    /// Subtype of the control assignment relation that adds no attributes, so only the
    /// AssignAttributes ordering is restated.
    /// </summary>
    [ApexResource(ClassID.IfcRelAssignsToProjectOrder)]
    public class IfcRelAssignsToProjectOrder : IfcRelAssignsToControl
    {
        public new const string TypeName = "IFCRELASSIGNSTOPROJECTORDER";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes( parent, context, false);

            if ( compress)
                CompressSubNodes( this);
        }
    }

    #endregion

    /// <summary>
    /// Extends the element connection with priority lists and a connection type for each side. The
    /// relating and related elements still come from the base class.
    /// </summary>
    [ApexResource(ClassID.IfcRelConnectsPathElements)]
    public class IfcRelConnectsPathElements : IfcRelConnectsElements
    {
        public new const string TypeName = "IFCRELCONNECTSPATHELEMENTS";

        /// <summary>
        /// Integer lists read from attribute indices 7 and 8, one entry per priority value.
        /// </summary>
        private int[] relatingPriorities;
        private int[] relatedPriorities;
        /// <summary>
        /// Declared related-first, which is also the order of attribute indices 9 and 10 and of the
        /// archive writes.
        /// </summary>
        private sbyte relatedConnectionType;
        private sbyte relatingConnectionType;

        [ApexResource( 320)]
        public int[] RelatingPriorities
        {
            get
            {
                return this.relatingPriorities;
            }
        }

        [ApexResource( 321)]
        public int[] RelatedPriorities
        {
            get
            {
                return this.relatedPriorities;
            }
        }

        [ApexResource( 322)]
        public IfcConnectionTypeEnum RelatedConnectionType
        {
            get
            {
                return (IfcConnectionTypeEnum)this.relatedConnectionType;
            }
        }

        [ApexResource( 323)]
        public IfcConnectionTypeEnum RelatingConnectionType
        {
            get
            {
                return (IfcConnectionTypeEnum)this.relatingConnectionType;
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes( parent, context, false);

            // GetIntList reads each list as a whole. The two lists are independent of each other
            // and may differ in length.
            this.relatingPriorities = GetIntList( this, 7);

            this.relatedPriorities = GetIntList( this, 8);

            this.relatedConnectionType = GetEnum<IfcConnectionTypeEnum>( this, 9);

            this.relatingConnectionType = GetEnum<IfcConnectionTypeEnum>( this, 10);

            if ( compress)
                CompressSubNodes( this);
        }

        public override void Serialize( Archive ar)
        {
            base.Serialize( ar);

            // After the base fields come the two lists, then the related connection type, then the
            // relating one. Serialize and AssignAttributes must keep this order in step with each
            // other.
            ar.Serialize( ref this.relatingPriorities);
            ar.Serialize( ref this.relatedPriorities);
            ar.Serialize( ref this.relatedConnectionType);
            ar.Serialize( ref this.relatingConnectionType);
        }
    }

    /// <summary>
    /// Structural member connection that adds one required connection constraint. Its supported
    /// length and optional conditions come from IfcRelConnectsStructuralMember.
    /// </summary>
    [ApexResource(ClassID.IfcRelConnectsWithEccentricity)]
    public class IfcRelConnectsWithEccentricity : IfcRelConnectsStructuralMember
    {
        public new const string TypeName = "IFCRELCONNECTSWITHECCENTRICITY";

        [ApexResource( 320)]
        public IfcConnectionGeometry ConnectionConstraint
        {
            get
            {
                // Required lookup with no index. Any IfcConnectionGeometry child is read here as
                // the constraint.
                return GetChild<IfcConnectionGeometry>( this);
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes( parent, context, false);

            if ( compress)
                CompressSubNodes( this);
        }

        public override void Serialize( Archive ar)
        {
            base.Serialize( ar);
        }
    }

    /// <summary>
    /// Element connection with extra realizing elements and an optional connection-type string.
    /// </summary>
    [ApexResource(ClassID.IfcRelConnectsWithRealizingElements)]
    public class IfcRelConnectsWithRealizingElements : IfcRelConnectsElements
    {
        public new const string TypeName = "IFCRELCONNECTSWITHREALIZINGELEMENTS";

        private string connectionType;

        [ApexResource( 320)]
        public IfcElement[] RealizingElements
        {
            get
            {
                // Skips the first two IfcElement children, which are RelatingElement (index 0) and
                // RelatedElement (index 1) from the base. Five element children give three
                // realizing elements, and two give an empty array.
                return GetChilds<IfcElement>(this).Skip(2).ToArray();
            }
        }

        [ApexResource( 321)]
        public string ConnectionType
        {
            get
            {
                return this.connectionType;
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes( parent, context, false);

            // Optional string at attribute index 8 with "" as the default, so ConnectionType has a
            // value even when the attribute is unset.
            this.connectionType = GetOptionalValue<string>( this, 8, "");

            if ( compress)
                CompressSubNodes( this);
        }

        public override void Serialize( Archive ar)
        {
            base.Serialize( ar);

            // The connection type goes into the archive after every field of
            // IfcRelConnectsElements.
            ar.Serialize( ref this.connectionType);
        }
    }

    /// <summary>
    /// Subtype of the actor assignment relation with no attributes of its own.
    /// </summary>
    [ApexResource(ClassID.IfcRelOccupiesSpaces)]
    public class IfcRelOccupiesSpaces : IfcRelAssignsToActor
    {
        public new const string TypeName = "IFCRELOCCUPIESSPACES";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes( parent, context, false);

            if ( compress)
                CompressSubNodes( this);
        }
    }

    /// <summary>
    /// Subtype of the control assignment relation with no attributes of its own. Its handling
    /// matches IfcRelAssignsToProjectOrder.
    /// </summary>
    [ApexResource(ClassID.IfcRelSchedulesCostItems)]
    public class IfcRelSchedulesCostItems : IfcRelAssignsToControl
    {
        public new const string TypeName = "IFCRELSCHEDULESCOSTITEMS";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes( parent, context, false);

            if ( compress)
                CompressSubNodes( this);
        }
    }

    #region IFC_2x3_CORR_2

    /// <summary>
    /// Composite curve subtype with no extra attributes. Only the AssignAttributes ordering is
    /// repeated here.
    /// </summary>
    [ApexResource(ClassID.Ifc2DCompositeCurve)]
    public class Ifc2DCompositeCurve : IfcCompositeCurve
    {
        public new const string TypeName = "IFC2DCOMPOSITECURVE";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes( parent, context, false);

            if ( compress)
                CompressSubNodes( this);
        }
    }

    #endregion

    #region IFC_2x3_TC1

    /// <summary>
    /// Annotation occurrence subtype with no extra attributes.
    /// </summary>
    [ApexResource(ClassID.IfcAnnotationCurveOccurrence)]
    public class IfcAnnotationCurveOccurrence : IfcAnnotationOccurrence
    {
        public new const string TypeName = "IFCANNOTATIONCURVEOCCURRENCE";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes( parent, context, false);

            if ( compress)
                CompressSubNodes( this);
        }
    }

    #endregion

    #region IFC_2x3_TC1_ANNEX_E
    /// <summary>
    /// Fill area defined by one outer curve and any number of inner curves, all taken from the
    /// node's IfcCurve children.
    /// </summary>
    [ApexResource(ClassID.IfcAnnotationFillArea)]
    public class IfcAnnotationFillArea : IfcGeometricRepresentationItem
    {
        public new const string TypeName = "IFCANNOTATIONFILLAREA";

        [ApexResource( 310)]
        public IfcCurve OuterBoundary
        {
            get
            {
                // Index 0 is the outer boundary. InnerBoundaries depends on this same position
                // when it skips the first curve.
                return GetChild<IfcCurve>( this, 0);
            }
        }

        [ApexResource( 311)]
        public IfcCurve[] InnerBoundaries
        {
            get
            {
                var curves = GetChilds<IfcCurve>( this);

                // Everything after the first curve is an inner boundary. For example, three curves
                // give two inner boundaries, and one curve gives a new empty array rather than
                // null.
                return (curves.Count() > 1) ? curves.Skip( 1).ToArray() : new IfcCurve[0];
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes( parent, context, false);

            if ( compress)
                CompressSubNodes( this);
        }

        public override void Serialize( Archive ar)
        {
            // Only delegates, because both boundaries are read from children and there is no field
            // to archive.
            base.Serialize( ar);
        }
    }

    #endregion
}
