namespace MiviVan {
  /// <summary>Internal interface for visibility manipulating</summary>
  interface IIfcHideable {
	/// <summary>Get hidden status</summary>
	[Apex.ApexResource(840)]
	bool IsHidden { get; }

	/// <summary>Set visible status</summary>
	void SetHidden(bool wantHidden, DisplayLists dLists);

	/// <summary>Get transparent status</summary>
	[Apex.ApexResource(841)]
	bool IsTransparent { get; }

	/// <summary>Set transparent status</summary>
	void SetTransparent(bool wantTransparent, DisplayLists dLists);
  }
}
