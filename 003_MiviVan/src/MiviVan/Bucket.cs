namespace MiviVan
{
	/// <summary>
	/// The sections of the node tree that IFCHandler.ArrangeNodes sorts the file's top-level nodes into.
	/// </summary>
	public enum NameTreeLayout
	{
		Shared = 0,
		Objects = 1,
		Products = 2,
		Types = 3,
		Process = 4,
		Resources = 5,
		Actors = 6,
		Controls = 7,
		Groups = 8,
		Relations = 9,
		Materials = 10,
		Classifications = 11,
		Properties = 12,
		Styles = 13,
		Libraries = 14,
		Generics = 15,
	}

	/// <summary>
	/// Which <see cref="NameTreeLayout"/> section a node goes to (IfcNode.Bucket); same numbers.
	/// </summary>
	public enum Bucket
	{
		Shared = NameTreeLayout.Shared,
		Others = NameTreeLayout.Objects,
		Products = NameTreeLayout.Products,
		Types = NameTreeLayout.Types,
		Processes = NameTreeLayout.Process,
		Resources = NameTreeLayout.Resources,
		Actors = NameTreeLayout.Actors,
		Controls = NameTreeLayout.Controls,
		Groups = NameTreeLayout.Groups,
		Relations = NameTreeLayout.Relations,
		Material = NameTreeLayout.Materials,
		Classification = NameTreeLayout.Classifications,
		Properties = NameTreeLayout.Properties,
		Styles = NameTreeLayout.Styles,
		Libraries = NameTreeLayout.Libraries,
		Generics = NameTreeLayout.Generics,
	}
}
