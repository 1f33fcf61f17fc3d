/*
 * Models a text literal with its text, a placement and a text path. The text comes from attribute
 * 0, the placement select from 1 and the path enum from 2. The placement is fetched as a child
 * when read. Serialize appends the text and then the path byte after the base's data.
 */
using System;
using Apex;

namespace MiviVan.IFC2x3
{
    [Serializable]
    [ApexResource(ClassID.IfcTextLiteral)]
    public class IfcTextLiteral : IfcGeometricRepresentationItem
    {
        public const string TypeName = "IFCTEXTLITERAL";

        #region Attributes

        private String literal; //: IfcPresentableText
        /// <summary>
        /// The path is kept as a signed byte, and the Path getter casts it back to IfcTextPath.
        /// </summary>
        private SByte path; // : IfcTextPath

        #region Nested Getters

        [ApexResource(310)] // Json: Literal
		public String Literal { get { return literal; } }
        [ApexResource(311)] // Json: Placement
		public IfcAxis2Placement Placement { get { return IfcNode.GetChild<IfcAxis2Placement>(this); } }
        [ApexResource(312)] // Json: Path
		public IfcTextPath Path { get { return (IfcTextPath)path; } }

		#endregion

		#endregion

		public override void AssignAttributes(IfcNode parent, AssignContext context, Boolean compress)
		{
			base.AssignAttributes(parent, context, false);

			// A default value is passed in for the case where attribute 0 gives none.
			literal = IfcNode.GetValue(this, 0, "");
			// The placement select is assigned with the caller's compress flag before this node
			// compresses its own sub-nodes.
			IfcSelect.AssignAttributes<IfcAxis2Placement>(this, 1, context, compress);
			path = IfcNode.GetEnum<IfcTextPath>(this, 2);

			if (compress) { IfcNode.CompressSubNodes(this); }
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);

			ar.Serialize(ref literal);
			ar.Serialize(ref path);
		}
	}
}
