/*
 * Adds an optional predefined-type enum, read from attribute 5 and archived after the base fields,
 * and a LongName read from attribute 6.
 */
using Apex;
using Newtonsoft.Json.Linq;

namespace MiviVan.IFC4
{
    /// <summary>
    /// An IfcBuiltSystem is a system whose composition is unique for the facility purpose.
    /// </summary>
    [ApexResource(ClassID.IfcBuiltSystem)]
    public class IfcBuiltSystem : IfcSystem
    {
        public const string TypeName = "IFCBUILTSYSTEM";

        /// <summary>
        /// Null when attribute 5 is absent; the nullable cast in PredefinedType keeps that null.
        /// </summary>
        private sbyte? predefinedType;

        // convenience
        [ApexResource(330)]
        public IfcBuiltSystemTypeEnum? PredefinedType => (IfcBuiltSystemTypeEnum?)predefinedType;

        /// <summary>
        /// Not kept in a field and not archived; each access reads attribute 6 again.
        /// </summary>
        [ApexResource(332)]
        public string LongName => GetOptionalString(6);

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			this.predefinedType = GetOptionalEnum<IfcBuiltSystemTypeEnum>(5);

			if (compress) CompressSubNodes();
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref predefinedType);
		}
	}
}
