///---------------------------
///DO NOT CHANGE THIS FILE
///The contents of this file are generated with IFC4_CSharp.rb
///---------------------------

using System;
using Apex;
using MiviVan.IFC2x3;

namespace MiviVan.IFC4
{
    /// <summary>
    /// IfcReference acts as a reference for attributes which are lists, or aggregates, and as a reference to items that have a label. If used remotely, the reference point should be to a persistent label instance, which is never updated for its entire life once created. If used locally, even recursively, it may refer to local transient label instances, which are those instances whose lifetime is defined by that of their containing parent instance.
    /// </summary>
    [Apex.ApexResource(Apex.ClassID.IfcReference4)]
    public class IfcReference : IfcEntity
    {
        public new const string TypeName = "IFCREFERENCE";
        private string typeIdentifier;
        private string attributeIdentifier;
        private string instanceName;
        private string innerReference;
        /// <summary>
        /// Empty list positions come from GetOptionalIntList. What it returns for an absent
        /// attribute is decided there.
        /// </summary>
        private int[] listPositions;

        [Apex.ApexResource(310)]
        public string TypeIdentifier { get { return typeIdentifier; } }

        [Apex.ApexResource(311)]
        public string AttributeIdentifier { get { return attributeIdentifier; } }

        [Apex.ApexResource(312)]
        public string InstanceName { get { return instanceName; } }

        [Apex.ApexResource(313)]
        public int[] ListPositions { get { return listPositions; } }

        /// <summary>
        /// Resolved from the child node. The innerReference string field is separate from this
        /// property.
        /// </summary>
        [Apex.ApexResource(314)]
        public IfcReference InnerReference { get { return GetOptionalChild<IfcReference>(); } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            typeIdentifier = GetOptionalValue(0, "");
            attributeIdentifier = GetOptionalValue(1, "");
            instanceName = GetOptionalValue(2, "");
            listPositions = GetOptionalIntList(3);
            // Attribute 4 is also kept as plain text, for old archives that store it.
            innerReference = GetOptionalValue(4, "");
            if (compress) CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref this.typeIdentifier);
            ar.Serialize(ref this.attributeIdentifier);
            ar.Serialize(ref this.instanceName);
            ar.Serialize(ref this.listPositions);
            // Archives before version 11 carry the inner-reference string. Newer ones omit it, so
            // the read and write order depend on the version.
            if (ar.Version < ApexVersion.V11) ar.Serialize(ref this.innerReference);
        }
    }
}
