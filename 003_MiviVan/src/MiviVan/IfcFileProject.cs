/*
 * Declares three empty node classes, each bound by ApexResource to its own ClassID, that take all
 * their behaviour from IfcFileNode.
 */
using Apex;

using static Apex.Geometry;
using MiviVan;
using Newtonsoft.Json;
using System.Runtime.Serialization.Json;

namespace MiviVan
{
	[ApexResource( ClassID.IfcFileEditUpdate )]
	public class IfcFileEditUpdate : IfcFileNode
	{
    }

	[ApexResource( ClassID.IfcFileEditInsert )]
	public class IfcFileEditInsert : IfcFileNode
	{
    }

	[ApexResource( ClassID.IfcFileEditDelete )]
	public class IfcFileEditDelete : IfcFileNode
	{
    }
}
