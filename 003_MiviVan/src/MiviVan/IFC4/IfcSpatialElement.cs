/*
 * Abstract spatial product base that reads an optional long name from index 7 and archives it. It
 * also keeps an array of containment relations filled one at a time by AddSpatialRelation; that
 * array is not written by Serialize.
 */
using System.Linq;

namespace MiviVan.IFC4
{
	using Apex;

	public abstract class @IfcSpatialElement : @IfcProduct
	{
		string m_LongName;
		[DontSerializeTest]
		internal IfcRelContainedInSpatialStructure[] relContainedInSpatialStructureWhereRelating = new IfcRelContainedInSpatialStructure[0];

		public void AddSpatialRelation(IfcRelContainedInSpatialStructure add)
		{
			// Builds a new array one longer than before on each call; duplicates are not filtered.
			relContainedInSpatialStructureWhereRelating = relContainedInSpatialStructureWhereRelating.Concat(new IfcRelContainedInSpatialStructure[] { add }).ToArray();
		}

		[ApexResource(340)]	// attrIfcSpatialElement__LongName
		public string LongName { get { return m_LongName; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			m_LongName = GetOptionalValue(7, "");
		}

		public override void Serialize(Archive ar) {
			base.Serialize(ar);
			ar.Serialize(ref m_LongName);
		}
	}
}
