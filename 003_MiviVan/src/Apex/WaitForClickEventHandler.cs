namespace Apex
{
	/// <summary>
	/// Called with the <see cref="PickInfo"/> of a click that a view waits for (see ViewPort3D.WaitingForClick).
	/// </summary>
	public delegate void WaitForClickEventHandler(object pick, WaitForClickEventArgs args);
}
