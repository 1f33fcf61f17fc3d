/*
 * Sequence between two processes, taken as the first and second IfcProcess children, plus an
 * optional lag, an optional sequence type from attribute index 7 and a user defined type string
 * from index 8.
 */
using Apex;
using Newtonsoft.Json;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcRelSequence4)]
	public class IfcRelSequence : IfcRelConnects
	{
		public const string TypeName = "IFCRELSEQUENCE";

		#region Attributes
		[ApexResource(320)]
		public IfcProcess RelatingProcess => GetChild<IfcProcess>(this, 0);
		[ApexResource(321)]
		public IfcProcess RelatedProcess => GetChild<IfcProcess>(this, 1);
		[ApexResource(322)]
		public IfcLagTime TimeLag => GetOptionalChild<IfcLagTime>(this);
		[ApexResource(323)]
		public IfcSequenceEnum? SequenceType => (IfcSequenceEnum?)sequenceType;
		[ApexResource(324)]
		public string UserDefinedSequenceType => userDefinedSequenceType;
		#endregion 

		#region Methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			sequenceType = GetOptionalEnum<IfcSequenceEnum>(this, 7);
			// Defaults to an empty string when the attribute is absent.
			userDefinedSequenceType = GetOptionalValue(this, 8, "");
			if(compress) {
				CompressSubNodes(this);
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// The sequence type goes first, then the user defined type, both after the base
			// fields; the nullable sbyte lets an absent type stay null.
			ar.Serialize(ref sequenceType);
			ar.Serialize(ref userDefinedSequenceType);
		}
		#endregion

		#region Private

		sbyte? sequenceType;
		string userDefinedSequenceType;
		#endregion
	}
}
