using System.Collections.Generic;
using System.Linq;

using Apex;

namespace MiviVan.IFC4
{
	/// <summary>
	///   <para>
	///   <see cref="T:MiviVan.IFC4.IfcOrganizationRelationship" /> is used to define a grouping of a number of organization entities via the
	///   <see cref="T:MiviVan.IFC4.IfcOrganizationRelationship" /> entity.
	///   </para>
	/// </summary>
	/// <remarks>
	///   <para>
	///   Definition from IAI: An organizational relationship that defines a grouping of a number of organizations - it is the mechanism by which
	///   organizations are grouped.
	///   </para>
	/// </remarks>
	/// <revisionHistory>
	///   <list type="table">
	///     <listheader>
	///       <term>Revision</term>
	///       <description>Description</description>
	///     </listheader>
	///     <item>
	///       <term>IFC4</term>
	///       <description>Initial release</description>
	///     </item>
	///     <item>
	///       <term>IFC2x</term>
	///       <description>Initial release</description>
	///     </item>
	///   </list>
	/// </revisionHistory>
	[global::Apex.ApexResource(global::Apex.ClassID.IfcOrganizationRelationship4)]
	public class IfcOrganizationRelationship : IfcResourceLevelRelationship
	{
		public new const string TypeName = "IFCORGANIZATIONRELATIONSHIP";

		/// <summary>
		///   <para>
		///   Organization in which the relationship is owned or defined.
		///   </para>
		/// </summary>
		/// <term>RelatingOrganization</term>
		/// <value>
		///   <para>
		///   Specification: The one organization, in which the relationship is owned or defined. This holds consistently for all grouping related
		///   subtypes.
		///   </para>
		/// </value>
		/// <remarks>
		///   <para>
		///   Definition from IAI: This denotes the superordinate organization of the multiple organizations being related by this relationship.
		///   </para>
		/// </remarks>
		[ApexResource(320)]
		public IfcOrganization RelatingOrganization => GetChild<IfcOrganization>(this, 0);

		/// <summary>
		///   <para>
		///   List of organization that are part of the relationship.
		///   </para>
		/// </summary>
		/// <term>RelatedOrganizations</term>
		/// <value>
		///   <para>
		///   Specification: This holds all related organizations of this relationship. This holds consistently for all grouping related subtypes.
		///   </para>
		/// </value>
		/// <remarks>
		///   <para>
		///   Definition from IAI: These are all of the organizations bound together by the relationship.
		///   </para>
		/// </remarks>
		[ApexResource(321)]
		public IfcOrganization[] RelatedOrganizations => GetChilds<IfcOrganization>(this).Skip(1).ToArray();

		/// <summary>
		/// No attributes are read at this level. The organizations arrive as children through the
		/// base class and are compressed once, here.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			if (compress)
			{
				IfcNode.CompressSubNodes(this);
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
		}

		public IfcOrganizationRelationship()
		{
		}
	}
}
