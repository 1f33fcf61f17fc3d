/*
 * Describes the software application listed in an owner history. Three strings, version, full name
 * and identifier, come from attributes 1 to 3 and can also be set directly. The developer
 * organization is not stored; it is looked up among the child nodes each time it is read. ToString
 * adds the full name to the base text.
 */
using Apex;
using System;

namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcApplication)]
    public class IfcApplication : IfcEntity
    {
        public const string TypeName = "IFCAPPLICATION";

        public override Type[] ParentTypes { get { return new Type[] { typeof(IfcOwnerHistory) }; } }


        private string version;			// UNIQUE
        [ApexResource(302)]
        public string Version
        {
            get { return version; }
            set { version = value; }
        }
        private string applicationFullName;			// UNIQUE
        [ApexResource(303)]
        public string ApplicationFullName
        {
            get { return applicationFullName; }
            set { applicationFullName = value; }
        }
        private string applicationIdentifier;			// UNIQUE
        [ApexResource(304)]
        public string ApplicationIdentifier
        {
            get { return applicationIdentifier; }
            set { applicationIdentifier = value; }
        }

        /// <summary>
        /// Attribute 0 is not copied into a field; the developer is resolved from the child nodes
        /// on every access.
        /// </summary>
        [ApexResource(301)]
        public IfcOrganization ApplicationDeveloper
        {
            get
            {
                return GetReferenceChild<IfcOrganization>();
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // Index 0 is skipped because it is the developer reference, which ApplicationDeveloper
            // reads instead; missing values become "".
            version = GetValue(1, "");
            applicationFullName = GetValue(2, "");
            applicationIdentifier = GetValue(3, "");

            CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref version);
            ar.Serialize(ref applicationFullName);
            ar.Serialize(ref applicationIdentifier);
        }

        public override string ToString()
        {
            // The base text is followed by "=" and the full name, so a full name of "Viewer" gives
            // the base text plus "=Viewer".
            return base.ToString() + "=" + applicationFullName;
        }
    }
}
