using Apex;

namespace MiviVan
{
	// Basic grouping
	/// <summary>IfcFileProfiles: root grouping node for Profiles in file.</summary>
	[ApexResource(ClassID.IfcFileProfiles)]
	public class IfcFileProfiles : IfcFileNode, IIfcDontSave
	{
	}

	/// <summary>IfcFilePlacements: root grouping node for Placements in file.</summary>
	[ApexResource(ClassID.IfcFilePlacements)]
	public class IfcFilePlacements : IfcFileNode, IIfcDontSave
	{
	}

	/// <summary>IfcFileRepresentationItems: root grouping node for RepresentationItems in file.</summary>
	[ApexResource(ClassID.IfcFileRepresentationItems)]
	public class IfcFileRepresentationItems : IfcFileNode, IIfcDontSave
	{
	}

	// Specialised grouping
	/// <summary>IfcFileTypes: root grouping node for Types in file.</summary>
	[ApexResource(ClassID.IfcFileTypes)]
	public class IfcFileTypes : IfcFileGroupingByClass
	{
	}

	/// <summary>IfcFileResources: root grouping node for Resources in file.</summary>
	[ApexResource(ClassID.IfcFileResources)]
	public class IfcFileResources : IfcFileNode, IIfcDontSave
	{
	}

	/// <summary>IfcFileProcesses: root grouping node for Processes in file.</summary>
	[ApexResource(ClassID.IfcFileProcesses)]
	public class IfcFileProcesses : IfcFileNode, IIfcDontSave
	{
	}

	/// <summary>IfcFileControls: root grouping node for Controls in file.</summary>
	[ApexResource(ClassID.IfcFileControls)]
	public class IfcFileControls : IfcFileNode, IIfcDontSave
	{
	}

	/// <summary>IfcFileActors: root grouping node for Actors in file.</summary>
	[ApexResource(ClassID.IfcFileActors)]
	public class IfcFileActors : IfcFileNode, IIfcDontSave
	{
	}

	/// <summary>IfcFilePresentationStyles: root grouping node for Presentation Styles in file.</summary>
	[ApexResource(ClassID.IfcFilePresentationStyles)]
	public class IfcFilePresentationStyles : IfcFileGroupingByClass
	{
	}

	/// <summary>IfcFileRepresentationMaps: root grouping node for Representation Maps in file.</summary>
	[ApexResource(ClassID.IfcFileRepresentationMaps)]
	public class IfcFileRepresentationMaps : IfcFileNode, IIfcDontSave
	{
	}
}
